/*
 * Models one cost line attached to an activity through Link, keeping every field as a named
 * variable of the base object and deriving Importo from a fixed cost, a labour part and a
 * materials part. New lines come from add, which takes a fresh instance from the component, fills
 * it, runs recalc and only then hands it to addNewObject. setDefault seeds values from the
 * component's object for this type and from the static _linkActivity. Three commands open
 * association lists for staff, materials and equipment filtered on this line's link name, and
 * onRemoving deletes those same associations when the line is removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Security.AccessControl;
using System.CodeDom;

namespace selbeZa
{
	public class csiActivityCost : csiObject
	{
		/// <summary>
		/// The leading letters keep the categories in A-to-E order when the property grid sorts
		/// them alphabetically.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catCostoFisso = "B) Costo fisso";
		public const string catManodopera = "C) Manodopera";
		public const string catMateriali = "D) Materiali, noli o servizi";
		public const string catRiepilogo = "E) Riepilogo";
		/// <summary>
		/// Static and shared by every instance; while it is not empty, setDefault writes it into
		/// Link of each line set to defaults, until it is set back to empty.
		/// </summary>
		public static string _linkActivity = "";

		/// <summary>
		/// Index 0 and no init call, unlike the other two constructors.
		/// </summary>
		public csiActivityCost(csiComponent component) : base(component, 0) { }
		public csiActivityCost(csiComponent component, int index) : base(component, index) { init(); }
		public csiActivityCost(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault()
		{
			base.setDefault();
			// The copy comes first because copyFrom also writes Link; the static link is applied
			// after it so a non-empty _linkActivity wins over the copied value.
			copyFrom(component.getObject(csiType()));
			if (!_linkActivity.Equals("")) Link = _linkActivity;
		}
		public override void init()
		{
			base.init();
		}

		//statics
		public static csiActivityCost add(csiComponent component, string link, string descrizione,
			double costo, double ore, int risorse, double tariffa, double qta, double prezzo)
		{
			// The data row is created before defaults and fields are written; the explicit link
			// argument then replaces whatever setDefault put into Link, including _linkActivity.
			csiActivityCost costo2add = (csiActivityCost)component.getObject((int)csiTypes.ActivityCost);
			costo2add.createDataRow();
			costo2add.setDefault();
			costo2add.Link = link;
			costo2add.Descrizione = descrizione;
			costo2add.Costo = costo;
			costo2add.Ore = ore;
			costo2add.Risorse = risorse;
			costo2add.Tariffa = tariffa;
			costo2add.Qta = qta;
			costo2add.Prezzo = prezzo;
			// recalc runs before addNewObject, so Importo is already filled when the line reaches
			// the component.
			costo2add.recalc("@add");
			component.addNewObject(costo2add);

			return costo2add;
		}

		//i virtual
		public override string objectName() { return "ActivityCost"; }
		public override string objectListName() { return "Costi"; }
		public override int getIcon(int mode) { return 118; }
		public override int csiType() { return (int)csiTypes.ActivityCost; }

		//i basics
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiActivityCost source = (csiActivityCost)csiObj;
			Descrizione = source.Descrizione;
			Costo = source.Costo;
			Ore = source.Ore;
			Tariffa = source.Tariffa;
			Qta = source.Qta;
			Prezzo = source.Prezzo;
			Link = source.Link;
		}
		public override csiCheck getCheck(checkMode mode)
		{
			csiCheck check = csiCheck.getTrue();
			return check;
		}
		public override bool recalc(string name)
		{
			// Example: Costo 100, Ore 8, Risorse 2, Tariffa 25, Qta 10, Prezzo 3 gives 100 +
			// 8*2*25 + 10*3 = 530. Any part left at zero simply drops out.
			setVarD("Importo", Costo + (Ore * Risorse * Tariffa) + (Qta * Prezzo));
			return true;
		}

		///DATABASE

		public override int onRemoving()
		{
			// Targets the Association rows whose Link2 equals this line's link name, the same rows
			// the three commands filter on; component.onRemoving is notified first, then
			// removeObjects deletes them and its count is returned.
			int nDeleted = 0;
			component.onRemoving((int)csiTypes.Association, "Link2", getLinkName());
			nDeleted += component.removeObjects((int)csiTypes.Association, "Link2", getLinkName());
			return nDeleted;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> ret = base.getCommands();
			csiActionCommand c = null;
			c = new csiActionCommand(component, this);
			// Numbering continues after the inherited commands: with 4 base entries the three
			// added here get 5, 6 and 7. Entries are keyed by title, so a base command with the
			// same title would make Dictionary.Add throw.
			c.cmd = ret.Count + 1;
			c.bSend2obj = true;
			c.ot_type = (int)csiTypes.Association;
			c.objID = 1;
			c.icon = (int)csiObject.csiIconsType.Casco;
			c.title = "Addetti";
			c.bDataListView = true;
			ret.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.cmd = ret.Count + 1;
			c.bSend2obj = true;
			c.ot_type = (int)csiTypes.Association;
			c.objID = 1;
			c.icon = (int)csiObject.csiIconsType.ScatolaMosaico;
			c.title = "Materiali";
			c.bDataListView = true;
			ret.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.cmd = ret.Count + 1;
			c.bSend2obj = true;
			c.ot_type = (int)csiTypes.Association;
			c.objID = 1;
			c.icon = (int)csiObject.csiIconsType.Trivella;
			c.title = "Attrezzature";
			c.bDataListView = true;
			ret.Add(c.title, c);

			return ret;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt on each call to map the numeric action back to a title;
			// titles not handled here fall through to the base.
			string keyAC = component.getCommandKey(getCommands(), action);

			if (keyAC.Equals("Addetti"))
			{
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.cmd = 1;
				ac.ot_type = (int)csiTypes.Association;
				// The filter selects associations of this kind tied to this line's link name, and
				// csiAssociazione.set receives the same kind, link name and the type at the other
				// end before the list is switched in.
				ac.filter = "Tipo='AddettoInLavorazione' AND Link2='" + getLinkName() + "'";
				ac.title = keyAC;
				csiAssociazione.set("", "AddettoInLavorazione", getLinkName(), (int)csiTypes.Addetto);
				component.switchCommand(ac);
				return true;
			}
			if (keyAC.Equals("Materiali"))
			{
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.cmd = 1;
				ac.ot_type = (int)csiTypes.Association;
				ac.filter = "Tipo='MaterialeInLavorazione' AND Link2='" + getLinkName() + "'";
				ac.title = keyAC;
				csiAssociazione.set("", "MaterialeInLavorazione", getLinkName(), (int)csiTypes.Materiale);
				component.switchCommand(ac);
				return true;
			}
			if (keyAC.Equals("Attrezzature"))
			{
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.cmd = 1;
				ac.ot_type = (int)csiTypes.Association;
				ac.filter = "Tipo='AttrezzaturaInLavorazione' AND Link2='" + getLinkName() + "'";
				ac.title = keyAC;
				csiAssociazione.set("", "AttrezzaturaInLavorazione", getLinkName(), (int)csiTypes.Attrezzatura);
				component.switchCommand(ac);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")][Category(csiActivityCost.catGenerale)][Position(1, 1)]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

		[Description("Costo fisso")][Category(csiActivityCost.catCostoFisso)]
		public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }

		[Description("Numero di ore per ogni risorsa")][Category(csiActivityCost.catManodopera)]
		public double Ore { get { return getVarD("Ore"); } set { setVar("Ore", value); } }

		[Description("Numero di risorse")][Category(csiActivityCost.catManodopera)]
		public double Risorse { get { return getVarD("Risorse"); } set { setVar("Risorse", value); } }

		[Description("Tariffa media per le risorse")][Category(csiActivityCost.catManodopera)]
		public double Tariffa{ get { return getVarD("Tariffa"); } set { setVar("Tariffa", value); } }

		[DisplayName("Quantità")]
		[Description("Quantità di materiali/noli/servizi")][Category(csiActivityCost.catMateriali)]
		public double Qta { get { return getVarD("Qta"); } set { setVar("Qta", value); } }

		[Description("Prezzo relativo alla quantità di materiali/noli/servizi")][Category(csiActivityCost.catMateriali)]
		public double Prezzo { get { return getVarD("Prezzo"); } set { setVar("Prezzo", value); } }


		[Description("Importo pari a: costo+Ore*Risorse*Tariffa+Quantità*Prezzo")][Category(csiActivityCost.catRiepilogo)]
		public double Importo { get { return getVarD("Importo"); } }
	}
}
