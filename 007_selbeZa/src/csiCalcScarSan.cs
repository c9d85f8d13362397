using geldart = selbeZa;
namespace selbeZa
{
    #region ### Class | csiCalcScarSan ###
    public class csiCalcScarSan : csiCalcObject
    {
        #region ### constructors ###
        public csiCalcScarSan(csiComponent component) : base(component, 0)
        {
            init();
        }
        public csiCalcScarSan(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passing bInit as false skips init, leaving the object as the base constructor set it up.
        /// </summary>
        public csiCalcScarSan(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion ### constructors ###

        #region ### overrides ###
        public override string objectName()
        {
            return "CalcScarSan";
        }
        public override int csiType()
        {
            return 3277;
        }
        public override int getIcon(int mode)
        {
            return 1046;
        }
        /// <summary>
        /// Produces all four outputs in one pass and writes them back into the variable store; the
        /// name argument is not used here.
        /// </summary>
        public override bool recalc(string name)
        {
            short bsistema = 1;
            // Verdict is reset before any library call, so a run that stops partway leaves "-"
            // instead of the previous verdict.
            setVarS("Verifica", "-");
            // TryParse writes 0 into bsistema when parsing fails, overwriting the initial 1, so an
            // empty or non-numeric Sistema reaches the next check as 0.
            short.TryParse(Sistema, out bsistema);
            // Maps 0, whether parsed or from a failed parse, to system 1; any other parsed value,
            // negative included, is passed on unchanged.
            if (bsistema == 0)
                bsistema = 1;
            double sumQt = 0;
            double Qww = 0;
            double Qmax = 0;
            // Only positive counts contribute, each as count times the discharge unit for its
            // fixture type; for example 2 washbasins with a unit of 0.5 would add 1.0.
            if (lavabi > 0)
                sumQt += lavabi * geldart.libf_QNere.getDU("Lavabo", bsistema);
            if (bidet > 0)
                sumQt += bidet * geldart.libf_QNere.getDU("Bidet", bsistema);
            // Every toilet is weighted with the single "WC 9lt" entry.
            if (vasi > 0)
                sumQt += vasi * geldart.libf_QNere.getDU("WC 9lt", bsistema);
            if (vasche > 0)
                sumQt += vasche * geldart.libf_QNere.getDU("Vasca", bsistema);
            if (docce > 0)
                sumQt += docce * geldart.libf_QNere.getDU("Doccia", bsistema);
            if (lavelli > 0)
                sumQt += lavelli * geldart.libf_QNere.getDU("Lavello", bsistema);

            // The first argument is fixed at 0.5 for every calculation, whatever Sistema is.
            Qww = geldart.libf_QNere.getQww(0.5, sumQt);
            // Depends only on diameter and system, not on the fixtures.
            Qmax = geldart.libf_QNere.calcQmaxDiramazioneSV(D, bsistema, false);

            setVar("Qt", sumQt);
            setVar("Qww", Qww);
            setVar("Qmax", Qmax);
            // Reads back the values just stored, so the comparison uses what the store now holds;
            // equal flows count as satisfied.
            if (this.Qmax < this.Qww)
                setVarS("Verifica", "diametro insufficiente");
            else
                setVarS("Verifica", "verifica soddisfatta");
            // Returns true on every path that reaches the end.
            return true;
        }
        #endregion ### overrides ###

        #region ### properties ###
        [System.ComponentModel.Description("Sistema come da norma valori da 1 a 4"), System.ComponentModel.Category("A) Generale")]
        public string Sistema
        {
            // Kept as text and parsed to a number only inside recalc.
            get { return getVarS("Sistema"); }
            set { setVar("Sistema", value); }
        }

        #region B) Apparecchi sanitari
        const string catApp = "B) Apparecchi sanitari";

        [Range("[0;100]"),
        System.ComponentModel.DisplayName("Numero lavabi"),
        System.ComponentModel.Description("Numero di lavabi"),
        System.ComponentModel.Category(catApp)]
        public int lavabi
        {
            get { return getVarI("lavabi"); }
            // The value is stored only when checkRange accepts it; otherwise showRange is called
            // and the previous count is kept. The other fixture setters follow the same pattern.
            set { if (checkRange("lavabi", value)) setVar("lavabi", value); else showRange("lavabi"); }

        }
        [Range("[0;100]"),
        System.ComponentModel.DisplayName("Numero bidet"),
        System.ComponentModel.Description("Numero di bidet"),
        System.ComponentModel.Category(catApp)]
        public int bidet
        {
            get { return getVarI("bidet"); }
            set { if (checkRange("bidet", value)) setVar("bidet", value); else showRange("bidet"); }

        }
        [Range("[0;100]"),
        System.ComponentModel.DisplayName("Numero vasi"),
        System.ComponentModel.Description("Numero di vasi"),
        System.ComponentModel.Category(catApp)]
        public int vasi
        {
            get { return getVarI("vasi"); }
            set { if (checkRange("vasi", value)) setVar("vasi", value); else showRange("vasi"); }

        }
        [Range("[0;100]"),
        System.ComponentModel.DisplayName("Numero vasche"),
        System.ComponentModel.Description("Numero di vasche"),
        System.ComponentModel.Category(catApp)]
        public int vasche
        {
            get { return getVarI("vasche"); }
            set { if (checkRange("vasche", value)) setVar("vasche", value); else showRange("vasche"); }

        }
        [Range("[0;100]"),
        System.ComponentModel.DisplayName("Numero docce"),
        System.ComponentModel.Description("Numero di docce"),
        System.ComponentModel.Category(catApp)]
        public int docce
        {
            get { return getVarI("docce"); }
            set { if (checkRange("docce", value)) setVar("docce", value); else showRange("docce"); }
        }
        [Range("[0;100]"),
        System.ComponentModel.DisplayName("Numero lavelli"),
        System.ComponentModel.Description("Numero di lavelli"),
        System.ComponentModel.Category(catApp)]
        public int lavelli
        {
            get { return getVarI("lavelli"); }
            set { if (checkRange("lavelli", value)) setVar("lavelli", value); else showRange("lavelli"); }
        }
        #endregion

        #region C) Verifica Diramazione
        const string catDir = "C) Verifica Diramazione";

        /// <summary>
        /// Read-only; only recalc writes this sum of weighted discharge units.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec),
        System.ComponentModel.DisplayName("Portata totale scaricata"),
        System.ComponentModel.Description("Portata totale"),
        System.ComponentModel.Category(catDir)]
        public double Qt
        {
            get { return getVarD("Qt"); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec),
        System.ComponentModel.DisplayName("Portata di progetto"),
        System.ComponentModel.Description("Portata di progetto"),
        System.ComponentModel.Category(catDir), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qww
        {
            get { return getVarD("Qww"); }
        }
        [SdM(uSdM.mm, uSdM.mm),
        Range("[30;100]"),
        System.ComponentModel.DisplayName("Diametro di progetto"),
        System.ComponentModel.Description("Diametro di progetto"),
        System.ComponentModel.Category(catDir)]
        public double D
        {
            get { return getVarD("D"); }
            // Stores the value directly, without the checkRange call used by the fixture counts.
            set { setVar("D", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec),
        System.ComponentModel.DisplayName("Portata massima"),
        System.ComponentModel.Description("Portata massima scaricabile"),
        System.ComponentModel.Category(catDir), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        [System.ComponentModel.Description("Stato della verifica"),
        System.ComponentModel.Category(catDir)]
        public string Verifica
        {
            // Holds "-", "diametro insufficiente" or "verifica soddisfatta", as written by recalc.
            get { return getVarS("Verifica"); }
        }
        #endregion

        #endregion ### properties ###
    }
    #endregion ### Class | csiCalcScarSan ###
}
