/*
 * A calculation template of type 3500. On defaults it copies from the object that
 * component.getObject returns for its type, then takes a fresh generated name. Insert checks
 * reject a duplicate or empty name, and other check modes always pass. Action 99 returns recalc's
 * result, which is always false here, and other actions go to the base implementation.
 */
using System;
using System.Drawing.Text;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
	public class zenlelixCalcTemplate : zenlelixCalcObject
	{
		#region COSTRUTTORI
		public zenlelixCalcTemplate(zenlelixComponent component):base(component, 0) { }
		public zenlelixCalcTemplate(zenlelixComponent component, int index):base(component, index) { }
		public zenlelixCalcTemplate(zenlelixComponent component, int index, bool bInit):base(component, index) { }
		#endregion

		#region METODI-VIRTUALI
		public override void setDefault() {
			base.setDefault();
			copyFrom(component.getObject(zenlelixType()));
			// The name is set after copyFrom, so the copied object's name is replaced by a new
			// one.
			Nome = component.getNextName(zenlelixType(), "");;
		}
		public override string objectName() { return "CalcTemplate"; }
		public override int zenlelixType() { return 3500; }
		public override int getIcon(int mode) { return zenlelixIcons.calculator; }

		public override zenlelixCheck getCheck(zenlelixObject.checkMode mode) {
			if (mode == zenlelixObject.checkMode.insert) {
				// The duplicate test runs first, so an empty name that already exists in the data
				// is reported as used rather than as unassigned.
				if (0 < component.getDataCount(zenlelixType(), "Nome", Nome)) {
					return zenlelixCheck.getFalse("Nome già utilizzato");
				}
				if ((Nome.Equals(""))) {
					return zenlelixCheck.getFalse("Nome non assegnato");
				}
				zenlelixCheck.getTrue();
			}
			return zenlelixCheck.getTrue();
		}
		
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			component.getCommandKey(getCommands(), action);
			if (action == 99) {
				return recalc(param3);
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override bool recalc(string name) {
			return false;
		}
		#endregion
	}
}
