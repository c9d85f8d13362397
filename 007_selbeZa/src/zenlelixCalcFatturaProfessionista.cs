/*
 * Computes a professional's invoice and supplies the data that fills a Word template. init loads
 * the names of the .docx templates and refreshes the contact list that the Intestatario and
 * Cliente dropdowns use. recalc builds a FatturaProfessionista from the fees, expenses and rates,
 * then copies its amounts into read-only properties. The custom "Aggiorna" command and action 99
 * both lead to recalc. The issuer and client are stored only as names. Their address and tax
 * fields look up the contact with the matching Nominativo on every read and also write the fetched
 * value into the variable store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
	// ************************************
	// CLASSE zenlelixCalcFatturaProfessionista *
	// ************************************
	public class zenlelixCalcFatturaProfessionista : zenlelixObject
	{
		/// <summary>
		/// Holds the contact record fetched most recently. The issuer getters and PIVACliente
		/// overwrite it, so it stays valid only until the next property read.
		/// </summary>
		private zenlelixAnagrafica anagrafica;
		/// <summary>
		/// Rebuilt from scratch on every recalc call; only the amounts copied from it into
		/// variables persist.
		/// </summary>
		private FatturaProfessionista fattura;

		/// <summary>
		/// Static and shared by all instances. init fills it with bare template names, or with the
		/// single placeholder "(non assegnato)" when there are none.
		/// </summary>
		public static string[] _ListofModelli;
		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Intestatario and Cliente both offer the same component-wide contact list.
				if (context.PropertyDescriptor.Name == "Intestatario")
					return new TypeConverter.StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
				if (context.PropertyDescriptor.Name == "Cliente")
					return new TypeConverter.StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
				if (context.PropertyDescriptor.Name == "Modello")
					return new TypeConverter.StandardValuesCollection(_ListofModelli);
				return null;
			}
		}

		// ---------------
		// Categorie *****
		// ---------------
		public const string catGenerale = "A) Generale";
		public const string catIntestatario = "A.1) Dati intestatario";
		public const string catCliente = "A.2) Dati cliente";
		public const string catFattura = "B) Fattura";
		public const string catAliquote = "Q) Aliquote";
		public const string catImporti = "R) Importi";

		// --------------------
		// Costruttori ********
		// --------------------
		public zenlelixCalcFatturaProfessionista(zenlelixComponent component) : base(component, 0) { }
		/// <summary>
		/// This constructor always runs init, the bInit variant runs it only when asked, and the
		/// single-argument constructor never does.
		/// </summary>
		public zenlelixCalcFatturaProfessionista(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}
		public zenlelixCalcFatturaProfessionista(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		/// <summary>
		/// Seeds the inputs only. The derived amounts stay at their stored values until recalc
		/// runs.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			Competenze = 1000;
			Spese = 100;
			PercCassa = 2;
			PercIVA = 21;
			PercRitenuta = 20;
		}

		public override void init()
		{
			// Aggiorna anagrafica
			component.updateAnagrafica("Nominativo", true);

			// Modelli disponibili
			try {
				// Any exception is swallowed, including a missing folder, and _ListofModelli then
				// keeps its previous value. On the first call that value is null, which leads to
				// the fallback below.
				_ListofModelli = Directory.GetFiles(component.getModulePath() + @"output\modelli_fattura\", "*.docx");
			}
			catch { }
			// The placeholder text matches the default of Modello and the check in
			// getDataEditTemplate.
			if (_ListofModelli == null || _ListofModelli.Length == 0)
			{
				_ListofModelli = new string[1];
				_ListofModelli[0] = "(non assegnato)";
				return;
			}

			// Strips directory and extension in place. For example, a path ending in
			// "modelli_fattura\modello1.docx" becomes "modello1". getDataEditTemplate rebuilds the
			// full path from that name.
			for (int k = 1; k <= _ListofModelli.Length; k++)
				_ListofModelli[k-1] = Path.GetFileNameWithoutExtension(_ListofModelli[k-1]);
		}

		public override string objectName()
		{
			return "CalcFatturaProfessionista";
		}

		public override int zenlelixType()
		{
			return 3294;
		}

		public override int getIcon(int mode)
		{
			return 347;
		}

		public override bool isSingle()
		{
			return true;
		}

		/// <summary>
		/// With no real template chosen, the base template is used. Otherwise the path is rebuilt
		/// from the same folder that init scanned, plus ".docx".
		/// </summary>
		public override string getDataEditTemplate(int mode)
		{
			if (Modello.Equals("(non assegnato)") || Modello.Equals(""))
				return base.getDataEditTemplate(mode);
			return component.getModulePath() + @"output\modelli_fattura\" + Modello + ".docx";
		}

		public override bool recalc(string name)
		{
			// The name argument is ignored: every call recomputes all amounts. They are written
			// with setVar because the amount properties have no setters.
			fattura = new FatturaProfessionista(Competenze, Spese, PercCassa, PercIVA, PercRitenuta);
			setVar("Imponibile", fattura.imponibileIVA);
			setVar("ImpCassa", fattura.cassa);
			setVar("ImpIVA", fattura.iva);
			setVar("ImpRitenuta", fattura.ritenuta);
			setVar("Netto", fattura.netto);
			setVar("Totale", fattura.totale);
			return true;
		}

		public override string find(object sender, string varname, string value)
		{
			// For the two contact fields, opens a list picker on the contact archive and returns
			// the chosen Nominativo, or "" if nothing is picked. Any other field gets its value
			// back unchanged.
			if (varname.Equals("Intestatario") || varname.Equals("Cliente"))
			{
				zenlelixAnagrafica ana = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(
					component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "",
					true, component.getCmpArchivio("anagrafica"), false);
				if (!Equals(ana, null)) return ana.Nominativo;
				return "";
			}
			return value;
		}

		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			// Appends an "Aggiorna" command numbered one past the base commands. For example, with
			// 3 base commands it gets number 4. ExecuteAction maps that number back to the title
			// through getCommandKey.
			Dictionary<string, zenlelixActionCommand> dict = base.getCommands();

			zenlelixActionCommand cmd;
			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = dict.Count + 1;
			cmd.bRefreshView = false;
			cmd.ot_type = zenlelixType();
			cmd.title = "Aggiorna";
			cmd.icon = 1087;
			cmd.bDataEditView = true;
			dict.Add(cmd.title, cmd);

			return dict;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			// Action 99 is tested before the key, so it takes priority over any command.
			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			if (key.Equals("Aggiorna"))
			{
				// The "@refresh" name has no effect because recalc ignores its argument. The views
				// are then refreshed so the new amounts appear.
				recalc("@refresh");
				component.UpdateDataEditViews(this);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		private zenlelixAnagrafica getIntestatario()
		{
			// Finds the contact of object type 100 whose Nominativo equals the stored issuer name.
			return (zenlelixAnagrafica)component.getObject(100, "Nominativo", Intestatario);
		}

		private zenlelixAnagrafica getCliente()
		{
			return (zenlelixAnagrafica)component.getObject(100, "Nominativo", Cliente);
		}

		// -------------
		// Proprietà ***
		// -------------
		[Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor)), Description("Data")]
		[Category(catGenerale)]
		public DateTime Data
		{
			get { return getVarDateTime("Data"); }
			// Stored as a short date string in the current culture, so any time of day is dropped.
			set { setVar("Data", value.ToShortDateString()); }
		}

		[Description("Luogo")]
		[Category(catGenerale)]
		public string Luogo
		{
			get { return getVarS("Luogo"); }
			set { setVar("Luogo", value); }
		}

		[Description("Numero")]
		[Category(catGenerale)]
		public string Numero
		{
			get { return getVarS("Numero"); }
			set { setVar("Numero", value); }
		}

		[Description("Modello di fattura")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Modello
		{
			get { return getCheckString("Modello", "(non assegnato)"); }
			set { setVar("Modello", value); }
		}

		/// <summary>
		/// Holds only the contact's name. The issuer fields below resolve it again on each read.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Intestatario")]
		[Category(catGenerale)]
		[RefKey(2, "Anagrafica.Nominativo")]
		public string Intestatario
		{
			get { return getVarS("Intestatario"); }
			set { setVar("Intestatario", value); }
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Cliente")]
		[Category(catGenerale)]
		[RefKey(2, "Anagrafica.Nominativo")]
		public string Cliente
		{
			get { return getVarS("Cliente"); }
			set { setVar("Cliente", value); }
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Oggetto")]
		[Category(catGenerale)]
		public string Oggetto
		{
			get { return getVarS("Oggetto"); }
			set { setVar("Oggetto", value); }
		}

		[DisplayName("Indirizzo"), Description("Indirizzo")]
		[Category(catIntestatario)]
		public string IndirizzoIntestatario
		{
			get {
				// Each issuer getter returns "" when no issuer is set. Otherwise it fetches the
				// contact, stores the field under its own variable name and returns it.
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("IndirizzoIntestatario", anagrafica.Indirizzo);
				return anagrafica.Indirizzo;
			}
		}

		[DisplayName("Comune"), Description("Comune")]
		[Category(catIntestatario)]
		public string ComuneIntestatario
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("ComuneIntestatario", anagrafica.Comune);
				return anagrafica.Comune;
			}
		}

		[DisplayName("Provincia"), Description("Provincia")]
		[Category(catIntestatario)]
		public string ProvIntestatario
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("ProvIntestatario", anagrafica.Provincia);
				return anagrafica.Provincia;
			}
		}

		[DisplayName("CAP"), Description("CAP")]
		[Category(catIntestatario)]
		public string CAPIntestatario
		{
			get
			{
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("CAPIntestatario", anagrafica.CAP);
				return anagrafica.CAP;
			}
		}

		[DisplayName("P.IVA"), Description("P.IVA")]
		[Category(catIntestatario)]
		public string PIVAIntestatario
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("PIVAIntestatario", anagrafica.PIVA);
				return anagrafica.PIVA;
			}
		}

		[DisplayName("Codice fiscale"), Description("Codice fiscale")]
		[Category(catIntestatario)]
		public string CF
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("CF", anagrafica.CF);
				return anagrafica.CF;
			}
		}

		[Description("Email")]
		[Category(catIntestatario)]
		public string Email
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("Email", anagrafica.Email);
				return anagrafica.Email;
			}
		}

		[Description("Telefono")]
		[Category(catIntestatario)]
		public string Telefono
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("Telefono", anagrafica.Telefono);
				return anagrafica.Telefono;
			}
		}

		[Description("Fax")]
		[Category(catIntestatario)]
		public string Fax
		{
			get {
				if (Intestatario.Equals("")) return "";
				anagrafica = getIntestatario();
				setVar("Fax", anagrafica.Fax);
				return anagrafica.Fax;
			}
		}

		[DisplayName("Indirizzo"), Description("Indirizzo")]
		[Category(catCliente)]
		public string IndirizzoCliente
		{
			get {
				// The client getters return "" both when no client is set and when no contact has
				// that name.
				if (Cliente.Equals("")) return "";
				zenlelixAnagrafica ana = (zenlelixAnagrafica)component.getObject(100, "Nominativo", Cliente);
				if (Equals(ana, null)) return "";
				setVar("IndirizzoCliente", ana.Indirizzo);
				return ana.Indirizzo;
			}
		}

		[DisplayName("Comune"), Description("Comune")]
		[Category(catCliente)]
		public string ComuneCliente
		{
			get {
				if (Cliente.Equals("")) return "";
				zenlelixAnagrafica ana = (zenlelixAnagrafica)component.getObject(100, "Nominativo", Cliente);
				if (Equals(ana, null)) return "";
				setVar("ComuneCliente", ana.Comune);
				return ana.Comune;
			}
		}

		[DisplayName("Provincia"), Description("Provincia")]
		[Category(catCliente)]
		public string ProvCliente
		{
			get {
				if (Cliente.Equals("")) return "";
				zenlelixAnagrafica ana = (zenlelixAnagrafica)component.getObject(100, "Nominativo", Cliente);
				if (Equals(ana, null)) return "";
				setVar("ProvCliente", ana.Provincia);
				return ana.Provincia;
			}
		}

		[DisplayName("CAP"), Description("CAP")]
		[Category(catCliente)]
		public string CAPCliente
		{
			get {
				if (Cliente.Equals("")) return "";
				zenlelixAnagrafica ana = (zenlelixAnagrafica)component.getObject(100, "Nominativo", Cliente);
				if (Equals(ana, null)) return "";
				setVar("CAPCliente", ana.CAP);
				return ana.CAP;
			}
		}

		[DisplayName("P.IVA"), Description("P.IVA")]
		[Category(catCliente)]
		public string PIVACliente
		{
			get {
				if (Cliente.Equals("")) return "";
				// Unlike the other client getters, this one goes through getCliente and overwrites
				// the shared anagrafica field.
				anagrafica = getCliente();
				setVar("PIVACliente", anagrafica.PIVA);
				return anagrafica.PIVA;
			}
		}

		[Description("Competenze [euro]")]
		[Category(catFattura)]
		public double Competenze
		{
			get { return getVarD("Competenze"); }
			set { setVar("Competenze", value); }
		}

		[Description("Rimborsi e spese [euro]")]
		[Category(catFattura)]
		public double Spese
		{
			get { return getVarD("Spese"); }
			set { setVar("Spese", value); }
		}

		[DisplayName("Cassa di previdenza"), Description("Cassa di previdenza [%]")]
		[Category(catAliquote)]
		public double PercCassa
		{
			get { return getVarD("PercCassa"); }
			set { setVar("PercCassa", value); }
		}

		[DisplayName("IVA"), Description("Aliquota IVA [%]")]
		[Category(catAliquote)]
		public double PercIVA
		{
			get { return getVarD("PercIVA"); }
			set { setVar("PercIVA", value); }
		}

		[DisplayName("Ritenuta d'acconto"), Description("Ritenuta d'acconto [%]")]
		[Category(catAliquote)]
		public double PercRitenuta
		{
			get { return getVarD("PercRitenuta"); }
			set { setVar("PercRitenuta", value); }
		}

		/// <summary>
		/// This and the amounts below are read-only and show the values that recalc wrote last;
		/// editing an input does not change them until recalc runs again.
		/// </summary>
		[Description("Imponibile [euro]")]
		[Category(catImporti)]
		public double Imponibile
		{
			get { return getVarD("Imponibile"); }
		}

		[DisplayName("Cassa di previdenza"), Description("Importo cassa di previdenza [euro]")]
		[Category(catImporti)]
		[TypeConverter(typeof(Double2DecConverter))]
		public double ImpCassa
		{
			get { return getVarD("ImpCassa"); }
		}

		[DisplayName("IVA"), Description("Importo IVA [euro]")]
		[Category(catImporti)]
		public double ImpIVA
		{
			get { return getVarD("ImpIVA"); }
		}

		[DisplayName("Ritenuta d'acconto"), Description("Importo ritenuta d'acconto [euro]")]
		[Category(catImporti)]
		public double ImpRitenuta
		{
			get { return getVarD("ImpRitenuta"); }
		}

		[Description("Totale fattura [euro]")]
		[Category(catImporti)]
		public double Totale
		{
			get { return getVarD("Totale"); }
		}

		[Description("Netto da pagare [euro]")]
		[Category(catImporti)]
		public double Netto
		{
			get { return getVarD("Netto"); }
		}
	}
}
