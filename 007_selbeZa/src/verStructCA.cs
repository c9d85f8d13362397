/*
 * Wraps a reinforced concrete section with one set of actions for an SLU or SLE check. setSLU and
 * setSLE scale the actions from tm or kNm into the section's internal units; setSLU runs the
 * section's SLU at once, while SLE results are computed by the getters when called. Several
 * getters return 0 when the stored check is of the other kind, and moments and shears are scaled
 * back to the requested unit.
 */
using System;

namespace selbeZa
{
    public class verStructCA : verStruct
    {
        
        public verStructCA(sezStruct sez) : base(sez) 
        { }
        public verStructCA(verStructCA ver) : base(ver)
        {

            // Replaces the section copied by the base constructor with a new copy of the same
            // concrete type; any other type leaves sez null.
            if (ver.sez.GetType().Name.Equals("sezRettCA"))
                sez = new sezRettCA((sezRettCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTCA"))
                sez = new sezTCA((sezTCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTravettoCA"))
                sez = new sezTravettoCA((sezTravettoCA)ver.sez);
            else
                sez = null;

            verifica = ver.verifica;
            SN = ver.SN;
            Mx = ver.Mx;
            My = ver.My;
            T = ver.T;
            // An SLU copy is recomputed so its result arrays match the copied actions.
            if(ver.verifica == tv.SLU) 
                ((sezStructCA)sez).SLU(SN, Mx, My);
        }

        public void setSLU(uSdM u, double SN, double Mx, double My, double T)
        {
            verifica = tv.SLU;
            
            // Scaling works on the parameters, e.g. My 2 becomes 200000 in tm and 20000 in kNm;
            // other units pass through unchanged.
            if(u == uSdM.tm)
            {
                SN = SN * 1000;
                Mx = Mx * 100000.0;
                My = My * 100000.0;
                T = T * 1000;
            }
            else if( u == uSdM.kNm)
            {
                SN = SN * 100.0;
                Mx = Mx * 10000.0;
                My = My * 10000.0;
                T = T * 100.0;
            }

            this.SN = SN;
            this.Mx = Mx;
            this.My = My;
            this.T = T;
            ((sezStructCA)sez).SLU(SN, Mx, My);
        }


        public void setSLE(uSdM u, double SN, double Mx, double My, double T)
        {
            verifica = tv.SLE;
            
            if (u == uSdM.tm)
            {
                SN = SN * 1000;
                Mx = Mx * 100000.0;
                My = My * 100000.0;
                T = T * 1000;
            }
            else if (u == uSdM.kNm)
            {
                SN = SN * 100.0;
                Mx = Mx * 10000.0;
                My = My * 10000.0;
                T = T * 100.0;
            }
            // No section calculation runs here; the SLE getters compute stresses when called.
            this.SN = SN; this.Mx = Mx; this.My = My; this.T = T;
        }

        public double getXc()
        {
            double ret = 0;
            // SLU reports the axis depth from the bending-only search, xcl[0]; SLE reports
            // GetFlsRXc.
            if (verifica == tv.SLU)
                ret = ((sezStructCA)sez).xcl[0];
            else if (verifica == tv.SLE)
                ret = ((sezStructCA)sez).GetFlsRXc();
            return ret;
        }

        public double getWk(double fi)
        {
            // My is passed divided by 10; Srm and sigmaSm are filled by calcWk and discarded here.
            double sigmas = ((sezStructCA)sez).GetFlsRSigmaFt(My / 10.0);
            double fctm = sezStructCA.fctm;     // Resistenza media a trazione del Cls 
            double Srm = 0;
            double sigmaSm = 0;

            return ((sezStructCA)sez).calcWk(fi, sigmas, fctm, ref Srm, ref sigmaSm);
        }

        public double getSrm(double fi)
        {
            double sigmas = ((sezStructCA)sez).GetFlsRSigmaFt(My / 10.0);     // Sforzo
            double fctm = sezStructCA.fctm;     // Resistenza media a trazione del Cls 
            double Srm = 0;
            double sigmaSm = 0;

            ((sezStructCA)sez).calcWk(fi, sigmas, fctm, ref Srm, ref sigmaSm);

            // Same calcWk call as getWk, returning the Srm output instead of the result.
            return Srm;
        }

        public double getSigmaF()
        {
            double ret = 0;
            if (verifica == tv.SLE)
                ret = ((sezStructCA)sez).GetFlsRSigmaFt(My);
            return ret;
        }

        public double getSigmaC()
        {
            double ret = 0;
            if (verifica == tv.SLE)
                ret = ((sezStructCA)sez).GetFlsRSigmaC(My);
            return ret;
        }

        public double getTau()
        {
            double ret = 0;
            if (verifica == tv.SLE)
                ret = ((sezStructCA)sez).GetTauMax(T);
            return ret;
        }

        /// <summary>
        /// Restituisce il valore di Mmax nell'unità di misura richiesta.
        /// </summary>
        /// <param name="u"></param>
        /// <returns></returns>
        public double getMy(uSdM u)
        {
            double ret = My;
            // Inverse of the setSLU scaling, e.g. 200000 gives 2 in tm.
            if (u == uSdM.tm)
                ret = ret / (1000.0 * 100.0);
            else if (u == uSdM.kNm)
                ret = ret / (100.0 * 100.0);

            return ret;
        }

        public double getT(uSdM u)
        {
            double ret = T;
            if (u == uSdM.tm)
                ret = ret / (1000.0);
            else if (u == uSdM.kNm)
                ret = ret / (100.0);

            return ret;
        }

        public double getMlim(uSdM u)
        {
            double ret = 0;

            // Without tension bars no moment resistance is reported; an SLE check also yields 0.
            if (((sezStructCA)sez).Aft == 0) return 0;

            if (verifica == tv.SLU)
                ret = ((sezStructCA)sez).Mu[0];

            if (u == uSdM.tm)
                ret = ret / (1000.0 * 100.0);
            else if (u == uSdM.kNm)
                ret = ret / (100.0 * 100.0);

            return ret;
        }

        public double getKs()
        {
            double ret = 0;

            if (((sezStructCA)sez).Aft == 0) return 0;

            // With no moment the ratio is not reported; only SLU gives Ks[0].
            if (My == 0) return ret;

            if (verifica == tv.SLU)
                ret = ((sezStructCA)sez).Ks[0];

            return ret;
        }



        public double getVrdmin(uSdM u)
        {
            double ret = 0;

            if (verifica == tv.SLU)
            {
                double Qrd2 = 0;
                ((sezStructCA)sez).calcTlim(SN * 10, out Qrd2);
                // calcTlim receives SN times 10, and the Qrd2 it writes is scaled back by 10.
                ret = Qrd2 / 10;
            }

            if (u == uSdM.tm)
                ret = ret / (1000.0);
            else if (u == uSdM.kNm)
                ret = ret / (100.0);

            return ret;
        }

        public double getVrd(uSdM u)
        {
            double ret = 0;

            if (verifica == tv.SLU)
            {
                double Qrd2 = 0;
                // Here the return value of calcTlim, divided by 10, is the result.
                ret = ((sezStructCA)sez).calcTlim(SN * 10, out Qrd2) / 10;
                Qrd2 /= 10;
            }

            if (u == uSdM.tm)
                ret = ret / (1000.0);
            else if (u == uSdM.kNm)
                ret = ret / (100.0);

            return ret;
        }


        public double getVrsd(uSdM u)
        {
            double ret = 0;

            if (verifica == tv.SLU)
            {
                double Qrd2 = 0;
                double Qrd = 0;
                // This overload also receives Aft and Afs; its return value, divided by 10, is the
                // result.
                ret = ((sezStructCA)sez).calcTlim(SN * 10, ((sezStructCA)sez).Aft, ((sezStructCA)sez).Afs, out Qrd2, out Qrd) / 10;
            }

            if (u == uSdM.tm)
                ret = ret / (1000.0);
            else if (u == uSdM.kNm)
                ret = ret / (100.0);

            return ret;
        }

        /* Creatori specifici */
        static public verStructCA createVerSLU(sezStructCA sez, uSdM u, double SN, double Mx, double My, double T)
        {
            verStructCA ver = new verStructCA(sez);
            ver.setSLU(u, SN, Mx, My, T);
            return ver;
        }

        static public verStructCA createVerSLU(sezStructCA sez, uSdM u, double My, double T)
        {
            verStructCA ver = new verStructCA(sez);
            // A zero moment becomes 1 in the given unit, e.g. 100000 internal units for tm, so SLU
            // takes its bending path and Ks[0] does not divide by zero.
            if (My == 0) My = 1;
            ver.setSLU(u, 0, 0, My, T);
            return ver;
        }

        static public verStructCA createVerSLE(sezStructCA sez, uSdM u,double My, double T)
        {
            verStructCA ver = new verStructCA(sez);
            // Only My and T are set; SN and Mx are 0.
            ver.setSLE(u, 0, 0, My, T);
            return ver;
        }
    }
}
