/*
 * Base class of the hydraulic sections. Subclasses supply per-zone geometry through chi, sigma,
 * getCorda, getHTot and getPoints, and the shared methods here build every flow quantity on top of
 * them. getChi and getSigma sum zones 0 to getNZone()-1, and getQu combines the zones using
 * per-zone roughness from getKs. bisezione inverts getQu and getQc to give the uniform depth
 * (gethu) and the critical depth (gethc). Every error path goes through SetError, which always
 * throws. getQuMax and getVuMax overwrite the field h, and getJ(h,Q) writes S[0] when code is 9.
 */
using System;

// <summary>
// Classe generica per sezioni idrauliche
// Contiene metodi comuni a tutti i tipi di sezione
// </summary>
namespace selbeZa {
	public class sezIdr {
		#region Enumeratori
		public enum Err {
			None,
			Internal,
			DivideByZero,
			Formula,
			Scabrezza,
			D,
			MaxIteQuMax,
			Bisezione,
			Altezza,
			PendFondo,
			Scarpa,
			TipoScatolare,
			Base,
			Fondello,
			Banchina,
			PendBanchina,
			HSavanella,
			NumPunti,
			XPunti,
			PassoXPunti,
			PassoYPunti,
			XDecrescente,
			PuntiCoincidenti,
			MaxAltezzaSezione,
			AltezzaSezione
		}
		// Formule per moto permanente
		public enum TipoFormulaPL {
			GS,			// Gauckler-Strickler
			CW,			// Colebrook-White
			CB,			// Chezy-Bazin
			CK,			// Chezy-Kutter
			MS			// Manning-Strickler
		}
		// Formule per moto vario
		public enum TipoFormulaPR {
			GS,		// Gauckler-Strickler
			CW,		// Colebrook-White
			MON,	// Leggi monomie
			HW		// Hazen-Williams
		}
		// tipi di funzioni
		public enum fnz { 
			GetQu,
			GetQc
		}
		public enum tiposez {
			unknown,circ,ovoid,swiss,ribas,rett,trap,banc,scat,gen,cunettaT,cunettaT2,alveo
		}
		#endregion

		#region Costanti
		public const double TOLLERANZA=0.001;
		#endregion

		#region Campi
		public TipoFormulaPL 
			formula_pl;
		public TipoFormulaPR 
			formula_pr;
		public int 
			code;
		public int 
			nZone;
		public tiposez 
			tipo;
		public double 
			Alpha;		// MIGLIORAMENTO ALPHA
		public double
			h;
		/// <summary>
		/// S holds per-zone roughness read by getS; it has three entries, so a zone index above 2
		/// throws.
		/// </summary>
		public double[] 
			S=new double[3],
			coeff_formula=new double[3];
		public string 
			Name;
		public int 
			subformula_pr;
		public double 
			scabrezza_pr;
		#endregion

		#region Proprietà
		#endregion

		#region Costruttori
		public sezIdr() {
			// Sets both Alpha and nZone to 1, so a section has one zone unless a subclass changes
			// it.
			Alpha=nZone=1;	// MIGLIORAMENTO ALPHA
		}
		public sezIdr(string Name, TipoFormulaPL formula_pl, double S1) {
			code=0;
			this.Name=Name;
			this.tipo		= tiposez.unknown;
			this.formula_pl	= formula_pl;
			Alpha=nZone=1;	// MIGLIORAMENTO ALPHA
			// The same roughness is stored for zones 0 and 1.
			S[0]=S1;
			S[1]=S1;
		}
		public sezIdr(string Name, TipoFormulaPR formula_pr, double scabrezza_pr) {
			code=0;
			this.Name=Name;
			this.tipo		= tiposez.unknown;
			Alpha=nZone=1;	// MIGLIORAMENTO ALPHA
			this.formula_pr	= formula_pr;
			this.scabrezza_pr	= scabrezza_pr;
		}
		public sezIdr(string Name, TipoFormulaPR formula_pr, double coeff_a, double coeff_b, double coeff_c) {
			code=0;
			this.Name=Name;
			this.tipo		= tiposez.unknown;
			Alpha=nZone=1;	// MIGLIORAMENTO ALPHA
			this.formula_pr	= formula_pr;
			coeff_formula[0]=coeff_a;
			coeff_formula[1]=coeff_b;
			coeff_formula[2]=coeff_c;
			// The third coefficient also becomes scabrezza_pr, which sezCirc uses as the factor of
			// the monomial law.
			this.scabrezza_pr=coeff_c;
		}
		#endregion

