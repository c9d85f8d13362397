/*
 * Represents a construction job as a process whose Costo comes from its linked Lavorazione items
 * and whose Importo adds overhead and profit percentages to that cost. It implements IBill, and
 * Pagato, Saldo, Attività and Addetti are recomputed from component data on each read. copyFrom
 * can clone the source job's work items and relink them here. Commands open the work-item list,
 * with the static zenlelixActivity._linkProcess set first, or a schedule view, with the static
 * zenlelixCronoprogramma.ot_type and the schedule object's Link set before switching. init
 * replaces the state list shared through zenlelixProcess.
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
	/// zenlelixCostruzione
	/// </summary>
	public class zenlelixCostruzione : zenlelixProcess, IBill
	{ 
		//constructors
		public zenlelixCostruzione(zenlelixComponent component) : base(component, 0) { } // create 
		/// <summary>
		/// Unlike the single-argument form, these run init, which also resets the shared state
		/// list.
		/// </summary>
		public zenlelixCostruzione(zenlelixComponent component, int index) : base(component, index) { init(); }
		public zenlelixCostruzione(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault()
		{
			// Base defaults first, then a fresh Codice with prefix "C" from component.getNextName.
			base.setDefault();
			//extra
			Codice = component.getNextName(zenlelixType(), "Codice", "C");

		}
		public override void init()
		{
			base.init();
			// Static, so this list is shared by every zenlelixProcess and holds the states of
			// whichever subclass ran init last.
			zenlelixProcess._ListofStato = new string[] { "preventivo", "in corso", "completato", "sospeso", "annullato" };
		}

		//i virtual
		public override string objectName() { return "Costruzione"; }
		public override string objectListName() { return "Costruzioni"; }
		public override int zenlelixType() { return (int)zenlelixTypes.Costruzione; }
		/// <summary>
		/// Names Lavorazione as the activity type of this process.
		/// </summary>
		public override int getActivityType() { return (int)zenlelixTypes.Lavorazione; }

		public override string find(object sender, string varname, string value) //sender=this
		{
			if (varname.Equals("Comune"))
			{
				// A cancelled or index-0 pick returns the current value, so Comune is kept;
				// Responsabile and Cliente below return empty instead and are cleared.
				zenlelixComune e = (zenlelixComune)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixTypes.Comune, "", true);
				if (e != null && e.index > 0) return e.Nome;
				return value;
			}
			else if (varname.Equals("Responsabile"))
			{
				zenlelixAddetto e = (zenlelixAddetto)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixTypes.Addetto, "", true);
				if (e != null && e.index > 0) return e.Nominativo;
				return "";
			}
			else if (varname.Equals("Cliente"))
			{
				zenlelixCliente e = (zenlelixCliente)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixTypes.Cliente, "", true);
				if (e != null && e.index > 0) return e.Codice;
				return "";
			}
			return base.find(sender, varname, value);
		}
		public override double calc(object sender, string varname, double value) //sender=this
		{
			// Costo is pulled from the linked work items through calcCosti; any other variable
			// keeps the value passed in.
			if (varname == "Costo") return calcCosti();
			return value;
		}
		public override string[] getHideProperties()
		{
			// Tipologia is appended to the inherited hidden properties.
			return new List<string>(base.getHideProperties()) { "Tipologia" }.ToArray();
		}
		// send sciezione to print
		public override void setPrintObjectOption(int mode, zenlelixPrintDocument print)
		{
			// The print document gets a filter for Lavorazione rows whose Link matches this job.
			print.addFilter((int)zenlelixTypes.Lavorazione, "Link='" + getLink() + "'");
		}

		//basic
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			// Scalar fields are copied first, so declining the prompt below still leaves them
			// copied.
			base.copyFrom(zenlelixObj);
			zenlelixCostruzione source = (zenlelixCostruzione)zenlelixObj;
			Comune = source.Comune;
			Indirizzo = source.Indirizzo;
			Cliente = source.Cliente;
			Responsabile = source.Responsabile;
			Importo = source.Importo;
			Note = source.Note;
			//....
			zenlelixObject[] Attività = component.getObjects((int)zenlelixTypes.Lavorazione, "Link", source.getLink());
			if (Attività != null && Attività.Length > 0)
			{
				// The question appears only when the source has at least one work item; answering
				// no returns without copying any.
				if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "Copiare anche le lavorazioni(" + Attività.Length.ToString() + ")?")) return;
				foreach (zenlelixObject oAttività in Attività)
				{
					zenlelixLavorazione Att0 = oAttività as zenlelixLavorazione;
					// Each copy gets a new code from getNextName and the source item's title,
					// description, dates and cost; Link is then pointed at this job so the copies
					// count here and not under the source.
					zenlelixLavorazione Att = (zenlelixLavorazione)zenlelixLavorazione.add(component,
						component.getNextName((int)zenlelixTypes.Lavorazione, ""),
						Att0.Titolo,
						Att0.Descrizione,
						Att0.DataInizio,
						Att0.DataFine,
						Att0.Costo);
					if (!object.Equals(Att, null))
					{
						Att.Link = getLink();
					}
				}
			}
		}

		public override bool recalc(string name)
		{
			// Example: Costo 10000, SpeseGenerali 15, Utile 10 gives 10000 * 1.15 * 1.10 = 12650;
			// the percentages compound rather than add.
			setVarD("Importo", Costo * (1.0 + (SpeseGenerali / 100)) * (1.0 + (Utile / 100)));
			return true;
		}
		#region Costo
		public double calcCosti()
		{
			// Uses the second element of the statistics for the Costo field of Lavorazione rows
			// linked here; a null result gives 0.
			double[] d = component.getStatisticData2((int)zenlelixTypes.Lavorazione, "Costo", "Link", getLink());
			if (d != null) return d[1];
			return 0;
		}
		#endregion Costo
		#region utility

		//IBill
		public string getBillName()
		{
			// For example a Codice of "C3" yields "Costruzione.C3".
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
			// Queries Movimento data with Importo, AVERE and this job's link name and takes the
			// second element; null counts as nothing paid.
			double[] d = component.getStatisticData2((int)zenlelixTypes.Movimento, "Importo", "AVERE", getLinkName());
			if (!object.Equals(d, null)) return d[1];
			return 0;
		}
		//riepilogo 
		public int getNumAttività()
		{
			return component.getDataCount((int)zenlelixTypes.Lavorazione, "Link", getLink());
		}
		public int getNumAddetti()
		{
			int n = 0;
			// Each linked object is cast to zenlelixLavorazione, and a person on several work
			// items is counted once per item.
			zenlelixObject[] Attività = component.getObjects((int)zenlelixTypes.Lavorazione, "Link", getLink());
			if (!object.Equals(Attività, null))  //Arrays
				foreach (zenlelixObject Att in Attività)
				{
					n += ((zenlelixLavorazione)Att).getNumAddetti();
				}
			return n;
		}
		#endregion utility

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
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[Description("Costo")][Category("A) Generale")]
		public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }
		/// <summary>
		/// Plain percentage: 15 means 15%, turned into a factor of 1.15 by recalc.
		/// </summary>
		[Description("Spese generali in %")][Category("A) Generale")]
		public double SpeseGenerali { get { return getVarD("SpeseGenerali"); } set { setVar("SpeseGenerali", value); } }
		[Description("Utile in %")][Category("A) Generale")]
		public double Utile { get { return getVarD("Utile"); } set { setVar("Utile", value); } }
		/// <summary>
		/// Has a setter and a calc editor, but recalc overwrites it from Costo, SpeseGenerali and
		/// Utile.
		/// </summary>
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Description("Importo")][Category("A) Generale")]
		public double Importo { get { return getVarD("Importo"); } set { setVar("Importo", value); } }

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Position(4, 4)]
		[Description("Descrizione")][Category("A) Generale")]
		public string Note { get { return getVarS("Note"); } set { setVar("Note", value); } }

		//PAGAMENTI:
		[Description("Pagato [euro]")][Category("P) Pagamenti")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pagato { get { return setVarD("Pagato", calcPagamento()); } }
		/// <summary>
		/// Absolute difference: Importo 12650 with 5000 paid gives 7650, and overpaying by 100 also
		/// gives 100.
		/// </summary>
		[Description("Saldo [euro]")][Category("P) Pagamenti")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Saldo { get { return setVarD("Saldo", Math.Abs(calcPagamento() - Importo)); } }
		//RIEPILOGO   
		[Description("Numero di attività nella consulenza")][Category("R) Riepilogo")]
		public int Attività { get { return setVarI("Attività", getNumAttività()); } }
		[Description("Numero di risorse umane coinvolte nella consulenza")][Category("R) Riepilogo")]
		public int Addetti { get { return setVarI("Addetti", getNumAddetti()); } }

		//command
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> ret = base.getCommands();
			zenlelixActionCommand c = null;
			c = new zenlelixActionCommand(component, this);
			// Numbered right after the inherited commands, keyed by its title.
			c.cmd = ret.Count + 1;
			c.bSend2obj = true;
			c.ot_type = (int)zenlelixObject.zenlelixTypes.ChronoProgram;
			c.objID = 1;
			c.icon = (int)zenlelixObject.zenlelixIconsType.Lavoro;
			c.title = "Cronoprogramma";
			c.bDataListView = true;
			// Flagged to work without a selected object and from the list.
			c.bNoObjAction = true;
			c.bListAction = true;
			ret.Add(c.title, c);
			return ret;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt to map the numeric action back to a title.
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Attività"))
			{
				// Set before switchCommand so the Lavorazione list opens with this job's link
				// already in place.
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
			if (key.Equals("Cronoprogramma"))
			{
				// The static type and the schedule object's Link must both be set before the
				// switch so the view shows this job's work items; schedule object 1 is reused for
				// every job.
				zenlelixCronoprogramma.ot_type = (int)zenlelixTypes.Lavorazione;
				zenlelixCronoprogramma chrono = (zenlelixCronoprogramma)component.getObject((int)zenlelixTypes.ChronoProgram, 1);
				if (chrono != null)
				{
					chrono.Link = this.getLink();
					zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
					// If no schedule object is found nothing opens, yet true is still returned so
					// the base does not handle the action.
					ac.cmd = 6;
					ac.ot_type = (int)zenlelixObject.zenlelixTypes.ChronoProgram;
					ac.objID = 1; //id
					ac.title = "Cronoprogramma";
					component.switchCommand(ac);
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		//Imposta elenco campi per default - OVERRIDE in caso contrario
		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			// Only the default list view (cmd 1, mode 0) gets these columns.
			if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Data;Codice;Descrizione;Stato;Avanzamento;Importo";
			return ac;
		}
	}
}
