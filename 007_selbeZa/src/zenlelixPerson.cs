/*
 * Defines a person element with the fixed type code 3180 and the person icon. setDefault copies
 * the component's template object of that type and then assigns the next free Nome with an empty
 * radix, so a new person never keeps the template's name. The tooltip shows the same Nome.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using WP = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using Pic = DocumentFormat.OpenXml.Drawing.Pictures;
using System.Xml.Serialization;
using selbeZa;

namespace selbeZa
{
    public class zenlelixPerson : zenlelixElement, IEdsMobileT
    {
		//------------------------------------------------------------------------------------------
		public zenlelixPerson(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// Runs init right after the base constructor; the overload with bInit lets a caller skip
        /// it.
        /// </summary>
        public zenlelixPerson(zenlelixComponent component, int index) : base(component, index) { init(); }//costruttore per uno specifico DataRow
        public zenlelixPerson(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }//costruttore per uno specifico DataRow
		//------------------------------------------------------------------------------------------
        public override void setDefault()
		{
			base.setDefault();
			
            copyFrom(component.getObject(zenlelixType()));// copia tutte le proprieta'
            // Runs after copyFrom, so the generated name replaces any name copied from the
            // template.
            Nome = component.getNextName(zenlelixType(), "");
        }
		//------------------------------------------------------------------------------------------
        public override string objectName() { return "Persona"; }
		//------------------------------------------------------------------------------------------
		public override int zenlelixType() {return 3180;} //tipo di zenlelixObject
		//------------------------------------------------------------------------------------------
		public override int getIcon(int mode) {return (int)enum_OT_ICONS.Person;}
		//------------------------------------------------------------------------------------------
		public override string getTooltip(zenlelixDrawMode mode){ return Nome;}
		//------------------------------------------------------------------------------------------
    }
}
