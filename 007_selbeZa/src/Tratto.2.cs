/*
 * Stores one numbered segment record: the scalar inputs L, G1, G2, Qk, Qneve, Qvento, E, H, Hs, Lt
 * and It, up to maxNumFerri ferro slots in parallel arrays, an optional traliccio, and 11-by-5
 * result tables. The constructor copies the scalar inputs, and setferro and setTraliccio add
 * detail afterwards. xo, profilato and the result tables are public fields for other code to fill.
 * getG and getQ sum groups of the inputs, getAf gives the area of a slot, and getFeXini/getFeXfin
 * turn the offsets of a slot into positions measured from xo.
 */
using System;

namespace selbeZa
{
    public class Tratto
    {
        public const int maxTratti  = 10;
        public const int maxNumFerri = 3;
        public const int maxComb = 5;
        public const int maxCond = 11;
        public string link;
        public double L, G1, G2, Qk, Qneve, Qvento, E, H, Hs;
        public double Lt;
        public double It;
        public Profilato profilato;
        public int diamTral, npTral;
        public int tQk;
        public double Lsx, Ldx; 
        public double xo;
        public double Fg1, Fg2, Fa, xF, Qmax, zmax;
        public int[] iVer = new int[7];
        public int[] fe_d = new int[Tratto.maxNumFerri];
        public int[] fe_qta = new int[Tratto.maxNumFerri];
        public double[] fe_xini = new double[Tratto.maxNumFerri];
        public double[] fe_xfin = new double[Tratto.maxNumFerri];
        public string[] fe_link = new string[Tratto.maxNumFerri];
        public bool bTraliccio = false;
        #region DATI PER ANALISI TRAVI 
        /// <summary>
        /// Each table is indexed [cond, comb], with cond from 0 to maxCond-1 and comb from 0 to
        /// maxComb-1, giving 11 by 5 entries that stay zero until filled.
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
        #endregion
        /// <summary>
        /// Only the scalar inputs are copied here; profilato, xo, Lsx, Ldx, the ferro slots and the
        /// traliccio data keep their default null or zero values until they are set.
        /// </summary>
        public Tratto(string link, double L, double G1, double G2, double Qk, int tQk, double Qneve, double Qvento, double E, double H, double Hs, double Lt, double It)
        {
            this.link = link;
            this.L    = L;
            this.G1   = G1;
            this.G2   = G2;
            this.Qk   = Qk;
            this.tQk  = tQk;
            this.Qneve= Qneve;
            this.Qvento=Qvento;
            this.E    = E;
            this.H    = H;
            this.Hs   = Hs;
            this.Lt   = Lt;
            this.It   = It;
        }
        public double getG()
        {
            return (G1 + G2);
        }
        /// <summary>
        /// Sum of the three terms. For example, Qk 2, Qneve 1.2 and Qvento 0.5 give 3.7.
        /// </summary>
        public double getQ()
        {
            return (Qk + Qneve + Qvento);
        }
        /// <summary>
        /// iferro is 1-based, from 1 to maxNumFerri; any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void setferro(int iferro, int qta, int diam, double xini, double xend)
        {
            // maxNumFerri FERRI PER TRATTO
            fe_qta[iferro - 1] = qta;
            fe_d[iferro - 1] = diam;
            fe_xini[iferro - 1] = xini;        //il valore xini e xend parte da zero
            fe_xfin[iferro - 1] = xend;

        }
        /// <summary>
        /// Sets bTraliccio so that other code can tell that diamTral and npTral have been given
        /// values.
        /// </summary>
        public void setTraliccio(int diam, int np)
        {
            bTraliccio = true;
            diamTral = diam;
            npTral = np;
        }
        /// <summary>
        /// Computes the area of one unit, π·(d/1000)²/4, and then multiplies it by the quantity.
        /// For example, d 12 and qta 3 give 3·0.0001131 ≈ 0.000339.
        /// </summary>
        public double getAf(int k)
        {
            double Af;
            Af = (Math.PI * Math.Pow(((double)fe_d[k - 1] / 1000), 2) / 4);
            return ((double)fe_qta[k - 1] * Af);
        }
        public double getFeXini(int k)
        {
            //x inizio ferro k-esimo
            double xini;
            // xo is added at read time, so changing xo moves every slot without touching the
            // stored offsets.
            xini = xo + this.fe_xini[k - 1];
            return xini;
        }
        public double getFeXfin(int k)
        {
            //x fine ferro k-esimo
            double xfin;
            xfin = xo + this.fe_xfin[k - 1];
            return xfin;
        }
        /// <summary>
        /// A slot counts only when both its quantity and its diameter are positive, so an unset
        /// slot, with zeros in both, reads as empty.
        /// </summary>
        public bool isFe(int k)
        {
            if (fe_qta[k - 1] > 0 && fe_d[k - 1] > 0) return true;
            return false;
        }
    }
}
