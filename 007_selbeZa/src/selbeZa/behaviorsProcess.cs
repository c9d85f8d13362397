namespace selbeZa
{
    /// <summary>
    /// comandi del progetto dei muri di sostegno
    /// </summary>
    public enum behaviorsProcess
    {
        comboPreCalc = csiActionCommand.cmd_SHOW_LISTEDITOR,
        changeCommand = csiActionCommand.cmd_EDIT_OBJECT,
        linkedCommand = csiActionCommand.cmd_SHOW_LISTEDITOR_LINK,
        /// <summary>azione inviata dall'editor dei dati quando cambia una proprietà (param3 = nome)</summary>
        recalc = 1000
    }
}
