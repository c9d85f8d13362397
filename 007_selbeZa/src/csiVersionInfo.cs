using System;

namespace selbeZa
{
    /// <summary>
    /// Informazioni riguardanti la versione corrente
    /// </summary>
    public class csiVersionInfo
    {
        /// <summary>
        /// numero versione
        /// </summary>
        public int appCode;
        /// <summary>
        /// versione in demo
        /// </summary>
        public bool demo;
        /// <summary>
        /// livello di versione (0=standard,1=prof)
        /// </summary>
        public int level;
        /// <summary>
        /// Flags
        /// </summary>
        public int flags;
        /// <summary>
        /// Parametri aggiuntivi
        /// </summary>
        public int parameters;
        /// <summary>
        /// numero versione
        /// </summary>
        public string version = "";
        /// <summary>
        /// versione programma
        /// </summary>
        public int major;
        /// <summary>
        /// numero release versione
        /// </summary>
        public int minor;
        /// <summary>
        /// numero revisioni release
        /// </summary>
        public int revision;
        /// <summary>
        /// numero di build
        /// </summary>
        public int build;

        /// <summary>
        /// version must not be null and its first four dot-separated parts must be integers in
        /// Int16 range, else Convert throws; "" fails too.
        /// </summary>
        public csiVersionInfo(int appCode, string version)
        {
            this.appCode = appCode;
            this.version = version;
            // Missing parts stay 0 and parts past the fourth are ignored: "3.2" gives 3, 2, 0, 0.
            string[] split = version.Split('.');
            if (split.Length > 0) this.major = Convert.ToInt16(split[0]);
            if (split.Length > 1) this.minor = Convert.ToInt16(split[1]);
            if (split.Length > 2) this.revision = Convert.ToInt16(split[2]);
            if (split.Length > 3) this.build = Convert.ToInt16(split[3]);
        }

        public string getVersion()
        {
            // Returns the text as given, so "03.2" stays "03.2" while getCompactVersion gives
            // "3.2".
            return this.version;
        }
        public string getCompactVersion()
        {
            return this.major.ToString() +"."+ this.minor.ToString();
        }
        public string getSiteVersion()
        {
            return this.major.ToString() + "-" + this.minor.ToString();
        }
    }
}
