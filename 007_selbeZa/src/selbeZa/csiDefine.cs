namespace selbeZa
{
    /// <summary>
    /// costanti dei disegni: modi di disegno (drawmode delle viste), tipo del profilo e comandi
    /// </summary>
    public static class csiDefine
    {
        // modi di disegno: 0 planimetria CAD, 1 vista 3D, 4 schema, 10 vista GIS
        public const int DRAWMODE_CAD = 0;
        public const int DRAWMODE_3D = 1;
        public const int DRAWMODE_SCHEMA = 4;
        public const int DRAWMODE_GIS = 10;

        public const int EDS_PROFILO = csiComponent.csiType.PROFILO;

        // comandi
        public const int CMD_ADD = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE;
        public const int CMD_TRACCIA_ADD = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH;
        public const int CMD_SEL_LAYOUT = csiActionCommand.cmd_CAD_COMMAND;
        public const int CMD_MOD_FORM_LAYOUT = csiActionCommand.cmd_EDIT_COORDS_EDITOR;

        // comandi CAD (cmd_cad)
        public const int CMD_EDIT = csiActionCommand.drawcmd_editpolyline;
        public const int CMD_SPLIT_AT_POINT = csiActionCommand.drawcmd_getPointAndAction;
    }
}
