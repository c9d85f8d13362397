/*
 * Exposes the 2D structure's object name and its type codes as int constants, most taken from
 * csiTypes so they follow its values.
 */
namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto della struttura 2D (uguali a csiType() delle classi)
    /// </summary>
    public static class csiVarDef
    {
        public const string csiStruttura2DObj = "Struttura2D";
        public const int csiStruttura2DType = (int)csiTypes.cosiStruttura;
        public const int csiNodoStrutturaType = (int)csiTypes.cosiNodoStruttura;
        public const int csiAstaStrutturaType = (int)csiTypes.cosiAstaStruttura;
        public const int csiCaricoNodoStrutturaType = (int)csiTypes.cosiCaricoNodoStruttura;
        public const int csiCaricoAstaStrutturaType = (int)csiTypes.cosiCaricoAstaStruttura;
        /// <summary>
        /// A literal, not csiTypes.cosiVerificaAsta (7025); the two values differ.
        /// </summary>
        public const int csiVerificaAstaStrutturaType = 3248;
    }
}
