/*
 * Models a computation criterion, type code 168, that ties a system element and optionally a
 * price-list article, a filter and a quantity expression to a category. The Elemento, Modello and
 * Categoria dropdowns are fed by three static arrays shared by every instance; init refills them,
 * and the nested objStringConverter hands them to the property grid by property name. Modello
 * selects an active domain through the task manager, and getElementiComputo reloads the element
 * list from that domain. Descrizione and Udm are read from the price list through Articolo.
 * Criteria can be seeded from a fixed model and are exported and re-imported as six
 * semicolon-separated fields.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace selbeZa
{
    #region OBJECT DECLARATION
    public class zenlelixCriterioComputo : zenlelixObject
    {
        #region CONSTRUCTORS
        /// <summary>
        /// This constructor skips init, so the shared static lists are not refreshed; add uses it
        /// to build new criteria.
        /// </summary>
        public zenlelixCriterioComputo(zenlelixComponent component) : base(component, 0) { }
        /// <summary>
        /// Every object created with an index reruns init, which overwrites the static lists for
        /// all instances.
        /// </summary>
        public zenlelixCriterioComputo(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixCriterioComputo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();

            // Category choices come from the Descrizione values of type 121 objects, the category
            // records.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 121, "Descrizione", true);
            if (zenlelixTaskManager.isEI()) _ListofElementiComputo = component.checkElementiComputo();
            else
            {
                // The model list is rebuilt only when domains exist; otherwise the array keeps
                // whatever it held before, at first the single "(non assegnato)" entry.
                if (zenlelixTaskManager.Domains.Count > 0)
                {
                    _ListofModelliComputo = new string[zenlelixTaskManager.Domains.Count];
                    // Holds one entry per domain, its active file name for mode 0, in domain
                    // order.
                    for (int i = 1; i <= zenlelixTaskManager.Domains.Count; i++)
                        _ListofModelliComputo[i - 1] = zenlelixTaskManager.Domains[i - 1].getActiveFileName(0);
                }
                // This call must come after the model list is filled, because it reads Modello,
                // whose getter depends on _ListofModelliComputo.
                getElementiComputo();
            }
        }
        #endregion
        #region OBJECT PROPERTIES
        [Description("Modello")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Position(1, 1, 1)]
        public string Modello
        {
            get
            {
                // The first model entry is passed to getCheckString together with the variable
                // name; with no models the placeholder text "(non assegnato)" is returned without
                // reading the stored value.
                if (!Object.Equals(_ListofModelliComputo, null) && _ListofModelliComputo.Length > 0)
                    return getCheckString("Modello", _ListofModelliComputo[0]);
                return "(non assegnato)";
            }
            set { setVar("Modello", value); }
        }
        [Description("Elemento del sistema")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Position(1, 1, 1)]
        public string Elemento
        {
            get
            {
                // Each read reloads the element list from the domain matching Modello, so the
                // dropdown follows the current model before the value is checked against the
                // list's first entry.
                getElementiComputo();
                if (!Object.Equals(_ListofElementiComputo, null) && _ListofElementiComputo.Length > 0)
                    return getCheckString("Elemento", _ListofElementiComputo[0]);
                return "(non assegnato)";
            }
            set { setVar("Elemento", value); }
        }
        [Description("Articolo\nLasciare vuoto se le tipologie degli elementi fanno riferimento diretto o indiretto ad un articolo")]
        [Category("A) Generale")]
        [Refresh(true, false, false)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Articolo { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // The description is derived from the price-list entry for Articolo on every read
                // and passed through setVarS; the property has no setter.
                string s = zenlelixVoceElencoPrezzi.getDescrizioneEP(component, Articolo);
                return setVarS("Descrizione", s);
            }
        }
        [Description("Udm")]
        [Category("A) Generale")]
        public string Udm
        {
            get
            {
                // The unit is derived from Articolo in the same way as Descrizione.
                string s = zenlelixVoceElencoPrezzi.getUdmEP(component, Articolo);
                return setVarS("Udm", s);
            }
        }
        [Description("Criterio disabilitato")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato { get { return getVarB("Disabilitato"); } set { setVar("Disabilitato", value); } }
        [Description("Filtro da applicare\nLasciare vuoto per includere tutti gli elementi dello stesso tipo.\nVisualizzare l'help")]
        [Category("A) Generale")]
        public string Filtro { get { return getVarS("Filtro"); } set { setVar("Filtro", value); } }
        [Description("Espressione usata per definire la quantità\nimmettere 1 per la quantità singola\nimmettere ad esempio Lunghezza per una condotta\nVisualizzare l'help")]
        [Category("A) Generale")]
        public string Qtà { get { return getVarS("Qtà"); } set { setVar("Qtà", value); } }
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get
            {
                // When no categories are loaded, the stored value is returned as is instead of
                // being passed to getCheckString.
                if (Object.Equals(_ListofCategorie, null) || _ListofCategorie.Length == 0)
                    return getVarS("Categoria");
                return getCheckString("Categoria", _ListofCategorie[0]);
            }
            set { setVar("Categoria", value); }
        }
        #endregion
        #region ADDITIONAL
        /// <summary>
        /// These arrays are static so that the nested converter, which has no instance reference,
        /// can read them; they are shared by every criterion.
        /// </summary>
        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Elements and models start with a one-entry placeholder list, while categories start as
        /// null until init fills them.
        /// </summary>
        public static string[] _ListofElementiComputo = new string[] { "(non assegnato)" };
        public static string[] _ListofModelliComputo = new string[] { "(non assegnato)" };
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Picks the list by the property being edited; for any property other than the three
            /// names it returns null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(_ListofElementiComputo);
                else if (context.PropertyDescriptor.Name.Equals("Modello"))
                    return new StandardValuesCollection(_ListofModelliComputo);
                else if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                else
                    return null;
            }
        }
        public override string objectName()
        {
            return "CriterioComputo";
        }
        public override string objectListName()
        {
            return "CriteriComputo";
        }
        public override int zenlelixType() { return 168; }
        /// <summary>
        /// Criteria are never rejected by validation, in any mode.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }
        public override string find(object sender, string varname, string value)
        {
            // Only Articolo opens a picker, over type 101 objects; it returns the chosen object's
            // Articolo, or an empty string when nothing is picked, and every other variable keeps
            // the given value.
            if (varname.Equals("Articolo"))
            {
                zenlelixObject o = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona dall'elenco prezzi", 101, "", true);
                if (!Object.Equals(o, null)) return o.getVarS("Articolo");
                return "";
            }
            return value;
        }
        public override string[] getHideProperties()
        {
            // Modello is always hidden, and Descrizione and Udm are hidden too while no article is
            // set, since both are derived from it.
            List<string> arrayList = new List<string>(base.getHideProperties());
            arrayList.AddRange(new string[] { "Modello" });
            if (Articolo.Equals(""))
                arrayList.AddRange(new string[] { "Descrizione", "Udm" });
            return arrayList.ToArray();
        }
        #endregion
        #region MODIFICATION
        public static zenlelixCriterioComputo add(zenlelixComponent component, string Elemento, string Articolo, string Filtro, string Qta, string Categoria)
        {
            // The duplicate lookup uses the Elemento and Articolo pair; when a match exists it is
            // returned as is, and the Filtro, Qta and Categoria given here are not applied to it.
            zenlelixCriterioComputo o = (zenlelixCriterioComputo)component.getObject(168, "Elemento", Elemento, "Articolo", Articolo);
            if (Object.Equals(o, null))
            {
                o = new zenlelixCriterioComputo(component);
                o.createDataRow();
                o.setDefault();
                o.Elemento = Elemento;
                o.Articolo = Articolo;
                o.Filtro = Filtro;
                o.Qtà = Qta;
                o.Categoria = Categoria;
                component.addNewObject(o);
            }
            return o;
        }
        public zenlelixComponent getComponent()
        {
            // Falls back to this object's own component when no active domain matches Modello.
            zenlelixComponent cc = zenlelixTaskManager.findActiveDomain(Modello);
            if (!Object.Equals(cc, null)) return cc;
            return component;
        }
        public void getElementiComputo()
        {
            zenlelixComponent cc = zenlelixTaskManager.findActiveDomain(Modello);
            // When no domain matches, the shared element list is left unchanged.
            if (!Object.Equals(cc, null))
                _ListofElementiComputo = cc.checkElementiComputo();
        }

        public void makeByModel()
        {
            // Seeds two criteria whose categories, Tubazioni and Pozzetti, match names created by
            // the category preset: pipelines are measured by their Lunghezza expression, and
            // manholes count 1 each.
            add(component, "Condotta", "", "", "Lunghezza", "Tubazioni");
            add(component, "PozzettoAcquedotto", "", "", "1", "Pozzetti");
        }
        #endregion
        #region COMMANDS
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand c = new zenlelixActionCommand(component, this);
            c.bSend2obj = true;
            // The dictionary is still empty at this point, so the command number is 1.
            c.cmd = commands.Count + 1;
            c.ot_type = zenlelixType();
            c.objID = ID;
            c.title = "Crea criteri da modello";
            c.bNoObjAction = true;
            c.bListAction = true;
            c.bDataListView = true;
            c.icon = (int)Icons16.icons16.gear;
            commands.Add(c.title, c);
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Crea criteri da modello"))
            {
                if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Creo i criteri dal modello?"))
                    makeByModel();
                // Returns true even when the prompt is declined, so the base class never handles
                // this command.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region FILES
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;
            return false;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }
        public override string getFilterExportData(int mode)
        {
            return "File CSV|*.txt";
        }
        // LOAD/SAVE EXTERNAL DATA
        public override bool loadExternalData(string filename)
        {
            string line;
            StreamReader src = new StreamReader(filename);
            while ((line = src.ReadLine()) != null)
            {
                if (line.Equals("") || line.StartsWith("#") || line.StartsWith("//")) continue;
                string[] s = line.Split(new char[] { ';' });
                if (s is null)
                {
                    continue;
                }

                // Only lines with exactly six fields are imported; field index 3 is the Tags
                // column of the export header and is not read.
                if (s.Length == 6)
                {
                    zenlelixCriterioComputo o = (zenlelixCriterioComputo)component.getObject(168, 0);
                    o.createDataRow();
                    o.setDefault();
                    o.Elemento = s[0];
                    o.Articolo = s[1];
                    o.Filtro = s[2];
                    // Quantity is taken from index 4, after the skipped Tags field.
                    o.Qtà = s[4];
                    o.Categoria = s[5];

                    component.addNewObject(o);
                }
            }
            src.Close();
            return true;
        }
        public override bool saveExternalData(string filename, string filter)
        {
            StreamWriter dest = new StreamWriter(filename);
            // The header starts with #, so the loader skips it; its six names give the column
            // order of every following line.
            dest.WriteLine("#EDS-CRITERI COMPUTO: Elemento;Articolo;Filtro;Tags;Quantità;Categoria");

            zenlelixObject[] o = component.getObjects(168, filter);
            if (!Object.Equals(o, null))
                for (int i = 1; i <= o.Length; i++)
                {
                    zenlelixCriterioComputo criterio = (zenlelixCriterioComputo)o[i - 1];
                    // The extra ";" leaves the Tags column empty, which keeps each line at six
                    // fields so loadExternalData accepts it.
                    dest.WriteLine(criterio.Elemento + ";" + criterio.Articolo + ";" + criterio.Filtro + ";" + ";"
                        + criterio.Qtà+";"+criterio.Categoria);
                }

            dest.Close();
            return true;
        }
        #endregion
    }
    #endregion
}
