/*
 * Holds daily site reports and loads them from a file. Each report is a date plus six lists of
 * entries: workers with hours, materials, equipment, revenues, material movements and piecework
 * jobs. The nested classes only carry data, as public fields, and have no behaviour. LoadRapporti
 * hands the whole file text to Newtonsoft.Json, which builds the report array by matching JSON
 * keys to these field names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Rapporti giornalieri di cantiere: addetti, materiali, attrezzature, ricavi, movimentazioni e
    /// cottimi di un giorno. Un file di rapporti (.rap) è il testo JSON di un elenco di Rapporto.
    /// </summary>
    public static class Cantiere
    {
        /// <summary>
        /// A worker line of a report. hOrd is stored as given, with no range check, and Lavorazione
        /// links the hours to a work item only by matching text.
        /// </summary>
        public class Addetto
        {
            public string Nome;
            public double hOrd;
            public string Lavorazione;
            /// <summary>
            /// Newtonsoft.Json uses this parameterless constructor to create the object before
            /// filling its fields; the same holds for Materiale and Attrezzatura.
            /// </summary>
            public Addetto() { }
            public Addetto(string Nome, double hOrd, string Lavorazione)
            {
                this.Nome = Nome;
                this.hOrd = hOrd;
                this.Lavorazione = Lavorazione;
            }
        }

        public class Materiale
        {
            public string Nome;
            public double Qta;
            public string Lavorazione;
            public Materiale() { }
            public Materiale(string Nome, double Qta, string Lavorazione)
            {
                this.Nome = Nome;
                this.Qta = Qta;
                this.Lavorazione = Lavorazione;
            }
        }

        public class Attrezzatura
        {
            public string Nome;
            public double Qta;
            public string Lavorazione;
            public Attrezzatura() { }
            public Attrezzatura(string Nome, double Qta, string Lavorazione)
            {
                this.Nome = Nome;
                this.Qta = Qta;
                this.Lavorazione = Lavorazione;
            }
        }

        public class Ricavo
        {
            public double importo;
        }

        public class Movimentazione
        {
            public string Nome;
            public double Qta;
        }

        public class Cottimo
        {
            public string Descrizione;
            public double Costo;
            public string Fornitore;
            public string Lavorazione;
        }

        public class Rapporto
        {
            public DateTime Data;
            /// <summary>
            /// Every list starts empty. If a JSON report leaves out a key, that list stays empty
            /// instead of null. A key given explicitly as null still overwrites it with null.
            /// </summary>
            public List<Addetto> addetti = new List<Addetto>();
            public List<Materiale> materiali = new List<Materiale>();
            public List<Attrezzatura> attrezzature = new List<Attrezzatura>();
            public List<Ricavo> ricavi = new List<Ricavo>();
            public List<Movimentazione> movimentazioni_materiale = new List<Movimentazione>();
            public List<Cottimo> cottimi = new List<Cottimo>();
        }

        /// <summary>
        /// legge i rapporti di un file; null se il file non ne contiene
        /// </summary>
        public static Rapporto[] LoadRapporti(string filename)
        {
            // Read and parse run in one step with nothing caught, so a missing file or malformed
            // JSON throws to the caller. The JSON root must be an array of reports.
            return JsonConvert.DeserializeObject<Rapporto[]>(File.ReadAllText(filename));
        }
    }
}
