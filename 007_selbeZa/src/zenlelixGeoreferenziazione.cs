/*
 * Stores the project's single spatial-reference setting and its offline-map zoom range, and
 * provides static helpers that move coordinates between latitude/longitude and EPSG:3857 Mercator.
 * Every helper fetches the instance through getObject(257, 1) and acts only when SR equals
 * "EPSG:3857"; otherwise it does nothing or returns null or false. Four control points of type 569
 * (zenlelixGeoControlPoint, named P1 to P4) are created either as a standard 1000 by 1000 square
 * or from a map bounding box, and P1 and P3 act as the opposite corners for tile counting and
 * downloading. getCommands builds the menu, and ExecuteAction maps the chosen action back to a
 * title and branches on words found in that title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixGeoreferenziazione : zenlelixObject
    {
        /// <summary>
        /// Index 0 is the unassigned fallback used by the SR getter. Index 1 is the only value that
        /// the conversion helpers react to.
        /// </summary>
        public static string[] _ListofSR = new string[] { "(non assegnato)", "EPSG:3857" };
        private const string catGenerale = "A) Generale";
        private const string catMappeOffline = "M) Mappe offline";

        public zenlelixGeoreferenziazione(zenlelixComponent component)
            : base(component, 0)
        {

        }

        public zenlelixGeoreferenziazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixGeoreferenziazione(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // A stored zoom of 0 counts as unset. Both values default to 18, so the first tile
            // count covers a single zoom level.
            if (ZoomMinOffline == 0) ZoomMinOffline = 18;
            if (ZoomMaxOffline == 0) ZoomMaxOffline = 18;
        }

        public override string objectName()
        {
            return "Georeferenziazione";
        }

        public override int zenlelixType()
        {
            return 257;
        }
        public override int getIcon(int mode)
        {
            return 457;
        }


        /// <summary>
        /// Only one instance exists per project, which is why the static helpers can fetch it with
        /// index 1.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

#region proprietà oggetto
        [DisplayName("Sistema di riferimento")]
        [Description("Sistema di riferimento del progetto")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string SR
        {
            get { return getCheckString("SR", _ListofSR[0]); }
            set { setVar("SR", value); }
        }

        [DisplayName("Zoom minimo")]
        [Description("Zoom minimo delle mappe")]
        [Category(catMappeOffline)]
        public int ZoomMinOffline
        {
            get { return getVarI("ZoomMinOffline"); }
            set { setVar("ZoomMinOffline", value); }
        }

        [DisplayName("Zoom massimo")]
        [Description("Zoom massimo delle mappe")]
        [Category(catMappeOffline)]
        public int ZoomMaxOffline
        {
            get { return getVarI("ZoomMaxOffline"); }
            set { setVar("ZoomMaxOffline", value); }
        }

        [DisplayName("Numero di tiles")]
        [Description("Numero di tiles da scaricare")]
        [Category(catMappeOffline)]
        public int NumeroTiles
        {
            // There is no setter; recalc stores the count through setVar as a string, and getVarI
            // reads it back as an integer.
            get { return getVarI("NumeroTiles"); }
        }


        [DisplayName("Avanzamento %")]
        [Description("Percentuale di tiles scaricate")]
        [Category(catMappeOffline)]
        public string Avanzamento
        {
            // Filled by CheckStatus with text such as "25%".
            get { return getVarS("Avanzamento"); }
        }


        #endregion

        public override string[] getHideProperties()
        {
            List<String> buffer = new List<string>();
            // Without the GIS flag the zoom and progress fields are hidden, while NumeroTiles
            // stays visible.
            if (!getApp().getFlagGIS(getExt()))
                buffer.AddRange(new string[] { "ZoomMinOffline", "ZoomMaxOffline", "Avanzamento"});
            return buffer.ToArray();
        }

        public override bool recalc(string name)
        {
            // Only zoom edits recompute the tile count. If P1 or P3 is missing, NumeroTiles keeps
            // its previous value, and the method returns true in every case.
            if (name.Equals("ZoomMinOffline") || name.Equals("ZoomMaxOffline"))
            {
                zenlelixGeoControlPoint p1 = (zenlelixGeoControlPoint)component.getObject(569, "Nome", "P1");
                zenlelixGeoControlPoint p3 = (zenlelixGeoControlPoint)component.getObject(569, "Nome", "P3");
                if (p1 != null && p3 != null)
                {
                    // P1 and P3 are diagonal corners: setGCP_3857 puts P1 at (points[0],
                    // points[1]) and P3 at (points[2], points[3]).
                    int count = GIS.calcDownloadTiles(new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine), ZoomMinOffline, ZoomMaxOffline);
                    setVar("NumeroTiles", count.ToString());
                }
            }
            return true;
        }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand com = new zenlelixActionCommand(component, this);
            // Commands are numbered 1, 2, 3 in insertion order. ExecuteAction turns the action
            // number back into a title through getCommandKey, so the order here and the words in
            // each title control the dispatch.
            com.cmd = commands.Count + 1;
            // Opens the control-point list read-only. ExecuteAction has no branch for this title,
            // so it falls through to base.ExecuteAction.
            com.ot_type = 569;
            com.title = "Punti di controllo";
            com.bRO = true;
            com.icon = 460;
            com.bDataEditView = true;
            commands.Add(com.title, com);

            com = new zenlelixActionCommand(component, this);
            com.cmd = commands.Count + 1;
            com.bSend2obj = true;
            com.title = "Crea punti standard";
            com.icon = 460;
            commands.Add(com.title, com);
            // "Seleziona da mappa" is offered only when the GIS flag is set for this extension.
            if (getApp().getFlagGIS(getExt()))
            {
                com = new zenlelixActionCommand(component, this);
                com.cmd = commands.Count + 1;
                com.bSend2obj = true;
                com.title = "Seleziona da mappa";
                com.icon = 457;
                com.bDataEditView = true;
                commands.Add(com.title, com);
            }
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Dispatch is by substring: "standard" selects "Crea punti standard" and "mappa"
            // selects "Seleziona da mappa", so renaming a title changes which branch runs.
            if (key.Contains("standard"))
            {
                makeStandardGCP(component);
                return true;
            }
            else if (key.Contains("mappa"))
            {
                double[] bbox = zenlelixActionCommand.getMapBBox(component, null, null);
                // The bounding box comes from the map picker. setGCP_3857 returns false unless it
                // receives exactly four values.
                return setGCP_3857(component, bbox);
            }
            else if (key.Contains("offline"))
            {
                string project_dir = component.getActiveFileName(5) + "tiles";
                zenlelixGeoControlPoint p1 = (zenlelixGeoControlPoint)component.getObject(569, "Nome", "P1");
                zenlelixGeoControlPoint p3 = (zenlelixGeoControlPoint)component.getObject(569, "Nome", "P3");
                if (p1 != null && p3 != null)
                {
                    int count = GIS.calcDownloadTiles(new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine), ZoomMinOffline, ZoomMaxOffline);
                    // If the user declines, the method returns true before anything on disk is
                    // touched.
                    if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "Verranno scaricate " + count.ToString() + " tiles. Procedo?")) return true;
                    
                    try
                    {
                        // Any existing tiles folder is deleted recursively, so earlier downloads
                        // are discarded before the new ones start.
                        if (System.IO.Directory.Exists(project_dir)) System.IO.Directory.Delete(project_dir, true);
                        System.IO.Directory.CreateDirectory(project_dir);
                        // The download is started but not awaited; progress is observed only
                        // through the timer below.
                        var waitit = GIS.downloadTilesAsync(new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine), project_dir, ZoomMinOffline, ZoomMaxOffline);

                        // The timer fires immediately and then every 1000 ms, passing this object
                        // as state to CheckStatus.
                        System.Threading.Timer tmr = new System.Threading.Timer(CheckStatus, this, 0, 1000);
                    }
                    catch (Exception ex)
                    {
                        // Failures while deleting or creating the folder, or while starting the
                        // download, are shown to the user and still return true.
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile scaricare le mappe: " + ex.Message);
                        return true;
                    }
                }
                else zenlelixActionCommand.ShowMessage(component, this, "Mappa non selezionata");
                // This branch returns true whether or not both corner points exist.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void CheckStatus(Object stateInfo)
        {
            zenlelixGeoreferenziazione obj = stateInfo as zenlelixGeoreferenziazione;
            // Skips the update when NumeroTiles has not been computed, which also prevents a
            // division by zero.
            if (obj == null || obj.NumeroTiles <= 0) return;

            // Integer arithmetic truncates: 333 downloaded of 1000 gives 33300 / 1000 = 33, stored
            // as "33%".
            int per = GIS.downloadedTiles *100 / obj.NumeroTiles;
            setVar("Avanzamento", per.ToString() + "%");
        }

        public static point3D convertToCAD(zenlelixComponent component, point3D point, bool bCalcZ)
        {
            zenlelixGeoreferenziazione geo = (zenlelixGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
                if (geo.SR == _ListofSR[1])
                {
                    // point.x goes in as the latitude and point.y as the longitude, the same
                    // argument order setGCP_3857 uses. Z is read from the terrain only when bCalcZ
                    // is true and is 0 otherwise.
                    point2D p2d = GIS.LatLonToMercator(point.x, point.y);
                    double z = 0.0;
                    if (bCalcZ) z = component.getTerritorio().getZ(p2d.x, p2d.y, uSdM.m, true);
                    return new point3D(p2d.x, p2d.y, z);
                }
            }
            return null;
        }

        public static void updateObjByGIS(zenlelixComponent component, zenlelixObject obj, point3D point)
        {
            zenlelixGeoreferenziazione geo = (zenlelixGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
                if (geo.SR == _ListofSR[1])
                {
                    point2D p2d = GIS.LatLonToMercator(point.x, point.y);
                    // Mercator results are written to coordinate slot 0, the same slot that
                    // getCoords reads as E/N for drawmode 0.
                    obj.setX(0, p2d.x);
                    obj.setY(0, p2d.y);
                }
            }
        }
        public static void updateObjByCAD(zenlelixComponent component, zenlelixObject obj, point3D point)
        {
            zenlelixGeoreferenziazione geo = (zenlelixGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
                if (geo.SR == _ListofSR[1])
                {
                    // The components are swapped on the way out: p2d.y becomes X and p2d.x becomes
                    // Y in slot 10. This matches the latitude-first order that getCoords uses for
                    // drawmode 10.
                    point2D p2d = GIS.MercatorToLatLon(point.get2D());
                    obj.setX(10, p2d.y);
                    obj.setY(10, p2d.x);
                }
            }
        }

        public static void updateObjByGIS(zenlelixComponent component, zenlelixObject obj, point3D[] points)
        {
            zenlelixGeoreferenziazione geo = (zenlelixGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
                if (geo.SR == _ListofSR[1])
                {
                    point3D[] coords = new point3D[points.Length];
                    // The 1-based counter is shifted by one on each access. An empty array saves
                    // an empty coordinate list.
                    for (int i = 1; i <= points.Length; i++)
                    {
                        point2D tmp = GIS.LatLonToMercator(points[i - 1].x, points[i - 1].y);
                        // Only x and y are projected; z is copied unchanged.
                        coords[i - 1] = new point3D(tmp.x, tmp.y, points[i - 1].z);
                    }
                    // Terrain objects (type 113) are cast so that zenlelixTerritorio's own
                    // saveCoords is called.
                    if (obj.zenlelixType() == 113) (obj as zenlelixTerritorio).saveCoords(0, coords);
                    else obj.saveCoords(0, coords);
                }
            }
        }

        public static void updateObjByCAD(zenlelixComponent component, zenlelixObject obj, point3D[] points)
        {
            zenlelixGeoreferenziazione geo = (zenlelixGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
                if (geo.SR == _ListofSR[1])
                {
                    point3D[] coords = new point3D[points.Length];
                    for (int i = 1; i <= points.Length; i++)
                    {
                        point2D tmp = GIS.MercatorToLatLon(points[i - 1].get2D());
                        // Each point is inverted back to geographic coordinates with the same
                        // component swap as the single-point overload, and z is copied unchanged.
                        coords[i - 1] = new point3D(tmp.y, tmp.x, points[i - 1].z);
                    }
                    // As in the forward overload, terrain objects (type 113) go through
                    // zenlelixTerritorio's saveCoords, here into slot 10.
                    if (obj.zenlelixType() == 113) (obj as zenlelixTerritorio).saveCoords(10, coords);
                    else obj.saveCoords(10, coords);
                }
            }
        }

        public static bool canGeoreference(zenlelixComponent component)
        {
            zenlelixGeoreferenziazione geo = (zenlelixGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
                if (geo.SR == _ListofSR[1]) return true;
            }
            return false;
        }

        public static bool setGCP_3857(zenlelixComponent component, double[] points)
        {
            // Expects points[0] and points[2] to be latitudes and points[1] and points[3]
            // longitudes. Every existing control point of type 569 is cleared before the four new
            // ones are added.
            if (points != null && points.Length == 4)
            {
                component.clearData(569);
                // The corners go around the rectangle: P1 (lat0, lon1), P2 (lat0, lon3), P3 (lat2,
                // lon3), P4 (lat2, lon1). The CAD positions use the matching corners of
                // maps.bboxOSM.
                zenlelixGeoControlPoint p1 = zenlelixGeoControlPoint.add(component, "P1", new point3D(maps.bboxOSM[0], maps.bboxOSM[1]));
                p1.Longitudine = points[1];
                p1.Latitudine = points[0];
                point2D dw = GIS.LatLonToMercator(p1.Latitudine, p1.Longitudine);
                p1.E = dw.x;
                p1.N = dw.y;

                zenlelixGeoControlPoint p2 = zenlelixGeoControlPoint.add(component, "P2", new point3D(maps.bboxOSM[2], maps.bboxOSM[1]));
                p2.Longitudine = points[3];
                p2.Latitudine = points[0];
                dw = GIS.LatLonToMercator(p2.Latitudine, p2.Longitudine);
                p2.E = dw.x;
                p2.N = dw.y;

                zenlelixGeoControlPoint p3 = zenlelixGeoControlPoint.add(component, "P3", new point3D(maps.bboxOSM[2], maps.bboxOSM[3]));
                p3.Longitudine = points[3];
                p3.Latitudine = points[2];
                dw = GIS.LatLonToMercator(p3.Latitudine, p3.Longitudine);
                p3.E = dw.x;
                p3.N = dw.y;

                zenlelixGeoControlPoint p4 = zenlelixGeoControlPoint.add(component, "P4", new point3D(maps.bboxOSM[0], maps.bboxOSM[3]));
                p4.Longitudine = points[1];
                p4.Latitudine = points[2];
                dw = GIS.LatLonToMercator(p4.Latitudine, p4.Longitudine);
                p4.E = dw.x;
                p4.N = dw.y;

                // Switches the project to EPSG:3857, which turns on every conversion helper in
                // this class.
                zenlelixGeoreferenziazione obj = (zenlelixGeoreferenziazione)component.getObject(257, 1);
                if (obj != null)
                    obj.SR = _ListofSR[1];

                point3D[] gcps = new point3D[] { new point3D(p1.Latitudine, p1.Longitudine), new point3D(p2.Latitudine, p2.Longitudine),
                                            new point3D(p3.Latitudine, p3.Longitudine), new point3D(p4.Latitudine, p4.Longitudine)};
                // If the elevation lookup returns null or does not return four points, the Z
                // values are left as they are and the method still returns true.
                gcps = maps.getElevations(gcps);
                if (gcps != null && gcps.Length == 4)
                {
                    p1.Z = gcps[0].z;
                    p2.Z = gcps[1].z;
                    p3.Z = gcps[2].z;
                    p4.Z = gcps[3].z;
                }
                return true;
            }
            else return false;
        }

        public static void makeStandardGCP(zenlelixComponent component)
        {
            // The standard points form a 1000 by 1000 square in CAD units, starting at the origin
            // and running P1 to P4 counterclockwise; latitude and longitude are not set.
            component.clearData(569);
            zenlelixGeoControlPoint p1 = zenlelixGeoControlPoint.add(component, "P1", new point3D(0.0, 0.0));
            zenlelixGeoControlPoint p2 = zenlelixGeoControlPoint.add(component, "P2", new point3D(1000.0, 0.0));
            zenlelixGeoControlPoint p3 = zenlelixGeoControlPoint.add(component, "P3", new point3D(1000.0, 1000.0));
            zenlelixGeoControlPoint p4 = zenlelixGeoControlPoint.add(component, "P4", new point3D(0.0, 1000.0));
        }

        public static bool selectMappaOnLine(zenlelixComponent component, string address)
        {
            point2D geo = null;
            // An empty address passes a null position to getMapBBox instead of geocoding.
            if (!address.Equals("")) geo = maps.getGeoPosition(address);
            double[] points = zenlelixActionCommand.getMapBBox(component, null, geo);
            if (points != null && points.Length == 4)
                return setGCP_3857(component, points);
            else return false;
        }
        public static point3D[] getCoords(zenlelixComponent component, int drawmode)
        {
            zenlelixObject[] objs = component.getObjects(569);
            if (objs == null) return null;
            // Works only with exactly four control points, taken in the order getObjects returns
            // them rather than by name.
            if (objs.Length != 4) return null;
            point3D[] p3 = new point3D[4];
            for (int i = 1; i <= 4; i++)
            {
                // A drawmode other than 0 or 10 leaves every entry null.
                if (drawmode == 0) p3[i - 1] = new point3D(objs[i - 1].getVarD("E"), objs[i - 1].getVarD("N"), objs[i - 1].getVarD("Z"));
                else if (drawmode == 10) p3[i - 1] = new point3D(objs[i - 1].getVarD("Latitudine"), objs[i - 1].getVarD("Longitudine"), objs[i - 1].getVarD("Z"));
            }
            return p3;

        }
        public static void setCoords(zenlelixComponent component, point3D[] coords, int drawmode)
        {
            zenlelixObject[] objs = component.getObjects(569);
            if (objs == null) return;
            if (objs.Length != 4) return;
            if (coords == null) return;
            if (coords.Length != 4) return;
            // Drawmode 0 writes E and N, and any other value writes latitude and longitude; Z is
            // not changed.
            for (int i = 1; i <= 4; i++)
            {
                zenlelixGeoControlPoint obj = objs[i - 1] as zenlelixGeoControlPoint;
                if (drawmode == 0)
                {
                    obj.E = coords[i - 1].x;
                    obj.N = coords[i - 1]. y;
                }
                else
                {
                    obj.Latitudine = coords[i - 1].x;
                    obj.Longitudine = coords[i - 1].y;
                }
            }
        }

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
            public override TypeConverter.StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                // Only the SR property gets a list, restricted to the two entries of _ListofSR.
                if (context.PropertyDescriptor.Name.Equals("SR"))
                    return new StandardValuesCollection(_ListofSR);
                else return null;
            }
        }
    }
}
