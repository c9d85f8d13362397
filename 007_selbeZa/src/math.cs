/*
 * Contains a table-driven test harness, a reference-frame record and a latitude and longitude
 * pair. The harness keeps all its state in static fields. loadStandardTest first fills blocks from
 * one section of a test file. Callers then read each block's inputs with getVars, pass computed
 * values to checkResTest, and finally ask getResult or getResultWithInfo for the outcome. Blocks
 * are addressed by 1-based index, and a failure is recorded only for a name that has an expected
 * value in that block.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione dei test
    /// </summary>
    public class test
    {
        /// <summary>
        /// Shared by every caller of the harness, and emptied by each loadStandardTest call, so
        /// loading a new section discards earlier outcomes.
        /// </summary>
        public static List<testBlock> blocks = new List<testBlock>();
        /// <summary>
        /// Tolerance in percent used by checkVar: 1 accepts a 1% relative deviation.
        /// </summary>
        public static double percErr = 1;
        public static string title = "";
        /// <summary>
        /// Classe per avere un singolo blocco di dati test(set e check)
        /// </summary>
        public class testBlock
        {
            public Dictionary<string, string> vars;    //variabili pre test
            public Dictionary<string, double> checks;    //risultati attesi da check intest
            /// <summary>
            /// Holds only the values that failed their check, so an empty dictionary means the
            /// block passed.
            /// </summary>
            public Dictionary<string, double> results;    //risultati dopo il test
            public testBlock()
            {
                vars = new Dictionary<string, string>();
                checks = new Dictionary<string, double>();
                results = new Dictionary<string, double>();
            }
        }
        /// <summary>
        /// caricamento di una lista di blocchi test da un file di test
        /// </summary>
        /// <param name="filenameTest">file con i dati di test</param>
        /// <param name="objTest">sezione a cui far riferimento</param>
        /// <returns></returns>
        public static int loadStandardTest(string filenameTest, string objTest)
        {
            // Clearing first makes block numbers restart at 1 for the new section.
            blocks.Clear();

            IniFile f = new IniFile();
            if (f.open(filenameTest))
            {
                // Lines are handled in order. "set" lines add inputs to the current block, and a
                // "check" line adds expected values and then closes the block. Given "set a=1;b=2"
                // and then "check c=3", the result is one block with vars a and b and an expected
                // c of 3. Set lines after the last check never reach blocks.
                string[] l = f.loadSection(objTest);
                if (l != null && l.Length > 0)
                {
                    testBlock b = new testBlock();
                    for (int i = 1; i <= l.Length; i++)
                    {
                        string s = l[i - 1];
                        if (s.StartsWith("set "))
                        {
                            string content = s.Substring(4);
                            if (!content.Equals(""))
                            {
                                string[] arr = content.Split(';');
                                if (arr != null)
                                {
                                    foreach (string a in arr)
                                    {
                                        string[] v = a.Split('=');
                                        if (v != null && v.Length == 2)
                                        {
                                            // Only pieces with exactly one '=' are kept.
                                            // Dictionary.Add throws if the same name is set twice
                                            // within one block.
                                            b.vars.Add(v[0].Trim(), v[1].Trim());
                                        }
                                    }
                                }
                            }
                        }
                        else if (s.StartsWith("check "))
                        {
                            string content = s.Substring(6);
                            if (!content.Equals(""))
                            {
                                string[] arr = content.Split(';');
                                if (arr != null)
                                {
                                    foreach (string a in arr)
                                    {
                                        string[] v = a.Split('=');
                                        if (v != null && v.Length == 2)
                                        {
                                            b.checks.Add(v[0].Trim(), Convert.ToDouble(v[1].Trim()));
                                        }
                                    }
                                }
                            }
                            // The block is stored even if the check line is empty, so every check
                            // line produces one block.
                            blocks.Add(b);
                            b = new testBlock();
                        }
                    }
                    f.close();
                }
            }
            // The title is set even when the file could not be opened, in which case the return
            // value is 0.
            title = objTest;
            return blocks.Count;
        }

        public static Dictionary<string, string> getVars(int iTest)
        {
            // iTest is 1-based, so 0 or a value above the block count throws
            // ArgumentOutOfRangeException.
            return blocks[iTest - 1].vars;
        }

        public static Dictionary<string, double> getChecks(int iTest)
        {
            return blocks[iTest - 1].checks;
        }
        /// <summary>
        /// check di tutti i blocchi
        /// </summary>
        /// <param name="iTest"></param>
        /// <param name="varname"></param>
        /// <param name="resValue"></param>
        public static void checkResTest(int iTest, string varname, double resValue)
        {
            //recupero il valore da verificare 
            double resCheck = 0;
            // A name with no expected value in the block is ignored. If the same name fails twice
            // in one block, results.Add throws.
            if (blocks[iTest - 1].checks.TryGetValue(varname, out resCheck))
            {
                if (!checkVar(resValue, resCheck))  //non è verificato 
                    blocks[iTest - 1].results.Add(varname, resValue);
            }
        }

        public static bool getResult()
        {
            // True when no block recorded a failure, and also when no blocks are loaded.
            foreach (var b in blocks)
                if (b.results.Count > 0)
                    return false;
            return true;
        }

        public static string getResultWithInfo()
        {
            int goodTest = 0;
            int badTest = 0;
            string report = "";
            foreach (var b in blocks)
            {
                if (b.results.Count > 0) badTest++; else goodTest++;
            }
            // With three blocks and one failing, the header reads title followed by "->test
            // superati(2/3)". Each failing block then lists its names with the measured and
            // expected values, which the "0.####" format shows with at most four decimals.
            report += title + "->test superati(" + goodTest.ToString() + "/" + (goodTest + badTest).ToString() + ")\r\n";
            if (badTest > 0)
            {
                report += "Test non superati:\r\n";
                for (int i = 1; i <= blocks.Count; i++)
                {
                    if (blocks[i - 1].results.Count > 0)
                    {
                        report += "Test#" + i.ToString() + ":\r\n";
                        foreach (var r in blocks[i - 1].results)
                        {
                            double res = 0;
                            if (blocks[i - 1].checks.TryGetValue(r.Key, out res))
                                report += "-" + r.Key.ToString() + "(" + r.Value.ToString("0.####") + "<>" + res.ToString("0.####") + ")\r\n";
                        }
                    }
                }

            }
            return report;
        }
        public static string getReport()
        {
            return "TEST EFFETTUATI CON SUCCESSO";
        }
        //verificta che un valore sia verificato rispetto ad un valore di rferimento
        public static bool checkVar(double resValue, double resTest)
        {
            if (!resTest.Equals(0))
                return Math.Abs((resTest - resValue) / resTest) <= percErr / 100;
            else
                return Math.Abs((resTest - resValue)) <= percErr / 100;
        }

    }
    /// <summary>
    /// Classe con informazioni di un sistema di riferimento cartesiano (alfa è prevista se lo scalamento non è uniforme
    /// </summary>
    public class zenlelixRifInfo
    {
        /// <summary>
        /// Shared default frame at the origin with scale 1 and alfa 0. Its fields are public and
        /// writable, so a change here is seen by every user of rif0.
        /// </summary>
        public static zenlelixRifInfo rif0 = new zenlelixRifInfo(0, 0, 0, 1, 0);
        public double x;
        public double y;
        public double z;
        public double sc;
        public double sc2;
        public double alfa;
        //sistema di riferimento
        public zenlelixRifInfo(double x, double y, double z,
                                double sc,
                                double alfa)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.sc = sc;
            // Without a second scale, both scale fields get the same value, making the scaling
            // uniform.
            this.sc2 = sc;
            this.alfa = alfa;
        }
        public zenlelixRifInfo(double x, double y, double z,
                                double sc, double sc2,
                                double alfa)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.sc = sc;
            this.sc2 = sc2;
            this.alfa = alfa;
        }
        public bool isNull()
        {
            return !(x == 0 && y == 0 && z == 0 && sc == 0 && sc2 == 0) || !(alfa == 0);
        }
    }
    public class LatLon
    {
        public double lat { get; set; }
        public double lon { get; set; }
        public LatLon() { }
        /// <summary>
        /// Parses only when the text has exactly two semicolon fields. Otherwise lat and lon stay
        /// 0. double.Parse follows the current culture and throws on non-numeric text.
        /// </summary>
        public LatLon(string s)
        {
            string[] sv = s.Split(';');
            if (sv != null && sv.Length == 2)
            {
                lat = double.Parse(sv[0]);
                lon = double.Parse(sv[1]);
            }
        }

        public override string ToString()
        {
            return lat.ToString() + ";" + lon.ToString();
        }
    }
}
