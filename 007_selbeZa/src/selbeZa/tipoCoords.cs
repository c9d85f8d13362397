namespace selbeZa
{
    /// <summary>
    /// coordinate dei profili: il drawmode della vista del profilo (verticale)
    /// </summary>
    public static class tipoCoords
    {
        public const int Vert = 2;
    }
}
