/*
 * Connects a WinForms map control to the selbeZa component model. It keeps named map overlays as
 * layers and draws the markers, routes and polygons that the model adds through addPoint,
 * addPolyline and addPolygon, tagging each one with the link and tooltip set just before.
 * Interactive insertion runs in a fixed order: an insertNewObjectBy method stores the object and
 * request and sets a mode flag, then the matching continue method takes each click from
 * currentPosition, and the end method turns the collected points into coordinates for setLocation
 * before registering the object. Selection state is shared by currentType and the currentMarker,
 * currentRoute and currentPolygon fields: SelectItem sets them and restyles the item, and
 * UnselectPreviousItems restores the item's style and clears them. Commands arrive as
 * semicolon-separated strings or as object command keys, and they are sent on to the component,
 * the object or an app object.
 */
using selbeZa;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace braleLix
{
    public class edsGISView : IEdsGISView, IEdsDrawView, IEdsView

    {
        /// <summary>
        /// Holds a description, a repeat kind and a command string; the constructor passes all
        /// three to set, so building an instance and calling set on it leave the same state.
        /// </summary>
        public class csiRepeatCommand
        {
            public String descrizione;
            public edsGISView.typeRepeatCommand tipo;
            public String command;
            public csiRepeatCommand(String descrizione, edsGISView.typeRepeatCommand tipo, String command)
            {
                this.set(descrizione, tipo, command);
            }
            public void set(String descrizione, edsGISView.typeRepeatCommand tipo, String command)
            {
                this.descrizione = descrizione;
                this.tipo = tipo;
                this.command = command;
            }
        }
        /// <summary>
        /// Called by prompt for every message; it has to be assigned before any command, insertion
        /// or selection flow runs, because prompt invokes it without a null check.
        /// </summary>
        public prompt_delegate onPrompt = null;
        /// <summary>
        /// Receives the coordinate text that OnMouseMove builds; it also has to be assigned before
        /// the first mouse move.
        /// </summary>
        public status_delegate onStatus = null;
        public delegate void prompt_delegate(String description);

        public delegate void status_delegate(String description);

        public selbeZa.csiComponent component = null;
        /// <summary>
        /// Map control used for every refresh, overlay change and provider switch; the host must
        /// set it before layers are added or anything is drawn.
        /// </summary>
        public GMapControl mainMap = null;

        /// <summary>
        /// ExportToGE only exports when this value is greater than zero.
        /// </summary>
        public int ot_type;

        /// <summary>
        /// Guard for onCreate: it stays true while executeCommand runs, so a nested onCreate call
        /// returns at once.
        /// </summary>
        public bool bExecuteCommand = false;

        /// <summary>
        /// Overlay that the add methods and the insertion flows write into; addLayer and
        /// changeLayer set it, and it must not be null when an add method runs.
        /// </summary>
        public GMapOverlay currentLayer = null;

        /// <summary>
        /// 0 means a marker is selected, 1 a route and 2 a polygon, as set by SelectItem;
        /// onEraseCurrentSelection sets -1 after a deletion, so modify and move do nothing until
        /// another SelectItem call.
        /// </summary>
        public int currentType = 0;
        public GMapMarker currentMarker = null;
        /// <summary>
        /// Also serves as the temporary route that collects vertices while a polyline or area is
        /// being inserted.
        /// </summary>
        public GMapRoute currentRoute = null;
        public GMapPolygon currentPolygon = null;

        /// <summary>
        /// Maps each layer name to its overlay; each entry is also placed in mainMap.Overlays, and
        /// regenModel clears both together.
        /// </summary>
        public Dictionary<String, GMapOverlay> layers = new Dictionary<string, GMapOverlay>();

        /// <summary>
        /// Object being inserted: an insertNewObjectBy method stores it and the matching end method
        /// locates and registers it.
        /// </summary>
        private csiObject csiObj;

        /// <summary>
        /// regenModel draws this object, onAction runs command keys against it, and executeCommand
        /// calls its setCurrent first.
        /// </summary>
        public csiObject csiObjDraw = null;// current Object

        public object csiViewOptionObject;

        /// <summary>
        /// Read by the modify, erase and move operations and returned by getTypeSelObject.
        /// </summary>
        public csiObject csiObjSel; //object selection

        /// <summary>
        /// Insertion mode flags: each insertNewObjectBy method sets its own flag and the matching
        /// end or cancel method clears it.
        /// </summary>
        public bool bStartPoint = false;
        public bool bStartPolyline = false;
        public bool bStartArea = false;

        public bool bSelectPoint = false;
        public bool bSelectRect = false;

        /// <summary>
        /// Set when the selected marker enters move mode; moveObject clears it whether or not
        /// anything moved.
        /// </summary>
        public bool bStartMove = false;

        /// <summary>
        /// startEditPolyline sets this, and cancelEditPolyline and endEditPolyline clear it;
        /// onModifyCurrentSelection reads it, so a second modify request ends the editing.
        /// </summary>
        public bool bStartEditPolyline = false;
        public bool bStartEditPolygon = false;

        /// <summary>
        /// Created empty by the constructor.
        /// </summary>
        public Dictionary<string, String> edsCommands = null;
        public csiRepeatCommand lastCommand = null;
        /// <summary>
        /// True while a command action is running through executeCommand, or through the direct-run
        /// and low-code paths of executeObjectCommand.
        /// </summary>
        public bool bCmdLoop = false;

        /// <summary>
        /// Pending tooltip and link for the next element added; addPoint, addPolyline and
        /// addPolygon consume them and reset both to empty, so setTooltip and setLink have to be
        /// called again before each add.
        /// </summary>
        public String currentToolTip = "";
        public String currentLink = "";

        public enum typeRepeatCommand
        {
            nothing,
            add,
            moveVertex
        }

        /// <summary>
        /// Last map position supplied by the host; it becomes the new marker position, the next
        /// vertex or the move target.
        /// </summary>
        public PointLatLng currentPosition;

        /// <summary>
        /// Passed by ref to setLocation when an insertion ends.
        /// </summary>
        public csiObject.csiNewObjectRequest req;
        /// <summary>
        /// Host window; ToogleMDI, SetToContainer (which casts it to frmMAP) and onChildAction's
        /// HideTutor call use it.
        /// </summary>
        public Form form = null;

        public edsGISView(selbeZa.csiComponent component)
        {
            this.component = component;
            this.edsCommands = new Dictionary<string, String>();
        }
        /// <summary>
        /// Registers this view with the component; OnViewClose removes it again when a component is
        /// present.
        /// </summary>
        public void OnViewLoad()
        {
            component.addRefView(this);
        }

        public void OnViewClose()
        {
            if (component != null)
                component.delRefView(this);
        }

        /// <summary>
        /// Cycles satellite, then terrain, then street map, then back to satellite; if the control
        /// shows any other provider, the provider is left unchanged and only the refresh happens.
        /// </summary>
        public void onChangeTypeMap()
        {
            if (mainMap.MapProvider == GMapProviders.GoogleSatelliteMap)
                mainMap.MapProvider = GMapProviders.GoogleTerrainMap;
            else if (mainMap.MapProvider == GMapProviders.GoogleTerrainMap)
                mainMap.MapProvider = GMapProviders.OpenStreetMap;
            else if (mainMap.MapProvider == GMapProviders.OpenStreetMap)
                mainMap.MapProvider = GMapProviders.GoogleSatelliteMap;
            mainMap.Refresh();
        }
        public void onModifyCurrentSelection()
        {
            // When vertex editing is already active, a modify request ends it.
            if(bStartEditPolyline)
            {
                cancelEditPolyline();
            }
            else if (csiObjSel != null)
            {
                // Each branch also needs the matching current item to be non-null. A marker enters
                // move mode so that the next moveObject call places it, a route shows its vertex
                // markers, and a polygon only sets its flag.
                if (currentType == 0 && currentMarker != null)
                {
                    prompt("Imposta la nuova posizione per l'elemento: " + csiObjSel.getLinkName());
                    bStartMove = true;
                }
                else if (currentType == 1 && currentRoute != null)
                {
                    prompt("Modifica della polilinea: " + csiObjSel.getLinkName());
                    startEditPolyline();
                }
                else if (currentType == 2 && currentPolygon != null)
                {
                    prompt("Modifica dell'area: " + csiObjSel.getLinkName());
                    bStartEditPolygon = true;
                }
            }
        }

        public void onEraseCurrentSelection()
        {
            if (csiObjSel != null)
            {
                // The model object is removed first, and only then its graphic; if the user
                // answers no, nothing changes.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Eliminare l'elemento: " + csiObjSel.getLinkName() + "?"))
                {
                    component.removeObject(csiObjSel.csiType(), csiObjSel.ID);
                    // The graphic is removed from the overlay it belongs to, which may not be
                    // currentLayer.
                    switch(currentType)
                    {
                        case 0:
                            if (currentMarker != null)
                            {
                                currentMarker.Overlay.Markers.Remove(currentMarker);
                                currentMarker = null;
                            }
                            break;
                        case 1:
                            if (currentRoute != null)
                            {
                                currentRoute.Overlay.Routes.Remove(currentRoute);
                                currentRoute = null;
                            }
                            break;
                        case 2:
                            if (currentPolygon != null)
                            {
                                currentPolygon.Overlay.Polygons.Remove(currentPolygon);
                                currentPolygon = null;
                            }
                            break;
                    }
                    // csiObjSel is kept, but with -1 neither modify branch nor moveObject can act
                    // on it.
                    currentType = -1;
                    prompt("");
                }
            }
        }

        public void ActivateView()
        {
        }

        public void CloseView()
        {
        }

        public void deleteCsiRef(csiComponent component)
        {
        }

        public object getComponent()
        {
            return this.component;
        }

        public void editPolyline(int ot_type, int objID)
        {
        }

        public void eraseLayers(string[] names)
        {
            throw new NotSupportedException();
        }

        public IEdsView getAssociateView()
        {
            throw new NotSupportedException();
        }

        public double[] getBoundingBox(bool bRel)
        {
            throw new NotSupportedException();
        }

        public csiColor getColor()
        {
            throw new NotSupportedException();
        }

        public void getData(csiObject csiObj)
        {
        }

        public void getData(csiOpenViewInfo obj)
        {
        }

        public csiRifInfo getGlobal()
        {
            throw new NotSupportedException();
        }

        public bool getInput(string format, string prompt, ref string input)
        {
            throw new NotSupportedException();
        }

        public csiObjectLink getLastObject()
        {
            throw new NotSupportedException();
        }

        public string[] getLayers(string filename)
        {
            throw new NotSupportedException();
        }

        public csiColor getNotFilterColor()
        {
            throw new NotSupportedException();
        }

        public object getObjectDraw()
        {
            return csiObjDraw;
        }

        public point3D[] getObjectPolyline(string title)
        {
            throw new NotSupportedException();
        }

        public int getObjType()
        {
            throw new NotSupportedException();
        }

        public double getPenWidth()
        {
            throw new NotSupportedException();
        }

        public double[] getPoint(string label)
        {
            throw new NotSupportedException();
        }

        public double[] getRectangle(string label)
        {
            throw new NotSupportedException();
        }

        public double[] getRelativePoint(string label)
        {
            throw new NotSupportedException();
        }

        public double getRotation()
        {
            throw new NotSupportedException();
        }

        public bool getShowBackgroundObjects()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports view type 4 to callers of the view interface.
        /// </summary>
        public int getTypeView()
        {
            return 4;
        }

        public int getViewMode(int ot_type)
        {
            throw new NotSupportedException();
        }

        public double getZSurface(double x, double y)
        {
            throw new NotSupportedException();
        }

        public void insertText(string text)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Layer queries report every layer as visible and not frozen, whatever the name; onLayer
        /// ignores bOn and returns true.
        /// </summary>
        public bool isFrozenLayer(string Name)
        {
            return false;
        }

        public bool isOnLayer(string Name)
        {
            return true;
        }

        public bool isShowChildreen()
        {
            return true;
        }

        public double[] movePoint(double[] pt)
        {
            throw new NotSupportedException();
        }

        public bool onLayer(string Name, bool bOn)
        {
            return true;
        }

        public void OnSaveAsProject()
        {
        }

        /// <summary>
        /// Throws a NullReferenceException if onPrompt was never assigned.
        /// </summary>
        public void prompt(string description)
        {
            onPrompt(description);
        }

        /// <summary>
        /// The argument is ignored; the whole map is refreshed.
        /// </summary>
        public void RefreshView(csiObject obj)
        {
            mainMap.Refresh();
        }

        public void removeLink(int ot_type, int objID)
        {
        }

        public csiObjectLink selectLinkObject(string title)
        {
            return null;
        }

        public csiObjectLink[] selectLinkObjects(string title)
        {
            return null;
        }

        public bool selectObject(int ot_type, int objID)
        {
            return false;
        }

        public point3D[] selectObjectPolyline(string title, bool bDelete)
        {
            return null;
        }

        /// <summary>
        /// The requested color is ignored, and the foreground color is always returned.
        /// </summary>
        public csiColor setColor(csiColor color)
        {
            return csiColor.foreground;
        }

        public void setCsiObject(string parameters)
        {
        }

        public void setCurrentPoint(selbeZa.point3D pt)
        {
        }

        public void setData(csiObject csiObj)
        {
        }

        public void setFill(csiColor brushColor, string brushHatch, int trasparency)
        {
        }

        public void setHatch(string hatchBlock, double hatchScale, double hatchAngle)
        {
            throw new NotSupportedException();
        }

        public void setLimits(double x1, double y1, double x2, double y2)
        {
        }

        public void setLinkModel(int model)
        {
        }

        public void setMisure(double factor, int dec)
        {
        }

        public PenStyle setPenStyle(PenStyle ps)
        {
            return PenStyle.CONTINOUS;
        }

        public void setPenWidth(double width)
        {
        }

        public void setShowChildreen(bool bShow)
        {
        }

        public void setTextHeight(double h)
        {
        }

        public void setTextJustify(HTextJustifyStyle hmode, VTextJustifyStyle vmode)
        {
        }

        public string setTextStyle(string s)
        {
            return "";
        }

        public void setViewMode(int ot_type, int mode)
        {
        }

        public void zoomAll()
        {
        }

        /// <summary>
        /// The color, style and bOn arguments are not used. An existing name becomes current, and
        /// an unknown name gets a new overlay that is registered in the dictionary and on the map
        /// and then becomes current.
        /// </summary>
        public void addLayer(String Name, csiColor color, int style, bool bOn)
        {
            GMapOverlay layer;

            // TryGetValue writes straight into currentLayer: a hit makes that overlay current, and
            // a miss sets it to null until the new overlay is assigned below.
            if (!layers.TryGetValue(Name, out currentLayer))
            {
                layer = new GMapOverlay();
                layers.Add(Name, layer);
                mainMap.Overlays.Add(layer);
                currentLayer = layer;
            }
        }

        /// <summary>
        /// Returns the name when the layer exists and makes it current; for an unknown name it
        /// returns an empty string and leaves currentLayer unchanged. The insertion methods use
        /// that empty result to create the layer.
        /// </summary>
        public String changeLayer(String Name)
        {
            GMapOverlay layer;

            if (layers.TryGetValue(Name, out layer))
            {
                currentLayer = layer;
                return Name;
            }
            return "";
        }
        /// <summary>
        /// Looks the object up by ID and picks which kind of element to search from its "mappa"
        /// geometry type: "lineare" means routes, "areale" means polygons, and anything else means
        /// markers. It then scans the visible overlays in dictionary order and selects and redraws
        /// the first element whose Tag equals the object's link. If no element matches, nothing is
        /// selected and the previous selection stays.
        /// </summary>
        public void LocalizeElement(int ot_type, int ID, bool bZoom)
        {
            csiObject csiObj = component.getObject(ot_type, "ID", ID.ToString()); 
            if(csiObj != null)
            {
                String link = csiObj.getLink();
                int tipo = 0;
                String tp = csiObj.getGeometryType("mappa");
                if (tp == "lineare")
                    tipo = 1;
                else if (tp == "areale")
                    tipo = 2;

                foreach(var item in layers)
                {
                    if(item.Value.IsVisibile)
                    {
                        if(tipo == 0)
                        {
                            foreach (var rItem in item.Value.Markers)
                            {
                                // Elements drawn without a link have a null Tag and are skipped.
                                if (rItem.Tag != null && ((string)rItem.Tag).Equals(link))
                                {
                                    this.UnselectPreviousItems();
                                    this.SelectItem(rItem);
                                    this.redraw();
                                    return;
                                }
                            }
                        }
                        else if (tipo == 1)
                        {
                            foreach (var rItem in item.Value.Routes)
                            {
                                if (rItem.Tag != null && ((string)rItem.Tag).Equals(link))
                                {
                                    this.UnselectPreviousItems();
                                    this.SelectItem(rItem);
                                    this.redraw();
                                    return;
                                }
                            }
                        }
                        else if (tipo == 2)
                        {
                            foreach (var rItem in item.Value.Polygons)
                            {
                                if (rItem.Tag != null && ((string)rItem.Tag).Equals(link))
                                {
                                    this.UnselectPreviousItems();
                                    this.SelectItem(rItem);
                                    this.redraw();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        public csiObject getTypeSelObject()
        {
            return csiObjSel;
        }

        public void makeSelectionObjects()
        {
        }

        #region commands
        /// <summary>
        /// Only prepares the insertion: it stores the object and request and makes the object's
        /// layer current, creating it with green when it is missing. The marker itself is built
        /// later by endInsertNewObjectByPoint at whatever currentPosition holds then.
        /// </summary>
        public void insertNewObjectByPoint(csiObject csiObj, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            this.UnselectPreviousItems();
            this.bStartPoint = true;
            this.csiObj = csiObj;
            this.req = req;

            String layerName = csiObj.getLayerName(null);
            if (this.changeLayer(layerName) == "") this.addLayer(layerName, csiColor.green, 0, true);
        }

        /// <summary>
        /// Builds a light-blue marker at currentPosition, switches to the style's image when the
        /// object has a non-empty style and an image is found, and takes the tooltip from the
        /// object's "Nome" variable.
        /// </summary>
        public void endInsertNewObjectByPoint()
        {
            GMarkerGoogle marker = new GMarkerGoogle(currentPosition, GMarkerGoogleType.lightblue);
            marker.Tag = csiObj.getLink();
            if(!csiObj.getStyle().Equals(""))
            {
                Bitmap imm = component.getImageStile(csiObj.getStyle());
                if(imm != null)
                {
                    marker.Bitmap = imm;
                }
            }
            marker.ToolTipText = csiObj.getVarS("Nome");
            
            // Only when setLocation accepts the position is the marker put on the map and the
            // object registered; otherwise the marker stays off the map.
            if (csiObj.setLocation(this.getCsiDrawMode(), currentPosition.Lat, currentPosition.Lng, 0, ref req, 1))
            {
                currentLayer.Markers.Add(marker);
                mainMap.Refresh();
                component.addNewObject(csiObj);
                // The Tag is read again after addNewObject, so the marker carries the link the
                // object has after it is registered.
                marker.Tag = csiObj.getLink();
            }
            // Set even when setLocation fails, so a later UnselectPreviousItems may act on a
            // marker that is not on the map.
            this.currentMarker = marker;
            this.bStartPoint = false;
        }

        /// <summary>
        /// Stores the object and request, makes the object's layer current and starts an empty
        /// route "NewRoute" that continueInsertNewObjectByPolyline grows one click at a time.
        /// </summary>
        public void insertNewObjectByPolyline(csiObject csiObj, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            this.UnselectPreviousItems();
            this.bStartPolyline = true;
            this.csiObj = csiObj;
            this.req = req;

            String layerName = csiObj.getLayerName(null);
            if (this.changeLayer(layerName) == "") this.addLayer(layerName, csiColor.green, 0, true);

            UnselectPreviousItems();
            // The route has to be created after UnselectPreviousItems, because that method resets
            // currentRoute to null.
            currentRoute = new GMapRoute("NewRoute");
            this.prompt("Inserisci un vertice con click sinistro, click destro per terminare, ESC per interrompere");
        }

        /// <summary>
        /// Adds currentPosition as a vertex. The route is removed and added again so the layer
        /// holds it only once: at the first click the route is not in the layer yet, so nothing is
        /// removed. Does nothing when no route is being built.
        /// </summary>
        public void continueInsertNewObjectByPolyline()
        {
            if (currentRoute != null)
            {
                if (currentRoute.Points.Count > 0)
                    currentLayer.Routes.Remove(currentRoute);
                currentRoute.Points.Add(currentPosition);
                currentLayer.Routes.Add(currentRoute);
                mainMap.Refresh();
            }
        }

        /// <summary>
        /// Clears the mode flag and tells the user the operation was cancelled.
        /// </summary>
        public void cancelInsertNewObjectByPolyline()
        {
            bStartPolyline = false;
            mainMap.Refresh();
            this.prompt("operazione annullata");
        }

        /// <summary>
        /// Must follow insertNewObjectByPolyline, because it reads currentRoute without a null
        /// check.
        /// </summary>
        public void endInsertNewObjectByPolyline()
        {
            bStartPolyline = false;
            mainMap.Refresh();

            double[] lat, lon;

            int n = currentRoute.Points.Count;
            lat = new double[n];
            lon = new double[n];
            // Copies the vertices into parallel latitude and longitude arrays; for example, three
            // clicks give two arrays of length 3.
            for (int i = 1; i <= n; i++)
            {
                lat[i-1] = currentRoute.Points[i-1].Lat;
                lon[i-1] = currentRoute.Points[i-1].Lng;
            }

            csiDrawMode cdm = getCsiDrawMode();
            // If setLocation succeeds, the object is registered and drawn with this view's draw
            // mode, and the temporary route is taken off the layer; errors from that removal are
            // swallowed. If it fails, only the temporary route is removed.
            if (this.csiObj.setLocation(cdm, lat, lon, null, ref req, 1))
            {
                component.addNewObject(this.csiObj);
                this.csiObj.draw(cdm);

                try
                {
                    if (currentLayer != null)
                        currentLayer.Routes.Remove(currentRoute);
                }
                catch { }
                this.prompt("operazione eseguita con successo");
            }
            else
            {
                if (currentLayer != null)
                    currentLayer.Routes.Remove(currentRoute);
                this.redraw();
                this.prompt("");
            }
        }

        /// <summary>
        /// Same setup as the polyline insertion; the outline is collected as an open route named
        /// "NewPoligon" and is closed only in endInsertNewObjectByArea.
        /// </summary>
        public void insertNewObjectByArea(csiObject csiObj, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            this.UnselectPreviousItems();
            this.bStartArea = true;
            this.csiObj = csiObj;
            this.req = req;

            String layerName = csiObj.getLayerName(null);
            if (this.changeLayer(layerName) == "") this.addLayer(layerName, csiColor.green, 0, true);

            currentRoute = new GMapRoute("NewPoligon");
            this.prompt("Inserisci un vertice con click sinistro, click destro per terminare, ESC per interrompere");
        }

        /// <summary>
        /// Unlike the polyline version, it does not check currentRoute for null, so
        /// insertNewObjectByArea must run first; the remove-then-add step keeps a single copy of
        /// the route in the layer.
        /// </summary>
        public void continueInsertNewObjectByArea()
        {
            if (currentRoute.Points.Count > 0)
                currentLayer.Routes.Remove(currentRoute);
            currentRoute.Points.Add(currentPosition);
            currentLayer.Routes.Add(currentRoute);
            mainMap.Refresh();
        }
        public void cancelInsertNewObjectByArea()
        {
            bStartArea = false;
            mainMap.Refresh();
            this.prompt("operazione annullata");
        }

        /// <summary>
        /// Turns the clicked outline into a closed ring, passes it to setLocation and then discards
        /// the temporary route in either outcome.
        /// </summary>
        public void endInsertNewObjectByArea()
        {
            this.bStartArea = false;
            mainMap.Refresh();

            double[] lat, lon;

            int n = currentRoute.Points.Count;

            // The arrays hold one extra slot so the ring can be closed.
            lat = new double[n + 1];
            lon = new double[n + 1];
            for (int i = 1; i <= n; i++)
            {
                lat[i - 1] = currentRoute.Points[i - 1].Lat;
                lon[i - 1] = currentRoute.Points[i - 1].Lng;
            }

            // Repeats the first vertex at the end. For example, four clicks give five entries, and
            // entry 4 equals entry 0; with no clicks the single entry stays 0.0.
            lat[n] = lat[0];
            lon[n] = lon[0];

            if (this.csiObj.setLocation(this.getCsiDrawMode(), lat, lon, null, ref req, 1))
            {
                component.addNewObject(this.csiObj);
                this.csiObj.draw(this.getCsiDrawMode());
                currentLayer.Routes.Remove(currentRoute);
                this.prompt("operazione eseguita con successo");
            }
            else
            {
                currentLayer.Routes.Remove(currentRoute);
                this.redraw();
                this.prompt("");
            }
            // Cleared here, so a later modify or unselect does not see the temporary route.
            currentRoute = null;

        }

        /// <summary>
        /// Only markers move. The offset is the new position minus the object's current
        /// coordinates: for example, latitude 45.0 moved to 45.2 gives dlat 0.2, and moveLocation
        /// receives that offset rather than the absolute point.
        /// </summary>
        public void moveObject()
        {
            if(this.csiObjSel != null)
            {
                if(currentType == 0 && currentMarker != null)
                {
                    // getX is paired with latitude and getY with longitude; both are read with
                    // argument 10, the same value getCsiDrawMode uses.
                    double dlat = currentPosition.Lat - csiObjSel.getX(10);
                    double dlon = currentPosition.Lng - csiObjSel.getY(10);
                    csiObjSel.moveLocation(getCsiDrawMode(), dlat, dlon);
                    currentMarker.Position = new PointLatLng(currentPosition.Lat, currentPosition.Lng);
                }
            }
            // Move mode always ends here, even when nothing was selected.
            bStartMove = false;
            this.prompt("");
        }
        #endregion

        /// <summary>
        /// Expects parameters shaped like "cmd;par1;par2;par3". For example, "12;3;0;Nuovo" gives
        /// cmd 12, par1 3, par2 0 and par3 "Nuovo"; fewer fields leave the defaults of 0 and an
        /// empty string.
        /// </summary>
        public void executeCommand(String title, String parameters)
        {
            if(this.csiObjDraw != null)
                this.csiObjDraw.setCurrent();
            // Convert.ToInt32 throws a FormatException on a non-numeric field, including the
            // single empty field that an empty parameters string produces.
            String[] pars = parameters.Split(';');
            int cmd = 0;
            int par1 = 0;
            int par2 = 0;
            String par3 = "";
            if (pars.Length > 0)
                cmd = Convert.ToInt32(pars[0]);
            if (pars.Length > 1)
                par1 = Convert.ToInt32(pars[1]);
            if (pars.Length > 2)
                par2 = Convert.ToInt32(pars[2]);
            if (pars.Length > 3)
                par3 = pars[3];

            // The title stays on the prompt while the component runs the action, and it is cleared
            // afterwards.
            this.bCmdLoop = true;

            this.prompt(title);
            component.ExecuteAction(this, cmd, par1, par2, par3);
            this.prompt("");
            this.bCmdLoop = false;
        }

        /// <summary>
        /// Runs the command bound to key on obj; an unknown key does nothing. When keys is "Ctrl",
        /// the command's help is shown instead of running it.
        /// </summary>
        public void executeObjectCommand(csiObject obj, String key, String keys)
        {
            if (obj == null)
                return;

            if(keys.Equals("Ctrl"))
            {
                csiActionCommand.ShowHelpCommand(component, this, obj, key);
            }
            else
            {
                Dictionary<String, csiActionCommand> cmds = obj.getCommands();
                csiActionCommand cmd;
                if (cmds.TryGetValue(key, out cmd))
                {
                    cmd.view = this;
                    // Command code 17 also gets this view as its target.
                    if (cmd.cmd == 17)
                    {
                        cmd.target = this;
                    }
                    // Commands sent to the object are checked first: an allowed action runs at
                    // once with an optional refresh, a query result asks yes or no using the
                    // status text before running, and a refusal shows the status.
                    if (cmd.bSend2obj)
                    {
                        csiCheck chk = obj.CheckAction(cmd.cmd);
                        if (chk.bResult)
                        {
                            bCmdLoop = true;
                            if (cmd.bSelectedObject)
                                this.makeSelectionObjects();
                            obj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                            bCmdLoop = false;
                            if (cmd.bRefreshView)
                                RefreshView();
                        }
                        else if (chk.bQuery)
                        {
                            if (MessageBox.Show(chk.status, key, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                obj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                                RefreshView();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Impossibile eseguire il comando: " + chk.status);
                        }
                    }
                    else
                    {
                        // Without an app name, codes below 1000 go through
                        // component.switchCommand, and any exception is logged by title instead of
                        // thrown; codes 1000 and above go straight to component.ExecuteAction.
                        if (cmd.action_app.Equals(""))
                        {
                            if (cmd.cmd < 1000)
                            {
                                // Codes 47 and 8 are wrapped in command-loop mode with an
                                // insertion-point prompt, which is reset after the switch.
                                if (cmd.cmd == 47 ||
                                   cmd.cmd == 8)
                                {
                                    bCmdLoop = true;
                                    prompt("Seleziona punto di inserimento");
                                }

                                if (cmd.bSelectedObject)
                                    this.makeSelectionObjects();
                                try
                                {
                                    component.switchCommand(cmd);
                                }
                                catch
                                {
                                    Log.add("Impossibile eseguire il comando: " + cmd.title);

                                }

                                if (cmd.cmd == 47 ||
                                    cmd.cmd == 8)
                                {
                                    bCmdLoop = false;
                                    prompt("");
                                }
                            }
                            else
                            {
                                component.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                            }
                        }
                        else
                        {
                            // With an app name, the app object runs cmd.action, not cmd.cmd; if
                            // the app is missing, nothing happens.
                            csiObject objApp = component.getApp(cmd.action_app);
                            if (objApp != null)
                                objApp.ExecuteAction(this, cmd.action, cmd.param1, cmd.param2, cmd.param3);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs a key command against csiObjDraw between clearing and checking component messages;
        /// a null key does nothing, and holding Ctrl shows help instead.
        /// </summary>
        public void onAction(String key)
        {
            String keys = "";
            if (key != null)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    keys = "Ctrl";
                component.clearMessages();
                this.executeObjectCommand(this.csiObjDraw, key, keys);
                component.checkMessages(key);
            }
        }
        /// <summary>
        /// Switches the form between being an MDI child of the main task-manager form and a
        /// standalone window.
        /// </summary>
        public void ToogleMDI()
        {
            if (this.form.MdiParent == null)
                this.form.MdiParent = (Form)selbeZa.csiTaskManager.mainForm;
            else
                this.form.MdiParent = null;
        }
        /// <summary>
        /// Same as onAction, but it targets the selected object and shows a tutor keyed
        /// "view.action.&lt;objectName&gt;.&lt;key&gt;" during the run; without a selection,
        /// nothing happens.
        /// </summary>
        public void onChildAction(string key)
        {
            String keys = "";

            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                keys = "Ctrl";

            csiObject obj = this.getTypeSelObject();
            if(obj != null)
            {
                component.clearMessages();
                if (key != null)
                {
                    csiActionCommand.ShowTutor(obj.component, this, "view.action." + obj.objectName() + "." + key, false);
                    this.executeObjectCommand(obj, key, keys);
                    component.checkMessages(key);
                    csiActionCommand.HideTutor(obj.component, form);
                }
            }
        }

        /// <summary>
        /// The tag has to split into exactly four non-empty fields. The fourth becomes the title,
        /// and the whole tag is passed as parameters, so for example "5;0;0;Nuovo" runs command 5
        /// with the title "Nuovo".
        /// </summary>
        public void onCreate(string tag)
        {
            if (bExecuteCommand) return;
            String[] pars = tag.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (pars != null && pars.Length == 4)
            {
                String title = pars[3];
                bExecuteCommand = true;
                this.executeCommand(title, tag);
                bExecuteCommand = false;
            }
        }

        /// <summary>
        /// Builds the pending link as type and ID joined by a dot; for example, 12 and 7 give
        /// "12.7".
        /// </summary>
        public void setLink(int ot_type, int objID)
        {
            currentLink = ot_type.ToString() + "." + objID.ToString();
        }

        public void setLink(string link)
        {
            currentLink = link;
        }
        public void setTooltip(String s)
        {
            this.currentToolTip = s;
        }

        /// <summary>
        /// Adds a light-blue marker, or the given image when there is one, to currentLayer with the
        /// pending tooltip and link, then clears both so they do not carry over to the next
        /// element.
        /// </summary>
        public void addPoint(double lat, double lng, Bitmap image)
        {
            PointLatLng pt = new PointLatLng(lat, lng);
            GMarkerGoogle point = new GMarkerGoogle(pt, GMarkerGoogleType.lightblue);
            if (image != null)
                point.Bitmap = image;
            point.ToolTipText = this.currentToolTip;
            point.Tag = currentLink;
            point.IsHitTestVisible = true;

            
            currentLayer.Markers.Add(point);
            this.currentToolTip = "";
            this.currentLink = "";
        }

        public void addPoint(double lat, double lng)
        {
            this.addPoint(lat, lng, null);
        }

        /// <summary>
        /// Each point2D's x is taken as latitude and y as longitude. Fewer than two points returns
        /// early without clearing the pending tooltip and link, so they carry over to the next add.
        /// </summary>
        public void addPolyline(csiColor color, int width, point2D[] points)
        {
            if (points == null || points.Length < 2)
                return;

            List<PointLatLng> points_ = new List<PointLatLng>();

            foreach (point2D pt in points)
            {
                PointLatLng p = new PointLatLng(pt.x, pt.y);
                points_.Add(p);
            }

            if (points_.Count < 2)
                return;

            GMapRoute route = new GMapRoute(points_.ToArray(), "route");
            route.Tag = this.currentLink;
            route.Stroke = new Pen(csiColor.getColor(color), width);
            // The tooltip is stored as the single entry of Instructions.
            route.Instructions = new List<String>();
            route.Instructions.Add(this.currentToolTip);
            route.IsHitTestVisible = true;


            currentLayer.Routes.Add(route);
            this.currentToolTip = "";
            this.currentLink = "";
        }

        /// <summary>
        /// Unlike addPolyline, points must not be null. Fewer than three points returns early and
        /// leaves the pending tooltip and link in place.
        /// </summary>
        public void addPolygon(csiColor color, csiColor brushColor, String brushHatch, point2D[] points)
        {
            List<PointLatLng> points_ = new List<PointLatLng>();

            foreach (point2D pt in points)
            {
                PointLatLng p = new PointLatLng(pt.x, pt.y);
                points_.Add(p);
            }

            if (points_.Count < 3)
                return;

            GMapPolygon polygon = new GMapPolygon(points_, "polygon");
            polygon.Tag = this.currentLink;
            // "SOLID" gives a fill at alpha 50 and an empty hatch gives a fully transparent fill;
            // any other hatch name keeps the library's default fill.
            if (brushHatch == "SOLID")
                polygon.Fill = new SolidBrush(Color.FromArgb(50, csiColor.getColor(brushColor)));
            else if (brushHatch == "")
                polygon.Fill = new SolidBrush(Color.FromArgb(0, csiColor.getColor(brushColor)));

            polygon.Stroke = new Pen(csiColor.getColor(color), 1);
            polygon.Instructions = new List<String>();
            polygon.Instructions.Add(this.currentToolTip);
            polygon.IsHitTestVisible = true;

            currentLayer.Polygons.Add(polygon);
            this.currentToolTip = "";
            this.currentLink = "";
        }

        /// <summary>
        /// Returns the link of the drawn object, or an empty string when there is none.
        /// </summary>
        public String getCsiObject()
        {
            if(this.csiObjDraw != null)
                return this.csiObjDraw.getLink();
            return "";
        }

        public void redraw()
        {
            mainMap.Refresh();
        }

        public void RefreshView()
        {
            mainMap.Refresh();
        }

        public void regen()
        {
            this.regenModel();
        }

        /// <summary>
        /// Rebuilds the map from scratch. The territory overlay is inserted at index 0 and the edit
        /// overlay is appended at index 1, then the drawn object redraws itself. ZoomToContainer
        /// and ToogleContainer depend on that order for the first overlay, and the vertex-editing
        /// methods for Overlays[1].
        /// </summary>
        public void regenModel()
        {
            mainMap.Overlays.Clear();
            this.layers.Clear();

            this.checkLayerTerritorio();
            this.checkLayerEditPolyline();

            csiDrawMode cdm = this.getCsiDrawMode();
            if (csiObjDraw != null)
                csiObjDraw.draw(cdm);
        }

        /// <summary>
        /// Builds the territory polygon from every object of type 569, in the order returned, each
        /// read as a geo control point for its latitude and longitude. The polygon is tagged with
        /// the territory's link. When component is null, the territory overlay is removed and not
        /// rebuilt.
        /// </summary>
        public void checkLayerTerritorio()
        {
            GMapOverlay layer = null;

            if (this.layers.TryGetValue("Territorio", out layer))
                this.layers.Remove("Territorio");
            // When no territory layer was found, layer is null at this point.
            mainMap.Overlays.Remove(layer);

            layer = new GMapOverlay();
            layer.Polygons.Clear();

            List<PointLatLng> territorioPoints = new List<PointLatLng>();

            if (component != null)
            {
                csiObject[] gcps = component.getObjects(569);
                if(gcps != null)
                {
                    foreach(csiObject item in gcps)
                    {
                        csiGeoControlPoint gcp = item as csiGeoControlPoint;
                        territorioPoints.Add(new PointLatLng(gcp.Latitudine, gcp.Longitudine));
                    }
                }

                GMapPolygon polygon = new GMapPolygon(territorioPoints, "Territorio");
                polygon.Tag = component.getTerritorio().getLink();

                layer.Polygons.Add(polygon);
                layers.Add("Territorio", layer);
                // Inserted at index 0 so the territory stays the first overlay.
                mainMap.Overlays.Insert(0, layer);
            }
        }

        /// <summary>
        /// Replaces the "editPolyline" dictionary entry with a new empty overlay and appends it to
        /// the map.
        /// </summary>
        public void checkLayerEditPolyline()
        {
            GMapOverlay layer = null;

            if (this.layers.TryGetValue("editPolyline", out layer))
                this.layers.Remove("editPolyline");

            layer = new GMapOverlay();
            layer.Markers.Clear();

            layers.Add("editPolyline", layer);
            mainMap.Overlays.Add(layer);
        }

        public void addLine(point2D[] points)
        {
        }

        public void addPolygon(point2D[] points)
        {
        }

        /// <summary>
        /// Creates a new draw mode on each call, always with the same arguments; insertion, move
        /// and redraw all use it.
        /// </summary>
        public csiDrawMode getCsiDrawMode()
        {
            return new csiDrawMode(this, 10, true, true, 0, "Modello");
        }

        /// <summary>
        /// Works on the first overlay, which is the territory overlay after regenModel: it flips
        /// that overlay's visibility and zooms to its first polygon, ignoring zoom errors. The
        /// message appears only when the map has no overlays at all.
        /// </summary>
        public void ZoomToContainer()
        {
            if(mainMap.Overlays.Count > 0)
            {
                GMapOverlay overlay = mainMap.Overlays.First();
                if(overlay != null)
                {
                    overlay.IsVisibile = !overlay.IsVisibile;
                    if (overlay.Polygons.Count > 0)
                    {
                        GMapPolygon polygon = overlay.Polygons.First();
                        if (polygon != null)
                        {
                            try
                            {
                                mainMap.ZoomAndCenterRoute(polygon);
                                mainMap.Refresh();
                            }
                            catch { }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Impossibile zommare a territorio");
            }
        }

        /// <summary>
        /// Shows or hides the first overlay, which is the territory overlay after regenModel.
        /// </summary>
        public void ToogleContainer()
        {
            if (mainMap.Overlays.Count > 0)
            {
                GMapOverlay overlay = mainMap.Overlays.First();
                if (overlay != null)
                {
                    overlay.IsVisibile = !overlay.IsVisibile;
                    mainMap.Refresh();
                }
            }
        }


        public void ExportToGE()
        {
            if (this.ot_type > 0)
                csiActionCommand.exportKml(component, this, ot_type, 1);
        }


        /// <summary>
        /// After confirmation, it sets the control points from the form's current bounding box and
        /// rebuilds the territory layer so the polygon matches them. Any exception, including the
        /// one when form is not a frmMAP, is shown in a message box.
        /// </summary>
        public void SetToContainer()
        {
            if(MessageBox.Show("Impostare il territorio alla dimensione attuale della finestra?", "Imposta territorio", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    selbeZa.csiGeoreferenziazione.setGCP_3857(this.component, (this.form as frmMAP).getBBox());
                    this.checkLayerTerritorio();
                    MessageBox.Show("Territorio correttamente impostato alla dimensione attuale della finestra");
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Impossibile impostare il Territorio: " + ex.Message);
                }
            }
        }

        public void ImportFromKmX()
        {
        }

        #region Event Handlers
        /// <summary>
        /// Shows the coordinates with up to six decimals, plus the converted elevation with up to
        /// two decimals when the conversion returns a point. For example, 45.1234567 and 9.5 give
        /// "45.123457,9.5", and with z = 120.456 the text becomes "45.123457,9.5,120.46".
        /// </summary>
        public void OnMouseMove(double x, double y, int button, int shift)
        {
            // The number format follows the current culture, so under a comma-decimal culture the
            // decimal comma and the separating comma look the same.
            String loc = String.Format("{0:0.######},{1:0.######}", x, y);
            point3D pt = selbeZa.csiGeoreferenziazione.convertToCAD(component, new point3D(x, y), true);
            if(pt != null)
                this.onStatus(loc + "," + String.Format("{0:0.##}", pt.z));
            else this.onStatus(loc);
        }
        /// <summary>
        /// Clears any selection and shows the "pronto" prompt.
        /// </summary>
        public void OnEsc()
        {
            this.UnselectPreviousItems();
            this.prompt("pronto");
        }

        /// <summary>
        /// Makes the marker current without clearing any earlier selection, so callers call
        /// UnselectPreviousItems first, as LocalizeElement does.
        /// </summary>
        public void SelectItem(GMapMarker item)
        {
            currentType = 0;
            currentMarker = item;

            if(currentMarker.Tag != null)
            {
                csiObject obj = csiObjectLink.getCsiObject(component, (String)currentMarker.Tag);
                if(obj != null)
                {
                    csiStile stile = component.getStile(obj.getStyle());
                    if(stile != null)
                    {
                        // The selected icon path comes from ExtPath.AppendTo with "_", while
                        // UnselectPreviousItems loads the plain style image path; together the two
                        // methods swap between those two files. A missing file or a failed load
                        // leaves the icon as it is.
                        String path = selbeZa.ExtPath.AppendTo(component.getMapImagesPath() + stile.ImmagineMappa, "_");
                        if (File.Exists(path))
                        {
                            try
                            {
                                Image imm = Image.FromFile(path);
                                (this.currentMarker as GMarkerGoogle).Bitmap = (Bitmap)imm;
                            }
                            catch { }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Highlights the route by setting its pen color to red; UnselectPreviousItems later gives
        /// it a new pen from the style.
        /// </summary>
        public void SelectItem(GMapRoute item)
        {
            currentType = 1;
            currentRoute = item;
            item.Stroke.Color = Color.Red;
        }
        /// <summary>
        /// Highlights the polygon with a blue fill at alpha 50 and a blue stroke of width 2.
        /// </summary>
        public void SelectItem(GMapPolygon item)
        {
            currentType = 2;
            currentPolygon = item;
            item.Fill = new SolidBrush(Color.FromArgb(50, csiColor.getColor(csiColor.blue)));
            item.Stroke = new Pen(csiColor.getColor(csiColor.blue), 2);
        }

        /// <summary>
        /// Restores the look of each current item from its object's style, then clears all three
        /// references and refreshes. Items whose Tag, object or style cannot be found keep their
        /// highlighted look. currentType is left unchanged.
        /// </summary>
        public void UnselectPreviousItems()
        {
            if (currentMarker != null)
            {
                if (currentMarker.Tag != null)
                {
                    csiObject obj = csiObjectLink.getCsiObject(component, (String)currentMarker.Tag);
                    if (obj != null)
                    {
                        csiStile stile = component.getStile(obj.getStyle());
                        if (stile != null)
                        {
                            String path = component.getMapImagesPath() + stile.ImmagineMappa;
                            if (File.Exists(path))
                            {
                                try
                                {
                                    Image imm = Image.FromFile(path);
                                    (this.currentMarker as GMarkerGoogle).Bitmap = (Bitmap)imm;
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            if(currentRoute != null)
            {
                if(currentRoute.Tag != null)
                {
                    csiObject obj = csiObjectLink.getCsiObject(component, (String)currentRoute.Tag);
                    if(obj != null)
                    {
                        csiStile stile = component.getStile(obj.getStyle());
                        if(stile != null)
                        {
                            // The style's DimMappa is cut to an integer and used as the pen width.
                            currentRoute.Stroke = new Pen(csiColor.getColor(stile.ColoreMappa), (int)stile.DimMappa);
                        }
                    }
                }
            }
            if(currentPolygon != null)
            {
                if(currentPolygon.Tag != null)
                {
                    csiObject obj = csiObjectLink.getCsiObject(component, (String)currentPolygon.Tag);
                    if (obj != null)
                    {
                        csiStile stile = component.getStile(obj.getStyle());
                        if (stile != null)
                        {
                            csiColor color = stile.ColoreMappa;
                            csiColor brushColor = stile.ColoreMappa;
                            // Despite its name, this value is used as the stroke width below, and
                            // the fill always uses alpha 50.
                            int trasparency = (int)stile.DimMappa;

                            currentPolygon.Stroke = new Pen(csiColor.getColor(color), trasparency);
                            currentPolygon.Fill = new SolidBrush(Color.FromArgb(50, csiColor.getColor(brushColor)));
                        }
                    }
                }
            }

            currentMarker = null;
            currentRoute = null;
            currentPolygon = null;

            mainMap.Refresh();
        }

        /// <summary>
        /// Works only on a selected route. It fills Overlays[1], the edit overlay after regenModel,
        /// with one blue-dot marker per vertex, so the map needs at least two overlays. For
        /// example, a route tagged "12.7" with three points gets markers tagged "12.7.1", "12.7.2"
        /// and "12.7.3", with tooltips 1 to 3.
        /// </summary>
        public void startEditPolyline()
        {
            if (currentType == 1 && currentRoute != null)
            {
                bStartEditPolyline = true;
                GMapOverlay layer = this.mainMap.Overlays[1];
                if (layer != null)
                {
                    layer.Markers.Clear();
                    for(int i = 1; i <= currentRoute.Points.Count; i++)
                    {
                        GMarkerGoogle marker = new GMarkerGoogle(currentRoute.Points[i - 1], GMarkerGoogleType.blue_dot);
                        marker.Tag = (String)currentRoute.Tag + "." + i.ToString();
                        marker.ToolTipText = i.ToString();
                        layer.Markers.Add(marker);
                    }
                    mainMap.Refresh();
                }
            }
        }

        /// <summary>
        /// Leaves vertex-editing mode and removes the vertex markers from Overlays[1].
        /// </summary>
        public void cancelEditPolyline()
        {
            bStartEditPolyline = false;
            GMapOverlay layer = this.mainMap.Overlays[1];
            if (layer != null)
            {
                layer.Markers.Clear();
                mainMap.Refresh();
            }
        }

        /// <summary>
        /// Ends editing the same way as cancelEditPolyline; the route's points are not changed
        /// here.
        /// </summary>
        public void endEditPolyline()
        {
            bStartEditPolyline = false;
            GMapOverlay layer = this.mainMap.Overlays[1];
            if (layer != null)
            {
                layer.Markers.Clear();
                mainMap.Refresh();
            }
        }
        #endregion
    }
}
