/*
 * Defines a single coefficient record stored through the csiObject variable store under type code
 * 3078. Each record has a Tipo limited to the single entry of _ListofTipoCoefficiente, a
 * Descrizione that must be non-empty and unique among records of this type at insertion, a Valore
 * held to a declared range, and a free Criterio text. The nested converter gives a property grid
 * the Tipo choices, and the import methods allow rows to be loaded from delimited text files.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCoefficienteAreaEsternaTabMil : csiObject
    {
        #region Attributi

        /// <summary>
        /// The Tipo getter uses this as its default and the converter offers it as the only choice;
        /// the RefKey attribute on Tipo holds the same text as a separate literal.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente = new string[] { "Utilizzazione" };

        #endregion

        #region Costruttori

        public csiCoefficienteAreaEsternaTabMil(csiComponent component) : base(component) { }

        public csiCoefficienteAreaEsternaTabMil(csiComponent component, int index) : base(component, index) { }

        public csiCoefficienteAreaEsternaTabMil(csiComponent component, int index, bool bInit) : base(component, index) { }

        #endregion

        #region Interfaccia

        public override string objectName()
        {
            return "CoefficienteAreaEsternaTabMil";
        }

        public override int csiType()
        {
            return 3078;
        }

        /// <summary>
        /// The uniqueness test runs only in insert mode, counting stored records of this type whose
        /// Descrizione matches, and any match fails. The empty test runs in every mode. The message
        /// of the first failing test is returned.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
                if (component.getDataCount(csiType(), "Descrizione", this.Descrizione) > 0)
                    return csiCheck.getFalse("Descrizione già utilizzata");
            if (this.Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        /// <summary>
        /// The text uses the standard file dialog filter form, a label and extension patterns
        /// separated by a pipe.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return "Tabella coefficienti (Tipo;Descrizione;Valore)|*.csv;*.dat;*.txt";
        }

        #endregion

        #region Proprietà

        [Description("Tipo di coefficiente"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(1, "Utilizzazione")]
        public string Tipo
        {
            // getCheckString receives the first list entry as its fallback value.
            get { return getCheckString("Tipo", _ListofTipoCoefficiente[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Valore"), Category("A) Generale"), Range("]0;2]"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Valore
        {
            get { return getVarD("Valore"); }
            // A value that checkRange refuses is not written; showRange is called and the stored
            // value stays as it was.
            set { if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore"); }
        }

        [Description("Criterio per la selezione automatica"), Category("A) Generale")]
        public string Criterio
        {
            get { return getCheckString("Criterio", ""); }
            set { setVar("Criterio", value); }
        }

        #endregion

        #region Classi Ausiliarie

        /// <summary>
        /// Gives the grid a closed drop-down: the exclusive flag allows only listed values, and
        /// GetStandardValues answers only for Tipo, returning null for any other property.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente);
                return null;
            }
        }

        #endregion
    }
}
