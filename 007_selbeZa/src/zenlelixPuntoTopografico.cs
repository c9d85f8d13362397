/*
 * Defines the topographic objects that hang under the terrain object (type 113): points (type
 * 523), triangles (type 500), a single survey-data record (type 176) and surveys (type 175).
 * Points and surveys keep static references to the terrain, so `init` must run before `getRif` or
 * the tooltip that use them. Inserting, removing or editing the X/Y/Z of a point asks the terrain
 * to run `createPoints`. Triangles store three vertices and are drawn as a closed, hatched 3D
 * polyline in plan. Surveys find their soil layers (type 134) by matching the layer's "Sondaggio"
 * field to their own name.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing;
using System.Linq;
using csiCad;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiPuntoTopografico : csiAnnotation
    {
        /// <summary>
        /// Shared by every point. The first `init` fills it from the component's type-113 object at
        /// index 1, and `initStatic` clears it. `getRif`, the insert and remove hooks, action 99
        /// and `setLocation` all read it, so it must be set before they run.
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// Cached once by the first plan-mode `draw` and reused for every later point until
        /// `initStatic` sets it back to null.
        /// </summary>
        public static csiRifInfo rif = null;
        /// <summary>
        /// Plan distance below which `add` reuses an existing point. With 0.1, a new point at
        /// (10.05, 0) matches one at (10, 0), because the distance 0.05 is less than 0.1.
        /// </summary>
        public static double tolleranzaXYselezione = 0.1;

        /// <summary>
        /// Allowed values for Tipo. Entry 0 is the fallback in `init` and in the Tipo getter, and
        /// the same array fills the property grid list through objStringConverter.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "generico", "stazione", "battuto", "fiduciale" };

        /// <summary>
        /// Skips `init`, so the static territorio is not fetched here. `add` uses this constructor
        /// and then calls `createDataRow` and `setDefault`.
        /// </summary>
        public csiPuntoTopografico(csiComponent component)
            : base(component, 0)
        {

        }

        public csiPuntoTopografico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// When bInit is false, `init` is skipped and the static territorio is not filled by this
        /// instance.
        /// </summary>
        public csiPuntoTopografico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Copies values from the component's object of this type before naming it. The generated
        /// name therefore replaces any copied Nome, and Tipologia and Tipo are reset to "" and
        /// "generico".
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            setVar("Nome", component.getNextName(csiType(), ""));
            setVar("Tipologia", "");
            setVar("Tipo", "generico");
        }

        public override void init()
        {
            base.init();
            // Only the first `init` after a reset fetches the terrain. Every later point shares
            // that reference.
            if (territorio == null) territorio = (csiTerritorio)component.getObject(113, 1);
            // A point stored with an empty Tipo is set to the first list entry, "generico".
            if (Tipo == "") setVar("Tipo", _ListofTipo[0]);
        }

        /// <summary>
        /// Clearing both statics makes the next `init` and `draw` fetch them again.
        /// </summary>
        public override void initStatic()
        {
            territorio = null;
            rif = null;
        }

        //------------------------------------------------
        // Listing
        //------------------------------------------------
        public override string objectName() { return "PuntoTopografico"; }
        public override string getNewCommand() { return "pt"; }
        public override string objectListName() { return "PuntiTopografici"; }
        public override int csiType() { return 523; }
        public override int csiParent() { return 113; }
        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }
        /// <summary>
        /// Only the class name "Punto" maps to "Punti". Any other name is resolved by the base
        /// class.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Punto"))
                return "Punti";
            return base.getDefaultClass(tipo);
        }
        public override int getIcon(int mode) { return 460; }
        /// <summary>
        /// The three creation choices are offered only in plan mode (0). `setLocation` later
        /// compares `req.query` against these exact strings, so changing a label here changes that
        /// behaviour too.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if(drawmode==0)
                return new string[] { "Crea con quota", "Crea da entità", "Crea da layer" };
            return null;
        }
        //------------------------------------------------
        // 
        //------------------------------------------------
        // get the tooltip of the object
        public override string getTooltip(csiDrawMode drawmode) { return Nome + " (" + getZ(0).ToString("0.##") + ")"; }
        // informazioni di riferimento dell'oggetto
        public override csiRifInfo getRif() { return territorio.getChildRif(); }
        /// <summary>
        /// Both `getRif` overloads forward to the static territorio, so they need an earlier `init`
        /// to have set it.
        /// </summary>
        public override csiRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }

        // le proprietà nascoste
        public override string[] getHideProperties()
        {
            // Starts from the base list and hides the plane, rotation, cost and
            // compound-coordinate properties.
            System.Collections.Generic.List<string> attributes = new System.Collections.Generic.List<string>(base.getHideProperties());
            attributes.AddRange(new string[] { "Piano","rotZ", "Tipologia", "Costo", "TipoElemento",
                "Coordinate","CoordinateLatLng","CoordinateLog"
            });
            // Removing Lat and Lng after the additions keeps them visible even if the base list
            // hides them. Remove simply returns false when they are absent.
            attributes.Remove("Lat");
            attributes.Remove("Lng");
            return attributes.ToArray();
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getGeometryType(string viewtype)
        {
            // Only the "pianta" view gets "puntuale". Every other view type gets an empty string.
            if (viewtype.Equals("pianta"))
                return "puntuale";
            return "";
        }
        public override void onAfterInsert(string mode)
        {
            // Insertions made with mode "loading" skip the rebuild. Every other insert rebuilds
            // the terrain points when territorio is set.
            if (!mode.Equals("loading"))
                if (territorio != null) territorio.createPoints();
        }
        public override void onAfterRemove()
        {
            // Every removal rebuilds the terrain points, provided territorio is set.
            if (territorio != null) territorio.createPoints();
        }
        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "Z" };
        }
        public override string getFilterExportData(int mode)
        {
            // Export and import share one filter: .xyz for X/Y/Z files and .latlng for Lat/Lng/Z
            // files. `postLoadExternalData` chooses the update direction from these extensions.
            string format = "Coordinate XYZ|*.xyz|Coordinate LatLng|*.latlng";
            return format;
        }
        public override string getFilterImportData(int mode)
        {
            string format = "Coordinate XYZ|*.xyz|Coordinate LatLng|*.latlng";
            return format;
        }
        public override void postLoadExternalData(string filename)
        {
            // Runs only when `isGis` is true. Each type-523 object is then passed to
            // `updateObjByCAD` with its X, Y, Z after an .xyz load, or to `updateObjByGIS` with
            // its Lat, Lng, Z after a .latlng load.
            if (isGis())
            {
                csiObject[] objs = component.getObjects(csiType());
                if (objs != null)
                    foreach (csiObject obj in objs)
                    {
                        // `EndsWith` is case-sensitive here, so a file named ".XYZ" matches
                        // neither branch and the objects are left unchanged.
                        if (filename.EndsWith(".xyz"))
                            csiGeoreferenziazione.updateObjByCAD(component, obj, new point3D(obj.getVarD("X"), obj.getVarD("Y"), obj.getVarD("Z")));
                        else if (filename.EndsWith(".latlng"))
                            csiGeoreferenziazione.updateObjByGIS(component, obj, new point3D(obj.getVarD("Lat"), obj.getVarD("Lng"), obj.getVarD("Z")));
                    }
            }
        }
        public override bool isGis()
        {
            // Both conditions must hold: the app's GIS flag for this extension, and the component
            // being able to georeference. The result gates the elevation command, the import sync
            // and the plan-mode sync in `setLocation`.
            return csiTaskManager.app.getFlagGIS(getExt())
                && csiGeoreferenziazione.canGeoreference(component);
        }
        public override void updateObjByGIS(point3D toPt)
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, toPt);
        }
        public override void updateObjByCAD(point3D toPt)
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, toPt);
        }
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // New commands are appended after the base ones.
            System.Collections.Generic.Dictionary<string, csiActionCommand> list = base.getCommands();
            csiActionCommand ac = new csiActionCommand(component, this);

            // Numbers come from the list size at the moment of each addition. With 3 base
            // commands, "Crea punti da modello" gets 4 and the elevation command gets 5. Titles
            // are dictionary keys, so a base entry with the same title would make `Add` throw.
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Crea punti da modello";
            ac.bRefreshView = true;
            ac.icon = 1163;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataTreeView = false;
            list.Add(ac.title, ac);

            // The online-elevation command exists only when `isGis` is true. Its number therefore
            // shifts with the base list, like the one above.
            if (isGis())
            {
                ac = new csiActionCommand(component, this);

                ac.cmd = list.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Acquisisci elevazioni online";
                ac.bRefreshView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                ac.bDataTreeView = false;
                list.Add(ac.title, ac);
            }

            return list;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                case 1: // Gestione Piani
                    // For command 1 in mode 0, this picks the list columns. Lat and Lng are added
                    // when the app's GIS flag is on, without the georeference check that `isGis`
                    // also makes.
                    if (ac.mode == 0)
                    {
                        if (getApp().getFlagGIS(getExt()))
                            ac.columns = "Nome;X;Y;Lat;Lng;Z;Tipo;Tags";
                        else
                            ac.columns = "Nome;X;Y;Z;Tipo;Tags";
                    }
                    break;
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Converts the action number back to a title by rebuilding `getCommands`, so dispatch
            // here depends on the titles, not on fixed numbers.
            string s = component.getCommandKey(getCommands(), action);

            // `Contains` is used rather than equality, so any command title containing these words
            // also triggers the branch.
            if (s.Contains("Crea punti da modello"))
            {
                component.makePoints();
                return true;
            }
            else
            if (s.Contains("elevazioni"))
            {
                component.getElevations();
                return true;
            }
            else
            {
                // memorizzo le quote dei punti per fare il rilievo di questi
                if (action == 99)
                {
                    // For action 99, only a change to "X", "Y" or "Z" rebuilds the terrain points
                    // and stops there. Any other name falls through to the base handler.
                    if (param3.Equals("X") || param3.Equals("Y") || param3.Equals("Z"))
                    {
                        territorio.createPoints();
                        return true;
                    }
                }
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        // rappresentazione grafica

        // rappresentazione 2D
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The default is "puntoCroce.dwg" at scale 1. A style whose VistaPianta is "Blocco"
            // supplies both the block name and the scale.
            csiStile st = component.getStile(Stile);
            string blockname = "puntoCroce.dwg";
            double blockscale = 1.0;
            if (st != null)
            {
                if (st.VistaPianta.Equals("Blocco"))
                {
                    blockname = st.BloccoPianta;
                    blockscale = st.ScalaBloccoPianta;
                }
            }

            csiShape2D shape = new csiShape2D(this);
            // An empty block name or "(non assegnato)" means no shape at all, so `draw` skips the
            // point.
            if (blockname.Equals("") || blockname.Equals("(non assegnato)")) return null;
            // Only plan mode fills the shape. Other draw modes get an empty csiShape2D, not null.
            if (mode.drawmode == 0)
            {
                string filename = component.getBlocksPath() + blockname;
                // A name without an extension is treated as a folder. For example, "croce" becomes
                // blocksPath + "croce\croce.xy.dwg".
                if (System.IO.Path.GetExtension(blockname).Equals(""))
                    filename = component.getBlocksPath() + blockname + "\\" + blockname + ".xy.dwg";
                // A missing block file returns null rather than drawing an empty block.
                if (!System.IO.File.Exists(filename)) return null;
                shape.setBlock(filename, blockscale, blockscale, 0.0, "");
                shape.setTooltip(getTooltip(mode));
                shape.setLink(csiType(), ID);
                // Places the block at the point's plan coordinates multiplied by `_xyCm()`.
                shape.translate(getX(0) * _xyCm(), getY(0) * _xyCm());
            }
            return shape;
        }
        public override void draw(csiDrawMode mode)
        {
            // Switches to the object's layer, draws, then restores the previous layer. Mode 0
            // draws the block and mode 10 adds a GIS marker.
            csiObject obj = component.getDrawObject(mode.view);
            string layername = getLayerName(mode);
            mode.view.addLayer(layername, csiColor.foreground, 0, true);
            string oldlayername = mode.view.changeLayer(layername);
            if (mode.drawmode == 0)
            {
                // The static rif is filled only while it is null, so the first point drawn fixes
                // it for all the others.
                if (rif == null) rif = getRif(obj);
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 10)
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                Bitmap img = null;
                csiStile st = component.getStile(Stile);
                if (st != null)
                    if (!st.ImmagineMappa.Equals(""))
                    {
                        // A missing or unreadable image, or one that is not a Bitmap, is caught
                        // here. The point is then added with a null image.
                        try
                        {
                            Image imgt = Image.FromFile(component.getMapImagesPath() + st.ImmagineMappa);
                            img = (Bitmap)imgt;
                        }
                        catch { }
                    }
                // GIS placement uses the mode-10 coordinates, not the plan ones.
                mode.gisView().addPoint(getX(10), getY(10), img);
            }

            mode.view.changeLayer(oldlayername);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // aggancia alla quota del rilievo esistente
            csiObject objrild = component.getDrawObject(mode.view);
            // Writes the new X and Y for the current draw mode, then chooses Z. Z is taken from
            // the request for "Crea da entità" and "Crea da layer", or otherwise sampled from the
            // terrain.
            csiRifInfo rif = getRif(objrild);

            // oppure crea nuovo
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);
            // A null req, or one that is not a query, takes the terrain branch.
            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer")))
                setZ(mode.drawmode, Z);
            else
            {
                // prendo la quota dal territorio
                double Zs = territorio.quotaDefault;
                // The terrain elevation in metres at the new X, Y is rounded to two decimals. For
                // example, 123.456 becomes 123.46.
                Zs = Math.Round(territorio.getZ(getX(mode.drawmode), getY(mode.drawmode), uSdM.m, false), 2);
                setZ(mode.drawmode, Zs);
            }

            // chiede la quota se richiesta esplicitamente
            if(req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                string zs = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(getZ(mode.drawmode)), 100);
                if (!zs.Equals(""))
                    setZ(mode.drawmode, ExtConvert.ToDouble(zs));
            }

            // Plan mode syncs the georeference only when `isGis` is true, while GIS mode (10)
            // always syncs. Both build the point from the method's X, Y, Z arguments.
            if (mode.drawmode == 0)
            {
                if (isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
            }
            else if (mode.drawmode == 10)
            {
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }

            // Always reports success.
            return true;
        }

        // statici
        public static csiPuntoTopografico add(csiComponent component, string Name, point3D pt)
        {
            // With bCheckNear on, a point closer in plan than `tolleranzaXYselezione` is returned
            // as-is, and the requested name and Z are not applied to it.
            csiPuntoTopografico obj;
            if (bCheckNear)
            {
                obj = find(component, pt, tolleranzaXYselezione);
                if (obj != null)
                    return obj;
            }

            obj = new csiPuntoTopografico(component);
            obj.createDataRow();
            // `createDataRow` must come before `setDefault`, because `setDefault` writes variables
            // into that row.
            obj.setDefault();
            // An empty Name keeps the name that `setDefault` generated.
            if (!Name.Equals("")) obj.Nome = Name;
            // Coordinates are stored for draw mode 0 only.
            obj.setX(0, pt.x);
            obj.setY(0, pt.y);
            obj.setZ(0, pt.z);
            component.addNewObject(obj);
            return obj;
        }
        /// <summary>
        /// Global switch shared by every call to `add`. Turning it off makes `add` always create a
        /// new point.
        /// </summary>
        public static bool bCheckNear = true;
        public static csiPuntoTopografico find(csiComponent component, point3D pt, double prec)
        {
            // Scans all type-523 objects in order and returns the first one whose plan distance is
            // strictly less than prec; Z is ignored. For example, a stored point at (3, 4) and pt
            // at (0, 0) give a distance of 5, which matches only when prec is above 5. Returns
            // null when there are no objects or no match.
            csiObject[] objs = component.getObjects(523);
            if (!Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPuntoTopografico pt1 = (csiPuntoTopografico)objs[i - 1];
                    double dls = Math.Sqrt(Math.Pow(pt1.getX(0) - pt.x, 2) + Math.Pow(pt1.getY(0) - pt.y, 2));
                    if (dls < prec)
                        return pt1;
                }
            }
            return null;
        }
        public static csiPuntoTopografico find(csiComponent component, string Nome)
        {
            // Exact match on Nome through the component. The cast passes a null result through as
            // null.
            return (csiPuntoTopografico)component.getObject(523, "Nome", Nome);
        }

        /// <summary>
        /// Property grid converter that offers a fixed value list. Because the list is exclusive,
        /// only the listed values can be picked there. Properties other than Tipo get null.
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
                if(context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        // Tipo
        [Description("Tipo di punto")]
        [Category("A) Generale")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Passes the first list entry as the default value to `getCheckString`.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
    }

    public class csiTriangoloTopografico : csiAnnotation
    {
        /// <summary>
        /// Static cache shared by all triangles. `checkPolygons` creates it, `clearPolygons` drops
        /// it, and `findByPoint` scans it.
        /// </summary>
        public static List<Polygon> _poligons;

        /// <summary>
        /// Unlike the point class, each triangle holds its own terrain reference, and every `init`
        /// fetches it again.
        /// </summary>
        private csiTerritorio territorio = null;
        public csiTriangoloTopografico(csiComponent component)
            : base(component, 0)
        {
        }
        public csiTriangoloTopografico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiTriangoloTopografico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject(113, 1);
        }
        public override string objectName() { return "TriangoloTopografico"; }
        public override string objectListName() { return "Triangolazione"; }
        public override int csiType() { return 500; }
        public override int csiParent() { return 113; }
        public override int getIcon(int mode) { return 1155; }
        public override csiRifInfo getRif() { return territorio.getChildRif(); }
        public override csiRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }
        public override csiCheck getCheck(checkMode mode)
        {
            // The check always reports true for triangles.
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> attributes = new System.Collections.Generic.List<string>(base.getHideProperties());
            // Hides the single-point and compound coordinate properties, because the geometry
            // lives in the saved coordinate list.
            attributes.AddRange(new string[] { "Piano","rotZ", "Tipologia", "Costo", "TipoElemento",
                "X","Y","Z","X2","Y2","ZLog","Lat","Lng","CoordinateLog","CoordinateLatLng"
            });
            return attributes.ToArray();
        }
        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }
        public string getTooltip()
        {
            // The tooltip has three lines: the name; the average elevation to two decimals and the
            // base elevation; then the area and volume to two decimals.
            string tt = Nome;
            tt += "\nQuota=" + Quota.ToString("0.##") + " base=" + QuotaBase.ToString();
            tt += "\nSup=" + Superficie.ToString("0.##") + " Vol=" + Volume.ToString("0.##");
            return tt;
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        public static csiTriangoloTopografico add(csiComponent component, point3D pt1, point3D pt2, point3D pt3, string link)
        {
            // Copies each vertex into a new `point3D` before saving the three vertices for draw
            // mode 0.
            csiTriangoloTopografico tr = new csiTriangoloTopografico(component);
            tr.createDataRow();
            tr.setDefault();
            tr.coords = new point3D[3];
            tr.coords[0] = new point3D(pt1);
            tr.coords[1] = new point3D(pt2);
            tr.coords[2] = new point3D(pt3);
            tr.saveCoords(0, tr.coords);
            // Sets Stile to the object name "TriangoloTopografico", so `draw` looks up a style
            // with that name for its colour and hatch.
            tr.setVar("Stile", tr.objectName());
            tr.Link = link;
            component.addNewObject(tr);
            return tr;
        }

        // overriding del comando
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                // In mode 0, command 1 lists the name, coordinates, elevations, area and volume.
                case 1: // Gestione Piani
                    if (ac.mode == 0)
                        ac.columns = "Nome;Coordinate;Quota;QuotaBase;Superficie;Volume";
                    break;
            }
            return ac;
        }
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from an empty dictionary instead of the base commands, so "Proprietà" with
            // cmd 6 is the only entry.
            System.Collections.Generic.Dictionary<string, csiActionCommand> list = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);

            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string s = component.getCommandKey(getCommands(), action);
            // Only the title "Calcola" runs `calcVolumi`. Every other action returns false without
            // reaching the base handler.
            if (s.Equals("Calcola"))
            {
                calcVolumi();
                return true;
            }
            return false;
        }
        public static bool Load(csiComponent component, string filename, string format)
        {
            // Removes every type-500 object before reading, so the old triangles are gone even if
            // the read fails.
            component.clearData(500);

            StreamReader sr = new StreamReader(filename);
            if (!Equals(sr, null))
            {
                string tmp = sr.ReadLine();
                string[] tmps = tmp.Split(' ');
                if (Equals(tmps, null) || tmps.Length < 1) { sr.Close(); return false; }

                // The first token of the first line is the number of triangle lines to read. For
                // example, "2 x" means two lines follow.
                int n = Convert.ToInt32(tmps[0]);

                for (int i = 1; i <= n; i++)
                {
                    tmp = sr.ReadLine();
                    tmps = tmp.Split(' ');
                    // Each triangle line needs at least four space-separated tokens. A shorter
                    // line closes the reader and returns false, and the triangles added so far
                    // stay in place.
                    if (Equals(tmps, null) || tmps.Length < 4) { sr.Close(); return false; }

                    // Each line adds one triangle with default values, obtained from the component
                    // for type 500 at index 0.
                    csiTriangoloTopografico item = (csiTriangoloTopografico)component.getObject(500, 0);
                    item.createDataRow();
                    item.setDefault();
                    // Tokens 1 to 3 must parse as integers, otherwise `Convert.ToInt32` throws.
                    int nome = Convert.ToInt32(tmps[1]);
                    int nomere = Convert.ToInt32(tmps[2]);
                    int layer = Convert.ToInt32(tmps[3]);

                    component.addNewObject(item);
                }
                sr.Close();
                return true;
            }
            return false;
        }
        public static void checkPolygons(csiComponent component)
        {
            // Creates an empty list only when none exists. Later calls find it non-null and leave
            // it as it is.
            if (Equals(_poligons, null))
            {
                _poligons = new List<Polygon>();
                csiObject[] objs = component.getObjects(500);
            }
        }
        public static void clearPolygons()
        {
            // Clears the list and sets it to null, so the next `checkPolygons` builds a new one.
            if (_poligons != null)
            {
                _poligons.Clear();
                _poligons = null;
            }
        }
        public override double calc(object sender, string varname, double value)
        {
            // aree
            if (varname.Equals("Superficie"))
            {
                point3D[] pts = loadCoords(0);
                if (pts != null)
                    return csiRappresentazioneArea.getSuperficie(pts, 0.001);
            }
            return value;
        }
        public override double getSuperficie()
        {
            // Same area rule as in `calc`, but the result of `loadCoords` is passed on without a
            // null check.
            return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.001);
        }
        public void calcVolumi()
        {
        }
        public double getZm()
        {
            // Also overwrites the coords field, and needs at least three stored vertices. For
            // vertex elevations 10, 12 and 14, the result is 36 / 3 = 12.
            coords = loadCoords(0);
            return (coords[0].z + coords[1].z + coords[2].z) / 3;
        }
        public static Polygon findByPoint(csiComponent component, double x, double y)
        {
            // Tests (x, y) at z 0 against each cached polygon's first three vertices. The first
            // polygon with a positive test result wins, which matters where triangles share an
            // edge. Returns null when nothing matches.
            checkPolygons(component);
            point3D pt = new point3D(x, y, 0);
            foreach (Polygon p in _poligons)
                if (Polygon.isPointInTriangolo(p.vertici[0], p.vertici[1], p.vertici[2], pt) > 0)
                    return p;
            return null;
        }


        //
        // Proprietà del poligono
        //
        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Quota media s.l.m.")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Quota
        {
            get { return getVarD("Quota"); }
            set { setVar("Quota", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota base")]
        [Description("Quota base")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QuotaBase
        {
            get { return getVarD("QuotaBase"); }
            set { setVar("QuotaBase", value); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Superficie")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume")]
        [Description("Volume tra la quota e la quota base")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
            set { setVar("Volume", value); }
        }

        //**********************************************************************/
        // Rappresentazione grafica
        //**********************************************************************/
        public override void draw(csiDrawMode mode)
        {
            // A null mode returns before any layer change. Only plan mode draws; other modes just
            // switch to the layer and back.
            if (mode == null) return;
            csiObject obj = component.getDrawObject(mode.view);
            string layername = getLayerName(mode);
            mode.view.addLayer(layername, csiColor.foreground, 0, true);
            string oldlayername = mode.view.changeLayer(layername);
            if (mode.drawmode == 0)
            {
                    // lo disegna come poligono tratteggiato
                    csiColor color = csiColor.grey;
                    // Without a style, the triangle is grey with hatch "VUOTO". A style supplies
                    // the plan fill colour and hatch instead.
                    string hatch="VUOTO";
                    csiStile st = component.getStile(Stile);
                    if (st != null)
                    {
                        color = st.ColoreRiempimentoPianta;
                        hatch = st.RiempimentoPianta;
                    }
                    // Loads the coordinates for the current draw mode, which must hold at least
                    // three points.
                    coords = loadCoords(mode.drawmode);
                    mode.cadView().setColor(color);
                    mode.view.setTooltip(getTooltip());
                    mode.view.setLink(getLink());
                    mode.cadView().polyline3DStart(color, hatch, 3);
                    mode.cadView().polyline3DAdd(coords[0].x, coords[0].y, coords[0].z);
                    mode.cadView().polyline3DAdd(coords[1].x, coords[1].y, coords[1].z);
                    mode.cadView().polyline3DAdd(coords[2].x, coords[2].y, coords[2].z);
                    // Passing true closes the outline back to the first vertex.
                    mode.cadView().polyline3DEnd(true);
            }
            mode.view.changeLayer(oldlayername);
        }
    }

    /// <summary>
    /// Record with only a Descrizione text. Its check is always true and `isSingle` returns true.
    /// </summary>
    public class csiDatiSondaggio : csiObject
    {
        public csiDatiSondaggio(csiComponent component) : base(component, 0)
        {

        }

        public csiDatiSondaggio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDatiSondaggio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "DatiSondaggio"; }
        public override string objectListName() { return "DatiSondaggio"; }
        public override int csiType() { return 176; }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode) { return 264; }
        public override bool isSingle()
        {
            return true;
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }

    public class csiSondaggio : csiAnnotation
    {
        /// <summary>
        /// Shared by every survey and set by the first `init` through `component.getTerritorio()`.
        /// The tooltip and `getRif` depend on it being set.
        /// </summary>
        public static csiTerritorio territorio;
        public static csiRifInfo rif;

        public csiSondaggio(csiComponent component)
            : base(component, 0)
        {

        }

        public csiSondaggio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiSondaggio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Copies the template values, then names the survey with the prefix "Sondaggio" and
            // clears Tipologia.
            setVar("Nome", component.getNextName(csiType(), "Sondaggio"));
            Tipologia = "";
        }

        public override void init()
        {
            base.init();
            if (territorio == null) territorio = (csiTerritorio)component.getTerritorio();
        }

        //------------------------------------------------
        // Listing
        //------------------------------------------------
        public override string objectName() { return "Sondaggio"; }
        public override string objectListName() { return "Sondaggi"; }
        public override int csiType() { return 175; }
        public override int getIcon(int mode) { return 1075; }
        public override int csiParent() { return 113; }
        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }
        //------------------------------------------------
        // 
        //------------------------------------------------
        // get the tooltip of the object
        public override string getTooltip(csiDrawMode mode)
        {
            // f(x,y) Z
            string tt = Nome + " (" + ((ExtConvert.ToString(territorio.getZ(X, Y, uSdM.cm, false)+Z))) + ")";
            // se la falda non è presente avvisa
            if (!Falda) tt += "\nFalda non presente";
            else
                tt += "\nFalda a quota " + ((ExtConvert.ToString(Zw)));
            // The first tooltip line adds the survey's Z to the terrain elevation at X, Y,
            // requested in cm. The second line shows Zw when Falda is set, or "Falda non presente"
            // when it is not.
            return tt;
        }
        // le proprietà nascoste
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> attributes = new System.Collections.Generic.List<string>(base.getHideProperties());
            attributes.AddRange(new string[] { "Tipologia", "Piano", "rotZ" });
            // Zw is hidden whenever Falda is false.
            if (!Falda)
                attributes.AddRange(new string[] { "Zw" });
            return attributes.ToArray();
        }
        // informazioni di riferimento dell'oggetto
        public override csiRifInfo getRif() { return territorio.getChildRif(); }
        public override csiRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> list = base.getCommands();
            // A null base list is replaced by an empty dictionary before the command is added.
            if (Equals(list, null)) list = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);

            // Number 1 is fixed here rather than counted. A base entry with the same title would
            // make `Add` throw.
            ac.cmd = 1;
            ac.ot_type = 134;
            ac.icon = 1074;
            ac.title = "Strati terreno";
            ac.bRO = true;
            ac.bDataEditView = true;
            ac.bCADView = true;
            list.Add(ac.title, ac);

            return list;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                case 1: // Gestione Piani
                    // In mode 0, command 1 lists only Nome and Falda.
                    if (ac.mode == 0) ac.columns = "Nome;Falda";
                    break;
            }
            return ac;
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req,
            int index)
        {
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // When the request carries an object, its Stile is set to "Sondaggio" before the
            // graphic is created.
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "Sondaggio");
            }
        }

        public csiStratoTerreno getStratoByZ(double z)
        {
            csiStratoTerreno strato = null;
          
            // Uses the type-134 objects whose "Sondaggio" field equals this Nome, in the order the
            // component returns them.
            csiObject[] objs = component.getObjects(134, "Sondaggio", Nome);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiStratoTerreno st = (csiStratoTerreno)obj;
                    // The first layer is returned when z < its s. Each later layer is returned
                    // when z lies between the previous layer's hf and its own hf, both ends
                    // inclusive. For example, with A (s=2) then B (hf=5) and A's hf=2: z=1 returns
                    // A, z=3 returns B, and z=6 returns null.
                    if (strato != null)
                    {
                        if (z >= strato.hf && z <= st.hf) return st;
                    }
                    else
                    {
                        if (z < st.s)
                            return st;
                    }
                    strato = st;
                }
            }
            return null;
        }

        // rappresentazione 2D
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Shape, location, movement and drawing are all delegated to
            // `csiRappresentazionePunto` with this object.
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode)
        {
            csiRappresentazionePunto.draw2D(this, mode);
        }

        //**********************************************************************/
        // Proprietà Oggetto grafico
        //**********************************************************************/

        [Description("Presenza di falda")]
        [Category("A) Generale")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Falda
        {
            // When false, `getHideProperties` hides Zw and the tooltip reports no groundwater.
            get { return getVarB("Falda"); }
            set { setVar("Falda", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità della falda")]
        [Description("Profondità della falda dal piano di campagna")]
        [Category("A) Generale")]
        public double Zw
        {
            // The value is read and written through the "Zw" variable, which `getHideProperties`
            // hides when Falda is false.
            get { return getVarD("Zw"); }
            set { setVar("Zw", value); }
        }
    }

}
