/*
 * Loads semicolon-separated text into a component. importCSV reads the file and uses its first
 * line as column headers. It then clears existing objects of the target type and, for each later
 * line, creates an object, fills it through fillObject using a property-to-column map, and adds it
 * to the component.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class csiDataImport
    {

        public static bool fillObject(csiObject csiObj, Dictionary<string, string> map, string[] fields, string[] values)
        {
            foreach (KeyValuePair<string, string> entry in map)
            {
                int i = ExtStrings.indexOf(entry.Key, fields);
                // A positive result is used as a 1-based column number, hence values[i - 1]. A
                // result of 0 or less leaves that variable at its default.
                if (i > 0)
                {
                    csiObj.setVar(entry.Value, values[i - 1]);
                }
            }
            return true;
        }
        public static bool importCSV(string filename, csiComponent component, int ot_type, Dictionary<string, string> map)
        {
            string[] lines = System.IO.File.ReadAllLines(filename);
            if (lines == null || lines.Length < 2) return false;
            string[] fields = lines[0].Split(new Char[] { ';' });
            if (fields.Length < map.Count) return false;
            component.clearData(ot_type);
            // i counts file lines from 1, so line i is lines[i-1] and the header is skipped.
            // Returning at i = 100 caps the import at 99 data rows. A row that throws is skipped.
            for (int i = 2; i <= lines.Length; i++)
            {
                try
                {
                    csiObject csiObj = component.getObjectAutomatic(ot_type,0);
                    if (csiObj != null)
                    {
                        csiObj.createDataRow();
                        csiObj.setDefault();
                        string[] values = lines[i-1].Split(new Char[] { ';' });
                        if (fillObject(csiObj, map, fields, values))
                        {
                            component.addNewObject(csiObj);
                        }
                        if (i >= 100) return true;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
            return true;
        }
    }

}
