namespace selbeZa
{
    /// <summary>
    /// Overrides none of the type or name methods, so it reports type 907 and the name "Gruppo".
    /// </summary>
    public class zenlelixSystem : zenlelixGroup
    {
        //***Costruttori
        public zenlelixSystem( zenlelixComponent component ) : base (component, 0)
        {
        }
        public zenlelixSystem(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        public zenlelixSystem(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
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
    }
}
