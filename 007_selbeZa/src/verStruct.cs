using System;

namespace selbeZa
{
    public class verStruct
    {
        public sezStruct sez;

        public enum tv { SLU, SLE };
        public tv verifica;
        public double SN, Mx, My, T;
        public double Tlim;
        public verStruct(sezStruct sez)
        {
            this.sez = sez;
        }

        public verStruct(verStruct ver)
        {

            // An unlisted runtime type leaves sez null, and the SLU call below then throws.
            if (ver.sez.GetType().Name.Equals("sezRettCA"))
                sez = new sezRettCA((sezRettCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezStructRett"))
                sez = new sezStructRett((sezStructRett)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTCA"))
                sez = new sezTCA((sezTCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTravettoCA"))
                sez = new sezTravettoCA((sezTravettoCA)ver.sez);
            else
                sez = null;  
            verifica = ver.verifica;
            this.SN = ver.SN;
            this.Mx = ver.Mx;
            this.My= ver.My;
            this.T = ver.T;
            if(ver.verifica == tv.SLU) 
                ((sezStructCA)sez).SLU(SN, Mx, My);
        }
        
        //Nota: probabilmente da spostare
        static public double getChi(double fi, double lamdas)
        {
            // Example: alfa 0.21 and lamdas 1 give fi ≈ 1.084 and chi ≈ 0.666.
            return 1 / (fi + Math.Sqrt(fi * fi - lamdas * lamdas));
        }

       
        static public double getFi(double alfa, double lamdas)
        {
            return 0.5 * (1 + alfa * (lamdas - 0.2) + lamdas * lamdas);
        }

        /// <summary>
        /// Calcola la snellezza del componente LAMDA
        /// </summary>
        /// <param name="Lo"> Lunghezza libero flessione in m</param>
        /// <param name="iy">Raggio di inerzia</param>
        /// <returns></returns>
        static public double getLamda(double Lo, double iy)
        {
            // Lo is in metres. For example, 3 m with iy 50 mm gives 60.
            return (Lo * 1000 / iy);
        }
        
        
        //Lo: in metri
        //E: in KPa (N/mm2)
        //Fy: in N/mm2
        //A: in mm2
        //I: in mm4
        //return: senza dim
        static public double getLamdas(double Lo, double E, double fy, double I, double A)
        {
            // Euler critical load, with the length converted to mm.
            double Ncr = Math.PI * Math.PI * E * I / (Lo * 1000 * Lo * 1000);
            return Math.Sqrt(A * fy / Ncr);
        }

        /// <summary>
        /// Only My is set. u is ignored, and verifica keeps its default SLU without running a
        /// check.
        /// </summary>
        static public verStruct createVerSLU_My(sezStruct sez, uSdM u, double My)
        {
            verStruct v = new verStruct(sez);
            v.My = My;
            return v;
        }

        static public verStruct createVerSLU_T(sezStruct sez, uSdM u, double T)
        {
            verStruct v = new verStruct(sez);
            v.T = T;
            return v;
        }

        //q: in kN/m2
        //L in m
        //E in Mpa
        //Ix in mm4
        static public double getU(sezStruct sez, double q, double L, double E)
        {
            // Midspan deflection 5qL⁴/(384EI). The caller must supply consistent units.
            return (5 * q * Math.Pow(L, 4) / (384 * E * sez.getIy()));
        }


    }
}
