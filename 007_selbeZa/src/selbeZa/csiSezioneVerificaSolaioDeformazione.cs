/*
 * Shared base for floor deflection checks. fill reads the loads and deflections of span t at
 * abscissa x from a Solaio, stores them rounded, and writes a pass or fail text. Subclasses supply
 * only divisoreTotale, the divisor of the total limit. fill switches the Solaio's active
 * combination to read the loads and then restores it, while deflections are requested with an
 * explicit combination instead. This class writes flim_tot but declares no property for it.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Verifica SLE di deformabilità della luce Tratto all'ascissa x, comune ai solai in acciaio e in legno: la freccia
    /// permanente è quella della combinazione quasi permanente, la variabile la differenza con la rara; i limiti sono
    /// L/divisoreTotale per la totale e L/300 per la variabile.
    /// </summary>
    public abstract class csiSezioneVerificaSolaioDeformazione : csiObject
    {
        protected const string catPosizione = "B) Posizione";
        protected const string catCarichi = "D) Carichi";
        protected const string catDeformazioni = "T) Tensioni e deformazioni";
        protected const string catVerifica = "V) Verifica";

        protected csiSezioneVerificaSolaioDeformazione(csiComponent component) : base(component) { }
        protected csiSezioneVerificaSolaioDeformazione(csiComponent component, int index) : base(component, index) { }
        public override int getIcon(int mode) { return 1103; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        protected abstract double divisoreTotale { get; }

        public void fill(Solaio solaio, int t, double x)
        {
            // The active combination is saved and restored around the two getQ calls, so the
            // Solaio is left as the caller had it. Code 2 is stored as the frequent load and code
            // 1 as the quasi-permanent one.
            int comb = solaio.getCombinazione();
            solaio.setCombinazione(2);
            double qFreq = solaio.getQ(t);
            solaio.setCombinazione(1);
            double qQp = solaio.getQ(t);
            solaio.setCombinazione(comb);
            // Spans are numbered from 1, so span t is tratti[t - 1].
            double L = solaio.tratti[t - 1].L;
            // Deflections and span length are both scaled by 1000, which keeps them in the mm unit
            // of the limits.
            double fPerm = solaio.getFreccia(t, x, tCombinazione.qpermanente) * 1000.0;
            double fTot = solaio.getFreccia(t, x, tCombinazione.rara) * 1000.0;
            setVar("Tratto", t);
            setVar("x", Math.Round(x, 2));
            setVar("Q_freq", Math.Round(qFreq, 2));
            setVar("Q_qp", Math.Round(qQp, 2));
            setVar("f_perm", Math.Round(fPerm, 2));
            // The variable part is the rare-combination deflection minus the quasi-permanent one.
            setVar("f_var", Math.Round(fTot - fPerm, 2));
            // Example: L = 5 with divisor 250 gives flim_tot = 5000 / 250 = 20, and flim_var =
            // 5000 / 300 = 16.67.
            setVar("flim_tot", Math.Round(L * 1000.0 / divisoreTotale, 2));
            setVar("flim_var", Math.Round(L * 1000.0 / 300, 2));
            string v = "";
            // The checks reread the rounded stored values, so they must follow the setVar calls.
            // For example, f_perm 12 and f_var 9 sum to 21, which exceeds 20 and fails the total
            // check, while 9 < 16.67 passes the variable check.
            if (getVarD("f_perm") + getVarD("f_var") > getVarD("flim_tot")) v += "f>flim_tot";
            if (getVarD("f_var") > getVarD("flim_var")) v += " f_var>flim_var";
            if (v.Equals("")) v = "deformazione verificata";
            setVar("Ver_def", v);
        }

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
        [Category(catDeformazioni), Description("Freccia limite dei carichi variabili L/300 [mm]"), SdM(uSdM.mm, uSdM.mm)]
        public double flim_var { get { return getVarD("flim_var"); } }
        [Category(catVerifica), Description("Verifica di deformabilità")]
        public string Ver_def { get { return getVarS("Ver_def"); } }
    }
}
