/*
 * Runs the full stability check of one thrust block. Before calling, the caller must fill the
 * public fields: geometry (Lmax, Lmin, Lint, hi, hs, Si, Ss, H), pipe data (TipoPosizione,
 * diametro, diametro2, alfa, Pc, Pt), soil data (phi, coesione, Kp, gamma_t) and factors.
 * calculate gets the hydraulic thrust from the static BloccoAncoraggio helpers, then computes
 * block weight, passive resistance, moments and bearing capacity. It writes sliding, overturning
 * and bearing results back to fields, both as Rd/Ed ratios and as "Soddisfatta" or "Rd<Ed". The
 * helper methods read fields that calculate assigns earlier, so the order of its steps matters.
 */
using System;

namespace selbeZa
{
	public class BloccoAncoraggio2
	{
		public BloccoAncoraggio2()
		{
		}

		public bool calculate()
        {
			// With diametro ≤ 0 every result field keeps its previous value, and true is still
			// returned.
			if (diametro>0)
            {
				// The factor fields are handed to SL before any SL.toEd or SL.toRd call below uses
				// them.
				SL.setGammaA(G1_fav, G1_sfav,1,1,1,1);
				SL.setGammaR(TauBlk, RibBlk, QlimBlk);
				Volume = getVolumeBlocco(0);
				gamma_cls =getPesoCls();
				R = calcSpintaIdrostatica();
				G = Volume * gamma_cls;
				// calcSpintaPassiva reads r as it stands at this point; r is reassigned from H and
				// getHBlocco only further down.
				Sp = calcSpintaPassiva();
				double normalsThrust = 10;	//kN.m
				double Aint = Math.PI * Math.Pow(diametro/1000,2)/4;
				double _Pt = Pt;
				double Ptot = normalsThrust * Aint;
				// Width interpolated linearly from Lmax towards Lmin; e.g. Lmax 2, Lmin 1, hs 0.5,
				// hi 1 gives 1.5.
				double Larea = Lmax - (Lmax - Lmin) * hs/hi;
				// Block weight plus Pt and the 10·Aint term, both spread over the mean of Larea
				// and Lmin.
				Wtot = G + (_Pt+Ptot)*( (Larea +Lmin)/2);
				Mstab = calcMStab(false);
				Mr = calcMrib(false);
				Qlim = calcQlim();

				sigma_cls = R / (Larea * diametro);
				Area = (Lmax + Lmin) * hi / 2;
				sigmat_max = Wtot/Area/1000;
				r = H - getHBlocco();
				Edscor = SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente);
				Rdscor = SL.toRd(Sp + At, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento);
				// Each check passes when Rd/Ed ≥ 1. A zero Ed, e.g. R = 0 for an unmatched
				// TipoPosizione, gives an infinite or NaN ratio; NaN fails the test.
				fcScorrimento = Rdscor / Edscor;
				VerScorrimento = fcScorrimento >= 1 ? "Soddisfatta" : "Rd<Ed";
				// Overturning compares the factored forms (true), whereas Mr and Mstab above are
				// unfactored.
				Edrib = calcMrib(true);
				Rdrib = calcMStab(true);
				fcRibaltamento = Rdrib/ Edrib;
				VerRibaltamento = fcRibaltamento >= 1 ? "Soddisfatta" : "Rd<Ed";
				Edqlim = SL.toEd(sigmat_max, SL.tA.sfavorevole, SL.dA.permanente);
				Rdqlim = SL.toRd(Qlim, SL.tR.carico_limite);
				fsPortante = Rdqlim / Edqlim;
				VerPortante = fsPortante >= 1 ? "Soddisfatta" : "Rd<Ed";

			}
            return true;
        }

		public double getVolumeBlocco(int k)
		{
			double A1 = ((Lmax + Lmin) * hi / 2);
			double A2 = ((Lmax + Lint) * hs / 2);

			double V1 = A1 * Si;
			double V2 = A2 * (Ss + diametro / 1000);
			if (k == 1) return V2;
			else if (k == 2) return V1;
			return V1 + V2;
		}
		public double getHBlocco()
		{
			return Ss + diametro / 1000 + Si;
		}
		/// <summary>
		/// Fixed at 22; calculate copies it into gamma_cls, and calcMStab calls it directly.
		/// </summary>
		public double getPesoCls()
        {
			return 22;
        }

