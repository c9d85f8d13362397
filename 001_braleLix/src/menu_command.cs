using selbeZa;

namespace braleLix
{
    /// <summary>
    /// Comandi dei pulsanti della mappa, con i codici di csiActionCommand
    /// </summary>
    public class menu_command
    {
        public enum CmdType
        {
            // nuovo oggetto nel punto scelto: ExecuteAction(vista, POINT, ot_type, 0, titolo)
            POINT = csiActionCommand.cmd_INSERT_NEWOBJECT,
            // lista degli oggetti del tipo: ExecuteAction(form, GOTO_PAGE_FILTERED, ot_type, 0, lista)
            GOTO_PAGE_FILTERED = 193,
            // oggetto di default del tipo
            CHANGE_DEFAULT_VARIABLE = csiActionCommand.cmd_EDIT_DEFAULTOBJECT
        }
    }
}
