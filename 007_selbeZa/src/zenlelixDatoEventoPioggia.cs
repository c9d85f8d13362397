/*
 * Holds one rain-event record that belongs to a parent station record (type 5012): the station
 * name, a date, a time string and a rain intensity stored in mm/h. The static _ListofStazioni
 * array is shared by every instance. init fills it with the "Nome" values of all station objects,
 * the nested converter offers it as a closed drop-down for Stazione, and the Stazione getter falls
 * back to its first entry. add builds a complete record in a fixed order: it creates the data row,
 * applies the defaults, writes the caller's values and then registers the record with the
 * component.
 */
using System;
using System.ComponentModel;
using SelbeZa;

namespace selbeZa
{
    public class zenlelixDatoEventoPioggia : zenlelixObject
    {
        /// <summary>
        /// Does not call init, so the shared station list is not refreshed; add relies on this
        /// constructor.
        /// </summary>
        public zenlelixDatoEventoPioggia(zenlelixComponent component)
            : base(component, 0)
        {

        }

        public zenlelixDatoEventoPioggia(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public zenlelixDatoEventoPioggia(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing false skips the refresh of the static station list, which saves a scan of
            // every station when many records are built.
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Pre-fills the station from the currently selected station object. When nothing of
            // type 5012 is selected, Stazione keeps whatever base.setDefault left.
            zenlelixObject curr = component.getCurrentObject2(5012);
            if (!Equals(curr, null)) setVar("Stazione", curr.getVarS("Nome"));
        }

        public override void init()
        {
            base.init();
            // The list is static, so one init rebuilds the drop-down for every rain-event record
            // at once.
            _ListofStazioni = component.fillStringList(_ListofStazioni, 5012, "Nome", false);
        }

        public override string objectName()
        {
            return "DatoEventoPioggia";
        }

        public override int zenlelixType()
        {
            return 5041;
        }
        public override int getIcon(int mode)
        {
            return 85;
        }

        public override int zenlelixParent()
        {
            return 5012;
        }

        public override string[] zenlelixParentRelation()
        {
            // Pairs this record's "Stazione" field with the parent's "Nome" field, the same link
            // that the RefKey attribute on Stazione declares.
            return new string[] { "Stazione", "Nome" };
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // No validation is done here: the result is true for every check mode.
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// setDefault runs before the caller's values are written, so the explicit stazione
        /// replaces the "current station" default instead of being overwritten by it.
        /// </summary>
        public static zenlelixDatoEventoPioggia add(zenlelixComponent component, string stazione, DateTime data, string orario, double i)
        {
            zenlelixDatoEventoPioggia obj = new zenlelixDatoEventoPioggia(component);
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("Stazione", stazione);
            obj.Data = data;
            obj.Orario = orario;
            obj.i = i;
            component.addNewObject(obj);
            return obj;
        }

        [Description("Stazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Stazione.Nome")]
        public string Stazione { get { return getCheckString("Stazione", _ListofStazioni[0]); } }

        [Description("Data")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        
        [Description("Orario")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public string Orario
        {
            get { return getVarS("Orario"); }
            set { setVar("Orario", value); }
        }

        [Description("intensità di pioggia")]
        [Category("A) Generale")]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        public double i
        {
            get { return getVarD("i"); }
            set { setVar("i", value); }
        }

        public static string[] _ListofStazioni;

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
            public override TypeConverter.StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                // Only the Stazione property gets the station list; because the values are
                // exclusive, the grid does not accept free text.
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new StandardValuesCollection(_ListofStazioni);
                else return null;
            }
        }
    }
}
