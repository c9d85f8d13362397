/*
 * Base object for checking uniform flow with a free surface in one cross-section. Inputs (name,
 * catalogue tipologia, formula, slope, depth h or flow Q) and results (area, wetted perimeter,
 * hydraulic radius, critical values, Froude number, velocity, freeboard) are all kept in the
 * object's variable store by name. Subclasses build a section object into sez through createSez.
 * recalc rebuilds it, updates Htot and Qmax, and solves Q from h or h from Q depending on which
 * variable changed; updateUniforme then fills the derived results. The same section feeds the h-Q
 * chart, the discharge table written to component data 3196, and the CAD drawing with its text
 * block. Commands for chart, table, list and drawing are built in getCommands and handled in
 * ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using zenlelixUtil;
using zenlelixUtil.controls;
using zenlelixIconsRes;

namespace selbeZa
{
    /// <summary>
    /// getVarD/setVar store every property by its name. Read-only properties are written only
    /// through setVar inside this class.
    /// </summary>
    public class zenlelixVerIdrUniformePeloLibero : zenlelixObject
    {
        #region "Properties"
        /// <summary>
        /// The letter prefixes keep the grid categories in A–E order when they are sorted by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catTratto = "C) Tratto";
        public const string catVerifica = "D) Verifica";
        public const string catMotoUniforme = "E) Moto uniforme";

        [Description("Nome della verifica")]
        [Category(catGenerale)]
        [Position(1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Tipologia dell'elemento")]
        [Category(catSezione)]
        [Position(-1, 1), Refresh(true, false, false)]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set {
                // An empty name is ignored. A new tipologia is stored only when the subclass's
                // checkChangeTipologia accepts it, and onChangeTipologia then copies its data; the
                // base check always refuses.
                if (!value.Equals(""))
                    if (checkChangeTipologia(value))
                    {
                        setVar("Tipologia", value);
                        onChangeTipologia();
                    }
            }
        }

        [Description("Formula di calcolo")]
        [Category(catTratto)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        public string Formula
        {
            // Falls back to the first formula in DefNet._ListofFormula through getCheckString.
            // Setting it calls onChangeScabrezza, so a subclass can reset its roughness.
            get { return getCheckString("Formula", DefNet._ListofFormula[0]); }
            set { setVar("Formula", value);onChangeScabrezza(); }
        }

        /// <summary>
        /// Read-only: recalc writes it from the section's total height, and it bounds the accepted
        /// depth h.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), DisplayName("Altezza totale"), Description("Altezza totale della sezione")]
        [Category(catSezione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Htot
        {
            get { return getVarD("Htot"); }
        }

        /// <summary>
        /// Read-only: recalc writes the maximum uniform-flow discharge for the current slope.
        /// </summary>
        [SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Portata massima")]
        [Category(catTratto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        [Description("Pendenza [%]")]
        [Category(catTratto)]
        [Range("[0.01;100]")]
        [Position(-1, 1)]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            // The slope is in percent and must lie in [0.01;100]. Outside that range, showRange
            // reports the limits and the old value stays. Calculations divide it by 100, so 1
            // means 0.01.
            set { if (checkRange("Pendenza", value)) setVar("Pendenza", value); else showRange("Pendenza"); }
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Tirante idrico"), Description("Tirante idrico")]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            get { return getVarD("h"); }
            // A depth is stored only if checkChangeTirante accepts it, which in the base means 0 ≤
            // h ≤ Htot.
            set { if (checkChangeTirante(value)) setVar("h", value); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec), DisplayName("Portata"), Description("Portata"),Decimal(4)]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        /// <summary>
        /// The hidden results from here on are written by updateUniforme and can be read for
        /// printing and lists but do not appear in the grid.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Corda")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Corda
        {
            get { return getVarD("Corda"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Perimetro bagnato")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Chi
        {
            get { return getVarD("Chi"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Superficie bagnata")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Sigma
        {
            get { return getVarD("Sigma"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Raggio idraulico")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Ri
        {
            get { return getVarD("Ri"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Tirante critico")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double hc
        {
            get { return getVarD("hc"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Velocità critica")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Vc
        {
            get { return getVarD("Vc"); }
        }

        [Description("Numero di Froude")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Froude
        {
            get { return getVarD("Froude"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Zita")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Zita
        {
            get { return getVarD("Zita"); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Portata di stato critico")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Qc
        {
            get { return getVarD("Qc"); }
        }

        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Gr
        {
            get { return getVarD("Gr"); }
        }

        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Franco
        {
            get { return getVarD("Franco"); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"),Description("Velocità")]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("H totale")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }
        #endregion

        /// <summary>
        /// Current section geometry. It stays null until a subclass's createSez assigns it, and
        /// most calculations dereference it directly.
        /// </summary>
        public sezIdr sez = null;

        public zenlelixVerIdrUniformePeloLibero(zenlelixComponent component) : base(component, 0) { }

        public zenlelixVerIdrUniformePeloLibero(zenlelixComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Copies the values of the component's object of this type, gives a fresh name, and forces
        /// the first formula and a 1% slope.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
            Formula = DefNet._ListofFormula[0];
            Pendenza = 1;
        }

        public override bool isSingle()
        {
            // Treated as a single object when the model extension contains "hydrocalc" or "mapps",
            // the same test that hides Tipologia.
            return component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps");
        }

        public override int getArchivioMode(string key)
        {
            return component.dbmTipologie;
        }

        /// <summary>
        /// On insert, a name already used by an object of this type or an empty name is refused. In
        /// verify and chart modes a zero slope is refused. Every other case passes.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return zenlelixCheck.getFalse("Nome non assegnato");
            }
            else
            {
                if (mode == zenlelixObject.checkMode.verify && Pendenza == 0)
                    return zenlelixCheck.getFalse("Pendenza nulla");
                if (mode == zenlelixObject.checkMode.chart && Pendenza == 0)
                    return zenlelixCheck.getFalse("Pendenza nulla");
            }
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// The cast throws if the source is of another type. Each assignment goes through its
        /// setter, so Tipologia is accepted only if checkChangeTipologia allows it, Formula
        /// triggers onChangeScabrezza, and h is refused if it exceeds this object's Htot.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixVerIdrUniformePeloLibero obj = (zenlelixVerIdrUniformePeloLibero)zenlelixObj;
            Link = obj.Link;
            Nome = obj.Nome;
            Tipologia = obj.Tipologia;
            Formula = obj.Formula;
            Pendenza = obj.Pendenza;
            h = obj.h;
            Q = obj.Q;
        }

        public override string printObject(int mode)
        {
            // Refills the discharge table before printing, so the printed output matches the
            // current section and slope.
            calcola_scala_deflusso();
            return base.printObject(mode);
        }

        public override string find(object sender, string varname, string value)
        {
            // Tipologia opens a selection list of the component's "tipologie". The chosen name is
            // returned, or "(non assegnato)" when nothing is picked; every other variable keeps
            // the value it came with.
            if (varname.Equals("Tipologia"))
            {
                zenlelixTipologia tipologia = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, "", true);
                if (tipologia != null)
                    return tipologia.Nome;
                else
                    return "(non assegnato)";
            }
            else
                return value;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // Hides Tipologia in the same models where isSingle is true.
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps"))
                list.Add("Tipologia");
            return list.ToArray();
        }

        public override string[] getChartList()
        {
            return new string[] { "h-Q" };
        }

        /// <summary>
        /// Builds the h-Q discharge curve: Q on the x axis and h/Htot on the y axis. It returns
        /// null when createSez leaves no section, and returns data without a series for any mode
        /// other than 1.
        /// </summary>
        public override zenlelixChartData getChartData(zenlelixChartMode mode)
        {
            createSez();
            if (sez == null)
                return null;
            double hTot = sez.getHTot();
            zenlelixChartData data = new zenlelixChartData();
            zenlelixSeriesDataChart serie = null;
            if (mode.mode == 1)
            {
                data.Title = "Scala Deflusso h-Q";
                serie = new zenlelixSeriesDataChart("Q-h", "Q[mc/s]", "h/H", zenlelixChartType.Line);
                // Points are every 0.01 m, and the count is truncated toward zero. A 0.5 m section
                // gives 50 points, from h = 0.01 to h = 0.50.
                int steps = (int)(hTot / 0.01);
                for (int i = 1; i <= steps; i++)
                {
                    double hi = Math.Round(i * 0.01, 4);
                    // The percent slope is converted to m/m before computing the uniform flow.
                    double qi = sez.getQu(hi, Pendenza / 100);
                    serie.addPoint(Math.Round(qi, 4), hi / hTot);
                }
                data.addSeries(serie);
            }
            return data;
        }

        /// <summary>
        /// Adds chart, table, list and draw commands to the inherited list. The dictionary is keyed
        /// by title, so Add throws if the base already holds the same title.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> list = base.getCommands();
            if (list == null)
                list = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.cmd = 12;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Grafico";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            // The table's command number is the list size after the base entries and the chart are
            // added, plus one, so it shifts when the base list changes.
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Tabella";
            ac.icon = 264;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            // Command 1 in mode 2 opens the read-only list of all checks, where subclasses add the
            // "Q,h" column.
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Verifiche";
            ac.menu_group = "Verifiche";
            ac.icon = getIcon(0);
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            list.Add(ac.title, ac);

            // The drawing command exists only when the model extension contains "veridr".
            if (component.getModelExt().Contains("veridr"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.icon = 1058;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.title = "Disegna";
                list.Add(ac.title, ac);
            }
            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Looks up the command key by number in a freshly built command list, so the numbering
            // must match the one getCommands produced.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("Tabella"))
            {
                // Any failure while filling the table is ignored, so the table editor still opens,
                // possibly with partial or no rows.
                try
                {
                    calcola_scala_deflusso();
                }
                catch
                {
                }
                zenlelixActionCommand.ShowListEditor(component, this, 3196, "Scala di deflusso", true);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Empty in the base, so sez stays as it is. Subclasses must assign sez here for recalc,
        /// the chart and drawing to work.
        /// </summary>
        public virtual void createSez()
        {
        }

        public void saveSez()
        {
            double value = 0;
            value = Corda;
            value = Chi;
            value = Ri;
            value = Sigma;
            value = Qc;
            value = hc;
            value = Vc;
            value = Zita;
            value = Froude;
            value = Franco;
            value = Gr;
            value = Ht;
        }

        /// <summary>
        /// Picks the roughness parameter of the tipologia that matches the formula name. When there
        /// is no tipologia, the name is unknown, or the parameter is 0, it falls back to
        /// DefNet.getDefaultScabrezza.
        /// </summary>
        public virtual double getScabrezza(string _formula)
        {
            double k = 0;
            zenlelixTipologia tipologia = component.getTipologia(Tipologia, true);
            if (tipologia != null)
            {
                if (_formula.Equals("Gauckler-Strickler"))
                    k = tipologia.getParameter("Kgs");
                else if (_formula.Equals("Manning-Strickler"))
                    k = tipologia.getParameter("Kms");
                else if (_formula.Equals("Chezy-Bazin"))
                    k = tipologia.getParameter("Kcb");
                else if (_formula.Equals("Chezy-Kutter"))
                    k = tipologia.getParameter("Kck");
                else if (_formula.Equals("Colebook-White"))
                    k = tipologia.getParameter("Kcw");
            }
            if (k == 0)
                k = DefNet.getDefaultScabrezza(_formula);
            return k;
        }

        public virtual bool checkChangeTipologia(string newTipologia)
        {
            return false;
        }

        public virtual bool checkChangeTirante(double newTirante)
        {
            // Both ends are included, so a depth of exactly 0 or exactly Htot is accepted.
            return newTirante >= 0 && newTirante <= Htot;
        }

        public virtual void onChangeTipologia()
        {
        }

        public virtual void onChangeScabrezza()
        {
        }

        public virtual void onChangeGeometria()
        {
            // Written directly with setVar, skipping the Tipologia setter's checks, so the object
            // is no longer tied to a catalogue entry.
            setVar("Tipologia", "(non assegnato)");
        }

        /// <summary>
        /// Zeroes only velocity and maximum discharge. The other results keep their last values.
        /// </summary>
        public void resetCalc()
        {
            setVar("V", 0);
            setVar("Qmax", 0);
        }

        public override bool recalc(string name)
        {
            // Before any other step it rebuilds the section and refreshes Htot and Qmax, because
            // both depend only on geometry and slope. For example, slope 1 gives getQuMax(0.01).
            if (name == "Tipologia")
                onChangeTipologia();
            createSez();
            setVar("Htot", sez.getHTot());
            setVar("Qmax", sez.getQuMax(Pendenza / 100));
            // A change to the depth, the tipologia or "@test" solves Q from h. Any other change
            // solves h from Q. If the solve or the results throw, Q is zeroed and resetCalc runs.
            if (name.Equals("h") || name.Equals("Tipologia") || name.Equals("@test"))
            {
                try
                {
                    setVar("Q", sez.getQu(h, Pendenza / 100));
                    updateUniforme();
                }
                catch
                {
                    Q = 0;
                    resetCalc();
                }
            }
            else
            {
                // Without a positive flow there is no depth to solve for, so only Htot and Qmax
                // are refreshed.
                if (Q <= 0)
                    return true;
                try
                {
                    setVar("h", sez.gethu(Q, Pendenza / 100));
                    updateUniforme();
                }
                catch
                {
                    Q = 0;
                    resetCalc();
                }
            }
            return true;
        }

        public void updateUniforme()
        {
            // Every result is taken from the current sez at the stored h and Q, so recalc must
            // have set both first.
            setVar("Sigma", sez.getSigma(h));
            setVar("Chi", sez.getChi(h));
            setVar("Corda", sez.getCorda(h));
            setVar("Ri", sez.getRi(h));
            // The critical depth is stored before the critical velocity is computed, because getVc
            // reads the new hc.
            setVar("hc", sez.gethc(Q));
            setVar("Vc", sez.getVc(hc));
            setVar("Froude", sez.getFr(h, Pendenza / 100));
            setVar("Zita", sez.getZita(h));
            setVar("Qc", sez.getQc(h));
            // Filling ratio in percent and freeboard in metres. For example, h = 0.48 in a 0.6 m
            // section gives Gr = 80 and Franco = 0.12.
            setVar("Gr", h / sez.getHTot() * 100);
            setVar("Franco", sez.getHTot() - h);
            // With a zero or negative slope the velocity is stored as 0.
            if (sez != null && Pendenza > 0)
                setVar("V", sez.getVu(h, Pendenza / 100));
            else
                setVar("V", 0d);
            setVar("Ht", sez.getH(h, Q));
        }

        public void calcola_scala_deflusso()
        {
            // Clears the earlier rows, builds the section if needed, and shares it with
            // zenlelixVerIdrData before adding rows. Rows are added every 0.1 m up to the section
            // height, each with the uniform flow for the current slope.
            component.clearData(3196);
            if (sez == null)
                createSez();
            double step = 0.1;
            zenlelixVerIdrData.sez = sez;
            for (double hi = step; hi <= sez.getHTot(); hi += step)
            {
                double qi = sez.getQu(hi, Pendenza / 100);
                zenlelixVerIdrData.add(component, hi, qi, Pendenza);
            }
        }

        public override void draw(zenlelixDrawMode mode)
        {
            // Rebuilds the section on every draw, and draws nothing when none is built.
            createSez();
            if (sez != null)
            {
                mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
                string oldLayer = mode.view.changeLayer(getLayerName(mode));
                mode.view.changeLayer(oldLayer);
                mode.view.setLink(zenlelixType(), ID);
                mode.view.setTooltip("Sezione");
                // Draws the section outline as an open polyline, then, when the section returns
                // one, the water-surface line at depth h in the water colour, before restoring the
                // foreground colour.
                point2D[] points = sez.getPoints();
                if (points != null)
                {
                    mode.cadView().addPolyline(zenlelixColor.foreground, "", points, false);
                    point2D[] corda = sez.getCordaPoints(h);
                    if (corda != null)
                    {
                        mode.view.setTooltip("Pelo libero h=" + h.ToString("0.##"));
                        mode.cadView().setColor(zenlelixColor.acqua);
                        mode.cadView().addLine(corda[0].x, corda[0].y, corda[1].x, corda[1].y);
                        mode.cadView().setColor(zenlelixColor.foreground);
                    }
                }
                double hTot = sez.getHTot();
                // The text block starts 0.1 m above the top of the section, with a character
                // height of 0.02.
                drawDati(mode.cadView(), 0, hTot + 0.1, 0.02);
                mode.view.changeLayer(oldLayer);
            }
        }

        public void drawDati(zenlelixShape2D shape, double x, double y, double hCar)
        {
            shape.addText(x, y, "Nome: " + Nome, hCar, 0, "");
            shape.addText(x, y - 2 * hCar, "Q[mc/s]= " + Q.ToString("0.00"), hCar, 0, "");
            shape.addText(x, y - 4 * hCar, "h[m]= " + h.ToString("0.00"), hCar, 0, "");
            shape.addText(x, y - 6 * hCar, "J[m/m]= " + Pendenza.ToString("0.0000"), hCar, 0, "");
            if (h > 0)
            {
                shape.addText(x, y - 8 * hCar, "A[mq]= " + sez.getSigma(h).ToString("0.00"), hCar, 0, "");
                shape.addText(x, y - 10 * hCar, "V[m/s]= " + sez.getVu(h, Pendenza / 100).ToString("0.00"), hCar, 0, "");
            }
        }

        /// <summary>
        /// Same text block as the overload above, written to a CAD view instead of a shape.
        /// </summary>
        public void drawDati(IEdsCADView cadview, double x, double y, double hCar)
        {
            cadview.addText(x, y, "Nome: " + Nome, hCar);
            cadview.addText(x, y - 2 * hCar, "Q[mc/s]= " + Q.ToString("0.00"), hCar);
            cadview.addText(x, y - 4 * hCar, "h[m]= " + h.ToString("0.00"), hCar);
            cadview.addText(x, y - 6 * hCar, "J[m/m]= " + Pendenza.ToString("0.0000"), hCar);
            if (h > 0)
            {
                cadview.addText(x, y - 8 * hCar, "A[mq]= " + sez.getSigma(h).ToString("0.00"), hCar);
                cadview.addText(x, y - 10 * hCar, "V[m/s]= " + sez.getVu(h, Pendenza / 100).ToString("0.00"), hCar);
            }
        }

        /// <summary>
        /// Turns Formula into an exclusive drop-down list, so only the names in
        /// DefNet._ListofFormula can be chosen.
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
                // Only Formula gets a value list. Any other property receives null.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection((System.Collections.ICollection)DefNet._ListofFormula);
                else
                    return null;
            }
        }

    }
}
