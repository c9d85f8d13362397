/*
 * Loads simulation records from a text (.simul) or binary file into the static list bdata, and
 * defines csiSimulRec, a model object whose date, time, link, variable and value live in its var
 * storage. csiSimulRecStruct is the plain in-memory record, while HeaderSimulRec and SimulRec fix
 * the binary layout of the header and of each record. Both loaders clear bdata first, so the list
 * holds only the most recently loaded file and is shared by all instances. The static add methods
 * turn a record into a new csiSimulRec and register it with a component.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    // oggetto csiSimulRec: definisce una registrazione 
    public struct csiSimulRecStruct
    {
        /// <summary>
        /// Date part of the timestamp. The time of day is kept separately as text in ora.
        /// </summary>
        public DateTime data { get; set; }
        public string ora { get; set; }
        public string link { get; set; }
        public string var { get; set; }
        public string value { get; set; }
    }

    // struttura di header dei record della simulazione (binaria)
    public struct HeaderSimulRec
    {
        /// <summary>
        /// nums has no storage until init runs, and its length (2 or 3) decides how many values
        /// set, read and write handle.
        /// </summary>
        public short magic, num_periods;
        public short[] nums;
        /// <summary>
        /// Must be called before any set, read or write call, since those index nums directly.
        /// </summary>
        public void init(int n)
        {
            nums = new short[n];
        }
        /// <summary>
        /// Needs nums.Length of at least 2. A third slot, if present, keeps its previous value.
        /// </summary>
        public void set(short magic, short num_periods, short num1, short num2)
        {
            this.magic = magic;
            this.num_periods = num_periods;
            nums[0] = num1;
            nums[1] = num2;
        }
        /// <summary>
        /// Needs nums.Length of at least 3, otherwise the assignment to nums[2] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void set(short magic, short num_periods, short num1, short num2, short num3)
        {
            this.magic = magic;
            this.num_periods = num_periods;
            nums[0] = num1;
            nums[1] = num2;
            nums[2] = num3;
        }
        /// <summary>
        /// Writes each field as a little-endian Int16 in declaration order, giving 8 bytes for two
        /// nums and 10 bytes for three.
        /// </summary>
        public void write(BinaryWriter writer)
        {
            writer.Write(magic);
            writer.Write(num_periods);
            writer.Write(nums[0]);
            writer.Write(nums[1]);
            if (nums.Length > 2) writer.Write(nums[2]);
        }
        public void write(BinaryWriter writer, short magic, short num_periods, short num1, short num2, short num3)
        {
            set(magic, num_periods, num1, num2, num3);
            write(writer);
        }
        public void write(BinaryWriter writer, short magic, short num_periods, short num1, short num2)
        {
            set(magic, num_periods, num1, num2);
            write(writer);
        }
        /// <summary>
        /// Mirrors write exactly, so the reader must call init with the same size the writer used,
        /// or every later field is misaligned.
        /// </summary>
        public void read(BinaryReader reader)
        {
            magic = reader.ReadInt16();
            num_periods = reader.ReadInt16();
            nums[0] = reader.ReadInt16();
            nums[1] = reader.ReadInt16();
            if (nums.Length > 2) nums[2] = reader.ReadInt16();
        }
    }

    // struttura dei record della simulazione (binaria)
    public struct SimulRec
    {
        /// <summary>
        /// date holds date and time joined by '-'. read later splits it into _data and _ora.
        /// </summary>
        public string date, linkname, varname, varvalue;
        public void set(string date, string linkname, string varname, string varvalue)
        {
            this.date = date;
            this.linkname = linkname;
            this.varname = varname;
            this.varvalue = varvalue;
        }
        /// <summary>
        /// BinaryWriter writes each string with a length prefix followed by its bytes, and it
        /// throws on a null string, so all four fields must be set.
        /// </summary>
        public void write(BinaryWriter writer)
        {
            writer.Write(date);
            writer.Write(linkname);
            writer.Write(varname);
            writer.Write(varvalue);
        }
        public void write(BinaryWriter writer, string date, string linkname, string varname, string varvalue)
        {
            set(date, linkname, varname, varvalue);
            write(writer);
        }
        /// <summary>
        /// Derived fields: read fills them, but write never stores them.
        /// </summary>
        public DateTime _data;
        public string _ora;
        public void read(BinaryReader reader)
        {
            date = reader.ReadString();
            linkname = reader.ReadString();
            varname = reader.ReadString();
            varvalue = reader.ReadString();
            // Defaults apply when date cannot be parsed. Because Parse runs before _ora is
            // assigned, a failed parse leaves _ora empty rather than holding the time.
            _data = System.DateTime.Now;
            _ora = "";
            // The split happens at the first '-'. For "D-08:30", the text "D" goes to
            // DateTime.Parse and "08:30" becomes _ora, so the date part itself must not contain
            // '-'.
            int iseg = date.IndexOf('-');
            if (iseg >= 0)
            {
                try
                {
                    _data = DateTime.Parse(date.Substring(0,iseg));
                    _ora = date.Substring(iseg + 1);
                }
                catch
                {

                }
            }
            else _ora = date;
        }
    }

    // object di simulazione
    public class csiSimulRec : csiObject
    {
        /// <summary>
        /// Static, so it is shared by every csiSimulRec. It is rebuilt from scratch by each load
        /// call.
        /// </summary>
        public static List<csiSimulRecStruct> bdata = new List<csiSimulRecStruct>();

        // costruttore
        public csiSimulRec(csiComponent component) : base(component, 0)
        {
        } // costruttore

        // costruttore da indice
        public csiSimulRec(csiComponent component, int index) : base(component, index)
        {
            // Unlike the component-only constructor, this one runs init.
            init();
        } // costruttore

        // costruttore da indice
        public csiSimulRec(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // bInit lets the caller skip init, for example when the object will be filled in
            // afterwards.
            if (bInit) init();
        } // costruttore

        public override void setDefault()
        {
            base.setDefault();
        } // setDefault

        public override void init()
        {
            base.init();
        } // init

        public override string objectName()
        { return "SimulRec"; }
        public override string objectListName()
        { return "Registrazioni"; }
        /// <summary>
        /// Type code 178; csiSimulRule uses 179.
        /// </summary>
        public override int csiType()
        { return 178; }

        // ritorna l'icona per gli oggetti SimulRec
        public override int getIcon(int mode)
        {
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
            return "File simulazione|*.simul";
        }

        // carica i dati da un file esterno
        public override bool loadExternalData(string filename)
        {
            // Declared outside the loop, so values carry over between lines. A two-column line
            // reuses the link from the last three-column line, and a value without '=' reuses the
            // previous variable name.
            string dateS = "";
            DateTime data = DateTime.Now;
            string Ore = "";
            string linkname = "";
            string nomeDato = "";
            string valoreDato = "";
            bdata.Clear();
            // legge da file di testo delle colonne separate da separatori come ";"
            StreamReader streamReader = new StreamReader(filename);
            string _nomeDato = streamReader.ReadLine();
            while (!Object.Equals(_nomeDato, null))
            {
                _nomeDato = _nomeDato.Trim();
                // Skips blank lines and lines starting with '#' or '//'.
                if (_nomeDato.Equals("") || _nomeDato.StartsWith("#") || _nomeDato.StartsWith("//"))
                {
                    _nomeDato = streamReader.ReadLine();
                    continue;
                }
                // scomponi in parti
                string[] split = _nomeDato.Split(new Char[] { ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Only lines with 2 or 3 columns are used. Because empty entries were removed, the
                // empty-string checks below always pass.
                if (split.Length == 2 || split.Length == 3)
                {
                    if (split.Length == 3)
                    {
                        if (!split[0].Equals("")) dateS = split[0];
                        if (!split[1].Equals("")) linkname = split[1];
                        if (!split[2].Equals("")) valoreDato = split[2];
                    }
                    else
                    {
                        // The two-column form is date and value. The link is inherited from an
                        // earlier line.
                        if (!split[0].Equals("")) dateS = split[0];
                        if (!split[1].Equals("")) valoreDato = split[1];
                    }
                    // date-ore
                    int iseg = dateS.IndexOf('-');
                    if (iseg >= 0)
                    {
                        try 
                        {
                            // A date part that cannot be parsed skips the whole line.
                            data = DateTime.Parse(dateS.Substring(0, iseg));
                        }
                        catch
                        {
                           _nomeDato = streamReader.ReadLine();
                           continue;
                        }
                        Ore = dateS.Substring(iseg+1);
                    }
                    else Ore = dateS;
                    // Splits at the first '='. "flow=3.5" gives variable "flow" and value "3.5",
                    // and "a=b=c" gives variable "a" and value "b=c".
                    iseg = valoreDato.IndexOf('=');
                    if (iseg >= 0)
                    {
                        nomeDato = valoreDato.Substring(0, iseg);
                        valoreDato = valoreDato.Substring(iseg + 1);
                    }
                    // A record is added only when all four parts are non-empty. For example, lines
                    // before the first link, or lines before the first 'name=value', are dropped.
                    if (!Ore.Equals("") && !linkname.Equals("") && !nomeDato.Equals("") && !valoreDato.Equals(""))
                    {
                        bdata.Add(new csiSimulRecStruct { data = data, ora = Ore, link = linkname, var = nomeDato, value = valoreDato });
                    }
                }
                _nomeDato = streamReader.ReadLine();
            } // while
            streamReader.Close();
            return true;
        }


        // carica i dati da un file esterno
        public bool loadExternalDataBin(string filename, int mode)
        {
            bdata.Clear();
            HeaderSimulRec header = new HeaderSimulRec();
            // Mode 0 expects a header with two nums, and any other mode expects three. The header
            // is read only to move past it.
            if (mode == 0) header.init(2);
            else header.init(3);
            SimulRec record = new SimulRec();
            BinaryReader reader = new BinaryReader(System.IO.File.OpenRead(filename));
            header.read(reader);
            // Reads records until PeekChar reports no more data. A record that fails to read ends
            // the loop, keeping the records read so far.
            while (reader.PeekChar() > 0)
            {
                try
                {
                    record.read(reader);
                    bdata.Add(new csiSimulRecStruct { data = record._data, ora = record._ora, link = record.linkname, var = record.varname, value = record.varvalue });
                }
                catch 
                {
                    break;
                }
            }
            reader.Close();
            return true;
        }

        #region metodi di accesso
        // add simulazione e ritorna il puntatore
        public static csiSimulRec add(csiComponent component, DateTime _data, string _ora, string _link, string _var, string _value)
        {
            // crea il nuovo oggetto simulazione
            csiSimulRec simul = new csiSimulRec(component);
            simul.createDataRow();
            simul.setDefault();
            simul.data = _data;
            simul.ora = _ora;
            simul.Link = _link;
            simul.var = _var;
            simul.value = _value;
            
            component.addNewObject(simul);
            return simul;
        }
        // add simulazione da un oggetto
        public static csiSimulRec add(csiComponent component, csiSimulRecStruct ssr)
        {
            // crea il nuovo oggetto simulazione
            csiSimulRec simul = new csiSimulRec(component);
            simul.createDataRow();
            simul.setDefault();
            simul.data = ssr.data;
            simul.ora = ssr.ora;
            simul.Link = ssr.link;
            simul.var = ssr.var;
            simul.value = ssr.value;

            component.addNewObject(simul);
            return simul;
        }
        /// <summary>
        /// Each property reads and writes the object's var storage under a fixed key. The link uses
        /// the key "Link" with a capital letter.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public System.DateTime data
        {
            get { return getVarDateTime("data"); }
            set { setVar("data", value); }
        }
        [Description("ora")]
        public string ora
        {
            get { return getVarS("ora"); }
            set { setVar("ora", value); }
        }
        [Browsable(true)]
        public string Link
        {
            get { return getVarS("Link"); }
            set { setVar("Link", value); }
        }
        public string var
        {
            get { return getVarS("var"); }
            set { setVar("var", value); }
        }
        public string value
        {
            get { return getVarS("value"); }
            set { setVar("value", value); }
        }
        #endregion

    } // classe csiSimulRec

} // namespace selbeZa
