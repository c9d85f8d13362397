/*
 * Groups ColonnaStratigrafica columns in a list that starts empty and grows, in call order,
 * through addColonna.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class Stratigrafia
    {
        public List<ColonnaStratigrafica> colonne;

        public Stratigrafia()
        {
            this.colonne = new List<ColonnaStratigrafica>();
        }

        public void addColonna(ColonnaStratigrafica colonna)
        {
            this.colonne.Add(colonna);
        }

        public void calc()
        {
        }
    }

}
