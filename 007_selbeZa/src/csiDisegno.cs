/*
 * A drawing object for the component. It reports the singular name "Disegno", the list name
 * "Disegni" and the type code OBJECT_DRAWING, and it leaves init and setDefault to csiObject. The
 * shorter constructors only pass the component and the index to the base, using index 0 when no
 * index is given.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

namespace selbeZa
{
    public class csiDisegno : csiObject
    {

        public csiDisegno(csiComponent component): base(component,0)
		{
		}
        public csiDisegno(csiComponent component,int index) : base(component,index)
		{
		}
        /// <summary>
        /// Calls init right after base construction only when bInit is true, so the caller decides
        /// whether setup runs now or later.
        /// </summary>
        public csiDisegno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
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
		/// <summary>
		/// override string csiObject.objectListName()
		/// </summary>
		/// <returns>string nome oggetto</returns>
        public override string objectListName() 
		{ 
			return "Disegni"; 
		}
		/// <summary>
		/// override int csiObject.csiType()
		/// </summary>
		/// <returns>int costante csi_type</returns>
        public override int csiType() 
		{ 
			return csiDataType.OBJECT_DRAWING; 
		}


        public override void draw(csiDrawMode mode)
        {
        }
    }
}
