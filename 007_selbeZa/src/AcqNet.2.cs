using selbeZa;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using static selbeZa.AcqNet;

namespace selbeZa
{
    /// <summary>
    /// Classe AcqNet per il progetto idraulico di una rete di acquedotto
    /// </summary>
    /// <remarks>
    /// <para>
    /// Gestisce una rete di condotte in pressione individuando 4 tipologie diverse di nodi<see cref="AcqNet.TNodo"/>: 
    /// - nodi con carico assegnato (nodi NodiH) di tipo serbatoi, pozzi, ...  
    /// - nodi con carico incognito e con portata assegnata (nodi NodiQ), ad esempio nodi di diramazione, nodi terminali, ecc..
    /// - nodi con portata distribuita (hanno sempre tipo = 2), ad  esempio tratti di rete con portata assegnata lungo il percorso (Qd).
    /// - nodi con portata distribuita (hanno sempre tipo = 2), con portata assegnata (Qidr): sono i nodi idranti.
    /// </para>
    /// <para>
    /// Gestisce tratti di condotta (<see cref="AcqNet.TTratto"/>) sui quali possono essere inserite valvole e pompe
    /// </para>
    /// <para>
    /// Considera una formula di calcolo predefinita. E' possibile anche impostare altre formule e, se presenti, i relativi parametri (<see cref="AcqNet.Formula"/>).
    /// </para>
    /// <list type="table">
    /// <item>
    /// - Darcy-Weisbach-Colebrook  formula[0] con coefficiente lambda
    /// </item>
    /// <item>
    /// - Gauckler-Strickler formula[1]
    ///</item>
    ///<item>
    /// - formula generica formula[2], con esponente coeff_a sulla portata ed esponente coeff_b sul diametro.
    /// </item>
    /// </list>
    /// <para>
    /// La classe esegue il calcolo facendo uso di una serie di metodi : in particolare Calculate() richiama una sequenza di operazioni al fine di determinare le portate transitanti in rete, le pressioni nei nodi, le portate per gli allacciamenti.
    /// </para>
    /// <para>
    /// Alcuni membri<see cref="AcqNet"/> sono resi visibili per la consultazione. Altri membri redatti per l'uso interno nella procedura di calcolo sono privati.
    /// </para>
    /// </remarks>
    public class AcqNet
    {
        /// <summary>
        /// Lista dei nodi con Carico noto
        /// </summary>
        public List<TNodo> NodiH;
        /// <summary>
        /// Lista dei nodi con portata nota o portata distribuita o idranti
        /// </summary>
        public List<TNodo> NodiQ;

        /// <summary>
        /// Lista dei tratti/condotte della rete
        /// </summary>
        public List<TTratto> Tratti;

        /// <summary>
        /// Matrice di incidenza A12, rappresenta la connessione tratti-nodiQ della rete
        /// </summary>
        /// <remarks>
        /// <para>elementi Aij</para>
        /// <list type="table">
        /// <item>Aji = 0 se il tratto j non è connesso con nodo i </item>
        /// <item>Aji = +1 se la portata Qj del tratto j "entra" nel nodo i</item>
        /// <item>Aji = -1 se la portata Qj del tratto j "esce" dal nodo i</item>
        /// <item>pertanto in ogni singola riga (j-esimo tratto) della matrice ci sarà un solo +1; i rimanenti elementi saranno 0 se il tratto non è collegato con il nodo oppure con -1 se collegato.</item>
        /// </list>
        /// </remarks>
        private Matrix matA12;

        /// <summary>
        ///  Matrice di incidenza A10, rappresenta la connessione tratti-nodiH della rete
        /// </summary>
        /// <remarks>
        /// <para>elementi Aij</para>
        /// <list type="table">
        /// <item>Aji = 0 se il tratto j non è connesso con nodo i </item>
        /// <item>Aji = +1 se la portata Qj del tratto j "entra" nel nodo i</item>
        /// <item>Aji = -1 se la portata Qj del tratto j "esce" dal nodo i</item>
        /// <item>pertanto in ogni singola riga (j-esimo tratto) della matrice ci sarà un solo +1; i rimanenti elementi saranno 0 se il tratto non è collegato con il nodo oppure con -1 se collegato.</item>
        /// </list>
        /// </remarks>
        private Matrix matA10;

        /// <summary>
        /// Matrice quadrata dei M coefficienti NR
        /// </summary>
        /// <remarks>
        /// <para>elementi Aik</para>
        /// <list type="table">
        /// <item>Aik = sommatoria riferita ai nj tratti collegati contemporaneamente a sia il nodo i e il nodo k: Aik = (A12j,i/R*n)x(A12j,k/Q^(n-1))</item>
        /// </list>
        /// </remarks>
        private Matrix matA;

        /// <summary>
        /// Matrice quadrata inversa A^-1
        /// </summary>
        private Matrix matInvA;

        /// <summary>
        /// Matrice ad una colonna dei termini noti B
        /// </summary>
        private Matrix matb;

        /// <summary>
        /// Matrice ad una colonna dei termini x
        /// </summary>
        private Matrix matx;

        /// <summary>
        /// Matrice ad una colonna dei termini delle nj portate Qd distribuite concentrate nei nodi
        /// </summary>
        /// <remarks>
        /// <para>Si possono verificare tre casi:</para>
        /// <list type="table">
        /// <item>tratto con portata distribuita fra 2 nodi AccIdr: aggiungi metà portata al nodo di monte e metà al nodo di valle</item>
        /// <item>tratto con portata distribuita fra 1 nodo di tipo Acc e un nodo di tipo Idr: aggiungi la portata al nodo Acc</item>
        /// <item>tratto con portata distribuita fra 2 nodi Acc: è un errore di input in quanto la portata non può essere assorbita in nessun punto.</item>
        /// </list>
        /// <para>Si tratta di una matrice analoga a quella che rappresenta le portate erogate e rappresentate nei nodiQ.</para>
        /// </remarks>
        private Matrix matQd;

        /// <summary>
        /// Numero di tratti
        /// </summary>
        private int np;

        /// <summary>
        /// Numero di nodi con portata assegnata
        /// </summary>
        private int nn;

        /// <summary>
        /// Numero di nodi con carico assegnato
        /// </summary>
        private int no;

        /// <summary>
        /// Lista dei tipi di condotte
        /// </summary>
        public static string[] _ListofTipo = new string[]
        {
            "adduzione", "distribuzione", "premente"
        };

        /// <summary>
        /// Lista degli ambiti
        /// </summary>
        public static string[] _ListofAmbito = new string[]
        {
            "condominiale", "lottizzazione", "comparto", "urbano", "intercomunale", "rurale", "portuale"
        };

        /// <summary>
        /// Stringa degli ambiti come singola stringa con: /; separate riferita a tutti gli ambiti
        /// </summary>
        public const string _Ambiti = "condominiale;lottizzazione;comparto;urbano;intercomunale;rurale;portuale";

        /// <summary>
        /// Stringa delle formule come singola stringa con ; separate
        /// </summary>
        public const string Formule = "Darcy-Weisbach-Colebrook;Gauckler-Strickler";

        /// <summary>
        /// Lista delle  formule
        /// </summary>
        public static string[] _ListofFormula = new string[]
        {
            "Darcy-Weisbach-Colebrook", "Gauckler-Strickler"
        };

        /// <summary>
        /// Lista delle  formule estesa
        /// </summary>
        public static string[] _ListofFormulaEx = new string[]
        {
            "Darcy-Weisbach-Colebrook", "Gauckler-Strickler", "Hazen-Williams", "Darcy classica","Darcy classica a tubi usati"
        };

        /// <summary>
        /// Stringa delle formule estese come singola stringa con ; separate
        /// </summary>
        public const string FormuleEx = "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams";

        /// <summary>
        /// Lista dei messaggi di warning
        /// </summary>
        public List<string> warnings;

        /// <summary>
        /// Lista dei messaggi di log
        /// </summary>
        public List<string> log;
        public List<string> msg;

        /// <summary>
        /// <list type="table">
        /// <item>0 Darcy-Weisbach-Colebrook</item>
        /// <item>1 Gauckler-Strickler</item>
        /// <item>2 generica con esponente coeff_a sulla portata e coeff_b sul diametro</item>
        /// </list>
        /// </summary>
        public int Formula = 0;

        /// <summary>
        /// <para>Condizione di arresto del ciclo di Newton-Raphson</para>
        /// <para>Quando lo scarto fra due iterazioni successive della portata nei tratti è inferiore a precisione ci si arresta.</para>
        /// </summary>
        public double precisione = 0.001;

        /// <summary>
        /// semaforo di stato che indica se Calculate() è stata eseguita con successo
        /// </summary>
        private bool IsCalc = false;

