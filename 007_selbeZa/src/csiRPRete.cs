/*
 * Models a pressurised water network in the project: it keeps a perimeter polygon, shows its
 * settings and summary counts in the property grid, builds the command menu and runs its commands,
 * and converts the network to and from EPANET INP text. Import goes importINP → EPANET.import →
 * fill, which empties the project's network tables and rebuilds nodes, pipes, controls, curves and
 * quality records. Calculation goes run → makeModelEPANET → INP file → external epanet2d.exe →
 * loadOutput → retrieveResultsEPANET2, which writes a binary results file and loads it into the
 * SimulRec data. The perimeter lives in the coords field and is read and written with loadCoords
 * and saveCoords under draw mode 0. The static file names set by run are shared by every instance
 * and read later by getCommands.
 */
using csiEmbedded;
using csiUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Text;


namespace selbeZa
{
    /// <summary>
    /// Classe per la definizione di una rete in pressione
    /// </summary>
    public class csiRPRete : csiDistributionSystem, ICsiViewObject
    {
        #region fields
        /// <summary>
        /// Array di vertici che definisce il perimetro del territorio
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// Lista completa dei tipi di rete disponibili
        /// </summary>
        public static string[] _ListofTipoRete = new string[] { "acquedotto", "irrigazione", "antincendio" };

        public static string[] _ListofTipoAggregazione = new string[] { "verifica progettuale", "sottoreti", "simulazione", "evoluzione" };

        /// <summary>
        /// Elenco delle proprietà visibili
        /// </summary>
        public static string[] _ListofConfig = null;

        /// <summary>
        /// The letter prefixes make the categories sort in a fixed order in a property grid,
        /// because the grid sorts categories alphabetically; catRiepilogo and catReazioni both
        /// start with "R)".
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catEnergia = "E) Energia";
        public const string catModello = "M) Modellazione";
        public const string catRiepilogo = "R) Riepilogo";
        public const string catCaratteristicheIdrauliche = "I) Caratteristiche Idrauliche";
        public const string catQualità = "Q) Qualità";
        public const string catTempi = "D) Date e tempi di simulazione";
        public const string catReazioni = "R) Reazioni";
        /// <summary>
        /// Static switch shared by every instance; getCommands offers "Disegna 3D" only while it is
        /// true and the View3D.Disable setting is false.
        /// </summary>
        public static bool bDisegna3D = false;
        public static bool bCalc = true;
        /// <summary>
        /// Set by run from the active file name with the extensions rpt, out and inp; getCommands
        /// copies filenameInp into the EPANET open commands, so before the first run those commands
        /// carry an empty name.
        /// </summary>
        public static string filenameRpt = "";
        public static string filenameOut = "";
        public static string filenameInp = "";
        #endregion fields

        #region constructors
        /// <summary>
        /// Calls only the base constructor, so coords stays null until the X/Y/Z getters or
        /// getBounds load it.
        /// </summary>
        public csiRPRete(csiComponent component) : base(component) { }

