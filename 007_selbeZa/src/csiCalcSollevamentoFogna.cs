using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa;
// this is a calcObject

namespace selbeZa
{
    public class csiCalcSollevamentoFogna : csiCalcObject
    {
        #region Property categories

        /// <summary>
        /// The letter prefixes make the property grid, which sorts categories alphabetically, list
        /// the groups in order A to E.
        /// </summary>
        private const string catGenerale = "A) " + "Generale";
        private const string catAdduzione = "B) " + "Adduzione";
        private const string catVasca = "C) " + "Vasca di accumulo";
        private const string catPompa = "D) " + "Pompa";
        private const string catMandata = "E) " + "Condotta di mandata";

        #endregion Property categories

        /// <summary>
        /// With no index given, the object is bound to index 0 and init is not run.
        /// </summary>
        public csiCalcSollevamentoFogna(csiComponent component) : base(component, 0)
        { }

        public csiCalcSollevamentoFogna(csiComponent component, int index) : base(component, index)
        { }

        /// <summary>
        /// init, which seeds defaults and a fresh name, runs only when bInit is true; otherwise the
        /// object keeps what the base constructor set up.
        /// </summary>
        public csiCalcSollevamentoFogna(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

            // Values are copied from the object the component returns for this type before naming,
            // so the copied name is then replaced by the next free one for this type.
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");

            // imposta valori di default
            if (Dotazione == 0) setVar("Dotazione", 350);
            // Each default is written only where the stored value is still zero, so values copied
            // in above are kept.
            if (Abitanti == 0) setVar("Abitanti", 250);
            if (Qp == 0) setVar("Qp", 2);
            if (Kp == 0) setVar("Kp", 1.5);
            if (Kr == 0) setVar("Kr", 0.8);
            if (D == 0) setVar("D", 600);
            if (Hg == 0) setVar("Hg", 70);
            if (DYc == 3) setVar("DYc", 3);
            if (DYd == 12) setVar("DYd", 12);
            if (L == 50) setVar("L", 50);
            if (P == 4) setVar("P", 4);
            if (AttacchiMax == 0) setVar("AttacchiMax", 4);
            // Q is seeded after Qp because it reads it: with the default Qp of 2 l/s, Q becomes 3
            // l/s.
            if (Q == 0) setVar("Q", Qp * 1.5);
            // Vu comes last because calcVu reads both Q and AttacchiMax; with Q = 3 and
            // AttacchiMax = 4 it is 0.003 × 900 / 4 = 0.675 before rounding.
            if (Vu == 0) setVar("Vu", calcVu());

        }

        //======================================================================================
        // OBJECT SPECIFICATIONS
        //======================================================================================

        #region CHECK

        public override string objectName()
        {
            return "CalcSollevamentoFogna";
        }

        public override int csiType()
        {
            // Type id the component uses to fetch a template, generate names and count existing
            // objects of this class, as init and getCheck do.
            return 3271;
        }
        #endregion CHECK

        #region GRAPHICS

        public override int getIcon(int mode)
        {
            return 300;
        }

        #endregion GRAPHICS

        #region CHECK

