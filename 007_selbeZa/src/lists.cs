/*
 * Holds the same three labels twice, as one semicolon-separated constant and as a matching array.
 */
namespace selbeZa
{
    public static class lists
    {
        #region common
        public const string _listAllineamentoLinea = "centro;destra/inferiore;sinistra/superiore";
        public static string[] _ListofTipoAllineamentoLinea = new string[] { "centro", "destra/inferiore", "sinistra/superiore" };

        #endregion common
    }
}
