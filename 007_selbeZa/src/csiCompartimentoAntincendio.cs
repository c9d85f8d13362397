/*
 * Models a fire compartment (type 3320) identified by a unique, non-empty Nome. recalc runs
 * calculateAnalitico2007. That method collects the material objects (type 3324) whose
 * Compartimento equals this Nome, sums mass × heat value, and divides by Superficie to get Qf. It
 * then scales Qf by three coefficients (dq1 from area, dq2 from risk class, dn from active
 * protection) to get Qfd, and maps Qfd to a resistance class in minutes stored in mREI. Choice
 * properties are limited to the static string lists by the nested objStringConverter, and the
 * coefficient methods compare against those lists by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    public class csiCompartimentoAntincendio : csiObject
    {
        /// <summary>
        /// The letter prefixes make the property grid's alphabetical category sort show the groups
        /// in A–E order.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catRischio = "B) Classe di rischio";
        private const string catMisure = "C) Misure di protezione";
        private const string catMateriali = "D) Materiali";
        private const string catElementi = "E) Elementi";

        public csiCompartimentoAntincendio(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCompartimentoAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        public csiCompartimentoAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// init is empty and does not call base.init, so the constructors that call it add nothing
        /// beyond the base constructor.
        /// </summary>
        public override void init()
        {
        }
        public override string objectName()
        {
            return "CompartimentoAntincendio";
        }
        public override int csiType()
        {
            return 3320;
        }
        public override string primaryKey()
        {
            return "Nome";
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// The duplicate test runs first and only on insert. An insert with an empty name can
        /// therefore report "Nome già utilizzato" if getDataCount finds another object with an
        /// empty Nome. In every mode an empty Nome is rejected.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", this.Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }
        public override String find(Object sender, string varname, string value)
        {
            return value;
        }
        public override int getIcon(int mode)
        {
            return 270;
        }

        /// <summary>
        /// Starts from the base class's commands and adds "Proprietà". Add would throw if the base
        /// list already held that title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiAppCommand.COMMAND_PROPERTY;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            list.Add(cmd.title, cmd);
            return list;
        }
        /// <summary>
        /// The base class gets the first chance to handle the action. After that, only
        /// COMMAND_SELECT is accepted here, and every other action returns false.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            String cmdtitle = component.getCommandKey(getCommands(), action);
            if (action == (int)CSIAPP.csiAppCommand.COMMAND_SELECT)
            {
                return true;
            }
            return false;
        }

        /// <summary> DM 2007 - Coefficiente in funzione della superficie del compartimento</summary>
        public double getdq1DM2007()
        {
            // Each upper bound is exclusive. For example, 499.9 m² gives 1.0, exactly 500 gives
            // 1.2, 750 gives 1.2, and anything from 10000 up gives 2.0.
            if (this.Superficie < 500.0)
                return (1.0);
            else if (this.Superficie < 1000.0)
                return (1.2);
            else if (this.Superficie < 2500.0)
                return (1.4);
            else if (this.Superficie < 5000.0)
                return (1.6);
            else if (this.Superficie < 10000.0)
                return (1.8);
            else
                return (2.0);
        }
        /// <summary>Coefficiente per il fattore che rappresenta il rischio connesso all'attività</summary>
        public double getdq2DM2007()
        {
            if (this.ClasseRischio.Equals("I"))
                return 0.8;
            if (this.ClasseRischio.Equals("II"))
                return 1.0;
            if (this.ClasseRischio.Equals("III"))
                return 1.2;

            return 1.0;
        }
        /// <summary>Coefficiente delle misure di protezione attive</summary>
        public double getdnDM2007()
        {
            // dn starts at 1.0 and each active measure multiplies it, so the factors compound. For
            // example, hydrants with internal protection (0.9), list entry 1 of level IV (0.60)
            // and S7 (0.85) give 0.9 × 0.6 × 0.85 = 0.459. Index 0, "Nessun controllo", or a value
            // not in the list leaves the factor unchanged.
            double dn = 1.0;
            if (this.S6LivelloIII.Equals(csiCompartimentoAntincendio._ListofS6LivelloIII[1]))
                dn *= 0.9;
            else if (this.S6LivelloIII.Equals(csiCompartimentoAntincendio._ListofS6LivelloIII[2]))
                dn *= 0.85;
            // Level IV entries 1 and 2 both give 0.60, and entries 3 and 4 both give 0.80.
            // Reordering _ListofS6LivelloIV would change which option gets which factor.
            if (this.S6LivelloIV.Equals(csiCompartimentoAntincendio._ListofS6LivelloIV[1]))
                dn *= 0.60;
            else if (this.S6LivelloIV.Equals(csiCompartimentoAntincendio._ListofS6LivelloIV[2]))
                dn *= 0.60;
            else if (this.S6LivelloIV.Equals(csiCompartimentoAntincendio._ListofS6LivelloIV[3]))
                dn *= 0.80;
            else if (this.S6LivelloIV.Equals(csiCompartimentoAntincendio._ListofS6LivelloIV[4]))
                dn *= 0.80;

            // S7 gives 0.85, S8 and S9 each give 0.90, and S5 does not enter dn. With every
            // reduction applied, dn bottoms out at 0.85 × 0.6 × 0.85 × 0.9 × 0.9 ≈ 0.351.
            if (this.S7)
                dn *= 0.85;
            if (this.S8)
                dn *= 0.90;
            if (this.S9)
                dn *= 0.90;
            return dn;
        }

        public int getClasseResistenza()
        {
            // The bounds are inclusive, and the result is in minutes. For example, Qfd 100 gives
            // 0, 450 gives 30, 451 gives 45, and anything above 2400 gives 240. The method reads
            // the stored Qfd, so it must run after Qfd has been updated.
            if (this.Qfd <= 100) 
                return 0;
            else if (this.Qfd <= 200) 
                return 15;
            else if (this.Qfd <= 300) 
                return 20;
            else if (this.Qfd <= 450) 
                return 30;
            else if (this.Qfd <= 600) 
                return 45;
            else if (this.Qfd <= 900) 
                return 60;
            else if (this.Qfd <= 1200) 
                return 120;
            else if (this.Qfd <= 2400) 
                return 180;
            else 
                return 240;
        }
        /// <summary>
        /// The property name is ignored. Any change triggers a full recalculation, and the method
        /// always reports success.
        /// </summary>
        public override bool recalc(string name)
        {
            this.calculateAnalitico2007();
            return true;
        }
        /// <summary>
        /// The three coefficients are computed from the current properties before the material sum.
        /// All of them multiply the area-normalised load. For example, 2000 kg × 17.5 MJ/kg over
        /// 100 m² gives qf = 350. With dq1 1.0, dq2 1.0 and dn 0.9, that gives Qfd = 315, which
        /// maps to mREI 30.
        /// </summary>
        public void calculateAnalitico2007()
        {
            double dq1 = this.getdq1DM2007();
            double dq2 = this.getdq2DM2007();
            double dn = this.getdnDM2007();
            double dqf = 0.0;
            double qf = 0.0;
            // Type 3324 is the csiType of csiMaterialeAntincendio. Materials are matched by their
            // Compartimento text equalling this Nome, so renaming a compartment detaches its
            // materials.
            csiObject[] objs = this.component.getObjects(3324, "Compartimento", this.Nome);
            if (objs != null && objs.Length > 0)
            {
                // The foreach casts every returned object to csiMaterialeAntincendio, so an object
                // of another class in the result would throw InvalidCastException.
                foreach (csiMaterialeAntincendio ma in objs)
                {
                    double m = ma.getMassa();		// [kg]
                    double hi = ma.getPCI();		// [MJ/Kg]
                    // psi drops to 0.8 only when isLegno returns true. With the material class as
                    // shown, that never happens, so psi stays 1.0.
                    double psi = ma.isLegno() ? 0.8 : 1.0;   // DM 14 settembre 2007
                    double Gi = 1.0;   // addittional factor Gi
                    qf += (m * hi * psi * Gi);
                }
            }
            // The division is in double arithmetic, so Superficie 0 does not throw. It gives
            // infinity, or NaN when there are no materials, and NaN then fails every Qfd
            // comparison in getClasseResistenza, which returns 240.
            qf /= this.Superficie;
            dqf = qf * dq1 * dq2 * dn;

            // Qfd must be stored before getClasseResistenza is called, because that method reads
            // the property rather than a parameter.
            this.Qf = qf;
            this.Qfd = dqf;
            this.mREI = getClasseResistenza();

            objs = this.component.getObjects(3325, "Compartimento", this.Nome);
            if (objs != null && objs.Length > 0)
            {
                foreach (csiStrutturaAntincendio sa in objs)
                {
                }
            }
        }

        // PUBLIC PROPERTIES
        [Description("Nome"), Category(catGenerale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// The getter falls back to the first list entry, "Generalizzato", through getCheckString.
        /// </summary>
        [DisplayName("Tipo incendio"), Description("Tipo di incendio"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoIncendio { get { return getCheckString("TipoIncendio", _ListofTipoIncendio[0]); } set { setVar("TipoIncendio", value); } }
        /// <summary>superficie del compartimento</summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [Description("Superficie"), Category(catGenerale)]
        public double Superficie { get { return this.getVarD("Superficie"); } set { setVar("Superficie", value); } }
        /// <summary> classe di rischio del compartimento </summary>
        [DisplayName("Classe di rischio"), Description("Classe di rischio"), Category(catRischio)]
        [TypeConverter(typeof(objStringConverter))]
        public String ClasseRischio { get { return getCheckString("ClasseRischio", _ListofClasseRischio[0]); } set { setVar("ClasseRischio", value); } }
        /// <summary> S.6 livello prestazione III </summary>
        [DisplayName("S6.Livello III"), Description("S6.Livello III"), Category(catMisure)]
        [TypeConverter(typeof(objStringConverter))]
        public String S6LivelloIII { get { return getCheckString("S6LivelloIII", _ListofS6LivelloIII[0]); } set { setVar("S6LivelloIII", value); } }
        /// <summary> S.6 livello prestazione IV </summary>
        [DisplayName("S6.Livello IV"), Description("S6.Livello IV"), Category(catMisure)]
        [TypeConverter(typeof(objStringConverter))]
        public String S6LivelloIV { get { return getCheckString("S6LivelloIV", _ListofS6LivelloIV[0]); } set { setVar("S6LivelloIV", value); } }
        /// <summary>S.5 ? </summary>
        [DisplayName("S5 Gestione della sicurezza antincendio"), Description("S5 Gestione della sicurezza antincendio con livello minimo di prestazione II"), Category(catMisure)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool S5 { get { return this.getVarB("S5"); } set { setVar("S5", value); } }
        /// <summary>S.7 ? </summary>
        [DisplayName("S7 Rilevazione ed allarme"), Description("S7 Rilevazione ed allarme con livello minimo di prestazione III"), Category(catMisure)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool S7 { get { return this.getVarB("S7"); } set { setVar("S7", value); } }
        /// <summary>S.8 ? </summary>
        [DisplayName("S8 Controlli di fumo e calore"), Description("S8 Controlli di fumo e calore con livello minimo di prestazione III"), Category(catMisure)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool S8 { get { return this.getVarB("S8"); } set { setVar("S8", value); } }
        /// <summary>S.9 ? </summary>
        [DisplayName("S9 Operatività antincendio"), Description("S9 Operatività antincendio con soluzione conforme al livello di prestazione IV"), Category(catMisure)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool S9 { get { return this.getVarB("S9"); } set { setVar("S9", value); } }
        [DisplayName("Tipo calcolo"), Description("Tipo di calcolo"), Category(catMateriali)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoCalcolo { get { return getCheckString("TipoCalcolo", _ListofTipoCalcoloMateriali[0]); } set { setVar("TipoCalcolo", value); } }
        /// <summary> carico di incendio [MJ/(mq N2)] </summary>
        [DisplayName("Carico di incendio"), Description("Carico di incendio specifico MJ/mq"), Category(catMateriali)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qf { get { return this.getVarD("Qf"); } set { setVar("Qf", value); } }
        /// <summary> carico di incendio di progetto [MJ/(mq N2)] </summary>
        [DisplayName("Carico di incendio di progetto"), Description("Carico di incendio specifico di progetto MJ/mq"), Category(catMateriali)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfd { get { return this.getVarD("Qfd"); } set { setVar("Qfd", value); } }
        /// <summary> Resistenza al fuoco [min] </summary>
        [DisplayName("Classe di resistenza"), Description("Classe di resistenza al fuoco"), Category(catMateriali)]
        public int mREI { get { return this.getVarI("mREI"); } set { setVar("mREI", value); } }
        /// <summary> Resistenza al fuoco [min] </summary>
        [DisplayName("Classe di resistenza"), Description("Classe di resistenza al fuoco"), Category(catElementi)]
        public int eREI { get { return this.getVarI("eREI"); } set { setVar("eREI", value); } }
        /// <summary> Murature non portanti </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Murature non portanti"), Description("Murature non portanti in blocchi"), Category(catElementi)]
        public bool Murature { get { return this.getVarB("Murature"); } set { setVar("Murature", value); } }
        /// <summary> Murature portanti </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Murature portanti"), Description("Murature portanti in blocchi"), Category(catElementi)]
        public bool MuraturePortanti { get { return this.getVarB("MuraturePortanti"); } set { setVar("MuraturePortanti", value); } }
        /// <summary> Solette e solai</summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Solette e solai"), Description("Solette piene e solai alleggeriti"), Category(catElementi)]
        public bool Solette { get { return this.getVarB("Solette"); } set { setVar("Solette", value); } }
        /// <summary> Travi, pilastri e pareti </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Travi, pilastri e pareti"), Description("Travi, pilastri e pareti in cls"), Category(catElementi)]
        public bool TraviPilastri { get { return this.getVarB("TraviPilastri"); } set { setVar("TraviPilastri", value); } }

        /// <summary>
        /// Each getter passes the first entry of its list as the default to getCheckString, so
        /// entry order matters.
        /// </summary>
        public static String[] _ListofTipoIncendio = { "Generalizzato", "Localizzato" };
        public static String[] _ListofClasseRischio = { "I", "II", "III" };
        /// <summary>
        /// The three descriptions line up by index with _ListofClasseRischio: low, moderate and
        /// high risk for I, II and III.
        /// </summary>
        public static String[] _ListofDescrizioneClasseRischio = { 
"Aree che presentano un basso rischio di incendio",
"Aree che presentano un moderato rischio di incendio",
"Aree che presentano un alto rischio di incendio" 
};
        /// <summary>
        /// getdnDM2007 compares against entries 1 and 2 by index, giving 0.9 and 0.85. Entry 0
        /// leaves dn unchanged.
        /// </summary>
        public static String[] _ListofS6LivelloIII = { 
"Nessun controllo", 
"Rete di idranti con protezione interna", 
"Rete di idranti con protezione interna ed esterna" };
        /// <summary>
        /// getdnDM2007 reads entries 1–4 by index. Inserting or reordering entries shifts the
        /// factor each option receives.
        /// </summary>
        public static String[] _ListofS6LivelloIV = { 
"Nessun controllo",
"Sistema automatico con acqua e schiuma e rete di idranti con protezione interna",
"Altro sistema automatico e rete di idranti con protezione interna",
"Sistema automatico con acqua e schiuma e rete di idranti con protezione interna ed esterna",
"Altro sistema automatico e rete di idranti con protezione interna e esterna"
};

        public static String[] _ListofTipoCalcoloMateriali = { "Analitico", "Statistico" };

        /// <summary>
        /// Marking the standard values as supported and exclusive makes the property grid show a
        /// closed drop-down for each choice property. The list is picked by the property's name,
        /// and any other name gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoIncendio"))
                    return new TypeConverter.StandardValuesCollection(csiCompartimentoAntincendio._ListofTipoIncendio);
                else if (context.PropertyDescriptor.Name.Equals("ClasseRischio"))
                    return new TypeConverter.StandardValuesCollection(csiCompartimentoAntincendio._ListofClasseRischio);
                else if (context.PropertyDescriptor.Name.Equals("S6LivelloIII"))
                    return new TypeConverter.StandardValuesCollection(csiCompartimentoAntincendio._ListofS6LivelloIII);
                else if (context.PropertyDescriptor.Name.Equals("S6LivelloIV"))
                    return new TypeConverter.StandardValuesCollection(csiCompartimentoAntincendio._ListofS6LivelloIV);
                else if (context.PropertyDescriptor.Name.Equals("TipoCalcolo"))
                    return new TypeConverter.StandardValuesCollection(csiCompartimentoAntincendio._ListofTipoCalcoloMateriali);
                else
                    return null;
            }
        }
    }
}
