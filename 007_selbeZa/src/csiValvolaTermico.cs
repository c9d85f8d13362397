/*
 * Represents a valve in the thermal plant that stores two loss coefficients, csiLoc and Kv, as
 * object variables for the calculation. Apart from naming, type code and these two values, its
 * behaviour is inherited from csiFlowController.
 */
using System;
namespace selbeZa
{
    public class csiValvolaTermico : csiFlowController
    {
        public csiValvolaTermico(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// Passes false to the base constructor and calls init afterwards.
        /// </summary>
        public csiValvolaTermico(csiComponent component, int index)
            : base(component, index, false)
        {
            init();
        }
        public csiValvolaTermico(csiComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, the name is taken from component.getNextName for this
            // object's type.
            Nome = component.getNextName(this.csiType(), "");
        }
        public override string objectName()
        {
            return ("ValvolaTermico");
        }
        public override string objectListName()
        {
            return ("ValvolaTermico");
        }
        public override int csiType()
        {
            return (196);
        }
        // ***** CALCOLO *****
        [System.ComponentModel.DisplayName("Coeff. perdita localizzata")]
        [System.ComponentModel.Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double csiLoc
        {
            get
            {
                return getVarD("csiLoc");
            }
            set
            {
                setVar("csiLoc", value);
            }
        }
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Coefficiente volumetrico valvole")]
        [System.ComponentModel.Description("Coefficiente volumetrico valvole sulla diramazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        public Double Kv
        {
            get
            {
                return getVarD("Kv");
            }
            set
            {
                setVar("Kv", value);
            }
        }

    }
}
