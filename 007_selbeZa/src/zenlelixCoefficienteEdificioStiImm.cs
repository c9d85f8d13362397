/*
 * Holds building adjustment coefficients of type 3053, each with a description, a kind from Stato,
 * Tipologia or Dotazioni, and a value in ]0;2]. checkCoeff seeds a default set through
 * checkCoefficienteEdificio, which adds a record only when none with the same description and kind
 * exists, so existing values are not overwritten. getCoeffLabel goes the other way, turning a kind
 * and a numeric value into the matching description. The Tipo property keeps stored kinds inside
 * _ListofTipoCoefficiente: the getter substitutes the first entry for an unknown value, and the
 * setter ignores one.
 */
using System;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class zenlelixCoefficienteEdificioStiImm : zenlelixObject
    {
        #region object
        /// <summary>
        /// Looks up type-3053 records by Tipo and by Valore, passed as value.ToString(), which
        /// follows the current culture. Returns the Descrizione of the first match, or "(non
        /// assegnato)" when the result is null or empty.
        /// </summary>
        public static string getCoeffLabel(zenlelixComponent component, string tipo, double value)
        {
            zenlelixObject[] o = component.getObjects(3053, "Tipo", tipo, "Valore", value.ToString(), false);
            if (o != null && o.Length > 0) return o[0].getVarS("Descrizione");
            else return "(non assegnato)";
        }

        /// <summary>
        /// Eleven defaults: four Stato, four Tipologia and three Dotazioni, with the normale,
        /// civile and normali entries at exactly 1. Entries that already exist keep their stored
        /// value.
        /// </summary>
        public static void checkCoeff(zenlelixComponent component)
        {
            checkCoefficienteEdificio(component, "ottimo", "Stato", 1.02);
            checkCoefficienteEdificio(component, "normale", "Stato", 1);
            checkCoefficienteEdificio(component, "mediocre", "Stato", 0.95);
            checkCoefficienteEdificio(component, "degradato", "Stato", 0.90);
            checkCoefficienteEdificio(component, "lusso", "Tipologia", 1.02);
            checkCoefficienteEdificio(component, "signorile", "Tipologia", 1.01);
            checkCoefficienteEdificio(component, "civile", "Tipologia", 1);
            checkCoefficienteEdificio(component, "economico", "Tipologia", 0.98);
            checkCoefficienteEdificio(component, "elevate", "Dotazioni", 1.01);
            checkCoefficienteEdificio(component, "normali", "Dotazioni", 1);
            checkCoefficienteEdificio(component, "carenti", "Dotazioni", 0.99);
        }

        public static void checkCoefficienteEdificio(zenlelixComponent component, string Descrizione, string Tipo, double value)
        {
            // Matches on both Descrizione and Tipo. The cast throws if the returned object is of
            // another class.
            zenlelixCoefficienteEdificioStiImm c = (zenlelixCoefficienteEdificioStiImm)component.getObject(3053, "Descrizione", Descrizione, "Tipo", Tipo);

            if (object.Equals(c, null))
            {//non esiste nel portafoglio quindi lo aggiungo
                c = new zenlelixCoefficienteEdificioStiImm(component);
                // The row is created and defaults are applied before the three fields are set, so
                // those assignments are the last writes before addNewObject.
                c.createDataRow();
                c.setDefault();
                c.Descrizione = Descrizione;
                c.Tipo = Tipo;
                // Every seeded value lies inside ]0;2], so the Valore setter stores it rather than
                // calling showRange.
                c.Valore = value;
                component.addNewObject(c);
            }
        }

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
                if (context.PropertyDescriptor.Name == "Tipo") return new StandardValuesCollection(_ListofTipoCoefficiente);
                else return null;
            }
        }

        /// <summary>
        /// Order matters: the Tipo getter falls back to index 0, which is Stato.
        /// </summary>
        private static string[] _ListofTipoCoefficiente = new string[] { "Stato", "Tipologia", "Dotazioni" };

        #endregion

        #region constructors
        public zenlelixCoefficienteEdificioStiImm(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCoefficienteEdificioStiImm(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// The bInit argument is not read; this overload behaves like the index one.
        /// </summary>
        public zenlelixCoefficienteEdificioStiImm(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        #endregion

        #region override
        public override string objectName() { return "CoefficienteEdificioStiImm"; }
        public override int zenlelixType() { return 3053; }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The insert check counts existing records by Descrizione alone, across all three
            // kinds, so a second record with the same description is refused whatever its Tipo.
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
        RefKey(1, "Stato;Tipologia;Dotazioni")]
        public string Tipo
        {
            get
            {
                string type = getVarS("Tipo");

                // The comparison is ordinal and case-sensitive. A stored value that matches no
                // entry, for example an empty string or "stato" in lower case, reads back as
                // "Stato".
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == type) return type;

                return _ListofTipoCoefficiente[0];

            }
            set
            {
                // A value that is not in the list is dropped silently, and the previously stored
                // kind remains.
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
                // 0 excluded and 2 included. When the check fails, for example for 0 or 2.5,
                // nothing is stored, showRange is called and Valore keeps its old value.
                if (checkRange("Valore", value)) setVar("Valore", value);
                else showRange("Valore");
            }
        }
        #endregion
    }
}
