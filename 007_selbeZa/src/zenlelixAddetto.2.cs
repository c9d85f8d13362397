/*
 * Keeps a person record whose fields are stored as named variables through getVar and setVar, with
 * property-grid attributes for editing. The add method creates a record by building the data row,
 * copying defaults from the component's template object of the same type and then setting
 * Nominativo. The finder on Nominativo lets the user pick a registry record and stores its Nome in
 * Anagrafica. The single command from getCommands later reopens that record through ExecuteAction.
 * A nested converter limits Categoria to a fixed list.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;

using melnoMex;
namespace selbeZa
{
    public class zenlelixAddetto : zenlelixObject
    {
        /// <summary>
        /// Converter attached to Categoria. Supported and Exclusive both return true, so a property
        /// grid offers a closed drop-down instead of free text.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Any property whose descriptor name starts with "Categoria" gets the fixed list.
                // For every other property null is returned, so no standard values are offered.
                if (context.PropertyDescriptor.Name.StartsWith("Categoria"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(zenlelixAddetto._ListofCategoria);
                return null;
            }
        }
        /// <summary>
        /// Shared, mutable list read by the converter and by the Categoria getter, which passes its
        /// first entry, "dipendente", as the fallback.
        /// </summary>
        public static string[] _ListofCategoria = new string[]{"dipendente", "lavoratore autonomo","dirigente","quadro","impiegato","operaio"};
        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public zenlelixAddetto(zenlelixComponent component) : base(component, 0) { }
        public zenlelixAddetto(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixAddetto(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Copies every field from the component's template object of this type. copyFrom casts
            // its argument to zenlelixAddetto, so that object must be of this class or the cast
            // throws.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Addetto";
        }
        public override string objectListName()
        {
            return "Addetti";
        }
        public override int zenlelixType()
        {
            return 363;
        }
        public override int getIcon(int mode)
        {
            return 452;
        }
        public override string getName()
        {
            // The display name is the code, while the tooltip shows Nominativo.
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Anagrafica";
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Only inserts are validated: an empty Nominativo blocks them, and every other mode
            // passes unconditionally.
            if (mode == checkMode.insert && Nominativo.Equals(""))
                return zenlelixCheck.getFalse("Nominativo non assegnato");
            return zenlelixCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Nominativo"))
            {
                // Opens a list selector over the "anagrafica" base and archive, and casts the
                // chosen object to zenlelixAnagrafica.
                zenlelixAnagrafica anag=(zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista", 100, "", true, component.getCmpArchivio("anagrafica"),false);
                // A null result, or a record with an empty Nome, leaves the typed value unchanged.
                if (!Object.Equals(anag, null) && !anag.Nome.Equals(""))
                {
                    // Anagrafica has no setter, so the chosen record's Nome is stored through
                    // setVar. The returned Nominativo becomes the value of the edited field.
                    setVar("Anagrafica", anag.Nome);
                    return anag.Nominativo;
                }
                else
                {
                    return value;
                }
            }
            else
                return value;
        }
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // In the "cantiere" extension the two period totals are hidden. Otherwise an empty
            // array is returned and nothing is hidden.
            if (getExt().Equals("cantiere"))
                list.AddRange(new string[]{"Costi","Pagamenti"});
            return list.ToArray();
        }
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            return Nominativo;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixAddetto ada = (zenlelixAddetto)zenlelixObj;
            // Anagrafica is read-only as a property, hence setVar. Costi and Pagamenti have no
            // setters and are not copied by this method.
            setVar("Anagrafica", ada.Anagrafica);
            Codice = ada.Codice;
            Nominativo = ada.Nominativo;
            Categoria = ada.Categoria;
            Qualifica = ada.Qualifica;
            CostoOrd = ada.CostoOrd;
            CostoStr = ada.CostoStr;
            Formazione = ada.Formazione;
            Informazione = ada.Informazione;
        }
        public override bool canLoadExternalData(int mode) { return true; }
        public override bool canSaveExternalData(int mode) { return true; }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> listOfCmds = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand actCmd = new zenlelixActionCommand(component, this);
            actCmd.bSend2obj = true;
            // The dictionary is still empty here, so this command gets cmd 1.
            actCmd.cmd = listOfCmds.Count + 1;
            actCmd.bDataListView = true;
            actCmd.bDataEditView = true;
            actCmd.ot_type = zenlelixType();
            actCmd.objID = ID;
            actCmd.title = "Visualizza/modifica anagrafica";
            actCmd.icon = 452;
            listOfCmds.Add(actCmd.title, actCmd);
            return listOfCmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // The key comes from the dictionary built by getCommands, so this prefix must match
            // the title set there. After the editor opens on the stored Anagrafica key, control
            // still falls through to base.ExecuteAction.
            if (key.StartsWith("Visualizza"))
            {
                zenlelixActionCommand.ShowDataEdit(component,this, 100,Anagrafica);
            }
            return base.ExecuteAction(sender,action, param1, param2, param3);
        }
        public static zenlelixAddetto add(zenlelixComponent component, string Nominativo)
        {
            // Index 0 makes the constructor run init. The data row is created before setDefault
            // and the setter write through setVar, and Nominativo is assigned after setDefault so
            // it overrides the template's value.
            zenlelixAddetto zenlelixObj = new zenlelixAddetto(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
            zenlelixObj.Nominativo = Nominativo;
            component.addNewObject(zenlelixObj);
            return zenlelixObj;
        }

        [Description("Anagrafica")]
        [Category("A) Generale")]
        [System.ComponentModel.Browsable(false)]
        public string Anagrafica
        {
            get { return getVarS("Anagrafica"); }
        }
        [DisplayName("Codice")]
        [Description("Codice/Matricola")]
        [Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Description("Nominativo")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }

        [DisplayName("Categoria")]
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            // getCheckString receives the first list entry as its fallback argument.
            get { return getCheckString("Categoria", _ListofCategoria[0]); }
            set { setVar("Categoria", value); }
        }
        [DisplayName("Qualifica")]
        [Description("Qualifica")]
        [Category("A) Generale")]
        public string Qualifica
        {
            get { return getVarS("Qualifica"); }
            set { setVar("Qualifica", value); }
        }
        [DisplayName("Costo ordinario")]
        [Description("Costo ordinario")]
        [Category("A) Generale")]
        public double CostoOrd
        {
            get { return getVarD("CostoOrd"); }
            set { setVar("CostoOrd", value); }
        }
        [DisplayName("Costo straordinario")]
        [Description("Costo straordinario")]
        [Category("A) Generale")]
        public double CostoStr
        {
            get { return getVarD("CostoStr"); }
            set { setVar("CostoStr", value); }
        }
        [DisplayName("Costi")]
        [Description("Totale dei costi nel periodo")]
        [Category("A) Generale")]
        public double Costi
        {
            // Read-only totals; nothing in this class writes Costi or Pagamenti.
            get { return getVarD("Costi"); }
        }
        [DisplayName("Pagamenti")]
        [Description("Totale dei pagamenti nel periodo")]
        [Category("A) Generale")]
        public double Pagamenti
        {
            get { return getVarD("Pagamenti"); }
        }
        [Description("Informazione")]
        [Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Informazione
        {
            get { return getVarS("Informazione"); }
            set { setVar("Informazione", value); }
        }
        [Description("Formazione")]
        [Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Formazione
        {
            get { return getVarS("Formazione"); }
            set { setVar("Formazione", value); }
        }
    }
}
