/*
 * Single-instance object of type 5054 that holds only a Nome property, guarded by checkPrimaryKey
 * as in the node base. It offers an empty command set, its check always returns false, and
 * ExecuteAction handles nothing and returns false. None of its constructors calls init.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using csiExt;

namespace selbeZa
{
    public class csiSistemaFognatura : csiObject
    {
        /// <summary>
        /// This constructor passes index 0 explicitly to the base, whereas the node classes pass
        /// the component alone.
        /// </summary>
        public csiSistemaFognatura(csiComponent component) :
            base(component,0)
        {
        }

        public csiSistemaFognatura(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiSistemaFognatura(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }



        public override String objectName() { return "SistemaFognatura"; }
        public override int csiType() { return 5054; }

        public override Boolean isSingle()
        {
            return true;
        }

        public virtual bool check()
        {
            return false;
        }

        public override int getIcon(int mode)
        {
            return 176;
        }

        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = new Dictionary<String, csiActionCommand>();
            return cmds;
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value))setVar("Nome", value); else showPrimaryKey("Nome"); } }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return false;
        }
    }
}
