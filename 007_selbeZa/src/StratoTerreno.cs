namespace selbeZa
{
	/// <summary>
	/// Garantisce la gestione dei terreni
	/// </summary>
	public class StratoTerreno
	{
        /// <summary>
        /// Fields that a constructor does not set stay 0 or null, including nome, gamma_eff, sv_i
        /// and sv_f.
        /// </summary>
        public string nome;
		public string descrizione;
		public double hf;		//Altezza dello strato di terreno
		public double s;		//Spessore dello strato
		public double gamma;	//Peso specifico
        public double gamma_eff;//Peso spesifico effettivo con falda
		public int Nspt;			//Numero colpi
		public double fi;			//Angolo 
		public double delta;		//Angolo attrito Muro terreno
		public double k;
		public double c;
		public double ca;
        public double sv_i, sv_f; //Sforzi totali iniziali e ifinali
        /// <summary>
        /// Keeps 2.8 unless changed.
        /// </summary>
        public double Et = 2.8; //Modulo elastico calcolato, valore di riferimento nel media, sopra e sotto solettaù

		/// <summary>
		/// Frictional layer: c and ca stay 0.
		/// </summary>
		public StratoTerreno(string descrizione, double s, double hf, double gamma, double fi, double delta, int Nspt, double k)
		{
			this.descrizione = descrizione;
			this.s = s;
			this.hf = hf;
			this.gamma = gamma;
			this.fi = fi;
            this.delta = delta;
            this.Nspt = Nspt;
			this.k = k;
		}

		/// <summary>
		/// Cohesive layer: fi, delta and Nspt stay 0.
		/// </summary>
		public StratoTerreno(string descrizione, double s, double hf, double gamma, double c, double ca, double k)
		{
			this.descrizione = descrizione;
			this.s = s;
			this.hf = hf;
			this.gamma = gamma; 
            this.c = c;
            this.ca = ca;
            this.k = k;
		}


		/// <summary>
		/// Friction and cohesion together. Nspt stays 0.
		/// </summary>
		public StratoTerreno(string descrizione, double s, double hf, double gamma, double fi, double delta, double c, double ca, double k)
		{
			this.descrizione = descrizione;
			this.s = s;
			this.hf = hf;
			this.gamma = gamma; this.fi = fi;
			this.delta = delta;
			this.c= c; this.ca = ca; this.k = k;
		}
	}



}
