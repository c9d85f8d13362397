using System;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Class zenlelixSimulRule : classe per la gestione delle regole della simulazione
    /// </summary>
    public class zenlelixSimulRule : zenlelixObject
    {
        /// <summary>
        /// Propriet classe zenlelixSimulRule : nome della regola
        /// </summary>
        [DisplayName("Nome"), Description("Nome della regola")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [DisplayName("Condizione"), Description("Condizione logica della regola")]
        public string Condizione { get { return getVarS("Condizione"); } set { setVar("Condizione", value); } }
        [DisplayName("Azione"), Description("Azione da eseguire se la condizione è vera (possono essere inserite azioni complesse usando il separatore ';'")]
        public string Azione { get { return getVarS("Azione"); } set { setVar("Azione", value); } }
        [DisplayName("Priorità"), Description("Priorità della regola")]
        public int priority { get { return getVarI("priority"); } set { setVar("priority", value); } }

        /// <summary>
        /// Costruttore senza parametri espliciti per zenlelixSimulRule
        /// </summary>
        /// <param name="component">Puntatore all'oggetto principale di zenlelixBrain</param>
        public zenlelixSimulRule(zenlelixComponent component)
            : base(component, 0)
        {

        }
        /// <summary>
        /// Costruttore per zenlelixSimulRule
        /// </summary>
        /// <param name="component">Puntatore all'oggetto principale di zenlelixBrain</param>
        /// <param name="index">Indice nella lista</param>
        public zenlelixSimulRule(zenlelixComponent component, int index)
            : base(component, index)
        {
            // Only this constructor runs init; the one taking just a component passes index 0 and
            // leaves init unrun.
            init();
        }

        /// <summary>
        /// Metodo di inizializzazione delle variabili
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Metodo di inizializzazione dell'oggetto zenlelixSimulRule
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Metodo per la restituzione del codice univoco identificatore della classe
        /// </summary>
        /// <returns>Codice univoco</returns>
        public override string objectName()
        {
            return "SimulRule";
        }
        public override string objectListName() { return "Regole"; }

        /// <summary>
        /// Metodo di restituzione del tipo di oggetto
        /// </summary>
        /// <returns>Tipo di oggetto</returns>
        public override int zenlelixType()
        {
            return 179;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Rules are never reported as invalid by the check.
            return zenlelixCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode) { return true; }
        public override string getFilterImportData(int mode)
        {
            return "File regole|*.rules";
        }
        /// <summary>
        /// Reads a .rules text file. The first line is always dropped as a header, and lines
        /// starting with "#" or "//" after trimming are comments. Every other line is split on ';',
        /// with name, condition, action and behaviour in the first four fields. A missing file
        /// makes the StreamReader constructor throw; otherwise the method returns true.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            string Nome;
            string Condizione;
            string Azione;
            string Comportamento;
            StreamReader reader = new StreamReader(filename);

            // skip header
            string line = reader.ReadLine();
            // On an empty file both reads return null and the loop never runs.
            line = reader.ReadLine();

            while (!Object.Equals(line, null))
            {
                line = line.Trim();
                if (!line.StartsWith("#") && !line.StartsWith("//"))
                {
                    string[] splitted = line.Split(';');
                    // Lines with fewer than four fields, blank lines included, are skipped. Fields
                    // past the fourth are ignored, so "r1;a>0;b=1;x;y" uses only r1, a>0, b=1 and
                    // x.
                    if (splitted.Length >= 4)
                    {
                        // An empty field keeps the value taken from an earlier line.
                        if (!splitted[0].Equals(""))
                            Nome = splitted[0];
                        if (!splitted[1].Equals(""))
                            Condizione = splitted[1];
                        if (!splitted[2].Equals(""))
                            Azione = splitted[2];
                        if (!splitted[3].Equals(""))
                            Comportamento = splitted[3];
                    }
                }
                line = reader.ReadLine();
            }
            reader.Close();
            return true;
        }
    }
}
