namespace selbeZa
{
    /// <summary>
    /// sistemi di coordinate di un oggetto: è il drawmode di getPoint/setX/loadCoords/saveCoords
    /// </summary>
    public static class CoordsSystemsEnumerationType
    {
        /// <summary>planimetria del modello (coordinate X, Y, Z)</summary>
        public const int ModelSpace = 0;
        /// <summary>schema disegnato dall'utente (coordinate XLog, YLog, ZLog)</summary>
        public const int UserSpace = 4;
    }
}
