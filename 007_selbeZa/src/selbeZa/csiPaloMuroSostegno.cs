/*
 * A pile of a retaining-wall foundation, modelled as an object of type csiTypes.Palo and listed
 * under "Pali". Each property reads and writes a stored variable of the same name through getVarD
 * or getVarI and setVar. The Category attributes group the position (x, y, row) apart from the
 * computed forces (N, T, Tx, Ty) for display.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// palo della fondazione del muro di sostegno con le sollecitazioni calcolate
    /// </summary>
    public class csiPaloMuroSostegno : csiObject
    {
        /// <summary>
        /// Without an index, the constructor binds to index 0, as csiParamentoMuroSostegno does.
        /// </summary>
        public csiPaloMuroSostegno(csiComponent component) : base(component, 0)
        {
        }

        public csiPaloMuroSostegno(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "PaloMuroSostegno";
        }

        public override string objectListName()
        {
            return "Pali";
        }

        public override int csiType()
        {
            return (int)csiTypes.Palo;
        }

        [Description("Ascissa [m]"), Category("A) Posizione")]
        public double x { get { return getVarD("x"); } set { setVar("x", value); } }

        [Description("Ordinata [m]"), Category("A) Posizione")]
        public double y { get { return getVarD("y"); } set { setVar("y", value); } }

        /// <summary>
        /// The row is an integer stored as its own variable, so it is read with getVarI rather than
        /// getVarD like the coordinates.
        /// </summary>
        [Description("Fila"), Category("A) Posizione")]
        public int filay { get { return getVarI("filay"); } set { setVar("filay", value); } }

        [Description("Sforzo normale"), Category("B) Sollecitazioni")]
        public double N { get { return getVarD("N"); } set { setVar("N", value); } }

        /// <summary>
        /// T is kept as a separate variable from Tx and Ty; nothing here derives it from them.
        /// </summary>
        [Description("Taglio"), Category("B) Sollecitazioni")]
        public double T { get { return getVarD("T"); } set { setVar("T", value); } }

        [Description("Taglio in direzione x"), Category("B) Sollecitazioni")]
        public double Tx { get { return getVarD("Tx"); } set { setVar("Tx", value); } }

        [Description("Taglio in direzione y"), Category("B) Sollecitazioni")]
        public double Ty { get { return getVarD("Ty"); } set { setVar("Ty", value); } }
    }
}
