/*
 * Customer record linked to an anagrafica entry, with read-only Commesse, Costi and Pagamenti
 * totals. Those totals are written only by the static update, which recounts every customer from
 * other record types and so must run before the figures are current. find fills Nominativo and the
 * hidden Anagrafica link together, and ExecuteAction resolves the numbered commands built in
 * getCommands back to their titles to refresh totals, open the linked anagrafica or list the
 * customer's commesse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixCliente : zenlelixObject
    {
        #region Proprietà pubbliche
        /// <summary>
        /// Static, so it is shared by every instance and by the converter below.
        /// </summary>
        public static string[] _ListofCategoria = new string[] { "generico", "pubblico", "privato" };
        /// <summary>
        /// Turns Categoria into an exclusive drop-down: only values from _ListofCategoria can be
        /// picked.
        /// </summary>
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
            /// The list is offered only for properties whose name starts with "Categoria"; any
            /// other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.StartsWith("Categoria")) return new TypeConverter.StandardValuesCollection(_ListofCategoria);
                return null;
            }
        }

        /// <summary>
        /// Has no setter; find writes it with the chosen anagrafica's Nome, and the "Visualizza"
        /// command opens that entry by it.
        /// </summary>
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
            // The first list entry, "generico", is passed to getCheckString as the fallback.
            get
            {
                return getCheckString("Categoria", _ListofCategoria[0]);
            }
            set
            {
                setVar("Categoria", value);
            }
        }

        /// <summary>
        /// update stores this total cast to int, so fractions are dropped; nothing else in this
        /// class writes it.
        /// </summary>
        [DisplayName("Costi")]
        [Description("Totale dei costi")]
        [Category("A) Generale")]
        public double Costi
        {
            get
            {
                return getVarD("Costi");
            }
        }
        [DisplayName("Pagamenti")]
        [Description("Totale dei pagamenti")]
        [Category("A) Generale")]
        public double Pagamenti
        {
            get
            {
                return getVarD("Pagamenti");
            }
        }
        [DisplayName("Commesse")]
        [Description("Totale delle commesse")]
        [Category("A) Generale")]
        public int Commesse
        {
            get
            {
                return getVarI("Commesse");
            }
        }
        #endregion

        #region Costruttori/ ereditari
        public zenlelixCliente(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCliente(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixCliente(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// copyFrom is overridden with an empty body here, so the copy step changes no field, and
        /// unlike other record types no Codice is generated.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }
        public override void init()
        {
            base.init();
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
        }
        public override string objectName()
        {
            return "Cliente";
        }
        public override string objectListName()
        {
            return "Cliente";
        }
        public override int zenlelixType()
        {
            return 641;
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
        /// Only insert mode requires a Nominativo; Codice is not checked at all.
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
        /// For Nominativo, the pick comes from the anagrafica base list with its archive; a
        /// non-empty choice stores its Nome in Anagrafica and returns its Nominativo, and a
        /// cancelled or empty choice leaves both as they were.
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
        /// Looks up the type 100 record by Nominativo, not by the Nome stored in Anagrafica.
        /// </summary>
        public zenlelixAnagrafica getAnagrafica()
        {
            return (zenlelixAnagrafica)component.getObject(100, "Nominativo", Nominativo);
        }
        /// <summary>
        /// Recomputes totals for every customer in the component; with no customers it does
        /// nothing.
        /// </summary>
        public static void update(zenlelixComponent component)
        {
            bool bImpresa = component.getModelExt().Contains("impresa");
            zenlelixObject[] objBase = component.getObjects(641);
            if (objBase != null && objBase.Length > 0)
            {
                foreach (zenlelixObject o in objBase)
                {
                    zenlelixCliente cliente = o as zenlelixCliente;
                    int n = 0;
                    // In "impresa" mode commesse are counted from two record types and summed;
                    // otherwise from one.
                    if (!bImpresa)
                        n = component.getDataCount(343, "Cliente", cliente.Codice);
                    else
                        n = component.getDataCount(389, "Cliente", cliente.Codice)
                            + component.getDataCount(3117, "Cliente", cliente.Codice);
                    cliente.setVar("Commesse", n);

                    // Quotes are doubled so the code can sit inside the quoted filter, and a null
                    // Codice becomes an empty string; O'Neil becomes O''Neil.
                    string sCodice = (cliente.Codice ?? "").Replace("'", "''");
                    // The second element of the statistic is stored, truncated to int, so 1234.75
                    // becomes 1234; a null result stores 0.
                    double[] stat = component.getStatisticData2(306, "Netto", "Cliente='" + sCodice + "'");
                    if (stat != null) cliente.setVar("Costi", (int)stat[1]); else cliente.setVar("Costi", 0);
                    stat = component.getStatisticData2(306, "Pagato", "Cliente='" + sCodice + "'");
                    if (stat != null) cliente.setVar("Pagamenti", (int)stat[1]); else cliente.setVar("Pagamenti", 0);
                }
            }
        }
        /// <summary>
        /// Three commands numbered 1, 2 and 3 in insertion order through Count + 1; their titles
        /// are the keys ExecuteAction matches. Only "Aggiorna" is marked as a list action needing
        /// no selected object.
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
            ac.icon = 264;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Commesse";
            dictCmd.Add(ac.title, ac);
            return dictCmd;
        }
        /// <summary>
        /// "Aggiorna" needs an exact match, the others a prefix. "Aggiorna" and "Commesse" return
        /// true directly, while "Visualizza" opens the editor and then still passes to the base
        /// class, whose result is returned.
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
                if (sCmd.StartsWith("Commesse"))
                {
                    // The list is filtered to records whose Cliente equals this Codice, with
                    // quotes doubled as in update.
                    string sSqlWhere = "Cliente='" + (Codice ?? "").Replace("'", "''") + "'";
                    zenlelixActionCommand.ShowListEditor(component, this, 389, "Commesse", true, sSqlWhere);
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region Metodi statici
        /// <summary>
        /// Builds, fills and registers a zenlelixFornitore in the create row, defaults, Nominativo,
        /// register order.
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
