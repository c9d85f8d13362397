namespace selbeZa
{
    /// <summary>
    /// comandi del menu dell'acquedotto
    /// </summary>
    public static class csiConMenu
    {
        public enum ActionCmd
        {
            aAddObject = csiActionCommand.cmd_SHOW_LISTEDITOR,
            aOpenObject = csiActionCommand.cmd_EDIT_OBJECT,
            aDefinisciProfilo = csiActionCommand.cmd_CAD_COMMAND,
            // azioni del modello (csiAcqNet.ExecuteAction)
            aCheck = 2001,
            aCalcolo = 2002
        }

        public enum ActionCmd_cad
        {
            aDefProfilo = csiActionCommand.drawcmd_selectObjectsLink
        }

        /// <summary>
        /// modi di csiComponent.getActiveFileName
        /// </summary>
        public enum FileType
        {
            ModelFileName = 0
        }
    }
}
