using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Verifica SLE del solaio in acciaio: deformabilità della luce Tratto all'ascissa x. La freccia permanente è quella della
    /// combinazione quasi permanente, la variabile la differenza con la rara; i limiti sono L/250
    /// per la totale e L/300 per la variabile.
    /// </summary>
    public class csiSezioneVerificaSolaioAcciaioSLE : csiSezioneVerificaSolaioDeformazione
    {
        public const int ot_type = 631;
        public csiSezioneVerificaSolaioAcciaioSLE(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioAcciaioSLE(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioAcciaioSLE(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "SezioneVerificaSolaioAcciaioSLE"; }
        public override string objectListName() { return "SezioniVerificaSolaiAcciaioSLE"; }
        public override int csiType() { return ot_type; }
        public override int csiParent() { return 595; }

        protected override double divisoreTotale { get { return 250; } }

        [Category(catDeformazioni), Description("Freccia limite totale L/250 [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double flim_tot { get { return getVarD("flim_tot"); } }
    }
}
