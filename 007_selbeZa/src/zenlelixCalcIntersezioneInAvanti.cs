/*
 * Forward intersection: from known points A and B and the angles BAP and ABP read at them, recalc
 * computes P with Topo.calcIntersezioneInAvanti. Inputs, selection prefill, commands and drawing
 * all come from csiCalcIntersezione.
 */
using System;
namespace selbeZa
{
    public class csiCalcIntersezioneInAvanti : csiCalcIntersezione
    {
        //*******************************************************/
        public csiCalcIntersezioneInAvanti(csiComponent component) : base(component,0)
        {
            
        }
        public csiCalcIntersezioneInAvanti(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCalcIntersezioneInAvanti(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override String objectName()
        {
            return "CalcIntersezioneInAvanti";
        }
        public override int csiType()
        {
            return 3304;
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
