/*
 * Declares accounting type and icon codes and the static value lists shared by property editors,
 * plus virtual domain hooks with empty or neutral defaults that derived components override. Two
 * methods act directly on csiDataSet: traslateElements shifts coordinates in every table with
 * double X/Y columns, and Merge appends rows from another component's same-named tables under new
 * IDs and then marks the model modified. The lookup helpers resolve styles by name and objects by
 * link name ("Tipo.Nome" or "Nome"); the multi-type variant tries each type in turn through the
 * single-type one. ClearViews removes an object's links from the drawing views.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiComponent
    {
        #region "Costanti"

        /// <summary>codici dei tipi della contabilita'</summary>
        public const int ANAGRAFICA_TYPE = 100;
        /// <exclude />
        public const int FATTURAVENDITA_TYPE = 306;
        /// <exclude />
        public const int FATTURARIGHE_TYPE = 597;
        /// <exclude />
        public const int CLIENTE_TYPE = 641;
        /// <exclude />
        public const int OBJ_PRIMANOTA_TYPE = 314;
        /// <exclude />
        public const int IVA_TYPE = 246;
        /// <summary>icone della contabilita'</summary>
        public const int ICON_FATTURA = 9511;
        /// <exclude />
        public const int ICON_PRIMANOTA = 9512;
        /// <exclude />
        public const int ICON_CASSA = 9513;

        /// <summary>liste di valori condivise dagli editor delle proprieta'</summary>
        public static string[] _ListofAnagrafica = new string[] { "(non assegnato)" };
        /// <exclude />
        public static string[] _ListofQacc = new string[] { "(non assegnato)" };
        /// <exclude />
        public static string[] _ListofTipoLinea = new string[] { "Continua", "Tratteggiata", "Punteggiata", "Tratto punto", "Tratto punto punto" };
        /// <exclude />
        public static string[] _ListofBlocks = new string[] { "(non assegnato)" };
        /// <exclude />
        public static string[] _ListofTipoRetini = new string[] { "(nessuno)" };
        /// <exclude />
        public static string[] _ListofUserRetini = new string[] { "(nessuno)" };
        /// <exclude />
        public static string[] _ListofColore = new string[] { "DaLayer" };
        /// <exclude />
        public static string[] _ListofUpdateStile = new string[] { "Nessuno", "Tutti" };
        /// <exclude />
        public static string[] _ListofMapImages = new string[] { "(nessuna)" };

        /// <summary>
        /// limiti dei valori delle proprieta' per "oggetto.proprieta'"
        /// </summary>
        public static Dictionary<string, string> propertiesLimits = null;

        #endregion

        #region "Funzioni del dominio (ridefinite dai componenti)"

        /// <exclude />
        public virtual void importStandardFiles(string path) { }
        /// <exclude />
        public virtual void importFrom(string filename, int mode) { }
        /// <exclude />
        public virtual void export2Kml(string filename) { }
        /// <exclude />
        public virtual void export2Excel(string filename) { }
        /// <exclude />
        public virtual bool importFromLandXML(string filename) { return false; }
        /// <exclude />
        public virtual bool export2LandXML(string filename) { return false; }
        /// <exclude />
        public virtual double[] calcStatisticheRete(bool bEsploraDati) { return null; }
        /// <exclude />
        public virtual bool IsComputoStandard() { return false; }
        /// <exclude />
        public virtual void makeStandardComputo() { }
        /// <exclude />
        public virtual void makePoints() { }
        /// <exclude />
        public virtual void makeVertex() { }
        /// <exclude />
        public virtual void alignSR(int mode) { }
        /// <exclude />
        public virtual int getSimulationType() { return 0; }
        /// <exclude />
        public virtual csiSimulazione getSimulObject() { return null; }
        /// <exclude />
        public virtual string getModelInfo(string key) { return ""; }
        /// <exclude />
        public virtual void ExportModelToJson() { }
        /// <exclude />
        public virtual Dictionary<string, string> getProjectTemplate() { return new Dictionary<string, string>(); }
        /// <exclude />
        public virtual string[] getList(int ot_type, string varname, csiObject obj) { return new string[0]; }
        /// <exclude />
        public virtual void copyTipologieCondivise() { }
        /// <exclude />
        public virtual void OnMoveTerritorio(point3D p) { }

        /// <summary>
        /// sposta tutti gli oggetti con coordinate X, Y, Z
        /// </summary>
        public virtual void traslateElements(double dx, double dy, double dz)
        {
            // Every table in the dataset is examined, not only those of a given object type.
            foreach (System.Data.DataTable t in csiDataSet.Tables)
            {
                // Only tables whose X and Y columns both exist and are typed double are shifted,
                // so the double casts below cannot fail on column type.
                if (!t.Columns.Contains("X") || !t.Columns.Contains("Y") || t.Columns["X"].DataType != typeof(double) || t.Columns["Y"].DataType != typeof(double))
                    continue;
                // Z is optional: tables with only X/Y are shifted in plan, and Z moves only when
                // it exists and is double.
                bool bZ = t.Columns.Contains("Z") && t.Columns["Z"].DataType == typeof(double);
                foreach (System.Data.DataRow r in t.Rows)
                {
                    // A null coordinate counts as 0, so it becomes the offset itself: a null X
                    // with dx = 5 is stored as 5.
                    r["X"] = (r.IsNull("X") ? 0 : (double)r["X"]) + dx;
                    r["Y"] = (r.IsNull("Y") ? 0 : (double)r["Y"]) + dy;
                    if (bZ)
                        r["Z"] = (r.IsNull("Z") ? 0 : (double)r["Z"]) + dz;
                }
            }
        }

        /// <summary>
        /// unisce al modello gli oggetti dell'altro componente (tabelle con lo stesso nome)
        /// </summary>
        public virtual void Merge(csiComponent cmp, csiMergeOptions options)
        {
            // A null component is a no-op, and setModified is not called.
            if (cmp == null)
                return;
            foreach (System.Data.DataTable src in cmp.csiDataSet.Tables)
            {
                // Only tables present in both datasets are merged; tables that exist only in cmp
                // are ignored.
                if (!csiDataSet.Tables.Contains(src.TableName))
                    continue;
                System.Data.DataTable dst = csiDataSet.Tables[src.TableName];
                // Finds the highest existing ID so new rows follow it; null IDs are skipped, and
                // the cast needs an int ID column. Example: IDs 3, 7, null give id = 7.
                int id = 0;
                foreach (System.Data.DataRow r in dst.Rows)
                {
                    if (!r.IsNull("ID") && (int)r["ID"] > id)
                        id = (int)r["ID"];
                }
                foreach (System.Data.DataRow r in src.Rows)
                {
                    System.Data.DataRow n = dst.NewRow();
                    // Columns are copied by name; a source column missing from the target is
                    // dropped, and target-only columns keep the NewRow defaults.
                    foreach (System.Data.DataColumn col in src.Columns)
                    {
                        if (dst.Columns.Contains(col.ColumnName))
                            n[col.ColumnName] = r[col];
                    }
                    // Overwrites the ID copied from the source, so merged rows get 8, 9, ... after
                    // a maximum of 7, avoiding clashes with existing IDs.
                    n["ID"] = ++id;
                    dst.Rows.Add(n);
                }
            }
            // Reached whenever cmp is not null, even if no table matched.
            setModified(true);
        }

        #endregion

        #region "Stili e collegamenti"

        /// <summary>
        /// prefisso dei layer del modello
        /// </summary>
        public string getPrefixLayer()
        {
            string d = getDriverName();
            // An empty driver name gives an empty prefix rather than "_"; a driver "D" gives "D_".
            return d.Equals("") ? "" : d + "_";
        }

        /// <summary>
        /// stile per nome
        /// </summary>
        public csiStile getStile(string nome)
        {
            // The "as" cast yields null both when no object is found and when the object is not a
            // csiStile.
            return getObject(csiType.STILE, "Nome", nome) as csiStile;
        }

        /// <summary>
        /// stile per nome e tipo di elemento
        /// </summary>
        public csiStile getStile(string nome, string elemento)
        {
            csiStile s = getObject(csiType.STILE, "Nome", nome, "Elemento", elemento) as csiStile;
            // A style specific to the element wins; otherwise the generic lookup by name alone is
            // used.
            return s ?? getStile(nome);
        }

        /// <summary>
        /// oggetto del tipo dal nome di collegamento ("Tipo.Nome" o "Nome")
        /// </summary>
        public csiObject getElementByLinkName(int ot_type, string linkName)
        {
            if (linkName == null)
                return null;
            string nome = linkName;
            // Only the text after the first '.' is used as the name, so "X.N1" and "N1" resolve
            // alike and "X.A.B" searches for "A.B"; the prefix itself is not checked here.
            int p = linkName.IndexOf('.');
            if (p >= 0)
                nome = linkName.Substring(p + 1);
            return getObject(ot_type, "Nome", nome);
        }

        /// <summary>
        /// primo oggetto di uno dei tipi dal nome di collegamento
        /// </summary>
        public csiObject getElementoByLinkName(int[] ot_types, string linkName)
        {
            // bAll = true means the type prefix of the link is not compared with the types.
            return getElementoByLinkName(ot_types, linkName, true);
        }

        /// <summary>
        /// primo oggetto di uno dei tipi dal nome di collegamento; bAll cerca anche senza prefisso del tipo
        /// </summary>
        public csiObject getElementoByLinkName(int[] ot_types, string linkName, bool bAll)
        {
            if (ot_types == null || linkName == null)
                return null;
            // The order of ot_types sets priority: the first type with a match is returned.
            foreach (int t in ot_types)
            {
                csiObject proto = getCsiObject(t);
                int p = linkName.IndexOf('.');
                // When bAll is false and the link has a prefix, types whose objectName differs
                // from it are skipped; links without a prefix, and types for which getCsiObject
                // returns null, are still searched.
                if (p >= 0 && proto != null && !bAll && !linkName.Substring(0, p).Equals(proto.objectName()))
                    continue;
                csiObject o = getElementByLinkName(t, linkName);
                if (o != null)
                    return o;
            }
            // Null when no listed type holds the name.
            return null;
        }

        /// <summary>
        /// toglie dalle viste i collegamenti all'oggetto
        /// </summary>
        public void ClearViews(int ot_type, int objID)
        {
            // Iterates a copy of views, so the loop is unaffected if the collection changes during
            // it.
            foreach (IEdsView view in views.ToArray())
            {
                // Only views implementing IEdsDrawView are asked to remove the link; other views
                // are skipped.
                IEdsDrawView dv = view as IEdsDrawView;
                if (dv != null)
                    dv.removeLink(ot_type, objID);
            }
        }

        #endregion
    }
}
