/*
 * Defines a subtype of csiStrutturaAMensolaMuroSostegno that adds no behaviour of its own. It
 * supplies only the name FondazioneMonteMuroSostegno, type code 469 and icon 101. The one-argument
 * constructor uses index 0 and skips init, and the others run init unless bInit is false.
 */
using selbeZa;

namespace selbeZa
{
    public class csiFondazioneMonteMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public csiFondazioneMonteMuroSostegno(csiComponent component) : base(component, 0)
        {
        }

        public csiFondazioneMonteMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiFondazioneMonteMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override string objectName()
        {
            return "FondazioneMonteMuroSostegno";
        }

        public override int csiType()
        {
            return 469;
        }

        public override int getIcon(int mode)
        {
            return 101;
        }
    }
}
