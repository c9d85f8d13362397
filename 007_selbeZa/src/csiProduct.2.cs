/*
 * Models a placeable element: a record whose properties live in a data row and are read and
 * written through getVar/setVar, with coordinates kept per draw mode. Mode 0 is the plan, mode 4
 * the schema (the "Log" variables) and mode 10 latitude/longitude. Coordinates are stored as one
 * string of semicolon-separated x;y;z triples. loadCoords and saveCoords convert between that
 * string and point arrays, and they also overwrite the shared coords field, which getLunghezza,
 * recalcQuote and getLinks read afterwards. Commands are rebuilt by getCommands on each call, and
 * ExecuteAction maps an action number back to a title through that same dictionary, so the two
 * must stay in step. Tipologia, cost and computo methods resolve the linked tipologia by name and
 * compute quantities from the geometry virtuals that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Linq;

namespace selbeZa
{
    /// <summary>
    /// Base element type with csiType 210; subclasses override csiType, objectName and the geometry
    /// virtuals. Properties carry attributes that drive the property grid: category, position,
    /// editor and converter.
    /// </summary>
    public class csiProduct : csiObject, ICsiViewObject, IObjectEditor, IComputable
    {
        /// <summary>
        /// Category shared by the schema coordinates XLog and YLog, so both appear under the same
        /// group.
        /// </summary>
        private const string catSchema = "B.1) Schema";

        /// <summary>
        /// Cache of the last coordinates loaded or saved. Every loadCoords(string) and
        /// saveCoords(string) call replaces it, whatever variable was involved, so a read is only
        /// meaningful right after the load that filled it.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Schema-mode cache, filled lazily only by checkCoords when drawmode is 4.
        /// </summary>
        public point3D[] coordsLog;
        /// <summary>
        /// Static, so it is shared by every instance. init refills it from the type 208 "Nome"
        /// list, and objStringConverter offers it for a property named TipologiaDefault.
        /// </summary>
        public static string[] _ListofTipologie;
        /// <summary>
        /// Static styles list, replaced on every init and every Stile read. The dropdown therefore
        /// shows the list of whichever element type was read last.
        /// </summary>
        public static string[] _ListofStili;
        public static csiObject.csiNewObjectRequest req;

        public csiTipologia _tipologia = null;
        public string _curLayer = "";

        /// <summary>
        /// codici dei tipi degli elementi degli impianti (uguali a quanto restituito dal loro csiType())
        /// </summary>
        public enum tipo
        {
            /// <summary>
            /// Values match the csiType() codes. Several names share a value (143, 570, 575), so
            /// they are aliases, and a number cast back to the enum can't tell which of those names
            /// was meant.
            /// </summary>
            CONDOTTAACQUEDOTTO = 124,       // csiCondotta
            POZZETTOACQUEDOTTO = 143,       // csiPozzettoAcquedotto
            POZZETTOANTINCENDIO = 143,      // la rete antincendio usa i pozzetti dell'acquedotto
            POMPA = 148,                    // csiPompa
            VALVOLAANTINCENDIO = 194,       // csiValvolaAntincendio
            COLONNAMONTANTE = 463,          // csiColonnaMontante
            DIRAMAZIONEANTINCENDIO = 564,   // csiDiramazioneAntincendio
            COLONNAANTINCENDIO = 567,       // csiColonnaMontanteAntincendio
            IDRANTEANTINCENDIOINTERNO = 568,// csiIdranteAntincendioInterno
            RACCORDOCOLLETTORE = 570,       // csiRaccordoAntincendio
            RACCORDO = 570,
            IDRANTEANTINCENDIOESTERNO = 571,// csiIdranteAntincendioEsterno
            CONDOTTAANTINCENDIO = 573,      // le linee cercate da csiIdranteAntincendioEsterno.findElements (573, 124)
            VASCA = 575,                    // csiVascaAccumulo
            SERBATOIO_ACCUMULO = 575,
            IMPIANTOANTINCENDIO = 9701      // csiImpiantoAntincendio: nessuna copia ne dichiara il codice
        }

        /// <summary>
        /// Index 0 is used when none is given. Only the three-argument constructor with bInit true
        /// runs init; the others leave the static lists and the Stile default to a later init call.
        /// </summary>
        public csiProduct(csiComponent component) : base(component, 0) { }
        public csiProduct(csiComponent component, int index) : base(component, index) { }
        public csiProduct(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override string instanceName() { return Nome; }
        /// <summary>
        /// Refreshes both static lists, then gives Stile a value when it is empty or "(non
        /// assegnato)". The fallback is objectName(), so subclasses default to a style named after
        /// their own type.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofTipologie = component.fillStringList(_ListofTipologie, 208, "Nome", true);
            _ListofStili = getStili();
            if (getVarS("Stile").Equals("") || getVarS("Stile").Equals("(non assegnato)")) setVar("Stile", objectName());
        }
        /// <summary>
        /// Copies from the component's template object of the same csiType, then takes its
        /// Tipologia. If that is still empty, it falls back to the component's default tipologia
        /// for the type. Nome is set after the copy, so the new element always gets a freshly
        /// generated name instead of the template's.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            csiObject _obj = (csiObject)component.getObject(csiType());
            if (_obj != null) Tipologia = ((csiProduct)_obj).Tipologia;
            if (Tipologia == null || Tipologia.Equals(""))
            {
                csiTipologia _tipo = component.getDefaultTipologia(csiType());
                if (_tipo != null) setVar("Tipologia", _tipo.Nome);
            }
            setVar("Nome", component.getNextName(csiType(), ""));
            setVar("Disabilitato", false);
        }
        public override bool hasExtrasProps() { return true; }
        public override string primaryKey() { return "Nome"; }
        public override string getPropKeyName() { return "Nome"; }
        public override string objectName() { return "Elemento"; }
        public override string objectListName() { return "Elementi"; }
        public override int csiType() { return 210; }
        public override string getName() { return Nome; }
        /// <summary>
        /// Every supported view treats the element as a point. Any other view type returns "",
        /// meaning no geometry for that view.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("schema") || viewtype.Equals("3D") || viewtype.Equals("sezione")) return "puntuale";
            else return "";
        }
        public virtual double getGeometryWidth(string viewtype) { return 0; }
        /// <summary>
        /// Only keys starting with "Tipologia" are tied to an archive (the component's
        /// dbmTipologie); every other key returns 0.
        /// </summary>
        public override int getArchivioMode(string key)
        {
            if (key.StartsWith("Tipologia")) return component.dbmTipologie;
            return 0;
        }
        public virtual string getInputMode() { return ""; }
        /// <summary>
        /// On insert, the duplicate check runs first, counting rows of the same type with the same
        /// Nome. In any mode an empty name is rejected. An empty name that already exists on insert
        /// reports "Nome già utilizzato".
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// The explicit cast lets null through, which skips all copying. Both the plan (0) and
        /// schema (4) base points, the rotation and the plan and schema coordinate strings are
        /// copied. CoordinateLatLng is not.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiProduct obj = (csiProduct)csiObj;
            if (obj != null)
            {
                setVar("Tipologia", obj.Tipologia);
                setVar("Tags", obj.Tags);
                setVar("Stile", obj.Stile);
                setX(0, obj.getX(0));
                setY(0, obj.getY(0));
                setZ(0, obj.getZ(0));
                setX(4, obj.getX(4));
                setY(4, obj.getY(4));
                setZ(4, obj.getZ(4));
                setRotZ(obj.getRotZ());
                setVar("Coordinate", obj.getVar("Coordinate"));
                setVar("CoordinateLog", obj.getVar("CoordinateLog"));
            }
        }
        /// <summary>
        /// Subscribes to "Nome" changes on type 208. This is what lets onEvent follow a tipologia
        /// rename.
        /// </summary>
        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> events = new List<csiObjectEvent>();
            events.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 208, "Nome"));
            return events;
        }
        /// <summary>
        /// When an object with the same name is found through csiObjectLink, its own removal check
        /// decides; otherwise the base rule applies.
        /// </summary>
        public override csiCheck canRemove()
        {
            csiObject obj = csiObjectLink.getCsiObjectByName(component, Nome);
            if (obj != null) return obj.canRemove();
            return base.canRemove();
        }
        public virtual bool canDraw(csiDrawMode mode) { return true; }
        public override string getLinkName() { return objectName() + "." + Nome; }
        public override string getTooltip(csiDrawMode drawmode) { return objectName() + "." + Nome; }
        public override bool isDisabilitato() { return Disabilitato; }

        /// <summary>
        /// Looks for the block first in a subfolder named after the view, then in the blocks root.
        /// For example, view "schema" with block "V.dwg" tries blocksPath+"schema\V.dwg", then
        /// blocksPath+"V.dwg". A view name of "" or "0" means no view, so only the root is tried.
        /// Returns "" when no file exists.
        /// </summary>
        public override string getBlockRef(csiDrawMode drawmode, string blockName)
        {
            string viewname = drawmode.viewmodeName;
            if (viewname.Equals("") || viewname.Equals("0"))
            {
                if (File.Exists(component.getBlocksPath() + blockName))
                    return component.getBlocksPath() + blockName;
            }
            else
            {
                if (File.Exists(component.getBlocksPath() + viewname + "\\" + blockName))
                    return component.getBlocksPath() + viewname + "\\" + blockName;
                if (File.Exists(component.getBlocksPath() + blockName))
                    return component.getBlocksPath() + blockName;
            }
            return "";
        }
        /// <summary>
        /// X and Y move the plan base point (mode 0), while W and H are stored as plain variables.
        /// Any other parameter name is ignored.
        /// </summary>
        public override void onChangeDrawParameter(string var, double value)
        {
            if (var.Equals("X")) setX(0, value);
            else if (var.Equals("Y")) setY(0, value);
            else if (var.Equals("W")) setVar("W", value);
            else if (var.Equals("H")) setVar("H", value);
        }
        /// <summary>
        /// For Tipologia, opens a selection list of type 208 filtered by Elemento=objectName(). The
        /// source depends on the file's tipotipologie setting: "misto" uses the base component's
        /// list with its archive, "condiviso" uses the shared component when it exists, and any
        /// other value uses this component.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                object obj = getDefaultClass("Tipologia");
                String sDefault = "";
                if (obj != null) sDefault = getDefaultClass("Tipologia").ToString();
                string filter = "Elemento='" + objectName() + "'";
                csiTipologia _tipo = null;
                if (component.getFileInfo().tipotipologie.Equals("misto")) _tipo = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,
                  "Seleziona", 208, filter, true, component.getCmpArchivio("tipologie"), false);
                else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null) _tipo = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this,
                  "Seleziona", 208, filter, true);
                else _tipo = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, filter, true);
                // A cancelled selection, or a tipologia with an empty name, keeps the value
                // already in the field.
                if (_tipo != null && !_tipo.Nome.Equals("")) return _tipo.getVarS("Nome");
                return value;
            }
            else return value;
        }

        /// <summary>
        /// Hides the second point, the schema coordinates and Lat/Lng from the generic grid.
        /// getCommands also consults this list before adding the Tipologia command.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideprops = new List<string>();
            hideprops.AddRange(new string[] { "X2", "Y2", "XLog", "YLog", "ZLog", "Lat", "Lng" });
            return hideprops.ToArray();
        }
        /// <summary>
        /// X and Y come from the base class per draw mode, and Z from getZ below. In mode 4 that
        /// means ZLog.
        /// </summary>
        public virtual point3D getPoint(int drawmode) { return new point3D(getX(drawmode), getY(drawmode), getZ(drawmode)); }
        public virtual void setPoint(int drawmode, point3D pt)
        {
            setX(drawmode, pt.x); setY(drawmode, pt.y); setZ(drawmode, pt.z);
        }
        /// <summary>
        /// Only mode 4 has its own elevation (ZLog). Every other mode, including 10, reads the plan
        /// Z.
        /// </summary>
        public virtual double getZ(int drawmode)
        {
            if (drawmode == 4) return getVarD("ZLog");
            else return getVarD("Z");
        }
        public virtual double getX2(int drawmode = 0) { return getVarD("X2"); }
        public virtual double getY2(int drawmode = 0) { return getVarD("Y2"); }
        /// <summary>
        /// Modes 0 and 10 both write the same Z variable, mode 4 writes ZLog, and any other mode is
        /// ignored. Setting a lat/lng point therefore also changes the plan elevation.
        /// </summary>
        public virtual void setZ(int drawmode, double z)
        {
            if (drawmode == 0 || drawmode == 10) setVar("Z", z);
            else if (drawmode == 4) setVar("ZLog", z);
        }
        /// <summary>
        /// X2 and Y2 exist only in the plan; writes in other modes are dropped.
        /// </summary>
        public virtual void setX2(int drawmode, double x) { if (drawmode == 0) setVar("X2", x); }
        public virtual void setY2(int drawmode, double y) { if (drawmode == 0) setVar("Y2", y); }
        /// <summary>
        /// Goes through the rotZ property, so the setter's wrap into 0–360 applies here too.
        /// </summary>
        public virtual double getRotZ() { return rotZ; }
        public virtual void setRotZ(double z) { rotZ = z; }
        /// <summary>
        /// Delegates to csiRappresentazioneMultiLinea, which computes the progressive of vertex v.
        /// </summary>
        public virtual double getProg(int v, bool b3D = false) { return csiRappresentazioneMultiLinea.getProg(this, v, b3D); }
        public override string getStyle()
        {
            return Stile;
        }
        /// <summary>
        /// Rotation commands are enabled only in plan mode (drawmode 0); every other command stays
        /// enabled.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (title.StartsWith("Ruota") && mode.drawmode != 0) return false;
            return true;
        }
        /// <summary>
        /// Builds a new dictionary keyed by title on each call. Dictionary.Add throws on a
        /// duplicate key, so titles must be unique. Commands handled by the object itself
        /// (bSend2obj) take cmd = commands.Count + 1 at insertion, so their number depends on what
        /// was added before them. For example, with 2D enabled, Proprietà, Disegna and Aggiorna
        /// already exist, so "Ruota orario" gets 4 and "Ruota antiorario" 5.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmdProp = new csiActionCommand(component, this);
            cmdProp.cmd = 6;
            cmdProp.ot_type = csiType();
            cmdProp.objID = ID;
            cmdProp.title = "Proprietà";
            cmdProp.icon = 14;
            cmdProp.bCADView = true;
            cmdProp.bDataListView = true;
            cmdProp.bGISView = true;
            commands.Add(cmdProp.title, cmdProp);
            // The config value defaults to false, so the 2D commands appear unless View2D.Disable
            // is set.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                cmdProp = new csiActionCommand(component, this);
                cmdProp.cmd = 5;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.title = "Disegna";
                cmdProp.icon = 1058;
                commands.Add(cmdProp.title, cmdProp);

                cmdProp = new csiActionCommand(component, this);
                cmdProp.cmd = 17;
                cmdProp.cmd_cad = 6;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.title = "Aggiorna";
                cmdProp.icon = 1087;
                cmdProp.bCADView = true;
                cmdProp.bDataEditView = true;
                cmdProp.bGISView = true;
                cmdProp.drawmode = 1;
                commands.Add(cmdProp.title, cmdProp);

                // isRotation returns false in this class, so the rotation commands appear only for
                // subclasses that enable it for "pianta".
                if (isRotation("pianta"))
                {
                    cmdProp = new csiActionCommand(component, this);
                    cmdProp.cmd = commands.Count + 1;
                    cmdProp.bSend2obj = true;
                    cmdProp.ot_type = csiType();
                    cmdProp.objID = ID;
                    cmdProp.title = "Ruota orario";
                    cmdProp.icon = 1215;
                    cmdProp.bCADView = true;
                    commands.Add(cmdProp.title, cmdProp);

                    cmdProp = new csiActionCommand(component, this);
                    cmdProp.cmd = commands.Count + 1;
                    cmdProp.bSend2obj = true;
                    cmdProp.ot_type = csiType();
                    cmdProp.objID = ID;
                    cmdProp.title = "Ruota antiorario";
                    cmdProp.icon = 1079;
                    cmdProp.bCADView = true;
                    commands.Add(cmdProp.title, cmdProp);
                }
                // hasDisableMode is false here; subclasses that return true get the enable/disable
                // toggle.
                if (hasDisableMode())
                {
                    cmdProp = new csiActionCommand(component, this);
                    cmdProp.cmd = commands.Count + 1;
                    cmdProp.bSend2obj = true;
                    cmdProp.ot_type = csiType();
                    cmdProp.objID = ID;
                    cmdProp.title = "Abilita/disabilita";
                    cmdProp.icon = 1302;
                    cmdProp.bCADView = true;
                    commands.Add(cmdProp.title, cmdProp);
                }
                // Localizza is offered from the data views (edit and list) rather than the CAD
                // view, and uses mode 1.
                cmdProp = new csiActionCommand(component, this);
                cmdProp.cmd = 17;
                cmdProp.cmd_cad = 15;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.title = "Localizza";
                cmdProp.icon = 320;
                cmdProp.bDataEditView = true;
                cmdProp.bDataListView = true;
                cmdProp.mode = 1;
                commands.Add(cmdProp.title, cmdProp);
            }
            // Offers the 3D draw command when the base class reports a 3D view.
            if (view3D())
            {
                cmdProp = new csiActionCommand(component, this);
                cmdProp.cmd = 5;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.drawmode = 1;
                cmdProp.title = "Disegna 3D";
                cmdProp.icon = 413;
                commands.Add(cmdProp.title, cmdProp);
            }
            if (ExtStrings.indexOfContain("Tipologia", getHideProperties()) == 0)
            {
                cmdProp = new csiActionCommand(component, this);
                cmdProp.cmd = 31;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.title = "Tipologia";
                cmdProp.bDataListView = true;
                cmdProp.bCADView = true;
                cmdProp.bDataEditView = true;
                cmdProp.icon = 159;
                commands.Add(cmdProp.title, cmdProp);
            }
            // Labels and references are handled by ExecuteAction below. bRefreshView is false
            // because they only open another list and change nothing in the drawing.
            if (HasEtichette())
            {
                cmdProp = new csiActionCommand(component, this);
                cmdProp.bSend2obj = true;
                cmdProp.cmd = commands.Count + 1;
                cmdProp.bCADView = true;
                cmdProp.icon = 1062;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.title = "Etichette";
                cmdProp.bRefreshView = false;
                cmdProp.bMultipleAction = false;
                commands.Add(cmdProp.title, cmdProp);
            }
            if (HasRiferimenti())
            {
                cmdProp = new csiActionCommand(component, this);
                cmdProp.bSend2obj = true;
                cmdProp.cmd = commands.Count + 1;
                cmdProp.bCADView = true;
                cmdProp.icon = 251;
                cmdProp.ot_type = csiType();
                cmdProp.objID = ID;
                cmdProp.title = "Riferimenti";
                cmdProp.bRefreshView = false;
                cmdProp.bMultipleAction = false;
                // The filter uses the link name "Elemento.Nome", the same string getLinkName
                // builds, so only references to this element are listed.
                cmdProp.filter = "Elemento='" + getLinkName() + "'";
                commands.Add(cmdProp.title, cmdProp);
            }
            return commands;
        }
        /// <summary>
        /// Rebuilds the command dictionary to turn the action number back into a title, so
        /// getCommands must produce the same order as when the menu was shown. Labels and
        /// references are prefix-matched and return true without calling the base class. Rotation
        /// and toggle fall through to base.ExecuteAction after redrawing.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdName = component.getCommandKey(getCommands(), action);
            if (cmdName.StartsWith("Etichette"))
            {
                // Any failure, such as a sender that is not a CAD view, is swallowed inside the
                // try, and the action still reports true.
                IEdsCADView view = null;
                try
                {
                    view = sender as IEdsCADView;
                    csiDrawMode mode = view.getCsiDrawMode();
                    // The static defaults must be set before switchCommand, so labels created from
                    // the opened list start linked to this element and this view.
                    csiEtichetta._DefaultLink = getLink();
                    csiEtichetta._DefaultLinkView = mode.getLinkView();
                    csiActionCommand cmdProp = new csiActionCommand(component, this); // schermata proprietà altri elementi
                    cmdProp.cmd = 1;
                    cmdProp.filter = "TipoElemento='" + objectName() + "' AND LinkView='" + mode.getLinkView() + "'";
                    // Opens the type 260 list filtered to this element type and the current view's
                    // link.
                    cmdProp.ot_type = 260;
                    cmdProp.title = cmdName;
                    component.switchCommand(cmdProp);
                }
                catch { }
                return true;
            }
            else if (cmdName.StartsWith("Riferimenti"))
            {
                IEdsCADView view = null;
                try
                {
                    view = sender as IEdsCADView;
                    csiDrawMode mode = view.getCsiDrawMode();
                    csiReference._DefaultLink = getLink();
                    csiReference._DefaultLinkView = mode.getLinkView();
                    // Opens the type 109 list filtered by this element's link.
                    csiActionCommand cmdProp = new csiActionCommand(component, this); // schermata proprietà riferimenti
                    cmdProp.cmd = 1;
                    cmdProp.filter = "Link='" + getLink() + "'";
                    cmdProp.ot_type = 109;
                    cmdProp.title = cmdName;
                    component.switchCommand(cmdProp);
                }
                catch { }
                return true;
            }
            else if (cmdName.Equals("Ruota orario"))
            {
                // Clockwise subtracts 90, and the rotZ setter wraps the result: 0 becomes -90,
                // stored as 270. Here sender must be an IEdsCADView, since there is no try around
                // the redraw.
                setRotZ(getRotZ() - 90); redraw((sender as IEdsCADView).getCsiDrawMode());
            }
            else if (cmdName.Equals("Ruota antiorario"))
            {
                // Counter-clockwise adds 90: 270 becomes 360, stored as 0.
                setRotZ(getRotZ() + 90); redraw((sender as IEdsCADView).getCsiDrawMode());
            }
            else if (cmdName.Equals("Abilita/disabilita"))
            {
                // Toggles the flag, then redraws. In plan mode, getFolderBlock then picks the
                // inactive block.
                Disabilitato = !Disabilitato;
                redraw((sender as IEdsCADView).getCsiDrawMode());
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Delegates to csiRappresentazionePunto, which moves the point in the given draw mode.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy) { csiRappresentazionePunto.moveLocation(this, mode, dx, dy); }


        /// <summary>
        /// Loads the cache for the mode only when it is still null, then reports whether it holds
        /// at least n points. A null load (fewer than three numbers) gives false.
        /// </summary>
        public bool checkCoords(int drawmode, int n)
        {
            if (drawmode == 4)
            {
                if (coordsLog == null) coordsLog = loadCoords(drawmode);
                return (coordsLog != null ? coordsLog.Length >= n : false);
            }
            else
            {
                if (coords == null) coords = loadCoords(drawmode);
                return (coords != null ? coords.Length >= n : false);
            }
        }

        /// <summary>
        /// Maps draw modes to variables: 4 uses CoordinateLog, 10 uses CoordinateLatLng, and every
        /// other mode uses the plan Coordinate.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            if (drawmode == 4) return loadCoords("CoordinateLog");
            else if (drawmode == 10) return loadCoords("CoordinateLatLng");
            else return loadCoords("Coordinate");
        }
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (drawmode == 4) saveCoords("CoordinateLog", coords);
            else if (drawmode == 10) saveCoords("CoordinateLatLng", coords);
            else saveCoords("Coordinate", coords);
        }

        /// <summary>
        /// Parses the string as groups of three numbers using component.csiCulture, rounding each
        /// to 6 decimals. The point count is the token count divided by three, truncated. For
        /// example, "1;2;3;4;5;6" gives (1,2,3) and (4,5,6).
        /// </summary>
        public override point3D[] loadCoords(string varname)
        {
            String[] lista;
            String Xok, Yok, Zok;
            int i;
            int k;
            String fld;

            fld = getVarS(varname);
            // A null, empty or "0" variable is seeded with a single origin point and written back,
            // so the next read finds a stored value instead of an empty one.
            if (fld == null || fld.Equals("") || fld.Equals("0"))
            {
                coords = new point3D[1];
                coords[0] = new point3D(0, 0, 0);
                saveCoords(varname, coords);
                return coords;
            }

            lista = fld.Split(';');
            // One or two tokens can't form a point, so the method returns null. Callers such as
            // checkCoords and getLunghezza test for null.
            if (lista.Length < 3)
                return null;
            else
            {
                coords = new point3D[(int)(((double)lista.Length) / 3)];
                for (i = 1, k = 1; i <= lista.Length; i += 3, k++)
                {
                    Xok = lista[i - 1];
                    Yok = lista[i];
                    Zok = lista[i + 1];
                    double dX = Convert.ToDouble(Xok, component.csiCulture);
                    double dY = Convert.ToDouble(Yok, component.csiCulture);
                    double dZ = Convert.ToDouble(Zok, component.csiCulture);
                    coords[k - 1] = new point3D(Math.Round(dX, 6), Math.Round(dY, 6), Math.Round(dZ, 6));
                }
                return coords;
            }
        }

        /// <summary>
        /// Does nothing when the element has no data row yet. Each point is written as three values
        /// joined with ";" using ExtConvert.ToString with 8. After setVar, recalc is run for that
        /// variable and the array becomes the coords cache. An empty array stores "", which the
        /// next load turns into a single origin point.
        /// </summary>
        public override void saveCoords(string varname, point3D[] coords)
        {
            if (Object.Equals(row, null)) return;
            int i;
            string road;

            road = "";
            for (i = 1; i <= coords.Length; i++)
            {
                if (i > 1) road = road + ";";
                road = road + ExtConvert.ToString(coords[i - 1].x, 8) + ";" + ExtConvert.ToString(coords[i - 1].y, 8) + ";"
                    + ExtConvert.ToString(coords[i - 1].z, 8);
            }
            setVar(varname, road);
            recalc(varname);
            this.coords = coords;
        }

        /// <summary>
        /// Update hooks are empty here; subclasses override them to react to splitting or to edits
        /// in the GIS and CAD views.
        /// </summary>
        public virtual void updateDivide(csiProduct valle) { }
        public virtual void updateObjByGIS() { }
        public virtual void updateObjByCAD() { }
        public virtual void updateObjByGIS(point3D toPt) { }
        public virtual void updateObjByCAD(point3D toPt) { }

        /// <summary>
        /// Defaults for a single point element: 1x1 array dimension, no extrusion, no rotation, no
        /// floor ("piano").
        /// </summary>
        public virtual int[] getArrayDim(int drawmode) { return new int[] { 1, 1 }; }
        public virtual double getAltezzaEstrusione() { return 0; }
        public virtual bool isRotation(string viewtype) { return false; }
        public virtual string getPiano() { return ""; }
        public virtual bool isInPiano(csiObject piano) { return false; }
        /// <summary>
        /// Falls back to the plan base point as the position in any floor.
        /// </summary>
        public virtual point2D getPosInPiano(csiObject piano) { return new point2D(getX(0), getY(0)); }

        /// <summary>
        /// Only subclasses (csiType other than 210) remove the object found by the same name,
        /// returning removeObject's result. The base type returns 0.
        /// </summary>
        public override int onRemoving()
        {
            if (csiType() != 210)
            {
                csiObject obj = csiObjectLink.getCsiObjectByName(component, Nome);
                if (obj != null) return component.removeObject(obj.csiType(), obj.ID);
            }
            return 0;
        }

        /// <summary>
        /// Pairs with getListener. When a type 208 record is renamed and its old name equals this
        /// element's Tipologia, the reference is updated to the new name, because tipologie are
        /// linked by name only.
        /// </summary>
        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                switch (objEvent.ot_type_event)
                {
                    case 208:
                        {
                            if (objEvent.name.Equals("Nome"))
                                if (objEvent.oldValue.Equals(getVarS("Tipologia")))
                                    setVar("Tipologia", objEvent.newValue);
                        }
                        break;
                }
            }
        }

        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt) { }
        public virtual void OnChangeTipologia() { }

        /// <summary>
        /// Crea un nuovo oggetto derivato dall'elemento passato
        /// </summary>
        public static new csiProduct add(csiComponent component, csiProduct elem)
        {
            csiProduct obj = new csiProduct(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = elem.getLinkName();
            obj.TipoElemento = elem.objectName();
            obj.Tipologia = elem.Tipologia;
            component.addNewObject(obj);
            return obj;
        }
        public virtual bool useTags() { return false; }
        /// <summary>
        /// Asks the application whether GIS is active for this element's extension.
        /// </summary>
        public virtual bool isGis() { return csiTaskManager.app.getFlagGIS(getExt()); }
        public virtual bool hasDisableMode() { return false; }
        /// <summary>
        /// An element is linked when Link is neither empty nor "0". It is external when LinkPos is
        /// empty and internal when LinkPos says where it sits in its owner.
        /// </summary>
        public virtual bool isEsterno()
        {
            return !Link.Equals("") && !Link.Equals("0") && LinkPos.Equals("");
        }
        public virtual bool isInterno()
        {
            return !Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("");
        }
        /// <summary>
        /// LinkPos starts with 'v' for a vertex position, so "v3" means vertex 3.
        /// </summary>
        public virtual bool isOnVertice()
        {
            return (isInterno() && LinkPos[0] == 'v');
        }
        /// <summary>
        /// LinkPos starts with 'p' for a position given as a progressive, so "p12.5" means
        /// progressive 12.5.
        /// </summary>
        public virtual bool isOnProgressiva()
        {
            return (isInterno() && LinkPos[0] == 'p');
        }
        /// <summary>
        /// Parses the digits after 'v' as Int16. Parse errors and overflow both fall to the catch
        /// and give 0, as does any position that is not a vertex.
        /// </summary>
        public virtual int getVertice()
        {
            try
            {
                if (isOnVertice()) return Convert.ToInt16(LinkPos.Substring(1));
                else return 0;
            }
            catch { return 0; }
        }
        /// <summary>
        /// Parses the text after 'p' with the current culture, unlike loadCoords, which uses
        /// component.csiCulture. Parse errors are not caught here. Returns 0 when the element is
        /// not internal or not on a progressive.
        /// </summary>
        public virtual double getProg()
        {
            double prog = 0;
            if (isInterno())
            {
                if (!LinkPos.Equals("") && LinkPos[0] == 'p') prog = Convert.ToDouble(LinkPos.Substring(1));
            }
            return prog;
        }
        /// <summary>
        /// Lists type 258 styles whose Elemento equals this type's objectName().
        /// </summary>
        public virtual string[] getStili()
        {
            return component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
        }
        /// <summary>
        /// Unit scale factors, both 1 here; subclasses can override them.
        /// </summary>
        public virtual double _xyCm() { return 1.0; }
        public virtual double _zCm() { return 1.0; }
        public virtual void changePuntoBase(point3D pto) { }
        public virtual string getParameters()
        {
            return "";
        }
        public virtual string getShapes()
        {
            return "";
        }
        public virtual csiShape2D updateTipologiaShape2D(csiShape2D shape)
        {
            return shape;
        }
        public virtual string[] getSubLayers()
        {
            return null;
        }
        public string getSubLayer(string sublayer)
        {
            return "";
        }
        public virtual bool checkSection(csiSection section) { return true; }
        public virtual double getVolume() { return 0; }
        public virtual double getSuperficie() { return 0; }
        public virtual double getPerimetro() { return 0; }
        /// <summary>
        /// Sums the distances between consecutive points of the chosen mode. For example, points
        /// (0,0,0), (3,4,0) and (3,4,2) give 5 + 2 = 7 when getDist measures in 3D. A null result
        /// or a single point gives 0. Also replaces the coords cache.
        /// </summary>
        public virtual double getLunghezza(int drawmode = 0)
        {
            double lung = 0.0;
            coords = loadCoords(drawmode);
            if (coords != null && coords.Length > 1)
            {
                for (int i = 1; i < coords.Length; i++)
                    lung = lung + geometry.getDist(coords[i - 1], coords[i], true);
            }
            return lung;
        }
        /// <summary>
        /// Weight, volume, area and perimeter are 0 here. calcCosto uses them, so a cost in those
        /// units stays 0 until a subclass overrides them.
        /// </summary>
        public virtual double getPeso() { return 0; }
        public virtual csiVerifica getVerifica(int mode = 0)
        {
            return new csiVerifica("Non disponibile", false);
        }
        public virtual bool includiInTavola() { return false; }
        public virtual void generateVociComputo()
        {
        }
        public virtual void updateLink() { }
        public virtual double getZ(double x, double y) { return 0; }
        /// <summary>
        /// Uses the style's layer when the style exists and has one, otherwise the object name,
        /// with the component's layer prefix in both cases.
        /// </summary>
        public override string getLayerName(csiDrawMode mode)
        {
            csiStile stile = component.getStile(Stile);
            string layerName = component.getPrefixLayer() + objectName();
            if (stile != null && !stile.Layer.Equals("")) layerName = component.getPrefixLayer() + stile.Layer;
            return layerName;
        }
        /// <summary>
        /// Takes the elevation of the first plan point and applies it to every point.
        /// </summary>
        public virtual void recalcQuote()
        {
            coords = loadCoords(0);
            recalcQuote(coords[0].z);
        }
        /// <summary>
        /// Sets the same z on every plan point and saves the result, which also refreshes the
        /// cache.
        /// </summary>
        public virtual void recalcQuote(double z)
        {
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1].z = z;
            saveCoords(0, coords);
        }
        /// <summary>
        /// Same body as recalcQuote(z): every plan point gets ZIni, then the coordinates are saved.
        /// </summary>
        public virtual void initQuote(double ZIni)
        {
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1].z = ZIni;
            saveCoords(0, coords);
        }
        /// <summary>
        /// Collects elements of ot_type with at least two plan points whose first point (pos 0) or
        /// last point (pos 1) matches this element's plan base point in 2D within prec. Any other
        /// pos matches nothing. Each candidate is cast to csiProduct, and its coords cache is
        /// overwritten.
        /// </summary>
        public csiObject[] getLinks(int ot_type, int pos, double prec)
        {
            List<csiObject> links = new List<csiObject>();
            point3D sPt = getPoint(0);
            csiObject[] elems = component.getObjects(ot_type);
            if (elems != null)
            {
                for (int i = 1; i <= elems.Length; i++)
                {
                    csiProduct elem = (csiProduct)elems[i - 1];
                    elem.coords = elem.loadCoords(0);
                    if (elem.coords != null && elem.coords.Length >= 2)
                    {
                        if (pos == 0 && elem.coords[0].Equal2D(sPt, prec)) links.Add(elem);
                        else if (pos == 1 && elem.coords[elem.coords.Length - 1].Equal2D(sPt, prec)) links.Add(elem);
                    }
                }
            }
            return links.ToArray();
        }
        /// <summary>
        /// Mode 0 handles a single point and runs only while Lat (X of mode 10) is 0. It converts
        /// the plan base point from Mercator, storing ptLL.y as Lat (X) and ptLL.x as Lng (Y).
        /// </summary>
        public void checkGISCoords(int mode)
        {
            if (mode == 0)
            {
                if (getX(10) == 0)
                {
                    point2D ptLL = GIS.MercatorToLatLon(new point2D(getX(0), getY(0)));
                    setX(10, ptLL.y);
                    setY(10, ptLL.x);
                }
            }
            else
            {
                // Other modes fill lat/lng coordinates only when fewer than two exist. They
                // convert every plan point and keep its z, so both lists have the same length.
                coords = loadCoords(10);
                if (coords == null || coords.Length < 2)
                {
                    point3D[] pts_Plan = loadCoords(0);
                    if (pts_Plan != null && pts_Plan.Length >= 2)
                    {
                        coords = new point3D[pts_Plan.Length];
                        for (int i = 1; i < pts_Plan.Length + 1; i++)
                        {
                            point2D ptLL = GIS.MercatorToLatLon(new point2D(pts_Plan[i - 1].x, pts_Plan[i - 1].y));
                            coords[i - 1] = new point3D(ptLL.y, ptLL.x, pts_Plan[i - 1].z);
                        }
                        saveCoords(10, coords);
                    }
                }
            }
        }
        /// <summary>
        /// Nome with no extension means no specific block was chosen, so a per-block folder is
        /// used. For example, block "V" in plan mode gives blocksPath+"V\V.xy.dwg", or
        /// "V\V.xy.inactive.dwg" when the element is disabled. Other modes give "V\V.symbol.dwg".
        /// When Nome has an extension, the block sits in the root.
        /// </summary>
        public string getFolderBlock(csiDrawMode mode, string blockName)
        {
            string result = component.getBlocksPath() + blockName;
            if (Path.GetExtension(Nome).Equals(""))//se non è stato selezionato un blocco specifico
            {
                if (mode.drawmode == 0)
                {
                    if (!Disabilitato) result = component.getBlocksPath() + blockName + "\\" + blockName + ".xy.dwg";
                    else result = component.getBlocksPath() + blockName + "\\" + blockName + ".xy.inactive.dwg";
                }
                else result = component.getBlocksPath() + blockName + "\\" + blockName + ".symbol.dwg";
            }
            return result;
        }
        /// <summary>
        /// Returns the article of the resolved tipologia, or "" when none resolves.
        /// </summary>
        public string getArticolo()
        {
            if (getTipologia() != null) return getTipologia().Articolo;
            else return "";
        }
        /// <summary>
        /// An empty filter matches every element, and an element with no tags matches no filter. A
        /// single filter tag (no ';') is first required to appear as a substring of Tags. Then both
        /// lists are split on ';', and any filter tag found in the element's tags is a match. For
        /// example, filter "a;b" against Tags "b;c" matches on "b".
        /// </summary>
        public bool checkTags(string tags)
        {
            if (tags.Equals("")) return true;
            else if (Tags.Equals("")) return false;
            else if (!tags.Contains(";") && !Tags.Contains(tags)) return false;
            else
            {
                string[] tagsArray = tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string[] TagsArrayElement = Tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string tag in tagsArray)
                {
                    if (ExtStrings.existsString(tag, TagsArrayElement)) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Resolves the object named by Nome through csiObjectLink and casts it to csiProduct.
        /// </summary>
        public csiProduct getElementRef()
        {
            return (csiProduct)csiObjectLink.getCsiObjectByName(component, Nome);
        }
        /// <summary>
        /// The cost depends on the tipologia's unit: "mc" uses volume, "mq" area, "ml" plan length,
        /// "kg" weight, and "cad" or "N." a flat cost per piece. For example, "ml" with Costo 10
        /// and length 12.5 gives 125. No tipologia, or any other unit, gives 0.
        /// </summary>
        public double calcCosto()
        {
            double costo = 0;
            csiTipologia tipo = getTipologia();
            if (Object.Equals(tipo, null)) return costo;
            if (tipo.Udm.Equals("mc")) costo = this.getVolume() * tipo.Costo;
            else if (tipo.Udm.Equals("mq")) costo = this.getSuperficie() * tipo.Costo;
            else if (tipo.Udm.Equals("ml")) costo = this.getLunghezza(0) * tipo.Costo;
            else if (tipo.Udm.Equals("kg")) costo = this.getPeso() * tipo.Costo;
            else if (tipo.Udm.Equals("cad") || tipo.Udm.Equals("N.")) costo = tipo.Costo;
            return costo;
        }
        /// <summary>
        /// Evaluates the criterion's quantity expression against this element. Any exception yields
        /// 0, which addVoceComputo treats as no entry.
        /// </summary>
        public virtual double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            double qta = 0;
            try
            {
                qta = csiParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch { }
            return qta;
        }
        public virtual csiVoceComputo addVoceComputo(csiComponent cmpComponent, csiCriterioComputo criterio)
        {
            // The quantity is rounded to 2 decimals first, so 0.004 becomes 0 and no entry is
            // created.
            double qta = Math.Round(resolveCriterioComputo(criterio), 2);
            if (qta > 0)
            {
                string catEP = criterio.Categoria;
                string artEP = criterio.Articolo;
                csiVoceElencoPrezzi voceEP = null;

                // Compared case-insensitively: "bytipologia" takes the price-list item from this
                // element's tipologia and replaces the criterion's category and article with that
                // item's. If no item is found, returns null.
                if (criterio.Articolo.ToLower().Equals("bytipologia"))
                {//Devo ricercare la voce Ep in base all'articolo EP della tipologia
                    voceEP = csiVoceElencoPrezzi.getVoceEP(cmpComponent, this);
                    if (!Object.Equals(voceEP, null))
                    {
                        catEP = voceEP.Categoria;
                        artEP = voceEP.Articolo;
                    }
                    else
                        return null;
                }
                else
                {//Devo ricercare la voce Ep in base all'articolo indicato nel criterio di computo
                    // Otherwise the type 101 item must exist under the criterion's article, or no
                    // entry is made.
                    voceEP = (csiVoceElencoPrezzi)cmpComponent.getObject(101, "Articolo", criterio.Articolo);
                    if (Object.Equals(voceEP, null)) return null;
                }
                
                csiVoceComputo voce = csiVoceComputo.add(cmpComponent, catEP, artEP, this.objectName() + "." + this.Nome, qta);
                // The unit of measure comes from the price-list item, never from the criterion.
                if (!Object.Equals(voce, null)) voce.setVar("UnMisura", voceEP.UnMisura);
                return voce;
            }
            else
                return null;
        }
        /// <summary>
        /// Only the quantity is filled in; length, area and partial are 0. The description is "-"
        /// followed by the type name and the element name.
        /// </summary>
        public virtual csiRigoComputo addRigoComputo(csiComponent cmpComponent, csiVoceComputo voce, csiCriterioComputo criterio)
        {
            double lunghezza = 0;
            double qta = Math.Round(resolveCriterioComputo(criterio), 2);
            double superficie = 0;
            double parziale = 0;
            csiRigoComputo rigo = csiRigoComputo.add(cmpComponent, voce, "-" + objectName() + " " + Nome, lunghezza, qta, superficie, parziale);
            return rigo;
        }
        /// <summary>
        /// Restituisce la Tipologia dell'elemento (se esiste)
        /// </summary>
        public override csiTipologia getTipologia()
        {
            int mode = csiTaskManager.app.getModeArchivio(getExt(), "tipologie");
            bool bglobal = !(mode == 1);
            csiTipologia tipo;
            string sTipologia = Tipologia;
            if (!sTipologia.Equals("") && !sTipologia.Equals("0") && !sTipologia.Equals("(non assegnato)"))
                tipo = component.getTipologia(sTipologia, bglobal);
            else
                tipo = (csiTipologia)component.getObject(208);
            csiTypeObject ot_tipologia = component.getTypeObject(208);
            csiTypeObject ot = component.getTypeObject(csiType());
            if (Object.Equals(ot, null)) throw new Exception("classe non registrata <" + csiType().ToString() + ">");
            // Side effect on shared state: every call copies this type's default tipologia
            // category onto the type 208 descriptor.
            ot_tipologia.defaultCategoriaTipologia = ot.defaultCategoriaTipologia;
            if (Object.Equals(tipo, null)) tipo = (csiTipologia)component.getObject(208);
            return tipo;
        }
        /// <summary>
        /// Returns 0 when no tipologia resolves; getParamSTipologia returns "" in that case.
        /// </summary>
        public double getParamDTipologia(string name)
        {
            double value = 0;
            csiTipologia tipo = getTipologia();
            if (tipo != null) value = tipo.getParameter(name);
            return value;
        }
        public string getParamSTipologia(string name)
        {
            String value = "";
            csiTipologia tipo = getTipologia();
            if (tipo != null) value = tipo.getParameterS(name);
            return value;
        }

        /// <summary>
        /// The setter stores the value only when checkPrimaryKey accepts it; otherwise
        /// showPrimaryKey is called and the old name stays.
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }
        /// <summary>
        /// Every get reparses the stored string and replaces the coords cache; set writes the
        /// string back and recalculates.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1,0)]
        [Extended(true)]
        public point3D[] Coordinate { get { return loadCoords(0); } set { saveCoords(0, value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("CoordinateLog")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] CoordinateLog { get { return loadCoords(4); } set { saveCoords(4, value); } }
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("CoordinateLatLng")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] CoordinateLatLng { get { return loadCoords(10); } set { saveCoords(10, value); } }

        /// <summary>
        /// Wraps one turn at most: -90 becomes 270, 360 becomes 0 and 450 becomes 90. -450 becomes
        /// -90 and stays negative.
        /// </summary>
        [DisplayName("Rotazione")]
        [Description("Rotazione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double rotZ
        {
            get { return getVarD("rotZ"); }
            set
            {
                if (value < 0) value = 360 + value;
                if (value >= 360) value -= 360;
                setVar("rotZ", value);
            }
        }

        [Description("Elemento disabilitato")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            // "0" or an empty value means enabled, before getVarB is asked.
            get
            {
                string s = getVarS("Disabilitato");
                if (s.Equals("0") || s.Equals("")) return false;
                return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }

        [Description("Posizione nell'elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string LinkPos { get { return getVarS("LinkPos"); } set { setVar("LinkPos", value); } }
        [DisplayName("Tipo elemento")]
        [Description("Tipo di elemento")]
        [Category("A) Generale")]
        [Position(99, 0, 0)]
        [Extended(true)]
        public string TipoElemento { get { return getVarS("TipoElemento"); } set { setVar("TipoElemento", value); } }
        [Description("Tags cui è associato l'elemento")]
        [Category("A) Generale")]
        [Position(-1, 0, 0)]
        [Extended(true)]
        public string Tags { get { return getVarS("Tags"); } set { setVar("Tags", value); } }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia di archivio associata dell'elemento utile per:\n-modalità di rappresentazione grafica\n-parametri aggiuntivi di archivio\n-eventuali costi")]
        [Category("A) Generale")]
        public string Tipologia { get { return getVarS("Tipologia"); } set { setVar("Tipologia", value); } }
        /// <summary>
        /// Each read refreshes the static styles list and passes its first entry to getCheckString.
        /// When the list is null, the read returns "(non assegnato)".
        /// </summary>
        [Description("Stile applicato all'elemento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile { get { _ListofStili = getStili(); if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; } set { setVar("Stile", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X { get { return getX(0); } set { setX(0, value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y { get { return getY(0); } set { setY(0, value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Z { get { return getZ(0); } set { setZ(0, value); } }
        /// <summary>
        /// Plan-only value: X2 and Y2 are read and written through getX2/setX2 and getY2/setY2 with
        /// mode 0.
        /// </summary>
        [Description("X2")]
        [Category("B) Posizione")]
        [DB(true)]
        public double X2 { get { return getX2(0); } set { setX2(0, value); } }
        [Description("Y2")]
        [Category("B) Posizione")]
        [DB(true)]

        public double Y2 { get { return getY2(0); } set { setY2(0, value); } }
        /// <summary>
        /// Schema-mode coordinates use drawmode 4 and are hidden from the generic grid by
        /// getHideProperties.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DB(true)]
        [DisplayName("X")]
        [Description("Coordinata X sullo shema")]
        [Category(catSchema)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double XLog { get { return getX(4); } set { setX(4, value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DB(true)]
        [DisplayName("Y")]
        [Description("Coordinata Y sullo shema")]
        [Category(catSchema)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double YLog { get { return getY(4); } set { setY(4, value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ZLog { get { return getZ(4); } set { setZ(4, value); } }

        /// <summary>
        /// Read-only. The computed cost wins when it is not 0; otherwise the stored Costo variable
        /// is returned.
        /// </summary>
        [Description("Costo")]
        [Category("A) Generale")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryValutaConverter))]
        [Extended(true)]
        public double Costo { get { double costo = calcCosto(); if (costo != 0) return costo; else return getVarD("Costo"); } }
        /// <summary>
        /// Latitude and longitude are the X and Y of drawmode 10, the values checkGISCoords fills
        /// from the plan point.
        /// </summary>
        [Description("Latitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public double Lat { get { return getX(10); } set { setX(10, value); } }
        [Description("Longitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public double Lng { get { return getY(10); } set { setY(10, value); } }
        /// <summary>
        /// Makes the dropdown exclusive, so only listed values can be chosen. The list depends on
        /// the property name: TipologiaDefault uses the tipologie list, Stile uses the styles list,
        /// and any other property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("TipologiaDefault"))
                {
                    return new StandardValuesCollection(csiProduct._ListofTipologie);
                }
                else if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new StandardValuesCollection(csiProduct._ListofStili);
                }
                return null;
            }
        }
    }
}
