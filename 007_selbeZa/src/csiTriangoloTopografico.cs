/*
 * Models the triangles of a topographic triangulation as area annotations under the territory.
 * Each triangle keeps its three vertices as coordinate set 0; its area comes from
 * csiRappresentazioneArea with a tolerance of 0.001, and in CAD it is drawn as a three-vertex 3D
 * polyline using the style's fill. The static list _poligons is created lazily by checkPolygons,
 * searched by findByPoint and dropped by clearPolygons. Load deletes every existing triangle and
 * then reads a text file that starts with a count line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Classe relativa ad un triangolo topografico. E' una specializzazione di csiObject.
    /// </summary>
    public class csiTriangoloTopografico : csiAnnotation
    {
        /// <summary>
        /// Per instance, and set on every init from the territory object at index 1. A triangle
        /// built with the one-argument constructor skips init, so getRif needs init to have run
        /// first.
        /// </summary>
        private csiTerritorio territorio;

        /// <summary>
        /// Null means the list has not been created yet. checkPolygons creates it only while it is
        /// null, and clearPolygons empties it and sets it back to null, so the next check creates a
        /// fresh list.
        /// </summary>
        public static List<Polygon> _poligons; //triangoli generati dalla triangolazione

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
            if (bInit) init();
        }



        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject((int)csiDefine.csiOText.OT_TERRITORIO,1);

        }

        public override string objectName()
        {
            return "TriangoloTopografico";
        }
        public override string objectListName()
        {
            return "Triangolazione";
        }
        public override int csiType()
        {
            return (int)csiDefine.csiOText.OT_TRIANGOLOTOPOGRAFICO;
        }
        public override int csiParent()
        {
            return (int)csiDefine.csiOText.OT_TERRITORIO;
        }
        public override int getIcon(int mode)
        {
            return 1155;
        }
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// The single-point, log and geographic coordinate properties are hidden because a triangle
        /// is defined by its vertex list.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> listaEscludi = new List<string>(base.getHideProperties());
            listaEscludi.AddRange(new string[] {
                "Piano", "rotZ", "Tipologia", "Costo", "TipoElemento", "X", "Y", "Z", "X2", "Y2", "ZLog", "Lat", "Lng", "CoordinateLog", "CoordinateLatLng" });

            return listaEscludi.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }

        /// <summary>
        /// Two decimals are used for Quota, Superficie and Volume; QuotaBase uses its default
        /// formatting. Example: "T1\nQuota=12.35 base=10\nSup=4.5 Vol=10.58".
        /// </summary>
        public string getTooltip()
        {
            string tip = Nome;
            tip += "\nQuota=" + Quota.ToString("0.##") + " base=" + QuotaBase.ToString();
            tip += "\nSup=" + Superficie.ToString("0.##") + " Vol=" + Volume.ToString("0.##");

            return tip;
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        /// <summary>
        /// Each vertex is copied with the point3D copy constructor before being stored as
        /// coordinate set 0. The style is set to the class name "TriangoloTopografico", and link is
        /// kept in Link before the triangle is registered with the component.
        /// </summary>
        public static csiTriangoloTopografico add(csiComponent component, point3D pt1, point3D pt2, point3D pt3, string link)
        {
            csiTriangoloTopografico tt = new csiTriangoloTopografico(component);
            tt.createDataRow();
            tt.setDefault();

            tt.coords = new point3D[3];
            tt.coords[0] = new point3D(pt1);
            tt.coords[1] = new point3D(pt2);
            tt.coords[2] = new point3D(pt3);

            tt.saveCoords(0, tt.coords);
            tt.setVar("Stile", tt.objectName());
            tt.Link = link;

            component.addNewObject(tt);

            return tt;
        }

        /// <summary>
        /// Command 1 in mode 0 lists the name, the vertices and the computed elevation, area and
        /// volume columns.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = defs.CP_Nome
                    + ";" + defs.CP_Coordinate
                    + ";" + defs.CP_Quota
                    + ";" + defs.CP_QuotaBase
                    + ";" + defs.CP_Superficie
                    + ";" + defs.CP_Volume;
            }
            return ac;
        }

        /// <summary>
        /// Builds a fresh menu holding only "Proprietà", visible in the CAD and data list views.
        /// The base class's commands are not included.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            //comandi table
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = (int)_csiUserCommand.UCMD_PROP;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);

            return commands;
        }
        /// <summary>
        /// Returns true only when the command key for action is "Calcola". Every other action
        /// returns false without reaching the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action).Equals("Calcola"))
            {
                calcVolumi();
                return true;
            }

            return false;
        }

        /// <summary>
        /// funzione di caricamento di una triangolazione
        /// </summary>
        /// <param name="filename">file con la triangolazione</param>
        /// <param name="format">formato destinazione</param>
        /// <returns></returns>
        static public bool Load(csiComponent component, string filename, string format)
        {
            //eliminazione di tutti i precedenti triangoli
            component.clearData(csiDefine.OT_TRIANGOLOTOPOGRAFICO);

            //apertura file
            StreamReader sr = new StreamReader(filename);

            //parsing dati
            if (sr != null)
            {
                // Clearing happens before the file is opened, so a file that fails to parse leaves
                // no triangles behind.
                string[] words;

                //leggo la prima riga del file con il numero di triangoli
                words = sr.ReadLine().Split(' ');
                // The first word of the first line is the triangle count and must be an integer,
                // or Convert.ToInt32 throws.
                if (words == null || words.Length < 1) // Check the number and type of added items
                {
                    sr.Close();
                    return false;
                }

                //leggo il numero dei triangoli
                int nt = Convert.ToInt32(words[0]);
                //ciclo li inserimento
                for (int i = 1; i <= nt; i++)
                {
                    //leggo riga del file con gli indici dei vertici
                    words = sr.ReadLine().Split(' ');
                    // Each triangle line must contain at least four space-separated words. Fewer
                    // words close the reader and return false, keeping the triangles already
                    // added.
                    if (words == null || words.Length < 4) // Check the number and type of added items
                    {
                        sr.Close();
                        return false;
                    }

                    //creazione nuovo triangolo topografico
                    csiTriangoloTopografico tt = (csiTriangoloTopografico)component.getObject(csiDefine.OT_TRIANGOLOTOPOGRAFICO, 0);
                    tt.createDataRow();
                    tt.setDefault();
                    // Words 1 to 3 must be integers; a non-numeric value throws FormatException.
                    Convert.ToInt32(words[1]);
                    Convert.ToInt32(words[2]);
                    Convert.ToInt32(words[3]);

                    component.addNewObject(tt);
                }

                // Close the file
                sr.Close();

                // Reached after the count line and every triangle line have been read, with the
                // reader closed.
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns at once while the list exists. Otherwise it creates an empty list and reads the
        /// component's triangle objects.
        /// </summary>
        public static void checkPolygons(csiComponent component)
        {
            if (_poligons != null) return;

            _poligons = new List<Polygon>();
            
            csiObject[] vertici = component.getObjects(csiDefine.OT_TRIANGOLOTOPOGRAFICO);
        }
        /// <summary>
        /// Does nothing when the list was never created.
        /// </summary>
        public static void clearPolygons()
        {
            if (_poligons == null) return;

            _poligons.Clear();
            _poligons = null;
        }

        /// <summary>
        /// For Superficie the area is recomputed from the vertices in set 0 with tolerance 0.001.
        /// Any other variable, or a triangle without stored vertices, returns value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Superficie"))
            {
                point3D[] pts = loadCoords(0);
                if (pts != null)
                {
                    return csiRappresentazioneArea.getSuperficie(pts, 0.001);
                }
            }

            return value;
        }

        public override double getSuperficie()
        {
            return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.001);
        }

        public void calcVolumi()
        {
        }

        /// <summary>
        /// The mean of the three vertex heights, for example 10, 12 and 14 giving 12. The call
        /// reloads coords from set 0 and reads indexes 0 to 2.
        /// </summary>
        public double getZm()
        {
            coords = loadCoords(0);

            return ((coords[0].z + coords[1].z + coords[2].z) / 3);
        }
        /// <summary>
        /// Tests the point in plan, with z set to 0, against the first three vertices of each
        /// cached polygon. Returns the first polygon with a positive result, or null when none
        /// matches.
        /// </summary>
        public static Polygon findByPoint(csiComponent component, double x, double y)
        {
            checkPolygons(component);

            point3D p = new point3D(x, y, 0);
            foreach (Polygon pol in _poligons)
            {
                if (Polygon.isPointInTriangolo(pol.vertici[0], pol.vertici[1], pol.vertici[2], p) > 0) return pol;
            }

            return null;
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DescriptionAttribute("Quota media s.l.m.")]
        [CategoryAttribute(csiPropertiesTextUI._catObjCALC_Nome)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Quota
        {
            get
            {
                
                    return getVarD(defs.CP_Quota);
                
            }

            set { setVar(defs.CP_Quota, value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Quota base")]
        [DescriptionAttribute("Quota base")]
        [CategoryAttribute(csiPropertiesTextUI._catObjCALC_Nome)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double QuotaBase
        {
            get
            {
                return getVarD(defs.CP_QuotaBase);
            }

            set { setVar(defs.CP_QuotaBase, value); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Superficie")]
        [CategoryAttribute(csiPropertiesTextUI._catObjCALC_Nome)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                return getVarD(defs.CP_Superficie);
            }

            set { setVar(defs.CP_Superficie, value); }
        }
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayNameAttribute("Volume")]
        [DescriptionAttribute("Volume tra la quota e la quota base")]
        [CategoryAttribute(csiPropertiesTextUI._catObjCALC_Nome)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                return getVarD(defs.CP_Volume);
            }

            set { setVar(defs.CP_Volume, value); }
        }

        /// <summary>
        /// A null mode draws nothing. Only CAD mode draws; any other mode only adds and switches
        /// the layer and then restores it.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (mode == null) return;

            csiObject oldrif = component.getDrawObject(mode.view);
            string sLayer = getLayerName(mode);

            mode.view.addLayer(sLayer, csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(sLayer);
            if (mode.drawmode == csiDefine.DM_CAD)
            {
                // Without a style the fill is grey with pattern "VUOTO". A style replaces both
                // with its plan fill colour and pattern.
                csiColor colfill = csiColor.grey;
                string szfill = "VUOTO";
                csiStile pSstile = component.getStile(Stile);
                if (pSstile != null)
                {
                    colfill = pSstile.ColoreRiempimentoPianta;
                    szfill = pSstile.RiempimentoPianta;
                }
                // The vertices are loaded for the current draw mode rather than set 0, and are
                // added to the polyline in stored order.
                coords = loadCoords(mode.drawmode);
                mode.cadView().setColor(colfill);
                mode.view.setTooltip(getTooltip());
                mode.view.setLink(getLink());
                mode.cadView().polyline3DStart(colfill, szfill, 3);
                mode.cadView().polyline3DAdd(coords[0].x, coords[0].y, coords[0].z);
                mode.cadView().polyline3DAdd(coords[1].x, coords[1].y, coords[1].z);
                mode.cadView().polyline3DAdd(coords[2].x, coords[2].y, coords[2].z);
                mode.cadView().polyline3DEnd(true);
            }

            mode.view.changeLayer(oldlayer);
        }
    }
}
