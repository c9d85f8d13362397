/*
 * Defines a role assignment: a person's name (Nominativo) picked from the registry, a role from a
 * fixed list, and the safety duties performed on site. The nested objStringConverter offers
 * _ListofTipo as a closed choice for Ruolo. The Ruolo getter passes the list's first entry to
 * getCheckString. Nominativo serves as the display name and key property, and insert checks
 * require all three fields.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRuolo : csiObject
    {
        /// DOCS_BEGIN csiRuolo
        public csiRuolo(csiComponent component) : base(component, 0)
        {
        }
        public csiRuolo(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiRuolo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Eight fixed role names. The converter returns this array and the getter uses its first
        /// entry as the default, so reordering it changes the default role.
        /// </summary>
        public static string[] _ListofTipo =
        {
            "Direttore Tecnico di cantiere",
            "Capo cantiere",
            "Medico competente",
            "Responsabile servizio di prevenzione e protezione (RSPP)",
            "Rappresentante dei Lavoratori per la Sicurezza aziendale(RLS)",
            "Rappresentante dei Lavoratori per la Sicurezza Territoriale (RLST)",
            "Prevenzione incendi, lotta antincendio, evacuazione, salvataggio",
        "Primo soccorso"
        };

        /// <summary>
        /// Empty and without a base call, so setDefault copies no fields from the component's
        /// object of this type.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            
        }
        /// DOCS_END csiRuolo
        /// DOCS_BEGIN csiRuolo Obbligatorie
        public override string objectName()
        {
            return "Ruolo";
        }
        public override string objectListName()
        {
            return "Ruoli";
        }
        public override int csiType()
        {
            return (int)csiAstraDb.enumDataModel.DM_RUOLO;
        }
        public override int getIcon(int mode)
        {
            return 1113;
        }
        public override string getName()
        {
            return Nominativo;
        }
        public override string getPropKeyName()
        {
            return "Nominativo";
        }
        /// <summary>
        /// Checked only on insert, in the order Nominativo, Ruolo, Mansione; the first empty field
        /// is the one reported.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && Nominativo.Equals(""))
                return csiCheck.getFalse("Nominativo non assegnato");
            if ((mode == checkMode.insert) && Ruolo.Equals(""))
                return csiCheck.getFalse("Ruolo non assegnato");
            if ((mode == checkMode.insert) && Mansione.Equals(""))
                return csiCheck.getFalse("Mansione non assegnata");

            return csiCheck.getTrue();
        }
        /// DOCS_END csiRuolo Obbligatorie
        /// DOCS_BEGIN csiRuolo Opzionali
        public override string find(object sender, string varname, string value)
        {
            // Only Nominativo opens a picker, over the registry. A chosen entry returns its
            // Nominativo, and a cancelled choice returns an empty string, clearing the field.
            if (varname.Equals("Nominativo"))
            {
                csiAnagrafica A = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this,
                    "Seleziona da lista", (int)csiAstraDb.enumDataModel.DM_ANAGRAFICA, "", true);
                if (A != null)
                    return A.Nominativo;
                return "";
            }
                
            return value;
        }
        /// <summary>
        /// Creates, defaults and registers a role with only Nominativo filled; Ruolo and Mansione
        /// are left as setDefault leaves them.
        /// </summary>
        public static csiRuolo add(csiComponent component, string Nominativo)
        {
            csiRuolo r = new csiRuolo(component, 0);
            r.createDataRow();
            r.setDefault();
            r.Nominativo = Nominativo;
            component.addNewObject(r);
            return r;
        }

        /// DOCS_END csiRuolo Opzionali
        /// DOCS_BEGIN csiRuolo Proprietà
        [Description("Ruolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Ruolo
        {
            get
            {
                // A null or empty list returns an empty string without reading the stored value.
                if (_ListofTipo != null && _ListofTipo.Length > 0)
                    return getCheckString("Ruolo", _ListofTipo[0]);
                else
                    return "";
            }
            set { setVar("Ruolo", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Nominativo")]
        [Category("A) Generale")]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Mansioni specifiche svolte in cantiere ai fini della sicurezza")]
        [Category("A) Generale")]
        public string Mansione
        {
            get { return getVarS("Mansione"); }
            set { setVar("Mansione", value); }
        }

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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches by prefix, so any property whose name starts with 'Ruolo' gets the role
                // list; others get null.
                if (context.PropertyDescriptor.Name.StartsWith("Ruolo"))
                    return new StandardValuesCollection(csiRuolo._ListofTipo);

                return null;
            }
        }
        /// DOCS_END csiRuolo Proprietà
    }
}
