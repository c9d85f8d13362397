namespace selbeZa
{
    /// <summary>
    /// comandi delle trincee di scavo
    /// </summary>
    public enum csiGraphicTool
    {
        Select = csiActionCommand.cmd_SHOW_LISTEDITOR,
        Options = csiActionCommand.cmd_EDIT_OBJECT,
        /// <summary>azione inviata dall'editor dei dati dopo la modifica di una proprietà (param3 = nome)</summary>
        EditFinish = 1000
    }
}
