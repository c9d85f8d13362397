/*
 * Defines a single maintenance-plan object identified by a Nome that is checked as a primary key
 * before being stored. Its one command opens a hierarchy search over element groups, and
 * ExecuteAction passes every action on to the base class.
 */
namespace selbeZa
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using ComponentModel = System.ComponentModel;

    public class csiPianoManutenzione : csiObject
    {
         public csiPianoManutenzione(csiComponent component) : base(component, 0)
        {
        }

        public csiPianoManutenzione(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// init is empty in this class, so passing bInit true adds nothing beyond the base
        /// constructor.
        /// </summary>
        public csiPianoManutenzione(csiComponent component, int index,bool bInit)
          : base(component, index)
        {
            if (bInit) this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
        }

        public override string objectName()
        {
            return "PianoManutenzione";
        }

        public override int csiType()
        {
            return 3329;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return (int)csiComponent.Icone.PianoManutenzione;
        }

        /// <summary>
        /// Returns one command, keyed by its title "Elementi". It asks for a hierarchy search over
        /// GruppoElementi objects with bDataEditView set to true.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiComponent.ActionCommand.CercaGerarchia;
            cmd.ot_type = (int)csiComponent.csiType.GruppoElementi;
            cmd.icon = (int)csiComponent.Icone.Elementi;
            cmd.bDataEditView = true;
            cmd.title  = "Elementi";
            cmds.Add(cmd.title, cmd);


            return cmds;
        }


        /// <summary>
        /// Looks up the command key for action, but all handling is left to the base
        /// implementation.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2 , string param3 )
        {
            string cmdname = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [Description("Nome"), ComponentModel.Category("A) Generale"), Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return this.getVarS("Nome");
            }
            set
            {

                // A value rejected by checkPrimaryKey is not stored; showPrimaryKey is called
                // instead, and the previous name stays.
                if (checkPrimaryKey("Nome", value))
                    this.setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

    }
}
