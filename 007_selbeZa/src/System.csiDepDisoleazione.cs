/*
 * Defines a plant element with no calculated data of its own. It reports a fixed name, the
 * csiObjects.disol type code, icon 292 and a plain tooltip, and it takes its defaults from the
 * component's object of that type.
 */
namespace selbeZa
{
    public class csiDepDisoleazione : csiElementoDep
    {

        public csiDepDisoleazione(csiComponent component) : base(component) { }

        public csiDepDisoleazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDepDisoleazione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The base defaults are applied first, then values are copied from the object the
            // component returns for this type code.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "DepDisoleazione"; }

        public override int csiType() { return (int)csiObjects.disol; }

        public override int getIcon(int mode) { return 292; }

        public override string getTooltip(csiDrawMode mode)
        {
            string info = "Disoleazione";
            return info;
        }

    }
}
