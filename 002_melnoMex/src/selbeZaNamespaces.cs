// The plant wizard (frmWizardImp) imports these namespaces of selbeZa. Defines holds the object
// types of the building plants that the wizard tells apart; the other three are only imported.
namespace selbeZa.Defines
{
    /// <summary>
    /// Tipi (csiType) degli impianti dell'edificio aperti da frmWizardImp, gli stessi che
    /// restituisce getTypeMainObject per le estensioni dei loro modelli.
    /// </summary>
    public static class csiComponentType
    {
        public const int Rete_Termica_Acqua_Surriscaldata = 801;    // .thermo
        public const int Rete_Meteor = 804;                         // .meteor
        public const int Rete_Scarico_Reflui = 805;                 // .reflux
        public const int Rete_Idrico = 806;                         // .idr
        public const int Rete_Gas = 811;                            // .gasflux
        public const int Rete_ImpiantoElettrico = 814;
        public const int Rete_Antincendio = 820;                    // .firestop
        public const int Rete_Fumi = 822;                           // .camini
        public const int Rete_Fognatura = 5037;                     // .dep (depurazione)
    }
}

namespace selbeZa.Collections
{
}

namespace selbeZa.Defaults
{
}

namespace selbeZa.Reti
{
}
