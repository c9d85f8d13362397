/*
 * Describes a concrete material whose strength value Rck is copied from a catalogue entry. It also
 * provides a helper that keeps a reinforcement-bar description and its cross-section area in one
 * variable of an owning object. The concrete object looks up the entry named by Calcestruzzo when
 * it initialises, and again when the user picks one through find. Within this class, onChangeCls
 * is the only place that writes Rck. csiFerriCA parses the stored text in split and derives the
 * area in calcAf. When ferri or a writable area is set, it writes the text and the area back
 * together through save.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcestruzzo : csiObject
    {
        /// <summary>
        /// The base receives index 0 and init is not run, so Rck keeps whatever value is already
        /// stored until init or find runs.
        /// </summary>
        public csiCalcestruzzo(csiComponent component) : base(component, 0/*dummy*/)
        {

        }

        public csiCalcestruzzo(csiComponent component, int index) : base(component, index)
        {
            
        }

        /// <summary>
        /// With bInit false, the object is built without reading the catalogue, so Rck is not
        /// refreshed from the current Calcestruzzo name.
        /// </summary>
        public csiCalcestruzzo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Re-reads the catalogue entry named by the current Calcestruzzo value in the
            // "Calcestruzzi" category. If nothing matches, getTipo's result reaches onChangeCls,
            // which blanks Rck when that result is null.
            onChangeCls(component.getTipo("Calcestruzzi", Calcestruzzo));
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "Calcestruzzo";
        }
        public override int csiType()
        {
            return (int)cfg.cfgCsiType.CLS;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcon.calcestruzzo;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override object getDefaultClass(string tipo)
        {
            // Maps the Calcestruzzo property to the catalogue category it is chosen from; any
            // other property falls back to the base mapping.
            if (tipo.Equals("Calcestruzzo")) return "Calcestruzzi";
            else return base.getDefaultClass(tipo);
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Calcestruzzo"))
            {
                // Opens the type archive filtered to the Calcestruzzi category. The cast assumes
                // the picker returns a csiTipo or null.
                csiTipo tpCls = (csiTipo)csiActionCommand.SelectByListEditor(component.getCmpArchivio("tipologie"), this, "Seleziona il calcestruzzo", (int)cfg.cfgCsiType.TIPO, "Categoria='Calcestruzzi'", true);
                if (tpCls != null)
                {
                    // Rck is copied before the name is returned, so the read-only Rck shows the
                    // new class at the same time the returned name becomes the Calcestruzzo value.
                    onChangeCls(tpCls);
                    return tpCls.Nome;
                }
                // Cancelling the picker returns an empty name, and Rck keeps its previous value
                // because onChangeCls is not called.
                return "";
            }
            return value;
        }
        private void onChangeCls(csiTipo t)
        {
            if (t != null)
            {
                // Copies the entry's "Rck" parameter; this is the only way Rck changes here,
                // because the property below has no setter.
                setVar("Rck", t.getParameter("Rck"));
            }
            else
            {
                setVar("Rck", "");
            }
        }


        /// <summary>
        /// Classe di esposizione
        /// </summary>
        [DisplayName("Classe di esposizione"), Description("Classe di esposizione e durabilità"), CategoryAttribute("A) Generale")]
        public string Esposizione
        {
            get { return getCheckString("Esposizione", ""); }
            set { setVar("Esposizione", value); }
        }
        /// <summary>
        /// Classe di consistenza
        /// </summary>
        [DisplayName("Classe di consistenza"), Description("Classe di consistenza"), CategoryAttribute("A) Generale")]
        public string Consistenza
        {
            get { return getCheckString("Consistenza", ""); }
            set { setVar("Consistenza", value); }
        }
        /// <summary>
        /// Diametro massimo dell'aggregato
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName("Diametro max dell'aggregato"), Description("Diametro massimo dell'aggregato"), CategoryAttribute("A) Generale")]
        public double Dmax
        {
            get { return getVarD("Dmax"); }
            set { setVar("Dmax", value); }
        }
        /// <summary>
        /// Contenuto di cemento (CementoMin)
        /// </summary>
        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc), DisplayName("Contenuto min. cemento"), Description("Contenuto minimo di cemento per mc"), CategoryAttribute("A) Generale")]
        public double CementoMin
        {
            get { return getVarD("CementoMin"); }
            set { setVar("CementoMin", value); }
        }
        /// <summary>
        /// Rapporto max acqua/cemento 
        /// </summary>
        [DisplayName("Rapporto acqua cemento"), Description("Rapporto acqua cemento massimo A/C"), CategoryAttribute("A) Generale")]
        public double ACmax
        {
            get { return getVarD("ACmax"); }
            set { setVar("ACmax", value); }
        }
        /// <summary>
        /// Tipologia del calcestruzzo
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Calcestruzzo"), CategoryAttribute("A) Generale")]
        public string Calcestruzzo
        {
            get { return getVarS("Calcestruzzo"); }
            set
            {
                setVar("Calcestruzzo", value);
            }
        }
       
        /// <summary>
        /// Resistenza caratteristica
        /// </summary>
        [Description("Resistenza caratteristica"), CategoryAttribute("A) Generale")]
        public string Rck
        {
            get { return getVarS("Rck"); }
        }
    }

    /// <summary>
    /// Classe di supporto per la gestione dei ferri di armatura c.a.
    /// </summary>
    public class csiFerriCA
    {
        public bool bROArea = false;
        public csiObject csiObj = null;
        public string varname = "";
        public string _ferri;
        private double _area;
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="csiObj">Riferimento oggetto csi di appartenenza</param>
        /// <param name="varname">Nome della variabile ***f10+***f12;****</param>
        /// <param name="initvalue"></param>
        public csiFerriCA(csiObject csiObj, string varname, string initvalue, bool bROArea)
        {
            this.csiObj = csiObj;
            this.varname = varname;
            _ferri = "";
            _area = 0;
            this.bROArea = bROArea;
            // Parses initvalue immediately, so a null initvalue would fail inside split at the
            // Equals call.
            split(initvalue);
        }
        /// <summary>
        /// Interpreta la stringa ferri 
        /// </summary>
        /// <param name="sferri"></param>
        public void split(string sferri)
        {
            // An empty string leaves ferri empty and the area at 0.
            if (sferri.Equals("")) return;
            if (!sferri.Contains(";"))
            {
                if (!sferri.Contains("f")) _area = Convert.ToDouble(sferri);
                else
                {
                    _ferri = sferri;
                    calcAf(sferri);
                }
                return;
            }
            // Only the part before the first ';' is kept; the area written after it by save is
            // ignored and recomputed from the bar text. For example, "4f12+4f16;12.57" becomes
            // ferri "4f12+4f16" and area 12.57 again.
            string[] list = sferri.Split(new char[] { ';' });
            if (!Object.Equals(list, null))
            {
                _ferri = list[0];
                calcAf(_ferri);
            }
        }
        /// <summary>
        /// Calcola l'area di un gruppo di ferri 
        /// </summary>
        /// <param name="sferri"></param>
        public void calcAf(string sferri)
        {
            if (sferri.Equals("")) return;
            double af = 0;
            // Each '+' separated item must be "countfdiameter", for example "4f12+4f16".
            string[] list = sferri.Split(new char[] { '+' });
            if (Object.Equals(list, null))
            {
                _area = af;
                return;
            }
            for (int i = 1; i <= list.Length; i++)
            {
                string[] n_f = list[i - 1].Split(new char[] { 'f' });
                // An item that does not split into exactly two parts on 'f' ends the loop. The
                // area keeps the unrounded sum of the items before it, so "4f12+16" yields only
                // the first term.
                if (Object.Equals(n_f, null) || n_f.Length != 2)
                {
                    _area = af;
                    return;
                }
                // Convert.ToInt16 throws on non-numeric or empty parts such as "f12", and on
                // values beyond 32767.
                int n = Convert.ToInt16(n_f[0]);
                int f = Convert.ToInt16(n_f[1]);
                // The area of n bars of diameter f in mm is n·π·f²/4 mm², divided by 100 to give
                // cm². For example, 4f12 gives 4·π·144/4/100 ≈ 4.52 and 4f16 gives ≈ 8.04.
                af += ((n * Math.PI * Math.Pow(f, 2)) / 4) / 100/*in cm*/;
            }
            // For "4f12+4f16", the area becomes 12.57 cm², rounded to two decimals.
            _area = Math.Round(af, 2);
        }
        /// <summary>
        /// Calcola il diametro equivalente dato da un gruppo di ferri 
        /// </summary>
        /// <param name="sferri"></param>
        public double calcDe(string sferri)
        {
            if (sferri.Equals("")) return 0;
            double de = 0;
            double n_fi2 = 0;
            double n_fi = 0;

            string[] list = sferri.Split(new char[] { '+' });
            if (Object.Equals(list, null))
            {
                de = Math.Sqrt(4 * _area / Math.PI);
                return de;
            }
            for (int i = 1; i <= list.Length; i++)
            {
                string[] n_f = list[i - 1].Split(new char[] { 'f' });
                if (Object.Equals(n_f, null) || n_f.Length != 2)
                {
                    // An unreadable item makes the result the diameter of one circle with the
                    // current _area, in cm² units, rather than the weighted mean.
                    de = Math.Sqrt(4 * _area / Math.PI);
                    return de;
                }
                int n = Convert.ToInt16(n_f[0]);
                int f = Convert.ToInt16(n_f[1]);
                n_fi2 += n * Math.Pow(f, 2);
                n_fi += n * f;
            }
            // For example, "2f10+1f20" gives (2·100+400)/(2·10+20) = 600/40 = 15. An all-zero
            // count leaves the result 0 instead of dividing by zero.
            if (n_fi > 0) de = n_fi2 / n_fi;
            return de;
        }
        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The area is recomputed from the text before display, so the display shows the area
            // derived from the bars, for example "4f12+4f16->12.57".
            if (!_ferri.Equals("")) calcAf(_ferri);
            if (!_ferri.Equals(""))
                return (_ferri + "->" + _area.ToString("0.00"));
            return _area.ToString("0.00");
        }
        public void save()
        {
            // Text and area are saved together separated by ';', matching what split expects.
            // Without bars, only the number is stored.
            if (!_ferri.Equals(""))
                csiObj.setVar(varname, _ferri + ";" + _area.ToString());
            else csiObj.setVar(varname, _area);
        }
        /// <summary>
        /// ferri in formato 4f12+4f16
        /// </summary>
        [Description("Descrizione numero e diametro ferri\n\rEs: 1f10+2f12")]
        public string ferri
        {
            get { return _ferri; }
            // calcAf runs before the text is stored. Setting "" therefore keeps the previous area,
            // clears the bars, and saves that area alone.
            set { calcAf(value); _ferri = value; save(); }
        }
        [SdMAttribute(uSdM.cmq, uSdM.cmq), Description("Area dei ferri in cmq")]
        public double area
        {
            get { return Math.Round(_area, 2); }
            set
            {
                // When the area is read-only, the assignment is silently dropped. Otherwise,
                // typing an area discards the bar description so that the two values cannot
                // disagree.
                if (!bROArea)
                {
                    _area = value; _ferri = "";
                    save();
                }
            }
        }
    }
}
