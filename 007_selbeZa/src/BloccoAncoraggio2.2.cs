/*
 * Runs the full check of one anchor block from public input fields. calculate fills the derived
 * fields in a fixed order, then compares design resistance with design action for sliding,
 * overturning and bearing. The thrust comes from BloccoAncoraggio's static formulas, chosen by the
 * text of TipoPosizione. Each verdict is "Soddisfatta" when Rd/Ed is at least 1 and "Rd<Ed"
 * otherwise. calcMStab and calcMrib return plain moments when passed false and factored ones
 * through SL.toRd or SL.toEd when passed true.
 */
using System;

namespace selbeZa
{
    public class BloccoAncoraggio2
    {
        #region Attributi
       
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
        /// <summary>
        /// Overwritten by getPesoCls in calculate, so a caller's value is not kept.
        /// </summary>
        public double gamma_cls;
        
        #endregion

        #region Parametriricavati
        public double Area;
        public double Volume;
        public double G;
        public string TipoPosizione;
        public double Pc;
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
        #endregion

        #region Impostazioni SL
        /// <summary>
        /// Passed to SL.setGammaA (first two) and SL.setGammaR (last three) at the start of
        /// calculate; all default to 1.
        /// </summary>
        public double G1_fav = 1;
        public double G1_sfav = 1;
        public double TauBlk = 1;
        public double RibBlk = 1;
        public double QlimBlk = 1;
       
        #endregion

