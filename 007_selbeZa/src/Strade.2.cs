/*
 * Static road-design helpers. The tipo and ambito strings are matched against the lists below to
 * pick design speeds, grades, cross slopes and friction, and these feed the formulas for radius,
 * straight length, stopping distance and vertical curves. The curve routines take a vertex A, P,
 * B. getCaso classifies it, and the wrapper swaps A and B for mirrored cases and moves copies of
 * the points into a local frame. It then calls the matching N method and maps the points in
 * CurvaResult back. The only shared state is the static lists, which every lookup compares by
 * exact string.
 */
using System;
using ExtMath;

namespace selbeZa
{
	public class Strade
	{
		/// <summary>
		/// _Vp and _LRmin are paired by index, so the speed _Vp[i] maps to the minimum straight
		/// length _LRmin[i]. Both arrays must keep the same length and ascending speed order for
		/// getLRmin's interpolation.
		/// </summary>
		public static double[] _Vp = new double[11] {40,50,60,70,80,90,100,110,120,130,140 };
		public static double[] _LRmin = new double[11] { 30,40,50,65,90,115,150,190,250,300,360 };
		/// <summary>
		/// The lists below are compared with string.Equals, which is ordinal and case-sensitive.
		/// The lookups therefore match only when callers pass these exact texts, and editing a text
		/// here changes every match.
		/// </summary>
		public  static string[]  _ListofTipoRete = new string[]{"Rete primaria", "Rete principale", "Rete secondaria", "Rete locale"};
		public  static string[]  _ListofTipoStrada = new string[]{"A - Autostrade (extraurbane ed urbane)","B - Strade extraurbane principali","C - Strade extraurbane secondarie","D - Strade urbane di scorrimento","E - Strade urbane di quartiere","F - Strade locali (extraurbane ed urbane)"};
		public  static string[]  _ListofAmbitoStradaA = new string[]{"Extraurbano strada principale", "Extraurbano strada di servizio", "Urbano strada principale", "Urbano strada di servizio"};
		public  static string[]  _ListofAmbitoStradaB = new string[]{"Extraurbano strada principale", "Extraurbano strada di servizio"};
		public  static string[]  _ListofAmbitoStradaC = new string[]{"Extraurbano C1", "Extraurbano C2"};
		public  static string[]  _ListofAmbitoStradaD = new string[]{"Urbano strada principale", "Urbano strada di servizio"};
		public  static string[]  _ListofAmbitoStradaE = new string[]{"Urbano"};
		public  static string[]  _ListofAmbitoStradaF = new string[]{"Extraurbano F1", "Extraurbano F2", "Urbano"};
		public  static string[]  _ListofPiattaformaStrada = new string[]{"A1 - strada extraurbana principale a 2+2 corsie L=25m", 
						"A2 - strada extraurbana principale a 3+2 corsie L=32.5m",
						"B1 - strada extraurbana principale a 2+2 corsie L=22m",
						"C1 - strada extraurbana secondaria ad una corsia L=10.5",
						"C2 - strada extraurbana secondaria ad una corsia L=9.50",
						"D1 - strada urbana di scorrimento a 2+2 corsie L=20.8m",
						"E1 - strada urbana di quartiere a due corsie L=10m",
						"F1 - strada extraurbana a due corsie L=9.00m",
						"F2 - strada extraurbana a due corsie L=8.50m" };
		public  static string[]  _ListofTipoSensiStrada = new string[]{"Doppio senso di marcia", "Senso unico di marcia"};
		public  static string[]  _ListofElementiStrada = new string[]{"Rettifilo", "Curva circolare", "Clotoide"};