        /// <summary>
        /// Only insertion is validated: a name already held by another object of this type, or an
        /// empty name, is refused; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");

                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
            }
            return csiCheck.getTrue();
        }

        #endregion CHECK

        #region ACTION

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is the recalculation request, with param3 carrying the name of the
            // variable that changed; any other action is reported as not handled.
            if (action == 99)
                return recalc(param3);

            return false;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // proprietà del tipo
            if (ac.cmd == 1)
            {
                // For a property request shown as a data grid, only the name, peak flow and useful
                // volume columns are listed.
                if (ac.mode == (int)dlcProperties.mode.datagridview)
                    ac.columns = "Nome;Qp;Vu";
            }
            return ac;
        }

        #endregion ACTION

        #region CALC

        /// <summary>
        /// Supply in l/(inhabitant·day) times inhabitants gives litres per day, and dividing by
        /// 86400 gives litres per second; with 350, 250, 1.5 and 0.8 this is 105000 / 86400 =
        /// 1.215, rounded to two decimals.
        /// </summary>
        public double calcQp()
        {
            // [m^3/s]=[l/(abxgiorno)]/86400/1000
            return Math.Round(Dotazione * Abitanti * Kp * Kr / 86400, 2);
        }

        /// <summary>
        /// Q in l/s over 1000 gives m³/s, multiplied by 3600 / AttacchiMax, the seconds per start
        /// cycle, then divided by 4; Q = 3 and AttacchiMax = 4 give 0.675 m³. A zero AttacchiMax is
        /// guarded against in calc, not here.
        /// </summary>
        public double calcVu()
        {
            // [m^3]=[l/s]/1000*3600/(4*n)
            return Math.Round(Q / 1000 * (3600 / AttacchiMax) / 4, 2);
        }

        /// <summary>
        /// Recomputes a field on request: Qp always from the supply data, Vu only when AttacchiMax
        /// is non-zero; for any other name, or a zero AttacchiMax, the incoming value is returned
        /// unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qp"))
            {
                return calcQp();
            }
            else if (varname.Equals("Vu"))
            {
                if (AttacchiMax != 0)
                    return calcVu();
            }

            return value;
        }

        /// <summary>
        /// Distributed loss is the unit head loss J of a circular pipe, with D converted from mm to
        /// metres and Q from l/s to m³/s, multiplied by the pipe length L; it is the only place DYd
        /// is written after init.
        /// </summary>
        private void changePerdite()
        {
            //Perdite distribuite
            sezCirc condotta = new sezCirc(Nome, D / 1000, sezIdr.TipoFormulaPR.GS, 70);
            double J = condotta.getJ(Q / 1000);
            setVar("DYd", J * L);
        }

        public override bool recalc(string name)
        {
            // A change to diameter, length or flow only alters the friction loss; the shared
            // derived values below are refreshed on every call regardless of name.
            if (name.Equals("D") || name.Equals("L") || name.Equals("Q"))
            {
                changePerdite();
            }
            if (name.Equals("Qp"))
            {
                //q=qp x 1.5
                setVar("Q", Qp * 1.5);
                // The loss is recomputed after Q is rewritten so that DYd matches the new flow.
                changePerdite();
            }
            if (name.Equals("Dotazione") || name.Equals("Abitanti") || name.Equals("Kp") || name.Equals("Kr"))
            {
                //dotazione idrica x Abitanti x Kp x Kr = Qp
                // [m^3/s]=[l/(abxgiorno)]/86400/1000
                setVar("Qp", Math.Round((Dotazione * Abitanti * Kp * Kr) / 86400, 2));
                // Qp is written first so that Q = 1.5 × Qp reads the new value, and the loss then
                // follows the new Q.
                setVar("Q", Qp * 1.5);
                changePerdite();
            }

            if (name.Equals("P"))
            {
                // Pump power in kW sets the allowed starts per hour: 3 kW gives 12, 7.5 kW gives
                // 10, 20 kW gives 8 and anything above 30 kW gives 4.
                if (P <= 4)
                    setVar("AttacchiMax", 12);
                else if (P <= 11)
                    setVar("AttacchiMax", 10);
                else if (P <= 30)
                    setVar("AttacchiMax", 8);
                else
                    setVar("AttacchiMax", 4);
            }

            // Vu in m³ times 1000 gives litres; divided by the inflow Qp in l/s this is the fill
            // time in seconds, and divided by the net outflow Q − Qp it is the empty time. With Q
            // at 1.5 × Qp, ts is twice tr: Vu = 0.68, Qp = 2 gives tr = 340 s and ts = 680 s.
            double tr = Math.Round((Vu * 1000) / Qp);
            double ts = Math.Round((Vu * 1000) / (Q - Qp));

            // Times up to 100 s are shown in seconds, up to an hour in whole minutes and beyond
            // that in hours with two decimals; 340 s becomes 5.67 min, which the "#" format rounds
            // to "6 min".
            if (tr <= 100)
            {
                setVar("Tr", tr.ToString("#")+" sec");
            }
            else if (tr <= 3600)
            {
                double tr_m = tr / 60;
                setVar("Tr", tr_m.ToString("#") + " min");
            }
            else
            {
                double tr_h = tr / 3600;
                setVar("Tr", tr_h.ToString("#.##") + " ore");
            }
            // Same unit choice as for the fill time; 680 s becomes 11.33 min, shown as "11 min".
            if (ts <= 100)
            {
                setVar("Ts", ts.ToString("#") + " sec");
            }
            else if (ts <= 3600)
            {
                double ts_m = ts / 60;
                setVar("Ts", ts_m.ToString("#") + " min");
            }
            else
            {
                double ts_h = ts / 3600;
                setVar("Ts", ts_h.ToString("#.##") + " ore");
            }

            // velocità
            setVar("V", Math.Round(((Q / 1000) / (Math.PI * Math.Pow(D / 1000, 2) / 4)), 2));
            // Total head sums the static lift and both losses; DYd here already reflects any
            // changePerdite call made earlier in this same pass.
            setVar("Ht", Hg + DYd + DYc);

            // One start cycle lasts one fill plus one empty, so starts per hour are 3600 / (tr +
            // ts); 340 s and 680 s give 3600 / 1020 = 3.53.
            setVar("Attacchi", Math.Round(3600 / (tr + ts), 2));

            return true;
        }

        #endregion CALC

        //======================================================================================
        // Proprietà VISUALIZZATE
        //======================================================================================
        #region ATTRIBUTES

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Dotazione idrica")]
        [Description("Dotazione idrica l/abxg")]
        [Category(catAdduzione)]
        public int Dotazione
        {
            // Like every property here, getter and setter go straight to the variable store;
            // setting a value does not trigger recalc.
            get { return getVarI("Dotazione"); }
            set { setVar("Dotazione", value); }
        }

        [DisplayName("Numero di abitanti")]
        [Description("Numero di abitanti")]
        [Category(catAdduzione)]
        public int Abitanti
        {
            get { return getVarI("Abitanti"); }
            set { setVar("Abitanti", value); }
        }

        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta\nDipende dal numero di abitanti")]
        [Category(catAdduzione)]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }

        [DisplayName("Coefficiente di riduzione per perdite")]
        [Description("Coefficiente di riduzione per perdite\nTipicamente pari a 0.8")]
        [Category(catAdduzione)]
        public double Kr
        {
            get { return getVarD("Kr"); }
            set { setVar("Kr", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata di punta")]
        [Description("Portata nell'ora di punta (calcolata in funzione della dotazione\nQp=Dotazione*Abitanti*Kp*Kr)")]
        [Category(catAdduzione)]
        [Decimal(2)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Qp
        {
            // Qp is both user-editable and overwritten by recalc whenever supply, inhabitants, Kp
            // or Kr change.
            get { return getVarD("Qp"); }
            set { setVar("Qp", value); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile")]
        [Description("Volume utile del pozzetto di raccolta (calcolato in funzione della portata e del numero di avviamenti della pompa V=Q*3600/4n)")]
        [Category(catVasca)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Vu
        {
            get { return getVarD("Vu"); }
            set { setVar("Vu", value); }
        }

        [DisplayName("Tempo di riempimento")]
        [Description("Tempo di riempimento della vasca")]
        [Category(catVasca)]
        public string Tr
        {
            // Read-only text such as "6 min", written by recalc together with its unit.
            get { return getVarS("Tr"); }
        }

        [DisplayName("Tempo di svuotamento")]
        [Description("Tempo di svuotamento della vasca")]
        [Category(catVasca)]
        public string Ts
        {
            get { return getVarS("Ts"); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro tubazione")]
        [Description("Diametro della tubazione")]
        [Category(catMandata)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dislivello")]
        [Description("Dislivello geodetico")]
        [Category(catMandata)]
        public double Hg
        {
            get { return getVarD("Hg"); }
            set { setVar("Hg", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perdite distribuite")]
        [Description("Perdite di carico distribuite")]
        [Category(catMandata)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double DYd
        {
            // Read-only: only changePerdite and the default seeding in init write it.
            get { return getVarD("DYd"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perdite concentrate")]
        [Description("Perdite di carico concentrate")]
        [Category(catMandata)]
        public double DYc
        {
            get { return getVarD("DYc"); }
            set { setVar("DYc", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza tubazione")]
        [Description("Lunghezza della tubazione")]
        [Category(catMandata)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità nella tubazione")]
        [Category(catMandata)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }
            
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza")]
        [Description("Potenza della pompa")]
        [Category(catPompa)]
        public double P
        {
            get { return getVarD("P"); }
            set { setVar("P", value); }
        }

        [DisplayName("Numero massimo di attacchi/stacchi")]
        [Description("Numero di attacchi/ora massimi nell'ora di punta")]
        [Category(catPompa)]
        public double AttacchiMax
        {
            // Read-only: set by init and, on a power change, by the power-based thresholds in
            // recalc.
            get { return getVarD("AttacchiMax"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Prevalenza")]
        [Description("Prevalenza totale della pompa")]
        [Category(catPompa)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata della pompa")]
        [Category(catPompa)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [DisplayName("Attacchi/stacchi effettivo")]
        [Description("Numero di attacchi/ora effettivi nell'ora di punta")]
        [Category(catPompa)]
        public double Attacchi
        {
            // Read-only result of recalc, the starts per hour implied by the current fill and
            // empty times.
            get { return getVarD("Attacchi"); }
        }

        #endregion ATTRIBUTES
    }
}
