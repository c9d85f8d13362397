/*
 * Stores one row of a comparison table as named variables: a characteristic code, the subject's
 * data and, for each of five comparables, a data text, a calculation text and a numeric
 * adjustment. The static add method builds a row for a given code and registers it with the
 * component. The properties only read and write stored variables under keys equal to their own
 * names. Nothing here computes the adjustments or checks them, since getCheck reports success for
 * every mode.
 */
using System.Windows.Forms;

namespace selbeZa
{
	public class csiTabellaMCA : csiObject
	{
		/// <summary>
		/// The prefixes make the alphabetical property-grid order match the data: general first,
		/// then the subject, then comparables one to five.
		/// </summary>
		const string catSubject = "B) Subject";
		const string catC1 = "C.1) 1° Comparabile";
		const string catC2 = "C.2) 2° Comparabile";
		const string catC3 = "C.3) 3° Comparabile";
		const string catC4 = "C.4) 4° Comparabile";
		const string catC5 = "C.5) 5° Comparabile";

		public csiTabellaMCA(csiComponent component)
			: base(component, 0)
		{
		}

		public csiTabellaMCA(csiComponent component, int index)
			: base(component, index)
		{
		}

		/// <summary>
		/// This is the only constructor that can run init, and it does so only when bInit is true.
		/// The other two leave initialisation to the caller.
		/// </summary>
		public csiTabellaMCA(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if(bInit) init();
		}

		public override string objectName()
		{
			return "TabellaMCA";
		}

