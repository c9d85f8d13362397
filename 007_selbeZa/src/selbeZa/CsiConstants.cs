namespace selbeZa
{
    /// <summary>
    /// modi di disegno delle viste e tipo dei vertici
    /// </summary>
    public static class CsiConstants
    {
        public const int drawmode_cad = csiDefine.DRAWMODE_CAD;
        public const int drawmode_gis = csiDefine.DRAWMODE_GIS;
        public const int cs_ot_vertice = 154;
    }
}
