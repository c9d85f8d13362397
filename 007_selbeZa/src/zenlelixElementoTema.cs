/*
 * Models one theme rule for a CAD view: the element it applies to (Elemento), a filter text, and
 * an operation that hides elements, changes their colour or maps a property onto a colour range.
 * The grid choices come from three static lists shared by every instance: elements loaded from
 * component.checkElementiTema() in init, a fixed list of operations, and properties refreshed by
 * onChangeElemento when the operation is "Mappa colore". getHideProperties hides the fields the
 * current operation does not use. The Attiva and Disattiva commands switch the theme on or off
 * through the static cadview, and whole theme tables are exported to and imported from .tema XML
 * files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace selbeZa
{
    public class csiElementoTema : csiObject
    {
        /// <summary>
        /// This constructor does not call init, so the static element and property lists stay as
        /// they are until an instance is built with an index.
        /// </summary>
        public csiElementoTema(csiComponent component) : base(component, 0) { }

        public csiElementoTema(csiComponent component, int index) : base(component, index) { init(); }
    
        #region default initialization of data object
        public override void setDefault()
        {
            base.setDefault();
            // Copies all seven theme fields from the object the component returns for this type
            // code; the cast in copyFrom requires that object to be a csiElementoTema.
            copyFrom(this.component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
            // Replaces the static list for every instance, not only this one. The Elemento getter
            // reads its index 0, so the list must hold at least one entry.
            _ListofElementiTema = component.checkElementiTema();
            // Runs after the element list is refreshed so that, for a "Mappa colore" rule, the
            // property list matches the current Elemento.
            onChangeElemento();
        }

        public override string ToString()
        {
            // The display text is the fixed class name, so every theme rule shows the same text in
            // lists.
            return objectName();
        }
        #endregion

        #region csiElementoTema properties (objectName, objectListName, csiType, getPropKeyName, getIcon)
        /// <summary>
        /// descrizione della classe
        /// </summary>
        public override string objectName() { return "ElementoTema"; }

        /// <summary>
        /// descrizione della lista della classe
        /// </summary>
        public override string objectListName() { return "Tema"; }

        /// <summary>
        /// tipo logico della classe
        /// </summary>
        public override int csiType() { return (int)csiObjectTypes.csiElementoTema; }

        /// <summary>
        /// icona della classe
        /// </summary>
        public override int getIcon(int mode) { return 1062; }

        /// <summary>
        /// le posizioni della classe sono logiche (non riferite a chilometriche)
        /// </summary>
        public override bool isLogicPos() { return true; }
        #endregion

        #region csiElementoTema general methods
        /// <summary>
        /// reinterpretazione del metodo per il controllo della validità dell'istanza
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            // Every rule passes in every mode; no field is validated.
            return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
        {
            List<string> hideProps = new List<string>();

            // Each operation hides the fields it does not use. "Nascondi" hides all four, "Cambia
            // colore" leaves Colore visible and "Mappa colore" leaves Proprieta visible. Any other
            // Operazione hides nothing.
            if (Operazione.Equals("Nascondi"))
                hideProps.AddRange(new string[] { "Colore", "Proprieta", "ColoreIniziale", "ColoreFinale" });
            else if (Operazione.Equals("Cambia colore"))
                hideProps.AddRange(new string[] { "Proprieta", "ColoreIniziale", "ColoreFinale" });
            else if (Operazione.Equals("Mappa colore"))
                hideProps.AddRange(new string[] { "Colore", "ColoreIniziale", "ColoreFinale" });

            return hideProps.ToArray();
        }

        public override void copyFrom(csiObject csiObj)
        {
            // Every stored field is copied, including the ones getHideProperties may hide for the
            // current operation.
            csiElementoTema tmp = (csiElementoTema)csiObj;
            Elemento = tmp.Elemento;
            Filtro = tmp.Filtro;
            Operazione = tmp.Operazione;
            Colore = tmp.Colore;
            Proprieta = tmp.Proprieta;
            ColoreIniziale = tmp.ColoreIniziale;
            ColoreFinale = tmp.ColoreFinale;
		}
        #endregion
     
        #region staic methods
        public static csiElementoTema add(csiComponent component, string Elemento)
        {
            // Builds a new rule on each call without looking for an existing one. Elemento is set
            // after setDefault, so it overrides the copied value.
            csiElementoTema el = new csiElementoTema(component);
            el.createDataRow();
            el.setDefault();
            el.Elemento = Elemento;
            component.addNewObject(el);
            return el;
        }

        /// <summary>
        /// ottiene il tipo di elemento (via cast)
        /// </summary>
        /// <returns></returns>
        public int getTypeElemento()
        {
            // Returns 0 when Elemento is empty, unknown, or not a csiProduct.
            int type = 0;
            // A null or empty Elemento returns 0 without asking the component.
            if (Elemento != null && !Elemento.Equals(""))
            {
                // "Profilo" is answered with the profile type code directly, without a name
                // lookup.
                if (Elemento.Equals("Profilo"))
                    return (int)csiObjectTypes.csiProfile;

                try
                {
                    // A named object that is not a csiProduct throws on the cast; the empty
                    // catch makes that return 0.
                    csiProduct obj = (csiProduct)component.getCsiObjectByName(Elemento);
                    if (obj == null)
                        return type;

                    // For a product found by name, the result is that object's own type code.
                    type = obj.csiType();
                }
                catch { }
            }
            return type;
        }

        /// <summary>
        /// aggiorna la visualizzazione dei controlli al cambio di proprietà
        /// </summary>
        public void onChangeElemento()
        {
            // verifico se l'operazione e' mappa colore
            if (Operazione.Equals("Mappa colore"))
            {
                // The property list is taken from the object named by Elemento. If no object is
                // found, the previous list stays in place for all instances.
                csiObject obj = component.getCsiObjectByName(Elemento);
                if (obj != null)
                    _ListofProprieta = obj.getTemaProperties();
            }
        }
        #endregion

        #region csiElementoTema command
        /// <summary>
        /// funzioni ausiliarie per il menu contestuale degli elementi
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            // Numbers follow insertion order, so Attiva gets 1 and Disattiva 2; ExecuteAction
            // turns the action number back into these titles with getCommandKey.
            cmd.cmd = cmds.Count + 1;
            cmd.bDataListView = true;
            cmd.icon = 1283;
            cmd.title = "Attiva";
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bDataListView = true;
            cmd.icon = 1284;
            cmd.title = "Disattiva";
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        /// <summary>
        /// processo di esecuzione del comando
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is computed before the grid-change test, but that branch returns without
            // using it.
            string key = component.getCommandKey(getCommands(), action);

            // modificata proprieta '<param3>' nel grid dell'oggetto
            if (action == component.onGridChangeValue)
            {
                // param3 carries the changed property's name. Only an Elemento change refreshes
                // the property list, yet every grid change is reported as handled.
                if (param3.Equals("Elemento"))
                    onChangeElemento();
                return true;
            }

            if (key.Equals("Attiva"))
            {
                // With no view set, the command does nothing but still returns true; the same
                // holds for Disattiva.
                if (cadview != null)
                    cadview.activateTheme(true);
                return true;
            }
            else if (key.Equals("Disattiva"))
            {
                if (cadview != null)
                    cadview.activateTheme(false);
                return true;
            }

            // Actions that are neither grid edits nor these two commands go to the base
            // implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);

        }
        #endregion
        
        #region import/export data
        /// <summary>
        /// true se l'oggetto supporta la funzione
        /// </summary>
        public override bool canSaveExternalData(int mode) { return true; }

        /// <summary>
        /// legge il filtro per l'operazione
        /// </summary>
        public override string getFilterExportData(int mode) { return "File tema|*.tema"; }

        /// <summary>
        /// esporta l'oggetto corrente
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            // The whole table for this type is written, not only this instance, so one file holds
            // every theme rule.
            DataSet ds = component.getDataSet(csiType());
            DataTable tbl = component.getDataTable(csiType());
            if (!Object.Equals(tbl, null))
            {
                string name = ds.DataSetName;
                // The owning DataSet is renamed while writing because DataTable.WriteXml uses the
                // DataSet name as the XML root element; the previous name is restored right after.
                ds.DataSetName = "TemaDataSet";
                tbl.WriteXml(filename);
                ds.DataSetName = name;
            }
            // Returns true even when the component has no table for this type and nothing was
            // written.
            return true;
        }

        /// <summary>
        /// true se l'oggetto supporta la funzione
        /// </summary>
        public override bool canLoadExternalData(int mode) { return true; }

        /// <summary>
        /// legge il filtro per l'operazione
        /// </summary>
        public override string getFilterImportData(int mode) { return "File tema|*.tema"; }

        /// <summary>
        /// importa un ulteriore oggetto
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable tbl = component.getDataTable(csiType());
            if (!Object.Equals(tbl, null))
            {
                // Existing rows are cleared first, so loading replaces the current theme rules
                // instead of adding to them.
                tbl.Clear();
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // With DTD processing prohibited and XmlResolver null, a file containing a DTD
                // makes the reader throw instead of processing it or fetching external entities.
                settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filename, settings))
                    tbl.ReadXml(reader);
            }
            return true;
        }
        #endregion

        #region csiElementoTema specific Properties
        /// <summary>
        /// Elemento
        /// </summary>
        [Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
        [DisplayName("Applicato a")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            // The fallback passed to getCheckString is _ListofElementiTema[0], which is "(non
            // assegnato)" until init loads the component's list.
            get { return getCheckString("Elemento", _ListofElementiTema[0]); }
            set
            {
                setVar("Elemento", value);
            }
        }

        /// <summary>
        /// Filtro
        /// </summary>
        [Description("Criterio di filtro degli elementi")]
        [Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Filtro
        {
            get { return (string)getVarS("Filtro"); }
            set
            {
                setVar("Filtro", value);
            }
        }

        /// <summary>
        /// Operazione
        /// </summary>
        [Description("Definisce il tipo di operazione di stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Operazione
        {
            // The fallback is "Cambia colore", the first entry of _ListofTipoOperazione.
            get { return getCheckString("Operazione", _ListofTipoOperazione[0]); }
            set
            {
                setVar("Operazione", value);
            }
        }

        /// <summary>
        /// Colore (generico per qualunque colore)
        /// </summary>
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Colore")]
        [Category("A) Generale")]
        [Description("Colore")]
        [DefaultValue(typeof(csiColor), "0 0 0")]
        public csiColor Colore
        {
            // Colours are stored as text via csiColor.ToString and rebuilt with the csiColor
            // string constructor on each read, so every get returns a new instance.
            get { return new csiColor(getVarS("Colore")); }
            set
            {
                setVar("Colore", value.ToString());
            }
        }

        /// <summary>
        /// proprieta applicata per eventuale range colore
        /// </summary>
        [Description("Proprietà da evidenziare nella mappa colore")]
        [DisplayName("Proprietà")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Proprieta
        {
            // The fallback is _ListofProprieta[0]. onChangeElemento may have replaced that list,
            // so the fallback depends on the last element mapped by any instance.
            get { return getCheckString("Proprieta", _ListofProprieta[0]); }
            set
            {
                setVar("Proprieta", value);
            }
        }

        /// <summary>
        /// ColoreIniziale
        /// </summary>
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Da colore")]
        [Category("A) Generale")]
        [Description("Colore iniziale dell'intervallo")]
        [DefaultValue(typeof(csiColor), "0 0 0")]
        public csiColor ColoreIniziale
        {
            get { return new csiColor(getVarS("ColoreIniziale")); }
            set
            {
                setVar("ColoreIniziale", value.ToString());
            }
        }

        /// <summary>
        /// ColoreFinale
        /// </summary>
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("A colore")]
        [Category("A) Generale")]
        [Description("Colore finale dell'intervallo")]
        [DefaultValue(typeof(csiColor), "0 0 0")]
        public csiColor ColoreFinale
        {
            get { return new csiColor(getVarS("ColoreFinale")); }
            set
            {
                setVar("ColoreFinale", value.ToString());
            }
        }
        #endregion

        #region descrittori tipi di operazioni
        public static string[] _ListofTipoOperazione = new string[] { "Cambia colore", "Nascondi", "Mappa colore" };
        /// <summary>
        /// These are the starting values until init or onChangeElemento replace them. Being static,
        /// they are shared by all instances and by the converter.
        /// </summary>
        public static string[] _ListofProprieta = new string[] { "(non assegnato)", "ID" };
        public static string[] _ListofElementiTema = new string[] { "(non assegnato)" };
        /// <summary>
        /// The static view used by the Attiva and Disattiva commands; it starts null, and the
        /// commands skip it while it is null.
        /// </summary>
        public static IEdsCADView cadview = null;

        // convertitore per tipi operazioni
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
               System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(
                System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection
               GetStandardValues(
                  System.ComponentModel.ITypeDescriptorContext context)
            {
                // Returns the current contents of the matching static list, so changes made by
                // init or onChangeElemento appear the next time the dropdown opens. Any other
                // property name gets null.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(_ListofElementiTema);
                else if (context.PropertyDescriptor.Name.Equals("Operazione"))
                    return new StandardValuesCollection(_ListofTipoOperazione);
                else if (context.PropertyDescriptor.Name.Equals("Proprieta"))
                    return new StandardValuesCollection(_ListofProprieta);
                else
                    return null;
            }
        }
        #endregion
    }
}