        #region Calcolo
        public bool calculate()
        {
            if (diametro > 0)
            {
                // With diametro of 0 or less nothing is computed and true is still returned;
                // otherwise the SL factors are set before any SL.toEd or SL.toRd call below.
                SL.setGammaA(G1_fav, G1_sfav, 1, 1, 1, 1);
                SL.setGammaR(TauBlk, RibBlk, QlimBlk);
                Volume = getVolumeBlocco(0);
                gamma_cls = getPesoCls();
                R = calcSpintaIdrostatica();
                G = Volume * gamma_cls;
                // calcSpintaPassiva reads r, which this method assigns from H - getHBlocco() only
                // further down; moving either line changes Sp.
                Sp = calcSpintaPassiva(); 
                double pesotubo = 10; //kg/ml
                double Ac = Math.PI * Math.Pow(diametro / 1000, 2) / 4;
                double pesoliquido = Pt;
                // Pipe load is the fixed pesotubo times the section area Ac of diametro/1000.
                double W = pesotubo * Ac;
                // Width at depth hs inside the lower trapezoid by linear interpolation: hs = hi
                // gives Lmin, hs = 0 gives Lmax.
                double Lsup = Lmax - (Lmax - Lmin) * hs / hi;  // Mi allineo con l'alto
                // Block weight plus Pt and W spread over the mean of Lsup and Lmin.
                Wtot = G + (pesoliquido + W) * ((Lsup + Lmin) / 2);
                Mstab = calcMStab(false);
                Mr = calcMrib(false);
                Qlim = calcQlim();
                // Concrete stress as R over Lsup * diametro, with diametro used as stored.
                sigma_cls = R / (Lsup * diametro);
                Area = (Lmax + Lmin) * hi / 2;
                // Mean soil pressure as Wtot over the lower trapezoid area, divided by 1000.
                sigmat_max = Wtot / Area / 1000;
                // Part of H above the block.
                r = H - getHBlocco();
                Edscor = SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente);
                // At is only read in this class, so the caller's value (default 0) adds to Sp.
                Rdscor = SL.toRd(Sp + At, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento);
                fcScorrimento = Rdscor / Edscor;
                VerScorrimento = (fcScorrimento >= 1) ? "Soddisfatta" : "Rd<Ed";
                // The design checks use the SL versions of both moments; Mr and Mstab above stay
                // unfactored.
                Edrib = calcMrib(true);
                Rdrib = calcMStab(true);
                fcRibaltamento = Rdrib / Edrib;
                VerRibaltamento = (fcRibaltamento >= 1) ? "Soddisfatta" : "Rd<Ed";
                Edqlim = SL.toEd(sigmat_max, SL.tA.sfavorevole, SL.dA.permanente);
                Rdqlim = SL.toRd(Qlim, SL.tR.carico_limite);
                fsPortante = Rdqlim / Edqlim;
                VerPortante = (fsPortante >= 1) ? "Soddisfatta" : "Rd<Ed";
            }
            return true;
        }
        /// <summary>
        /// Same k selection as BloccoAncoraggio.getVolumeBlocco; calculate passes 0 for the total.
        /// </summary>
        public double getVolumeBlocco(int k)
        {
            double V1 = (Lmax + Lmin) * hi / 2;
            double V2 = (Lmax + Lint) * hs / 2;

                double V3 = V1 * Si;
                double V4 = V2 * (Ss + diametro / 1000);
                if (k == 1) return V4;
                else if (k == 2) return V3;
                else return V4 + V3;
            
        }
        public double getHBlocco()
        {
            return Ss + diametro / 1000 + Si;
        }
        /// <summary>
        /// Returns 22 regardless of the gamma_cls field or BloccoAncoraggio.gamma_cls.
        /// </summary>
        public double getPesoCls()
        {
            double gam = 22;
            return gam;
        }
        /// <summary>
        /// Case-sensitive substring test in order: branch or end, reduction, bend; any other text
        /// gives 0, and TipoPosizione must not be null. Pc is the pressure, diametro2 the second
        /// diameter, alfa the bend angle in degrees.
        /// </summary>
        public double calcSpintaIdrostatica()
        {
            double S = 0;
            if (TipoPosizione.Contains("diramazione") || TipoPosizione.Contains("estremità")) 
                S = BloccoAncoraggio.calcSpintaDiramazione(diametro, Pc);
            else if (TipoPosizione.Contains("riduzione")) 
                S = BloccoAncoraggio.calcSpintaCambioDiametro(diametro, diametro2, Pc);
            else if (TipoPosizione.Contains("curva")) 
                S = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(diametro, Pc, alfa);
            return S;
        }
        /// <summary>
        /// Same formula as BloccoAncoraggio.calcSpintaPassiva, reading this object's gamma_t, H, r,
        /// Kp and coesione.
        /// </summary>
        public double calcSpintaPassiva()
        {
            double spinta = 0;
            spinta = 0.5 * gamma_t * (Math.Pow(H, 2) - Math.Pow(r, 2)) * Lmax * Kp + 2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
            return spinta;
        }
        /// <summary>
        /// With bSL the moment goes through SL.toRd as a favourable permanent action with the
        /// overturning factor.
        /// </summary>
        public double calcMStab(bool bSL)
        {
            double M = 0;
            double G1 = getVolumeBlocco(1) * getPesoCls();
            double G2 = getVolumeBlocco(2) * getPesoCls();
            double b1 = hs / 3 * (Lmax + 2 * Lint) / (Lmax + Lint);
            double b2 = hi / 3 * (Lmax + 2 * Lmin) / (Lmax + Lmin);
            if (!bSL)
                M = Sp * H / 3 + G1 * b1 + G2 * b2;
            else
                M = SL.toRd(Sp * H / 3 + G1 * b1 + G2 * b2, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento);
            return M;
        }
        /// <summary>
        /// R acts at half the block depth; with bSL it is first turned into a design action by
        /// SL.toEd.
        /// </summary>
        public double calcMrib(bool bSL)
        {
            if (!bSL)
                return R * getHBlocco() / 2;
            else
                return SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente) * getHBlocco() / 2;
        }
        /// <summary>
        /// phi is converted from degrees to radians; the full selbeZa.Qlim qualifier is needed
        /// because this class has a field named Qlim.
        /// </summary>
        public double calcQlim()
        {
            double Q = 0;
            Q = selbeZa.Qlim.Qlim_BrinchHansen_Vesic_Beer(gamma_t, H, phi * Math.PI / 180, coesione, Lmax,hi);
            return Q;
        }
        #endregion
    }
}
