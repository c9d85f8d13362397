/*
 * Computes sample statistics and a characteristic value Vk for the values in the static list data,
 * under the transformation chosen by distribuzione. calcStat runs the steps in dependency order:
 * calcMedia sets media, calcScarto uses media to set devstd, calcCOV divides them, and calcVk
 * combines media, devstd, the count and tipologia. For tangente and logaritmo, the mean and spread
 * are taken on tan of the degrees or on ln of the values, and Vk is mapped back with atan in
 * degrees or with exp. The remaining methods read the same shared state to evaluate normal
 * quantities or tabulated factors.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class Stat
    {
        public enum DistribuzioneValore { normale, tangente, logaritmo, student, _3sigma, cov };
        public enum TipologiaValore { popolazione, media };

        /// <summary>
        /// One entry per sample size from 1 to 30, read at index Count - 1 by calcVk for student.
        /// The entries are negative, so media + z·devstd lies below the mean. More than 30 values
        /// would index past the end.
        /// </summary>
        public static double[] tab_t = { -6.314, -2.92, -2.353, -2.132, -2.015, -1.943, -1.895, -1.86, -1.833, -1.812,
                                     -1.796, -1.782, -1.771, -1.761, -1.753, -1.746, -1.74, -1.734, -1.729, -1.725,
                                     -1.721, -1.717, -1.714, -1.711, -1.708, -1.706, -1.703, -1.701, -1.699, -1.697 };

        /// <summary>
        /// Divisors for the range of the data, read at Count - 1 by calcScarto in _3sigma mode;
        /// this table also has 30 entries.
        /// </summary>
        public static double[] tab_3s = { 1.00, 1.10, 1.70, 2.10, 2.30, 2.50, 2.70, 2.90, 3.00, 3.10,
                                  3.20, 3.30, 3.35, 3.40, 3.45, 3.50, 3.55, 3.60, 3.65, 3.70,
                                  3.74, 3.78, 3.82, 3.86, 3.90, 3.94, 3.98, 4.02, 4.06, 4.10 };



        /// <summary>
        /// Shared input and results: every method works on these static fields, so only one data
        /// set is processed at a time.
        /// </summary>
        public static List<double> data = new List<double>();
        public static double media = 0;
        public static double devstd = 0;
        public static DistribuzioneValore distribuzione = DistribuzioneValore.normale;
        public static TipologiaValore tipologia = TipologiaValore.popolazione;
        public static double COV = 0;

        public static double Vk = 0;

        /// <summary>
        /// Calcola media da array
        /// </summary>
        public static void calcMedia()
        {

            // Mean of the transformed values; an empty list divides 0 by 0, so media becomes NaN.
            double c = 0;
            for (int i = 1; i <= data.Count; i++)
            {
                double v = (double)data[i - 1];
                if (distribuzione == DistribuzioneValore.tangente) v = Math.Tan(v * Math.PI / 180);
                if (distribuzione == DistribuzioneValore.logaritmo) v = Math.Log(v);
                c += v;
            }

            media = c / data.Count;
        }
        /// <summary>
        /// Calcola scarto da array
        /// </summary>
        public static void calcScarto()
        {
            //Se 3 sigma calcola con metodo 3 sigma
            if (distribuzione == DistribuzioneValore._3sigma)
            {
                // Spread from the range: for 5 values between 10 and 20, Nm = tab_3s[4] = 2.3 and
                // devstd = 10/2.3 ≈ 4.35. The raw values are used here, not their transform.
                double Nm = tab_3s[data.Count - 1];
                double ma = -1E10;
                double mi = 1E10;
                for (int i = 1; i <= data.Count; i++)
                {
                    if (data[i - 1] < mi) mi = data[i - 1];
                    if (data[i - 1] > ma) ma = data[i - 1];
                }
                devstd = (ma - mi) / Nm;
                return;
            }

            if (distribuzione == DistribuzioneValore.cov)
            {
                // devstd is derived from a COV set beforehand and the current media, so media must
                // be computed first; calcCOV later recomputes the same COV.
                devstd = COV * media;
                return;
            }

            double c = 0;


            for (int i = 1; i <= data.Count; i++)
            {
                double v = (double)data[i - 1];
                if (distribuzione == DistribuzioneValore.tangente) v = Math.Tan(v * Math.PI / 180);
                if (distribuzione == DistribuzioneValore.logaritmo) v = Math.Log(v);
                c += Math.Pow((v - media), 2);
            }

            // Sample standard deviation with n - 1; a single value gives 1/0 · 0, which is NaN.
            devstd = Math.Sqrt(1.0 / (data.Count - 1) * c);
        }

        /// <summary>
        /// x and Z convert between a value and its standard score; they are inverses of each other
        /// while devstd is not zero.
        /// </summary>
        public static double x(double Z)
        {
            return media + Z * devstd;
        }
        public static double Z(double x)
        {
            return (x - media) / (devstd);
        }
        /// <summary>
        /// Calcola densità di probabilità normale standard
        /// </summary>

        public static double pZ(double Z)
        {
            // Standard normal density; at Z = 0 it equals 1/√(2π) ≈ 0.399.
            return 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-0.5 * Math.Pow(Z, 2));
        }
        public static double p(double x)
        {
            // Applies the same formula to the standard score of x.
            return 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-0.5 * Math.Pow(Z(x), 2));
        }

        public static double plog(double x)
        {
            return p(Math.Log(x));
        }

        public static double ptan(double x)
        {
            // x is passed to Math.Tan as radians, unlike the degree conversion in calcMedia.
            return p(Math.Tan(x));
        }

        public static double pstud(double x)
        {
            return 0.0;
        }

        public static double tstud(double p)
        {
            return 0.0;
        }

        /// <summary>
        /// Ritorna z associato alla probabilità
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static double Zp(double p)
        {
            if (p == 0.5) return 0;
            if (p == 0.05) return -1.645;
            return 0;
        }

        //=========================  Distribuzione Normale 

        public static double xmin(double p)
        {
            return media + Z(p) * devstd;
        }
        //Eurocodice 7  (con studente)
        public static double xmin2(double p)
        {
            // Widens the spread by √(n/(n-1)); for 5 values that factor is √1.25 ≈ 1.118.
            return media + Z(p) * devstd * Math.Sqrt((double)data.Count / ((double)data.Count - 1.0));
        }

        public static double xm(double p)
        {
            // Uses devstd/√n, the spread of the mean, instead of devstd.
            return media + Z(p) * devstd / Math.Sqrt(data.Count);
        }

        //Eurocodice 7
        public static double calcCOV()
        {
            // Divides by media, so a zero mean gives infinity or NaN.
            COV = devstd / media;
            return COV;
        }

        //Eurocodice 7
        public static double _3Nm()
        {
            // Lookup by sample size. The values match tab_3s up to 12, then give 3.5 for 13–19,
            // 3.7 at 20, 3.9 for 21–29 and 4.1 at 30. Sizes of 0 or more than 30 give 6.0.
            int n = data.Count;
            if (n == 1) return 1;
            if (n == 2) return 1.10;
            if (n == 3) return 1.70;
            if (n == 4) return 2.1;
            if (n == 5) return 2.3;
            if (n == 6) return 2.50;
            if (n == 7) return 2.7;
            if (n == 8) return 2.9;
            if (n == 9) return 3.00;
            if (n == 10) return 3.1;
            if (n == 11) return 3.2;
            if (n == 12) return 3.3;
            if (n > 12 && n < 20) return 3.5;
            if (n == 20) return 3.7;
            if (n > 20 && n < 30) return 3.9;
            if (n == 30) return 4.1;
            return 6.0;
        }

        //Eurocodice 7
        public static double _3sigma(double Nm)
        {
            // An Nm of 0 is treated as 6. The range media ± 6·devstd is 12·devstd wide, so Nm = 6
            // returns 2·devstd.
            if (Nm == 0)
            {
                Nm = 6.0;
            }

            double max = media + 6.0 * devstd;
            double min = media - 6.0 * devstd;

            return (max - min) / Nm;
        }

        public static void calcVk()
        {
            // 1.645 is the value Zp returns, negated, for p = 0.05. tipologia media divides devstd
            // by √n, while popolazione uses it whole. Example: media 0.6 and devstd 0.05 as
            // popolazione give 0.518, mapped back to about 27.4 degrees.
            if (distribuzione == DistribuzioneValore.tangente)
            {
                double z = 1.645;
                if (tipologia == TipologiaValore.media)
                {
                    Vk = media - z * devstd / Math.Sqrt(data.Count);
                }
                else
                {
                    Vk = media - z * devstd;
                }
                Vk = Math.Atan(Vk) * 180 / Math.PI;
            }
            if (distribuzione == DistribuzioneValore.logaritmo)
            {
                double z = 1.645;
                if (tipologia == TipologiaValore.media)
                {
                    Vk = media - z * devstd / Math.Sqrt(data.Count);
                }
                else
                {
                    Vk = media - z * devstd;
                }
                // Exp undoes the logarithm taken in calcMedia and calcScarto.
                Vk = Math.Exp(Vk);
            }
            if (distribuzione == DistribuzioneValore.student)
            {
                // z comes from tab_t by sample size and is already negative, hence the plus sign.
                // For 5 values z = -2.015, so media 30 and devstd 2 give 25.97 for popolazione, or
                // 30 - 4.03/√5 ≈ 28.2 for media.
                double z = tab_t[data.Count - 1];
                if (tipologia == TipologiaValore.media)
                {
                    Vk = media + z * devstd / Math.Sqrt((double)data.Count);
                }
                else
                {
                    Vk = media + z * devstd;
                }
            }
            // _3sigma and cov apply the same 1.645 rule to the untransformed mean and to the
            // devstd set by calcScarto.
            if (distribuzione == DistribuzioneValore._3sigma)
            {
                double z = 1.645;
                if (tipologia == TipologiaValore.media)
                {
                    Vk = media - z * devstd / Math.Sqrt(data.Count);
                }
                else
                {
                    Vk = media - z * devstd;
                }
            }
            if (distribuzione == DistribuzioneValore.cov)
            {
                double z = 1.645;
                if (tipologia == TipologiaValore.media)
                {
                    Vk = media - z * devstd / Math.Sqrt(data.Count);
                }
                else
                {
                    Vk = media - z * devstd;
                }
            }
        }


        /// <summary>
        /// Calcola le statistiche principali del campione
        /// </summary>
        /// 
        public static void calcStat()
        {
            // Order matters: each step reads the field set by the step before, and for cov the COV
            // must already be set before calling.
            calcMedia();
            calcScarto();
            calcCOV();
            calcVk();
        }
    }
}
