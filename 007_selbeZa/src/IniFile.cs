/*
 * Reads sections of a text file, each starting at a "[name]" line. Instance methods use the
 * StreamReader set by open or the StreamWriter set by create, and close releases both. The
 * instance loadSection rewinds the reader and takes a section's lines up to the first blank line,
 * and the table and key overloads split those lines on whitespace or on '='. The static overloads
 * scan a line array already in memory, end a section at the next different header and keep blank
 * lines. The static loadKeySection reads pairs straight from a reader.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    public class IniFile
    {
        /// <summary>
        /// Reader set by open and used by every instance load method; close closes it and sets it
        /// back to null.
        /// </summary>
        public StreamReader sr;
        public StreamWriter sw;

        public bool create(string filename)
        {
            // The StreamWriter constructor either returns an object or throws, so the result is
            // true whenever it returns; a path that cannot be opened throws out of this method,
            // unlike open.
            this.sw = new StreamWriter(filename);
            return !this.sw.Equals(null);
        }

        public void close()
        {
            // Each stream is closed only if set, so close can be called twice, or before open or
            // create.
            if (!object.Equals(this.sr, null))
            {
                this.sr.Close();
                this.sr = null;
            }
            if (!object.Equals(this.sw, null))
            {
                this.sw.Close();
                this.sw = null;
            }
        }

        public bool open(string filename)
        {
            // Any exception from the constructor, such as a missing file, becomes false and leaves
            // sr as it was.
            try
            {
                this.sr = new StreamReader(filename);
                return !this.sr.Equals(null);
            }
            catch
            {
                return false;
            }
        }

        public string[] loadSection(string section)
        {
            List<string> list = new List<string>();
            string str = "";
            // StreamReader reads ahead into a buffer, so the buffer is dropped before the base
            // stream goes back to the start; otherwise leftover buffered text would be read first.
            this.sr.DiscardBufferedData();
            this.sr.BaseStream.Seek((long)0, SeekOrigin.Begin);
            while ((str = this.sr.ReadLine()) != null)
            {
                // Headers must match the whole line, untrimmed; a missing section gives an empty
                // array. Inside it ';' lines are skipped and the first empty line ends it, so
                // "[A]", "x 1", ";c", "y 2", "" gives {"x 1", "y 2"}.
                if (str.Equals("[" + section + "]"))
                {
                    while ((str = this.sr.ReadLine()) != null)
                    {
                        if (!str.StartsWith(";"))
                        {
                            if (str.Equals(""))
                            {
                                return list.ToArray();
                            }
                            list.Add(str);
                        }
                    }
                }
            }
            return list.ToArray();
        }

        public string[] loadSectionHeader()
        {
            List<string> list = new List<string>();
            string str = "";
            // Reads from wherever sr stands, without rewinding, and leaves it at end of file; each
            // trimmed line of the form [name] yields name, so "  [Geo] " gives "Geo".
            while ((str = this.sr.ReadLine()) != null)
            {
                if (!str.Equals(""))
                {
                    str = str.Trim();
                    if (str.StartsWith("[") && str.EndsWith("]"))
                    {
                        list.Add(str.Substring(1, str.Length - 2));
                    }
                }
            }
            return list.ToArray();
        }

        public DataTable loadSection(string section, string[] parameters)
        {
            DataTable table = null;
            // Returns null when no column names are given or the section has no lines.
            if (object.Equals(parameters, null) || (parameters.Length == 0))
            {
                return table;
            }
            string[] lines = this.loadSection(section);
            if (object.Equals(lines, null) || (lines.Length == 0))
            {
                return table;
            }
            table = new DataTable(section);
            foreach (string str in parameters)
            {
                // str.GetType() is string, so every column holds strings.
                table.Columns.Add(str, str.GetType());
            }
            foreach (string str2 in lines)
            {
                string[] values = str2.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Each line is split on spaces and tabs; a line with fewer fields than columns is
                // dropped.
                if (!values.Equals(null) && (values.Length >= parameters.Length))
                {
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        public Dictionary<string, string> loadKeySection(string section, string keyRadix)
        {
            string[] st = this.loadSection(section);
            if (st.Equals(null) || (st.Length == 0))
            {
                return null;
            }
            Dictionary<string, string> keydata = new Dictionary<string, string>();
            foreach (string str in st)
            {
                // Only lines with exactly one '=' are kept, sides untrimmed. With a non-empty
                // keyRadix the side starting with it becomes the key, left side checked first:
                // with "K", "P1=K2" gives key "K2", value "P1"; if neither matches, the left side
                // is the key. Dictionary.Add throws on a repeated key.
                string[] list2 = str.Split(new char[] { '=' });
                if (list2 != null && list2.Length == 2)
                {
                    if (keyRadix.Equals(""))
                    {
                        keydata.Add(list2[0], list2[1]);
                    }
                    else if (list2[0].StartsWith(keyRadix))
                    {
                        keydata.Add(list2[0], list2[1]);
                    }
                    else if (list2[1].StartsWith(keyRadix))
                    {
                        keydata.Add(list2[1], list2[0]);
                    }
                    else
                    {
                        keydata.Add(list2[0], list2[1]);
                    }
                }
            }
            return keydata;
        }

        public static string[] loadSection(string[] lines, string section)
        {
            // bLoad turns on at the exact header and off at any other line starting with '['; a
            // later repeat of the header turns it on again, so all blocks of that section are
            // joined. Comment lines are skipped, blank lines kept.
            bool bLoad = false;
            List<string> data = new List<string>();
            foreach (string line in lines)
            {
                if (bLoad)
                {
                    if (!line.StartsWith(";"))
                    {
                        if (line.StartsWith("["))
                        {
                            if (!line.Equals("[" + section + "]"))
                            {
                                bLoad = false;
                            }
                        }
                        else
                        {
                            data.Add(line);
                        }
                    }
                }
                else if (line.Equals("[" + section + "]"))
                {
                    bLoad = true;
                }
            }
            return data.ToArray();
        }

        public static DataTable loadSection(string[] lines, string section, string[] parameters, char[] separators)
        {
            DataTable table = null;
            if ((parameters == null) || (parameters.Length == 0))
            {
                return table;
            }
            string[] data = loadSection(lines, section);
            if ((data == null) || (data.Length == 0))
            {
                return table;
            }
            table = new DataTable(section);
            foreach (string str in parameters)
            {
                table.Columns.Add(str, str.GetType());
            }
            foreach (string str2 in data)
            {
                string line = str2.Trim();
                // With several columns each line is split on separators, each field trimmed and
                // passed through ExtStrings.withoutApex, then the row is padded with empty strings
                // or cut to the column count. For columns a, b, c and separator ',', "1, 2" gives
                // {"1", "2", ""} and "1,2,3,4" gives {"1", "2", "3"}; a blank line gives all empty
                // strings.
                if (parameters.Length > 1)
                {
                    string[] spline = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    if (spline != null && spline.Length > 0)
                    {
                        for (int i = 1; i <= spline.Length; i++)
                        {
                            spline[i - 1] = spline[i - 1].Trim();
                            spline[i - 1] = ExtStrings.withoutApex(spline[i - 1]);
                        }
                    }
                    if ((spline == null) || (spline.Length < parameters.Length))
                    {
                        string[] outdata = new string[parameters.Length];
                        for (int j = 1; j <= spline.Length; j++)
                        {
                            outdata[j - 1] = spline[j - 1];
                            if (!outdata[j - 1].Equals(""))
                            {
                                outdata[j - 1] = ExtStrings.withoutApex(outdata[j - 1]);
                            }
                        }
                        for (int k = spline.Length + 1; k <= outdata.Length; k++)
                        {
                            outdata[k - 1] = "";
                        }
                        table.Rows.Add(outdata);
                    }
                    else if ((spline != null) && (spline.Length > parameters.Length))
                    {
                        string[] outdata = new string[parameters.Length];
                        for (int l = 1; l <= outdata.Length; l++)
                        {
                            outdata[l - 1] = spline[l - 1];
                        }
                        table.Rows.Add(outdata);
                    }
                    else
                    {
                        table.Rows.Add(spline);
                    }
                }
                else if (parameters.Length == 1)
                {
                    table.Rows.Add(new object[] { line });
                }
            }
            return table;
        }

        public static string[] loadRemarksSection(string[] lines, string section)
        {
            // Inside the section each ';' line replaces remark, and the next line that is neither
            // comment nor header, blank included, stores and clears it; so ";a", ";b", "x" gives
            // {";b"}, and a comment with no such line after it is not returned.
            string remark = "";
            bool bLoad = false;
            List<string> data = new List<string>();
            foreach (string line in lines)
            {
                if (bLoad)
                {
                    if (line.StartsWith(";"))
                    {
                        remark = line;
                    }
                    else if (line.StartsWith("["))
                    {
                        if (!line.Equals("[" + section + "]"))
                        {
                            bLoad = false;
                        }
                    }
                    else if (!remark.Equals(""))
                    {
                        data.Add(remark);
                        remark = "";
                    }
                }
                else if (line.Equals("[" + section + "]"))
                {
                    bLoad = true;
                }
            }
            return data.ToArray();
        }

        public static ExtDictionary<string, string> loadKeySection(StreamReader sr)
        {
            string key = "";
            string value = "";
            ExtDictionary<string, string> data = new ExtDictionary<string, string>();
            string line = null;
            // Reads from the reader's current position until an empty line or end of file. A line
            // with '=' is split at its first '=' and both sides trimmed; a line without '='
            // becomes a key with an empty value.
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Equals(""))
                {
                    break;
                }
                if (line.Contains("="))
                {
                    int i = line.IndexOf('=');
                    key = line.Substring(0, i).Trim();
                    value = line.Substring(i + 1).Trim();
                    // For these keys the value is a count N, and following lines are read, their
                    // space- or tab-separated tokens joined by single spaces, until 2N tokens are
                    // collected: "Reach XY= 2" then "10 20" and "30 40" gives "10 20 30 40". Blank
                    // lines do not stop this; Convert.ToInt32 throws on a non-integer count.
                    if (key.Contains("Reach XY") || key.Contains("XS GIS"))
                    {
                        int QNumber = Convert.ToInt32(value);
                        value = "";
                        int count = 0;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (count > 0)
                            {
                                value = value + " ";
                            }
                            string[] sLine = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (sLine != null && sLine.Length > 0)
                            {
                                for (int i2 = 1; i2 <= sLine.Length; i2++)
                                {
                                    if (i2 != 1)
                                    {
                                        value = value + " ";
                                    }
                                    value = value + sLine[i2 - 1];
                                    count++;
                                }
                            }
                            if (count >= (QNumber * 2))
                            {
                                break;
                            }
                        }
                        if (!value.Equals(""))
                        {
                            data.Add(key, value);
                        }
                    }
                    else
                    {
                        data.Add(key, value);
                    }
                }
                else
                {
                    // Description lines are concatenated with no separator until an empty line or
                    // END DESCRIPTION:; the outer loop then goes on, so an empty line here does
                    // not end the whole read.
                    if (line.Equals("BEGIN DESCRIPTION:"))
                    {
                        key = "Description";
                        value = "";
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Equals("") || line.Equals("END DESCRIPTION:"))
                            {
                                break;
                            }
                            value = value + line;
                        }
                        if (!value.Equals(""))
                        {
                            data.Add(key, value);
                        }
                        continue;
                    }

                    data.Add(line, "");
                }
            }
            return data;
        }
    }
}
