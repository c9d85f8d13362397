/*
 * Models a plane frame of nodes, members, elastic supports, member and nodal loads, sections and
 * load combinations, and solves it by the stiffness method. The Add* methods fill the lists.
 * AssegnaCodici numbers each node's free degrees of freedom and copies them into every member's
 * codici. CalcolaStruttura assembles the global stiffness A. CalcolaCombinazione then builds the
 * load vector Y for each active load condition, solves it and adds the factored member results.
 * Many "current" fields (asta, nodo1, L, cosa, sina, p1, FM1 and more) are shared scratch state:
 * GetGeometriaAsta, GetCarichiAsta, GetSforziAsta or GetSpostamentiAsta must run before GetK,
 * GetS0, GetMomento and the other helpers that read them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
	/// <summary>
	/// Summary description for Struct2D.
	/// </summary>
	public class Struct2D
	{
		/* Struttura dati */

		// -----------------------------------------------------------------------
		//              Informazioni generali sulla struttura
		// -----------------------------------------------------------------------
		// --> Nodi
		public List<Nodo> Nodi;

		// --> Aste
		public List<Asta> Aste;

		// --> Vincoli elastici
	   	public List<VincoloElastico> VincoliElastici;

		// --> Carichi applicati distribuiti sulle aste
		public List<CaricoAsta> CarichiAste;

		// --> Carichi applicati ai nodi
		public List<CaricoNodo> CarichiNodi;

		// --> Proprietà geometriche
		public List<SezioneAsta> Sezioni;

		// -----------------------------------------------------------------------
		//                 Combinazioni di carico
		// -----------------------------------------------------------------------
		public List<CombinazioneCarico> CombinazioniCarico;

		/// <summary>
		/// Never returns: every call leaves the caller by an Exception whose message is the Err
		/// member's name, so the lines after a SetError call run only when it was not reached.
		/// </summary>
		public void SetError(Err errCode)
		{
		throw new Exception(errCode.ToString());
		}

		// -----------------------------------------------------------------------
		//   Nodi
		// -----------------------------------------------------------------------
	public class Nodo
	{
		public int num;			// numero programma del nodo
		public tVincolo vincolo;	// tipo del vincolo
		public double x, y;		// coordinate del nodo
		/// <summary>
		/// Equation codes: -1 means not yet numbered (set here and by ResetMatrici), 0 means the
		/// component is fixed, and a positive value is the 1-based row of A, Y and X for that
		/// component.
		/// </summary>
		public int eqfi;		// numero dell'equazione associata allo spostamento fi
		public int equ;			// numero dell'equazione associata allo spostamento u
		public int eqv;			// numero dell'equazione associata allo spostamento v
		public double M;		// momento flettente risultante
		public double T;		// componente tangenziale
		public double N;		// componente normale
		public double fi;		// componente di rotazione
		public double u;		// componente di spostamento lungo x
		public double v;		// componente di spostamento lungo y

		/// <summary>
		/// The -1 codes let AssegnaCodici tell this node apart from nodes that already received
		/// equation numbers.
		/// </summary>
		public Nodo(int num,double x,double y,tVincolo vincolo)
		{
			this.num = num;
			this.x = x;
			this.y = y;
			this.vincolo = vincolo;
			eqfi = equ = eqv = -1;
		}

	}

		// -----------------------------------------------------------------------
		//   Vincoli elastici
		// -----------------------------------------------------------------------
		public class VincoloElastico
		{
			public int nodo;		// nodo a cui è collegato il vincolo elastico
			public double kx;		// rigidezza nodale alla traslazione lungo X [daN/cm]
			public double ky;		// rigidezza nodale alla traslazione lungo Y [daN/cm]
			public double kz;		// rigidezza nodale alla rotazione

			/// <summary>
			/// nodo holds a node number (Nodo.num), resolved through GetCodeNodo; CalcolaStruttura
			/// adds each nonzero stiffness to the diagonal of A at the node's matching equation.
			/// </summary>
			public VincoloElastico(int _nodo,double _kx,double _ky,double _kz)
			{
				nodo = _nodo;
				kx = _kx;
				ky = _ky;
				kz = _kz;
			}
		}

		// -----------------------------------------------------------------------
		//   Carichi applicati distribuiti sulle aste
		// -----------------------------------------------------------------------
		public class CaricoAsta
		{
			public int asta;		// numero di asta a cui è applicato il carico
			public double p1;		// intensità del carico normale all'estremo 1
			public double p2;		// intensità del carico normale all'estremo 2
			public double qt;		// intensità del carico tangenziale
			public double dist;		// eccentricità del carico
			public double F;		// deformazione termica
			public int cc;			// condizione di carico di appartenenza

			/// <summary>
			/// asta is the 1-based position of the member in Aste, as FindCaricoAsta compares it
			/// with the loop index. p1 and p2 choose the load shape in GetS0, qt feeds GetS1, and
			/// cc is a load condition from 1 to 10.
			/// </summary>
			public CaricoAsta(int _asta,double _p1,double _p2,double _qt,double _dist,double _F,int _cc)
			{
				asta = _asta;
				p1 = _p1;
				p2 = _p2;
				qt = _qt;
				dist = _dist;
				F = _F;
				cc = _cc;
			}
		}

		// -----------------------------------------------------------------------
		//   Carichi applicati ai nodi
		// -----------------------------------------------------------------------
		public class CaricoNodo
		{
			public int nodo;		// numero di nodo a cui è applicato il carico
			public double Fx;		// carico nodale proiettato sull'asse X
			public double Fy;		// carico nodale proiettato sull'asse Y
			public double Mz;		// momento di incastro nel nodo (Mz)
			public int cc;			// condizione di carico di appartenenza

			/// <summary>
			/// nodo is a node number. CalcolaCombinazione adds Mz, Fy and Fx straight into Y at the
			/// node's rotation, v and u equations.
			/// </summary>
			public CaricoNodo(int _nodo,double _Fx,double _Fy,double _Mz,int _cc)
			{
				nodo = _nodo;
				Fx = _Fx;
				Fy = _Fy;
				Mz = _Mz;
				cc = _cc;
			}
		}

		// -----------------------------------------------------------------------
		//   Aste
		// -----------------------------------------------------------------------
		public class Asta
		{
		public enum tAsta {sez_cost,sez_costw,sez_var,sez_varw};
		public tAsta tipo;	// tipo di asta
		public int nodo1;	// nodo iniziale
		public int nodo2;	// nodo finale
		/// <summary>
		/// sez is a 1-based index into Sezioni (GetGeometriaAsta reads Sezioni[sez - 1]); nodo1 and
		/// nodo2 hold node numbers, not list positions.
		/// </summary>
		public int sez;		// tipologia
		// Matrice di connettività
		  public int[] codici = new int[6];
		// Caratterizzazione di asta
		  public double[] sforzi = new double[6];
		  /// <summary>
		  /// codici and spostamenti are ordered fi1, v1, u1, fi2, v2, u2, and sforzi is ordered M1,
		  /// T1, N1, M2, T2, N2, as AssegnaCodici and GetSforziAsta read them.
		  /// </summary>
		  public double[] spostamenti = new double[6];

		  public Asta(int nodo1,int nodo2,int sez)
		  {
			tipo = tAsta.sez_cost;
			this.nodo1 = nodo1;
			this.nodo2 = nodo2;
			this.sez = sez;
			for (int i=0;i<6;i++)
			   {
				codici[i] = 0;
				sforzi[i] = spostamenti[i] = 0;
			   }
		  }
		  public void setCodici(int c1,int c2,int c3,int c4,int c5,int c6)
		  {
			codici[0] = c1;
			codici[1] = c2;
			codici[2] = c3;
			codici[3] = c4;
			codici[4] = c5;
			codici[5] = c6;
		  }

		  /// <summary>
		  /// 1-based accessor: c runs from 1 to 6, and getCodice(4) returns the rotation code of
		  /// end 2.
		  /// </summary>
		  public int getCodice(int c)
		  {
			return codici[c - 1];
		  }

		}

		// -----------------------------------------------------------------------
		//   Dati geometrici
		// -----------------------------------------------------------------------
		public class SezioneAsta
		{
			public double J;	// momento d'inerzia
			public double A;	// area della sezione

			public SezioneAsta(double J,double A)
			{
				this.J = J;
				this.A = A;
			}
		}

		// -----------------------------------------------------------------------
		//   Combinazioni di carico
		// -----------------------------------------------------------------------
		public class CombinazioneCarico
		{
			/// <summary>
			/// Each slot holds the factor for load condition slot+1. The solver and GetCarichiAsta
			/// read only the first ten, and a factor of 0 skips that condition entirely.
			/// </summary>
			public double[] valori = new double[20];

			public CombinazioneCarico(double c1,double c2,double c3,double c4,double c5,double c6,double c7,double c8,double c9,double c10)
			{
				valori[0] = c1;
				valori[1] = c2;
				valori[2] = c3;
				valori[3] = c4;
				valori[4] = c5;
				valori[5] = c6;
				valori[6] = c7;
				valori[7] = c8;
				valori[8] = c9;
				valori[9] = c10;
			}
		}




		// -----------------------------------------------------------------------
		//   oggetti correnti
		// -----------------------------------------------------------------------
	public Asta asta;
	public CaricoAsta caricoAsta;
	public CaricoNodo caricoNodo;
	/// <summary>
	/// These current objects are overwritten as a side effect by most lookup methods, so their
	/// value depends on the last such call.
	/// </summary>
	public Nodo nodo;
	public Nodo nodo1;
	public Nodo nodo2;
	public SezioneAsta sez;

		// -----------------------------------------------------------------------
		//   Matrici utilizzate per il calcolo
		// -----------------------------------------------------------------------
	public Matrix A;		// Matrice di rigidezza globale
	/// <summary>
	/// A, B, Y and X stay null until CalcolaStruttura sizes them to Neq; Calcola uses that null
	/// state to decide whether to rebuild. The Matrix objects are indexed from 1 throughout this
	/// class.
	/// </summary>
	public Matrix B;		// Inversa di A
	public Matrix Y;		// Termine noto
	public Matrix X;		// Risultato (= B * Y)
	public Matrix Omega;	// Matrice di rotazione
	public Matrix OmegaT;	// Matrice di rotazione trasposta
	public Matrix K;		// Matrice di rigidezza globale dell'asta
	public Matrix Aux66;	// matrice ausiliaria
	public Matrix W;		// matrice di rotazione di rigidezza di asta
	public Matrix S0;		// matrice delle sollecitazioni data dai carichi applicati sull'asta
	public Matrix S1;		// matrice delle sollecitazioni data dai carichi termici sull'asta
	public Matrix R0;		// matrice ausiliaria S0 ruotata
	public Matrix R1;		// matrice ausiliaria S1 ruotata
	public Matrix Aux61;	// matrice ausiliaria
	public Matrix S01;		// matrice ausiliaria  (= S0 + S1)
	public Matrix v;		// matrice degli spostamenti di asta
	public Matrix eta;		// matrice degli spostamenti di asta, ruotata
	public Matrix Sforzi;	// matrice degli sforzi nell'asta

		public bool bLogActive = true;
		/// <summary>
		/// Holds a single entry, so addLog(msg, flag) accepts only flag 1.
		/// </summary>
		public bool[] logFlags = new bool[1] { true };

		/// <summary>
		/// Created only when the constructor receives true.
		/// </summary>
		public List<string> log = null;  // il log files

		/// <summary>
		/// Path that saveLog writes to.
		/// </summary>
		public string logfile = "";

		// -----------------------------------------------------------------------
		//   Costruttore
		// -----------------------------------------------------------------------
		public Struct2D(bool bLog)
		{
			bAssegnaCodici = false;
			FE = 2850000;
			combo = null;

			Nodi = new List<Nodo>();
			VincoliElastici = new List<VincoloElastico>();
			Aste = new List<Asta>();
			CarichiAste = new List<CaricoAsta>();
			CarichiNodi = new List<CaricoNodo>();
			Sezioni = new List<SezioneAsta>();
			CombinazioniCarico = new List<CombinazioneCarico>();

			A = B = Y = X = null;

			Omega = new Matrix(6, 6);
			OmegaT = new Matrix(6, 6);
			K = new Matrix(6, 6);
			Aux61 = new Matrix(6, 1);
			Aux66 = new Matrix(6, 6);
			W = new Matrix(6, 6);
			Sforzi = new Matrix(6, 1);
			S01 = new Matrix(6, 1);
			S0 = new Matrix(6, 1);
			S1 = new Matrix(6, 1);
			R0 = new Matrix(6, 1);
			R1 = new Matrix(6, 1);
			v = new Matrix(6, 1);
			eta = new Matrix(6, 1);

		bLogActive = bLog;
		if (bLog)
		   log = new List<string>();
		}

		// -----------------------------------------------------------------------
		//   gestione del LOG
		// -----------------------------------------------------------------------
		private void addLog(string msg)
		{
		  if(bLogActive) 
		  {
			log.Add(msg);
		  }
		}
		private void addLog(string msg, int flag)
		{
		  // flag is 1-based into logFlags.
		  if(bLogActive && logFlags[flag - 1]) 
		  {
			log.Add(msg);
		  }
		}
		public void saveLog()
		{
		if(bLogActive)
		   {
			// File.WriteAllLines replaces any existing file content with the current log.
			File.WriteAllLines(logfile, log.ToArray());
		   }
		}
		// -----------------------------------------------------------------------
		//   Estrae il codice di equazione cui è associato lo spostamento
		//   di un determinato nodo, per tutti e tre i gradi di liberta.
		//   Nodo = numero del nodo
		//   nEq# = numero dell'equazione
		// -----------------------------------------------------------------------
	public void GetNEqFromNodo(int nodo,ref int nEq1,ref int nEq2,ref int nEq3)
	{
		// Scans every member and, for each one whose end node has number nodo, copies that end's
		// nonzero codes, so a later member overwrites an earlier one. A result of -1 means either
		// that no member touches the node or that the component is fixed (code 0). nEq1 is
		// rotation, nEq2 is v and nEq3 is u. Each GetGeometriaAsta call moves the current member
		// fields.
		int code;

	nEq1 = nEq2 = nEq3 = -1;

		for(code=1;code<=Aste.Count;code++)
		   {
		asta = (Asta)Aste[code - 1];
		GetGeometriaAsta(code);
			if (nodo1.num == nodo)
			   {
				if (asta.codici[0] != 0) nEq1 = asta.codici[0];
				if (asta.codici[1] != 0) nEq2 = asta.codici[1];
				if (asta.codici[2] != 0) nEq3 = asta.codici[2];
			   }
			else if (nodo2.num == nodo)
				 {
				if (asta.codici[3] != 0) nEq1 = asta.codici[3];
				if (asta.codici[4] != 0) nEq2 = asta.codici[4];
				if (asta.codici[5] != 0) nEq3 = asta.codici[5];
				 }
		   }

	}

		// -----------------------------------------------------------------------
		//   Cerca il carico sull'asta di indice asta e condizione di carico cc
		// -----------------------------------------------------------------------
		public int FindCaricoAsta(int asta, int cc)
		{
		// Returns the 0-based index of the first load matching both member position and condition,
		// or -1. A second load with the same pair is never found.
		CaricoAsta ca;
		int i;

		 for(i=0;i<CarichiAste.Count;i++)
		 {
			ca = (CaricoAsta)CarichiAste[i];
			if((ca.asta == asta) && (ca.cc == cc)) return i;
		 }
		return -1;
		}

		// -----------------------------------------------------------------------
		//   Carica il carico nodale di indice nodo e condizione di carico cc
		// -----------------------------------------------------------------------
		public int FindCaricoNodo(int nodo, int cc)
		{
		CaricoNodo cn;
		int i;

		 for(i=0;i<CarichiNodi.Count;i++)
		 {
			cn = (CaricoNodo)CarichiNodi[i];
			if((cn.nodo == nodo) && (cn.cc == cc)) return i;
		 }

		return -1;
		}

		// -----------------------------------------------------------------------
		//   calcola le sollecitazioni di incastro perfetto su un'asta a seguito
		//   di un carico di intensità 'p' uniformemente ripartito
		// -----------------------------------------------------------------------
	public double GetS0U(int i, double L, double p)
	{
	// Fixed-end actions for a uniform load, in the order M1, T1, N1, M2, T2, N2. With p=10 and
	// L=6: M1=-30, T1=30, M2=30, T2=30, and both axial terms are 0.
	double s0u;

	   switch (i)
	   {
		case 1:
			 s0u = -(p * L * L) / 12.0;
			 break;
		case 2:
			 s0u = (p * L) / 2.0;
			 break;
		case 3:
			 s0u = 0;
			 break;
		case 4:
			 s0u = (p * L * L) / 12.0;
			 break;
		case 5:
			 s0u = (p * L) / 2.0;
			 break;
		case 6:
			 s0u = 0;
			 break;
		default: s0u = 0;
			 break;
		}
	return s0u;
	}

		// -----------------------------------------------------------------------
		//   calcola le sollecitazioni di incastro perfetto su un'asta a seguito
		//   di un carico di intensità 'p' triangolare a contorno sinistro nullo
		// -----------------------------------------------------------------------
	public double GetS0Ts(int i, double L, double p)
	{
	// Triangular load with its larger share at end 1: end 1 gets 0.35pL and pL²/20, end 2 gets
	// 0.15pL and pL²/30. With p=10 and L=6: M1=-18, T1=21, M2=12, T2=9, and the shears add up to
	// pL/2=30.
	double s0ts;

		switch (i)
		{
		case 1:
			 s0ts = -(p * L * L) / 20.0;
			 break;
		case 2:
			 s0ts = 0.35 * p * L;
			 break;
		case 3:
			 s0ts = 0;
			 break;
		case 4:
			 s0ts = (p * L * L) / 30.0;
			 break;
		case 5:
			 s0ts = 0.15 * p * L;
			 break;
		case 6:
			 s0ts = 0;
			 break;
		default:
			 s0ts = 0;
			 break;
		}
	return s0ts;
	}

		// -----------------------------------------------------------------------
		//   calcola le sollecitazioni di incastro perfetto su un'asta a seguito
		//   di un carico di intensità 'p' triangolare a contorno destro nullo
		// -----------------------------------------------------------------------
	public double GetS0Td(int i, double L, double p)
	{
	// Mirror of GetS0Ts, with the larger share at end 2. With p=10 and L=6: M1=-12, T1=9, M2=18,
	// T2=21.
	double s0ts;

		switch (i)
		{
		case 1:
			 s0ts = -(p * L * L) / 30.0;
			 break;
		case 2:
			 s0ts = 0.15 * p * L;
			 break;
		case 3:
			 s0ts = 0;
			 break;
		case 4:
			 s0ts = (p * L * L) / 20.0;
			 break;
		case 5:
			 s0ts = 0.35 * p * L;
			 break;
		case 6:
			 s0ts = 0;
			 break;
		default:
			 s0ts = 0;
			 break;
		}
	return s0ts;
	}

		// -----------------------------------------------------------------------
		//   calcola le sollecitazioni di incastro perfetto su un'asta a seguito
		//   dei carichi nelle classiche quattro possibili configurazioni:
		//   (uniforme,triangolare,triangolare,trapezoidale)
		// -----------------------------------------------------------------------
	public double GetS0(int i)
	{
	// Reads the current p1, p2 and L, so GetGeometriaAsta and GetCarichiAsta must have run. Equal
	// ends give a uniform load; a zero end gives a pure triangle; otherwise the load splits into a
	// uniform part plus a triangle of the difference. Every sign combination reaches one branch.
	// Example: p1=2, p2=5, L=6, i=1 gives -6 from the uniform part plus -3.6 from Td(3), so -9.6.
	double s0 = 0;

		if ((p1 == p2) /* carico uniforme */)
	s0 = GetS0U(i, L, p1);
	else
	if ((p1 > p2) && (p2 == 0) /* triangoloare */)
	   s0 = GetS0Ts(i, L, p1);
	else
	if ((p1 < p2) && (p2 == 0) /* triangoloare */)
	   s0 = GetS0Ts(i, L, p1);
	else
	if ((p2 > p1) && (p1 == 0) /* triangoloare */)
	   s0 = GetS0Td(i, L, p2);
	else
	if ((p2 < p1) && (p1 == 0) /* triangoloare */)
	   s0 = GetS0Td(i, L, p2);
	else
	if ((p2 > p1) && (p1 > 0) /* trapezoidale */)
	   s0 = GetS0U(i, L, p1) + GetS0Td(i, L, p2 - p1);
	else
	if ((p2 < p1) && (p1 < 0) /* trapezoidale */)
	   s0 = GetS0U(i, L, p1) + GetS0Td(i, L, p2 - p1);
	else
	if ((p2 > p1) && (p1 < 0) && (p2 > 0) /* trapezoidale */)
	   s0 = GetS0U(i, L, p1) + GetS0Td(i, L, -p1 + p2);
	else
	if ((p1 > p2) && (p2 > 0) /* trapezoidale */)
	   s0 = GetS0U(i, L, p2) + GetS0Ts(i, L, p1 - p2);
	else
	if ((p1 < p2) && (p2 < 0) /* trapezoidale */)
	   s0 = GetS0U(i, L, p2) + GetS0Ts(i, L, p1 - p2);
	else
	if ((p1 > p2) && (p2 < 0) && (p1 > 0) /* trapezoidale */)
	   s0 = GetS0U(i, L, p2) + GetS0Ts(i, L, p1 - p2);

	return s0;
	}


		// -----------------------------------------------------------------------
		//   calcola le sollecitazioni di incastro perfetto su un'asta a seguito
		//   delle temperature applicate
		// -----------------------------------------------------------------------
	public double GetS1(int i)
	{
	// Places half of qt·L on each axial slot (3 and 6) and zero elsewhere. With qt=4 and L=6, both
	// axial entries are 12.
	double s1;
		switch (i)
		{
		case 1:
			 s1 = 0;
			 break;
		case 2:
			 s1 = 0;
			 break;
		case 3:
			 s1 = qt * L / 2;
			 break;
		case 4:
			 s1 = 0;
			 break;
		case 5:
		 s1 = 0;
		 break;
	case 6:
		 s1 = qt * L / 2;
		 break;
	default:
		 s1 = 0;
		 break;
	}
	return s1;
	}

		// -----------------------------------------------------------------------
		//   calcola in modo nemerico i valori della matrice di rigidezza
		//   della generica asta
		// -----------------------------------------------------------------------
	public double GetK(int i, int j)
	{
		// Each entry is RigC·FE·(J or area)/L^RigEspL. The axial rows 3 and 6 use the area, the
		// bending rows use J. For example, K(1,1)=4·FE·J/L, K(2,2)=12·FE·J/L³ and
		// K(3,3)=FE·area/L.
		if (i == 3 || i == 6) return (RigC[i-1, j-1] * FE * area) / Math.Pow(L, RigEspL[i-1, j-1]);
		else return (RigC[i-1, j-1] * FE * J) / Math.Pow(L, RigEspL[i-1, j-1]);
	}

		/// <summary>
		/// Linear load of the current condition at distance z. With p1=2, p2=5, L=6 and z=3 it
		/// gives 3.5.
		/// </summary>
		public double GetQz(double z)
		{
			return (p2 - p1) / L * z + p1;
		}
		/// <summary>
		/// Same interpolation over p1t and p2t, the totals across all active conditions gathered by
		/// GetCarichiAsta.
		/// </summary>
		public double GetQzt(double z)
		{
			return (p2t - p1t) / L * z + p1t;
		}
		/// <summary>
		/// Cubic Hermite interpolation of the transverse displacement. At z=0 only f0 survives and
		/// gives the end-1 value; at z=L only f2 survives and gives the end-2 value. locale selects
		/// the local values Fv1l and Fv2l or the global Fv1 and Fv2, while the rotation terms take
		/// Ffi1 and Ffi2 in either mode.
		/// </summary>
		public double GetSpostamentoV(double z, bool locale)
		{
		double f, f0, f1, f2, f3;
		double _Fv1;
		double _Fv2;
		double _Ffi1;
		double _Ffi2;

	if (locale == true) 
	   {
		_Fv1 = Fv1l;
		_Fv2 = Fv2l;
		_Ffi1 = Ffi1;
		_Ffi2 = Ffi2;
	   }
	else 
	   {
		_Fv1 = Fv1;
		_Fv2 = Fv2;
		_Ffi1 = Ffi1;
		_Ffi2 = Ffi2;
	   }

    f0 = (1 - (3 * z * z) / (L * L) + (2 * (z * z * z)) / (L * L * L)) * _Fv1;
    f1 = (z - (2 * z * z) / L + (z * z * z) / (L * L)) * _Ffi1;
    f2 = ((3 * z * z) / (L * L) - (2 * (z * z * z)) / (L * L * L)) * _Fv2;
    f3 = (-z * z / L + (z * z * z) / (L * L)) * _Ffi2;
    f = f0 + f1 + f2 + f3;
    return f;
		}

		public double GetSpostamentoU(double z, bool locale)
		{
		double _Fu1;
		double _Fu2;

	if (locale == true) 
	   {
		_Fu1 = Fu1l;
		_Fu2 = Fu2l;
	   }
	else 
	   {
		_Fu1 = Fu1;
		_Fu2 = Fu2;
	   }

	// Linear interpolation: at z=L/2 it returns the mean of the two end values.
	return (1 - z / L) * _Fu1 + (z / L) * _Fu2;
	}


		/// <summary>
		/// Starts from the end-1 shear FT1 and subtracts the trapezoid integral of the load from 0
		/// to z in ten slices. tipo 0 uses the current condition and any other value uses the
		/// totals. A uniform load of 2 up to z=5 gives FT1-10; z=0 returns FT1 directly.
		/// </summary>
		public double GetTaglio(double z, int tipo)
		{
			double tg, tgp, dz, zz0, y1, y2, x1, x2, ym;
			int i, nstep = 10;

		if (z == 0) return FT1;

		dz = z / 10;
		tgp = FT1;
		for (i=0;i<nstep;i++)
		   {
			zz0 = i * dz;
			y1 = ((i + 1) * dz);
			if (tipo == 0)
			   {
			x1 = GetQz(zz0);
			x2 = GetQz(y1);
			   }
			else
			   {
			x1 = GetQzt(zz0);
			x2 = GetQzt(y1);
			   }
			tg = (x1 + x2) * dz / 2;
			tgp = tgp - tg;
		   }

		return tgp;
		}

		public double GetSforzoNormale(double z, int tipo)
		{
		// Returns the end-1 axial force for every z and tipo.
		return FN1;
		}

		/// <summary>
		/// Gives each node codes in the order fi, v, u, using a running counter cn.
		/// </summary>
		public void AssegnaCodici()
		{
		int i,j;
		bool bOk;
		int cn = 0;

		addLog("Assegna codici: fvu");
		for (i = 1; i <= Nodi.Count; i++)
		   {
			nodo = (Nodo)Nodi[i - 1];
			bOk = false;
			for (j = 1; j <= Aste.Count; j++)
			   {
				GetGeometriaAsta(j);
				// The match compares the member end's list position (_nodo1/_nodo2) with nodo.num.
				// Codes are copied only when that end node already holds numbers (eqfi not -1),
				// and bOk then skips fresh numbering.
				if (_nodo1 == nodo.num)
				   {
					if (nodo1.eqfi != -1)
					   {
					nodo.eqfi = nodo1.eqfi;
					nodo.eqv = nodo1.eqv;
					nodo.equ = nodo1.equ;
					bOk = true;
					   }
				   }
				if (_nodo2 == nodo.num)
				   {
					if (nodo2.eqfi != -1)
					   {
					nodo.eqfi = nodo2.eqfi;
					nodo.eqv = nodo2.eqv;
					nodo.equ = nodo2.equ;
					bOk = true;
					   }
				   }
			   }
		if(bOk == false)
		{
			// The three digits of the constraint name flag fi, v and u as fixed (code 0); the free
			// components take consecutive numbers. Example: a first node v000 gets 1, 2, 3, then a
			// node v100 gets fi=0, v=4, u=5, leaving cn=5.
			switch (nodo.vincolo)
			   {
				case tVincolo.v000 /* libero */ :
				 nodo.eqfi = cn + 1;
				 nodo.eqv = cn + 2;
				 nodo.equ = cn + 3;
				 cn = cn + 3;
				 break;
				case tVincolo.v100 /* appoggiato */:
				 nodo.eqfi = 0;
				 nodo.eqv = cn + 1;
				 nodo.equ = cn + 2;
				 cn = cn + 2;
				 break;
				case tVincolo.v110 /* incastro */:
				 nodo.eqfi = 0;
				 nodo.eqv = 0;
				 nodo.equ = cn + 1;
				 cn = cn + 1;
				 break;
				case tVincolo.v111 /* incastro completo */:
				 nodo.eqfi = 0;
				 nodo.eqv = 0;
				 nodo.equ = 0;
				 break;
				case tVincolo.v010 /* cerniera sliitamento Sx (v = 0) */:
				 nodo.eqfi = cn + 1;
				 nodo.eqv = 0;
				 nodo.equ = cn + 2;
				 cn = cn + 2;
				 break;
				case tVincolo.v001 /* cerniera sliitamento Dx (u = 0) */:
				 nodo.eqfi = cn + 1;
				 nodo.eqv = cn + 2;
				 nodo.equ = 0;
				 cn = cn + 2;
				 break;
				case tVincolo.v011 /* incastro scorrimento v */:
				 nodo.eqfi = cn + 1;
				 nodo.eqv = 0;
				 nodo.equ = 0;
				 cn = cn + 1;
				 break;
				case tVincolo.v101 /* incastro scorrimento u */:
				 nodo.eqfi = 0;
				 nodo.eqv = cn + 1;
				 nodo.equ = 0;
				 cn = cn + 1;
				 break;
			   }
		}
		   }

		//  ----  associa ad ogni asta  il numero di equazione
		addLog("ASSOCIA AD OGNI ASTA I NUMERI DI EQUAZIONE");
		for (i = 1; i <= Aste.Count; i++)
		   {
			asta = (Asta)Aste[i - 1];
			GetGeometriaAsta(i);
			// A member's codes are the end nodes' codes in the order fi1, v1, u1, fi2, v2, u2;
			// CalcolaStruttura reads them to scatter stiffness into A.
			asta.setCodici(nodo1.eqfi, nodo1.eqv, nodo1.equ, nodo2.eqfi, nodo2.eqv, nodo2.equ);
		addLog("Asta[" + i.ToString() + "]: " + asta.codici[0].ToString() + "|"
												  + asta.codici[1].ToString() + "|"
												  + asta.codici[2].ToString() + "|"
												  + asta.codici[3].ToString() + "|"
												  + asta.codici[4].ToString() + "|"
												  + asta.codici[5].ToString());
		   }
		for (i = 1; i <= Nodi.Count; i++)
		   {
			addLog("Nodo[" + i.ToString() + "]: vincolo=" + ((Nodo)Nodi[i - 1]).vincolo.ToString());
		   }
		// Makes CalcolaStruttura skip renumbering until ResetMatrici or Reset clears the flag.
		bAssegnaCodici = true;
		}

		// -----------------------------------------------------------------------
		//  Risoluzione sistemi di equazioni algebriche lineari
		// -----------------------------------------------------------------------
	public void RisolviSistema()
	{
		try
		   {
		// Solves X = inv(A)·(-Y). Y is negated in place, so after this call it holds the opposite
		// of what was assembled. Any exception from the Matrix calls is turned into Err.Matrix by
		// SetError, which throws again.
		B.Inv(A); 		// Inversione di matrice
		Y.prod(- 1); 	// Si esegue l'opposto della matrice dei colonna
		X.mult(B, Y); 	// Si esegue il prodotto di matrici
		   }
		catch
		   {
			SetError(Err.Matrix);
		   }
	}

		// -----------------------------------------------------------------------
		//  Calcolo dei valori delle matrici del sistema fondamentale
		// -----------------------------------------------------------------------
	public void CalcolaStruttura()
	{
	int i, j, c;

	addLog("#CALCOLA STRUTTURA");

		if (!bAssegnaCodici)  AssegnaCodici();

	// The equation count is the largest code on any member, so the numbering from AssegnaCodici
	// must have no gaps above it.
	Neq = 0;
	for (i = 1; i <= Aste.Count; i++)
	{
	asta = (Asta)Aste[i - 1];
		for (c = 1; c <= 6; c++)
		   {
			if (asta.codici[c - 1] > Neq)
		Neq = asta.codici[c - 1];
		   }
	}

		// With no free component anywhere, there is nothing to solve and SetError throws.
		if (Neq == 0)
		  SetError(Err.EqZero);

		//  ï¿½ stabilita la dimensione delle matrici del sistema fondamentale
		addLog("Numero di nodi: " + Nodi.Count.ToString());
		addLog("Numero di aste: " + Aste.Count.ToString());
		addLog("Numero di equazioni: " + Neq.ToString());
	A = new Matrix(Neq, Neq, 0);

	B = new Matrix(Neq, Neq);
	Y = new Matrix(Neq, 1, 0);
	X = new Matrix(Neq, 1);
		if (A == null || B == null || Y == null || X == null)
		   {
			SetError(Err.Memory);
		   }
		addLog("Creazione matrice di rigidezza globale");
	//  ï¿½ calcolata la matrice di rigidezza
	for (i = 1; i <= Aste.Count; i++)
	   {
		asta = (Asta)Aste[i - 1];
		GetGeometriaAsta(i);

		for (c = 1; c <= 6; c++)
		   {
		asta.spostamenti[c - 1] = 0;
		asta.sforzi[c - 1] = 0;
		   }

	// Omega rotates the six end components using the current member's cosa and sina; the rotation
	// entries stay 1 and OmegaT is its transpose. W = OmegaT·K·Omega is the member stiffness in
	// global axes.
	Omega.set(1, 1, 1);
	Omega.set(2, 2, cosa); Omega.set(2, 3, -sina);
	Omega.set(3, 2, sina); Omega.set(3, 3, cosa);
	Omega.set(4, 4, 1);
	Omega.set(5, 5, cosa); Omega.set(5, 6, -sina);
	Omega.set(6, 5, sina); Omega.set(6, 6, cosa);

	OmegaT.set(1, 1, 1);
	OmegaT.set(2, 2, cosa);  OmegaT.set(2, 3, sina);
	OmegaT.set(3, 2, -sina); OmegaT.set(3, 3, cosa);
	OmegaT.set(4, 4, 1);
	OmegaT.set(5, 5, cosa);  OmegaT.set(5, 6, sina);
	OmegaT.set(6, 5, -sina); OmegaT.set(6, 6, cosa);

		for (j = 1; j <= 6; j++)
		   {
			for (c = 1; c <= 6; c++)
		  K.set(j, c, GetK(j, c));
		   }

	Aux66.mult(K, Omega);
	W.mult(OmegaT, Aux66);

		// Scatter step: W(j,c) is added to A(p,q) only when both codes are nonzero. A member with
		// codes (0,0,0,1,2,3) touches only the block A(1..3,1..3), from W rows and columns 4 to 6.
		for (j = 1; j <= 6; j++)
		   {
		int p = asta.codici[j - 1];
		if (p != 0) 
		   {
		  for (c = 1; c <= 6; c++)
		  {
		  int q = asta.codici[c - 1];
		  if (q != 0)
			 {
			double tmp1 = A.get(p, q);
			double tmp2 = W.get(j, c);
				A.set(p, q, tmp1 + tmp2);
			 }
		  }
		   }//fine if
		   }//fine for j
	   }//fine for asta

		// &&& VINCOLI ELASTICI &&&
	for (i = 1; i <= VincoliElastici.Count; i++)
	   {
		VincoloElastico ve = (VincoloElastico)VincoliElastici[i - 1];
		c = GetCodeNodo(ve.nodo);
		// The support's node number must exist in Nodi, otherwise Err.Internal is thrown.
		if (c <= 0)
		   {
		SetError(Err.Internal);
		   }
		nodo = (Nodo)Nodi[c - 1];

		// Spring stiffness goes on the diagonal of the matching free equation; a fixed component
		// (code 0) ignores it.
		if (ve.kx != 0)
		  if (nodo.equ != 0)
			 {
			double tmp_a = A.get(nodo.equ, nodo.equ);
			double tmp_b = ve.kx;
		A.set(nodo.equ, nodo.equ, tmp_a + tmp_b);
			 }

		if (ve.ky != 0)
		  if (nodo.eqv != 0)
			 {
			double tmp_a = A.get(nodo.eqv, nodo.eqv);
			double tmp_b = ve.ky;
		A.set(nodo.eqv, nodo.eqv, tmp_a + tmp_b);
			 }

		if (ve.kz != 0)
		  if (nodo.eqfi != 0)
			 {
			double tmp_a = A.get(nodo.eqfi, nodo.eqfi);
			double tmp_b = ve.kz;
		A.set(nodo.eqfi, nodo.eqfi, tmp_a + tmp_b);
			}
	   }
	addLog(A.ToString("A (rigidezza globale)"));
	}

		// -----------------------------------------------------------------------
		//  Calcolo dei valori delle matrici del sistema fondamentale
		//  delle caratteristiche di sollecitazione.
		// -----------------------------------------------------------------------
	public void CalcolaCombinazione(int nc)
	{
	int i, j, c, p, q;
	double c1, c2, tmp1, tmp2;

	addLog("#CALCOLA COMBINAZIONE: " + nc.ToString());
		c1 = c2 = tmp1 = tmp2 = 0;

		// nc is 1-based; 0 or a value above the number of combinations throws BadCombo.
		if (nc == 0 || nc > CombinazioniCarico.Count)
		 {
			SetError(Err.BadCombo);
		 }
	addLog("Azzera le matrici");
	Y.clear();

	// Pulizia di tutti i valori relativi alla combinazione precedente
	addLog("Azzera sforzi e spostamenti relativi alla precedente combinazione di carico");
	// Member results are reset here because the loop below accumulates them with +=.
	for (i = 1; i <= Aste.Count; i++)
	   {
		for (j = 1; j <= 6; j++)
		   {
			asta = (Asta)Aste[i - 1];
			asta.sforzi[j - 1] = 0;
			asta.spostamenti[j - 1] = 0;
		   }
	   }

	//  ï¿½ calcolata la matrice Y del sistema fondamentale
	addLog("Imposta i nuovi valori delle matrici");
	combo = (CombinazioneCarico)CombinazioniCarico[nc - 1];
		// Superposition loop: each condition with a nonzero factor is solved on its own, and its
		// member results are added times the factor. With factors 1.3 and 1.5 on conditions 1 and
		// 2, sforzi becomes 1.3·S(1)+1.5·S(2).
		for (this.Fcc = 1; Fcc <= 10; ++this.Fcc)
		{
	addLog("CONDIZIONE DI CARICO: " + this.Fcc.ToString());
			if (combo.valori[Fcc - 1] != 0)
			{
			this.Omega.clear();
			this.OmegaT.clear();
			this.S0.clear();
			this.R0.clear();
			// Y is cleared for every condition, so each solve sees only that condition's loads.
			this.Y.clear();
			this.S1.clear();
			this.R1.clear();

				for (i = 1; i <= Aste.Count; i++)
				   {
					asta = (Asta)Aste[i - 1];
					GetGeometriaAsta(i);
					GetCarichiAsta(i, this.Fcc);

		this.Omega.set(1, 1, 1);
		this.Omega.set(2, 2, cosa); this.Omega.set(2, 3, -sina);
		this.Omega.set(3, 2, sina); this.Omega.set(3, 3, cosa);
		this.Omega.set(4, 4, 1);
		this.Omega.set(5, 5, cosa); this.Omega.set(5, 6, -sina);
		this.Omega.set(6, 5, sina); this.Omega.set(6, 6, cosa);

		this.OmegaT.set(1, 1, 1);
		this.OmegaT.set(2, 2, cosa);  this.OmegaT.set(2, 3, sina);
		this.OmegaT.set(3, 2, -sina); this.OmegaT.set(3, 3, cosa);
		this.OmegaT.set(4, 4, 1);
		this.OmegaT.set(5, 5, cosa);  this.OmegaT.set(5, 6, sina);
		this.OmegaT.set(6, 5, -sina); this.OmegaT.set(6, 6, cosa);

					for (j = 1; j <= 6; j++)
					   {
		this.S0.set(j, 1, this.GetS0(j));
					   }
		// Fixed-end actions are rotated to global axes with OmegaT and added into Y at the
		// member's free codes.
		R0.mult(this.OmegaT, this.S0);
					for (j = 1; j <= 6; j++)
					   {
					p = asta.codici[j - 1];
						if (p != 0)
						{
						c1 = this.Y.get(p, 1);
						c2 = R0.get(j, 1);
						this.Y.set(p, 1, c1 + c2);
						}
					   }
					for (j = 1; j <= 6; j++)
					   {
		this.S1.set(j, 1, this.GetS1(j));
					   }
		  R1.mult(this.OmegaT, this.S1);

					for (j = 1; j <= 6; j++)
					   {
					p = asta.codici[j - 1];
						if (p != 0)
						{
						c1 = this.Y.get(p, 1);
						c2 = R1.get(j, 1);
						this.Y.set(p, 1, c1 + c2);
						}
					   }
				   }//fine ciclo for di asta

	//  Gestione dei carichi nodali
	addLog("-Aggiunge nel vettore dei termini noti le eventuali forze nodali");
		for (i = 1; i <= CarichiNodi.Count; i++)
		   {
			int code_1 = 0, code_2 = 0, code_3 = 0;

			caricoNodo = (CaricoNodo)CarichiNodi[i - 1];
			if (caricoNodo.cc == this.Fcc)
			   {

				// Nodal loads are added by component: Mz to the rotation equation, Fy to v and Fx
				// to u. A fixed component returns -1 and is skipped.
				GetNEqFromNodo(caricoNodo.nodo, ref code_1, ref code_2, ref code_3);

				if (code_1 != (- 1))
				   {
					if (caricoNodo.Mz != 0)
					 {
					c1 = this.Y.get(code_1, 1);
					this.Y.set(code_1, 1, c1 + caricoNodo.Mz);
					 }
				   }

				if (code_2 != (- 1))
				   {
					if (caricoNodo.Fy != 0)
					 {
					c1 = this.Y.get(code_2, 1);
					this.Y.set(code_2, 1, c1 + caricoNodo.Fy);
					 }
				   }

				if (code_3 != (- 1))
				   {
					if (caricoNodo.Fx != 0)
					 {
					c1 = this.Y.get(code_3, 1);
					this.Y.set(code_3, 1, c1 + caricoNodo.Fx);
					 }
				   }
			   }//fine if caricoNodo
		   }//fine for caricoNodo


	//  ï¿½ risolto il sistema
	addLog("-Risolve il sistema");
	this.RisolviSistema();
	addLog(X.ToString("X"));
	addLog("-Recupera gli spostamenti e gli sforzi nelle singole aste");

	//  ï¿½ calcolato il vettore X degli sforzi
					for (i = 1; i <= Aste.Count; i++)
					   {
					   addLog("Asta[" + i.ToString() + "]");
					asta = (Asta)Aste[i - 1];
					GetGeometriaAsta(i);
					GetCarichiAsta(i, this.Fcc);

	this.Omega.set(1, 1, 1);
	this.Omega.set(2, 2, cosa); this.Omega.set(2, 3, -sina);
	this.Omega.set(3, 2, sina); this.Omega.set(3, 3, cosa);
	this.Omega.set(4, 4, 1);
	this.Omega.set(5, 5, cosa); this.Omega.set(5, 6, -sina);
	this.Omega.set(6, 5, sina); this.Omega.set(6, 6, cosa);
			   
					// v takes the global displacements from X, with 0 for fixed components; eta =
					// Omega·v is the same vector in member axes.
					for (j = 1; j <= 6; j++)
					   {
						p = asta.codici[j - 1];
						if (p != 0)
						v.set(j, 1, X.get(p, 1));
						else
						v.set(j, 1, 0);
					   }

				eta.mult(this.Omega, v);

					// spostamenti accumulate the global vector v, not the rotated eta.
					asta.spostamenti[0] += v.get(1, 1) * combo.valori[Fcc - 1];
					asta.spostamenti[1] += v.get(2, 1) * combo.valori[Fcc - 1];
					asta.spostamenti[2] += v.get(3, 1) * combo.valori[Fcc - 1];
					asta.spostamenti[3] += v.get(4, 1) * combo.valori[Fcc - 1];
					asta.spostamenti[4] += v.get(5, 1) * combo.valori[Fcc - 1];
					asta.spostamenti[5] += v.get(6, 1) * combo.valori[Fcc - 1];

					for (j = 1; j <= 6; j++)
					   {
					for (c = 1; c <= 6; c++)
						K.set(j, c, GetK(j, c));
					   }
				addLog(this.K.ToString("K"));
					for (j = 1; j <= 6; j++)
					   {
					   this.S0.set(j, 1, this.GetS0(j));
					   }
					for (j = 1; j <= 6; j++)
					   {
					   this.S1.set(j, 1, this.GetS1(j));
					   }
				// Member end forces in local axes are the fixed-end actions S0+S1 plus K·eta; each
				// is scaled by the condition's factor before being added.
				this.S01.add(this.S0, this.S1);
				this.Aux61.mult(this.K, eta);
				this.Sforzi.add(this.S01, this.Aux61);
					   
					for (j = 1; j <= 6; j++)
					   {
					double tmp_2 = this.Sforzi.get(j, 1) * this.combo.valori[this.Fcc - 1];
					asta.sforzi[j - 1] += tmp_2;
					   }
				  }//fine ciclo for Aste.count
			}//fine if die condizione di carico > 0
	  }//fine for cc = 10

	//  ï¿½ calcolato il vettore degli spostamenti totali nei rispettivi nodi delle strutture
	addLog("#CALCOLA GLI SPOSTAMENTI TOTALI DEGLI ESTREMI NEI RISPETTIVI NODI");
		// Copies the accumulated end displacements onto the nodes. spostamenti come from X through
		// the node's shared codes, so every member meeting at a node writes the same values; a
		// node on no member keeps its old ones.
		for (i = 1; i <= Aste.Count; i++)
		   {
		asta = (Asta)Aste[i - 1];
			c = GetCodeNodo(asta.nodo1);
			if (c == 0) SetError(Err.Internal);
		nodo1 = (Nodo)Nodi[c - 1];
			c = GetCodeNodo(asta.nodo2);
			if (c == 0) SetError(Err.Internal);
		nodo2 = (Nodo)Nodi[c - 1];

		nodo1.fi = asta.spostamenti[0];
		nodo1.v  = asta.spostamenti[1];
		nodo1.u  = asta.spostamenti[2];
		nodo2.fi = asta.spostamenti[3];
		nodo2.v  = asta.spostamenti[4];
		nodo2.u  = asta.spostamenti[5];
		addLog("Asta[" + i.ToString() + "]: fvu=" + nodo1.fi.ToString("E") + "|" 
												  + nodo1.v.ToString("E") + "|" 
												  + nodo1.u.ToString("E") + "|" 
												  + nodo2.fi.ToString("E") + "|" 
												  + nodo2.v.ToString("E") + "|" 
												  + nodo2.u.ToString("E"));
		   }
		for (i = 1; i <= Nodi.Count; i++)
		   {
			addLog("Nodo[" + i.ToString() + "]: u=" + ((Nodo)Nodi[i - 1]).u.ToString("E") 
											+ " v=" + ((Nodo)Nodi[i - 1]).v.ToString("E") 
										   + " fi=" + ((Nodo)Nodi[i - 1]).fi.ToString("E"));
		   }
	}

		/// <summary>
		/// nodo is compared with the list positions of each member's ends, and the scan stops at
		/// the first match. The current member fields move to each member scanned.
		/// </summary>
		public bool GetAstaDelNodo(int nodo)
		{
		int c;

			for (c = 1; c <= Aste.Count; c++)
		   {
			GetGeometriaAsta(c);
		if ((_nodo1 == nodo) || (_nodo2 == nodo))
			   return true;
		   }
		return false;
		}

		/// <summary>
		/// Returns the 1-based list position of the first node with this number, or 0 when none has
		/// it.
		/// </summary>
		public int GetCodeNodo(int num)
		{
		int i;

			for (i = 1; i <= Nodi.Count; i++)
			{
			if (((Nodo)Nodi[i - 1]).num == num) return i;
			}

		return 0;
		}

		/// <summary>
		/// Picks the node nearest to (x, y) and loads it as current. An empty list returns false.
		/// If every node is 10000 or more away, imin stays 0 and GetDatiNodoByIndex throws.
		/// </summary>
		public bool SelezionaNodo(double x, double y)
		{
		int i, imin = 0;
		Nodo nd;
		double dmin, cl;

		dmin = 10000;
		if (Nodi.Count == 0) return false;
		for (i = 1; i <= Nodi.Count; i++)
		   {
		nd = (Nodo)Nodi[i - 1];
		cl = Math.Sqrt(Math.Pow(x - nd.x, 2) + Math.Pow(y - nd.y, 2));
		if (cl < dmin)
			 {
			dmin = cl;
			nodo = nd;
			imin = i;
			 }
		   }
		GetDatiNodoByIndex(imin);
		return true;
		}


		/// <summary>
		/// Picks the member whose line passes closest to (x, y). A point outside the bounding box
		/// is skipped; nearly horizontal or vertical members (difference below 0.5) get a 0.25
		/// margin across their axis. A missing end node makes the method return false.
		/// </summary>
		public bool SelezionaAsta(double x, double y)
		{
		int i, c1;
		int imin = 0;
		double dmin;

		double d1p1x, d1p2x, d1p1y, d1p2y;
		Asta ast;
		double d1, a1, b1, c;
		double clr, primo;
		double pix, piy;

		dmin = 10000;
		pix = x;
		piy = y;

		if (Aste.Count == 0) return false;
		for (i = 1; i <= Aste.Count; i++)
		   {
		ast = (Asta)Aste[i - 1];
		if ((c1 = GetCodeNodo(ast.nodo1)) == 0) return false;
		nodo = (Nodo)Nodi[c1 - 1];
		d1p1x = nodo.x;
		d1p1y = nodo.y;

			if ((c1 = GetCodeNodo(ast.nodo2)) == 0) return false;
		nodo = (Nodo)Nodi[c1 - 1];
		d1p2x = nodo.x;
		d1p2y = nodo.y;

		if (Math.Abs(d1p2y - d1p1y) < 0.5)
		   {
			if (pix < Math.Min(d1p1x, d1p2x) || pix > Math.Max(d1p1x, d1p2x) || piy < Math.Min(d1p1y, d1p2y) - 0.25) continue;
			if (piy > Math.Max(d1p1y, d1p2y) + 0.25) continue;
		   }
		else if (Math.Abs(d1p2x - d1p1x) < 0.5)
			 {
			if (pix < Math.Min(d1p1x, d1p2x) - 0.25 || pix > Math.Max(d1p1x, d1p2x) + 0.25 || piy < Math.Min(d1p1y, d1p2y)) continue;
			if (piy > Math.Max(d1p1y, d1p2y)) continue;
		   }
		else
		   {
			if (pix < Math.Min(d1p1x, d1p2x) || pix > Math.Max(d1p1x, d1p2x) || piy < Math.Min(d1p1y, d1p2y) || piy > Math.Max(d1p1y, d1p2y))
			 continue;
		   }

		// Distance from the point to the line through both ends: |a·x+b·y+c|/√(a²+b²). For ends
		// (0,0) and (4,0) and the point (2,0.2): a=0, b=4, c=0, so 0.8/4=0.2.
		a1 = d1p1y - d1p2y;
		b1 = -(d1p1x - d1p2x);
		c = d1p1x * d1p2y - d1p1y * d1p2x;
		primo = Math.Abs(a1 * pix + b1 * piy + c);
		clr = Math.Sqrt(a1 * a1 + b1 * b1);
		d1 = primo / clr;
		if (d1 < dmin)
		   {
			dmin = d1;
		asta = ast;
		imin = i;
		   }
		}
	if (imin == 0) return false;
	// The chosen member becomes current through GetGeometriaAsta.
	GetGeometriaAsta(imin);
	return true;
	}

		// -----------------------------------------------------------------------
		//  calcolo del momento in un generico punto
		// -----------------------------------------------------------------------
	public double GetMomento(double z, int tipo)
	{
	double zz0, tg, ym;
	double dz, y1, y2, x1, x2, xm;
	int i, nstep;

	
		if (System.Math.Abs(z) < 0.001) return FM1;
		nstep = (int)(100.0 * z);
		if (nstep == 0) return FM1;
		dz = z / nstep;
	ym = FM1 + FT1 * z;

		for (i = 0; i < nstep; i++)
		   {
			zz0 = i * dz;
			y1 = ((i + 1) * dz);
			if (tipo == 0)
			   {
		x1 = GetQz(zz0);
		x2 = GetQz(y1);
			   }
			else
			   {
		x1 = GetQzt(zz0);
		x2 = GetQzt(y1);
			   }
		xm = z - (zz0 + dz / 2);                                   // braccio di leva
		tg = ((x1) + (x2)) * dz / 2 * xm;                           // sforzi di taglio
		ym = ym - tg;                   // momento flettente
		   }
	return ym;
	}

	public int GetNumNodi()
	{
		return Nodi.Count;
	}
	public int GetNumAste()
	{
		return Aste.Count;
	}
	public void SetModuloE(double value)
	{
		FE = value;
	}
	public void SetModuloG(double value)
	{
		FG = value;
	}

		// -----------------------------------------------------------------------
		//  inserimento di un nodo nella struttura
		// -----------------------------------------------------------------------
	public int AddNodo(int num, double x, double y, tVincolo vincolo)
	{
	// Keeps Nodi sorted by num: inserts before the first larger number, so a duplicate number goes
	// after the existing ones. Returns the 0-based insert position: with numbers 1, 3, 5, adding 4
	// returns 2. Insertion shifts the positions that GetCodeNodo returns.
	int i;

	i = 1;
	for (i = 1; i <= Nodi.Count; i++)
	{
	  if (((Nodo)Nodi[i - 1]).num > num) break;
	}
	Nodo nodo = new Nodo(num, x, y, vincolo);
	Nodi.Insert(i - 1, nodo);

	return i - 1;
	}
		// -----------------------------------------------------------------------
		//  inserimento di un'asta nella struttura
		// -----------------------------------------------------------------------
	public int AddAsta(int nodo1, int nodo2, int sez)
	{
	// Returns the new member's 1-based position, which is the value later used by loads,
	// GetGeometriaAsta and the *Asta queries.
	Asta asta = new Asta(nodo1, nodo2, sez);
	  Aste.Add(asta);
	  return Aste.Count;
	}

		// -----------------------------------------------------------------------
		//  inserimento di un vincolo elastico nella struttura
		// -----------------------------------------------------------------------
	public void AddVincoloElastico(int nodo, double kx, double ky, double kz)
	{
	VincoliElastici.Add(new VincoloElastico(nodo, kx, ky, kz));
	}

		// -----------------------------------------------------------------------
		//  inserimento di un carico in asta nella struttura
		// -----------------------------------------------------------------------
	public void AddCaricoAsta(int asta, double p1, double p2, double qt, double dist, double F, int cc)
	{
	 CarichiAste.Add(new CaricoAsta(asta, p1, p2, qt, dist, F, cc));
	}

		// -----------------------------------------------------------------------
		//  inserimento di un carico nodale nella struttura
		// -----------------------------------------------------------------------
	public void AddCaricoNodo(int nodo, double Fx, double Fy, double Mz, int cc)
	{
	 CarichiNodi.Add(new CaricoNodo(nodo, Fx, Fy, Mz, cc));
	}

		// -----------------------------------------------------------------------
		//  inserimento di una combinazione di carico nella lista
		// -----------------------------------------------------------------------
		public int AddCombinazioneCarico(double c1,double c2,double c3,double c4,double c5,double c6,double c7,double c8,double c9,double c10)
		{
		// Returns the 1-based number to pass to Calcola or CalcolaCombinazione.
		CombinazioniCarico.Add(new CombinazioneCarico(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10));
		return CombinazioniCarico.Count;
		}
		public void SetCombinazioneCarico(int combo, int cc, double value)
		{
		// An out-of-range combination or condition is ignored without error.
		if((combo > 0)&&(combo <= CombinazioniCarico.Count))
		   if((cc > 0)&&(cc <= 10))
		CombinazioniCarico[combo - 1].valori[cc - 1] = value;
		}

		// -----------------------------------------------------------------------
		//  inserimento di una proprietà geometrica della trave
		// -----------------------------------------------------------------------
		public int AddSezione(double J, double A)
		{
		// The returned 1-based index is the value Asta.sez expects.
		SezioneAsta asta = new SezioneAsta(J, A);
			Sezioni.Add(asta);
		return Sezioni.Count;
		}
		//----------------------------------------------------------
		//	Numero di combinazioni di carico
		//----------------------------------------------------------
	public int GetNc()
	{
		return CombinazioniCarico.Count;
	}

		// -----------------------------------------------------------------------
		//  recupera i dati geometrici dell'asta di indice 'i'
		// -----------------------------------------------------------------------
	public void GetGeometriaAsta(int i)
	{
		// An empty member list leaves every current field unchanged.
		if (Aste.Count == 0) return;
	asta = (Asta)Aste[i - 1];
		index = i;

		_nodo1 = GetCodeNodo(asta.nodo1);
		 _nodo2 = GetCodeNodo(asta.nodo2);
		// Both end node numbers must exist in Nodi, otherwise Err.Internal is thrown.
		if(_nodo1 == 0 || _nodo2 == 0) SetError(Err.Internal);
		c1 = asta.codici[0];
		c2 = asta.codici[1];
		c3 = asta.codici[2];
		c4 = asta.codici[3];
		c5 = asta.codici[4];
		c6 = asta.codici[5];

		nodo1 = (Nodo)Nodi[_nodo1 - 1];
		nodo2 = (Nodo)Nodi[_nodo2 - 1];

		// Length and direction cosines of the current member: ends (0,0) and (3,4) give L=5,
		// cosa=0.6 and sina=0.8. Coincident ends give L=0, and the divisions produce NaN.
		L = Math.Sqrt((nodo2.x - nodo1.x) * (nodo2.x - nodo1.x) + (nodo2.y - nodo1.y) * (nodo2.y - nodo1.y));
	sez = (SezioneAsta)Sezioni[asta.sez - 1];

		area = sez.A;
		J = sez.J;
		x1 = nodo1.x;
		x2 = nodo2.x;
		y1 = nodo1.y;
		y2 = nodo2.y;
		cosa = (x2 - x1) / L;
		sina = (y2 - y1) / L;
	}

		// -----------------------------------------------------------------------
		//  recupera la presenza di carichi per l'asta di indice 'i'
		//  e la condizione di carico di indice 'cc'
		// -----------------------------------------------------------------------
	public void GetCarichiAsta(int i, int cc)
	{
		int c, c1;

		// combo is set only by CalcolaCombinazione. Before that, this returns at once and the load
		// fields keep whatever they held.
		if (Object.Equals(combo, null)) return;

	asta = (Asta)Aste[i - 1];
	p1t = p2t = qtt = 0;
	p1 = p2 = qt = 0;
	Fx1 = Fy1 = Mz1 = 0;
	Fx2 = Fy2 = Mz2 = 0;

		// p1t, p2t and qtt sum the first matching load of every condition with a nonzero factor;
		// the factors themselves are not applied.
		for (c = 1; c <= 10; c++)
		{
			if (combo.valori[c - 1] != 0)
			   {
				c1 = this.FindCaricoAsta(i, c);
				if (c1 != (- 1))
				   {
					caricoAsta = (CaricoAsta)CarichiAste[c1];
					p1t = p1t + caricoAsta.p1;
					p2t = p2t + caricoAsta.p2;
					qtt = qtt + caricoAsta.qt;
				   }
			   }
		}

		//	carichi applicati all'asta corrente e corrente condizione di carico
		c1 = this.FindCaricoAsta(i, cc);
		// p1, p2 and qt hold only condition cc, which GetS0, GetS1 and GetQz read.
		if (c1 != (- 1))
		   {
			caricoAsta = (CaricoAsta)CarichiAste[c1];
		p1 = caricoAsta.p1;
		p2 = caricoAsta.p2;
		qt = caricoAsta.qt;
	   }

	c1 = FindCaricoNodo(asta.nodo1, cc);
	if (c1 != -1)
	   {
		caricoNodo = (CaricoNodo)CarichiNodi[c1];
		Fx1 = caricoNodo.Fx;
		Fy1 = caricoNodo.Fy;
		Mz1 = caricoNodo.Mz;
	   }

	c1 = FindCaricoNodo(asta.nodo2, cc);
	if (c1 != -1)
	   {
		caricoNodo = (CaricoNodo)CarichiNodi[c1];
		Fx2 = caricoNodo.Fx;
		Fy2 = caricoNodo.Fy;
		Mz2 = caricoNodo.Mz;
	   }
	}

		// -----------------------------------------------------------------------
		//  recupera i dati sforzo dell'asta di indice 'i'
		// -----------------------------------------------------------------------
	public void GetSforziAsta(int i)
	{
		// Copies the accumulated end forces into FM1 and the other current fields, in the order of
		// asta.sforzi.
		asta = (Asta)Aste[i - 1];
	FM1 = asta.sforzi[0];
	FT1 = asta.sforzi[1];
	FN1 = asta.sforzi[2];
	FM2 = asta.sforzi[3];
	FT2 = asta.sforzi[4];
	FN2 = asta.sforzi[5];
	}

		// -----------------------------------------------------------------------
		//  recupera i dati spostamenti dell'asta di indice 'i'
		// -----------------------------------------------------------------------
	public void GetSpostamentiAsta(int i)
	{
	// Omega is built from the current cosa and sina, so GetGeometriaAsta must have run for the
	// same member first, as the *Asta wrappers do.
	asta = (Asta)Aste[i - 1];
	Ffi1 = asta.spostamenti[0];
	Fv1  = asta.spostamenti[1];
	Fu1  = asta.spostamenti[2];
	Ffi2 = asta.spostamenti[3];
	Fv2  = asta.spostamenti[4];
	Fu2  = asta.spostamenti[5];

	Omega.set(1, 1, 1);
	Omega.set(2, 2, cosa); Omega.set(2, 3, -sina);
	Omega.set(3, 2, sina); Omega.set(3, 3, cosa);
	Omega.set(4, 4, 1);
	Omega.set(5, 5, cosa); Omega.set(5, 6, -sina);
	Omega.set(6, 5, sina); Omega.set(6, 6, cosa);

		for (int j = 1; j <= 6; j++)
		   {
			if (asta.codici[j - 1] != 0)
					v.set(j, 1, asta.spostamenti[j - 1]);
			else
					v.set(j, 1, 0);
		   }
		eta.mult(Omega, v);

	// Local values come from eta: the rotations and transverse displacements change sign, while
	// the axial ones keep theirs.
	Ffi1l = - eta.get(1, 1);
	Fv1l = - eta.get(2, 1);
	Fu1l = eta.get(3, 1);
	Ffi2l = - eta.get(4, 1);
	Fv2l = - eta.get(5, 1);
	Fu2l = eta.get(6, 1);
	}

		/// <summary>
		/// The *Asta wrappers load geometry, results and loads for member i, then evaluate at z.
		/// tipo 1 selects the totals p1t and p2t.
		/// </summary>
		public double GetTaglioAsta(int i, double z)
		{
		GetGeometriaAsta(i);
		GetSforziAsta(i);
		GetCarichiAsta(i, 1);
		return GetTaglio(z, 1);
		}
		public double GetMomentoAsta(int i, double z)
		{
		GetGeometriaAsta(i);
		GetSforziAsta(i);
		GetCarichiAsta(i, 1);
		return GetMomento(z, 1);
		}
		public double GetSforzoNormaleAsta(int i, double z)
		{
		GetGeometriaAsta(i);
		GetSforziAsta(i);
		GetCarichiAsta(i, 1);
		return GetSforzoNormale(z, 1);
		}
		public double GetSpostamentoVAsta(int i, double z)
		{
		GetGeometriaAsta(i);
		GetSpostamentiAsta(i);
		return GetSpostamentoV(z, true);
		}
		public double GetSpostamentoUAsta(int i, double z)
		{
		GetGeometriaAsta(i);
		GetSpostamentiAsta(i);
		return GetSpostamentoU(z, true);
		}
		// -----------------------------------------------------------------------
		//  recupera i dati spostamenti ed eventuali forze applicate sul nodo 'i'
		// -----------------------------------------------------------------------
	public void GetDatiNodo(int i)
	{
		// i is a node number; an unknown number throws Err.Internal.
		int ii = this.GetCodeNodo(i);
		if (ii == 0)
	{
	SetError(Err.Internal);
	}

	nodo = (Nodo)Nodi[ii - 1];
	this.index 	= ii;
	Ffi1 		= nodo.fi;
	Fv1 		= nodo.v;
	Fu1 		= nodo.u;

	// Only a nodal load in condition 1 is picked up; without one caricoNodo becomes null.
	ii = this.FindCaricoNodo(i, 1);
		if (ii != - 1)
		   {
			caricoNodo  = (CaricoNodo)CarichiNodi[ii];
			return;
		   }
	this.caricoNodo = null;
	}

		// -----------------------------------------------------------------------
		//   idem ma utilizza l'indice del nodo e non il tag
		//	 utile per avere tutti i nodi in lista
		// -----------------------------------------------------------------------
	public void GetDatiNodoByIndex(int i)
	{
		// Same as GetDatiNodo, but i is the 1-based list position.
		if(i < 1 || i > Nodi.Count)
		{
		 SetError(Err.Internal);
		}

	nodo = (Nodo)Nodi[i - 1];
	this.index 	= i;
	this.Ffi1 	= nodo.fi;
	this.Fv1 	= nodo.v;
	this.Fu1 	= nodo.u;

	i = this.FindCaricoNodo(this.nodo.num, 1);
		if (i != -1)
		   {
			this.caricoNodo = (CaricoNodo)CarichiNodi[i];
			return;
		   }
	this.caricoNodo = null;
	}

		public void GetDatiSezione(int i)
		{
			sez = (SezioneAsta)Sezioni[i - 1];
			index = i;
		}

		/// <summary>
		/// Works on the member already loaded into the current fields (L, FM1, FT1 and the load
		/// totals); the i argument serves as the loop counter. It samples z=passo, 2·passo and so
		/// on: L=5 and passo=0.5 give ten points up to 5.0. Only positive moments count, so with
		/// none it returns 0 and leaves zmax unchanged.
		/// </summary>
		public double GetMomentoMaxAsta(int i, ref double zmax, double passo)
		{
	double nstep, tmp, max;
		double zz0;

		max = 0;

		nstep = (int)(this.L / passo);

		for (i = 1; i <= nstep; i++)
		   {
		zz0 = i * passo;
			tmp = GetMomento(zz0, 1);
		if(tmp > 0 && tmp > max)
			 {
			max = tmp;
			zmax = zz0;
			 }
		   }

		return max;
		}


		public void Check()
		{
		}

		// -----------------------------------------------------------------------
		//  azzeramento del materiale
		// -----------------------------------------------------------------------
	public void Reset()
	{
		// The model lists are emptied and the system matrices dropped, so the next Calcola
		// renumbers and reassembles.
		Nodi.Clear();
		Aste.Clear();
		CarichiAste.Clear();
		CarichiNodi.Clear();
		Sezioni.Clear();
		CombinazioniCarico.Clear();

		A = B = Y = X = null;
		bAssegnaCodici = false;
	}


		// -----------------------------------------------------------------------
		//  Reset delle validazioni delle matrici di calcolo
		// -----------------------------------------------------------------------
	public void ResetMatrici()
	{

		// Keeps the model but forces full renumbering and reassembly on the next Calcola, since
		// every node's codes go back to -1.
		bAssegnaCodici = false;
		this.A = this.B = this.Y = this.X = null;
		for(int i=1;i <= Nodi.Count;i++)
		{
			Nodi[i-1].eqfi = -1;
			Nodi[i-1].equ = -1;
			Nodi[i-1].eqv = -1;
		}
	}
		// -----------------------------------------------------------------------
		//  calcolo combinazione di carico
		// -----------------------------------------------------------------------
		public void Calcola(int nc)
		{
	// Assembles the structure only when a system matrix is missing, then solves combination nc.
	// Member results can be queried afterwards.
	if((Object.Equals(A,null))||(Object.Equals(B,null))||(Object.Equals(Y,null))||(Object.Equals(X,null)))
	   {
		this.CalcolaStruttura();
	   }
	this.CalcolaCombinazione(nc);
	}

	/// <summary>
	/// Coefficient and power of L for each stiffness entry, as read by GetK.
	/// </summary>
	private static int[,] RigC = new int[6, 6] { { 4, -6, 0, 2, 6, 0 }, { -6, 12, 0, -6, -12, 0 }, { 0, 0, 1, 0, 0, -1 }, { 2, -6, 0, 4, 6, 0 }, { 6, -12, 0, 6, 12, 0 }, { 0, 0, -1, 0, 0, 1 } };
	private static int[,] RigEspL = new int[6, 6] { { 1, 2, 0, 1, 2, 0 }, { 2, 3, 0, 2, 3, 0 }, { 0, 0, 1, 0, 0, 1 }, { 1, 2, 0, 1, 2, 0 }, { 2, 3, 0, 2, 3, 0 }, { 0, 0, 1, 0, 0, 1 } };
	public static string[] _ListofTipiVincolo	= new string[] { "Libero", "Appoggio", "Carrello blocca X", "Carrello blocca Y", "Incastro" };

		//
		//	Definizione dei tipi enumerati
		//

		public enum tVincolo {v000, v100, v110, v111, v010, v001, v011, v101}; 

		/// <summary>
		/// SetError puts the name of these members into the exception message.
		/// </summary>
		public enum Err {Null = 100, Internal = 101, EqZero = 102, Memory = 103, BadCombo = 104, Matrix = 105, FileNotFound = 106, FileOpen = 107};

	/// <summary>
	/// End coordinates of the current member, set by GetGeometriaAsta.
	/// </summary>
	public double x1, y1, x2, y2;
	private int _asta;
	/// <summary>
	/// Load condition being processed by CalcolaCombinazione; used to index combo.valori.
	/// </summary>
	private int Fcc; // Condizione di carico
	/// <summary>
	/// List positions (1-based) of the current member's end nodes, not node numbers.
	/// </summary>
	private int _nodo1, _nodo2;
	private double cosa, sina;

	private double area;       // area della sezione trasversale dell'asta
	/// <summary>
	/// The displacement fields hold member end values after GetSpostamentiAsta, or node values
	/// after GetDatiNodo and GetDatiNodoByIndex.
	/// </summary>
	public double L, Ffi1, Fv1, Fu1, Ffi2, Fv2, Fu2;

	private double p1, p2, qt;
	/// <summary>
	/// Load totals over all active conditions, used when tipo is nonzero.
	/// </summary>
	public double p1t, p2t, qtt;
	private double Fx1, Fy1, Mz1, Fx2, Fy2, Mz2;
	/// <summary>
	/// Current member end forces from GetSforziAsta; GetTaglio and GetMomento start from FT1 and
	/// FM1.
	/// </summary>
	public double FN1, FM1, FT1, FN2, FM2, FT2;

	private int c1, c2, c3, c4, c5, c6;
	/// <summary>
	/// Position of whatever member, node or section the last getter loaded.
	/// </summary>
	public int index;

	/// <summary>
	/// Member-axis end displacements from GetSpostamentiAsta, read by the locale mode of
	/// GetSpostamentoV and GetSpostamentoU.
	/// </summary>
	public double Ffi1l, Fv1l, Fu1l, Ffi2l, Fv2l, Fu2l;
	/// <summary>
	/// A keeps the value used when it was assembled until ResetMatrici or Reset nulls it, while
	/// CalcolaCombinazione reads FE afresh through GetK for member forces.
	/// </summary>
	public double FE;    // costanti del materiale
	public double FG;    // costanti del materiale
	private double J;          // momento d'inerzia
	//  elementi della struttura

	private CombinazioneCarico combo; // combinazione di carico

	// -----------------------------------------------------------------------
	//  dati relativi alle singole aste
	// -----------------------------------------------------------------------
	private bool bAssegnaCodici;
	/// <summary>
	/// Largest equation code, fixing the size of A, B, Y and X.
	/// </summary>
	private int Neq;        // numero di equazioni
	}
}
