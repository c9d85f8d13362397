namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto, comandi e icone di addetti e fasi di lavoro
    /// </summary>
    public static class csiEngine
    {
        public enum OT
        {
            OT_ANAGRAFICA = 100,
            OT_ADDETTO = csiTypes.Addetto,
            OT_WP = 9531
        }

        public enum ACT
        {
            ACT_SHOW_PROPERTY = csiActionCommand.cmd_VIEW_OBJECTPROPERTY,
            ACT_OBJ_EDIT = csiActionCommand.cmd_EDIT_OBJECT,
            /// <summary>azione inviata dall'editor dei dati dopo la modifica di una proprietà (param3 = nome)</summary>
            ACT_OBJ_AFTER_EDIT = 1000
        }

        public enum ICT
        {
            ICT_OBJ_EDIT = 1087
        }
    }
}
