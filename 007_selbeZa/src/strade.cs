/*
 * Provides static road-design lookups and horizontal-curve geometry. The lookup methods match a
 * road type string and an ambito string exactly against the public label arrays and return speeds,
 * gradients, superelevation and friction values. getR combines these values into a radius, and
 * getRmin and getRstar chain several lookups into it. Other methods derive lengths and vertical
 * radii from speed, slopes and fixed step tables. The curve methods classify A, P and B with
 * getCaso, move them into a per-case local frame, solve the curve there with or without clothoids,
 * and map the computed points back to global coordinates.
 */
using SisCad_WF;
using System;

using static selbeZa.CSILIBStaticClass;
using static SisCad_WF.OMNIA;
using static SisCad_WF.OMNIA.SIGIStaticClass;
using static selbeZa.betaStaticClass;

namespace selbeZa
{
    /// <summary>
    /// Every member is static, so the public arrays below are shared state for all callers. They
    /// are neither readonly nor copied, so any caller can change them for everyone.
    /// </summary>
    public class Strade
    {
        //Classificazione Strade
        public static double[] _Vp = new double[] { 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140 };
        public static double[] _LRmin = new double[] { 30, 40, 50, 65, 90, 115, 150, 190, 250, 300, 360 };
        public static string[] _ListofTipoRete = new string[] { "Rete primaria", "Rete principale", "Rete secondaria", "Rete locale" };
        /// <summary>
        /// The lookup methods compare tipo with these entries by exact string equality and by
        /// position: index 0 is type A and index 5 is type F. Rewording or reordering an entry
        /// changes every lookup that depends on it.
        /// </summary>
        public static string[] _ListofTipoStrada = new string[] { "A - Autostrade (extraurbane ed urbane)", "B - Strade extraurbane principali", "C - Strade extraurbane secondarie", "D - Strade urbane di scorrimento", "E - Strade urbane di quartiere", "F - Strade locali (extraurbane ed urbane)" };
        /// <summary>
        /// Each ambito list belongs to the type with the same letter. A lookup tests ambito only
        /// against the list of the type it matched, so a label from another type's list, such as
        /// "Urbano" with type C, gets the default result.
        /// </summary>
        public static string[] _ListofAmbitoStradaA = new string[] { "Extraurbano strada principale", "Extraurbano strada di servizio", "Urbano strada principale", "Urbano strada di servizio" };
        public static string[] _ListofAmbitoStradaB = new string[] { "Extraurbano strada principale", "Extraurbano strada di servizio" };
        public static string[] _ListofAmbitoStradaC = new string[] { "Extraurbano C1", "Extraurbano C2" };
        public static string[] _ListofAmbitoStradaD = new string[] { "Urbano strada principale", "Urbano strada di servizio" };
        public static string[] _ListofAmbitoStradaE = new string[] { "Urbano" };
        public static string[] _ListofAmbitoStradaF = new string[] { "Extraurbano F1", "Extraurbano F2", "Urbano" };
        public static string[] _ListofPiattaformaStrada = new string[] {
            "A1 - strada extraurbana principale a 2+2 corsie L=25m",
            "A2 - strada extraurbana principale a 3+2 corsie L=32.5m",
            "B1 - strada extraurbana principale a 2+2 corsie L=22m",
            "C1 - strada extraurbana secondaria ad una corsia L=10.5",
            "C2 - strada extraurbana secondaria ad una corsia L=9.50",
            "D1 - strada urbana di scorrimento a 2+2 corsie L=20.8m",
            "E1 - strada urbana di quartiere a due corsie L=10m",
            "F1 - strada extraurbana a due corsie L=9.00m",
            "F2 - strada extraurbana a due corsie L=8.50m"
        };
        public static string[] _ListofTipoSensiStrada = new string[] { "Doppio senso di marcia", "Senso unico di marcia" };
        public static string[] _ListofElementiStrada = new string[] { "Rettifilo", "Curva circolare", "Clotoide" };

        /// <summary>
        /// Dispatches on tipo, then on ambito, with exact Equals. An unmatched pair falls through
        /// and returns 0, and getRmin passes that 0 on to getR. A null tipo throws on the first
        /// Equals. Example: type C with "Extraurbano C1" gives 60.
        /// </summary>
        public static double getVmin(string tipo, string ambito)
        {
            double ris = 0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                //A - Autostrade (extraurbane ed urbane)
                if (ambito.Equals(_ListofAmbitoStradaA[0])) { ris = 90; } //Extraurbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaA[1])) { ris = 40; } //Extraurbano strada di servizio
                else if (ambito.Equals(_ListofAmbitoStradaA[2])) { ris = 80; } //Urbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaA[3])) { ris = 40; } //Urbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                //B - Strade extraurbane principali
                if (ambito.Equals(_ListofAmbitoStradaB[0])) { ris = 70; } //Extraurbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaB[1])) { ris = 40; } //Extraurbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                //C - Strade extraurbane secondarie
                if (ambito.Equals(_ListofAmbitoStradaC[0])) { ris = 60; } //Extraurbano C1
                else if (ambito.Equals(_ListofAmbitoStradaC[1])) { ris = 60; } //Extraurbano C2
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                //D - Strade urbane di scorrimento
                if (ambito.Equals(_ListofAmbitoStradaD[0])) { ris = 50; } //Urbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaD[1])) { ris = 25; } //Urbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                //E - Strade urbane di quartiere
                if (ambito.Equals(_ListofAmbitoStradaE[0])) { ris = 40; } //Urbano
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                //F - Strade locali
                if (ambito.Equals(_ListofAmbitoStradaF[0])) { ris = 40; } //Extraurbano F1
                else if (ambito.Equals(_ListofAmbitoStradaF[1])) { ris = 40; } //Extraurbano F2
                else if (ambito.Equals(_ListofAmbitoStradaF[2])) { ris = 25; } //Urbano
            }
            return ris;
        }

