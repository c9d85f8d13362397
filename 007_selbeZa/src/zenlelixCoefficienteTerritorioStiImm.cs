/*
 * Holds territory adjustment coefficients of type 3054, each pairing a description with a kind
 * from Ambiente, Parcheggi, Verde or Servizi and a value in ]0;2]. checkCoeff seeds thirteen
 * defaults through checkCoefficienteTerritorio, which creates a record only when none with that
 * description and kind exists. getCoeffLabel maps a kind and a value back to its description. The
 * Tipo property coerces stored kinds into _ListofTipoCoefficiente on read and ignores unlisted
 * ones on write.
 */
using System;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class zenlelixCoefficienteTerritorioStiImm : zenlelixObject
    {
        #region object


        /// <summary>
        /// The first entry, Ambiente, is the fallback returned by the Tipo getter, so the order of
        /// this array matters.
        /// </summary>
        private static string[] _ListofTipoCoefficiente = new string[] 
        { "Ambiente","Parcheggi","Verde","Servizi" };

        #region static
        /// <summary>
        /// The same descriptions recur across kinds; "ottimo", for example, appears for Parcheggi,
        /// Verde and Servizi. They are told apart because the lookup below matches description and
        /// kind together.
        /// </summary>
        public static void checkCoeff(zenlelixComponent component)
        {
            checkCoefficienteTerritorio(component, "di pregio", "Ambiente", 1.02);
            checkCoefficienteTerritorio(component, "buono", "Ambiente", 1.01);
            checkCoefficienteTerritorio(component, "normale", "Ambiente", 1);
            checkCoefficienteTerritorio(component, "degradato", "Ambiente", 0.98);
            checkCoefficienteTerritorio(component, "ottimo", "Parcheggi", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Parcheggi", 1);
            checkCoefficienteTerritorio(component, "carente", "Parcheggi", 0.99);
            checkCoefficienteTerritorio(component, "ottimo", "Verde", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Verde", 1);
            checkCoefficienteTerritorio(component, "carente", "Verde", 0.99);
            checkCoefficienteTerritorio(component, "ottimo", "Servizi", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Servizi", 1);
            checkCoefficienteTerritorio(component, "carente", "Servizi", 0.99);
        }

        public static string getCoeffLabel(zenlelixComponent component, string tipo, double value)
        {
            // Valore is matched as value.ToString() in the current culture. The Descrizione of the
            // first matching record is returned, or "(non assegnato)" when the result is null or
            // empty.
            zenlelixObject[] o = component.getObjects(3054, "Tipo", tipo, "Valore", value.ToString(), false);
            if (o != null && o.Length > 0) return o[0].getVarS("Descrizione");
            else return "(non assegnato)";
        }

        public static void checkCoefficienteTerritorio(zenlelixComponent component, string Descrizione, string Tipo, double value)
        {
            // The lookup key is the pair Descrizione and Tipo, so "ottimo"/"Verde" and
            // "ottimo"/"Servizi" are separate records.
            zenlelixCoefficienteTerritorioStiImm c = (zenlelixCoefficienteTerritorioStiImm)component.getObject(3054, "Descrizione", Descrizione, "Tipo", Tipo);

            if (object.Equals(c, null))
            {//non esiste nel portafoglio quindi lo aggiungo
                c = new zenlelixCoefficienteTerritorioStiImm(component);
                // createDataRow and setDefault run before the fields are assigned, so the seeded
                // description, kind and value are written last. Only then is the object handed to
                // addNewObject.
                c.createDataRow();
                c.setDefault();
                c.Descrizione = Descrizione;
                c.Tipo = Tipo;
                c.Valore = value;
                component.addNewObject(c);
            }
        }
        #endregion

        #region converter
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
                // Only the Tipo property gets the fixed list; returning null means no standard
                // values for any other property.
                if (context.PropertyDescriptor.Name == "Tipo") return new StandardValuesCollection(_ListofTipoCoefficiente);
                else return null;
            }
        }
        #endregion

        #endregion

        #region constructors
        public zenlelixCoefficienteTerritorioStiImm(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCoefficienteTerritorioStiImm(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit is not read; this overload is equivalent to the index one.
        /// </summary>
        public zenlelixCoefficienteTerritorioStiImm(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        #endregion

        #region override
        public override string objectName() { return "CoefficienteTerritorioStiImm"; }
        public override int zenlelixType() { return 3054; }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // On insert, duplicates are counted by Descrizione alone, across all four kinds. An
            // empty description is refused in any mode unless the duplicate rule fires first.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", this.Descrizione) > 0) return zenlelixCheck.getFalse("Descrizione già utilizzata");
            else if (Descrizione.Equals("")) return zenlelixCheck.getFalse("Descrizione non assegnata");
            else return zenlelixCheck.getTrue();

        }
        public override bool canLoadExternalData(int mode) { return true; }
        public override int getIcon(int mode)
        {
            return 1038;
        }
        #endregion

        #region proprieties
        [DescriptionAttribute("Tipo di coefficiente"),
        CategoryAttribute("A) Generale"),
        TypeConverter(typeof(objStringConverter)),
        RefKey(1, "Ambiente;Parcheggi;Verde;Servizi")]
        public string Tipo
        {
            get
            {
                string type = getVarS("Tipo");

                // The comparison is case-sensitive, so a stored "verde" or "" reads back as
                // "Ambiente".
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == type) return type;

                return _ListofTipoCoefficiente[0];

            }
            set
            {
                // An unlisted value is ignored without error, and the stored kind stays unchanged.
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == value) setVar("Tipo", _ListofTipoCoefficiente[i - 1]);
            }
        }

        [DescriptionAttribute("Descrizione"),
        CategoryAttribute("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [DescriptionAttribute("Valore"),
        CategoryAttribute("A) Generale"),
        RangeAttribute("]0;2]")]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set
            {
                // checkRange is called with the property name, whose RangeAttribute is ]0;2], with
                // 0 excluded and 2 included. When the check fails, nothing is stored and showRange
                // is called instead.
                if (checkRange("Valore", value)) setVar("Valore", value);
                else showRange("Valore");
            }
        }
        #endregion
    }
}
