/*
 * Gives the transport elements' commands the values of csiActionCommand commands.
 */
namespace selbeZa
{
    /// <summary>
    /// comandi degli elementi di trasporto
    /// </summary>
    public enum uFunzioniPerOggetto
    {
        /// <summary>
        /// dataListEditor and dataList share one value, so turning that value back into a name
        /// yields only one of them.
        /// </summary>
        dataListEditor = csiActionCommand.cmd_SHOW_LISTEDITOR,
        dataList = csiActionCommand.cmd_SHOW_LISTEDITOR,
        visualizzaVista = csiActionCommand.cmd_SHOW_CADEDITOR,
        editData = csiActionCommand.cmd_EDIT_OBJECT,
        newGraphObject = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE,
        switchCommand = csiActionCommand.cmd_CAD_COMMAND,
        newObject = csiActionCommand.cmd_INSERT_NEWOBJECTS_FROM_MULTILINE
    }
}
