/*
 * Circular section of diameter D built on sezIdr. It supplies angle-based width, perimeter and
 * area from depth, a closed outline for drawing, and a discharge-based friction slope getJ(Q)
 * chosen by formula_pr. Each geometry method turns depth into the central angle teta through
 * b=(D/2-h)/(D/2). b is clamped to [-1,1], so depths outside 0..D give an empty or full circle
 * instead of NaN from Acos.
 */
using System;
//
// Sezione idraulica circolare
//
namespace selbeZa {
	public class sezCirc: sezIdr {
		public double D;
		public sezCirc() : base() {
			code=1;
			tipo=tiposez.circ;
		}
		public sezCirc(string Name, 
						double D, 
						TipoFormulaPL formula_pl, 
						double S1) :
					base(Name,formula_pl,S1) {
			code=1;
			tipo=tiposez.circ;
			this.D=D;
		}
		public sezCirc(string Name, 
						double D, 
						TipoFormulaPR formula_pr, 
						double scabrezza_pr) :
				base(Name,formula_pr,scabrezza_pr) {
			code=1;
			tipo=tiposez.circ;
			this.D=D;
		}
		public sezCirc(string Name, 
						double D, 
						TipoFormulaPR formula_pr, 
						double coeff_a,double coeff_b,double coeff_c) :
				base(Name,formula_pr,coeff_a,coeff_b,coeff_c) {
			code=1;
			tipo=tiposez.circ;
			this.D=D;
		}
		public override point2D[] getPoints() {
			double x0=0,y0=0,r=D/2;
			double stepangle=50;
			System.Collections.Generic.List<point2D> ps=new System.Collections.Generic.List<point2D>();
			// The outline uses 50 steps of 7.2 degrees. n runs 1..51, so the first and last points
			// both sit at angle 0 and close the outline, which is centred on the origin.
			double delta_tetha=360/stepangle;
			for(double n=1;n<=stepangle+1;n++) {
				double tetha=(n-1)*delta_tetha;
				ps.Add(new point2D(x0+r*Math.Cos(tetha/180*Math.PI),y0+r*Math.Sin(tetha/180*Math.PI)));
			}
			return ps.ToArray();
		}
		public override double getHTot() {
			return D;
		}

		public override double getCordaMax() {		//Larghezza massima
			return D;
		}

		public override double getCorda(double h) {
			// Width is zero at the bottom and at the crown; getQc and getVc throw when they divide
			// by it there.
			if(h==0 || h==getHTot())
				return 0;
			else {
				double teta;
				double b=(D/2-h)/(D/2);
				if(b>1)
					b=1;
				else if(b<-1)
					b=-1;
				// Example D 2, h 0.5: b is 0.5, teta is 2.094 rad, and the width is 2·sin(1.047) =
				// 1.732.
				teta=2*Math.Acos(b);
				return D*Math.Sin(teta/2);
			}
		}

		public override double chi(double h,int i) {
			double teta;
			double b=(D/2-h)/(D/2);
			if(b>1)
				b=1;
			else if(b<-1)
				b=-1;
			teta=2*Math.Acos(b);
			// Arc length; h = D/2 gives teta π, which is half the circumference.
			return (D/2)*teta;
		}

		public override double sigma(double h,int i) {
			double teta;
			double b=(D/2-h)/(D/2);
			if(b>1)
				b=1;
			else if(b<-1)
				b=-1;
			teta=2*Math.Acos(b);
			// Circular segment area; h = D/2 gives (D/2)²·π/2, which is half the disc.
			return Math.Pow((D/2),2)*(teta-Math.Sin(teta))/2;
		}

        public override double getJ(double Q) {
            double J=0;
            // The result is J·|Q|^exp; exp stays 2 except for MON.
            double coeff=1,exp=2;

            if(formula_pr==TipoFormulaPR.CW) {
		        double ret,lm,cd;double lambda;
		        // Roughness is divided by 1000 before it is used as eps.
		        double eps=scabrezza_pr/1000.0;
		        double nu=3.1667253948185113E-06;
		        double Q_=Math.Abs(Q);
                if(nu*D==0)
                    return 0;
                ret= 4*Q_/ ( nu*D );
		        // ret below 2300 takes lambda = 64/ret; otherwise lambda is the closed form built
		        // from cd and lm.
		        if(ret<2300)
			        lambda=(64.0/ret);
		        else {
			        cd = Math.Log10(3.71 * D / (eps));
			        cd = cd*cd;
			        cd = 0.25 * (1.0/ (cd));
			        lm = 4.0 / (ret * eps / D);
			        lm = 1.0 + lm;
			        lm = lm*lm;
			        lambda=cd*lm;
		        }

                if(lambda<=0) return 0;

		        // Slope per unit squared discharge, multiplied by |Q|² at the return.
		        J=8*lambda/(Math.PI*Math.PI*9.81*Math.Pow(D,5))*coeff;
            }
            else if(formula_pr==TipoFormulaPR.GS) {
                J=10.294/(scabrezza_pr*scabrezza_pr)*coeff/Math.Pow(D,5.33);
            }
            else if(formula_pr==TipoFormulaPR.MON) {
                // Monomial law: coeff_formula[0] is the discharge exponent and coeff_formula[1]
                // the diameter exponent. scabrezza_pr is the factor; the five-argument constructor
                // sets it to coeff_c.
                exp = coeff_formula[0];
                J = scabrezza_pr * Math.Pow(D, coeff_formula[1]) * coeff;
            }
            else if(formula_pr==TipoFormulaPR.HW) { // Hazen-Williams
                // Returns directly, without the |Q|^exp factor applied at the end.
                return 10.67 * Math.Pow(Q, 1.85) / (Math.Pow(scabrezza_pr, 1.85) * Math.Pow(D, 4.87)) * coeff;
            }

            return J*Math.Pow(Math.Abs(Q), exp);
        }
		public override point2D[] getCordaPoints(double h) {
            point2D[] ps=new point2D[2];
            double larghezza=getCorda(h);
            double x0=0,y0=0,r=D/2;
            // The circle's bottom lies at y=-r in getPoints' frame, so depth h maps to y=-r+h.
            ps[0]=new point2D(x0-larghezza/2,y0-r+h);
            ps[1]=new point2D(x0+larghezza/2,y0-r+h);
            return ps;
		}
	}
}
