namespace selbeZa
{
    /// <summary>
    /// Comandi di creazione degli elementi che aprono il wizard della sezione di solaio:
    /// il valore è il tipo (csiType()) dell'oggetto creato
    /// </summary>
    public static class commandType
    {
        public const int createSolaio = (int)csiTypes.ot_SezSolaioLC;
        public const int createSolaioLegno = (int)csiTypes.ot_SezioneSolaioLegno;
        public const int createSolaioAcciaio = (int)csiTypes.ot_SezioneSolaioAcciaio;
    }
}
