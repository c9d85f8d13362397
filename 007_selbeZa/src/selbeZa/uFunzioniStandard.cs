namespace selbeZa
{
    /// <summary>
    /// azioni del modello inviate dagli elementi
    /// </summary>
    public enum uFunzioniStandard
    {
        /// <summary>nuovo oggetto associato: param1 tipo del nuovo, param2 tipo e param3 ID dell'elemento</summary>
        newAssociatedObject = 187
    }
}
