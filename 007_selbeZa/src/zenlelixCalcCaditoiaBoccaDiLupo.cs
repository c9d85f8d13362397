/*
 * Holds the inputs and results of a curb-opening inlet calculation as named variables on the
 * object, read and written through getVarD and setVar. A new instance copies the values of the
 * last object of its type, then gets a fresh name so that the name check on insert passes. Action
 * 99 runs recalc, which derives the partial efficiency E0 from l and b and the inflow Q from l, y,
 * z and d. The required length L is not stored by recalc; calc returns it from y, J and v when
 * asked for the variable "L".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Every property below stores its value by name through setVar, so the property name and the
    /// string key must stay identical.
    /// </summary>
    public class zenlelixCalcCaditoiaBoccaDiLupo : zenlelixCalcObject
    {
        public const string catCorrente = "B) Corrente";
        public const string catGeometria = "C) Geometria";
        public const string catRisultati = "D) Risultati";

        // costruttori
        public zenlelixCalcCaditoiaBoccaDiLupo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCalcCaditoiaBoccaDiLupo(zenlelixComponent component, int index) : base(component, index) {  }
        public zenlelixCalcCaditoiaBoccaDiLupo(zenlelixComponent component, int index, bool bInit) : base(component, index) {  }
        /// <summary>
        /// The order matters: the base defaults come first, then the copy of the last object of
        /// this type, and the name goes last. The copied name would otherwise collide with the
        /// source object and fail the insert check.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));   // copia tutti i valori dell'ultimo oggetto di questo tipo

            Nome = component.getNextName(zenlelixType(), "");
        }

        // info
        public override string objectName() { return "CalcCaditoiaBoccaDiLupo"; }
        public override int zenlelixType() { return 3256; }
        public override int getIcon(int mode) { return 1227; }

        // check dei dati
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Only insert is checked. A duplicate name is tested before an empty one, and the
            // first failing test returns its message. Other modes always pass.
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
                zenlelixCheck.getTrue();
            }
            return zenlelixCheck.getTrue();
        }

        // esegue azioni
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            // aggiungi il nuovo comando specifico
            if (action == 99)
            {
                return recalc(param3);
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);  // chiama la funzione base dell'oggetto genitore
        }

        // modo con cui inserire le proprietà richiamate nel comando
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 gets a column list, given as property names separated by
            // semicolons. Any other command is returned unchanged.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;b;Q";
                }
            return ac;
        }
        
        /// <summary>
        /// Only "L" is derived here, from the water depth y, the gutter slope J and the approach
        /// velocity v. Any other name returns the incoming value untouched.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
                return libf_Qstrade.calc_L_Bocca(y, J, v);
            return value;
        }

        public override bool recalc(string name)
        {
            // E0 depends only on the grate and gutter widths. Q uses l, y, z and d, so b, J and v
            // do not enter the flow.
            double E0 = libf_Qstrade.calc_Eo_Caditoia(l, b);
            double Q = libf_Qstrade.calc_Q_CaditoiaBdL(l, y, z, d);

            // E0 is stored times 100 so it reads as the percentage promised by its description;
            // for example, 0.85 becomes 85. Q is stored as returned.
            setVar("E0", E0 * 100.0);
            setVar("Q", Q);

            return true;
        }
        #region proprietà pubbliche
        /// <summary>
        /// Each geometric input carries the same pair of SdM units, m and yd.
        /// </summary>
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza cunetta"), Description("Larghezza della cunetta"), Category(catGeometria)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza griglia"), Description("Larghezza della griglia"), Category(catGeometria)]
        public double l
        {
            get { return getVarD("l"); }
            set { setVar("l", value); }
        }
        [DisplayName("Pendenza cunetta"), Description("Pendenza della cunetta"), Category(catGeometria)]
        public double J
        {
            get { return getVarD("J"); }
            set { setVar("J", value); }
        }
        /// <summary>
        /// L is the only input with a custom editor and converter. Its value can come from calc
        /// rather than from typing.
        /// </summary>
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Lunghezza griglia"), Description("Lunghezza della griglia"), Category(catGeometria)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Depressione"), Description("Eventuale depressione\r\nSe non esistente d=0"), Category(catGeometria)]
        public double d
        {
            get { return getVarD("d"); }
            set { setVar("d", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Dislivello"), Description("Dislivello quota di ingresso"), Category(catGeometria)]
        public double z
        {
            get { return getVarD("z"); }
            set { setVar("z", value); }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità corrente"), Description("Velocità di arrivo della corrente nella cunetta"), Category(catCorrente)]
        public double v
        {
            get { return getVarD("v"); }
            set { setVar("v", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico"), Description("Tirante idrico"), Category(catCorrente)]
        public double y
        {
            get { return getVarD("y"); }
            set { setVar("y", value); }
        }
        /// <summary>
        /// E0 is read-only and is set only by recalc, so it is stale until action 99 runs after an
        /// input changes.
        /// </summary>
        [DisplayName("Efficienza parziale"), Description("Efficienza parziale [%]\r\nDipende dal rapporto b/l"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E0 { get { return getVarD("E0"); } }
        /// <summary>
        /// Q is a result here, in litres per second. Unlike the grate inlet class, this class does
        /// not take it as an input.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata defluente nella bocca"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }
        #endregion proprietà pubbliche

    }
}
