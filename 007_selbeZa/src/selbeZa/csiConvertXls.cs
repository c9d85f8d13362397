/*
 * Reads and writes the object table of one type as an .xlsx workbook through the Open XML SDK.
 * Import opens the file read-only and rebuilds each row of the first sheet as a string array,
 * padded so every value sits at its column position. It then passes row one as column names and
 * each later row as values to the base addObject, counting the successes. Export builds one sheet
 * with a header row of column names and one row per data row, writing numeric values as number
 * cells and all other values as inline strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace selbeZa
{
    /// <summary>
    /// importazione ed esportazione in un foglio Excel (.xlsx): la prima riga del primo foglio ha i nomi
    /// delle colonne della tabella del tipo, le altre un oggetto ciascuna
    /// </summary>
    public class csiConvertXls : csiConvert
    {
        public csiConvertXls(csiComponent component) : base(component)
        {
        }

        public override bool Import(int ot_type, string filename)
        {
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(filename, false))
            {
                WorkbookPart wb = doc.WorkbookPart;
                // Only the first sheet declared in the workbook is read; a workbook with no sheet
                // gives false.
                Sheet sheet = wb.Workbook.Descendants<Sheet>().FirstOrDefault();
                if (sheet == null)
                    return false;
                WorksheetPart ws = (WorksheetPart)wb.GetPartById(sheet.Id);
                SharedStringTablePart sst = wb.SharedStringTablePart;
                List<string[]> rows = new List<string[]>();
                foreach (Row r in ws.Worksheet.Descendants<Row>())
                {
                    List<string> vals = new List<string>();
                    foreach (Cell c in r.Elements<Cell>())
                    {
                        // Empty cells may be absent from the XML, so empty strings pad vals up to
                        // col - 1 entries: a row holding only A1 and C1 becomes { A, "", C }. A
                        // cell without a reference gives col 0 and is simply appended.
                        int col = columnIndex(c.CellReference);
                        while (vals.Count < col - 1) vals.Add("");
                        vals.Add(cellValue(c, sst));
                    }
                    rows.Add(vals.ToArray());
                }
                // An empty sheet fails. A sheet with only a header also returns false, because cnt
                // stays 0.
                if (rows.Count < 1)
                    return false;
                int cnt = 0;
                // i counts from 1, so i = 2 is the first data row, and rows[0] supplies the column
                // names on every call.
                for (int i = 2; i <= rows.Count; i++)
                    if (addObject(ot_type, rows[0], rows[i - 1]))
                        cnt++;
                return cnt > 0;
            }
        }

        public override bool Export(int ot_type, string filename)
        {
            DataTable dt = component.getDataTable(ot_type);
            if (dt == null)
                return false;
            using (SpreadsheetDocument doc = SpreadsheetDocument.Create(filename, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook();
                WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
                SheetData data = new SheetData();
                ws.Worksheet = new Worksheet(data);
                Sheets sheets = wb.Workbook.AppendChild(new Sheets());
                // An empty table name falls back to "Dati" as the sheet name.
                sheets.Append(new Sheet() { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = dt.TableName.Equals("") ? "Dati" : dt.TableName });

                Row header = new Row();
                foreach (DataColumn c in dt.Columns)
                    header.Append(textCell(c.ColumnName));
                data.Append(header);
                foreach (DataRow r in dt.Rows)
                {
                    Row row = new Row();
                    foreach (DataColumn c in dt.Columns)
                    {
                        object v = r[c];
                        // Only these CLR numeric types become number cells, written in invariant
                        // culture so the decimal separator is a dot. Everything else, DBNull
                        // included, goes through textCell.
                        if (v is double || v is float || v is int || v is long || v is decimal || v is short)
                            row.Append(new Cell() { DataType = CellValues.Number, CellValue = new CellValue(System.Convert.ToString(v, CultureInfo.InvariantCulture)) });
                        else
                            row.Append(textCell(System.Convert.ToString(v, CultureInfo.InvariantCulture)));
                    }
                    data.Append(row);
                }
                wb.Workbook.Save();
            }
            return true;
        }

        private static Cell textCell(string s)
        {
            // Inline strings keep the text inside the cell, so Export needs no shared string table
            // part; null becomes empty text.
            return new Cell() { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(s ?? "")) };
        }

        private static string cellValue(Cell c, SharedStringTablePart sst)
        {
            // A shared-string cell stores an index into the table, which is parsed as an int and
            // used to pick the entry. Without a shared string table part, the raw cell text is
            // returned instead.
            if (c.DataType != null && c.DataType.Value == CellValues.SharedString && sst != null)
                return sst.SharedStringTable.ElementAt(int.Parse(c.CellValue.Text)).InnerText;
            if (c.DataType != null && c.DataType.Value == CellValues.InlineString)
                return c.InlineString == null ? "" : c.InlineString.InnerText;
            // Numeric and untyped cells give their raw stored text; a cell with no value gives "".
            return c.CellValue == null ? "" : c.CellValue.Text;
        }

        // colonna (da 1) dal riferimento "B3"
        private static int columnIndex(string reference)
        {
            // Letters are read in base 26 with A = 1, stopping at the first non-letter: "AA10"
            // gives 1 * 26 + 1 = 27, and a null reference gives 0.
            int col = 0;
            foreach (char ch in reference ?? "")
            {
                if (!char.IsLetter(ch)) break;
                col = col * 26 + (char.ToUpperInvariant(ch) - 'A' + 1);
            }
            return col;
        }
    }
}
