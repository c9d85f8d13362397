namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto e comandi di fasi di lavoro, Gantt, competenze e curricula
    /// </summary>
    public static class csiDef
    {
        public const int iWp = (int)csiEngine.OT.OT_WP;
        public const int iGantt = 9532;
        public const int iSkill = 9533;
        public const int iCurriculum = 9534;
        public const int iTipoPrestazione = 9535;

        public const int cmdNEW = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int cmdEDIT = csiActionCommand.cmd_EDIT_OBJECT;
        /// <summary>azione inviata dall'editor dei dati dopo la modifica di una proprietà (param3 = nome)</summary>
        public const int csiActionEdit = 1000;
    }
}
