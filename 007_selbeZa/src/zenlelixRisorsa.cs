/*
 * Resource records with a code, a description, a quantity, a location, a year and a category. The
 * category list is read from the OTTipoRisorsa descriptions on every init into a static array
 * shared by all instances and by the nested converter. That converter limits Categoria in the
 * property grid to the list's values. copyFrom transfers only part of the fields, and insert mode
 * requires a Codice.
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
	public class zenlelixRisorsa : zenlelixObject
	{
		//------------------------------------------------------------------------------------------
		[Description("Oggetto proprietario del riferimento"), Browsable(false), Position(0,0,0)]
		public string objLink { get { return getVarS("objLink"); } set { setVar("objLink", value); } }
        [Description("Data"), Category("A) Generale"), Position(1, -1)]
        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
        [Description("Codice"), Category("A) Generale")]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }
        [Description("Categoria"), TypeConverter(typeof(objStringConverter)), Category("A) Generale")]
        public string Categoria
        {
            // With a loaded list, the first category is the default passed to getCheckString;
            // before any init has filled the list, the default is "(non assegnato)".
            get { if (!Object.Equals(_ListofCategorie, null)) return getCheckString("Categoria", _ListofCategorie[0]); return getCheckString("Categoria", "(non assegnato)"); }
            set { setVar("Categoria", value); }
        }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Quantità"), Category("A) Generale"), DisplayName("Quantità")]
        public double Quantita { get { return getVarD("Quantita"); } set { setVar("Quantita", value); } }
        [Description("Ubicazione"), Category("A) Generale")]
        public string Ubicazione { get { return getVarS("Ubicazione"); } set { setVar("Ubicazione", value); } }
        [Description("Anno"), Category("A) Generale")]
        public int Anno { get {
                // A stored "" or "0" is replaced by 2000 before reading, so reading can write: "0"
                // gives 2000, while "1999" comes back unchanged.
                string s = getVarS("Anno");
                if (s.Equals("") || s.Equals("0")) setVar("Anno", 2000);
                return getVarI("Anno");
            } set { setVar("Anno", value); } }
		//------------------------------------------------------------------------------------------
		public static string[] _ListofCategorie = null;
		//------------------------------------------------------------------------------------------
		public zenlelixRisorsa(zenlelixComponent component) : base(component, 0) { }//costruttore con DataRow non definita
        /// <summary>
        /// Only this constructor calls init, so the constructor without index leaves the category
        /// list as it was.
        /// </summary>
        public zenlelixRisorsa(zenlelixComponent component, int index) : base(component, index) { init(); }//costruttore per uno specifico DataRow
		//------------------------------------------------------------------------------------------
		public override void setDefault()
		{
			base.setDefault();
			
			copyFrom(component.getObject(zenlelixType()));// copia tutte le proprieta'
		}
		//------------------------------------------------------------------------------------------
		public override void init(){
			base.init();
            // The current array is handed to fillStringList and replaced by its result on every
            // init.
            _ListofCategorie = component.fillStringList(_ListofCategorie, (int)enum_OT_TYPE.OTTipoRisorsa, "Descrizione", false);
		}
		//------------------------------------------------------------------------------------------
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			// base.copyFrom is not called. Only objLink, Codice, Descrizione and Quantita are
			// copied, while Data, Categoria, Ubicazione and Anno are not. A non-zenlelixRisorsa
			// argument makes the cast throw.
			zenlelixRisorsa zenlelix = (zenlelixRisorsa)zenlelixObj;
			objLink = zenlelix.objLink;
            Codice = zenlelix.Codice;
			Descrizione = zenlelix.Descrizione;
			Quantita = zenlelix.Quantita;
		}
		//------------------------------------------------------------------------------------------
        public override string objectName() { return "Risorsa"; }
        //------------------------------------------------------------------------------------------
		public override string objectListName() { return "Risorsa"; }
		//------------------------------------------------------------------------------------------
        public override int zenlelixType() { return (int)enum_OT_TYPE.OTRisorsa; } //tipo di zenlelixObject
		//------------------------------------------------------------------------------------------
        public override int getIcon(int mode) { return (int)enum_OT_ICONS.Parameters; }
        //------------------------------------------------------------------------------------------
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Only insert mode rejects an empty Codice.
            if (mode == checkMode.insert && Codice.Equals("")) return zenlelixCheck.getFalse("Codice non assegnato");
            return zenlelixCheck.getTrue();
        }
        //------------------------------------------------------------------------------------------
		public class objStringConverter : StringConverter
		{
            /// <summary>
            /// Returning true for both members makes the property grid show a drop-down that
            /// accepts only the listed values.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Other property names get null, so they have no standard values.
				if (context.PropertyDescriptor.Name.Equals("Categoria"))
					return new StandardValuesCollection(_ListofCategorie);
				return null;
			}
		}
		//------------------------------------------------------------------------------------------
	}
}
