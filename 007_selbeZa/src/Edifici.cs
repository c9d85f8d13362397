/*
 * Holds fixed lists of Italian labels for buildings: categories, building types for each category,
 * construction types, wall types and opening types.
 */
namespace selbeZa
{
    /// <summary>
    /// Descrizione di riepilogo per Edifici.
    /// </summary>
    public class Edifici
    {
        /// <summary>
        /// The arrays are static, so all code shares them and can read them without an instance;
        /// nothing in the class links each category to its type array.
        /// </summary>
        public static string[] _ListofCategoria = new string[]{"Residenziale","Terziario","Industriale"};
        public static string[] _ListofTipoResidenziale = new string[]{"Edificio multipiano","Casa singola","Casa abbinata","Case a schiera"};
        public static string[] _ListofTipoTerziario = new string[]{"Uffici","Ospedale","Scuola","Albergo","Centro Commerciale","Parcheggio","Autorimessa","Caserma"};
        public static string[] _ListofTipoIndustriale = new string[]{"Stabilimento","Impianto","Capannone"};
        public static string[] _ListofTipologiaEdilizia = new string[]{"Cemento armato","Muratura","Acciaio","Legno"};
        public static string[] _ListofTipoMuro = new string[]{"Tamponatura esterna","Tamponatura interna","Divisorio","Tramezzo"};
        public static string[] _ListofTipoAperturaVerticale = new string[]{"Porta","Porta scorrevole","Finestra","Balcone","Vetrata","Ingresso"};

        /// <summary>
        /// The constructor sets nothing, because all data lives in the static arrays.
        /// </summary>
        public Edifici()
        {

        }
    }
}
