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
    public class csiConditionRec : csiObject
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
            return "ConditionRec"; // mettere al singolare
        }

        public override string objectListName()
        {
            return "Registrazioni"; //mettere al plurale
        }

        public override int csiType()
        {
            return 244;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        
        static public csiConditionRec add(csiComponent component, string _condizione, string _link, string _var, string _value)
        {
            csiConditionRec condrec = new csiConditionRec(component);
            condrec.createDataRow();

            condrec.setDefault();

            condrec.Condizione = _condizione;
            condrec.Link = _link;
            condrec.var = _var;
            condrec.value = _value;

            component.addNewObject(condrec);

            return condrec;
        }

        public string Condizione
        {
            get { return (getVarS("Condizione")); }
            set { setVar("Condizione", value); }
        }

        [System.ComponentModel.Browsable(true)]
        public string Link
        {
            get { return  getVarS("Link") ; }
            set { setVar("Link", value); }
        }

        public string var
        {
            get { return getVarS("var"); }
            set { setVar("var", value); }
        }

        public string value
        {
            get { return getVarS("value"); }
            set { setVar("value", value); }
        }



        public csiConditionRec(csiComponent component) : base(component, 0) { }
        public csiConditionRec(csiComponent component, int index) : base(component, index) { init(); }
        public csiConditionRec(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
    }
}
