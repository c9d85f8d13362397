namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto, icone, modi e avanzamento dei progetti delle aperture nei muri
    /// </summary>
    public static class cfg
    {
        public enum cfgCsiType
        {
            TIPO = 262,
            STMURATURA = 401,
            COMPONENT3131 = 3131,
            CLS = 9551
        }

        public enum cfgIcon
        {
            SETTING = 14,
            EDIT_3D_FILE = 342
        }

        public enum cfgMode
        {
            MODEFEM = 0
        }

        /// <summary>
        /// avanzamento del calcolo (csiComponent.executeProcess, in percentuale)
        /// </summary>
        public enum cfgProcess
        {
            MAKERESULT = 100
        }
    }
}
