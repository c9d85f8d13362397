/*
 * Computes loads on buried pipes and checks whether a pipe passes for the given laying conditions.
 * The caller writes pipe, soil, trench, traffic and water inputs into public static fields, then
 * calls an entry point: CalcoloRigido, CalcoloFlessibileAWWA or CalcoloFlessibileSpangler. Each
 * entry point gets soil load from a calcQr* method, water load from calcQw, and traffic loads from
 * CalcolaPvc and CalcolaQd, which use the CalcolaCd chart fit. Results and pass flags go back into
 * shared static fields rather than return values, so every call overwrites the previous run.
 * CalcoloRigido reads carichi_Qc and carichi_Qd as they stand, so those must be computed first.
 */
using System;

namespace selbeZa
{
	public static class CondInt
	{
		/// <summary>
		/// Option lists whose indexes are stored in the integer fields below. carichi_Fd indexes
		/// the first list: 0 gives the 0.3/H dynamic factor and 1 gives 0.6/H.
		/// carichi_TipoConvoglio indexes the second list, matching the case labels in CalcolaPvc.
		/// </summary>
		public static string[] _ListofFattoreDinamico = new string[] {"strade e autostrade", "ferrovie"};
		public static string[] _ListofTipoConvoglio = new string[] {"(non assegnato)", "LT 3", "LT 6", "LT 12", "HT 26", "HT 30", "HT 38", "HT 45", "HT 60", "convoglio qualsiasi a 2 assi", "convoglio qualsiasi a 3 assi"};
		public static string[] _ListofCostipamento = new string[] {"Costipamento leggero", "Costipamento moderato", "Costipamento elevato", "Scaricato alla rinfusa"};
		/// <summary>
		/// FormulaRig holds an index into this list, and CalcRG branches on 0 or 1.
		/// </summary>
		public static string[] _ListofFormulaRigidezza = new string[] {"Ouvrages d'assainissement. Fascicule n°70", "UNI 7517/1976"};
		public static string[] _ListofAmpiezzaAppoggio = new string[] {"180°", "120°", "90°"};
		public static string[] _ListofMateriali = new string[] {"acciaio", "cls", "ghisa", "gres", "pead", "prfv", "pvc"};

		/// <summary>
		/// Selects the check in CalcoloRigido: 0 uses a load class with a safety ratio, and 1 uses
		/// a ring bending moment with stress and strain limits.
		/// </summary>
		public static int TipoVerificaRigide = 0;
		public static bool FlagPressione = false;
		public static double ClasseRes = 0;
	
		public static double CoeffSicR = 0;
		public static double CoeffSicF = 0;
		public static double gamma_w = 9.8;

		public static double tubaz_ModuloE = 0;
		public static double tubaz_Spessore = 0;
		public static double tubaz_De = 0;
		public static double tubaz_PressIdr = 0;
		public static double tubaz_fattR = 0;
		public static double tubaz_coeff_Kx = 0;
		public static double tubaz_Da = 0;
		public static double tubaz_Ka = 0;
		public static double tubaz_Df = 0;
		public static double tubaz_Pv = 0;
		/// <summary>
		/// tubaz_Fs divides the allowable buckling pressure in CalcoloFlessibileAWWA. tubaz_ps is
		/// the unit weight used for pipe self-weight Gc in CalcoloFlessibileSpangler.
		/// </summary>
		public static double tubaz_Fs = 2.5;
		public static double tubaz_ps = 2.5;

		public static double terreno_ModuloE = 0;
		public static double terreno_gamma = 0;
		public static double terreno_fi = 0;
	
		public static double posa_Hr = 0;
		public static double posa_Lt = 0;
		public static double posa_It = 0;
		public static double posa_Coeff_K = 0;
		public static double posa_a = 0;
		public static double posa_Hw = 0;
		public static bool posa_Falda = false;
	
		public static double carichi_Ai = 0;
		public static double carichi_Li = 0;
		public static int carichi_Fd = 0;
		public static double carichi_QmaxRuota = 0;
		public static int carichi_TipoConvoglio = 0;
		public static double carichi_Pd = 0;
		public static double carichi_Qd = 0, carichi_Qc = 0;
		public static double Ps = 0;
		public static double vz = 0;
		public static double vd;
		public static double DyMax = 0;
		
		public static double Pvd = 0;
		public static double Pvc = 0;
		public static double Pa = 0;
		public static double Qw = 0;
		public static double Qt = 0;
		public static double Q = 0;
		public static double Qver = 0;
		public static double mu = 0;
		public static bool bVerifica = false;
		public static bool bVerificaPress = false;
		public static double Fatt1 = 0, Fatt2 = 0;
		public static double MM = 0;
		public static double sigmaM = 0;
		public static double epsM = 0;
		public static double muM = 0;
		/// <summary>
		/// Default limits used by the stress and strain ratios. Kalfa multiplies the ring moment in
		/// CalcoloRigido type 1.
		/// </summary>
		public static double SigmaMLim = 2000.0;
		public static double EpsMLim = 2.0;
		public static double CoeffSicM = 1.5;
		public static double Kalfa = 0.31;
		public static int FormulaRig = 0;
		
		public static double DY = 0;
		public static double DY_D = 0;
		public static double Buckling_q1 = 0;
		public static double Buckling_q2 = 0;
		public static double Buckling_qa = 0;
		public static double sigmaF;
		public static double epsF;
		
		/// <summary>
		/// Lookups are case-sensitive. "acciaio", "gres", "fibrocemento", "cls" and "calcestruzzo"
		/// must match exactly, while ghisa, PRFV, PVC and PeAD match as prefixes. Any other name
		/// falls through to 1000.
		/// </summary>
		public static double getModuloE(string materiale)
		{
			if (materiale.Equals("acciaio")) return 210000.0;
			else if (materiale.StartsWith("ghisa")) return 170000.0;
			else if (materiale.Equals("gres")) return 50000.0;
			else if (materiale.Equals("cls") || materiale.Equals("calcestruzzo")) return 35000.0;
			else if (materiale.Equals("fibrocemento")) return 20000.0;
			else if (materiale.StartsWith("PRFV")) return 25000.0;
			else if (materiale.StartsWith("PVC")) return 3000.0;
			else if (materiale.StartsWith("PeAD")) return 900.0; //decisamente meno in caso di giunti...
			else return 1000.0;
		}
		
		//--------------------------------------------------
		
