/*
 * Defines the single project record, whose fields are edited in a property grid; each property
 * reads and writes a named variable through the base object's getVar and setVar helpers. init
 * rebuilds a static list of cover templates from the module's docx folder, and the static list is
 * shared by every instance. The nested converter gives string properties a fixed drop-down, picked
 * by property name: the type list, the cover list or the component's registry list. find serves
 * the lookup fields: it opens a selection list and returns the chosen name, and when a
 * municipality is picked it also copies that municipality's province into this project.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiProgetto : csiObject
    {
        /// <summary>
        /// The property grid shows these labels as group headers, and the letter prefixes set the
        /// order in which the groups appear.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catModello = "B) Modello";
        const string catOggetto = "C) Oggetto";
        const string catUbicazione = "D) Ubicazione";
        const string catRichiedente = "E) Richiedente";
        const string catCommittente = "F) Committente";
        const string catProgettazione = "G) Progettazione";
        const string catDirezioneLavori = "H) Progettazione";
        const string catImpresa = "I) Impresa";

        /// <summary>
        /// Options for Tipo through objStringConverter; the converter marks its values as
        /// exclusive, so the grid offers only these strings.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Privato", "Pubblico"};
        /// <summary>
        /// Built by init and shared by all instances, so the latest init call decides what every
        /// project's Copertina drop-down shows; it is null until init has run once.
        /// </summary>
        public static string[] _ListofModelloCopertina = null;
        /// <summary>
        /// Uses index 0 and never calls init, so neither the registry refresh nor the cover list
        /// rebuild happens through this constructor.
        /// </summary>
        public csiProgetto(csiComponent component) : base (component, 0) { }
        public csiProgetto(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// With bInit false the object is built without scanning the template folder or refreshing
        /// the registry.
        /// </summary>
        public csiProgetto(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Asks the component to refresh its registry data by the Nominativo field before the
            // cover list is rebuilt.
            component.updateAnagrafica("Nominativo", true);

            // The path is the module path with output\modelli_copertina\ appended directly, so
            // getModulePath must end with a separator. Any exception, such as a missing folder, is
            // swallowed and leaves the static list as it was, so the check below decides what is
            // shown.
            try { _ListofModelloCopertina = Directory.GetFiles(component.getModulePath() + @"output\modelli_copertina\", "*.docx"); } catch { }

            // When no .docx file is found, the list holds a single placeholder entry, so the
            // Copertina drop-down is never empty.
            if (Equals(_ListofModelloCopertina, null) || _ListofModelloCopertina.Length == 0)
                {
                _ListofModelloCopertina = new string[] { "(non assegnato)" };
                }
            else
                {
                // Replaces each full path in place with its bare name; for example,
                // C:\m\output\modelli_copertina\Base.docx becomes Base. That bare name is what the
                // grid offers and what Copertina stores.
                for (int i = 1; i <= _ListofModelloCopertina.Length; i++)
                    _ListofModelloCopertina[i-1] = Path.GetFileNameWithoutExtension(_ListofModelloCopertina[i-1]);
                }
            }

        public override string objectName()
        {
            return "Progetto";
        }

        public override int csiType()
        {
            return 4004;
        }

        public override int getIcon(int mode)
        {
            return 114;
        }

        public override bool isSingle()
        {
            return true;
            }
       
        /// <summary>
        /// Resolves the lookup fields from a selection list. If the user makes no pick, the method
        /// returns an empty string rather than the previous value. Any varname not listed returns
        /// val unchanged.
        /// </summary>
        public override string find(object sender, string varname, string val)
        {
            switch (varname)
                {
                case "Committente":
                case "Progettista":
                    // Draws the list from the anagrafica base component and its archive instead of
                    // this component, casts the pick to csiAnagrafica and returns only its
                    // Nominativo text.
                    csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", false, component.getCmpArchivio("anagrafica"), false);
                    if (!Equals(a, null)) return a.Nominativo;
                    return "";
                case "Luogo":
                case "Comune":
                    // A picked municipality also overwrites this project's Provincia, as a side
                    // effect, before its Nome is returned.
                    csiObject comune = csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiProgettoType.OT_COMUNE, "", false);
                    if (!Equals(comune, null))
                        {
                        Provincia = ((csiComune)comune).Provincia;
                        return ((csiComune)comune).Nome;
                        }
                    return "";
                }

            return val;
        }
        /*************************************
		 *  
		 *           PROPRIETA'
		 * 
		 *************************************/

        // FORM GENERALE

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
            {
            get { return getVarDateTime("Data"); }
            // Stores the text from ToShortDateString, which follows the current culture and drops
            // the time of day.
            set { setVar("Data", value.ToShortDateString()); }
            }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Luogo")]
        [Category(catGenerale)]
        public String Luogo
            {
            // Uses the same find editor as Comune, so choosing a municipality here also overwrites
            // Provincia.
            get { return getVarS("Luogo"); }
            set { setVar("Luogo", value); }
            }

        /// <summary>
        /// Turns string properties into drop-downs: standard values are supported and exclusive, so
        /// typing anything outside the list is refused by the grid.
        /// </summary>
        private class objStringConverter : StringConverter
            {

            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                return true;
                }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                return true;
                }
            /// <summary>
            /// Picks the list by the name of the property being edited. Copertina gets whatever
            /// init produced, or the single placeholder; any name without a branch gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                if (context.PropertyDescriptor.Name.Equals("Copertina")) return new StandardValuesCollection(_ListofModelloCopertina);
                if (context.PropertyDescriptor.Name.Equals("Committente")) return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("Progettista")) return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                return null;
                }
            }

        [Description("Tipo di progetto")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
            {
            get { return getCheckString("Tipo", _ListofTipo); }
            set { setVar("Tipo", value); }
            }

        [DisplayName("Modello di copertina")]
        [Description("Modello di copertina documento pdf/doc\r\nicona stampante a sinistra")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Copertina
            {
            // The options passed here are the static cover list, so they depend on the most recent
            // init call of any project instance.
            get { return getCheckString("Copertina", _ListofModelloCopertina); }
            set { setVar("Copertina", value); }
            }

        // FORM OGGETTO

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Intervento")]
        [Category(catOggetto)]
        public String Intervento
            {
            get { return getVarS("Intervento"); }
            set { setVar("Intervento", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catOggetto)]
        public String Descrizione
            {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
            }

        // FORM UBICAZIONE

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Comune")]
        [Category(catUbicazione)]
        public String Comune
            {
            // Shown with the find editor, so a pick made through find sets both this value and
            // Provincia.
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
            }

        [Description("Provincia")]
        [Category(catUbicazione)]
        public String Provincia
            {
            // Has no editor of its own; apart from direct typing, it is written by find when a
            // municipality is chosen for Luogo or Comune.
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Indirizzo")]
        [Description("UbicazioneIntervento")]
        [Category(catUbicazione)]
        public String UbicazioneIntervento
            {
            get { return getVarS("UbicazioneIntervento"); }
            set { setVar("UbicazioneIntervento", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Dati catastali")]
        [Description("Dati catastali dell'intervento")]
        [Category(catUbicazione)]
        public String DatiCatastaliIntervento
            {
            get { return getVarS("DatiCatastaliIntervento"); }
            set { setVar("DatiCatastaliIntervento", value); }
            }

        // FORM COMMITTENTE

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Committente")]
        [Category(catCommittente)]
        public String Committente
            {
            // Stores the name text returned by find, not a link to the registry record.
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Ufficio")]
        [Description("Ufficio del committente")]
        [Category(catCommittente)]
        public String UfficioCommittente
            {
            get { return getVarS("UfficioCommittente"); }
            set { setVar("UfficioCommittente", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Indirizzo")]
        [Description("Indirizzo del committente")]
        [Category(catCommittente)]
        public String IndirizzoCommittente
            {
            get { return getVarS("IndirizzoCommittente"); }
            set { setVar("IndirizzoCommittente", value); }
            }

        [Description("RUP")]
        [Category(catCommittente)]
        public String RUP
            {
            get { return getVarS("RUP"); }
            set { setVar("RUP", value); }
            }

        // FORM RICHIEDENTE

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Richiedente")]
        [Category(catRichiedente)]
        public String Richiedente
            {
            get { return getVarS("Richiedente"); }
            set { setVar("Richiedente", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Data di nascita richiedente")]
        [Description("Data di nascita del richiedente")]
        [Category(catRichiedente)]
        public String NascitaRichiedente
            {
            get { return getVarS("NascitaRichiedente"); }
            set { setVar("NascitaRichiedente", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Indirizzo del richiedente")]
        [Description("Indirizzo del richiedente")]
        [Category(catRichiedente)]
        public String IndirizzoRichiedente
            {
            get { return getVarS("IndirizzoRichiedente"); }
            set { setVar("IndirizzoRichiedente", value); }
            }

        // FORM PROGETTAZIONE

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Progettisti")]
        [Category(catProgettazione)]
        public String Progettisti
            {
            get { return getVarS("Progettisti"); }
            set { setVar("Progettisti", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Tecnico")]
        [Category(catProgettazione)]
        public String Tecnico
            {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
            }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Consulenti")]
        [Category(catProgettazione)]
        public String Consulenti
            {
            get { return getVarS("Consulenti"); }
            set { setVar("Consulenti", value); }
            }

        // FORM DIREZIONE LAVORI

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Direzione lavori")]
        [Description("Direzione lavori")]
        [Category(catDirezioneLavori)]
        public String DirezioneLavori
            {
            get { return getVarS("DirezioneLavori"); }
            set { setVar("DirezioneLavori", value); }
            }
        }
    }
