/*
 * Describes one characteristic record of type 3160. Its fields are a code, a description, an
 * evaluation criterion, a disabled flag, a type and a formula, each read and written by name
 * through the base class accessors getVarS, getVarB, getCheckString and setVar. getCheck validates
 * the code before saving, and copyFrom duplicates another record's fields. The nested converter
 * limits the Tipo property to the entries of StiImm._ListofMCATipoCar when it is edited through a
 * TypeDescriptor-based editor such as a property grid.
 */
using System;
using selbeZa;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCaratteristicaMCA : zenlelixObject
    {

        /// <summary>
        /// Exclusive standard values make the editor show a closed drop-down list, so the editor
        /// refuses values outside StiImm._ListofMCATipoCar; the Tipo setter itself does not refuse
        /// them.
        /// </summary>
        private class objStringConverter : StringConverter
        {

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is offered only when the property is Tipo on a component whose type
                // name is exactly zenlelixCaratteristicaMCA; in every other case null is returned
                // and no list is shown.
                if (context.PropertyDescriptor.ComponentType.Name == "zenlelixCaratteristicaMCA")
                {
                    if (context.PropertyDescriptor.Name == "Tipo") return new StandardValuesCollection(StiImm._ListofMCATipoCar);
                }

                return null;
            }
        }
        public static string[] _ListofDominio = new string[] { "Unità immobiliare", "Edificio", "Territorio" };

        #region constructors
        public zenlelixCaratteristicaMCA(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCaratteristicaMCA(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload calls init(). The bInit argument itself is not read, so passing false
        /// still initialises.
        /// </summary>
        public zenlelixCaratteristicaMCA(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }
        #endregion

        #region override
        public override string objectName() { return "CaratteristicaMCA"; }
        public override int zenlelixType() { return 3160; }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The uniqueness test runs only in insert mode, so an update never counts the record
            // against itself. A new record with Codice "A1" when an "A1" already exists fails with
            // "Codice già utilizzato". An empty code fails with "Codice non assegnato" unless the
            // duplicate rule has already caught it.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Codice", this.Codice) > 0) return zenlelixCheck.getFalse("Codice già utilizzato");
            else if (Codice.Equals("")) return zenlelixCheck.getFalse("Codice non assegnato");
            else return zenlelixCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return 1038;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException if the source is another zenlelixObject
            // subtype.
            zenlelixCaratteristicaMCA c = (zenlelixCaratteristicaMCA)zenlelixObj;

            // Within the same component the code is not copied, so the copy does not repeat a code
            // that getCheck would reject on insert.
            if (!c.component.Equals(this.component)) Codice = c.Codice;

            Descrizione = c.Descrizione;
            Criterio = c.Criterio;
            Disabilitato = c.Disabilitato;
            Tipo = c.Tipo;
            Formula = c.Formula;
        }

        #endregion

        #region proprieties
        [DescriptionAttribute("Codice"),
        CategoryAttribute("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [DescriptionAttribute("Descrizione"),
        CategoryAttribute("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        DescriptionAttribute("Criterio di valutazione del prezzo marginale"),
        CategoryAttribute("A) Generale")]
        public string Criterio
        {
            get { return getVarS("Criterio"); }
            set { setVar("Criterio", value); }
        }

        [DescriptionAttribute("Caratteristica disabilitata"),
        CategoryAttribute("A) Generale"),
        Extended(true),
        TypeConverter(typeof(edsBooleanConverter))]

        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        [DescriptionAttribute("Tipo di caratteristica"),
        CategoryAttribute("A) Generale"),
        TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Read through getCheckString, with the first entry of StiImm._ListofMCATipoCar as the
            // default value.
            get { return getCheckString("Tipo", StiImm._ListofMCATipoCar[0]); }
            set { setVar("Tipo", value); }

        }

        [DescriptionAttribute("Valore in funzione del tipo:\n\r-PREZZO\n\r-Valore costante"),
        CategoryAttribute("A) Generale")]
        public string Formula
        {
            get { return getVarS("Formula"); ; }
            set { setVar("Formula", value); }
        }
        #endregion
    }

}
