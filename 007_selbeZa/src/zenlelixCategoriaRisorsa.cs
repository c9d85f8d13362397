/*
 * Defines a resource category identified and displayed by its Descrizione, which serves as key
 * property, ToString text and the only copied field; validation requires it to be non-empty and,
 * on insert, unique among objects of this type.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiCategoriaRisorsa : csiObject
	{
		public csiCategoriaRisorsa(csiComponent component) :
			base(component, 0)
		{
		}
		public csiCategoriaRisorsa(csiComponent component, int index) :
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
		public override int csiType()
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
		public override void copyFrom(csiObject csiObj)
		{
			// The cast throws InvalidCastException if csiObj is a different csiObject type.
			csiCategoriaRisorsa obj = (csiCategoriaRisorsa)csiObj;
			this.Descrizione = obj.Descrizione;
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// The duplicate check runs only on insert and before the empty check, which applies in
			// every mode.
			if (mode == checkMode.insert)
				if (this.component.getDataCount(this.csiType(), "Descrizione", this.Descrizione) > 0)
					return csiCheck.getFalse("Descrizione già esistente");
			if (this.Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}
		public override string ToString()
		{
			return Descrizione;
		}
	}
}
