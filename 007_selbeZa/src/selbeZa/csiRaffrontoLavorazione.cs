/*
 * Builds a comparison table between two groups of work items. makeRaffronto first removes every
 * row of this type. It then fetches the type-310 objects whose Link equals linkA and linkB, pairs
 * them by exact Nome, and writes one row per pair through add. An item found in only one group
 * still gets a row, with 0 for the missing amount. The properties only read the stored row back,
 * so the table changes only when makeRaffronto runs again.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// raffronto di una lavorazione tra due insiemi (es. progetto e cantiere): le lavorazioni (csiType 310)
    /// con Link uguale al primo insieme sono confrontate con quelle del secondo che hanno lo stesso Nome
    /// </summary>
    public class csiRaffrontoLavorazione : csiObject
    {
        public const int ot_type = 644;
        private const int ot_lavorazione = 310;

        public csiRaffrontoLavorazione(csiComponent component) : base(component, 0)
        {
        }

        public csiRaffrontoLavorazione(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "RaffrontoLavorazione";
        }

        public override string objectListName()
        {
            return "Raffronto lavorazioni";
        }

        public override int csiType()
        {
            return ot_type;
        }

        /// <summary>
        /// rifà il raffronto: una riga per ogni lavorazione dei due insiemi, con gli importi di entrambi
        /// (0 dove la lavorazione manca) e la differenza
        /// </summary>
        public static void makeRaffronto(csiComponent component, string linkA, string linkB)
        {
            // Earlier rows of this type are cleared first, so a repeated call replaces the table
            // rather than adding to it.
            component.clearData(ot_type);
            csiObject[] a = component.getObjects(ot_lavorazione, "Link", linkA);
            csiObject[] b = component.getObjects(ot_lavorazione, "Link", linkB);
            if (a != null)
                foreach (csiObject la in a)
                {
                    // find returns the first B item with the same Nome, or null, in which case the
                    // row shows ImportoB 0.
                    csiObject lb = find(b, la.getVarS("Nome"));
                    add(component, la, lb);
                }
            // The second pass adds only the B items that have no A counterpart. A B item is
            // skipped whenever any A item shares its Nome, even if duplicate names made find pair
            // that A item with a different B item.
            if (b != null)
                foreach (csiObject lb in b)
                    if (find(a, lb.getVarS("Nome")) == null)
                        add(component, null, lb);
        }

        /// <summary>
        /// This is a linear search with string.Equals, so matching is exact and case-sensitive. A
        /// null array yields null.
        /// </summary>
        private static csiObject find(csiObject[] objs, string nome)
        {
            if (objs != null)
                foreach (csiObject o in objs)
                    if (o.getVarS("Nome").Equals(nome))
                        return o;
            return null;
        }

        private static void add(csiComponent component, csiObject la, csiObject lb)
        {
            csiRaffrontoLavorazione r = new csiRaffrontoLavorazione(component, 0);
            r.createDataRow();
            r.setDefault();
            // Nome and Descrizione come from the A item when it exists, otherwise from the B item.
            csiObject l = la ?? lb;
            r.setVar("Nome", l.getVarS("Nome"));
            r.setVar("Descrizione", l.getVarS("Descrizione"));
            double ia = la == null ? 0 : la.getVarD("Importo");
            double ib = lb == null ? 0 : lb.getVarD("Importo");
            r.setVar("ImportoA", ia);
            r.setVar("ImportoB", ib);
            // Differenza is B minus A. For example, A 100 and B 120 give 20, and an item found
            // only in A with 100 gives -100.
            r.setVar("Differenza", ib - ia);
            component.addNewObject(r);
        }

        [Description("Nome"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } }

        [DisplayName("Importo progetto"), Category("B) Raffronto")]
        public double ImportoA { get { return getVarD("ImportoA"); } }

        [DisplayName("Importo esecuzione"), Category("B) Raffronto")]
        public double ImportoB { get { return getVarD("ImportoB"); } }

        [DisplayName("Differenza"), Category("B) Raffronto")]
        public double Differenza { get { return getVarD("Differenza"); } }
    }
}
