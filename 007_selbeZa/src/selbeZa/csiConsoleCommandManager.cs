using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Gestore dei comandi senza interfaccia grafica (programmi da console): i messaggi vanno sulla
    /// console, gli altri comandi non hanno risposta
    /// </summary>
    public static class csiConsoleCommandManager
    {
        public static Dictionary<string, string> handleCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                case csiActionCommand.cmd_SHOW_MESSAGE:
                case csiActionCommand.cmd_SHOW_MESSAGE_LIMIT:
                    Console.WriteLine(ac.title);
                    break;
                case csiActionCommand.cmd_SHOW_ERROR:
                    Console.Error.WriteLine(ac.title);
                    break;
            }
            return null;
        }
    }
}
