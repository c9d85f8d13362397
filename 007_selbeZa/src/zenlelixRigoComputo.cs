/*
 * Models one measurement line of a computation item, type code 103, holding a description, a count
 * of similar parts and three dimensions. The quantity cannot be set: Qta recomputes it from those
 * four numbers through getQta every time it is read. The static add creates a line and attaches it
 * to a zenlelixVoceComputo by copying that item's link.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixRigoComputo : zenlelixObject
    {
        #region CONSTRUCTORS
        public zenlelixRigoComputo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixRigoComputo(zenlelixComponent component, int index) : base(component, index) {  }
        public zenlelixRigoComputo(zenlelixComponent component, int index, bool bInit) : base(component, index) { }
        #endregion
        #region PROPERTIES
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public String Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [DisplayName("Numero di parti simili")]
        [Description("Numero di parti simili")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double NPS { get { return getVarD("NPS"); } set { setVar("NPS", value); } }
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }
        [DisplayName("Altezza/Peso")]
        [Description("Altezza/Peso")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Alt { get { return getVarD("Alt"); } set { setVar("Alt", value); } }
        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qta { get { return setVarD("Qta", getQta()); } }
        #endregion
        #region ADDITIONAL
        public override string objectName()
        {
            return "RigoComputo";
        }
        public override string objectListName()
        {
            return "Righi Computo";
        }
        public override int zenlelixType() { return 103; }
        #endregion
        #region MODIFICATION
        /// <summary>
        /// Lines are never rejected by validation, in any mode.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }
        public override int getIcon(int mode)
        {
            return (int)Icons16.icons16.item;
        }
        public static zenlelixRigoComputo add(zenlelixComponent component, zenlelixVoceComputo voce, string Descrizione,
            double nps, double lung, double larg, double alt)
        {
            // Unlike the category and criterion add methods, this does no duplicate lookup, so
            // each call creates a new line.
            zenlelixRigoComputo o = new zenlelixRigoComputo(component);
            o.createDataRow();
            o.setDefault();
            // The line is tied to its item through the item's link value.
            o.Link = voce.getLink();
            o.Descrizione = Descrizione;
            o.NPS = nps;
            o.Lung = lung;
            o.Larg = larg;
            o.Alt = alt;
            component.addNewObject(o);
            return o;
        }
        #endregion
        #region UPDATE METHODS
        public double getQta()
        {
            // Only nonzero factors are multiplied in, so a zero dimension means not given rather
            // than zeroing the product; for example NPS 2, Lung 3.5, Larg 0, Alt 4 gives 2 × 3.5 ×
            // 4 = 28.
            double Q = 1;
            if (NPS != 0) Q *= NPS;
            if (Lung != 0) Q *= Lung;
            if (Larg != 0) Q *= Larg;
            if (Alt != 0) Q *= Alt;
            // With all four values at zero the product would stay at its starting 1, so it is
            // forced to 0.
            if (NPS == 0 && Lung == 0 && Larg == 0 && Alt == 0)
            {
                Q = 0;
            }
            // Rounded to two decimals, so 1.234 × 2 = 2.468 becomes 2.47.
            return Math.Round(Q, 2);
        }
        #endregion
    }
}