        /// <summary>
        /// Numero di pompe 
        /// </summary>
        private int nPompe = 0;

        /// <summary>
        /// Numero di valvole 
        /// </summary>
        private int nValvole = 0;

        /// <summary>
        /// semaforo di stato : indica se sono presenti idranti
        /// </summary>
        private bool IsIdranti = false;

        /// <summary>
        /// semaforo di stato : indica se bisogna calcolare anche portate erogate agli idranti
        /// </summary>
        public bool CalcIdranti = false;

        /// <summary>
        /// possibile limitazione del log dei messaggi
        /// </summary>
        public bool bLogActive = true;

        /// <summary>
        /// filtro a gruppi del log
        /// </summary>
        /// <remarks>
        /// <para>[0] prima sezione del codice</para>
        /// </remarks>
        public bool[] logFlags = new bool[] { true };

        public AcqNet()
        {
            init(false);
        }
        public AcqNet(bool bLog)
        {
            init(bLog);
        }
        public void init(bool bLog)
        {
            NodiH = new List<TNodo>();
            NodiQ = new List<TNodo>();
            Tratti = new List<TTratto>();
            warnings = new List<string>();
            log = new List<string>();
            msg = new List<string>();
            bLogActive = bLog;
        }

        /// <summary>
        /// Procedura di gestione errori
        /// </summary>
        /// <param name="code"></param>
        private void setError(string code)
        {
            throw new NotImplementedException(code);
        }

        private enum Err { QdImpossibile };
        /// <summary>
        /// Procedura di gestione errori
        /// </summary>
        /// <param name="errCode"></param>
        private void setError(Err errCode)
        {
            setError(errCode.ToString());
        }

        /// <summary>
        /// Procedura di gestione warning
        /// </summary>
        /// <param name="msg"></param>
        private void addWarning(string msg)
        {
            warnings.Add(msg);
        }

        /// <summary>
        /// Procedura di gestione messaggi
        /// </summary>
        /// <param name="msg"></param>
        private void addLog(string msg)
        {
            if (bLogActive) log.Add(msg);
        }
        private void addLog(string msg, int flag)
        {
            // logFlags is indexed from 1. flag must be between 1 and logFlags.Length.
            if (bLogActive && logFlags[flag - 1]) log.Add(msg);
        }
        public void saveLog(string filename)
        {
            if (bLogActive) File.WriteAllLines(filename, log.ToArray());
        }
        public void asJson(string filename)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            sb.AppendFormat("\"Formula\":\"{0}\",\n", Formula);
            sb.AppendFormat("\"Units\":\"l/s\",\n");
            // JunctionH entries carry no separating comma, while the other arrays leave a trailing
            // comma after the last item.
            sb.Append("\"JunctionH\":[\n");    
            foreach (TNodo n in NodiH)
            {
                sb.AppendLine(n.asJson());
            }
            sb.AppendLine("]");
            sb.Append("\"JunctionQ\":[\n");
            foreach (TNodo n in NodiQ)
            {
                sb.AppendLine(n.asJson()+",");
            }
            sb.AppendLine("]");
            sb.Append("\"Conduit\":[\n");
            foreach (TTratto n in Tratti)
            {
                sb.AppendLine(n.asJson()+",");
            }
            sb.AppendLine("]");
            sb.AppendLine("}");
            try
            {
                System.IO.File.WriteAllText(filename, sb.ToString());
            }
            catch (Exception ex)
            {
            }
        }
        #region FIND
        public TNodo findNodoByLinkName(string linkName)
        {
            foreach (TNodo n in NodiH)
            {
                if (n.linkName == linkName) return n;
            }
            foreach (TNodo n in NodiQ)
            {
                if (n.linkName == linkName) return n;
            }
            return null;
        }
        public TNodo findNodo(int num)
        {
            foreach (TNodo n in NodiH)
            {
                if (n.num == num) return n;
            }
            foreach (TNodo n in NodiQ)
            {
                if (n.num == num) return n;
            }
            return null;
        }
        public TTratto findTratto(int num)
        {
            foreach (TTratto t in Tratti)
            {
                if (t.num == num) return t;
            }
            return null;
        }
        public TTratto findTrattoByLinkName(string linkName)
        {
            foreach (TTratto t in Tratti)
            {
                if (t.linkName == linkName) return t;
            }
            return null;
        }
        public int findNodo(double x, double y, double z, double eps)
        {
            foreach (TNodo n in NodiH)
            {
                // The z tolerance is ten times tighter than the x,y tolerance. The first node
                // within it is reused, and 0 means none was found.
                if (Math.Abs(n.x - x) <= eps && Math.Abs(n.y - y) <= eps && Math.Abs(n.z - z) <= eps / 10) return n.num;
            }
            foreach (TNodo n in NodiQ)
            {
                if (Math.Abs(n.x - x) <= eps && Math.Abs(n.y - y) <= eps && Math.Abs(n.z - z) <= eps / 10) return n.num;
            }
            return 0;
        }

        #endregion

        #region GET
        public double getNodoH(int num)
        {
            TNodo n = findNodo(num);
            if (n != null) return n.H;
            return 0;
        }
        /// <summary>
        /// Restituisce la portata del nodo con il suo segno
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public double getNodoQ(int num)
        {
            TNodo n = findNodo(num);
            if (n != null)
            {
                // A hydrant reports its fixed Q plus the computed Qidr. Any other accessorio value
                // returns 0.
                if (n.accessorio == 0) return n.Q;
                else if (n.accessorio == 1) return n.Q + n.Qidr;
                return 0;
            }
            return 0;
        }
        public double getTrattoQ(int num)
        {
            // fatti dare la portata del tratto con il suo segno.
            TTratto T = findTratto(num);
            // Flows are stored in m3/s and returned here in l/s.
            if (T != null) return T.Q * 1000;
            return 0;
        }
        public double getTrattoDH(int num)
        {
            TTratto T = findTratto(num);
            if (T != null) return T.dY;
            return 0;
        }
        public double getTrattoV(int num)
        {
            TTratto T = findTratto(num);
            if (T != null)
            {
                // The velocity uses the inner diameter D−2·spess, in m/s.
                double area = (Math.PI * Math.Pow(T.D - T.spess - T.spess, 2) / 4.0);
                return Math.Abs(T.Q / area);
            }
            return 0;
        }
        public double getTrattoHIni(int num)
        {
            TTratto T = findTratto(num);
            if (T != null) return getNodoH(T.num1);
            return 0;
        }
        public double getTrattoHEnd(int num)
        {
            TTratto T = findTratto(num);
            if (T != null) return getNodoH(T.num2);
            return 0;
        }
        public double getSumQNodi()
        {
            // faccio la sommatoria delle portate dei NodiQ
            double sum = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                sum += NodiQ[i - 1].Q;
            }
            return sum;
        }
        public int getNumQNodi()
        {
            // conto i NodiQ con portata positiva
            int num = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].Q > 0) num++;
            }
            return num;
        }
        public double getSumQTratti()
        {
            // faccio la sommatoria delle portate distribuite e di allacciamento dei tratti
            double sum = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                sum += Tratti[i - 1].Qd;
                sum += Tratti[i - 1].Qa;
            }
            return sum;
        }
        public int getNumQTratti()
        {
            // conto i tratti con portata distribuita o di allacciamento
            int num = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if ((Tratti[i - 1].Qd > 0) || (Tratti[i - 1].Qa > 0)) num++;
            }
            return num;
        }
        public int getNumIdranti()
        {
            int numIdr = 0;
            for (int j = 1; j <= NodiQ.Count; j++)
            {
                if (NodiQ[j - 1].accessorio == 1) numIdr++;
            }
            return numIdr;
        }
