using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// unita' di misura del modello
        /// </summary>
        public class csiUnitsInfo
        {
            /// <summary>
            /// sistema di unita' ("SI" o tecnico)
            /// </summary>
            public string udm = "SI";
        }

        #region "Comandi"

        /// <summary>
        /// applicazione del task manager
        /// </summary>
        public csiApp app = null;

        /// <summary>
        /// prodotto installato
        /// </summary>
        public csiProductInfo product = null;

        /// <exclude />
        public handleCommandFunction handleCommand = null;
        /// <exclude />
        public handleCommandFunction handleCommandCAD = null;
        /// <exclude />
        public handleCommandFunction handleCommandGIS = null;
        /// <exclude />
        public handleCommandFunction handleCommandBridge = null;
        /// <exclude />
        public handleCommandFunction handleCommandBIM = null;

        /// <summary>
        /// cultura con cui sono scritti i numeri nel modello
        /// </summary>
        public CultureInfo csiCulture;

        /// <summary>
        /// lingua delle descrizioni ("" = lingua del programma)
        /// </summary>
        public string language = "";

        /// <summary>
        /// unita' di misura
        /// </summary>
        public csiUnitsInfo units = new csiUnitsInfo();

        /// <summary>
        /// flag di test e di debug
        /// </summary>
        public bool bTesting = false;
        /// <exclude />
        public bool bDebugMode = false;

        /// <summary>
        /// immagine dalla cartella delle immagini; un'immagine vuota se manca
        /// </summary>
        public static Bitmap getImage(string name)
        {
            string f = installPath + "\\shared\\images\\" + name + ".png";
            if (File.Exists(f))
                return new Bitmap(f);
            int size = name != null && name.EndsWith("32") ? 32 : 16;
            return new Bitmap(size, size);
        }

        /// <summary>
        /// chiave del comando con il codice action; fra comandi di pari codice quello inviato all'oggetto (bSend2obj)
        /// </summary>
        public string getCommandKey(Dictionary<string, csiActionCommand> commands, int action)
        {
            if (commands == null)
                return "";
            string key = "";
            foreach (KeyValuePair<string, csiActionCommand> kv in commands)
            {
                if (kv.Value != null && kv.Value.cmd == action)
                {
                    if (kv.Value.bSend2obj)
                        return kv.Key;
                    if (key.Equals(""))
                        key = kv.Key;
                }
            }
            return key;
        }

        /// <summary>
        /// esegue il comando con il gestore del suo gruppo: import/export, BIM, GIS, CAD, altrimenti (o se il gruppo
        /// non ha gestore) il gestore generale; un comando sia CAD che GIS va al GIS se viene dalla mappa
        /// </summary>
        public Dictionary<string, string> switchCommand(csiActionCommand ac)
        {
            if (ac.component == null)
                ac.component = this;
            handleCommandFunction h = handleCommand;
            if (ac.isActionBridge())
                h = handleCommandBridge;
            else if (ac.isActionBIM())
                h = handleCommandBIM;
            else if (ac.isActionGIS() && (!ac.isActionCAD() || ac.view is IEdsGISView || ac.sender is IEdsGISView))
                h = handleCommandGIS;
            else if (ac.isActionCAD())
                h = handleCommandCAD;
            if (h == null)
                h = handleCommand;
            if (h != null)
                return h(ac);
            return null;
        }

        /// <summary>
        /// esegue il comando dalla vista
        /// </summary>
        public Dictionary<string, string> switchCommand(IEdsView view, csiActionCommand ac)
        {
            ac.view = view;
            return switchCommand(ac);
        }

        /// <summary>
        /// esegue l'azione inviata dai form (lista, albero, editor, viste) con i comandi del task manager,
        /// poi la passa ai sotto componenti
        /// </summary>
        public virtual void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand ac = new csiActionCommand(this, sender);
            switch (action)
            {
                // "Crea" delle viste (tipo param1): l'oggetto chiede alla vista il suo inserimento grafico
                case _CSI_INSERT:
                    if (sender is IEdsDrawView)
                        getObject(param1).newGraphObject(new csiObject.csiNewObjectRequest((IEdsView)sender, getDrawObject((IEdsDrawView)sender)));
                    break;
                // nuovo oggetto del tipo param1 (con il link param3)
                case 198: ac.EditNewObject(param1, 0); break;
                case 200: ac.EditNewObjectLink(param1, 0, param3); break;
                // proprieta' dell'oggetto param1 / ID param2
                case 199: ac.EditObject(param1, param2, param3, false); break;
                // proprieta' e modifica multipla della selezione param3
                case 190: ac.ViewObjectsProperty(param3); break;
                case 178: ac.ModifyObjectsProperty(param3); break;
                // appunti: svuota, copia (tipo, ID), incolla (tipo), incolla formato (tipo, ID)
                case 181: ac.ClearClipboard(); break;
                case 192: ac.CopyClipboard(this, param1, param2); break;
                case 191: ac.PasteClipboard(this, param1); break;
                case 170: ac.PasteFormatClipboard(this, param1, param2); break;
                // lista param3 degli oggetti del tipo param1
                case 193: ac.ShowListEditor(param3, param1, false); break;
                // elemento del tipo param1 inserito nell'oggetto tipo param2 / ID param3
                case 187:
                    getObject(param1).newGraphObject(new csiObject.csiNewObjectRequest((IEdsView)sender, getObject(param2, "ID", param3)));
                    break;
            }
            foreach (ISubComponent csiSub in subComponents)
            {
                if (csiSub != null)
                    csiSub.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        /// <summary>
        /// true se il nodo dell'albero puo' essere aggiunto
        /// </summary>
        public virtual bool canAddNode(csiDataNode node)
        {
            return true;
        }

        /// <summary>
        /// comandi di esportazione
        /// </summary>
        public virtual csiMenu[] getExportTask()
        {
            return new csiMenu[0];
        }

        /// <summary>
        /// filtro dei file importabili
        /// </summary>
        public virtual string importMask()
        {
            return "";
        }

        /// <summary>
        /// lista di valori: aggiorna l'elenco con il campo degli oggetti del tipo
        /// </summary>
        public string[] fillStringList(string[] list, int ot_type, string field, bool bEmpty)
        {
            return fillStringList(list, ot_type, field, "", bEmpty);
        }

        /// <exclude />
        public string[] fillStringList(string[] list, int ot_type)
        {
            return fillStringList(list, ot_type, "Nome", "", false);
        }

        /// <exclude />
        public string[] fillStringList(string[] list, int ot_type, string field)
        {
            return fillStringList(list, ot_type, field, "", false);
        }

        /// <summary>
        /// lista di valori del campo degli oggetti che soddisfano il filtro; bEmpty aggiunge
        /// "(non assegnato)" in testa
        /// </summary>
        public string[] fillStringList(string[] list, int ot_type, string field, string filter, bool bEmpty)
        {
            List<string> v = new List<string>();
            if (bEmpty)
                v.Add("(non assegnato)");
            DataTableRows(ot_type, filter, field, v);
            return v.ToArray();
        }

        /// <summary>
        /// lista di valori del campo degli oggetti con campoFiltro = valore
        /// </summary>
        public string[] fillStringList(string[] list, int ot_type, string field, string filterField, string filterValue, bool bEmpty)
        {
            return fillStringList(list, ot_type, field, makeFilter(filterField, filterValue), bEmpty);
        }

        private void DataTableRows(int ot_type, string filter, string field, List<string> v)
        {
            System.Data.DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains(field))
                return;
            foreach (System.Data.DataRow r in selectRows(ot_type, filter, ""))
            {
                string s = Convert.ToString(r[field]);
                if (!v.Contains(s))
                    v.Add(s);
            }
        }

        /// <summary>
        /// converte il testo in numero con la cultura del modello
        /// </summary>
        public double convertToDouble(string s)
        {
            double d;
            if (double.TryParse(s, NumberStyles.Any, csiCulture, out d))
                return d;
            return 0;
        }

        /// <summary>
        /// usa la cultura del modello sul thread corrente (o torna a quella del sistema)
        /// </summary>
        public void forceCulture(bool bForce)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = bForce ? csiCulture : CultureInfo.InstalledUICulture;
        }

        /// <summary>
        /// traduzione della descrizione di una proprieta' (la descrizione se non c'e' traduzione)
        /// </summary>
        public string translateDescription(string key, string description)
        {
            return description;
        }

        /// <summary>
        /// traduzione del nome di una proprieta' (il nome se non c'e' traduzione)
        /// </summary>
        public string translateDisplayName(string key, string displayName)
        {
            return displayName;
        }

        /// <summary>
        /// chiamato quando cambia una proprieta' chiave di un oggetto
        /// </summary>
        public virtual void OnChangeProperty(int ot_type, int objID, string varname, string oldValue, string newValue)
        {
        }

        /// <summary>
        /// registra la vista tra quelle del modello e la rende attiva
        /// </summary>
        public void ActivateView(IEdsView view)
        {
            addRefView(view);
            view.ActivateView();
        }

        /// <summary>
        /// seleziona l'oggetto nelle viste CAD aperte sul modello
        /// </summary>
        public void SelectObjectInViews(int ot_type, int objID)
        {
            csiObject obj = getObject(ot_type, "ID", objID.ToString());
            if (obj == null)
                return;
            foreach (IEdsView view in views.ToArray())
            {
                if (view is IEdsCADView)
                    ((IEdsCADView)view).setObjectSel(obj);
            }
        }

        /// <summary>
        /// applica all'oggetto appena disegnato (del tipo padre dell'alias) la tipologia e il nome
        /// di default del tipo alias, e lo ridisegna nella vista
        /// </summary>
        public void updateAliasObject(int ot_type_alias, IEdsCADView cadview, int objID)
        {
            csiObjectAlias alias = getAlias(ot_type_alias);
            if (alias == null)
                return;
            csiObject obj = getObject(alias.ot_type_parent, "ID", objID.ToString());
            if (obj == null)
                return;
            csiTypeObject tObj = getTypeObject(ot_type_alias);
            if (tObj.defaultTipologia != null && !tObj.defaultTipologia.Equals(""))
                obj.setVar("Tipologia", tObj.defaultTipologia);
            if (tObj.defaultRadixName != null && !tObj.defaultRadixName.Equals(""))
                obj.setVar("Nome", getNextName(alias.ot_type_parent, tObj.defaultRadixName));
            if (cadview != null)
                cadview.RefreshView(obj);
        }

        /// <summary>
        /// pagina di aiuto della lista dell'oggetto (o, se manca, dell'oggetto)
        /// </summary>
        public void showListHelp(csiObject obj)
        {
            if (obj == null)
                return;
            string helpFilename = createHelpObject(obj, "list");
            if (!helpFilename.StartsWith("http") && !File.Exists(helpFilename))
                helpFilename = createHelpObject(obj, "object");
            if (helpFilename.StartsWith("http") || File.Exists(helpFilename))
                csiActionCommand.ShowHelp(this, csiTaskManager.mainForm, helpFilename);
        }

        /// <summary>
        /// pagina di aiuto dell'oggetto
        /// </summary>
        public string createHelpObject(csiObject obj, string mode)
        {
            return getHelpPath() + obj.objectName() + ".html";
        }

        /// <summary>
        /// unita' di misura della proprieta'
        /// </summary>
        public uSdM getPropertyFormat(csiObject obj, string varname)
        {
            return obj.getSdM(varname, 0);
        }

        /// <summary>
        /// proprieta' estesa dell'oggetto dai sotto componenti
        /// </summary>
        public string getExtendedProperty(csiObject obj, string propertyName, string parameters)
        {
            foreach (ISubComponent csiSub in subComponents)
            {
                if (csiSub != null)
                {
                    string s = csiSub.getExtendedProperty(obj, propertyName, parameters);
                    if (s != null)
                        return s;
                }
            }
            return "";
        }

        #endregion

        #region "Viste"

        /// <summary>
        /// viste aperte sul modello
        /// </summary>
        public List<IEdsView> views = new List<IEdsView>();

        /// <summary>
        /// aggiunge una vista
        /// </summary>
        public void addRefView(IEdsView view)
        {
            if (view != null && !views.Contains(view))
                views.Add(view);
        }

        /// <summary>
        /// rimuove una vista
        /// </summary>
        public void delRefView(IEdsView view)
        {
            views.Remove(view);
        }

        /// <summary>
        /// vista del tipo
        /// </summary>
        public IEdsView getView(int typeView)
        {
            foreach (IEdsView view in views)
            {
                if (view.getTypeView() == typeView)
                    return view;
            }
            return null;
        }

        /// <summary>
        /// oggetto disegnato nella vista
        /// </summary>
        public csiObject getDrawObject(IEdsDrawView view)
        {
            if (view == null)
                return null;
            return csiObjectLink.getCsiObject(this, view.getCsiObject());
        }

        /// <summary>
        /// rigenera le viste
        /// </summary>
        public void RegenViews(int typeView)
        {
            foreach (IEdsView view in views.ToArray())
            {
                if (typeView == 0 || view.getTypeView() == typeView)
                {
                    if (view is IEdsDrawView)
                        ((IEdsDrawView)view).regen();
                    else
                        view.RefreshView();
                }
            }
        }

        /// <summary>
        /// rigenera le viste dell'oggetto
        /// </summary>
        public void RegenViews(csiObject obj)
        {
            foreach (IEdsView view in views.ToArray())
                view.RefreshView(obj);
        }

        /// <summary>
        /// aggiorna le viste dell'oggetto
        /// </summary>
        public void UpdateViews(csiObject obj)
        {
            foreach (IEdsView view in views.ToArray())
                view.RefreshView(obj);
        }

        /// <summary>
        /// aggiorna tutte le viste del tipo (0 tutte)
        /// </summary>
        public void UpdateViews(int typeView)
        {
            foreach (IEdsView view in views.ToArray())
            {
                if (typeView == 0 || view.getTypeView() == typeView)
                    view.RefreshView();
            }
        }

        /// <summary>
        /// aggiorna tutte le viste dopo un cambio di stato del modello
        /// </summary>
        public void UpdateViews(componentState state) { UpdateViews(0); }

        private bool bRefreshViews = true;

        /// <summary>
        /// abilita l'aggiornamento delle viste
        /// </summary>
        public void setRefreshViews(bool b)
        {
            bRefreshViews = b;
        }

        /// <summary>
        /// aggiorna le viste dell'oggetto secondo il modo
        /// </summary>
        public void UpdateViews(csiObject obj, csiRefreshMode mode, bool bRegen)
        {
            if (!bRefreshViews)
                return;
            foreach (IEdsView view in views.ToArray())
            {
                if (bRegen && view is IEdsDrawView)
                    ((IEdsDrawView)view).regen();
                else
                    view.RefreshView(obj);
            }
        }

        #endregion

        #region "Sotto componenti e archivi"

        /// <summary>
        /// sotto componenti (il primo e' quello dell'applicazione)
        /// </summary>
        public List<ISubComponent> subComponents;

        /// <summary>
        /// archivi
        /// </summary>
        public csiComponent cmpTipologie = null;
        /// <exclude />
        public csiComponent cmpAnagrafica = null;
        /// <exclude />
        public csiComponent cmpPrezzi = null;
        /// <exclude />
        public csiComponent cmpComuni = null;
        /// <exclude />
        public csiComponent cmpTipiBase = null;
        /// <exclude />
        public csiComponent cmpTerritorio = null;

        /// <summary>
        /// modo di accesso agli archivi
        /// </summary>
        public int dbmTipologie = 0;
        /// <exclude />
        public int dbmAnagrafica = 0;
        /// <exclude />
        public int dbmPrezzi = 0;

        /// <summary>
        /// componente creato dall'ultima azione
        /// </summary>
        public csiComponent newComponent = null;

        /// <summary>
        /// true se il componente e' l'archivio del tipo ("" = un archivio qualsiasi)
        /// </summary>
        public bool isArchivio(string tipo)
        {
            return tipo.Equals("") ? !ext.Equals("") : ext.Equals(tipo);
        }

        /// <summary>
        /// archivio del tipo (null se non e' aperto)
        /// </summary>
        public csiComponent getCmpArchivio(string tipo)
        {
            if (isArchivio(tipo))
                return this;
            switch (tipo)
            {
                case "tipologie": return cmpTipologie;
                case "anagrafica": return cmpAnagrafica;
                case "prezzi": return cmpPrezzi;
                case "comuni": return cmpComuni;
                case "tipibase": return cmpTipiBase;
            }
            return null;
        }

        /// <summary>
        /// componente che contiene i dati del tipo: l'archivio se aperto, altrimenti questo
        /// </summary>
        public csiComponent getCmpBase(string tipo)
        {
            csiComponent c = getCmpArchivio(tipo);
            return c ?? this;
        }

        /// <summary>
        /// tipologia per nome, dall'archivio o dal modello
        /// </summary>
        public csiTipologia getTipologia(string nome, bool bArchivio)
        {
            csiObject o = null;
            if (bArchivio && cmpTipologie != null && cmpTipologie != this)
                o = cmpTipologie.getObject(csiType.TIPOLOGIA, "Nome", nome);
            if (o == null)
                o = getObject(csiType.TIPOLOGIA, "Nome", nome);
            return o as csiTipologia;
        }

        /// <summary>
        /// tipologia per nome
        /// </summary>
        public csiTipologia getTipologia(string nome)
        {
            return getTipologia(nome, true);
        }

        /// <summary>
        /// tipologia di default del tipo di oggetto
        /// </summary>
        public csiTipologia getDefaultTipologia(int ot_type)
        {
            csiTypeObject t = getTypeObject(ot_type);
            if (t.defaultTipologia == null || t.defaultTipologia.Equals(""))
                return null;
            return getTipologia(t.defaultTipologia, true);
        }

        /// <summary>
        /// tipo di base (materiale, sezione ...) per categoria e nome
        /// </summary>
        public csiTipo getTipo(string categoria, string nome)
        {
            csiComponent c = cmpTipiBase ?? this;
            csiObject o = c.getObjectF(getTipoType(c), makeFilter("Categoria", categoria) + " AND " + makeFilter("Nome", nome));
            return o as csiTipo;
        }

        private static int getTipoType(csiComponent c)
        {
            csiObject proto = c.getCsiObjectByName("csiTipo");
            return proto != null ? proto.csiType() : 0;
        }

        #endregion

        #region "Calcolo"

        /// <summary>
        /// avanzamento del processo in corso (0..100) e sua descrizione
        /// </summary>
        public int executeProcess = 0;
        /// <exclude />
        public string executeProcessLabel = "";
        /// <summary>
        /// avanzamento della stampa in corso (0..100) e sua descrizione
        /// </summary>
        public int printProcess = 0;
        /// <exclude />
        public string printProcessLabel = "";

        /// <summary>
        /// true se i risultati del calcolo sono validi
        /// </summary>
        public bool bCalculate = false;

        /// <summary>
        /// dati del wizard del modello
        /// </summary>
        public csiObject wizardData = null;

        /// <summary>
        /// calcolo del modello
        /// </summary>
        public virtual List<csiObjectMsgLink> calculate(int mode)
        {
            return messages;
        }

        /// <summary>
        /// processo guidato dopo la creazione del modello
        /// </summary>
        public virtual void startWorkflow()
        {
            // wizard del territorio e dell'oggetto principale dove l'applicazione li prevede per l'estensione
            foreach (csiObject obj in new csiObject[] { getTerritorio(), getMainObject() })
                if (obj != null && app.existWizard(obj.csiType(), getModelExt()))
                    csiActionCommand.ShowWizard(this, this, obj.csiType(), obj.ID);
        }

        /// <summary>
        /// prova standard del modello (test\&lt;ext&gt;.test): testo dei risultati
        /// </summary>
        public string testStandard()
        {
            clearMessages();
            calculate(0);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (csiObjectMsgLink m in messages)
                sb.Append(m.tipo.ToString() + ": " + m.msg + "\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// statistiche del campo degli oggetti: [0] numero, [1] somma, [2] media, [3] minimo, [4] massimo
        /// </summary>
        public double[] getStatisticData(int ot_type, string field)
        {
            return statistic(ot_type, field, "");
        }

        /// <summary>
        /// statistiche del campo degli oggetti che soddisfano il filtro
        /// </summary>
        public double[] getStatisticData(int ot_type, string field, string filter)
        {
            return statistic(ot_type, field, filter);
        }

        /// <summary>
        /// statistiche del campo degli oggetti con campoFiltro = valore
        /// </summary>
        public double[] getStatisticData(int ot_type, string field, string filterField, string filterValue)
        {
            return statistic(ot_type, field, makeFilter(filterField, filterValue));
        }

        /// <summary>
        /// statistiche del campo degli oggetti con due condizioni campo = valore
        /// </summary>
        public double[] getStatisticData(int ot_type, string field, string f1, string v1, string f2, string v2)
        {
            return statistic(ot_type, field, makeFilter(f1, v1) + " AND " + makeFilter(f2, v2));
        }

        /// <summary>
        /// statistiche del campo degli oggetti con tre condizioni campo = valore
        /// </summary>
        public double[] getStatisticData(int ot_type, string field, string f1, string v1, string f2, string v2, string f3, string v3)
        {
            return statistic(ot_type, field, makeFilter(f1, v1) + " AND " + makeFilter(f2, v2) + " AND " + makeFilter(f3, v3));
        }

        /// <exclude />
        public double[] getStatisticData2(int ot_type, string field)
        {
            return statistic(ot_type, field, "");
        }

        /// <exclude />
        public double[] getStatisticData2(int ot_type, string field, string filter)
        {
            return statistic(ot_type, field, filter);
        }

        /// <exclude />
        public double[] getStatisticData2(int ot_type, string field, string filterField, string filterValue)
        {
            return statistic(ot_type, field, makeFilter(filterField, filterValue));
        }

        private double[] statistic(int ot_type, string field, string filter)
        {
            double[] d = new double[5];
            System.Data.DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains(field))
                return d;
            bool bFirst = true;
            foreach (System.Data.DataRow r in selectRows(ot_type, filter, ""))
            {
                double x = 0;
                if (!r.IsNull(field))
                    double.TryParse(Convert.ToString(r[field], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out x);
                d[0]++;
                d[1] += x;
                if (bFirst || x < d[3]) d[3] = x;
                if (bFirst || x > d[4]) d[4] = x;
                bFirst = false;
            }
            if (d[0] > 0)
                d[2] = d[1] / d[0];
            return d;
        }

        #endregion

        #region "Accessi"

        /// <summary>
        /// regole di accesso per tipo
        /// </summary>
        protected Dictionary<int, List<csiObjectAccess>> accessLists = new Dictionary<int, List<csiObjectAccess>>();

        /// <summary>
        /// regole di accesso del tipo
        /// </summary>
        public List<csiObjectAccess> getAccessObject(int ot_type)
        {
            List<csiObjectAccess> v;
            if (accessLists.TryGetValue(ot_type, out v))
                return v;
            return new List<csiObjectAccess>();
        }

        /// <summary>
        /// regole di accesso del tipo (null se non ce ne sono)
        /// </summary>
        public List<csiObjectAccess> getAccessList(int ot_type)
        {
            List<csiObjectAccess> v;
            if (accessLists.TryGetValue(ot_type, out v))
                return v;
            if (ot_type > 0)
            {
                v = new List<csiObjectAccess>();
                accessLists[ot_type] = v;
                return v;
            }
            return null;
        }

        /// <summary>
        /// regola di accesso del figlio nel tipo
        /// </summary>
        public csiObjectAccess getAccessChildObject(int ot_type, int ot_type_child)
        {
            foreach (csiObjectAccess a in getAccessObject(ot_type))
            {
                if (a.ot_type == ot_type_child)
                    return a;
            }
            return null;
        }

        /// <summary>
        /// aggiunge la regola alla lista se non c'e' gia' una regola per lo stesso tipo
        /// </summary>
        public void checkObjectAccessList(List<csiObjectAccess> list, csiObjectAccess access)
        {
            foreach (csiObjectAccess a in list)
            {
                if (a.ot_type == access.ot_type)
                    return;
            }
            list.Add(access);
        }

        /// <summary>
        /// assegna la lista di regole al tipo
        /// </summary>
        public void checkAccessList(int ot_type, List<csiObjectAccess> list)
        {
            accessLists[ot_type] = list;
        }

        private bool bSyncronize = true;
        private Dictionary<int, bool> syncronizeTables = new Dictionary<int, bool>();

        /// <summary>
        /// sincronizzazione di tutte le tabelle con le viste
        /// </summary>
        public void setSyncronize(bool b)
        {
            bSyncronize = b;
        }

        /// <summary>
        /// sincronizzazione della tabella del tipo
        /// </summary>
        public void setSyncronizeTable(int ot_type, bool b)
        {
            syncronizeTables[ot_type] = b;
        }

        /// <summary>
        /// sincronizza la tabella del tipo con le viste
        /// </summary>
        public void syncronizeTable(int ot_type, bool bSync, bool bForce)
        {
            bool b;
            if (!syncronizeTables.TryGetValue(ot_type, out b))
                b = bSyncronize;
            if (!bForce && !b)
                return;
            syncronizeTables[ot_type] = bSync;
            if (bSync)
                RegenViews(0);
        }

        /// <summary>
        /// schema delle proprieta' estese
        /// </summary>
        public string accessSchema = "";

        /// <summary>
        /// inizializza lo schema delle proprieta' estese
        /// </summary>
        public virtual void initializeAccessSchema(string schema)
        {
            accessSchema = schema;
            foreach (ISubComponent csiSub in subComponents)
            {
                if (csiSub != null)
                    csiSub.initializeAccessSchema();
            }
        }

        #endregion
    }
}
