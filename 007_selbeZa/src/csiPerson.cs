/*
 * Defines the person element of the model, a csiElement that also implements IEdsMobileT, with its
 * data type, icon and a tooltip showing Nome. setDefault copies the fields of the component's
 * object for this type. It then replaces the copied name with the next name from getNextName,
 * using an empty radix.
 */
using selbeZa.Geometry;

namespace selbeZa
{
    public class csiPerson : csiElement, IEdsMobileT
    {
        /// DOCS_BEGIN csiPerson
        public csiPerson(csiComponent component) : base(component)
        {
        }
        public csiPerson(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiPerson(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");
        }
        /// DOCS_END csiPerson
        /// DOCS_BEGIN csiPerson Obbligatorie
        public override string objectName()
        {
            return "Persona";
        }
        public override int csiType()
        {
            return (int)csiAstraDb.enumDataModel.DM_MD_PERSONA;
        }
        public override int getIcon(int mode)
        {
            return 1188;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            return Nome;
        }
        /// DOCS_END csiPerson Obbligatorie
    }
}
