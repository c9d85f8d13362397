namespace selbeZa
{
    /// <summary>
    /// Informazioni di base di un sistema di riferimento
    /// </summary>
    public class csiRifInfo
    {
        //costanti figura
        //posizione dell'origine nel modello reale ed eventuale allineamento
        public double x;
        public double y;
        public double z;

        //scala per l'arrotondamento finale
        public double sc;
        //suggerito dall'utente in caso di file csi2
        public double sc2;
        //angolo di rotazione
        public double alfa;

        /// <summary>
        /// Fields are public and rif0 is one shared instance, so changing rif0's fields affects
        /// every user of it.
        /// </summary>
        public csiRifInfo(double x, double y, double z, double sc, double alfa)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.sc = sc;
            // The five-argument form copies sc into sc2.
            this.sc2 = sc;
            this.alfa = alfa;
        }
        public csiRifInfo(double x, double y, double z, double sc, double sc2, double alfa)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.sc = sc;
            this.sc2 = sc2;
            this.alfa = alfa;
        }

        //restituisce true se almeno una componente non è nulla
        public bool isNull()
        {
            // Returns true when any field is nonzero, so rif0 returns true because its sc is 1.
            if (this.x != 0) return true;
            if (this.y != 0) return true;
            if (this.z != 0) return true;
            if (this.sc != 0) return true;
            if (this.sc2 != 0) return true;
            if (this.alfa != 0) return true;
            return false;
        }

        //istanza di comodo che identifica il rif0,0,0 con scala=1 e angolo di rotazione=0
        public static csiRifInfo rif0 = new csiRifInfo(0, 0, 0, 1, 0);
    }
}