		#region Costanti
		public static sezIdr.TipoFormulaPL getFormulaPL(string Nome) {
			// Unmatched names fall back to GS; a null Nome throws from the Equals call.
			if(Nome.Equals("Gauckler-Strickler") || Nome.Equals("GS"))
				return TipoFormulaPL.GS;
			else if(Nome.Equals("Manning-Strickler") || Nome.Equals("MS"))
				return TipoFormulaPL.MS;
			else if(Nome.Equals("Chezy-Bazin") || Nome.Equals("CB"))
				return TipoFormulaPL.CB;
			else if(Nome.Equals("Chezy-Kutter") || Nome.Equals("CK"))
				return TipoFormulaPL.CK;
			else
				return TipoFormulaPL.GS;
		}
		public static sezIdr.TipoFormulaPR getFormulaPR(string Nome) {
			// Only the full name "Monomia" selects MON, and no name selects HW; anything else
			// gives GS.
			if(Nome.Equals("Gauckler-Strickler") || Nome.Equals("GS"))
				return TipoFormulaPR.GS;
			else if(Nome.Equals("Colebrook-White") || Nome.Equals("CW"))
				return TipoFormulaPR.CW;
			else if(Nome.Equals("Monomia"))
				return TipoFormulaPR.MON;
			else
				return TipoFormulaPR.GS;
		}
		public static double getKms(TipoFormulaPL from, double scab) {
			// CB and CK yield 0 here.
			if(from==TipoFormulaPL.GS)
				return 1/scab;
			else if(from==TipoFormulaPL.MS)
				return scab;
			else if(from==TipoFormulaPL.CB)
				return 0.0;
			else if(from==TipoFormulaPL.CK)
				return 0.0;
			else // deff
				return scab;
		}
		// MIGLIORAMENTO ALPHA
		public double GetC() {
			return 722.6666*Alpha+1445.3333;
		}
		#endregion
		#region Gestione del bug
		public void SetError(Err errno) {
			// Every case throws, so SetError never returns. DivideByZero maps to
			// DivideByZeroException, Altezza and D to IndexOutOfRangeException, and the rest to a
			// plain Exception.
			switch(errno) {
				case Err.DivideByZero:
					throw new DivideByZeroException("Sezioni Idrauliche");
				case Err.Altezza:
					throw new IndexOutOfRangeException("Sezioni Idrauliche: Altezza non corretta");
				case Err.D:
					throw new IndexOutOfRangeException("Sezioni Idrauliche: Diametro non corretto");
				default:
					throw new Exception("Sezioni Idrauliche");
			}
		}
		#endregion
		#region GESTIONE UNIVERSALE in astratto
		public virtual point2D[] getPoints() { return null; }
		public virtual point2D[] getCordaPoints(double h) {
			point2D[] pts=getPoints();
			if(pts==null)
				return null;
			point3D[] pts3D=point3D.getList3D(pts);
			// A horizontal line at height h that reaches one unit beyond the outline on both
			// sides.
			point2D p1=new point2D(point2D.min(pts).x-1,h);
			point2D p2=new point2D(point2D.max(pts).x+1,h);
			retta r=new retta(p1,p2,true);
			point3D[] ps=geometry.intersecaPoly(pts3D,r);
			// Only an intersection of exactly two points is returned; any other count gives null.
			if(ps!=null && ps.Length==2) {
				return new point2D[] { new point2D(ps[0].x,ps[0].y),new point2D(ps[1].x,ps[1].y) };
			}
			else
				return null;
		}
		public virtual double getHTot() { return 0; }
		
