/*
 * A gas valve that adds, on top of the base flow controller, only its naming, its type code, the
 * list-view columns and two editable coefficients kept in the object's variable store: csiLoc for
 * localized head loss and Kv for the valve's volumetric coefficient.
 */
using System.ComponentModel;


namespace selbeZa
{
    public class csiValvolaGAS : csiFlowController
    {
        public csiValvolaGAS(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// The base is built with its init flag off, and init() is then called here.
        /// </summary>
        public csiValvolaGAS(csiComponent component, int index)
            : base(component, index, false)
        {
            init();
        }

        /// <summary>
        /// The same flag is passed to the base and also decides whether init() runs here.
        /// </summary>
        public csiValvolaGAS(csiComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults are applied, the name is filled with the next free one for
            // this type.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ValvolaGas";
        }

        public override string objectListName()
        {
            return "ValvolaGas";
        }

        public override int csiType()
        {
            return 197;
        }

 
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                // Only the default list view shows name and type columns.
                ac.columns = "Nome;Tipologia";
            }
            return ac;
        }

        #region Properties Edit
        // proprietà visibili in edit
        [DisplayName("Coeff. perdita localizzata")]
        [Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double csiLoc
        {
            get { return getVarD("csiLoc"); }
            set { setVar("csiLoc", value); }
        }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Coefficiente volumetrico valvole")]
        [Description("Coefficiente volumetrico valvole sulla diramazione")]
        [Category("D) Calcolo")]
        public double Kv
        {
            // Kv is stored with the object and exposed for editing; no calculation on this class
            // reads it.
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }

        #endregion
    }
}
