namespace selbeZa
{
    /// <summary>
    /// tipi dei profili (csiProfilo.Tipo) e tipi di oggetto dei loro elementi
    /// </summary>
    public static class csiProfili
    {
        public enum TipiProfilo
        {
            Fognatura = enumProfilo.Fognatura,
            Acquedotto = enumProfilo.Acquedotto,
            /// <summary>profilo delle sole livellette</summary>
            Livellette = 9
        }

        public enum TipiOggettiProfilo
        {
            ElementoCartiglio = (int)csiOType.ElementiCartiglio
        }
    }
}