        /// <summary>
        /// Uses the same dispatch as getVmin and also returns 0 for unmatched pairs. For every
        /// listed pair the value here is at least the getVmin value; for example, the type D main
        /// road gives 50 there and 80 here.
        /// </summary>
        public static double getVmax(string tipo, string ambito)
        {
            double ris = 0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                //A - Autostrade (extraurbane ed urbane)
                if (ambito.Equals(_ListofAmbitoStradaA[0])) { ris = 140; } //Extraurbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaA[1])) { ris = 100; } //Extraurbano strada di servizio
                else if (ambito.Equals(_ListofAmbitoStradaA[2])) { ris = 140; } //Urbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaA[3])) { ris = 60; } //Urbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                //B - Strade extraurbane principali
                if (ambito.Equals(_ListofAmbitoStradaB[0])) { ris = 120; } //Extraurbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaB[1])) { ris = 100; } //Extraurbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                //C - Strade extraurbane secondarie
                if (ambito.Equals(_ListofAmbitoStradaC[0])) { ris = 100; } //Extraurbano C1
                else if (ambito.Equals(_ListofAmbitoStradaC[1])) { ris = 100; } //Extraurbano C2
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                //D - Strade urbane di scorrimento
                if (ambito.Equals(_ListofAmbitoStradaD[0])) { ris = 80; } //Urbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaD[1])) { ris = 60; } //Urbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                //E - Strade urbane di quartiere
                if (ambito.Equals(_ListofAmbitoStradaE[0])) { ris = 60; } //Urbano
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                //F - Strade locali
                if (ambito.Equals(_ListofAmbitoStradaF[0])) { ris = 100; } //Extraurbano F1
                else if (ambito.Equals(_ListofAmbitoStradaF[1])) { ris = 100; } //Extraurbano F2
                else if (ambito.Equals(_ListofAmbitoStradaF[2])) { ris = 60; } //Urbano
            }
            return ris;
        }

        /// <summary>
        /// Uses the same dispatch again and returns whole numbers from 5 to 10, or 0 for an
        /// unmatched pair. All three type F ambiti return 10.
        /// </summary>
        public static double getImax(string tipo, string ambito)
        {
            double ris = 0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                //A - Autostrade (extraurbane ed urbane)
                if (ambito.Equals(_ListofAmbitoStradaA[0])) { ris = 5; } //Extraurbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaA[1])) { ris = 5; } //Extraurbano strada di servizio
                else if (ambito.Equals(_ListofAmbitoStradaA[2])) { ris = 6; } //Urbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaA[3])) { ris = 6; } //Urbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                //B - Strade extraurbane principali
                if (ambito.Equals(_ListofAmbitoStradaB[0])) { ris = 6; } //Extraurbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaB[1])) { ris = 6; } //Extraurbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                //C - Strade extraurbane secondarie
                if (ambito.Equals(_ListofAmbitoStradaC[0])) { ris = 7; } //Extraurbano C1
                else if (ambito.Equals(_ListofAmbitoStradaC[1])) { ris = 7; } //Extraurbano C2
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                //D - Strade urbane di scorrimento
                if (ambito.Equals(_ListofAmbitoStradaD[0])) { ris = 6; } //Urbano strada principale
                else if (ambito.Equals(_ListofAmbitoStradaD[1])) { ris = 6; } //Urbano strada di servizio
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                //E - Strade urbane di quartiere
                if (ambito.Equals(_ListofAmbitoStradaE[0])) { ris = 8; } //Urbano
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                //F - Strade locali
                if (ambito.Equals(_ListofAmbitoStradaF[0])) { ris = 10; } //Extraurbano F1
                else if (ambito.Equals(_ListofAmbitoStradaF[1])) { ris = 10; } //Extraurbano F2
                else if (ambito.Equals(_ListofAmbitoStradaF[2])) { ris = 10; } //Urbano
            }
            return ris;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Vmax"></param>
        public static double getLRmax(double Vmax)
        {
            // Linear in Vmax: a Vmax of 100 gives 2200.
            return 22 * Vmax;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Vmin"></param>
        public static double getLRmin(double Vmin)
        {
            // Builds a new interpolator from the shared _Vp and _LRmin arrays on every call and
            // evaluates it at Vmin. At a breakpoint such as Vmin 60, the table pair is (60, 50).
            // Results for Vmin outside 40..140 depend on interpolaLIN.
            ExtMath.Interpolazione defInterpolaz = new ExtMath.Interpolazione(Strade._Vp, Strade._LRmin);
            return defInterpolaz.interpolaLIN(Vmin);
        }

        /// <summary>
        /// Chooses one of two speed/value tables and interpolates V in it, or falls back to 0.09.
        /// Because &amp;&amp; binds tighter than ||, the first test reads as A or B or C or (F and
        /// ambito F1 and 40&lt;=V&lt;=140), so types A, B and C take the first table at any V. The
        /// second test admits D and E at any V, and F only for 25&lt;=V&lt;=80. Example: type C at
        /// V 60 lands on the node (60, 0.17). Type F "Urbano" at V 100 matches neither test and
        /// returns 0.09.
        /// </summary>
        public static double getfT(string tipo, string ambito, double V)
        {
            double mfT = 0.09;

            //A, B, C oppure F in ambito F1 con 40<=V<=140
            if (tipo.Equals(_ListofTipoStrada[0]) || tipo.Equals(_ListofTipoStrada[1]) || tipo.Equals(_ListofTipoStrada[2]) || tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF[0]) && (V >= 40 && V <= 140))
            {
                //grafico 1
                double[] xdati = new double[] { 40, 60, 80, 100, 120, 140 };
                // The x and y arrays pair by index. The values fall from 0.21 at speed 40 to 0.09
                // at speed 140.
                double[] ydati = new double[] { 0.21, 0.17, 0.13, 0.11, 0.11, 0.09 };
                ExtMath.Interpolazione defInterpolaz = new ExtMath.Interpolazione(xdati, ydati);
                return defInterpolaz.interpolaLIN(V);

            }
            else if (tipo.Equals(_ListofTipoStrada[3]) || tipo.Equals(_ListofTipoStrada[4]) || tipo.Equals(_ListofTipoStrada[5]) && (V >= 25 && V <= 80))
            {
                //grafico 2
                double[] xdati = new double[] { 25, 40, 60, 80 };
                // The second table covers only speeds 25 to 80, matching the V window that the F
                // branch of the test requires.
                double[] ydati = new double[] { 0.22, 0.21, 0.2, 0.16 };
                ExtMath.Interpolazione defInterpolaz = new ExtMath.Interpolazione(xdati, ydati);
                return defInterpolaz.interpolaLIN(V);
            }

            return mfT;
        }

        /// <summary>
        /// Ignores both arguments and returns the constant 2.5 for every road.
        /// </summary>
        public static double getqmin(string tipo, string ambito)
        {
            //in rettilineo
            return 2.5;
        }

        public static double getqmax(string tipo, string ambito)
        {
            // Because && binds tighter than ||, types A, B and C return 7 for any ambito, while
            // type F returns 7 only with "Extraurbano F1". Type D returns 5. Type E, the other F
            // ambiti and unmatched strings all fall to 3.5.
            if (tipo.Equals(_ListofTipoStrada[0]) || tipo.Equals(_ListofTipoStrada[1]) || tipo.Equals(_ListofTipoStrada[2]) || tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF[0]))
            {
                return 7;

            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                return 5;
            }
            return 3.5;
        }

        /// <summary>
        /// Returns the largest of three lower bounds: 0.021·Vmax², R/3, and the square root of
        /// R/Dimax·100·Bi·(qi+qf). Example: R 300 and Vmax 100 give 210 and 100 for the first two
        /// bounds, so the result is at least 210, or the third bound if that is larger. With
        /// positive R, Bi and qi+qf, a Dimax of 0 makes the third bound infinite.
        /// </summary>
        public static double getAminClotodide1(double R, double Vmax, double Bi, double Dimax, double qi, double qf)
        {
            double Aclotminbaseassimilaz = 0.021 * Vmax * Vmax;
            double Aclotmincrescitadi = Math.Sqrt(R / Dimax * 100d * Bi * (qi + qf));
            double Aclotminscorrevole = R / 3d;
            double Aclotmin = Aclotminbaseassimilaz;
            if (Aclotminscorrevole > Aclotmin) Aclotmin = Aclotminscorrevole;
            if (Aclotmincrescitadi > Aclotmin) Aclotmin = Aclotmincrescitadi;
            return Aclotmin;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="V"></param>
        /// <param name="q"></param>
        public static double getR(string tipo, string ambito, double V, double q)
        {
            double f = getfT(tipo, ambito, V);
            // Computes V²/(127·(f+q/100)), where f comes from getfT and q is divided by 100 before
            // being added. Example: type C, C1, V 60 and q 7 give f 0.17, so the result is
            // 3600/(127·0.24) ≈ 118.1.
            return (V * V) / (127 * (f + q / 100));
        }

        public static double getRmin(string tipo, string ambito)
        {
            // Uses the lowest speed and the highest superelevation for the pair; the getR example
            // is exactly getRmin for type C, C1. An unmatched pair gives Vmin 0, and the numerator
            // makes the radius 0.
            return getR(tipo, ambito, getVmin(tipo, ambito), getqmax(tipo, ambito));
        }

        public static double getRstar(string tipo, string ambito)
        {
            // Same as getRmin but at getVmax. For type C, C1 it uses V 100, f 0.11 and q 7, giving
            // 10000/(127·0.18) ≈ 437.4.
            return getR(tipo, ambito, getVmax(tipo, ambito), getqmax(tipo, ambito));
        }

        public static double getR25(string tipo, string ambito)
        {
            return getR(tipo, ambito, getVmax(tipo, ambito), getqmax(tipo, ambito));
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="v"></param>
        public static double getfe(double v, bool bBagnata)
        {
            // Step table on v with inclusive upper limits of 48, 64, 80 and 96, and bBagnata true
            // selects the lower column. Example: v 70 gives 0.31 when bBagnata is true and 0.58
            // when false. Any v above 96 gives the last value of the column.
            if (bBagnata)
            {
                if (v <= 48) return 0.36;
                else if (v <= 64) return 0.33;
                else if (v <= 80) return 0.31;
                else if (v <= 96) return 0.3;
                else return 0.29;
            }
            else
            {
                if (v <= 48) return 0.62;
                else if (v <= 64) return 0.6;
                else if (v <= 80) return 0.58;
                else if (v <= 96) return 0.56;
                else return 0.55;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="v"></param>
        /// <param name="i"></param>
        public static double getDa(double v, double i)
        {
            // Always reads the bBagnata=true column.
            double fe = getfe(v, true);
            // Adds v to v²/(2·g·(fe+i/1000)). Because i is scaled by 1/1000 before joining fe, a
            // negative i shrinks the denominator and raises the result.
            return v + (v * v) / (2 * ExtMath._g * (fe + i / 1000));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pend1"></param>
        /// <param name="pend2"></param>
        /// <param name="v"></param>
        public static double getLraccordo(double pend1, double pend2, double v)
        {
            double rapporto;
            // isDosso selects which step table gives the ratio, using the same speed limits as
            // getfe. The ratio is then scaled by the absolute slope difference. Example: pend1 2,
            // pend2 -3 and v 70 count as dosso, so the ratio is 2800 and the result is 2800·5 =
            // 14000.
            if (isDosso(pend1, pend2))
            {
                if (v <= 48) rapporto = 800;
                else if (v <= 64) rapporto = 1500;
                else if (v <= 80) rapporto = 2800;
                else if (v <= 96) rapporto = 5000;
                else rapporto = 8000;
            }
            else
            {
                if (v <= 48) rapporto = 1000;
                else if (v <= 64) rapporto = 1500;
                else if (v <= 80) rapporto = 2500;
                else if (v <= 96) rapporto = 3500;
                else rapporto = 4500;
            }
            return rapporto * Math.Abs(pend2 - pend1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="v"></param>
        public static double getDs(double v)
        {
            // Linear in v: a v of 50 gives 1000.
            return 20 * v;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pend1"></param>
        /// <param name="pend2"></param>
        public static bool isDosso(double pend1, double pend2)
        {
            // Returns false only when pend1 is negative and pend2 is positive. Every other pair
            // returns true, including zeros and equal slopes. Example: (-1, 2) gives false, while
            // (0, 2) and (-1, 0) give true.
            return (pend2 > 0 && pend1 < 0) ? false : true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="D"></param>
        public static double calcRvDosso(double Di, double L, double D)
        {
            // Comparing D with L picks the formula, and the result is then floored at 20. With hg
            // 1.1 and h1 0.1, the shared term (hg+h1)+2√(hg·h1) is about 1.863. Example: D 100
            // with L 200 takes the first branch, giving 10000/(2·1.863) ≈ 2683.4. Di is used only
            // when D exceeds L. In that branch, any value not above 20, negative ones included, is
            // replaced by 20.
            double mRv = 0.0;
            double mRvmin = 20;
            double hg = 1.1;
            double h1 = 0.1;
            if (D <= L)
            {
                mRv = (D * D) / (2 * ((hg + h1) + 2 * Math.Sqrt(hg * h1)));
            }
            else
            {
                mRv = 200 / Di * (D - 100 * ((hg + h1) + 2 * Math.Sqrt(hg * h1)) / Di);
            }
            return mRv > mRvmin ? mRv : mRvmin;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="D"></param>
        public static double calcRvSacca(double Di, double L, double D)
        {
            // Has the same shape as calcRvDosso with its own constants. The first expression
            // applies when D<=L and the second when D is larger, with Di used only in the second.
            // Any result not above 40 becomes 40.
            double mRv = 0.0;
            double mRvmin = 40;
            double hg = 0.50;
            double h1 = 1.00;
            if (D <= L)
            {
                mRv = (D * D) / (2 * (hg + D * Math.Sin(h1)));
            }
            else
            {
                mRv = 200 / Di * (D - 100 / Di * (hg + D * Math.Sin(h1)));
            }
            return mRv > mRvmin ? mRv : mRvmin;
        }

        /// <summary>
        /// Value type returned by every curve solver. Because point3D is a class, copying the
        /// struct shares its point objects rather than duplicating them. A, P and B hold the points
        /// passed to the N solver, and the wrappers do not map them back to global. bOK and msg
        /// report the outcome, alfaC holds an angle in degrees, and caso holds the getCaso class.
        /// O, T1 and T2 are filled by both solvers. T1clot, T2clot, C1, C2 and the two Aclotoide
        /// values are set only by the clothoid solver.
        /// </summary>
        public struct CurvaResult
        {
            public point3D A;
            public point3D P;
            public point3D B;
            public double R;
            public double Aclotoide;
            public double Aclotoide2;
            public double alfaC;
            public int caso;
            public bool bOK;
            public string msg;
            public point3D O;
            public point3D T1clot;
            public point3D T2clot;
            public point3D T1;
            public point3D T2;
            public point3D C1;
            public point3D C2;
        }

        /// <summary>
        /// 
        /// </summary>
        /// angolo 
        /// <param name="A"></param>
        /// <param name="B"></param>
        public static CurvaResult calcCurvaCircolareN(point3D A, point3D P, point3D B, double R)
        {
            // Solves a plain circular arc of radius R tangent to A–P and P–B in the coordinates it
            // is given. No input leaves bOK false, because it is set true unconditionally before
            // returning.
            CurvaResult res = new CurvaResult();
            res.A = A;
            res.P = P;
            res.B = B;
            res.R = R;
            res.bOK = false;
            res.msg = "";
            //calcolo curve circolari
            //calcolo angolo al polo
            double alfaP = Math.Atan2(B.y - P.y, B.x - P.x);
            //il valore dell'angolo è compreso tra -pgreco e pgreco
            double alfaPA = Math.Atan2(P.y - A.y, A.x - P.x);
            // alfaP is the direction from P to B, and alfaPA measures P to A with its y component
            // negated. A sum above π is replaced by 2π minus the sum, and one below -π by 2π plus
            // the sum. Example: A (0,0), P (10,0), B (10,10) give alfaP π/2 and alfaPA π, so the
            // sum 3π/2 becomes π/2.
            double alfaC = alfaP + alfaPA;
            if (alfaC > Math.PI)
            {
                alfaC = (2 * Math.PI) - alfaC;
            }
            else if (alfaC < -Math.PI)
            {
                alfaC = (2 * Math.PI) + alfaC;
            }
            // The stored angle is π − alfaC in degrees; in the example that is π/2, so res.alfaC
            // is 90.
            double alfaCC = Math.PI - alfaC;
            res.alfaC = alfaCC * 180 / Math.PI;
            double alfaCcempdeg = alfaC * 180 / Math.PI;
            // Tangent length from P to each tangent point; with R 5 in the example it is
            // 5·tan(π/4) = 5.
            double Tangente = R * Math.Tan(alfaCC / 2);
            // Negating the sine undoes the y flip built into alfaPA, so T1 lies on the ray from P
            // toward A, and T2 lies on the ray toward B. In the example, T1 is (5, 0) and T2 is
            // (10, 5).
            point3D T1 = new point3D(P.x + Tangente * Math.Cos(alfaPA), P.y - Tangente * Math.Sin(alfaPA));
            point3D T2 = new point3D(P.x + Tangente * Math.Cos(alfaP), P.y + Tangente * Math.Sin(alfaP));
            // O is placed at R/cos(alfaCC/2) from P, along the angle atan2(T1.x−T2.x, T2.y−T1.y)
            // taken from the chord T1T2.
            double alfaT1T2 = Math.Atan2(T1.x - T2.x, T2.y - T1.y);
            double dce = R / Math.Cos(alfaCC / 2);
            point3D O = new point3D(P.x + dce * Math.Cos(alfaT1T2), P.y + dce * Math.Sin(alfaT1T2));
            res.O = O;
            res.T1 = T1;
            res.T2 = T2;
            res.bOK = true;
            return res;
        }

        /// <summary>
        /// 
        /// </summary>
        /// angolo 
        /// <param name="A"></param>
        /// <param name="B"></param>
        public static CurvaResult calcCurvaCircolare(point3D A, point3D P, point3D B, double R)
        {
            //determino il caso (1..13) della posizione dei punti A, B e P e del verso degli assi

            int mCaso = getCaso(A, P, B);

            // Cases 5 to 8 are cases 1 to 4 with A and B exchanged. Swapping them here lets the
            // local solver see the 1–4 layout, and the T1/T2 exchange after solving restores the
            // order of the caller's points.
            if (mCaso == 5 || mCaso == 6 || mCaso == 7 || mCaso == 8)
            {
                point3D T = A;
                A = B;
                B = T;
            }
            //copia locale dei punti
            point3D A1 = new point3D(A);
            point3D P1 = new point3D(P);
            point3D B1 = new point3D(B);


            //dichiaro il sistema di riferimento:
            //  X-> direzione positiva verso A-P
            //  Y-> direzione positvia ad 90° in senso antiorario   
            double myoffsetX = A.x;
            double myoffsetY = A.y;
            double myangoloX = 0.0;


            //dobbiamo definire il tipo del caso in cui sia invertito solo l'asse delle X
            bool inverti_ascisseX = false;
            //dobbiamo definire il tipo del caso in cui sia invertito solo l'asse delle Y
            bool inverti_ascisseY = false;
            // The three switches have disjoint case lists, so at most one of them changes the
            // defaults. Cases 2, 6 and 11–13 flip X. Cases 3, 7 and 10 rotate by 90 and flip Y.
            // Cases 4, 8 and 9 rotate by 90 and flip both axes. Cases 1 and 5 keep rotation 0 and
            // no flips.
            switch (mCaso)
            {
                case 2:
                case 6:
                case 11:
                case 12:
                case 13: inverti_ascisseX = true; break;
                default: break;
            }
            switch (mCaso)
            {
                case 3:
                case 7:
                case 10: myangoloX = 90.0; inverti_ascisseY = true; break;
                default: break;
            }
            switch (mCaso)
            {
                case 4:
                case 8:
                case 9: myangoloX = 90.0; inverti_ascisseY = true; inverti_ascisseX = true; break;
                default: break;
            }

            // The constructor takes the Y flag before the X flag, so any edit must keep this
            // argument order.
            SistemaRiferimento2D rif = new SistemaRiferimento2D(myoffsetX, myoffsetY, myangoloX, inverti_ascisseY, inverti_ascisseX);
            rif.Global2Local(A1);
            rif.Global2Local(B1);
            rif.Global2Local(P1);

            // res.caso records the value getCaso returned, so cases 5–8 stay visible to the
            // caller.
            CurvaResult res = calcCurvaCircolareN(A1, P1, B1, R);
            res.caso = mCaso;
            if (res.bOK)
            {
                // Only O, T1 and T2 are mapped back to global coordinates; the result's A, P and B
                // stay the local copies.
                rif.Local2Global(res.O);
                rif.Local2Global(res.T1);
                rif.Local2Global(res.T2);
                // Because A and B were swapped at entry, T1 would otherwise sit next to the
                // caller's B. Exchanging T1 with T2, and C1 with C2, puts T1 back next to the
                // caller's A.
                if (mCaso >= 5 && mCaso <= 8) //scambio i T1 e I T2
                {
                    mCaso -= 4;
                    point3D P2 = res.T1;
                    res.T1 = res.T2;
                    res.T2 = P2;
                    P2 = res.C1;
                    res.C1 = res.C2;
                    res.C2 = P2;

                }

            }
            return res;
        }

        /// <summary>
        /// Repeats the first steps of calcCurvaCircolareN and returns the folded alfaC in degrees,
        /// not the π−alfaC value that the solver stores. For A (0,0), P (10,0), B (10,10), both
        /// values are 90.
        /// </summary>
        public static double getAngoloVertice(point3D A, point3D P, point3D B)
        {
            double alfaP = Math.Atan2(B.y - P.y, B.x - P.x);
            double alfaPA = Math.Atan2(P.y - A.y, A.x - P.x);
            double alfaC = alfaP + alfaPA;
            if (alfaC > Math.PI)
            {
                alfaC = (2 * Math.PI) - alfaC;
            }
            else if (alfaC < -Math.PI)
            {
                alfaC = (2 * Math.PI) + alfaC;
            }
            return alfaC * 180 / Math.PI;
        }

        /// <summary>
        /// For cases 1 to 11, tipocurva 0 and any other tipocurva give opposite answers; case 11
        /// reaches false through the final return in the tipocurva 0 branch. Cases 12, 13 and any
        /// value outside 1–13 give false for both.
        /// </summary>
        public static bool getInvertY(int caso, int tipocurva) //true se il caso segue l'ordine orario (esempi: caso 1 o caso 5)
        {
            if (tipocurva == 0)
            {
                if (caso == 1) return true;
                else if (caso == 2) return false;
                else if (caso == 3) return false;
                else if (caso == 4) return true;
                else if (caso == 5) return false;
                else if (caso == 6) return true;
                else if (caso == 7) return true;
                else if (caso == 8) return false;
                else if (caso == 9) return true;
                else if (caso == 10) return false;
            }
            else
            {
                if (caso == 1) return false;

                else if (caso == 2) return true;
                else if (caso == 3) return true;
                else if (caso == 4) return false;
                else if (caso == 5) return true;
                else if (caso == 6) return false;
                else if (caso == 7) return false;
                else if (caso == 8) return true;
                else if (caso == 9) return false;
                else if (caso == 10) return true;
                else if (caso == 11) return true;
            }
            return false;
        }

        public static int getCaso(point3D A, point3D P, point3D B)
        {
            // Tests the conditions in order, returns the first match, and defaults to 1 when none
            // holds. Cases 1–4 have A left of or above B, with P above, below, left or right of
            // both points; cases 5–8 are the same with A and B exchanged. Example: A (0,0), P
            // (5,5), B (10,0) gives case 1, and exchanging A and B gives case 5.
            int mCaso = 1;
            double alfaP = Math.Atan2(B.y - P.y, B.x - P.x);
            double alfaPA = Math.Atan2(P.y - A.y, A.x - P.x);
            // distrett is the value of getDistPunto for P against the line through A and B. Only
            // its sign is tested, by cases 9, 11, 12 and 13.
            retta rett = new retta(A, B, true);
            double distrett = rett.getDistPunto(P);

            // Cases 1–11 use strict comparisons, so a P sharing an x or y with A or B fails them
            // and can only match case 12, case 13 or the default.
            if (P.y > A.y && P.y > B.y && P.x > A.x && P.x < B.x) mCaso = 1;
            else if (P.y < A.y && P.y < B.y && P.x > A.x && P.x < B.x) mCaso = 2;
            else if ((P.x < A.x && P.x < B.x) && P.y < A.y && P.y > B.y) mCaso = 3;
            else if ((P.x > A.x && P.x > B.x) && P.y < A.y && P.y > B.y) mCaso = 4;

            else if (P.y > B.y && P.y > A.y && P.x > B.x && P.x < A.x) mCaso = 5;
            else if (P.y < B.y && P.y < A.y && P.x > B.x && P.x < A.x) mCaso = 6;
            else if (P.x < B.x && P.x < A.x && P.y < B.y && P.y > A.y) mCaso = 7;
            else if (P.x > B.x && P.x > A.x && P.y < B.y && P.y > A.y) mCaso = 8;
            else if (P.y < A.y && P.x > A.x && P.x < B.x && distrett > 0) mCaso = 9;
            else if (P.y > B.y && P.x > B.x && P.x < A.x) mCaso = 10;
            else if (P.y < A.y && P.x > A.x && P.x < B.x && distrett < 0) mCaso = 11;
            else if ((P.y <= A.y && P.y <= B.y) && (P.x >= A.x && P.x <= B.x) && distrett < 0) mCaso = 12;
            else if ((P.y >= A.y && P.y <= B.y) && (P.x >= A.x && P.x <= B.x) && distrett < 0) mCaso = 13;

            return mCaso;
        }

        /// <summary>
        /// 
        /// </summary>
        /// angolo 
        /// <param name="A"></param>
        /// <param name="B"></param>
        public static CurvaResult calcCurvaCircolareConClotoidi(point3D A, point3D P, point3D B, double R, double A1, double A2)
        {
            //determino il caso (1..13) della posizione dei punti A, B e P e del verso degli assi
            int mCaso = getCaso(A, P, B);

            // Uses the same frame handling as calcCurvaCircolare: the swap for cases 5–8, the
            // per-case rotation and axis flips, and the Y flag before the X flag. Here A1 and A2
            // are clothoid parameters, so the copy of point A is named A1p.
            if (mCaso >= 5 && mCaso <= 8)
            {
                point3D T = A;
                A = B;
                B = T;
            }

            //copia locale dei punti
            point3D A1p = new point3D(A);
            point3D P1 = new point3D(P);
            point3D B1 = new point3D(B);

            //dichiaro il sistema di riferimento:
            //  X-> direzione positiva verso A-P
            //  Y-> direzione positvia ad 90° in senso antiorario   
            double myoffsetX = A.x;
            double myoffsetY = A.y;
            double myangoloX = 0.0;


            //dobbiamo definire il tipo del caso in cui sia invertito solo l'asse delle X
            bool inverti_ascisseX = false;
            //dobbiamo definire il tipo del caso in cui sia invertito solo l'asse delle Y
            bool inverti_ascisseY = false;
            switch (mCaso)
            {
                case 2:
                case 6:
                case 11:
                case 12:
                case 13: inverti_ascisseX = true; break;
                default: break;
            }
            switch (mCaso)
            {
                case 3:
                case 7:
                case 10: myangoloX = 90.0; inverti_ascisseY = true; break;
                default: break;
            }
            switch (mCaso)
            {
                case 4:
                case 8:
                case 9: myangoloX = 90.0; inverti_ascisseY = true; inverti_ascisseX = true; break;
                default: break;
            }

            SistemaRiferimento2D rif = new SistemaRiferimento2D(myoffsetX, myoffsetY, myangoloX, inverti_ascisseY, inverti_ascisseX);
            rif.Global2Local(A1p);
            rif.Global2Local(B1);
            rif.Global2Local(P1);

            CurvaResult res = calcCurvaCircolareConClotoidiN(A1p, P1, B1, R, A1, A2);
            res.caso = mCaso;
            // On success, all seven computed points are mapped back to global coordinates. On
            // failure, bOK stays false, msg keeps the solver's message, and the points stay local.
            if (res.bOK)
            {
                rif.Local2Global(res.O);
                rif.Local2Global(res.T1clot);
                rif.Local2Global(res.T2clot);
                rif.Local2Global(res.T1);
                rif.Local2Global(res.T2);
                rif.Local2Global(res.C1);
                rif.Local2Global(res.C2);
                // Reverses the entry swap for all three point pairs, so T1clot, T1 and C1 lie on
                // the caller's A side.
                if (mCaso >= 5 && mCaso <= 8) //scambio i T1 e I T2
                {
                    mCaso -= 4;
                    point3D P2 = res.T1clot;
                    res.T1clot = res.T2clot;
                    res.T2clot = P2;

                    P2 = res.T1;
                    res.T1 = res.T2;
                    res.T2 = P2;
                    P2 = res.C1;
                    res.C1 = res.C2;
                    res.C2 = P2;
                }
            }
            return res;
        }

        /// <summary>
        /// 
        /// </summary>
        /// angolo = beta
        /// et = distanza_TT' riferimento a figura Strade1_2_3_clcCurvaCircolareConClotoidi.jpg
        /// O= Centro curva, T1= punto tangente, T2 = punto di tangenza, R= raggio
        /// A1= clotoide di ingresso con punto di flesso F1, A2 = rlotoide di uscita con punto di flesso F2
        /// <param name="A"></param>
        /// <param name="B"></param>
        public static CurvaResult calcCurvaCircolareConClotoidiN(point3D A, point3D P, point3D B, double R, double A1, double A2)
        {
            // Solves an arc of radius R between an entry clothoid of parameter A1 on line A–P and
            // an exit clothoid of parameter A2 on line P–B. It first places a plain arc to get a
            // provisional centre and checks that the clothoid angles fit. It then locates each
            // clothoid from the foot of the perpendicular dropped from that centre to its
            // straight. Finally it refits the centre through the two clothoid end points, C1 and
            // C2.
            CurvaResult res = new CurvaResult();
            res.caso = 1;
            res.A = A;
            res.P = P;
            res.B = B;
            res.R = R;
            res.Aclotoide = A1;
            res.Aclotoide2 = A2;
            res.bOK = false;
            res.msg = "";
            res.alfaC = 0.0;

            //calcolo curve circolari
            //calcolo angolo al polo
            double alfaP = System.Math.Atan2(B.y - P.y, B.x - P.x);
            //il valore dell'angolo è compreso tra -pgreco e pgreco
            double alfaPA = System.Math.Atan2(P.y - A.y, A.x - P.x);
            // Unlike calcCurvaCircolareN, the sum is not folded into [-π, π]; instead, an alfaCC
            // above π is reduced by π below.
            double alfaC = alfaP + alfaPA;     //angolo alla polo 
            double alfaCcempdeg = alfaC * 180 / System.Math.PI;
            double alfaCC = System.Math.PI - alfaC;   //angolo di deflessione
            res.alfaC = alfaCC * 180 / System.Math.PI;
            double Tangente = R * System.Math.Tan(alfaCC / 2);
            if (alfaCC > System.Math.PI)
            {
                // The assignment inside the call also rewrites alfaCC, so dce and the later
                // subtraction both use the reduced angle.
                Tangente = R * System.Math.Tan((alfaCC = alfaCC - System.Math.PI) / 2);
            }
            point3D T1 = new point3D(P.x + Tangente * System.Math.Cos(alfaPA), P.y - Tangente * System.Math.Sin(alfaPA));
            point3D T2 = new point3D(P.x + Tangente * System.Math.Cos(alfaP), P.y + Tangente * System.Math.Sin(alfaP));
            double alfaT1T2 = System.Math.Atan2(T1.x - T2.x, T2.y - T1.y);
            double dce = R / System.Math.Cos(alfaCC / 2);
            // mO is the provisional centre from the plain arc, and it remains the result when the
            // refit finds no circle.
            point3D mO = new point3D(P.x + dce * System.Math.Cos(alfaT1T2), P.y + dce * System.Math.Sin(alfaT1T2));

            //dati delle due clotoidi
            Clotoide cA1 = new Clotoide(A1, R); cA1.calc(10);
            // calc(10) runs on each Clotoide before calcT is read. mTa and mTb are the angles
            // returned by calcT for the entry and exit clothoids.
            double AA1 = cA1.DR;
            cA1.calc(10);
            double mTa = cA1.calcT();
            Clotoide cA2 = new Clotoide(A2, R); cA2.calc(10);
            double AB = cA2.DR;
            cA2.calc(10);
            double mTb = cA2.calcT();
            // Together the two clothoid angles must not exceed |alfaC|. Otherwise the method
            // returns early with bOK false, res.alfaC 0 and the message, and no point fields set.
            if ((mTa + mTb) > System.Math.Abs(alfaC))
            {
                res.alfaC = 0;
                res.msg = "impossibile inserire le due clotoidi simmetriche";
                return res;
            }

            // The arc keeps only the deflection left over after both clothoids. T1 and T2 here are
            // provisional and are overwritten further down.
            alfaCC = alfaCC - (mTa + mTb);
            res.alfaC = alfaCC * 180 / System.Math.PI;
            Tangente = R * System.Math.Tan(alfaCC / 2);
            T1 = new point3D(P.x + Tangente * System.Math.Cos(alfaPA), P.y - Tangente * System.Math.Sin(alfaPA));
            T2 = new point3D(P.x + Tangente * System.Math.Cos(alfaP), P.y + Tangente * System.Math.Sin(alfaP));
            //calcolo intersezione circonferenza con retta che passa per A e P
            retta r1 = new retta(A.x, A.y, P.x, P.y, false);
            // CT1 is the foot of the perpendicular from mO to line A–P.
            retta r2 = new retta(false); r2.rettaPerp(mO.x, mO.y, r1);
            point3D CT1 = r2.interseca2(r1);
            // QT1 is cA1.getX(mTa) minus R·sin(mTa). LT1 is CT1 moved back by that amount along
            // r1, whose incl is converted with π/180 before cos and sin are taken.
            double QT1 = cA1.getX(mTa) - R * System.Math.Sin(mTa);
            point3D LT1 = new point3D(CT1);
            double AT1 = r1.incl;
            LT1.x -= QT1 * System.Math.Cos((AT1) * System.Math.PI / 180);
            LT1.y -= QT1 * System.Math.Sin((AT1) * System.Math.PI / 180);
            // A local frame at LT1, rotated by AT1, carries the entry clothoid. ST = A1²/(2R²) is
            // the value C1 is evaluated at; for example, A1 100 and R 200 give 0.125. getY is
            // negated for this curve.
            SistemaRiferimento2D rifA = new SistemaRiferimento2D(LT1.x, LT1.y, AT1, false, false);
            double ST = (A1 * A1) / (2 * R * R);
            T1 = new point3D(cA1.getX(ST), -cA1.getY(ST));
            rifA.Local2Global(T1);

            //calcolo intersezione circonferenza con retta che passa per P e B
            retta rC1 = new retta(P.x, P.y, B.x, B.y, false);
            retta r3 = new retta(false); r3.rettaPerp(mO.x, mO.y, rC1);

            point3D CT2 = r3.interseca2(rC1);
            // This mirrors the entry side: LT2 moves forward from CT2 along P–B. The frame turns
            // by 180+AT2, so its local x axis points back toward P, and getY keeps its sign.
            double QT2 = cA2.getX(mTb) - R * System.Math.Sin(mTb);
            point3D LT2 = new point3D(CT2);
            double AT2 = rC1.incl;
            LT2.x += QT2 * System.Math.Cos((AT2) * System.Math.PI / 180);
            LT2.y += QT2 * System.Math.Sin((AT2) * System.Math.PI / 180);
            SistemaRiferimento2D rifB = new SistemaRiferimento2D(LT2.x, LT2.y, (180 + AT2), false, false);
            double ST2 = (A2 * A2) / (2 * R * R);
            T2 = new point3D(cA2.getX(ST2), cA2.getY(ST2));
            rifB.Local2Global(T2);
            // getEqBy2PAndR gives the coefficients of circles with radius R through C1 and C2:
            // three values for one circle, six for two. Each centre is read as (−D/2, −E/2), as in
            // the form x²+y²+Dx+Ey+F=0. A null result keeps the provisional mO.
            double[] res2 = cerchio.getEqBy2PAndR(new point2D(T1.x, T1.y), new point2D(T2.x, T2.y), R);
            if (res2 != null)
            {
                if (res2.Length == 3) { mO.x = -res2[0] / 2; mO.y = -res2[1] / 2; }
                else if (res2.Length == 6)
                {
                    //scegliere il valore di x più vicino alla posizione di mO
                    point2D po11 = new point2D(-res2[0] / 2, -res2[1] / 2);
                    point2D po12 = new point2D(-res2[3] / 2, -res2[4] / 2);
                    // Of the two candidates, the one whose centre y is nearer mO.y wins; the x
                    // values are not compared.
                    if (System.Math.Abs(po11.y - mO.y) < System.Math.Abs(po12.y - mO.y))
                    {
                        mO.x = po11.x;
                        mO.y = po11.y;
                    }
                    else
                    {
                        mO.x = po12.x;
                        mO.y = po12.y;
                    }
                }
            }

            res.O = mO;
            res.T1clot = LT1;
            res.T2clot = LT2;
            res.T1 = CT1;
            res.T2 = CT2;
            res.C1 = T1;
            res.C2 = T2;
            res.bOK = true;

            // The final alfaC is the absolute difference of the inclinations of the lines from the
            // refit centre to C1 and C2. It replaces the value stored earlier.
            retta rT1 = new retta(mO.x, mO.y, T1.x, T1.y, true);  //asse della brezza prima clotoide
            retta rT2 = new retta(mO.x, mO.y, T2.x, T2.y, true);  //asse della brezza seconda clotoide
            res.alfaC = +System.Math.Abs(rT1.incl - rT2.incl);

            return res;
        }




        public static void calcClotoide2Rettifili(cerchio cerchio, retta rettifilo1, retta rettifilo2, double dr1, double dr2)
        {
        }
    }

    /// <summary>
    /// E and N are method pairs over the inherited x and y, not properties: E() reads x and
    /// E(value) writes it. quota goes straight to the base constructor.
    /// </summary>
    public class tPoint : point3D
    {
        public tPoint(double E, double N) : base(E, N)
        {
        }
        public tPoint(double E, double N, double quota) : base(E, N, quota)
        {
        }

        public double E()
        {
            return x;
        }
        public double N()
        {
            return y;
        }
        public void E(double value)
        {
            x = value;
        }
        public void N(double value)
        {
            y = value;
        }


    }
    public class tAngle
    {
        /// <summary>
        /// These static flags are shared by every tAngle and are read only by the constructors, so
        /// changing them affects only angles built afterwards.
        /// </summary>
        public static bool b0400 = false; //diviso 400
        public static bool b0200 = false; //diviso 200
        public double cent = 0.0;
        public tAngle()
        {
            cent = 0.0;
        }
        public tAngle(double value)
        {
            cent = value;
            // The tests run in order, and the first that fires returns after one period has been
            // added or subtracted. With b0400 set, 450 becomes 50 and -500 becomes -100, while
            // exactly 400 stays 400. With both flags set, 300 passes the 400 tests and becomes 100
            // under the 200 rule.
            if (b0400 == true && cent < 0) { cent += 400; return; }
            if (b0400 == true && cent > 400) { cent -= 400; return; }
            if (b0200 == true && cent < 0) { cent += 200; return; }
            if (b0200 == true && cent > 200) { cent -= 200; return; }
        }
        public tAngle(double value, mAngle m)
        {
            // Converts the value to centesimal units first: sessadec is scaled by 200/180, so 90
            // becomes 100, and rad by 200/π. Any other mAngle leaves cent at 0. Normalisation then
            // follows the same order as in the other constructor.
            if (m == mAngle.cent) cent = value;
            else if (m == mAngle.sessadec) cent = value * 200 / 180; //convertiti in centesimali
            else if (m == mAngle.rad) cent = (value * 200) / Math.PI;                  //convertiti in centesimali
            if (b0400 == true && cent < 0) { cent += 400; return; }
            if (b0400 == true && cent > 400) { cent -= 400; return; }
            if (b0200 == true && cent < 0) { cent += 200; return; }
            if (b0200 == true && cent > 200) { cent -= 200; return; }
        }
        public double rad { get { return cent * 0.015707963267948967; } }          //In radianti
        /// <summary>
        /// Both conversions are recomputed from cent on each read; 0.9 is 180/200, so a cent of 100
        /// reads as 90.
        /// </summary>
        public double sessadec { get { return cent * 0.9; } }                   //In sessadecimali

        public double sin() { return Math.Sin(rad); }
        public double cos() { return Math.Cos(rad); }
        /// <summary>
        /// Overwrites this angle with a.cent + b.cent and applies no normalisation, so 300 + 150
        /// stays 450 even when b0400 is set.
        /// </summary>
        public void sum(tAngle a, tAngle b) { cent = a.cent + b.cent; }
    }
}
