namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dell'ufficio tecnico e della sicurezza in cantiere (uguali a csiType() delle classi)
    /// </summary>
    public enum csiUfficioTecnicoType
    {
        OT_SOSTANZA = 237,
        OT_LAVORAZIONE = 310,
        OT_ATTREZZATURA = 318,
        OT_LAVORATORE = csiTypes.Addetto,
        OT_RUOLO = csiAstraDb.enumDataModel.DM_RUOLO,
        OT_PROGETTO_IMPRESA = 9541,
        OT_DOCUMENTO_POS = 9542
    }
}
