namespace selbeZa
{
    /// <summary>
    /// comandi della rete in pressione
    /// </summary>
    public enum enumECOMMAND
    {
        ECMD_DRAW_OBJECT = csiActionCommand.cmd_SHOW_CADEDITOR,
        ECMD_SHOW_NEW_OBJECT_FORM = csiActionCommand.cmd_EDIT_OBJECT,
        ECMD_ACTIVATE_PLAYER = csiActionCommand.cmd_SIMULPLAYER,
        ECMD_SELECT_LOCATION = csiActionCommand.cmd_SHOW_GISEDITOR,
        /// <summary>più il formato (enumFile): file .inp aperto con EPANET</summary>
        ECMD_OPEN_FILE = csiActionCommand.cmd_START_EPANET
    }
}