#endregion
        public static double getDefaultScabrezza(string Formula)
        {
            // Darcy roughness is given in mm, while the Strickler value is a coefficient.
            if (Formula.Equals(_ListofFormulaEx[0])) return 2; // in mm
            else if (Formula.Equals(_ListofFormulaEx[1])) return 70; // (Strickler)
            else if (Formula.Equals(_ListofFormulaEx[2])) return 1e-3;
            else if (Formula.Equals(_ListofFormulaEx[3])) return 1e-3;
            else return 70; // (Strickler) predefinito
        }
        public static sezIdr.TipoFormulaPR getTipoFormula(string formula)
        {
            if (formula.Equals(_ListofFormulaEx[0])) return sezIdr.TipoFormulaPR.CW;
            else if (formula.Equals(_ListofFormulaEx[1])) return sezIdr.TipoFormulaPR.GS;
            else if (formula.Equals(_ListofFormulaEx[2])) return sezIdr.TipoFormulaPR.HW;
            else if (formula.Equals(_ListofFormulaEx[3])) return sezIdr.TipoFormulaPR.MON;
            else return sezIdr.TipoFormulaPR.GS; // predefinito
        }
        /// <summary>
        /// Aggiunge il nodo idrante richiamando addNodoQ e ponendo accessorio = 1 e coeffIdr = K
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="eps"></param>
        /// <returns></returns>
        public int addNodoIdrante(double x, double y, double z, double Q, double eps, double K,string linkName)
        {
            // If the point matches an existing node, that node, possibly a NodiH, becomes a
            // hydrant.
            int num = addNodoQ(x, y, z, Q, eps,linkName);
            if (num > 0)
            {
                TNodo n=GetNodo(num);
                n.accessorio = 1;
                n.coeffIdr = K;
            }
            // IsIdranti becomes true even when addNodoQ returned 0.
            IsIdranti = true;
            return num;
        }
        #region ADD Elementi
        public int addNodoQ(point3D pt, double Q, double eps,string linkName)
        {
            return addNodoQ(pt.x, pt.y, pt.z, Q, eps, linkName);
        }
        /// <summary>
        /// Aggiunge il nodo con la relativa portata erogatao uscente
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="Q"></param>
        /// <param name="eps"></param>
        /// <returns></returns>
        public int addNodoQ(double x, double y, double z, double Q, double eps,string linkName)
        {
            int num = 0;
            int n = findNodo(x, y, z, eps);
            // An existing node at the same point is reused. Its tipo, Q and linkName are kept, and
            // the new Q and linkName are dropped.
            if (n != 0) num = n;
            else
            {
                // num = count+1 stays unique only while nodes are never removed.
                num = NodiH.Count + NodiQ.Count + 1;
                TNodo nodo = new TNodo(num, 2, x, y, z, 0, Q);
                nodo.linkName=linkName;
                NodiQ.Add(nodo);
            }
            return num;
        }
        /// <summary>
        /// Aggiunge il nodo a carico noto tipo serbatoio, pozzo, ecc...
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="H"></param>
        /// <param name="eps"></param>
        /// <returns></returns>
        public int addNodoH(double x, double y, double z, double H, double eps,string linkName)
        {
            int num = 0;
            int n = findNodo(x, y, z, eps);
            if (n != 0) num = n;
            else
            {
                num = NodiH.Count + NodiQ.Count + 1;
                TNodo nodo = new TNodo(num, 1, x, y, z, H, 0);
                nodo.linkName = linkName;
                NodiH.Add(nodo);
            }
            return num;
        }
        /// <summary>
        /// Aggiunge il tratto con linkName predefinito "*"
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <param name="L"></param>
        /// <param name="D"></param>
        /// <param name="spess"></param>
        /// <param name="eps"></param>
        /// <param name="Qd"></param>
        /// <returns></returns>
        public int addTratto(int num1, int num2, double L, double D, double spess, double eps, double Qd)
        {
            return addTratto(num1, num2, L, D, spess, eps, Qd, "*");
        }
        /// <summary>
        /// Aggiunge il tratto con il relativo linkName
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <param name="L"></param>
        /// <param name="D"></param>
        /// <param name="spess"></param>
        /// <param name="eps"></param>
        /// <param name="Qd"></param>
        /// <returns></returns>
        public int addTratto(int num1, int num2, double L, double D, double spess, double eps, double Qd, string linkName)
        {
            int num = Tratti.Count + 1;
            TTratto T = new TTratto(num, num1, num2, L, D, spess, eps, Qd);
            T.linkName = linkName;
            Tratti.Add(T);
            return num;
        }
        /// <summary>
        /// Aggiunge la portata all'allacciamento di un tratto
        /// </summary>
        /// <param name="linkName"></param>
        /// <param name="Q"></param>
        public double addAllacciamentoTratto(string linkName, double Q)
        {
            TTratto T = findTrattoByLinkName(linkName);
            if (T != null)
            {
                T.Qa += Q;
                return T.Qa;
            }
            else
                return 0;
        }
        #endregion
        #region POMPE_VALVOLE
        public void setPompa(int num, double prog, point2D[] curva)
        {
            TTratto T = findTratto(num);
            if (T != null)
            {
                T.tipoDispositivo = 2;
                T.xDisp = prog;
                T.curvaPompa = curva;
            }
        }
        public double[] getPompaResult(int num)
        {
            double[] res = new double[2];
            TTratto T = findTratto(num);
            if (T != null && T.tipoDispositivo == 2)
            {
                res[0] = T.Q * 1000;
                res[1] = T.DYdisp;
            }
            return res;
        }
        public double getValvolaResult(int num)
        {
            TTratto T = findTratto(num);
            if (T != null && T.tipoDispositivo == 1)
                return T.dY;
            return 0;
        }
        public void setValvola(int num, double prog, double D, double K, double DY)
        {
            TTratto T = findTratto(num);
            if (T != null)
            {
                T.tipoDispositivo = 1;
                T.xDisp = prog;
                T.valvD = D / 1000;
                T.valvK = K;
                T.valvDY = DY;
                T.DYdisp = DY;
            }
        }
        public static string checkScabrezza(string formula, double K)
        {
            string range = null;
            // Checks against [10;200] for Strickler and [0;5] for Darcy. Other formulas always
            // return an empty string.
            if (formula.Equals(_ListofFormulaEx[1])) range = "[10;200]";
            else if (formula.Equals(_ListofFormulaEx[0])) range = "[0;5]";
            if (range != null)
                if (!range.Equals(""))
                    if (!galdeTro.inRange(range, K)) return "Range non valido: " + K.ToString() + " non è incluso in: " + range;

            return "";
        }
        #endregion

        /// <summary>
        /// Conta le valvole e le pompe presenti nei tratti
        /// </summary>
        private void check()
        {
            nPompe = 0;
            nValvole = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].tipoDispositivo == 1)
                    nValvole++;
                else if (Tratti[i - 1].tipoDispositivo == 2)
                    nPompe++;
            }
        }
        /// <summary>
        /// Controlla la matrice di incidenza e le confluenze dei nodi
        /// </summary>
        /// <remarks>
        /// Creo un vettore con gli elementi 0=0;1=0;2=0;3=0;4=0;5=0 VetIn.
        /// A ciascuna iterazione aumento
        /// di 1 il valore dell'elemento del vettore corrispondente al numero di tratti afferenti al nodo j .
        /// </remarks>
        /// <returns></returns>
        public int[] checkIncidenza()
        {
            int[] VetIn = new int[6];
            List<int> righeErrate = new List<int>();
            // Each A12 row is a pipe. A valid row has exactly one −1 and one +1. A pipe reaching a
            // NodiH has only one entry in A12, so it is logged here as an error row.
            for (int i = 1; i <= matA12.getR(); i++)
            {
                int numUscenti = 0;
                int numEntranti = 0;
                bool isNodoUscenteTreminale = false;
                bool isNodoEntranteTreminale = false;
                for (int j = 1; j <= matA12.getC(); j++)
                {
                    if (matA12.get(i, j) == -1) // uscente
                    {
                        // The counter names are swapped relative to the comments: −1 increments
                        // numEntranti. Only the totals are used.
                        isNodoUscenteTreminale = isNodoTerminale(j); ;
                        numEntranti++;
                    }
                    else if (matA12.get(i, j) == 1)
                    {
                        isNodoEntranteTreminale = isNodoTerminale(j); 
                        numUscenti++;
                    }
                }
                if ((numUscenti != 1) || (numEntranti != 1))
                {
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza non c'è un solo nodo entrante e uscente");
                    righeErrate.Add(i);
                }
                else if(isNodoEntranteTreminale && isNodoUscenteTreminale)
                {
                    msg.Add("Tratto: " + Tratti[i - 1].linkName + " isolato");
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza il tratto e collegato a due nodi terminali->isolato");
                }
            }
            // faccio il controllo di congruenza delle confluenze
            for (int j = 1; j <= matA12.getC(); j++)
            {
                int numEntranti = 0;
                int numUscenti = 0;
                for (int i = 1; i <= matA12.getR(); i++)
                {
                    if (matA12.get(i, j) == -1)
                        numUscenti++;
                    else if (matA12.get(i, j) == 1)
                        numEntranti++;
                }
                if ((numEntranti + numUscenti) == 0)
                {
                    VetIn[0]++;
                    addLog("Matrice di incidenza non corretta nel nodo: " + j.ToString() + " ->nodo isolato");
                }
                else if ((numEntranti + numUscenti) == 1)
                    VetIn[1]++;
                else if ((numEntranti + numUscenti) == 2)
                    VetIn[2]++;
                else if ((numEntranti + numUscenti) == 3)
                    VetIn[3]++;
                else if ((numEntranti + numUscenti) == 4)
                    VetIn[4]++;
                else if ((numEntranti + numUscenti) >= 5)
                    VetIn[5]++;
                // A dead-end NodiQ with zero demand makes its row of the matrix A singular for
                // flow. It is rejected with its num and linkName.
                if ((numEntranti + numUscenti) == 1 && NodiQ[j - 1].Q == 0)
                {
                    string strErr = "Nodo terminale: n" + NodiQ[j - 1].num.ToString()+"("+NodiQ[j - 1].linkName+") senza portata!";
                    throw (new Exception(strErr));
                }
            }
            addLog("#### ANALISI CONFLUENZE");
            addLog("Nodi isolati: " + VetIn[0].ToString());
            addLog("Nodi terminali: " + VetIn[1].ToString());
            addLog("Nodi con due condotte: " + VetIn[2].ToString());
            addLog("Nodi con tre condotte: " + VetIn[3].ToString());
            addLog("Nodi con quattro condotte: " + VetIn[4].ToString());
            addLog("Nodi con cinque o più condotte: " + VetIn[5].ToString());
            // Isolated nodes are only counted and logged above. Here they stop the solve.
            if (VetIn[0] > 0)
                throw (new Exception(VetIn[0].ToString() + " nodi isolati"));
            return VetIn;
        }
        /// <summary>
        /// Check nodi duplicati
        /// </summary>
        /// <returns></returns>
        public List<string> checkNodiDuplicati()
        {
            List<string> nodi = new List<string>();
            foreach (TNodo n in NodiQ)
            {
                foreach (TNodo ne in NodiQ)
                {
                    if (ne.num != n.num && ne.linkName.Equals(n.linkName))
                    {
                        string stNodo = "Il nodo: " + n.linkName + " è duplicato";
                        if (!nodi.Contains(stNodo))
                            nodi.Add(stNodo);
                    }
                }
            }
            return nodi;
        }
        /// <summary>
        /// AssegnaPortateDistribuiteAiNodi
        /// </summary>
        /// <remarks>
        /// Si possono verificare tre casi:
        /// - tratto con portata distribuita fra 2 nodi a portata nota: aggiungi metà portata al nodo di monte e metà al nodo di valle
        /// - tratto con portata distribuita fra 1 nodo a carico noto e un nodo a portata nota: aggiungi la portata al nodo a portata nota
        /// - tratto con portata distribuita fra 2 nodi a carico noto: è un errore di input in quanto la portata non può essere assorbita in nessun punto.
        /// </remarks>
        private void AssegnaPortateDistribuiteAiNodi()
        {
            // prima fase azzero tutte le portate distribuite di ogni nodo Nodi Qd
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                NodiQ[i - 1].Qd = 0;
            }
            for (int i = 1; i <= Tratti.Count; i++)
            {
                TTratto T = Tratti[i - 1];
                if ((T.Qd > 0) || (T.Qa > 0))
                {
                    TNodo N1 = GetNodo(T.num1);
                    TNodo N2 = GetNodo(T.num2);
                    // caso di Qd fra due nodi a carico noto
                    if (N1.tipo == 1 && N2.tipo == 1)
                        setError(Err.QdImpossibile.ToString());
                    // caso di Qd fra un nodo a portata nota e un nodo a carico noto:
                    else if (N1.tipo == 2 && N2.tipo == 1)
                    {
                        // The whole Qd+Qa goes to the single NodiQ end, because a fixed-head node
                        // cannot take demand.
                        N1.Qd += T.Qd; // portata gravante nel tratto assegnata al nodo di monte
                        N1.Qd += T.Qa; // portata gravante nel tratto assegnata al nodo di monte
                    }
                    else if (N1.tipo == 1 && N2.tipo == 2)
                    {
                        N2.Qd += T.Qd; // portata gravante nel tratto assegnata al nodo di valle
                        N2.Qd += T.Qa; // portata gravante nel tratto assegnata al nodo di valle
                    }
                    else if (N1.tipo == 2 && N2.tipo == 2)
                    {
                        // Between two NodiQ ends the demand is split equally. Example: Qd=4 and
                        // Qa=2 l/s put 3 l/s on each node.
                        N1.Qd += T.Qd / 2; // metà portata gravante nel tratto la assegno al nodo di monte
                        N1.Qd += T.Qa / 2; // metà portata gravante nel tratto la assegno al nodo di monte
                        N2.Qd += T.Qd / 2; // metà portata gravante nel tratto la assegno al nodo di valle
                        N2.Qd += T.Qa / 2; // metà portata gravante nel tratto la assegno al nodo di valle
                    }
                }
            }
        }
        /// <summary>
        /// AzzeraNodiHprec
        /// </summary>
        public void AzzeraNodiHprec()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                NodiQ[i - 1].Hprec = 0;
            }
        }
        /// <summary>
        /// Assegna i Nodi H precedenti
        /// </summary>
        public void AssegnaNodiHprec()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                NodiQ[i - 1].Hprec = NodiQ[i - 1].H;
            }
        }
        /// <summary>
        /// Assegna le portate iniziali dei tratti
        /// </summary>
        public void AssegnaTrattiQini()
        {
            for (int i = 1; i <= Tratti.Count; i++)
            {
                Tratti[i - 1].Qini = Tratti[i - 1].Q;
            }
        }
        /// <summary>
        /// AzzeraQIdranti()
        /// </summary>
        public void AzzeraQIdranti()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].accessorio == 1)
                    NodiQ[i - 1].Q = 0;
            }
        }
        /// <summary>
        /// AssegnaPortateIdranti()
        /// </summary>
        /// <remarks>
        /// <para>Q[l/s]=0,21x[P(m)-0]^(1/2)</para>
        /// <para>In "Impianti idrici, fognature e opere di pulizia delle città" UTET 1978</para>
        /// <para>viene scritta la formula: Q=15*Kp*sqrt(P[atm])</para>
        /// <para>Dove Kp è un coefficiente dei punti di presa: per bocchello cil.Kp=1</para>
        /// <para>Dove Kp è un coefficiente dei punti di presa: per per rubinetto cil.Kp=0,95</para>
        /// </remarks>
        public void AssegnaPortateIdranti()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].accessorio == 1)
                {
                    // Pressure head is H−z. Non-positive pressure gives no hydrant flow.
                    double carico = NodiQ[i - 1].H - NodiQ[i - 1].z;
                    if (carico > 0)
                    {
                        // Q = K·√P. Example: K=0.21 and P=25 m give 1.05 l/s.
                        NodiQ[i - 1].Qidr = NodiQ[i - 1].coeffIdr * Math.Sqrt(carico);
                        addLog("Idrante:" + NodiQ[i - 1].num.ToString() + " P=" + carico.ToString("0.##") + " Q=" + NodiQ[i - 1].Qidr.ToString("0.##"));
                    }
                    else
                    {
                        addLog("Pressione negativa all'idrante:" + NodiQ[i - 1].num.ToString() + " P=" + carico.ToString("0.##"));
                        NodiQ[i - 1].Qidr = 0;
                    }
                }
            }
        }
        /// <summary>
        /// function MakeIncidenza - Create the incidence matrix
        /// </summary>
        /// <returns></returns>
        public bool MakeIncidenza()
        {
            // The sizes are fixed only when the matrices are first created. Later calls reuse
            // them, so CalcolaStart replaces them first whenever the counts change.
            if(matA10==null)
            {
                np = Tratti.Count;
                nn = NodiQ.Count;
                no = NodiH.Count;
                matA12 = new Matrix(np, nn);
                matA10 = new Matrix(np, no);
            }
            matA10.clear();
            matA12.clear();
            // Preparo la matrice Aij.
            for (int j = 1; j <= nn; j++)
            {
                TNodo nd = NodiQ[j - 1];
                for (int i = 1; i <= np; i++)
                {
                    TTratto tt = Tratti[i - 1];
                    // A pipe leaving num1 gets −1 and one entering num2 gets +1. When num1==num2,
                    // only −1 is set.
                    if (tt.num1 == nd.num)
                        matA12.set(i, j, -1);
                    else if (tt.num2 == nd.num)
                        matA12.set(i, j, 1);
                }
            }
            addLog("########## MATRICE A12 [" + np.ToString() + "x" + nn.ToString() + "]");
            for (int i = 1; i <= np; i++)
            {
                string st = "";
                for (int j = 1; j <= nn; j++)
                {
                    st = st + matA12.get(i, j).ToString("0") + " ";
                }
                addLog(i.ToString("000") + ": " + st);
            }
            addLog("##########");
            for (int j = 1; j <= no; j++)
            {
                TNodo n = NodiH[j - 1];
                for (int i = 1; i <= np; i++)
                {
                    TTratto tt = Tratti[i - 1];
                    if (tt.num1 == n.num)
                        matA10.set(i, j, -1);
                    else if (tt.num2 == n.num)
                        matA10.set(i, j, 1);
                }
            }
            addLog("########## MATRICE A10 [" + np.ToString() + "x" + no.ToString() + "]");
            for (int i = 1; i <= np; i++)
            {
                string st = "";
                for (int j = 1; j <= no; j++)
                {
                    st = st + matA10.get(i, j).ToString("0") + " ";
                }
                addLog(i.ToString("000") + ": " + st);
            }
            addLog("##########");
            return true;
        }
        /// <summary>
        /// function AssignN - Assign the appropriate value to N
        /// </summary>
        /// <remarks>
        /// Spiegazione :<see cref="Formula"/>
        /// </remarks>
        public void AssegnaN()
        {
            for (int i = 1; i <= Tratti.Count; i++)
            {
                // Both Darcy and Strickler use N=2. The generic formula takes N from coeff_a,
                // which must be non-zero because GetInvN divides by it.
                if (Formula == 0)
                    Tratti[i - 1].N = 2;
                else if (Formula == 1)
                    Tratti[i - 1].N = 2;
                else if (Formula == 2)
                    Tratti[i - 1].N = Tratti[i - 1].coeff_a;
            }
        }
        /// <summary>
        /// Confronta lo scarto fra due iterazioni successive dei valori del carico H nei nodi
        /// </summary>
        /// <param name="epsMax"></param>
        /// <returns></returns>
        public bool ConfrontaH(double epsMax)
        {
            bool ret = true;
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                // The change is relative, in percent of the previous head. A node with Hprec=0, as
                // after AzzeraNodiHprec, gives Infinity or NaN. Infinity fails the test, and NaN
                // passes it.
                Double v = Math.Abs(NodiQ[i - 1].H - NodiQ[i - 1].Hprec);
                Double perc = v / Math.Abs(NodiQ[i - 1].Hprec) * 100;
                if (perc > epsMax)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// function Calculate-Newton Raphson
        /// </summary>
        /// <remarks>
        /// <para>
        /// Calcola nodi e portate
        /// </para>
        /// <para>
        /// Esegue controllo dati di input
        /// </para>
        /// <para>
        /// Prepara le matrici di incidenza, assegna esponenti alle formule di resistenza
        ///</para>
        /// <para>
        /// attua il metodo delle sostituzioni successive con le formule di Newton Raphson
        ///</para>
        ///<para>
        /// Calcola le perdite di carico nei tratti
        ///</para>
        /// </remarks>
        public void Calculate()
        {
            // Order matters: AssegnaN must set N before CalcolaStart, whose GetInvA11 and GetInvN
            // divide by it. Distributed flows are folded into the nodes before the solve reads Qd.
            // Head losses use R and N from the last iteration.
            addLog("->Calculate()");
            IsCalc = false;
            check();
            // Hprec is zeroed only for hydrant runs. No loop in this method reads it afterwards.
            if (IsIdranti && CalcIdranti)
                    AzzeraNodiHprec();
            addLog("############################## DATI DI INPUT");
            addLog("Numero di nodiH: " + NodiH.Count.ToString());
            for (int i = 1; i <= NodiH.Count; i++)
            {
                string punto = NodiH[i - 1].x.ToString("0.##") + "," + NodiH[i - 1].y.ToString("0.##") + "," + NodiH[i - 1].z.ToString("0.##");
                addLog("NodoH('"+ NodiH[i - 1].linkName + "'): n" + NodiH[i - 1].num.ToString() + " " + NodiH[i - 1].H.ToString() + " ->(" + punto + ")");
            }
            double SumQin = 0;
            addLog("Numero di nodiQ: " + NodiQ.Count.ToString());
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                string sAcc="";
                string punto = NodiQ[i - 1].x.ToString("0.##") + "," + NodiQ[i - 1].y.ToString("0.##") + "," + NodiQ[i - 1].z.ToString("0.##");
                if (NodiQ[i - 1].accessorio == 1)
                    sAcc = " [idrante]";
                SumQin += NodiQ[i - 1].Q;
                addLog("NodoQ('" + NodiQ[i - 1].linkName + "'): n" + NodiQ[i - 1].num.ToString() + " " + NodiQ[i - 1].Q.ToString() + " ->(" + punto + ")" + sAcc);
            }
            addLog("Portata erogata ai nodi: " + (ExtConvert.ToString(SumQin, 4)));
            addLog("Numero di tratti: " + Tratti.Count.ToString());
            for (int i = 1; i <= Tratti.Count; i++)
                addLog("Tratto('" + Tratti[i - 1].linkName + "'): t" + Tratti[i - 1].num.ToString() + " n" + Tratti[i - 1].num1.ToString() + " n" + Tratti[i - 1].num2.ToString() + " eps=" + Tratti[i - 1].eps.ToString("0.######") + " a=" + Tratti[i - 1].coeff_a.ToString("0.##") + " b=" + Tratti[i - 1].coeff_b.ToString("0.##") + " L=" + Tratti[i - 1].L.ToString("0.##"));

            addLog("Numero di idranti: " + getNumIdranti().ToString());
            addLog("Numero di valvole: " + nValvole.ToString());
            addLog("Numero di pompe: " + nPompe.ToString());
            // Formula is used directly as an index into _ListofFormulaEx. Formula=2 therefore logs
            // "Hazen-Williams" even though the solver treats 2 as the generic formula.
            addLog("Formula: " + _ListofFormulaEx[Formula]);
            double sommaQnodi = getSumQNodi();
            int numQnodi = getNumQNodi();
            double sommaQtratti = getSumQTratti();
            int numQtratti = getNumQTratti();
            addLog("Portata concentrate in " + numQnodi.ToString() + " nodi: " + sommaQnodi.ToString("0.##"));
            addLog("Portata distribuite in " + numQtratti.ToString() + " tratti e riportate nei nodi: " + sommaQtratti.ToString("0.##"));
            addLog("Portata erogata totale: " + (sommaQnodi+sommaQtratti).ToString("0.##"));
            addLog("###########################################");
            AssegnaN();
            AssegnaPortateDistribuiteAiNodi();
            CalcolaStart();
            CalcolaPerditeCarico();
            // Post Processing text
            addLog("#RISULTATI PORTATE NEI TRATTI");
            for (int i = 1; i <= Tratti.Count; i++)
            {
                addLog("Tratto "+i.ToString()+": Q[l/s]="+Tratti[i-1].Q.ToString("0.####"));
            }
            // IsCalc is set only when every step above finished without throwing. getGrafo relies
            // on it to export Q and dY.
            IsCalc = true;
            addLog("<-Calculate()");
        }
        /// <summary>
        /// function CalcolaStart
        /// </summary>
        public void CalcolaStart()
        {
            // This method rebuilds all matrices on every call, so adding nodes or pipes between
            // calls is reflected. Flows always restart from Qini.
            addLog("->CalcolaStart()");
            int i, j;
            // Condizione di arresto per il ciclo
            int Max_Iterations = 200;
            double differenza, PortataAttuale, PortataPrecedente;
            // Starting at 1e-100 keeps the first comparison from reading as converged. The i > 2
            // guard below adds a further check.
            differenza = PortataPrecedente = 1e-100;
            TNodo nd = null;
            TTratto tt = null;

            np = Tratti.Count;
            nn = NodiQ.Count;
            no = NodiH.Count;
            addLog("Numero massimo di iterazioni: " + Max_Iterations.ToString());
            addLog("Precisione: " + precisione.ToString());
            addLog("Crea matrici");
            // Variable definition
            Matrix portataPrec = new Matrix(np, 1,0.1);
            matA12 = new Matrix(np, nn); // incidence
            matA10 = new Matrix(np, no); // incidenceNodiH
            matb = new Matrix(nn, 1);
            matx = new Matrix(np, 1);
            matA = new Matrix(nn, nn);
            matInvA = new Matrix(nn, nn);
            matQd = new Matrix(nn, 1);
            // calcola le matrici di incidenza
            if (!MakeIncidenza())
                throw (new NotImplementedException());
            // controlla le confluenze.
            checkIncidenza();
            addLog("Inizializza le portate iniziali Q=A");
            for (i = 1; i <= np; i++)
            {
                Tratti[i - 1].setQini();
                addLog("Tratto " + i.ToString() + "=" + Tratti[i - 1].Q.ToString("0.######"));
            }

            for (i = 1; i <= Max_Iterations; i++)
            {
                addLog("--------------- Iterazione: " + i.ToString());
                NR_Nodi();
                PortataPrecedente = differenza;
                differenza = 0;
                for (j = 1; j <= np; j++)
                {
                    PortataAttuale = Tratti[j - 1].Q;
                    double v = portataPrec.get(j, 1);
                    if (Math.Abs(PortataAttuale - v) > differenza)
                        differenza = Math.Abs(PortataAttuale - v);
                }
                addLog("Scarto: " + differenza.ToString("0.########"));
                addLog("Scarto%: " + Math.Abs(differenza - PortataPrecedente).ToString("0.########"));
                // The stop test compares the change between successive maximum deviations, not the
                // deviation itself. After 200 iterations without meeting it, the loop ends
                // silently with the last flows.
                if (Math.Abs(differenza - PortataPrecedente) < precisione && i > 2)
                {
                    addLog("=====> Scarto OK uscita all'iterazione: " + i.ToString());
                    break;
                }
                addLog("Aggiorna portate");
                for (j = 1; j <= np; j++)
                    portataPrec.set(j, 1, Tratti[j - 1].Q);
            }
            // The flow exchanged with each fixed-head node is written back in l/s. It is positive
            // when the net pipe flow enters the node, following the A10 signs.
            addLog("Calcola le portate nei nodi a Q.P. nota");
            // riscrivi le portate nei NodiH
            for (i = 1; i <= no; i++)
            {
                nd = NodiH[i - 1];
                nd.Q = 0;
                for (j = 1; j <= np; j++)
                {
                    tt = Tratti[j - 1];
                    if (matA10.get(j, i) == 1)
                        nd.Q += tt.Q * 1000;
                    else if (matA10.get(j, i) == -1)
                        nd.Q -= tt.Q * 1000;
                }
            }
            addLog("Controllo congruenza dispositivi");
            ControlloCongruenzaDispositivi();
            addLog("<-CalcolaStart()");
        }
        public void ControlloCongruenzaDispositivi()
        {
        }
        public bool isNodoTerminale(int k)
        {
            int numUscenti = 0;
            int numEntranti = 0;
            for (int i = 1; i <= matA12.getR(); i++)
            {
                if (matA12.get(i, k) == -1) // uscente
                {
                    numEntranti++;
                }
                else if (matA12.get(i, k) == 1)
                    numUscenti++;
            }
            // Terminal means the node is touched by exactly one pipe through A12. Pipes to NodiH
            // are not counted.
            return ((numUscenti + numEntranti) == 1);
        }
        /// <summary>
        /// Calcola la prevalenza della pompa per la portata data
        /// </summary>
        /// <param name="Q">portata [m3/s]</param>
        /// <param name="curvaPompa">punti della curva pompa (portata in l/s)</param>
        /// <returns></returns>
        public double GetDYPompa(double Q, point2D[] curvaPompa)
        {
			// The pump head is returned as a negative number, with Q in m3/s and the curve x
			// values in l/s. Beyond the usable range the result is 0 or an error.
			int i;
            double val = 0;
            double yQ;
			double n = 0;
			double abQ = 0;
            double y0 = 0; // prevalenza a portata nulla 
			double Qmax = 0.0;
			val = 0;
            if (curvaPompa == null)
                setError("Errore interno: curva pompa");
            if (curvaPompa.Length == 1)
            {
                // A single duty point (Q1, H1) becomes the parabola H = H0 − c·Q² with H0 =
                // 4/3·H1. Example: a point (10 l/s, 30 m) gives H0=40 and c=10/0.01²=1e5, so
                // Qmax=0.02 m3/s.
                y0 = curvaPompa[0].y * 1.3333333333333335;
                double cost = (y0 - curvaPompa[0].y) / Math.Pow(curvaPompa[0].x / 1000, 2);
                Qmax = Math.Sqrt(y0 / cost);
                abQ = Math.Abs(Q);
                if (abQ > Qmax)
                    val=0;
                else
                    val = -(y0 - cost * Math.Pow(abQ, 2));
            }
            else if(curvaPompa.Length==3)
            {
                abQ = Math.Abs(Q);
                try
                {
                    double[] coeff= ExtMath.Regression.Power3(curvaPompa[0], curvaPompa[1], curvaPompa[2]);
                    // coeff[3] is compared with |Q| in m3/s as the upper limit of the fitted
                    // curve. Any failure in the fit returns 0 head.
                    if (coeff != null && (abQ > coeff[3]))
                        val = 0;
                    else
                        val = -(coeff[0] + coeff[1] * Math.Pow(abQ, coeff[2]));
                }
                catch
                {
                    return 0;
                }
            }
            else
            {
                abQ = Math.Abs(Q);
                // With more points, the curve is interpolated linearly between the two points that
                // bracket |Q|. The curve x values must be ascending. A flow above the last point
                // raises an error.
                if (abQ <= (curvaPompa[curvaPompa.Length - 1].x / 1000))
                {
					// l/s->m3/s
                    i = 1;
					for (; i < curvaPompa.Length; i++)
                    {
						if ((abQ >= (curvaPompa[i - 1].x / 1000)) && (abQ <= (curvaPompa[i].x / 1000)))
                        {
                            val = -(curvaPompa[i-1].y + (abQ - curvaPompa[i - 1].x / 1000) * (curvaPompa[i].y - curvaPompa[i - 1].y) / (curvaPompa[i].x/1000 - curvaPompa[i - 1].x/1000));
                            return val;
                        }
                    }
                }
                else        
                    setError("Errore interno: pompa insufficiente per la portata [l/s]: " + (abQ * 1000).ToString("0.##"));
            }
            return val;
        }
        /// <summary>
        /// Torna il puntatore del nodo n.num
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public TNodo GetNodo(int num)
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].num == num)
                    return NodiQ[i - 1];
            }
            for (int i = 1; i <= NodiH.Count; i++)
            {
                if (NodiH[i - 1].num == num)
                    return NodiH[i - 1];
            }
            return null;
        }
        /// <summary>
        /// Calcola perdite di carico nei tratti
        /// </summary>
        public void CalcolaPerditeCarico()
        {
            addLog("#CONTROLLO PERDITE DI CARICO");
            for (int i = 1; i <= Tratti.Count; i++)
            {
                TTratto T = Tratti[i - 1];
                T.DYc = 0;
                T.dY = 0;
                TNodo n1 = GetNodo(T.num1);
                TNodo n2 = GetNodo(T.num2);
                // DYc = R·|Q|^N is always non-negative, so dY for a plain pipe is a magnitude, not
                // a signed loss.
                if (T.R != 0 && T.Q != 0)
                    T.DYc = T.R * Math.Pow(Math.Abs(T.Q), T.N);
                if (T.tipoDispositivo == 0)
                {
                    T.dY = T.DYc;
                }
                // valvole solo per advduzione distribuzione
                else if (T.tipoDispositivo == 1 && ((T.valvD > 0 && T.valvK != 0) || T.DYdisp > 0))
                {
                    // This uses the same 2g·A² valve loss as GetInvA11, now with Q² to give head
                    // in metres. The fixed valve head DYdisp is added on top.
                    T.DYkdisp = T.valvK * Math.Pow(Math.Abs(T.Q), 2) / (19.62 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(T.valvD, 4));
                    T.dY = T.DYc + T.DYkdisp + T.DYdisp;
                }
                else if (T.tipoDispositivo == 2)
                {
                    // GetDYPompa is negative, so DYdisp is the positive pump head, and it reduces
                    // the net loss of the pipe.
                    T.DYdisp = -GetDYPompa(T.Q, T.curvaPompa);
                    T.dY = T.DYc - T.DYdisp;
                }
                // If the computed loss exceeds the head difference between the end nodes by more
                // than 0.1 m, the solution is taken as inconsistent for this pipe and the method
                // throws.
                if (Math.Abs(T.dY) - Math.Abs(n1.H - n2.H) > 0.1)
                {
                    addLog("CONTROLLO Perdita di carico: tratto: ('" + Tratti[i - 1].linkName + "'): t" + T.num.ToString() + " n" + Tratti[i - 1].num1.ToString() + " n" + Tratti[i - 1].num2.ToString() + " " + T.dY.ToString("0.##") + " invece di" + Math.Abs(n1.H - n2.H).ToString());
                    throw (new System.Exception("Errore di congruenza rete nel tratto: " + T.linkName));
                }
                addLog("Tratto: ('" + Tratti[i - 1].linkName + "'): t" + T.num.ToString() + " n" + Tratti[i - 1].num1.ToString() + " n" + Tratti[i - 1].num2.ToString() + " H1=" + n1.H.ToString("0.##") + " H2=" + n2.H.ToString("0.##") + " DH=" + (T.dY.ToString("0.##")) + " Q=" + (T.Q * 1000).ToString("0.##") + " L=" + T.L.ToString("0.##"));
            }
        }
        /// <summary>
        /// Calcolo Newton-Raphson con formule fisiche o formula generica
        /// </summary>
        public bool NR_Nodi()
        {
            // One Newton-Raphson step of the global gradient method: it solves for nodal heads H
            // of the NodiQ from the current flows, then updates every Tratti[i].Q. Flows are in
            // m3/s and nodal demands in l/s, so demands are divided by 1000 here. The method
            // relies on np, nn, no and the incidence matrices being prepared by CalcolaStart
            // beforehand.
            addLog("->NR_Nodi()");
            double A, B, C, V;
            double X0 = 0;

            addLog("prepara matrice X");
            // matx starts as 1/A11 times the known-head term A10·H0, plus a valve or pump head
            // term, plus the current Q. For a plain pipe, x_i = Q_i + (A10·H0)_i / (R|Q|^(N-1)).
            for (int i = 1; i <= np; i++)
            {
                A = 0;
                for (int j = 1; j <= no; j++)
                    A += GetA10(i, j) * NodiH[j - 1].H;
                A *= GetInvA11(i);

                X0 = 0;
                if (Tratti[i - 1].tipoDispositivo == 1)
                    X0 = Tratti[i - 1].valvDY * GetInvA11(i);
                if (Tratti[i - 1].tipoDispositivo == 2)
                    X0 += GetDYPompa(Tratti[i - 1].Q, Tratti[i - 1].curvaPompa) * GetInvA11(i);

                A += X0;
                A += Tratti[i - 1].Q;
                matx.set(i, 1, A);
            }
            addLog("prepara matrice b");
            // b_j = Σ_i A12(i,j)·x_i/N_i. This is the right-hand side before the continuity
            // residual is added.
            for (int j = 1; j <= nn; j++)
            {
                A = 0;
                for (int i = 1; i <= np; i++)
                    A += matx.get(i, 1) * (GetA12(i, j) * GetInvN(i));
                matb.set(j, 1, A);
            }
            // aggiunta portate distribuite fra due nodi
            for (int j = 1; j <= nn; j++)
            {
                A = 0;
                for (int i = 1; i <= np; i++)
                    A += GetA12(i, j) * Tratti[i - 1].Q;
                // Continuity residual in m3/s. Example: Q=5, Qd=1, Qidr=0 l/s and a current net
                // inflow of 0.004 m3/s give 0.006−0.004 = 0.002.
                A = (NodiQ[j - 1].Q + NodiQ[j - 1].Qd + NodiQ[j - 1].Qidr) / 1000 - A; //da l/s a m3/s
                V = matb.get(j, 1);
                matb.set(j, 1, V + A);
            }
            // The sign is flipped so that matInvA·b gives H directly rather than −H.
            for (int j = 1; j <= nn; j++)
            {
                A = -matb.get(j, 1);
                matb.set(j, 1, A);
            }
            addLog("prepara matrice A");
            // A = A21·diag(1/(N·A11))·A12, an nn×nn matrix. A row that is all zero means the node
            // touches no pipe, and inverting would fail, so that case is rejected before
            // inversion.
            for (int I = 1; I <= nn; I++)
            {
                bool azzeraTutto = true;
                for (int J = 1; J <= nn; J++)
                {
                    A = 0;
                    // perc is computed but never read. Because the operands are ints until the
                    // cast on the first factor, the result would be fractional anyway.
                    double perc = (((double)(I - 1) * nn) + J) / (nn * nn) * 100;
                    for (int i = 1; i <= np; i++)
                    {
                        try
                        {
                            double Val_ij = GetA12(i, J);
                            if (Val_ij != 0)
                            {
                                V = GetInvA11(i) * GetInvN(i);
                                A += V * GetA12(i, I) * Val_ij;
                            }
                        }
                        catch
                        {
                            throw (new System.Exception("Err_Internal: prepare matrix A"));
                        }
                    }
                    if (A != 0)
                        azzeraTutto = false;
                    matA.set(I, J, A);
                }
                if (azzeraTutto == true)
                    throw (new System.Exception("Err_Internal: all zero in matrix A"));
            }
            addLog("inverti matrice A");
            try
            {
                // Inv runs on matA and stores the result in matInvA. A singular network, such as a
                // NodiQ group with no path to any NodiH, ends up in the catch or produces the NaN
                // check below.
                matInvA.Inv(matA);
            }
            catch
            {
                throw (new System.Exception("Err_Internal: inverse matrix A"));
            }
            addLog("calcola matrice H=InvA/b");
            for (int I = 1; I <= nn; I++)
            {
                A = 0;
                for (int J = 1; J <= nn; J++)
                {
                    var valInvA = matInvA.get(I, J);
                    // A NaN in the inverse means the network cannot be solved with the given
                    // topology. The solve stops here instead of carrying NaN heads forward.
                    if (double.IsNaN(valInvA))
                        throw (new System.Exception("Err_Internal: rete incongruente NaN"));
                    A += valInvA * matb.get(J, 1);
                }
                NodiQ[I - 1].H = A;
            }
            addLog("calcola matrice X");
            // The flows are rebuilt from the new heads: x = (A10·H0 + device head +
            // A12·H)/(N·A11).
            for (int i = 1; i <= np; i++)
            {
                A = 0;
                for (int j = 1; j <= no; j++)
                    A += GetA10(i, j) * NodiH[j - 1].H;
                if (Tratti[i - 1].tipoDispositivo == 1)
                    A += Tratti[i - 1].valvDY;
                if (Tratti[i - 1].tipoDispositivo == 2)
                    A += GetDYPompa(Tratti[i - 1].Q, Tratti[i - 1].curvaPompa);
                matx.set(i, 1, A);
            }
            for (int i = 1; i <= np; i++)
            {
                A = 0;
                for (int J = 1; J <= nn; J++)
                    A += GetA12(i, J) * NodiQ[J - 1].H;
                matx.set(i, 1, matx.get(i, 1) + A);
            }
            for (int i = 1; i <= np; i++)
            {
                A = GetInvN(i) * GetInvA11(i);
                matx.set(i, 1, A * matx.get(i, 1));
            }
            addLog("calcola matrice Q");
            // Newton update Q_new = (1−1/N)·Q − x. With N=2 this is Q/2 − x, so half of the old
            // flow carries over and the rest comes from the heads.
            for (int i = 1; i <= np; i++)
            {
                V = 1 - GetInvN(i);
                A = Tratti[i - 1].Q;
                Tratti[i - 1].Q = V * A;
                A = Tratti[i - 1].Q;
                Tratti[i - 1].Q = A - matx.get(i, 1);
            }
            addLog("<-NR_Nodi()");
            return true;
        }
        /// <summary>
        /// Calcola inversa di A11
        /// </summary>
        /// <param name="i"> parametro </param>
        /// <returns></returns>
        public double GetInvA11(int i)
        {
            // Returns 1/(R·|Q|^(N-1) + valve term), the linearised conductance of pipe i. As a
            // side effect it recomputes T.R from the current Q, which is why R is valid only after
            // a solve step.
            double A;
            double valore = 0;
            double DY = 0;
            double Kvval = 0;
            TTratto T = Tratti[i - 1];
            A = T.Q;
            double lambda, Re, lambdainf;
            try
            {
                if (Formula == 0) // formula Darcy-Weisbach-Colebrook
                {
                    // The constant multiplies the inner diameter D−2·spess. A zero inner diameter
                    // is rejected because Re would divide by it.
                    double cost = (3.1667253948185113e-06 * (T.D - 2 * T.spess));
                    if (cost != 0)
                        Re = 4 * Math.Abs(A) / cost;
                    else
                        throw (new System.Exception("Err_Internal"));
                    // Laminar range uses λ=64/Re. Above 2300 an explicit rough-pipe approximation
                    // is used. Q=0 gives Re=0 and an infinite λ, so the zero-flow case relies on
                    // Qini being non-zero.
                    if (Re < 2300)
                        lambda = 64 / Re;
                    else
                    {
                        lambdainf = 0.25 * Math.Pow(Math.Log10(3.71 * (T.D - 2 * T.spess) / T.eps), -2);
                        lambda = lambdainf * Math.Pow((1 + 4 / (Re * T.eps / (T.D - 2 * T.spess))), 2);
                    }
                    if (lambda <= 0)
                        throw (new System.Exception("Err_Lambda"));
                    // This is the Darcy resistance R = 8λL/(π²gD⁵), in s²/m⁵.
                    T.R = 8 * lambda / (Math.Pow(Math.PI, 2) * 9.81 * Math.Pow((T.D - 2 * T.spess), 5)) * T.L;
                }
                else if (Formula == 1)
                    T.R = (10.294 / (T.eps * T.eps)) * T.L / (Math.Pow(T.D - 2 * T.spess, 5.33));
                else if (Formula == 2)
                    T.R = T.eps * Math.Pow(T.D - 2 * T.spess, T.coeff_b) * T.L;
            }
            catch
            {
                throw (new System.Exception("Err_Internal"));
            }
            // When N=2 this factor is |Q|. A pipe with exactly zero flow then gets an infinite
            // conductance.
            valore = Math.Pow(Math.Abs(A), T.N - 1);
            if (T.tipoDispositivo == 1 && (T.valvD > 0 && T.valvK != 0))
                Kvval = T.valvK * Math.Abs(A) / (19.62 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(T.valvD, 4));
            // configura anche valvole fuori linea..
            if (T.tipoDispositivo == 0 && T.Kv > 0)
                Kvval = T.Kv * Math.Abs(A) / (19.62 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(T.D, 4));
            // fine
            valore = (1 / ((T.R * valore) + Kvval + DY));
            return valore;
        }
        /// <summary>
        /// Returns the [i,j] element of A12
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        public int GetA12(int i, int j)
        {
            return (int)matA12.get(i, j);
        }
        /// <summary>
        /// Returns the [i,j] element of A10
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        public int GetA10(int i, int j)
        {
            return (int)matA10.get(i, j);
        }
        /// <summary>
        /// function GetInvN - restituisce l'inverso dell'esponente N del tratto
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public double GetInvN(int i)
        {
            return 1 / Tratti[i - 1].N;
        }
        /// <summary>
        /// function IsLinkToPipe - Return true if the pipe and the node are connected
        /// </summary>
        /// <param name="tratto"></param>
        /// <param name="nodo"></param>
        /// <returns></returns>
        public bool isCondottaLinkToNodo(int tratto, int nodo)
        {
            int A12 = (int)matA12.get(tratto, nodo);
            if (A12 != 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Torna il grafo/reticolo della rete
        /// </summary>
        /// <returns></returns>
        public Grafo getGrafo()
        {
            Grafo G = new Grafo();
            if (!IsCalc)
            {
                G.nodoData = "Q;H";
                G.arcoData = "D";
            }
            else
            {
                G.nodoData = "Q;H";
                G.arcoData = "D;Q;dY";
            }
            foreach (TNodo nd in NodiH)
            {
                Grafo.Nodo newNd = G.addNodo(nd.num, nd.linkName);
                newNd.point = new point3D(nd.x, nd.y, nd.z);
            }
            foreach (TNodo nd in NodiQ)
            {
                Grafo.Nodo newNd = G.addNodo(nd.num, nd.linkName);
                newNd.point = new point3D(nd.x, nd.y, nd.z);
                newNd.data = $"{nd.Q};{nd.H}";
            }
            foreach (TTratto tt in Tratti)
            {
                Grafo.Arco newArco = G.addArco(tt.num1, tt.num2, 0, tt.linkName);
                if (!IsCalc)
                    newArco.data = $"{(tt.D * 1000)}";
                else
                    newArco.data = $"{(tt.D * 1000)};{ tt.Q};{tt.dY}";
            }
            return G;
        }
        #region Classes
        public class TNodo
        {
            public int num;         // identificativo di ogni singolo nodo
            public int tipo;            // carico noto=1, portata nota=2
            public double x;            // x
            public double y;            // y
            public double z;            // z
            public double Q;            // portata fissata nel nodo tipo=2
            public double H;            // carico da definire nel nodo tipo=1
            public double Hprec;        // carico iterazione precedente
            public double Qd;           // portata distribuita lungo il percorso gravante nel punto
            public double Qidr;         // portata idrante
            public string linkName;     // Nome nodo Epanet
            public int accessorio = 0;  // 1 = idrante
            public double coeffIdr=0;   // coefficiente di erogazione dell'idrante

            public TNodo(int num, int tipo, double x, double y, double z, double H, double Q)
            {
                this.num = num;
                this.tipo = tipo;
                this.x = x;
                this.y = y;
                this.z = z;
                this.H = H;
                this.Q = Q;
            }
            public string asJson()
            {
                StringBuilder sb=new StringBuilder();
                sb.Append("{");
                sb.AppendFormat("\"num\":\"{0}\",", num);
                sb.AppendFormat("\"x\":{0},", x);
                sb.AppendFormat("\"y\":{0},", y);
                sb.AppendFormat("\"z\":{0},", z);
                // Only the given quantity is written: H for fixed-head nodes, Q for demand nodes.
                if (tipo == 1)
                    sb.AppendFormat("\"H\":{0},", H);
                else
                    sb.AppendFormat("\"Q\":{0},", Q);
                sb.AppendFormat("\"link\":\"{0}\"", linkName);
                sb.Append("}");
                return sb.ToString();
            }
        }

        public class TTratto
        {
            public int num;         // identificativo di ogni singolo tratto
            public int num1;            // nodo di monte
            public int num2;            // nodo di valle
            public double D;            // diametro [m]
            public double Q;            // portata [m3/s]
            public double L;            // lunghezza tubo [m]
            public double spess;        // spessore tubo [m]
            public double eps;          // rugosità condotta [m] o coefficiente condotta [-]
            public double R;            // resistenza del tratto [s2/m5]
            public double N;            // esponente della portata nella formula di resistenza
            /// <summary>
            /// A non-zero starting flow keeps R·|Q|^(N-1) and Re away from zero on the first step.
            /// </summary>
            public double Qini = 0.0001;// portata iniziale
            public double Qd;           // distribuita lungo il tratto
            public double Kp;           // coefficiente di punta
            public double Qa;           // portata allacciamento gravante nel tratto
            public double dY;           // perdite totali in metri
            public double valvK = 0;    // coefficiente di perdita della valvola
            public double Kv = 0;       // coefficiente di perdita concentrata del tratto senza dispositivo
            public double valvD = 0;    // diametro di connessione valvola in m 
            public double valvDY = 0;   // carico fisso della valvola  in m di acqua senza portata
            public string NomeDispositivo;
            public int tipoDispositivo;
            public double xDisp;         // progressiva dispositivo
            public point2D[] curvaPompa = null; // lista dei punti della curva pompa
            public double DYdisp = 0;    // carico del dispositivo aggiunto al tratto
            public double DYkdisp=0;    //carico perduto nella valvola
            public double DYc=0;        //carico condotta
            public int flags;
            private string tubaz;
            private double dotaz;
            private int abitanti;
            private bool bCalcoloQd;
            // coefficienti per condotte con formula generica
            public double coeff_a;
            public double coeff_b;
            public double coeff_c;
            // informazioni sulle saracinesche del tratto
            private int bSaracM;
            private double dimSaracMTratto;
            private double rotSaracMTratto;
            private string blockSaracMTratto;
            private double dimSaracMTrattoPr;
            private double rotSaracMTrattoPr;
            private string blockSaracMTrattoPr;
            private int bSaracV;
            private double dimSaracVTratto;
            private double rotSaracVTratto;
            private string blockSaracVTratto;
            private double dimSaracVTrattoPr;
            private double rotSaracVTrattoPr;
            private string blockSaracVTrattoPr;
            private string supercat;
            private string cat;
            private string subcat;
            private double epsEpa;
            public string linkName;    // Nome Link Epanet
            public TTratto(int num, int num1, int num2, double L, double D, double spess, double eps, double Qd)
            {
                this.num = num;
                this.num1 = num1;
                this.num2 = num2;
                this.L = L;
                this.D = D;
                this.spess = spess;
                this.eps = eps;
                this.Qd = Qd;
            }
            /// <summary>
            /// Set q ini
            /// </summary>
            public void setQini()
            {
                Q = Qini;
            }
            public string asJson()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                sb.AppendFormat("\"num\":\"{0}\",", num);
                sb.AppendFormat("\"num1\":\"{0}\",", num1);
                sb.AppendFormat("\"num2\":\"{0}\",", num2);
                sb.AppendFormat("\"L\":{0},", L);
                sb.AppendFormat("\"D\":{0},", D);
                sb.AppendFormat("\"spess\":{0},", spess);
                sb.AppendFormat("\"eps\":{0},", eps);
                sb.AppendFormat("\"Qd\":{0},", Qd);
                sb.AppendFormat("\"link\":\"{0}\"", linkName);
                sb.Append("}");
                return sb.ToString();
            }
        }
        #endregion
    }
}
