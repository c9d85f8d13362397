namespace selbeZa
{
    /// <summary>
    /// azioni inviate dall'editor dei dati
    /// </summary>
    public static class csiEdsWin
    {
        public enum edsDataEditViewFormAction
        {
            /// <summary>modifica di una proprietà (param3 = nome)</summary>
            acForceUpdate = 1000
        }
    }
}
