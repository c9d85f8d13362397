/*
 * Defines a subtype of csiStrutturaAMensolaMuroSostegno that adds no behaviour of its own. It
 * supplies only the name FondazioneValleMuroSostegno and type code 470, and it shares icon 101
 * with FondazioneMonteMuroSostegno. The constructors follow the same pattern, with init optional.
 */
using selbeZa;

namespace selbeZa
{
    public class csiFondazioneValleMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public csiFondazioneValleMuroSostegno(csiComponent component) : base(component, 0)
        {
        }

        public csiFondazioneValleMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiFondazioneValleMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override string objectName()
        {
            return "FondazioneValleMuroSostegno";
        }

        public override int csiType()
        {
            return 470;
        }

        public override int getIcon(int mode)
        {
            return 101;
        }
    }
}
