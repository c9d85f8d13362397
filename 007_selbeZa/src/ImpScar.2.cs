/*
 * Holds a tree network of reaches (Tratti) joining named nodes (Picchetti), plus cross-sections,
 * lifts and extra vertices, and computes for each reach the flow arriving from every reach
 * upstream of it. Calculate builds an n×n byte matrix by walking downstream from every head reach,
 * rejects networks where one node starts two reaches, then sets each reach's Qmonte as the sum of
 * Q over its upstream set. Queries such as isMonte, getRiepilogoPicchetto and findRecapito read
 * that matrix or the computed flows, so they depend on Calculate having run on the current reach
 * list. Errors are written to err and the log and then raised as exceptions. A few static helpers
 * compute coefficient curves and solve an equation by bisection.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class ImpScar
    {

        /// <summary>
        /// Error codes stored in errInfo.errno; codes below 100 are general, codes from 100 up
        /// belong to the network calculation. setError(Err) uses the value's name as the message,
        /// so renaming a value changes the text users see.
        /// </summary>
        public enum Err
        {
            None = 0,
            Internal = 1,
            FileOpen = 2,
            FileCreate = 3,
            OutOfMemory = 4,
            Demo = 5,
            // Scar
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
            UnknownPozzetto = 189,
        }
        private enum TipoStatus
        {
            Calc = 0,
            Vmin = 1,
            Vmax = 2,
            Grmin = 3,
            Grmax = 4,
            Scar = 5,
            Imms = 6
        }
        bool FFlagGerarchia, FFlagDebug, FFlagRecapito, FFlagControllo, FFlagLReali;
        bool FShowResult, FlagCalcolaConScaricatori;
        public int formulaQ = 0;
        private bool FFlagPuppini = false;
        private bool FFlagFantoli = false;
        public int metodo = 0;
        public bool bIsCalc = false;
        /// <summary>
        /// Reaches are referred to by their position in this list: matrix rows and columns,
        /// Percorsi entries and the 1-based index getters all use it, so reordering or adding
        /// reaches invalidates a matrix built earlier.
        /// </summary>
        public List<Picchetto> Picchetti;
        public List<Tratto> Tratti;
        public List<Sollevamento> Sollevamenti;
        public List<sezIdr> Sezioni;
        /// <summary>
        /// Row-major matrix of Tratti.Count × Tratti.Count entries built by makeMatrix: entry [c,
        /// i] is 1 when reach i lies upstream of reach c or i equals c, 0 otherwise.
        /// </summary>
        byte[] Incidenza;
        /// <summary>
        /// Scratch list of reach indexes along one downstream path, filled by makeMatrix from a
        /// head reach to the outlet.
        /// </summary>
        int[] Percorsi;
        int NScaricatori;
        int status;
        double Qmax = 0.00;
        int nCiclo = 0;
        string Recapito = "";
        /// <summary>
        /// Iteration cap for BisezioneEps, whose loop runs at most MAXITE + 1 times.
        /// </summary>
        const int MAXITE = 200;
        private double FPrecisione = 0.01;
        Tratto tratto;
        
        double FQmax;
        Sollevamento soll;
        Sollevamento sollSel;
        Picchetto pic;
        bool bRicalcolaPerSoll = false;
        /// <summary>
        /// Running totals shared between methods; getMonte resets them all to zero and then fills
        /// FSumL, FSumQp and FSumAc, which callers read right after the call.
        /// </summary>
        double FAvgPhi, FSumWo, FSumAc, FSumWpAc, FSumPhiAc, FTcMonte, FU,
            FSumQp, FSumL,
            FSumQpI, FSumQn, FSumQnp, FSumKpQn, FCotecchia, FVmin, FVmax, FGrmin, FGrmax, FQSezMax, FSumJAc, FSumJL;
        string FMetodo, FTratto, FSezName, FRecapito;
        string FPic, FPic1, FPic2;
        int curTratto;
        double L, Pend, Ac, Phi, Wp, Tr, Kp, Qn, B, H, PendFondo, Scarpa, Scarpa2, Fondello, Banc, HSav, D, S1, S2;
        double Qi, hi, Vi, Gri, Perc;
        int tipoScar;
        double Qpioggia, Qscaricata;
        sezIdr sezidr, sezSel;
        int[] trattiScar = new int[100];
        double[] trattiScarPerc = new double[100];
        int NPuntiPompa;
        int IndexCurvaPompa;
        /// <summary>
        /// Pump curve points filled by getDatiPompa: entry k of QPompa pairs with entry k of
        /// HPompa, so at most 50 pairs fit.
        /// </summary>
        double[] QPompa = new double[50], HPompa = new double[50];
        double FIntensita;
        public List<string> log;
        public bool bLogActive = true;
        /// <summary>
        /// Switches for addLog(msg, flag): flag k reads entry k - 1, so flag numbers run from 1 to
        /// 30; messages logged without a flag ignore these switches.
        /// </summary>
        public bool[] logFlags = new bool[30] { // 30 flag liberi da assegnare ai vari log
            true, // Calcolo sezione idraulica
            false,// Iannelli Puntuale
            false,// Iannelli Totale
            false,// Cotecchia
            false,// Arco Bisezione
            false,// Data File Gerarchie
            false,// Tratti e Picchetti
            false,// Sezioni,
            false,// Scaricatori
            false,// Sollevamenti
            false,// Pioggia
            false,// Interazione con Sezione Gerarchica,
            false,// Risultato Q
            false,// Risultato Grado di Riempimento 
            false,// Risultato Velocità
            false,// Modellazione
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false
        };
        /// <summary>
        /// Logging starts off with this constructor.
        /// </summary>
        public ImpScar()
        {
            init(false);
        }
        public ImpScar(bool bLog)
        {
            init(bLog);
        }
        /// <summary>
        /// Replaces every list, the vertex list and the error record with empty ones, so calling it
        /// again discards the whole network and log; bLog decides whether addLog keeps messages.
        /// </summary>
        public void init(bool bLog)
        {
            Picchetti = new List<Picchetto>();
            Tratti = new List<Tratto>();
            Sollevamenti = new List<Sollevamento>();
            Sezioni = new List<sezIdr>();
            log = new List<string>();
            bLogActive = bLog;
            err = new errInfo();
            vertici = new List<Vertice>();
        }
        /// <summary>
        /// Last error reported through setError; errno stays Err.None when the message-only
        /// overload is used.
        /// </summary>
        public class errInfo
        {
            public Err errno = Err.None;
            public string msg = "";
            public string objName = "";
        }
        public errInfo err;
        /// <summary>
        /// Records the code and raises through the three-argument overload, with the code's name as
        /// message and an empty object name.
        /// </summary>
        private void setError(Err errno)
        {
            err.errno = errno;
            setError(errno, "", errno.ToString());
        }
        /// <summary>
        /// Stores the message with errno reset to Err.None, logs it if logging is on, and always
        /// throws, so no code after a call runs.
        /// </summary>
        public void setError(string msg)
        {
            err.errno = Err.None;
            err.msg = msg;
            addLog("ERRORE: "+ msg);
            throw new NotImplementedException(msg);
        }
        /// <summary>
        /// Fills the error record, logs it, then throws NotImplementedException carrying msg; a
        /// caller that wants to continue must catch that exception and read err.
        /// </summary>
        public void setError(Err errno, string objName, string msg){
            err.errno = errno;
            err.objName = objName;
            err.msg = msg;
            addLog("ERRORE: "+ msg);
            throw new NotImplementedException(msg);
        }
        private void addLog(string msg)
        {
            if (bLogActive)
                log.Add(msg);
        }
        private void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1])
                log.Add(msg);
        }
        /// <summary>
        /// Writes nothing, and creates no file, when logging is off; otherwise overwrites filename
        /// with one line per message.
        /// </summary>
        public void saveLog(string filename)
        {
            if (bLogActive)
                System.IO.File.WriteAllLines(filename, log.ToArray());
                    
        }
        public void setPuppini(bool flag)
        {
            FFlagPuppini = flag;
        }
        public void setFantoli(bool flag)
        {
            FFlagFantoli = flag;
        }
        /// <summary>
        /// Allocates a zeroed matrix and path array for the current reach count; it must run before
        /// makeMatrix and again whenever reaches are added, because getMatrix and setMatrix compute
        /// offsets from Tratti.Count.
        /// </summary>
        private void initMatrix()
        {
            int i;
            int n = Tratti.Count;
            Incidenza = new byte[n * n];
            Percorsi = new int[n];
            for (i = 0; i < n; i++)
                Percorsi[i] = 0;
            for (i = 0; i < n * n; i++)
                Incidenza[i] = 0;
        }
        /// <summary>
        /// Builds the upstream relation by starting at each head reach, one that no reach flows
        /// into, and following downstream through the first reach that starts where the current one
        /// ends. For a path A→B→C it sets row B to {A, B} and row C to {A, B, C}; paths from
        /// several heads that join at B add all their reaches to B's row and to every row below,
        /// giving each reach its full upstream set in a tree.
        /// </summary>
        private void makeMatrix()
        {
            addLog("->makeMatrix()");
            int i, j, index2, index, index3;
            int n = Tratti.Count;
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    // Each reach counts as part of its own set.
                    if (i == j)
                        this.setMatrix(i, j, 1);
                    else
                        this.setMatrix(i, j, 0);
                }
            }
            for (i = 0; i < n; i++)
            {
                if (this.isTerminale(i, 1))
                {
                    for (j = 0; j < n; j++)
                    {
                        this.setMatrix(i, j, 0);
                    }
                    this.setMatrix(i, i, 1);
                    string pic1 = Tratti[i].Pic2;
                    index3 = 0;
                    index = 0;
                    Percorsi[index3] = i;
                    while (index != -1)
                    {
                        // The walk stops at the outlet, where no reach starts at the current end
                        // node.
                        index = this.findTratto(pic1, 1);
                        if (index == -1)
                        {
                            break;
                        }
                        index3++;
                        if (index3 > n)
                            setError(Err.Internal.ToString());
                        Percorsi[index3] = index;
                        pic1 = Tratti[index].Pic2;
                    }
                    if (index3 == -1)
                        continue;
                    // For every ordered pair on the path, the later, downstream reach gets a 1 in
                    // the earlier reach's column and the reverse entry is cleared.
                    for (j = 0; j <= index3; j++)
                    {
                        for (index2 = j + 1; index2 <= index3; index2++)
                        {
                            this.setMatrix(Percorsi[j], Percorsi[index2], 0);
                            this.setMatrix(Percorsi[index2], Percorsi[j], 1);
                        }   
                    }
                }
            }
            addLog("<-makeMatrix()");
        }

        /// <summary>
        /// Throws with the message BiforcateStructure when some node is the start of more than one
        /// reach, since makeMatrix follows only the first such reach and would miss the others'
        /// downstream paths.
        /// </summary>
        private void check()
        {
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (NVolteTrattoMonte(Tratti[i - 1].Pic1) > 1)
                    setError(Err.BiforcateStructure.ToString());
            }
        }
        public void setPrecisione(double prec)
        {
            FPrecisione = prec;
        }
        /// <summary>
        /// Returns 1 when the reach found at the node (the first starting there, else the first
        /// ending there) is c or lies upstream of c, and 0 otherwise, including when no reach
        /// touches the node. Needs the matrix built by Calculate.
        /// </summary>
        private int isMonte(int c, string NomePicchetto)
        {
            int i = this.findTratto(NomePicchetto, 1);
            if (i == -1)
                i = this.findTratto(NomePicchetto, 2);
            if (i == -1)
                return 0;
            if (c == i && Tratti[c].Pic1 == NomePicchetto)
                return 1;
            if (this.getMatrix(c, i) > 0)
                return 1;
            return 0;
        }
        /// <summary>
        /// Counts reaches whose start node is s; check treats a count above 1 as a fork.
        /// </summary>
        private int NVolteTrattoMonte(string s)
        {
            int n = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                Tratto tt = (Tratto)Tratti[i - 1];
                if (tt.Pic1 == s)
                    n++;
            }
            return n;
        }
        /// <summary>
        /// With pos 1, true when no reach ends at t's start node, so t is a head; with any other
        /// pos, true when no reach starts at t's end node, so t is an outlet.
        /// </summary>
        private bool isTerminale(int t, int pos)
        {
            int t1;
            if (pos == 1)
                t1 = this.findTratto(Tratti[t].Pic1, 2);
            else
                t1 = this.findTratto(Tratti[t].Pic2, 1);
            if (t1 == -1)
                return true;
            return false;
        }
        /// <summary>
        /// First match in list order; pic other than 1 or 2 always gives -1.
        /// </summary>
        private int findTratto(string s, int pic)
        {
            for (int i = 0; i < Tratti.Count; i++)
            {
                Tratto tt = (Tratto)Tratti[i];
                if (pic == 1 && tt.Pic1 == s)
                    return i;
                if (pic == 2 && tt.Pic2 == s)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns a 0-based index, or -1 when no reach has that name.
        /// </summary>
        private int findTratto(string NomeTratto)
        {
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].Nome.Equals(NomeTratto))
                    return i- 1;
            }
            return -1;
        }
        /// <summary>
        /// Offset i × n + j with n taken from the current reach count, so that count must match the
        /// one initMatrix used.
        /// </summary>
        private int getMatrix(int i, int j)
        {
            return Incidenza[i * Tratti.Count + j];
        }
        private void setMatrix(int i, int j, int v)
        {
            Incidenza[i * Tratti.Count + j] = (byte)v;
        }
        /// <summary>
        /// Counts reach c itself too, so a head reach gives 1 and a reach with k reaches upstream
        /// gives k + 1.
        /// </summary>
        private int getNTrattiMonte(int c)
        {
            int i,n = 0;
            for (i = 0; i < Tratti.Count; i++)
            {
                if (getMatrix(c,i)>0)
                    n++;
            }
            return n;
        }
        /// <summary>
        /// Besides the result, stores the first lift placed at Pic in sollSel; soll is left
        /// pointing at the last lift examined.
        /// </summary>
        private bool isSollevamento(string Pic)
        {
            for (int i = 1; i <= Sollevamenti.Count; i++)
            {
                soll = (Sollevamento)Sollevamenti[i - 1];
                if (soll.Pic == Pic)
                {
                    sollSel =soll;
                    return true;
                }
            }
            return false;
        }
        private Picchetto getPicchetto(string s)
        {
            foreach (Picchetto pic in Picchetti)
                if (pic.Nome.Equals(s))
                    return pic;
            return null;
        }
        /// <summary>
        /// Picks the end node of the reach carrying the largest total flow Q + Qmonte; on ties the
        /// later reach wins because of &gt;=, so for totals 3, 6, 6 the third reach's end node is
        /// returned. Meaningful only after Calculate has set Qmonte.
        /// </summary>
        public string findRecapito()
        {
            if (Tratti.Count == 0)
                return "";
            double maxQ = Tratti[0].Q+Tratti[0].Qmonte;
            string pic_out = Tratti[0].Pic2;
            for (int i = 2; i <= Tratti.Count; i++)
            {
                if (Tratti[i-1].Q + Tratti[i - 1].Qmonte >= maxQ)
                {
                    maxQ = Tratti[i-1].Q + Tratti[i - 1].Qmonte;
                    pic_out = Tratti[i-1].Pic2;
                }
            }
            return pic_out;
        }
        /// <summary>
        /// Returns [upstream area, upstream Q] summed over every reach that ends at Pic; each such
        /// reach's own Ac and Q are left out, because getMonte skips the reach itself. Both values
        /// are 0 when no reach ends at Pic.
        /// </summary>
        public double[] getRiepilogoPicchetto(string Pic)
        {
            double[] riepilogo = new double[2];
            double Ac = 0, Qp = 0;
            for (int i = 1; i <= Tratti.Count; i++)
                if (Tratti[i - 1].Pic2.Equals(Pic))
                {
                    this.getMonte(i - 1);
                    Ac += FSumAc;
                    Qp += FSumQp;
                }
            riepilogo[0] = Ac;
            riepilogo[1] = Qp;
            return riepilogo;
        }
        /// <summary>
        /// Zeroes the shared totals, then adds L, Q and Ac of every reach upstream of c, excluding
        /// c, into FSumL, FSumQp and FSumAc; the other totals it resets stay 0.
        /// </summary>
        private void getMonte(int c)
        {
            int i;
            sezIdr sez;
            Tratto tr, tn;
            double Qmonte = 0.00;
            tn = (Tratto)Tratti[c];
            FSumWo = FSumAc = FSumWpAc = FSumPhiAc = FAvgPhi = FSumQpI = FSumQp = FSumL = FSumQnp = FSumQn = Perc = FSumJAc = FSumJL = 0.00;
            for (i = 0; i < Tratti.Count; i++)
            {
                tr = (Tratto)Tratti[i];
                if (this.getMatrix(c, i) == 0)
                    continue;
                if (c == i)
                    continue;
                
                FSumL += tr.L;
                FSumQp += tr.Q;
                FSumAc += tr.Ac;
            }
        }
        public sezIdr getSezione(string SezName)
        {
            foreach (sezIdr sezione in Sezioni)
                if (sezione.Name.Equals(SezName))
                    return (sezIdr)sezione;
            return null;
        }
        /// <summary>
        /// indexSoll is 1-based. Curva is read as alternating Q;H tokens: for "1;10;2;8" the odd
        /// steps store (1, 10) at entry 0 and (2, 8) at entry 1, while j counts the even steps to
        /// keep the entry index. NPuntiPompa ends as the token count, 4 here, not the pair count;
        /// the string needs an even number of tokens, at most 100, and numbers are parsed in the
        /// current culture.
        /// </summary>
        private void getDatiPompa(int indexSoll)
        {
            Sollevamento soll;
            soll = (Sollevamento)Sollevamenti[indexSoll - 1];
            if (object.Equals(soll,null))
                return;
            string s;
            string[] c;
            s = soll.Curva;
            c = s.Split(';');
            NPuntiPompa = c.Length;
            int j = 0;
            for (int i = 1; i <= NPuntiPompa; i++)
            {
                if (i % 2 != 0)
                {
                    QPompa[i - j - 1] = Convert.ToDouble(c[i - 1]);
                    HPompa[i - j - 1] = Convert.ToDouble(c[i]);
                }
                else
                    j++;
            }
        }
        /// <summary>
        /// Sets Qmonte to the sum of the own Q of every reach upstream of reach i; since upstream
        /// sets are already complete, it never reads another reach's Qmonte. For A→B→C with Q 1, 2,
        /// 3, C gets Qmonte 3 and a total of 6.
        /// </summary>
        private void calcolaTratto(int i)
        {
            Tratto t = Tratti[i];
            t.Qmonte = 0.00;
            for (int j = 0; j < Tratti.Count; j++)
            {
                if (getMatrix(i, j) > 0 && i != j)
                {
                    Tratto trattoMonte = Tratti[j];
                    t.Qmonte += trattoMonte.Q;
                }
            }
        }
        private bool NextSezione(int i)
        {
            return false;
        }
        /// <summary>
        /// Builds the matrix, checks for forks, then computes Qmonte reach by reach in order of
        /// growing upstream-set size; bIsCalc stays false if any step throws.
        /// </summary>
        public void Calculate()
        {
            addLog("->CalculateQ()");
            bIsCalc = false;

            initMatrix();
            makeMatrix();
            check();

            Qmax = 0.00;
            nCiclo = 0;
            int i;
            // The outer counter is a set size from 1 to n; each reach is handled once, at the
            // value equal to its getNTrattiMonte count, so nCiclo ends equal to the reach count.
            for (i = 1; i <= Tratti.Count; i++)
            {
                int j;

                for (j = 0; j < Tratti.Count; j++)
                    if (getNTrattiMonte(j) == i)
                    {
                        nCiclo++;
                        calcolaTratto(j);
                    }
            }
            bIsCalc = true;
            addLog("<-CalculateQ()");
        }
        private int FindFirstSezione(int c)
        {
            return 0;
        }
        /// <summary>
        /// Returns the larger of c's tr and the largest tc among reaches ending at c's start node;
        /// with no such reach the comparison starts from 0.
        /// </summary>
        private double GetTrOrTcMax(int c)
        {
            double tcmax = 0.00;
            for (int i = 0; i < Tratti.Count; i++)
            {
                if (Tratti[i].Pic2.Equals(Tratti[c].Pic1))
                {
                    if (Tratti[i].tc > tcmax)
                        tcmax = Tratti[i].tc;
                }
            }
            if (tcmax > Tratti[c].tr)
                return tcmax;
            return Tratti[c].tr;
        }
        private bool GerGetSezione(int index, ref string SezName)
        {
            return false;
        }
        public Tratto getTratto(string Nome)
        {
            foreach (Tratto tratto in Tratti)
                if (tratto.Nome.Equals(Nome))
                    return tratto;
            return null;
        }
        /// <summary>
        /// Total flow through the named reach, own plus upstream; 0 when the name is unknown.
        /// </summary>
        public double getQTratto(string Nome)
        {
            Tratto tratto = getTratto(Nome);
            if (!object.Equals(tratto, null))
                return tratto.Q + tratto.Qmonte;
            return 0;
        }
        /// <summary>
        /// Square root of the total flow with factor 1, so a total of 16 gives 4; 0 for an unknown
        /// name.
        /// </summary>
        public double getQkTratto(string Nome)
        {
            double kpr = 1.00;
            Tratto tr;
            tr = getTratto(Nome);
            if (!object.Equals(tr, null))
                return kpr * Math.Sqrt(tr.Q + tr.Qmonte);
            return 0;
        }
        /// <summary>
        /// False for an unknown reach; otherwise asks whether the reach at the node lies in the
        /// reach's upstream set, which requires Calculate to have built the matrix.
        /// </summary>
        public bool isMonte(string NomePicchetto, string NomeTratto)
        {
            int t = findTratto(NomeTratto);
            if (t == -1)
                return false;
            int index = this.isMonte(t, NomePicchetto);
            return index == 1;    
        }
        //Iannelli
        private double CalcolaEps(double x)
        {
            double ui = (x - 1) / x;
            if (ui <= 0)
                this.setError(Err.Internal);
            return 1 + (x - 1) * Math.Log((x - 1) / x);
        }
        /// <summary>
        /// Solves CalcolaEps(x) = n by bisection on [x1, x2] and returns 0 when the two ends give
        /// no sign change. Each step keeps the half where the sign changes and stops after MAXITE +
        /// 1 steps, on an exact root, or when the midpoint moves by less than 0.001 % of itself;
        /// the result is the midpoint of the final bracket.
        /// </summary>
        private double BisezioneEps(double n, double x1, double x2)
        {
            int ite;
            int MaxIte = ImpScar.MAXITE;
            double PercErr, eps = 0.001;
            double f1, f2, F, X, X1, X2, EpsAbs = 0.001;
            f1 = n - this.CalcolaEps(x1);
            f2 = n - this.CalcolaEps(x2);
            if (!(f1 * f2 < 0))
                return 0;
            X1 = x1;
            X2 = x2;
            X = (X1 + X2) / 2;
            for (ite = 0; ite <= MaxIte; ite++)
            {
                f1 = n - this.CalcolaEps(X1);
                f2 = n - this.CalcolaEps(X);
                F = f1 * f2;
                if (F == 0)
                    break;
                else if (F < 0)
                    X2 = X;
                else if (F > 0)
                    X1 = X;
                double Old=X;
                X = (X1 + X2) / 2;
                if (X == 0)
                    break;
                PercErr = Math.Abs((X - Old) / X) * 100;
                if (PercErr < eps)
                    break;
            }
            return (X1 + X2) / 2;
        }
        /// <summary>
        /// Default curve: 5 below 1000, then falling with the sixth root, so ab = 64000 gives 5 /
        /// 64^(1/6) = 2.5.
        /// </summary>
        public static double getCp(double ab)
        {
            return getCp(1000, 5, 1.0 / 6.0, ab);
        }
        /// <summary>
        /// Default curve: 0.2 below 1000, then rising with the sixth root, so ab = 64000 gives 0.2
        /// · 2 = 0.4.
        /// </summary>
        public static double getCm(double ab)
        {
            return getCm(1000, 0.2, 1.0 / 6.0, ab);
        }
        /// <summary>
        /// Constant Cpo below abo; from abo on it is divided by (ab/abo)^exp, so both branches meet
        /// at ab = abo.
        /// </summary>
        public static double getCp(double abo, double Cpo, double exp, double ab)
        {
            if (ab < abo)
                return Cpo;
            else
                return Cpo / Math.Pow(ab / abo, exp);

        }
        public static double getCm(double abo, double Cmo, double exp, double ab)
        {
            if (ab < abo)
                return Cmo;
            else
                return Cmo * Math.Pow(ab / abo, exp);
        }
        /// <summary>
        /// Node of the network, matched to reaches by Nome; zfp and hp are not set by the
        /// constructor and start at 0.
        /// </summary>
        public class Picchetto
        {
            public string Nome;
            public double x, y, z, zfp;
            public double hp;
            
            public Picchetto(string Nome,double x, double y, double z)
            {
                this.Nome=Nome;
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }
        public bool findPicchetto(string Nome)
        {
            foreach (Picchetto p in Picchetti)
                if (p.Nome.Equals(Nome))
                    return true;
	        return false;
        }
        /// <summary>
        /// Matches on x and y within 0.01 each; z is not compared, so nodes at the same plan
        /// position cannot be told apart and the first in the list wins.
        /// </summary>
        public string findPicchetto(double x, double y,double z)
        {
            foreach (Picchetto p in Picchetti)
            {
                if (Math.Abs(p.x - x) <= 0.01 && Math.Abs(p.y - y) <= 0.01)
                    return p.Nome;
            }
	        return null;
        }
        public Picchetto findPicchetto2(double x, double y, double z)
        {
            foreach (Picchetto p in Picchetti)
            {
                if (Math.Abs(p.x - x) <= 0.01 && Math.Abs(p.y - y) <= 0.01)
                    return p;
            }
            return null;
        }
        /// <summary>
        /// Reach from node Pic1, its upstream end, to Pic2, its downstream end; Q is its own flow
        /// and Qmonte the sum of upstream flows set by Calculate.
        /// </summary>
        public class Tratto
        {
            public string Nome;
            public string Pic1, Pic2;
            /// <summary>
            /// Selects how getQtotscarTratto reads QuantitaScar: 1 absolute, 2 percent of Q, 3
            /// multiple of Qn.
            /// </summary>
            public int tipoScar = 0;
            public double Qtotscar = 0;
            public string Scaricatore = "";
            public double Pend,L,Qmonte, Ac, Phi, Wp, tr, Kp, Qn,
                tc, Kinvaso, QuantitaScar, SumQn, SumQnp,
                hScavo, hScavo2;
            public double zini = 0, zend = 0;
            public int flagLegPio;
            public double Triemp;
            public double SumWo, SumAc, AvgPhi, Wo, u, sigma;
            public double Q;
            public double intensita, a, n;
            public string Sezione;
            public Tratto(string Nome, string Pic1, string Pic2, double L, double Q, double Ac)
            {
                this.Nome = Nome;
                this.Pic1 = Pic1;
                this.Pic2 = Pic2;
                this.L = L;
                this.Q = Q;
                this.u = 0.00;
                this.Ac = Ac;
            }
        }
        public class Sollevamento
        {
            public string Nome;
            public string Pic;
            public string Curva;
            public double L, D, eps, k;
            public int bVisCondotta;
            public double Hmonte, Hvalle, Hpompa;
            public double DYd, DYc, DY;
            public double Hvalle2, Zvalle;
            public int Verif;
            public double Qsoll;
            public double zfpCond, pendCond;
            private Sollevamento(string Nome, string Pic, double L, double D, double eps, double k)
            {
                this.Nome = Nome;
                this.Pic = Pic;
                this.L = L;
                this.D = D;
                this.eps = eps;
                this.k = k;
            }
        }
        /// <summary>
        /// Returns an existing node at the same x, y (within 0.01) instead of adding one, keeping
        /// that node's name even if Nome differs; a new node is added only when none is there.
        /// </summary>
        public ImpScar.Picchetto AddNodo(string Nome,double x, double y, double z)
        {
            Picchetto pic;
            pic = findPicchetto2(x, y, z);
            if (object.Equals(pic,null))
            {
                pic = new Picchetto(Nome, x, y, z);
                this.Picchetti.Add(pic);
            }
            return pic;
        }
        /// <summary>
        /// Adds the reach without checking for a duplicate name or for existing nodes, and logs its
        /// data with two decimals.
        /// </summary>
        public ImpScar.Tratto AddTrattoQ(string Nome, string Pic1, string Pic2,string Sez, double Pend, double L, double Q, double Ac)
        {
            Tratto t;
            t = new Tratto(Nome, Pic1, Pic2, L, Q, Ac);
            t.Sezione = Sez;
            t.Pend = Pend;
            Tratti.Add(t);
            addLog("addTratto: "+Nome+"("+Pic1+"-"+Pic2+") L:"+
                    L.ToString("0.##")+" Sez:"+Sez+" J:"+Pend.ToString("0.##")+" Q:"+Q.ToString("0.##"));
            return t; 
        }
        /// <summary>
        /// Leaves the section empty and slope and length at 0.
        /// </summary>
        public ImpScar.Tratto AddTrattoQ(string Nome, string Pic1, string Pic2, double Q, double Ac)
        {
            return AddTrattoQ(Nome, Pic1, Pic2, "", 0, 0, Q, Ac); 
        }
        /// <summary>
        /// Adds only when no section has this name; otherwise returns the existing one unchanged
        /// and ignores the new data.
        /// </summary>
        public sezIdr AddSezioneCirc(string Nome, double D, string formula,double S)
        {
           sezIdr sez = getSezione(Nome);
            if (object.Equals(getSezione(Nome),null))
            {
                sez = new sezCirc(Nome, D, sezIdr.getFormulaPL(formula),S);
                Sezioni.Add(sez);
                addLog("addSezCirc: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
             }
            return sez;
        }
        /// <summary>
        /// Unlike AddSezioneCirc, adds even when the name already exists, and getSezione then finds
        /// the first one; S is passed twice, as the log line shows.
        /// </summary>
        public void AddSezioneScat(string Nome, double B, double H, string formula, double S)
        {
            Sezioni.Add((sezIdr)new sezScat(Nome, 0, B, H, 0, 0, sezIdr.getFormulaPL(formula), S,S));
            addLog("addSezScat: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Formula:" + formula + " K:(" + S.ToString("0.##") + "," + S.ToString("0.##"));
        }
        public void AddSezioneRett(string Nome, double B, double H, string formula, double S)
        {
            Sezioni.Add((sezIdr)new sezRett(Nome, B, H, 0, sezIdr.getFormulaPL(formula), S));
            addLog("addSezRett: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
        }
        public void AddSezioneTrap(string Nome, double B, double H, double Scarpa, string formula, double S)
        {
            Sezioni.Add((sezIdr)new sezTrap(Nome, B, H, Scarpa, sezIdr.getFormulaPL(formula), S));
            addLog("addSezTrap: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Scarpa:" + Scarpa.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
        }
        /// <summary>
        /// Extra geometry point tied to a reach by the reach name stored in link.
        /// </summary>
        public class Vertice
        {
            public string link;
            public point3D pt;

            public Vertice(string link, point3D pt)
            {
                this.link = link;
                this.pt = pt;
            }
        }
        public List<Vertice> vertici;
        public void AddVerticeTratto(string NomeTratto, point3D pt)
        {
            vertici.Add(new Vertice(NomeTratto, pt));
        }
        /// <summary>
        /// i is 1-based; returns the points linked to that reach in the order they were added,
        /// empty when none.
        /// </summary>
        public point3D[] getVerticiTratto(int i)
        {
            List<point3D> l = new List<point3D>();
            foreach (Vertice v in this.vertici)
                if (v.link.Equals(Tratti[i - 1].Nome))
                    l.Add(v.pt);
            return l.ToArray();
        }
        public void Save(string filename)
        {
        }
        /// <summary>
        /// Writes one semicolon-separated line per reach (name, start, end, Q, Qmonte and their
        /// sum), each number with two decimals in the current culture; an existing file is
        /// overwritten.
        /// </summary>
        public void report(string filename, int mode)
        {
            StreamWriter outputFile = new StreamWriter(filename);
            foreach (Tratto tratto in this.Tratti)
            {
                outputFile.WriteLine(tratto.Nome+";"+tratto.Pic1+";"+tratto.Pic2+";"+tratto.Q.ToString("0.00")+";"+tratto.Qmonte.ToString("0.00")+
                    ";"+(tratto.Q+tratto.Qmonte).ToString("0.00"));
            }
            outputFile.Close();
        }
        public int getTrattiCount()
        {
            return this.Tratti.Count;
        }
        /// <summary>
        /// The index getters from here on take 1-based positions in Tratti.
        /// </summary>
        public double getQnTratto(int index)
        {
            return Tratti[index - 1].Qn;
        }
        public double getUTratto(int index)
        {
            return Tratti[index - 1].u;
        }
        public double getTcTratto(int index)
        {
            return Tratti[index - 1].tc;
        }
        /// <summary>
        /// Upstream area plus the reach's own area.
        /// </summary>
        public double getSumAcTratto(int index)
        {
            return Tratti[index - 1].SumAc + Tratti[index - 1].Ac;
        }
        public string getScaricatoreTratto(int index)
        {
            return Tratti[index - 1].Scaricatore;
        }
        /// <summary>
        /// Flow taken out by the reach's scaricatore setting: with QuantitaScar 20 and Q 50, type 1
        /// gives 20, type 2 gives 10 (20 % of 50) and type 3 gives 20 × Qn; any other type gives 0.
        /// </summary>
        public double getQtotscarTratto(int index)
        {
            Tratto tratto = (Tratto)Tratti[index - 1];
            if (tratto.tipoScar == 1)
                return tratto.QuantitaScar;
            else if (tratto.tipoScar == 2)
                return tratto.QuantitaScar * tratto.Q / 100;
            else if (tratto.tipoScar == 3)
                return tratto.QuantitaScar * tratto.Qn;
            else
                return 0;
        }
        /// <summary>
        /// Area-weighted mean: AvgPhi 0.5 over SumAc 3 and Phi 0.8 over Ac 1 give (1.5 + 0.8) / 4 =
        /// 0.575; with both areas 0 the result is NaN.
        /// </summary>
        public double getAvgPhiTratto(int index)
        {
            Tratto tratto = (Tratto)Tratti[index - 1];
            return (tratto.AvgPhi * tratto.SumAc + tratto.Phi * tratto.Ac) /
                ((tratto.SumAc + tratto.Ac));
        }
        public double getWoTratto(int index)
        {
            Tratto tratto = (Tratti[index - 1]);
            return tratto.SumWo + tratto.Wo;
        }
    }
}
