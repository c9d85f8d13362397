/*
 * Defines csiSimulRule, a model object with type code 179 whose name, condition, action and
 * priority live in its var storage. loadExternalData scans a .rules text file of
 * semicolon-separated columns, skipping the first line and comment lines. The parsed columns are
 * kept in local variables.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using CsiWindowsApi;

namespace selbeZa
{
    // oggetto csiSimulRule: definisce una regola 

    public class csiSimulRule : csiObject
    {
        // costruttore
        public csiSimulRule(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Runs init, while the component-only constructor above does not.
        /// </summary>
        public csiSimulRule(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        } // setDefault

        public override void init()
        {
            base.init();
        } // init

        public override string objectName()
        { return "SimulRule"; }
        public override string objectListName()
        { return "Regole"; }
        /// <summary>
        /// Type code 179 must stay distinct from the 178 used by csiSimulRec.
        /// </summary>
        public override int csiType()
        { return 179; }

        // ritorna l'icona per gli oggetti SimulRule
        public override int getIcon(int mode)
        {
            // Uses the same icon number as csiSimulRec.
            return 264;
        } // getIcon

        // ritorna il check da fare sul modello
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        } // getCheck

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File regole|*.rules";
        }

        // carica i dati da un file esterno
        public override bool loadExternalData(string filename)
        {
            string nome = "";
            string condizione = "";
            string azione = "";
            string sPriority = "";
            // legge da file di testo delle colonne separate da separatori come ";"
            StreamReader streamReader = new StreamReader(filename);
            string _nomeDato = streamReader.ReadLine();
            // The first line is read and discarded, so a file with only one line yields no rules.
            _nomeDato = streamReader.ReadLine();
            while (!Object.Equals(_nomeDato, null))
            {
                _nomeDato = _nomeDato.Trim();
                // Blank lines pass this test, but they split into a single column and then fail
                // the column count.
                if (!_nomeDato.StartsWith("#") && !_nomeDato.StartsWith("//"))
                { 
                    // scomponi in parti
                    string[] split = _nomeDato.Split(new Char[] { ';' });
                    // Lines with more than four columns use the first four, and lines with fewer
                    // are ignored.
                    if (split.Length >= 4)
                    {
                        if (!split[0].Equals("")) nome = split[0];
                        if (!split[1].Equals("")) condizione = split[1];
                        if (!split[2].Equals("")) azione = split[2];
                        if (!split[3].Equals("")) sPriority = split[3];
                    }
                }
                _nomeDato = streamReader.ReadLine();
            } // while
            streamReader.Close();
            return true;
        }


        #region metodi specifici e campi

        #region metodi di accesso
        [DisplayName("Nome")]
        [Description("Nome della regola")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [DisplayName("Condizione")]
        [Description("Condizione logica della regola")]
        public string Condizione
        {
            get { return getVarS("Condizione"); }
            set { setVar("Condizione", value); }
        }
        [DisplayName("Azione")]
        [Description("Azione da eseguire se la condizione è vera (possono essere inserite azioni complesse usando il separatore ';'")]
        public string Azione
        {
            get { return getVarS("Azione"); }
            set { setVar("Azione", value); }
        }
        [DisplayName("Priorità")]
        [Description("Priorità della regola")]
        public int priority
        {
            // Stored as an integer through getVarI, while the loader reads the priority column as
            // text.
            get { return getVarI("priority"); }
            set { setVar("priority", value); }
        }
        #endregion

        #endregion

    } // classe csiSimulRule

} // namespace selbeZa
