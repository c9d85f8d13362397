/*
 * Print options for a floor-slab project, modelled as an object with the type code
 * csiTypes.ot_OpzioniStampaSolaio; isSingle returns true, marking it as a single object of the
 * model.
 */
namespace selbeZa
{
    /// <summary>
    /// opzioni di stampa del progetto di un solaio (oggetto singolo del modello)
    /// </summary>
    public class csiOpzioniStampaSolaio : csiObject
    {
        public const int ot_type = (int)csiTypes.ot_OpzioniStampaSolaio;

        /// <summary>
        /// Without an index, the object is bound to index 0.
        /// </summary>
        public csiOpzioniStampaSolaio(csiComponent component) : base(component, 0)
        {
        }

        public csiOpzioniStampaSolaio(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "OpzioniStampaSolaio";
        }

        public override int csiType()
        {
            return ot_type;
        }

        public override bool isSingle()
        {
            return true;
        }
    }
}
