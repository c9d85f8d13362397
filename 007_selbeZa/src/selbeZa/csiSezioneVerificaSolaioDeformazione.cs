using System;

namespace selbeZa
{
    /// <summary>
    /// Verifica SLE di deformabilità della luce Tratto all'ascissa x, comune ai solai in acciaio e in legno: la freccia
    /// permanente è quella della combinazione quasi permanente, la variabile la differenza con la rara; i limiti sono
    /// L/divisoreTotale per la totale e L/300 per la variabile.
    /// </summary>
    public abstract class csiSezioneVerificaSolaioDeformazione : csiObject
    {
        protected csiSezioneVerificaSolaioDeformazione(csiComponent component) : base(component) { }
        protected csiSezioneVerificaSolaioDeformazione(csiComponent component, int index) : base(component, index) { }

        protected abstract double divisoreTotale { get; }

        public void fill(Solaio solaio, int t, double x)
        {
            int comb = solaio.getCombinazione();
            solaio.setCombinazione(2);
            double qFreq = solaio.getQ(t);
            solaio.setCombinazione(1);
            double qQp = solaio.getQ(t);
            solaio.setCombinazione(comb);
            double L = solaio.tratti[t - 1].L;
            double fPerm = solaio.getFreccia(t, x, tCombinazione.qpermanente) * 1000.0;
            double fTot = solaio.getFreccia(t, x, tCombinazione.rara) * 1000.0;
            setVar("Tratto", t);
            setVar("x", Math.Round(x, 2));
            setVar("Q_freq", Math.Round(qFreq, 2));
            setVar("Q_qp", Math.Round(qQp, 2));
            setVar("f_perm", Math.Round(fPerm, 2));
            setVar("f_var", Math.Round(fTot - fPerm, 2));
            setVar("flim_tot", Math.Round(L * 1000.0 / divisoreTotale, 2));
            setVar("flim_var", Math.Round(L * 1000.0 / 300, 2));
            string v = "";
            if (getVarD("f_perm") + getVarD("f_var") > getVarD("flim_tot")) v += "f>flim_tot";
            if (getVarD("f_var") > getVarD("flim_var")) v += " f_var>flim_var";
            if (v.Equals("")) v = "deformazione verificata";
            setVar("Ver_def", v);
        }
    }
}
