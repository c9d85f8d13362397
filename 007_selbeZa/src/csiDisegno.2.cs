/*
 * Defines an object kind with type code 159, named "Disegno" singly and "Disegni" as a list, with
 * no state of its own. Initialisation and defaults go straight to csiObject, and draw renders
 * nothing.
 */
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class csiDisegno : csiObject
    {
        public csiDisegno(csiComponent component)
            : base(component, 0)
        { }
        public csiDisegno(csiComponent component, int index)
            : base(component, index)
        {}
        /// <summary>
        /// Only this constructor runs init, and only when bInit is true; the other two leave
        /// initialisation to the caller.
        /// </summary>
        public csiDisegno(csiComponent component, int index, bool bInit)
            : base(component, index)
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

        public override string objectName()
        {
            return "Disegno";
        }

        public override string objectListName()
        {
            return "Disegni";
        }
        public override int csiType()
        {
            return 159;
        }

        public override void draw(csiDrawMode mode)
        {

        }
    }
}
