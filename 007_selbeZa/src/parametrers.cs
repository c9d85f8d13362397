/*
 * Stores parameters as text and finds them by exact name. A csiParameter carries a category,
 * description, name, unit and a value that stays null until it is assigned, and Name=Value strings
 * are matched against lists of these. ParameterFilter methods select entries by category or by
 * whether they are assigned. ParametersList keeps a name-to-text dictionary with typed getters
 * that fall back to a default, and it can write that dictionary to a file. polyline2D records a
 * drawing as an ordered list of coded steps that begins with a point and prints as text joined by
 * semicolons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Struttura che rappresenta il parametro del visionatore/NNS
    /// </summary>
    public class csiParameter
    {
        /// <summary>
        /// ParameterFilter compares this category with a case-sensitive Equals called on it, so a
        /// null category makes those filters throw.
        /// </summary>
        public string categoria;
        public string descrizione;
        /// <summary>
        /// Assign, Exist and Value match this name with a case-sensitive Equals and act only on the
        /// first match, so a later entry with the same name is never reached.
        /// </summary>
        public string Nome;
        public string udm;
        public string value;
        /// <summary>
        /// The constructor does not set limiti or default_value, so they stay null unless written
        /// directly.
        /// </summary>
        public string limiti;
        public string default_value;

        public csiParameter(string categoria, string descrizione, string Nome, string udm)
        {
            this.categoria = categoria;
            this.descrizione = descrizione;
            this.Nome = Nome;
            this.udm = udm;
            // A null value means unassigned: ToString leaves out the =value part and
            // FilterByAssigned rejects the entry.
            this.value = null;
        }

        //assegna il valore come stringa      
        public void assign(string value)
        {
            this.value = value;
        }

        //esportazione
        public override string ToString()
        {
            // Null and empty values print the same way, without the assignment; for example
            // descrizione "Lunghezza", udm "m" and Nome "L" give "Lunghezza [m] L", and after
            // assign("3") they give "Lunghezza [m] L=3".
            if (object.Equals(value, null)) return (descrizione + " [" + udm + "] " + Nome);
            if (value.Equals("")) return (descrizione + " [" + udm + "] " + Nome);
            return (descrizione + " [" + udm + "] " + Nome + "=" + value);
        }

        //utilizzato private
        private int CompareByCategoria(csiParameter parameter1, csiParameter parameter2)
        {
            return (parameter1.categoria.CompareTo(parameter2.categoria));
        }

        //lista di parametri
        public class ParameterList : List<csiParameter>
        {
            //assegna valore di tipo key=value
            public void Assign(string assignString)
            {
                // The string must contain '=', because v[1] is read without a check; with "L=3"
                // the parameter named L gets "3", and a name that is not in the list leaves every
                // entry unchanged.
                var v = assignString.Split('=');

                string Name = v[0];
                string value = v[1];

                // Scans in list order and stops at the first parameter whose Nome matches exactly.
                for (int i = 1; i <= this.Count; i++)
                {
                    csiParameter param = this[i - 1];
                    if (param.Nome.Equals(Name))
                    {
                        param.value = value;
                        break;
                    }
                }
            }
        }

        //filtro per estrarre i parametri da lista
        public class ParameterFilter
        {
            /// <summary>
            /// FilterByCategoria and FilterByCategoriaAndAssigned compare against this category;
            /// FilterByAssigned ignores it.
            /// </summary>
            private string categoria;
            public ParameterFilter(string categoria)
            {
                this.categoria = categoria;
            }
            public bool FilterByCategoria(csiParameter item)
            {
                return (item.categoria.Equals(categoria));
            }
            public bool FilterByAssigned(csiParameter item)
            {
                // The filter methods fit Predicate<csiParameter>, for example with
                // List.FindAll.
                return (!object.Equals(item.value, null));
            }
            /// <summary>
            /// As in FilterByAssigned, only a null value counts as unassigned, so a parameter
            /// assigned "" passes even though ToString prints it as unassigned.
            /// </summary>
            public bool FilterByCategoriaAndAssigned(csiParameter item)
            {
                return (item.categoria.Equals(categoria) && !object.Equals(item.value, null));
            }
        }

        // Assign the value of a parameter Name=Value string
        public static void Assign(List<csiParameter> list, string assignString)
        {
            // Works like ParameterList.Assign on any List: the text before the first '=' selects
            // the first parameter with that exact Nome, and the text after it becomes that
            // parameter's value.
            var v = assignString.Split('=');

            string Name = v[0];
            string value = v[1];

            for (int i = 1; i <= list.Count; i++)
            {
                csiParameter param = list[i - 1];
                if (param.Nome.Equals(Name))
                {
                    param.value = value;
                    break;
                }
            }
        }

        //restituisce true se la chiave è presente nella lista
        public static bool Exist(List<csiParameter> list, string key)
        {
            foreach (csiParameter p in list)
            {
                if (p.Nome.Equals(key)) return true;
            }
            return false;
        }

        //restituisce il valore associato alla chiave
        public static string Value(List<csiParameter> list, string key)
        {
            // Returns null both for a missing key and for a parameter that is present but
            // unassigned; use Exist to tell the two apart.
            foreach (csiParameter p in list)
            {
                if (p.Nome.Equals(key)) return p.value;
            }
            return null;
        }

        //gestisce i parametri utente
        public class ParametersList
        {
            /// <summary>
            /// save writes Nome as the header line of the block.
            /// </summary>
            public string Nome;
            /// <summary>
            /// Values are kept as text, and the typed get and set overloads convert to and from it.
            /// </summary>
            public Dictionary<string, string> dati;
            public ParametersList(string Nome)
            {
                this.Nome = Nome;
                this.dati = new Dictionary<string, string>();
            }
            public ParametersList(string Nome, Dictionary<string, string> dati)
            {
                this.Nome = Nome;
                // Stores the caller's dictionary reference, so later set calls change that same
                // dictionary.
                this.dati = dati;
            }

            public string get(string pName, string defaultRes)
            {
                string s = defaultRes;
                // The default comes back only when the key is missing; a key that is present
                // returns its stored text, even if that text is empty.
                if (!dati.TryGetValue(pName, out s)) return defaultRes;
                return (s);
            }
            /// <summary>
            /// A missing or unparsable entry reads as 0.0.
            /// </summary>
            public double get(string pName) { return get(pName, 0.0); }
            public double get(string pName, double defaultRes)
            {
                string ss = "";
                double res = defaultRes;
                if (!dati.TryGetValue(pName, out ss)) return defaultRes;
                // double.TryParse uses the current culture, the same one the double set overload
                // writes with, so "1,5" reads as 1.5 where the decimal separator is a comma; text
                // that does not parse gives the default instead of an error.
                if (!double.TryParse(ss, out res)) return defaultRes;
                return res;
            }
            public bool get(string pName, bool defaultRes)
            {
                string ss = "";
                bool res = defaultRes;
                if (!dati.TryGetValue(pName, out ss)) return defaultRes;
                // bool.TryParse ignores letter case, so it reads back the "True" and "False" text
                // that set writes; any other text gives the default.
                if (!bool.TryParse(ss, out res)) return defaultRes;
                return res;
            }

            public void set(string pName, string defaultValue)
            {
                // A new key is added and an existing one is overwritten, so calling set twice with
                // the same name does not throw.
                if (!dati.Keys.Contains(pName))
                    dati.Add(pName, defaultValue);
                else
                    dati[pName] = defaultValue;
            }
            public void set(string pName, double defaultValue)
            {
                // Written with the current culture's ToString, the same culture that get uses to
                // parse it back.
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

            public void save(string path)
            {
                // Creates or overwrites the file and writes a block: "Nome {", then one "
                // key=value" line per entry, then "}".
                StreamWriter sw = new StreamWriter(path);
                sw.WriteLine(Nome + " {");
                foreach (var v in dati)
                {
                    sw.WriteLine(" " + v.Key + "=" + v.Value);
                }
                sw.WriteLine("}");
                sw.Close();
            }
        }
    }

    //classe generica per disegnare una polilinea di punti
    public class polyline2D
    {
        /// <summary>
        /// One drawing step: cod selects the kind, p1 and p2 hold two numbers, and steps that take
        /// one number store it in p1 and set p2 to 0.
        /// </summary>
        public struct op
        {
            public string cod;
            public double p1;
            public double p2;
            public op(string cod, double x, double y)
            {
                this.cod = cod;
                this.p1 = x;
                this.p2 = y;
            }
            public op(string cod, double p)
            {
                this.cod = cod;
                this.p1 = p;
                this.p2 = 0;
            }
            public op(string cod)
            {
                this.cod = cod;
                this.p1 = 0;
                this.p2 = 0;
            }
            public override string ToString()
            {
                // SP, LP and AP print both numbers, AR and AA print only p1, and any other code,
                // such as CL, prints on its own; for example new op("LP", 1, 2) gives "LP(1,2)".
                if (cod.Equals("SP") || cod.Equals("LP") || cod.Equals("AP")) return (cod + "(" + p1.ToString() + "," + p2.ToString() + ")");
                if (cod.Equals("AR") || cod.Equals("AA")) return (cod + "(" + p1.ToString() + ")");
                return cod;
            }
        }
        /// <summary>
        /// Steps are kept in the order they were added, and the only constructor adds an SP step
        /// first.
        /// </summary>
        public List<op> ops = new List<op>();

        //costruttore
        public polyline2D(point2D startpoint)
        {
            ops.Add(new op("SP", startpoint.x, startpoint.y));
        }

        //metodi
        public void LinePoint(point2D pt)
        {
            ops.Add(new op("LP", pt.x, pt.y));
        }
        public void ArcPoint(point2D pt)
        {
            ops.Add(new op("AP", pt.x, pt.y));
        }
        public void ArcRadius(double radius)
        {
            ops.Add(new op("AR", radius));
        }
        public void ArcAngle(double angle)
        {
            ops.Add(new op("AA", angle));
        }
        public void Close()
        {
            ops.Add(new op("CL"));
        }

        //restituisce il numero di punti
        public int getNum() { return ops.Count(); }
        /// <summary>
        /// The getters take 1-based positions, so getOp(1) returns the starting SP; getRadius and
        /// getAngle both read p1 and do not look at the step's code.
        /// </summary>
        public string getOp(int i) { return ops[i - 1].cod; }
        public point2D getPoint(int i) { return new point2D(ops[i - 1].p1, ops[i - 1].p2); }
        public double getRadius(int i) { return ops[i - 1].p1; }
        public double getAngle(int i) { return ops[i - 1].p1; }

        //overload
        public override string ToString()
        {
            // Joins the steps with ';' and adds no trailing separator: a start at (0,0),
            // LinePoint(10,0), ArcRadius(5) and Close give "SP(0,0);LP(10,0);AR(5);CL".
            string s = "";
            for (int i = 1; i <= ops.Count; i++)
            {
                s += ops[i - 1].ToString();
                if (i < ops.Count) s += ";";
            }
            return s;
        }
    }
}
