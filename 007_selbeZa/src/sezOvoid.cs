/*
 * Egg-shaped section of height D with r=D/3, built from three bands. A bottom circle of radius r/2
 * reaches h1=0.2·r, arcs of radius 3r reach 2r, and a top semicircle of radius r reaches 3r=D.
 * getCorda, chi and sigma pick the band from the depth, cap depths at 3r and clamp the
 * trigonometric argument to [-1,1]. sigma and chi add the full totals of the lower bands. The
 * drawing outline is rebuilt from getCorda with the bottom at y=0.
 */
using System;
//
// Sezione idraulica circolare ovoidale
//

namespace selbeZa {
	public class sezOvoid: selbeZa.sezCirc {
		/// <summary>
		/// Parameterless construction first runs sezCirc's constructor, which sets code 1; these
		/// lines replace it with 2.
		/// </summary>
		public sezOvoid() {
			code=2;
			tipo=tiposez.ovoid;
		}
		public sezOvoid(string Name, 
							double D, 
							TipoFormulaPL formula_pl, 
							double S1) :
				 base(Name,D,formula_pl,S1) {
			code=2;
			tipo=tiposez.ovoid;
			this.D=D;
		}
		public override double getCordaMax() {
			// The widest point is the top band's diameter, 2r.
			return 2.0/3.0*D;//2/3 di D
		}
		public override double getCorda(double h) {
			double y=getHTot();
			if(h==0 || h==y)
				return 0;
			else {
				double r=D/3;
				double psi=Math.Atan(3.0/4.0);
				double h1=2*r*(1-1.5*Math.Sin(psi));
				double h2=2*r;double h3=3*r;
				// Depths above the crown are treated as full height.
				if(h>h3) h=h3;
				// Adding TOLLERANZA to each limit sends a depth on a boundary to the lower band.
				// Example D 3 (r 1): h 0.1 gives tb 0.8 and width 0.6, while h 2.5 falls in the
				// top band with tb 0.5 and width 1.732.
				if(h<h1+TOLLERANZA) {//circonferenza
					double tb=1-2*h/r;
					if(tb>1)
						tb=1;
					else if(tb<-1)
						tb=-1;
					double tetah=Math.Acos(tb);
					return r*Math.Sin(tetah);
				}
				else if(h<h2+TOLLERANZA) {
					double tb=(2*r-h)/(3*r);
					if(tb>1)
						tb=1;
					else if(tb<-1)
						tb=-1;
					double tetah=Math.Asin(tb);
					// At h=2r tetah is 0 and the width is 2r, matching getCordaMax.
					return (3*r*Math.Cos(tetah)-2*r)*2;
				}
				else if(h<h3+TOLLERANZA) {//circonferenza
					double tb=(h-2*r)/r;
					if(tb>1)
						tb=1;
					else if(tb<-1)
						tb=-1;
					double tetah=Math.Acos(tb);
					return 2*r*Math.Sin(tetah);
				}
				else {
					SetError(Err.Internal);
					return 0;
				}
			}
		}

		public override double chi(double h,int i) {
			double r=D/3;
			double psi=Math.Atan(3.0/4.0);
			double h1=2*r*(1-1.5*Math.Sin(psi));
			double tetamax=Math.Acos(1-2*h1/r);
			double h2=2*r;double h3=3*r;
			if(h>h3) h=h3;
			if(h<h1+TOLLERANZA) {//circonferenza
				double tb=1-2*h/r;
				if(tb>1)
					tb=1;
				else if(tb<-1)
					tb=-1;
				double tetah=Math.Acos(tb);
				// Arc length of the bottom circle: radius r/2 times the central angle 2·tetah.
				return r*tetah;
			}
			else if(h<h2+TOLLERANZA) {
				double tb=(2*r-h)/(3*r);
				if(tb>1)
					tb=1;
				else if(tb<-1)
					tb=-1;
				double tetah=Math.Asin(tb);
				// The full bottom arc r·tetamax plus two arcs of radius 3r, each spanning
				// psi-tetah.
				return 6*r*psi+r*tetamax-6*r*tetah;
			}
			else if(h<h3+TOLLERANZA) {//circonferenza
				double tb=(h-2*r)/r;
				if(tb>1)
					tb=1;
				else if(tb<-1)
					tb=-1;
				double tetah=Math.Acos(tb);
				// At h=2r tetah is π/2 and the top term is 0; at h=3r the term is π·r, the half
				// circumference.
				return r*tetamax+6*r*psi+Math.PI*r-2*r*tetah;
			}
			else {
				SetError(Err.Internal);
				return 0;
			}
		}

