/*
 * Fills and assembles a Word template through the Open XML SDK. Calling open or create sets the
 * shared wordprocessingDocument, mainPart and body fields, and every later method reads them, so
 * one of the two must run first. The other methods then splice external .docx files in as altChunk
 * parts, replace brace-delimited placeholders in body paragraphs, headers, footers and table cells
 * through regex callbacks, and resolve {IF ... THEN ...} conditions. Tables go through two steps:
 * extractCsiTables reads markers from each body table's first row into csiInfoTable records, and
 * expandCsiTables pairs those records with the tables by position and clones data rows.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace selbeZa
{
    public class Wordprocessor
    {
        /// <summary>
        /// Class model for maintaining parameter about Table cut
        /// </summary>
        public class csiInfoTable
        {
            /// <summary>
            /// Number of heading rows. A {HEADER=n} marker in the first row sets it to a value from
            /// 1 to 4. extractCsiTables reads column texts from row len_header + 1, and
            /// expandCsiTables flags the first len_header rows as repeating header rows.
            /// </summary>
            public int len_header = 1;
            public int len_body = 1;
            /// <summary>
            /// Set from 0 to 3 by a {FOOTER=n} marker in the first row. It stays 0 when no marker
            /// is present.
            /// </summary>
            public int len_footer = 0;
            /// <summary>
            /// Turned on by an {ARCHIVIO} marker in a table's first row. The marker text is then
            /// stripped from the cell.
            /// </summary>
            public bool bArchivio = false;
            /// <summary>
            /// Turned on by {SUM}. When it is true, expandCsiTables clones the second-to-last row
            /// instead of the last and inserts the clones ahead of the final row, so that row stays
            /// at the bottom.
            /// </summary>
            public bool bSum = false;
            public bool bDetail = false;
            public bool bMaster = false;
            /// <summary>
            /// Built from the FilterG, LIKE and comparison markers. For example, helper parts
            /// state/open from an equality marker give "state = 'open'", and a later city/Rome pair
            /// appends " AND (city = 'Rome')".
            /// </summary>
            public string filter = "";
            /// <summary>
            /// Taken from a {Sort=...} marker. When the first row holds several of them, the last
            /// one read wins.
            /// </summary>
            public string sort = "";
            public int list_ot_type = 0;
            /// <summary>
            /// expandCsiTables reads this as the total number of data rows to produce.
            /// extractCsiTables never sets it, so it stays 0 unless assigned between the two calls.
            /// </summary>
            public int numR = 0;
            /// <summary>
            /// numC and columns are reset for every row scanned. After extraction they describe the
            /// table's last row, and columns holds text only if that last row is row len_header +
            /// 1.
            /// </summary>
            public int numC = 0;
            public string[] columns = null;
            /// <summary>
            /// When non-null, clone j is tagged with indexes[j-1] and the template row with
            /// indexes[0]. The array therefore needs at least numR entries, or expansion throws
            /// IndexOutOfRangeException.
            /// </summary>
            public int[] indexes = null;
            public int object_ot_type = 0;
            /// <summary>
            /// The part after the dot in a {List.name} marker. While it is empty, expandCsiTables
            /// skips the table entirely.
            /// </summary>
            public string objectname = "";
            /// <summary>
            /// Holds the table this record was read from. expandCsiTables pairs records with tables
            /// by position rather than through this field.
            /// </summary>
            public Table table = null;
        }

        /// <summary>
        /// Delegate for implement condition in IF THEN statement
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public delegate bool FuncCheckCondition(string condition);

        /// <summary>
        /// delegate to return Type of some objects
        /// this is needed for insert controll of DataBinding
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public delegate int FuncGetType(string text);

        /// <summary>
        /// Matches "{INCLUDE " followed by word characters, '|', '.' or whitespace up to the
        /// closing brace, for example "{INCLUDE part.docx}". A '\' or ':' in the name stops the
        /// match, so such tags are not expanded.
        /// </summary>
        private const string regexInclude = @"{INCLUDE\s[\w|\.|\s]+}";

        /// <summary>
        /// Used only by open. AutoSave makes the SDK write changes back to the file when the
        /// package is closed or disposed.
        /// </summary>
        public OpenSettings openSettings;
        public WordprocessingDocument wordprocessingDocument;
        public MainDocumentPart mainPart;
        public Body body;
        public Header header;

        /// <summary>
        /// Counter for insertDoc. It is incremented before use, so the first id produced there is
        /// AltChunkId1.
        /// </summary>
        public int chunkID = 0;
        /// <summary>
        /// Directory placed in front of INCLUDE file names that carry no directory part. For
        /// example, with "C:\tpl", "part.docx" becomes "C:\tpl\part.docx".
        /// </summary>
        public string pathInclude = "";

        /// <summary>
        /// Counter for GetAltChunkFromFile. It is incremented after use, so the first id produced
        /// there is AltChunkId0.
        /// </summary>
        public int IdChunk = 0;
        /// <summary>
        /// Only prepares the open settings. The document, part and body fields stay null until open
        /// or create is called.
        /// </summary>
        public Wordprocessor()
        {
            openSettings = new OpenSettings();
            openSettings.AutoSave = true;
        }

        /// <summary>
        /// Open Wordprocessing Document for future reading/undate
        /// </summary>
        /// <param name="filepath">Path for Open file</param>
        public void open(string filepath)
        {
            // Opens the package for editing. The file must exist and must not be locked by another
            // process, or the SDK throws.
            wordprocessingDocument = WordprocessingDocument.Open(filepath, true, openSettings);

            // Assign a reference to the existing document body.
            mainPart = wordprocessingDocument.MainDocumentPart;
            // Assumes the package has a main part with a body. Every body-based method works on
            // this reference.
            body = wordprocessingDocument.MainDocumentPart.Document.Body;
        }

        public void create(string filepath)
        {
            // Builds a new package holding only a main part, an empty Document and a Body. No
            // settings, header or footer parts are added.
            wordprocessingDocument = WordprocessingDocument.Create(filepath, WordprocessingDocumentType.Document);
            mainPart = wordprocessingDocument.AddMainDocumentPart();

            mainPart.Document = new Document();
            body = mainPart.Document.AppendChild(new Body());
        }

        public void updateAllFields()
        {
            // First() throws InvalidOperationException when the package has no settings part,
            // which is the case for a package made by create.
            var settingsPart = wordprocessingDocument.MainDocumentPart.GetPartsOfType<DocumentSettingsPart>().First();
            UpdateFieldsOnOpen updateFields = new UpdateFieldsOnOpen();
            updateFields.Val = new DocumentFormat.OpenXml.OnOffValue(true);
            // Puts an updateFields element switched on at the start of the settings, so Word
            // recalculates fields such as page numbers or TOC when the file is next opened. Each
            // call adds one more such element.
            settingsPart.Settings.PrependChild(updateFields);
            settingsPart.Settings.Save();
        }

        public void setPathInclude(string path)
        {
            // Must be set before replaceInclude for bare file names to resolve against a
            // directory.
            pathInclude = path;
        }

        public void save()
        {
            // Writes pending changes into the package opened by open or create.
            wordprocessingDocument.Save();
        }

        public void save(string filepath)
        {
            // Writes a copy of the package to filepath.
            wordprocessingDocument.SaveAs(filepath);
        }

        public void close()
        {
            // Releases the package. With AutoSave, a package opened through open is written back
            // on close.
            wordprocessingDocument.Close();
        }

        /// <summary>
        /// Add a StyledParagraphText to the Body element.
        /// </summary>
        /// <param name="txt"></param>
        public void addParagraphInBody(string txt)
        {
            // Append a new paragraph and set its style to the StyledParagraphText style.
            Paragraph newPara = body.AppendChild(new Paragraph());

            // The run has no properties, so the text takes the paragraph's default formatting.
            Run run = newPara.AppendChild(new Run());
            run.AppendChild(new Text(txt));
        }

        /// <summary>
        /// Include a file with a list of argument,perform an insertion in the current code position
        /// </summary>
        /// <param name="filename"></param>
        public void insertDoc(string filename)
        {
            // The altChunk id must match the relationship id of the import part, which is why the
            // same string is used for both.
            this.chunkID++;
            string altChunkIdString = "AltChunkId" + this.chunkID;
            AlternativeFormatImportPart chunk = this.mainPart.AddAlternativeFormatImportPart(DocumentFormat.OpenXml.Packaging.AlternativeFormatImportPartType.WordprocessingML, altChunkIdString);

            // FileMode.Open throws FileNotFoundException when the file is missing, and in that
            // case the import part has already been added.
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
            {
                chunk.FeedData(fileStream);
            }

            AltChunk altChunk = new AltChunk();
            altChunk.Id = altChunkIdString;

            // Places the chunk after the last direct body paragraph. Last() throws
            // InvalidOperationException if the body has no paragraph.
            mainPart.Document.Body.InsertAfter(altChunk, mainPart.Document.Body.Elements<Paragraph>().Last());
            mainPart.Document.Save();
        }

        private AltChunk GetAltChunkFromFile(string filename, MainDocumentPart mainDocumentPart)
        {
            // Returns a detached altChunk whose id matches the new import part. The caller must
            // insert it into the document tree, or Word ignores the part.
            string altChunkIdString = "AltChunkId" + (IdChunk++);
            AlternativeFormatImportPart chunk = mainDocumentPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.WordprocessingML, altChunkIdString);
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
            {
                chunk.FeedData(fileStream);
            }

            AltChunk altChunk = new AltChunk { Id = altChunkIdString };
            return altChunk;
        }

        /// <summary>
        /// this method scan all the document looking for INCLUDE keyword,
        /// </summary>
        public void replaceInclude()
        {
            // Scans direct body paragraphs only, so INCLUDE tags inside tables, headers or footers
            // are not expanded. Each change sets evalNewParagraphs, and the do-while rescans the
            // body until a full pass changes nothing.
            bool evalNewParagraphs;
            Regex regex = new Regex(regexInclude);
            do
            {
                evalNewParagraphs = false;
                IEnumerable<Paragraph> paragraphs = body.Elements<Paragraph>();
                foreach (Paragraph paragraph in paragraphs)
                {
                    // Only the first INCLUDE match in a paragraph is acted on, because the
                    // paragraph is removed and the loop breaks. Any other text or tags in that
                    // paragraph are dropped with it.
                    foreach (Match match in regex.Matches(paragraph.InnerText))
                    {
                        string txt = match.Value;
                        txt = txt.Replace("{", "");
                        txt = txt.Replace("}", "");
                        // Worked example: "{INCLUDE part.docx}" loses its braces to give "INCLUDE
                        // part.docx", and cutting the eight-character prefix leaves "part.docx".
                        string path = txt.Substring("INCLUDE ".Length);

                        // check if write absolute path
                        if (Path.GetDirectoryName(txt).Equals("")) path = pathInclude + "\\" + txt.Substring("INCLUDE ".Length);

                        // When the resolved file is missing, the paragraph holding the tag is
                        // still deleted, so a bad name leaves no visible trace in the output.
                        if (File.Exists(path))
                        {
                            AltChunk altChunk = GetAltChunkFromFile(path, mainPart);
                            // The altChunk is inserted before the paragraph and the paragraph is
                            // then removed, so the included content takes the tag's place in the
                            // body order.
                            paragraph.RemoveAllChildren<Run>();
                            paragraph.InsertBeforeSelf(altChunk);
                            paragraph.Remove();
                            evalNewParagraphs = true;
                        }
                        else
                        {
                            paragraph.RemoveAllChildren<Run>();
                            paragraph.Remove();
                            evalNewParagraphs = true;
                        }

                        // Stops reading matches for a paragraph that has just been removed from
                        // the tree.
                        break;
                    }
                }
            } while (evalNewParagraphs);
        }

        /// <summary>
        /// Function for adding a docx file in the end of main document
        /// </summary>
        /// <param name="filename"></param>
        public void addfile(string filename)
        {
            // The chunk and its id come from GetAltChunkFromFile, so ids here share the IdChunk
            // counter with replaceInclude.
            AltChunk altChunk = GetAltChunkFromFile(filename, mainPart);

            // Add this to main document
            body.InsertAfterSelf(altChunk);
        }

        /// <summary>
        /// query all MergeFields
        /// It is also good to note that you must split up the FieldCode element as it may
        /// contain a space, in which case the Descendants function may not work
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FieldCode> getMergeFields()
        {
            // Collects field codes from the main document first, then from each header part, then
            // from each footer part. The returned elements are live nodes, so editing them edits
            // the document.
            var FieldCodeList = new List<FieldCode>();

            FieldCodeList.AddRange(wordprocessingDocument.MainDocumentPart.RootElement.Descendants<FieldCode>());
            foreach (HeaderPart headerPart in wordprocessingDocument.MainDocumentPart.HeaderParts)
            {
                FieldCodeList.AddRange(headerPart.RootElement.Descendants<FieldCode>());
            }
            foreach (FooterPart footerPart in wordprocessingDocument.MainDocumentPart.FooterParts)
            {
                FieldCodeList.AddRange(footerPart.RootElement.Descendants<FieldCode>());
            }
            return FieldCodeList;
        }

        /// <summary>
        /// query of all Text with find string and replace this with replace string
        /// </summary>
        /// <param name="findText"></param>
        /// <param name="replaceText"></param>
        /// <returns></returns>
        public bool replaceTextInBody(string findText, string replaceText)
        {
            // Works on each Text element on its own, so a findText split across runs is not found.
            // An empty findText makes Contains true and String.Replace throw ArgumentException.
            // The method returns true whenever no exception occurs.
            foreach (Text t in body.Descendants<Text>()) if (t.Text.Contains(findText)) t.Text = t.Text.Replace(findText, replaceText);

            return true;
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="fc"></param>
        public void replacePatternInParagraph(Regex regex, MatchEvaluator fc)
        {
            // Only direct body paragraphs are searched. Each match rebuilds the paragraph as one
            // plain run, so run formatting such as bold or fonts is lost.
            IEnumerable<Paragraph> elements = body.Elements<Paragraph>();

            foreach (Paragraph paragraph in elements)
            {
                foreach (Match match in regex.Matches(paragraph.InnerText))
                {
                    // Matches come from the text as it was before the loop, but each step reads
                    // the current text. For "Hi {A} {A}", the first match replaces both copies,
                    // and the second call to fc still runs but finds nothing left to replace.
                    string newStr = paragraph.InnerText.Replace(match.Value, fc(match));
                    paragraph.RemoveAllChildren<Run>();
                    paragraph.AppendChild(new Run(new Text(newStr)));
                }
            }
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="CheckCondition"></param>
        public void replaceConditionInParagraph(Regex regex, FuncCheckCondition CheckCondition)
        {
            // Only matches containing both "{IF" and "THEN" are changed. Other matches are left as
            // they are.
            IEnumerable<Paragraph> elements = body.Elements<Paragraph>();

            foreach (Paragraph paragraph in elements)
            {
                foreach (Match match in regex.Matches(paragraph.InnerText))
                {
                    // Worked example: for "{IF x>1 THEN ok}", indexIF is 0 and indexTHEN is 8. The
                    // condition is the 5 characters after "{IF", trimmed to "x>1". The THEN part,
                    // from index 12, becomes "ok" after trimming and removing "}".
                    int indexIF = match.Value.IndexOf("{IF");
                    int indexTHEN = match.Value.IndexOf("THEN");

                    if (indexIF >= 0 && indexTHEN >= 0)
                    {
                        string fullString = paragraph.InnerText;
                        string newText = "";
                        // The text is captured before the runs are removed. When the condition is
                        // false, the whole match is replaced with an empty string.
                        paragraph.RemoveAllChildren<Run>();
                        string cond = match.Value.Substring(indexIF + 3, indexTHEN - indexIF - 3).Trim();
                        //Se la condizione si valuta vero prendo la parte fino alla } di chiusura
                        if (CheckCondition(cond))
                            newText = match.Value.Substring(indexTHEN + 4).Trim().Replace("}", "");

                        // Every "}" in the THEN part is stripped, not only the closing one. The
                        // paragraph ends up as a single unformatted run.
                        paragraph.AppendChild(new Run(new Text(fullString.Replace(match.Value, newText))));
                    }
                }
            }
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="fc"></param>
        public void replacePatternInHeader(Regex regex, MatchEvaluator fc)
        {
            // RootElement.Elements returns only top-level paragraphs in each header part, so text
            // inside tables or text boxes in a header is not searched.
            foreach (HeaderPart elem in wordprocessingDocument.MainDocumentPart.HeaderParts)
            {
                IEnumerable<Paragraph> elements = elem.RootElement.Elements<Paragraph>();

                foreach (Paragraph paragraph in elements)
                {
                    foreach (Match match in regex.Matches(paragraph.InnerText))
                    {
                        string newStr = paragraph.InnerText.Replace(match.Value, fc(match));
                        paragraph.RemoveAllChildren<Run>();
                        paragraph.AppendChild(new Run(new Text(newStr)));
                    }
                }
            }
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="fc"></param>
        public void replacePatternInFooter(Regex regex, MatchEvaluator fc)
        {
            // Same rebuild-per-match behaviour as the header variant, applied to the top-level
            // paragraphs of each footer part.
            foreach (FooterPart elem in wordprocessingDocument.MainDocumentPart.FooterParts)
            {
                IEnumerable<Paragraph> elements = elem.RootElement.Elements<Paragraph>();

                foreach (Paragraph paragraph in elements)
                {
                    foreach (Match match in regex.Matches(paragraph.InnerText))
                    {
                        string newStr = paragraph.InnerText.Replace(match.Value, fc(match));
                        paragraph.RemoveAllChildren<Run>();
                        paragraph.AppendChild(new Run(new Text(newStr)));
                    }
                }
            }
        }

        /// <summary>
        /// Generate and append a new row into table from infos of csiInfoTable class
        /// </summary>
        /// <param name="infotable"></param>
        /// <param name="i">Index on infotable</param>
        /// <returns></returns>
        public TableRow makeRow(csiInfoTable infotable, int i)
        {
            // Produces numC cells, with cell j holding columns[j-1] as plain text. The row is
            // returned without being added to any table, and columns must hold at least numC
            // entries.
            TableRow tr = new TableRow();

            for (int j = 1; j <= infotable.numC; j++)
            {
                TableCell tc = new TableCell();
                tc.Append(new Paragraph(new Run(new Text(infotable.columns[j - 1]))));
                tr.Append(tc);
            }

            return tr;
        }

        /// <summary>
        /// Extract all table from body of document
        /// and assign all properties into a explicit csiInfoTable[] object
        /// </summary>
        /// <param name="fgt"></param>
        /// <returns></returns>
        public csiInfoTable[] extractCsiTables(FuncGetType fgt)
        {
            // Produces one record per direct body table in document order. expandCsiTables relies
            // on that same order to pair records with tables.
            List<csiInfoTable> infos = new List<csiInfoTable>();
            var tables = body.Elements<Table>();

            foreach (var t in tables)
            {
                csiInfoTable infotable = new csiInfoTable();

                infotable.table = t;

                var rows = t.Elements<TableRow>();
                // Rows are taken by 1-based position j. Row 1 carries the markers, and row
                // len_header + 1 supplies the column texts.
                for (int j = 1; j <= rows.Count(); j++)
                {
                    TableRow tr = rows.ElementAt(j - 1);

                    var cells = tr.Elements<TableCell>();
                    infotable.numC = cells.Count();

                    infotable.columns = new string[infotable.numC];

                    for (int i = 1; i <= cells.Count(); i++)
                    {
                        TableCell tc = cells.ElementAt(i - 1);

                        // Each paragraph in a cell is read on its own, so a marker is only
                        // recognised when it lies within a single paragraph's text.
                        foreach (Paragraph p in tc.Elements<Paragraph>())
                        {
                            // txt keeps the original text and ntxt has the markers stripped. The
                            // comparison after the marker checks rewrites the paragraph only when
                            // something was removed.
                            string txt = p.InnerText;
                            string ntxt = p.InnerText;

                            // Markers are honoured only in the first row. Because len_header may
                            // change here, the check for the column row uses the updated value:
                            // with {HEADER=2}, the column texts come from row 3.
                            if (j == 1)
                            {
                                // The HEADER checks run in ascending order, so when several appear
                                // in one paragraph the highest n is kept.
                                if (ntxt.Contains("{HEADER=1}"))
                                {
                                    ntxt = ntxt.Replace("{HEADER=1}", "");
                                    infotable.len_header = 1;
                                }
                                if (ntxt.Contains("{HEADER=2}"))
                                {
                                    ntxt = ntxt.Replace("{HEADER=2}", "");
                                    infotable.len_header = 2;
                                }
                                if (ntxt.Contains("{HEADER=3}"))
                                {
                                    ntxt = ntxt.Replace("{HEADER=3}", "");
                                    infotable.len_header = 3;
                                }
                                if (ntxt.Contains("{HEADER=4}"))
                                {
                                    ntxt = ntxt.Replace("{HEADER=4}", "");
                                    infotable.len_header = 4;
                                }
                                if (ntxt.Contains("{SUM}"))
                                {
                                    ntxt = ntxt.Replace("{SUM}", "");
                                    infotable.bSum = true;
                                }
                                if (ntxt.Contains("{DETAIL}"))
                                {
                                    ntxt = ntxt.Replace("{DETAIL}", "");
                                    infotable.bDetail = true;
                                }
                                if (ntxt.Contains("{MASTER}"))
                                {
                                    ntxt = ntxt.Replace("{MASTER}", "");
                                    infotable.bMaster = true;
                                }

                                if (ntxt.Contains("{ARCHIVIO}"))
                                {
                                    ntxt = ntxt.Replace("{ARCHIVIO}", "");
                                    infotable.bArchivio = true;
                                }

                                // As with HEADER, a later FOOTER match overwrites len_footer, so
                                // the highest one found wins.
                                if (ntxt.Contains("{FOOTER=1}"))
                                {
                                    ntxt = ntxt.Replace("{FOOTER=1}", "");
                                    infotable.len_footer = 1;
                                }
                                if (ntxt.Contains("{FOOTER=2}"))
                                {
                                    ntxt = ntxt.Replace("{FOOTER=2}", "");
                                    infotable.len_footer = 2;
                                }

                                if (txt.Contains("{FOOTER=3}"))
                                {
                                    ntxt = ntxt.Replace("{FOOTER=3}", "");
                                    infotable.len_footer = 3;
                                }

                                // Extract objectname and remove {List name} param
                                if (!ntxt.Equals(""))
                                {
                                    // Example: "{List.Area}" gives "List.Area" between the braces,
                                    // which splits on '.' into "List" and "Area", so objectname
                                    // becomes "Area". The marker is removed only when exactly one
                                    // match exists and it contains exactly one dot.
                                    Regex regex = new Regex(@"{List.+?[A-z]}");
                                    MatchCollection matches = regex.Matches(ntxt);

                                    if (matches.Count == 1)
                                    {
                                        string temp = matches[0].Value.Substring(1, matches[0].Value.Length - 2);
                                        string[] args = temp.Split(new Char[] { '.' });
                                        if (args != null && args.Length == 2)
                                        {
                                            infotable.objectname = args[1];
                                            ntxt = ntxt.Replace(matches[0].Value, "");
                                        }
                                    }
                                }

                                if (!ntxt.Equals(""))
                                {
                                    // Each FilterG match overwrites filter with the single part
                                    // returned by the template helper, after curly quotes are
                                    // turned into straight apostrophes. The marker text is removed
                                    // even when the helper does not return exactly one part.
                                    Regex regex = new Regex(@"{FilterG\=[\w\'\s\.\%\=\’\‘]*}");
                                    MatchCollection matches = regex.Matches(ntxt);

                                    if (matches.Count > 0)
                                    {
                                        foreach (Match m in matches)
                                        {
                                            string[] args = ExtStrings.getParamsFromTemplate("{FilterG=@}", m.Value);
                                            if (args != null && args.Length == 1)
                                            {
                                                string ss = args[0];
                                                ss = ss.Replace('’', '\'');
                                                ss = ss.Replace('‘', '\'');
                                                infotable.filter = ss;
                                            }
                                            ntxt = ntxt.Replace(m.Value, "");
                                        }
                                    }
                                }

                                if (!ntxt.Equals(""))
                                {
                                    // Sort values are stored without quote conversion, and the
                                    // marker is removed whether or not a value was taken from it.
                                    Regex regex = new Regex(@"{Sort\=[\w\'\s\.\%\=\’\‘]*}");
                                    MatchCollection matches = regex.Matches(ntxt);

                                    if (matches.Count > 0)
                                    {
                                        foreach (Match m in matches)
                                        {
                                            string[] args = ExtStrings.getParamsFromTemplate("{Sort=@}", m.Value);
                                            if (args != null && args.Length == 1)
                                            {
                                                string ss = args[0];
                                                infotable.sort = ss;
                                            }
                                            ntxt = ntxt.Replace(m.Value, "");
                                        }
                                    }
                                }

                                if (!ntxt.Equals(""))
                                {
                                    // A single LIKE marker replaces any filter built so far
                                    // instead of appending to it. For example, parts Name and A*
                                    // give "Name LIKE 'A*'". With two or more LIKE markers, none
                                    // of them is processed.
                                    Regex regex = new Regex(@"{Filter\.[A-z|*]+\sLIKE\s[A-z|*|.]+}");
                                    MatchCollection matches = regex.Matches(ntxt);
                                    if (matches.Count == 1)
                                    {
                                        string[] args = ExtStrings.getParamsFromTemplate("{Filter.@ LIKE @}", matches[0].Value);
                                        if (args != null && args.Length == 2)
                                            infotable.filter = args[0] + " LIKE '" + args[1] + "'";

                                        ntxt = ntxt.Replace(matches[0].Value, "");

                                    }
                                }
                                //  {Filter.state=*}
                                if (!ntxt.Equals(""))
                                {
                                    // The equality clauses start the filter when it is empty and
                                    // are otherwise appended as " AND (field = 'value')". Each
                                    // clause is taken only when the template helper returns
                                    // exactly two parts.
                                    Regex regex = new Regex(@"[\{Filter]{1}[\w|\.]*\=[\w |\.|\ |\']*\}{1}");
                                    MatchCollection matches = regex.Matches(ntxt);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match m in matches)
                                        {
                                            string[] args = ExtStrings.getParamsFromTemplate("{Filter.@=@}", m.Value);
                                            if (args != null && args.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = args[0] + " = '" + args[1] + "'";
                                                else
                                                    infotable.filter = infotable.filter + " AND " + "(" + args[0] + " = '" + args[1] + "')";
                                            }

                                            ntxt = ntxt.Replace(m.Value, "");

                                        }
                                    }
                                }
                                if (!ntxt.Equals(""))
                                {
                                    // The not-equal clause is built the same way as the equality
                                    // clause, using <> between the field and the quoted value.
                                    Regex regex = new Regex(@"[\{Filter]{1}[\w|\.]*\<\>[\w |\.|\ |\']*\}{1}");
                                    MatchCollection matches = regex.Matches(ntxt);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match m in matches)
                                        {
                                            string[] args = ExtStrings.getParamsFromTemplate("{Filter.@<>@}", m.Value);
                                            if (args != null && args.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = args[0] + " <> '" + args[1] + "'";
                                                else
                                                    infotable.filter = infotable.filter + " AND " + "(" + args[0] + " <> '" + args[1] + "')";
                                            }

                                            ntxt = ntxt.Replace(m.Value, "");

                                        }
                                    }
                                }
                                if (!ntxt.Equals(""))
                                {
                                    // The less-or-equal clause follows the same rule: it starts
                                    // the filter when the filter is empty, and otherwise is
                                    // appended inside parentheses after AND.
                                    Regex regex = new Regex(@"[\{Filter]{1}[\w|\.]*\<\=[\w |\.|\ |\']*\}{1}");
                                    MatchCollection matches = regex.Matches(ntxt);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match m in matches)
                                        {
                                            string[] args = ExtStrings.getParamsFromTemplate("{Filter.@<=@}", m.Value);
                                            if (args != null && args.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = args[0] + " <= '" + args[1] + "'";
                                                else
                                                    infotable.filter = infotable.filter + " AND " + "(" + args[0] + " <= '" + args[1] + "')";
                                            }

                                            ntxt = ntxt.Replace(m.Value, "");

                                        }
                                    }
                                }
                                if (!ntxt.Equals(""))
                                {
                                    // The greater-or-equal clause follows the same rule. Values
                                    // are always quoted as strings, whatever type the field has.
                                    Regex regex = new Regex(@"[\{Filter]{1}[\w|\.]*\>\=[\w |\.|\ |\']*\}{1}");
                                    MatchCollection matches = regex.Matches(ntxt);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match m in matches)
                                        {
                                            string[] args = ExtStrings.getParamsFromTemplate("{Filter.@>=@}", m.Value);
                                            if (args != null && args.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = args[0] + " >= '" + args[1] + "'";
                                                else
                                                    infotable.filter = infotable.filter + " AND " + "(" + args[0] + " >= '" + args[1] + "')";
                                            }
                                            ntxt = ntxt.Replace(m.Value, "");
                                        }
                                    }
                                }
                            }
                            else if (j == infotable.len_header + 1)
                            {
                                // Column text is the paragraph's full original text. If a cell has
                                // several paragraphs, the last one overwrites the earlier ones.
                                infotable.columns[i - 1] = txt;
                            }

                            // Only paragraphs that actually had markers stripped are rebuilt, and
                            // they become one unformatted run.
                            if (!txt.Equals(ntxt))
                            {
                                p.RemoveAllChildren<Run>();
                                p.AppendChild(new Run(new Text(ntxt)));
                            }
                        }
                    }
                }

                infos.Add(infotable);
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Set a table header with Task = TableHeader
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="num"></param>
        public void setTableHeader(IEnumerable<TableRow> rows, int num)
        {
            // Flags rows 1 to num as repeating header rows. ElementAt throws
            // ArgumentOutOfRangeException when num exceeds the row count, and each call appends
            // another TableHeader to the row properties.
            for (int j = 1; j <= num; j++)
            {
                TableRow tr = rows.ElementAt(j - 1);

                // Header set
                if (tr.TableRowProperties == null)
                    tr.TableRowProperties = new TableRowProperties();
                tr.TableRowProperties.AppendChild(new TableHeader());
            }
        }

        public void clearRow(TableRow row)
        {
            // Elements<Text>() yields only the row's direct children, so the method blanks only
            // Text elements attached directly to the row.
            IEnumerable<Text> tList = row.Elements<Text>();
            if (tList != null)
            {
                foreach (Text t in tList)
                {
                    t.Text = "";
                }
            }
        }

        /// <summary>
        /// Placeholder for setting the footer of a table
        /// </summary>
        /// <param name="t"></param>
        public void setTableFooter(Table t)
        {
        }

        /// <summary>
        /// This function make all expand table operation needed.
        /// it expand table clone row and setting index
        /// verify sum
        /// 
        /// </summary>
        /// <param name="infotables"></param>
        public void expandCsiTables(csiInfoTable[] infotables)
        {
            // Table i is paired with infotables[i-1], so the array must have at least as many
            // entries as there are direct body tables. It should come from extractCsiTables run on
            // the same body.
            var tables = body.Elements<Table>();

            for (int i = 1; i <= tables.Count(); i++)
            {
                Table t = tables.ElementAt(i - 1);

                csiInfoTable infotable = infotables[i - 1];

                // With n of 0 or 1, no rows are cloned and only the template row is tagged with
                // the first index.
                int n = infotable.numR;

                if (infotable.objectname.Equals("")) continue;

                var rows = t.Elements<TableRow>();
                // Tables without a {List.name} marker, or with fewer than two rows, are left
                // unchanged.
                if (rows == null || rows.Count() < 2) continue;


                setTableHeader(rows, infotable.len_header);

                // The template is the last row, or the second-to-last when bSum is set, so the sum
                // row is not repeated.
                TableRow tr = rows.Last();
                if (infotable.bSum) tr = rows.ElementAt(rows.Count() - 2);

                // Example: with objectname Area, numR 3 and no indexes, the clones get runs
                // "{Area.index=2}" and "{Area.index=3}", and the template later gets
                // "{Area.index=1}". The template is tagged after cloning so the clones do not
                // inherit its tag.
                for (int j = 2; j <= n; j++)
                {
                    // A deep clone keeps the template's formatting and placeholders, so the later
                    // regex passes can fill each copy using its index tag.
                    TableRow tAdd = tr.CloneNode(true) as TableRow;

                    TableCell tc = tAdd.GetFirstChild<TableCell>();

                    // A clone whose first child is not a cell is dropped and never added to the
                    // table.
                    if (tc != null)
                    {
                        Paragraph p1 = tc.GetFirstChild<Paragraph>();
                        if (p1 != null)
                        {
                            if (infotables[i - 1].indexes == null) p1.InsertBefore(new Run(new Text("{" + infotables[i - 1].objectname + ".index=" + j + "}")), p1.GetFirstChild<Run>());
                            else p1.InsertBefore(new Run(new Text("{" + infotables[i - 1].objectname + ".index=" + infotables[i - 1].indexes[j - 1] + "}")), p1.GetFirstChild<Run>());//{Area.index=0}
                        }
                        // Without a sum row, clones are appended in order at the end. With one,
                        // InsertAt counts every table child: with a properties element, a grid,
                        // one header row, the template and the sum row, j=2 goes to position 4 and
                        // j=3 to position 5, both ahead of the sum row.
                        if (!infotable.bSum) t.Append(tAdd);
                        else t.InsertAt(tAdd, infotable.len_header + j + 1);
                    }
                }

                // The first index tag goes on the original template row, so all numR rows end up
                // tagged from 1 to n in table order.
                TableCell tc0 = tr.GetFirstChild<TableCell>();

                if (tc0 != null)
                {
                    Paragraph p1 = tc0.GetFirstChild<Paragraph>();
                    if (p1 != null)
                    {
                        if (infotables[i - 1].indexes == null) p1.InsertBefore(new Run(new Text("{" + infotables[i - 1].objectname + ".index=1}")), p1.GetFirstChild<Run>());
                        else p1.InsertBefore(new Run(new Text("{" + infotables[i - 1].objectname + ".index=" + infotables[i - 1].indexes[0] + "}")), p1.GetFirstChild<Run>());
                    }
                }

                // Add a footer

                setTableFooter(t);
            }
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="fc"></param>
        public void replacePatternInTables(Regex regex, MatchEvaluator fc)
        {
            // Only direct body tables and the paragraphs directly in their cells are processed.
            // Nested tables are not reached.
            IEnumerable<Table> tables = body.Elements<Table>();

            foreach (Table table in tables)
            {
                foreach (TableRow row in table.Elements<TableRow>())
                {
                    foreach (TableCell cell in row.Elements<TableCell>())
                    {
                        foreach (Paragraph paragraph in cell.Elements<Paragraph>())
                        {
                            //empty paragraph dont do
                            if (!paragraph.InnerText.Equals("") && paragraph.InnerText.Contains("{"))
                            {
                                bool changeProcess = false;
                                do
                                {
                                    // The replacement repeats until a pass leaves the text
                                    // unchanged, so evaluator output that contains further
                                    // placeholders is expanded too. An evaluator whose output
                                    // always matches and always differs keeps the loop running.
                                    string newText = regex.Replace(paragraph.InnerText, fc);

                                    if (!newText.Equals(paragraph.InnerText))
                                    {
                                        paragraph.RemoveAllChildren<Run>();
                                        paragraph.AppendChild(new Run(new Text(newText)));
                                        changeProcess = true;
                                    }
                                    else
                                        changeProcess = false;
                                } while (changeProcess);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="tables"></param>
        /// <param name="regex"></param>
        /// <param name="fc"></param>
        public void replacePatternInTables(IEnumerable<Table> tables, Regex regex, MatchEvaluator fc)
        {
            // Same repeated replacement as the body-wide version, but limited to the tables passed
            // in, for example a subset chosen by the caller.
            foreach (Table table in tables)
            {
                foreach (TableRow row in table.Elements<TableRow>())
                {
                    foreach (TableCell cell in row.Elements<TableCell>())
                    {
                        foreach (Paragraph paragraph in cell.Elements<Paragraph>())
                        {
                            //empty paragraph dont do
                            if (!paragraph.InnerText.Equals("") && paragraph.InnerText.Contains("{"))
                            {
                                bool changeProcess = false;
                                do
                                {
                                    string newText = regex.Replace(paragraph.InnerText, fc);

                                    if (!newText.Equals(paragraph.InnerText))
                                    {
                                        paragraph.RemoveAllChildren<Run>();
                                        paragraph.AppendChild(new Run(new Text(newText)));
                                        changeProcess = true;
                                    }
                                    else
                                        changeProcess = false;
                                } while (changeProcess);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Search pattern with Regular expressions and then perform a call back for return the replacing the text
        /// this function replace all occourences of a pattern with new text
        /// </summary>
        /// <param name="table"></param>
        /// <param name="regex"></param>
        /// <param name="fc"></param>
        public void replacePatternInTable(Table table, Regex regex, MatchEvaluator fc)
        {
            // Same repeated replacement, applied to one table. Paragraphs that change are rebuilt
            // as a single unformatted run.
            foreach (TableRow row in table.Elements<TableRow>())
            {
                foreach (TableCell cell in row.Elements<TableCell>())
                {
                    foreach (Paragraph paragraph in cell.Elements<Paragraph>())
                    {
                        //empty paragraph dont do
                        if (!paragraph.InnerText.Equals("") && paragraph.InnerText.Contains("{"))
                        {
                            bool changeProcess = false;
                            do
                            {
                                string newText = regex.Replace(paragraph.InnerText, fc);

                                if (!newText.Equals(paragraph.InnerText))
                                {
                                    paragraph.RemoveAllChildren<Run>();
                                    paragraph.AppendChild(new Run(new Text(newText)));
                                    changeProcess = true;
                                }
                                else
                                    changeProcess = false;
                            } while (changeProcess);
                        }
                    }
                }
            }
        }

        public void removeEmptyParagraphs()
        {
            MainDocumentPart mainDocumentPart = wordprocessingDocument.MainDocumentPart;
            Document document = mainDocumentPart.Document;

            var paragraphs = document.Descendants<Paragraph>().ToList();
            var deleted = paragraphs.RemoveAll(p => p.InnerText.Trim() == string.Empty);
            document.Save();
        }

        /// <summary>
        /// Make a Table and return object like tyis
        /// </summary>
        /// <returns></returns>
        public Table makeTable()
        {
            // Builds a detached table that is not added to the document. Double borders of size 24
            // eighths of a point, that is 3 pt, are set on the outer edges and inner gridlines.
            Table table = new Table();

            table.AppendChild<TableProperties>(
                        new TableProperties(
                                new TableBorders(
                                        new TopBorder()
                                        {
                                            Val = new EnumValue<BorderValues>(BorderValues.Double),
                                            Size = 24
                                        },
                                        new BottomBorder()
                                        {
                                            Val = new EnumValue<BorderValues>(BorderValues.Double),
                                            Size = 24
                                        },
                                        new LeftBorder()
                                        {
                                            Val = new EnumValue<BorderValues>(BorderValues.Double),
                                            Size = 24
                                        },
                                        new RightBorder()
                                        {
                                            Val = new EnumValue<BorderValues>(BorderValues.Double),
                                            Size = 24
                                        },
                                        new InsideHorizontalBorder()
                                        {
                                            Val = new EnumValue<BorderValues>(BorderValues.Double),
                                            Size = 24
                                        },
                                        new InsideVerticalBorder()
                                        {
                                            Val = new EnumValue<BorderValues>(BorderValues.Double),
                                            Size = 24
                                        }
                                )
                        )
                );

            // Append a TableRow to the Table.
            TableRow tr = new TableRow();

            // Prepare a TableCell.
            TableCell tc1 = new TableCell();

            // Specify the width property of the table cell.
            tc1.Append(new TableCellProperties(
                new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "2400" }));

            // Specify the first paragraph of the table cell.
            tc1.Append(new Paragraph(new Run(new Text("some text"))));

            // Append the TableCell to the TableRow.
            tr.Append(tc1);

            // Prepare another TableCell.
            TableCell tc2 = new TableCell(tc1.OuterXml);
            // tc2 is parsed from tc1's XML, so it is a separate element with the same width and
            // text.
            tr.Append(tc2);

            // Append the TableRow to the Table.
            table.Append(tr);
            return table;
        }

        public Table getTable(string name)
        {
            // FirstOrDefault returns null when no body table satisfies the comparison.
            return body.Elements<Table>().Where(t => t.XName.Equals(name)).FirstOrDefault();
        }

        public void setCenterAlignmentTable(Table table, int C)
        {

        }
    }
}
