/*
 * Models a Comune record with string fields Nome, Provincia, Regione, CAP, Prefisso, CodCat,
 * CodNaz and Ute, plus a numeric Altitudine, all stored through getVarS/setVar. loadExternalData
 * bulk-imports records from a semicolon-separated text file, creating one object per 18-field line
 * and reporting progress through the component. saveExternalData writes every Comune to a
 * semicolon-separated file under an eight-column header. The single "Esporta dati" command is
 * answered in ExecuteAction by asking the component to save to an XML file under edsPath.
 * getRegione turns a one-letter code into a region name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Comune.
    /// </summary>
    public class zenlelixComune : zenlelixObject
    {
        #region zenlelixComune implementation

        #region zenlelixComune constructors
        public zenlelixComune(zenlelixComponent component) : base(component, 0) { }

        public zenlelixComune(zenlelixComponent component, int index) : base(component, index) { }

        #endregion

        #region zenlelixComune properties (objectName,objectListName,zenlelixType,getPropKeyName,getIcon,setDefaults)
        /// <summary>
        /// reinterpretazione del nome
        /// </summary>
        public override string objectName() { return "Comune"; }

        /// <summary>
        /// reinterpretazione del nome delle istanze
        /// </summary>
        public override string objectListName() { return "Comuni"; }

        /// <summary>
        /// reinterpretazione del tipo
        /// </summary>
        public override int zenlelixType() { return (int)zenlelixObjectTypes.zenlelixComune; }

        /// <summary>
        /// reinterpretazione del valore per l'accesso all'icona
        /// </summary>
        public override int getIcon(int mode) { return 1189; }

        #endregion

        #region load data from external file
        public override bool canLoadExternalData(int mode) { return true; }

        public override string getFilterImportData(int mode) { return "File comuni|*.csv;*.dat;*.txt"; }

        /// <summary>
        /// Returns false without changes when the file does not exist. Otherwise it reads to the
        /// end and returns true, even if no line produced a record.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;

            // leggi i dati dal file
            System.IO.FileInfo finfo = new FileInfo(filename);
            // Progress is estimated by counting characters plus two per line for a CRLF terminator
            // and dividing by the file length in bytes. For example, 5000 counted of 20000 bytes
            // gives executeProcess 25.
            long lengh = finfo.Length, bytes = 0;
            System.IO.StreamReader strf = new StreamReader(filename);
            string data = strf.ReadLine();
            if (data != null)
                bytes += data.Length + 2;

            #region Comuni.dat

            int nComuni = 0;

            while (!Object.Equals(data, null))
            {
                bytes += data.Length + 2;
                data = data.Trim();
                // Blank lines and lines that are exactly "#" or "//" are skipped. A line that only
                // starts with "#" is not skipped here, but it is still dropped unless it splits
                // into 18 fields.
                if (data.Equals("") || data.Equals("#") || data.Equals("//"))
                {
                    data = strf.ReadLine();
                    continue;
                }
                string[] sel = data.Split(';');
                // Lines with any other number of fields are ignored silently and do not advance
                // nComuni.
                if (sel.Length == 18)
                {
                    // The object comes from the component's getObject with index 0 rather than
                    // from a constructor, and it then gets a fresh row and defaults before Nome is
                    // set.
                    zenlelixComune el = (zenlelixComune)component.getObject((int)zenlelixObjectTypes.zenlelixComune, 0);
                    el.createDataRow();
                    el.setDefault();

                    // assegna il nome del comune
                    el.Nome = sel[14];

                    component.addNewObject(el);
                    component.executeProcess = (int)((double)bytes / (double)lengh * 100);
                    // The label shows the one-based running count of imported records, for example
                    // "1" after the first valid line.
                    component.executeProcessLabel = (nComuni + 1).ToString();
                    nComuni++;
                }
                data = strf.ReadLine();
            }

            strf.Close();
            return true;

            #endregion
        }
        #endregion

        #region save data to external file
        public override bool canSaveExternalData(int mode) { return true; }

        public override string getFilterExportData(int mode) { return "File comuni|*.dat"; }

        public override bool saveExternalData(string filename, string filter)
        {
            // StreamWriter(filename) creates the file or replaces an existing one.
            System.IO.StreamWriter strf = new StreamWriter(filename);
            strf.WriteLine("#Nome;Prov;Reg;CAP;Prefisso;CodCat;CodNaz;Ute");

            // When getObjects returns null, only the header line is written and the method still
            // returns true.
            zenlelixObject[] objs = component.getObjects((int)zenlelixObjectTypes.zenlelixComune);
            if (!Object.Equals(objs, null))
            {
                // The one-based loop with i - 1 visits every element in order. Each row follows
                // the header's eight columns, and Altitudine is not written.
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixComune sel = (zenlelixComune)objs[i - 1];
                    strf.WriteLine(sel.Nome + ";" +
                                   sel.Provincia + ";" + sel.Regione + ";" +
                                   sel.CAP + ";" + sel.Prefisso + ";" +
                                   sel.CodCat + ";" + sel.CodNaz + ";" + sel.Ute);
                }
            }
            strf.Close();

            return true;
        }

        #endregion

        #region commands and action operator

        /// <summary>
        /// The command number is cmds.Count + 1, so the single command gets 1; ExecuteAction finds
        /// it again by its title through getCommandKey.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Esporta dati";
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        // controlla il tipo di regione dal codice
        public static string getRegione(string code)
        {
            // Codes are compared case-sensitively as whole strings, so "a" or "AB" fall through to
            // the empty result, as do letters with no branch such as J and O.
            if (code == "A")
                return "Piemonte";
            else if (code == "B")
                return "Valle d'Aosta";
            else if (code == "C")
                return "Lombardia";
            else if (code == "D")
                return "Veneto";
            else if (code == "E")
                return "Trentino alto Adige";
            else if (code == "F")
                return "Friuli Venezia Giulia";
            else if (code == "G")
                return "Liguria";
            else if (code == "H")
                return "Emilia Romagna";
            else if (code == "K")
                return "Marche";
            else if (code == "I")
                return "Toscana";
            else if (code == "L")
                return "Umbria";
            else if (code == "M")
                return "Lazio";
            else if (code == "N")
                return "Abruzzo";
            else if (code == "P")
                return "Molise";
            else if (code == "Q")
                return "Campania";
            else if (code == "S")
                return "Basilicata";
            else if (code == "T")
                return "Calabria";
            else if (code == "R")
                return "Puglia";
            else if (code == "V")
                return "Sardegna";
            else if (code == "U")
                return "Sicilia";
            else
                return "";
        }
        #endregion

        #region zenlelixComune specific properties

        /// <summary>
        /// Nome
        /// </summary>
        [Description("Nome")]
        public string Nome
        {
            get { return (string)getVarS("Nome"); }
            set
            {
                setVar("Nome", value);
            }
        }

        /// <summary>
        /// Provincia
        /// </summary>
        [Description("Provincia")]
        public string Provincia
        {
            get { return (string)getVarS("Provincia"); }
            set
            {
                setVar("Provincia", value);
            }
        }

        /// <summary>
        /// Regione
        /// </summary>
        [Description("Regione")]
        public string Regione
        {
            get { return (string)getVarS("Regione"); }
            set
            {
                setVar("Regione", value);
            }
        }

        /// <summary>
        /// CAP
        /// </summary>
        [Description("CAP")]
        public string CAP
        {
            get { return (string)getVarS("CAP"); }
            set
            {
                setVar("CAP", value);
            }
        }

        /// <summary>
        /// Prefisso
        /// </summary>
        [Description("Prefisso")]
        public string Prefisso
        {
            get { return (string)getVarS("Prefisso"); }
            set
            {
                setVar("Prefisso", value);
            }
        }

        /// <summary>
        /// CodCat
        /// </summary>
        [Description("CodCat")]
        public string CodCat
        {
            get { return (string)getVarS("CodCat"); }
            set
            {
                setVar("CodCat", value);
            }
        }

        /// <summary>
        /// CodNaz
        /// </summary>
        [Description("CodNaz")]
        public string CodNaz
        {
            get { return (string)getVarS("CodNaz"); }
            set
            {
                setVar("CodNaz", value);
            }
        }

        /// <summary>
        /// Ute
        /// </summary>
        [Description("Ute")]
        public string Ute
        {
            get { return (string)getVarS("Ute"); }
            set
            {
                setVar("Ute", value);
            }
        }


        /// <summary>
        /// Altitudine media s.l.m
        /// </summary>
        [Description("Altitudine media s.l.m")]
        public double Altitudine
        {
            // Altitudine is the only numeric field. It is read with getVarD and is used neither by
            // the file import nor by the export.
            get { return getVarD("Altitudine"); }
            set
            {
                setVar("Altitudine", value);
            }
        }

        /// <summary>
        /// processo di esecuzione del comando
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title using a freshly built command list, so
            // the title compared below must match the one set in getCommands.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Esporta dati"))
            {
                // The target is fixed to etc\comuni_saved.xml under component.edsPath;
                // saveExternalData and its filename play no part here.
                component.saveComuni(component.edsPath + "\\etc\\comuni_saved.xml");
                return true;
            }
            // Any action other than the export returns false.
            return false;

        }

        #endregion
        #endregion
    }
}
