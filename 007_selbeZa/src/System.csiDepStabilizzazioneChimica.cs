/*
 * Defines a plant element with no calculated data. It reports the name DepStabilizzazioneChimica,
 * the csiObjects.stabilCh type code, icon 292 and a fixed tooltip, and it takes its defaults from
 * the component's object of that type.
 */
namespace selbeZa
{
    public class csiDepStabilizzazioneChimica : csiElementoDep
    {

        /// <summary>
        /// Only the constructors taking an index run init, and the last one skips it when bInit is
        /// false.
        /// </summary>
        public csiDepStabilizzazioneChimica(csiComponent component) : base(component) { }

        public csiDepStabilizzazioneChimica(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDepStabilizzazioneChimica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "DepStabilizzazioneChimica"; }

        public override int csiType() { return (int)csiObjects.stabilCh; }

        public override int getIcon(int mode) { return 292; }

        public override string getTooltip(csiDrawMode mode)
        {
            string info = "Stabilizzazione chimica";
            return info;
        }

    }

}
