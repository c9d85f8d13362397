/*
 * Models a pressurised pipe network and solves it for pipe flows and node heads with an iterative
 * gradient scheme built on incidence matrices. Callers build the network with addNodoH for
 * fixed-head nodes, addNodoQ or addNodoIdrante for demand nodes, addTratto, and optionally
 * setPompa, setValvola and addAllacciamentoTratto, then choose Formula and call Calculate.
 * Calculate sets the exponent N and moves distributed pipe flows onto end nodes. It then runs
 * CalcolaStart, which builds A12 and A10, checks connectivity and repeats NR_Nodi until the flows
 * settle, and finally runs CalcolaPerditeCarico, which recomputes each pipe's head loss and
 * compares it with the heads of its two nodes. The node and pipe lists, the matrices and the
 * counts np, nn and no are shared by all these steps, and results are read back through the get
 * methods.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using ExcelC;
using Google.Maps.Routing.Element;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Text;
using System.Xml.Linq;

namespace selbeZa
{
    /// <summary>
    /// Node numbers are shared by both node lists and assigned from the total node count, while
    /// matrix columns are positions inside NodiQ or NodiH, so a node's num and its column index
    /// generally differ.
    /// </summary>
    public class IrrNet
    {
        /// <summary>
        /// A network node. Nodes with tipo 1 have a fixed head H and go in NodiH; nodes with tipo 2
        /// have a given outflow Q and go in NodiQ, and the solver overwrites their H on every
        /// iteration.
        /// </summary>
        public class TNodo
        {
            /// <summary>
            /// Global number, unique across NodiH and NodiQ; pipes refer to nodes by this value,
            /// never by list position.
            /// </summary>
            public int num;
            public int tipo;                    // tipo=1(H noto), tipo=2(Q notA)
            public double x, y, z;
            public double Q;                    // portata entrante l/s
            public double H;                    // Quota piezometrica
            /// <summary>
            /// Copied from H by AssegnaNodiHprec and compared with H by ConfrontaH.
            /// </summary>
            public double Hprec;				// Quota piezometrica nel passo precedente
            /// <summary>
            /// Rebuilt on every Calculate by AssegnaPortateDistribuiteAiNodi and added to Q in the
            /// node balance of NR_Nodi.
            /// </summary>
            public double Qd;                   // Portata distribuita riallocata
            /// <summary>
            /// Set from the node's pressure by AssegnaPortateIdranti; it enters the node balance
            /// and is added to Q by getNodoQ for hydrants.
            /// </summary>
            public double Qidr;                 // Portata idrante riallocata
            public string linkName; 

            // attributi accessori
            public int accessorio = 0;

            // attributi idranti
            public double coeffIdr = 0;         // coefficiente di efflusso dell'idrante          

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

            /// <summary>
            /// Writes num and link as quoted strings and the coordinates unquoted. Fixed-head nodes
            /// get only H and demand nodes only Q. AppendFormat without a format provider formats
            /// the numbers with the current culture.
            /// </summary>
            public string asJson()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                sb.AppendFormat("\"num\":\"{0}\",", num);
                sb.AppendFormat("\"x\":{0},", x);
                sb.AppendFormat("\"y\":{0},", y);
                sb.AppendFormat("\"z\":{0},", z);
                if (tipo == 1)
                    sb.AppendFormat("\"H\":{0},", H);
                else
                    sb.AppendFormat("\"Q\":{0},", Q);

                sb.AppendFormat("\"link\":\"{0}\"", linkName);
                sb.Append("}");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Codes turned into text by setError(Err), which throws.
        /// </summary>
        private enum Err
        {
            QdImpossibile,
        }

        /// <summary>
        /// A pipe from node num1 to node num2. MakeIncidenza writes -1 for num1 and +1 for num2, so
        /// a positive Q runs from num1 towards num2.
        /// </summary>
        public class TTratto
        {
            public int num;
            public int num1;
            public int num2;            
            public double D;            // diametro interno mm
            public double Q;            // l/s 
            /// <summary>
            /// Starting flow that setQini copies into Q before the iterations; AssegnaTrattiQini
            /// replaces it with the last solved Q so a later run can start from there.
            /// </summary>
            public double Qini = 0.0001;			
            public double L;            // metri
            public double spess;        // spessore in mm
            /// <summary>
            /// How this is read depends on Formula: roughness in the Formula 0 friction factor, a
            /// squared divisor in the Formula 1 resistance, and a plain multiplier in Formula 2
            /// (see GetInvA11).
            /// </summary>
            public double eps;          // scabrezza (coefficiente C formula colebrook)
            /// <summary>
            /// Recomputed on every GetInvA11 call from Formula, L and the inner diameter D-2*spess;
            /// CalcolaPerditeCarico reuses the last value.
            /// </summary>
            public double R;            // resistenza
            /// <summary>
            /// Set by AssegnaN. GetInvN divides by it, so it must be set before NR_Nodi runs.
            /// </summary>
            public double N;            // Formula Colebrook N=2, formula Hazen-Williams N=a
            public double Qd;           // Portata Distribuita in l/s perpendicolare al collettore
            public double Kp;           // coefficiente di perdita di pressione 
            /// <summary>
            /// Accumulated by addAllacciamentoTratto and spread onto the end nodes together with
            /// Qd.
            /// </summary>
            public double Qa;           // Portata allacciamento in l/s parallelo al collettore
            /// <summary>
            /// Written by CalcolaPerditeCarico: the pipe loss, plus the valve terms or minus the
            /// pump head.
            /// </summary>
            public double dY;           // perdita di carico in m
            /// <summary>
            /// Set by setValvola. When valvD &gt; 0 as well, it adds a flow-dependent loss in
            /// GetInvA11 and CalcolaPerditeCarico.
            /// </summary>
            public double valvK = 0;
            /// <summary>
            /// Stored as the diameter passed to setValvola divided by 1000.
            /// </summary>
            public double valvD = 0;
            /// <summary>
            /// Fixed head term added to the pipe's head difference in NR_Nodi.
            /// </summary>
            public double valvDY = 0;

            // attributi dispositivi
            public double Kv;           // Perdita di carico nel dispositivo (Valvola/Pompa)
            public string NomeDispositivo;
            /// <summary>
            /// 0 for a plain pipe, 1 for a valve (setValvola), 2 for a pump (setPompa); selects the
            /// device terms in NR_Nodi, GetInvA11 and CalcolaPerditeCarico.
            /// </summary>
            public int tipoDispositivo;
            public double xDisp;        // progressiva del dispositivo
            /// <summary>
            /// Points whose x is a flow on the l/s scale (GetDYPompa divides it by 1000) and whose
            /// y is a head; the number of points selects the curve model.
            /// </summary>
            public point2D[] curvaPompa = null;
            /// <summary>
            /// For a valve this is the DY given to setValvola; for a pump CalcolaPerditeCarico
            /// overwrites it with the positive pump head.
            /// </summary>
            public double DYdisp;       // Perdita di carico nel dispositivo Valvola/Pompa [m]
            public double DYkdisp;	    // Perdita di carico nel dispositivo dovuta al'accessorio conico
            public double DYc;          // Perdita di carico nella condotta m

            // attributi precalcolati
            public int flags;
            string tubaz;
            double dotaz;
            int abitanti;
            bool bCalcoloQd;

            // attributi Hazen-Williams
            public double coeff_a;
            /// <summary>
            /// Exponent of the inner diameter in the Formula 2 resistance.
            /// </summary>
            public double coeff_b;
            public double coeff_c;

            // attributi Epanet
            public string linkName;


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
            /// Resets the iteration start; CalcolaStart calls it for every pipe before the first
            /// NR_Nodi.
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


            // Attributi per salvare scavi, attraversamenti,posa condotte
            int bSaracM;
            double dimSaracMTratto;
            double rotSaracMTratto;
            string blockSaracMTratto;
            double dimSaracMTrattoPr;
            double rotSaracMTrattoPr;
            string blockSaracMTrattoPr;

            int bSaracV;
            double dimSaracVTratto;
            double rotSaracVTratto;
            string blockSaracVTratto;
            double dimSaracVTrattoPr;
            double rotSaracVTrattoPr;
            string blockSaracVTrattoPr;

            string supercat;			// supercat del tratto
            string cat;					// cat del tratto 
            string subcat;				// subcat del tratto

			double epsEpa;				// Coefficiente di scabrezza per le versioni di epanet
        }

        // Lista dei nodi 
        public List<TNodo> NodiH;       // Nodi H  note +condotte
        public List<TNodo> NodiQ;       // Nodi Q note 
        public List<TTratto> Tratti;    // Condotte
        public List<string> warnings;	// containener warnings
        public List<string> log;		// containener log
        public List<string> msg;		// containener warnings
        /// <summary>
        /// Rows are pipes and columns are demand nodes only: -1 where the pipe starts at the node,
        /// +1 where it ends, 0 otherwise.
        /// </summary>
        Matrix matA12;                  // Matrice di incidenza nodi(H+Q) + Tratti
        /// <summary>
        /// Same layout over the fixed-head nodes. Their heads are known, so these entries only feed
        /// the right-hand side and the flow update.
        /// </summary>
        Matrix matA10;                  // Matrice di incidenza nodi(H+Q) + Tratti
        /// <summary>
        /// Rebuilt each iteration as the sum over pipes of A12 products weighted by GetInvA11/N.
        /// </summary>
        Matrix matA;					// Matrice [nn][nn]
        Matrix matInvA;					// Matrice inversa di matA
        Matrix matb;					// Matrica [nn][1] somma(P) portate
        /// <summary>
        /// Reused inside NR_Nodi: first a flow correction vector, later the scaled head differences
        /// that update Q.
        /// </summary>
        Matrix matx;					// Matrica [np][1] quote piezometriche nei nodi
        Matrix matQd;					// Matrica [nn][1] somma(Qd) distribuite perpendicolari
        /// <summary>
        /// np, nn and no are copied from the list counts by CalcolaStart (and by MakeIncidenza when
        /// it allocates) and bound every matrix loop.
        /// </summary>
        int np;							// Numero di tratti noti Q
        int nn;							// Numero di nodi
        int no;							// Numero di nodi a quota nota
        // Opzioni di calcolo
        public int Formula = 0;			// Formula risolutiva: 0=Colebrook-Darcy,1=Kutter-Strickler,2=Epanet
        /// <summary>
        /// Threshold on how much the largest flow deviation changes between iterations in
        /// CalcolaStart.
        /// </summary>
        public double precisione = 0.001;	// Precisione nel calcolo numerico: |Qi|-|Qprec|<eps
        public const string Formule = "Darcy-Weisbach-Colebrook;Gauckler-Strickler";
        public const string FormuleEx = "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams";

        /// <summary>
        /// Reset at the start of Calculate and set only when Calculate reaches its end, so an
        /// exception leaves it false.
        /// </summary>
        bool IsCalc = false;			// true se eseguita analisi con successo
        int nPompe = 0;
        int nValvole = 0;
        bool IsIdranti = false;		    // True se ci sono idranti
        public bool CalcIdranti = false;

        public bool bLogActive = true;  // Attiva il file di log salvato su disco
        /// <summary>
        /// addLog(msg, flag) reads index flag-1, so the valid flags run from 1 to its length, which
        /// with one entry means only flag 1.
        /// </summary>
        public bool[] logFlags = { true };
        #region TOOLS

        /// <summary>
        /// Replaces every list, dropping any network, warnings and log built before.
        /// </summary>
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

        public IrrNet()
        {            
            init(false);
        }

        public IrrNet(bool bLog)
        {
            init(bLog);
        }

        /// <summary>
        /// Always throws, so no caller continues past it; the text becomes the exception message.
        /// </summary>
        void setError(string msg)
        {
            throw new NotImplementedException(msg);
        }

        void setError(Err errCode)
        {
            setError(errCode.ToString());
        }

        void addWarning(string msg)
        {
            warnings.Add(msg);
        }

        /// <summary>
        /// Entries are kept in memory only; saveLog writes them out.
        /// </summary>
        void addLog(string msg)
        {
            if (bLogActive)
                log.Add(msg);
        }

        void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1])
                log.Add(msg);
        }

        /// <summary>
        /// Writes one line per entry; nothing is written while logging is off.
        /// </summary>
        public void saveLog(string filename)
        {
            if (bLogActive)
                System.IO.File.WriteAllLines(filename, log.ToArray());
        }

		/// <summary>
		/// Builds the whole document in memory and writes it in one call. Any write exception is
		/// swallowed, so the caller gets no signal that the file is missing.
		/// </summary>
		public void asJson(string filename)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendFormat("\"Formula\":\"{0}\",\n", Formula);
			sb.AppendFormat("\"Units\":\"l/s\",\n");

			sb.Append("\"JunctionH\":[\n");
			foreach (TNodo nodo in NodiH)
				sb.AppendLine(nodo.asJson());
			sb.AppendLine("]");

			sb.Append("\"JunctionQ\":[\n");
			foreach (TNodo nodo in NodiQ)
				sb.AppendLine(nodo.asJson() + ",");
			sb.AppendLine("]");

			sb.Append("\"Conduit\":[\n");
			foreach (TTratto tratto in Tratti)
				sb.AppendLine(tratto.asJson() + ",");
			sb.AppendLine("]");

			sb.AppendLine("}");
			try
			{
				System.IO.File.WriteAllText(filename, sb.ToString());
			}
			catch { }
		}

		/// <summary>
		/// Linear scan, fixed-head nodes first. It returns the first match, so with duplicate names
		/// (see checkNodiDuplicati) later nodes cannot be reached; null means not found.
		/// </summary>
		public TNodo findNodoByLinkName(string linkName)
		{
			for (int i = 1; i <= NodiH.Count; i++)
				if (NodiH[i - 1].linkName == linkName) return NodiH[i - 1];

			for (int i = 1; i <= NodiQ.Count; i++)
				if (NodiQ[i - 1].linkName == linkName) return NodiQ[i - 1];

			return null;
		}

		/// <summary>
		/// Searches NodiH before NodiQ; since numbers are unique it finds the same node as GetNodo,
		/// which searches in the other order.
		/// </summary>
		public TNodo findNodo(int num)
        {
            for(int i=1;i<=NodiH.Count;i++)
                if(NodiH[i-1].num==num) return NodiH[i-1];

			for (int i = 1; i <= NodiQ.Count; i++)
				if (NodiQ[i - 1].num == num) return NodiQ[i - 1];

			return null;
        }

        public TTratto findTratto(int num)
        {
			for (int i = 1; i <= Tratti.Count; i++)
				if (Tratti[i - 1].num == num) return Tratti[i - 1];
			return null;
        }
		public TTratto findTrattoByLinkName(string linkName)
		{
			for (int i = 1; i <= Tratti.Count; i++)
				if (Tratti[i - 1].linkName == linkName) return Tratti[i - 1];
			return null;
		}

        /// <summary>
        /// Matches x and y within eps but z only within eps/10. For example, eps=0.5 accepts a node
        /// 0.4 away in x but not one 0.06 away in z. It returns 0 when nothing matches, and the add
        /// methods read 0 as "create a new node".
        /// </summary>
        public int findNodo(double x,double y,double z,double eps)
        {
            for(int i=1;i<=NodiH.Count;i++)
                if(Math.Abs(NodiH[i-1].x-x)<=eps && Math.Abs(NodiH[i-1].y-y) <= eps && Math.Abs(NodiH[i - 1].z - z) <= eps/10)
                    return NodiH[i-1].num;

			for (int i = 1; i <= NodiQ.Count; i++)
                if (Math.Abs(NodiQ[i - 1].x - x) <= eps && Math.Abs(NodiQ[i - 1].y - y) <= eps && Math.Abs(NodiQ[i - 1].z - z) <= eps / 10)
					return NodiQ[i - 1].num;

			return 0;
		}

		/// <summary>
		/// Returns 0 for an unknown num, which cannot be told apart from a real zero head.
		/// </summary>
		public double getNodoH(int num)
		{
			TNodo nodo= findNodo(num);
            if (!object.Equals(nodo, null))
                return nodo.H;
            else
                return 0;
		}

        /// <summary>
        /// A hydrant reports its set Q plus the pressure-driven Qidr; accessorio values other than
        /// 0 and 1 fall through to 0.
        /// </summary>
        public double getNodoQ(int num)
        {
			TNodo nodo = findNodo(num);
			if (!object.Equals(nodo, null))
            {
                if(nodo.accessorio==0)
				    return nodo.Q;
                else if (nodo.accessorio == 1)
                    return nodo.Q+nodo.Qidr;
            }
				
			return 0;
		}

		/// <summary>
		/// Pipe Q is kept on a scale 1000 times smaller than node flows (NR_Nodi divides node flows
		/// by 1000), so it is multiplied back here.
		/// </summary>
		public double getTrattoQ(int num)
        {
			TTratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return tratto.Q*1000;
			return 0;
		}

		public double getTrattoDH(int num)
		{
			TTratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return tratto.dY;
			return 0;
		}

		/// <summary>
		/// Divides |Q| by the area of the inner diameter D-2*spess; Q is used unscaled here, unlike
		/// in getTrattoQ.
		/// </summary>
		public double getTrattoV(int num)
		{
			TTratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return Math.Abs(tratto.Q/(Math.PI*Math.Pow(tratto.D - 2*tratto.spess, 2) / 4));
			return 0;
		}

		/// <summary>
		/// Head at the pipe's num1 node; getTrattoHEnd gives num2.
		/// </summary>
		public double getTrattoHIni(int num)
		{
			TTratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return getNodoH(tratto.num1);
			return 0;
		}

		public double getTrattoHEnd(int num)
		{
			TTratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return getNodoH(tratto.num2);
			return 0;
		}

		/// <summary>
		/// Sums the set Q of every demand node, hydrants included, without Qd or Qidr.
		/// </summary>
		public double getSumQNodi()
        {
            double S = 0;
			for (int i = 1; i <= NodiQ.Count; i++)
				S+=NodiQ[i-1].Q;
            return S;
		}

        /// <summary>
        /// Counts only strictly positive Q, so negative entries add to the sum above but not to
        /// this count.
        /// </summary>
        public int getNumQNodi()
		{
			int N = 0;
			for (int i = 1; i <= NodiQ.Count; i++)
				if(NodiQ[i - 1].Q>0)N++;
			return N;
		}

		/// <summary>
		/// Flow that AssegnaPortateDistribuiteAiNodi will spread onto nodes: distributed Qd plus
		/// connection Qa of each pipe.
		/// </summary>
		public double getSumQTratti()
		{
			double S = 0;
			for (int i = 1; i <= Tratti.Count; i++)
				S += Tratti[i-1].Qd+ Tratti[i - 1].Qa;
			return S;
		}

		public int getNumQTratti()
		{
			int N = 0;
			for (int i = 1; i <= Tratti.Count; i++)
				if (Tratti[i - 1].Qd > 0 || Tratti[i - 1].Qa > 0) N++;

			return N;
		}

		public int getNumIdranti()
		{
			int N = 0;
			for (int i = 1; i <= NodiQ.Count; i++)
				if (NodiQ[i - 1].accessorio == 1) N++;
			return N;
		}

        /// <summary>
        /// Matches the full name string; Gauckler-Strickler and any name not in _ListofFormulaEx
        /// both give 70.
        /// </summary>
        public static double getDefaultScabrezza(string Formula)
        {
            if (Formula.Equals(_ListofFormulaEx[0]))
                return 2; // Colebrook
            else if (Formula.Equals(_ListofFormulaEx[1]))
                return 70;	// KuterStric
            else if (Formula.Equals(_ListofFormulaEx[2]))
                return 0.001;
			else if (Formula.Equals(_ListofFormulaEx[3]))
				return 0.001;
			else return 70;

		}
		/// <summary>
		/// Unknown names map to GS, like the second entry.
		/// </summary>
		public static sezIdr.TipoFormulaPR getTipoFormula(string formula)
		{
			if (formula.Equals(_ListofFormulaEx[0]))
				return sezIdr.TipoFormulaPR.CW;
			else if (formula.Equals(_ListofFormulaEx[1]))
				return sezIdr.TipoFormulaPR.GS;
			else if (formula.Equals(_ListofFormulaEx[2]))
				return sezIdr.TipoFormulaPR.HW;
			else if (formula.Equals(_ListofFormulaEx[3]))
				return sezIdr.TipoFormulaPR.MON;
			return sezIdr.TipoFormulaPR.GS;
		}

		/// <summary>
		/// If a node already lies within tolerance, that existing node is marked as hydrant and its
		/// Q stays as it was. IsIdranti makes Calculate clear Hprec when CalcIdranti is also set.
		/// </summary>
		public int addNodoIdrante(double x, double y, double z, double Q,double eps,double K, string linkName)
		{
			int num = addNodoQ(x, y, z, Q, eps,linkName);
			if(num>0)
            {
                TNodo nodo = GetNodo(num);
                nodo.accessorio = 1;
                nodo.coeffIdr=K;
            }

            IsIdranti = true;
			return num;
		}

		public int addNodoQ(point3D pt, double Q, double eps, string linkName)
		{
			return addNodoQ(pt.x,pt.y,pt.z,Q,eps,linkName);
		}

		/// <summary>
		/// A new node gets num = total nodes + 1, so with 2 fixed-head and 3 demand nodes the next
		/// one is 6. An existing node at the same place is returned unchanged: Q is not added and
		/// its type is not changed.
		/// </summary>
		public int addNodoQ(double x, double y, double z,double Q,double eps, string linkName)
		{
			int num = 0;
			int num1 = findNodo(x, y, z, eps);
			if (num1 != 0)
				num= num1;
			else
            {
                num = NodiH.Count + NodiQ.Count + 1;
                TNodo nodo = new TNodo(num, 2, x, y, z, 0, Q);
				nodo.linkName = linkName;
				NodiQ.Add(nodo);
			}

			return num;
		}

		/// <summary>
		/// Same merging rule as addNodoQ; a matching demand node stays a demand node and keeps its
		/// H.
		/// </summary>
		public int addNodoH(double x, double y, double z, double H, double eps, string linkName)
		{
			int num = 0;            
			int num1 = findNodo(x, y, z, eps);
			if (num1 != 0)
				num = num1;
			else
            {
                num = NodiH.Count + NodiQ.Count + 1;
				TNodo nodo = new TNodo(num, 1, x, y, z, H, 0);
				nodo.linkName = linkName;
				NodiH.Add(nodo);
			}

			return num;
		}


		public int addTratto(int num1, int num2, double L, double D, double spess, double eps, double Qd)
		{
            return addTratto(num1, num2, L, D, spess, eps, Qd,"*");
		}

		/// <summary>
		/// The pipe's num is its position in Tratti plus 1, which is how matrix rows line up with
		/// pipes. The node numbers are not checked here.
		/// </summary>
		public int addTratto(int num1, int num2, double L, double D, double spess, double eps, double Qd, string linkName)
		{
			int num= Tratti.Count + 1;
			TTratto tratto = new TTratto(num,num1,num2,L,D,spess,eps,Qd);
			tratto.linkName = linkName;
			Tratti.Add(tratto);
			return num;
		}

		/// <summary>
		/// Adds to any earlier connection flow and returns the new total, or 0 when no pipe has
		/// that link name.
		/// </summary>
		public double addAllacciamentoTratto(string linkName,double Q)
		{
			TTratto tratto= findTrattoByLinkName(linkName);
			if(tratto!=null)
			{
				tratto.Qa += Q;
				return tratto.Qa;
			}
			return 0;
		}

		/// <summary>
		/// The pump is recognised only through tipoDispositivo 2; prog is stored but used by no
		/// calculation in this class.
		/// </summary>
		public void setPompa(int num, double prog, point2D[] curva)
		{
			TTratto tratto = findTratto(num);
			if(tratto!=null)
			{
				tratto.tipoDispositivo = 2;
                tratto.xDisp = prog;
                tratto.curvaPompa = curva;
			}

		}

        /// <summary>
        /// ritorna la portata nel punto Q su uno tratto con pompa
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
		public double [] getPompaResult(int num)
		{
            // Both entries stay 0 unless the pipe carries a pump; otherwise they hold Q on the l/s
            // scale and the pump head from CalcolaPerditeCarico.
            double[] res=new double[2] { 0, 0 };
			TTratto tratto = findTratto(num);
			if (tratto != null)
            {
                if(tratto.tipoDispositivo==2)
                {
                    res[0] = tratto.Q*1000;
                    res[1] = tratto.DYdisp;
                }
			}
			return res;
        }

		/// <summary>
		/// Returns the full dY of the pipe (pipe loss plus valve terms), not just the valve's own
		/// loss.
		/// </summary>
		public double getValvolaResult(int num)
		{
			TTratto tratto = findTratto(num);
			if (tratto != null)
			{
				if (tratto.tipoDispositivo == 1)
					return tratto.dY;
			}
			return 0;
		}

            public static string[] _ListofTipo = "rete collettiva;rete privata".Split(';');
            public static string[] _ListofFormula = Formule.Split(';');
            /// <summary>
            /// The order must match the Formula values used in AssegnaN and GetInvA11 and the index
            /// tests in getDefaultScabrezza and getTipoFormula.
            /// </summary>
            public static string[] _ListofFormulaEx = { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler", "Hazen-Williams", "Darcy classica", "Darcy classica a tubi usati" };

        /// <summary>
        /// DY goes both to valvDY, used in the iterations, and to DYdisp, used in the final loss
        /// check.
        /// </summary>
        public void setValvola(int num, double prog,double D,double K,double DY)
        {
			TTratto tratto = findTratto(num);
            if(!object.Equals(tratto,null))
            {
                tratto.tipoDispositivo = 1;
                tratto.xDisp=prog;
                tratto.valvD = D/1000;
                tratto.valvK = K;
                tratto.valvDY = DY;
                tratto.DYdisp = DY;
            }
			return;
        }

		/// <summary>
		/// Only the first two formulas have ranges; any other name returns an empty string, which
		/// callers read as valid.
		/// </summary>
		public static string checkScabrezza(string formula,double K)
		{
			string sRange=null;
			if (formula.Equals(_ListofFormulaEx[1]))
				sRange = "[10;200]";
			else if (formula.Equals(_ListofFormulaEx[0]))
				sRange = "[0;5]";

			if(sRange!=null)
				if(!sRange.Equals(""))
					if (!csiRange.inRange(sRange, K)) return "Range non valido: " + K.ToString()+" non è incluso in: " + sRange;
			return "";
		}

		/// <summary>
		/// Recounts valves and pumps from tipoDispositivo for the Calculate log.
		/// </summary>
		void check()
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
		/// Needs matA12 from MakeIncidenza. It first checks each pipe row, then counts how many
		/// pipes touch each demand node column and stores those counts in nStat by degree. It
		/// throws for a terminal node without flow and for any isolated node, so CalcolaStart stops
		/// before iterating.
		/// </summary>
		public int[] checkIncidenza()
		{
			int[] nStat = new int[6];
            List<int> Dump=new List<int>();
			for (int j = 1; j <= matA12.getR(); j++)
			{                
				int n1 = 0;
				int n2 = 0;
                bool b1 = false;    // true se il nodo->1 è terminale
                bool b2 = false;    // true se il nodo->2 è terminale
				for (int i = 1; i <= matA12.getC(); i++)
				{					
					if (matA12.get(j, i) == -1)
					{
                        b1=isNodoTerminale(i);
						n2++;
					}
					else if (matA12.get(j, i) == 1)
					{
						b2 = isNodoTerminale(i);
						n1++;
					}
				}

                // A row without exactly one -1 and one +1 is logged. A pipe whose two ends are
                // both terminal nodes is reported in msg as isolated.
                if (n1!=1 || n2!=1)
                {
                    addLog("Nella riga: " + j.ToString() + " della matrice di incidenza non c'è un solo nodo entrante e uscente");
                    Dump.Add(j);
				}
                else if (b1 && b2)
                {
                    msg.Add("Tratto: " + Tratti[j - 1].linkName + " isolato");
					addLog("Nella riga: " + j.ToString() + " della matrice di incidenza il tratto e collegato a due nodi terminali->isolato");
				}
			}

			for (int i = 1; i <= matA12.getC(); i++)
			{
				int n1 = 0;
				int n2 = 0;
                for (int j = 1; j <= matA12.getR(); j++)
				{
					if (matA12.get(j, i) == -1)
						n2++;
					else if (matA12.get(j, i) == 1)
						n1++;

				}

                // Degree buckets: for example, a node touched by three pipes adds 1 to nStat[3],
                // and six or more pipes all land in nStat[5].
                if(n1+n2==0)
                {
					nStat[0]++;
					addLog("Matrice di incidenza non corretta nel nodo: " + i.ToString()+" ->nodo isolato");
				}
                else  if (n1 + n2 == 1)
					nStat[1]++;
                else if (n1 + n2 == 2)
                    nStat[2]++;
                else if (n1 + n2 == 3)
                    nStat[3]++;
                else  if (n1+n2==4)
                    nStat[4]++;
                else  if (n1 + n2 >=5)
                    nStat[5]++;

                // Column i is position i-1 in NodiQ. Only the node's own Q is tested, so a
                // dead-end node fed only by Qd or Qidr still throws.
                if(n1+n2==1 && NodiQ[i-1].Q==0)
                {
                    string sEx = "Nodo terminale: n" + NodiQ[i - 1].num.ToString() + "("  + NodiQ[i - 1].linkName + ") senza portata!";
					throw new Exception(sEx);
				}
			}

			addLog("#### ANALISI CONFLUENZE");
			addLog("Nodi isolati: " + nStat[0].ToString());
			addLog("Nodi terminali: " + nStat[1].ToString());
			addLog("Nodi con due condotte: " + nStat[2].ToString());
			addLog("Nodi con tre condotte: " + nStat[3].ToString());
			addLog("Nodi con quattro condotte: " + nStat[4].ToString());
			addLog("Nodi con cinque o più condotte: " + nStat[5].ToString());

			// Isolated nodes are first counted and logged, then rejected together here.
			if (nStat[0] > 0)
				throw new Exception(nStat[0].ToString()+" nodi isolati");

			return nStat;
		}

		/// <summary>
		/// Compares every pair of demand nodes with different numbers by linkName; each duplicate
		/// message is added once.
		/// </summary>
		public List<string> checkNodiDuplicati()
		{
			List<string> list = new List<string>();
			for (int i = 0; i < NodiQ.Count; i++)
			{
				for (int j = 0; j < NodiQ.Count; j++)
				{
					if (NodiQ[j].num != NodiQ[i].num && NodiQ[j].linkName.Equals(NodiQ[i].linkName))
					{
                        string sExc = "Il nodo: " + NodiQ[i].linkName + " è duplicato";
                        if(!list.Contains(sExc))
							list.Add(sExc);
					}
				}
			}
			return list;
		}


		#endregion

		#region ALLOC

		/// <summary>
		/// Clears Qd on every demand node, then gives each pipe's Qd+Qa to its demand-node ends. If
		/// only one end is a demand node it takes the whole amount; if both are, each takes half.
		/// For example, Qd=4 and Qa=2 between two demand nodes gives each node 3. A pipe with flow
		/// between two fixed-head nodes makes setError throw.
		/// </summary>
		void AssegnaPortateDistribuiteAiNodi()
        {
            // Azzera le portate distribuite ai nodi
            for (int i = 1; i <= NodiQ.Count; i++)
                NodiQ[i - 1].Qd = 0;

            // Assegna le portate distribuite perpendicolarmente
            for (int i=1;i<=Tratti.Count;i++)
            {
                TTratto tratto= Tratti[i-1];
                if (tratto.Qd > 0 || tratto.Qa>0)
                {
                    TNodo nodo1 = GetNodo(tratto.num1);
                    TNodo nodo2 = GetNodo(tratto.num2);
                    if (nodo1.tipo == 1 && nodo2.tipo == 1)
                        setError(Err.QdImpossibile.ToString());
                    else if (nodo1.tipo == 2 && nodo2.tipo == 1)
                    {
                        nodo1.Qd += tratto.Qd;
                        nodo1.Qd += tratto.Qa;
					}
                    else if (nodo1.tipo == 1 && nodo2.tipo == 2)
                    {
                        nodo2.Qd += tratto.Qd;
                        nodo2.Qd += tratto.Qa;
                    }
                    else if (nodo1.tipo == 2 && nodo2.tipo == 2)
                    {
                        nodo1.Qd += tratto.Qd/2;
                        nodo1.Qd += tratto.Qa / 2;
                        nodo2.Qd += tratto.Qd / 2;
                        nodo2.Qd += tratto.Qa / 2;
                    }
                }
            }
        }

		/// <summary>
		/// Zeroed so that the next ConfrontaH compares against 0 until AssegnaNodiHprec runs.
		/// </summary>
		public void AzzeraNodiHprec()
		{
			for (int i = 1; i <= NodiQ.Count; i++)
				NodiQ[i - 1].Hprec = 0;
		}

		public void AssegnaNodiHprec()
		{
			for (int i = 1; i <= NodiQ.Count; i++)
				NodiQ[i - 1].Hprec = NodiQ[i - 1].H;
		}

		/// <summary>
		/// Warm start: the next setQini begins from these solved flows instead of the default.
		/// </summary>
		public void AssegnaTrattiQini()
		{
			for (int i = 1; i <= Tratti.Count; i++)
				Tratti[i-1].Qini=Tratti[i-1].Q;
		}

		/// <summary>
		/// Clears the set Q of hydrant nodes only; Qidr is left as it was.
		/// </summary>
		public void AzzeraQIdranti()
        {
			// Azzera la portata idraulica negli idranti
			for (int i = 1; i <= NodiQ.Count; i++)
				if (NodiQ[i - 1].accessorio==1)
					NodiQ[i - 1].Q = 0;
		}

		/// <summary>
		/// Hydrant flow is coeffIdr * sqrt(H - z); for example coeffIdr=2 and H-z=25 give Qidr=10.
		/// A pressure of zero or below gives 0 and is logged.
		/// </summary>
		public void AssegnaPortateIdranti()
		{
			// Assegna la portata agli idranti in funzione della pressione
			for (int i = 1; i <= NodiQ.Count; i++)
				if (NodiQ[i - 1].accessorio == 1) 
				{
					double P= NodiQ[i - 1].H - NodiQ[i - 1].z;
					if (P > 0)
					{
						NodiQ[i - 1].Qidr = NodiQ[i - 1].coeffIdr * System.Math.Sqrt(P);
						addLog("Idrante:" + NodiQ[i - 1].num.ToString() + " P=" + P.ToString("0.##") + " Q=" + NodiQ[i - 1].Qidr.ToString("0.##"));
					}
					else
					{
						addLog("Pressione negativa all'idrante:" + NodiQ[i - 1].num.ToString() + " P=" + P.ToString("0.##"));
						NodiQ[i - 1].Qidr =0;
					}

				}
		}

		# endregion

		#region CALCOLATE

		/// <summary>
		/// Allocates only when matA10 is still null, then clears and refills both matrices from
		/// node and pipe numbers. The matrices are also printed to the log row by row.
		/// </summary>
		public bool MakeIncidenza()
		{
			if (object.Equals(matA10, null))
			{
                np = Tratti.Count;
                nn = NodiQ.Count;
                no = NodiH.Count;
                matA12 = new Matrix(np, nn);
				matA10 = new Matrix(np, no);
			}
			matA10.clear();
			matA12.clear();

			//===========A12==================================
			// Node cols Tratti rows
			for (int iNodo = 1; iNodo <= nn; iNodo++)
			{
				TNodo nodo = NodiQ[iNodo - 1];
				for (int iTratto = 1; iTratto <= np; iTratto++)
				{
					TTratto tratto = Tratti[iTratto - 1];
					// The else-if means a pipe whose two ends are the same node gets only -1.
					if (tratto.num1 == nodo.num)
						matA12.set(iTratto, iNodo, -1);
					else if (tratto.num2 == nodo.num)
						matA12.set(iTratto, iNodo, +1);
				}
			}

            addLog("########## MATRICE A12 [" + np.ToString() + "x" + nn.ToString() + "]");

			for (int i = 1; i <= np; i++)
			{
                string sss = ""; 
				for (int j = 1; j <= nn; j++)
					sss+=matA12.get(i,j).ToString("0")+" ";
				addLog(i.ToString("000") + ": " + sss);
			}
			addLog("##########");

			//===========A10==================================
			// Node cols Tratti rows
			for (int iNodo = 1; iNodo <= no; iNodo++)
			{
				TNodo nodo = NodiH[iNodo - 1];
				for (int iTratto = 1; iTratto <= np; iTratto++)
				{
					TTratto tratto = Tratti[iTratto - 1];
					if (tratto.num1 == nodo.num)
						matA10.set(iTratto, iNodo, -1);
					else if (tratto.num2 == nodo.num)
						matA10.set(iTratto, iNodo, +1);
				}
			}

            addLog("########## MATRICE A10 [" + np.ToString() + "x" + no.ToString() + "]");
			for (int i = 1; i <= np; i++)
			{
				string sss = "";
				for (int j = 1; j <= no; j++)
					sss += matA10.get(i, j).ToString("0") + " ";
				addLog(i.ToString("000") + ": " + sss);
			}
			addLog("##########");
            return true;
		}


		/// <summary>
		/// Formulas 0 and 1 use a squared-flow loss; Formula 2 uses the pipe's own coeff_a.
		/// </summary>
		public void AssegnaN()
		{
			for (int i = 1; i <= Tratti.Count; i++)
				if (Formula == 0) // Colebrook
					Tratti[i - 1].N = 2;
				else if (Formula == 1) // Kutter-Stricler
					Tratti[i - 1].N = 2;
				else if (Formula == 2)  // Epanet
					Tratti[i - 1].N = Tratti[i - 1].coeff_a;
		}

		/// <summary>
		/// Returns false at the first demand node whose change from Hprec, as a percentage of
		/// |Hprec|, exceeds epsMax. For example, H=51 and Hprec=50 give 2%, which fails for
		/// epsMax=1.
		/// </summary>
		public bool ConfrontaH(double epsMax)
		{
			bool bOK = true;
			for (int i = 1; i <= NodiQ.Count; i++)
			{
				double deltaMM = Math.Abs(NodiQ[i - 1].H - NodiQ[i - 1].Hprec);
				double deltaPerc = deltaMM / Math.Abs(NodiQ[i - 1].Hprec) * 100;
                if(deltaPerc>epsMax)
                {
                    bOK = false;
                    break;
                }
			}
			return bOK;
		}
		/// <summary>
		/// The order matters. AssegnaN must run before NR_Nodi, which divides by N. Qd must be
		/// spread before the node balance reads it. CalcolaPerditeCarico needs the R values and
		/// heads left by the last iteration.
		/// </summary>
		public void Calculate()
		{
			addLog("->Calculate()");
			IsCalc = false;
			check();
            if (IsIdranti && CalcIdranti)
                AzzeraNodiHprec();

            addLog("############################## DATI DI INPUT");
            addLog( "Numero di nodiH: " + NodiH.Count);
			for (int i = 1; i <= NodiH.Count; i++)
			{
                string sXYZ = NodiH[i - 1].x.ToString("0.##")+","+ NodiH[i - 1].y.ToString("0.##") + "," + NodiH[i - 1].z.ToString("0.##");
				addLog("NodoH('"+NodiH[i-1].linkName + "'): n" +NodiH[i-1].num.ToString() + " " + NodiH[i-1].H.ToString()+ " ->("+sXYZ+")");
			}

			double QE = 0;
			addLog("Numero di nodiQ: " + NodiQ.Count);
			for (int i = 1; i <= NodiQ.Count; i++)
			{
				TNodo nodo = NodiQ[i - 1];
				string isIdr="";
                string sXYZ = nodo.x.ToString("0.##") + "," + nodo.y.ToString("0.##") + "," + nodo.z.ToString("0.##");
				if (nodo.accessorio==1)
					isIdr = " [idrante]";

				// Sums only the set node Q; distributed flows are logged separately below.
				QE+=nodo.Q;
				addLog("NodoQ('" + nodo.linkName + "'): n" +nodo.num.ToString()+" "+nodo.Q.ToString()+" ->(" + sXYZ + ")"+ isIdr);
			}

			addLog("Portata erogata ai nodi: " + ExtConvert.ToString(QE, 4));

			addLog("Numero di tratti: " + Tratti.Count);
			for (int i = 1; i <= Tratti.Count; i++)
			{
				
				addLog("Tratto('"+ Tratti[i - 1].linkName + "'): t"+Tratti[i-1].num.ToString() + " n" + Tratti[i-1].num1.ToString() 
					+ " n" + Tratti[i - 1].num2.ToString() + " eps=" + Tratti[i - 1].eps.ToString("0.######")
					+ " a=" + Tratti[i - 1].coeff_a.ToString("0.##")
					+ " b=" + Tratti[i - 1].coeff_b.ToString("0.##")
					+ " L=" + Tratti[i - 1].L.ToString("0.##")
					);
			}

			addLog("Numero di idranti: " + getNumIdranti());
			addLog("Numero di valvole: " + nValvole);
			addLog("Numero di pompe: " + nPompe);
			addLog("Formula: " + _ListofFormulaEx[Formula]);


			double S=getSumQNodi();
            int Nq= getNumQNodi();
            double SQ=getSumQTratti();
            int Nd=getNumQTratti();
			addLog("Portata concentrate in " + Nq.ToString()+ " nodi: " + S.ToString("0.##"));
			addLog("Portata distribuite in " + Nd.ToString() + " tratti e riportate nei nodi: "+SQ.ToString("0.##"));
			addLog("Portata erogata totale: " + (S+SQ).ToString("0.##"));

			
			addLog("###########################################");

			// Assegna N cioè l'esponente = 2 formula Colebrook; =a  Epanet
			AssegnaN();

			// Calcola la portata distribuita riallocata sui nodi
			AssegnaPortateDistribuiteAiNodi();

			// Esegue il calcolo con geometria,materiali,dispositivi
			CalcolaStart();

            // Controlli sulle perdite di carico reti e pompe
            CalcolaPerditeCarico();

			addLog("#RISULTATI PORTATE NEI TRATTI");
			for (int i = 1; i <= Tratti.Count; i++)
			{
				addLog("Tratto " + i.ToString() + ": Q[l/s]=" + Tratti[i - 1].Q.ToString("0.####"));
			}

			IsCalc = true;
			addLog("<-Calculate()");
		}

		/// <summary>
		/// Esegue il calcolo delle portate nei tronchi e delle quote piezometriche nei nodi
		/// </summary>
		public void CalcolaStart()
		{
			// Always rebuilds the matrices, so a network changed since the last run is picked up.
			addLog("->CalcolaStart()");
			int i, j;
			// When the limit is reached the loop simply ends and the last flows are used, with no
			// error.
			int max = 200;// Numero massimo di iterazioni
			double eps = 1.0e-100; // scarto
			double OldEps = eps;
			double tQ = 1.0e-100;
			double QPrec = tQ;
			TNodo Nodo = null;
			TTratto Tratto = null;
			np = Tratti.Count;
			nn = NodiQ.Count;
			no = NodiH.Count;
			addLog("Numero massimo di iterazioni: " + max.ToString());
			addLog("Precisione: " + precisione.ToString());

			// Matrice per la memorizzazione dei precedenti valori delle portate
			addLog("Crea matrici");
			// Holds the flows of the previous iteration for the deviation test.
			Matrix matQPrec = new Matrix(np, 1, 0.1);
			// New matrices are created here, so MakeIncidenza skips its own allocation and only
			// fills them.
			matA12 = new Matrix(np, nn);
			matA10 = new Matrix(np, no);
			matb = new Matrix(nn, 1);
			matx = new Matrix(np, 1);
			matA = new Matrix(nn, nn);
			matInvA = new Matrix(nn, nn);
			matQd = new Matrix(nn, 1);			

			// Colleziono le tratti in cui il nodo entra ed esce. Segno il segno

			// Aggiorna la matrciue di incidenza
			if (!MakeIncidenza())
				throw new NotImplementedException();

            // Throws on isolated nodes or flowless dead ends before any iteration.
            checkIncidenza();

			// Inizializza le portate di partenza
			{
				addLog("Inizializza le portate iniziali Q=A");
				for (i = 1; i <= np; i++)
				{
					Tratti[i - 1].setQini();
					addLog("Tratto " + i.ToString() + "=" + Tratti[i - 1].Q.ToString("0.######"));
				}
			}


			// Ciclo di calcoli iterativi
			for (i = 1; i <= max; i++)
			{
				addLog("--------------- Iterazione: " + i.ToString());
				NR_Nodi();
				OldEps = eps;
				eps = 0;
				// eps becomes the largest |Q - previous Q| over all pipes in this iteration.
				for (j = 1; j <= np; j++)
				{
					QPrec = Tratti[j - 1].Q;
					tQ = matQPrec.get(j, 1);
					if (Math.Abs(QPrec - tQ) > eps)
						eps = Math.Abs(QPrec - tQ);
				}
				addLog("Scarto: " + eps.ToString("0.########"));
				addLog("Scarto%: " + Math.Abs(eps - OldEps).ToString("0.########"));
				// The exit tests how much the largest deviation changed, not its size, and never
				// before the third iteration. For example, deviations 0.0102 and then 0.0101
				// differ by 0.0001, which is below 0.001, so the loop stops.
				if (Math.Abs(eps - OldEps) < precisione && i > 2)
				{
					addLog("=====> Scarto OK uscita all'iterazione: " + i.ToString());
					break;
				}
				addLog("Aggiorna portate");
				for (j = 1; j <= np; j++)
					matQPrec.set(j, 1, Tratti[j - 1].Q);
			}

			// Calcolo delle portate in i nodi
			addLog("Calcola le portate nei nodi a Q.P. nota");
			// Fixed-head nodes get a Q in the node-flow scale: the flow of pipes ending there
			// minus the flow of pipes starting there.
			for (i = 1; i <= no; i++)
			{
				Nodo = NodiH[i - 1];
				Nodo.Q = 0;
				for (j = 1; j <= np; j++)
				{
					Tratto = Tratti[j - 1];
					if (matA10.get(j, i) == 1)
						Nodo.Q += Tratto.Q * 1000;
					else if (matA10.get(j, i) == -1)
						Nodo.Q -= Tratto.Q * 1000;
				}
			}

			addLog("Controllo congruenza dispositivi");
			ControlloCongruenzaDispositivi();

			addLog("<-CalcolaStart()");
		}

        /// <summary>
        /// Controlla il Q.P. valvole e le curve pompe dopo aver fatto il calcolo principale
        /// </summary>
		public void ControlloCongruenzaDispositivi()
        {

        }

        /// <summary>
        /// Terminale è un nodo stradale latogluale ad un tratto
        /// </summary>
        public bool isNodoTerminale(int k)
        {
            // k is a column of matA12, so only demand nodes are checked. The result is true when
            // exactly one pipe touches the node, whatever the sign.
            int n1 = 0;
            int n2 = 0;
            for (int i = 1; i <= matA12.getR(); i++)
			{
				if (matA12.get(i, k) == -1)
					n1++;
				else if (matA12.get(i, k) == 1)
					n2++;
			}

			return (n1 + n2) == 1;
		} 

		/// <summary>
		/// Calcola il delta dissipato nella pompa
		/// </summary>
		/// <param name="Q"></param>
		/// <returns></returns>
		public double GetDYPompa(double Q, point2D[] curvaPompa)
        {
            // Returns the pump's head as a negative number (a gain), or 0 where the model gives
            // none. The curve length chooses the model: one point gives a parabola, three points a
            // fitted power law, and any other count linear pieces.
            int i;
            double DY=0;
            double a,b,Qr;
            double Qmin;
            double Qmax = 0;
            double Hmax=0;
            double Hmin=0;
            DY = 0;
			
			// setError throws, so a null curve stops the calculation here.
			if(curvaPompa==null)
				setError("Errore interno: curva pompa");
			// The single point is taken as the head at its flow, and the shut-off head is set 4/3
			// above it. For example, point (20, 30): Hmax=40, a=(40-30)/0.02²=25000,
			// Qmax=sqrt(40/25000)=0.04; Q=0.02 gives DY=-(40-25000*0.0004)=-30, and beyond 0.04 it
			// gives 0.
			if (curvaPompa.Length==1)
            {
				// Interpolazione a due rami
				Hmax = curvaPompa[0].y * 1.3333333333333335;
                a = (Hmax - curvaPompa[0].y) / Math.Pow(curvaPompa[0].x/1000, 2);
                Qmax = Math.Sqrt(Hmax / a);        // Portata a H=0
                Qr = Math.Abs(Q);
                if (Qr > Qmax)
                    DY = 0;
                else
                    DY = -(Hmax - a * Math.Pow(Qr, 2));

			}
			else if(curvaPompa.Length==3)
            {
                Qr = Math.Abs(Q);
				try
				{
					// coef is read as head = coef[0] + coef[1]*Q^coef[2], with coef[3] as the flow
					// past which the pump gives nothing. A null result leaves DY at 0, and an
					// exception returns 0.
					double[] coef = ExtMath.Regression.Power3(curvaPompa[0], curvaPompa[1], curvaPompa[2]);
					if (coef != null )
					{
						if (Qr > coef[3])
							DY = 0;
						else
							DY = -(coef[0] + coef[1] * Math.Pow(Qr, coef[2]));

					}
				}
				catch 
                {
                    return 0;
				}
			}
			else
			{             
                
				// Pompa a curva composita
				Qr = Math.Abs(Q);
                // Flows beyond the last curve point throw. Flows below the first point find no
                // segment and return 0.
                if(Qr> curvaPompa[curvaPompa.Length-1].x/1000)
                    setError("Errore interno: pompa insufficiente per la portata [l/s]: "+ (Qr*1000).ToString("0.##"));

				if (Qr <= curvaPompa[curvaPompa.Length - 1].x/1000)
				{
					// Linear interpolation on the segment containing Qr. For example, points
					// (0,50), (10,40), (20,20) and Q=0.015 fall on the second segment: 40 +
					// 0.005*(20-40)/0.01 = 30, returned as -30.
					for (i = 1; i < curvaPompa.Length; i++)
					{
						if (Qr >= curvaPompa[i - 1].x/1000 && Qr <= curvaPompa[i].x / 1000)
						{
							DY = -(curvaPompa[i - 1].y +(Qr- curvaPompa[i - 1].x/1000) * (curvaPompa[i].y - curvaPompa[i - 1].y) / (curvaPompa[i].x / 1000 - curvaPompa[i - 1].x / 1000));
							return DY;
						}
					}
				}
			}

            return DY;
		}

        /// <summary>
        /// Ritorna un nodo o null se difetto dalla matrice A12
        /// </summary>
        public TNodo GetNodo(int num)
        {
            // Returns null for a number in neither list; callers here use the result without a
            // null test.
            for (int i = 1; i <= NodiQ.Count; i++)
                if (NodiQ[i - 1].num == num)
                    return NodiQ[i - 1];

            for (int i = 1; i <= NodiH.Count; i++)
                if (NodiH[i - 1].num == num)
                    return NodiH[i - 1];

            return null;
        }

        /// <summary>
        /// Controlla la coerenza delel perdite di carico dei tratti
        /// </summary>
		public void CalcolaPerditeCarico()
        {
            // Runs after the iterations and uses the R and N from the last GetInvA11 and AssegnaN
            // calls.
            addLog("#CONTROLLO PERDITE DI CARICO");
            for (int i=1;i<=Tratti.Count;i++)
            {
                TTratto tratto= Tratti[i-1];
                tratto.DYc = 0;
                tratto.dY = 0;
				TNodo nodo1 = GetNodo(tratto.num1);
				TNodo nodo2 = GetNodo(tratto.num2);
				// DYc = R*|Q|^N, left at 0 when R or Q is zero.
				if (tratto.R != 0 && tratto.Q != 0)
                    tratto.DYc = tratto.R * Math.Pow(Math.Abs(tratto.Q), tratto.N);
				if (tratto.tipoDispositivo == 0)
                { 
                    tratto.dY = tratto.DYc;
                }
                else if (tratto.tipoDispositivo == 1 && ((tratto.valvD > 0 && tratto.valvK != 0)|| tratto.DYdisp>0))
                {
                    {
                        // Valve loss grows with Q² and falls with valvD⁴. A valve with no
                        // valvD/valvK and a DYdisp not above 0 keeps dY at 0.
                        tratto.DYkdisp = tratto.valvK * Math.Pow(Math.Abs(tratto.Q), 2) / ((19.62 * Math.Pow(Math.PI, 2)) / (4 * 4) * Math.Pow(tratto.valvD, 4));
                        tratto.dY = tratto.DYc + tratto.DYkdisp + tratto.DYdisp;
                    }
                }
                else if (tratto.tipoDispositivo == 2)
                {
                    // GetDYPompa gives a negative head, so DYdisp is the positive pump head and
                    // the net dY is the pipe loss minus that head.
                    tratto.DYdisp = -GetDYPompa(tratto.Q, tratto.curvaPompa);
                    tratto.dY = tratto.DYc - tratto.DYdisp;
                }

				// Throws only when the computed loss exceeds the node head difference by more than
				// 0.1; a smaller loss passes. For example, dY=5.3 against a difference of 5.15
				// fails.
				if (Math.Abs(tratto.dY) - Math.Abs(nodo1.H - nodo2.H) > 0.1)
                {
					addLog("CONTROLLO Perdita di carico: tratto: ('" + Tratti[i - 1].linkName + "'): t" + tratto.num.ToString() + " n" + Tratti[i - 1].num1.ToString()
					+ " n" + Tratti[i - 1].num2.ToString() + " " + tratto.dY.ToString("0.##") + " invece di" + Math.Abs(nodo1.H - nodo2.H).ToString());
                    throw new Exception("Errore di congruenza rete nel tratto: " + tratto.linkName);

				}

				addLog("Tratto: ('" + Tratti[i - 1].linkName + "'): t" + tratto.num.ToString() + " n" + Tratti[i - 1].num1.ToString()
					+ " n" + Tratti[i - 1].num2.ToString() 
					+ " H1=" + nodo1.H.ToString("0.##")
					+ " H2=" + nodo2.H.ToString("0.##")
					+ " DH=" + tratto.dY.ToString("0.##")
					+" Q=" + (tratto.Q * 1000).ToString("0.##")
					+ " L=" + tratto.L.ToString("0.##")
					);
            }
		}

/// <summary>
/// Esegue il metodo iterativo di Newton-Raphson
/// </summary>
public bool NR_Nodi()
		{
			// One gradient step. It builds the flow correction from the current Q and the known
			// heads, forms the node balance b and the matrix A from A12 weighted by GetInvA11/N,
			// and solves for the demand-node heads H. It then sets each pipe's new Q from the old
			// Q and the head differences.
			addLog("->NR_Nodi()");
			double B, S, S1,S2;
            double DYDisp = 0;
            addLog("prepara matrice X");
            // Per pipe: the known head term A10*H0 and any valve or pump head, both scaled by
            // GetInvA11, plus the current Q.
            for (int j = 1; j <= np; j++)
            {
				B = 0;
				for (int i = 1; i <= no; i++)
				{
					B += (GetA10(j, i)) * NodiH[i - 1].H;
				}

                B *= GetInvA11(j);
                DYDisp = 0;
                if (Tratti[j - 1].tipoDispositivo == 1)
                {
                    DYDisp = Tratti[j - 1].valvDY * GetInvA11(j);
                }

                if (Tratti[j - 1].tipoDispositivo == 2)
                {
                    DYDisp += GetDYPompa(Tratti[j - 1].Q, Tratti[j - 1].curvaPompa) * GetInvA11(j);
                }
                B +=DYDisp;
                B += Tratti[j - 1].Q;
                matx.set(j, 1, B);
            }
			
			addLog("prepara matrice b");
			// Projects that vector onto the demand nodes through A12, each pipe weighted by 1/N.
			for (int j = 1; j <= nn; j++)
			{
				B = 0;
				for (int i = 1; i <= np; i++)
					B += matx.get(i, 1) * (GetA12(i, j) * GetInvN(i));

				matb.set(j, 1, B);
			}

			//prepara matrice b
			for (int j = 1; j <= nn; j++)
			{
				// Adds each node's demand (Q + Qd + Qidr, divided by 1000 to match the pipe flow
				// scale) minus the net pipe flow into the node under the current Q.
				S = 0;
				for (int i = 1; i <= np; i++)
					S += GetA12(i, j) * Tratti[i - 1].Q;

				B = matb.get(j, 1);
				matb.set(j, 1, B + (NodiQ[j - 1].Q + NodiQ[j - 1].Qd+ NodiQ[j - 1].Qidr) / 1000 - S);
			}

			// Dopo aver messo le incognite a primo membro cambio il segno
			for (int j = 1; j <= nn; j++)
			{
				// The sign flips after the terms are moved to the other side.
				S = -matb.get(j, 1);
				matb.set(j, 1, S);
			}

			addLog("prepara matrice A");

			//prepara matrice A
			for (int j = 1; j <= nn; j++)
			{
				// A[j,i] sums GetInvA11/N over the pipes joining nodes j and i. A row that stays
				// all zero means a demand node with no pipes and throws, since A could not be
				// inverted.
				bool bNulla = true;
				for (int i = 1; i <= nn; i++)
				{
					double perc;
					S = 0;
					perc = ((double)((j - 1) * nn + i) / (double)(nn * nn)) * 100;
					for (int k = 1; k <= np; k++)
					{
						try
						{
							double hvi = GetA12(k, i);
							if (hvi != 0)
							{
								B = GetInvA11(k) * GetInvN(k);
								S += B * GetA12(k, j) * hvi;
							}
						}
						catch
						{
							throw new Exception("Err_Internal: prepare matrix A");
						}
					}
					if (S!= 0)
						bNulla = false;
					matA.set(j, i, S);
				}

				if (bNulla)
					throw new Exception("Err_Internal: all zero in matrix A");
			}
			// Inverto la matrice A
			addLog("inverti matrice A");
			try
			{
				// Any failure of the inversion is rethrown as a generic internal error.
				matInvA.Inv(matA);
			}
			catch
			{
				throw new Exception("Err_Internal: inverse matrix A");
			}

			// Calcola la matrice H
			addLog("calcola matrice H=InvA/b");
			// H = InvA * b. A NaN in the inverse is rejected as an inconsistent network.
			for (int j = 1; j <= nn; j++)
			{
				S = 0;
				for (int i = 1; i <= nn; i++)
				{
				    double aij = matInvA.get(j, i);
					if (Double.IsNaN(aij))
						throw new Exception("Err_Internal: rete incongruente NaN");

					S += aij * matb.get(i, 1);
				}
				NodiQ[j - 1].H = S;
			}

			// Calcola i delta dei tronchi [dH]=[A12]*[H]
			addLog("calcola matrice X");
			// Known-head term plus valve and pump heads, taken at the old Q; the new demand-node
			// heads are added in the next loop.
			for (int j = 1; j <= np; j++)
			{
				S = 0;
				for (int i = 1; i <= no; i++)
				{
					S+=(GetA10(j, i))*NodiH[i-1].H;
				}
                if (Tratti[j - 1].tipoDispositivo == 1)
                {
                    S += Tratti[j - 1].valvDY;
                }


                if (Tratti[j - 1].tipoDispositivo == 2)
                {
                    S += GetDYPompa(Tratti[j - 1].Q, Tratti[j - 1].curvaPompa);
                }




				matx.set(j, 1, S);
			}

			// Calcola i delta dei tronchi [dH]=[A12]*[H]
			for (int j = 1; j <= np; j++)
			{
				S = 0;
				for (int i = 1; i <= nn; i++)
				{
					S += GetA12(j, i) * NodiQ[i-1].H;
				}
				matx.set(j, 1, matx.get(j, 1) + S);
			}



			// Calcola i delta dei tronchi [dH]=[A12]*[H]
			for (int j = 1; j <= np; j++)
			{
				// Scales each head difference by GetInvA11/N. GetInvA11 recomputes R from the
				// current Q, which has not changed yet.
				S = GetInvN(j) * GetInvA11(j);
				matx.set(j, 1, S * matx.get(j, 1));
			}


			addLog("calcola matrice Q");
			//				1  /   1
			//	Nuove Q=  (1-- )* ---* matx
			//				n  /  A11
			for (int j = 1; j <= np; j++)
			{
				// New Q = (1 - 1/N)*Q - matx; for example N=2, Q=0.01 and matx=0.002 give
				// 0.005-0.002=0.003.
				S = 1 - GetInvN(j);
				S1 = Tratti[j - 1].Q;
				Tratti[j - 1].Q = S * S1;
				S2 = Tratti[j - 1].Q;
				Tratti[j - 1].Q = S2 - matx.get(j, 1);
			}

			addLog("<-NR_Nodi()");
			return true;
		}

		/// <summary>
		/// Recomputes the pipe's R for the current Q and returns 1/(R*|Q|^(N-1) + valve term +
		/// fitting term). The denominator grows with the loss slope, so pipes carrying more flow
		/// weigh less in A. As a side effect it updates tratto.R.
		/// </summary>
		public double GetInvA11(int i)
		{
			double tr;
			double ui;
			double S2 = 0;
			double DYKdisp = 0;			
			TTratto tratto = Tratti[i - 1];
			tr = tratto.Q;
			try
			{
				// Formula 0 first derives ui from |Q| and the inner diameter with a fixed
				// constant; a zero inner diameter throws instead of dividing.
				if (Formula == 0)
				{
					// Divide per zero se il diametro interno è uguale a zero
					if ((3.1667253948185113E-06 * (tratto.D-2*tratto.spess)) != 0)
						ui = (4 * Math.Abs(tr)) / (3.1667253948185113E-06 * (tratto.D - 2 * tratto.spess));
					else
						throw new Exception("Err_Internal");

					double eps;
					// Below 2300 the friction factor is 64/ui; above it, a closed form uses the
					// relative roughness eps/(D-2*spess).
					if (ui < 2300)
					{
						eps = 64 / ui;
					}
					else
					{
						double alpha = 0.25 * Math.Pow(Math.Log10((3.71 * (tratto.D - 2 * tratto.spess)) / tratto.eps), -2);
						eps = alpha * Math.Pow(1 + 4 / (ui * tratto.eps / (tratto.D - 2 * tratto.spess)), 2);
					}

					if (eps <= 0)
						throw new Exception("Err_Lambda");

					// R = 8*factor*L / (π²·9.81·Di⁵), so that R*Q² gives the pipe loss.
					double p2 = Math.Pow(Math.PI, 2);
					// Colebrook-Darcy
					tratto.R = (eps * 8) / (p2 * 9.81 * (Math.Pow(tratto.D - 2 * tratto.spess, 5))) * tratto.L;
				}
				else if (Formula == 1)
					tratto.R = 10.294 / (tratto.eps * tratto.eps) * tratto.L / Math.Pow(tratto.D - 2 * tratto.spess, 5.33);
				else if (Formula == 2)
				{
					// R scales linearly with eps and L, with coeff_b as the exponent of the inner
					// diameter.
					tratto.R = tratto.eps * Math.Pow(tratto.D - 2 * tratto.spess, tratto.coeff_b)*tratto.L;
				}
			}
			catch
			{ throw new Exception("Err_Internal"); }

            /// Contributo dovuto a: coefficiente di moltiplicazione della portata nella formula della perdita di carico
            /// serve per tener conto delle diverse formule
			double IvA11 = Math.Pow(Math.Abs(tr), tratto.N - 1);

			// Contributo dovuto al'accessorio compensato
			if (tratto.tipoDispositivo==1 && (tratto.valvD > 0 && tratto.valvK != 0))
				DYKdisp = tratto.valvK * Math.Abs(tr) / ((19.62 * Math.Pow(Math.PI, 2)) / (4 * 4) * Math.Pow(tratto.valvD, 4));

			// Contributo dovuto al'accessorio conico in condotta
			if (tratto.tipoDispositivo == 0 && tratto.Kv > 0)
				S2 = tratto.Kv * Math.Abs(tr) / ((19.62 * Math.Pow(Math.PI, 2)) / (4 * 4) * Math.Pow(tratto.D, 4));

			// Contributo dovuto alla perdita di percorso
			IvA11 = 1 / (tratto.R * IvA11 + DYKdisp + S2);
			
			// The valve and fitting terms are linear in |Q|, so they match the Q² losses used in
			// CalcolaPerditeCarico.
			return IvA11;
		}

		/// <summary>
		/// Entries are only -1, 0 or +1, so the int cast loses nothing.
		/// </summary>
		public int GetA12(int i, int j)
		{
			return (int)matA12.get(i, j);
		}

        public int GetA10(int i, int j)
        {
            return (int)matA10.get(i, j);
        }

        /// <summary>
        /// Infinite when N is still 0, which is why AssegnaN must run first.
        /// </summary>
        public double GetInvN(int i)
        {
            double invn = 1 / Tratti[i - 1].N;
            return invn;
        }

        /// <summary>
        /// Works on matrix positions: tratto is a row and nodo a NodiQ column, not node numbers.
        /// </summary>
        public bool isCondottaLinkToNodo(int tratto, int nodo)
		{
			int mij = (int)matA12.get(tratto, nodo);
			return (mij != 0);
		}
		#endregion

	}
}
