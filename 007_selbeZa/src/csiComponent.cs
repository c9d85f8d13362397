using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Componente applicativo: contenitore del modello. Il modello e' un DataSet con una tabella
    /// per ogni tipo di oggetto registrato; gli oggetti (csiObject) leggono e scrivono i propri
    /// valori nella riga della tabella del loro tipo (indice 1..n).
    /// </summary>
    public partial class csiComponent
    {
        /// <summary>
        /// funzione di gestione dei comandi (assegnata dal task manager)
        /// </summary>
        public delegate Dictionary<string, string> handleCommandFunction(csiActionCommand ac);

        #region "Dati"

        /// <summary>
        /// dati del modello
        /// </summary>
        public DataSet csiDataSet = new DataSet("csiModel");

        /// <summary>
        /// prototipi degli oggetti registrati per tipo
        /// </summary>
        protected Dictionary<int, csiObject> registeredObjects = new Dictionary<int, csiObject>();

        /// <summary>
        /// informazioni di tipologia per tipo di oggetto
        /// </summary>
        public Dictionary<int, csiTypeObject> csiTypeObjects = new Dictionary<int, csiTypeObject>();

        /// <summary>
        /// alias dei tipi di oggetto
        /// </summary>
        public Dictionary<int, csiObjectAlias> csiAliasObjects = new Dictionary<int, csiObjectAlias>();

        /// <summary>
        /// configurazione degli oggetti per tipo
        /// </summary>
        public Dictionary<int, csiConfigObject> csiConfigObjects = new Dictionary<int, csiConfigObject>();

        /// <summary>
        /// oggetto corrente per tipo
        /// </summary>
        protected Dictionary<int, int> currentObjects = new Dictionary<int, int>();

        /// <summary>
        /// oggetti di default per tipo
        /// </summary>
        protected Dictionary<int, csiObject> defaultObjects = new Dictionary<int, csiObject>();

        /// <summary>
        /// tabelle modificate
        /// </summary>
        protected Dictionary<int, bool> modifiedTables = new Dictionary<int, bool>();

        /// <summary>
        /// tipi che non sono scritti sul database esterno
        /// </summary>
        public int[] ot_typesNoSQL = new int[0];

        /// <summary>
        /// oggetto principale
        /// </summary>
        public csiObject mainObject = null;

        /// <summary>
        /// codice applicazione
        /// </summary>
        public int codeApp = 0;

        #endregion

        /// <summary>
        /// percorso di installazione
        /// </summary>
        public string edsPath = "";

        /// <summary>
        /// percorso di installazione dell'ultimo componente creato (per le funzioni statiche)
        /// </summary>
        private static string installPath = "";

        /// <summary>
        /// estensione/archivio del componente
        /// </summary>
        protected string ext = "";

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="path">cartella di installazione</param>
        /// <param name="ext">nome dell'archivio ("" per un documento)</param>
        public csiComponent(string path, string ext)
        {
            if (path != null && !path.Equals(""))
                installPath = path;
            edsPath = installPath;
            this.ext = ext ?? "";
            csiCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            subComponents = new List<ISubComponent>();
        }

        #region "Identita'"

        /// <exclude />
        public virtual string getVersion()
        {
            return "1.0.0";
        }

        /// <exclude />
        public virtual string getInfo()
        {
            return ext;
        }

        /// <exclude />
        public virtual string getDriverName()
        {
            return ext;
        }

        /// <exclude />
        public virtual int getCodeApp()
        {
            return codeApp;
        }

        /// <exclude />
        public virtual int getRootImage()
        {
            return rootImage;
        }

        private int rootImage = 0;

        /// <summary>
        /// immagine della radice dell'albero
        /// </summary>
        public void setRootImage(int image)
        {
            rootImage = image;
        }

        /// <summary>
        /// prefisso dei nomi delle classi degli oggetti
        /// </summary>
        public virtual string getObjectPrefix()
        {
            return "csi";
        }

        #endregion

        #region "Registrazione"

        /// <summary>
        /// registra gli oggetti del modello
        /// </summary>
        public virtual void registerObjects()
        {
            registerObject(new csiTerritorio(this));
            registerObject(new csiTipologia(this));
            registerObject(new csiCategoriaTipologia(this));
            registerObject(new csiStile(this));
            registerObject(new csiPuntoTopografico(this));
            registerObject(new csiFileInfo(this));
            registerObject(new csiForma2D(this));
            registerObject(new csiForma3D(this));
            registerObject(new csiDataEditInfo(this));
            registerObject(new csiDataListInfo(this));
            registerObject(new csiCadInfo(this));
            registerObject(new csiGeoreferenziazione(this));
            registerObject(new csiGeoControlPoint(this));
            registerObject(new csiSimulazione(this));
            registerObject(new csiSimulRec(this));
        }

        /// <summary>
        /// registra un tipo di oggetto
        /// </summary>
        public void registerObject(csiObject obj)
        {
            registerObject(obj, "", "");
        }

        /// <summary>
        /// registra un tipo di oggetto con la categoria e la tipologia di default
        /// </summary>
        public void registerObject(csiObject obj, string defaultCategoriaTipologia, string defaultTipologia)
        {
            if (obj == null)
                return;
            int ot_type = obj.csiType();
            registeredObjects[ot_type] = obj;
            csiTypeObjects[ot_type] = new csiTypeObject(defaultCategoriaTipologia, defaultTipologia);
        }

        /// <summary>
        /// registra un tipo di oggetto dal nome della classe; con bCreateTable crea subito la tabella
        /// </summary>
        public void registerObject(string typename, bool bCreateTable)
        {
            Type t = Type.GetType("selbeZa." + typename, false);
            if (t == null)
                t = Type.GetType(typename, false);
            if (t == null)
                return;
            csiObject obj = (csiObject)Activator.CreateInstance(t, this);
            registerObject(obj);
            if (bCreateTable)
                createTable(obj);
        }

        /// <summary>
        /// crea il dataset con una tabella per ogni oggetto registrato
        /// </summary>
        public void createDataSet()
        {
            foreach (csiObject obj in registeredObjects.Values)
                createTable(obj);
        }

        /// <summary>
        /// crea la tabella del tipo di oggetto con una colonna per ogni proprieta' (anche di sola lettura: parent, ... si scrivono con setVar)
        /// </summary>
        protected DataTable createTable(csiObject obj)
        {
            int ot_type = obj.csiType();
            DataTable t = getDataTable(ot_type);
            if (t != null)
                return t;
            string name = getTableName(obj);
            t = new DataTable(name);
            t.ExtendedProperties["ot_type"] = ot_type.ToString();
            t.Columns.Add("ID", typeof(int)).DefaultValue = 0;
            foreach (System.Reflection.PropertyInfo info in obj.GetType().GetProperties())
            {
                if ((t.Columns.Contains(info.Name) && t.Columns[info.Name].ColumnName == info.Name) || info.GetIndexParameters().Length > 0)
                    continue;
                Type ct = getColumnType(info.PropertyType);
                if (ct != null)
                    t.Columns.Add(info.Name, ct);
            }
            csiDataSet.Tables.Add(t);
            return t;
        }

        private string getTableName(csiObject obj)
        {
            string name = obj.objectName();
            if (csiDataSet.Tables.Contains(name))
                name = name + "_" + obj.csiType().ToString();
            return name;
        }

        private static Type getColumnType(Type pt)
        {
            if (pt == typeof(double) || pt == typeof(float) || pt == typeof(decimal))
                return typeof(double);
            if (pt == typeof(int) || pt == typeof(short) || pt == typeof(long))
                return typeof(int);
            if (pt == typeof(bool))
                return typeof(bool);
            if (pt == typeof(DateTime))
                return typeof(DateTime);
            if (pt == typeof(string) || pt.IsEnum || pt == typeof(point3D[]) || pt == typeof(csiFerriCA) || typeof(csiObject).IsAssignableFrom(pt))
                return typeof(string);
            return null;
        }

        /// <summary>
        /// tipo di oggetto dal nome (nome della classe, della tabella o dell'oggetto)
        /// </summary>
        public int getCsiTypeByName(string typename)
        {
            csiObject obj = getCsiObjectByName(typename);
            if (obj != null)
                return obj.csiType();
            return 0;
        }

        /// <summary>
        /// prototipo dell'oggetto registrato dal nome
        /// </summary>
        public csiObject getCsiObjectByName(string typename)
        {
            if (typename == null)
                return null;
            foreach (csiObject obj in registeredObjects.Values)
            {
                if (obj.GetType().Name.Equals(typename) || obj.objectName().Equals(typename))
                    return obj;
            }
            foreach (csiObjectAlias alias in csiAliasObjects.Values)
            {
                if (alias.objectName.Equals(typename))
                    return getCsiObject(alias.ot_type);
            }
            return null;
        }

        /// <summary>
        /// prototipo dell'oggetto registrato dal tipo
        /// </summary>
        public csiObject getCsiObject(int ot_type)
        {
            csiObject obj;
            if (registeredObjects.TryGetValue(ot_type, out obj))
                return obj;
            return null;
        }

        /// <summary>
        /// informazioni di tipologia del tipo
        /// </summary>
        public csiTypeObject getTypeObject(int ot_type)
        {
            csiTypeObject t;
            if (csiTypeObjects.TryGetValue(ot_type, out t))
                return t;
            return new csiTypeObject();
        }

        /// <summary>
        /// alias del tipo
        /// </summary>
        public csiObjectAlias getAlias(int ot_type)
        {
            foreach (csiObjectAlias alias in csiAliasObjects.Values)
            {
                if (alias.ot_type == ot_type)
                    return alias;
            }
            return null;
        }

        /// <summary>
        /// tipi registrati
        /// </summary>
        public int[] getDataTypesExplore()
        {
            return registeredObjects.Keys.ToArray();
        }

        #endregion

        #region "Tabelle"

        /// <summary>
        /// tabella del tipo di oggetto
        /// </summary>
        public DataTable getDataTable(int ot_type)
        {
            string s = ot_type.ToString();
            foreach (DataTable t in csiDataSet.Tables)
            {
                if (s.Equals(t.ExtendedProperties["ot_type"] as string))
                    return t;
            }
            return null;
        }

        /// <summary>
        /// dataset del modello
        /// </summary>
        public DataSet getDataSet(int mode)
        {
            return csiDataSet;
        }

        /// <summary>
        /// riga dell'oggetto (indice da 1)
        /// </summary>
        public DataRow getDataRow(int ot_type, int index)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null || index < 1 || index > t.Rows.Count)
                return null;
            return t.Rows[index - 1];
        }

        /// <summary>
        /// numero di oggetti del tipo
        /// </summary>
        public int getDataCount(int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null)
                return 0;
            return t.Rows.Count;
        }

        /// <summary>
        /// numero di oggetti del tipo che soddisfano il filtro
        /// </summary>
        public int getDataCount(int ot_type, string filter)
        {
            return selectRows(ot_type, filter, "").Length;
        }

        /// <summary>
        /// numero di oggetti con campo = valore
        /// </summary>
        public int getDataCount(int ot_type, string field, string value)
        {
            return selectRows(ot_type, makeFilter(field, value), "").Length;
        }

        /// <summary>
        /// numero di oggetti con campo = valore (valore come oggetto, scritto come testo)
        /// </summary>
        public int getDataCount(int ot_type, string field, object value)
        {
            return getDataCount(ot_type, field, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// numero di oggetti con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public int getDataCount(int ot_type, string field1, string value1, string field2, string value2)
        {
            return selectRows(ot_type, makeFilter(field1, value1) + " AND " + makeFilter(field2, value2), "").Length;
        }

        /// <summary>
        /// condizione campo = valore per DataTable.Select
        /// </summary>
        protected static string makeFilter(string field, string value)
        {
            return "[" + field + "] = '" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// righe che soddisfano il filtro, nell'ordine richiesto
        /// </summary>
        protected DataRow[] selectRows(int ot_type, string filter, string sort)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null)
                return new DataRow[0];
            // i confronti su colonne numeriche passano dal testo
            return t.Select(convertFilter(t, filter ?? ""), sort ?? "");
        }

        private static string convertFilter(DataTable t, string filter)
        {
            foreach (DataColumn col in t.Columns)
            {
                if (col.DataType != typeof(string))
                    filter = filter.Replace("[" + col.ColumnName + "] = '", "Convert([" + col.ColumnName + "], 'System.String') = '");
            }
            return filter;
        }

        /// <summary>
        /// indice (da 1) della riga nella tabella
        /// </summary>
        protected int indexOfRow(DataRow row)
        {
            return row.Table.Rows.IndexOf(row) + 1;
        }

        #endregion

        #region "Oggetti"

        /// <summary>
        /// nuovo oggetto del tipo (non aggiunto al modello)
        /// </summary>
        public csiObject getObject(int ot_type)
        {
            return getObject(ot_type, 0, false);
        }

        /// <summary>
        /// oggetto del tipo all'indice (da 1); 0 restituisce un nuovo oggetto
        /// </summary>
        public virtual csiObject getObject(int ot_type, int index)
        {
            return getObject(ot_type, index, true);
        }

        /// <summary>
        /// oggetto del tipo all'indice (da 1); 0 restituisce un nuovo oggetto
        /// </summary>
        public virtual csiObject getObject(int ot_type, int index, bool bInit)
        {
            if (index >= (int)csiy.INDEXED_OBJECT_TEMP)
                return getTempObject(ot_type, index);
            if (index > 0 && index > getDataCount(ot_type))
                return null;
            csiObject o = null;
            foreach (ISubComponent csiSub in subComponents)
            {
                if (csiSub != null)
                {
                    o = csiSub.getObject(ot_type, index, bInit);
                    if (o != null)
                        break;
                }
            }
            if (o == null)
                o = getObjectAutomatic(ot_type, index, bInit);
            if (o != null)
                o.createDataRow();
            return o;
        }

        /// <summary>
        /// oggetto temporaneo del tipo (indice INDEXED_OBJECT_TEMP o INDEXED_OBJECT_ALTERNATIVE), fuori dal
        /// modello: uno solo per tipo e indice, con la sua riga
        /// </summary>
        private csiObject getTempObject(int ot_type, int index)
        {
            string key = ot_type.ToString() + "." + index.ToString();
            csiObject o;
            if (!tempObjects.TryGetValue(key, out o))
            {
                o = getObjectAutomatic(ot_type, 0, false);
                if (o == null)
                    return null;
                o.createDataRow();
                tempObjects[key] = o;
            }
            return o;
        }

        private Dictionary<string, csiObject> tempObjects = new Dictionary<string, csiObject>();

        /// <summary>
        /// crea l'oggetto dalla classe registrata per il tipo
        /// </summary>
        public csiObject getObjectAutomatic(int ot_type, int index)
        {
            return getObjectAutomatic(ot_type, index, true);
        }

        /// <summary>
        /// crea l'oggetto dalla classe registrata per il tipo
        /// </summary>
        public csiObject getObjectAutomatic(int ot_type, int index, bool bInit)
        {
            csiObject proto = getCsiObject(ot_type);
            if (proto == null)
                return null;
            Type t = proto.GetType();
            csiObject o = null;
            if (t.GetConstructor(new Type[] { typeof(csiComponent), typeof(int), typeof(bool) }) != null)
                o = (csiObject)Activator.CreateInstance(t, this, index, bInit);
            else if (t.GetConstructor(new Type[] { typeof(csiComponent), typeof(int) }) != null)
                o = (csiObject)Activator.CreateInstance(t, this, index);
            else
            {
                o = (csiObject)Activator.CreateInstance(t, this);
                o.index = index;
            }
            return o;
        }

        /// <summary>
        /// primo oggetto con campo = valore (valore come oggetto, scritto come testo)
        /// </summary>
        public csiObject getObject(int ot_type, string field, object value)
        {
            return getObject(ot_type, field, Convert.ToString(value, CultureInfo.InvariantCulture), true);
        }

        /// <summary>
        /// primo oggetto con campo = valore
        /// </summary>
        public csiObject getObject(int ot_type, string field, string value)
        {
            return getObject(ot_type, field, value, true);
        }

        /// <summary>
        /// primo oggetto con campo = valore
        /// </summary>
        public csiObject getObject(int ot_type, string field, string value, bool bInit)
        {
            return firstObject(ot_type, makeFilter(field, value), bInit);
        }

        /// <summary>
        /// primo oggetto con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public csiObject getObject(int ot_type, string field1, string value1, string field2, string value2)
        {
            return getObject(ot_type, field1, value1, field2, value2, true);
        }

        /// <summary>
        /// primo oggetto con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public csiObject getObject(int ot_type, string field1, string value1, string field2, string value2, bool bInit)
        {
            return firstObject(ot_type, makeFilter(field1, value1) + " AND " + makeFilter(field2, value2), bInit);
        }

        /// <summary>
        /// primo oggetto con tre condizioni campo = valore
        /// </summary>
        public csiObject getObject(int ot_type, string field1, string value1, string field2, string value2, string field3, string value3)
        {
            return getObject(ot_type, field1, value1, field2, value2, field3, value3, true);
        }

        /// <summary>
        /// primo oggetto con tre condizioni campo = valore
        /// </summary>
        public csiObject getObject(int ot_type, string field1, string value1, string field2, string value2, string field3, string value3, bool bInit)
        {
            return firstObject(ot_type, makeFilter(field1, value1) + " AND " + makeFilter(field2, value2) + " AND " + makeFilter(field3, value3), bInit);
        }

        private csiObject firstObject(int ot_type, string filter, bool bInit)
        {
            DataRow[] rows = selectRows(ot_type, filter, "");
            if (rows.Length == 0)
                return null;
            return getObject(ot_type, indexOfRow(rows[0]), bInit);
        }

        /// <summary>
        /// primo oggetto che soddisfa il filtro
        /// </summary>
        public csiObject getObjectF(int ot_type, string filter)
        {
            return firstObject(ot_type, filter, true);
        }

        /// <summary>
        /// tutti gli oggetti del tipo
        /// </summary>
        public csiObject[] getObjects(int ot_type)
        {
            return getObjects(ot_type, true);
        }

        /// <summary>
        /// tutti gli oggetti del tipo
        /// </summary>
        public csiObject[] getObjects(int ot_type, bool bInit)
        {
            List<csiObject> v = new List<csiObject>();
            int n = getDataCount(ot_type);
            for (int i = 1; i <= n; i++)
                v.Add(getObject(ot_type, i, bInit));
            return v.ToArray();
        }

        /// <summary>
        /// oggetti che soddisfano il filtro
        /// </summary>
        public csiObject[] getObjects(int ot_type, string filter)
        {
            return getObjectsFS(ot_type, filter, "");
        }

        /// <summary>
        /// oggetti con campo = valore
        /// </summary>
        public csiObject[] getObjects(int ot_type, string field, string value)
        {
            return getObjects(ot_type, field, value, true);
        }

        /// <summary>
        /// oggetti con campo = valore
        /// </summary>
        public csiObject[] getObjects(int ot_type, string field, string value, bool bInit)
        {
            return objectsOf(ot_type, selectRows(ot_type, makeFilter(field, value), ""), bInit);
        }

        /// <summary>
        /// oggetti con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public csiObject[] getObjects(int ot_type, string field1, string value1, string field2, string value2)
        {
            return getObjects(ot_type, field1, value1, field2, value2, true);
        }

        /// <summary>
        /// oggetti con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public csiObject[] getObjects(int ot_type, string field1, string value1, string field2, string value2, bool bInit)
        {
            return objectsOf(ot_type, selectRows(ot_type, makeFilter(field1, value1) + " AND " + makeFilter(field2, value2), ""), bInit);
        }

        /// <summary>
        /// oggetti che soddisfano il filtro, nell'ordine richiesto
        /// </summary>
        public csiObject[] getObjectsFS(int ot_type, string filter, string sort)
        {
            return objectsOf(ot_type, selectRows(ot_type, filter, sort), true);
        }

        /// <summary>
        /// oggetti che soddisfano il filtro
        /// </summary>
        public csiObject[] getObjectsFS(int ot_type, string filter)
        {
            return getObjectsFS(ot_type, filter, "");
        }

        private csiObject[] objectsOf(int ot_type, DataRow[] rows, bool bInit)
        {
            List<csiObject> v = new List<csiObject>();
            foreach (DataRow r in rows)
                v.Add(getObject(ot_type, indexOfRow(r), bInit));
            // nessun oggetto trovato: null, come si aspettano i chiamanti (x != null, poi x[0])
            return v.Count > 0 ? v.ToArray() : null;
        }

        /// <summary>
        /// aggiunge al modello l'oggetto creato con getObject(tipo, 0)
        /// </summary>
        public bool addNewObject(csiObject obj)
        {
            if (obj == null)
                return false;
            int ot_type = obj.csiType();
            DataTable t = getDataTable(ot_type);
            if (t == null)
                return false;
            if (obj.row == null || obj.row.Table != t)
            {
                DataRow old = obj.row;
                obj.row = null;
                obj.createDataRow(true);
                if (old != null)
                {
                    foreach (DataColumn col in old.Table.Columns)
                    {
                        if (t.Columns.Contains(col.ColumnName))
                            obj.row[col.ColumnName] = old[col.ColumnName];
                    }
                }
            }
            if (obj.row.RowState != DataRowState.Detached)
                return false;
            int id = 0;
            foreach (DataRow r in t.Rows)
            {
                if (!r.IsNull("ID") && (int)r["ID"] > id)
                    id = (int)r["ID"];
            }
            obj.row["ID"] = id + 1;
            t.Rows.Add(obj.row);
            obj.index = t.Rows.Count;
            setModified(ot_type, true);
            return true;
        }

        /// <summary>
        /// aggiunge al modello l'oggetto nuovo; bUpdateViews aggiorna le viste
        /// </summary>
        public bool addNewObject(csiObject obj, bool bUpdateViews)
        {
            bool b = addNewObject(obj);
            if (b && bUpdateViews)
                UpdateViews(obj);
            return b;
        }

        /// <summary>
        /// inserisce l'oggetto nuovo prima di quello indicato
        /// </summary>
        public void insertNewObjectBefore(csiObject objBefore, csiObject obj)
        {
            if (!addNewObject(obj))
                return;
            DataTable t = obj.row.Table;
            int pos = objBefore != null ? objBefore.index - 1 : 0;
            if (pos < 0 || pos >= t.Rows.Count - 1)
                return;
            object[] values = obj.row.ItemArray;
            t.Rows.Remove(obj.row);
            DataRow r = t.NewRow();
            r.ItemArray = values;
            t.Rows.InsertAt(r, pos);
            obj.row = r;
            obj.index = pos + 1;
        }

        /// <summary>
        /// rimuove l'oggetto con l'ID dato
        /// </summary>
        public int removeObject(int ot_type, int ID)
        {
            return removeObjects(ot_type, "ID", ID.ToString());
        }

        /// <summary>
        /// chiamato prima di rimuovere gli oggetti con campo = valore
        /// </summary>
        public virtual void onRemoving(int ot_type, string field, string value)
        {
        }

        /// <summary>
        /// rimuove gli oggetti con campo = valore
        /// </summary>
        public int removeObjects(int ot_type, string field, string value)
        {
            onRemoving(ot_type, field, value);
            return removeRows(ot_type, selectRows(ot_type, makeFilter(field, value), ""));
        }

        /// <summary>
        /// rimuove gli oggetti con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public int removeObjects(int ot_type, string field1, string value1, string field2, string value2)
        {
            return removeRows(ot_type, selectRows(ot_type, makeFilter(field1, value1) + " AND " + makeFilter(field2, value2), ""));
        }

        private int removeRows(int ot_type, DataRow[] rows)
        {
            foreach (DataRow r in rows)
                r.Table.Rows.Remove(r);
            if (rows.Length > 0)
                setModified(ot_type, true);
            return rows.Length;
        }

        /// <summary>
        /// svuota la tabella del tipo
        /// </summary>
        public void clearData(int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null)
                return;
            if (t.Rows.Count > 0)
                setModified(ot_type, true);
            t.Rows.Clear();
        }

        /// <summary>
        /// rimuove gli oggetti che soddisfano il filtro
        /// </summary>
        public void clearData(int ot_type, string filter)
        {
            removeRows(ot_type, selectRows(ot_type, filter, ""));
        }

        /// <summary>
        /// rimuove gli oggetti con campo = valore
        /// </summary>
        public void clearData(int ot_type, string field, string value)
        {
            removeRows(ot_type, selectRows(ot_type, makeFilter(field, value), ""));
        }

        /// <summary>
        /// nuovo nome libero per il tipo
        /// </summary>
        public string getNextName(int ot_type)
        {
            return getNextName(ot_type, "Nome", "");
        }

        /// <summary>
        /// nuovo nome libero per il tipo con il prefisso
        /// </summary>
        public string getNextName(int ot_type, string prefix)
        {
            return getNextName(ot_type, "Nome", prefix);
        }

        /// <summary>
        /// nuovo valore libero del campo con il prefisso: prefisso + numero
        /// </summary>
        public string getNextName(int ot_type, string field, string prefix)
        {
            if (prefix == null || prefix.Equals(""))
            {
                csiTypeObject to = getTypeObject(ot_type);
                prefix = to.defaultRadixName ?? "";
            }
            int n = getDataCount(ot_type) + 1;
            DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains(field))
                return prefix + n.ToString();
            while (selectRows(ot_type, makeFilter(field, prefix + n.ToString()), "").Length > 0)
                n++;
            return prefix + n.ToString();
        }

        /// <summary>
        /// nuovo valore libero del campo comune a piu' tipi: prefisso + numero non usato da nessuno
        /// </summary>
        public string getNextName(int[] ot_types, string field, string prefix)
        {
            int n = 1;
            foreach (int t in ot_types)
                n += getDataCount(t);
            bool bUsed = true;
            while (bUsed)
            {
                bUsed = false;
                foreach (int t in ot_types)
                {
                    DataTable dt = getDataTable(t);
                    if (dt != null && dt.Columns.Contains(field) && selectRows(t, makeFilter(field, prefix + n.ToString()), "").Length > 0)
                        bUsed = true;
                }
                if (bUsed)
                    n++;
            }
            return prefix + n.ToString();
        }

        /// <summary>
        /// nuovo valore libero del campo, cercato fra gli oggetti che soddisfano il filtro
        /// </summary>
        public string getNextNameF(int ot_type, string field, string prefix, string filter)
        {
            int n = selectRows(ot_type, filter, "").Length + 1;
            string f = (filter == null || filter.Equals("")) ? "" : "(" + filter + ") AND ";
            while (selectRows(ot_type, f + makeFilter(field, prefix + n.ToString()), "").Length > 0)
                n++;
            return prefix + n.ToString();
        }

        /// <summary>
        /// indice (da 1) dell'oggetto con l'ID
        /// </summary>
        public int getIndexObject(int ot_type, int ID)
        {
            DataRow[] rows = selectRows(ot_type, "ID = " + ID.ToString(), "");
            if (rows.Length == 0)
                return 0;
            return indexOfRow(rows[0]);
        }

        /// <summary>
        /// navigazione: indice successivo
        /// </summary>
        public int getNextObject(int ot_type, int index)
        {
            return index < getDataCount(ot_type) ? index + 1 : index;
        }

        /// <summary>
        /// navigazione: indice precedente
        /// </summary>
        public int getPreviousObject(int ot_type, int index)
        {
            return index > 1 ? index - 1 : index;
        }

        /// <summary>
        /// navigazione: primo indice
        /// </summary>
        public int getFirstObject(int ot_type)
        {
            return getDataCount(ot_type) > 0 ? 1 : 0;
        }

        /// <summary>
        /// navigazione: ultimo indice
        /// </summary>
        public int getLastObject(int ot_type)
        {
            return getDataCount(ot_type);
        }

        /// <summary>
        /// imposta l'oggetto corrente del tipo
        /// </summary>
        public void setCurrentObject(int ot_type, int index)
        {
            currentObjects[ot_type] = index;
        }

        /// <summary>
        /// imposta l'oggetto come corrente del suo tipo
        /// </summary>
        public void setCurrentObject(csiObject obj)
        {
            if (obj != null)
                setCurrentObject(obj.csiType(), obj.index);
        }

        /// <summary>
        /// imposta l'oggetto corrente del tipo per nome
        /// </summary>
        public void setCurrentObjectByName(int ot_type, string name)
        {
            DataRow[] rows = selectRows(ot_type, makeFilter("Nome", name), "");
            if (rows.Length > 0)
                setCurrentObject(ot_type, indexOfRow(rows[0]));
        }

        /// <summary>
        /// indice dell'oggetto corrente del tipo
        /// </summary>
        public int getCurrentObject(int ot_type)
        {
            int index;
            if (currentObjects.TryGetValue(ot_type, out index))
                return index;
            return 0;
        }

        /// <summary>
        /// oggetto corrente del tipo (il primo se non e' impostato)
        /// </summary>
        public csiObject getCurrentObject2(int ot_type)
        {
            int index = getCurrentObject(ot_type);
            if (index < 1 || index > getDataCount(ot_type))
                index = getDataCount(ot_type) > 0 ? 1 : 0;
            if (index == 0)
                return null;
            return getObject(ot_type, index);
        }

        /// <summary>
        /// nome dell'oggetto corrente del tipo ("" se il tipo non ha oggetti)
        /// </summary>
        public string getCurrentObjectName(int ot_type)
        {
            csiObject obj = getCurrentObject2(ot_type);
            if (obj == null)
                return "";
            return obj.getVarS("Nome");
        }

        /// <summary>
        /// direzione del nord (gradi) dell'edificio corrente; 1000 se non c'e' un edificio
        /// </summary>
        public double getNORD()
        {
            csiObject edificio = getCurrentObject2(csiOTType.Edificio);
            if (edificio == null)
                return 1000;
            return edificio.getVarD("Nord");
        }

        /// <summary>
        /// controllo del modello sull'eliminazione dell'oggetto: una tipologia usata dagli oggetti
        /// del modello o un oggetto con associazioni chiedono conferma
        /// </summary>
        public csiCheck canRemove(csiObject obj)
        {
            csiCheck check = new csiCheck("", true);
            if (obj == null)
                return check;
            if (obj.csiType() == csiType.TIPOLOGIA && getTipologieUsate("").Contains(obj.getVarS("Nome")))
                check.setQuery("La tipologia <" + obj.getVarS("Nome") + "> è usata da elementi del modello. Eliminarla comunque?");
            else if (queryAssociazioni(obj.getLink(), "", "").Length > 0 || queryAssociazioni("", "", obj.getLink()).Length > 0)
                check.setQuery("L'elemento <" + obj.getName() + "> ha delle associazioni. Eliminarlo comunque?");
            return check;
        }

        /// <summary>
        /// prove standard della classe dell'oggetto (modo test): nome, tipo, controlli di
        /// inserimento, modifica e verifica, comandi
        /// </summary>
        public string testObjStandard(csiObject obj)
        {
            if (obj == null)
                return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Classe: " + obj.GetType().Name + " (" + obj.objectName() + ", tipo " + obj.csiType().ToString() + ")\r\n");
            foreach (csiObject.checkMode mode in new csiObject.checkMode[] { csiObject.checkMode.insert, csiObject.checkMode.update, csiObject.checkMode.verify })
            {
                csiCheck check = obj.getCheck(mode);
                if (check == null)
                    sb.Append("getCheck(" + mode.ToString() + "): non implementata\r\n");
                else
                    sb.Append("getCheck(" + mode.ToString() + "): " + (check.bResult ? "ok" : "fallita") + (check.status != null && !check.status.Equals("") ? " - " + check.status : "") + "\r\n");
            }
            Dictionary<string, csiActionCommand> commands = obj.getCommands();
            sb.Append("Comandi: " + (commands != null ? commands.Count : 0).ToString());
            return sb.ToString();
        }

        /// <summary>
        /// oggetto principale del modello
        /// </summary>
        public virtual csiObject getMainObject()
        {
            return mainObject;
        }

        /// <summary>
        /// territorio del modello
        /// </summary>
        public csiObject getTerritorio()
        {
            return getObject(csiType.TERRITORIO, 1);
        }

        /// <summary>
        /// controlla che la tabella contenga uno e un solo oggetto
        /// </summary>
        public void checkSingleObj(int ot_type)
        {
            if (getDataTable(ot_type) == null)
                return;
            if (getDataCount(ot_type) == 0)
            {
                csiObject o = getObject(ot_type, 0);
                if (o != null)
                {
                    o.setDefault();
                    addNewObject(o);
                }
            }
            while (getDataCount(ot_type) > 1)
                removeObject(ot_type, Convert.ToInt32(getDataRow(ot_type, getDataCount(ot_type))["ID"]));
        }

        /// <summary>
        /// controlla che ci sia un solo oggetto con campo = valore
        /// </summary>
        public void checkSingleObj(int ot_type, string field, string value)
        {
            DataRow[] rows = selectRows(ot_type, makeFilter(field, value), "");
            for (int i = 1; i < rows.Length; i++)
                rows[i].Table.Rows.Remove(rows[i]);
        }

        /// <summary>
        /// memorizza l'oggetto da cui prendere i valori di default del tipo
        /// </summary>
        public void setDefaultObject(csiObject obj)
        {
            if (obj != null)
                defaultObjects[obj.csiType()] = obj;
        }

        /// <summary>
        /// oggetto di default del tipo
        /// </summary>
        public csiObject getDefaultObject(int ot_type)
        {
            csiObject obj;
            if (defaultObjects.TryGetValue(ot_type, out obj))
                return obj;
            return null;
        }

        /// <summary>
        /// oggetto di default del tipo, creato se manca
        /// </summary>
        public csiObject getDefaultObject2(int ot_type)
        {
            csiObject obj = getDefaultObject(ot_type);
            if (obj == null)
            {
                obj = getObject(ot_type, 0);
                if (obj != null)
                {
                    obj.setDefault();
                    setDefaultObject(obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// applica all'oggetto i valori dell'oggetto di default del tipo
        /// </summary>
        public void setDefault(csiObject obj)
        {
            csiObject def = getDefaultObject(obj.csiType());
            if (def == null || def == obj || def.getDataRow() == null || obj.getDataRow() == null)
                return;
            DataRow src = def.index > 0 ? getDataRow(def.csiType(), def.index) : def.getDataRow();
            foreach (DataColumn col in src.Table.Columns)
            {
                if (!col.ColumnName.Equals("ID") && !col.ColumnName.Equals("Nome") && obj.getDataRow().Table.Columns.Contains(col.ColumnName))
                    obj.setVar(col.ColumnName, src[col.ColumnName], true);
            }
        }

        /// <summary>
        /// numero massimo di oggetti del tipo (-1 nessun limite)
        /// </summary>
        public int getNumMaxObjects(int ot_type)
        {
            csiObject o = getCsiObject(ot_type);
            if (o != null && o.isSingle())
                return 1;
            foreach (csiObjectAccess a in getAccessObject(ot_type))
            {
                if (a.nMax >= 0)
                    return a.nMax;
            }
            return -1;
        }

        /// <summary>
        /// true se si puo' aggiungere un oggetto del tipo
        /// </summary>
        public bool canInsertNewObject(int ot_type)
        {
            int n = getNumMaxObjects(ot_type);
            return n < 0 || getDataCount(ot_type) < n;
        }

        /// <summary>
        /// true se si possono modificare gli oggetti del tipo
        /// </summary>
        public bool canModifyObject(int ot_type)
        {
            foreach (csiObjectAccess a in getAccessObject(ot_type))
            {
                if (!a.bModify)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// true se si possono cancellare gli oggetti del tipo
        /// </summary>
        public bool canDeleteObject(int ot_type)
        {
            foreach (csiObjectAccess a in getAccessObject(ot_type))
            {
                if (!a.bDelete)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// valori distinti della colonna (colonna separata da virgola se piu' tabelle)
        /// </summary>
        public string[] getDataColumnsValues(string tableName, string columnName)
        {
            List<string> v = new List<string>();
            if (!csiDataSet.Tables.Contains(tableName))
                return v.ToArray();
            DataTable t = csiDataSet.Tables[tableName];
            if (!t.Columns.Contains(columnName))
                return v.ToArray();
            foreach (DataRow r in t.Rows)
            {
                string s = Convert.ToString(r[columnName]);
                if (!v.Contains(s))
                    v.Add(s);
            }
            return v.ToArray();
        }

        /// <summary>
        /// posizione (da 1) dell'oggetto con campo = valore nella lista; 0 se non c'e'
        /// </summary>
        public static int indexOf(string value, csiObject[] objs, string field)
        {
            if (objs == null)
                return 0;
            for (int i = 1; i <= objs.Length; i++)
            {
                if (objs[i - 1] != null && objs[i - 1].getVarS(field).Equals(value))
                    return i;
            }
            return 0;
        }

        #endregion
    }
}
