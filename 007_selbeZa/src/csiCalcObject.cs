using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;


#if nanoCAD1
using HostMgd.ApplicationServices;
using HostMgd.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using HostMgd.Runtime;
#elif nanoCAD
using Teigha.DatabaseServices;
using Teigha.Runtime;
using DatabaseServices = Teigha.DatabaseServices;
using Application = HostMgd.ApplicationServices.Application;

#elif ACAD && CIVIL
using RXClass = Autodesk.AutoCAD.Runtime.RXClass;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
#elif ACAD
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
#endif

namespace selbeZa
{
    public class csiCalcObject : csiObject
    {

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(this.csiType(), "");
        }

        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ch_cmd = base.getCommands();
            csiActionCommand ac = null;

            //comandi sul form
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = ch_cmd.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = this.csiType();
            ac.title = "Aggiorna";
            ac.icon = (int)StandardIcon.Retry;
            ac.bDataEditView = true;
            ch_cmd.Add(ac.title, ac);

            return ch_cmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sCommand = component.getCommandKey(getCommands(), action);
           
            //evento ok valori tabella
            if (action == (int)csiActionCommand.ActCmd.EVENT_ON_EXIT)
            {
                recalc(param3);
                return true;
            }
            //se premuto pulsante aggiorna...
            else if (sCommand.Equals("Aggiorna"))
            {
                recalc("@refresh");
                component.UpdateDataEditViews(this);
                return true;
            }
            else
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1)]
        public string Nome
        {
            get { return (getVarS("Nome")); }
            set { setVar("Nome", value); }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(2, 2)]
        public string Descrizione
        {
            get { return (getVarS("Descrizione")); }
            set { setVar("Descrizione", value); }
        }


        public const string catGenerale = "A) Generale";
        public csiCalcObject(csiComponent component) : base(component, 0) { }
        public csiCalcObject(csiComponent component, int index) : base(component, index) { }
    }
}
