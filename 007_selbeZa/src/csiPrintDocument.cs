/*
 * Fills a Word template with object data and saves the result as .docx or, by default, converts it
 * to PDF. The constructor points a csiParser at the chosen object. open copies the template to a
 * GUID-named temp .docx and opens that copy through a Wordprocessor. The caller then runs steps
 * such as expandTables, testConditionalBlocks, expandBlocks, convertText and trim, and close saves
 * and converts. Brace placeholders are matched by regex and handed to fcText, which passes them
 * through convertStatement to the parser, so the parser, cmpArchivio and Filters are state shared
 * across these steps. open must succeed first: some methods skip their work when wp is null, but
 * AppendDocument, checkInclude and testIFBlocks use wp directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Linq;
using DocumentFormat.OpenXml;

namespace selbeZa
{
    public class csiPrintDocument
    {
        /// <summary>
        /// Only the exact value "pdf" makes close run the PDF conversion; any other value keeps the
        /// saved .docx as the output.
        /// </summary>
        public string formatExt = "pdf";
        public int defaultCurrent = 1;
        public string sort = "";
        Wordprocessor wp;
        string template;
        /// <summary>
        /// Path of the working copy. close swaps its extension to .pdf after conversion, so
        /// getOutput returns the final file.
        /// </summary>
        public string outfilename;
        public csiComponent component;
        /// <summary>
        /// When set, convertStatement evaluates placeholders against this component instead of
        /// component; expandTables sets it once per table.
        /// </summary>
        public csiComponent cmpArchivio;
        public csiParser parser;
        public string defaultObjName;
        public csiObject defaultObj;
        public bool bChangeDoc = false;
        public string dir;
        /// <summary>
        /// Extra filters keyed by object type code. expandTables ANDs them onto a table's own
        /// filter and may use the first entry as the parser's global filter.
        /// </summary>
        public Dictionary<int, string> Filters;
        /// <summary>
        /// Filled by AddBaseFilter; each type code can hold only one entry, because Dictionary.Add
        /// throws on a duplicate key.
        /// </summary>
        public Dictionary<int, string> baseFilters;
        public int currentTable = 0;

        /// <summary>
        /// modo di stampa dei documenti: vista (formato Document.ViewFormat) o modifica (Document.EditFormat)
        /// </summary>
        public enum printMode
        {
            view,
            edit
        }

        /// <summary>
        /// modo di stampa per l'editor (printMode.edit)
        /// </summary>
        public const int renderForEditor = (int)printMode.edit;

        /// <summary>
        /// Matches one brace-wrapped placeholder made of word characters, dots, '=' or '$', such as
        /// {Obj.Nome} or {x=3}.
        /// </summary>
        const string regexVar = @"\{{1}[\w|\.|\=|\$]*\}{1}";
        /// <summary>
        /// Matches an inline "{IF name&lt;op&gt;value THEN text}", where op is built from '=',
        /// '&lt;' or '&gt;' and the THEN text may hold spaces, punctuation and arithmetic signs.
        /// </summary>
        const string regexCondition = @"{IF\s[\w|\.]+[\=|\<|\>]+[\w|\']+\sTHEN\s[\w|\.|\s|\'|\,|\(|\)|\/|*|+|-|;|\=|’|-|:|-]+}";
        const string regexBlock1 = @"\{{1}[\w|\.|\=|\:|']*\}{1}";
        const string regexBlock2 = @"\{{1}Action.[\w]*=[\w]*\}{1}";
        /// <summary>
        /// The dots after Action are unescaped and match any character, so both {Action.Obj=5} and
        /// {Action.Obj.param} reach fcBlock3.
        /// </summary>
        const string regexBlock3 = @"\{{1}Action.[\w]*.[\w]*\}{1}";
        /// <summary>
        /// Matches the {INCLUDE name} form that fcInclude takes apart.
        /// </summary>
        const string regexInclude = @"{INCLUDE\s[\w|\.]+}";

        /// <summary>
        /// Binds the parser to the named object at the given index. If that object cannot be
        /// resolved, the exception is swallowed and defaultObj stays null.
        /// </summary>
        public csiPrintDocument(csiComponent component, string objectName, int index)
        {
            this.component = component;
            defaultObjName = objectName;
            defaultCurrent = index;
            parser = new csiParser(component);
            this.parser.setCurrent(objectName, index);
            this.Filters = new Dictionary<int, string>();
            this.baseFilters = new Dictionary<int, string>();
            try
            {
                this.defaultObj = component.getObject(this.component.getCsiTypeByName(this.defaultObjName), this.defaultCurrent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the template's own directory as the include path.
        /// </summary>
        public bool open(string template)
        {
            return this.open(template, Path.GetDirectoryName(template));
        }

        /// <summary>
        /// Sets outfilename to a new temp .docx name before copying, so the field holds that path
        /// even when the copy fails. Every failure in copying, opening or patching is shown to the
        /// user and makes open return false.
        /// </summary>
        public bool open(string template, string pathInclude)
        {
            //get Temp folder from csiComponent

            outfilename = getDefaultFilename() + ".docx";
            
            try
            {
                // All work happens on the copy, so the template file itself is never modified.
                System.IO.File.Copy(template, outfilename, true);
                this.template = outfilename;
                wp = new Wordprocessor();
                wp.open(this.template);
                // The include folder is set on the Wordprocessor before the $OUTPUT field paths
                // are rewritten from it.
                wp.pathInclude = pathInclude;

                //update include text
                updateIncludeTextPath(pathInclude);
            }
            catch (Exception ex)
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.ShowError("Impossibile aprire il template: " + template + " (" + ex.Message + ")");
                return false;
            }
            return true;
        }
        public string getDefaultFilename()
        {
            // Each call returns a new unique name in the component's temp folder, with no
            // extension.
            return component.getTempPath() + System.Guid.NewGuid().ToString();
        }

        public void close()
        {
            this.close(false);
        }
        public void close(bool bUpdateFields)
        {
            if (wp != null)
            {
                try
                {
                    // Fields are refreshed before save so that their updated results are written
                    // into the file.
                    if (bUpdateFields)
                        wp.updateAllFields();
                    wp.save();
                    wp.close();
                    // Conversion starts only after the document is saved and closed, because the
                    // external converter is given the path of the file on disk.
                    if(formatExt.Equals("pdf"))
                    {
                        try
                        {
                            //convert and rename doc in pdf
                            System.Diagnostics.Process process = new System.Diagnostics.Process()
                            {
                                StartInfo =
                            {
                                FileName = csiTaskManager.EdsDIR + @"\bin\doc2pdf.exe",
                                Arguments = "\"" + outfilename + "\"",
                                UseShellExecute = false,
                                CreateNoWindow = true,
                                WorkingDirectory = csiTaskManager.EdsDIR + @"\bin"
                            }
                            };
                            process.Start();
                            // Waits until the converter exits, then points outfilename at the same
                            // name with .pdf, so x.docx becomes x.pdf.
                            process.WaitForExit();
                            outfilename = System.IO.Path.ChangeExtension(outfilename, ".pdf");
                        }
                        catch (Exception ex)
                        {
                            csiActionCommand ac = new csiActionCommand(component, this);
                            ac.ShowError("Impossibile eseguire la conversione in pdf" + template + " (" + ex.Message + ")");
                        }
                    }
                }
                catch(Exception ex)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.ShowError("Impossibile eseguire la conversione in pdf" + template + " (" + ex.Message + ")");
                }
            }
        }
        public void AddBaseFilter(int ot_type, string filter)
        {
            // Dictionary.Add throws if a base filter for this type is already stored.
            this.baseFilters.Add(ot_type, filter);
        }

        public class Document
        {
            public string filename;
            public Document(string filename)
            {
                this.filename = filename;
            }
        }

        public delegate string printDocDelegate(string template, int mode);

        public void AppendDocument(Document insertdoc)
        {
            // The Document overload goes through insertDoc, while the string overload goes through
            // addfile.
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

        public void addFilter(int ot_type,string filter)
        {
            // Only one filter can be stored per type code; a second Add for the same code throws.
            this.Filters.Add(ot_type, filter);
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
            this.outfilename = filename;
        }
        public bool setCurrent(string objName, int current)
        {
            return this.parser.setCurrent(objName, current);
        }

        /// <summary>
        /// Splits the placeholder text on '='. One part is read as a value through parse_var2, two
        /// parts are run as an assignment, and any other count returns the text unchanged. For
        /// example, "Obj.Nome" yields the parsed value and "x=3" yields "" when the assignment
        /// succeeds.
        /// </summary>
        public string convertStatement(string cc)
        {
            string[] vars = cc.Split(new char[] { '=' });
            if (vars.Length == 1)
            {
                // When a table has set cmpArchivio, the value is read from that component, and the
                // parser is switched back to component afterwards.
                if (cmpArchivio != null)
                    parser.setComponent(cmpArchivio);
                string o = "";
                try
                {
                    // A parse failure yields an empty string, so an unresolved placeholder
                    // disappears from the document.
                    o = parser.parse_var2(vars[0]);
                }
                catch
                {
                }
                parser.setComponent(this.component);
                return o;
            }
            else if (vars.Length == 2)
            {
                if (cmpArchivio != null)
                    parser.setComponent(cmpArchivio);
                // Returns "" on success so the assignment leaves no text behind; if
                // parse_assignment fails, the original text is returned.
                if (parser.parse_assignment(vars[0], vars[1]))
                    return "";
                else
                    return cc;
            }
            return cc;
        }

        public void setProcess(int percent)
        {
            // Publishes the progress percent on the component's printProcess field.
            this.component.printProcess = percent;
        }


        public void testConditionalBlocks()
        {
            this.testConditionalBlocks(1);
        }
        /// <summary>
        /// Type 1 evaluates inline {IF ...} conditions and type 2 evaluates {IFBLOCK}...{ENDIF}
        /// paragraph blocks; any other value does nothing.
        /// </summary>
        public void testConditionalBlocks(int type)
        {
            if (type.Equals(1))
                this.testIFInternal();
            else
                if (type.Equals(2))
                this.testIFBlocks();
        }

        public void checkInclude()
        {
            wp.replaceInclude();
        }

        /// <summary>
        /// Takes the directory part of pathInclude, doubles every backslash, and writes the result
        /// in place of $OUTPUT in every merge field code. For example, C:\a\b gives C:\a, written
        /// as C:\\a. When open(template) is used, pathInclude is already a directory, so this step
        /// moves up to its parent.
        /// </summary>
        public void updateIncludeTextPath(string pathInclude)
        {
            string pattern = "$OUTPUT";
            string path = Path.GetDirectoryName(pathInclude);
            StringBuilder sb = new StringBuilder();
            //create sb replacing \ by \\
            for (int i = 1; i <= path.Length; i++)
            {
                if (path[i-1] != '\\')
                    sb.Append(path[i-1]);
                else
                    sb.Append("\\\\");
            }

            IEnumerable<FieldCode> fcs = wp.getMergeFields();
            // No merge fields means there is nothing to patch.
            if (fcs == null)
                return;
            foreach (FieldCode fc in fcs)
            {
                if (fc.Text.Contains(pattern) == true)
                {
                    fc.Text = fc.Text.Replace(pattern, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Strips the braces and the 8-character "INCLUDE " prefix, so {INCLUDE a.docx} gives
        /// a.docx. It then looks for that name under the output path plus the model extension
        /// without its first character. If the file exists, it is inserted and the placeholder is
        /// removed; otherwise the text without braces is returned.
        /// </summary>
        public string fcInclude(Match match)
        {
            string m = match.Value;
            m = m.Replace("{", "");
            m = m.Replace("}", "");
            string fn = m.Substring(8);
            fn = component.getOutputPath() + component.getModelExt().Substring(1) + "\\" + fn;
            if (File.Exists(fn))
            {
                wp.insertDoc(fn);
                return "";
            }
            return m;
        }

        /// <summary>
        /// Callback for extractCsiTables that turns a brace-wrapped object name into its type code
        /// through the component.
        /// </summary>
        public int funcGetType(string text)
        {
            string cc = text.Replace("{", "");
            cc = cc.Replace("}", "");
            return this.component.getCsiTypeByName(cc);
        }

        /// <summary>
        /// MatchEvaluator for regexVar. It echoes the match in console mode, strips the braces and
        /// returns whatever convertStatement produces as the replacement text.
        /// </summary>
        public string fcText(Match match)
        {
            string m = match.Value;
            if (component.bConsole)
                Console.WriteLine(match.Value);
            m = m.Replace("{", "");
            m = m.Replace("}", "");
            return this.convertStatement(m);
        }

        /// <summary>
        /// Expands the template tables tied to object lists. Each table learns its object type and
        /// row count, tables with a known type but no rows are deleted, and the Wordprocessor grows
        /// the rest. With bConverted true, the placeholders are then filled one table at a time,
        /// with the parser's global filter set for that table.
        /// </summary>
        public void expandTables(bool bConverted)
        {
            if (wp == null)
                return;

            List<Wordprocessor.csiInfoTable> tables = new List<Wordprocessor.csiInfoTable>(this.wp.extractCsiTables(new Wordprocessor.FuncGetType(this.funcGetType)));
            if (tables != null && tables.Count > 0)
            {
                //get rows for every table
                csiComponent component = this.component;
                foreach (Wordprocessor.csiInfoTable item in tables)
                {
                    //if component is not specified the component sent to print is the current component
                    if (!item.objectname.Equals(""))
                    {
                        // A table naming an unknown object keeps a type code of 0 or less here and
                        // is left out of counting and removal.
                        item.list_ot_type = this.component.getCsiTypeByName(item.objectname);
                        if (item.list_ot_type > 0)
                        {
                            // The literal 208 is compared as it stands. Only when it matches, with
                            // bArchivio set and a cmpTipologie present, are rows read from
                            // cmpTipologie.
                            if (item.bArchivio && item.list_ot_type == 208 && this.component.cmpTipologie != null) //only tipology v 3.0
                                component = this.component.cmpTipologie;
                            else
                                component = this.component;

                            string filter = item.filter;
                            string baseFilter = "";
                            // A type-level entry in Filters is ANDed with the table's own filter,
                            // so "A" and "B" give "A AND (B)". When the table has no filter of its
                            // own, the Filters entry is used alone.
                            if (this.Filters.TryGetValue(item.list_ot_type, out baseFilter))
                            {
                                if (filter != "")
                                    filter = filter + " AND (" + baseFilter + ")";
                                else
                                    filter = baseFilter;
                            }
                            if (filter == "")
                            {
                                // With no filter, the row count is taken directly and indexes is
                                // not filled.
                                item.numR = component.getDataCount(item.list_ot_type);
                            }
                            else
                            {
                                // Filtered rows keep their object indexes in order, so indexes[i]
                                // is the index of the i-th matching object.
                                csiObject[] objs = component.getObjects(item.list_ot_type, filter);
                                if (objs != null)
                                {
                                    item.numR = objs.Length;
                                    item.indexes = new int[objs.Length];
                                    for (int y = 1; y <= objs.Length; y++)
                                        item.indexes[y - 1] = objs[y - 1].index;
                                }
                            }
                        }
                    }
                }

                // The scan restarts after each removal because RemoveAt shifts the list, and it
                // stops on a pass that removes nothing. For example, row counts 0, 3, 0 take three
                // passes, and the last pass removes nothing.
                bool bEnd = false;
                //remove tables with num rows = 0;
                do
                {
                    bEnd = false;
                    for(int i=1;i<=tables.Count;i++)
                    {
                        if (((tables[i-1].list_ot_type > 0) && (tables[i-1].numR == 0)))
                        {
                            // The table is taken out of the document body as well as the list, so
                            // an empty object list leaves no table in the output.
                            this.wp.body.RemoveChild(tables[i-1].table);
                            tables.RemoveAt(i - 1);
                            bEnd = true;
                            break;
                        }
                    }
                }
                while (bEnd == true);


                if (bConverted)
                {
                    // Expansion runs before filling, so the fill pass works on the table as
                    // already expanded.
                    wp.expandCsiTables(tables.ToArray());
                    for (int i = 1; i <= tables.Count; i++)
                    {
                        // cmpArchivio is chosen per table and is not reset after the loop, so
                        // later convertStatement calls still read from the last table's choice.
                        Wordprocessor.csiInfoTable info = tables[i - 1];

                        //get component for child;
                        if (info.bArchivio && this.component.getCmpArchivio("tipologie") != null)
                            this.cmpArchivio = this.component.getCmpArchivio("tipologie");
                        else
                            this.cmpArchivio = null;
                        // The global filter is cleared before and after each table so one table's
                        // filter cannot carry into the next. A table without its own filter uses
                        // the first Filters entry.
                        parser.clearFilterG();
                        if ((info.filter != null)&&(!info.filter.Equals("")))
                            parser.setFilterG(info.filter);
                        else
                            if (this.Filters.Count > 0)
                            parser.setFilterG(this.Filters.First().Value);
                        wp.replacePatternInTable(info.table, new Regex(regexVar), new MatchEvaluator(this.fcText));
                        parser.clearFilterG();
                    }
                }
                else
                {
                    wp.expandCsiTables(tables.ToArray());
                }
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
        /// Runs an object action named in the document and removes its placeholder. {Action.Obj=5}
        /// gives cmp "Obj" and pars "5", and command 5 is run on that type's current object.
        /// {Action.Obj.xyz} runs action 173 with "xyz" as the text argument.
        /// </summary>
        public string fcBlock3(Match match)
        {
            string txt = match.Value.Substring(1, match.Value.Length - 2);
            if (txt.IndexOf("Action.") == -1)
                return "";
            string action;
            action = txt.Substring(7, txt.Length - 7);
            int pos;
            pos = action.IndexOf("=");
            // '=' is looked for first, so {Action.Obj=a.b} is split at '=' rather than at the dot.
            if (pos == -1)
            {
                pos = action.IndexOf(".");
                if (pos == -1)
                    return match.Value;

            }
            string cmp;
            cmp = action.Substring(0, pos);
            string pars;
            pars = action.Substring(pos + 1, action.Length - pos - 1);
            int type = component.getCsiTypeByName(cmp);
            csiObject obj = null;
            // For a known type, the action targets that type's current object; if no such object
            // is found, the placeholder is removed.
            if (type != 0)
            {
                obj = component.getObject(type, component.getCurrentObject(type));
                if (obj == null)
                    return "";
            }
            if (action[pos] == '=')
            {
                {
                    Int16 comm = 0;
                    // A non-numeric or zero command leaves comm at 0, and the placeholder is then
                    // returned unchanged.
                    Int16.TryParse(pars, out comm);
                    if (!comm.Equals(0))
                    {
                        obj.ExecuteAction(this, comm,0,0,"");
                        return "";
                    }
                }
            }
            else
            {
                if (action[pos] == '.')
                {
                    obj.ExecuteAction(this, 173, 0, 0, pars);
                    return "";
                }

            }
            return match.Value;
        }

        public void expandBlocks()
        {
            if (wp != null)
            {
                // Only {Action...} blocks in body paragraphs are processed here.
                wp.replacePatternInParagraph(new Regex(regexBlock3), new MatchEvaluator(this.fcBlock3));
            }
        }
        public void convertText()
        {
            if (wp != null)
            {
                // Fills every regexVar placeholder in body paragraphs, then in headers, then in
                // footers, all through fcText.
                wp.replacePatternInParagraph(new Regex(regexVar), new MatchEvaluator(this.fcText));
                wp.replacePatternInHeader(new Regex(regexVar), new MatchEvaluator(this.fcText));
                wp.replacePatternInFooter(new Regex(regexVar), new MatchEvaluator(this.fcText));
            }
        }

        public void convertText(string text, string replace)
        {
            if (wp != null)
            {
                // Plain text replacement in the body only, with no parsing.
                wp.replaceTextInBody(text, replace);
            }
        }

        public void trim()
        {
            if (wp != null)
            {
                wp.removeEmptyParagraphs();
            }
        }

        public void appendDocument(string path)
        {
            try
            {
                // Insert errors are swallowed, so a failed append happens without any message.
                wp.insertDoc(path);
            }
            catch (Exception)
            {
            }
        }
        public void appendText(string text)
        {
        }
        public int createNewTable(int R, int C, double height, double width)
        {
            return 0;
        }
        public void expandImages()
        {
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
        public void setSingolBorderTable(int R, int C)
        {
        }
        public void setSingolBorderTable(int R)
        {
        }
        public void setBorderTable(int R, object style)
        {
        }

        public void setCenterAlignmentTable(int R)
        {
        }
        public void setCenterAlignmentTable(int R, int C)
        {
        }
        public void setAlignmentTable(int R, object style)
        {
        }
        public void setAlignmentTable(int R, int C, object style)
        {
        }

        /// <summary>
        /// Removes {IFBLOCK condition} ... {ENDIF} sections whose condition is false. Both marker
        /// paragraphs are always removed. Every body element between them, paragraph or table, is
        /// removed only when parse_conditionComplex returns false. Blocks do not nest, because the
        /// first {ENDIF} ends removal.
        /// </summary>
        public void testIFBlocks()
        {

            List<OpenXmlCompositeElement> elements = new List<OpenXmlCompositeElement>();
            bool bRemove = false;
            foreach (OpenXmlCompositeElement par in wp.body.Elements<OpenXmlCompositeElement>())
            {
                if (par.GetType().Name == "Paragraph")
                {
                    Paragraph p = par as Paragraph;
                    if (p.InnerText.StartsWith("{IFBLOCK"))
                    {
                        string v = p.InnerText.Replace("\r\n", "").Trim();
                        // Cuts off the 9-character "{IFBLOCK " prefix and the closing brace, so
                        // "{IFBLOCK a=1}" (13 chars) gives Substring(9, 3) = "a=1".
                        string condition = v.Substring(9, v.Length - 10);
                        bRemove = !parser.parse_conditionComplex(condition);
                        elements.Add(p);
                    }
                    else
                    {
                        if (p.InnerText.StartsWith("{ENDIF}"))
                        {
                            elements.Add(p);
                            bRemove = false;
                        }
                        else
                        {
                            if(bRemove)
                                elements.Add(p);
                        }
                    }
                }
                else
                {
                    if (bRemove)
                        elements.Add(par);
                }
            }
            // Elements are removed only after the walk ends, because removing them while
            // enumerating Elements would disturb the enumeration.
            foreach(OpenXmlCompositeElement el in elements)
            {
                el.RemoveAllChildren();
                el.Remove();
            }
        }
        /// <summary>
        /// Applies parse_condition to every inline {IF ...} match in paragraphs. It repeats while
        /// bChangeDoc is set back to true during a pass, and any exception ends the loop without
        /// being rethrown.
        /// </summary>
        public void testIFInternal()
        {
            if (wp == null)
                return;
            Regex regC = new Regex(regexCondition, RegexOptions.Singleline);

            do
            {
                // The flag is reset before each pass so the loop stops once a pass leaves it
                // false.
                bChangeDoc = false;
                try
                {
                    wp.replaceConditionInParagraph(regC, new Wordprocessor.FuncCheckCondition(this.parser.parse_condition));
                }
                catch
                {
                    break;
                }
            }
            while (bChangeDoc);
        }        
    }
}
