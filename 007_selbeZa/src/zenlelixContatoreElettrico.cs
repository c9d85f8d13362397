/*
 * Represents an electric meter (type 603) as a flow controller, and other records refer to it by
 * the link name "Contatore." plus Nome. Defaults copy the object the component returns for this
 * type and then take the next name. init also calls csiEdificio.checkVani on the component. When
 * the meter's base point moves, the type-599 branches are adjusted through
 * csiFlowSegment.updateEstremi, and all views are refreshed only if something changed.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiContatoreElettrico : csiFlowController
    {
        public csiContatoreElettrico(csiComponent component) : base(component) { }
        public csiContatoreElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiContatoreElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {          
            base.setDefault();

            // The values copied here override the base defaults, and Nome is reassigned right
            // after so the copied name is not kept.
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();

            csiEdificio.checkVani(component);
        }

        public override string objectName()
        {
            return "ContatoreElettrico";
        }

        public override string objectListName()
        {
            return "Contatori elettrici";
        }

        public override int csiType()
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

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source object is not a
            // csiContatoreElettrico.
            csiContatoreElettrico original = (csiContatoreElettrico)csiObj;
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia";
            }

            return ac;
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }

        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        public ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public point3D getImpiantoPoint()
        {
            return null;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Type 599 is the branch type, so moving the meter carries the connected branch ends
            // with it before the views are refreshed with all three refresh flags set.
            if(csiFlowSegment.updateEstremi(component, mode, 599, this,fromPt,toPt))
                component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }

    }
}
