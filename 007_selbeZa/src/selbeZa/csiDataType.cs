namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto di riferimenti, disegni, territorio e HEC-RAS (uguali a csiType() delle classi)
    /// </summary>
    public static class csiDataType
    {
        public const int OBJECT_REFERENCE = 109;
        public const int dt_territorio = csiComponent.csiType.TERRITORIO;
        public const int dt_progrStilesVertici = 154;
        public const int OBJECT_DRAWING = 159;
        public const int TAB_TYPE_OBJECT = 208;
        public const int TAB_REFERENCE_CATEGORY = 268;
        public const int AFFLUSSO_DEFLUSSO = 612;
        public const int dt_HECRAS_Station = csiComponent.csiType.CSISTATIONHECRAS;
    }
}
