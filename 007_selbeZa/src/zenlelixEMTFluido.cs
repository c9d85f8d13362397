/*
 * Provides the shared behaviour of fluid-transport segments on top of zenlelixEMTrasporto: type
 * code 145, a roughness coefficient chosen from the type's parameters by formula name, and the 2D
 * shape used in plan and schema views. The section lists and the hydraulic check are virtual hooks
 * that return null here, so VerificaIdraulica reports "Non disponibile" unless a subclass supplies
 * a check. The calculation slope and length either follow the geometric values or stored
 * overrides, depending on static flags of zenlelixEMTrasporto.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class zenlelixEMTFluido : zenlelixEMTrasporto
    {
        public const string catCalcolo = "F) Calcolo";
        public const string catVerIdr = "V) Verifica";
        public zenlelixEMTFluido(zenlelixComponent component) : base(component) { }

        public zenlelixEMTFluido(zenlelixComponent component, int index)
            : base(component, index)
        {
        }


        /// <summary>
        /// The index-only constructor skips init; this one runs it only when bInit is true.
        /// </summary>
        public zenlelixEMTFluido(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if(bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName() { return "EMTFluido"; }
        public override int zenlelixType() { return 145; }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The source must be a zenlelixEMTFluido, since the result of the as cast is
            // dereferenced. When the automatic flags are set, the getters read the source's
            // geometric slope and length, so those values are written into the stored overrides.
            zenlelixEMTFluido emt = zenlelixObj as zenlelixEMTFluido;
            this.pendenza_calc = emt.pendenza_calc;
            this.lunghezza_calc = emt.lunghezza_calc;
        }

        /// <summary>
        /// Restituisce il valore del coefficiente di resistenza da associare alla tipologia del rettifilo
        /// </summary>
        /// <param name="_formula">nome della formula per cui ricercare il coefficiente di resistenza(Gauckler-Strickler o Manning-Strickler)</param>
        /// <returns>valore del coefficiente</returns>
        public virtual double getK(string _formula)
        {
            zenlelixTipologia tipologia = this.getTipologia();
            if (tipologia != null)
            {
                if (_formula.Equals("Gauckler-Strickler"))
                    return (tipologia.getParameter("Kgs"));
                else if (_formula.Equals("Manning-Strickler"))
                    return (tipologia.getParameter("Kms"));
                else if (_formula.Equals("Chezy-Bazin"))
                    return (tipologia.getParameter("Kcb"));
                else if (_formula.Equals("Chezy-Kutter"))
                    return (tipologia.getParameter("Kck"));
                else if (_formula.Equals("Colebook-White"))
                    return (tipologia.getParameter("Kcw"));
                else
                    return 0;
            }
            else return 0;
        }

        public virtual sezAlveo[] getSezioniAlveo()
        {
            return null;
        }
        public virtual zenlelixVerificaIdraulica getVerificaIdraulica(int mode)
        {
            return null;
        }

        public virtual sezAlveo[] getSezioniAlveo(double passo)
        {
            return null;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixTipologia tipologia = this.getTipologia();
            // No type means no shape is produced.
            if (tipologia == null)
                return null;
            zenlelixShape2D sh = new zenlelixShape2D(this);
            sh.setTooltip(getTooltip(mode));
            sh.setLink(zenlelixType(), ID);
            sh.color = zenlelixColor.byLayer;
            string DisplayMode = "polilinea";
            bool DisplayArrow = false;
            double scaleArrow = 0.0;
            double width = 0.0;
            coords = loadCoords(mode.drawmode);

            zenlelixStile stile = component.getStile(this.Stile);
            // A disabled object uses the style named with the suffix Disabilitato, when that style
            // exists.
            if (this.Disabilitato)
            {
                zenlelixStile stileSub = component.getStile(this.Stile + "Disabilitato");
                if (stileSub != null)
                    stile = stileSub;
            }
            // Style settings apply only when the style is meant for this object name. Otherwise a
            // plain polyline in layer colour, without an arrow, is drawn.
            if (stile != null && stile.Elemento.Equals(this.objectName()))
            {
                if (mode.drawmode == 0)
                {
                    if (stile.VistaPianta.Equals("Polilinea"))
                        DisplayMode = "polilinea";
                    else
                    {
                        DisplayMode = "Traccia";
                        // In plan view any style other than Polilinea draws a band whose width is
                        // the shape's width in metres.
                        width = tipologia.Forma2D.getLarghezza(uSdM_L.m);
                    }
                    sh.color = stile.ColoreLineaPianta;
                    DisplayArrow = stile.FrecciaPianta;
                    scaleArrow = stile.ScalaFrecciaPianta;
                }
                else if (mode.drawmode == (int)zenlelixSuFDrawingMode.zenlelixDrawModeSch)
                {
                    DisplayMode = "polilinea";
                    sh.color = stile.ColoreLineaSchema;
                    DisplayArrow = stile.FrecciaSchema;
                    scaleArrow = stile.ScalaFrecciaSchema;
                }
            }
            // In the hydraulic-check view a negative Qo reverses the vertex order, so the drawn
            // direction follows the flow. The reversed array replaces the coords field.
            if (mode.viewmodeName == "Verifica idraulica" && getVarD("Qo") < 0.0)
            {
                List<point3D> lpt = new List<point3D>(coords);
                lpt.Reverse();
                coords = lpt.ToArray();
            }
            point3D[] cpt = new point3D[coords.Length];
            for (int i = 1; i <= cpt.Length; i++)
                cpt[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            // Makes the points relative to the first one. The loop runs backwards so cpt[0] is
            // changed last; otherwise it would become zero first and no offset would be removed
            // from the others.
            foreach (point3D cp in cpt.Reverse())
            {
                cp.x = cp.x - cpt[0].x;
                cp.y = cp.y - cpt[0].y;
            }


            if (DisplayMode.Equals("polilinea"))
                sh.setPolyline("VUOTO", sh.color, cpt, false, 0, getLayerName(mode));
            if (DisplayMode.Equals("Traccia"))
                sh.setPolyline("VUOTO", sh.color, cpt, false, width, getLayerName(mode));

            // Moves the relative shape back to the absolute position of the first vertex.
            sh.translate(coords[0].x, coords[0].y);
            double[] st = zenlelixRappresentazioneMultiLinea.calcGeometry(cpt);
            // The arrow block is added only when the style asks for it with a positive scale, and
            // it is placed using entries 1 to 3 of calcGeometry's result.
            if (DisplayArrow && scaleArrow > 0)
                sh.addAuxiliaryBlock(st[1], st[2], "VDDIM_DEFAULT", scaleArrow, scaleArrow, st[3], getLayerName(mode));
            return sh;
        }

        #region Proprietà pubbliche

        [DisplayName("Verifica idraulica")]
        [Description("Verifica idraulica")]
        [Category(catVerIdr)]
        [Position(-1, -1, 0)]        
        public string VerificaIdraulica 
        {
            get 
            {
                // Uses check mode 0; when a result exists, its status is also stored.
                zenlelixVerificaIdraulica vip = getVerificaIdraulica(0);
                if (vip != null)
                    return setVarS("VerificaIdraulica", vip.status);
                return "Non disponibile";
            }
        }

        [Range("[-60;60]")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Pendenza di calcolo")]
        [Description("Pendenza utilizzata nel calcolo della rete [%]")]
        [Decimal(4)]
        public double pendenza_calc
        {
            get
            {
                // With the static bPendAutom flag set, the geometric slope is returned and any
                // stored override is ignored. The setter always writes the override.
                if (zenlelixEMTrasporto.bPendAutom)
                    return getVarD("pendenza");
                else
                    return getVarD("pendenza_calc");
            }
            set { setVarRange("pendenza_calc", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza di calcolo")]
        [Description("Lunghezza di calcolo")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double lunghezza_calc
        {
            get
            {
                // Same scheme for length, driven by bLengthAutom and getLunghezza(0).
                if (zenlelixEMTrasporto.bLengthAutom)
                    return getLunghezza(0);
                else
                    return getVarD("lunghezza_calc"); 
            }
            set { setVar("lunghezza_calc", value); }
        }

        #endregion
    }


}
