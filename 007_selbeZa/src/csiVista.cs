/*
 * Places a view of another element on a drawing. The view records which element (type name
 * Elemento, IDElemento and Nome), where its marker sits (X, Y), its scale and rotation, and which
 * draw mode to use. draw inserts a marker block and then draws the referenced element with the
 * view's position, scale and rotation set as the global transform, resetting the transform
 * afterwards. The property grid takes its choices from static lists shared by all instances,
 * refreshed in init and whenever Elemento or ViewType is set. For road components, a list command
 * creates one view for each object of type 484, laid out in a row.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

using DocumentFormat.OpenXml.Spreadsheet;

namespace selbeZa
{
    public class csiVista : csiObject
    {
        /// <summary>
        /// Link given to every view created by insertSezioniTracciato; being static, it is shared
        /// by all instances.
        /// </summary>
        public static string parentLink = "";

        /// <summary>
        /// Choice lists for the grid. They are static and rebuilt when Elemento or ViewType is set
        /// on any view, so editing one view changes the lists offered for all of them.
        /// </summary>
        public static string[] _ListofElementi = null;
        public static string[] _ListofNomi = null;
        public static string[] _ListofViewType = null;
        public static string[] _ListofViewMode = null;

        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Picks the list by property name (Elemento, Nome, ViewType or ViewMode); any other
            /// property gets null and therefore no choices. Because the values are exclusive, the
            /// grid accepts only entries from the list.
            /// </summary>
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofElementi);
                else if (context.PropertyDescriptor.Name.Equals("Nome"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofNomi);
                else if (context.PropertyDescriptor.Name.Equals("ViewType"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofViewType);
                else if (context.PropertyDescriptor.Name.Equals("ViewMode"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofViewMode);
                else
                    return null;
            }
        }

        public const string extView = ".dwg";
        public csiVista(csiComponent component) : base(component) { }
        public csiVista(csiComponent component, int index) : base(component, index) { init(); }
        public csiVista(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
            ViewMode = "";
        }
        /// <summary>
        /// Zero scales are reset to 1 so that setGlobal in draw is never handed a zero scale. The
        /// element list is filled from component.getRegisters(1) only while it is still null, so
        /// only the first view to initialise fills it.
        /// </summary>
        public override void init()
        {
            base.init();
            if (scala_x == 0)
                scala_x = 1;
            if (scala_y == 0)
                scala_y = 1;
            if (_ListofElementi == null)
                _ListofElementi = component.getRegisters(1);
        }
        public override string objectName() { return "Vista"; }
        public override string objectListName() { return "Viste"; }
        public override int csiType() { return 909; }
        /// <summary>
        /// Casts the source to csiVista, so copying from another class throws InvalidCastException.
        /// Assigning Elemento and ViewType here also refreshes the shared choice lists.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiVista vis = (csiVista)csiObj;
            Elemento = vis.Elemento;
            Nome = vis.Nome;
            scala_x = vis.scala_x;
            scala_y = vis.scala_y;
            rotZ = vis.rotZ;
            ViewType = vis.ViewType;
            ViewMode = vis.ViewMode;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Creates, fills and registers a view. createDataRow runs first and setDefault second, so
        /// every argument assigned afterwards overrides the defaults. The view is handed to the
        /// component only once all fields are set.
        /// </summary>
        public static csiVista add(csiComponent component, string Link, string Elemento, int IDElemento, string Nome, string ViewType, string ViewMode, double X, double Y, double scalaX, double scalaY, double rotZ)
        {
            csiVista view = new csiVista(component);
            view.createDataRow();
            view.setDefault();
            view.Link = Link;
            view.Elemento = Elemento;
            view.IDElemento = IDElemento;
            view.Nome = Nome;
            view.ViewType = ViewType;
            view.ViewMode = ViewMode;
            view.X = X;
            view.Y = Y;
            view.scala_x = scalaX;
            view.scala_y = scalaY;
            view.rotZ = rotZ;
            component.addNewObject(view);
            return view;
        }
        /// <summary>
        /// Adds one view per object of type 484, each with ViewType "3", unit scales and no
        /// rotation. The views start at (0, 0) and step 25 along X, so the third sits at (50, 0).
        /// Nothing is added when getObjects returns null.
        /// </summary>
        private void insertSezioniTracciato()
        {
            double x = 0.0;
            double y = 0.0;
            double dx = 25.0;
            double dy = 0.0;
            csiObject[] objs = component.getObjects(484);
            if (objs != null)
            {
                foreach (var obj in objs)
                {
                    add(component, parentLink, obj.objectName(), obj.ID, obj.getName(), "3", "", x, y, 1, 1, 0);
                    x += dx;
                    y += dy;
                }
            }
        }
        /// <summary>
        /// Builds a fresh list without the base commands. "Sezioni tracciato" is added only when
        /// getExt() is "road"; its cmd is the list size plus one, which is 3 because two commands
        /// precede it.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> lst = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = 6;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Proprietà";
            action.icon = 14;

            action.bCADView = true;
            action.bDataListView = true;
            lst.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 17;
            action.cmd_cad = 6;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Aggiorna";
            action.icon = 1087;
            action.bCADView = true;
            action.bDataEditView = true;
            action.drawmode = 1;
            lst.Add(action.title, action);

            if (getExt().Equals("road"))
            {
                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                action.cmd = lst.Count + 1;
                action.title = "Sezioni tracciato";
                action.bDataListView = true;
                action.icon = 287;
                action.bListAction = true;
                action.bNoObjAction = true;
                lst.Add(action.title, action);
            }
            return lst;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command list so the numeric action maps to the same titles getCommands
            // produced. Only "Sezioni tracciato" is handled here; every other action goes to the
            // base class.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Sezioni tracciato"))
            {
                insertSezioniTracciato();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);

        }
        /// <summary>
        /// Resolves Elemento to a type code. When the code is positive, the name list is refilled
        /// from that type's Nome values and view types 1 to 3 are offered; otherwise both lists
        /// stay as they were.
        /// </summary>
        private void onChangeElemento()
        {
            int csiType = component.getCsiTypeByName(Elemento);
            if (csiType > 0)
            {
                _ListofNomi = component.fillStringList(_ListofNomi, csiType, "Nome", false);
                _ListofViewType = new string[] { "1", "2", "3" };
            }
        }
        private void onChangeViewType()
        {
            _ListofViewMode = new string[] { "(non assegnato)", "Default" };
        }
        /// PUBLIC VARIABLES

        [System.ComponentModel.DisplayName("Elemento"), System.ComponentModel.Description("Elemento"), System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            get { return getVarS("Elemento"); }
            set
            {
                setVar("Elemento", value);
                onChangeElemento();
            }
        }

        [System.ComponentModel.DisplayName("Nome"), System.ComponentModel.Description("Nome elemento"), System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [System.ComponentModel.Description("ID dell'elemento"), System.ComponentModel.Category("A) Generale"), System.ComponentModel.Browsable(false)]
        public int IDElemento
        {
            get { return getVarI("IDElemento"); }
            set { setVar("IDElemento", value); }
        }
        [System.ComponentModel.DisplayName("Tipo di vista"), System.ComponentModel.Description("Tipo di vista 0=2D 1=3D 2=Profilo"), System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string ViewType
        {
            get { return getVarS("ViewType"); }
            set
            {
                setVar("ViewType", value);
                onChangeViewType();
            }
        }
        [System.ComponentModel.DisplayName("Modalità"), System.ComponentModel.Description("Modalità di visualizzazione che dipende dalla vista"), System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string ViewMode
        {
            get { return getVarS("ViewMode"); }
            set { setVar("ViewMode", value); }
        }

        [System.ComponentModel.Description("X"), System.ComponentModel.Category("C) Geometria"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }
        [System.ComponentModel.Description("Y"), System.ComponentModel.Category("C) Geometria"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }
        [System.ComponentModel.DisplayName("Scala X"), System.ComponentModel.Description("ScalaX"), System.ComponentModel.Category("C) Geometria")]
        public double scala_x
        {
            get { return getVarD("scala_x"); }
            set { setVar("scala_x", value); }
        }
        [System.ComponentModel.DisplayName("Scala Y"), System.ComponentModel.Description("ScalaY"), System.ComponentModel.Category("C) Geometria")]
        public double scala_y
        {
            get { return getVarD("scala_y"); }
            set { setVar("scala_y", value); }
        }
        [System.ComponentModel.DisplayName("Rotazione"), System.ComponentModel.Description("rotZ"), System.ComponentModel.Category("C) Geometria")]
        public double rotZ
        {
            get { return getVarD("rotZ"); }
            set { setVar("rotZ", value); }
        }

        /// <summary>
        /// Stores the picked point relative to the view's global origin: picking (110, 50) with the
        /// origin at (100, 0) stores X = 10 and Y = 50.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = mode.cadView().getGlobal();
            this.X = X - rif.x;
            this.Y = Y - rif.y;
            return true;
        }

        /// <summary>
        /// After moving, the element found by the name "Elemento.Nome" has its drawing removed from
        /// the view before redraw is called, so its old drawing is cleared first.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            X += dx;
            Y += dy;

            csiObject obj = csiObjectLink.getCsiObjectByName(component, Elemento + "." + Nome);
            if (obj != null)
            {
                obj.removeFromDraw(mode.view);
                redraw(mode);
            }
        }
        /// <summary>
        /// Finds the element by the key "type.ID", for example "12.7" for type 12 and IDElemento 7,
        /// and draws nothing when it is not found. moveLocation, by contrast, looks the element up
        /// by name.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            int csiType = component.getCsiTypeByName(Elemento);
            csiObject obj = csiObjectLink.getCsiObject(component, csiType.ToString() + "." + IDElemento.ToString());
            if (obj != null)
            {
                string prevLayer = getLayerName(mode);
                mode.view.addLayer(prevLayer, csiColor.fucsia, 0, true);
                string oldLayer = mode.view.changeLayer(prevLayer);
                mode.view.setTooltip("Vista " + Nome);
                mode.view.setLink(getLink());
                mode.cadView().setColor(csiColor.byLayer);
                // The marker block goes on the view's layer at (X, Y), rotated by rotZ. The
                // previous layer is restored before the element itself is drawn.
                mode.cadView().addBlock3d(X, Y, 0, component.getBlocksPath() + "vista.dwg", 1, 1, rotZ, getLink(), false);
                mode.view.changeLayer(oldLayer);
                // The element is drawn through a global transform at (X, Y) with scale scala_x and
                // rotZ converted to radians: 90 degrees gives about 1.5708.
                mode.cadView().setGlobal(X, Y, scala_x, rotZ * System.Math.PI / 180.0);
                if (!ViewType.Equals(""))
                {
                    // A non-empty ViewType replaces the draw mode, and a non-empty ViewMode
                    // replaces the view mode. Both are parsed with Convert.ToInt16, so they must
                    // hold integer text.
                    mode.drawmode = Convert.ToInt16(ViewType);
                    if (!ViewMode.Equals(""))
                        mode.viewmode = Convert.ToInt16(ViewMode);
                }
                obj.draw(mode);
                // Resets the transform to identity so later drawing in this view is not shifted,
                // scaled or rotated.
                mode.cadView().setGlobal(0, 0, 1, 0);
            }
        }
    }

}
