/*
 * Holds one summary row: a period label with DARE, AVERE and SALDO amounts, all stored and read by
 * name with no computation between them.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixVoceRiepilogo : zenlelixObject
    {
        public zenlelixVoceRiepilogo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixVoceRiepilogo(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit is ignored, and none of the constructors call init.
        /// </summary>
        public zenlelixVoceRiepilogo(zenlelixComponent component, int index, bool bInit) : base(component, index) { }
        public override string objectName()
        {
            return "VoceRiepilogo";
        }
        public override string objectListName()
        {
            return "Riepilogo";
        }
        public override int zenlelixType()
        {
            return zenlelixType_VoceRiepilogo;
        }

        [Description("Periodo")]
        public string Periodo
        {
            get { return getVarS("Periodo"); }
            set { setVar("Periodo", value); }
        }
        /// <summary>
        /// Uses the library double converter for grid display; the Decimal attribute is given the
        /// value 2.
        /// </summary>
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DescriptionAttribute("DARE")]
        public double DARE
        {
            get { return getVarD("DARE"); }
            set { setVar("DARE", value); }
        }
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DescriptionAttribute("AVERE")]
        public double AVERE
        {
            get { return getVarD("AVERE"); }
            set { setVar("AVERE", value); }
        }
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DescriptionAttribute("SALDO")]
        public double SALDO
        {
            // Stored independently of DARE and AVERE, so whoever fills the row must set SALDO
            // explicitly.
            get { return getVarD("SALDO"); }
            set { setVar("SALDO", value); }
        }
        
    }
}
