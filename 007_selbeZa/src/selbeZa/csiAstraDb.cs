namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dell'archivio delle risorse (persone, ruoli, risorse)
    /// </summary>
    public static class csiAstraDb
    {
        public enum enumDataModel
        {
            DM_ANAGRAFICA = 100,
            DM_ADMIN_TIPO_RISORSA = 326,
            DM_RUOLO = 9521,
            DM_RISORSA = 9522,
            DM_MD_PERSONA = 9523
        }
    }
}
