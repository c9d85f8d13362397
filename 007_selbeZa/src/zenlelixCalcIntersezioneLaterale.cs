/*
 * Computes point P from A, B and the readings BAP and ABP through the same
 * Topo.calcIntersezioneInAvanti call as csiCalcIntersezioneInAvanti, differing from it here in
 * objectName and csiType; everything else is inherited from csiCalcIntersezione.
 */
using System;
namespace selbeZa
{
    public class csiCalcIntersezioneLaterale : csiCalcIntersezione
    {
        //*******************************************************/
        public csiCalcIntersezioneLaterale(csiComponent component) : base(component,0)
        {
            
        }
        public csiCalcIntersezioneLaterale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCalcIntersezioneLaterale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override String objectName()
        {
            return "CalcIntersezioneLaterale";
        }
        public override int csiType()
        {
            return 3303;
        }

        public override bool recalc(String name)
        {
            if (name.Equals("@create")) return true;

            tPoint A = new tPoint(EstA, NordA);
            tPoint B = new tPoint(EstB, NordB);
            tPoint P = Topo.calcIntersezioneInAvanti(A, B, new tAngle(BAP), new tAngle(ABP));

            if (P == null) return false;

            EstP = P.E();
            NordP = P.N();
            return true;
        }
    }
}
