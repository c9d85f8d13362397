/*
 * Wraps a time pattern whose multipliers are kept as one semicolon-joined text variable, Pattern.
 * add creates the row, writes the name, type and multipliers, then registers the object with the
 * component; the Pattern getter parses that text into a new list on every read, so editing the
 * returned list does not change what is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// andamento temporale di una rete (pattern di SWMM: Orario, Giornaliero, Mensile, Weekend): Nome,
    /// Tipo e i moltiplicatori conservati nella variabile Pattern come "m1;m2;..."
    /// </summary>
    public class csiTimePattern : csiObject
    {
        /// <summary>
        /// moltiplicatore di un intervallo dell'andamento
        /// </summary>
        public class Moltiplicatore
        {
            /// <summary>
            /// One multiplier as parsed from the Pattern text; it is not linked back to the stored
            /// string.
            /// </summary>
            public double value { get; set; }
        }

        public csiTimePattern(csiComponent component) : base(component, 0)
        {
        }

        public csiTimePattern(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "AndamentoTemporale";
        }

        public override string objectListName()
        {
            return "Andamenti temporali";
        }

        public override int csiType()
        {
            return csiComponent.csiType.TIMEPATTERN;
        }

        /// <summary>
        /// crea un andamento con i moltiplicatori dati
        /// </summary>
        public static csiTimePattern add(csiComponent component, string Nome, string Tipo, double[] moltiplicatori)
        {
            // The row comes first, then the defaults, so that the explicit Nome and Tipo set below
            // overwrite what setDefault wrote.
            csiTimePattern p = new csiTimePattern(component, 0);
            p.createDataRow();
            p.setDefault();
            // A blank Nome keeps whatever setDefault put there; Tipo is written in every case.
            if (!Nome.Equals("")) p.Nome = Nome;
            p.Tipo = Tipo;
            List<string> v = new List<string>();
            foreach (double m in moltiplicatori)
                v.Add(m.ToString(CultureInfo.InvariantCulture));
            p.setVar("Pattern", string.Join(";", v.ToArray()));
            component.addNewObject(p);
            return p;
        }

        [DisplayName("Nome"), Description("Nome"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [DisplayName("Tipo"), Description("Tipo: Orario, Giornaliero, Mensile, Weekend"), Category("A) Generale")]
        public string Tipo { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }

        [Browsable(false)]
        public List<Moltiplicatore> Pattern
        {
            get
            {
                List<Moltiplicatore> l = new List<Moltiplicatore>();
                foreach (string s in getVarS("Pattern").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    l.Add(new Moltiplicatore() { value = Convert.ToDouble(s, CultureInfo.InvariantCulture) });
                return l;
            }
        }
    }
}
