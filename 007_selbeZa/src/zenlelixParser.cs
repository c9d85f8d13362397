/*
 * Resolves dotted variable references such as Entity.Property, Entity.Sub.Property, List.X,
 * App.Name or Sum.Prop against a csiComponent and returns their values as display strings. It also
 * handles optional suffixes for decimals ($n), scientific notation ($E), currency sums ($C), list
 * transforms and a 1-based column (|n). A parser instance keeps state between calls: the current
 * entity type in ot_type and a name-to-record-index map in objects. setObject, setCurrent, List.X
 * and every resolved variable change that state, so a later one-token variable reads from whatever
 * type an earlier call left behind. The parser also holds a one- or two-clause filter that it
 * renders as a SQL-like string, plus a hierarchy filter string that Sum passes on to the
 * component. On top of this it evaluates simple conditions, replaces {var} placeholders in text
 * and substitutes variables inside arithmetic expressions, while static helpers build a fresh
 * parser for each call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace selbeZa
{
    /// <summary>
    /// Never share one instance between unrelated resolutions: each call can reassign ot_type, the
    /// objects map and, on the three-token path of parse_var2, even the component itself.
    /// </summary>
    public class csiParser
    {
        /// <summary>
        /// Source of all types, records and statistics. setObject and setComponent replace it, and
        /// so does the three-token path of parse_var2, which sets it to the sub-object's component.
        /// </summary>
        private csiComponent component;
        /// <summary>
        /// Maps an entity name, as returned by objectName or passed to setCurrent, to the 1-based
        /// record index treated as current for it. When a name is missing, parse_var falls back to
        /// record 1 and parse_var2 falls back to the component's current object.
        /// </summary>
        private Dictionary<String, int> objects;
        /// <summary>
        /// Type of the current entity. 0 means none, and getCsiTypeByName returns 0 for unknown
        /// names.
        /// </summary>
        private int ot_type = 0;
        /// <summary>
        /// Record index of the object last given to setObject, and 0 before that. The Sum branches
        /// and the converter lookups in parse_var2 fetch objects at this index, not at the per-name
        /// index held in objects.
        /// </summary>
        private int index = 0;
        private csiObject csiObj = null;
        /// <summary>
        /// Name of the first filter clause. An empty name means no filter at all: getFilter returns
        /// "" and andFilter fills the first clause instead of the second.
        /// </summary>
        private string filterPropName = "";
        private string filterPropValue = "";
        private string filterPropName2 = "";
        private string filterPropValue2 = "";
        /// <summary>
        /// Operators are inserted verbatim between name and value by getFilter. filterOp belongs to
        /// the first clause and filterOp2 to the second.
        /// </summary>
        private string filterOp = "=";
        private string filterOp2 = "=";
        /// <summary>
        /// Hierarchy filter. When it is non-empty, the Sum branches pass it as a third argument to
        /// getStatisticData.
        /// </summary>
        private string filterG = "";

        /// <summary>
        /// With no object set, ot_type is 0, so one-token and three-token variables come back
        /// unchanged until a type has been chosen.
        /// </summary>
        public csiParser(csiComponent component)
        {
            this.component = component;
            this.objects = new Dictionary<string, int>();
        }

        public csiParser(csiObject obj)
        {
            this.component = obj.component;
            this.objects = new Dictionary<string, int>();
            this.setObject(obj);
        }

        /// <summary>
        /// Makes obj the current object: the parser adopts its component, type and index, and
        /// records that index under the object's name, replacing any earlier entry. Lookups of that
        /// entity name then land on this record.
        /// </summary>
        public void setObject(csiObject obj)
        {
            this.component = obj.component;
            this.csiObj = obj;

            this.ot_type = obj.csiType();
            this.index = obj.index;

            string obj_name = this.csiObj.objectName();
            if (!this.objects.ContainsKey(obj_name))
                this.objects.Add(obj_name, this.index);
            else
                this.objects[obj_name] = this.index;
        }

        /// <summary>
        /// Only the component is swapped. ot_type and the objects map are left as they were, even
        /// though they came from the previous component.
        /// </summary>
        public void setComponent(csiComponent component)
        {
            this.component = component;
        }

        //Imposta il tipo di oggetto corrente e restituisce il precedente
        public int setTypeObj(int new_ot_type)
        {
            // Returning the old value lets a caller restore the previous type after a temporary
            // switch.
            int old_ot_type = this.ot_type;
            this.ot_type = new_ot_type;
            return old_ot_type;
        }

        //Restituisce il tipo di oggetto corrente (usato in estensioni)
        public int getTypeObj()
        {
            return this.ot_type;
        }

        //Elimina filtro
        public void clearFilter()
        {
            // Only names and values are cleared, while filterOp and filterOp2 keep their old
            // values. For example, after andFilterOp(..., "LIKE") and clearFilter, a later
            // two-argument andFilter still renders its second clause with LIKE, because it never
            // touches filterOp2.
            this.filterPropName = "";
            this.filterPropValue = "";
            this.filterPropName2 = "";
            this.filterPropValue2 = "";
        }

        //Elimina filtro gerarchia
        public void clearFilterG()
        {
            // With an empty hierarchy filter, Sum asks for unfiltered statistics.
            this.filterG = "";
        }

        //Imposta filtro gerarchia
        public void setFilterG(string filter)
        {
            this.filterG = filter;
            return ;
        }

        //Restituisce filtro gerarchia
        public string getFilterG()
        {
            return this.filterG;
        }

        //Imposta filtro
        public void setFilter(string propName, string propValue)
        {
            // This overload always resets the first-clause operator to "=", discarding any
            // operator set earlier.
            this.filterOp = "=";
            this.filterPropName = propName;
            this.filterPropValue = propValue;
        }

        //Imposta filtro con operatore
        public void setFilterOp(string propName, string propValue, string Op)
        {
            this.filterOp = Op;
            this.filterPropName = propName;
            this.filterPropValue = propValue;
        }

        //Imposta filtro
        public void setFilter(string filter)
        {
            // The operator is detected in a fixed order: ">=" and "<=" are tried before ">" and
            // "<", so "H>=5" becomes name "H", operator ">=" and value "5" instead of being split
            // at '>'. "=" is tried before " LIKE ", so a LIKE filter whose value contains '=' is
            // split at the '='.
            string[] tokens = null;
            if (filter.IndexOf(">=") != -1)
            {
                filterOp = ">=";
                int p2 = filter.IndexOf(">=");
                tokens = new string[2];
                tokens[0] = filter.Substring(0, p2);
                tokens[1] = filter.Substring(p2 + 2, filter.Length - p2 - 2);
            }
            else if (filter.IndexOf("<=") != -1)
            {
                filterOp = "<=";
                int p2 = filter.IndexOf("<=");
                tokens = new string[2];
                tokens[0] = filter.Substring(0, p2);
                tokens[1] = filter.Substring(p2 + 2, filter.Length - p2 - 2);
            }
            else if (filter.IndexOf('>') != -1)
            {
                filterOp = ">";
                tokens = filter.Split('>');
            }
            else if (filter.IndexOf('<') != -1)
            {
                filterOp = "<";
                tokens = filter.Split('<');
            }
            else if (filter.IndexOf('=') != -1)
            {
                filterOp = "=";
                tokens = filter.Split('=');
            }
            else if (filter.IndexOf(" LIKE ") != -1)
            {
                filterOp = "LIKE";
                tokens = filter.Split(new string[] { " LIKE " }, StringSplitOptions.None);
            }

            // The clause is stored only when the split gives exactly two parts. For "a>b>c" the
            // split gives three parts, so the name and value keep their previous contents even
            // though filterOp has already been changed.
            if (tokens.Length == 2)
            {
                filterPropName = tokens[0];
                filterPropValue = tokens[1];
                // Single quotes around the value are stripped, so "Tipo='A'" gives value "A".
                // Nothing is trimmed, though: "Tipo = 'A'" gives name "Tipo " and value " 'A'",
                // which starts with a space and keeps its quotes.
                if ((filterPropValue[0] == '\'') && (filterPropValue[filterPropValue.Length - 1] == '\''))
                    filterPropValue = tokens[1].Substring(1, tokens[1].Length - 2);
            }
        }

        //Imposta un secondo filtro (che unisce il primo)
        public void andFilter(string propName, string propValue)
        {
            // If no first clause exists, the pair becomes the first clause with operator "=".
            // Otherwise it overwrites the second clause, and filterOp2 keeps whatever value it
            // had.
            if (this.filterPropName.Equals(""))
            {
                setFilter(propName, propValue);
            }
            else
            {
                this.filterPropName2 = propName;
                this.filterPropValue2 = propValue;
            }
        }

        //Imposta un secondo filtro con operatore(che unisce il primo)
        public void andFilterOp(string propName, string propValue, string Op)
        {
            // Same as andFilter, except that Op is also stored, in filterOp2 when a first clause
            // exists and in filterOp otherwise.
            if (this.filterPropName.Equals(""))
            {
                setFilterOp(propName, propValue, Op);
            }
            else
            {
                this.filterPropName2 = propName;
                this.filterPropValue2 = propValue;
                this.filterOp2 = Op;
            }
        }

        //Imposta un secondo filtro (che unisce il primo)
        public void andFilter(string filter)
        {
            // Only "=" and " LIKE " are recognised here. The parsed operator is written to
            // filterOp first and then passed on to andFilterOp.
            string[] tokens = null;

            if (filter.IndexOf('=') != -1)
            {
                filterOp = "=";
                tokens = filter.Split('=');
            }
            else if (filter.IndexOf(" LIKE ") != -1)
            {
                this.filterOp = "LIKE";
                tokens = filter.Split(new string[] { " LIKE " }, StringSplitOptions.None);
            }

            // The first and last characters of the value are always dropped, on the assumption
            // that the value is quoted: "T='A'" gives value "A".
            if (tokens.Length == 2)
                this.andFilterOp(tokens[0], tokens[1].Substring(1, tokens[1].Length - 2), this.filterOp);
        }

        //Restituisce primo filtro - proprietà
        public string getFilterName()
        {
            return this.filterPropName;
        }

        //Restituisce primo filtro - valore
        public string getFilterValue()
        {
            return this.filterPropValue;
        }

        //Restituisce secondo filtro - proprietà
        public string getFilterName2()
        {
            return this.filterPropName2;
        }

        //Restituisce secondo filtro - valore
        public string getFilterValue2()
        {
            return this.filterPropValue2;
        }

        //Restituisce il filtro (per filtri semplici vedi sopra)
        public string getFilter()
        {
            // Builds "name op value", followed by " AND name2 op2 value2" when a second clause
            // exists. Values are used as they are only when they already contain a quote, and in
            // the two-clause case both must contain one; otherwise every value is wrapped in
            // single quotes. For example, name "H", operator ">" and value "5" give "H > '5'".
            if (!this.filterPropName.Equals("") &&
                !this.filterPropName2.Equals(""))
            {
                if ((this.filterPropValue != null) && (this.filterPropValue.Contains("'")) &&
                    (this.filterPropValue2 != null) && (this.filterPropValue2.Contains("'")))
                    return this.filterPropName + " " + this.filterOp + " " + this.filterPropValue +
                        " AND " + this.filterPropName2 + " " + this.filterOp2 + " " + this.filterPropValue2;
                else
                    return this.filterPropName + " " + this.filterOp + " '" + this.filterPropValue +
                        "' AND " + this.filterPropName2 + " " + this.filterOp2 + " '" + this.filterPropValue2 + "'";
            }
            else if (!this.filterPropName.Equals(""))
            {
                if ((this.filterPropValue != null) && (this.filterPropValue.Contains("'")))
                    return this.filterPropName + " " + this.filterOp + " " + this.filterPropValue;
                else
                    return this.filterPropName + " " + this.filterOp + " '" + this.filterPropValue + "'";
            }
            else
            {
                // A second clause on its own is ignored when the first name is empty.
                return "";
            }
        }

        /*Imposta l'oggetto corrente per la connessione oggetto-parser
         * objName è il nome da associare all'oggetto
         * current è l'indice dell'elemento corrente che deve essere usato.
         */
        public bool setCurrent(string objName, int current)
        {
            // ot_type is set from objName before anything else, so an unknown name returns false
            // and also clears the current type. A name already in the map accepts only indices
            // from 1 to getDataCount, and out-of-range values return false and keep the old index.
            // A new name is added without any range check: with 5 records, setCurrent("X", 7)
            // fails if X is already known but stores 7 if it is not.
            int old_current_index = 0;

            this.ot_type = this.component.getCsiTypeByName(objName);
            if (this.ot_type == 0)
                return false;

            if (this.objects.TryGetValue(objName, out old_current_index))
            {
                if ((current >= 1) && (current <= this.component.getDataCount(this.ot_type)))
                    this.objects[objName] = current;
                else
                    return false;
            }
            else
            {
                this.objects.Add(objName, current);
            }

            return true;
        }

        /*Risolve una variabile a livello di testo
         Esempi:
         - Testo -> Testo (statico)
         - Account.Name -> Csi (per esempio il nome dell'account)
         - Provini.Count -> 9
         - Area.Altezza -> 0 (perchè il pvement non ha come proprietà l'altezza)
         - Pavement.Altezza -> Prova per la tesi (perchè la proprietà è memorizzata nella sotto registrazione alfanumerica)
         */

        public string parse_var(string var)
        {
            // Convenience overload that passes bInit as true to getObject.
            return this.parse_var(var, true);
        }

        //bInit -> setta l'oggetto corrente al primo record
        public string parse_var(string var, bool bInit)
        {
            // This local shadows the index field. It stays 0 except on the three-token path, where
            // it holds the property's index on the sub-object, and -1 there means the sub-object
            // has no such declared property.
            int index = 0;
            short decimalPlaces = -1;

            csiObject obj = null;
            csiObject attCsiObj = null;

            String curEntity;
            String curProp;

            string[] tokens = var.Split('.');

            // List.X sets ot_type to type X and returns "", so the one-token variables that follow
            // resolve against X. For an unregistered X, ot_type becomes 0 and the text comes back
            // unchanged.
            if ((tokens.Length == 2) && (tokens[0].Equals("List")))
            {
                this.ot_type = this.component.getCsiTypeByName(tokens[1]);
                if (this.ot_type > 0) //Lista
                {
                    return "";
                }
                else
                { //Tipo non registrato
                    return var;
                }
            }
            else if ((tokens.Length == 2) && (tokens[0].Equals("App")))
            {
                // App.Filename and App.Filename1 ask the component for active file names 0 and 1.
                // Any other App member is returned as written.
                if (tokens[1].Equals("Name"))
                {
                    return this.component.AppName;
                }
                else if (tokens[1].Equals("Filename"))
                {
                    return this.component.getActiveFileName(0);
                }
                else if (tokens[1].Equals("Filename1"))
                {
                    return this.component.getActiveFileName(1);
                }
                else
                {
                    return var;
                }
            }
            else if ((tokens.Length == 2) && (tokens[0].Equals("Document")))
            {
                if (tokens[1].Equals("Author"))
                {
                    return this.component.DocumentAuthor;
                }
                else
                {
                    return var;
                }

            }
            else if ((tokens.Length == 2) && (tokens[0].Equals("Sum")))
            { 
                // Sum works on the current type left by an earlier call, such as List.X, and needs
                // ot_type greater than 0. Only a three-element statistics result is used, and
                // element [1] becomes the value. If getStatisticData returns null, control leaves
                // this branch and continues into the generic two-token path with "Sum" as the
                // entity name.
                if (this.ot_type > 0)
                {
                    curProp = tokens[1];

                    double[] result;
                    if (this.getFilterG().Equals(""))
                        result = this.component.getStatisticData(this.ot_type, curProp);
                    else
                        result = this.component.getStatisticData(this.ot_type, curProp, this.getFilterG());

                    if (result != null)
                    {
                        if (result.Length == 3)
                        {
                            var = result[1].ToString();
                            // The converter attribute comes from the object at the index field,
                            // the one set by setObject, not from any per-name current record.
                            obj = this.component.getObject(this.ot_type, this.index);

                            string converter = obj.getConverterAttribute(curProp);
                            if (converter != null)
                            {
                                if (converter.Contains("edsLibraryDoubleConverter"))
                                {
                                    var = edsLibraryDoubleConverter.ConvertTo(curProp, var);
                                }
                            }
                            return var;
                        }
                        else
                        {
                            return var;
                        }
                    }
                }
                else 
                {
                    return var;
                }
            }
            else if (tokens.Length != 2 && this.ot_type == 0)
            {
                return var;
            }

            // A bare property name refers to the current type. The entity name comes from the
            // component's object for that type, and that name is then used to find the current
            // record in objects.
            if (tokens.Length == 1)
            {
                curEntity = this.component.getObject(this.ot_type).objectName();
                curProp = tokens[0];
            }
            else if (tokens.Length == 2)
            {
                // A trailing "$n" is cut from the property, so "Area.Altezza$2" reads property
                // "Altezza". The entity's type is stored in ot_type and stays there after the
                // call.
                curEntity = tokens[0];
                curProp = tokens[1];

                //Vedo se contiene il delimitatore dei decimali (a seguire)
                int p2 = curProp.IndexOf('$');
                if (p2 > -1)
                {

                    Int16.TryParse(curProp.Substring(p2 + 1, curProp.Length - p2 - 1), out decimalPlaces);

                    curProp = curProp.Substring(0, p2);
                }

                this.ot_type = this.component.getCsiTypeByName(curEntity);
                if (this.ot_type == 0)
                    return var;
            }
            else if (tokens.Length == 3)
            {
                // Entity.Sub.Prop takes the entity's current record (record 1 if none is
                // registered), reads its property object Sub, and then resolves Prop on Sub's own
                // type. Before that, Sub's index is registered under Sub's name so the lookup
                // below finds that record.
                curEntity = tokens[0];
                string attCsiCurEntity = tokens[1];

                this.ot_type = this.component.getCsiTypeByName(curEntity);
                if (this.ot_type == 0)
                    return var;

                //Imposta oggetto
                int current = 1;
                if (!this.objects.TryGetValue(curEntity, out current))
                    current = 1;

                //Prelevo l'oggetto
                obj = this.component.getObject(this.ot_type, current);
                if (obj == null)
                    return var;

                //Prelevo il sotto oggetto
                attCsiObj = (csiObject)obj.getPropertyObject(attCsiCurEntity);
                if (attCsiObj == null)
                    return var;

                curEntity = attCsiObj.objectName();
                curProp = tokens[2];

                this.ot_type = this.component.getCsiTypeByName(curEntity);
                if (this.ot_type == 0)
                    return var;

                //Devo impostare la correntè su entità x e passare su y
                //x.setCurrent(y)
                this.setCurrent(curEntity, attCsiObj.index);
                index = attCsiObj.getPropertyIndex(curProp);
            }
            else
            {
                return var;
            }

            // Count returns the number of records of the type for any entity, so a real property
            // named Count cannot be read through this path.
            if (curProp.Equals("Count"))
            {
                var = this.component.getDataCount(this.ot_type).ToString();
                return var;
            }
            //Risolvo variabile
            int current_index = 1;
            if (!this.objects.TryGetValue(curEntity, out  current_index))
                current_index = 1;

            obj = this.component.getObject(this.ot_type, current_index, bInit);
            if (obj == null)
                return var;

            // The value is looked up in order: a declared property through getVarS, then the
            // parameter of the type-208 sub-object when index is -1, and finally the component's
            // extended property. If the property has a known type, the value is then read again,
            // through getVarS for DateTime and through getPropertyValue for anything else, and the
            // converter is applied last.
            try
            {
                if (obj.getPropertyIndex(curProp) != -1)
                {
                    var = obj.getVarS(curProp);
                }
                else if (index == -1 && ot_type == 208)
                {
                    //Nuova sintassi --> non c'è + fiddle su tipologie
                    var = ((csiTipologia)attCsiObj).getParameterS(curProp);
                }
                else
                {
                    var = this.component.getExtendedProperty(obj, curProp, "");
                }

                // For typed properties this rereading overrides the value obtained above.
                if (obj.getPropertyType(curProp) != null)
                {
                    if (obj.getPropertyType(curProp).FullName.Equals("System.DateTime"))
                    {
                        var = obj.getVarS(curProp);
                    }
                    else
                    {
                        var = obj.getPropertyValue(curProp);
                    }
                }

                string converter = obj.getConverterAttribute(curProp);
                if (converter != null)
                {

                    if (converter.Contains("edsLibraryDoubleConverter"))
                    {
                        var = edsLibraryDoubleConverter.ConvertTo(curProp, var);

                    }
                    else if (converter.Contains("edsBooleanConverter"))
                    {
                        var = edsBooleanConverter.ConvertTo(curProp, var);
                    }
                }
            }
            catch (Exception ex)
            {
                if (obj != null)
                    this.component.addWarning("Parser(" + curEntity + "." + curProp + "): " + ex.Message);
                else
                    this.component.addWarning("Parser: " + ex.Message);
            }

            return var;
        }

        /// <summary>
        /// Extended resolver used by parse_text, parse_condition and resolveExpression. It adds
        /// App.SimulationTime, Sum formats ($C, $E, $n), property suffixes ($E, $n, $Point3D2XY,
        /// $dlist, |column) and reads values from a csiDataRow. When the entity is not in objects,
        /// the current record comes from the component's current object, and a current index of 0
        /// gives "".
        /// </summary>
        public string parse_var2(string var)
        {
            int index = 0;
            // decimalPlaces is -1 when no format is given and 100 for scientific notation. column
            // is a 1-based field number, with -1 meaning none. trasform names an optional
            // post-processing step run at the end.
            short decimalPlaces = -1;
            short column = -1;

            String trasform = "";

            csiObject obj = null;
            csiObject attCsiObj = null;

            String curEntity;
            String curProp;
            csiDataRow row = null;

            string[] tokens = var.Split('.');

            if ((tokens.Length == 2) && (tokens[0].Equals("List")))
            {
                this.ot_type = this.component.getCsiTypeByName(tokens[1]);
                if (this.ot_type > 0) //Lista
                {
                    return "";
                }
                else
                { //Tipo non registrato
                    return var;
                }
            }
            else if ((tokens.Length == 2) && (tokens[0].Equals("App")))
            {
                if (tokens[1].Equals("Name"))
                {
                    return this.component.AppName;
                }
                else if (tokens[1].Equals("Filename"))
                {
                    return this.component.getActiveFileName(0);
                }
                else if (tokens[1].Equals("Filename1"))
                {
                    return this.component.getActiveFileName(1);
                }
                else if (tokens[1].Equals("SimulationTime"))
                {
                    // SimulationTime reads record 1 of the simulation type, casts it to
                    // csiSimulazione and formats DataCorrente as a short time. If there is no such
                    // object, it returns "".
                    Object oSimulation = this.component.getObject(this.component.getSimulationType(), 1);
                    if (oSimulation != null)
                    {
                        csiSimulazione simulation = (csiSimulazione)oSimulation;
                        return simulation.DataCorrente.ToShortTimeString();
                    }
                    else
                        return "";
                }
                else
                {
                    return var;
                }
            }
            else if ((tokens.Length == 2) && (tokens[0].Equals("Document")))
            {
                if (tokens[1].Equals("Author"))
                {
                    return this.component.DocumentAuthor;
                }
                else
                {
                    return var;
                }
            }
            else if ((tokens.Length == 2) && (tokens[0].Equals("Sum")))
            {
                bool bSum_C = false;

                if (this.ot_type > 0)
                {
                    curProp = tokens[1];

                    //Vedo se contiene il delimitatore dei decimali

                    int n = curProp.IndexOf('$');
                    // Recognised suffixes: "$C" switches to the currency converter, "$E" to
                    // scientific notation (100), and "$3" means three decimals. A suffix that does
                    // not parse as an Int16 leaves decimalPlaces at 0, because TryParse writes 0
                    // when it fails.
                    if (n > -1)
                    {
                        if (curProp.ToUpper().EndsWith("$C"))
                        {
                            bSum_C = true;
                            decimalPlaces = 2;

                            curProp = curProp.Substring(0, n);
                        }
                        else if (curProp.ToUpper().EndsWith("$E"))
                        {
                            decimalPlaces = 100;
                            curProp = curProp.Substring(0, n);
                        }
                        else
                        {
                            Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out decimalPlaces);
                            curProp = curProp.Substring(0, n);
                        }
                    }

                    //Somme
                    double[] result;
                    if (this.getFilterG().Equals(""))
                        result = this.component.getStatisticData(this.ot_type, curProp);
                    else
                        result = this.component.getStatisticData(this.ot_type, curProp, this.getFilterG());

                    if (result != null)
                    {
                        if (result.Length == 3)
                        {
                            var = result[1].ToString();
                            obj = this.component.getObject(this.ot_type, this.index);

                            // "$C" returns straight away through the currency converter, whatever
                            // converter attribute the property declares.
                            if (bSum_C)
                            {
                                var = edsLibraryValutaConverter.ConvertTo(curProp, var);
                                return var;
                            }

                            string converter = obj.getConverterAttribute(curProp);
                            if (converter != null)
                            {
                                if (converter.Contains("edsLibraryDoubleConverter"))
                                {

                                    // An explicit format is applied only when the property's
                                    // converter is edsLibraryDoubleConverter; with any other
                                    // converter, or with none, the "$n" or "$E" suffix has no
                                    // effect. With a sum of 3.14159 and "$3", the result is
                                    // "3.142", using the current culture's decimal separator.
                                    if (decimalPlaces > -1)
                                    {
                                        if (decimalPlaces == 100)
                                        { //Notazione scientifica
                                            var = result[1].ToString("E");
                                        }
                                        else
                                        { //Esempio: decimalPLaces = 3 -> 0.000
                                            string decimals = "";
                                            for (int i = 1; i <= decimalPlaces; i++)
                                                decimals += "0";

                                            var = result[1].ToString("0." + decimals);
                                        }
                                    }
                                    else
                                    {
                                        var = edsLibraryDoubleConverter.ConvertTo(curProp, var);
                                    }
                                }
                                else if (converter.Contains("edsLibraryValutaConverter"))
                                {
                                    var = edsLibraryValutaConverter.ConvertTo(curProp, var);
                                }
                                else if (converter.Contains("edsLibraryDoubleCultureConverter"))
                                {
                                    var = edsLibraryDoubleCultureConverter.ConvertTo(curProp, var);
                                }
                            }
                            return var;
                        }
                        else
                        {
                            return var;
                        }
                    }
                }
                else
                {
                    return var;
                }
            }
            else if (tokens.Length != 2 && this.ot_type == 0)
            {
                return var;
            }

            // Only this one-token path supports the $Point3D2XY and $dlist transforms. "$E" is
            // matched case-insensitively and the transform names case-sensitively. When a '$' is
            // present the '|' column marker is not looked for, so a variable cannot carry both.
            if (tokens.Length == 1)
            {
                curEntity = this.component.getObject(this.ot_type).objectName();
                curProp = tokens[0];

                //Vedo se contiene il delimitatore dei decimali 
                int n = curProp.IndexOf('$');
                if (n > -1)
                {
                    if (curProp.ToUpper().EndsWith("$E"))
                    {
                        decimalPlaces = 100;
                    }
                    else if (curProp.EndsWith("$Point3D2XY"))
                    {
                        trasform = "Point3D2XY";
                    }
                    else if (curProp.EndsWith("$dlist"))
                    {
                        trasform = "dlist";
                    }
                    else
                    {
                        Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out decimalPlaces);
                    }

                    curProp = curProp.Substring(0, n);
                }
                else
                {
                    //colonna
                    n = curProp.IndexOf('|');
                    if (n > -1)
                    {
                        Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out column);
                        curProp = curProp.Substring(0, n);
                    }
                }
            }
            else if (tokens.Length == 2) //Entità.Proprietà
            {
                // Same suffix handling as the one-token path, without the transforms. The entity's
                // type replaces ot_type and stays there after the call.
                curEntity = tokens[0];
                curProp = tokens[1];

                //Vedo se contiene il delimitatore dei decimali
                int n = curProp.IndexOf('$');
                if (n > -1)
                {
                    if (curProp.ToUpper().EndsWith("$E"))
                    {
                        decimalPlaces = 100;
                    }
                    else
                    {
                        Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out decimalPlaces);
                    }
                    curProp = curProp.Substring(0, n);
                }
                else
                {
                    //colonna
                    n = curProp.IndexOf('|');
                    if (n > -1)
                    {
                        Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out column);
                        curProp = curProp.Substring(0, n);
                    }
                }

                this.ot_type = this.component.getCsiTypeByName(curEntity);
                if (this.ot_type == 0)
                    return var;
            }
            else if (tokens.Length == 3) //Tipologia.Punti.X
            {
                // Same sub-object walk as in parse_var, except that the parser also switches to
                // the sub-object's component, and that switch persists for every later call on
                // this instance.
                curEntity = tokens[0];
                string attCsiCurEntity = tokens[1];

                this.ot_type = this.component.getCsiTypeByName(curEntity);
                if (this.ot_type == 0)
                    return var;

                //Imposta oggetto
                int current = 1;
                if (!this.objects.TryGetValue(curEntity, out current))
                    current = 1;

                //Prelevo l'oggetto
                obj = this.component.getObject(this.ot_type, current);
                if (obj == null)
                    return var;

                //Prelevo il sotto oggetto
                attCsiObj = (csiObject)obj.getPropertyObject(attCsiCurEntity);
                if (attCsiObj == null)
                    return var;

                this.component = attCsiObj.component;

                curEntity = attCsiObj.objectName();
                curProp = tokens[2];

                //Vedo se contiene il delimitatore dei decimali
                int n = curProp.IndexOf('$');
                if (n > -1)
                {
                    if (curProp.ToUpper().EndsWith("$E"))
                    {
                        decimalPlaces = 100;
                    }
                    else
                    {
                        Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out decimalPlaces);
                    }
                    curProp = curProp.Substring(0, n);
                }
                else
                {
                    //colonna
                    n = curProp.IndexOf('|');
                    if (n > -1)
                    {
                        Int16.TryParse(curProp.Substring(n + 1, curProp.Length - n - 1), out column);
                        curProp = curProp.Substring(0, n);
                    }

                }

                this.ot_type = this.component.getCsiTypeByName(curEntity);
                if (this.ot_type == 0)
                    return var;

                //Devo impostare la correntè su entità x e passare su y
                //x.setCurrent(y)
                this.setCurrent(curEntity, attCsiObj.index);
                index = attCsiObj.getPropertyIndex(curProp);
            }
            else
            {
                return var;

            }

            // Count returns the type's record count, as in parse_var.
            if (curProp.Equals("Count"))
            {
                var = this.component.getDataCount(this.ot_type).ToString();
                return var;
            }


            //Risolvo variabile
            int current_index = 1;
            // With no registered record, the component's current object for the type is used. If
            // the resulting index is 0, the variable is treated as having no record and becomes
            // "".
            if (!this.objects.TryGetValue(curEntity, out  current_index))
                current_index = this.component.getCurrentObject(this.ot_type);

            if (current_index == 0)
                return "";

            // If the row cannot be read, the variable text is returned unchanged rather than a
            // warning being raised.
            try
            {
                row = this.component.getCsiDataRow(this.ot_type, current_index);
            }
            catch
            {
                return var;
            }

            if (row == null)
                return var;

            try
            {
                // An explicit decimal or scientific format reads the value as a double through
                // getD and skips every converter. For example, with a value of 1.5, "Altezza$2"
                // gives "1.50" in the current culture.
                if (decimalPlaces > -1)
                {

                    if (decimalPlaces == 100)
                    { //Notazione scientifica
                        var = row.getD(curProp).ToString("E");
                    }
                    else
                    { //Esempio: decimalPLaces = 3 -> 0.000
                        string decimals = "";
                        for (int i = 1; i <= decimalPlaces; i++)
                            decimals += "0";

                        var = row.getD(curProp).ToString("0." + decimals);
                    }
                }
                else
                {
                    // Without an explicit format, the text value comes from the row. If that
                    // throws, the code tries the alternate object properties of the object at the
                    // index field, and for type 208 it tries the parameter of the current record.
                    csiObject attObj = null;
                    if (index == -1 && ot_type == 208)
                    {
                        //Nuova sintassi --> non c'è + fiddle su tipologie
                        var = ((csiTipologia)attCsiObj).getParameterS(curProp);
                    }
                    else
                    {
                        try
                        {
                            var = row.getS(curProp);
                        }
                        catch
                        {
                            obj = this.component.getObject(this.ot_type, this.index, false);

                            if (obj != null)
                            {
                                attObj = obj.getAlternateObjectProperties();
                                if (attObj != null)
                                {
                                    var = attObj.getVarS(curProp);
                                    obj = attObj;
                                }
                                else if (ot_type == 208)
                                {
                                    //Nuova sintassi --> non c'è + fiddle su tipologie
                                    attCsiObj = this.component.getObject(this.ot_type, current_index, false);
                                    if (attCsiObj != null)
                                    {
                                        var = ((csiTipologia)attCsiObj).getParameterS(curProp);
                                    }
                                }
                            }
                        }
                    }

                    // Unless alternate properties supplied the value, converter attributes are
                    // read from the object at the index field, not at current_index.
                    if (attObj == null)
                        obj = this.component.getObject(this.ot_type, this.index, false);

                    if (obj == null)
                        return var;

                    string converter = obj.getConverterAttribute(curProp);

                    if (converter != null)
                    {

                        if (converter.Contains("edsLibraryDoubleConverter"))
                        {
                            // getDecimalAttribute returns -1 when no extra digits are declared,
                            // and then the plain converter overload is used.
                            int extraDigits = obj.getDecimalAttribute(curProp);
                            if (extraDigits == -1)
                            {
                                var = edsLibraryDoubleConverter.ConvertTo(curProp, var);
                            }
                            else
                            {
                                var = edsLibraryDoubleConverter.ConvertTo(curProp, var, extraDigits);
                            }
                        }
                        else if (converter.Contains("edsLibraryValutaConverter"))
                        {
                            var = edsLibraryValutaConverter.ConvertTo(curProp, var);
                        }
                        else if (converter.Contains("edsLibraryDoubleCultureConverter"))
                        {
                            var = edsLibraryDoubleCultureConverter.ConvertTo(curProp, var);
                        }
                        else if (converter.Contains("edsBooleanConverter"))
                        {
                            var = edsBooleanConverter.ConvertTo(curProp, var);
                        }
                        else if (converter.Contains("DateTimeConverter"))
                        {
                            // For DateTime-converted properties this specific literal is blanked.
                            if (var.Equals("01/01/0001"))
                                var = "";

                        }
                    }

                    // Fields are split on ':', ';' and ',', and column counts from 1: "3;4;5" with
                    // "|2" gives "4". A column beyond the field count keeps the whole value. "|0"
                    // gives index -1, so the exception is caught below, a warning is added and the
                    // unsplit value is kept.
                    if (column > -1)
                    {
                        char[] delimiters = { ':', ';', ',' };
                        string[] columns = var.Split(delimiters);
                        if (!columns.Equals(null))
                        {
                            if (column <= columns.Length)
                                var = columns[column - 1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (!row.Equals(null))
                    this.component.addWarning("Parser(" + curEntity + "." + curProp + "): " + ex.Message);
                else
                    this.component.addWarning("Parser: " + ex.Message);
            }

            // CRLF is reduced to a bare CR, the same line end that trasformStr uses.
            var = var.Replace("\r\n", "\r");

            // A transform can be set only on the one-token path.
            if (!trasform.Equals(""))
            {
                var = this.trasformStr(var, trasform);

            }
            return var;
        }


        //Parsing testo
        public String parse_text(String text)
        {
            // Placeholders are braces around word characters, '.', '$' and '|', so "{A B}" is left
            // alone. They are resolved in order of appearance, and because parse_var2 changes
            // ot_type, "{Area.Nome} {Codice}" reads Codice from Area. Replace substitutes every
            // identical occurrence at once, so later duplicates find nothing left to replace. A
            // variable that cannot be resolved comes back as its inner text: an unknown
            // "{Foo.Bar}" becomes "Foo.Bar".
            String formattedText = text;

            Regex regVar = new Regex(@"\{[\w|\.|\$]*\}");
            MatchCollection match = regVar.Matches(formattedText);

            for (int i = 1; i <= match.Count; i++)
            {
                string my_unparsed_token = match[i - 1].Value;
                formattedText = formattedText.Replace(my_unparsed_token, this.parse_var2(my_unparsed_token.Substring(1, my_unparsed_token.Length - 2)));
            }

            return formattedText;

        }

        /// <summary>
        /// Unknown transform names, and input that does not fit a transform, are returned
        /// unchanged.
        /// </summary>
        public string trasformStr(string value, string trasform)
        {
            string result = value;
            if (trasform.Equals("Point3D2XY"))
            {
                // Point3D2XY reads the values as x,y,z triples and writes numbered "n:\tx\ty"
                // lines, dropping z: "1,2,3;4,5,6" gives "1:\t1\t2\r2:\t4\t5\r". The number is (i
                // / 3) + 1, so i = 1 gives 1 and i = 4 gives 2. A value count that is not a
                // multiple of three leaves the input unchanged.
                char[] separators = new char[] { ',', ';' };
                string[] values = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (values.Equals(null) || values.Length < 3 || values.Length % 3 > 0)
                    return result;

                result = "";
                for (int i = 1; i <= values.Length; i += 3)
                {
                    result += ((i / 3) + 1).ToString() + ":\t" + values[i - 1] + "\t" + values[i] + "\r";
                }
            }
            else if (trasform.Equals("dlist"))
            {
                // dlist puts each comma- or semicolon-separated item on its own CR-terminated
                // line, with empty items removed.
                char[] separators = new char[] { ',', ';' };
                string[] values = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (values.Equals(null) || values.Length == 0)
                    return result;

                result = "";
                for (int i = 1; i <= values.Length; i++)
                {
                    result += values[i - 1] + "\r";
                }

            }

            return result;

        }

        //Setta la corrente
        public bool parse_assignment(string var, string value)
        {
            // Only "Entity.index" is supported, and it delegates to setCurrent. Convert.ToInt16
            // throws on non-numeric text or on values outside the Int16 range. The local ot_type
            // shadows the field, although setCurrent still updates the field.
            string[] tokens = var.Split('.');

            if (tokens.Length != 2)
                return false;

            string name = tokens[0];
            string prop = tokens[1];

            int ot_type = this.component.getCsiTypeByName(name);
            if (ot_type == 0)
                return false;

            if (prop.Equals("index"))
            {
                return this.setCurrent(name, Convert.ToInt16(value));
            }

            return false;
        }

        //Parsing condizione collegata
        public bool parse_conditionComplex(string condition)
        {
            // Only one AND or one OR is combined, and AND is tried first. "a AND b AND c" splits
            // into three parts, so the whole string goes to parse_condition. "a AND b OR c"
            // becomes "a" and "b OR c", with the second part handled as a single condition. Both
            // sides are always evaluated, so both affect ot_type.
            string[] tokens = condition.Split(new string[] { " AND " }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens != null && tokens.Length == 2)
            {
                bool result_left = this.parse_condition(tokens[0]);
                bool result_right = this.parse_condition(tokens[1]);

                return result_left && result_right;
            }

            tokens = condition.Split(new string[] { " OR " }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens != null && tokens.Length == 2)
            {
                bool result_left = this.parse_condition(tokens[0]);
                bool result_right = this.parse_condition(tokens[1]);

                return result_left || result_right;
            }

            return this.parse_condition(condition);
        }

        //Parsing condizione
        public bool parse_condition(string condition)
        {
            // op is the 1-based position of the first symbol, in list order, that occurs after
            // position 0. An operator at position 0 is not recognised, and the whole text is then
            // treated as a truth test.
            int op = 0;
            int symbol = 0;
            char[] separators = { '\'', '\"' };

            string[] symbols = { ">=", "<=", "<>", "=", "==", ">", "<" };

            for (int i = 1; i <= 7; i++)
            {
                symbol = condition.IndexOf(symbols[i - 1]);
                if (symbol > 0)
                {
                    op = i;
                    break;
                }
            }

            // The left side is resolved through parse_var2. The right side is used literally once
            // its surrounding quotes are removed. Whitespace is never trimmed: "Tipo='A'" gives
            // left "Tipo" and right "A".
            string left = condition;
            if (symbol > 0)
            {
                left = condition.Substring(0, symbol);
            }

            string right = "";
            // Operators 4, 6 and 7 are one character long and all others two, which decides where
            // the right side starts.
            if ((op == 4) || (op == 6) || (op == 7))
            {
                right = condition.Substring(symbol + 1, condition.Length - symbol - 1);
            }
            else
            {
                if (symbol > 0)
                {
                    right = condition.Substring(symbol + 2, condition.Length - symbol - 2);
                }
            }

            if (symbol > 0)
            {
                right = right.Trim(separators);
            }

            string leftVal = this.parse_var2(left);

            try
            {
                switch (op)
                {
                    case 0:
                        // With no operator, the value is true for "SI" or "TRUE" in any case, or
                        // for a number greater than 0. Any other text makes Convert.ToInt16 throw,
                        // and the catch below turns that into false.
                        return leftVal.ToUpper().Equals("SI") || leftVal.ToUpper().Equals("TRUE") ||
                                    (Convert.ToInt16(leftVal) > 0);
                    case 3: //"<>":
                        // The comparison is an ordinal, case-sensitive string compare of the
                        // resolved left value with the literal right side.
                        if (leftVal.Equals(right))
                            return false;
                        else
                            return true;
                    case 4: //"=":
                        if (leftVal.Equals(right))
                            return true;
                        else
                            return false;
                    case 5: //"==":
                        if (leftVal.Equals(right))
                            return true;
                        else
                            return false;
                    case 6://">":
                        // Both sides are parsed as doubles in the current culture. Text that is
                        // not numeric throws, and the result is false.
                        return (Convert.ToDouble(leftVal) > Convert.ToDouble(right));
                    case 7://"<":
                        return (Convert.ToDouble(leftVal) < Convert.ToDouble(right));
                }
            }
            catch
            {
                return false;
            }

            // Operator positions without a case, and the case where no case returned a value, end
            // here as false.
            return false;

        }

        /// <summary>
        /// A fresh parser has no current type, so one-token variables and Sum come back unchanged.
        /// Only App, Document, List and explicit two- or three-token paths resolve.
        /// </summary>
        public static string resolve(csiComponent component, string var)
        {
            csiParser q = new csiParser(component);
            return q.parse_var(var);
        }

        public static double resolveD(csiComponent component, string var)
        {
            csiParser q = new csiParser(component);
            return Convert.ToDouble(q.parse_var(var));
        }

        public static int resolveI(csiComponent component, string var)
        {
            csiParser q = new csiParser(component);
            return Convert.ToInt32(q.parse_var(var));
        }

        /// <summary>
        /// Only the exact, case-sensitive string "Si" counts as true, unlike the case-insensitive
        /// test in parse_condition.
        /// </summary>
        public static bool resolveB(csiComponent component, string var)
        {
            csiParser q = new csiParser(component);
            string sResult = q.parse_var(var);
            if (sResult != null)
            {
                if (sResult.Equals("Si")) return true;
            }
            return false;
        }

        /// <summary>
        /// The element is registered as the current record for its own name, and setCurrent also
        /// makes its type current. Tokens between spaces, brackets and + - * / are then checked
        /// with isTokenVar, and each token that passes is replaced in the expression by its value
        /// from parse_var2. The result is given to ExtMath.Evaluator. Any evaluation failure gives
        /// 0.
        /// </summary>
        public static double resolveExpression(csiComponent component, csiObject element, string expression)
        {
            double value = 0;

            csiParser q = new csiParser(component);
            q.setCurrent(element.objectName(), element.index);

            char[] delimiters = new char[] { ' ', '(', ')', '+', '-', '*', '/' };
            string[] tokens = expression.Split(delimiters);
            if (tokens.Equals(null))
                return value;

            for (int i = 1; i <= tokens.Length; i++)
            {
                if (tokens[i - 1].isTokenVar())
                {
                    string var_value = q.parse_var2(tokens[i - 1]);
                    expression = expression.Replace(tokens[i - 1], var_value);
                }
            }

            try
            {
                value = ExtMath.Evaluator.Evaluate(expression);
            }
            catch { }

            return value;
        }
    }
}
