/*
 * Wraps an Open XML word-processing package for template filling: open or create a document, then
 * edit its main part, headers, footers and tables in place. Include markers in body paragraphs are
 * swapped for alt-chunk parts built from other .docx files, and placeholder patterns are rewritten
 * through caller-supplied MatchEvaluator or condition callbacks, each rewrite collapsing the
 * paragraph into a single plain run. Tables take two steps: extractCsiTables reads directives from
 * each table's first row into csiInfoTable records, and expandCsiTables, given those records in
 * the same order with numR filled in, clones a template row and tags each copy with an index
 * marker that a later pattern pass can replace. The wordprocessingDocument, mainPart and body
 * fields are set by open or create and must be set before any other method runs.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;

using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    public class Wordprocessor
    {
        /// <summary>
        /// Matches a marker such as {INCLUDE part.docx}: the word INCLUDE, one whitespace
        /// character, then one or more letters, digits, underscores, dots, pipes or whitespace up
        /// to the closing brace. Backslashes, slashes and colons are outside the character class,
        /// so a matched marker can never carry a directory path.
        /// </summary>
        private const string regexInclude = "{INCLUDE\\s[\\w|\\.|\\s]+}";

        /// <summary>
        /// Used only by open; create builds its package without these settings.
        /// </summary>
        public OpenSettings openSettings;
        public WordprocessingDocument wordprocessingDocument;
        public MainDocumentPart mainPart;
        public Body body;
        public Header header;

        /// <summary>
        /// Folder joined with a backslash in front of every include name in replaceInclude; with
        /// the default empty value a name such as part.docx becomes \part.docx.
        /// </summary>
        public string pathInclude = "";

        /// <summary>
        /// Counter for insertDoc; it is incremented before use, so the first id produced there is
        /// AltChunkId1.
        /// </summary>
        public int chunkID = 0;

        /// <summary>
        /// Separate counter for GetAltChunkFromFile; new int() is 0 and the post-increment there
        /// makes the first id AltChunkId0.
        /// </summary>
        public int IdChunk = new int();

        //Inizializzo
        public Wordprocessor()
        {
            // AutoSave lets the SDK write pending changes back to the package when it is closed or
            // disposed, for packages opened through open.
            openSettings = new OpenSettings();
            openSettings.AutoSave = true;
        }

        public void open(string filepath)
        {
            // Opens the file for editing (second argument true); the three fields set here are
            // what every other method relies on, so open or create must run first.
            this.wordprocessingDocument = WordprocessingDocument.Open(filepath, true, this.openSettings);
            this.mainPart = this.wordprocessingDocument.MainDocumentPart;
            // body points at the live Body element of the main document, so edits made through it
            // change the package contents.
            this.body = this.wordprocessingDocument.MainDocumentPart.Document.Body;
        }

        public void create(String filepath)
        {
            // Starts an empty package at filepath, then adds a main part and gives it an empty
            // Document root.
            this.wordprocessingDocument = WordprocessingDocument.Create(filepath, WordprocessingDocumentType.Document);
            this.mainPart = this.wordprocessingDocument.AddMainDocumentPart();
            mainPart.Document = new DocumentFormat.OpenXml.Wordprocessing.Document();
            body = new Body();
        }

        public void updateAllFields()
        {
            // First() throws InvalidOperationException when the package has no document settings
            // part, as with one freshly built by create.
            var docPart = this.wordprocessingDocument.MainDocumentPart.GetPartsOfType<DocumentSettingsPart>().First();
            var updateFields = new UpdateFieldsOnOpen() { Val = new OnOffValue(true) };
            // The updateFields element is placed at the start of the settings; it asks the
            // application that opens the file to refresh all fields, such as a table of contents.
            docPart.Settings.PrependChild(updateFields);
            // The settings part is saved on its own because it is a separate part from the main
            // document.
            docPart.Settings.Save();
        }

        public void setPathInclude(string path)
        {
            this.pathInclude = path;
        }

        //Salvo
        public void save()
        {
            // Writes pending changes to the package opened or created earlier.
            this.wordprocessingDocument.Save();
        }

        public void save(string filepath)
        {
            // SaveAs writes a copy to filepath; this instance stays bound to the package it came
            // from.
            this.wordprocessingDocument.SaveAs(filepath);
        }
        // Chiudo
        public void close()
        {
            // After Close the fields still refer to the closed package, so open or create must run
            // again before further calls.
            this.wordprocessingDocument.Close();
        }

        public void addParagraphInBody(string txt)
        {
            // Appends at the end of body a paragraph holding one run with the given text; no
            // formatting is applied.
            this.body.AppendChild(new Paragraph()).AppendChild(new Run()).AppendChild(new Text(txt));
        }

        /// <summary>
        /// Embeds a whole .docx as an alt-chunk right after the last top-level paragraph of the
        /// body, then saves the main document.
        /// </summary>
        public void insertDoc(string filename)
        {
            this.chunkID++;

            String chunkId = "AltChunkId" + chunkID;

            // The part stores the file's bytes under relationship id chunkId; the AltChunk element
            // below refers to it by that id, so both must use the same string.
            AlternativeFormatImportPart altChunk1 = this.mainPart
                .AddAlternativeFormatImportPart(AlternativeFormatImportPartType.WordprocessingML, chunkId);

            // File.Open with FileMode.Open throws when filename does not exist; the stream is
            // closed as soon as its bytes are copied into the part.
            using (FileStream wordFile = File.Open(filename, FileMode.Open))
            {
                altChunk1.FeedData(wordFile);
            }

            AltChunk acf = new AltChunk();

            acf.Id = chunkId;

            // Last() throws InvalidOperationException when the body has no top-level paragraph; a
            // paragraph nested in a table is not counted.
            this.mainPart.Document.Body.InsertAfter(
                acf,
                this.mainPart.Document.Body.Elements<Paragraph>().Last()
                );
            // Saving writes the new AltChunk element into the main part; the imported part was
            // already filled by FeedData.
            this.mainPart.Document.Save();
        }

        /// <summary>
        /// Same steps as insertDoc but returns the AltChunk unplaced, leaving its position to the
        /// caller; the import part is added to mainDocumentPart at once, so it exists even if the
        /// chunk is never inserted.
        /// </summary>
        private AltChunk GetAltChunkFromFile(string filename, MainDocumentPart mainDocumentPart)
        {
            // The id is built from the current IdChunk value, which then grows by one, so
            // successive calls yield AltChunkId0, AltChunkId1 and so on.
            string newAltChunkId = "AltChunkId" + IdChunk++;

            AlternativeFormatImportPart chunk = mainDocumentPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.WordprocessingML, newAltChunkId);
            using (FileStream chunkFile = File.Open(filename, FileMode.Open))
            {
                chunk.FeedData(chunkFile);
            }


            AltChunk altChunk = new AltChunk();

            altChunk.Id = newAltChunkId;

            return altChunk;
        }

        /// <summary>
        /// Expands include markers in top-level body paragraphs, repeating whole passes over the
        /// body until a pass changes nothing.
        /// </summary>
        public void replaceInclude()
        {
            Regex rgInclude = new Regex(regexInclude);

            bool again;
            do
            {
                again = false;

                // Only direct children of body are scanned, so markers inside tables, headers or
                // footers stay in place.
                foreach (Paragraph p in body.Elements<Paragraph>())
                {
                    foreach (Match m in rgInclude.Matches(p.InnerText))
                    {
                        string pattern = m.Value;

                        // Removing the braces turns {INCLUDE a.docx} into INCLUDE a.docx;
                        // Substring(8) then skips the seven letters of INCLUDE and the whitespace
                        // after them, leaving a.docx.
                        pattern = pattern.Replace("{", "");
                        pattern = pattern.Replace("}", "");

                        string fileName = pattern.Substring(8);

                        // GetDirectoryName of the stripped marker is empty when no path separator
                        // appears, which holds for every text the include pattern can match, so
                        // the name is joined to pathInclude; with pathInclude tpl this gives
                        // tpl\a.docx.
                        if (Path.GetDirectoryName(pattern).Equals(""))
                        {
                            fileName = pathInclude + "\\" + pattern.Substring(8);
                        }

                        if (File.Exists(fileName))
                        {
                            // The chunk takes the paragraph's place: it is inserted before the
                            // paragraph and the paragraph is then removed, so the included content
                            // appears where the marker stood.
                            AltChunk altChunk = GetAltChunkFromFile(fileName, this.mainPart);

                            p.RemoveAllChildren<Run>();
                            p.InsertBeforeSelf<AltChunk>(altChunk);
                            p.Remove();
                            // Only the first marker of a paragraph is acted on; break leaves the
                            // match loop, and again forces a new pass because the paragraph list
                            // has changed.
                            again = true;
                            break;
                        }
                        else
                        {
                            //FILE INESISTENTE
                            p.RemoveAllChildren<Run>();
                            // A marker naming a missing file is handled silently: its whole
                            // paragraph is dropped, along with any other text it held.
                            p.Remove();
                            // Each pass that sets again removes at least one paragraph, and the
                            // inserted chunks are not paragraphs, so the passes end once no marker
                            // is left.
                            again = true;
                            break;
                        }
                    }
                }
            }
            while (again);
        }

        public void addfile(string filename)
        {
            // Adds the file as an alt-chunk placed as the next sibling of the body element itself,
            // not among the body's children.
            AltChunk altChunk = GetAltChunkFromFile(filename, this.mainPart);

            body.InsertAfterSelf<AltChunk>(altChunk);
        }

        /// <summary>
        /// Collects every FieldCode element, at any depth, from the main document, then from each
        /// header part and each footer part, in that order, into one list; the list is empty when
        /// there are none.
        /// </summary>
        public System.Collections.Generic.IEnumerable<FieldCode> getMergeFields()
        {
            var rh = new List<FieldCode>();

            rh.AddRange(this.wordprocessingDocument.MainDocumentPart.RootElement.Descendants<FieldCode>());

            foreach (var item in this.wordprocessingDocument.MainDocumentPart.HeaderParts)
            {
                rh.AddRange(item.RootElement.Descendants<FieldCode>());
            }

            foreach (var item in this.wordprocessingDocument.MainDocumentPart.FooterParts)
            {
                rh.AddRange(item.RootElement.Descendants<FieldCode>());
            }

            return (rh);
        }

        /// <summary>
        /// Replaces findText inside each Text element separately, so a string split across two runs
        /// is not found; tables are covered because Descendants walks all depths. An empty findText
        /// makes String.Replace throw ArgumentException. Returns true in every other case.
        /// </summary>
        public bool replaceTextInBody(string findText, string replaceText)
        {
            foreach (Text txt in this.body.Descendants<Text>())
            {
                if (txt.Text.Contains(findText))
                {
                    txt.Text = txt.Text.Replace(findText, replaceText);
                }
            }
            return (true);
        }

        /// <summary>
        /// Callback for replaceConditionInParagraph: receives the trimmed text between IF and THEN
        /// and returns whether the THEN text is kept.
        /// </summary>
        public delegate bool FuncCheckCondition(string condition);

        /// <summary>
        /// Rewrites each top-level body paragraph that matches regex, putting fc's result in place
        /// of each matched text.
        /// </summary>
        public void replacePatternInParagraph(Regex regex, MatchEvaluator fc)
        {
            foreach (Paragraph p in body.Elements<Paragraph>())
            {
                foreach (Match m in regex.Matches(p.InnerText))
                {
                    // Each match replaces every occurrence of its text in the paragraph's current
                    // text, and the paragraph is then rebuilt as one unformatted run; Hi {name}
                    // with fc returning Ann becomes one run reading Hi Ann. Matches come from the
                    // text before rewriting, so fc runs once per original match.
                    string nParagraph = p.InnerText.Replace(m.Value, fc(m));
                    p.RemoveAllChildren<Run>();
                    p.AppendChild(new Run(new Text(nParagraph)));
                }
            }
        }

        /// <summary>
        /// Resolves markers such as {IF cond THEN text}: the marker is replaced by text when
        /// CheckCondition(cond) is true and by nothing otherwise.
        /// </summary>
        public void replaceConditionInParagraph(Regex regex, FuncCheckCondition CheckCondition)
        {
            foreach (Paragraph p in body.Elements<Paragraph>())
            {
                foreach (Match m in regex.Matches(p.InnerText))
                {
                    int iF = m.Value.IndexOf("{IF");
                    int posTHEN = m.Value.IndexOf("THEN");

                    // A match lacking either {IF or THEN is left untouched, runs included.
                    if (iF >= 0 && posTHEN >= 0)
                    {
                        string nParagraph = p.InnerText;
                        string value = "";

                        // Runs are cleared before the condition is checked, but nParagraph already
                        // holds the full text, so the paragraph is rebuilt from it below.
                        p.RemoveAllChildren<Run>();

                        // Worked case {IF x>1 THEN yes}: iF is 0 and posTHEN is 8, so Substring(3,
                        // 5) gives the text between them with spaces, and Trim leaves x>1.
                        string condition = m.Value.Substring(iF + 3, posTHEN - iF - 3).Trim();
                        if (CheckCondition(condition))
                        {
                            // Skipping the four letters of THEN leaves a space, yes and the
                            // closing brace; Trim and the brace removal reduce that to yes, and
                            // any brace inside the kept text is removed too.
                            value = m.Value.Substring(posTHEN + 4).Trim().Replace("}", "");
                        }

                        p.AppendChild(new Run(new Text(nParagraph.Replace(m.Value, value))));
                    }
                }
            }
        }

        /// <summary>
        /// Same rewrite as replacePatternInParagraph, applied to the top-level paragraphs of every
        /// header part.
        /// </summary>
        public void replacePatternInHeader(Regex regex, MatchEvaluator fc)
        {
            foreach (HeaderPart hp in this.wordprocessingDocument.MainDocumentPart.HeaderParts)
            {
                foreach (Paragraph p in hp.RootElement.Elements<Paragraph>())
                {
                    foreach (Match m in regex.Matches(p.InnerText))
                    {
                        string nParagraph = p.InnerText.Replace(m.Value, fc(m));
                        p.RemoveAllChildren<Run>();
                        p.AppendChild(new Run(new Text(nParagraph)));
                    }
                }
            }
        }

        /// <summary>
        /// Same rewrite for the top-level paragraphs of every footer part; a paragraph inside a
        /// table in a footer is not reached.
        /// </summary>
        public void replacePatternInFooter(Regex regex, MatchEvaluator fc)
        {
            foreach (FooterPart fp in this.wordprocessingDocument.MainDocumentPart.FooterParts)
            {
                foreach (Paragraph p in fp.RootElement.Elements<Paragraph>())
                {
                    foreach (Match m in regex.Matches(p.InnerText))
                    {
                        string nParagraph = p.InnerText.Replace(m.Value, fc(m));
                        p.RemoveAllChildren<Run>();
                        p.AppendChild(new Run(new Text(nParagraph)));
                    }
                }
            }
        }

        #region CSITABLES

        /// <summary>
        /// Settings read from one table's directive row by extractCsiTables and consumed by
        /// expandCsiTables; table keeps the Table element they were read from.
        /// </summary>
        public class csiInfoTable
        {
            /// <summary>
            /// Number of data rows wanted; extractCsiTables never sets it, so the caller fills it
            /// before expandCsiTables, and values below 2 add no rows.
            /// </summary>
            public int numR;
            public int numC;
            /// <summary>
            /// Count of leading rows marked as repeating header rows; defaults to 1 and is
            /// overwritten by a {HEADER=n} directive.
            /// </summary>
            public int len_header = 1;
            public int len_body = 1;
            /// <summary>
            /// Set by a {FOOTER=n} directive; stays 0 when none is given.
            /// </summary>
            public int len_footer;
            /// <summary>
            /// Sized by numC; entries are filled from the cells of row len_header + 1.
            /// </summary>
            public string[] columns;
            /// <summary>
            /// Filter expression assembled from FilterG, LIKE and comparison directives; stays
            /// empty when none is given.
            /// </summary>
            public string filter = "";
            public string sort = "";
            public string objectname = "";
            public bool bArchivio;
            /// <summary>
            /// Optional row numbers for the index markers; when set it needs at least numR entries,
            /// entry k-1 serving the k-th data row.
            /// </summary>
            public int[] indexes;
            public int list_ot_type;
            public int object_ot_type;
            public bool bSum;
            public bool bDetail;
            public bool bMaster;
            public Table table;
        }

        public delegate int FuncGetType(string text);

        /// <summary>
        /// Builds a row with one cell per column, each holding one paragraph with the matching
        /// entry of columns; numC must not exceed the length of columns.
        /// </summary>
        public TableRow makeRow(csiInfoTable infotable, int i)
        {
            TableRow newRow = new TableRow();
            for (int j = 1; j <= infotable.numC; j++)
            {
                TableCell tc2 = new TableCell();
                tc2.Append(new Paragraph(new Run(new Text(infotable.columns[j - 1]))));
                newRow.Append(tc2);
            }
            return newRow;
        }

        /// <summary>
        /// Reads each top-level body table into a csiInfoTable in document order, so the result
        /// lines up by position with the tables expandCsiTables later walks. Directives come from
        /// the first row and are stripped from it; column texts come from the row right after the
        /// header rows.
        /// </summary>
        public csiInfoTable[] extractCsiTables(FuncGetType fgt)
        {
            var resp = new List<csiInfoTable>();

            foreach (Table t in this.body.Elements<Table>())
            {
                var ti = new csiInfoTable();
                ti.table = t;
                var rows = t.Elements<TableRow>();
                // Rows are visited in order, so row 1 has already set len_header before any later
                // row is compared with len_header + 1.
                for (int ir = 1; ir <= rows.Count(); ir++)
                {
                    var cells = rows.ElementAt(ir - 1).Elements<TableCell>();

                    ti.numC = cells.Count();
                    ti.columns = new string[ti.numC];

                    for (int ic = 1; ic <= cells.Count(); ic++)
                    {
                        var parags = cells.ElementAt(ic - 1).Elements<Paragraph>();

                        // A cell may hold several paragraphs; each is handled on its own, and in
                        // the column row a later paragraph's text overwrites an earlier one at the
                        // same position.
                        foreach (Paragraph p in parags)
                        {
                            string oritxt = p.InnerText;
                            string gettxt = p.InnerText;

                            if (ir == 1)
                            {
                                // HEADER tags are tested in rising order and each sets len_header,
                                // so when several appear the largest one present wins; each tag
                                // found is cut from gettxt.
                                if (gettxt.Contains("{HEADER=1}"))
                                {
                                    gettxt = gettxt.Replace("{HEADER=1}", "");
                                    ti.len_header = 1;
                                }
                                if (gettxt.Contains("{HEADER=2}"))
                                {
                                    gettxt = gettxt.Replace("{HEADER=2}", "");
                                    ti.len_header = 2;
                                }
                                if (gettxt.Contains("{HEADER=3}"))
                                {
                                    gettxt = gettxt.Replace("{HEADER=3}", "");
                                    ti.len_header = 3;
                                }
                                if (gettxt.Contains("{HEADER=4}"))
                                {
                                    gettxt = gettxt.Replace("{HEADER=4}", "");
                                    ti.len_header = 4;
                                }

                                // The four flag tags may appear together; each one found sets its
                                // flag and is cut from the text.
                                if (gettxt.Contains("{SUM}"))
                                {
                                    gettxt = gettxt.Replace("{SUM}", "");
                                    ti.bSum = true;
                                }
                                if (gettxt.Contains("{DETAIL}"))
                                {
                                    gettxt = gettxt.Replace("{DETAIL}", "");
                                    ti.bDetail = true;
                                }
                                if (gettxt.Contains("{MASTER}"))
                                {
                                    gettxt = gettxt.Replace("{MASTER}", "");
                                    ti.bMaster = true;
                                }
                                if (gettxt.Contains("{ARCHIVIO}"))
                                {
                                    gettxt = gettxt.Replace("{ARCHIVIO}", "");
                                    ti.bArchivio = true;
                                }
                                //FOOTER
                                if (gettxt.Contains("{FOOTER=1}"))
                                {
                                    gettxt = gettxt.Replace("{FOOTER=1}", "");
                                    ti.len_footer = 1;
                                }
                                if (gettxt.Contains("{FOOTER=2}"))
                                {
                                    gettxt = gettxt.Replace("{FOOTER=2}", "");
                                    ti.len_footer = 2;
                                }
                                if (oritxt.Contains("{FOOTER=3}"))
                                {
                                    gettxt = gettxt.Replace("{FOOTER=3}", "");
                                    ti.len_footer = 3;
                                }

                                // Each later stage runs only while text is left, so a paragraph
                                // made only of tags skips the rest.
                                if (!gettxt.Equals(""))
                                {

                                    // A {List.Name} tag names the listed object: {List.Orders}
                                    // loses its braces, splits on the dot into List and Orders,
                                    // and objectname becomes Orders. The tag is used only when it
                                    // appears exactly once and yields exactly two parts.
                                    Regex regList = new Regex("{List.+?[A-z]}");

                                    MatchCollection mcList = regList.Matches(gettxt);

                                    if (mcList.Count == 1)
                                    {
                                        string[] elements = mcList[0].Value.Substring(1, mcList[0].Value.Length - 2).Split('.');
                                        if (elements != null && elements.Length == 2)
                                        {

                                            ti.objectname = elements[1];

                                            gettxt = gettxt.Replace(mcList[0].Value, "");
                                        }
                                    }

                                    if (!gettxt.Equals(""))
                                    {
                                        //FILTERG
                                        Regex regf = new Regex("{FilterG\\=[\\w\\'\\s\\.\\%\\=\\’\\‘]*}");

                                        // Every FilterG tag found is cut from the text; when the
                                        // template helper returns exactly one value it replaces
                                        // filter outright, so the last valid tag wins and earlier
                                        // filters are discarded.
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count > 0)
                                        {
                                            foreach (Match m in mcf)
                                            {
                                                var fp = ExtStrings.getParamsFromTemplate("{FilterG=@}", m.Value);
                                                if (fp != null && fp.Length == 1)
                                                {

                                                    string filter = fp[0];
                                                    // Curly single quotes, as word processors type them,
                                                    // are turned into straight apostrophes so the filter
                                                    // holds plain quote characters.
                                                    filter = filter.Replace('’', '\'');
                                                    filter = filter.Replace('‘', '\'');
                                                    ti.filter = filter;
                                                }
                                                gettxt = gettxt.Replace(m.Value, "");
                                            }

                                        }
                                    }

                                    if (!gettxt.Equals(""))
                                    {
                                        //SORT
                                        Regex regf = new Regex("{Sort\\=[\\w\\'\\s\\.\\%\\=\\’\\‘]*}");

                                        // Sort tags work like FilterG: each is cut from the text
                                        // and the last one that yields a single value sets sort.
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count > 0)
                                        {
                                            foreach (Match m in mcf)
                                            {
                                                var fp = ExtStrings.getParamsFromTemplate("{Sort=@}", m.Value);
                                                if (fp != null && fp.Length == 1)
                                                {
                                                    string sort = fp[0];
                                                    ti.sort = sort;
                                                }
                                                gettxt = gettxt.Replace(m.Value, "");
                                            }

                                        }
                                    }

                                    if (!gettxt.Equals(""))
                                    {

                                        // Only a lone LIKE tag is used; if the helper yields two
                                        // values such as name and A*, filter is overwritten with
                                        // name LIKE 'A*', dropping any FilterG result.
                                        Regex regf = new Regex("{Filter\\.[A-z|*]+\\sLIKE\\s[A-z|*|.]+}"); //{Filter.name LIKE A*}
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count == 1)
                                        {
                                            var fp = ExtStrings.getParamsFromTemplate("{Filter.@ LIKE @}", mcf[0].Value);
                                            if (fp != null && fp.Length == 2)
                                            {
                                                ti.filter = fp[0] + " LIKE '" + fp[1] + "'";
                                            }
                                            gettxt = gettxt.Replace(mcf[0].Value, "");
                                        }
                                    }

                                    if (!gettxt.Equals(""))
                                    {

                                        // Equality tags combine with any filter already built: the
                                        // first sets it, later ones are appended with AND in
                                        // parentheses, values always quoted; assuming the helper
                                        // returns the two sides, {Filter.city=Rome} then
                                        // {Filter.age>=18} give city = 'Rome' AND (age >= '18').
                                        Regex regf = new Regex("[\\{Filter]{1}[\\w|\\.]*\\=[\\w |\\.|\\ |\\']*\\}{1}");
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count > 0)
                                        {
                                            foreach (Match m in mcf)
                                            {
                                                var fp = ExtStrings.getParamsFromTemplate("{Filter.@=@}", m.Value);
                                                if (fp != null && fp.Length == 2)
                                                {
                                                    if (ti.filter.Equals(""))
                                                    {
                                                        ti.filter = fp[0] + " = '" + fp[1] + "'";
                                                    }
                                                    else
                                                    {
                                                        ti.filter += " AND (" + fp[0] + " = '" + fp[1] + "')";
                                                    }
                                                }
                                                gettxt = gettxt.Replace(m.Value, "");
                                            }
                                        }

                                    }
                                    if (!gettxt.Equals(""))
                                    {

                                        // Not-equal tags follow the same combine rule, producing
                                        // field <> 'value'.
                                        Regex regf = new Regex("[\\{Filter]{1}[\\w|\\.]*\\<\\>[\\w |\\.|\\ |\\']*\\}{1}");
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count > 0)
                                        {
                                            foreach (Match m in mcf)
                                            {
                                                var fp = ExtStrings.getParamsFromTemplate("{Filter.@<>@}", m.Value);
                                                if (fp != null && fp.Length == 2)
                                                {
                                                    if (ti.filter.Equals(""))
                                                    {
                                                        ti.filter = fp[0] + " <> '" + fp[1] + "'";
                                                    }
                                                    else
                                                    {
                                                        ti.filter += " AND (" + fp[0] + " <> '" + fp[1] + "')";
                                                    }
                                                }
                                                gettxt = gettxt.Replace(m.Value, "");
                                            }
                                        }
                                    }
                                    if (!gettxt.Equals(""))
                                    {

                                        // Less-or-equal tags follow the same combine rule,
                                        // producing field <= 'value'.
                                        Regex regf = new Regex("[\\{Filter]{1}[\\w|\\.]*\\<\\=[\\w |\\.|\\ |\\']*\\}{1}");
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count > 0)
                                        {
                                            foreach (Match m in mcf)
                                            {
                                                var fp = ExtStrings.getParamsFromTemplate("{Filter.@<=@}", m.Value);
                                                if (fp != null && fp.Length == 2)
                                                {
                                                    if (ti.filter.Equals(""))
                                                    {
                                                        ti.filter = fp[0] + " <= '" + fp[1] + "'";
                                                    }
                                                    else
                                                    {
                                                        ti.filter += " AND (" + fp[0] + " <= '" + fp[1] + "')";
                                                    }
                                                }
                                                gettxt = gettxt.Replace(m.Value, "");
                                            }
                                        }

                                    }
                                    if (!gettxt.Equals(""))
                                    {

                                        // Greater-or-equal tags come last and follow the same
                                        // combine rule, producing field >= 'value'.
                                        Regex regf = new Regex("[\\{Filter]{1}[\\w|\\.]*\\>\\=[\\w |\\.|\\ |\\']*\\}{1}");
                                        MatchCollection mcf = regf.Matches(gettxt);
                                        if (mcf.Count > 0)
                                        {
                                            foreach (Match m in mcf)
                                            {
                                                var fp = ExtStrings.getParamsFromTemplate("{Filter.@>=@}", m.Value);
                                                if (fp != null && fp.Length == 2)
                                                {
                                                    if (ti.filter.Equals(""))
                                                    {
                                                        ti.filter = fp[0] + " >= '" + fp[1] + "'";
                                                    }
                                                    else
                                                    {
                                                        ti.filter += " AND (" + fp[0] + " >= '" + fp[1] + "')";
                                                    }
                                                }
                                                gettxt = gettxt.Replace(m.Value, "");
                                            }
                                        }

                                    }

                                }

                                // Only a paragraph whose text lost tags is rewritten; its runs
                                // give way to one plain run with what remains, so the tags vanish
                                // from the output along with that paragraph's formatting.
                                if (!oritxt.Equals(gettxt))
                                {
                                    p.RemoveAllChildren<Run>();
                                    p.AppendChild(new Run(new Text(gettxt)));
                                }

                            }
                            else if (ir == ti.len_header + 1)
                            {
                                // The raw text is kept, tags and all, since only row 1 is
                                // stripped.
                                ti.columns[ic - 1] = oritxt;
                            }

                        }
                    }
                }
                // A record is added for every table, even one without directives, keeping
                // positions aligned with the tables.
                resp.Add(ti);
            }

            return (resp.ToArray());
        }

        /// <summary>
        /// Marks the first num rows as header rows that repeat on each page; rows must hold at
        /// least num rows or ElementAt throws ArgumentOutOfRangeException.
        /// </summary>
        public void setTableHeader(IEnumerable<TableRow> rows, int num)
        {
            for (int i = 1; i <= num; i++)
            {
                TableRow headerRow = rows.ElementAt(i - 1);

                if (headerRow.TableRowProperties == null)
                {
                    // A row without properties gets a new properties element first so the header
                    // flag has a place to go.
                    headerRow.TableRowProperties = new TableRowProperties();
                }

                headerRow.TableRowProperties.AppendChild(new TableHeader());
            }
        }

        public void clearRow(TableRow row)
        {
            IEnumerable<Text> txts = row.Elements<Text>();

            if (txts != null)
            {
                foreach (Text t in txts)
                {
                    t.Text = "";
                }
            }
        }

        public void setTableFooter(Table t)
        {
        }

        /// <summary>
        /// Grows each listing table to numR data rows by cloning its template row and tagging each
        /// copy with an index marker. infotables must come from extractCsiTables on the same body,
        /// matched by position, and hold at least as many entries as there are tables.
        /// </summary>
        public void expandCsiTables(csiInfoTable[] infotables)
        {
            var tables = this.body.Elements<Table>();

            for (int i = 1; i <= tables.Count(); i++)
            {
                var t = tables.ElementAt(i - 1);

                var inft = infotables[i - 1];

                var numR = inft.numR;

                // Tables with no List tag are left as they are.
                if (!inft.objectname.Equals(""))
                {

                    var rows = t.Elements<TableRow>();

                    // A table needs a header row plus a template row; with fewer than two rows
                    // nothing is added.
                    if (rows != null && rows.Count() >= 2)
                    {

                        setTableHeader(rows, inft.len_header);

                        // The template row is the last one, or with {SUM} the one before it, since
                        // the last row then holds the totals.
                        TableRow row = rows.Last();

                        if (inft.bSum)
                        {
                            row = rows.ElementAt(rows.Count() - 2);
                        }

                        // Copies are numbered from 2 because the template row itself becomes row 1
                        // below; with numR 3 and objectname Orders the copies get {Orders.index=2}
                        // and {Orders.index=3}.
                        for (int j = 2; j <= numR; j++)
                        {


                            // Cloning before the template gets its own marker keeps the index=1
                            // text out of every copy.
                            TableRow newRow = (TableRow)row.CloneNode(true);

                            var cell = newRow.GetFirstChild<TableCell>();
                            if (cell != null)
                            {

                                Paragraph paragraph = cell.GetFirstChild<Paragraph>();
                                if (paragraph != null)
                                {

                                    // The marker run goes before the first run of the first
                                    // paragraph of the first cell; with indexes set, entry j-1 is
                                    // used in place of j.
                                    if (infotables[i - 1].indexes == null)
                                        paragraph.InsertBefore(
                                            new Run(new Text(
                                                "{" + infotables[i - 1].objectname + ".index=" + j + "}"
                                                )),
                                            paragraph.GetFirstChild<Run>()
                                            );
                                    else
                                        paragraph.InsertBefore(
                                            new Run(new Text(
                                                "{" + infotables[i - 1].objectname + ".index=" + infotables[i - 1].indexes[j - 1] + "}"
                                                )),
                                            paragraph.GetFirstChild<Run>()
                                            );
                                }

                                // A clone is added only when it has a first cell; without SUM the
                                // copies go at the end of the table, in order.
                                if (!inft.bSum)
                                    t.Append(newRow);
                                else
                                {
                                    // With SUM each copy goes ahead of the totals row. InsertAt
                                    // counts every child of the table, not only rows: with a
                                    // properties element, a grid element and one header row, j=2
                                    // gives index 4, just after the template row, and j=3 gives 5.
                                    t.InsertAt(newRow, (int)(inft.len_header + (j + 1)));
                                }

                            }

                        }


                        // The template row gets its marker last, index 1 or indexes[0].
                        var cellOriginal = row.GetFirstChild<TableCell>();
                        if (cellOriginal != null)
                        {

                            Paragraph paragraph = cellOriginal.GetFirstChild<Paragraph>();
                            if (paragraph != null)
                            {
                                if (infotables[i - 1].indexes == null)
                                    paragraph.InsertBefore(
                                        new Run(new Text(
                                            "{" + infotables[i - 1].objectname + ".index=1}"
                                            )),
                                            paragraph.GetFirstChild<Run>()
                                        );
                                else
                                    paragraph.InsertBefore(
                                        new Run(new Text(
                                            "{" + infotables[i - 1].objectname + ".index=" + infotables[i - 1].indexes[0] + "}"
                                            )),
                                            paragraph.GetFirstChild<Run>()
                                        );
                            }

                        }

                    }

                    setTableFooter(t);

                }

            }
        }

        /// <summary>
        /// Rewrites every paragraph in every cell of every top-level body table, applying
        /// regex.Replace with fc again and again until the text stops changing, so replacements
        /// that yield new markers are resolved too.
        /// </summary>
        public void replacePatternInTables(Regex regex, MatchEvaluator fc)
        {

            foreach (Table t in this.body.Elements<Table>())
            {
                foreach (TableRow tr in t.Elements<TableRow>())
                {
                    foreach (TableCell tc in tr.Elements<TableCell>())
                    {
                        foreach (Paragraph p in tc.Elements<Paragraph>())
                        {
                            // Paragraphs with no opening brace are skipped, so only markers
                            // written in braces can be replaced here.
                            if (!p.InnerText.Equals("") && p.InnerText.Contains("{"))
                            {
                                bool goon = false;
                                do
                                {
                                    // Each pass that changes the text collapses the paragraph into
                                    // one plain run. fc must in the end return text that leaves
                                    // the paragraph unchanged, or the loop does not end.
                                    var x = regex.Replace(p.InnerText, fc);
                                    if (!x.Equals(p.InnerText))
                                    {
                                        p.RemoveAllChildren<Run>();

                                        p.AppendChild(new Run(new Text(x)));
                                        goon = true;
                                    }
                                    else
                                    {
                                        goon = false;
                                    }

                                }
                                while (goon);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same repeated rewrite as the body overload, but over the tables given by the caller,
        /// which need not be top-level body tables.
        /// </summary>
        public void replacePatternInTables(IEnumerable<Table> tables, Regex regex, MatchEvaluator fc)
        {

            foreach (Table t in tables)
            {
                foreach (TableRow tr in t.Elements<TableRow>())
                {
                    foreach (TableCell tc in tr.Elements<TableCell>())
                    {
                        foreach (Paragraph p in tc.Elements<Paragraph>())
                        {
                            if (!p.InnerText.Equals("") && p.InnerText.Contains("{"))
                            {
                                bool goon = false;
                                do
                                {
                                    var x = regex.Replace(p.InnerText, fc);
                                    if (!x.Equals(p.InnerText))
                                    {
                                        p.RemoveAllChildren<Run>();

                                        p.AppendChild(new Run(new Text(x)));
                                        goon = true;
                                    }
                                    else
                                    {
                                        goon = false;
                                    }

                                }
                                while (goon);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same repeated rewrite restricted to one table.
        /// </summary>
        public void replacePatternInTable(Table table, Regex regex, MatchEvaluator fc)
        {
            foreach (TableRow tr in table.Elements<TableRow>())
            {
                foreach (TableCell tc in tr.Elements<TableCell>())
                {
                    foreach (Paragraph p in tc.Elements<Paragraph>())
                    {
                        if (!p.InnerText.Equals("") && p.InnerText.Contains("{"))
                        {
                            bool goon = false;
                            do
                            {
                                var x = regex.Replace(p.InnerText, fc);
                                if (!x.Equals(p.InnerText))
                                {
                                    p.RemoveAllChildren<Run>();

                                    p.AppendChild(new Run(new Text(x)));
                                    goon = true;
                                }
                                else
                                {
                                    goon = false;
                                }

                            }
                            while (goon);
                        }
                    }
                }
            }
        }
        #endregion

        //CREA TABELLE

        public void removeEmptyParagraphs()
        {

            DocumentFormat.OpenXml.Wordprocessing.Document doc = this.wordprocessingDocument.MainDocumentPart.Document;

            doc.Descendants<Paragraph>().ToList().RemoveAll(p => p.InnerText.Trim() == string.Empty);

            // Writes the main document's element tree back to its part.
            doc.Save();
        }


        /// <summary>
        /// Builds a detached sample table, one row of two cells reading some text, with single
        /// borders all round and between cells; the caller must add it to a document. Border sizes
        /// are in eighths of a point, so 24 gives 3-point lines, and the cell width of 2400
        /// twentieths of a point is 120 points.
        /// </summary>
        public Table makeTable()
        {
            // Create an empty table.
            Table table = new Table();

            // Create a TableProperties object and specify its border information.
            TableProperties tblProp = new TableProperties(
                new TableBorders(
                    new TopBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Single),
                        Size = 24
                    },
                    new BottomBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Single),
                        Size = 24
                    },
                    new LeftBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Single),
                        Size = 24
                    },
                    new RightBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Single),
                        Size = 24
                    },
                    new InsideHorizontalBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Single),
                        Size = 24
                    },
                    new InsideVerticalBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Single),
                        Size = 24
                    }
                )
            );

            // Append the TableProperties object to the empty table.
            table.AppendChild<TableProperties>(tblProp);

            // Create a row.
            TableRow tr = new TableRow();

            // Create a cell.
            TableCell tc1 = new TableCell();
            // Specify the width property of the table cell.
            tc1.Append(new TableCellProperties(
                new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "2400" }));

            // Specify the table cell content.
            tc1.Append(new Paragraph(new Run(new Text("some text"))));

            // Append the table cell to the row.
            tr.Append(tc1);

            // Create a second table cell by copying the OuterXml value of the first table cell.
            TableCell tc2 = new TableCell(tc1.OuterXml);

            // Append the table cell to the row.
            tr.Append(tc2);

            // Append the table row to the table.
            table.Append(tr);

            return table;
        }

        /// <summary>
        /// Returns the first top-level body table whose XName equals name, or null when none does.
        /// </summary>
        public Table getTable(string name)
        {
            return (body.Elements<Table>().Where(t => t.XName.Equals(name)).FirstOrDefault());
        }

        public void setCenterAlignmentTable(Table table, int C)
        {
        }
    }
}
