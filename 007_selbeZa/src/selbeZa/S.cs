namespace selbeZa
{
    /// <summary>
    /// Icone e comandi del calcolo delle tabelle millesimali (csiCalcoloTabMil), con i numeri che
    /// usano la sua copia csiCalcoloTabMil.cs e gli oggetti delle tabelle.
    /// </summary>
    public static class S
    {
        /// <summary>elenco degli oggetti di un tipo (tabelle, millesimi per unità e per vano)</summary>
        public const int OPEN_EDIT = csiActionCommand.cmd_SHOW_LISTEDITOR;

        public const int IMG_CALCOLOTABLEMIL = 270;     // come getIcon della copia
        public const int IMG_PROPERTIES = 14;           // icona di "Proprietà" negli altri oggetti
        public const int IMG_DIVIDEREDIT = 371;         // come csiTabellaTabMil
        public const int IMG_CHECK = 1135;              // icona di "Check" negli altri oggetti
        public const int IMG_CALC = 1055;               // icona di "Calcola" negli altri oggetti
        public const int IMG_HOUSEBLUE = 1038;          // come csiCoefficienteUnitaTabMil
        public const int IMG_DOOR = 264;                // come csiCoefficienteVanoTabMil
    }
}
