/*
 * Represents a consultancy job as a process with a generated code, client, manager, place and
 * amount, and implements IBill so billing code can name it and ask for payments. Payment and
 * summary properties are recomputed on each read: Pagato and Saldo from component statistics,
 * Attività and Addetti from the Lavorazione objects whose Link is this job's link. find opens list
 * pickers for the Comune, Responsabile and Cliente fields. The Attività action sets the static
 * zenlelixActivity._linkProcess before opening the work-item list, and init replaces the state
 * list shared through zenlelixProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Google.Maps;
using Google.Maps.Direction;

namespace selbeZa
{
	/// <summary>
	/// zenlelixConsulenza
	/// </summary>
	public class zenlelixConsulenza : zenlelixProcess, IBill
	{
		//constructors
		public zenlelixConsulenza(zenlelixComponent component) : base(component, 0) { } // create 
		public zenlelixConsulenza(zenlelixComponent component, int index) : base(component, index) { init(); }
		public zenlelixConsulenza(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault()
		{
			// Base defaults come first, then Codice is drawn from component.getNextName with
			// prefix "C", replacing any code the base may have set.
			base.setDefault();
			//extra
			Codice = component.getNextName(zenlelixType(), "Codice", "C");

		}
		public override void init()
		{
			base.init();
			// Static assignment: the list is shared by every zenlelixProcess, so it holds the
			// states of whichever subclass ran init most recently.
			zenlelixProcess._ListofStato = new string[] { "iniziato", "concluso", "sospeso", "annullato" };
		}

		//i virtual
		public override string objectName() { return "Consulenza"; }
		public override string objectListName() { return "Consulenze"; }
		public override int zenlelixType() { return (int)zenlelixTypes.Consulenza; }

		public override string find(object sender, string varname, string value) //sender=this
		{
			if (varname.Equals("Comune"))
			{
				// Comune accepts any non-null pick, whereas Responsabile and Cliente below also
				// require index > 0; a cancelled pick returns empty and so clears the field.
				zenlelixComune e = (zenlelixComune)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixTypes.Comune, "", true);
				if (!object.Equals(e, null)) return e.Nome;
				return "";
			}
			else if (varname.Equals("Responsabile"))
			{
				zenlelixAddetto e = (zenlelixAddetto)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixTypes.Addetto, "", true);
				if (e != null && e.index > 0) return  e.Nominativo;
				return "";
			}
			else if (varname.Equals("Cliente"))
			{
				zenlelixCliente e = (zenlelixCliente)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixTypes.Cliente, "", true);
				// The client's Codice is stored, not a name.
				if (e != null && e.index > 0) return e.Codice;
				return "";
			}
			return base.find(sender, varname, value);
		}
		public override string[] getHideProperties()
		{
			List<string> ret = new List<string>(base.getHideProperties());
			// Tipologia joins the inherited hidden list, keeping it out of the editor.
			ret.AddRange(new string[] { "Tipologia" });
			return ret.ToArray<string>();
		}
		//IBill
		public string getBillName()
		{
			// For example a Codice of "C7" yields "Consulenza.C7".
			return objectName() + "." + Codice;
		}
		public string getVarDARE() //non attiva
		{
			return "";
		}
		public string getVarAVERE() //attiva
		{
			return "";
		}
		public double calcPagamento()
		{
			// Queries Saldaconto data by AVERE, Link and this job's link name and uses the second
			// element of the result; a null result counts as nothing paid.
			double[] d = component.getStatisticData2((int)zenlelixTypes.Saldaconto,
				"AVERE", "Link", getLinkName());
			if (d != null) return d[1];
			return 0;
		}
		//riepilogo 
		public int getNumAttività()
		{
			// Counts Lavorazione rows whose Link equals this job's link.
			return component.getDataCount((int)zenlelixTypes.Lavorazione, "Link", getLink());
		}
		public int getNumAddetti()
		{
			int n = 0;
			// Every linked object is cast to zenlelixLavorazione. A person on several work items is
			// counted once per item.
			zenlelixObject[] Attività = component.getObjects((int)zenlelixTypes.Lavorazione, "Link", getLink());
			if (!object.Equals(Attività, null))
				foreach (zenlelixObject Att in Attività)
				{
					n += ((zenlelixLavorazione)Att).getNumAddetti();
				}
			return n;
		}

		//GENERALE:
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Comune")][Category("A) Generale")]
		public string Comune { get { return getVarS("Comune"); } set { setVar("Comune", value); } }
		[Description("Indirizzo")][Category("A) Generale")]
		public string Indirizzo { get { return getVarS("Indirizzo"); } set { setVar("Indirizzo", value); } }

		//ANAGRAFICA:
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Cliente")][Category("B) Anagrafica")]
		public string Cliente { get { return getVarS("Cliente"); } set { setVar("Cliente", value); } }

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Responsabile")][Category("B) Anagrafica")]
		public string Responsabile { get { return getVarS("Responsabile"); } set { setVar("Responsabile", value); } }

		[Description("Ubicazione: Armadio/Scaffale")][Category("A) Generale")]
		public string Ubicazione { get { return getVarS("Ubicazione"); } set { setVar("Ubicazione", value); } }

		//COSTI:
		[Description("Importo")][Category("A) Generale")]
		public double Importo { get { return getVarD("Importo"); } set { setVar("Importo", value); } }

		//PAGAMENTI:
		[Description("Pagato [euro]")][Category("P) Pagamenti")]
		public double Pagato { get { return setVarD("Pagato", calcPagamento()); } }
		/// <summary>
		/// Absolute difference, so underpayment and overpayment both show as positive: Importo 1000
		/// with 300 paid gives 700, with 1200 paid gives 200. Each read recomputes the value and
		/// stores it through setVarD.
		/// </summary>
		[Description("Saldo [euro]")][Category("P) Pagamenti")]
		public double Saldo { get { return setVarD("Saldo", Math.Abs(calcPagamento() - Importo)); } }
		//RIEPILOGO   
		[Description("Numero di attività nella consulenza")][Category("R) Riepilogo")]
		public int Attività { get { return setVarI("Attività", getNumAttività()); } }
		/// <summary>
		/// Read-only; each read walks every linked work item through getNumAddetti.
		/// </summary>
		[Description("Numero di risorse umane coinvolte nella consulenza")][Category("R) Riepilogo")]
		public int Addetti { get { return setVarI("Addetti", getNumAddetti()); } }

		//Imposta elenco campi per default - OVERRIDE in caso contrario
		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			// Only the default list view (cmd 1, mode 0) gets this semicolon-separated column
			// order; other commands pass through unchanged.
			if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Codice;Data;Descrizione;Cliente;Stato;Avanzamento;Importo;Pagato;Saldo";
			return ac;
		}
		//command - necessita ereditata
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);

			if (key.Equals("Attività"))
			{
				// The static link is set before switchCommand so it is already in place when the
				// Lavorazione list opens, and it stays set after this method returns.
				zenlelixActivity._linkProcess = this.getLink();
				zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
				ac.cmd = 54;
				ac.ot_type = (int)zenlelixObject.zenlelixTypes.Lavorazione;
				ac.title = "Attività";
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = (int)zenlelixObject.zenlelixIconsType.Edile;
				component.switchCommand(ac);
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

	}
}