		public double getC() {
			return 722.6666*Alpha+1445.3333;
		}
		public virtual double getKs(double h,int i) {
			// GS returns S[i] and MS its reciprocal. CB and CK derive the coefficient from the
			// zone's hydraulic radius sigma/chi.
			switch(formula_pl) {
				case TipoFormulaPL.GS:
					return getS(i);
				case TipoFormulaPL.CB:
					if(sigma(h,i)==0) {
						// Because SetError throws, the break is never reached and a zero area ends
						// in an exception.
						SetError(Err.Internal); break;
					}
					else			
						return 87/(1+(getS(i)/Math.Sqrt(sigma(h,i)/chi(h,i))))/Math.Pow(sigma(h,i)/chi(h,i),1.0/6.0);
				case TipoFormulaPL.CK:
					if(sigma(h,i)==0) {
						SetError(Err.Internal); break;
					}
					else			
						return 100/(1+(getS(i)/Math.Sqrt(sigma(h,i)/chi(h,i))))/Math.Pow(sigma(h,i)/chi(h,i),1.0/6.0);
				case TipoFormulaPL.MS:
					return 1 / getS(i);
			}
            // Reached only when formula_pl has no case above, such as CW, and then it throws.
            SetError(Err.Formula);
            return 0;
		}

		public virtual double getKm(int i) {
			// Unlike getKs, this is evaluated at full height, and the GS and MS branches return
			// the reciprocal of what getKs returns.
			double h=getHTot();
			switch(formula_pl) {
				case TipoFormulaPL.GS:
					return 1 / getS(i);
				case TipoFormulaPL.CB:
					if(sigma(h,i)==0) {
						SetError(Err.Internal); break;
					}
					else
						return 87/(1+(getS(i)/Math.Sqrt(sigma(h,i)/chi(h,i))))/Math.Pow(sigma(h,i)/chi(h,i),1.0/6.0);
				case TipoFormulaPL.CK:
					if(sigma(h,i)==0) {
						SetError(Err.Internal); break;
					}
					else
						return 100/(1+(getS(i)/Math.Sqrt(sigma(h,i)/chi(h,i))))/Math.Pow(sigma(h,i)/chi(h,i),1.0/6.0);
				case TipoFormulaPL.MS:
					return getS(i);
			}
            SetError(Err.Formula);
            return 0;
		}

		/// <summary>
		/// Bisection on depth: x1 and x2 bracket the root, and f2 is the chosen function minus the
		/// target r. It assumes the function grows with depth, since a non-negative f2 moves the
		/// upper bound down.
		/// </summary>
		private double bisezione(sezIdr.fnz f,double r,double p2,double x1,double x2,double eps) {//Bisezione
			double Qn;				//Valore medio
			double f2=0;			//Incognita
			int i=0;					//Per sicurezza massimo di iterazioni

			switch(f) {
				case sezIdr.fnz.GetQu:
					f2=getQu(x1,p2)-r;
					break;
				case sezIdr.fnz.GetQc:
					f2=getQc(x1)-r;
					break;
				default:
					SetError(Err.Bisezione);
					break;
			}
			// Stops once the bracket is no wider than 2·eps relative to the lower bound; with eps
			// 0.001 and x1 0.5 the width must fall to 0.001. After 1000 iterations it throws.
			while(Math.Abs(x2-x1)/x1>2*eps) {
				if(i>1000)
					SetError(Err.Bisezione);
				Qn=(x1+x2)/2;
				switch(f) {
					case sezIdr.fnz.GetQu:
						f2=getQu(Qn,p2)-r;
						break;
					case sezIdr.fnz.GetQc:
						f2=getQc(Qn)-r;
						break;
				}
				if(f2>=0)
					x2=Qn;
				else
					x1=Qn;
				i++;
			}
			// Returns the midpoint of the final bracket.
			return (x1+x2)/2;
		}

		public double geth() {	return h;	}

		public virtual int getNZone() {	return nZone;	}

		public virtual double chi(double h,int i) { return 0;	}// perimetro bagnato delle zone

		public virtual double sigma(double h,int i) { return 0;	}// superf. bagnata delle zone

		public virtual double getCorda(double h) {	return 0	;	}// larghezza zona liquida pelo libero

		public virtual int getNumPunti() {	return 0;	}		// solo per le sezione generiche poligonali

		public virtual double getChi(double h) {	// perimetro bagnato totale
			double chitot=0;
			int nz=getNZone();
			for(int i=0;i<nz;i++)
				chitot+=chi(h,i);
			return chitot;
		}

		public virtual double getSigma(double h) {	// superficie bagnata totale
			double s=0;
			for(int i=0;i<getNZone();i++)
				s+=sigma(h,i);
			return s;
		}

