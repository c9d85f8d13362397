/*
 * Hosts a GMap.NET map window that either shows and edits the drawing object of an edsGISView, or
 * lets the user pick one point or the visible rectangle. On load it connects edsGIS to the map
 * control and to this form's prompt and status callbacks. Then, by mode, it either regenerates the
 * view or arms point or rectangle selection. On map load and on every activation it rebuilds the
 * menu models in csiTaskManager.menu (map commands, create entries, selection actions) from the
 * draw object's and the selected object's commands, and passes them to the main form through
 * ICsiMenu.updateMenu. Mouse clicks drive edsGIS's insertion flags, and clicks on markers, routes
 * and polygons resolve their string tag to a csi object that becomes the selection. Picked
 * coordinates are left in point or bbox for the caller to read after the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using selbeZa;

namespace braleLix
{
    /// <summary>
    /// Map form: the caller must set edsGIS, and optionally mode and center, before the form is
    /// shown, because the Load and Activated handlers use them at once.
    /// </summary>
    public class frmMAP : Form
    {
        /// <summary>
        /// Set to this form in the constructor.
        /// </summary>
        public Form mainForm = null;
        /// <summary>
        /// Must be assigned before Load; frmGIS_Load, map_Load and frmMAP_Activated all use it
        /// without a null check.
        /// </summary>
        public edsGISView edsGIS;
        /// <summary>
        /// When set, Load moves the map to it, reading x as latitude and y as longitude.
        /// </summary>
        public selbeZa.point2D center;

        public List<PointLatLng> currentLine = new List<PointLatLng>();
        /// <summary>
        /// Read in frmGIS_Load and map_Load, so it has to be set before the form is shown; menus
        /// are built in map_Load only when it is 0.
        /// </summary>
        public int mode = 0; //0=Viewer, 1=SelectPoint, 2=SelectRect

        public ToolStripMenuItem menuView;
        public ToolStripMenuItem menuCreate;

        //Result of selection
        public double[] point;
        /// <summary>
        /// Filled by getBBox on a double-click in mode 2; point gets [lat, lng] from getPoint in
        /// mode 1. Both stay null if the window is closed without a double-click.
        /// </summary>
        public double[] bbox;
        /// <summary>
        /// Shows the first instruction of a clicked route or polygon over the map control.
        /// </summary>
        private ToolTip tooltip = new ToolTip();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent leaves the map with MinZoom and MaxZoom 2 and Zoom 0, so the
        /// constructor replaces those values after calling it.
        /// </summary>
        public frmMAP()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // config map

            map.MapProvider = OpenStreetMapProvider.Instance;

            GoogleMapProvider gmap = GoogleMapProvider.Instance;
            gmap.ApiKey = "";

            // Default starting position; Load replaces it when center is given.
            map.Position = new PointLatLng(40.7950, 14.1910);
            // The range is widened to 0–24 before Zoom is set, so that zoom 12 falls inside it.
            map.MinZoom = 0;
            map.MaxZoom = 24;
            map.Zoom = 12;

            // map events
            map.MouseClick += Map_MouseClick;
            // The double-click handler is wired here rather than in InitializeComponent; it ends
            // the window in the two selection modes.
            map.MouseDoubleClick += map_MouseDoubleClick;

            mainForm = this;
        }

        /// <summary>
        /// Runs on Form.Load, once edsGIS has been assigned. It links edsGIS back to this map and
        /// form, then prepares the view for the chosen mode.
        /// </summary>
        void frmGIS_Load(object sender, EventArgs e)
        {
            // makeToolBarChildreen clears and refills this dictionary, so it has to exist before
            // the first activation builds the create menu.
            edsGIS.edsCommands = new Dictionary<string, string>();

            edsGIS.mainMap = map;
            // edsGIS messages come back through these delegates: prompt text goes to prompt,
            // status text goes to the LatLngZ label through status.
            edsGIS.onPrompt = new edsGISView.prompt_delegate(prompt);
            edsGIS.onStatus = new edsGISView.status_delegate(status);
            edsGIS.form = this;

            // Mode 0 is the viewer: it redraws the content and zooms to the container area.
            if (mode == 0)
            {
                edsGIS.regen();
                edsGIS.ZoomToContainer();
            }
            //Selezione di un punto
            else if (mode == 1)
            {
                // Selection modes only set a flag; map_MouseDoubleClick checks bSelectPoint or
                // bSelectRect to decide what to store before closing.
                this.Text = "Selezionare una posizione su mappa";
                edsGIS.bSelectPoint = true;
                edsGIS.prompt("Effettuare un doppio click per selezionare una posizione");
            }
            //Selezione di un riquadro
            else if (mode == 2)
            {
                this.Text = "Ridimensionare la finestra che definisce il riquadro";
                edsGIS.bSelectRect = true;
                edsGIS.prompt("Effettuare un doppio click per selezionare il riquadro");
            }

            // This runs after the mode branch, including ZoomToContainer, so a supplied center is
            // the last position set here.
            if (center != null) map.Position = new PointLatLng(center.x, center.y);
        }
        //
        // Variabili di stato
        //
        public static bool bMenu = true;


        // EVENTI PRINCIPALI --------------------------------------

        void mnuImport_Click(object sender, EventArgs e)
        {
            // The file is imported into the map only when the user confirms the dialog; cancelling
            // does nothing.
            OpenFileDialog f = new OpenFileDialog();
            if (f.ShowDialog() == DialogResult.OK)
            {
                bool result = map.ImportFromKmz(f.FileName);
            }
        }

        /// <summary>
        /// Also fires when a selection double-click closes the form, so edsGIS is told the view
        /// closed in every mode.
        /// </summary>
        void frmMAP_FormClosed(object sender, FormClosedEventArgs e)
        {
            edsGIS.OnViewClose();
        }

        /// <summary>
        /// Rebuilds mnuMapCmd from the draw object's commands. Only commands flagged bGISView and
        /// enabled for the current draw mode are kept. Commands without a menu_group become direct
        /// entries; grouped ones go into group entries that are appended after them. If
        /// csiTaskManager.menu is null, or the draw object has no commands, the previous items are
        /// left as they are and updateMenu is not called.
        /// </summary>
        private void makeActionCommands()
        {
            if (csiTaskManager.menu == null) return;
            int ot_type = -1;

            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            // Without a draw object the dictionary stays empty, so the block below is skipped.
            if (edsGIS.csiObjDraw != null) commands = edsGIS.csiObjDraw.getCommands();
            if (commands != null && commands.Count > 0)
            {
                // Cleared before rebuilding so that repeated activations do not pile up duplicate
                // entries.
                csiTaskManager.menu.mnuMapCmd.items.Clear();
                csiDrawMode dm = edsGIS.getCsiDrawMode();

                if (commands.Count > 0)
                {
                    List<csiMenu> cs = new List<csiMenu>();
                    foreach (csiActionCommand ac in commands.Values)
                    {
                        if ((ac.bGISView == false)) continue;
                        if (edsGIS.csiObjDraw.isEnabledCommand(ac.title, dm) == false) continue;

                        if (ac.menu_group.Equals(""))
                        {

                            ToolStripMenuItem tsi = new ToolStripMenuItem(ac.title, null, new EventHandler(DrawObjectCommand_Click));
                            tsi.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            tsi.Tag = ac.title;
                            tsi.ToolTipText = ac.title;
                            // Each icon comes in a pair: a small image "_" + icon and a large
                            // image with "l" added, for example icon "7" gives "_7" and "_7l". The
                            // large image falls back to the small one when it is missing.
                            Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                            Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                            if (icon1 == null) icon1 = icon0;
                            tsi.Image = icon0;
                            // The id is the title with a "MapAction." prefix, for example title X
                            // gives "MapAction.X".
                            csiTaskManager.menu.mnuMapCmd.items.Add(new csiMenu(ac.title, "MapAction." + ac.title, icon0, icon1));
                        }
                        else
                        {
                            ToolStripDropDownButton tsi = null;
                            csiMenu mg = cs.Find(g => g.text == ac.menu_group);
                            if ((tsi != null) && (mg != null))
                            {
                                Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                                Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                                if (icon1 == null) icon1 = icon0;
                                mg.items.Add(new csiMenu(ac.title, "MapAction." + ac.title, icon0, icon1));
                            }
                            else
                            {
                                // Opens a new group entry with id "0"; the command that triggered
                                // it becomes its first child, and the group is kept in cs.
                                tsi = new ToolStripDropDownButton(ac.menu_group, null, new EventHandler(DrawObjectCommand_Click));
                                tsi.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                tsi.ToolTipText = ac.menu_group;
                                Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                                Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                                if (icon1 == null) icon1 = icon0;
                                mg = new csiMenu(ac.menu_group, "0", icon0, icon1);
                                mg.items.Add(new csiMenu(ac.title, "MapAction." + ac.title, icon0, icon1));
                                cs.Add(mg);
                            }
                        }
                    }

                    // Groups are appended only after every ungrouped command has been added.
                    foreach (csiMenu c in cs) csiTaskManager.menu.mnuMapCmd.items.Add(c);
                }

                (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.commands", edsGIS.component, edsGIS);
            }

        }

        /// <summary>
        /// Rebuilds mnuMapCreate and edsGIS.edsCommands from the child types the draw object may
        /// contain. getObjectChildreen supplies each child as a record
        /// "name;type;listName;icon;newCommand". A child is skipped if its access rule forbids
        /// drawing new items, its object cannot be found, or the draw object does not enable it in
        /// the current draw mode. Returns without touching the menus when there is no draw mode or
        /// no draw object.
        /// </summary>
        private void makeToolBarChildreen()
        {
            csiDrawMode dm = edsGIS.getCsiDrawMode();
            if (dm == null) return;

            csiObject obj = edsGIS.csiObjDraw;
            if (obj == null) return;

            csiMenu mgChild = null;
            // Cleared and refilled together with the create menu, so the external command names
            // always match the entries built here.
            edsGIS.edsCommands.Clear();
            csiTaskManager.menu.mnuMapCreate.items.Clear();


            List<string> childs = getObjectChildreen(obj);
            for (int i = 1; i <= childs.Count; i++)
            {
                // Fields: t[0] name, t[1] type number, t[2] list name, t[3] icon, t[4] optional
                // external command. Records with fewer than four fields are skipped.
                string[] t = childs[i - 1].Split(';');
                string ecmd = "";
                if (t.Length < 4) continue;
                if (t.Length > 4) ecmd = t[4];

                int ot_type = Convert.ToInt16(t[1]);
                csiObjectAccess acc = edsGIS.component.getAccessChildObject(edsGIS.ot_type, ot_type);
                // A missing access record does not block the child; only a record with bDrawNew
                // false skips it.
                if (!Object.Equals(acc, null) && !acc.bDrawNew) continue;
                csiObject clobj = edsGIS.component.getObject(ot_type);

                if (clobj == null) continue;

                if (obj.isEnabledChild(clobj.objectName(), dm) == false) continue;

                ToolStripDropDownButton tsi = new ToolStripDropDownButton();
                tsi.Tag = t[0];
                tsi.ToolTipText = t[0];
                Bitmap icon0 = csiComponent.getImage("_" + t[3]);
                Bitmap icon1 = csiComponent.getImage("_" + t[3] + "l");
                if (icon1 == null) icon1 = icon0;
                tsi.Image = icon0;

                ToolStripMenuItem tsi0;

                string newObject = clobj.getNewObjectName();
                if (clobj.isEnabledCommand(newObject, dm))
                {
                    tsi0 = new ToolStripMenuItem();
                    tsi0.Text = newObject;
                    // The tag has the form "cmdType;ot_type;0;name", which executeCommand splits
                    // into cmd, param1, param2 and param3. For example, type 12 and name N give
                    // param1 12, param2 0 and param3 "N".
                    tsi0.Tag = ((int)menu_command.CmdType.POINT) + ";" + t[1] + ";0;" + newObject;
                    tsi0.Click += new EventHandler(DrawToolBarButton_Click);
                    // This handler is attached only when the new-object item is the first one
                    // added, so DropDownItems[0] in OpenDrawToolBarButton_Click is always that
                    // item.
                    tsi.DropDownOpened += new EventHandler(OpenDrawToolBarButton_Click);
                    tsi.DropDownItems.Add(tsi0);
                    // A child with an external command maps that name to the same tag.
                    // Dictionary.Add throws if two children carry the same external command.
                    if (!ecmd.Equals(""))
                        edsGIS.edsCommands.Add(ecmd, tsi0.Tag.ToString());

                    mgChild = new csiMenu(clobj.objectName(), "MapCreate", icon0, icon1);
                    mgChild.items.Add(new csiMenu(tsi0.Text, "MapCreate." + tsi0.Tag, icon0, icon1));
                }

                // Extra new-object variants for the draw mode use the same tag format. They go
                // only into the drop-down button, not into the create menu model.
                string[] o = clobj.getNewObjectList(dm.drawmode);
                if (o != null)
                {
                    foreach (string s in o)
                    {
                        if (clobj.isEnabledCommand(s, dm) == false) continue;
                        tsi0 = new ToolStripMenuItem();
                        tsi0.Text = s;
                        tsi0.Tag = ((int)menu_command.CmdType.POINT) + ";" + t[1] + ";0;" + s;
                        tsi0.Click += new EventHandler(DrawToolBarButton_Click);
                        tsi.DropDownItems.Add(tsi0);
                    }
                }

                if (clobj.isEnabledCommand("Visualizza lista", dm))
                {
                    tsi0 = new ToolStripMenuItem();
                    tsi0.Text = "Visualizza lista";
                    // The tag "type.listName" is split on '.' by ViewListToolBarButton_Click.
                    tsi0.Tag = t[1] + "." + t[2];
                    tsi0.Click += new EventHandler(ViewListToolBarButton_Click);
                    tsi.DropDownItems.Add(tsi0);
                    mgChild.items.Add(new csiMenu(tsi0.Text, "MapViewList." + tsi0.Tag, csiComponent.getImage("list16"), csiComponent.getImage("list32")));
                }
                if (clobj.isEnabledCommand("Cambia valori di default", dm))
                {
                    tsi0 = new ToolStripMenuItem();
                    tsi0.Text = "Cambia valori di default";
                    // The tag is just the type number, which ChangeDefaultToolBarButton_Click
                    // converts back.
                    tsi0.Tag = t[1];
                    tsi0.Click += new EventHandler(ChangeDefaultToolBarButton_Click);
                    tsi.DropDownItems.Add(tsi0);
                    mgChild.items.Add(new csiMenu(tsi0.Text, "MapChangeDefault." + tsi0.Tag, csiComponent.getImage("_14"), csiComponent.getImage("_14l")));
                }

                csiTaskManager.menu.mnuMapCreate.items.Add(mgChild);
            }

            (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.create", edsGIS.component, edsGIS);
        }

        /// <summary>
        /// Builds mnuMapSelection for a selected object, the same way makeActionCommands does but
        /// with ids prefixed "MapSelectionAction.". The list always ends with the Modifica and
        /// Elimina entries, even when the object has no commands or getCommands returns null.
        /// </summary>
        private void makeChildreenActionCommands(csiObject obj)
        {
            int ot_type = -1;

            // Cleared first, so the menu reflects only the object passed in.
            csiTaskManager.menu.mnuMapSelection.items.Clear();
            Dictionary<string, csiActionCommand> commands = obj.getCommands();
            if (commands != null)
            {
                List<csiMenu> cs = new List<csiMenu>();
                csiDrawMode dm = edsGIS.getCsiDrawMode();
                if (commands.Count > 0)
                {
                    foreach (csiActionCommand ac in commands.Values)
                    {
                        if ((ac.bGISView == false)) continue;
                        if (obj.isEnabledCommand(ac.title, dm) == false) continue;

                        if (ac.menu_group.Equals(""))
                        {

                            ToolStripMenuItem tsi = new ToolStripMenuItem(ac.title, null, new EventHandler(DrawChildObjectCommand_Click));
                            tsi.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            tsi.Tag = ac.title;
                            tsi.ToolTipText = ac.title;
                            Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                            Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                            if (icon1 == null) icon1 = icon0;
                            tsi.Image = icon0;
                            csiTaskManager.menu.mnuMapSelection.items.Add(new csiMenu(tsi.ToolTipText, "MapSelectionAction." + tsi.ToolTipText, icon0, icon1));
                        }
                        else
                        {
                            ToolStripDropDownButton tsi = (ToolStripDropDownButton)findCat(null, ac.menu_group);
                            csiMenu mg = cs.Find(g => g.text == ac.menu_group);
                            if ((tsi != null) && (mg != null))
                            {
                                Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                                Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                                if (icon1 == null) icon1 = icon0;
                                tsi.Image = icon0;
                                mg.items.Add(new csiMenu(ac.title, "MapSelectionAction." + ac.title, icon0, icon1));
                            }
                            else
                            {
                                tsi = new ToolStripDropDownButton(ac.menu_group, null, new EventHandler(DrawChildObjectCommand_Click));
                                tsi.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                tsi.ToolTipText = ac.title;
                                Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                                Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                                if (icon1 == null) icon1 = icon0;
                                tsi.Image = icon0;
                                ToolStripMenuItem tsi0 = new ToolStripMenuItem(ac.title, null, new EventHandler(DrawChildObjectCommand_Click));
                                tsi0.Tag = ac.title;
                                tsi0.ToolTipText = ac.title;
                                icon0 = csiComponent.getImage("_" + ac.icon);
                                icon1 = csiComponent.getImage("_" + ac.icon + "l");
                                if (icon1 == null) icon1 = icon0;
                                tsi.Image = icon0;

                                tsi.DropDownItems.Add(tsi0);
                                // Unlike the group entries in makeActionCommands, the group id
                                // here is the group name itself.
                                mg = new csiMenu(ac.menu_group, ac.menu_group, icon0, icon1);
                                mg.items.Add(new csiMenu(ac.title, "MapSelectionAction." + ac.title, icon0, icon1));
                                cs.Add(mg);
                            }
                        }
                    }
                }
                // Groups follow the ungrouped entries, and the fixed Edit and Remove entries come
                // last.
                foreach (csiMenu c in cs) csiTaskManager.menu.mnuMapSelection.items.Add(c);
            }
            csiTaskManager.menu.mnuMapSelection.items.Add(new csiMenu("Modifica", "MapSelectionAction.Edit", csiComponent.getImage("_24"), csiComponent.getImage("_24l")));
            csiTaskManager.menu.mnuMapSelection.items.Add(new csiMenu("Elimina", "MapSelectionAction.Remove", csiComponent.getImage("_13"), csiComponent.getImage("_13l")));
        }
        /// <summary>
        /// Each time the window gets focus it makes edsGIS the active view and rebuilds the create,
        /// command and selection menus, so the shared main-form menus always describe the focused
        /// map.
        /// </summary>
        void frmMAP_Activated(object sender, EventArgs e)
        {
            csiTaskManager.activeView = edsGIS;

            //Carica i comandi del prodotto dipendenti dalla mappa
            makeToolBarChildreen();
            makeActionCommands();
            // Both builders above have already run by the time this check is reached.
            if (csiTaskManager.menu == null) return;
            // The selection menu comes from the current selection if there is one; otherwise it is
            // emptied.
            if (edsGIS.csiObjSel != null) makeChildreenActionCommands(edsGIS.csiObjSel);
            else csiTaskManager.menu.mnuMapSelection.items.Clear();

            //Updatemenu
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.activate", edsGIS.csiObjDraw, edsGIS);
            // The item count is non-zero exactly when a selected object exists, because
            // makeChildreenActionCommands always appends Modifica and Elimina.
            if (csiTaskManager.menu.mnuMapSelection.items.Count > 0) (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.selection", edsGIS.component, edsGIS);

        }

        /// <summary>
        /// Runs when the map control loads. It resolves the draw object for edsGIS.ot_type before
        /// the menus are built, because makeActionCommands and makeToolBarChildreen read
        /// csiObjDraw.
        /// </summary>
        void map_Load(object sender, EventArgs e)
        {
            edsGIS.OnViewLoad();

            // The draw object has to be assigned here, before the mode-0 block below uses it.
            edsGIS.csiObjDraw = edsGIS.component.getObject(edsGIS.ot_type, 1);

            if (mode == 0)
            {
                makeActionCommands();
                makeToolBarChildreen();
                // The title joins the active file name and the draw object's name with a dot.
                this.Text = edsGIS.component.getActiveFileName(2) + "." + edsGIS.csiObjDraw.objectName(); ;
            }
        }

        // EVENTI MENU --------------------------------------


        
        void mnuExit_Click(object sender, EventArgs e)
        {
            // Closing also raises FormClosed, so edsGIS.OnViewClose runs.
            Close();
        }

        // EVENTI MAPPA -------------------------------------

        void Map_MouseClick(object sender, MouseEventArgs e)
        {
            // The clicked position is stored first, because the edsGIS insertion methods below
            // read currentPosition.
            edsGIS.currentPosition = map.FromLocalToLatLng(e.X, e.Y);

            // Left button down?
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {

                // Start Point selected?
                if (edsGIS.bStartPoint) edsGIS.endInsertNewObjectByPoint();

                //Start Polyline selected?                                
                else if (edsGIS.bStartPolyline)
                    edsGIS.continueInsertNewObjectByPolyline();

                //Start Area?                                
                else if (edsGIS.bStartArea)
                    edsGIS.continueInsertNewObjectByArea();

                else if (edsGIS.bStartMove)
                    edsGIS.moveObject();
            }

            // Right button down?
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Start Polyline selected?                                
                if (edsGIS.bStartPolyline)
                    try
                    {
                        // A right click finishes the polyline or area under construction. Any
                        // exception from finishing it is caught and dropped.
                        edsGIS.endInsertNewObjectByPolyline();
                    }
                    catch (Exception xe) { }

                //Start Area?                                
                else if (edsGIS.bStartArea)
                    try
                    {
                        edsGIS.endInsertNewObjectByArea();
                    }
                    catch (Exception xe) { }

            }

        }

        /// <summary>
        /// In selection modes the result is stored, then the form closes. A point uses the clicked
        /// pixel; a rectangle uses the whole visible map, wherever the click was.
        /// </summary>
        void map_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (edsGIS.bSelectPoint)
            {
                getPoint(e.X, e.Y);
                Close();
            }
            else if (edsGIS.bSelectRect)
            {
                getBBox();
                Close();
            }
        }

        /// <summary>
        /// Key char 27 is Esc.
        /// </summary>
        void map_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                // Esc to cancel polyline
                if (edsGIS.bStartPolyline) edsGIS.cancelInsertNewObjectByPolyline();
                else
                {
                    // When no polyline is being drawn, Esc is passed to edsGIS, the selection menu
                    // is emptied, and the main form is told about the empty selection.
                    edsGIS.OnEsc();
                    csiTaskManager.menu.mnuMapSelection.items.Clear();
                    (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.selection", edsGIS.component, edsGIS);
                }
            }
        }

        void tsTypeMap_Click(object sender, EventArgs e)
        {
        }
       

        /// <summary>
        /// Drop-down button and menu item clicks for selection commands both go to onChildAction.
        /// </summary>
        private void DrawChildObjectCommand_Click(object sender, EventArgs e)
        {
            onChildAction(sender);
        }

        /// <summary>
        /// Runs the command named by the sender's Tag on the currently selected object type.
        /// Holding Ctrl passes "Ctrl" as the extra command. The sequence is: clear messages, show
        /// the tutor keyed "view.action.&lt;objectName&gt;.&lt;cmd&gt;", execute, check messages
        /// for cmd, hide the tutor. Returns early, before any tutor is shown, when nothing is
        /// selected or the Tag is null.
        /// </summary>
        public void onChildAction(object sender)
        {
            string ext_cmd = "";

            if ((Control.ModifierKeys & Keys.Control) == Keys.Control) ext_cmd = "Ctrl";

            int mode = 1;

            if (mode == 1)
            {
                csiObject obj = edsGIS.getTypeSelObject();

                if (obj == null) return;

                //Clear message box
                edsGIS.component.clearMessages();
                              
                string cmd = (string)((ToolStripItem)sender).Tag;               
                if (cmd == null) return;

                csiActionCommand.ShowTutor(obj.component, this, "view.action." + obj.objectName() + "." + cmd, false);
                edsGIS.executeObjectCommand(obj, cmd, ext_cmd);
                                
                edsGIS.component.checkMessages(cmd); //chiude il messaggio della finetra di attesa

                csiActionCommand.HideTutor(obj.component, sender);
            }

        }

        /// <summary>
        /// On opening a create drop-down, fills the tooltip of its first item with the child type's
        /// Tipologia: its name and description separated by CRLF. The type number is field 1 of the
        /// item's tag.
        /// </summary>
        private void OpenDrawToolBarButton_Click(object sender, EventArgs e)
        {
            ToolStripDropDownButton tsi = (ToolStripDropDownButton)sender;
            ToolStripMenuItem item1 = ((ToolStripMenuItem)tsi.DropDownItems[0]);

            string[] t = ((string)item1.Tag).Split(';');
            if (Object.Equals(t, null) || t.Length == 0) return;

            int ot_type = Convert.ToInt16(t[1]);
            csiTipologia tip = edsGIS.component.getTipologia(edsGIS.component.getObject(ot_type).getVarS("Tipologia"), true);

            if (!Object.Equals(tip, null)) item1.ToolTipText = tip.Nome + "\r\n" + tip.Descrizione;

        }

        /// <summary>
        /// bExecuteCommand blocks re-entry while a create command is running. A plain click runs
        /// the command once. With Shift held it keeps running until bExecuteCommand becomes false
        /// during executeCommand, and the message shown asks for Esc to stop.
        /// </summary>
        private void DrawToolBarButton_Click(object sender, EventArgs e)
        {
            if (edsGIS.bExecuteCommand) return;

            ToolStripMenuItem toolStripComboBox1 = (ToolStripMenuItem)sender;

            if (!(Control.ModifierKeys == Keys.Shift))
            {
                edsGIS.bExecuteCommand = true;
                executeCommand(toolStripComboBox1.Text, toolStripComboBox1.Tag.ToString());
                edsGIS.bExecuteCommand = false;

            }
            else
            {
                edsGIS.bExecuteCommand = true;
                csiActionCommand.ShowMessage(edsGIS.component, this, "Inserimento multiplo di elementi. Premere ESC per interrompere");
                while (edsGIS.bExecuteCommand)
                    executeCommand(toolStripComboBox1.Text + " ESC per terminare", toolStripComboBox1.Tag.ToString());
            }
        }

        /// <summary>
        /// For example, tag "12.L" gives param1 12, param2 0 and param3 "L" for the filtered
        /// go-to-page action.
        /// </summary>
        private void ViewListToolBarButton_Click(object sender, EventArgs e)
        {
            string t = ((ToolStripMenuItem)sender).Tag.ToString();
            string[] a = t.Split('.');
            // Chiamo il comando vai alla pagina specificata e mostro la lista
            executeAction((int)menu_command.CmdType.GOTO_PAGE_FILTERED, Convert.ToInt32(a[0]), 0, a[1]);
        }

        /// <summary>
        /// Sends a change-default-variable command for the child type stored in the Tag through the
        /// component's switchCommand.
        /// </summary>
        private void ChangeDefaultToolBarButton_Click(object sender, EventArgs e)
        {
            csiActionCommand ac = new csiActionCommand(edsGIS.component, this);
            ac.cmd = (int)menu_command.CmdType.CHANGE_DEFAULT_VARIABLE;
            ac.ot_type = Convert.ToInt16(((ToolStripMenuItem)sender).Tag);
            edsGIS.component.switchCommand(ac);
        }
        
        private void DrawObjectCommand_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Redraws the content and then toggles the container.
        /// </summary>
        private void mnuRigenera_Click(object sender, EventArgs e)
        {
            edsGIS.regen();
            edsGIS.ToogleContainer();
        }

        #region GMap events

        private void map_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            // Marker clicks are ignored while a polyline or area is being drawn or edited, so
            // picking points on top of markers does not change the selection.
            if ((edsGIS.bStartEditPolyline) || (edsGIS.bStartPolyline) || (edsGIS.bStartArea) || (edsGIS.bStartEditPolygon)) return;
            edsGIS.UnselectPreviousItems();
            edsGIS.SelectItem(item);

            // Only markers whose tag is a string link to a csi object. The tag is resolved
            // through csiObjectLink.
            if (((string)item.Tag) != null)
            {

                edsGIS.csiObjSel = csiObjectLink.getCsiObject(edsGIS.component, (string)item.Tag);
                if (edsGIS.csiObjSel != null)
                {
                    // Rebuilds the selection menu for the new selection before the main form is
                    // notified.
                    makeChildreenToolbars();
                    prompt(edsGIS.csiObjSel.getLinkName());
                    (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.selection", edsGIS.csiObjSel, edsGIS);
                }
            }
        }

        private void map_OnRouteClick(GMapRoute item, MouseEventArgs e)
        {
            // Only polyline editing blocks route selection here.
            if (edsGIS.bStartEditPolyline) return;
            edsGIS.UnselectPreviousItems();
            edsGIS.SelectItem(item);

            if ((((string)((MapRoute)item).Tag) != null) && (!((string)((MapRoute)item).Tag).Equals("")))
            {

                edsGIS.csiObjSel = csiObjectLink.getCsiObject(edsGIS.component, (string)((MapRoute)item).Tag);
                if (edsGIS.csiObjSel != null)
                {
                    makeChildreenToolbars();
                    prompt(edsGIS.csiObjSel.getLinkName());
                    if (((MapRoute)item).Instructions != null)
                      if (((MapRoute)item).Instructions.Count > 0)
                        tooltip.SetToolTip(map, ((MapRoute)item).Instructions[0]);
                    
                    (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.selection", edsGIS.csiObjSel, edsGIS);
                }

            }
            else
            {
                // A route with a null or empty tag clears the tooltip and the current route.
                tooltip.SetToolTip(map, "");
                edsGIS.currentRoute = null;
            }

        }


        private void map_OnPolygonClick(GMapPolygon item, MouseEventArgs e)
        {
            if (edsGIS.bStartEditPolyline) return;
            edsGIS.UnselectPreviousItems();
            edsGIS.SelectItem(item);

            if ((((string)((MapRoute)item).Tag) != null))
            {
                edsGIS.csiObjSel = csiObjectLink.getCsiObject(edsGIS.component, (string)((MapRoute)item).Tag);
                if (edsGIS.csiObjSel != null)
                {
                    makeChildreenToolbars();
                    prompt(edsGIS.csiObjSel.getLinkName());
                    if (((MapRoute)item).Instructions != null)
                        if (((MapRoute)item).Instructions.Count > 0)
                            tooltip.SetToolTip(map, ((MapRoute)item).Instructions[0]);
                  
                    (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.selection", edsGIS.csiObjSel, edsGIS);
                }
            }
            // The tooltip is set from the first instruction whether or not the tag resolved to an
            // object.
            if (((MapRoute)item).Instructions != null && ((MapRoute)item).Instructions.Count > 0)
                tooltip.SetToolTip(map,  ((MapRoute)item).Instructions[0]);
        }

        #endregion


        //eventi gis

        void map_MouseMove(object sender, MouseEventArgs e)
        {
            // Forwards the cursor position to edsGIS; the last two arguments are always 0.
            PointLatLng pos = map.FromLocalToLatLng(e.X, e.Y);
            edsGIS.OnMouseMove(pos.Lat, pos.Lng, 0, 0);
        }


        void btnZoomTerrain_Click(object sender, EventArgs e)
        {
            edsGIS.ZoomToContainer();
        }

        /// <summary>
        /// Sets the container, whereas the menu items above zoom to it or toggle it.
        /// </summary>
        void mnuSetTerrain_Click(object sender, EventArgs e)
        {
            edsGIS.SetToContainer();
        }

        void mnuToogleTerritorio_Click(object sender, EventArgs e)
        {
            edsGIS.ToogleContainer();

        }

        void mnuZoomTerrain_Click(object sender, EventArgs e)
        {
            edsGIS.ZoomToContainer();

        }

        void mnuVisualizzaInGoogleEarth_Click(object sender, EventArgs e)
        {
            edsGIS.ExportToGE();
        }

        void btnMove_Click(object sender, EventArgs e)
        {
            edsGIS.onModifyCurrentSelection();
        }

        void btnErase_Click(object sender, EventArgs e)
        {
            edsGIS.onEraseCurrentSelection();
        }

        //Selezionare un punto su mappa
        public void getPoint(int x, int y)
        {
            // Converts the client pixel to latitude and longitude and stores them as point[0] =
            // latitude and point[1] = longitude.
            PointLatLng pos = map.FromLocalToLatLng(x, y);
            point = new double[2];
            point[0] = pos.Lat;
            point[1] = pos.Lng;
        }

        //Selezionare un riquadro su mappa
        public double[] getBBox()
        {
            // The map's top-left pixel gives the north-west corner and the map's
            // bottom-right pixel gives the south-east corner. The array holds [south lat, west lng,
            // north lat, east lng]; for example p1=(41.0, 14.0) and p2=(40.8, 14.3) give {40.8,
            // 14.0, 41.0, 14.3}.
            PointLatLng p1 = map.FromLocalToLatLng(0, 0);
            PointLatLng p2 = map.FromLocalToLatLng(map.Width, map.Height);
            bbox = new double[4];
            bbox[0] = p2.Lat;
            bbox[1] = p1.Lng;
            bbox[2] = p1.Lat;
            bbox[3] = p2.Lng;
            return bbox;
        }

        /// <summary>
        /// Linear search of the items by Text. Returns null when list is null or no item matches.
        /// </summary>
        ToolStripItem findCat(System.Windows.Forms.ToolStripItemCollection list, string key)
        {
            if (list != null)
            {
                foreach (ToolStripItem tsi in list) if (tsi.Text.Equals(key)) return tsi;
            }

            return null;
        }

        /// <summary>
        /// Returns one ';'-separated record per access entry marked bAsChild whose object exists,
        /// in the form "name;type;listName;icon;newCommand". For example, name A, type 12, list AL,
        /// icon 5 and command c give "A;12;AL;5;c". A null access list gives an empty list.
        /// </summary>
        public List<string> getObjectChildreen(csiObject obj)
        {
            List<string> childrenlist = new List<string>();
            List<csiObjectAccess> at = edsGIS.component.getAccessObject(obj.csiType());
            if (!Object.Equals(at, null))
            {
                for (int i = 1; i <= at.Count; i++)
                {
                    csiObjectAccess acc = at[i - 1];
                    if (acc.bAsChild == false) continue;
                    csiObject clobj = edsGIS.component.getObject(acc.ot_type);
                    if (Object.Equals(clobj, null)) continue;
                    childrenlist.Add(clobj.objectName() + ";" + clobj.csiType() + ";" + clobj.objectListName() + ";" + clobj.getIcon(1) + ";" + clobj.getNewCommand());
                }
            }
            return childrenlist;
        }


        #region Comandi

        /// <summary>
        /// Passes this form as the caller, whereas executeCommand passes edsGIS.
        /// </summary>
        public void executeAction(int action, int param1, int param2, string param3)
        {
            edsGIS.component.ExecuteAction(this, action, param1, param2, param3);
        }

        /// <summary>
        /// Passa il comando e ne traccia l'esecuzione
        /// </summary>
        public void executeCommand(string title, string parameters)
        {
            // Makes the draw object current before the command runs.
            if (edsGIS.csiObjDraw != null) edsGIS.csiObjDraw.setCurrent();

            // Missing fields keep their defaults: "3;12" gives cmd 3, param1 12, param2 0 and
            // param3 "". Non-numeric fields make Convert.ToInt32 throw.
            string[] pn = parameters.Split(';');
            int cmd = 0;
            int param1 = 0;
            int param2 = 0;
            string param3 = "";

            if (pn.Length > 0) cmd = Convert.ToInt32(pn[0]);
            if (pn.Length > 1) param1 = Convert.ToInt32(pn[1]);
            if (pn.Length > 2) param2 = Convert.ToInt32(pn[2]);
            if (pn.Length > 3) param3 = pn[3];

            // bCmdLoop is true and the title is shown as prompt only while ExecuteAction runs;
            // both are reset afterwards.
            edsGIS.bCmdLoop = true;
            prompt(title);
            edsGIS.component.ExecuteAction(edsGIS, cmd, param1, param2, param3);
            
            prompt("");
            edsGIS.bCmdLoop = false;
        }

        #endregion

        //Aggiornamento strutture figlie

        void makeChildreenToolbars()
        {
            // When the selection matches the draw object in type, ID and component, the selection
            // menu keeps its previous content. The data edit views are refreshed for any non-null
            // selection.
            csiObject currobj = edsGIS.getTypeSelObject();
            if (currobj != null)
            {
                csiObject objDraw = edsGIS.csiObjDraw;

                //un altro oggetto si può generare 1)una volta sola se la tipologia e l'id collimano obj e objDraw sono dendenti. 2) se la tipologi non collima e non sono dipendenti
                if (((currobj.csiType() != objDraw.csiType()) || (currobj.ID != objDraw.ID)) || (!currobj.component.Equals(objDraw.component)))
                {
                    makeChildreenActionCommands(currobj);
                }

                edsGIS.component.UpdateDataEditViews(currobj);
            }
        }

        /// <summary>
        /// Stores the position, ends point selection, and shows the position in a series of message
        /// boxes: lat/lng, then pixel and tile coordinates at the current zoom cast to int, then
        /// UTM easting and northing, then cartesian X/Y/Z at height 0, and finally Mercator x/y.
        /// </summary>
        public void selectPoint(PointLatLng position)
        {
            // point in the world
            edsGIS.currentPosition = position;

            edsGIS.bSelectPoint = false;

            MessageBox.Show(edsGIS.currentPosition.ToString());


            GMap.NET.GPoint p1 = edsGIS.mainMap.MapProvider.Projection.FromLatLngToPixel(edsGIS.currentPosition.Lat, edsGIS.currentPosition.Lng, (int)edsGIS.mainMap.Zoom);  
            MessageBox.Show("PIXEL: "+p1.ToString()+" zoom="+edsGIS.mainMap.Zoom.ToString());

            GMap.NET.GPoint p2 = edsGIS.mainMap.MapProvider.Projection.FromPixelToTileXY(p1);
            MessageBox.Show("TILES: " + p2.ToString() + " zoom=" + edsGIS.mainMap.Zoom.ToString());

            GIS.geoPoint3D g = GIS.LLtoUTM(new GIS.geoPoint3D(edsGIS.currentPosition.Lat, edsGIS.currentPosition.Lng));
            MessageBox.Show("UTM E="+g.E.ToString()+" N="+g.N.ToString());

            double x = 0, y = 0, z = 0;
            edsGIS.mainMap.MapProvider.Projection.FromGeodeticToCartesian(position.Lat, position.Lng, 0, ref x, ref y, ref z);
            MessageBox.Show("Geodetiche: X=" + x.ToString() + " Y=" + y.ToString() + " Z=" + z.ToString());
            
            point2D g2 = GIS.LatLonToMercator(edsGIS.currentPosition.Lat, edsGIS.currentPosition.Lng);
            MessageBox.Show("Mercatore: X="+g2.x.ToString()+" Y="+g2.y.ToString());
        }

        void prompt(string description)
        {
        }

        void status(string description)
        {
            // Receives edsGIS status text through onStatus.
            LatLngZ.Text = description;

        }

        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, status strip and map control and wires their handlers. The zoom range
        /// set here is overwritten by the constructor. The map is added before the status and menu
        /// strips, so the docked strips take their edges first and the Fill-docked map gets the
        /// remaining area.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMAP));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.LatLngZ = new System.Windows.Forms.ToolStripStatusLabel();
            this.map = new GMap.NET.WindowsForms.GMapControl();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem("File");
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem("Importa KMZ...", null, new System.EventHandler(this.mnuImport_Click));
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem("Esci", null, new System.EventHandler(this.mnuExit_Click));
            this.menuView = new System.Windows.Forms.ToolStripMenuItem("Vista");
            this.mnuRigenera = new System.Windows.Forms.ToolStripMenuItem("Rigenera", null, new System.EventHandler(this.mnuRigenera_Click));
            this.mnuZoomTerrain = new System.Windows.Forms.ToolStripMenuItem("Zoom territorio", null, new System.EventHandler(this.mnuZoomTerrain_Click));
            this.mnuToogleTerritorio = new System.Windows.Forms.ToolStripMenuItem("Attiva territorio", null, new System.EventHandler(this.mnuToogleTerritorio_Click));
            this.mnuSetTerrain = new System.Windows.Forms.ToolStripMenuItem("Imposta territorio", null, new System.EventHandler(this.mnuSetTerrain_Click));
            this.mnuVisualizzaInGoogleEarth = new System.Windows.Forms.ToolStripMenuItem("Google Earth", null, new System.EventHandler(this.mnuVisualizzaInGoogleEarth_Click));
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuFile, this.menuView });
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuImport, this.mnuExit });
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuRigenera, this.mnuZoomTerrain, this.mnuToogleTerritorio, this.mnuSetTerrain, this.mnuVisualizzaInGoogleEarth });
            this.menuStrip.Name = "menuStrip";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1, this.LatLngZ });
            this.statusStrip.Location = new System.Drawing.Point(0, 428);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(800, 22);
            this.statusStrip.TabIndex = 18;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // LatLngZ
            // 
            this.LatLngZ.Name = "LatLngZ";
            this.LatLngZ.Size = new System.Drawing.Size(31, 17);
            this.LatLngZ.Text = "0,0,0";
            // 
            // map
            // 
            this.map.Bearing = 0F;
            this.map.CanDragMap = true;
            this.map.Dock = System.Windows.Forms.DockStyle.Fill;
            this.map.EmptyTileColor = System.Drawing.Color.Navy;
            this.map.GrayScaleMode = false;
            this.map.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.map.LevelsKeepInMemory = 5;
            this.map.Location = new System.Drawing.Point(0, 0);
            this.map.MarkersEnabled = true;
            this.map.MaxZoom = 2;
            this.map.MinZoom = 2;
            this.map.MouseWheelZoomEnabled = true;
            this.map.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            this.map.Name = "map";
            this.map.NegativeMode = false;
            this.map.PolygonsEnabled = true;
            this.map.RetryLoadTile = 0;
            this.map.RoutesEnabled = true;
            this.map.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.map.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.map.ShowTileGridLines = false;
            this.map.Size = new System.Drawing.Size(800, 428);
            this.map.TabIndex = 19;
            this.map.Zoom = 0D;
            this.map.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.map_OnMarkerClick);
            this.map.OnPolygonClick += new GMap.NET.WindowsForms.PolygonClick(this.map_OnPolygonClick);
            this.map.OnRouteClick += new GMap.NET.WindowsForms.RouteClick(this.map_OnRouteClick);
            this.map.Load += new System.EventHandler(this.map_Load);
            this.map.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.map_KeyPress);
            this.map.MouseMove += new System.Windows.Forms.MouseEventHandler(this.map_MouseMove);
            // 
            // frmMAP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.map);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMAP";
            this.ShowIcon = false;
            this.Text = "Mappa";
            this.Activated += new System.EventHandler(this.frmMAP_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMAP_FormClosed);
            this.Load += new System.EventHandler(this.frmGIS_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private StatusStrip statusStrip;
        private MenuStrip menuStrip;
        private ToolStripMenuItem mnuFile, mnuImport, mnuExit, mnuRigenera, mnuZoomTerrain, mnuToogleTerritorio, mnuSetTerrain, mnuVisualizzaInGoogleEarth;
        private ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Status label that the status callback writes to.
        /// </summary>
        private ToolStripStatusLabel LatLngZ;
        /// <summary>
        /// The GMap.NET control that all the map handlers and coordinate conversions use.
        /// </summary>
        private GMapControl map;
    }
}
