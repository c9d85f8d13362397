/*
 * A single-instance maintenance plan object, identified by a Nome that must pass the component's
 * primary-key check. Its only action, "Elementi" (code 78), targets object type 473 and opens in
 * the data edit view. ExecuteAction looks the action up among these commands, then leaves the
 * handling to the base class.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixPianoManutenzione : zenlelixObject
    {
        public zenlelixPianoManutenzione(zenlelixComponent component) : base(component, 0) { }
        public zenlelixPianoManutenzione(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixPianoManutenzione(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Empty override, so base.init is not run even when the three-argument constructor asks
        /// for init.
        /// </summary>
        public override void init()
        {
        }

        public override string objectName() { return "PianoManutenzione"; }

        public override int zenlelixType() { return 3329; }
        public override bool isSingle() { return true; }

        public override int getIcon(int mode) { return 1190; }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> d = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = null;

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 78;
            cmd.ot_type = 473;
            cmd.icon = 251;
            cmd.bDataEditView = true;
            cmd.title = "Elementi";
            d.Add(cmd.title, cmd);

            return d;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

 
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A value that checkPrimaryKey rejects is not stored; showPrimaryKey is called
            // instead.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }


    }
}