		public virtual double getRi(double h) {//Raggio idraulico
			double chi=getChi(h);
			// A zero perimeter throws instead of dividing.
			if(chi!=0.0) {
				return getSigma(h)/chi;
			}
			else {
				SetError(Err.DivideByZero);
				return 0;
			}
		}

		public virtual double gethu(double Q,double Ipend) {//h uniforme
			// Brackets between TOLLERANZA and full height. If Q exceeds getQu at every midpoint,
			// x1 keeps rising and the result converges to getHTot().
			return bisezione(sezIdr.fnz.GetQu,Q,Ipend,TOLLERANZA,getHTot(),TOLLERANZA);
		}

		public virtual double getQu(double h,double IPend) {//Qu
			double Rb,csi,Ks,Chi,j;
			int i;

			// A circular section with formula_pl CW uses one formula based on the hydraulic radius
			// and S[0], skipping the zone loop.
			if(tipo==tiposez.circ && formula_pl==TipoFormulaPL.CW) {
				Rb=getRi(h);
				csi=0.25*Math.Pow(Math.Log10(7.42*Rb/(S[0])),-2);
				return getSigma(h)*Math.Sqrt(4.0*IPend*9.81*Rb/csi);
			}

			j=0;Chi=0;double Sigma=0;
			for(i=1;i<=getNZone();i++) {
				// Zones with zero perimeter are skipped, so dry zones add neither area nor
				// roughness.
				double sigma_=sigma(h,i-1);
				double chi_=chi(h,i-1);
				if(chi_!=0.0) {
					Sigma+=sigma_;
					Chi+=chi_;
					
					// Roughness is combined as j = Σ chi/Ks^1.5 over the wetted zones.
					Ks=getKs(h,i-1);
					if(Ks==0)
						SetError(Err.Internal);
					else
						j+=chi_/Math.Pow(Ks,3.0/2.0);
				}
			}
			double R=Sigma/Chi;
			// Rm = (Chi/j)^(2/3) is the equivalent coefficient. For one zone with Ks 50 it is
			// exactly 50, giving Q = A·50·R^(2/3)·√i.
			double Rm=Math.Pow((Chi)/j,2.0/3.0);
			return Sigma*Rm*Math.Pow(R,2.0/3.0)*Math.Sqrt(IPend);
		}

		public virtual double getVu(double h,double IPend) {
			double u=getSigma(h);
			if(u!=0.0) {
				// Mean velocity Q/A at depth h; an empty section throws.
				return getQu(h,IPend)/u;
			}
			else {
				SetError(Err.DivideByZero);
				return 0;
			}
		}

		public virtual double getFr(double h,double IPend) {//Froude
			double vu=getVu(h,IPend);
			// Ratio of the uniform velocity to the critical velocity at the same depth.
			double vc=getVc(h);
			if(vc!=0.0)
				return vu/vc;
			else {
				SetError(Err.DivideByZero);
				return 0;
			}
		}

		public virtual double getH(double h,double Q) {	// Energia specifica
			// Depth plus the velocity head Q²/(2·9.81·A²).
			return h+Q*Q/(2*9.81*Math.Pow(getSigma(h),2));
		}

		public virtual double getJ(double h,double Q) {//J moto vario
			double Chi=0,j=0,Sigma=0,chi_,sigma_,ks,Rm,R;

			for(int k=0;k<getNZone();k++) {
				chi_=chi(h,k);
				sigma_=sigma(h,k);
				if(chi_!=0.0) {
					Chi+=chi_;
					Sigma+=sigma_;
					ks=getKs(h,k);
					if(ks==0)
						SetError(Err.Internal);
					else
						j+=chi_/Math.Pow(ks,3.0/2.0);
				}
			}
			R=Sigma/Chi;
			Rm=Math.Pow(Chi/j,2.0/3.0);
			// Side effect: for code 9 the equivalent coefficient overwrites S[0].
			if(code==9)
				S[0]=Rm;
			// Uses the same composite roughness as getQu, solved for the slope: J =
			// Q²/(Rm²·A²·R^(4/3)).
			return Q*Q/(Rm*Rm*Sigma*Sigma*Math.Pow(R,4.0/3.0));
		}

        // In sezCirc definita di nuovo come J(Q) con scabrezza pr
        public virtual double getJ(double Q) { // Attrito moto vario
			return 0;
		}

