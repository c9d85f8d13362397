/*
 * Defines csiAnagrafica, the registry record of data type 100. It holds a code, personal or
 * company names, fiscal data, address, contacts and three registration entries, each kept as a
 * named variable on the csiObject base through getVarS and setVar. A new record gets the first
 * free numeric Codice in setDefault and is validated by getCheck. The static helpers add,
 * createAnagrafica and getAnagrafica* search the base anagrafica component before cmpAnagrafica.
 * Categories live in data type 120: init copies their descriptions into the static
 * _ListofCategorie, which the nested string converter offers as the only choices for Categoria.
 * getCommands builds titled commands that ExecuteAction resolves by number, and loadExternalData
 * imports records from an XML archive through add.
 */
namespace selbeZa
{
    using System;
    using System.Drawing.Design;
    using System.IO;
    using System.Xml;
    /// <summary>
    /// This is a core class for ALL DB.
    /// This class should not have specific characterictics.
    /// </summary>
    public class csiAnagrafica : csiObject, IEdsLocation
    {
        /// <summary>
        /// Main constructor for the class.
        /// This constructor is used to create a new temporary object,
        /// without any relation with the database.
        /// </summary>
        /// <param name="component"></param>
        public csiAnagrafica(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Constructor for the class when a specific index is requested.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiAnagrafica(csiComponent component, int index)
            : base(component, index)
        {
            // The indexed constructors call init here, which builds the three registration holders
            // and refreshes the category list; the one-argument constructor has no such call in
            // its body.
            init();
        }
        /// <summary>
        /// A second constructor to remove ambiguty for the compiler.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiAnagrafica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Starting value for the numeric Codice search in setDefault; because it is static, a
        /// change applies to every later new record.
        /// </summary>
        public static int initialCode = 1;
        /// <summary>
        /// Resource list for nested relationships
        /// </summary>
        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Rows read by ExecuteAction: column 0 is a related object type name, column 1 the
        /// association relation, and column 2 the owning object name compared with objectName(). It
        /// is static and shared, and while it is null the association lookup is skipped entirely.
        /// </summary>
        public static string[,] _ListofTipoResources = null;
        /// <summary>
        /// This function set default values for a new created object
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            component.getDataCount(csiType());
            int code = initialCode;
            // Probes codes upward from initialCode until getCsiDataRow finds no Anagrafica row
            // with that Codice. For example, with codes 1, 2 and 5 taken and initialCode 1, the
            // new record gets 3, so gaps are reused; the loop ends only on a free code.
            do
            {
                if (object.Equals(component.getCsiDataRow(csiType(), "Anagrafica", "Codice", code.ToString()), null)) break;
                code++;
            } while (true);
            // The code is stored as text; add and createAnagrafica replace it right afterwards
            // with their own code.
            this.Codice = code.ToString();
        }
        /// <summary>
        /// This function initialize all variables of the class.
        /// Used by all constructors
        /// </summary>
        public override void init()
        {
            base.init();
            // Each holder is tied to this object and to the variable name it reads and writes, so
            // the registration properties below share one instance per record.
            iOrdine = new InfoIscrizione(this, "OrdineProfessionale");
            iCCIAA = new InfoIscrizione(this, "CCIAA");
            iAlboArt = new InfoIscrizione(this, "AlboArtigiani");
            // Seeds an empty category table (type 120) with a placeholder entry before the list is
            // read.
            if (component.getDataCount(120) == 0) csiCategoriaAnagrafica.add(component, "(non assegnato)");
            System.Data.DataTable dataTable = component.getDataTable(120);
            if (dataTable != null)
            {
                // The static list is rebuilt on every init, so any new instance refreshes the
                // choices the Categoria converter shows for all records; it keeps its previous
                // content when the table is null.
                _ListofCategorie = new string[dataTable.Rows.Count];
                if (dataTable != null)
                    for (int i = 1; i <= dataTable.Rows.Count; ++i)
                    {
                        // The cast expects Descrizione to hold a string; a DBNull value there
                        // would make the cast throw.
                        _ListofCategorie[i - 1] = (string)dataTable.Rows[i - 1]["Descrizione"];
                    }
            }
        }
        /// <summary>
        /// This function returns a specific name for the object.
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            // Object name and list name are the same text; ExecuteAction matches resource rows and
            // builds association keys with objectName.
            return "Anagrafica";
        }
        /// <summary>
        /// This function returns a specific name for a group of object.
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "Anagrafica";
        }
        /// <summary>
        /// This function returns the name of the object to be displayed
        /// in the user interface.
        /// </summary>
        /// <returns></returns>
        public override string getName()
        {
            // The display name is the code, so ExecuteAction builds association keys such as
            // Anagrafica.12 for a record whose Codice is 12.
            return Codice;
        }
        /// <summary>
        /// Same value csiType returns; the static helpers below pass the literal 100 for this type.
        /// </summary>
        public const int csiClass = 100;
        /// <summary>
        /// This function returns the selbeZa number associated to this csiObject.
        /// selbeZa permits to easily identify a csiObject without knowing the class
        /// it belongs to.
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 100;
        }
        /// <summary>
        /// This function returns the selbeZa number associated to a "parent" object.
        /// If the object has no parent, 0 will be returned
        /// </summary>
        /// <returns></returns>
        public override int csiParent()
        {
            // Type 120 is the category table seeded in init.
            return 120;
        }
        /// <summary>
        /// Returns the relation of this object to a parent object
        /// A parent object is a class object with a one way relation to another class object.
        /// </summary>
        /// <returns></returns>
        public override string[] csiParentRelation()
        {
            // Links this record's Categoria to the Descrizione field of the parent category.
            return new string[] { "Categoria", "Descrizione" };
        }
        /// <summary>
        /// This function returns the number of icon associated to the selbeZa object.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1332;
        }

        public override bool canLoadExternalData(int mode)
        {
            // External import is offered only for mode 0, which loadExternalData and
            // getFilterImportData serve.
            if (mode == 0) return true;
            return false;
        }

        public override bool hasExtrasProps()
        {
            return true;
        }

        /// <summary>
        /// Holds one registration (description, number, date) and mirrors it into a single variable
        /// of the owner, as description;number;date text.
        /// </summary>
        public class InfoIscrizione
        {
            public csiObject csiObj;
            public string varname;
            public string descrizione;
            string numero;
            System.DateTime data;

            public InfoIscrizione(csiObject csiObj,string varname)
            {
                this.csiObj = csiObj;
                this.varname = varname;
                descrizione = "";
                numero = "";
            }
            /// <summary>
            /// Parses the stored text by position: "X;123" gives descrizione X and numero 123 and
            /// leaves data unchanged, and a third part goes to setData. An empty string yields one
            /// empty part, so descrizione becomes empty and the other fields keep their values.
            /// </summary>
            public void set(string values)
            {
                string[] a = values.Split(';');
                if (a.Length > 0) descrizione = a[0];
                if (a.Length > 1) numero = a[1];
                if (a.Length > 2) setData(a[2]);
            }
            public void setData(string sData)
            {
                // Reads day, month and year in that order from slash-separated parts, and any text
                // without exactly three parts becomes the current time. A non-numeric part makes
                // Convert.ToInt16 throw, and an out-of-range day or month makes the DateTime
                // constructor throw.
                string[] a = sData.Split('/');
                if (a.Length == 3) data = new System.DateTime(
                    (int)Convert.ToInt16(a[2]),
                    (int)Convert.ToInt16(a[1]),
                    (int)Convert.ToInt16(a[0]));
                else data = System.DateTime.Now;
            }
            public override string ToString()
            {
                // An empty description means no registration, shown as the same placeholder text
                // used for unassigned categories.
                if (!descrizione.Equals(""))
                    return descrizione + " n°" + numero + " in data " + data.ToShortDateString();
                return "(non assegnato)";
            }
            public void save()
            {
                // The date is written with ToShortDateString, so set and setData read it back as
                // day/month/year only when the current culture's short date uses slashes in that
                // order.
                csiObj.setVar(varname, descrizione + ";" + numero + ";" + data.ToShortDateString());
            }
            /// <summary>
            /// Each setter saves at once, so changing any one part rewrites the whole owner
            /// variable.
            /// </summary>
            public string Descrizione { get { return descrizione; } set { descrizione = value; save(); } }
            public string Numero { get { return numero; } set { numero = value; save(); } }
            public System.DateTime Data { get { return data; } set { data = value; save(); } }
        }

        /// <summary>
        /// Cached registration holders created in init and handed out by the three registration
        /// properties.
        /// </summary>
        private InfoIscrizione iOrdine;
        private InfoIscrizione iCCIAA;
        private InfoIscrizione iAlboArt;

        /// <summary>
        /// Codice
        /// </summary>
        [System.ComponentModel.Description("Codice")]
        [System.ComponentModel.Category("A) Generale")]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }
        /// <summary>
        /// Titolo
        /// </summary>
        [System.ComponentModel.Description("Titolo")]
        [System.ComponentModel.Category("A) Generale")]
        public string Titolo { get { return getVarS("Titolo"); } set { setVar("Titolo", value); } }
        /// <summary>
        /// Nome
        /// </summary>
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        /// <summary>
        /// Cognome
        /// </summary>
        [System.ComponentModel.Description("Cognome")]
        [System.ComponentModel.Category("A) Generale")]
        public string Cognome { get { return getVarS("Cognome"); } set { setVar("Cognome", value); } }

        /// <summary>
        /// Supplies a closed drop-down list for the Categoria property from the static
        /// _ListofCategorie; because the values are exclusive, free text cannot be typed in a
        /// property grid.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection
                GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Dispatches on the property name; any property other than Categoria gets null,
                // meaning no list is offered.
                switch (context.PropertyDescriptor.Name)
                {
                    case "Categoria":
                        {
                            return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiAnagrafica._ListofCategorie);
                        }
                    default: return null;
                }
            }
        }
        /// <summary>
        /// Categoria
        /// </summary>
        [System.ComponentModel.Description("Categoria")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "CategoriaAnagrafica.Descrizione")]
        public string Categoria { get { return getCheckString("Categoria", "Generico"); } set { setVar("Categoria", value); } }
        /// <summary>
        /// Tags cui è associata l'anagrafica
        /// </summary>
        [System.ComponentModel.Description("Tags cui è associata l'anagrafica")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(-1, 0, 0)]
        [Extended(true)]
        public string Tags { get { return getVarS("Tags"); } set { setVar("Tags", value); } }
        /// <summary>
        /// Nominativo
        /// </summary>
        [System.ComponentModel.Description("Nominativo")]
        [System.ComponentModel.Category("A) Generale")]
        public string Nominativo
        {
            get
            {
                // Ragione sociale wins when set; the name parts are used only if it is empty.
                string nominativo = RagioneSociale;
                if (nominativo.Equals(""))
                {
                    // Only three name patterns are recognized: title, name and surname; name and
                    // surname; or surname alone. A title with only a surname, or a name without a
                    // surname, matches none of them and falls through to Codice.
                    if (!Titolo.Equals("") && !Nome.Equals("") && !Cognome.Equals("")) nominativo = Titolo + " " + Nome + " " + Cognome;
                    else if (Titolo.Equals("") && !Nome.Equals("") && !Cognome.Equals("")) nominativo = Nome + " " + Cognome;
                    else if (Titolo.Equals("") && Nome.Equals("") && !Cognome.Equals("")) nominativo = Cognome;
                }
                if (nominativo.Equals("")) nominativo = Codice;
                // Reading the property writes the computed value back to the Nominativo variable,
                // so searches by Nominativo match the text last computed for each record.
                setVar("Nominativo", nominativo);
                return nominativo;
            }
        }
        /// <summary>
        /// Ragione sociale
        /// </summary>
        [System.ComponentModel.Description("Ragione sociale")]
        [System.ComponentModel.Category("A) Generale")]
        public string RagioneSociale { get { return getVarS("RagioneSociale"); } set { setVar("RagioneSociale", value); } }
        /// <summary>
        /// Titolare
        /// </summary>
        [System.ComponentModel.Description("Titolare/Legale rappresentante")]
        [System.ComponentModel.Category("I.1) Info fiscali")]
        [Extended(true)]
        public string Titolare { get { return getVarS("Titolare"); } set { setVar("Titolare", value); } }
        /// <summary>
        /// Settore
        /// </summary>
        [System.ComponentModel.Description("Settore di attività")]
        [System.ComponentModel.Category("I.1) Info fiscali")]
        [Extended(true)]
        public string Settore { get { return getVarS("Settore"); } set { setVar("Settore", value); } }
        /// <summary>
        /// Codice fiscale
        /// </summary>
        [System.ComponentModel.Description("Codice fiscale")]
        [System.ComponentModel.Category("I.1) Info fiscali")]
        [Extended(true)]
        public string CF { get { return getVarS("CF"); } set { setVar("CF", value); } }
        /// <summary>
        /// Partita Iva
        /// </summary>
        [System.ComponentModel.Description("Partita IVA")]
        [System.ComponentModel.Category("I.1) Info fiscali")]
        [Extended(true)]
        public string PIVA { get { return getVarS("PIVA"); } set { setVar("PIVA", value); } }
        /// <summary>
        /// Albo Ordine professionale
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [System.ComponentModel.Description("Ordine professionale")]
        [System.ComponentModel.Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione OrdineProfessionale
        {
            get
            {
                // Once the holder has a description it is returned from cache and the variable is
                // not reread; while the description is empty, each read reparses
                // OrdineProfessionale.
                if (!iOrdine.descrizione.Equals("")) return iOrdine;
                string values = getVarS("OrdineProfessionale");
                // A stored "0" counts as no registration, the same as empty text.
                if (values.Equals("0")) values = "";
                iOrdine.set(values);
                return iOrdine;
            }
            // The setter is empty, so assigning a new InfoIscrizione keeps the cached holder;
            // edits go through the returned holder's properties, which save themselves.
            set { }
        }
        /// <summary>
        /// Camera di Commercio
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [System.ComponentModel.Description("Camera di Commercio (inserire Provincia e numero di iscrizione)")]
        [System.ComponentModel.Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione CCIAA
        {
            get
            {
                // Same caching and "0" handling as OrdineProfessionale, on the CCIAA variable.
                if (!iCCIAA.descrizione.Equals("")) return iCCIAA;
                string values = getVarS("CCIAA");
                if (values.Equals("0")) values = "";
                iCCIAA.set(values);
                return iCCIAA;
            }
            set { }
        }
        /// <summary>
        /// Albo Imprese Artigiane
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [System.ComponentModel.Description("Albo Imprese Artigiane (inserire Provincia e numero di iscrizione)")]
        [System.ComponentModel.Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione AlboArtigiani
        {
            get
            {
                // Same caching and "0" handling as OrdineProfessionale, on the AlboArtigiani
                // variable.
                if (!iAlboArt.descrizione.Equals("")) return iAlboArt;
                string values = getVarS("AlboArtigiani");
                if (values.Equals("0")) values = "";
                iAlboArt.set(values);
                return iAlboArt;
            }
            set { }
        }
        /// <summary>
        /// Indirizzo
        /// </summary>
        [System.ComponentModel.Description("Indirizzo")]
        [System.ComponentModel.Category("B) Posizione")]
        public string Indirizzo { get { return getVarS("Indirizzo"); } set { setVar("Indirizzo", value); } }
        /// <summary>
        /// Comune
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Comune")]
        [System.ComponentModel.Category("A) Generale")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set
            {
                setVar("Comune", value);
                // Setting a municipality also overwrites Provincia with the result of
                // component.getProv for it, so a caller that wants another province must assign it
                // after Comune.
                Provincia = component.getProv(value);
            }
        }
        /// <summary>
        /// Provincia
        /// </summary>
        [System.ComponentModel.Description("Provincia")]
        [System.ComponentModel.Category("B) Posizione")]
        public string Provincia { get { return getVarS("Provincia"); } set { setVar("Provincia", value); } }
        /// <summary>
        /// Cap
        /// </summary>
        [System.ComponentModel.Description("CAP")]
        [System.ComponentModel.Category("B) Posizione")]
        public string CAP { get { return getVarS("CAP"); } set { setVar("CAP", value); } }
        /// <summary>
        /// Telefono
        /// </summary>
        [System.ComponentModel.Description("Telefono")]
        [System.ComponentModel.Category("R) Recapiti")]
        public string Telefono { get { return getVarS("Telefono"); } set { setVar("Telefono", value); } }
        /// <summary>
        /// Fax
        /// </summary>
        [System.ComponentModel.Description("Fax")]
        [System.ComponentModel.Category("R) Recapiti")]
        public string Fax { get { return getVarS("Fax"); } set { setVar("Fax", value); } }
        /// <summary>
        /// Email
        /// </summary>
        [System.ComponentModel.Description("Email")]
        [System.ComponentModel.Category("R) Recapiti")]
        public string Email { get { return getVarS("Email"); } set { setVar("Email", value); } }
        /// <summary>
        /// Pec
        /// </summary>
        [System.ComponentModel.Description("pec")]
        [System.ComponentModel.Category("R) Recapiti")]
        public string pec { get { return getVarS("pec"); } set { setVar("pec", value); } }
        /// <summary>
        /// Web
        /// </summary>
        [System.ComponentModel.Description("Sito web")]
        [System.ComponentModel.DisplayName("Sito web")]
        [System.ComponentModel.Category("R) Recapiti")]
        public string SitoWeb { get { return getVarS("SitoWeb"); } set { setVar("SitoWeb", value); } }
        /// <summary>
        /// Riferimento
        /// </summary>
        [System.ComponentModel.Description("Eventuale riferimento ad un archivio esterno")]
        [System.ComponentModel.Category("A) Generale")]
        [Extended(true)]
        public string Riferimento { get { return getVarS("Riferimento"); } set { setVar("Riferimento", value); } }
        /// <summary>
        /// Note
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Note")]
        [System.ComponentModel.Category("A) Generale")]
        public string Note { get { return getVarS("Note"); } set { setVar("Note", value); } }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, a code already present in type 100 is rejected; in other modes only an
            // empty code is rejected.
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
            {
                return csiCheck.getFalse("Codice già utilizzato");
            }
            if (Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
            else return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException unless csiObj is a csiAnagrafica.
            csiAnagrafica anagrafica = (csiAnagrafica)csiObj;
            // Only the fields listed here are copied; Tags, Riferimento, Note and the three
            // registrations keep this object's current values.
            Codice = anagrafica.Codice;
            Titolo = anagrafica.Titolo;
            Nome = anagrafica.Nome;
            Cognome = anagrafica.Cognome;
            Categoria = anagrafica.Categoria;
            RagioneSociale = anagrafica.RagioneSociale;
            Titolare = anagrafica.Titolare;
            Settore = anagrafica.Settore;
            CF = anagrafica.CF;
            PIVA = anagrafica.PIVA;
            Indirizzo = anagrafica.Indirizzo;
            // Comune is copied before Provincia because its setter derives a province; the next
            // line then restores the source's own value.
            Comune = anagrafica.Comune;
            Provincia = anagrafica.Provincia;
            CAP = anagrafica.CAP;
            Telefono = anagrafica.Telefono;
            Fax = anagrafica.Fax;
            Email = anagrafica.Email;
            SitoWeb = anagrafica.SitoWeb;
            pec = anagrafica.pec;
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so a duplicate title would make Add throw;
            // ExecuteAction recovers the title from a command number through getCommandKey.
            System.Collections.Generic.Dictionary<string, csiActionCommand> ll = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand action = null;

            // The two list views differ only in mode, which checkActionCommand maps to a column
            // set: mode 1 shows address and contacts, mode 2 shows fiscal data.
            action = new csiActionCommand(component, this);
            action.cmd = 1; action.bRO = true;
            action.ot_type = this.csiType();
            action.objID = ID;
            action.mode = 1;
            action.title = "Vista 1"; action.icon = 452;
            action.bDataListView = true; action.bListAction = true;
            action.bNoObjAction = true;
            ll.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1; action.bRO = true;
            action.ot_type = this.csiType();
            action.objID = ID;
            action.mode = 2;
            action.title = "Vista 2"; action.icon = 452;
            action.bDataListView = true; action.bListAction = true;
            action.bNoObjAction = true;
            ll.Add(action.title, action);

            // Opens the category table (type 120) as a list, independent of this record.
            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = 120;
            action.title = "Definisci categorie";
            action.icon = 1037;
            action.bDataListView = true; action.bDataTreeView = false; action.bNoObjAction = true;
            action.bListAction = true;
            ll.Add(action.title, action);
            // History and email export are offered only when getExt returns ana.
            if (this.getExt().Equals("ana"))
            {
                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                // Numbers follow the dictionary size, so after the three fixed commands Storico
                // gets 4 and Esporta emails gets 5.
                action.cmd = ll.Count + 1;
                action.title = "Storico";
                action.bDataEditView = true; action.bDataListView = true;
                action.icon = 85;
                ll.Add(action.title, action);
                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                action.cmd = ll.Count + 1;
                action.title = "Esporta emails";
                action.bDataEditView = true; action.bDataListView = true;
                action.icon = 113;
                ll.Add(action.title, action);
            }
            return ll;
        }
        public override string ToString()
        {
            // The string form is Nominativo, so converting a record to text also stores the
            // computed Nominativo.
            return Nominativo;
        }
        /// <summary>
        /// This function performs all actions related to "action" 
        /// for the caller object "sender".
        /// It returns true/false if the action is or not implemented
        /// in the program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command set and maps the action number back to its title; the branches
            // below compare against those titles.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Storico"))
            {
                // Prepares the default event (type 126) so that an entry created from the history
                // view is already linked to this record; for example, type 100 and ID 42 give the
                // link 100;42.
                csiEvento ev = (csiEvento)component.getDefaultObject(126);
                if (ev != null)
                {
                    ev.createDataRow(false); ev.setDefault();
                    ev.objLink = csiType().ToString() + ";" + ID.ToString();
                    component.setDefaultObject(ev);
                    csiActionCommand action1 = new csiActionCommand(component, this);
                    action1.cmd = 1;
                    action1.ot_type = 126;
                    // The list shows only events whose ObjLink equals that same link text.
                    action1.filter = "ObjLink='" + csiType().ToString() + ";" + ID.ToString() + "'";
                    action1.title = "Storico";
                    action1.bDataEditView = true; action1.bDataListView = true;
                    action1.icon = 85;
                    component.switchCommand(action1);
                }
                // Returns true even when no default event exists, so the base class never handles
                // Storico.
                return true;
            }
            if (key.Equals("Esporta emails"))
            {
                // The sender must be a list view: a null sender gives null and skips the export,
                // while any other type makes the cast throw.
                IEdsListView list = (IEdsListView)sender;
                if (list != null)
                {
                    string[] emails = null;
                    // Collects the email values of the records that match the list's current
                    // filter.
                    emails = component.fillStringList(emails, this.csiType(), "email", list.getFilter(0), false);
                    if (emails != null)
                    {
                        if (emails.Length > 0)
                        {
                            // The file name is fixed, so each export overwrites the previous one
                            // in the temp folder; nothing is written when no address is found.
                            string fname=component.getTempPath()+"export_emails.txt";
                            System.IO.File.WriteAllLines(fname, emails);
                            csiActionCommand.ShowDocumentEditor(component, this, fname);
                        }
                    }
                }
                return true;
            }
            // Association lookup: for each resource row whose owner is Anagrafica, the command
            // whose title equals the related type's list name opens the related objects associated
            // with this record.
            if (!object.Equals(_ListofTipoResources, null))
                for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                {
                    if (_ListofTipoResources[i - 1, 2].Equals(this.objectName()))
                    {
                        string otname = _ListofTipoResources[i - 1, 0];
                        string otrelation = _ListofTipoResources[i - 1, 1];
                        int ot = component.getCsiTypeByName(otname);
                        if (ot != 0)
                        {
                            csiObject csiObj = component.getObject(ot);
                            if (!object.Equals(csiObj, null))
                            {
                                if (key.Equals(csiObj.objectListName()))
                                {
                                    // Associations are queried as relatedtype.* against
                                    // Anagrafica.<Codice> under the row's relation, and the Link1
                                    // ids found are stored in the selection named associazioni.
                                    csiObject[] csiDataRows =
                                    component.queryAssociazioni(csiObj.objectName() + ".*", otrelation, this.objectName() + "." + this.getName());
                                    if (csiDataRows.Length > 0)
                                    {
                                        System.Collections.Generic.List<string> idList =
                                        component.getSelectionByAssociazioni(csiDataRows, "Link1");
                                        if (idList.Count > 0)
                                        {
                                            component.addSelection("associazioni", idList);
                                            csiActionCommand.ShowDataEditSelection(component, this, csiObj.csiType(), "associazioni");
                                        }
                                    }
                                    // A matched command returns true even when no association or
                                    // id was found, in which case nothing opens.
                                    return true;
                                }
                            }
                        }
                    }
                }
            // Unmatched titles, and every title when _ListofTipoResources is null, fall through to
            // the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list commands (cmd 1) get columns; mode 0 is the compact default set, and modes
            // 1 and 2 match Vista 1 and Vista 2 from getCommands.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Codice;Nome;Cognome;RagioneSociale;Nominativo;Categoria";
                else if (ac.mode == 1) ac.columns = "Codice;Nominativo;Categoria;Comune;Provincia;CAP;Email;Note";
                else if (ac.mode == 2) ac.columns = "Codice;Nominativo;Categoria;Titolare;Settore;CF;PIVA";
            }
            return ac;
        }
        public override int onRemoving()
        {
            // Deletes the events (type 126) and the type 122 records whose ObjLink is this
            // record's link, and returns the sum of the two values returned by removeObjects.
            return 0 + component.removeObjects(126, "ObjLink", getLink(';'))
                + component.removeObjects(122, "ObjLink", getLink(';'));
        }
        public override string find(object sender, string varname, string value)
        {
            // Only Comune has a lookup: a selection list of type 108 objects returns the chosen
            // municipality's Nome, or empty text when nothing is chosen; any other variable keeps
            // the given value.
            if (varname.Equals("Comune"))
            {
                csiComune comune = (csiComune)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista comuni", 108, "", true);
                if (!object.Equals(comune, null)) return comune.Nome;
                else return "";
            }
            else return value;
        }

        public static csiAnagrafica add(csiComponent component, string Categoria, string Codice)
        {
            // Ensures the category exists before the record refers to it.
            csiCategoriaAnagrafica.check(component, Categoria);
            csiAnagrafica iAna = (csiAnagrafica)component.getObject(100, "Codice", Codice);
            // A record that already has this code is returned unchanged, so the category is
            // applied only to new records.
            if (object.Equals(iAna, null))
            {
                iAna = new csiAnagrafica(component);
                // setDefault assigns the first free numeric code, which the given code then
                // replaces.
                iAna.createDataRow(); iAna.setDefault();
                iAna.Codice = Codice;
                iAna.Categoria = Categoria;
                component.addNewObject(iAna);
            }
            return iAna;
        }
        public static csiAnagrafica createAnagrafica(csiComponent component, csiAnagrafica an)
        {
            csiCategoriaAnagrafica.check(component, an.Categoria);
            csiAnagrafica iAna = (csiAnagrafica)component.getObject(100, "Codice", an.Codice);
            if (object.Equals(iAna, null))
            {
                iAna = new csiAnagrafica(component);
                iAna.createDataRow(); iAna.setDefault();
                // copyFrom overwrites the defaults, including the code, with the template's
                // fields; an existing record with the template's code is returned without any
                // copying.
                iAna.copyFrom(an);
                component.addNewObject(iAna);
            }
            return iAna;
        }
        public static csiAnagrafica getAnagraficaByID(csiComponent component, int ID)
        {
            // Searches the base anagrafica component first and falls back to cmpAnagrafica only
            // when nothing is found there and cmpAnagrafica is set.
            csiAnagrafica output = (csiAnagrafica)component.getCmpBase("anagrafica").getObject(100, ID);
            if (object.Equals(output, null) && !object.Equals(component.cmpAnagrafica, null))
            {
                output = (csiAnagrafica)component.cmpAnagrafica.getObject(100, ID);
            }
            return output;
        }
        public static csiAnagrafica getAnagraficaByCodice(csiComponent component, string Codice)
        {
            // Empty text, "0" and the unassigned placeholder mean no record, and return null
            // without searching.
            if (Codice.Equals("") || Codice.Equals("0") || Codice.Equals("(non assegnato)")) return null;
            csiAnagrafica output = (csiAnagrafica)component.getCmpBase("anagrafica").getObject(100, "Codice", Codice);
            if (object.Equals(output, null) && !object.Equals(component.cmpAnagrafica, null))
            {
                output = (csiAnagrafica)component.cmpAnagrafica.getObject(100, "Codice", Codice);
            }
            return output;
        }
        public static csiAnagrafica getAnagraficaByNominativo(csiComponent component, string nominativo)
        {
            // Same placeholders and search order as getAnagraficaByCodice, but matched on the
            // stored Nominativo text written by the Nominativo getter.
            if (nominativo.Equals("") || nominativo.Equals("0") || nominativo.Equals("(non assegnato)")) return null;
            csiAnagrafica output = (csiAnagrafica)component.getCmpBase("anagrafica").getObject(100, "Nominativo", nominativo);
            if (object.Equals(output, null) && !object.Equals(component.cmpAnagrafica, null))
            {
                output = (csiAnagrafica)component.cmpAnagrafica.getObject(100, "Nominativo", nominativo);
            }
            return output;
        }

        public override string getFilterImportData(int mode)
        {
            // The open-file filter offers only XML files, matching the .xml check in
            // loadExternalData.
            return "File anagrafica (*.xml)|*.xml";
        }

        public override bool loadExternalData(string filename)
        {
            // Only names ending in .xml (case-sensitive) are imported; any other name returns
            // false.
            if (!filename.EndsWith(".xml")) return false;
            XmlDocument xml = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched
            // while loading.
            xml.XmlResolver = null;
            try
            {
                xml.Load(filename);
            }
            catch(Exception e)
            {
                // A load or parse failure is reported as a warning and the import stops, returning
                // false.
                component.addWarning("Errore nel caricamento anagrafica: " + e.Message);
                return false;
            }
            // A document without an ArchivioAnagrafica root is treated as having nothing to import
            // and returns true.
            if (xml.SelectNodes("ArchivioAnagrafica").Count == 0) return true;
            // Resets the progress indicator; the label is updated for each entry below.
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string Codice; string Categoria; string Nominativo; string Titolo; string Nome; string Cognome; string RagioneSociale;
            string Indirizzo; string Comune; string Provincia; string CAP; string Tel; string Fax; string Cell; string Email;
            string CF; string PIVA; string Titolare; string Settore;
            string OPEnte; string OPNum; string OPData;
            string AACEnte; string AACNum; string AACData;
            string CCIAAEnte; string CCIAANum; string CCIAAData;
            foreach (XmlNode an in xml.SelectNodes("ArchivioAnagrafica/Anagrafica"))
            {
                // Every field is reset for each entry so values never carry over from the previous
                // Anagrafica element; Categoria defaults to Generico.
                Codice = "";
                Categoria = ""; Nominativo = ""; Titolo = ""; Nome = ""; Cognome = ""; RagioneSociale = "";
                Indirizzo = ""; Comune = ""; Provincia = ""; CAP = ""; Tel = ""; Fax = ""; Cell = ""; Email = "";
                CF = ""; PIVA = ""; Titolare = ""; Settore = "";
                Categoria = "Generico";
                OPEnte = ""; OPNum = ""; OPData = "";
                AACEnte = ""; AACNum = ""; AACData = "";
                CCIAAEnte = ""; CCIAANum = ""; CCIAAData = "";
                // The label uses the element's InnerText, which is the text of all its
                // descendants, not an attribute value.
                component.executeProcessLabel = "Caricamento dati " + an.InnerText;
                // Top-level attributes carry the identity and category fields; attribute names not
                // listed are ignored.
                foreach (XmlAttribute anattr in an.Attributes)
                {
                    if (anattr.Name.Equals("Codice")) Codice = anattr.Value;
                    else if (anattr.Name.Equals("Nominativo")) Nominativo = anattr.Value;
                    else if (anattr.Name.Equals("Nome")) Nome = anattr.Value;
                    else if (anattr.Name.Equals("Cognome")) Cognome = anattr.Value;
                    else if (anattr.Name.Equals("Titolo")) Titolo = anattr.Value;
                    else if (anattr.Name.Equals("Nome")) Nome = anattr.Value;
                    else if (anattr.Name.Equals("RagioneSociale")) RagioneSociale = anattr.Value;
                    else if (anattr.Name.Equals("Categoria")) Categoria = anattr.Value;
                }
                // Each known child element contributes its attributes; for a repeated child the
                // last one wins, and unknown children are ignored.
                foreach (XmlNode anchild in an.ChildNodes)
                {
                    if (anchild.Name.Equals("Indirizzo"))
                    {
                        foreach (XmlAttribute inattr in anchild.Attributes)
                        {
                            if (inattr.Name.Equals("Via")) Indirizzo = inattr.Value;
                            else if (inattr.Name.Equals("Comune")) Comune = inattr.Value;
                            else if (inattr.Name.Equals("Prov")) Provincia = inattr.Value;
                            else if (inattr.Name.Equals("CAP")) CAP = inattr.Value;
                        }
                    }
                    else if (anchild.Name.Equals("Recapiti"))
                    {
                        foreach (XmlAttribute inattr in anchild.Attributes)
                        {
                            if (inattr.Name.Equals("Tel")) Tel = inattr.Value;
                            else if (inattr.Name.Equals("Fax")) Fax = inattr.Value;
                            else if (inattr.Name.Equals("Cell")) Cell = inattr.Value;
                            else if (inattr.Name.Equals("Email")) Email = inattr.Value;
                        }
                    }
                    else if (anchild.Name.Equals("DatiFiscali"))
                    {
                        foreach (XmlAttribute inattr in anchild.Attributes)
                        {
                            if (inattr.Name.Equals("CF")) CF = inattr.Value;
                            else if (inattr.Name.Equals("PIVA")) PIVA = inattr.Value;
                            else if (inattr.Name.Equals("Titolare")) Titolare = inattr.Value;
                            else if (inattr.Name.Equals("Settore")) Settore = inattr.Value;
                        }
                    }
                    else if (anchild.Name.Equals("OrdineProfessionale"))
                    {
                        foreach (XmlAttribute inattr in anchild.Attributes)
                        {
                            if (inattr.Name.Equals("Ente")) OPEnte = inattr.Value;
                            else if (inattr.Name.Equals("Num")) OPNum = inattr.Value;
                            else if (inattr.Name.Equals("Data")) OPData = inattr.Value;
                        }
                    }
                    else if (anchild.Name.Equals("AlboArtigiani"))
                    {
                        foreach (XmlAttribute inattr in anchild.Attributes)
                        {
                            if (inattr.Name.Equals("Ente")) AACEnte = inattr.Value;
                            else if (inattr.Name.Equals("Num")) AACNum = inattr.Value;
                            else if (inattr.Name.Equals("Data")) AACData = inattr.Value;
                        }
                    }
                    else if (anchild.Name.Equals("CCIAA"))
                    {
                        foreach (XmlAttribute inattr in anchild.Attributes)
                        {
                            if (inattr.Name.Equals("Ente")) CCIAAEnte = inattr.Value;
                            else if (inattr.Name.Equals("Num")) CCIAANum = inattr.Value;
                            else if (inattr.Name.Equals("Data")) CCIAAData = inattr.Value;
                        }
                    }
                }
                // Each entry is processed in its own try block, so a failure while building one
                // record does not stop the import.
                try
                {
                    // Without a Codice, the code becomes Cognome, a space, then Nome: Cognome B
                    // and Nome A give "B A", and with both missing the code is a single space.
                    if (Codice.Equals("")) Codice = Cognome + " " + Nome;
                    // Nominativo is split on spaces only when no name part was given: three words
                    // give title, name and surname, two give name and surname, one gives surname,
                    // and any other count leaves all three empty.
                    if (!Nominativo.Equals("") && Titolo.Equals("") && Nome.Equals("") && Cognome.Equals(""))
                    {
                        string[] names=Nominativo.Split(' ');
                        if (names.Length == 3)
                        {
                            Titolo = names[0];
                            Nome = names[1];
                            Cognome = names[2];
                        }
                        else if (names.Length == 2)
                        {
                            Nome = names[0];
                            Cognome = names[1];
                        }
                        else if (names.Length == 1)
                        {
                            Cognome = names[0];
                        }
                    }
                    // add finds the record by code or creates it in the given category. An
                    // existing record keeps its category, and its other fields are overwritten
                    // below, with empty text wherever the file lacked them.
                    csiAnagrafica ana = add(component, Categoria, Codice);
                    if (!object.Equals(ana, null))
                    {
                        ana.Codice = Codice;
                        ana.Titolo = Titolo;
                        ana.Nome = Nome;
                        ana.Cognome = Cognome;
                        ana.RagioneSociale = RagioneSociale;
                        ana.Indirizzo = Indirizzo;
                        ana.Comune = Comune;
                        ana.Provincia = Provincia;
                        ana.CAP = CAP;
                        ana.Telefono = Tel;
                        ana.Fax = Fax;
                        ana.Email = Email;
                        ana.CF = CF;
                        ana.PIVA = PIVA;
                        ana.Titolare = Titolare;
                        ana.Settore = Settore;
                        if (!OPEnte.Equals(""))
                        {
                            // The assignment does not replace the cached holder, so the three
                            // values go into the record's existing holder, each property saving at
                            // once.
                            ana.OrdineProfessionale = new InfoIscrizione(ana,"OrdineProfessionale");
                            ana.OrdineProfessionale.Descrizione=OPEnte;
                            ana.OrdineProfessionale.Numero=OPNum;
                            // Convert.ToDateTime throws on empty or unparsable Data text; the
                            // catch then drops the rest of this entry, including later
                            // registrations, and leaves the fields already set in place.
                            ana.OrdineProfessionale.Data=System.Convert.ToDateTime(OPData);
                        }
                        if (!AACEnte.Equals(""))
                        {
                            ana.AlboArtigiani = new InfoIscrizione(ana, "AlboArtigiani");
                            ana.AlboArtigiani.Descrizione = AACEnte;
                            ana.AlboArtigiani.Numero = AACNum;
                            ana.AlboArtigiani.Data = System.Convert.ToDateTime(AACData);
                        }
                        if (!CCIAAEnte.Equals(""))
                        {
                            ana.CCIAA = new InfoIscrizione(ana, "CCIAA");
                            ana.CCIAA.Descrizione = CCIAAEnte;
                            ana.CCIAA.Numero = CCIAANum;
                            ana.CCIAA.Data = System.Convert.ToDateTime(CCIAAData);
                        }
                    }
                }
                catch
                {
                }
            }
            // Returns true once every entry has been tried, whether or not individual entries
            // failed.
            return true;
        }

        public string getDescriptionLocation()
        {
            // The location description is the street address only; getLatLonLocation gives no
            // coordinates (null), and getLinkLocation gives the object's link.
            return Indirizzo;
        }

        public double[] getLatLonLocation()
        {
            return null;
        }

        public string getLinkLocation()
        {
            return getLink();
        }
    }
}
