/*
 * Represents a water-network manhole node whose role (Funzione) decides which hydraulic value it
 * may carry: a head H for "presa", a flow Q for "erogazione" or "alimentazione", neither for the
 * others. The H and Q setters run checkH and checkQ, which reject a nonzero value that the current
 * role does not allow, while OnChangeFunzione zeroes the values a new role drops. Nodes are
 * created through the static add overloads, through addsToSchema, or row by row by
 * loadExternalData. Each of these paths runs createDataRow, then setDefault, then fills fields,
 * then calls component.addNewObject. Q can be recomputed from consumption areas that name this
 * node as their Recapito, and moving the node drags the matching end vertices of connected
 * transport elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Type code 143, returned by zenlelixType, is also the code the static factories and the
    /// importer pass to component.getObject and clearData.
    /// </summary>
    public class zenlelixPozzettoAcquedotto : zenlelixPozzetto
    {
        /// <summary>
        /// The one-argument constructor skips init, so the shared function list is left as it is;
        /// the other constructors call init, always or only when bInit is true.
        /// </summary>
        public zenlelixPozzettoAcquedotto(zenlelixComponent component) : base(component) { }
        public zenlelixPozzettoAcquedotto(zenlelixComponent component, int index) : base(component, index) { init(); }

        public zenlelixPozzettoAcquedotto(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #region Interfaccia predefinita

        /// <summary>
        /// Runs base defaults first, then sets Stile to "PozzettoAcquedotto", so any Stile chosen
        /// by the base is replaced.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Stile = objectName();
        }

        public override void init()
        {
            base.init();
            // _ListofFunzione is static on zenlelixPozzetto, so every init replaces the list for
            // all nodes, including those of other subclasses.
            zenlelixPozzetto._ListofFunzione = new string[] { "ispezione", "confluenza", "erogazione", "presa", "alimentazione", "scarico" };
        }

        public override string objectName()
        {
            return "PozzettoAcquedotto";
        }

        public override string objectListName()
        {
            return "Pozzetti";
        }

        public override int zenlelixType()
        {
            return 143;
        }

        /// <summary>
        /// Passes on a failing base check unchanged; this class adds no checks of its own, so a
        /// passing base check becomes a fresh true result.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            zenlelixCheck check = base.getCheck(mode);
            if (!check.bResult)
                return check;

            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the source is another node type. setVar writes H
        /// and Q directly, bypassing checkH and checkQ, so they are copied whatever Funzione
        /// currently holds.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixPozzettoAcquedotto data = (zenlelixPozzettoAcquedotto)zenlelixObj;
            setVar("H", data.H);
            setVar("Q", data.Q);
        }

        /// <summary>
        /// Example: Nome "P1", Funzione "presa", H 30.456, outside "Verifica idraulica" gives
        /// "Pozzetto P1 (presa)" and then "H=30.46 m". Posizione is appended only under the
        /// "acq;prfacq" extension and only when it is non-empty.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string tooltip = "Pozzetto " + Nome;
            if (!Funzione.Equals("(non assegnato)"))
                tooltip += " (" + Funzione + ")";

            if (Funzione.Equals("presa"))
            {
                tooltip += "\r\nH=" + H.ToString("0.##") + " m";
                if (ExtStrings.existsString(getExt(), "acq;prfacq") && !Posizione.Equals("")) tooltip += "\r\n" + Posizione;
                if (mode.viewmodeName.Equals("Verifica idraulica")) tooltip += "\r\nQ=" + Q.ToString("0.##") + " l/s";

            }
            else if (Funzione.Equals("erogazione"))
            {
                tooltip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                if (ExtStrings.existsString(getExt(), "acq;prfacq") && !Posizione.Equals("")) tooltip += "\r\n" + Posizione;
                // For "erogazione", H is shown in the "Verifica idraulica" and "Piano" views, with
                // a trailing line break the other branches do not add.
                if (mode.viewmodeName.Equals("Verifica idraulica") || mode.viewmodeName.Equals("Piano")) 
                    tooltip += "\r\nH=" + H.ToString("0.##") + " m\r\n";

            }
            else if (mode?.viewmodeName.Equals("Verifica idraulica") == true)
            {
                tooltip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                tooltip += "\r\nH=" + H.ToString("0.##") + " P=" + Pt.ToString("0.##") + " m";
            }

            return tooltip;
        }

        public override bool canLoadExternalData(int mode) { return true; }
        public override bool canSaveExternalData(int mode) { return true; }

        public override string[] getConfigurationParametersForModify() { return new string[] { "Q", "H" }; }
        public override string[] getConfigurationParametersForCompare() { return new string[] { "Q", "H" }; }


        /// <summary>
        /// Any variable name containing "Q", not only "Q" itself, is answered by recomputing calcQ
        /// from the consumption areas; every other name returns the given value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Q")) return calcQ();
            return value;
        }

        /// <summary>
        /// Extends the base list. Under "idrosan", Posizione is hidden, and X, Y and Z are also
        /// hidden when the water system is in "Schema" mode. Under "firestop", Piano is removed
        /// from the hidden list, so it is shown even if the base hides it.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "SupServita", "Qe", "Qinc", "XLog", "YLog", "ZLog" });

            if (getExt().Equals("idrosan"))
            {
                list.Add("Posizione");
                if (zenlelixParser.resolve(component, "ImpiantoIdrico.Modalita").Equals("Schema"))
                {
                    list.AddRange(new string[] { "X", "Y", "Z" });
                }

            }
            if (getExt().Equals("firestop"))
            {
                list.Remove("Piano");
            }

            return list.ToArray();
        }

        /// <summary>
        /// Membership is decided only by comparing the floor's Nome with this node's Piano string;
        /// coordinates play no part.
        /// </summary>
        public override bool isInPiano(zenlelixObject piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }

        public override string getNewObjectName()
        {
            return "Crea pozzetto di erogazione";
        }

        /// <summary>
        /// Every entry contains a role word that onBeforeGraphCreate searches for in req.query, so
        /// these titles decide the Funzione a new node receives.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[]
            {
                "Crea pozzetto di presa",
                "Crea pozzetto di confluenza",
                "Crea pozzetto di ispezione"
            };
        }

        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "H", "Q" };
        }


        /// <summary>
        /// Runs in order erogazione, presa, confluenza, ispezione, and the first substring match
        /// wins. An empty query falls back to "ispezione"; a non-empty query matching none leaves
        /// Funzione untouched. Erogazione starts at Q=1 and presa at H=30; firestop presa nodes
        /// also get the "PozzettoPresa" style.
        /// </summary>
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)
            {
                if (req.query.Contains("erogazione")) { req.ac.zenlelixObj.setVar("Funzione", "erogazione"); req.ac.zenlelixObj.setVar("Q", 1); }
                else if (req.query.Contains("presa")) { req.ac.zenlelixObj.setVar("Funzione", "presa"); req.ac.zenlelixObj.setVar("H", 30); if (getExt().Equals("firestop")) { req.ac.zenlelixObj.setVar("Stile", "PozzettoPresa"); } }
                else if (req.query.Contains("confluenza")) req.ac.zenlelixObj.setVar("Funzione", "confluenza");
                else if (req.query.Contains("ispezione")) req.ac.zenlelixObj.setVar("Funzione", "ispezione");
                else if (req.query.Equals("")) req.ac.zenlelixObj.setVar("Funzione", "ispezione");
            }
        }

        /// <summary>
        /// Views of type 400 are cast to zenlelixPiano, and the node is enabled in them only when
        /// bEsterno is set; every other view type enables it.
        /// </summary>
        public override bool isEnabledInView(zenlelixObject view)
        {
            if (view.zenlelixType() != 400) return true;

            return ((zenlelixPiano)view).bEsterno;
        }

        /// <summary>
        /// Only command 1 in mode 0 is changed: its column list is shortened to
        /// Nome;qt;qf;Tipologia under the "dep" extension and extended with role, height, H, Q and
        /// Posizione otherwise. All other commands pass through unchanged.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0) // mostro tutto 
            {
                if (getExt() == "dep")
                    ac.columns = "Nome;qt;qf;Tipologia";
                else ac.columns = "Nome;Funzione;qt;qf;Altezza;H;Q;Posizione";
            }
            return ac;
        }

        /// <summary>
        /// The extra command is added only when isEI is true and flag "ACQ.7" is set. It is
        /// numbered Count+1, after the base commands, and keyed by its title, which ExecuteAction
        /// compares with Equals.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            var cmdlist = base.getCommands();
            if (cmdlist == null) cmdlist = new Dictionary<string, zenlelixActionCommand>();
            if (zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("ACQ.7"))
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = cmdlist.Count + 1;
                cmd.bSend2obj = true;
                cmd.icon = 1204;
                cmd.bDataListView = true;
                cmd.title = "Aggiorna erogazione pozzetti";
                cmd.bNoObjAction = true;
                cmd.bListAction = true;
                cmdlist.Add(cmd.title, cmd);
            }
            return cmdlist;
        }

        /// <summary>
        /// The key is resolved from action against the same getCommands list. The Contains tests
        /// come first, but "Aggiorna erogazione pozzetti" contains neither "erogate" nor "Tabelle",
        /// so it reaches its own branch. Unmatched keys fall through to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Contains("erogate"))
            {
                Q = calcQ();
                return true;
            }
            else if (cmdKey.Contains("Tabelle"))
            {
                DataTable dtb = getDataSimul();
                if (dtb != null) zenlelixActionCommand.ShowDataSheet(component, this, "Simulazione " + getLinkName(), dtb, null);
                return true;
            }
            else if (cmdKey.Equals("Aggiorna erogazione pozzetti"))
            {
                // Nothing is recomputed unless the user answers yes. The component must be a
                // zenlelixAcqNet, otherwise the cast throws.
                if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Vuoi aggiornare la portata nei pozzetti in funzione delle aree di consumo?"))
                {
                    ((zenlelixAcqNet)component).aggiornaErogazionePozzetti(false);
                    zenlelixActionCommand.ShowMessage(component, this, "Portate dei pozzetti aggiornate");
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region funzioni disponibili

        /// <summary>
        /// Builds the node directly with index 0, so init runs. An empty Nome keeps the name from
        /// setDefault. Funzione is assigned before H and Q, so the property checks see the
        /// requested role: a presa with Q 5 has its Q rejected with a message and kept at whatever
        /// value it had.
        /// </summary>
        public static zenlelixPozzettoAcquedotto add(zenlelixComponent component, string Nome, double x, double y, double z, string funzione, double H, double Q)
        {
            zenlelixPozzettoAcquedotto data = new zenlelixPozzettoAcquedotto(component, 0);
            data.createDataRow();
            data.setDefault();

            if (!Nome.Equals(""))
                data.Nome = Nome;
            data.Funzione = funzione;
            data.X = x;
            data.Y = y;
            data.Z = z;
            data.H = H;
            data.Q = Q;

            component.addNewObject(data);
            return data;
        }

        /// <summary>
        /// Obtains the instance from component.getObject(143, 0) and casts it. Only X and Y are
        /// set, through setVar, so Z keeps its default.
        /// </summary>
        public static zenlelixPozzettoAcquedotto add(zenlelixComponent component, point3D pt, string link, string linkPos)
        {
            zenlelixPozzettoAcquedotto data = (zenlelixPozzettoAcquedotto)component.getObject(143, 0);
            data.createDataRow();
            data.setDefault();

            data.setVar("X", pt.x);
            data.setVar("Y", pt.y);
            data.Link = link;
            data.LinkPos = linkPos;

            component.addNewObject(data);
            return data;
        }

        /// <summary>
        /// Places the node at the origin with empty links, then overrides the default name with
        /// Nome.
        /// </summary>
        public static zenlelixPozzettoAcquedotto add(zenlelixComponent component, string Nome)
        {
            zenlelixPozzettoAcquedotto data = add(component, new point3D(0, 0), "", "");
            if (data != null)
                data.Nome = Nome;

            return data;
        }

        /// <summary>
        /// Runs only when the model extension contains "idrosan" or "thermo". The pipe type is 463,
        /// or 550 for thermo. Piano is taken from the first type-400 object, since objects are
        /// indexed from 1.
        /// </summary>
        public static void addsToSchema(zenlelixComponent component)
        {
            if (component.getModelExt().Contains("idrosan") || component.getModelExt().Contains("thermo"))
            {
                string Piano = "";
                if (component.getDataCount(400) > 0)
                    Piano = component.getObject(400, 1).getVarS("Nome");

                int TipoCondotta = 463;
                if (component.getModelExt().Contains("thermo"))
                    TipoCondotta = 550;

                //aggiungo i pozzetti terminali
                zenlelixObject[] condObje = component.getObjects(TipoCondotta);
                if (condObje == null || condObje.Length == 0) return;

                for (int i = 1; i <= condObje.Length; i++)
                {
                    zenlelixFlowSegment flow = condObje[i - 1] as zenlelixFlowSegment;

                    // Coordinates are loaded for draw mode 4; a segment without points is skipped
                    // and gets no node.
                    flow.coords = flow.loadCoords(4);
                    if (flow.coords == null || flow.coords.Length == 0) continue;
                    zenlelixPozzettoAcquedotto data = (zenlelixPozzettoAcquedotto)component.getObject(143, 0);
                    data.createDataRow();
                    data.setDefault();

                    // The new node sits at the segment's last vertex. For a segment ending at (5,
                    // 2) the node is placed at (5, 2) in draw mode 4, and the segment's Origine is
                    // then set to this node's link name.
                    data.setX(4, flow.coords[flow.coords.Length - 1].x);
                    data.setY(4, flow.coords[flow.coords.Length - 1].y);

                    if (!Piano.Equals(""))
                        data.Piano = Piano;

                    data.Tipologia = "POZZ-40x40";

                    // The node must be added before getLinkName is read, so that Origine receives
                    // the name of a node that is already registered.
                    component.addNewObject(data);

                    flow.setVar("Origine", data.getLinkName());
                }
            }
        }

       
        public override string getFilterImportData(int mode)
        {
            return "Pozzetti (Nome,Tipo,X,Y,Z,Q/H)|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// All existing type-143 nodes are cleared before any row is read, even if the file holds
        /// no valid rows. The first line is read and discarded as a header. Blank lines and lines
        /// starting with '#' are skipped.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            StreamReader stream = new StreamReader(filename);

            string line = stream.ReadLine();
            line = stream.ReadLine();

            component.clearData(143);
            while (!Equals(line, null))
            {
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                {
                    line = stream.ReadLine();
                    continue;
                }

                // Fields may be separated by commas or semicolons, and rows with fewer than six
                // fields are ignored. A type starting with a letter other than i, e, p or a keeps
                // the Funzione from setDefault.
                string[] segments = line.Split(new Char[] { ',', ';' });
                if (segments.Length >= 6)
                {
                    zenlelixPozzettoAcquedotto data = (zenlelixPozzettoAcquedotto)component.getObject(143, 0);
                    data.createDataRow();
                    data.setDefault();

                    data.Nome = segments[0];
                    if (segments[1].StartsWith("i"))
                        data.Funzione = "ispezione";
                    else if (segments[1].StartsWith("e"))
                        data.Funzione = "erogazione";
                    else if (segments[1].StartsWith("p"))
                        data.Funzione = "presa";
                    else if (segments[1].StartsWith("a"))
                        data.Funzione = "alimentazione";

                    data.X = Convert.ToDouble(segments[2]) * 100.0;
                    data.Y = Convert.ToDouble(segments[3]) * 100.0;
                    data.Z = Convert.ToDouble(segments[4]);

                    // The sixth field goes to Q for erogazione or alimentazione and to H for
                    // presa; for any other role it is ignored.
                    if (data.Funzione.Equals("erogazione") || data.Funzione.Equals("alimentazione"))
                        data.Q = Convert.ToDouble(segments[5]);
                    else if (data.Funzione.Equals("presa"))
                        data.H = Convert.ToDouble(segments[5]);

                    component.addNewObject(data);
                    // findElements runs only after addNewObject, once the node is registered in
                    // the component.
                    data.findElements();
                }
                line = stream.ReadLine();
            }
            stream.Close();
            return true;
        }

        public override string getFilterExportData(int mode) { return "Pozzetti (Nome;X;Y;Z)|*.csv;*.dat;*.txt"; }
        /// <summary>
        /// Each row holds Nome, X, Y and Z, rounded to two decimals, plus one value: H for presa, Q
        /// for erogazione or alimentazione, and 0 otherwise. The file is overwritten.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            int ELEMTYPE = 143;
            string SPLITTER = ";";

            StreamWriter stream = new StreamWriter(filename);
            stream.WriteLine("#Nome;Tipo;X;Y;Z");
            zenlelixObject[] Pozzi = component.getObjects(ELEMTYPE);
            if (!Equals(Pozzi, null))
                for (int i = 1; i <= Pozzi.Length; i++)
                {
                    zenlelixPozzettoAcquedotto data = (zenlelixPozzettoAcquedotto)Pozzi[i - 1];
                    point3D pt = new point3D(data.X, data.Y, data.Z);
                    double dVal = 0.0;
                    if (data.Funzione.Equals("presa")) dVal = data.H;
                    else if (data.Funzione.Equals("erogazione") || data.Funzione.Equals("alimentazione")) dVal = data.Q;

                    stream.WriteLine(data.Nome + SPLITTER + pt.x.ToString("0.##") + SPLITTER + pt.y.ToString("0.##") + SPLITTER + pt.z.ToString("0.##") + SPLITTER + dVal.ToString());
                }
            stream.Close();
            return true;
        }

        /// <summary>
        /// "$volume" resolves to the fixed value 2.4 and "$qtà" to 1 for each node; any other
        /// quantity is resolved by the base.
        /// </summary>
        public override double resolveCriterioComputo(zenlelixCriterioComputo criterio)
        {
            if (criterio.Qtà.Equals("$volume"))
                return 2.4;
            else if (criterio.Qtà.Equals("$qtà"))
                return 1;

            return base.resolveCriterioComputo(criterio);
        }

        public override string[] getChartList()
        {
            return getSimulationParameters();
        }

        /// <summary>
        /// Modes 1, 2 and 3 map to Q, H and Pt, the same order getSimulationParameters lists. Any
        /// other mode returns null.
        /// </summary>
        public override zenlelixChartData getChartData(zenlelixChartMode mode)
        {
            zenlelixChartData chData = null;
            if (mode.mode == 1)
                chData = component.getSimulChartData(mode, this, "Q");
            else if (mode.mode == 2)
                chData = component.getSimulChartData(mode, this, "H");
            else if (mode.mode == 3)
                chData = component.getSimulChartData(mode, this, "Pt");
            return chData;
        }

        public DataTable getDataSimul()
        {
            return component.getSimulDataTable(this, new string[] { "Q", "H", "Pt" });
        }
        public virtual string[] getSimulationParameters()
        {
            return new string[] { "Q", "H", "Pt" };
        }
        #endregion

        #region Data properties

        /// <summary>
        /// Reading Pt recomputes it as H minus qt and stores the result through setVarD; for
        /// example H 45 and qt 30 give 15. forcesUpdate does the same without reading the value.
        /// </summary>
        [SdM(uSdM.mca, uSdM.mca),
        FilterColor(true),
        DisplayName("Pressione sul terreno"),
        Description("Pressione sul terreno"),
        TypeConverter(typeof(edsLibraryDoubleConverter)),
        Category("D) Calcolo")]
        public double Pt { get { return setVarD("Pt", H - this.qt); } }

        /// <summary>
        /// Assignments of nonzero H to a node that is not a presa are rejected with a message, and
        /// the stored value stays as it was.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft),
        FilterColor(true),
        DisplayName("Quota piezometrica"),
        Description("Quota piezometrica"),
        TypeConverter(typeof(edsLibraryDoubleConverter)),
        Category("D) Calcolo")]
        public double H { get { return getVarD("H"); } set { if (checkH(value)) setVar("H", value); } }

        /// <summary>
        /// Nonzero Q is accepted only for erogazione or alimentazione nodes; any other rejected
        /// value is reported and not stored.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec),
        FilterColor(true),
        Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
        DisplayName("Portata"),
        Description("Portata di erogazione/carico"),
        TypeConverter(typeof(edsLibraryDoubleConverter)),
        Category("D) Calcolo"),
        Decimal(4)]
        public double Q { get { return getVarD("Q"); } set { if (checkQ(value)) setVar("Q", value); } }

        /// <summary>
        /// Clears through setVar the values the new role may not carry: ispezione and confluenza
        /// lose both, erogazione and alimentazione lose H, presa loses Q. Other role names change
        /// nothing.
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

        /// <summary>
        /// Transport elements of type 124 have their end vertices reset to this node's X and Y
        /// before the base handles the move.
        /// </summary>
        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            updateElementi(mode, 124);
            base.OnChangeBasePoint(mode, fromPt, toPt);
        }

        /// <summary>
        /// Zero is always allowed, so clearing H never fails; the message names the role the node
        /// would need.
        /// </summary>
        public bool checkH(double H)
        {
            string strMessage = "";
            if (H != 0 && !Funzione.Equals("presa"))
                strMessage = "il pozzetto deve essere di presa";

            if (!strMessage.Equals(""))
                zenlelixActionCommand.ShowMessage(component, this, strMessage);

            return (strMessage.Equals(""));
        }

        public override void forcesUpdate()
        {
            // aggiorno il valore di Pt
            setVarD("Pt", H - this.qt);
        }

        /// <summary>
        /// Zero always passes. Negative values pass for erogazione or alimentazione nodes, even
        /// though the message mentions positive flows.
        /// </summary>
        public bool checkQ(double Q)
        {
            string strMessage = "";
            if (Q != 0 && (!Funzione.Equals("erogazione") && !Funzione.Equals("alimentazione")))
                strMessage = "il pozzetto deve essere di erogazione o alimentazione\r\ncon portate sempre positive";

            if (!strMessage.Equals(""))
                zenlelixActionCommand.ShowMessage(component, this, strMessage);

            return (strMessage.Equals(""));
        }

        /// <summary>
        /// Example: dotazione 250 and one area with Utenza 1000 give 250000 / 86400 = 2.8935,
        /// rounded to 2.89. Each area is rounded before summing, so the total can differ from
        /// rounding the sum. A zero dotazione shows a warning but still returns a sum of zeros.
        /// Outside EI and SS, dotazione stays 0 and no warning is shown.
        /// </summary>
        public double calcQ()
        {
            double Q = 0;
            double dotazione = 0;

            if (zenlelixTaskManager.isEI())
            {
                dotazione = zenlelixParser.resolveD(component, "ProgettoReteAcquedotto.Dotazione");
                if (dotazione == 0)
                    zenlelixActionCommand.ShowMessage(component, this, "Controllare i parametri di dotazione e di punta nel pannello di progettazione");
            }
            else if (zenlelixTaskManager.isSS())
            {
                dotazione = zenlelixParser.resolveD(component, "CalcoloReteAcquedotto.Dotazione");
                if (dotazione == 0)
                    zenlelixActionCommand.ShowMessage(component, this, "Controllare i parametri di dotazione e di punta nel pannello di calcolo");
            }
            // si cercano tra le aree di consumo quelle riferite a questo pozzetto
            zenlelixObject[] objAC = component.getObjects(538, "Recapito", getLinkName());
            if (objAC != null && objAC.Length > 0)
            {
                for (int i = 1; i <= objAC.Length; i++)
                {
                    // The 'as' cast yields null for an object that is not a zenlelixAreaConsumo,
                    // and reading Utenza then throws.
                    zenlelixAreaConsumo AC = objAC[i - 1] as zenlelixAreaConsumo;
                    double acreg = dotazione * AC.Utenza / 86400;
                    Q += Math.Round(acreg, 2);

                }
            }
            return Q;
        }

        #endregion

        /// <summary>
        /// verifico tutti i trasporto che fanno riferimento ad un pozzetto per sapere quanti sono in ingresso e quanti sono in uscita
        /// </summary>
        public int getNumElementiOut(int elem_type)
        {
            // Objects are indexed from 1 to getDataCount. Only elements whose Origine equals this
            // node's link name count as outgoing.
            int out_count = 0;
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                zenlelixEMTrasporto eTra = (zenlelixEMTrasporto)component.getObject(elem_type, i);
                if (eTra.Origine.Equals(this.getLinkName())) out_count++;
            }
            return out_count;
        }
        /// <summary>
        /// se ci sono degli elementi che terminano su questo pozzetto devo correggere le coordinate
        /// </summary>
        public void updateElementi(zenlelixDrawMode mode, int elem_type)
        {
            // Each element's coordinates are reloaded for the current draw mode. An element whose
            // Origine and Recapito are both this node has both ends moved. Only x and y change,
            // and an element is redrawn only when one of its ends was moved.
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                bool modified = false;
                zenlelixEMTrasporto eTra = (zenlelixEMTrasporto)component.getObject(elem_type, i);
                eTra.loadCoords(mode.drawmode);
                if (eTra.Origine.Equals(this.getLinkName()) && eTra.coords != null)
                {
                    eTra.coords[0].x = X;
                    eTra.coords[0].y = Y;
                    eTra.saveCoords(mode.drawmode, eTra.coords);
                    modified = true;
                }
                if (eTra.Recapito.Equals(this.getLinkName()) && eTra.coords != null)
                {
                    eTra.coords[eTra.coords.Length - 1].x = X;
                    eTra.coords[eTra.coords.Length - 1].y = Y;
                    eTra.saveCoords(mode.drawmode, eTra.coords);
                    modified = true;
                }
                if (modified) eTra.redraw(mode);
            }
        }
    }
}
