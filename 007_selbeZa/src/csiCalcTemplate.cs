using System;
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
    public class csiCalcTemplate : csiCalcObject
    {
       
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "");

        }

        public override string objectName()
        {
            return "CalcTemplate";
        }


        public override int csiType()
        {
            return 3500;
        }

        public override int getIcon(int mode)
        {
            return 1190;
        }


        public csiCalcTemplate(csiComponent component) : base(component, 0) { }
        public csiCalcTemplate(csiComponent component, int index) : base(component, index) { }
        public csiCalcTemplate(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert)
            {
                if (component.getDataCount(this.csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");

                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");

                csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sCommand = component.getCommandKey(getCommands(), action);

            if (action == (int)csiActionCommand.ActCmd.EVENT_ON_EXIT)
            {
                return recalc(param3);
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }



        public override bool recalc(string name)
        {
            return false;
        }
    }
}
