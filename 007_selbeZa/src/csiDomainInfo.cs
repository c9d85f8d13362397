using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe che definisce i dettagli di un dominio applicativo
    /// </summary>
    public class csiDomainInfo
    {
        public string name;
        public int code;
        public string driver;
        public string extension;
        public List<csiApplicationInfo> applications;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="name">Nome della applicazione</param>
        /// <param name="code">Codice stringa</param>
        /// <param name="driver">Nome della classe driver</param>
        /// <param name="extension">Estensione del modello collegato al dominio</param>
        public csiDomainInfo(string name, int code, string driver, string extension)
        {
            this.name = name;
            this.code = code;
            this.driver = driver;
            this.extension = extension;
            // The application list starts empty and is never null after construction, so
            // applications can be added to the domain straight away.
            this.applications = new List<csiApplicationInfo>();
        }
    }
}
