namespace melnoMex
{
    using selbeZa;

    /// <summary>
    /// Importazione ed esportazione dei dati di una lista (comandi List.Import e List.Export)
    /// </summary>
    public partial class edsCommandManager
    {
        /// <summary>
        /// Exports the objects of ac.ot_type to Excel: the command goes to the export library
        /// through the component, as csiActionCommand.exportExcel sends it.
        /// </summary>
        public static void exportData(csiActionCommand ac)
        {
            csiActionCommand.exportExcel(ac.component, ac.sender, ac.ot_type);
        }

        /// <summary>
        /// Imports objects of ac.ot_type from Excel, as csiActionCommand.importExcel sends it.
        /// </summary>
        public static void importData(csiActionCommand ac)
        {
            csiActionCommand.importExcel(ac.component, ac.sender, ac.ot_type);
        }
    }
}