		/// <summary>
		/// Picks the lower design speed by matching tipo against _ListofTipoStrada and then ambito
		/// against that type's own list. A pair that matches nothing, such as type E with
		/// "Extraurbano C1", falls through and returns 0.0. A null tipo throws
		/// NullReferenceException at the first Equals. Example: type A with "Urbano strada
		/// principale" gives 80.
		/// </summary>
		public static double getVmin(string tipo, string ambito)
		{
			double Vmin = 0.0;
			if (tipo.Equals(_ListofTipoStrada[0]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaA[0]) == true) Vmin = 90.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[1]) == true) Vmin = 40.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[2]) == true) Vmin = 80.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[3]) == true) Vmin = 40.0;
			}
			else if (tipo.Equals (_ListofTipoStrada [1]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaB[0]) == true) Vmin = 70.0;
				else if (ambito.Equals(_ListofAmbitoStradaB[1]) == true) Vmin = 40.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[2]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaC[0]) == true) Vmin = 60.0;
				else if (ambito.Equals(_ListofAmbitoStradaC[1]) == true) Vmin = 60.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[3]) == true) {
				if (ambito.Equals (_ListofAmbitoStradaD [0]) == true) Vmin = 50.0;
				else if (ambito.Equals (_ListofAmbitoStradaD [1] ) == true) Vmin = 25.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[4]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaE [0]) == true) Vmin = 40.0;
			}
			else if (tipo.Equals(_ListofTipoStrada [5]))
			{
				if (ambito.Equals (_ListofAmbitoStradaF [0]) == true) Vmin = 40.0;
				else if (ambito.Equals(_ListofAmbitoStradaF [1]) == true) Vmin = 40.0;
				else if (ambito.Equals (_ListofAmbitoStradaF [2] ) == true) Vmin = 25.0;
			}
			return Vmin;
		}
		/// <summary>
		/// Uses the same tipo/ambito matching as getVmin and gives the upper design speed. For
		/// every listed pair, Vmax is not below Vmin; for example, a type D service road spans 25
		/// to 60. Unmatched pairs return 0.0.
		/// </summary>
		public static double getVmax(string tipo, string ambito)
		{
			double Vmax = 0.0;
			if (tipo.Equals(_ListofTipoStrada[0]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaA[0]) == true) Vmax = 140.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[1]) == true) Vmax = 100.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[2]) == true) Vmax = 140.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[3]) == true) Vmax = 60.0;
			}
			else if (tipo.Equals (_ListofTipoStrada [1]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaB[0]) == true) Vmax = 120.0;
				else if (ambito.Equals(_ListofAmbitoStradaB[1]) == true) Vmax = 100.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[2]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaC[0]) == true) Vmax = 100.0;
				else if (ambito.Equals(_ListofAmbitoStradaC[1]) == true) Vmax = 100.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[3]) == true) {
				if (ambito.Equals (_ListofAmbitoStradaD [0]) == true) Vmax = 80.0;
				else if (ambito.Equals (_ListofAmbitoStradaD [1] ) == true) Vmax = 60.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[4]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaE [0]) == true) Vmax = 60.0;
			}
			else if (tipo.Equals(_ListofTipoStrada [5]))
			{
				if (ambito.Equals (_ListofAmbitoStradaF [0]) == true) Vmax = 100.0;
				else if (ambito.Equals(_ListofAmbitoStradaF [1]) == true) Vmax = 100.0;
				else if (ambito.Equals (_ListofAmbitoStradaF [2] ) == true) Vmax = 60.0;
			}
			return Vmax;
		}
		
		/// <summary>
		/// Returns the maximum longitudinal grade in percent, from 5 on rural type A roads up to 10
		/// in every F context. Unmatched pairs return 0.0.
		/// </summary>
		public static double getImax(string tipo, string ambito)
		{
			// pendenza massima in percentuale
			double Imax = 0.0;
			if (tipo.Equals(_ListofTipoStrada[0]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaA[0]) == true) Imax = 5.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[1]) == true) Imax = 5.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[2]) == true) Imax = 6.0;
				else if (ambito.Equals(_ListofAmbitoStradaA[3]) == true) Imax = 6.0;
			}
			else if (tipo.Equals (_ListofTipoStrada [1]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaB[0]) == true) Imax = 6.0;
				else if (ambito.Equals(_ListofAmbitoStradaB[1]) == true) Imax = 6.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[2]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaC[0]) == true) Imax = 7.0;
				else if (ambito.Equals(_ListofAmbitoStradaC[1]) == true) Imax = 7.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[3]) == true) {
				if (ambito.Equals (_ListofAmbitoStradaD [0]) == true) Imax = 6.0;
				else if (ambito.Equals (_ListofAmbitoStradaD [1] ) == true) Imax = 6.0;
			}
			else if (tipo.Equals(_ListofTipoStrada[4]) == true) {
				if (ambito.Equals(_ListofAmbitoStradaE [0]) == true) Imax = 8.0;
			}
			else if (tipo.Equals(_ListofTipoStrada [5]))
			{
				if (ambito.Equals (_ListofAmbitoStradaF [0]) == true) Imax = 10.0;
				else if (ambito.Equals(_ListofAmbitoStradaF [1]) == true) Imax = 10.0;
				else if (ambito.Equals (_ListofAmbitoStradaF [2] ) == true) Imax = 10.0;
			}
			return Imax;
		}
		
		/// <summary>
		/// The maximum straight length grows linearly with speed: Vmax 140 gives 140 × 22 = 3080.
		/// </summary>
		public static double getLRmax(double Vmax)
		{
			// Lunghezza massima dei rettifili
			double sLRmax = 0.0;
			sLRmax = Vmax  * 22.0;
			return sLRmax;
		}
		
		/// <summary>
		/// Builds an interpolator over the _Vp/_LRmin table on each call. Vmin 90 sits on a table
		/// node and maps to 115; speeds between nodes are resolved by interpolaLIN.
		/// </summary>
		public static double getLRmin(double Vmin)
		{
			// Lunghezza minima dei rettifili
			double sLRmin = 0.0;
			Interpolazione interpolatore = new Interpolazione(_Vp, _LRmin);
			sLRmin = interpolatore.interpolaLIN(Vmin);
			return sLRmin;
		}
		
		/// <summary>
		/// Chooses the side-friction coefficient from one of two speed tables. Types A, B and C,
		/// plus F in context F1 with V from 40 to 140, use the 40–140 table. Types D and E, plus
		/// any remaining F with V from 25 to 80, use the 25–80 table. Anything else, such as F1 at
		/// 150, urban F at 90 or an unknown type, returns the constant 0.09.
		/// </summary>
		public static double getfT(string tipo, string ambito, double V)
		{
			// determina il valor medio del coefficciente di attrito laterale ft
			double ft = 0.09;
					
			// The first branch wins, so F1 at 60 uses the upper table even though it also fits the
			// 25–80 range below.
			if (tipo.Equals(_ListofTipoStrada[0]) == true || 
			    tipo.Equals(_ListofTipoStrada[1]) == true || 
			    tipo.Equals(_ListofTipoStrada[2]) == true ||
			    (tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF[0]) && V >= 40.0 && V <= 140.0))
			{
				// Vi and fi are paired by index, with fi falling from 0.21 at 40 to 0.09 at 140.
				double[] Vi = new double[]{40,   60,   80,   100,  120,  140};
				double[] fi = new double[]{0.21, 0.17, 0.13, 0.11, 0.11, 0.09};
				Interpolazione interpolatore = new Interpolazione(Vi, fi);
				return interpolatore.interpolaLIN(V);
			}
			else if (tipo.Equals(_ListofTipoStrada[3]) == true || 
			         tipo.Equals(_ListofTipoStrada[4]) == true ||
			         (tipo.Equals(_ListofTipoStrada[5]) && V >= 25.0 && V <= 80.0 ))
			{
				double[] Vi = new double[]{25,   40,   60,   80  };
				double[] fi = new double[]{0.22, 0.21, 0.20, 0.16};
				Interpolazione interpolatore = new Interpolazione(Vi, fi);
				return interpolatore.interpolaLIN(V);
			}
			
			return ft;
		}
		
		/// <summary>
		/// The minimum cross slope is 2.5 percent whatever tipo and ambito are passed.
		/// </summary>
		public static double getqmin(string tipo, string ambito)
		{
			// Pendenza  trasversale minima della piattaforma stradale
			return 2.5;
		}
		
		/// <summary>
		/// Returns the maximum cross slope in percent: 7 for types A, B and C and for F in context
		/// F1, and 5 for type D. Everything else, including E, the other F contexts and unmatched
		/// strings, gets 3.5.
		/// </summary>
		public static double getqmax(string tipo, string ambito)
		{
			// Pendenza  trasversale massima della piattaforma stradale
			if (tipo.Equals(_ListofTipoStrada[0]) == true ||
			    tipo.Equals(_ListofTipoStrada[1]) == true ||
			    tipo.Equals(_ListofTipoStrada[2]) == true ||
			    (tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF [0]) == true))
				return 7.0;
			else if (tipo.Equals(_ListofTipoStrada[3]) == true )
				return 5.0;
			else
				return 3.5 ;
		}
	
		/// <summary>
		/// Returns the largest of three candidates for the clothoid parameter. These are a =
		/// 0.021·Vmax², b built from R/Dimax, Bi and the summed cross slopes qi + qf, and c = R/3.
		/// Example: Vmax 100 and R 450 give a = 210 and c = 150, so the result is 210 unless b is
		/// larger.
		/// </summary>
		public static double getAminClotodide1(double R, double Vmax, double Bi, double Dimax, double qi, double qf)
		{
			// Metodo Koharov per il calcolo delle clotoidi di Levo
			double a = 0.021 * Vmax * Vmax;
			double b = Math.Sqrt((R/Dimax)*100.0*Bi*(qi + qf));
			double c = R/3.0;
			double m = a;
			if (b > m) m = b;
			if (c > m) m = c;
			return m;
		}
		
		/// <summary>
		/// Computes the radius as V²/(127·(fT + q/100)), where q in percent is turned into a
		/// fraction and fT comes from getfT at the same V. Example: V 100, fT 0.11 and q 7 give
		/// 10000 / (127 × 0.18) ≈ 437.4.
		/// </summary>
		public static double getR(string tipo, string ambito, double V, double q)
		{
			double R = 0.0;
			double fT = getfT(tipo, ambito, V);
			R = V*V / (127 *(fT + q/100));
			return R;	
		}
		
		/// <summary>
		/// The minimum radius pairs the lowest design speed with the highest cross slope for the
		/// same tipo and ambito.
		/// </summary>
		public static double getRmin(string tipo, string ambito)
		{
			return getR(tipo, ambito, getVmin(tipo, ambito), getqmax(tipo, ambito));
		}
		
		/// <summary>
		/// Pairs the highest design speed with the highest cross slope.
		/// </summary>
		public static double getRstar(string tipo, string ambito)
		{
			return getR(tipo, ambito, getVmax(tipo, ambito), getqmax(tipo, ambito));
		}
		
		public static double getR25(string tipo, string ambito)
		{
			return getR(tipo, ambito, getVmax(tipo, ambito), getqmax(tipo, ambito));
		}
		
		/// <summary>
		/// Picks the friction coefficient from speed bands with upper bounds 48, 64, 80 and 96.
		/// Each bound belongs to the lower band, so v = 48 gives 0.36 when bBagnata is true and
		/// 0.62 when it is false.
		/// </summary>
		public static double getfe(double v, bool bBagnata)
		{
			if (bBagnata) 
			{
				if (v <= 48.0)
					return 0.36;
				else if (v <= 64.0)
					return 0.33;
				else if (v <= 80.0)
					return 0.31;
				else if (v <= 96.0)
					return 0.30;
				else 
					return 0.29;
			}
			else
			{
				if (v <= 48.0)
					return 0.62;
				else if (v <= 64.0)
					return 0.60;
				else if (v <= 80.0)
					return 0.58;
				else if (v <= 96.0)
					return 0.56;
				else 
					return 0.55;
			}
		}
		
		public static double getDa(double v, double i)
		{
			// distanza di arresto liberando da eventi innescanti
			// v  = velocità iniziale
			// i  = inclinazione della livelletta (+ se a scendere, - se a salire) espressa in percentuale

			double fe = getfe(v, true);
			// Always uses the bBagnata = true column. The term i/1000.0 is added to fe, so a
			// positive i enlarges the denominator and shortens the result.
			return v + (v*v)/(2.0*ExtMath.ExtMath._g*(fe + i/1000.0));
		}
		
		/// <summary>
		/// Returns the vertical curve length as a speed-banded coefficient times the absolute grade
		/// change, with isDosso choosing the column. Example: a crest at v 70 uses 2800, and grades
		/// of 2 then -3 give 2800 × 5 = 14000.
		/// </summary>
		public static double getLraccordo(double pend1, double pend2, double v)
		{
			double coeff = 0.0;
			if (isDosso(pend1, pend2) == true)
			{
				if (v <= 48.0)
					coeff = 800.0;
				else if (v <= 64.0)
					coeff = 1500.0;
				else if (v <= 80.0)
					coeff = 2800.0;
				else if (v <= 96.0)
					coeff = 5000.0;
				else 
					coeff = 8000.0;
			}
			else
			{
				if (v <= 48.0)
					coeff = 1000.0;
				else if (v <= 64.0)
					coeff = 1500.0;
				else if (v <= 80.0)
					coeff = 2500.0;
				else if (v <= 96.0)
					coeff = 3500.0;
				else 
					coeff = 4500.0;
			}
			return coeff * Math.Abs(pend2-pend1);
		}
		
		/// <summary>
		/// Linear in speed: v 50 gives 1000.
		/// </summary>
		public static double getDs(double v)
		{
			return 20.0 * v;
		}
		
		/// <summary>
		/// Returns false only for a descent followed by an ascent (pend1 &lt; 0, pend2 &gt; 0).
		/// Every other pair, including zero or equal grades, returns true.
		/// </summary>
		public static bool isDosso(double pend1, double pend2)
		{
			// determina se la livelletta è all'incirca un dosso
			// pend1 = pendenza iniziale
			// pend2 = pendenza finale
			// pend > 0.0 --> salita
			// pend < 0.0 --> discesa
			if (pend2 > 0.0 && pend1 < 0.0) return false;
			return true;
		}
		
		/// <summary>
		/// Computes the crest radius from D, L and Di. The sum h1 + h2 + 2√(h1·h2) equals (√h1 +
		/// √h2)², about 1.863 here, so D 100 with D ≤ L gives 10000 / 3.727 ≈ 2683. max_RV acts as
		/// a floor: any result below 20 returns 20.
		/// </summary>
		public static double calcRvDosso(double Di, double L, double D)
		{
			double RV = 0.0;
			double max_RV = 20.0;
			double h1 = 1.10; // altezza occhio al suolo
			double h2 = 0.10; // altezza ostacolo minimo da evitare
			if (D<=L) RV = D*D / (2.0*(h1+h2+2.0*Math.Sqrt(h1*h2)));
			else RV = (200.0/Di)*(D-100.0*(h1+h2+2.0*Math.Sqrt(h1*h2))/Di);
			
			if (RV>max_RV) return RV;
			return max_RV;				
		}
		
		/// <summary>
		/// Sag counterpart of calcRvDosso, with c and alfa in place of the two heights; Math.Sin
		/// reads alfa in radians. As in calcRvDosso, max_RV is a floor, here 40.
		/// </summary>
		public static double calcRvSacca(double Di, double L, double D)
		{
			double RV = 0.0;
			double max_RV = 40.0;
			double c = 0.5;
			double alfa = 1.0;
			
			if (D<=L) RV = D*D / (2.0*(c + D*Math.Sin(alfa)));
			else RV = (200.0/Di)*(D-100.0/Di*(c+D*Math.Sin(alfa)));
			
			if (RV>max_RV) return RV;
			return max_RV;
		}
		
		/// <summary>
		/// Result of the curve routines. It holds the input vertex A, P, B and R, the clothoid
		/// parameters, alfaC in degrees, the case from getCaso, the centre O and the tangent and
		/// clothoid points. When a layout cannot be built, bOK is false and msg explains why.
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
			public point3D T1clot, T2clot;
			public point3D T1, T2;
			public point3D C1, C2;
		}
		
		
		/// <summary>
		/// Places a circular arc of radius R between the arms P→A and P→B, in whatever frame the
		/// points are given. The tangent points lie on the arms at dT = R·tan(alfa/2) from P.
		/// </summary>
		public static CurvaResult calcCurvaCircolareN(point3D A, point3D P, point3D B, double R)
		{
			CurvaResult curva = new CurvaResult();
			curva.A = A;
			curva.P = P;
			curva.B = B;
			curva.R = R;
			curva.bOK = false;
			curva.msg = "";
			
			double inclAP = Math.Atan2(B.y-P.y, B.x-P.x);
			
			double inclPB = Math.Atan2(P.y-A.y, A.x-P.x);
			
			// Folding the angle sum into [−π, π] gives the interior angle at P; a straight
			// alignment gives π and so alfa 0.
			double sSum = inclAP + inclPB;
			if (sSum > Math.PI)
				sSum = 2.0*Math.PI - sSum;
			else if (sSum < -Math.PI)
				sSum = 2.0*Math.PI + sSum;
			// alfa is the deflection, stored in degrees in alfaC.
			double alfa = Math.PI - sSum;
			curva.alfaC = alfa * 180.0/Math.PI;
			
			
			double sDist = sSum *180.0/Math.PI;
			
			// distanza del T dalla punta P
			
			double dT = R * Math.Tan(alfa/2.0);
			
			// Because inclPB is built from (A.x − P.x, P.y − A.y), subtracting its sine moves T1
			// from P towards A, while T2 moves towards B. Example: A (0,0), P (10,0), B (10,10)
			// and R 1 give sSum 3π/2 folded to π/2, alfa π/2, dT 1, T1 (9,0) and T2 (10,1).
			point3D T1 = new point3D(P.x + dT * Math.Cos(inclPB), P.y - dT * Math.Sin(inclPB));
			point3D T2 = new point3D(P.x + dT * Math.Cos(inclAP), P.y + dT * Math.Sin(inclAP));
			// The centre lies at R / cos(alfa/2) from P along a normal to the chord T1→T2. Which
			// of the two normals is taken follows from the order of T1 and T2, and so from the
			// frame set up by the caller.
			double inclO = Math.Atan2(T1.x - T2.x, T2.y - T1.y);
			double d = R / Math.Cos(alfa/2.0);
			point3D O = new point3D(P.x + d * Math.Cos(inclO), P.y + d * Math.Sin(inclO));
			
			curva.O = O;
			curva.T1 = T1;
			curva.T2 = T2;
			curva.bOK = true;
			
			return curva;

		}
		
		/// <summary>
		/// Wrapper for calcCurvaCircolareN. It classifies the vertex with getCaso and swaps A and B
		/// for cases 5–8 so they are handled like 1–4. It then moves copies of the points into a
		/// frame with origin at A, whose rotation flags depend on the case, computes there, and
		/// maps O, T1 and T2 back.
		/// </summary>
		public static CurvaResult calcCurvaCircolare(point3D A, point3D P, point3D B, double R)
		{
			//rotazione alla Hitchker
			point3D C;
			
			// step1 determinare la catatrerstica dell'angolo (ossia caso)
			int caso = getCaso(A, P, B);
		
			// se appartiene al 2 Quadrante allora definisca come se l'angolo appartenesse al primo
			// attenzione cambia anche la rotazione del braccio dell'angolo.
			if (caso >= 5 && caso <= 8) {
				C = A;
				A = B;
				B = C;
			}
				
			// Global2Local is applied to these copies, not to A, P and B.
			point3D Aorigin = new point3D(A);
			point3D Porigin = new point3D(P);
			point3D Borigin = new point3D(B);
			
			double X0 = A.x;
			double Y0 = A.y;
			double inc = 0.0;
			bool bRotationY = false;
			bool bRotationX = false;
			// Frame per case: the X flag alone for 2, 6, 11, 12 and 13; a 90 rotation with the Y
			// flag for 3, 7 and 10; both flags plus 90 for 4, 8 and 9. Cases 1 and 5 only
			// translate.
			if (caso == 2 || caso == 6 || caso == 11 || caso == 12 || caso == 13 )
				bRotationX = true;
			
			if (caso == 3 || caso == 7 || caso ==10 )
			{
				bRotationY = true;
				inc = 90.0;
			}
			
			if (caso == 4 || caso == 8 || caso == 9)
			{
				bRotationY = true;
				inc = 90.0;
				bRotationX = true;
			}
			
			SistemaRiferimento2D System = new SistemaRiferimento2D(X0, Y0, inc, bRotationY, bRotationX);
			System.Global2Local(Aorigin);
			System.Global2Local(Borigin);
			System.Global2Local(Porigin);
			
			CurvaResult curva = calcCurvaCircolareN(Aorigin, Porigin, Borigin, R);
			
			curva.caso = caso;
			
			// On failure the result stays in local coordinates.
			if (curva.bOK == false) return curva;
			
			System.Local2Global(curva.O);
			System.Local2Global(curva.T1);
			System.Local2Global(curva.T2);
			
			// Undoes the earlier A/B swap so that T1 again lies on the caller's A arm. curva.caso
			// keeps the original value from 5 to 8.
			if (caso >= 5 && caso <= 8) {
				caso -= 4;
				C = curva.T1;
				curva.T1 = curva.T2;
				curva.T2 = C;
				C = curva.C1;
				curva.C1 = curva.C2;
				curva.C2 = C;
			}
			
			return curva;
		}
		
		/// <summary>
		/// Returns the interior angle at P in degrees, using the same folded sum as
		/// calcCurvaCircolareN. A right-angle vertex gives 90 and a straight line gives 180, and
		/// alfaC there equals 180 minus this value.
		/// </summary>
		public static double getAngoloVertice(point3D A, point3D P, point3D B)
		{
			// il primo quadrante e' il caso 1
			
			double alfa = Math.Atan2(B.y-P.y, B.x-P.x) + Math.Atan2(P.y-A.y, A.x-P.x);
			if (alfa > Math.PI)
				alfa = 2.0*Math.PI - alfa;
			else if (alfa < -Math.PI)
				alfa = 2.0*Math.PI + alfa;
			
			return alfa*180.0/Math.PI;
		}
		
		
		/// <summary>
		/// Table lookup. For cases 1 to 11, any tipocurva other than 0 gives the opposite answer
		/// from tipocurva 0. Case 12, case 13 and any other value return false.
		/// </summary>
		public static bool getInvertY(int caso, int tipocurva)
		{
			// tipo curva =0 curva tipo c
			// tipo curva =1 curva tipo S
			
			if (tipocurva == 0)
			{
				if (caso == 1)
					return true;
				else if (caso == 2)
					return false;
				else if (caso == 3)
					return false;
				else if (caso == 4)
					return true;
				else if (caso == 5)
					return false;
				else if (caso == 6)
					return true;
				else if (caso == 7)
					return true;
				else if (caso == 8)
					return false;
				else if (caso == 9)
					return true;
				else if (caso == 10)
					return false;
				else if (caso == 11)
					return false;
			}
			else
			{
				if (caso == 1)
					return false;
				else if (caso == 2)
					return true;
				else if (caso == 3)
					return true;
				else if (caso == 4)
					return false;
				else if (caso == 5)
					return true;
				else if (caso == 6)
					return false;
				else if (caso == 7)
					return false;
				else if (caso == 8)
					return true;
				else if (caso == 9)
					return false;
				else if (caso == 10)
					return true;
				else if (caso == 11)
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Classifies the vertex by where P lies relative to A and B. The tests run in order, the
		/// first match wins, and the default is 1. Cases 5–8 repeat 1–4 with A and B exchanged, 9
		/// and 11 differ only in the sign of sDist, and 12 is reached only when a coordinate of P
		/// equals one of A's or B's. Example: A (0,0), P (5,5), B (10,0) is case 1, and swapping A
		/// and B gives 5.
		/// </summary>
		public static int getCaso(point3D A, point3D P, point3D B)
		{
			// P A T -> Angolo convesso verso destra
			// P T B -> Angolo convesso verso sinistra
			// P A B Angolo concavo A sinistra P + Angolo concavo A destra P
			
			double alfa1 = Math.Atan2(B.y-P.y, B.x-P.x);
			double alfa2 = Math.Atan2(P.y-A.y, A.x-P.x);
			double sum = alfa1 + alfa2;
			
			int caso = 1;
			retta lr = new retta (A, B, true);
			double sDist = lr.getDistPunto(P);
			
			// primo quadrante sum>0.0
			if (P.y>A.y && P.y>B.y && P.x>A.x && P.x<B.x) caso = 1;
			// secondo quadrante sum<0.0
			else if (P.y<A.y && P.y<B.y && P.x>A.x && P.x<B.x) caso = 2;
			// terzo quadrante sum<0.0
			else if (P.x<A.x && P.x<B.x && P.y<A.y && P.y>B.y) caso = 3;
			// quarto quadrante sum>0.0
			else if (P.x>A.x && P.x>B.x && P.y<A.y && P.y>B.y) caso = 4;
			// primo quadrante sum>0.0
			else if (P.y>B.y && P.y>A.y && P.x>B.x && P.x<A.x) caso = 5;
			// secondo quadrante sum<0.0
			else if (P.y<B.y && P.y<A.y && P.x>B.x && P.x<A.x) caso = 6;
			// terzo quadrante sum<0.0
			else if (P.x<B.x && P.x<A.x && P.y<B.y && P.y>A.y) caso = 7;
			// quarto quadrante sum>0.0
			else if (P.x>B.x && P.x>A.x && P.y<B.y && P.y>A.y) caso = 8;
			// P e sopra A  e sotto B angolo concavo(sinistra P) 
			else if (P.y<A.y && P.x>A.x && P.x<B.x && sDist>0.0) caso = 9;
			// P sopra B angolo concavo(sinistra P)
			else if (P.y>B.y && P.x>B.x && P.x<A.x) caso = 10;
			// P e sopra A e sotto B -> angolo concavo(destra P)
			else if (P.y<A.y && P.x>A.x && P.x<B.x && sDist<0.0) caso = 11;
			// P e punta caso 12 destra su A angolo ottuso
			else if (P.y<=A.y && P.y<=B.y && P.x>=A.x && P.x<=B.x && sDist<0.0) caso = 12;
			// P e punta caso 13 destra su A di circa 90? angolo retto
			else if (P.y>=A.y && P.y<=B.y && P.x>=A.x && P.x<=B.x && sDist<0.0) caso = 13;
			return caso;
		}
		
		/// <summary>
		/// Clothoid version of calcCurvaCircolare, with the same case handling and frame setup.
		/// Besides O, T1 and T2, it maps T1clot, T2clot, C1 and C2 back and swaps all three pairs
		/// for cases 5–8. A1 and A2 are the entry and exit clothoid parameters.
		/// </summary>
		public static CurvaResult calcCurvaCircolareConClotoidi(point3D A, point3D P, point3D B, double R, double A1, double A2)
		{
			//rotazione alla Hitchker
			point3D C;
			
			
			// step1 determinare la catatrerstica dell'angolo (ossia caso)
			int caso = getCaso(A, P, B);
			
			// se appartiene al 2 Quadrante allora definisca come se l'angolo appartenesse al primo
			// attenzione cambia anche la rotazione del braccio dell'angolo.
			if (caso >= 5 && caso <= 8) {
				C = A;
				A = B;
				B = C;
			}
				
			point3D Aorigin = new point3D(A);
			point3D Porigin = new point3D(P);
			point3D Borigin = new point3D(B);
			
			double X0 = A.x;
			double Y0 = A.y;
			double inc = 0.0;
			bool bRotationY = false;
			bool bRotationX = false;
			
			if (caso == 2 || caso == 6 || caso == 11 || caso == 12 || caso == 13 ) {
				bRotationX = true;
			}
			
			if (caso == 3 || caso == 7 || caso ==10 ) {
				bRotationY = true;
				inc = 90.0;
			}
			
			if (caso == 4 || caso == 8 || caso == 9) {
				bRotationY = true;
				inc = 90.0;
				bRotationX = true;
			}
			
			SistemaRiferimento2D System = new SistemaRiferimento2D(X0, Y0, inc, bRotationY, bRotationX);
			System.Global2Local(Aorigin);
			System.Global2Local(Borigin);
			System.Global2Local(Porigin);
			
			// If the clothoids do not fit, the points stay in the local frame and msg holds the
			// reason.
			CurvaResult curva = calcCurvaCircolareConClotoidiN(Aorigin, Porigin, Borigin, R, A1, A2);
			
			curva.caso = caso;
			
			if (curva.bOK == false) return curva;
			
			System.Local2Global(curva.O);
			System.Local2Global(curva.T1clot);
			System.Local2Global(curva.T2clot);
			System.Local2Global(curva.T1);
			System.Local2Global(curva.T2);
			System.Local2Global(curva.C1);
			System.Local2Global(curva.C2);
			
			if (caso >= 5 && caso <= 8) {
				caso -= 4;
				C = curva.T1clot;
				curva.T1clot = curva.T2clot;
				curva.T2clot = C;
				C = curva.T1;
				curva.T1 = curva.T2;
				curva.T2 = C;
				C = curva.C1;
				curva.C1 = curva.C2;
				curva.C2 = C;
			}
			
			
			return curva;
		}
		
		/// <summary>
		/// Builds an entry clothoid, an arc of radius R and an exit clothoid in the local frame. It
		/// first places a plain arc and subtracts the two clothoid angles from the deflection. It
		/// then moves each clothoid start back along its arm, traces the clothoid ends and fits the
		/// final circle through them.
		/// </summary>
		public static CurvaResult calcCurvaCircolareConClotoidiN(point3D A, point3D P, point3D B, double R, double A1, double A2)
		{
			// Attenzione: questa procedura funziona solo con l'asse X volto verso destra e l'asse Y volto verso il basso
			CurvaResult curva = new CurvaResult();
			curva.caso = 1;
			curva.A = A;
			curva.P = P;
			curva.B = B;
			curva.R = R;
			curva.Aclotoide = A1;
			curva.Aclotoide2 = A2;
			curva.bOK = false;
			curva.msg = "";
			curva.alfaC = 0.0;
			
			double inclAP = Math.Atan2(B.y-P.y, B.x-P.x);
			double inclPB = Math.Atan2(P.y-A.y, A.x-P.x);
			double sSum = inclAP + inclPB;
			double alfa = (180.0/Math.PI)*sSum;

			
			alfa = Math.PI - sSum;
			curva.alfaC =  alfa * 180.0 / Math.PI;
			
			double dT = R * Math.Tan(alfa/2.0);
			
			// sSum is not folded here, so a negative sum pushes alfa above π, and subtracting π
			// brings it back before dT is computed.
			if (alfa > Math.PI)
			{
				alfa -= Math.PI;
				dT = R * Math.Tan(alfa/2.0);
			}
			
			point3D T1 = new point3D(P.x + dT * Math.Cos(inclPB), P.y - dT * Math.Sin(inclPB));
			point3D T2 = new point3D(P.x + dT * Math.Cos(inclAP), P.y + dT * Math.Sin(inclAP));
			double inclO = Math.Atan2(T1.x - T2.x, T2.y - T1.y);
			double d = R / Math.Cos(alfa/2.0);
			point3D O = new point3D(P.x + d * Math.Cos(inclO), P.y + d * Math.Sin(inclO));
			
			// caloclo angolo alfacurva e dimensione delle 2 clotoidi
			Clotoide clotoide = new Clotoide(A1, R);
			clotoide.calc(10);
			double DR = clotoide.DR;
			clotoide.calc(10);
			double dTheta = clotoide.calcT();
			
			Clotoide clotoide2 = new Clotoide(A2, R);
			clotoide2.calc(10);
			double DR2 = clotoide2.DR;
			clotoide2.calc(10);
			double dTheta2 = clotoide2.calcT();
			
			// If the two clothoid angles together exceed |sSum|, the method returns with bOK
			// false, alfaC 0 and msg set, and no points are filled.
			if (dTheta + dTheta2 > Math.Abs(sSum))
			{
				curva.alfaC = 0.0;
				curva.msg = "impossibile inserire le due clotoidi simmetriche";
				return curva;
			}
			
			// The remaining arc spans the deflection minus both clothoid angles. The T1 and T2
			// computed here are replaced further down.
			alfa = alfa - (dTheta + dTheta2);
			curva.alfaC = alfa * 180.0 / Math.PI;
			dT = R * Math.Tan(alfa/2.0);
			T1 = new point3D(P.x + dT * Math.Cos(inclPB), P.y - dT * Math.Sin(inclPB));
			T2 = new point3D(P.x + dT * Math.Cos(inclAP), P.y + dT * Math.Sin(inclAP));
			
			// u runs along the arm A–P and v along P–B. w1 and w2 are perpendiculars to them
			// through the preliminary centre O, so Pcer2 and Pcer3 are their feet on the arms.
			retta u = new retta (A.x, A.y, P.x, P.y, false);
			retta w1 = new retta(false);
			w1.rettaPerp(O.x, O.y, u);
			retta v = new retta (P.x, P.y, B.x, B.y, false);
			retta w2 = new retta(false);
			w2.rettaPerp(O.x, O.y, v);
			
			point3D Pcer2 = w1.interseca2(u);
			
			// DZ = X(dTheta) − R·sin(dTheta) is how far the clothoid start lies before the foot of
			// the perpendicular. C1 moves back from Pcer2 by DZ along u, whose incl is in degrees.
			double DZ = clotoide.getX(dTheta) - R*Math.Sin(dTheta);
			point3D C1 = new point3D(Pcer2);
			double inc = u.incl;
			C1.x -= DZ*Math.Cos(inc*Math.PI/180.0);
			C1.y -= DZ*Math.Sin(inc*Math.PI/180.0);
			
			// sigma1 = A1²/(2R²) is the tangent angle at which the clothoid radius reaches R
			// (length A²/R divided by 2R). The local point has its y negated and is mapped to
			// global from a frame at C1 with u's inclination.
			SistemaRiferimento2D s11 = new SistemaRiferimento2D(C1.x, C1.y, inc, false, false);
			double sigma1 = A1*A1 / (2.0 * R*R);
			T1 = new point3D(clotoide.getX(sigma1), -clotoide.getY(sigma1));
			s11.Local2Global(T1);
			
			point3D Pcer3 = w2.interseca2(v);
			DZ = clotoide2.getX(dTheta2) - R*Math.Sin(dTheta2);
			point3D C2 = new point3D(Pcer3);
			inc = v.incl;
			C2.x += DZ*Math.Cos(inc*Math.PI/180.0);
			C2.y += DZ*Math.Sin(inc*Math.PI/180.0);
			// The exit frame at C2 is turned by 180 plus v's inclination and, unlike the entry,
			// keeps the sign of y.
			s11 = new SistemaRiferimento2D(C2.x, C2.y, 180.0 + inc, false, false);
			double sigma2 = A2*A2 / (2.0 * R*R);
			T2 = new point3D(clotoide2.getX(sigma2), clotoide2.getY(sigma2));
			s11.Local2Global(T2);
			
			// The values returned are read as circle coefficients x² + y² + D·x + E·y + F = 0,
			// whose centre is (−D/2, −E/2). Three values mean one circle and six mean two, in
			// which case the centre whose y is closer to the preliminary O wins. Any other result
			// leaves O where it was.
			double[] ret = cerchio.getEqBy2PAndR(new point2D(T1.x, T1.y), new point2D(T2.x, T2.y), R);
			
			if (ret!= null && ret.Length == 3)
			{
				O.x = -ret[0]/2.0;
				O.y = -ret[1]/2.0;
			}
			else if (ret != null && ret.Length == 6)
			{
				point2D O1 = new point2D(-ret[0]/2.0, -ret[1]/2.0);
				point2D O2 = new point2D(-ret[3]/2.0, -ret[4]/2.0);
				if (Math.Abs(O1.y-O.y) < Math.Abs(O2.y-O.y))
				{
					O.x = O1.x;
					O.y = O1.y;
				}
				else
				{
					O.x = O2.x;
					O.y = O2.y;
				}
			}
			
			curva.O = O;
			// The names cross here: T1clot and T2clot receive the clothoid starts C1 and C2, T1
			// and T2 receive the perpendicular feet, and C1 and C2 receive the clothoid ends on
			// the circle.
			curva.T1clot = C1;
			curva.T2clot = C2;
			curva.T1 = Pcer2;
			curva.T2 = Pcer3;
			curva.C1 = T1;
			curva.C2 = T2;
			curva.bOK = true;
			
			// The final alfaC is the absolute difference between the inclinations of the radii to
			// the two clothoid ends, in retta.incl units.
			retta r1 = new retta(O.x, O.y, T1.x, T1.y, true);
			retta r2 = new retta(O.x, O.y, T2.x, T2.y, true);
			curva.alfaC = Math.Abs(r1.incl-r2.incl);
	
			return curva;
		}
		
		



		public static void calcClotoide2Rettifili(cerchio cerchio, retta rettifilo1, retta rettifilo2, double dr1, double dr2)
		{
		}
	}
	
}
