/*
 * Fills a Word template with data from a csiComponent. open copies the template to a temporary
 * .docx and loads the copy into a Wordprocessor. Callers then run steps such as expandTables,
 * testConditionalBlocks, expandBlocks and convertText, and close saves the copy and, for the "pdf"
 * format, converts it with an external tool. Placeholders in braces are found by regular
 * expressions, and each match goes to csiParser, which reads a variable or performs an assignment
 * against the component's current objects. The parser's active component and its global filter are
 * shared state that expandTables switches per table, and wp exists only after open succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    public class csiPrintDocument
    {
        /// <summary>
        /// Created in open. Several methods check it for null and then do nothing, but others use
        /// it directly.
        /// </summary>
        Wordprocessor wp;

        public csiParser parser = null;
        string template;
        public string outfilename;
        public string formatExt = "pdf";
        public csiComponent component;
        public int defaultCurrent = 1;
        public string defaultObjName;
        /// <summary>
        /// Resolved once in the constructor from defaultObjName and defaultCurrent; stays null if
        /// that lookup throws.
        /// </summary>
        public csiObject defaultObj = null;
        /// <summary>
        /// When set, convertStatement evaluates against this component instead of component.
        /// expandTables sets it per table and leaves it at the value chosen for the last table.
        /// </summary>
        public csiComponent cmpArchivio = null;
        /// <summary>
        /// Loop flag for testIFInternal: the replacement pass is repeated as long as this is true
        /// after a pass.
        /// </summary>
        public bool bChangeDoc = false;
        /// <summary>
        /// Extra filters keyed by object type code, which expandTables ANDs onto a table's own
        /// filter. Dictionary.Add throws on a duplicate key, so each type takes one filter.
        /// </summary>
        public Dictionary<int, string> Filters;
        /// <summary>
        /// Filled by AddBaseFilter, with the same one-filter-per-type rule as Filters.
        /// </summary>
        public Dictionary<int, string> baseFilters;
        public string sort = "";
        public string dir;
        public int currentTable = 0;

        public class Document
        {
            public string filename;

            public Document(string filename)
            {
                this.filename = filename;
            }
        }

        public delegate string printDocDelegate(string template, int mode);

        /// <summary>
        /// Matches one brace-delimited placeholder made of word characters, '.', '=', '$' or '|',
        /// such as "{Nome}" or "{Stanza.Area}". fcText passes the inner text to convertStatement.
        /// </summary>
        private const string regexVar = @"\{{1}[\w|\.|\=|\$]*\}{1}";
        /// <summary>
        /// Matches an inline "{IF var op value THEN text}" construct, such as "{IF Tipo='A' THEN
        /// visibile}". testIFInternal evaluates each match with parser.parse_condition.
        /// </summary>
        private const string regexCondition = @"{IF\s[\w|\.]+[\=|\<|\>]+[\w|\']+\sTHEN\s[\w|\.|\s|\'|\,|\(|\)|\/|*|+|-|;|\=|’|-|:|-]+}";
        private const string regexBlock1 = @"\{{1}[\w|\.|\=|\:|']*\}{1}";
        private const string regexBlock2 = @"\{{1}Action.[\w]*=[\w]*\}{1}";
        /// <summary>
        /// The unescaped '.' after the type name matches any character, so "{Action.Muro=3}"
        /// matches as well as "{Action.Muro.Calcola}"; fcBlock3 tells the two forms apart.
        /// </summary>
        private const string regexBlock3 = @"\{{1}Action.[\w]*.[\w]*\}{1}";
        private const string regexInclude = @"{INCLUDE\s[\w|\.]+}";

        /// <summary>
        /// Makes the named object at index the parser's current object. A failed default-object
        /// lookup is swallowed, which leaves defaultObj null.
        /// </summary>
        public csiPrintDocument(csiComponent component, string objectName, int index)
        {
            this.component = component;
            this.defaultObjName = objectName;
            this.defaultCurrent = index;
            parser = new csiParser(component);
            parser.setCurrent(objectName, index);
            Filters = new Dictionary<int, string>();
            baseFilters = new Dictionary<int, string>();
            try { defaultObj = component.getObject(component.getCsiTypeByName(defaultObjName), defaultCurrent); }
            catch { }
        }

        /// <summary>
        /// Uses the template's own folder as the include path.
        /// </summary>
        public bool open(string template)
        {
            return open(template, System.IO.Path.GetDirectoryName(template));
        }

        public bool open(string template, string pathInclude)
        {
            // The working copy gets a fresh GUID name under the component's temp path, so the
            // template itself is never written to. Copy overwrites any existing file of that name.
            outfilename = getDefaultFilename()+ ".docx";
            try
            {
                System.IO.File.Copy(template, outfilename, true);
                this.template = outfilename;

                wp = new Wordprocessor();
                wp.open(this.template);
                wp.pathInclude = pathInclude;                
                // Must come after wp.open, because it rewrites merge fields read from the loaded
                // document.
                updateIncludeTextPath(pathInclude);
            }
            catch (Exception e)
            {
                // A failure in copying, opening or rewriting is shown to the user and returns
                // false. wp may then be null or only partly set up.
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.ShowError("Impossibile aprire il template: " + template + " (" + e.Message + ")");
                return false;
            }
            return true;
        }

        public string getDefaultFilename()
        {
            string x = component.getTempPath() + System.Guid.NewGuid().ToString();
            return x;
        }

        public void close()
        {
            close(false);
        }

        /// <summary>
        /// Saves and closes the working .docx. When formatExt is "pdf", it then runs doc2pdf.exe
        /// from the bin folder under csiTaskManager.EdsDIR on that file and waits for the process
        /// to exit.
        /// </summary>
        public void close(bool bUpdateFields)
        {
            if (wp != null)
            { 
                try
                {
                    // Fields are refreshed before save, so the updated results are what gets
                    // written.
                    if (bUpdateFields)
                        wp.updateAllFields();

                    wp.save();

                    wp.close();

                    if (formatExt.Equals("pdf"))
                    {
                        try
                        {
                            System.Diagnostics.Process pr = new System.Diagnostics.Process();
                            pr.StartInfo.FileName = csiTaskManager.EdsDIR + "\\bin\\doc2pdf.exe";
                            pr.StartInfo.Arguments = "\"" + outfilename + "\"";
                            pr.StartInfo.UseShellExecute = false;
                            pr.StartInfo.CreateNoWindow = true;
                            pr.StartInfo.WorkingDirectory = csiTaskManager.EdsDIR + "\\bin";
                            pr.Start();
                            pr.WaitForExit();

                            // Set once the converter exits, whatever its exit code. Any formatExt
                            // other than "pdf" leaves outfilename on the .docx.
                            outfilename = Path.ChangeExtension(outfilename, ".pdf");
                        }
                        catch (Exception e)
                        {
                            csiActionCommand ac = new csiActionCommand(component, this);
                            ac.ShowError("Impossibile eseguire la conversione in pdf" + template + " (" + e.Message + ")");
                        }                              
                    }
                }
                catch (Exception e)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.ShowError("Impossibile eseguire la conversione in pdf" + template + " (" + e.Message + ")");
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException if ot_type already has a base filter.
        /// </summary>
        public void AddBaseFilter(int ot_type, string filter)
        {
            baseFilters.Add(ot_type, filter);
        }

        public void AppendDocument(csiPrintDocument.Document insertdoc)
        {
            wp.insertDoc(insertdoc.filename);
        }

        public void AppendDocument(string filename)
        {
            wp.addfile(filename);
        }

        public void setOutputFilename(string filename)
        {
            this.outfilename = filename;
        }

        public void setFormatExt(string format)
        {
            this.formatExt = format;
        }

        /// <summary>
        /// Throws ArgumentException if ot_type already has a filter.
        /// </summary>
        public void addFilter(int ot_type, string filter)
        {
            Filters.Add(ot_type, filter);
        }

        public void setCurDir(string dir)
        {
            this.dir = dir;
        }

        public string getOutput()
        {
            return outfilename;
        }

        public void setOutput(string filename)
        {
            outfilename = filename;
        }

        public bool setCurrent(string objName, int current)
        {
            return parser.setCurrent(objName, current);
        }

        /// <summary>
        /// Evaluates one placeholder body. With no '=', it is a variable read through parse_var2:
        /// "Muro.Altezza" becomes its value, or "" if parsing throws. With exactly one '=', it is
        /// an assignment such as "Stanza.Nome=X", which yields "" on success and the original text
        /// on failure. Two or more '=' return the text unchanged.
        /// </summary>
        public string convertStatement(string cc)
        {
            string[] sp = cc.Split('=');
            if (sp.Length == 1)
            {
                // Archive tables redirect the parser to cmpArchivio for this read. The main
                // component is restored afterwards, so later placeholders resolve against it
                // again.
                if (cmpArchivio != null)
                    parser.setComponent(cmpArchivio);
                string value = "";
                try
                {
                        value = parser.parse_var2(sp[0]);
                }
                catch (Exception)
                {
                }
                parser.setComponent(component);
                return value;
            }
            else if (sp.Length == 2)
            {
                if (cmpArchivio != null)
                    parser.setComponent(cmpArchivio);
                if (parser.parse_assignment(sp[0], sp[1]))
                   return "";
                return cc;
            }
            return cc;
        }

        public void setProcess(int percent)
        {
            component.printProcess = percent;
        }

        public void testConditionalBlocks()
        {
            testConditionalBlocks(1);
        }

        /// <summary>
        /// 1 selects inline "{IF ...}" evaluation and 2 selects paragraph-level "{IFBLOCK ...}" to
        /// "{ENDIF}" blocks; any other value does nothing.
        /// </summary>
        public void testConditionalBlocks(int type)
        {
            if (type == 1)
                testIFInternal();
            else if (type == 2)
                testIFBlocks();
        }

        public void checkInclude()
        {
            wp.replaceInclude();
        }

        /// <summary>
        /// Replaces the "$OUTPUT" token in every merge field code with the directory of
        /// pathInclude, doubling each backslash. Because GetDirectoryName drops the last segment,
        /// pathInclude "C:\a\b" inserts "C:\\a".
        /// </summary>
        public void updateIncludeTextPath(string pathInclude)
        {
            string sReplace = "$OUTPUT";
            string text = Path.GetDirectoryName(pathInclude);
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= text.Length; i++)
            {
                if (text[i-1] != '\\')
                    sb.Append(text[i-1]);
                else
                    sb.Append("\\\\");
            }
            IEnumerable<FieldCode> fields = wp.getMergeFields();
            
            if (fields != null)
            {
                foreach (FieldCode fc in fields)
                {
                    if (fc.Text.Contains(sReplace))
                    {
                        fc.Text = fc.Text.Replace(sReplace, sb.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Strips the braces from an "{INCLUDE name}" match and keeps the text after the
        /// 8-character "INCLUDE " prefix, so "{INCLUDE intro.docx}" yields "intro.docx". That name
        /// is looked up in a folder under the output path named by the model extension minus its
        /// first character. If the file exists, it is inserted and the placeholder is removed;
        /// otherwise the brace-less text stays in place.
        /// </summary>
        public string fcInclude(Match match)
        {
            string value = match.Value;
            value = value.Replace("{", "");
            value = value.Replace("}", "");
            string item = value.Substring(8);
            item = component.getOutputPath() + component.getModelExt().Substring(1) + "\\" + item;

            if (File.Exists(item))
            {
                wp.insertDoc(item);
                return "";
            }

            return value;
        }

        /// <summary>
        /// Passed to extractCsiTables to turn a braced object name such as "{Muro}" into its type
        /// code.
        /// </summary>
        public int funcGetType(string text)
        {
            string txt = text.Replace("{", "");
            txt = txt.Replace("}", "");
            return component.getCsiTypeByName(txt);
        }

        /// <summary>
        /// MatchEvaluator for regexVar. In console mode it echoes the match, then removes every
        /// brace and returns what convertStatement yields, which replaces the placeholder.
        /// </summary>
        public string fcText(Match match)
        {
            string value = match.Value;
            if (component.bConsole)
                Console.WriteLine(match.Value);
            value = value.Replace("{", "");
            value = value.Replace("}", "");

            string conv = convertStatement(value);
            return conv;
        }

        /// <summary>
        /// Finds the marked tables, works out how many rows each needs from its object type and
        /// filter, and deletes tables that would have no rows; wp then replicates the rows. When
        /// bConverted is true, it also fills each table's placeholders while that table's filter is
        /// active in the parser.
        /// </summary>
        public void expandTables(bool bConverted)
        {
            if (wp == null)
                return;
            List<Wordprocessor.csiInfoTable> tables = new List<Wordprocessor.csiInfoTable>(wp.extractCsiTables(funcGetType));
            if (tables != null && tables.Count > 0)
            {
                csiComponent componentToUse = component;
                foreach (Wordprocessor.csiInfoTable item in tables)
                {
                    if (!item.objectname.Equals(""))
                    {
                        item.list_ot_type = component.getCsiTypeByName(item.objectname);
                        if (item.list_ot_type > 0)
                        {
                            // Archive tables of type 208 are counted against cmpTipologie when it
                            // exists, and all other tables use the main component. The choice is
                            // remade for each table.
                            if (item.bArchivio && item.list_ot_type == 208 && component.cmpTipologie != null)
                                componentToUse = component.cmpTipologie;
                            else
                                componentToUse = component;

                            string sFilter = item.filter;
                            string sExtraFilter = "";
                            // A filter registered through addFilter for this type is combined with
                            // the table's own filter: table filter "A=1" and extra filter "B=2"
                            // give "A=1 AND (B=2)".
                            if (Filters.TryGetValue(item.list_ot_type, out sExtraFilter))
                            {
                                if (sFilter != "")
                                    sFilter = sFilter + " AND (" + sExtraFilter + ")";
                                else
                                    sFilter = sExtraFilter;
                            }

                            // Without a filter only the count is needed. With a filter, the
                            // matching objects' indexes are kept in order for the expanded rows. A
                            // null result leaves numR and indexes as extractCsiTables set them.
                            if (sFilter == "")
                                item.numR = componentToUse.getDataCount(item.list_ot_type);
                            else
                            { 
                                csiObject[] objects = componentToUse.getObjects(item.list_ot_type, sFilter);
                                if (objects != null)
                                {
                                    item.numR = objects.Length;
                                    item.indexes = new int[objects.Length];
                                    for (int j = 1; j <= objects.Length; j++)
                                        item.indexes[j - 1] = objects[j - 1].index;
                                }
                            }
                        }
                    }
                }
                // Removes tables whose type resolved to a positive code but which have no rows.
                // The scan restarts after each removal because RemoveAt shifts the later entries.
                // Tables whose type did not resolve are kept.
                bool bMore;
                do
                {
                    bMore = false;
                    for (int i = 1; i <= tables.Count; i++)
                    {
                        if (tables[i - 1].list_ot_type > 0 && tables[i - 1].numR == 0)
                        {
                            wp.body.RemoveChild(tables[i - 1].table);
                            tables.RemoveAt(i - 1);
                            bMore = true;
                            break;
                        }
                    }
                } while (bMore);

                if (bConverted)
                {
                    // Rows are replicated first, so the placeholder replacement below runs over
                    // the expanded rows.
                    wp.expandCsiTables(tables.ToArray());
                    for (int i = 1; i <= tables.Count; i++)
                    {
                        Wordprocessor.csiInfoTable info = tables[i - 1];
                        // Chosen per table. After the loop it keeps the value set for the last
                        // table, which later convertStatement calls will also use.
                        if (info.bArchivio && component.getCmpArchivio("tipologie") != null)
                            cmpArchivio = component.getCmpArchivio("tipologie");
                        else
                            cmpArchivio = null;
                        // The table's own filter takes priority; otherwise the first registered
                        // extra filter is used, whatever type it was added for. The global filter
                        // is cleared again after each table.
                        parser.clearFilterG();
                        if (info.filter != null && !info.filter.Equals(""))
                            parser.setFilterG(info.filter);
                        else if (Filters.Count > 0)
                        {
                            parser.setFilterG(Filters.First<KeyValuePair<int, string>>().Value);
                        }
                        wp.replacePatternInTable(info.table, new Regex(regexVar), new MatchEvaluator(fcText));
                        parser.clearFilterG();
                    }
                }
                else
                    wp.expandCsiTables(tables.ToArray());
            }

        }

        public string fcBlock1(Match match)
        {
            return match.Value;
        }

        public string fcBlock2(Match match)
        {
            return match.Value;
        }

        /// <summary>
        /// Handles "{Action.Type=Code}" and "{Action.Type.Func}". For "{Action.Muro=12}": value is
        /// "Action.Muro=12", value2 is "Muro=12", pos is 4, the type name is "Muro" and funcname is
        /// "12". The current object of that type then runs action 12; the '.' form runs
        /// ExecuteFunction with Func as its parameter. The placeholder is removed when an action
        /// runs, and also when the current object is missing.
        /// </summary>
        public string fcBlock3(Match match)
        {
            string value = match.Value.Substring(1, match.Value.Length - 2);
            int pos = value.IndexOf("Action.");
            if (pos == -1)
                return "";

            // Drops the 7 characters of "Action.", which regexBlock3 puts right after the opening
            // brace.
            string value2 = value.Substring(7, value.Length - 7);
            pos = value2.IndexOf("=");
            if (pos == -1)
            {
                pos = value2.IndexOf(".");
                if (pos == -1)
                    return match.Value;
            }

            string item_ot_typename = value2.Substring(0, pos);
            string funcname = value2.Substring(pos+1, value2.Length-pos-1);

            int item_ot_type = component.getCsiTypeByName(item_ot_typename);
            csiObject item_obj = null;
            if (item_ot_type != 0)
            {
                item_obj = component.getObject(item_ot_type, component.getCurrentObject(item_ot_type));
                if (item_obj == null)
                    return "";
            }

            // pos sits on the separator found above, so this picks the branch. A Code of 0, or one
            // that is not a valid short, falls through and keeps the placeholder.
            if (value2[pos] == '=')
            {
                short action = 0;
                Int16.TryParse(funcname, out action);
                if (action != 0)
                {
                    item_obj.ExecuteAction(this, action, 0, 0, "");
                    return "";
                }
            }
            else if (value2[pos] == '.')
            {
                item_obj.ExecuteAction(this, (short)Stile.ActionCode.ExecuteFunction, 0, 0, funcname);
                return "";
            }

            return match.Value;
        }

        /// <summary>
        /// Only the regexBlock3 form is processed here, and only in body paragraphs.
        /// </summary>
        public void expandBlocks()
        {
            if (wp != null)
                wp.replacePatternInParagraph(new Regex(regexBlock3), new MatchEvaluator(fcBlock3));
        }

        /// <summary>
        /// Replaces every regexVar placeholder in body paragraphs, then headers, then footers, each
        /// through fcText and so through the parser.
        /// </summary>
        public void convertText()
        {
            if (wp == null)
                return;
            wp.replacePatternInParagraph(new Regex(regexVar), new MatchEvaluator(this.fcText));
            wp.replacePatternInHeader(new Regex(regexVar), new MatchEvaluator(this.fcText));
            wp.replacePatternInFooter(new Regex(regexVar), new MatchEvaluator(this.fcText));
        }

        /// <summary>
        /// Plain text replacement in the body only, with no parser involved.
        /// </summary>
        public void convertText(string text, string replace)
        {
            if (wp == null)
                return;
            wp.replaceTextInBody(text, replace);
        }

        public void trim()
        {
            if (wp != null)
                wp.removeEmptyParagraphs();
        }

        /// <summary>
        /// Errors from the insert are swallowed, so a path that cannot be inserted simply adds
        /// nothing.
        /// </summary>
        public void appendDocument(string path)
        {
            try
            {
                wp.insertDoc(path);
            }
            catch (Exception)
            { }
        }

        public void appendText(string text)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public int createNewTable(int R, int C, double height, double width)
        {            
          return 0;
        }

        public void expandImages()
        {
            try
            {
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, "Errore del comando '$IMAGE': " + e.Message);
            }
        }

        public void setBkTable(int R, int C, System.Drawing.Color color)
        {   
        }

        public void setTextTable(int R, int C, string text)
        { 
        }

        public void setBorderTable(int R, int C, object style)
        {
        }

        public void setBorderTable(int R, object style)
        {
        }

        public void setAlignmentTable(int R, object style)
        {
        }

        public void setAlignmentTable(int R, int C, object style)
        {
        }

        /// <summary>
        /// Walks the top-level body elements in order. A paragraph starting "{IFBLOCK" is
        /// evaluated, and if the condition is false, every later element up to a paragraph starting
        /// "{ENDIF}" is removed; both marker paragraphs are always removed. Blocks do not nest,
        /// because the first "{ENDIF}" ends removal. Deletion waits until after the walk so the
        /// enumeration is not changed mid-loop.
        /// </summary>
        public void testIFBlocks()
        {
            List<Paragraph> removePgh = new List<Paragraph>();
            List<OpenXmlCompositeElement> listDel = new List<OpenXmlCompositeElement>();
            bool remove = false;
            IEnumerable<OpenXmlCompositeElement> elements = wp.body.Elements<OpenXmlCompositeElement>();
            foreach (OpenXmlCompositeElement item in elements)
            {                
                // An exact type-name match, so only Paragraph elements take this branch; tables
                // and other composites go to the else branch.
                if (item.GetType().Name == "Paragraph")
                {
                    Paragraph par = item as Paragraph;
                    if (par.InnerText.StartsWith("{IFBLOCK"))
                    {
                        string text = par.InnerText.Replace("\r\n", "").Trim();
                        // Removes the 9-character "{IFBLOCK " prefix and the closing brace, so
                        // "{IFBLOCK Tipo='A'}" gives "Tipo='A'".
                        string condition = text.Substring(9, text.Length - 10);
                        bool bIf = parser.parse_conditionComplex(condition);
                        remove = !bIf;
                        listDel.Add(par);
                    }
                    else if (par.InnerText.StartsWith("{ENDIF}"))
                    {
                        listDel.Add(par);
                        remove = false;
                    }
                    else
                    {
                        if (remove)
                            listDel.Add(par);
                    }                    
                }
                else
                {
                    if (remove)
                        listDel.Add(item);
                }
            }

            foreach (OpenXmlCompositeElement elem in listDel)
            {
                elem.RemoveAllChildren();
                elem.Remove();
            }

        }

        /// <summary>
        /// Repeats the inline condition pass as long as bChangeDoc is true after a pass. Any
        /// exception ends the loop without a report.
        /// </summary>
        public void testIFInternal()
        {
            if (wp == null)
                return;
            Regex rgx = new Regex(regexCondition, RegexOptions.Singleline);
            do
            {
                bChangeDoc = false;
                try
                {
                    wp.replaceConditionInParagraph(new Regex(regexCondition), parser.parse_condition);
                }
                catch
                {
                    break;
                }
            } while (bChangeDoc);
        }

        public void setSingolBorderTable(int R, int C)
        {

        }

        public void setSingolBorderTable(int R)
        {

        }

        public void setCenterAlignmentTable(int R)
        {

        }

        public void setCenterAlignmentTable(int R, int C)
        {

        }
    }
}
