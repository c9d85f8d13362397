/*
 * Models a water-network node with a role (Funzione), a piezometric head H, a flow Q and a ground
 * pressure Pt = H − qt, stored in the component under type code 143. H and Q pass through setters
 * that accept non-zero values only for roles that use them, while internal paths (copy, creation,
 * role change) write them with setVar and skip those checks. Q can be recomputed from consumption
 * areas (type 538) whose Recapito names this node. Moving the node drags the matching ends of
 * type-124 transport elements with it. Static helpers and the CSV import build new nodes in a
 * fixed order: get a blank object, createDataRow, setDefault, set fields, then addNewObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiPozzettoAcquedotto : csiPozzetto
    {
        /*************************
         * COSTRUTTORI E INIT
         *************************/
        public csiPozzettoAcquedotto(csiComponent component) :
            base(component)
        {
        }
        /// <summary>
        /// Unlike the single-argument constructor, this one runs init, which replaces the shared
        /// list of allowed roles.
        /// </summary>
        public csiPozzettoAcquedotto(csiComponent component, int index) :
            base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without running init.
        /// </summary>
        public csiPozzettoAcquedotto(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // The style is set to the object name "PozzettoAcquedotto", so it must run after
            // base.setDefault or the base default would replace it.
            Stile = objectName(); // assegna lo stile già presente nel csi attivo
        }
        public override void init()
        {
            base.init();
            // The role list is assigned through the csiPozzetto class name, so it is shared by
            // every node rather than held per object. Roles handled elsewhere in this class are
            // matched against these exact strings.
            csiPozzetto._ListofFunzione = new string[] { "ispezione", "confluenza", "erogazione", "presa", "alimentazione", "scarico" };
        }
        public override string objectName()
        {
            return "PozzettoAcquedotto";
        }
        public override string objectListName()
        {
            return "Pozzetti";
        }
        public override int csiType()
        {
            // 143 is the same code this class passes to getObject, getObjects and clearData to
            // reach its own instances.
            return 143;
        }

        /*****************************
         * CHECK
         *****************************/

        // verificare lo stato del dato prima di apportare modifiche
        // funzione richiamata prima dell'inizio della modifica del dato
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only a base failure is passed on. When the base succeeds, a fresh true result is
            // returned, so this class adds no conditions of its own.
            csiCheck ck = base.getCheck(mode);
            if (!ck.bResult) return ck;
            return csiCheck.getTrue();
        }


        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source is another object type. H and Q
            // are copied with setVar, so the role checks in their setters are not applied.
            csiPozzettoAcquedotto o = (csiPozzettoAcquedotto)csiObj;
            setVar("H", o.H);
            setVar("Q", o.Q);
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Example: a "presa" node named P1 with H=30 gives "Pozzetto P1 (presa)\r\nH=30 m".
            // The "0.##" format prints at most two decimals and drops trailing zeros.
            string tooltip = "Pozzetto " + Nome;
            if (!Funzione.Equals("(non assegnato)")) tooltip += " (" + Funzione + ")";
            if (Funzione.Equals("presa"))
            {
                tooltip += "\r\nH=" + H.ToString("0.##") + " m";
                // Posizione is added only when ExtStrings.existsString finds the model extension
                // among "acq;prfacq" and the position is not empty.
                if (ExtStrings.existsString(getExt(), "acq;prfacq") && !Posizione.Equals("")) tooltip += "\r\n" + Posizione;
                if (mode.viewmodeName.Equals("Verifica idraulica")) tooltip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
            }
            else if (Funzione.Equals("erogazione"))
            {
                // For a delivery node Q comes first. H is added only in the hydraulic-check and
                // floor-plan views.
                tooltip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                if (ExtStrings.existsString(getExt(), "acq;prfacq") && !Posizione.Equals("")) tooltip += "\r\n" + Posizione;
                if (mode.viewmodeName.Equals("Verifica idraulica") ||
                    mode.viewmodeName.Equals("Piano"))
                    tooltip += "\r\nH=" + H.ToString("0.##") + " m\r\n";
            }
            else
            {
                // Other roles show values only in the hydraulic-check view. Reading Pt here also
                // stores it as a side effect of its getter.
                if (mode!=null && mode.viewmodeName.Equals("Verifica idraulica"))
                {
                    tooltip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                    tooltip += "\r\nH=" + H.ToString("0.##") + " P=" + Pt.ToString("0.##") + " m";
                }
            };
            return tooltip;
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
            // Only Q and H are offered for bulk modify and compare. Pt is left out because it is
            // always derived.
            return new string[] { "Q", "H" };
        }
        public override string[] getConfigurationParametersForCompare()
        {
            return new string[] { "Q", "H" };
        }
        public override double calc(object sender, string varname, double value)
        {
            // Any variable whose name contains "Q" is recomputed from the consumption areas and
            // the passed value is ignored. All other names return the value unchanged.
            if (varname.Contains("Q")) return calcQ();
            else return value;
        }
        /**************************
         * STRUTTURA DEL DATASET
         * Determinare le proprietà visibili
         * spcifiche di tipo array di stringhe
         **************************/

        public override string[] getHideProperties()
        {
            // The base list is copied into a new List so the added names do not change the base
            // array.
            List<string> p = new List<string>(base.getHideProperties());
            p.AddRange(new string[] { "SupServita", "Qe", "Qinc", "XLog", "YLog", "ZLog" });
            if (getExt().Equals("idrosan"))
            {
                p.Add("Posizione");
                // In "idrosan" models drawn in "Schema" mode, the coordinates are hidden as well
                // as Posizione.
                if (csiParser.resolve(component, "ImpiantoIdrico.Modalita").Equals("Schema")) p.AddRange(new string[] { "X", "Y", "Z" });
            }
            // Remove returns false without error when "Piano" is not in the list.
            if (getExt().Equals("firestop")) p.Remove("Piano");
            return p.ToArray();
        }




        /**************************
         * ELEMENTI GRAFICI
         **************************/
        public override bool isInPiano(csiObject piano)
        {
            // assegno il pozzetto al piano se è in corrispondenza dello stesso
            return piano.getVarS("Nome").Equals(Piano);
        }

        /// <summary>
        /// The default creation command contains "erogazione", which onBeforeGraphCreate turns into
        /// a delivery node with Q=1.
        /// </summary>
        public override string getNewObjectName()
        {
            return "Crea pozzetto di erogazione";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            // Each entry contains one of the role words that onBeforeGraphCreate searches for in
            // the query.
            return new string[] { "Crea pozzetto di presa", "Crea pozzetto di confluenza", "Crea pozzetto di ispezione" };
        }



        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "H", "Q" };
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // The else chain binds to the inner if, so nothing happens when there is no target
            // object. Roles are tested in order. An empty query gives "ispezione", and a non-empty
            // query with no known word leaves Funzione unchanged. Values are set with setVar, so
            // checkQ and checkH are not run.
            if (req.ac.csiObj != null) if (req.query.Contains("erogazione"))
                {
                    req.ac.csiObj.setVar("Funzione", "erogazione");
                    req.ac.csiObj.setVar("Q", 1);
                }
                else if (req.query.Contains("presa"))
                {
                    req.ac.csiObj.setVar("Funzione", "presa");
                    req.ac.csiObj.setVar("H", 30);
                    if (getExt().Equals("firestop")) req.ac.csiObj.setVar("Stile", "PozzettoPresa");
                }
                else if (req.query.Contains("confluenza"))
                {
                    req.ac.csiObj.setVar("Funzione", "confluenza");
                }
                else if (req.query.Contains("ispezione"))
                {
                    req.ac.csiObj.setVar("Funzione", "ispezione");
                }
                else if (req.query.Equals("")) req.ac.csiObj.setVar("Funzione", "ispezione");
        }

        public override bool isEnabledInView(csiObject view)
        {
            // Views of type 400 are cast to csiPiano and enable the node only when bEsterno is
            // set. Every other view enables it.
            if (view.csiType() == 400)
            {
                csiPiano view2 = (csiPiano)view;
                return view2.bEsterno;
            }
            return true;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiObject.actionCommand.EDITROW)
            {
                if (ac.mode == (int)csiActionCommand.actionModes.READ)
                {
                    // Only row editing in READ mode changes the columns. "dep" models get a
                    // shorter set without the hydraulic fields.
                    if (getExt() == "dep") ac.columns = "Nome;qt;qf;Tipologia";
                    else ac.columns = "Nome;Funzione;qt;qf;Altezza;H;Q;Posizione";
                }
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> al = base.getCommands();
            // The base may return null, so an empty dictionary is used in that case.
            if (Object.Equals(al, null)) al = new Dictionary<string, csiActionCommand>();
            // The update command is added only when csiTaskManager.isEI() is true and the app flag
            // "ACQ.7" is set.
            if (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.7"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                // The command number is one past the current count, placing it after the inherited
                // commands. Its title is also its key, so Dictionary.Add throws if a command with
                // that title already exists.
                ac.cmd = al.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 1204;
                ac.bDataListView = true;
                ac.title = "Aggiorna erogazione pozzetti";
                ac.bNoObjAction = true;
                ac.bListAction = true;
                al.Add(ac.title, ac);
            }
            return al;
        }
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into its command key string. Matching uses
            // substrings for "erogate" and "Tabelle" and the exact title for the network update.
            // Anything else goes to the base.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Contains("erogate"))
            {
                Q = calcQ();
                return true;
            }
            else if (cmd.Contains("Tabelle"))
            {
                DataTable dt = getDataSimul();
                // The sheet opens only when simulation data exists. The action counts as handled
                // either way.
                if (dt != null) csiActionCommand.ShowDataSheet(component, this, "Simulazione " + getLinkName(), dt, null);
                return true;
            }
            else if (cmd.Equals("Aggiorna erogazione pozzetti"))
            {
                // The network-wide update runs only after a yes answer and casts the component to
                // csiAcqNet.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Vuoi aggiornare la portata nei pozzetti in funzione delle aree di consumo?"))
                {
                    ((csiAcqNet)component).aggiornaErogazionePozzetti(false);
                    csiActionCommand.ShowMessage(component, this, "Portate dei pozzetti aggiornate");
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static csiPozzettoAcquedotto add(csiComponent component, string Nome, double x, double y, double z, string funzione, double H, double Q)
        {
            // A new node is created with index 0, so init runs. Funzione is set before H and Q
            // because their setters check the role. For example, passing funzione "ispezione" with
            // H=5 shows a message and H stays at its default.
            csiPozzettoAcquedotto o = new csiPozzettoAcquedotto(component, 0);
            o.createDataRow();
            o.setDefault();
            if (!Nome.Equals("")) o.Nome = Nome;
            o.Funzione = funzione;
            o.X = x;
            o.Y = y;
            o.Z = z;
            o.H = H;
            o.Q = Q;
            component.addNewObject(o);
            return o;
        }
        public static csiPozzettoAcquedotto add(csiComponent component, point3D pt, string link, string linkPos)
        {
            // Here the blank object comes from the component rather than a constructor. Only X and
            // Y are set, with setVar, so Z keeps its default.
            csiPozzettoAcquedotto o = (csiPozzettoAcquedotto)component.getObject(143, 0);
            o.createDataRow();
            o.setDefault();
            o.setVar("X", pt.x);
            o.setVar("Y", pt.y);
            o.Link = link;
            o.LinkPos = linkPos;
            component.addNewObject(o);
            return o;
        }
        public static csiPozzettoAcquedotto add(csiComponent component, string Nome)
        {
            // The node is placed at the origin with empty link fields and then renamed.
            csiPozzettoAcquedotto o = add(component, new point3D(0, 0), "", "");
            if (o != null) o.Nome = Nome;
            return o;
        }
        public static void addsToSchema(csiComponent component)
        {
            // Runs only for "idrosan" or "thermo" models. If the extension contains both, thermo's
            // segment type 550 is used instead of 463.
            if (component.getModelExt().Contains("idrosan") || component.getModelExt().Contains("thermo"))
            {
                string piano = "";
                // Objects are indexed from 1. The name of the first floor becomes the floor for
                // every new node.
                if (component.getDataCount(400) > 0) piano = component.getObject(400, 1).getVarS("Nome");
                int type = 463;
                if (component.getModelExt().Contains("thermo")) type = 550;
                csiObject[] fs = component.getObjects(type);
                if (Object.Equals(fs, null) || fs.Length == 0) return;
                for (int i = 1; i <= fs.Length; i++)
                {
                    csiFlowSegment fs1 = fs[i - 1] as csiFlowSegment;
                    // Coordinates are loaded in draw mode 4. Segments without points get no node.
                    fs1.coords = fs1.loadCoords(4);
                    if (fs1.coords != null && fs1.coords.Length != 0)
                    {
                        // A node of fixed type "POZZ-40x40" is placed at the segment's last point.
                        // The segment's Origine is then set to this node's link name.
                        csiPozzettoAcquedotto o = (csiPozzettoAcquedotto)component.getObject(143, 0);
                        o.createDataRow();
                        o.setDefault();
                        o.setX(4, fs1.coords[fs1.coords.Length - 1].x);
                        o.setY(4, fs1.coords[fs1.coords.Length - 1].y);
                        if (!piano.Equals("")) o.Piano = piano;
                        o.Tipologia = "POZZ-40x40";
                        component.addNewObject(o);
                        fs1.setVar("Origine", o.getLinkName());
                    }
                }
            }
        }


        /**************************
         * ESPORTA DATI ESTERNI
         **************************/

        public override string getFilterImportData(int mode)
        {
            // Fields are Nome, Tipo, X, Y, Z and a sixth value read as Q or H depending on the
            // role.
            return "Pozzetti (Nome,Tipo,X,Y,Z,Q/H)|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            StreamReader sr = new StreamReader(filename);
            // The first line is discarded before the loop. The second line is the first one the
            // loop examines.
            string li = sr.ReadLine(); // Metadata
            li = sr.ReadLine(); // Nomi dei campi
            // Every existing type-143 object is removed before any row is parsed, so an import
            // replaces the nodes rather than merging with them.
            component.clearData(143);
            while (!Object.Equals(li, null))
            {
                // Blank lines, lines of only whitespace and lines starting with '#' are skipped.
                if (li.Equals("") || li.Trim().Equals("") || li[0] == '#')
                {
                    li = sr.ReadLine();
                    continue;
                }
                // Fields may be separated by commas or semicolons. Rows with fewer than six fields
                // are ignored.
                string[] items = li.Split(new char[] { ',', ';' });
                if (items.Length >= 6)
                {
                    csiPozzettoAcquedotto o = (csiPozzettoAcquedotto)component.getObject(143, 0);
                    o.createDataRow();
                    o.setDefault();
                    o.Nome = items[0];
                    // The role comes from the first letter of the type field, case-sensitive. Any
                    // other letter leaves the role set by setDefault.
                    if (items[1].StartsWith("i")) o.Funzione = "ispezione";
                    else if (items[1].StartsWith("e")) o.Funzione = "erogazione";
                    else if (items[1].StartsWith("p")) o.Funzione = "presa";
                    else if (items[1].StartsWith("a")) o.Funzione = "alimentazione";
                    o.X = Convert.ToDouble(items[2]) * 100;
                    o.Y = Convert.ToDouble(items[3]) * 100;
                    o.Z = Convert.ToDouble(items[4]);
                    // Funzione is already set, so the Q or H setter accepts the value. For other
                    // roles the sixth field is ignored.
                    if (o.Funzione.Equals("erogazione") || o.Funzione.Equals("alimentazione")) o.Q = Convert.ToDouble(items[5]);
                    else if (o.Funzione.Equals("presa")) o.H = Convert.ToDouble(items[5]);
                    component.addNewObject(o);
                    // findElements is called only after the node has been added to the component.
                    o.findElements();
                }
                li = sr.ReadLine();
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
            int type = 143;
            string sep = ";";
            StreamWriter w = new StreamWriter(filename);
            // Each row written is name;x;y;z;value. The value is H for "presa", Q for "erogazione"
            // or "alimentazione", and 0 otherwise.
            w.WriteLine("#Nome;Tipo;X;Y;Z");
            csiObject[] pz = component.getObjects(type);
            if (!Object.Equals(pz, null))
                for (int i = 1; i <= pz.Length; i++)
                {
                    csiPozzettoAcquedotto o = (csiPozzettoAcquedotto)pz[i - 1];
                    point3D pt = new point3D(o.X, o.Y, o.Z);
                    double ValoreFunzione = 0;
                    if (o.Funzione.Equals("presa")) ValoreFunzione = o.H;
                    else if (o.Funzione.Equals("erogazione") || o.Funzione.Equals("alimentazione")) ValoreFunzione = o.Q;
                    // Coordinates use "0.##", while the value is written with the default ToString
                    // format.
                    w.WriteLine(o.Nome + sep + pt.x.ToString("0.##") + sep + pt.y.ToString("0.##") + sep + pt.z.ToString("0.##") + sep + ValoreFunzione.ToString());
                }
            w.Close();
            return true;
        }

        public override double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            // "$volume" returns the fixed 2.4 and "$qtà" counts one per node. Other criteria go to
            // the base.
            if (criterio.Qtà.Equals("$volume")) return 2.4;
            else if (criterio.Qtà.Equals("$qtà")) return 1;
            else return base.resolveCriterioComputo(criterio);
        }

        public override string[] getChartList()
        {
            return getSimulationParameters();
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chart_data = null;
            // Each chart mode maps to one simulated variable. Any other mode returns null.
            if (mode.mode == (int)csiChartMode.MODE.PORTATA) chart_data = component.getSimulChartData(mode, this, "Q");
            else if (mode.mode == (int)csiChartMode.MODE.PREVALENZA) chart_data = component.getSimulChartData(mode, this, "H");
            else if (mode.mode == (int)csiChartMode.MODE.PRESSIONE) chart_data = component.getSimulChartData(mode, this, "Pt");
            return chart_data;
        }

        public System.Data.DataTable getDataSimul()
        {
            // The variable list matches getSimulationParameters.
            return component.getSimulDataTable(this, new string[] { "Q", "H", "Pt" });
        }
        public virtual string[] getSimulationParameters()
        {
            return new string[] { "Q", "H", "Pt" };
        }

        public override void OnChangeFunzione()
        {
            // Values that the new role does not use are cleared with setVar, bypassing the checks.
            // Switching to "presa" clears Q so only H remains. "scarico" clears nothing.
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
            else if (Funzione.Equals("erogazione"))
            {
                setVar("H", 0);
            }
            else if (Funzione.Equals("presa"))
            {
                setVar("Q", 0);
            }
            else if (Funzione.Equals("alimentazione"))
            {
                setVar("H", 0);
            }
        }
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // The connected type-124 elements are moved to this node's current X and Y before the
            // base handles the move.
            updateElementi(mode, 124);
            base.OnChangeBasePoint(mode, fromPt, toPt);
        }

        public Boolean checkH(double H)
        {
            string s = "";
            // Zero is always accepted. A non-zero H is accepted only on a "presa" node. Otherwise
            // the message is shown and false is returned.
            if (H != 0 && !Funzione.Equals("presa")) s = "il pozzetto deve essere di presa";
            if (!s.Equals("")) csiActionCommand.ShowMessage(component, this, s);
            return s.Equals("");
        }
        public override void forcesUpdate()
        {
            // Stores the pressure as head minus qt, for example H=30 and qt=12 gives Pt=18.
            setVarD("Pt", H - qt);
        }

        public Boolean checkQ(double Q)
        {
            string s = "";
            // Only non-zero values are tested. Any non-zero Q is refused unless the role is
            // "erogazione" or "alimentazione".
            if (Q != 0 && !Funzione.Equals("erogazione") && !Funzione.Equals("alimentazione")) s = "il pozzetto deve essere di erogazione o alimentazione\r\ncon portate sempre positive";
            if (!s.Equals("")) csiActionCommand.ShowMessage(component, this, s);
            return s.Equals("");
        }
        public double calcQ()
        {
            double Q = 0;
            double dotazione = 0;
            // The daily allowance comes from the design panel under EI and from the calculation
            // panel under SS. In any other mode it stays 0 and Q comes out 0 with no message.
            if (csiTaskManager.isEI())
            {
                dotazione = csiParser.resolveD(component, "ProgettoReteAcquedotto.Dotazione");
                if (dotazione == 0) csiActionCommand.ShowMessage(component, this, "Controllare i parametri di dotazione e di punta nel pannello di progettazione");
            }
            else if (csiTaskManager.isSS())
            {
                dotazione = csiParser.resolveD(component, "CalcoloReteAcquedotto.Dotazione");
                if (dotazione == 0) csiActionCommand.ShowMessage(component, this, "Controllare i parametri di dotazione e di punta nel pannello di calcolo");
            }
            csiObject[] ac = component.getObjects(538, "Recapito", getLinkName());
            if (ac != null && ac.Length > 0)
            {
                for (int i = 1; i <= ac.Length; i++)
                {
                    csiAreaConsumo ac1 = ac[i - 1] as csiAreaConsumo;
                    // Each area adds its allowance times its users, divided by the 86400 seconds
                    // in a day, rounded to two decimals before summing. For example, 250 × 100 /
                    // 86400 = 0.289 adds 0.29.
                    Q += Math.Round(dotazione * ac1.Utenza / 86400, 2);
                }
            }
            return Q;
        }
        public int getNumElementiOut(int elem_type)
        {
            int num = 0;
            // Counts the elements of the given type whose Origine is this node's link name, going
            // through indices 1 to the count.
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                csiEMTrasporto tm = (csiEMTrasporto)component.getObject(elem_type, i);
                if (tm.Origine.Equals(getLinkName())) num++;
            }
            return num;
        }
        public void updateElementi(csiDrawMode mode, int elem_type)
        {
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                Boolean bRedraw = false;
                csiEMTrasporto tm = (csiEMTrasporto)component.getObject(elem_type, i);
                // Coordinates are loaded for every element, matching or not, in the current draw
                // mode.
                tm.loadCoords(mode.drawmode);
                // The first point follows the node when the element starts here. The last point
                // follows it when the element ends here. Both apply when an element starts and
                // ends at this node, and each match saves the coordinates.
                if (tm.Origine.Equals(getLinkName()))
                    if (!Object.Equals(tm.coords, null))
                    {
                        tm.coords[0].x = X;
                        tm.coords[0].y = Y;
                        tm.saveCoords(mode.drawmode, tm.coords);
                        bRedraw = true;
                    }
                if (tm.Recapito.Equals(getLinkName())) if (!Object.Equals(tm.coords, null))
                    {
                        tm.coords[tm.coords.Length - 1].x = X;
                        tm.coords[tm.coords.Length - 1].y = Y;
                        tm.saveCoords(mode.drawmode, tm.coords);
                        bRedraw = true;
                    }
                if (bRedraw) tm.redraw(mode);
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DisplayName("Pressione sul terreno")]
        [Description("Pressione sul terreno")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            // Reading Pt also writes it back through setVarD, so every read refreshes the stored
            // value.
            get { return setVarD("Pt", H - qt); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [DisplayName("Quota piezometrica")]
        [Description("Quota piezometrica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            // When checkH refuses the value, the message has already been shown and the old H is
            // kept.
            set { if (checkH(value)) setVar("H", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Portata")]
        [Description("Portata di erogazione/carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Q
        {
            get { return getVarD("Q"); }
            // When checkQ refuses the value, the stored Q is left unchanged.
            set { if (checkQ(value)) setVar("Q", value); }
        }
    }
}
