/// <summary>
/// Descrive una striscia di muro di sostegno che su fornita all'elaborazione
/// </summary>
namespace selbeZa
{
    /// <summary>
    /// A retaining-wall strip defined by four corner points: 1 and 2 are the uphill and downhill
    /// corners at the top, 3 and 4 the same corners at the base.
    /// </summary>
    public class csiStrisciaMuroSostegno : csiObject
    {
        /// <summary>
        /// This overload skips init(), so the caller must initialise the data row itself before
        /// reading the coordinates.
        /// </summary>
        public csiStrisciaMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiStrisciaMuroSostegno(csiComponent component, int index) : base(component, index) 
        { init(); }
        /// <summary>
        /// The name and the type code 478 identify this object kind to the component; changing
        /// either breaks lookup of stored strips.
        /// </summary>
        public override string objectName() { return "StrisciaMuroSostegno"; }

        public override int csiType() { return 478; }
        public override int getIcon(int mode) { return 378; }

        //** PROPRIETA'

        /// <summary>X dello spigolo di monte - quota alla sommità </summary>
        public double x1 { get { return getVarD("x1"); } set { setVar("x1", value); } }
        /// <summary>Y dello spigolo di monte - quota alla sommità </summary>
        public double y1 { get { return getVarD("y1"); } set { setVar("y1", value); } }

        /// <summary> X dello spigolo di valle - quota alla sommità </summary>
        public double x2 { get { return getVarD("x2"); } set { setVar("x2", value); } }
        /// <summary> Y dello spigolo di valle - quota alla sommità </summary>
        public double y2 { get { return getVarD("y2"); } set { setVar("y2", value); } }

        /// <summary> X dello spigolo di monte - quota alla base </summary>
        public double x3 { get { return getVarD("x3"); } set { setVar("x3", value); } }
        /// <summary> Y dello spigolo di monte - quota alla base </summary>
        public double y3 { get { return getVarD("y3"); } set { setVar("y3", value); } }

        /// <summary> X dello spigolo di valle - quota alla base </summary>
        public double x4 { get { return getVarD("x4"); } set { setVar("x4", value); } }
        /// <summary> Y dello spigolo di valle - quota alla base </summary>
        public double y4 { get { return getVarD("y4"); } set { setVar("y4", value); } }
    }
}
