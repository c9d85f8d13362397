/*
 * Describes named parameters with a category, a description, a unit and an optional text value,
 * and offers several ways to hold a set of them. Plain lists are searched linearly by Nome, and
 * the first match wins. Assign takes a single "name=value" string and changes only the first
 * parameter with that name. ParameterFilter supplies predicates, usable with List.FindAll, for
 * filtering by category and by assigned value. ParametersList instead keeps name and text pairs in
 * a dictionary, converts values to double or bool on read with a fallback default, and writes them
 * to a file as a named block in braces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// classe per la definizione dei parametri di uno smile ed a i metodi per gestire un elenco di parametri
    /// </summary>
    public class zenlelixParameter
    {
        public string categoria;
        public string descrizione;
        public string Nome;
        public string udm;
        public string value;
        public string limiti;
        public string default_value;
        //costruttore
        public zenlelixParameter(string categoria, string descrizione, string Nome, string udm)
        {
            this.categoria = categoria;
            this.descrizione = descrizione;
            this.Nome = Nome;
            this.udm = udm;
            // A null value marks the parameter as unassigned, which is what the FilterByAssigned
            // and FilterByCategoriaAndAssigned predicates test.
            this.value = null;
        }
        //assegnazione valore
        public void assign(string value)
        {
            this.value = value;
        }
        //ritorno stringa
        public override string ToString()
        {
            // Null and empty values print the same way, without "=". With description "Height",
            // unit "mm", name "H" and value "12" the text is "Height [mm] H=12".
            if (Equals(value, null))
                return descrizione + " [" + udm + "] " + Nome;
            else if (value.Equals(""))
                return descrizione + " [" + udm + "] " + Nome;
            else
                return descrizione + " [" + udm + "] " + Nome + "=" + value;
        }
        //funzioni static di utilità
        //confronto tra due elementi per il sort
        private int CompareByCategoria(zenlelixParameter parameter1, zenlelixParameter parameter2)
        {
            return parameter1.categoria.CompareTo(parameter2.categoria);
        }

        /// <summary>
        /// Assegnazioni valori in forma <nome>=<valore> SENZA SALVATAGGIO
        /// </summary>
        /// <param name="list"></param>
        /// <param name="assignString"></param>
        public static void Assign(List<zenlelixParameter> list, string assignString)
        {
            // Splits on every '=', so "a=b=c" assigns only "b", and text without '=' throws when
            // sv[1] is read. Only the first parameter whose Nome matches, case-sensitively, is
            // changed, and an unknown name changes nothing.
            string[] sv = assignString.Split('=');
            string nome = sv[0];
            string value = sv[1];
            for (int i = 1; i <= list.Count; i++)
            {
                zenlelixParameter p = list[i - 1];
                if (p.Nome.Equals(nome))
                {
                    p.value = value;
                    return;
                }
            }
        }
        public static bool Exist(List<zenlelixParameter> list, string key)
        {
            foreach (var p in list)
                if (p.Nome.Equals(key))
                    return true;
            return false;
        }
        /// <summary>
        /// Returns null both for a missing name and for an unassigned parameter, so Exist is needed
        /// to tell the two apart.
        /// </summary>
        public static string Value(List<zenlelixParameter> list, string key)
        {
            foreach (var p in list)
                if (p.Nome.Equals(key))
                    return p.value;
            return null;
        }

        /// <summary>
        /// classe di utilità per filtrare i parametri per categoria e quelli che hanno un valore diverso da null 
        /// </summary>
        public class ParameterFilter
        {
            private string categoria;
            public ParameterFilter(string categoria)
            {
                this.categoria = categoria;
            }
            public bool FilterByCategoria(zenlelixParameter item)
            {
                // string.Equals here is ordinal and case-sensitive, so "Geo" does not match "geo".
                return item.categoria.Equals(categoria);
            }
            //filtrare elementi senza valore assegnato
            public bool FilterByAssigned(zenlelixParameter item)
            {
                // An empty string counts as assigned here, even though ToString prints it like an
                // unassigned value.
                return !Equals(item.value, null);
            }
            public bool FilterByCategoriaAndAssigned(zenlelixParameter item)
            {
                return item.categoria.Equals(categoria) && !Equals(item.value, null);
            }
        }
        /// <summary>
        /// classe per mantenere una lista di parametri
        /// </summary>
        public class ParameterList : List<zenlelixParameter>
        {
            /// <summary>
            /// Same rules as the static Assign, applied to the list itself.
            /// </summary>
            public void Assign(string assignString)
            {
                string[] sv = assignString.Split('=');
                string nome = sv[0];
                string value = sv[1];
                for (int i = 1; i <= Count; i++)
                {
                    zenlelixParameter p = this[i - 1];
                    if (p.Nome.Equals(nome))
                    {
                        p.value = value;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// classe per gestire i parametri consolidati successivamente per permetterne la modifica sia manuale che attraverso il diaogo fa
        /// </summary>
        public class ParametersList
        {
            public string Nome;
            public Dictionary<string, string> dati;
            public ParametersList(string Nome)
            {
                this.Nome = Nome;
                dati = new Dictionary<string, string>();
            }
            public ParametersList(string Nome, Dictionary<string, string> dati)
            {
                this.Nome = Nome;
                // Keeps the caller's dictionary object itself, so later set calls are visible
                // through the caller's reference too.
                this.dati = dati;
            }
            //ottengo un attributo di parametro string | double | bool
            public string get(string pName, string defaultRes)
            {
                string res = defaultRes;
                // A missing name returns the supplied default; a stored value is returned as is.
                if (!dati.TryGetValue(pName, out res))
                    return defaultRes;
                else
                    return res;
            }
            public double get(string pName, double defaultRes)
            {
                string res = "";
                if (!dati.TryGetValue(pName, out res))
                    return defaultRes;
                else
                {
                    double r = defaultRes;
                    // double.TryParse follows the current culture, and unparsable text falls back
                    // to the default. Because set writes with the same culture, values round-trip
                    // on one machine: "abc" gives the default, "2" gives 2.
                    if (!double.TryParse(res, out r))
                        return defaultRes;
                    else
                        return r;
                }
            }
            public bool get(string pName, bool defaultRes)
            {
                string res = "";
                if (!dati.TryGetValue(pName, out res))
                    return defaultRes;
                else
                {
                    bool r = defaultRes;
                    // bool.TryParse accepts "true" or "false" in any letter case and matches what
                    // set(string, bool) writes; any other text returns the default.
                    if (!bool.TryParse(res, out r))
                        return defaultRes;
                    else
                        return r;
                }
            }
            //assegono un attributo di parametro, string | double | bool
            public void set(string pName, string defaultValue)
            {
                // Adds the name if it is new and overwrites it otherwise. The argument called
                // defaultValue is the value that is stored.
                if (!dati.Keys.Contains(pName))
                    dati.Add(pName, defaultValue);
                else
                    dati[pName] = defaultValue;
            }
            public void set(string pName, double defaultValue)
            {
                if (!dati.Keys.Contains(pName))
                    dati.Add(pName, defaultValue.ToString());
                else
                    dati[pName] = defaultValue.ToString();
            }
            public void set(string pName, bool defaultValue)
            {
                if (!dati.Keys.Contains(pName))
                    dati.Add(pName, defaultValue.ToString());
                else
                    dati[pName] = defaultValue.ToString();
            }
            //salvataggio parametri
            public void save(string path)
            {
                // StreamWriter replaces any existing file. The output is the name followed by "
                // {", then one " key=value" line per entry in dictionary enumeration order, then a
                // closing "}".
                StreamWriter sw = new StreamWriter(path);
                sw.WriteLine(Nome + " {");
                foreach (var d in dati)
                    sw.WriteLine(" " + d.Key + "=" + d.Value);
                sw.WriteLine("}");
                sw.Close();
            }
        }
    }
}
