/*
 * Resolves text placeholders against a zenlelixComponent, and evaluates simple conditions,
 * template text and arithmetic expressions built from those placeholders. A parser holds three
 * pieces of state: a current object type (ot_type), a map from object name to the record index it
 * is positioned on, and a default index. setObject, setCurrent, parse_assignment and the List form
 * of a variable change this state, and later calls to parse_var or parse_var2 read it, so the
 * order of calls matters. parse_var reads values through object properties and converters, while
 * parse_var2 reads them from data rows and understands formatting suffixes. parse_text,
 * parse_condition and resolveExpression all send their placeholders through parse_var2. The filter
 * methods only assemble filter text and a global filter; the global filter is passed on when Sum
 * statistics are requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace selbeZa
{
	/// <summary>
	/// Instances are stateful. The static helpers at the end create a fresh parser for each call,
	/// so those calls start with no current type and no positioned objects.
	/// </summary>
	public class zenlelixParser
	{
		/// <summary>
		/// Supplies type numbers, objects, data rows, record counts and statistics. parse_var2 may
		/// replace it with the component of an object reached through a three-part variable.
		/// </summary>
		zenlelixComponent component;
        /// <summary>
        /// Maps an object name to the 1-based record the parser is positioned on. A class missing
        /// from this map resolves to record 1 in parse_var, and to component.getCurrentObject in
        /// parse_var2.
        /// </summary>
        Dictionary<string, int> objects;
        zenlelixObject zenlelixObj;
        /// <summary>
        /// Current object type number, where 0 means none. Unqualified variables and Sum use it,
        /// and most lookups overwrite it as a side effect.
        /// </summary>
        int ot_type = 0;

        /// <summary>
        /// Record index from the last setObject. Sum, and the converter and fallback lookups in
        /// parse_var2, use this value rather than the entry in objects.
        /// </summary>
        int index = 0;
        /// <summary>
        /// First and second filter slots that getFilter assembles; an empty name marks a slot as
        /// unused.
        /// </summary>
        string filterPropName = "";
        string filterPropValue = "";
        string filterPropName2 = "";
        string filterPropValue2 = "";
        string filterOp = "=";
        string filterOp2 = "=";
        /// <summary>
        /// Extra filter text, forwarded to getStatisticData for Sum variables whenever it is not
        /// empty.
        /// </summary>
        string filterG = "";

		/// <summary>
		/// Starts with no current type and no positioned objects. Until setObject, setCurrent or a
		/// List variable runs, only qualified, App and Document variables resolve.
		/// </summary>
		public zenlelixParser(zenlelixComponent component)
		{
            this.component = component;
            objects = new Dictionary<string, int>();
		}

        /// <summary>
        /// Takes the component from the object, then positions the parser on that object.
        /// </summary>
        public zenlelixParser(zenlelixObject obj)
        {
            this.component = obj.component;
            objects = new Dictionary<string, int>();
            setObject(obj);
        }

        /// <summary>
        /// Makes obj current: its type becomes ot_type, its index becomes the default index, and
        /// its name maps to that index, replacing any earlier entry for the same name.
        /// </summary>
        public void setObject(zenlelixObject obj)
        {
            this.component = obj.component;
            zenlelixObj = obj;
            ot_type = obj.zenlelixType();
            index = obj.index;
            string objName = zenlelixObj.objectName();
            if (!objects.ContainsKey(objName))
                objects.Add(objName, index);
            else
                objects[objName] = index;
        }

        public void setComponent(zenlelixComponent component)
        {
            this.component = component;
        }

        /// <summary>
        /// Returns the previous type, so a caller can pass it back later to restore it.
        /// </summary>
        public int setTypeObj(int new_ot_type)
        {
            int old = ot_type;
            ot_type = new_ot_type;
            return old;
        }

        public int getTypeObj()
        {
            return ot_type;
        }

        /// <summary>
        /// Clears the names and values of both slots but not the operators. getFilter tests only
        /// the names, so a stale operator is not emitted until a name is set again.
        /// </summary>
        public void clearFilter()
        {
            filterPropName = "";
            filterPropValue = "";
            filterPropName2 = "";
            filterPropValue2 = "";
        }

        public void clearFilterG()
        {
            filterG = "";
        }

        public void setFilterG(string filter)
        {
            filterG = filter;
        }

        public string getFilterG()
        {
            return filterG;
        }

        /// <summary>
        /// Fills the first slot with an equality test.
        /// </summary>
        public void setFilter(string propName, string propValue)
        {
            filterOp = "=";
            filterPropName = propName;
            filterPropValue = propValue;
        }

        /// <summary>
        /// Fills the first slot with a caller-chosen operator, which getFilter writes out verbatim.
        /// </summary>
        public void setFilterOp(string propName, string propValue, string Op)
        {
            filterOp = Op;
            filterPropName = propName;
            filterPropValue = propValue;
        }

        /// <summary>
        /// Parses one condition, such as Qty&gt;=5, into the first slot. Two-character operators
        /// are tested before their one-character parts; otherwise Qty&gt;=5 would split on '&gt;'
        /// and leave =5 as the value. Name and value are not trimmed, so spaces around the operator
        /// stay in them.
        /// </summary>
        public void setFilter(string filter)
        {
            string[] words = null;
            if (filter.IndexOf(">=") != -1)
            {
                filterOp = ">=";
                int op = filter.IndexOf(">=");
                words = new string[2];
                words[0] = filter.Substring(0, op);
                words[1] = filter.Substring(op + 2, filter.Length - op - 2);
            }
            else if (filter.IndexOf("<=") != -1)
            {
                filterOp = "<=";
                int op = filter.IndexOf("<=");
                words = new string[2];
                words[0] = filter.Substring(0, op);
                words[1] = filter.Substring(op + 2, filter.Length - op - 2);
            }
            else if (filter.IndexOf('>') != -1)
            {
                filterOp = ">";
                words = filter.Split('>');
            }
            else if (filter.IndexOf('<') != -1)
            {
                filterOp = "<";
                words = filter.Split('<');
            }
            else if (filter.IndexOf('=') != -1)
            {
                filterOp = "=";
                words = filter.Split('=');
            }
            else if (filter.IndexOf(" LIKE ") != -1)
            {
                filterOp = "LIKE";
                words = filter.Split(new string[] {" LIKE "}, StringSplitOptions.None );
            }
            
            // Only a split into exactly two parts is used. A value wrapped in single quotes is
            // unwrapped, e.g. Code='A1' gives name Code and value A1.
            if (words.Length == 2)
            {
                filterPropName = words[0];
                filterPropValue = words[1];
                if (filterPropValue[0] == '\'' && filterPropValue[filterPropValue.Length - 1] == '\'')
                    filterPropValue = words[1].Substring(1, words[1].Length - 2);
            }
        }
        /// <summary>
        /// Uses the first slot while it is empty, otherwise the second; a third call overwrites the
        /// second slot.
        /// </summary>
        public void andFilter(string propName, string propValue)
        {
            if (filterPropName.Equals(""))
                setFilter(propName, propValue);
            else
            {
                filterPropName2 = propName;
                filterPropValue2 = propValue;
            }
        }

        /// <summary>
        /// Same slot choice as andFilter, but with a caller-chosen operator stored alongside the
        /// chosen slot.
        /// </summary>
        public void andFilterOp(string propName, string propValue, string Op)
        {
            if (filterPropName.Equals(""))
                setFilterOp(propName, propValue, Op);
            else
            {
                filterPropName2 = propName;
                filterPropValue2 = propValue;
                filterOp2 = Op;
            }
        }

        /// <summary>
        /// Accepts only = or LIKE. The first and last characters of the value are removed
        /// unconditionally, so the value must arrive quoted: Code='A1' yields A1, while Code=A1
        /// yields empty text.
        /// </summary>
        public void andFilter(string filter)
        {
            string[] words = null;
            if (filter.IndexOf('=') != -1)
            {
                filterOp = "=";
                words = filter.Split('=');
            }
            else if (filter.IndexOf(" LIKE ") != -1)
            {
                filterOp = "LIKE";
                words = filter.Split(new string[] { " LIKE " }, StringSplitOptions.None);
            }

            if (words.Length == 2)
                andFilterOp(words[0], words[1].Substring(1, words[1].Length - 2), filterOp);
        }
        
        public string getFilterName()
        { 
            return filterPropName;
        }

        public string getFilterValue()
        {
            return filterPropValue;
        }

        public string getFilterName2()
        {
            return filterPropName2;
        }

        public string getFilterValue2()
        {
            return filterPropValue2;
        }

        /// <summary>
        /// Builds "name op value" text, joined by AND when both slots are used. A value containing
        /// a single quote anywhere is taken as already quoted; otherwise quotes are added, e.g.
        /// Qty, &gt;=, 5 gives Qty &gt;= '5'. With two slots, values are left as they are only when
        /// both contain a quote. Returns empty text when the first slot is empty, even if the
        /// second is filled.
        /// </summary>
        public string getFilter()
        {
            
            if(!filterPropName.Equals("") && !filterPropName2.Equals(""))
            {
                if (filterPropValue != null && filterPropValue.Contains("'") && filterPropValue2 != null && filterPropValue2.Contains("'"))
                    return filterPropName + " " + filterOp + " " +  filterPropValue + " AND " + filterPropName2 + " " + filterOp2 + " " + filterPropValue2;
                else
                    return filterPropName + " " + filterOp + " '" + filterPropValue + "' AND " + filterPropName2 + " " + filterOp2 +  " '" + filterPropValue2 + "'";
            }
            else if( !filterPropName.Equals(""))
            {
                if (filterPropValue != null && filterPropValue.Contains("'"))
                    return filterPropName + " " + filterOp +  " " + filterPropValue;
                else
                    return filterPropName + " " + filterOp + " '" + filterPropValue + "'";
            }
            return "";
        }

        /// <summary>
        /// Positions the named class on a 1-based record. ot_type is set to the class's type even
        /// when the call then fails. A class already in the map is checked against getDataCount:
        /// with 4 records, setCurrent(name, 5) returns false and keeps the old index. A class seen
        /// for the first time is stored without any range check.
        /// </summary>
        public bool setCurrent(string objName, int current)
        {
            int var;

            ot_type = component.getZenlelixTypeByName(objName);
            if (ot_type == 0)
                return false;

            if (objects.TryGetValue(objName, out var))
            {
                if (current >= 1 && current <= component.getDataCount(ot_type))
                    objects[objName] = current;
                else
                    return false;
            }
            else
            {
                objects.Add(objName, current);
            }
            return true;
        }

        /// <summary>
        /// Resolves with bInit true, which is forwarded to component.getObject.
        /// </summary>
        public string parse_var(string var)
        {
            return parse_var(var, true);
        }

        /// <summary>
        /// Returns the resolved text, or var itself when the form is not recognised, the type is
        /// unknown or the object is not found. Accepted forms are List.Type,
        /// App.Name/Filename/Filename1, Document.Author, Sum.Property, Property (against ot_type),
        /// Class.Property and Class.ObjectProperty.Property.
        /// </summary>
        public string parse_var(string var, bool bInit)
        {

            // c_class_index stays 0 except in the three-part form, where -1 means the target
            // property is not declared on the referenced object.
            int c_class_index = 0;
            short decimalOfSum = -1;

            zenlelixObject c_object = null;
            
            zenlelixObject alt_object = null;
            
            string c_class;
            string c_property;


            string[] words = var.Split('.');
            // List.Type only switches ot_type to that type, so following unqualified variables and
            // Sum refer to it. It renders as empty text when the type exists.
            if (words.Length == 2 && words[0].Equals("List"))
            {
                ot_type = component.getZenlelixTypeByName(words[1]);
                if (ot_type > 0)
                    return "";
                else
                    return var;
            }
            
            //APP.Name / APP.Filename
            if (words.Length == 2 && words[0].Equals("App"))
            {
                // Filename and Filename1 ask the component for active files 0 and 1.
                if (words[1].Equals("Name"))
                    return component.AppName;
                else if (words[1].Equals("Filename"))
                    return component.getActiveFileName(0);
                else if (words[1].Equals("Filename1"))
                    return component.getActiveFileName(1);
                return var;
            }

            //Document.Author
            if (words.Length == 2 && words[0].Equals("Document"))
            {
                if (words[1].Equals("Author"))
                    return component.DocumentAuthor;
                return var;
            }
            
            //Sum Statistiche
            if (words.Length == 2 && words[0].Equals("Sum"))
            {
                // Sum needs a current type that an earlier call has set.
                if (ot_type > 0)
                {
                    c_property = words[1];
                    double[] data;

                    if (getFilterG().Equals(""))
                        data = component.getStatisticData(ot_type, c_property);
                    else
                        data = component.getStatisticData(ot_type, c_property, getFilterG());
                    
                    if (!Object.Equals(data, null))
                    {

                        // Only a three-element result is used, and its middle element data[1]
                        // becomes the value; a result of any other length returns var unchanged. A
                        // null result falls through to the class.property handling below, with Sum
                        // as the class name.
                        if (data.Length == 3)
                        {
                            var = data[1].ToString();

                            // The converter attribute is read from the object at the parser's
                            // default index, not from a positioned record.
                            c_object = component.getObject(ot_type, index);
                            string converter = c_object.getConverterAttribute(c_property);
                            if (!Object.Equals(converter, null))
                                if (converter.Contains("edsLibraryDoubleConverter"))
                                    var = selbeZa.edsLibraryDoubleConverter.ConvertTo(c_property, var);
                            return var;

                        }

                        return var;

                    }


                }
                else
                    return var;
            }
            
            // A one- or three-part variable needs a current type. The single form takes its class
            // from that type, and the three-part form is rejected while the type is still 0.
            if (words.Length != 2 && ot_type == 0)
                return var;

            //Single var
            if (words.Length == 1)
            {
                // The class name comes from component.getObject(ot_type), and the record comes
                // from that name's entry in objects.
                c_class = component.getObject(ot_type).objectName();
                c_property = words[0];
            }
            //Var with class
            else if (words.Length == 2)
            {
                c_class = words[0];
                c_property = words[1];
                // A $ suffix, as in Price$2, is cut off, so only Price is looked up.
                int indexFormato = c_property.IndexOf('$');
                if (indexFormato > -1)
                {
                    Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out decimalOfSum);
                    c_property = c_property.Substring(0, indexFormato);
                }

                // The class named in the variable replaces the current type; an unknown class
                // returns var.
                ot_type = component.getZenlelixTypeByName(c_class);
                if (ot_type == 0)
                    return var;
            }
            //Var with class.objectProperty.property
            else if (words.Length == 3)
            {
                // Follows an object-valued property. The current record of words[0] (record 1 if
                // not positioned) supplies the object stored in property words[1], and words[2] is
                // then read from that object.
                c_class = words[0];
                string alt_c_property = words[1];

                ot_type = component.getZenlelixTypeByName(c_class);
                if (ot_type == 0)
                    return var;
                int indexObjectType = 1;
                if (!objects.TryGetValue(c_class, out indexObjectType))
                    indexObjectType = 1;

                c_object = component.getObject(ot_type, indexObjectType);
                if (Object.Equals(c_object, null))
                    return var;
                alt_object = (zenlelixObject)c_object.getPropertyObject(alt_c_property);
                if (Object.Equals(alt_object, null))
                    return var;
                c_class = alt_object.objectName();

                c_property = words[2];

                ot_type = component.getZenlelixTypeByName(c_class);
                if (ot_type == 0)
                    return var;
                // Positioning the referenced object's class on its own index makes the lookup
                // below, which goes through objects, pick exactly that record.
                setCurrent(c_class, alt_object.index);
                c_class_index = alt_object.getPropertyIndex(c_property);

            }
            else
                return var;

            // Count returns the number of records of the type instead of a property value.
            if (c_property.Equals("Count"))
            {
                var = component.getDataCount(ot_type).ToString();
                return var;
            }

            int objIndex = 1;
            if (!objects.TryGetValue(c_class, out objIndex))
                objIndex = 1;
            c_object = component.getObject(ot_type, objIndex, bInit);
            
            if (Object.Equals(c_object, null))
                return var;
            try
            {
                // Declared properties are read as text. Undeclared ones fall back to
                // zenlelixTipologia parameters of the referenced object (three-part form only,
                // since c_class_index is -1 only there), or else to the component's extended
                // properties.
                int property_index = c_object.getPropertyIndex(c_property);
                if (property_index != -1)
                    var = c_object.getVarS(c_property);
                else if (c_class_index == -1 && ot_type == (int)zenlelixTypes.ot_tipologia)
                    var = ((zenlelixTipologia)alt_object).getParameterS(c_property);
                else
                {
                    var = component.getExtendedProperty(c_object, c_property, "");
                }

                // When the property has a known type, its value is read again, replacing the text
                // from the step above: DateTime through getVarS, any other type through
                // getPropertyValue.
                if (!Object.Equals(c_object.getPropertyType(c_property), null))
                    if (c_object.getPropertyType(c_property).FullName.Equals("System.DateTime"))
                        var = c_object.getVarS(c_property);
                    else
                        var = c_object.getPropertyValue(c_property);

                // A converter attribute whose name contains one of the library converter names
                // reformats the text.
                string converter = c_object.getConverterAttribute(c_property);
                if (!Object.Equals(converter, null))
                    if (converter.Contains("edsLibraryDoubleConverter"))
                        var = selbeZa.edsLibraryDoubleConverter.ConvertTo(c_property, var);
                    else if (converter.Contains("edsBooleanConverter"))
                        var = selbeZa.edsBooleanConverter.ConvertTo(c_property, var);

            }
            catch (Exception e)
            {
                // Failures become component warnings, and the method returns var as it stood at
                // that point, which may still be the input.
                if (!Object.Equals(c_object, null))
                    component.addWarning("Parser(" + c_class + "." + c_property + "): " + e.Message);
                else
                    component.addWarning("Parser: " + e.Message);
            }
            return var;
            
        }

        /// <summary>
        /// Row-based variant of parse_var: values come from component.getZenlelixDataRow, and
        /// property names may carry suffixes. $N gives N decimals, $E gives scientific notation,
        /// and $C on Sum gives currency. On a property name, |N picks the N-th part of a list
        /// value. On unqualified names, $Point3D2XY or $dlist reshape lists. parse_text,
        /// parse_condition and resolveExpression all resolve through this method.
        /// </summary>
        public string parse_var2(string var)
        {
            int c_class_index = 0;
            // -1 means no numeric format. 100 is an internal marker for E notation, not a count of
            // decimals.
            short decimalOfSum = -1;
            // 1-based part number; -1 keeps the whole value.
            short rowOfSum = -1;
            string trasformOfSum = "";

            zenlelixObject c_object = null;
            zenlelixObject alt_object = null;
            zenlelixDataRow row;

            string c_class;
            string c_property;


            string[] words = var.Split('.');
            if (words.Length == 2 && words[0].Equals("List"))
            {
                ot_type = component.getZenlelixTypeByName(words[1]);
                if (ot_type > 0)
                    return "";
                else
                    return var;
            }

            //APP.Name / APP.Filename
            if (words.Length == 2 && words[0].Equals("App"))
            {
                if (words[1].Equals("Name"))
                    return component.AppName;
                else if (words[1].Equals("Filename"))
                    return component.getActiveFileName(0);
                else if (words[1].Equals("Filename1"))
                    return component.getActiveFileName(1);
                else if (words[1].Equals("SimulationTime"))
                {
                    // Reads record 1 of the simulation type and returns its current date as short
                    // time text, or empty text when no such object exists.
                    zenlelixSimulazione sim = (zenlelixSimulazione)component.getObject(component.getSimulationType(), 1);
                    if (sim != null)
                        return sim.DataCorrente.ToShortTimeString();
                    return "";
                }
                
                return var;
            }

            //Document.Author
            if (words.Length == 2 && words[0].Equals("Document"))
            {
                if (words[1].Equals("Author"))
                    return component.DocumentAuthor;
                return var;
            }

            //Sum Statistiche
            if (words.Length == 2 && words[0].Equals("Sum"))
            {
                bool bValuta = false;
                if (ot_type > 0)
                {
                    c_property = words[1];
                    int indexFormato = c_property.IndexOf('$');
                    if (indexFormato > -1)
                    {
                        // ToUpper makes $c and $e match as well. $C forces currency output and
                        // takes precedence over the property's own converter.
                        if (c_property.ToUpper().EndsWith("$C"))
                        {
                            bValuta = true;
                            decimalOfSum = 2;
                            c_property = c_property.Substring(0, indexFormato);
                        }
                        else if (c_property.ToUpper().EndsWith("$E"))
                        {
                            decimalOfSum = 100;
                            c_property = c_property.Substring(0, indexFormato);
                        }
                        else
                        {
                            Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out decimalOfSum);
                            c_property = c_property.Substring(0, indexFormato);
                        }
                    }

                    double[] data;

                    if (getFilterG().Equals(""))
                        data = component.getStatisticData(ot_type, c_property);
                    else
                        data = component.getStatisticData(ot_type, c_property, getFilterG());

                    // As in parse_var, a null result falls through, and the variable is then
                    // treated as class Sum.
                    if (data != null)
                    {

                        if (data.Length == 3)
                        {
                            var = data[1].ToString();

                            // The converter attribute again comes from the object at the default
                            // index.
                            c_object = component.getObject(ot_type, index);
                            if (bValuta)
                            {
                                var = edsLibraryValutaConverter.ConvertTo(c_property, var);
                                return var;
                            }
                            string converter = c_object.getConverterAttribute(c_property);
                            if (!Object.Equals(converter, null))
                            {
                                if (converter.Contains("edsLibraryDoubleConverter"))
                                {
                                    // The $ format applies only when the property has the double
                                    // converter. decimalOfSum 3 builds the pattern 0.000, so
                                    // 12.3456 prints as 12.346 with the current culture's
                                    // separator; 100 prints E notation. Without a suffix, the
                                    // converter formats the value.
                                    if (decimalOfSum > -1)
                                    {
                                        if (decimalOfSum == 100)
                                            var = data[1].ToString("E");
                                        else
                                        {
                                            string stringformat = "";
                                            for (int i = 1; i <= decimalOfSum; i++)
                                                stringformat += "0";
                                            var = data[1].ToString("0." + stringformat);
                                        }
                                    }
                                    else
                                        var = selbeZa.edsLibraryDoubleConverter.ConvertTo(c_property, var);
                                }
                                else if (converter.Contains("edsLibraryValutaConverter"))
                                    var = selbeZa.edsLibraryValutaConverter.ConvertTo(c_property, var);
                                else if (converter.Contains("edsLibraryDoubleCultureConverter"))
                                    var = selbeZa.edsLibraryDoubleCultureConverter.ConvertTo(c_property, var);
                            }
                                

                            return var;

                        }

                        return var;

                    }


                }
                else
                    return var;
            }

            // Same guard as in parse_var: one- and three-part variables need a current type.
            if (words.Length != 2 && ot_type == 0)
                return var;

            //Single var
            if (words.Length == 1)
            {
                // Suffixes accepted on an unqualified name are $E, $Point3D2XY, $dlist (these two
                // matched case-sensitively) or $N; without a $, |N selects a list part. The suffix
                // is always cut from the name, e.g. Points$dlist reads Points.
                c_class = component.getObject(ot_type).objectName();
                c_property = words[0];
                int indexFormato = c_property.IndexOf('$');
                if (indexFormato > -1)
                {
                    if (c_property.ToUpper().EndsWith("$E"))
                        decimalOfSum = 100; 
                    else if (c_property.EndsWith("$Point3D2XY"))
                        trasformOfSum = "Point3D2XY";
                    else if (c_property.EndsWith("$dlist"))
                        trasformOfSum = "dlist";
                    else
                        Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out decimalOfSum);
                    c_property = c_property.Substring(0, indexFormato);
                }
                else
                {
                    indexFormato = c_property.IndexOf('|');
                    if (indexFormato > -1)
                    {
                        Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out rowOfSum);
                        c_property = c_property.Substring(0, indexFormato);
                    }
                }
            }
            //Var with class
            else if (words.Length == 2)
            {
                // The class-qualified form accepts $E, $N or |N, but not the list transforms.
                c_class = words[0];
                c_property = words[1];
                int indexFormato = c_property.IndexOf('$');
                if (indexFormato > -1)
                {
                    if (c_property.ToUpper().EndsWith("$E"))
                        decimalOfSum = 100;
                    else
                        Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out decimalOfSum);
                    c_property = c_property.Substring(0, indexFormato);
                }
                else
                {
                    indexFormato = c_property.IndexOf('|');
                    if (indexFormato > -1)
                    {
                        Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out rowOfSum);
                        c_property = c_property.Substring(0, indexFormato);
                    }
                }

                ot_type = component.getZenlelixTypeByName(c_class);
                if (ot_type == 0)
                    return var;
            }
            //Var with class.objectProperty.property
            else if (words.Length == 3)
            {
                c_class = words[0];
                string alt_c_property = words[1];

                ot_type = component.getZenlelixTypeByName(c_class);
                if (ot_type == 0)
                    return var;
                int indexObjectType = 1;
                if (!objects.TryGetValue(c_class, out indexObjectType))
                    indexObjectType = 1;

                c_object = component.getObject(ot_type, indexObjectType);
                if (Object.Equals(c_object, null))
                    return var;
                alt_object = (zenlelixObject)c_object.getPropertyObject(alt_c_property);
                if (Object.Equals(alt_object, null))
                    return var;
                // The parser's component is replaced by the referenced object's component, and it
                // stays replaced for later calls on this parser.
                component = alt_object.component;
                c_class = alt_object.objectName();

                c_property = words[2];
                int indexFormato = c_property.IndexOf('$');
                if (indexFormato > -1)
                {
                    if (c_property.ToUpper().EndsWith("$E"))
                        decimalOfSum = 100;
                    else
                        Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out decimalOfSum);
                    c_property = c_property.Substring(0, indexFormato);
                }
                else
                {
                    indexFormato = c_property.IndexOf('|');
                    if (indexFormato > -1)
                    {
                        Int16.TryParse(c_property.Substring(indexFormato + 1, c_property.Length - indexFormato - 1), out rowOfSum);
                        c_property = c_property.Substring(0, indexFormato);
                    }
                }


                ot_type = component.getZenlelixTypeByName(c_class);
                if (ot_type == 0)
                    return var;
                setCurrent(c_class, alt_object.index);
                c_class_index = alt_object.getPropertyIndex(c_property);

            }
            else
                return var;

            if (c_property.Equals("Count"))
            {
                var = component.getDataCount(ot_type).ToString();
                return var;
            }

            // Despite its name, objType holds a record index: the positioned index from objects,
            // else the component's current record for the type. A value of 0 yields empty text.
            int objType = 0;
            if (!objects.TryGetValue(c_class, out objType))
            {
                objType = component.getCurrentObject(ot_type);
            }
            if (objType == 0)
                return "";
            try
            {

                // A failing row lookup returns var unchanged, without a warning.
                row = component.getZenlelixDataRow(ot_type, objType);
            }
            catch
            {
                return var;
            }

            if (Object.Equals(row, null))
                return var;
            try
            {
                // A $N or $E suffix reads the field as a double and formats it directly, skipping
                // the converters and the |N step.
                if(decimalOfSum > -1)
                {
                     if (decimalOfSum == 100)
                        var = row.getD(c_property).ToString("E");
                     else
                     {
                        string stringformat = "";
                        for (int i = 1; i <= decimalOfSum; i++)
                            stringformat += "0";
                        var = row.getD(c_property).ToString("0." + stringformat);
                     }
                }
                else
                {

                    //Se il campo non è definito nell'app si chiede alla row INI
                    zenlelixObject c_objectINI = null;
                    // zenlelixTipologia parameters are used only for three-part variables whose
                    // property is not declared on the referenced object.
                    if(c_class_index == -1 && ot_type == (int)zenlelixTypes.ot_tipologia)
                        var = ((zenlelixTipologia)alt_object).getParameterS(c_property);
                    else
                    {
                        try
                        {
                            // A field missing from the row throws. The catch then reads it from
                            // the alternate property object of the record at index, or, for
                            // ot_tipologia, from the parameters of record objType.
                            var = row.getS(c_property);
                        }
                        catch
                        {
                            //IL campo è nel INI prendo descrizione
                            c_object = component.getObject(ot_type, index, false);
                            if (c_object != null)
                            {
                                c_objectINI = c_object.getAlternateObjectProperties();
                                if (c_objectINI != null)
                                {
                                    var = c_objectINI.getVarS(c_property);
                                    c_object = c_objectINI;
                                }
                                else if (ot_type == (int)zenlelixTypes.ot_tipologia)
                                {
                                    c_object = component.getObject(ot_type, objType, false);
                                    if (c_object != null)
                                        var = ((zenlelixTipologia)c_object).getParameterS(c_property);
                                }
                            }
                        }
                    }
                    
                    // Converter attributes come from the alternate object when it supplied the
                    // value, else from the object at the parser's default index.
                    if (c_objectINI == null)
                        c_object = component.getObject(ot_type, index, false);
                    if (c_object == null)
                        return var;
                    // A DateTimeConverter value equal to 01/01/0001 is blanked; the other
                    // converters reformat the text.
                    string converter = c_object.getConverterAttribute(c_property);
                    if (!Object.Equals(converter, null))
                        if (converter.Contains("edsLibraryDoubleConverter"))
                        {
                            // A decimal attribute of -1 leaves the converter's default number of
                            // decimals.
                            int decimalProp = c_object.getDecimalAttribute(c_property);

                            if (decimalProp == -1)
                                var = selbeZa.edsLibraryDoubleConverter.ConvertTo(c_property, var);
                            else
                                var = selbeZa.edsLibraryDoubleConverter.ConvertTo(c_property, var, decimalProp);
                        }
                        else if (converter.Contains("edsLibraryValutaConverter"))
                            var = selbeZa.edsLibraryValutaConverter.ConvertTo(c_property, var);
                        else if (converter.Contains("edsLibraryDoubleCultureConverter"))
                            var = selbeZa.edsLibraryDoubleCultureConverter.ConvertTo(c_property, var);
                        else if (converter.Contains("edsBooleanConverter"))
                            var = selbeZa.edsBooleanConverter.ConvertTo(c_property, var);
                        else if (converter.Contains("DateTimeConverter"))
                            if (var.Equals("01/01/0001"))
                                var = "";

                    // |N picks a 1-based part after splitting on colon, semicolon or comma, e.g.
                    // a;b;c with |2 gives b. An N beyond the number of parts leaves the value
                    // whole.
                    if (rowOfSum > -1)
                    {
                        string[] rows = var.Split(new char[] { ':', ';', ',' });
                        if (!Object.Equals(rows, null) && rowOfSum <= rows.Length)
                            var = rows[rowOfSum - 1];
                    }
                }

            }
            catch (Exception e)
            {
                // Conversion failures are logged as warnings, and the text read so far is kept.
                if (!Object.Equals(row, null))
                    component.addWarning("Parser(" + c_class + "." + c_property + "): " + e.Message);
                else
                    component.addWarning("Parser: " + e.Message);
            }

            // Every line break in the result becomes a single CR, the same break trasformStr
            // writes.
            var = var.Replace("\r\n", "\r");
            if (!trasformOfSum.Equals(""))
                var = trasformStr(var, trasformOfSum);

            return var;
        }

        /// <summary>
        /// Replaces each {placeholder} with parse_var2 of its inner text. The character class
        /// admits word characters, '.', '$' and '|' (the bars are literal inside brackets), so
        /// {Item.Price$2} and {Notes|3} match, while text with spaces or other symbols is left
        /// alone. A repeated placeholder is substituted everywhere on its first match, so later
        /// matches of it find nothing left to replace.
        /// </summary>
        public string parse_text(string text)
        {
            string tmp = text;

            string pattern = @"\{[\w|\.|\$]*\}";

            Regex r = new Regex(pattern);

            MatchCollection matches = r.Matches(tmp);
            for (int j = 1; j <= matches.Count; j++)
            {
                string match = matches[j - 1].Value;
                tmp = tmp.Replace(match, parse_var2(match.Substring(1, match.Length - 2)));

            }
            return tmp;
        }

        /// <summary>
        /// Reshapes a comma- or semicolon-separated list into CR-terminated lines. An unknown
        /// transform or unusable input returns value unchanged.
        /// </summary>
        public string trasformStr(string value, string trasform)
        {

            string tmp = value;
            if (trasform.Equals("Point3D2XY"))
            {
                char[] charSeparators = new char[] { ',', ';' };
                string[] cordinate = value.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                if (cordinate == null || cordinate.Length < 3 || cordinate.Length % 3 > 0)
                    return tmp;

                tmp = "";
                for (int i = 1; i <= cordinate.Length; i += 3)
                {
                    // i steps through 1, 4, 7…, so i / 3 + 1 numbers the triples 1, 2, 3…
                    tmp += (i / 3 + 1).ToString() + ":\t" + cordinate[i - 1] + "\t" + cordinate[i] + "\r";
                }
            }
            else if (trasform.Equals("dlist"))
            {
                // Each non-empty item goes on its own line.
                char[] charSeparators = new char[] { ',', ';' };
                string[] item = value.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                if (item == null || item.Length == 0)
                    return tmp;

                tmp = "";
                for (int i = 1; i <= item.Length; i++)
                {
                    tmp += item[i - 1] + "\r";
                }
            }


            return tmp;
        }

		/// <summary>
		/// Handles only Class.index = value, which positions Class on that record through
		/// setCurrent; any other target, or an unknown class, returns false. value goes through
		/// Convert.ToInt16, so non-numeric text throws rather than returning false.
		/// </summary>
		public bool parse_assignment(string var, string value)
		{
			string[] words = var.Split('.');
			if(words.Length != 2)
				return false;

			string c_class = words[0];
			string c_property = words[1];
			// This local shadows the field, but setCurrent still updates the field.
			int ot_type = component.getZenlelixTypeByName(c_class);
			if(ot_type == 0)
				return false;

            if (c_property.Equals("index"))
                return setCurrent(c_class, Convert.ToInt16(value));
            else
			    return false;
		}


        /// <summary>
        /// Splits on a single AND or OR only: exactly two parts are combined, with AND checked
        /// first. With more parts, e.g. a AND b AND c, neither split gives two parts, and the whole
        /// text goes to parse_condition. Both terms are always evaluated, so the positioning side
        /// effects of both take place.
        /// </summary>
        public bool parse_conditionComplex(string condition)
        {
            string[] condAnd = condition.Split(new string[] { " AND " }, StringSplitOptions.RemoveEmptyEntries);
            if (condAnd != null && condAnd.Length == 2)
            {
                bool bTerm1 = parse_condition(condAnd[0]);
                bool bTerm2 = parse_condition(condAnd[1]);

                return bTerm1 && bTerm2;
            }
            else
            {
                string[] condOr = condition.Split(new string[] { " OR " }, StringSplitOptions.RemoveEmptyEntries);
                if (condOr != null && condOr.Length == 2)
                {

                    bool bTerm1 = parse_condition(condOr[0]);
                    bool bTerm2 = parse_condition(condOr[1]);

                    return bTerm1 || bTerm2;
                }
                else
                {
                    return parse_condition(condition);
                }
            }
        }

		/// <summary>
		/// Compares the resolved left side with a literal right side. Operators are searched in the
		/// array's order, and the first one found past position 0 wins; an operator at position 0
		/// counts as absent. The left side goes to parse_var2 untrimmed, and only quote characters
		/// are trimmed from the right, e.g. Flag='Si' compares the value of Flag with Si.
		/// </summary>
		public bool parse_condition(string condition)
		{
            int posOP = 0;
            int index = 0;
			char[] charSeparators = new char[] { '\'', '"' };
			string[] op = new string[] { ">=","<=", "<>","=", "==", ">","<"};
			for(int i =1; i <=7; i++)
			{
				index = condition.IndexOf(op[i-1]);
				if(index > 0)
				{
                    posOP = i;
					break;
				}
			}
            
			string var = condition;
			if(index > 0)
				var = condition.Substring(0, index);
			
			string val = "";
            // Operators 4, 6 and 7 (=, >, <) take the rest of the text after one character; the
            // others take it after two.
            switch (posOP)
            {
                case 4:
                case 6:
                case 7:
                    val = condition.Substring(index + 1, condition.Length - index - 1);
                    break;
                default:
                    if (index > 0)
                        val = condition.Substring(index + 2, condition.Length - index - 2);
                    break;
            }

            if (index > 0)
                val = val.Trim(charSeparators);
			
			string c_class = parse_var2(var);

            try
            {
                switch (posOP)
                {
                    // Without an operator, the resolved value is true when it is Si or TRUE in any
                    // case, or an integer above zero. Other text fails Convert.ToInt16, and the
                    // catch returns false.
                    case 0:
                        if (c_class.ToUpper().Equals("SI") || c_class.ToUpper().Equals("TRUE"))
                            return true;
                        if (Convert.ToInt16(c_class) > 0)
                            return true;
                        break;
                    case 1:
                    case 2:
                        return false;

                    // <> and = compare the texts exactly, ordinal and case-sensitive.
                    case 3:
                        if (!c_class.Equals(val))
                            return true;
                        break;
                    case 4:
                        if (c_class.Equals(val))
                            return true;
                        break;
                    case 5:
                        if (c_class.Equals(val))
                            return true;
                        break;
                    // > and < compare as doubles; text that does not convert yields false through
                    // the catch.
                    case 6:
                        return (Convert.ToDouble(c_class) > Convert.ToDouble(val));
                    case 7:
                        return (Convert.ToDouble(c_class) < Convert.ToDouble(val));
                }
            }
            catch
			{
				return false;
			}
			
            return false;
		}

        /// <summary>
        /// Each static helper uses a fresh parser with no current type, so only App, Document and
        /// Class.Property forms resolve, the last against record 1.
        /// </summary>
        public static string resolve(zenlelixComponent component, string var)
        {
            zenlelixParser parser = new zenlelixParser(component);
            return parser.parse_var(var);
        }

        public static double resolveD(zenlelixComponent component, string var)
        {
            zenlelixParser parser = new zenlelixParser(component);

            return Convert.ToDouble(parser.parse_var(var));
        }

        public static int resolveI(zenlelixComponent component, string var)
        {
            zenlelixParser parser = new zenlelixParser(component);

            return Convert.ToInt32(parser.parse_var(var));
        }

        /// <summary>
        /// True only for the exact text Si.
        /// </summary>
        public static bool resolveB(zenlelixComponent component, string var)
        {
            zenlelixParser parser = new zenlelixParser(component);

            string value = parser.parse_var(var);
            if (value !=null && value.Equals("Si"))
                return true;
            return false;
        }

        /// <summary>
        /// Positions a fresh parser on element, which makes its type current, so unqualified tokens
        /// resolve against it. Each token that ExtStrings.isTokenVar accepts is replaced by its
        /// parse_var2 value, and the result goes to ExtMath.Evaluator. The split keeps '.' and '$'
        /// inside tokens, so Item.Price$2 stays one token. Evaluation errors are swallowed, and 0
        /// is returned.
        /// </summary>
        public static double resolveExpression(zenlelixComponent component, zenlelixObject element, string expression)
        {
            double result = 0;
            zenlelixParser parser = new zenlelixParser(component);
            parser.setCurrent(element.objectName(), element.index);

            string[] tokens = expression.Split(new char[] { ' ', '(', ')', '+', '-', '*', '/' });

            if (Object.Equals(tokens, null))
                return result;

            for (int i = 1; i <= tokens.Length; i++)
            {
                if (ExtStrings.isTokenVar(tokens[i - 1]))
                {
                    string value = parser.parse_var2(tokens[i - 1]);
                    // String.Replace substitutes every occurrence of the token text in the
                    // expression.
                    expression = expression.Replace(tokens[i - 1], value);
                }
            }

            try
            {
                result = ExtMath.Evaluator.Evaluate(expression);
            }
            catch
            {
            }
            return result;
        }

        
    }
}
