/*
 * Holds the cadastral data of one record as fifteen named values in the csiObject variable store.
 * Each property reads through getVarS or getVarD and writes through setVar, under a key spelled
 * like its own name. The overrides give the framework fixed names, a type code, an icon and the
 * check from csiCheck.getTrue(). copyFrom and ToString work only through these properties. The
 * Category attributes split the properties into a general group, a land group (T.1) and a building
 * group (T.2) for property-grid display.
 */
using csiFoundation;
using System;
/// <summary>
/// Classe per la memorizzazione dei dati catastali.
/// </summary>
namespace selbeZa
{

	/// <summary>
	/// Adds no fields of its own, so all state lives in the base store under the property names
	/// below.
	/// </summary>
	public class csiDatiCatastali : csiObject
	{
		public csiDatiCatastali(string s) : base(null, 0) { }
		public csiDatiCatastali(csiComponent component) : base(component, 0) { }
		public csiDatiCatastali(csiComponent component, int index) : base(component, index) { }
		public csiDatiCatastali(csiComponent component, int index, bool bInit) : base(component, index) { }

		/// <summary>
		/// Restituisce il nome dell'oggetto csiObject
		/// </summary>
		public override String objectName()
		{
			// Both name methods return constants, so every instance reports the same pair:
			// objectName gives the compact form and objectListName a spaced form.
			return "DatiCatastali";
		}

		/// <summary>
		/// Restituisce il nome dell'oggetto csiObject nella lista
		/// </summary>
		public override String objectListName()
		{
			return "Dati catastali";
		}

		/// <summary>
		/// Restituisce il tipo dell'oggetto csiObject
		/// </summary>
		public override int csiType()
		{
			return 222;
		}

		/// <summary>
		/// Restituisce l'icona corrispondente all'oggetto in base alla modalità
		/// </summary>
		public override int getIcon(int mode)
		{
			return 1005;
		}

		/// <summary>
		/// Restituisce l'implementazione dell'oggetto csiCheck per il controllo dell'oggetto csiObject
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// No check depends on the mode: whatever checkMode is passed, the same result of
			// csiCheck.getTrue() is returned.
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Copia i valori dell'oggetto nell'attuale istanza
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			// The direct cast requires csiObj to be a csiDatiCatastali, and any other csiObject
			// type raises InvalidCastException. A null argument passes the cast but fails on the
			// first property read.
			csiDatiCatastali a = (csiDatiCatastali)csiObj;
			// Values move through the public properties, so each one is read from the source with
			// getVarS or getVarD and written here with setVar. Only these fifteen keys are copied.
			this.Provincia = a.Provincia;
			this.Comune = a.Comune;
			this.Sezione = a.Sezione;
			this.Foglio = a.Foglio;
			this.Particella = a.Particella;
			this.Subalterno = a.Subalterno;
			this.Classe = a.Classe;
			this.Superficie = a.Superficie;

			// The second block copies the land fields and then the building fields, in the same
			// order as the T.1 and T.2 groups below.
			this.Qualità = a.Qualità;
			this.RedditoDominicale = a.RedditoDominicale;
			this.RedditoAgrario = a.RedditoAgrario;
			this.ZonaCensuaria = a.ZonaCensuaria;
			this.Categoria = a.Categoria;
			this.Consistenza = a.Consistenza;
			this.Rendita = a.Rendita;
		}

		/// <summary>
		/// Restituisce la stringa che rappresenta l'oggetto.
		/// </summary>
		public override string ToString()
		{
			// The identifier is shown only once Comune is set. An empty Comune gives the fixed
			// placeholder even if Foglio, Particella or Subalterno hold values.
			if (!this.Comune.Equals(""))
			{
				// Example: Comune "Alfa", Foglio "12", Particella "345" and Subalterno "6" give
				// "Alfa: 12.345.6". An empty Subalterno leaves a trailing dot, as in "Alfa:
				// 12.345.".
				return this.Comune + ": " + this.Foglio + "." + this.Particella + "." + this.Subalterno;
			}
			return "(non assegnato)";
		}

		#region INTERNI

		[System.ComponentModel.Description("Provincia")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Provincia
		{
			// String properties read through getVarS and numeric ones through getVarD. Each setter
			// passes the value to setVar under the same key string the getter uses.
			get { return getVarS("Provincia"); }
			set { this.setVar("Provincia", value); }
		}

		[System.ComponentModel.Description("Comune")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Comune
		{
			get { return getVarS("Comune"); }
			set { this.setVar("Comune", value); }
		}

		[System.ComponentModel.Description("Sezione")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Sezione
		{
			get { return getVarS("Sezione"); }
			set { this.setVar("Sezione", value); }
		}

		[System.ComponentModel.Description("Foglio")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Foglio
		{
			get { return getVarS("Foglio"); }
			set { this.setVar("Foglio", value); }
		}

		[System.ComponentModel.Description("Particella")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Particella
		{
			get { return getVarS("Particella"); }
			set { this.setVar("Particella", value); }
		}

		[System.ComponentModel.Description("Subalterno")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Subalterno
		{
			get { return getVarS("Subalterno"); }
			set { this.setVar("Subalterno", value); }
		}

		[System.ComponentModel.Description("Classe")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public string Classe
		{
			get { return getVarS("Classe"); }
			set { this.setVar("Classe", value); }
		}

		[System.ComponentModel.Description("Superficie")]
		[System.ComponentModel.Category("T) Dati Catastali")]
		public double Superficie
		{
			get { return getVarD("Superficie"); }
			set { this.setVar("Superficie", value); }
		}

		[System.ComponentModel.Description("Qualità")]
		[System.ComponentModel.Category("T.1) Dati Catastali Terreno")]
		public string Qualità
		{
			// The store key contains the accented character à, so any other code reading or
			// writing this value must use exactly the same spelling.
			get { return getVarS("Qualità"); }
			set { this.setVar("Qualità", value); }
		}

		[System.ComponentModel.Description("Reddito dominicale")]
		[System.ComponentModel.Category("T.1) Dati Catastali Terreno")]
		public double RedditoDominicale
		{
			get { return getVarD("RedditoDominicale"); }
			set { this.setVar("RedditoDominicale", value); }
		}

		[System.ComponentModel.Description("Reddito agrario")]
		[System.ComponentModel.Category("T.1) Dati Catastali Terreno")]
		public double RedditoAgrario
		{
			get { return getVarD("RedditoAgrario"); }
			set { this.setVar("RedditoAgrario", value); }
		}

		[System.ComponentModel.Description("ZonaCensuaria")]
		[System.ComponentModel.Category("T.2) Dati Catastali Fabbricato")]
		public string ZonaCensuaria
		{
			get { return getVarS("ZonaCensuaria"); }
			set { setVar("ZonaCensuaria", value); }
		}

		[System.ComponentModel.Description("Categoria")]
		[System.ComponentModel.Category("T.2) Dati Catastali Fabbricato")]
		public string Categoria
		{
			get { return getVarS("Categoria"); }
			set { this.setVar("Categoria", value); }
		}

		[System.ComponentModel.Description("Consistenza")]
		[System.ComponentModel.Category("T.2) Dati Catastali Fabbricato")]
		public double Consistenza
		{
			get { return getVarD("Consistenza"); }
			set { this.setVar("Consistenza", value); }
		}

		[System.ComponentModel.Description("Rendita")]
		[System.ComponentModel.Category("T.2) Dati Catastali Fabbricato")]
		public double Rendita
		{
			get { return getVarD("Rendita"); }
			set { this.setVar("Rendita", value); }
		}

		#endregion
	}
}
