/*
 * Keeps limit values for a discharge (a pH range and maximum suspended solids, BOD5 and COD5) as
 * named variables stored through the base object's getVar/setVar, with attributes that label and
 * group them for a property grid. init fills in defaults for limits that are still blank.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace selbeZa
{
	public class zenlelixDepNormativa:zenlelixObject
	{
        /// <summary>
        /// The single-argument form passes index 0 to the base.
        /// </summary>
        public zenlelixDepNormativa( zenlelixComponent _component):base( _component, 0)
		{
		}
        public zenlelixDepNormativa(zenlelixComponent _component, int _index) : base(_component, _index)
		{
		}
        public override string objectName()
        {
            return "DepNormativa";
        }

        /// <summary>
        /// The "A)" and "B)" prefixes set the order of these categories when a property grid sorts
        /// them alphabetically.
        /// </summary>
        public const string catConcentrazioni = "A) Concentrazioni limite D.L.vo 11 maggio 1999, n. 152";
        public const string catMinimiRendimenti = "B) Minimi rendimenti";

        public override int zenlelixType()
        {
            return 823;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override void setDefault()
        {
            base.setDefault();

        }
        public override void init()
        {
            base.init();
            // Only an empty string or a zero counts as unset, so a limit set to 0 on purpose is
            // reset to its default by init. Likewise RangepH "" becomes "5.5-9.5", while a stored
            // "6-9" is kept unchanged.
            if ( RangepH.Equals("")) RangepH = "5.5-9.5";
            if (SSTmax == 0) SSTmax = 80;
            if (BOD5max == 0) BOD5max = 40;
            if (COD5max == 0) COD5max = 160;
        }

        [DisplayName("Intervallo del pH"), Description("Valore limite del pH"), CategoryAttribute(catConcentrazioni)]

        public string RangepH
        {
            get { return getVarS("RangepH"); }
            set { setVar("RangepH", value); }
        }
        [DisplayName("Valore limite solidi sospesi totali"), Description("Valore limite SST"), CategoryAttribute(catConcentrazioni)]

        public double SSTmax
        {
            get { return getVarD("SSTmax"); }
            set { setVar("SSTmax", value); }
        }
        [DisplayName("Valore limite BOD5"), Description("Valore limite BOD5"), CategoryAttribute(catConcentrazioni)]

        public double BOD5max
        {
            get { return getVarD("BOD5max"); }
            set { setVar("BOD5max", value); }
        }
        [DisplayName("Valore limite COD5"), Description("Valore limite COD5"), CategoryAttribute(catConcentrazioni)]

        public double COD5max
        {
            get { return getVarD("COD5max"); }
            set { setVar("COD5max", value); }
        }

    }
}
