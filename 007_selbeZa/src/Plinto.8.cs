/*
 * Declares, inside the partial Plinto class, the selector enums, a result holder MensolaRes and
 * the Combinazione class that carries the input values and results of one combination.
 * Combinazione shares four coefficients, kqq, krr, ktt and Kstab, across its copy constructor,
 * Reset and CheckInviluppo, so an envelope can be built by copying or resetting one instance and
 * then feeding other combinations into CheckInviluppo. The verifica field alone decides what the
 * three Is predicates return.
 */
using static selbeZa.csiParameter;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using static selbeZa.Plinto;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Vml;
using static selbeZa.Muro;

namespace selbeZa
{
    public partial class Plinto
    {
        private enum Err
        {
            None,
            Internal,
        }
        /// <summary>
        /// Public because Combinazione.verifica is typed with it; SLU and SLE are the values the
        /// structural predicates test for.
        /// </summary>
        public enum TipoVerifica
        {
            scorrimento,
            ribaltamento,
            punzonamento,
            SLU,
            SLE,
        }
        private enum direz
        {
            XX,
            YY,
        }
        private enum tar
        {
            rad,
            per,
            diff,
            staf,
            fil
        }
        private enum tf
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
        private enum tfbic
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
        private enum tir
        {
            xs,
            xd,
            ys,
            yd
        }
        private enum tsp
        {
            tsp_1,
            tsp_2,
            tsp_4,
            tsp_5,
            tsp_6,
            tsp_8,
            tsp_9,
        }
        /// <summary>
        /// The res list is created by its initializer, so callers can add entries to a new instance
        /// without a null check.
        /// </summary>
        public class MensolaRes
        {
            public double xini;
            public double xfin;
            public double sigmaini;
            public double sigmafin;
            public double LunghM;
            public List<MensolaResXY> res = new List<MensolaResXY>();
            public MensolaRes()
            {
            }
        }
        #region Classes Combinazioni
        public class Combinazione
        {
            public string Nome;
            public TipoVerifica verifica;
            public TipoAnalisi analisi;
            public ParametersList condizioni;
            public ParametersList opzioniSismiche;
            public double c;
            public double fi;
            public double delta;
            public double cFond;
            public double FadFond;
            public double fiFond;
            public double deltaFond;
            public double Fo;
            public double Fv;
            public double FMo;
            public double Gm;
            public double Xb;
            public double Yb;
            public double Ppt;
            public double Txb;
            public double Tyb;
            public double Ppq;
            public double ka = 0;
            public double Spa;
            public double Spaoriz;
            public double Spve;
            public double Lstat;
            public double Spiw;
            public double Orw;
            public double Lanw;
            public double ksisma;
            public double Delta;
            public double Lan1;
            public double SpintaSismica;
            public double Lsism = 0;
            public double InerziaVM = 0;
            public double InerziaVTer = 0;
            public double InerziaHM = 0;
            public double InerziaHTer = 0;
            public double Spip = 0;
            public double Piph = 0;
            public double Pipv = 0;
            public double Lap = 0;

            public double Snv;
            public double Taglio;

            public double Theta = 0;
            public double Ecc = 0;
            public double QQ1 = 0;
            public double QQ2 = 0;
            public double krr = 0, ktt = 0, kqq = 0;
            public double AltezzaC;
            public int indexCMin;
            public double SumNum;
            public double SumDen;
            public double Kstab = 0;
            public double Param_Kpr_min, Param_Ktgl_min, FondM_Kpr_min, FondM_Ktgl_min, FondV_Kpr_min, FondV_Ktgl_min;
            public double CoeffKsisma;

            /// <summary>
            /// These initializers run for both constructors, so every instance, copies included,
            /// starts with its own zeroed arrays of 36 entries.
            /// </summary>
            public double[] xc = new double[36];
            public double[] yc = new double[36];
            public double[] eta = new double[36];

            /// <summary>
            /// No initializer, so both stay null until a caller assigns them.
            /// </summary>
            public double[] PaloN;
            public double[] PaloT;

            public List<Carico> Carichi;
            public List<Striscia> Strisce;

            public Carico carico;
            public Striscia striscia;

            //spinte
            public Spinta
                SpintaT = new Spinta(),
                SpintaW = new Spinta(),
                SpintaS = new Spinta(),
                SpintaQ = new Spinta(),
                SpintaC = new Spinta(),
                SpintaG = new Spinta(),
                SpintaA = new Spinta(),
                SpintaP = new Spinta(),
                SpintaN = new Spinta();

            public double Rd, Ed;

            public Combinazione()
            {
                // Only the parameterless constructor creates these lists; an instance built with
                // the copy constructor leaves Carichi and Strisce null.
                Carichi = new List<Carico>();
                Strisce = new List<Striscia>();
            }

            /// <summary>
            /// Copies just the four coefficients; Nome, verifica and every other value stay at
            /// their defaults, while the Spinta objects and arrays are created fresh by the field
            /// initializers.
            /// </summary>
            public Combinazione(Combinazione c)
            {
                kqq = c.kqq;
                krr = c.krr;
                ktt = c.ktt;
                Kstab = c.Kstab;
            }
            
            /// <summary>
            /// Zeroes the same four coefficients the copy constructor takes, putting kqq, krr and
            /// ktt back into the state that CheckInviluppo reads as unset.
            /// </summary>
            public void Reset()
            {
                kqq = 0d;
                krr = 0d;
                ktt = 0d;
                Kstab = 0d;
            }

            public bool IsVerificaStrutturale()
            {
                // True for SLU or SLE; scorrimento, ribaltamento and punzonamento return false.
                if (verifica == TipoVerifica.SLU || verifica == TipoVerifica.SLE)
                {
                    return true;
                }
                return false;
            }

            public bool IsVerificaFessurazione()
            {
                // Only SLE qualifies, the same test IsVerificaTensionale uses.
                if (verifica == TipoVerifica.SLE)
                {
                    return true;
                }
                return false;
            }
            public bool IsVerificaTensionale()
            {
                if (verifica == TipoVerifica.SLE)
                {
                    return true;
                }
                return false;
            }


            /// <summary>
            /// Keeps a running minimum of kqq, krr and ktt over the combinations passed in, with
            /// Kstab left as it is.
            /// </summary>
            public void CheckInviluppo(Combinazione c)
            {

                // Zero counts as not yet set. For example, starting from kqq = 0, passing 1.8
                // stores 1.8, then 1.5 stores 1.5, and a later 2.0 leaves 1.5 in place.
                if (kqq == 0d || c.kqq < kqq)
                {
                    kqq = c.kqq;
                }
                // The same zero rule applies to an incoming value: a c.krr of 0 is smaller than
                // any positive krr, so it is stored, and the next nonzero value then replaces it.
                if (krr == 0d || c.krr < krr)
                {
                    krr = c.krr;
                }
                if (ktt == 0d || c.ktt < ktt)
                {
                    ktt = c.ktt;
                }
                c.IsVerificaStrutturale();
            }

            public void CheckInviluppoRisultati(Combinazione c, List<MensolaRes> cres, List<MensolaRes> res)
            {
            }
        }

        #endregion

    }

}
