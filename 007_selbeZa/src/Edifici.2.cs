/*
 * Holds fixed lists of Italian labels for building categories, the types within each category,
 * construction types, wall types and kinds of vertical opening, with no logic of its own.
 */
namespace selbeZa
{
    public class Edifici
    {
        /// <summary>
        /// The three entries here line up in order with the three _ListofTipo arrays below:
        /// residential, tertiary, industrial.
        /// </summary>
        public static string[]  _ListofCategoria = {"Residenziale","Terziario","Industriale"};
        public static string[]  _ListofTipoResidenziale = { "Edificio multipiano", "Casa singola", "Casa abbinata", "Case a schiera" };
        public static string[]  _ListofTipoTerziario = { "Uffici", "Ospedale", "Scuola", "Albergo", "Centro Commerciale", "Parcheggio", "Autorimessa", "Caserma" };
        public static string[]  _ListofTipoIndustriale = { "Stabilimento", "Impianto", "Capannone" };
        public static string[] _ListofTipologiaEdilizia = { "Cemento armato", "Muratura", "Acciaio", "Legno" };
        public static string[]  _ListofTipoMuro = { "Tamponatura esterna", "Tamponatura interna", "Divisorio", "Tramezzo" };
        public static string[]  _ListofTipoAperturaVerticale = { "Porta", "Porta scorrevole", "Finestra", "Balcone", "Vetrata", "Ingresso" };
    }
}
