/*
 * Defines the reference-category record type (type 268), which is keyed and displayed by its
 * Descrizione, together with csiCheck, the result object that validation methods such as getCheck
 * return. Records are created through add, which prepares a data row, applies defaults, sets the
 * description and registers the object with the component.
 */
using System;

namespace selbeZa
{
	public class csiCategoriaRiferimento : csiObject
	{
		public csiCategoriaRiferimento(csiComponent component) : base(component)
		{

		}
		public csiCategoriaRiferimento(csiComponent component, int index) : base(component, index)
		{

		}

		public override string objectName()
		{
			return "CategoriaRiferimento";
		}

		public override string objectListName()
		{
			return "Categorie Riferimento";
		}

		public override int csiType()
		{
			return 268;
		}

		public override string getPropKeyName()
		{
			return "Descrizione";
		}

		public override int getIcon(int mode)
		{
			return 1037;
		}

		public override void setDefault()
		{
			base.setDefault();
			// Fills fields from the object the component returns for this type, so new records
			// start from its Descrizione. copyFrom casts its argument, so that object must be a
			// csiCategoriaRiferimento.
			copyFrom(component.getObject(csiType()));
		}

		public override void copyFrom(csiObject csiObj)
		{
			csiCategoriaRiferimento po = (csiCategoriaRiferimento)csiObj;
			Descrizione = po.Descrizione;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Duplicate descriptions are refused only on insert, counted through the component's
			// data. An empty description fails in every mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
				return csiCheck.getFalse("Descrizione già esistente");
			if (Descrizione.Equals(""))
				return csiCheck.getFalse("Descrizione non assegnata");

			return csiCheck.getTrue();
		}

		public override string ToString()
		{
			return Descrizione;
		}

		public static new csiCategoriaRiferimento add(csiComponent component, string Descrizione)
		{
			csiCategoriaRiferimento cat = new csiCategoriaRiferimento(component);
			// The row is created first, then defaults are applied, and the caller's description
			// then overrides the default one before the object is handed to the component.
			cat.createDataRow();
			cat.setDefault();
			cat.Descrizione = Descrizione;
			component.addNewObject(cat);
			return cat;
		}

		[System.ComponentModel.Description("Descrizione")]
		[System.ComponentModel.Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		
	}

	public class csiCheck
	{
		public bool bResult;
		public string status;
		public bool bQuery;
		
		public csiCheck(string status, bool bResult)
		{
			this.status = status;
			this.bResult = bResult;
		}

		public void setFalse(string status)
		{
			this.status = status;
			this.bResult = false;
		}

		public void setQuery(string status)
		{
			this.status = status;
			// A query result has bQuery set and bResult false, so callers that test only bResult
			// treat it as a failure.
			bQuery = true;
			bResult = false;
		}

		public static csiCheck getFalse(string status)
		{
			return new csiCheck(status, false);
		}

		public static csiCheck getTrue(string status)
		{
			return new csiCheck(status, true);
		}

		public static csiCheck getTrue()
		{
			return new csiCheck("", true);
		}
	}
}
