namespace selbeZa
{
    /// <summary>
    /// Result of a check: a pass or fail flag and a status text. color starts black (0,0,0) for
    /// every result.
    /// </summary>
    public class csiVerifica
    {
        /// <summary>
        /// Esito della verifica
        /// </summary>
        public bool bResult;
        /// <summary>
        /// Stringa di stato dell'esito della verifica
        /// </summary>
        public string status;
        public csiColor color;

        public csiVerifica(string status, bool bResult)
        {
            this.status = status;
            this.bResult = bResult;
            color = new csiColor(0, 0, 0);
        }
        /// <summary>
        /// Shorthands for a passed or a failed result with the given status.
        /// </summary>
        public static csiVerifica getTrue(string status)
        {
            return new csiVerifica(status, true);
        }
        public static csiVerifica getFalse(string status)
        {
            return new csiVerifica(status, false);
        }

    }
    /// <summary>
    /// Hydraulic check result. The constructors set only Qp and Qmax; the filling ratios and
    /// velocities stay 0 until assigned.
    /// </summary>
    public class csiVerificaIdraulica : csiVerifica
    {
        /// <summary>
        /// Portata di progetto
        /// </summary>
        public double Qp;
        /// <summary>
        /// Portata massima
        /// </summary>
        public double Qmax;
        public double Pe;	// grado di riempimento
        public double Pmax;	// grado di riempimento massimo
        public double Pmin;	// grado di riempimento minimo
        public double V;		// velocità
        public double Vmax;	// velocità massima
        public double Vmin;	// velocità minima
        public double Grmax;	// grado di riempimento di massima portata
        public double Grmin;	// grado di riempimento di minima velocità

        public csiVerificaIdraulica(double Qp, double Qmax, string status, bool bResult)
            : base(status, bResult)
        {
            this.Qp = Qp;
            this.Qmax = Qmax;
        }
        /// <summary>
        /// An empty result counts as failed with an empty status, so a check that was never filled
        /// in does not read as passed.
        /// </summary>
        public csiVerificaIdraulica()
            : base("",false)
        {
            this.Qp = 0;
            this.Qmax = 0;
        }
    }
    /// <summary>
    /// Static check result; Q is compared against Qlim by whoever fills in bResult.
    /// </summary>
    public class csiVerificaStatica : csiVerifica
    {
        /// <summary>
        /// Portata di progetto
        /// </summary>
        public double Q;
        /// <summary>
        /// Portata massima
        /// </summary>
        public double Qlim;

        public csiVerificaStatica(double Q, double Qlim, string status, bool bResult)
            : base(status, bResult)
        {
            this.Q = Q;
            this.Qlim = Qlim;
        }
        /// <summary>
        /// Like the hydraulic default, an empty result counts as failed.
        /// </summary>
        public csiVerificaStatica()
            : base("",false)
        {
            this.Q = 0;
            this.Qlim = 0;
        }
    }

    /// <summary>
    /// Adds no data of its own; only the flag and the status are used.
    /// </summary>
    public class csiVerificaSezioneCA : csiVerifica
    {
        public csiVerificaSezioneCA(string status, bool bResult)
            : base(status, bResult)
        {
        }
        public csiVerificaSezioneCA()
            : base("", false)
        {
        }
    }
}
