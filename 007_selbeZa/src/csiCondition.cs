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
    public class csiCondition : csiObject
    {


        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
         

        }

        public override string objectName()
        {
            return "Condizione"; // mettere al singolare
        }

        public override string objectListName()
        {
            return "Condizioni"; //mettere al plurale
        }

        public override int csiType()
        {
            return 243;

        }

        public override int getIcon(int mode)
        {
            return 264;
        }




        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1, 1)]
        public String Nome
        {
            get { return (getVarS("Nome")); }
            set { setVar("Nome", value); }
        }


        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione dell'impianto")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(2, 2, 2)]
        public String Descrizione
        {
            get { return (getVarS("Descrizione")); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.Description("Stato della verifica")]
        [System.ComponentModel.Category("A) Generale")]
        public String Verifica
        {
            get { return (getVarS("Verifica")); }
        }

        public csiCondition(csiComponent component) : base(component, 0) { }
        public csiCondition(csiComponent component, int index) : base(component, index) { init(); }
        public csiCondition(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }


        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ch_cmd = base.getCommands();

            //comandi sul subaggregato
            csiActionCommand ac = new csiActionCommand(component, this);

            ac.cmd = 1;
            ac.ot_type = 244;
            ac.icon = (int)StandardIcon.Search;
            ac.bDataEditView = true;
            ac.title = "Risultati";
            ch_cmd.Add(ac.title, ac);
            return ch_cmd;
        }
    }
}
