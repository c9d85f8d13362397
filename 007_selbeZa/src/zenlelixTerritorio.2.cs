/*
 * Represents a single territory (a rectangular ground area) of a component and answers terrain
 * questions for the rest of the model. Its outline comes from four georeferencing control points
 * held in the component's 569 table through csiGeoreferenziazione, and the coords field caches
 * what loadCoords returns. createPoints fills the static points list from those vertices and from
 * topographic and contour-like objects, and getZ reads heights from a CAD or triangulated surface
 * or falls back to inverse-distance interpolation over that list. getCommands builds the command
 * menu, and ExecuteAction resolves an action number back to a command title and runs it. Static
 * fields (points, cadView, wizard data, raster and DEM settings) are shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// Reports itself as single per component (isSingle) with class code 113, and exposes its data
    /// as property-grid properties stored through getVar/setVar keys that match the property names.
    /// </summary>
    public class csiTerritorio : csiObject, ICsiViewObject
    {
        #region properties
        /// <summary>
        /// Read-only in the grid; when the component has a site object the name is taken from it,
        /// so a value stored on this object by setWizardData or loadExternalData is only visible
        /// when no site exists.
        /// </summary>
        [Description("Comune")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Comune.Nome")]
        public String Comune
        {
            get
            {
                csiObject sito = component.getSito();
                if (sito != null) return sito.getVarS("Comune");
                return getVarS("Comune");
            }
        }

        /// <summary>
        /// Derived from the vertex heights rather than from the stored "Quota" variable, which the
        /// setter writes but the getter never reads.
        /// </summary>
        [Description("Altitudine media del sito m.s.l.m.")]
        [Category(catGenerale)]
        public double Quota
        {
            get
            {
                double sum = 0;
                // coords is loaded lazily here; a null result or an empty array both give 0
                // instead of dividing by zero.
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0; 
                if (coords.Length == 0) return 0;
                foreach (point3D p in coords)
                {
                    sum += p.z;
                }
                // Plain mean of every vertex z: vertices at 10, 10, 12 and 12 give 44 / 4 = 11.
                sum /= coords.Length;
                return sum;
            }
            // Flattens the outline: every vertex gets the new height and the array is written
            // back, so a later read of Quota returns exactly this value.
            set
            {
                setVar("Quota", value);
                double zCosz3 = (double)value;
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;

                foreach (point3D p in coords)
                {
                    p.z = zCosz3;
                }
                // saveCoords also reloads coords from the georeferencing store, so the field
                // reflects what was actually saved.
                saveCoords(0, coords);
            }
        }

        /// <summary>
        /// Density in inhabitants per square kilometre; writing it recomputes Abitanti from the
        /// current area so the two stay consistent.
        /// </summary>
        [DisplayName("Densità abitativa")]
        [Description("Densità abitativa media [ab/kmq]")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double dAb
        {
            get
            {
                return getVarD("dAb");
            }
            set
            {
                setVar("dAb", value);
                // Uses the freshly stored density and Superficie in km²: 250 ab/kmq on 2.4 kmq
                // gives Abitanti = 600.
                setVar("Abitanti", (int)Math.Round(dAb * Superficie));
            }
        }

        /// <summary>
        /// Writing the head count back-computes dAb, the inverse of the dAb setter; the two setters
        /// do not call each other's property setters, so there is no recursion.
        /// </summary>
        [Description("Numero di abitanti")]
        [Category(catGenerale)]
        public int Abitanti
        {
            get
            {
                return getVarI("Abitanti");
            }
            set
            {
                setVar("Abitanti", value);
                // int divided by double gives a double: 600 inhabitants on 2.4 kmq gives dAb =
                // 250. A zero area makes the quotient infinite (or NaN for 0 inhabitants).
                setVar("dAb", Abitanti / Superficie);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public String Descrizione 
        {
            get { return getVarS("Descrizione"); }
            set
            {
                setVar("Descrizione", value); 
            }
        }

        /// <summary>
        /// Hidden in every grid by getHideProperties; its drop-down list comes from
        /// objStringConverter.
        /// </summary>
        [Description("Stile applicato all'elemento")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Extended(true)]
        public String Stile
        {
            // Falls back to the first style name when the stored value fails getCheckString;
            // _ListofStili is filled by init, so it must have run first.
            get { return getCheckString("Stile", _ListofStili[0]); }
            set 
            {
                setVar("Stile", value);
                // Changing the style triggers an immediate redraw of the object.
                redraw();
            }
        }

        /// <summary>
        /// Restricted to the four entries of _ListofTipoAmbiente both on read and on write.
        /// </summary>
        [Description("Tipo di ambiente")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Extended(true)]
        public String Ambiente
        {
            get
            {
                String s = getVarS("Ambiente");
                for (int i = 1; i <= _ListofTipoAmbiente.Length; i++)
                    if (_ListofTipoAmbiente[i - 1] == s) return s;
                // Any stored text not in the list, including an empty one, reads as the first
                // entry, "marino".
                return _ListofTipoAmbiente[0];
            }
            set
            {
                // Values not in the list are silently ignored and the previous value stays;
                // duplicates in the list would only write the same value twice.
                for (int i = 1; i <= _ListofTipoAmbiente.Length; i++)
                    if (_ListofTipoAmbiente[i - 1] == value) setVar("Ambiente", _ListofTipoAmbiente[i - 1]);
            }
        }


        /// <summary>
        /// X extent of the outline's bounding box, recomputed on every read and cached into the
        /// "Lunghezza" variable as a side effect.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza lungo la direzione X")]
        [Category(catGeometria)]
        [Extended(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get
            {
                double[] ldim = getDim();
                if (ldim == null) return 0;
                double x = ldim[0];
                // The write keeps the stored variable in step with the geometry so other code
                // reading "Lunghezza" by key sees the current extent.
                setVar("Lunghezza", x);
                return x;

            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza lungo la direzione Y")]
        [Category(catGeometria)]
        [Extended(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza
        {
            get
            {
                double[] ldim = getDim();
                if (ldim == null) return 0;
                double y = ldim[1];
                setVar("Larghezza", y);
                return y;
            }
        }

        /// <summary>
        /// Area in km², derived from the outline; like Lunghezza it also caches the result under
        /// its own key on each read.
        /// </summary>
        [SdM(uSdM.kmq, uSdM.kmq)]
        [Description("Superficie")]
        [Category(catGeometria)]
        [Extended(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                // getSuperficie returns square metres, so dividing by 1,000,000 converts:
                // 2,400,000 m² gives 2.4.
                double a = getSuperficie()/1000000;
                setVar("Superficie", (double)a);
                return a;
            }
        }

        [Description("Temperatura minima")]
        [Category(catMeteo)]
        [Extended(true)]
        public double Tmin
        {
            get
            {
                return getVarD("Tmin");
            }
            set
            {
                setVar("Tmin", value);
            }
        }

        [Description("Temperatura massima")]
        [Category(catMeteo)]
        [Extended(true)]
        public double Tmax
        {
            get
            {
                return getVarD("Tmax");
            }
            set
            {
                setVar("Tmax", value);
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia di terreno principale")]
        [Category(catGenerale)]
        [Position(-1, 1, 0)]
        public String Terreno
        {
            get { return getVarS("Terreno"); }
            set { setVar("Terreno", value); }
        }

        /// <summary>
        /// The Refresh attribute makes the grid rebuild when this changes, which matters because
        /// getHideProperties hides Zw whenever Falda is false.
        /// </summary>
        [Description("Presenza di falda")]
        [Category(catIdrogeo)]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Falda
        {
            get
            {
                return getVarB("Falda");
            }
            set
            {
                setVar("Falda", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Profondità della falda dal piano di campagna")]
        [Category(catIdrogeo)]
        public double Zw
        {
            get
            {
                return getVarD("Zw");
            }
            set
            {
                setVar("Zw", value);
            }
        }

        /// <summary>
        /// Semicolon-separated x;y;z triples parsed by trasformTerritorio; not shown in the grid.
        /// </summary>
        [Description("Limiti")]
        [Category(catGeometria)]
        [Position(0, 1)]
        [Browsable(false)]
        public String Limiti
        {
            get { return getVarS("Limiti"); }
        }

        /// <summary>
        /// Stored only; this type reads it nowhere else.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota generazione")]
        [Description("Quota di generazione di default per i nuovi punti")]
        [Category(catModello)]
        public double quotaDefault
        {
            get { return getVarD("quotaDefault"); }
            set { setVar("quotaDefault", value); }
        }
        #endregion
        [Browsable(false)]
        public String Access
        {
            get { return getVarS("Access"); }
            set { setVar("Access", value); }
        }

        //private
        private const String catGenerale = "A) Generale";
        private const String catPosizione = "B) Posizione";
        private const String catGeometria = "C) Geometria";
        private const String catMeteo = "K.1) Caratteristiche metereologiche";
        private const String catIdrogeo = "K.2) Caratteristiche idro-geologiche";
        private const String catAmbiente = "K) Caratteristiche ambiente";
        private const String catGeoreferenziazione = "G) Georeferenziazione";
        private const String catLivello = "L) Generazione curve di livello";
        private const String catModello = "M) Generazione modello";
        private const String catProfili = "P) Generazione profili";
        private const String catSpianamento = "S) Spianamento";
        private const String catTriangolazione = "T) Triangolazione";

        /// <summary>
        /// Shared by all instances and rebuilt by init from component data of type 258, filtered by
        /// this object's name "Territorio".
        /// </summary>
        public static String[] _ListofStili = null; //lista degli stili disponibili

        /// <summary>
        /// Kept across wizard runs so the next getWizardData starts from the previous answers.
        /// </summary>
        public static csiWizardDataTerrain _data = null; //dati di appoggio wizard
        public static bool bShowWizard = true;

        /// <summary>
        /// Cache of loadCoords(0) or of a draw mode's outline; many methods reload it before use,
        /// so it may hold whichever mode was loaded last.
        /// </summary>
        public point3D[] coords; //coordinate 3D

        //testo per tipo ambiente
        public static String[] _ListofTipoAmbiente = new String[] { "marino", "industriale", "urbano", "rurale" };
        
        //texture
        public static String raster = ""; //nome file raster
        /// <summary>
        /// World-file data that goes with raster; both are set together from the wizard.
        /// </summary>
        public static GIS.worldData rasterWorld = null; //dati world
        //dem
        public static String dem = ""; //nome file raster (DEM)
        public static GIS.worldData demWorld = null;


        //coperture superficiali
        public static String[] _ListofPoligonali = null; //lista delle coperture superficiali
        /// <summary>
        /// Looked up in init as the first object of type 256; createPoints and the drawing code
        /// read its settings and push point ranges into it.
        /// </summary>
        public csiDTM dtm = null;
        public csiGeoreferenziazione georif = null;

        public static bool bDisegna;
        public static bool bDisegna3D;

        //triangolazione
        public static IEdsCADView cadView = null;
        /// <summary>
        /// When true, getZ asks a triangulated surface first and interpolates only when that
        /// returns NaN.
        /// </summary>
        public static bool bUsaTriangolazione = false;
        private static int Nx = 0;
        private static int Ny = 0;

        //metodi di generazione punti
        public static List<point3D> points = new List<point3D>();

        /// <summary>
        /// Builds the object without init, so dtm, georif, coords and the static lists stay as they
        /// are until something loads them.
        /// </summary>
        public csiTerritorio(csiComponent component) : base(component)
        {

        }
        /// <summary>
        /// Builds and fully initialises, same as passing bInit = true to the next constructor.
        /// </summary>
        public csiTerritorio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets callers that only need to read data skip the component lookups and the possible GCP
        /// creation done by init.
        /// </summary>
        public csiTerritorio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Runs after the base defaults so the characteristic data overwrite whatever base defaults
        /// set for those keys.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            setDatiCaratteristici();
        }

        /// <summary>
        /// Order matters: coordinate editing and component defaults are set up before the lists,
        /// the DTM and georeferencing objects are fetched, and coords is loaded last from the
        /// georeferencing store.
        /// </summary>
        public override void init()
        {
            csiActionCommand.SetCoordsEdit(component, this, uSdM_L.m);
            component.setDefault(this);

            // The current list is passed in and returned, so the shared static list is replaced on
            // each init.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);

            _ListofPoligonali = component.fillStringList(_ListofPoligonali, 524, "Nome", true);
            // Only the first DTM and georeferencing objects are used; either can be null when the
            // component holds none.
            dtm = (csiDTM)component.getObject(256, 1);
            georif = (csiGeoreferenziazione)component.getObject(257, 1);
            // Standard control points are created only when a georeferencing object exists, the
            // project is not being loaded, table 569 is registered and still empty, so loading a
            // saved project never overwrites its points.
            coords = loadCoords(0);

            // condizione di controllo sul caricamento del progetto
            if (georif != null && !csiComponent.bLoading)
                if (component.isRegister(569))
                    if (component.getDataCount(569) == 0)
                        csiGeoreferenziazione.makeStandardGCP(component);
        }

        

        /// <summary>
        /// Returns the same DWG filter whatever variable asks for a file.
        /// </summary>
        public override string getOpenDialogFilter(String varname)
        {
            return "File dwg|*.dwg";
        }
        /// <summary>
        /// Routes the "Terreno" default to a fixed class key and leaves every other type to the
        /// base class.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Terreno")) return "Territorio.terreni";
            else
                return base.getDefaultClass(tipo);
        }
        
        public override String objectName()
        {
            return "Territorio";
        }

        /// <summary>
        /// In the TerrainMod driver the file name identifies the territory; elsewhere the
        /// municipality name does.
        /// </summary>
        public override String getName()
        {
            if (component.getDriverName().Equals("TerrainMod")) return component.getActiveFileName(2);
            return Comune;
        }

        public const int csiClass = 113;
        /// <summary>
        /// Same value as the csiClass constant; used as ot_type in every command this object
        /// builds.
        /// </summary>
        public override int csiType()
        {
            return 113;
        }

        public override int getIcon(int mode)
        {
            return 1021;
        }

        /// <summary>
        /// Tells the framework the component holds at most one territory.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Builds a two- or three-line text such as "Territorio Prj\r\n1200x800", with Lunghezza
        /// (X) first and Larghezza (Y) second.
        /// </summary>
        public override String getTooltip(csiDrawMode mode)
        {
            double xx = getX(0);
            double yy = getY(0);
            string s =  "Territorio " + component.getActiveFileName(2) + "\r\n" + this.Lunghezza.ToString("0.##") + "x" + Larghezza.ToString("0.##");
            // The origin line is added only when the first vertex is not at (0,0), e.g.
            // "->(1500m,2300m)".
            if (xx != 0 || yy != 0) s += 
                "\r\n->(" + xx.ToString("0.##") + "m," + yy.ToString("0.##") + "m)";
            return s;
        }

        public override bool canAssociateCAD()
        {
            return true;
        }

        /// <summary>
        /// With no shared CAD file the default is folder + name + ".Territorio.dwg"; a shared name
        /// that has its own directory is used as is, and a bare file name is placed in a subfolder
        /// named after the project.
        /// </summary>
        public override String getViewName(csiDrawMode mode)
        {
            String s = component.getSharedCad(this, mode);
            if (s.Equals("")) return component.getActiveFileName(3) + component.getActiveFileName(2) + ".Territorio.dwg";
            else
            {
                if (!System.IO.Path.GetDirectoryName(s).Equals("")) return s;
                else return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + s;
            }
        }

        /// <summary>
        /// Modes 0 and 1 both produce "x,y,z" to two decimals with the height from a fast getZ; any
        /// other mode gets an empty label.
        /// </summary>
        public override String getLabelCoords(csiDrawMode mode, double x, double y)
        {
            if (mode.drawmode == 0)
                return x.ToString("0.##") + "," + y.ToString("0.##") + "," + getZ(x, y, uSdM.m, true).ToString("0.##");
            else if (mode.drawmode == 1)
            {
                point3D P = new point3D(x, y);
                P.z = getZ(x, y, uSdM.m, true);
                return P.x.ToString("0.##") + "," + P.y.ToString("0.##") + "," + P.z.ToString("0.##");

            }
            return "";
        }

        /// <summary>
        /// Builds the list of grid properties to hide: Stile always, Zw when there is no
        /// groundwater, and five extra keys unless the model extension is "stime".
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>();
            String ext = component.getModelExt();
            hide.Add("Stile");
            if (!Falda) hide.Add("Zw");
            
            // Those five names belong to no property shown here; hiding them by name only matters
            // when such properties exist on the grid object.
            if (!ext.Equals("stime"))
            {
                //LivelloAmbiente, CoeffAlfa, Servizi, Verde e Parcheggi sono aggiunti temporaneamente
                hide.AddRange(new string[] { "Servizi", "Verde", "Parcheggi", "LivelloAmbiente", "CoeffAlfa" });

            }

            return hide.ToArray();
        }

        public override csiRifInfo getRif()
        {
            return getChildRif();
        }

        /// <summary>
        /// Reloads coords and anchors the reference at the first vertex with z = 0; null outline
        /// gives a null reference.
        /// </summary>
        public override csiRifInfo getChildRif()
        {
            coords = loadCoords(0);
            if (coords == null) return null;
            // The remaining arguments are passed as fixed values 0, 1, 0 for every territory.
            csiRifInfo ri = new csiRifInfo(coords[0].x, coords[0].y, 0, 1, 0);
            return ri;
        }

        /// <summary>
        /// Offsets x and y from the first vertex, then samples the terrain with the full (non-fast)
        /// getZ to give the reference a real height.
        /// </summary>
        public override csiRifInfo getChildRif(double x, double y)
        {
            coords = loadCoords(0);
            double z = getZ(getX(0) + x, getY(0) + y, uSdM.m, false);
            csiRifInfo ri = new csiRifInfo(coords[0].x, coords[0].y, z, 1, 0);
            return ri;
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] {
                "Definisci area"
            };
        }

        /// <summary>
        /// Only "Terreno" opens a picker limited to the "Terreni" category; a cancelled pick
        /// returns an empty string, and any other variable gets its value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Terreno"))
            {
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Terreni'", true);
                if (tipo != null) return tipo.getVarS("Nome");
                return "";
            }
            return value;
        }

        /// <summary>
        /// Only draw mode 0 has view modes; the profile view is added for the EI application with
        /// the profile flag, or for SS with a "prffgn" or "prfacq" model.
        /// </summary>
        public override List<String> getViewMode(int drawmode)
        {
            List<String> names = new List<String>();
            if (drawmode == 0)
            {
                names.Add("Modello");
                if ((csiTaskManager.isEI() && csiTaskManager.app.getFlag("Profili longitudinali"))
                    || (csiTaskManager.isSS() && (getExt().Equals("prffgn") || getExt().Equals("prfacq"))))
                    names.Add("Definizione profili");
            }
            return names;
        }

        public bool includiInTavola()
        {
            return false;
        }

        /// <summary>
        /// The first call creates the shared data seeded with the current municipality; later calls
        /// clear template so setWizardData does not copy the previous template again.
        /// </summary>
        public override object getWizardData()
        {
            if (_data == null)
            {
                _data = new csiWizardDataTerrain(component);
                _data.Comune = Comune;
            }
            else
            {
                _data.template = "";
            }
            return _data;
        }

        /// <summary>
        /// Applies the wizard result: site or own municipality, control points, DWG template,
        /// surface files, groundwater, density and soil type, and for online maps reloads the whole
        /// project.
        /// </summary>
        public override void setWizardData(object data)
        {
            _data = (csiWizardDataTerrain)data;

            //Dati sito
            csiSito st = (csiSito)component.getObject(255, 1);
            // Mirrors the Comune getter: the site object wins when present, otherwise the value is
            // stored on this object.
            if (st != null) st.Comune = _data.Comune;      
            else setVar("Comune", _data.Comune);

            //Dati territorio
            csiComune cm = (csiComune)component.getObject(108, "Nome", _data.Comune);
            // For offline maps the four corners typed in the wizard replace all current control
            // points, so _data.coords needs at least four entries; online maps keep the table for
            // the reload below.
            if (!_data.bMapOnline)
            {
                // rimuove i dati della georeferenziazione prima di riempirla di nuovo
                component.clearData(569);

                //Dati georeferenziazione
                csiGeoControlPoint.add(component, "P1", new point3D(_data.coords[0].x, _data.coords[0].y, _data.coords[0].z));
                csiGeoControlPoint.add(component, "P2", new point3D(_data.coords[1].x, _data.coords[1].y, _data.coords[1].z));
                csiGeoControlPoint.add(component, "P3", new point3D(_data.coords[2].x, _data.coords[2].y, _data.coords[2].z));
                csiGeoControlPoint.add(component, "P4", new point3D(_data.coords[3].x, _data.coords[3].y, _data.coords[3].z));
            }

            //Dati DWG
            String s = getViewName(new csiDrawMode());
            // The template is copied over the view DWG only when a template path is set and
            // exists, replacing any existing drawing.
            if (!_data.template.Equals("") && File.Exists(_data.template) && !s.Equals(""))
                File.Copy(_data.template, s, true);
            
            //Dati superficie (texture, DEM)
            raster = _data.raster;
            // These land in static fields, so they apply to every territory instance, not only
            // this one.
            rasterWorld = _data.rasterWorld;
            dem = _data.dem;
            demWorld = _data.demWorld;
            Falda = _data.bFalda;
            Zw = _data.Zw;
            // Goes through the dAb setter, so Abitanti is recomputed from the current area as
            // well.
            dAb = _data.dAb;
            Terreno = _data.terreno;

            // Saves first so the wizard changes survive, then closes and reopens the same file;
            // this object's component is closed afterwards, so nothing may run on it after this
            // block.
            if (_data.bMapOnline) //se bisogna impostare i punti GCP rigenero il progetto
            {
                String fn = component.getActiveFileName(0);
                component.Save();
                component.Close();
                csiTaskManager.OpenCsiComponent(this, fn, false, false);
            }
        }

        //ritorna array di punti 3D. Il 4° e l'ultimo punto sono uguali
        public override point3D[] loadCoords(int drawmode)
        {
            point3D[] coords = csiGeoreferenziazione.getCoords(component, drawmode);
            return coords;
        }

        //bisogna salvare 5 punti con l'ultimo ripetuto. Riferito o al GCP o al GIS
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Delegates storage to the georeferencing layer and immediately reloads, so coords
            // holds the stored form rather than the array passed in.
            csiGeoreferenziazione.setCoords(component, coords, drawmode);
            this.coords = loadCoords(drawmode);
        }

        /// <summary>
        /// View modes are enabled only for "epanet" models.
        /// </summary>
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return getExt().Equals("epanet");
        }

        /// <summary>
        /// In draw mode 10 surveys are hidden; profiles in ".fgn" models depend on the FGN.5 or
        /// FGN.6 flags, and everything else is enabled.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (mode.drawmode == 10)
            {
                if (child == "Sondaggio") return false;
            }
            if (child.Equals("Profilo") && component.getModelExt().StartsWith(".fgn"))
                return component.app.getFlag("FGN.5") || component.app.getFlag("FGN.6");
            return true;
        }

        /// <summary>
        /// Draw mode 10 allows only "Proprietà"; in every other mode the result is true whatever
        /// the list check finds.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (mode.drawmode == 10)
            {
                if (title == "Proprietà") return true;
                else return false;
            }
            if (ExtStrings.existsString(title, getNewObjectList(mode.drawmode))) return true;
            return true;
        }

        /// <summary>
        /// Rebuilt on each call, so the set of commands follows the current model extension and
        /// application flags; titles are dictionary keys and must stay distinct.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            String ext = component.getModelExt();
            Dictionary<String, csiActionCommand> actions = new Dictionary<String, csiActionCommand>();
            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = 112;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Wizard";
            action.icon = 446;
            action.bCADView = true;
            // Wizard, Proprietà and Disegna are added unconditionally, so the first three entries
            // are the same in every model.
            actions.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 6;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Proprietà";
            action.icon = 14;
            action.bCADView = true;
            action.bDataListView = true;
            actions.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 5;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Disegna";
            action.icon = 1058;
            action.bDataEditView = true;
            actions.Add(action.title, action);

            if (getExt().Equals("epanet") || getExt().Equals("swmm"))
            {
                action = new csiActionCommand(component, this);
                action.cmd = 17;
                action.cmd_cad = 11; //seleziona e disegna profilo
                action.ot_type = csiType();
                action.objID = ID;
                action.icon = 328;
                // action = Count + 1 numbers conditional entries by position: after the three
                // fixed entries, "Definisci Profilo" gets 4.
                action.action = actions.Count + 1;
                action.title = "Definisci Profilo";
                action.bCADView = true;
                action.bDataTreeView = false;
                actions.Add(action.title, action);
            }

            if (csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component))
            {
                action = new csiActionCommand(component, this);
                action.cmd = 150;
                action.ot_type = csiType();
                action.objID = ID;
                action.icon = 457;
                action.title = "Mappa";
                actions.Add(action.title, action);
            }

            if (getExt().Equals("acq") || getExt().Equals("fgn"))
            {
                action = new csiActionCommand(component, this);
                action.cmd = 17;
                action.cmd_cad = 35;
                // In an "acq" model without map, Quota elementi gets action 4, and "Genera punti
                // casuali" reuses Count + 1 = 5 as its cmd with bSend2obj set.
                action.action = actions.Count + 1;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Quota elementi";
                action.bRefreshView = true;
                action.bCADView = true;
                action.icon = 1078;
                action.bDataTreeView = false;
                actions.Add(action.title, action);

                action = new csiActionCommand(component, this);
                action.cmd = actions.Count + 1;
                action.bSend2obj = true;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Genera punti casuali";
                action.bRefreshView = true;
                action.bCADView = true;
                action.icon = 1163;
                action.bDataTreeView = false;
                actions.Add(action.title, action);
            }

            if (ext.Contains("dtm") || csiTaskManager.isEI())
            {
                action = new csiActionCommand(component, this);
                action.cmd = 6;
                action.ot_type = 256;
                action.objID = 0;
                action.title = "DTM";
                action.icon = 454;
                action.bDataEditView = true;
                action.bCADView = true;
                actions.Add(action.title, action);
                
            }
            // The component may add topographic commands here, which shifts the Count + 1 numbers
            // of every entry added after this call.
            component.checkTopoCommands(this, actions);

            if (csiTaskManager.isEI() && (getExt().Equals("acq") || getExt().Equals("fgn")))
            {
                action = new csiActionCommand(component, this);
                action.cmd = 17;
                action.cmd_cad = 36;
                action.action = actions.Count + 1;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Abitanti";
                action.bRefreshView = true;
                action.bCADView = true;
                action.icon = 1114;
                action.bDataTreeView = false;
                actions.Add(action.title, action);
            }
            
            
            // "Terreno" sends x;y through param3 to ExecuteAction, which reports the soil layer at
            // that point.
            action = new csiActionCommand(component, this);
            action.cmd = 17;
            action.cmd_cad = 4; //topografico
            action.action = actions.Count + 1;
            action.icon = 1074;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Terreno";
            action.bDataTreeView = false;
            actions.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 6;
            action.ot_type = 257;
            action.objID = 0;
            action.title = "Georeferenziazione";
            action.icon = 457;
            action.bDataEditView = true;
            action.bCADView = true;
            action.bDataTreeView = false;
            actions.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 17;
            action.cmd_cad = 22; //comando per la riconfigurazione
            action.action = actions.Count + 1;
            action.bCADView = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Riconfigura";
            action.icon = 443;
            actions.Add(action.title,action);

            if (csiTaskManager.isEI() && (getExt().Equals("fgn") || getExt().Equals("def")))
            {
                action = new csiActionCommand(component, this);
                action.cmd = 6;
                action.ot_type = 3122;
                action.title = "Legge pioggia";
                action.icon = 1180;
                action.bDataEditView = true;
                action.bCADView = true;
                action.bDataTreeView = false;
                actions.Add(action.title, action);

            }
            return actions;
        }

        

        /// <summary>
        /// Maps the numeric action back to a title via getCommandKey over a freshly built command
        /// list, then dispatches on that title; unmatched keys go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            if (Log.bActive)
            {
                Log.add("->csiAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|" + param1.ToString() + "|" + param2.ToString() + "|" + param3 + ")");
                Log.add("key=" + key);
            }
            // Action 1 is tested before the key, so it always resets the characteristic data
            // whatever title it maps to.
            if (action == 1)
            {
                setDatiCaratteristici();
                return true; 
            }
            else if (key.StartsWith("Riconfigura"))
            {
                // Expects "xmin;ymin;xmax;ymax"; any other count of non-empty parts leaves the
                // outline unchanged but still reports success.
                String[] ss = param3.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (ss != null)
                    if (ss.Length == 4)
                    {
                        // Rebuilds the four control points at height 0; a sender that is not a CAD
                        // view makes the cast throw and the redraw is skipped silently.
                        setDim(Convert.ToDouble(ss[0]), Convert.ToDouble(ss[1]), Convert.ToDouble(ss[2]), Convert.ToDouble(ss[3]), 0);
                        try { redraw(((IEdsCADView)sender).getCsiDrawMode()); }
                        catch { }
                    }
                return true;
            }
            else if (key.Contains("Abitanti"))
            {
                if (!param3.Equals(""))
                {
                    double S = ExtConvert.ToDouble(param3);
                    // param3 is an area in m²: with dAb = 300 ab/kmq and S = 50,000 m², 300 /
                    // 1,000,000 × 50,000 = 15 inhabitants, truncated not rounded.
                    int na = (int)Math.Truncate(dAb / 1000000 * S);
                    string s = "S: " + S.ToString("0.##") + " mq\r\nAbitanti: " + na.ToString();
                    csiActionCommand.ShowMessage(component, this, s);
                }
                return true;
            }
            else if(key.Contains("casuali"))
            {
                // Asks for count and height range; an empty answer to any prompt cancels without
                // generating anything.
                String sn = csiActionCommand.getInputNumber(component, this, "Numero di punti", "[1;1000]", "100", 250);
                String szmin = csiActionCommand.getInputNumber(component, this, "Quota minima", "", "0", 250);
                String szmax = csiActionCommand.getInputNumber(component, this, "Quota massima", "", "100", 250);
                if(!sn.Equals("") && !szmin.Equals("") && !szmax.Equals(""))
                {
                    try
                    {
                        // Convert.ToInt16 throws above 32767, and that or a non-numeric entry ends
                        // in the "Impossibile generare i punti" message.
                        int N = Convert.ToInt16(sn);
                        double zmin = Convert.ToDouble(szmin);
                        double zmax = Convert.ToDouble(szmax);
                        generaPunti(N, zmin, zmax, 523);
                        ((IEdsView)sender).RefreshView();
                    }
                    catch
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile generare i punti");
                    }
                }
                return true;
            }
            else if (key.Equals("Disegna profilo"))
            {
                return true;
            }
            else if (key.Equals("Definisci Profilo"))
            {
                csiProfilo prof = csiProfilo.add(component, 7, "", param3);
                if (prof != null)
                    csiActionCommand.ShowMessage(component, this, "Profilo <" + prof.Nome + "> creato con successo");
                return true;
            }
            else if (key.Equals("Esporta modello"))
            {
                String fn = csiActionCommand.SaveFileDialog(component, this, key, "File modello|*.ter");
                if (!fn.Equals(""))
                {
                    // Writes a document whose root element is "Territorio", with the component's
                    // export of type 459 inside it.
                    XmlWriter writer = XmlWriter.Create(fn);
                    writer.WriteStartDocument();
                    exportModel(writer, "");
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();
                    csiActionCommand.ShowMessage(component, this, "Esportazione effettuata con successo");
                }
                return true;
            }
            else if (key.Equals("Sondaggio"))
            {
                // With survey rows present their list editor opens; otherwise, when a soil type is
                // set and found in the typology catalogue, the command switches to that type's
                // editor.
                if (component.getDataCount(175) > 0)
                    csiActionCommand.ShowListEditor(component, this, 175, "Sondaggi", false);
                else if(!Terreno.Equals(""))
                {
                    if (component.cmpTipologie != null)
                    {
                        csiTipo tipo = component.cmpTipologie.getTipo("Terreni", Terreno);
                        if (tipo != null)
                        {
                            csiActionCommand cmd = new csiActionCommand(tipo.component, this, 30, 262, tipo.ID);
                            component.switchCommand(cmd);
                            return true;
                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Terreno"))
            {
                if (!param3.Equals(""))
                {
                    // param3 is "x;y"; the stratum lookup uses the point's z as built from two
                    // coordinates, and a null result shows nothing.
                    String[] ss = param3.Split(new char[] { ';' });
                    if (ss != null)
                        if (ss.Length == 2)
                        {
                            point3D P = new point3D(Convert.ToDouble(ss[0]), Convert.ToDouble(ss[1]));

                            //verifica gli attributi del terreno in P
                            StratoTerreno st = getStratoTerreno(P.x, P.y, P.z);
                            if (st != null)
                            {
                                String s = "";
                                s += st.descrizione + "\n";
                                s += "spessore=" + st.s.ToString() + "\n";
                                s += "gamma=" + st.gamma.ToString() + "\n";
                                s += "phi=" + st.fi.ToString() + "\n";
                                s += "c=" + st.c.ToString() + "\n";
                                csiActionCommand.ShowMessage(component, sender, s);
                            }
                        }

                }
                return true;
            }
            else if(key.Equals("Salva file territorio"))
            {
                // The .terrain file is written next to the project file, same name with the
                // extension changed.
                String fn = component.getActiveFileName(0);
                fn = System.IO.Path.ChangeExtension(fn, ".terrain");
                if(saveTerraIn(fn, ""))
                    csiActionCommand.ShowMessage(component, this, "Territorio salvato nel file: " + fn);
                else
                    csiActionCommand.ShowMessage(component, this, "Impossibile creare il file: " + fn);
                return true;
            }
            else if(key.Equals("Carica file territorio"))
            {
                String fn = csiActionCommand.OpenFileDialog(component, this, "Carica territorio", getFilterImportData(0), "");
                if(!fn.Equals(""))
                {
                    bool b = false;
                    // Chooses the reader by extension; any other extension leaves b false and
                    // shows the failure message.
                    if (fn.EndsWith(".terrain"))
                        b = loadTerraIn(fn, "");
                    else if (fn.EndsWith(".txt") || fn.EndsWith(".csv") || fn.EndsWith(".dat"))
                        b = loadExternalData(fn);
                    if (b) csiActionCommand.ShowMessage(component, this, "Territorio caricato con successo");
                    else csiActionCommand.ShowMessage(component, this, "Impossibile caricare il territorio");
                }
                return true;
            }
            else if (key.Equals("Trilaterazione da lati misurati"))
            {
                return true;
            }
            else if (action == 99)
            {
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// Saves the site, territory, topographic point and survey tables into one XML file; the
        /// last two are optional and skipped when the component has no such table.
        /// </summary>
        public bool saveTerraIn(String filename, String filter)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable dtTerr = component.getDataTable(255);
            DataTable dtDatiTerr = component.getDataTable(csiType());
            DataTable dtPunti = component.getDataTable(523);
            DataTable dtSondaggi = component.getDataTable(175);

            // Each WriteXml call emits its own dataset wrapper element, so the raw file is several
            // top-level elements and not a single XML document.
            StreamWriter sw = new StreamWriter(filename);
            dtTerr.WriteXml(sw);
            dtDatiTerr.WriteXml(sw);
            if (!Object.Equals(dtPunti, null)) dtPunti.WriteXml(sw);
            if (!Object.Equals(dtSondaggi, null)) dtSondaggi.WriteXml(sw);
            sw.Close();

            //eliminare tag nel file .terrain
            StreamReader sr = new StreamReader(filename);
            String allTxt = sr.ReadToEnd();
            sr.Close();
            // Strips every opening, closing and empty dataset tag, e.g.
            // <DSName>...</DSName><DSName>...</DSName> becomes the bare table rows.
            allTxt = allTxt.Replace("<" + ds.DataSetName + ">", "");
            allTxt = allTxt.Replace("</" + ds.DataSetName + ">", "");
            allTxt = allTxt.Replace("<" + ds.DataSetName + " />", ""); //vuoto
            // Wraps the concatenated rows under one TerrainModDataSet root so loadTerraIn can read
            // the file as a single document.
            allTxt = allTxt.Insert(0, "<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<TerrainModDataSet>");
            allTxt += "</TerrainModDataSet>";
            sw = new StreamWriter(filename);
            sw.Write(allTxt);
            sw.Close();

            return true;
        }

        /// <summary>
        /// Reads back the four tables written by saveTerraIn from one file; returns true unless an
        /// exception escapes.
        /// </summary>
        public bool loadTerraIn(String filename, String filter)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable dtTerr = component.getDataTable(255);
            DataTable dtDatiTerr = component.getDataTable(csiType());
            DataTable dtPunti = component.getDataTable(523);
            DataTable dtSondaggi = component.getDataTable(175);

            // Clearing first makes the file replace the current rows instead of appending to them.
            dtTerr.Clear();
            dtDatiTerr.Clear();
            dtPunti.Clear();
            dtSondaggi.Clear();

            // Each table reads the same file and takes the rows matching its own table name.
            dtTerr.ReadXml(filename);
            dtDatiTerr.ReadXml(filename);
            dtPunti.ReadXml(filename);
            dtSondaggi.ReadXml(filename);
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File terrain|*.terrain|File territorio|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// Reads "Name=Value" lines; blank lines and lines starting with '#' are skipped, and only
        /// "Comune" changes the object's data.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;
            System.IO.FileInfo f = new System.IO.FileInfo(filename);
            long len = f.Length;
            StreamReader sr = new StreamReader(filename);
            double Xo = 0;
            double Yo = 0;
            double B = 0;
            double H = 0;
            String s = sr.ReadLine();
            int nLines = 0;
            while (!Object.Equals(s, null))
            {
                // The empty check comes first so s[0] is never read on an empty line.
                if (s.Equals("") || s[0] == '#')
                {
                    s = sr.ReadLine(); continue;
                }
                // Empty parts are dropped, so "Comune=" yields one part and is ignored, and a
                // value containing '=' yields three parts and is ignored too.
                String[] ss = s.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                if (ss.Length == 2)
                {
                    String varName = ss[0];
                    String value = ss[1];
                    if (varName.Equals("Comune")) setVar("Comune", value);
                    else if (varName.Equals("Xo")) Xo = Convert.ToDouble(value);
                    else if (varName.Equals("Yo")) Yo = Convert.ToDouble(value);
                    else if (varName.Equals("B")) B = Convert.ToDouble(value);
                    else if (varName.Equals("H")) H = Convert.ToDouble(value);

                    nLines++;
                }

                s = sr.ReadLine();
            }
            sr.Close();
            return true;
        }

        /// <summary>
        /// Wraps the component's export of type 459 in an element named after this object.
        /// </summary>
        public override void exportModel(XmlWriter writer, string format)
        {
            writer.WriteStartElement(objectName());
            component.exportModel(writer, format, 459);
            writer.WriteEndElement();
        }

        /// <summary>
        /// viewmode is 1-based: 1 gives the first name, and 0 or a value past the end falls back to
        /// the first name.
        /// </summary>
        public String getViewModeLabel(csiDrawMode mode)
        {
            List<String> names = getViewMode(mode.drawmode);
            if (names == null || names.Count == 0) return "";
            if (mode.viewmode > 0 && mode.viewmode <= names.Count)
                return names[mode.viewmode - 1];
            return names[0];
        }

        public bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        /// <summary>
        /// Converts the "Limiti" triples into the four control points; fewer than nine values, or a
        /// count other than four points, leaves georeferencing unchanged.
        /// </summary>
        public void trasformTerritorio() //trasforma da .tmod
        {
            String s = getVarS("Limiti");
            if (s == null || s.Equals("")) return;
            String[] ss = s.Split(new char[] { ';' });
            // Nine values is the minimum for three points; twelve values give the four points
            // needed below.
            if (ss.Length < 9) return;

            point3D[] P = new point3D[ss.Length / 3];
            for (int i = 1, j = 1; i <= ss.Length; i += 3, j++)
                P[j - 1] = new point3D(Convert.ToDouble(ss[i - 1]), Convert.ToDouble(ss[i]), Convert.ToDouble(ss[i + 1]));
            if (P != null)
            {
                // Each point goes through toScale(0.01) and has its z divided by 100 before
                // replacing the current control points.
                if (P.Length == 4)
                {
                    for (int i = 1; i <= P.Length; i++)
                    {
                        P[i - 1] = P[i - 1].toScale(0.01);
                        P[i - 1].z /= 100; //trasformazione del territorio
                    }

                    // rimozione dell'attuale georeferenziazione
                    component.clearData(569);

                    // Same P1 to P4 order as setDim and setWizardData, so corner indexes keep
                    // their meaning for onChangeDrawParameter.
                    csiGeoControlPoint.add(component, "P1", new point3D(P[0].x, P[0].y, P[0].z));
                    csiGeoControlPoint.add(component, "P2", new point3D(P[1].x, P[1].y, P[1].z));
                    csiGeoControlPoint.add(component, "P3", new point3D(P[2].x, P[2].y, P[2].z));
                    csiGeoControlPoint.add(component, "P4", new point3D(P[3].x, P[3].y, P[3].z));
                }
            }
        }

        public string getShapeType()
        {
            return "Rettangolare";
        }
        public string getShapesType()
        {
            return "Rettangolare";
        }

        public uSdM_L getUnit()
        {
            return uSdM_L.m;
        }

        public bool bViewOrigin() //indica se bisogna vedere l'origine
        {
            return true;
        }

        public csiGeoreferenziazione getGeoreferenziazione()
        {
            return (csiGeoreferenziazione)component.getObject(257, 1);
        }

        /// <summary>
        /// Area of the outline in m² from geometry.calcArea; Superficie and getNumAbitanti convert
        /// it to km².
        /// </summary>
        public virtual double getSuperficie()
        {
            return geometry.calcArea(loadCoords(0), 0.01);
        }

        //==========================================================
        //    GENERAZIONE PUNTI
        //==========================================================
        public void createPoints() //metodo per generazione punti tramite pacchetto cad
        {
            // dx and dy are added to every collected point; at 0 they leave coordinates unchanged.
            double dx = 0;
            double dy = 0;

            //lista punti territorio A
            if (dtm != null && !dtm.SorgentePunti.Equals("Da rilievo")) return;
            // The DTM source check above returns before this clear, so a non-survey source keeps
            // the previous shared point list.
            points.Clear();
            coords = loadCoords(0);
            
            // Seeds the DTM range with the first vertex height so later update calls widen it from
            // a real value.
            if(coords!=null && dtm !=null)
            {
                dtm.setVar("Zmin", coords[0].z);
                dtm.setVar("Zmax", coords[0].z);
            }

            //definisco quotatura
            if (coords != null)
                for (int i = 1; i <= coords.Length; i++)
                {
                    point3D P = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
                    points.Add(P);
                }

            //aggiunge i punti definiti sul dtm
            csiDataRow[] rs = component.getCsiDataRows(523);
            // Topographic points (type 523) are added with their stored X, Y, Z and each one
            // updates the DTM range.
            if (rs != null)
                if (rs.Length > 0)
                {
                    for (int i = 1; i <= rs.Length; i++)
                    {
                        point3D P = new point3D(rs[i - 1].getD("X"), rs[i - 1].getD("Y"), rs[i - 1].getD("Z"));
                        P.x += dx;
                        P.y += dy;
                        points.Add(P);
                        if (dtm != null) dtm.update(P);
                    }
                }

            // Every vertex of each type-611 object gets that object's single Z, so the whole
            // polyline sits at one height.
            csiObject[] objs = component.getObjects(611);
            if(objs!=null)
                if(objs.Length>0)
                {
                    for(int i=1; i<=objs.Length; i++)
                    {
                        point3D[] pp = objs[i - 1].loadCoords(0);
                        if(pp!=null)
                        {
                            for(int j=1; j<=pp.Length; j++)
                            {
                                point3D P = new point3D(pp[j - 1].x, pp[j - 1].y, objs[i - 1].getVarD("Z"));
                                P.x += dx;
                                P.y += dy;
                                points.Add(P);
                                if (dtm != null) dtm.update(P);
                            }
                        }
                    }
                }
        }

        //==========================================================
        //    DATI CARATTERISTICI
        //==========================================================
        public void setDatiCaratteristici()
        {
            // Goes through the property setters, so Quota = 0 also flattens every saved vertex to
            // height 0 and Ambiente is kept only because "urbano" is in the list.
            Ambiente = "urbano";
            Quota = 0;
            Tmin = -10;
            Tmax = 30;
        }

        //==========================================================
        //    QUOTA A COORDINATE GENERICHE
        //==========================================================
        public double interpolaZ(double x, double y, uSdM u)
        {
            // Centimetre input is scaled to metres; every other unit is used as given.
            if (u == uSdM.cm) // possibilità di cambiar coordinate,da metri a centimetri
            {
                x = x / 100;
                y = y / 100;
            }

            // n is the minimum count of points inside the search radius; R starts at 10 and
            // doubles until that count is met.
            int n = 2; //numero minimo di punti per effettuare l'estrapolazione

            int nn = 0;//contatore che mi dice quanti punti interpolare
            double R = 10; //raggio di interpolazione per estrapolare la quota
            double d = 0;// = getDist(...)
            double se = 0;//sommatoria degli z
            point3D P = new point3D(x, y, 0); //punto di riferimento per estrapolazione cioè quello dove devo estrapolare quota


            // An empty list is rebuilt once; if it is still empty, se / d below is 0 / 0 and the
            // result is NaN.
            if (points.Count == 0) createPoints();
            // With four points or fewer every point is weighted by 1 / distance, which covers a
            // bare outline without survey points.
            if (points.Count <= 4)
            {
                se = 0;
                d = 0;
                for (int i = 1; i <= points.Count; i++)
                {
                    double Dist = geometry.getDist(points[i - 1], P, true);
                    // A point within 0.001 returns its own height, which also avoids dividing by a
                    // zero distance.
                    if (Math.Abs(Dist) < 0.001) return points[i - 1].z;

                    se += points[i - 1].z / Dist;
                    d += 1 / Dist;
                }

                // Example: z 10 at distance 1 and z 20 at distance 3 give se = 10 + 6.67 = 16.67
                // and d = 1.33, so z = 12.5.
                P.z = se / d;
            }
            else
            {
                // Example: nearest points at 15 and 30 m find 0 inside R = 10, 1 inside 20 and 2
                // inside 40, so the weighted mean uses R = 40.
                while (nn < n) //finchè numero di punti nel raggio fissato è <n devo far cosiderare parte dei punti anche un raggio maggiore
                {
                    nn = 0; // lo azzero qua perchè il test lo devo fare solo quando passo a raggio maggiore
                    se = 0;
                    d = 0;

                    for (int i = 1; i <= points.Count; i++)
                    {
                        double Dist = geometry.getDist(points[i - 1], P, true);
                        if (Math.Abs(Dist) < 0.001) return points[i - 1].z;

                        // Only points inside the current radius add to the sums; the counters
                        // restart on each pass, so each doubling recounts from scratch.
                        if (Dist <= R)
                        {
                            se += points[i - 1].z / Dist;
                            d += 1 / Dist;
                            nn++;
                        }

                    }

                    if (nn >= n)
                    {
                        P.z = se / d;
                        break;
                    }

                    //se ciclo non ha finito la interpolazione raddoppio il raggio e riprovo
                    R *= 2;
                }
            }
            //creo punto con quota estrapolata

            return P.z;
        }

        public double interpolaFalda(double x, double y)
        {
            int n = 2; //numero minimo di punti per effettuare l'estrapolazione
            int nn = 0;//contatore che mi dice quanti punti interpolare
            double R = 10; //raggio di interpolazione per estrapolare la quota
            double d = 0;// = getDist(...)
            double se = 0;//sommatoria degli z
            double ii = 0;
            point3D P = new point3D(x, y, 0); //punto di riferimento per estrapolazione cioè quello dove devo estrapolare quota
            P.z = 0;

            if (!Object.Equals(component.getObject(459), null))
            {
                csiDataRow[] rs = component.getCsiDataRows(459);

                if (rs != null)
                {
                    while (R < d)
                    {
                        nn = 0; // lo azzero qua perchè il test lo devo fare solo quando passo a raggio maggiore
                        ii = 0;
                        se = 0;

                        for (int i = 1; i <= rs.Length; i++)
                        {
                            point3D R1 = new point3D(rs[i - 1].getD("X"), rs[i - 1].getD("Y"), rs[i - 1].getD("falda"));
                            d = geometry.getDist(R1, P, true);

                            if (d <= R)
                            {
                                se += R1.z / d;
                                ii += 1 / d;
                                nn++;
                            }
                        }

                        if (nn >= n)
                        {
                            P.z = se / ii;
                            break;
                        }

                        //se ciclo non ha finito la interpolazione raddoppio il raggio e riprovo
                        R *= 2;
                    }
                }
            }
            return P.z;
        }

        //==========================================================
        //    QUOTA
        //==========================================================
        //quota elementi
        public void quotaElementi(string elementi, bool bCheckExist, int ot_type)
        {
            // Splits a ';' list of object links and heights each resolved object; a null or empty
            // string does nothing.
            if (Object.Equals(elementi, null) || elementi.Equals("")) return;
            string[] ss = elementi.Split(new char[] { ';' });
            if (!Object.Equals(ss, null))
                if (ss.Length > 0)
                {
                    foreach (string es in ss)
                        quotaElemento(csiObjectLink.getCsiObject(component, es), bCheckExist, ot_type);
                }
        }

        /// <summary>
        /// Handles only strict subclasses of csiProduct and returns false for anything else;
        /// ot_type selects what is created.
        /// </summary>
        public bool quotaElemento(csiObject obj, bool bCheckExist, int ot_type)
        {
            if (obj.GetType().IsSubclassOf(typeof(csiProduct)))
            {
                csiProduct product = (csiProduct)obj;
                product.coords = product.loadCoords(0);
                // For ot_type 523 each vertex gets the terrain height and becomes a new
                // topographic point; other ot_type values add nothing yet still return true.
                for (int i = 1; i <= product.coords.Length; i++)
                    if (ot_type == 523)
                    {
                        point3D Pcst = product.coords[i - 1];
                        Pcst.z = getZ(Pcst.x, Pcst.y, uSdM.m, false);
                        csiPuntoTopografico.add(component, "", Pcst);
                    }
                return true;
            }
            return false;
        }

        public StratoTerreno[] getColonnaStratigrafica(double x, double y)
        {
            return null;
        }

        /// <summary>
        /// Returns the stratum of the survey nearest to (x, y, z) when surveys exist, otherwise one
        /// built from the territory's soil type.
        /// </summary>
        public StratoTerreno getStratoTerreno(double x, double y, double z)
        {
            double X0 = getX(0);
            double Y0 = getY(0);
            double Z0 = getZ(0);

            //prima vede se ci sono sondaggi e se ce ne sono restituisce il terreno corrispondente al sondaggio
            if (component.getDataCount(175) > 0)
            {
                //cerca il sondaggio più vicino e restituisce il suo 
                csiObject[] ps = component.getObjects(175);

                if (ps != null)
                    if (ps.Length != 0)
                    {
                        // Linear nearest search by 3D distance, starting from the first survey; on
                        // equal distances the earlier survey is kept.
                        csiObject P0 = ps[0];
                        point3D F = new point3D(x, y, z);
                        // Survey coordinates are relative to the territory's first vertex, so the
                        // origin is added before measuring.
                        point3D F0 = new point3D(getX(0) + P0.getVarD("X"), getY(0) + P0.getVarD("Y"), getZ(0) + P0.getVarD("Z"));
                        double d = geometry.getDist(F, F0, true);
                        for (int i = 2; i <= ps.Length; i++)
                        {
                            F0 = new point3D(getX(0) + ps[i - 1].getVarD("X"), getY(0) + ps[i - 1].getVarD("Y"), getZ(0) + ps[i - 1].getVarD("Z"));
                            double d1 = geometry.getDist(F, F0, true);
                            if (d1 < d)
                            {
                                d = d1;
                                P0 = ps[i - 1];
                            }
                        }

                        //cerca il terreno corrispondente al sondaggio
                        csiStratoTerreno sd = (csiStratoTerreno)component.getObject(134, "Sondaggio", P0.getVarS("Nome"));
                        // When no type-134 stratum names the nearest survey, the search falls
                        // through to the single-soil result below.
                        if (sd != null)
                        {
                            csiTipo ti = component.getTipo("Terreni", sd.Terreno);
                            string sDescrizione = "terreno";
                            string sTerreno = "";
                            if (ti != null)
                            {
                                sTerreno = ti.Nome;
                                sDescrizione = ti.Descrizione;
                            }

                            // Without a matching soil type the stratum is named "terreno" with an
                            // empty nome but still takes thickness, water depth and strength
                            // values from the survey stratum.
                            StratoTerreno st1 = new StratoTerreno(sDescrizione, sd.s, sd.hf, sd.gamma, sd.fi, sd.delta, 0, 1);
                            
                            st1.nome = sTerreno;
                            return st1;
                        }

                    }

            }

            //se non ci sono sondaggi restituisce il terreno unico del territorio
            StratoTerreno st;
            // The single-soil fallback uses a 100 m layer with unit weight from the type's "ps"
            // parameter and a fixed 30° friction angle; an unknown type gives a "Generico" layer
            // with 1.8.
            if (!Object.Equals(Terreno, null))
            {
                csiTipo ti = component.getTipo("Terreni", Terreno);
                if (ti != null)
                {
                    st = new StratoTerreno(ti.Descrizione, 100.0, 100.0, (double)ti.getParameter("ps"), 0, 0, 1);
                    st.fi = 30;
                    return st;
                }
                st = new StratoTerreno("Generico", 100.0, 100.0, 1.8, 0, 0, 1);
                st.fi = 30;
                return st;
            }
            st = new StratoTerreno("Generico", 100.0, 100.0, 1.8, 0, 0, 1);
            st.fi = 30;

            return st;
        }

        /// <summary>
        /// Adds N topographic points with uniformly random positions and heights; a new Random per
        /// call means results differ each time.
        /// </summary>
        public void generaPunti(int N, double zmin, double zmax, int ot_type)
        {
            Random rnd = new Random();
            for (int p = 1; p <= N; p++)
            {
                double x = rnd.NextDouble() * Larghezza;
                double y = rnd.NextDouble() * Lunghezza;
                // Height is uniform in [zmin, zmax): with 0 and 100, a draw of 0.37 gives z = 37.
                double z = zmin + rnd.NextDouble() * (zmax - zmin);
                point3D P = new point3D(x, y, z);
                csiPuntoTopografico.add(component, "", P);
            }
        }

        public double getSuperficie0(String Tipo)
        {
            return getSuperficie();
        }

        //calcolo percentuale di aree tipo impermeabili
        public double getPeso0(string Tipo)
        {
            double s0 = getSuperficie();
            double s = getSuperficie0(Tipo);
            double q = s0;
            double fi = 0;
            double gamma = 0;
            q -= gamma * fi;
            q /= s;

            return getSuperficie();

        }

        //ritorna la popolazione all'interno delle coordinate indicate per una visualizzazione SIT
        //il territorio potrebbe essere tagliato.
        public int getNumAbitanti(point3D[] coords)
        {
            // Counts inhabitants inside an arbitrary polygon, using zone densities where zones
            // overlap it and the territory density elsewhere.
            int np = 0;
            double dr = 1000 * 1000; //conversione da kmq a mq
            double S = geometry.calcArea(coords, 0.01);
            double S0 = 0;
            csiObject[] zones = component.getObjects(514);
            // Without zones it is area × density: 2,000,000 m² / 1,000,000 × 200 = 400
            // inhabitants, rounded.
            if (Object.Equals(zones, null) || zones.Length == 0) np = (int)Math.Round(S / dr * dAb);
            else
            {
                foreach (csiObject obj in zones)
                {
                    csiZonaTerritorio zz = (csiZonaTerritorio)obj;
                    // Zones that do not intersect, or whose intersection area is zero, contribute
                    // nothing.
                    if (!geometry.interseca(coords, zz.loadCoords(0)))
                    {
                        continue;
                    }
                    double S1 = geometry.calc_intersezione(coords, zz.loadCoords(0));
                    if (S1 == 0)
                    {
                        continue;
                    }
                    double p = S1 / S;
                    // Example: a 500,000 m² overlap with zone density 1000 adds 500; zone results
                    // are truncated, not rounded.
                    np += (int)Math.Truncate(S1 / dr * zz.Densità);
                    S0 += S1;
                }

                // The uncovered rest uses dAb: with S = 2,000,000 and 500,000 covered, 1,500,000 /
                // 1,000,000 × 200 adds 300, for 800 in total.
                if (S - S0 > 0) np += (int)Math.Truncate((S - S0) / dr * dAb);
            }
            return np;
        }

        /// <summary>
        /// Collects the vertices of every type-530 object into one array, used as the second point
        /// set for the 2D triangulated surface.
        /// </summary>
        private point3D[] getNoZonePoints()
        {
            List<point3D> pp = new List<point3D>();
            csiObject[] objs = component.getObjects(530);
            if (objs != null)
                if (objs.Length != 0)
                {
                    foreach (csiObject obj2 in objs)
                    {
                        pp.AddRange(((csiProduct)obj2).loadCoords(0));
                    }
                }
            return pp.ToArray();
        }

        /// <summary>
        /// Returns X, Y and Z extents of the outline, or null when there is none.
        /// </summary>
        public double[] getDim()
        {
            if (coords == null) coords = loadCoords(0);
            if (coords == null) return null;
            // The ±1e9 starting values assume every coordinate lies inside that range.
            double xmin = 1000000000;
            double ymin = 1000000000;
            double zmin = 1000000000;
            double xmax = -1000000000;
            double ymax = -1000000000;
            double zmax = -1000000000;

            foreach (point3D P in coords)
            {
                if (P.x < xmin) xmin = P.x;
                if (P.x > xmax) xmax = P.x;
                if (P.y < ymin) ymin = P.y;
                if (P.y > ymax) ymax = P.y;
                if (P.z < zmin) zmin = P.z;
                if (P.z > zmax) zmax = P.z;
            }

            // Example: corners (0,0), (1200,0), (1200,800), (0,800) give {1200, 800, 0}.
            double[] r = new double[3];
            r[0] = (xmax - xmin);
            r[1] = (ymax - ymin);
            r[2] = (zmax - zmin);
            return r;
        }

        /// <summary>
        /// Returns {xmin, ymin, xmax, ymax} for the requested draw mode, with a null mode treated
        /// as mode 0; it also replaces the coords cache.
        /// </summary>
        public override double[] getBounds(csiDrawMode mode)
        {
            if (mode != null)
                coords = loadCoords(mode.drawmode);
            else
                coords = loadCoords(0);
            if (coords == null) return null;
            double xmin = 1000000000;
            double ymin = 1000000000;
            double xmax = -1000000000;
            double ymax = -1000000000;

            foreach (point3D P in coords)
            {
                if (P.x < xmin) xmin = P.x;
                if (P.x > xmax) xmax = P.x;
                if (P.y < ymin) ymin = P.y;
                if (P.y > ymax) ymax = P.y;
            }
            double[] r = new double[4];
            r[0] = xmin;
            r[1] = ymin;
            r[2] = xmax;
            r[3] = ymax;
            return r;
        }

        /// <summary>
        /// These read a fresh copy of the outline and return the first vertex, or 0 when none
        /// exists, without touching the coords field.
        /// </summary>
        public override double getX(int drawmode)
        {
            point3D[] coords = loadCoords(drawmode);
            if (coords == null) return 0;
            return coords[0].x;
        }
        public override double getY(int drawmode)
        {
            point3D[] coords = loadCoords(drawmode);
            if (coords == null) return 0;
            return coords[0].y;
        }

        public double getZ(int drawmode)
        {
            point3D[] coords = loadCoords(drawmode);
            if (coords == null) return 0;
            return coords[0].z;
        }

        /// <summary>
        /// Height lookup in priority order: the active CAD surface, then the triangulated surface,
        /// then inverse-distance interpolation.
        /// </summary>
        public override double getZ(double x, double y, uSdM u, bool bFast = false)
        {
            // With an active CAD view bFast is ignored; a NaN surface value falls back to
            // interpolation.
            if (bUsaTriangolazione && cadView != null) //se c'è l'editor attivo
            {
                double zz = cadView.getZSurface(x, y);
                if (!Double.IsNaN(zz)) return zz;
                return interpolaZ(x, y, u);
            }
            else
            {
                // The triangulated query is skipped in fast mode, as used for cursor labels and
                // references, where only interpolation runs.
                if (bUsaTriangolazione && !bFast) //se c'è la triangolazione attiva
                {
                    double z1 = csiActionCommand.getSurfaceZ(component, this, "TerraIn", x, y);
                    if (!Double.IsNaN(z1)) return z1;
                    return interpolaZ(x, y, u);
                }
                return interpolaZ(x, y, u);
            }
        }

        /// <summary>
        /// Updates the height of an existing topographic point within 0.1 of p, or adds a new one
        /// when none is found.
        /// </summary>
        public void updateZ(point3D p)
        {
            csiPuntoTopografico pt = csiPuntoTopografico.find(component, p, 0.1);
            if (pt != null)
                pt.Z = p.z;
            else
                csiPuntoTopografico.add(component, "", p);
        }

        /// <summary>
        /// First vertex of the outline as x, y and z, each read by a separate loadCoords.
        /// </summary>
        public override point3D getBasePoint()
        {
            return new point3D(this.getX(0), this.getY(0), this.getZ(0));
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            if (req.query.Equals("Definisci area"))
            {
                String s = "";
                IEdsCADView view = req.view as IEdsCADView;
                point3D[] coords = view.selectObjectPolyline("Seleziona una polilinea", false, out s);
            }
            return true;
        }

        /// <summary>
        /// Replaces all control points with an axis-aligned rectangle at one height.
        /// </summary>
        public void setDim(double xmin, double ymin, double xmax, double ymax, double zmedia)
        {
            // rimozione informazioni sulle coordinate prima di riempire
            component.clearData(569);

            // Corners go counter-clockwise from (xmin, ymin); onChangeDrawParameter relies on P2
            // and P3 being the right edge and P3 and P4 the top edge.
            csiGeoControlPoint.add(component, "P1", new point3D(xmin, ymin, zmedia));
            csiGeoControlPoint.add(component, "P2", new point3D(xmax, ymin, zmedia));
            csiGeoControlPoint.add(component, "P3", new point3D(xmax, ymax, zmedia));
            csiGeoControlPoint.add(component, "P4", new point3D(xmin, ymax, zmedia));
        }


        /// <summary>
        /// Stores the picked vertices, 2D when no Z array is given, then syncs the other
        /// representation: mode 10 pushes GIS positions to CAD and mode 0 pushes CAD positions to
        /// GIS only when georeferencing is active.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
                coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    if (Z != null)
                        coords[i - 1] = new point3D(X[i - 1], Y[i - 1], Z[i - 1]);
                    else
                        coords[i - 1] = new point3D(X[i - 1], Y[i - 1]);
                saveCoords(mode.drawmode, coords);

                if (mode.drawmode == 10)
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);
                else if (mode.drawmode == 0 && isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, coords);
            return true;
        }

        /// <summary>
        /// Shifts every vertex by (dx, dy) in place, saves, and keeps the GIS or CAD side in step
        /// as setLocation does.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
                coords = loadCoords(mode.drawmode);
                foreach (point3D p in coords) p.add(dx, dy);
                saveCoords(mode.drawmode, coords);

                if (mode.drawmode == 10)
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);
                else if (mode.drawmode == 0 && isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        //ridisegno in base a parametri
        public override void onChangeDrawParameter(string var, double value)
        {
            // "W" moves the right-edge vertices to x = value; with the left edge at 0 and value
            // 500 the width becomes 500.
            if (var.Equals("W"))
            {
                coords = loadCoords(0);
                coords[1].x = value;
                coords[2].x = value;
                saveCoords(0, coords);
            }
            else if (var.Equals("H"))
            {
                // "H" moves the top-edge vertices to y = value, the same absolute rule as for W.
                coords = loadCoords(0);
                coords[2].y = value;
                coords[3].y = value;
                saveCoords(0, coords);
            }
        }

        private void get3DBox(ref double xmin, ref double ymin, ref double xmax, ref double ymax, ref double zmin, ref double zmax)
        {
            csiObject[] objs = component.getObjects(500);
            if (!Object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    Polygon gon = null;
                    if (!Object.Equals(gon, null))
                        for (int j = 1; j <= 3; j++)
                        {
                            if (gon.vertici[j - 1].x < xmin) xmin = gon.vertici[j - 1].x;
                            if (gon.vertici[j - 1].x > xmax) xmax = gon.vertici[j - 1].x;
                            if (gon.vertici[j - 1].y < ymin) ymin = gon.vertici[j - 1].y;
                            if (gon.vertici[j - 1].y > ymax) ymax = gon.vertici[j - 1].y;
                            if (gon.vertici[j - 1].z < zmin) zmin = gon.vertici[j - 1].z;
                            if (gon.vertici[j - 1].z > zmax) zmax = gon.vertici[j - 1].z;

                        }
                }
            }
        }

        /// <summary>
        /// Returns the outline as a closed black polyline, moved so its first vertex sits at the
        /// origin when no reference is given.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D();
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            
            //coordinate
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return shape;

            // Works on copies so shifting does not alter the cached coords.
            point3D[] P0 = new point3D[coords.Length];
            for (int i = 1; i <= P0.Length; i++) P0[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            //centro in origine
            if (Object.Equals(rif, null))
                foreach (point3D p in P0.Reverse())
                {
                    // The loop runs in reverse so P0[0] is shifted last; forwards it would become
                    // (0,0) first and the other vertices would not move. Example: (100,50),
                    // (300,50) becomes (0,0), (200,0).
                    p.x -= P0[0].x;
                    p.y -= P0[0].y;
                }
            shape.setPolyline("VUOTO", csiColor.black, P0, true, 0, "");
            return shape;
        }

        //==========================================================
        //
        //    PARTE GRAFICA
        //
        //==========================================================

        #region grafica
        public override void draw(csiDrawMode mode)
        {
            // Draws the outline for the current mode, then child objects, profiles in profile
            // view, and in a multimodel driver every enabled submodel.
            if (Log.bActive) Log.add("->Territorio.Draw()");

            //aggiorna rif e territorio per csiPuntoTopografico
            csiPuntoTopografico.rif = null;
            // Clears the static reference and territory on csiPuntoTopografico before child points
            // are drawn.
            csiPuntoTopografico.territorio = null;

            //aggiorna la cadview
            cadView = mode.cadView();

            //se punti di controllo non ce ne sono generali si trova l'origine.
            if (component.getDataCount(569) == 0)
                csiGeoreferenziazione.makeStandardGCP(component);

            //generazione punti di rilievo da zona impermeabile
            createPoints();


            // A missing outline is replaced by a 1000 × 1000 rectangle at the origin at the
            // current Quota, then reloaded so the drawing below has vertices.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                setDim(0, 0, 1000, 1000, Quota);
                coords = loadCoords(mode.drawmode);
            }

            bool bOk = component.getDrawObject(mode.view).csiType() == csiType();

            // The territory layer name carries the component prefix, so several models can share
            // one drawing.
            String s = component.getPrefixLayer() + objectName();
            mode.view.addLayer(s, csiColor.foreground, 0, true);

            if (mode.drawmode != 10)
                component.drawReferences(mode, getLink());

            // Mode 0 draws a grey rectangle from the first vertex with X size Lunghezza and Y size
            // Larghezza.
            if (mode.drawmode == 0)
            {
                mode.view.changeLayer(s);
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                mode.cadView().setColor(csiColor.grey);
                mode.cadView().addRectangle(csiColor.grey, "", coords[0].x, coords[0].y, Lunghezza, Larghezza,0);
            }
            else if (mode.drawmode == 1)
                draw3D(mode);
            else if (mode.drawmode == 10)
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());

                // Mode 10 draws the outline as a filled green polygon in the GIS view.
                mode.gisView().addPolygon(csiColor.green, csiColor.green, "", point2D.getList2D(coords, 1, 1));

            }

            //disegno figli
            if (mode.bShowChildreen && !component.getDriverName().Equals("multimodel"))
            {
                // Each access entry names a child type; its drawing is skipped when the entry
                // hides it for 2D (mode 0) or 3D (mode 1).
                List<csiObjectAccess> child = component.getAccessObject(csiType());
                if (child != null)
                    for (int i = 1; i <= child.Count; i++)
                    {
                        csiObjectAccess oa = child[i - 1];
                        if (!oa.bDrawShow && mode.drawmode == 0) continue;
                        if (!oa.bDraw3DShow && mode.drawmode == 1) continue;
                        // The object at index 0 supplies the layer name for the type; objects are
                        // drawn from 1 up to the data count only when that layer is on and not
                        // frozen.
                        csiObject obj = component.getObject(oa.ot_type, 0);
                        if (obj != null)
                        {
                            String sn = obj.getLayerName(mode);
                            if (obj != null && mode.view.isOnLayer(sn) && !mode.view.isFrozenLayer(sn))
                            {
                                int n = component.getDataCount(oa.ot_type);
                                String ss = obj.getLayerName(mode);
                                for (int j = 1; j <= n; j++)
                                {
                                    csiObject obj2 = component.getObject(oa.ot_type, j);
                                    if (obj2 != null)
                                    {
                                        mode.view.changeLayer(ss);
                                        // Each child gets its own draw mode carrying the entry's
                                        // child and container flags plus the caller's tags and
                                        // export layer.
                                        csiDrawMode dm = new csiDrawMode(mode.view, mode.drawmode, oa.bShowChildreen, oa.bShowContainer);
                                        if (dm != null)
                                        {
                                            dm.tags = mode.tags;
                                            dm.EsportaLayer = mode.EsportaLayer;
                                            obj2.draw(dm);
                                        }
                                    }
                                }
                            }


                        }
                    }

                //profilo
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    // Profiles with at least one element and a name not starting with "_" are
                    // drawn in mode 3 on their own layers.
                    for (int i = 1; i <= component.getDataCount(5026); i++)
                    {
                        csiProfilo prof = (csiProfilo)component.getObject(5026, i);
                        if (prof.Elementi != null)
                            if (prof.Elementi.Length >= 1)
                            {
                                if (!prof.Nome.StartsWith("_"))
                                {
                                    mode.view.changeLayer(prof.getLayerName(mode));
                                    csiDrawMode dm = new csiDrawMode(mode.view, 3, true, true, mode.viewmode, mode.viewmodeName);
                                    prof.draw(dm);

                                }
                            }
                    }
                }
            }
            // Each enabled submodel is drawn with its own global offset and link index, which are
            // reset to 0 afterwards so later drawing is not shifted.
            if (component.getDriverName().Equals("multimodel"))
            {
                for (int i = 1; i <= component.getDataCount(149); i++)
                {
                    csiModel model = (csiModel)component.getObject(149, i);
                    if (!model.Disabilitato)
                    {
                        csiComponent co = model.getComponent();
                        if (co != null)
                        {
                            // The submodel's access schema is completed and then replaced by this
                            // component's so statistics objects resolve the same way.
                            co.initializeAccessSchema(""); // completamento presenza oggetti
                            co.accessSchema = component.accessSchema; // passaggio per oggetti di statistica
                            mode.cadView().setLinkModel(i);
                            mode.cadView().setGlobal(model.X, model.Y, 1, 0);
                            // bShowContainer is switched off on the shared mode and stays off
                            // after the loop.
                            mode.bShowContainer = false;
                            co.getMainObject().draw(mode);
                            mode.cadView().setGlobal(0, 0, 1, 0);
                            mode.cadView().setLinkModel(0);
                        }
                    }
                }
            }
            if (Log.bActive) Log.add("<-Territorio.Draw()");
            // Returns to layer "0" so drawing that follows does not land on the territory or child
            // layers.
            mode.view.changeLayer("0");
        }
        /// <summary>
        /// Draws the DTM surface from the shared points, with XY scale 1, Z scale from the DTM and
        /// no foundation offset.
        /// </summary>
        private void draw3D(csiDrawMode mode)
        {
            double zrivest = 1;
            // Fetches the DTM lazily; the ScaleZ read below needs it to be non-null.
            if (dtm == null) dtm = (csiDTM)component.getObject(256, 1);

            double ScaleZ = dtm.ScaleZ;
            double FondZ = 0;

            coords = loadCoords(mode.drawmode);

            String s = component.getPrefixLayer() + "DTM";
            mode.view.addLayer(s, csiColor.foreground, 0, true);
            // changeLayer returns the previous layer, which is restored after drawing the surface.
            String s1 = mode.view.changeLayer(s);
            mode.view.changeLayer(s);
            drawSurface(mode, zrivest, ScaleZ, FondZ);
            mode.view.changeLayer(s1);
        }



        /// <summary>
        /// Draws the shared points as a 2D ground surface on the "Triangolazione" layer, adding the
        /// no-zone points as a second set when any exist, and remembers the CAD view for getZ.
        /// </summary>
        public void drawTriangolazione2D(csiDrawMode mode)
        {
            point3D[] pnz = getNoZonePoints();

            mode.view.addLayer(component.getPrefixLayer() + "Triangolazione", csiColor.foreground, 0, true);
            String s = mode.view.changeLayer(component.getPrefixLayer() + "Triangolazione");
            // Contour display and contour step come from the DTM settings in both branches.
            if (pnz == null || pnz.Length == 0)
                mode.cadView().addGroundSurface(point3D.toMatrix3D(points.ToArray(), 1, 1, 1),
                    points.Count, false, dtm.VisualizzaCdL, dtm.PassoCdL, null, 0);
            else
                mode.cadView().addGroundSurface(point3D.toMatrix3D(points.ToArray(), 1, 1, 1),
                    points.Count, false, dtm.VisualizzaCdL, dtm.PassoCdL, point3D.toMatrix3D(pnz, 1, 1, 1), pnz.Length);
            mode.view.changeLayer(s);
            cadView = mode.cadView();
        }

        
        /// <summary>
        /// Draws nothing when the shared point list is empty; ScaleXY applies to x and y, ScaleZ to
        /// heights.
        /// </summary>
        private void drawSurface(csiDrawMode mode, double ScaleXY, double ScaleZ, double FondZ)
        {
            if (points.Count > 0)
            {
                double[,] p = point3D.toMatrix3D(points.ToArray(),ScaleXY,ScaleXY,ScaleZ);
                mode.cadView().addGroundSurface(p, points.Count, true, dtm.VisualizzaCdL, dtm.PassoCdL);
            }
        }

        /// <summary>
        /// Removes both surface layers, the 2D triangulation and the 3D DTM.
        /// </summary>
        public void eliminaTriangolazione2D(csiDrawMode mode)
        {
            mode.view.eraseLayers(new String[] { component.getPrefixLayer() + "Triangolazione" });
            mode.view.eraseLayers(new String[] { component.getPrefixLayer() + "DTM" });
        }

        #endregion //grafica
        /// <summary>
        /// Drop-down converter for this object's text properties, choosing the value list by the
        /// property's name.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Standard and exclusive values make the grid show a closed drop-down instead of free
            /// text.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Ambiente uses the fixed four-entry list and Stile the list filled by init; a
                // property name not matched returns null.
                if (context.PropertyDescriptor.Name.Equals("Ambiente")) return new StandardValuesCollection(_ListofTipoAmbiente);
                else if (context.PropertyDescriptor.Name.Equals("Stile")) return new StandardValuesCollection(_ListofStili);
                else if (context.PropertyDescriptor.Name.Equals("Comune"))
                {
                    String[] ss;
                    csiObject obj = (csiObject)context.Instance;

                    // A reference type of 2 means the reference value has the form Table.Column.
                    int r = obj.getRefTypeAttribute(context.PropertyDescriptor.Name);
                    String v = obj.getRefValueAttribute(context.PropertyDescriptor.Name);
                    if (r == 2)
                    {//i valori del valore di riferimento sono in v e nella forma L.C
                        // A value like "Comune.Nome" splits into table "Comune" and column "Nome",
                        // whose values become the choices.
                        ss = v.Split(new char[] { '.' });
                        return new StandardValuesCollection(obj.component.getDataColumnsValues(ss[0], ss[1]));
                    }
                    return null;
                }
                else if (context.PropertyDescriptor.Name.Equals("ContornoSpianamento")) return new StandardValuesCollection(_ListofPoligonali);
                return null;
            }
        }
    }
}