		public override double sigma(double h,int i) {
			double r=D/3;
			double psi=Math.Atan(3.0/4.0);
			double h1=2*r*(1-1.5*Math.Sin(psi));
			double tetamax=Math.Acos(1-2*h1/r);
			double sot=Math.Sin(2*(Math.PI/2-psi));//sot=sin(2*tetamax)
			double h2=2*r;double h3=3*r;
            double s1 = 2 * psi - Math.Sin(2 * psi), s2 = 2 * (Math.PI / 2 - psi) - Math.Sin(2 * (Math.PI / 2 - psi));
            if (h>h3) h=h3;
			if(h<h1+TOLLERANZA) {//circonferenza
				double tb=1-2*h/r;
				if(tb>1)
					tb=1;
				else if(tb<-1)
					tb=-1;
				double tetah=Math.Acos(tb);
				return Math.Pow(r/2,2)*(2*tetah-Math.Sin(2*tetah))/2;
			}
			else if(h<h2+TOLLERANZA) {
				double tb=(2*r-h)/(3*r);
				if(tb>1)
					tb=1;
				else if(tb<-1)
					tb=-1;
				double tetah=Math.Asin(tb);
				double s3=(2*tetah-Math.Sin(2*tetah));
				// The constant terms give the area up to 2r, since at h=2r tetah is 0 and the
				// subtracted part vanishes. Below that, the middle-band part lying above depth h
				// is removed.
				return 0.5*D*D*s1+3.0/2.0*r*r*Math.Sin(2*psi)+0.5*(r/2)*(r/2)*s2-(
					0.5*Math.Pow(3*r,2)*s3+
					3*r*Math.Sin(tetah)*(
						3*r*Math.Cos(tetah)-
						2*r
					)*2
				);
			}
			else if(h<h3+TOLLERANZA) {//circonferenza
				double tb=(h-2*r)/r;
				if(tb>1)
					tb=1;
				else if(tb<-1)
					tb=-1;
				double tetah=Math.Acos(tb);
				// Area up to 2r plus the part of the top semicircle below h; at h=3r tetah is 0
				// and the added term is π·r²/2.
				return 0.5*D*D*s1+3.0/2.0*r*r*Math.Sin(2*psi)+0.5*(r/2)*(r/2)*s2+
				(
					Math.PI*r*r/2-
					0.5*r*r*(
						2*tetah-
						Math.Sin(2*tetah)
					)
				);
			}
			else {
				SetError(Err.Internal);
				return 0;
			}
		}

		public override point2D[] getPoints() {
			System.Collections.Generic.List<point2D> ps=new System.Collections.Generic.List<point2D>();
			ps.Add(new point2D(0,0));
			// Walks the right side upward in fixed 0.01 steps, then the left side downward,
			// closing at (0,0), so the point count grows with D.
			for(double h=0.01;h<=getHTot();h+=0.01)
				ps.Add(new point2D(getCorda(h)/2,h));
			for(double h=getHTot();h>=0.01;h-=0.01)
				ps.Add(new point2D(-getCorda(h)/2,h));
			ps.Add(new point2D(0,0));
			return ps.ToArray();
		}

		public override point2D[] getCordaPoints(double h) {
			point2D[] ps=new point2D[2];
			double larghezza=getCorda(h);
			double r=this.D/3;
			// The chord is drawn at y=h because this outline starts at y=0, unlike sezCirc's
			// centred circle.
			ps[0]=new point2D(-larghezza/2,h);
			ps[1]=new point2D( larghezza/2,h);
			return ps;
		}
	}
}
