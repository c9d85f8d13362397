/*
 * Defines a resource record with code, category, description, quantity, location, date and year.
 * Category choices come from the static _ListofCategorie, which every init reloads from the
 * descriptions in the resource-type admin table. The nested objStringConverter offers that list as
 * a closed drop-down for Categoria. Because the list is static, all resources share whatever the
 * latest init loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRisorsa : csiObject
    {
        /// DOCS_BEGIN csiRisorsa
        public csiRisorsa(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Only this overload calls init and so loads the category list; the single-argument
        /// constructor does not.
        /// </summary>
        public csiRisorsa(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault(); 

            copyFrom(component.getObject(csiType()));
        }
        public static string[] _ListofCategorie;
        public override void init()
        {
            base.init();

            _ListofCategorie = component.fillStringList(_ListofCategorie, 
                (int)csiAstraDb.enumDataModel.DM_ADMIN_TIPO_RISORSA, "Descrizione");
        }

        /// <summary>
        /// Does not call the base copy and copies only objLink, Codice, Descrizione and Quantita.
        /// Data, Categoria, Ubicazione and Anno keep their current values, so setDefault inherits
        /// just these four.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiRisorsa risorsa = (csiRisorsa)csiObj;
            objLink = risorsa.objLink;
            Codice = risorsa.Codice;
            Descrizione = risorsa.Descrizione;
            Quantita = risorsa.Quantita;
        }
        /// DOCS_END csiRisorsa
        /// DOCS_BEGIN csiRisorsa Obbligatorie
        public override string objectName()
        {
            return "Risorsa";
        }
        public override string objectListName()
        {
            return "Risorsa";
        }
        public override int csiType()
        {
            return (int)csiAstraDb.enumDataModel.DM_RISORSA;
        }
        public override int getIcon(int mode)
        {
            return 390;
        }
        /// <summary>
        /// Only insert mode requires a Codice; other modes always pass.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");

            return csiCheck.getTrue();
        }
        /// DOCS_END csiRisorsa Obbligatorie
        /// DOCS_BEGIN csiRisorsa Opzionali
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
            /// Values are supplied only for the Categoria property; every other property gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);

                return null;
            }
        }
        /// DOCS_END csiRisorsa Opzionali
        /// DOCS_BEGIN csiRisorsa Proprietà
        [Description("Oggetto proprietario del riferimento")]
        [Position(0, 0, 0), Browsable(false)]
        public string objLink
        {
            get { return getVarS("objLink"); }
            set { setVar("objLink", value); }
        }
        [Description("Data")]
        [Category("A) Generale"), Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [Description("Codice")]
        [Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            // The first loaded category is the default handed to getCheckString; before any init
            // has loaded the list, '(non assegnato)' is passed instead.
            get {
                if (!object.Equals(_ListofCategorie, null))
                    return getCheckString("Categoria", _ListofCategorie[0]);
                else
                    return getCheckString("Categoria", "(non assegnato)");
            }
            set { setVar("Categoria", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        public double Quantita
        {
            get { return getVarD("Quantita"); }
            set { setVar("Quantita", value); }
        }
        [Description("Ubicazione")]
        [Category("A) Generale")]
        public string Ubicazione
        {
            get { return getVarS("Ubicazione"); }
            set { setVar("Ubicazione", value); }
        }
        [Description("Anno")]
        [Category("A) Generale")]
        public int Anno
        {
            // An empty or zero year is replaced by 2000 and stored before reading, so this getter
            // writes to the record. For example, a stored '0' reads as 2000 and stays 2000.
            get {
                string s = getVarS("Anno");
                if (s.Equals("") || s.Equals("0")) setVar("Anno", 2000);
                return getVarI("Anno");
            }
            set { setVar("Anno", value); }
        }
        /// DOCS_END csiRisorsa Proprietà
        /// DOCS_BEGIN csiRisorsa Aggiuntive
        /// DOCS_END csiRisorsa Aggiuntive
    }

}
