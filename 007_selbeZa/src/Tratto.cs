/*
 * Stores one segment's length, loads and section values given at construction, plus up to three
 * bar groups and an optional lattice set afterwards. Bar groups use 1-based indices into parallel
 * arrays: setferro writes them, and getAf, isFe and the position getters read them. The result
 * tables are allocated per condition and combination but only held here. getG and getQ return
 * summed loads.
 */
using System;
using selbeZa;

namespace selbeZa
{
    public class Tratto
    {
        public const int maxTratti = 10;
        public const int maxNumFerri = 3;
        public const int maxComb = 5;
        public const int maxCond = 11;

        public string link;
        public double L;
        public double G1, G2, Qk;
        public int tQk;
        public double Qneve, Qvento;
        public double E, H, Hs, Lt, It;
        public Profilato profilato;

        public bool bTraliccio;
        public int diamTral, npTral;

        public double Lsx, Ldx, xo, Fg1, Fg2, Fa, xF, Qmax;
        public double zmax;
        public int[] fe_d = new int[maxNumFerri];
        public int[] fe_qta = new int[maxNumFerri];
        public double[] fe_xini = new double[maxNumFerri];
        public double[] fe_xfin = new double[maxNumFerri];
        public string[] fe_link = new string[maxNumFerri];
        /// <summary>
        /// Each result table has maxCond rows by maxComb columns (11 × 5), so valid indices run
        /// 0–10 and 0–4.
        /// </summary>
        public double[,] M1 = new double[maxCond, maxComb];
        public double[,] T1 = new double[maxCond, maxComb];
        public double[,] M2 = new double[maxCond, maxComb];
        public double[,] T2 = new double[maxCond, maxComb];
        public double[,] M12 = new double[maxCond, maxComb];
        public double[,] Q = new double[maxCond, maxComb];
        public double[,] fmax = new double[maxCond, maxComb];
        public double[,] v1 = new double[maxCond, maxComb];
        public double[,] fi1 = new double[maxCond, maxComb];
        public double[,] v2 = new double[maxCond, maxComb];
        public double[,] fi2 = new double[maxCond, maxComb];
        public int[] iVer = new int[7];

        /// <summary>
        /// Only these values are set here; profilato stays null, and xo, the bar data and the
        /// lattice stay at zero or false until assigned.
        /// </summary>
        public Tratto(string link, double L, double G1, double G2, double Qk, int tQk, double Qneve, double Qvento, double E, double H, double Hs, double Lt, double It)
        {
            this.link = link;
            this.L = L;
            this.G1 = G1;
            this.G2 = G2;
            this.Qk = Qk;
            this.tQk = tQk;
            this.Qneve = Qneve;
            this.Qvento = Qvento;
            this.E = E;
            this.H = H;
            this.Hs = Hs;
            this.Lt = Lt;
            this.It = It;
        }

        public double getG() { return G1 + G2; }
        public double getQ() { return Qk + Qneve + Qvento; }

        public void setferro(int k, int qta, int d, double xini, double xend)
        {
            fe_qta[k - 1] = qta;
            fe_d[k - 1] = d;
            fe_xini[k - 1] = xini;
            fe_xfin[k - 1] = xend;
        }
        public void setTraliccio(int d, int np)
        {
            // No method here resets bTraliccio, so once this is called the lattice stays flagged.
            bTraliccio = true;
            diamTral = d;
            npTral = np;
        }
        public double getAf(int k)
        {
            // For example, d 16 gives π × 0.016² / 4 ≈ 0.000201, and with qta 3 the result is ≈
            // 0.000603.
            double af = Math.PI * Math.Pow(fe_d[k - 1] / 1000d, 2d) / 4d;
            return fe_qta[k - 1] * af;
        }
        /// <summary>
        /// Stored positions are relative to xo, so assign xo before reading positions back.
        /// </summary>
        public double getFeXini(int k) { return xo + fe_xini[k - 1]; }
        public double getFeXfin(int k) { return xo + fe_xfin[k - 1]; }
        /// <summary>
        /// A slot never set keeps quantity and diameter at 0, so it reads as absent.
        /// </summary>
        public bool isFe(int k) { return fe_qta[k - 1] > 0 && fe_d[k - 1] > 0; }
    }
}
