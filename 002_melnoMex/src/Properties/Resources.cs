namespace melnoMex.Properties
{
    using System.Drawing;

    /// <summary>
    /// Immagini dei pulsanti e delle pagine dei form di melnoMex. Le immagini originali non sono
    /// nel progetto: ognuna è un segnaposto trasparente della misura in cui il form la mostra.
    /// </summary>
    internal class Resources
    {
        private static Bitmap blank(int width, int height)
        {
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(Color.Transparent);
            return b;
        }

        internal static Bitmap cancel { get { return blank(16, 16); } }
        internal static Bitmap OK { get { return blank(16, 16); } }
        internal static Bitmap print_16x16x32b { get { return blank(16, 16); } }
        internal static Bitmap _335 { get { return blank(16, 16); } }
        internal static Bitmap _1087 { get { return blank(16, 16); } }
        internal static Bitmap Categoria { get { return blank(32, 32); } }
        internal static Bitmap crea_edificio2 { get { return blank(16, 16); } }
        internal static Bitmap edificio_pronto { get { return blank(16, 16); } }
    }
}
