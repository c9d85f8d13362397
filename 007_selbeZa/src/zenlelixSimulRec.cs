/*
 * Holds recorded simulation events and loads them from text or binary files. csiSimulRec stores
 * one event (date, time text, link, variable name, value) as named variables of its csiObject
 * base, while the two loaders parse a file into the static bdata list of csiSimulRecStruct
 * entries. Each loader clears bdata first, so the list holds only the most recently loaded file
 * and is shared by all instances. The struct overload of add turns one entry into a new
 * csiSimulRec registered with a component. HeaderSimulRec and SimulRec define the binary layout: a
 * header of Int16 values followed by records of four length-prefixed strings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// One recorded event as parsed from a file, before add turns it into a stored csiSimulRec.
    /// </summary>
    public struct csiSimulRecStruct
    {
        public DateTime data { get; set; }
        /// <summary>
        /// The time is kept as the raw text that follows the first '-' of the date field; it is not
        /// parsed.
        /// </summary>
        public string ora { get; set; }
        public string link { get; set; }
        public string var { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// Class csiSimulRec : classe per la gestione della registrazione della simulazione
    /// </summary>
    public class csiSimulRec : csiObject
    {
        /// <summary>
        /// Propriet classe csiSimulRec : data della registrazione
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DateTime data { get { return getVarDateTime("data"); } set { setVar("data", value); } }
        [Description("ora")]
        public string ora { get { return getVarS("ora"); } set { setVar("ora", value); } }
        [Browsable(true)]
        public string Link { get { return getVarS("Link"); } set { setVar("Link", value); } }
        public string var { get { return getVarS("var"); } set { setVar("var", value); } }
        public string value { get { return getVarS("value"); } set { setVar("value", value); } }

        /// <summary>
        /// Static, so every instance and both loaders share one list; it is filled by the loaders
        /// and read by nothing else shown here.
        /// </summary>
        static public List<csiSimulRecStruct> bdata = new List<csiSimulRecStruct>();

        /// <summary>
        /// Costruttore senza parametri espliciti per csiSimulRec
        /// </summary>
        /// <param name="component">Puntatore all'oggetto principale di csiBrain</param>
        public csiSimulRec(csiComponent component)
            : base(component, 0)
        {

        }
        /// <summary>
        /// Costruttore per csiSimulRec
        /// </summary>
        /// <param name="component">Puntatore all'oggetto principale di csiBrain</param>
        /// <param name="index">Indice nella lista</param>
        public csiSimulRec(csiComponent component, int index)
            : base(component, index)
        {
            // Only this constructor always runs init; the single-argument one never does, and the
            // three-argument one leaves it to bInit.
            init();
        }
        /// <summary>
        /// Costruttore per csiSimulRec
        /// </summary>
        /// <param name="component">Puntatore all'oggetto principale di csiBrain</param>
        /// <param name="index">Indice nella lista</param>
        public csiSimulRec(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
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
        /// Metodo di inizializzazione dell'oggetto csiSimulRec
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
            return "SimulRec";
        }
        public override string objectListName() { return "Registrazioni"; }

        /// <summary>
        /// Metodo di restituzione del tipo di oggetto
        /// </summary>
        /// <returns>Tipo di oggetto</returns>
        public override int csiType()
        {
            return 178;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode) { return true; }
        /// <summary>
        /// Uses the file-dialog filter form "description|pattern", so import offers only files
        /// ending in .simul.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return "File simulazione|*.simul";
        }
        /// <summary>
        /// Reads one event per line and always returns true; an error opening or reading the file
        /// is not caught and propagates to the caller.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            string date = "";
            DateTime _data = DateTime.Now;
            string _ora = "";
            string _link = "";
            string _var = "";
            string _value = "";
            string linevar = "";

            bdata.Clear();

            StreamReader reader = new StreamReader(filename);
            string line = reader.ReadLine();
            // The loop ends only when ReadLine returns null at end of file, so every branch below
            // must read the next line before looping again.
            while (! Object.Equals(line, null))
            {
                line = line.Trim();
                // Blank lines and lines starting with "#" or "//" are skipped after trimming.
                if (line.Equals("") || line.StartsWith("#") || line.StartsWith("//"))
                    line = reader.ReadLine();
                else
                {
                    // Semicolons, spaces and tabs all separate fields and empty pieces are
                    // dropped, so "a; b" gives two fields and no field can contain a space.
                    string[] splitted = line.Split(new char[] { ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // Lines with one field or more than three are ignored. A three-field line is
                    // date, link, var=value; a two-field line omits the link and reuses the one
                    // from the last three-field line.
                    if (splitted.Length == 2 || splitted.Length == 3)
                    {
                        if (splitted.Length == 3)
                        {
                            if (!splitted[0].Equals(""))
                                date = splitted[0];
                            if (!splitted[1].Equals(""))
                                _link = splitted[1];
                            if (!splitted[2].Equals(""))
                                linevar = splitted[2];
                        }
                        else
                        {
                            if (!splitted[0].Equals(""))
                                date = splitted[0];
                            if (!splitted[1].Equals(""))
                                linevar = splitted[1];
                        }
                        // A date field like "dd/MM/yyyy-10:15" splits at its first '-' into the
                        // calendar date and the time "10:15". Without '-', the whole field becomes
                        // the time and _data keeps its value from the previous line, starting at
                        // the load time.
                        int index = date.IndexOf('-');
                        if(index >= 0)
                        {
                            try
                            {
                                _data = DateTime.ParseExact(date.Substring(0, index), "dd/MM/yyyy", null);
                            }
                            catch
                            {
                                // The next line is read before continue so a bad date skips only
                                // this line instead of repeating it forever.
                                line = reader.ReadLine();
                                continue;
                            }
                            _ora = date.Substring(index + 1);
                        }
                        else
                        {
                            _ora = date;
                        }
                        // Splits at the first '=', so "flow=3.5=x" gives var "flow" and value
                        // "3.5=x". With no '=', var and value keep their previous line's values.
                        index = linevar.IndexOf('=');
                        if(index >= 0)
                        {
                            _var = linevar.Substring(0, index);
                            _value = linevar.Substring(index + 1);
                        }
                        // A two-field line seen before any three-field line has an empty link and
                        // is dropped here, as is any line whose value or time is empty.
                        if (!_ora.Equals("") && !_link.Equals("") && !_var.Equals("") && !_value.Equals(""))
                        {
                            csiSimulRecStruct ssr = new csiSimulRecStruct();
                            ssr.data = _data;
                            ssr.ora = _ora;
                            ssr.link = _link;
                            ssr.var = _var;
                            ssr.value = _value;
                            bdata.Add(ssr);
                        }
                    }
                line = reader.ReadLine();
                }
            }
            reader.Close();
            return true;
        }

        /// <summary>
        /// Mode 0 expects a header with two numbers (8 bytes of Int16) and any other mode three (10
        /// bytes); it must match the layout used when the file was written, or every record is
        /// misread.
        /// </summary>
        public bool loadExternalDataBin(string filename, int mode)
        {
            bdata.Clear();
            HeaderSimulRec hd = new HeaderSimulRec();
            if (mode == 0)
                hd.init(2);
            else
                hd.init(3);

            // One SimulRec is reused for every record; read overwrites all six of its fields each
            // time.
            SimulRec ssr = new SimulRec();

            BinaryReader reader = new BinaryReader(File.OpenRead(filename));
            hd.read(reader);
            // PeekChar returns -1 at end of stream, which ends the loop.
            while(reader.PeekChar() > 0)
            {
                try
                {
                    ssr.read(reader);
                    csiSimulRecStruct item = new csiSimulRecStruct();
                    item.data = ssr._data;
                    item.ora = ssr._ora;
                    item.link = ssr.linkname;
                    item.var = ssr.varname;
                    item.value = ssr.varvalue;
                    bdata.Add(item);
                }
                catch
                {
                    // A failed read stops loading but keeps the entries already added, and the
                    // method still returns true.
                    break;
                }
            }
            reader.Close();
            return true;
        }

        /// <summary>
        /// Both overloads create the object without init, build its data row and defaults, then
        /// assign the five values and register it with the component.
        /// </summary>
        static public csiSimulRec add(csiComponent component, DateTime _data, string _ora, string _link, string _var, string _value)
        {
            csiSimulRec node = new csiSimulRec(component);
            node.createDataRow();
            node.setDefault();
            node.data = _data;
            node.ora = _ora;
            node.Link = _link;
            node.var = _var;
            node.value = _value;
            component.addNewObject(node);
            return node;
        }
        static public csiSimulRec add(csiComponent component, csiSimulRecStruct ssr)
        {
            csiSimulRec node = new csiSimulRec(component);
            node.createDataRow();
            node.setDefault();
            node.data = ssr.data;
            node.ora = ssr.ora;
            node.Link = ssr.link;
            node.var = ssr.var;
            node.value = ssr.value;
            component.addNewObject(node);
            return node;
        }
    }

    public struct HeaderSimulRec
    {
        public Int16 magic;
        public Int16 num_periods;
        public Int16[] nums;
        /// <summary>
        /// Must be called before set, read or write, because they index nums; its length decides
        /// whether a third number is read and written.
        /// </summary>
        public void init(int n)
        {
            nums = new Int16[n];
        }
        public void set(Int16 magic, Int16 num_periods, Int16 num1, Int16 num2)
        {
            this.magic = magic;
            this.num_periods = num_periods;
            nums[0] = num1;
            nums[1] = num2;
        }
        /// <summary>
        /// Needs init(3); after init(2) writing nums[2] throws IndexOutOfRangeException.
        /// </summary>
        public void set(Int16 magic, Int16 num_periods, Int16 num1, Int16 num2, Int16 num3)
        {
            this.magic = magic;
            this.num_periods = num_periods;
            nums[0] = num1;
            nums[1] = num2;
            nums[2] = num3;
        }
        /// <summary>
        /// Each Int16 is written as two little-endian bytes, in the same order read consumes them.
        /// </summary>
        public void write(BinaryWriter writer)
        {
            writer.Write(magic);
            writer.Write(num_periods);
            writer.Write(nums[0]);
            writer.Write(nums[1]);
            if (nums.Length > 2)
                writer.Write(nums[2]);
        }
        public void write(BinaryWriter writer, Int16 magic, Int16 num_periods, Int16 num1, Int16 num2, Int16 num3)
        {
            set(magic, num_periods, num1, num2, num3);
            write(writer);
        }
        public void write(BinaryWriter writer, Int16 magic, Int16 num_periods, Int16 num1, Int16 num2)
        {
            set(magic, num_periods, num1, num2);
            write(writer);
        }
        public void read(BinaryReader reader)
        {
            magic = reader.ReadInt16();
            num_periods = reader.ReadInt16();
            nums[0] = reader.ReadInt16();
            nums[1] = reader.ReadInt16();
            if (nums.Length > 2)
                nums[2] = reader.ReadInt16();
        }
    }

    public struct SimulRec
    {
        public String date;
        public DateTime _data;
        public String _ora;
        public String linkname;
        public String varname;
        public String varvalue;
        public void set(String date, String linkname, String varname, String varvalue)
        {
            this.date = date;
            this.linkname = linkname;
            this.varname = varname;
            this.varvalue = varvalue;
        }
        /// <summary>
        /// BinaryWriter.Write(string) writes a length prefix then the UTF-8 bytes, matching
        /// ReadString in read; a null field throws ArgumentNullException.
        /// </summary>
        public void write(BinaryWriter writer)
        {
            writer.Write(date);
            writer.Write(linkname);
            writer.Write(varname);
            writer.Write(varvalue);
        }
        public void write(BinaryWriter writer, String date, String linkname, String varname, String varvalue)
        {
            set(date, linkname, varname, varvalue);
            write(writer);
        }
        public void read(BinaryReader reader)
        {
            date = reader.ReadString();
            linkname = reader.ReadString();
            varname = reader.ReadString();
            varvalue = reader.ReadString();
            // Defaults apply when the date field lacks '-' or does not parse as dd/MM/yyyy.
            _data = DateTime.Now;
            _ora = "";
            int nchar = date.IndexOf('-');
            if (nchar >= 0)
            {
                try
                {
                    // _ora is assigned only after a successful parse, so a malformed date leaves
                    // _data at the current time and _ora empty, and the record is still kept,
                    // unlike the text loader, which skips such a line.
                    _data = DateTime.ParseExact(date.Substring(0, nchar), "dd/MM/yyyy", null);
                    _ora = date.Substring(nchar + 1);
                }
                catch
                {

                }
            }
            else
            {
                // Without '-', the whole date string is taken as the time and _data stays the
                // current time.
                _ora = date;
            }
        }
    }
}
