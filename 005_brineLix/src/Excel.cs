/*
 * Builds and reads .xlsx workbooks through the Open XML SDK. CreateWorkbook starts an empty
 * package, and AddBasicStyles installs the stylesheet that AddFormat, AddBold and ApplyFormat
 * later index into. AddWorksheet registers each new sheet part. Cell writers reach cells through
 * getCell, and getSheetD and getSheetS read them through getCellText; getColumnName and
 * getColumnIndex convert between 1-based column numbers and letters. When their save flag is
 * false, writers leave saving to the caller, so a batch of writes can end with a single Save.
 */
using System;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace brineLix
{
    /// <summary>
    /// Open XML helpers that Xls writes and reads its workbooks with: a new workbook, the basic
    /// styles, worksheets, cell values, column widths and cell formats. Columns and rows count
    /// from 1; where both are given, the first index is the column and the second is the row.
    /// </summary>
    public class Excel
    {
        public static SpreadsheetDocument CreateWorkbook(string fileName)
        {
            // The package is returned open with an empty, saved Sheets list; the caller has to
            // dispose it for the package to be written out.
            SpreadsheetDocument spreadsheet = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook);
            spreadsheet.AddWorkbookPart();
            spreadsheet.WorkbookPart.Workbook = new Workbook(new Sheets());
            spreadsheet.WorkbookPart.Workbook.Save();
            return spreadsheet;
        }

        /// <summary>
        /// Fonts: 0 normal, 1 bold. Fills: 0 none, 1 gray125 (the two that Excel reserves).
        /// Borders: 0 none, 1 thin. Cell format 0 is the default one.
        /// </summary>
        public static void AddBasicStyles(SpreadsheetDocument spreadsheet)
        {
            // Must run before AddFormat, ApplyFormat or AddBold, which read this stylesheet;
            // AddBold relies on font 1 being the bold font defined here.
            Stylesheet stylesheet = new Stylesheet();
            stylesheet.Append(new Fonts(
                new Font(new FontSize() { Val = 11 }, new FontName() { Val = "Calibri" }),
                new Font(new Bold(), new FontSize() { Val = 11 }, new FontName() { Val = "Calibri" })) { Count = 2 });
            stylesheet.Append(new Fills(
                new Fill(new PatternFill() { PatternType = PatternValues.None }),
                new Fill(new PatternFill() { PatternType = PatternValues.Gray125 })) { Count = 2 });
            stylesheet.Append(new Borders(
                new Border(new LeftBorder(), new RightBorder(), new TopBorder(), new BottomBorder(), new DiagonalBorder()),
                new Border(new LeftBorder() { Style = BorderStyleValues.Thin }, new RightBorder() { Style = BorderStyleValues.Thin },
                    new TopBorder() { Style = BorderStyleValues.Thin }, new BottomBorder() { Style = BorderStyleValues.Thin }, new DiagonalBorder())) { Count = 2 });
            stylesheet.Append(new CellStyleFormats(new CellFormat() { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 });
            stylesheet.Append(new CellFormats(new CellFormat() { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0 }) { Count = 1 });
            stylesheet.Append(new CellStyles(new CellStyle() { Name = "Normal", FormatId = 0, BuiltinId = 0 }) { Count = 1 });
            WorkbookStylesPart stylesPart = spreadsheet.WorkbookPart.AddNewPart<WorkbookStylesPart>();
            stylesPart.Stylesheet = stylesheet;
            stylesPart.Stylesheet.Save();
        }

        public static void AddWorksheet(SpreadsheetDocument spreadsheet, string name)
        {
            Sheets sheets = spreadsheet.WorkbookPart.Workbook.GetFirstChild<Sheets>();
            WorksheetPart worksheetPart = spreadsheet.WorkbookPart.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = new Worksheet(new SheetData());
            worksheetPart.Worksheet.Save();
            // Sheet ids start at 1, and each new sheet takes the highest id plus one, so gaps are
            // not reused: with ids 1 and 3 present, the next id is 4.
            uint sheetId = 1;
            if (sheets.Elements<Sheet>().Any())
                sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
            sheets.Append(new Sheet() { Id = spreadsheet.WorkbookPart.GetIdOfPart(worksheetPart), SheetId = sheetId, Name = name });
            spreadsheet.WorkbookPart.Workbook.Save();
        }

        /// <summary>
        /// Writes a text: as an index in the shared string table when useSharedString, else inline.
        /// </summary>
        public static void SetCellValue(SpreadsheetDocument spreadsheet, Worksheet worksheet, uint columnIndex, uint rowIndex, string stringValue, bool useSharedString, bool save)
        {
            Cell cell = getCell(worksheet, getColumnName(columnIndex), rowIndex);
            if (useSharedString)
            {
                SharedStringTablePart sharedStringPart = spreadsheet.WorkbookPart.SharedStringTablePart ?? spreadsheet.WorkbookPart.AddNewPart<SharedStringTablePart>();
                if (sharedStringPart.SharedStringTable == null)
                    sharedStringPart.SharedStringTable = new SharedStringTable();
                // index counts items until it finds one with the same text. With no match it ends
                // equal to the item count, which is exactly the position the appended item takes.
                // Example: with the table [a, b], writing b stores 1 and appends nothing, while
                // writing c stores 2 and appends c.
                int index = 0;
                foreach (SharedStringItem item in sharedStringPart.SharedStringTable.Elements<SharedStringItem>())
                {
                    if (item.InnerText == stringValue)
                        break;
                    index++;
                }
                if (index == sharedStringPart.SharedStringTable.Elements<SharedStringItem>().Count())
                    sharedStringPart.SharedStringTable.AppendChild(new SharedStringItem(new Text(stringValue)));
                sharedStringPart.SharedStringTable.Save();
                cell.DataType = CellValues.SharedString;
                cell.CellValue = new CellValue(index.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                cell.DataType = CellValues.InlineString;
                // CellValue is cleared so the cell does not also keep a value from an earlier
                // numeric or shared-string write; the numeric writer clears InlineString for the
                // same reason.
                cell.CellValue = null;
                cell.InlineString = new InlineString(new Text(stringValue));
            }
            if (save)
                worksheet.Save();
        }

        public static void SetCellValue(SpreadsheetDocument spreadsheet, Worksheet worksheet, uint columnIndex, uint rowIndex, double doubleValue, uint styleIndex, bool save)
        {
            Cell cell = getCell(worksheet, getColumnName(columnIndex), rowIndex);
            cell.DataType = CellValues.Number;
            cell.InlineString = null;
            // The round-trip "R" format with the invariant culture writes a dot separator and
            // enough digits for getSheetD to read back the same double.
            cell.CellValue = new CellValue(doubleValue.ToString("R", CultureInfo.InvariantCulture));
            // A styleIndex of 0 keeps any style the cell already has, rather than resetting the
            // cell to the default format.
            if (styleIndex > 0)
                cell.StyleIndex = styleIndex;
            if (save)
                worksheet.Save();
        }

        public static void SetColumnWidth(Worksheet worksheet, uint columnIndex, double width)
        {
            // The schema requires Columns to come before SheetData, hence the insert before it.
            Columns columns = worksheet.GetFirstChild<Columns>();
            if (columns == null)
                columns = worksheet.InsertBefore(new Columns(), worksheet.GetFirstChild<SheetData>());
            // An entry is reused only when it spans exactly this one column. Otherwise a new entry
            // goes before the first one with a larger Min, which keeps the entries ordered.
            Column column = columns.Elements<Column>().FirstOrDefault(c => c.Min.Value == columnIndex && c.Max.Value == columnIndex);
            if (column == null)
            {
                column = new Column() { Min = columnIndex, Max = columnIndex };
                Column next = columns.Elements<Column>().FirstOrDefault(c => c.Min.Value > columnIndex);
                if (next != null)
                    columns.InsertBefore(column, next);
                else
                    columns.Append(column);
            }
            column.Width = width;
            column.CustomWidth = true;
        }

        /// <summary>
        /// Returns the index of the cell format with these number format, font, border and fill,
        /// adding it when the stylesheet has none.
        /// </summary>
        public static uint AddFormat(SpreadsheetDocument spreadsheet, uint numberFormatId, uint fontId, uint borderId, uint fillId)
        {
            CellFormats cellFormats = spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats;
            // On a miss, index ends equal to the number of formats, which is the position the
            // appended one takes, and Count is set to match. Example: with formats 0 and 1 and no
            // match, the new format is 2 and Count becomes 3.
            uint index = 0;
            foreach (CellFormat f in cellFormats.Elements<CellFormat>())
            {
                if (f.NumberFormatId.Value == numberFormatId && f.FontId.Value == fontId && f.BorderId.Value == borderId && f.FillId.Value == fillId)
                    return index;
                index++;
            }
            // Each Apply flag is set only for a non-zero id, because id 0 in each list is the
            // default from AddBasicStyles.
            cellFormats.Append(new CellFormat()
            {
                NumberFormatId = numberFormatId, FontId = fontId, BorderId = borderId, FillId = fillId, FormatId = 0,
                ApplyNumberFormat = numberFormatId != 0, ApplyFont = fontId != 0, ApplyBorder = borderId != 0, ApplyFill = fillId != 0
            });
            cellFormats.Count = index + 1;
            spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.Save();
            return index;
        }

        public static void ApplyFormat(SpreadsheetDocument spreadsheet, string sheetName, string columnName, uint rowIndex, uint formatId)
        {
            // First throws when no sheet has this name.
            Sheet sheet = spreadsheet.WorkbookPart.Workbook.Descendants<Sheet>().First(s => s.Name == sheetName);
            Worksheet worksheet = ((WorksheetPart)spreadsheet.WorkbookPart.GetPartById(sheet.Id)).Worksheet;
            getCell(worksheet, columnName, rowIndex).StyleIndex = formatId;
            worksheet.Save();
        }

        public static void ApplyFormat(SpreadsheetDocument spreadsheet, string sheetName, uint columnIndex, uint rowIndex, uint formatId)
        {
            ApplyFormat(spreadsheet, sheetName, getColumnName(columnIndex), rowIndex, formatId);
        }

        public static void AddBold(SpreadsheetDocument spreadsheet, string sheetName, string columnName, uint rowIndex)
        {
            // AddFormat returns an existing matching format, so repeated bold calls do not grow
            // the stylesheet.
            ApplyFormat(spreadsheet, sheetName, columnName, rowIndex, AddFormat(spreadsheet, 0, 1, 0, 0));
        }

        public static double getSheetD(WorksheetPart worksheetPart, string cellReference, double defaultValue)
        {
            double value;
            // A missing cell, or text that does not parse as an invariant-culture number, yields
            // defaultValue.
            string text = getCellText(worksheetPart, cellReference);
            if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            return defaultValue;
        }

        public static string getSheetS(WorksheetPart worksheetPart, string cellReference, string defaultValue)
        {
            // getCellText returns null for a missing cell or value, which falls back to
            // defaultValue; an empty text is returned as it is.
            return getCellText(worksheetPart, cellReference) ?? defaultValue;
        }

        private static string getCellText(WorksheetPart worksheetPart, string cellReference)
        {
            Cell cell = worksheetPart.Worksheet.Descendants<Cell>().FirstOrDefault(c => c.CellReference != null && c.CellReference.Value == cellReference);
            if (cell == null)
                return null;
            // Inline strings are tested first, because such cells keep their text in InlineString
            // and have no CellValue.
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
                return cell.InlineString == null ? null : cell.InlineString.InnerText;
            if (cell.CellValue == null)
                return null;
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                // A shared-string cell stores the 0-based position of its item, which is resolved
                // in the table of the worksheet's parent workbook part.
                SharedStringTablePart sharedStringPart = worksheetPart.GetParentParts().OfType<WorkbookPart>().First().SharedStringTablePart;
                return sharedStringPart.SharedStringTable.Elements<SharedStringItem>().ElementAt(int.Parse(cell.CellValue.Text, CultureInfo.InvariantCulture)).InnerText;
            }
            return cell.CellValue.Text;
        }

        /// <summary>
        /// The cell at column columnName and row rowIndex, added (with its row) in order when missing.
        /// </summary>
        private static Cell getCell(Worksheet worksheet, string columnName, uint rowIndex)
        {
            SheetData sheetData = worksheet.GetFirstChild<SheetData>();
            // Rows are kept sorted by RowIndex, so a new row goes before the first row with a
            // higher index.
            Row row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value == rowIndex);
            if (row == null)
            {
                row = new Row() { RowIndex = rowIndex };
                Row nextRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value > rowIndex);
                if (nextRow != null)
                    sheetData.InsertBefore(row, nextRow);
                else
                    sheetData.Append(row);
            }
            string cellReference = columnName + rowIndex.ToString(CultureInfo.InvariantCulture);
            Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference.Value == cellReference);
            if (cell == null)
            {
                cell = new Cell() { CellReference = cellReference };
                uint columnIndex = getColumnIndex(columnName);
                // Each existing cell's column is read from the letters of its reference, and the
                // new cell goes before the first cell further right: for example, C5 goes before
                // E5.
                Cell nextCell = row.Elements<Cell>().FirstOrDefault(c => getColumnIndex(new string(c.CellReference.Value.TakeWhile(char.IsLetter).ToArray())) > columnIndex);
                if (nextCell != null)
                    row.InsertBefore(cell, nextCell);
                else
                    row.Append(cell);
            }
            return cell;
        }

        private static string getColumnName(uint columnIndex)
        {
            string name = "";
            while (columnIndex > 0)
            {
                // The letters are in base 26 with no zero digit; subtracting 1 at each step maps
                // 1..26 to A..Z. Example, 28: 27 % 26 = 1 gives B, then 27 / 26 = 1 gives A, so
                // the name is AB. An index of 0 gives an empty name.
                uint m = (columnIndex - 1) % 26;
                name = (char)('A' + m) + name;
                columnIndex = (columnIndex - 1) / 26;
            }
            return name;
        }

        private static uint getColumnIndex(string columnName)
        {
            uint index = 0;
            // This is the inverse of getColumnName and ignores case: AB gives 1*26 + 2 = 28.
            foreach (char ch in columnName.ToUpperInvariant())
                index = index * 26 + (uint)(ch - 'A' + 1);
            return index;
        }
    }
}
