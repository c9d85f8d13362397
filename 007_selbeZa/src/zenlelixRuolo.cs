/*
 * Records a safety role held by a named person. Ruolo is limited to the fixed _ListofTipo list
 * through the nested converter and defaults to its first entry. Nominativo is picked from the
 * OTAnagrafica records. copyFrom is empty, so setDefault and add start every role without copied
 * values. Insert mode requires a name, a role and the tasks.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using WP = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using Pic = DocumentFormat.OpenXml.Drawing.Pictures;
using selbeZa;

namespace selbeZa
{
    public class zenlelixRuolo : zenlelixObject
    {
		//------------------------------------------------------------------------------------------
		public static string[] _ListofTipo = {"Direttore Tecnico di cantiere",
											  "Capo cantiere",
											  "Medico competente",
											  "Responsabile servizio di prevenzione e protezione (RSPP)",
											  "Rappresentante dei Lavoratori per la Sicurezza aziendale(RLS)",
											  "Rappresentante dei Lavoratori per la Sicurezza Territoriale (RLST)",
											  "Prevenzione incendi, lotta antincendio, evacuazione, salvataggio",
											  "Primo soccorso"
											 };
		[Description("Ruolo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
		public string Ruolo
		{
			// When the list is null or empty the getter returns ""; otherwise getCheckString is
			// given the first role as default. The setter accepts any string.
			get { if (_ListofTipo != null && _ListofTipo.Length > 0) return getCheckString("Ruolo", _ListofTipo[0]); return ""; }
			set { setVar("Ruolo", value); }
		}
        [Description("Nominativo"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Category("A) Generale")]
        public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }
        [Description("Mansioni specifiche svolte in cantiere ai fini della sicurezza"), TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), Category("A) Generale")]
        public string Mansione { get { return getVarS("Mansione"); } set { setVar("Mansione", value); } }
        //------------------------------------------------------------------------------------------
        public zenlelixRuolo(zenlelixComponent component) : base(component, 0) { }//costruttore con DataRow non definita
        public zenlelixRuolo(zenlelixComponent component, int index) : base(component, index) { init(); }//costruttore per uno specifico DataRow
        public zenlelixRuolo(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }//costruttore per uno specifico DataRow
		//------------------------------------------------------------------------------------------
		public override void setDefault()
		{
			base.setDefault();
			
			copyFrom(component.getObject(zenlelixType()));// copia tutte le proprieta'

		}
		//------------------------------------------------------------------------------------------
		public override void init(){base.init();}
		//------------------------------------------------------------------------------------------
		public override void copyFrom(zenlelixObject zenlelixObj){}
		//------------------------------------------------------------------------------------------
        public override string objectName() { return "Ruolo"; }
        //------------------------------------------------------------------------------------------
		public override string objectListName() { return "Ruoli"; }
		//------------------------------------------------------------------------------------------
		public override int zenlelixType() {return (int)enum_OT_TYPE.OTRuolo;} //tipo di zenlelixObject
		//------------------------------------------------------------------------------------------
		public override int getIcon(int mode) {return (int)enum_OT_ICONS.Copy;}
        //------------------------------------------------------------------------------------------
        public override string getName(){ return Nominativo;}
        //------------------------------------------------------------------------------------------
        public override string getPropKeyName() { return "Nominativo"; }
        //------------------------------------------------------------------------------------------
		public override zenlelixCheck getCheck(checkMode mode)
		{
			
			// The checks run in order and the first failure wins, so with both Nominativo and
			// Mansione empty the message is "Nominativo non assegnato".
			if (mode == checkMode.insert && Nominativo.Equals("")) return zenlelixCheck.getFalse("Nominativo non assegnato");
			if (mode == checkMode.insert && Ruolo.Equals("")) return zenlelixCheck.getFalse("Ruolo non assegnato");
			if (mode == checkMode.insert && Mansione.Equals("")) return zenlelixCheck.getFalse("Mansione non assegnata");
			return zenlelixCheck.getTrue();
		}
		//------------------------------------------------------------------------------------------
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Nominativo")) {
				// Stores the chosen record's Nominativo text, not a link name; a cancelled choice
				// returns "" and clears the field.
				zenlelixAnagrafica zenlelixObj = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)enum_OT_TYPE.OTAnagrafica, "", true);
				if (zenlelixObj != null) return zenlelixObj.Nominativo;
				return "";
			}
			return value;
		}
		//------------------------------------------------------------------------------------------
		public static zenlelixRuolo add(zenlelixComponent component, string Nominativo)
		{
			// Only Nominativo is set, so Mansione stays empty and getCheck rejects the role in
			// insert mode until it is filled.
			zenlelixRuolo zenlelixObj = new zenlelixRuolo(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
			zenlelixObj.Nominativo = Nominativo;
			component.addNewObject(zenlelixObj);
			
			return zenlelixObj;
		}
		//------------------------------------------------------------------------------------------
		public class objStringConverter : StringConverter
		{
			public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// StartsWith matches any property whose name begins with "Ruolo", not only Ruolo
				// itself.
				if (context.PropertyDescriptor.Name.StartsWith("Ruolo"))
					return new StandardValuesCollection(_ListofTipo);
				return null;
			}
		}
		//------------------------------------------------------------------------------------------
    }
}
