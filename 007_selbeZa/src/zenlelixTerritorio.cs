/*
 * Models the territory of a project as a georeferenced polygon and builds its commands, drawing,
 * elevation and soil queries on that polygon. The vertices are not stored on this object's own
 * row: loadCoords and saveCoords go through zenlelixGeoreferenziazione over the control point data
 * of type 569, and setDim, setWizardData and trasformTerritorio rebuild that data as four corners
 * P1..P4. Elevations come from inverse-distance weighting over a static points list that
 * createPoints fills, or from a triangulated CAD surface when bUsaTriangolazione is set.
 * ExecuteAction maps an action number back to a title from getCommands and branches on it, so
 * titles there and the keys tested in ExecuteAction must match. Static fields carry wizard data,
 * option lists, the CAD view and the sample points, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json;
using GIS;

namespace selbeZa
{
    //Classe che rappresenta il Drawing delle zone territoriali
    public class zenlelixTerritorio : zenlelixObject, IZenlelixViewObject
    {
        #region "Fields"

        /*
         * CATEGORY DESIGN
         */
        const string catGenerale = "A) Generale";
        /// <summary>
        /// Captions for the [Category] attributes on the properties below; the letter and number
        /// prefixes put the groups in this order when a property grid sorts categories
        /// alphabetically.
        /// </summary>
        const string catPosizione = "B) Posizione";
        const string catGeometria = "C) Geometria";
        const string catMeteo = "K.1) Caratteristiche metereologiche";
        const string catIdrogeo = "K.2) Caratteristiche idro-geologiche";
        const string catAmbiente = "K) Caratteristiche ambiente";
        const string catGeoreferenziazione = "G) Georeferenziazione";
        const string catLivello = "L) Generazione curve di livello";
        const string catModello = "M) Generazione modello";
        const string catProfili = "P) Generazione profili";
        const string catSpianamento = "S) Spianamento";
        const string catTriangolazione = "T) Triangolazione";

        /*
         * LOCAL VARIABLES
         */
        public static string[] _ListofTipoAmbiente = new string[] { "marino", "industriale", "urbano", "rurale" };

        /// <summary>
        /// Wizard state shared by all instances: getWizardData creates it on first use and
        /// setWizardData replaces it with the object returned by the wizard, so its values survive
        /// between one wizard opening and the next.
        /// </summary>
        public static zenlelixWizardDataTerrain _data=null;
        public static bool bShowWizard=true;
        /// <summary>
        /// Style names filled by init from table 258; objStringConverter offers them as the Stile
        /// drop-down, and the Stile getter uses entry 0 as its default, so init must have run
        /// before Stile is read.
        /// </summary>
        public static string[] _ListofStili = null;
        /// <summary>
        /// Raster image path and its world data, copied from the wizard in setWizardData; dem and
        /// demWorld below are set the same way.
        /// </summary>
        public static string raster = "";
        public static GIS.worldData rasterWorld = null;
        public static string dem = "";
        public static GIS.worldData demWorld = null;
        /// <summary>
        /// Names from table 524 filled by init and offered by objStringConverter as the choices for
        /// a property named ContornoSpianamento.
        /// </summary>
        public static string[] _ListofPoligonali = null;
        /// <summary>
        /// Last CAD view seen by draw or drawTriangolazione2D; getZ reads elevations from its
        /// surface when bUsaTriangolazione is true.
        /// </summary>
        public static IEdsCADView cadView = null;
        /// <summary>
        /// Selects the elevation source in getZ: false means inverse-distance interpolation only,
        /// true means a triangulated surface first, with interpolation as the fallback when the
        /// surface returns NaN.
        /// </summary>
        public static bool bUsaTriangolazione = false;
        public static bool bDisegna;
        public static bool bDisegna3D;

        /// <summary>
        /// Cached polygon vertices; most methods reload them through loadCoords before use, so this
        /// copy can be null or out of date between calls.
        /// </summary>
        public point3D[] coords;
        private static int Nx = 0;
        private static int Ny = 0;
        /// <summary>
        /// Sample points for interpolaZ, shared by all instances; createPoints clears and refills
        /// it, while interpolaZ fills it only when it is empty, so it keeps its old content until
        /// draw or another createPoints call rebuilds it.
        /// </summary>
        public static List<point3D> points = new List<point3D>();

        /// <summary>
        /// First DTM object (type 256), fetched in init and again in draw3D when still null; it
        /// supplies the point source setting, the Z range, ScaleZ and the contour settings.
        /// </summary>
        public zenlelixDTM dtm;
        public zenlelixGeoreferenziazione georif;        

        #endregion
        #region "Construction"
        /// <summary>
        /// Builds the object without calling init, so the style lists, dtm, georif and coords stay
        /// unset until init runs.
        /// </summary>
        public zenlelixTerritorio(zenlelixComponent component) : base(component)
        {

        }
        public zenlelixTerritorio(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixTerritorio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Applies the base defaults and then the site values of setDatiCaratteristici; the Quota
        /// part of that call rewrites the z of every stored vertex.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            setDatiCaratteristici();
        }
        #endregion

        /// <summary>
        /// Order matters here: coordinate editing is set to metres, component defaults are applied,
        /// the drop-down lists are filled, the DTM (256) and georeferencing (257) objects are
        /// fetched, and only then are the vertices loaded and standard control points possibly
        /// created.
        /// </summary>
        public override void init()
        {

            zenlelixActionCommand.SetCoordsEdit(component, this, uSdM_L.m);
            component.setDefault(this);

            // Passes the current list in and stores the returned one, so the static list is
            // rebuilt from table 258 each time an instance initialises.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento",objectName(),true);
            _ListofPoligonali = component.fillStringList(_ListofPoligonali, 524, "Nome",true);
            
            dtm = (zenlelixDTM)component.getObject(256, 1);
            georif = (zenlelixGeoreferenziazione)component.getObject(257, 1);     
      
            coords = loadCoords(0);

            // Standard control points are created only when a georeferencing object exists, no
            // load is in progress, table 569 is registered and it holds no rows yet; otherwise
            // points that are already present or being read are left alone.
            if (georif != null && !zenlelixComponent.bLoading && component.isRegister(569) && component.getDataCount(569)==0)
            {                                   
                   zenlelixGeoreferenziazione.makeStandardGCP(component);
            }
        }

        #region "Virtual"

        /*
         * zenlelixObject 
         */
        public override string getOpenDialogFilter(String varname)
        {
            return "File dwg|*.dwg";
        }
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Terreno"))
                return "Territorio.terreni";
            else
                return base.getDefaultClass(tipo);
        }
        public override string objectName()
        {
            return "Territorio";
        }
        /// <summary>
        /// Under the TerrainMod driver the name is the active file name (index 2); under other
        /// drivers it is the Comune value read from the site.
        /// </summary>
        public override string getName()
        {
            if (component.getDriverName().Equals("TerrainMod"))
                return component.getActiveFileName(2);
            else
                return Comune;
        }
        public override int zenlelixType()
        {
            return 113;
        }
        public override int getIcon(int mode)
        {
            return 1021;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// The first line holds the file name and the X by Y extents; the origin line is added only
        /// when the first vertex is not at (0,0), e.g. x=120.5, y=0 gives "-&gt;(120.5m,0m)".
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            double x = getX(0);
            double y = getY(0);

            string str = "Territorio " + component.getActiveFileName(2) + "\r\n" +
                    Lunghezza.ToString("0.##")  + "x" + Larghezza.ToString("0.##") ;
            if ((x!=0)||(y!=0))            
                str += "\r\n->(" +
                       x.ToString("0.##") + "m," +
                       y.ToString("0.##") + "m)";
                 
            return str;
        }
        public override bool canAssociateCAD()
        {
            return true;
        }
        /// <summary>
        /// With no shared drawing the name is folder (3) + file (2) + ".Territorio.dwg"; a shared
        /// name that carries a directory is used as it is, while a bare name such as "base.dwg"
        /// becomes folder + file + "\base.dwg".
        /// </summary>
        public override string getViewName(zenlelixDrawMode mode)
        {
            string sharedCad = component.getSharedCad(this, mode);
            if (sharedCad.Equals(""))
                return component.getActiveFileName(3) + component.getActiveFileName(2) + ".Territorio.dwg";
            else
            {
                if (!Path.GetDirectoryName(sharedCad).Equals(""))
                    return sharedCad;
                else
                    return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + sharedCad;
            }
        }
        /// <summary>
        /// Draw modes 0 and 1 return the same "x,y,z" text with z from getZ in fast mode, e.g. (10,
        /// 20) at 35.456 m gives "10,20,35.46"; any other mode gives an empty label.
        /// </summary>
        public override string getLabelCoords(zenlelixDrawMode mode, double x, double y)
        {
            if (mode.drawmode==0)
                return x.ToString("0.##") + "," + y.ToString("0.##") + "," + getZ(x,y,uSdM.m,true).ToString("0.##");
            else if (mode.drawmode == 1)
            {
                point3D p = new point3D(x, y);
                p.z = getZ(x, y, uSdM.m,true);
                return p.x.ToString("0.##") + "," + p.y.ToString("0.##") + "," + p.z.ToString("0.##");
            }
            return "";

        }
        /// <summary>
        /// Stile is hidden in every case and Zw only while Falda is false; the five quantity fields
        /// are shown only for models whose extension is "stime".
        /// </summary>
        public override String[] getHideProperties()
        {
            List<string> hidelist = new List<string>();
            string ext = component.getModelExt();
            hidelist.Add("Stile");
            if (!Falda) hidelist.Add("Zw");
            if (!ext.Equals("stime"))
                hidelist.AddRange(new string[] {"Servizi", "Verde", "Parcheggi", "LivelloAmbiente", "CoeffAlfa" });

            return hidelist.ToArray();

        }

        public override zenlelixRifInfo getRif()
        {
            return getChildRif();
        }
        /// <summary>
        /// Reloads the vertices each time and returns null when there are none; otherwise the
        /// reference sits on the first vertex at z 0 with scale 1 and rotation 0.
        /// </summary>
        public override zenlelixRifInfo getChildRif()
        {
            coords = loadCoords(0);
            if (coords == null) return null;

            return new zenlelixRifInfo(coords[0].x, coords[0].y, 0, 1, 0);
        }
        /// <summary>
        /// The offset (x, y) is taken from the first vertex, so z is the ground elevation at that
        /// relative point, e.g. origin (1000, 2000) and offset (5, 5) query getZ at (1005, 2005).
        /// </summary>
        public override zenlelixRifInfo getChildRif(double x, double y)
        {
            coords = loadCoords(0);

            double z = getZ(getX(0) + x, getY(0) + y, uSdM.m, false);

            return new zenlelixRifInfo(coords[0].x, coords[0].y, z, 1, 0);
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Definisci area" };
        }
        /// <summary>
        /// Only the "Terreno" variable opens a picker, over type 262 rows limited to the Terreni
        /// category; it returns the chosen name, an empty string on cancel, and the incoming value
        /// for any other variable.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Terreno"))
            {
                zenlelixTipo t = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona",
                            262, "Categoria='Terreni'", true);
                if (t != null)
                    return t.getVarS("Nome");
                return "";
            }

            return value;
        }
        /*
         * IZenlelixViewObject METHOD
         */

        public override List<string> getViewMode(int drawmode)
        {
            List<string> VM = new List<string>();

            if (drawmode == 0)
            {
                VM.Add("Modello");

                //Terrain Regolation
                if ((zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("Profili longitudinali")) ||
                    (zenlelixTaskManager.isSS() && (getExt().Equals("prffgn") || getExt().Equals("prfacq") )))
                    VM.Add("Definizione profili");
            };

            return VM;
        }
        public bool includiInTavola()
        {
            return false;
        }
        /// <summary>
        /// The first call creates the data and seeds Comune from the site; later calls reuse it but
        /// clear template, so setWizardData copies a template only when one was picked in the
        /// current session.
        /// </summary>
        public override object getWizardData()
        {
            if (_data == null)
            {
                _data = new zenlelixWizardDataTerrain(component);
                _data.Comune = Comune;
            }
            else
                _data.template = "";

            return _data;
        }
        /// <summary>
        /// Applies the wizard result: it updates the site's Comune, rebuilds the control points
        /// unless an online map was used, copies a template drawing, stores raster and DEM sources
        /// and sets the ground water, density and soil fields.
        /// </summary>
        public override void setWizardData(object data)
        {
            _data = (zenlelixWizardDataTerrain)data;   
        
            //quando modifico le coordinate del sito allora 
            //devo modificare anche quelle del territorio
            zenlelixSito sito = (zenlelixSito)component.getObject(255, 1);
            if (sito != null)
                sito.Comune = _data.Comune;
            
            //verifico che esista il comune
            zenlelixComune c = (zenlelixComune)component.getObject(108, "Nome", _data.Comune);

            // Without an online map the control point table is emptied and refilled with the four
            // wizard corners as P1..P4, so _data.coords must hold at least four points.
            if (!_data.bMapOnline)
            {
                //Riconfigura il territorio attraverso la georeferenziazione          
                component.clearData(569);
                zenlelixGeoControlPoint.add(component, "P1", new point3D(_data.coords[0].x, _data.coords[0].y, _data.coords[0].z));
                zenlelixGeoControlPoint.add(component, "P2", new point3D(_data.coords[1].x, _data.coords[1].y, _data.coords[1].z));
                zenlelixGeoControlPoint.add(component, "P3", new point3D(_data.coords[2].x, _data.coords[2].y, _data.coords[2].z));
                zenlelixGeoControlPoint.add(component, "P4", new point3D(_data.coords[3].x, _data.coords[3].y, _data.coords[3].z));
               
            }

            //Creo il disegno sulla base del template
            string cad = getViewName(new zenlelixDrawMode());
            // The template overwrites the CAD file only when a template is set, the file exists
            // and a view name was produced; the final true allows the overwrite.
            if (!_data.template.Equals("") && File.Exists(_data.template) && !cad.Equals(""))
                   File.Copy(_data.template, cad, true);

            raster = _data.raster;
            rasterWorld = _data.rasterWorld;

            dem = _data.dem;
            demWorld = _data.demWorld;

            /*Impostiamo il template dei dati*/                   
            Falda = _data.bFalda;
            Zw = _data.Zw;
            dAb = _data.dAb;            
            Terreno = _data.terreno;

            // With an online map the component is saved, closed and reopened from its main file;
            // the file name is read before Close so the reopen can still find it.
            if (_data.bMapOnline)
            {
                //Riapre il componente locale
                string fn = component.getActiveFileName(0);
                component.Save();
                component.Close();
                zenlelixTaskManager.OpenZenlelixComponent(this, fn, false, false);
            }
        }
        /// <summary>
        /// The vertices live in the georeferencing data for the given draw mode, not in this
        /// object's own variables.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            return zenlelixGeoreferenziazione.getCoords(component, drawmode);
        }
        /// <summary>
        /// Writes through georeferencing and then reloads, so the cache holds what was actually
        /// stored rather than the array passed in.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            zenlelixGeoreferenziazione.setCoords(component, coords, drawmode);
            this.coords = loadCoords(drawmode);

        }
        /// <summary>
        /// Only models with the "epanet" extension enable view mode switching here.
        /// </summary>
        public override bool isEnabledViewMode(string title, zenlelixDrawMode mode)
        {
            string ext = getExt();
            if (ext.Equals("epanet")) 
               return true;
            else
               return false;
        }
        /// <summary>
        /// In GIS mode (10) sounding children are hidden; for models whose extension starts with
        /// ".fgn", profile children depend on the FGN.5 or FGN.6 flag.
        /// </summary>
        public override Boolean isEnabledChild(String child, zenlelixDrawMode mode)
        {
            if ((mode.drawmode == 10) && (child=="Sondaggio")) return false;

            //Verifica se il Modello supporta i profili con raccordi
            if (child.Equals("Profilo") && component.getModelExt().StartsWith(".fgn"))
                return (component.app.getFlag("FGN.5") || component.app.getFlag("FGN.6"));

            return true;
        }
        /// <summary>
        /// In GIS mode only "Proprietà" is enabled; in other modes b stays true, so every command
        /// title returns true.
        /// </summary>
        public override Boolean isEnabledCommand(String title, zenlelixDrawMode mode)
        {
            bool b = true;
            if (mode.drawmode == 10)
            {
                if (title=="Proprietà") return true;
                else return false;
            }

            String[] commands = getNewObjectList(mode.drawmode);
            ExtStrings.existsString(title, commands);

            return b;            
        }
        /// <summary>
        /// Builds the command table keyed by title; Dictionary.Add throws on a duplicate title. cmd
        /// 17 marks a CAD command whose cmd_cad picks the operation, and action is the 1-based
        /// position at insertion time.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            string mod_ext = component.getModelExt();
            Dictionary<string, zenlelixActionCommand> actions = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd;

            //WIZARD DI PROGETTAZIONE
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 112;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = ID;
            cmd.title = "Wizard";
            cmd.icon = 446;//Constants.iWizard;
            cmd.bCADView = true;
            actions.Add(cmd.title, cmd);

            //MODIFICA LE PROPRIETA DELLA STRUTTURA 
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6; //edit dataset grid
            cmd.ot_type = this.zenlelixType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            actions.Add(cmd.title, cmd);

            //DISEGNO TOPOGRAFICO
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 5; //disegna topografico
            cmd.ot_type = this.zenlelixType();
            cmd.objID = ID;
            cmd.title = "Disegna";
            cmd.icon = 1058;//Constants.iDisegna;
            cmd.bDataEditView = true;
            actions.Add(cmd.title, cmd);

            //DEFINIZIONE DI PROFILI LINEARI
            if ((getExt().Equals("epanet"))||(getExt().Equals("swmm")))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 17; //cmd CAD
                cmd.cmd_cad = 11;
                cmd.ot_type = this.zenlelixType();
                cmd.objID = ID;
                cmd.icon=328;
                // Wizard, Proprietà and Disegna are always added first, so for an epanet or swmm
                // model this command gets action 4.
                cmd.action = actions.Count + 1;
                
                cmd.title = "Definisci Profilo";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                actions.Add(cmd.title, cmd);
            }
     

            //MAPPA
            if (zenlelixTaskManager.app.getFlagGIS(getExt()) &&
                zenlelixGeoreferenziazione.canGeoreference(component))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 150;
                cmd.ot_type = this.zenlelixType();
                cmd.objID = ID;
                cmd.title = "Mappa";                
                cmd.icon = 457;// Constants.iGeoreferenziazione;
                actions.Add(cmd.title, cmd);
            }

            //quota degli elementi
            if (((getExt().Equals("acq"))||(getExt().Equals("fgn"))))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 17; //cmd CAD
                cmd.cmd_cad = 35;
                cmd.action=actions.Count+1;
                cmd.ot_type = this.zenlelixType();
                cmd.objID = ID;
                cmd.title = "Quota elementi";
                cmd.bRefreshView = true;
                cmd.bCADView = true;
                cmd.icon = 1078; //Constants.iTerreno;
                cmd.bDataTreeView = false;
                actions.Add(cmd.title, cmd);

                //genera punti casuali
                cmd = new zenlelixActionCommand(component, this);
                // Here the position becomes the command number and bSend2obj routes it back to
                // this object; e.g. an acq model without the GIS command holds four entries before
                // this one, so cmd is 5.
                cmd.cmd = actions.Count+1; 
                cmd.bSend2obj = true;
                cmd.ot_type = this.zenlelixType();
                cmd.objID = ID;
                cmd.title = "Genera punti casuali";
                cmd.bRefreshView = true;
                cmd.bCADView = true;
                cmd.icon = 1163; //Constants.iTerreno;
                cmd.bDataTreeView = false;
                actions.Add(cmd.title, cmd);

            }

            //DTM
            if ((mod_ext.Contains("dtm")) || zenlelixTaskManager.isEI())
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 6; //edit grid
                cmd.ot_type = 256;
                cmd.objID = 0;
                cmd.title = "DTM";
                cmd.icon = 454;// Constants.iDigitalDTM;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                actions.Add(cmd.title, cmd);
            }
            // The component can change the dictionary here, so the Count-based action numbers
            // assigned after this point depend on what it adds.
            component.checkTopoCommands(this,actions);

            //POPOLA NODI DI CALCOLO PER ZONE URBANISTICHE
            if (zenlelixTaskManager.isEI())
            {
                if ((getExt().Equals("acq"))||(getExt().Equals("fgn")))
                {
                    cmd = new zenlelixActionCommand(component, this);
                    cmd.cmd = 17; //cmd CAD
                    cmd.cmd_cad = 36;
                    cmd.action = actions.Count + 1;
                    cmd.ot_type = this.zenlelixType();
                    cmd.objID = ID;
                    cmd.title = "Abitanti";
                    cmd.bRefreshView = true;
                    cmd.bCADView = true;
                    cmd.icon = 1114; //Constants.iP;
                    cmd.bDataTreeView = false;
                    actions.Add(cmd.title, cmd);
                }
            }

            //TERRENO
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 17; //cmd CAD
            cmd.cmd_cad = 4;
            cmd.action = actions.Count + 1;
            cmd.icon = 1074; // Constants.iTerreno;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = ID;
            cmd.title = "Terreno";
            cmd.bDataTreeView = false;
            actions.Add(cmd.title, cmd);

            //GEOREFERENZIAZIONE
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;//edit dataset
            cmd.ot_type = 257;
            cmd.objID = 0;
            cmd.title = "Georeferenziazione";
            cmd.icon = 457; //Constants.iGeoreferenziazione;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataTreeView = false;
            actions.Add(cmd.title, cmd);

            //RICONFIGURA IL TERRITORIO
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 17; //cmd CAD
            cmd.cmd_cad = 22;
            cmd.action = actions.Count + 1;
            cmd.bCADView = true;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = ID;
            cmd.title = "Riconfigura";
            cmd.icon = 443;//Constants.iPunti;
            actions.Add(cmd.title, cmd);

            //FILE DELLE PIOGGE
            if (zenlelixTaskManager.isEI())
            {
                if (getExt().Equals("fgn") || getExt().Equals("def"))
                {
                    cmd = new zenlelixActionCommand(component, this);
                    cmd.cmd = 6; //edit dataset grid
                    cmd.ot_type = 3122; //file delle piogge
                    cmd.title = "Legge pioggia";
                    cmd.icon = 1180; //Constants.iProva;
                    cmd.bDataEditView = true;
                    cmd.bCADView = true;
                    cmd.bDataTreeView = false;
                    actions.Add(cmd.title, cmd);
                }
            }

            return actions;
        }
        /// <summary>
        /// The action number is mapped back to a title through a fresh getCommands call, and the
        /// title decides the branch; action 1 resets the site data before any title test, and
        /// unmatched titles fall through to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key=component.getCommandKey(getCommands(),action);
            if (Log.bActive)
            {
                Log.add("->zenlelixAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|" + param1.ToString() + "|" + param2.ToString() + "|" + param3 + ")");
                Log.add("key=" + key);
            }
            
            if (action==1)
            { setDatiCaratteristici();return true; }

            #region "Riconfigura territorio"
            // param3 must hold exactly four ';'-separated numbers, parsed with the current culture
            // and passed to setDim as xmin, ymin, xmax, ymax at z 0; e.g. "0;0;500;300" gives
            // corners (0,0), (500,0), (500,300) and (0,300).
            if (key.StartsWith("Riconfigura"))
            {
                string[] data = param3.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if ((data != null) && (data.Length==4))
                {
                    double x=Convert.ToDouble(data[0]);
            
                    double y=Convert.ToDouble(data[1]);
                    double q=Convert.ToDouble(data[2]);
                    double h=Convert.ToDouble(data[3]);
                    setDim(x, y, q, h,0);
                    try
                    {
                        // Redraw errors are swallowed, so a sender that is not a CAD view still
                        // leaves the new control points in place.
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    }
                    catch { };
                }
                return true;
            }
            #endregion

            #region "Calcolo abitanti per unità di estensione richiesta"
            // param3 is an area in m² and dAb is per km², so inhabitants = trunc(dAb / 1e6 * S);
            // e.g. dAb 2500 and S 40000 give 100.
            if (key.Contains("Abitanti"))
            {
                if ((param3 != null) && (!param3.Equals("")))
                {
                    double S = ExtConvert.ToDouble(param3);
                    int A = (int)Math.Truncate((dAb / 1000000) * S);
                    string msg = "S: " + S.ToString("0.##") + " mq" +
                                 "\r\nAbitanti: " +A.ToString();
                    zenlelixActionCommand.ShowMessage(component, this, msg);
                }

                return true;
            }
            #endregion

            #region "Generazione punti casuali"            
            // Three prompts ask for count, minimum and maximum elevation; a blank answer to any of
            // them cancels. Parse errors, an Int16 overflow above 32767 or errors during
            // generation show a single failure message.
            if (key.Contains("casuali"))
            {
                string N; 
                string zmin, zmax;
                
                N=zenlelixActionCommand.getInputNumber(component, this, "Numero di punti", "[1;1000]", "100",250);
                zmin=zenlelixActionCommand.getInputNumber(component, this, "Quota minima", "", "0",250);
                zmax=zenlelixActionCommand.getInputNumber(component, this, "Quota massima", "", "100",250);
                
                if ((N!="")&&(zmin!="")&&(zmax!=""))
                {
                    try
                    {
                        Int16 iN = Convert.ToInt16(N);
                        double dmin = Convert.ToDouble(zmin);
                        double dmax = Convert.ToDouble(zmax);
                        // Generates topographic points (type 523), then refreshes the view; the
                        // refresh casts sender, so a sender that is not a CAD view also ends in
                        // the failure message.
                        generaPunti(iN,dmin,dmax, 523);
                        ((IEdsView)((IEdsCADView)sender)).RefreshView();
                        
                    }
                    catch
                    {
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile generare i punti");
                    }
                }
                return true;
            }
            #endregion

            #region "Disegna un profilo corrente"
            if (key.Equals("Disegna profilo"))
            {
                return true;
            }
            #endregion

            #region "Definisce un profilo di elementi"
            // Creates a profile from the element list in param3 with mode 7 and reports its name
            // only when the profile is returned.
            if (key.Equals("Definisci Profilo"))
            {
                zenlelixProfilo p = zenlelixProfilo.add(component, 7, "", param3);
                if (p != null)
                    zenlelixActionCommand.ShowMessage(component, this, "Profilo <" + p.Nome + "> creato con successo");
            
                return true;
            }
            #endregion
            
            #region "Esporta DTM"
            // Writes one XML document whose content comes from exportModel; an empty file name
            // from the dialog means cancel.
            if (key.Equals("Esporta modello"))
            {
                string fname=zenlelixActionCommand.SaveFileDialog(component, this, key, "File modello|*.ter");
                if (!fname.Equals(""))
                { 
                    XmlWriter writer=XmlWriter.Create(fname);
                    writer.WriteStartDocument();
                    exportModel(writer, "");
                    writer.WriteEndDocument();
                    writer.Flush(); writer.Close();
                    zenlelixActionCommand.ShowMessage(component, this, "Esportazione effettuata con successo");
                }
                return true;
            }
            #endregion

            #region "Restituisce il sondaggio se non ha parametri o quello più vicino disponibile"
            // When soundings (175) exist their list editor opens; otherwise the main soil type is
            // opened through command 30 on type 262 in the component that owns that type.
            if (key.Equals("Sondaggio"))
            {
                if (component.getDataCount(175) > 0)
                {
                    //Apre la lista dei sondaggi
                    zenlelixActionCommand.ShowListEditor(component, this,
                        175, "Sondaggi", false);
                }
                else  if ((Terreno.Equals("")==false)&&(component.cmpTipologie!=null))
                {
                    zenlelixTipo t=component.cmpTipologie.getTipo("Terreni", Terreno);
                    if (t != null)
                    {
                        zenlelixActionCommand cmd = new zenlelixActionCommand(t.component, this, 30, 262, t.ID);
                        component.switchCommand(cmd);

                    }
                }
                
                return true;
            }
            #endregion

            # region "Restituisce il tipo di terreno in un determinato punto"
            // param3 is "x;y"; the point's z is whatever point3D sets by default, and the layer
            // text lists description, thickness s, gamma, phi (fi) and c.
            if (key.Equals("Terreno"))
            {
                if (!param3.Equals(""))
                {
                    string[] P = param3.Split(new char[] { ';' });
                    if ((P != null) && (P.Length == 2))
                    {
                        point3D p = new point3D(Convert.ToDouble(P[0]), Convert.ToDouble(P[1]));
                        StratoTerreno s=getStratoTerreno(p.x, p.y, p.z);
                        if (s != null)
                        {
                            string t="";
                            t+=s.descrizione + "\n";
                            t += "spessore=" + s.s.ToString() + "\n";
                            t += "gamma=" + s.gamma.ToString() + "\n";
                            t += "phi=" + s.fi.ToString() + "\n";
                            t += "c=" + s.c.ToString() + "\n";
                            zenlelixActionCommand.ShowMessage(component,sender, t);
                        }
                    }
                }
                return true; 
            }
            #endregion
            
            #region "Terrain"
            // The file is written beside the active model with its extension changed to
            // ".terrain".
            if (key.Equals("Salva file territorio"))
            {
                string fname=component.getActiveFileName(0);
                fname=Path.ChangeExtension(fname,".terrain");
                if (saveTerraIn(fname, ""))
                    zenlelixActionCommand.ShowMessage(component, this, "Territorio salvato nel file: " + fname);
                else
                    zenlelixActionCommand.ShowMessage(component, this, "Impossibile creare il file: " + fname);

                return true;
            }
            // A ".terrain" file goes to loadTerraIn and the listed text extensions go to
            // loadExternalData; any other extension leaves b false and the failure message is
            // shown.
            if (key.Equals("Carica file territorio"))
            {
                string fname = zenlelixActionCommand.OpenFileDialog(component, this, "Carica territorio", getFilterImportData(0),"");
                if (!fname.Equals(""))
                {
                    bool b=false;
                    if (fname.EndsWith(".terrain")) b = loadTerraIn(fname, "");
                    else if ((fname.EndsWith(".txt")) || (fname.EndsWith(".cvs")) || (fname.EndsWith(".dat")))
                        b=loadExternalData(fname);
                    if (b)
                    {
                        zenlelixActionCommand.ShowMessage(component, this, "Territorio caricato con successo");
                    }
                    else
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile caricare il territorio");

                }
                return true;
            }

            #endregion

            if (key.Equals("Trilaterazione da lati misurati"))
            {
                zenlelixObjectLink.getLinks(param3);
                return true;
            }
            
            // Action 99 is consumed without doing anything, so the base class never sees it.
            if (action == 99)
            {                
                return true;
            }
            return base.ExecuteAction (sender, action, param1, param2, param3);
        }
     

        #endregion
        #region "File territorio"

        /// <summary>
        /// Writes the site (255), territory, points (523) and soundings (175) tables one after
        /// another into one file, each inside its own DataSet-named root; it then reads the text
        /// back, removes those root tags, including the empty "&lt;Name /&gt;" form, and wraps
        /// everything in a single TerrainModDataSet root with an XML declaration. It returns true
        /// whenever no exception escapes.
        /// </summary>
        public bool saveTerraIn(string filename, string filter)
        {
            DataSet ds = component.getDataSet(zenlelixType());
            DataTable tSito = component.getDataTable(255);
            DataTable tTerritorio = component.getDataTable(zenlelixType());
            DataTable tPunti = component.getDataTable(523);
            DataTable tSondaggi = component.getDataTable(175);

            StreamWriter sw = new StreamWriter(filename);
            tSito.WriteXml(sw);
            tTerritorio.WriteXml(sw);
            if (tPunti != null) tPunti.WriteXml(sw);
            if (tSondaggi != null) tSondaggi.WriteXml(sw);
            sw.Close();

            //rimuove i nodi del dataset e crea un unico documento
            StreamReader sr = new StreamReader(filename);
            string xml = sr.ReadToEnd();
            sr.Close();

            xml = xml.Replace("<" + ds.DataSetName + ">", "");
            xml = xml.Replace("</" + ds.DataSetName + ">", "");
            xml = xml.Replace("<" + ds.DataSetName + " />", "");
            xml = xml.Insert(0, "<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<TerrainModDataSet>");
            xml += "</TerrainModDataSet>";

            sw = new StreamWriter(filename);
            sw.Write(xml);
            sw.Close();
            return true;
        }
        /// <summary>
        /// Empties the site, territory, point and sounding tables and then fills each one by
        /// ReadXml from the same file, whose rows saveTerraIn stores side by side under one root.
        /// </summary>
        public bool loadTerraIn(string filename, string filter)
        {
            component.getDataSet(zenlelixType());
            DataTable tSito = component.getDataTable(255);
            DataTable tTerritorio = component.getDataTable(zenlelixType());
            DataTable tPunti = component.getDataTable(523);
            DataTable tSondaggi = component.getDataTable(175);

            tSito.Clear();
            tTerritorio.Clear();
            tPunti.Clear();
            tSondaggi.Clear();

            tSito.ReadXml(filename);
            tTerritorio.ReadXml(filename);
            tPunti.ReadXml(filename);
            tSondaggi.ReadXml(filename);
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
        /// Reads key=value lines and skips blank lines and lines starting with '#'. Splitting drops
        /// empty pieces, so "H=" yields one piece and "a=b=c" three, and both are ignored. Comune
        /// goes to setVar while Xo, Yo, B and H are parsed into locals.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;

            StreamReader sr = new StreamReader(filename);
            double xo = 0, yo = 0;
            double B = 0, H = 0;
            int n = 0;
            string line = sr.ReadLine();
            while (line != null)
            {
                //righe vuote e commenti
                if (line.Equals("") || line[0] == '#')
                {
                    line = sr.ReadLine();
                    continue;
                }

                string[] kv = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (kv.Length == 2)
                {
                    string name = kv[0];
                    string value = kv[1];
                    if (name.Equals("Comune")) setVar("Comune", value);
                    else if (name.Equals("Xo")) xo = Convert.ToDouble(value);
                    else if (name.Equals("Yo")) yo = Convert.ToDouble(value);
                    else if (name.Equals("B")) B = Convert.ToDouble(value);
                    else if (name.Equals("H")) H = Convert.ToDouble(value);
                    n++;
                }
                line = sr.ReadLine();
            }
            sr.Close();
            return true;
        }
        /// <summary>
        /// Wraps the component's export of type 459 data in an element named after objectName,
        /// "Territorio".
        /// </summary>
        public override void exportModel(XmlWriter writer, string format)
        {
            writer.WriteStartElement(objectName());
            component.exportModel(writer, format, 459);
            writer.WriteEndElement();
        }

        #endregion
        #region "Methods"

        /// <summary>
        /// viewmode is 1-based into getViewMode's list and falls back to the first entry; e.g. with
        /// profiles enabled, viewmode 2 gives "Definizione profili", while 0 or 5 give "Modello".
        /// </summary>
        public string getViewModeLabel(zenlelixDrawMode mode)
        {
            List<string> VM = getViewMode(mode.drawmode);
            if ((VM == null) || (VM.Count == 0)) return "";

            if ((mode.viewmode > 0) && (mode.viewmode <= VM.Count))
                return VM[mode.viewmode - 1];
            return VM[0];
        }
        /// <summary>
        /// Same test that decides whether getCommands offers "Mappa"; setLocation and moveLocation
        /// use it to decide whether CAD edits are pushed to the GIS data.
        /// </summary>
        public bool isGis()
        {
            return zenlelixTaskManager.app.getFlagGIS(getExt()) && zenlelixGeoreferenziazione.canGeoreference(component);
        }
        /// <summary>
        /// Limiti holds ';'-separated x;y;z triplets and needs at least nine values; only when they
        /// form exactly four points are the control points replaced, with x and y passed through
        /// toScale(0.01) and z divided by 100, e.g. z 25000 becomes 250.
        /// </summary>
        public void trasformTerritorio()
        {
            string limiti = getVarS("Limiti");
            if ((limiti == null) || limiti.Equals("")) return;

            string[] vals = limiti.Split(new char[] { ';' });
            if (vals.Length < 9) return;

            point3D[] pts = new point3D[vals.Length / 3];
            int k = 0;
            for (int i = 1; i <= vals.Length; i += 3)
            {
                pts[k] = new point3D(Convert.ToDouble(vals[i - 1]), Convert.ToDouble(vals[i]), Convert.ToDouble(vals[i + 1]));
                k++;
            }

            if ((pts != null) && (pts.Length == 4))
            {
                //da cm a m
                for (int i = 0; i < pts.Length; i++)
                {
                    pts[i] = pts[i].toScale(0.01);
                    pts[i].z /= 100;
                }
                component.clearData(569);
                zenlelixGeoControlPoint.add(component, "P1", new point3D(pts[0].x, pts[0].y, pts[0].z));
                zenlelixGeoControlPoint.add(component, "P2", new point3D(pts[1].x, pts[1].y, pts[1].z));
                zenlelixGeoControlPoint.add(component, "P3", new point3D(pts[2].x, pts[2].y, pts[2].z));
                zenlelixGeoControlPoint.add(component, "P4", new point3D(pts[3].x, pts[3].y, pts[3].z));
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
        public bool bViewOrigin()
        {
            return true;
        }
        public zenlelixGeoreferenziazione getGeoreferenziazione()
        {
            return (zenlelixGeoreferenziazione)component.getObject(257, 1);
        }
        /// <summary>
        /// calcArea's result is treated as m² here; Superficie divides it by 1,000,000 to report
        /// km².
        /// </summary>
        public virtual double getSuperficie()
        {
            return geometry.calcArea(loadCoords(0), 0.01);
        }
        /// <summary>
        /// Stops only when a DTM exists whose point source is not "Da rilievo"; with no DTM it goes
        /// on. It clears the shared list, starts the DTM Z range at the first vertex's z, then adds
        /// the polygon vertices, the topographic points (523) and the vertices of type 611 objects
        /// at each object's Z variable. Only the last two groups are passed to dtm.update.
        /// </summary>
        public void createPoints()
        {
            if ((dtm != null) && !dtm.SorgentePunti.Equals("Da rilievo")) return;

            points.Clear();
            coords = loadCoords(0);
            if ((coords != null) && (dtm != null))
            {
                dtm.setVar("Zmin", coords[0].z);
                dtm.setVar("Zmax", coords[0].z);
            }

            //vertici del territorio
            if (coords != null)
            {
                foreach (point3D c in coords)
                    points.Add(new point3D(c.x, c.y, c.z));
            }

            //punti topografici
            zenlelixDataRow[] rows = component.getZenlelixDataRows(523);
            if ((rows != null) && (rows.Length > 0))
            {
                foreach (zenlelixDataRow r in rows)
                {
                    point3D p = new point3D(r.getD("X"), r.getD("Y"), r.getD("Z"));
                    points.Add(p);
                    if (dtm != null) dtm.update(p);
                }
            }

            zenlelixObject[] objs = component.getObjects(611);
            if ((objs != null) && (objs.Length > 0))
            {
                foreach (zenlelixObject o in objs)
                {
                    point3D[] pts = o.loadCoords(0);
                    if (pts == null) continue;
                    foreach (point3D c in pts)
                    {
                        point3D p = new point3D(c.x, c.y, o.getVarD("Z"));
                        points.Add(p);
                        if (dtm != null) dtm.update(p);
                    }
                }
            }
        }
        /// <summary>
        /// Writing Quota here also flattens every stored vertex to z 0 through its setter.
        /// </summary>
        public void setDatiCaratteristici()
        {
            Ambiente = "urbano";
            Quota = 0;
            Tmin = -10;
            Tmax = 30;
        }
        /// <summary>
        /// Inverse-distance weighting with weights 1/d. Input in cm is first converted to metres,
        /// and a sample closer than 1 mm returns its own z. With four samples or fewer, all of them
        /// are used, e.g. z 10 at 1 m and z 20 at 4 m give (10 + 5) / (1 + 0.25) = 12.
        /// </summary>
        public double interpolaZ(double x, double y, uSdM u)
        {
            if (u == uSdM.cm)
            {
                x /= 100;
                y /= 100;
            }
            int minPunti = 2;
            double raggio = 10;
            double sumZ = 0;
            double sumW = 0;
            point3D p = new point3D(x, y, 0);

            if (points.Count == 0) createPoints();

            //pochi punti: media pesata su tutti i punti
            if (points.Count <= 4)
            {
                foreach (point3D q in points)
                {
                    double d = geometry.getDist(q, p, true);
                    if (Math.Abs(d) < 0.001) return q.z;
                    sumZ += q.z / d;
                    sumW += 1 / d;
                }
                p.z = sumZ / sumW;
                return p.z;
            }

            //media pesata sui punti entro un raggio crescente
            while (true)
            {
                int n = 0;
                sumZ = 0;
                sumW = 0;
                foreach (point3D q in points)
                {
                    double d = geometry.getDist(q, p, true);
                    if (Math.Abs(d) < 0.001) return q.z;
                    if (d <= raggio)
                    {
                        sumZ += q.z / d;
                        sumW += 1 / d;
                        n++;
                    }
                }
                if (n >= minPunti)
                {
                    p.z = sumZ / sumW;
                    return p.z;
                }
                raggio *= 2;
            }
        }
        /// <summary>
        /// Samples rows of type 459 at their X, Y and falda columns for an inverse-distance average
        /// within a radius that doubles from 10 up to raggioMax; p.z starts at 0 and is returned as
        /// it stands when no average is taken.
        /// </summary>
        public double interpolaFalda(double x, double y)
        {
            int minPunti = 2;
            double raggio = 10;
            double raggioMax = 0;
            point3D p = new point3D(x, y, 0);
            p.z = 0;

            if (component.getObject(459) != null)
            {
                zenlelixDataRow[] rows = component.getZenlelixDataRows(459);
                if (rows != null)
                {
                    for (; raggio < raggioMax; raggio *= 2)
                    {
                        int n = 0;
                        double sumZ = 0;
                        double sumW = 0;
                        foreach (zenlelixDataRow r in rows)
                        {
                            point3D q = new point3D(r.getD("X"), r.getD("Y"), r.getD("falda"));
                            double d = geometry.getDist(q, p, true);
                            if (d <= raggio)
                            {
                                sumZ += q.z / d;
                                sumW += 1 / d;
                                n++;
                            }
                        }
                        if (n >= minPunti)
                        {
                            p.z = sumZ / sumW;
                            break;
                        }
                    }
                }
            }
            return p.z;
        }
        /// <summary>
        /// elementi is a ';'-separated list of object links; each one is resolved and passed to
        /// quotaElemento with the same flags.
        /// </summary>
        public void quotaElementi(string elementi, bool bCheckExist, int ot_type)
        {
            if ((elementi == null) || elementi.Equals("")) return;

            string[] links = elementi.Split(new char[] { ';' });
            if ((links != null) && (links.Length > 0))
            {
                foreach (string link in links)
                    quotaElemento(zenlelixObjectLink.getZenlelixObject(component, link), bCheckExist, ot_type);
            }
        }
        /// <summary>
        /// The reflection test matches types derived from zenlelixProduct but not zenlelixProduct
        /// itself. For ot_type 523 each vertex gets its z from getZ, written into the loaded array,
        /// and becomes a new topographic point. Any product returns true whatever ot_type is.
        /// </summary>
        public bool quotaElemento(zenlelixObject obj, bool bCheckExist, int ot_type)
        {
            if (obj.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixProduct")))
            {
                zenlelixProduct prod = (zenlelixProduct)obj;
                prod.coords = prod.loadCoords(0);
                foreach (point3D c in prod.coords)
                {
                    if (ot_type == 523)
                    {
                        c.z = getZ(c.x, c.y, uSdM.m, false);
                        zenlelixPuntoTopografico.add(component, "", c);
                    }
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
        /// The nearest sounding is found by 3D distance, with its X, Y, Z taken relative to the
        /// territory's first vertex; ties keep the earlier one because the test is strict. The
        /// layer linked to that sounding's name becomes the result, otherwise the main soil type
        /// with thickness 100 and fi 30, otherwise a generic soil of weight 1.8.
        /// </summary>
        public StratoTerreno getStratoTerreno(double x, double y, double z)
        {
            //cerca il sondaggio più vicino
            if (component.getDataCount(175) > 0)
            {
                zenlelixObject[] sondaggi = component.getObjects(175);
                if ((sondaggi != null) && (sondaggi.Length > 0))
                {
                    zenlelixObject nearest = sondaggi[0];
                    point3D p = new point3D(x, y, z);
                    point3D ps = new point3D(getX(0) + nearest.getVarD("X"), getY(0) + nearest.getVarD("Y"), getZ(0) + nearest.getVarD("Z"));
                    double dmin = geometry.getDist(p, ps, true);
                    for (int i = 1; i < sondaggi.Length; i++)
                    {
                        ps = new point3D(getX(0) + sondaggi[i].getVarD("X"), getY(0) + sondaggi[i].getVarD("Y"), getZ(0) + sondaggi[i].getVarD("Z"));
                        double d = geometry.getDist(p, ps, true);
                        if (d < dmin)
                        {
                            dmin = d;
                            nearest = sondaggi[i];
                        }
                    }

                    zenlelixStratoTerreno strato = (zenlelixStratoTerreno)component.getObject(134, "Sondaggio", nearest.getVarS("Nome"));
                    if (strato != null)
                    {
                        zenlelixTipo tipo = component.getTipo("Terreni", strato.Terreno);
                        string descrizione = "terreno";
                        string nome = "";
                        if (tipo != null)
                        {
                            nome = tipo.Nome;
                            descrizione = tipo.Descrizione;
                        }
                        StratoTerreno st = new StratoTerreno(descrizione, strato.s, strato.hf, strato.gamma, strato.fi, strato.delta, 0, 1.0);
                        st.nome = nome;
                        return st;
                    }
                }
            }

            //terreno principale
            if (Terreno != null)
            {
                zenlelixTipo tipo = component.getTipo("Terreni", Terreno);
                if (tipo != null)
                {
                    StratoTerreno st = new StratoTerreno(tipo.Descrizione, 100.0, 100.0, tipo.getParameter("ps"), 0.0, 0.0, 1.0);
                    st.fi = 30;
                    return st;
                }
            }

            StratoTerreno generico = new StratoTerreno("Generico", 100.0, 100.0, 1.8, 0.0, 0.0, 1.0);
            generico.fi = 30;
            return generico;
        }
        /// <summary>
        /// x is drawn from [0, Larghezza), y from [0, Lunghezza) and z from [zmin, zmax); e.g. zmin
        /// 0, zmax 100 and NextDouble 0.25 give z 25. A new time-seeded Random is made on each
        /// call.
        /// </summary>
        public void generaPunti(int N, double zmin, double zmax, int ot_type)
        {
            Random rnd = new Random();
            for (int i = 1; i <= N; i++)
            {
                double px = rnd.NextDouble() * Larghezza;
                double py = rnd.NextDouble() * Lunghezza;
                double pz = zmin + rnd.NextDouble() * (zmax - zmin);
                zenlelixPuntoTopografico.add(component, "", new point3D(px, py, pz));
            }
        }
        public double getSuperficie0(string Tipo)
        {
            return getSuperficie();
        }
        public double getPeso0(string Tipo)
        {
            return getSuperficie();
        }
        /// <summary>
        /// With no zones (514) the count is round(area / 1e6 * dAb). Otherwise each intersecting
        /// zone adds trunc(overlap / 1e6 * its density) and the rest uses dAb; e.g. a 2,000,000 m²
        /// area with 500,000 m² in a zone of 4000 ab/km² and dAb 1000 gives 2000 + 1500 = 3500.
        /// </summary>
        public int getNumAbitanti(point3D[] coords)
        {
            int abitanti = 0;
            double kmq = 1000000;
            double area = geometry.calcArea(coords, 0.01);
            double areaZone = 0;

            zenlelixObject[] zone = component.getObjects(514);
            if ((zone == null) || (zone.Length == 0))
                abitanti = (int)Math.Round(area / kmq * dAb);
            else
            {
                foreach (zenlelixZonaTerritorio zona in zone)
                {
                    if (geometry.interseca(coords, zona.loadCoords(0)))
                    {
                        double sup = geometry.calc_intersezione(coords, zona.loadCoords(0));
                        if (sup != 0)
                        {
                            abitanti += (int)Math.Truncate(sup / kmq * zona.Densità);
                            areaZone += sup;
                        }
                    }
                }
                //area esterna alle zone
                if (area - areaZone > 0)
                    abitanti += (int)Math.Truncate((area - areaZone) / kmq * dAb);
            }
            return abitanti;
        }
        /// <summary>
        /// Collects the vertices of every type 530 object; drawTriangolazione2D passes them as
        /// exclusion points to the ground surface.
        /// </summary>
        private point3D[] getNoZonePoints()
        {
            List<point3D> list = new List<point3D>();
            zenlelixObject[] objs = component.getObjects(530);
            if ((objs != null) && (objs.Length > 0))
            {
                foreach (zenlelixObject o in objs)
                    list.AddRange(((zenlelixProduct)o).loadCoords(0));
            }
            return list.ToArray();
        }
        /// <summary>
        /// Returns the X, Y and Z extents of the vertices; the ±1e9 starting values assume
        /// coordinates inside that range. E.g. corners (0,0), (500,0), (500,300), (0,300) give
        /// {500, 300, 0}.
        /// </summary>
        public double[] getDim()
        {
            if (coords == null) coords = loadCoords(0);
            if (coords == null) return null;

            double xmin = 1e9, ymin = 1e9, zmin = 1e9;
            double xmax = -1e9, ymax = -1e9, zmax = -1e9;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
                if (p.z < zmin) zmin = p.z;
                if (p.z > zmax) zmax = p.z;
            }
            return new double[] { xmax - xmin, ymax - ymin, zmax - zmin };
        }
        /// <summary>
        /// A null mode falls back to draw mode 0; the result is ordered {xmin, ymin, xmax, ymax}.
        /// </summary>
        public override double[] getBounds(zenlelixDrawMode mode)
        {
            if (mode != null)
                coords = loadCoords(mode.drawmode);
            else
                coords = loadCoords(0);
            if (coords == null) return null;

            double xmin = 1e9, ymin = 1e9;
            double xmax = -1e9, ymax = -1e9;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
            }
            return new double[] { xmin, ymin, xmax, ymax };
        }
        /// <summary>
        /// getX, getY and getZ(drawmode) all reload the vertices and return the first one's value,
        /// or 0 when there are none.
        /// </summary>
        public override double getX(int drawmode)
        {
            point3D[] pts = loadCoords(drawmode);
            if (pts == null) return 0;
            return pts[0].x;
        }
        public override double getY(int drawmode)
        {
            point3D[] pts = loadCoords(drawmode);
            if (pts == null) return 0;
            return pts[0].y;
        }
        public double getZ(int drawmode)
        {
            point3D[] pts = loadCoords(drawmode);
            if (pts == null) return 0;
            return pts[0].z;
        }
        /// <summary>
        /// The CAD surface is queried first when triangulation is on and a view is known; without a
        /// view, and unless bFast is set, the surface is requested through a command. Any NaN or
        /// any other case ends in interpolaZ.
        /// </summary>
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            if (bUsaTriangolazione && (cadView != null))
            {
                double z = cadView.getZSurface(x, y);
                if (!double.IsNaN(z)) return z;
                return interpolaZ(x, y, u);
            }
            if (bUsaTriangolazione && !bFast)
            {
                double z = zenlelixActionCommand.getSurfaceZ(component, this, "TerraIn", x, y);
                if (!double.IsNaN(z)) return z;
                return interpolaZ(x, y, u);
            }
            return interpolaZ(x, y, u);
        }
        /// <summary>
        /// A topographic point within 0.1 of p only gets its Z updated; otherwise a new unnamed
        /// point is added.
        /// </summary>
        public void updateZ(point3D p)
        {
            zenlelixPuntoTopografico pto = zenlelixPuntoTopografico.find(component, p, 0.1);
            if (pto != null)
            {
                pto.Z = p.z;
                return;
            }
            zenlelixPuntoTopografico.add(component, "", p);
        }
        public override point3D getBasePoint()
        {
            return new point3D(getX(0), getY(0), getZ(0));
        }
        /// <summary>
        /// For "Definisci area" the CAD view is asked for a polyline selection; the method returns
        /// true for any request.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req.query.Equals("Definisci area"))
            {
                string sel = "";
                (req.view as IEdsCADView).selectObjectPolyline("Seleziona una polilinea", false, out sel);
            }
            return true;
        }
        /// <summary>
        /// Replaces the control points with four corners in counterclockwise order, P1 (xmin,ymin),
        /// P2 (xmax,ymin), P3 (xmax,ymax), P4 (xmin,ymax), all at zmedia; onChangeDrawParameter
        /// depends on this order.
        /// </summary>
        public void setDim(double xmin, double ymin, double xmax, double ymax, double zmedia)
        {
            component.clearData(569);
            zenlelixGeoControlPoint.add(component, "P1", new point3D(xmin, ymin, zmedia));
            zenlelixGeoControlPoint.add(component, "P2", new point3D(xmax, ymin, zmedia));
            zenlelixGeoControlPoint.add(component, "P3", new point3D(xmax, ymax, zmedia));
            zenlelixGeoControlPoint.add(component, "P4", new point3D(xmin, ymax, zmedia));
        }
        /// <summary>
        /// Z is optional, so a 2D location is stored with point3D's default z; after saving, GIS
        /// edits (mode 10) update the CAD data and CAD edits (mode 0) update the GIS data when
        /// georeferencing is available.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            coords = new point3D[X.Length];
            for (int i = 0; i < X.Length; i++)
            {
                if (Z != null)
                    coords[i] = new point3D(X[i], Y[i], Z[i]);
                else
                    coords[i] = new point3D(X[i], Y[i]);
            }
            saveCoords(mode.drawmode, coords);

            if (mode.drawmode == 10)
                zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
            else if ((mode.drawmode == 0) && isGis())
                zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
            return true;
        }
        /// <summary>
        /// Shifts every stored vertex by (dx, dy), saves them and syncs the other view the same way
        /// setLocation does.
        /// </summary>
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            foreach (point3D p in coords)
                p.add(dx, dy);
            saveCoords(mode.drawmode, coords);

            if (mode.drawmode == 10)
                zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
            else if ((mode.drawmode == 0) && isGis())
                zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
        }
        /// <summary>
        /// Given setDim's corner order, W moves vertices 1 and 2 (the right side) and H moves
        /// vertices 2 and 3 (the top); e.g. W=800 after setDim(0,0,1000,1000) puts the right side
        /// at x 800.
        /// </summary>
        public override void onChangeDrawParameter(string var, double value)
        {
            if (var.Equals("W"))
            {
                coords = loadCoords(0);
                coords[1].x = value;
                coords[2].x = value;
                saveCoords(0, coords);
            }
            else if (var.Equals("H"))
            {
                coords = loadCoords(0);
                coords[2].y = value;
                coords[3].y = value;
                saveCoords(0, coords);
            }
        }

        #endregion
        #region "Draw"

        /// <summary>
        /// The shape works on copies, so the stored vertices are not changed. Without a reference
        /// it shifts to the first vertex, iterating in reverse so pts[0] is zeroed last and its
        /// original value serves as the offset for all the others; e.g. (100,50) and (300,50)
        /// become (0,0) and (200,0).
        /// </summary>
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape2D shape = new zenlelixShape2D();
            shape.setTooltip(getTooltip(mode));
            shape.setLink(zenlelixType(), ID);

            coords = loadCoords(mode.drawmode);
            if (coords == null) return shape;

            point3D[] pts = new point3D[coords.Length];
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new point3D(coords[i].x, coords[i].y, coords[i].z);

            //coordinate relative al primo vertice
            if (rif == null)
            {
                foreach (point3D p in pts.Reverse())
                {
                    p.x = p.x - pts[0].x;
                    p.y = p.y - pts[0].y;
                }
            }
            shape.setPolyline("VUOTO", zenlelixColor.black, pts, true, 0, "");
            return shape;
        }
        /// <summary>
        /// Clears the static reference used by topographic points, stores the CAD view, creates
        /// standard control points if none exist and rebuilds the sample points. With no vertices
        /// it falls back to a 1000 by 1000 square at Quota, then draws by mode: a grey rectangle in
        /// 2D, the surface in 3D, a green polygon in GIS.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            if (Log.bActive) Log.add("->Territorio.Draw()");

            zenlelixPuntoTopografico.rif = null;
            zenlelixPuntoTopografico.territorio = null;
            cadView = mode.cadView();

            if (component.getDataCount(569) == 0)
                zenlelixGeoreferenziazione.makeStandardGCP(component);

            createPoints();
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                setDim(0, 0, 1000, 1000, Quota);
                coords = loadCoords(mode.drawmode);
            }

            string layer = component.getPrefixLayer() + objectName();
            mode.view.addLayer(layer, zenlelixColor.foreground, 0, true);
            if (mode.drawmode != 10)
                component.drawReferences(mode, getLink());

            if (mode.drawmode == 0)
            {
                mode.view.changeLayer(layer);
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                mode.cadView().setColor(zenlelixColor.grey);
                // The rectangle is anchored at the first vertex with sides Lunghezza and
                // Larghezza, the X and Y extents, so it covers the bounding box rather than the
                // polygon itself.
                mode.cadView().addRectangle(zenlelixColor.grey, "", coords[0].x, coords[0].y, Lunghezza, Larghezza, 0);
            }
            else if (mode.drawmode == 1)
                draw3D(mode);
            else if (mode.drawmode == 10)
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                mode.gisView().addPolygon(zenlelixColor.green, zenlelixColor.green, "", point2D.getList2D(coords, 1, 1));
            }

            //oggetti contenuti
            if (mode.bShowChildreen && !component.getDriverName().Equals("multimodel"))
            {
                List<zenlelixObjectAccess> access = component.getAccessObject(zenlelixType());
                if (access != null)
                {
                    // Access entries can turn off drawing per child type for 2D or 3D; a type is
                    // drawn only when its first object's layer is on and not frozen, and then
                    // objects 1..count are each drawn with a child mode that copies tags and the
                    // export layer flag.
                    foreach (zenlelixObjectAccess acc in access)
                    {
                        if (!acc.bDrawShow && (mode.drawmode == 0)) continue;
                        if (!acc.bDraw3DShow && (mode.drawmode == 1)) continue;

                        zenlelixObject first = component.getObject(acc.ot_type, 0);
                        if (first == null) continue;

                        string lname = first.getLayerName(mode);
                        if (mode.view.isOnLayer(lname) && !mode.view.isFrozenLayer(lname))
                        {
                            int n = component.getDataCount(acc.ot_type);
                            for (int i = 1; i <= n; i++)
                            {
                                zenlelixObject child = component.getObject(acc.ot_type, i);
                                if (child != null)
                                {
                                    mode.view.changeLayer(lname);
                                    zenlelixDrawMode childMode = new zenlelixDrawMode(mode.view, mode.drawmode, acc.bShowChildreen, acc.bShowContainer);
                                    childMode.tags = mode.tags;
                                    childMode.EsportaLayer = mode.EsportaLayer;
                                    child.draw(childMode);
                                }
                            }
                        }
                    }
                }

                //profili
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    // Profiles whose name starts with "_" or that have no elements are skipped;
                    // the rest are drawn in mode 3 on their own layer.
                    for (int i = 1; i <= component.getDataCount(5026); i++)
                    {
                        zenlelixProfilo pro = (zenlelixProfilo)component.getObject(5026, i);
                        if ((pro.Elementi != null) && (pro.Elementi.Length >= 1) && !pro.Nome.StartsWith("_"))
                        {
                            mode.view.changeLayer(pro.getLayerName(mode));
                            pro.draw(new zenlelixDrawMode(mode.view, 3, true, true, mode.viewmode, mode.viewmodeName));
                        }
                    }
                }
            }

            //modelli collegati
            if (component.getDriverName().Equals("multimodel"))
            {
                // Each enabled linked model is drawn through its main object with this component's
                // access schema, offset by the model's X and Y; the offset and link index are
                // reset after each model. bShowContainer stays false on the shared mode after the
                // loop.
                for (int i = 1; i <= component.getDataCount(149); i++)
                {
                    zenlelixModel model = (zenlelixModel)component.getObject(149, i);
                    if (model.Disabilitato) continue;

                    zenlelixComponent cmp = model.getComponent();
                    if (cmp != null)
                    {
                        cmp.initializeAccessSchema("");
                        cmp.accessSchema = component.accessSchema;
                        mode.cadView().setLinkModel(i);
                        mode.cadView().setGlobal(model.X, model.Y, 1, 0);
                        mode.bShowContainer = false;
                        cmp.getMainObject().draw(mode);
                        mode.cadView().setGlobal(0, 0, 1, 0);
                        mode.cadView().setLinkModel(0);
                    }
                }
            }

            if (Log.bActive) Log.add("<-Territorio.Draw()");
            mode.view.changeLayer("0");
        }
        /// <summary>
        /// Loads the DTM if init has not, and draws the surface on the DTM layer with Z scaled by
        /// ScaleZ, then restores the layer that changeLayer reported as active before.
        /// </summary>
        private void draw3D(zenlelixDrawMode mode)
        {
            double scaleXY = 1;
            if (dtm == null) dtm = (zenlelixDTM)component.getObject(256, 1);
            double scaleZ = dtm.ScaleZ;
            double fondZ = 0;

            coords = loadCoords(mode.drawmode);
            string layer = component.getPrefixLayer() + "DTM";
            mode.view.addLayer(layer, zenlelixColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layer);
            drawSurface(mode, scaleXY, scaleZ, fondZ);
            mode.view.changeLayer(oldLayer);
        }
        /// <summary>
        /// Uses the sample points already in the shared list without rebuilding them; exclusion
        /// points from type 530 objects are passed only when there are some. Storing the view lets
        /// getZ read elevations from this surface.
        /// </summary>
        public void drawTriangolazione2D(zenlelixDrawMode mode)
        {
            point3D[] noZone = getNoZonePoints();
            string layer = component.getPrefixLayer() + "Triangolazione";
            mode.view.addLayer(layer, zenlelixColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layer);

            if ((noZone == null) || (noZone.Length == 0))
                mode.cadView().addGroundSurface(point3D.toMatrix3D(points.ToArray(), 1, 1, 1), points.Count, false, dtm.VisualizzaCdL, dtm.PassoCdL, null, 0);
            else
                mode.cadView().addGroundSurface(point3D.toMatrix3D(points.ToArray(), 1, 1, 1), points.Count, false, dtm.VisualizzaCdL, dtm.PassoCdL, point3D.toMatrix3D(noZone, 1, 1, 1), noZone.Length);

            mode.view.changeLayer(oldLayer);
            cadView = mode.cadView();
        }
        /// <summary>
        /// Does nothing with no sample points; otherwise X and Y are scaled by ScaleXY and Z by
        /// ScaleZ before the surface is built.
        /// </summary>
        private void drawSurface(zenlelixDrawMode mode, double ScaleXY, double ScaleZ, double FondZ)
        {
            if (points.Count > 0)
            {
                double[,] matrix = point3D.toMatrix3D(points.ToArray(), ScaleXY, ScaleXY, ScaleZ);
                mode.cadView().addGroundSurface(matrix, points.Count, true, dtm.VisualizzaCdL, dtm.PassoCdL, null, 0);
            }
        }
        /// <summary>
        /// Removes both surface layers, the 2D triangulation and the 3D DTM, from the view.
        /// </summary>
        public void eliminaTriangolazione2D(zenlelixDrawMode mode)
        {
            mode.view.eraseLayers(new string[] { component.getPrefixLayer() + "Triangolazione" });
            mode.view.eraseLayers(new string[] { component.getPrefixLayer() + "DTM" });
        }

        #endregion
        #region "Properties"

        [Browsable(false)]
        public string Access
        {
            get
            {
                return getVarS("Access");
            }
            set
            {
                setVar("Access", value);
            }
        }

        //A) GENERALE
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Supported and exclusive standard values turn the properties that use this converter
            /// into drop-down lists that accept only the returned values.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// The choice list is picked by property name; unmatched names return null, so no list
            /// is offered.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Ambiente"))
                    return new StandardValuesCollection(zenlelixTerritorio._ListofTipoAmbiente);

                if (context.PropertyDescriptor.Name.Equals("Stile"))
                    return new StandardValuesCollection(zenlelixTerritorio._ListofStili);

                // The RefKey on Comune is "Comune.Nome" with type 2, so the split gives the table
                // and column whose values fill the list.
                if (context.PropertyDescriptor.Name.Equals("Comune"))
                {
                    zenlelixObject o = (zenlelixObject)context.Instance;

                    int ref_type = o.getRefTypeAttribute(context.PropertyDescriptor.Name);
                    string ref_value = o.getRefValueAttribute(context.PropertyDescriptor.Name);
                    if (ref_type == 2)
                    {
                        string[] S = ref_value.Split(new char[] { '.' });
                        return new StandardValuesCollection(
                            o.component.getDataColumnsValues(S[0], S[1]));
                    }

                    return null;
                }

                if (context.PropertyDescriptor.Name.Equals("ContornoSpianamento"))
                {
                    return new StandardValuesCollection(zenlelixTerritorio._ListofPoligonali);
                }


                return null;
            }
        }

        [Description("Comune")]
        [Category(catGenerale)]
        [RefKey(2, "Comune.Nome")]
        [TypeConverter(typeof(objStringConverter))]
        public string Comune
        {
            // Read-only: the value is read from the site object, which setWizardData updates,
            // rather than from this object's own variables.
            get
            {
                zenlelixObject o = component.getSito();
                if (o != null)
                    return o.getVarS("Comune");
                else return this.setVarS("Comune","");
            }
        }
        [Description("Altitudine media del sito m.s.l.m.")]
        [Category(catGenerale)]
        public double Quota
        {
            // The mean z of the vertices, e.g. 10, 12, 14 and 16 give 13; setting it stores the
            // variable and then moves every vertex to that z and saves them through
            // georeferencing.
            get {
                double qv=0;
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;

                foreach (point3D p in coords) qv += p.z;
                qv = qv / coords.Length;
                return qv;
            }
            set{
                setVar("Quota", value);

                double qv = (double)value;
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;

                foreach (point3D p in coords) p.z = qv;
                saveCoords(0, coords);
            }
        }
        [DisplayName("Densità abitativa")]
        [Description("Densità abitativa media [ab/kmq]")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double dAb
        {
            // Setting the density recomputes Abitanti as round(dAb * Superficie km²), e.g. 1500 *
            // 2.4 = 3600; the Abitanti setter does the reverse, 3600 / 2.4 = 1500. Both write
            // through setVar, so neither setter calls the other.
            get
            {
                return getVarD("dAb");
            }
            set
            {
                setVar("dAb", value);
                setVar("Abitanti", (Int32)Math.Round(this.dAb * this.Superficie));
            }
        }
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
                setVar("dAb", this.Abitanti / this.Superficie);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        [Description("Stile applicato all'elemento")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Extended(true)]
        public string Stile
        {
            get
            {
                // Defaults to the first style from init's list; setting a style redraws the
                // object.
                return getCheckString("Stile", _ListofStili[0]);
            }
            set
            {
                setVar("Stile", value);
                redraw();
            }
        }

        [Description("Tipo di ambiente")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Extended(true)]
        public string Ambiente
        {
            // A stored value outside the list reads back as "marino", the first entry; setting a
            // value not in the list changes nothing.
            get
            {
                string Tipo;

                Tipo = this.getVarS("Ambiente");
                for (int i = 1; i <= _ListofTipoAmbiente.Length; i++)
                    if (_ListofTipoAmbiente[i - 1] == Tipo) return Tipo;

                return _ListofTipoAmbiente[0];
            }
            set
            {
                for (int i = 1; i <= _ListofTipoAmbiente.Length; i++)
                    if (_ListofTipoAmbiente[i - 1] == value)
                        this.setVar("Ambiente", _ListofTipoAmbiente[i - 1]);
            }
        }

        //C) DESCRIZIONE DELLA GEOMETRIA
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza lungo la direzione X")]
        [Category(catGeometria)]
        [Extended(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            // Read-only X extent from getDim, copied into the "Lunghezza" variable on each read so
            // the stored value follows the vertices.
            get
            {
                double[] vals=getDim();
                if (vals == null) return 0;
                double L = vals[0];
                this.setVar("Lunghezza", L);
                return L;

            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza lungo la direzione Y")]
        [Category(catGeometria)]
        [Extended(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza
        {
            // Read-only Y extent from getDim, copied into "Larghezza" on each read.
            get
            {
                double[] vals = getDim();
                if (vals == null) return 0;
                double L = vals[1]; this.setVar("Larghezza", L);
                return L;
            }
        }

        [SdMAttribute(uSdM.kmq, uSdM.kmq)]
        [Description("Superficie")]
        [Category(catGeometria)]
        [Extended(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Area in km² (m² / 1,000,000), also copied into the "Superficie" variable on each
            // read; dAb and Abitanti convert through it.
            get
            {
                double s=getSuperficie()/1000000;
                this.setVar("Superficie", s);
                return s;                
            }
        }

        //D) CARATTERISTICHE DEL SITO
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
                this.setVar("Tmin", value);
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
                this.setVar("Tmax", value);
            }
        }

       /// <summary>
       /// Name of a soil type in the Terreni category; getStratoTerreno falls back to it when there
       /// are no soundings, and find fills it from the type list.
       /// </summary>
       [Description("Tipologia di terreno principale")]        
        [Category(catGenerale)]
        [Position(-1,1,0)]   
        [Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
       public string Terreno
       {
           get { return getVarS("Terreno"); }
           set { setVar("Terreno", value); }       
           
       }

        /// <summary>
        /// getHideProperties hides Zw while this is false.
        /// </summary>
        [Description("Presenza di falda")]
        [Category(catIdrogeo)]
        [Refresh(true,false) ]
        [TypeConverter(typeof(edsBooleanConverter))]   
        public Boolean Falda
        {
            get
            {
                return getVarB("Falda");

            }
            set
            {
                this.setVar("Falda", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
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
                this.setVar("Zw", value);
            }
        }


        //E) PARAMETRI CALCOLO DELLA QUOTA
        

        [Description("Limiti")]
        [Category(catGeometria)]
        [Position(0,1)]
        [Browsable(false)]
        public string Limiti
        {
            // Read-only source string for trasformTerritorio: x;y;z triplets in centimetres.
            get
            {
                return getVarS("Limiti");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota generazione")]
        [Description("Quota di generazione di default per i nuovi punti")]      
        [Category(catModello)]
        public double quotaDefault
        {
            // Stored in metres as the default elevation for newly generated points.
            get { return this.getVarD("quotaDefault"); }
            set 
            {
                this.setVar("quotaDefault",value);
            }
        }


        #endregion
    }//class
}//namespace
