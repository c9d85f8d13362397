using System;
using System.Windows.Forms;
using selbeZa;

namespace EvnoVo
{
    static class Program
    {
        /// <summary>
        /// Avvio: l'applicazione e i gestori dei comandi vanno assegnati prima di frmMain_Load, che
        /// chiama csiTaskManager.initialize e costruisce il menu.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // L'applicazione si sceglie come in Net2Ifc: nessun argomento o EI per EvnoVo Idraulica, SS per SofTCatStudio.
            if (args.Length > 0 && args[0] == "SS") csiTaskManager.app = new appSoftcatStudio();
            else csiTaskManager.app = new appEvnoVoIdraulica();

            // Ogni componente aperto copia questi gestori; switchCommand sceglie quello del comando.
            csiTaskManager.handleCommand = new csiComponent.handleCommandFunction(melnoMex.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandCAD = new csiComponent.handleCommandFunction(lorveTro.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandGIS = new csiComponent.handleCommandFunction(braleLix.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandBridge = new csiComponent.handleCommandFunction(brineLix.edsCommandManager.handleCommand);

            Application.Run(new frmMain());
        }
    }
}
