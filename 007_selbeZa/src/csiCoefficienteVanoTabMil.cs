/*
 * Models one coefficient entry under type code 3008, where Tipo picks one of five kinds, Valore is
 * a bounded number and Criterio is text for automatic selection. getCheck enforces a non-empty
 * Descrizione that is unique among records of this type when inserting. copyFrom duplicates
 * another entry of the same class after the base copy, including its Descrizione. A copy inserted
 * while its source still exists therefore fails that uniqueness test until Descrizione is changed.
 * The nested converter limits Tipo to the listed kinds in a property grid.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCoefficienteVanoTabMil : csiObject
    {
        #region Attributi

        /// <summary>
        /// Entry 0, Luminosità, is the Tipo fallback; the RefKey literal on Tipo carries the same
        /// five names in the same order.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente = new string[] { "Luminosità", "Prospetto", "Orientamento", "Altezza", "Utilizzazione" };

        #endregion

        #region Costruttori

        public csiCoefficienteVanoTabMil(csiComponent component) : base(component) { }

        public csiCoefficienteVanoTabMil(csiComponent component, int index) : base(component, index) { }

        public csiCoefficienteVanoTabMil(csiComponent component, int index, bool bInit) : base(component, index) { }

        #endregion

        #region Interfaccia

        public override string objectName()
        {
            return "CoefficienteVanoTabMil";
        }

        public override int csiType()
        {
            return 3008;
        }

        /// <summary>
        /// Duplicate Descrizione values are rejected only in insert mode; an empty Descrizione is
        /// rejected in every mode.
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

        public override string getFilterImportData(int mode)
        {
            // Unlike the other two coefficient tables, this filter label names a fourth column,
            // Criterio.
            return "Tabella coefficienti (Tipo;Descrizione;Valore;Criterio)|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// The cast throws InvalidCastException when csiObj is not a csiCoefficienteVanoTabMil.
        /// Values go through the public setters, so Valore passes checkRange again, and a source
        /// value outside ]0;2] would cause showRange instead of being copied.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCoefficienteVanoTabMil c = (csiCoefficienteVanoTabMil)csiObj;
            this.Tipo = c.Tipo;
            this.Descrizione = c.Descrizione;
            this.Valore = c.Valore;
            this.Criterio = c.Criterio;
        }

        #endregion

        #region Proprietà

        [Description("Tipo di coefficiente"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(1, "Luminosità;Prospetto;Orientamento;Altezza;Utilizzazione")]
        public string Tipo
        {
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
            // A rejected value is not stored; showRange is called and the previous Valore remains.
            set { if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore"); }
        }

        [Description("Criterio per la selezione automatica"), Category("A) Generale")]
        public string Criterio
        {
            // Empty string is the fallback passed to getCheckString when nothing usable is stored.
            get { return getCheckString("Criterio", ""); }
            set { setVar("Criterio", value); }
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
            /// Supplies the five Tipo names only when the grid asks about Tipo; for other
            /// properties it returns null.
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
