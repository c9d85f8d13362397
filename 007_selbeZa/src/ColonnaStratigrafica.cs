/*
 * Stores an ordered list of StratoTerreno layers plus a water-table flag and level; calcStrati
 * walks the layers in list order, chaining each layer's sv_i to the previous layer's sv_f and
 * using gamma - 10 in place of gamma for the part past Zw when Falda is set.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class ColonnaStratigrafica
    {
        public List<StratoTerreno> strati;
        public double Zw;
        
        /// <summary>
        /// Zw is only consulted when Falda is true; with Falda false every layer keeps its full
        /// gamma.
        /// </summary>
        public bool Falda;


        public ColonnaStratigrafica()
        {
            this.strati = new List<StratoTerreno>();
        }

        public void addStrato(StratoTerreno strato)
        {
            this.strati.Add(strato);
        }

        public void calc()
        {
        }

        public double getSigmaV(double z)
        {
            return 0;
        }

        public void calcStrati()
        {
            double hf = 0;
            double hsopra = 0;
            StratoTerreno strato = null;

            for (int i = 1; i <= this.strati.Count; i++)
            {
                strato = this.strati[i - 1];
                hsopra = strato.hf - strato.s;

                if (this.Falda && strato.hf > this.Zw)
                {
                    strato.gamma_eff = strato.gamma - 10;
                }
                else
                {
                    strato.gamma_eff = strato.gamma;
                }

                strato.sv_i = hf;
                strato.sv_f = hf + strato.gamma * strato.s;

                if (this.Falda && this.Zw < strato.hf)
                {
                    if (this.Zw < hsopra)
                    {
                        strato.sv_f = hf + (strato.gamma - 10) * strato.s;
                    }
                    else if (this.Zw > hsopra && this.Zw < strato.hf)
                    {
                        // Example: sv_i 20, gamma 18, s 2, hf 5 (so hsopra 3), Zw 4 gives 20 +
                        // 18·1 + 8·1 = 46. A Zw exactly equal to hsopra or hf matches neither
                        // branch and leaves the full-gamma value computed above.
                        strato.sv_f = hf + strato.gamma * (strato.hf - this.Zw) + (strato.gamma - 10) * (this.Zw - hsopra);
                    }
                }

                if (strato.k == 0)
                {
                    strato.k = 0.5;
                }
                hf = strato.sv_f;
            }
        }
    }
}
