/*
 * Subtype of csiGroup that adds only forwarding constructors and overrides; the one-argument
 * constructor uses index 0.
 */
namespace selbeZa
{
    public class csiSystem : csiGroup
    {
        //***Costruttori
        public csiSystem( csiComponent component ) : base (component, 0)
        {
        }
        public csiSystem(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiSystem(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // The base receives no bInit, so init runs once, from here.
            if (bInit) init();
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
