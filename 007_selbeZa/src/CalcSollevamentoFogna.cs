/*
 * Three property-sheet objects for hydraulic calculations keep their values in a named-variable
 * store through getVar/setVar: a rectangular free-surface pipe check, a sewage lifting-station
 * sizing calculator and a circular pressure-pipe check. The lifting-station calculator chains its
 * derived values: recalc(name) recomputes only what depends on the changed field (peak flow, pump
 * flow, head losses, start limit), then always recomputes fill and empty times, velocity, total
 * head and starts per hour. Both calculators reach recalc through ExecuteAction with action 99,
 * with the changed field's name in param3. Read-only properties such as DYd, Tr, Ts, J and DH
 * change only when recalc or init writes them with setVar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    //Verifica
    public class csiVerIdrPermanentePeloLiberoRett : csiVerIdrPermanentePeloLibero
    {
        public csiVerIdrPermanentePeloLiberoRett(csiComponent component) : base(component, 0) { }
        public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index) : base(component, index) { }
        public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index, bool bInit) : base(component, index) { }

        /// <summary>
        /// Base defaults come first, then the stored template object of this type is copied in and
        /// a fresh name is taken. Zero dimensions count as unset and get defaults, so a copied B of
        /// 2 stays 2 while a B of 0 becomes 1.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(this.component.getObject(this.csiType()));
            this.Nome = component.getNextName(this.csiType(), "");
            if (this.B == 0) this.B = 1;
            if (this.H == 0) this.H = 1;

            // Formula is assigned before K because the K setter checks the value against the
            // current Formula; if the default 90 fails that check, a message is shown and K stays
            // 0.
            this.Formula = AcqNet._ListofFormulaEx[0];
            if (this.K == 0) this.K = 90; //Default
            if (this.L == 0) this.L = 100;
            if (this.Q == 0) this.Q = 5;
        }

        public override string objectName()
        {
            return "VerIdrPermanentePeloLiberoRett";
        }

        public override int csiType()
        {
            return 3267;
        }

        public override int getIcon(int mode)
        {
            return 1051;
        }

        /// <summary>
        /// Rebuilds the rectangular section from B, H, the formula type and K, stores it in the
        /// inherited sez field and returns it, so later reads of sez reflect the current
        /// dimensions.
        /// </summary>
        public override sezIdr getSez()
        {
            sez = new sezRett("Sez", B, H, 0, DefNet.getTipoFormula(Formula), K);
            return sez;
        }

        /// <summary>
        /// For command 1 in mode 0 this sets the semicolon-separated column list used to show these
        /// objects as a table.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Base;Altezza;Pendenza;L;Q;Alveo";
            }

            return ac;
        }

        public override bool recalc(string name)
        {
            return base.recalc(name);
        }

        [SdMAttribute(uSdM.m, uSdM.yd), DisplayName("Base"), Description("Base"), Category("B) Sezione")]
        public double B { get { return this.getVarD("B"); } set { this.setVar("B", value); } }
        [SdMAttribute(uSdM.m, uSdM.yd), DisplayName("Altezza"), Description("Altezza"), Category("B) Sezione")]
        public double H { get { return this.getVarD("H"); } set { this.setVar("H", value); } }
        /// <summary>
        /// checkScabrezza returns an empty string when the value suits the formula; any other
        /// string is shown as a message and the stored K is left unchanged.
        /// </summary>
        [DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("C) Condotta")]
        public double K
        {
            get { return this.getVarD("K"); }
            set
            {
                string s = DefNet.checkScabrezza(this.Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(this.component, this, s);
                else
                    this.setVar("K", value);
            }
        }

        /// <summary>
        /// Creates a shape linked to this object's type and ID, and calls getSez so the cached
        /// section is rebuilt from the current B, H and K before the shape is drawn in the CAD
        /// view.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiShape2D sh1 = new csiShape2D();
            sh1.setLink(csiType(), ID);
            sh1.setTooltip("Sezione");

            this.getSez();

            if (sh1 != null)
                sh1.draw(mode.cadView());
        }
    }

    //Sollevamento fogna
    public class csiCalcSollevamentoFogna : csiCalcObject
    {
        /// <summary>
        /// Category labels group the properties in the property grid; the letter prefixes set their
        /// order when categories are sorted by name.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catAdduzione = "B) Adduzione";
        const string catVasca = "C) Vasca di accumulo";
        const string catPompa = "D) Pompa";
        const string catMandata = "E) Condotta di mandata";
        public csiCalcSollevamentoFogna(csiComponent component) : base(component, 0) { }
        public csiCalcSollevamentoFogna(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload runs init when bInit is true, which loads the template and fills
        /// default inputs.
        /// </summary>
        public csiCalcSollevamentoFogna(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Loads the template of this type, names the object only if it has no name, then fills
        /// each zero field with a default. setVar is used because DYd and AttacchiMax have no
        /// setters. Order matters: Q is taken from Qp (default 2 gives Q = 3), and Vu is computed
        /// last from Q and AttacchiMax, so (3/1000)·(3600/4)/4 = 0.675 m³ before two-decimal
        /// rounding.
        /// </summary>
        public override void init()
        {
            base.init();

            copyFrom(component.getObject(this.csiType()));
            if (this.Nome.Equals(""))
                this.Nome = component.getNextName(this.csiType(), "");
            if (this.Dotazione == 0) this.setVar("Dotazione", 350);
            if (this.Abitanti == 0) this.setVar("Abitanti", 250);
            if (this.Qp == 0) this.setVar("Qp", 2);
            if (this.Kp == 0) this.setVar("Kp", 1.5);
            if (this.Kr == 0) this.setVar("Kr", 0.8);

            if (this.D == 0) this.setVar("D", 600);
            if (this.Hg == 0) this.setVar("Hg", 70);
            if (this.DYc == 0) this.setVar("DYc", 3);
            if (this.DYd == 0) this.setVar("DYd", 12);
            if (this.L == 0) this.setVar("L", 50);
            if (this.P == 0) this.setVar("P", 4);
            if (this.AttacchiMax == 0) this.setVar("AttacchiMax", 4);
            if (this.Q == 0) this.setVar("Q", this.Qp * 1.5);
            if (this.Vu == 0) this.setVar("Vu", calcVu());
        }

        public override string objectName()
        {
            return "CalcSollevamentoFogna";
        }

        public override int csiType()
        {
            return 3271;
        }

        public override int getIcon(int mode)
        {
            return 300;
        }

        /// <summary>
        /// On insert, a name already used by another object of this type or an empty name is
        /// rejected; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (this.component.getDataCount(this.csiType(), "Nome", Nome) > 0)
                {
                    return csiCheck.getFalse("Nome già utilizzato");
                }
                if (Nome.Equals(""))
                {
                    return csiCheck.getFalse("Nome non assegnato");
                }
                else
                    csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Only action 99 is handled, with param3 naming the field that changed; any other action
        /// returns false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
                return recalc(param3);

            return false;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Qp;Vu";
            }

            return ac;
        }

        /// <summary>
        /// Daily supply per inhabitant times inhabitants, Kp and Kr gives litres per day, and
        /// dividing by 86400 seconds gives l/s. Defaults: 350·250·1.5·0.8 = 105000, /86400 =
        /// 1.2153, rounded to 1.22.
        /// </summary>
        public double calcQp()
        {
            return Math.Round(this.Dotazione * this.Abitanti * this.Kp * this.Kr / 86400, 2); //l/s
        }

        /// <summary>
        /// Q in l/s becomes m³/s; 3600/AttacchiMax is the seconds in one start cycle at the allowed
        /// start rate, and the /4 factor gives the useful sump volume in m³, rounded to two
        /// decimals.
        /// </summary>
        public double calcVu()
        {
            return Math.Round((this.Q / 1000.0) * (3600 / this.AttacchiMax) / 4.0, 2); //mc
        }

        /// <summary>
        /// Returns a freshly computed value for Qp, or for Vu when AttacchiMax is nonzero; for any
        /// other name, or Vu with AttacchiMax 0, the supplied value is returned as is.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qp"))
                return calcQp();
            else if(varname.Equals("Vu") && this.AttacchiMax != 0)
                return calcVu();
            else  
                return value;
        }

        //aggiornamento perdite pressione
        void changePerdite()
        {
            // D is held in millimetres, so it is divided by 1000 for the section (600 mm gives 0.6
            // m). The section always uses Gauckler-Strickler with coefficient 70, whatever formula
            // the user picked elsewhere. Q becomes m³/s, and DYd, which has no setter, is written
            // as unit loss j times length L.
            sezCirc sez = new sezCirc(Nome, D/1000, sezIdr.TipoFormulaPR.GS, 70.0);
            double j = sez.getJ(Q / 1000.0);
            setVar("DYd", j * L);
        }

        /// <summary>
        /// Dependent values are updated in cascade order: inputs of Qp first, then Q as 1.5·Qp,
        /// then the distributed losses that depend on Q. The timing block after the name checks
        /// runs on every call, whatever the name.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("D") || name.Equals("L") || name.Equals("Q"))
                changePerdite();

            if (name.Equals("Qp"))
            {
                this.setVar("Q", this.Qp * 1.5);
                changePerdite();
            }

            if (name.Equals("Dotazione") || name.Equals("Abitanti") || name.Equals("Kp") || name.Equals("Kr"))
            {
                this.setVar("Qp", Math.Round(this.Dotazione * this.Abitanti * this.Kp * this.Kr / 86400, 2)); //l/s
                this.setVar("Q", this.Qp * 1.5);
                changePerdite();
            }

            // Pump power in kW sets the allowed starts per hour: up to 4 kW gives 12, up to 11
            // gives 10, up to 30 gives 8, above that 4. For example P = 7 gives 10.
            if(name.Equals("P"))
            {
                if (this.P <= 4) this.setVar("AttacchiMax", 12);
                else if (this.P <= 11) this.setVar("AttacchiMax", 10);
                else if (this.P <= 30) this.setVar("AttacchiMax", 8);
                else this.setVar("AttacchiMax", 4);
            }


            // The fill time tr is the useful volume in litres over the incoming peak flow. The
            // empty time ts divides by Q − Qp, because inflow continues while the pump runs. With
            // Vu 0.68, Qp 2 and Q 3: tr = 680/2 = 340 s and ts = 680/1 = 680 s.
            double tr = Math.Round(this.Vu * 1000 / this.Qp);
            double ts = Math.Round(this.Vu * 1000 / (this.Q - this.Qp));

            // Times up to 100 s are shown in seconds, up to 3600 s in whole minutes, and above
            // that in hours with up to two decimals. Format "#" rounds, so tr = 340 gives 5.67
            // min, shown as "6 min".
            if (tr <= 100) this.setVar("Tr", tr.ToString("#") + " sec");
            else if(tr <= 3600) this.setVar("Tr", (tr / 60).ToString("#") + " min");
            else this.setVar("Tr", (tr / 3600).ToString("#.##") + " ore");

            if (ts <= 100) this.setVar("Ts", ts.ToString("#") + " sec");
            else if (ts <= 3600) this.setVar("Ts", (ts / 60).ToString("#") + " min");
            else this.setVar("Ts", (ts / 3600).ToString("#.##") + " ore");

            // Velocity is flow in m³/s over the bore area πD²/4, with D converted from mm to m. Q
            // = 3 and D = 600 give 0.003/0.2827 ≈ 0.01 m/s.
            this.setVar("V", Math.Round(this.Q / 1000 / (Math.PI * Math.Pow(this.D / 1000, 2) / 4), 2));
            // Total pump head is the geodetic lift plus distributed losses plus concentrated
            // losses, all in metres.
            this.setVar("Ht", this.Hg + this.DYd + this.DYc);

            // One pump cycle lasts tr + ts seconds, so cycles per hour are 3600/(tr+ts). With 340
            // + 680 that is 3600/1020, rounded to 3.53.
            this.setVar("Attacchi", Math.Round(3600 / (tr + ts), 2));
            return true;
        }

        /// <summary>
        /// An int, so the litres per inhabitant per day are whole numbers and multiply as integers
        /// with Abitanti before Kp and Kr in Qp.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq), DisplayName("Dotazione idrica"), Description("Dotazione idrica l/abxg"), Category(catAdduzione)]
        public int Dotazione { get { return this.getVarI("Dotazione"); } set { this.setVar("Dotazione", value); } }
        [DisplayName("Numero di abitanti"), Description("Numero di abitanti"), Category(catAdduzione)]
        public int Abitanti { get { return this.getVarI("Abitanti"); } set { this.setVar("Abitanti", value); } }
        [DisplayName("Coefficiente di punta"), Description("Coefficiente di punta\nDipende dal numero di abitanti"), Category(catAdduzione)]
        public double Kp { get { return this.getVarD("Kp"); } set { this.setVar("Kp", value); } }
        [DisplayName("Coefficiente di riduzione per perdite"), Description("Coefficiente di riduzione per perdite\nTipicamente pari a 0.8"), Category(catAdduzione)]
        public double Kr { get { return this.getVarD("Kr"); } set { this.setVar("Kr", value); } }

        /// <summary>
        /// When recalc receives "Qp", Q is reset to 1.5·Qp and the losses are recomputed, so a Q
        /// entered by hand is overwritten.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DecimalAttribute(2), Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Portata di punta"), Description("Portata nell'ora di punta (calcolata in funzione della dotazione\nQp=Dotazione*Abitanti*Kp*Kr)"), Category(catAdduzione)]
        public double Qp { get { return this.getVarD("Qp"); } set { this.setVar("Qp", value); } }
        [SdMAttribute(uSdM.mc, uSdM.mc), Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Volume utile"), Description("Volume utile del pozzetto di raccolta (calcolato in funzione della portata e del numero di avviamenti della pompa V=Q*3600/4n)"), Category(catVasca)]
        public double Vu { get { return this.getVarD("Vu"); } set { this.setVar("Vu", value); } }
        /// <summary>
        /// Tr and Ts hold only the formatted text from recalc, with unit suffix; no numeric value
        /// is kept.
        /// </summary>
        [DisplayName("Tempo di riempimento"), Description("Tempo di riempimento della vasca"), Category(catVasca)]
        public string Tr { get { return this.getVarS("Tr"); }  }
        [DisplayName("Tempo di svuotamento"), Description("Tempo di svuotamento della vasca"), Category(catVasca)]
        public string Ts { get { return this.getVarS("Ts"); } }
        [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName("Diametro tubazione"), Description("Diametro della tubazione"), Category(catMandata)]
        public double D { get { return this.getVarD("D"); } set { this.setVar("D", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Dislivello"), Description("Dislivello geodetico"), Category(catMandata)]
        public double Hg { get { return this.getVarD("Hg"); } set { this.setVar("Hg", value); } }
        /// <summary>
        /// No setter: only init's default and changePerdite write DYd, so it follows D, L and Q
        /// rather than user input.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Perdite distribuite"), Description("Perdite di carico distribuite"), Category(catMandata), TypeConverter(typeof(edsLibraryDoubleConverter)), DecimalAttribute(4)]
        public double DYd { get { return this.getVarD("DYd"); } }
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Perdite concentrate"), Description("Perdite di carico concentrate"), Category(catMandata)]
        public double DYc { get { return this.getVarD("DYc"); } set { this.setVar("DYc", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza tubazione"), Description("Lunghezza della tubazione"), Category(catMandata)]
        public double L { get { return this.getVarD("L"); } set { this.setVar("L", value); } }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità nella tubazione"), Category(catMandata), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V { get { return this.getVarD("V"); } }
        [SdMAttribute(uSdM.kW, uSdM.kW), DisplayName("Potenza"), Description("Potenza della pompa"), Category(catPompa)]
        public double P { get { return this.getVarD("P"); } set { this.setVar("P", value); } }
        /// <summary>
        /// Read-only; init defaults it to 4 and recalc replaces it from P when P changes.
        /// </summary>
        [DisplayName("Numero massimo di attacchi/stacchi"), Description("Numero di attacchi/ora massimi nell'ora di punta"), Category(catPompa)]
        public double AttacchiMax { get { return this.getVarD("AttacchiMax"); } }
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Prevalenza"), Description("Prevalenza totale della pompa"), Category(catPompa), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht { get { return this.getVarD("Ht"); } }
        /// <summary>
        /// Pump flow in l/s, reset to 1.5·Qp whenever Qp or any of its inputs change.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Portata"), Description("Portata della pompa"), Category(catPompa), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return this.getVarD("Q"); } set { this.setVar("Q", value); } }
        [DisplayName("Attacchi/stacchi effettivo"), Description("Numero di attacchi/ora effettivi nell'ora di punta"), Category(catPompa)]
        public double Attacchi { get { return this.getVarD("Attacchi"); } }
    }

    //Verifica
    public class csiVerIdrPermanentePressioneCirc : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catCondotta = "C) Condotta";
        public const string catVerifica = "D) Verifica";

        /// <summary>
        /// Cached circular section, rebuilt on each recalc.
        /// </summary>
        private sezCirc sez = null;

        public csiVerIdrPermanentePressioneCirc(csiComponent component) : base(component, 0) { }
        public csiVerIdrPermanentePressioneCirc(csiComponent component, int index) : base(component, index) { }
        public csiVerIdrPermanentePressioneCirc(csiComponent component, int index, bool bInit) : base(component, index) { }

        /// <summary>
        /// D here is in metres (0.3), unlike the millimetre diameter of the lifting-station
        /// calculator. Setting Formula also resets K to that formula's default, so no separate K
        /// default is needed.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(this.component.getObject(this.csiType()));
            this.Nome = component.getNextName(this.csiType(), "");
            this.D = 0.3;
            this.Formula = AcqNet._ListofFormulaEx[0];
            this.L = 100;
            this.Q = 5;
        }

        public override string objectName()
        {
            return "VerIdrPermanentePressioneCirc";
        }

        public override int csiType()
        {
            return 3268;
        }

        /// <summary>
        /// The object counts as single only when the model extension contains "hydrocalc" or
        /// "mapps".
        /// </summary>
        public override bool isSingle()
        {
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) return true;
            else return false;
        }

        public override int getIcon(int mode)
        {
            return 1330;
        }

        /// <summary>
        /// Insert requires a nonzero diameter and verify a nonzero flow; other combinations pass.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && D == 0) return csiCheck.getFalse("Diametro nulla");
            else if (mode == checkMode.verify && Q == 0) return csiCheck.getFalse("Portata nulla");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// The cast needs csiObj to be this type and throws otherwise. L and K are not copied;
        /// assigning Formula sets K to that formula's default, and D goes through the range check.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiVerIdrPermanentePressioneCirc obj = (csiVerIdrPermanentePressioneCirc)csiObj;
            this.Link = obj.Link;
            this.Nome = obj.Nome;
            this.Formula = obj.Formula;
            this.D = obj.D;
            this.Q = obj.Q;
        }

        /// <summary>
        /// Adds an "Aggiorna" command numbered after the existing ones and keyed by its title, sent
        /// to this object by type and ID, with the data edit view enabled.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> _commands = base.getCommands();
            if (_commands == null)
                _commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(this.component, this);
            ac.cmd = _commands.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bDataEditView = true;

            _commands.Add(ac.title, ac);

            return _commands;
        }

        /// <summary>
        /// The command number is mapped back to its title. Action 99 is tested first, "Aggiorna"
        /// triggers a full recalc, and anything else goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(this.getCommands(), action); //param1 conterrà il campo
            if (action == 99)
                return recalc(param3);
            else if (key == "Aggiorna")
                return recalc("@calc");
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Diametro;L;Q;DH";
            }

            return ac;
        }

        /// <summary>
        /// The name is not used: every call recomputes J, DH and V from D in metres and Q in l/s
        /// converted to m³/s. D = 0.3 and Q = 5 give area 0.0707 m² and v ≈ 0.0707 m/s; DH is J
        /// times L.
        /// </summary>
        public override bool recalc(string name)
        {
            sez = new sezCirc(Nome, this.D, AcqNet.getTipoFormula(Formula), this.K);
            double j = sez.getJ(Q / 1000);
            double v = (Q / 1000) / (Math.PI * sez.D * sez.D / 4.0);

            this.setVar("J", j);
            this.setVar("DH", j * L);
            this.setVar("V", v);
            return true;
        }

        [Description("Nome della verifica"), Category(catGenerale), Position(1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft), Range("[0.01;3]"), DisplayName("Diametro"), Description("Diametro"), Category(catSezione)]
        public double D
        {
            get { return this.getVarD("D"); }
            set
            {
                // A value that fails checkRange for D is reported through showRange and not
                // stored, so D keeps its previous value.
                if (checkRange("D", value))
                {
                    this.setVar("D", value);
                }
                else
                    showRange("D");
            }
        }

        [Description("Formula di calcolo"), Category(catCondotta), TypeConverter(typeof(objStringConverter)), RefKey(1, "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams")]
        public string Formula
        {
            // Falls back to the first formula in the list when no valid value is stored.
            get { return this.getCheckString("Formula", AcqNet._ListofFormulaEx[0]); }
            set
            {
                // Every formula change overwrites K with the default roughness for the new
                // formula, so a custom K must be set again after changing Formula.
                setVar("Formula", value);
                K = AcqNet.getDefaultScabrezza(this.Formula);
            }
        }
        [DisplayName("Coeff.Scabrezza"), Description("Coefficiente di scabrezza"), Category(catCondotta)]
        public double K
        {
            get { return this.getVarD("K"); }
            set
            {
                // As in the rectangular check, an invalid roughness for the current formula shows
                // a message and keeps the old K.
                string s = AcqNet.checkScabrezza(this.Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(this.component, this, s);
                else
                    this.setVar("K", value);
            }
        }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DecimalAttribute(2), DisplayName("Portata"), Description("Portata"), Category(catCondotta)]
        public double Q
        {
            get { return this.getVarD("Q"); }
            set
            {
                this.setVar("Q", value);
            }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec), DecimalAttribute(2), DisplayName("Velocità"), Description("Velocità"), Category(catCondotta), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V { get { return this.getVarD("V"); } set { this.setVar("V", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza"), Description("Lunghezza della condotta"), Category(catCondotta)]
        public double L
        {
            get { return this.getVarD("L"); }
            set
            {
                this.setVar("L", value);
            }
        }

        /// <summary>
        /// J and DH are read-only and written only by recalc.
        /// </summary>
        [DecimalAttribute(6), DisplayName("Perdita specifica"), Description("Perdita di carico unitaria [m/m]"), Category(catVerifica), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J { get { return this.getVarD("J"); } }
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Perdita complessiva"), Description("Perdita di carico totale"), Category(catVerifica), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH { get { return this.getVarD("DH"); } }



        /// <summary>
        /// Turns Formula into a drop-down in the property grid limited to the names in
        /// AcqNet._ListofFormulaEx, because the exclusive flag forbids free text. Other properties
        /// get no list.
        /// </summary>
        class objStringConverter : StringConverter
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
                switch (context.PropertyDescriptor.Name)
                {
                    case "Formula":
                        return new StandardValuesCollection(AcqNet._ListofFormulaEx);
                
                    default:
                        return null;
                }
            }
        }
    }
}
