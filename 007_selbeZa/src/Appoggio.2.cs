/*
 * Stores a record named by link with width B and up to three 1-based ferro slots, each a quantity,
 * diameter and start/end offset held in parallel arrays. setferro fills a slot, isFe tells whether
 * it is filled, getAf turns it into an area, and getFeXini/getFeXfin add xo to its offsets.
 */
using System;

namespace selbeZa
{
    public class Appoggio
    {
        public const int maxNumFerri = 3;
        public string link;
        public double B;                    //base appoggio
        public double xo;                   //posisione dell'anpoggio
        public int[] fe_d = new int[3];     //diametro del ferro
        public int[] fe_qta = new int[3];   //quantità
        public double[] fe_xini = new double[3];    
        public double[] fe_xfin = new double[3];
        public string[] fe_link = new string[3];
        public double[] fasciaSx = new double[2];       //sx e dx del nodo
        public double[] fasciaDx = new double[2];

        public Appoggio(string link, double B)
        {
            this.link = link;
            this.B = B;
        }
        /// <summary>
        /// Area of slot index (1 to 3): qta times π·(d/1000)²/4. For example, qta 2 and d 16 give
        /// 2·π·0.016²/4 ≈ 0.000402. An index outside 1..3 throws IndexOutOfRangeException.
        /// </summary>
        public double getAf(int index)
        {
            double Af;
            Af = ((double)fe_qta[index - 1] * Math.PI * Math.Pow(((double)fe_d[index - 1] / 1000), 2) / 4);
            return Af;
        }
        public void setferro(int index, int qta, int d, double xini, double xend)
        {
            fe_qta[index - 1] = qta;
            fe_d[index - 1] = d;
            fe_xini[index - 1] = xini;        //il valore xini e xend parte da zero
            fe_xfin[index - 1] = xend;

        }
        public double getFeXini(int k)
        {
            //x inizio ferro k-esimo
            double xini;
            // Offsets are stored from zero, so the position is xo plus the offset; xo stays 0
            // until a caller sets it.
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
        /// A slot counts as filled only when both its quantity and its diameter are positive.
        /// </summary>
        public bool isFe(int k)
        {
            if (fe_qta[k - 1] > 0 && fe_d[k - 1] > 0) return true;
            return false;
        }
    }
}
