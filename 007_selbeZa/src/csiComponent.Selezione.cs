using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// comando di inserimento di un nuovo oggetto
        /// </summary>
        public const int _CSI_INSERT = csiActionCommand.cmd_INSERT_NEWOBJECT;

        /// <summary>
        /// azione inviata all'oggetto dal documento in stampa (parametro: nome del blocco)
        /// </summary>
        public const int _CSI_PRINT_ON_EDIT = 173;

        /// <summary>
        /// componenti aperti (la lista dei domini del task manager)
        /// </summary>
        public List<csiComponent> components = new List<csiComponent>();

        /// <summary>
        /// true se il programma gira da console: i messaggi sono scritti anche sull'uscita
        /// </summary>
        public bool bConsole = false;

        #region "Selezioni"

        /// <summary>
        /// selezioni per nome: nomi di collegamento degli oggetti
        /// </summary>
        private Dictionary<string, List<string>> selections = new Dictionary<string, List<string>>();

        /// <summary>
        /// oggetti selezionati per tipo (ID)
        /// </summary>
        private Dictionary<int, List<int>> selectedObjects = new Dictionary<int, List<int>>();

        /// <summary>
        /// sostituisce la selezione con il nome indicato
        /// </summary>
        public void addSelection(string name, List<string> items)
        {
            selections[name] = new List<string>(items);
        }

        /// <summary>
        /// numero di elementi della selezione
        /// </summary>
        public int getCountSelection(string name)
        {
            List<string> v;
            if (selections.TryGetValue(name, out v))
                return v.Count;
            return 0;
        }

        /// <summary>
        /// elimina la selezione con il nome indicato
        /// </summary>
        public void removeSelection(string name)
        {
            selections.Remove(name);
        }

        /// <summary>
        /// elemento (da 1) della selezione: il collegamento "tipo.ID" dell'oggetto; "" se manca
        /// </summary>
        public string getDataSelection(string name, int index)
        {
            List<string> v;
            if (!selections.TryGetValue(name, out v) || index < 1 || index > v.Count)
                return "";
            return v[index - 1];
        }

        /// <summary>
        /// statistiche del campo degli oggetti della selezione, come getStatisticData:
        /// [0] numero, [1] somma, [2] minimo, [3] massimo, [4] media
        /// </summary>
        public double[] getStatisticSelection(string name, string field)
        {
            double[] d = new double[5];
            bool bFirst = true;
            foreach (csiObject o in getSelectionObjects(name))
            {
                DataRow r = o.getDataRow();
                if (r == null || !r.Table.Columns.Contains(field))
                    continue;
                double x = 0;
                if (!r.IsNull(field))
                    double.TryParse(Convert.ToString(r[field], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out x);
                d[0]++;
                d[1] += x;
                if (bFirst || x < d[2]) d[2] = x;
                if (bFirst || x > d[3]) d[3] = x;
                bFirst = false;
            }
            if (d[0] > 0)
                d[4] = d[1] / d[0];
            return d;
        }

        /// <summary>
        /// scrive i tag (separati da ';') negli oggetti
        /// </summary>
        public void setTags(csiObject[] objs, string tags)
        {
            if (objs == null)
                return;
            foreach (csiObject o in objs)
                o.setVar("Tags", tags);
            setModified(true);
        }

        /// <summary>
        /// oggetti della selezione
        /// </summary>
        public csiObject[] getSelectionObjects(string name)
        {
            return getSelectionObjects(name, 0);
        }

        /// <summary>
        /// oggetti della selezione del tipo (0 tutti)
        /// </summary>
        public csiObject[] getSelectionObjects(string name, int ot_type)
        {
            List<csiObject> objs = new List<csiObject>();
            List<string> v;
            if (!selections.TryGetValue(name, out v))
                return objs.ToArray();
            foreach (string link in v)
            {
                csiObject o = csiObjectLink.getCsiObject(this, link);
                if (o != null && (ot_type == 0 || o.csiType() == ot_type))
                    objs.Add(o);
            }
            return objs.ToArray();
        }

        /// <summary>
        /// deseleziona gli oggetti del tipo
        /// </summary>
        public void resetSelectedData(int ot_type)
        {
            selectedObjects[ot_type] = new List<int>();
        }

        /// <summary>
        /// deseleziona gli oggetti del tipo
        /// </summary>
        public void clearObjectSelected(int ot_type)
        {
            resetSelectedData(ot_type);
        }

        /// <summary>
        /// seleziona o deseleziona l'oggetto
        /// </summary>
        private void setObjectSelected(int ot_type, int objID, bool bSelected)
        {
            List<int> v;
            if (!selectedObjects.TryGetValue(ot_type, out v))
            {
                v = new List<int>();
                selectedObjects[ot_type] = v;
            }
            if (bSelected && !v.Contains(objID))
                v.Add(objID);
            else if (!bSelected)
                v.Remove(objID);
        }

        /// <summary>
        /// seleziona o deseleziona gli oggetti della lista che sono del tipo
        /// </summary>
        public void setObjectsSelected(csiObjectInSelection[] list, int ot_type, bool bSelected)
        {
            if (list == null)
                return;
            foreach (csiObjectInSelection s in list)
            {
                if (s.ot_type == ot_type)
                    setObjectSelected(ot_type, s.objID, bSelected);
            }
        }

        /// <summary>
        /// elementi della lista del tipo (null se non ce ne sono)
        /// </summary>
        public csiObjectInSelection[] getObjectsInSelection(csiObjectInSelection[] list, int ot_type)
        {
            if (list == null)
                return null;
            csiObjectInSelection[] v = list.Where(s => s.ot_type == ot_type).ToArray();
            return v.Length > 0 ? v : null;
        }

        /// <summary>
        /// seleziona gli oggetti (nome di collegamento che rispetta il modello, es. "Utenza.*")
        /// associati all'elemento con il tipo di associazione
        /// </summary>
        public void selectedObjectsAssociate(string link, string tipo, string pattern)
        {
            foreach (csiObject a in queryAssociazioni(pattern, tipo, link))
            {
                csiObject o = csiObjectLink.getCsiObjectByName(this, a.getVarS("Link1"));
                if (o != null)
                    setObjectSelected(o.csiType(), o.ID, true);
            }
        }

        /// <summary>
        /// seleziona gli oggetti del tipo associati all'elemento con il tipo di associazione
        /// </summary>
        public void selectedObjectsAssociate(int ot_type, string tipo, string link)
        {
            csiObject proto = getCsiObject(ot_type);
            if (proto != null)
                selectedObjectsAssociate(link, tipo, proto.objectName() + ".*");
        }

        #endregion

        #region "Associazioni"

        private const int ASSOCIAZIONE_TYPE = 162;
        private const int TIPOASSOCIAZIONE_TYPE = 163;

        /// <summary>
        /// true se il nome di collegamento rispetta il modello ("*" o "Tipo.*" come jolly finali)
        /// </summary>
        private static bool matchLink(string link, string pattern)
        {
            if (pattern == null || pattern.Equals("") || pattern.Equals("*"))
                return true;
            if (pattern.EndsWith("*"))
                return link.StartsWith(pattern.Substring(0, pattern.Length - 1));
            return link.Equals(pattern);
        }

        /// <summary>
        /// crea il tipo di associazione se manca
        /// </summary>
        public void addTipoAssociazione(string nome, string descrizione, string classe1, string classe2)
        {
            if (getDataTable(TIPOASSOCIAZIONE_TYPE) == null || getObject(TIPOASSOCIAZIONE_TYPE, "Nome", nome) != null)
                return;
            csiObject t = getObject(TIPOASSOCIAZIONE_TYPE, 0);
            t.setDefault();
            t.setVar("Nome", nome);
            t.setVar("Descrizione", descrizione);
            t.setVar("Classe1", classe1);
            t.setVar("Classe2", classe2);
            addNewObject(t);
        }

        /// <summary>
        /// tipi di associazione in cui la classe indicata sta dal lato del campo (Classe1 o Classe2)
        /// </summary>
        public csiObject[] getTipoAssociazioni(string className, string field)
        {
            if (getDataTable(TIPOASSOCIAZIONE_TYPE) == null)
                return new csiObject[0];
            return getObjects(TIPOASSOCIAZIONE_TYPE, field, className);
        }

        /// <summary>
        /// associa all'oggetto gli elementi della Classe2 del tipo di associazione scelti dall'utente
        /// </summary>
        public void executeTipoAssociatione(csiObject obj, string tipo)
        {
            csiObject t = getObject(TIPOASSOCIAZIONE_TYPE, "Nome", tipo);
            if (obj == null || t == null)
                return;
            int ot_type2 = getCsiTypeByName(t.getVarS("Classe2"));
            if (ot_type2 == 0)
                return;
            csiObject sel = csiActionCommand.SelectByListEditor(this, obj, t.getVarS("Descrizione") + " " + t.getVarS("Classe2"), ot_type2, "", false);
            if (sel != null)
                addAssociazione(obj.getLink(), tipo, sel.getLink());
        }

        /// <summary>
        /// associa link1 a link2 con il tipo (se non sono gia' associati)
        /// </summary>
        public csiAssociazione addAssociazione(string link1, string tipo, string link2)
        {
            if (getDataTable(ASSOCIAZIONE_TYPE) == null)
                return null;
            csiAssociazione a = getObject(ASSOCIAZIONE_TYPE, "Link1", link1, "Tipo", tipo, "Link2", link2) as csiAssociazione;
            if (a != null)
                return a;
            a = (csiAssociazione)getObject(ASSOCIAZIONE_TYPE, 0);
            a.setDefault();
            a.Link1 = link1;
            a.Tipo = tipo;
            a.Link2 = link2;
            csiObject o1 = csiObjectLink.getCsiObjectByName(this, link1);
            csiObject o2 = csiObjectLink.getCsiObjectByName(this, link2);
            a.Descrizione1 = o1 != null ? o1.getVarS("Descrizione") : "";
            a.Descrizione2 = o2 != null ? o2.getVarS("Descrizione") : "";
            if (!addNewObject(a))
                return null;
            return a;
        }

        /// <summary>
        /// associazioni con Link1 e Link2 che rispettano i modelli e con il tipo ("" tutti)
        /// </summary>
        public csiObject[] queryAssociazioni(string link1, string tipo, string link2)
        {
            List<csiObject> v = new List<csiObject>();
            if (getDataTable(ASSOCIAZIONE_TYPE) == null)
                return v.ToArray();
            foreach (csiObject a in getObjects(ASSOCIAZIONE_TYPE))
            {
                if (matchLink(a.getVarS("Link1"), link1) && matchLink(a.getVarS("Link2"), link2) && (tipo == null || tipo.Equals("") || a.getVarS("Tipo").Equals(tipo)))
                    v.Add(a);
            }
            return v.ToArray();
        }

        /// <summary>
        /// valori del campo (Link1 o Link2) delle associazioni
        /// </summary>
        public List<string> getSelectionByAssociazioni(csiObject[] associazioni, string field)
        {
            List<string> v = new List<string>();
            if (associazioni == null)
                return v;
            foreach (csiObject a in associazioni)
            {
                string s = a.getVarS(field);
                if (!s.Equals("") && !v.Contains(s))
                    v.Add(s);
            }
            return v;
        }

        #endregion

        #region "Liste, archivi e copie"

        /// <summary>
        /// disabilita (o riabilita) tutti gli oggetti del tipo (campo Disabilitato)
        /// </summary>
        public void disableList(int ot_type, bool bDisabled)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains("Disabilitato"))
                return;
            foreach (csiObject o in getObjects(ot_type))
                o.setVar("Disabilitato", bDisabled);
            setModified(true);
        }

        /// <summary>
        /// numera da 1 le posizioni logiche (Pos) degli oggetti del tipo che soddisfano il filtro,
        /// nell'ordine delle posizioni attuali
        /// </summary>
        public void initLogicalPos(int ot_type, string filter)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains("Pos"))
                return;
            int pos = 0;
            foreach (DataRow r in selectRows(ot_type, filter, "Pos, ID"))
            {
                pos++;
                if (r.IsNull("Pos") || Convert.ToInt32(r["Pos"]) != pos)
                    r["Pos"] = pos;
            }
        }

        /// <summary>
        /// aggiorna la lista condivisa delle anagrafiche con il campo indicato
        /// </summary>
        public void updateAnagrafica(string field, bool bEmpty)
        {
            csiComponent c = getCmpBase("anagrafica");
            if (c.getDataTable(ANAGRAFICA_TYPE) == null)
                return;
            _ListofAnagrafica = c.fillStringList(_ListofAnagrafica, ANAGRAFICA_TYPE, field, bEmpty);
        }

        /// <summary>
        /// nomi di collegamento ("Oggetto.Nome") degli oggetti dei tipi; bEmpty aggiunge "(non assegnato)"
        /// </summary>
        public string[] fillLinkNameList(int[] ot_types, bool bEmpty)
        {
            List<string> v = new List<string>();
            if (bEmpty)
                v.Add("(non assegnato)");
            foreach (int t in ot_types)
            {
                csiObject proto = getCsiObject(t);
                DataTable dt = getDataTable(t);
                if (proto == null || dt == null)
                    continue;
                string key = proto.getPropKeyName();
                if (!dt.Columns.Contains(key))
                    continue;
                foreach (DataRow r in dt.Rows)
                    v.Add(proto.objectName() + "." + Convert.ToString(r[key]));
            }
            return v.ToArray();
        }

        /// <summary>
        /// copia un oggetto dando ai campi i valori indicati
        /// </summary>
        private void copyObject(csiObject src, string[] fields, string[] values)
        {
            csiObject dst = getObject(src.csiType(), 0);
            if (dst == null)
                return;
            foreach (DataColumn col in src.getDataRow().Table.Columns)
            {
                if (!col.ColumnName.Equals("ID"))
                    dst.getDataRow()[col.ColumnName] = src.getDataRow()[col.ColumnName];
            }
            for (int i = 0; i < fields.Length; i++)
                dst.setVar(fields[i], values[i]);
            string key = dst.getPropKeyName();
            if (key.Equals("Nome"))
                dst.setVar("Nome", getNextName(src.csiType(), src.getVarS("Nome") + "_"));
            addNewObject(dst);
        }

        /// <summary>
        /// copia sull'oggetto i figli di un altro: quelli con campo = valore, che nella copia ha il nome dell'oggetto
        /// </summary>
        public void copyChildrenObjects(csiObject parent, int ot_type, string field, string value)
        {
            if (getDataTable(ot_type) == null)
                return;
            foreach (csiObject o in getObjects(ot_type, field, value) ?? new csiObject[0])
                copyObject(o, new string[] { field }, new string[] { parent.getVarS("Nome") });
        }

        /// <summary>
        /// copia sull'oggetto i figli di un altro: quelli con campoTipo = tipo e campoNome = valore
        /// </summary>
        public void copyChildrenObjects(csiObject parent, int ot_type, string fieldTipo, string tipo, string fieldNome, string value)
        {
            if (getDataTable(ot_type) == null)
                return;
            foreach (csiObject o in getObjects(ot_type, fieldTipo, tipo, fieldNome, value) ?? new csiObject[0])
                copyObject(o, new string[] { fieldNome }, new string[] { parent.getVarS("Nome") });
        }

        /// <summary>
        /// copia sull'oggetto gli oggetti collegati a un altro (campo Link)
        /// </summary>
        public void copyParentObjects(csiObject parent, int ot_type, string link)
        {
            if (getDataTable(ot_type) == null)
                return;
            foreach (csiObject o in getObjects(ot_type, "Link", link) ?? new csiObject[0])
                copyObject(o, new string[] { "Link" }, new string[] { parent.getLink() });
        }

        /// <summary>
        /// elementi del tipo collegati all'oggetto (campo Link)
        /// </summary>
        public List<csiProduct> getLinkElements(int ot_type, string link)
        {
            List<csiProduct> v = new List<csiProduct>();
            if (getDataTable(ot_type) == null)
                return v;
            foreach (csiObject o in getObjects(ot_type, "Link", link) ?? new csiObject[0])
            {
                if (o is csiProduct)
                    v.Add((csiProduct)o);
            }
            return v;
        }

        /// <summary>
        /// riempie l'elenco degli elementi (tipo 210) con gli oggetti dei tipi che soddisfano il filtro
        /// </summary>
        public void makeElements(csiComponent cmp, int[] ot_types, string filter, bool bClear)
        {
            DataTable dst = getDataTable(csiType.PRODUCT);
            if (dst == null)
                return;
            if (bClear)
                clearData(csiType.PRODUCT);
            foreach (int t in ot_types)
            {
                if (cmp.getDataTable(t) == null)
                    continue;
                foreach (csiObject o in cmp.getObjectsFS(t, filter, "") ?? new csiObject[0])
                {
                    csiObject e = getObject(csiType.PRODUCT, 0);
                    foreach (DataColumn col in o.getDataRow().Table.Columns)
                    {
                        if (!col.ColumnName.Equals("ID") && e.getDataRow().Table.Columns.Contains(col.ColumnName))
                            e.getDataRow()[col.ColumnName] = o.getDataRow()[col.ColumnName];
                    }
                    addNewObject(e);
                }
            }
        }

        /// <summary>
        /// ricalcola la proprieta' di tutti gli oggetti del tipo
        /// </summary>
        public void recalc(int ot_type, string varname)
        {
            foreach (csiObject o in getObjects(ot_type))
                o.recalc(varname);
        }

        /// <summary>
        /// sceglie da elenco un oggetto del tipo indicato e ne restituisce il nome ("" se annullato)
        /// </summary>
        public string selectPropertyValueByList(int ot_type, string varname, int ot_list, int ot_result)
        {
            csiObject o = csiActionCommand.SelectByListEditor(this, this, varname, ot_list, "", true);
            if (o == null || o.csiType() != ot_result)
                return "";
            return o.getVarS(o.getPropKeyName());
        }

        /// <summary>
        /// aggiunge ai comandi del territorio quelli dei dati topografici registrati
        /// </summary>
        public void checkTopoCommands(csiTerritorio territorio, Dictionary<string, csiActionCommand> actions)
        {
            if (!isRegister(csiType.PUNTOTOPOGRAFICO) || actions.ContainsKey("Punti topografici"))
                return;
            csiActionCommand ac = new csiActionCommand(this, territorio);
            ac.cmd = csiActionCommand.cmd_SHOW_LISTEDITOR;
            ac.ot_type = csiType.PUNTOTOPOGRAFICO;
            ac.objID = 0;
            ac.title = "Punti topografici";
            ac.bDataListView = true;
            actions.Add(ac.title, ac);
        }

        #endregion

        #region "Registrazioni"

        /// <summary>
        /// true se il tipo e' registrato
        /// </summary>
        public bool isRegister(int ot_type)
        {
            return registeredObjects.ContainsKey(ot_type);
        }

        /// <summary>
        /// nomi degli oggetti registrati: mode 1 nome dell'oggetto, altrimenti nome della classe
        /// </summary>
        public string[] getRegisters(int mode)
        {
            List<string> v = new List<string>();
            foreach (csiObject o in registeredObjects.Values)
                v.Add(mode == 1 ? o.objectName() : o.GetType().Name);
            v.Sort();
            return v.ToArray();
        }

        /// <summary>
        /// nomi degli elementi (prodotti) registrati
        /// </summary>
        private string[] getElementiRegistrati()
        {
            List<string> v = new List<string>();
            foreach (csiObject o in registeredObjects.Values)
            {
                if (o is csiProduct)
                    v.Add(o.objectName());
            }
            v.Sort();
            return v.ToArray();
        }

        /// <summary>
        /// elementi che entrano nel computo
        /// </summary>
        public string[] checkElementiComputo()
        {
            return getElementiRegistrati();
        }

        /// <summary>
        /// elementi a cui si puo' assegnare uno stile
        /// </summary>
        public string[] checkElementiStile()
        {
            return getElementiRegistrati();
        }

        /// <summary>
        /// elementi a cui si puo' assegnare un tema
        /// </summary>
        public string[] checkElementiTema()
        {
            return getElementiRegistrati();
        }

        /// <summary>
        /// elementi a cui si puo' assegnare un'etichetta
        /// </summary>
        public string[] checkElementiEtichetta()
        {
            return getElementiRegistrati();
        }

        /// <summary>
        /// oggetto dell'applicazione indicata fra i sotto componenti (null se non c'e')
        /// </summary>
        public csiObject getApp(string name)
        {
            foreach (ISubComponent sub in subComponents)
            {
                csiObject o = sub as csiObject;
                if (o != null && (o.objectName().Equals(name) || o.getName().Equals(name)))
                    return o;
            }
            return null;
        }

        /// <summary>
        /// true se il tipo si puo' importare da shapefile
        /// </summary>
        public bool CanImportShapefile(int ot_type)
        {
            csiObject o = getCsiObject(ot_type);
            return o is csiProduct;
        }

        /// <summary>
        /// true se il tipo si puo' esportare in shapefile
        /// </summary>
        public bool CanExportShapefile(int ot_type)
        {
            csiObject o = getCsiObject(ot_type);
            return o is csiProduct;
        }

        /// <summary>
        /// true se il tipo si puo' importare da Excel
        /// </summary>
        public bool CanImportExcel(int ot_type)
        {
            return isRegister(ot_type);
        }

        /// <summary>
        /// true se il tipo si puo' esportare in Excel
        /// </summary>
        public bool CanExportExcel(int ot_type)
        {
            return isRegister(ot_type);
        }

        /// <summary>
        /// true se il tipo si puo' importare da LandXML (punti topografici)
        /// </summary>
        public bool CanImportLandXML(int ot_type)
        {
            return ot_type == csiType.PUNTOTOPOGRAFICO && isRegister(ot_type);
        }

        #endregion

        #region "Sito, comuni e piani"

        /// <summary>
        /// sito del modello (null se non c'e')
        /// </summary>
        public csiSito getSito()
        {
            int ot_type = getCsiTypeByName("Sito");
            if (ot_type == 0 || getDataCount(ot_type) == 0)
                return null;
            return getObject(ot_type, 1) as csiSito;
        }

        private csiComponent getCmpComuni(out int ot_type)
        {
            csiComponent c = getCmpBase("comuni");
            ot_type = c.getCsiTypeByName("Comune");
            if (ot_type == 0 && c != this)
            {
                c = this;
                ot_type = getCsiTypeByName("Comune");
            }
            return c;
        }

        /// <summary>
        /// comune del sito (null se non c'e')
        /// </summary>
        public csiComune getComune()
        {
            csiSito sito = getSito();
            if (sito == null)
                return null;
            int ot_type;
            csiComponent c = getCmpComuni(out ot_type);
            if (ot_type == 0)
                return null;
            return c.getObject(ot_type, "Nome", sito.getVarS("Comune")) as csiComune;
        }

        /// <summary>
        /// provincia del comune ("" se non e' in archivio)
        /// </summary>
        public string getProv(string comune)
        {
            int ot_type;
            csiComponent c = getCmpComuni(out ot_type);
            if (ot_type == 0)
                return "";
            csiObject o = c.getObject(ot_type, "Nome", comune);
            return o != null ? o.getVarS("Provincia") : "";
        }

        /// <summary>
        /// salva l'archivio dei comuni nel file xml
        /// </summary>
        public void saveComuni(string filename)
        {
            int ot_type;
            csiComponent c = getCmpComuni(out ot_type);
            DataTable t = c.getDataTable(ot_type);
            if (t != null)
                t.WriteXml(filename, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// quote dal piano campagna dei piani, crescenti (null se non ci sono piani)
        /// </summary>
        public double[] getQuotePiani()
        {
            DataTable t = getDataTable(csiOTType.Piano);
            if (t == null || t.Rows.Count == 0 || !t.Columns.Contains("quota_pc"))
                return null;
            List<double> v = new List<double>();
            foreach (DataRow r in t.Rows)
                v.Add(r.IsNull("quota_pc") ? 0 : Convert.ToDouble(r["quota_pc"]));
            v.Sort();
            return v.ToArray();
        }

        /// <summary>
        /// livello (da 0) del piano che contiene la quota o del piano con quel nome
        /// </summary>
        public int getLevel(string quota)
        {
            double[] q = getQuotePiani();
            if (q == null)
                return 0;
            double z;
            if (!double.TryParse(quota, NumberStyles.Any, CultureInfo.InvariantCulture, out z))
            {
                csiObject p = getObject(csiOTType.Piano, "Nome", quota);
                if (p == null)
                    return 0;
                z = p.getVarD("quota_pc");
            }
            int level = 0;
            for (int i = 1; i < q.Length; i++)
            {
                if (q[i] <= z)
                    level = i;
            }
            return level;
        }

        /// <summary>
        /// livello (da 0) del piano che contiene la quota
        /// </summary>
        public int getLevel(double quota)
        {
            return getLevel(quota.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// assegna ai punti topografici la quota del terreno del territorio
        /// </summary>
        public void getElevations()
        {
            csiTerritorio territorio = getTerritorio() as csiTerritorio;
            if (territorio == null)
                return;
            foreach (csiObject p in getObjects(csiType.PUNTOTOPOGRAFICO))
                p.setVar("Z", territorio.getZ(p.getVarD("X"), p.getVarD("Y"), uSdM.m, false));
        }

        /// <summary>
        /// nomi di collegamento della selezione ordinati lungo il percorso da monte a valle
        /// (Origine/Recapito); "" se non formano un unico percorso
        /// </summary>
        public string getCheckProfilo(string selection)
        {
            List<csiObject> objs = new List<csiObject>();
            foreach (string link in selection.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                csiObject o = csiObjectLink.getCsiObjectByName(this, link);
                if (o == null || o.getDataRow() == null || !o.getDataRow().Table.Columns.Contains("Origine") || !o.getDataRow().Table.Columns.Contains("Recapito"))
                    return "";
                objs.Add(o);
            }
            if (objs.Count == 0)
                return "";
            csiObject first = objs.FirstOrDefault(a => !objs.Any(b => b.getVarS("Recapito").Equals(a.getVarS("Origine"))));
            if (first == null)
                return "";
            List<string> path = new List<string>();
            csiObject cur = first;
            while (cur != null)
            {
                path.Add(cur.getLinkName());
                objs.Remove(cur);
                string rec = cur.getVarS("Recapito");
                cur = objs.FirstOrDefault(a => a.getVarS("Origine").Equals(rec));
            }
            if (objs.Count > 0)
                return "";
            return string.Join(";", path.ToArray());
        }

        #endregion

        #region "Risorse condivise"

        /// <summary>
        /// blocchi disponibili (file della cartella dei blocchi)
        /// </summary>
        public void loadBlocks()
        {
            _ListofBlocks = listFiles(getBlocksPath(), "*.dwg");
        }

        /// <summary>
        /// immagini di mappa disponibili (file della cartella delle immagini di mappa)
        /// </summary>
        public void loadMapImages()
        {
            _ListofMapImages = listFiles(getMapImagesPath(), "*.*");
        }

        private static string[] listFiles(string path, string mask)
        {
            List<string> v = new List<string>();
            v.Add("(non assegnato)");
            if (Directory.Exists(path))
            {
                foreach (string f in Directory.GetFiles(path, mask))
                    v.Add(Path.GetFileNameWithoutExtension(f));
            }
            return v.ToArray();
        }

        /// <summary>
        /// limiti delle proprieta' da etc\limits.xml: &lt;Limite Nome="Oggetto.proprieta'" Min="" Max=""/&gt;
        /// </summary>
        public static void loadLimits()
        {
            propertiesLimits = new Dictionary<string, string>();
            string filename = installPath + "\\etc\\limits.xml";
            if (!File.Exists(filename))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            foreach (XmlNode n in doc.SelectNodes("//Limite"))
            {
                if (n.Attributes["Nome"] == null)
                    continue;
                string min = n.Attributes["Min"] != null ? n.Attributes["Min"].Value : "";
                string max = n.Attributes["Max"] != null ? n.Attributes["Max"].Value : "";
                // intervallo chiuso "[min;max]" letto da csiRange.inRange; un estremo vuoto non limita
                propertiesLimits[n.Attributes["Nome"].Value] = "[" + min + ";" + max + "]";
            }
        }

        /// <summary>
        /// riapre le viste salvate con il modello (file &lt;modello&gt;.views: una riga "comando;tipo;ID")
        /// </summary>
        public void loadOpenViews()
        {
            string filename = getActiveFileName(3) + getActiveFileName(2) + ".views";
            if (!File.Exists(filename))
                return;
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] p = line.Split(';');
                int cmd, ot_type, objID;
                if (p.Length < 3 || !int.TryParse(p[0], out cmd) || !int.TryParse(p[1], out ot_type) || !int.TryParse(p[2], out objID))
                    continue;
                csiActionCommand ac = new csiActionCommand(this, this);
                ac.cmd = cmd;
                ac.ot_type = ot_type;
                ac.objID = objID;
                switchCommand(ac);
            }
        }

        #endregion
            #region "Righe dei dati"

        /// <summary>
        /// tabella del tipo, o quella con il nome indicato se il tipo non ha tabella
        /// </summary>
        private DataTable getDataTable(int ot_type, string tableName)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null && tableName != null && csiDataSet.Tables.Contains(tableName))
                t = csiDataSet.Tables[tableName];
            return t;
        }

        private csiDataRow[] dataRowsOf(int ot_type, DataTable t, string filter, string sort)
        {
            if (t == null)
                return new csiDataRow[0];
            return t.Select(convertFilter(t, filter ?? ""), sort ?? "").Select(r => new csiDataRow(r, ot_type, indexOfRow(r))).ToArray();
        }

        /// <summary>
        /// riga dell'oggetto all'indice (da 1); null se non c'e'
        /// </summary>
        public csiDataRow getCsiDataRow(int ot_type, int index)
        {
            return getCsiDataRow(ot_type, index, null);
        }

        /// <summary>
        /// riga all'indice (da 1) della tabella del tipo o di quella con il nome
        /// </summary>
        public csiDataRow getCsiDataRow(int ot_type, int index, string tableName)
        {
            DataTable t = getDataTable(ot_type, tableName);
            if (t == null || index < 1 || index > t.Rows.Count)
                return null;
            return new csiDataRow(t.Rows[index - 1], ot_type, index);
        }

        /// <summary>
        /// prima riga con campo = valore della tabella del tipo o di quella con il nome
        /// </summary>
        public csiDataRow getCsiDataRow(int ot_type, string tableName, string field, string value)
        {
            csiDataRow[] rows = dataRowsOf(ot_type, getDataTable(ot_type, tableName), makeFilter(field, value), "");
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// prima riga con campo1 = valore1 e campo2 = valore2
        /// </summary>
        public csiDataRow getCsiDataRow(int ot_type, string field1, string value1, string field2, string value2)
        {
            csiDataRow[] rows = dataRowsOf(ot_type, getDataTable(ot_type), makeFilter(field1, value1) + " AND " + makeFilter(field2, value2), "");
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// tutte le righe del tipo
        /// </summary>
        public csiDataRow[] getCsiDataRows(int ot_type)
        {
            return dataRowsOf(ot_type, getDataTable(ot_type), "", "");
        }

        /// <summary>
        /// righe con campo = valore
        /// </summary>
        public csiDataRow[] getCsiDataRows(int ot_type, string field, string value)
        {
            return dataRowsOf(ot_type, getDataTable(ot_type), makeFilter(field, value), "");
        }

        /// <summary>
        /// righe che soddisfano il filtro, nell'ordine richiesto
        /// </summary>
        public csiDataRow[] getCsiDataRowsFS(int ot_type, string filter, string sort)
        {
            return dataRowsOf(ot_type, getDataTable(ot_type), filter, sort);
        }

        #endregion
    }
}
