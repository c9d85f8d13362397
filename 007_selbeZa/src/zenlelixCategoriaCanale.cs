/*
 * Represents a record of type code 3244 whose only data is the Descrizione string, kept in the
 * base object's variable store through getVarS and setVar. The base class gets the component and
 * an index, and the overrides report names, icon and key property. Before a save, getCheck first
 * rejects a description that already exists on insert, then rejects an empty one.
 */
using System;

namespace selbeZa {
    public class csiCategoriaCanale : csiObject {
		public csiCategoriaCanale(csiComponent component) : base(component, 0) { }
		public csiCategoriaCanale(csiComponent component, int index) : base(component, index) { }
		/// <summary>
		/// Only this constructor can run init, and only when bInit is true.
		/// </summary>
		public csiCategoriaCanale(csiComponent component, int index, bool bInit) : base(component, index) {
			if(bInit) init();
		}
		//-------------------------------------------- objectName/objectIcon/csiType/getPropKeyName --
		public override string objectName() { return "CategoriaCanale"; }
		public override string objectListName() { return "CategoriaCanali"; }
		public override int csiType() { return 3244; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode) { return 1037; }
		/// <summary>
		/// The cast throws InvalidCastException unless the source is a csiCategoriaCanale; only
		/// Descrizione is copied.
		/// </summary>
		public override void copyFrom(csiObject csiObj) { csiCategoriaCanale tmp = (csiCategoriaCanale)csiObj; Descrizione = tmp.Descrizione; }
		//---------------------------------------------------------------------------------- getCheck --
		public override csiCheck getCheck(checkMode mode) {
			// The duplicate count runs only on insert, so an update can keep its own description.
			// Because this test comes first, an empty description that already exists on insert is
			// reported as already existing.
			if(mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
				return csiCheck.getFalse("Descrizione già esistente");
			if(Descrizione.Equals(""))
				return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}
		//------------------------------------------------------------------------------- properties --
		public override string ToString() { return Descrizione; }
		[System.ComponentModel.Description("Descrizione")]
		[System.ComponentModel.Category("A) Generale")]
		public string Descrizione {
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
	}
}
