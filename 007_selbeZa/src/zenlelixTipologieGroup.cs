/*
 * Group subtype with its own object names and type code 924. Its only behaviour of its own is an
 * element filter holding the single type 208, and zenlelixGerarchiaTubazioni builds on it.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixTipologieGroup : zenlelixGroup
    {
        //***Costruttori
        public zenlelixTipologieGroup( zenlelixComponent component ) : base (component, 0)
        {
        }
        public zenlelixTipologieGroup(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        public zenlelixTipologieGroup(zenlelixComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            // bInit is also forwarded to zenlelixGroup, which calls init itself, so with bInit
            // true init runs at least twice.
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


		//***Metododi generici
        public override string objectName()
        {
            return "GruppoTipologia";
        }
        public override string objectListName()
        {
            return "GruppiTipologia";
        }
        public override int zenlelixType()
        {
            return 924;
        }


		//***Interfaccia grafica
        public override List<int> getFilter()
        {
            // A new list is built on each call, so a caller that changes it affects no later call.
            return new List<int>{208};
        }
    }
}
