/*
 * Models a work item under a process, with code, title, description, dates, duration and cost, and
 * a level layout of Opera, Unità and Titolo for hierarchical views. add builds and registers a new
 * item and derives its duration from the dates. Removing an item also removes the ActivityCost
 * lines whose Link equals its link, and editing the title fills an empty description.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml.Serialization;

using Google.Maps;
using Google.Maps.Direction;

namespace selbeZa
{
	/// <summary>
	/// csiLavorazione
	/// </summary>
	public class csiLavorazione : csiActivity
	{
		//constructors
		public csiLavorazione(csiComponent component) : base(component, 0) { } // create 
		public csiLavorazione(csiComponent component, int index) : base(component, index) { init(); }
		public csiLavorazione(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		public override void init()
		{
			base.init();
		}

		//i virtual
		public override string objectName() { return "Lavorazione"; }
		public override string objectListName() { return "Lavorazioni"; }
		public override int csiType() { return (int)csiTypes.Lavorazione; }
		public override int getIcon(int mode) { return (int)csiIconsType.Elmetto; }
		//statics
		public static new csiWp add(csiComponent component, string codice, string titolo, string descrizione, DateTime DataIni, DateTime DataEnd, double costo)
		{
			// Pos takes the ID assigned to the new object, so items sort in creation order until
			// moved.
			csiLavorazione att = (csiLavorazione)component.getObject((int)csiTypes.Lavorazione);
			att.createDataRow();
			att.setDefault();
			att.Codice = codice;
			att.Titolo = titolo;
			att.Descrizione = descrizione;
			att.DataInizio = DataIni;
			att.DataFine = DataEnd;
			att.Pos = att.ID;
			att.Costo = costo;
			TimeSpan t = DataEnd - DataIni;
			// Counts both ends: dates two days apart give 3, the same day gives 1. t.Days drops
			// any partial day.
			att.Durata = (int)t.Days + 1;
			component.addNewObject(att);

			return att;
		}
		//virtual IFaseLavoro
		public override string[] getVarsLevel() { return new string[] { "Opera", "Unità", "Titolo" }; }
		public override string getVarPos() { return "Pos"; }
		public override int[] getIconsLevel() { return new int[] { (int)csiIconsType.CascoAlto, (int)csiIconsType.Triangolo, getIcon(0) }; }

		#region basics

		public override int onRemoving()
		{
			int nDeleted = 0;
			//Costi
			component.onRemoving((int)csiTypes.ActivityCost, "Link", getLink());
			nDeleted += component.removeObjects((int)csiTypes.ActivityCost, "Link", getLink());
			return nDeleted;
		}
		public override void onAfterInsert(string mode)
		{
			base.onAfterInsert(mode);
			// Outside loading, items with extension "cantiere" are linked to "PROGETTO"; an empty
			// or "0" description then takes the title.
			if (!mode.Equals("loading") && this.getExt().Equals("cantiere"))
				Link = "PROGETTO";
			if (Descrizione.Equals("") || Descrizione.Equals("0")) Descrizione = Titolo;
		}
		#endregion

		#region others

		//Costi
		public int getNumAddetti()
		{
			// Counts Addetto associations of kind "Includi in" naming this item.
			return component.queryAssociazioni("Addetto", "Includi in", getAssociationName()).Length;
		}
		//calcolato
		public void updateCosto()
		{
			// Passes the current Costo to calc and stores whatever it returns.
			setVar("Costo", calc(this, "Costo", Costo));
		}
		#endregion

		//command
		//Imposta elenco campi per default - OVERRIDE in caso contrario
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Codice;Titolo;Descrizione;DataInizio;DataFine;Durata;Costo;Classificazione";
			return ac;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 99 is handled here in full and never reaches the base; the description is
			// filled only when the edited field is Titolo and Descrizione is empty.
			if (action == 99)	//onEndEdit
			{
				//set descrizione=titolo se Descrizione==""
				if (param3.Equals("Titolo") && Descrizione.Equals("")) Descrizione = Titolo;
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
	}
}
