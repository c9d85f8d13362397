/*
 * A calculation object that is single and takes a generated name when set to defaults. It adds one
 * command, titled "Aggiorna", to the inherited command set. ExecuteAction first turns the action
 * number back into a command key through getCommands. Action 99 passes param3 straight to recalc.
 * The "Aggiorna" key runs recalc with "@refresh" and then refreshes the data edit views. Every
 * other action goes to the base class.
 */
using System;
using System.Drawing.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCalcObject : csiObject
	{
		public const string catGenerale = "A) Generale";
		#region COSTRUTTORI
		public csiCalcObject(csiComponent component) : base(component, 0) { }
		public csiCalcObject(csiComponent component, int index) : base(component, index) { }
		#endregion

		#region METODI-VIRTUALI
		public override void setDefault() {
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
		}
		public override bool isSingle() {
			return true;
		}

		public override Dictionary<string, csiActionCommand> getCommands() {


			Dictionary<string, csiActionCommand> dict = base.getCommands();

			csiActionCommand ac = null;

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			// The number is one past the count of inherited commands, so with three base commands
			// it is 4. ExecuteAction maps that number back to the "Aggiorna" key.
			ac.cmd = dict.Count + 1;
			ac.bRefreshView = false;
			ac.ot_type = csiType();
			ac.title = "Aggiorna";
			ac.icon = csiIcons.Arrow6;
			ac.bDataEditView = true;
			dict.Add(ac.title, ac);

			return dict;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			string cmd = component.getCommandKey(getCommands(), action);
			// Action 99 is tested before the key, so it reaches recalc with the caller's param3
			// whatever key the lookup found.
			if (action == 99) {
				recalc(param3);
				return true;
			} else if (cmd.Equals("Aggiorna")) {
				recalc("@refresh");
				component.UpdateDataEditViews(this);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion

		#region PROPRIETA
		[Description("Nome")]
		[Category(catGenerale)]
		[Position(1, 1)]
		public string Nome {
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category(catGenerale)]
		[Position(2, 2)]
		public string Descrizione {
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		#endregion
	}
}
