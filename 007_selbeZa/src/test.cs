using System;                           //per la gestione delle eccezioni
using System.Drawing;                   //per la classe Point, Size, Color
using System.IO;                        //per la gestione dei file
using System.Collections;               //per la classe ArrayList
using System.Collections.Generic;        //per la classe List;
using System.Linq;
using System.Xml;                         //per la classe XmlDocument e alte XML

namespace selbeZa
{
    /// <summary>
    /// Classe che permette di effettuare test approssimati su valori
    /// </summary>
    public class test
    {
        #region Function

        //blocco di test
        public class testBlock
        {
            //listati vars=valori delle variabili del blocco
            public Dictionary<string, string> vars;

            //listati testatti=variabili e valori memorizzati
            public Dictionary<string, double> checks;            

            //listati vars=variabili e risultati effettivi
            public Dictionary<string, double> results;

            //custruttore
            public testBlock()
            {
                vars = new Dictionary<string, string>();
                checks = new Dictionary<string, double>();
                results = new Dictionary<string, double>();
            }
        }

        //carica il test in memoria, restituisce il numero di test
        public static int loadStandardTest(string filenameTest, string objTest)
        {
            // Blocks are static and cleared on every load, so only one test file's blocks exist at
            // a time. Indices taken from an earlier load no longer refer to the same tests.
            blocks.Clear();

            IniFile iniTest = new IniFile();
            if (iniTest.open(filenameTest))
            {
                string[] slist = iniTest.loadSection(objTest);
                if (slist != null && slist.Length > 0)
                {
                    test.testBlock block = new testBlock();
                    for (int i = 1; i <= slist.Length; i++)
                    {
                        string s = slist[i - 1];
                        // The prefix includes the trailing space; any line starting with neither
                        // "set " nor "check " is ignored.
                        if (s.StartsWith("set "))
                        {
                            string sks = s.Substring(4);
                            if (!sks.Equals(""))
                            {
                                //estraggo i singoli campi variabilie => valore
                                string[] fields = sks.Split(';');
                                if (fields != null)
                                {
                                    foreach (var pt in fields)
                                    {
                                        string[] ks = pt.Split('=');
                                        // Fields without exactly one '=' are skipped. A name
                                        // repeated within one block makes Dictionary.Add throw.
                                        if (ks != null && ks.Length == 2)
                                            block.vars.Add(ks[0].Trim(), ks[1].Trim());
                                    }
                                }
                            }
                            continue;
                        }
                        // A "check" line closes the current block: the vars from the preceding
                        // "set" lines and these checks form one test, and the next block starts
                        // empty. "set" lines after the last "check" are dropped.
                        if (s.StartsWith("check "))
                        {
                            string sks = s.Substring(6);
                            if (!sks.Equals(""))
                            {
                                //estraggo i singoli campi variabilie => valore
                                string[] fields = sks.Split(';');
                                if (fields != null)
                                {
                                    foreach (var pt in fields)
                                    {
                                        string[] ks = pt.Split('=');
                                        if (ks != null && ks.Length == 2)
                                            block.checks.Add(ks[0].Trim(), Convert.ToDouble(ks[1].Trim()));
                                    }
                                }
                            }
                            //memorizzo il blocco e avanzo il successivo
                            blocks.Add(block);
                            block = new testBlock();
                        }
                    }

                    iniTest.close();
                }
            }

            //arrivato qui ho caricato i dati
            title = objTest;
            // Returns 0 when the file does not open or the section is empty; title is set to
            // objTest in every case.
            return blocks.Count;
        }

        //variabili per il test#iTest
        public static Dictionary<string, string> getVars(int iTest)
        {
            // iTest is 1-based: test #1 is blocks[0].
            return blocks[iTest-1].vars;
        }

        //test da effettuare per il test#iTest
        public static Dictionary<string, double> getChecks(int iTest)
        {
            return blocks[iTest - 1].checks;
        }

        //inserisce il risutlato per il test#iTest
        public static void checkResTest(int iTest, string varname, double resValue)
        {
            double resTest = 0;
            // Only failures are stored, and names absent from the block's checks are ignored. A
            // second failing result for the same name in one block makes Dictionary.Add throw.
            if (blocks[iTest - 1].checks.TryGetValue(varname, out resTest))
            {
                if (!checkVar(resValue, resTest))
                    blocks[iTest - 1].results.Add(varname, resValue);
            }
        }

        //restituisce true se nessun test è fallito
        public static bool getResult()
        {
            // Also true when no blocks are loaded.
            foreach (var block in blocks)
            {
                if (block.results.Count > 0) 
                    return false;
            }

            //arrivato qui non ci sono errori
            return true;
        }

        //restituisce la stringa con i risultati del test
        public static string getResultWithInfo()
        {
            int failTest = 0;
            int successTest = 0;

            string info = "";
            foreach (var block in blocks)
            {
                if (block.results.Count > 0)
                    failTest++;
                else
                    successTest++;
            }
            // Example header: "title->test superati(3/4)" when one block out of four failed.
            info += title + "->test superati(" + successTest.ToString() + "/" + (successTest + failTest).ToString() + ")" + "\r\n";

            if (failTest > 0)
            {
                info += "Test non superati:\r\n";
                for (int i = 1; i <= blocks.Count; i++)
                {
                    if (blocks[i - 1].results.Count <= 0) continue;

                    info += "Test#" + i.ToString() + ":" + "\r\n";
                    foreach (var res in blocks[i - 1].results)
                    {
                        double resTest = 0;
                        if (blocks[i - 1].checks.TryGetValue(res.Key, out resTest))
                        {
                            // Each failure prints as result<>expected with at most four decimals,
                            // so values that differ only beyond that print the same.
                            info += "-" + res.Key.ToString() + "(" + res.Value.ToString("0.####") + "<>" + resTest.ToString("0.####") + ")" + "\r\n";
                        }
                    }
                }
            }
            return info;
        }

        //restituisce il report dei test effettuati
        public static string getReport()
        {
            return ("TEST EFFETTUATI CON SUCCESSO");
        }

        //verifica il risultato
        public static bool checkVar(double resValue, double resTest)
        {
            // percErr is a percentage. The tolerance is relative to the expected value, or
            // absolute when the expected value is zero. With percErr=1, expected 200 and result
            // 201.5 give 1.5/200=0.0075 ≤ 0.01, a pass; expected 0 accepts results within ±0.01.
            if (resTest != 0)
                return (Math.Abs((resTest - resValue) / resTest) <= percErr / 100);
            else
                return (Math.Abs(resTest - resValue) <= percErr / 100);
        }
        #endregion

        #region Variables

        //lista di blocchi di test
        public static List<testBlock> blocks = new List<testBlock>();

        //percentuale di errore per il check
        public static double percErr = 1;

        //titolo del test da effettuare
        public static string title = "";

        #endregion
    }
}
