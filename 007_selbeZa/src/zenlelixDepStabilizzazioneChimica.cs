/*
 * Defines a plant element that supplies only its name, type code, icon and tooltip, leaving all
 * other behaviour to zenlelixElementoDep.
 */
namespace selbeZa
{
    public class zenlelixDepStabilizzazioneChimica : zenlelixElementoDep
    {
        public zenlelixDepStabilizzazioneChimica(zenlelixComponent component) : base(component) { }

        public zenlelixDepStabilizzazioneChimica(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs only when bInit is true, so a caller can build the object without it.
        /// </summary>
        public zenlelixDepStabilizzazioneChimica(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // base.setDefault runs first, so values copied from the stored object of the same
            // zenlelixType take precedence over base defaults.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepStabilizzazioneChimica";
        }
        public override int zenlelixType()
        {
            return 280;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            return "Stabilizzazione chimica";
        }
    }
}
