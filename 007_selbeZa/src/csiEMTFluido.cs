using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
	/// <summary>
	/// <B>Classe base per gli elementi di una generica rete in pressione</B><BR>
	/// </summary>
	public class csiEMTFluido : csiEMTrasporto
	{
        /// <summary>
        /// Categoria
        /// </summary>
        public const string catCalcolo = "F) Calcolo";
        /// <summary>
        /// Categoria
        /// </summary>
        public const string catVerIdr = "V) Verifica";
        /// <summary>
        /// Costruttore
        /// </summary>
        public csiEMTFluido(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Costruttore specifico da DB
        /// </summary>
        /// <param name="component">progetto</param>
        /// <param name="index">indice DB</param>
        public csiEMTFluido(csiComponent component, int index) : base(component,index)
        {
        }
        /// <summary>
        /// Costruttore specifico da DB
        /// </summary>
        /// <param name="component">progetto</param>
        /// <param name="index">indice DB</param>
        /// <param name="bInit">esegue l'inizializzazione della var. di classe</param>
        public csiEMTFluido(csiComponent component, int index,bool bInit) : base(component, index)
        {
            // The two-argument constructor never runs init. This one runs it only when bInit is
            // true.
            if (bInit) init();
        }
        /// <summary>
        /// Inizializzazione variabili classe
        /// </summary>
        public override void init()
        {
            base.init();
        }/// <summary>
         /// Default per variabili classe
         /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Nome del csiObject
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "EMTFluido";
        }
        /// <summary>
        /// Restituisce il tipo intero
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 145;
        }
        /// <summary>
        /// Copia tutti i parametri dell'oggetto in sorgente
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The source must be a csiEMTFluido. With any other type the as-cast gives null and
            // the next line throws.
            csiEMTFluido obj = csiObj as csiEMTFluido;
            // The values are copied through the properties. With the automatic flags on, the
            // source getters return the computed slope or length, and that value is then stored
            // here as the manual one.
            pendenza_calc = obj.pendenza_calc;
            lunghezza_calc = obj.lunghezza_calc;
        }
        /// <summary>
        /// Restituisce il coefficiente di scabrezza a seconda delle formule di calcolo
        /// </summary>
        /// <param name="_formula">formula applicata</param>
        public virtual double getK(string _formula)
        {
            // Formula names are matched exactly as written. An unknown name, or a missing type,
            // gives 0.
            csiTipologia _tip = getTipologia();
            if (!Object.Equals(_tip, null))
            {
                if (_formula.Equals("Gauckler-Strickler")) return (_tip.getParameter("Kgs"));
                if (_formula.Equals("Manning-Strickler")) return (_tip.getParameter("Kms"));
                if (_formula.Equals("Chezy-Bazin")) return (_tip.getParameter("Kcb"));
                if (_formula.Equals("Chezy-Kutter")) return (_tip.getParameter("Kck"));
                if (_formula.Equals("Colebook-White")) return (_tip.getParameter("Kcw"));
                return (0);
            }
            else
                return (0);
        }
        /// <summary>
        /// Valori di A e L per formula di Colebrook-White
        /// </summary>
        /// <returns></returns>
        public virtual sezAlveo[] getSezioniAlveo()
        {
            return null;
        }
        /// <summary>
        /// Restituisce la verifica idraulica dell'oggetto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            return null;
        }
        /// <summary>
        /// Valori di A e L per formula di Colebrook-White
        /// </summary>
        /// <param name="passo">passo di analisi della condotta</param>
        /// <returns></returns>
        public virtual sezAlveo[] getSezioniAlveo(double passo)
        {
            return null;
        }
        /// <summary>
        /// Restituisce la geometria in pianta del csiObject
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia _tip = getTipologia();
            
            // With no type there is no plan shape, and null is returned.
            if (Object.Equals(_tip,null)) return (null);

            csiShape2D shape = new csiShape2D(this);

            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);

            shape.color = csiColor.byLayer;

            string vst = "polilinea";
            bool fr = false;
            double scfr = 0;
            double w = 0;

            // This reloads coords for the draw mode and replaces the array that other methods of
            // the object read.
            coords = loadCoords(mode.drawmode);

            csiStile stl = component.getStile(Stile);

            // A disabled object uses the style named Stile + "Disabilitato" when it exists, and
            // keeps the normal style otherwise.
            if(Disabilitato)
            {
                csiStile ds = component.getStile(Stile + "Disabilitato");
                if (ds != null) stl = ds;
            }
            // A style applies only when its Elemento equals objectName(). Only draw modes 0 and 4
            // take style settings; other modes keep the defaults above.
            if (stl!=null && stl.Elemento.Equals(this.objectName()))
            {
                if (mode.drawmode == 0)
                {
                    if (stl.VistaPianta.Equals("Polilinea")) vst = "polilinea";
                    else
                    {
                        vst = "Traccia";
                        // The Traccia width comes from the type's 2D shape in metres, so this
                        // branch needs Forma2D on the type.
                        w = _tip.Forma2D.getLarghezza(uSdM_L.m);
                    }

                    shape.color = stl.ColoreLineaPianta;
                    fr = stl.FrecciaPianta;
                    scfr = stl.ScalaFrecciaPianta;
                }
                else if (mode.drawmode == 4)
                {
                    vst = "polilinea";
                    shape.color = stl.ColoreLineaSchema;
                    fr = stl.FrecciaSchema;
                    scfr = stl.ScalaFrecciaSchema;
                }
            }

            // In the "Verifica idraulica" view a negative Qo reverses the coords field itself, so
            // the polyline and arrow run with the flow. Other code reading coords on this object
            // sees the reversed order until the next load.
            if (mode.viewmodeName == "Verifica idraulica" &&getVarD("Qo")<0)
            {
                List<point3D> list1 = new List<point3D>(Enumerable.Reverse(coords));
                coords = list1.ToArray();
            }

            // The points are copied so that shifting them leaves coords unchanged. The shape is
            // then translated back by coords[0].
            point3D[] p_new = new point3D[coords.Length];
            for (int i = 1; i <= p_new.Length; i++)
                p_new[i - 1]= new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            // p_new is iterated in reverse so that p_new[0] is shifted last; every other point
            // subtracts its original value. Points (10,5),(14,8) become (0,0),(4,3).
            foreach (point3D p33 in Enumerable.Reverse(p_new))
            {
                p33.x -= p_new[0].x;
                p33.y -= p_new[0].y;
            }

            if (vst.Equals("polilinea"))
                shape.setPolyline("VUOTO", shape.color, p_new, false, 0, getLayerName(mode)); 
            if (vst.Equals("Traccia"))
                shape.setPolyline("VUOTO", shape.color, p_new, false, w, getLayerName(mode));
            shape.translate(coords[0].x, coords[0].y);

            double[] lv = csiRappresentazioneMultiLinea.calcGeometry(p_new);

            // The arrow block is added only when it is enabled and its scale is positive.
            if (fr == true && scfr > 0)
                shape.addAuxiliaryBlock(lv[1], lv[2], "VDDIM_DEFAULT", scfr, scfr, lv[3], getLayerName(mode));
            return (shape);
	    }
        /// <summary>
        /// Proprietà dell'oggetto
        /// </summary>
        [System.ComponentModel.DisplayName("Verifica idraulica")]
        [System.ComponentModel.Description("Verifica idraulica")]
        [System.ComponentModel.Category(catVerIdr)]
        [Position(-1, -1, 0)]
        public string VerificaIdraulica
        {
            get
            {
                csiVerificaIdraulica vi = getVerificaIdraulica(0);
                // With no check result, "Non disponibile" is returned and the stored variable is
                // left as it was.
                if (vi != null) return setVarS("VerificaIdraulica", vi.status); else return "Non disponibile";
            }
        }
        /// <summary>
        /// Pendenza di calcolo
        /// </summary>
        [Range("[-60;60]")]
        [System.ComponentModel.Category(catCalcolo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.DisplayName("Pendenza di calcolo")]
        [System.ComponentModel.Description("Pendenza utilizzata nel calcolo della rete [%]")]
        [DecimalAttribute(4)]
        public double pendenza_calc
        {
            // With bPendAutom set, the stored pendenza is returned and pendenza_calc is ignored.
            // The setter still writes pendenza_calc.
            get { if (bPendAutom == true) return getVarD("pendenza"); else return getVarD("pendenza_calc"); }
            set { setVarRange("pendenza_calc", value); }
        }
        /// <summary>
        /// Lunghezza di calcolo
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza di calcolo")]
        [System.ComponentModel.Description("Lunghezza di calcolo")]
        [System.ComponentModel.Category(catCalcolo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double lunghezza_calc
        {
            // With bLengthAutom set, the geometric length is returned and the stored
            // lunghezza_calc is ignored.
            get { if (bLengthAutom == true) return getLunghezza(0); else return getVarD("lunghezza_calc"); }
            set { setVar("lunghezza_calc", value); }
        }
    }
}
