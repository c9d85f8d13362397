/*
 * A condition object of type 243 with a name, a multiline description and a read-only Verifica
 * value. Its commands add, to the inherited ones, a "Risultati" view command for type 244 objects
 * that is shown in the data edit view. The one-argument constructor skips init and the index
 * constructor always calls it. The three-argument form calls init only when bInit is true.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCondition : csiObject
	{
		#region COSTRUTTORI
		public csiCondition(csiComponent component):base(component, 0) { }
		public csiCondition(csiComponent component, int index):base(component, index) { init(); }
		public csiCondition(csiComponent component, int index, bool bInit):base(component, index) {
			if (bInit) init();
		}
		#endregion

		#region METODI-VIRTUALI
		public override void setDefault() {
			base.setDefault();
		}
		public override void init() {
			base.init();
		}
		public override string objectName() { return "Condizione"; }
		public override string objectListName() { return "Condizioni"; }
		public override int csiType() { return 243; }
		public override int getIcon(int mode) { return csiIcons.Condition; }

		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> dict = base.getCommands();
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = csiActionCommand.cmdView;
			// 244 is the type that zenlelixConditionRec reports, so this command lists those
			// records.
			ac.ot_type = 244;
			ac.icon = csiIcons.execute;
			ac.bDataEditView = true;
			ac.title = "Risultati";
			dict.Add(ac.title, ac);
			return dict;
		}
		#endregion

		#region PROPRIETA
		[Description("Nome")]
		[Category("A) Generale")]
		[Position(1, 1, 1)]
		public string Nome {
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione dell'impianto")]
		[Category("A) Generale")]
		[Position(2, 2, 2)]
		public string Descrizione {
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		[Description("Stato della verifica")]
		[Category("A) Generale")]
		public string Verifica {
			// With no setter the grid shows this value as read-only, and nothing in this class
			// writes the "Verifica" variable.
			get { return getVarS("Verifica"); }
		}
		#endregion
	}
}
