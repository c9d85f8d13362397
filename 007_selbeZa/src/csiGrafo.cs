using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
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
    public class csiGrafo : csiObject
    {
        public static Grafo _grafo;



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
            return "Grafo"; //mettere al singolare
        }

   

        public override int csiType()
        {
            return 350;
        }

        public override int getIcon(int mode)
        {
            return (int)NanoCadIcons.ColoraOggetto;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ch_cmd = new Dictionary<string, csiActionCommand>(); ;
            csiActionCommand ac = null;


            //comandi sull'oggetto
            ac = new csiActionCommand(component, (object)this);
            ac.cmd = (int)csiActionCommand.ActCmd.PROPERTY_VIEW;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Proprietà";
            ac.icon = (int)StandardIcon.Details;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            ch_cmd.Add(ac.title, ac);


            ac = new csiActionCommand(component, (object)this);
            ac.cmd = (int)csiActionCommand.ActCmd.DRAW_IN_CAD;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Disegna";
            ac.icon = (int)NanoCadIcons.GeneraListaVoci;
            ch_cmd.Add(ac.title, ac);


            return ch_cmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sCommand = component.getCommandKey(getCommands(), action);


            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void setGrafo(Grafo g)
        {
            csiGrafo._grafo = g; 
        }
        [System.ComponentModel.Description("Numero di nodi")]
        [System.ComponentModel.Category("A) Generale")]
        public int Nodi
        {
            get
            {
                if (csiGrafo._grafo == null)
                    return setVarI("Nodi", 0);
                else
                    return setVarI("Nodi", csiGrafo._grafo.nodi.Count);
            }
        }

        [System.ComponentModel.Description("Numero di archi")]
        [System.ComponentModel.Category("A) Generale")]
        public int Archi
        {
            get
            {
                if (csiGrafo._grafo == null)
                    return setVarI("Archi", 0);
                else
                    return setVarI("Archi", csiGrafo._grafo.archi.Count);
            }
        }



        public override void draw(csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();

            string sLayerName = getLayerName(mode);
            mode.view.addLayer(sLayerName, csiColor.foreground, 0, true);
            String old = mode.view.changeLayer(sLayerName);

            foreach (Grafo.Nodo n in csiGrafo._grafo.nodi)
            {
                //recupero oggetto
                csiObject Obj = csiObjectLink.getCsiObjectByName(component, n.link);

                if (Obj != null)
                    ((IEdsDrawView)view).setLink(Obj.csiType(), Obj.ID);

                view.setTooltip(csiGrafo._grafo.getTooltip(n));
                view.setColor(csiColor.red);
                view.setHatch("SOLID", 1, 0);
                view.addCircle(n.point.x, n.point.y, 0.5);
                view.setColor(csiColor.foreground);
            }


            foreach (Grafo.Arco a in csiGrafo._grafo.archi)
            {
                Grafo.Nodo n1 = null;
                Grafo.Nodo n2 = null;

                //recupero nodo 1
                Grafo.Nodo nodo1 = csiGrafo._grafo.findNodo(a.nodo1);
                Grafo.Nodo nodo2 = csiGrafo._grafo.findNodo(a.nodo2);

                //oggetto sorgente
                if (nodo1 != null && nodo2 != null)
                {
                    //recupero oggeto
                    csiObject Obj = csiObjectLink.getCsiObjectByName(component, a.link);

                    if (Obj != null)
                        ((IEdsDrawView)view).setLink(Obj.csiType(), Obj.ID);

                    view.setTooltip(csiGrafo._grafo.getTooltip(a));
                    view.setColor(csiColor.blue);
                    view.addLine(nodo1.point.x, nodo1.point.y, nodo2.point.x, nodo2.point.y);
                    view.setColor(csiColor.foreground);
                }
            }

            mode.view.changeLayer(old);
        }

        public csiGrafo(csiComponent component) : base(component, 0) { }
        public csiGrafo(csiComponent component, int index) : base(component, index) { init(); }
        public csiGrafo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
    }
}
