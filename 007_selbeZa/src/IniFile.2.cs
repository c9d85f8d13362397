/*
 * Reads INI-style text with bracketed section headers and turns a section into a string array, a
 * DataTable of text columns, or a key/value dictionary. Instance methods work on a reader opened
 * by open and released by close. loadSection rewinds that reader before each scan, while
 * loadSectionHeader reads on from wherever the reader stands. Static overloads take lines already
 * held in memory and use a different section rule: an instance section ends at the first empty
 * line, while a static section runs until a different header and merges repeated headers. The
 * static key loader reads from a caller-supplied reader, starting at its current position and
 * stopping at a blank line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;

namespace selbeZa
{
    public class IniFile
    {
        /// <summary>
        /// Set by open and used by the instance load methods; if open failed it stays null and
        /// those methods throw on first use.
        /// </summary>
        public StreamReader sr = null;
        public StreamWriter sw = null;

        /// <summary>
        /// Any exception from the StreamReader constructor, such as a missing file, is caught and
        /// reported as false; after a successful construction the null check is always true.
        /// </summary>
        public bool open(string filename)
        {
            try
            {
                sr = new StreamReader(filename);
                return(!Object.Equals(sr, null));
            }catch {
                return false;
            }
            
        }

        /// <summary>
        /// Unlike open, exceptions from the StreamWriter constructor reach the caller, and an
        /// existing file is overwritten.
        /// </summary>
        public bool create(string filename)
        {
            sw = new StreamWriter(filename);
            return (!Object.Equals(sw, null));
        }

        public string[] loadSection(string section)
        {
            string acLine = "";
            List<string> arLines = new List<string>();
            // The buffer must be dropped before seeking, otherwise ReadLine would return text
            // buffered from the old position; together these let the method be called repeatedly
            // in any order.
            sr.DiscardBufferedData();
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            while ((acLine = sr.ReadLine()) != null)
            {
                // The header must match exactly, with no surrounding spaces, and only its first
                // occurrence is read because the method returns from inside it.
                if (acLine.Equals("[" + section + "]"))
                {
                    while ((acLine = sr.ReadLine()) != null)
                    {
                        if (acLine.StartsWith(";")) continue;
                        // Only an empty line ends the section, so a following header with no blank
                        // line before it comes back as a data line; a line of spaces does not
                        // count as empty.
                        if (acLine.Equals(""))
                        {
                            return arLines.ToArray();
                        }
                        arLines.Add(acLine);
                    }
                }
            }
            // Reached when the header is missing, giving an empty array, or when the section runs
            // to end of file.
            return arLines.ToArray();
        }

        public string[] loadSectionHeader()
        {
            string acLine = "";
            List<string> arLines = new List<string>();

            // Starts at the reader's current position, not at the beginning, so after a
            // loadSection call it only sees headers below the last line read.
            while ((acLine = sr.ReadLine()) != null)
            {
                if (!acLine.Equals(""))
                {
                    acLine = acLine.Trim();
                    // Headers are trimmed first, so "  [Data] " yields "Data", which loadSection
                    // would not find because it compares untrimmed lines.
                    if (acLine.StartsWith("[") && acLine.EndsWith("]")) arLines.Add(acLine.Substring(1, acLine.Length-2));
                }
            }
            return arLines.ToArray();
        }

        public DataTable loadSection(string section, string[] parameters)
        {
            DataTable dt = null;

            // Returns null, not an empty table, when no columns are requested or the section is
            // missing or empty.
            if (Object.Equals(parameters, null) || parameters.Length == 0) return dt;

            string[] lines = this.loadSection(section);

            if (Object.Equals(lines, null) || lines.Length == 0) return dt;

            dt = new DataTable(section);
            // param.GetType() is always string, so every column holds text.
            foreach(string param in parameters) dt.Columns.Add(param, param.GetType());

            foreach (string line in lines)
            {
                string _line = line.Trim();
                // Values are split on runs of spaces or tabs: with columns {x, y}, "1.5   2.0"
                // gives the row ("1.5", "2.0"), while "3" has too few values and is skipped.
                string[] data = _line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (Object.Equals(data, null) || data.Length < parameters.Length)
                {
                    // se la riga non è conforme allo schema richiesto .... skip riga
                    continue;
                }
                dt.Rows.Add(data);
            }

            return dt;
        }

        public void close()
        {
            // Each stream is closed and cleared, so a second close, or a close with nothing open,
            // does nothing.
            if(!Object.Equals(sr, null))
            {
                sr.Close();
                sr = null;
            }
            if (!Object.Equals(sw, null))
            {
                sw.Close();
                sw = null;
            }
        }

        /// <summary>
        /// Carica una sezione con il nome indicato da un Array di linee di ifle ini
        /// </summary>
        /// <param name="lines">Array di linee di tipo stringa</param>
        /// <param name="section">nome sezione</param>
        /// <returns></returns>
        public static string[] loadSection(string[] lines, string section)
        {
            bool inSection = false;
            List<string> retLines = new List<string>();
            foreach(string acLine in lines)
            {
                if (inSection)
                {
                    // Unlike the instance version, empty lines do not end the section and are
                    // returned as data; only lines beginning exactly with ';' count as comments.
                    if (acLine.StartsWith(";")) continue;
                    else if (acLine.StartsWith("[")){
                        if(!acLine.Equals("["+section+"]")) inSection = false;
                    }
                    else retLines.Add(acLine); 
                }
                else
                {
                    // Matching again after leaving means repeated sections of the same name are
                    // merged into one result.
                    if (acLine.Equals("[" + section + "]")) inSection = true;
                }
            }
            return retLines.ToArray();
        }

        /// <summary>
        /// Carica una sezione del file ini e ritorna una tabella in base alla struttura delle linee e ai parametri contesto
        /// </summary>
        /// <param name="lines"> da File.ReadAllLines()</param>
        /// <param name="section">nome sezione</param>
        /// <param name="parameters">nome colonne come stringa</param>
        /// <param name="separators">array di carati di separazione dati per colonne</param>
        /// <returns>Ritorna la tabella builddata</returns>
        public static DataTable loadSection(string[] lines, string section, string[] parameters, char[] separators )
        {
            DataTable dt = null;

            if (parameters == null || parameters.Length == 0) return dt;

            string[] cLines = loadSection(lines, section);

            if (cLines == null || cLines.Length == 0) return dt;

            dt = new DataTable(section);
            foreach (string param in parameters) dt.Columns.Add(param, param.GetType());

            foreach (string cLine in cLines)
            {
                string _line = cLine.Trim();
                // With several columns, each value is split, trimmed and passed through
                // withoutApex; with exactly one column, the whole trimmed line becomes the value,
                // unsplit.
                if (parameters.Length > 1)
                {
                    string[] data = _line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    if (data != null && data.Length > 0)
                    {
                        for (int i = 1; i <= data.Length; i++)
                        {
                            data[i - 1] = data[i - 1].Trim();
                            data[i - 1] = data[i - 1].withoutApex();
                        }
                    }

                    // Short rows are padded with empty strings: with columns {a, b, c}, separator
                    // ';' and the line "1;2", the row is ("1", "2", ""). An empty section line
                    // gives a row of all empty strings.
                    if (data == null || data.Length < parameters.Length)
                    {
                        // se non ci sono dati sufficienti viene riempito il vettore di stringhe vuote
                        string[] ndata = new string[parameters.Length];
                        for (int i = 1; i <= data.Length; i++)
                        {
                            ndata[i - 1] = data[i - 1];
                            if(!ndata[i - 1].Equals("")) ndata[i - 1] = ndata[i - 1].withoutApex();
                        }
                        for (int i = (data.Length+1); i <= ndata.Length; i++) ndata[i - 1] = "";
                        dt.Rows.Add(ndata);
                        continue;
                    }
                    else if (data != null && data.Length > parameters.Length)
                    {
                        // se il vettore ha più dati di quanti previsti dai parametri si prendono quelli di interesse
                        string[] ndata = new string[parameters.Length];
                        // Values beyond the column count are dropped, and the first ones are kept
                        // in order.
                        for (int i = 1; i <= ndata.Length; i++) ndata[i - 1] = data[i-1];
                        dt.Rows.Add(ndata);
                        continue;
                    }
                    dt.Rows.Add(data);
                }
                else if (parameters.Length == 1)
                {
                    dt.Rows.Add(new object[] { _line});
                }
            }

            return dt;
        }

        public static string[] loadRemarksSection(string[] lines, string section)
        {
            string remark = "";
            bool inSection = false;
            List<string> retLines = new List<string>();
            foreach (string acLine in lines)
            {
                if (inSection)
                {
                    if (acLine.StartsWith(";"))
                    {
                        remark = acLine;
                    }
                    else if (acLine.StartsWith("["))
                    {
                        if (!acLine.Equals("[" + section + "]")) inSection = false;
                    }
                    else
                    {
                        // Each line that is neither a comment nor a header, blank lines included,
                        // emits the pending remark once. For example, ";a", ";b", "x=1" yields
                        // only ";b".
                        if (!remark.Equals(""))
                        {
                            retLines.Add(remark);
                            remark = "";
                        }
                    }
                }
                else
                {
                    if (acLine.Equals("[" + section + "]")) inSection = true;
                }
            }
            return retLines.ToArray();
        }

        /// <summary>
        /// Carica una sezione del ifle delle key caratterizzata dalla seguente struttura Chiave=Valore
        /// </summary>
        /// <param name="sr">'stream reader' già aperto</param>
        /// <returns>una lista di stringhe ES: "Name=Scenario","Version=1.0.0.0" ecc</returns>
        public static ExtDictionary<string, string> loadKeySection(StreamReader sr)
        {
            string cKey = "";
            string cValue = "";
            ExtDictionary<string, string> loadKeys = new ExtDictionary<string, string>();
            string cLine = null;
            // Successive calls on one reader return consecutive blocks, because the blank line
            // that ends a block is consumed.
            while ((cLine = sr.ReadLine()) != null)
            {
                if (cLine.Equals(""))
                {
                    break;
                }
                if (cLine.Contains("="))
                {
                    // Splits at the first '=' only, so a value may contain more '=' signs; key and
                    // value are trimmed.
                    int iPos = cLine.IndexOf('=');
                    cKey = cLine.Substring(0, iPos).Trim();
                    cValue = cLine.Substring(iPos + 1).Trim();
                    if (cKey.Contains("Reach XY") || cKey.Contains("XS GIS"))
                    {
                        // For these keys the value is a point count n. The following lines are
                        // consumed and their tokens joined by single spaces until at least 2n
                        // tokens are read, so "Reach XY= 2" followed by "10 20" and "30 40" gives
                        // "10 20 30 40". A non-integer count makes Convert.ToInt32 throw.
                        int i = System.Convert.ToInt32(cValue);
                        //rileggo cValue
                        cValue = "";
                        int j = 0;
                        while ((cLine = sr.ReadLine()) != null)
                        {
                            if (j > 0) cValue += " ";
                            string[] cVals = cLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (cVals != null && cVals.Length != 0)
                            {
                                for (int k = 1; k <= cVals.Length; k++)
                                {
                                    if (k != 1) cValue += " ";
                                    cValue += cVals[k - 1];
                                    j++;
                                }
                            }
                            if ((j >= (i * 2))) break;
                        }

                        if (!cValue.Equals("")) loadKeys.Add(cKey, cValue);
                    }
                    else loadKeys.Add(cKey, cValue);
                }
                else
                {
                    // Description lines are joined with no separator until an empty line or END
                    // DESCRIPTION:, and are stored only if some text was read; any other line
                    // without '=' becomes a key with an empty value.
                    if (cLine.Equals("BEGIN DESCRIPTION:"))
                    {
                        cKey = "Description";
                        cValue = "";
                        while ((cLine = sr.ReadLine()) != null)
                        {
                            if (cLine.Equals("") || cLine.Equals("END DESCRIPTION:"))
                            {
                                break;
                            }
                            cValue += cLine;
                        }
                        if (!cValue.Equals("")) loadKeys.Add(cKey, cValue);
                    }
                    else loadKeys.Add(cLine, "");
                }
            }
            return loadKeys;
        }

        public Dictionary<string, string> loadKeySection(string section, string keyRadix)
        {
            // Goes through the rewinding loadSection, so only the first occurrence of the section,
            // up to its first empty line, is read.
            string[] keys = this.loadSection(section);

            if (Object.Equals(keys, null) || keys.Length == 0) return null;

            Dictionary<string, string> retKeys = new Dictionary<string, string>();

            foreach(string key in keys)
            {
                // Splits on every '=', so lines with none or more than one are skipped; key and
                // value are not trimmed.
                string[] sKey = key.Split(new char[] {'='});
                if (sKey != null && sKey.Length == 2)
                {
                    if (keyRadix.Equals("")) retKeys.Add(sKey[0], sKey[1]);
                    else
                    {
                        // The side starting with the prefix becomes the key: with keyRadix "P",
                        // "10=P1" gives key "P1" and value "10". Dictionary.Add throws if two
                        // lines yield the same key.
                        if (sKey[0].StartsWith(keyRadix)) retKeys.Add(sKey[0], sKey[1]);
                        else if (sKey[1].StartsWith(keyRadix)) retKeys.Add(sKey[1], sKey[0]);
                        else retKeys.Add(sKey[0], sKey[1]);
                    }
                }
            }
            return retKeys;
        }

    }
}
