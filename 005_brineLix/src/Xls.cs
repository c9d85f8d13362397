/*
 * Moves a network model between a csiComponent and Excel workbooks through the OpenXML SDK, using
 * an Excel helper for every cell, width and style operation. On export, a dispatcher picks
 * exportAcq or exportFgn from the model extension. Each one turns the option strings into flags by
 * prefix and adds one named worksheet per flag, in a fixed order. Each sheet gets a header row and
 * then one row per model object. After all sheets exist, header cells are styled by sheet name,
 * and the document is saved and closed. Import opens a workbook read-only, finds sheets by exact
 * name, and reads fixed cell addresses downward until a blank name. It clears a category of
 * objects before re-adding them, reads Punti before the readers that resolve points by name, and
 * saves the component last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    /// <summary>
    /// Holds only static methods and no fields. Each export or import creates or opens its own
    /// SpreadsheetDocument and releases it before returning, so calls share no state.
    /// </summary>
    public class Xls
    {
        /// <summary>
        /// Returns a new two-element array on every call, so callers may change it freely. The list
        /// is the same whatever component is passed.
        /// </summary>
        public static string[] getExportMode(csiComponent component)
        {
            string[] modes = new string[2];
            modes[0] = "Rete";
            modes[1] = "Profili";
            return modes;
        }

        /// <summary>
        /// Lists the option captions shown for each model type. The export methods test each chosen
        /// caption with StartsWith against these same texts, so renaming a caption here means
        /// changing the matching prefix there too. Any extension other than the two handled returns
        /// null, which callers must check before iterating.
        /// </summary>
        public static string[] getExportOptions(csiComponent component, int mode)
        {
            // The extension match is exact and case-sensitive, so ".ACQ" gets no options and falls
            // through to the null return.
            if (component.getModelExt().Equals(".acq"))
                return new string[] { "Territorio", "Acquedotto", "Calcolo", "Punti", "Pozzetti", "Condotte", "Verifiche" };
            if (component.getModelExt().Equals(".fgn"))
                return new string[] { "Territorio", "Fognatura", "Legge di pioggia", "Calcolo", "Punti", "Pozzetti", "Collettori", "Tabella pioggia", "Verifica portate massime", "Verifica portate nere", "Verifica portate nere di punta", "Elenco prezzi" };
            return null;
        }

        /// <summary>
        /// Routes to the exporter for the model's extension. For any other extension nothing is
        /// created, because CreateWorkbook is only called inside the two exporters, so no file is
        /// written at filenameOut.
        /// </summary>
        public static void export(csiComponent component, string filenameOut, string[] options)
        {
            string ext = component.getModelExt();
            // The two tests are independent ifs, but one extension string can only equal one
            // literal, so at most one exporter runs.
            if (ext.Equals(".acq"))
            {
                exportAcq(component, filenameOut, options);
            }
            if (ext.Equals(".fgn"))
            {
                exportFgn(component, filenameOut, options);
            }
        }

        /// <summary>
        /// Builds the sewer-model workbook. First it collects flags from options. Next it adds each
        /// requested sheet in the fixed order below, filling it from the component. Then, once
        /// every sheet exists, it applies one shared header format by sheet name. Sheet order in
        /// the file therefore follows this code and not the order of options.
        /// </summary>
        public static void exportFgn(csiComponent component, string filenameOut,string[] options)
        {
            // The document created here receives every sheet and style call below. It is written
            // out only by the Save and Close at the end of the method.
            DocumentFormat.OpenXml.Packaging.SpreadsheetDocument expDocument = Excel.CreateWorkbook(filenameOut);
            bool territorio = false;
            bool fognatura = false;
            bool leggePioggia = false;
            bool calcolo = false;
            bool punti = false;
            bool pozzetti = false;
            bool collettori = false;
            bool tabellaPioggia = false;
            bool verificaMassime = false;
            bool verificaNere = false;
            bool verificaNerePunta = false;
            bool elencoPrezzi = false;
            // Each option is tested against every prefix, so one option can set more than one flag
            // if its text starts with two captions. Unknown strings set nothing, and repeated
            // options just set the same flag again. An empty options array yields a workbook
            // holding only the basic styles.
            foreach(string opt in options)
            {
                if (opt.StartsWith("Territorio"))
                    territorio = true;
                if (opt.StartsWith("Fognatura"))
                    fognatura = true;
                if (opt.StartsWith("Legge di pioggia"))
                    leggePioggia = true;
                if (opt.StartsWith("Calcolo"))
                    calcolo = true;
                if (opt.StartsWith("Punti"))
                    punti = true;
                if (opt.StartsWith("Pozzetti"))
                    pozzetti = true;
                if (opt.StartsWith("Collettori"))
                    collettori = true;
                if (opt.StartsWith("Tabella pioggia"))
                    tabellaPioggia = true;
                if (opt.StartsWith("Verifica portate massime"))
                    verificaMassime = true;
                if (opt.StartsWith("Verifica portate nere"))
                    verificaNere = true;
                if (opt.StartsWith("Verifica portate nere di punta"))
                    verificaNerePunta = true;
                if (opt.StartsWith("Elenco prezzi"))
                    elencoPrezzi = true;
            }
            // Styles are registered before any sheet is added, so every SetCellValue call below
            // can refer to them.
            Excel.AddBasicStyles(expDocument);
            if (territorio)
            {
                // The sheet is added even when the component has no territory object. In that case
                // the workbook keeps an empty Territorio sheet.
                Excel.AddWorksheet(expDocument, "Territorio");
                csiTerritorio t = component.getTerritorio() as csiTerritorio;
                if (t != null)
                {
                    // Relies on AddWorksheet appending the new part as the last WorksheetPart, so
                    // Last() returns the sheet just created. Every section below repeats this
                    // pattern.
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // By the layout that readPunti reads back, the first index is the column and
                    // the second the row. Here labels go down column A (A1 to A4) and values down
                    // column B (B1 to B4), which are the cells readTerritorio reads.
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Xo[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "Yo[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "B[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 4, "H[m]", false, true);
                    // Coordinates are read with index 0. The same getX(0)/getY(0) call is used for
                    // points and manholes further down.
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, t.getX(0), 0, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, t.getY(0), 0, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, t.Lunghezza, 0, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 4, t.Larghezza, 0, true);
                    // Saves this worksheet part explicitly. The document-level Save at the end
                    // still writes the whole package.
                    worksheetInst.Save();
                }
            }
            if (fognatura)
            {
                Excel.AddWorksheet(expDocument, "Fognatura");
                // The main object must be a csiFognatura. If it is null or another type, the
                // as-cast gives null and the sheet stays empty.
                csiFognatura f = component.getMainObject() as csiFognatura;
                if (f != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "Tipo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "Ambito", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, f.Nome, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, f.Tipo, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, f.Ambito, false, true);
                    worksheetInst.Save();
                }
            }
            if (leggePioggia)
            {
                // The sheet name uses a capital P, while the option caption is "Legge di pioggia".
                // Lookups by name elsewhere must use this spelling.
                Excel.AddWorksheet(expDocument, "Legge di Pioggia");
                // Fetched with getObject(3134-style key pair) semantics of the component. The
                // as-cast yields null for a missing or different object, which leaves the sheet
                // empty.
                csiLeggePioggia f = component.getObject(3122, 1) as csiLeggePioggia;
                if (f != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Tipo legge", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, f.Descrizione, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "a:", false, true);
                    // a and n are written as text via double.ToString(), which uses the current
                    // culture. Under an Italian culture 0.5 becomes "0,5", so the cell holds a
                    // string, not a number.
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, f.a.ToString(), false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "n:", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, f.n.ToString(), false, true);
                    // Only columns A and B are widened, to 25 units each. They hold the labels and
                    // the values of this two-column layout.
                    Excel.SetColumnWidth(worksheetInst, 1, 25);
                    Excel.SetColumnWidth(worksheetInst, 2, 25);
                }
            }
            if (calcolo)
            {
                Excel.AddWorksheet(expDocument, "Calcolo");
                // Same lookup style as the rain-law sheet. A null result leaves Calcolo with no
                // content, yet the header format below still targets column A of this sheet.
                csiCalcoloReteFognatura f = component.getObject(3134, 1) as csiCalcoloReteFognatura;
                if (f != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Metodo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "Cotecchia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "FormulaK", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 4, "Formula di resistenza", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 5, "Precisione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, f.Metodo, false, true);
                    // Cotecchia and Precisione are turned into culture-dependent text, while
                    // Metodo, FormulaK and Formula are passed as they are to the string overload.
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, f.Cotecchia.ToString(), false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, f.FormulaK, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 4, f.Formula, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 5, f.Precisione.ToString(), false, true);
                    Excel.SetColumnWidth(worksheetInst, 1, 25);
                    Excel.SetColumnWidth(worksheetInst, 2, 25);
                }
            }
            if (punti)
            {
                Excel.AddWorksheet(expDocument, "Punti");
                // The second argument is false in every getObjects call in this file. A null
                // result leaves the sheet with no header row at all, not just without data.
                csiObject[] objs=component.getObjects(523,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // The header occupies row 1, one field per column: Nome in A, then X, Y and Z
                    // in B to D.
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "X", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Y", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Z", false, true);
                    // i starts at 1, so object i lands on row i+1 and the first object is on row
                    // 2, just below the header. An empty array skips the loop and leaves only the
                    // header. The uint/int comparison is evaluated in long, so Length never wraps.
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        // Every returned object must be a csiPuntoTopografico. Any other type
                        // makes p null, and the next line then throws before the document is
                        // saved.
                        csiPuntoTopografico p = objs[i - 1] as csiPuntoTopografico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i+1, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i+1, p.getX(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i+1, p.getY(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i+1, p.getZ(0), 0, true);
                    }
                }
            }
            if (pozzetti)
            {
                Excel.AddWorksheet(expDocument, "Pozzetti");
                // Objects are taken from the category read for this sheet and cast to
                // csiPozzettoFogna. The same cast rule as for points applies: a wrong type stops
                // the export with an exception.
                csiObject[] objs=component.getObjects(116,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "X", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Y", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Funzione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Salto", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiPozzettoFogna p = objs[i - 1] as csiPozzettoFogna;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, p.getX(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, p.getY(0), 0, true);
                        // Funzione goes through the text overload and Salto through the numeric
                        // one. Only Salto stays usable in spreadsheet formulas.
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, p.Funzione, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, p.Salto, 0, true);
                    }
                }
            }
            if (collettori)
            {
                Excel.AddWorksheet(expDocument, "Collettori");
                // Collettori, TabellaPioggia and the three Verifica sheets all read category 115
                // and cast it to csiCollettoreScarico. They list the same objects in the same
                // order and differ only in the fields shown.
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Pendenza[%]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Qnera[l/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Ac[mq]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "Coeff.afflusso", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 7, 1, "Q[mc/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 8, 1, "V[m/s]", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, p.Tipologia, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, p.pendenza, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, p.Qn, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, p.Ac, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 1, p.Phi, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 7, i + 1, p.Qo, 0, true);
                        // Only this velocity column is rounded, to two decimals. For example
                        // 1.23456 becomes 1.23 and 0.005 becomes 0 under banker's rounding, while
                        // VerificaPortateMassime below writes V unrounded.
                        Excel.SetCellValue(expDocument, worksheetInst, 8, i + 1, Math.Round(p.V, 2), 0, true);
                    }
                    // Column 1 keeps its default width. Column 2 (Tipologia) is made wide for long
                    // type text, and the numeric columns 3 to 8 get 20 each.
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                    Excel.SetColumnWidth(worksheetInst, 7, 20);
                    Excel.SetColumnWidth(worksheetInst, 8, 20);
                }
            }
            // The sheet name here is "TabellaPioggia", without a space. The format loop below must
            // use exactly this name, because ApplyFormat finds sheets by name.
            if (tabellaPioggia)
            {
                Excel.AddWorksheet(expDocument, "TabellaPioggia");
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Actot", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Phi", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Wp", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "u", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 7, 1, "tr", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 8, 1, "intensità", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 9, 1, "Qp", false, true);
                    // Row 2 holds the units under columns C and E to I, with no unit under D
                    // (Phi). Data rows therefore start at row 3.
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 2, "[ha]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 2, "[mc]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 2, "[l/s/ha]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 7, 2, "[min]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 8, 2, "[mm/h]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 9, 2, "[mc/s]", false, true);
                    // With two header rows each object goes to row i+2. For example the third
                    // collector lands on row 5 here but on row 4 in Collettori.
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 2, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 2, p.Tipologia, false, true);
                        // SumAc and AvgPhi fill the area and coefficient columns, unlike Ac and
                        // Phi on the Collettori sheet.
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 2, p.SumAc, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 2, p.AvgPhi, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 2, p.Wp, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 2, p.u, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 7, i + 2, p.tr, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 8, i + 2, p.intensità, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 9, i + 2, p.Qpt, 0, true);
                    }
                    // Widths stop at column 8, so column 9 (Qp) keeps the default width.
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                    Excel.SetColumnWidth(worksheetInst, 7, 20);
                    Excel.SetColumnWidth(worksheetInst, 8, 20);
                }
            }
            if (verificaMassime)
            {
                // Shares its layout with the two Verifica sheets that follow: two header rows,
                // Nome and Tipologia, then numeric result columns.
                Excel.AddWorksheet(expDocument, "VerificaPortateMassime");
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Q", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "h", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Gr", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "V", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 2, "[mc/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 2, "[cm]", false, true);
                    // An empty string is written as the unit of Gr, so that cell exists, but it
                    // holds no text.
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 2, "", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 2, "[m/s]", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 2, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 2, p.Tipologia, false, true);
                        // Q here is Qo, the same value shown as Q[mc/s] on the Collettori sheet. V
                        // is written unrounded here.
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 2, p.Qo, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 2, p.h, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 2, p.Gr, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 2, p.V, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                }
            }
            if (verificaNere)
            {
                // Same columns as VerificaPortateMassime, but filled from Qnt and Vmin instead of
                // Qo and V, while h and Gr stay the same fields.
                Excel.AddWorksheet(expDocument, "VerificaPortateNere");
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Q", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "h", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Gr", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "V", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 2, "[mc/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 2, "[cm]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 2, "", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 2, "[m/s]", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 2, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 2, p.Tipologia, false, true);
                        // Only the flow and velocity sources change from the previous sheet, so a
                        // maintainer comparing the two sheets should look at columns C and F.
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 2, p.Qnt, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 2, p.h, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 2, p.Gr, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 2, p.Vmin, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                }
            }
            if (verificaNerePunta)
            {
                // This sheet has one column fewer than the other Verifica sheets: there is no Gr,
                // so the header format loop below stops at 5.
                Excel.AddWorksheet(expDocument, "VerificaPortateNerePunta");
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Q", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "h", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "V", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 2, "[mc/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 2, "[cm]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 2, "[m/s]", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 2, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 2, p.Tipologia, false, true);
                        // Qntp, hnp and Vnp feed columns C to E. No field is shared with the two
                        // previous sheets apart from Nome and Tipologia.
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 2, p.Qntp, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 2, p.hnp, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 2, p.Vnp, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                }
            }
            // Only the sheet is created here, and no cell is written. exportComputo fills a sheet
            // with the same name from category 101 objects.
            if (elencoPrezzi)
            {
                Excel.AddWorksheet(expDocument, "ElencoPrezzi");
            }
            // The format is registered once, after every sheet exists, and its returned id is
            // reused for all header cells. Territorio, Fognatura, Legge di Pioggia and
            // ElencoPrezzi get no header format.
            uint titleFormatId = Excel.AddFormat(expDocument, 0, 1, 1, 0);
            if (calcolo)
            {
                // Calcolo's labels run down column A, so the cells are addressed by letter "A" and
                // row 1 to 5. The list sheets below are addressed by column index and row 1.
                for (uint i = 1; i <= 5; i++)
                    Excel.ApplyFormat(expDocument, "Calcolo", "A", i, titleFormatId);
            }
            if (punti)
            {
                // Each loop bound equals that sheet's header count: 4 here, 5 for Pozzetti, 8 for
                // Collettori and so on. Adding a column means raising the bound.
                for (uint i = 1; i <= 4; i++)
                    Excel.ApplyFormat(expDocument, "Punti", i, 1, titleFormatId);
            }
            if (pozzetti)
            {
                for (uint i = 1; i <= 5; i++)
                    Excel.ApplyFormat(expDocument, "Pozzetti", i, 1, titleFormatId);
            }
            if (collettori)
            {
                // Covers columns 1 to 8 of row 1 only. The units row on other sheets is never
                // formatted.
                for (uint i = 1; i <= 8; i++)
                    Excel.ApplyFormat(expDocument, "Collettori", i, 1, titleFormatId);
            }
            if (tabellaPioggia)
            {
                // Nine header cells, A1 to I1. The sheet name must match the one passed to
                // AddWorksheet above, including the missing space.
                for (uint i = 1; i <= 9; i++)
                    Excel.ApplyFormat(expDocument, "TabellaPioggia", i, 1, titleFormatId);
            }
            if (verificaMassime)
            {
                for (uint i = 1; i <= 6; i++)
                    Excel.ApplyFormat(expDocument, "VerificaPortateMassime", i, 1, titleFormatId);
            }
            if (verificaNere)
            {
                for (uint i = 1; i <= 6; i++)
                    Excel.ApplyFormat(expDocument, "VerificaPortateNere", i, 1, titleFormatId);
            }
            if (verificaNerePunta)
            {
                for (uint i = 1; i <= 5; i++)
                    Excel.ApplyFormat(expDocument, "VerificaPortateNerePunta", i, 1, titleFormatId);
            }
            // Save writes the package to filenameOut and Close releases it. Nothing after this may
            // touch expDocument.
            expDocument.Save();
            expDocument.Close();
        }

        /// <summary>
        /// Builds the water-network workbook with the same mechanics as exportFgn: prefix flags,
        /// fixed sheet order, fill from the component, then header formats by sheet name, then save
        /// and close. Several sections reuse the sewer types and object categories.
        /// </summary>
        public static void exportAcq(csiComponent component, string filenameOut,string[] options)
        {
            DocumentFormat.OpenXml.Packaging.SpreadsheetDocument expDocument = Excel.CreateWorkbook(filenameOut);
            bool territorio = false;
            bool acquedotto = false;
            bool calcolo = false;
            bool punti = false;
            bool pozzetti = false;
            bool condotte = false;
            bool verificheMassime = false;
            // Matching is by prefix, as in exportFgn, so a caption followed by extra text such as
            // a count still selects its sheet.
            foreach(string opt in options)
            {
                if (opt.StartsWith("Territorio"))
                    territorio = true;
                if (opt.StartsWith("Acquedotto"))
                    acquedotto = true;
                if (opt.StartsWith("Calcolo"))
                    calcolo = true;
                if (opt.StartsWith("Punti"))
                    punti = true;
                if (opt.StartsWith("Pozzetti"))
                    pozzetti = true;
                if (opt.StartsWith("Condotte"))
                    condotte = true;
                // The "Verifiche" caption sets the flag that produces the sheet named
                // VerificaPortateMassime.
                if (opt.StartsWith("Verifiche"))
                    verificheMassime = true;
            }
            Excel.AddBasicStyles(expDocument);
            if (territorio)
            {
                Excel.AddWorksheet(expDocument, "Territorio");
                csiTerritorio t = component.getTerritorio() as csiTerritorio;
                if (t != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Xo[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "Yo[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "B[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 4, "H[m]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, t.getX(0), 0, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, t.getY(0), 0, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, t.Lunghezza, 0, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 4, t.Larghezza, 0, true);
                    worksheetInst.Save();
                }
            }
            if (acquedotto)
            {
                Excel.AddWorksheet(expDocument, "Acquedotto");
                // The Acquedotto sheet reads the main object as a csiFognatura. A main object of
                // another type gives null, and the sheet is left empty.
                csiFognatura f = component.getMainObject() as csiFognatura;
                if (f != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "Tipo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "Ambito", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, f.Nome, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, f.Tipo, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, f.Ambito, false, true);
                    worksheetInst.Save();
                }
            }
            if (calcolo)
            {
                Excel.AddWorksheet(expDocument, "Calcolo");
                // Calcolo is taken from the same object and type as in the sewer export, so both
                // workbooks share this sheet's layout.
                csiCalcoloReteFognatura f = component.getObject(3134, 1) as csiCalcoloReteFognatura;
                if (f != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Metodo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 2, "Cotecchia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 3, "FormulaK", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 4, "Formula di resistenza", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 5, "Precisione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, f.Metodo, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 2, f.Cotecchia.ToString(), false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 3, f.FormulaK, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 4, f.Formula, false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 5, f.Precisione.ToString(), false, true);
                    Excel.SetColumnWidth(worksheetInst, 1, 25);
                    Excel.SetColumnWidth(worksheetInst, 2, 25);
                }
            }
            if (punti)
            {
                Excel.AddWorksheet(expDocument, "Punti");
                csiObject[] objs=component.getObjects(523,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "X", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Y", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Z", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiPuntoTopografico p = objs[i - 1] as csiPuntoTopografico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, p.getX(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, p.getY(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, p.getZ(0), 0, true);
                    }
                }
            }
            if (pozzetti)
            {
                Excel.AddWorksheet(expDocument, "Pozzetti");
                // Manholes are exported from the category and type used in exportFgn, while
                // readPozzettiAcquedotto imports into a different category and type. An exported
                // sheet's columns D and E are not read back.
                csiObject[] objs=component.getObjects(116,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "X", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Y", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Funzione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Salto", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiPozzettoFogna p = objs[i - 1] as csiPozzettoFogna;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, p.getX(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, p.getY(0), 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, p.Funzione, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, p.Salto, 0, true);
                    }
                }
            }
            if (condotte)
            {
                Excel.AddWorksheet(expDocument, "Condotte");
                // The Condotte sheet has the same columns and types as Collettori in exportFgn.
                // Its layout (Nome, Tipologia, ...) differs from the from/to/via columns that
                // readCondotte expects on import.
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Pendenza[%]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Qnera[l/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Ac[mq]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "Coeff.afflusso", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 7, 1, "Q[mc/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 8, 1, "V[m/s]", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, p.Tipologia, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, p.pendenza, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, p.Qn, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, p.Ac, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 1, p.Phi, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 7, i + 1, p.Qo, 0, true);
                        // Velocity is rounded to two decimals here too. For example 2.678 becomes
                        // 2.68.
                        Excel.SetCellValue(expDocument, worksheetInst, 8, i + 1, Math.Round(p.V, 2), 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                    Excel.SetColumnWidth(worksheetInst, 7, 20);
                    Excel.SetColumnWidth(worksheetInst, 8, 20);
                }
            }
            if (verificheMassime)
            {
                Excel.AddWorksheet(expDocument, "VerificaPortateMassime");
                csiObject[] objs=component.getObjects(115,false);
                if (objs != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Q", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "h", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Gr", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "V", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 2, "[mc/s]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 2, "[cm]", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 2, "", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 2, "[m/s]", false, true);
                    for (uint i = 1; i <= objs.Length; i++)
                    {
                        csiCollettoreScarico p = objs[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 2, p.Nome, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 2, p.Tipologia, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 2, p.Qo, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 2, p.h, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 2, p.Gr, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 2, p.V, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                }
            }
            // This runs after all sheets have been added, as in exportFgn. Territorio and
            // Acquedotto get no header format.
            uint titleFormatId = Excel.AddFormat(expDocument, 0, 1, 1, 0);
            if (calcolo)
            {
                for (uint i = 1; i <= 5; i++)
                    Excel.ApplyFormat(expDocument, "Calcolo", "A", i, titleFormatId);
            }
            if (punti)
            {
                for (uint i = 1; i <= 4; i++)
                    Excel.ApplyFormat(expDocument, "Punti", i, 1, titleFormatId);
            }
            if (pozzetti)
            {
                for (uint i = 1; i <= 5; i++)
                    Excel.ApplyFormat(expDocument, "Pozzetti", i, 1, titleFormatId);
            }
            if (condotte)
            {
                // Eight header cells, matching the eight labels of the Condotte sheet.
                for (uint i = 1; i <= 8; i++)
                    Excel.ApplyFormat(expDocument, "Condotte", i, 1, titleFormatId);
            }
            if (verificheMassime)
            {
                for (uint i = 1; i <= 6; i++)
                    Excel.ApplyFormat(expDocument, "VerificaPortateMassime", i, 1, titleFormatId);
            }
            // After Close the document is released, and the file at filenameOut holds the complete
            // workbook.
            expDocument.Save();
            expDocument.Close();
        }

        /// <summary>
        /// Exports cost-estimate data with four optional sheets. It follows the same pattern as the
        /// other exporters, but applies no header format after the sheets are built. Neither export
        /// nor any other method in this class calls it.
        /// </summary>
        public static void exportComputo(csiComponent component, string filenameOut,string[] options)
        {
            DocumentFormat.OpenXml.Packaging.SpreadsheetDocument expDocument = Excel.CreateWorkbook(filenameOut);
            bool elencoPrezzi = false;
            bool computo = false;
            bool sommario = false;
            bool capitoli = false;
            // Recognised prefixes are "Elenco prezzi", "Computo", "Sommario" and "Capitoli". Any
            // other option is ignored.
            foreach(string opt in options)
            {
                if (opt.StartsWith("Elenco prezzi"))
                    elencoPrezzi = true;
                if (opt.StartsWith("Computo"))
                    computo = true;
                if (opt.StartsWith("Sommario"))
                    sommario = true;
                if (opt.StartsWith("Capitoli"))
                    capitoli = true;
            }
            Excel.AddBasicStyles(expDocument);
            if (elencoPrezzi)
            {
                Excel.AddWorksheet(expDocument, "ElencoPrezzi");
                // Each entry must be a csiVoceElencoPrezzi, otherwise ep is null and the write of
                // Articolo throws.
                csiObject[] epList=component.getObjects(101,false);
                if (epList != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Articolo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Descrizione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "UnMisura", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Prezzo", false, true);
                    for (uint i = 1; i <= epList.Length; i++)
                    {
                        // Rows start at 2. Articolo, Descrizione and UnMisura are text, and Prezzo
                        // uses the numeric overload.
                        csiVoceElencoPrezzi ep = epList[i - 1] as csiVoceElencoPrezzi;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, ep.Articolo, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, ep.Descrizione, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, ep.UnMisura, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, ep.Prezzo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 10);
                    Excel.SetColumnWidth(worksheetInst, 2, 50);
                    Excel.SetColumnWidth(worksheetInst, 3, 10);
                    Excel.SetColumnWidth(worksheetInst, 4, 10);
                }
            }
            if (computo)
            {
                Excel.AddWorksheet(expDocument, "Computo");
                // Computo and Sommario share the same seven-column layout and widths. Only the
                // object category and the cast type differ.
                csiObject[] vcList=component.getObjects(102,false);
                if (vcList != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Num", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Articolo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Descrizione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "UnMisura", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Quantita", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "Prezzo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 7, 1, "Importo", false, true);
                    for (uint i = 1; i <= vcList.Length; i++)
                    {
                        csiVoceComputo vc = vcList[i - 1] as csiVoceComputo;
                        // Num goes through the numeric overload, so the sequence number stays
                        // sortable as a number in the sheet.
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, vc.Num, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, vc.Articolo, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, vc.Descrizione, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, vc.UnMisura, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, vc.Quantita, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 1, vc.Prezzo, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 7, i + 1, vc.Importo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 10);
                    Excel.SetColumnWidth(worksheetInst, 2, 10);
                    Excel.SetColumnWidth(worksheetInst, 3, 50);
                    Excel.SetColumnWidth(worksheetInst, 4, 10);
                    Excel.SetColumnWidth(worksheetInst, 5, 10);
                    Excel.SetColumnWidth(worksheetInst, 6, 10);
                    Excel.SetColumnWidth(worksheetInst, 7, 10);
                }
            }
            if (sommario)
            {
                Excel.AddWorksheet(expDocument, "Sommario");
                // Each entry must be a csiVoceSommario. The widths below match those of the
                // Computo sheet.
                csiObject[] sList=component.getObjects(122,false);
                if (sList != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Num", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Articolo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Descrizione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "UnMisura", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Quantita", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "Prezzo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 7, 1, "Importo", false, true);
                    for (uint i = 1; i <= sList.Length; i++)
                    {
                        csiVoceSommario s = sList[i - 1] as csiVoceSommario;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, s.Num, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, s.Articolo, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, s.Descrizione, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, s.UnMisura, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, s.Quantita, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 1, s.Prezzo, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 7, i + 1, s.Importo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 10);
                    Excel.SetColumnWidth(worksheetInst, 2, 10);
                    Excel.SetColumnWidth(worksheetInst, 3, 50);
                    Excel.SetColumnWidth(worksheetInst, 4, 10);
                    Excel.SetColumnWidth(worksheetInst, 5, 10);
                    Excel.SetColumnWidth(worksheetInst, 6, 10);
                    Excel.SetColumnWidth(worksheetInst, 7, 10);
                }
            }
            if (capitoli)
            {
                Excel.AddWorksheet(expDocument, "Capitoli");
                // Two columns only: the category text and its Importo. Column A is widened to 30
                // for the category names.
                csiObject[] cList=component.getObjects(189,false);
                if (cList != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Categoria", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Importo", false, true);
                    for (uint i = 1; i <= cList.Length; i++)
                    {
                        csiVoceCategoriaComputo c = cList[i - 1] as csiVoceCategoriaComputo;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, c.Categoria, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, c.Importo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 30);
                    Excel.SetColumnWidth(worksheetInst, 2, 10);
                }
            }
            expDocument.Save();
            expDocument.Close();
        }

        /// <summary>
        /// Exports site registrations of workers, materials and equipment, one sheet per kind. Only
        /// the equipment sheet gets bold headers.
        /// </summary>
        public static void exportCantiere(csiComponent component, string filenameOut,string[] options)
        {
            DocumentFormat.OpenXml.Packaging.SpreadsheetDocument expDocument = Excel.CreateWorkbook(filenameOut);
            bool addetti = false;
            bool materiali = false;
            bool attrezzature = false;
            foreach(string opt in options)
            {
                // The else-if chain stops at the first matching prefix for each option. One option
                // can therefore set only one of the three flags, unlike in the other exporters.
                if (opt.StartsWith("Registrazione addetti"))
                    addetti = true;
                else if (opt.StartsWith("Registrazione materiali"))
                    materiali = true;
                else if (opt.StartsWith("Registrazione attrezzature"))
                    attrezzature = true;
            }
            Excel.AddBasicStyles(expDocument);
            if (addetti)
            {
                Excel.AddWorksheet(expDocument, "RegistrazioniAddetti");
                csiObject[] registrazioni=component.getObjects(365,false);
                if (registrazioni != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Data", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Addetto", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Ore ordinarie", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Ore straordinarie", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Ore assenza", false, true);
                    for (uint i = 1; i <= registrazioni.Length; i++)
                    {
                        csiRegistrazioneAddettoCantiere r = registrazioni[i - 1] as csiRegistrazioneAddettoCantiere;
                        // The date is written as short-date text in the current culture, so the
                        // Data column is not a date value in the spreadsheet.
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, r.Data.ToShortDateString(), false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, r.Addetto, false, true);
                        // Ordinary, overtime and absence hours are numeric cells in columns C to
                        // E.
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, r.hOrd, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, r.hStr, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, r.hAss, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 20);
                    Excel.SetColumnWidth(worksheetInst, 2, 30);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                }
            }
            if (materiali)
            {
                Excel.AddWorksheet(expDocument, "RegistrazioniMateriali");
                csiObject[] registrazioni=component.getObjects(366,false);
                if (registrazioni != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Data", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Materiale", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Descrizione", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Quantità", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Costo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "Costo totale", false, true);
                    for (uint i = 1; i <= registrazioni.Length; i++)
                    {
                        // Each registration must be a csiRegistrazioneMaterialeCantiere. Qta,
                        // Costo and CostoTot are numeric columns D to F.
                        csiRegistrazioneMaterialeCantiere r = registrazioni[i - 1] as csiRegistrazioneMaterialeCantiere;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, r.Data.ToShortDateString(), false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, r.Materiale, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, r.Descrizione, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, r.Qta, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, r.Costo, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 1, r.CostoTot, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 20);
                    Excel.SetColumnWidth(worksheetInst, 2, 30);
                    Excel.SetColumnWidth(worksheetInst, 3, 50);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                }
            }
            if (attrezzature)
            {
                Excel.AddWorksheet(expDocument, "RegistrazioniAttrezzature");
                csiObject[] registrazioni=component.getObjects(367,false);
                if (registrazioni != null)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetInst = expDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(expDocument, worksheetInst, 1, 1, "Data", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 2, 1, "Attrezzatura", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 3, 1, "Udm", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 4, 1, "Quantità", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 5, 1, "Costo", false, true);
                    Excel.SetCellValue(expDocument, worksheetInst, 6, 1, "Costo totale", false, true);
                    for (uint i = 1; i <= registrazioni.Length; i++)
                    {
                        // Each registration must be a csiRegistrazioneAttrezzaturaCantiere. Udm is
                        // text, and the three trailing columns are numeric.
                        csiRegistrazioneAttrezzaturaCantiere r = registrazioni[i - 1] as csiRegistrazioneAttrezzaturaCantiere;
                        Excel.SetCellValue(expDocument, worksheetInst, 1, i + 1, r.Data.ToShortDateString(), false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 2, i + 1, r.Attrezzatura, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 3, i + 1, r.Udm, false, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 4, i + 1, r.Qta, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 5, i + 1, r.Costo, 0, true);
                        Excel.SetCellValue(expDocument, worksheetInst, 6, i + 1, r.CostoTot, 0, true);
                    }
                    Excel.SetColumnWidth(worksheetInst, 1, 20);
                    Excel.SetColumnWidth(worksheetInst, 2, 30);
                    Excel.SetColumnWidth(worksheetInst, 3, 20);
                    Excel.SetColumnWidth(worksheetInst, 4, 20);
                    Excel.SetColumnWidth(worksheetInst, 5, 20);
                    Excel.SetColumnWidth(worksheetInst, 6, 20);
                    // Header cells A1 to F1 are made bold by sheet name and address. The name must
                    // match the one given to AddWorksheet above.
                    Excel.AddBold(expDocument, "RegistrazioniAttrezzature", "A", 1);
                    Excel.AddBold(expDocument, "RegistrazioniAttrezzature", "B", 1);
                    Excel.AddBold(expDocument, "RegistrazioniAttrezzature", "C", 1);
                    Excel.AddBold(expDocument, "RegistrazioniAttrezzature", "D", 1);
                    Excel.AddBold(expDocument, "RegistrazioniAttrezzature", "E", 1);
                    Excel.AddBold(expDocument, "RegistrazioniAttrezzature", "F", 1);
                }
            }
            expDocument.Save();
            expDocument.Close();
        }

        /// <summary>
        /// Returns the same fixed pair as getExportMode, as a new array each call.
        /// </summary>
        public static string[] getImportMode(csiComponent component)
        {
            string[] modes = new string[2];
            modes[0] = "Rete";
            modes[1] = "Profili";
            return modes;
        }

        /// <summary>
        /// Maps each sheet name in the file to its SheetId text. Because the keys are names, two
        /// sheets with the same name would make Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, string> getSheetsList(string filenameIn)
        {
            Dictionary<string, string> sheets = new Dictionary<string, string>();
            // The file is opened read-only, and the using block closes it even when reading
            // throws.
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(filenameIn, false))
            {
                DocumentFormat.OpenXml.Packaging.WorkbookPart wbPart = document.WorkbookPart;
                int i = 0;
                foreach (DocumentFormat.OpenXml.Packaging.WorksheetPart wsPart in wbPart.WorksheetParts)
                {
                    // Pairs the i-th worksheet part with the i-th Sheet element. This relies on
                    // both sequences having the same count and order. Each pass walks the
                    // workbook's Sheet elements again from the start.
                    DocumentFormat.OpenXml.Spreadsheet.Sheet theSheet = wbPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().ElementAt(i++);
                    sheets.Add(theSheet.Name, theSheet.SheetId);
                }
            }
            return sheets;
        }

        /// <summary>
        /// Reads the Territorio and Fognatura sheets when present. Each sheet is found by exact
        /// name, resolved to its part through the relationship id, and handed to its reader.
        /// </summary>
        public static void importFgn(csiComponent component, string filenameIn, Dictionary<string,string> sheets)
        {
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(filenameIn, false))
            {
                /* TERRITORIO */
                DocumentFormat.OpenXml.Spreadsheet.Sheet theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Territorio").FirstOrDefault();
                // A missing sheet gives a null from FirstOrDefault, and that section is skipped
                // without error.
                if (theSheet != null)
                {
                    // The sheet's Id is a relationship id. GetPartById turns it into the worksheet
                    // part that holds the cells.
                    DocumentFormat.OpenXml.Packaging.WorksheetPart wsTerritorio = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                    if (wsTerritorio != null)
                    {
                        readTerritorio(component, wsTerritorio);
                    }
                }
                /* FOGNATURA */
                theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Fognatura").FirstOrDefault();
                if (theSheet != null)
                {
                    DocumentFormat.OpenXml.Packaging.WorksheetPart wsFognatura = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                    if (wsFognatura != null)
                    {
                        readFognatura(component, wsFognatura);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the importer from the model extension. A .fgn model ignores options and reads
        /// whichever of its sheets exist, and other extensions import nothing.
        /// </summary>
        public static void import(csiComponent component, string filenameIn, string[] options)
        {
            string ext = component.getModelExt();
            if (ext.Equals(".acq"))
            {
                importAcq(component, filenameIn,options);
            }
            if (ext.Equals(".fgn"))
            {
                importFgn(component, filenameIn,null);
            }
        }

        /// <summary>
        /// Reads the chosen sheets through options.Contains, which needs an exact match, unlike the
        /// prefix tests on export. Points are read before conduits and manholes, because both of
        /// those readers find their points by Nome.
        /// </summary>
        public static void importAcq(csiComponent component, string filenameIn, string[] options)
        {
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(filenameIn, false))
            {
                DocumentFormat.OpenXml.Spreadsheet.Sheet theSheet;
                /* TERRITORIO */
                if (options.Contains("Territorio"))
                {
                    // Name matching is exact: a sheet called "territorio" in lower case is not
                    // found.
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Territorio").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsTerritorio = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsTerritorio != null)
                        {
                            readTerritorio(component, wsTerritorio);
                        }
                    }
                }
                /* ACQUEDOTTO */
                if (options.Contains("Acquedotto"))
                {
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Acquedotto").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsAcquedotto = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsAcquedotto != null)
                        {
                            readAcquedotto(component, wsAcquedotto);
                        }
                    }
                }
                /* PUNTI */
                if (options.Contains("Punti"))
                {
                    // When Punti is not selected, the conduit and manhole readers below look up
                    // whichever points the component already holds.
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Punti").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsPunti = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsPunti != null)
                        {
                            readPunti(component, wsPunti);
                        }
                    }
                }
                /* CONDOTTE */
                if (options.Contains("Condotte"))
                {
                    // Conduits are read before manholes. Neither reader depends on the other, only
                    // on the points.
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Condotte").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsCondotte = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsCondotte != null)
                        {
                            readCondotte(component, wsCondotte);
                        }
                    }
                }
                /* POZZETTI */
                if (options.Contains("Pozzetti"))
                {
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Pozzetti").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsPozzetti = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsPozzetti != null)
                        {
                            readPozzettiAcquedotto(component, wsPozzetti);
                        }
                    }
                }
            }
            // The component is saved after the using block has closed the workbook, so the file is
            // released before the save.
            component.Save();
        }

        /// <summary>
        /// Reads four numbers from B1 to B4, the cells where exportFgn and exportAcq put the
        /// territory values. The third argument is the value used when a cell gives nothing: 0 for
        /// the origin and 1000 for the sizes.
        /// </summary>
        private static void readTerritorio(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            double x = Excel.getSheetD(wp, "B1", 0);
            double y = Excel.getSheetD(wp, "B2", 0);
            double b = Excel.getSheetD(wp, "B3", 1000);
            double h = Excel.getSheetD(wp, "B4", 1000);
        }

        /// <summary>
        /// Reads name, type and scope from B1 to B3, plus two numbers from B4 and B5. The export
        /// only writes B1 to B3, so a round-tripped file takes the fallbacks for B4 and B5 (1.0 and
        /// 0.1).
        /// </summary>
        private static void readFognatura(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            string name = Excel.getSheetS(wp, "B1", "1");
            string tipologia = Excel.getSheetS(wp, "B2", "mista");
            string ambito = Excel.getSheetS(wp, "B3", "lottizzazione");
            double fk = Excel.getSheetD(wp, "B4", 1.0);
            double fq = Excel.getSheetD(wp, "B5", 0.1);
        }

        /// <summary>
        /// Uses the same cells and fallbacks as readFognatura, matching the identical Acquedotto
        /// layout written by exportAcq.
        /// </summary>
        private static void readAcquedotto(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            string name = Excel.getSheetS(wp, "B1", "1");
            string tipologia = Excel.getSheetS(wp, "B2", "mista");
            string ambito = Excel.getSheetS(wp, "B3", "lottizzazione");
            double fk = Excel.getSheetD(wp, "B4", 1.0);
            double fq = Excel.getSheetD(wp, "B5", 0.1);
        }

        /// <summary>
        /// Rebuilds topographic points from a sheet with a header in row 1 and one point per row
        /// from row 2: name in A, X, Y and Z in B to D.
        /// </summary>
        private static void readPunti(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            // Existing category 523 objects are cleared first, so the import replaces the points
            // instead of adding duplicates.
            component.clearData(523);
            // Reads at most 999 data rows, from row 2 to row 1000. The first row with an empty
            // name in column A ends the list. For example, names in A2 to A4 and an empty A5 give
            // three points.
            for (int i = 2; i <= 1000; i++)
            {
                string nome = Excel.getSheetS(wp, "A" + i.ToString(), "");
                if (nome.Equals(""))
                    break;
                double x = Excel.getSheetD(wp, "B" + i.ToString(), 0);
                double y = Excel.getSheetD(wp, "C" + i.ToString(), 0);
                double z = Excel.getSheetD(wp, "D" + i.ToString(), 0);
                // When add returns null that row gets no style, and the loop goes on with the next
                // row.
                csiObject o=csiPuntoTopografico.add(component, nome, new point3D(x, y, z));
                if (o != null)
                {
                    o.setVar("Stile", "PuntoTopografico");
                }
            }
        }

        /// <summary>
        /// Creates water manholes, one per row from row 2. Column A gives the name and column B
        /// names an existing point, which supplies the position.
        /// </summary>
        private static void readPozzettiAcquedotto(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            // Clears category 143 before adding, so rerunning the import does not stack manholes.
            component.clearData(143);
            for (int i = 2; i <= 1000; i++)
            {
                string nome = Excel.getSheetS(wp, "A" + i.ToString(), "");
                if (nome.Equals(""))
                    break;
                string pt = Excel.getSheetS(wp, "B" + i.ToString(), "");
                // A row whose point name is blank or not found is skipped without creating a
                // manhole. The loop still continues to the next row.
                csiPuntoTopografico pu = component.getObject(523,"Nome",pt) as csiPuntoTopografico;
                if (pu != null)
                {
                    // Only X and Y of the point are used, through the two-argument point3D. The
                    // point's Z is not carried over.
                    csiPozzettoAcquedotto o=csiPozzettoAcquedotto.add(component,new point3D(pu.getX(0),pu.getY(0)),"","");
                    if (o != null)
                    {
                        // The name is set after add, because add is called here with empty strings
                        // for its text arguments.
                        o.Nome = nome;
                        o.setVar("Stile", "PozzettoAcquedotto");
                    }
                }
            }
        }

        /// <summary>
        /// Builds conduits, one per row from row 2. Column A gives the name, B the start point, C
        /// the end point, and D the optional intermediate points separated by spaces or semicolons.
        /// </summary>
        private static void readCondotte(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            csiObject o = null;
            // Clears category 124 first, so the sheet fully replaces the existing conduits.
            component.clearData(124);
            for (int i = 2; i <= 1000; i++)
            {
                string nome = Excel.getSheetS(wp, "A" + i.ToString(), "");
                if (nome.Equals(""))
                    break;
                // From, to and via hold point names, and they are resolved against Nome of the
                // points already in the component.
                string from = Excel.getSheetS(wp, "B" + i.ToString(), "");
                string to = Excel.getSheetS(wp, "C" + i.ToString(), "");
                string via = Excel.getSheetS(wp, "D" + i.ToString(), "");
                List<point3D> points = new List<point3D>();
                csiPuntoTopografico pu = component.getObject(523, "Nome", from) as csiPuntoTopografico;
                if (pu != null)
                {
                    points.Add(new point3D(pu.getX(0), pu.getY(0)));
                }
                if (!via.Equals(""))
                {
                    // Splitting on both separators lets "P2;P3" and "P2 P3" mean the same thing.
                    // The points are added in the order given, between the start and the end.
                    string[] elems = via.Split(' ', ';');
                    if (elems != null && elems.Length > 0){
                        foreach(string pst in elems)
                        {
                            pu= component.getObject(523, "Nome", pst) as csiPuntoTopografico;
                            if (pu != null)
                            {
                                points.Add(new point3D(pu.getX(0), pu.getY(0)));
                            }
                        }
                    }
                }
                pu = component.getObject(523, "Nome", to) as csiPuntoTopografico;
                if (pu != null)
                {
                    points.Add(new point3D(pu.getX(0), pu.getY(0)));
                }
                // A conduit needs at least two resolved vertices. For example, from P1 with via
                // "P2;P3" to P4 gives four vertices, while a row where only one name resolves
                // creates no new conduit.
                if (points.Count >= 2)
                        o = csiCondotta.add(component,nome,points.ToArray());
                if (o != null)
                {
                    o.setVar("Stile", "Condotta");
                }
            }
        }

        /// <summary>
        /// Imports profile data from sheets whose rows start at 6: Punti, Sezioni, Picchetti and
        /// Livellette, each read only if its exact name is in options. The component is saved at
        /// the end.
        /// </summary>
        public static void importProfiliAcq(csiComponent component, string filenameIn, string[] options)
        {
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(filenameIn, false))
            {
                DocumentFormat.OpenXml.Spreadsheet.Sheet theSheet;
                /* PUNTI */
                if (options.Contains("Punti"))
                {
                    // Profile sheets use the Punti name too, but they are read with
                    // readPuntiProfili, which starts at row 6 instead of row 2.
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Punti").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsPunti = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsPunti != null)
                        {
                            readPuntiProfili(component, wsPunti);
                        }
                    }
                }
                /* SEZIONI ASSE */
                if (options.Contains("Sezioni"))
                {
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Sezioni").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsSezioni = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsSezioni != null)
                        {
                            readSezioni(component, wsSezioni);
                        }
                    }
                }
                // Both arrays stay null unless their sheet was requested and found. That null
                // state decides whether the final combining step runs.
                Picchetto[] picchetti = null;
                Livelletta[] livellette = null;
                /* PUNTI PICCHETTATI */
                if (options.Contains("Picchetti"))
                {
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Picchetti").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsPicchetti = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsPicchetti != null)
                        {
                            picchetti=readPuntiPicchetti(component, wsPicchetti);
                        }
                    }
                }
                /* PUNTI LIVELLETTATI */
                if (options.Contains("Livellette"))
                {
                    theSheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Where(s => s.Name == "Livellette").FirstOrDefault();
                    if (theSheet != null)
                    {
                        DocumentFormat.OpenXml.Packaging.WorksheetPart wsLivellette = (DocumentFormat.OpenXml.Packaging.WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));
                        if (wsLivellette != null)
                        {
                            livellette=readPuntiLivellette(component, wsLivellette);
                        }
                    }
                }
                // makeElementsAcq runs only when both the Picchetti and Livellette sheets were
                // read. If either is missing, the step is skipped.
                if(picchetti!=null && livellette != null) makeElementsAcq(picchetti, livellette);
            }
            // Runs after the workbook is closed, as in importAcq.
            component.Save();
        }

        /// <summary>
        /// Same reading as readPunti, including clearing category 523 and stopping at the first
        /// blank name. The difference is that data starts at row 6, leaving rows 1 to 5 for
        /// headings.
        /// </summary>
        private static void readPuntiProfili(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            component.clearData(523);
            for (int i = 6; i <= 1000; i++)
            {
                string nome = Excel.getSheetS(wp, "A" + i.ToString(), "");
                if (nome.Equals(""))
                    break;
                double x = Excel.getSheetD(wp, "B" + i.ToString(), 0);
                double y = Excel.getSheetD(wp, "C" + i.ToString(), 0);
                double z = Excel.getSheetD(wp, "D" + i.ToString(), 0);
                csiObject o=csiPuntoTopografico.add(component, nome, new point3D(x, y, z));
                if (o != null)
                {
                    o.setVar("Stile", "PuntoTopografico");
                }
            }
        }

        /// <summary>
        /// Clears category 485 and reads no cells from the sheet.
        /// </summary>
        private static void readSezioni(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            component.clearData(485);
        }

        /// <summary>
        /// Walks rows 6 to 1000 until column A is blank, reading text from B and H and numbers from
        /// C to G, with 0 as the fallback. It returns the list p as an array.
        /// </summary>
        private static Picchetto[] readPuntiPicchetti(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            List<Picchetto> p = new List<Picchetto>();
            for (int i = 6; i <= 1000; i++)
            {
                string nome = Excel.getSheetS(wp, "A" + i.ToString(), "");
                if (nome.Equals(""))
                    break;
                string descr = Excel.getSheetS(wp, "B" + i.ToString(), "");
                double prog = Excel.getSheetD(wp, "C" + i.ToString(), 0);
                double bat = Excel.getSheetD(wp, "D" + i.ToString(), 0);
                double alt = Excel.getSheetD(wp, "E" + i.ToString(), 0);
                double parz = Excel.getSheetD(wp, "F" + i.ToString(), 0);
                double qt = Excel.getSheetD(wp, "G" + i.ToString(), 0);
                string note = Excel.getSheetS(wp, "H" + i.ToString(), "");
            }
            return p.ToArray();
        }

        /// <summary>
        /// Its three fields have the same names as the values read from columns C, F and G in
        /// readPuntiPicchetti.
        /// </summary>
        public class Picchetto
        {
            public double prog;
            public double parz;
            public double qt;
        }

        /// <summary>
        /// Walks rows 6 to 1000 until column A is blank, reading columns B to H with "" or 0 as
        /// fallbacks, and returns the list l as an array.
        /// </summary>
        private static Livelletta[] readPuntiLivellette(csiComponent component, DocumentFormat.OpenXml.Packaging.WorksheetPart wp)
        {
            List<Livelletta> l = new List<Livelletta>();
            for (int i = 6; i <= 1000; i++)
            {
                string nome = Excel.getSheetS(wp, "A" + i.ToString(), "");
                if (nome.Equals(""))
                    break;
                string descr = Excel.getSheetS(wp, "B" + i.ToString(), "");
                double dist = Excel.getSheetD(wp, "C" + i.ToString(), 0);
                double lv = Excel.getSheetD(wp, "D" + i.ToString(), 0);
                double hs = Excel.getSheetD(wp, "E" + i.ToString(), 0);
                string ps = Excel.getSheetS(wp, "F" + i.ToString(), "");
                double cs = Excel.getSheetD(wp, "G" + i.ToString(), 0);
                double vs = Excel.getSheetD(wp, "H" + i.ToString(), 0);
            }
            return l.ToArray();
        }

        /// <summary>
        /// Holds two strings, pic1 and pic2.
        /// </summary>
        public class Livelletta
        {
            public string pic1;
            public string pic2;
        }

        /// <summary>
        /// Called only from importProfiliAcq, and only when both arrays are non-null.
        /// </summary>
        private static void makeElementsAcq(Picchetto[] picchetti, Livelletta[] livellette)
        {

        }

    }
}
