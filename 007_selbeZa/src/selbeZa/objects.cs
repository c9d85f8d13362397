namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto del modello di depurazione e della rete di deflusso (uguali a quanto
    /// restituito da csiType() delle classi)
    /// </summary>
    public enum objects
    {
        ot_termine = 113,                   // csiTerritorio
        ot_colScarico = 115,                // csiCollettoreScarico
        ot_pozzettoFogna = 116,             // csiPozzettoFogna
        ot_condotta = 124,                  // csiCondotta
        ot_sollevamento = 173,              // csiSollevamento
        ot_scaricatore = 174,               // csiScaricatore
        ot_imp_griglie = 270,               // csiDepGrigliatura
        ot_imp_vasca_sab = 271,             // csiDepDissabbiatura
        ot_imp_sollevamento = 272,          // csiDepSollevamento
        ot_imp_clorazione = 273,            // csiDepClorazione
        ot_imp_sedimentazione1 = 274,       // csiDepSedimentazionePrimaria
        ot_imp_sedimentazione2 = 275,       // csiDepSedimentazioneSecondaria
        ot_imp_impianto_biologico = 276,    // csiDepOssidazione
        ot_impPreisp = 277,                 // csiDepPreispessimento
        ot_impStabAerob = 278,              // csiDepDigestioneAerobica
        ot_impStabAn = 279,                 // csiDepDigestioneAnaerobica
        ot_impStabChim = 280,               // csiDepStabilizzazioneChimica
        ot_impStabAC = 281,                 // csiDepContattoStabilizzazione
        ot_imp_biofiltri = 289,             // csiDepFiltroPercolatore
        ot_vascaAccumulo = 575,             // csiVascaAccumulo
        ot_impnormativa = 823,              // csiDepNormativa
        ot_progettoRetedef = 3198,          // csiProgettoReteDeflusso
        ot_impiantoDepur = 5037,            // csiImpiantoDepurazione
        // fasi senza una classe che ne dichiari il codice
        ot_imp_strippaggio_azoto = 9703,
        ot_imp_disoleazione = 9704,
        ot_imp_sfioratore = 9705,
        ot_imp_denitrificazione = 9706
    }
}
