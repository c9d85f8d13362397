/*
 * Models a catalogue type record: a named type with a category, the element kind it applies to,
 * unit, cost, mass, brand and model, and a 2D cross-section or a 3D solid. Every field is stored
 * as a named variable through the base object's getVarS/getVarD/setVar. Static lists feed the
 * property grid drop-downs through the nested objStringConverter. loadGeometrie rewrites those
 * lists from the shared elementi dictionary whenever the element changes, so all instances see the
 * same choices. getCommands builds the action menu, and ExecuteAction maps an action number back
 * to a menu title to show a risk document, import from a shared archive or run a wizard. draw
 * renders the section or solid, loadExternalData and saveExternalData read and write the
 * ArchivioTipologie XML layout, and parameters live in a "name=value;name=value" string handled by
 * the get/setParameter family.
 */
using Ds2.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
namespace selbeZa
{
    /// <summary>
    /// Catalogue type object with type code 208 and parent type 226, the categories. It links to
    /// its category by matching its Categoria value against the category's Descrizione.
    /// </summary>
    public class zenlelixTipologia : zenlelixObject,  IEdsTreeObject
    {
        public static bool bDisegna3D = false;
        /// <summary>
        /// Units offered in the Udm drop-down. The XML import falls back to "cad", the first entry,
        /// when a file gives no unit.
        /// </summary>
        public static string[] _ListofUdm = new string[10]
        {
            "cad",
            "mc",
            "mq",
            "ml",
            "kg",
            "ton",
            "q",
            "litri",
            "h",
            "km"
        };
        /// <summary>
        /// Category names for the Categoria drop-down. Shared by every instance and refilled in
        /// init from the Descrizione of the component's type-226 objects.
        /// </summary>
        public static string[] _ListofCategorie = null;
        public static String _defaultFilter = "";
        /// <summary>
        /// Geometry kinds offered in the TipoGeometria drop-down. The two literal strings are
        /// compared verbatim in getHideProperties, getCommands, draw, getVolume and getSuperficie.
        /// The array is static and loadGeometrie replaces it, so the choices reflect the last
        /// element loaded by any instance.
        /// </summary>
        public static string[] _ListofTipoGeometria = new string[2]
        {
            "Solido semplice",
            "Solido estruso"
        };
        /// <summary>
        /// Default 3D solid names; loadGeometrie replaces them with the keys of the element's
        /// forme3D map. draw, getVolume and getSuperficie only compute anything for "Cubo" and
        /// "Cilindro", so a "Sfera" gives zero volume and surface.
        /// </summary>
        public static string[] _ListofForme3D = new string[3]
        {
            "Cubo",
            "Cilindro",
            "Sfera"
        };

        /// <summary>
        /// Single placeholder entry for the Forma2D drop-down until loadGeometrie replaces it with
        /// the keys of the selected element's forme2D map.
        /// </summary>
        public static string[] _ListofForme2D = new string[1]{"(non assegnato)"
        };
        /// <summary>
        /// Element definitions keyed by element name, shared by all instances. Loaded once by
        /// initTypes; its keys fill the Elemento drop-down and getElemento looks the current
        /// element up here.
        /// </summary>
        public static Dictionary<string, TipoElemento> elementi;
        /// <summary>
        /// Vertex coordinates read by loadCoords(0) during init.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Cached picture for Immagine, filled on first read from the component's etc folder.
        /// </summary>
        private Image _image;
        public static string[] _ListofRisks = null;
        #region Costructors and init
        /// <summary>
        /// Builds the object without calling init, so the shared lists and coords are not
        /// refreshed. The add factory, the import path in ExecuteAction and loadExternalData's
        /// callers create objects this way and then call createDataRow and setDefault.
        /// </summary>
        public zenlelixTipologia(zenlelixComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// The base constructor runs first so component is available when init reads lists and
        /// coordinates from it.
        /// </summary>
        public zenlelixTipologia(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init exactly like the two-argument constructor.
        /// </summary>
        public zenlelixTipologia(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Default order matters: base defaults first, then every copied field from the component's
        /// template object of type 208, and only then blanks are filled. The copyFrom cast requires
        /// the template to be a zenlelixTipologia. Example: a template with empty Nome and
        /// Categoria gives Nome from getNextName(208, "Tipo"), Categoria "(non assegnato)", and an
        /// extrusion length of 1 if it was 0.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));

            if (Nome.Equals(""))
                Nome = component.getNextName(this.zenlelixType(), "Tipo");
            if (Categoria.Equals(""))
                Categoria = "(non assegnato)";
            // A zero extrusion length would make the volume of any extruded type zero, so it is
            // set to 1.
            if (Lunghezza_estrusione == 0)
                Lunghezza_estrusione = 1;

            // Utilizzata has no setter, so the flag is reset through setVar directly.
            setVar("Utilizzata", false);
            // The loop only serves to pick the first key in the dictionary's enumeration order as
            // the default element; with no elements loaded, Elemento keeps the copied value.
            if (elementi != null && elementi.Count > 0)
                foreach (string key in elementi.Keys)
                {     
                    // Writing the variable directly skips the Elemento setter, so onChangeElemento
                    // and loadGeometrie are not run here.
                    setVar("Elemento", key);
                    break;
                }
        }
        #endregion

        /// <summary>
        /// Loads the element dictionary on first use only; later calls leave an already loaded
        /// dictionary untouched, shared by all instances.
        /// </summary>
        public static void initTypes()
        {
            if (elementi == null)
                elementi = zenlelixComponent.loadTipologie();
       }

        /// <summary>
        /// Order: base init, then the shared element dictionary, coordinates and category list, and
        /// last onChangeElemento, which needs elementi. loadGeometrie assigns TipoGeometria the
        /// first geometry of the element whenever the element is found, so init resets that field
        /// for any object whose Elemento resolves.
        /// </summary>
        public override void init()
        {
            base.init();
            if (elementi == null)
                initTypes();

            coords = loadCoords(0);
            // The existing shared list is passed in and the returned list replaces it for all
            // instances.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 226, "Descrizione", false);
            onChangeElemento();
        }

        /// <summary>
        /// Picks grid properties to hide from the current geometry. Tipologie and Forma2D_desc are
        /// hidden for every object. A simple solid hides extrusion length and 2D shape, an extruded
        /// solid hides the 3D shape. Example: an element whose solidi lists only "Solido estruso"
        /// leaves one geometry choice, so TipoGeometria and Forma3D are both hidden.
        /// </summary>
        public override string[] getHideProperties()
        {

            List<string> props = new List<string>();

            props.AddRange(new string[] { "Tipologie", "Forma2D_desc" });
            if (TipoGeometria.Equals("Solido semplice"))
                props.AddRange(new string[] { "Lunghezza_estrusione", "Forma2D" });
            if( TipoGeometria.Equals("Solido estruso"))
                props.AddRange(new string[] { "Forma3D" });
            // With a single choice there is nothing to pick, so the geometry selector is hidden.
            if( _ListofTipoGeometria.Length <= 1)
                props.Add("TipoGeometria");

            return props.ToArray();
        }
        #region Methods

        /// <summary>
        /// Display text falls back step by step. Example: Nome "T1", Descrizione "Tubo", Modello
        /// "X", empty Marca gives "T1: Tubo [X]". A Marca with no Modello is not shown, and an
        /// empty Nome gives "(non assegnato)".
        /// </summary>
        public override string ToString()
        {
            if (!Marca.Equals("") && !Modello.Equals("") && !Nome.Equals(""))
                return Nome + ": " + Descrizione + " [" + Marca + ":" + Modello + "]";
            if (!Modello.Equals("") && !Nome.Equals(""))
                return Nome + ": " + Descrizione + " [" + Modello + "]";
            if (!Nome.Equals(""))
                return Nome + ": " + Descrizione;
            return "(non assegnato)";
        }
        /// <summary>
        /// Declares that this type has extended properties, the ones marked Extended(true) below.
        /// </summary>
        public override bool hasExtrasProps()
        {
            return true;
        }

        /// <summary>
        /// No separator is inserted, so the models path itself must end with one for the folder to
        /// be "tipologie" inside it.
        /// </summary>
        public override string getDefaultImportDataFolder(int mode)
        {
            return component.getModelsPath() + "tipologie";
        }

        /// <summary>
        /// Import is allowed in every mode; loadExternalData decides per file.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        /// <summary>
        /// Export is allowed in every mode; saveExternalData picks the format from the file name.
        /// </summary>
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        #endregion

        #region Edit

        /// <summary>
        /// Singular object name. It is also part of the drawing file names built in getViewName and
        /// the fallback element filter in getClassObjects.
        /// </summary>
        public override string objectName()
        {
            return "Tipologia";
        }

        /// <summary>
        /// Plural name, used as the prefix of the import and export file-dialog filters.
        /// </summary>
        public override string objectListName()
        {
            return "Tipologie";
        }

        /// <summary>
        /// Type code of this object. Commands, lookups and getObjects queries pass it as ot_type or
        /// as the type argument.
        /// </summary>
        public override int zenlelixType()
        {
            return 208;
        }

        /// <summary>
        /// Parent type code; getCategory casts objects of this type to zenlelixCategoriaTipologia.
        /// </summary>
        public override int zenlelixParent()
        {
            return 226;
        }

        /// <summary>
        /// Child field Categoria is matched against parent field Descrizione.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }

        /// <summary>
        /// Lists categories (type 226) whose Elemento matches the given parent. Locally the
        /// parent's Elemento is used, or its objectName when that is empty. For the archive the
        /// query runs on the shared cmpTipologie component with the raw Elemento and no fallback.
        /// Returns null in archive mode when this component has no shared archive.
        /// </summary>
        public override object[] getClassObjects(object parentObj, bool bArchivio)
        {
            zenlelixComponent comp = ((zenlelixObject)parentObj).component;

            if (!bArchivio)
            {
                string elemento = ((zenlelixObject)parentObj).getVarS("Elemento");
                if (elemento.Equals(""))
                    elemento = ((zenlelixObject)parentObj).objectName();

                return comp.getObjects(226, "Elemento", elemento, false);
            }
            else if (!Object.Equals(component.cmpTipologie, null))
                return comp.cmpTipologie.getObjects(226, "Elemento", ((zenlelixObject)parentObj).getVarS("Elemento"), false);

            return null;
        }

        /// <summary>
        /// Fixed icon index for this object type.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 159;
        }

        /// <summary>
        /// Nome is the property that identifies the object in lists and lookups.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Only the Forma2D label changes, gaining the element name, e.g. element "Tubo" gives
        /// "Forma2D del Tubo". Other properties keep their given description.
        /// </summary>
        public override string getPropertyDescription(string propname, string description)
        {
            if (propname.Equals("Forma2D"))
                return "Forma2D del " + Elemento;
            return description;
        }

        /// <summary>
        /// Drawing file name for the view: the component's active file names for indexes 3 and 2
        /// joined, then ".Tipologia.dwg" for drawmode 0 or ".Tipologia.3D.dwg" for drawmode 1.
        /// Other modes give an empty name.
        /// </summary>
        public override string getViewName(zenlelixDrawMode mode)
        {
            if (mode.drawmode == 0)
                return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectName() + ".dwg";
            if (mode.drawmode == 1)
                return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectName() + ".3D.dwg";
            return "";
        }

        /// <summary>
        ///  override per fornire eventuali opzioni di visualizzazione
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            // Only views reporting type 1 get options. draw casts mode.viewObjectOptions to
            // ViewOption and reads its grid flag.
            if (view.getTypeView() == 1)
                return new ViewOption(component, this);
            return null;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other object type. Elemento is assigned
        /// before TipoGeometria on purpose: its setter runs loadGeometrie, which resets
        /// TipoGeometria, and the next assignment restores the source value. Shapes are copied as
        /// stored strings rather than through the Forma2D/Forma3D properties. Extrusion length,
        /// parameters, tags and info fields other than Marca and Modello are not copied.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixTipologia src = (zenlelixTipologia)zenlelixObj;
            Nome = src.Nome;
            Categoria = src.Categoria;
            Elemento = src.Elemento;
            Descrizione = src.Descrizione;
            Udm = src.Udm;
            Costo = src.Costo;
            Peso = src.Peso;
            Marca = src.Marca;
            Modello = src.Modello;
            TipoGeometria = src.TipoGeometria;
            setVar("Forma2D", src.getVarS("Forma2D"));
            setVar("Forma3D", src.getVarS("Forma3D"));
        }