		/// <summary>
		/// TipoPosizione is matched by case-sensitive substring in this order, so text containing
		/// both "riduzione" and "curva" counts as a reducer. With no match R stays 0. TipoPosizione
		/// must not be null.
		/// </summary>
		public double calcSpintaIdrostatica()
		{
			double Rval = 0;
			if (TipoPosizione.Contains("diramazione") || TipoPosizione.Contains("estremità"))
				Rval = BloccoAncoraggio.calcSpintaDiramazione(diametro, Pc);
			else if (TipoPosizione.Contains("riduzione"))
				Rval = BloccoAncoraggio.calcSpintaCambioDiametro(diametro, diametro2, Pc);
			else if (TipoPosizione.Contains("curva"))
				Rval = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(diametro, Pc, alfa );

			return Rval;

		}
		public double calcSpintaPassiva()
		{
			return 0.5 * gamma_t * (Math.Pow(H, 2) - Math.Pow(r, 2)) * Lmax * Kp +
							2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
		}

		/// <summary>
		/// false returns the plain moment; true passes the same sum to SL.toRd with the favourable,
		/// permanent and overturning selectors.
		/// </summary>
		public double calcMStab(bool bSL)
		{
			double Rval = 0;
			double V1 = getVolumeBlocco(1) * getPesoCls();
			double V2 = getVolumeBlocco(2) * getPesoCls();
			double bs = hs / 3 * (Lmax + 2 * Lint) / (Lmax + Lint);
			double bi = hi / 3 * (Lmax + 2 * Lmin) / (Lmax + Lmin);

			if (!bSL)
				Rval = Sp * H / 3 + V1 * bs + V2 * bi;
			else
				Rval = SL.toRd(Sp * H / 3 + V1 * bs + V2 * bi, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento);
			return Rval;
		}
		/// <summary>
		/// Thrust R applied at half of getHBlocco; the true branch replaces R with SL.toEd of it.
		/// </summary>
		public double calcMrib(bool bSL)
        {
			double Rval = 0;
			if (!bSL)
				Rval = R * getHBlocco()/2;
			else
			{
				Rval = SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente)
					* getHBlocco() / 2;
			}
			return Rval;
		}
		public double calcQlim()
		{
			double gamma = gamma_t;
			// The namespace prefix is needed because the field Qlim hides the class of the same
			// name; phi is passed in radians.
			return selbeZa.Qlim.Qlim_BrinchHansen_Vesic_Beer(gamma, H, phi * Math.PI / 180, coesione, Lmax, hi);
		}

		public double h;
		public double H;
		public double Ss;
		public double Si;
		public double Lmax;
		public double Lint;
		public double Lmin;
		public double hs;
		public double hi;
		public double fa;
		public double gamma_cls;
		public double Area;
		public double Volume;
		public double G;
		public string TipoPosizione;
		public double Pc;	//in bar
		public double diametro;
		public double alfa;
		public double diametro2;
		public double Pt;
		public double r;
		public double R;
		public double Sp;
		public double At;
		public double Wtot;
		public double Stab;
		public double Mr;

		public double Edrib;
		public double Mstab;
		public double Rdrib;

		public bool UsaSpintaTerreno;
		public string Terreno;
		public double phi;
		public double coesione;
		public double Kp;
		public double gamma_t;

		public double sigmat_max;

		public double Edscor;
		public double Rdscor;
		public double fcScorrimento;
		public string VerScorrimento;

		public double fcRibaltamento;
		public string VerRibaltamento;

		public double sigma_cls;
		public double Qlim;
		public double Edqlim;
		public double Rdqlim;
		public double fsPortante;
		public string VerPortante;

		/// <summary>
		/// Every factor defaults to 1.0 and is handed to SL at the start of calculate.
		/// </summary>
		public double G1_fav = 1.0;
		public double G1_sfav = 1.0;
		public double TauBlk = 1.0;
		public double RibBlk = 1.0;
		public double QlimBlk = 1.0;
	}
}
