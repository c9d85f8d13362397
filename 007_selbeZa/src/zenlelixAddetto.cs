/*
 * Models a staff member whose values live in named variables read and written through getVarS,
 * getVarD and setVar, and shown in a property grid grouped under "A) Generale". The Nominativo
 * field is filled by picking a record from the anagrafica list, which also stores that record's
 * Nome in the Anagrafica variable. The single command later uses that stored key to open the same
 * record for editing. Categoria is limited to the six entries of _ListofCategoria through the
 * nested converter, and add builds, defaults and registers a new instance in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;


namespace selbeZa
{
    public class csiAddetto : csiObject
    {
        /// <summary>
        /// Fixed choices for Categoria. The first entry, "dipendente", is also the fallback the
        /// Categoria getter passes to getCheckString, so reordering the array changes the default.
        /// </summary>
        public static string[] _ListofCategoria = new string[6] { "dipendente", "lavoratore autonomo", "dirigente", "quadro", "impiegato", "operaio" };
        
        /// <summary>
        /// Unlike the other two constructors, this one never calls init, and it always uses index
        /// 0.
        /// </summary>
        public csiAddetto(csiComponent component)
            : base(component, 0)
        {
        }
        public csiAddetto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the two-argument constructor when bInit is true; with false, the object is built
        /// without running init.
        /// </summary>
        public csiAddetto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Starts from the base defaults, then copies every field from the object the component
        /// returns for this type, so a new entry starts with that object's values rather than
        /// blanks.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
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
        public override int csiType()
        {
            return (int)csiEngine.OT.OT_ADDETTO;
        }
        public override int getIcon(int mode)
        {
            return (int)edsIconType.ICT_ADDETTO;
        }
        public override string getName()
        {
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Anagrafica";
        }
        /// <summary>
        /// Only insert checks anything: a new entry with an empty Nominativo is refused with a
        /// message, while every other mode, and an insert with any non-empty name, passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && Nominativo.Equals(""))
                return csiCheck.getFalse("Nominativo non assegnato");
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Any field name other than Nominativo gets its current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Nominativo"))
            {
                // seleziona da lista
                csiAnagrafica anagr = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista", (int)csiEngine.OT.OT_ANAGRAFICA, "", true, component.getCmpArchivio("anagrafica"), false);
                // A cancelled pick (null) or a record with an empty Nome leaves both Nominativo
                // and Anagrafica as they were. Otherwise Anagrafica gets the record's Nome as the
                // lookup key, and the returned Nominativo becomes the displayed name.
                if (anagr != null && !anagr.Nome.Equals(""))
                {
                    setVar("Anagrafica", anagr.Nome);
                    return anagr.Nominativo;
                }
                return value;
            }
            return value;
        }
        public override string[] getHideProperties()
        {
            List<string> retval = new List<string>();            
            // Under the "cantiere" extension the Costi and Pagamenti totals are hidden; under any
            // other extension nothing is hidden and an empty array is returned.
            if (getExt().Equals("cantiere"))
            {
                retval.AddRange(new string[] { "Costi", "Pagamenti" });                                            
            }
            return retval.ToArray();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return Nominativo;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source is not a csiAddetto. Anagrafica
            // has no setter, so it is copied through setVar directly.
            csiAddetto o = (csiAddetto)(csiObj);
            setVar("Anagrafica", o.Anagrafica);
            Codice = o.Codice;
            Nominativo = o.Nominativo;
            Categoria = o.Categoria;
            Qualifica = o.Qualifica;
            CostoOrd = o.CostoOrd;
            CostoStr = o.CostoStr;
            Formazione = o.Formazione;
            Informazione = o.Informazione;
        }
        //permette il caricamento di dati esterni in formato testo
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The dictionary is still empty here, so the command number is 1; ExecuteAction maps
            // the incoming action number back to this title.
            cmd.cmd = commands.Count + 1;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmd.ot_type = csiType(); cmd.objID = this.ID;
            cmd.title = "Visualizza/modifica anagrafica";
            cmd.icon = (int)edsIconType.ICT_ADDETTO;
            commands.Add(cmd.title, cmd);

            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is the title registered in getCommands, so this prefix check must follow any
            // rename of "Visualizza/modifica anagrafica". After opening the anagrafica editor the
            // call still falls through to the base handler, which runs for every action.
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Visualizza"))
            {
                csiActionCommand.ShowDataEdit(component, this, (int)csiEngine.OT.OT_ANAGRAFICA, Anagrafica);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Read-only here; only find and copyFrom set it, through setVar, and it is the key used to
        /// open the linked anagrafica record.
        /// </summary>
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Anagrafica"), Browsable(false)]
        public string Anagrafica
        {
            get { return this.getVarS("Anagrafica"); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Codice/Matricola"), DisplayName("Codice")]
        public string Codice
        {
            get { return this.getVarS("Codice"); }
            set { this.setVar("Codice", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Nominativo")]       
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Nominativo
        {
            get { return this.getVarS("Nominativo"); }
            set { this.setVar("Nominativo", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Categoria"), DisplayName("Categoria")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get { return getCheckString("Categoria", _ListofCategoria[0]); }
            set { this.setVar("Categoria", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Qualifica"), DisplayName("Qualifica")]
        public string Qualifica
        {
            get { return this.getVarS("Qualifica"); }
            set { this.setVar("Qualifica", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Costo ordinario"), DisplayName("Costo ordinario")]
        public double CostoOrd
        {
            get { return this.getVarD("CostoOrd"); }
            set { this.setVar("CostoOrd", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Costo straordinario"), DisplayName("Costo straordinario")]
        public double CostoStr
        {
            get { return this.getVarD("CostoStr"); }
            set { this.setVar("CostoStr", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Totale dei costi nel periodo"), DisplayName("Costi")]
        public double Costi
        {
            // Costi and Pagamenti have getters only, so this class never writes them; they are the
            // two fields hidden for the "cantiere" extension.
            get { return this.getVarD("Costi"); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Totale dei pagamenti nel periodo"), DisplayName("Pagamenti")]
        public double Pagamenti
        {
            get { return this.getVarD("Pagamenti"); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Informazione"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Informazione
        {
            get { return this.getVarS("Informazione"); }
            set { this.setVar("Informazione", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Formazione"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Formazione
        {
            get { return this.getVarS("Formazione"); }
            set { this.setVar("Formazione", value); }
        }

        //Categoria
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values make the grid accept only entries from the list, not free
            /// text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only properties whose name starts with "Categoria" get the six entries; any
                // other property using this converter gets null.
                if (context.PropertyDescriptor.Name.StartsWith("Categoria"))
                    return new StandardValuesCollection(_ListofCategoria);
                else
                    return null;
            }
        }

        public static csiAddetto add(csiComponent component, string Nominativo)
        {
            // Order matters: setDefault copies all fields from the type's default object, so
            // Nominativo must be assigned after it or it would be overwritten. The object reaches
            // addNewObject only once filled.
            csiAddetto el = new csiAddetto(component, 0);
            el.createDataRow();
            el.setDefault();
            el.Nominativo = Nominativo;
            component.addNewObject(el);
            return el;
        }
    }
}
