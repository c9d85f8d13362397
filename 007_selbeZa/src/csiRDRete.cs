/*
 * Models one network object of nodes (type 1001), reaches (type 1002) and a rain law (type 1003).
 * It keeps its settings as named variables behind property-grid properties, and keeps a boundary
 * polygon in the cached coords field, which is reloaded from storage slot 0 and saved after every
 * edit. getCommands builds the menu, keyed by title, and ExecuteAction rebuilds that menu to find
 * which title was chosen. "Calcola" sends run() to CalculateProcess, and run() branches on
 * Simulazione. runClassic feeds the network into an FgnNet and writes discharge, velocity and
 * depth back onto each reach. runSWMM writes an INP model, runs swmm5.exe on it, and then loads
 * either the output or the report's errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRDRete : csiDistributionSystem, ICsiViewObject
    {
        #region variabili
        /// <summary>
        /// Category names for the property attributes below. The letter prefixes make any view that
        /// sorts categories by name show them in the order A, B, D, M, O.1, O.2, R.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catDate = "D) Date e tempi di simulazione";
        public const string catModello = "M) Modellazione";
        public const string catOpzioniProgetto = "O.1) Opzioni progetto";
        public const string catOpzioniSimulazione = "O.2) Opzioni simulazione";
        public const string catRiepilogo = "R) Riepilogo";

        public static string[] _ListofTipoFormulaCalcolo = null;
        public static string[] _ListofTipoFormulaScabrezza = null;
        /// <summary>
        /// The dropdown choices for TipoRete, served by objStringConverter. Index 0 is the default
        /// that the TipoRete getter passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipoRete = new string[] {"fognatura","rete di scarico","rete di canali"};
        public static string[] _ListofTipoAggregazione =  new string[]{ "verifica progettuale","sottoreti","simulazione","evoluzione"};
        public static string[] _ListofConfig = null;
        /// <summary>
        /// The flow units offered for UdmQ. The first entry, "l/sec", is the default, and getkQ
        /// turns it into a factor of 1000.
        /// </summary>
        public static string[] _ListofUdmQ = new string[] { "l/sec", "mc/sec" };

        /// <summary>
        /// A static flag shared by every instance. When it is true, getCommands also offers
        /// "Disegna 3D", unless the configuration key View3D.Disable is set.
        /// </summary>
        public static bool bDisegna3D = false;
        public static bool bCalc = true;

        /// <summary>
        /// Static file names. filenameInp is copied into the "Lancia SWMM" command each time
        /// getCommands builds the menu, so a later change only shows up after the menu is rebuilt.
        /// </summary>
        public static string filenameRpt = "";
        public static string filenameOut = "";
        public static string filenameInp = "";

        /// <summary>
        /// The polygon vertices, stored relative to the reference point from getRif: setLocation
        /// subtracts it and PuntoBase adds it back. This array is a cache of loadCoords(0), and
        /// every edit must call saveCoords to persist.
        /// </summary>
        public point3D[] coords;
        #endregion
        #region inizializzazioni
        /// <summary>
        /// This constructor skips init, so coords stays null until X, Y, Z or getBounds loads it
        /// from storage.
        /// </summary>
        public csiRDRete(csiComponent component) : base(component)
		{
		}

		public csiRDRete(csiComponent component,int index) : base(component, index)
		{
            init();
        }

        /// <summary>
        /// Passing bInit as false builds the object without naming it or touching its stored
        /// coordinates.
        /// </summary>
        public csiRDRete(csiComponent component, int index,bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// When the name is empty, init takes the next free name for this type from the component.
        /// A stored polygon with fewer than 4 vertices, or none, is replaced by the default square.
        /// OffsetTratti is overwritten with "Elevazione" on every init, whatever was stored before.
        /// </summary>
        public override void init()
        {
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");
            coords = loadCoords(0);
            if (coords == null || coords.Length < 4) setBounds();
            OffsetTratti = "Elevazione";
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Writes a 1000 by 1000 square, counter-clockwise from the origin, into both the cache and
        /// storage slot 0. Any earlier polygon in that slot is lost.
        /// </summary>
        public void setBounds()
        {
            coords = new point3D[4];
            coords[0] = new point3D(0, 0);
            coords[1] = new point3D(1000, 0);
            coords[2] = new point3D(1000, 1000);
            coords[3] = new point3D(0, 1000);
            saveCoords(0, coords);
        }


        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Position fields and OffsetTratti are hidden in both modes. In classic mode the
        /// simulation times and SWMM options are also hidden. In simulation mode only the classic
        /// solver settings, MetodoCalcolo and Precisione, are hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();

            l.AddRange(new string[] {"X","Y","Z","PuntoBase","Elementi","LargSezione", "NPuntiSezione", "OffsetTratti" });
            if (!IsSimulation())
            {
                l.AddRange(new string[] { "OraInizioSimulazione", "OraFineSimulazione", "Passo" });
                l.AddRange(new string[] { "OffsetTratti", "ModelloRouting", "ModelloInfiltrazione", "Allagamenti"});
            }
            else
            {
                l.AddRange(new string[] { "MetodoCalcolo", "Precisione" });
            }
            return l.ToArray();
        }

        /// <summary>
        /// With no shared CAD file, the drawing name is getActiveFileName(3) plus
        /// getActiveFileName(2) plus ".", objectGoodName() and ".dwg". A shared name that already
        /// contains a directory is returned unchanged. A bare shared name is placed after the same
        /// two-part prefix with a backslash.
        /// </summary>
        public override string getViewName(csiDrawMode mode)
        {
            string sharedCad = component.getSharedCad(this, mode);
            if (sharedCad.Equals("")) return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + this.objectGoodName() + ".dwg";

            if (!Path.GetDirectoryName(sharedCad).Equals("")) return sharedCad;

            return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + sharedCad;
        }

        public override bool showWizard()
		{
			return true;
		}

        public override string objectName()
        {
            return "RDRete";
        }

		/// <summary>
		/// The type code this object reports. getCommands uses it as ot_type, and draw uses it to
		/// look up the access list of child types.
		/// </summary>
		public override int csiType()
		{
			return 5076;
		}

		public override int getIcon(int mode)
		{
			return 177;
		}

        public override string getName()
        {
            return this.Nome;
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
        /// Reloads the polygon for the requested draw mode; a null mode counts as mode 0. If
        /// nothing is stored, the default square is written to slot 0 and the method reloads. For a
        /// draw mode other than 0 that second load can still give null, and then the method returns
        /// null.
        /// </summary>
        public override double[] getBounds(csiDrawMode mode)
        {
            int drawmode = 0;
            if (mode != null) drawmode = mode.drawmode;
            this.coords = loadCoords(drawmode);

            if (coords == null)
            {
                setBounds();
                this.coords = loadCoords(drawmode);
            }
            if (coords == null) return null;

            // The ±1e9 starting values are the sentinels for the min/max scan. The default square
            // gives [0, 0, 1000, 1000]. An empty array leaves them untouched, so the result is
            // [1e9, 1e9, -1e9, -1e9].
            double xmin = 1000000000;
            double ymin = 1000000000;
            double xmax = -1000000000;
            double ymax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
            }
            // The result order is xmin, ymin, xmax, ymax.
            double[] coords2 = new double[4];
            coords2[0] = xmin;
            coords2[1] = ymin;
            coords2[2] = xmax;
            coords2[3] = ymax;
            return coords2;
        }


        /// <summary>
        /// Gets the list of viewmode available for this object
        /// </summary>
        /// <returns>the list of view mode</returns>
        public override List<string> getViewMode(int drawmode)
        {
            // Returning null makes getViewModeLabel answer "" for this class, unless a subclass
            // overrides this. Then the "Definizione profili" branch in draw never runs.
            return null;
        }
        #endregion

        #region override
        /// <summary>
        /// When the viewing object is of this object's parent type, a fixed csiRifInfo(0,0,0,1,0)
        /// is returned. Any other viewer gets the base reference.
        /// </summary>
        public override csiRifInfo getRif(csiObject objView)
        {
            if (objView.csiType() == this.csiParent())
            {
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
            else return base.getRif(objView);
        }
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            return 0;
        }
        #endregion
        #region comandi
        /// <summary>
        /// Each command is stored under its title, and Dictionary.Add throws on a repeated title.
        /// ExecuteAction matches on these same title strings, so renaming a title here means
        /// changing the comparison there too.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = new Dictionary<string, csiActionCommand>();

            // Command 6 with this object's type and ID opens its properties in the CAD and list
            // views.
            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = 6;
            c.ot_type = this.csiType();
            c.objID = ID;
            c.title = "Proprietà";
            c.icon = 14;
            c.bCADView = true;
            c.bDataListView = true;
            cmd.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 5;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1058;
            c.bDataEditView = true;
            c.title = "Disegna";
            cmd.Add(c.title, c);

            // The 3D drawing entry is the same draw command (5) with drawmode 1. It appears only
            // when the static bDisegna3D flag is on and View3D.Disable is false, with false as the
            // default.
            if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                c = new csiActionCommand(component, this);
                c.cmd = 5;
                c.ot_type = this.csiType();
                c.objID = this.ID;
                c.drawmode = 1;
                c.title = "Disegna 3D";
                c.icon = 413;
                cmd.Add(c.title, c);
            }

            // Commands with bSend2obj get cmd = cmd.Count + 1, so their number depends on how many
            // entries were added before them. For example, without the 3D entry "Check modello" is
            // number 3 and "Disegna profilo" is number 4. Reordering the additions renumbers them.
            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = cmd.Count + 1;
            c.bCADView = true;
            c.bDataEditView = true;
            c.bDataListView = true;
            c.ot_type = this.csiType();
            c.objID = this.ID;
            c.title = "Check modello";
            c.icon = 1135;
            c.bRefreshView = false;
            c.bDataTreeView = true;
            cmd.Add(c.title, c);




            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = cmd.Count + 1;
            c.bRefreshView = false;
            c.bCADView = true;
            c.icon = 328;
            c.ot_type = this.csiType();
            c.objID = this.ID;
            c.title = "Disegna profilo";
            c.bMultipleAction = false;
            c.bGISView = true;
            c.bDataTreeView = false;
            cmd.Add(c.title, c);

          
                // The SWMM group appears only in simulation mode. "Importa file INP" is tied to
                // objID 1 rather than this object's ID.
                if (this.Simulazione)
                {
                    c = new csiActionCommand(component, this);
                    c.cmd = cmd.Count + 1;
                    c.bSend2obj = true;
                    c.ot_type = this.csiType();
                    c.objID = 1;
                    c.icon = 1193;
                    c.title = "Importa file INP";
                    c.menu_group = "SWMM";
                    c.bDataEditView = true;
                    c.bListAction = true;
                    c.bNoObjAction = true;
                    c.bCADView = true;
                    c.bDataTreeView = true;
                    cmd.Add(c.title, c);

                    c = new csiActionCommand(component, this);
                    c.cmd = cmd.Count + 1;
                    c.bSend2obj = true;
                    c.menu_group = "SWMM";
                    c.ot_type = this.csiType();
                    c.objID = this.ID;
                    c.title = "Esporta file INP";
                    c.bListAction = true;
                    c.bNoObjAction = true;
                    c.icon = 2;
                    c.bDataEditView = true;
                    c.bCADView = true;
                    c.bDataTreeView = true;
                    cmd.Add(c.title, c);


                    // Command 165 launches with a filename. "Lancia SWMM" takes the static
                    // filenameInp as it is at build time.
                    c = new csiActionCommand(component, this);
                    c.cmd = 165;
                    c.filename = filenameInp;
                    c.menu_group = "SWMM";
                    c.title = "Lancia SWMM";
                    c.icon = 347;
                    c.bDataEditView = true;
                    c.bListAction = true;
                    c.bNoObjAction = true;
                    c.bCADView = true;
                    cmd.Add(c.title, c);


                    // This points at the model file with its extension changed to .inp, the same
                    // path that runSWMM and exportINP write.
                    c = new csiActionCommand(component, this);
                    c.cmd = 165;
                    c.filename = Path.ChangeExtension(component.getActiveFileName(0), "inp");
                    c.menu_group = "SWMM";
                    c.title = "Apri file con SWMM";
                    c.icon = 347;
                    c.bDataEditView = true;
                    c.bListAction = true;
                    c.bNoObjAction = true;
                    c.bCADView = true;

                    cmd.Add(c.title, c);
                }
                else
                {
                   
                    // In classic mode the menu instead offers the properties of the first
                    // type-1003 object, the rain law that runClassic reads at index 1.
                    c = new csiActionCommand(component, this);
                    c.cmd = 6;
                    c.ot_type = 1003;
                    c.objID = 0;
                    c.title = "Legge pioggia";
                    c.icon = 1180;
                    c.bCADView = true;
                    c.bDataListView = true;
                    c.bDataEditView = true;
                    cmd.Add(c.title, c);

                   
                }


                // "Calcola" is offered in both modes. ExecuteAction sends it to CalculateProcess,
                // which calls run().
                c = new csiActionCommand(component, this);
                c.cmd = cmd.Count + 1;
                c.bSend2obj = true;
                c.ot_type = this.csiType();
                c.objID = this.ID;
                c.icon = 1055;
                c.title = "Calcola";
                c.bDataEditView = true;
                c.bCADView = true;
                cmd.Add(c.title, c);

                // The Player command (69) is offered only in simulation mode.
                if (this.Simulazione)
                {
                    c = new csiActionCommand(component, this);
                    c.cmd = 69;
                    c.ot_type = this.csiType();
                    c.objID = this.ID;
                    c.title = "Player";
                    c.icon = 304;
                    c.bDataEditView = true;
                    c.bCADView = true;
                    cmd.Add(c.title, c);
                }
            



            return cmd;
        }

        /// <summary>
        /// The chosen action is turned back into a title by rebuilding the menu, so the menu must
        /// be built the same way as when it was shown. For example, a Simulazione change in between
        /// shifts the cmd.Count-based numbers.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);

            // Any title starting with "Check" runs check() and returns true without using the
            // list. In this class check() returns null.
            if (cmdKey.StartsWith("Check"))
            {
                List<csiObjectMsgLink> l = check();
                return true;
            }
            else


            if (cmdKey.Equals("Importa file INP"))
            {
                // An empty string from the file dialog means nothing was chosen, and the method
                // returns without a message.
                string fileDir = csiActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
                if (!fileDir.Equals(""))
                {
                    try
                    {
                        (component as csiRetiDeflusso).importINP(fileDir);
                    }
                    catch (System.Exception ex)
                    {
                        // On an import exception the error text is shown and the success message
                        // is skipped.
                        csiActionCommand.ShowMessage(component, this, "Impossibile importare il file: " + ex.Message);
                        return true;
                    }
                    csiActionCommand.ShowMessage(component, this, "File importato con successo");
                }
                return true;
            }
            else if (cmdKey.Equals("Calcola"))
            {
                // The calculation runs through CalculateProcess, which receives run as an
                // executeProcess2DelegateI. The method returns true at once.
                csiActionCommand ac = new csiActionCommand(component, sender);
                ac.CalculateProcess("Calcolo", new executeProcess2DelegateI(this.run), 0);
                return true;
            }
            else if (cmdKey.Contains("Esporta file INP"))
            {
                // exportINP returns false only when the user refuses to overwrite an existing .inp
                // file.
                if (!this.exportINP())
                    csiActionCommand.ShowMessage(component, this, "File non esportato");
                else
                    csiActionCommand.ShowMessage(component, this, "File esportato con successo");
                return true;
            }
            else if (cmdKey.Equals("Disegna profilo"))
            {
                // Asks for the start node and then the end node. An empty answer at either prompt
                // ends the command without drawing anything.
                string sNodA = "";
                sNodA = csiActionCommand.getInputString(component, this, "Nodo iniziale", sNodA, 250);
                if (!sNodA.Equals(""))
                {
                    string sNodB = "";
                    sNodB = csiActionCommand.getInputString(component, this, "Nodo finale", sNodB, 250);
                    if (!sNodB.Equals(""))
                    {
                        // getProfilo returns the element list between the two nodes. A null or
                        // empty result means nothing is drawn.
                        string els = (component as csiRetiDeflusso).getProfilo(sNodA, sNodB);
                        if (els != null && !els.Equals(""))
                        {
                            // The working profile is named "_profilo" plus this network's name.
                            // The leading underscore keeps it out of the "Definizione profili"
                            // drawing loop in draw.
                            string nome = "_profilo" + this.Nome;
                            csiProfilo profilo = (csiProfilo)component.getObject(5026, "Nome", nome);
                            // A profile with that name is kept only if its first element points at
                            // this network's ID. Otherwise it is removed and rebuilt. A kept
                            // profile is reused as stored: els is applied only when a new profile
                            // is created.
                            if (profilo != null && (profilo.Elementi == null || profilo.Elementi[0] == null || profilo.Elementi[0].objID != this.ID))
                            {
                                component.removeObject(5026, profilo.ID);
                                profilo = null;
                            }
                            if (profilo == null)
                            {
                                profilo = new csiProfilo(component);
                                profilo.createDataRow();
                                profilo.setDefault();
                                profilo.Nome = nome;
                                profilo.Tipo = 10;
                                profilo.setElements(els);
                                profilo.Descrizione = "Profilo " + profilo.Nome;
                                component.addNewObject(profilo);
                            }
                            // Switches the view to the draw command (5) of the profile in drawmode
                            // 2.
                            csiActionCommand ca = new csiActionCommand(component, this);
                            ca.cmd = 5;
                            ca.ot_type = profilo.csiType();
                            ca.objID = profilo.ID;
                            ca.drawmode = 2;
                            component.switchCommand(ca);
                        }
                    }
                }
                return true;
            }
            // Titles not handled above, such as "Proprietà" or "Disegna", go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Any child whose name contains "pioggia", in any letter case, is enabled only in
        /// simulation mode. Every other child is always enabled.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (child.ToLower().Contains("pioggia")) return this.IsSimulation();
            return true;
        }
        /// <summary>
        /// viewmode is 1-based. For a list ["A","B"], viewmode 2 gives "B", while 0 or 3 falls back
        /// to "A". A null or empty list gives "".
        /// </summary>
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            List<string> l = getViewMode(mode.drawmode);
            if (l == null || l.Count == 0) return "";
            if (mode.viewmode > 0 && mode.viewmode <= l.Count) return l[mode.viewmode - 1];
            return l[0];
        }

        /// <summary>
        /// Base defaults that subclasses may override. check() returning null is what the "Check"
        /// command gets here.
        /// </summary>
        public virtual double getLunghezza()
        {
            return 0;
        }
        public virtual List<csiObjectMsgLink> check()
        {
            return null;
        }
        public virtual Grafo getGrafo()
        {
            return null;
        }

        /// <summary>
        /// Moves the whole polygon through the X and Y setters, each of which shifts every vertex
        /// and saves.
        /// </summary>
        public void moveLocation(IEdsCADView cadview, double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        /// <summary>
        /// Takes absolute vertex arrays and stores them relative to getRif. Y, and Z when given,
        /// must be at least as long as X. When Z is null, every z is set to 0.
        /// </summary>
        public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z)
        {
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                if (Z != null) coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                else coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
            }
            saveCoords(0, coords);
        }

        /// <summary>
        /// index is 1-based, so index 1 moves coords[0]. The polygon is reloaded from storage
        /// first, which drops any unsaved change in the cache. An index outside 1..Length throws.
        /// </summary>
        public void moveVertex(int index, double dx, double dy)
        {
            coords = loadCoords(0);
            if (coords == null) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            // After each vertex edit the polygon goes through Polygon.trasform2Standard before
            // saving, here and in removeVertex and insertVertex.
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        public void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (coords == null) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// The new point comes in absolute coordinates and is made relative with getRif. moveVertex
        /// needs no such step because it applies deltas.
        /// </summary>
        public void insertVertex(int index, double x, double y)
        {
            coords = loadCoords(0);
            if (coords == null) return;
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Scales results computed in mc/sec to the chosen unit. With "l/sec", 0.25 becomes 250;
        /// any other value leaves the factor at 1.
        /// </summary>
        public double getkQ()
        {
            return UdmQ == "l/sec" ? 1000 : 1;
        }

        public bool IsSimulation()
        {
            return Simulazione;
        }

        /// <summary>
        /// Works on the cached coords as they are, without reloading, so coords must already be
        /// loaded. The default square gives [1000, 1000, 0].
        /// </summary>
        public double[] getDim()
        {
            double xmin = 1000000000;
            double ymin = 1000000000;
            double zmin = 1000000000;
            double xmax = -1000000000;
            double ymax = -1000000000;
            double zmax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
                if (p.z < zmin) zmin = p.z;
                if (p.z > zmax) zmax = p.z;
            }
            double[] dim = new double[3];
            dim[0] = xmax - xmin;
            dim[1] = ymax - ymin;
            dim[2] = zmax - zmin;
            return dim;
        }

        public double getZo(double x, double y)
        {
            return getZo();
        }

        public double getZo()
        {
            return 0;
        }

        public double getH(double x, double y)
        {
            return 0;
        }

        /// <summary>
        /// Returns the first object of type 184, cast to csiSimulazione.
        /// </summary>
        public csiSimulazione getSimulation()
        {
            return (csiSimulazione)component.getObject(184, 1);
        }

        public void onChangeDates()
        {
        }
        #endregion
        #region localization
        /// <summary>
        /// Like the other properties below, the title is kept as a named variable through getVarS
        /// and setVar.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Titolo")]
        [Description("Titolo")]
        [Category(catGenerale)]
        public string Title
        {
            get
            {
                return getVarS("Title");
            }
            set
            {
                setVar("Title", value);
            }
        }

        /// <summary>
        /// Gives a property a fixed dropdown, chosen by its property name. Since the values are
        /// exclusive, typed text outside the list is not offered. Any property that uses this
        /// converter but is not named here gets null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoRete")) return new StandardValuesCollection(csiRDRete._ListofTipoRete);
                else if (context.PropertyDescriptor.Name.Equals("MetodoCalcolo")) return new StandardValuesCollection(FgnNet._ListofMetodiEstesi);
                else if (context.PropertyDescriptor.Name.Equals("FormulaResistenza")) return new StandardValuesCollection(FgnNet._ListofFormula);
                else if (context.PropertyDescriptor.Name.Equals("OffsetTratti")) return new StandardValuesCollection(SWMM._ListofLinkOffsetRD);
                else if (context.PropertyDescriptor.Name.Equals("ModelloRouting")) return new StandardValuesCollection(SWMM._ListofRoutingRD);
                else if (context.PropertyDescriptor.Name.Equals("ModelloInfiltrazione")) return new StandardValuesCollection(SWMM._ListofInfiltrationRD);
                else if (context.PropertyDescriptor.Name.Equals("UdmQ")) return new StandardValuesCollection(csiRDRete._ListofUdmQ);
                return null;
            }
        }

        [DisplayName("Tipo di rete")]
        [Description("Tipo di rete")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String TipoRete
        {
            get
            {
                // The first list entry is passed to getCheckString as the fallback, as the other
                // list-backed getters do with their own lists.
                return getCheckString("TipoRete", _ListofTipoRete[0]);
            }
            set
            {
                setVar("TipoRete", value);
            }
        }


        [DisplayName("Unità di misura portate")]
        [Description("Unità di misura delle portate")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String UdmQ
        {
            get
            {
                return getCheckString("UdmQ", _ListofUdmQ[0]);
            }
            set
            {
                setVar("UdmQ", value);
            }
        }

        /// <summary>
        /// This flag decides the command set in getCommands, the hidden properties, the rain-child
        /// rule in isEnabledChild, and the branch in run().
        /// </summary>
        [DisplayName("Simulazione")]
        [Description("Attiva i comandi relativi alla simulazione della rete")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Simulazione
        {
            get
            {
                return getVarB("Simulazione"); ;
            }
            set
            {
                setVar("Simulazione", value);
            }
        }


        [DisplayName("Metodo di calcolo")]
        [Description("Assegna il metodo di calcolo")]
        [Category(catOpzioniProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        public String MetodoCalcolo
        {
            get
            {
                return getCheckString("MetodoCalcolo", FgnNet._ListofMetodiEstesi[0]);
            }
            set
            {
                setVar("MetodoCalcolo", value);
            }
        }


        [RangeAttribute("[0.0001;1[")]
        [Description("Precisione di calcolo")]
        [Category(catOpzioniProgetto)]
        public double Precisione
        {
            // An unset or zero precision is written back as 0.001, but this read still returns 0.
            // Only the next read returns 0.001. runClassic passes whatever this returns to
            // setPrecisione.
            get
            {
                double d = getVarD("Precisione");
                if (d==0) setVar("Precisione", 0.001);
                return d;
            }
            set
            {
                // Writes go through setVarRange, in contrast to the plain setVar used by the other
                // properties.
                setVarRange("Precisione", value);
            }
        }


        [DisplayName("Formula di resistenza")]
        [Description("Assegna la formula di resistenza")]
        [Category(catOpzioniProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        public String FormulaResistenza
        {
            get
            {
                return getCheckString("FormulaResistenza", FgnNet._ListofFormula[0]);
            }
            set
            {
                setVar("FormulaResistenza", value);
            }
        }



        [Browsable(false)]
        public String Access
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



        /// <summary>
        /// Retrieves or sets the X coordinate of base point.
        /// </summary>
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double X
        {
            // Reads the first vertex's x, loading the polygon lazily. When nothing is stored or
            // the array is empty, it returns 0.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            // Moves the whole polygon so that the first vertex lands on the new x. If coords[0].x
            // is 10 and the value is 25, every vertex gains 15. This relies on loadCoords
            // returning an array.
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double deltaX = value - coords[0].x;
                foreach (point3D coord in coords)
                    coord.x += deltaX;
                saveCoords(0, coords);
            }
        }

        /// <summary>
        /// Retrieves or sets the Y coordinate of base point.
        /// </summary>
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            // Same translation as X, applied to y. The delta variable keeps the name deltaX.
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double deltaX = value - coords[0].y;
                foreach (point3D coord in coords)
                    coord.y += deltaX;
                saveCoords(0, coords);
            }
        }

        /// <summary>
        /// Retrieves or sets the Z coordinate of base point.
        /// </summary>
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            // Read-only. Changing the z of vertices goes only through setLocation.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].z;
            }
        }
        /// <summary>
        /// Retrieves the absolute coordinates of base point.
        /// </summary>
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public string PuntoBase
        {
            // The absolute base point is the reference plus the first vertex. With rif.x 1000 and
            // X 10 it shows 1010.00, with two decimals in the current culture's format.
            get
            {
                csiRifInfo rif = getRif(this.X, this.Y);
                double xx = rif.x + this.X;
                double yy = rif.y + this.Y;
                double zz = rif.z + this.Z;
                string res = "(" + xx.ToString("0.00") + "," + yy.ToString("0.00") + "," + zz.ToString("0.00") + ")";
                return res;
            }
        }



        [DisplayName("Lunghezze automatiche")]
        [Description("Lunghezze di calcolo automaticamente impostate dalla planimetria")]
        [Category(catModello)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool LungCalcAutom
        {
            get
            {
                return getVarB("LungCalcAutom");
            }
            // Besides storing the flag, the setter copies it to the static
            // csiEMTrasporto.bLengthAutom. The getter does not resync that static, so it only
            // changes on writes.
            set
            {
                setVar("LungCalcAutom", value);
                csiEMTrasporto.bLengthAutom = value;
            }
        }

        [DisplayName("Pendenze automatiche")]
        [Description("Pendenze di calcolo automaticamente impostate dalla altimetria")]
        [Category(catModello)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool PendCalcAutom
        {
            get
            {
                return getVarB("PendCalcAutom");
            }
            // Same as LungCalcAutom, mirroring to the static csiEMTrasporto.bPendAutom on write
            // only.
            set
            {
                setVar("PendCalcAutom", value);
                csiEMTrasporto.bPendAutom = value;
            }
        }


        [DisplayName("Nodi")]
        [Description("Nodi")]
        [Category(catRiepilogo)]
        public int Nodi
        {
            // Summary counts are recomputed on every read, stored under their own names, and
            // returned through setVarI. Nodi counts all type-1001 objects.
            get
            {
                return setVarI("Nodi", component.getDataCount(1001));
            }
        }
        [DisplayName("Vasche")]
        [Description("Vasche")]
        [Category(catRiepilogo)]
        public int Vasche
        {
            get
            {
                // Counts nodes whose Tipo is "vasca".
                return setVarI("Vasche", component.getDataCount(1001, "Tipo", "vasca"));
            }
        }

        [DisplayName("Tratti")]
        [Description("Tratti")]
        [Category(catRiepilogo)]
        public int Tratti
        {
            get
            {
                return setVarI("Tratti", component.getDataCount(1002));
            }
        }

        [DisplayName("Pompe")]
        [Description("Tratti pompa")]
        [Category(catRiepilogo)]
        public int Pompe
        {
            get
            {
                // Counts reaches whose Tipo is "pompa".
                return setVarI("Pompe", component.getDataCount(1002, "Tipo", "pompa"));
            }
        }

        [DisplayName("Offset tratti")]
        [Description("Offset dei tratti")]
        [Category(catOpzioniSimulazione)]
        [TypeConverter(typeof(objStringConverter))]
        public String OffsetTratti
        {
            // The choices come from SWMM._ListofLinkOffsetRD. Note that init resets this to
            // "Elevazione" each time it runs.
            get
            {
                return getCheckString("OffsetTratti", SWMM._ListofLinkOffsetRD[0]);
            }
            set
            {
                setVar("OffsetTratti", value);
            }
        }


        [DisplayName("Modello di routing")]
        [Description("Modello di routing")]
        [Category(catOpzioniSimulazione)]
        [TypeConverter(typeof(objStringConverter))]
        public String ModelloRouting
        {
            get
            {
                return getCheckString("ModelloRouting", SWMM._ListofRoutingRD[0]);
            }
            set
            {
                setVar("ModelloRouting", value);
            }
        }
        [DisplayName("Modello di infiltrazione")]
        [Description("Modello di infiltrazione")]
        [Category(catOpzioniSimulazione)]
        [TypeConverter(typeof(objStringConverter))]
        public String ModelloInfiltrazione
        {
            get
            {
                return getCheckString("ModelloInfiltrazione", SWMM._ListofInfiltrationRD[0]);
            }
            set
            {
                setVar("ModelloInfiltrazione", value);
            }
        }


        [DisplayName("Permessi allagamenti")]
        [Description("Vero se sono consentiti gli allagamenti")]
        [Category(catOpzioniSimulazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allagamenti
        {
            get
            {
                return getVarB("Allagamenti");
            }
            set
            {
                setVar("Allagamenti", value);
            }
        }



        /// <summary>
        /// Retrieves the begin of simulation.
        /// </summary>
        [DisplayName("Ora di inizio simulazione")]
        [Description("Ora di inizio simulazione nel formato HH:MM:SS")]
        [Category(catDate)]
        public string OraInizioSimulazione
        {
            // Kept as text in HH:MM:SS form. Nothing here parses or checks it.
            get
            {
                return getVarS("OraInizioSimulazione");
            }
            set
            {
                setVar("OraInizioSimulazione", value);
            }
        }


        /// <summary>
        /// Retrieves the end of simulation.
        /// </summary>
        [DisplayName("Ora di fine simulazione")]
        [Description("Orario della fine simulazione nel formato HH:MM:SS")]
        [Category(catDate)]
        public string OraFineSimulazione
        {
            get
            {
                return getVarS("OraFineSimulazione");
            }
            set
            {
                setVar("OraFineSimulazione", value);
            }
        }

        /// <summary>
        /// Retrieves the step of simulation.
        /// </summary>
        [DisplayName("Passo")]
        [Description("Passo nel formato HH:MM:SS")]
        [Category(catDate)]
        public string Passo
        {
            get
            {
                return getVarS("Passo");
            }
            set
            {
                setVar("Passo", value);
            }
        }
        #endregion

        #region disegno
        /// <summary>
        /// Draws references (skipped in drawmode 10), then optionally every child of the types
        /// listed as accessible from this type, their labels and the named profiles. Last, in
        /// "Simulazione" view, it draws the current simulation date. It always ends on layer "0".
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject oView = component.getDrawObject(mode.view);
            bool equalType = oView.csiType() == this.csiType();

            if (mode.drawmode != 10) component.drawReferences(mode, getLink());



            if (mode.bShowChildreen)
            {
                // mode2 copies the caller's settings for children. Its bShowChildreen and
                // bShowContainer are reset for each access entry further down.
                csiDrawMode mode2 = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);

                mode2.tags = mode.tags;
                mode2.EsportaLayer = mode.EsportaLayer;


                List<csiObjectAccess> items = component.getAccessObject(this.csiType());
                if (items != null)
                {
                    for (int idx = 1; idx <= items.Count; idx++)
                    {
                        csiObjectAccess access = items[idx - 1];
                        // bDrawShow is set to true just before it is tested, so in drawmode 0 no
                        // entry is skipped. Only drawmode 1 can skip an entry, through
                        // bDraw3DShow.
                        access.bDrawShow = true;
                        if (!access.bDrawShow && mode.drawmode == 0) continue;
                        if (!access.bDraw3DShow && mode.drawmode == 1) continue;
                        // Object index 0 of the child type serves only to get the layer name and
                        // label settings. The real children are then drawn by 1-based index up to
                        // getDataCount.
                        csiObject o = component.getObject(access.ot_type, 0);

                        if (o != null)
                        {
                            string layerName = o.getLayerName(mode);
                            if (mode.view.isOnLayer(layerName))
                            {
                                for (int idx2 = 1; idx2 <= component.getDataCount(access.ot_type); idx2++)
                                {
                                    csiObject child = component.getObject(access.ot_type, idx2);
                                    // The layer is switched before every child, since a child's
                                    // draw can leave a different layer active.
                                    mode.view.changeLayer(layerName);
                                    mode2.bShowChildreen = access.bShowChildreen;
                                    mode2.bShowContainer = access.bShowContainer;
                                    child.draw(mode2);
                                }
                            }
                            if (o.HasEtichette())
                            {
                                // Labels are type-260 objects matched on the child's objectName
                                // and a key made from the draw mode and the view-mode name. For
                                // example, drawmode 0 with viewmodeName "Simulazione" gives
                                // "0.Simulazione".
                                string key = mode.drawmode.ToString();
                                if (!mode.viewmode.Equals("")) key += "." + mode.viewmodeName;
                                csiObject[] labels = component.getObjects(260, "TipoElemento", o.objectName(), "LinkView", key, false);
                                if (labels != null)
                                {
                                    foreach (csiObject label in labels) label.draw(mode);
                                }
                            }
                        }
                    }
                }

                if (this.getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    // Profiles are drawn in their own drawmode 3 on their own layer. Those with no
                    // elements, and those whose name starts with "_", such as the working
                    // "_profilo" one, are skipped.
                    for (int idx3 = 1; idx3 <= component.getDataCount(5026); idx3++)
                    {
                        csiProfilo profilo = (csiProfilo)component.getObject(5026, idx3);
                        if (profilo.Elementi != null && profilo.Elementi.Length >= 1 && !profilo.Nome.StartsWith("_"))
                        {
                            mode.view.changeLayer(profilo.getLayerName(mode));
                            csiDrawMode m = new csiDrawMode(mode.view, 3, true, true, mode.viewmode, mode.viewmodeName);
                            profilo.draw(m);
                        }
                    }
                }

            }

            if (mode.viewmodeName.Equals("Simulazione"))
            {
                // In the simulation view, the simulation's current date is written as text at
                // (0,0) with size 10, if a simulation object exists.
                csiSimulazione s = this.component.getSimulObject() as csiSimulazione;
                if (s != null)
                    mode.cadView().addText(0, 0, s.DataCorrente.ToString(), 10);
            }
            mode.view.changeLayer("0");
        }
        #endregion

        #region esecuzione
        /// <summary>
        /// Matches by substring, checked in this order, so a name that contains both "Gauckler" and
        /// "Manning" gives GS. If nothing matches, the result is also GS.
        /// </summary>
        public sezIdr.TipoFormulaPL getTipoFormula()
        {
            if (FormulaResistenza.Contains("Gauckler")) return sezIdr.TipoFormulaPL.GS;
            else if (FormulaResistenza.Contains("Kutter")) return sezIdr.TipoFormulaPL.CK;
            else if (FormulaResistenza.Contains("Manning")) return sezIdr.TipoFormulaPL.MS;
            else if (FormulaResistenza.Contains("Bazin")) return sezIdr.TipoFormulaPL.CB;
            return sezIdr.TipoFormulaPL.GS;
        }

        public void checkSimulationObject()
        {
        }

        /// <summary>
        /// Clears messages and resets progress, then runs either the SWMM or the classic
        /// calculation. Both report only through component messages, which are returned here.
        /// </summary>
        public List<csiObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.clearMessages();
            string fileName = component.getActiveFileName(0);
            component.executeProcess = 100;

            if (Simulazione) runSWMM(mode);
            else runClassic(mode);
            return component.messages;
        }

        public void runClassic(int mode)
        {
            FgnNet net = new FgnNet(true);
            // The solver receives Precisione as read now, which can be 0 on the first read of an
            // unset value.
            net.setPrecisione(this.Precisione);

            // The method names must match exactly. Any other value leaves FgnNet with its own
            // default method and adds no message.
            if (MetodoCalcolo.Equals("Invaso"))
            {
                net.setMetodoInvaso();
                component.addMessage("Metodo dell'invaso");
            }
            else
            if (MetodoCalcolo.Equals("Corrivazione"))
            {
                net.setMetodoCorrivazione();
                component.addMessage("Metodo della corrivazione");
            }

            // The first type-1003 object supplies the rain parameters a and n. If there is none,
            // the solver gets no rain law from here.
            csiRDPioggia rain = (csiRDPioggia)component.getObject(1003, 1);
            if (rain != null)
            {
                net.setLeggePioggiaMonomia1(rain.a, rain.n);
                component.addMessage("Legge di pioggia manomia: a=" + rain.a.ToString() + " n=" + rain.n.ToString());
            }
            csiObject[] nodes = component.getObjects(1001);
            if (nodes != null)
            {
                foreach (csiObject oN in nodes)
                {
                    csiRDNodo nod = oN as csiRDNodo;
                    // Nodes are added with their plan coordinates and a zero elevation.
                    net.AddNodo(nod.Nome, nod.X, nod.Y, 0);
                }
                component.addMessage("Numero di nodi: " + nodes.Length);
            }
            csiObject[] tratti = component.getObjects(1002);
            if (tratti != null)
            {
                foreach (csiObject oT in tratti)
                {
                    csiRDTratto trat = oT as csiRDTratto;
                    csiRDNodo nodOrg = (csiRDNodo)trat.getNode1();
                    csiRDNodo nodRec = (csiRDNodo)trat.getNode2();
                    // A reach missing either end node is reported as an error and skipped. Any
                    // error then stops the calculation before Calculate is called.
                    if (nodOrg == null || nodRec == null)
                    {
                        component.addError("Origine e recapito non corretti nel tratto: " + trat.Nome);
                        continue;
                    }

                    double[] sc = trat.getScabParams();
                    double[] p = trat.getDefParams();


                    string sSez = "Sez_" + trat.Nome;
                    // Every reach is sent with the formula code "MS" unless FormulaResistenza
                    // starts with "Gauc", which gives "GS". Either way the coefficient is sc[1].
                    // Kutter and Bazin choices therefore reach the solver as "MS" here, unlike in
                    // getTipoFormula.
                    string tipoFormula = "MS"; //manning strickler
                    double s1 = sc[1];
                    if (FormulaResistenza.StartsWith("Gauc"))
                    {
                        tipoFormula = "GS";
                        s1 = sc[1];
                    }

                    // A reach with no section parameters is skipped without any error. Missing
                    // entries in a shorter array stay 0, so a single value sets only d1.
                    double[] xSi = trat.getSezIdrParameters();
                    if (xSi==null) continue;
                    double d1 = 0;
                    double b1 = 0;
                    double b2 = 0;
                    if (xSi.Length > 0) d1 = xSi[0];
                    if (xSi.Length > 1) b1 = xSi[1];
                    if (xSi.Length > 2) b2 = xSi[2];

                    // Each section is named "Sez_" plus the reach name. A Forma outside these six
                    // cases adds no section, but the reach below still refers to that name.
                    switch(trat.Forma)
                    {
                        case "Circolare":
                            net.AddSezioneCirc(sSez, d1, tipoFormula, s1);
                            break;
                        case "Ovoidale":
                            net.AddSezioneOvoid(sSez, d1, tipoFormula, s1);
                            break;
                        case "Svizzera":
                            net.AddSezioneSwiss(sSez, d1, tipoFormula, s1);
                            break;
                        case "Rettangolare":
                            net.AddSezioneRett(sSez, b1, d1, 0, tipoFormula, s1);
                            break;
                        case "Scatolare":
                            net.AddSezioneScat(sSez, 0, b1, d1, 0, 0, tipoFormula, s1,s1);
                            break;
                        case "Trapezia":
                            net.AddSezioneTrap(sSez, b1, d1, b2, tipoFormula, s1);
                            break;
                    }

                    // The slope is divided by 100, so 0.5 becomes 0.005, and p[0] is divided by
                    // 10000, so 25000 becomes 2.5. The other parameters and getQe are passed as
                    // they are.
                    net.AddTratto(trat.Nome, trat.Origine, trat.Recapito, sSez, trat.getPendenza() / 100, trat.Lunghezza, p[0] / 10000.0, p[1], p[2], p[3], 1, trat.getQe());
                }
                component.addMessage("Numero di tratti: " + tratti.Length);
            }
            // Each "scaricatore" node is attached to the first reach whose Recapito is that node's
            // name. A node with no such reach is counted but not added.
            csiObject[] scarics = component.getObjects(1001, "Tipo", "scaricatore");
            if (scarics != null)
            {
                foreach (csiObject oS in scarics)
                {
                    csiRDNodo nod = oS as csiRDNodo;
                    csiRDTratto trat = (csiRDTratto)component.getObject(1002, "Recapito", nod.Nome);
                    if (trat != null) net.AddScaricatoreTratto(nod.Nome, trat.Nome, nod.QScar, nod.Q);
                }
                component.addMessage("Numero di scaricatori: " + scarics.Length);
            }
            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                component.addMessage("Impossibile calcolare. Ci sono errori");
                return;
            }
            double[] a;
            // The log goes to the temp path under the active file name, the model extension and
            // ".log", both after a successful Calculate and after a failure.
            try
            {
                component.addMessage("#ELABORAZIONE DELLA RETE");
                net.Calculate();
                net.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
            }
            catch (System.Exception ex)
            {
                // When the solver names the failing object, the matching reach's type and ID are
                // attached to the error so it can link to that reach. Otherwise 0 and 0 are sent.
                int csiType = 0;
                int ID = 0;
                if (!net.err.objName.Equals(""))
                {
                    csiObject ot = component.getObject(1002, "Nome",net.err.objName);
                    if (ot !=null)
                    {
                        csiType = ot.csiType();
                        ID = ot.ID;
                    }
                }
                if (net.err.errno == FgnNet.Err.NonConverge) component.addError("Non converge nel tratto: <" + net.err.objName + "> " + net.err.msg, csiType, ID);
                else if (net.err.errno == FgnNet.Err.SezInsuffQPioggia) component.addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, csiType, ID);
                else if (net.err.errno == FgnNet.Err.SezInsuffQmax) component.addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, csiType, ID);
                else if (net.err.errno == FgnNet.Err.BiforcateStructure) component.addError("Rete biforcata: <" + net.err.objName + "> " + net.err.msg, csiType, ID);
                else
                    component.addError("Errore di calcolo: " + ex.Message);

                net.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
            }
            // a[1] is shown as the total area of type-1004 objects in square metres and divided by
            // 10000 for hectares. For example, 25000 is shown as 2.5 ha.
            a = component.getStatisticData2(1004, "Area");
            if (a != null)
                component.addMessage("Area complessiva: " + a[1].ToString("0.##") + " mq pari a: " + (a[1] / 10000).ToString("0.##") + " ha");

            string tratMax = "";
            double qMax = 0;

            // Results are written back by position, so net.Tratti must line up with the tratti
            // array from getObjects(1002) in both order and count. This loop also runs after a
            // failed Calculate.
            for (int i = 1; i <= net.Tratti.Count; i++)
            {
                csiRDTratto trat = tratti[i - 1] as csiRDTratto;

                // Only discharge is scaled by getkQ. Velocity and depth are stored exactly as the
                // solver gives them, taking the first value of each series.
                trat.setVar("resQ", net.Tratti[i - 1].Q[0] * getkQ());
                trat.setVar("resV", net.Tratti[i - 1].V[0]);
                trat.setVar("resh", net.Tratti[i - 1].h[0]);

                if (net.Tratti[i - 1].Q[0] > qMax)
                {
                    tratMax = trat.Nome;
                    qMax = net.Tratti[i - 1].Q[0];
                }
            }
            // qMax stays in mc/sec. Values below 1 are shown in litres, so 0.35 shows as 350
            // l/sec, while 1.2 shows as 1.2 mc/sec.
            if (!tratMax.Equals(""))
            {
                if (qMax < 1) component.addMessage("Qmax: " + (qMax * 1000).ToString("0.##") + " l/sec" + " nel tratto:" + tratMax);
                else component.addMessage("Qmax: " + (qMax).ToString("0.##") + " mc/sec" + " nel tratto:" + tratMax);
            }
        }

        /// <summary>
        /// mode 1 turns on the step-by-step comment messages and labels. In every mode the progress
        /// value steps through 0, 10, 30, 80, 85 and 100.
        /// </summary>
        public void runSWMM(int mode)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "Esecuzione in corso...";

            component.clearMessages();
            string fileName = component.getActiveFileName(0);
            // The solver is expected at SWMM\swmm5.exe under edsPath. The input, report and output
            // files sit beside the model file with extensions inp, rpt and out.
            string pathSWMM = this.component.edsPath + "\\SWMM\\swmm5.exe";
            string pathInp = Path.ChangeExtension(fileName, "inp");
            string pathRpt = Path.ChangeExtension(fileName, "rpt");
            string pathOut = Path.ChangeExtension(fileName, "out");

            if (mode == 1) component.addCommentMessage("Eliminazione di eventuali dati precedenti");

            // Old report and output files are removed first, so the File.Exists checks below
            // reflect only this run.
            File.Delete(pathRpt);
            File.Delete(pathOut);

            if (mode == 1)
            {
                component.addCommentMessage("Creazione del file .INP");
                component.executeProcessLabel = "Creazione del file .INP...";
            }
            component.executeProcess = 10;
            // The model is rebuilt from the current objects and written as the INP file on every
            // run. This overwrites any earlier .inp without asking, unlike exportINP.
            SWMM swmm = (component as csiRetiDeflusso).makeModelSWMM();
            File.WriteAllLines(pathInp, swmm.getAsInpFile());

            if (mode == 1) component.addCommentMessage("Esecuzione di  SWMM");
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = pathSWMM;
            // The three paths are passed quoted, in the order input, report, output, so paths with
            // spaces stay single arguments.
            p.StartInfo.Arguments = "\"" + pathInp + "\" \"" + pathRpt + "\" \"" + pathOut + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            if (mode == 1) component.executeProcessLabel = "Esecuzione del processo SWMM...";
            p.Start();


            // Standard output is read to the end before WaitForExit. Waiting first could block if
            // the child fills the redirected pipe.
            string line = p.StandardOutput.ReadToEnd();
            if (mode == 1) component.addCommentMessage(line);
            p.WaitForExit();
            component.executeProcess = 80;
            if (mode == 1) component.executeProcessLabel = "Processo eseguito...";

            // No output file means SWMM failed. Errors are then read from the report, if it
            // exists, and a link to the report is added even when no errors were parsed.
            if (!File.Exists(pathOut))
            {
                if (mode == 1) component.addCommentMessage("Errore nel recupero dei risultati");
                if (File.Exists(pathRpt))
                {
                    swmm.loadErrors(pathRpt);

                    if (swmm.errors.Count > 0)
                    {
                        component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
                        // An error that names an object is linked to it. Otherwise bodymessage is
                        // preferred over message, and level 1 is labelled ERROR while any other
                        // level is labelled WARNING.
                        foreach (SWMM.MsgError er in swmm.errors)
                            if (!er.link.Equals(""))
                                component.addError(new csiObjectMsgLink(er.bodymessage, er.link));
                            else
                            if (!er.bodymessage.Equals(""))
                            {
                                if (er.level == 1) component.addError(string.Format("ERROR [{0}]: {1}", er.code, er.bodymessage));
                                else component.addError(string.Format("WARNING [{0}]: {1}", er.code, er.bodymessage));
                            }
                            else
                            {
                                if (er.level == 1) component.addError(string.Format("ERROR [{0}]: {1}", er.code, er.message));
                                else component.addError(string.Format("WARNING [{0}]: {1}", er.code, er.message));
                            }
                    }
                    component.addMessage(new csiObjectMsgLink(this.component, "Visualizza il report", pathRpt));
                }
            }
            else
            {
                try
                {
                    // A nonzero return from loadOutput is reported and ends the method early,
                    // leaving progress at 80 and the label not set to completed.
                    int ret = swmm.loadOutput(System.IO.File.Open(pathOut, System.IO.FileMode.Open));
                    if (ret != 0)
                    {
                        if (mode == 1) component.addError("Errore di SWMM: " + ret.ToString());
                        else component.addError("Errore interno: " + ret.ToString());
                        return;
                    }

                    if (mode == 1) component.addCommentMessage("Esecuzione SWMM avvenuta con successo");
                    component.executeProcess = 85;
                    if (mode == 1)
                    {
                        component.executeProcessLabel = "Recupero risultati da SWMM...";
                        component.addCommentMessage("Recupero risultati da swmm");
                    }
                    (component as csiRetiDeflusso).retrieveResultsSWMM2(swmm);

                }
                catch (Exception ex)
                {
                    this.component.addError("Errore: " + ex.Message);
                }
            }
            component.executeProcess = 100;
            component.executeProcessLabel = "Calcolo completato";
        }


        /// <summary>
        /// Writes the INP file from the current model without running SWMM. It asks before
        /// overwriting, and returns false only when the user declines. Old report and output files
        /// are deleted as well.
        /// </summary>
        public bool exportINP()
        {
            string fileName = component.getActiveFileName(0);
            string pathSWMM = this.component.edsPath + "\\SWMM\\swmm5.exe";
            string pathInp = Path.ChangeExtension(fileName, "inp");
            if (File.Exists(pathInp))
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Il file già esiste. Lo sovrascrivo?")) return false;

            string pathRpt = Path.ChangeExtension(fileName, "rpt");
            string pathOut = Path.ChangeExtension(fileName, "out");


            File.Delete(pathRpt);
            File.Delete(pathOut);

            SWMM swmm = (component as csiRetiDeflusso).makeModelSWMM();
            File.WriteAllLines(pathInp, swmm.getAsInpFile());
            return true;
        }
        #endregion
    }
}
