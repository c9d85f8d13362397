/*
 * Describes a support of width B with up to three bar groups, each addressed by a 1-based index
 * from 1 to maxNumFerri. setferro fills one group's slots in the parallel arrays, and the getters
 * read them back, adding the offset xo to positions.
 */
using System;
using selbeZa;

namespace selbeZa
{
    public class Appoggio
    {
        public const int maxNumFerri = 3;

        public string link;
        public double B;
        public double xo;
        public int[] fe_d = new int[maxNumFerri];
        public int[] fe_qta = new int[maxNumFerri];
        public double[] fe_xini = new double[maxNumFerri];
        public double[] fe_xfin = new double[maxNumFerri];
        public string[] fe_link = new string[maxNumFerri];

        public double[] fasciaSx = new double[2];
        public double[] fasciaDx = new double[2];

        public Appoggio(string link, double B)
        {
            this.link = link;
            this.B = B;
        }

        public double getAf(int index)
        {
            // Index 1 reads slot 0, and index 0 throws. The diameter is divided by 1000 first: qta
            // 2 with d 12 gives 2 × π × 0.012² / 4 ≈ 0.000226.
            return fe_qta[index - 1] * Math.PI * Math.Pow(fe_d[index - 1] / 1000d, 2d) / 4d;
        }
        public void setferro(int index, int qta, int d, double xini, double xend)
        {
            fe_qta[index - 1] = qta;
            fe_d[index - 1] = d;
            fe_xini[index - 1] = xini;
            fe_xfin[index - 1] = xend;
        }
        public double getFeXini(int k) { return xo + fe_xini[k - 1]; }
        public double getFeXfin(int k) { return xo + fe_xfin[k - 1]; }
        public bool isFe(int k) { return fe_qta[k - 1] > 0 && fe_d[k - 1] > 0; }
    }
}
