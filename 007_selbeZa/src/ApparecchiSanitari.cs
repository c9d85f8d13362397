/*
 * Maps fixture type names to integer icon codes and holds the list of type names that the lookup
 * expects.
 */
namespace selbeZa
{
    public class ApparecchiSanitari
    {
        public static int getIcon(string Tipo)
        {
            // The length guards keep Substring from throwing on short names. Any name starting
            // with WC, such as "WC 7.5lt", gives 1050, which is also the fallback for unmatched
            // names.
            if (Tipo.Length >= 2 && Tipo.Substring(0,2).Equals("WC")) return 1050;
            if (Tipo.Equals("Bidet")) return 1046;
            if (Tipo.Equals("Vasca")) return 1049;
            if (Tipo.Equals("Doccia")) return 1048;
            if (Tipo.Equals("Lavabo")) return 1047;
            if (Tipo.Equals("Lavello")) return 1045;
            if (Tipo.Length >= 9 && Tipo.Substring(0, 9).Equals("Lavatrice")) return 1070;
            if (Tipo.Equals("Lavastoviglie")) return 1069;
            return 1050;
        }        
        /// <summary>
        /// Every entry resolves through getIcon: the WC variants by their two-letter prefix and
        /// both Lavatrice sizes by their nine-letter prefix.
        /// </summary>
        public static string[] _ListofTipoSanitario = new string[] { "WC 4lt", "WC 6lt", "WC 7.5lt", "WC 9lt", "Bidet", "Vasca", "Doccia", "Lavabo", "Lavello", "Lavatrice 6kg", "Lavatrice 12kg", "Lavastoviglie" };
    }
}
