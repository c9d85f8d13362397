using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// ordina le voci per codice gerarchico ("1.2.10" dopo "1.2.9"): parte per parte, in numero dove la
    /// parte è un numero, altrimenti in ordine alfabetico; un codice viene dopo i suoi prefissi
    /// </summary>
    public class SortCodeTaxonomyItem : IComparer<csiCodeTaxonomyItem>
    {
        public int Compare(csiCodeTaxonomyItem a, csiCodeTaxonomyItem b)
        {
            string[] pa = (a.Codice ?? "").Split('.');
            string[] pb = (b.Codice ?? "").Split('.');
            for (int i = 1; i <= pa.Length && i <= pb.Length; i++)
            {
                long na, nb;
                int c;
                if (long.TryParse(pa[i - 1], out na) && long.TryParse(pb[i - 1], out nb))
                    c = na.CompareTo(nb);
                else
                    c = string.Compare(pa[i - 1], pb[i - 1], StringComparison.OrdinalIgnoreCase);
                if (c != 0)
                    return c;
            }
            return pa.Length.CompareTo(pb.Length);
        }
    }
}
