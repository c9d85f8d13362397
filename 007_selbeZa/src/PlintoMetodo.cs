using System;
using System.Collections.Generic;
using System.Drawing.Design;
using v4DB;
using zenlelixException;
using zenlelixParameter;
using cTable;
using System.Linq;
using System.Net.Http;

namespace selbeZa
{
    /// <summary>
    /// Calcoli e verifiche plinti prefabbricati b.a. per fondazione scogliere   
    /// 
    /// L'elemento del plinto e' costituto da un dado e da un bicchiere
    /// Il dado e' rettangolare con dimensioni per 3 assi dadoB, dadoL, dadoH (altezza lungo z) 
    /// conficcato e cementato per una altezza di dadoR nel piano <br/>
    /// Il bicchiere e' un volume rettangolare svuotato internamente con dimensioni bicLx, bicLy, bicH, spessore delle pareti minimo bicSpessInf e massimo bicSpessSup <br/>
    /// 
    /// </summary>   
    public partial class Plinto
    {
        #region Dati Geometria Scogliere

        public class MensolaResXY
        {
            /// <summary>
            /// ascissa X dalla sezione di incastro nel bicchiere (m)
            /// </summary>
            /// <category>Dati</category> 
            public double x;

            /// <summary>
            /// carico ripartito per unita' di lunghezza agente sulla L-x (kN/m)
            /// </summary>
            /// <category>Dati</category> 
            public double p;

            /// <summary>
            /// sollecitazione di taglio agente per unita' di lunghezza alla distanza x (kN/m)
            /// </summary>
            /// <category>Dati</category> 
            public double T;

            /// <summary>
            /// Momento sollecitante (KN m)
            /// </summary>
            /// <category>Dati</category> 
            public double M;

            /// <summary>
            /// Armatura inferiore a flessione (mm2)
            /// </summary>
            /// <category>Dati</category> 
            public double Af;

            /// <summary>
            /// Armatura inferiore a taglio (mm2)
            /// </summary>
            /// <category>Dati</category> 
            public double Afsag;

            /// <summary>
            /// Tensione Max nel calcestruzzo (MPa)
            /// </summary>
            /// <category>Dati</category> 
            public double sigmac;

            /// <summary>
            /// Tensione nell'armatura tesa (MPa)
            /// </summary>
            /// <category>Dati</category> 
            public double sigmaf;

            /// <summary>
            /// Tensione max nell'armatura compressa (MPa)
            /// </summary>
            /// <category>Dati</category> 
            public double sigmafc;

            /// <summary>
            /// taglio (MPa)
            /// </summary>
            /// <category>Dati</category> 
            public double tau;

            /// <summary>
            /// trazione dell'armatura (MPa)
            /// </summary>
            /// <category>Dati</category> 
            public double sigmafst;

            /// <summary>
            /// Sollecitazione di scorrimento del calcestruzzo rispetto alla base del bicchiere (MPa)
            /// </summary>
            /// <category>Dati</category> 
            public double Ssag;

            /// <summary>
            /// Momento resistente (KN m)
            /// </summary>
            /// <category>Dati</category> 
            public double Mu;

            /// <summary>
            /// Coefficiente di sicurezza a flessione
            /// </summary>
            /// <category>Dati</category> 
            public double K;

            /// <summary>
            /// Taglio ultimo del calcestruzzo per mensole "tozze"
            /// </summary>
            /// <category>Dati</category> 
            public double Tu;
            public int Verifica;

            /// <summary>
            ///  Massima apertura delle fessure (mm)
            /// </summary>
            /// <category>Dati</category> 
            public double wk;

            /// <summary>
            /// Verifica di ammissibilita' delle fessure
            /// </summary>
            /// <category>Dati</category> 
            public int VerFess;

            /// <summary>
            /// Larghezza resistente a taglio (m)
            /// </summary>
            /// <category>Dati</category> 
            public double B;

            /// <summary>
            /// Altezza sezione resistente a flessione (m)
            /// </summary>
            /// <category>Dati</category> 
            public double H;

            /// <summary>
            /// Quantita infittimento copriferro (mm2)
            /// </summary>
            /// <category>Dati</category> 
            public double Afc;

            public MensolaResXY()
            {
            }

            public MensolaResXY(double _x, double _p, double _T, double _M)
            {
            }
        }
        public class MensolaRes
        {
            /// <summary>
            /// Ascissa iniziale mensola (A) (m)
            /// </summary>
            /// <category>Geometria</category> 
            public double xini;
            /// <summary>
            /// Ascissa finale mensola (X) (m)
            /// </summary>
            /// <category>Geometria</category> 
            public double xfin;
            /// <summary>
            /// Forza per unita di lunghezza iniziale mensola (F) (KN/m)
            /// </summary>
            /// <category>Geometria</category> 
            public double sigmaini;
            /// <summary>
            /// Forza per unita di lunghezza finale mensola (F) (KN/m)
            /// </summary>
            /// <category>Geometria</category> 
            public double sigmafin;
            /// <summary>
            ///  lunghezza determinazioni momenti positivi e negativi (m)
            /// </summary>
            /// <category>Geometria</category> 
            public double LunghM;
            /// <summary>
            /// Risultati mensole resistenti per sezione X
            /// </summary>
            /// <category>Dati</category> 
            public List<MensolaResXY> res = new List<MensolaResXY>();

