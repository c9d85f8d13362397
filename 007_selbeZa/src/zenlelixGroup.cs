/*
 * Selection subtype with the object names Gruppo/Gruppi and type code 907; its constructors, init
 * and setDefault only forward to zenlelixSelection.
 */
namespace selbeZa
{
    public class zenlelixGroup : zenlelixSelection
    {
        //***Costruttori
        public zenlelixGroup( zenlelixComponent component ) : base (component)
        {
        }
        public zenlelixGroup(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        public zenlelixGroup(zenlelixComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            // bInit goes to the base and is also acted on here; each subclass that does the same
            // adds one more init call.
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }


        public override string objectName()
        {
            return "Gruppo";
        }
        public override string objectListName()
        {
            return "Gruppi";
        }
        public override int zenlelixType()
        {
            return 907;
        }
    }
}
