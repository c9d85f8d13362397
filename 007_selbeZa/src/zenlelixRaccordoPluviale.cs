//Questa classe incapsula il comportamento di un raccordo per lo scorrimento delle acque meteoriche
namespace selbeZa
{
    /// <summary>
    /// Fitting that keeps the base behaviour for init and setDefault and only sets its own names,
    /// type code and icon.
    /// </summary>
    public class csiRaccordoPluviale:csiFlowFitting
    {
        //Constructor
        public csiRaccordoPluviale(csiComponent component)
            : base(component)
        {
        }
        public csiRaccordoPluviale(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiRaccordoPluviale(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        //Initialize
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        //Properties
        public override string objectName() { return "RaccordoPluviale"; }
        public override string objectListName() { return "RaccordoPluviale"; }
        public override int csiType() { return 592; }
        public override int getIcon(int mode) { return 1068; }
        /// <summary>
        /// Gives the gutter type code as the type of branch that connects to this fitting.
        /// </summary>
        public int getTipoDiramazione() { return csiCanalePluviale._CSI_TYPE; }
       
    }
}