        /// <summary>
        /// Runs init, so the object gets a name and a perimeter as soon as it is built.
        /// </summary>
        public csiRPRete(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller skip init, for example when the stored data is loaded afterwards.
        /// </summary>
        public csiRPRete(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        #endregion constructors
        #region ICsiObject Members
        /// <summary>
        /// Inizializza le proprietà vuote
        /// </summary>
        public override void init()
        {
            // An empty name is replaced with the next free name the component generates for this
            // object type.
            if (Nome.Equals(""))
            {
                Nome = component.getNextName(csiType(), "");
            }

            // A missing perimeter, or one with fewer than four vertices, is replaced by the
            // default square from setBounds, which also saves it.
            coords = loadCoords(0);
            if (coords == null || coords.Length < 4)
            {
                setBounds();
            }
        }

        /// <summary>
        /// Inizializza i parametri con i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Imposta il perimetro di default
        /// </summary>
        public void setBounds()
        {
            // Default perimeter: a 1000 by 1000 square with one corner at the origin, vertices in
            // the order (0,0), (1000,0), (1000,1000), (0,1000); saving it under draw mode 0 means
            // a later loadCoords(0) returns it.
            coords = new point3D[4];
            coords[0] = new point3D(0, 0);
            coords[1] = new point3D(1000, 0);
            coords[2] = new point3D(1000, 1000);
            coords[3] = new point3D(0, 1000);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Calcola se l'oggetto può essere inserito nel più di una volta, nel caso di oggetti
        /// grafici ZONE può essere inserito infinite volte ogni volta con un nome diverso
        /// </summary>
        /// <returns>True se può essere inserito più volte, altrimenti false</returns>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// The X, Y, Z, base point and section fields are always hidden; DurataTotale and
        /// HydraulicTS are hidden as well while Simulazione is false.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();

            list.AddRange(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi", "LargSezione", "NPuntiSezione" });
            if (!Simulazione)
            {
                list.AddRange(new string[] { "DurataTotale", "HydraulicTS" });
            }
            return list.ToArray();
        }


        /// <summary>
        /// Calcola il nome del file di dati associato loll'oggetto
        /// </summary>
        /// <returns>Il nome dell file di dati richiesto</returns>
        public override string getViewName(csiDrawMode mode)
        {
            // Three cases: with no shared CAD name the path is built from active file names 3 and
            // 2 plus "." + objectGoodName() + ".dwg"; a shared name that has a directory is
            // returned unchanged; a bare name such as "rete.dwg" gets the same two prefixes joined
            // with a backslash.
            string name = component.getSharedCad(this, mode);
            if (name.Equals(""))
            {
                return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectGoodName() + ".dwg";
            }
            else
            {
                if (!Path.GetDirectoryName(name).Equals(""))
                {
                    return name;
                }
                else
                {
                    return component.getActiveFileName(3) + component.getActiveFileName(2) + @"\" + name;
                }
            }
        }

        /// <summary>
        /// Indica se mostrare il wizard una volta che si crea un nuovo oggetto
        /// </summary>
        /// <returns>True se il wizard deve essere mostrato, altrimenti false</returns>
        public override bool showWizard()
        {
            return true;
        }

        public override string objectName()
        {
            return "RPRete";
        }

        public override int csiType()
        {
            return (int)enumCSIType.RPRete;
        }

        public override int getIcon(int mode)
        {
            return 177;
        }

        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// Verifica se l'oggetto deve apparire tra gli oggetti elencabili durante l'inclusione 
        /// nella tavola
        /// </summary>
        /// <returns>True se l'oggetto disegnato deve poter essere incluso nella tavola</returns>
        public override bool includiInTavola()
        {
            return true;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Calcola la bounding box dell'oggetto nella vista corrente
        /// </summary>
        /// <returns>Array di 4 reali [minx,miny,maxx,maxy]</returns>
        public override double[] getBounds(csiDrawMode mode)
        {
            // A null mode is read as draw mode 0. setBounds saves only under draw mode 0, so for
            // any other mode the reload can still give null, and then the method returns null.
            int drawmode = 0;
            if (mode != null)
            {
                drawmode = mode.drawmode;
            }
            coords = loadCoords(drawmode);
            if (coords == null)
            {
                setBounds();
                coords = loadCoords(drawmode);
            }
            if (coords == null)
            {
                return null;
            }

            // The ±1e9 starting values are replaced by the first vertex; an empty array would
            // return them unchanged as [1e9, 1e9, -1e9, -1e9].
            double minx = 1000000000;
            double miny = 1000000000;
            double maxx = -1000000000;
            double maxy = -1000000000;

            foreach (point3D point in coords)
            {
                if (point.x < minx)
                {
                    minx = point.x;
                }
                if (point.x > maxx)
                {
                    maxx = point.x;
                }
                if (point.y < miny)
                {
                    miny = point.y;
                }
                if (point.y > maxy)
                {
                    maxy = point.y;
                }
            }

            // Result order is [minx, miny, maxx, maxy]; the default square gives [0, 0, 1000,
            // 1000].
            return new double[] { minx, miny, maxx, maxy };
        }

        #endregion
        /// <summary>
        ///  Ottiene la lista dei modi possibili di visualizzare i diseganti nel modo indicato
        /// </summary>
        /// <param name="drawmode">Modo di disegnare (0 pianta, 1 3D, 2 particolare, 3 tavola)</param>
        /// <returns>La lista dei modi di visualizzare</returns>
        public override List<string> getViewMode(int drawmode)
        {
            // As long as this returns null, getViewModeLabel returns an empty string for this
            // class, so draw never takes its "Definizione profili" branch.
            return null;
        }
        /// <summary>
        /// Calcola il riferimento sull'oggetto passato come argomento
        /// </summary>
        /// <param name="objView">Oggetto di riferimento</param>
        /// <returns>Informazioni sul riferimento da applicare</returns>
        public override csiRifInfo getRif(csiObject objView)
        {
            // Il territorio è collocato in (0,0,0) rispetto alla tavola
            if (objView.csiType() == csiParent())
            {
                // Only a viewer of the parent type gets this fixed reference; every other viewer
                // gets the base class reference.
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
            else
            {
                return base.getRif(objView);
            }
        }

        /// <summary>
        /// Calcola la quota del terreno nel punto indicato
        /// </summary>
        /// <param name="x">Coordinata X</param>
        /// <param name="y">Coordinata Y</param>
        /// <param name="u">Unità di misura adottata per il calcolo</param>
        /// <returns>La quota del terreno alle coordinate indicate</returns>
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            // Ground elevation is 0 everywhere, whatever the coordinates, unit or bFast flag.
            double z = 0;
            return z;

        }

        /// <summary>
        /// Ottiene l'elenco dei comandi eseguibili su un oggetto dalla vista corrente
        /// </summary>
        /// <returns>Lista dei comandi in association array</returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The list is rebuilt on each call and keyed by title, so titles must be unique
            // (Dictionary.Add throws on a duplicate), and ExecuteAction works out which command
            // was chosen from these titles.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = (int)enumECOMMAND.ECMD_SHOW_NEW_OBJECT_FORM;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Proprietà";
            c.icon = 14;
            c.bCADView = true;
            c.bDataListView = true;
            commands.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = (int)enumECOMMAND.ECMD_DRAW_OBJECT;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1058;
            c.bDataEditView = true;
            c.title = "Disegna";
            commands.Add(c.title, c);

            // The map command appears only when GIS is enabled for the model extension and the
            // component can be georeferenced.
            if (csiTaskManager.app.getFlagGIS(component.getModelExt()) && csiGeoreferenziazione.canGeoreference(component))
            {
                c = new csiActionCommand(component, this);
                c.cmd = (int)enumECOMMAND.ECMD_SELECT_LOCATION;
                c.ot_type = csiType();
                c.objID = ID;
                c.icon = 457;
                c.bDataEditView = true;
                c.title = "Mappa";
                commands.Add(c.title, c);
            }

            // Uses the same draw command as "Disegna" but with drawmode 1.
            if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                c = new csiActionCommand(component, this);
                c.cmd = (int)enumECOMMAND.ECMD_DRAW_OBJECT;
                c.ot_type = csiType();
                c.objID = ID;
                c.drawmode = 1;
                c.title = "Disegna 3D";
                c.icon = 413;
                commands.Add(c.title, c);
            }

            // Commands this object handles itself get bSend2obj and a number equal to the current
            // count plus one. With only Proprietà and Disegna present, "Check modello" gets 3 and
            // "Calcola" gets 4; with Mappa and Disegna 3D also present they get 5 and 6. Because
            // the numbers move, ExecuteAction looks commands up by title.
            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = commands.Count + 1;
            c.bCADView = true;
            c.bDataEditView = true;
            c.bDataListView = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Check modello";
            c.icon = 1135;
            c.bRefreshView = false;
            c.bDataTreeView = true;
            commands.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = commands.Count + 1;
            c.bSend2obj = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1055;
            c.title = "Calcola";
            c.bDataEditView = true;
            c.bCADView = true;
            commands.Add(c.title, c);

            // The EPANET group (import, export, launch, open, player) is offered only when
            // Simulazione is on.
            if (IsSimulation())
            {
                c = new csiActionCommand(component, this);
                c.cmd = commands.Count + 1;
                c.bSend2obj = true;
                c.ot_type = csiType();
                c.objID = 1;
                c.icon = 1193;
                c.title = "Importa file INP";
                c.menu_group = "EPANET";
                c.bDataEditView = true;
                c.bListAction = true;
                c.bNoObjAction = true;
                commands.Add(c.title, c);

                c = new csiActionCommand(component, this);
                c.cmd = commands.Count + 1;
                c.bSend2obj = true;
                c.menu_group = "EPANET";
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Esporta file INP";
                c.bListAction = true;
                c.bNoObjAction = true;
                c.icon = 2;
                c.bDataEditView = true;
                commands.Add(c.title, c);

                c = new csiActionCommand(component, this);
                // The command code is the open-file code plus the INP file kind; filename is the
                // static filenameInp as it stands when this list is built.
                c.cmd = (int)enumECOMMAND.ECMD_OPEN_FILE + (int)enumFile.FILE_INP;
                c.filename = filenameInp;
                c.menu_group = "EPANET";
                c.title = "Lancia EPANET";
                c.icon = 347;
                c.bDataEditView = true;
                c.bListAction = true;
                c.bNoObjAction = true;
                commands.Add(c.title, c);

                // Same code and file as "Lancia EPANET"; only the title differs.
                c = new csiActionCommand(component, this);
                c.cmd = (int)enumECOMMAND.ECMD_OPEN_FILE + (int)enumFile.FILE_INP;
                c.filename = filenameInp;
                c.menu_group = "EPANET";
                c.title = "Apri file con EPANET";
                c.icon = 347;
                c.bDataEditView = true;
                c.bListAction = true;
                c.bNoObjAction = true;
                commands.Add(c.title, c);

                c = new csiActionCommand(component, this);
                // Sends the player-activation command for this object; it is not handled in
                // ExecuteAction here, so it goes to the base class.
                c.cmd = (int)enumECOMMAND.ECMD_ACTIVATE_PLAYER;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Player";
                c.icon = 304;
                c.bDataEditView = true;
                commands.Add(c.title, c);
            }

            return commands;
        }

        /// <summary>
        /// Esegue il comando indicato
        /// </summary>
        /// <param name="sender">Form che ha richiesto l'esecuzione del comando</param>
        /// <param name="action">Comando da eseguire</param>
        /// <param name="param1">Parametro 1</param>
        /// <param name="param2">Parametro 2</param>
        /// <param name="param3">Parametro 3 (tipo stringa)</param>
        /// <returns>True se il comando è eseguito con successo, altrimenti false</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a command title. "Check", "Importa" and
            // "Esporta" match by prefix and "Calcola" matches exactly; every other title goes to
            // the base class.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Check"))
            {
                csiActionCommand c = new csiActionCommand(component, sender);
                // check runs through CalculateProcess with mode 0.
                c.CalculateProcess("Check", new executeProcess2DelegateI(check), 0);
                return true;
            }
            else if (cmd.StartsWith("Importa"))
            {
                // An empty result, such as a cancelled dialog, imports nothing, and the method
                // still returns true.
                string filename = csiActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
                if (!filename.Equals(""))
                {
                    importINP(filename);
                }
                return true;
            }
            else if (cmd.Equals("Calcola"))
            {
                csiActionCommand c = new csiActionCommand(component, sender);
                // run is called with mode 0, so none of its mode-1 progress comments are logged
                // when it starts from this menu.
                c.CalculateProcess("Calcolo", new executeProcess2DelegateI(run), 0);
                return true;
            }
            else if (cmd.StartsWith("Esporta"))
            {
                // The INP name is the active file name with its extension changed; for example
                // "rete.xyz" becomes "rete.INP" in the same folder.
                string filename = component.getActiveFileName(0);
                filename = Path.ChangeExtension(filename, ".INP");
                // exportINP returns false when makeModelEPANET throws; the outcome is shown to the
                // user either way.
                if (!exportINP(filename))
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                }
                else
                {
                    csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                }
                return true;
            }
            else
            {
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        /// <summary>
        /// Ottiene il titolo dei modi di visualizzare
        /// </summary>
        /// <param name="mode">Modalità richiesta</param>
        /// <returns>Il titolo per il modo di visualizzare definito nella modalità indicata</returns>
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            // viewmode is a 1-based index into the list, and zero or an out-of-range value falls
            // back to the first entry. With three labels, viewmode 2 gives lista[1] and viewmode 5
            // gives lista[0].
            List<string> lista = getViewMode(mode.drawmode);
            if (lista == null || lista.Count == 0)
            {
                return "";
            }
            if (mode.viewmode > 0 && mode.viewmode <= lista.Count)
            {
                return lista[mode.viewmode - 1];
            }
            else
            {
                return lista[0];
            }
        }

        /// <summary>
        /// Calcola la lunghezza netta dell'oggetto
        /// </summary>
        /// <returns>La lunghezza dell'oggetto</returns>
        public virtual double getLunghezza()
        {
            return 0;
        }

        /// <summary>
        /// Esegue il controllo del modello
        /// </summary>
        /// <param name="mode">modalità</param>
        /// <returns>Messaggi di output</returns>
        public List<csiObjectMsgLink> check(int mode)
        {
            // Only adds a fixed success message to the component log and returns null instead of a
            // message list.
            component.addMessage("Check eseguito con successo");
            return null;
        }

        /// <summary>
        /// Calcola e restituise il grafo di connessione
        /// </summary>
        /// <returns></returns>
        public virtual Grafo getGrafo()
        {
            return null;
        }

        /// <summary>
        /// Goes through the X and Y setters, so every vertex shifts by (dx, dy) and the perimeter
        /// is saved once per setter.
        /// </summary>
        public void moveLocation(IEdsCADView cadview, double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        /// <summary>
        /// X, Y and optionally Z are parallel arrays of absolute coordinates; subtracting the
        /// reference makes them relative before saving. Y, and Z when it is given, must be at least
        /// as long as X; a null Z gives z = 0.
        /// </summary>
        public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z)
        {
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                if (!Equals(Z, null))
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                }
                else
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                }
            }