            public MensolaRes()
            {
            }
        }

        /// <summary>
        /// Assegna i tondini del solo bicchiere con blocchi di staffe consecutive disposte lungo il piano
        /// </summary>
        /// <param name="dir">direzione 0 (x) 1 (y)</param>
        /// <param name="pos">posizione 1 (negativa) 2 (positiva)</param>
        /// <param name="ntot">numero totale di tondini esterni al bicchiere (4+2*(staffe-1))</param>
        private void AssegnaTondiniPiantaBicchiere(int dir, int pos, int ntot)
        {
            int x, y, i, j;
            double dist;
            double xx, yy, d, f, A;
            double[] yvett = new double[2];
            // The cover Copr is in cm, and f converts it to m. bicDiam is in mm, so bicDiam/2/1000
            // is the bar radius in m. Every bar centre is placed at cover plus radius from a face.
            f = Copr / 100.0;

            if (dir == 0)
            {
                //Direzione x
                d = bicLy;
                A = bicLx + 2 * bicSpessInf;

                yy = ypil + (bicLy + 2 * bicSpessInf) / 2;
                xx = xpil - (bicLx + 2 * bicSpessInf) / 2;
                // At least the four corner bars are always placed. Below 4, ntot is raised to 4.
                if (ntot < 4)
                    ntot = 4;
                // The bars beyond the four corners are spread over bicLx + 2f, using ntot - 3
                // spaces. Example: bicLx = 1.0, f = 0.03 and ntot = 8 give 1.06/5 = 0.212 m.
                if (ntot > 4)
                    dist = (bicLx + 2 * f) / (ntot - (4 - 2 + 1));
                else
                    dist = 0;
                // pos 1 puts the two bar rows in the +y wall of the socket, which holds both the
                // outer and inner layer. Any other pos puts them in the -y wall.
                if (pos == 1)
                {
                    yvett[0] = yy - f - bicDiam / 2 / 1000;
                    yvett[1] = yy - this.bicSpessInf + f + bicDiam / 2 / 1000;
                }
                else
                {
                    yvett[0] = ypil - (bicLy + 2 * bicSpessInf) / 2 + f + bicDiam / 2 / 1000;
                    yvett[1] = ypil - (bicLy + 2 * bicSpessInf) / 2 + this.bicSpessInf - f - bicDiam / 2 / 1000;
                }

                // Each y position is repeated for the two layers, so 2*ntot bars are added in
                // total.
                for (x = 1; x <= 2; x++)
                {
                    for (y = 1; y <= ntot; y++)
                    {
                        i = 1;
                        j = 1;
                        ferrobic = new FerroBicchiere(i, 4, dir, bicDiam, j);
                        // The first four positions are the outer and inner faces of the -x and +x
                        // walls. The extra bars start from the inner face of the -x wall and step
                        // by dist.
                        if (y <= 4)
                        {
                            switch (y)
                            {
                                case 1:
                                    ferrobic.x[0] = xx + f + bicDiam / 2 / 1000;
                                    ferrobic.z[0] = yvett[x - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                                case 2:
                                    ferrobic.x[0] = xx + this.bicSpessInf - f - bicDiam / 2 / 1000;
                                    ferrobic.z[0] = yvett[x - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                                case 3:
                                    ferrobic.x[0] = xx + this.bicSpessInf + bicLx + f + bicDiam / 2 / 1000;
                                    ferrobic.z[0] = yvett[x - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                                case 4:
                                    ferrobic.x[0] = xx + 2 * this.bicSpessInf + bicLx - f - bicDiam / 2 / 1000;
                                    ferrobic.z[0] = yvett[x - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                            }
                        }
                        else
                        {
                            ferrobic.x[0] = xx + this.bicSpessInf - f - bicDiam / 2 / 1000 + dist * (y - 4);
                            ferrobic.z[0] = yvett[x - 1];
                            FerriBicchiere.Add(ferrobic);
                        }
                    }
                }
            }
            else
            {
                //Direzione y
                d = bicLx;
                A = bicLy;
                yy = xpil + (bicLx + 2 * this.bicSpessInf) / 2;
                xx = ypil + bicLy / 2;
                // In the y direction the bars are spread evenly over bicLy, with ntot + 1 spaces,
                // and are stepped down from ypil + bicLy/2. Unlike the x branch, ntot is not
                // forced to at least 4 here, and ntot = -1 divides by zero.
                dist = A / (ntot + (2 - 1));
                if (pos == 1)
                {
                    yvett[0] = yy - f - (bicDiam / 2) / 1000;
                    yvett[1] = yy - this.bicSpessInf + f + (bicDiam / 2) / 1000;
                }
                else
                {
                    yvett[0] = xpil - d / 2 - f - (bicDiam / 2) / 1000;
                    yvett[1] = xpil - d / 2 - this.bicSpessInf + f + (bicDiam / 2) / 1000;
                }
                for (x = 1; x <= 2; x++)
                {
                    for (y = 1; y <= ntot; y++)
                    {
                        i = 1;
                        j = 1;
                        ferrobic = new FerroBicchiere(i, 4, dir, bicDiam, j);
                        ferrobic.x[0] = yvett[x - 1];
                        ferrobic.z[0] = xx - dist * y;
                        FerriBicchiere.Add(ferrobic);
                    }
                }
            }
        }

        /// <summary>
        /// Assegna i ferri diagonali di collegamento con dado
        /// </summary>
        /// <param name="dir">direzione 0 (x) 1 (y)</param>
        private void AssegnaFerriSezioneBicchiere(int dir)
        {
            int i, j;
            double diam = 0.0;
            double x, z0, dz, c, slope;
            double[] vx = new double[6];
            double[] vz = new double[6];

            c = Copr / 100.0;
            if (dir == 0)
                x = xpil - bicLx / 2 - this.bicSpessSup;
            else
                x = ypil - bicLy / 2 - this.bicSpessSup;
            z0 = dadoH + bicH;
            // The wall taper per unit height is the wall-thickness change over bicH, so bicH must
            // be non-zero. dz is the horizontal offset reached over the full depth dadoH + dadoR +
            // bicH.
            slope = (this.bicSpessInf - this.bicSpessSup) / bicH;
            dz = (dadoH + dadoR + bicH) * slope;
            i = 6;
            j = bicFerriFlesY;
            // Six vertices trace the diagonal bar: a bottom hook of bicSpessInf/5, a rise along
            // the tapered outer face to the socket top, across the top wall, and down to the
            // bottom with a return hook. The second bar mirrors this on the + side.
            vx[0] = x + c - dz + this.bicSpessInf / 5;
            vz[0] = c;
            vx[1] = x + c - dz;
            vz[1] = c;
            vx[2] = x + c;
            vz[2] = z0 - c;

            //Spostato il ferro sul limite esterno del dado
            vx[3] = x + this.bicSpessSup - c;
            vz[3] = vz[2];
            vx[4] = vx[3];
            vz[4] = c;
            vx[5] = vx[3] - this.bicSpessInf / 5;
            vz[5] = c;
            // The diameter is passed as 0.0, and the count is taken from bicFerriFlesY. tipo 2 is
            // the - side bar and tipo 3 the + side bar.
            ferrobic = new FerroBicchiere(j, 2, dir, diam, i);
            for (int k = 1; k <= i; k++)
            {
                ferrobic.x[k - 1] = vx[k - 1];
                ferrobic.z[k - 1] = vz[k - 1];
            }
            FerriBicchiere.Add(ferrobic);

            if (dir == 0)
                x = xpil + bicLx / 2 + this.bicSpessSup;
            else
                x = ypil + bicLy / 2 + this.bicSpessSup;
            z0 = dadoH + bicH;
            slope = (this.bicSpessInf - this.bicSpessSup) / bicH;
            dz = (dadoH + dadoR + bicH) * slope;
            i = 6;
            j = bicFerriFlesY;
            vx[0] = x - c + dz - this.bicSpessInf / 5;
            vz[0] = c;
            vx[1] = x - c + dz;
            vz[1] = c;
            vx[2] = x - c;
            vz[2] = z0 - c;
            //Spostato il ferro sul limite esterno del dado
            vx[3] = x - this.bicSpessSup + c;
            vz[3] = vz[2];
            vx[4] = vx[3];
            vz[4] = c;
            vx[5] = vx[3] + this.bicSpessInf / 5;
            vz[5] = c;
            ferrobic = new FerroBicchiere(j, 3, dir, diam, i);
            for (int k = 1; k <= i; k++)
            {
                ferrobic.x[k - 1] = vx[k - 1];
                ferrobic.z[k - 1] = vz[k - 1];
            }
            FerriBicchiere.Add(ferrobic);
        }

        /// <summary>
        /// Assegna i tondini del bicchiere con blocchi di staffe consecutive lungo la sezione verticale
        /// </summary>
        /// <param name="dir">direzione 0 (x) 1 (y)</param>
        private void AssegnaTondiniSezioneBicchiere(int dir)
        {
            int i, j, k, z;
            double dd, c, px, dz, slope, z0;
            double[] vxo = null;
            // Both arrays are sized to the larger of the two stirrup counts, since both loops
            // reuse them. Negative counts are clamped to an empty array.
            double[] vzo = new double[Math.Max(Math.Max(bicStaffeSup, bicStaffeInf), 0)];
            double[] yvett = new double[Math.Max(Math.Max(bicStaffeSup, bicStaffeInf), 0)];

            // Calcolo Staffe verticali
            c = Copr / 100.0;

            slope = (this.bicSpessInf - this.bicSpessSup) / bicH;
            z0 = dadoH + dadoR + bicH;
            if (dir == 0)
                dd = xpil - (bicLx / 2) - this.bicSpessSup;
            else
                dd = ypil - (bicLy / 2) - this.bicSpessSup;

            if (bicStaffeSup > 1)
            {
                // When bicxo is less than bicH, the upper stirrups cover only two thirds of the
                // depth to bicxo. Otherwise they cover the full depth. A single stirrup has zero
                // spacing, which avoids dividing by zero.
                if (bicxo < bicH)
                    dz = (2 / 3.0) * (bicxo - c - (bicDiamS / 2) / 1000) / (bicStaffeSup - 1);
                else
                    dz = (bicxo - c - (bicDiamS / 2) / 1000) / (bicStaffeSup - 1);
            }
            else
                dz = 0;

            // z = 1 is the tapered outer face, offset by px = depth times slope. z = 2 is the
            // inner face at the top wall thickness.
            for (z = 1; z <= 2; z++)
            {
                for (i = 1; i <= bicStaffeSup; i++)
                {
                    j = 1;
                    k = 1;
                    ferrobic = new FerroBicchiere(j, 5, dir, bicDiamS, k);
                    vzo[i - 1] = z0 - c - (bicDiamS / 2) / 1000 - dz * (i - 1);
                    if (z == 2)
                        yvett[i - 1] = dd + this.bicSpessSup - c - (bicDiamS / 2) / 1000;
                    else
                    {
                        px = (z0 - c - vzo[i - 1]) * slope;
                        yvett[i - 1] = dd - px + c + (bicDiamS / 2) / 1000;
                    }
                    ferrobic.x[0] = yvett[i - 1];
                    ferrobic.z[0] = vzo[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }

            // Calcolo Staffe rinforzo fondo
            if (bicStaffeInf > 1)
                dz = (((2 / 3.0) * (bicH - bicxo)) - c) / (bicStaffeInf - 1);
            else
                dz = 0;
            for (z = 1; z <= 2; z++)
            {
                for (i = 1; i <= bicStaffeInf; i++)
                {
                    j = 1;
                    k = 1;
                    ferrobic = new FerroBicchiere(j, 5, dir, bicDiamS, k);
                    vzo[i - 1] = z0 - bicxo - (1 / 3.0) * (bicH - bicxo) - dz * (i - 1);
                    if (z == 2)
                        yvett[i - 1] = dd + this.bicSpessSup - c - (bicDiamS / 2) / 1000;
                    else
                    {
                        px = (z0 - c - vzo[i - 1]) * slope;
                        yvett[i - 1] = dd - px + c + (bicDiamS / 2) / 1000;
                    }
                    ferrobic.x[0] = yvett[i - 1];
                    ferrobic.z[0] = vzo[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }

            slope = (this.bicSpessInf - this.bicSpessSup) / bicH;
            z0 = dadoH + dadoR + bicH;
            if (dir == 0)
                dd = xpil + (bicLx / 2) + this.bicSpessSup;
            else
                dd = ypil + (bicLy / 2) + this.bicSpessSup;

            // Calcolo Staffe verticali
            if (bicStaffeSup > 1)
            {
                if (bicxo < bicH)
                    dz = ((2 / 3.0) * (bicxo) - c - (bicDiamS / 2) / 1000) / (bicStaffeSup - 1);
                else
                    dz = (bicxo - c - (bicDiamS / 2) / 1000) / (bicStaffeSup - 1);
            }
            else
                dz = 0;

            for (z = 1; z <= 2; z++)
            {
                for (i = 1; i <= bicStaffeSup; i++)
                {
                    j = 1;
                    k = 1;
                    ferrobic = new FerroBicchiere(j, 5, dir, bicDiamS, k);
                    vzo[i - 1] = z0 - c - (bicDiamS / 2) / 1000 - dz * (i - 1);
                    if (z == 2)
                        yvett[i - 1] = dd - this.bicSpessSup + c + (bicDiamS / 2) / 1000;
                    else
                    {
                        px = (z0 - c - vzo[i - 1]) * slope;
                        yvett[i - 1] = dd + px - c - (bicDiamS / 2) / 1000;
                    }
                    ferrobic.x[0] = yvett[i - 1];
                    ferrobic.z[0] = vzo[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }

            // Calcolo Staffe rinforzo fondo
            if (bicStaffeInf > 1)
                dz = (((2 / 3.0) * (bicH - bicxo)) - c) / (bicStaffeInf - 1);
            else
                dz = 0;

            for (z = 1; z <= 2; z++)
            {
                for (i = 1; i <= bicStaffeInf; i++)
                {
                    j = 1;
                    k = 1;
                    ferrobic = new FerroBicchiere(j, 5, dir, bicDiamS, k);
                    vzo[i - 1] = z0 - bicxo - (1 / 3.0) * (bicH - bicxo) - dz * (i - 1);
                    if (z == 2)
                        yvett[i - 1] = dd - this.bicSpessSup + c + (bicDiamS / 2) / 1000;
                    else
                    {
                        px = (z0 - c - vzo[i - 1]) * slope;
                        yvett[i - 1] = dd + px - c - (bicDiamS / 2) / 1000;
                    }
                    ferrobic.x[0] = yvett[i - 1];
                    ferrobic.z[0] = vzo[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }
        }

        /// <summary>
        /// Numero di ferri nel bicchiere per direzione
        /// </summary>
        /// <returns>Numero di ferri per direzione</returns>
        private int GetBicchereNumFerri()
        {
            int ft;

            ft = 0;

            // This always returns 0.
            return ft;
        }

        /// <summary>
        /// Calcola e assegna le aree a flessione sulla base dei ferri assegati in pianta
        /// </summary>
        private void AssegnaAfFlessione()
        {
            addLog(" AssegnaAfFlessione()");
            int i;
            double afx, afy;

            // Bar area per direction is nfx or nfy times pi*d^2/4, with d = Diam/10 in cm, giving
            // cm2. Example: 5 bars of 16 mm give 5 * 2.01 = 10.05 cm2.
            afx = nfx * Math.Pow((Diam / 10), 2) * Math.PI / 4;
            afy = nfy * Math.Pow((Diam / 10), 2) * Math.PI / 4;
            //Mensola lungo le x per direzione negativa x
            mensRes = MensoleRes[0];
            for (i = 1; i <= mensRes.res.Count; i++)
            {
                mensResXY = mensRes.res[i - 1];
                mensResXY.Af = afx;
            }
            //Mensola lungo le x per direzione positiva x
            mensRes = MensoleRes[1];
            for (i = 1; i <= mensRes.res.Count; i++)
            {
                mensResXY = mensRes.res[i - 1];
                mensResXY.Af = afx;
            }
            //Mensola lungo le y per direzione negativa y
            mensRes = MensoleRes[2];
            for (i = 1; i <= mensRes.res.Count; i++)
            {
                mensResXY = mensRes.res[i - 1];
                mensResXY.Af = afy;
            }
            //Mensola lungo le y per direzione positiva y
            mensRes = MensoleRes[3];
            for (i = 1; i <= mensRes.res.Count; i++)
            {
                mensResXY = mensRes.res[i - 1];
                mensResXY.Af = afy;
            }
        }

        /// <summary>
        /// Assegna Limitazione apertura delle fessure in base a condizione ambientale, tipo di ambiente e tipo di armatura
        /// </summary>
        /// <returns>Limitazione apertura delle fessure</returns>
        private double WlimFessurazione()
        {
            // The flag starts at 1 and is reset to 0 only when a known service condition meets an
            // unlisted environment/steel pair. With such a pair wlim is not changed, so the method
            // returns the previous wlim.
            FlagFessurazione = 1;
            // condizioneSL 3, 2 and 1 each have their own table. A value outside 1..3 leaves both
            // the flag (1) and wlim unchanged.
            if (condizioneSL == 3)
            {
                if (AmbFess == 0 && ArmFess == 0)
                {
                    wlim = 0.1;
                }
                else if (AmbFess == 0 && ArmFess == 1)
                {
                    wlim = 0.2;
                }
                else if (AmbFess == 1 && ArmFess == 0)
                {
                    // A limit of 0.0 mm means no crack opening is allowed for this combination.
                    wlim = 0.0;
                }
                else if (AmbFess == 1 && ArmFess == 1)
                {
                    wlim = 0.1;
                }
                else
                {
                    FlagFessurazione = 0;
                }
            }
            else if (condizioneSL == 2)
            {
                if (AmbFess == 0 && ArmFess == 0)
                {
                    wlim = 0.2;
                }
                else if (AmbFess == 0 && ArmFess == 1)
                {
                    wlim = 0.4;
                }
                else if (AmbFess == 1 && ArmFess == 0)
                {
                    wlim = 0.1;
                }
                else if (AmbFess == 1 && ArmFess == 1)
                {
                    wlim = 0.2;
                }
                else if (AmbFess == 2 && ArmFess == 0)
                {
                    wlim = 0.0;
                }
                else if (AmbFess == 2 && ArmFess == 1)
                {
                    wlim = 0.1;
                }
                else
                {
                    FlagFessurazione = 0;
                }
            }
            else if (condizioneSL == 1)
            {
                // With condizioneSL = 1, only AmbFess = 2 has limits. AmbFess 0 or 1 sets the flag
                // to 0.
                if (AmbFess == 2 && ArmFess == 0)
                {
                    wlim = 0.1;
                }
                else if (AmbFess == 2 && ArmFess == 1)
                {
                    wlim = 0.2;
                }
                else
                {
                    FlagFessurazione = 0;
                }
            }
            return wlim;
        }

        /// <summary>
        /// Valutazione apertura delle fessure
        /// </summary>
        /// <param name="Base">Larghezza Sezione resistente</param>
        /// <param name="Alt">Altezza Sezione resistente</param>
        /// <param name="Afinf">Armatura inferiore tesa</param>
        /// <param name="Afsup">Armatura superiore</param>
        /// <param name="xc">Asse neutro</param>
        /// <param name="Ici">Momento d'inerzia sezione parzializzata rispetto a xc</param>
        /// <param name="sigmaf">Tensione nell'armatura tesa</param>
        /// <returns>Apertura delle fessure</returns>
        private double AperturaFessure(double Base, double Alt, double Afinf, double Afsup, double xc, double Ici, double sigmaf)
        {
            double fctm, fctk;
            double c, k1, k2, k3, fi, ro, mu, Alim, Ap;
            double beta1, beta2 = 0.0;
            double Es;
            double a2, a1, a0, xn, Ii, Wf, Mfess, sigmafr;
            double epsm, wk;
            // A missing "c_n" key gives Bc = 0, which removes the steel terms from the
            // neutral-axis equation and from sigmafr.
            double Bc = matCls.get("c_n", 0.0); //Recupero Coefficiente d’omogenizzazione acciaio- calcestruzzo
            fctm = matCls.get("fctm", 0.0);
            // The characteristic tensile strength is taken as 0.84 of the mean value read from
            // matCls. A missing key returns 0, so Mfess and sigmafr are 0 and epsm uses the bare
            // steel strain.
            fctk = 0.84 * fctm; // Resistenza a trazione del calcestruzzo

            c = this.Copr; // Distanza tra le fibre piu' tese e il baricentro delle armature
            k2 = 0.5; // Quota di calcestruzzo teso reagente
            fi = this.Diam / 10;
            k1 = 0.4;
            k3 = 0.125;
            mu = Afinf;
            // The effective tension area uses the field B, not the Base parameter. Cover is in cm
            // and fi = Diam/10, so Diam is taken in mm. With c = 3 and fi = 1.6, the depth is 3 +
            // 12 = 15 cm, multiplied by B.
            Alim = B * (c + 7.5 * fi); // Area efficace di calcestruzzo
            // A zero effective area makes ro non-finite, and a zero Afinf makes ro zero. Either
            // way the fi/ro term in Ap becomes infinite.
            ro = mu / Alim;
            // Mean crack spacing, in cm, from cover, bar spacing and bar diameter. Example: c = 3,
            // intf = 150 mm, fi = 1.6, ro = 0.02 gives 2*(3+15) + 0.4*0.125*1.6/0.02 = 36 + 4 = 40
            // cm.
            Ap = 2 * (c + intf / 10) + k1 * k3 * fi / ro; // Distanza media tra le fessure
            beta1 = 1.0;
            // beta2 is 0.5 for condizioneSL up to 1 and 1.0 for condizioneSL = 2. For any other
            // value it keeps its initial 0, so the tension-stiffening reduction in epsm drops out.
            if (condizioneSL <= 1) beta2 = 0.5;
            else if (condizioneSL == 2) beta2 = 1.0;
            //Modulo di Young
            Es = 2.06E6;

            // Asse neutro e inerzia della sezione con calcestruzzo teso ridotto di k2
            a2 = Base - k2 * Base;
            a1 = 2 * (Bc * Afinf + Bc * Afsup + k2 * Base * Alt);
            a0 = -2 * Bc * Afinf * c - 2 * Bc * Afsup * (Alt - c) - k2 * Base * Alt * Alt;
            // Positive root of a2*xn^2 + a1*xn + a0 = 0, with a2 = Base*(1-k2) > 0 whenever Base >
            // 0. A zero Base makes a2 zero, so the division gives a non-finite xn that flows into
            // Ii, Wf and wk.
            xn = (-a1 + Math.Pow(Math.Pow(a1, 2) - 4 * a2 * a0, 0.5)) / (2 * a2);
            Ii = Base * Math.Pow(xn, 3) / 3 + k2 * Base * Math.Pow(Alt - xn, 3) / 3 + Bc * Afsup * Math.Pow(Alt - c - xn, 2) + Bc * Afinf * Math.Pow(xn - c, 2);
            Wf = Ii / (Alt - xn);
            Mfess = Wf * fctk; // Momento di prima fessurazione
            // This guard avoids a division by zero when Ici is zero. It also returns 0 when the
            // lever arm (Alt - c - xc) is zero, since the product is then zero too.
            if (Ici * (Alt - c - xc) != 0.0)
                sigmafr = Bc * Mfess / Ici * (Alt - c - xc);
            else
                sigmafr = 0.0;

            // Deformazione media dell'armatura
            if (sigmaf > 1e-5)
                epsm = sigmaf / Es * (1 - beta1 * beta2 * Math.Pow(sigmafr / sigmaf, 2));
            else
                epsm = 0.0;
            // Crack width wk = 1.7 * Ap * epsm, scaled by 10. Ap is in cm and epsm is
            // dimensionless, so the factor 10 returns mm. Example: Ap = 15 cm and epsm = 0.001
            // give 1.7*15*0.001*10 = 0.255 mm.
            wk = 1.7 * Ap * epsm * 10;
            return wk;
        }
        #endregion
        /// <summary>
        /// Ritorna le verifiche previste da normativa
        /// </summary>
        public static string[] _ListofVerifica = new string[] {"scorrimento","ribaltamento","punzonamento","SLU","SLE"}; 
        public enum TipoVerifica
        {
            /// <summary>
            /// SLU di Scorrimento a base plinto
            /// </summary>
            scorrimento,
            /// <summary>
            /// SLU di Ribaltamento plinto
            /// </summary>
            ribaltamento,
            /// <summary>
            /// SLU di Punzonamento a bocca bicchiere
            /// </summary>
            punzonamento,
            /// <summary>
            /// SLU verifiche coefficiente di sicurezza
            /// </summary>
            SLU,
            /// <summary>
            /// SLE apertura delle fessure
            /// </summary>
            SLE
        }

        enum Err
        {
            None,
            Internal
        }

        enum tar : int
        {
            rad,
            per,
            diff,
            staf,
            fil
        }

        enum tf : int
        {
            staf,
            sag,
            filsup,
            filinf,
            tond,
            flespianta,
            sagpianta,
            spezzinf
        }

        enum tfbic : int
        {
            stafinf,
            stafsup,
            filsin,
            fildes,
            tondpia,
            tondsez,
            diststafinf,
            diststafsup
        }

        enum tir : int
        {
            xs,
            xd,
            ys,
            yd
        }

        enum direz : int
        {
            XX,
            YY
        }

        enum tsp : int
        {
            tsp_1,
            tsp_2,
            tsp_4,
            tsp_5,
            tsp_6,
            tsp_8,
            tsp_9
        }
        /// <summary>
        /// Definizione strato terreno
        /// </summary>
        public class StratoTerreno
        {
            /// <summary>
            /// y rispetto riferimento piede palo (m)
            /// </summary>
            /// <category>Dati</category> 
            public double y;

            /// <summary>
            /// spessore (m)
            /// </summary>
            /// <category>Dati</category> 
            public double s;

            /// <summary>
            /// Peso di volume (kN/m3)
            /// </summary>
            /// <category>Dati</category> 
            public double gamma;

            /// <summary>
            /// Angolo attrito (°)
            /// </summary>
            /// <category>Dati</category> 
            public double fi;

            /// <summary>
            /// Angolo attrito terreno-opera (°)
            /// </summary>
            /// <category>Dati</category> 
            public double delta;

            /// <summary>
            /// Coesione (kN/m2)
            /// </summary>
            /// <category>Dati</category> 
            public double c;

            /// <summary>
            /// Adesione (kN/m2)
            /// </summary>
            /// <category>Dati</category> 
            public double ca;

            /// <summary>
            /// Costante sottofondo kw (kN/m3)
            /// </summary>
            /// <category>Dati</category> 
            public double kw;

            /// <summary>
            /// Coefficiente di spinta attiva (k=kp<=5) opp spinta a riposo k0
            /// </summary>
            /// <category>Dati</category> 
            public double k;

            public StratoTerreno()
            {
            }
            public StratoTerreno(double s, double gamma, double fi, double delta, double c, double ca, double kw, double k)
            {
                this.s = s;
                this.gamma = gamma;
                this.fi = fi;
                this.delta = delta;
                this.c = c;
                this.ca = ca;
                this.kw = kw;
                this.k = k;
            }
        }

        /// <summary>
        /// Definizione palo
        /// </summary>
        public class Palo
        {
            /// <summary>
            /// ascissa x
            /// </summary>
            public double x;

            /// <summary>
            /// ascissa y
            /// </summary>
            public double y;

            /// <summary>
            /// Resistenza a compressione (KN)
            /// </summary>
            public double N;

            /// <summary>
            /// Resistenza a trazione x (KN)
            /// </summary>
            public double Tx;

            /// <summary>
            /// Resistenza a trazione y (KN)
            /// </summary>
            public double Ty;

            /// <summary>
            /// Resistenza a taglio  (KN)
            /// </summary>
            public double T;

            /// <summary>
            /// Taglio limite (sabbia) (KN)
            /// </summary>
            public double Tir;
            public double TirX;
            public double TirY;


            public Palo()
            {
            }
            public Palo(double _x, double _y)
            {
            }
        }

        /// <summary>
        /// Definiziona una barra di ferro per il plinto
        /// </summary>
        public class FerroBase
        {
            /// <summary>
            /// numero di staffe in dir (x o y)
            /// </summary>
            public int nferri;
            public int tipo;
            public int dir;
            public double D;
            public int nv;
            public double[] x;
            public double[] z;
            public int nv1;
            public int nv2;

            public FerroBase() { }

            public FerroBase(int nferri, int tipo, int dir, double D, int nv) {
            }

        }

        /// <summary>
        /// Definiziona una barra di ferro per il bicchiere
        /// </summary>
        public class FerroBicchiere
        {
            /// <summary>
            /// numero di staffe in dir (x o y)
            /// </summary>
            public int nferri;

            /// <summary>
            /// Definisce se una staffa posteriore o anteriore, rispetto direzione positiva della mensola su cui e' calcolata, oppure staffe dirette orizzontali o verticali nel piano dell'alzata e orientate lungo x, oppure staffe diagonali
            /// </summary>
            public int tipo;

            /// <summary>
            /// Direzione (0 x, 1 y)
            /// </summary>
            public int dir;

            /// <summary>
            /// Diametro del ferro in mm
            /// </summary>
            public double D;

            /// <summary>
            /// Numero di vertici che ogni ferro possiede
            /// </summary>
            public int nv;

            /// <summary>
            /// Coordinate (x, z) dei vertici di ogni ferro (m)
            /// </summary>
            public double[] x;
            public double[] z;

            public FerroBicchiere() {
            }

            public FerroBicchiere(int nferri, int tipo, int dir, double D, int nv)
            {
                this.nferri = nferri;
                this.tipo = tipo;
                this.dir = dir;
                this.D = D;
                this.nv = nv;
                this.x = new double[Math.Max(nv, 0)];
                // The vertex arrays are sized from nv, with negative nv clamped to 0. Callers fill
                // x[k] and z[k] for k < nv.
                this.z = new double[Math.Max(nv, 0)];
            }
        }

        /// <summary>
        /// Classe definizione della combinazione di calcolo
        /// </summary>
        public class Combinazione
        {
            /// <summary>
            /// Nome della combinazione
            /// </summary>
            public string Nome;

            /// <summary>
            /// Tipo di verifica
            /// </summary>
            public TipoVerifica verifica;
            public Muro.TipoAnalisi analisi;

            /// <summary>
            /// Condizioni della combinazione
            /// </summary>
            public zenlelixParameter.ParametersList condizioni;

            /// <summary>
            /// Condizioni di calcolo sismico
            /// </summary>
            public zenlelixParameter.ParametersList opzioniSismiche;

            public double c, fi, delta, cFond, FadFond, fiFond, deltaFond;

            public double[] xc = new double[36];
            public double[] yc = new double[36];
            public double[] eta = new double[36];

            /// <summary>
            /// Carichi accidentali
            /// </summary>
            public double Fo, Fv, FMo;

            /// <summary>
            /// Gamma muro
            /// </summary>
            public double Gm;

            /// <summary>
            /// Ascissa x baricentro muro
            /// </summary>
            public double Xb;

            /// <summary>
            /// Ascissa y baricentro muro
            /// </summary>
            public double Yb;

            public double Ppt;

            public double Txb, Tyb;

            public double Ppq;

            public double ka, Spa, Spaoriz;

            /// <summary>
            /// Spinta velo (kaxSpa/Gm)
            /// </summary>
            public double Spve;

            /// <summary>
            /// Baricentro muro rispetto base lato terrapieno
            /// </summary>
            public double Lstat;

            /// <summary>
            /// Spinta dell'acqua all'interno del muro (kaxSpw o kpxSpw)
            /// </summary>
            public double Spiw;

            /// <summary>
            /// Ordinata della spinta Spiw a monte
            /// </summary>
            public double Orw;

            /// <summary>
            /// Braccio della spinta dell'acqua lato mare
            /// </summary>
            public double Lanw;

            /// <summary>
            /// Otimizzazione sismica coefficiente di spinta
            /// </summary>
            public double ksisma;
            public double Delta;
            public double Lan1;
            public double SpintaSismica, Lsism;
            public double InerziaVM, InerziaVTer;
            public double InerziaHM, InerziaHTer;

            /// <summary>
            /// Spinta passiva
            /// </summary>
            public double Spip;

            /// <summary>
            /// Componenti orizzontale e verticale spinta passiva         
            /// </summary>
            public double Piph, Pipv;

            /// <summary>
            /// Braccio spinta passiva
            /// </summary>
            public double Lap;

            /// <summary>
            /// Carichi distribuiti sul muro per unita' di lunghezza
            /// </summary>
            public double Snv;
            public double Taglio;
            public double Theta;
            public double Ecc;

            public double[] PaloN;
            public double[] PaloT;

            public double QQ1, QQ2, krr, ktt, kqq, AltezzaC;
            public int indexCMin;
            public double SumNum, SumDen;
            public double Kstab;
            public double Param_Kpr_min, Param_Ktgl_min;
            public double FondM_Kpr_min, FondM_Ktgl_min, FondV_Kpr_min, FondV_Ktgl_min;
            public double CoeffKsisma;

            /// <summary>
            /// Carichi agenti verticali, orizzontali e momento
            /// </summary>
            public List<Muro.Carico> Carichi;

            /// <summary>
            /// Dati di spinta dovuta al terreno
            /// </summary>
            public Muro.Spinta SpintaT = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta dovuta all'acqua
            /// </summary>
            public Muro.Spinta SpintaW = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta sismica
            /// </summary>
            public Muro.Spinta SpintaS = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta dovuta al sovraccarico accidentale
            /// </summary>
            public Muro.Spinta SpintaQ = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta dovuta al sottofondo e coesione
            /// </summary>
            public Muro.Spinta SpintaC = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta dovuta al sottofondo e peso terra
            /// </summary>
            public Muro.Spinta SpintaG = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta attiva
            /// </summary>
            public Muro.Spinta SpintaA = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta passiva
            /// </summary>
            public Muro.Spinta SpintaP = new Muro.Spinta();

            /// <summary>
            /// Dati di spinta passiva sottofondo
            /// </summary>
            public Muro.Spinta SpintaN = new Muro.Spinta();

            /// <summary>
            /// Carichi distribuiti sulla scarpa e sul tallone
            /// </summary>
            public List<Muro.Striscia> Strisce;
            public Muro.Carico carico;
            public Muro.Striscia striscia;


            public double Rd = 0, Ed = 0;

            public Combinazione()
            {
                Carichi = new List<Muro.Carico>();
                Strisce = new List<Muro.Striscia>();
            }
            /// <summary>
            /// The copy constructor copies only the four safety coefficients. Every other field
            /// keeps its default, and the load lists stay null.
            /// </summary>
            public Combinazione(Combinazione c)
            {
                kqq = c.kqq;
                krr = c.krr;
                ktt = c.ktt;
                Kstab = c.Kstab;
                return;
            }

            public void Reset()
            {
                kqq = 0;
                krr = 0;
                ktt = 0;
                Kstab = 0;
            }
            public bool IsVerificaStrutturale()
            {
                // Both SLU and SLE are structural checks. Only SLE is a crack or stress check.
                if (verifica == TipoVerifica.SLU || verifica == TipoVerifica.SLE)
                    return true;
                return false;
            }
            public bool IsVerificaFessurazione()
            {
                if (verifica == TipoVerifica.SLE)
                    return true;
                return false;
            }

            public bool IsVerificaTensionale()
            {
                if (verifica == TipoVerifica.SLE)
                    return true;
                return false;
            }

            /// <summary>
            /// This keeps the minimum of each coefficient across combinations. A stored 0 counts as
            /// "not set" and is always replaced, so a real zero coefficient can be overwritten by a
            /// later larger one.
            /// </summary>
            public void CheckInviluppo(Combinazione c)
            {
                // Minimo coefficiente di ribaltamento
                if (kqq == 0 || c.kqq < kqq) kqq = c.kqq;
                // Minimo coefficiente di scorrimento
                if (krr == 0 || c.krr < krr) krr = c.krr;
                // Minimo coefficiente di sicurezza intorno rotazione terrapieno
                if (ktt == 0 || c.ktt < ktt) ktt = c.ktt;
            }

            public void CheckInviluppoRisultati(Combinazione c, List<MensolaRes> cres, List<MensolaRes> res)
            {
            }
        }

    }
}
