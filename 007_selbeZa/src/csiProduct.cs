/*
 * Models a placed element whose data lives as named variables on a data row: a name used as
 * primary key, a Tipologia reference, style, tags, a rotation, and three parallel coordinate sets
 * chosen by an integer drawmode (0 for the base coordinates, 4 for the schema, 10 for
 * latitude/longitude). Each coordinate list is stored as a semicolon-separated x;y;z string.
 * loadCoords parses it into the shared coords field, which the length, elevation, endpoint-link
 * and GIS methods read before they work. getCommands builds the action menu, and ExecuteAction
 * maps an action number back to a title by rebuilding that same menu, so the two must stay in
 * step. Cost and bill-of-quantities entries come from the linked Tipologia's unit and cost, or
 * from parsed criterion expressions, and many virtual methods return neutral defaults for
 * subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

using Google.Maps;

namespace selbeZa
{
    public class csiProduct : csiObject, ICsiViewObject, IObjectEditor, IComputable
    {
        /// <summary>
        /// Category label shared by the schema coordinate properties XLog and YLog, so both appear
        /// under the same group in the property grid.
        /// </summary>
        private const string catSchema = "B.1) Schema";

        #region Proprietà
        /// <summary>
        /// Nome
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome
        {
            // Reads the stored name; this same value is what primaryKey, instanceName, getName and
            // getLinkName build on.
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // A new name is stored only when checkPrimaryKey accepts it; otherwise
                // showPrimaryKey is called and the old name stays in place.
                if (checkPrimaryKey("Nome", value))
                {
                    setVar("Nome", value);
                }
                else
                    showPrimaryKey("Nome");
            }
        }
        /// <summary>
        /// Coordinate
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] Coordinate
        {
            get
            {
                // Drawmode 0 selects the "Coordinate" variable in loadCoords, so this returns the
                // parsed base coordinate list.
                return loadCoords(0);
            }
            set
            {
                // Writes through saveCoords, which serializes the points, stores the string, runs
                // recalc on the variable and replaces the coords field.
                saveCoords(0, value);
            }
        }
        /// <summary>
        /// Coordinate
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("CoordinateLog")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] CoordinateLog
        {
            get
            {
                // Drawmode 4 maps to the "CoordinateLog" variable, the coordinate set used for the
                // schema view.
                return loadCoords(4);
            }
            set
            {
                // Saving the schema list also overwrites the shared coords field, not coordsLog,
                // so a later checkCoords(4) may still see an older coordsLog cache.
                saveCoords(4, value);
            }
        }
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("CoordinateLatLng")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] CoordinateLatLng
        {
            get
            {
                // Drawmode 10 maps to the "CoordinateLatLng" variable; checkGISCoords fills it
                // from the base coordinates when it has fewer than two points.
                return loadCoords(10);
            }
            set
            {
                // Stores the latitude/longitude point list under "CoordinateLatLng" through the
                // same serialization as the other two sets.
                saveCoords(10, value);
            }
        }
        /// <summary>
        /// Rotazione sul piano
        /// </summary>
        [DisplayName("Rotazione")]
        [Description("Rotazione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double rotZ
        {
            get
            {
                // Returns the stored angle in degrees as last normalized by the setter.
                return getVarD("rotZ");
            }
            set
            {
                // A single turn is added to a negative angle, so -90 is stored as 270; the
                // clockwise rotate command relies on this when it subtracts 90 from 0.
                if (value < 0.0)
                    value = 360.0 + value;
                // A single turn is subtracted from values of a full turn or more, so 360 becomes 0
                // and 450 becomes 90.
                if (value >= 360.0)
                    value = value - 360.0;
                setVar("rotZ", value);
            }
        }
        /// <summary>
        /// flag di abilitazione
        /// </summary>
        [Description("Elemento disabilitato")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                // Empty and "0" are checked as text first, so a missing or zero value counts as
                // enabled before getVarB is asked to interpret it.
                string str = getVarS("Disabilitato");
                if (str.Equals("0") || str.Equals(""))
                    return false;
                // Any other stored text is handed to getVarB to turn into a boolean.
                return getVarB("Disabilitato");
            }
            // getFolderBlock and the "Abilita/disabilita" command read and flip this flag.
            set { setVar("Disabilitato", value); }
        }
        /// <summary>
        /// Parametro di posizionamento libero
        /// </summary>
        [Description("Posizione nell'elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string LinkPos
        {
            get
            {
                // Read by isEsterno, isInterno, isOnVertice, isOnProgressiva, getVertice and
                // getProg; a leading 'v' means a vertex index and a leading 'p' a distance along
                // the owner.
                return getVarS("LinkPos");
            }
            set
            {
                setVar("LinkPos", value);
            }
        }
        /// <summary>
        /// Tipologia dell'elemento
        /// </summary>
        [DisplayName("Tipo elemento")]
        [Description("Tipo di elemento")]
        [Category("A) Generale")]
        [Position(99, 0, 0)]
        [Extended(true)]
        public string TipoElemento
        {
            get
            {
                // add() fills this with the objectName of the element it was created from.
                return getVarS("TipoElemento");
            }
            set
            {
                setVar("TipoElemento", value);
            }
        }
        /// <summary>
        /// Tags
        /// </summary>
        [Description("Tags cui è associato l'elemento")]
        [Category("A) Generale")]
        [Position(-1, 0, 0)]
        [Extended(true)]
        public string Tags
        {
            get
            {
                // Holds semicolon-separated tags that checkTags splits and matches against a
                // search list.
                return getVarS("Tags");
            }
            set
            {
                setVar("Tags", value);
            }
        }
        /// <summary>
        /// Tipologia
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia di archivio associata dell'elemento utile per:\n-modalità di rappresentazione grafica\n-parametri aggiuntivi di archivio\n-eventuali costi")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get
            {
                // Holds the name of the linked type-208 object; getTipologia resolves it and
                // onEvent rewrites it when that object is renamed.
                return getVarS("Tipologia");
            }
            set
            {
                // Written directly with setVar, so OnChangeTipologia is not triggered from here.
                setVar("Tipologia", value);
            }
        }
        /// <summary>
        /// Stile
        /// </summary>
        [Description("Stile applicato all'elemento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            get
            {
                // Each read refreshes the static style list shared by all instances, so the
                // objStringConverter dropdown sees the current styles for this element's
                // objectName.
                _ListofStili = getStili();
                // When no style list can be built, the fixed text "(non assegnato)" is returned
                // and the stored value is not read at all.
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                // The value is stored as given; the getter is where it is checked against the
                // style list.
                setVar("Stile", value);
            }
        }
        /// <summary>
        /// X
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get
            {
                // X, Y and Z of the base point use drawmode 0, the same slot that setPoint(0, ...)
                // and getPoint(0) use.
                return getX(0);
            }
            set
            {
                // Moves the base point in drawmode 0 only; the schema and latitude/longitude slots
                // keep their own values.
                setX(0, value);
            }
        }
        /// <summary>
        /// Y
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get
            {
                // Base point Y in drawmode 0; onChangeDrawParameter("Y", ...) writes to the same
                // slot.
                return getY(0);
            }
            set
            {
                // Updates only the drawmode 0 Y value.
                setY(0, value);
            }
        }
        /// <summary>
        /// Z
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Z
        {
            get
            {
                // getZ(0) reads the "Z" variable, which drawmode 10 shares with drawmode 0.
                return getZ(0);
            }
            set
            {
                // setZ(0, ...) stores into "Z", the same variable that setZ(10, ...) writes.
                setZ(0, value);
            }
        }
        /// <summary>
        /// X2
        /// </summary>
        [Description("X2")]
        [Category("B) Posizione")]
        [DB(true)]
        public double X2
        {
            get
            {
                // getX2 ignores its drawmode argument and always returns the "X2" variable.
                return getX2(0);
            }
            set
            {
                // setX2 only writes when the drawmode is 0, which it is here.
                setX2(0, value);
            }
        }
        /// <summary>
        /// Y2
        /// </summary>
        [Description("Y2")]
        [Category("B) Posizione")]
        [DB(true)]
        public double Y2
        {
            get
            {
                // getY2 ignores its drawmode argument and always returns the "Y2" variable.
                return getY2(0);
            }
            set
            {
                // setY2 only writes when the drawmode is 0, which it is here.
                setY2(0, value);
            }
        }
        /// <summary>
        /// XLog
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DB(true)]
        [DisplayName("X")]
        [Description("Coordinata X sullo shema")]
        [Category(catSchema)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double XLog
        {
            get
            {
                // Drawmode 4 selects the schema position slot.
                return getX(4);
            }
            set
            {
                // Writes the schema X without touching the base point.
                setX(4, value);
            }
        }
        /// <summary>
        /// YLog
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DB(true)]
        [DisplayName("Y")]
        [Description("Coordinata Y sullo shema")]
        [Category(catSchema)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double YLog
        {
            get
            {
                // Schema Y from the drawmode 4 slot.
                return getY(4);
            }
            set
            {
                // Writes the schema Y without touching the base point.
                setY(4, value);
            }
        }
        /// <summary>
        /// ZLog
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DB(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ZLog
        {
            get
            {
                // getZ(4) reads the separate "ZLog" variable.
                return getZ(4);
            }
            set
            {
                // setZ(4, ...) stores into "ZLog", leaving "Z" unchanged.
                setZ(4, value);
            }
        }
        /// <summary>
        /// Costo
        /// </summary>
        [Description("Costo")]
        [Category("A) Generale")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryValutaConverter))]
        [Extended(true)]
        public double Costo
        {
            get
            {
                // A computed cost from the Tipologia takes priority; for example, unit "ml", unit
                // cost 5 and a 10 m polyline give 50.
                double costo = calcCosto();
                // Only a computed cost of exactly zero falls back to the stored "Costo" variable,
                // so an unknown unit or a missing Tipologia still shows the stored value.
                if (costo != 0)
                    return costo;
                return getVarD("Costo");
            }
        }
        [Description("Latitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [T4Framework.Decimal(6)]
        public double Lat
        {
            get
            {
                // Latitude is kept in the X slot of drawmode 10; checkGISCoords writes the
                // converted y component here.
                return getX(10);
            }
            set
            {
                // Writes latitude into the drawmode 10 X slot.
                setX(10, value);
            }
        }
        [Description("Longitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [T4Framework.Decimal(6)]
        public double Lng
        {
            get
            {
                // Longitude is kept in the Y slot of drawmode 10.
                return getY(10);
            }
            set
            {
                // Writes longitude into the drawmode 10 Y slot.
                setY(10, value);
            }
        }

        #endregion

        /// <summary>
        /// Per-instance layer name, initialized to empty text.
        /// </summary>
        public string _curLayer = "";
        /// <summary>
        /// Static, so it is shared by every element; init refills it and objStringConverter offers
        /// it for "TipologiaDefault".
        /// </summary>
        public static string[] _ListofTipologie;
        public csiTipologia _tipologia;
        /// <summary>
        /// Static style list shared by all instances and rebuilt on each Stile read or init.
        /// </summary>
        public static string[] _ListofStili;
        /// <summary>
        /// Shared working buffer: loadCoords(string) and saveCoords(string, ...) both replace it,
        /// and getLunghezza, recalcQuote, initQuote and checkGISCoords overwrite it before use.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Schema coordinate cache that only checkCoords fills, and only while it is null.
        /// </summary>
        public point3D[] coordsLog;
        public static csiObject.csiNewObjectRequest req;
        public csiProduct(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Index is passed straight to the base constructor; the one-argument form uses 0.
        /// </summary>
        public csiProduct(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiProduct(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Loading of the static lists and the style default happens only when the caller asks
            // for it.
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            // The base init runs first so that component and the row are ready for the list and
            // variable calls below.
            base.init();
            // Fills the shared list with the Nome values of type-208 objects.
            _ListofTipologie = component.fillStringList(_ListofTipologie, 208, "Nome", true);
            _ListofStili = getStili();
            // An empty or placeholder style is replaced by the element's objectName, so new
            // elements get the style named after their kind.
            if (getVarS("Stile").Equals("") || getVarS("Stile").Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the registered object of the same csiType as a template; copyFrom takes
            // Tipologia, tags, style, positions, rotation and coordinates.
            copyFrom(component.getObject(csiType()));
            csiObject copyOf = component.getObject(csiType());
            // The template's Tipologia is assigned again through the property when the template
            // exists.
            if (copyOf != null)
                Tipologia = ((csiProduct)copyOf).Tipologia;
            // When no Tipologia came from the template, the component's default Tipologia for this
            // type is used, if there is one.
            if (Tipologia == null || Tipologia.Equals(""))
            {
                csiTipologia t = component.getDefaultTipologia(csiType());
                if (t != null)
                {
                    setVar("Tipologia", t.Nome);
                }
            }
            // Name and enabled state are set last so that they are not overwritten by the template
            // copy.
            setVar("Nome", component.getNextName(csiType(), ""));
            setVar("Disabilitato", false);
        }
        public override bool hasExtrasProps()
        {
            // Always reports extra properties for this element type.
            return true;
        }
        public override string instanceName()
        {
            return Nome;
        }
        public override string primaryKey()
        {
            return "Nome";
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override string objectName()
        {
            return "Elemento";
        }
        public override string objectListName()
        {
            return "Elementi";
        }
        public override int csiType()
        {
            // Type code used for registry lookups, default-object copies and the command ot_type;
            // onRemoving compares against it to tell subclasses apart.
            return 210;
        }
        public override string getName()
        {
            return Nome;
        }
        public override string getGeometryType(string viewtype)
        {
            // Any of the four named views gives point geometry; every other view name gives an
            // empty type.
            if (viewtype.Equals("pianta") || viewtype.Equals("schema") || viewtype.Equals("3D") ||
                viewtype.Equals("sezione"))
                return "puntuale";
            return "";
        }
        public virtual double getGeometryWidth(string viewtype)
        {
            // Zero width by default; subclasses with size override this.
            return 0.0;
        }
        public override int getArchivioMode(string key)
        {
            // Properties whose key starts with "Tipologia" use the component's archive mode for
            // types; all others use 0.
            if (key.StartsWith("Tipologia"))
            {
                return component.dbmTipologie;
            }
            return 0;
        }
        public virtual string getInputMode()
        {
            return "";
        }
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // The uniqueness check runs only on insert, where any existing row of this type
                // with the same name is rejected.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            }
            // An empty name is rejected in every mode.
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        public override void copyFrom(csiObject csiObj)
        {
            // The base class copies its own data first; the fields below are then copied variable
            // by variable.
            base.copyFrom(csiObj);
            // The source must be a csiProduct, since the cast happens before the null check.
            csiProduct _elemento = (csiProduct)csiObj;
            if (_elemento != null)
            {
                setVar("Tipologia", _elemento.Tipologia);
                setVar("Tags", _elemento.Tags);
                setVar("Stile", _elemento.Stile);
                // Both the base (0) and schema (4) positions are copied; the drawmode 10
                // coordinates are not copied here.
                setX(0, _elemento.getX(0));
                setY(0, _elemento.getY(0));
                setZ(0, _elemento.getZ(0));
                setX(4, _elemento.getX(4));
                setY(4, _elemento.getY(4));
                setZ(4, _elemento.getZ(4));
                setRotZ(_elemento.getRotZ());
                // Coordinate strings are copied raw with setVar, so saveCoords and its recalc are
                // not run.
                setVar("Coordinate", _elemento.getVar("Coordinate"));
                setVar("CoordinateLog", _elemento.getVar("CoordinateLog"));
            }
        }
        public override List<csiObjectEvent> getListener()
        {
            // Subscribes to Nome changes on type-208 objects; onEvent uses this to follow a rename
            // of the linked Tipologia.
            List<csiObjectEvent> lists = new List<csiObjectEvent>()
            {
                new csiObjectEvent(event_type.changeProperty,csiType(),208,"Nome")
            };
            return lists;
        }
        public override csiCheck canRemove()
        {
            // When an object is found under this element's name, its own canRemove decides;
            // otherwise the base rule applies.
            csiObject obj = csiObjectLink.getCsiObjectByName(component, Nome);
            if (obj != null)
                return obj.canRemove();
            return base.canRemove();
        }
        public virtual bool canDraw(csiDrawMode mode)
        {
            return true;
        }
        public override string getLinkName()
        {
            // Yields text such as "Elemento.P1"; add() uses the same form as the Nome of the
            // element it creates.
            return objectName() + "." + Nome;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return objectName() + "." + Nome;
        }
        public override bool isDisabilitato()
        {
            return Disabilitato;
        }
        public override string getBlockRef(csiDrawMode drawmode, string blockName)
        {
            string viewmodeName = drawmode.viewmodeName;
            // An empty or "0" view mode looks only in the root blocks folder.
            if (viewmodeName.Equals("") || viewmodeName.Equals("0"))
            {
                if (File.Exists(component.getBlocksPath() + blockName))
                    return component.getBlocksPath() + blockName;
            }
            else
            {
                // A named view mode prefers a block in its subfolder and falls back to the root
                // folder; if neither file exists the result is empty text.
                if (File.Exists(component.getBlocksPath() + viewmodeName + @"\" + blockName))
                    return component.getBlocksPath() + viewmodeName + @"\" + blockName;
                if (File.Exists(component.getBlocksPath() + blockName))
                    return component.getBlocksPath() + blockName;
            }
            return "";
        }
        public override void onChangeDrawParameter(string var, double value)
        {
            // X and Y move the base point in drawmode 0; W and H are stored as plain variables;
            // any other name is ignored.
            if (var.Equals("X"))
            {
                setX(0, value);
                return;
            }
            if (var.Equals("Y"))
            {
                setY(0, value);
                return;
            }
            if (var.Equals("W"))
            {
                setVar("W", value);
                return;
            }
            if (var.Equals("H"))
            {
                setVar("H", value);
                return;
            }
        }
        public override string find(object sender, string varname, string value)
        {
            // Only the Tipologia property has a picker; every other field returns the value it was
            // given unchanged.
            if (varname.Equals("Tipologia"))
            {
                if (getDefaultClass("Tipologia") != null)
                    getDefaultClass("Tipologia").ToString();
                // Limits the choice to type entries whose Elemento matches this element's
                // objectName.
                string filter = "Elemento='" + objectName() + "'";
                csiTipologia val = null;
                // "misto" picks from the "tipologie" base and archive components, "condiviso" from
                // the shared component when it is loaded, and any other setting from this
                // component.
                if (component.getFileInfo().tipotipologie.Equals("misto"))
                {
                    val = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, filter, true, component.getCmpArchivio("tipologie"), false);
                }
                else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null)
                {
                    val = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", 208, filter, true);
                }
                else
                    val = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, filter, true);
                // The selected entry's name is returned; if the selection is cancelled or unnamed,
                // the original value is kept.
                if (val != null && !val.Nome.Equals(""))
                    return val.getVarS("Nome");
                return value;
            }
            return value;
        }
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>();
            // These position fields stay out of the property grid; getCommands also reads this
            // list to decide on the Tipologia command.
            ret.AddRange(new string[] { "X2", "Y2", "XLog", "YLog", "ZLog", "Lat", "Lng" });
            return ret.ToArray();
        }
        public override string getStyle()
        {
            // The drawing style is the resolved Stile, so the placeholder "(non assegnato)" is
            // possible when no style list exists.
            return Stile;
        }
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // Both rotate commands are disabled in every drawmode except 0.
            if (title.StartsWith("Ruota"))
            {
                if (mode.drawmode != 0)
                    return false;
            }
            return true;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so each title may be added only once, since
            // Dictionary.Add throws on a duplicate key.
            Dictionary<string, csiActionCommand> _Commands = new Dictionary<string, csiActionCommand>();
            // Fixed command codes such as 5, 6, 17 and 31 are used for the generic actions; the
            // object-specific ones below take their codes from the running count.
            csiActionCommand execAction = new csiActionCommand(component, this);
            execAction.cmd = 6;
            execAction.ot_type = csiType();
            execAction.objID = ID;
            execAction.title = "Proprietà";
            execAction.icon = 14;
            execAction.bCADView = true;
            execAction.bDataListView = true;
            execAction.bGISView = true;
            _Commands.Add(execAction.title, execAction);
            // The drawing, refresh, rotate, enable and locate commands are all left out when the
            // configuration disables the 2D view.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                execAction = new csiActionCommand(component, this);
                execAction.cmd = 5;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.title = "Disegna";
                execAction.icon = 1058;
                _Commands.Add(execAction.title, execAction);
                execAction = new csiActionCommand(component, this);
                execAction.cmd = 17;
                execAction.cmd_cad = 6;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.title = "Aggiorna";
                execAction.icon = 1087;
                execAction.bCADView = true;
                execAction.bDataEditView = true;
                execAction.bGISView = true;
                execAction.drawmode = 1;
                _Commands.Add(execAction.title, execAction);
                if (isRotation("pianta"))
                {
                    execAction = new csiActionCommand(component, this);
                    // The code is the position in the dictionary, so with Proprietà, Disegna and
                    // Aggiorna already present the clockwise command gets 4 and the anticlockwise
                    // one 5; ExecuteAction finds them again by rebuilding this same list.
                    execAction.cmd = _Commands.Count + 1;
                    execAction.bSend2obj = true;
                    execAction.ot_type = csiType();
                    execAction.objID = ID;
                    execAction.title = "Ruota orario";
                    execAction.icon = 1215;
                    execAction.bCADView = true;
                    _Commands.Add(execAction.title, execAction);
                    execAction = new csiActionCommand(component, this);
                    execAction.cmd = _Commands.Count + 1;
                    execAction.bSend2obj = true;
                    execAction.ot_type = csiType();
                    execAction.objID = ID;
                    execAction.title = "Ruota antiorario";
                    execAction.icon = 1079;
                    execAction.bCADView = true;
                    _Commands.Add(execAction.title, execAction);
                }
                // Only subclasses that return true from hasDisableMode get the toggle command.
                if (hasDisableMode())
                {
                    execAction = new csiActionCommand(component, this);
                    execAction.cmd = _Commands.Count + 1;
                    execAction.bSend2obj = true;
                    execAction.ot_type = csiType();
                    execAction.objID = ID;
                    execAction.title = "Abilita/disabilita";
                    execAction.icon = 1302;
                    execAction.bCADView = true;
                    _Commands.Add(execAction.title, execAction);
                }
                execAction = new csiActionCommand(component, this);
                execAction.cmd = 17;
                execAction.cmd_cad = 15;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.title = "Localizza";
                execAction.icon = 320;
                execAction.bDataEditView = true;
                execAction.bDataListView = true;
                // Locate uses command 17 with CAD code 15 and is offered in the data views.
                execAction.mode = 1;
                _Commands.Add(execAction.title, execAction);
            }
            // The 3D drawing command depends on view3D, which is not defined in this class.
            if (view3D())
            {
                execAction = new csiActionCommand(component, this);
                execAction.cmd = 5;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.drawmode = 1;
                execAction.title = "Disegna 3D";
                execAction.icon = 413;
                _Commands.Add(execAction.title, execAction);
            }
            // The Tipologia command is added based on what ExtStrings.indexOfContain returns for
            // "Tipologia" against the hidden property names.
            if (ExtStrings.indexOfContain("Tipologia", getHideProperties()) == 0)
            {
                execAction = new csiActionCommand(component, this);
                execAction.cmd = 31;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.title = "Tipologia";
                execAction.bDataListView = true;
                execAction.bCADView = true;
                execAction.bDataEditView = true;
                execAction.icon = 159;
                _Commands.Add(execAction.title, execAction);
            }
            if (HasEtichette())
            {
                execAction = new csiActionCommand(component, this);
                execAction.bSend2obj = true;
                // Labels and references also take count-based codes, so adding or removing any
                // earlier conditional command shifts their numbers.
                execAction.cmd = _Commands.Count + 1;
                execAction.bCADView = true;
                execAction.icon = 1062;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.title = "Etichette";
                execAction.bRefreshView = false;
                execAction.bMultipleAction = false;
                _Commands.Add(execAction.title, execAction);
            }
            if (HasRiferimenti())
            {
                execAction = new csiActionCommand(component, this);
                execAction.bSend2obj = true;
                execAction.cmd = _Commands.Count + 1;
                execAction.bCADView = true;
                execAction.icon = 251;
                execAction.ot_type = csiType();
                execAction.objID = ID;
                execAction.title = "Riferimenti";
                execAction.bRefreshView = false;
                execAction.bMultipleAction = false;
                // Single quotes in the link name are doubled so the name can sit inside the quoted
                // filter literal.
                execAction.filter = "Elemento='" + getLinkName().Replace("'", "''") + "'";
                _Commands.Add(execAction.title, execAction);
            }
            return _Commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a title by rebuilding the menu, so the state
            // that decides which commands exist must not change between the two calls.
            string key = component.getCommandKey(getCommands(), action);
            // Labels and references are handled entirely here and return true without calling the
            // base ExecuteAction.
            if (key.StartsWith("Etichette"))
            {
                try
                {
                    // The sender is expected to be a CAD view; any failure in this block is caught
                    // and ignored, and the method still returns true.
                    csiDrawMode drawmode = (sender as IEdsCADView).getCsiDrawMode();
                    // These static defaults are set before the switch so that a label created from
                    // the opened list starts linked to this element and view.
                    csiEtichetta._DefaultLink = getLink();
                    csiEtichetta._DefaultLinkView = drawmode.getLinkView();
                    csiActionCommand action2 = new csiActionCommand(component, this);
                    action2.cmd = 1;
                    // Shows the type-260 records for this element kind in the current view, with
                    // quotes in the view link doubled for the filter.
                    action2.filter = "TipoElemento='" + objectName() + "' AND LinkView='" + (drawmode.getLinkView() ?? "").Replace("'", "''") + "'";
                    action2.ot_type = 260;
                    action2.title = key;
                    component.switchCommand(action2);
                }
                catch
                {
                }
                return true;
            }
            if (key.StartsWith("Riferimenti"))
            {
                try
                {
                    csiDrawMode drawmode = (sender as IEdsCADView).getCsiDrawMode();
                    // The static defaults on csiReference are set before the switch for the same
                    // reason as for labels.
                    csiReference._DefaultLink = getLink();
                    csiReference._DefaultLinkView = drawmode.getLinkView();

                    csiActionCommand action2 = new csiActionCommand(component, this);
                    action2.cmd = 1;
                    // Shows the type-109 records whose Link equals this element's link, with
                    // quotes doubled.
                    action2.filter = "Link='" + (getLink() ?? "").Replace("'", "''") + "'";
                    action2.ot_type = 109;
                    action2.title = key;
                    component.switchCommand(action2);
                }
                catch
                {
                }
                return true;
            }
            if (key.Equals("Ruota orario"))
            {
                // setRotZ normalizes the result, so 0 minus 90 is stored as 270.
                setRotZ(getRotZ() - 90.0);
                redraw((sender as IEdsCADView).getCsiDrawMode());
            }
            else
            if (key.Equals("Ruota antiorario"))
            {
                // 270 plus 90 becomes 360, which the setter turns into 0.
                setRotZ(getRotZ() + 90.0);
                redraw((sender as IEdsCADView).getCsiDrawMode());
            }
            else
            if (key.Equals("Abilita/disabilita"))
            {
                // Flips the stored flag and redraws; isDisabilitato and getFolderBlock then report
                // the new state.
                Disabilitato = !Disabilitato;
                redraw((sender as IEdsCADView).getCsiDrawMode());
            }
            // Rotation and toggle still pass through to the base handler, as do all other
            // commands.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Moving is delegated to the point representation helper, which receives the mode and
            // the offsets.
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public bool checkCoords(int drawmode, int n)
        {
            // Drawmode 4 uses the coordsLog cache and every other drawmode uses coords; each is
            // loaded only while null, so an already filled cache is never refreshed here.
            if (drawmode == 4)
            {
                if (this.coordsLog == null)
                    coordsLog = loadCoords(drawmode);
                if (this.coordsLog == null)
                    return false;
                // True when the list has at least n points, e.g. n = 2 with a single stored point
                // returns false.
                if (coordsLog.Length >= n)
                    return true;
                return false;
            }
            if (this.coords == null)
                coords = loadCoords(drawmode);
            if (this.coords == null)
                return false;
            if (coords.Length >= n)
                return true;
            return false;
        }

        public virtual point3D getPoint(int drawmode)
        {
            // Builds the point from the getX/getY/getZ overrides for the given drawmode.
            return new point3D(getX(drawmode), getY(drawmode), getZ(drawmode));
        }
        public virtual void setPoint(int drawmode, point3D pt)
        {
            setX(drawmode, pt.x);
            setY(drawmode, pt.y);
            setZ(drawmode, pt.z);
        }
        public virtual double getZ(int drawmode)
        {
            // Only drawmode 4 reads ZLog; every other drawmode, including 10, reads Z.
            if (drawmode == 4)
                return getVarD("ZLog");
            return getVarD("Z");
        }
        public virtual double getX2(int drawmode)
        {
            return getVarD("X2");
        }
        public virtual double getY2(int drawmode)
        {
            return getVarD("Y2");
        }
        public virtual void setZ(int drawmode, double z)
        {
            // Drawmodes 0 and 10 share "Z" and drawmode 4 writes "ZLog"; any other drawmode is
            // ignored.
            if (drawmode == 0 || drawmode == 10)
                setVar("Z", z);
            else
            if (drawmode == 4)
                setVar("ZLog", z);
        }
        public virtual void setX2(int drawmode, double x)
        {
            // X2 is written only for drawmode 0; calls with other drawmodes are ignored.
            if (drawmode == 0)
                setVar("X2", x);
        }
        public virtual void setY2(int drawmode, double y)
        {
            // Y2 is written only for drawmode 0; calls with other drawmodes are ignored.
            if (drawmode == 0)
                setVar("Y2", y);
        }
        public virtual double getRotZ()
        {
            return rotZ;
        }
        public virtual void setRotZ(double z)
        {
            // Goes through the rotZ setter so the angle is normalized.
            this.rotZ = z;
        }
        /// <summary>
        /// Calcola la progressiva su quel vertice
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public virtual double getProg(int v, bool b3D)
        {
            // The distance is computed by the multi-line representation helper for vertex v.
            return csiRappresentazioneMultiLinea.getProg(this, v, b3D);
        }

        public override point3D[] loadCoords(int drawmode)
        {
            // Drawmode 4 maps to the schema list and drawmode 10 to the latitude/longitude list;
            // every other value, including unknown ones, maps to the base "Coordinate" list.
            if (drawmode == 4)
                return loadCoords("CoordinateLog");
            else if (drawmode == 10)
                return loadCoords("CoordinateLatLng");
            else
                return loadCoords("Coordinate");
        }
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Uses the same drawmode-to-variable mapping as loadCoords, so a save and a later load
            // use the same variable.
            if(drawmode==4)
                saveCoords("CoordinateLog", coords);
            else if(drawmode == 10)
                saveCoords("CoordinateLatLng", coords);
            else 
                saveCoords("Coordinate", coords);
        }
        public override point3D[] loadCoords(string varname)
        {
            string cs = getVarS(varname);
            // A missing, empty or "0" value is replaced by a single origin point, which is saved
            // back at once, so reading an empty element also writes to it.
            if (cs == null || cs.Equals("") || cs.Equals("0"))
            {
                coords = new point3D[1] { new point3D(0.0, 0.0, 0.0) };
                saveCoords(varname, coords);
                return coords;
            }
            // Values come in groups of three; for example "1;2;3;4;5;6" gives two points, (1,2,3)
            // and (4,5,6).
            string[] s = cs.Split(';');
            // Fewer than three fields cannot form a point, so null is returned and coords keeps
            // its earlier content.
            if (s.Length < 3)
            {
                return null;
            }
            coords = new point3D[s.Length / 3];
            int k = 1, j = 1;
            while (k <= s.Length)
            {
                double x, y, z;
                // Parsing uses the component's culture, matching how the values were written.
                x = Convert.ToDouble(s[k - 1], component.csiCulture);
                y = Convert.ToDouble(s[k], component.csiCulture);
                z = Convert.ToDouble(s[k + 1], component.csiCulture);
                // Each component is rounded to 6 decimals on read.
                coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
                k = k + 3; j = j + 1;
            }
            return coords;
        }
        public override void saveCoords(string varname, point3D[] coords)
        {
            // Without a data row nothing is written, and coords is not replaced.
            if (Equals(row, null))
                return;
            string cs = "";
            // Produces the x;y;z groups joined by ";" with no trailing separator, the form
            // loadCoords splits back apart.
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    cs += ";";
                cs += ExtConvert.ToString(coords[i - 1].x, 8) + ";" + ExtConvert.ToString(coords[i - 1].y, 8) + ";" + ExtConvert.ToString(coords[i - 1].z, 8);
            }
            setVar(varname, cs);
            // recalc is run on the changed variable after it is stored, before the shared coords
            // buffer is replaced.
            recalc(varname);
            this.coords = coords;
        }
        public virtual void updateDivide(csiProduct valle)
        {
        }

        public virtual void updateObjByGIS()
        {
        }
        public virtual void updateObjByCAD()
        {
        }
        public virtual void updateObjByGIS(point3D toPt)
        {
        }
        public virtual void updateObjByCAD(point3D toPt)
        {
        }

        /// <summary>
        /// 1:solo lunghezza; 2:lunghezza e profondità
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual int[] getArrayDim(int drawmode)
        {
            // The default is one entry per dimension; the summary lists 1 for length only and 2
            // for length and depth.
            return new int[] { 1, 1 };
        }

        public virtual double getAltezzaEstrusione()
        {
            return 0;
        }
        public virtual bool isRotation(string viewtype)
        {
            return false;
        }

        public virtual string getPiano()
        {
            return "";
        }
        public virtual bool isInPiano(csiObject piano)
        {
            return false;
        }
        public virtual point2D getPosInPiano(csiObject piano)
        {
            // The default floor position is the base point in drawmode 0, whatever floor is
            // passed.
            return new point2D(getX(0), getY(0));
        }
        public override int onRemoving()
        {
            // Only subclasses with a different type code remove the companion object found under
            // their name; for the base type 210 nothing is removed and 0 is returned.
            if (csiType() != 210)
            {
                csiObject obj = csiObjectLink.getCsiObjectByName(component, Nome);
                if (obj != null)
                    return component.removeObject(obj.csiType(), obj.ID);
            }
            return 0;
        }

        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                if (objEvent.ot_type_event == 208)
                {
                    if (objEvent.name.Equals("Nome"))
                    {
                        // Updates this element only when the renamed type entry is the one it
                        // points to, keeping the reference valid after a rename.
                        if (objEvent.oldValue.Equals(getVarS("Tipologia")))
                        {
                            setVar("Tipologia", objEvent.newValue);
                        }
                    }
                }
            }
        }

        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
        }

        public virtual void OnChangeTipologia()
        {
        }
        /// <summary>
        /// ADD
        /// </summary>
        /// <param name="component"></param>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static csiProduct add(csiComponent component, csiProduct elem)
        {
            // The row is created before setDefault, because setDefault and the setters write
            // variables to it.
            csiProduct newElemento = new csiProduct(component);
            newElemento.createDataRow();
            newElemento.setDefault();
            // The new element is named "kind.name" after the source element, so each source gives
            // a single name and a second add for the same source hits the primary key check.
            newElemento.Nome = elem.getLinkName();
            newElemento.TipoElemento = elem.objectName();
            newElemento.Tipologia = elem.Tipologia;
            component.addNewObject(newElemento);
            return newElemento;
        }

        public virtual bool useTags()
        {
            return false;
        }
        public virtual bool isGis()
        {
            // The GIS flag comes from the application for this element's extension.
            return csiTaskManager.app.getFlagGIS(getExt());
        }

        public virtual bool hasDisableMode()
        {
            return false;
        }

        public virtual bool isEsterno()
        {
            // A link that is neither empty nor "0" together with an empty LinkPos means the
            // element is external to its owner.
            if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
                return true;
            return false;
        }
        public virtual bool isInterno()
        {
            // A set link with a non-empty LinkPos means the element sits inside its owner.
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals(""))
                return true;
            return false;
        }
        public virtual bool isOnVertice()
        {
            // Internal elements whose position starts with 'v' sit on a vertex of the owner.
            if (isInterno() && LinkPos[0] == 'v')
                return true;
            return false;
        }

        public virtual bool isOnProgressiva()
        {
            // Internal elements whose position starts with 'p' sit at a distance along the owner.
            if (isInterno() && LinkPos[0] == 'p')
                return true;
            return false;
        }

        public virtual int getVertice()
        {
            try
            {
                // The text after 'v' is parsed as a 16-bit integer, e.g. "v3" gives 3; a parse
                // failure is caught and returns 0.
                if (isOnVertice())
                    return Convert.ToInt16(LinkPos.Substring(1));
                return 0;
            }
            catch
            {
                return 0;
            }
        }
        public virtual double getProg()
        {
            double prog = 0.0;
            if (isInterno() && !LinkPos.Equals("") && LinkPos[0] == 'p')
                prog = Convert.ToDouble(LinkPos.Substring(1));
            return prog;
        }

        public virtual string[] getStili()
        {
            // Lists the Nome values of type-258 objects whose Elemento equals this element's
            // objectName.
            return component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
        }
        public virtual double _xyCm()
        {
            return 1;
        }
        public virtual double _zCm()
        {
            return 1;
        }
        public virtual void changePuntoBase(point3D pto)
        {
        }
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

        public virtual bool checkSection(csiSection section)
        {
            return true;
        }

        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Turns the property into a dropdown that accepts only listed values.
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
                // The list is chosen by property name, "TipologiaDefault" for types and "Stile"
                // for styles; any other property gets no list.
                if (context.PropertyDescriptor.Name.Equals("TipologiaDefault"))
                    return new StandardValuesCollection(_ListofTipologie);
                else if (context.PropertyDescriptor.Name.Equals("Stile"))
                    return new StandardValuesCollection(_ListofStili);
                return null;
            }
        }

        public virtual double getVolume()
        {
            return 0;
        }
        public virtual double getSuperficie()
        {
            return 0;
        }
        public virtual double getPerimetro()
        {
            return 0;
        }
        public virtual double getLunghezza(int drawmode)
        {
            double l = 0;
            // Sums straight segment lengths between consecutive points, so a single point or a
            // null list gives 0; the loaded list also replaces the coords field.
            coords = loadCoords(drawmode);
            if(coords!=null && coords.Length>1)
            {
                for (int i = 1; i < coords.Length; i++)
                    l += geometry.getDist(coords[i - 1], coords[i], true);
            }
            return l;
        }
        public virtual double getPeso()
        {
            return 0;
        }
        public virtual csiVerifica getVerifica(int mode)
        {
            // By default no check is available and the result is negative.
            return new csiVerifica("Non disponibile", false);
        }
        public virtual bool includiInTavola()
        {
            return false;
        }
        public virtual void generateVociComputo()
        {
        }
        public virtual void updateLink()
        {
        }
        public virtual double getZ(double x, double y)
        {
            return 0;
        }

        public override string getLayerName(csiDrawMode mode)
        {
            // The layer is the component prefix plus the style's layer when the style defines one,
            // otherwise the prefix plus objectName, e.g. prefix plus "Elemento".
            csiStile stile = component.getStile(Stile);
            string layer = component.getPrefixLayer() + objectName();
            if (stile != null && !stile.Layer.Equals(""))
                layer = component.getPrefixLayer() + stile.Layer;
            return layer;
        }

        public virtual void recalcQuote()
        {
            // Flattens the drawmode 0 points to the elevation of the first point; loadCoords
            // returns at least one point for empty data, which gives coords[0].
            coords = loadCoords(0);
            recalcQuote(coords[0].z);
        }
        public virtual void recalcQuote(double z)
        {
            coords = loadCoords(0);
            // Every point gets the same Z, and saveCoords then stores the list and runs recalc.
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1].z = z;
            }
            saveCoords(0, coords);
        }
        public virtual void initQuote(double ZIni)
        {
            // Same flattening as recalcQuote(double), but with the caller's starting elevation.
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1].z = ZIni;
            }
            saveCoords(0, coords);
        }

        public csiObject[] getLinks(int ot_type, int pos, double prec)
        {
            List<csiObject> links = new List<csiObject>();
            // Compares this element's base point with the first (pos 0) or last (pos 1) point of
            // every object of the given type.
            point3D pti = getPoint(0);
            csiObject[] objectts = component.getObjects(ot_type);
            if (objectts != null)
            {
                for (int i = 1; i <= objectts.Length; i++)
                {
                    // Each object of that type is cast to csiProduct, and its coords buffer is
                    // reloaded from drawmode 0.
                    csiProduct ln = (csiProduct)objectts[i - 1];
                    ln.coords = ln.loadCoords(0);
                    // Objects with fewer than two points have no distinct ends and are skipped;
                    // the 2D match uses the tolerance prec.
                    if (ln.coords != null && ln.coords.Length >= 2)
                    {
                        if (pos == 0 && ln.coords[0].Equal2D(pti, prec))
                            links.Add(ln);
                        else
                        if (pos == 1 && ln.coords[ln.coords.Length - 1].Equal2D(pti, prec))
                            links.Add(ln);
                    }
                }
            }
            return links.ToArray();
        }

        public void checkGISCoords(int mode)
        {
            // In mode 0 only the point position is converted, and only while the latitude slot is
            // still zero.
            if (mode == 0)
            {
                if (getX(10) == 0)
                {
                    // Converts the base X/Y from Mercator; the y component goes to the latitude
                    // slot and the x component to the longitude slot.
                    point2D ll = GIS.MercatorToLatLon(new point2D(getX(0), getY(0)));
                    setX(10, ll.y);
                    setY(10, ll.x);
                }
            }
            else
            {
                // An empty latitude/longitude list loads as a single origin point, so the length
                // test below still triggers the conversion.
                coords = loadCoords(10);
                if (coords == null || coords.Length < 2)
                {
                    point3D[] c = loadCoords(0);
                    // The list is rebuilt only from a base list with at least two points, keeping
                    // each Z and swapping the converted components as above.
                    if (c != null && c.Length >= 2)
                    {
                        coords = new point3D[c.Length];
                        for (int i = 1; i <= c.Length; i++)
                        {
                            point2D ll = GIS.MercatorToLatLon(new point2D(c[i - 1].x, c[i - 1].y));
                            coords[i - 1] = new point3D(ll.y, ll.x, c[i - 1].z);
                        }
                        saveCoords(10, coords);
                    }
                }
            }
        }

        public string getFolderBlock(csiDrawMode mode, string blockName)
        {
            string file;
            file = component.getBlocksPath() + blockName;
            // A name without an extension uses the folder form, e.g. block "P1" in drawmode 0
            // gives "P1\P1.xy.dwg", or "P1\P1.xy.inactive.dwg" when disabled, and
            // "P1\P1.symbol.dwg" in other drawmodes.
            if (Path.GetExtension(Nome).Equals(""))
            {
                if (mode.drawmode == 0)
                {
                    if (!Disabilitato)
                        file = component.getBlocksPath() + blockName + @"\" + blockName + ".xy.dwg";
                    else
                        file = component.getBlocksPath() + blockName + @"\" + blockName + ".xy.inactive.dwg";
                }
                else
                    file = component.getBlocksPath() + blockName + @"\" + blockName + ".symbol.dwg";
            }
            return file;
        }

        public string getArticolo()
        {
            // getTipologia runs twice here, including its registry side effect; an empty article
            // is returned when no type is found.
            if (getTipologia() != null)
                return getTipologia().Articolo;
            return "";
        }

        public bool checkTags(string tags)
        {
            // An empty search matches everything, while an element without tags matches no
            // non-empty search.
            if (tags.Equals(""))
                return true;
            if (Tags.Equals(""))
                return false;
            // A single search tag without ";" must occur as a substring of the element's tag text.
            if (!tags.Contains(";") && !Tags.Contains(tags))
                return false;
            // Both lists are split on ";", with empty entries removed, and compared tag by tag.
            string[] cercati = tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string[] propri = Tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string tag in cercati)
            {
                if (ExtStrings.existsString(tag, propri))
                    return true;
            }
            return true;
        }

        public csiProduct getElementRef()
        {
            return (csiProduct)csiObjectLink.getCsiObjectByName(component, Nome);
        }

        public double calcCosto()
        {
            double costo = 0;
            csiTipologia tipologia = getTipologia();
            // Without a type the cost is 0, which makes the Costo getter fall back to the stored
            // value.
            if (Equals(tipologia, null))
                return costo;
            // The unit of measure decides the quantity: "mc" uses volume, "mq" area, "ml" drawmode
            // 0 length, "kg" weight, and "cad" or "N." a flat unit cost; any other unit gives 0.
            if (tipologia.Udm.Equals("mc"))
            {
                costo = getVolume() * tipologia.Costo;
            }
            else
            if (tipologia.Udm.Equals("mq"))
            {
                costo = getSuperficie() * tipologia.Costo;
            }
            else
            if (tipologia.Udm.Equals("ml"))
            {
                costo = getLunghezza(0) * tipologia.Costo;
            }
            else
            if (tipologia.Udm.Equals("kg"))
            {
                costo = getPeso() * tipologia.Costo;
            }
            else
            if (tipologia.Udm.Equals("cad") || tipologia.Udm.Equals("N."))
            {
                costo = tipologia.Costo;
            }
            return costo;
        }
        public virtual double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            double d = 0;
            try
            {
                // The quantity expression is evaluated against this element; a parse or evaluation
                // failure is caught and counts as 0.
                d = csiParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch
            {
            }
            return d;
        }

        public virtual csiVoceComputo addVoceComputo(csiComponent cmpComponent, csiCriterioComputo criterio)
        {
            // The quantity is rounded to 2 decimals, and zero or negative results add nothing.
            double qta = Math.Round(resolveCriterioComputo(criterio), 2);
            if (qta > 0)
            {
                string cat = criterio.Categoria, art = criterio.Articolo;
                csiVoceElencoPrezzi vEp = null;
                // "bytipologia", in any letter case, takes category and article from the
                // price-list item found for this element; if none is found nothing is added.
                if (criterio.Articolo.ToLower().Equals("bytipologia"))
                {
                    vEp = csiVoceElencoPrezzi.getVoceEP(cmpComponent, this);
                    if (!Equals(vEp, null))
                    {
                        cat = vEp.Categoria;
                        art = vEp.Articolo;
                    }
                    else
                        return null;
                }
                else
                {
                    // Otherwise the article code must exist among the type-101 objects, or nothing
                    // is added.
                    vEp = (csiVoceElencoPrezzi)cmpComponent.getObject(101, "Articolo", criterio.Articolo);
                    if (Equals(vEp, null))
                    {
                        return null;
                    }
                }
                // The entry is described as "kind.name" and its unit of measure is copied from the
                // price-list item.
                csiVoceComputo vCm = csiVoceComputo.add(cmpComponent, cat, art, objectName() + "." + Nome, qta);
                if (!Equals(vCm, null))
                {
                    vCm.setVar("UnMisura", vEp.UnMisura);
                }
                return vCm;
            }
            return null;
        }
        public virtual csiRigoComputo addRigoComputo(csiComponent cmpComponent, csiVoceComputo voce, csiCriterioComputo criterio)
        {
            double nrev = 0;
            double qta = Math.Round(resolveCriterioComputo(criterio), 2);
            double lung = 0;
            double hlev = 0;
            // Adds one row described as "-kind name" with the rounded quantity and zero for the
            // other three measures.
            csiRigoComputo mr = csiRigoComputo.add(cmpComponent, voce, @"-"+objectName()+" "+Nome, nrev, qta, lung, hlev);
            return mr;
        }

        public override csiTipologia getTipologia()
        {
            // lo is true unless the application's archive mode for "tipologie" is 1, and it is
            // passed to the named lookup.
            bool lo = csiTaskManager.app.getModeArchivio(getExt(), "tipologie") != 1;
            csiTipologia ret;
            string tp = Tipologia;
            // Empty, "0" or the placeholder text fall back to the component's default type-208
            // object.
            if (tp.Equals("") || tp.Equals("0") || tp.Equals("(non assegnato)"))
                ret = (csiTipologia)component.getObject(208);
            else
                ret = component.getTipologia(tp, lo);
            csiTypeObject typeTipologie = component.getTypeObject(208);
            csiTypeObject extTypeObj = component.getTypeObject(csiType());
            // An element type with no registered type object throws, even when a Tipologia was
            // found.
            if (Equals(extTypeObj, null))
                throw new Exception("classe non registrata <" + csiType() + ">");
            // Each call copies this type's default category onto the shared type-208 descriptor, a
            // side effect on component state.
            typeTipologie.defaultCategoriaTipologia = extTypeObj.defaultCategoriaTipologia;
            // A named lookup that finds nothing also falls back to the default type-208 object.
            if (Equals(ret, null))
                ret = (csiTipologia)component.getObject(208);
            return ret;
        }
        public double getParamDTipologia(string name)
        {
            double v=0;
            csiTipologia tipologia = getTipologia();
            // A missing type gives 0 for numeric parameters.
            if(tipologia!=null)
                v=tipologia.getParameter(name);
            return v;
        }
        public string getParamSTipologia(string name)
        {
            string v = "";
            csiTipologia tipologia = getTipologia();
            // A missing type gives empty text for string parameters.
            if (tipologia != null)
                v = tipologia.getParameterS(name);
            return v;
        }
    }
}
