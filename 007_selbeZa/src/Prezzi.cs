/*
 * Names units of measure both as strings and as an enum starting at 1, so enum value n matches
 * array entry n-1.
 */
using selbeZa;

namespace selbeZa
{
    public static class Prezzi
    {
        public static string[] _UnMisura = { "oreuomo", "ora", "cad", "m", "ml", "mq", "mc", "kg", "ql", "tonn", "ql/km", "m2", "m3", "ognuno" };
        public enum tUnMisura : int { oreuomo = 1, ora, cad, m, ml, mq, mc, kg, ql, tonn, ql_km }
    }
}
