using System;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixCategoriaRisorsa : zenlelixObject
	{
		public zenlelixCategoriaRisorsa(zenlelixComponent component) :
			base(component, 0)
		{
		}
		public zenlelixCategoriaRisorsa(zenlelixComponent component, int index) :
			base(component, index)
		{
		}
		#region Interface
		[Description("Descrizione")]
		public string Descrizione
		{
			get { return this.getVarS("Descrizione"); }
			set { this.setVar("Descrizione", value); }
		}
		#endregion

		public override string objectName()
		{
			return "CategoriaRisorsa";
		}
		public override string objectListName()
		{
			return "CategorieRisorsa";
		}
		public override int zenlelixType()
		{
			return 326;
		}
		public override string getPropKeyName()
		{
			return "Descrizione";
		}
		public override int getIcon(int mode)
		{
			return 1037;
		}
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			// The cast throws InvalidCastException if an object of another type is passed.
			zenlelixCategoriaRisorsa obj = (zenlelixCategoriaRisorsa)zenlelixObj;
			this.Descrizione = obj.Descrizione;
		}
		public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
		{
			// On insert, a Descrizione already used by another record of type 326 is rejected. The
			// empty check applies in every mode and runs after the duplicate check.
			if (mode == checkMode.insert)
				if (this.component.getDataCount(this.zenlelixType(), "Descrizione", this.Descrizione) > 0)
					return zenlelixCheck.getFalse("Descrizione già esistente");
			if (this.Descrizione.Equals("")) return zenlelixCheck.getFalse("Descrizione non assegnata");
			return zenlelixCheck.getTrue();
		}
		public override string ToString()
		{
			return Descrizione;
		}
	}
}
