/*
 * Defines the base terminal of a distribution network, adding only constructors and pass-through
 * init and setDefault to csiDistributionFlowElement; the three-argument constructor calls init
 * only when bInit is true.
 */
namespace selbeZa
{
    //
    //  Classe base per i terminali delle reti di distribuzione
    // 
    public class csiFlowTerminal : csiDistributionFlowElement
    {

        public csiFlowTerminal(csiComponent component) : base(component, 0)
        { }

        public csiFlowTerminal(csiComponent component, int index) : base(component, index)
        { }

        public csiFlowTerminal(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
    }


}
