/*
 * Models an irrigation manhole as a network node that carries a role (Funzione), a piezometric
 * head H, a flow Q and a derived ground pressure Pt = H - qt. Each role decides which properties
 * the grid shows, what the tooltip says and which H and Q values the setters accept through checkH
 * and checkQ. Nodes come from the static add helpers, from addsToSchema (one node at the far end
 * of each pipe) or from a CSV/DAT/TXT import, and they can be exported the same way. When the
 * model runs in the "acq" extension with an active simulation, extra commands expose simulated Q,
 * H and Pt as charts and tables. Moving a node drags the connected transport elements' end points
 * with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public class csiPozzettoIrriguo : csiPozzetto
    {
        /// <summary>
        /// Static, so every instance shares the list and each init() call refills it. It holds the
        /// "Descrizione" values of the type-3322 objects and feeds the Settore drop-down in
        /// objStringConverter.
        /// </summary>
        public static string[] _ListofSettori = null;	// settori irrigui

        /// <summary>
        /// Skips init(), so the function list and the sector list are not refreshed by this
        /// constructor.
        /// </summary>
        public csiPozzettoIrriguo(csiComponent component) : base(component)
        {
        }

        public csiPozzettoIrriguo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        // Used to reduce time when listing objects
        public csiPozzettoIrriguo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// After the base defaults, sets Stile to objectName(), which is "PozzettoIrriguo".
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Stile = objectName();
        }

        public override void init()
        {
            base.init();
            // Replaces the inherited role list with the five roles this node type offers in the
            // grid.
            _ListofFunzione = new string[] { "ispezione", "confluenza", "presa irrigua", "presa distretto", "presa settore" };
            _ListofSettori = component.fillStringList(_ListofSettori, 3322, "Descrizione", true);
        }

        public override string objectName()
        {
            return "PozzettoIrriguo";
        }

        public override string objectListName()
        {
            return "Pozzetti";
        }

        public override int csiType()
        {
            return 658;
        }

        /// <summary>
        /// A base failure is passed back unchanged; otherwise a fresh true result is returned, so
        /// this type adds no checks of its own.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            csiCheck chk = base.getCheck(mode);
            if (!chk.bResult) return chk;
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws if csiObj is not a csiPozzettoIrriguo. H and Q are written with
            // setVar, so checkH and checkQ are not applied to the copied values.
            csiPozzettoIrriguo csiobj = (csiPozzettoIrriguo)csiObj;
            setVar("H", csiobj.H);
            setVar("Q", csiobj.Q);
        }

        /// <summary>
        /// Example: Nome "P1", Funzione "presa settore", Settore "S1", Q 2.5, H 30 gives "Pozzetto
        /// P1 (Presa S1)" plus a second line "Q=2.5 l/s H=30 m". Other roles show Q, H and P only
        /// in the "Verifica idraulica" view.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string tip = "Pozzetto " + Nome;
            if (!Funzione.Equals("(non assegnato)"))
            {
                if (!Funzione.Equals("presa settore")) tip += " (" + Funzione + ")";
                else tip += " (Presa " + Settore + ")";
            }
            if (Funzione.Equals("presa settore"))
            {
                tip += "\r\nQ=" + Q.ToString("0.##") + " l/s H=" + H.ToString("0.##") + " m";
            }
            else if (mode != null && mode.viewmodeName.Equals("Verifica idraulica"))
            {
                tip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                tip += "\r\nH=" + H.ToString("0.##") + " P=" + Pt.ToString("0.##") + " m";
            }
            return tip;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string[] getConfigurationParametersForModify()
        {
            return new string[] { "Q", "H" };
        }

        public override string[] getConfigurationParametersForCompare()
        {
            return new string[] { "Q", "H" };
        }

        /// <summary>
        /// Backs the calculate button on Q. For any variable name containing "Q" on a "presa
        /// settore" node, it returns Qmin of the type-3322 sector whose Descrizione equals Settore.
        /// In every other case, including a sector that is not found, the proposed value comes back
        /// unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Q"))
            {
                if (Funzione == "presa settore")
                {
                    csiSettoreIrriguo settore = (csiSettoreIrriguo)component.getObject(3322, "Descrizione", Settore);
                    if (settore != null) return settore.Qmin;
                }
            }
            return value;
        }

        public override string[] getHideProperties()
        {
            List<string> hideprops = new List<string>(base.getHideProperties());
            hideprops.AddRange(new string[] { "SupServita", "Qe", "Qinc", "XLog", "YLog", "ZLog", "Piano" });
            // Settore and Pmin appear in the grid only for the "presa settore" role.
            if (Funzione != "presa settore") hideprops.AddRange(new string[] { "Settore", "Pmin" });
            return hideprops.ToArray();
        }

        public override bool isInPiano(csiObject piano)
        {
            // Membership in a floor is decided only by matching that floor's Nome against this
            // node's Piano.
            return piano.getVarS("Nome").Equals(Piano);
        }

        public override string getNewObjectName()
        {
            return "Crea pozzetto";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            List<string> _list = new List<string>();
            // The district manhole entry is offered only for the "irrnet" extension when
            // ReteIrrigua.Tipo resolves to "rete collettiva".
            if (getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {
                _list.AddRange(new string[] { "Crea presa irrigua", "Crea pozzetto distretto", "Crea pozzetto settore" });
            }
            else
            {
                _list.AddRange(new string[] { "Crea presa irrigua", "Crea pozzetto settore" });
            }
            return _list.ToArray();
        }

        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "H", "Q" };
        }

        /// <summary>
        /// Tests the query by substring in a fixed order, and the first match wins. For example,
        /// "Crea presa irrigua" contains "presa", so the new object gets Funzione "presa" and H 30.
        /// A query matching none of the substrings and not empty leaves Funzione as it was.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                if (req.query.Contains("erogazione"))
                {
                    req.ac.csiObj.setVar("Funzione", "erogazione");
                    req.ac.csiObj.setVar("Q", 1);
                }
                else if (req.query.Contains("presa"))
                {
                    req.ac.csiObj.setVar("Funzione", "presa");
                    req.ac.csiObj.setVar("H", 30);
                    if (getExt().Equals("firestop"))
                    {
                        req.ac.csiObj.setVar("Stile", "PozzettoPresa");
                    }
                }
                else if (req.query.Contains("confluenza"))
                {
                    req.ac.csiObj.setVar("Funzione", "confluenza");
                }
                else if (req.query.Contains("ispezione"))
                {
                    req.ac.csiObj.setVar("Funzione", "ispezione");
                }
                else if (req.query.Equals(""))
                {
                    req.ac.csiObj.setVar("Funzione", "ispezione");
                }
            }
        }

        public override bool isEnabledInView(csiObject view)
        {
            // Hidden only in type-400 views whose bEsterno is false; every other view shows the
            // node.
            return view.csiType() != 400 || ((csiPiano)view).bEsterno;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Sets the list-view columns for command 1 in mode 0; the "dep" extension gets a
            // shorter column set.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (getExt() == "dep")
                        ac.columns = "Nome;qt;qf;Tipologia";
                    else
                        ac.columns = "Nome;Funzione;qt;qf;Altezza;H;Q;Posizione";
                }
            }
            return ac;
        }
        
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // The base may return null, so an empty dictionary is created before entries are
            // added.
            if (object.Equals(commands, null))
            {
                commands = new Dictionary<string, csiActionCommand>();
            }
            if (getExt().Equals("acq"))
            {
                if (component.IsActiveAmbienteSimulazione())
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 12;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.title = "Grafici";
                    ac.icon = 250;
                    ac.bDataEditView = true;
                    ac.bCADView = true;
                    ac.bDataListView = true;
                    // Commands are keyed by title, so Add throws if the base dictionary already
                    // has a "Grafici" or "Tabelle" entry.
                    commands.Add(ac.title, ac);
                    ac = new csiActionCommand(component, this);
                    // The number is the count after "Grafici" was added. Example: three base
                    // commands plus Grafici make four, so Tabelle gets 5.
                    ac.cmd = commands.Count + 1;
                    ac.bSend2obj = true;
                    ac.title = "Tabelle";
                    ac.icon = 267;
                    ac.bDataEditView = true;
                    ac.bCADView = true;
                    ac.bDataListView = true;
                    commands.Add(ac.title, ac);
                }
            }
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command dictionary and maps the action number back to its title. Only
            // titles containing "erogate" or "Tabelle" are handled here; everything else,
            // including "Grafici", goes to the base.
            string cmdName = component.getCommandKey(getCommands(), action);
            if (cmdName.Contains("erogate"))
            {
                return true;
            }
            else if (cmdName.Contains("Tabelle"))
            {
                DataTable dt = getDataSimul();
                if (dt != null)
                {
                    // Shows the simulated Q, H and Pt table only when the simulation returned
                    // data; either way the action counts as handled.
                    csiActionCommand.ShowDataSheet(component, this, "Simulazione " + getLinkName(), dt, null);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static csiPozzettoIrriguo add(csiComponent component, string Nome, double x, double y, double z, string funzione, double H, double Q)
        {
            // This overload constructs the object directly, so init() runs.
            csiPozzettoIrriguo pozzetto = new csiPozzettoIrriguo(component, 0);
            pozzetto.createDataRow();
            pozzetto.setDefault();
            // An empty Nome keeps the name from setDefault.
            if (!Nome.Equals("")) pozzetto.Nome = Nome;
            // Funzione is assigned before H and Q so that checkH and checkQ, run by those setters,
            // test the new role.
            pozzetto.Funzione = funzione;
            pozzetto.X = x;
            pozzetto.Y = y;
            pozzetto.Z = z;
            pozzetto.H = H;
            pozzetto.Q = Q;
            component.addNewObject(pozzetto);

            return pozzetto;
        }

        public static csiPozzettoIrriguo add(csiComponent component, point3D pt, string link, string linkPos)
        {
            // Gets the instance from the component's factory for type 658 rather than calling a
            // constructor, then casts it.
            csiPozzettoIrriguo pozzetto = (csiPozzettoIrriguo)component.getObject(658, 0);
            pozzetto.createDataRow();
            pozzetto.setDefault();
            // Only X and Y are set; Z keeps its default.
            pozzetto.setVar("X", pt.x);
            pozzetto.setVar("Y", pt.y);
            pozzetto.Link = link;
            pozzetto.LinkPos = linkPos;
            component.addNewObject(pozzetto);

            return pozzetto;
        }
        
        public static csiPozzettoIrriguo add(csiComponent component, string Nome)
        {
            csiPozzettoIrriguo pozzetto = add(component, new point3D(0, 0), "", "");
            // The null check guards a null result from the factory-based overload.
            if (pozzetto != null) pozzetto.Nome = Nome;
            return pozzetto;
        }

        public static void addsToSchema(csiComponent component)
        {
            // Runs only for "idrosan" or "thermo" models. It places one node at the last vertex of
            // each pipe (type 463, or 550 for thermo) in draw mode 4 and makes the pipe start from
            // it.
            if (component.getModelExt().Contains("idrosan") || component.getModelExt().Contains("thermo"))
            {
                string varName = "";
                if (component.getDataCount(400) > 0)
                {
                    // Every node created below is put on the Nome of the first type-400 object,
                    // when one exists.
                    varName = component.getObject(400, 1).getVarS("Nome");
                }
                int t = 463;
                if (component.getModelExt().Contains("thermo")) t = 550;
                csiObject[] tubi = component.getObjects(t);
                if (object.Equals(tubi, null) || tubi.Length == 0) return;
                for (int i = 1; i <= tubi.Length; i++)
                {
                    csiFlowSegment tubo = tubi[i - 1] as csiFlowSegment;
                    tubo.coords = tubo.loadCoords(4);
                    if (tubo.coords != null && tubo.coords.Length > 0)
                    {
                        csiPozzettoIrriguo idrante = (csiPozzettoIrriguo)component.getObject(658, 0);
                        idrante.createDataRow();
                        idrante.setDefault();
                        idrante.setX(4, tubo.coords[tubo.coords.Length - 1].x);
                        idrante.setY(4, tubo.coords[tubo.coords.Length - 1].y);
                        if (!varName.Equals("")) idrante.Piano = varName;
                        idrante.Tipologia = "POZZ-40x40";

                        component.addNewObject(idrante);
                        // Links the pipe's Origine to the new node, so the pipe is read as leaving
                        // it.
                        tubo.setVar("Origine", idrante.getLinkName());
                    }
                }
            }
        }

        public override string getFilterImportData(int mode)
        {
            // File-dialog filter for the import; the text lists the expected columns.
            return "Pozzetti (Nome,Tipo,X,Y,Z,Q/H)|*.csv;*.dat;*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            StreamReader sr = new StreamReader(filename);
            // The first line is a header and is always discarded.
            string line = sr.ReadLine();   // salta la prima riga
            line = sr.ReadLine();
            // Clears the type-143 data before any rows are read.
            component.clearData(143);
            while (!object.Equals(line, null))
            {
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                {
                    line = sr.ReadLine();
                    continue;
                }
                // Fields may be separated by commas or semicolons. Rows with fewer than six fields
                // are skipped silently.
                string[] tkns = line.Split(',', ';');
                if (tkns.Length >= 6)
                {
                    csiPozzettoIrriguo pozzetto = (csiPozzettoIrriguo)component.getObject(658, 0);
                    pozzetto.createDataRow();
                    pozzetto.setDefault();
                    pozzetto.Nome = tkns[0];
                    // Only the first letter of the type is read: i, e, p and a map to ispezione,
                    // erogazione, presa and alimentazione. Any other letter leaves the role from
                    // setDefault.
                    if (tkns[1].StartsWith("i")) pozzetto.Funzione = "ispezione";
                    else if (tkns[1].StartsWith("e")) pozzetto.Funzione = "erogazione";
                    else if (tkns[1].StartsWith("p")) pozzetto.Funzione = "presa";
                    else if (tkns[1].StartsWith("a")) pozzetto.Funzione = "alimentazione";
                    pozzetto.X = Convert.ToDouble(tkns[2]) * 100;
                    pozzetto.Y = Convert.ToDouble(tkns[3]) * 100;
                    pozzetto.Z = Convert.ToDouble(tkns[4]);
                    // The sixth field is a flow for erogazione and alimentazione and a head for
                    // presa, and is passed through the Q or H setter with its check.
                    if (pozzetto.Funzione.Equals("erogazione") || pozzetto.Funzione.Equals("alimentazione"))
                        pozzetto.Q = Convert.ToDouble(tkns[5]);
                    else if (pozzetto.Funzione.Equals("presa"))
                        pozzetto.H = Convert.ToDouble(tkns[5]);
                    if (territorio != null && territorio.getX(0) == 0)
                    {
                        territorio.getY(0);
                    }

                    component.addNewObject(pozzetto);
                    // Called after the node is registered with the component.
                    pozzetto.findElements();
                }
                line = sr.ReadLine();
            }
            sr.Close();
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            return "Pozzetti (Nome;X;Y;Z)|*.csv;*.dat;*.txt";
        }

        public override bool saveExternalData(string filename, string filter)
        {
            int ot_type = 658;
            string sepchar = ";";
            // Writes a "#"-prefixed header, then one semicolon-separated row per type-658 object.
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("#Nome" + sepchar + "Tipo" + sepchar + "X" + sepchar + "Y" + sepchar + "Z");

            csiObject[] objs = component.getObjects(ot_type);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPozzettoIrriguo pozzetto = (csiPozzettoIrriguo)objs[i - 1];
                    point3D pt = new point3D(pozzetto.X, pozzetto.Y, pozzetto.Z);
                    double val = 0;
                    // The value column holds H for "presa", Q for "erogazione" or "alimentazione",
                    // and 0 for any other role.
                    if (pozzetto.Funzione.Equals("presa"))
                        val = pozzetto.H;
                    else if (pozzetto.Funzione.Equals("erogazione") || pozzetto.Funzione.Equals("alimentazione"))
                        val = pozzetto.Q;

                    sw.WriteLine(pozzetto.Nome + sepchar + pt.x.ToString("0.##") + sepchar + pt.y.ToString("0.##") + sepchar + pt.z.ToString("0.##") + sepchar + val.ToString());
                }
            }
            sw.Close();
            return true;
        }

        public override double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            // Fixed quantities for the two cost-estimate keys; any other key is resolved by the
            // base.
            if (criterio.Qtà.Equals("$volume")) return 2.4;
            if (criterio.Qtà.Equals("$qtà")) return 1;

            return base.resolveCriterioComputo(criterio);
        }

        public override string[] getChartList()
        {
            return getSimulationParameters();
        }

        /// <summary>
        /// Mode 1, 2 and 3 map to Q, H and Pt, in the same order as getSimulationParameters. Any
        /// other mode returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chartData = null;
            if (mode.mode == 1)
            {
                chartData = component.getSimulChartData(mode, this, "Q");
            }
            else if (mode.mode == 2)
            {
                chartData = component.getSimulChartData(mode, this, "H");
            }
            else if (mode.mode == 3)
            {
                chartData = component.getSimulChartData(mode, this, "Pt");
            }
            return chartData;
        }

        public DataTable getDataSimul()
        {
            return component.getSimulDataTable(this, new string[] { "Q", "H", "Pt" });
        }

        public virtual string[] getSimulationParameters()
        {
            return new string[] { "Q", "H", "Pt" };
        }

        /// <summary>
        /// Switching to "ispezione" or "confluenza" zeroes Q and H with setVar, so the setter
        /// checks are not run.
        /// </summary>
        public override void OnChangeFunzione()
        {
            if (Funzione.Equals("ispezione"))
            {
                setVar("Q", 0);
                setVar("H", 0);
            }
            else if (Funzione.Equals("confluenza"))
            {
                setVar("Q", 0);
                setVar("H", 0);
            }
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Connected type-124 elements are moved to the new X and Y before the base handles the
            // base-point change.
            updateElementi(mode, 124);
            base.OnChangeBasePoint(mode, fromPt, toPt);
        }

        /// <summary>
        /// Zero is always accepted. A nonzero H passes only when Funzione is "presa irrigua";
        /// otherwise a message is shown and false is returned, so the H setter does not store the
        /// value.
        /// </summary>
        public bool checkH(double H)
        {
            string error = "";
            if (!H.Equals(0) && !Funzione.Equals("presa irrigua"))
            {
                error = "il pozzetto deve essere di presa irrigua";
            }
            if (!error.Equals("")) csiActionCommand.ShowMessage(component, this, error);
            return (error.Equals(""));
        }

        public override void forcesUpdate()
        {
            // Refreshes the stored Pt from the current H and qt.
            setVarD("Pt", H - qt);
        }
        
        /// <summary>
        /// Zero is always accepted. A nonzero Q passes only on a "presa settore" node; otherwise a
        /// message is shown and the Q setter drops the value.
        /// </summary>
        public bool checkQ(double Q)
        {
            string error = "";
            if (!Q.Equals(0) && !Funzione.Equals("presa settore"))
            {
                error = "il pozzetto deve essere una presa settore\r\ncon portate sempre positive";
            }
            if (!error.Equals(""))
            {
                csiActionCommand.ShowMessage(component, this, error);
            }
            return (error.Equals(""));
        }

        /// <summary>
        /// Example: dotazione 250, Kp 2, Utenza 100 gives 2·250·100/86400 ≈ 0.5787, rounded to
        /// 0.58; dividing by 86400 turns a daily figure into a per-second one. Without the EI or SS
        /// task, dot stays 0 and the result is 0.
        /// </summary>
        public double calcQ()
        {
            double Qf = 0;
            double dot = 0;
            double Kp = 1;
            if (csiTaskManager.isEI())
            {
                dot = csiParser.resolveD(component, "ProgettoReteAcquedotto.Dotazione");
                Kp = csiParser.resolveD(component, "ProgettoReteAcquedotto.Kp");
                if (dot == 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Controllare i parametri di dotazione e di punta nel pannello di progettazione");
                }
            }
            else if (csiTaskManager.isSS())
            {
                dot = csiParser.resolveD(component, "CalcoloReteAcquedotto.Dotazione");
                Kp = csiParser.resolveD(component, "CalcoloReteAcquedotto.Kp");
                if (dot == 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Controllare i parametri di dotazione e di punta nel pannello di calcolo");
                }
            }
            // Uses the type-538 area whose Recapito is this node's link name; with no such area
            // the result is 0.
            csiAreaConsumo area = (csiAreaConsumo)component.getObject(538, "Recapito", getLinkName());
            if (!object.Equals(area, null))
            {
                Qf = Math.Round(Kp * dot * area.Utenza / 86400, 2);
            }
            return Qf;
        }

        /// <summary>
        /// Scans objects 1 to getDataCount(elem_type) with 1-based indices and counts those whose
        /// Origine is this node.
        /// </summary>
        public int getNumElementiOut(int elem_type)
        {
            int num_out = 0;
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                csiEMTrasporto tr = (csiEMTrasporto)component.getObject(elem_type, i);
                if (tr.Origine.Equals(getLinkName()))
                    num_out++;
            }
            return num_out;
        }

        /// <summary>
        /// The first vertex follows the node when the element starts here, and the last vertex when
        /// it ends here; both can apply. Coordinates are saved per draw mode, and each element is
        /// redrawn at most once.
        /// </summary>
        public void updateElementi(csiDrawMode mode, int elem_type)
        {
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                bool fRedraw = false;
                csiEMTrasporto tr = (csiEMTrasporto)component.getObject(elem_type, i);
                tr.loadCoords(mode.drawmode);
                if (tr.Origine.Equals(getLinkName()) && tr.coords != null)
                {
                    tr.coords[0].x = X;
                    tr.coords[0].y = Y;
                    tr.saveCoords(mode.drawmode, tr.coords);
                    fRedraw = true;
                }
                if (tr.Recapito.Equals(getLinkName()) && tr.coords != null)
                {
                    tr.coords[tr.coords.Length - 1].x = X;
                    tr.coords[tr.coords.Length - 1].y = Y;
                    tr.saveCoords(mode.drawmode, tr.coords);
                    fRedraw = true;
                }
                if (fRedraw) tr.redraw(mode);
            }
        }

        [Description("Settore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Settore
        {
            // Returns "(non assegnato)" when unset, the same text getTooltip checks for.
            get { return getCheckString("Settore", "(non assegnato)"); }
            set { setVar("Settore", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DisplayName("Pressione sul terreno")]
        [Description("Pressione sul terreno")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            // Recomputed on every read as H - qt. Example: H 30 and qt 12 give 18. The result is
            // written through setVarD and its return value is passed back.
            get { return setVarD("Pt", H - qt); }
        }


        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [DisplayName("Quota piezometrica")]
        [Description("Quota piezometrica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            // The value is stored only if checkH accepts it.
            set { if (checkH(value)) setVar("H", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Portata")]
        [Description("Portata di erogazione richiesta\r\nCon il pulsantino può essere calcolata in base al settore di riferimento")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Q
        {
            get { return getVarD("Q"); }
            // The value is stored only if checkQ accepts it.
            set { if (checkQ(value)) setVar("Q", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DisplayName("Pressione minima")]
        [Description("Pressione minima richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }

        /// <summary>
        /// Makes Settore a closed drop-down over the shared sector list; any other property gets no
        /// standard values.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Settore"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofSettori);
                }
                return null;
            }
        }
    }
}
