//Questa classe incapsula il comportamento di un raccordo per lo scorrimento delle acque meteoriche
namespace selbeZa
{
    /// <summary>
    /// Fitting on the rainwater path. Branch lookups from it target gutters, because
    /// getTipoDiramazione returns the gutter type.
    /// </summary>
    public class zenlelixRaccordoPluviale:zenlelixFlowFitting
    {
        //Constructor
        public zenlelixRaccordoPluviale(zenlelixComponent component)
            : base(component)
        {
        }
        public zenlelixRaccordoPluviale(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixRaccordoPluviale(zenlelixComponent component, int index, bool bInit)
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
        public override int zenlelixType() { return 592; }
        public override int getIcon(int mode) { return 1068; }
        public int getTipoDiramazione() { return zenlelixCanalePluviale._ZENLELIX_TYPE; }
       
    }
}
