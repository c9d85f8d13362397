/*
 * Imports a semicolon-separated text file into objects of one type. The first line is a header of
 * field names. The map pairs each header name with the object variable that receives that column's
 * value. importCSV clears the existing data of that type, then builds one object per data line
 * through fillObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiDataImport
    {
        public static bool fillObject(csiObject csiObj, Dictionary<string, string> map, string[] fields, string[] values)
        {
            foreach (KeyValuePair<string, string> pair in map)
            {
                // The code treats pos as 1-based, reading values[pos-1]. A value of 0 or less
                // means the header name is absent, and that mapping is skipped.
                int pos = ExtStrings.indexOf(pair.Key, fields);
                if (pos > 0)
                    csiObj.setVar(pair.Value, values[pos-1]);
            }
            return true;
        }

        public static bool importCSV(string filename, csiComponent component, int ot_type, Dictionary<string, string> map)
        {
            string[] lines = System.IO.File.ReadAllLines(filename);
            if (lines == null || lines.Length < 2)
                return false;

            string[] fields = lines[0].Split(';');
            // The header must have at least as many columns as there are map entries. This counts
            // columns only and does not check that the names match.
            if (fields == null || fields.Length < map.Count)
                return false;

            // Existing data is cleared before any row is read, so it is lost even if every row
            // later fails.
            component.clearData(ot_type);

            // n is the 1-based line number, starting at 2 to skip the header.
            for (int n = 2; n <= lines.Length; n++)
            {
                try
                {
                    csiObject csiObj = component.getObjectAutomatic(ot_type, 0);
                    if (csiObj != null)
                    {
                        csiObj.createDataRow();
                        csiObj.setDefault();
                        string[] values = lines[n - 1].Split(';');
                        if (fillObject(csiObj, map, fields, values))
                            component.addNewObject(csiObj);
                        if (n >= 100)
                            return true;
                    }
                }
                catch (Exception) { }
            }

            return true;
        }
    }
}
