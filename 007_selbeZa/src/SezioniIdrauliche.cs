/*
 * Describes the cross-section shapes used by the hydraulic calculations. Each class turns a water
 * depth h, measured from the section's lowest point, into a surface width (getCorda), a wetted
 * boundary length per zone (chi) and a flow area per zone (sigma), plus an outline for drawing
 * (getPoints). The inherited gethu and getQu routines, which sezRett and sezGen call, are built on
 * these overrides. Multi-zone shapes keep one coefficient per zone in S, and chi and sigma take
 * the zone index as their second argument. Every constructor sets code and tipo after the base
 * constructor runs, so the values set here are the ones the object keeps.
 */
using System;
using System.Collections.Generic;

using selbeZa;
using System.Linq;

namespace selbeZa {
    /// <summary>
    /// sezSwiss = sezione circolare Normandia-Svizzera
    /// </summary>
    public class sezSwiss : sezCirc {
        public sezSwiss() {
            code = 3;
            tipo = tiposez.swiss;
        }
        /// <summary>
        /// Calls the sezCirc constructor first, then sets code, tipo and D again.
        /// </summary>
        public sezSwiss(string Name, double D, TipoFormulaPL formula_pl, double S1) : base(Name, D, formula_pl, S1) {
            code = 3;
            tipo = tiposez.swiss;
            this.D = D;
        }
        /// <summary>
        /// The profile is three stacked circular bands of total height 2a = D: a bottom arc, two
        /// side arcs, and a top semicircle. The method picks the band that contains h.
        /// </summary>
        public override double getCorda(double h) {
            double a, x, a1, omega, h1, h2;
            // The exact bottom and the exact top both give zero width. These are exact
            // floating-point comparisons, so a depth that differs by rounding falls through to the
            // band formulas.
            if (h == 0 || h == getHTot())
                return 0;
            // parametri
            a = D / 2;
            // chi and sigma recompute omega, h1 and h2 in the same way. Any change to the geometry
            // must be made in all three methods.
            omega = 0.5 * Math.Asin(0.75);
            h1 = 2 * a * (1 - Math.Cos(omega));
            a1 = a;
            h2 = 2 * a;
            // corda
            if (h < h1 + TOLLERANZA) {
                x = (2 * a - h) / (2 * a);
                // Clamping keeps Acos and Asin inside their domain when rounding pushes x slightly
                // past ±1, which would otherwise return NaN.
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Chord of a circle of radius 2a whose centre lies 2a above the invert.
                return 4 * a * Math.Sin(Math.Acos(x));
            } else if (h < a1 + TOLLERANZA) {
                x = (a - h) / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // The half-width is 2a·cos − a. The side walls are arcs of radius 2a centred at
                // height a, each centre a distance a across the axis from the wall it draws.
                return 2 * (2 * a * Math.Cos(Math.Asin(x)) - a);
            } else if (h < h2 + TOLLERANZA) {
                x = (h - a) / a;
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Top semicircle of radius a centred at height a. Example with D = 2 (a = 1) and h
                // = 1.5: x = 0.5, and the chord is 2·cos(asin 0.5) ≈ 1.732.
                return 2 * a * Math.Cos(Math.Asin(x));
            } else {
                // A depth above 2a + TOLLERANZA flags Err.Internal and returns 0 instead of
                // throwing.
                SetError(Err.Internal);
                return 0;
            }
        }
        /// <summary>
        /// Returns the cumulative wetted boundary up to h. Each higher band adds the full length of
        /// the bands below it. The zone index i is not used.
        /// </summary>
        public override double chi(double h, int i) {
            double a, x, a1, h1, omega, h2, phi;
            // parametri
            a = D / 2;
            omega = 0.5 * Math.Asin(0.75);
            h1 = 2 * a * (1 - Math.Cos(omega));
            // phi is the angle term for the side arcs at the point where they meet the bottom arc.
            // chi and sigma both use it as the constant offset for the upper bands.
            phi = Math.Asin((a - h1) / (2 * a));
            a1 = a;
            h2 = 2 * a;
            // chi
            if (h < h1 + TOLLERANZA) {
                x = 1 - h / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Arc length of radius 2a times the subtended angle 2·acos(x). At h = 0 this is 0.
                return 2 * a * 2 * Math.Acos(x);
            } else if (h < a1 + TOLLERANZA) {
                x = (a - h) / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // As h rises, x falls, so the subtracted Asin term shrinks and the perimeter grows
                // continuously from the bottom-arc total.
                return 2 * a * 2 * omega + 4 * a * phi - 4 * a * Math.Asin(x);
            } else if (h < h2 + TOLLERANZA) {
                x = (h - a) / a;
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return 2 * a * 2 * omega + 4 * a * phi + 2 * a * Math.Asin(x);
            } else {
                SetError(Err.Internal);
                return 0;
            }
        }
        /// <summary>
        /// Returns the area up to h. Each upper band adds a closed-form constant for the full bands
        /// beneath it, then the partial area of its own band.
        /// </summary>
        public override double sigma(double h, int i) {
            double a, x, a1, h1, omega, h2, phi;
            // parametri
            a = D / 2;
            omega = 0.5 * Math.Asin(0.75);
            h1 = 2 * a * (1 - Math.Cos(omega));
            phi = Math.Asin((a - h1) / (2 * a));
            a1 = a;
            h2 = 2 * a;
            // sigma
            if (h < h1 + TOLLERANZA) {
                x = 1 - h / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Circular segment area R²/2·(θ − sin θ), with R = 2a and θ = 2·acos(x).
                return a * a * 4 * (2 * Math.Acos(x) - Math.Sin(2 * Math.Acos(x))) / 2;
            } else if (h < a1 + TOLLERANZA) {
                x = (a - h) / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return a * a * 4 * (2 * omega - Math.Sin(2 * omega)) / 2 +
                    a * a * 4 * phi - (a - h1) * 2 * a * Math.Cos(phi) + 4 * a * Math.Sin(omega) * (a - h1) -
                    ((a * a * 4 * Math.Asin(x) - (a - h) * 2 * a * Math.Cos(Math.Asin(x)) +
                      (2 * a * Math.Cos(Math.Asin(x)) - a) * 2 * (a - h)));
            } else if (h < h2 + TOLLERANZA) {
                x = (h - a) / a;
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return a * a * 4 * (2 * omega - Math.Sin(2 * omega)) / 2 +
                    a * a * 4 * phi - (a - h1) * 2 * a * Math.Cos(phi) + 4 * a * Math.Sin(omega) * (a - h1) +
                    a * a * Math.Asin(x) + a * Math.Cos(Math.Asin(x)) * (h - a);
            } else {
                SetError(Err.Internal);
                return 0;
            }
        }
        /// <summary>
        /// Builds a closed outline. It runs up the right side at half-chord offsets, back down the
        /// left side, and ends at the starting point (0,0).
        /// </summary>
        public override point2D[] getPoints() {
            List<point2D> list = new List<point2D>();
            list.Add(new point2D(0, 0));
            // Samples every 0.01 length units, so the point count grows with height: a section 1
            // unit high gives about 200 samples plus the two closing points. The step accumulates
            // rounding, so the last sample may fall just below getHTot.
            for (double h = 0.01; h <= getHTot(); h += 0.01)
                list.Add(new point2D(getCorda(h) / 2, h));
            for (double h = getHTot(); h >= 0.01; h -= 0.01)
                list.Add(new point2D(-getCorda(h) / 2, h));
            list.Add(new point2D(0, 0));
            return list.ToArray();
        }
        /// <summary>
        /// The two ends of the free surface at depth h, symmetric about x = 0.
        /// </summary>
        public override point2D[] getCordaPoints(double h) {
            point2D[] p = new point2D[2];
            double corda = getCorda(h);
            p[0] = new point2D(-corda / 2, h);
            p[1] = new point2D(corda / 2, h);
            return p;
        }
    }
    /// <summary>
    /// sezRibas = sezione circolare Ribas (francese)
    /// </summary>
    public class sezRibas : sezCirc {
        public sezRibas() {
            code = 4;
            tipo = tiposez.ribas;
        }
        /// <summary>
        /// Calls the sezCirc constructor first, then sets code, tipo and D again.
        /// </summary>
        public sezRibas(string Name, double D, TipoFormulaPL formula_pl, double S1) : base(Name, D, formula_pl, S1) {
            code = 4;
            tipo = tiposez.ribas;
            this.D = D;
        }
        /// <summary>
        /// Three bands: a bottom arc of radius 2b, side arcs of radius 3b/8, and a top arc of
        /// radius b. Here b = 2D/3 and the total height 1.5b equals D.
        /// </summary>
        public override double getCorda(double h) {
            double b, h1, h2, h3, phi;
            if (h == 0 || h == getHTot())
                return 0;
            // parametri
            b = 2.0 / 3 * D;
            // The ratio simplifies to (5b/8)/(3b/2) = 5/12, so h1 = 2b − 2b·12/13 = 2b/13. Example
            // with D = 1.5: b = 1, h1 ≈ 0.154, h2 = 0.5, h3 = 1.5.
            phi = Math.Atan((b - 3 * b / 8) / (2 * b - b / 2));
            h1 = 2 * b - 2 * b * Math.Cos(phi);
            h2 = b / 2;
            h3 = 1.5 * b;
            // corda
            if (h < h1 + TOLLERANZA) {
                double x = 1 - h / (2 * b);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return 4 * b * Math.Sin(Math.Acos(x));
            } else if (h < h2 + TOLLERANZA) {
                // The side arcs have radius 3b/8, centred at height b/2 and 5b/8 from the axis.
                // The chord is 5b/4 plus twice the arc's half-width.
                double x = (b / 2 - h) / (3 * b / 8);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return b / 4 * (5 + 3 * Math.Cos(Math.Asin(x)));
            } else if (h < h3 + TOLLERANZA) {
                double x = (h - b / 2) / b;
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Top arc of radius b centred at height b/2. At h = b/2 the chord is 2b, the
                // section's widest point.
                return 2 * b * Math.Cos(Math.Asin(x));
            } else {
                // Unlike chi and sigma, this method does not clamp h. A depth above h3 +
                // TOLLERANZA therefore reports Err.Internal here.
                SetError(Err.Internal);
                return 0;
            }
        }
        /// <summary>
        /// Here a is the scale 2D/3 and b is the angle that getCorda calls phi. psi is its
        /// complement and gives the angular extent of the side arcs.
        /// </summary>
        public override double chi(double h, int i) {
            double a, x, b, h1, psi, h2, h3;
            // parametri
            a = 2.0 / 3 * D;
            b = Math.Atan((a - 3 * a / 8) / (2 * a - a / 2));
            psi = Math.PI / 2 - b;
            h1 = 2 * a - 2 * a * Math.Cos(b);
            h2 = a / 2;
            h3 = 1.5 * a;
            // chi
            if (h > h3) h = h3; // fino a quota superiore punto m
            if (h < h1 + TOLLERANZA) {
                x = 1 - h / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return 4 * a * Math.Acos(x);
            } else if (h < h2 + TOLLERANZA) {
                x = (a / 2 - h) / (3 * a / 8);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Adds the full bottom arc (4a·b) and the lower part of the side arcs, then the
                // side-arc length that grows as x falls.
                return 4 * a * b + 0.75 * a * psi - 0.75 * a * Math.Asin(x);
            } else if (h < h3 + TOLLERANZA) {
                x = (h - a / 2) / a;
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return 4 * a * b + 0.75 * a * psi + 2 * a * Math.Asin(x);
            } else {
                SetError(Err.Internal);
                return 0;
            }
        }
        /// <summary>
        /// Uses the same parameters and clamp as chi. Each band adds the closed-form areas of the
        /// complete bands below it.
        /// </summary>
        public override double sigma(double h, int i) {
            double a, x, b, h1, psi, h2, h3;
            // parametri
            a = 2.0 / 3 * D;
            b = Math.Atan((a - 3 * a / 8) / (2 * a - a / 2));
            psi = Math.PI / 2 - b;
            h1 = 2 * a - 2 * a * Math.Cos(b);
            h2 = a / 2;
            h3 = 1.5 * a;
            // sigma
            if (h > h3) h = h3;
            if (h < h1 + TOLLERANZA) {
                x = 1 - h / (2 * a);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                return a * a * 4 * (2 * Math.Acos(x) - Math.Sin(2 * Math.Acos(x))) / 2;
            } else if (h < h2 + TOLLERANZA) {
                x = (a / 2 - h) / (3 * a / 8);
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // The constant terms are the full bottom segment plus the full side-arc band. The
                // subtracted part removes the side-band area still above h.
                return a * a * 4 * (2 * b - Math.Sin(2 * b)) / 2 +
                    (3 * a / 8) * (3 * a / 8) * psi + (4 * a * Math.Sin(b) + 5 * a / 4) * (0.375 * a) * Math.Sin(psi) / 2 -
                    ((3 * a / 8) * (3 * a / 8) * Math.Asin(x) + (5 * a / 2 + 3 * a / 4 * Math.Cos(Math.Asin(x))) * 3 * a / 8 * Math.Sin(Math.Asin(x)) / 2);
            } else if (h < h3 + TOLLERANZA) {
                x = (h - a / 2) / a;
                if (x > 1) x = 1;
                else if (x < -1) x = -1;
                // Adds the area of the top arc of radius b between height b/2 and h, on top of the
                // full lower two bands.
                return a * a * 4 * (2 * b - Math.Sin(2 * b)) / 2 +
                    (3 * a / 8) * (3 * a / 8) * psi + (4 * a * Math.Sin(b) + 5 * a / 4) * (0.375 * a) * Math.Sin(psi) / 2 +
                    a * a * Math.Asin(x) + a * Math.Cos(Math.Asin(x)) * (h - a / 2);
            } else {
                SetError(Err.Internal);
                return 0;
            }
        }
        public override point2D[] getPoints() {
            List<point2D> list = new List<point2D>();
            list.Add(new point2D(0, 0));
            for (double h = 0.01; h <= getHTot(); h += 0.01)
                list.Add(new point2D(getCorda(h) / 2, h));
            for (double h = getHTot(); h >= 0.01; h -= 0.01)
                list.Add(new point2D(-getCorda(h) / 2, h));
            list.Add(new point2D(0, 0));
            return list.ToArray();
        }
        public override point2D[] getCordaPoints(double h) {
            point2D[] p = new point2D[2];
            double corda = getCorda(h);
            p[0] = new point2D(-corda / 2, h);
            p[1] = new point2D(corda / 2, h);
            return p;
        }
    }
    /// <summary>
    /// sezRett = sezione rettangolare
    /// </summary>
    public class sezRett : sezIdr {
        /// <summary>
        /// Width of the section between the vertical walls.
        /// </summary>
        public double Base;
        /// <summary>
        /// Wall height measured above the top of the sloped bottom.
        /// </summary>
        public double Altezza;
        /// <summary>
        /// Bottom slope in percent, falling from each wall to the centre line so the bottom forms a
        /// shallow V.
        /// </summary>
        public double PendFondo;
        public sezRett() {
            code = 5;
            tipo = tiposez.rett;
        }
        public sezRett(string Name, double Base, double Altezza, double PendFondo,
                        TipoFormulaPL formula_pl, double S1) : base(Name, formula_pl, S1) {
            code = 5;
            tipo = tiposez.rett;
            this.Base = Base;
            this.Altezza = Altezza;
            this.PendFondo = PendFondo;
        }
        public override double getHTot() {
            // Example: Base 2, PendFondo 10 gives a V depth of 2/2·10/100 = 0.1. With Altezza 1
            // the total height is 1.1.
            return Altezza + Base / 2 * PendFondo / 100;
        }
        public override double getCordaMax() {
            return Base;
        }
        public override double getCorda(double h) {
            // Inside the V the width grows linearly from 0 to Base. When PendFondo is 0, Hp is 0,
            // so no depth ≥ 0 enters the division.
            double Hp = Base / 2 * PendFondo / 100;
            if (h < Hp)
                return Base * h / Hp;
            else
                return Base;
        }
        public override double chi(double h, int i) {
            double Hp = Base / 2 * PendFondo / 100;
            // A flat bottom is handled first because the V formula divides by Hp.
            if (Hp == 0)
                return Base + 2 * h;
            else if (h <= Hp)
                return 2 * ExtMath.hypot(Base * h / 2 / Hp, h);
            else
                return 2 * ExtMath.hypot(Base / 2, Hp) + 2 * (h - Hp);
        }
        /// <summary>
        /// Example: Base 2, Hp 0.1, h 0.05 gives 2·0.05/2/0.1·0.05 = 0.025, a triangle 1 wide and
        /// 0.05 high. Above Hp the full triangle Base·Hp/2 is added to the rectangle above it.
        /// </summary>
        public override double sigma(double h, int i) {
            double Hp = Base / 2 * PendFondo / 100;
            if (Hp == 0)
                return Base * h;
            else if (h <= Hp)
                return Base * h / 2 / Hp * h;
            else
                return (Base / 2 * Hp + Base * (h - Hp));
        }
        /// <summary>
        /// With a flat bottom this returns h/2. Any other slope uses the inherited getZita.
        /// </summary>
        public override double getZita(double h) {
            if (PendFondo == 0)
                return h / 2;
            else
                return base.getZita(h);
        }
        /// <summary>
        /// Writes the full height into the inherited field h before calling getQu, so other members
        /// that read h see this value afterwards.
        /// </summary>
        public override double getQuMax(double IPend) {
            h = getHTot();
            return getQu(h, IPend);
        }
        /// <summary>
        /// An open five-vertex outline from the top-left wall to the top-right wall. The bottom is
        /// drawn at y = 0.
        /// </summary>
        public override point2D[] getPoints() {
            return new point2D[] {
                new point2D(-Base / 2, Altezza),
                new point2D(-Base / 2, 0 ),
                new point2D(0,0),
                new point2D(Base / 2, 0 ),
                new point2D( Base / 2, Altezza )
            };
        }
    }
    /// <summary>
    /// sezTrap = sezione trapezoidale
    /// </summary>
    public class sezTrap : sezRett {
        /// <summary>
        /// Horizontal run of each side per unit of rise.
        /// </summary>
        public double Scarpa;
        public sezTrap() {
            code = 6;
            tipo = tiposez.trap;
        }
        /// <summary>
        /// Passes 0 for PendFondo, so Hp is 0 and the flat-bottom branches apply unless PendFondo
        /// is set later.
        /// </summary>
        public sezTrap(string Name, double Base, double Altezza, double Scarpa,
                        TipoFormulaPL formula_pl, double S1) : base(Name, Base, Altezza, 0.0, formula_pl, S1) {
            code = 6;
            tipo = tiposez.trap;
            this.Base = Base;
            this.Altezza = Altezza;
            this.Scarpa = Scarpa;
        }
        /// <summary>
        /// The width at the top, Base + 2·Altezza·Scarpa.
        /// </summary>
        public override double getCordaMax() {
            return getCorda(Altezza);
        }
        /// <summary>
        /// Example: Base 2, Scarpa 1.5 and h 1 give width 2 + 2·1.5 = 5.
        /// </summary>
        public override double getCorda(double h) {
            double Hp = Base / 2 * PendFondo / 100;
            if (h < Hp)
                return Base * h / Hp;
            else
                return Base + 2 * (h * Scarpa);
        }
        /// <summary>
        /// With a flat bottom: Base + 2h·√(1 + Scarpa²). For Base 2, Scarpa 1.5 and h 1 this is
        /// about 5.606.
        /// </summary>
        public override double chi(double h, int i) {
            double Hp = Base / 2 * PendFondo / 100;
            if (Hp == 0)
                return Base + 2 * ExtMath.hypot(h, h * Scarpa);
            else if (h <= Hp)
                return 2 * ExtMath.hypot(Base * h / 2 / Hp, h);
            else
                return 2 * ExtMath.hypot(Base / 2, Hp) + 2 * ExtMath.hypot(h, h * Scarpa);
        }
        /// <summary>
        /// With a flat bottom: Base·h + Scarpa·h². For the example above the area is 2 + 1.5 = 3.5.
        /// </summary>
        public override double sigma(double h, int i) {
            double Hp = Base / 2 * PendFondo / 100;
            if (Hp == 0)
                return Base * h + h * Scarpa * h;
            else if (h <= Hp)
                return Base * h / 2 / Hp * h;
            else
                return (Base / 2 * Hp + Base * (h - Hp) + (h - Hp) * (h - Hp) * Scarpa);
        }
        /// <summary>
        /// Returns h/3 for every depth, ignoring Scarpa and Base.
        /// </summary>
        public override double getZita(double h) {
            return h / 3.0;
        }
        /// <summary>
        /// An open outline whose top corners sit Altezza·Scarpa outside the bottom corners.
        /// </summary>
        public override point2D[] getPoints() {
            return new point2D[] {
                new point2D(-Altezza * Scarpa - Base/2, Altezza),
                new point2D(-Base/2, 0.0),
                new point2D(0.0, 0.0),
                new point2D(Base/2, 0.0),
                new point2D(Base/2 + Altezza * Scarpa, Altezza)
            };
        }
    }
    /// <summary>
    /// sezBanc = sezione a bancata
    /// </summary>
    public class sezBanc : sezIdr {
        /// <summary>
        /// Bottom width of the main channel.
        /// </summary>
        public double BaseSav;
        /// <summary>
        /// Depth of the main channel up to the berms.
        /// </summary>
        public double AltSav;
        /// <summary>
        /// Side slope of the main channel, as horizontal run per unit of rise.
        /// </summary>
        public double ScarpaSav;
        /// <summary>
        /// Width of each berm.
        /// </summary>
        public double Banchina;
        /// <summary>
        /// Berm cross slope in percent; the constructor sets it to 0.
        /// </summary>
        public double PendBanchina;
        /// <summary>
        /// Side slope above the berms, as horizontal run per unit of rise.
        /// </summary>
        public double ScarpaBanc;
        /// <summary>
        /// Full height; getHTot returns it directly.
        /// </summary>
        public double AltezzaTotale;
        public sezBanc() {
            code = 7;
            tipo = tiposez.banc;
            nZone = 2;
        }
        /// <summary>
        /// Ksav goes to the base constructor as the first coefficient and Kbanc is stored in S[1],
        /// giving zone 0 (main channel) and zone 1 (berms) their own values.
        /// </summary>
        public sezBanc(string Name, double Bs, double Hs, double ScarpaSav,
                        double Ht, double Banc, double ScarpaBanc,
                        TipoFormulaPL formula_pl,
                        double Ksav, double Kbanc) : base(Name, formula_pl, Ksav) {
            code = 7;
            tipo = tiposez.banc;
            this.BaseSav = Bs;
            this.AltSav = Hs;
            this.ScarpaSav = ScarpaSav;
            this.Banchina = Banc;
            this.ScarpaBanc = ScarpaBanc;
            this.PendBanchina = 0.0;
            this.AltezzaTotale = Ht;
            S[1] = Kbanc;
            nZone = 2;
        }
        /// <summary>
        /// Nine vertices from the top-left to the top-right, symmetric about x = 0, with the berm
        /// steps at height AltSav.
        /// </summary>
        public override point2D[] getPoints() {
            return new point2D[] {
                new point2D( -BaseSav/2 - AltSav * ScarpaSav - Banchina - (AltezzaTotale-AltSav) * ScarpaBanc,AltezzaTotale),
                new point2D( -BaseSav/2 - AltSav * ScarpaSav - Banchina,AltSav),
                new point2D( -BaseSav/2 - AltSav * ScarpaSav           ,AltSav),
                new point2D( -BaseSav/2                                ,0.0),
                new point2D( 0.0,0.0),
                new point2D( BaseSav/2,0.0),
                new point2D( BaseSav/2 + AltSav * ScarpaSav,AltSav),
                new point2D( BaseSav/2 + AltSav * ScarpaSav + Banchina,AltSav),
                new point2D( BaseSav/2 + AltSav * ScarpaSav + Banchina+(AltezzaTotale-AltSav) * ScarpaBanc,AltezzaTotale)
            };
        }
        public override double getHTot() {
            return AltezzaTotale;
        }
        /// <summary>
        /// When PendBanchina is 0, h2 equals h1 and the middle branch is skipped, so the width
        /// jumps by 2·Banchina just above AltSav.
        /// </summary>
        public override double getCorda(double h) {
            double h1 = AltSav;
            double h2 = AltSav + Banchina * PendBanchina / 100;

            if (h <= AltSav)
                return BaseSav + 2 * (h * ScarpaSav);
            else if (h <= h2 && h2 != h1)
                return BaseSav + 2 * (h1 * ScarpaSav) + 2 * (h - h1) * Banchina / (h2 - h1);
            else
                return 2 * Banchina + BaseSav + 2 * (h1 * ScarpaSav) + 2 * (h - h2) * ScarpaBanc;
        }
        /// <summary>
        /// Zone 0 is the main channel, whose wetted boundary stops growing at AltSav. Zone 1 is the
        /// berms plus the upper slopes and is 0 up to AltSav. Any other zone index returns 0.
        /// </summary>
        public override double chi(double h, int i) {
            double h1 = AltSav;
            switch (i) {
                case 0:
                    if (h <= AltSav)
                        return BaseSav + 2 * ExtMath.hypot(h, h * ScarpaSav);
                    else
                        return BaseSav + 2 * ExtMath.hypot(h1, h1 * ScarpaSav);
                case 1:
                    double h2 = h1 + Banchina * PendBanchina / 100;
                    if (PendBanchina == 0) {
                        if (h <= h1) return 0.0;
                        else return 2 * (Banchina + ExtMath.hypot(h - h1, (h - h1) * ScarpaBanc));
                    } else {
                        if (h <= h1) return 0.0;
                        else if (h <= h2) return 2 * ExtMath.hypot(Banchina * (h - h1) / (h2 - h1), (h - h1));
                        else return 2 * ExtMath.hypot((h2 - h1), Banchina) + 2 * ExtMath.hypot((h - h2), (h - h2) * ScarpaSav);
                    }
                default:
                    return 0.0;
            }
        }
        /// <summary>
        /// Zone 0 counts the main-channel trapezoid plus the vertical column above it of width
        /// BaseSav + 2·AltSav·ScarpaSav. Zone 1 counts what lies outside that column.
        /// </summary>
        public override double sigma(double h, int i) {
            double h1 = AltSav;
            switch (i) {
                case 0:
                    if (h <= AltSav)
                        return BaseSav * h + h * h * ScarpaSav;
                    else
                        return (BaseSav * h1 + h1 * h1 * ScarpaSav) + (h - h1) * (BaseSav + 2 * h1 * ScarpaSav);
                case 1:
                    double h2 = h1 + Banchina * PendBanchina / 100;
                    if (PendBanchina == 0) {
                        if (h <= h1) return 0.0;
                        else return 2 * Banchina * (h - h1) + (h - h1) * (h - h1) * ScarpaBanc;
                    } else {
                        if (h <= h1) return 0.0;
                        else if (h <= h2) return Banchina * (h - h1) / (h2 - h1) * (h - h1);
                        else return (h2 - h1) * Banchina + (2 * (Banchina * (h - h2)) + (h - h2) * (h - h2) * ScarpaBanc);
                    }
                default:
                    return 0.0;
            }
        }
        /// <summary>
        /// Delegates to the inherited getZita without changes.
        /// </summary>
        public override double getZita(double h) {
            return base.getZita(h);
        }
    }
    /// <summary>
    /// sezScat = sezione scatolare
    /// </summary>
    public class sezScat : sezRett {
        /// <summary>
        /// Radius of the rounded bottom channel.
        /// </summary>
        public double Fondello;
        /// <summary>
        /// Selects the bottom form. 0 is a plain sezRett. 1 has a rounded channel at one side and a
        /// single slope across the rest. 2 has a centred rounded channel with slopes on both sides.
        /// Any other value gives height 0.
        /// </summary>
        int tiposcat;

