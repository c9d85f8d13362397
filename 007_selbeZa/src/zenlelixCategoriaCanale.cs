using System;

namespace selbeZa {
    public class zenlelixCategoriaCanale : zenlelixObject {
		public zenlelixCategoriaCanale(zenlelixComponent component) : base(component, 0) { }
		public zenlelixCategoriaCanale(zenlelixComponent component, int index) : base(component, index) { }
		/// <summary>
		/// init runs only when bInit is true; the other constructors never call it.
		/// </summary>
		public zenlelixCategoriaCanale(zenlelixComponent component, int index, bool bInit) : base(component, index) {
			if(bInit) init();
		}
		//-------------------------------------------- objectName/objectIcon/zenlelixType/getPropKeyName --
		public override string objectName() { return "CategoriaCanale"; }
		public override string objectListName() { return "CategoriaCanali"; }
		public override int zenlelixType() { return 3244; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode) { return 1037; }
		/// <summary>
		/// The cast throws InvalidCastException unless the source is a zenlelixCategoriaCanale; only
		/// Descrizione is copied.
		/// </summary>
		public override void copyFrom(zenlelixObject zenlelixObj) { zenlelixCategoriaCanale tmp = (zenlelixCategoriaCanale)zenlelixObj; Descrizione = tmp.Descrizione; }
		//---------------------------------------------------------------------------------- getCheck --
		public override zenlelixCheck getCheck(checkMode mode) {
			// Uniqueness is checked only on insert and before the empty test, so an empty
			// description that already exists is reported as a duplicate.
			if(mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
				return zenlelixCheck.getFalse("Descrizione già esistente");
			if(Descrizione.Equals(""))
				return zenlelixCheck.getFalse("Descrizione non assegnata");
			return zenlelixCheck.getTrue();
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
