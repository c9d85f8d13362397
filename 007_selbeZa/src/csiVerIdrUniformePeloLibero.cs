/*
 * Models a uniform-flow check for a free-surface channel section. It holds the slope in percent,
 * the roughness formula and a matching pair of depth h and discharge Q, together with section
 * quantities derived from them. A section object in sez does the hydraulics, and createSez is the
 * overridable hook every user of sez calls first; its body here is empty. recalc keeps h and Q
 * consistent: it solves Q from h when the depth or typology changed and h from Q otherwise, then
 * updateUniforme fills the derived values. The same section also feeds the h-Q chart, the drawing,
 * and calcola_scala_deflusso, which rebuilds the shared table of csiVerIdrData rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa {
    public class csiVerIdrUniformePeloLibero : csiObject {
        /// <summary>
        /// Category labels for the property grid; the attributes below spell out the same strings
        /// as literals.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catTratto = "C) Tratto";
        public const string catVerifica = "D) Verifica";
        public const string catMotoUniforme = "E) Moto uniforme";

        /// <summary>
        /// Section used by every hydraulic calculation. recalc, updateUniforme and drawDati read it
        /// without a null check, so it has to be set before they run.
        /// </summary>
        public sezIdr sez;

        //---------------------------------------------------------------------------
        public csiVerIdrUniformePeloLibero(csiComponent component) : base(component, 0) {
        }

        //---------------------------------------------------------------------------
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // The command key is matched by substring, so any command whose key contains "Tabella"
            // lands here. The table is rebuilt with errors ignored, and the list of type 3196 rows
            // is shown even if the rebuild stopped part way.
            string key = this.component.getCommandKey(this.getCommands(), action);
            if (key.Contains("Tabella")) {
                try {
                    calcola_scala_deflusso();
                } catch { }
                csiActionCommand.ShowListEditor(component, this, 3196, "Scala di deflusso", true);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //---------------------------------------------------------------------------
        public csiVerIdrUniformePeloLibero(csiComponent component, int index) : base(component, index) {
        }

        //---------------------------------------------------------------------------
        public override void setDefault() {
            // Values of an existing object of the same type are copied first and the name is
            // overwritten afterwards, so the new object gets a fresh name rather than the copied
            // one. The formula is then reset to the first one in the list and the slope to 1
            // percent.
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            this.Nome = this.component.getNextName(this.csiType(), "");
            this.Formula = DefNet._ListofFormula[0];
            this.Pendenza = 1.0;
        }

        //---------------------------------------------------------------------------
        public override bool isSingle() {
            // Model variants whose extension contains "hydrocalc" or "mapps" allow only a single
            // object of this type; getHideProperties uses the same test to hide Tipologia.
            if (this.component.getModelExt().Contains("hydrocalc") || this.component.getModelExt().Contains("mapps")) {
                return true;
            }
            return false;
        }

        //---------------------------------------------------------------------------
        public override int getArchivioMode(string key) {
            return this.component.dbmTipologie;
        }

        //---------------------------------------------------------------------------
        public override csiCheck getCheck(checkMode mode) {
            if (mode == checkMode.insert) {
                // On insert the name must be unused among objects of this type and must not be
                // empty. The duplicate test comes first, so an empty name that is already in use
                // is reported as already used.
                if (this.component.getDataCount(this.csiType(), "Nome", this.Nome) > 0) {
                    return csiCheck.getFalse("Nome già utilizzato");
                }
                if (this.Nome.Equals("")) {
                    return csiCheck.getFalse("Nome non assegnato");
                }
                return csiCheck.getTrue();
            } if (mode == checkMode.verify) {
                // Verify and chart modes both reject a zero slope; any other slope, and any other
                // mode, passes.
                if (this.Pendenza == 0) {
                    return csiCheck.getFalse("Pendenza nulla");
                }
            } else if (mode == checkMode.chart) {
                if (this.Pendenza == 0) {
                    return csiCheck.getFalse("Pendenza nulla");
                }
                return csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        //---------------------------------------------------------------------------
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            // The explicit cast throws InvalidCastException if the source is a different object
            // type. Values are assigned through the properties, so their checks apply: Tipologia
            // and h can be refused by checkChangeTipologia and checkChangeTirante, and an
            // out-of-range Pendenza calls showRange instead of being stored.
            csiVerIdrUniformePeloLibero obj = (csiVerIdrUniformePeloLibero)csiObj;
            this.Link = obj.Link;
            this.Nome = obj.Nome;
            this.Tipologia = obj.Tipologia;
            this.Formula = obj.Formula;
            this.Pendenza = obj.Pendenza;
            this.h = obj.h;
            this.Q = obj.Q;
        }

        //---------------------------------------------------------------------------
        public override string printObject(int mode) {
            // Every print runs calcola_scala_deflusso, which replaces all type 3196 rows in the
            // component before the base print runs.
            this.calcola_scala_deflusso();
            return base.printObject(mode);
        }

        //---------------------------------------------------------------------------
        public override string find(object sender, string varname, string value) {
            // Only Tipologia has a lookup. The user picks from the typology list, and if nothing
            // is picked the result is "(non assegnato)", the same placeholder onChangeGeometria
            // stores. Any other variable keeps the value passed in.
            if (varname.Equals("Tipologia")) {
                csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, "", true);
                if (!Object.Equals(tipologia, null)) {
                    return tipologia.Nome;
                }
                return "(non assegnato)";
            }
            return value;
        }

        //---------------------------------------------------------------------------
        public override string[] getHideProperties() {
            List<string> lst = new List<string>();
            if (this.component.getModelExt().Contains("hydrocalc") || this.component.getModelExt().Contains("mapps")) {
                lst.Add("Tipologia");
            }
            return lst.ToArray();
        }

        //---------------------------------------------------------------------------
        public override string[] getChartList() {
            return new string[1] { "h-Q" };
        }

        //---------------------------------------------------------------------------
        public override csiChartData getChartData(csiChartMode mode) {
            //---
            this.createSez();
            // The section is rebuilt first so the chart uses the current geometry; without a
            // section no chart is returned.
            if (Object.Equals(this.sez, null)) {
                return null;
            }
            //---
            double htot = this.sez.getHTot();
            //---
            csiChartData chartData = new csiChartData();
            csiSeriesDataChart serieData = null;
            // Only chart mode 1 fills a series; any other mode returns an empty chart object.
            if (mode.mode == 1) {
                chartData.Title = "Scala Deflusso h-Q";
                serieData = new csiSeriesDataChart("Q-h", "Q[mc/s]", "h/H", csiChartType.Line);
                // Depths are sampled every 0.01 from 0.01 up to a truncated count: HTot 1.255
                // gives 125 points, the last at h = 1.25.
                int points = (int)(htot / 0.01);
                for (int i = 1; i <= points; i++) {
                    // Rounding removes the floating error of i * 0.01 before the depth is passed
                    // to the section.
                    double h = Math.Round(i * 0.01, 4);
                    double Qu = this.sez.getQu(h, this.Pendenza / 100.0);
                    // Discharge goes on the horizontal axis and depth as a fraction of the section
                    // height on the vertical. Sampled depths never exceed HTot, so the vertical
                    // values stay at or below 1.
                    serieData.addPoint(Math.Round(Qu, 4), h / htot);
                }
                chartData.addSeries(serieData);
            }
            return chartData;
        }

        //---------------------------------------------------------------------------
        public override Dictionary<string, csiActionCommand> getCommands() {
            // Extends the base command set. Titles are the dictionary keys, so a title the base
            // already added would make Add throw.
            Dictionary<string, csiActionCommand> dic = base.getCommands();
            if (Object.Equals(dic, null)) {
                dic = new Dictionary<string, csiActionCommand>();
            }
            //---
            csiActionCommand act = new csiActionCommand(this.component, this);
            act.cmd = 12;
            act.ot_type = this.csiType();
            act.objID = this.ID;
            act.title = "Grafico";
            act.icon = 250;
            act.bDataEditView = true;
            act.bCADView = true;
            act.bDataListView = true;
            dic.Add(act.title, act);
            //---
            act = new csiActionCommand(this.component, this);
            // The number is taken from the current count: with an empty base set, Grafico is
            // already present, so Tabella gets 2. This class's ExecuteAction recognises the
            // command by its "Tabella" key, not by this number.
            act.cmd = dic.Count + 1;
            act.bSend2obj = true;
            act.ot_type = this.csiType();
            act.objID = this.ID;
            act.title = "Tabella";
            act.icon = 264;
            act.bDataEditView = true;
            act.bCADView = true;
            act.bDataListView = true;
            dic.Add(act.title, act);
            //---
            act = new csiActionCommand(this.component, this);
            act.cmd = 1;
            act.bRO = true;
            act.ot_type = this.csiType();
            act.objID = this.ID;
            act.mode = 2;
            act.title = "Verifiche";
            act.menu_group = "Verifiche";
            act.icon = getIcon(0);
            act.bDataListView = true;
            act.bNoObjAction = true;
            act.bListAction = true;
            dic.Add(act.title, act);
            //---
            if (this.component.getModelExt().Contains("veridr")) {
                act = new csiActionCommand(this.component, this);
                act.cmd = 5;
                act.ot_type = this.csiType();
                act.objID = this.ID;
                act.icon = 1058;
                act.bDataEditView = true;
                act.bDataListView = true;
                act.title = "Disegna";
                dic.Add(act.title, act);
            }
            //---
            return dic;
        }

        //---
        private class objStringConverter : StringConverter {
            /// <summary>To supress standart list and enable to drop down list</summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }

            /// <summary>To supress standart list and enable to drop down list</summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            /// <summary>
            /// For the Formula property, the drop-down offers DefNet's formula list as the only
            /// allowed values. Any other property gets no list.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Formula")) {
                    return new TypeConverter.StandardValuesCollection(DefNet._ListofFormula);
                }
                return null;
            }
        }

        //---------------------------------------------------------------------------
        public virtual void createSez() {
        }

        //---------------------------------------------------------------------------
        public void saveSez() {
            double corda = this.Corda;
            double chi = this.Chi;
            double ri = this.Ri;
            double sigma = this.Sigma;
            double qc = this.Qc;
            double hc = this.hc;
            double vc = this.Vc;
            double zita = this.Zita;
            double froude = this.Froude;
            double franco = this.Franco;
            double gr = this.Gr;
            //---
            double ht = this.Ht;
        }

        //---------------------------------------------------------------------------
        public virtual double getScabrezza(string _formula) {
            // Picks the roughness coefficient for a formula from the typology's parameters. The
            // formula's default from DefNet is used instead when no typology is found, the formula
            // is not one of the five names tested, or the parameter is zero. The result is
            // therefore zero only if that default is zero.
            double K = 0;
            //---
            csiTipologia tip = this.component.getTipologia(this.Tipologia, true);
            //---
            if (!Object.Equals(tip, null)) {
                if (_formula.Equals("Gauckler-Strickler")) {
                    K = tip.getParameter("Kgs");
                } else if (_formula.Equals("Manning-Strickler")) {
                    K = tip.getParameter("Kms");
                } else if (_formula.Equals("Chezy-Bazin")) {
                    K = tip.getParameter("Kcb");
                } else if (_formula.Equals("Chezy-Kutter")) {
                    K = tip.getParameter("Kck");
                } else if (_formula.Equals("Colebook-White")) {
                    K = tip.getParameter("Kcw");
                }
            }
            //---
            if (K == 0) {
                K = DefNet.getDefaultScabrezza(_formula);
            }
            //---
            return K;
        }

        //---------------------------------------------------------------------------
        public virtual bool checkChangeTipologia(string newTipologia) {
            // The base rule rejects every typology change, so in this class the Tipologia setter
            // never stores a value.
            return false;
        }

        //---------------------------------------------------------------------------
        public virtual bool checkChangeTirante(double newTirante) {
            // Accepts depths from 0 to the section height inclusive: with Htot 1.5, a depth of 1.5
            // is accepted and 1.51 is not.
            if (newTirante >= 0 && newTirante <= this.Htot) {
                return true;
            }
            return false;
        }

        //---------------------------------------------------------------------------
        [System.ComponentModel.Description("Nome della verifica"), System.ComponentModel.Category("A) Generale")]
        [Position(1, 1)]
        public string Nome {
            get { return this.getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        //---------------------------------------------------------------------------
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Tipologia dell'elemento"), System.ComponentModel.Category("B) Sezione")]
        [Position(-1, 1), Refresh(true, false, false)]
        public string Tipologia {
            get { return this.getVarS("Tipologia"); }
            set {
                // Empty values are ignored. A value is stored only if checkChangeTipologia accepts
                // it, and only then is the onChangeTipologia hook called.
                if (!value.Equals("") && this.checkChangeTipologia(value)) {
                    setVar("Tipologia", value);
                    this.onChangeTipologia();
                }
            }
        }

        public virtual void onChangeTipologia() {
        }

        //---------------------------------------------------------------------------
        [System.ComponentModel.Description("Formula di calcolo"), System.ComponentModel.Category("C) Tratto")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1,"Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        public string Formula {
            get { return this.getCheckString("Formula", DefNet._ListofFormula[0]); }
            // Every assignment, even one that repeats the current formula, calls the
            // onChangeScabrezza hook, which is empty here.
            set { setVar("Formula", value); this.onChangeScabrezza(); }
        }

        public virtual void onChangeScabrezza() {
        }

        public virtual void onChangeGeometria() {
            // Writes the variable directly, bypassing the Tipologia setter and its checks, and
            // stores the same placeholder that find returns when nothing is chosen.
            setVar("Tipologia", "(non assegnato)");
        }

        //---------------------------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Altezza totale"), System.ComponentModel.Description("Altezza totale della sezione")]
        [System.ComponentModel.Category("B) Sezione"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]public double Htot {
            get { return this.getVarD("Htot"); }
        }

        //---------------------------------------------------------------------------
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [System.ComponentModel.Description("Portata massima")]
        [System.ComponentModel.Category("C) Tratto"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax {
            get { return this.getVarD("Qmax"); }
        }

        //---------------------------------------------------------------------------
        [System.ComponentModel.Description("Pendenza [%]"), System.ComponentModel.Category("C) Tratto")]
        [Range("[0.01;100]"), Position(-1, 1)]
        public double Pendenza {
            // The slope is in percent within [0.01;100], and calculations divide it by 100, so 1.0
            // here is a gradient of 0.01 m/m. An out-of-range value is not stored; showRange is
            // called and the previous slope stays.
            get { return this.getVarD("Pendenza"); }
            set {
                if (this.checkRange("Pendenza", value)) {
                    this.setVar("Pendenza", value);
                } else {
                    this.showRange("Pendenza");
                }
            }
        }

        //---------------------------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [System.ComponentModel.DisplayName("Tirante idrico"), System.ComponentModel.Description("Tirante idrico")]
        [System.ComponentModel.Category("D) Verifica"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h {
            get { return this.getVarD("h"); }
            set {
                // Depths outside [0, Htot] are dropped without notice, whereas an out-of-range
                // Pendenza calls showRange.
                if (this.checkChangeTirante(value)) {
                    this.setVar("h", value);
                }
            }
        }

        //---------------------------------------------------------------------------
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [System.ComponentModel.DisplayName("Portata"), System.ComponentModel.Description("Portata")]
        [Decimal(4)]
        [System.ComponentModel.Category("D) Verifica"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q {
            get { return this.getVarD("Q"); }
            set { setVar("Q", value); }
        }

        //---------------------------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Corda")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Corda {
            // Derived value written by updateUniforme and hidden from the property grid.
            get { return this.getVarD("Corda"); }
        }

        //---------------------------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Perimetro bagnato")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Chi {
            get { return this.getVarD("Chi"); }
        }
        //---------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Superficie bagnata")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Sigma {
            get { return this.getVarD("Sigma"); }
        }
        //---------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Raggio idraulico")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Ri {
            get { return this.getVarD("Ri"); }
        }

        //---------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Tirante critico")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double hc {
            get { return this.getVarD("hc"); }
        }
        //---------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Velocità critica")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Vc {
            get { return this.getVarD("Vc"); }
        }

        //---------------------------------------------------------
        [System.ComponentModel.Description("Numero di Froude")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Froude {
            get { return this.getVarD("Froude"); }
        }
        //---------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Zita")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Zita {
            get { return this.getVarD("Zita"); }
        }
        //---------------------------------------------------------
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [System.ComponentModel.Description("Portata di stato critico")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Qc {
            get { return this.getVarD("Qc"); }
        }

        //---------------------------------------------------------
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Gr {
            get { return this.getVarD("Gr"); }
        }
        //---
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Franco {
            get { return this.getVarD("Franco"); }
        }

        //---------------------------------------------------------
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità"), System.ComponentModel.Description("Velocità")]
        [System.ComponentModel.Category("D) Verifica"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V {
            get { return this.getVarD("V"); }
        }

        //---------------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("H totale")]
        [System.ComponentModel.Category("E) Moto uniforme"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        public double Ht {
            get { return this.getVarD("Ht"); }
        }

        //---------------------------------------------------------
        public void resetCalc() {
            // Clears only the velocity and the maximum discharge after a failed calculation; every
            // other derived value keeps what it had.
            this.setVar("V", 0);
            this.setVar("Qmax", 0);
        }

        //---------------------------------------------------------
        public override bool recalc(string name) {
            //---
            if (name == "Tipologia") {
                // A typology change runs its hook before createSez rebuilds the section.
                this.onChangeTipologia();
            }
            this.createSez();
            // Htot and Qmax are refreshed on every call, whatever changed. Neither call is
            // guarded, so createSez has to leave sez set at this point.
            this.setVar("Htot", this.sez.getHTot());
            this.setVar("Qmax", this.sez.getQuMax(this.Pendenza / 100.0));
            //---
            if (name.Equals("h") || name.Equals("Tipologia") || name.Equals("@test")) {
                try {
                    // The slope is passed as a fraction: Pendenza 2 gives 0.02.
                    this.setVar("Q", this.sez.getQu(this.h, this.Pendenza / 100.0));
                    updateUniforme();
                } catch {
                    // On failure Q is set to 0 through its setter, and V and Qmax are cleared.
                    this.Q = 0;
                    resetCalc();
                }
            } else {
                // Without a positive discharge there is nothing to solve. The derived values stay
                // as they were, while Htot and Qmax have already been refreshed.
                if (this.Q <= 0) {
                    return true;
                }
                try {
                    this.setVar("h", this.sez.gethu(this.Q, this.Pendenza / 100.0));
                    updateUniforme();
                } catch {
                    this.Q = 0;
                    resetCalc();
                }
            }
            //---
            return true;
        }

        //---------------------------------------------------------------------------
        public void updateUniforme() {
            // Fills the derived values from the current h and Q. Callers catch the exceptions, so
            // a failure midway leaves the later values as they were.
            this.setVar("Sigma", this.sez.getSigma(this.h));
            this.setVar("Chi", this.sez.getChi(this.h));
            this.setVar("Corda", this.sez.getCorda(this.h));
            this.setVar("Ri", this.sez.getRi(this.h));
            // hc is stored before Vc because Vc is computed from the hc property, which reads back
            // the stored value.
            this.setVar("hc", this.sez.gethc(this.Q));
            this.setVar("Vc", this.sez.getVc(this.hc));
            this.setVar("Froude", this.sez.getFr(this.h, this.Pendenza / 100.0));
            this.setVar("Zita", this.sez.getZita(this.h));
            this.setVar("Qc", this.sez.getQc(this.h));
            // Filling ratio and freeboard: HTot 1.5 with h 0.6 gives Gr 40 and Franco 0.9.
            this.setVar("Gr", this.h / this.sez.getHTot() * 100);
            this.setVar("Franco", this.sez.getHTot() - this.h);
            //---
            if (this.sez != null && this.Pendenza > 0) {
                this.setVar("V", this.sez.getVu(this.h, this.Pendenza / 100.0));
            } else {
                this.setVar("V", 0);
            }
            this.setVar("Ht", this.sez.getH(this.h, this.Q));
        }

        //---------------------------------------------------------------------------
        public void calcola_scala_deflusso() {
            // Deletes every row of type 3196 in the component, not only the rows built from this
            // object, before new rows are added.
            this.component.clearData(3196);
            //---
            if (Object.Equals(this.sez, null)) {
                createSez();
            }
            //---
            double incr = 0.1;
            // The static field is shared by every csiVerIdrData row, so from here on all of them
            // recalculate against this section.
            csiVerIdrData.sez = this.sez;
            // Rows are built every 0.1 up to the section height, coarser than the chart's 0.01
            // steps. Each row receives only h, the uniform discharge and the slope; its other
            // values come from its own recalc.
            for (double h = incr; h <= this.sez.getHTot(); h = h + incr) {
                double Qu = this.sez.getQu(h, this.Pendenza / 100.0);
                csiVerIdrData.add(this.component, h, Qu, this.Pendenza);
            }
        }

        //---------------------------------------------------------------------------
        public override void draw(csiDrawMode mode) {
            // The section is rebuilt before drawing; without a section nothing is drawn.
            this.createSez();
            if(this.sez == null) {
                return;
            }
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(this.getLayerName(mode));
            mode.view.changeLayer(old_layer);
            // Links the items that follow to this object and labels the outline as the section.
            mode.view.setLink(this.csiType(), this.ID);
            mode.view.setTooltip("Sezione");
            //---
            point2D[] pts = this.sez.getPoints();
            if (pts != null) {
                // The section outline is drawn first. The water line between the two points
                // returned for depth h follows in the water colour, then the colour goes back to
                // foreground for later items.
                mode.cadView().addPolyline(csiColor.foreground, "", pts, false);
                point2D[] corda = this.sez.getCordaPoints(this.h);
                if (corda != null) {
                    mode.view.setTooltip("Pelo libero h=" + this.h.ToString("0.##"));
                    mode.cadView().setColor(csiColor.acqua);
                    mode.cadView().addLine(corda[0].x, corda[0].y, corda[1].x, corda[1].y);
                    mode.cadView().setColor(csiColor.foreground);
                }
            }
            //---
            double corda_max = this.sez.getCordaMax();
            double y = this.sez.getHTot();
            // The data block starts 0.1 above the top of the section with a text height of 0.02.
            this.drawDati(mode.cadView(), 0, y + 0.1, 0.02);
            mode.view.changeLayer(old_layer);
        }

        /// <summary>
        /// Writes up to six labelled lines downward, 2 * hCar apart: with y 1.1 and hCar 0.02 they
        /// sit at 1.1, 1.06, 1.02, 0.98, 0.94 and 0.90. Area and velocity are written only for a
        /// positive depth, and computing them requires sez to be set.
        /// </summary>
        public void drawDati(csiShape2D shape, double x, double y, double hCar) {
            shape.addText(x, y, "Nome: " + this.Nome, hCar, 0, "");
            shape.addText(x, y - (2 * hCar), "Q[mc/s]= " + this.Q.ToString("0.00"), hCar, 0, "");
            shape.addText(x, y - (4 * hCar), "h[m]= " + this.h.ToString("0.00"), hCar, 0, "");
            shape.addText(x, y - (6 * hCar), "J[m/m]= " + this.Pendenza.ToString("0.0000"), hCar, 0, "");
            if (this.h > 0) {
                shape.addText(x, y - (8 * hCar), "A[mq]= " + this.sez.getSigma(this.h).ToString("0.00"), hCar, 0, "");
                shape.addText(x, y - (10 * hCar), "V[m/s]= " + this.sez.getVu(this.h, this.Pendenza / 100.0).ToString("0.00"), hCar, 0, "");
            }
        }

        /// <summary>
        /// Writes the same lines with the same spacing as the csiShape2D overload, but into a CAD
        /// view.
        /// </summary>
        public void drawDati(IEdsCADView cadview, double x, double y, double hCar) {
            cadview.addText(x, y, "Nome: " + this.Nome, hCar);
            cadview.addText(x, y - (2 * hCar), "Q[mc/s]= " + this.Q.ToString("0.00"), hCar);
            cadview.addText(x, y - (4 * hCar), "h[m]= " + this.h.ToString("0.00"), hCar);
            cadview.addText(x, y - (6 * hCar), "J[m/m]= " + this.Pendenza.ToString("0.0000"), hCar);
            if (this.h > 0) {
                cadview.addText(x, y - (8 * hCar), "A[mq]= " + this.sez.getSigma(this.h).ToString("0.00"), hCar);
                cadview.addText(x, y - (10 * hCar), "V[m/s]= " + this.sez.getVu(this.h, this.Pendenza / 100.0).ToString("0.00"), hCar);
            }
        }
    }
}
