/*
 * Records a payment with date, type, beneficiary, description, amount and reference, as an object
 * whose csiType is 397. Tipo is restricted to the four values of _ListofTipo through the nested
 * objStringConverter, and the same value decides in find whether the beneficiary comes from the
 * csiAddetto list or from the csiFornitore list. getCheck refuses inserts without a beneficiary,
 * add creates and registers a dated entry, and setData accepts text input only when its second
 * field is an existing csiAddetto code.
 */
using System;
using System.ComponentModel;
using VecturaPaths;

namespace selbeZa
{
    public class csiRegistrazionePagamentoCantiere:csiObject
    {
        /// <summary>
        /// Builds the object at index 0 without init; the indexed constructor always runs init, the
        /// third only when bInit is true.
        /// </summary>
        public csiRegistrazionePagamentoCantiere(csiComponent component):base(component,0)
        {
        }

        public csiRegistrazionePagamentoCantiere(csiComponent component,int index):base(component,index)
        {
            init();
        }

        public csiRegistrazionePagamentoCantiere(csiComponent component, int index, bool bInit) : base(component,index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "RegistrazionePagamentoCantiere";
        }

        public override int csiType()
        {
            return 397;
        }

        public override int getIcon(int mode)
        {
            return 1319;
        }

        /// <summary>
        /// Only insert mode is checked: an empty Beneficiario refuses the insert, every other case
        /// passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Beneficiario.Equals(""))
                return csiCheck.getFalse("Beneficiario non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// The picker depends on Tipo, so Tipo should be set before Beneficiario is looked up.
        /// Unlike the sibling entries, a cancelled pick here keeps the current value instead of
        /// blanking it.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Beneficiario"))
            {
                // Labour payments pick from the type-363 list of csiAddetto; the three other
                // listed types pick from the type-398 list of csiFornitore; any other Tipo opens
                // no picker.
                if (Tipo.Equals("manodopera"))
                {
                    csiAddetto Obj = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                    if (!object.Equals(Obj, null))
                        return Obj.Codice;
                    else
                        return value;
                }
                else
                    if (Tipo.Equals("materiale") || Tipo.Equals("lavoro") || Tipo.Equals("attrezzatura"))
                {
                    csiFornitore Obj = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 398, "", true);
                    if (!object.Equals(Obj, null))
                    {
                        return Obj.Codice;
                    }
                    else
                        return value;
                }
                else
                    return value;
            }
            else
                return value;
        }

        /// <summary>
        /// Makes the property grid offer a closed dropdown: values outside the list cannot be typed
        /// in.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only properties whose name starts with Tipo get the list; any other property
                // gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name.StartsWith("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        /// <summary>
        /// Order matters: the first entry is what the Tipo getter passes to getCheckString, and the
        /// same four strings are the ones find compares against.
        /// </summary>
        public static string[] _ListofTipo = {"manodopera","lavoro","materiale","attrezzatura"};
        
        /// <summary>
        /// Creates the row, applies defaults, then sets the date and stores Codice as Beneficiario
        /// before registering the object with the component.
        /// </summary>
        public static csiRegistrazionePagamentoCantiere add(csiComponent component,DateTime data,string Codice,string tipo,string Beneficiario,string Descrizione,string Riferimento)
        {

            csiRegistrazionePagamentoCantiere s = new csiRegistrazionePagamentoCantiere(component, 0);
            s.createDataRow();
            s.setDefault();
            s.Data = data;
            s.Beneficiario = Codice;
            component.addNewObject(s);
            return s;
        }

        /// <summary>
        /// Looks the code up only among csiAddetto records, so supplier codes are never found here.
        /// </summary>
        public csiAddetto getBeneficiario(string Nome)
        {
            return (csiAddetto)component.getObject(363,"Codice",Nome);
        }

        /// <summary>
        /// Expects exactly three strings; only the date and the beneficiary code are used, and the
        /// third is not read.
        /// </summary>
        public override bool setData(string[] parameters)
        {
            if (parameters.Length == 3)
            {
                // Convert.ToDateTime throws on unparsable text; the date is written before the
                // beneficiary check, so a false result still leaves the new date in place.
                this.Data = Convert.ToDateTime(parameters[0]);

                csiAddetto p = getBeneficiario(parameters[1]);
                if (!object.Equals(p, null))
                { }
                else
                    return false;
                return true;
            }
            else
                return false;
        }
#region PROPERTIES
        [System.ComponentModel.Editor(typeof(csiDateTimeEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [System.ComponentModel.Description("Tipo di pagamento: manodopera,lavoro,materiale o attrezzatura")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Reads the stored value through getCheckString with manodopera, the first list entry,
            // as the second argument.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Beneficiario del pagamento: addetto o fornitore")]
        [System.ComponentModel.Category("A) Generale")]
        public string Beneficiario
        {
            get { return getVarS("Beneficiario"); }
            set { setVar("Beneficiario", value); }
        }
        [System.ComponentModel.Description("Descrizone")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.Description("Importo del pagamento (IVA e tasse comprese)")]
        [System.ComponentModel.Category("A) Generale")]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }
        [System.ComponentModel.Description("Documento di pagamento: fattura,busta paga,ricevuta")]
        [System.ComponentModel.Category("A) Generale")]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
#endregion
    }
}
