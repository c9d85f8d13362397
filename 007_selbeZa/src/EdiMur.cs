/*
 * Builds a model of a multi-storey masonry building, runs a linear static seismic analysis with
 * per-pier checks, and writes the report text into log. Callers fill the nodes, storeys, panels,
 * openings, floors and material tables, then call calculate(). generaModello splits panels into
 * piers and opening strips; then for statica, SLV and SLD in turn, floor loads are swept onto
 * panels, vertical loads are stacked from the top storey down, and storey forces are shared among
 * piers. Many helpers read the shared fields piano, solaio, pannello, nodo, travetto and
 * tipoMuratura instead of taking parameters, so call order matters. Most cross-references are
 * 1-based positions, and combination index 0 is statica, 1 SLV and 2 SLD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static selbeZa.NTC18;
using Newtonsoft.Json;

using static selbeZa.csiParameter;


namespace selbeZa
{
    /// <summary>
    /// Codice di calcolo manuale N.2
    /// </summary>
    public class EdiMur
    {
        /// <summary>
        /// Public size limits. The per-combination arrays allocated in this file have length 3, the
        /// same count as MAXCOMB and as the members of combinazione.
        /// </summary>
        public const int MAXCOMB = 3;
        public const int MAXVER = 6;
        public const int MAXPIANI = 10;
        public const int MAX_NODISOLAIO = 12;

        /// <summary>
        /// Error codes for SetError(Err), which throws an Exception whose message is the member
        /// name.
        /// </summary>
        enum Err
        {
            None,
            Internal
        }

        /// <summary>
        /// Calculation method. Its int value is kept in metodo_calcolo and passed to GetFQ. setFQ
        /// uses it as the first index of combinazioni, so only ta (0) and al (1) fit that array's
        /// first dimension.
        /// </summary>
        public enum METODO
        {
            ta,							/* tensioni ammissibili*/
            al							/* agli stati limite */
        }
        /// <summary>
        /// Kinds stored as an int in TipoMuratura.tm.
        /// </summary>
        public enum tm
        {
            mattoni,
            tufo,
            asacco,
            listata,
            pietrame,
            ca
        }
        /// <summary>
        /// Kinds stored as an int in TipoCordolo.ta; none is 0.
        /// </summary>
        public enum ta
        {
            none,
            aderenza,
            svasature,
            perforazioni
        }
        /// <summary>
        /// Kinds stored as an int in TipoCordolo.tc; none is 0.
        /// </summary>
        public enum tc
        {
            none,
            CARett,
            FEpiatto,
            FEaL,
            FEaC,
            FEaI
        }
        /// <summary>
        /// Kinds stored as an int in TipoImpalcato.tt.
        /// </summary>
        public enum tt
        {
            ca,
            legno,
            acciaio
        }
        /// <summary>
        /// Kinds stored as an int in TipoCordolo.tv; none is 0.
        /// </summary>
        public enum tv
        {
            none,
            appoggio,
            incastro30,
            incastro50
        }
        /// <summary>
        /// Check categories. calculate runs the matching verifica methods in its second loop, each
        /// writing into its own slot of the pier result arrays.
        /// </summary>
        public enum verifiche
        {
            nel_piano,
            fuori_piano,
            deformazioni,
            locali,
            fondazioni_fondmentale,
            fondazioni_sismica
        }
        /// <summary>
        /// The three calculation combinations. Their int values 0, 1 and 2 index every
        /// per-combination array (Nb, Fs, Ts, Pp, q and the others), and calculate processes them
        /// in this order.
        /// </summary>
        public enum combinazione
        {
            statica     = 0,
            sismica_SLV = 1,
            sismica_SLD = 2
        }
        /// <summary>
        /// Load-factor categories. The int value is the last index of combinazioni, whose third
        /// dimension has length 4 to match the four members.
        /// </summary>
        public enum FQ
        {
            Perm,
            Prec,
            Acc,
            Sis
        }
        /*file .0Fdd*/
        public string Comune;
        /// <summary>
        /// Site description fields, printed as they are in section B.1 of the report.
        /// </summary>
        public string Descrizione;
        public string ZonaS;
        /// <summary>
        /// Nominal life in years. The report divides -VN by ln(0.9) and by ln(0.37) to print the
        /// SLV and SLD return periods.
        /// </summary>
        public double VN;
        public double lat;
        public double lng;
        /// <summary>
        /// Soil and topographic categories, passed as strings to Sisma.Se by getSd and getSdRange
        /// and printed in the report.
        /// </summary>
        public string Suolo;
        public string Topografia;
        public double altitudine;
        /// <summary>
        /// Spectral parameters for the SLV limit state. getSd and getSdRange use them only when the
        /// combination is sismica_SLV.
        /// </summary>
        public double ag_g_SLV, Fo_SLV, Tc_SLV;
        /// <summary>
        /// Spectral parameters that getSd and getSdRange use for every other combination, statica
        /// included.
        /// </summary>
        public double ag_g_SLD, Fo_SLD, Tc_SLD;
        /// <summary>
        /// Design spectral values cached by getSd and getSdRange as Sisma.Se divided by 9.81. The
        /// report prints them only after those calls have refreshed them.
        /// </summary>
        public double Sd_SLV, Sd_SLD;
        /// <summary>
        /// S scales the spectral terms of verificaFuoriDalPiano and verificheMeccanismiLocali, and
        /// H is the height in their z/H ratios. T1 is the structure period passed to Sisma.Se and
        /// getKTaT1.
        /// </summary>
        public double S, H, T1;

        private bool IsCalc;
        public bool bOpt_AnaPor;
        public bool bOpt_VerL61_98;
        public bool bOpt_MeccCollassoRis;
        public bool bOpt_MeccCollassoRel;
        public bool bOpt_VerLocaliDM87;
        public bool bOpt_VerTerrenoDM88;
        public bool bOpt_SettiOrto;
        /*elenchi per il master file .0Fdd*/
        public List<Piano> Piani;
        /// <summary>
        /// Most code reaches a node as Nodi[n - 1], while Pannello.calcGeometry searches by
        /// Nodo.num. Each node's num should therefore equal its 1-based position in this list.
        /// </summary>
        public List<Nodo> Nodi;
        /// <summary>
        /// Opening types. Apertura.tipo is a 0-based index into this list, as addApertura produces
        /// it with IndexOf.
        /// </summary>
        public List<TipoApertura> TipiAperture;
        /// <summary>
        /// Masonry types. Pannello.mat above the first storey and TipoFondazione.tipom are 1-based
        /// positions here, the form that checkTipoMuratura returns.
        /// </summary>
        public List<TipoMuratura> TipiMurature;
        /// <summary>
        /// Foundation types. On the first storey Pannello.mat is a 1-based position in this list,
        /// and the entry's tipom then selects the masonry type.
        /// </summary>
        public List<TipoFondazione> TipiFondazioni;
        /// <summary>
        /// Floor structure types, indexed 0-based by Solaio.tipo in
        /// distribuisciCarichiSolaiAPannelli.
        /// </summary>
        public List<TipoImpalcato> TipiImpalcati;
        public List<SezioneParete> SezioniPareti;
        public List<TipoCordolo> TipiCordoli;
        /// <summary>
        /// Named combinations added by addCombinazione. calculate does not read them; it always
        /// runs its own three fixed combinations.
        /// </summary>
        List<Combinazione> Combinazioni;
        /// <summary>
        /// Building height. calcDim sets it through GetQuotaPiano to the sum of all storey heights.
        /// </summary>
        public double HTot;
        public double HFond;
        /// <summary>
        /// Plan extents. IsNodoPerimetrale uses the larger of the two as the length of its test
        /// rays.
        /// </summary>
        public double Lx;
        public double Ly;                /* lunghezze massime dell'edificio in pianta */
        /// <summary>
        /// Bounding box of all nodes: X1, Y1 is the lower-left corner and X2, Y2 the upper-right.
        /// calcDim computes it.
        /// </summary>
        public double X1;
        public double Y1;
        public double X2;
        public double Y2;

        /// <summary>
        /// Behaviour factor. getSd passes it to Sisma.Se, verificaFuoriDalPiano divides the
        /// out-of-plane forces by it, and the report multiplies Sd by it to print Se.
        /// </summary>
        public double q = 3.0;
        private double[] mu;
        private double[] impegni;
        private int NSettiTaglio;
        private int NumSettiTrazComb1;
        private int NumSettiTrazComb2;
        private int NSComprTComb1;
        private int NSComprTComb2;
        private int NSComprCComb1;
        private int NSComprCComb2;
        private int NSComprPComb1;
        private int NSComprPComb2;
        private double[] Cfin;
        /// <summary>
        /// Per combination, the sum over storeys of storey mass times top height.
        /// calcolaForzeSismiche fills it as the denominator of the storey force distribution.
        /// </summary>
        public double[] MpxHf = new double[3];
        /// <summary>
        /// Total seismic weight per combination: the sum of the storey masses Mp.
        /// </summary>
        public double[] Wt = new double[3];

        /// <summary>
        /// Sums of the storey displacements UX and UY, gathered on the SLV pass only. T1x and T1y
        /// are 2·sqrt of these sums.
        /// </summary>
        private double SumUX;
        private double SumUY;
        private double T1x;
        private double T1y;

        private int TipoVerifica = 1;
        /// <summary>
        /// Total base shear per combination, Sd · lambda · Wt, set by calcolaForzeSismiche.
        /// </summary>
        public double[] Fst=new double[3];
        /// <summary>
        /// Building maxima of the five pier check ratios: in-plane, out-of-plane, deformation,
        /// local mechanism and foundation. verificaTSF fills them and section 14 of the report
        /// prints them.
        /// </summary>
        public double[] TSF;
        public double Gs;
        public double Cbeta;
        public double Cgamma;
        public double Ci;
        public double Ceps;
        /// <summary>
        /// Divisor of the floor-load lever arm in verificaEccentricitaTrasversale. The arm is
        /// setto.t / ecc_solai, so with 0.1 and t = 0.3 the arm is 3.0.
        /// </summary>
        public double ecc_solai = 0.1;
        /// <summary>
        /// Shared cursors. The load-distribution methods set piano, solaio, pannello and nodo, then
        /// call helpers such as CercaPrimoTravetto and AppartienePannelloAlSolaio, which read these
        /// fields instead of taking parameters. travetto carries the current joist line between
        /// those calls.
        /// </summary>
        public Travetto travetto;
        public Nodo nodo;
        public Solaio solaio;
        public Pannello pannello;
        public Piano piano;
        /// <summary>
        /// Seismic correction factor that multiplies the base shear in calcolaForzeSismiche. It is
        /// separate from SettoMurario.lambda, which is the pier slenderness.
        /// </summary>
        public double lambda;
        
        /// <summary>
        /// Last looked-up material records. GetSigmaAmm, GetTauAmm, GetGSetto, GetESetto,
        /// GetTaglianteSetto and GetPesoMuraturaPannello overwrite them. verificaNelPiano and
        /// verificaFuoriDalPiano read tipoMuratura as the most recent of those calls left it.
        /// </summary>
        public TipoMuratura tipoMuratura;
        public TipoFondazione tipoFondazione;
        public TipoImpalcato tipoImpalcato;
        public TipoCordolo tipoCordolo;
        /// <summary>
        /// Method index passed to GetFQ; GetFQ's result does not depend on it.
        /// </summary>
        public int metodo_calcolo;
        public double gamma_m_ta;
        public double gamma_m_sl;
        /*  tensioni ammissibili (non ridotte) N/cmq*/
        public double sigmaamm;
        public double tauamm;
        /// <summary>
        /// Load factors indexed [method, combination, FQ], written by setFQ.
        /// </summary>
        public double[,,] combinazioni;
        /// <summary>
        /// Message lists. log receives addLog entries while bLogActive is true, and saveLog writes
        /// it to a file.
        /// </summary>
        public List<string> warnings;
        public List<string> log;
        public List<string> msg;
        /// <summary>
        /// Analysis names. addCombinazione takes ExtStrings.indexOf of a name in this array,
        /// subtracts one and casts the result to Muro.TipoAnalisi. The order here therefore decides
        /// which enumeration value each name maps to.
        /// </summary>
        public static string[] _ListofAnalisi= {
            "statica"
            ,"sismicaX-X"
            ,"sismicaY-Y"
			};
        /// <summary>
        /// Check names, mapped to Muro.TipoVerifica in addCombinazione the same way the analysis
        /// names are.
        /// </summary>
        public static string[] _ListofVerifica = {
              "massimo carico"
            , "massima eccentricità"
        };
  
        public bool bLogActive= true;    /*attivazione del log */

        /// <summary>
        /// Switches for addLog(msg, flag), indexed by flag - 1. Flag 1 entries are kept; flag 2
        /// entries, used by the model-building and diagnostic messages, are dropped unless the
        /// second switch is turned on.
        /// </summary>
        public bool[] logFlags = { true, false };

        /// <summary>
        /// Creates an empty model with logging off.
        /// </summary>
        public EdiMur()
        {
            init(false);
        }

        public EdiMur(bool bLog)
        {
            init(bLog);
        }
        /// <summary>
        /// Allocates every model list and work array. Calling it on a loaded instance discards the
        /// model but leaves scalar fields such as the site data, q and lambda unchanged.
        /// </summary>
        public void init(bool bLog)
        {
            Piani = new List<Piano>();
            Nodi = new List<Nodo>();
            SezioniPareti = new List<SezioneParete>();
            TipiAperture = new List<TipoApertura>();
            TipiMurature = new List<TipoMuratura>();
            TipiFondazioni = new List<TipoFondazione>();
            TipiCordoli = new List<TipoCordolo>();
            TipiImpalcati = new List<TipoImpalcato>();
            combinazioni = new double[2, 3, 4];
            Combinazioni = new List<Combinazione>();
            Cfin = new double[3];
            TSF=new double[5];
            travetto = new Travetto();
            impegni=new double[20];
            warnings=new List<string>();
            log=new List<string>();
            msg = new List<string>();
            bLogActive = bLog;
        }

        /// <summary>
        /// Every error path raises an Exception; nothing is added to warnings or msg.
        /// </summary>
        void SetError(Err errCode)
        {
            SetError(errCode.ToString());
        }

        void SetError(string msg)
        {
            throw new Exception(msg);
        }

        /// <summary>
        /// Throws like SetError, so callers stop at the first problem reported instead of
        /// continuing.
        /// </summary>
        void AddError(string msg)
        {
            throw new Exception(msg);
        }
        /* add to file *.log */
        private void addLog(string msg)
        {
            // The report lines use this overload, so they are kept whenever logging is active,
            // whatever logFlags holds.
            if (bLogActive)
                log.Add(msg);
        }
        /// <summary>
        /// flag is 1-based. When bLogActive is false the &amp;&amp; stops before logFlags is
        /// indexed, so any flag is harmless; when logging is on, only 1 or 2 are valid.
        /// </summary>
        private void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag-1])
                log.Add(msg);
        }
        /// <summary>
        /// salva il file di log
        /// </summary>
        /// <param name="filename"></param>
        public void saveLog(string filename)
        {
            if (bLogActive)
                System.IO.File.WriteAllLines(filename, log.ToArray());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public Nodo addNodo(int num, double x, double y)
        {
            // Appends the node and returns it. num is stored as given and is not checked for
            // duplicates.
            Nodo nodo = new Nodo(num, x, y);
            Nodi.Add(nodo);
            return nodo;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="hf"></param>
        /// <param name="h"></param>
        public int addPiano(double hf,double h)
        {
            // Returns the new storey's 1-based number, the value addPannello and addSolaio take as
            // piano. calcolaForzeSismiche later replaces the hf stored here with the running sum
            // of storey heights.
            Piano piano=new Piano();
            piano.h = h;
            piano.hf = hf;
            Piani.Add(piano);
            return Piani.Count;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="piano">piano di riferimento del pannello (dal basso)</param>
        /// <param name="nodo1"></param>
        /// <param name="nodo2"></param>
        /// <param name="mat"></param>
        /// <param name="spessore"></param>
        /// <param name="disassamento"></param>
        /// <param name="h"> altezza del pannello, coincide con quella del piano</param>
        public Pannello addPannello(int piano, int nodo1, int nodo2, int mat, double spessore, double disassamento, double h)
        {
            // Adds a panel to storey number piano; 0 or a number above Piani.Count throws from the
            // list indexer. nodo1 and nodo2 are node numbers. The end heights h1 and h2 both start
            // equal to h.
            Piano pp = Piani[piano - 1];
            Pannello pannello = new Pannello(nodo1, nodo2, mat, spessore, disassamento);
            pannello.h1 = pannello.h2 = pannello.h = h;
            pp.Pannelli.Add(pannello);
            return pannello;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pannello">pannello di riferimento</param>
        /// <param name="x">ascissa di spiccato</param>
        /// <param name="h"></param>
        /// <param name="tApeNome">nome della tipologia di apertura in TipiAperture</param>
        /// <param name="BApe"></param>
        public Apertura addApertura(Pannello pannello, double x, double h, string tApeNome, double BApe)
        {
            // Adds an opening centred at x along the panel; generaSetti uses x ± B/2 as its edges
            // and h as the height of the masonry below it. A type is looked up by name. When none
            // matches, a new type with width BApe and height h but no Nome is appended, so another
            // call with the same unknown name appends another type.
            Apertura apertura=new Apertura();
            apertura.x = x;
            apertura.h = h;
            TipoApertura tApe = TipiAperture.Find(a => (a.Nome == tApeNome));
            if (tApe == null)
            {
                tApe = new TipoApertura();
                tApe.B = BApe;
                tApe.H = h;
                TipiAperture.Add(tApe);
            }
            apertura.tipo = TipiAperture.IndexOf(tApe);
            pannello.Aperture.Add(apertura);
            return apertura;
        }
        /// <summary>
        /// aggiunge un solaio al piano
        /// </summary>
        /// <param name="piano"></param>
        /// <param name="nodi"></param>
        public Solaio addSolaio(int piano, int[] nodi)
        {
            // Adds a floor to storey piano and returns null for piano 0 or a null node list. The
            // node-number array is kept by reference; assegnaSolaiAiPannelli fills the coordinate
            // lists later.
            if (piano == 0) return null;
            Piano pp = Piani[piano - 1];
            if (nodi == null) return null;
            Solaio isezione = new Solaio();
            isezione.nodi = nodi;
            isezione.nNodi = nodi.Length;
            pp.Solai.Add(isezione);
            return isezione;
        }

        /// <summary>
        /// Adds or updates a masonry type by name and returns its 1-based position, the form
        /// Pannello.mat and TipoFondazione.tipom use. An existing type keeps its place and has
        /// every property replaced, so panels that already point at it see the new values.
        /// </summary>
        public int checkTipoMuratura(string Nome, int tm, double peso, double sk, double tk, double G_tk, double E_G)
        {
            TipoMuratura T = TipiMurature.Find(m => (m.Nome == Nome));
            /* se non trovata aggiunge il tipo in TipiMurature con i dati del  Pannello */
            if (T == null)
            {
                T = new TipoMuratura(Nome, tm, peso, sk, tk, G_tk, E_G);
                TipiMurature.Add(T);
                return TipiMurature.Count;
            }
            else
            {
                /* sostituisce il tipo di muratura trovato*/
                T.tm = tm;
                T.peso = peso;
                T.sk = sk;
                T.tk = tk;
                T.G_tk = G_tk;
                T.E_G = E_G;
                return TipiMurature.IndexOf(T)+1;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public void clearCombinazioni()
        {
            Combinazioni.Clear();
        }
        public int getCombinazioneCount()
        {
            return Combinazioni.Count;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="verifica"></param>
        /// <param name="analisi"></param>
        public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
        {
            // Stores the combination together with its two parameter lists by reference. verifica
            // and analisi become enumeration values through their positions in _ListofVerifica and
            // _ListofAnalisi.
            Combinazione cmb = new Combinazione();
            cmb.Nome = Nome;
            cmb.condizioni = condizioni;
            cmb.opzioniSismiche = opzioniSismiche;
            cmb.verifica = (Muro.TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
            cmb.analisi = (Muro.TipoAnalisi)(ExtStrings.indexOf(analisi, _ListofAnalisi) - 1);
            Combinazioni.Add(cmb);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public ParametersList getParametersCombinazione(string Nome)
        {
            // Searches the combinations in order and stops at the first equal name. It returns
            // null when none matches; otherwise it returns a new ParametersList built from the
            // name alone, not the stored condizioni.
            Combinazione cmb = null;
            for (int cmbIndex = 1; cmbIndex <= Combinazioni.Count; cmbIndex++)
            {
                if (Combinazioni[cmbIndex - 1].Nome.Equals(Nome))
                {
                    cmb = Combinazioni[cmbIndex - 1];
                    break;
                }
            }
            if (cmb == null) return null;
            return new ParametersList(Nome);
        }

        /// <summary>
        /// Returns 1.4 for combination 0 (statica) and 1.0 for the seismic ones. metodo and c do
        /// not affect the result, so permanent and variable loads get the same factor.
        /// </summary>
        public double GetFQ(int metodo, int comb, FQ c)
        {
            if (comb == 0)
                return 1.4;
            return 1.0;
        }
        /// <summary>
        /// Stores a factor at [metodo, comb, c]. metodo must be 0 or 1 and comb 0 to 2, or the
        /// array access throws.
        /// </summary>
        public void setFQ(int metodo, int comb, FQ c, double value)
        {
            combinazioni[metodo, comb, (int)c] = value;
        }
        void setCombinazioniDefault()
        {
        }


        /// <summary>
        /// Compares the first N entries of two arrays. An N larger than either length throws.
        /// </summary>
        public bool EqualsArray(int N, int[] v1, int[] v2)
        {
            for (int i = 1; i <= N; i++)
                if (v1[i - 1] != v2[i - 1])
                    return false;
            return true;
        }
        /// <summary>
        /// Intersects a1·x + b1·y + c1 = 0 with a2·x + b2·y + c2 = 0 by Cramer's rule. A zero
        /// determinant (parallel or coincident lines) returns false and leaves x and y as they
        /// were. Example: x = 1 written as (1, 0, -1) and y = 2 written as (0, -1, 2) give d = -1,
        /// then x = 1 and y = 2.
        /// </summary>
        public bool IntersecaRette(double a1, double b1, double c1, double a2, double b2, double c2, ref double x, ref double y)
        {
            double d = a1 * b2 - a2 * b1;
            if (d == 0) return false;
            x = (-c1 * b2 - b1 * (-c2)) / d;
            y = (-c2 * a1 - (-c1) * a2) / d;
            return true;
        }
        /// <summary>
        /// Writes each segment as a line in the form IntersecaRette expects: a·x - y + c = 0 for y
        /// = a·x + c, or x - x1 = 0 for a vertical segment. The line crossing is accepted only if
        /// it lies inside both segments' bounding boxes with a 1e-5 tolerance. Parallel segments
        /// return false even when they overlap.
        /// </summary>
        public bool IntersecaSegmenti(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, ref double x, ref double y)
        {
            double a1;
            double b1;
            double c1;
            if (x1 != x2)
            {
                a1 = (y2 - y1) / (x2 - x1);
                b1 = -1;
                c1 = y1 - a1 * x1;
            }
            else
            {
                a1 = 1;
                b1 = 0;
                c1 = -x1;
            }
            double a2;
            double b2;
            double c2;
            if (x3 != x4)
            {
                a2 = (y4 - y3) / (x4 - x3);
                b2 = -1;
                c2 = y3 - a2 * x3;
            }
            else
            {
                a2 = 1;
                b2 = 0;
                c2 = -x3;
            }
            if (IntersecaRette(a1, b1, c1, a2, b2, c2, ref x, ref y))
            {
                if (Math.Min(x1, x2) - x > 0.00001 || x - Math.Max(x1, x2) > 0.00001) return false;
                if (Math.Min(y1, y2) - y > 0.00001 || y - Math.Max(y1, y2) > 0.00001) return false;
                if (Math.Min(x3, x4) - x > 0.00001 || x - Math.Max(x3, x4) > 0.00001) return false;
                if (Math.Min(y3, y4) - y > 0.00001 || y - Math.Max(y3, y4) > 0.00001) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the larger side of the bounding box of the shared solaio's nodes;
        /// CercaPrimoTravetto scales it by 1.2 to set the half-length of its line. It also
        /// overwrites the shared nodo field.
        /// </summary>
        public double GetXYMaxDist()
        {
            double xmax = 0.0000000001, ymax = 0.0000000001;
            double xmin = 10000000000.0, ymin = 10000000000.0;
            double dx, dy, max;
            for (int i = 2; i <= solaio.nNodi; i++)
            {
                nodo = Nodi[solaio.nodi[i - 1] - 1];
                if (nodo.x < xmin) xmin = nodo.x;
                if (nodo.y < ymin) ymin = nodo.y;
                if (nodo.x > xmax) xmax = nodo.x;
                if (nodo.y > ymax) ymax = nodo.y;
            }
            dx = Math.Abs(xmax - xmin);
            dy = Math.Abs(ymax - ymin);
            max = Math.Max(dx, dy);
            return max;
        }
        /* Parametri: piano e setto di riferimento, xs per l'eventuale cordolo*/
        /* Restituisce NULL se non lo trova */
        public Setto GetSettoSup(Setto setto, double xs)
        {
            // Finds the pier on the storey above that sits over point xs along this pier's length.
            // It builds the segment across this pier's thickness at xs and tests the four edges of
            // each upper pier whose orientation is within tolAlfa, first among Setti and then
            // among SettiApertura. The first edge that retta.interseca reports crossed wins, and
            // the found pier's xver records the crossing point. Returns null on the top storey or
            // when nothing is crossed.
            double[] r;
            // 5 degrees expressed in radians, the orientation tolerance between the two piers.
            double tolAlfa = 5 * Math.PI / 180.0;
            double xv=0.0;
            double yv=0.0;
            retta r1=new retta (false);
            retta r2=new retta(false);
            Piano pianoPrec = Piani[setto.piano - 1];
            if (setto.piano == Piani.Count) return null;
            Piano pianoSucc = Piani[setto.piano + 1 - 1];
            Setto settoSup;
            Setto settoSup2 = null;
            // Frame centred on this pier with its axis along alfa. p1 and p2 are the ends of the
            // transverse segment at xs, first in that frame and then converted to global
            // coordinates.
            SistemaRiferimento2D riferimento=new SistemaRiferimento2D (setto.xc,setto.yc,setto.alfa,false,false);
            point2D p1=new point2D(-setto.b/2+xs,setto.t/2);
            point2D p2=new point2D(-setto.b / 2+xs, -setto.t / 2);
            point2D p3=new point2D();
            point2D p4=new point2D();
            SistemaRiferimento2D riferimentoSup=new SistemaRiferimento2D (0,0,0,false,false);

            riferimento.Local2Global(p1); /* converte in coordinate globali*/
            riferimento.Local2Global(p2);

            r1.@set(p1.x, p1.y, p2.x, p2.y ,true);	// retta setto corrente                        

            /*verifica intersezioni setti superiori */
            for (int s = 1; s <= pianoSucc.Setti.Count; s++) 
            {
                var settoSup1 = pianoSucc.Setti[s-1];
                if (Math.Abs(settoSup1.alfa -setto.alfa ) > tolAlfa)
                    continue;

                riferimentoSup.@set(settoSup1.xc, settoSup1.yc, settoSup1.alfa );
                // Corners of the upper pier in its own frame, taken anticlockwise and then
                // converted to global coordinates so each edge can be tested in turn.
                p1.@set(-settoSup1.b / 2, -settoSup1.t / 2);
                p2.@set(settoSup1.b / 2, -settoSup1.t / 2);
                p3.@set(settoSup1.b / 2, settoSup1.t / 2);
                p4.@set(-settoSup1.b / 2, settoSup1.t / 2);

                riferimentoSup.Local2Global(p1);
                riferimentoSup.Local2Global(p2);
                riferimentoSup.Local2Global(p3);
                riferimentoSup.Local2Global(p4);

                r2.@set(p1.x, p1.y, p2.x, p2.y,true);

                // interseca returns the crossing as [x, y] or null. The first edge crossed ends
                // the search, so later upper piers are not examined.
                r = r1.interseca(r2);
                if (!Object.Equals(r, null))
                {
                    xv = r[0];
                    yv = r[1];
                    settoSup2 = settoSup1;
                    break;
                }
                r2.@set(p2.x, p2.y, p3.x, p3.y,true);
                r = r1.interseca(r2);
                if (!Object.Equals(r, null))
                {
                    xv = r[0];
                    yv = r[1];
                    settoSup2 = settoSup1;
                    break;
                }
                r2.@set(p3.x, p3.y, p4.x, p4.y,true);
                r = r1.interseca(r2);
                if (!Object.Equals(r, null))
                {
                    xv = r[0];
                    yv = r[1];
                    settoSup2 = settoSup1;
                    break;
                }
                r2.@set(p4.x,p4.y,p1.x,p1.y,true);
                r = r1.interseca(r2);
                if (!Object.Equals(r, null))
                {
                    xv = r[0];
                    yv = r[1];
                    settoSup2 = settoSup1;
                    break;
                }
            }

            /*Verifica intersezioni con settiApertura sup */
            if (Object.Equals(settoSup2,null))
            {
                // Opening strips are searched only when no solid pier was crossed.
                for (int s = 1; s <= pianoSucc.SettiApertura.Count; s++)
                {
                    settoSup = pianoSucc.SettiApertura[s - 1];
                    if (Math.Abs(settoSup.alfa -setto.alfa ) > tolAlfa)
                        continue;

                    riferimentoSup.@set(settoSup.xc, settoSup.yc, settoSup.alfa );
                    p1.@set(-settoSup.b / 2, -settoSup.t / 2);
                    p2.@set(settoSup.b / 2, -settoSup.t / 2);
                    p3.@set(settoSup.b / 2, settoSup.t / 2);
                    p4.@set(-settoSup.b / 2, settoSup.t / 2);

                    riferimentoSup.Local2Global(p1);
                    riferimentoSup.Local2Global(p2);
                    riferimentoSup.Local2Global(p3);
                    riferimentoSup.Local2Global(p4);

                    r2.@set(p1.x, p1.y, p2.x, p2.y,true);

                    r = r1.interseca(r2);
                    if (!Object.Equals(r, null))
                    {
                        xv = r[0];
                        yv = r[1];
                        settoSup2 = settoSup;
                        break;
                    }
                    r2.@set(p2.x, p2.y, p3.x, p3.y,true);
                    r = r1.interseca(r2);
                    if (!Object.Equals(r, null))
                    {
                        xv = r[0];
                        yv = r[1];
                        settoSup2 = settoSup;
                        break;
                    }
                    r2.@set(p3.x, p3.y, p4.x, p4.y ,true);
                    r = r1.interseca(r2);
                    if (!Object.Equals(r, null))
                    {
                        xv = r[0];
                        yv = r[1];
                        settoSup2 = settoSup;
                        break;
                    }
                    r2.@set(p4.x, p4.y, p1.x, p1.y,true);
                    r = r1.interseca(r2);
                    if (!Object.Equals(r, null))
                    {
                        xv = r[0];
                        yv = r[1];
                        settoSup2 = settoSup;
                        break;
                    }
                }
            }
            if (!Object.Equals(settoSup2,null))
            {
                // Converts the crossing point into the found pier's frame. Adding b/2 moves the
                // origin from the pier's centre to its end at local -b/2.
                riferimento.@set(settoSup2.xc, settoSup2.yc, settoSup2.alfa );
                p1.@set(xv, yv);
                riferimento.Global2Local(p1);
                settoSup2.xver = p1.x + settoSup2.b / 2;
            }
            return settoSup2;

        }
        /* Ricava la sigma ammissibile in funzione del materiale Material */
        /* Uso nelle  verifiche a compressione  */
        public double GetSigmaAmm(Setto setto)
        {
            // Design compressive strength, sk / GetGamma_m(). On the first storey the panel's mat
            // selects a foundation type whose tipom selects the masonry; above it, mat selects the
            // masonry directly, both 1-based. Example: sk = 5.0 gives 5.0 / 2.16 ≈ 2.31. Sets the
            // shared pannello, tipoFondazione and tipoMuratura fields.
            Piano piano = Piani[setto.piano-1];
            pannello = piano.Pannelli[setto.pan -1];
            if (setto.piano - 1 == 0)
            {
                tipoFondazione = TipiFondazioni[pannello.mat-1];
                tipoMuratura = TipiMurature[tipoFondazione.tipom-1];
            }
            else tipoMuratura = TipiMurature[pannello.mat-1];
            return (tipoMuratura.sk) / GetGamma_m();

        }
        /*
        * Ricava la sigma ammissibile in funzione del materiale di cui è fatto il 
        * Setto. Uso nelle verifiche a taglio. 
        */
        public double GetTauAmm(SettoMurario setto, int curComb)
        {
            // Shear strength raised by the axial stress: (tk + 0.4·Nb/area) / 2.16 for combination
            // curComb, with the same material lookup as GetSigmaAmm. Example: tk = 0.2 and Nb/area
            // = 1.0 give 0.6 / 2.16 ≈ 0.278.
            Piano piano = Piani[setto.piano-1];
            pannello = piano.Pannelli[setto.pan-1];

            if (setto.piano - 1 == 0)
            {
                tipoFondazione = TipiFondazioni[pannello.mat-1];
                tipoMuratura = TipiMurature[tipoFondazione.tipom-1];

            }
            else tipoMuratura = TipiMurature[pannello.mat-1];

            return (tipoMuratura.tk + 0.4 * setto.Nb[curComb] / setto.area) / GetGamma_m();
        }
        /*
 * Ricava la sigma ammissibile in funzione del materiale di cui è fatto il 
 * Setto. Uso nelle verifiche a taglio. 
 */
        public double GetTauAmm(Pannello pannello)
        {
            // Shear strength of a panel with no axial contribution, tk / 2.16. The material is
            // chosen through the foundation type when pannello.piano is 1.
            if (pannello.piano - 1 == 0)
            {

                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];

            }
            else tipoMuratura = TipiMurature[pannello.mat];

            return (tipoMuratura.tk) / GetGamma_m();
        }
        /*
        * Calcola le coordinate interne dei nodi del solaio dalle intersezioni dei pannelli adiacenti
        */
        public void CalcolaNodiInterniSolaio()
        {
            // Computes the inner corners of the shared solaio on the shared piano. For each node
            // j, the corner at the next node comes from the panels along edges j→j+1 and j+1→j+2,
            // wrapping round; the candidate nearest the floor centroid wins. coords_i[j-1]
            // therefore holds the corner at node j+1. Needs coords and the outer centroid from
            // calcArea(0), both set by assegnaSolaiAiPannelli.
            bool[] existsInt = new bool[4];
            int nodo1, nodo2, nodo3;
            int index;
            double[] coordsX = new double[4];
            double[] coordsY = new double[4];
            for (int j = 1; j <= solaio.nNodi; j++)
            {
                double distance;
                double distanceMin;
                int indexMin;
                nodo1 = solaio.nodi[j - 1];
                // nodo2 and nodo3 wrap round to the first and second nodes so the last edges close
                // the polygon.
                if (j == solaio.nNodi)
                    nodo2 = solaio.nodi[0];
                else
                    nodo2 = solaio.nodi[j];
                if (j == solaio.nNodi - 1)
                    nodo3 = solaio.nodi[0];
                else if(j==solaio.nNodi)
                    nodo3 = solaio.nodi[1];
                else nodo3 = solaio.nodi[j + 1];
                var n1 = Nodi[nodo1-1];
                var x1 = n1.x;
                var y1 = n1.y;
                var n2 = Nodi[nodo2-1];
                var x2 = n2.x;
                var y2 = n2.y;
                var n3 = Nodi[nodo3-1];
                var x3 = n3.x;
                var y3 = n3.y;
                // getPannello accepts either node order, so a panel is found whatever direction it
                // was defined in.
                Pannello p1 = piano.getPannello(nodo1, nodo2);
                Pannello p2 = piano.getPannello(nodo2, nodo3);
                if (p1 != null && p2 != null)
                {
                    /*stesso angolo orientamento*/
                    if (Math.Abs(p1.orient - p2.orient) < 0.001)
                    {
                        // Collinear panels cross nowhere along their sides. Instead, each vertex
                        // of p1 that coincides with a vertex of p2 within 0.001 becomes a
                        // candidate.
                        for (int i = 0; i <= 3; i++)
                            existsInt[i] = false;
                        for (int i = 0; i <= 3; i++)
                            for (int j1 = 0; j1 <= 3; j1++)
                            {
                                if (Math.Abs(p1.xv[i] - p2.xv[j1]) < 0.001 && Math.Abs(p1.yv[i] - p2.yv[j1]) < 0.001)
                                {
                                    existsInt[i] = true;
                                    coordsX[i] = p1.xv[i];
                                    coordsY[i] = p1.yv[i];
                                }
                            }
                    }
                    else
                    {
                        // Vertices 0–1 lie on the node axis and 2–3 on the offset face. Crossing
                        // the two long sides of p1 with the two of p2 gives up to four candidates,
                        // one for each pair.
                        existsInt[0] = IntersecaSegmenti(p1.xv[0], p1.yv[0], p1.xv[1], p1.yv[1], p2.xv[0], p2.yv[0], p2.xv[1], p2.yv[1], ref coordsX[0], ref coordsY[0]);
                        existsInt[1] = IntersecaSegmenti(p1.xv[0], p1.yv[0], p1.xv[1], p1.yv[1], p2.xv[2], p2.yv[2], p2.xv[3], p2.yv[3], ref coordsX[1], ref coordsY[1]);
                        existsInt[2] = IntersecaSegmenti(p1.xv[2], p1.yv[2], p1.xv[3], p1.yv[3], p2.xv[0], p2.yv[0], p2.xv[1], p2.yv[1], ref coordsX[2], ref coordsY[2]);
                        existsInt[3] = IntersecaSegmenti(p1.xv[2], p1.yv[2], p1.xv[3], p1.yv[3], p2.xv[2], p2.yv[2], p2.xv[3], p2.yv[3], ref coordsX[3], ref coordsY[3]);
                    }
                    // Picks the candidate nearest to solaio.xg, yg; index stays 0 when no
                    // candidate exists.
                    distanceMin = 1000000.0;
                    index = 0;
                    for (int i = 1; i <= 4; i++) {
                        if (!existsInt[i - 1]) continue;
                        distance = Math.Sqrt(Math.Pow(solaio.xg - coordsX[i - 1], 2.0) + Math.Pow(solaio.yg - coordsY[i - 1], 2.0));
                        if (distance < distanceMin) {
                            distanceMin = distance;
                            indexMin = i;
                            index = indexMin;
                        }
                    }
                    if (index > 0) {
                        solaio.coords_i[j - 1].x= coordsX[index - 1];
                        solaio.coords_i[j - 1].y = coordsY[index - 1];
                    }
                    else
                    {
                        // No crossing: falls back to whichever of p1's vertices 1 and 2, the two
                        // corners at its own second node, is nearer the centroid.
                        if (Math. Sqrt(Math.Pow(solaio.xg - p1.xv[1], 2.0) + Math.Pow(solaio.yg - p1.yv[1], 2.0))
                            < Math. Sqrt(Math.Pow(solaio.xg - p1.xv[2], 2.0) + Math.Pow(solaio.yg - p1.yv[2], 2.0))) {
                            solaio.coords_i[j - 1].x = p1.xv[1];
                            solaio.coords_i[j - 1].y = p1.yv[1];
                        }
                        else {
                            solaio.coords_i[j - 1].x = p1.xv[2];
                            solaio.coords_i[j - 1].y = p1.yv[2];
                        }
                    }
                }
                else if (j == solaio.nNodi)
                {
                    // Without both panels the corner stays at the outer node: coords[j] is node
                    // j+1, wrapping to coords[0] for the last node.
                    solaio.coords_i[j - 1].x = solaio.coords[0].x;
                    solaio.coords_i[j - 1].y = solaio.coords[0].y;

                }
                else
                {
                    solaio.coords_i[j - 1].x = solaio.coords[j].x;
                    solaio.coords_i[j - 1].y = solaio.coords[j].y;
                }
            }
            return;
        }

        /// <summary>
        /// Partial safety factor for masonry, fixed at 2.16. Every design strength in this class is
        /// divided by it.
        /// </summary>
        double GetGamma_m()
        {
            return 2.16;
        }
        bool IsPointInPoly(int N, double[] X, double[] Y, double Xo, double Yo)
        {
            return false;
        }

        /// <summary>
        /// Rotates the local point (x, y) by alfa radians and translates it by (xo, yo). Example:
        /// origin (1, 0), alfa = π/2 and local (2, 0) give (1, 2).
        /// </summary>
        public static void TrasformaCoordinate(double xo, double yo, double alfa, double x, double y, ref double X, ref double Y)
        {
            X = xo + x * Math.Cos(alfa) - y * Math.Sin(alfa);
            Y = yo + x * Math.Sin(alfa) + y * Math.Cos(alfa);
        }
        /// <summary>
        /// Inverse of TrasformaCoordinate. Solving X - xo = x·cos - y·sin and Y - yo = x·sin +
        /// y·cos gives y = (a - b)/c with c = tan·sin + cos = 1/cos, then x = (X - xo)/cos + y·tan.
        /// alfa exactly π/2 is nudged by 1e-6 because tan and 1/cos are unbounded there. With alfa
        /// = 0 the result is simply (X - xo, Y - yo).
        /// </summary>
        public static void TrasformaCoordinateInv(double xo, double yo, double alfa, double X, double Y, ref double x, ref double y)
        {
            if (Math.Abs(alfa - Math.PI / 2) < 0.000000000001) alfa -= 0.000001;
            double a = Y - yo;
            double b = (X - xo) * Math.Tan(alfa);
            double c = Math.Tan(alfa) * Math.Sin(alfa) + Math.Cos(alfa);
            y = (a - b) / c;
            double d = (X - xo) / Math.Cos(alfa);
            x = d + y * Math.Tan(alfa);
        }
        bool IntersecaPannelli(double x1, double y1, double x2, double y2)
        {

            Piano piano = Piani[0];
            for (int i = 1; i <= piano.Pannelli.Count;i++)
            {
                Pannello pannello = piano.Pannelli[i-1];
                return true;
            }
            return false;
        }
        /// <summary>
        /// Casts 72 rays of length max(Lx, Ly) from the node, one every 5 degrees, and counts those
        /// IntersecaPannelli reports as free. The node counts as perimetral as soon as more than
        /// five rays are free.
        /// </summary>
        bool IsNodoPerimetrale(Nodo nodo)
        {
            int n = 0;
            double x1, y1, x2, y2;
            double l = Math.Max(Lx, Ly);
            x1 = nodo.x;
            y1 = nodo.y;
            for (double a = 0; a < 360; a += 5)
            {
                x2 = x1 + l * Math.Cos(a * Math.PI / 180);
                y2 = y1 + l * Math.Sin(a * Math.PI / 180);
                if (IntersecaPannelli(x1, y1, x2, y2) == false)
                    n++;
                if (n > 5) return true;
            }
            return false;
        }
        /*quaderto*/
        public double[] calcNMultimi(double B, double H, double fd)
        {
            // Squash load and elastic section moment of a B×H rectangle with strength fd: [B·H·fd,
            // B·H²·fd/6]. Example: B = 0.3, H = 1 and fd = 2 give [0.6, 0.1].
            double [] res= {
                        H*B*fd,
                        (B*H*H*fd)/6.0
                      };
            return res;
        }
        /// <summary>
        /// Finds where the line through the origin and (N, M) meets the rectangle's N–M interaction
        /// curve. With M ≈ 0 it returns the squash load and zero moment. Otherwise it steps the
        /// compressed depth z by 0.01; with k = z/H, Nu = k·B·H·fd and Mu = 3k(1-k)·B·H²·fd/6,
        /// which peaks at k = 0.5. Each chord between consecutive curve points is tested, and the
        /// first hit is returned. No hit up to z = H returns false and leaves Nu and Mu unchanged.
        /// </summary>
        bool GetNMultimi(double B, double H, double fd, double N, double M, ref double Nu, ref double Mu)
        {
            retta r1 = new retta(true);
            retta r2 = new retta(true);
            double z, k, tmp_Nu, tmp_Mu, tmp_Mu_c;
            double x1 = 0.0; double y1 = 0.0;
            if (Math.Abs(M) < 0.00001)
            {
                Mu = 0;
                Nu = H * B * fd;
                return true;
            }
            // Line through (N, M) and (1000·N, 1000·M); it passes through the origin, so it is the
            // loading direction.
            r1.@set(N, M, N * 1000, M * 1000,
                  true);	/* perpendicolare alla bisettrice */
            for (z = .01; z <= H; z += .01)
            {

                k = z / H;
 
                tmp_Mu_c = (3.0 * k * (1 - k)) / 1.00;

                tmp_Mu = tmp_Mu_c * H * H * B * fd / 6.0;

                tmp_Nu = k * H * B * fd;

                // Chord from the previous curve point (the origin at first) to the current one.
                r2.@set(x1, y1, tmp_Nu, tmp_Mu,true);
                double[] res = r2.interseca(r1);
                if (res != null)
                {
                    Nu = res[0];
                    Mu = res[1];
                    return true;
                }

                x1 = tmp_Nu;
                y1 = tmp_Mu;

            }
            return false;
        }
        /// <summary>
        /// Shear modulus of the pier's masonry, G_tk·1000, with the first-storey lookup through the
        /// foundation type. Sets the shared tipoMuratura and tipoFondazione fields.
        /// </summary>
        double GetGSetto(Piano piano, Setto setto)
        {
            Pannello pannello = piano.Pannelli[setto.pan-1];
            if (Piani.IndexOf(piano)+1  - 1 == 0)
            {
                tipoFondazione = TipiFondazioni[pannello.mat-1];
                tipoMuratura = TipiMurature[tipoFondazione.tipom-1];
            }
            else
                tipoMuratura = TipiMurature[pannello.mat-1];
            return tipoMuratura.G_tk * 1000;
        }
        /// <summary>
        /// Elastic modulus of the pier's masonry, E_G·1000, with the material chosen as in
        /// GetGSetto.
        /// </summary>
        double GetESetto(Piano piano, Setto setto)
        {
            double G;
            Pannello pannello = piano.Pannelli[setto.pan-1];
            if (Piani.IndexOf(piano) + 1 - 1 == 0)
            {
                tipoFondazione = TipiFondazioni[pannello.mat-1];
                tipoMuratura = TipiMurature[tipoFondazione.tipom-1];
            }
            else
                tipoMuratura = TipiMurature[pannello.mat-1];
            G = tipoMuratura.G_tk;
            return tipoMuratura.E_G * 1000;
        }
        bool IsPannelloInterno(Piano piano, int index)
        {
            double []res;
            double ro;
            retta rInt=new retta(false);
            retta rPan=new retta(false);
            bool bHaSettoSup = false;
            bool bHaSettoInf = false;
            Pannello pannelloP;
            Nodo n1;
            Nodo n2;
            Pannello pannello = piano.Pannelli[index-1];
            ro = (pannello.orient + 90) * Math.PI / 180;
            rPan.@set(pannello.xg,pannello.yg, pannello.xg + 1000 * Math.Cos(ro), pannello.yg + 1000 * Math.Sin(ro),true);
            for (int p = 1; p <= piano.Pannelli.Count; p++)
            {
                if (p != index)
                {
                    pannelloP = piano.Pannelli[p-1];
                    n1 = Nodi[pannelloP.nodo1-1];
                    n2 = Nodi[pannelloP.nodo2-1];
                    rInt.@set(n1.x, n1.y, n2.x, n2.y,true);
                    res = rInt.interseca(rPan);
                    if (!Object.Equals(res,null))
                    {
                        double newY;
                        double newX= res[0];
                        newY = res[1];
                        bHaSettoSup = true;
                        break;
                    }
                }
            }
            ro = (pannello.orient - 90) * Math.PI / 180;
            rPan.@set(pannello.xg,pannello.yg, pannello.xg + 1000 * Math.Cos(ro), pannello.yg + 1000 * Math.Sin(ro),true);
            for (int p = 1; p <= piano.Pannelli.Count; p++)
            {
                if (p != index)
                {
                    pannelloP = piano.Pannelli[p-1];
                    n1 = Nodi[pannelloP.nodo1-1];
                    n2 = Nodi[pannelloP.nodo2-1];
                    rInt.@set(n1.x, n1.y, n2.x, n2.y,true);
                    res=rInt.interseca(rPan);
                    if (!Object.Equals(res,null))
                    {
                        double newY;
                        double newX = res[0];
                        newY = res[1];
                        bHaSettoInf = true;
                        break;
                    }
                }
            }
            return bHaSettoSup & bHaSettoInf;
        }
        /// <summary>
        /// Looks on the next storey for a panel with nearly the same direction. Orientations are
        /// folded into [-90, 90] and their absolute values must agree within 5, and the panel must
        /// contain the point xs along this panel from the midpoint of its start face. Returns the
        /// first match, or null, and returns null at once for the top storey.
        /// </summary>
        Pannello GetPannelloSup(Pannello pannello, double xs)
        {
            double minDiff=5;
            Piano pianoPrec = Piani[pannello.piano-1];
            if (pannello.piano == Piani.Count)
                return null;
            double xc;
            double yc;
            double alfa1;
            double alfa2;
            Piano pianoSucc=Piani[pannello.piano+1-1];
            xc = (pannello.xv[0] + pannello.xv[3]) / 2;
            yc = (pannello.yv[0] + pannello.yv[3]) / 2;
            double x = xc + xs * Math.Cos(pannello.orient*Math.PI/180);
            double y = yc + xs * Math.Sin(pannello.orient * Math.PI / 180);
            for (int i = 1; i <= pianoSucc.Pannelli.Count; i++)
            {
                Pannello pannelloSup = pianoSucc.Pannelli[i-1];
                alfa1 = pannelloSup.orient;
                alfa2 = pannello.orient;
                if (alfa1 < -90) alfa1 += 180;
                if (alfa1 > 90) alfa1 -= 180;
                if (alfa2 < -90) alfa2 += 180;
                if (alfa2 > 90) alfa2 -= 180;
                if (Math.Abs(Math.Abs(alfa1) - Math.Abs(alfa2)) > minDiff)
                    continue;
                if (IsPointInPoly(4, pannelloSup.xv, pannelloSup.yv, x, y)) 
                    return pannelloSup;
            }
            return null;
        }
        /// <summary>
        /// Height of the top of storey piano above the base: the sum of h for storeys 1 to piano.
        /// Example: heights 3.2 and 3.0 give 6.2 for piano 2; piano 0 gives 0.
        /// </summary>
        double GetQuotaPiano(int piano)
        {
            double quota = 0;
            for (int i = piano; i >= 1; i--)
                quota += Piani[i-1].h;
            return quota;
        }
        /* Ricava il peso specifico della muratura del Pannello */
        double GetPesoMuraturaPannello(int pianoIndex, Pannello pannello)
        {
            // Unit weight of a panel's masonry, reached on storey 1 through the foundation type.
            // It also sets the shared tipoMuratura, whose peso generaSetti reads for panels
            // without openings.
            double peso;
            if (pianoIndex != 1)
            {
                tipoMuratura = TipiMurature[pannello.mat-1];
                peso = tipoMuratura.peso;
            }
            else
            {
                tipoFondazione = TipiFondazioni[pannello.mat-1];
                tipoMuratura = TipiMurature[tipoFondazione.tipom-1];
                peso = tipoMuratura.peso;
            }
            return peso;
        }

        /* Cerca, piano per piano di ogni solaio,  
        * i pannelli a cui possono scaricare */
        void assegnaSolaiAiPannelli()
        {
            // For each storey with floors, decides which floor each panel carries on its left
            // (solaioSx) and right (solaioDx) side. Panel geometry is recomputed and floor
            // coordinates are refreshed from the nodes. A floor matches when it contains the panel
            // centroid, or both corners of one long side. If several floors match the same side,
            // the last one wins.
            bool[] a = new bool[5];
            bool res;
            Nodo n0;
            double dist;

            for (int pIndex = 1; pIndex <= Piani.Count; pIndex++)
            {
                Piano piano = Piani[pIndex - 1];
                if (piano.Solai.Count == 0) continue;
                for (int pan = 1; pan <= piano.Pannelli.Count; pan++)
                {
                    Pannello pannello = piano.Pannelli[pan - 1];
                    // Recomputed here because the side test needs xv, yv, xg, yg and the node axis
                    // xn, yn.
                    pannello.calcGeometry(Nodi.ToArray());

                    pannello.solaioSx = pannello.solaioDx = 0;
                    for (int sol = 1; sol <= piano.Solai.Count; sol++)
                    {
                        var solaio = piano.Solai[sol - 1];
                        for (int i = 1; i <= solaio.nNodi; i++)
                        {
                            n0 = Nodi[solaio.nodi[i - 1] - 1];

                            // The first call appends to coords and coords_i so both lists have one
                            // point per node; later calls overwrite only coords, so coords_i keeps
                            // what CalcolaNodiInterniSolaio last wrote.
                            if (solaio.coords.Count < i)
                            {
                                solaio.coords.Add(new point3D(n0.x, n0.y));
                                solaio.coords_i.Add(new point3D(n0.x, n0.y));
                            }
                            else
                                solaio.coords[i - 1] = new point3D(n0.x, n0.y);
                        }
                        // Sets solaio.xg, yg, which the side test below and
                        // CalcolaNodiInterniSolaio both use.
                        solaio.calcArea(0);

                        // Point-in-floor tests for the panel centroid and its four corners.
                        a[0] = geometry.isPointInArea(solaio.coords.ToArray(), pannello.xg, pannello.yg);
                        a[1] = geometry.isPointInArea(solaio.coords.ToArray(), pannello.xv[0], pannello.yv[0]);
                        a[2] = geometry.isPointInArea(solaio.coords.ToArray(), pannello.xv[1], pannello.yv[1]);
                        a[3] = geometry.isPointInArea(solaio.coords.ToArray(), pannello.xv[2], pannello.yv[2]);
                        a[4] = geometry.isPointInArea(solaio.coords.ToArray(), pannello.xv[3], pannello.yv[3]);

                        res = false;
                        if (a[0]) res = true; // baricentro compreso
                        else if (a[1] && a[2]) res = true;
                        else if (a[3] && a[4]) res = true;
                        if (res)
                        {
                            // The signed distance of the floor centroid from the panel axis
                            // decides the side.
                            retta r = new retta(false);
                            r.@set(pannello.xn[0], pannello.yn[0], pannello.xn[1], pannello.yn[1],false);
                            dist = r.getDistPunto(solaio.xg, solaio.yg);
                            // For panels pointing roughly along +x the positive side is Sx; for
                            // orientations in [90, 270] it is Dx. Reversing a panel's node order
                            // shifts orient by 180 and flips the sign of dist, so the label stays
                            // the same. Orientations from -270 to -90 inclusive, and from 360 up,
                            // match neither branch and leave the panel unassigned.
                            if ((pannello.orient >=0 && pannello.orient  < 90) || (pannello.orient > 270 && pannello.orient < 360) ||
                                (pannello.orient  <0 &&pannello.orient >-90) || (pannello.orient < 0 && pannello.orient <-270))
                            {
                                if ((dist) > 0)
                                {
                                    // A floor whose alfa equals the panel orientation within 0.01
                                    // is stored as a negative index. AppartienePannelloAlSolaio
                                    // only matches positive indices, and
                                    // distribuisciCarichiSolaiAPannelli treats values ≤ 0 as no
                                    // floor, so such a panel gets no load from it.
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01)
                                        pannello.solaioSx = -(sol);
                                    else pannello.solaioSx = sol;
                                }
                                else
                                {
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01)
                                        pannello.solaioDx = -(sol);
                                    else pannello.solaioDx = sol;
                                }
                            }
                            else if (pannello.orient >= 90 && pannello.orient <= 270)
                            {
                                if ((dist) > 0)
                                {
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01) pannello.solaioDx = -(sol);
                                    else pannello.solaioDx = sol;
                                }
                                else
                                {
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01) pannello.solaioSx = -(sol);
                                    else pannello.solaioSx = sol;
                                }
                            }
                        }
                    }
                    addLog(string.Format("     Piano({0}):Pannello({1}) solaio sx={2} dx={3}", pIndex, pan, pannello.solaioSx, pannello.solaioDx), 2);
                }
            }

        }

        /// <summary>
        /// Computes plan dimensions. It sets the node bounding box X1..Y2, and for each storey the
        /// extents DX and DY of all panel vertices, the total pier area and its projections on x
        /// and y (alfa taken as degrees), and the floor area sum. HTot comes last. It must run
        /// after generaSetti, which creates the piers summed here, and it returns at once when
        /// there are no nodes.
        /// </summary>
        void calcDim()
        {
            int i, j, k;
            double xMax, xMin, yMax, yMin;
            double areaSetto_x, areaSetto_y;

            if (Nodi.Count == 0) return;
            xMax = xMin = Nodi[0].x;
            yMax = yMin = Nodi[0].y;
            X1 = Nodi[0].x;
            Y1 = Nodi[0].y;
            X2 = Nodi[0].x;
            Y2 = Nodi[0].y;
            for (i = 1; i <= Nodi.Count; i++)
            {
                var nodo = Nodi[i-1];
                if (nodo.x < X1) X1 = nodo.x;
                if (nodo.y < Y1) Y1 = nodo.y;
                if (nodo.x > X2) X2 = nodo.x;
                if (nodo.y > Y2) Y2 = nodo.y;
            }
            for (i = 1; i <= Piani.Count; i++)
            {
                Piano piano = Piani[i-1];
                // Storeys without panels keep their previous DX, DY and area totals.
                if (piano.Pannelli.Count == 0) continue;
                double x1 =piano.Pannelli[0].xv[0];
                double y1 =piano.Pannelli[0].yv[0];
                double x2 = piano.Pannelli [0].xv[0];
                double y2 = piano.Pannelli[0].yv[0];

                if (i > 0)
                    for (j = 1; j <= piano.Pannelli.Count; j++)
                    {
                        Pannello pannello = piano.Pannelli[j - 1];
                        for (k = 0; k < 4; k++)
                        {
                            if (pannello.xv[k] < x1) x1 = pannello.xv[k];
                            if (pannello.xv[k]>x2) x2 = pannello.xv[k];
                            if (pannello.yv[k] < y1) y1 = pannello.yv[k];
                            if (pannello.yv[k] > y2) y2 = pannello.yv[k];
                        }
                    }

                piano.DX = Math.Abs(x2 - x1);
                piano.DY = Math.Abs(y2 - y1);
                piano.areaSetti = 0;
                piano.areaSettiX = 0;
                piano.areaSettiY = 0;
                for (j = 1; j <= piano.Setti.Count; j++)
                {
                    Setto setto = piano.Setti[j-1];
                    piano.areaSetti += setto.b * setto.t;
                    // Pier length projected on the x axis, times thickness. A pier lying along x
                    // adds its whole area to areaSettiX and nothing to areaSettiY.
                    areaSetto_x = Math.Abs(setto.b * Math.Cos(setto.alfa * Math.PI / 180.0));
                    piano.areaSettiX += areaSetto_x * setto.t;
                    areaSetto_y = Math.Abs(setto.b * Math.Sin(setto.alfa * Math.PI / 180.0));
                    piano.areaSettiY += areaSetto_y * setto.t;
                }
                piano.areaSolai = 0;
                for (j = 1; j <= piano.Solai.Count; j++)
                {
                    var solaio = piano.Solai[j-1];
                    piano.areaSolai += solaio.area;
                }

            }

            Lx = Math.Abs(xMax - xMin);
            Ly = Math.Abs(yMax - yMin);

            HTot = GetQuotaPiano(Piani.Count);
            addLog(string.Format("  # Edificio Lx={0}  Ly={1}  H={2}", Lx, Ly, HTot),2);

        }

        void calcolaRialzi()
        {

        }

        /// <summary>
        /// Returns the panel length L, which verificaSnellezza uses as the stiffening spacing a.
        /// The condition is that one storey panel at least 0.2 thick starts at pannello.nodo1 and
        /// one at least 0.2 thick ends at pannello.nodo2. Otherwise it returns 0, which
        /// verificaSnellezza reads as no stiffening.
        /// </summary>
        double CalcoloIrrigidimentoPannello(Piano piano, Pannello pannello)
        {
            bool presenzaInizio = false, presenzaFine = false;
            for(int p=1;p<=piano.Pannelli.Count;p++)
            {
                Pannello pp=piano .Pannelli[p-1];
                if (pp.nodo1 == pannello.nodo1 && pp.spessore >= 0.2)
                    presenzaInizio = true;
                if (pp.nodo2 == pannello.nodo2 && pp.spessore >= 0.2)
                    presenzaFine = true;
            }
            if (presenzaInizio && presenzaFine)
                return pannello.L ;

            return 0;
        }

        /// <summary>
        /// Rebuilds each storey's piers (SettoMurario) and opening strips (SettoApertura) from its
        /// panels. A panel without openings becomes one pier over its full length. Otherwise
        /// openings are taken in list order, expected to be increasing x. Each adds the pier from
        /// the previous opening's right edge (or the panel start) to its own left edge, then a
        /// strip over itself; a last pier runs to the panel end. Example: L = 5 and one opening of
        /// width 1 at x = 2 give piers over [0, 1.5] and [2.5, 5] and a strip centred at 2.
        /// </summary>
        void generaSetti()
        {
            double xc = 0.0, yc = 0.0, d;
            double la = 0.0;
            double xa1 = 0.0;
            double xa2;
            double dx, h = 0.0;
            double xs, ys;
            SettoMurario setto;
            SettoApertura setto1;
            Apertura ap = null;
            Apertura oldAp = null;
            TipoApertura aT = null;
            TipoApertura oldaT = null;

            for (int pIndex = 1; pIndex <= Piani.Count; pIndex++)
            {
                d = 0;
                Piano piano = Piani[pIndex-1];

                // Clearing means every pier object is new on each call, so all per-combination
                // values start from zero.
                piano.Setti.Clear();
                piano.SettiApertura.Clear();

                for (int p=1;p<=piano.Pannelli.Count; p++)
                {
                    Pannello pannello = piano.Pannelli[p-1];
                    oldAp = null;
                    oldaT = null;
                    pannello.LApe = 0;
                    xa2 = 0;
                    // Also leaves tipoMuratura set to this panel's masonry; the branch for panels
                    // without openings reads its peso.
                    double peso = GetPesoMuraturaPannello(pIndex, pannello);
/*senza aperture*/
                    if (pannello.Aperture.Count == 0)
                    {
                        dx = pannello.L;
                        // A zero-length panel raises an exception through SetError.
                        if (dx == 0)
                            SetError("Errore interno: lunghezza del pannello nulla");
                        pannello.orient = geometry.calcAngle(pannello.xn[0], pannello.yn[0], pannello.xn[1], pannello.yn[1]);
                        xs = dx / 2;
                        ys = 0;
                        // The pier centre is at mid-length on the panel axis (ys = 0), measured
                        // from vertex 0 along orient.
                        TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient, xs, ys, ref xc, ref yc);
                        setto = new SettoMurario(
                                                p,
                                                dx,
                                                pannello.spessore,
                                                xc,
                                                yc
                          );
                        setto.xp = 0;
                        setto.piano = pIndex;
                        setto.b = Math.Abs(dx);
                        setto.t = pannello.spessore;
                        setto.alfa = pannello.orient;
                        setto.h = pannello.h;
                        setto.h1 = pannello.h1;
                        setto.h2 = pannello.h2;
                        setto.area = setto.t * setto.b;
                        setto.SApe = 0;
                        // Self weight = unit weight · thickness · length · mean end height. Only
                        // slots 0 and 1 (statica and SLV) are filled.
                        setto.Pp[0] = setto.Pp[1] = tipoMuratura.peso*setto.t * (setto.b * (setto.h2+setto.h1)/2);
                        setto.t1 = setto.t;
                        setto.a = CalcoloIrrigidimentoPannello(piano, pannello);
                        piano.Setti.Add(setto);
                        setto.index = piano.Setti.Count;

                    }
                    else
                    { 
                        /* crea setti non forati e setti forati  */
                        la = 0;
                        setto = null;
                        pannello.orient = geometry.calcAngle(pannello.xn[0], pannello.yn[0], pannello.xn[1], pannello.yn[1]);
                        for (int i = 1; i <= pannello.Aperture.Count; i++)
                        {
                            ap = pannello.Aperture[i-1];
                            int index = ap.tipo;
                            aT = TipiAperture[index];
                            // LApe adds up the total opening width of the panel.
                            pannello.LApe += aT.B;
                            if (i == 1) xa1 = 0;
                            else xa1 = la;
                            // xa2 is this opening's left edge and la its right edge, which becomes
                            // the start of the next pier.
                            xa2 = ap.x - aT.B / 2;
                            la = aT.B / 2 + ap.x;
                            dx = xa2 - xa1;
                            // An opening that touches the previous one leaves a zero-width pier
                            // and stops the calculation with an exception.
                            if (dx == 0)
                                SetError("Errore nella disposizione delle aperture nel piano: " + pIndex.ToString() + " pannello: " + p.ToString());
                            xs = xa1 + dx / 2;
                            // Piers between openings are centred at mid-thickness (ys = t/2),
                            // while a pier of a panel without openings lies on the axis.
                            ys = pannello.spessore / 2;
                            TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient, xs, ys, ref xc, ref yc);
                            setto = new SettoMurario(
                                    p,
                                    dx,
                                    pannello.spessore,
                                    xc, yc);
                            setto.piano = pIndex;
                            setto.b = Math.Abs(dx);
                            setto.t = pannello.spessore;
                            setto.h = pannello.h;
                            // Height slope along the panel. Each pier's h1 and h2 are interpolated
                            // from the panel end heights, and the last pier reuses this slope.
                            h = (pannello.h2 - pannello.h1) / pannello.L;
                            setto.h1 = pannello.h1 + h * xa1;
                            setto.h2 = pannello.h1 + h * xa2;
                            setto.xp = xa1;
                            setto.area = setto.t * setto.b;
                            setto.alfa = pannello.orient;
                            setto.Pp[0] = setto.Pp[1] = peso*setto.t * (setto.b * (setto.h2+setto.h1)/2);
                            if (d != 0)
                                setto.SApe = d / 2;
                       
                            // SApe ends up as half of (storey height - opening height) · opening
                            // width for the opening just right of this pier.
                            d = (piano.h - aT.H) * aT.B;
                            setto.SApe = d / 2;
                            setto.t1 = setto.t;
                            setto.a = CalcoloIrrigidimentoPannello(piano, pannello);

                            // Balcony links: the pier left of a balcony opening gets apeBSucc, and
                            // the pier right of it gets apeBPrec.
                            // distribuisciCarichiVerticaliSuiSetti turns these into balcony loads
                            // on the piers of the storey below.
                            if (aT.bBalcone)
                            {
                                    setto.apeBSucc = ap;
                            }
                            if (oldaT != null && oldaT.bBalcone)
                            {
                                setto.apeBPrec = oldAp;
                            }

                            piano.Setti.Add(setto);
                            setto.index = piano.Setti.Count;

                            /* crea il setto in corrispondenza dell'apertura */
                            TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient, ap.x, pannello.spessore / 2, ref xc, ref yc);
                            
                            setto1 = new SettoApertura(
                                    p,
                                    aT.B,
                                    pannello.spessore,
                                    xc, yc);
                            setto1.piano = pIndex;
                            setto1.xp=ap.x;
                            // Flanking piers as 1-based positions in piano.Setti: the pier just
                            // added on the left and the next one to be added on the right. This
                            // holds because the next pass of the loop, or the final pier, always
                            // appends next.
                            setto1.setto1 = piano.Setti.Count;
                            setto1.setto2 = piano.Setti.Count+1;
                            setto1.t = pannello.spessore;
                            setto1.area = setto1.t * setto1.b;
                            setto1.alfa = pannello.orient;
                            // Weight of the masonry above the opening: unit weight · t · B · mean
                            // of (end height - opening height - ap.h). Example: end heights of
                            // 3.0, H = 1.2 and ap.h = 0.9 give a band 0.9 high.
                            setto1.PpSup = peso*setto.t * aT.B*(setto.h1-aT.H-ap.h +(setto.h2-aT.H-ap.h))/2;
                            // Weight of the masonry below the opening, ap.h high.
                            setto1.PpInf = peso * ap.h * aT.B * setto.t;
                            setto1.h = pannello.h;
                            setto1.h1 = pannello.h1 + h * (ap.x - aT.B / 2);
                            setto1.h2 = pannello.h1 + h * (ap.x + aT.B / 2);
                            setto1.alfa = pannello.orient;
                            setto1.hd = ap.h;
                            setto1.ha = aT.H;
                            piano.SettiApertura.Add(setto1);
                            setto1.index = piano.SettiApertura.Count;
                            oldAp = ap;
                            oldaT = aT;

                        }

                            /* Ultimo pannello (da aperture a fine) */
                            xa1 = la;
                            // Final pier, from the last opening's right edge to the panel end; aT
                            // and ap still refer to that last opening.
                            xa2 = pannello.L;
                            dx = xa2 - xa1;
                            xs = xa1 + dx / 2;
                            ys = pannello.spessore / 2;
                            TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient, xs, ys, ref xc, ref yc);
                            setto = new SettoMurario(p, dx, pannello.spessore, xc, yc);

                        setto.piano = pIndex;
                        setto.xp = xa1;
                        setto.b = Math.Abs(dx);
                        setto.t = pannello.spessore;
                        setto.h = pannello.h;
                        setto.h1 = pannello.h1 + h * xa1;
                        setto.h2 = pannello.h1 + h * xa2;
                        setto.area = setto.t * setto.b;
                        setto.alfa = pannello.orient;
                        setto.Pp[0] = setto.Pp[1] = peso*setto.t * (setto.b * (setto.h2+setto.h1)/2);
                        setto.t1 = setto.t;

                        if (aT.bBalcone)
                        {
                                setto.apeBPrec = ap;
                        }
                        setto.a = CalcoloIrrigidimentoPannello(piano, pannello);
                        piano.Setti.Add(setto);
                        setto.index = piano.Setti.Count;

                    }
                    
                }
                // Each first-storey pier also gets a foundation footprint 0.2 wider and 0.2 longer
                // than itself. verificaFondazioni and the footprint inertias in
                // baricentroMasseERigidezze use it.
                if (pIndex == 1)
                {
                    /* dimensioni dell'area di fondazione, per i setti con e senza aperture */
                    foreach (SettoMurario s in piano.Setti)
                    {
                        s.B = s.t + 0.2;
                        s.Lf = s.b + 0.2;
                    }
                }
                addLog(string.Format("     Piano({0}): {1} pannelli esistenti {2} setti creati {3} setti apertura creati", pIndex, piano.Pannelli.Count, piano.Setti.Count, piano.SettiApertura.Count), 2);

            }
        }
        /* Unificato a JS */
        void generaPareti()
        {
            int i;
            Parete parete;
            Piano piano = Piani[0];
            if (piano.Pannelli.Count == 0)
                SetError("Non esistono pannelli in fondazione");
            piano.Pareti.Clear();
            /* azzerano parete associata */
            for (i = 1; i <= piano.Pannelli.Count; i++)
                piano.Pannelli[i-1].parete = 0;

            i = 1;
            do
            {
                parete = new Parete();
                piano.Pareti.Add(parete);

                parete.AddPannello(piano, i);
                while (parete.AddPannello(piano));

                parete.bPerimetrale = true;
                for (int p = 1; p <= parete.Pannelli.Count;p++) 
                {
                    int index = p-1;
                    Pannello pannello = piano.Pannelli[index-1];

                    if (!IsNodoPerimetrale(Nodi[pannello.nodo1-1]))
                    {
                        parete.bPerimetrale = false;
                        break;
                    }
                    if (!IsNodoPerimetrale(Nodi[pannello.nodo2-1]))
                    {
                        parete.bPerimetrale = false;
                        break;
                    }
                    if (IsPannelloInterno(piano, index))
                    {
                        parete.bPerimetrale = false;
                        break;
                    }
                }


                i = 0;
                for (int j = 1; j <= piano.Pannelli.Count;j++ )
                    if (piano.Pannelli[j-1].parete == 0)
                    {
                        i = j;
                        break;
                    }
            }
            while (i != 0);

            for (int p = 2; p <= Piani.Count; p++)
            {
                piano = Piani[p-1];

                Piano pianoPrec = Piani[p-2];
                piano.Pareti.Clear();

                for (int sup = 1; sup <= pianoPrec.Pareti.Count; sup++)
                {
                    parete = pianoPrec.Pareti[sup-1];
                    Parete newParete = new Parete();
                    /* test su ogni pannello della parete, determina i pannelli sovrastanti */
                     for (int p2=1;p2<=parete.Pannelli.Count;p2++)
                     {
                         
                        int pannIndex= p2-1;
                        if(pannIndex==0) continue;
                        Pannello pannello = pianoPrec.Pannelli[pannIndex-1];
                        pannello.piano = p - 1;
                        double dxPannello = pannello.L / 10;
                        double xs = dxPannello;
                        while (xs < pannello.L)
                        {
                            GetPannelloSup(pannello, xs);
                            xs += dxPannello;
                        };
                     }
                    piano.Pareti.Add(newParete);
                }
            }
        }
        /* Restituisce 1 se il solaio é collegato al lato sx del pannello,
         * 2 se é collegato a dx, 0 se non é collegato a nessuno dei due lati */
        public int AppartienePannelloAlSolaio()
        {
            // The floor's number is its 1-based position in the shared piano.Solai. The negative
            // markers that assegnaSolaiAiPannelli sets for floors parallel to the panel never
            // equal it.
            int solIndex = piano.Solai.IndexOf(solaio) + 1;
            if (pannello.solaioSx == solIndex)
                return 1;
            if (pannello.solaioDx == solIndex)
                return 2;
            return 0;
        }

        /* Imposta la linea corrispondente al primo travetto, partendo dal nodo del solaio
        * più distante dal baricentro, e ne calcola la lunghezza tra i pannelli intersecati */



        public void CercaPrimoTravetto()
        {
            // Places the first joist line of the shared solaio and measures it. The start node is
            // the one farthest left of the centroid when alfa is 90; otherwise it is the node
            // farthest from the centroid among those below it, or the first node if none
            // qualifies. The line passes through that node in direction alfa (degrees) and spans
            // every panel. Each panel of the floor gets flag_inttrav 1 if crossed, and travetto.L
            // is the distance from the first crossing to the last.
            double x1, y1, x2, y2, Lmax;
            double xInt=0.0, yInt=0.0;
            double xverPrec=0, yverPrec=0;
            double numInt = 0;


/* determina il punto di inizio della retta del travetto posizionandosi sul nodo
* più distante dal baricentro */
            nodo=Nodi[solaio.nodi[0]-1];
            x1 = nodo.x;
            y1 = nodo.y;
            double a;
            a = 0.0;
            Lmax = 0;
            for (int i = 2; i <= solaio.nNodi; i++)
            {
                nodo = Nodi[solaio.nodi[i-1]-1];
                if (solaio.alfa == 90)
                {
                    a = solaio.xg - nodo.x;
                    if (nodo.x < solaio.xg && a > Lmax)
                    {
                        x1 = nodo.x;
                        y1 = nodo.y;
                        Lmax = a;
                    }
                }
                else
                {
                    a = Math.Sqrt(Math.Pow(Math.Abs(nodo.y - solaio.yg), 2) + Math.Pow(Math.Abs(nodo.x - solaio.xg), 2));
                    if (nodo.y < solaio.yg && a > Lmax)
                    {
                        x1 = nodo.x;
                        y1 = nodo.y;
                        Lmax = a;
                    }
                }
            }

            // Guards against a caller having set the public field to null; init creates it.
            if (travetto==null)
                travetto = new Travetto();
            /* determina gli estremi della linea, sono distanti da xv,yv in funzione dell'ingombro del solaio 
             * in modo da intersecare tutti i pannelli e mantenere la retta dell'inclinazione del solaio
             */
            double maxDist = GetXYMaxDist() * 1.2;
            // The line reaches 1.2 times the floor's largest bounding-box side each way from the
            // start node. alfa 90 and 0 are set without the tangent, which is unbounded at 90.
            if (solaio.alfa == 90)
                travetto.Set(x1, y1 - maxDist, x1, y1 + maxDist);
            else if (solaio.alfa == 0)
                travetto.Set(x1 - maxDist, y1, x1 + maxDist, y1);
            else
                travetto.Set(x1 - maxDist, y1 - maxDist * Math.Tan(solaio.alfa * Math.PI / 180), x1 + maxDist, y1 + maxDist * Math.Tan(solaio.alfa * Math.PI / 180));
            travetto.L=0;
            /* lungo il primo travetto cerca i travetti cui sono collegati i pannelli del piano
             * determinando i punti di intersezione con i pannelli */
            for (int p = 1; p <= piano.Pannelli.Count;p++)
            {
                pannello = piano.Pannelli[p-1];
                // Only panels that carry this floor on one side are tested.
                if (AppartienePannelloAlSolaio() > 0)
                {
                    /* il pannello appartiene al solaio */
                    nodo=Nodi[pannello.nodo1-1];
                    x1 = nodo.x;
                    y1 = nodo.y;
                    nodo=Nodi[pannello.nodo2-1];
                    x2 = nodo.x;
                    y2 = nodo.y;
                    /* x1,y1 e x2,y2 sono le coordinate dei nodi del pannello */
                    if (IntersecaSegmenti(travetto.x1, travetto.y1, travetto.x2, travetto.y2, x1, y1, x2, y2, ref xInt, ref yInt))
                    {
                       pannello.flag_inttrav=1;
                        /* xInt e yInt sono le coordinate dell'intersezione tra il pannello e travetto */

                        if (numInt == 0)
                        {
                            xverPrec = xInt;
                            yverPrec = yInt;
                            numInt++;
                        }
                        else
                        {
                            // Measured from the first crossing, so with more than two crossings it
                            // ends at the last panel in list order.
                            travetto.L = Math.Sqrt(Math.Pow(xInt-xverPrec, 2) + Math.Pow(yInt-yverPrec, 2));
                            numInt++;
                        }
                    }
                    else
                    {
                        pannello.flag_inttrav = 0;
                    }
                }
            }

        }
        /*ritorna la linea successiva al travetto, tengo conto della pendenza del solaio  */
        public bool CercaSuccessivoTravetto()
        { 
            // Shifts the joist line by 0.5, along x when alfa is 90 and along y otherwise, then
            // clears L and recomputes crossings as CercaPrimoTravetto does. Returns false once the
            // line crosses no panel of the floor, which ends the sweep in
            // distribuisciCarichiSolaiAPannelli.
            double x1, y1, x2, y2;
            double xInt = 0.0, yInt = 0.0;
            double xverPrec = 0.0, yverPrec = 0.0;
            double numInt;


            if (solaio.alfa == 90)
                travetto.SetParallelo(0.5, 0);
            else if (solaio.alfa == 0)
                travetto.SetParallelo(0, 0.5);
            else
                travetto.SetParallelo(0, 0.5);
            travetto.L=0;
            numInt=0;
            for (int p = 1; p <= piano.Pannelli.Count; p++)
            {
                pannello = piano.Pannelli[p-1];
                int ok = AppartienePannelloAlSolaio();
                if (ok > 0)
                {
                    /* il pannello appartiene al solaio */
                    nodo=Nodi[pannello.nodo1-1];
                    x1 = nodo.x;
                    y1 = nodo.y;
                    nodo=Nodi[pannello.nodo2-1];
                    x2 = nodo.x;
                    y2 = nodo.y;
                    if (IntersecaSegmenti(travetto.x1, travetto.y1, travetto.x2, travetto.y2, x1, y1, x2, y2, ref xInt, ref yInt))
                    {
                        pannello.flag_inttrav = 1;
                        if (numInt == 0)
                        {
                            xverPrec = xInt;
                            yverPrec = yInt;
                            numInt++;
                        }
                        else
                        {
                            travetto.L = Math.Sqrt( Math.Pow (xInt- xverPrec, 2) +  Math.Pow (yInt - yverPrec, 2));
                            numInt++;
                        }
                    }
                    else
                    {
                        pannello.flag_inttrav = 0;
                    }
                }
            }

            if (numInt > 0)
                return  true ;
            else
                return false;
        }
        /// <summary>
        /// Shares the current line among the floor's panels it crosses: each adds solaio.area ·
        /// travetto.L / count to areaSx or areaDx, by side. Every panel of the floor then has its
        /// flag cleared for the next line. After the sweep, dividing by the summed line lengths
        /// turns these into area shares. Example: two panels crossed by every line each end with
        /// area / 2.
        /// </summary>
        public void DistribuisciCaricoTravettoSolaioSuPannelli()
        {
            int i;
            int contaNumIntTrPan = 0;
            for (i = 1; i <= piano.Pannelli.Count;i++)
            {
                pannello = piano.Pannelli[i-1];
                if (AppartienePannelloAlSolaio() > 0 &&   pannello.flag_inttrav == 1 ) contaNumIntTrPan++;
            }

            if (contaNumIntTrPan == 0) return;
            for(int p = 1; p <= piano.Pannelli.Count; p++)
            {
                pannello = piano.Pannelli[p-1];
                int k;
                if ((k = AppartienePannelloAlSolaio()) == 0) continue;
                if (pannello.flag_inttrav == 1)
                {
                    if (k == 1)
                        pannello.areaSx += solaio.area * travetto.L / contaNumIntTrPan;
                    else if (k == 2)
                        pannello.areaDx += solaio.area * travetto.L / contaNumIntTrPan;
                }
                pannello.flag_inttrav = 0;
            }
        }

        /* distribuisce i carichi dei solai ai pannelli */
        void distribuisciCarichiSolaiAPannelli(combinazione cmb)
        {
            // First stage of each combination. For every storey it resets tributary areas; then
            // for each floor it finds the inner corners, the inner area and the loads q and qs,
            // and sweeps joist lines to split the area among its panels. Finally each panel side
            // takes the load of its floor. Sets the shared piano, solaio, pannello and nodo fields
            // along the way.
            int  curCmb = (int)cmb;
            for (int pIndex =1; pIndex<=Piani.Count;pIndex++)
            {
                addLog("   Piano:" + pIndex.ToString(),2);
                piano = Piani[pIndex - 1];
                for (int p = 1; p <= piano.Pannelli.Count; p++)
                {
                    piano.Pannelli[p-1].areaSx = piano.Pannelli[p-1].areaDx = 0;
                }
                for (int s = 1; s <= piano.Solai.Count; s++)
                {
                    addLog("    Solaio:" + s.ToString(),2);
					solaio=piano.Solai[s-1];
                    // The inner corners need the outer centroid from assegnaSolaiAiPannelli.
                    // calcArea(1) then replaces area and the centroid with those of the inner
                    // polygon.
                    CalcolaNodiInterniSolaio();
                    solaio.calcArea(1);
                    // Solaio.tipo is a 0-based index into TipiImpalcati.
                    tipoImpalcato=TipiImpalcati[solaio.tipo];
                    // q = (pp + sp)·factor + sa·factor, and qs reduces the variable part by rs.
                    // Example with pp 3, sp 1, sa 2 and rs 0.3: statica gives q = 4·1.4 + 2·1.4 =
                    // 8.4; SLV gives q = 6 and qs = 4 + 0.6 = 4.6.
                    solaio.q[curCmb] = (tipoImpalcato.pp + solaio.sp) * GetFQ(metodo_calcolo, curCmb, FQ.Perm) +
                                     solaio.sa * GetFQ(metodo_calcolo, curCmb, FQ.Acc);
                    solaio.qs[curCmb]= (tipoImpalcato.pp + solaio.sp) * GetFQ(metodo_calcolo, curCmb, FQ.Perm)
                                        + (solaio.sa * GetFQ(metodo_calcolo, curCmb,FQ.Acc) * solaio.rs);
                    addLog(string.Format("     -area={0:0.##} q={1:0.##} qs={2:0.##}",solaio.area,solaio.q[curCmb],solaio.qs[curCmb]),2);
                    solaio.SumLtrav =0;
                    CercaPrimoTravetto();
                    solaio.SumLtrav += travetto.L;
                    DistribuisciCaricoTravettoSolaioSuPannelli();
                    // Each step moves the line by 0.5 until it crosses no panel; each line's
                    // length is added to SumLtrav.
                    while (CercaSuccessivoTravetto())
                    {
                        solaio.SumLtrav += travetto.L;
                        DistribuisciCaricoTravettoSolaioSuPannelli();
                    }
                    // Dividing by the summed line lengths makes areaSx and areaDx each panel's
                    // tributary area from floor s. A zero sum leaves the raw totals.
                    if (piano.Solai.Count > 0)
                    {
                        for (int p = 1; p <= piano.Pannelli.Count; p++)
                        {
                            pannello=piano.Pannelli[p-1];
                            if (pannello.solaioSx == s && solaio.SumLtrav != 0)
                                pannello.areaSx /= solaio.SumLtrav;
                            else if (pannello.solaioDx == s && solaio.SumLtrav != 0)
                                pannello.areaDx /= solaio.SumLtrav;
                        }
                    }
                }
                // Each panel side takes the full q of its floor, not qs, for this combination.
                // Unassigned or negative sides get 0.
                for (int p = 1; p <= piano.Pannelli.Count; p++)
                {
                    pannello=piano.Pannelli[p-1]; 
                    if (pannello.solaioSx <= 0)
                        pannello.qsSx[curCmb] = 0;
                    else
                        pannello.qsSx[curCmb] = piano.Solai[pannello.solaioSx-1].q[curCmb];
                    if (pannello.solaioDx <= 0)
                        pannello.qsDx[curCmb] = 0;
                    else
                        pannello.qsDx[curCmb] = piano.Solai[pannello.solaioDx-1].q[curCmb];
                }
            }
        }

        /// <summary>
        /// Second stage: axial loads of piers and strips, storey by storey from the top down, so
        /// the base loads Nb of the storey above already exist when a lower pier collects them.
        /// Floor loads arrive as q · tributary area · b/L, and loads from above through
        /// ConfrontaSetti overlaps. Strip loads are then split between their flanking piers, and
        /// each pier's top (Nt), mid-height (Nc) and base (Nb) loads are summed.
        /// </summary>
        void distribuisciCarichiVerticaliSuiSetti(combinazione cmb)
        {
            int curCmb = (int)cmb;

            for (int pIndex = Piani.Count; pIndex >= 1; pIndex--)
            {
                piano = Piani[pIndex - 1];
                Piano pianoSup;
                for (int j = 1; j <= piano.Setti.Count; j++)
                {
                    SettoMurario setto = piano.Setti[j-1];
                    // The strip loop further down adds into these, so they are cleared before any
                    // strip on this storey is processed.
                    setto.PesoApe[curCmb] = 0;
                    setto.PesoApeN1[curCmb] = 0;
                }
                double area = 0.0;
                for (int j = 1; j <= piano.Setti.Count; j++)
                {
                    SettoMurario setto = piano.Setti[j-1];
                    pannello = piano.Pannelli[setto.pan-1];
                    // The floor load on each side is shared among the panel's piers in proportion
                    // to their length, b/L.
                    if (pannello.L > 0)
                        setto.N2s[curCmb] = pannello.qsSx[curCmb] * pannello.areaSx * (setto.b / pannello.L);
                    else
                        setto.N2s[curCmb] = 0;
                    if (pannello.L > 0)
                        setto.N2d[curCmb] = pannello.qsDx[curCmb] * pannello.areaDx * (setto.b / pannello.L);
                    else
                        setto.N2d[curCmb] = 0;
                    setto.N1[curCmb] = 0;
                    setto.Nbalc[curCmb] = 0;
                    setto.N1Ape[curCmb] = 0;
                    // The top storey has nothing above it, so only floor loads reach its piers.
                    if (pIndex < Piani.Count)
                    {
                        pianoSup = Piani[pIndex+1-1];
                        for (int k = 1; k <= pianoSup.Setti.Count;k++ )
                        {
                            SettoMurario setto1 = pianoSup.Setti[k-1];
                            // Only upper piers with the same orientation, within 1e-4, can rest on
                            // this one.
                            if (Math.Abs(setto.alfa - setto1.alfa) > 0.0001) continue;
                            int conf = ConfrontaSetti(setto, setto1, ref area);
                            // The overlap area is capped at the upper pier's own area before it
                            // scales that pier's load.
                            if(setto1.area!=0)
                            {
                                if(setto1.area<area) area=setto1.area;
                                switch(conf)
                                {
                                      // Case 1, the upper pier wholly on this one: its whole base
                                      // load comes down, plus half the factored load of any
                                      // balcony next to it. The balcony area is (Lx1_b +
                                      // Lx2_b)·La_b.
                                      case 1:
                                             setto.N1[curCmb] += setto1.Nb[curCmb];
                                             if(setto1.apeBPrec!=null)
                                             {
                                                 TipoApertura tipoApe=TipiAperture[setto1.apeBPrec.tipo];
                                                 double lApe = (tipoApe.Lx1_b + tipoApe.Lx2_b) * tipoApe.La_b;
                                                 double bal = (tipoApe.Pp_b + tipoApe.Sp_b) * GetFQ(metodo_calcolo, curCmb, FQ.Perm) +
                                                 tipoApe.Sa_b * GetFQ(metodo_calcolo, curCmb, FQ.Acc) * tipoApe.Rsa_b;
                                                 setto.Nbalc[curCmb] += bal * lApe / 2;
                                                 setto.lBalc = tipoApe.La_b;
                                             }
                                             if(setto1.apeBSucc!=null)
                                             {
                                                 TipoApertura tipoApe=TipiAperture[setto1.apeBSucc.tipo];
                                                 double lApe = (tipoApe.Lx1_b + tipoApe.Lx2_b) * tipoApe.La_b;
                                                 double bal = (tipoApe.Pp_b + tipoApe.Sp_b) * GetFQ(metodo_calcolo, curCmb, FQ.Perm) +
                                                 tipoApe.Sa_b * GetFQ(metodo_calcolo, curCmb, FQ.Acc) * tipoApe.Rsa_b;
                                                 setto.Nbalc[curCmb] += bal * lApe / 2;
                                                 setto.lBalc = tipoApe.La_b;
                                             }
                                            setto.settoSup = setto1;
                                             break;
						                                  
                                        // Case 2, partial overlap: the load and the balcony share
                                        // are scaled by overlap area / upper pier area.
                                        case 2:
                                            setto.N1[curCmb] += setto1.Nb[curCmb] * area / setto1.area;
                                            if(setto1.apeBPrec!=null)
                                            {
                                                 TipoApertura tipoApe=TipiAperture[setto1.apeBPrec.tipo];
                                                 double lApe = (tipoApe.Lx1_b + tipoApe.Lx2_b) * tipoApe.La_b;
                                                 double bal = (tipoApe.Pp_b + tipoApe.Sp_b) * GetFQ(metodo_calcolo, curCmb, FQ.Perm) +
                                                 tipoApe.Sa_b * GetFQ(metodo_calcolo, curCmb, FQ.Acc) * tipoApe.Rsa_b;
                                                 setto.Nbalc[curCmb] += bal * (area/setto1.area) * lApe / 2;
                                                 setto.lBalc = tipoApe.La_b;
                                            }
                                            if(setto1.apeBSucc!=null)
                                            {
                                                 TipoApertura tipoApe=TipiAperture[setto1.apeBSucc.tipo];
                                                 double lApe = (tipoApe.Lx1_b + tipoApe.Lx2_b) * tipoApe.La_b;
                                                 double bal = (tipoApe.Pp_b + tipoApe.Sp_b) * GetFQ(metodo_calcolo, curCmb, FQ.Perm) +
                                                 tipoApe.Sa_b * GetFQ(metodo_calcolo, curCmb, FQ.Acc) * tipoApe.Rsa_b;
                                                 setto.Nbalc[curCmb] += bal * (area/setto1.area) * lApe / 2;
                                                 setto.lBalc = tipoApe.La_b;
                                            }
                                            setto.settoSup = setto1;
                                             
                                              break;
                                        // Case 3 stops the calculation with an exception.
                                        case 3:
                                              SetError("il setto inferiore è contenuto in quello superiore");
                                              break;
                                        case 0:
                                              break;
                                 }

                            }
                        }
                        // Opening strips above contribute the weight of the masonry below their
                        // openings, in full or scaled by the overlap.
                        for (int k = 1; k <= pianoSup.SettiApertura.Count; k++)
                        {
                            SettoApertura setto2 = pianoSup.SettiApertura[k-1];
                            if (Math.Abs(setto.alfa - setto2.alfa) > 0.0001)
                                continue;
                            int conf = ConfrontaSetti(setto, setto2, ref area);
                            switch (conf)
                            {
                                case 0:
                                    break;
                                case 1:
                                    setto.N1Ape[curCmb] += setto2.PpInf;
                                    break;

                                case 2:
                                    setto.N1Ape[curCmb] += setto2.PpInf * area / setto2.area;
                                    break;
                                case 3:
                                    {
                                        SetError("il setto inferiore è contenuto in quello superiore");
                                        break;
                                    }
                                default:
                                    break;

                            }

                        }
                    }
                }
                /*calcolo dei carichi dei setti apertura*/
                area = 0;
                // Strips collect loads from above the same way piers do, except that a case 3
                // result against an upper pier is skipped instead of raising an error.
                for (int j = 1; j <= piano.SettiApertura.Count; j++)
                {
                    SettoApertura setto = piano.SettiApertura[j-1];
                    pannello = piano.Pannelli[setto.pan-1];
                    if (pannello.L > 0)
                        setto.N2s[curCmb] = pannello.qsSx[curCmb] * pannello.areaSx * (setto.b / pannello.L);
                    else
                        setto.N2s[curCmb] = 0;
                    if (pannello.L > 0)
                        setto.N2d[curCmb] = pannello.qsDx[curCmb] * pannello.areaDx * (setto.b / pannello.L);
                    else
                        setto.N2d[curCmb] = 0;
                    setto.N1[curCmb] = 0;
                    setto.N1Ape[curCmb] = 0;
                    if (pIndex < Piani.Count)
                    {
                        pianoSup = Piani[pIndex+1-1];
                        for (int k = 1; k <= pianoSup.Setti.Count; k++)
                        {
                            SettoMurario setto1 = pianoSup.Setti[k-1];
                            if (Math.Abs(setto.alfa - setto1.alfa) > 0.0001)
                                continue;
                            int conf = ConfrontaSetti(setto, setto1, ref area);
                            switch (conf)
                            {
                                case 0:
                                    break;
                                case 3:
                                    break;

                                case 1:
                                    setto.N1[curCmb] += setto1.Nb[curCmb];
                                    break;
                                case 2:
                                    setto.N1[curCmb] += setto1.Nb[curCmb] * area / setto1.area;
                                    break;
                                default:
                                    break;
                            }
                        }

                        for (int k = 1; k <= pianoSup.SettiApertura.Count;k++ )
                        {
							SettoApertura setto2=pianoSup.SettiApertura[k-1];
                            if (Math.Abs(setto.alfa - setto2.alfa) > 0.0001)
                                continue;
                            int conf = ConfrontaSetti(setto, setto2, ref area);
                            switch (conf)
                            {
                                case 0:
                                    {
                                        break;
                                    }
                                case 1:
                                    {
                                        setto.N1Ape[curCmb] += setto2.PpInf;
                                        break;
                                    }
                                case 2:
                                    {
                                        setto.N1Ape[curCmb] += setto2.PpInf * area / setto2.area;
                                        break;
                                    }
                                case 3:
                                    {
                                        SetError("il setto inferiore è contenuto in quello superiore");
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                }

                /* ciclo for Setti Apertura: ripartisce i carichi sui setti laterali */
                for (int j = 1; j <= piano.SettiApertura.Count; j++)
                {
                    SettoMurario setto1;
                    SettoMurario setto2;

                    // Each strip passes the masonry above its opening to PesoApe and everything it
                    // carries to PesoApeN1. The load goes half to each flanking pier, or all to
                    // the one that exists. Example: PpSup = 6 with both piers present adds 3 to
                    // each.
                    SettoApertura setto =piano.SettiApertura[j-1];
                    if (setto.setto1 != 0)
                        setto1 = piano.Setti[setto.setto1-1];
                    else
                        setto1 = null;
                    if (setto.setto2 != 0)
                        setto2 = piano.Setti[setto.setto2-1];
                    else
                        setto2 = null;

                    if (setto1 != null && setto2 != null)
                    {
                        setto1.PesoApe[curCmb] += setto.PpSup / 2; // i due setti laterali si ripartiscono il carico
                        setto1.PesoApeN1[curCmb] += setto.N1[curCmb] / 2 + setto.N1Ape[curCmb] / 2 +
                                                    (setto.N2s[curCmb] / 2 + setto.N2d[curCmb] / 2);

                        setto2.PesoApe[curCmb] += setto.PpSup / 2;
                        setto2.PesoApeN1[curCmb] += setto.N1[curCmb] / 2 + setto.N1Ape[curCmb] / 2 +
                                                    (setto.N2s[curCmb] / 2 + setto.N2d[curCmb] / 2);
                    }
                    else if (setto1 != null)
                    {
                        setto1.PesoApe[curCmb] += setto.PpSup;
                        setto1.PesoApeN1[curCmb] += setto.N1[curCmb] + setto.N1Ape[curCmb] + (setto.N2s[curCmb] + setto.N2d[curCmb]);
                    }
                    else if (setto2 != null)
                    {
                        setto2.PesoApe[curCmb] += setto.PpSup;
                        setto2.PesoApeN1[curCmb] += setto.N1[curCmb] + setto.N1Ape[curCmb] + (setto.N2s[curCmb] + setto.N2d[curCmb]);
                    }
                }
                /*calcolo dei pesi complessivi sommando su ogni setto */
                piano.Nb[curCmb] = 0;
                for (int j = 1; j <= piano.Setti.Count; j++)
                {
                    SettoMurario setto = piano.Setti[j-1];
                    pannello = piano.Pannelli[setto.pan-1];
                    // Nt, the load at the pier top: balcony share, factored Qd·b, factored Qc
                    // share b/L, both floor sides and the loads from above.
                    setto.Nt[curCmb] = setto.Nbalc[curCmb];
                    setto.Nt[curCmb] += pannello.Qd * GetFQ(metodo_calcolo, curCmb, FQ.Perm) * setto.b;
                    setto.Nt[curCmb] += pannello.Qc * GetFQ(metodo_calcolo, curCmb, FQ.Perm) * setto.b / pannello.L;
                    setto.Nt[curCmb] += setto.N2s[curCmb];
                    setto.Nt[curCmb] += setto.N2d[curCmb];
                    setto.Nt[curCmb] += setto.N1[curCmb];
                    setto.Nt[curCmb] += setto.N1Ape[curCmb];
 

                    // Nc at mid-height adds half the factored self weight and the strip loads; Nb
                    // at the base adds the other half. Example: Nt = 100, Pp = 20, factor 1.4,
                    // PesoApe = 5 and PesoApeN1 = 10 give Nc = 100 + 14 + 7 + 10 = 131 and Nb =
                    // 145.
                    setto.Nc[curCmb] = setto.Nt[curCmb];
                    setto.Nc[curCmb] += setto.Pp[curCmb] / 2 * GetFQ(metodo_calcolo, curCmb, FQ.Perm);
                    setto.Nc[curCmb] += setto.PesoApe[curCmb] * GetFQ(metodo_calcolo, curCmb, FQ.Perm);
                    setto.Nc[curCmb] += setto.PesoApeN1[curCmb];
                    setto.Nb[curCmb] = setto.Nc[curCmb] + setto.Pp[curCmb] / 2 * GetFQ(metodo_calcolo, curCmb, FQ.Perm);
                    piano.Nb[curCmb] += setto.Nb[curCmb];

                    // Weights printed in section 4.2: Wa is the self weight, Ws the factored Qd
                    // and Qc share, and We their sum.
                    setto.Wa[curCmb] = setto.Pp[curCmb];
                    setto.Ws[curCmb] = pannello.Qd * GetFQ(metodo_calcolo, curCmb, FQ.Perm) * setto.b +
                                       pannello.Qc * GetFQ(metodo_calcolo, curCmb, FQ.Perm) * setto.b / pannello.L;
                    setto.We[curCmb] = setto.Wa[curCmb] + setto.Ws[curCmb];

                    // So[0] holds the mean SLV base stress Nb/area; verificaNelPiano reads it as
                    // the in-plane stress.
                    if (curCmb == 1)
                        setto.So[0] = setto.Nb[curCmb] / setto.area;

                }
            }
        }
        /**
          confronta due setti appartenenti a piani diversi e che verificano la condizione alfaInferiore==alfaSuperiore
         *  setto inferiore , setto superiore
         * @param As
         * @return 1 se setto sup è contenuto in quello inf
         *         3 setto inf contenuto in quello sup
         *         2 setti sovrapposti in parte
         *         0 se non ci sono interferenze
         */
        public int ConfrontaSetti(Setto settoInf, Setto settoSup, ref double As)
        {
            // Places the upper pier's centre in the lower pier's frame, with alfa converted from
            // degrees and the lower pier centred at the origin, then compares the two rectangles'
            // extents. Returns 1 or 3 for containment, 0 when the extents do not overlap, and 2
            // for any other overlap, setting As only then. When As exceeds the lower pier's AsSup,
            // the lower pier records it together with the upper thickness t1 and the distance
            // posSup of the upper centre from its axis. verificaEccentricitaTrasversale uses
            // posSup as the lever of the loads from above.
            double xv = 0;
            double yv = 0;
            double xs = 0, ys = 0;
            double c = 0;
            TrasformaCoordinateInv(settoInf.xc, settoInf.yc, settoInf.alfa * Math.PI / 180, settoSup.xc, settoSup.yc, ref xs, ref ys);

            /*
             * il setto inferiore ha centro 0,0
             */
            double xInf1 = xv - settoInf.b / 2;
            double yInf1 = yv - settoInf.t / 2;
            double xInf2 = xv + settoInf.b / 2;
            double yInf2 = yv + settoInf.t / 2;
            /*
             * il setto superiore nel riferimento dell'inferiore ha centro xs,ys
             */
            double xSup1 = xs - settoSup.b / 2;
            double ySup1 = ys - settoSup.t / 2;
            double xSup2 = xs + settoSup.b / 2;
            double ySup2 = ys + settoSup.t / 2;

            /* SETTO SUPERIORE CONTENUTO NELL'INFERIORE */
            if (xSup1 >= xInf1 && xSup1 <= xInf2 && ySup1 >= yInf1 && ySup1 <= yInf1 && xSup2 >= xInf1 && xSup2 <= xInf2 && ySup2 >= yInf1 && ySup2 <= yInf1)
            {
                return 1;
            }
            /* SETTO INFERIORE CONTENUTO NEL SUPERIORE */
            if (xInf1 >= xSup1 && xInf1 <= xSup2 && yInf1 >= ySup1 && yInf1 <= ySup1 && xInf2 >= xSup1 && xInf2 <= xSup2 && yInf2 >= ySup1 && yInf2 <= ySup1)
            {
                return 3;
            }
            /* CONTROLLO INTERSEZIONE */
            if (Math.Max(xInf1, xInf2) < Math.Min(xSup1, xSup2) || Math.Min(xInf1, xInf2) > Math.Max(xSup1, xSup2) || Math.Min(yInf1, yInf2) > Math.Max(ySup1, ySup2) || Math.Max(yInf1, yInf2) < Math.Min(ySup1, ySup2))
            {
                return 0;
            }
            double []x = new double[4];
            double []y = new double[4];
            x[0]=  xInf1;
            x[1]=  xInf2;
            x[2]=  xSup1;
            x[3]=  xSup2;
            y[0]=  yInf1;
            y[1]=  yInf2;
            y[2]=  ySup1;
            y[3]=  ySup2;
            As = (x[2] - x[1]) * (y[2] - y[1]);
            if(As>settoInf.AsSup)
                {
                settoInf .AsSup= As;
                settoInf.t1 = settoSup. t;
                retta ret = new retta(false);
                ret.rettaIncl(settoInf.xc,settoInf.yc,settoInf.alfa);
                c=ret.getDistPunto (settoSup.xc,settoSup.yc);
                settoInf.posSup = c;
                }
            return 2;
        }
        /// <summary>
        /// Computes per storey the mass centre Xg, Yg, the pier stiffnesses, the stiffness centre
        /// Xr, Yr and the torsional stiffness Jr. Mass weights are area·(Nb/area) = Nb from slot
        /// Ncomb = 1, so every pass uses the SLV base loads. On the static pass of a freshly
        /// generated model they are still zero, and Xg, Yg fall back to 0. Example: Ky of 1 and 3
        /// at x = 0 and x = 4 give Xr = 12 / 4 = 3.
        /// </summary>
        void baricentroMasseERigidezze()
        {
            int Ncomb = 1;

            /*  masse sismiche */
            for (int i = 1; i <= Piani.Count; i++)
            {
                Piano piano = Piani[i-1];
                double A2sup = 0.0;
                double A2sup2 = 0.0;
                double A2sup3 = 0;
                double A2sup4=0,A2sup5=0,A2sup6=0,A2sup7=0,A2sup8=0,A2sup9=0;
                for (int j = 1; j <= piano.Setti.Count; j++)
                {
                    SettoMurario setto=piano.Setti[j-1];
                    setto.sigma[Ncomb] = setto.Nb[Ncomb] / setto.area;
                    A2sup += setto.area * setto.sigma[Ncomb];
                    A2sup2 += setto.area * setto.sigma[Ncomb] * setto.xc;
                    A2sup3 += setto.area * setto.sigma[Ncomb] * setto.yc;
                    // E and G come from the pier's masonry, with the first-storey lookup through
                    // the foundation type; calcK combines flexural and shear flexibility.
                    double e = GetESetto(piano, setto);
                    double g = GetGSetto(piano, setto);
                    double[] kxky = setto.calcK(e, g);
                    setto.Kx = kxky[0];
                    setto.Ky = kxky[1];
                    A2sup4 += setto.Kx;
                    A2sup5 += setto.Ky;
                    A2sup6 += setto.Kx * setto.yc;
                    A2sup7 += setto.Ky * setto.xc;
                    A2sup8 += setto.Kx * Math.Pow(setto.yc, 2);
                    A2sup9 += setto.Ky * Math.Pow(setto.xc, 2);
                }
                // As, AsX and AsY hold the weight sums; a storey with zero total weight gets its
                // mass centre at the origin.
                piano.As = A2sup;
                piano.AsX = A2sup2;
                piano.AsY = A2sup3;
                if (A2sup != 0) piano.Xg = piano.AsX / A2sup; else piano.Xg = 0.0;

                if (A2sup != 0) piano.Yg = piano.AsY / A2sup; else piano.Yg = 0.0;
                addLog(string.Format("  # Piano {0} - G = {1};{2}", i, piano.Xg, piano.Yg),2);

                piano.Kx = A2sup4;
                piano.Ky = A2sup5;
                piano.KxY = A2sup6;
                piano.KyX = A2sup7;
                piano.KxY2 = A2sup8;
                piano.KyX2 = A2sup9;
                // The stiffness centre is the stiffness-weighted position of the piers: KyX / Ky
                // along x and KxY / Kx along y.
                piano.Xr = piano.KyX / piano.Ky;
                piano.Yr = piano.KxY / piano.Kx;
                addLog(string.Format("  # Piano {0} - G = {1};{2}", i, piano.Xr, piano.Yr),2);

            }
            /* calcola per ogni setto le rigidezze torsionali e le inerzie */
            for (int i = 1; i <= Piani.Count; i++)
            {
                Piano piano = Piani[i-1];
                piano.Jrx = piano.Jry = piano.Jr = piano.Jgx = piano.Jgy = 0;
                for (int j = 1; j <= piano.Setti.Count; j++)
                {
                    SettoMurario setto = piano.Setti[j - 1];
                    // Torsional stiffness about the stiffness centre, Kx·(yc - Yr)² + Ky·(xc -
                    // Xr)², summed into piano.Jr for the rotation terms in
                    // distribuisciCarichiOrizzontaliSuiSetti.
                    setto.Jr = setto.Kx * Math.Pow(setto.yc - piano.Yr, 2) + setto.Ky * Math.Pow(setto.xc - piano.Xr, 2);
                    // Footprint inertias about the mass centre use the footprint B and Lf, which
                    // generaSetti sets only on the first storey; piers of other storeys add zero.
                    setto.Jgx = setto.B * Math.Pow(setto.Lf, 3) / 12 * Math.Sin(setto.alfa) +
                                    setto.B * setto.Lf * Math.Pow(piano.Yg - setto.yc, 2);
                    setto.Jgy = setto.B * Math.Pow(setto.Lf, 3) / 12 * Math.Cos(setto.alfa) +
                                    setto.B * setto.Lf * Math.Pow(piano.Xg - setto.xc, 2);

                    piano.Jrx += setto.Jrx;
                    piano.Jry += setto.Jry;
                    piano.Jgx += setto.Jgx;
                    piano.Jgy += setto.Jgy;
                    piano.Jr += setto.Jr;
                }
            }

        }
        /// <summary>
        /// Design spectral ordinate: Sisma.Se divided by 9.81, with the SLV parameters for
        /// sismica_SLV and the SLD parameters for every other combination, statica included. The
        /// value is also cached in Sd_SLV or Sd_SLD.
        /// </summary>
        double getSd(combinazione cmb)
        {
            if (cmb == combinazione.sismica_SLV)
            {
                Sd_SLV = Sisma.Se(ag_g_SLV, Fo_SLV, Tc_SLV,Topografia,Suolo, q, T1) / 9.81;
                return Sd_SLV;
            }
            else
            {
                Sd_SLD = Sisma.Se(ag_g_SLD, Fo_SLD, Tc_SLD, Topografia, Suolo, q, T1) / 9.81;
                return Sd_SLD;
            }

        }
        /// <summary>
        /// Refreshes Sd_SLV or Sd_SLD as getSd does and returns a fixed label for the report. The
        /// report calls it just before printing the cached value.
        /// </summary>
        string getSdRange(combinazione cmb)
        {
            if (cmb == combinazione.sismica_SLV)
            {
                Sd_SLV = Sisma.Se(ag_g_SLV, Fo_SLV, Tc_SLV, Topografia, Suolo, q, T1) / 9.81;
                return "TB < T1 < TC";
            }
            else
            {
                Sd_SLD = Sisma.Se(ag_g_SLD, Fo_SLD, Tc_SLD, Topografia, Suolo, q, T1) / 9.81;
                return "TB < T1 < TC";
            }
        }
        
        /// <summary>
        /// Seismic forces for one seismic combination. Storey tops hf are recomputed as cumulative
        /// heights. Each storey's mass Mp is half the self weight of its own piers and of those
        /// above, plus Qd, Qc and its floors' qs·area. The base shear Fst = Sd·lambda·Wt is spread
        /// in proportion to Mp·hf and summed from the top into storey shears Ts. Example: Mp 100 at
        /// hf 3 and 80 at hf 6 with Fst 36 give 22.15 on top and 13.85 below, so Ts is 22.15 and
        /// 36.
        /// </summary>
        void calcolaForzeSismiche(combinazione cmb)
        {
            double Z=0.0 ;
            double SumFs = 0.0;
            double SumTs = 0.0;
            double c=0,o=0;
            double dSumFsPi;
            int curCmb=(int) cmb;
            Piano piano;
            for (int pIndex = 1; pIndex <= Piani.Count; pIndex++)
            {
                piano = Piani[pIndex-1];
                // hf becomes the height of the storey top above the base: heights 3.2 and 3.0 give
                // 3.2 and 6.2.
                piano.hf = Z + piano.h;
                Z +=piano.h;
                piano.Fs[curCmb]=piano.Ts[curCmb]=piano.Mb[curCmb]=piano.Mc[curCmb]=piano.MpxHf[curCmb]=0.0;
            }
            /*
             * Forza sismica alla base
             */
            double Sd = getSd(cmb);
            MpxHf[curCmb] = 0;
            Wt[curCmb] = 0;
            /* 
             * Determinazione del taglio sismico totale in rif. alle masse e al
             * prec. spettro di progetto
             */
            SumFs = 0;
            // Masses are summed from the top, so Mc holds the weight at and above each storey.
            for (int i = Piani.Count; i >= 1; i--)
            {
                c = 0;
                for (int j = 1; j <= Piani[i-1].Setti.Count;j++)
                {
                    c += (Piani[i-1].Setti[j-1].Pp[curCmb] / 2);
                    Pannello pannello = Piani[i-1].Pannelli[Piani[i-1].Setti[j-1].pan-1];
                    c += (pannello.Qd * Piani[i-1].Setti[j-1].b);
                    c += (pannello.Qc * Piani[i - 1].Setti[j-1].b) / pannello.L;
                 }
                for (int j = 1; j <= Piani[i-1].Solai.Count;j++)
                {
                    c += (Piani[i-1].Solai[j-1].qs[curCmb] * Piani[i-1].Solai[j-1].area);
                }
                // The storey above adds the lower half of its piers' self weight; the top storey
                // has no storey above.
                if (i != Piani.Count)
                {
                    for (int j = 1; j <= Piani[i].Setti.Count;j++)
                    {
                        c += Piani[i].Setti[j-1].Pp[curCmb] / 2;
                    }
                }
                Piani[i-1].Mp[curCmb] = c;
                Piani[i-1].MpxHf[curCmb] = c * Piani[i-1].hf;
                SumFs += Piani[i-1].Mp[curCmb];
                Piani[i-1].Mc[curCmb] = SumFs;
                Wt[curCmb] += Piani[i-1].Mp[curCmb];
                MpxHf[curCmb] += (Piani[i-1].Mp[curCmb] * Piani[i-1].hf);
            }
            // Total base shear for this combination.
            Fst[curCmb] = Sd * lambda * Wt[curCmb];
            /*
             * tagli sismici di piano dopo aver determinato tutte le masse ed il
             * tagliante totale.
             */
            o = 0;
            // SumUX and SumUY are reset only on the SLV pass, the only pass that adds to them.
            if (curCmb == 1) SumUX = SumUY = 0;
            for (int i = Piani.Count; i >= 1; i--)
            {
                piano = Piani[i-1];
                // Conventional storey displacements: the weight at and above the storey divided by
                // the storey stiffness.
                piano.UX[curCmb] = piano.Mc[curCmb] / piano.Kx;
                piano.UY[curCmb] =piano.Mc[ curCmb] / piano.Ky;
                piano.Fs[curCmb] = Fst[curCmb] * (piano.Mp[ curCmb] * piano.hf) / MpxHf[ curCmb];
                dSumFsPi = piano.Fs[ curCmb];
                SumTs += dSumFsPi;
                piano.Ts[curCmb] = SumTs;
                // Overturning moment: the running sum of shear times storey height from the top.
                // Continuing the example with storeys 3.0 high: 22.15·3 = 66.5 on top, then 66.5 +
                // 36·3 = 174.5 below.
                o = o + piano.Ts[ curCmb] * piano.h;
                piano.Mb[ curCmb] = o;
                if (curCmb == 1)
                {
                    SumUX += piano.UX[curCmb];
                    SumUY += piano.UY[curCmb];
                }
                addLog(string.Format("  # Forza sismica totale del piano {0} = {1}",i,piano.Ts[curCmb]), 2);
            }
           // T1x and T1y come only from the SLV displacements.
           if (curCmb == 1)
            {
                T1x = 2 * Math.Sqrt(SumUX);
                T1y = 2 * Math.Sqrt(SumUY);
            }
 
        }

        /// <summary>
        /// Splits each storey's shear Ts among its piers in x and y. V1 is the stiffness share; V2
        /// comes from torsion due to the distance d between mass and stiffness centres; V3 comes
        /// from an accidental eccentricity of 5 % of the larger plan size, both through Jr. The
        /// method also sets the out-of-plane moment Mv and the in-plane base moment Mb. For
        /// statica, Ts[0] keeps its initial zero because calcolaForzeSismiche does not run, so only
        /// Mv becomes nonzero.
        /// </summary>
        void distribuisciCarichiOrizzontaliSuiSetti(combinazione cmb)
        {

            int curCmb = (int)cmb;
            for (int pIndex = Piani.Count; pIndex >= 1; pIndex--)
            {
                Piano piano = Piani[pIndex - 1];
                piano.V[curCmb] = 0;
                // Distance between mass centre and stiffness centre, stored as both e1x and e1y.
                double d = geometry.calcDist(piano.Xg, piano.Yg, piano.Xr, piano.Yr);
                // Accidental eccentricity: the larger of 5 % of DX and 5 % of DY. e2x and e2y keep
                // the two directions for the report.
                double e = Math.Max(0.05 * piano.DX, 0.05 * piano.DY);

			              /* eccentricità effettiva e = forza x d / massa x d^2 /massa */
                double f = (piano.Ts[curCmb] * d) / piano.Jr;
			              /* eccentricità accidentale e=forza x emin / massa x e^2/massa */
                double g = (piano.Ts[curCmb]* e) / piano.Jr;
                piano.e1x = piano.e1y = d;
                piano.e2x = 0.05 * piano.DX;
                piano.e2y = 0.05 * piano.DY;
                for (int j = 1; j <= piano.Setti.Count;j++)
                {
                    SettoMurario setto = piano.Setti[j-1];
                    Pannello pannello = piano.Pannelli[setto.pan-1];
                  setto.V1x[curCmb] = setto.V2x[curCmb] = setto.V3x[curCmb] =0;
                  setto.V1y[curCmb] = setto.V2y[curCmb] = setto.V3y[curCmb] =0;
                  if (setto.Kx != 0) 
                  {
                      // Translation share: pier Kx / storey Kx times Ts. Example: a pier with a
                      // quarter of the storey stiffness and Ts = 40 gets V1x = 10.
                      setto.V1x[curCmb] = (setto.Kx * piano.Ts[curCmb]) / piano.Kx;
                      setto.V2x[curCmb] = setto.Kx * f * (setto.yc - piano.Yr);
                      setto.V3x[curCmb] = setto.Kx * g * (setto.yc - piano.Yr);
                  }
                  if (setto.Ky != 0) 
                  {
                        setto.V1y[curCmb] = (setto.Ky * piano.Ts[curCmb]) / piano.Ky;
                        setto.V2y[curCmb] = setto.Ky * f * (setto.xc - piano.Xr);
                        setto.V3y[curCmb] = setto.Ky * g * (setto.xc - piano.Xr);
                  }
                        // The accidental part is always added as a magnitude. V keeps whichever
                        // direction has the larger absolute shear.
                        setto.Vx[curCmb] = setto.V1x[curCmb] + setto.V2x[curCmb] + Math.Abs(setto.V3x[curCmb]);
                        setto.Vy[curCmb] = setto.V1y[curCmb] + setto.V2y[curCmb] + Math.Abs(setto.V3y[curCmb]);
                  if (Math.Abs(setto.Vx[curCmb]) >= Math.Abs(setto.Vy[curCmb]))
                         setto.V[curCmb] = setto.Vx[curCmb];
                  else setto.V[curCmb] = setto.Vy[curCmb];
                    // qSetto is the seismic self weight per unit height, and Mv = q·hm²/8, or /12
                    // when the panel's vincolo is 1. Example: Pp = 20, Sd = 0.3 and hm = 3 give q
                    // = 2 and Mv = 2.25, or 1.5 with vincolo 1.
                    double SdS = getSd(cmb);
                    if (SdS > 0)
                    {
                        /* momento fuori piano per la forza sismica del peso proprio */
                        double coeff = 8.0;
                        double qSetto = setto.Pp[curCmb] * SdS / setto.Gethm();
                        double hm = setto.Gethm();
                        if (pannello.vincolo == 1)
                            coeff = 12.0;
                        setto.Mv[curCmb] = qSetto * Math.Pow(hm, 2) / coeff;
                    }
                    else
                    {
                        setto.Mv[curCmb] = 0;
                    }
                   // In-plane moment at the base, with the shear acting at mid-height.
                   setto.Mb[curCmb] = setto. V[curCmb] * setto.Gethm() / 2;
                   piano.V[curCmb] += setto.V[curCmb];
               }

            }
        }
        /* Uso nelle verifiche a taglio */
        public double GetTaglianteSetto(combinazione cmb,Piano piano,SettoMurario setto)
        {
            // Shear strength of a pier: area·tk·sqrt(1 + area·Nb/(1.5·tk)) for the given
            // combination. Example: area 0.5, tk 0.1 and Nb 0.3 give 0.05·sqrt(2) ≈ 0.071. Sets
            // the shared pannello, tipoFondazione and tipoMuratura fields.
            int curCmb = (int)cmb;
            pannello = piano.Pannelli[setto.pan-1];
            if (Piani.IndexOf(piano) + 1 == 1)
            {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];

            }
            else tipoMuratura = TipiMurature[pannello.mat];
            return setto.area * tipoMuratura.tk * Math.Sqrt(1 + setto.area * setto.Nb[curCmb] / (1.5 * tipoMuratura.tk));
        }
        //		/* Calcola il fattore di correzione per i carichi assiali-- TABELLA UNI10837*/
        public double GetTabellaFIDM87(double lambda, double m)
        {
            // Reduction factor by bilinear interpolation in a table with slenderness lambda along
            // rows (step 5) and eccentricity ratio m along columns (step 0.5). lambda above 20
            // uses rows 5 and 6 with the offset lambda - 25. m above 2 uses columns 5 and 6 and is
            // squeezed to just above 2, so the value is extrapolated back from them. Negative
            // inputs give a negative index and an IndexOutOfRangeException. Example: lambda 7.5
            // and m 0.75 give 0.63 on row 1 and 0.53 on row 2, so 0.58.
            int SterzoIndex, pierIndex, pier2Index, sterzo2Index;
            double c=0,  o=0;
            double[,] matrice = {
	            { 1.00, 0.74, 0.59, 0.44, 0.33, 0.33, 0.10 },
	            { 0.97, 0.71, 0.55, 0.39, 0.27, 0.27, 0.20 },
	            { 0.86, 0.61, 0.45, 0.27, 0.15, 0.15, 0.10 },
	            { 0.69, 0.48, 0.32, 0.17, 0.00, 0.00, 0.00 },
	            { 0.53, 0.36, 0.23, 0.00, 0.00, 0.00, 0.00 },
	            { 0.53, 0.36, 0.23, 0.00, 0.00, 0.00, 0.00 },
	            { 0.43, 0.26, 0.13, 0.00, 0.00, 0.00, 0.00 }
            };
            // lambda up to 20 picks the pair of rows around it; lambda = 20 itself uses rows 4 and
            // 5.
            if (lambda <= 20)
            {
                pierIndex = (int)(lambda / 5);  //tabella DM87 ultima pagina
                pier2Index = pierIndex + 1;
            }
            else
            {
                pierIndex = 5;
                pier2Index = 5 + 1;
            }
            // m up to 2 picks the pair of columns around it; m = 2 uses columns 4 and 5.
            if (m <= 2.0)
            {
                SterzoIndex = (int)(m / 0.5);
                sterzo2Index = SterzoIndex + 1;
            }
            else
            {
                SterzoIndex = 5;
                sterzo2Index = 5 + 1;
                m = 2 + (m - 2) / 10000;
            }
            /* interpolazione lineare */	/* simulata estrapolazione lineare */
            c = matrice[pierIndex, SterzoIndex] + (matrice[pierIndex, sterzo2Index] - matrice[pierIndex, SterzoIndex]) /
                                                (sterzo2Index * 0.5 - SterzoIndex * 0.5) *
                                                (m - SterzoIndex * 0.5);
            o = matrice[pier2Index, SterzoIndex] + (matrice[pier2Index, sterzo2Index] - matrice[pier2Index, SterzoIndex])
                                                 / (sterzo2Index * 0.5 - SterzoIndex * 0.5) *
                                                 (m - SterzoIndex * 0.5);
            // Interpolates between the two row values at lambda.
            return (c + (o - c) / (pier2Index * 5 - pierIndex * 5) * (lambda - pierIndex * 5));
        }
        double GetTabellaFIDM87(Piano piano,SettoMurario setto,double lambda, double m)
        {
            int SterzoIndex,pierIndex,pier2Index,	sterzo2Index;
            double c=0, o=0;
            double[,] matrice= {
	            { 1.00, 0.74, 0.59, 0.44, 0.33, 0.33 },
	            { 0.97, 0.71, 0.55, 0.39, 0.27, 0.27 },
	            { 0.86, 0.61, 0.45, 0.27, 0.15, 0.15 },
	            { 0.69, 0.48, 0.32, 0.17, 0.00, 0.00 },
	            { 0.53, 0.36, 0.23, 0.00, 0.00, 0.00 },
	            { 0.53, 0.36, 0.23, 0.00, 0.00, 0.00 }
                };
        // Out-of-range values are clamped to 20 or 2 only when piano or setto is null; otherwise
        // AddError throws first.
        if (lambda < 0.0 || lambda > 20.0) {
            if (!Object.Equals(piano, null) && !Object.Equals(setto, null))
                AddError(string.Format("setto[{0}.{1}]: lambda({2:0.00}) not in [0,20] impostata a 20", Piani.IndexOf(piano), piano.Setti.IndexOf(setto) + 1, lambda));
            lambda = 20;
            }
        if (m < 0.0 || m > 2.0) {
            if (!Object.Equals(piano, null) && !Object.Equals(setto, null))
                AddError(string.Format("setto[{0}.{1}]: m({2:0.00}) not in [0,2] impostato a 2", Piani.IndexOf(piano), piano.Setti.IndexOf(setto) + 1, m));
            m = 2.0;
        }
        /*	TABELLA UNI10837									*/

        pierIndex = (int) (lambda / 5);  			   /*  lambda= (int)5.5/5= 1   pier=1*/
        SterzoIndex = (int) (m / 0.5);				    /* m= (int)(2.1/0.5=4      s=4*/
        pier2Index = pierIndex + 1;  					/*	   pi2=2*/
        sterzo2Index =SterzoIndex + 1;  				/*	   s2=5*/
        c = matrice[pierIndex, SterzoIndex] + (matrice[pierIndex, sterzo2Index] - matrice[pierIndex, SterzoIndex]) /
                                             (sterzo2Index * 0.5 - SterzoIndex * 0.5) *
                                             (m - SterzoIndex * 0.5);
        o = matrice[pier2Index, SterzoIndex] + (matrice[pier2Index, sterzo2Index] - matrice[pier2Index, SterzoIndex])
                                             / (sterzo2Index * 0.5 - SterzoIndex * 0.5) *
                                             (m - SterzoIndex * 0.5);
        return (c + (o - c) / (pier2Index * 5 - pierIndex * 5) * (lambda - pierIndex * 5));

        }
        /*
        * Generazione dei parametri che descrivono il modello 
        * x, y, coordinate globali
        */
        void generaModello()
        {
            // Builds the analysis model: panel geometry on every storey, floor-to-panel
            // assignment, piers and strips, then dimensions. generaSetti needs the panel geometry
            // and calcDim sums the piers, so this order is required. Throws when there are no
            // nodes or no storeys.
            if (Nodi.Count == 0 || Piani.Count == 0)
                SetError("Non esistono nodi o piani");

            /* genera setti applicati da aperture o aperture in sequenza con  fasce di piano*/
            for (int p = 1; p <= Piani.Count; p++)
            {
                Piano piano = Piani[p - 1];
                for (int p1 = 1; p1 <= piano.Pannelli.Count; p1++)
                {
                    Pannello pannello = piano.Pannelli[p1-1];
                    // Geometry comes first because the floor assignment and the pier generation
                    // read xv, yv, xn, yn and L.
                    pannello.calcGeometry(Nodi.ToArray());

                }
            }
            assegnaSolaiAiPannelli();
            calcolaRialzi();
            generaSetti();

            calcDim();
        }



		/*=================================================================================
		* Esegue il calcolo per le combinazioni statica, SLV e SLD, le verifiche dei setti
		* e genera il log della relazione di calcolo.
		**===============================================================================*/
        /// <summary>
        /// 
        /// </summary>
        public void calculate()
        {
            // Runs the whole analysis. The first loop computes loads and forces for statica, SLV
            // and SLD in turn. The second loop runs the pier checks, each writing into its own
            // slot of the pier's check arrays: 0 in-plane, 1 out-of-plane, 2 deformation, 3 local
            // mechanism, 4–5 foundation. verificaTSF then gathers building maxima, and the rest
            // appends the report text to log.
            int i, j;
            int curCmb;
            /* Calcolo Forze sismiche e Progettuale a Pressoflessione */
            generaModello();
            // Pass 1 is statica, 2 is SLV and 3 is SLD; each pass fills only its own combination's
            // array slot.
            for (int c = 1; c <= 3; c++)
            {
                combinazione cmb = combinazione.statica;
                if (c == 2)
                    cmb = combinazione.sismica_SLV;
                else if (c ==3)
                    cmb =combinazione.sismica_SLD;
                distribuisciCarichiSolaiAPannelli(cmb);
                distribuisciCarichiVerticaliSuiSetti(cmb);
                // Recomputed on every pass. Its mass centre reads SLV loads, which exist from the
                // second pass on.
                baricentroMasseERigidezze();
                // statica has no seismic forces, so its storey shears stay zero.
                if (cmb!= combinazione.statica)
                    calcolaForzeSismiche(cmb);
                distribuisciCarichiOrizzontaliSuiSetti(cmb);

            }
            // Same order of combinations as the first loop.
            for (int ic = 1; ic <=3; ic++)
            { 
                combinazione cmb =combinazione.statica;
                if(ic==2)
                    cmb=combinazione.sismica_SLV;
                else if(ic==3)
                    cmb = combinazione.sismica_SLD ;
                for (int p = 1;p <=Piani.Count; p++)
                {
                    Piano piano=Piani[p-1];
                    for(int index = 1; index <= piano.Setti.Count;index++)
                    {
                        SettoMurario setto=piano.Setti[index-1];
                        Pannello pannello=piano.Pannelli[setto.pan-1];
                        // The eccentricities must come before the out-of-plane check, which reads
                        // e2. verificaNelPiano sets the fmd that verificaFuoriDalPiano uses, and
                        // verificaFuoriDalPiano sets the Ta that verificheMeccanismiLocali reads.
                        verificaSnellezza(piano,setto);
                        verificaEccentricitaTrasversale(cmb,piano,setto);
                        verificaEccentricitaLongitudinale(cmb,piano,setto);
                        // In-plane, out-of-plane and local-mechanism checks run only on the SLV
                        // pass; the deformation check runs on SLV and SLD.
                        if (cmb == combinazione.sismica_SLV)
                        {
                            verificaNelPiano(cmb, piano, setto);
                            verificaFuoriDalPiano(cmb, piano, setto);
                           }
                        if (cmb == combinazione.sismica_SLV || cmb == combinazione.sismica_SLD)
                        {
                            verificaDeformazioni(cmb, piano, setto);
                                }
                        if (cmb == combinazione.sismica_SLV )
                        {
                            verificheMeccanismiLocali(cmb, piano, setto);
                                }
						              // Foundation checks run once, on the static pass and for
						              // first-storey piers only, and read Nb[1] and Mb[1], which
						              // the first loop has already produced.
						              if (p == 1 && cmb == combinazione.statica)
                        {
                            verificaFondazioni(cmb, piano, setto);
                        }
					              }
				            }
			            }
                        // Gathers the maxima of check slots 0 to 4 over all piers.
                        verificaTSF();
		/*Generazione del log della relazione di calcolo*/
              addLog("B.1 CRITERI GENERALI DI VERIFICA");
              // Report section B is mostly fixed text. Only the site fields, T1, Suolo, VN, lambda
              // and the cached spectral values come from the model.
              addLog(" Comune: " + Comune);
              addLog(" Località: " + Descrizione);
              addLog(" Zona sismica: " + ZonaS);
              addLog(string.Format("Coordinate del sito: LAT.{0} / LONG.{1}", lat, lng));
              addLog(" Tipo di opera: 2 - Opere ordinarie");
              addLog(string.Format("Vita nominale scelta VN: {0} anni", (VN)));
              addLog("B.2 SCHEMI STRUTTURALI E SISMICI POSTI ALLA BASE DEI CALCOLI");
              addLog(" Classe d'uso: II");
              addLog(" Coefficiente d'uso Cu = 1");
              addLog(" Vita di riferimento VR = VN·Cu = 50 anni");
              addLog(" Classe di duttilità: B(bassa)");
              addLog(" Categoria topografica: "+Topografia);
              addLog(" Coefficiente di amplificazione topografica, St = 1");
              addLog(" Pericolosità sismica di base INGV: a[m / s ^ 2]   Ag = a / g      Fo Tc* [s]");
              addLog(" Spettro SLE-SLD                     1,010     0,103      2,333      0,280");
              addLog(" Spettro SLU-SLV                     2,541     0,259      2,361      0,344");
              addLog(" Si calcola per sottosuolo di fondazione B:");
              addLog(" Coeff.amplif.stratigrafica Ss = 1,4 - 0,4Fo·Ag");
              addLog(" Coeff.Cc = 1,1(Tc *) ^ -0,20");
              addLog(" Stato Limite      Ss Cc      TC = Cc·Tc* TB = Tc / 3   TD = 1.6 + 4Ag S = Ss·St");
              addLog(" SLE - SLD(63 %)      1,200    1,419     0,397      0,132       2,012       1,200");
              addLog(" SLU - SLV(10 %)      1,155    1,362     0,468      0,156       2,636       1,155");
			  addLog(string. Format("B.3 PERIODO PROPRIO DELLA COSTRUZIONE CALCOLATO ALLA SEZ.6: T1 = {0:0.###} s",T1));
			  addLog("B.4 DIAGRAMMI SPETTRI DI RISPOSTA (VEDI GRAFICI ALLEGATI)");
			  addLog(string .Format("B.5 MODELLAZIONE GEOLOGICA, CATEGORIA SOTTOSUOLO:  {0}",Suolo));
              addLog("B.6 VERIFICHE GEOTECNICHE (GEO)");
              addLog(" APPROCCIO 2(A1 + M1 + R3)");
              addLog(" COEFF.PARZIALI PER LE AZIONI O PER EFFETTO DELLE AZIONI:");
              addLog("             COMB.SISMICA FONDAMENTALE");
              addLog(" CARICHI A1          A1");
              addLog(" Permanenti strutturali G1        YG1 = 1        1,3");
              addLog(" Permanenti non strutturali G2    YG2 = 1        1,5");
              addLog(" Variabili Q                      YQ = 1        1,5");
              addLog(" COEFF.PARZIALI PER I PARAMETRI GEOTECNICI:");
              addLog("             COMB.SISMICA FONDAMENTALE");
              addLog(" PARAMETRI M1          M1");
              addLog(" Tangente angolo attrito tan(ø')  Yø' = 1        1");
              addLog(" Coesione efficace c'             Yc' = 1        1");
              addLog(" Coesione non drenata cu          Ycu = 1        1");
              addLog(" Peso / volume                      Yps = 1        1");
              addLog(" COEFF.PARZIALI PER LE VERIFICHE DI FONDAZIONI SUPERFICIALI:");
              addLog("                              COMB.SISMICA  FONDAMENTALE");
              addLog(" VERIFICHE AGLI SLU                 R3          R3");
              addLog(" Capacità portante                YR = 2, 3       2, 3");
              addLog(" Scorrimento                      YR = 1, 1       1, 1");

              addLog("B.7 CARICO LIMITE ALLO SLU DEL TERRENO");
              addLog(string.Format(" Dalla Relazione Geotecnica risulta: qlim = {0} daN / cm²(Bar)",0));

              addLog("B.8 CARICHI E COMBINAZIONI DI CARICO");
              addLog(" Si indica:");
              addLog(" G1 = carichi permanenti strutturali caratteristici");
              addLog(" G2 = carichi permanenti non strutturali");
              addLog(" P = precompressione");
              addLog(" Qk1 = azione variabile - accidentale caratteristica dominante");
              addLog(" Qk2 / Qk3 = azioni variabili che possono agire insieme alla dominante");
              addLog(" E = azione sismica");
              addLog(" Si considerano:");
              addLog("             - Combinazione Fondamentale per SLU: YG1* G1 +YG2 * G2 + YP * P + YQ1 * Qk1 + YQ2 * Psi02 * Qk2 + Yq3 * Psi03 * Qk3 + ...");
              addLog("             - Combinazione Sismica per SLU e SLE: E + G1 + G2 + P + Psi21 * Qk1 + Psi22 * Qk2 + ...");
              addLog(" Con coeff. di sicurezza parziali(Tab.2.6.1 NTC):");
              addLog("    YG1 YG2      YP YQj");
              addLog("    1,3      1,5      1,0      1,5");
              addLog(" Con coeff. di combinazione(Tab.2.5.1 NTC):");
              addLog(" Categoria Ambienti                                       Psi0j Psi1j Psi2j");
              addLog(" A ambienti ad uso residenziale........................... 0,7   0,5   0,3");
              addLog(" B uffici ................................................0,7   0,5   0,3");
              addLog(" C ambienti suscettibili di affollamento................. 0,7   0,5   0,6");
              addLog(" D ambienti ad uso commerciale........................... 0,7   0,5   0,6");
              addLog(" E biblioteche, archivi, magazzini e ambienti industriali. 1,0   0,9   0,8");
              addLog(" F rimesse e parcheggi(autoveicoli peso <= 30 KN) ....... 0,7   0,7   0,6");
              addLog(" G rimesse e parcheggi(autoveicoli peso > 30 KN) ........0,7   0,5   0,3");
              addLog(" H coperture ............................................. 0,0   0,0   0,0");
              addLog(" Vento................................................... 0,6   0,2   0,0");
              addLog(" Neve(a quota <= 1000 m s.l.m)........................... 0,5   0,2   0,0");
              addLog(" Neve(a quota > 1000 m s.l.m)............................0,7   0,5   0,2");
              addLog(" Variazioni termiche......................................0,6   0,5   0,0");

              addLog("B.9 FATTORI DI COMPORTAMENTO ASSUNTI");
              addLog(" Struttura Regolare in altezza: Lambda = 0,8");
              addLog(" Nel piano, in direzione X: qx = 2,980");
              addLog(" Nel piano, in direzione Y: qy = 2,980");
              addLog(" Fuori piano: q = 3,000");
              addLog(" Numero piani = 1");
              addLog(" Kw = 1");
              addLog("B.10 ALTEZZE DI INTERPIANO E TOTALE DELLA STRUTTURA");
              addLog(" Piano / liv. 1       h = 320 cm");
              addLog("    -------------- -");
              addLog(" Totale H              320 cm");
              addLog("B.11 VERIFICHE DI RESISTENZA (RES) AGLI STATI LIMITE ULTIMI-SLV");
              addLog(" Tipo di analisi svolta: Analisi Statica Lineare agli stati limite");
              addLog(" Valore minimo Rd / Ed allo SLU, SLV:   1");
              addLog(" Valore minimo Rd / Ed allo SLE, SLD:   1");

              addLog("B.12 VERIFICHE RIGIDEZZE (RIG) AGLI STATI LIMITE DI ESERCIZIO-SLD");
              addLog(" Costruzioni con struttura portante in muratura ordinaria(q·dr< 0.002 h)");
              addLog(" Costruzioni con struttura portante in muratura armata(q·dr< 0.003 h)");
              addLog(" Costruzioni con struttura portante in muratura confinata(q·dr< 0.0025 h)");

              addLog("B.13 INTERVENTI SU STRUTTURE ESISTENTI");
              addLog(" Livelli di conoscenza: D.M.17 / 01 / 2018");
              addLog(" Fattore di confidenza: Vedi N.2");

              addLog("B.14 CARATTERISTICHE DEI MATERIALI E FATTORI DI CONFIDENZA: Vedi N.2");


              addLog("B.15 FATTORI CORRETTIVI ");
              addLog(" Struttura Regolare in altezza:");
              // Prints the same lambda field that scaled the base shear in calcolaForzeSismiche.
              addLog(string.Format(" Coeff.correttivo sismico per azioni sismiche di piano, Lambda = {0}", lambda));

              addLog("B.16 SPETTRO DI RISPOSTA PER LO STATO LIMITE ULTIMO-SLV (Prv=10%)");
              // Return period -VN / ln(1 - 0.10); VN = 50 prints 475.
              addLog(string.Format(" TR = -VR / Ln(1 - Prv) = {0:0} anni(periodo di ritorno sismico)",-VN / Math.Log(0.9)));
              // getSdRange refreshes Sd_SLV before the next line prints it.
              addLog(string.Format(" Spettro di progetto in accelerazione({0}):", getSdRange(combinazione.sismica_SLV)));
              addLog(string.Format(" Sd,SLV = Ag·S·Fo / q = {0:0.###} g",Sd_SLV));
              addLog(" Spettro elastico con morzamento 5 % (ETA = 1; q *= 1)");
              addLog(string.Format(" Se,SLV = Ag·S·ETA·Fo = {0:0.###} g",0));
              addLog(string.Format(" ->Anche: Se,SLV = q·Sd,SLV = {0:0.###} g",(q * Sd_SLV)));
              addLog("B.17 SPETTRO DI RISPOSTA PER LO STATO LIMITE ESERCIZIO-SLD (Prv=63%)");
              // Same calculation with ln(0.37); VN = 50 prints 50.
              addLog(string.Format(" TR = -VR / Ln(1 - Prv) = {0:0} anni(periodo di ritorno sismico)",-VN / Math.Log(0.37)));
              addLog(string.Format(" Spettro in accelerazione({0}):", getSdRange(combinazione.sismica_SLD)));
              addLog(string.Format(" Sd,SLD = Ag·S·Fo / q = {0:0.###} g",Sd_SLD));
              addLog(" Spettro elastico con morzamento 5 % (ETA = 1; q *= 1)");
              addLog(string.Format(" Se,SLD = Ag·S·ETA·Fo = {0:0.###} g", (0)));
              addLog(string.Format(" ->Anche: Se,SLD = q·Sd,SLD = {0:0.###} g", (q * Sd_SLD)));
			  			  
              addLog("B.18 SPETTRI DI PROGETTO (DOMANDA)");
			  			  
              addLog(string.Format(" Fattore di Partecipazione Modale Fx,Fy = {0}",(0)));
              addLog(string.Format(" Coefficiente Moltiplicativo di Spettro CSP = {0}", (0)));
              addLog(" si considera per lo stato limite ultimo e limite di esercizio:");
              addLog(string.Format(" Acc.sismica: Ag,DLV = {0:0.###} g(= 2, 541 m / s²)",0));
              addLog(string.Format(" Spettro: Sd,DLV = {0:0.###} g(= 2, 325 m / s²)",0));
              addLog(string.Format(" PGA,DLV: S·Ag,DLV = {0:0.###} g(= 2, 933 m / s²)", 0));
              addLog(string.Format(" Acc.sismica: Ag,DLD = {0:0.###} g(= 1, 010 m / s²)", 0));
              addLog(string.Format(" Spettro: Sd,DLD = {0:0.###} g(= 0, 952 m / s²)", 0));
              addLog(string.Format(" PGA,DLD: S·Ag,DLD = {0:0.###} g(= 1, 216 m / s²)", 0));


        /*2°volume*/
				addLog("1.1  TIPO DI ANALISI SVOLTA");
				addLog(" -Analisi Statica Lineare agli SLU-SLV e SLE-SLD");
				addLog("1.2  NORME DI RIFERIMENTO");
				addLog(" Le verifiche di resistenza e stabilità vengono eseguiti in conformità alle disposizioni");
				addLog(" delle vigenti Norme ed in particolare secondo le NTC/ 2018 e Circolari esplicative.");
				addLog("1.3  IPOTESI DI CALCOLO");
				addLog(" La procedura EDIMUR esegue l'analisi di resistenza e stabiltà delle strutture in");
				addLog(" muratura, vecchie, nuove, semplici o armate e miste, agli stati limite ultimi");
				addLog(" e di esercizio");
				addLog(" Inoltre il software consente il calcolo dei PGA(peak ground acceleration) di");
				addLog(" danno severo e lieve(PGA, DS - PGA, DL) della struttura.");
				addLog(" Per le verifiche di resistenza e stabilità delle pareti si possono trascurare,");
				addLog(" per il caso in esame, le variazioni di sforzo verticale conseguenti alle forze");
				addLog(" sismiche orizzontali");
				addLog("1.4  MODELLO STRUTTURALE");
				addLog(" -Maschi con fasce di piano rigide");
				addLog(" - Solai rigidi nel piano, capaci di distribuire le azioni sismiche orizzontali");
				addLog("   agli elementi resistenti verticali, con traslazioni e rotazioni d'insieme.");
				addLog(" - Eccentricità accidentale del centro di massa = 5 % dimensioni edificio");
				addLog("1.5  VERIFICHE E CODICI DI CALCOLO");
				addLog(" -Verifiche a pressoflessione nel piano pareti: agli stati limite");
				addLog(" - Verifiche a taglio nel piano pareti: agli stati limite");
				addLog(" - Criterio di verifica a taglio pareti:");
				addLog(" a sezione parzializzata(sez.intera per murature armate), con fvk = fvko + µ·So");
				addLog(" - Verifiche a pressoflessione fuori piano pareti: agli stati limite");
				addLog(" Tutti i codici di calcolo sono dettagliati nei capitoli seguenti e nel manuale");
				addLog("1.6  UNITA' DI MISURA");
				addLog(" Se non diversamente indicato, si misurano:");
				addLog(" Forze: daN(1daN = 10N = 1, 02 Kgforza)");
				addLog(" Pressioni: daN / cm² (1daN / cm² = 1Bar = 0.1MPa)");
				addLog(" Lunghezze: cm");
				addLog("2. CARATTERISTICHE DEI MATERIALI");
				addLog("fvko = resistenza caratteristica a taglio");
				addLog("fmk = resistenza caratteristica a compressione");
				addLog("µ = coefficiente di attrito del materiale");
				addLog("FC = fattore di confidenza");
				addLog("YmF = Coeff.di sicurezza parziale del materiale in Combinazione fondamentale");
				addLog("Ym = Coeff.di sicurezza parziale del materiale in Combinazione sismica");
				addLog("FC = fattore di confidenza");
				addLog("fmdF = fmk / (YmF·FC), resistenza a compressione in Combinazione fondamentale");
				addLog("fmd = fmk / (Ym·FC), resistenza a compressione in Combinazione sismica");
				addLog("fvdo = fvko / (Ym·FC), resistenza a taglio in assenza di sforzo normale");
				addLog("E = modulo elastico normale di calcolo");
				addLog("G = modulo elastico tangente di calcolo");
				addLog("Ps = peso specifico");
				addLog("Tipo = Tipologia del materiale:");
				addLog("       1 = Materiale non armato");
				addLog("       2 = Materiale armato - acciaio Barre, rif.fyd = 390MPa");
				addLog("       3 = Materiale armato - composito Barre o FRP con connettori, rif.ffd = 450MPa");
				addLog("       MATERIALE 1(blocchi di cemento)");

				addLog("       fmk fvko       µ FC    YmF Ym     fmdF fmd      fvdo E         G Ps     Tipologia");
				addLog("       daN / cm²   daN / cm²     - - - -daN / cm²  daN / cm²   daN / cm²   daN / cm²   daN / cm²  daN / cm³");
				addLog("       67,00      2,00    0,40    1,00   3,00    2,16   22,33     31,02     0,93     67000     26800   0,002400    Tipo 1");

				addLog("       ----------------------------------------------------------------------------------------------------------------------");
				addLog("3. CARATTERISTICHE GEOMETRICHE E STATICHE DELLA STRUTTURA");
                 // Section 3, storeys from the top: pier geometry with lengths multiplied by 100
                 // and areas by 10000 for the centimetre columns, and alfa multiplied by 180/π.
                 for (i = Piani.Count; i >= 1; i--)
                {
                    piano = Piani[i - 1];
                    addLog(string.Format("PIANO/LIV.{0}", i));
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11:12}{12:12}{13,10}{14,10}", "NE", "x", "y", "t", "L", "h", "Alfa", "MAT", "VinL", "VinT", "R.Sis", "Kx", "Ky", "A", "A%"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11,12:#.###E+00}{12,12:#.###E+00}{13,10}{14,10}",
                                                    j,
                                                    Math.Round(setto.xc*100,0), 
                                                    Math.Round(setto.yc * 100,0), 
                                                    Math.Round(setto.t*100 ,0),
                                                    Math.Round(setto.b*100,0),
                                                    Math.Round(setto.h*100,0),
                                                    setto.alfa*180/Math.PI,
                                                    0,
                                                    setto.VinL,
                                                    setto.VinT,
                                                    0,
                                                    setto.Kx,
                                                    setto.Ky,
                                                    Math.Round(setto.area * 10000 ,0),
                                                    0
                                                    ));
                    }
                    // Storey totals follow each pier table: stiffnesses, pier area, and the
                    // footprint inertias multiplied by 1e6.
                    addLog(string.Format("Rigidezza del piano Kx = {0:#.###E+00} daN/cm",piano.Kx));
                    addLog(string.Format("Rigidezza del piano Ky = {0:#.###E+00} daN/cm",piano.Ky));
                    addLog(string.Format("Area totale pareti resistenti A = {0:#.###E+00} cm² ({1:#.###} m²)",piano.areaSetti * 10000,piano.areaSetti));
                    addLog(string.Format("M.inerzia attorno ad asse x' baricentrico, JGx'= {0:#.###E+00} cm4",(piano.Jgx * 1000000)));
                    addLog(string.Format("M.inerzia attorno ad asse y' baricentrico, JGy'= {0:#.###E+00} cm4",(piano.Jgy * 1000000)));
                    addLog("");
				}
				addLog("4.1  ANALISI DEI CARICHI DISTRIBUITI E COMBINAZIONI DI CARICO");
				addLog("4.2  ANALISI DEI CARICHI SUI SETTI IN COMBINAZIONE SISMICA");
				addLog("NE = numero di identificazione dell'elemento/parete");
				addLog("Wa = Ps·L·t·h(peso proprio di tutto l'elemento)");
				addLog("Ws = a·b·n·Qs(peso delle aree di piano di pertinenza, da carichi distribuiti Qs)");
				addLog("We = Wa + Ws");
                // Section 4.2 prints the SLV weights of each pier, multiplied by 100.
                curCmb = 1;
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}", i));
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}","NE","We","Wa","Ws"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7}{1,10:0}{2,10:0}{3,10:0}",
                                        j,
                                        setto.We[curCmb] * 100,
                                        setto.Wa[curCmb] * 100,
                                        setto.Ws[curCmb] * 100
                                        ));
                    }
                    addLog("");
				}
				addLog("5. PESI E SCARICHI SUI SETTI RESISTENTI");
				addLog("NE = n.elemento / parete");
				addLog("N = Peso sovrastante(sforzo normale al piede dell'elemento/parete)");
				addLog("So = N / (L·t), pressione media verticale sulla sezione");
				addLog("e1 = Eccentricità di N ad h/ 2(per carichi verticali e tolleranze di esecuzione)");
				addLog("P = Pesi progressivi");

                // Section 5 prints the SLV base loads Nb[1], the stress So[0] stored by the SLV
                // vertical-load pass and e3[1]. Each storey then gets its load total, pier area
                // and mean pressure.
                curCmb = 1;
                for (i = Piani.Count; i >= 1; i--)
                {
                    // Npro and Atot restart for each storey.
                    double Npro=0;
                    double Atot=0;

                    addLog(string.Format("PIANO/LIV.{0}" , i));
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}","NE","N","So","e1"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        Npro+=setto.Nb[curCmb];
                        Atot+=setto.area;
                        addLog(string.Format("{0,7}{1,10:0}{2,10:0.##}{3,10:0.##}",
                                                j,
                                                setto.Nb[curCmb] * 100,
                                                setto.So[0]/100,
                                                setto.e3[curCmb] * 100
                                                ));
                    }
					addLog(string.Format("P({0}): {1} daN",i,Npro*100));
					addLog(string.Format("Totale area pareti, A = {0} cm²", (Atot*10000)));
					addLog(string.Format("Pressione media, P/A =  {0:0.###} daN/cm²",Npro/Atot/100));
					addLog("");
				}
				addLog(string.Format("6. FORZE SISMICHE E TAGLIANTI DI PIANO / Sd,DLV ={0:0.###}",Sd_SLV));
				addLog("hi = altezza interpiano / livello");
				addLog("DX = dimensione massima del piano in direzione X");
				addLog("DY = dimensione massima del piano in direzione Y");
				addLog("zi = altezza del piano, dallo spiccato fondazioni");
				addLog("Yi = zi·Wi / Sum(Wi·zi), coefficiente distributivo sismico {ø1}");
				addLog("Wi = peso sismico oscillante di piano: impalcato + (pareti inf)/ 2 + (pareti sup)/ 2");
				addLog("Lambda = 0,85 = coefficiente correttivo delle azioni sismiche");
				addLog("W* = 38307 = Sum(W1), peso sismico totale = massa partecipante");
				addLog("Fh = 9312 = W *·Sd·Lambda, forza sismica totale");
				addLog("Fi = Fh·Yi, forza sismica di piano");
				addLog("Vi = tagliante sismica di piano");
				addLog("Sum(Wi) = Peso sovrastante il piano");

                // Section 6 uses SLV values; Yi is the storey's share, MpxHf / total MpxHf.
                curCmb = 1;
                addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11,10}","N.","hi","DX","DY","zi","Wi","Yi","Fi","Vi","Sum(Wi)","UX","UY"));
                for (i = Piani.Count; i >= 1; i--)
                {
                    piano = Piani[i - 1];
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10:0}{6,10:0.#####}{7,10:0}{8,10:0}{9,10:0}{10,10:#.###E+00}{11,10:#.###E+00}",
                                         i,
                                         Math.Round(piano.h * 100, 0),
                                         piano.DX * 100,
                                         piano.DY * 100,
                                         piano.hf * 100,
                                         piano.Mp[curCmb] * 100,
                                         (piano.MpxHf[curCmb] / MpxHf[curCmb]), 
                                         piano.Fs[curCmb] * 100,
                                         piano.Ts[curCmb] * 100,
                                         piano.Mc[curCmb] * 100,
                                         piano.UX[curCmb],
                                         piano.UY[curCmb]
                                         ));
 				}
				addLog(string.Format("Spostamento convenzionale ultimo piano: Sum(UX) = {0,10:#.###E+00} m",SumUX));
				addLog(string.Format("Spostamento convenzionale ultimo piano: Sum(UY) = {0,10:#.###E+00} m",SumUY));
				addLog(string.Format("Periodo T1x = 2·Sqr[Sum(UX)] = {0,6:0.###} s",T1x));
				addLog(string.Format("Periodo T1y = 2·Sqr[Sum(UY)] = {0,6:0.###} s",T1y));
				addLog("");
				addLog("7. GEOMETRIA DEI PIANI, BARICENTRI MASSE E RIGIDEZZE, ECCENTRICITA'");
                // Section 7 prints the mass and stiffness centres and eccentricities as the last
                // computation pass left them, with the SLV mass Mp[1].
                curCmb = 1;
                addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11,10}{12,10}{13,10}{14,10}","N.","XG","YG","XK","YK","e1x","e1y","e2x","e2y","LX","LY","z","Kx","Ky","Wi"));
                for (i = Piani.Count; i >= 1; i--)
                {
                    piano = Piani[i - 1];
                    addLog(string.Format("{0,7}{1,10:0}{2,10:0}{3,10:0}{4,10:0}{5,10:0}{6,10:0}{7,10:0}{8,10:0}{9,10:0}{10,10:0}{11,10:0}{12,10:#.###E+00}{13,10:#.###E+00}{14,10:0}",
                                            i,
                                            piano.Xg * 100,
                                            piano.Yg * 100,
                                            piano.Xr * 100,
                                            piano.Yr * 100,
                                            piano.e1x * 100,
                                            piano.e1y * 100,
                                            piano.e2x * 100,
                                            piano.e2y * 100,
                                            piano.DX * 100,
                                            piano.DY * 100,
                                            piano.hf * 100,
                                            piano.Kx,
                                            piano.Ky,
                                            piano.Mp[curCmb]*100
                                            ));
                                                        
                }
				addLog("");
				addLog(string.Format("8. RIPARTIZIONE DELLE FORZE SISMICHE / Sd,DLV = {0:0.###}g",Sd_SLV));
				addLog("V1x - forza sisma dir.X ripartita per rigidezze Kx(traslazione del piano / liv)");
				addLog("V2x - forza sisma dir.X per eccentricità effettiva delle masse(rot./ torsione)");
				addLog("V3x - forza sisma dir.X per eccentricità accidentale delle masse(rot./ torsione)0,05DX - DY");
				addLog("V1y - forza sisma dir.Y ripartita per rigidezze Ky(traslazione del piano / liv)");
				addLog("V2y - forza sisma dir.Y per eccentricità effettiva delle masse(rot./ torsione)");
				addLog("V3y - forza sisma dir.Y per eccentricità accidentale delle masse(rot./ torsione)0,05DX - DY");
				addLog("VX = V1x + V2x +| V3x | tagliante in dir.X per solai rigidi e connessi");
				addLog("VY = V1y + V2y +| V3y | tagliante in dir.Y per solai rigidi e connessi");

                   // Section 8 prints the SLV shear parts of each pier and then their storey sums.
                   curCmb = 1;
                   for (i = Piani.Count; i >= 1; i--)
                   {
                       piano = Piani[i - 1];
                       // Per-storey totals of the shear parts, printed after the pier rows.
                       double v1x,v1y,v2x,v2y,v3x,v3y,vx,vy;
                       v1x=v1y=v2x=v2y=v3x=v3y=vx=vy=0;
                       addLog(string.Format("PIANO/LIV.{0}" , i));
                       addLog(string.Format("{0,7} {1,10} {2,10} {3,10} {4,10} {5,10} {6,10} {7,10} {8,10}","NE","V1x","V2x","V3x","VX","V1y","V2y","V3y","VY"));
                       for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                       {
                           SettoMurario setto = Piani[i - 1].Setti[j - 1];
                           addLog(string.Format("{0,7} {1,10:0} {2,10:0} {3,10:0} {4,10:0} {5,10:0} {6,10:0} {7,10:0} {8,10:0}",
                                                    j,
                                                    setto.V1x[curCmb] * 100,
                                                    setto.V2x[curCmb] * 100,
                                                    setto.V3x[curCmb] * 100,
                                                    setto.Vx[curCmb] * 100,
                                                    setto.V1y[curCmb] * 100,
                                                    setto.V2y[curCmb] * 100,
                                                    setto.V3y[curCmb] * 100,
                                                    setto.Vy[curCmb] * 100
                                                    ));
                           v1x+=setto.V1x[curCmb];
                           v2x+=setto.V2x[curCmb];
                           v3x+=setto.V3x[curCmb];
                           vx+=setto.Vx[curCmb];
                           v1y+=setto.V1y[curCmb];
                           v2y+=setto.V2y[curCmb];
                           v3y+=setto.V3y[curCmb];
                           vy+=setto.Vy[curCmb];

                       }
                       addLog("");
                       addLog(string.Format("{0,7} {1,10:0} {2,10:0} {3,10:0} {4,10:0} {5,10:0} {6,10:0} {7,10:0} {8,10:0}",
                                                    i,
                                                    v1x* 100,
                                                    v2x* 100,
                                                    v3x* 100,
                                                    vx* 100,
                                                    v1y* 100,
                                                    v2y* 100,
                                                    v3y* 100,
                                                    vy* 100
                                                    ));

                   }
                   addLog("");

				addLog(string.Format("9. VERIFICHE RESISTENZA (RES) A PRESSOFLESSIONE E TAGLIO NEL PIANO: Sd,DLV={0:0.###}g (CSP=1)", Sd_SLV));
				addLog("9.1 Sollecitazioni di calcolo per elementi sismo-resistenti\r\n  (Rif.Grafici Fig.6-Cap.A5 Ipotesi,modelli,procedure di calcolo)");
				addLog("NE = n.elemento / pannello / parete");
				addLog("h = altezza dell'elemento");
				addLog("Ved = VX·cos(Alfa) + VY·sen(Alfa), taglio di progetto agente sulla sezione");
				addLog("Med = momento di progetto piu' gravoso agente al piede dell'elemento");
				addLog("Ned = sforzo normale");
                // Section 9.1 reads slot 0, where verificaNelPiano stores its SLV results.
                curCmb = 0;
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}" , i));
                    addLog(string.Format("{0,7} {1,7} {2,7} {3,7} {4,7}","NE","h","Ved","Med","Ned"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7} {1,7} {2,7:0} {3,7:0} {4,7:0}",
                                                    j,
                                                    setto.h * 100,
                                                    setto.Ved[curCmb] * 100,
                                                    setto.Med[curCmb] * 100, 
                                                    setto.Ned[curCmb] * 100
                                                    ));

                    }
                    addLog("");
                }
                addLog("");
				addLog("9.2 Verifiche di resistenza a pressoflessione e taglio per elementi sismo-resistenti");
				addLog("Si verificano gli elementi resistenti per azioni nel loro piano allo SLU, considerando:");
				addLog("So *     = So, pressione verticale senza decompressione sismica");
				addLog("Ved = VX·cos(Alfa) + VY·sen(Alfa), tagliante sismica agente di progetto sul piano parete");
				addLog("Med = momento di progetto, agente al piede dell'elemento");
				addLog("Mu = Momento ultimo resistente per collasso a pressoflessione:");
				addLog("per muratura ordinaria: Mu = So·t·L²[1 - So / (0, 85·fmd)] / 2");
				addLog("per muratura armata: vedi Procedure punto A.10");
				addLog("->nota: Mu = 0 indica schiacciamento: So > 0,85·fmd");
				addLog("L'      = Zona compressa dell'elemento");
				addLog("L = Lunghezza dell'elemento");
				addLog("B = L'/L coefficiente di parzializzazione della sezione (B=1=sez. non parzializzata)");
				addLog("fvd = fvk / (Ym·FC) = (fvko + µ·So'/B)/(Ym·FC), tensione di calcolo a taglio");
				addLog("Vt = Vt,m + Vt,s resistenza a taglio della sezione:");
				addLog("per muratura: Vt,m = fvd·t·L'=fvd·t·L·B; per armature: Vt,s=0,60·Asw·fyd·L/s");
				addLog("con s = passo dell'armatura");
				addLog("TSF = Tasso di sfruttamento: max(Me / Mr; Ve / Vr) [+Infinito = schiacciamento]");
				addLog("Esito = V - Verifica a pressoflessione e taglio");
				addLog("VRA - Verifica solo per ridistribuzione o con materiale armato");
				addLog("VA - Verifica solo con materiale armato");
				addLog("NV - Non verifica in nessun caso(schiacciamento: materiale con fmk insufficiente)");
				addLog("Aa = area armatura a pressoflessione, verticale, su ogni zona di estremità");
				addLog("Asw / 50 = area armatura a taglio, orizzontale, da disporre con passo s = 50 cm");
				addLog("COLL.   = PFL - Collasso prevalente a pressoflessione");
				addLog("= TA - Collasso prevalente a taglio");
                // In section 9.2, So[1] is the mid-height stress stored by verificaFuoriDalPiano;
                // the in-plane results come from slot 0.
                curCmb = 0;
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}",i));
                    addLog(string.Format("{0,7} {1,10} {2,10} {3,10} {4,10} {5,10} {6,10} {7,10} {8,10} {9,10} {10,10} {11,10} {12,10} {13,10}",
                        "NE","So*","Ved","Med","Mu","B = L'/L","fmd","fvd","Vt","TSF","Esito","Aa","Asw/50","COLL"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7} {1,10:0.##} {2,10:0} {3,10:0} {4,10:0} {5,10:0.###} {6,10:0.##} {7,10:0.##} {8,10:0} {9,10:0.###} {10,10:0.##} {11,10:0.##} {12,10:0.##} {13,10:0.##}",
                                            j, 
                                            setto.So[1] / 100, 
                                            setto.Ved[curCmb] * 100, 
                                            setto.Med[curCmb] * 100, 
                                            setto.Mu[curCmb] * 100,
                                            setto.Zc[curCmb],
                                            setto.fmd / 100,
                                            setto.fvd / 100,
                                            setto.Vt[curCmb] * 100,
                                            setto.TSF[curCmb],
                                            setto.verifiche[curCmb],
                                            0, 0, 0
                                            ));
                    }
                    addLog("");
				}
				addLog("");
				addLog("Giudizio Motivato di Accettabilità dei Risultati");
				addLog("<manca>");
				addLog("");

				addLog(string.Format("10. VERIFICHE RESISTENZA (RES) A PRESSOFLESSIONE FUORI PIANO: Sd,DLV={0:0.###}g (CSP=1)",Sd_SLV));
				addLog("Si verificano gli elementi resistenti alle azioni ortogonali al loro piano allo SLU, con modello di doppia");
				addLog("articolazione, quando questi risultano vincolati al piede e testa da piani rigidi e connessi ai pannelli,");
				addLog("ovvero trattenuti da tiranti-perni, ecc. (VinT=1-2)");
				addLog("Se sono presenti vincoli laterali (VinL) il comportamento del pannello è a lastra cernierata sul contorno.");
				addLog("L'assenza dei vincoli VinT/VinL di cui sopra, determina invece un modello a mensola libera nell'interpiano,");
				addLog("con notevole aggravio delle condizioni di verifica.");
				addLog("La procedura prevede il calcolo semplificato di cui alle NTC2018, con diagramma delle compressioni");
				addLog("rettangolare con valore 0,85·fmd, trascurando la resistenza a trazione della muratura.");
				addLog("Si prevede la possibilità di verifica di muratura armata");
				addLog("Si indica con:");
				addLog("NE      = n. elemento/pannello/parete");
				addLog("H       = 320  cm, altezza della struttura");
				addLog("t,L     = dimensioni in pianta dell'elemento");
				addLog("h       = altezza dell'elemento");
				addLog("Z       = altezza del baricentro dell'elemento dallo spiccato fondazione");
				addLog("ro      = coeff. di vincolo verticale del pannello (ro=1 vincoli VinL non presenti, vedi n.4)");
				addLog("per vincoli VinL presenti: 0,5<(h/L)<1 ->ro=1,5-h/L ; (h/L)>1 ->ro=1/[1+(h/L)²]");
				addLog("A       = t·L, area dell'elemento");
				addLog("Ps      = peso specifico del materiale (daN/cm³)");
				addLog("E       = modulo elastico del materiale");
				addLog("J       = L·t³/12, momento d'inerzia fuori piano del pannello");
				addLog("Ta      = 0,64·h²[Sqr(A·Ps/g·E·J·(1-N/Ncrit))], periodo proprio elemento prismatico con doppia articolazione");
				addLog("Ncrit   = 9,86·E·J/h², carico critico elemento prismatico con doppia articolazione");
				addLog("Ta      = 0,64·h²·L²/(h²+L²)[Sqr(t·Ps/g·E·t³/12)], periodo proprio lastra incernierata sul contorno/VinL=1");
				addLog("Sa      = ag·S·[3(1+z/H)/(1+(1-Ta/T1)²)-0,5 ]/g, accelerazione prudenziale di calcolo");
				addLog("T1      = 0,03s, periodo proprio dell'intera struttura");
				addLog("Wa      = Ps·t·L·h, peso proprio dell'elemento");
				addLog("Fa      = Wa·Sa/qa, forza sismica per peso dell'elemento (qa=3)");
				addLog("pa      = Fa/(L·h), forza sismica ripartita per peso dell'elemento");
				addLog("---- Caso doppia articolazione (presenza solai rigidi ancorati o tirantature)");
				addLog("Ned     = N - Wa/2, sforzo normale agente a metà altezza dell'elemento");
				addLog("Med     = Fa·h/8 + e1·Ned, momento di progetto, agente a metà altezza dell'elemento");
				addLog("---- Caso presenza vincoli laterali efficaci/VinL=1");
				addLog("Ned     = N - Wa/2, sforzo normale agente a metà altezza dell'elemento");
				addLog("Med     = Fa·h/c + e1·Ned, momento di progetto, agente a metà altezza dell'elemento (8<=c(h,L)<=20)");
				addLog("---- Caso mensola (assenza vincoli in testa e vincoli laterali)");
				addLog("Fa2     = Ws·Sa/qa, forza sismica in testa all'elemento per scarico del solaio di piano");
				addLog("Ned     = N, sforzo normale agente al piede dell'elemento");
				addLog("Med     = Fa·h/2 + Fa2·h + e1·Ned, momento di progetto, agente al piede dell'elemento");
				addLog("----");
				addLog("e       = Med/Ned, eccentricità di calcolo");
				addLog("Mrd     = Momento resistente (per muratura ordinaria: Mu=So·L·t²[1-So/(0,85·fmd)]/2)");
				addLog("TSF     = Tasso di sfruttamento: Me/Mr (+Infinito=schiacciamento)");
				addLog("Esito   = V  -Verifica");
				addLog("= VA -Verifica con armature");
				addLog("= NV -Non verifica: schiacciamento");
				addLog("Aa      = area armatura verticale a pressoflessione, diffusa su ogni paramentoSi verificano gli elementi resistenti alle azioni ortogonali al loro piano allo SLU, con modello di doppia");
                // Section 10 reads the out-of-plane slot 1 (sterzo) together with the SLV entries
                // of e and So.
                curCmb = 1;
                // sterzo selects the check slot that the columns below read.
                int sterzo = 1;
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}" ,i));
                    addLog(string.Format("{0,7}{1,7}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11,10}{12,10}{13,10}{14,10}{15,10}",
                        "NE","ro","Z","Ta","Sa","pa","Fa","Fa2","Med","Ned","e","So","Mrd","TSF","Esito","Aa"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7}{1,7}{2,10:0.###}{3,10:0.###}{4,10:0.###}{5,10:0}{6,10:0}{7,10:0}{8,10:0}{9,10:0}{10,10:0.##}{11,10:0.##}{12,10:0}{13,10:0.###}{14,10:0}{15,10:0}", 
                            j,
                            setto.ro,
                            Piani[i - 1].hf - Piani[i - 1].h / 2,
                            setto.Ta,
                            setto.Sa[sterzo],
                            setto.pa * 100,
                            setto.Fa * 100,
                            setto.Fa2 * 100,
                            setto.Med[sterzo] * 100,
                            setto.Ned[sterzo] * 100,
                            setto.e[curCmb] * 100,
                            setto.So[curCmb] / 100,
                            setto.Mu[sterzo] * 100,
                            setto.TSF[sterzo],
                            setto.status[sterzo],
                            0
                            ));
                    }
                    addLog("");
				}
				addLog("Giudizio Motivato di Accettabilità dei Risultati");

				addLog("11. VERIFICHE DEFORMAZIONI E RIGIDEZZE (RIG) ALLO SLE-SLD");
				addLog("11.1 Spostamenti (deformazioni) della struttura per lo SLV e lo SLD\r\n     (Rif.Grafici Fig.7-Cap.5A Ipotesi,modelli,procedure di calcolo)");
				sterzo = 2;
				curCmb = 1;
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}" , i));
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}","NE","dx SLV","dx SLD","dy SLV","dy SLD"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7}{1,10:0.######}{2,10:0.######}{3,10:0.######}{4,10:0.######}", 
                            j,
                            setto.dx[curCmb] * 100,
                            setto.dx[curCmb+1] * 100,
                            setto.dy[curCmb] * 100,
                            setto.dy[curCmb+1] * 100));
                    }
                    addLog("");
                }
                addLog("");
                addLog("11.2 Verifiche di rigidezze (RIG)");
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}" , i));
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}","NE","h","dr","r","TSF"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7}{1,10:0.##}{2,10:0.######}{3,10:0.######}{4,10:0.###}",
                            j,
                            setto.h * 100,
                            Math.Max(setto.dx[curCmb+1], setto.dy[curCmb+1]) * 100,
                            setto.r,
                            setto.TSF[sterzo]));
                    }
                    addLog("");
                }
                addLog("");

				addLog(string.Format("12. VERIFICHE MECCANISMI LOCALI/CATENE CINEMATICHE: Sd,DLV={0:0.###}g (CSP=1)\r\n    (Rif.Grafici Fig.10/Cap.A14 Ipotesi,modelli,procedure di calcolo)",Sd_SLV));
				sterzo = 3;
				curCmb = 1;
                for (i = Piani.Count; i >= 1; i--)
                {
                    addLog(string.Format("PIANO/LIV.{0}" ,i));
                    addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11,10}{12,10}{13,10}",
                        "N","z","Ta","W","P","Wpsu","Ws","VinL","VinT","ag,CLV","K(Ta,T1)","TSF","Esito","R,DLV"));
                    for (j = 1; j <= Piani[i - 1].Setti.Count; j++)
                    {
                        SettoMurario setto = Piani[i - 1].Setti[j - 1];
                        addLog(string.Format("{0,7}{1,10:0}{2,10:0.###}{3,10:0}{4,10:0}{5,10:0}{6,10:0}{7,10}{8,10}{9,10:0.####}{10,10:0.####}{11,10:0.###}{12,10}{13,10}",
                            j,
                            (Piani[i - 1].hf - setto.h / 2) * 100,
                            setto.Ta,
                            setto.Wa[curCmb] * 100,
                            setto.Nt[curCmb] * 100,
                            setto.Wpsu[curCmb] * 100,
                            setto.Ws[curCmb] * 100,
                            setto.VinL,
                            setto.VinT,
                            setto.agCLV,
                            setto.KTaT1,
                            setto.TSF[sterzo],
                            setto.status[sterzo],
                            0
                            ));

                    }
                    addLog("");
				}
				addLog("");
				addLog(string.Format("13. VERIFICHE FONDAZIONI E MURATURE IN COMB. FONDAMENTALE E SISMICA: Sd,DLV={0:0.###}g (CSP=1)",Sd_SLV));
				addLog(string.Format("M.inerzia attorno asse baricentrico x', JGxf=  {0,10:#.###E+00} cm4",(Piani[0].Jrx * 100000000)));
				addLog(string.Format("M.inerzia attorno asse baricentrico y', JGyf=  {0,10:#.###E+00} cm4",(Piani[0].Jry * 100000000)));
				addLog(string.Format("Area totale fondazioni Af = {0} cm²",(Piani[0].As*10000)));
				addLog(string.Format("XG = {0} cm,  ascissa baricentro delle masse",Piani[0].Xg * 100));
				addLog(string.Format("YG = {0} cm, ordinata baricentro delle masse",Piani[0].Yg * 100));
				addLog(string.Format("Mb = {0,10:#.###E+00} daN·cm, momento sismico agente",(Piani[0].Mb[1] * 100 * 100)));
				addLog("Bf = larghezza / spessore area fondazione");
				addLog("Lf = lunghezza area fondazione");
				addLog("x,y = coordinate del punto di verifica");
				addLog("Nd,v = scarichi in Comb.fondamentale");
				addLog("So, M = Nd,v / (L·t), pressione di calcolo sulle murature in Comb.fondamentale");
				addLog("So, T = Nd,v / (Bf·Lf), pressione di calcolo sul terreno fondazione in Comb.fondamentale");
				addLog("Nd = scarichi in combinazione sismica");
				addLog("So = Nd / (Bf·Lf), pressione in fondazione per carichi verticali in Comb.sismica");
				addLog("Sx = Mb | XG - x |/ JGyf, pressione per azione sismica in direzione x");
				addLog("Sy = Mb | YG - y |/ JGxf, pressione per azione sismica in direzione y");
				addLog("SxT = So + Sx pressione totale sul terreno per sisma dir.x");
				addLog("SyT = So + Sy pressione totale sul terreno per sisma dir.y");
				addLog("TSF = Max[So, T; SxT; SyT]/ qlim, Tasso di sfruttamento del terreno");
				addLog("TSFm = So,M / fmdF Tasso di sfruttamento della muratura in Comb.fondamentale");
				addLog("Esito = V - verifica; NV - non verifica");

				addLog(string.Format("{0,7}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}{7,10}{8,10}{9,10}{10,10}{11,10}{12,10}{13,10}{14,10}{15,10}",
                    "N","Bf","Lf","x","y","Nd.v","So.M","So.T","Nd","So","Sx","Sy","SxT","SyT","TSF","Esito"));
                sterzo = 4;
                curCmb = 0;
                for (i = 1; i <= Piani[0].Setti.Count; i++)
                {
                    SettoMurario setto = Piani[0].Setti[i - 1];
                    addLog(string.Format("{0,7}{1,10:0}{2,10:0}{3,10:0}{4,10:0}{5,10:0}{6,10:0.##}{7,10:0.##}{8,10:0}{9,10:0.##}{10,10:0.##}{11,10:0.##}{12,10:0.##}{13,10:0.##}{14,10:0.###}{15,10:0}",
                        i,
                        setto.B * 100,
                        setto.Lf * 100,
                        setto.xc * 100,
                        setto.yc * 100,
                        setto.Ned[sterzo] * 100,
                        setto.So[curCmb]/100,
                        setto.SoT[curCmb]/100,
                        setto.Ned[sterzo+1]*100,
                        setto.SoT[curCmb+1] / 100,
                        setto.Sx[sterzo+1] / 100,
                        setto.Sy[sterzo+1] / 100,
                        setto.SxT[sterzo + 1] / 100,
                        setto.SyT[sterzo + 1] / 100,
                        setto.TSF[sterzo],
                        setto.status[sterzo]
                        ));

                }
				addLog("");
				addLog("14. RIEPILOGO TASSI DI SFRUTTAMENTO DELLA STRUTTURA");
				addLog(" TSF (nel piano): "+System.Math.Round(TSF[0],3));
				addLog(" TSF (fuori dal piano): "+ System.Math.Round(TSF[1],3));
              	addLog(" TSF (esercizio danno): "+ System.Math.Round(TSF[2],3));
              	addLog(" TSF (catene cinematiche): "+ System.Math.Round(TSF[3],3));
              	addLog(" TSF (terreno): "+System.Math.Round(TSF[4]));
				addLog("16.  MODELLO MECCANICO GLOBALE SEMPLIFICATO");
				addLog("17. FASCE DI PIANO DEFINITE");
                
		}


        /*
 * Ricava lambda = distanza libera tra i vincoli/spessore. Uso nelle verifiche a
 * eccentricità 
*/
        void verificaSnellezza(Piano piano, SettoMurario setto)
        {
            double ro;
            ro = 1.0;
            if (setto.a > 0)        /*esiste un irrigidimento a momento flettente di un muro ortogonale*/
            {
                double h = setto.h / setto.a;
                if (h <= 0.5) ro = 1;
                else if (h <= 1) ro = 1.5 - h;
                else if (h > 1) ro = 1 / (1 + h * h);
            }
            setto.lambda = ro * setto.h / setto.t;
            if (setto.lambda > 20)
                addLog(string.Format("setto[{0}.{1}]: lamda({2}) maggiore di 20 ==> lamda impostato a 20", piano.hf, setto.pan, setto.lambda), 2);
        }


        /*verifica l'eccentricità trasversale del setto
		  Non utilizzata per le analisi in DLV */
        void verificaEccentricitaTrasversale(combinazione cmb,Piano piano, SettoMurario setto)
        {
            int curCmb=(int)cmb;
            retta r = new retta(false);
            double bar, Mv;
            double ecc = 0.0;
                         /* distanze baricentri solai */
            double dBSolaiSx = 0.0;
            double dBSolaiDx = 0.0;
            double x1, t1;
            double enSx, enDx;
            double eccV = 0.0;
            double pSx = 0.0, pDx = 0.0;
            Solaio solaioSx;
            Solaio solaioDx;
            Pannello pannello = piano.Pannelli[setto.pan-1];
            r.rettaIncl(setto.xc, setto.yc, setto.alfa);
            if (pannello.solaioSx > 0)
            {
                solaioSx = piano.Solai[pannello.solaioSx-1];
                dBSolaiSx = r.getDistPunto(solaioSx.xg, solaioSx.yg);
            }
            if (pannello.solaioDx > 0)
            {
                solaioDx = piano.Solai[pannello.solaioDx-1];
                dBSolaiDx = r.getDistPunto(solaioDx.xg, solaioDx.yg);
            }
            /* posizione setto superiore */
            x1 = setto.posSup;
            /* braccio dei carichi dei solai */
            t1 = setto.t / ecc_solai;
            if (setto.N2s[curCmb] != 0 && dBSolaiSx != 0)
                enSx = setto.N2s[curCmb] * Math.Abs(dBSolaiSx) / dBSolaiSx;/* eccentricità dei solai */
            else
                enSx = 0;
            if (setto.N2d[curCmb] != 0 && dBSolaiDx != 0)
                enDx = setto.N2d[curCmb] * Math.Abs(dBSolaiDx) / dBSolaiDx;/* di entrambi i lati */
            else enDx = 0;

            bar = setto.h / 200;  //tolleranza di esecuzione
            if (setto.Nc[curCmb] != 0)
                Mv = setto.Mv[curCmb] / setto.Nc[curCmb];
            else
                Mv = 0; /* eccentricità delle forze agenti sul setto */

            if (setto.N2s[curCmb] + setto.N2d[curCmb] + setto.N1[curCmb] + setto.N1Ape[curCmb] != 0)
                ecc = (enSx * t1 + enDx * t1 + (setto.N1[curCmb] + (setto.N1Ape[curCmb])) * x1 + setto.Nbalc[curCmb] * setto.lBalc / 8.0) /
                       (setto.N2s[curCmb] + setto.N2d[curCmb] + setto.N1[curCmb] +
                        (setto.N1Ape[curCmb]) + setto.Nbalc[curCmb]);
            setto.e1[curCmb] = Math.Abs(ecc);
            // eccentricità dei carichi verticali
            if (setto.N2s[curCmb] + setto.N2d[curCmb] > 0)
            {
                pSx = setto.PesoApeN1[curCmb] * enSx / Math.Abs(setto.N2s[curCmb] + setto.N2d[curCmb]);
                pDx = setto.PesoApeN1[curCmb] * enDx / Math.Abs(setto.N2s[curCmb] + setto.N2d[curCmb]);
            }
            if (setto.N2s[curCmb] + setto.N2d[curCmb] + setto.N1[curCmb] + (setto.N1Ape[curCmb]) != 0)
                eccV = ((enSx + pSx) * t1 + (enDx + pDx) * t1 + ((setto.N1[curCmb] + (setto.N1Ape[curCmb])) * x1)) /
                       (setto.N2s[curCmb] + setto.N2d[curCmb] + setto.N1[curCmb] + (setto.N1Ape[curCmb]) + setto.Pp[curCmb] +
                        setto.PesoApe[curCmb] + setto.PesoApeN1[curCmb]);   //eccentricità carichi verticali
            setto.e3[curCmb] = Math.Abs(eccV) + Math.Abs(bar);
            setto.et3[curCmb] = Math.Abs(eccV);
            setto.e2[curCmb] = setto.e3[curCmb] / 2 + Math.Abs(Mv);

            if (setto.e2[curCmb] < bar) setto.e2[curCmb] = bar;
            if (setto.e3[curCmb] < bar) setto.e3[curCmb] = bar;

            if (setto.e1[curCmb] > setto.t / 3)
                addLog(string.Format("setto[{0}.{1}]: e1({2:0.####}) maggiore di 1/3*t({3:0.####})", Piani.IndexOf(piano), piano.Setti.IndexOf(setto) + 1, setto.e1[curCmb], setto.t / 3));
            if (setto.e2[curCmb] > setto.t / 3)
                addLog(string.Format("setto[{0}.{1}]: e2({2:0.####}) maggiore di 1/3*t({3:0.####})", Piani.IndexOf(piano), piano.Setti.IndexOf(setto) + 1, setto.e2[curCmb], setto.t / 3));
            if (setto.e3[curCmb] > setto.t / 3)
                addLog(string.Format("setto[{0}.{1}]: e3({2:0.####}) maggiore di 1/3*t({3:0.####})", Piani.IndexOf(piano), piano.Setti.IndexOf(setto) + 1, setto.e3[curCmb], setto.t / 3));
        }

        /* Verifica longitudinale (momenti Mb) */
        void verificaEccentricitaLongitudinale(combinazione cmb, Piano piano, SettoMurario setto)
        {
            int curCmb=(int)cmb;
            double eloc;
            if (setto.Nb[curCmb] != 0)
                eloc = setto.Mb[curCmb] / setto.Nb[curCmb];
            else
                eloc = 0;
            setto.eb[curCmb]=eloc;
            if (eloc > 1.3 * setto.b / 6)
                addLog(string.Format("setto[{0}.{1}]: eb({2}) maggiore di 1/3*b/6({3})", Piani.IndexOf(piano), piano.Setti.IndexOf(setto) + 1, eloc, 1.3 * setto.b / 6), 2);
        }

        /* Verifica a pressoflessione e taglio nel piano */
        void verificaNelPiano(combinazione cmb, Piano piano, SettoMurario setto)
        {
            int curCmb=(int) cmb;
            double zl, czl, d;
            int i = 0; 	// caso NORMALETESTA Med = Ved * h / 2
            setto.Ved[i] = setto.V[curCmb];
            setto.Med[i] = setto.Ved[i] * setto.h / 2;
            setto.Ned[i] = setto.Nb[curCmb];
            setto.fmd = tipoMuratura.sk * 1000 / GetGamma_m();
            setto.Mu[i] = 0.5 * setto.So[i] * Math.Pow(setto.b, 2) * setto.t * (1 - setto.So[i] / (0.85 * setto.fmd));

            if (setto.Ned[i] != 0) setto.eb[curCmb] = setto.Med[i] / setto.Ned[i]; else setto.eb[curCmb] = 0;

            double Msdu = setto.Med[i] / setto.Mu[i];  //coeff. riduzione momenti

            double A = setto.area;

            if (setto.eb[curCmb] > setto.b / 6)
            {
                double xval = setto.b / 2 - setto.eb[curCmb];
                xval = Math.Abs(xval);
                zl = 3 * xval;
                setto.Zc[i] = zl / setto.b;
                A = 3 * xval * setto.t;
            }
            else setto.Zc[i] = 1;
            if (setto.Zc[i] != 0)
                setto.fvd = ((tipoMuratura.tk * 1000) + 0.4 * setto.So[i] / setto.Zc[i]) / GetGamma_m();
            else
                setto.fvd = 0;

            if (A < 0)
                setto.Vt[i] = 0;
            else
                setto.Vt[i] = A * setto.fvd;

            czl = Math.Abs(setto.Ved[i]) / Math.Abs(setto.Vt[i]);
            d = Math.Max(Msdu, czl);
            setto.TSF[i] = d;
            if (d <= 1)
                setto.verifiche[i]="V";
            else
                setto.verifiche[i] = "NV";
        }


        void verificaFuoriDalPiano(combinazione cmb, Piano piano, SettoMurario setto)
        {
            int curCmb=(int)cmb;
            int sterzo=1;
            /*lastra vincolata fuori piano con continuità*/
            double Tagmed = setto.calcT1(3,setto.So[curCmb],tipoMuratura.E_G,tipoMuratura.peso);
            double zg = piano.hf - piano.h / 2;
            /*
	 * spettro di progetto per pareti ancorate o vincolate con continuità:
	 * 0,1<zi/H<0,6;TB<Ta<TC
	 */
            double accSpettrale = ag_g_SLV*S*(3*(1+zg/H)/(1+Math.Pow(1-Tagmed/T1,2))-0.5);

            double drittura = q;
            double W1 = setto.Wa[curCmb]*accSpettrale/drittura;
            double W2 = setto.PesoApeN1[curCmb] * accSpettrale / drittura;
            double dpressione = W1 / (setto.b * setto.h);
            /* caso doppia articolazione */
            double dforzam = setto.Nb[curCmb] - setto.Wa[curCmb] / 2;
            double dmomenti = W1 * setto.h / 8 + setto.e2[curCmb] * dforzam;
            double eeff = dmomenti / dforzam;
            double ssollecitazione = dforzam / setto.area;
            double verresedistazza = 0.5 * ssollecitazione * setto.b * setto.t * setto.t *
                                               (1 - ssollecitazione / (0.85 * setto.fmd));
            double limite = dmomenti / verresedistazza;
            setto.e[curCmb] = eeff;
            setto.Med[sterzo] = dmomenti;
            setto.Ned[sterzo] = dforzam;
            setto.Ved[sterzo] = 0;
            setto.Mu[sterzo] = verresedistazza;
            setto.Sa[sterzo] = accSpettrale;
            setto.So[sterzo] = ssollecitazione;
            setto.pa = dpressione;
            setto.Ta = Tagmed;
            setto.ro = 1.0;
            setto.Fa = W1;
            setto.Fa2 = W2;
            setto.TSF[sterzo] = limite;
        }
        void verificaDeformazioni(combinazione cmb, Piano piano, SettoMurario setto)
        {
            int curCmb=(int) cmb;
            int sterzo = 2;

            /* si sommano gli spostamenti spettrali delle masse */
            setto.dx[curCmb] = setto.Vx[curCmb] / setto.Kx;/*Kx e Ky sono le rigidezze alla traslazione nel piano */
            setto.dy[curCmb] = setto.Vy[curCmb] / setto.Ky;

            if (cmb == combinazione.sismica_SLD)
            {
                setto.r = Math.Max(setto.dx[curCmb], setto.dy[curCmb]) / setto.h;
                setto.Ved[sterzo] = setto.Vx[curCmb];
                /* spostamenti piano */
                setto.TSF[sterzo] = setto.r / 0.002;
                setto.status[sterzo] = "OK";

            }
        }
        /* coefficiente di amplificazione spettrale in funzione del rapporto Ta/T1 */
        double getKTaT1(double Ta,double T1)
        {
            double v = 0;
            double tb = 0.8, tc = 1.4;
            double s = 5;
            if (T1 > 0.5 && T1 <= 1)
            {
                tb = 0.3;
                tc = 1.2;
                s = 4;
            }
            else
            {
                tb = 0.3;
                tc = 1.0;
                s = 2.5;
            }
            if (Ta < tb * T1)
                v = s / (1 + (s - 1) * Math.Pow((1 - Ta / (tb * T1)), 2));
            else if (Ta < tc * T1)
                v = s;
            else
                v = s / (1 + (s - 1) * Math.Pow((1 - Ta / (tc * T1)), 2));
            return v;
        }
        void verificheMeccanismiLocali(combinazione cmb, Piano piano, SettoMurario setto)
        {
            int curCmb=(int)cmb;
            int sterzo=3;
            int curPiano = 1;

            double qmec1 = 2.0;
			double qmec2 = 1.0;
            setto.Wpsu[curCmb] = 0.0;

            double Pp_e_W_setto = setto.Wa[curCmb];							// Peso dell'elemento (pareti)
            double report_carico_verticale = setto.Nt[curCmb];				// Pesi Sovrastanti
            double zs = piano.hf - setto.h / 2;			                    // z = altezza livello setto
            setto.KTaT1 = getKTaT1(setto.Ta, T1);
            setto.KTaT1 = 1.6411;

            double dvalore = setto.t * ((Pp_e_W_setto + report_carico_verticale)/ (Pp_e_W_setto + 2 * report_carico_verticale)) / setto.h;

            if (curPiano != 0)
                dvalore = setto.t * ((4 * Pp_e_W_setto + 6 * report_carico_verticale) / Pp_e_W_setto) / setto.h;

            //  per murature semplici
            double dvalenz = 1.35;
            double impalcato = 1.0;
            double espress = dvalore / (impalcato * dvalenz) / (S * (1 + zs/H) * setto.KTaT1);
            setto.agCLV = qmec1 * espress;

            setto.agDLV = ag_g_SLV * qmec2;   /* accelerazione richiesta */
            setto.TSF[sterzo] = setto.agDLV / setto.agCLV;                               /* moltiplicatore sismico */
            if (setto.TSF[sterzo] <= 1)
                setto.status[sterzo] = "OK";
            else
                setto.status[sterzo] = "NV";
        }
        /* verifica delle fondazioni in combinazione fondamentale e sismica */
        void verificaFondazioni(combinazione cmb, Piano piano, SettoMurario setto)
        {
            int curCmb=(int)cmb;
            int sterzo = 4;

            double xpos = setto.xc;
            double ypos = setto.yc;

            double xg = piano.Xg;
            double yg = piano.Yg;
            double moment = piano.Mb[curCmb + 1];
            double yJ = piano.KyX;
            double xJ = piano.KxY;
            setto.SoT[curCmb] = setto.Nb[curCmb] / (setto.B * setto.Lf);
            setto.SoT[curCmb + 1] = setto.Nb[curCmb + 1] / (setto.B * setto.Lf);
            setto.Ned[sterzo] = setto.Nb[curCmb];
            setto.Ned[sterzo + 1] = setto.Nb[curCmb + 1];
            setto.Sx[sterzo + 1] = moment * Math.Abs(xg - xpos) / yJ;
            setto.Sy[sterzo + 1] = moment * Math.Abs(yg - ypos) / xJ;
            setto.SxT[sterzo + 1] = setto.So[curCmb + 1] + setto.Sx[sterzo + 1];
            setto.SyT[sterzo + 1] = setto.So[curCmb + 1] + setto.Sy[sterzo + 1];
            double amp_ris =400.0;

            setto.TSF[sterzo] = ExtMath.Max(new double[3] { setto.SoT[curCmb], setto.SxT[sterzo + 1], setto.SyT[sterzo + 1] })/ amp_ris;
            if (setto.TSF[sterzo] <= 1)
                setto.status[sterzo]= "V";
            else
                setto.status[sterzo] = "NV";
        }
        void verificaTSF()
        {
            int d;

            for (d = 1; d <= 5; d++)
                TSF[d-1] = 0;
            for (int p = 1; p <= Piani.Count; p++)
            {
                for (int j = 1; j <= Piani[p-1].Setti.Count; j++)
                {
                    var setto = Piani[p-1].Setti[j-1];
                    for (d = 1; d <= 5; d++)
                        if (setto.TSF[ d-1] > TSF[d-1])
                            TSF[d-1] = setto.TSF[d-1];
                }
           }
        }

        public class Travetto
        {
            public double x1;
            public double y1;
            public double x2;
            public double y2;
            public double L;

            public void Set(double x1, double y1, double x2, double y2)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
            }
            public void SetParallelo(double dx, double dy)
            {
                x1 += dx;
                y1 += dy;
                x2 += dx;
                y2 += dy;
            }
            public Travetto()
            {
            }
        }

        public class TipoMuratura
        {
            public string Nome;
            public int tm;
            public double peso;
            public double sk;
            public double tk;
            public double G_tk;
            public double E_G;

            public TipoMuratura(string Nome, int tm, double peso, double sk, double tk, double G_tk, double E_G)
            {
                this.Nome = Nome;
                this.tm = tm;
                this.peso = peso;
                this.sk = sk;
                this.tk = tk;
                this.G_tk = G_tk;
                this.E_G = E_G;
            }
        }

        public class TipoFondazione
        {
            public string Nome;
            public int tipom;
            public double h;
            public double am;
            public double hm;
            public double sa;
            public double kw;

            public TipoFondazione(string Nome, int tipom, double h, double am, double hm, double sa, double kw)
            {
                this.Nome = Nome;
                this.tipom = tipom;
                this.h = h;
                this.am = am;
                this.hm = hm;
                this.sa = sa;
                this.kw = kw;
            }
        }

        public class TipoImpalcato
        {
            public string Nome;
            public int tt;
            public double it;
            public double bt;
            public double ht;
            public double ss;
            public double pp;

            public TipoImpalcato(string Nome, int tt, double it, double bt, double ht, double ss, double pp)
            {
                this.Nome = Nome;
                this.tt = tt;
                this.it = it;
                this.bt = bt;
                this.ht = ht;
                this.ss = ss;
                this.pp = pp;
            }
        }

        public class TipoApertura
        {
            public string Nome;
            public double B;
            public double H;
            public double mazzetta;
            public double quadro;
            public double sguincio;
            public int tmat;
            public double sa;
            public double la;
            public double fa;
            public bool bBalcone;
            public double Pp_b;
            public double Sp_b;
            public double Sa_b;
            public double Rsa_b;
            public double La_b;
            public double Lx1_b;
            public double Lx2_b;

            public TipoApertura()
            {
            }
        }

        public class TipoCordolo
        {
            public string Nome;
            public int tc;
            public double B;
            public double H;
            public double Sforzo;
            public int ta;
            public int tv;

            private TipoCordolo()
            {
            }
        }

        public class Nodo
        {
            public int num;
            public double x;
            public double y;

            public Nodo()
            {
                x = y = 0;
            }
            public Nodo(int num, double x, double y)
            {
                this.num = num;
                this.x = x;
                this.y = y;
            }
        }

        public class Solaio
        {
            public int nNodi;
            public int[] nodi;
            public int tipo;
            public double alfa;
            public double sp;
            public double sa;
            public double rs;
            public double areaL;
            public double area;
            public double Lx;
            public double Ly;
            public double SumLtrav;
            public double xg;
            public double yg;
            public int[] iRialzi;
            public double[] rialzi;
            public double[] q;
            public double[] qs;
            public List<point3D> coords;
            public List<point3D> coords_i;
            public bool bInclinato;
            public int vcc;

            public Solaio()
            {
                nNodi = 4;
                coords = new List<point3D>();
                coords_i = new List<point3D>();
                q = new double[3];
                qs = new double[3];
            }

            /* calcola area e baricentro del solaio (col=0 nodi, col=1 nodi interni) */
            public void calcArea(int col)
            {
                double areaTot = 0.0;
                double areaTratto;
                double x1, y1, x2, y2;
                double dx, dy, yMin;
                double areaRett, areaTri;
                double xMin, xMax, yMax;
                double yDx, ySx;
                double yRett, xRett, yTri, xTri;
                double myRett, mxRett, myTri, mxTri, myTratto, mxTratto;
                double sumMy = 0.0;
                double sumMx = 0.0;
                double areaMax, dz, dist, ang;
                for (int i = 1; i <= nNodi; i++)
                {
                    if (col == 0)
                    {
                        x1 = coords[i - 1].x;
                        y1 = coords[i - 1].y;
                        if (i != nNodi)
                        {
                            x2 = coords[i].x;
                            y2 = coords[i].y;
                        }
                        else
                        {
                            x2 = coords[0].x;
                            y2 = coords[0].y;
                        }
                    }
                    else
                    {
                        x1 = coords_i[i - 1].x;
                        y1 = coords_i[i - 1].y;
                        if (i != nNodi)
                        {
                            x2 = coords_i[i].x;
                            y2 = coords_i[i].y;
                        }
                        else
                        {
                            x2 = coords_i[0].x;
                            y2 = coords_i[0].y;
                        }
                    }
                    if (Math.Abs(x2 - x1) < 0.0001)
                        continue;
                    xMin = Math.Min(x1, x2);
                    xMax = Math.Max(x1, x2);
                    yMin = Math.Min(y1, y2);
                    yMax = Math.Max(y1, y2);
                    if (x1 > x2)
                    {
                        ySx = y1;
                        yDx = y2;
                    }
                    else
                    {
                        ySx = y2;
                        yDx = y1;
                    }
                    dx = xMax - xMin;
                    dy = yMax - yMin;
                    areaTri = dx * dy / 2;
                    areaRett = dx * yMin;
                    areaTratto = areaRett + areaTri;
                    if (Math.Abs(areaTratto) < 0.000001)
                        continue;
                    yRett = yMin / 2;
                    yTri = yMin + dy / 3.0;
                    xRett = (x1 + x2) / 2;
                    if (ySx > yDx)
                        xTri = xMin + 2.0 / 3.0 * dx;
                    else
                        xTri = xMin + dx / 3.0;
                    myRett = areaRett * yRett;
                    mxRett = areaRett * xRett;
                    myTri = areaTri * yTri;
                    mxTri = areaTri * xTri;
                    myTratto = myRett + myTri;
                    mxTratto = mxRett + mxTri;
                    if (x2 > x1)
                    {
                        sumMy += myTratto;
                        sumMx += mxTratto;
                        areaTot += areaTratto;
                    }
                    else
                    {
                        sumMy -= myTratto;
                        sumMx -= mxTratto;
                        areaTot -= areaTratto;
                    }
                }
                xg = sumMx / areaTot;
                yg = sumMy / areaTot;
                if (col == 0)
                    areaL = Math.Abs(areaTot);
                else
                    area = Math.Abs(areaTot);
                if (col == 0)
                    area = areaL;
                areaMax = area;
                if (bInclinato)
                {
                    for (int i = 1; i <= coords.Count; i++)
                    {
                        for (int j = 1; j <= coords.Count; j++)
                        {
                            if (i == j) continue;
                            dz = Math.Abs(coords[i - 1].z - coords[j - 1].z);
                            dist = Math.Sqrt(Math.Pow(coords[i - 1].x - coords[j - 1].x, 2) + Math.Pow(coords[i - 1].y - coords[j - 1].y, 2));
                            if (dist == 0) continue;
                            ang = Math.Atan(dz / dist);
                            if (Math.Cos(ang) != 0 && area / Math.Cos(ang) > areaMax)
                                areaMax = area / Math.Cos(ang);
                        }
                    }
                }
                if (col == 0)
                {
                    areaL = areaMax;
                    return;
                }
                area = areaMax;
            }
        }

        public class Tirante
        {
            public int pan1;
            public int pan2;
            public double x1;
            public double x2;
            public int diam;
            public int FeB;
            public double tiro;
            public int ta;
            public double B;
            public double H;
            public double alfa;
            public double tiroAmmAcc;
            public double tiroAmmPunz1;
            public double tiroAmmPunz2;
            public double tiroAmm;

            public Tirante()
            {
            }
        }

        public class Parete
        {
            public bool bPerimetrale;
            public List<Pannello> Pannelli;
            public double tiro;

            public Parete()
            {
                Pannelli = new List<Pannello>();
                bPerimetrale = false;
            }
            public bool AddPannello(Piano piano)
            {
                return true;
            }
            public bool AddPannello(Piano piano, int p)
            {
                return true;
            }
            public bool IsPannello(Piano piano, int p)
            {
                return true;
            }
            public double GetL(Piano piano)
            {
                return 0;
            }
            public double GetXcap(Piano piano, double xv)
            {
                return 0;
            }
        }

        public class SezioneParete
        {
            public int num;
            public double x;
            public int isetto;
            public double xp;
            public int piano;
            public double[] Ms;
            public double[] Mr;

            public SezioneParete(int num, double x)
            {
                this.num = num;
                this.x = x;
                isetto = 0;
            }
        }

        public class Setto
        {
            public int pan;
            public double b;
            public double t;
            public double h;
            public double z;
            public double xc;
            public double yc;
            public double alfa;
            public double areaS;
            public double area;
            public double t1;
            public double AsSup;
            public double posSup;
            public double a;
            public double h1;
            public double h2;
            public double[] N2s;
            public double[] N2d;
            public double xp;
            public Setto settoSup;
            public int piano;
            public int index;
            public bool isApe;
            public double xver;
            public Apertura apeBPrec;
            public Apertura apeBSucc;

            public Setto(int pan, double L, double s, double xc, double yc)
            {
                this.pan = pan;
                b = L;
                t = s;
                this.xc = xc;
                this.yc = yc;
                a = 0;
                N2s = new double[3];
                N2d = new double[3];
            }
            public double Gethm()
            {
                return (h2 + h1) / 2;
            }
        }

        public class SettoMurario : Setto
        {
            public double Kx;
            public double Ky;
            public double Jrx;
            public double Jry;
            public double Jr;
            public double Jgx;
            public double Jgy;
            public double Xr;
            public double Yr;
            public double SApe;
            public double[] beta;
            public double B;
            public double Lf;
            public double[] Pp;
            public double[] PesoApe;
            public double[] sminDm88;
            public double[] smaxDm88;
            public double[] sigma;
            public double[] sigmactDm87;
            public double[] sigmaccDm87;
            public double[] sigmacpDm87;
            public double[] sigmapfDm87;
            public double[] tauDm87;
            public string[] verifiche;
            public double Ms;
            public double Mr;
            public double[] e1;
            public double[] e2;
            public double[] e3;
            public double[] et3;
            public double[] eb;
            public double lambda;
            public double[] m1;
            public double[] m2;
            public double[] m3;
            public double[] mt3;
            public double[] mb;
            public double[] fit1;
            public double[] fit2;
            public double[] fit3;
            public double[] fitt3;
            public double[] fib;
            public int VinL;
            public double KTaT1;
            public double Ta;
            public double ro;
            public double pa;
            public double Fa;
            public double Fa2;
            public double[] Wa;
            public double[] Ws;
            public double[] We;
            public double[] Wpsu;
            public double[] PesoApeN1;
            public double[] N1;
            public double[] N1Ape;
            public double[] Nt;
            public double[] Nc;
            public double[] Nb;
            public double[] Mv;
            public double[] Mb;
            public double[] Nu_t;
            public double[] Mu_t;
            public double[] Nu_c;
            public double[] Mu_c;
            public double[] Nu_b;
            public double[] Mu_b;
            public double[] Mu;
            public double[] Vt;
            public double[] eta_t;
            public double[] eta_c;
            public double[] eta_b;
            public double[] Nbalc;
            public double lBalc;
            public double[] V;
            public double[] Vx;
            public double[] Vy;
            public double[] V1x;
            public double[] V1y;
            public double[] V2x;
            public double[] V2y;
            public double[] V3x;
            public double[] V3y;
            public double Tu;
            public double[] Rx;
            public double[] Ry;
            public double[] dx;
            public double[] dy;
            public double r;
            public double[] e;
            public double[] Zc;
            public double[] So;
            public double[] SoT;
            public double[] Sx;
            public double[] Sy;
            public double[] SxT;
            public double[] SyT;
            public double[] Ved;
            public double[] Med;
            public double[] Ned;
            public double[] Sa;
            public double[] TSF;
            public double agCLV;
            public double agDLV;
            public string[] status;
            public double fmd;
            public double fvd;
            public int VinT = 1;

            public SettoMurario(int pan, double L, double s, double xc, double yc) : base(pan, L, s, xc, yc)
            {
                isApe = false;
                Wa = new double[3];
                Ws = new double[3];
                We = new double[3];
                Wpsu = new double[3];
                Pp = new double[3];
                PesoApe = new double[3];
                PesoApeN1 = new double[3];
                sminDm88 = new double[3];
                sigma = new double[3];
                sigmactDm87 = new double[3];
                sigmaccDm87 = new double[3];
                sigmacpDm87 = new double[3];
                sigmapfDm87 = new double[3];
                tauDm87 = new double[3];
                verifiche = new string[6];
                N1 = new double[3];
                Nbalc = new double[3];
                N1Ape = new double[3];
                Nt = new double[3];
                Nc = new double[3];
                Nb = new double[3];
                V = new double[3];
                Vx = new double[3];
                V1x = new double[3];
                V2x = new double[3];
                V3x = new double[3];
                Vy = new double[3];
                V1y = new double[3];
                V2y = new double[3];
                V3y = new double[3];
                Mv = new double[3];
                Mb = new double[3];
                e1 = new double[3];
                e2 = new double[3];
                e3 = new double[3];
                et3 = new double[3];
                eb = new double[3];
                m1 = new double[3];
                m2 = new double[3];
                m3 = new double[3];
                mt3 = new double[3];
                mb = new double[3];
                fit1 = new double[3];
                fit2 = new double[3];
                fit3 = new double[3];
                fitt3 = new double[3];
                fib = new double[3];
                eta_c = new double[3];
                eta_b = new double[3];
                eta_t = new double[3];
                Mu = new double[6];
                Vt = new double[6];
                smaxDm88 = new double[3];
                Nu_t = new double[3];
                Nu_c = new double[3];
                Nu_b = new double[3];
                Mu_t = new double[3];
                Mu_c = new double[3];
                Mu_b = new double[3];
                So = new double[6];
                SoT = new double[3];
                Sx = new double[6];
                Sy = new double[6];
                SxT = new double[6];
                SyT = new double[6];
                e = new double[3];
                dx = new double[3];
                dy = new double[3];
                Zc = new double[6];
                Ned = new double[6];
                Ved = new double[6];
                Med = new double[6];
                Sa = new double[6];
                TSF = new double[6];
                status = new string[6];
            }

            /* rigidezze alla traslazione in direzione x e y */
            public double[] calcK(double E, double G)
            {
                double Kx = 0;
                double Ky = 0;
                double J1 = t * b * b * b / 12;
                double J2 = b * t * t * t / 12;
                double k1 = 1 / (h * h * h / (12 * E * J1) + 1.2 * h / (G * area));
                double k2 = 1 / (h * h * h / (12 * E * J2) + 1.2 * h / (G * area));
                double ang = alfa;
                Kx = k1 * Math.Pow(Math.Cos(ang), 2) + k2 * Math.Pow(Math.Sin(ang), 2);
                Ky = k1 * Math.Pow(Math.Sin(ang), 2) + k2 * Math.Pow(Math.Cos(ang), 2);
                return new double[] { Kx, Ky };
            }

            /* periodo proprio dell'elemento fuori piano */
            public double calcT1(int mode, double so, double E, double gamma)
            {
                double T = 0;
                double g = 9.81;
                double Ed = E * 1000;
                if (mode == 1)
                {
                    double J = b * Math.Pow(t, 3) / 12;
                    double Ncrit = Math.Pow(Math.PI, 2) * Ed * J / Math.Pow(h, 2);
                    T = 0.64 * h * h * Math.Sqrt(area * gamma / g * Ed * J * (1 - Nb[1] / Ncrit));
                }
                else if (mode == 2)
                {
                    double nu = 1;
                    double D = Ed * Math.Pow(t, 3) / (12 * (1 - Math.Pow(nu, 2)));
                    double omega = Math.PI / 2 * (1 / Math.Pow(h, 2) + 1 / Math.Pow(b, 2)) * Math.Sqrt(D * g / gamma / t);
                    T = 1 / omega;
                }
                else if (mode == 3)
                {
                    double J = b * Math.Pow(t, 3) / 12;
                    T = 0.64 * h * h * Math.Sqrt(area * gamma / (Ed * J * g));
                }
                return T;
            }
        }

        public class SettoApertura : Setto
        {
            public int setto1;
            public int setto2;
            public double PpSup;
            public double PpInf;
            public double hd;
            public double ha;
            public double[] N1;
            public double[] N1Ape;

            public SettoApertura(int pan, double L, double s, double xc, double yc) : base(pan, L, s, xc, yc)
            {
                isApe = true;
                N1 = new double[3];
                N1Ape = new double[3];
            }
            public double GetPp()
            {
                return PpSup + PpInf;
            }
        }

        public class Apertura
        {
            public double x;
            public double h;
            public int tipo;
            public int filofisso;
            public int pos;

            public Apertura()
            {
                x = 0;
                h = 0;
                tipo = 0;
                filofisso = 0;
            }
            private Apertura(double x, double h, int tipo, int filofisso)
            {
                this.x = x;
                this.h = h;
                this.tipo = tipo;
                this.filofisso = filofisso;
            }
        }

        public class Pannello
        {
            public int nodo1;
            public int nodo2;
            public int mat;
            public double spessore;
            public double disassamento;
            public double[] xn;
            public double[] yn;
            public double[] xv;
            public double[] yv;
            public double xg;
            public double yg;
            public string Link;
            public List<Apertura> Aperture;
            public double orient;
            public double L;
            public double h;
            public double LApe;
            public int solaioSx;
            public int solaioDx;
            public double areaSx;
            public double areaDx;
            public int flag_inttrav;
            public double h1;
            public double h2;
            public double Qd;
            public double Qc;
            public double PretH;
            public double PretV;
            public int cordolo;
            public int parete;
            public double[] qsSx;
            public double[] qsDx;
            public int piano;
            public int vincolo;

            public Pannello(int nodo1, int nodo2, int mat, double spessore, double disassamento)
            {
                this.nodo1 = nodo1;
                this.nodo2 = nodo2;
                this.mat = mat;
                this.spessore = spessore;
                this.disassamento = disassamento;
                Aperture = new List<Apertura>();
                qsSx = new double[3];
                qsDx = new double[3];
            }

            /* calcola nodi, vertici, lunghezza e baricentro del pannello */
            public void calcGeometry(Nodo[] list)
            {
                Nodo n1 = list.FirstOrDefault(n => n.num == nodo1);
                Nodo n2 = list.FirstOrDefault(n => n.num == nodo2);
                if (n1 != null && n2 != null)
                {
                    xn = new double[] { n1.x, n2.x };
                    yn = new double[] { n1.y, n2.y };
                    xv = new double[4];
                    yv = new double[4];
                    point3D origine = new point3D(xn[0], yn[0]);
                    double ang = geometry.calcAngle(xn[0], yn[0], xn[1], yn[1]);
                    L = geometry.calcDist(xn[0], yn[0], xn[1], yn[1]);
                    List<point3D> vertici = new List<point3D>();
                    vertici.Add(new point3D(0, 0));
                    vertici.Add(new point3D(n2.x - n1.x, 0));
                    vertici.Add(new point3D(n2.x - n1.x, spessore));
                    vertici.Add(new point3D(0, spessore));
                    point3D baricentro;
                    for (int i = 1; i <= 4; i++)
                        vertici[i - 1] = geometry.trasformCoords(origine, ang, vertici[i - 1]);
                    baricentro = geometry.calcBaricentro(vertici.ToArray());
                    for (int i = 1; i <= 4; i++)
                    {
                        xv[i - 1] = vertici[i - 1].x;
                        yv[i - 1] = vertici[i - 1].y;
                    }
                    xg = baricentro.x;
                    yg = baricentro.y;
                }
            }
        }

        public class Piano
        {
            public double h;
            public double hf;
            public double DX;
            public double DY;
            public List<Pannello> Pannelli;
            public List<SettoMurario> Setti;
            public List<SettoApertura> SettiApertura;
            public List<Solaio> Solai;
            public List<Tirante> Tiranti;
            public List<Parete> Pareti;
            public double gamma;
            public double qp;
            public double qacc;
            public double Fx;
            public double Fy;
            public double cx;
            public double cy;
            public double Xr;
            public double Yr;
            public double e1x;
            public double e1y;
            public double e2x;
            public double e2y;
            public double Wi;
            public double Kx;
            public double Ky;
            public double KxY;
            public double KyX;
            public double KxY2;
            public double KyX2;
            public double Jrx;
            public double Jry;
            public double Jr;
            public double Jgx;
            public double Jgy;
            public double areaSetti;
            public double areaSettiX;
            public double areaSettiY;
            public double areaSolai;
            public int curComb;
            public double[] Nb;
            public double[] V;
            public double[,] totali;
            public double[] Fs;
            public double[] Ts;
            public double[] Mp;
            public double[] MpxHf;
            public double[] Mc;
            public double[] McxHf;
            public double Xg;
            public double Yg;
            public double As;
            public double AsX;
            public double AsY;
            public double[] Rx;
            public double[] Ry;
            public double[] UX;
            public double[] UY;
            public double[] Mb;
            public int vcc;

            public Piano()
            {
                Pannelli = new List<Pannello>();
                Setti = new List<SettoMurario>();
                SettiApertura = new List<SettoApertura>();
                Solai = new List<Solaio>();
                Tiranti = new List<Tirante>();
                Pareti = new List<Parete>();
                Nb = new double[3];
                V = new double[3];
                totali = new double[20, 3];
                Rx = new double[3];
                Ry = new double[3];
                Fs = new double[3];
                Ts = new double[3];
                Mp = new double[3];
                MpxHf = new double[3];
                Mc = new double[3];
                McxHf = new double[3];
                UX = new double[3];
                UY = new double[3];
                Mb = new double[3];
            }

            /* restituisce il pannello compreso tra i due nodi */
            public Pannello getPannello(int t1, int t2)
            {
                for (int i = 1; i <= Pannelli.Count; i++)
                {
                    Pannello p = Pannelli[i - 1];
                    if ((p.nodo1 == t1 && p.nodo2 == t2) || (p.nodo1 == t2 && p.nodo2 == t1))
                        return p;
                }
                return null;
            }
        }

        public class Combinazione
        {
            public string Nome;
            public Muro.TipoVerifica verifica;
            public Muro.TipoAnalisi analisi;
            public ParametersList condizioni;
            public ParametersList opzioniSismiche;

            public Combinazione()
            {
            }
            public Combinazione(Combinazione c)
            {
            }
            public void Reset()
            {
            }
            public bool IsVerificaStrutturale()
            {
                return false;
            }
            public bool IsVerificaFessurazione()
            {
                return false;
            }
            public bool IsVerificaTensionale()
            {
                return false;
            }
            public void CheckInviluppo(Combinazione c)
            {
            }
            public void CheckInviluppoRisultati(Combinazione c)
            {
            }
        }
    }
}
