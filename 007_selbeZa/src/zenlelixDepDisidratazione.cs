/*
 * Defines a plant element that adds no data or calculation of its own; the type code, the name
 * "DepDisidratazione" and the list icon are what set it apart. Only the constructors that take an
 * index run init, and the three-argument one does so only when bInit is true.
 */
namespace selbeZa
{
    public class zenlelixDepDisidratazione : zenlelixElementoDep
    {
        public zenlelixDepDisidratazione(zenlelixComponent component) : base(component) { }

        public zenlelixDepDisidratazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixDepDisidratazione(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Runs after base.setDefault, so the values copied from the object the component
            // returns for this type code are applied last.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "DepDisidratazione"; }
        public override int zenlelixType()
        {
            return (int)zenlelixDepTypes.DepDisidratazione;
        }

        public override int getIcon(int mode)
        {
            return (int)zenlelixListImages.DepDisidratazione;
        }

    }
}
