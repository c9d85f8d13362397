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
        const string catPosizione = "B) Posizione";
        const string catCarichi = "D) Carichi";
        const string catDeformazioni = "T) Tensioni e deformazioni";
        const string catVerifica = "V) Verifica";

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
        public override int getIcon(int mode) { return 1103; }
        public override int csiParent() { return 595; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        protected override double divisoreTotale { get { return 250; } }

        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }
        [Category(catPosizione), Description("Tratto")]
        public int Tratto { get { return getVarI("Tratto"); } }
        [Category(catPosizione), Description("Ascissa parziale del tratto"), SdM(uSdM.m, uSdM.inch)]
        public double x { get { return getVarD("x"); } }
        [Category(catCarichi), Description("Carico nella combinazione frequente"), SdM(uSdM.kN_m, uSdM.kN_m)]
        public double Q_freq { get { return getVarD("Q_freq"); } }
        [Category(catCarichi), Description("Carico nella combinazione quasi permanente"), SdM(uSdM.kN_m, uSdM.kN_m)]
        public double Q_qp { get { return getVarD("Q_qp"); } }
        [Category(catDeformazioni), Description("Freccia dei carichi permanenti [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double f_perm { get { return getVarD("f_perm"); } }
        [Category(catDeformazioni), Description("Freccia dei carichi variabili [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double f_var { get { return getVarD("f_var"); } }
        [Category(catDeformazioni), Description("Freccia limite totale L/250 [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double flim_tot { get { return getVarD("flim_tot"); } }
        [Category(catDeformazioni), Description("Freccia limite dei carichi variabili L/300 [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double flim_var { get { return getVarD("flim_var"); } }
        [Category(catVerifica), Description("Verifica di deformabilità")]
        public string Ver_def { get { return getVarS("Ver_def"); } }
    }
}