            saveCoords(0, coords);
        }

        /// <summary>
        /// index is 1-based. The change is a relative offset, so unlike insertVertex no reference
        /// is subtracted. After the edit the polygon is passed through Polygon.trasform2Standard
        /// before saving, and a missing perimeter makes the call do nothing.
        /// </summary>
        public void moveVertex(int index, double dx, double dy)
        {
            coords = loadCoords(0);
            if (Equals(coords, null))
            {
                return;
            }
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// The 1-based index goes straight to Polygon.removeVertex, and the result is normalised
        /// before saving.
        /// </summary>
        public void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (Equals(coords, null))
            {
                return;
            }
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// x and y are absolute, so the reference is subtracted before the vertex is inserted at
        /// the 1-based index.
        /// </summary>
        public void insertVertex(int index, double x, double y)
        {
            coords = loadCoords(0);
            if (Equals(coords, null))
            {
                return;
            }
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Reads the coords field without loading, so it relies on an earlier init, getBounds or
        /// X/Y/Z access. It returns the extents [width, depth, height]; the default square gives
        /// [1000, 1000, 0].
        /// </summary>
        public double[] getDim()
        {
            double minx = 1000000000;
            double miny = 1000000000;
            double minz = 1000000000;
            double maxx = -1000000000;
            double maxy = -1000000000;
            double maxz = -1000000000;

            foreach (point3D point in coords)
            {
                if (point.x < minx)
                {
                    minx = point.x;
                }
                if (point.x > maxx)
                {
                    maxx = point.x;
                }
                if (point.y < miny)
                {
                    miny = point.y;
                }
                if (point.y > maxy)
                {
                    maxy = point.y;
                }
                if (point.z < minz)
                {
                    minz = point.z;
                }
                if (point.z > maxz)
                {
                    maxz = point.z;
                }
            }

            return new double[] { maxx - minx, maxy - miny, maxz - minz };
        }

        /// <summary>
        /// The position is ignored; this returns the same value as getZo(), which is 0.
        /// </summary>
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
        #region properties
        /// <summary>
        /// Titolo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Titolo")]
        [Description("Titolo")]
        [System.ComponentModel.Category(catGenerale)]
        public string Titolo
        {
            get
            {
                // Stored in the object's variable table under the key "Titolo"; fill overwrites it
                // with the INP title, and makeModelEPANET writes it back out.
                return getVarS("Titolo");
            }
            set
            {
                setVar("Titolo", value);
            }
        }


        [DisplayName("Tipo di rete")]
        [Description("Tipo di rete")]
        [System.ComponentModel.Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoRete
        {
            get
            {
                // getCheckString is given "acquedotto", the first network type, as the default;
                // the list shown in the grid comes from objStringConverter.
                return getCheckString("TipoRete", _ListofTipoRete[0]);
            }
            set
            {
                setVar("TipoRete", value);
            }
        }

        [DisplayName("Simulazione")]
        [Description("Attiva i comandi relativi alla simulazione della rete")]
        [System.ComponentModel.Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Simulazione
        {
            get
            {
                // This flag controls the hidden properties, the EPANET command group and, when
                // false, the zero DURATION written by makeModelEPANET.
                return getVarB("Simulazione");
            }
            set
            {
                setVar("Simulazione", value);
            }
        }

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
        /// <summary>
        /// Coordinata X
        /// </summary>
        [Description("Coordinata relativa X del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [Extended(true)]
        public double X
        {
            // Loads the perimeter on first access; with no perimeter, or an empty one, the base
            // point reads as 0.
            get
            {
                if (Equals(coords, null))
                {
                    coords = loadCoords(0);
                }
                if (Equals(coords, null))
                {
                    return 0;
                }
                if (coords.Length == 0)
                {
                    return 0;
                }
                return coords[0].x;
            }
            set
            {
                // The setter moves the whole polygon so that its first vertex lands on the new X.
                // For vertices at x = 0 and 1000, setting 200 gives dax = 200 and moves them to
                // 200 and 1200. It expects loadCoords to return a perimeter.
                if (Equals(coords, null))
                {
                    coords = loadCoords(0);
                }
                if (coords.Length == 0)
                {
                    return;
                }
                double dax = (double)value - coords[0].x;
                foreach (point3D point in coords)
                {
                    // Assigning to point.x inside a foreach compiles only because point3D is a
                    // class, so the array elements themselves are changed before saveCoords.
                    point.x += dax;
                }
                saveCoords(0, coords);
            }
        }

        /// <summary>
        /// Coordinata Y
        /// </summary>
        [Description("Coordinata relativa Y del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [Extended(true)]
        public double Y
        {
            // Same lazy loading and zero fallbacks as X, using the y of the first vertex.
            get
            {
                if (Equals(coords, null))
                {
                    coords = loadCoords(0);
                }
                if (Equals(coords, null))
                {
                    return 0;
                }
                if (coords.Length == 0)
                {
                    return 0;
                }
                return coords[0].y;
            }
            set
            {
                // Moves every vertex by the difference between the new Y and the first vertex's y,
                // then saves, just as the X setter does.
                if (Equals(coords, null))
                {
                    coords = loadCoords(0);
                }
                if (coords.Length == 0)
                {
                    return;
                }
                double day = (double)value - coords[0].y;
                foreach (point3D point in coords)
                {
                    point.y += day;
                }
                saveCoords(0, coords);
            }
        }

        /// <summary>
        /// Coordinata Z
        /// </summary>
        [Description("Coordinata relativa Z del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            // Read-only; gives the z of the first vertex, or 0 when there is no perimeter.
            get
            {
                if (Equals(coords, null))
                {
                    coords = loadCoords(0);
                }
                if (Equals(coords, null))
                {
                    return 0;
                }
                if (coords.Length == 0)
                {
                    return 0;
                }
                return coords[0].z;
            }
        }

        /// <summary>
        /// Punto base
        /// </summary>
        [Description("Coordinate assolute del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public string PuntoBase
        {
            get
            {
                // Absolute base point = reference at (X, Y) plus the relative first vertex. For a
                // reference (100, 200, 0) and a first vertex (10.5, 20, 0), the text reads
                // (110.50,220.00,0.00). ToString uses the current culture, so a comma decimal
                // separator would collide with the comma between values.
                csiRifInfo rif = getRif(X, Y);
                double x = rif.x + X;
                double y = rif.y + Y;
                double z = rif.z + Z;
                return "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
            }
        }

        [DisplayName("Lunghezze automatiche")]
        [Description("Lunghezze di calcolo automaticamente impostate dalla planimetria")]
        [System.ComponentModel.Category(catModello)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool LungCalcAutom
        {
            get
            {
                return getVarB("LungCalcAutom");
            }
            set
            {
                // Also sets the static csiEMTrasporto.bLengthAutom, a setting shared by every such
                // object; the getter reads only the stored value.
                setVar("LungCalcAutom", value);
                csiEMTrasporto.bLengthAutom = value;
            }
        }

        [DisplayName("Nodi")]
        [Description("Nodi")]
        [System.ComponentModel.Category(catRiepilogo)]
        public int Nodi
        {
            get
            {
                // Each summary count is recomputed on every read from the objects whose "Tipo"
                // field matches the given value. The count is stored with setVarI, and the
                // property returns what setVarI returns.
                return setVarI("Nodi", component.getDataCount((int)enumCSIType.RPNodo, "Tipo", "pozzetti"));
            }
        }

        [DisplayName("Sorgenti")]
        [Description("Sorgenti")]
        [System.ComponentModel.Category(catRiepilogo)]
        public int Sorgenti
        {
            get
            {
                return setVarI("Sorgenti", component.getDataCount((int)enumCSIType.RPSorgente, "Tipo", "sorgente"));
            }
        }

        [DisplayName("Serbatoi")]
        [Description("Serbatoi")]
        [System.ComponentModel.Category(catRiepilogo)]
        public int Serbatoi
        {
            get
            {
                return setVarI("Serbatoi", component.getDataCount((int)enumCSIType.RPSerbatoio, "Tipo", "serbatoio"));
            }
        }

        [DisplayName("Erogatori")]
        [Description("Erogatori")]
        [System.ComponentModel.Category(catRiepilogo)]
        public int Erogatori
        {
            get
            {
                // Counts objects of the RPSerbatoio type whose Tipo is "erogatore", with the same
                // store-and-return pattern.
                return setVarI("Erogatori", component.getDataCount((int)enumCSIType.RPSerbatoio, "Tipo", "erogatore"));
            }
        }

        [DisplayName("Condotte")]
        [Description("Condotte")]
        [System.ComponentModel.Category(catRiepilogo)]
        public int Condotte
        {
            get
            {
                return setVarI("Condotte", component.getDataCount((int)enumCSIType.RPTratto, "Tipo", "condotta"));
            }
        }

        [DisplayName("Pompe")]
        [Description("Pompe")]
        [System.ComponentModel.Category(catRiepilogo)]
        public int Pompe
        {
            get
            {
                // Pumps are counted among the RPTratto objects, using Tipo "pompa".
                return setVarI("Pompe", component.getDataCount((int)enumCSIType.RPTratto, "Tipo", "pompa"));
            }
        }

        [DisplayName("Unità di misura portate")]
        [Description("Unità di misura delle portate")]
        [System.ComponentModel.Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(objStringConverter))]
        [ReadOnly(true)]
        public string UdmQ
        {
            get
            {
                // Read-only in the grid, with the first EPANET unit as default; makeModelEPANET
                // always writes UNITS as "LPS", whatever this value is.
                return getCheckString("UdmQ", EPANET._ListofUnitsRP[0]);
            }
            set
            {
                setVar("UdmQ", value);
            }
        }

        [DisplayName("Formula di resistenza")]
        [Description("Formula di resistenza")]
        [System.ComponentModel.Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(objStringConverter))]
        public string FormulaResistenza
        {
            get
            {
                // Copied unchanged into the EPANET HEAD_LOSS option during export.
                return getCheckString("FormulaResistenza", EPANET._ListofHeadLoss[0]);
            }
            set
            {
                setVar("FormulaResistenza", value);
            }
        }

        [DisplayName("Esponente erogatori")]
        [Description("Valore dell'esponente nella formula degli erogatori")]
        [System.ComponentModel.Category(catCaratteristicheIdrauliche)]
        public double nErogatori
        {
            get
            {
                return getVarD("nErogatori");
            }
            set
            {
                setVar("nErogatori", value);
            }
        }

        [DisplayName("Durata totale")]
        [Description("Durata totale")]
        [System.ComponentModel.Category(catTempi)]
        public string DurataTotale
        {
            get
            {
                // Used as the simulation end time in checkSimulationObject and hidden while
                // Simulazione is false.
                return getVarS("DurataTotale");
            }
            set
            {
                setVar("DurataTotale", value);
            }
        }

        [DisplayName("Passo di calcolo")]
        [Description("Passo di calcolo per l'analisi idraulica")]
        [System.ComponentModel.Category(catTempi)]
        public string PassoIdr
        {
            get
            {
                // Used as the simulation step in checkSimulationObject.
                return getVarS("PassoIdr");
            }
            set
            {
                setVar("PassoIdr", value);
            }
        }


        /// <summary>
        /// Classe per la gestione dell'elenco stringhe delle proprietà
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Calcola se l'elenco è lista esclusiva, ovvero se il valore inserito deve essere necessariamente
            /// incluso nell'elenco
            /// </summary>
            /// <param name="context">contesto</param>
            /// <returns>True se il valore inserito deve essere necessariamente incluso nell'elenco</returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values make the grid show a drop-down that accepts only list entries.
                return true;
            }

            /// <summary>
            /// Verfica se l'oggetto supporta l'elenco di valori predefiniti
            /// </summary>
            /// <param name="context">Contesto in cui viene effettuata la verifica</param>
            /// <returns>True se ci sono valori predefiniti, altrimenti false</returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Calcola la lista di valori
            /// </summary>
            /// <param name="context">contesto</param>
            /// <returns>Lista di valori</returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the name of the property being edited; any property other
                // than these three gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoRete"))
                {
                    return new StandardValuesCollection(_ListofTipoRete);
                }
                else if (context.PropertyDescriptor.Name.Equals("UdmQ"))
                {
                    return new StandardValuesCollection(EPANET._ListofUnitsRP);
                }
                else if (context.PropertyDescriptor.Name.Equals("FormulaResistenza"))
                {
                    return new StandardValuesCollection(EPANET._ListofHeadLoss);
                }
                return null;
            }

        }


        #endregion
        #region Utility specifiche
        public override void draw(csiDrawMode mode)
        {
            csiProfilo _DC;
            csiSimulazione sim;

            // References are drawn in every mode except the list view.
            if (mode.drawmode != (int)enumDrawMode.DM_LISTVIEW)
            {
                component.drawReferences(mode, getLink());
            }

            if (mode.bShowChildreen)
            {
                // Disegna gli oggetti collegati
                csiDrawMode mode2 = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
                // mode2 is one shared copy of the draw settings; its child and container flags are
                // overwritten for each access entry before that entry's objects are drawn.
                mode2.tags = mode.tags;
                mode2.EsportaLayer = mode.EsportaLayer;

                List<csiObjectAccess> l = component.getAccessObject(csiType());
                if (!Equals(l, null))
                {
                    for (int i = 1; i <= l.Count; i++)
                    {
                        csiObjectAccess accElem = l[i - 1];

                        // bDrawShow is set to true here, so the CAD-view test below never skips an
                        // entry; only the 3D flag can skip one.
                        accElem.bDrawShow = true;

                        if (!accElem.bDrawShow && mode.drawmode == (int)enumDrawMode.DM_CADVIEW)
                        {
                            continue;
                        }
                        if (!accElem.bDraw3DShow && mode.drawmode == (int)enumDrawMode.DM_VIEW3D)
                        {
                            continue;
                        }
                        // Object 0 of each type serves as the template that supplies the layer
                        // name and decides whether labels exist; without it the type is skipped.
                        csiObject cso = component.getObject(accElem.ot_type, 0);
                        if (cso == null)
                        {
                            continue;
                        }
                        // Trova il nome del layer
                        string layername = cso.getLayerName(mode);
                        // Disegna solo se il layer è visibile
                        if (mode.view.isOnLayer(layername))
                        {
                            // Object indices run from 1 to the type's count, and each object is
                            // drawn on the template's layer.
                            for (int j = 1; j <= component.getDataCount(accElem.ot_type); j++)
                            {
                                csiObject co = component.getObject(accElem.ot_type, j);
                                mode.view.changeLayer(layername);
                                mode2.bShowChildreen = accElem.bShowChildreen;
                                mode2.bShowContainer = accElem.bShowContainer;
                                co.draw(mode2);
                            }
                        }

                        // Disegna le etichette dei singoli oggetti
                        if (cso.HasEtichette())
                        {
                            // The label key is the draw mode number followed by "." and the view
                            // mode name. viewmode is compared to a string, which an int never
                            // equals, so the suffix is always added, for example "0.Simulazione".
                            string LinkView = (mode.drawmode).ToString();
                            if (!mode.viewmode.Equals(""))
                            {
                                LinkView += "." + mode.viewmodeName;
                            }
                            csiObject[] objs = component.getObjects((int)enumCSIType.Etichetta, "TipoElemento", cso.objectName(), "LinkView", LinkView, false);
                            if (objs != null)
                            {
                                foreach (csiObject o in objs)
                                {
                                    o.draw(mode);
                                }
                            }
                        }

                    }
                }

                // Draws every profile that has at least one element and whose name does not start
                // with "_", using the profile draw mode.
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    for (int i = 1; i <= component.getDataCount((int)enumCSIType.Profilo); i++)
                    {
                        _DC = (csiProfilo)component.getObject((int)enumCSIType.Profilo, i);
                        if (_DC.Elementi != null && _DC.Elementi.Length >= 1)
                        {
                            if (!_DC.Nome.StartsWith("_"))
                            {
                                mode.view.changeLayer(_DC.getLayerName(mode));
                                csiDrawMode tmpmode = new csiDrawMode(mode.view, (int)enumDrawMode.DM_PF, true, true, mode.viewmode, mode.viewmodeName);
                                _DC.draw(tmpmode);
                            }
                        }
                    }
                }
            }

            // In the "Simulazione" view the current simulation date is written as text at (0,0),
            // size 10.
            if (mode.viewmodeName.Equals("Simulazione"))
            {
                sim = component.getSimulObject();
                if (sim != null)
                {
                    mode.cadView().addText(0, 0, sim.DataCorrente.ToString(), 10);
                }
            }

            // Going back to layer "0" keeps later drawing from landing on the last layer used
            // here.
            mode.view.changeLayer("0");

        }
        #endregion


        #region EPANET Utility
        public bool IsSimulation()
        {
            return this.Simulazione;
        }

        /// <summary>
        /// Riempie il progetto csi con i dati di una rete in formato EPANET
        /// </summary>
        /// <param name="epanet">Definizione in memoria della rete</param>
        public void fill(EPANET epanet)
        {
            // Progress is reported as a percentage plus a label. The clearData calls that follow
            // empty nodes, links, curves, patterns, quality, reactions, controls, background and
            // labels, so an import replaces the network instead of merging into it.
            this.component.executeProcess = 10;
            this.component.executeProcessLabel = "Azzeramento dati";
            // Svuota tutti gli elementi della rete
            this.component.clearData((int)enumCSIType.RPNodo);
            this.component.clearData((int)enumCSIType.RPTratto);
            this.component.clearData((int)enumCSIType.CurveTab);
            this.component.clearData((int)enumCSIType.RPPattern);
            this.component.clearData((int)enumCSIType.RPQualita);
            this.component.clearData((int)enumCSIType.RPReazione);
            this.component.clearData((int)enumCSIType.RPControllo);
            this.component.clearData((int)enumCSIType.Background);
            this.component.clearData((int)enumCSIType.Label);

            // Titolo
            this.Titolo = epanet.title;

            // Cicla sui nodi
            this.component.executeProcess = 15;
            // bCheckNear is set to false while the imported nodes and their topographic points are
            // added, and set back to true right after the node loop.
            this.component.executeProcessLabel = "Caricamento nodi";
            csiPuntoTopografico.bCheckNear = false;
            foreach (EPANET.Junction junction in epanet.junctions)
            {
                // Coordinates and elevation go through ToSI_L and demand through ToLps before the
                // node is created under the junction ID.
                csiRPNodo nodo = csiRPNodo.add(
                    this.component,
                    junction.ID,
                    epanet.ToSI_L(junction.x),
                    epanet.ToSI_L(junction.y),
                    "",
                    junction.Tag,
                    epanet.ToSI_L(junction.Elevation),
                    epanet.ToLps(junction.BaseDemand),
                    junction.DemandPattern,
                    0);

                nodo.HasCoords = junction.hasCoord;
                // Each node also gets a topographic point at its position, placed 1 unit above the
                // node's Z.
                csiPuntoTopografico.add(this.component, nodo.Nome, new point3D(nodo.X, nodo.Y, nodo.Z + 1));

            }
            this.component.addMessage(string.Format("Importati {0} nodi", epanet.junctions.Count));

            this.component.executeProcess = 30;
            this.component.executeProcessLabel = "Caricamento sorgenti";
            csiPuntoTopografico.bCheckNear = true;
            this.component.addMessage(string.Format("Importate {0} sorgenti", epanet.reservoirs.Count));

            this.component.executeProcess = 31;
            this.component.executeProcessLabel = "Caricamento serbatoi";
            this.component.addMessage(String.Format("Importati {0} serbatoi", epanet.tanks.Count));

            this.component.executeProcess = 32;
            this.component.executeProcessLabel = "Caricamento condotte";
            foreach (EPANET.Pipe pipe in epanet.pipes)
            {
                // Pipes are linked to their end nodes by name. Length goes through ToSI_L,
                // diameter through ToSI_Diameter, and roughness, minor loss and status are copied
                // as they are.
                csiRPTratto tratto = csiRPTratto.add(
                    this.component,
                    pipe.ID,
                    pipe.Node1,
                    pipe.Node2);

                tratto.Lunghezza = epanet.ToSI_L(pipe.Length);
                tratto.Diametro = epanet.ToSI_Diameter(pipe.Diameter);
                tratto.Ks = pipe.Roughness;
                tratto.Kc = pipe.MinorLoss;
                tratto.StatoIni = pipe.Status;

                // The polyline starts at the first node, then takes every vertex whose Name equals
                // the pipe ID in file order, and ends at the second node. Node points get z = 0.
                // If either node is missing, no geometry is saved.
                csiRPNodo nodo1 = csiRPNodo.find(this.component, pipe.Node1);
                csiRPNodo nodo2 = csiRPNodo.find(this.component, pipe.Node2);
                if (nodo1 != null && nodo2 != null)
                {
                    List<point3D> pts = new List<point3D>();
                    pts.Add(new point3D(nodo1.X, nodo1.Y, 0));
                    // The whole vertex list is scanned once for every pipe, so the time grows with
                    // pipes × vertices.
                    foreach (EPANET.linkPoint v in epanet.vertices)
                    {
                        if (v.Name.Equals(pipe.ID))
                        {
                            pts.Add(new point3D(v.x, v.y, v.z));
                        }
                    }
                    pts.Add(new point3D(nodo2.X, nodo2.Y, 0));
                    tratto.saveCoords(0, pts.ToArray());
                }
            }
            this.component.addMessage(String.Format("Importate {0} condotte", epanet.pipes.Count));

            this.component.executeProcess = 50;
            this.component.executeProcessLabel = "Caricamento pompe";
            this.component.addMessage(String.Format("Importate {0} pompe", epanet.pumps.Count));

            this.component.executeProcess = 55;
            this.component.executeProcessLabel = "Caricamento valvole";
            this.component.addMessage(String.Format("Importate {0} valvole", epanet.valves.Count));

            this.component.executeProcess = 60;
            this.component.executeProcessLabel = "Caricamento patterns";
            // Every control is converted to SI and stored as a "Simple" control; makeModelEPANET
            // turns "Simple" back into a control line.
            foreach (EPANET.Control control in epanet.controls)
            {
                epanet.ToSI(control);
                csiRPControllo.add(this.component, "Simple", control.Description);
            }


            this.component.addMessage(String.Format("Importati {0} patterns", epanet.patterns.Count));

            this.component.executeProcess = 70;
            this.component.executeProcessLabel = "Caricamento controlli e regole";
            StringBuilder text = new StringBuilder("");
            // Rule text is gathered line by line, skipping empty descriptions. A line that starts
            // with "RULE" stores the block gathered so far as a "Rule-Based" control and then
            // starts a new block.
            foreach (EPANET.Rule rule in epanet.rules)
            {
                if (!rule.Description.Equals(""))
                {
                    epanet.ToSI(rule);
                    if (rule.Description.Trim().StartsWith("RULE"))
                    {
                        if (!text.ToString().Equals(""))
                        {
                            csiRPControllo.add(this.component, "Rule-Based", text.ToString());
                        }
                        text.Clear();
                    }
                    text.AppendLine(rule.Description);
                }
            }

            this.component.executeProcess = 80;
            this.component.executeProcessLabel = "Caricamento curve";
            // Curves are converted to SI in place before csiCurveTab.fill reads the whole list.
            foreach (EPANET.Curve curve in epanet.curves)
            {
                epanet.ToSI(curve);
            }
            csiCurveTab.fill(component, epanet.curves);
            this.component.addMessage(String.Format("Importate {0} curve", epanet.curves.Count));

            this.component.executeProcess = 85;
            this.component.executeProcessLabel = "Caricamento qualità";
            // An initial quality becomes a record with only InitialQuality set, and a source
            // becomes a record with source quality, pattern and type; makeModelEPANET splits them
            // back on these fields.
            foreach (EPANET.Quality quality in epanet.quality)
            {
                csiRPQualita.add(component, quality.ID, quality.InitialQuality, 0, "", "");
            }
            foreach (EPANET.Source source in epanet.sources)
            {
                csiRPQualita.add(component, source.ID, 0, source.Quality, source.Pattern, source.Type);
            }
            // An emitter only sets the flow coefficient Ke of the node found by name; an emitter
            // whose node is missing is skipped.
            foreach (EPANET.Emitter emitter in epanet.emitters)
            {
                csiRPNodo node = (csiRPNodo)component.getObject((int)enumCSIType.RPNodo, "Name", emitter.ID);
                if (node != null)
                {
                    node.Ke = emitter.FlowCoefficient;
                }
            }

            this.component.executeProcess = 90;
            this.component.executeProcessLabel = "Caricamento sfondo";
            foreach (EPANET.BackdropEntry entry in epanet.backdrop)
            {
                // DIMENSIONS parameters come in the order minx, miny, maxx, maxy; they are
                // converted with ToSI_L and applied to the territory, if there is one.
                if (entry.command.Equals("DIMENSIONS"))
                {
                    double minx = epanet.ToSI_L(ExtConvert.ToDouble(entry.parameters[0]));
                    double maxx = epanet.ToSI_L(ExtConvert.ToDouble(entry.parameters[2]));
                    double miny = epanet.ToSI_L(ExtConvert.ToDouble(entry.parameters[1]));
                    double maxy = epanet.ToSI_L(ExtConvert.ToDouble(entry.parameters[3]));
                    csiTerritorio t = (csiTerritorio)component.getTerritorio();
                    if (t != null)
                    {
                        t.setDim(minx, miny, maxx, maxy, 0);
                    }
                }
            }

            this.component.executeProcess = 100;
            this.component.executeProcessLabel = "completato";

        }



        public void importINP(string filename)
        {
            // File.ReadAllLines throws if the file cannot be read; that happens outside the try,
            // so such an error reaches the caller.
            string[] lines = File.ReadAllLines(filename);
            if (lines != null)
            {
                EPANET epanet = new EPANET();
                // Parse and fill errors are caught and shown in the log, not rethrown. fill clears
                // the network tables first, so an error partway through leaves only what was built
                // before it.
                try
                {
                    component.executeProcess = 5;
                    epanet.import(lines);
                    component.executeProcess = 10;
                    fill(epanet);
                    component.addMessage("Importazione eseguita con successo");
                }
                catch (Exception ex)
                {
                    component.addMessage("Errore nella importazione del file: " + filename + " (" + ex.Message + ")");
                }
            }
            else
            {
                component.addMessage("Impossibile importare il file: " + filename);
            }

        }

        public bool exportINP(string filename)
        {
            // makeModelEPANET throwing is the case that returns false; the lines are written only
            // when getAsInpFile produced them.
            EPANET epanet = null;
            try
            {
                epanet = makeModelEPANET();
            }
            catch (Exception)
            {
                return false;
            }
            string[] lines = null;
            try
            {
                lines = epanet.getAsInpFile();
            }
            catch (Exception)
            {

            }
            if (lines != null)
            {
                File.WriteAllLines(filename, lines);
            }
            return true;
        }

        public EPANET makeModelEPANET()
        {
            csiObject[] allObjects = null;
            EPANET epanet = new EPANET();

            // Units are always written as LPS and the head-loss formula comes from
            // FormulaResistenza. With simulation off, DURATION is "0:00", which EPANET treats as a
            // single steady-state period.
            epanet.title = this.Titolo;
            epanet.options.UNITS = "LPS";
            epanet.options.HEAD_LOSS = FormulaResistenza;
            if (!IsSimulation())
            {
                epanet.options.DURATION = "0:00";
            }

            allObjects = this.component.getObjects((int)enumCSIType.RPNodo);
            if (allObjects != null)
            {
                // Every element is cast to csiRPNodo by the foreach, so a different object in this
                // list would throw InvalidCastException.
                foreach (csiRPNodo node in allObjects)
                {
                    // "giunzione" becomes a junction with elevation Z and demand Qm. "sorgente"
                    // becomes a reservoir with head Ht. "erogatore" becomes a junction with zero
                    // demand plus an emitter with coefficient Ke. Other node types add no node
                    // entry.
                    if (node.Tipo == "giunzione")
                    {
                        epanet.addJunction(node.Nome, epanet.FromSI_L(node.Z), node.Qm, node.Pattern, node.getLinkName());
                    }
                    else if (node.Tipo == "sorgente")
                    {
                        epanet.addReservoir(node.Nome, epanet.FromSI_L(node.Ht), node.Pattern, node.getLinkName());
                    }
                    else if (node.Tipo == "erogatore")
                    {
                        epanet.addJunction(node.Nome, epanet.FromSI_L(node.Z), 0, "", node.getLinkName());
                        epanet.addEmitter(node.Nome, node.Ke);
                    }
                    // Coordinates are written only for nodes flagged HasCoords, which fill sets
                    // from whether the INP file gave the junction a position.
                    if (node.HasCoords)
                    {
                        epanet.addCoord(node.Nome, epanet.FromSI_L(node.X), epanet.FromSI_L(node.Y));
                    }
                }
            }

            allObjects = this.component.getObjects((int)enumCSIType.RPTratto);
            if (allObjects != null)
            {
                foreach (csiRPTratto ln in allObjects)
                {
                    // Only "condotta" links are exported. Length and diameter go through FromSI_L,
                    // and "Aperto" maps to Open while any other status maps to Close.
                    if (ln.Tipo == "condotta")
                    {
                        epanet.addPipe(ln.Nome, ln.Origine, ln.Recapito,
                            epanet.FromSI_L(ln.Lunghezza),
                            epanet.FromSI_L(ln.Diametro),
                            ln.Ks, ln.Kc,
                            ln.StatoIni == "Aperto" ? "Open" : "Close", ln.getLinkName());

                        // Aggiungi le reazioni
                        if (ln.Kb > 0)
                        {
                            // Bulk and wall reaction entries are written only for coefficients
                            // greater than zero.
                            epanet.addReaction("Bulk", ln.Nome, ln.Kb);
                        }
                        if (ln.Kw > 0)
                        {
                            epanet.addReaction("Wall", ln.Nome, ln.Kw);
                        }
                    }
                }
            }

            allObjects = this.component.getObjects((int)enumCSIType.RPControllo);
            if (allObjects != null)
            {
                foreach (csiRPControllo c in allObjects)
                {
                    // "Simple" controls go to the CONTROLS list and every other type goes to
                    // RULES, the reverse of the split fill makes.
                    if (c.Type.Equals("Simple"))
                    {
                        epanet.addControl(c.Description);
                    }
                    else
                    {
                        epanet.addRule(c.Description);
                    }
                }
            }

            allObjects = this.component.getObjects((int)enumCSIType.RPQualita);
            if (allObjects != null)
            {
                foreach (csiRPQualita qualita in allObjects)
                {
                    // A nonzero initial quality and a non-empty source type are exported
                    // separately, so one record can add a QUALITY line, a SOURCE line, both or
                    // neither.
                    if (qualita.InitialQuality != 0)
                    {
                        epanet.addQuality(qualita.Element, qualita.InitialQuality);
                    }
                    if (!qualita.SourceType.Equals(""))
                    {
                        epanet.addSource(qualita.Element, qualita.SourceType, qualita.SourceQuality, qualita.TimePattern);
                    }
                }
            }

            allObjects = this.component.getObjects((int)enumCSIType.RPPattern);
            if (allObjects != null)
            {
                foreach (csiRPPattern pattern in allObjects)
                {
                    // The pattern's semicolon list is written in rows of six multipliers, and
                    // missing places are padded with zeros. An empty list writes nothing. Six or
                    // fewer values make one padded row. For 14 values, n = (14 + 5) / 6 = 3 and
                    // num = 14 % 6 = 2, so rows one and two are full and row three holds values 13
                    // and 14 followed by four zeros. For 12 values, num = 0 and both rows are
                    // full.
                    string[] values = pattern.getParametersRow().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length <= 6)
                    {
                        if (values.Length > 0)
                        {
                            double[] valori = new double[6];
                            for (int i = 1; i <= values.Length; i++)
                            {
                                valori[i - 1] = ExtConvert.ToDouble(values[i - 1]);
                            }
                            epanet.addPattern(pattern.Nome, valori[0], valori[1], valori[2], valori[3], valori[4], valori[5]);
                        }
                    }
                    else
                    {
                        int n = (values.Length + 5) / 6;
                        int num = values.Length % 6;
                        for (int j = 1; j <= n; j++)
                        {
                            double[] valori = new double[6];
                            if (j < n || num == 0)
                            {
                                for (int k = 1; k <= 6; k++)
                                {
                                    valori[k - 1] = ExtConvert.ToDouble(values[(j - 1) * 6 + k - 1]);
                                }
                            }
                            else
                            {
                                for (int k = 1; k <= 6; k++)
                                {
                                    if (num > (k - 1))
                                    {
                                        valori[k - 1] = ExtConvert.ToDouble(values[(j - 1) * 6 + k - 1]);
                                    }
                                }
                            }
                            epanet.addPattern(pattern.Nome, valori[0], valori[1], valori[2], valori[3], valori[4], valori[5]);
                        }
                    }
                }
            }

            allObjects = this.component.getObjects((int)enumCSIType.CurveTab);
            if (allObjects != null)
            {
                foreach (csiCurveTab curv in allObjects)
                {
                    // The "Curva" text is split on ';' into value pairs, and each pair becomes one
                    // curve point under the curve's name.
                    CurveTabCollection col = new CurveTabCollection(curv.getVarS("Curva"), ';');
                    for (int j = 1; j <= col.Count; j++)
                    {
                        CurveTab item = col[j - 1];
                        epanet.addCurve(curv.Nome, item.value1, item.value2);
                    }
                }
            }

            // Expects an RPRete at index 1. Its getBounds(null) result is thrown away, but the
            // call loads that object's perimeter, writing the default square first if none is
            // stored.
            csiRPRete retePressione = (csiRPRete)component.getObject((int)enumCSIType.RPRete, 1);
            retePressione.getBounds(null);

            return epanet;
        }

        /// <summary>
        /// Recupera i dati calcolati di EPANET ed inserisce i dati nella simulazione
        /// </summary>
        /// <param name="epanet">Oggetto contenitore di tutti i dati di EPANET</param>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            // Creates the simulation object, or resets its dates and times, before they are read
            // for the time base.
            this.checkSimulationObject();

            // The time base is DataInizio plus the hours and minutes of OraInizio as parsed by
            // ExtDateTime.
            csiSimulazione sim = (csiSimulazione)this.component.getObject((int)enumCSIType.Simulazione, 1);
            DateTime simdate = sim.DataInizio;
            simdate = simdate.AddHours(ExtDateTime.getHours(sim.OraInizio));
            simdate = simdate.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));

            DateTime datetime = DateTime.Now;
            // The text results go next to the active file with the extension "simul", and any
            // earlier file is overwritten.
            string filename = Path.ChangeExtension(component.getActiveFileName(0), "simul");

            TextWriter curWriter = File.CreateText(filename);
            if (Equals(curWriter, null))
            {
                return;
            }

            // Header lines start with '#', which keeps them apart from the semicolon-separated
            // data rows.
            curWriter.WriteLine("#Simulazione: " + epanet.title);
            curWriter.WriteLine("#Numero nodes: " + epanet.NnodeResults);
            curWriter.WriteLine("#Numero links: " + epanet.NlinkResults);
            curWriter.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods);

            string dt = "";
            for (int period = 1; period <= epanet.Nperiods; period++)
            {
                curWriter.WriteLine("#Periodo: " + period);

                // Istante del periodo
                int secext = epanet.RepStart + epanet.RepStep * (period - 1);
                // Each period starts at RepStart + RepStep × (period − 1) seconds after the time
                // base; with RepStart 0 and RepStep 3600, period 3 is 7200 s, or two hours in. In
                // the format string "/" is the culture's date separator, not a literal slash.
                datetime = simdate.AddSeconds(secext);
                dt = datetime.ToString("dd/MM/yyyy-HH:mm:ss");

                // Scrittura nodi
                for (int i = 1; i <= epanet.NnodeResults; i++)
                {
                    // TryGetValue overwrites temp even on a miss, so every result name is expected
                    // to be a key of nodeNames. The mapped label is what gets written, and an
                    // empty label skips the node.
                    string temp = "";
                    string value = epanet.nodeNamesResults[i - 1];
                    temp = value;
                    epanet.nodeNames.TryGetValue(value, out temp);
                    if (!temp.Equals(""))
                    {
                        double actdem = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.ACTDEMAND];
                        double ttlhd = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.TOTLEHEAD];
                        double pressh = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.PRESSURE];
                        double qual = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.QUALITY];

                        // Labels containing "Junction" get ActualDemand and TotalHead; other nodes
                        // get the same two columns as NetInflow and ActualElevation. Values use
                        // the invariant culture with up to two decimals, so 3.14159 becomes "3.14"
                        // and 2.0 becomes "2".
                        if (temp.Contains("Junction"))
                        {
                            curWriter.WriteLine(dt + ";" + temp + ";ActualDemand=" + actdem.ToString("0.##", CultureInfo.InvariantCulture));
                            curWriter.WriteLine(dt + ";" + temp + ";TotalHead=" + ttlhd.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            curWriter.WriteLine(dt + ";" + temp + ";NetInflow=" + actdem.ToString("0.##", CultureInfo.InvariantCulture));
                            curWriter.WriteLine(dt + ";" + temp + ";ActualElevation=" + ttlhd.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        curWriter.WriteLine(dt + ";" + temp + ";Pressure=" + pressh.ToString("0.##", CultureInfo.InvariantCulture));
                        curWriter.WriteLine(dt + ";" + temp + ";Quality=" + qual.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }

                // Scrittura condotte
                for (int i = 1; i <= epanet.NlinkResults; i++)
                {
                    // Links are looked up by name in the same way, with the same expectation that
                    // every result name is a key of linkNames.
                    string temp = "";
                    string value = epanet.linkNamesResults[i - 1];
                    temp = value;
                    epanet.linkNames.TryGetValue(value, out temp);
                    if (!temp.Equals(""))
                    {
                        double flow = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.FLOW];
                        double velx = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.VELX];
                        double headl = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.HEADL];
                        double qual = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.QUAL];
                        double status = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.STATUS];
                        double reraty = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.REACTION];
                        double kf = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.FRICTION];

                        // Pipes also get velocity, friction factor and reaction rate, valves only
                        // velocity; every link gets flow, head loss, quality and status.
                        if (temp.Contains("Pipe"))
                        {
                            curWriter.WriteLine(dt + ";" + temp + ";Velocity=" + velx.ToString("0.##", CultureInfo.InvariantCulture));
                            curWriter.WriteLine(dt + ";" + temp + ";FrictionFactor=" + kf.ToString("0.##", CultureInfo.InvariantCulture));
                            curWriter.WriteLine(dt + ";" + temp + ";ReactionRate=" + reraty.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        else if (temp.Contains("Valve"))
                        {
                            curWriter.WriteLine(dt + ";" + temp + ";Velocity=" + velx.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        curWriter.WriteLine(dt + ";" + temp + ";Flow=" + flow.ToString("0.##", CultureInfo.InvariantCulture));
                        curWriter.WriteLine(dt + ";" + temp + ";Headloss=" + headl.ToString("0.##", CultureInfo.InvariantCulture));
                        curWriter.WriteLine(dt + ";" + temp + ";Quality=" + qual.ToString("0.##", CultureInfo.InvariantCulture));
                        curWriter.WriteLine(dt + ";" + temp + ";Status=" + status.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
            }
            // The file is closed before the old SimulRec data is cleared and reloaded from it;
            // with no SimulRec object the file is written but not loaded.
            curWriter.Close();
            this.component.clearData((int)enumCSIType.SimulRec);

            csiObject so = this.component.getObject((int)enumCSIType.SimulRec);
            if (so != null)
            {
                ((csiSimulRec)so).loadExternalData(filename);
            }
        }

        public void retrieveResultsEPANET2(EPANET epanet)
        {
            this.checkSimulationObject();

            csiSimulazione sim = (csiSimulazione)this.component.getObject((int)enumCSIType.Simulazione, 1);
            DateTime simdate = sim.DataInizio;
            simdate = simdate.AddHours(ExtDateTime.getHours(sim.OraInizio));
            simdate = simdate.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));

            DateTime datetime = DateTime.Now;
            string filename = Path.ChangeExtension(component.getActiveFileName(0), "simul2");

            // FileMode.Create truncates any earlier "simul2" file; the BinaryWriter writes the
            // header first and then one record per value.
            var file = File.Open(filename, FileMode.Create);
            if (file == null)
            {
                return;
            }
            var writer = new BinaryWriter(file);
            if (writer == null)
            {
                return;
            }

            HeaderSimulRec head = new HeaderSimulRec();
            // The header stores the version, period count, node count and link count, each cast to
            // short, so values above 32767 do not fit.
            head.init(2);

            SimulRec rr = new SimulRec();

            string dt = "";
            string temp = "";
            int version = 240364;
            head.write(writer, (short)version, (short)epanet.Nperiods, (short)epanet.NnodeResults, (short)epanet.NlinkResults);
            for (int period = 1; period <= epanet.Nperiods; period++)
            {

                // Istante del periodo
                int secext = epanet.RepStart + epanet.RepStep * (period - 1);
                // Period timestamps are built the same way as in the text export.
                datetime = simdate.AddSeconds(secext);
                dt = datetime.ToString("dd/MM/yyyy-HH:mm:ss");

                // Scrittura nodi
                for (int i = 1; i <= epanet.NnodeResults; i++)
                {
                    // Node labels are looked up as in retrieveResultsEPANET; every labelled node
                    // gets Q, H, ActualElevation (the same head value as H), Pr and Qh2o records,
                    // whatever its kind.
                    string value = epanet.nodeNamesResults[i - 1];
                    temp = value;
                    epanet.nodeNames.TryGetValue(value, out temp);
                    if (!temp.Equals(""))
                    {
                        double actdem = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.ACTDEMAND];
                        double ttlhd = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.TOTLEHEAD];
                        double pressh = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.PRESSURE];
                        double qual = epanet.nodesResultData[period - 1, i - 1, (int)enumNodeResults.QUALITY];

                        rr.write(writer, dt, temp, "Q", actdem.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "H", ttlhd.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "ActualElevation", ttlhd.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "Pr", pressh.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "Qh2o", qual.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }

                // Scrittura condotte
                for (int i = 1; i <= epanet.NlinkResults; i++)
                {
                    // Each labelled link gets Q, DH, Qh2o, Stato, V, Ka and ReactionRate records,
                    // and values are stored as invariant-culture text with up to two decimals.
                    string value = epanet.linkNamesResults[i - 1];
                    temp = value;
                    epanet.linkNames.TryGetValue(value, out temp);
                    if (!temp.Equals(""))
                    {
                        double flow = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.FLOW];
                        double velx = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.VELX];
                        double headl = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.HEADL];
                        double qual = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.QUAL];
                        double status = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.STATUS];
                        double reraty = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.REACTION];
                        double kf = epanet.linksResultData[period - 1, i - 1, (int)enumLinkResults.FRICTION];
                        rr.write(writer, dt, temp, "Q", flow.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "DH", headl.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "Qh2o", qual.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "Stato", status.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "V", velx.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "Ka", kf.ToString("0.##", CultureInfo.InvariantCulture));
                        rr.write(writer, dt, temp, "ReactionRate", reraty.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
            }
            // Closing the BinaryWriter also closes the underlying file stream, which has to happen
            // before the file is reloaded.
            writer.Close();
            this.component.clearData((int)enumCSIType.SimulRec);

            csiObject so = this.component.getObject((int)enumCSIType.SimulRec);
            if (so != null)
            {
                ((csiSimulRec)so).loadExternalDataBin(filename, 0);
                // After the binary load, the simulation is played from the start time to one
                // second later.
                component.play_simulate(simdate, simdate.AddSeconds(1), true);
            }
            // Each source and tank node gets a log entry with its flow Q in l/s, linked to that
            // object.
            csiObject[] so_s = component.getObjectsFS((int)enumCSIType.RPNodo, "Tipo='sorgente' OR Tipo='serbatoio'", "");
            if (so_s != null)
            {
                foreach (csiObject so0 in so_s)
                {
                    csiRPNodo s = so0 as csiRPNodo;
                    component.addMessage(new csiObjectMsgLink(string.Format("{0}({1}) Q: {2} l/s", s.Tipo, s.Nome, s.Q), s.getLinkName()));
                }
            }

        }

        public void checkSimulationObject()
        {
            // With no simulation object, one is created from "0:00", DurataTotale and PassoIdr.
            // Otherwise its start and end dates are set to today at midnight and its times and
            // step are overwritten, so every calculation starts on the current day.
            csiSimulazione sim = (csiSimulazione)this.component.getObject((int)enumCSIType.Simulazione, 1);
            if (sim == null)
            {
                csiSimulazione.add(component, "0:00", this.DurataTotale, this.PassoIdr);
            }
            else
            {
                sim.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                sim.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                sim.OraInizio = "0:00";
                sim.OraFine = this.DurataTotale;
                sim.Passo = this.PassoIdr;
            }
        }

        public List<csiObjectMsgLink> run(int mode)
        {
            // mode 1 adds progress comments to the log; the menu's "Calcola" path passes 0, which
            // leaves only errors and final links.
            this.component.executeProcess = 0;
            this.component.executeProcessLabel = "Calcolo in corso...";

            // Svuotare il log
            this.component.clearMessages();

            // Recupera il percorso di esecuzione
            string fullpath = this.component.getActiveFileName(0);
            // The executable is looked up under edsPath\EPANET. The input, report and output files
            // share the active file's base name, and storing them in the static fields lets
            // getCommands reuse filenameInp.
            string exe = this.component.edsPath + "\\EPANET\\epanet2d.exe";
            filenameInp = Path.ChangeExtension(fullpath, "inp");
            filenameRpt = Path.ChangeExtension(fullpath, "rpt");
            filenameOut = Path.ChangeExtension(fullpath, "out");

            // Cancella i file precedenti
            if (mode == 1)
            {
                this.component.addCommentMessage("Cancellazione dei dati precedenti");
            }
            // Old report and output files are deleted so that finding an output file later shows
            // this run produced it.
            if (File.Exists(filenameRpt))
            {
                File.Delete(filenameRpt);
            }
            if (File.Exists(filenameOut))
            {
                File.Delete(filenameOut);
            }

            // Trasferisci i dati nel formato dati di EPANET
            if (mode == 1)
            {
                this.component.addCommentMessage("Creazione del file dati epanet");
            }
            this.component.executeProcess = 10;
            if (mode == 1)
            {
                this.component.executeProcessLabel = "Creazione file...";
            }
            EPANET epanet = null;
            try
            {
                // A failure while building the model adds an error and returns the log without
                // writing files or starting the process.
                epanet = this.makeModelEPANET();
            }
            catch (Exception)
            {
                this.component.addError("Impossibile generare il modello");
                return component.messages;
            }
            // Exceptions from getAsInpFile or from writing are not caught here, unlike in
            // exportINP.
            File.WriteAllLines(filenameInp, epanet.getAsInpFile());

            // Lancia EPANET come un processo
            if (mode == 1)
            {
                this.component.addCommentMessage("Esecuzione del processo Epanet...");
            }
            // The three quoted paths are passed as arguments. Standard output is read to the end
            // before WaitForExit, the order that keeps a full output pipe from blocking both
            // processes.
            Process process2 = new Process();
            process2.StartInfo.FileName = exe;
            process2.StartInfo.Arguments = "\"" + filenameInp + "\" \"" + filenameRpt + "\" \"" + filenameOut + "\"";
            process2.StartInfo.UseShellExecute = false;
            process2.StartInfo.RedirectStandardOutput = true;
            this.component.executeProcess = 30;
            if (mode == 1)
            {
                this.component.executeProcessLabel = "Esecuzione del processo Epanet...";
            }
            process2.Start();
            string Output = process2.StandardOutput.ReadToEnd();
            if (mode == 1)
            {
                this.component.addCommentMessage(Output);
            }

            process2.WaitForExit();

            this.component.executeProcess = 80;
            if (mode == 1)
            {
                this.component.executeProcessLabel = "Processo eseguito...";
            }

            // No output file means the run failed. The report is parsed for errors: an error with
            // a link becomes a linked message, otherwise it is shown with its code and body, or
            // with its code and message when the body is empty. A link to the report follows.
            if (!File.Exists(filenameOut))
            {
                if (mode == 1)
                {
                    this.component.addCommentMessage("Errore nel recupero dei risultati");
                }
                if (File.Exists(filenameRpt))
                {
                    epanet.loadErrors(filenameRpt);
                    if (epanet.errors.Count > 0)
                    {
                        this.component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
                        foreach (EPANET.MsgError er in epanet.errors)
                        {
                            if (!er.link.Equals(""))
                            {
                                this.component.addError(new csiObjectMsgLink(er.bodymessage, er.link));
                            }
                            else if (!er.bodymessage.Equals(""))
                            {
                                this.component.addError($"[{er.code}]: {er.bodymessage}");
                            }
                            else
                            {
                                this.component.addError($"[{er.code}]: {er.message}");
                            }
                        }
                    }

                    this.component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", filenameRpt));
                }
            }
            else
            {
                // Recupera gli output ed inserisci i dati calcolati nel progetto
                try
                {
                    // loadOutput returns an error code. Codes above zero other than 6 stop here
                    // with the report linked; code 6 is logged as a warning in mode 1 and the
                    // results are still read; 0 counts as success.
                    int errorcode = epanet.loadOutput(File.Open(filenameOut, FileMode.Open), false);
                    if (errorcode > 0 && errorcode != 6)
                    {
                        this.component.executeProcess = 100;
                        if (mode == 1)
                        {
                            this.component.addError("Errore EPANET: " + errorcode.ToString());
                        }
                        if (File.Exists(filenameRpt))
                        {
                            epanet.loadErrors(filenameRpt);
                            this.component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", filenameRpt));
                        }
                        return component.messages;
                    }
                    else if (errorcode == 6)
                    {
                        if (mode == 1)
                        {
                            this.component.addError("Warning EPANET: " + errorcode.ToString());
                        }
                    }
                    else
                    {
                        if (mode == 1)
                        {
                            this.component.addCommentMessage("Esecuzione di Epanet con successo");
                        }
                    }
                    this.component.executeProcess = 85;
                    this.component.executeProcessLabel = "Recupero dei risultati...";
                    if (mode == 1)
                    {
                        this.component.addCommentMessage("Recupero dei risultati");
                    }

                    this.component.executeProcess = 100;
                    // Results are stored through the binary path (simul2); the text version
                    // retrieveResultsEPANET is not called here.
                    this.retrieveResultsEPANET2(epanet);
                    if (mode == 1)
                    {
                        component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", Path.ChangeExtension(component.getActiveFileName(0), "rpt")));
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while reading the output or storing results becomes a log
                    // error, and the method still finishes and returns the log.
                    this.component.addError("Errore: " + ex.Message);
                }
            }
            this.component.executeProcess = 100;
            this.component.executeProcessLabel = "Esecuzione completata";

            return component.messages;
        }
        #endregion
    }
}
