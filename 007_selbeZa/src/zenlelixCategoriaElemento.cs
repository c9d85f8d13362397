/*
 * Defines the category object type in the component's object model. It reports its display name,
 * list name and type constant object_OT_CATEGORIA_ELEMENTO, and keeps one editable string,
 * Descrizione, stored as a named variable.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using csiInterface;

namespace selbeZa {
	public class csiCategoriaElemento : csiObject {
		public csiCategoriaElemento(csiComponent component) : base(component, 0) {}
		
		public csiCategoriaElemento(csiComponent component, int index) : base(component, index) {}

        public override String objectName() {
            return "CategoriaElemento";
        }
        public override String objectListName() {
            return "Categorie Elemento";
		}
		
		public override int csiType() {
            return csiConstants.object_OT_CATEGORIA_ELEMENTO;
		}
		
		[Description("Descrizione")]
		public string Descrizione {
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione",value); }
		}
	}
}