		public static int CalcRG()
		{
			int retCode = 0;
			// Both moduli get the same factor of 100, so their ratio in the first formula does not
			// change. The diameter and thickness go from millimetres to metres.
			double ModuloE = tubaz_ModuloE*100.0;
			double Es = terreno_ModuloE*100.0;
			double cs = tubaz_Spessore/1000.0;
			// Mean radius of the wall: half of (outer diameter minus one thickness).
			double rm = (tubaz_De/1000.0 - cs)/2.0;

			if (FormulaRig == 0)
			{
				// Example: Es=5, E=3000, De=500, s=10 gives rm/cs=24.5, cube≈14706, times 5/3000 ≈
				// 24.5. That is at least 1, so the return code is 1. The result also goes into the
				// shared field RIG.
				RIG = (Es/ModuloE)*Math.Pow(rm/cs, 3.0);
				if (RIG >= 1.0) retCode = 1;
				else retCode = 0;
			}
			else if (FormulaRig == 1)
			{
				double P = 0.3; //coeff. Poisson
				RIG = 0.0*(1-P*P)*ModuloE/Es*Math.Pow(cs/rm, 3.0) - 0.1;
				if (RIG > 0.0) retCode = 0;
				else retCode = 1;
			}
		
			return retCode;
		}
		
		//--------------------------------------------------
		
		public static double calcQrFlessibile()
		{
			// Prism load: soil unit weight × outer diameter in metres × cover depth. Example: 18 ×
			// 0.5 × 2 = 18.
			return terreno_gamma*(tubaz_De/1000.0)*posa_Hr;
		}
		
		public static double calcQrRigido()
		{
			//dati comuni
			double A = posa_Hr;
			// Only A, B, gamma, fi and the trench width inputs affect the result. S and K are read
			// but not used in the formula.
			double B = tubaz_De/1000.0;
			double S = tubaz_Spessore/1000.0;
			double Lt = posa_Lt;
			double It = posa_It;
			double gamma = terreno_gamma;
			double fi = terreno_fi;
			double K = posa_Coeff_K;
			
			//trincea di larghezza limitata
			double LsPIUf = Lt + 2.0*(posa_a + B)*It;
			double f = fi;
			// Classifies the trench as narrow (1) or normal (0) and stores it in the shared
			// tipotrincea. Narrow needs width up to 2B with cover of at least 1.5 widths, or width
			// strictly between 2B and 3B with cover of at least 3.5 widths. Example: B=0.5, width
			// 0.9 ≤ 1.0 and cover 1.5 ≥ 1.35 gives narrow.
			if ((LsPIUf <= 2.0*B && A >= 1.5*LsPIUf) || ((LsPIUf > 2.0*B && LsPIUf < 3.0*B) && A >= 3.5*LsPIUf))
				tipotrincea = 1;
			else
				tipotrincea = 0;
			
			if (tipotrincea == 0) //trincea di larghezza "normale"
			{
				// Cd is quadratic in A/B up to 2.66 and linear above. Example: A/B=2 gives
				// 0.1+1.7+1.32=3.12, so Q=3.12·gamma·B².
				double Cd;
				
				if (A/B <= 2.66)
					Cd = 0.1 + 0.85*(A/B) + 0.33*Math.Pow(A/B, 2.0);
				else
					Cd = 0.1 + 1.68*(A/B);

				Q = Cd*gamma*B*B;
			}
			else if (tipotrincea == 1) //trincea ristretta
			{
				//coeff. spinta selle

				double Ka = Math.Pow(Math.Tan((45.0 - fi/2.0)*Math.PI/180.0), 2.0);

				// Narrow-trench load uses the Rankine coefficient tan²(45°−φ/2) and tan φ, and
				// grows with the squared trench width. When φ is 0, tan φ is 0 and the expression
				// divides zero by zero.
				Q = (1.0 - Math.Exp(-2.0*Ka*(A/LsPIUf)*Math.Tan(f*Math.PI/180.0)))/(2.0*Ka*Math.Tan(f*Math.PI/180.0))*gamma*LsPIUf*LsPIUf;
				
				// The narrow-trench load is never allowed below the plain prism weight gamma·B·A.
				if (Q < gamma*B*A) Q = gamma*B*A;
			}
			
			// The result is also written to the shared field Q. CalcoloRigido later reuses Q for
			// the load class in its type-0 check.
			return Q;
		}

		public static double calcQrSpangler()
		{
			//dati comuni
			double A = posa_Hr;
			double B = tubaz_De/1000.0;
			double S = tubaz_Spessore/1000.0;
			double Lt = posa_Lt;
			double It = posa_It;
			double gamma = terreno_gamma;
			double fi = terreno_fi;
			double K = posa_Coeff_K;
			
			//trincea di larghezza limitata
			double LsPIUf = Lt + 2.0*(posa_a + B)*It;
			double f = fi;
			// Same trench classification as calcQrRigido, and it also overwrites tipotrincea.
			if ((LsPIUf <= 2.0*B && A >= 1.5*LsPIUf) || ((LsPIUf > 2.0*B && LsPIUf < 3.0*B) && A >= 3.5*LsPIUf))
				tipotrincea = 1;
			else
				tipotrincea = 0;

			if (tipotrincea == 0) //trincea di larghezza "normale"
			{
				double Cd;
				
				if (A/B <= 2.66)
					Cd = 0.1 + 0.85*(A/B) + 0.33*Math.Pow(A/B, 2.0);
				else
					Cd = 0.1 + 1.68*(A/B);

				Q = Cd*gamma*B*B;
			}
			else if (tipotrincea == 1) //trincea ristretta
			{
				//coeff. spinta selle

				double Ka = Math.Pow(Math.Tan((45.0 - fi/2.0)*Math.PI/180.0), 2.0);
				
				// Unlike the rigid version, this multiplies by width × B rather than width², and
				// it has no lower bound from the prism weight.
				Q = (1.0 - Math.Exp(-2.0*Ka*(A/LsPIUf)*Math.Tan(f*Math.PI/180.0)))/(2.0*Ka*Math.Tan(f*Math.PI/180.0))*gamma*LsPIUf*B;
			}
			
			return Q;
		}
		
		//--------------------------------------------------
		
