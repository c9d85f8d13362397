/*
 * Supplier record with the same layout as the customer record: a hidden Anagrafica link set by
 * find, a Categoria drop-down and read-only cost and payment totals. The category list is static
 * and init replaces it for the whole process in "cantiere" and "impresa" modes. The static update
 * has an empty body, so the "Aggiorna" command changes nothing, while "Materiali" lists type 537
 * records linked to this supplier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixFornitore : zenlelixObject
    {
        #region Proprietà pubbliche
        /// <summary>
        /// Static and shared by all instances and by the converter; init replaces it depending on
        /// mode.
        /// </summary>
        public static string[] _ListofCategoria = new string[] { "generico", "utenze",
            "hardware & software", "elettricista", "idraulico", "carpentiere", "materiale edile" };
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
            /// Returns the current static list, so it reflects the most recent init rather than
            /// this instance's mode.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.StartsWith("Categoria")) return new TypeConverter.StandardValuesCollection(_ListofCategoria);
                return null;
            }
        }

        [Description("Anagrafica")]
        [Category("A) Generale")]
        [Browsable(false)]
        public string Anagrafica
        {
            get
            {
                return getVarS("Anagrafica");
            }
        }
        [DisplayName("Codice")]
        [Description("Codice/Matricola")]
        [Category("A) Generale")]
        public string Codice
        {
            get
            {
                return getVarS("Codice");
            }
            set
            {
                setVar("Codice", value);
            }
        }
        [Description("Nominativo")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Nominativo
        {
            get
            {
                return getVarS("Nominativo");
            }
            set
            {
                setVar("Nominativo", value);
            }
        }
        [DisplayName("Categoria")]
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get
            {
                // Each version of the list starts with "generico", so the fallback passed to
                // getCheckString stays the same after init swaps the list.
                return getCheckString("Categoria", _ListofCategoria[0]);
            }
            set
            {
                setVar("Categoria", value);
            }
        }

        /// <summary>
        /// No code in this class writes Costi or Pagamenti, so they show whatever the store already
        /// holds.
        /// </summary>
        [DisplayName("Costi")]
        [Description("Totale dei costi nel periodo")]
        [Category("A) Generale")]
        public double Costi
        {
            get
            {
                return getVarD("Costi");
            }
        }
        [DisplayName("Pagamenti")]
        [Description("Totale dei pagamenti nel periodo")]
        [Category("A) Generale")]
        public double Pagamenti
        {
            get
            {
                return getVarD("Pagamenti");
            }
        }
        #endregion

        #region Costruttori/ ereditari
        public zenlelixFornitore(zenlelixComponent component) : base(component, 0) { }
        public zenlelixFornitore(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixFornitore(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// copyFrom has an empty body here, so the copy step changes no field and no Codice is
        /// generated.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }
        /// <summary>
        /// Runs on every init; in "cantiere" or "impresa" mode the static list is replaced for
        /// every supplier, and other modes leave whatever list is currently set rather than
        /// restoring the original one. The component-only constructor never calls init.
        /// </summary>
        public override void init()
        {
            base.init();
            if (getExt().Equals("cantiere"))
                _ListofCategoria = new string[]{ "generico", "utenze", "muratore", "pavimentista", "fabbro", "falegname",
                    "elettricista", "idraulico", "carpentiere", "materiale edile"};
            else
            if (getExt().Equals("impresa"))
                _ListofCategoria = new string[]{ "generico", "utenze", "muratore", "pavimentista", "fabbro", "falegname",
                    "elettricista", "idraulico", "carpentiere", "materiale edile"};
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
        }
        public override string objectName()
        {
            return "Fornitore";
        }
        public override string objectListName()
        {
            return "Fornitori";
        }
        public override int zenlelixType()
        {
            return 398;
        }
        public override int getIcon(int mode)
        {
            return 1113;
        }
        public override string getName()
        {
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Codice";
        }
        /// <summary>
        /// Only insert mode requires a Nominativo; Codice is not checked.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && Nominativo.Equals(""))
                return zenlelixCheck.getFalse("Nominativo non assegnato");
            else
                return zenlelixCheck.getTrue();
        }
        #endregion

        #region Diagnostica
        /// <summary>
        /// A non-empty anagrafica pick stores its Nome in Anagrafica and returns its Nominativo; a
        /// cancelled or empty pick returns the original value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Nominativo"))
            {
                zenlelixAnagrafica objAnagrafica = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                    this, "Seleziona da lista", 100,
                    "", true, component.getCmpArchivio("anagrafica"), false);
                if (objAnagrafica != null && !objAnagrafica.Nominativo.Equals(""))
                {
                    setVar("Anagrafica", objAnagrafica.Nome);
                    return objAnagrafica.Nominativo;
                }
                return value;
            }
            return value;
        }
        #endregion

        #region Metodi pubblici
        /// <summary>
        /// Looks up by Nominativo, not by the Nome stored in Anagrafica.
        /// </summary>
        public zenlelixAnagrafica getAnagrafica()
        {
            return (zenlelixAnagrafica)component.getObject(100, "Nominativo", Nominativo);
        }
        public static void update(zenlelixComponent component)
        {
        }
        /// <summary>
        /// Numbered 1 to 3 through Count + 1 in insertion order; titles are the keys ExecuteAction
        /// matches.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dictCmd = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dictCmd.Count + 1;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = 1087;
            dictCmd.Add(ac.title, ac);
            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dictCmd.Count + 1;
            ac.bDataListView = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Visualizza/modifica anagrafica";
            ac.icon = 452;
            dictCmd.Add(ac.title, ac);
            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dictCmd.Count + 1;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 1181;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Materiali";
            dictCmd.Add(ac.title, ac);
            return dictCmd;
        }
        /// <summary>
        /// "Aggiorna" needs an exact match and returns true after the empty update; "Visualizza"
        /// opens the anagrafica and then still returns the base result; "Materiali" returns true.
        /// </summary>
        public override bool ExecuteAction(
            object sender,
            int action,
            int param1,
            int param2,
            string param3)
        {
            string sCmd = component.getCommandKey(getCommands(), action);
            if (sCmd.Equals("Aggiorna"))
            {
                update(component);
                return true;
            }
            else
            {
                if (sCmd.StartsWith("Visualizza"))
                {
                    zenlelixActionCommand.ShowDataEdit(component, this, 100, Anagrafica);
                }
                else
                if (sCmd.StartsWith("Materiali"))
                {
                    // Lists resources whose name starts with "Materiale" and whose Origine equals
                    // this supplier's link name, with quotes doubled; a link name A'B becomes
                    // 'A''B', and a null link name matches an empty Origine.
                    string sSqlWhere = "Risorsa LIKE 'Materiale%' AND Origine='" + (getLinkName() ?? "").Replace("'", "''") + "'";
                    zenlelixActionCommand.ShowListEditor(component, this, 537, "Materiali", true, sSqlWhere);
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region Metodi statici
        /// <summary>
        /// Fills Nominativo after setDefault, then registers the object with the component.
        /// </summary>
        public static zenlelixFornitore add(zenlelixComponent component, string Nominativo)
        {
            zenlelixFornitore zenlelixObj = new zenlelixFornitore(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
            zenlelixObj.Nominativo = Nominativo;
            component.addNewObject(zenlelixObj);
            return zenlelixObj;
        }
        #endregion
    }
}
