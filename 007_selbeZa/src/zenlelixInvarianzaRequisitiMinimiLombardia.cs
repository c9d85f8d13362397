/*
 * Minimum-requirement check for a storage under the Lombardia rules. recalc stores the outflow Qu,
 * the emptying time to, and the specific and total minimum volumes returned by inv. Vmin_sp reads
 * the specific value back for display.
 */
using System.ComponentModel;
using System.Data.Common;

namespace selbeZa
{
    #region csiInvarianzaRequisitiMinimiLombardia
    public class csiInvarianzaRequisitiMinimiLombardia : csiProgettoInvarianzaLombardia
    {
        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "InvarianzaRequisitiMinimiLombardia";
        }

        public override int csiType()
        {
            return 608;
        }

        public override int getIcon(int mode)
        {
            return 1180;
        }

        public override bool recalc(string name)
        {
            // Qu is the sum of calcQu() and the infiltration Qinfil. It is stored before the test
            // below reads it.
            setVar("Qu", calcQu() + Qinfil);

            // Vol * 1000 / Qu / 3600: for example Vol = 360 and Qu = 10 give 360000 / 10 / 3600 =
            // 10. The division is skipped and to is set to 0 when Qu is not positive.
            if (Qu > 0)
                setVar("to", Vol * 1000.0 / Qu / 3600.0);
            else
                setVar("to", 0);

            // Both minimum volumes come from inv, so this object only copies them into its own
            // variables.
            setVar("Vmin_sp", inv.getVminSpecifico());
            setVar("Vmin", inv.getVmin());

            return true;
        }

        [SdMAttribute(uSdM.mc_ha, uSdM.mc_ha)]
        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifico")]
        [Category("A) Regolamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin_sp
        {
            get
            {
                return getVarD("Vmin_sp");
            }
        }
    }
    #endregion
}
