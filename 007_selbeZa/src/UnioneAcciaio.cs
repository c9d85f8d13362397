using System;

namespace selbeZa
{
    public class UnioneAcciaio
    {
        public double N, T, M;

        /// <summary>
        /// Index 0 is the bolts, 1 the plate, and 2 and 3 the weld. Ver holds "OK" or the failing
        /// inequality.
        /// </summary>
        public double[] FvRd = new double[4];
        public double[] FvEd = new double[4];
        public string[] Ver = new string[4];


        public UnioneAcciaio()
        {

        }
    }

    public class UnioneAcciaioNodoPiastra : UnioneAcciaio
    {
        public int ns = 1;
        public double alfa_prof = 135; //135° Incidenza profilato rispetto all'orizzontale
        public int num_bull = 3;
        public int diam_bull = 8;
        public double ftb_bull = 800; //Acciaio 8.8
        double h1 = 1; //braccio2 rispetto asse trave
        double e; //Distanza delle forze dall'asse dei bulloni

        public string acciaio_piastra = "S235"; // Acciaio nella piastra, solo di supporto
        public double ftk_piastra = 360;
        public double spess_piastra = 10; //10 mm
        public double dfori_piastra = 17; //Diametro dei fori

        public double len_cordone = 80; //80 mm
        public double spess_gola = 10; //1 cm
        public double alfa_sald = 15; //15° Angolo ottimale di saldatura
        public double fyk_sald = 360; //Resistenza delle saldaire

        public double Ares_bull;

        double H1, H2, H,  // Forza sul singolo bullone orizzontale
            V1, V2, V,     // Forza sul singolo bullone sulla verticale
            R;             // Forza risultante sul singolo bullone.


        /// <summary>
        /// H and V each combine a direct share and an eccentric share. R is their vector sum.
        /// </summary>
        public void calcola_azioni_bulloni()
        {
            H1 = N * 1000 / num_bull;
            H2 = N * 1000 * e / h1;
            H = Math.Sqrt(Math.Pow(H1, 2) + Math.Pow(H2, 2));
            
            V1 = T * 1000 / num_bull;
            V2 = M * 1000 / 100 / h1;
            V = Math.Sqrt(Math.Pow(V1, 2) + Math.Pow(V2, 2));

            R = Math.Sqrt(Math.Pow(H, 2) + Math.Pow(V, 2));
            FvEd[0] = R / ns;
            return;
        }

        /// <summary>
        /// Calcolate le are di taglio dei bulloni e la forza agente sulla piastra
        /// </summary>
        public void calcola_azioni_piastra()
        {
            calcola_azioni_bulloni();
            // The plate takes the whole R, not R/ns.
            FvEd[1] = R;
        }


        //https://www.awmfasteners.com/downloads/steel-commercial-bolt-measurements-wrench-size-and-tensile-strength.pdf
        public void calcola_resistenza_bulloni()
        {
            // Area from the nominal diameter: 8 mm gives 50.27 mm², and FvRd[0] ≈ 16085.
            Ares_bull = Math.PI * Math.Pow(diam_bull, 2) / 4;
            FvRd[0] = 0.5 * ftb_bull * Ares_bull /1.25;  //EC3 1.8
        }

        public void calcola_resistenza_piastra()
        {
            double alfa = 1;
            double k = 1;
            // Defaults give 360*17*10/1.25 = 48960.
            FvRd[1] = alfa * k * ftk_piastra * dfori_piastra * spess_piastra / 1.25;
        }

        /// <summary>
        /// Calcola le forze agenti sulla saldatura "M" e "N" ai fini della verifica
        /// </summary>
        public void calcola_azioni_cordone()
        {
            double alfa = alfa_sald * Math.PI / 180;
            // Force over 2 * throat * length. The components use sin and cos swapped.
            double Fvn = (N * 1000 * Math.Sin(alfa) + T * 1000 * Math.Cos(alfa)) / (2 * spess_gola * len_cordone);
            double Fvp = (N * 1000 * Math.Cos(alfa) + T * 1000 * Math.Sin(alfa)) / (2 * spess_gola * len_cordone);
            FvEd[2] = Fvn;
            FvEd[3] = Fvp;

        }

        /// <summary>
        /// Calcola le resistenze della saldatura "M" e "N" ai fini della verifica
        /// </summary>
        public void calcola_resistenza_cordone()
        {
            double beta1 = 0.85;
            double beta2 = 1;
            FvRd[2] = beta1 * fyk_sald;
            FvRd[3] = beta2 * fyk_sald;
        }

        public void verifica_bulloni()
        {
            calcola_azioni_bulloni();
            calcola_resistenza_bulloni();
            if (FvRd[0] >= FvEd[0])
                Ver[0] = "OK";
            else
                Ver[0] = "Rd<Ed";
        }

        public void verifica_piastra()
        {
            calcola_azioni_piastra();
            calcola_resistenza_piastra();
            if (FvRd[1] >= FvEd[1])
                Ver[1] = "OK";
            else
                Ver[1] = "Rd<Ed";
        }

        public void verifica_saldatura()
        {
            calcola_azioni_cordone();
            calcola_resistenza_cordone();
            // The resultant is checked against beta1*fyk, and the FvEd[2] magnitude alone against
            // beta2*fyk.
            double v = Math.Sqrt(Math.Pow(FvEd[2], 2) + Math.Pow(FvEd[3], 2));
            double tpp = Math.Abs(FvEd[2]);
            if (FvRd[2] >= v)
                Ver[2] = "OK";
            else
                Ver[2] = "(to^2+tp^2)1/2 < beta1 x Fyk";

            if (FvRd[3] >= tpp)
                Ver[3] = "OK";
            else
                Ver[3] = "|to| < beta2 x Fyk";
        }
    }
}
