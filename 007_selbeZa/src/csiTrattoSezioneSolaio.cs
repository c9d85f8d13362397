/*
 * Represents one span of a slab section, named by Nome and tied by name to its section (Sezione),
 * its slab field (CampoSolaio) and its left and right supports (Appoggio1, Appoggio2). The object
 * types those names are looked up in depend on the extension from getExt, through the three-way
 * mapping that csiParent and getCampoSolaio both use. The load getters pull G1, G2, Qk, TipoQk,
 * Qneve, Qvento and E from the slab field and write them into the row on each read. LuceNetta
 * derives the clear span from the support shapes. The results Q, M1, T1, M12, M2, T2 and fmax are
 * plain stored values, and ExecuteAction recalculates the section.
 */
using System;

namespace selbeZa
{
    public class csiTrattoSezioneSolaio : csiObject
    {
        public csiTrattoSezioneSolaio(csiComponent component) : base(component) { }

        public csiTrattoSezioneSolaio(csiComponent component, int index) : base(component, index) { init(); }

        public csiTrattoSezioneSolaio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) { init(); } }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return ("TrattoSezioneSolaio");
        }

        public override string objectListName()
        {
            return ("TrattiSezioneSolaio");
        }

        public override int csiType()
        {
            return 462;
        }

        public override int getIcon(int mode)
        {
            return 189;
        }

        /// <summary>
        /// "sollgn", "solacc" and "solca" map to 579, 595 and 578; any other extension gives 0,
        /// which getSezione then passes to getObject.
        /// </summary>
        public override int csiParent()
        {
            if (getExt().Equals("sollgn"))
                return 579;
            if (getExt().Equals("solacc"))
                return 595;
            if (getExt().Equals("solca"))
                return 578;
            return (0);
        }

        public static int specialized_parent = 578;


        /// <summary>
        /// The Sezione field is matched against the parent's Nome, the same pair that getSezione
        /// looks up.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return (new string[] { "Sezione", "Nome" });
        }

        /// <summary>
        /// Always reports a passing check.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return (csiCheck.getTrue());
        }

        /// <summary>
        /// Only command 1 is changed. When a section is found, Combinazione 1 to 5 picks the label,
        /// so Combinazione 2 with Condizione 3 gives "SLE-F Condizione 3"; any other value keeps
        /// the title. The result columns are set whenever a section exists.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaio sez = this.getSezione();
                if (!Equals(sez, null))
                {
                    if (sez.Combinazione == 1)
                        ac.title = "SLE-Qp Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 2)
                        ac.title = "SLE-F Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 3)
                        ac.title = "SLE-R Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 4)
                        ac.title = "SLU-U Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 5)
                        ac.title = "SLU-Us Condizione " + sez.Condizione.ToString();
                    ac.columns = "Nome;Luce;Q;M1;T1;M12;M2;T2";
                }

            }

            return (ac);
        }

        /// <summary>
        /// Recalculates the section and then asks for its results with arguments 1 and 1; it
        /// returns true even when no section is found, so the action always counts as handled.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneSolaio sez = this.getSezione();
            if (!Equals(sez, null))
            {
                sez.calculate();
                sez.getRisultatiDiCalcolo(1, Convert.ToInt16(1));
            }
            return true;
        }


        /// <summary>
        /// Looks up the parent type from csiParent by the Sezione name, and falls back to the
        /// current type 439 object when none matches.
        /// </summary>
        public csiSezioneSolaio getSezione()
        {
            csiSezioneSolaio sez = (csiSezioneSolaio)this.component.getObject(this.csiParent(), "Nome", this.Sezione);
            if (sez != null) return (sez);
            return ((csiSezioneSolaio)this.component.getCurrentObject2(439));
        }

        /// <summary>
        /// Uses the same extension mapping as csiParent but falls back to 404 instead of 0; the
        /// field is found by the CampoSolaio name, and the load getters need it to resolve to an
        /// object.
        /// </summary>
        public csiCampoSolaio getCampoSolaio()
        {
            int par = 404;
            if (this.getExt().Equals("sollgn"))
                par = 579;
            if (this.getExt().Equals("solacc"))
                par = 595;
            if (this.getExt().Equals("solca"))
                par = 578;
            return ((csiCampoSolaio)this.component.getObject(par, "Nome", this.CampoSolaio));
        }


        [System.ComponentModel.Description("Sezione")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        public string Sezione { get { return (this.getVarS("Sezione")); } set { this.setVar("Sezione", value); } }

        /// <summary>
        /// Read-only here, as are Appoggio1 and Appoggio2; their values come from the stored row.
        /// </summary>
        [System.ComponentModel.Description("Campo solaio a cui fa riferimento il tratto")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        public string CampoSolaio { get { return (this.getVarS("CampoSolaio")); } }

        [System.ComponentModel.Description("Appoggio a sinistra a cui fa riferimento il tratto")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        public string Appoggio1 { get { return (this.getVarS("Appoggio1")); } }

        [System.ComponentModel.Description("Appoggio a destra a cui fa riferimento il tratto")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        public string Appoggio2 { get { return (this.getVarS("Appoggio2")); } }

        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(2, -1)]
        public string Nome { get { return (this.getVarS("Nome")); } set { this.setVar("Nome", value); } }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Luce")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Position(3, -1)]
        public double Luce { get { return (this.getVarD("Luce")); } set { this.setVar("Luce", value); } }

        /// <summary>
        /// Subtracts half the metre length of each support's 2D shape from Luce, so Luce 5.00 with
        /// two 0.30 supports gives 5.00-0.15-0.15=4.70. A support is skipped when its name is empty
        /// or no section is found. The support type code comes from the section's getTipoAppoggio,
        /// and the result is also stored as LuceNetta.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DecimalAttribute(2)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Luce netta")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Position(3, -1)]
        public double LuceNetta
        {
            get
            {
                double ln = this.Luce;
                csiSezioneSolaio sez = this.getSezione();
                if (!this.Appoggio1.Equals("") && !Equals(sez, null))
                {
                    // A non-empty support name must resolve to a csiProduct with a tipologia and a
                    // 2D shape for this lookup to succeed.
                    ln = ln - ((csiProduct)this.component.getObject((int)sez.getTipoAppoggio(), "Nome", this.Appoggio1)).getTipologia().Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                }
                if (!this.Appoggio2.Equals("") && !Equals(sez, null))
                {
                    ln = ln - ((csiProduct)this.component.getObject((int)sez.getTipoAppoggio(), "Nome", this.Appoggio2)).getTipologia().Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                }
                return (this.setVarD("LuceNetta", ln));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Altezza totale del solaio")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double H { get { return (this.getVarD("H")); } set { this.setVar("H", value); } }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Larghezza del travetto")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Lt { get { return (this.getVarD("Lt")); } set { this.setVar("Lt", value); } }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Interasse del travetto")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double It { get { return (this.getVarD("It")); } set { this.setVar("It", value); } }

        /// <summary>
        /// Reads G1 from the slab field on every access and stores it with setVarD, so the row
        /// carries the last value read; the load getters below follow the same pattern.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public double G1
        {
            get
            {
                double g1 = this.getCampoSolaio().G1;
                return (this.setVarD("G1", g1));
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public double G2
        {
            get
            {
                double g2 = this.getCampoSolaio().G2;
                return (this.setVarD("G2", g2));
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Qk
        {
            get
            {
                double qk = this.getCampoSolaio().Qk;
                return (this.setVarD("Qk", qk));
            }
        }

        /// <summary>
        /// Stored with setVarS because the load type is a string.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public string TipoQk
        {
            get
            {
                string tipoqk = this.getCampoSolaio().TipoQk;
                return (this.setVarS("TipoQk", tipoqk));
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Qneve
        {
            get
            {
                double qneve = this.getCampoSolaio().Qneve;
                return (this.setVarD("Qneve", qneve));
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Qvento
        {
            get
            {
                double qvento = this.getCampoSolaio().Qvento;
                return (this.setVarD("Qvento", qvento));
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("D) Calcolo")]
        public double E
        {
            get
            {
                double e = this.getCampoSolaio().E;
                return (this.setVarD("E", e));
            }
        }

        /// <summary>
        /// Q and the moment, shear and deflection values below are stored values that this class
        /// reads and writes but never computes.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Carico totale")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Q { get { return (this.getVarD("Q")); } set { this.setVar("Q", value); } }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Momento M1")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double M1 { get { return (this.getVarD("M1")); } set { this.setVar("M1", value); } }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Taglio T1")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double T1 { get { return (this.getVarD("T1")); } set { this.setVar("T1", value); } }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Momento M1-2")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double M12 { get { return (this.getVarD("M12")); } set { this.setVar("M12", value); } }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Momento M2")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double M2 { get { return (this.getVarD("M2")); } set { this.setVar("M2", value); } }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Taglio T2")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double T2 { get { return (this.getVarD("T2")); } set { this.setVar("T2", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DecimalAttribute(4)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Description("Freccia massima")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double fmax { get { return (this.getVarD("fmax")); } set { this.setVar("fmax", value); } }
    }
}
