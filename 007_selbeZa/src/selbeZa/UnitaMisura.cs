namespace selbeZa
{
    /// <summary>
    /// Nomi delle unità di misura per gli attributi SdM, come li scrivono i moduli che le chiamano
    /// UnitaMisura.uSdM.x: ciascuno è la stessa unità di selbeZa.uSdM
    /// </summary>
    public static class UnitaMisura
    {
        public static class uSdM
        {
            public const global::selbeZa.uSdM mm = global::selbeZa.uSdM.mm;
            public const global::selbeZa.uSdM m = global::selbeZa.uSdM.m;
            public const global::selbeZa.uSdM m_sec = global::selbeZa.uSdM.m_sec;
            public const global::selbeZa.uSdM gradoc = global::selbeZa.uSdM.gradoc;
            public const global::selbeZa.uSdM kPa = global::selbeZa.uSdM.kPa;
        }
    }

    /// <summary>
    /// Unità di misura delle resistenze come le scrivono i moduli che le chiamano uMis.uSdM.x
    /// (N/mm² è la stessa unità di MPa)
    /// </summary>
    public static class uMis
    {
        public static class uSdM
        {
            public const global::selbeZa.uSdM MPa = global::selbeZa.uSdM.MPa;
            public const global::selbeZa.uSdM N_mmq = global::selbeZa.uSdM.MPa;
            public const global::selbeZa.uSdM kN_mq = global::selbeZa.uSdM.kN_mq;
        }
    }

    /// <summary>
    /// Unità alternative (anglosassoni e di portata) per il secondo argomento degli attributi SdM
    /// </summary>
    public static class uTypeOf
    {
        public const uSdM ft = uSdM.ft;
        public const uSdM yd = uSdM.yd;
        public const uSdM mm_h = uSdM.mm_h;
        public const uSdM mc_sec = uSdM.mc_sec;
        public const uSdM mc = uSdM.mc;
        public const uSdM anno = uSdM.anno;
    }

    /// <summary>
    /// Numero di decimali per l'attributo Decimal
    /// </summary>
    public static class csiDecimalAttributes
    {
        public const int decCentesimi = 2;
    }

    /// <summary>
    /// Testi delle categorie delle proprietà
    /// </summary>
    public static class csiPropertiesTextUI
    {
        public const string _catObjGENERALI_Nome = "A) Generale";
    }
}
