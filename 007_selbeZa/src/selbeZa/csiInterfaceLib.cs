namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dell'acquedotto (uguali a csiType() delle classi)
    /// </summary>
    public static class csiInterfaceLib
    {
        public enum DataType
        {
            dCondotta = 124,
            dPozzetto = 143,
            dBloccoAncoraggio = 152,
            dConfigurazioneModello = 156,
            dTipologia = 208,
            dUtenza = 9501,
            dAcqCalcolo = 3132,
            dAcqCalcoloProgetto = 3171
        }
    }
}
