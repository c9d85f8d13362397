/*
 * Defines a single top-level water-system object of type 5050 that carries only a name. It offers
 * no commands and handles no actions. Its Nome setter rejects names that fail the primary-key
 * check.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSistemaAcquedotto : csiObject
    {
        public csiSistemaAcquedotto(csiComponent component) : base(component, 0)
        {
        }

        public csiSistemaAcquedotto(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "SistemaAcquedotto";
        }

        public override int csiType()
        {
            return 5050;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Always reports false; derived classes can override it.
        /// </summary>
        public virtual bool check()
        {
            return false;
        }

        public override int getIcon(int mode)
        {
            return 176;
        }

        /// <summary>
        /// Returns an empty dictionary, so no commands are offered.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dictionary = new Dictionary<string, csiActionCommand>();
            return dictionary;
        }

        [Category("A) Generale")]
        [Description("Nome")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return this.getVarS("Nome");
            }
            set
            {
                // Stores the name only when checkPrimaryKey accepts it. Otherwise the value is
                // dropped and showPrimaryKey is called instead.
                if (this.checkPrimaryKey("Nome", value))
                    this.setVar("Nome", value);
                else
                    this.showPrimaryKey("Nome");
            }
        }

        /// <summary>
        /// Reports every action as not handled and never calls the base handler.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return false;
        }
    }
}
