/*
 * Holds a product's name, web addresses and limits, and derives from the help address the folder
 * containing it, for both web and local paths.
 */
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Classe che definisce i dettagli di un prodotto
    /// </summary>
    public class csiProductInfo
    {
        public string name;
        public string url;
        public string urlHelp = "";
        public string urlTutorial = "";
        public string limits;
        public string urlUpdate;

        /// <summary>
        ///  Costruttore
        /// </summary>
        /// <param name="name"></param>
        /// <param name="url"></param>
        public csiProductInfo(string name, string url, string urlHelp, string urlTutorial, string limits, string urlUpdate)
        {
            this.name = name;
            this.url = url;
            this.urlHelp = urlHelp;
            this.urlTutorial = urlTutorial;
            this.limits = limits;
            this.urlUpdate = urlUpdate;
        }

        /// <summary>
        /// Returns the help location's folder ending with a separator, or an empty string when no
        /// help address is set.
        /// </summary>
        public string getUrlHelpPath()
        {
            if (urlHelp.Equals("")) return "";
            if (urlHelp.StartsWith("http"))
            {
                int end = urlHelp.LastIndexOf('/');
                if (end > 0)
                {
                    return urlHelp.Substring(0, urlHelp.Length - (urlHelp.Length - end)+1);
                }
                else
                {
                    return urlHelp;
                }
            }
            else
            {
                // Other addresses are treated as file paths, and a backslash is appended to their
                // folder.
                return Path.GetDirectoryName(urlHelp) + "\\";
            }
        }
    }
}
