/*
 * Pre-thickening element as a minimal csiElementoDep subclass supplying its type code, object name
 * and icon, with defaults copied from the component's object for that type code.
 */
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDepPreispessimento : csiElementoDep
    {

        public csiDepPreispessimento(csiComponent component) : base(component) 
        {

        }
        /// <summary>
        /// init() runs here always, in the bInit constructor only when bInit is true.
        /// </summary>
        public csiDepPreispessimento(csiComponent component,int index) : base(component,index) 
        {
            init();
        }
        public csiDepPreispessimento(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepPreispessimento";
        }
        public override int csiType() { return 277; }

        public override int getIcon(int mode) { return 292; }
    }
}
