/*
 * Records a payment made for a site: a date, a type out of four fixed values, a beneficiary code,
 * a description, an amount and a document reference. The type limits the property-grid dropdown
 * through objStringConverter. It also decides in find whether the beneficiary picker lists addetti
 * or fornitori. Inserts require a beneficiary, and setData accepts a three-field import row whose
 * second field must match a type-363 code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace selbeZa
{
    public class zenlelixRegistrazionePagamentoCantiere : zenlelixObject
    {
        /// <summary>
        /// The four payment types offered by the Tipo dropdown. The first entry also serves as the
        /// fallback value passed to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new[] { "manodopera", "lavoro", "materiale", "attrezzatura" };
        /// <summary>
        /// Makes the property grid show a closed list: the values are exclusive, so only the
        /// entries of _ListofTipo can be picked.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context){return(true);}
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){return(true);}
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any property whose name starts with Tipo gets the payment types, and other
                // properties get no standard values.
                if (context.PropertyDescriptor.Name.StartsWith("Tipo"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                }
                return null;
            }
        }
        public zenlelixRegistrazionePagamentoCantiere(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixRegistrazionePagamentoCantiere(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixRegistrazionePagamentoCantiere(zenlelixComponent component, int index,  bool bInit) : base(component, index)
        {
	        if(bInit) {init(); }
        }

        // init
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName(){ return "RegistrazionePagamentoCantiere";}
        public override int zenlelixType(){ return 397;}
        public override int getIcon(int mode) { return 1319; }

        /// <summary>
        /// Only inserts are checked, and only for a beneficiary; Tipo and Importo are not
        /// validated.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (this.Beneficiario.Equals(""))
                {
                    return(zenlelixCheck.getFalse("Beneficiario non assegnato"));
                }
            }
            return (zenlelixCheck.getTrue());
        }

        /// <summary>
        /// The Beneficiario picker depends on Tipo: manodopera lists type-363 addetti, while
        /// materiale, lavoro and attrezzatura list type-398 fornitori. Unlike the other records, a
        /// cancelled picker returns value and keeps the current beneficiary, and any Tipo outside
        /// the four also keeps it.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("Beneficiario") == true)
            {
                if (Tipo.Equals("manodopera") == true)
                {
                    zenlelixAddetto f = (zenlelixAddetto)zenlelixActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 363, "", true);
                    if (!object.Equals(f, null))
                    {
                        return(f.Codice);
                    }
                    return(value);
                }
                else if (Tipo.Equals("materiale")==true || Tipo.Equals("lavoro") == true || Tipo.Equals("attrezzatura") == true) 
                    {
                        zenlelixFornitore f = (zenlelixFornitore)zenlelixActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 398, "", true);
                        if (!object.Equals(f, null))
                        {
                            return (f.Codice);
                        }
                        return (value);
                    }
            }
            return (value);
        }


        /// <summary>
        /// Writes Data, and Beneficiario from the Codice argument, between creating the row with
        /// setDefault and registering the object with the component.
        /// </summary>
        public static zenlelixRegistrazionePagamentoCantiere add(zenlelixComponent component, DateTime data,string Codice, string tipo,string Beneficiario, string Descrizione, string Riferimento)
        {
            zenlelixRegistrazionePagamentoCantiere p = new zenlelixRegistrazionePagamentoCantiere(component, 0);
            p.createDataRow();
            p.setDefault();
            p.Data = data;
            p.Beneficiario = Codice;
            component.addNewObject(p);
            return p;
        }
        /// <summary>
        /// Searches only type-363 objects by Codice, and the result is cast to zenlelixAddetto.
        /// </summary>
        public zenlelixAddetto getBeneficiario(string Nome)
        {
            return ((zenlelixAddetto)component.getObject(363,"Codice",Nome));
        }

        /// <summary>
        /// Accepts exactly three fields. Data is written first, and the row is then rejected when
        /// the second field matches no type-363 object.
        /// </summary>
        public override bool setData(String[] parameters)
        {
            if (parameters.Length == 3)
            {
                // Convert.ToDateTime uses the current culture and throws on text it cannot parse,
                // so a bad date raises an exception instead of returning false.
                this.Data = Convert.ToDateTime(parameters[0]);
                if (object.Equals(getBeneficiario(parameters[1]), null)) { return (false); }
                return (true);
            }
            return (false);
        }
        // RegistrazionePagamentoCantiere
        //----------------------------------
        [Editor(typeof(zenlelixDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Data"), Category("A) Generale")]public DateTime Data
        {
            get { return (getVarDateTime("Data")); }
            set { setVar("Data", value); }
        }
        [ Description("Tipo di pagamento: manodopera,lavoro,materiale o attrezzatura"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Reads Tipo through getCheckString with "manodopera" as the second argument; find and
            // the dropdown compare against these same strings.
            get { return (getCheckString("Tipo", _ListofTipo[0])); }
            set { setVar("Tipo", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [ Description("Beneficiario del pagamento: addetto o fornitore"), Category("A) Generale")]public string Beneficiario
        {
            get { return (getVarS("Beneficiario")); }
            set { setVar("Beneficiario", value); }
        }
        [ Description("Descrizone"), Category("A) Generale")]public string Descrizione
        {
            get { return (getVarS("Descrizione")); }
            set { setVar("Descrizione", value); }
        }
        [ Description("Importo del pagamento (IVA e tasse comprese)"), Category("A) Generale")]public double Importo
        {
            get { return (getVarD("Importo")); }
            set { setVar("Importo", value); }
        }
        [ Description("Documento di pagamento: fattura,busta paga,ricevuta"), Category("A) Generale")]public string Riferimento
        {
            get { return (getVarS("Riferimento")); }
            set { setVar("Riferimento", value); }
        }
    }
}
