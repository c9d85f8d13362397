/*
 * Defines two calculation objects that keep their values as named variables through getVarD and
 * setVar. csiCalcDeflussoStradale takes the rain intensity, length, width and two slopes of a road
 * segment, and recalc (reached through action 99) writes the results Q and y using libf_Qstrade.
 * csiAfflussoDeflusso is one time step of an inflow/outflow run: the static add overloads build a
 * row, fill in time, flows and volumes, compute the volume balance SumDV and register the row with
 * the component. Static flags shared by every csiAfflussoDeflusso decide which columns, hidden
 * properties and charts appear, so set them before the list or charts are built. Charts read every
 * type-612 object the component holds and plot them by their 1-based position.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Deflusso stradale
    /// </summary>    
    public class csiCalcDeflussoStradale : csiCalcObject
    {
        /// <summary>
        /// The input properties and the result properties use these category strings, so each group
        /// shares one heading in the property grid.
        /// </summary>
        public const string catTroncoStradale = "B) Tronco stradale";
        public const string catDeflusso = "C) Deflusso";
        /// <summary>
        /// Uses index 0 and, unlike the three-argument constructor with bInit true, never calls
        /// init.
        /// </summary>
        public csiCalcDeflussoStradale(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Costruttore oggetto
        /// </summary>
        /// <param name="component">Componente proprietario</param>
        /// <param name="index">Indice oggetto</param>
        public csiCalcDeflussoStradale(csiComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="index">indice</param>
        /// <param name="bInit">init</param>
        public csiCalcDeflussoStradale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // init runs only on request; the two-argument constructor never calls it.
            if (bInit)
                init();
        }
        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            // The order matters: base defaults come first, then values copied from the object that
            // component.getObject returns for this type, then a new name, and last the fallbacks
            // below, which fill only fields that are still zero after the copy.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // The name is assigned after copyFrom, so a Nome copied from the source object is
            // always replaced by the component's next name for this type.
            Nome = component.getNextName(csiType(), "");
            // Zero means unset here, so a zero copied from the source object is replaced as well.
            // Example: if the copied L is 250 it stays 250; if it is 0 it becomes 100. The
            // fallbacks are j 65 mm/h, L 100 m, b 8 m, Il 1% and It 2.5%.
            if (j == 0) j = 65;
            if (L == 0) L = 100;
            if (b == 0) b = 8;
            if (Il == 0) Il = 1;
            if (It == 0) It = 2.5;
        }
        /// <summary>
        /// Nome oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "CalcDeflussoStradale";
        }
        /// <summary>
        /// tipo oggetto
        /// </summary>
        /// <returns>int</returns>
        public override int csiType()
        {
            // The component uses this type code to find objects of this class, for example in
            // getObject, getNextName and getDataCount.
            return 3257;
        }
        /// <summary>
        /// Icona
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1223;
        }
        /// <summary>
        /// controlla
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only insert mode is validated; every other mode passes at once. The duplicate test
            // runs before the empty test, so an empty name that is already in use is reported as
            // "Nome già utilizzato".
            if (mode == checkMode.insert)
            {
                // If the component already holds a row of this type with the same Nome, the insert
                // is rejected.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Esegue il comando indicato
        /// </summary>
        /// <param name="sender">Chiamante</param>
        /// <param name="action">Comando</param>
        /// <param name="param1">Parametro 1</param>
        /// <param name="param2">Parametro 2</param>
        /// <param name="param3">Parametro 3</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 skips base handling and returns recalc's result, which is false when any
            // input is zero; param3 is passed as the name. Every other action goes to the base
            // class.
            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// aggiusta comando
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 is changed: its column list becomes a semicolon-separated
            // Nome, Descrizione, L and Q, so y and the other inputs do not appear as columns.
            if ((ac.cmd == 1) && (ac.mode == 0))
            {
                ac.columns = "Nome;Descrizione;L;Q";
            }
            return ac;
        }
        // calcola Q e y con i parametri forniti
        public override bool recalc(string name)
        {
            // All five inputs must be nonzero. If any one is zero, the method returns false and
            // leaves the previous Q and y unchanged. Negative values are not rejected here.
            if (L != 0 && b != 0 && j != 0 && Il != 0 && It != 0)
            {
                // The flow uses only length, width and rain intensity; the slopes play no part in
                // Q.
                double Q = libf_Qstrade.calcQ_Strada(L, b, j);
                // Both slopes are stored as percentages and turned into fractions here. Example:
                // Il = 1 gives 0.01 and It = 2.5 gives 0.025. L plays no part in y.
                double y = libf_Qstrade.calc_hVeloStrada(b, Il / 100.0, It / 100.0, j);
                // Q and y have only getters, so these setVar calls are the only place in this
                // class that writes the results. The keys must match the names the getters read.
                setVar("Q", Q);
                setVar("y", y);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Intensità di pioggia
        /// </summary>
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia"), Description("Intensità di pioggia nel brevissimo periodo"), Category("A) Generale")]
        public double j { get { return (getVarD("j")); } set { setVar("j", value); } }
        /// <summary>
        /// Lunghezza tronco stradale
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza tronco"), Description("Lunghezza del tronco stradale"), Category(catTroncoStradale)]
        public double L { get { return (getVarD("L")); } set { setVar("L", value); } }
        /// <summary>
        /// Tipica dimensione falda del tronco stradale
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza falda stradale"), Description("Larghezza della falda stradale tipicamente:\r\nin rettilineo metà della carreggiata\r\nin curva larghezza carreggiata"), Category(catTroncoStradale)]
        public double b { get { return (getVarD("b")); } set { setVar("b", value); } }
        /// <summary>
        /// Pendenze del tronco stradale
        /// </summary>
        [DisplayName("Pendenza longitudinale"), Description("Pendenza longitudinale del tronco stradale [%]"), Category(catTroncoStradale)]
        public double Il { get { return (getVarD("Il")); } set { setVar("Il", value); } }
        /// <summary>
        /// Like Il, this property has no SdMAttribute. It holds a percentage, which recalc divides
        /// by 100 before use.
        /// </summary>
        [DisplayName("Pendenza trasversale"), Description("Pendenza trasversale del tronco stradale [%]"), Category(catTroncoStradale)]
        public double It { get { return (getVarD("It")); } set { setVar("It", value); } }
        /// <summary>
        /// Risultati calcolo: Q e y
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata"), Category(catDeflusso)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return (getVarD("Q")); } }
        /// <summary>
        /// Risultati calcolo: Q e y
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Altezza velo liquido"), Description("Altezza del velo liquido sulla strada"), Category(catDeflusso)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double y { get { return (getVarD("y")); } }
    }
    /// <summary>
    /// Oggetto AfflussoDeflusso.
    /// </summary>    
    public class csiAfflussoDeflusso : csiObject
    {
        /// <summary>
        /// These flags are static, so they are shared by every csiAfflussoDeflusso in the process,
        /// whatever its component. getHideProperties, checkActionCommand, getChartList and
        /// getChartData all read them, so a change affects every later list or chart at once.
        /// </summary>
        public static bool bPioggia = true;
        public static bool bTirante = false;
        public static bool bVolume = false;
        public static bool bInfiltrazione = false;
        public static bool bUscita = false;
        public static string parent = "";
        public static string data = "";
        /// <summary>
        /// Does not call init. All add overloads create objects through this constructor and then
        /// call createDataRow and setDefault themselves.
        /// </summary>
        public csiAfflussoDeflusso(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Costruttore oggetto
        /// </summary>
        /// <param name="component">Componente proprietario</param>
        /// <param name="index">Indice oggetto</param>
        public csiAfflussoDeflusso(csiComponent component, int index) : base(component, index)
        {
            // Unlike the two-argument constructor of csiCalcDeflussoStradale, this one always
            // runs init.
            init();
        }
        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="index">indice</param>
        /// <param name="bInit">init</param>
        public csiAfflussoDeflusso(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Same choice as in csiCalcDeflussoStradale: init runs only when bInit is true.
            if (bInit)
                init();
        }
        /// <summary>
        /// Imposta le variabili al valore di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Inizializza
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Nome oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "AfflussoDeflusso";
        }
        /// <summary>
        /// This value must match what csiType returns and the literal 612 passed to getObjects in
        /// getChartData. If one changes, the others must change with it.
        /// </summary>
        public const int objType = 612;
        /// <summary>
        /// tipo oggetto
        /// </summary>
        /// <returns>int</returns>
        public override int csiType()
        {
            return 612;
        }
        /// <summary>
        /// Icona
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1037;
        }
        /// <summary>
        /// controlla
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every mode is accepted, with no name check; rows of this type come from the add
            // overloads, not from user insertion.
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            // Each group switched off by a static flag adds its property names to the hidden list,
            // and the object's extension may hide more below. The same name can appear twice: with
            // bTirante false and an "inv" extension, "h" and "Htot" are added twice.
            List<string> ret = new List<string>();
            if (!bUscita) ret.AddRange(new string[] { "Qout", "Vout", "SumVout" });
            if (!bInfiltrazione) ret.AddRange(new string[] { "Qinf", "Vinf", "SumVinf" });
            if (!bPioggia) ret.AddRange(new string[] { "it", "it_netta" });
            if (!bTirante) ret.AddRange(new string[] { "h", "Htot" });
            if (!bVolume) ret.AddRange(new string[] { "W" });
            // "inv" is tested first, so an extension that contains both "inv" and "lamina" gets
            // only the "inv" set.
            if (getExt().Contains("inv")) ret.AddRange(new string[] { "h", "Htot", "W" });
            else if (getExt().Contains("lamina")) ret.AddRange(new string[] { "h", "H", "W" });
            return (ret.ToArray());
        }
        /// <summary>
        /// Crea un oggetto AfflussoDeflusso
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="t">tempo</param>
        /// <param name="it">ietogramma</param>
        /// <param name="it_netta">ietogramma netto</param>
        /// <param name="h">tirante</param>
        /// <param name="Qin">Portata in</param>
        /// <param name="Qout">Portata out</param>
        /// <param name="Vin">Volume in</param>
        /// <param name="Vout">Volume out</param>
        /// <param name="SumVin">Volume entrato</param>
        /// <param name="SumVout">Volume uscito</param>
        /// <returns>AfflussoDeflusso</returns>
        public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
        {
            // The sequence is fixed: construct without init, create the data row, apply defaults,
            // set every value, and only then register the finished object with the component.
            csiAfflussoDeflusso cad = new csiAfflussoDeflusso(component);
            cad.createDataRow();
            cad.setDefault();
            cad.setVar("t", t);
            // t is in seconds, and its minute and hour forms are stored next to it. Example: t =
            // 5400 gives tm = 90 and th = 1.5.
            cad.setVar("tm", (t / 60.0));
            cad.setVar("th", (t / (60.0 * 60.0)));
            cad.setVar("it", it);
            cad.setVar("it_netta", it_netta);
            cad.setVar("h", h);
            cad.setVar("Qin", Qin);
            cad.setVar("Qout", Qout);
            cad.setVar("Vin", Vin);
            cad.setVar("Vout", Vout);
            cad.setVar("SumVin", SumVin);
            cad.setVar("SumVout", SumVout);
            // SumDV is the running volume balance. Example: SumVin 120 and SumVout 80 give 40.
            // This overload sets no infiltration, W or Htot values, so those keep whatever
            // setDefault left.
            cad.setVar("SumDV", SumVin - SumVout);
            // Once added, the row is among the objects that getChartData fetches with
            // getObjects(612), so every add call contributes one chart point per series.
            component.addNewObject(cad);
            return cad;
        }
        /// <summary>
        /// Crea oggetto AfflussoDeflusso
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="t">tempo</param>
        /// <param name="it">ietogramma</param>
        /// <param name="it_netta">ietogramma netta</param>
        /// <param name="h">tirante</param>
        /// <param name="Qin">portata in</param>
        /// <param name="Qinf">portata infiltrata</param>
        /// <param name="Qout">portata out</param>
        /// <param name="Vin">volume in</param>
        /// <param name="Vinf">volume infiltrato</param>
        /// <param name="Vout">volume out</param>
        /// <param name="SumVin">Volume entrato</param>
        /// <param name="SumVinf">Volume infiltrato</param>
        /// <param name="SumVout">Volume uscito</param>
        /// <returns>AfflussoDeflusso</returns>
        public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qinf, double Qout, double Vin, double Vinf, double Vout, double SumVin, double SumVinf, double SumVout)
        {
            // Same sequence as the first overload, with infiltrated flow and volumes stored as
            // well.
            csiAfflussoDeflusso cad = new csiAfflussoDeflusso(component);
            cad.createDataRow();
            cad.setDefault();
            cad.setVar("t", t);
            cad.setVar("tm", (t / 60.0));
            cad.setVar("th", (t / (60.0 * 60.0)));
            cad.setVar("it", it);
            cad.setVar("it_netta", it_netta);
            cad.setVar("h", h);
            cad.setVar("Qin", Qin);
            cad.setVar("Qinf", Qinf);
            cad.setVar("Qout", Qout);
            cad.setVar("Vin", Vin);
            cad.setVar("Vinf", Vinf);
            cad.setVar("Vout", Vout);
            cad.setVar("SumVin", SumVin);
            cad.setVar("SumVinf", SumVinf);
            cad.setVar("SumVout", SumVout);
            // With infiltration, the infiltrated total is also subtracted. Example: SumVin 120,
            // SumVout 80 and SumVinf 15 give SumDV 25.
            cad.setVar("SumDV", SumVin - SumVout - SumVinf);
            component.addNewObject(cad);
            return cad;
        }
        /// <summary>
        /// This overload has no rain arguments, so it and it_netta are not set and keep their
        /// defaults. Use it when bPioggia is false.
        /// </summary>
        public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
        {
            csiAfflussoDeflusso cad = new csiAfflussoDeflusso(component);
            cad.createDataRow();
            cad.setDefault();
            cad.setVar("t", t);
            cad.setVar("tm", (t / 60.0));
            cad.setVar("th", (t / (60.0 * 60.0)));
            cad.setVar("h", h);
            cad.setVar("Qin", Qin);
            cad.setVar("Qout", Qout);
            cad.setVar("Vin", Vin);
            cad.setVar("Vout", Vout);
            cad.setVar("SumVin", SumVin);
            cad.setVar("SumVout", SumVout);
            cad.setVar("SumDV", SumVin - SumVout);
            component.addNewObject(cad);
            return cad;
        }
        /// <summary>
        /// Combines the two cases above: no rain values, but infiltration flow, volumes and the
        /// three-term SumDV balance are stored.
        /// </summary>
        public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qinf, double Qout, double Vin, double Vinf, double Vout, double SumVin, double SumVinf, double SumVout)
        {
            csiAfflussoDeflusso cad = new csiAfflussoDeflusso(component);
            cad.createDataRow();
            cad.setDefault();
            cad.setVar("t", t);
            cad.setVar("tm", (t / 60.0));
            cad.setVar("th", (t / (60.0 * 60.0)));
            cad.setVar("h", h);
            cad.setVar("Qin", Qin);
            cad.setVar("Qinf", Qinf);
            cad.setVar("Qout", Qout);
            cad.setVar("Vin", Vin);
            cad.setVar("Vinf", Vinf);
            cad.setVar("Vout", Vout);
            cad.setVar("SumVin", SumVin);
            cad.setVar("SumVinf", SumVinf);
            cad.setVar("SumVout", SumVout);
            cad.setVar("SumDV", SumVin - SumVout - SumVinf);
            component.addNewObject(cad);
            return cad;
        }
        /// <summary>
        /// Controlla comando
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if ((ac.cmd == 1) && (ac.mode == 0))
            {
                // The columns t, tm, th, Qin, Qout, Vin, Vout, SumVin and SumVout are always
                // present, and each flag inserts its columns at a fixed place. Example: with only
                // bPioggia set the list is t;tm;th;it;it_netta;Qin;Qout;Vin;Vout;SumVin;SumVout.
                // SumDV is never listed, and the last entry has no trailing semicolon.
                string cols = "t;tm;th;";
                if (bPioggia) cols += "it;it_netta;";
                if (bTirante) cols += "h;Htot;";
                if (bVolume) cols += "W;";
                cols += "Qin;";
                if (bInfiltrazione) cols += "Qinf;";
                cols += "Qout;";
                cols += "Vin;";
                if (bInfiltrazione) cols += "Vinf;";
                cols += "Vout;";
                cols += "SumVin;";
                if (bInfiltrazione) cols += "SumVinf;";
                cols += "SumVout";
                ac.columns = cols;
            }
            return ac;
        }
        /// <summary>
        /// Get Chart Commands
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Returns a single graph command keyed by its title "Grafici". A second Add with the
            // same title would throw, since Dictionary keys must be unique.
            Dictionary<string, csiActionCommand> commandList = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = null;
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.command.CMD_GRAPH;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Grafici";
            ac.icon = 250;
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            commandList.Add(ac.title, ac);
            return commandList;
        }
        /// <summary>
        /// Ritorna la lista di grafici disponibili
        /// </summary>
        /// <returns></returns>
        public override string[] getChartList()
        {
            // The order of this list sets the chart numbering: getChartData treats mode.mode as a
            // 1-based index into it. Example: with bPioggia true and bVolume false the list is i,
            // Q, V and mode 2 means Q; with bPioggia false, mode 2 means V. Changing a flag
            // therefore shifts which chart a mode number selects.
            List<string> ret = new List<string>();
            if (bPioggia) ret.Add("i");
            ret.Add("Q");
            ret.Add("V");
            if (bVolume) ret.Add("W");
            return (ret.ToArray());
        }
        /// <summary>
        /// Ritorna i dati associate al grafico in base al mode
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cData = new csiChartData();
            csiSeriesDataChart lsData = null;
            // 612 is this class's own csiType(), so the charts read every AfflussoDeflusso
            // step held by the component, not only this one. If the type number changes, this call
            // must change with it.
            csiObject[] s = component.getObjects(612);
            string[] list = getChartList();
            // A mode number past the end of the list, or an empty list, returns empty chart data
            // without a title.
            if (list == null || list.Length == 0 || mode.mode > list.Length) return (cData);
            string type = list[mode.mode - 1];
            // The title is set before the null check on s, so a missing object array still returns
            // a titled chart with no series.
            if (type.Equals("i")) cData.Title = "Ietogrammi";
            else if (type.Equals("Q")) cData.Title = "Portate";
            else if (type.Equals("V")) cData.Title = "Volumi";
            else if (type.Equals("W")) cData.Title = "Invaso";
            else return (cData);
            if (s == null) return (cData);
            if (type.Equals("i"))
            {
                lsData = new csiSeriesDataChart("1", "t[min]", "i/i netta[mm/h]", csiChartType.Column);
                // The x value is the 1-based position of the row in s, not its stored t. Points
                // are spaced by row order, and the series follows whatever order getObjects
                // returns.
                for (int i = 1; i <= s.Length; i++)
                {
                    lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("it"));
                }
                cData.addSeries(lsData);
                // The second column series plots net intensity against the same x positions, so
                // each step shows gross and net rain side by side.
                lsData = new csiSeriesDataChart("2", "t[min]", "i/i netta[mm/h]", csiChartType.Column);
                for (int i = 1; i <= s.Length; i++)
                {
                    lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("it_netta"));
                }
                cData.addSeries(lsData);
            }
            else if (type.Equals("Q"))
            {
                // Series 1 is inflow and series 2 is outflow. Series 3, infiltrated flow, is added
                // only when bInfiltrazione is set, and the rows are then read for Qinf.
                lsData = new csiSeriesDataChart("1", "t[min]", "Qin[mc/s]", csiChartType.Line);
                for (int i = 1; i <= s.Length; i++)
                {
                    lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("Qin"));
                }
                cData.addSeries(lsData);
                lsData = new csiSeriesDataChart("2", "t[min]", "Qout[mc/s]", csiChartType.Line);
                for (int i = 1; i <= s.Length; i++)
                {
                    lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("Qout"));
                }
                cData.addSeries(lsData);
                if (bInfiltrazione)
                {
                    lsData = new csiSeriesDataChart("3", "t[min]", "Qinf[mc/s]", csiChartType.Line);
                    for (int i = 1; i <= s.Length; i++)
                    {
                        lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("Qinf"));
                    }
                    cData.addSeries(lsData);
                }
            }
            else if (type.Equals("V"))
            {
                // Same layout as the flow chart, with step volumes drawn as fast lines and the
                // infiltrated volume again depending on bInfiltrazione.
                lsData = new csiSeriesDataChart("1", "t[min]", "Vin[mc/s]", csiChartType.FastLine);
                for (int i = 1; i <= s.Length; i++)
                {
                    lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("Vin"));
                }
                cData.addSeries(lsData);
                lsData = new csiSeriesDataChart("2", "t[min]", "Vout[mc/s]", csiChartType.FastLine);
                for (int i = 1; i <= s.Length; i++)
                {
                    lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("Vout"));
                }
                cData.addSeries(lsData);
                if (bInfiltrazione)
                {
                    lsData = new csiSeriesDataChart("3", "t[min]", "Vinf[mc/s]", csiChartType.FastLine);
                    for (int i = 1; i <= s.Length; i++)
                    {
                        lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("Vinf"));
                    }
                    cData.addSeries(lsData);
                }
            }
            else if (type.Equals("W"))
            {
                // W is in the chart list only when bVolume is true. The level series h is added
                // only when bTirante is set, so this chart can show volume in mc and level in m
                // together, or level alone if bVolume has changed since getChartList was called.
                if (bVolume)
                {
                    lsData = new csiSeriesDataChart("1", "t[min]", "W[mc]", csiChartType.FastLine);
                    for (int i = 1; i <= s.Length; i++)
                    {
                        lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("W"));
                    }
                    cData.addSeries(lsData);
                }
                if (bTirante)
                {
                    lsData = new csiSeriesDataChart("2", "t[min]", "h[m]", csiChartType.FastLine);
                    for (int i = 1; i <= s.Length; i++)
                    {
                        lsData.addPoint(i, ((csiObject)s[i - 1]).getVarD("h"));
                    }
                    cData.addSeries(lsData);
                }
            }
            return (cData);
        }
        /// <summary>
        /// time
        /// </summary>
        [SdMAttribute(uSdM.sec, uSdM.sec)]
        [DisplayName("t(sec)"), Description("passo temporale"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double t { get { return (getVarD("t")); } }
        /// <summary>
        /// time min
        /// </summary>
        [SdMAttribute(uSdM.sec, uSdM.sec)]
        [DisplayName("t(min)"), Description("passo temporale"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tm { get { return (getVarD("tm")); } }
        /// <summary>
        /// time ore
        /// </summary>
        [SdMAttribute(uSdM.sec, uSdM.sec)]
        [DisplayName("t(ore)"), Description("passo temporale"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double th { get { return (getVarD("th")); } }
        /// <summary>
        /// ietogramma
        /// </summary>
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("i"), Description("ietogramma"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double it { get { return (getVarD("it")); } }
        /// <summary>
        /// ietogramma netta
        /// </summary>
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("i netta"), Description("ietogramma netto"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double it_netta { get { return (getVarD("it_netta")); } }
        /// <summary>
        /// tirante
        /// </summary>
        [DisplayName("h"), Description("carico"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double h { get { return (getVarD("h")); } }
        /// <summary>
        /// altezza totale invaso
        /// </summary>                
        [DisplayName("H"), Description("Altezza totale invaso"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Htot { get { return (getVarD("Htot")); } }
        /// <summary>
        /// Volume invaso
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("W"), Description("volume invasato"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double W { get { return (getVarD("W")); } }
        /// <summary>
        /// Portata in
        /// </summary>
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Qin"), Description("portata entrante"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Qin { get { return (getVarD("Qin")); } }
        /// <summary>
        /// Portata infiltrata
        /// </summary>
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Qinf"), Description("portata infiltrata"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Qinf { get { return (getVarD("Qinf")); } }
        /// <summary>
        /// Portata uscita
        /// </summary>
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Qout"), Description("portata uscente"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Qout { get { return (getVarD("Qout")); } }
        /// <summary>
        /// Volume in
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume in entrata"), Description("Volume in entrata nell'intervallo dt"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Vin { get { return (getVarD("Vin")); } }
        /// <summary>
        /// Volume infiltrato
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume infiltrato"), Description("Volume infiltrato nell'intervallo dt"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Vinf { get { return (getVarD("Vinf")); } }
        /// <summary>
        /// Volume out
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume in uscita"), Description("Volume in uscita nell'intervallo dt"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double Vout { get { return (getVarD("Vout")); } }
        /// <summary>
        /// Volume entrato
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume entrato"), Description("Volume totale entrato"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double SumVin { get { return (getVarD("SumVin")); } }
        /// <summary>
        /// Volume infiltrato
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume totale infiltrato"), Description("Volume totale infiltrato"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double SumVinf { get { return (getVarD("SumVinf")); } }
        /// <summary>
        /// Volume uscito
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume uscito"), Description("Volume totale uscito"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double SumVout { get { return (getVarD("SumVout")); } }
        /// <summary>
        /// Volume invasato
        /// </summary>
        [DisplayName("Volume invasato"), Description("Volume totale invasato"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(6)]
        public double SumDV { get { return (getVarD("SumDV")); } }
    }
}
