/*
 * Holds one coefficient record, stored under type code 3007, whose Tipo is one of three fixed
 * kinds, together with a Descrizione and a bounded Valore. Validation requires a non-empty
 * Descrizione and, at insertion only, one that no other record of the same type uses. The nested
 * converter limits Tipo in a property grid to _ListofTipoCoefficiente, and import is enabled from
 * delimited text files whose expected columns are named in the filter label.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCoefficienteUnitaTabMil : csiObject
    {
        #region Attributi

        /// <summary>
        /// Order matters because entry 0 is the Tipo fallback. The RefKey attribute on Tipo lists
        /// the same three names as one semicolon-separated literal.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente = new string[] { "Funzionalità", "Piano", "Destinazione" };

        #endregion

        #region Costruttori

        public csiCoefficienteUnitaTabMil(csiComponent component) : base(component){}

        public csiCoefficienteUnitaTabMil(csiComponent component, int index) : base(component, index){}

        public csiCoefficienteUnitaTabMil(csiComponent component, int index, bool bInit) : base(component, index){}

        #endregion

        #region Interfaccia

        public override string objectName()
        {
            return "CoefficienteUnitaTabMil";
        }

        public override int csiType()
        {
            return 3007;
        }

        /// <summary>
        /// The duplicate lookup runs first and only when inserting. On insert, an empty Descrizione
        /// can therefore fail as "già utilizzata" if another record is also empty, before the
        /// emptiness message is reached.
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
            return 1038;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Tabella coefficienti (Tipo;Descrizione;Valore)|*.csv;*.dat;*.txt";
        }

        #endregion

        #region Proprietà

        [Description("Tipo di coefficiente"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(1, "Funzionalità;Piano;Destinazione")]
        public string Tipo
        {
            // When Tipo has no acceptable stored value, the fallback is "Funzionalità", entry 0 of
            // the list.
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
            // Only values that checkRange accepts against the ]0;2] range attribute are stored;
            // otherwise showRange runs and the stored value is unchanged.
            set { if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore"); }
        }
        #endregion

        #region Classi Ausiliarie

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
            /// <summary>
            /// Returns the three Tipo names for the Tipo property and null for any other name, so
            /// Tipo is the only property that gets a list.
            /// </summary>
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
