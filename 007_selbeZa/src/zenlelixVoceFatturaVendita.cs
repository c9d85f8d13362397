/*
 * Represents a sales invoice line tied to its parent FatturaVendita: the line's Fattura field
 * equals the parent's Numero. Quantity, unit price, IVA code and the cassa flag are stored inputs.
 * Imponibile, Cassa, IVA and Importo are computed in their getters and written back with setVarD,
 * so reading them refreshes the stored values. Percentages come from the parent invoice's
 * PercCassa and from the CodiceImposta whose Nome matches codIVA. A static list of IVA code names,
 * refilled by init, feeds both the codIVA fallback and the converter's dropdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixVoceFatturaVendita : zenlelixObject
    {
        /// <summary>
        /// Shared by all instances. It is null until some instance runs init.
        /// </summary>
        public static string[] _ListofCodiciIVA;

        /// <summary>
        /// Does not call init. add uses this constructor, so adding a line does not refresh the IVA
        /// code list.
        /// </summary>
        public zenlelixVoceFatturaVendita(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixVoceFatturaVendita(zenlelixComponent component, int index) : base(component,index)
        {
            init();
        }
        public zenlelixVoceFatturaVendita(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies from the component's object of this type first, so the Fattura assignment
            // below takes precedence over the copied value.
            copyFrom(component.getObject(zenlelixType()));

            // Links the new line to the component's current FatturaVendita by copying that
            // invoice's Numero.
            Fattura = component.getCurrentObject2(zenlelixType_FatturaVendita).getVarS("Numero");
            
            // With the "studio" extension, new lines have cassa switched on. Otherwise IsCassa
            // keeps whatever copyFrom left.
            if (getExt().Equals("studio"))
            {
                IsCassa = true;
            }
        }
        public override void init()
        {
            // Passes the current array in and replaces the shared list with the result, using the
            // Nome of every CodiceImposta.
            _ListofCodiciIVA = component.fillStringList(_ListofCodiciIVA, zenlelixType_CodiceImposta, "Nome", false);

        }
        public override string objectName()
        {
            return "VoceFatturaVendita";
        }
        public override int zenlelixType()
        {
            return zenlelixType_VoceFatturaVendita;
        }

        public override int getIcon(int mode)
        {
            return iconID_VoceFatturaVendita;
        }
        public override bool isCalcObj()
        {
            return true;
        }

        public override int zenlelixParent()
        {
            return zenlelixType_FatturaVendita;
        }
        public override string[] zenlelixParentRelation()
        {
            // Pairs this line's Fattura field with the parent's Numero field.
            return new string[] { "Fattura", "Numero" };
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws for another object type. Nothing beyond the base fields is copied.
            zenlelixVoceFatturaVendita obj = (zenlelixVoceFatturaVendita)zenlelixObj;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            // Only Codice opens the price list selector, and only when cmpPrezzi exists; it is
            // filtered to Categoria='Studio'. A pick fills description, unit and unit price and
            // returns the article code as the new Codice. Cancelling keeps the old value.
            if (varname.Equals("Codice") && component.cmpPrezzi != null)
            {
                zenlelixVoceElencoPrezzi prezzi = (zenlelixVoceElencoPrezzi)zenlelixActionCommand.SelectByListEditor(component.cmpPrezzi, this, "Seleziona da lista", 101, "Categoria='Studio'", true, component.cmpPrezzi);
                if (!Object.Equals(prezzi, null))
                {
                    Descrizione = prezzi.Descrizione;
                    UdM = prezzi.UnMisura;
                    PrezzoU = prezzi.Prezzo;
                    return prezzi.Articolo;
                }
            }
            return value;
        }
        public override string[] getHideProperties()
        {
            // Codice is always hidden. The "impresa" extension also hides Cassa and IsCassa.
            List<string> l = new List<string>(base.getHideProperties());
            l.Add("Codice");
            if (getExt().Equals("impresa"))
                l.AddRange(new string[] { "Cassa", "IsCassa" });
            return l.ToArray();
        }
        /// <summary>
        /// Builds and registers a line in one call: createDataRow, then setDefault, then the
        /// fields, which overrides the Fattura that setDefault took from the current invoice.
        /// </summary>
        public static zenlelixVoceFatturaVendita add(zenlelixComponent component, string fattura, string descrizione, double prezzoU, double qta, string codIVA)
        {
            zenlelixVoceFatturaVendita obj = new zenlelixVoceFatturaVendita(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Fattura = fattura;
            obj.Descrizione = descrizione;
            obj.PrezzoU = prezzoU;
            obj.Qta = qta;
            obj.codIVA = codIVA;
            // Reading these computed properties stores Imponibile, IVA and Importo in the row
            // before it is added.
            double imponibile = obj.Imponibile;
            double iva = obj.IVA;
            double importo = obj.Importo;
            component.addNewObject(obj);
            return obj;
        }
        class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("codIVA"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofCodiciIVA);
                }
                return null;
            }
        }

        [Description("Fattura")]
        [Category("A) Generale")]
        public string Fattura
        {
            get { return getVarS("Fattura"); }
            set { setVar("Fattura", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Codice dell'articolo")]
        [Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [DisplayName("Unità di misura")]
        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string UdM
        {
            // The store key is "Udm", not "UdM", so code reading the row directly must use that
            // spelling.
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }
        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }
        [DisplayName("Pezzo unitario")]
        [Description("Prezzo unitario")]
        [Category("A) Generale")]
        public double PrezzoU
        {
            get { return getVarD("PrezzoU"); }
            set { setVar("PrezzoU", value); }
        }
        [DisplayName("Imponibile")]
        [Description("Imponibile")]
        [Category("A) Generale")]
        public double Imponibile
        {
            // Read-only. Computes PrezzoU × Qta, stores it and returns it; for example 50 × 2 =
            // 100.
            get { return setVarD("Imponibile", PrezzoU * Qta); }
        }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Applicare la cassa")]
        [Description("Considera il contributo della cassa")]
        [Category("A) Generale")]
        public bool IsCassa
        {
            get { return getVarB("IsCassa"); }
            set { setVar("IsCassa", value); }
        }
        /// <summary>
        /// Returns 0 when cassa is off or no invoice has Numero equal to Fattura.
        /// </summary>
        double getPercCassa()
        {
            if(IsCassa)
            {
                zenlelixFatturaVendita fattura = getFattura();
                if(fattura != null)
                {
                    return fattura.PercCassa;
                }
            }
            return 0;
        }

        [DisplayName("Importo cassa")]
        [Description("Importo cassa")]
        [Category("A) Generale")]
        public double Cassa
        {
            // For example, Imponibile 100 with PercCassa 4 stores and returns 4.
            get { return setVarD("Cassa", Imponibile * getPercCassa() / 100);  }
        }

        [DisplayName("Codice IVA")]
        [Description("Codice iva")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string codIVA
        {
            get 
            {
                // When the list has entries, the first code is the fallback passed to
                // getCheckString. With no list, the stored value is ignored and "(non assegnato)"
                // is returned.
                if(_ListofCodiciIVA != null && _ListofCodiciIVA.Length > 0)
                {
                    return getCheckString("codIVA", _ListofCodiciIVA[0]); 
                }
                return "(non assegnato)";
            }
            set { setVar("codIVA", value); }
        }
        double getPercIVA()
        {
            // Finds the tax code by Nome and turns its percentage into a fraction, for example 22
            // into 0.22. Returns 0 when no code matches.
            zenlelixCodiceImposta cimp = (zenlelixCodiceImposta)component.getObject(zenlelixType_CodiceImposta, "Nome", codIVA);
            if (cimp != null) return cimp.Percentuale / 100;
            return 0;
        }
        [DisplayName("IVA")]
        [Description("IVA")]
        [Category("A) Generale")]
        public double IVA
        {
            get 
            {
                // Tax is applied to Imponibile plus cassa: 100 × (1 + 4/100) × 0.22 = 22.88.
                return setVarD("IVA", Imponibile * (1 + getPercCassa()/100) * getPercIVA() ) ;
            }
        }
        [DisplayName("Importo")]
        [Description("Importo")]
        [Category("A) Generale")]
        public double Importo
        {
            // Adds Imponibile and IVA only, for example 100 + 22.88 = 122.88. The cassa amount is
            // not included.
            get { return setVarD("Importo", Imponibile + IVA); }
        }
        zenlelixFatturaVendita getFattura()
        {
            // Looks up the parent by Numero equal to this line's Fattura. A missing parent yields
            // null.
            return (zenlelixFatturaVendita)component.getObject(zenlelixType_FatturaVendita, "Numero", Fattura);
        }
    }
}
