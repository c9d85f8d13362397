namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto del progetto dei muri di sostegno (uguali a csiType() delle classi)
    /// </summary>
    public enum typeObjectKeyword
    {
        FERROCA = 119,
        CARICOLINEAREORIZZ = 136,
        COMBINAZIONIGEO = 140,
        SONDAGGIO = 175,
        FONDAZIONEMONTEMSOSTEGNO = 469,
        FONDAZIONEVALLEMSOSTEGNO = 470,
        MURO_COMBMA = 501,
        OPZIONIMATERIALI = 3147,
        MURO_NTC18STATILIMITE = 3152,
        MURO_NTC18_SISMAMURI = 3253,
        MURO = csiTypes.MuroSostegno,
        PALIMURIFONDAZIONE = csiTypes.Palo,
        PROGETTOMUROSOSTEGNO = csiTypes.ProgettoMuroSostegno,
        PARAMENTOMSOSTEGNO = csiTypes.VerificaParamento
    }
}