		public static double CalcolaCd(int tipo) //tipo = 0 -> calcola Cd; tipo = 1 -> calcola Cd'
		{
			//dati
			double H = posa_Hr;
			// For tipo 0 the chart inputs are D/(2H) and 1/(2H), using a 1 m length. For tipo 1
			// they are the loaded-area sides carichi_Ai and carichi_Li over 2H. Any other tipo
			// leaves both at 0 and gives Cd=0.
			double D = tubaz_De/1000.0;
			double A = carichi_Ai;
			double L = carichi_Li;
			double x = 0.0, y = 0.0, x1 = 0.0, y1 = 0.0, Cd = 0.0;
			double x_in = 0.0, y_in = 0.0;
			
			if (tipo == 0)
			{
				x_in = D/(2.0*H);
				y_in = 1.0/(2.0*H);
			}
			else if (tipo == 1)
			{
				x_in = A/(2.0*H);
				y_in = L/(2.0*H);
			}
			
			// Each branch brackets x_in between two chart curves. Each curve is a piecewise fit in
			// y_in: linear up to a break point, then logarithmic, then linear. Cd is interpolated
			// linearly in x between the two curves. At shared bounds the first matching branch
			// wins.
			if (x_in < 0.1)
			{
				x = 0.1;
				y = 0.0;
				if (y_in <= 0.335479) y1 = 0.1781*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.353178) y1 = (0.0456*Math.Log(y_in)) + 0.11;
				else if (y_in > 1.353178) y1 = 0.0022*y_in + 0.119;
				// Below x=0.1 the lower curve is taken as zero, so Cd rises linearly from 0 to the
				// x=0.1 curve.
				Cd = y + ((y1 - y)*x_in)/x;
			}
			else if (x_in >= 0.1 && x_in <= 0.2) //x=0.1
			{
				x = 0.1;
				if (y_in <= 0.335479) y = 0.1781*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.353178) y = (0.0456*Math.Log(y_in)) + 0.11;
				else if (y_in > 1.353178) y = 0.0022*y_in + 0.119;
				if (y_in <= 0.335479) y1 = 0.3733*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.353178) y1 = (0.0868*Math.Log(y_in)) + 0.2149;
				else if (y_in > 1.353178) y1 = 0.0027*y_in + 0.2365;
				Cd = y + ((y1 - y)*(x_in-0.1))/x;
			}
			else if (x_in >= 0.2 && x_in <= 0.3) //x=0.1
			{
				x = 0.3 - 0.2;
				if (y_in <= 0.335479) y = 0.3733*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.353178) y = (0.0868*Math.Log(y_in)) + 0.2149;
				else if (y_in > 1.353178) y = 0.0027*y_in + 0.2365;
				if (y_in <= 0.335479) y1 = 0.4789*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.353178) y1 = (0.1277*Math.Log(y_in)) + 0.3127;
				else if (y_in > 1.353178) y1 = 0.0032*y_in + 0.3418;
				// Example: D=0.5, H=1 gives x_in=0.25 and y_in=0.5. Then
				// y=0.0868·ln0.5+0.2149≈0.1547 and y1=0.1277·ln0.5+0.3127≈0.2242, so
				// Cd≈0.1547+0.0695·0.05/0.1≈0.1895.
				Cd = y + ((y1 - y)*(x_in-0.2))/x;
			}
			else if (x_in >= 0.3 && x_in <= 0.4) //x=0.1
			{
				x = 0.4 - 0.3;
				if (y_in <= 0.335479) y = 0.4789*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.353178) y = (0.1277*Math.Log(y_in)) + 0.3127;
				else if (y_in > 1.353178) y = 0.0032*y_in + 0.3418;
				if (y_in <= 0.335479) y1 = 0.6402*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.581657) y1 = (0.1548*Math.Log(y_in)) + 0.4002;
				else if (y_in > 1.581657) y1 = 0.0038*y_in + 0.4449;
				Cd = y + ((y1 - y)*(x_in-0.3))/x;
			}
			else if (x_in >= 0.4 && x_in <= 0.5) //x=0.1
			{
				x = 0.5 - 0.4;
				if (y_in <= 0.335479) y = 0.6402*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.581657) y = (0.1548*Math.Log(y_in)) + 0.4002;
				else if (y_in > 1.581657) y = 0.0038*y_in + 0.4449;
				if (y_in <= 0.335479) y1 = 0.7397*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.581657) y1 = (0.1938*Math.Log(y_in)) + 0.4705;
				else if (y_in > 1.581657) y1 = 0.005*y_in + 0.5279;
				Cd = y + ((y1 - y)*(x_in-0.4))/x;
			}
			else if (x_in >= 0.5 && x_in <= 0.6) //x=0.1
			{
				x = 0.6 - 0.5;
				if (y_in <= 0.335479) y = 0.7397*y_in;
				else if (y_in >= 0.335479 && y_in <= 1.581657) y = (0.1938*Math.Log(y_in)) + 0.4705;
				else if (y_in > 1.581657) y = 0.005*y_in + 0.5279;
				if (y_in <= 0.403862) y1 = 0.8461*y_in;
				else if (y_in >= 0.403862 && y_in <= 1.488335) y1 = (0.201*Math.Log(y_in)) + 0.5383;
				else if (y_in > 1.488335) y1 = 0.0047*y_in + 0.6006;
				Cd = y + ((y1 - y)*(x_in-0.5))/x;
			}
			else if (x_in >= 0.6 && x_in <= 0.7) //x=0.1
			{
				x = 0.7 - 0.6;
				if (y_in <= 0.403862) y = 0.8461*y_in;
				else if (y_in >= 0.403862 && y_in <= 1.488335) y = (0.201*Math.Log(y_in)) + 0.5383;
				else if (y_in > 1.488335) y = 0.0047*y_in + 0.6006;
				if (y_in <= 0.554304) y1 = 0.8432*y_in;
				else if (y_in >= 0.554304 && y_in <= 1.793242) y1 = (0.188*Math.Log(y_in)) + 0.5842;
				else if (y_in > 1.793242) y1 = 0.0033*y_in + 0.6691;
				Cd = y + ((y1 - y)*(x_in-0.6))/x;
			}
			else if (x_in >= 0.7 && x_in <= 0.8) //x=0.1
			{
				x = 0.8 - 0.7;
				if (y_in <= 0.554304) y = 0.8432*y_in;
				else if (y_in >= 0.554304 && y_in <= 1.793242) y = (0.188*Math.Log(y_in)) + 0.5842;
				else if (y_in > 1.793242) y = 0.0033*y_in + 0.6691;
				if (y_in <= 0.593725) y1 = 0.8809*y_in;
				else if (y_in >= 0.593725 && y_in <= 1.793242) y1 = (0.1921*Math.Log(y_in)) + 0.6304;
				else if (y_in > 1.793242) y1 = 0.0054*y_in + 0.7151;
				Cd = y + ((y1 - y)*(x_in-0.7))/x;
			}
			else if (x_in >= 0.8 && x_in <= 0.9) //x=0.1
			{
				x = 0.9 - 0.8;
				if (y_in <= 0.593725) y = 0.8809*y_in;
				else if (y_in >= 0.593725 && y_in <= 1.793242) y = (0.1921*Math.Log(y_in)) + 0.6304;
				else if (y_in > 1.793242) y = 0.0054*y_in + 0.7151;
				if (y_in <= 0.621883) y1 = 0.9079*y_in;
				else if (y_in >= 0.621883 && y_in <= 1.793242) y1 = (0.2024*Math.Log(y_in)) + 0.6653;
				else if (y_in > 1.793242) y1 = 0.0054*y_in + 0.7547;
				Cd = y + ((y1 - y)*(x_in-0.8))/x;
			}
			else if (x_in >= 0.9 && x_in <= 1.0) //x=0.1
			{
				x = 1.0 - 0.9;
				if (y_in <= 0.621883) y = 0.9079*y_in;
				else if (y_in >= 0.621883 && y_in <= 1.793242) y = (0.2024*Math.Log(y_in)) + 0.6653;
				else if (y_in > 1.793242) y = 0.0054*y_in + 0.7547;
				if (y_in <= 0.658085) y1 = 0.9384*y_in;
				else if (y_in >= 0.658085 && y_in <= 1.788415) y1 = (0.1989*Math.Log(y_in)) + 0.6964;
				else if (y_in > 1.788415) y1 = 0.0061*y_in + 0.7838;
				Cd = y + ((y1 - y)*(x_in-0.9))/x;
			}
			else if (x_in >= 1.0 && x_in <= 1.2) //x=0.2
			{
				x = 1.2 - 1.0;
				if (y_in <= 0.658085) y = 0.9384*y_in;
				else if (y_in >= 0.658085 && y_in <= 1.788415) y = (0.1989*Math.Log(y_in)) + 0.6964;
				else if (y_in > 1.788415) y = 0.0061*y_in + 0.7838;
				if (y_in <= 0.695093) y1 = 0.9767*y_in;
				else if (y_in >= 0.695093 && y_in <= 1.790829) y1 = (0.2048*Math.Log(y_in)) + 0.739;
				else if (y_in > 1.790829) y1 = 0.0068*y_in + 0.8299;
				Cd = y + ((y1 - y)*(x_in-1.0))/x;
			}
			else if (x_in >= 1.2 && x_in <= 1.5) //x=0.3
			{
				x = 1.5 - 1.2;
				if (y_in <= 0.695093) y = 0.9767*y_in;
				else if (y_in >= 0.695093 && y_in <= 1.790829) y = (0.2048*Math.Log(y_in)) + 0.739;
				else if (y_in > 1.790829) y = 0.0068*y_in + 0.8299;
				if (y_in <= 0.694288) y1 = 1.0284*y_in;
				else if (y_in >= 0.694288 && y_in <= 1.778761) y1 = (0.231*Math.Log(y_in)) + 0.7679;
				else if (y_in > 1.778761) y1 = 0.0088*y_in + 0.873;
				Cd = y + ((y1 - y)*(x_in-1.2))/x;
			}
			else if (x_in >= 1.5 && x_in <= 2.0) //x=0.5
			{
				x = 0.5;
				if (y_in <= 0.694288) y = 1.0284*y_in;
				else if (y_in >= 0.694288 && y_in <= 1.778761) y = (0.231*Math.Log(y_in)) + 0.7679;
				else if (y_in > 1.778761) y = 0.0088*y_in + 0.873;
				if (y_in <= 0.563154) y1 = 1.1367*y_in;
				else if (y_in >= 0.563154 && y_in <= 1.592116) y1 = (0.2963*Math.Log(y_in)) + 0.7915;
				else if (y_in > 1.592116) y1 = 0.0113*y_in + 0.9003;
				Cd = y + ((y1 - y)*(x_in-1.5))/x;
			}
						
			// When x_in is above 2.0, or is NaN, no branch matches and Cd stays 0.
			return Cd;
		}
		
		//--------------------------------------------------
		
		public static double CalcolaPvc()
		{
			//Pvc = Qc/(DxL)
			double H = posa_Hr;
			double D = tubaz_De/1000.0;
			// H must be positive. At H=0 the dynamic factor becomes infinite, and the chart fits
			// use negative powers of H. A carichi_Fd other than 0 or 1 leaves Fd at 0, which makes
			// any convoy load 0.
			double Fd = 0.0;

			if (carichi_Fd == 0) //fattore dinamico strade e autostrade
			{
				Fd = 1.0 + 0.3/H;
			}
			else if (carichi_Fd == 1) //fattore dinamico ferrovie
			{
				Fd = 1.0 + 0.6/H;
			}
			
			double Qc = 0.0, Pv = 0.0;

			// The first switch computes Qc as a fit in cover H for convoy types 1–7. For types 8
			// and 9 it goes straight to Pv from the wheel load, Cd and Fd. Index 10 matches no
			// case, so Pv stays 0.
			switch (carichi_TipoConvoglio)
			{
				// Returns before carichi_Qc is written, so an earlier value of carichi_Qc stays in
				// place.
				case 0: //non assegnato
					return 0.0;
				
				case 1: //LT 3
					{
						if (H < 0.62)
							Qc = -6706.4*H+5187.5;
						else if (H >= 0.62 && H < 1.0)
							Qc = 476.56*Math.Pow(H, -1.4747); //H^-1.4747
						else if (H >= 1.0 && H < 2.0)
							Qc = -390.0*H+880.0;
						else if (H >= 2.0)
							Qc = -100.0*H+300.0;
					}
					break;
				
				case 2: //LT 6
					{
						if (H < 3.0)
							Qc = 1035.0*Math.Pow(H, -1.8283); //H^-1.8283
						else if (H >= 3.0)
							Qc = -100.0*H+500.0;
					}
					break;
				
				case 3: //LT 12
					{
						if (H < 4.1)
							Qc = 2222.3*Math.Pow(H, -1.5902); //H^-1.5902
						else if (H >= 4.1)
							Qc = 200.0;
					}
					break;
				
				case 4: //HT 26
					{
						Qc = 3902.0*Math.Pow(H, -1.2297); //H^-1.2297
					}
					break;

				case 5: //HT 30
					{
						if (H < 4.0)
							Qc = 3062.3*Math.Pow(H, -1.3116); //H^-1.3116
						else if (H >= 4.0)
							Qc = 500.0;
					}
					break;

				case 6: //HT 38
					{
						Qc = 3902.0*Math.Pow(H, -1.2297); //H^-1.2297
					}
					break;

				case 7: //HT 45
					{
						if (H < 1.8)
							Qc = 4267.9*Math.Pow(H, -1.4665); //H^-1.4665
						else if (H >= 1.8)
							Qc = 3354.3*Math.Pow(H, -0.9307); //H^-0.9307
					}
					break;

				case 8: //HT 60
					{
						Pv = (1.33 + 0.31*D)*CalcolaCd(0)*carichi_QmaxRuota/1.0*Fd;
					}
					break;

				case 9: //convoglio qualsiasi a 2 assi
					{
						Pv = (1.51 + 0.42*D)*CalcolaCd(0)*carichi_QmaxRuota/1.0*Fd;
					}
					break;
			}
			
			// The second switch converts the fitted Qc and spreads it over the outer diameter with
			// the dynamic factor. Types 8 and 9 already hold their Pv.
			switch (carichi_TipoConvoglio)
			{
				case 0: //non assegnato
					return 0.0;
				
				case 1: //LT 3
				case 2: //LT 6
				case 3: //LT 12
				case 4: //HT 26
				case 5: //HT 30
				case 6: //HT 38
				case 7: //HT 45
					//Conversione di Qc da ton/m a kN/m
					Qc = Qc*9.806;
					//Moltiplica per l'area di distribuzione L = diametro esterno
					Pv = Qc*D*Fd/1000.0;
					break;
				case 8: //HT 60
				case 9: //convoglio qualsiasi a 2 assi
					break;
			}
			
			// The result is stored in carichi_Qc, which CalcoloRigido and both flexible methods
			// read.
			carichi_Qc = Pv;
			return carichi_Qc;
		}
		
		public static double CalcolaQd()
		{
			double D = tubaz_De/1000.0;
			double H = posa_Hr;

			double Fd = 0.0;
			if (carichi_Fd == 0) //fattore dinamico strade e autostrade
			{
				Fd = 1.0 + 0.3/H;
			}
			else if (carichi_Fd == 1) //fattore dinamico ferrovie
			{
				Fd = 1.0 + 0.6/H;
			}

			// Distributed surface load: Cd for the loaded area × carichi_Pd × outer diameter ×
			// dynamic factor. It uses the same Fd rule as CalcolaPvc and is stored in carichi_Qd.
			carichi_Qd = CalcolaCd(1)*carichi_Pd*D*Fd;
			
			return carichi_Qd;
		}
		
		public static double calcQw()
		{
			// Water load is zero unless posa_Falda is set and posa_Hw is positive. Example: Hw=1,
			// D=0.5 gives 9.8·1.25·0.5≈6.125.
			double Dt = tubaz_De/1000.0;

			if (posa_Falda && posa_Hw > 0.0)
				return (gamma_w*(posa_Hw + Dt/2.0)*Dt);
			else
				return 0.0;
		}
		
		public static void CalcoloRigido()
		{
			//dati comuni
			double H = posa_Hr;
			double D = tubaz_De/1000.0;
			double Ds = tubaz_Spessore/1000.0;
			double Di = D - 2.0*Ds;
			double fi = terreno_fi;
			double K = posa_Coeff_K;
			
			// Calling calcQrRigido also overwrites the shared Q and tipotrincea.
			Qst = calcQrRigido();
			double PressIdr = tubaz_PressIdr;
			
			//calcoli comuni
			Pvd = carichi_Qd;
			Pvc = carichi_Qc;
			// With internal pressure, Pa is the weight of water filling the inner section,
			// π·Di²/4·9.81. Otherwise a fixed coefficient times Di² is used.
			if (FlagPressione && PressIdr > 0.0)
				Pa = Math.PI*Math.Pow(Di, 2.0)/4.0*9810.0/1000.0;
			else
				Pa = 5788.0*Math.Pow(Di, 2.0)/1000.0;
			Qw = calcQw();
			// Total load adds soil, both traffic loads, Pa and water. The traffic values are read
			// as already stored, not recomputed here.
			Qt = Qst + Pvd + Pvc + Pa + Qw;
			
			if (TipoVerificaRigide == 0)
			{
				// Replaces the soil-load Q left by calcQrRigido with the class resistance times
				// inner diameter. The laying coefficient K then scales it to Qver.
				Q = ClasseRes*Di;
				Qver = K*Q;
				mu = Qver/Qt;
				// The test is strict, so a ratio exactly equal to CoeffSicR fails. When Qt is 0,
				// mu is infinite and passes.
				if (mu > CoeffSicR)
					bVerifica = true;
				else
					bVerifica = false;
				if (FlagPressione && PressIdr > 0.0) //Verifiche effetto pressione acqua
				{
					bVerificaPress = true;
					// Both pressure limits read Ps, vz and vd as set by the caller. bVerificaPress
					// changes only when pressure is on, so otherwise it keeps its previous value.
					Fatt1 = Ps/vz*(1.0 - Math.Pow(Qt/(K*Q), 2.0));
					Fatt2 = K*Q/vd*Math.Pow(1.0 - PressIdr/Ps, 1.0/2.0);
					if (PressIdr <= Fatt1 && Qt <= Fatt2)
						bVerificaPress = true;
					else
						bVerificaPress = false;
				}
			}
			else if (TipoVerificaRigide == 1)
			{
				// Line load is turned into pressure per unit diameter (÷D÷10). The water part q is
				// added again in pq only when posa_Falda is set.
				double p = (Qst + Qw + Pvd + Pvc + Pa)/D/10.0, Pint;
				if (FlagPressione) Pint = PressIdr; else Pint = 0.0;
				double q;
				if (posa_Falda) q = Qw/D/10.0; else q = 0.0;
				double r = D-Ds;
				r = r*100.0;
				double Es = terreno_ModuloE*100.0;
				double E = tubaz_ModuloE*100.0;
				
				double pq = p + q;
				double J = Math.Pow(Ds*100.0, 3.0)/12.0;
				
				// The ring moment is reduced by a soil-support term and increased by a pressure
				// term. If that denominator reaches 0 or below, the moment becomes infinite or
				// changes sign.
				MM = p*r*r/4.0*Kalfa/(1.0 + 0.015*Es/E*Math.Pow(r, 3.0)/J - pq*Math.Pow(r, 3.0)/(24.0*E*J));
				sigmaM = 6.0*MM/Math.Pow(Ds*100.0, 2.0) + Pint*D/2.0/Ds;
				epsM = sigmaM/E*1000.0;
				// The safety factor is the smaller of the stress ratio and the strain ratio. A
				// zero stress makes both ratios infinite.
				double a_ = SigmaMLim/sigmaM;
				double b_ = EpsMLim/epsM;
				if (a_ < b_)
					muM = a_;
				else
					muM = b_;
				
				if (muM >= CoeffSicM)
					bVerifica = true;
				else
					bVerifica = false;
				// MM is scaled by 100 only after the check, so the stored moment is in different
				// units from those used in sigmaM.
				MM = MM*100.0;
			}
		}
		
		//--------------------------------------------------
		
		public static double Qst = 0; //carico del terreno in batteria
		/// <summary>
		/// Results of the Spangler stress check and of the deflection check. The arrays hold one
		/// entry per section index 0, 1 and 2.
		/// </summary>
		public static bool bVerificaFless = false;
		public static bool[] bVerificaFless_i = new bool[3];
		public static bool bVerificaDY = false;
		public static bool bVerifica1 = false, bVerifica2 = false, bVerifica3 = false;
		public static double muPress = 0, epsPress = 0, sigmaPress = 0;
		
		/// <summary>
		/// Shared working values. Wl is the live load from CalcoloFlessibileAWWA. Gc, Gw, Ho, Ht
		/// and pw are the Spangler load components, and RIG is written by CalcRG.
		/// </summary>
		public static double Wl = 0.0, RIG = 0.0, Ht = 0.0, Ho = 0.0, Gw = 0.0, Gc = 0.0, pw = 0.0, Dx = 0.0;
		/// <summary>
		/// Normal forces (N*) and moments (M*) for each load component at section index 0..2. N and
		/// M are the sums, and sigmae/sigmai are the stresses on each face.
		/// </summary>
		public static double[] NGc = new double[3];
		public static double[] NGw = new double[3];
		public static double[] NQ = new double[3];
		public static double[] NHt = new double[3];
		public static double[] NHo = new double[3];
		public static double[] Np = new double[3];
		public static double[] N = new double[3];
		public static double[] MGc = new double[3];
		public static double[] MGw = new double[3];
		public static double[] MQ = new double[3];
		public static double[] MHt = new double[3];
		public static double[] MHo = new double[3];
		public static double[] Mp = new double[3];
		public static double[] M = new double[3];
		public static double[] sigmae = new double[3];
		public static double[] sigmai = new double[3];
		
		/// <summary>
		/// Written by both calcQr* methods: 1 for a narrow trench, 0 otherwise.
		/// </summary>
		public static int tipotrincea = 0;
		
		public static void CalcoloInflessione(double Qfisso, double Qmobile)
		{
			//dati comuni
			double De = tubaz_De/1000.0;
			double Ds = tubaz_Spessore/1000.0;
			double xr = tubaz_fattR;
			double Kx = tubaz_coeff_Kx;
			double Eg = tubaz_ModuloE*100.0;
			double Ig = Math.Pow(Ds*100.0, 3.0)/12.0;
			double Ka = tubaz_Ka;
			double Es = terreno_ModuloE*100.0;
			double Rm = (De-Ds)/2.0*100.0;
			double Dca = tubaz_Da;
			// Deflection: the fixed load is scaled by the lag factor xr and added to the moving
			// load. The total is multiplied by Kx·Rm³ and divided by ring stiffness plus
			// 0.061·Ka·Es·Rm³, then the allowance tubaz_Da is added.
			DY = (xr*Qfisso + Qmobile)*Kx*Math.Pow(Rm, 3.0)/(Eg*Ig + 0.061*Ka*Es*Math.Pow(Rm, 3.0)) + Dca;
			// DY_D is the deflection as a percentage of the outer diameter. Both are in the same
			// ×100 scale.
			DY_D = DY/(De*100.0)*100.0;
			// This sets bVerifica as well as bVerificaDY, which overwrites any bVerifica set
			// earlier by the caller.
			if (DY_D <= DyMax) { bVerifica = true; bVerificaDY = true; } else { bVerifica = false; bVerificaDY = false; }
		}

		public static void CalcoloFlessibileAWWA(bool bCalcPvc, bool bCalcQd)
		{
			double D = tubaz_De/1000.0;
			double S = tubaz_Spessore/1000.0;
			double Eg = tubaz_ModuloE*100.0;
			double Ig = Math.Pow(S*100.0, 3.0)/12.0;
			double Es = terreno_ModuloE*100.0;
			
			// Uses the prism soil load. The water load here uses a unit weight of 10 instead of
			// gamma_w.
			Qst = calcQrFlessibile();
			
			Qw = 0.0;
			if (posa_Falda && posa_Hw > 0.0)
				Qw = 10.0*(posa_Hw + D/2.0)*D;
			else
				Qw = 0.0;
			double We = (Qst + Qw)*10.0;
			
			// The flags let the caller keep previously stored traffic loads instead of recomputing
			// them.
			if (bCalcPvc)
				CalcolaPvc();
			if (bCalcQd)
				CalcolaQd();
			
			double Qd1 = carichi_Qd;
			double Qc1 = carichi_Qc;
			double Di = D - 2.0*S;
			double PressIdr = tubaz_PressIdr;
			if (FlagPressione && PressIdr > 0.0)
				Pa = Math.PI*Math.Pow(Di, 2.0)/4.0*9810.0/1000.0;
			else
				Pa = 5788.0*Math.Pow(Di, 2.0)/1000.0;
			// Wl is the moving load passed to the deflection formula. It also decides below
			// whether the live-load buckling check runs.
			Wl = (Qd1 + Qc1)*10.0;
			
			CalcoloInflessione(We, Wl);
			
			double sigmaMl = SigmaMLim*100.0;
			double epsMl = EpsMLim;
			// Bending stress and strain come from relative deflection DY/D, the shape factor
			// tubaz_Df and the thickness ratio S/D. A zero deflection makes both 0 and the ratios
			// below infinite.
			sigmaF = tubaz_Df*Eg*(DY/(D*100.0))*(S/D);
			epsF = tubaz_Df*(DY/(D*100.0))*(S/D)*1000.0;
			double a_ = sigmaMl/sigmaF;
			double b_ = epsMl/epsF;
			if (a_ < b_)
				mu = a_;
			else
				mu = b_;
			if (mu >= CoeffSicF)
				bVerifica1 = true;
			else
				bVerifica1 = false;
			// The combined check adds hoop stress from internal pressure, P·D/(2S), to the bending
			// term. Without pressure, bVerificaPress is left unchanged.
			if (FlagPressione)
			{
				sigmaPress = PressIdr*((D/(2.0*S))) + tubaz_Df*Eg*(DY/(D*100.0))*(S/D);
				epsPress = (PressIdr/Eg*((D/(2.0*S))) + tubaz_Df*(DY/(D*100.0))*(S/D))*1000.0;
				a_ = sigmaMl/sigmaPress;
				b_ = epsMl/epsPress;
				if (a_ < b_)
					muPress = a_;
				else
					muPress = b_;
				if (muPress >= CoeffSicF)
					bVerificaPress = true;
				else
					bVerificaPress = false;
			}

			double Z = posa_Hr*100.0;
			double Zw;
			if (!posa_Falda)
				Zw = 0.0;
			else
				Zw = posa_Hw*100.0;
			// With cover under 60 (0.6 m in ×100 scale), or posa_Hw above Z, the method returns
			// before the buckling values and bVerifica2/3 are reset, so results from an earlier
			// call stay.
			if (Z < 60.0) return;
			if (posa_Hw > Z) return;
			
			double ng = tubaz_Fs;
			// C reduces with the water height ratio. Example: Zw=100, Z=200 gives 1−0.165=0.835.
			double C = 1.0 - 0.33*(Zw/Z);
			// Since Z is at least 60 here, exp(−0.213·Z) is below 3e−6, so y is essentially 1.
			double y = 1.0/(1.0 + 4.0*Math.Exp(-0.213*Z));

			// Allowable buckling pressure: sqrt(32·C·y·Es·E·I/D³) divided by the factor tubaz_Fs.
			Buckling_qa = (1.0/ng)*Math.Pow(32.0*C*y*Es*Eg*Ig/Math.Pow(D*100.0, 3.0), 1.0/2.0);
			double Pv = tubaz_Pv;
			bVerifica2 = false;
			Buckling_q1 = 0.0;
			// The check with internal vacuum runs only when tubaz_Pv is non-zero, and the
			// live-load check only when Wl is positive. Otherwise each flag stays false and its q
			// is 0.
			if (Pv != 0.0)
			{
				Buckling_q1 = 0.01*Zw + C*We/(D*100.0) + Pv;
				if (Buckling_q1 <= Buckling_qa)
					bVerifica2 = true;
				else
					bVerifica2 = false;
			}

			bVerifica3 = false;
			Buckling_q2 = 0.0;
			if (Wl > 0.0)
			{
				Buckling_q2 = 0.01*Zw + C*We/(D*100.0) + Wl/(D*100.0);
				if (Buckling_q2 <= Buckling_qa)
					bVerifica3 = true;
				else
					bVerifica3 = false;
			}
		}

		/// <summary>
		/// Each coefficient lookup picks C by exact equality on the bedding angle (180, 120 or 90)
		/// and section index 0..2. Any other angle or index gives C=0, so that component
		/// contributes nothing.
		/// </summary>
		public static double getNGc(double Gc, double _2alfa, int sez)
		{
			double C = 0.0;
			
			if (_2alfa == 180.0 && sez == 0) C = -0.027;
			else if (_2alfa == 180.0 && sez == 1) C = 0.25;
			else if (_2alfa == 180.0 && sez == 2) C = 0.027;
			else if (_2alfa == 120.0 && sez == 0) C = -0.040;
			else if (_2alfa == 120.0 && sez == 1) C = 0.25;
			else if (_2alfa == 120.0 && sez == 2) C = 0.040;
			else if (_2alfa == 90.0 && sez == 0) C = -0.053;
			else if (_2alfa == 90.0 && sez == 1) C = 0.25;
			else if (_2alfa == 90.0 && sez == 2) C = 0.053;
			
			return C*Gc;
		}
		
		public static double getMGc(double Gc, double d, double _2alfa, int sez)
		{
			double C = 0.0;
			
			if (_2alfa == 180.0 && sez == 0) C = 0.028;
			else if (_2alfa == 180.0 && sez == 1) C = -0.031;
			else if (_2alfa == 180.0 && sez == 2) C = 0.035;
			else if (_2alfa == 120.0 && sez == 0) C = 0.030;
			else if (_2alfa == 120.0 && sez == 1) C = -0.035;
			else if (_2alfa == 120.0 && sez == 2) C = 0.042;
			else if (_2alfa == 90.0 && sez == 0) C = 0.033;
			else if (_2alfa == 90.0 && sez == 1) C = -0.039;
			else if (_2alfa == 90.0 && sez == 2) C = 0.051;
			
			return C*Gc*d;
		}
		
		public static double getNGw(double Gw, double _2alfa, int sez)
		{
			double C = 0.0;
			
			if (_2alfa == 180.0 && sez == 0) C = -0.186;
			else if (_2alfa == 180.0 && sez == 1) C = -0.068;
			else if (_2alfa == 180.0 && sez == 2) C = -0.451;
			else if (_2alfa == 120.0 && sez == 0) C = -0.199;
			else if (_2alfa == 120.0 && sez == 1) C = -0.068;
			else if (_2alfa == 120.0 && sez == 2) C = -0.438;
			else if (_2alfa == 90.0 && sez == 0) C = -0.212;
			else if (_2alfa == 90.0 && sez == 1) C = -0.068;
			else if (_2alfa == 90.0 && sez == 2) C = -0.424;
			
			return C*Gw;
		}
		
		public static double getMGw(double Gw, double d, double _2alfa, int sez)
		{
			double C = 0.0;
			
			if (_2alfa == 180.0 && sez == 0) C = 0.028;
			else if (_2alfa == 180.0 && sez == 1) C = -0.031;
			else if (_2alfa == 180.0 && sez == 2) C = 0.035;
			else if (_2alfa == 120.0 && sez == 0) C = 0.030;
			else if (_2alfa == 120.0 && sez == 1) C = -0.035;
			else if (_2alfa == 120.0 && sez == 2) C = 0.042;
			else if (_2alfa == 90.0 && sez == 0) C = 0.033;
			else if (_2alfa == 90.0 && sez == 1) C = -0.039;
			else if (_2alfa == 90.0 && sez == 2) C = 0.051;
			
			return C*Gw*d;
		}
		
		public static double getNQ(double Q, double _2alfa, int sez)
		{
			double C = 0.0;
			
			if (_2alfa == 180.0 && sez == 0) C = 0.000;
			else if (_2alfa == 180.0 && sez == 1) C = 0.5;
			else if (_2alfa == 180.0 && sez == 2) C = 0.000;
			else if (_2alfa == 120.0 && sez == 0) C = -0.013;
			else if (_2alfa == 120.0 && sez == 1) C = 0.5;
			else if (_2alfa == 120.0 && sez == 2) C = 0.013;
			else if (_2alfa == 90.0 && sez == 0) C = -0.027;
			else if (_2alfa == 90.0 && sez == 1) C = 0.5;
			else if (_2alfa == 90.0 && sez == 2) C = 0.027;
			
			return C*Q;
		}
		
		public static double getMQ(double Q, double d, double _2alfa, int sez)
		{
			double C = 0.0;
			
			if (_2alfa == 180.0 && sez == 0) C = 0.063;
			else if (_2alfa == 180.0 && sez == 1) C = -0.063;
			else if (_2alfa == 180.0 && sez == 2) C = 0.063;
			else if (_2alfa == 120.0 && sez == 0) C = 0.066;
			else if (_2alfa == 120.0 && sez == 1) C = -0.066;
			else if (_2alfa == 120.0 && sez == 2) C = 0.069;
			else if (_2alfa == 90.0 && sez == 0) C = 0.069;
			else if (_2alfa == 90.0 && sez == 1) C = -0.070;
			else if (_2alfa == 90.0 && sez == 2) C = 0.078;
			
			return C*Q*d;
		}
		
		/// <summary>
		/// The lateral-pressure coefficients depend only on section index, not on bedding angle.
		/// </summary>
		public static double getNHo(double Ho, int sez)
		{
			double C = 0.0;
			
			if (sez == 0) C = 0.5;
			else if (sez == 1) C = 0.0;
			else if (sez == 2) C = 0.5;

			return C*Ho;
		}

		public static double getMHo(double Ho, double d, int sez)
		{
			double C = 0.0;
			
			if (sez == 0) C = -0.063;
			else if (sez == 1) C = 0.063;
			else if (sez == 2) C = -0.063;

			return C*Ho*d;
		}

		public static double getNHt(double Ht, int sez)
		{
			double C = 0.0;
			
			if (sez == 0) C = 0.313;
			else if (sez == 1) C = 0.0;
			else if (sez == 2) C = 0.687;

			return C*Ht;
		}

		public static double getMHt(double Ht, double d, int sez)
		{
			double C = 0.0;
			
			if (sez == 0) C = -0.052;
			else if (sez == 1) C = 0.063;
			else if (sez == 2) C = -0.073;

			return C*Ht*d;
		}

		/// <summary>
		/// Pressure normal force is −0.5·p·d at every section, and getMp always returns 0.
		/// </summary>
		public static double getNp(double p, double d, int sez) // Pressione idraulica
		{
			double C = 0.0;
			
			if (sez == 0) C = -0.5;
			else if (sez == 1) C = -0.5;
			else if (sez == 2) C = -0.5;
			
			return C*p*d;
		}
		
		public static double getMp(int sez) // Pressione idraulica
		{
			return 0.0;
		}

		public static void CalcoloFlessibileSpangler(bool bCalcPvc, bool bCalcQd)
		{
			//dati comuni
			double D = (tubaz_De - tubaz_Spessore)/1000.0;
			// D here is the mean diameter (outer minus one thickness) in metres.
			double S = tubaz_Spessore/1000.0;
			double alfa = posa_a;
			double f = terreno_fi;
			double ci = tubaz_ps;
			double g_w = gamma_w;
			// Rankine active coefficient. Example: φ=30° gives tan²30°≈0.333.
			double Ka = Math.Pow(Math.Tan((45.0-f/2.0)*Math.PI/180.0), 2.0);
			
			// Self weight Gc uses tubaz_ps as unit weight over the wall ring. Gw is the weight of
			// water filling the bore.
			Gc = ci*Math.PI*D*S;
			Gw = g_w*Math.PI*Math.Pow(D-S, 2.0)/4.0;
			
			Qst = calcQrSpangler();
			Qw = calcQw();
			if (bCalcPvc)
				CalcolaPvc();
			if (bCalcQd)
				CalcolaQd();
			// The traffic terms are the stored carichi_Qc and carichi_Qd, which may have just been
			// recomputed via the flags.
			Qt = Qst + Qw + carichi_Qc + carichi_Qd;
			// Ho is the lateral soil thrust over the pipe height at cover depth. Ht is the added
			// triangular thrust across the pipe height itself.
			Ho = terreno_gamma*posa_Hr*(D+S)*Ka;
			Ht = terreno_gamma*Math.Pow(D+S, 2.0)*Ka/2.0;
			pw = 0.0;
			if (FlagPressione)
				pw = tubaz_PressIdr*10.0;
			
			// Both flags start true, and any section that fails clears them.
			bVerifica = true;
			bVerificaFless = true;
			for (int i=0; i<=2; i++)
			{
				NGc[i] = getNGc(Gc, alfa, i);
				NGw[i] = getNGw(Gw, alfa, i);
				NQ[i] = getNQ(Qt, alfa, i);
				NHt[i] = getNHt(Ht, i);
				NHo[i] = getNHo(Ho, i);
				Np[i] = getNp(pw, D, i);
				N[i] = NGc[i] + NGw[i] + NQ[i] + NHt[i] + NHo[i] + Np[i];
				
				MGc[i] = getMGc(Gc, D, alfa, i);
				MGw[i] = getMGw(Gw, D, alfa, i);
				MQ[i] = getMQ(Qt, D, alfa, i);
				MHt[i] = getMHt(Ht, D, i);
				MHo[i] = getMHo(Ho, D, i);
				Mp[i] = getMp(i);
				M[i] = MGc[i] + MGw[i] + MQ[i] + MHt[i] + MHo[i] + Mp[i];
				
				// Outer and inner face stresses combine the normal stress N/S with the bending
				// stress ±6M/S², then divide by 1000.
				sigmae[i] = (N[i]/S + 6.0*M[i]/(S*S))/1000.0;
				sigmai[i] = (N[i]/S - 6.0*M[i]/(S*S))/1000.0;
				// A section passes only when both face stresses are within SigmaMLim in absolute
				// value.
				bVerificaFless_i[i] = (Math.Abs(sigmae[i]) <= SigmaMLim && Math.Abs(sigmai[i]) <= SigmaMLim);
				
				if (!bVerificaFless_i[i]) bVerifica = false;
				if (!bVerificaFless_i[i]) bVerificaFless = false;
			}
			
			//calcolo inflessione
			double Qfisso = (Qst + Qw)*10.0, Qmobile = (carichi_Qc + carichi_Qd)*10.0;
			// CalcoloInflessione runs last and overwrites bVerifica with the deflection result.
			// The stress outcome is kept in bVerificaFless.
			CalcoloInflessione(Qfisso, Qmobile);
		}
	}
}