        /// <summary>
        /// Builds the full name as Marca:Modello:Nome, dropping missing leading parts. Example:
        /// Modello "X", Nome "T1" gives "X:T1". With no Nome the numeric ID is returned as text.
        /// </summary>
        public override string getName()
        {
            if (!Marca.Equals("") && !Modello.Equals("") && !Nome.Equals(""))
                return Marca + ":" + Modello + ":" + Nome;
            else if (!Modello.Equals("") && !Nome.Equals(""))
                return Modello + ":" + Nome;
            else if (!Nome.Equals(""))
                return Nome;
            return ID.ToString();
        }

        /// <summary>
        /// On insert a brand, model and name combination already known to the component is rejected
        /// before the empty-name check. Otherwise only an empty Nome fails validation.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.checkTipologia(Marca, Modello, Nome))
                return zenlelixCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();

        }

        /// <summary>
        /// override per alterare eventuali comandi
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // For command 1 in mode 0 the list shows the columns Nome, Categoria, Descrizione and
            // Elemento.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Categoria;Descrizione;Elemento";
            return ac;
        }

        /// <summary>
        /// Builds the menu as a dictionary keyed by title, so titles must be unique or Add throws.
        /// ExecuteAction rebuilds this dictionary and maps the action number back to a title with
        /// getCommandKey. The conditions below must give the same result at both calls, because the
        /// cmd numbers of the trailing entries depend on how many entries precede them.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand>
            getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cc = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = (int)zenlelixType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            cc.Add(ac.title, ac);

            // A 2D section is drawn (drawmode 0 in draw) only for extruded solids, so the plain
            // draw command appears only for them.
            if (TipoGeometria.Equals("Solido estruso"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = (int)zenlelixType();
                ac.objID = ID;
                ac.title = "Disegna";
                ac.icon = 1058;
                ac.bDataEditView = true;
                ac.bRefreshView = true;
                ac.bZoomExtend = true;
                ac.bDataListView = true;

                cc.Add(ac.title, ac);
            }
            // The 3D drawing command is offered for every geometry; draw handles drawmode 1.
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 5;
            ac.ot_type = (int)zenlelixType();
            ac.objID = ID;
            ac.drawmode = 1;
            ac.title = "Disegna 3D";
            ac.icon = 413;
            ac.bDataEditView = true;
            ac.bRefreshView = true;
            ac.bZoomExtend = true;
            cc.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 27;
            ac.ot_type = (int)zenlelixType();
            ac.objID = ID;
            ac.title = "Stampa";
            cc.Add(ac.title, ac);

            // Offered only when the Parametri getter yields at least one name=value entry, which
            // needs a resolved element with parameter names for the current shape.
            if (getNumParameters() > 0)
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 30;
                ac.ot_type = (int)zenlelixType();
                ac.objID = ID;
                ac.title = "Definisci parametri";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                cc.Add(ac.title, ac);
            }
            // This command targets the category type (226) rather than this object, hence no objID
            // and the list-action flags.
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 226;
            ac.title = "Definisci categorie";
            ac.icon = 1037;
            ac.bDataListView = true;
            ac.bDataTreeView = false;
            ac.bNoObjAction = true;
            ac.bListAction = true;

            cc.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 41;
            ac.ot_type = (int)zenlelixType();
            ac.objID = ID;
            ac.title = "Visualizza immagine";


            // Picture lookup order in the etc folder: Nome.jpg, then Categoria.ShapeType.jpg, then
            // Categoria.jpg, falling back to Nome.jpg. Example: Nome "T1", Categoria "Tubi", 2D
            // type "Circolare cava" tries T1.jpg, "Tubi.Circolare cava.jpg" and Tubi.jpg in that
            // order.
            if (File.Exists(component.getEtcPath() + Nome + ".jpg"))
                ac.filename = component.getEtcPath() + Nome + ".jpg";
            else if (Forma2D != null && File.Exists(component.getEtcPath() + Categoria + "." + Forma2D.Tipo + ".jpg"))
                ac.filename = component.getEtcPath() + Categoria + "." + Forma2D.Tipo + ".jpg";
            else if (File.Exists(component.getEtcPath() + Categoria + ".jpg"))
                ac.filename = component.getEtcPath() + Categoria + ".jpg";
            else
                ac.filename = component.getEtcPath() + Nome + ".jpg";


            // The command is listed only if the chosen picture exists, which for the fallback
            // means Nome.jpg.
            if (File.Exists(ac.filename))
                cc.Add(ac.title, ac);

            // Import is offered only from a local, non-archive component that has a shared archive
            // attached. objID 0 with bNoObjAction means it does not act on this record.
            if (!component.isArchivio("") && !Object.Equals(component.cmpTipologie, null))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.bSend2obj = true;
                // Sequential number after the existing entries. Example: with six commands already
                // present, this gets 7.
                ac.cmd = cc.Count + 1;
                ac.bDataListView = true;
                ac.icon = 1236;
                ac.ot_type = (int)zenlelixType();
                ac.objID = 0;
                ac.title = "Importa da archivio condiviso";
                ac.bRefreshView = false;
                ac.bNoObjAction = true;
                cc.Add(ac.title, ac);
            }

            // One entry per wizard, titled with the wizard title; ExecuteAction finds the wizard
            // by matching that title.
            foreach (zenlelixWizardTipologia wiz in component.wizTipologie)
            {
                ac = new zenlelixActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = cc.Count + 1;
                ac.bDataListView = true;
                ac.icon = wiz.icon;
                ac.title = wiz.title;
                ac.bRefreshView = false;
                cc.Add(ac.title, ac);

            }
            // The risk-document entry exists only when the file extension reported by getExt is
            // "pos".
            if (getExt().Equals("pos"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = cc.Count + 1;
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 1089;
                ac.ot_type = (int)zenlelixType();
                ac.objID = ID;
                ac.title = "Visualizza Rischi";
                ac.bRefreshView = true;
                cc.Add(ac.title, ac);
            }

            return cc;
        }

        /// <summary>
        /// Dispatches a menu action by the title getCommandKey finds for the action number. Risk
        /// and wizard actions return true. The import block does not return, so control continues
        /// to the wizard loop and then base.ExecuteAction handles the remaining titles.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            // Opens the Nome.doc risk template from the safety folder after printTemplate fills
            // it. The action counts as handled even when the file is missing.
            if (key.Contains("Rischi"))
            {
                string path = getRischioPath();
                if ((!path.Equals("")) && (File.Exists(path)))
                {
                    path = printTemplate(path, 0);
                    if (File.Exists(path))
                    {
                        zenlelixActionCommand mc = new zenlelixActionCommand(component, this);
                        mc.ShowDocumentEditor(path, false);
                    }
                }
                return true;
            }
            if (key.StartsWith("Importa") && !Object.Equals(component.cmpTipologie, null))
            {
                // The user picks a record in the shared archive's list editor. Closing the window
                // gives null, which skips the import.
                zenlelixTipologia selected = (zenlelixTipologia)(object)zenlelixActionCommand.SelectByListEditor(component.cmpTipologie, this,
                    "Seleziona riga e doppio click per accettare. Chiudi finestra per annullare", zenlelixType(), "", true);
                // A selected record with index 0 or less is ignored.
                if (!Object.Equals(selected, null) && selected.index > 0)
                    try
                    {
                        // Asks for the new local name, pre-filled with the archive name.
                        String newname = zenlelixActionCommand.getInputString(component, this, "Rinomina", selected.Nome);
                        // The category is looked up both in the archive and locally so it can be
                        // copied only when the local component lacks it.
                        zenlelixCategoriaTipologia cat = (zenlelixCategoriaTipologia)component.cmpTipologie.getObject(226,
                                "Descrizione", selected.Categoria);
                        zenlelixCategoriaTipologia cat_des = (zenlelixCategoriaTipologia)component.getObject(226,
                                "Descrizione", selected.Categoria);
                        // Steps follow the same order as the add factory: row, defaults, copied
                        // values, then the new name. setDefault must run before copyFrom so the
                        // archive values overwrite the template defaults.
                        zenlelixTipologia newtipologia = new zenlelixTipologia(component);
                        newtipologia.createDataRow();
                        newtipologia.setDefault();
                        newtipologia.copyFrom(selected);
                        newtipologia.Nome = newname;
                        component.addNewObject(newtipologia);

                        //se non eè ancora a dytabase importo anche categoria
                        if (!Object.Equals(cat, null) && Object.Equals(cat_des, null))
                        {
                            cat_des = new zenlelixCategoriaTipologia(component);
                            cat_des.createDataRow();
                            cat_des.setDefault();
                            component.addNewObject(cat_des);
                            cat_des.copyFrom(cat);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any failure during import is reported in a message box and nothing is
                        // rethrown.
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile importare la tipologia: " + exc.Message);
                    }
            }
            // Only the wizard whose title matches runs. A null result from create means the user
            // cancelled, and the action is still reported as handled.
            foreach (zenlelixWizardTipologia wiz in component.wizTipologie)
                if (key.Equals(wiz.title))
                {
                    if (wiz.create(component) == null)
                        zenlelixActionCommand.ShowMessage(component, this, "Comando annullato");
                    return true;
                }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Lookup editor hook. Manutenzione always yields an empty string. Articolo opens the
        /// price-list editor on type 101 and returns the selected item's Articolo value, or empty
        /// if nothing is chosen. Any other field keeps the value passed in.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Manutenzione"))
                return "";
            if (varname.Equals("Articolo"))
            {
                zenlelixObject articolo = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona dall'elenco prezzi", 101, "", true);
                if (!Object.Equals(articolo, null))
                    return articolo.getVarS("Articolo");
                return "";
            }
            return value;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Grid converter giving a closed drop-down (exclusive standard values, no free text) for
        /// the properties listed below. It reads the static lists at call time, so after
        /// loadGeometrie replaces them the next drop-down shows the new choices. Properties it does
        /// not recognise get null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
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
                if (context.PropertyDescriptor.Name.Equals("Forma2D"))
                {
                    return new StandardValuesCollection(_ListofForme2D);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoGeometria"))
                {
                    return new StandardValuesCollection(_ListofTipoGeometria);
                }
                else if (context.PropertyDescriptor.Name.Equals("Forma3D"))
                {
                    return new StandardValuesCollection(_ListofForme3D);
                }
                else if (context.PropertyDescriptor.Name.Equals("Elemento"))
                {
                    // Element choices are the keys of the shared element dictionary loaded by
                    // initTypes.
                    return new StandardValuesCollection(elementi.Keys);
                }
                else if (context.PropertyDescriptor.Name.Equals("Categoria"))
                {
                    return new StandardValuesCollection(_ListofCategorie);
                }
                else if (context.PropertyDescriptor.Name.Equals("Udm"))
                {
                    return new StandardValuesCollection(_ListofUdm);
                }
                return null;
            }
        }
        /// <summary>
        /// Nome also names this record's files: the Nome.jpg picture and the Nome.doc risk
        /// document.
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 0)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }

        /// <summary>
        /// RefKey ties Categoria to the category's Descrizione, the same link
        /// zenlelixParentRelation declares.
        /// </summary>
        [Description("Categoria")]
        [Category("A) Generale")]
        [Position(2, 2, 0)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "CategoriaTipologia.Descrizione")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        /// <summary>
        /// Reads with "(non assegnato)" as the fallback text. Setting it reloads the shared
        /// geometry and shape lists for the new element and resets TipoGeometria to that element's
        /// first geometry, which is why the grid is refreshed.
        /// </summary>
        [DisplayName("Applicabile a")]
        [Description("Definisce il tipo di elemento a cui è applicabile la tipologia")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Elemento
        {
            get { return getCheckString("Elemento", "(non assegnato)"); }
            set
            {
                setVar("Elemento", value);
                onChangeElemento();
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Chosen from _ListofUdm through the converter; export writes it on the Costo node.
        /// </summary>
        [Description("Unità di misura")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Extended(true)]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }

        /// <summary>
        /// Export writes it with at most two decimals (format "0.##").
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
        /// Mass per unit of measure, stored under the variable name Peso.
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
        /// Read-only in the grid; setDefault resets it to false through setVar.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Indica se la tipologia è stata utilizzata")]
        [Category("A) Generale")]
        [Extended(true)]
        public bool Utilizzata
        {
            get { return getVarB("Utilizzata"); }
        }

        /// <summary>
        /// Names of parent types joined by ';'. The XML import fills it from nested Tipologia
        /// nodes, and getHideProperties hides it in the grid.
        /// </summary>
        [Description("Eventuale tipologie di cui fa parte")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Tipologie
        {
            get { return getCheckString("Tipologie", ""); }
            set { setVar("Tipologie", value); }
        }

        [Description("Tags cui è associata la tipologia")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Tags
        {
            get { return getVarS("Tags"); }
            set { setVar("Tags", value); }
        }

        /// <summary>
        /// The find editor returns an empty value for this field (see find).
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Elemento del manuale di manutenzione")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Manutenzione
        {
            get { return getVarS("Manutenzione"); }
            set { setVar("Manutenzione", value); }
        }

        /// <summary>
        /// The find editor fills this from a price-list item chosen in the list editor (see find).
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Voce dell'elenco prezzi di riferimento")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }
        /// <summary>
        /// Falls back to the first entry of the current shared geometry list, so the default
        /// depends on the last element loaded by loadGeometrie.
        /// </summary>
        [DisplayName("Geometria")]
        [Description("Tipo di geometria")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoGeometria
        {
            get { return getCheckString("TipoGeometria", _ListofTipoGeometria[0]); }
            set { setVar("TipoGeometria", value); }
        }

        /// <summary>
        /// Shape objects come from component.getObject(264, 1) and are filled by set with this
        /// record's stored shape string, e.g. "Circolare cava;0.2;5" as built by the import. The
        /// setter stores the string returned by get on component.getObject(264, 2).
        /// </summary>
        [Editor(typeof(edsForma2DEditor), typeof(UITypeEditor))]
        [DisplayName("Forma 2D")]
        [WDescription("Forma 2D")]
        [Category("C) Geometria")]
        public zenlelixForma2D Forma2D
        {
            get
            {
                zenlelixForma2D f2d = (zenlelixForma2D)(object)component.getObject(264, 1);
                f2d.set(getVarS("Forma2D"));
                return f2d;
            }
            set
            {
                zenlelixForma2D f2d = (zenlelixForma2D)(object)component.getObject(264, 2);
                setVar("Forma2D", f2d.get());
            }
        }

        /// <summary>
        /// Same pattern as Forma2D with type 265. The stored string has the form "Cubo;L;W;H" or
        /// "Cilindro;r;h", as built by the import.
        /// </summary>
        [Editor(typeof(edsForma3DEditor), typeof(UITypeEditor))]
        [DisplayName("Forma 3D")]
        [Description("Forma 3D")]
        [Category("C) Geometria")]
        public zenlelixForma3D Forma3D
        {
            get
            {
                zenlelixForma3D f3d = (zenlelixForma3D)(object)component.getObject(265, 1);
                f3d.set(getVarS("Forma3D"));
                return f3d;
            }
            set
            {
                zenlelixForma3D f3d = (zenlelixForma3D)(object)component.getObject(265, 2);
                setVar("Forma3D", f3d.get());

            }
        }

        /// <summary>
        /// Length in metres, shown in feet for imperial units. draw multiplies it by 100 to work in
        /// centimetres, and getVolume multiplies the section area by it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza elemento tipo")]
        [Description("Lunghezza di estrusione dell'elemento tipo")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]

        public double Lunghezza_estrusione
        {
            get { return getVarD("Lunghezza_estrusione"); }
            set { setVar("Lunghezza_estrusione", value); }
        }

        /// <summary>
        /// Computed on every read by getVolume; there is no setter.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Volume
        {
            get { return getVolume(); }
        }

        /// <summary>
        /// Plan area computed on every read by getSuperficie.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie XY")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Superficie
        {
            get { return getSuperficie(); }
        }


        /// <summary>
        /// The getter lists the current shape's parameter names in element order and takes each
        /// value from the stored string, so unknown names are dropped and missing ones get empty
        /// values. Example: names "DN;PN" and stored "PN=10;DN=200" give "DN=200;PN=10"; stored ""
        /// gives "DN=;PN=". Without a resolved element or shape it returns "". Any exception
        /// returns what was built so far.
        /// </summary>
        [Description("Parametri")]
        [Category("P) Parametri")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string Parametri
        {
            get
            {
                string Parametri = "";
                string s = getVarS("Parametri");
                string var;
                try
                {
                    string[] ps = getElementoParameters();
                    if (ps == null)
                        return "";
                    for (int i = 1; i <= ps.Length; i++)
                    {
                        // Stored entries may be separated by ';' or ',' (see extractParameter).
                        var = extractParameter(ps[i - 1], s);
                        Parametri += ps[i - 1] + "=" + var;
                        // The separator goes only between entries, so no trailing ';' is written.
                        if (i < ps.Length)
                            Parametri += (";");
                    }
                }
                catch
                {

                }
                return Parametri;
            }
            set { setVar("Parametri", value); }
        }
        /// <summary>
        /// First part of the full name built by getName and of the archive key used on import.
        /// </summary>
        [Description("Marca")]
        [Category("I) Info")]
        [Position(3, 3, 0)]
        [Extended(true)]
        public string Marca
        {
            get { return getVarS("Marca"); }
            set { setVar("Marca", value); }
        }

        [Description("Modello")]
        [Category("I) Info")]
        [Position(4, 4, 0)]
        [Extended(true)]
        public string Modello
        {
            get { return getVarS("Modello"); }
            set { setVar("Modello", value); }
        }

        [Description("Normativa")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public string Normativa
        {
            // Read with getVarS0, unlike most other string fields.
            get { return getVarS0("Normativa"); }
            set { setVar("Normativa", value); }
        }
        [Description("Certificazioni")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public string Certificazioni
        {
            get { return getVarS0("Certificazioni"); }
            set { setVar("Certificazioni", value); }
        }
        [DisplayName("Link")]
        [Description("Link web")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public string WebLink
        {
            get { return getVarS("WebLink"); }
            set
            {
                setVar("WebLink", value);
            }
        }

        /// <summary>
        /// The picture is cached after the first load and is null while no Nome.jpg exists.
        /// Assigning a picture also saves it as JPEG to Nome.jpg in the etc folder.
        /// </summary>
        [Editor(typeof(zenlelixImageEditor), typeof(UITypeEditor))]
        [Description("Immagine")]
        [Category("I) Info")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public Image Immagine
        {
            get
            {
                if (Object.Equals(_image, null) && File.Exists(component.getEtcPath() + Nome + ".jpg"))
                    _image = Image.FromFile(component.getEtcPath() + Nome + ".jpg");
                return _image;
            }
            set
            {
                _image = value;
                _image.Save(component.getEtcPath() + Nome + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
        /// <summary>
        /// Recomputes the 2D shape description, stores it through setVarS and returns the result of
        /// that call; the grid hides it via getHideProperties.
        /// </summary>
        public string Forma2D_desc
        {
            get
            {
                return setVarS("Forma2D_desc", Forma2D.ToString());
            }
        }
        #endregion

        #region Drawing methods
        /// <summary>
        /// Draws only when the component's current draw object for this view is of this type.
        /// Geometry goes on this object's layer, and the previous layer is restored at the end.
        /// Units are centimetres, matching getUnit.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            if (component.getDrawObject(mode.view).zenlelixType() != this.zenlelixType())
                return;
            ViewOption opt = (ViewOption)mode.viewObjectOptions;
            if (!Object.Equals(opt, null) && opt.bGrid)
            {
                mode.cadView().setColor(zenlelixColor.acqua);
                mode.cadView().setColor(zenlelixColor.foreground);
            }
            zenlelixObject draw = component.getDrawObject(mode.view);

            string layer = getLayerName(mode);
            mode.view.addLayer(layer, zenlelixColor.foreground, 0, true);
            // The previous layer name is kept so it can be switched back after drawing.
            string restoreLayer = mode.view.changeLayer(layer);

            // Drawmode 0 draws the 2D cross-section of an extruded solid centred on the origin.
            // The link and tooltip make the drawn section point back to this record.
            if (mode.drawmode == 0 /*view mode*/ && TipoGeometria.Equals("Solido estruso"))
            {
                zenlelixForma2D frm = Forma2D;
                mode.view.setLink(getLink());
                mode.view.setTooltip(Descrizione);
                mode.cadView().setColor(zenlelixColor.green);

                // Pen width equals the wall thickness in centimetres.
                mode.cadView().setPenWidth(frm.getSpessore(uSdM_L.cm));
                // Full and hollow circular sections are both drawn as one circle of half the
                // diameter.
                if (frm.Tipo.Equals("Circolare piena"))
                {
                    mode.cadView().addCircle(0, 0, frm.getDiametro(uSdM_L.cm) / 2);
                }
                else if (frm.Tipo.Equals("Circolare cava"))
                {
                    mode.cadView().addCircle(0, 0, frm.getDiametro(uSdM_L.cm) / 2);
                }
                else if (frm.Tipo.StartsWith("Rettangolare aperta"))
                {
                    // Open U-shaped outline: up the left side, along the base, up the right side,
                    // not closed. Example: length 100 and height 50 give (0,50), (0,0), (100,0),
                    // (100,50).
                    mode.cadView().polylineStart(zenlelixColor.foreground, "VUOTO", 4);
                    mode.cadView().polylineAdd(0, frm.getAltezza(uSdM_L.cm));
                    mode.cadView().polylineAdd(0, 0);
                    mode.cadView().polylineAdd(frm.getLunghezza(uSdM_L.cm), 0);
                    mode.cadView().polylineAdd(frm.getLunghezza(uSdM_L.cm), frm.getAltezza(uSdM_L.cm));
                    mode.cadView().polylineEnd(false);
                }
                else if (frm.Tipo.Equals("Ovoidale"))
                {
                    // With r as a third of the diameter: a top half-circle of radius r at the
                    // origin, two side arcs of radius 3r centred at (±2r, 0), and a bottom arc of
                    // radius r/2 centred at (0, -1.5r). Example: diameter 90 gives r 30, side arcs
                    // of radius 90 at ±60 and a bottom arc of radius 15 at (0,-45).
                    double raggio = frm.getDiametro(uSdM_L.cm) / 3;
                    double angolo = 36.87;
                    mode.cadView().addArc(0, 0, raggio, 0, Math.PI);
                    mode.cadView().addArc(2 * raggio, 0, 3 * raggio, Math.PI, (180 + angolo) * Math.PI / 180);
                    mode.cadView().addArc(-2 * raggio, 0, 3 * raggio, -angolo * Math.PI / 180, 0);
                    mode.cadView().addArc(0, -1.5 * raggio, raggio / 2, (180 + angolo) * Math.PI / 180, (360 - angolo) * Math.PI / 180);
                }
                else if (frm.Tipo.StartsWith("Trapezia"))
                {
                    double lunghezza = frm.getLunghezza(uSdM_L.cm);
                    double larghezza = frm.getAltezza(uSdM_L.cm);
                    // Each side leans outward by height times the tangent of the inclination.
                    // Example: length 100, height 50 and 45° give offset 50 and points (-50,50),
                    // (0,0), (100,0), (150,50).
                    double offset = larghezza * Math.Tan(frm.getInclinazione() * Math.PI / 180);
                    mode.cadView().polylineStart(zenlelixColor.foreground, "VUOTO", 4);
                    mode.cadView().polylineAdd(-offset, larghezza);
                    mode.cadView().polylineAdd(0, 0);
                    mode.cadView().polylineAdd(lunghezza, 0);
                    mode.cadView().polylineAdd(lunghezza + offset, larghezza);
                    mode.cadView().polylineEnd(false);
                }
                else if (frm.Tipo.StartsWith("Scatolare"))
                {
                    point2D[] ps = frm.getPoints(uSdM_L.cm);
                    // Box sections use the shape's own closed outline; nothing is drawn when it
                    // has no points.
                    if (!Object.Equals(ps, null) && ps.Length != 0)
                    {
                        mode.cadView().polylineStart(zenlelixColor.foreground, "VUOTO", ps.Length);
                        foreach (point2D p in ps)
                            mode.cadView().polylineAdd(p.x, p.y);
                        mode.cadView().polylineEnd(true);
                    }
                }
                else if (frm.Tipo.Equals("Poligonale aperta"))
                {
                    if (!Object.Equals(frm.Punti, null))
                    {
                        // Open polylines use zero pen width and take the stored Punti coordinates
                        // as they are, with no unit conversion.
                        mode.cadView().setPenWidth(0);
                        mode.cadView().polylineStart(zenlelixColor.foreground, "VUOTO", frm.Punti.Length);
                        for (int i = 1; i <= frm.Punti.Length; i++)
                            mode.cadView().polylineAdd(frm.Punti[i - 1].x, frm.Punti[i - 1].y);
                        mode.cadView().polylineEnd(false);
                    }
                }
            }
            else if (mode.drawmode == 1 /*rendering 3D mode*/)
            {
                // Drawmode 1 is the 3D view. For an extruded solid it prepares a guide line along
                // X from the origin to the extrusion length in centimetres (metres × 100), and a
                // profile built from the 2D shape's points.
                if (TipoGeometria.Equals("Solido estruso") && Lunghezza_estrusione > 0 && Forma2D != null)
                {
                    mode.cadView().setColor(zenlelixColor.green);
                    mode.cadView().setPenWidth(Forma2D.getSpessore(uSdM_L.cm));
                    List<point3D> guida3D = new List<point3D>();
                    List<point3D> dima3D = new List<point3D>();
                    guida3D.Add(new point3D(0, 0, 0));
                    guida3D.Add(new point3D(Lunghezza_estrusione * 100, 0, 0));
                    dima3D.AddRange(point3D.getList3D(Forma2D.getPoints(uSdM_L.cm)));
                }
                else if (TipoGeometria.Equals("Solido semplice") && Forma3D != null)
                {
                    // Simple solids sit at the origin; only Cubo (box of length, width, height)
                    // and Cilindro (radius, height) produce geometry.
                    if (Forma3D.Tipo.Equals("Cubo"))
                        mode.cadView().addRectangle3D(0, 0, 0, Forma3D.getLunghezza(uSdM_L.cm), Forma3D.getLarghezza(uSdM_L.cm), Forma3D.getAltezza(uSdM_L.cm), 0);
                    else if (Forma3D.Tipo.Equals("Cilindro"))
                        mode.cadView().addCilindro(0, 0, 0, Forma3D.getRaggio(uSdM_L.cm), Forma3D.getAltezza(uSdM_L.cm));
                }
            }
            // Reached on every path after the layer change, since the only early return comes
            // before it.
            mode.view.changeLayer(restoreLayer);

        }
        #endregion

        #region Import/Export

        public override String getFilterImportData(int mode)
        {
            // File-dialog filter that limits import to .xml files.
            return objectListName() + "File xml|*.xml";
        }

        /// <summary>
        /// Imports an ArchivioTipologie XML file. Order: Set defaults, Parametro definitions,
        /// CategoriaTipologia entries, then Tipologia records. Files not ending in ".xml"
        /// (case-sensitive) return false, and so do load errors. A file whose root is not
        /// ArchivioTipologie returns true with nothing imported.
        /// </summary>
        public override bool loadExternalData(string filename)
        {

            if (!filename.EndsWith(".xml"))
                return false;
            String Categoria = "Varie";
            String Marca = "";
            String Link = "";
            String Layer = "0";
            String Modello = "";
            String Normativa = "";
            String Udm = "cad";
            String Geometria = "";
            String Elemento = "";

            // Conversions below use the thread culture, so the component culture is set for the
            // import and restored before each return.
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.zenlelixCulture;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs referenced by the file are not
            // fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(filename);
            }
            catch (Exception exc)
            {
                zenlelixActionCommand.ShowMessage(component, this, "Errore di importazione: " + exc.Message);
                doc = null;
                Thread.CurrentThread.CurrentCulture = oldCulture;
                return false;
            }
            if (doc.SelectNodes("ArchivioTipologie").Count == 0)
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
                return true;
            }

            // Set nodes hold Var/Value pairs giving file-wide defaults. Empty values leave the
            // built-in defaults, e.g. Categoria "Varie" and Udm "cad".
            foreach (XmlNode cell in doc.SelectNodes("ArchivioTipologie/Set"))
            {
                string var = "";
                string value = "";
                foreach (XmlAttribute at in cell.Attributes)
                {
                    if (at.Name.Equals("Var"))
                        var = at.Value;
                    else if (at.Name.Equals("Value"))
                        value = at.Value;
                }
                if (var.Equals("Categoria") && !value.Equals(""))
                    Categoria = value;
                else if (var.Equals("Info.Marca") && !value.Equals(""))
                    Marca = value;
                else if (var.Equals("Info.Modello") && !value.Equals(""))
                    Modello = value;
                else if (var.Equals("Info.Normativa") && !value.Equals(""))
                    Normativa = value;
                else if (var.Equals("Info.Link") && !value.Equals(""))
                    Link = value;
                else if (var.Equals("Costo.Udm") && !value.Equals(""))
                    Udm = value;
                else if (var.Equals("Layer") && !value.Equals(""))
                    Layer = value;
                else if (var.Equals("Geometria") && !value.Equals(""))
                    Geometria = value;
                else if (var.Equals("Elemento") && !value.Equals(""))
                    Elemento = value;
            }

            // Parameter definitions are passed to checkParametro; nodes without a Name are
            // skipped, and the type defaults to "double".
            foreach (XmlNode cell in doc.SelectNodes("ArchivioTipologie/Parametro"))
            {
                string cat = "";
                string name = "";
                string desc = "";
                string udm = "";
                string tipo = "double";
                string limiti = "";
                string def = "";
                foreach (XmlAttribute at in cell.Attributes)
                {
                    if (at.Name.Equals("Categoria"))
                        cat = at.Value;
                    else if (at.Name.Equals("Name"))
                        name = at.Value;
                    else if (at.Name.Equals("Description"))
                        desc = at.Value;
                    else if (at.Name.Equals("Udm"))
                        udm = at.Value;
                    else if (at.Name.Equals("Tipo"))
                        tipo = at.Value;
                    else if (at.Name.Equals("Limiti"))
                        limiti = at.Value;
                    else if (at.Name.Equals("Default"))
                        def = at.Value;
                }
                if (!name.Equals(""))
                    component.checkParametro(name, cat, desc, udm, tipo, limiti, def);
            }
            // Category definitions go to checkCategoriaTipologia; entries without a Description
            // are skipped. Scala must parse as a 16-bit integer.
            foreach (XmlNode cell in doc.SelectNodes("ArchivioTipologie/CategoriaTipologia"))
            {
                string desc = "";
                int scala = 0;
                string forme = "";
                string parametri = "";

                foreach (XmlAttribute at in cell.Attributes)
                {
                    if (at.Name.Equals("Description"))
                        desc = at.Value;
                    else if (at.Name.Equals("Scala"))
                        scala = Convert.ToInt16(at.Value);
                    else if (at.Name.Equals("Forme"))
                        forme = at.Value;
                    else if (at.Name.Equals("Parametri"))
                        parametri = at.Value;
                }
                if (!desc.Equals(""))
                    component.checkCategoriaTipologia(desc, parametri, scala, forme);
            }
            // Per-record values start from the file-wide defaults. Layer, Marca, Modello, Udm,
            // Elemento and Link are assigned to the shared locals, so a value set by one Tipologia
            // node carries over to the nodes after it.
            foreach (XmlNode cell in doc.SelectNodes("ArchivioTipologie/Tipologia"))
            {
                String NomeTipo = "";
                String descrizione = "";
                // Each record starts from the current default category, which the end of the loop
                // updates.
                String sCategoria = Categoria;

                String sForma = "(non assegnato)";
                String tshape = "Cubo";
                String sForma2D = "(non assegnato)";

                double spessore = 0;
                double inclinazione = 0;
                double pendenza = 0;

                double lato1 = 0, lato2 = 0, lato3 = 0;
                double diametro = 0, diametro_int = 0;
                double peso = 0;
                double estrusione = 0;
                string res_poligonale = "";

                string sParametri = "";
                string sTipologie = "";
                string Udm_res = Udm;
                double Costo_res = 0;

                string TipoRetino = "VUOTO";
                string NomeRetino = "ANGLE";
                double ScalaRetino = 1;
                double OrientamentoRetino = 0;
                string poligonale = "";
                foreach (XmlAttribute at in cell.Attributes)
                {
                    if (at.Name.Equals("Name"))
                        NomeTipo = at.Value;
                    else if (at.Name.Equals("Description"))
                        descrizione = at.Value;
                    else if (at.Name.Equals("Categoria"))
                        sCategoria = at.Value;
                    else if (at.Name.Equals("Peso"))
                        peso = Convert.ToDouble(at.Value);
                    else if (at.Name.Equals("Layer"))
                        Layer = at.Value;
                    else if (at.Name.Equals("Marca"))
                        Marca = at.Value;
                    else if (at.Name.Equals("Modello"))
                        Modello = at.Value;
                    else if (at.Name.Equals("Udm"))
                        Udm = at.Value;
                    else if (at.Name.Equals("Elemento"))
                        Elemento = at.Value;
                    else if (at.Name.Equals("Link"))
                        Link = at.Value;
                }
                // Child nodes add geometry, block, cost, info, parameter and parent-type details
                // to the record.
                foreach (XmlNode sottocell in cell.ChildNodes)
                {
                    string fparName = "";
                    string fparValue = "";
                    string fparLivello = "";
                    if (sottocell.Name.Equals("Geometria"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Forma"))
                                sForma = at.Value;
                            else if (at.Name.Equals("Tipo"))
                                Geometria = at.Value;
                            else if (at.Name.Equals("Solido"))
                                tshape = at.Value;
                            else if (at.Name.StartsWith("Diametro_interno"))
                            {
                                diametro_int = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m);
                            }
                            else if (at.Name.StartsWith("Diametro"))
                                diametro = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m);
                            else if (at.Name.StartsWith("Raggio"))
                                diametro = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m) * 2;
                            else if (at.Name.Equals("Lunghezza"))
                                lato1 = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m);
                            else if (at.Name.Equals("Larghezza"))
                                lato2 = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m);
                            else if (at.Name.Equals("Altezza"))
                                lato3 = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m);
                            else if (at.Name.Equals("Pendenza"))
                                pendenza = ExtConvert.ToDouble(at.Value);
                            else if (at.Name.Equals("Inclinazione"))
                                inclinazione = ExtConvert.ToDouble(at.Value);
                            else if (at.Name.Equals("Spessore"))
                                spessore = ExtConvert.ToDoubleUL(at.Value, uSdM_L.mm);
                            else if (at.Name.Equals("Punti"))
                                res_poligonale = at.Value;
                            else if (at.Name.Equals("Lunghezza_estrusione"))
                                estrusione = ExtConvert.ToDoubleUL(at.Value, uSdM_L.m);
                        }
                    }
                    else if (sottocell.Name.Equals("RefBlocco"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Nome"))
                                sForma2D = at.Value;
                            else if (at.Name.Equals("TipoRetino"))
                                TipoRetino = at.Value;
                            else if (at.Name.Equals("NomeRetino"))
                                NomeRetino = at.Value;
                            else if (at.Name.Equals("ScalaRetino"))
                                ScalaRetino = Convert.ToDouble(at.Value);
                            else if (at.Name.Equals("OrientamentoRetino"))
                                OrientamentoRetino = Convert.ToDouble(at.Value);
                            else if (at.Name.Equals("DimensioniBlocco"))
                                Convert.ToBoolean(at.Value);
                            else if (at.Name.Equals("UdmBlocco"))
                                Convert.ToDouble(at.Value);
                        }
                    }
                    else if (sottocell.Name.Equals("BloccoVerso"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Scala"))
                                Convert.ToDouble(at.Value);
                        }
                    }
                    else if (sottocell.Name.Equals("BloccoInfo"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Scala"))
                                Convert.ToDouble(at.Value);
                        }
                    }
                    else if (sottocell.Name.Equals("Poligonale"))
                        poligonale = sottocell.InnerText;
                    else if (sottocell.Name.Equals("Parametri"))
                        sParametri = sottocell.InnerText;
                    else if (sottocell.Name.Equals("Costo"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Udm"))
                                Udm_res = at.Value;
                            else if (at.Name.Equals("Valore"))
                                Costo_res = Convert.ToDouble(at.Value);
                        }
                    }
                    else if (sottocell.Name.Equals("Info"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Marca"))
                                Marca = at.Value;
                            else if (at.Name.Equals("Modello"))
                                Modello = at.Value;
                            else if (at.Name.Equals("webLink"))
                                Link = at.Value;
                        }
                    }
                    else if (sottocell.Name.Equals("Parametro"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Nome"))
                            {
                                fparName = at.Value;
                            }
                            else if (at.Name.Equals("Valore"))
                            {
                                fparValue = at.Value;
                            }
                        }
                    }
                    else if (sottocell.Name.Equals("Tipologia"))
                    {
                        foreach (XmlAttribute at in sottocell.Attributes)
                        {
                            if (at.Name.Equals("Nome"))
                            {
                                fparLivello = at.Value;
                            }
                        }
                    }
                    // Each Parametro child with both a name and a value adds "name=value" to the
                    // list. Example: DN=200, then PN=10, gives "DN=200;PN=10".
                    if (!fparName.Equals("") && !fparValue.Equals(""))
                    {
                        if (sParametri.Equals(""))
                            sParametri = fparName + "=" + fparValue;
                        else
                            sParametri = sParametri + ";" + fparName + "=" + fparValue;
                    }
                    // Names of nested Tipologia children are joined with ';' into the parent-type
                    // list stored in Tipologie.
                    if (!fparLivello.Equals(""))
                    {
                        if (sTipologie.Equals(""))
                            sTipologie = fparLivello;
                        else
                            sTipologie = sTipologie + ";" + fparLivello;
                    }
                }
                try
                {
                    // The record is found or created by checkDefaultTipologiaEx under the key
                    // Marca:Modello:Name, matching getName. Shape strings are written only when a
                    // record comes back.
                    zenlelixTipologia newTipology =
                        component.checkDefaultTipologiaEx(sCategoria,
                        Marca + ":" + Modello + ":" + NomeTipo,
                        descrizione, Elemento, Geometria, sForma, Udm_res, Costo_res, sParametri, false);
                    if (newTipology != null)
                    {
                        // Missing dimensions default to 1 so the solid is never degenerate.
                        // Example: Solido "Cilindro" with Diametro 0.4 and no Altezza gives
                        // "Cilindro;0.2;1". Numbers are formatted with the component culture set
                        // above.
                        if (Geometria.Equals("Solido semplice"))
                        {
                            if (lato1 == 0) lato1 = 1;
                            if (lato2 == 0) lato2 = 1;
                            if (lato3 == 0) lato3 = 1;
                            if (diametro == 0) diametro = 1;

                            if (tshape.Equals("Cubo"))
                                newTipology.setVar("Forma3D", tshape + ";" + lato1.ToString() + ";" + lato2.ToString() + ";" + lato3.ToString());
                            else if (tshape.Equals("Cilindro"))
                                newTipology.setVar("Forma3D", tshape + ";" + (diametro / 2).ToString() + ";" + lato3.ToString());
                            else if (tshape.Equals("Sfera"))
                                newTipology.setVar("Forma3D", tshape + ";" + (diametro / 2).ToString());
                        }
                        else if (Geometria.Equals("Solido estruso"))
                        {
                            // Plain "Circolare" is stored as a hollow circle: "Circolare
                            // cava;diameter;thickness".
                            if (sForma.Equals("Circolare") || sForma.Equals("Circolare cava"))
                                newTipology.setVar("Forma2D", "Circolare cava;" + diametro.ToString() + ";" + spessore.ToString());
                            else if (sForma.Equals("Coassiale"))
                                newTipology.setVar("Forma2D", "Coassiale;" + diametro + ";" + diametro_int + ";" + spessore.ToString());
                            else if (sForma.Equals("Circolare piena"))
                                newTipology.setVar("Forma2D", sForma + ";" + diametro.ToString());
                            else if (sForma.Equals("Scatolare"))
                                newTipology.setVar("Forma2D", sForma + ";" + lato1 + ";" + lato2 + ";" + pendenza.ToString() + ";" + spessore.ToString());
                            else if (sForma.Equals("Scatolare con fondello centrale"))
                                newTipology.setVar("Forma2D", sForma + ";" + lato1 + ";" + lato2 + ";" + diametro + ";" + pendenza + ";" + spessore);

                            else if (sForma.Equals("Scatolare con fondello laterale"))
                            {
                                newTipology.setVar("Forma2D", sForma + ";" + lato1 + ";" + lato2 + ";" + diametro + ";" + pendenza + ";" + spessore);
                            }
                            else if (sForma.Equals("Ovoidale"))
                                newTipology.setVar("Forma2D", "Ovoidale;" + diametro + ";" + spessore);
                            else if (sForma.StartsWith("Rettangolare"))
                                newTipology.setVar("Forma2D", sForma + ";" + lato1 + ";" + lato2 + ";" + spessore);
                            else if (sForma.StartsWith("Trapezia"))
                                newTipology.setVar("Forma2D", sForma + ";" + lato1 + ";" + lato2 + ";" + inclinazione + ";" + spessore);
                            else if (sForma.StartsWith("HE") || sForma.Equals("IPE") || sForma.Equals("UPN") || sForma.Equals("Lu") || sForma.Equals("Ld") || sForma.Equals("2C") || sForma.Equals("2U"))
                                newTipology.setVar("Forma2D", sForma + ";" + lato2 + ";" + lato3 + ";" + spessore);
                            else if (sForma.StartsWith("Triangolo"))
                                newTipology.setVar("Forma2D", sForma + ";" + lato2 + ";" + lato3);
                            else if (sForma.StartsWith("Poligonale") && !res_poligonale.Equals(""))
                                newTipology.setVar("Forma2D", sForma + ";" + res_poligonale.Replace(';', '#') + ";" + spessore);
                        }
                        newTipology.Marca = Marca;
                        newTipology.Modello = Modello;
                        newTipology.Normativa = Normativa;
                        newTipology.WebLink = Link;
                        newTipology.Peso = peso;
                        newTipology.Tipologie = sTipologie;
                        newTipology.Lunghezza_estrusione = estrusione;

                        if (!poligonale.Equals(""))
                            newTipology.setVar("Poligonale", poligonale);
                        // Following records default to this record's category.
                        Categoria = sCategoria;
                    }
                }
                catch (Exception)
                {
                }
            }
            Thread.CurrentThread.CurrentCulture = oldCulture;
            return true;
        }

        public override String getFilterExportData(int mode)
        {
            // Export filter, also limited to .xml files.
            return objectListName() + "File xml|*.xml";
        }

        /// <summary>
        /// Writes the type-208 objects selected by filter. The format is chosen by whether the name
        /// contains ".csv" or ".xml". The XML branch writes one Tipologia element per object, with
        /// Name, Description, Categoria and Peso, a Costo child, and an Info child only when brand,
        /// model or link is set. It returns false when no object matches, and true otherwise,
        /// including for other extensions.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            if (filename.Contains(".csv"))
            {
                zenlelixObject[] oo = component.getObjects(zenlelixType(), filter);
                if (Object.Equals(oo, null))
                    return false;
                StreamWriter sr = new StreamWriter(filename);
                // The CSV header names the columns Nome, Categoria, Forma, B, H and D.
                sr.WriteLine("EDS-Tipologie: Nome;Categoria;Forma;B;H;D");
                for (int i = 1; i <= oo.Length; i++)
                {
                    zenlelixTipologia t = (zenlelixTipologia)oo[i - 1];
                }
                sr.Close();
            }
            else if (filename.Contains(".xml"))
            {
                zenlelixObject[] oo = component.getObjects(zenlelixType(), filter);
                if (Object.Equals(oo, null) || oo.Length == 0)
                    return false;
                StreamWriter sr = new StreamWriter(filename);
                // The layout matches what loadExternalData reads: an ArchivioTipologie root
                // holding Tipologia nodes.
                sr.WriteLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
                sr.WriteLine("<ArchivioTipologie>");
                sr.WriteLine("");

                for (int i = 1; i <= oo.Length; i++)
                {
                    zenlelixTipologia t = (zenlelixTipologia)oo[i - 1];
                    sr.WriteLine("<Tipologia " +
                        "Name=\"" + t.Nome + "\" " +
                        "Description=\"" + t.Descrizione + "\" " +
                        "Categoria=\"" + t.Categoria + "\" " +
                        "Peso=\"" + t.Peso + "\">");

                    sr.WriteLine(" <Costo " +
                        "Udm=\"" + t.Udm + "\" " +
                        "Valore=\"" + t.Costo.ToString("0.##") + "\" />");

                    if (!t.Marca.Equals("") || !t.Modello.Equals("") || !t.Link.Equals(""))
                        sr.WriteLine(" <Info " +
                            "Marca=\"" + t.Marca + "\" " +
                            "Modello=\"" + t.Modello + "\" " +
                            "Link=\"" + t.Link + "\" />");

                    sr.WriteLine("</Tipologia>");
                    sr.WriteLine("");
                }
                sr.WriteLine("</ArchivioTipologie>");
                sr.Close();
            }
            return true;

        }
        #endregion

        #region Methods
        /// <summary>
        /// Reloads the shared geometry and shape lists for the element currently named by Elemento.
        /// </summary>
        private void onChangeElemento()
        {
            loadGeometrie(getElemento());
        }

        /// <summary>
        /// Creates, defaults and registers a new type. The requested name is used only if no
        /// type-208 object already has it; otherwise the name from setDefault stays. Only Forma
        /// "Circolare" sets a shape: a hollow circle with diameter D and thickness Spessore, e.g.
        /// "Circolare cava;0.3;5".
        /// </summary>
        public static zenlelixTipologia add(zenlelixComponent component, String Name, String Descrizione, String Elemento, String Categoria, string Forma, double B, double H, double D, double Spessore)
        {
            zenlelixTipologia newtipologia = new zenlelixTipologia(component);
            newtipologia.createDataRow();
            newtipologia.setDefault();
            if (Object.Equals(component.getObject(newtipologia.zenlelixType(), "Nome", Name), null))
                newtipologia.Nome = Name;

            newtipologia.Elemento = Elemento;
            newtipologia.Descrizione = Descrizione;
            newtipologia.Categoria = Categoria;

            if (Forma.Equals("Circolare"))
                newtipologia.setVar("Forma2D", "Circolare cava;" + ExtConvert.ToString(D) + ";" + ExtConvert.ToString(Spessore));
            component.addNewObject(newtipologia);
            return newtipologia;
        }

        /// <summary>
        /// Polyline-operation hook; returns an empty string for this class.
        /// </summary>
        public virtual string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
        {
            return "";
        }
        #endregion

        #region ITzObject Members

        /// <summary>
        /// Drawing unit is centimetres, consistent with the cm conversions in draw.
        /// </summary>
        public uSdM_L getUnit()
        {
            return uSdM_L.cm;
        }

        /// <summary>
        /// Returns false for bViewOrigin.
        /// </summary>
        public bool bViewOrigin()
        {
            return false;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Volume by geometry: box L×W×H, cylinder πr²h, extruded section area × extrusion length.
        /// Example: a 2×3×4 box gives 24; a 0.5 section with length 2 gives 1. Any other shape
        /// gives 0.
        /// </summary>
        public double getVolume()
        {
            double volume = 0;
            if (TipoGeometria.Equals("Solido semplice"))
            {
                if (Forma3D.Tipo.Equals("Cubo"))
                    volume = Forma3D.Lunghezza * Forma3D.Larghezza * Forma3D.Altezza;
                else if (Forma3D.Tipo.Equals("Cilindro"))
                    volume = Math.PI * Forma3D.Raggio * Forma3D.Raggio * Forma3D.Altezza;
            }
            else if (TipoGeometria.Equals("Solido estruso"))
                volume = getSuperficie() * Lunghezza_estrusione;

            return volume;
        }
        /// <summary>
        /// Plan area: box L×W, cylinder πr², rectangular or box section L×W, circular section
        /// πD²/4. A polygonal section uses the area of loadCoords(0) with tolerance 0.01. Example:
        /// a circular section with D 0.2 gives about 0.0314. Other shapes give 0.
        /// </summary>
        public double getSuperficie()
        {
            double Superficie = 0;
            if (TipoGeometria.Equals("Solido semplice"))
            {
                if (Forma3D.Tipo.Equals("Cubo"))
                    Superficie = Forma3D.Lunghezza * Forma3D.Larghezza;
                else if (Forma3D.Tipo.Equals("Cilindro"))
                    Superficie = Math.PI * Forma3D.Raggio * Forma3D.Raggio;
            }
            else if (TipoGeometria.Equals("Solido estruso"))
            {
                if (Forma2D.Tipo.StartsWith("Rettangolare") || Forma2D.Tipo.StartsWith("Scatolare"))
                    Superficie = Forma2D.Lunghezza * Forma2D.Larghezza;
                else if (Forma2D.Tipo.StartsWith("Circolare"))
                    Superficie = Math.PI * Forma2D.Diametro * Forma2D.Diametro / 4;
                else if (Forma2D.Tipo.StartsWith("Poligonale"))
                    Superficie = geometry.calcArea(loadCoords(0), 0.01);
            }

            return Superficie;
        }

        /// <summary>
        /// Risk document path: the safety folder followed by Nome.doc.
        /// </summary>
        public string getRischioPath()
        {
            return component.getSicurezzaPath("") + Nome + ".doc";
        }

        /// <summary>
        /// Looks for the category by description in the local component first, then in the shared
        /// archive if there is one; null if found in neither.
        /// </summary>
        public zenlelixCategoriaTipologia getCategory()
        {
            zenlelixCategoriaTipologia cat = (zenlelixCategoriaTipologia)component.getObject(226, "Descrizione", Categoria);
            if (Object.Equals(cat, null) && !Object.Equals(component.cmpTipologie, null))
                cat = (zenlelixCategoriaTipologia)(object)component.cmpTipologie.getObject(226, "Descrizione", Categoria);
            return cat;
        }

        /// <summary>
        /// Returns null when the dictionary is not loaded, Elemento is empty, or its name is not a
        /// key.
        /// </summary>
        public TipoElemento getElemento()
        {
            TipoElemento tTipologie = null;
            if (!Object.Equals(elementi, null) && !Object.Equals(Elemento, null) && !Elemento.Equals(""))
                elementi.TryGetValue(Elemento, out tTipologie);
            return tTipologie;
        }
        #endregion

        /// <summary>
        /// Reads a shape dimension stored directly as a variable of this record.
        /// </summary>
        public double getShapeParameter(string key)
        {
            return getVarD(key);
        }

        /// <summary>
        /// Replaces the shared geometry, 3D and 2D lists with the element's own, then selects its
        /// first geometry. A null element leaves everything unchanged, and an empty solidi keeps
        /// the previous geometry list. Example: solidi "Solido semplice;Solido estruso" gives both
        /// choices and selects "Solido semplice".
        /// </summary>
        public void loadGeometrie(TipoElemento elemento)
        {
            if (!Object.Equals(elemento, null))
            {
                if (!elemento.solidi.Equals(""))
                {
                    string[] ss = elemento.solidi.Split(';');
                    _ListofTipoGeometria = new string[ss.Length];
                    for (int i = 1; i <= ss.Length; i++)
                    {
                        _ListofTipoGeometria[i - 1] = ss[i - 1];

                    }
                }
                if (!Object.Equals(elemento.forme3D, null))
                {
                    _ListofForme3D = new List<string>(elemento.forme3D.Keys).ToArray();
                }
                if (!Object.Equals(elemento.forme2D, null))
                {
                    _ListofForme2D = new List<string>(elemento.forme2D.Keys).ToArray();
                }
                if (!Object.Equals(_ListofTipoGeometria, null) && _ListofTipoGeometria.Length > 0)
                    TipoGeometria = _ListofTipoGeometria[0];
            }
        }

        /// <summary>
        /// Current shared 2D shape list, as last set by loadGeometrie.
        /// </summary>
        public string[] loadForme2D()
        {
            return _ListofForme2D;
        }

        /// <summary>
        /// Current shared 3D shape list, as last set by loadGeometrie.
        /// </summary>
        public string[] loadForme3D()
        {
            return _ListofForme3D;
        }
        #region gestione dei parametri

        /// <summary>
        /// Split never returns null or an empty array; an empty string gives one empty item, which
        /// counts as 0. Example: "DN=200;PN=10" gives 2.
        /// </summary>
        public int getNumParameters()
        {
            string[] ps = Parametri.Split(';');
            if (Object.Equals(ps, null) || ps.Length == 0 || ps[0].Equals(""))
                return 0;
            return ps.Length;
        }

        /// <summary>
        /// An entry with an empty value falls back to the Default of the type-225 parameter object
        /// of the same name. A missing key or unparsable text gives 0. Example: "DN=;PN=10" reads
        /// DN from its parameter definition.
        /// </summary>
        public double getParameter(string key)
        {
            string[] ps = Parametri.Split(';');
            for (int i = 1; i <= ps.Length; i++)
            {
                string[] srow = ps[i - 1].Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    double value = 0;
                    if (!srow[1].Equals(""))
                        double.TryParse(srow[1], out value);
                    else
                    {
                        zenlelixParametro p = (zenlelixParametro)component.getObject(225, "Nome", srow[0]);
                        if (!Object.Equals(p, null))
                            double.TryParse(p.Default, out value);
                    }
                    return value;
                }
            }
            return 0;
        }
        /// <summary>
        /// Rewrites the matching entry by text replacement in the full string built by the
        /// Parametri getter and stores the result. A key that is not present leaves the parameters
        /// unchanged. The number is formatted with the current culture.
        /// </summary>
        public void setParameter(string key, double value)
        {
            string s = Parametri;
            string[] ps = s.Split(';');
            for (int i = 1; i <= ps.Length; i++)
            {
                string sa = ps[i - 1];
                string[] srow = sa.Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    string ss = key + "=" + value.ToString();
                    string s2 = s.Replace(sa, ss);
                    Parametri = s2;
                    return;
                }
            }
        }

        /// <summary>
        /// String variant of setParameter: same replacement, with the value written as given.
        /// </summary>
        public void setParameter(string key, string value)
        {
            string s = Parametri;
            string[] ps = s.Split(';');
            for (int i = 1; i <= ps.Length; i++)
            {
                string sa = ps[i - 1];
                string[] srow = sa.Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    string ss = key + "=" + value;
                    string s2 = s.Replace(sa, ss);
                    Parametri = s2;
                    return;
                }
            }
        }

        /// <summary>
        /// Integer read of a parameter; a missing key or non-integer text gives 0.
        /// </summary>
        public int getParameterI(string key)
        {
            string[] ps = Parametri.Split(';');
            for (int i = 1; i <= ps.Length; i++)
            {
                string[] srow = ps[i - 1].Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    int value = 0;
                    int.TryParse(srow[1], out value);
                    return value;
                }
            }
            return 0;
        }

        /// <summary>
        /// k 0 reads the whole value; k 1 or more reads the k-th '#'-separated item, empty items
        /// skipped. Example: "P=1#2.5#3" with k 2 gives 2.5; k 4 gives 0.
        /// </summary>
        public double getParameterD(string key, int k)
        {
            string[] ps = Parametri.Split(';');
            for (int i = 1; i <= ps.Length; i++)
            {
                string[] srow = ps[i - 1].Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    double value = 0;
                    if (k == 0)
                    {
                        double.TryParse(srow[1], out value);
                    }
                    else
                    {
                        string[] ss = srow[1].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                        if (ss != null && ss.Length >= k)
                        {
                            double.TryParse(ss[k - 1], out value);
                        }
                    }
                    return value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Raw text of a parameter, or an empty string when the key is absent.
        /// </summary>
        public string getParameterS(string key)
        {
            string[] ps = Parametri.Split(';');
            for (int i = 1; i <= ps.Length; i++)
            {
                string[] srow = ps[i - 1].Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    return srow[1];
                }
            }
            return "";
        }

        /// <summary>
        /// Finds key in a list separated by ';' or ','. Entries without exactly one '=' are
        /// skipped, and an absent key gives an empty string.
        /// </summary>
        public string extractParameter(string key, string s)
        {
            string[] ps = s.Split(';', ',');
            for (int i = 1; i <= ps.Length; i++)
            {
                string[] srow = ps[i - 1].Split('=');
                if (srow.Length == 2 && key.Equals(srow[0]))
                {
                    return srow[1];
                }
            }
            return "";
        }


        /// <summary>
        /// Parameter names come from the element's entry for the current 2D shape, else for the 3D
        /// shape, as a ';'-separated list. It returns null when neither yields names.
        /// </summary>
        public string[] getElementoParameters()
        {
            TipoElemento dic = getElemento();
            if (!Object.Equals(dic, null))
            {
                if (!Object.Equals(Forma2D, null))
                {
                    string s = "";
                    dic.forme2D.TryGetValue(Forma2D.Tipo, out s);
                    if (!Object.Equals(s, null) && !s.Equals(""))
                        return s.Split(';');
                }
                if (!Object.Equals(Forma3D, null))
                {
                    string s = "";
                    dic.forme3D.TryGetValue(Forma3D.Tipo, out s);
                    if (!Object.Equals(s, null) && !s.Equals(""))
                        return s.Split(';');
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a new parameter list named after Nome.
        /// </summary>
        public override zenlelixParameter.ParametersList getParameters()
        {
            return new zenlelixParameter.ParametersList(Nome);
        }
        #endregion


        #region ViewOption
        /// <summary>
        /// Per-view display options returned by getViewOptionObject; draw reads bGrid.
        /// </summary>
        public class ViewOption
        {
            zenlelixComponent component;
            zenlelixTipologia tipologia;
            #region variabili

            /// <summary>
            /// Grid is off by default, with 50-unit spacing on both axes.
            /// </summary>
            public bool _bGrid = false;
            public double _gridSpaceX = 50;
            public double _gridSpaceY = 50;
            #endregion

            public ViewOption(zenlelixComponent component, zenlelixTipologia tipologia)
            {
                this.component = component;
                this.tipologia = tipologia;
            }
            #region Opzioni di visualizzazione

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

            #endregion


        }
        #endregion
    }

}
