/*
 * Reads the option labels passed to exportCmp and sets one boolean for each of four recognised
 * label prefixes.
 */
using selbeZa;
using System;

namespace brineLix
{
    public class XPwe
    {
        public static void exportCmp(csiComponent component, string filenameOut, string[] options)
        {
            bool priceFlag = false;
            bool measureFlag = false;
            bool summaryFlag = false;
            bool WorkCodeFlag = false;

            // Matching is by case-sensitive prefix, so a label may carry extra text after the
            // keyword, and a repeated label just leaves its flag true.
            foreach (string op in options)
            {
                if (op.StartsWith("Elenco prezzi")) { priceFlag = true; }
                if (op.StartsWith("Computo")) { measureFlag = true; }
                if (op.StartsWith("Sommario")) { summaryFlag = true; }
                if (op.StartsWith("Capitoli")) { WorkCodeFlag = true; }
            }
        }
    }
}
