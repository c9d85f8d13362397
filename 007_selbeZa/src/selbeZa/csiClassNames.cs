namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto e icone dei solai in acciaio (uguali a csiType() delle classi)
    /// </summary>
    public enum csiClassNames
    {
        csiTipo = 262,
        csiPiano = 400,
        csiMuro = 401,
        csiTrattoSezioneSolaio = 462,
        csiCampoSolaioAcciaio = 559,
        csiSezioneVerificaSolaioAcciaioSLU = 630,
        csiSezioneVerificaSolaioAcciaioSLE = 631,
        // viste dei risultati: tratti della sezione e verifiche
        csiDCTrattoSezioneSolaio = csiTrattoSezioneSolaio,
        csiDCVerificaSolaioAcciaioSLU = csiSezioneVerificaSolaioAcciaioSLU,
        csiDCVerificaSolaioAcciaioSLE = csiSezioneVerificaSolaioAcciaioSLE,
        // icone dei comandi di verifica
        edsCmd_checksluacc = 1055,
        edsCmd_checkslead = 1056
    }
}
