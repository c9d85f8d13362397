/*
 * Describes an event record of data type 126 attached to an owner through objLink, with a date, a
 * category in Tipo and a free-text description. init reads the descriptions of table 308 into a
 * static list shared by every instance. Both the Tipo getter and the grid's drop-down read that
 * list, so it reflects the last init call. getCommands adds a command that lists those categories.
 * loadExternalData creates events from a semicolon-separated .csv file, one per valid line.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.ComponentModel;

namespace selbeZa
{
    public class csiEvento : csiObject
    {
        private const string catGenerale = "A) Generale";

        /// <summary>
        /// Only the three-argument constructor, with bInit true, runs init and refreshes the
        /// category list.
        /// </summary>
        public csiEvento(csiComponent component) : base(component, 0) { }
        public csiEvento(csiComponent component, int index) : base(component, index) { }
        public csiEvento(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }
        #region proprietà
        [Description("Oggetto proprietario del riferimento")]
        [Position(0, 0, 0)]
        [Browsable(false)]
        public string objLink
        {
            set
            {
                setVar("objLink", value);
            }
            get
            {
                return getVarS("objLink");
            }
        }
        [Description("Data")]
        [Category(catGenerale)]
        [Position(1, -1)]
        public DateTime Data
        {
            set
            {
                setVar("Data", value);
            }
            get
            {
                return getVarDateTime("Data");
            }
        }
        /// <summary>
        /// Static and shared by all instances; null until init has run once.
        /// </summary>
        public static string[] _ListofTipoEvent;
        [Description("Tipologia dell'evento")]
        [Category(catGenerale)]
        [Position(2, -1)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            set
            {
                setVar("Tipo", value);
            }
            get
            {
                // With no category loaded, the getter returns "(non assegnato)" whatever is
                // stored. Otherwise it calls getCheckString with the first category as the
                // fallback.
                if (csiEvento._ListofTipoEvent != null && csiEvento._ListofTipoEvent.Length > 0)
                    return getCheckString("Tipo", csiEvento._ListofTipoEvent[0]);
                else
                    return "(non assegnato)";
            }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        [Position(3, -1)]
        public string Descrizione
        {
            set
            {
                setVar("Descrizione", value);
            }
            get
            {
                return getVarS("Descrizione");
            }
        }
        /// <summary>
        /// Exclusive standard values make the grid offer Tipo as a drop-down limited to the loaded
        /// category descriptions.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // No list is supplied for any property other than Tipo.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(csiEvento._ListofTipoEvent);
                else
                    return null;
            }
        }
        #endregion

        #region defaults
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType())); // prendi le proprietà dal prototipo
        }
        /// <summary>
        /// After the base init, the list is rebuilt with one entry per row of table 308, in row
        /// order, taken from the Descrizione column. For example, three rows give a three-element
        /// array whose indices 0 to 2 are filled from rows 0 to 2.
        /// </summary>
        public override void init()
        {
            base.init();
            DataTable dt = component.getDataTable(308);
            csiEvento._ListofTipoEvent = new string[dt.Rows.Count];
            if (!object.Equals(dt, null))
            {
                for (int i = 1; i <= dt.Rows.Count; i++)
                    csiEvento._ListofTipoEvent[i - 1] = (string)dt.Rows[i - 1]["Descrizione"];
            }
        }
        #endregion

        #region copy
        /// <summary>
        /// Tipo is not among the copied values.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiEvento csi = (csiEvento)csiObj;
            objLink = csi.objLink;
            Data = csi.Data;
            Descrizione = csi.Descrizione;
        }
        #endregion

        #region names
        public override string objectName()
        {
            return "Evento";
        }
        public override string objectListName()
        {
            return "Eventi";
        }
        public override int csiType()
        {
            return 126;
        }
        public override int getIcon(int mode)
        {
            return 85;
        }
        #endregion

        #region controlli
        /// <summary>
        /// Events are accepted without checks in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        #endregion

        #region PKM
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public virtual string getCategoryFilter()
        {
            return "";
        }
        /// <summary>
        /// Adds one command, titled "Categorie di eventi", that opens a list view of type 308 with
        /// bNoObjAction set. Dictionary.Add throws ArgumentException if the base commands already
        /// hold that title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.cmd = 1; // dataList
            ac.ot_type = 308;
            ac.title = "Categorie di eventi";
            ac.bDataListView = true;
            ac.icon = 85;
            ac.bDataTreeView = false;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            commands.Add(ac.title, ac);
            return commands;
        }
        #endregion

        #region loadExternalData
        public override bool loadExternalData(string filename)
        {
            // Only names ending in ".csv", compared case-sensitively, are read. Anything else
            // returns false before the progress fields are touched.
            if (!filename.EndsWith(".csv")) return false;
            int n = 0;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string line;
            StreamReader SR = new StreamReader(filename);
            while ((line = SR.ReadLine()) != null)
            {
                // n counts every line, including blank, comment and rejected ones, so warnings
                // report the physical line number in the file.
                n++;
                component.executeProcessLabel = "Caricamento dati " + n.ToString();
                if (line.Equals("") || line.StartsWith("#")) continue; // salta i commenti
                // Fields are a code looked up in table 100, a date, an event category, then the
                // description text. Lines with fewer than four fields are reported and skipped.
                string[] data = line.Split(';'); // separatore
                if (data.Length < 4)
                {
                    component.addWarning("(" + n.ToString() + ") Numero di dati non valido: " + line);
                    continue;
                }
                string cod = data[0];
                // Rows whose code has no match in the Codice column of table 100 are skipped
                // without a warning.
                csiDataRow dr = component.getCsiDataRow(100, "Anagrafica", "Codice", cod);
                if (object.Equals(dr, null)) continue;
                // The date may use '/' or '-' and must have exactly three parts, read as year,
                // month and day.
                string[] s = data[1].Split(new char[] { '/', '-' });
                if (s.Length != 3)
                {
                    component.addWarning("(" + n.ToString() + ") Contatto sconosciuto: " + line);
                    continue;
                }
                // A non-numeric part, or one beyond the short range, makes Convert.ToInt16 throw,
                // which ends the import.
                short ann = Convert.ToInt16(s[0]);
                short mm = Convert.ToInt16(s[1]);
                short gg = Convert.ToInt16(s[2]);
                // Day 31 passes this range check for every month. A day past the end of its month
                // therefore reaches the DateTime constructor below, which throws
                // ArgumentOutOfRangeException.
                if ((ann < 1900 || ann > 3000) || (mm < 1 || mm > 12) || (gg < 1 || gg > 31))
                {
                    component.addWarning("(" + n.ToString() + ") Data non valida: " + line);
                    continue;
                }

                string Tipo = data[2];
                component.checkCategoriaEvento(Tipo);
                string txt = "";
                // Fields from the fourth onward are joined without separators, so semicolons
                // inside the text are lost. With five fields, txt is data[3] + data[4].
                for (int i = 4; i <= data.Length; i++)
                    txt += data[i - 1];

                csiEvento csiObj = new csiEvento(component);
                csiObj.createDataRow();
                csiObj.setDefault(); // le proprietà predefinite sono impostate su db per gli oggetti
                // objLink records the owner as its type and ID; for example, "100;7" for the row
                // with ID 7.
                csiObj.objLink = 100.ToString() + ";" + dr.getI("ID").ToString();
                csiObj.Tipo = Tipo;
                csiObj.Data = new DateTime(ann, mm, gg);
                csiObj.Descrizione = txt;
                component.addNewObject(csiObj);
            }
            SR.Close();
            return true;
        }
        #endregion
    }
}