		// Centro idraulico alla profondita' hu rispetto al pelo libero
		public virtual double getZita(double hu) {
			double zita=0;
			// Splits the depth into ten strips and weights each strip's area by its mid-height.
			// This gives the centroid height above the bottom, which the return converts to a
			// depth below the surface.
			double dh=hu/10;
			double sigmatot=getSigma(hu);

			// The +0.0001 keeps the tenth strip despite rounding in the accumulated hh.
			for(double hh=dh;hh<=hu+0.0001;hh+=dh) {
				double dsigma=getSigma(hh)-getSigma(hh-dh);
				zita+=(dsigma*(hh-dh/2));
			}
			return hu-zita/sigmatot;
		}

		public virtual double getSpinta(double Q,double h,double z) {
			double area=getSigma(h);
			// Area times z, plus Q²/(9.81·area).
			return area*z+Q*Q/(9.81*area);
		}

		public virtual double getQc(double h) {
			double larghezza=getCorda(h);
			double area=getSigma(h);
			if(larghezza!=0.0) {
				// Critical discharge at depth h from Q²·B = 9.81·A³, where B is the surface width.
				double Qc=Math.Sqrt(9.81*Math.Pow(area,3)/larghezza);
				return Qc;
			}
			else {
				SetError(Err.DivideByZero);
				return 0;
			}
		}

		public virtual double getVc(double h) {
			double larghezza=getCorda(h);
			double area=getSigma(h);
			if(larghezza!=0.0) {
				// Critical velocity sqrt(9.81·A/B); a zero width throws.
				return Math.Sqrt(9.81*area/larghezza);
			}
			else {
				SetError(Err.DivideByZero);
				return 0;
			}
		}

		public virtual double gethc(double Q) {	//h critica
			// Inverts getQc by bisection; the slope argument 0 is not used by getQc.
			return bisezione(sezIdr.fnz.GetQc,Q,0,TOLLERANZA,getHTot(),TOLLERANZA);
		}

		public virtual double getCordaMax() {		//Larghezza massima
			return getCorda(getHTot());
		}

		public virtual double getQuMax(double IPend) {//Massima Qu
			int i=0;
			// Qu starts at 1 and Qut at 0, so the loop body runs at least once.
			double Qu=1,Qut=0;

			h=getHTot();
			if(h==0)
				return 0;
			// Walks down from full height in steps of 0.1% of getHTot(), keeping the running
			// maximum in Qut. It stops at the first step where the discharge falls below that
			// maximum, and throws after 10000 steps.
			while(Qut<=Qu) {
				if(i>10000)
					SetError(Err.MaxIteQuMax);
				Qu=getQu(h,IPend);
				if(Qu>Qut)
					Qut=Qu;
				h-=TOLLERANZA*getHTot();
				i++;
			}
			return Qut;
		}

		public virtual double getVuMax(double IPend) {//Massima Vu
			int i=0;
			double Qu=1,Qut=0;

			h=getHTot();
			if(h==0)
				return 0;
			while(Qut<=Qu) {
				if(i>10000)
					SetError(Err.MaxIteQuMax);
				Qu=getQu(h,IPend);
				if(Qu>Qut)
					Qut=Qu;
				h-=TOLLERANZA*getHTot();
				i++;
			}
			// Divides by the area at the depth left in the field h when the loop stopped.
			return Qut/getSigma(h);
		}

		public virtual double getS(int i) { return S[i]; }	// Ks

		///<summary>
		///Restituisce una stringa che descrive l'alveo misto&amp;regolare
		///<param name="Q">Portata</param>
		///<param name="Pendenza">Pendenza (non è il seno dell'angolo)</param>
		///<returns>string con la descrizione della situazione dell'alveo</returns>
		///</summary>
		public string getTipoAlveo(double Q,double Pendenza) {
			double hu=gethu(Q,Pendenza),hc=gethc(Q);

			// Compares the uniform depth with the critical depth for the same discharge; the
			// critical case needs exact equality.
			if(hu>hc)
                return "ALVEO A DEBOLE PENDENZA";	//Bassa pendenza (Corrente lenta)
            else if(hu<hc)
                return "ALVEO A FORTE PENDENZA";	//Forte pendenza (Corrente rapida)
            else
                return "ALVEO A PENDENZA CRITICA";	//Pendenza critica (corrente rapida/lenta)
		}
		#endregion
	}
}
