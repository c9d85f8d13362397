using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe che definisce i dettagli di una applicazione
    /// ed identifica se l'applicazione e' disponibile per l'utente corrente
    /// </summary>
    public class csiApplicationInfo
    {
        /// <summary>
        /// Titolo della applicazione
        /// </summary>
        public string title;
        /// <summary>
        /// Extension dell'applicazione
        /// </summary>
        public string modelName;
        /// <summary>
        /// Object principale della applicazione
        /// </summary>
        public string mainObject= "";
        /// <summary>
        /// Codice della applicazione
        /// </summary>
        public string code;
        /// <summary>
        /// Nome della applicazione
        /// </summary>
        public string name;
        /// <summary>
        /// Elenco degli oggetti di configurazione della applicazione
        /// </summary>
        public List<csiConfigObject> configObjs;
        /// <summary>
        /// Elenco delle azioni di select/load da eseguire all'avvio della applicazione
        /// </summary>
        public List<csiActionObject> startupActions;
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="modelName">Estensione</param>
        /// <param name="code">Codice</param>
        /// <param name="name">Nome</param>
        public csiApplicationInfo(string title, string modelName, string code, string name)
        {
            // mainObject is not set here and keeps its default empty string; edsApp.printDocument
            // treats an empty value as no main object.
            this.title = title;
            this.modelName = modelName;
            this.code = code;
            this.name = name;
            // Both lists start empty, never null, so configuration objects and startup actions can
            // be added right after construction.
            this.configObjs = new List<csiConfigObject>();
            startupActions = new List<csiActionObject>();
        }
    }
}
