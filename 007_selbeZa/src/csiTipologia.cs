/*
 * Manages element types (tipologie) as persistent objects of a csiComponent. Each property reads
 * and writes a named variable through getVar/setVar, while static lists shared by every instance
 * supply the drop-down choices in the property grid. Construction with an index runs init, which
 * loads the element dictionary once, reloads the geometry lists for the current element and
 * refreshes the category list; setDefault then copies the component's object of this type and
 * fills empty fields. Geometry is stored as semicolon-separated shape strings that Forma2D and
 * Forma3D parse, and Volume, Superficie and draw derive their results from those strings. Commands
 * built by getCommands are resolved back to a title in ExecuteAction, and loadExternalData and
 * saveExternalData move types to and from ArchivioTipologie XML files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Security;
using System.Threading;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// Classe che eredita csiObject
    /// Permette di gestire le tipologie di elementi
    /// </summary>
    public class csiTipologia : csiObject
    {


        public static bool bDisegna3D = false;
        /// <summary>
        /// Units offered for Udm by objStringConverter; because that converter marks its values
        /// exclusive, the property grid accepts only entries from this array.
        /// </summary>
        public static string[] _ListofUdm = new string[] { "cad", "mc", "mq", "ml", "kg", "ton", "q", "litri", "h", "km" };
        /// <summary>
        /// Stays null until init fills it from the Descrizione of the category objects; being
        /// static, it is shared by every instance and rebuilt each time any instance initialises.
        /// </summary>
        public static string[] _ListofCategorie = null;
        public static string _defaultFilter = "";
        /// <summary>
        /// Default geometry kinds, replaced by loadGeometrie with the element's own list. Being
        /// static, the list reflects whichever element was loaded last, and both the TipoGeometria
        /// fallback and the hide rule in getHideProperties read it.
        /// </summary>
        public static string[] _ListofTipoGeometria = new string[] { "Solido semplice", "Solido estruso" };
        /// <summary>
        /// Default 3D shapes; loadGeometrie replaces them with the keys of the element's forme3D
        /// dictionary when it has one.
        /// </summary>
        public static string[] _ListofForme3D = new string[] { "Cubo", "Cilindro", "Sfera" };
        /// <summary>
        /// Default 2D shape list with a single placeholder; loadGeometrie replaces it with the keys
        /// of the element's forme2D dictionary.
        /// </summary>
        public static string[] _ListofForme2D = new string[] { "(non assegnato)" };
        public static string[] _ListofRisks = null;
        /// <summary>
        /// Cache for the Immagine property; filled on the first read that finds a matching jpg and
        /// replaced by the setter.
        /// </summary>
        private Image _image = null;
        //carica le informazioni geometriche
        public point3D[] coords = null;
        //definisce il tipo di oggetto appiccicato in funzione del tipo di elemento
        public static Dictionary<string, TipoElemento> elementi = null;


        #region Costructors
        /// <summary>
        ///     costructer
        /// </summary>
        /// <param name="component"></param>		
        public csiTipologia(csiComponent component) : base(component, 0)
        {

        }
        /// <summary>
        /// Unlike the one-argument constructor, this one runs init, so coords, the shared category
        /// list and the geometry lists are ready before the object is used; add and the import path
        /// use the one-argument form and call createDataRow and setDefault themselves.
        /// </summary>
        public csiTipologia(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiTipologia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }
        #endregion

        #region SetDefault
        /// <summary>
        ///     imposta il default dell'oggetto
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Starts the new type from the object the component returns for this type, copying the
            // fields handled by copyFrom; that object must be a csiTipologia or the cast in
            // copyFrom throws.
            copyFrom(component.getObject(csiType()));
            // Only empty values are replaced, so a name or category copied above is kept; the
            // generated name comes from component.getNextName with the prefix "Tipo".
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "Tipo");
            if (Categoria.Equals("")) Categoria = "(non assegnato)";
            // A zero extrusion length would make the volume of an extruded solid zero, since
            // getVolume multiplies the section area by it, so a new type starts from 1.
            if (Lunghezza_estrusione == 0) Lunghezza_estrusione = 1;
            //persistenti
            setVar("Utilizzata", false);
            // Picks the first key the dictionary enumerates as the default element and stops at
            // once through break. The value goes through setVar, not through the Elemento
            // property, so onChangeElemento is not run here; with no elements loaded, Elemento
            // keeps its previous value.
            if (elementi != null)
                if (elementi.Count > 0)
                {
                    foreach (string s in elementi.Keys)
                    {
                        setVar("Elemento", s);
                        break;
                    }
                }
        }
        #endregion

        #region Init
        /// <summary>
        ///     inizializza
        /// </summary>
        public static void initTypes()
        {
                // The element dictionary is loaded only while it is null; later calls keep the
                // existing one, so the source is read at most once unless elementi is set back to
                // null.
                if (elementi == null) 
                    elementi = csiComponent.loadTipologie();

        }
        public override void init()
        {
                // Order matters here: the element dictionary must be present before
                // onChangeElemento, because getElemento returns null while elementi is null and
                // loadGeometrie would then leave the geometry lists untouched.
                base.init();
                if (elementi == null) 
                    initTypes();

                    // Reads the stored point list with argument 0; getSuperficie reloads it the
                    // same way for polygonal sections instead of using this field.
                    coords = loadCoords(0);
                    // Rebuilds the shared category list from the Descrizione field of the category
                    // objects, passing the current array in; since this runs on every init, every
                    // instance sees the most recent categories.
                    _ListofCategorie = component.fillStringList(_ListofCategorie, (int)csiy.CATEGORIA_TIPOLOGIA, "Descrizione",false);
                    onChangeElemento();
        }
        #endregion

        #region Overrides
        /// <summary>
        ///     proprietà da nascondere
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {

            // Collects the property names the grid should hide. Tipologie and Forma2D_desc are
            // always hidden, then the fields of the geometry kind not in use. Example:
            // TipoGeometria "Solido semplice" hides Lunghezza_estrusione and Forma2D and leaves
            // Forma3D visible; "Solido estruso" hides Forma3D instead.
            List<string> list = new List<string>();
            list.AddRange(new string[] { "Tipologie", "Forma2D_desc" });
            if (TipoGeometria.Equals("Solido semplice")) list.AddRange(new string[] { "Lunghezza_estrusione", "Forma2D" });
            if (TipoGeometria.Equals("Solido estruso")) list.AddRange(new string[] { "Forma3D" });
            // When the current element allows one geometry kind or none, there is nothing to
            // choose, so the selector itself is hidden as well.
            if (_ListofTipoGeometria.Length <= 1) list.Add("TipoGeometria");
            return list.ToArray();
        }

        /// <summary>
        /// The format depends on which of Nome, Modello and Marca are set. Example: Nome "T1",
        /// Descrizione "Trave", Modello "M2" and empty Marca give "T1: Trave [M2]"; with Marca "X"
        /// as well, "T1: Trave [X:M2]". Whatever the other fields hold, an empty Nome gives "(non
        /// assegnato)".
        /// </summary>
        public override string ToString()
        {
            if (!Marca.Equals("") && !Modello.Equals("") && !Nome.Equals(""))
                return Nome + ": " + Descrizione + " [" + Marca + ":" + Modello + "]";
            else if (!Modello.Equals("") && !Nome.Equals(""))
                return Nome + ": " + Descrizione + " [" + Modello + "]";
            else if (!Nome.Equals(""))
                return Nome + ": " + Descrizione;
            else
                return "(non assegnato)";
        }
        public override bool hasExtrasProps()
        {
            return true;
        }
        public override string getDefaultImportDataFolder(int mode)
        {
            // The folder name is appended to the models path with no separator added between them.
            return component.getModelsPath() + "tipologie";
        }

        /// <summary>
        /// Import and export are both enabled for every mode; the filters built by
        /// getFilterImportData and getFilterExportData restrict the choice to xml files.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string objectName()
        {
            return "Tipologia";
        }

        public override string objectListName()
        {
            return "Tipologie";
        }

        public override int csiType()
        {
            return ((int)csiy.TIPOLOGIA);
        }
        public override int csiParent()
        {
            return ((int)csiy.CATEGORIA_TIPOLOGIA);
        }
        /// <summary>
        /// Ties a type to its category: the type's Categoria value must equal the Descrizione of a
        /// CATEGORIA_TIPOLOGIA object. This is the same pair that the RefKey on Categoria and the
        /// lookups in getCategory use.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }
        /// <summary>
        /// Returns the categories shown under a parent object. Outside archive mode it filters the
        /// parent's component by the parent's Elemento, and falls back to the parent's objectName
        /// when Elemento is empty. In archive mode it queries the shared archive cmpTipologie with
        /// the Elemento as stored, and returns null when no archive is loaded.
        /// </summary>
        public override object[] getClassObjects(object parentObj, bool bArchivio)
        {
            csiComponent c = ((csiObject)parentObj).component;
            if (!bArchivio)
            {
                string elemento_tipo = ((csiObject)parentObj).getVarS("Elemento");
                if (elemento_tipo.Equals("")) elemento_tipo = ((csiObject)parentObj).objectName();
                return c.getObjects((int)csiy.CATEGORIA_TIPOLOGIA, "Elemento", elemento_tipo, false);
            }
            else
            {
                if (!object.Equals(component.cmpTipologie, null))
                    return c.cmpTipologie.getObjects((int)csiy.CATEGORIA_TIPOLOGIA, "Elemento", ((csiObject)parentObj).getVarS("Elemento"), false);
                else return null;
            }
        }
        public override int getIcon(int mode)
        {
            return 159;
        }
        public override string getPropKeyName()
        {
            // Nome is the key property; getCheck refuses a type whose Nome is empty.
            return "Nome";
        }
        public override string getPropertyDescription(string propname, string description)
        {
            // Only Forma2D gets a description that names the current element, so Elemento "Trave"
            // gives "Forma2D del Trave"; every other property keeps the description passed in.
            if (propname.Equals("Forma2D"))
            {
                return "Forma2D del " + Elemento;
            }
            return description;
        }
        public override string getViewName(csiDrawMode mode)
        {
            // Joins the active tipologie and prezziario file names with ".Tipologia" and a suffix
            // for the draw mode. Example: active names "A" and "B" with drawmode 1 give
            // "AB.Tipologia.3D.dwg", and drawmode 0 gives "AB.Tipologia.dwg"; any other draw mode
            // gets an empty name.
            if (mode.drawmode == 0)
                return component.getActiveFileName((int)csiy.ACTIVE_FILE_TIPOLOGIE) + component.getActiveFileName((int)csiy.ACTIVE_FILE_PREZZIARIO) + "." + objectName() + ".dwg";
            else if (mode.drawmode == 1)
                return component.getActiveFileName((int)csiy.ACTIVE_FILE_TIPOLOGIE) + component.getActiveFileName((int)csiy.ACTIVE_FILE_PREZZIARIO) + "." + objectName() + ".3D.dwg";
            else return "";
        }

        public override object getViewOptionObject(IEdsView view)
        {
            // Only data-preview-edit views get a ViewOption. draw casts mode.viewObjectOptions to
            // that type and skips the grid settings when it is null.
            if (view.getTypeView() == ((int)csiy.VIEW_TYPE_DATA_PREVIEW_EDIT))
                return new ViewOption(component, this);
            else return null;

        }
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException when csiObj is not a csiTipologia. Parametri,
            // Tags, Normativa, Certificazioni and WebLink are not copied.
            csiTipologia obj = (csiTipologia)csiObj;
            Nome = obj.Nome;
            Categoria = obj.Categoria;
            // Assigning Elemento through its property runs onChangeElemento, which reloads the
            // shared geometry lists and may reset TipoGeometria. TipoGeometria is assigned further
            // down, so the source's geometry kind is the one that remains.
            Elemento = obj.Elemento;
            Descrizione = obj.Descrizione;
            Udm = obj.Udm;
            Costo = obj.Costo;
            Peso = obj.Peso;
            Marca = obj.Marca;
            Modello = obj.Modello;
            TipoGeometria = obj.TipoGeometria;
            //Attributi specifici
            setVar("Forma2D",obj.getVarS("Forma2D"));
            setVar("Forma3D", obj.getVarS("Forma3D"));
        }
        public override string getName()
        {
            // Builds a colon-joined name from whichever parts are set. Example: Marca "X", Modello
            // "M" and Nome "T" give "X:M:T"; without Marca the result is "M:T"; with only Nome it
            // is "T". An empty Nome falls back to the ID as text.
            if (!Marca.Equals("") && !Modello.Equals("") && !Nome.Equals(""))
                return Marca + ":" + Modello + ":" + Nome;
            if (!Modello.Equals("") && !Nome.Equals(""))
                return Modello + ":" + Nome;
            else if (!Nome.Equals(""))
                return Nome;
            else return ID.ToString();
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a Marca/Modello/Nome triple the component already holds is refused. In
            // every mode an empty Nome fails. The duplicate test comes first and short-circuits,
            // so on insert its message wins over the empty-name message.
            if (mode == checkMode.insert && component.checkTipologia(Marca, Modello, Nome))
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the generic-variables mode of a GENERIC command is changed: its columns are set
            // as a semicolon list. Every other command is returned as received.
            if (ac.cmd == (int)csiActionCommand.ACTIONS.GENERIC)
            {
                if (ac.mode == (int)csiActionCommand.ACTIONS.GENERIC_VARS)
                    ac.columns = "Nome;Categoria;Descrizione;Elemento";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Builds the menu keyed by title, so titles must be unique: Dictionary.Add throws on a
            // repeated key, and that includes a wizard whose title matches a built-in one.
            // ExecuteAction calls this method again, turns the action number back into a title
            // through component.getCommandKey, and branches on that title.
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.ACTIONS.EDIT;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = (int)csiy.ICON_EDIT;
            ac.bCADView = true;
            ac.bDataListView = true;
            dic.Add(ac.title, ac);
            // Disegna, the 2D section view, is offered only for extruded solids; draw likewise
            // produces 2D output only when TipoGeometria is "Solido estruso".
            if (TipoGeometria.Equals("Solido estruso"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.ACTIONS.ACTIVATE_VIEW;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Disegna";
                ac.icon = (int)csiy.ICON_SEZIONE;
                ac.bDataEditView = true;
                ac.bRefreshView = true;
                ac.bZoomExtend = true;
                ac.bDataListView = true;
                dic.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.ACTIONS.ACTIVATE_VIEW;
            ac.ot_type = csiType(); ;
            ac.objID = ID;
            // drawmode 1 asks for the 3D view, for which getViewName returns the ".3D.dwg" name.
            ac.drawmode = 1;
            ac.title = "Disegna 3D";
            ac.icon = (int)csiy.ICON_3DARC;
            ac.bDataEditView = true;
            ac.bRefreshView = true;
            ac.bZoomExtend = true;
            dic.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.ACTIONS.PRINT;
            ac.ot_type = csiType(); ;
            ac.objID = ID;
            ac.title = "Stampa";
            dic.Add(ac.title, ac);
            // Definisci parametri appears only when Parametri has at least one entry. That
            // requires the element to declare parameters for the current shape, because the
            // Parametri getter rebuilds its text from that declaration.
            int var = getNumParameters();
            if (var > 0)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.ACTIONS.EDIT_PARAMETERS;
                ac.ot_type = csiType(); ;
                ac.objID = ID;
                ac.title = "Definisci parametri";
                ac.icon = (int)csiy.ICON_AVVIO_PROGETTO;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                dic.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.ACTIONS.GENERIC;
            // Category editing targets CATEGORIA_TIPOLOGIA rather than this type and runs as a
            // list action that needs no object.
            ac.ot_type = (int)csiy.CATEGORIA_TIPOLOGIA;
            ac.title = "Definisci categorie";
            ac.icon = (int)csiy.ICON_COMPONENTE;
            ac.bDataListView = true;
            ac.bDataTreeView = false;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            dic.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.ACTIONS.POSITIVE_CHECK;
            ac.ot_type = csiType(); ;
            ac.objID = ID;
            ac.title = "Visualizza immagine";
            // Image lookup in the etc folder, in this order: "<Nome>.jpg", then
            // "<Categoria>.<Forma2D type>.jpg", then "<Categoria>.jpg". Example: Nome "T1",
            // Categoria "Travi" and shape "Rettangolare" check T1.jpg, then
            // Travi.Rettangolare.jpg, then Travi.jpg. When none exists, the fallback path fails
            // the Exists test below and the command is left out.
            if (File.Exists(component.getEtcPath() + Nome + ".jpg"))
                ac.filename = component.getEtcPath() + Nome + ".jpg";
            else if (Forma2D != null && File.Exists(component.getEtcPath() + Categoria + "." + Forma2D.Tipo + ".jpg"))
                ac.filename = component.getEtcPath() + Categoria + "." + Forma2D.Tipo + ".jpg";
            else if (File.Exists(component.getEtcPath() + Categoria + ".jpg"))
                ac.filename = component.getEtcPath() + Categoria + ".jpg";
            else
                ac.filename = component.getEtcPath() + Nome + ".jpg";
            if (File.Exists(ac.filename)) dic.Add(ac.title, ac);
            // Import is offered only when the component is not the archive itself and a shared
            // archive is loaded. Its cmd is dic.Count + 1, one past the number of entries already
            // added, and it is registered with objID 0.
            if (!component.isArchivio("") && component.cmpTipologie != null)
            {
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = dic.Count + 1;
                ac.bDataListView = true;
                ac.icon = (int)csiy.ICON_DATI;
                ac.ot_type = csiType(); ;
                ac.objID = 0;
                ac.title = "Importa da archivio condiviso";
                ac.bRefreshView = false;
                ac.bNoObjAction = true;
                dic.Add(ac.title, ac);
            }
            // Each registered wizard adds a command titled with the wizard's title; ExecuteAction
            // finds the wizard again by comparing titles and then calls its create method.
            foreach (csiWizardTipologia w in component.wizTipologie)
            {
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = dic.Count + 1;
                ac.bDataListView = true;
                ac.icon = w.icon;
                ac.title = w.title;
                ac.bRefreshView = false;
                dic.Add(ac.title, ac);
            }
            //solo rischi
            if (getExt().Equals("pos"))
            {
                // Visualizza Rischi is added only when getExt() returns "pos". ExecuteAction
                // recognises it by the text "Rischi" in the title.
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = dic.Count + 1;
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = (int)csiy.ICON_ALERT;
                ac.ot_type = csiType(); ;
                ac.objID = ID;
                ac.title = "Visualizza Rischi";
                ac.bRefreshView = true;
                dic.Add(ac.title, ac);
            }
            return dic;
        }

        /// <summary>
        ///     eseguir un comando dell'elemento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Resolves the action number to a title through a freshly built command dictionary,
            // then dispatches on the title text: a title containing "Rischi", a title starting
            // with "Importa", a wizard title, and otherwise the base class. The first test matches
            // a substring, so any title containing "Rischi" takes that branch.
            string keyName = component.getCommandKey(getCommands(), action);
            if (keyName.Contains("Rischi"))
            {
                string doc = "";
                // The risk document is <sicurezza path><Nome>.doc. It is passed through
                // printTemplate and opened in the document editor only when both the source file
                // and the produced file exist; in every case true is returned and the base handler
                // is skipped.
                doc = getRischioPath();
                if (!doc.Equals("") && File.Exists(doc))
                {
                    doc = printTemplate(doc, (int)csiy.PRINT_GENERIC);
                    if (File.Exists(doc))
                    {
                        csiActionCommand ac1 = new csiActionCommand(component, this);
                        ac1.ShowDocumentEditor(doc,false);
                    }
                }
                return true;
            }
            if (keyName.StartsWith("Importa"))
            {
                if (component.cmpTipologie != null)
                {
                    // The user picks a type from the shared archive. Only a selection whose index
                    // is above INDEXED_PROJECT_COMPONENT is imported, and closing the picker
                    // yields null, which imports nothing.
                    csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this,
                        "Seleziona riga e doppio click per accettare. Chiudi finestra per annullare", (int)csiy.TIPOLOGIA, "", true);
                    if (!object.Equals(tipologia, null) && tipologia.index > (int)csiy.INDEXED_PROJECT_COMPONENT)
                    {
                        try
                        {
                            string newname = csiActionCommand.getInputString(component, this, "Rinomina", tipologia.Nome);
                            // The category is looked up both in the archive (refcat) and in this
                            // project (newcat). When the archive has it and the project does not,
                            // a category is created and copied from the archive, so the imported
                            // type's Categoria resolves locally.
                            csiCategoriaTipologia refcat = (csiCategoriaTipologia)component.cmpTipologie.getObject(
                                (int)csiy.CATEGORIA_TIPOLOGIA, "Descrizione", tipologia.Categoria);
                            csiCategoriaTipologia newcat = (csiCategoriaTipologia)component.getObject(
                                (int)csiy.CATEGORIA_TIPOLOGIA, "Descrizione", tipologia.Categoria);
                            // The new type is built in the same order as add: data row, then
                            // defaults, then copyFrom, so the archive values override the
                            // defaults. After that the name is replaced by the one entered in the
                            // rename prompt.
                            csiTipologia newtipo = new csiTipologia(component);
                            newtipo.createDataRow();
                            newtipo.setDefault();
                            newtipo.copyFrom(tipologia);
                            newtipo.Nome = newname;
                            component.addNewObject(newtipo);
                            if (refcat != null && newcat == null)
                            {
                                newcat = new csiCategoriaTipologia(component);
                                newcat.createDataRow();
                                newcat.setDefault();
                                component.addNewObject(newcat);
                                newcat.copyFrom(refcat);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure anywhere in the rename, lookup or creation steps is shown
                            // as a message instead of propagating; objects already added before
                            // the failure stay in the component.
                            csiActionCommand.ShowMessage(component, this, "Impossibile importare la tipologia: " + e.Message);
                        }
                    }
                }
            }
            foreach (csiWizardTipologia w in component.wizTipologie)
            {
                if (keyName.Equals(w.title))
                {
                    // A wizard that returns null is reported as cancelled. Either way true is
                    // returned once a title matches, so the base handler is not reached.
                    csiTipologia newtipo = w.create(component);
                    if (newtipo == null)
                        csiActionCommand.ShowMessage(component, this, "Comando annullato");
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// aggiorna le geometrie al cambio dell'elemento
        /// </summary>
        private void onChangeElemento()
        {
            // Runs from init and from the Elemento setter. When Elemento has no entry in the
            // dictionary, getElemento returns null and loadGeometrie leaves the shared lists as
            // they are.
            loadGeometrie(getElemento());
        }

        #region ObjectOperation
        /// <summary>
        /// convertitore per la proprietà string
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Standard values are both supported and exclusive, so the property grid shows a
            /// drop-down and accepts only the listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Selects the list by property name each time the drop-down opens, so changes made
                // to the static lists by loadGeometrie or init appear without rebuilding the
                // converter. Properties not named here get null.
                if (context.PropertyDescriptor.Name.Equals("Forma2D")) return new StandardValuesCollection(_ListofForme2D);
                else if (context.PropertyDescriptor.Name.Equals("TipoGeometria")) return new StandardValuesCollection(_ListofTipoGeometria);
                else if (context.PropertyDescriptor.Name.Equals("Forma3D")) return new StandardValuesCollection(_ListofForme3D);
                else if (context.PropertyDescriptor.Name.Equals("Elemento")) return new StandardValuesCollection(elementi.Keys);
                else if (context.PropertyDescriptor.Name.Equals("Categoria")) return new StandardValuesCollection(_ListofCategorie);
                else if (context.PropertyDescriptor.Name.Equals("Udm")) return new StandardValuesCollection(_ListofUdm);
                else
                    return null;
            }
        }

        /// <summary>
        /// opzioni di visualizzazione della tipologia
        /// </summary>
        public class ViewOption
        {
            private csiComponent component = null;
            private csiTipologia tipologia = null;
            /// <summary>
            /// Grid settings for the data preview; draw reads bGrid, and both grid spacings start
            /// at 50.
            /// </summary>
            public bool _bGrid = false;
            public double _gridSpaceX = 50;
            public double _gridSpaceY = 50;

            public ViewOption(csiComponent component, csiTipologia tipologia)
            {
                this.component = component;
                this.tipologia = tipologia;
            }
            public bool bGrid
            {
                get { return _bGrid; }
                set { _bGrid = value; }
            }
            public double gridSpaceX
            {
                get { return _gridSpaceX; }
                set { _gridSpaceX = value; }
            }
            public double gridSpaceY
            {
                get { return _gridSpaceY; }
                set { _gridSpaceY = value; }
            }
        }

        /// <summary>
        /// Parse tipologia
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Name"></param>
        /// <param name="Descrizione"></param>
        /// <param name="Elemento"></param>
        /// <param name="Categoria"></param>
        /// <param name="Forma"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="D"></param>
        /// <param name="Spessore"></param>
        /// <returns></returns>
        public static csiTipologia add(csiComponent component, string Name, string Descrizione, string Elemento, string Categoria, string Forma, double B, double H, double D, double Spessore)
        {
            csiTipologia tipo = new csiTipologia(component);
            tipo.createDataRow();
            // Defaults run before any field is set, so each value given here overrides the copied
            // template. Nome is set only when no existing type already uses that name; otherwise
            // the generated name from setDefault stays.
            tipo.setDefault();
            if (object.Equals(component.getObject(tipo.csiType(), "Nome", Name), null))
                tipo.Nome = Name;
            // Setting Elemento through the property reloads the shared geometry lists for that
            // element, as in any other assignment of the property.
            tipo.Elemento = Elemento;
            tipo.Descrizione = Descrizione;
            tipo.Categoria = Categoria;
            // Only Forma "Circolare" produces a shape. It is stored as "Circolare
            // cava;<D>;<Spessore>", with both numbers formatted by ExtConvert.ToString.
            if (Forma.Equals("Circolare"))
                tipo.setVar("Forma2D", "Circolare cava;" + ExtConvert.ToString(D) + ";" + ExtConvert.ToString(Spessore));
            component.addNewObject(tipo);
            return tipo;
        }
        /// <summary>
        /// controlla l'operazione
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // The default returns an empty string for every operation; derived classes can
            // override it.
            return "";
        }

        #endregion

        #region AttibutiCalcolati
        /// <summary>
        /// restituisce l'unita di misura dell'oggetto
        /// </summary>
        /// <returns></returns>
        public uSdM_L getUnit()
        {
            // Centimetres are the unit in which draw asks every shape for its sizes.
            return uSdM_L.cm;
        }

        public bool bViewOrigin()
        {
            return false;
        }

        /// <summary>
        /// calcola il volume dell'articolo
        /// </summary>
        /// <returns></returns>
        public double getVolume()
        {
            // Computes the volume from the stored geometry. For simple solids a cube is
            // Lunghezza×Larghezza×Altezza and a cylinder is π·r²·Altezza; for an extruded solid it
            // is the section area times Lunghezza_estrusione. Example: a cylinder with radius 0.5
            // and height 2 gives about 1.571; a 0.3×0.5 rectangular section extruded by 4 gives
            // 0.6. Other shapes, including Sfera, give 0.
            double volume = 0;
            if (TipoGeometria.Equals("Solido semplice"))
            {
                if (Forma3D.Tipo.Equals("Cubo"))
                    volume = Forma3D.Lunghezza * Forma3D.Larghezza * Forma3D.Altezza;
                else if (Forma3D.Tipo.Equals("Cilindro"))
                    volume = Math.PI * Forma3D.Raggio * Forma3D.Raggio * Forma3D.Altezza;
            }
            else if (TipoGeometria.Equals("Solido estruso"))
            {
                volume = getSuperficie() * Lunghezza_estrusione;
            }
            return volume;
        }
        /// <summary>
        /// calcola la superficie dell'oggetto
        /// </summary>
        /// <returns></returns>
        public double getSuperficie()
        {
            // Computes the plan (XY) area. For simple solids it is the cube footprint or the
            // circle of the cylinder's radius; for extruded solids it is the section area chosen
            // by the prefix of Forma2D.Tipo. Prefix matching means "Rettangolare aperta" and
            // "Scatolare con fondello ..." use Lunghezza×Larghezza, and a circular diameter of 0.4
            // gives π·0.16/4 ≈ 0.1257.
            double superficie = 0;
            if (TipoGeometria.Equals("Solido semplice"))
            {
                if (Forma3D.Tipo.Equals("Cubo"))
                    superficie = Forma3D.Lunghezza * Forma3D.Larghezza;
                else if (Forma3D.Tipo.Equals("Cilindro"))
                    superficie = Math.PI * Forma3D.Raggio * Forma3D.Raggio;

            }
            else if (TipoGeometria.Equals("Solido estruso"))
            {
                if (Forma2D.Tipo.StartsWith("Rettangolare") || Forma2D.Tipo.StartsWith("Scatolare"))
                    superficie = Forma2D.Lunghezza * Forma2D.Larghezza;
                else if (Forma2D.Tipo.StartsWith("Circolare"))
                    superficie = Math.PI * Forma2D.Diametro * Forma2D.Diametro / 4;
                else if (Forma2D.Tipo.StartsWith("Poligonale"))
                    superficie = geometry.calcArea(loadCoords(0), 0.01);
            }
            return superficie;
        }

        /// <summary>
        /// calcola il percorso del file dei rischi
        /// </summary>
        /// <returns></returns>
        public string getRischioPath()
        {
            string s = "";
            // Example: Nome "T1" gives "<sicurezza path>T1.doc". ExecuteAction checks that this
            // file exists before it opens it.
            s = component.getSicurezzaPath("") + Nome + ".doc";
            return s;
        }
        #endregion
        public csiCategoriaTipologia getCategory()
        {
            // Looks in the project first and falls back to the shared archive. The result is null
            // when neither has a category with that Descrizione, or when no archive is loaded and
            // the project lacks it.
            csiCategoriaTipologia categoria = (csiCategoriaTipologia)component.getObject((int)csiy.CATEGORIA_TIPOLOGIA, "Descrizione", Categoria);
            if (object.Equals(categoria, null) && !object.Equals(component.cmpTipologie, null))
                categoria = (csiCategoriaTipologia)component.cmpTipologie.getObject((int)csiy.CATEGORIA_TIPOLOGIA, "Descrizione", Categoria);
            return categoria;
        }
        
        /// <summary>
        /// restituisce il tipo dell'elemento per il template
        /// </summary>
        /// <returns></returns>
        public TipoElemento getElemento()
        {
            TipoElemento tipoelemento = null;
            // Returns null when the dictionary is not loaded, Elemento is empty, or the key is
            // missing, because TryGetValue leaves the out value null in that case.
            if (elementi != null && !object.Equals(Elemento,null) && !Elemento.Equals(""))
                elementi.TryGetValue(Elemento, out tipoelemento);
            return tipoelemento;
        }
        public double getShapeParameter(string key)
        {
            // Reads the stored variable named key directly as a number, unlike getParameter, which
            // parses the Parametri list.
            return getVarD(key);
        }
        /// <summary>
        /// carica le geometrie associate al tipo di elemento
        /// </summary>
        /// <param name="elemento"></param>
        public void loadGeometrie(TipoElemento elemento)
        {
            // Overwrites the shared static lists with the element's allowed geometry kinds, taken
            // from its semicolon list in solidi, and with the keys of its 2D and 3D shape
            // dictionaries. Example: solidi "Solido estruso" leaves one kind, and
            // getHideProperties then hides the selector. A list the element does not define keeps
            // its previous contents, which may come from another element.
            if (elemento != null)
            {
                if (!elemento.solidi.Equals(""))
                {
                    string[] parts = elemento.solidi.Split(';');
                    _ListofTipoGeometria = new string[parts.Length];
                    for (int k = 1; k <= parts.Length; k++)
                        _ListofTipoGeometria[k - 1] = parts[k - 1];
                }
                if (elemento.forme3D != null)
                {
                    _ListofForme3D = (new List<string>(elemento.forme3D.Keys)).ToArray();
                }
                if (elemento.forme2D != null)
                {
                    _ListofForme2D = (new List<string>(elemento.forme2D.Keys)).ToArray();
                }
                // TipoGeometria is reset to the first allowed kind only when the element does not
                // allow the stored one, so a reopened type keeps its kind.
                if (_ListofTipoGeometria != null && _ListofTipoGeometria.Length > 0 && Array.IndexOf(_ListofTipoGeometria, TipoGeometria) < 0)
                    TipoGeometria = _ListofTipoGeometria[0];
            }
        }
        /// <summary>
        /// restituische l'elenco delle forme 2d
        /// </summary>
        /// <returns></returns>
        public string[] loadForme2D()
        {
            // Returns the shared array itself, so a change made by the caller is seen by every
            // instance.
            return _ListofForme2D;
        }
        /// <summary>
        /// resistuisce l'elenco delle forme 3d
        /// </summary>
        /// <returns></returns>
        public string[] loadForme3D()
        {
            return _ListofForme3D;
        }
        public int getNumParameters()
        {
            // An empty Parametri splits into one empty entry, which is reported as 0. Example:
            // "B=1;H=2" gives 2.
            string[] parts = Parametri.Split(';');
            if (parts != null && parts.Length > 0 && !parts[0].Equals(""))
                return parts.Length;
            else return 0;
         }
        public double getParameter(string key)
        {
            // Returns the value of the first "key=value" entry for key; entries without exactly
            // one '=' are skipped. A non-empty value is parsed with double.TryParse in the current
            // culture and gives 0 when parsing fails. An empty value falls back to the Default of
            // the csiParametro with the same Nome, or 0 if there is none. Example: "B=0.3;H="
            // gives 0.3 for B and the parameter default for H.
            string[] parts = Parametri.Split(';');
            for (int k = 1; k <= parts.Length; k++)
            {
                string keyvalue = parts[k - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                    {
                        double val = 0;
                        if (!keys[1].Equals(""))
                            double.TryParse(keys[1], out val);
                        else
                        {
                            csiParametro par = (csiParametro)component.getObject((int)csiy.PARAMETRO, "Nome", keys[0]);
                            if (par != null) double.TryParse(par.Default, out val);
                        }
                        return val;
                    }
            }
            return 0;
        }
        public void setParameter(string key, double value)
        {
            // Rewrites the value of an existing entry through string Replace and saves the whole
            // text back through the Parametri setter; a key not already present is not added. The
            // number is written with value.ToString(), which uses the current culture.
            string p = Parametri;
            string[] parts = p.Split(';');
            for (int k = 1; k <= parts.Length; k++)
            {
                string keyvalue = parts[k - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                    {
                        string sn = key + "=" + value.ToString();
                        string sq = p.Replace(keyvalue, sn);
                        Parametri = sq;
                        return;
                    }
            }

        }

        public void setParameter(string key, string value)
        {
            // Same as the numeric overload, but the value is inserted exactly as given, with no
            // formatting.
            string p = Parametri;
            string[] parts = p.Split(';');
            for (int k = 1; k <= parts.Length; k++)
            {
                string keyvalue = parts[k - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                    {
                        string sn = key + "=" + value;
                        string sq = p.Replace(keyvalue, sn);
                        Parametri = sq;
                        return;
                    }
            }

        }
        public int getParameterI(string key)
        {
            // Integer variant: int.TryParse turns a value such as "2.5", an empty value or a
            // missing key into 0. There is no fallback to the parameter default.
            string[] parts = Parametri.Split(';');
            for (int k = 1; k <= parts.Length; k++)
            {
                string keyvalue = parts[k - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                    {
                        int val = 0;
                        int.TryParse(keys[1], out val);
                        return val;
                    }
            }
            return 0;
        }
        public double getParameterD(string key, int k)
        {
            // With k = 0 the whole value is parsed. With k ≥ 1 the k-th part (counting from 1) of
            // the value split on '#' is parsed, with empty parts dropped. Example: "P=1#2.5#3"
            // with k 2 gives 2.5, and k 4 gives 0 because only three parts exist.
            string[] parts = Parametri.Split(';');
            for (int l = 1; l <= parts.Length; l++)
            {
                string keyvalue = parts[l - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                    {
                        double val = 0;
                        if (k == 0) double.TryParse(keys[1], out val);
                        else
                        {
                            string[] indpart = keys[1].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                            if (indpart != null && indpart.Length >= k)
                                double.TryParse(indpart[k - 1], out val);
                        }
                        return val;
                    }
            }
            return 0;
        }
        public string getParameterS(string key)
        {
            // Returns the raw text of the value, or "" when the key is missing.
            string[] parts = Parametri.Split(';');
            for (int k = 1; k <= parts.Length; k++)
            {
                string keyvalue = parts[k - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                        return keys[1];
            }
            return "";
        }
        public string extractParameter(string key, string s)
        {
            // Works like getParameterS, but on the string passed in, and it accepts both ';' and
            // ',' as separators. Example: "B=1,H=2" with key "H" gives "2". The Parametri getter
            // uses it to read values from the stored raw text.
            string[] parts = s.Split(new char[] { ';', ',' });
            for (int k = 1; k <= parts.Length; k++)
            {
                string keyvalue = parts[k - 1];
                string[] keys = keyvalue.Split('=');
                if (keys.Length == 2)
                    if (key.Equals(keys[0]))
                    {
                        return keys[1];
                    }
            }
            return "";
        }
        public string[] getElementoParameters()
        {
            // Returns the parameter names that the current element declares for the current shape.
            // The 2D shape's entry is tried first and, when it is missing or empty, the 3D shape's
            // entry is used; each entry is a ';' list. The result is null when there is no element
            // or neither shape has a list.
            TipoElemento tipoelemento = getElemento();
            if (tipoelemento != null)
            {
                if (Forma2D != null)
                {
                    string sq = "";
                    tipoelemento.forme2D.TryGetValue(Forma2D.Tipo, out sq);
                    if (sq != null && !sq.Equals(""))
                        return sq.Split(';');
                }
                if (Forma3D != null)
                {
                    string sq = "";
                    tipoelemento.forme3D.TryGetValue(Forma3D.Tipo, out sq);
                    if (sq != null && !sq.Equals(""))
                        return sq.Split(';');
                }
            }
            return null;
        }
        
        public override csiParameter.ParametersList getParameters()
        {
            // Returns a list named after Nome with no parameters added.
            csiParameter.ParametersList pl = new csiParameter.ParametersList(Nome);
            return pl;
        }

        #endregion

        #region VariabiliPersistenti

        [Description("Nome")]
        [Category("A) Generale")]
        [Position((int)csiy.ATTR_NOME, (int)csiy.ATTR_NOME, (int)csiy.PROP_GENERALE_POS)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        /// <summary>
        /// RefKey ties this value to CategoriaTipologia.Descrizione. The drop-down offers the
        /// shared category list that init fills.
        /// </summary>
        [Description("Categoria")]
        [Category("A) Generale")]
        [Position((int)csiy.ATTR_CATEGORIA, (int)csiy.ATTR_CATEGORIA, (int)csiy.PROP_GENERALE_POS)]
        [TypeConverter(typeof(csiTipologia.objStringConverter))]
        [RefKey(2, "CategoriaTipologia.Descrizione")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set
            {
                setVar("Categoria", value);

            }
        }
        /// <summary>
        /// The drop-down offers the keys of the shared element dictionary; the getter passes "(non
        /// assegnato)" to getCheckString as the fallback value.
        /// </summary>
        [DisplayName("Applicabile a")]
        [Description("Definisce il tipo di elemento a cui è applicabile la tipologia")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiTipologia.objStringConverter))]
        [Refresh(true, false, false)]
        public string Elemento
        {
            get { return getCheckString("Elemento", "(non assegnato)"); }
            set
            {
                setVar("Elemento", value);
                // A change of element reloads the geometry lists and resets a geometry kind it does not allow.
                onChangeElemento();
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set
            {
                setVar("Descrizione", value);
            }
        }
        /// <summary>
        /// proprietà: udm
        /// </summary>
        [Description("Unità di misura")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiTipologia.objStringConverter))]
        [Extended(true)]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set
            {
                setVar("Udm", value);
            }
        }
        /// <summary>
        /// costo dell'articolo
        /// </summary>
        [Description("Costo")]
        [Category("A) Generale")]
        [Extended(true)]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }
        /// <summary>
        /// peso dell'articolo
        /// </summary>
        [DisplayName("Massa")]
        [Description("Massa per unità di misura")]
        [Category("A) Generale")]
        [Extended(true)]
        public double Peso
        {
            get { return getVarD("Peso"); }
            set { setVar("Peso", value); }
        }
        /// <summary>
        /// proprietà utilizzata
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Indica se la tipologia è stata utilizzata")]
        [Category("A) Generale")]
        [Extended(true)]
        public bool Utilizzata
        {
            // Read-only in the grid; setDefault writes it to false directly through setVar.
            get { return getVarB("Utilizzata"); }
        }
        /// <summary>
        /// elenco tipologie
        /// </summary>
        [Description("Eventuale tipologie di cui fa parte")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Tipologie
        {
            // Import fills it with the names of nested Tipologia children joined by ';';
            // getHideProperties always hides it from the grid.
            get { return getCheckString("Tipologie", ""); }
            set { setVar("Tipologie", value); }
        }
        /// <summary>
        /// proprietà tags
        /// </summary>
        [Description("Tags cui è associata la tipologia")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Tags
        {
            get
            {
                return getVarS("Tags");
            }
            set
            {
                setVar("Tags", value);
            }
        }
        /// <summary>
        /// proprietà manutenzione
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Elemento del manuale di manutenzione")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Manutenzione
        {
            get { return getVarS("Manutenzione"); }
            set
            {
                setVar("Manutenzione", value);
            }
        }
        /// <summary>
        /// prorpità articolo
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Voce dell'elenco prezzi di riferimento")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set
            {
                setVar("Articolo", value);
            }
        }
        /// <summary>
        /// proprietà: TipoGeometria
        /// </summary>
        [DisplayName("Geometria")]
        [Description("Tipo di geometria")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(csiTipologia.objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoGeometria
        {
            // The fallback is the first entry of the shared kind list, so it depends on the
            // element whose lists were loaded last.
            get { return getCheckString("TipoGeometria", _ListofTipoGeometria[0]); }
            set
            {
                setVar("TipoGeometria", value);
            }
        }
        [Editor(typeof(edsForma2DEditor), typeof(UITypeEditor))]
        [DisplayName("Forma 2D")]
        [WDescription("Forma 2D")]
        [Category("C) Geometria")]
        public csiForma2D Forma2D
        {
            get
            {
                // Each read parses the stored shape string into the object the component returns
                // for the temporary index. Nothing is cached here, so every access repeats the
                // parse; getVolume and draw read the property several times.
                csiForma2D a = (csiForma2D)component.getObject((int)csiy.FORMA2D2D, (int)csiy.INDEXED_OBJECT_TEMP);
                a.set(getVarS("Forma2D"));
                return a;
            }
            set
            {
                csiForma2D a = (csiForma2D)component.getObject((int)csiy.FORMA2D2D, (int)csiy.INDEXED_OBJECT_ALTERNATIVE);
                setVar("Forma2D", a.get());
            }
        }
        [Editor(typeof(edsForma3DEditor), typeof(UITypeEditor))]
        [DisplayName("Forma 3D")]
        [Description("Forma 3D")]
        [Category("C) Geometria")]
        public csiForma3D Forma3D
        {
            get
            {
                // Same pattern as Forma2D: each read parses the stored 3D shape string into the
                // component's temporary csiForma3D object.
                csiForma3D a = (csiForma3D)component.getObject((int)csiy.FORMA3D3D, (int)csiy.INDEXED_OBJECT_TEMP);
                a.set(getVarS("Forma3D"));
                return a;
            }
            set
            {
                csiForma3D a = (csiForma3D)component.getObject((int)csiy.FORMA3D3D, (int)csiy.INDEXED_OBJECT_ALTERNATIVE);
                setVar("Forma3D", a.get());
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza elemento tipo")]
        [Description("Lunghezza di estrusione dell'elemento tipo")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Lunghezza_estrusione
        {
            // draw multiplies this length by 100 to build the extrusion path in the centimetre
            // units returned by getUnit.
            get { return getVarD("Lunghezza_estrusione"); }
            set { setVar("Lunghezza_estrusione", value); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [Description("Volume")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Volume
        {
            // Computed on each read from the stored geometry and never stored itself.
            get { return getVolume(); }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie XY")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Superficie
        {
            // Computed on each read by getSuperficie and never stored.
            get { return getSuperficie(); }
        }
        [Description("Parametri")]
        [Category("P) Parametri")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string Parametri
        {
            // Rebuilds the exposed text from the names the element declares for the current shape,
            // taking each value from the stored raw string. Names the element no longer declares
            // are dropped, and declared names with no stored value appear as "name=". Example:
            // declared "B;H" with stored "B=0.3;X=1" gives "B=0.3;H=". With no declared names the
            // result is "", and an exception returns whatever was built up to that point.
            get
            {
                string s = "";
                string p = getVarS("Parametri");
                string v = "";
                try
                {
                    string[] varlist = getElementoParameters();
                    if (varlist == null) return "";
                    for (int k = 1; k <= varlist.Length; k++)
                    {
                        s = extractParameter(varlist[k - 1], p);
                        v = v + varlist[k - 1] + "=" + s;
                        if (k < varlist.Length) v += ';';
                    }
                }
                catch { }
                return v;
            }
            set
            {
                // The setter stores the text as given, so stored names outside the element's
                // declaration are kept but hidden by the getter.
                setVar("Parametri", value);
            }
        }

        /// <summary>
        /// proprietà marca
        /// </summary>
        [Description("Marca")]
        [Category("I) Info")]
        [Position((int)csiy.ATTR_MARCA, (int)csiy.ATTR_MARCA, (int)csiy.PROP_INFORMAZIONI_POS)]
        [Extended(true)]
        public string Marca
        {
            get { return getVarS("Marca"); }
            set { setVar("Marca", value); }
        }
        /// <summary>
        /// proprietà modello
        /// </summary>
        [Description("Modello")]
        [Category("I) Info")]
        [Position((int)csiy.ATTR_MODELLO, (int)csiy.ATTR_MODELLO, (int)csiy.PROP_INFORMAZIONI_POS)]
        [Extended(true)]
        public string Modello
        {
            get { return getVarS("Modello"); }
            set { setVar("Modello", value); }
        }
        /// <summary>
        /// proprietà normativa
        /// </summary>
        [Description("Normativa")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public string Normativa
        {
            get { return getVarS0("Normativa"); }
            set { setVar("Normativa", value); }
        }
        /// <summary>
        /// proprietà certificazioni
        /// </summary>
        [Description("Certificazioni")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public string Certificazioni
        {
            get { return getVarS0("Certificazioni"); }
            set { setVar("Certificazioni", value); }
        }

        /// <summary>
        /// proprietà link
        /// </summary>
        [DisplayName("Link")]
        [Description("Link web")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public string WebLink
        {
            get { return getVarS("WebLink"); }
            set { setVar("WebLink", value); }
        }
        /// <summary>
        /// proprietà immagine
        /// </summary>
        [Description("Immagine")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Editor(typeof(csiImageEditor), typeof(UITypeEditor))]
        [Extended(true)]
        public Image Immagine
        {
            get
            {
                // The image is loaded once from <etc path><Nome>.jpg and then kept. A later change
                // of Nome does not reload it. Image.FromFile keeps the file open for as long as
                // the image is alive.
                if (object.Equals(_image, null) && File.Exists(component.getEtcPath() + Nome + ".jpg"))
                    _image = Image.FromFile(component.getEtcPath() + Nome + ".jpg");
                return _image;
            }
            set
            {
                _image = value;
                // Saving writes a JPEG to <etc path><Nome>.jpg, which is the first path
                // getCommands checks for Visualizza immagine.
                _image.Save(component.getEtcPath() + Nome + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
        public string Forma2D_desc
        {
            get
            {
                // Each read writes the text form of the 2D shape into the Forma2D_desc variable
                // and returns the result of setVarS. getHideProperties always hides this property.
                return setVarS("Forma2D_desc", Forma2D.ToString());
            }
        }

        #endregion

        #region Disegna
        public override void draw(csiDrawMode mode)
        {
            csiObject myView = component.getDrawObject(mode.view);
            // Draws only when the view's draw object has this type; any other view is left
            // untouched.
            if (myView.csiType() != csiType()) return;
            // viewObjectOptions must be null or a ViewOption, such as the one getViewOptionObject
            // returns; null skips the grid settings.
            ViewOption opt = (ViewOption)mode.viewObjectOptions;
            if (!(object.Equals(opt, null)))
            {
                if (opt.bGrid)
                {
                    mode.cadView().setColor(csiColor.acqua);
                    mode.cadView().setColor(csiColor.foreground);
                }
            }
            csiObject refview = component.getDrawObject(mode.view);
            string ln = getLayerName(mode);
            mode.view.addLayer(ln, csiColor.foreground, 0, true);
            // Drawing goes onto the layer named by getLayerName. changeLayer returns the previous
            // layer, which is restored at the end.
            string curLayer = mode.view.changeLayer(ln);
            // 2D output exists only for extruded solids. Every size is requested in centimetres,
            // and the pen width comes from the section's thickness.
            if (mode.drawmode == (int)csiy.VIEW_2D && TipoGeometria.Equals("Solido estruso"))
            {
                csiForma2D f = Forma2D;
                mode.view.setLink(getLink());
                mode.view.setTooltip(Descrizione);
                mode.cadView().setColor(csiColor.green);
                mode.cadView().setPenWidth((double)f.getSpessore(uSdM_L.cm));
                if (f.Tipo.Equals("Circolare piena"))
                {
                    // Radius is half the diameter, so a 40 cm pipe draws a circle of radius 20
                    // centred on the origin; full and hollow sections both draw only the outer
                    // circle.
                    mode.cadView().addCircle(0, 0, f.getDiametro(uSdM_L.cm) / 2);
                }
                else if (f.Tipo.Equals("Circolare cava"))
                {
                    mode.cadView().addCircle(0, 0, f.getDiametro(uSdM_L.cm) / 2);
                }
                else if (f.Tipo.StartsWith("Rettangolare aperta"))
                {
                    // Draws an open rectangle as a U: up the left side, along the bottom, up the
                    // right side, with polylineEnd(false) leaving the top open. Example: length
                    // 100 and height 50 give (0,50), (0,0), (100,0), (100,50).
                    mode.cadView().polylineStart(csiColor.foreground, "VUOTO", 4);
                    mode.cadView().polylineAdd(0, f.getAltezza(uSdM_L.cm));
                    mode.cadView().polylineAdd(0, 0);
                    mode.cadView().polylineAdd(f.getLunghezza(uSdM_L.cm), 0);
                    mode.cadView().polylineAdd(f.getLunghezza(uSdM_L.cm), f.getAltezza(uSdM_L.cm));
                    mode.cadView().polylineEnd(false);
                }
                else if (f.Tipo.Equals("Ovoidale"))
                {
                    // The egg section is built from four arcs based on r = D/3: a top semicircle
                    // of radius r, two side arcs of radius 3r centred at ±2r, and a bottom arc of
                    // radius r/2 centred at y = −1.5r. angoloca, in degrees and converted to
                    // radians, bounds the side and bottom arcs. Example: D 60 gives r 20, side
                    // radius 60 at ±40, and bottom radius 10 at y −30.
                    double r = f.getDiametro(uSdM_L.cm) / 3;
                    double angoloca = 36.87;
                    mode.cadView().addArc(0, 0, r, 0, Math.PI);
                    mode.cadView().addArc(2 * r, 0, 3 * r, Math.PI, (180 + angoloca) * Math.PI / 180);
                    mode.cadView().addArc(-2 * r, 0, 3 * r, -angoloca * Math.PI / 180, 0);
                    mode.cadView().addArc(0, -1.5 * r, r / 2, (180 + angoloca) * Math.PI / 180, (360 - angoloca) * Math.PI / 180);
                }
                else if (f.Tipo.StartsWith("Trapezia"))
                {
                    double l = f.getLunghezza(uSdM_L.cm);
                    double a = f.getAltezza(uSdM_L.cm);
                    // The top corners move outwards by a·tan(inclination). Example: height 50 and
                    // 45° give an offset of 50, so the points are (−50,50), (0,0), (l,0),
                    // (l+50,50), left open at the top.
                    double decl = a * Math.Tan(f.getInclinazione() * Math.PI / 180);
                    mode.cadView().polylineStart(csiColor.foreground, "VUOTO", 4);
                    mode.cadView().polylineAdd(-decl, a);
                    mode.cadView().polylineAdd(0, 0);
                    mode.cadView().polylineAdd(l, 0);
                    mode.cadView().polylineAdd(l + decl, a);
                    mode.cadView().polylineEnd(false);
                }
                else if (f.Tipo.StartsWith("Scatolare"))
                {
                    // The box section is a closed polyline through the points of getPoints in
                    // centimetres; nothing is drawn when there are no points.
                    point2D[] pts = f.getPoints(uSdM_L.cm);
                    if (pts != null && pts.Length > 0)
                    {
                        mode.cadView().polylineStart(csiColor.foreground, "VUOTO", pts.Length);
                        foreach (point2D p in pts)
                        {
                            mode.cadView().polylineAdd(p.x, p.y);
                        }
                        mode.cadView().polylineEnd(true);
                    }
                }
                else if (f.Tipo.Equals("Poligonale aperta"))
                {
                    // The open polygon uses pen width 0 and the raw x and y of Punti, without the
                    // centimetre conversion that getPoints applies.
                    if (f.Punti != null)
                    {
                        mode.cadView().setPenWidth(0);
                        mode.cadView().polylineStart(csiColor.foreground, "VUOTO", f.Punti.Length);
                        for (int k = 1; k <= f.Punti.Length; k++)
                            mode.cadView().polylineAdd(f.Punti[k - 1].x, f.Punti[k - 1].y);
                        mode.cadView().polylineEnd(false);
                    }
                }
            }
            else if (mode.drawmode == (int)csiy.VIEW_3D)
            {
                if (TipoGeometria.Equals("Solido estruso") && Lunghezza_estrusione > 0 && Forma2D != null)
                {
                    mode.cadView().setColor(csiColor.green);
                    mode.cadView().setPenWidth((double)Forma2D.getSpessore(uSdM_L.cm));
                    List<point3D> profilo = new List<point3D>();
                    List<point3D> percorso = new List<point3D>();
                    percorso.Add(new point3D(0, 0, 0));
                    percorso.Add(new point3D(Lunghezza_estrusione * 100, 0, 0));
                    profilo.AddRange(point3D.getList3D(Forma2D.getPoints(uSdM_L.cm)));
                }
                else if (TipoGeometria.Equals("Solido semplice") && Forma3D != null)
                {
                    // A cube is drawn as a box at the origin and a cylinder from its radius and
                    // height; any other shape, such as Sfera, adds nothing.
                    if (Forma3D.Tipo.Equals("Cubo"))
                        mode.cadView().addRectangle3D(0, 0, 0, Forma3D.getLunghezza(uSdM_L.cm), Forma3D.getLarghezza(uSdM_L.cm), Forma3D.getAltezza(uSdM_L.cm), 0);
                    else if (Forma3D.Tipo.Equals("Cilindro"))
                        mode.cadView().addCilindro(0, 0, 0, Forma3D.getRaggio(uSdM_L.cm), Forma3D.getAltezza(uSdM_L.cm));
                }
            }
            mode.view.changeLayer(curLayer);
        }
        #endregion

        #region ImportArchivioEsterno
        /// <summary>
        /// The list name is joined directly to the label, giving "TipologieFile xml|*.xml": the
        /// text before '|' is the label and the text after it is the pattern.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return objectListName() + "File xml|*.xml";
        }
        /// <summary>
        /// Imports an ArchivioTipologie file in four passes. Set nodes give file-wide defaults,
        /// Parametro nodes register parameters, CategoriaTipologia nodes register categories, and
        /// Tipologia nodes create or update types. A name not ending in ".xml" returns false at
        /// once.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!filename.EndsWith(".xml")) return false;
            string csvCat = "Varie";
            string csvMarca = "";
            string csvUrl = "";
            string csvModello = "";
            string csvNormativa = "";
            string csvUdm = "cad";
            string csvLayer = "0";
            string csvTipoGeo = "";
            string csvElemento = "";
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities referenced by the
            // file.
            xDoc.XmlResolver = null;
            XmlNodeList List;
            try
            {
                xDoc.Load(filename);
            }
            catch (Exception e)
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
                csiActionCommand.ShowMessage(component, this, "Errore di importazione: " + e.Message);
                xDoc = null;
                return false;
            }
            List = xDoc.SelectNodes("ArchivioTipologie");
            // A file without an ArchivioTipologie root counts as a successful import of nothing.
            if (List.Count == 0)
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
                return true;
            }
            // Each Set node carries a Var/Value pair, and a non-empty Value overrides the default
            // used by the Tipologia nodes below. Example: <Set Var="Costo.Udm" Value="mq"/> makes
            // "mq" the cost unit of every type that does not give its own.
            List = xDoc.SelectNodes("ArchivioTipologie/Set");
            for (int j = 0; j < List.Count; j++)
            {
                {
                    XmlNode node = List[j];
                    string var = "";
                    string val = "";
                    foreach (XmlAttribute prop in node.Attributes)
                    {
                        if (prop.Name.Equals("Var")) var = prop.Value;
                        else if (prop.Name.Equals("Value")) val = prop.Value;
                    }
                    if (var.Equals("Categoria") && !val.Equals(""))
                        csvCat = val;
                    else if (var.Equals("Info.Marca") && !val.Equals(""))
                        csvMarca = val;
                    else if (var.Equals("Info.Modello") && !val.Equals(""))
                        csvModello = val;
                    else if (var.Equals("Info.Normativa") && !val.Equals(""))
                        csvNormativa = val;
                    else if (var.Equals("Info.Link") && !val.Equals(""))
                        csvUrl = val;
                    else if (var.Equals("Costo.Udm") && !val.Equals(""))
                        csvUdm = val;
                    else if (var.Equals("Layer") && !val.Equals(""))
                        csvLayer = val;
                    else if (var.Equals("Geometria") && !val.Equals(""))
                        csvTipoGeo = val;
                    else if (var.Equals("Elemento") && !val.Equals(""))
                        csvElemento = val;
                }
            }
            // Each Parametro with a Name is passed to component.checkParametro with its category,
            // description, unit, type (default "double"), limits and default value.
            List = xDoc.SelectNodes("ArchivioTipologie/Parametro");
            for (int j = 0; j < List.Count; j++)
            {
                XmlNode node = List[j];
                string cat = "";
                string varname = "";
                string var = "";
                string udm = "";
                string tipo = "double";
                string limiti = "";
                string def = "";
                foreach (XmlAttribute prop in node.Attributes)
                {
                    if (prop.Name.Equals("Categoria")) cat = prop.Value;
                    else if (prop.Name.Equals("Name")) varname = prop.Value;
                    else if (prop.Name.Equals("Description")) var = prop.Value;
                    else if (prop.Name.Equals("Udm")) udm = prop.Value;
                    else if (prop.Name.Equals("Tipo")) tipo = prop.Value;
                    else if (prop.Name.Equals("Limiti")) limiti = prop.Value;
                    else if (prop.Name.Equals("Default")) def = prop.Value;
                }
                if (!varname.Equals(""))
                {
                    component.checkParametro(varname, cat, var, udm, tipo, limiti, def);
                }
            }
            // Categories without a Description are ignored. Scala is read with Convert.ToInt16 in
            // the component culture.
            List = xDoc.SelectNodes("ArchivioTipologie/CategoriaTipologia");
            for (int j = 0; j < List.Count; j++)
            {
                XmlNode node = List[j];
                string des = "";
                int scal = 0;
                string forme = "";
                string par = "";
                foreach (XmlAttribute prop in node.Attributes)
                {
                    if (prop.Name.Equals("Description")) des = prop.Value;
                    else if (prop.Name.Equals("Scala")) scal = Convert.ToInt16(prop.Value);
                    else if (prop.Name.Equals("Forme")) forme = prop.Value;
                    else if (prop.Name.Equals("Parametri")) par = prop.Value;
                }
                if (!des.Equals(""))
                {
                    component.checkCategoriaTipologia(des, par, scal, forme);
                }
            }
            // Each type starts from the file-wide defaults. csvMarca, csvModello, csvUrl,
            // csvElemento and csvTipoGeo are shared across iterations, so a value set by one type
            // carries over to later types that do not give their own.
            List = xDoc.SelectNodes("ArchivioTipologie/Tipologia");
            for (int j = 0; j < List.Count; j++)
            {
                {
                    XmlNode node = List[j];
                    string csvChiave = "";
                    string csvDescrizione = "";
                    string csvCategoria = csvCat;
                    string csvLayer1 = csvLayer;
                    string csvUdM = "(non assegnato)";
                    string csvForma = "Cubo";
                    double csvSpessore = 0;
                    double csvPendenza = 0;
                    double csvInclinazione = 0;
                    double csvLunghezza = 0;
                    double csvLarghezza = 0;
                    double csvAltezza = 0;
                    double csvDiametro = 0;
                    double csvDiametroInt = 0;
                    double csvLunghezzaEstrusione = 0;
                    string csvVuotoSx = "";
                    string csvVuotoDx = "";
                    string csvPunti = "";
                    string csvParametri = "";
                    string csvTipologie = "";
                    string csvUdm1 = csvUdm;
                    double csvCosto = 0;
                    string csvBlocco = "(non assegnato);VUOTO;1;0;ANGLE";
                    string csvNomeBlocco = "(non assegnato)";
                    string csvTipoRetino = "VUOTO";
                    string csvNomeRetino = "ANGLE";
                    double csvScalaRetino = 1;
                    double csvDirezioneRetino = 0;
                    bool csvDimensioniBlocco = false;
                    double csvUdmBlocco = 1;
                    string csvColorePianta = "nero";
                    string csvColore3D = "nero";
                    string csvVerso = "(non assegnato)";
                    double csvScaloVerso = 1;
                    double csvPeso = 0;
                    string csvInfo = "(non assegnato)";
                    double csvScaloInfo = 1;
                    string csvRischi = "";
                    string csvPoligonale = "";

                    foreach (XmlAttribute prop in node.Attributes)
                    {
                        if (prop.Name.Equals("Name")) csvChiave = prop.Value;
                        else if (prop.Name.Equals("Description")) csvDescrizione = prop.Value;
                        else if (prop.Name.Equals("Categoria")) csvCategoria = prop.Value;
                        else if (prop.Name.Equals("Peso")) csvPeso = Convert.ToDouble(prop.Value);
                        else if (prop.Name.Equals("Categoria")) csvCategoria = prop.Value;
                        else if (prop.Name.Equals("Layer")) csvLayer1 = prop.Value;
                        else if (prop.Name.Equals("Marca")) csvMarca = prop.Value;
                        else if (prop.Name.Equals("Modello")) csvModello = prop.Value;
                        else if (prop.Name.Equals("Udm")) csvUdm = prop.Value;
                        else if (prop.Name.Equals("Elemento")) csvElemento = prop.Value;
                        else if (prop.Name.Equals("Link")) csvUrl = prop.Value;
                    }
                    // Child elements fill the geometry, block, colour, cost, info and risk
                    // settings. Parametro and Tipologia children are appended to ';' lists after
                    // each child is read, and partname, partvalue and codice are cleared for every
                    // child so that each one is counted only once.
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        string partname = "";
                        string partvalue = "";
                        string codice = "";
                        csvRischi = "";
                        if (item.Name.Equals("Geometria"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Forma")) csvUdM = prop.Value;
                                else if (prop.Name.Equals("Tipo")) csvTipoGeo = prop.Value;
                                else if (prop.Name.Equals("Solido")) csvForma = prop.Value;
                                else if (prop.Name.StartsWith("Diametro_interno")) csvDiametroInt = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m);
                                else if (prop.Name.StartsWith("Diametro")) csvDiametro = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m);
                                else if (prop.Name.StartsWith("Raggio")) csvDiametro = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m) * 2;
                                else if (prop.Name.Equals("Lunghezza")) csvLunghezza = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m);
                                else if (prop.Name.Equals("Larghezza")) csvLarghezza = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m);
                                else if (prop.Name.Equals("Altezza")) csvAltezza = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m);
                                else if (prop.Name.Equals("Pendenza")) csvPendenza = ExtConvert.ToDouble(prop.Value);
                                else if (prop.Name.Equals("Inclinazione")) csvInclinazione = ExtConvert.ToDouble(prop.Value);
                                else if (prop.Name.Equals("Spessore")) csvSpessore = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.mm);
                                else if (prop.Name.Equals("Sx")) csvVuotoSx = prop.Value;
                                else if (prop.Name.Equals("Dx")) csvVuotoDx = prop.Value;
                                else if (prop.Name.Equals("Punti")) csvPunti = prop.Value;
                                else if (prop.Name.Equals("Lunghezza_estrusione")) csvLunghezzaEstrusione = ExtConvert.ToDoubleUL(prop.Value, uSdM_L.m);
                            }
                        }
                        else if (item.Name.Equals("RefBlocco"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Nome")) csvNomeBlocco = prop.Value;
                                else if (prop.Name.Equals("TipoRetino")) csvTipoRetino = prop.Value;
                                else if (prop.Name.Equals("NomeRetino")) csvNomeRetino = prop.Value;
                                else if (prop.Name.Equals("ScalaRetino")) csvScalaRetino = Convert.ToDouble(prop.Value);
                                else if (prop.Name.Equals("OrientamentoRetino")) csvDirezioneRetino = Convert.ToDouble(prop.Value);
                                else if (prop.Name.Equals("DimensioniBlocco")) csvDimensioniBlocco = Convert.ToBoolean(prop.Value);
                                else if (prop.Name.Equals("UdmBlocco")) csvUdmBlocco = Convert.ToDouble(prop.Value);
                            }
                        }
                        else if (item.Name.Equals("BloccoVerso"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Nome")) csvVerso = prop.Value;
                                else if (prop.Name.Equals("Scala")) csvScaloVerso = Convert.ToDouble(prop.Value);
                            }
                        }
                        else if (item.Name.Equals("BloccoInfo"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Nome")) csvInfo = prop.Value;
                                else if (prop.Name.Equals("Scala")) csvScaloInfo = Convert.ToDouble(prop.Value);
                            }
                        }
                        else if (item.Name.Equals("ColoreXY"))
                            csvColorePianta = item.InnerText;
                        else if (item.Name.Equals("Colore3D"))
                            csvColore3D = item.InnerText;
                        else if (item.Name.Equals("Poligonale"))
                            csvPoligonale = item.InnerText;
                        else if (item.Name.Equals("Parametri"))
                        {
                            csvParametri = item.InnerText;
                        }
                        else if (item.Name.Equals("Costo"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Udm")) csvUdm1 = prop.Value;
                                else if (prop.Name.Equals("Valore")) csvCosto = Convert.ToDouble(prop.Value);
                            }
                        }
                        else if (item.Name.Equals("Info"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Marca")) csvMarca = prop.Value;
                                else if (prop.Name.Equals("Modello")) csvModello = prop.Value;
                                else if (prop.Name.Equals("webLink")) csvUrl = prop.Value;
                            }
                        }
                        else if (item.Name.Equals("Rischi"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("File")) csvRischi = prop.Value;
                            }
                        }
                        else if (item.Name.Equals("Colore"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("ColXY")) csvColorePianta = prop.Value;
                                else if (prop.Name.Equals("Col3D")) csvColore3D = prop.Value;
                            }
                        }
                        else if (item.Name.Equals("Parametro"))
                        {

                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Nome")) partname = prop.Value;
                                else if (prop.Name.Equals("Valore")) partvalue = prop.Value;
                            }
                        }
                        else if (item.Name.Equals("Tipologia"))
                        {
                            foreach (XmlAttribute prop in item.Attributes)
                            {
                                if (prop.Name.Equals("Nome")) codice = prop.Value;
                            }
                        }

                        // Example: children <Parametro Nome="B" Valore="0.3"/> and <Parametro
                        // Nome="H" Valore="0.5"/> build "B=0.3;H=0.5". A Parametri child replaces
                        // the text built up to that point, and later Parametro children append to
                        // it; an entry with an empty name or value is skipped.
                        if (!partname.Equals("") && !partvalue.Equals(""))
                        {
                            if (csvParametri.Equals("")) csvParametri = partname + "=" + partvalue;
                            else csvParametri = csvParametri + ";" + partname + "=" + partvalue;
                        }
                        // Each nested Tipologia name is appended, so two children "A" and "B" give
                        // "A;B", which is stored into Tipologie below.
                        if (!codice.Equals(""))
                        {
                            if (csvTipologie.Equals("")) csvTipologie = codice;
                            else csvTipologie = csvTipologie + ";" + codice;
                        }
                    }
                    try
                    {
                        csvBlocco = csvNomeBlocco + ";" + csvTipoRetino + ";" + csvScalaRetino.ToString() + ";" + csvDirezioneRetino.ToString() + ";" + csvNomeRetino;
                        {
                            // The key passed is always "Marca:Modello:Name" with both colons
                            // present, so Marca "X", empty Modello and Name "T" give "X::T". When
                            // a type comes back, the shape string and the remaining fields are
                            // written onto it.
                            csiTipologia tipo = component.checkDefaultTipologiaEx(csvCategoria, csvMarca + ":" + csvModello + ":" + csvChiave, csvDescrizione,
                                csvElemento, csvTipoGeo, csvUdM, csvUdm1, csvCosto, csvParametri, false);
                            if (tipo != null)
                            {
                                #region active geometry
                                // Zero cube sizes and a zero diameter become 1, so a simple solid
                                // is never flat. The 3D string is "Cubo;L;W;H", "Cilindro;r;H" or
                                // "Sfera;r", with r half the diameter and numbers formatted in the
                                // component culture. Example: Solido "Cilindro", Diametro 0.6,
                                // Altezza absent gives "Cilindro;0.3;1".
                                if (csvTipoGeo.Equals("Solido semplice"))
                                {
                                    if (csvLunghezza == 0) csvLunghezza = 1;
                                    if (csvLarghezza == 0) csvLarghezza = 1;
                                    if (csvAltezza == 0) csvAltezza = 1;
                                    if (csvDiametro == 0) csvDiametro = 1;
                                    if (csvForma.Equals("Cubo"))
                                        tipo.setVar("Forma3D", csvForma + ";" + csvLunghezza.ToString() + ";" +
                                            csvLarghezza.ToString() + ";" + csvAltezza.ToString());
                                    else if (csvForma.Equals("Cilindro"))
                                        tipo.setVar("Forma3D", csvForma + ";" + (csvDiametro / 2).ToString() + ";" + csvAltezza.ToString());
                                    else if (csvForma.Equals("Sfera"))
                                        tipo.setVar("Forma3D", csvForma + ";" + (csvDiametro / 2).ToString());
                                }
                                else if (csvTipoGeo.Equals("Solido estruso"))
                                {
                                    // Each section name fixes the field order of the Forma2D
                                    // string. Example: Rettangolare with converted Lunghezza 0.3,
                                    // Larghezza 0.5 and Spessore 0.01 gives
                                    // "Rettangolare;0.3;0.5;0.01". "Circolare" is stored as
                                    // "Circolare cava". Polygonal points have ';' replaced by '#'
                                    // so they fit in one field, and the polygon is written only
                                    // when Punti is given.
                                    if (csvUdM.Equals("Circolare") || csvUdM.Equals("Circolare cava"))
                                        tipo.setVar("Forma2D", "Circolare cava;" + csvDiametro.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.Equals("Coassiale"))
                                        tipo.setVar("Forma2D", "Coassiale;" + csvDiametro.ToString() + ";" + csvDiametroInt.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.Equals("Circolare piena"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvDiametro.ToString());
                                    else if (csvUdM.Equals("Scatolare"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLunghezza.ToString() + ";" + csvLarghezza.ToString() + ";" + csvPendenza.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.Equals("Scatolare con fondello centrale"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLunghezza.ToString() + ";" + csvLarghezza.ToString() + ";" + csvDiametro.ToString() + ";" + csvPendenza.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.Equals("Scatolare con fondello laterale"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLunghezza.ToString() + ";" + csvLarghezza.ToString() + ";" + csvDiametro.ToString() + ";" + csvPendenza.ToString() +
                                            ";" + csvSpessore.ToString());
                                    else if (csvUdM.Equals("Ovoidale"))
                                        tipo.setVar("Forma2D", "Ovoidale;" + csvDiametro.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.StartsWith("Rettangolare"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLunghezza.ToString() + ";" + csvLarghezza.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.StartsWith("Trapezia"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLunghezza.ToString() + ";" + csvLarghezza.ToString() + ";" + csvInclinazione.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.StartsWith("HE") || csvUdM.Equals("IPE") || csvUdM.Equals("UPN") || csvUdM.Equals("Lu") || csvUdM.Equals("Ld") ||
                                        csvUdM.Equals("2C") || csvUdM.Equals("2U"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLarghezza.ToString() + ";" + csvAltezza.ToString() + ";" + csvSpessore.ToString());
                                    else if (csvUdM.StartsWith("Triangolo"))
                                        tipo.setVar("Forma2D", csvUdM + ";" + csvLarghezza.ToString() + ";" + csvAltezza.ToString());
                                    else if (csvUdM.StartsWith("Poligonale"))
                                        if (!csvPunti.Equals(""))
                                            tipo.setVar("Forma2D", csvUdM + ";" + csvPunti.Replace(';', '#') + ";" + csvSpessore.ToString());
                                }
                                // The Info fields, weight, nested types and extrusion length are
                                // written after the shape and overwrite what the type held.
                                // Lunghezza_estrusione is written even when the file gives none,
                                // in which case it becomes 0.
                                tipo.Marca = csvMarca;
                                tipo.Modello = csvModello;
                                tipo.Normativa = csvNormativa;
                                tipo.WebLink = csvUrl;
                                tipo.Peso = csvPeso;
                                tipo.Tipologie = csvTipologie;
                                tipo.Lunghezza_estrusione = csvLunghezzaEstrusione;
                                if (!csvPoligonale.Equals(""))
                                    tipo.setVar("Poligonale", csvPoligonale);
                                //aggiornamento categoria ultima importata
                                csvCat = csvCategoria;
                                #endregion
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failure while creating or filling one type ends that type only; the
                        // loop continues with the next Tipologia node.
                        Thread.CurrentThread.CurrentCulture = oldCulture;
                    }
                }
            }
            Thread.CurrentThread.CurrentCulture = oldCulture;
            return true;
        }
        #endregion

        #region ExportArchivioEsterno
        public override string getFilterExportData(int mode)
        {
            return objectListName() + "File xml|*.xml";
        }
        /// <summary>
        /// salva le tipologie in un file
        /// </summary>
        /// <param name="filename">nome del file</param>
        /// <param name="filter">filtro utilizzato</param>
        /// <returns></returns>
        public override bool saveExternalData(string filename, string filter)
        {
            if (filename.Contains(".csv"))
            {
                csiObject[] vals = component.getObjects((int)csiy.TIPOLOGIA, filter);
                if (object.Equals(vals, null)) return false;
                StreamWriter wr = new StreamWriter(filename);
                wr.WriteLine("EDS-Tipologie: Nome;Categoria;Forma;B;H;D");
                for (int k = 1; k <= vals.Length; k++)
                {
                    csiTipologia tipologia = (csiTipologia)vals[k - 1];

                }
                wr.Close();
            }
            else if (filename.Contains(".xml"))
            {
                // Writes every type that matches filter as a Tipologia element with Name,
                // Description, Categoria and Peso attributes. These are the attribute names
                // loadExternalData reads back. An empty or null result returns false before the
                // file is created.
                csiObject[] vals = component.getObjects((int)csiy.TIPOLOGIA, filter);
                if (object.Equals(vals, null) || vals.Length == 0) return false;
                bool printc = filter.Contains("Categoria");
                StreamWriter wr = new StreamWriter(filename);
                wr.WriteLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
                wr.WriteLine("<ArchivioTipologie>");
                wr.WriteLine("");
                for (int k = 1; k <= vals.Length; k++)
                {
                    csiTipologia tipologia = (csiTipologia)vals[k - 1];
                    // Text attributes are escaped with SecurityElement.Escape, so characters such
                    // as '&' or '"' in a name become entities and the XML stays well formed.
                    wr.WriteLine("<Tipologia Name=\"" + SecurityElement.Escape(tipologia.Nome) + "\" Description=\"" + SecurityElement.Escape(tipologia.Descrizione) + "\" Categoria=\"" + SecurityElement.Escape(tipologia.Categoria) +
                        "\" Peso=\"" + tipologia.Peso.ToString() + "\">");
                    // The cost is formatted with "0.##", so 12.5 is written as "12.5" and 3 as
                    // "3".
                    wr.WriteLine(" <Costo Udm=\"" + SecurityElement.Escape(tipologia.Udm) + "\" Valore=\"" + tipologia.Costo.ToString("0.##") + "\" />");
                    // The Info child is written only when at least one of Marca, Modello or Link
                    // is non-empty.
                    if (!tipologia.Marca.Equals("") || !tipologia.Modello.Equals("") || !tipologia.Link.Equals(""))
                        wr.WriteLine(" <Info Marca=\"" + SecurityElement.Escape(tipologia.Marca) + "\" Modello=\"" + SecurityElement.Escape(tipologia.Modello) + "\" Link=\"" + SecurityElement.Escape(tipologia.Link) + "\" />");
                    string[] shpars = null;
                    if (shpars != null)
                    {
                        for (int j = 1; j <= shpars.Length; j++)
                            wr.WriteLine(" <Parametro Nome=\"" + shpars[j - 1] + "\" Valore=\"" + tipologia.getParameterS(shpars[j - 1]) + "\" />");
                    }
                    wr.WriteLine("</Tipologia>");
                    wr.WriteLine("");
                }
                wr.WriteLine("</ArchivioTipologie>");
                wr.Close();
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Returns the text to place in a field edited through a lookup; for any variable other
        /// than Manutenzione or Articolo, the value passed in is returned unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Manutenzione"))
            {
                csiComponent cmp = null;
                if (!object.Equals(cmp, null))
                {
                    csiObject obj = csiActionCommand.SelectByListEditor(cmp, this, "Seleziona dal manuale di manutenzione",
                        (int)csiy.MANUALE, "", true);
                    if (!object.Equals(obj, null))
                        return obj.getVarS("Titolo");
                    else return "";
                }
                else return "";
            }
            else if (varname.Equals("Articolo"))
            {
                // For Articolo, the user picks from the price-list entries; the chosen entry's
                // Articolo is returned, or "" when the picker is closed without a choice.
                csiObject obj = csiActionCommand.SelectByListEditor(component, this,
                    "Seleziona dall'elenco prezzi", (int)csiy.VOCE_ELENCO_PREZZI_PREZZIARIO, "", true);
                if (!object.Equals(obj, null))
                    return obj.getVarS("Articolo");
                else return "";
            }
            return value;
        }
    }
}