		public override int csiType()
		{
			return 3*1000+161;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override int getIcon(int mode)
		{
			return 32*32+14;
		}

		/// <summary>
		/// Builds the row in a fixed order: index 0, a new data row, the defaults, then the code in
		/// Caratteristica. Only after that is the object handed to the component, so what
		/// addNewObject receives already carries its code; for example, add(component, "K") returns
		/// a registered row whose Caratteristica is "K".
		/// </summary>
		public static csiTabellaMCA add(csiComponent component,string Codice)
		{
			csiTabellaMCA t = new csiTabellaMCA(component, 0);
			
			t.createDataRow();
			t.setDefault();
			t.Caratteristica = Codice;
			component.addNewObject(t);
			return t;
		}

		// ************** CATEGORY A

		[System.ComponentModel.Description("Caratteristica")]
		[System.ComponentModel.Category("A) Generale")]
		public string Caratteristica
		{
			get { return getVarS("Caratteristica"); }
			set { setVar("Caratteristica", value); }
		}

		// ************** CATEGORY B
		[System.ComponentModel.DisplayName("Dati Subject")]
		[System.ComponentModel.Description("Dati del Subject")]
		[System.ComponentModel.Category(catSubject)]
		public string Dati0
		{
			// The subject uses the key suffix 0, and the comparables use suffixes 1 to 5.
			get { return getVarS("Dati0"); }
			set { setVar("Dati0", value); }
		}


		// ************** CATEGORY C.1

		[System.ComponentModel.DisplayName("Dati 1°")]
		[System.ComponentModel.Description("Dati del 1° comparabile")]
		[System.ComponentModel.Category(catC1)] 
		public string Dati1
		{
			// Each comparable repeats the same three keys with its number as a suffix. Adding a
			// sixth comparable means adding a new category constant and three properties that
			// follow this pattern.
			get { return getVarS("Dati1"); }
			set { setVar("Dati1",value); }
		}

		[System.ComponentModel.DisplayName("Calcolo")]
		[System.ComponentModel.Description("Calcolo del 1° comparabile")]
		[System.ComponentModel.Category(catC1)] 
		public string Calcolo1
		{
			get { return getVarS("Calcolo1"); }
			set { setVar("Calcolo1",value); }
		}

		/// <summary>
		/// The grid labels this value Aggiustamento, but it is stored under the key Prezzo1, and
		/// code that reads or writes the variable must use that key. The same holds for Prezzo2 to
		/// Prezzo5.
		/// </summary>
		[System.ComponentModel.DisplayName("Aggiustamento")]
		[System.ComponentModel.Description("Aggiustamento del 1° comparabile")]
		[System.ComponentModel.Category(catC1)] 
		public double Prezzo1
		{
			get { return getVarD("Prezzo1"); }
			set { setVar("Prezzo1",value); }
		}

		// ************** CATEGORY C.2

		[System.ComponentModel.DisplayName("Dati 2°")]
		[System.ComponentModel.Description("Dati del 2° comparabile")]
		[System.ComponentModel.Category(catC2)] 
		public string Dati2
		{
			get { return getVarS("Dati2"); }
			set { setVar("Dati2",value); }
		}

		[System.ComponentModel.DisplayName("Calcolo")]
		[System.ComponentModel.Description("Calcolo del 2° comparabile")]
		[System.ComponentModel.Category(catC2)] 
		public string Calcolo2
		{
			get { return getVarS("Calcolo2"); }
			set { setVar("Calcolo2",value); }
		}

		[System.ComponentModel.DisplayName("Aggiustamento")]
		[System.ComponentModel.Description("Aggiustamento del 2° comparabile")]
		[System.ComponentModel.Category(catC2)] 
		public double Prezzo2
		{
			get { return getVarD("Prezzo2"); }
			set { setVar("Prezzo2",value); }
		}

		// ************** CATEGORY C.3

		[System.ComponentModel.DisplayName("Dati 3°")]
		[System.ComponentModel.Description("Dati del 3° comparabile")]
		[System.ComponentModel.Category(catC3)] 
		public string Dati3
		{
			get { return getVarS("Dati3"); }
			set { setVar("Dati3",value); }
		}

		[System.ComponentModel.DisplayName("Calcolo")]
		[System.ComponentModel.Description("Calcolo del 3° comparabile")]
		[System.ComponentModel.Category(catC3)] 
		public string Calcolo3
		{
			get { return getVarS("Calcolo3"); }
			set { setVar("Calcolo3",value); }
		}

		[System.ComponentModel.DisplayName("Aggiustamento")]
		[System.ComponentModel.Description("Aggiustamento del 3° comparabile")]
		[System.ComponentModel.Category(catC3)] 
		public double Prezzo3
		{
			get { return getVarD("Prezzo3"); }
			set { setVar("Prezzo3",value); }
		}

		// ************** CATEGORY C.4

		[System.ComponentModel.DisplayName("Dati 4°")]
		[System.ComponentModel.Description("Dati del 4° comparabile")]
		[System.ComponentModel.Category(catC4)] 
		public string Dati4
		{
			get { return getVarS("Dati4"); }
			set { setVar("Dati4",value); }
		}

		[System.ComponentModel.DisplayName("Calcolo")]
		[System.ComponentModel.Description("Calcolo del 4° comparabile")]
		[System.ComponentModel.Category(catC4)] 
		public string Calcolo4
		{
			get { return getVarS("Calcolo4"); }
			set { setVar("Calcolo4",value); }
		}

		[System.ComponentModel.DisplayName("Aggiustamento")]
		[System.ComponentModel.Description("Aggiustamento del 4° comparabile")]
		[System.ComponentModel.Category(catC4)] 
		public double Prezzo4
		{
			get { return getVarD("Prezzo4"); }
			set { setVar("Prezzo4",value); }
		}

		// ************** CATEGORY C.5

		[System.ComponentModel.DisplayName("Dati 5°")]
		[System.ComponentModel.Description("Dati del 5° comparabile")]
		[System.ComponentModel.Category(catC5)] 
		public string Dati5
		{
			get { return getVarS("Dati5"); }
			set { setVar("Dati5",value); }
		}

		[System.ComponentModel.DisplayName("Calcolo")]
		[System.ComponentModel.Description("Calcolo del 5° comparabile")]
		[System.ComponentModel.Category(catC5)] 
		public string Calcolo5
		{
			get { return getVarS("Calcolo5"); }
			set { setVar("Calcolo5",value); }
		}

		[System.ComponentModel.DisplayName("Aggiustamento")]
		[System.ComponentModel.Description("Aggiustamento del 5° comparabile")]
		[System.ComponentModel.Category(catC5)] 
		public double Prezzo5
		{
			get { return getVarD("Prezzo5"); }
			set { setVar("Prezzo5",value); }
		}

	} // class csiTabellaMCA
}
