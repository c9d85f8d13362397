namespace melnoMex
{
    /// <summary>
    /// Voce degli appunti di edsClipboard: tipo e ID dell'oggetto copiato, cercato di nuovo
    /// nel componente di origine al momento di incollare.
    /// </summary>
    public class ClipboardData
    {
        public int ot_type;
        public int ID;

        public ClipboardData(int ot_type, int ID)
        {
            this.ot_type = ot_type;
            this.ID = ID;
        }
    }
}
