/*
 * Models a transport network as one object tied to the component's territory. Its outline is a
 * point3D array, loaded and saved per draw mode and held relative to a reference offset. Position,
 * sizing and modelling settings are property-grid properties backed by getVar/setVar. init must
 * run before geometry, view or Z queries, because it resolves territorio, which getZ,
 * getBasePoint, getViewName and the Estensione properties dereference. getCommands builds the
 * editor's command table keyed by title, and ExecuteAction maps an action number back to that
 * title to dispatch it. draw renders references, the territory, registered child types, their
 * labels and, in profile view, the profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using selbeZa;

namespace selbeZa
{
    public class csiReteTrasporto : csiDistributionSystem, ICsiViewObject, IConfigurableContainer
    {
        /*
         * Classi estese dalla classe astratta csiDistributionSystem
         * */
        public point3D[] coords;
        /// <summary>
        /// Resolved in init, so it stays null when the instance is built with the one-argument
        /// constructor, or with bInit false, until init runs.
        /// </summary>
        public csiTerritorio territorio = null;

        /// <summary>
        /// Drop-down converter for the string properties. It picks the shared static list by
        /// property name, and because the values are exclusive the grid only accepts entries from
        /// that list.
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
                // Tipo, Configurazione and Aggregazione each map to their own static list. The
                // lists are read at call time, so values filled in later by init are the ones
                // offered.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Configurazione"))
                    return new StandardValuesCollection(_ListofConfig);
                else if (context.PropertyDescriptor.Name.Equals("Aggregazione"))
                    return new StandardValuesCollection(_ListofTipoAggregazione);
                else return null;
            }
        }

        /// <summary>
        /// Static lists shared by every instance; _ListofTipo, _ListofConfig and _ListofAnagrafica
        /// start out null.
        /// </summary>
        public static string[] _ListofTipo = null;
        public static string[] _ListofTipoAggregazione = { "verifica progettuale", "sottoreti", "simulazione", "evoluzione" };
        public static string[] _ListofConfig = null;
        public static string[] _ListofAnagrafica=null;
        /// <summary>
        /// Gates the Disegna 3D command in getCommands for all instances at once.
        /// </summary>
        public  static bool bDisegna3D = false;
        public static bool bCalc = true;

        /// <summary>
        /// Builds without calling init, so coords and territorio stay unset until init is invoked.
        /// </summary>
        public csiReteTrasporto(csiComponent component)
            : base(component)
        {
            
        }

        public csiReteTrasporto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets the caller decide whether init runs during construction or later.
        /// </summary>
        public csiReteTrasporto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Order matters here: the name is generated only when empty, territorio is resolved before
        /// Territorio mirrors its description, and the outline is then loaded for draw mode 0.
        /// </summary>
        public override void init()
        {
            //attributi della classe base csiObject
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");
            // The description is copied only when the component actually returns a territory.
            territorio = (csiTerritorio)component.getTerritorio();
            if (territorio != null) Territorio = territorio.Descrizione;
            coords = loadCoords(0);

            // inizializza liste di default
            _ListofAnagrafica = component.fillStringList( _ListofAnagrafica, 100,"Nome",false);
            // The shared static lists are refilled on every init call, so they reflect the
            // component most recently initialized.
            _ListofConfig=component.fillStringList(_ListofConfig, 156, "Nome", true);
            // Hands the configuration item class the element list from
            // getConfigurationElementsForModify; in this class that list holds only "(non
            // assegnato)".
            csiVoceConfigurazione._ListofTipoElemento = getConfigurationElementsForModify();
            // Copies this net's stored flags into static fields of csiEMTrasporto, which are
            // shared process-wide; the LungCalcAutom and PendCalcAutom setters keep them in step
            // afterwards.
            csiEMTrasporto.bLengthAutom = this.LungCalcAutom;
            csiEMTrasporto.bPendAutom = this.PendCalcAutom;
            // Zero counts as unset, so on every init a stored 0 becomes 2 section points and a
            // stored 0.0 width becomes 20 m.
            if (NPuntiSezione == 0) NPuntiSezione = 2;
            if (LargSezione == 0.0) LargSezione = 20.0;
        }

        
        public override void setDefault()
        {
            base.setDefault();

            // Set after base.setDefault, so it overrides any year the base class assigns.
            Anno = 1980;
    
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            List<string> nomi = new List<string>();
            // Positional fields and section defaults are always hidden from the grid.
            nomi.AddRange(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi", "LargSezione", "NPuntiSezione" });
            // Aggregazione is shown only when the component's runtime type name is exactly
            // csiMultiComponent; a type with any other name, derived or not, hides it.
            if (!component.GetType().Name.Equals("csiMultiComponent")) nomi.Add("Aggregazione");
            return nomi.ToArray();
        }

        /*
         * Implementazione di interfaccia ICsiViewObject
         * */
        public override string getViewName(csiDrawMode mode)
        {
            // Delegates to the territory, so it needs init to have set territorio.
            return territorio.getViewName(mode);
        }
        public override bool showWizard()
        {
            return true;
        }

        public override String objectName()
        {
            return "Rete";
        }

        public override int csiType()
        {
            // Used as ot_type on this object's commands and as the key passed to getAccessObject
            // in draw.
            return 5031;
        }

        public override int getIcon(int mode) 
        {
            return 177;
        }
 
        public override string getName()
        {
            return this.Nome;
        }

        public override point3D getBasePoint()
        {
            return territorio.getBasePoint();
        }

        public override bool includiInTavola()
        {
            return true;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Reloads the outline for the requested draw mode, overwriting the cached coords. It
        /// returns {minX, minY, maxX, maxY} and ignores z.
        /// </summary>
        public override double[] getBounds(csiDrawMode mode)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return null;
            // Sentinels of ±1e9 start the scan. For example, points (2,5) and (-1,8) give {-1, 5,
            // 2, 8}, while an empty array returns the untouched sentinels, with each minimum above
            // its maximum.
            double minX = +1.0e+9;
            double minY = +1.0e+9;
            double maxX = -1.0e+9;
            double maxY = -1.0e+9;
            foreach (point3D r in coords)
            {
                if (r.x < minX) minX = r.x;
                if (r.x > maxX) maxX = r.x;
                if (r.y < minY) minY = r.y;
                if (r.y > maxY) maxY = r.y;
            }
            return new double[] { minX, minY, maxX, maxY };
        }

        
        public override List<string> getViewMode(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// The parameterless overload always throws in this class, with the class and method name
        /// as its message.
        /// </summary>
        public override csiRifInfo getRif()
        {
            throw new Exception("csiReteTrasporto.getRif()");
        }

        public override csiRifInfo getRif(double x, double y)
        {
           // The offset comes from the territory's child reference at the given point, not from
           // this net.
           return territorio.getChildRif(x, y);
        }
        public override csiRifInfo getChildRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(csiObject objView)
        {
            // When the viewing object has this net's parent type, a fixed csiRifInfo(0, 0, 0, 1,
            // 0) is returned instead of the base computation.
            if (objView.csiType() == this.csiParent())
            {
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
            return base.getRif(objView);
        }

        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            // Elevation comes from the territory's terrain; the net keeps no surface of its own.
            return territorio.getZ(x, y, u, bFast); 
        }
        
        /* Lettura dei comandi di editing attivabili sull'oggetto modificato (metodo usato negli editors) */
        override public Dictionary<string, csiActionCommand> getCommands()
        {
            // Entries are keyed by title, so each title must be unique: Dictionary.Add throws on a
            // duplicate key, and ExecuteAction dispatches by the title text.
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            /* Wizard */
            csiActionCommand cmdWiz = new csiActionCommand(this.component, this);
            // Wizard, Proprietà, Disegna and Mappa use fixed command numbers, while Check modello
            // and the test commands number themselves from the table size.
            cmdWiz.cmd = 112;
            cmdWiz.ot_type = csiType();
            cmdWiz.objID = ID;
            cmdWiz.title = "Wizard";
            cmdWiz.icon = 446;
            
            cmds.Add(cmdWiz.title, cmdWiz);
            
            /* Proprieta' */
            csiActionCommand cmdProp = new csiActionCommand(this.component, this);
            cmdProp.cmd = 6;
            cmdProp.ot_type = csiType();
            cmdProp.objID = ID;
            cmdProp.title = "Proprietà";
            cmdProp.icon = 14;
            cmdProp.bCADView = true;
            cmdProp.bDataListView = true;
            cmds.Add(cmdProp.title, cmdProp);
            
            /* Disegna */
            csiActionCommand cmdDisegna = new csiActionCommand(this.component, this);
            cmdDisegna.cmd = 5;
            cmdDisegna.ot_type = csiType();
            cmdDisegna.objID = ID;
            cmdDisegna.icon = 1058;
            cmdDisegna.bDataEditView = true;
            cmdDisegna.title = "Disegna";
            cmds.Add(cmdDisegna.title, cmdDisegna);

            // Mappa is offered only when GIS is enabled for the model's extension and the
            // component can be georeferenced.
            if (csiTaskManager.app.getFlagGIS(component.getModelExt()) && csiGeoreferenziazione.canGeoreference(this.component))
            {
                cmdDisegna = new csiActionCommand(this.component, this);
                cmdDisegna.cmd = 150;
                cmdDisegna.ot_type = csiType();
                cmdDisegna.objID = ID;
                cmdDisegna.icon = 457;
                cmdDisegna.bDataEditView = true;
                cmdDisegna.title = "Mappa";
                cmds.Add(cmdDisegna.title, cmdDisegna);

            }

            // Disegna 3D needs the static bDisegna3D switch on and View3D.Disable not set to true
            // in configuration. It reuses command 5 and differs from Disegna only by drawmode 1.
            if ( bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                /* Disegna 3D */
                cmdDisegna = new csiActionCommand(this.component, this);
                cmdDisegna.cmd = 5;
                cmdDisegna.ot_type = csiType();
                cmdDisegna.objID = ID;
                cmdDisegna.drawmode = 1;
                cmdDisegna.title = "Disegna 3D";
                cmdDisegna.icon = 413;
                cmds.Add(cmdDisegna.title, cmdDisegna);
            }


            /* Check */
            csiActionCommand cmdMessages = new csiActionCommand(this.component, this);
            cmdMessages.bSend2obj = true;
            // Numbered from the current count: with only the three fixed entries this gives 4, and
            // with Mappa and Disegna 3D also present it gives 6.
            cmdMessages.cmd = cmds.Count + 1;
            cmdMessages.bCADView=true;
            cmdMessages.bDataEditView=true;
            cmdMessages.bDataListView = true;
            cmdMessages.ot_type = csiType();
            cmdMessages.objID = ID;
            cmdMessages.title = "Check modello";
            cmdMessages.icon = 1135;
            cmdMessages.bRefreshView = false;
            cmdMessages.bDataTreeView = true;
            cmds.Add(cmdMessages.title, cmdMessages);

            // Extra commands are added only when the task manager is in test mode, isEI holds and
            // the object's extension is acq.
            if (csiTaskManager.test && csiTaskManager.isEI() && getExt().Equals("acq"))
            {
                cmdMessages = new csiActionCommand(this.component, this);
                cmdMessages.cmd = cmds.Count + 1;
                cmdMessages.bSend2obj = true;
                // The title contains "schema", which is the text ExecuteAction matches to build
                // the calculation graph.
                cmdMessages.title = "Crea schema di calcolo";
                cmdMessages.icon = 1058;
                cmdMessages.bDataTreeView = false;
                cmds.Add(cmdMessages.title, cmdMessages);

                cmdMessages = new csiActionCommand(this.component, this);
                cmdMessages.bSend2obj = true;
                cmdMessages.cmd = cmds.Count + 1;
                cmdMessages.ot_type = csiType();
                cmdMessages.objID = ID;
                // ExecuteAction recognises this entry by the substring Merge.
                cmdMessages.title = "Merge";
                cmdMessages.bDataTreeView = false;
                cmds.Add(cmdMessages.title, cmdMessages);
            }

            return cmds;
        }

        /* Esecuzione di comandi di editing - con DialogResult = true devono aggiornare la vista CAD */
        override public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command table and resolves the action number to its title. The tests
            // below run in order, so a title matched by an earlier test never reaches a later one.
            string cmdName = component.getCommandKey(getCommands(), action);
            // Check modello runs check() and reports the action as handled.
            if (cmdName.StartsWith("Check"))
            {
                List < csiObjectMsgLink > messages = check();
                return true;
            }
            else if (cmdName.Contains("tipologie"))
            {
                component.copyTipologieCondivise();
                return true;

            }
            else if (cmdName.Contains("schema"))
            {
                // Uses the first graph object (type 350, index 1). Without one nothing is shown,
                // but the action still counts as handled.
                csiGrafo grafo = (csiGrafo)component.getObject(350, 1);
                if (grafo!=null)
                {
                    grafo.setGrafo(getGrafo());
                    csiActionCommand.ShowCAD(component, this, grafo.csiType(),grafo.ID, 0);
                }
                return true;
            }

            else if (cmdName.Contains("Merge"))
            {
                // A cancelled dialog yields null and leaves the model unchanged. Otherwise the
                // chosen .acq file is opened as a separate component and merged into this one, and
                // a null component is skipped.
                string path = csiActionCommand.OpenFileDialog(component,this, "Selezionare un acquedotto", "File acquedotto (*.acq)|*.acq", "");
                if (path != null)
                {
                    csiComponent newReteTrasporto = csiActionCommand.createComponent(component, this, path);
                    if (newReteTrasporto != null) component.Merge(newReteTrasporto, null);

                }
                return true;
            }

            // Titles matched by none of the tests fall through to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        
        
        
        /*
         * Metodi ausiliari del csiReteTrasporto
         * */
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            // View modes are 1-based: viewmode 2 with modes {A, B, C} gives B, while 0 or 4 falls
            // back to A, and with no modes the label is empty. Since getViewMode returns null in
            // this class, the label is empty here.
            List<string> viewmodes = getViewMode(mode.drawmode);
            if (viewmodes==null|| viewmodes.Count == 0) return "";
            if (mode.viewmode > 0 && mode.viewmode <= viewmodes.Count) return viewmodes[mode.viewmode - 1];
            return viewmodes[0];
        }

        public virtual double getLunghezza()
        {
            return 0;
        }

        public virtual List<csiObjectMsgLink> check()
        {
            return null;
        }

        /// <summary>
        /// Returns null in this class; the schema command passes the result straight to setGrafo.
        /// </summary>
        public virtual Grafo getGrafo()
        {
            return null;
        }

        public virtual int getBIMManagerType()
        {
            return 299;
        }

        //gestione localizzazioni
        public virtual string[] getConfigurationElementsForModify()
        {
            return new string[] { "(non assegnato)" };
        }

        /// <summary>
        /// Goes through the X and Y setters, so the whole outline translates rigidly and is saved
        /// twice, once per axis.
        /// </summary>
        public void moveLocation(IEdsCADView cadview, double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        /// <summary>
        /// Takes absolute coordinates and stores them relative to the reference offset; without Z,
        /// every point gets z = 0. The array is replaced, so the vertex count follows X.Length.
        /// </summary>
        public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z)
        {
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                if (!object.Equals(Z, null)) coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                else coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0.0);
            }
            saveCoords(0, coords);
        }

        /// <summary>
        /// index is 1-based. After the move, the outline passes through Polygon.trasform2Standard
        /// and is then saved for draw mode 0.
        /// </summary>
        public void moveVertex(int index, double dx, double dy)
        {
            coords = loadCoords(0);
            // With no stored outline there is no vertex to move, so nothing is saved.
            if (object.Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        public void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (object.Equals(coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// x and y are absolute and are turned into relative values by subtracting the reference
        /// offset, as in setLocation.
        /// </summary>
        public void insertVertex(int index, double x, double y)
        {
            coords = loadCoords(0);
            if (object.Equals(coords, null)) return;
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Works on the cached coords without reloading and returns the extent along x, y and z.
        /// For example, points (0,0,1) and (4,3,6) give {4, 3, 5}, while an empty outline yields
        /// -2e9 on every axis.
        /// </summary>
        public double[] getDim()
        {
            double minX = +1.0e+9;
            double minY = +1.0e+9;
            double minZ = +1.0e+9;
            double maxX = -1.0e+9;
            double maxY = -1.0e+9;
            double maxZ = -1.0e+9;
            foreach (point3D r in coords)
            {
                if (r.x < minX) minX = r.x;
                if (r.x > maxX) maxX = r.x;
                if (r.y < minY) minY = r.y;
                if (r.y > maxY) maxY = r.y;
                if (r.z < minZ) minZ = r.z;
                if (r.z > maxZ) maxZ = r.z;
            }
            return new double[] { maxX - minX, maxY - minY, maxZ - minZ };
        }

        /// <summary>
        /// The point is ignored; elevation is always taken at the territory's local origin.
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }

        public double getZo()
        {
            return territorio.getZ(0.0, 0.0, uSdM.m, false);
        }

        public double getH(double x, double y)
        {
            return 0;
        }

        [Browsable(false)]
        public string Access
        {
            get { return getVarS("Access"); }
            set { setVar("Access", value); }
        }

  
        
        [Browsable(false)]
        [DescriptionAttribute("Territorio")]
        [CategoryAttribute("A) Generale")]
        public String Territorio
        {
            get
            {
                // A stored "0" counts as no territory: it is overwritten with an empty string and
                // persisted before the value is read back.
                string val=getVarS("Territorio");
                if(val.Equals("0")) setVar("Territorio","");
                return getVarS("Territorio");
                
            }
            set { setVar("Territorio", value); }
        }


        [DescriptionAttribute("Tipologia")]
        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Passes the first entry of the shared type list as the default.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [DescriptionAttribute("Tipo di aggregazione del sistema")]
        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Aggregazione
        {
            // Passes verifica progettuale, the first aggregation value, as the default.
            get { return getCheckString("Aggregazione", _ListofTipoAggregazione[0]); }
            set { setVar("Aggregazione", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Json(true)]
        [DescriptionAttribute("Comune")]
        [CategoryAttribute("A) Generale")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
    
        [DescriptionAttribute("Provincia")]
        [CategoryAttribute("A) Generale")]
        [Json(true)]
        public string Prov
        {
            get { return getVarS("Prov"); }
            set { setVar("Prov", value); }
        }
        
        [DescriptionAttribute("Anno di costruzione")]
        [CategoryAttribute("A) Generale")]
        [Json(true)]
        public int Anno
        {
            get { return getVarI("Anno"); }
            set { setVar("Anno", value); }
        }
        [DescriptionAttribute("Direzione del NORD (°)")]
        [CategoryAttribute("A) Generale")]
        [Json(true)]
        public double Nord
        {
            get { return getVarD("Nord"); }
            set { setVar("Nord", value); }
        }

        [DescriptionAttribute("Coordinata relativa X del punto base")]
        [CategoryAttribute("B) Posizione")]
        [Extended(true)]
        public double X
        {
            get
            {
                // Loads lazily when the cache is empty; a missing or empty outline reads as 0.
                if (object.Equals(this.coords, null)) this.coords = loadCoords(0);
                if (object.Equals(this.coords, null)) return 0;
                if (this.coords.Length == 0) return 0;
                return this.coords[0].x;
            }
            set
            {
                if (object.Equals(this.coords, null)) coords = loadCoords(0);
                if (coords.Length == 0) return;

                // Moves the whole outline, not just the base point. For example, with coords[0].x
                // = 10 and value 15, every vertex shifts by +5 and the result is saved. Assigning
                // through the foreach variable compiles only because point3D is a reference type,
                // so the array's points change.
                double dx = value - this.coords[0].x;
                foreach (point3D punto in this.coords) punto.x += dx;
                saveCoords(0, this.coords);
            }
        }
        
        [DescriptionAttribute("Coordinata relativa Y del punto base")]
        [CategoryAttribute("B) Posizione")]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (object.Equals(this.coords, null)) this.coords = loadCoords(0);
                if (object.Equals(this.coords, null)) return 0;
                if (this.coords.Length == 0) return 0;
                return this.coords[0].y;
            }
            set
            {
                if (object.Equals(this.coords, null)) coords = loadCoords(0);
                if (coords.Length == 0) return;
                // The same rigid translation as X, along y.
                double dy = value - this.coords[0].y;
                foreach (point3D punto in this.coords) punto.y += dy;
                saveCoords(0, this.coords);
            }
        }
   
        [DescriptionAttribute("Coordinata relativa Z del punto base")]
        [CategoryAttribute("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            // Read-only: z comes from the base point, and there is no setter to shift it.
            get
            {
                if (object.Equals(this.coords, null)) this.coords = loadCoords(0);
                if (object.Equals(this.coords, null)) return 0;
                if (this.coords.Length == 0) return 0;
                return this.coords[0].z;
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Estensione lungo X")]
        [DescriptionAttribute("Estensione massima lungo X")]
        [CategoryAttribute("B) Posizione")]
        [Extended(true)]
        [Json(true)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double EstensioneX
        {
            // The extent lives on the territory: the getter reads its Lunghezza and the setter
            // writes its EstensioneX variable.
            get { return territorio.Lunghezza; }
            set { territorio.setVar("EstensioneX", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Estensione lungo Y")]
        [DescriptionAttribute("Estensione massima lungo Y")]
        [CategoryAttribute("B) Posizione")]
        [Extended(true)]
        [Json(true)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double EstensioneY
        {
            get { return territorio.Larghezza; }
            set { territorio.setVar("EstensioneY", value); }
        }

        [DescriptionAttribute("Coordinate assolute del punto base")]
        [CategoryAttribute("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public string PuntoBase
        {
            get
            {
                // Absolute position is the reference offset at the base point plus the relative X,
                // Y and Z. For example, offset (1000, 2000, 0) with base point (12.5, 3, 0) reads
                // (1012.50,2003.00,0.00), using the decimal separator of the current culture.
                csiRifInfo rif=getRif(X,Y);
                double xa = rif.x + X;
                double ya = rif.y + Y;
                double za = rif.z + Z;
                string s = "(" + xa.ToString("0.00") + "," + ya.ToString("0.00") + "," + za.ToString("0.00") + ")";
                return s;
            }
        }


        [DisplayName("Lunghezze automatiche")]
        [DescriptionAttribute("Lunghezze di calcolo automaticamente impostate dalla planimetria")]
        [CategoryAttribute("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            // Besides storing the flag, the setter mirrors it into the static
            // csiEMTrasporto.bLengthAutom, which is shared process-wide.
            set { setVar("LungCalcAutom", value);
                csiEMTrasporto.bLengthAutom = value;
            }
        }

        [DisplayName("Pendenze automatiche")]
        [DescriptionAttribute("Pendenze di calcolo automaticamente impostate dalla altimetria")]
        [CategoryAttribute("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool PendCalcAutom
        {
            get { return getVarB("PendCalcAutom"); }
            // The setter mirrors this flag into the static csiEMTrasporto.bPendAutom in the same
            // way.
            set { setVar("PendCalcAutom", value);
                csiEMTrasporto.bPendAutom = value;
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza sezione default")]
        [DescriptionAttribute("Larghezza di default per le nuove sezioni")]
        [CategoryAttribute("M) Modellazione")]
        public double LargSezione
        {
            get { return getVarD("LargSezione"); }
            set { setVar("LargSezione", value);
            }
        }

        [DisplayName("Punti sezione default")]
        [DescriptionAttribute("Numero di punti di default per le nuove sezioni")]
        [CategoryAttribute("M) Modellazione")]
        public int NPuntiSezione
        {
            get { return getVarI("NPuntiSezione"); }
            set { setVar("NPuntiSezione", value);
                }
        }


        public const string catModello = "M) Modellazione";

        public override void draw(csiDrawMode mode)
        {
            // The object being edited in this view; the territory is skipped when it is that
            // object.
            csiObject current = component.getDrawObject(mode.view);
            bool objInEdit = current.csiType() == this.csiType();
            //disegno i riferimenti della rete
            if(mode.drawmode!=10) component.drawReferences(mode, getLink());
            csiDrawMode cm;
            if (mode.bShowContainer)
            {

                csiObject t = this.territorio;
                //disegno il territorio se non sono in editing della rete di trasporto
                if (t!=null && !object.ReferenceEquals(t, current)) //se non in edit del territorio
                {
                    cm = new csiDrawMode(mode.view, mode.drawmode, false, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode,mode.bOnlyModified);
                    // The territory is drawn only outside 3D mode.
                    if (mode.drawmode != csiDrawMode.DRAW_3D) t.draw(cm);
                }
            }

            if (mode.bShowChildreen)
            {
                // Child draw mode that carries over the caller's tags and export-layer setting.
                cm = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode,mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
                cm.tags = mode.tags;
                cm.EsportaLayer = mode.EsportaLayer;
                //imposta il layer di default che puo' cambiare durante la draw
                //ad esempio disegnando le condotte
                List<csiObjectAccess> p = component.getAccessObject(csiType());
                if (p != null)
                {
                    for (int i = 1; i <= p.Count; i++)
                    {

                        csiObjectAccess obj = (csiObjectAccess)p[i - 1];
                        obj.bDrawShow = true;

                        //disegna sistemi puntuali (nodi,opere e netele) solo in 2d  
                        if (!obj.bDrawShow && mode.drawmode == 0) continue;
                        //disegna sistemi lineari (condotte) solo in 3d  
                        if (!obj.bDraw3DShow && mode.drawmode == csiDrawMode.DRAW_3D) continue;

                        /* entita estesa generalmente con topologia */
                        csiObject o = component.getObject(obj.ot_type, 0);
                        if (o != null)
                        {
                            // disegno gli oggetti
                            string layName = o.getLayerName(mode);
                            // A child type is drawn only when its layer is present in the view,
                            // and the view switches to that layer first so the objects land on it.
                            if (mode.view.isOnLayer(layName))
                            {
                                mode.view.changeLayer(layName);
                                cm.bShowChildreen =obj.bShowChildreen;
                                cm.bShowContainer = obj.bShowContainer;
                                component.drawObjects(obj.ot_type, mode);
                                
                            }
                            //disegno le etichette
                            if (o.HasEtichette())
                            {
                                // Labels are objects of type 260, selected by the element type's
                                // object name and by a view key built from the draw mode number
                                // and the view mode name.
                                string linkView = mode.drawmode.ToString();
                                if (!mode.viewmode.Equals("")) linkView += "." + mode.viewmodeName;
                                csiObject[] objs = component.getObjects(260, "TipoElemento", o.objectName(), "LinkView", linkView, false);
                                if (objs != null)
                                {
                                    foreach (csiObject et in objs) et.draw(mode);
                                }
                            }
    
                        }
                    }
                }
                //disegno i profili nel caso di visualizzazione definizione profili
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    // Profiles (type 5026) are walked by 1-based index. Those without elements, or
                    // whose name starts with an underscore, are skipped; each remaining one is
                    // drawn in mode 3 on its own layer.
                    for (int i = 1; i <= component.getDataCount(5026); i++)
                    {
                        csiProfilo o = (csiProfilo)component.getObject(5026, i);
                        if (o.Elementi == null || o.Elementi.Length < 1) continue;
                        if (o.Nome.StartsWith("_")) continue;
                        mode.view.changeLayer(o.getLayerName(mode));
                        csiDrawMode cm2 = new csiDrawMode(mode.view, 3, true, true, mode.viewmode, mode.viewmodeName);
                        o.draw(cm2);
                    }
                }
            }

            // Resets to layer 0 so that later drawing does not inherit the last child layer.
            mode.view.changeLayer("0");
                    
        }

        /// <summary>
        /// For Comune, opens the municipality list (type 108) and returns the name of whatever is
        /// then current, or an empty string when none is. Any other variable returns the incoming
        /// value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Comune"))
            {
                csiActionCommand showcmd = new csiActionCommand(this.component, this);
                showcmd.SelectByListEditor("Seleziona da lista comuni", 108, "", true);
                csiComune comune = (csiComune)component.getObject(108, component.getCurrentObject(108));
                if (!object.Equals(comune, null)) return comune.Nome;
                return "";
            }
            return value;
        }
    }
}
