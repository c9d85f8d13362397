/*
 * Models a drainage network as named Picchetti joined by Tratti, each carried by a named sezIdr
 * section, and computes flow, depth, velocity and fill ratio for each Tratto. Calculate counts the
 * Tratti that have a spillway, builds an upstream matrix with initMatrix and makeMatrix, and
 * rejects forked layouts in check. It then calls calcolaTratto in order of how many Tratti lie
 * upstream, so each Tratto is computed after its predecessors. When spillways exist this pass runs
 * twice, the second time with spillway reductions. calcolaTratto gets upstream totals from
 * getMonte through shared F-prefixed fields, and LegPio supplies the rain-law coefficients. Lift
 * stations then get head losses and a pump check, and every setError call logs, fills err and
 * throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static selbeZa.sezIdr;



namespace selbeZa
{
    /// <summary>
    /// Classe che gestisce il modello della Rete di drenaggi
    /// </summary>
	public class DefNet
	{
        /// <summary>
        /// Filled by the setError overloads just before they throw, so a caller that catches the
        /// exception can read errno, objName and msg here; init replaces it with a fresh instance.
        /// </summary>
        public errInfo err;

        /// <summary>
        /// Informazioni sull'ultimo errore
        /// </summary>
        public class errInfo
        {
            /// <summary>
            /// Most calls in this class pass Err.X.ToString() to setError(string), which leaves
            /// errno at None and puts the member name in msg; only the setError(Err, ...) overloads
            /// store the code itself.
            /// </summary>
            public Err errno;
            /// <summary>
            /// Starts empty and holds the last message; setError(Err) puts the enum member name
            /// here.
            /// </summary>
            public string msg = "";
            public string objName = "";
        }

        /// <summary>
        /// Enumeratore con i tipi di erori
        /// </summary>
        public enum Err
		{
			/// <summary>
			/// Values are assigned explicitly, so inserting or reordering members does not shift
			/// existing codes, but a new member needs a value not already in use.
			/// </summary>
			None = 0,
			Internal = 1,
			FileOpen = 2,
			FileCreate = 3,
			OutOfMemory = 4,
			Demo = 5,
			InternalSezIdr = 100,
			GerInsuff = 101,
			SezInsuffQPioggia = 102,
			SezInsuffQmax = 103,
			UnknownSezione = 104,
			BiforcateStructure = 105,
			CircularStructure = 106,
			NonConverge = 107,
			DataRecap = 108,
			PendZero = 109,
			Qmax = 110,
			Vmax = 111,
			Vmin = 112,
			Grmax = 113,
			Grmin = 114,
			IannelliWpZero = 115,
			UnknownMethod = 116,
			PioggiaA = 117,
			PioggiaN = 118,
			Cotecchia = 119,
			FlagPuppini = 120,
			FlagFantoli = 121,
			FlagGerarchia = 122,
			Velocita = 123,
			GradoRiempimento = 124,
			xPic = 125,
			Err_yPic = 126,
			Err_zPic = 127,
			UnknownPic = 128,
			LenTratto = 129,
			PendTratto = 130,
			AreaColanteTratto = 131,
			PhiTratto = 132,
			PiccoliInvasiTratto = 133,
			TempoRuscellTratto = 134,
			CoeffPuntaTratto = 135,
			QnTratto = 136,
			Err_AngoloDirezioneTratto = 137,
			MaxSezioni = 138,
			AltezzaCaratt = 139,
			Formula = 140,
			ScabrezzaGS = 141,
			ScabrezzaCB_CK = 142,
			ScabrezzaMS = 143,
			Base = 144,
			PendFondo = 145,
			Scarpa = 146,
			TipoFondello = 147,
			RaggioFondello = 148,
			PicDuplicate = 149,
			TrattoDuplicate = 150,
			SezDuplicate = 151,
			DeletePicLinked = 152,
			MaxPicchettiSmall = 153,
			MaxPicchettiMedium = 154,
			MaxPicchettiLarge = 155,
			UserBreak = 156,
			DuplicateSezGer = 157,
			GerSezNotFound = 158,
			GerSezNotFound2 = 159,
			DeleteSezioneLinked = 160,
			DeleteScaricatoreLinked = 161,
			EntryIannelli = 162,
			EntryCotecchia = 163,
			EntryFlagGerarchia = 164,
			EntryFlagControllo = 165,
			EntryFlagLunghezze = 166,
			LimitsParameter = 167,
			Scaricatori = 168,
			LimitsFree = 169,
			intensita = 170,
			SollDuplicate = 171,
			DeletePicLinkedSoll = 172,
			SollsuPicDuplicate = 173,
			SollsuPicCapofogna = 174,
			FileNoVersioneSupportata = 175,
			NoSollConScar = 176,
			NoScarConSoll = 177,
			DuplicateNomeSupCategoria = 178,
			NoDeleteSupCategoria = 179,
			DuplicateNomeCategoria = 180,
			NoDeleteCategoria = 181,
			DuplicateNomeSubCategoria = 182,
			NoDeleteSubCategoria = 183,
			DuplicateNomeProfilo = 184,
			NoTrattiFiltroGruppi = 185,
			DeleteProfiloLinked = 186,
			DuplicateNomeTipoPozzetto = 187,
			NoDeleteTipoPozzetto = 188,
			UnknownPozzetto = 189
		}

        /// <summary>
        /// Enumeratore dello stato di un tratto
        /// </summary>
		private enum TipoStatus
		{
			/// <summary>
			/// Calc has value 0 and is the only member calcolaTratto assigns to status.
			/// </summary>
			Calc,
			Vmin,
			Vmax,
			Grmin, 
			Grmax,
			Scar,
			Imms
		}

        /// <summary>
        /// Struttura che identifica un Picchetto
        /// </summary>
		public class Picchetto
		{
			/// <summary>
			/// Nome is the key that Tratto.Pic1, Tratto.Pic2 and Sollevamento.Pic refer to;
			/// getPicchetto and findPicchetto match it with an exact Equals.
			/// </summary>
			public string Nome;
			/// <summary>
			/// x and y are the planimetric coordinates that findPicchetto and AddNodo compare
			/// within 0.01.
			/// </summary>
			public double x;
			public double y;
			/// <summary>
			/// FindPeloLiberoMonteSoll uses the z difference between the two ends of a Tratto, and
			/// Calculate subtracts a free-surface offset from the z of the lift Picchetto.
			/// </summary>
			public double z;
            public double zfp;
			public double hp;
			/// <summary>
			/// zfp and hp are not set here and keep their default of 0.
			/// </summary>
			public Picchetto(string Nome, double x, double y, double z)
			{
				this.Nome = Nome;
				this.x = x;
				this.y = y;
				this.z = z;
			}
		}

        /// <summary>
        /// Struttura che identifica un Tratto
        /// </summary>
		public class Tratto
		{
			/// <summary>
			/// Must be unique among Tratti because findTratto(string), getTratto and the vertex
			/// lookup all stop at the first Nome match.
			/// </summary>
			public string Nome;
			/// <summary>
			/// Pic1 is the upstream end and Pic2 the downstream end; makeMatrix follows the network
			/// from Pic2 of one Tratto to the Tratto whose Pic1 has the same name.
			/// </summary>
			public string Pic1;
			public string Pic2;
			public double Pend;
			public string Sezione;
			public double L;
			/// <summary>
			/// Slot 0 is the flow written by calcolaTratto or given to AddTrattoQ. getDatiTratto,
			/// once bIsCalc is true, sets slot 0 from slot 1, slot 2 to the upstream sum of Qn*Kp
			/// plus its own, and slot 3 to the upstream sum of Qn plus its own. h, V and Gr use the
			/// same four slots for depth, velocity and fill ratio of each flow.
			/// </summary>
			public double[] Q = new double[4];
			public double[] h = new double[4];
			public double[] V = new double[4];
			public double[] Gr = new double[4];
			public double Qmonte;
			public double Qn;
			public string Scaricatore = "";
			/// <summary>
			/// A value above 0 marks a spillway. getMonte reads 1 as a fixed quantity, 2 as a
			/// percentage of Q[1] and 3 as Q[1] minus SumQn times QuantitaScar.
			/// </summary>
			public int tipoScar;
			/// <summary>
			/// Copied from Q[0] in Calculate for spillway Tratti that end at a lift station, and
			/// read back by getQsoll.
			/// </summary>
			public double Qtotscar;
			public double Ac;
			public double Phi;
			public double Wp;
			public double tr;
			public double tc;
            public double Kinvaso;
			public double Kp;
			public double QuantitaScar;
			public double SumQn;
			public double SumQnp;
			public double hScavo;
			/// <summary>
			/// FindPeloLiberoMonteSoll treats the value 10000 as "not given" and then uses hScavo
			/// instead.
			/// </summary>
			public double hScavo2;
            public int flagLegPio;
            public double Triemp;
            public double intensita;
            public double a;
            public double n;
            public double SumWo;
            public double SumAc;
            public double AvgPhi;
            public double Wo;
            public double u;
            public double sigma;
			public double zini;
			public double zend;
			/// <summary>
			/// The Q argument only sets Q[0]; AddTratto passes 0 and AddTrattoQ passes the drainage
			/// flow that CalculateQ then adds up.
			/// </summary>
			public Tratto(string Nome, string Pic1, string Pic2, double L, double Q)
			{
				this.Nome = Nome;
				this.Pic1 = Pic1;
				this.Pic2 = Pic2;
				this.L = L;
                this.Q[0] = Q;
				u = 0;
			}
		}

        /// <summary>
        /// Struttura che identifica un Vertice
        /// </summary>
		public class Vertice
		{
			/// <summary>
			/// Holds the Nome of the Tratto that the vertex belongs to; getVerticiTratto collects
			/// the vertices by matching this string.
			/// </summary>
			public string link;
            public point3D pt;
			public Vertice(string link, point3D pt)
			{
				this.link = link;
                this.pt = pt;
			}
		}

        /// <summary>
        /// Struttura che identifica un Sollevamento
        /// </summary>
		public class Sollevamento
		{
			public string Nome;
			public string Pic;
			/// <summary>
			/// Semicolon-separated list of alternating flow and head values that getDatiPompa
			/// splits into QPompa and HPompa.
			/// </summary>
			public string Curva;
			public double L;
			public double D;
			/// <summary>
			/// calcolaPerdite divides eps by 1000 before comparing it with D in the friction
			/// factor.
			/// </summary>
			public double eps;
			/// <summary>
			/// Local loss coefficient; calcolaPerdite multiplies it by the velocity head of Qsoll
			/// to get DYc.
			/// </summary>
			public double k;
			public int bVisCondotta;
            /// <summary>
            /// Copies the geometry and loss coefficients; the head and verification fields below
            /// start at 0 and are filled by Calculate.
            /// </summary>
            private Sollevamento(string Nome, string Pic, double L, double D, double eps, double k)
            {
                this.Nome = Nome;
                this.Pic = Pic;
                this.L = L;
                this.D = D;
                this.eps = eps;
                this.k = k;
            }

            /// <summary>
            /// Calculate sets this to the z of the lift Picchetto minus the free-surface offset
            /// from FindPeloLiberoMonteSoll.
            /// </summary>
            public double Hmonte;
            public double Hvalle;
            /// <summary>
            /// Positive pump head, the negated result of getDYPompa.
            /// </summary>
            public double Hpompa;
            public double DYd;
            public double DYc;
            public double DY;
            /// <summary>
            /// Required downstream level from getHvalle2; Verif becomes 1 when Hvalle reaches at
            /// least this value, otherwise 0.
            /// </summary>
            public double Hvalle2;
            public double Zvalle;
            public int Verif;
            /// <summary>
            /// Written by calcolaPerdite from getQsoll before the losses are computed from it.
            /// </summary>
            public double Qsoll;
            public double zfpCond;
            public double pendCond;
        }

        /// <summary>
        /// Enumeratore dei metodi di calcolo
        /// </summary>
		private enum mc
        {
            /// <summary>
            /// The order matches _ListofMetodo, so metodo both selects the branch in calcolaTratto
            /// and indexes that list in Calculate's log; Iannelli is 2, the literal used by
            /// setMetodoIannelli.
            /// </summary>
            Invaso,
            Corrivazione,
            Iannelli, 
            Razionale    
        }

        /// <summary>
        /// Elenco dei metodi di calcolo utilizzabili
        /// </summary>
        public static string[] _ListofMetodo = new string[] { "Invaso", "Corrivazione", "Invaso-Iannelli", "Razionale"};

        /// <summary>
        /// Elenco dei metodi di calcolo utilizzabili in calcoli semplificati
        /// </summary>
        public static string[] _ListofMetodoSS = new string[] { "Razionale" };

        /// <summary>
        /// Elenco delle formule utilizzabili nel Metodo Razionale
        /// </summary>
        public static string[] _ListofFormulaQ = new string[] { "Giandotti", "Ventura", "Pasini","Kirpich"};

        /// <summary>
        /// Elenco delle tipologie di reti
        /// </summary>
        public static string[] _ListofTipo = new string[] { "rete di drenaggio", "rete di bonifica", "rete di bonifica meccanica" };

        /// <summary>
        /// Elenco delle formule di portata disponibili
        /// </summary>
        public static string[] _ListofFormula = { "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin","Chezy-Kutter" };

        /// <summary>
        /// AddScaricatoreTratto turns one of these labels into Tratto.tipoScar through
        /// ExtStrings.indexOf.
        /// </summary>
        public static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo" }; 
        
		/// <summary>
		/// Index into _ListofFormulaQ, read only by calcolaMetodoRazionale; a value outside 0..3
		/// throws when that list is indexed.
		/// </summary>
		public int formulaQ;
        /// <summary>
        /// Stringa con l'elenco dei metodi disponibili
        /// </summary>
        public const string Metodi = "Invaso;Corrivazione;Invaso-K;Invaso-Iannelli";
        /// <summary>
        /// Stringa con le formule disponibili
        /// </summary>
        public const string Formule = "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter";
        /// <summary>
        /// When true, calcolaTratto passes the total drained area of the Tratto to
        /// LegPio.setPuppini; otherwise it passes 0.
        /// </summary>
        private bool FFlagPuppini;
        private bool FFlagFantoli;
        /// <summary>
        /// Enables the hierarchy path in calcolaTratto: a Tratto whose Sezione is "?" gets one
        /// chosen, and an undersized section leads to GerInsuff instead of SezInsuffQPioggia or
        /// SezInsuffQmax.
        /// </summary>
        private bool FFlagGerarchia;
        private bool FFlagDebug;
        /// <summary>
        /// When true, Calculate stops scanning the current level as soon as it meets a Tratto for
        /// which isMonte(j, Recapito) is 0.
        /// </summary>
        private bool FFlagRecapito;
        private bool FFlagControllo;
        private bool FFlagLReali;
        private bool FShowResult;
        /// <summary>
        /// False during Calculate's first pass and true during the second; getMonte and
        /// calcolaTratto switch between plain sums and spillway-reduced sums, and decide whether to
        /// run capacity checks, based on it.
        /// </summary>
        private bool FlagCalcolaConScaricatori;
		private int status;
		/// <summary>
		/// Caps the bisection in BisezioneEps and the fixed-point loops in calcolaTratto; exceeding
		/// it in calcolaTratto raises NonConverge.
		/// </summary>
		private const int MAXITE = 200;
        /// <summary>
        /// Indice del metodo di calcolo utilizzato
        /// </summary>
		public int metodo;
		/// <summary>
		/// False while Calculate and CalculateQ run their passes and true afterwards; getDatiTratto
		/// clears results when it is false and derives Q[1..3], h, V and Gr when it is true.
		/// </summary>
		public bool bIsCalc = false;
		private double Qmax;
		private int nCiclo;
		/// <summary>
		/// Indices into this list are the row and column numbers of Incidenza, so Tratti must not
		/// be changed between makeMatrix and the reads of the matrix.
		/// </summary>
		public List<Tratto> Tratti;
		public List<Picchetto> Picchetti;
		public List<Sollevamento> Sollevamenti;
        public List<sezIdr> Sezioni;
		/// <summary>
		/// Flat nt*nt matrix stored row by row, read through getMatrix and setMatrix as
		/// i*Tratti.Count+j. After makeMatrix, cell (c, i) is 1 when Tratto i lies upstream of c or
		/// i equals c.
		/// </summary>
		private byte[] Incidenza;
		/// <summary>
		/// Scratch buffer of length nt holding the chain of Tratto indices that makeMatrix walks
		/// downstream from one head Tratto.
		/// </summary>
		private int[] Percorsi;
		/// <summary>
		/// Calculate recounts this at the start, and trattiScar holds the index of each Tratto
		/// counted.
		/// </summary>
		private int NScaricatori = 0;
		private Tratto tratto;
		private double FQmax;
		/// <summary>
		/// The lift station currently being processed. Calculate sets it before
		/// FindPeloLiberoMonteSoll, getQsoll, calcolaPerdite and getHvalle2, which all read it;
		/// isSollevamento also overwrites it while scanning.
		/// </summary>
		private Sollevamento soll;
		private Sollevamento sollSel;
		private Picchetto pic;
		bool bRicalcolaPerSoll;
		/// <summary>
		/// getMonte first sums Phi*Ac of the upstream Tratti here and then divides by FSumAc, so
		/// afterwards it holds the area-weighted mean runoff coefficient.
		/// </summary>
		private double FAvgPhi;
		/// <summary>
		/// Volume stored in upstream Tratti, section area at the depth for Q[1] times length,
		/// summed by getMonte and used by the Invaso branch.
		/// </summary>
		private double FSumWo;
		private double FSumAc;
		private double FSumWpAc;
		private double FSumPhiAc;
		/// <summary>
		/// Upstream concentration time from GetTrOrTcMax, in minutes, used by Corrivazione.
		/// </summary>
		private double FTcMonte;
		private double FU;
		private double FSumQp;
		private double FSumL;
		private double FSumQpI;
		private double FSumQn;
		private double FSumQnp;
		private double FSumKpQn;
		private double FCotecchia;
		private double FVmin;
		private double FVmax;
		private double FGrmin;
		private double FGrmax;
		private double FQSezMax;

		/// <summary>
		/// Slope weighted by area, slope weighted by length and plain slope sum over upstream
		/// Tratti; calcolaMetodoRazionale builds its height and slope terms from FSumJL and FSumJ.
		/// </summary>
		private double FSumJAc;
		private double FSumJL;
		private double FSumJ;

		private string FMetodo;
		private string FTratto;
		private string FSezName;
		private string FRecapito;
		private string Recapito = "";
		private string FPic;
		private string FPic1;
		private string FPic2;
		/// <summary>
		/// Relative tolerance for the storage-volume loop of Invaso and the travel-time loop of
		/// Corrivazione; 0.01 stops once two successive values differ by less than 1 percent.
		/// </summary>
		private double FPrecisione = 0.01;
		private int curTratto;

		private double L;
		private double Pend;
		private double Ac;
		private double Phi;
		private double Wp;
		private double Tr;
		private double Kp;
		private double Qn;

		private double B;
		private double H;
		private double PendFondo;
		private double Scarpa;
		private double Scarpa2;
		private double Fondello;
		private double Banc;
		private double HSav;
		private double D;
		private double S1;
		private double S2;

		private double Qi;
		private double hi;
		private double Vi;
		private double Gri;

		
		private double Perc;
        private int tipoScar;
		private double Qpioggia;
		private double Qscaricata;
		/// <summary>
		/// Holds at most 100 spillway Tratto indices; Calculate writes index NScaricatori-1, so a
		/// 101st spillway Tratto throws IndexOutOfRangeException.
		/// </summary>
		private int[] trattiScar = new int[100];
		/// <summary>
		/// Fraction of Q[1] that spillway k diverts, recomputed by getMonte each time a Tratto is
		/// summed.
		/// </summary>
		private double[] trattiScarPerc = new double[100];

		/// <summary>
		/// Section of the Tratto being computed, set in calcolaTratto's loop and in getDatiTratto.
		/// </summary>
		private sezIdr sezidr;
		private sezIdr sezSel;
        private int NPuntiPompa;
		/// <summary>
		/// Room for 50 curve points each; getDatiPompa fills them and a curve string with more than
		/// 100 values throws IndexOutOfRangeException.
		/// </summary>
		private double[] QPompa = new double[50];
		private double[] HPompa = new double[50];
		private int IndexCurvaPompa;

        /// <summary>
        /// Intensity of the last Tratto that calcolaTratto finished.
        /// </summary>
        private double FIntensita;

        /// <summary>
        /// Funzione che controlla l'esistenza di una gerarchia successiva a quella attuale
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private bool NextSezione(int i)
        {
            // Returns false for every input, so each "if (NextSezione(i)) continue" in
            // calcolaTratto falls through to the GerInsuff error.
            return false;
        }

        /// <summary>
        /// Cerca la sezione di apice secondo la gerarchia
        /// </summary>
        /// <param name="c">indice del tratto da cui partire</param>
        /// <returns>il numero del tratto che rappresenta l'apice</returns>
        private int FindFirstSezione(int c)
        {
            // Returns 0 for any c, which calcolaTratto then passes to GerGetSezione as the
            // hierarchy start.
            return 0;
        }

        /// <summary>
        /// Ottiene il maggiore fra la durata critica TR di riferimento per la curva di possibilità 
        /// pluviometrica dal tratto e tutti i suoi tratti antecedenti con lo stesso tempo TR
        /// </summary>
        /// <param name="c">il tratto di cui ottenere l'informazione</param>
        /// <returns>il maggiore fra la durata critica TR di riferimento per la curva di possibilità 
        /// pluviometrica dal tratto e tutti i suoi tratti antecedenti con lo stesso tempo TR </returns>
        private double GetTrOrTcMax(int c)
        {
            // Looks only at Tratti whose Pic2 equals this Tratto's Pic1, the ones that join it
            // directly, and takes the largest tc. The result is the larger of that and the
            // Tratto's own tr; for example upstream tc of 12 and 15 with tr 10 returns 15, and
            // with no upstream Tratti tr is returned.
            double max = 0;
            for (int i = 0; i < Tratti.Count; i++)
            {
                if (Tratti[i].Pic2.Equals(Tratti[c].Pic1) && Tratti[i].tc > max)
                    max = Tratti[i].tc;
            }
            if (max > Tratti[c].tr)
                return max;
            return Tratti[c].tr;
        }

        /// <summary>
        /// Cerca la sezione in funzione della gerarchia
        /// </summary>
        /// <param name="c">il tratto da cui partire del calcolo</param>
        private bool GerGetSezione(int index, ref string SezName)
        {

            // Returns false and leaves SezName unchanged, so in calcolaTratto a Sezione of "?"
            // stays "?" and the later getSezione lookup fails with UnknownSezione.
            return false;
        }

        //%Gierusci
        /// <summary>
        /// Calcola l'Eps della formula di Gierusci
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private double CalcolaEps(double x)
        {
            // The logarithm needs (x-1)/x > 0, so any x from 0 to 1 inclusive stops here through
            // setError, which throws.
            if ((x - 1) / x <= 0)
                setError(Err.Internal);

            // Decreases as x grows: x=2 gives 1 + ln(0.5) ≈ 0.307, x=1.001 gives about 0.993, and
            // x=10 gives 1 + 9 ln(0.9) ≈ 0.052.
            return 1 + (x - 1) * Math.Log((x - 1) / x);
        }

        //%Gierusci
        //% Funzione che risolve la disequazione di Gierusci
        private double BisezioneEps(double n, double x1, double x2)
        {
            // Finds the x in [x1, x2] where CalcolaEps(x) equals n by bisection; with the bounds
            // 1.001 and 10 used in calcolaTratto, a root exists only for n between about 0.052 and
            // 0.993.
            int i,
                nmax = MAXITE;
            double f,
                f1,
                f2,
                x2_nuovo,
                x1_nuovo,
                xVecOld,
                xNew,
                prec = 0.001;
            // f1 and f2 are the residuals at the two ends; a root is bracketed only when they have
            // opposite signs.
            f1 = n - CalcolaEps(x1);
            f2 = n - CalcolaEps(x2);

            // Without a sign change the method returns 0 straight away, and calcolaTratto then
            // raises 0 to the power 1/(n-1).
            if (f1 * f2 < 0)
            {
                x1_nuovo = x1;
                x2_nuovo = x2;
                xVecOld = (x1_nuovo + x2_nuovo) / 2;
                // Each step tests the left end against the current midpoint: a negative product
                // means the root is in the left half, a positive one means the right half.
                for (i = 0; i <= nmax; i++)
                {
                    double d3 = n - CalcolaEps(x1_nuovo);
                    f2 = n - CalcolaEps(xVecOld);
                    f = d3 * f2;
                    // An exact zero means the midpoint is itself the root, so the loop stops and
                    // the bracket midpoint is returned.
                    if (f == 0)
                    {
                        break;
                    }
                    else
                    {
                        if (f < 0)
                            x2_nuovo = xVecOld;

                        if (f > 0)
                            x1_nuovo = xVecOld;
                    }
                    xNew = (x1_nuovo + x2_nuovo) / 2;
                    // Stops when the midpoint moves less than prec percent, 0.001 times 100
                    // relative change, or when the midpoint is 0, which would make the relative
                    // test divide by zero.
                    if (xNew == 0 || Math.Abs((xNew - xVecOld) / xNew) * 100 < prec)
                        break;

                    xVecOld = xNew;
                }
                // Returns the midpoint of the final bracket, also after nmax+1 steps without
                // meeting the tolerance.
                return (x1_nuovo + x2_nuovo) / 2;
            }
            return 0;
        }



        /// <summary>
        /// Eps formula di Gierusci LP2TO=1000,Int=5,Exp=6
        /// </summary>
        /// <param name="ab">tempo in minuti</param>
        /// <returns>Eps</returns>
        public static double getCp(double ab)
        {
            // Fixes abo=1000 and Cpo=5: for ab below 1000 the result is 5, and for ab=4000 it is 5
            // divided by 4 raised to the exponent, about 3.97.
            return getCp(1000, 5, 0.16666666666666666, ab);
        }

        /// <summary>
        /// Eps formula di Gierusci LP2TO=1000,Int=0.2,Exp=6
        /// </summary>
        /// <param name="ab">tempo in minuti</param>
        /// <returns>Eps</returns>
        public static double getCm(double ab)
        {
            // Same breakpoint with Cmo=0.2; for ab=4000 the result grows to about 0.252.
            return getCm(1000, 0.2, 0.16666666666666666, ab);
        }

        /// <summary>
        /// Eps formula di Gierusci
        /// </summary>
        /// <param name="abo"></param>
        /// <param name="Cpo"></param>
        /// <param name="exp"numero di esponenti</param>
        /// <param name="ab">tempo in minuti</param>
        /// <returns></returns>
        public static double getCp(double abo, double Cpo, double exp, double ab)
        {
            // Constant below abo; at ab=abo the power formula also gives Cpo, so the curve has no
            // jump there.
            if (ab < abo)
                return Cpo;
            return Cpo / Math.Pow(ab / abo, exp);
        }

        /// <summary>
        /// Eps formula di Gierusci
        /// </summary>
        /// <param name="abo"></param>
        /// <param name="Cmo"></param>
        /// <param name="exp"numero di esponenti</param>
        /// <param name="ab">tempo in minuti</param>
        /// <returns></returns>
        public static double getCm(double abo, double Cmo, double exp, double ab)
        {
            if (ab < abo)
                return Cmo;
            // Multiplies where getCp divides, so Cm grows with ab past abo while Cp shrinks.
            return Cmo * Math.Pow(ab / abo, exp);
        }

        /// <summary>
        /// Ottiene la scabrezza di Default per la formula scelta
        /// </summary>
        /// <param name="Formula"></param>
        /// <returns></returns>
        public static double getDefaultScabrezza(string Formula)
        {
            // Compares against _ListofFormula with exact Equals; an unknown name returns 0 and a
            // null name throws NullReferenceException. Each default sits inside the range
            // checkScabrezza uses: 70 in [10;200], 1/70 ≈ 0.0143 in [0.005;0.1], and 0.01 at the
            // lower edge of [0.01;3].
            if (Formula.Equals(_ListofFormula[0])) return 70;
            else if (Formula.Equals(_ListofFormula[1])) return 1 / 70.0;
            else if (Formula.Equals(_ListofFormula[2])) return 0.01;
            else if (Formula.Equals(_ListofFormula[3])) return 0.01;
            return 0;
        }

        /// <summary>
        /// Ottiene il tipo di formula scelta 1=GS 2=MS 3=CB 4=CK
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public static TipoFormulaPL getTipoFormula(string formula)
        {
            // Any name not in _ListofFormula, including a different spelling or case, falls back
            // to GS.
            if (formula.Equals(_ListofFormula[0])) return TipoFormulaPL.GS;
            else if (formula.Equals(_ListofFormula[1])) return TipoFormulaPL.MS;
            else if (formula.Equals(_ListofFormula[2])) return TipoFormulaPL.CB;
            else if (formula.Equals(_ListofFormula[3])) return TipoFormulaPL.CK;
            return TipoFormulaPL.GS;
        }


        /// <summary>
        /// Controlla la validità del valore di scabrezza
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="K"></param>
        /// <returns></returns>
        public static string checkScabrezza(string formula, double K)
        {
            // Returns "" when K passes or when the formula is not in _ListofFormula; otherwise it
            // returns a message such as "Range non valido: 5 non è incluso in: [10;200]" whenever
            // csiRange.inRange rejects K.
            string range = null;
            if (formula.Equals(_ListofFormula[0]))//1/n 
            {
                range = "[10;200]";
            }
            else if (formula.Equals(_ListofFormula[1])) // n
            {
                range = "[0.005;0.1]";
            }
            else if (formula.Equals(_ListofFormula[2]))
            {
                range = "[0.01;3]";
            }
            else if (formula.Equals(_ListofFormula[3]))
            {
                range = "[0.01;3]";
            }

            if (range != null && !range.Equals("") && !csiRange.inRange(range, K))
            {
                return "Range non valido: " + K.ToString() + " non è incluso in: " + range;
            }

            return "";
        }

        /// <summary>
        /// Both constructors overwrite this through init, so its initializer only holds until init
        /// runs.
        /// </summary>
        public bool bLogActive = true;
        /// <summary>
        /// addLog(msg, flag) reads logFlags[flag-1], and the array has one element, so only flag 1
        /// is valid and any other flag throws IndexOutOfRangeException.
        /// </summary>
        public bool[] logFlags = new bool[] { true };
        public List<string> log;
        public List<Vertice> vertici;
        /// <summary>
        /// Builds an instance with logging off.
        /// </summary>
        public DefNet()
		{
			init(false);
		}

        public DefNet(bool bLog)
        {
            init(bLog);
        }
        /// <summary>
        /// Inizializza le strutture dati
        /// </summary>
        public void init(bool bLog)
		{
			// Replaces every collection and err, so calling init again discards the whole network;
			// metodo, the flags, NScaricatori and the rain law held in LegPio keep their values.
			Picchetti = new List<Picchetto>();
			Tratti = new List<Tratto>();
			Sollevamenti = new List<Sollevamento>();
			Sezioni = new List<sezIdr>();
            log = new List<string>();
            bLogActive = bLog;
            err = new errInfo();
            vertici = new List<Vertice>();
        }

		private void setError(Err errno)
		{
			// The message becomes the enum member name, for example "PendZero", and the
			// three-argument overload then logs and throws.
			err.errno = errno;
			setError(errno, "", errno.ToString());
		}

        /// <summary>
        /// Segnala un errore
        /// </summary>
        /// <param name="msg">Messaggio da visualizzare</param>
		public void setError(string msg)
		{
            // Throws after logging, so no statement after a setError call in this class ever runs;
            // code that continues, such as the return after setError in calcolaMetodoRazionale, is
            // not reached.
            err.errno = Err.None;
            err.msg = msg;
			this.addLog("ERRORE: " + msg);
            throw new NotImplementedException(msg);
		}
		public void setError(Err errno, string objName, string msg)
		{
			// Stores all three fields before logging, so err is complete even when logging is off
			// and the exception message is the only other trace.
			this.err.errno = errno;
			this.err.objName = objName;
			this.err.msg = msg;
			this.addLog("ERRORE: " + msg);
			throw new NotImplementedException(msg);
		}
        private void addLog(string msg)
		{
            if (bLogActive)
                log.Add(msg);
		}

        /// <summary>
        /// Logs only when logging is active and the flag selects a true entry in logFlags.
        /// </summary>
        private void addLog(string msg, int flag)
        {
            if (bLogActive)
                if (logFlags[flag-1]) 
                    log.Add(msg);
        }

        /// <summary>
        /// Salva il Log su file.
        /// </summary>
        /// <param name="filename"></param>
        public void saveLog(string filename)
		{
            // File.WriteAllLines creates or overwrites the file; with logging off nothing is
            // written, and no existing file is touched.
            if (bLogActive)
                File.WriteAllLines(filename, log.ToArray());
		}

        /// <summary>
        /// Imposta la formula di Puppini.
        /// </summary>
        /// <param name="flag">true=attivo</param>
        public void setPuppini(bool flag)
        {
            FFlagPuppini = flag;
        }

        /// <summary>
        /// Imposta la formula di Fantoli
        /// </summary>
        /// <param name="flag">true=attiva</param>
        public void setFantoli(bool flag)
        {
            FFlagFantoli = flag;
        }

        /// <summary>
        /// Inizializza la matrice di incidenza che descrive il Grafo.
        /// </summary>
        private void initMatrix()
		{
			// Sizes both arrays on the current Tratti.Count; it must run again after Tratti
			// changes because getMatrix and setMatrix use Tratti.Count as the row stride.
			int i;
			int nt = Tratti.Count;
			Incidenza = new byte[nt * nt];
			Percorsi = new int[nt];
			for (i = 0; i < nt; i++)
                Percorsi[i] = 0;
            // New C# arrays are already zero, so these loops only set the same values again.
            for (i = 0; i < nt*nt; i++)
                Incidenza[i] = 0;
		}

        /// <summary>
        /// Crea la matrice di incidenza che descrive il Grafo.
        /// </summary>
		private void makeMatrix()
		{
			// Needs initMatrix first, because it writes through setMatrix into Incidenza and uses
			// Percorsi as its path buffer.
			addLog("->makeMatrix()");
            int i, j, c, nod2, p;
            int nt = Tratti.Count;
			// Starts from the identity so every Tratto counts itself; getNTrattiMonte therefore
			// returns at least 1.
			for (i = 0; i < nt; i++)
			{
				for (j = 0; j < nt; j++)
					if (i == j) setMatrix(i, j, 1);
					else setMatrix(i, j, 0);
			}
            for (i = 0; i < nt; i++)
			{
				// Only head Tratti, those with no Tratto ending at their Pic1, start a walk; every
				// Tratto on a chain gets its upstream entries from the walk of some head above it.
				if (isTerminale(i, 1))
				{
					for (j = 0; j < nt; j++)
                        setMatrix(i, j, 0);
                    setMatrix(i, i, 1);
					// Walks downstream by following Pic2 to the Tratto whose Pic1 matches;
					// findTratto returns the first match only, so at a fork only one branch is
					// followed, and check rejects such layouts afterwards.
					string n1 = Tratti[i].Pic2;
					nod2 = c = 0;
					Percorsi[nod2] = i;
					while (c != -1)
					{
						c = findTratto(n1, 1);
						if (c == -1) break;
                        nod2 = nod2 + 1;
						// A circular layout would otherwise walk forever; once the chain is longer
						// than the number of Tratti, setError throws.
						if (nod2 > nt)
							setError(Err.Internal.ToString());
						Percorsi[nod2] = c;
						n1 = Tratti[c].Pic2;
					}
					// For each pair on the chain, j upstream of p, the row of the downstream
					// Tratto p gets a 1 in column j. For the chain A→B→C with indices 0, 1 and 2,
					// the row of C marks A and B and the row of B marks A, so getNTrattiMonte
					// gives 1, 2 and 3.
					if (nod2 != -1)
						for (j = 0; j <= nod2; j++)
							for (p = j + 1; p <= nod2; p++)
							{
								setMatrix(Percorsi[j], Percorsi[p], 0);
								setMatrix(Percorsi[p], Percorsi[j], 1);
							}
				}
			}
			addLog("<-makeMatrix()");
		}

        /// <summary>
        /// Controlla che la rete abbia una struttura non biforcata.
        /// </summary>
		private void check()
		{
			// Fails when a Picchetto is Pic1 of more than one Tratto, a split; several Tratti
			// ending at the same Picchetto, a confluence, are accepted.
			int i;
			for (i = 1; i <= Tratti.Count; i++)
				if (NVolteTrattoMonte(Tratti[i - 1].Pic1) > 1) 
                    setError(Err.BiforcateStructure.ToString());
		}

        /// <summary>
        /// Imposta la precisione del processo di iterazione
        /// </summary>
        /// <param name="prec"></param>
		public void setPrecisione(double prec)
		{
			FPrecisione = prec;
		}
		private int isMonte(int c, string NomePicchetto)
		{
			// Looks up the first Tratto starting at the Picchetto, or failing that the first one
			// ending there, and returns 1 when that Tratto is c itself or lies upstream of c in
			// Incidenza; an unknown Picchetto returns 0.
			int a = findTratto(NomePicchetto, 1);
			if (a == -1)
				a = findTratto(NomePicchetto, 2);
			if (a == -1)
				return 0;
            if (c == a && Tratti[c].Pic1 == NomePicchetto)
                return 1;
			if (getMatrix(c, a) > 0)
				return 1;
			return 0;
		}
		private int NVolteTrattoMonte(string s)
		{
			// Counts the Tratti whose Pic1 is s; check treats a count above 1 as a split.
			int count = 0;
			int i;
			for (i = 1; i <= Tratti.Count; i++)
				if (Tratti[i - 1].Pic1 == s) count++;
			return count;
		}

        /// <summary>
        /// Controlla se il tratto è in testa o in coda
        /// </summary>
        /// <param name="t">il tratto da controllare</param>
        /// <param name="pos">1=monte 2=valle</param>
        /// <returns></returns>
		private bool isTerminale(int t, int pos)
		{
			int p;
			// pos 1 is true when no Tratto ends at Pic1, a head; any other pos is true when no
			// Tratto starts at Pic2, an outlet.
			if (pos == 1) p = findTratto(Tratti[t].Pic1, 2);
			else p = findTratto(Tratti[t].Pic2, 1);
			if (p == -1) return true;
			else return false;
		}

        /// <summary>
        /// Cerca la posizione di un tratto
        /// </summary>
        /// <param name="s">il nome del picchetto</param>
        /// <param name="pic">1=monte 2=valle</param>
        /// <returns></returns>
		private int findTratto(string s, int pic)
		{
			// Returns the first match in list order, or -1; a pic value other than 1 or 2 always
			// gives -1.
			for (int i = 0; i < Tratti.Count; i++)
			{
				Tratto tt = Tratti[i];
				if ((pic == 1) && (tt.Pic1 == s)) return i;
				if ((pic == 2) && (tt.Pic2 == s)) return i;
			}
			return -1;
		}
		/// <summary>
		/// Exact name match, first hit wins, -1 when absent.
		/// </summary>
		private int findTratto(string NomeTratto)
		{
			int i;
			for (i = 1; i <= Tratti.Count; i++)
				if (Tratti[i - 1].Nome.Equals(NomeTratto))
					return i - 1;
			return -1;
		}
		private int getMatrix(int i, int j)
		{
			// Assumes Incidenza was built for the current Tratti.Count; after Tratti are added the
			// stride no longer matches the stored layout.
			return Incidenza[i * Tratti.Count + j];
		}
		private void setMatrix(int i, int j, int v)
		{
			Incidenza[i * Tratti.Count + j] = (byte)v;
		}

        /// <summary>
        /// restituisce il numero di tratti a monte di un tratto
        /// </summary>
        /// <param name="c">il tratto di partenza</param>
        /// <returns></returns>
		private int getNTrattiMonte(int c)
		{
			// Counts the nonzero cells in row c, which is c itself plus every Tratto upstream of
			// it; Calculate and CalculateQ use this count as the computing order.
			int i;
			int Count = 0;
			for (i = 0; i < Tratti.Count; i++)
				if (getMatrix(c, i) > 0)
					Count++;
			return Count;
		}

        /// <summary>
        /// Esegue i calcoli per il metodo Razionale
        /// </summary>
        /// <param name="t">il tratto da calcolare</param>
        /// <param name="sezidr">La sezione a monte</param>
		private void calcolaMetodoRazionale(Tratto t, sezIdr sezidr)
		{
			// Works on running totals from getMonte: upstream area and length plus this Tratto,
			// converted to square kilometres and kilometres before calling the libf_QPioggia
			// concentration-time formulas.
			addLog("->METODO RAZIONALE");
			// Ac is divided by 100, so 250 ha upstream plus 50 ha here gives 3.
			double SumAc = (FSumAc + t.Ac) / 100; //[ha->kmq]
			double SumL = (FSumL + (t.L)) / 1000; //[m->km]
            // Sum of slope times length for upstream Tratti plus this one, passed as the height to
            // Giandotti.
            double SumHc = (FSumJL + (t.Pend * t.L));
            // Plain sum of slopes divided by the total length in kilometres; Ventura, Pasini and
            // Kirpich receive it as the slope.
            double JMax = ((FSumJ + t.Pend)) / SumL;
            // Pasini receives 0 as its height; L is the same total length as SumL.
            double H = 0;
            double L = SumL;

            // formulaQ picks the name and Contains matches it; any name matching none of the four
            // reaches setError, which throws.
            if (_ListofFormulaQ[formulaQ].Contains("Giandotti"))
            {
                addLog("A=" + SumAc.ToString() + " kmq");
                addLog("L=" + SumL.ToString() + " km");
                addLog("H=" + SumHc.ToString() + " m");
                t.tc = libf_QPioggia.calcTc_Giandotti(SumAc, SumL, SumHc);
                addLog("tc=" + t.tc.ToString() + " min");
            }
            else if (_ListofFormulaQ[formulaQ].Contains("Ventura"))
            {
                t.tc = libf_QPioggia.calcTc_Ventura(SumAc, JMax);
            }
            else if (_ListofFormulaQ[formulaQ].Contains("Pasini"))
            {
                t.tc = libf_QPioggia.calcTc_Pasini(H, SumAc, SumL, JMax);
            }
            else if (_ListofFormulaQ[formulaQ].Contains("Kirpich"))
            {
                t.tc = libf_QPioggia.calcTc_Kirpich(JMax, SumL, L);
            }
            else
            {
                setError("formulaQ del Metodo Razionale non disponibile");
                return;
            }
            // The intensity is taken from the rain law at the concentration time just computed.
            t.intensita = LegPio.getI(t.tc);//[mm/h]
            addLog("i=" + t.intensita.ToString() + " mm/h");
            // Ac is multiplied by 10000 and the intensity divided by 3600, with FSumPhiAc already
            // weighted by Phi: with no upstream area, Ac=2, Phi=0.5 and intensity 0.05 this gives
            // 2*10000*0.5*0.05/3600 ≈ 0.139.
            t.Q[0] = ((FSumPhiAc * 10000) + (t.Ac * 10000) * t.Phi) * t.intensita / 3600; //[mc/s]

            addLog("Q=" + t.Q[0].ToString() + " mc/sec");
			// Flow divided by total area over 1000; the example above gives 0.139/(2/1000) ≈ 69.4.
			t.u = t.Q[0] / ((FSumAc + t.Ac) / 1000); //coefficiente udometrico
			try
			{
				// Any exception from the section's depth solver is replaced by an InternalSezIdr
				// error.
				t.h[0] = sezidr.gethu(t.Q[0], Pend);
			}
			catch
			{
				setError(Err.InternalSezIdr.ToString());
			}
			addLog("<-METODO RAZIONALE");
		}

        /// <summary>
        /// Esegue il calcolo di un tratto
        /// </summary>
        /// <param name="i">Il Tratto da calcolare</param>
        private void calcolaTratto(int i)
        {
            addLog("->calcolaTratto(" + i.ToString() + ")");
            int Indice = 0;
            double c, ti, t, Sigma;
            double Wo = 0;
            double X, Xt = 0, XI = 0;
            // Results written into the Tratto follow: Q, h, V and Gr in slot 0, plus u, Wo, sigma,
            // intensita, tc, Triemp and the upstream sums.
            status = (int)TipoStatus.Calc;
            double Tcrit = 0;
            double a;
            double n;
            curTratto = i;
            Tratto t2 = Tratti[i];
            FTratto = t2.Nome;
            //değerleri sıfırlama
            t2.intensita = 0;
            t2.SumAc = 0;
            t2.AvgPhi = 0;
            t2.u = 0;
            t2.sigma = 0;
            t2.Gr[0] = t2.V[0] = t2.h[0] = t2.Q[0] = 0;

            // A zero or negative slope stops the calculation, because the uniform-flow depth and
            // capacity need a positive slope.
            if (t2.Pend <= 0)
            {
                setError(DefNet.Err.PendZero.ToString());
            }
            FSezName = t2.Sezione;
            
            double AcTratto = t2.Ac;
            double PendTratto = t2.Pend;
            double TrattoLengtfh = t2.L;
            double PhiTratto = t2.Phi;
            double WpTratto = t2.Wp;
            addLog("Tratto:" + t2.Nome + " J:" + t2.Pend.ToString("0.####") +
                " Ac:" + t2.Ac.ToString() + " L:" + t2.L.ToString("0.##") + " Phi:" + t2.Phi.ToString("0.####") +
                " Wp:" + t2.Wp.ToString("0.##"));
            // Fills FSumAc, FAvgPhi, FSumWo, FSumL and the other F-sums from all Tratti upstream
            // of i; the method branches below read these shared fields.
            getMonte(i);
            addLog("SumAc:" + FSumAc.ToString("0.####") + " AvgPhi:" + FAvgPhi.ToString("0.####") +
                " SumL:" + FSumL.ToString("0.##"));
            if (FFlagPuppini)
                LegPio.setPuppini(FSumAc + AcTratto);
            else
                LegPio.setPuppini(0);
            LegPio.setFantoli(FFlagFantoli);
            Indice = 0;
            // Coefficients at duration 0 are stored on the Tratto for reporting; the loop below
            // reads them again into a and n, which Invaso and Iannelli may replace.
            t2.a = LegPio.getCoeffA(0);
            t2.n = LegPio.getCoeffN(0);
            // With the hierarchy flag, a section name of "?" asks for one to be chosen before any
            // hydraulics are run.
            if (FFlagGerarchia && FSezName == "?")
            {
                Indice = FindFirstSezione(i);
                if (Indice == -1)
                    setError(DefNet.Err.UnknownSezione.ToString());
                GerGetSezione(Indice, ref t2.Sezione);
                FSezName = t2.Sezione;
            }

            // The outer loop repeats only through the "continue" statements after NextSezione;
            // otherwise it runs once and ends at the break at its bottom.
            while (true)
            {

                Wo = 0;
                // A name not found in Sezioni yields null and throws UnknownSezione, so every
                // Tratto must name a section added beforehand.
                sezidr = getSezione(FSezName);
                if (sezidr == null)
                    setError(DefNet.Err.UnknownSezione.ToString());
                try
                {
                    // Sigma holds the total height here; FQSezMax is the capacity at this slope
                    // and h[0] the section's starting depth, used by Corrivazione for its first
                    // area estimate.
                    Sigma = sezidr.getHTot();
                    FQSezMax = sezidr.getQuMax(t2.Pend);
                    t2.h[0] = sezidr.geth();
                    addLog("Sez: " + sezidr.Name + " Htot:" + Sigma.ToString("0.##") + " Qmax:" + FQSezMax.ToString("0.####") +
                        " hu:" + t2.h[0].ToString("0.##"));
                }
                catch
                {
                    setError(DefNet.Err.InternalSezIdr.ToString());
                }
                Indice = 0;
                a = LegPio.getCoeffA(0);
                n = LegPio.getCoeffN(0);

                // With no drained area at all, no method branch runs and Q[0] stays 0.
                if (FSumAc != 0 || AcTratto != 0)
                {
                    switch (metodo)
                    {
                        //---------------------------------------------------------------
                        case (int)mc.Invaso:
                            // Repeats the whole Invaso calculation when the critical duration
                            // falls in a different piece of the rain law, using that piece's a and
                            // n.
                            while (true)
                            {
                                addLog("->METODO INVASO");
                                c = sezidr.getC();
                                // c from the section times n times (mean runoff coefficient *
                                // a)^(1/n); the runoff coefficient averages upstream and own
                                // values weighted by area.
                                t = c * n * Math.Pow((((FAvgPhi * FSumAc) + PhiTratto * AcTratto) / (FSumAc + AcTratto)) * a, 1 / n);
                                t2.sigma = sezidr.getSigma(t2.h[0]);
                                t2.Wo = t2.sigma * TrattoLengtfh;
                                // An empty section area would give a zero volume and a division by
                                // zero in the convergence test, so 1 is used instead.
                                if (t2.Wo == 0) t2.Wo = 1; // [mc]
                                // Fixed-point loop: volume gives ti, ti gives u and Q, Q gives
                                // depth and area, and area times length gives a new volume. Wo
                                // starts at 0, so the first test is 1 and at least one pass runs
                                // whenever FPrecisione is at most 1.
                                while ((Math.Abs(Wo - t2.Wo) / t2.Wo) >= FPrecisione)
                                {
                                    Indice = Indice + 1;
                                    // Indice is not reset when the outer loop restarts, so MAXITE
                                    // bounds the volume iterations of all rain-law pieces
                                    // together.
                                    if (Indice > MAXITE)
                                    {
                                        setError(DefNet.Err.NonConverge, t2.Nome, "Precisione max: " + (Math.Abs(Wo - t2.Wo) / t2.Wo).ToString("0.######"));
                                    }
                                    Wo = t2.Wo;
                                    // Total stored volume, upstream and own Wo plus Wp*Ac terms,
                                    // divided by the area in square metres (hectares times 10000),
                                    // raised to 1/n - 1.
                                    ti = Math.Pow((FSumWo + t2.Wo + FSumWpAc + WpTratto * AcTratto) / ((FSumAc + AcTratto) * 10000), 1 / n - 1);
                                    t2.u = t / ti;
                                    // Q is u times the total area divided by 1000.
                                    t2.Q[0] = t2.u * (FSumAc + AcTratto) / 1000; //qp
                                    addLog("c: " + c.ToString("0.##") + " u=" + t.ToString("0.##") + "/" + ti.ToString("0.####") + ":" + (t2.u).ToString("0.##") + " Q:" + t2.Q[1].ToString("0.##"));
                                    try
                                    {
                                        t2.h[0] = sezidr.gethu(t2.Q[0], PendTratto);
                                        t2.sigma = sezidr.getSigma(t2.h[0]);
                                    }
                                    catch
                                    {
                                        setError(DefNet.Err.InternalSezIdr.ToString());
                                    }

                                    t2.Wo = t2.sigma * TrattoLengtfh;
                                    addLog("Abs(Wc-Wo)/Wo>=prec (" + (Math.Abs(Wo - t2.Wo) / t2.Wo).ToString("0.######") + ">=" + (FPrecisione).ToString() + ")");
                                }
                                // The critical duration comes from the bisection root for n and
                                // the converged Q; if that root is 0 the power has no useful
                                // value.
                                Tcrit = Math.Pow(BisezioneEps(n, 1.001, 10) * t2.Q[0] * 3600 / (a * ((FAvgPhi * FSumAc + PhiTratto * AcTratto)) * 10000), 1 / (n - 1));
                                t2.intensita = LegPio.getI(Tcrit);
                                // If a or n at Tcrit differ from those used, the Invaso loop runs
                                // again with the new pair; equal coefficients end it.
                                if ((LegPio.getCoeffA(Tcrit) != a) || (LegPio.getCoeffN(Tcrit) != n))
                                {
                                    addLog("Cambiato tratto della legge di pioggia t:" + Tcrit.ToString("0.##"));
                                    a = LegPio.getCoeffA(Tcrit);
                                    n = LegPio.getCoeffN(Tcrit);
                                    continue;
                                }
                                break;
                            }
                            // The capacity check runs when there are no spillways, or in the
                            // second pass; in the first pass with spillways a Tratto may exceed
                            // capacity here.
                            if (NScaricatori == 0 || (NScaricatori > 0 && FlagCalcolaConScaricatori))
                            {
                                if (t2.Q[0] > FQSezMax)
                                {
                                    if (!FFlagGerarchia)
                                    {
                                        setError(DefNet.Err.SezInsuffQPioggia, t2.Nome, FQSezMax.ToString("0.####") + "<" + t2.Q[0].ToString("0.####"));
                                    }
                                    else
                                    {
                                        // With hierarchy on, an undersized section would move to
                                        // the next one; NextSezione returns false, so this leads
                                        // to GerInsuff.
                                        if (NextSezione(i)) continue;
                                        else setError(DefNet.Err.GerInsuff.ToString());
                                    }
                                }
                            }
                            addLog("<-METODO INVASO");
                            break;
                        //---------------------------------------------------------------
                        case (int)DefNet.mc.Iannelli:
                            // Iannelli has no depth iteration: the volume comes straight from Wp,
                            // area and FCotecchia, and only the rain-law piece is iterated.
                            while (true)
                            {
                                addLog("->METODO IANNELLI");
                                c = sezidr.GetC();
                                t = c * n * Math.Pow((((FAvgPhi * FSumAc) + PhiTratto * AcTratto) / (FSumAc + AcTratto)) * a, 1 / n);
                                // Volume is Wp times area times FCotecchia times area^0.227; for
                                // 10 ha, Wp=50 and FCotecchia 1 this is 50*10*10^0.227 ≈ 843.
                                t2.Wo = WpTratto * (FSumAc + AcTratto) * FCotecchia * Math.Pow(((FSumAc + AcTratto)), 0.227);
                                // The exponent uses n at the current Tcrit, which is 0 on the
                                // first pass, rather than the local n.
                                ti = Math.Pow((t2.Wo + WpTratto * (FSumAc + AcTratto)) / (FSumAc + AcTratto) / 10000, 1 / LegPio.getCoeffN(Tcrit) - 1);
                                t2.u = t / ti;
                                t2.Q[0] = t2.u * (FSumAc + AcTratto) / 1000; //qp
                                addLog("c: " + c.ToString("0.##") + " u=" + t.ToString("0.##") + "/" + ti.ToString("0.####") + ":" + (t2.u).ToString("0.##") + " Q:" + t2.Q[0].ToString("0.##"));
                                Tcrit = Math.Pow(BisezioneEps(LegPio.getCoeffN(Tcrit), 1.001, 10) * t2.Q[0] * 3600 / (a * ((FAvgPhi * FSumAc + PhiTratto * AcTratto)) * 10000), 1 / (n - 1));
                                t2.intensita = LegPio.getI(Tcrit);
                                // Stops once the coefficients at the new Tcrit equal a and n;
                                // otherwise it recomputes with the new pair.
                                if ((LegPio.getCoeffA(Tcrit) == a) && (LegPio.getCoeffN(Tcrit) == n))
                                {
                                    break;
                                }
                                addLog("Cambiato tratto della legge di pioggia t:" + Tcrit.ToString("0.##"));
                                a = LegPio.getCoeffA(Tcrit);
                                n = LegPio.getCoeffN(Tcrit);
                            }
                            try
                            {
                                // The depth is solved once, after the flow has settled.
                                t2.h[0] = sezidr.gethu(t2.Q[0], PendTratto);
                            }
                            catch
                            {
                                setError(DefNet.Err.InternalSezIdr.ToString());
                            }
                            addLog("<-METODO IANNELLI");
                            break;
                        //---------------------------------------------------------------
                        // CORRIVAZIONE
                        case (int)mc.Corrivazione:

                            addLog("->METODO CORRIVAZIONE");
                            // Starting time is the larger of the directly upstream tc values and
                            // this Tratto's own tr, in minutes.
                            FTcMonte = GetTrOrTcMax(i);
                            try
                            {
                                t2.sigma = sezidr.getSigma(t2.h[0]);
                            }
                            catch
                            {
                                setError(DefNet.Err.InternalSezIdr.ToString());
                            }
                            // First guess of the travel time in minutes: length over the velocity
                            // at full capacity with the starting area; L=600 at 1 m/s gives
                            // 600/1/60 = 10.
                            X = TrattoLengtfh / (FQSezMax / t2.sigma) / 60;
                            // XI starts at 0, so the first relative change is 1 and at least one
                            // step runs. Each step takes the duration in hours as
                            // (FTcMonte+XI)/60, gets the intensity, the flow, depth and area, and
                            // a new travel time from Q/sigma.
                            while ((Math.Abs(XI - X) / X) >= FPrecisione)
                            {
                                Indice = Indice + 1;
                                if (Indice > MAXITE)
                                {
                                    setError(DefNet.Err.NonConverge.ToString());
                                }
                                XI = X;
                                // FTcMonte 20 and XI 10 give 0.5 hours.
                                Xt = (FTcMonte + XI) / 60;
                                t2.intensita = LegPio.getI(Xt);
                                // A non-positive intensity would make Q and the travel time
                                // meaningless, so it stops here.
                                if (t2.intensita <= 0)
                                {
                                    setError(DefNet.Err.intensita.ToString());
                                }
                                // Same rational formula as Razionale: runoff-weighted area in
                                // square metres times intensity over 3600.
                                t2.Q[0] = (FSumPhiAc * 10000 + (AcTratto) * 10000 * PhiTratto) * t2.intensita / 3600; //[mc/s]
                                try
                                {
                                    t2.h[0] = sezidr.gethu(t2.Q[0], PendTratto);
                                    t2.sigma = sezidr.getSigma(t2.h[0]);
                                }
                                catch
                                {
                                    setError(DefNet.Err.InternalSezIdr.ToString());
                                }
                                X = TrattoLengtfh / (t2.Q[0] / t2.sigma) / 60;
                            }
                            if (NScaricatori == 0 || (NScaricatori > 0 && FlagCalcolaConScaricatori))
                            {
                                if (t2.Q[0] > FQSezMax)
                                {
                                    addLog("Qp>Qmax: " + t2.Q[0].ToString("0.####") + ">" + FQSezMax.ToString("0.####"));
                                    if (FFlagGerarchia == false)
                                    {
                                        setError(DefNet.Err.SezInsuffQPioggia, t2.Nome, FQSezMax.ToString("0.####") + "<" + t2.Q[0].ToString("0.####"));
                                    }
                                }
                            }
                            // After convergence the own volume and unit flow are stored; u is Q
                            // over total area divided by 1000.
                            t2.Wo = t2.sigma * TrattoLengtfh;
                            t2.u = t2.Q[0] / ((FSumAc + AcTratto) / 1000);
                            addLog("tu[l/s/ha]=" + t2.u.ToString("0.####"));
                            addLog("tc[min]=TcMonte+tp=" + FTcMonte.ToString("0.####") + "+" + XI.ToString("0.####") + "=" + (FTcMonte + XI).ToString("0.####"));
                            addLog("tc[ore]=tc/60=" + Xt.ToString("0.####"));
                            addLog("i(" + Xt.ToString("0.####") + ")=" + t2.intensita.ToString("0.####"));
                            addLog("Wo: " + t2.Wo.ToString("0.####"));
                            addLog("Qp: " + t2.Q[0].ToString("0.####"));
                            addLog("<-METODO CORRIVAZIONE");
                            break;
                        // METODO RAZIONALE
                        case (int)mc.Razionale:
                            // Razionale writes tc, intensita, Q[0], u and h[0] of t2 itself.
                            calcolaMetodoRazionale(t2, sezidr);
                            break;
                    }
                }

                // This common check covers Invaso and Corrivazione without spillways, and every
                // method in the second pass with spillways.
                if ((metodo != (int)DefNet.mc.Razionale && metodo != (int)DefNet.mc.Iannelli && NScaricatori == 0) ||
                    (NScaricatori > 0 && FlagCalcolaConScaricatori))
                {
                    if (t2.Q[0] > FQSezMax)
                    {
                        if (!FFlagGerarchia)
                        {
                            setError(DefNet.Err.SezInsuffQPioggia.ToString());
                        }
                        if (FFlagGerarchia)
                        {
                            if (NextSezione(i)) continue;
                            else
                                setError(DefNet.Err.GerInsuff.ToString());
                        }
                    }
                }

                // Depth, area, volume and velocity are recomputed from the final Q for every
                // method, overwriting the values set inside the branches.
                t2.h[0] = sezidr.gethu(t2.Q[0], PendTratto);
                t2.sigma = sezidr.getSigma(t2.h[0]);
                t2.Wo = t2.sigma * TrattoLengtfh;
                t2.V[0] = t2.Q[0] / t2.sigma;
                // Second capacity check on the final flow, reported as SezInsuffQmax with the
                // Tratto name.
                if ((metodo != (int)DefNet.mc.Iannelli && NScaricatori == 0)
                    || (NScaricatori > 0 && FlagCalcolaConScaricatori))
                {
                    if (t2.Q[0] > FQSezMax)
                    {
                        if (!FFlagGerarchia)
                        {
                            setError(DefNet.Err.SezInsuffQmax, t2.Nome, FQSezMax.ToString("0.####") + "<" + t2.Q[0].ToString("0.####"));
                        }
                        if (FFlagGerarchia)
                        {
                            if (NextSezione(i)) continue;
                            else setError(DefNet.Err.GerInsuff.ToString());
                        }
                    }
                }
                break;
            }
            // Stores the section actually used, which matters when hierarchy picked it.
            t2.Sezione = sezidr.Name;
            // Xt is in hours, so tc is kept in minutes, and only for Corrivazione; Razionale sets
            // tc inside its own method.
            if (metodo == (int)DefNet.mc.Corrivazione)
                t2.tc = Xt * 60;
            status |= (int)TipoStatus.Calc;
            // FQmax keeps the largest flow seen since Calculate set it to 0.
            if (t2.Q[0] > FQmax) FQmax = t2.Q[0];
            // Tcrit stays 0 for Corrivazione and Razionale, so Triemp is 0 there;
            // getDurataCriticaTratto returns tc for those methods instead.
            t2.Triemp = Tcrit * 60;
            // The upstream totals are stored on the Tratto so getSumAcTratto, getAvgPhiTratto and
            // getWoTratto can combine them with its own values later.
            t2.SumWo = FSumWo;
            t2.SumAc = FSumAc;
            t2.AvgPhi = FAvgPhi;

            FIntensita = t2.intensita;

            // Only a nonzero flow gets a fill ratio, depth over total section height; with zero
            // flow Gr[0] stays at the 0 set at the start.
            if (t2.Q[0] != 0)
            {
                t2.h[0] = sezidr.gethu(t2.Q[0], t2.Pend); // per la gerarchia 
                t2.V[0] = t2.Q[0] / (sezidr.getSigma(t2.h[0]));
                t2.Gr[0] = t2.h[0] / sezidr.getHTot();
            }
            addLog("<-calcolaTratto(" + i.ToString() + ")");
        }

        /// <summary>
        /// Funzione di controllo per sapere se un nodo è un sollevamento
        /// </summary>
        /// <param name="Pic"></param>
        /// <returns></returns>
		private bool isSollevamento(string Pic)
		{
			// Returns the first station on the Picchetto and sets both soll and sollSel to it;
			// soll is overwritten during the scan even when no station matches.
			for (int i = 1; i <= Sollevamenti.Count; i++)
			{
				soll = Sollevamenti[i - 1];
				if (soll.Pic == Pic)
				{
					sollSel = soll;
					return true;
				}
			}
			return false;
		}
		private Picchetto getPicchetto(string s)
		{
            // Exact name match; null when absent, and callers that read z from the result then
            // throw NullReferenceException.
            foreach(Picchetto p in Picchetti)
                if (p.Nome.Equals(s)) return p;
			return null;
		}

        /// <summary>
        /// Ottiene i dati dei tratti a monte di un tratto
        /// </summary>
        /// <param name="c">il tratto da calcolare</param>
		private void getMonte(int c)
		{
			int i;
			// This local sezSel hides the field of the same name.
			sezIdr sezSel;
			Tratto tt, tx, ts; 
			double SHx;

            double perc = 0;
            // All sums are reset, so each call reflects only the Tratto given and the current
            // spillway flag.
            Perc = FSumQn = FSumQnp = FSumL = FSumQp = 0;
			FSumWo = FSumAc = FSumWpAc = FSumPhiAc = FSumQpI = FAvgPhi = FSumJAc = FSumJL = FSumJ = 0;
			tt = Tratti[c];
            double sigma, Vutile, ua = 0;
            for (i = 0; i < Tratti.Count; i++)
			{
				tx = Tratti[i];
				// Only Tratti upstream of c count; the diagonal entry is skipped so the Tratto's
				// own values are added by the caller.
				if (getMatrix(c, i) != 0 && c != i)
				{
					sezSel = getSezione(tx.Sezione);
					// An upstream Tratto whose section is unknown adds nothing at all, not even
					// its area.
					if (sezSel != null)
					{
						this.FSumL += tx.L;
						this.FSumQp += tx.Q[1];
						// Stored volume is the section area at the depth for Q[1] times length;
						// zero flow contributes zero volume.
						if (tx.Q[1] > 0)
					    {
                            SHx = sezSel.gethu(tx.Q[1], tx.Pend);
						    sigma = sezSel.getSigma(SHx);
                            Vutile = sigma * tx.L;
					    }
					    else
					    {
                            sigma = 0;
                            Vutile = 0;
					    }

                        // In the first pass, or with no spillways, each upstream Tratto adds its
                        // full area, volume, runoff and dry-weather terms.
                        if (NScaricatori == 0 || (NScaricatori > 0 && !FlagCalcolaConScaricatori))
                        {
                            this.FSumWo += Vutile;
                            this.FSumAc += tx.Ac;
                            this.FSumWpAc += tx.Wp * tx.Ac;
                            this.FSumPhiAc += tx.Phi * tx.Ac;
                            // Holds Phi*Ac for now; the division at the end turns it into the
                            // area-weighted mean.
                            this.FAvgPhi += tx.Phi * tx.Ac;
                            this.FSumQn += tx.Qn;
                            this.FSumQnp += tx.Qn * tx.Kp;
                            this.FSumJAc += tx.Pend * tx.Ac;
                            this.FSumJ += tx.Pend;
                            this.FSumJL += tx.Pend * tx.L;
                        }
                        else
                        {
                            if (NScaricatori > 0 && FlagCalcolaConScaricatori)
                            {
                                Perc = 0;
                                // perc is the share of this upstream Tratto's contribution that
                                // reaches c after the spillways in between.
                                perc = 1;

                                for (int k = 0; k < NScaricatori; k++)
                                {
                                    // Only spillways that are not upstream of c and not c itself
                                    // are evaluated.
                                    if (getMatrix(trattiScar[k], c) == 0)
                                    {
                                        ts = Tratti[trattiScar[k]];
                                        // tipoScar 1 diverts a fixed QuantitaScar, 2 diverts
                                        // QuantitaScar percent of Q[1], and 3 leaves SumQn times
                                        // QuantitaScar and diverts the rest.
                                        if (ts.tipoScar == 1)
                                        {
                                            ua = ts.QuantitaScar;
                                        }
                                        else if (ts.tipoScar == 2)
                                        {
                                            ua = ts.QuantitaScar / 100 * ts.Q[1];
                                        }
                                        else if (ts.tipoScar == 3)
                                        {
                                            ua = ts.Q[1] - ts.SumQn * ts.QuantitaScar;
                                        }

                                        // The diverted fraction; 0.03 diverted out of 0.1 gives
                                        // 0.3.
                                        trattiScarPerc[k] = ua / ts.Q[1];

                                        // A negative diversion, or one larger than the flow
                                        // arriving at the spillway, stops the calculation with a
                                        // message naming the spillway Tratto.
                                        if (ua < 0 || ua > ts.Q[1])
                                        {
                                            FTratto = ts.Nome;
                                            Qpioggia = ts.Q[1];
                                            Qscaricata = ua;
                                            string msg = "Scarico eccessivo nel tratto <" + ts.Nome + "> Qscar(" + ua.ToString("0.###") + ")>Qp(" + Qpioggia.ToString("0.###") + ")";
                                            addLog(msg);
                                            setError(msg);
                                        }

                                        // A spillway on the path from tx down to it reduces the
                                        // contribution, except the one on c itself: a 0.3
                                        // diversion leaves 0.7 of tx's area, and two such
                                        // spillways leave 0.49.
                                        if (getMatrix(trattiScar[k], i) != 0 && ts.Nome != tt.Nome)
                                            perc *= (1 - trattiScarPerc[k]);
                                    }
                                }


                                // Area, volume, Wp, runoff and slope-area terms are scaled by
                                // perc, while FSumJ and the dry-weather sums below keep their full
                                // values.
                                this.FSumWo += perc * Vutile;
                                this.FSumAc += perc * tx.Ac;
                                this.FSumWpAc += tx.Wp * perc * tx.Ac;
                                this.FSumPhiAc += tx.Phi * perc * tx.Ac;
                                this.FSumJAc += tx.Pend * perc * tx.Ac;
                                this.FSumJL += tx.Pend * perc * tx.L;
                                this.FSumJ += tx.Pend;
                                this.FAvgPhi += tx.Phi * perc * tx.Ac;
                                this.FSumQn += tx.Qn;
                                this.FSumQnp += tx.Qn * tx.Kp;
                            }
                        }
                    }
				}
			}
            // Without any upstream area, FAvgPhi stays 0 rather than dividing by zero.
            if (FSumAc != 0)
    			this.FAvgPhi /= FSumAc;
		}

        /// <summary>
        /// Ottiene i dati della sezione idraulica
        /// </summary>
        /// <param name="SezName"></param>
        /// <returns></returns>
		public sezIdr getSezione(string SezName)
		{
            // First section with an exactly equal name; null when none matches, and calcolaTratto
            // turns null into UnknownSezione.
            foreach (sezIdr s in Sezioni)
                if (s.Name.Equals(SezName)) return s;
			return null;
		}

        /// <summary>
        /// Preleva i dati di un Tratto
        /// </summary>
        /// <param name="i">il tratto da prelevare</param>
        private void getDatiTratto(int i)
        {
            // Takes a 1-based index, unlike calcolaTratto and getMonte, which take 0-based ones.
            int j = 0;
            // Indices outside 1..Tratti.Count stop through setError before the list is read.
            if (i < 1 || i > Tratti.Count)
            {
                setError(Err.Internal.ToString());
            }
            // Copies the Tratto into the scalar fields tratto, FTratto, FPic1, FPic2, L, Pend, Ac,
            // Phi, Wp, Tr, Kp, Qn and tipoScar, which getQsoll reads right after the call.
            curTratto = i;
            tratto = Tratti[i - 1];
            FTratto = tratto.Nome;
            FPic1 = tratto.Pic1;
            FPic2 = tratto.Pic2;
            FSezName = tratto.Sezione;
            L = tratto.L;
            Pend = tratto.Pend;
            Ac = tratto.Ac;
            Phi = tratto.Phi;
            Wp = tratto.Wp;
            Tr = tratto.tr;
            Kp = tratto.Kp;
            Qn = tratto.Qn;
            tipoScar = tratto.tipoScar;

            // Before a calculation has finished, all four result slots and the running sums are
            // cleared.
            if (!bIsCalc)
            {
                for (j = 0; j < 4; j++)
                {
                    tratto.Q[j] = 0;
                    tratto.h[j] = 0;
                    tratto.V[j] = 0;
                    tratto.Gr[j] = 0;
                }
                FSumAc = FU = FTcMonte = FSumWo = FAvgPhi = 0;
            }
            else
            {
                // getMonte needs the 0-based index; it refreshes the upstream sums, including
                // FSumQn and FSumQnp used for slots 2 and 3.
                getMonte(i - 1);
                sezidr = getSezione(tratto.Sezione);
                // Replaces Q[0] with Q[1], so calling this after Calculate's passes changes the
                // flow calcolaTratto left in slot 0.
                tratto.Q[0] = tratto.Q[1];
                // Slot 2 sums Qn times Kp upstream plus its own, and slot 3 the plain Qn sum;
                // getSumQnTratto and related getters read these results.
                tratto.Q[2] = FSumQnp + tratto.Qn * tratto.Kp;
                tratto.Q[3] = FSumQn + tratto.Qn;

                tratto.h[0] = sezidr.gethu(tratto.Q[0], tratto.Pend);
                tratto.h[1] = sezidr.gethu(tratto.Q[1], tratto.Pend);
                tratto.h[2] = sezidr.gethu(tratto.Q[2], tratto.Pend);
                tratto.h[3] = sezidr.gethu(tratto.Q[3], tratto.Pend);

                tratto.V[0] = tratto.Q[0] / sezidr.getSigma(tratto.h[0]);
                tratto.V[1] = tratto.Q[1] / sezidr.getSigma(tratto.h[1]);
                tratto.V[2] = tratto.Q[2] / sezidr.getSigma(tratto.h[2]);
                tratto.V[3] = tratto.Q[3] / sezidr.getSigma(tratto.h[3]);

                // Fill ratio is each depth divided by the section's total height.
                tratto.Gr[0] = tratto.h[0] / sezidr.getHTot();
                tratto.Gr[1] = tratto.h[1] / sezidr.getHTot();
                tratto.Gr[2] = tratto.h[2] / sezidr.getHTot();
                tratto.Gr[3] = tratto.h[3] / sezidr.getHTot();

                // FSumAc now includes this Tratto's own area, and FU is Q[1]*1000 over that area;
                // the tiny threshold avoids dividing by an area of zero.
                FSumAc += tratto.Ac;
                if (Math.Abs(FSumAc) > 0.00000000001)
                    FU = tratto.Q[1] * 1000 / FSumAc;
                else
                    FU = 0;
                FTcMonte = tratto.tc;
                // Adds the own stored volume at the depth of Q[1] to the upstream volume from
                // getMonte.
                FSumWo += sezidr.getSigma(tratto.h[1]) * tratto.L;
                if (Math.Abs(FSumAc) > 0.00000000001)
                    FAvgPhi = (FSumPhiAc + tratto.Ac * tratto.Phi) / FSumAc;
                else
                    FAvgPhi = 0;
            }
        }

        /// <summary>
        /// Restituisce la portata trasferita in arrivo dell'impianto di sollevamento come somma dei contributi calcolati sui tratti immediatamente a monte.
        /// La portata calcolata su ciascun tratto é decurtata delle portate scaricate da eventuali scaricatori a monte
        /// </summary>
        /// <returns></returns>
        private double getQsoll()
        {
            // Adds up the flow of every Tratto whose Pic2 is the current station's Picchetto; with
            // no current station it returns 0.
            int i;
            double t = 0.0;
            double s = 0.0;

            if (soll != null)
                for (i = 1; i <= Tratti.Count; i++)
                {
                    Tratto tx = Tratti[i - 1];
                    if (tx.Pic2 == soll.Pic)
                    {
                        // Needs the 1-based index; refreshes tratto and tipoScar and, after a
                        // calculation, overwrites tratto.Q[0] with Q[1].
                        getDatiTratto(i);

                        // For a spillway Tratto the flow passed on is Qtotscar minus the diverted
                        // part: fixed quantity, percentage of Qtotscar, or Qn/1000 times
                        // QuantitaScar.
                        if (tipoScar > 0)
                        {
                            if (tipoScar == 1)
                                s = tx.Qtotscar - tx.QuantitaScar;
                            else if (tipoScar == 2)
                                s = tx.Qtotscar - tx.Qtotscar * tx.QuantitaScar / 100;
                            else if (tipoScar == 3)
                                s = tx.Qtotscar - tx.Qn / 1000 * tx.QuantitaScar;

                            t += s;
                        }
                        else
                            t += tratto.Q[0];
                    }
                }
            else
                return 0;
            return t;
        }

        /// <summary>
        /// Calcolo le perdite di carico per il Sollevamento
        /// </summary>
        /// <param name="DYd"></param>
        /// <param name="DYc"></param>
		private void calcolaPerdite(ref double DYd, ref double DYc)
		{
			// Computes the friction loss DYd and the local loss DYc for the current station's pipe
			// from the flow returned by getQsoll.
			double eps, s;
			double v = 0.0;
			double lambda;
			double piNu = 3.1667253948185113e-06; // PI * viscosità cinematica dell'acqua [mq/s]

            // DYc is cleared at once; DYd keeps the caller's value unless both s and the flow are
            // nonzero.
            DYc = 0;

            if (soll!=null)
			{
				eps = soll.eps / 1000;
				Sollevamento sol = soll;
				sol.Qsoll = getQsoll();
				// v is the Reynolds number 4Q/(πνD) of the pipe flow, using the constant that
				// already holds π times viscosity.
				if (piNu * soll.D != 0)
					v = 4 * Math.Abs(sol.Qsoll) / (piNu * soll.D);
                else
                {
                    setError(Err.Internal.ToString());
                }
				// Below 2300 the laminar factor 64/Re is used; otherwise an explicit formula in
				// eps/D and Re, and a non-positive result stops the calculation.
				if (v < 2300)
					lambda = 64 / v;
                else
                    lambda = 0.25 * Math.Pow(Math.Log10(3.71 * soll.D / eps), -2) * Math.Pow(1 + 4 / (v * eps / soll.D), 2);
				if (lambda <= 0)
					setError("Lambda nella formula di Colebrook-White fuori limiti");
				// s is 8λL/(π²gD⁵), so multiplying by Q² gives the Darcy-Weisbach friction loss.
				s = ((8 * lambda) / (Math.Pow(Math.PI, 2) * 9.81 * Math.Pow(soll.D, 5))) * soll.L;
				if (s != 0 && (sol.Qsoll != 0))
					DYd = s * Math.Pow(Math.Abs(sol.Qsoll), 2);
				// Local loss k·V²/2g, written with V = 4Q/(πD²): Q=0.1 and D=0.3 give V ≈ 1.415
				// and, with k=1, about 0.102.
				DYc = soll.k * Math.Pow(Math.Abs(sol.Qsoll), 2) / (19.62 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(soll.D, 4));
			}
		}


        /// <summary>
        /// Cerca il Pelo Libero a monte di un condotta di sollevamento
        /// </summary>
        /// <returns></returns>
		private double FindPeloLiberoMonteSoll()
		{
			// Returns the largest offset among the Tratti ending at the station, and 0 if none is
			// larger; Calculate subtracts it from the station's z to get Hmonte.
			double PeloLibero = 0;
			double Hvalle, s;
			if (soll != null)
                foreach (Tratto tx in Tratti)
				{
					if (tx.Pic2 == soll.Pic)
				    {
                        int i = Tratti.IndexOf(tx);
                        // Tratti.IndexOf is 0-based, so one is added for getDatiTratto.
                        getDatiTratto(i + 1);
					    Picchetto pkP1 = getPicchetto(tx.Pic1);
					    Picchetto pkP2 = getPicchetto(tx.Pic2);

					    // Offset is the trench depth (hScavo2 unless it holds 10000) plus the fall
					    // over the Tratto, minus the water depth and minus the drop in ground
					    // level between its ends.
					    if (tx.hScavo2 != 10000)
						    Hvalle = tx.hScavo2 + (tx.L * tx.Pend) - tx.h[0] - (pkP1.z - pkP2.z);
					    else
						    Hvalle = tx.hScavo + (tx.L * tx.Pend) - tx.h[0] - (pkP1.z - pkP2.z);
					    s = Hvalle;
					    if (s > PeloLibero)
						    PeloLibero = s;
				    }
			    }
			return PeloLibero;
		}

        /// <summary>
        /// Determina la quota della Valle e la restituisce
        /// </summary>
        /// <param name="PicSoll"></param>
        /// <returns></returns>
		private double getHvalle2(string PicSoll)
		{
			// For the Tratto starting at the station, the level is Zvalle minus (hScavo - h[0]);
			// if several start there the last one wins, and with none Zvalle is returned.
			double result = 0;
			double Hvalle2;
			bool flag = false;

			if (soll != null)
			{
				for (int i = 1; i <= Tratti.Count; i++)
				{
					Tratto t = Tratti[i - 1];
					if (t.Pic1 == soll.Pic)
					{
						flag = true;
						getDatiTratto(i);
						Hvalle2 = t.hScavo - t.h[0];
						result = soll.Zvalle - Hvalle2;
					}

				}
				if (!flag)
					result = soll.Zvalle;
			}
			return result;
		}

        /// <summary>
        /// Legge la curva caratteristica delle pompe
        /// </summary>
        /// <param name="indexSoll">indice del sollevamento</param>
		private void getDatiPompa(int indexSoll)
		{
			// Takes a 1-based index; the curve string is split on ';' and the current culture
			// parses each value.
			Sollevamento sol = Sollevamenti[indexSoll - 1];
			if (sol != null)
			{
				string[] s = sol.Curva.Split(';');
				// NPuntiPompa counts values, not points, so 2 means one point and 6 means three
				// points.
				NPuntiPompa = s.Length;
				int j = 0;

				for (int i = 1; i <= NPuntiPompa; i++)
				{
					// Odd positions read a (Q, H) pair; j counts even positions so the pair lands
					// in slot (i-1)/2: values 1-2 go to slot 0, values 3-4 to slot 1. An odd
					// number of values reads past the end and throws.
					if (i % 2 == 0)
						j++;
					else
					{
						QPompa[i - j - 1] = Convert.ToDouble(s[i - 1]);
						HPompa[i - j - 1] = Convert.ToDouble(s[i]);
					}
				}
			}
		}

        /// <summary>
        /// Calcola il deltaY nella sezione di sollevamento
        /// </summary>
        /// <param name="indexSoll">indice del sollevamento</param>
        /// <returns></returns>
		private double getDYPompa(int indexSoll)
		{
			// Returns the pump head as a negative number, or 0 when the station's flow lies beyond
			// the curve; Calculate negates it into Hpompa.
			double DYPompa = 0;
			double Q;
			double H0 = 0;
			double A = 0;
			double n = 0;
            double Korr = 0;
			DYPompa = 0;
			getDatiPompa(indexSoll);
			if (Sollevamenti[indexSoll - 1] != null)
			{
				Q = getQsoll();
				// One point (Q, H) gives the parabola H0 - A·Q² with H0 = H·1.3333333333333335
				// through that point. For (0.1, 30), H0 = 40, A = 1000 and zero head is reached at
				// 0.2; a flow of 0.1 gives -30.
				if (NPuntiPompa == 2)
				{
					H0 = HPompa[0] * 1.3333333333333335;
					A = (H0 - HPompa[0]) / Math.Pow(QPompa[0], 2);
					Korr = Math.Sqrt(H0 / A);
					if (Q > Korr)
						DYPompa = 0;
					else
						DYPompa = -(H0 - A * Math.Pow(Q, 2)); //[m.c.a.]
				}
				else if (NPuntiPompa == 6)
				{
					// Three points give H0 - A·Q^n with H0 at the first point and n from the other
					// two. Points (0, 50), (0.1, 45) and (0.2, 30) give n=2, A=500, zero head at
					// about 0.316, and -45 for Q=0.1.
					if (Math.Abs(HPompa[0] - HPompa[2]) != 0) 
						n = Math.Log((HPompa[0] - HPompa[1]) / (HPompa[0] - HPompa[2])) / Math.Log(QPompa[1] / QPompa[2]);
					else setError("Errore interno");
					if (Math.Pow(QPompa[1], n) != 0)
						A = (HPompa[0] - HPompa[1]) / Math.Pow(QPompa[1], n);
					else setError("Errore interno");
					if (n != 0)
						Korr = Math.Exp((Math.Log(HPompa[0]) - Math.Log(A)) / n);
					else setError("Errore interno");
					if (Q > Korr)
						DYPompa = 0;
					else
						DYPompa = -(HPompa[0] - A * Math.Pow(Q, n));
				}
				else
				{
					// Any other count interpolates linearly between consecutive slots that bracket
					// the flow; a flow outside every interval leaves 0.
					for (int i1 = 1; i1 <= NPuntiPompa; i1++)
						if (Q >= QPompa[i1 - 1] && Q <= QPompa[i1])
							DYPompa = -(HPompa[i1 - 1]
								+ (Q - QPompa[i1 - 1])
								* (HPompa[i1] - HPompa[i1 - 1])
								/ (QPompa[i1] - QPompa[i1 - 1]));
				}
			}
			return DYPompa;
		}

		/// <summary>
		/// Routine di calcolo
		///Inizilizza g_mTable e i puntatori a g_mTable
		///CalcolaMonte di tutti i Pic e PicEnd
		///control uff pic
		///SollUff
		///SIDuff
		/// </summary>
		/// 
		public void Calculate()
		{
			int i, j;
			double DYc, DYd;

			// Order matters: spillways are counted and the matrix built before any Tratto, lift
			// stations come after the Tratti because they read their depths, and every setError
			// aborts the whole run.
			addLog("->Calculate()");
			addLog("***** IMPOSTAZIONI");
			addLog("Metodo: " + _ListofMetodo[metodo]);
			addLog("Precisione: " + FPrecisione.ToString());
            if (LegPio.tLP == LegPio.tLegPio.monomia1)
            {
                addLog("Legge di pioggia monomia 1 tratto a,n: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####"));
            }
            else if (LegPio.tLP == LegPio.tLegPio.monomia2)
            {
                addLog("Legge di pioggia monomia 2 tratti a,n,a1,n1: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####") + "," + LegPio.a1.ToString("0.####") + "," + LegPio.n1.ToString("0.####"));
            }
            else if (LegPio.tLP == LegPio.tLegPio.treParams)
            {
                addLog("Legge di pioggia a 3 parametri a,b,m: " + LegPio.a.ToString("0.####") + "," + LegPio.b.ToString("0.####") + "," + LegPio.m.ToString("0.####"));
            }
            else if (LegPio.tLP == LegPio.tLegPio.vapi)
            {
                addLog("Legge di pioggia modello VAPI Compartimento: " + LegPio.tV.ToString() );
            }
            addLog("Puppini: " + FFlagPuppini.ToString());
			addLog("Fantoli: " + FFlagFantoli.ToString());
			addLog("*****************");

			// Keeps getDatiTratto in its clearing mode while the passes run.
			bIsCalc = false;
			NScaricatori = 0;

			// Trovo se ci sono scaricatori
			for (i = 1; i <= Tratti.Count; i++)
			{
				// Each Tratto with tipoScar above 0 is recorded in trattiScar, with NScaricatori
				// as the count.
				tratto = Tratti[i - 1];
                if (tratto.tipoScar > 0)
				{
					NScaricatori++;
					trattiScar[NScaricatori - 1] = i - 1;
				}
			}
			initMatrix();
			makeMatrix();
			// Runs after makeMatrix, so a split is found only after the matrix is built, and stops
			// the run before any Tratto is computed.
			check();
			FQmax = 0;
			nCiclo = 0;
			// PRIMO giro di calcolo senza scaricatori
            if (NScaricatori > 0)
            {
                addLog("Presenza di " + NScaricatori.ToString() + "scaricatori: 1°GIRO di calcolo senza scaricatori");
            }
            // First pass: upstream sums are full and capacity checks are skipped when spillways
            // exist.
            FlagCalcolaConScaricatori = false;
			for (i = 1; i <= Tratti.Count; i++)
			{
				for (j = 0; j < Tratti.Count; j++)
				{
					// Level i takes every Tratto with exactly i Tratti in its column set, itself
					// included, so heads come first and each Tratto follows all of its
					// predecessors.
					if (getNTrattiMonte(j) == i)
					{
                        // break leaves the scan of the current level, so the Tratti after j in the
                        // list are not computed at this level.
                        if (FFlagRecapito && (isMonte(j, Recapito) == 0))
                        {
                            break;
                        }
						nCiclo++;
						calcolaTratto(j);
					}
				}
			}
			// From here getDatiTratto derives results instead of clearing them.
			bIsCalc = true;

            //Controllo se ci sono tratti con scaricatore e sollevamento
            if (bIsCalc && NScaricatori > 0)
            {
                addLog("Controllo se ci sono tratti con scaricatore e sollevamento");
                for (j = 1; j <= Tratti.Count; j++)
                {
                    // With bIsCalc true, this call sets Q[0] from Q[1] before Qtotscar is copied
                    // from it.
                    getDatiTratto(j);
                    if (isSollevamento(tratto.Pic2) && tratto.tipoScar > 0)
                        tratto.Qtotscar = tratto.Q[0];
                }
            }

            // SECONDO giro di calcolo con la presenza dei scaricatori
            if (NScaricatori > 0)
			{
				addLog("2° GIRO di calcolo con la presenza dei scaricatori");
				// Second pass: getMonte reduces upstream contributions by the spillway fractions,
				// and capacity checks run for every Tratto.
				FlagCalcolaConScaricatori = true;
				for (i = 1; i <= Tratti.Count; i++)
				{
					for (j = 0; j < Tratti.Count; j++)
					{
						if (getNTrattiMonte(j) == i)
						{
                            if (FFlagRecapito && (isMonte(j, Recapito) == 0))
                            {
                                break;
                            }
							nCiclo++;
							calcolaTratto(j);
						}
					}
				}
			}

            double Hvalle;
            /* calcolo le perdite di ogni soll */
            double Hmonte;
			// Each station needs its Picchetto in Picchetti; a missing one gives null and the z
			// access throws.
			for (i = 1; i <= Sollevamenti.Count; i++)
			{
				soll = Sollevamenti[i - 1];
				pic = getPicchetto(soll.Pic);
				Hvalle = FindPeloLiberoMonteSoll();
				Hmonte = pic.z - Hvalle;
				soll.Hmonte = Hmonte;
				double valore = 0;
            
				DYc = 0;
				DYd = 0;
				double dY = 0;
				// getDYPompa and calcolaPerdite each call getQsoll, which reloads the incoming
				// Tratti through getDatiTratto.
				valore = -getDYPompa(i);
				calcolaPerdite(ref  DYd, ref  DYc);
				dY = DYd + DYc;
				soll.DY = dY;
				soll.DYd = DYd;
				soll.DYc = DYc;
				soll.Hpompa = valore;
				// Level after the pump is the upstream level plus pump head minus friction and
				// local losses.
				soll.Hvalle = Hmonte + valore - DYd - DYc;
				// Verif is 1 when the level reached after the pump is at least the required level
				// from getHvalle2.
				soll.Hvalle2 = getHvalle2(soll.Pic);
				if (soll.Hvalle >= soll.Hvalle2)
					soll.Verif = 1;
				else
					soll.Verif = 0;
				bRicalcolaPerSoll = false;
			}
			addLog("<-Calculate()");
		}

        /// <summary>
        /// calcola il tratto
        /// </summary>
        /// <param name="i"></param>
        private void calcolaTrattoQ(int i)
        {
            // Adds Q[0] of every Tratto upstream of i, not only the adjacent ones; the local
            // tratto hides the field of the same name.
            Tratto tratto = Tratti[i];
            int j;
            tratto.Qmonte = 0;
            for (j = 0; j < Tratti.Count; j++)
            {
                if ((getMatrix(i, j) > 0) && (i != j))
                {
                    Tratto t2 = Tratti[j];
                    tratto.Qmonte += t2.Q[0];
                }
            }
        }

        /// <summary>
        /// Routine di calcolo delle somme delle portate di drenaggio
        /// Inizilizza g_mTable e i puntatori a g_mTable
        ///CalcolaMonte di tutti i Pic e PicEnd
        /// </summary>
        public void CalculateQ()
        {
            // Same ordering as Calculate, but each Tratto only adds up given flows, so no section,
            // slope or rain law is used.
            int i, j;
            addLog("->CalculateQ()");
            bIsCalc = false;
            initMatrix();
            makeMatrix();
            check(); 
            Qmax = 0;
            nCiclo = 0;
            for (i = 1; i <= Tratti.Count; i++)
            {
                for (j = 0; j < Tratti.Count; j++)
                {
                    if (getNTrattiMonte(j) == i)
                    {
                        nCiclo++;
                        calcolaTrattoQ(j);
                    }
                }
            }
            bIsCalc = true;
            addLog("<-CalculateQ()");
        }

        /// <summary>
        /// Cerca un tratto in base al nome
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public DefNet.Tratto getTratto(string Nome)
        {
            foreach(Tratto t in Tratti)
                if (t.Nome.Equals(Nome))
                    return t;
            return null;
        }

        /// <summary>
        /// Ottiene la portata di tratto
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public double getQTratto(string Nome)
        {
            // Own flow plus Qmonte from CalculateQ; for A(0.2)→B(0.3) this gives 0.5 for B, and an
            // unknown name gives 0.
            Tratto tr = getTratto(Nome);
            if (tr != null)
            {
                return tr.Q[0] + tr.Qmonte;
            }

            return 0;
        }

        public double getQkTratto(string Nome)
        {
            double Q;
            double k = 1;
            Tratto tr = getTratto(Nome);
            if (tr != null)
            {
                Q = tr.Q[0] + tr.Qmonte;
                // With k=1 the square root of the total flow: 0.25 gives 0.5, and a negative total
                // gives NaN.
                return k* Math.Sqrt(Q);
            }
            return 0;
        }

        /// <summary>
        /// Verifica se uno specifico picchetto è a monte del tratto indicanto
        /// </summary>
        /// <param name="NomePicchetto"></param>
        /// <param name="NomeTratto"></param>
        /// <returns></returns>
        public bool isMonte(string NomePicchetto, string NomeTratto)
        {
            int i;
            i = findTratto(NomeTratto);
            if (i == -1)
                return false;
            // An unknown Tratto name returns false; otherwise it reads Incidenza, which must be
            // current.
            return isMonte(i,NomePicchetto) == 1;
        }

        /// <summary>
        /// Salva su file i risultati del calcolo della portata
        /// </summary>
        /// <param name="filename">nome del file</param>
        /// <param name="mode">tipo di mapping</param>
        public void report(string filename, int mode)
        {
            // One line per Tratto: name, both Picchetti, own flow, upstream flow and their sum,
            // formatted with two decimals in the current culture; an existing file is overwritten.
            StreamWriter f = new StreamWriter(filename);
            foreach (Tratto tratto in Tratti)
            {
                f.WriteLine(tratto.Nome + ";" + tratto.Pic1 + ";" + tratto.Pic2 + ";" + tratto.Q[0].ToString("0.00") + ";" + tratto.Qmonte.ToString("0.00") + ";" + (tratto.Q[0] + tratto.Qmonte).ToString("0.00"));
            }
            f.Close();
        }


		//IMPOSTAZIONI
        
        /// <summary>
        /// Imposta il metodo di calcolo Iannelli
        /// </summary>
        /// <param name="cotecchia"></param>
        public void setMetodoIannelli(double cotecchia)
        {
            FMetodo = "IANNELLI";
            // 2 is the value of mc.Iannelli; FCotecchia is read only by the Iannelli branch.
            metodo = 2;
            FCotecchia = cotecchia;
        }

        /// <summary>
        /// Imposta il metodo di calcolo Invaso
        /// </summary>
        public void setMetodoInvaso()
        {
            FMetodo = "Invaso";
            metodo = (int)mc.Invaso;
        }

        /// <summary>
        /// Imposta il metodo di calcolo Corrivazione
        /// </summary>
        public void setMetodoCorrivazione()
        {
            FMetodo = "Corrivazione";
            metodo = (int)mc.Corrivazione;

        }

        /// <summary>
        /// Imposta il metodo di calcolo Razionale
        /// </summary>
        public void setMetodoRazionale()
        {
            FMetodo = "Razionale";
            metodo = (int)mc.Razionale;

        }

        /// <summary>
        /// Imposta la Legge di pioggia a 1 parametro
        /// </summary>
        /// <param name="a"></param>
        /// <param name="n"></param>
        public void setLeggePioggiaMonomia1(double a, double n)
        {
            // a is divided by 1000 before LegPio stores it.
            LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, a/1000, n);
        }

        /// <summary>
        /// Imposta la Legge di pioggia monomia a due tratti
        /// </summary>
        /// <param name="a"></param>
        /// <param name="n"></param>
        /// <param name="To"></param>
        /// <param name="a1"></param>
        /// <param name="n1"></param>
        public void setLeggePioggiaMonomia2(double a, double n, double To, double a1, double n1)
        {
            // To/60 goes through Convert.ToInt16, which rounds to the nearest integer and to even
            // on ties: 90 gives 2 and 150 also gives 2; values beyond the Int16 range throw
            // OverflowException.
            LegPio.setLeggePioggia(LegPio.tLegPio.monomia2, a/1000, n, (int)Convert.ToInt16(To / 60), a1/1000, n1);
        }

        /// <summary>
        /// Imposta la Legge di Pioggia del Modello VAPI
        /// </summary>
        /// <param name="compartimento"></param>
        /// <param name="parameters"></param>
        public void setLeggePioggiaVAPI(string compartimento, string parameters)
        {
            LegPio.setLeggePioggia(LegPio.tLegPio.vapi, LegPio.getTipoVAPI(compartimento), parameters);
        }


        /// <summary>
        /// Imposta la Legge di pioggia a 3 parametri
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="m"></param>
        public void setLeggePioggia3Parametri(double a, double b, double m)
        {
            LegPio.setLeggePioggia(LegPio.tLegPio.treParams, a/1000, b, m);
        }

        /// <summary>
        /// Imposta il numero degli scaricatori
        /// </summary>
        /// <param name="N"></param>
        public void setScaricatori(int N)
        {
            // Calculate recounts NScaricatori and sets FlagCalcolaConScaricatori itself, so this
            // setting is replaced when Calculate runs.
            NScaricatori = N;
            FlagCalcolaConScaricatori = N > 0;
        }

        /// <summary>
        /// Verifica se un picchetto con il nome indicato è presente nella mappa
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns>true=rilevato</returns>
        public bool findPicchetto(string Nome)
        {
            foreach(Picchetto p in Picchetti)
                if (p.Nome.Equals(Nome))
                    return true;
            return false;
        }

        /// <summary>
        /// Trova il picchetto alle coordinate planimetriche indicate
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns>il nome del picchetto trovato in quella area</returns>
        public string findPicchetto(double x, double y, double z)
        {
            // Matches within 0.01 in x and y; z is ignored and the first match in list order is
            // returned.
            foreach (Picchetto p in Picchetti)
                if (Math.Abs(p.x - x) <= 0.01 && Math.Abs(p.y - y) <= 0.01)
                    return p.Nome;
            return null;
        }

        public Picchetto findPicchetto2(double x, double y, double z)
        {
            foreach (Picchetto p in Picchetti)
                if (Math.Abs(p.x - x) <= 0.01 && Math.Abs(p.y - y) <= 0.01)
                    return p;
            return null;
        }

        /// <summary>
        /// Aggiunge un nuovo picchetto alla mappa
        /// </summary>
        /// <param name="Nome">nome del picchetto</param>
        /// <param name="x">coordinate X</param>
        /// <param name="y">coordinate Y</param>
        /// <param name="z">coordinate Z</param>
        /// <returns></returns>
        public Picchetto AddNodo(string Nome, double x, double y, double z)
        {
            // A Picchetto within 0.01 of the coordinates is returned as is, even with a different
            // name, so callers should use the returned Nome; a repeated name at new coordinates
            // adds a second entry.
            Picchetto p = findPicchetto2(x,y,z);
            if (p == null)
            {
                p = new Picchetto(Nome, x, y, z);
                Picchetti.Add(p);
            }
            return p;
        }

        /// <summary>
        /// Aggiunge un nuovo tratto alla mappa
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="Pic1"></param>
        /// <param name="Pic2"></param>
        /// <param name="Sez"></param>
        /// <param name="Pend"></param>
        /// <param name="L"></param>
        /// <param name="Ac"></param>
        /// <param name="Phi"></param>
        /// <param name="Wp"></param>
        /// <param name="Tr"></param>
        /// <returns></returns>
		public Tratto AddTratto(string Nome, string Pic1, string Pic2, string Sez, double Pend, double L, double Ac, double Phi, double Wp, double Tr)
		{
            // No check for a repeated name or for existing Picchetti; the matrix is rebuilt only
            // when Calculate or CalculateQ runs.
            Tratto t = new Tratto(Nome, Pic1, Pic2, L, 0);
			t.Sezione = Sez;
			t.Pend = Pend;
			t.Ac = Ac;
			t.Phi = Phi;
			t.Wp = Wp;
			t.tr = Tr;
			Tratti.Add(t);
			addLog("addTratto: " + Nome + "(" + Pic1 + "-" + Pic2 + ") L:" + L.ToString("0.##") +
				" Sez:" + Sez + " J:" + Pend.ToString("0.##") + " Ac:" + Ac.ToString("0.##") +
				" Phi:" + Phi.ToString("0.##"));
            return t;
		}

        /// <summary>
        /// Aggiunge un tratto secondo il metodo delle portate
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="Pic1"></param>
        /// <param name="Pic2"></param>
        /// <param name="Sez"></param>
        /// <param name="Pend"></param>
        /// <param name="L"></param>
        /// <param name="Q"></param>
        /// <returns></returns>
        public Tratto AddTrattoQ(string Nome, string Pic1, string Pic2, string Sez, double Pend, double L,  double Q)
        {
            Tratto t = new Tratto(Nome, Pic1, Pic2, L, Q);
            t.Sezione = Sez;
            t.Pend = Pend;
            Tratti.Add(t);
            addLog("addTratto: " + Nome + "(" + Pic1 + "-" + Pic2 + ") L:" + L.ToString("0.##") +
                " Sez:" + Sez + " J:" + Pend.ToString("0.##") + " Q:" + Q.ToString("0.##"));
            return t;
        }

        /// <summary>
        /// Aggiunge un tratto indicando il Q di drenaggio
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="Pic1"></param>
        /// <param name="Pic2"></param>
        /// <param name="Q"></param>
        /// <returns></returns>
        public Tratto AddTrattoQ(string Nome, string Pic1, string Pic2, double Q)
        {
            // Uses an empty section, slope 0 and length 0, which CalculateQ never reads; Calculate
            // would stop on PendZero for such a Tratto.
            return AddTrattoQ(Nome, Pic1, Pic2, "", 0, 0, Q);
        }
        

        /// <summary>
        /// Aggiunge i vertici ad un tratto
        /// </summary>
        /// <param name="NomeTratto"></param>
        /// <param name="pt"></param>
		public void AddVerticeTratto(string NomeTratto, point3D pt)
		{
			// Vertices are keyed by the Tratto name and kept in insertion order; the Tratto does
			// not need to exist yet.
			vertici.Add(new Vertice(NomeTratto, pt));
		}

        /// <summary>
        /// Restituisce i vertici di un tratto
        /// </summary>
        /// <param name="i">indice del tratto (da 1)</param>
		public point3D[] getVerticiTratto(int i)
		{
			// Takes a 1-based index and returns the vertices in the order they were added; an
			// index outside the list throws.
			List<point3D> pp = new List<point3D>();
			foreach (Vertice v in vertici) 
                if (v.link.Equals(Tratti[i - 1].Nome))
                    pp.Add(v.pt);
			return pp.ToArray();
		}

        /// <summary>
        /// Aggiunge uno scaricatore ad un tratto
        /// </summary>
        /// <param name="NomeScaricatore"></param>
        /// <param name="nomeTratto"></param>
        /// <param name="QScar"></param>
        /// <param name="value"></param>
		public void AddScaricatoreTratto(string NomeScaricatore, string nomeTratto, string QScar, double value)
		{
			// An unknown Tratto name is ignored without error.
			int index = findTratto(nomeTratto);
			if (index != -1)
			{
				Tratto t = Tratti[index];
				t.Scaricatore = NomeScaricatore;
                t.tipoScar = ExtStrings.indexOf(QScar, _ListofQScar);
				t.QuantitaScar = value;
			}
		}

        /// <summary>
        /// Aggiunge una sezione idraulica di tipo circolare
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="D"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
        /// <returns></returns>
		public sezIdr AddSezioneCirc(string Nome, double D, string formula, double S)
		{
            // An existing section with the same name is returned unchanged and nothing is added;
            // the other AddSezione methods add unconditionally, and getSezione then finds the
            // first of any duplicates.
            sezIdr sz = getSezione(Nome);
			if (getSezione(Nome)==null)
			{
				sz = new sezCirc(Nome, D, sezIdr.getFormulaPL(formula), S);
				Sezioni.Add(sz);
				addLog("addSezCirc: " + Nome + " D:" + D.ToString("0.##") +
					" Formula:" + formula + " K:" + S.ToString("0.##"));
			}
            return sz;
		}

        /// <summary>
        /// Aggiunge una sezione idraulica di tipo scatolare
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
		public void AddSezioneScat(string Nome, double B, double H, string formula, double S)
		{
			// The same roughness S is passed for both roughness arguments of sezScat.
			Sezioni.Add(new sezScat(Nome, 0, B, H, 0, 0, sezIdr.getFormulaPL(formula), S, S));
			addLog("addSezScat: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") +
				" Formula:" + formula + " K:(" + S.ToString("0.##") + "," + S.ToString("0.##"));
		}

        /// <summary>
        /// Aggiunge una sezione idraulica di tipo Rettangolare
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
		public void AddSezioneRett(string Nome, double B, double H, string formula, double S)
		{
			Sezioni.Add(new sezRett(Nome, B, H, 0, sezIdr.getFormulaPL(formula), S));
			addLog("addSezRett: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") +
				" Formula:" + formula + " K: " + S.ToString("0.##"));
		}

        /// <summary>
        /// Aggiunge una sezione idraulica di tipo Trapezoidale
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="Scarpa"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
		public void AddSezioneTrap(string Nome, double B, double H, double Scarpa, string formula, double S)
		{
			Sezioni.Add(new sezTrap(Nome, B, H, Scarpa, sezIdr.getFormulaPL(formula), S));
			addLog("addSezTrap: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Scarpa:" + Scarpa.ToString("0.##") +
				" Formula:" + formula + " K: " + S.ToString("0.##"));
		}

        /// <summary>
        /// Aggiunge una sezione Misurata
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="punti"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
		public void AddSezioneGenerica(string Nome, point3D[] punti, string formula, double S)
		{
			sezGen sz = new sezGen(Nome, sezIdr.getFormulaPL(formula), S);
		    // Coordinates are set with the factor 1.0 before the section is stored.
		    sz.setCoords(punti, 1.0);
			Sezioni.Add(sz);
			addLog("addSezGen: " + Nome + " Formula:" + formula + " K: " + S.ToString("0.##"));
			
		}

        public void Save(string filename)
        {

        }

		public int getTrattiCount()
		{
			return Tratti.Count;
		}

		public double getQnTratto(int index)
		{
			// The getters below take 1-based indices; 0 or a value above the count throws
			// ArgumentOutOfRangeException.
			return Tratti[index - 1].Qn;
		}

		public double gethnTratto(int index)
		{
			// Slot 3 is the depth for the summed dry-weather flow Qn.
			return Tratti[index - 1].h[3];
		}

		public double gethnpTratto(int index)
		{
			// Slot 2 is the depth for the summed Qn times Kp.
			return Tratti[index - 1].h[2];
		}

		public double getVnTratto(int index)
		{
			return Tratti[index - 1].V[3];
		}

		public double getVnpTratto(int index)
		{
			return Tratti[index - 1].V[2];
		}

		public double getSumQnTratto(int index)
		{
			return Tratti[index - 1].SumQn;
		}

		public double getSumQnpTratto(int index)
		{
			return Tratti[index - 1].SumQnp;
		}

		public double getQpTratto(int index)
		{
			// Q[1], while getQtotTratto returns Q[0].
			return Tratti[index - 1].Q[1];
		}

		public double getQtotTratto(int index)
		{
			return Tratti[index - 1].Q[0];
		}

        public double getKinvasoTratto(int index)
        {
            return Tratti[index - 1].Kinvaso;
        }

        public double getVminTratto(int index)
        {
            return 0;
        }

		public double getUTratto(int index)
		{
			return Tratti[index - 1].u;
		}

		public double getTcTratto(int index)
		{
			return Tratti[index - 1].tc;
		}

        public double getDurataCriticaTratto(int index)
        {
            // Corrivazione and Razionale keep their duration in tc; Invaso and Iannelli keep it in
            // Triemp, both in minutes.
            if (metodo == (int)mc.Corrivazione || metodo == (int)mc.Razionale)
                return Tratti[index - 1].tc;
            else
                return Tratti[index - 1].Triemp;
        }

        public double getIntensitàTratto(int index)
        {
            // Multiplies the stored intensity by 1000, the same factor setLeggePioggia* divided a
            // by.
            return Tratti[index - 1].intensita*1000;
        }

		public double getSumAcTratto(int index)
		{
            // Upstream area stored by calcolaTratto plus the Tratto's own area.
            return Tratti[index - 1].SumAc + Tratti[index - 1].Ac;
		}

		public string getScaricatoreTratto(int index)
		{
			return Tratti[index - 1].Scaricatore;
		}

        public double getQtotscarTratto(int index) {
            // tipoScar 1 returns the fixed quantity, 2 a percentage of Q[1] (25 with Q[1]=0.4
            // gives 0.1), and 3 QuantitaScar times Qn; any other value gives 0.
            Tratto t = Tratti[index - 1];
            if (t.tipoScar == 1)
                return t.QuantitaScar;
            else if (t.tipoScar == 2)
                return t.QuantitaScar * t.Q[1] / 100;
            else if (t.tipoScar == 3)
                return t.QuantitaScar * t.Qn;
            return 0;
        }

        public double getAvgPhiTratto(int index)
        {
            var Tratto = Tratti[index - 1];
            // Area-weighted mean over upstream and own area: SumAc=3, AvgPhi=0.6, Ac=1 and Phi=0.2
            // give (1.8+0.2)/4 = 0.5; with no area at all the result is NaN.
            return (Tratto.AvgPhi * Tratto.SumAc + Tratto.Phi * Tratto.Ac) / (Tratto.SumAc + Tratto.Ac);
        }

        public double getWoTratto(int index)
        {
            var Tratto = Tratti[index - 1];

            // Upstream stored volume saved by calcolaTratto plus the Tratto's own Wo.
            return (Tratto.SumWo + Tratto.Wo);
        }
    }
}
