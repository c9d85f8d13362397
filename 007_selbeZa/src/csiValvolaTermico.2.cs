/*
 * Models a valve in the thermal circuit as a flow controller. It carries two hydraulic values, a
 * localized loss coefficient and the flow coefficient Kv, each read and written as a stored
 * variable.
 */
using System.ComponentModel;


namespace selbeZa
{
    public class csiValvolaTermico : csiFlowController
    {
        public csiValvolaTermico(csiComponent component) : base(component) { }
        /// <summary>
        /// The index constructor always passes false to the base and then runs init itself; the
        /// bInit overload forwards the flag and runs init only when it is true.
        /// </summary>
        public csiValvolaTermico(csiComponent component, int index) : base(component, index, false) { init(); }
        public csiValvolaTermico(csiComponent component, int index, bool bInit) : base(component,index,bInit) {if (bInit) init();}

        public override void init() { base.init();}

        public override void setDefault()
        {
            base.setDefault();
            // A fresh name from the component's sequence for this type is assigned after the base
            // defaults, so it replaces any name those defaults set.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName() { return "ValvolaTermico"; }
        public override string objectListName() { return "ValvolaTermico"; }
        public override int csiType() { return (int)csiNType.n_FittingValvola; }

        [DisplayName("Coeff. perdita localizzata"), Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g"), Category("D) Calcolo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double csiLoc
        {
            get { return getVarD("csiLoc"); }
            set { setVar("csiLoc", value); }
        }

        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Coefficiente volumetrico valvole"), Description("Coefficiente volumetrico valvole sulla diramazione"), Category("D) Calcolo")]
        public double Kv
        {
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }
    }
}
