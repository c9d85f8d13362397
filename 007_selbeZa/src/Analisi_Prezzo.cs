/*
 * Models a price analysis for one article and the cost lines (voci) that make it up.
 * csiAnalisiPrezzo stores the article and its percentage rates; update() sums the Importo of the
 * voce rows with the same Articolo into Costi and CostiManodopera, and the read-only properties
 * build the final price from those sums. csiVoceAnalisiPrezzo is a child row tied to its analysis
 * by Articolo and linked to an elementary price through that price's Descrizione; its unit,
 * category and price are read from that linked object. SHOW_ANALISI sets up the component's
 * default voce with this analysis's Articolo, so new voci created from the default pick it up
 * through setDefault. Static string lists filled in init feed the dropdowns of the voce's
 * converter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;

namespace selbeZa
{
    public class csiAnalisiPrezzo : csiObject
    {
        /// <summary>
        /// Dropdown converter limited to the listed values, so no free text can be typed; it offers
        /// the unit list only for UnMisura and returns null for any other property.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                    return new StandardValuesCollection(Prezzi._UnMisura);
                else
                    return null;
            }
        }

        /// <summary>
        /// Index 0 is the value ExecuteAction treats as having no row to act on.
        /// </summary>
        public csiAnalisiPrezzo(csiComponent component)
            : base(component, 0)
        { }

        public csiAnalisiPrezzo(csiComponent component, int index)
            : base(component, index)
        { }

        public csiAnalisiPrezzo(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            // With bInit false, update() is not run, so Costi and CostiManodopera keep whatever
            // values are already stored.
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The rates are set after base.setDefault so they are not reset by it; copyFrom then
            // copies only Articolo, so these three defaults survive.
            SpeseGenerali = 15.0;
            Utile = 10.0;
            Sicurezza = 1.0;
            // copyFrom casts its argument, so the object the component returns for this type must
            // be a csiAnalisiPrezzo or an InvalidCastException is thrown.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
            // Runs after base.init so the cost sums reflect the current voce rows when the object
            // is loaded.
            update();
        }

        // MODEL
        public override String objectName() { return "AnalisiPrezzo"; }
        public override String objectListName() { return "Analisi Prezzi"; }
        public override int csiType() { return (int)csiComponent.csiObjectType.OT_ANALISI_PREZZO; }
        public override int getIcon(int mode) { return 1120; }

        public override void copyFrom(csiObject csiObj)
        {
            // Only Articolo is copied; rates and costs are left as they are.
            csiAnalisiPrezzo x = (csiAnalisiPrezzo)csiObj;
            Articolo = x.Articolo;
        }

        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            // Limits printed voce rows to this article. A null Articolo becomes empty, and single
            // quotes are doubled so O'Neil becomes 'O''Neil' inside the filter string.
            print.AddBaseFilter((int)csiComponent.csiObjectType.OT_VOCE_ANALISI_PREZZO, "Articolo='" + (Articolo ?? "").Replace("'", "''") + "'");
        }

        // PROPERTIES
        [Browsable(false), Description("Tariffa elenco prezzi"), Category("A) Generale")]
        public String Tariffa { get { return getVarS("Tariffa");} set { setVar("Tariffa", value); } }
        [Description("Articolo elenco prezzi"), Category("A) Generale")]
        public String Articolo { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }
        [Description("Analisi disabilitata"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public Boolean Disabilitato { get { return getVarB("Disabilitato"); } set { setVar("Disabilitato", value); } }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category("A) Generale")]
        public String Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [DisplayName("Unità di misura"), Description("Unità di misura"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string UnMisura { get { return getCheckString("UnMisura", Prezzi._UnMisura[0]); } set { setVar("UnMisura", value); } }
        [DisplayName("% spese generali"),Description("Spese generali [%]"), Category("A) Generale")]
        public double SpeseGenerali { get { return getVarD("SpeseGenerali"); } set { setVar("SpeseGenerali", value); } }
        [DisplayName("% utile"),Description("Utile d'impresa [%]"), Category("A) Generale")]
        public double Utile { get { return getVarD("Utile"); } set { setVar("Utile", value); } }
        [DisplayName("% oneri per la sicurezza"),Description("Oneri di sicurezza [%]"), Category("A) Generale")]
        public double Sicurezza { get { return getVarD("Sicurezza"); } set { setVar("Sicurezza", value); } }

        /// <summary>
        /// Read-only; its value only changes when update() stores the summed Importo of the voci.
        /// </summary>
        [Description("Costi"), Category("A) Generale"), Position(7, 7, 7), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Costi { get { return getVarD("Costi"); } }
        [Browsable(false), Description("Costi della manodopera"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CostiManodopera { get { return getVarD("CostiManodopera"); } }

        /// <summary>
        /// Each derived value below is passed through setVarD under its own key and the getter
        /// returns what setVarD returns. Example: Costi 1000 and 15% give 150.
        /// </summary>
        [DisplayName("Spese generali"), Description("Importo spese generali"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoSpeseGenerali { get { return setVarD("ImportoSpeseGenerali", Costi * SpeseGenerali / 100); } }
        /// <summary>
        /// Profit applies to costs plus overhead: with Costi 1000, overhead 150 and 10%, (1000 +
        /// 150) * 10 / 100 = 115.
        /// </summary>
        [DisplayName("Utile"), Description("Importo utile"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoUtile { get { return setVarD("ImportoUtile", (Costi + ImportoSpeseGenerali) * Utile / 100); } }
        /// <summary>
        /// Computed on Prezzo and not added back into it: with Prezzo 1265 and 1%, this is 12.65.
        /// </summary>
        [DisplayName("Oneri sicurezza"), Description("Importo oneri per la sicurezza"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoSicurezza { get { return setVarD("ImportoSicurezza", Prezzo * Sicurezza / 100); } }
        /// <summary>
        /// With Costi at zero the division gives NaN or Infinity, as double arithmetic does.
        /// </summary>
        [DisplayName("% manodopera"),Description("Incidenza della manodopera [%]"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IncidenzaManodopera { get { return setVarD("IncidenzaManodopera", CostiManodopera / Costi * 100); } }
        [Browsable(false), Description("Importo Spese generali + utile"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoSPU { get { return setVarD("ImportoSPU", ImportoSpeseGenerali + ImportoUtile); } }

        /// <summary>
        /// Costi plus overhead plus profit, e.g. 1000 + 150 + 115 = 1265.
        /// </summary>
        [Description("Prezzo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prezzo { get { return setVarD("Prezzo", Costi + ImportoSPU); } }

        [DisplayName("Quantità prevista"), Description("Quantità prevista nel computo necessaria per la simulazione"), Category("A) Generale") ]
        public double Qta { get { return getVarD("Qta"); } set { setVar("Qta", value); } }

        /// <summary>
        /// Simulation amount: with Qta 3 and Prezzo 1265 this is 3795.
        /// </summary>
        [DisplayName("Importo previsto"), Description("Importo previsto nel computo necessario per la simulazione"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo { get { return setVarD("Importo", Qta * Prezzo); } }


        // UPDATE
        public void update()
        {
            // Sum of Importo over voce rows whose Articolo equals this one; if no statistics come
            // back, Costi keeps its previous value.
            double[] x = component.getStatisticData((int)csiComponent.csiObjectType.OT_VOCE_ANALISI_PREZZO, "Importo", "Articolo", Articolo);
            if(x != null) setVar("Costi", x[(int)csiComponent.csiStatisticIndex.SUM]);
            // Same sum, narrowed to rows whose Categoria is Manodopera, giving the labour share
            // used by IncidenzaManodopera.
            x = component.getStatisticData((int)csiComponent.csiObjectType.OT_VOCE_ANALISI_PREZZO, "Importo", "Articolo", Articolo, "Categoria", "Manodopera");
            if ( x != null) setVar("CostiManodopera", x[(int)csiComponent.csiStatisticIndex.SUM]);
        }

        // EVENTS
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so each title must be unique within this dictionary.
            Dictionary<String, csiActionCommand> commands = new Dictionary<String, csiActionCommand>();

            csiActionCommand cmd;
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The cmd codes set here match the cases handled in ExecuteAction.
            cmd.cmd = (int)csiAnalisiPrezzoCommand.PROP_ANALISI;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.bDataListView = true;
            cmd.icon = (int)csiIcons.csiCommandIcon.GENERALFORM;
            cmd.title = "Proprietà";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = (int)csiAnalisiPrezzoCommand.SHOW_ANALISI;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = (int)csiIcons.csiCommandIcon.ANALISI_PREZZO;
            cmd.title = "Visualizza analisi";
            commands.Add(cmd.title, cmd);
           
            return commands;
        }

        /// <summary>
        /// Returns true when the action is one of the two handled here, false otherwise so other
        /// handling can apply.
        /// </summary>
        public override Boolean ExecuteAction(Object sender, int action, int param1, int param2, String param3)
        {
            switch (action)
            {
                // visualizzazione delle voci della analisi di prezzo
                case (int)csiAnalisiPrezzoCommand.SHOW_ANALISI:
                    // An object at index 0 has no row to show, so the action is reported handled
                    // without doing anything.
                    if (index == 0) return true;
                    csiVoceAnalisiPrezzo x = (csiVoceAnalisiPrezzo)component.getObject((int)csiComponent.csiObjectType.OT_VOCE_ANALISI_PREZZO);
                    if (!Object.Equals(x, null))
                    {
                        // Builds a fresh default voce: new data row, init to refresh the dropdown
                        // lists, setDefault, then Articolo. Setting Articolo last matters because
                        // setDefault's copyFrom would overwrite it with the old default's value.
                        x.createDataRow(false);
                        x.init();
                        x.setDefault();
                        x.Articolo = Articolo;
                        // Voci created next start from this default and so inherit this analysis's
                        // Articolo through their setDefault.
                        component.setDefaultObject(x);
                    }
                    // Marks this analysis as current so the related list opened below shows its
                    // voci.
                    component.setCurrentObject((int)csiComponent.csiObjectType.OT_ANALISI_PREZZO, index); 
                    csiActionCommand cmd1 = new csiActionCommand(component, this);
                    cmd1.cmd = (int)csiComponent.csiCommandCode.DATALIST_EDIT_REL_VIEW;
                    cmd1.title = "Voci analisi";
                    cmd1.ot_type = (int)csiComponent.csiObjectType.OT_VOCE_ANALISI_PREZZO;
                    component.switchCommand(cmd1);
                    return true;
                // mostra tutte le proprietà
                case (int)csiAnalisiPrezzoCommand.PROP_ANALISI:
                    // Same guard as above: index 0 has nothing to edit.
                    if (index == 0) return true;
                    csiActionCommand cmd2 = new csiActionCommand(component, this);
                    cmd2.cmd = (int)csiComponent.csiCommandCode.EDIT_OBJECT; 
                    cmd2.ot_type = csiType();
                    cmd2.objID = ID;
                    cmd2.title = "Proprietà";
                    cmd2.icon = (int)csiIcons.csiCommandIcon.GENERALFORM;
                    component.switchCommand(cmd2);
                    return true;
                default:
                    break;
            }
            return false;
        }

        // VALIDATE
        public override csiCheck getCheck(checkMode mode)
        {
            // A duplicate Articolo is rejected only on insert; an empty Articolo is rejected in
            // every mode.
            if (mode.Equals(checkMode.insert) && component.getDataCount(csiType(), "Articolo", Articolo) > 0)
                return csiCheck.getFalse("Nome articolo già utilizzato"); 
            else if ( Articolo.Equals(""))
                return csiCheck.getFalse("Articolo non assegnato");
            else
                return csiCheck.getTrue();
        }
    }




    public class csiVoceAnalisiPrezzo : csiObject
    {
        /// <summary>
        /// Static, so all instances share these lists and every init call refreshes them.
        /// </summary>
        public static String[] _ListofPrezzi;
        public static String[] _ListofAnalisi;

        /// <summary>
        /// Offers existing analysis articles for Articolo and elementary price descriptions for
        /// PrezzoElementare.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Articolo"))
                    return new StandardValuesCollection(csiVoceAnalisiPrezzo._ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("PrezzoElementare"))
                    return new StandardValuesCollection(csiVoceAnalisiPrezzo._ListofPrezzi);
                else
                    return null;
            }
        }


        public csiVoceAnalisiPrezzo(csiComponent component)
            : base(component, 0)
        { }

        /// <summary>
        /// Unlike the analysis class, this two-argument constructor always calls init.
        /// </summary>
        public csiVoceAnalisiPrezzo(csiComponent component, int index)
            : base(component, index)
        { 
            init();
        }

        public csiVoceAnalisiPrezzo(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit)  init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies Articolo, Quantità and the stored elementary price key from the default voce
            // that SHOW_ANALISI prepared.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
            // Refreshes the article list and elementary price descriptions used by the dropdowns.
            _ListofAnalisi = component.fillStringList(_ListofAnalisi, (int)csiComponent.csiObjectType.OT_ANALISI_PREZZO, "Articolo", false);
            _ListofPrezzi = component.fillStringList(_ListofPrezzi, (int)csiComponent.csiObjectType.OT_PREZZO_ELEMENTARE, "Descrizione", false);
        }

        // MODEL
        public override String objectName() { return "VoceAnalisiPrezzo"; }
        public override String objectListName() { return "VociAnalisiPrezzo"; }
        public override int csiType() { return (int)csiComponent.csiObjectType.OT_VOCE_ANALISI_PREZZO; }
        /// <summary>
        /// The relation pairs Articolo on both sides, so a voce belongs to the analysis with the
        /// same article.
        /// </summary>
        public override int csiParent() { return (int)csiComponent.csiObjectType.OT_ANALISI_PREZZO; }
        public override String[] csiParentRelation() { return new String[]{"Articolo", "Articolo"}; }
        public override int getIcon(int mode) { return (int)csiIcons.csiCommandIcon.ANALISI_PREZZO; }
        public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }
        public override int getArchivioMode(String key)
        {
            // Keys starting with PrezzoElementare use the component's dbmPrezzi mode; every other
            // key uses ALL.
            if (key.StartsWith("PrezzoElementare"))
                return component.dbmPrezzi;
            else
                return (int)csiDBManager.csiDatabaseManagedMode.ALL;
        }

        public override void copyFrom(csiObject csiObj)
        {
            csiVoceAnalisiPrezzo x = (csiVoceAnalisiPrezzo)csiObj;
            Articolo = x.Articolo;
            Quantità = x.Quantità;
            // Copies the raw stored string, so the elementary price is not looked up here.
            setVar("PrezzoElementare", x.getVarS("PrezzoElementare"));
        }

        // PROPERTIES
        [Browsable(false), Description("Articolo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public String Articolo { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }
        [Browsable(false), Description("Articolo del prezzo elementare"), Category("A) Generale"), Position(0,-1)]
        public String ArticoloPE { get { return setVarS("ArticoloPE", PrezzoElementare.Articolo); } }
        [Description("Categoria"), Category("A) Generale")]
        public String Categoria { get {
            // Falls back to the text (non assegnato) when no elementary price object is available.
            if (!Object.Equals(PrezzoElementare, null)) return setVarS("Categoria", PrezzoElementare.Categoria);
            return setVarS("Categoria", "(non assegnato)");
        } }
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Prezzo elementare"), Description("Prezzo elementare"), Category("A) Generale")]
        public csiPrezzoElementare PrezzoElementare {
            get
            { 
                csiPrezzoElementare x;
                String sValue = getVarS("PrezzoElementare");
                // An empty, "0" or (non assegnato) key falls back to the elementary price at index
                // 1; otherwise the object is looked up by Descrizione.
                if (sValue.Equals("") || sValue.Equals("0") || sValue.Equals("(non assegnato)"))
                    x = (csiPrezzoElementare)component.getObject((int)csiComponent.csiObjectType.OT_PREZZO_ELEMENTARE, 1);
                else
                    x = (csiPrezzoElementare)component.getObject((int)csiComponent.csiObjectType.OT_PREZZO_ELEMENTARE, "Descrizione", sValue);
                // Writes the found object's name back, so after one read an empty key becomes that
                // object's name.
                setVar("PrezzoElementare",  x.getName());
                return x;
            }
            set
            {
                if (!Object.Equals(value, null))
                {
                    // A null value is ignored; otherwise the key and Descrizione are both replaced
                    // by the chosen price's name.
                    setVar("PrezzoElementare",  value.getName());
                    Descrizione = value.getName();
                }
            }
        }
        [Description("Descrizione"), Category("A) Generale")]
        public String Descrizione { get { if (getVarS("Descrizione").Equals("0")) setVar("Descrizione", PrezzoElementare.getName()); return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [DisplayName("Unità di misura"), Description("Unità di misura"), Category("A) Generale")]
        public string UnMisura { get {
            if (!Object.Equals(PrezzoElementare, null)) return setVarS("UnMisura", PrezzoElementare.UnMisura);
            return setVarS("UnMisura", Prezzi._UnMisura[0]);
        } } 
        [Description("Quantità"), Category("A) Generale")]
        public double Quantità { get { return getVarD("Quantità");  } set { setVar("Quantità", value); } }
        [Description("Prezzo"), Category("A) Generale")]
        public double Prezzo { get { return setVarD("Prezzo", PrezzoElementare.Prezzo); } }
        [Description("Importo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo { get { return setVarD("Importo", Quantità * PrezzoElementare.Prezzo); } }
    }
}
