using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// file del modello
        /// </summary>
        public string FileName = "";

        /// <exclude />
        public string Title = "";

        /// <exclude />
        public string AppName = "";

        /// <exclude />
        public string DocumentAuthor = "";

        /// <summary>
        /// true se il file e' stato convertito da una versione precedente
        /// </summary>
        public bool bConverted = false;

        /// <summary>
        /// formato dei nomi di getActiveFileName
        /// </summary>
        public csiActiveFileNameFormat activeFileNameFormat = new csiActiveFileNameFormat();

        /// <summary>
        /// true durante il caricamento di un modello
        /// </summary>
        public static bool bLoading = false;

        private string xmlIniFile = "";
        private string xmlIniSection = "";
        private string xmlIniExt = "";
        private XmlNode xmlIni = null;
        private int treeViewsCount = 0;

        /// <summary>
        /// tipo di documento dal file: codice del dominio con quell'estensione, -1 se non e' valido
        /// </summary>
        public static int getTypeCsiFile(string filename)
        {
            string ext = Path.GetExtension(filename ?? "");
            if (ext.Length < 2)
                return -1;
            ext = ext.Substring(1).ToLower();
            foreach (csiDomainInfo info in csiTaskManager.DomainsInfo)
            {
                if (info.extension != null && info.extension.ToLower().Equals(ext))
                    return info.code;
            }
            return -1;
        }

        /// <summary>
        /// carica il modello dal file
        /// </summary>
        public void Load(string filename)
        {
            Load(filename, false);
        }

        /// <summary>
        /// carica il modello dal file; bNew se il file e' il modello di partenza di un nuovo documento
        /// </summary>
        public virtual void Load(string filename, bool bNew)
        {
            FileName = filename;
            if (csiDataSet.Tables.Count == 0)
                createDataSet();
            bLoading = true;
            try
            {
                foreach (DataTable t in csiDataSet.Tables)
                    t.Rows.Clear();
                if (File.Exists(filename) && new FileInfo(filename).Length > 0)
                    readDataSet(filename);
                if (bNew)
                    setFileInfo();
                foreach (ISubComponent csiSub in subComponents)
                {
                    if (csiSub != null)
                        csiSub.OnLoad(bNew);
                }
                onLoad(bNew);
            }
            finally
            {
                bLoading = false;
            }
            setModified(false);
        }

        /// <summary>
        /// scrive nelle informazioni sul file (create se mancano) il dominio, l'applicazione e la versione
        /// che crea il documento: un documento con la versione corrente non e' convertito al caricamento
        /// </summary>
        private void setFileInfo()
        {
            csiFileInfo info = getFileInfo();
            if (info == null)
            {
                info = (csiFileInfo)getObject(304, 0, false);
                if (info == null || !addNewObject(info))
                    return;
            }
            info.setVar("dominio", getDriverName());
            info.setVar("appName", csiTaskManager.getAppName());
            info.setVar("appVersion", csiTaskManager.mainTitle);
        }

        /// <summary>
        /// legge le tabelle del file nelle tabelle del modello, per nome di tabella e di colonna
        /// </summary>
        protected void readDataSet(string filename)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(filename, XmlReadMode.ReadSchema);
            foreach (DataTable src in ds.Tables)
            {
                if (!csiDataSet.Tables.Contains(src.TableName))
                    continue;
                DataTable dst = csiDataSet.Tables[src.TableName];
                foreach (DataRow r in src.Rows)
                {
                    DataRow n = dst.NewRow();
                    foreach (DataColumn col in src.Columns)
                    {
                        if (dst.Columns.Contains(col.ColumnName) && !r.IsNull(col))
                        {
                            try
                            {
                                n[col.ColumnName] = r[col];
                            }
                            catch (ArgumentException)
                            {
                            }
                        }
                    }
                    dst.Rows.Add(n);
                }
            }
        }

        /// <summary>
        /// chiamato alla fine del caricamento
        /// </summary>
        public virtual void onLoad(bool bNew)
        {
        }

        /// <summary>
        /// salva il modello nel suo file
        /// </summary>
        public void Save()
        {
            if (FileName == null || FileName.Equals(""))
                return;
            csiDataSet.AcceptChanges();
            csiDataSet.WriteXml(FileName, XmlWriteMode.WriteSchema);
            setModified(false);
        }

        /// <summary>
        /// salva il modello con un altro nome, che diventa il suo file
        /// </summary>
        public void Save(string filename)
        {
            FileName = filename;
            Save();
        }

        /// <summary>
        /// ricarica il modello dal suo file e aggiorna le viste
        /// </summary>
        public void Reload()
        {
            Load(FileName, false);
            UpdateViews(0);
        }

        /// <summary>
        /// true se la tabella del tipo sta su un database esterno (solo per i modelli su database)
        /// </summary>
        public bool IsExtDBTable(int ot_type)
        {
            return isDb() && getDataTable(ot_type) != null;
        }

        /// <summary>
        /// rilegge dal file del modello le righe della tabella del tipo
        /// </summary>
        public void RefreshExtTable(int ot_type)
        {
            DataTable dst = getDataTable(ot_type);
            if (dst == null || FileName == null || !File.Exists(FileName) || !readTableRows(dst, FileName))
                return;
            dst.AcceptChanges();
            UpdateViews(0);
        }

        /// <summary>
        /// sostituisce le righe della tabella con quelle della tabella di pari nome nel file; false se il file non la ha
        /// </summary>
        protected static bool readTableRows(DataTable dst, string filename)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(filename, XmlReadMode.ReadSchema);
            if (!ds.Tables.Contains(dst.TableName))
                return false;
            dst.Rows.Clear();
            foreach (DataRow r in ds.Tables[dst.TableName].Rows)
            {
                DataRow n = dst.NewRow();
                foreach (DataColumn col in r.Table.Columns)
                {
                    if (dst.Columns.Contains(col.ColumnName) && !r.IsNull(col))
                        n[col.ColumnName] = r[col];
                }
                dst.Rows.Add(n);
            }
            return true;
        }

        /// <summary>
        /// scrive il modello come script SQL: bCreate le CREATE TABLE, bInsert le INSERT delle righe;
        /// lo scrittore e' chiuso alla fine
        /// </summary>
        public void ExportSQL(TextWriter writer, bool bCreate, bool bInsert)
        {
            try
            {
                foreach (DataTable t in csiDataSet.Tables)
                {
                    string table = "[" + t.TableName.Replace("]", "]]") + "]";
                    if (bCreate)
                    {
                        List<string> cols = new List<string>();
                        foreach (DataColumn col in t.Columns)
                            cols.Add("[" + col.ColumnName.Replace("]", "]]") + "] " + sqlType(col.DataType));
                        writer.WriteLine("CREATE TABLE " + table + " (" + string.Join(", ", cols) + ");");
                    }
                    if (bInsert)
                    {
                        foreach (DataRow r in t.Rows)
                        {
                            List<string> values = new List<string>();
                            foreach (DataColumn col in t.Columns)
                                values.Add(sqlValue(r[col]));
                            writer.WriteLine("INSERT INTO " + table + " VALUES (" + string.Join(", ", values) + ");");
                        }
                    }
                }
            }
            finally
            {
                writer.Close();
            }
        }

        private static string sqlType(Type type)
        {
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(bool))
                return "INTEGER";
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                return "REAL";
            return "TEXT";
        }

        private static string sqlValue(object v)
        {
            if (v == null || v == DBNull.Value)
                return "NULL";
            if (v is bool)
                return (bool)v ? "1" : "0";
            if (v is int || v is long || v is short || v is double || v is float || v is decimal)
                return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            if (v is DateTime)
                return "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            return "'" + Convert.ToString(v).Replace("'", "''") + "'";
        }

        /// <summary>
        /// chiude il modello
        /// </summary>
        public void Close()
        {
            foreach (IEdsView view in views.ToArray())
                delRefView(view);
            csiTaskManager.removeDomain(this);
        }

        /// <summary>
        /// nome del file attivo: 0 percorso completo, 1 nome con estensione, 2 nome senza
        /// estensione, 3 cartella con il separatore finale
        /// </summary>
        public string getActiveFileName(int mode)
        {
            string f = FileName ?? "";
            switch (mode)
            {
                case 1: return Path.GetFileName(f);
                case 2: return Path.GetFileNameWithoutExtension(f);
                case 3:
                    string dir = Path.GetDirectoryName(f) ?? "";
                    return dir.Equals("") ? "" : dir + "\\";
                default: return f;
            }
        }

        /// <summary>
        /// percorso completo del file attivo
        /// </summary>
        public string getActiveFileName()
        {
            return getActiveFileName(0);
        }

        /// <summary>
        /// estensione del modello, con il punto
        /// </summary>
        public string getModelExt()
        {
            string e = Path.GetExtension(FileName ?? "");
            if (e.Equals("") && !ext.Equals(""))
                return "." + ext;
            return e;
        }

        /// <summary>
        /// informazioni sul file (oggetto csiFileInfo del modello)
        /// </summary>
        public csiFileInfo getFileInfo()
        {
            if (getDataCount(304) == 0)
                return null;
            return (csiFileInfo)getObject(304, 1);
        }

        /// <summary>
        /// segna il modello come modificato o no
        /// </summary>
        public void setModified(bool bModified)
        {
            foreach (int k in new List<int>(modifiedTables.Keys))
                modifiedTables[k] = bModified;
            if (!bModified)
                modifiedTables.Clear();
        }

        /// <summary>
        /// segna la tabella del tipo come modificata o no
        /// </summary>
        public void setModified(int ot_type, bool bModified)
        {
            modifiedTables[ot_type] = bModified;
        }

        /// <summary>
        /// true se almeno una tabella e' modificata
        /// </summary>
        public bool isModified()
        {
            foreach (bool b in modifiedTables.Values)
            {
                if (b)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// true se il modello e' su un database esterno
        /// </summary>
        public bool isDb()
        {
            return false;
        }

        /// <summary>
        /// scrive un valore sul database esterno (solo per i modelli su database)
        /// </summary>
        public void setVarDb(string table, string varname, string value, string keyName, string keyValue)
        {
        }

        /// <summary>
        /// conversione dei file delle versioni precedenti
        /// </summary>
        public virtual void checkConvertFromOldFile()
        {
        }

        /// <summary>
        /// carica la struttura ad albero delle viste
        /// </summary>
        public void LoadViews(string filename)
        {
            treeViewsCount = 0;
            if (filename == null || !File.Exists(filename))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            if (doc.DocumentElement != null)
                treeViewsCount = doc.DocumentElement.ChildNodes.Count;
        }

        /// <summary>
        /// numero di viste ad albero caricate
        /// </summary>
        public int getTreeViewsCount()
        {
            return treeViewsCount;
        }

        /// <summary>
        /// file della struttura ad albero
        /// </summary>
        public string getFileNameXMLIni()
        {
            return edsPath + "\\etc\\tree.xml";
        }

        /// <summary>
        /// carica la sezione di configurazione del file della struttura ad albero
        /// </summary>
        public void LoadXMLIni(string filename, string section, string extension)
        {
            xmlIniFile = filename;
            xmlIniSection = section;
            xmlIniExt = extension;
            xmlIni = null;
            if (filename == null || !File.Exists(filename))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            if (doc.DocumentElement == null)
                return;
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.Attributes != null && n.Attributes["name"] != null && n.Attributes["name"].Value.Equals(section))
                    xmlIni = n;
                else if (n.Name.Equals(section))
                    xmlIni = n;
            }
        }

        /// <summary>
        /// ricarica la configurazione
        /// </summary>
        public void ReloadXMLIni()
        {
            LoadXMLIni(xmlIniFile, xmlIniSection, xmlIniExt);
        }

        #region "Percorsi"

        /// <exclude />
        public string getEtcPath()
        {
            return edsPath + "\\etc\\";
        }

        /// <exclude />
        public string getBinPath()
        {
            return edsPath + "\\bin\\";
        }

        /// <exclude />
        public string getHelpPath()
        {
            return edsPath + "\\help\\";
        }

        /// <exclude />
        public string getTempPath()
        {
            return Path.GetTempPath();
        }

        /// <exclude />
        public string getModulePath()
        {
            return edsPath + "\\modules\\" + (app != null ? app.code : "") + "\\";
        }

        /// <exclude />
        public string getModelsPath()
        {
            return getModulePath() + "models\\";
        }

        /// <exclude />
        public string getOutputPath()
        {
            return getModulePath() + "output\\";
        }

        /// <exclude />
        public string getTipologiesPath()
        {
            return edsPath + "\\shared\\tipologie\\";
        }

        /// <exclude />
        public string getBlocksPath()
        {
            return edsPath + "\\shared\\blocks\\";
        }

        /// <exclude />
        public string getMapImagesPath()
        {
            return edsPath + "\\shared\\mapimages\\";
        }

        /// <exclude />
        public string getSicurezzaPath(string name)
        {
            return edsPath + "\\shared\\sicurezza\\" + name;
        }

        #endregion
    }
}
