using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Verifica SLE del solaio in legno: deformabilità della luce Tratto all'ascissa x. La freccia permanente è quella della
    /// combinazione quasi permanente, la variabile la differenza con la rara; i limiti sono L/200
    /// per la totale e L/300 per la variabile.
    /// </summary>
    public class csiSezioneVerificaSolaioLegnoSLE : csiSezioneVerificaSolaioDeformazione
    {
        public const int ot_type = 635;
        public csiSezioneVerificaSolaioLegnoSLE(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLegnoSLE(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLegnoSLE(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "SezioneVerificaSolaioLegnoSLE"; }
        public override string objectListName() { return "SezioniVerificaSolaiLegnoSLE"; }
        public override int csiType() { return ot_type; }
        public override int csiParent() { return 579; }

        protected override double divisoreTotale { get { return 200; } }

        [Category(catDeformazioni), Description("Freccia limite totale L/200 [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double flim_tot { get { return getVarD("flim_tot"); } }
    }
}
