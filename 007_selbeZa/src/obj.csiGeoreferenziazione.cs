/*
 * Manages the project's single georeferencing settings object (type 257), which holds the
 * reference system SR and an offline-map zoom range. Its commands rebuild the four ground control
 * points (type 569, named P1 to P4). They can be placed as a fixed 1000 by 1000 square, or taken
 * from a map bounding box: in that case they get EPSG:3857 projected coordinates, elevations are
 * requested for them, and SR is set to match. The static helpers fetch the settings object with
 * getObject(257, 1). Only when SR equals "EPSG:3857" do they convert points between
 * latitude/longitude and Mercator, writing to coordinate set 0 (projected E/N) or set 10
 * (latitude/longitude). The tile count and download progress use P1 and P3 as opposite corners of
 * the area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace selbeZa
{
    public class csiGeoreferenziazione : csiObject
    {
        //#####################################################################################################################

        #region Constructors and Destructors...

        //=========================================================================================
        public csiGeoreferenziazione(csiComponent component) : base(component, 0)
        {
        }
        public csiGeoreferenziazione(csiComponent component, int index) : base(component, index)
        {
            // Both indexed constructors run init, so zoom defaults are always applied.
            init();
        }
        public csiGeoreferenziazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // init runs whatever bInit is.
            init();
        }
        //=========================================================================================
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();

            // A zoom of 0 counts as unset, and both limits then default to 18, which gives a range
            // of one zoom level.
            if (ZoomMinOffline == 0) ZoomMinOffline = 18;
            if (ZoomMaxOffline == 0) ZoomMaxOffline = 18;
        }
        //=========================================================================================
        public override string objectName()
        {
            return "Georeferenziazione";
        }
        public override int csiType()
        {
            return 257;
        }
        public override int getIcon(int mode)
        {
            return 457;
        }
        public override bool isSingle()
        {
            // Only one instance exists per project, which is why the static helpers always look it
            // up at index 1.
            return true;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // The offline-map fields are hidden unless the GIS flag is set for this extension; the
            // same flag decides whether the "Seleziona da mappa" command is offered.
            if (getApp().getFlagGIS(getExt()) == false)
            {
                list.AddRange(new string[] { "ZoomMinOffline", "ZoomMaxOffline", "Avanzamento" });
            }
            return list.ToArray();
        }
        //=========================================================================================
        public override bool recalc(string name)
        {
            // Only zoom changes trigger a recount; the result is stored as a string in NumeroTiles
            // and read back as an int. The method returns true for every property name.
            if (name.Equals("ZoomMinOffline") || name.Equals("ZoomMaxOffline"))
            {
                // This expects control points P1 and P3 to exist, as their coordinates are read
                // straight away.
                var p1 = (csiGeoControlPoint)component.getObject(569, "Nome", "P1");
                var p3 = (csiGeoControlPoint)component.getObject(569, "Nome", "P3");
                var n = GIS.calcDownloadTiles(new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine), ZoomMinOffline, ZoomMaxOffline);
                setVar("NumeroTiles", n.ToString());
            }
            return true;
        }

        #endregion

        //#####################################################################################################################
        // Menu' di gestione dell'object
        //=========================================================================================
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by their title, and ExecuteAction finds the chosen one by
            // searching that title for substrings, so renaming a title changes which branch runs.
            Dictionary<string, csiActionCommand> l = new Dictionary<string, csiActionCommand>();
            csiActionCommand act;

            act = new csiActionCommand(component, this);
            act.cmd = 1;
            // The first command targets type 569, the control points.
            act.ot_type = 569;
            act.title = "Punti di controllo";
            act.bRO = true;
            act.icon = 460;
            act.bDataEditView = true;
            l.Add(act.title, act);

            act = new csiActionCommand(component, this);
            // cmd is taken from the current count, so numbers run 1, 2 and, when the GIS flag is
            // set, 3.
            act.cmd = l.Count + 1;
            act.bSend2obj = true;
            act.title = "Crea punti standard";
            act.icon = 460;
            l.Add(act.title, act);

            if (getApp().getFlagGIS(getExt()))
            {
                act = new csiActionCommand(component, this);
                act.cmd = l.Count + 1;
                act.bSend2obj = true;
                act.title = "Seleziona da mappa";
                act.icon = 457;
                act.bDataEditView = true;
                l.Add(act.title, act);
            }

            return l;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command title, and the branches below test
            // substrings of that title.
            string k = component.getCommandKey(getCommands(), action);

            if (k.Contains("standard"))
            {
                makeStandardGCP(component);
                return true;
            }
            else if (k.Contains("mappa"))
            {
                // The map dialog's bounding box is passed on unchecked; setGCP_3857 itself returns
                // false unless exactly four values arrive.
                var bb = csiActionCommand.getMapBBox(component, null, null);
                return setGCP_3857(component, bb);
            }
            else if (k.Contains("offline"))
            {
                // Tiles go into a folder named from the active file name with "tiles" appended; it
                // is deleted and recreated so that only this download's tiles are left.
                string path = component.getActiveFileName(5) + "tiles";
                var p1 = (csiGeoControlPoint)component.getObject(569, "Nome", "P1");
                var p3 = (csiGeoControlPoint)component.getObject(569, "Nome", "P3");
                if (p1 != null && p3 != null)
                {
                    int n = GIS.calcDownloadTiles(new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine), ZoomMinOffline, ZoomMaxOffline);
                    // The tile count is computed again from P1 and P3 and shown for confirmation;
                    // if the user declines, the method returns true without touching the folder.
                    if (csiActionCommand.ShowQueryYesNo(component, this, "Verranno scaricate " + n.ToString() + " tiles. Procedo?") == false) return true;
                    try
                    {
                        if (System.IO.Directory.Exists(path)) System.IO.Directory.Delete(path, true);
                        System.IO.Directory.CreateDirectory(path);
                        // The download runs asynchronously, and a timer calls CheckStatus every
                        // 1000 ms, starting at once, with this object as its state.
                        GIS.downloadTilesAsync(new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine), path, ZoomMinOffline, ZoomMaxOffline);
                        new System.Threading.Timer(CheckStatus, this, 0, 1000);
                    }
                    catch (System.Exception ex)
                    {
                        // Failures while preparing the folder or starting the download are shown
                        // to the user and still reported as handled.
                        csiActionCommand.ShowMessage(component, this, "Impossibile scaricare le mappe: " + ex.Message);
                        return true;
                    }
                }
                else
                {
                    // This branch is reached when P1 or P3 is missing.
                    csiActionCommand.ShowMessage(component, this, "Mappa non selezionata");
                }
                return true;
            }

            // Any other title falls through to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public void CheckStatus(Object stateInfo)
        {
            var tmpGeo = stateInfo as csiGeoreferenziazione;
            // Integer percentage: for example, 37 downloaded out of 150 tiles gives 3700 / 150 =
            // 24, shown as "24%"; NumeroTiles must be non-zero, or the integer division throws.
            var perc = GIS.downloadedTiles * 100 / tmpGeo.NumeroTiles;
            setVar("Avanzamento", perc.ToString() + "%");
        }

        //#####################################################################################################################
        //#####################################################################################################################
        //#####################################################################################################################

        public static point3D convertToCAD(csiComponent component, point3D point, bool bCalcZ)
        {
            // The input is read as latitude x and longitude y; with bCalcZ, terrain height is
            // sampled at the projected position in metres. Without an EPSG:3857 setup the result
            // is null.
            var gg = (csiGeoreferenziazione)component.getObject(257, 1);
            if (gg != null && gg.SR == "EPSG:3857")
            {
                point2D point1 = GIS.LatLonToMercator(point.x, point.y);
                double z = 0;
                if (bCalcZ) z = component.getTerritorio().getZ(point1.x, point1.y, uSdM.m, true);
                return new point3D(point1.x, point1.y, z);
            }
            return null;
        }

        public static void updateObjByGIS(csiComponent component, csiObject obj, point3D point)
        {
            var gg = (csiGeoreferenziazione)component.getObject(257, 1);
            if (gg != null && gg.SR == "EPSG:3857")
            {
                point2D point1 = GIS.LatLonToMercator(point.x, point.y);
                // Coordinate index 0 is the layout that getCoords uses for projected E/N values.
                obj.setX(0, point1.x);
                obj.setY(0, point1.y);
            }
        }

        public static void updateObjByCAD(csiComponent component, csiObject obj, point3D point)
        {
            var gg = (csiGeoreferenziazione)component.getObject(257, 1);
            if (gg != null && gg.SR == "EPSG:3857")
            {
                point2D point1 = GIS.MercatorToLatLon(point.get2D());
                // The components are swapped so that set 10 keeps the layout getCoords uses for
                // drawmode 10: x holds latitude and y holds longitude.
                obj.setX(10, point1.y);
                obj.setY(10, point1.x);
            }
        }

        public static void updateObjByGIS(csiComponent component, csiObject obj, point3D[] points)
        {
            var gg = (csiGeoreferenziazione)component.getObject(257, 1);
            if (gg != null && gg.SR == "EPSG:3857")
            {
                var new_points = new point3D[points.Length];
                // The loop runs from 1 to Length, with i-1 as the index; each point keeps its
                // original z.
                for(int i=1; i<=points.Length; i++)
                {
                    point2D point1 = GIS.LatLonToMercator(points[i-1].x, points[i-1].y);
                    new_points[i-1] = new point3D(point1.x, point1.y, points[i-1].z);
                }
                // Type 113 objects are called through csiTerritorio so that class's own saveCoords
                // is used.
                if(obj.csiType() == 113)
                {
                    (obj as csiTerritorio).saveCoords(0, new_points);
                }
                else
                {
                    obj.saveCoords(0, new_points);
                }
            }
        }

        public static void updateObjByCAD(csiComponent component, csiObject obj, point3D[] points)
        {
            var gg = (csiGeoreferenziazione)component.getObject(257, 1);
            if (gg != null && gg.SR == "EPSG:3857")
            {
                var new_points = new point3D[points.Length];
                for (int i = 1; i <= points.Length; i++)
                {
                    point2D point1 = GIS.MercatorToLatLon(points[i-1].get2D());
                    // Same swap as the single-point version: latitude goes to x and longitude to
                    // y, and z is kept.
                    new_points[i-1] = new point3D(point1.y, point1.x, points[i - 1].z);
                }
                if (obj.csiType() == 113)
                {
                    (obj as csiTerritorio).saveCoords(10, new_points);
                }
                else
                {
                    obj.saveCoords(10, new_points);
                }
            }
        }

        public static bool canGeoreference(csiComponent component)
        {
            var gg = (csiGeoreferenziazione)component.getObject(257, 1);
            // True only when the settings object exists and SR is exactly "EPSG:3857", the same
            // test every conversion helper makes.
            if (gg != null && gg.SR == "EPSG:3857")
            {
                return true;
            }
            return false;
        }

        public static bool setGCP_3857(csiComponent component, double[] points)
        {
            // points[0] and points[2] are read as latitudes and points[1] and points[3] as
            // longitudes; P1 to P4 go round the box (lat0,lon1), (lat0,lon3), (lat2,lon3),
            // (lat2,lon1). Each point's drawing position comes from the matching corner of
            // maps.bboxOSM.
            if (points != null && points.Length == 4)
            {
                // All existing control points are removed first, so the four new ones replace
                // them.
                component.clearData(569);
                var p1 = csiGeoControlPoint.add(component, "P1", new point3D(maps.bboxOSM[0], maps.bboxOSM[1]));
                p1.Longitudine = points[1];
                p1.Latitudine = points[0];
                var proj = GIS.LatLonToMercator(p1.Latitudine, p1.Longitudine);
                p1.E = proj.x;
                p1.N = proj.y;

                var p2 = csiGeoControlPoint.add(component, "P2", new point3D(maps.bboxOSM[2], maps.bboxOSM[1]));
                p2.Longitudine = points[3];
                p2.Latitudine = points[0];
                proj = GIS.LatLonToMercator(p2.Latitudine, p2.Longitudine);
                p2.E = proj.x;
                p2.N = proj.y;

                var p3 = csiGeoControlPoint.add(component, "P3", new point3D(maps.bboxOSM[2], maps.bboxOSM[3]));
                p3.Longitudine = points[3];
                p3.Latitudine = points[2];
                proj = GIS.LatLonToMercator(p3.Latitudine, p3.Longitudine);
                p3.E = proj.x;
                p3.N = proj.y;

                var p4 = csiGeoControlPoint.add(component, "P4", new point3D(maps.bboxOSM[0], maps.bboxOSM[3]));
                p4.Longitudine = points[1];
                p4.Latitudine = points[2];
                proj = GIS.LatLonToMercator(p4.Latitudine, p4.Longitudine);
                p4.E = proj.x;
                p4.N = proj.y;

                var gg = (csiGeoreferenziazione)component.getObject(257, 1);
                if (gg != null)
                {
                    // Setting SR here is what enables the static conversion helpers for the
                    // project.
                    gg.SR = "EPSG:3857";
                }

                //calcola le elevazioni dei 4 punti
                point3D[] pts_z = { new point3D(p1.Latitudine, p1.Longitudine), 
                    new point3D(p2.Latitudine, p2.Longitudine),
                    new point3D(p3.Latitudine, p3.Longitudine),
                    new point3D(p4.Latitudine, p4.Longitudine) };
                pts_z = maps.getElevations(pts_z);
                // Elevations are applied only if exactly four points come back; otherwise Z is
                // left unset and the method still returns true.
                if (pts_z != null && pts_z.Length == 4)
                {
                    p1.Z = pts_z[0].z;
                    p2.Z = pts_z[1].z;
                    p3.Z = pts_z[2].z;
                    p4.Z = pts_z[3].z;
                }

                return true;
            }
            return false;
        }

        public static void makeStandardGCP(csiComponent component)
        {
            // Existing control points are replaced by a 1000-unit square; SR is not changed.
            component.clearData(569);
            csiGeoControlPoint.add(component, "P1", new point3D(0, 0));
            csiGeoControlPoint.add(component, "P2", new point3D(1000, 0));
            csiGeoControlPoint.add(component, "P3", new point3D(1000, 1000));
            csiGeoControlPoint.add(component, "P4", new point3D(0, 1000));
        }

        public static bool selectMappaOnLine(csiComponent component, string address)
        {
            point2D point = null;
            // An empty address skips geocoding, and the map box is requested with a null centre
            // point.
            if (!address.Equals(""))
            {
                point = maps.getGeoPosition(address);
            }
            double[] bb = csiActionCommand.getMapBBox(component, null, point);
            if (bb != null && bb.Length == 4)
            {
                return setGCP_3857(component, bb);
            }
            return false;
        }

        public static point3D[] getCoords(csiComponent component, int drawmode)
        {
            var gcp = component.getObjects(569);
            // Exactly four control points are required, otherwise the result is null; their order
            // is the order returned by getObjects.
            if (gcp == null || gcp.Length != 4) return null;
            point3D[] coords = new point3D[4];
            for (int i = 1; i <= 4; i++)
            {
                // Only drawmodes 0 (E, N, Z) and 10 (latitude, longitude, Z) fill the array; any
                // other value leaves every entry null.
                if (drawmode == 0)
                {
                    coords[i - 1] = new point3D(gcp[i - 1].getVarD("E"), gcp[i - 1].getVarD("N"), gcp[i - 1].getVarD("Z"));

                }
                else if (drawmode == 10)
                {
                    coords[i - 1] = new point3D(gcp[i - 1].getVarD("Latitudine"), gcp[i - 1].getVarD("Longitudine"), gcp[i - 1].getVarD("Z"));
                }
            }
            return coords;
        }

        public static void setCoords(csiComponent component, point3D[] coords, int drawmode)
        {
            var gcp = component.getObjects(569);
            // Nothing is written unless there are exactly four control points and exactly four
            // coordinates.
            if (gcp == null || gcp.Length != 4 || coords == null || coords.Length != 4) return;
            for (int i = 1; i <= 4; i++)
            {
                var gg = gcp[i - 1] as csiGeoControlPoint;
                // Any drawmode other than 0 writes latitude/longitude, and Z is never written
                // here.
                if (drawmode == 0)
                {
                    gg.E = coords[i-1].x;
                    gg.N = coords[i-1].y;
                }
                else
                {
                    gg.Latitudine = coords[i - 1].x;
                    gg.Longitudine = coords[i - 1].y;
                }
            }
        }

        //:::::::::::::::::::::::::::::::::::::::::::::::::
        // Elementi degli array enumerati

        public static string[] _ListofSR = new string[] { "(non assegnato)", "EPSG:3857" };   // la prima voce del vettore di stringhe serve nel caso di enumerativi NULL

        private const string catGenerale = "A) Generale";
        private const string catMappeOffline = "M) Mappe offline";

        //#####################################################################################################################
        #region PROPERTY...
        //=========================================================================================
        // Converte i dati enumerativi dell'object
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)               // TRUE sono dati enumerativi (la proprietà deve avere il converter)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)               // TRUE evita l'editing con l'inserimento dell'utente
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)     // creazzione HELP degli array enumerativi
            {
                // Only the SR property gets a value list, so other properties sharing this
                // converter get null.
                if (context.PropertyDescriptor.Name.Equals("SR"))
                {
                    return new StandardValuesCollection(_ListofSR);
                }
                return null;
            }
        }

        //:::::::::::::::::::::::::::::::::::::::::::::::::
        // ENUMERATORS:

        [DisplayName("Sistema di riferimento")]
        [Description("Sistema di riferimento del progetto")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string SR
        {
            // The conversion helpers compare SR with the literal "EPSG:3857", so that text must
            // match the list entry exactly.
            get { return getCheckString("SR", _ListofSR[0]); }                           // valore di default se non assegnato
            set { setVar("SR", value); }
        }

        [DisplayName("Zoom minimo")]
        [Description("Zoom minimo delle mappe")]
        [Category(catMappeOffline)]
        public int ZoomMinOffline
        {
            // A stored value of 0 is treated by init as unset and replaced with 18.
            get { return getVarI("ZoomMinOffline"); }
            set
            {
                setVar("ZoomMinOffline", value);
            }
        }
        [DisplayName("Zoom massimo")]
        [Description("Zoom massimo delle mappe")]
        [Category(catMappeOffline)]
        public int ZoomMaxOffline
        {
            get { return getVarI("ZoomMaxOffline"); }
            set
            {
                setVar("ZoomMaxOffline", value);
            }
        }
        [DisplayName("Numero di tiles")]
        [Description("Numero di tiles da scaricare")]
        [Category(catMappeOffline)]
        public int NumeroTiles
        {
            // Read-only here; recalc writes it through setVar.
            get { return getVarI("NumeroTiles"); }
        }
        [DisplayName("Avanzamento %")]
        [Description("Percentuale di tiles scaricate")]
        [Category(catMappeOffline)]
        public string Avanzamento
        {
            // Written by CheckStatus as an integer followed by "%".
            get { return getVarS("Avanzamento"); }
        }

        #endregion
        //#####################################################################################################################
    }
}
