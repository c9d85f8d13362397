using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Electricity meter of type 603, referred to by the link name "Contatore.&lt;Nome&gt;".
    /// </summary>
    public class zenlelixContatoreElettrico : zenlelixFlowController
    {
        public zenlelixContatoreElettrico(zenlelixComponent component) : base(component) { }
        public zenlelixContatoreElettrico(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixContatoreElettrico(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {          
            base.setDefault();

            // Nome is set after copyFrom so that the copied name is always replaced.
            copyFrom(component.getObject(zenlelixType()));

            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();

            // checkVani runs on every init, so each meter constructed with init repeats it.
            zenlelixEdificio.checkVani(component);
        }

        public override string objectName()
        {
            return "ContatoreElettrico";
        }

        public override string objectListName()
        {
            return "Contatori elettrici";
        }

        public override int zenlelixType()
        {
            return 603;
        }

        public override int getIcon(int mode)
        {
            return 1274;
        }

        public override string getLinkName()
        {
            return "Contatore." + Nome;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixContatoreElettrico original = (zenlelixContatoreElettrico)zenlelixObj;
        }


        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia";
            }

            return ac;
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }

        public IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        public IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public point3D getImpiantoPoint()
        {
            return null;
        }

        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moving the meter updates the endpoints of attached type-599 branch runs. Views are
            // refreshed only when something changed.
            if(zenlelixFlowSegment.updateEstremi(component, mode, 599, this,fromPt,toPt))
                component.UpdateViews(this, new zenlelixRefreshMode(true, true, true), false);
        }

    }
}