        public sezScat() {
            code = 8;
            tipo = tiposez.scat;
        }
        /// <summary>
        /// S[1] receives S2, so zone 0 (rounded channel) and zone 1 (rest of the box) have separate
        /// coefficients.
        /// </summary>
        public sezScat(string Name,
                        int tiposcat,
                        double Base, double Altezza, double PendFondo, double Fondello,
                       TipoFormulaPL formula_pl,
                       double S1, double S2) : base(Name, Base, Altezza, PendFondo, formula_pl, S1) {
            code = 8;
            tipo = tiposez.scat;
            this.tiposcat = tiposcat;
            this.Fondello = Fondello;
            S[1] = S2;
        }
        /// <summary>
        /// Drop of the sloped bottom: across Base − 2r for form 1, across half of it for form 2,
        /// otherwise across Base/2.
        /// </summary>
        public double getHPend() {
            double r = Fondello;
            if (tiposcat == 1)
                return PendFondo / 100 * (Base - 2 * r);
            else if (tiposcat == 2)
                return PendFondo / 100 * (Base - 2 * r) / 2;
            else
                return PendFondo / 100 * (Base) / 2;
        }
        /// <summary>
        /// Example: Base 2, Altezza 1, PendFondo 10, Fondello 0.5 gives 1.1 for form 0, 1 + 0.1 +
        /// 0.5 = 1.6 for form 1, and 1 + 0.05 + 0.5 = 1.55 for form 2.
        /// </summary>
        public override double getHTot() {
            double r = Fondello;
            switch (tiposcat) {
                case 0: return Altezza + PendFondo / 100 * Base / 2;
                case 1: return Altezza + PendFondo / 100 * (Base - 2 * r) + r;
                case 2: return Altezza + PendFondo / 100 * (Base - 2 * r) / 2 + r;
            }
            return 0;
        }
        public override double getCorda(double h) {
            double r = Fondello;
            // Clamping to the top means the final return 0 is reached only for an unknown
            // tiposcat.
            if (h > getHTot()) h = getHTot();
            switch (tiposcat) {
                case 0: return base.getCorda(h);
                case 1:
                    double hpt = r + (Base - 2 * r) * PendFondo / 100;
                    // Chord of the circle of radius r centred at height r; at h = r it equals 2r.
                    // Between r and hpt the width grows linearly from 2r to Base.
                    if (h <= r) return 2 * r * Math.Sin(Math.Acos(1 - h / r));
                    else if (h <= hpt && hpt != r) return 2 * r + (h - r) / (hpt - r) * (Base - 2 * r);
                    else if (h <= getHTot()) return Base;
                    break;
                case 2:
                    hpt = r + (Base - 2 * r) / 2 * PendFondo / 100;
                    if (h <= r) return 2 * r * Math.Sin(Math.Acos(1 - h / r));
                    else if (h <= hpt && hpt != r) return 2 * r + (h - r) / (hpt - r) * (Base - 2 * r);
                    else if (h <= getHTot()) return Base;
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Zone 0 is the rounded channel and zone 1 is the sloped bottom plus walls. Form 0 passes
        /// the zone index on to sezRett.
        /// </summary>
        public override double chi(double h, int i) {
            double r = Fondello;
            if (h > getHTot()) h = getHTot();
            switch (tiposcat) {
                case 0: return base.chi(h, i);
                case 1:
                    switch (i) {
                        case 0:
                            if (h <= r) return 2 * r * Math.Acos(1 - h / r);
                            else return Math.PI * r + (h - r);
                        case 1:
                            double hpt = r + (Base - 2 * r) * PendFondo / 100;
                            if (h <= r) return 0.0;
                            else if (h <= hpt && hpt != r) return ExtMath.hypot(h - r, (Base - 2 * r) / (hpt - r) * (h - r));
                            else return ExtMath.hypot(hpt - r, Base - 2 * r) + (h - hpt);
                        default:
                            break;
                    }
                    break;
                case 2:
                    switch (i) {
                        case 0:
                            if (h <= r) return 2 * r * Math.Acos(1 - h / r);
                            else return Math.PI * r;
                        case 1:
                            double hpt = r + (Base - 2 * r) / 2 * PendFondo / 100;
                            if (h <= r) return 0.0;
                            else if (h <= hpt && hpt != r) return 2 * ExtMath.hypot(h - r, (h - r) / (hpt - r) * (Base - 2 * r) / 2);
                            else return 2 * ExtMath.hypot(hpt - r, (Base - 2 * r) / 2) + (h - hpt) * 2;
                        default:
                            break;
                    }
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Example: r = 0.5 and h = 0.25 give θ = 2·acos(0.5) ≈ 2.094 and area 0.125·(2.094 −
        /// 0.866) ≈ 0.154. chi for the same depth is about 1.047.
        /// </summary>
        public override double sigma(double h, int i) {
            double r = Fondello;
            if (h > getHTot()) h = getHTot();
            switch (tiposcat) {
                case 0: return base.sigma(h, i);
                case 1:
                    switch (i) {
                        case 0:
                            if (h <= r)
                                return r * r / 2 * (2 * Math.Acos(1 - h / r) -
                                                    Math.Sin(2 * Math.Acos(1 - h / r)));
                            else return Math.PI * r * r / 2 + 2 * r * (h - r);
                        case 1:
                            double hpt = r + (Base - 2 * r) * PendFondo / 100;
                            if (h <= r) return 0.0;
                            else if (h <= hpt && hpt != r) return (Base - 2 * r) / 2 * (h - r) * (h - r) / (hpt - r);
                            else return (Base - 2 * r) / 2 * (hpt - r) + (Base - 2 * r) * (h - hpt);
                        default:
                            break;
                    }
                    break;
                case 2:
                    switch (i) {
                        case 0:
                            if (h <= r)
                                return r * r / 2 * (2 * Math.Acos(1 - h / r) -
                                                    Math.Sin(2 * Math.Acos(1 - h / r)));
                            else return Math.PI * r * r / 2 + 2 * r * (h - r);
                        case 1:
                            double hpt = r + (Base - 2 * r) / 2 * PendFondo / 100;
                            if (h <= r) return 0.0;
                            else if (h <= hpt && hpt != r) return (Base - 2 * r) / 2 * (h - r) / (hpt - r) * (h - r);
                            else return (Base - 2 * r) / 2 * (hpt - r) + (Base - 2 * r) * (h - hpt);
                        default:
                            break;
                    }
                    break;
            }
            return 0;
        }
        public override double getZita(double h) {
            return base.getZita(h);
        }
        /// <summary>
        /// Unlike the other outlines, this one runs from x = 0 to x = Base, with the wall feet at y
        /// = 0 and the bottom drawn below zero. The arc is sampled at 20 interior points, at dp =
        /// i·2r/21.
        /// </summary>
        public override point2D[] getPoints() {
            int cpoints = 20;
            double r = Fondello;
            double l = 2 * r;
            double p = getHPend();
            if (tiposcat == 1) {
                // 3 fixed points, 20 arc points and 2 wall points make 25 entries.
                point2D[] points = new point2D[3 + cpoints + 2];
                points[0] = new point2D(0.0, Altezza);
                points[1] = new point2D(0.0, 0.0);
                points[2] = new point2D(Base - l, -p);
                for (int i = 1; i <= cpoints; i++) {
                    double dp = i * l / (cpoints + 1);
                    // (r − dp)/r runs from just below 1 to just above −1, so Acos is defined. The
                    // resulting y = −r·sin(alpha) traces a half-circle of radius r below y = 0.
                    double alpha = Math.Acos((r - dp) / r);
                    double x = r * Math.Sin(alpha);
                    points[2 + i] = new point2D(Base - l + dp, -x);
                }
                points[2 + cpoints + 1] = new point2D(Base, 0.0);
                points[2 + cpoints + 2] = new point2D(Base, Altezza);
                return points;
            } else if (tiposcat == 2) {
                // One more entry than form 1, for the slope end to the right of the centred arc.
                point2D[] points = new point2D[3 + cpoints + 3];
                points[0] = new point2D(0.0, Altezza);
                points[1] = new point2D(0.0, 0.0);
                points[2] = new point2D((Base - l) / 2, -p);
                for (int i = 1; i <= cpoints; i++) {
                    double dp = i * l / (cpoints + 1);
                    double alpha = Math.Acos((r - dp) / r);
                    double x = r * Math.Sin(alpha);
                    points[2 + i] = new point2D((Base - l) / 2 + dp, -x);
                }
                points[2 + cpoints + 1] = new point2D((Base - l) / 2 + l, -p);
                points[2 + cpoints + 2] = new point2D(Base, 0.0);
                points[2 + cpoints + 3] = new point2D(Base, Altezza);
                return points;
            } else return base.getPoints();
        }
    }
    /// <summary>
    /// sezGen = sezione generica
    /// </summary>
    public class sezGen : sezIdr {
        /// <summary>
        /// The section's vertices in order. Each pair of consecutive points is one segment and one
        /// zone.
        /// </summary>
        protected point3D[] points;
        /// <summary>
        /// Lowest y of all points. It is the datum for depths, and getHTot, gethu and getQu refresh
        /// it before any segment is evaluated.
        /// </summary>
        protected double Ymin;
        /// <summary>
        /// The fields from here through scarpa are scratch values for one segment, rewritten by
        /// every calcValues call.
        /// </summary>
        protected double ymin;
        protected double ymax;
        protected double xmin;
        protected double xmax;
        protected double scarpa;

        public sezGen() {
            code = 9;
            tipo = tiposez.gen;
        }
        public sezGen(string Name,
                        TipoFormulaPL formula_pl, double S1) : base(Name, formula_pl, S1) {
            code = 9;
            tipo = tiposez.gen;
        }
        public override point2D[] getPoints() {
            return point2D.getList2D(points, 1.0, 1.0);
        }
        /// <summary>
        /// A null argument leaves the current points and coefficients unchanged.
        /// </summary>
        public void setCoords(point3D[] coords, double scale) {
            if (coords == null) {
                return;
            }
            points = new point3D[coords.Length];
            // Array.Copy copies the references, so scaling below changes the same point3D objects
            // the caller passed in.
            System.Array.Copy(coords, points, coords.Length);
            if (scale != 1.0) {
                // scala coordinate
                foreach (point3D p in points) { p.x *= scale; p.y *= scale; }
            }

            // coefficienti di scabrezza
            double Ks1 = S[0];
            S = new double[coords.Length];
            for (int i = 1; i <= coords.Length; ++i) { S[i - 1] = Ks1; }
        }
        public virtual double[] getBounds() {
            return geometry.getBounds(points);
        }
        /// <summary>
        /// One zone per segment, so n points give n − 1 zones.
        /// </summary>
        public override int getNZone() {
            if (points != null) return points.Length - 1;
            else return 0;
        }
        public override double getS(int i) {
            return S[i];
        }
        /// <summary>
        /// Loads the scratch fields for segment i: its horizontal extent, its vertical extent
        /// relative to Ymin, and scarpa as horizontal run per unit rise (0 for a horizontal
        /// segment). An index past the last segment leaves the previous values untouched.
        /// </summary>
        public virtual void calcValues(int i) {
            if (i >= (points.Length - 1)) return;
            if (points[i + 1].x > points[i].x) { xmin = points[i].x; xmax = points[i + 1].x; }
            else { xmin = points[i + 1].x; xmax = points[i].x; }
            if (points[i + 1].y > points[i].y) { ymin = points[i].y - Ymin; ymax = points[i + 1].y - Ymin; }
            else { ymin = points[i + 1].y - Ymin; ymax = points[i].y - Ymin; }
            if (ymax - ymin != 0.0)
                scarpa = (xmax - xmin) / (ymax - ymin);
            else
                scarpa = 0.0;
        }
        /// <summary>
        /// A segment adds nothing below its lower end, its full horizontal extent above its upper
        /// end or when horizontal, and a linear fraction in between.
        /// </summary>
        double getCordaTratto(double h, int i) {
            double corda = 0.0;
            calcValues(i);
            if (h < ymin) corda += 0.0;
            else if (h > ymax || ymax - ymin == 0.0) corda += xmax - xmin;
            else corda += (h - ymin) * scarpa;
            return corda;
        }
        /// <summary>
        /// The wetted length of one segment: 0 below it, its full length above it, and the part
        /// below h in between.
        /// </summary>
        double getChiTratto(double h, int i) {
            double chi;
            calcValues(i);
            if (h < ymin) chi = 0.0;
            else if (h > ymax || ymax - ymin == 0.0) chi = ExtMath.hypot(xmax - xmin, ymax - ymin);
            else chi = ExtMath.hypot(h - ymin, (h - ymin) * scarpa);
            return chi;
        }
        /// <summary>
        /// The area of the column between the segment and the level h. Example: segment (0,0)–(2,1)
        /// with Ymin 0 has scarpa 2, giving area 0.25 at h = 0.5 and (1 + 2)·2/2 = 3 at h = 2.
        /// </summary>
        double getSigmaTratto(double h, int i) {
            double sigma;
            calcValues(i);
            if (h < ymin) sigma = 0.0;
            else if (h > ymax || ymax - ymin == 0.0) sigma = (h - ymax + (h - ymin)) * (xmax - xmin) / 2.0;
            else sigma = (h - ymin) * (h - ymin) * scarpa / 2.0;
            return sigma;
        }
        /// <summary>
        /// Sets Ymin as a side effect, so the segment methods read depths relative to the current
        /// lowest point.
        /// </summary>
        public override double getHTot() {
            if (points == null) return 0;
            double[] bounds = geometry.getBounds(points); // x1,y1  x2,y2
            Ymin = bounds[1];
            if (bounds != null)
                return bounds[3] - bounds[1];
            else return 0;
        }
        /// <summary>
        /// Sums the per-segment widths for indices 1 through getNZone().
        /// </summary>
        public override double getCorda(double h) {
            double corda = 0.0;
            for (int i = 1; i <= getNZone(); ++i)
                corda += getCordaTratto(h, i);
            return corda;
        }
        public override double chi(double h, int z) {
            return getChiTratto(h, z);
        }
        public override double sigma(double h, int z) {
            return getSigmaTratto(h, z);
        }
        /// <summary>
        /// Refreshes Ymin from the bounds before the inherited routine calls chi, sigma and
        /// getCorda, because calcValues reads it. Null bounds return 0.
        /// </summary>
        public override double gethu(double Q, double Ipend) {
            double[] bounds = getBounds();
            if (bounds != null) {
                Ymin = bounds[1];
                return base.gethu(Q, Ipend);
            }
            return 0;
        }
        /// <summary>
        /// Refreshes Ymin in the same way before the inherited getQu runs.
        /// </summary>
        public override double getQu(double h, double IPend) {
            double[] bounds = getBounds();
            if (bounds != null) {
                Ymin = bounds[1];
                return base.getQu(h, IPend);
            }
            return 0;
        }
    }
}
