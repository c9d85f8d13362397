/*
 * Holds the inputs and results of a grate inlet in a road gutter as named variables, with defaults
 * filled in when an object is created. recalc works out the partial efficiency E0 from the grate
 * and gutter widths. It also works out the total efficiency E from the grate position, length,
 * widths, slope and approach velocity. The captured flow Qc is the incoming Q scaled by E. calc
 * supplies the required grate length L from p, y and v. A nested converter limits Posizione to the
 * two entries of _ListofTipoPosizione.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class zenlelixCalcCaditoiaGriglia : zenlelixCalcObject
    {
        public const string catCorrente = "B) Corrente in arrivo alla cunetta";
        public const string catGeometria = "C) Geometria caditoia a griglia";
        public const string catRisultati = "D) Risultati";

        /// <summary>
        /// Entry 0 is the default position. recalc maps any value containing "trasversale" to the
        /// transverse case, so renaming the second entry without that word would silently select
        /// the flow-direction case.
        /// </summary>
        public static string[] _ListofTipoPosizione = { "in direzione della corrente", "trasversale alla corrente" };

        // costruttori
        public zenlelixCalcCaditoiaGriglia(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCalcCaditoiaGriglia(zenlelixComponent component, int index) : base(component, index) {  }
        public zenlelixCalcCaditoiaGriglia(zenlelixComponent component, int index, bool bInit) : base(component, index) {  }
        public override void setDefault()
        {
            base.setDefault();
            // Base defaults come first, then the copy of the last object of this type, and the
            // name is replaced last. The fallbacks below only fill fields still zero or empty
            // after the copy.
            copyFrom(component.getObject(zenlelixType()));   // copia tutti i valori dell'ultimo oggetto di questo tipo

            Nome = component.getNextName(zenlelixType(), "");

            if (Posizione.Equals("")) setVar("Posizizione",_ListofTipoPosizione[0]);
            // For the first object of this type nothing is copied, so it starts with b = 0.3, l =
            // 0.3 and L = 0.5. A copied nonzero value is kept.
            if (b == 0) setVar("b", 0.3);
            if (l == 0) setVar("l", 0.3);
            if (L == 0) setVar("L", 0.50);
            if (J == 0) setVar("j", 1);
        }

        // info
        public override string objectName() { return "CalcCaditoiaGriglia"; }
        public override int zenlelixType() { return 3255; }
        public override int getIcon(int mode) { return 1226; }

        // check dei dati
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // On insert a duplicate name is rejected first, then an empty one. Any other mode is
            // accepted without checks.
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
            // Command 1 in mode 0 shows the columns Nome, b and Q. Other commands keep whatever
            // columns they carry.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;b;Q";
                }
            return ac;
        }

        /// <summary>
        /// Offers a fixed, exclusive drop-down only for the Posizione property and returns null for
        /// any other property.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new TypeConverter.StandardValuesCollection(zenlelixCalcCaditoiaGriglia._ListofTipoPosizione);
                return null;
            }
        }
        #region proprietà pubbliche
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
        /// <summary>
        /// L can be typed in or produced through the attached editor. calc computes it from p, y
        /// and v.
        /// </summary>
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Lunghezza griglia"), Description("Lunghezza della griglia\r\nCon il pulsante è possibile calcolare la lunghezza necessaria\r\nDipende dal rapporto Ae/A e dalla velocità ed altezza della corrente in arrivo"), Category(catGeometria)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        /// <summary>
        /// p feeds only the length computation in calc. It plays no part in recalc.
        /// </summary>
        [DisplayName("Rapporto Ae/A"), Description("Rapporto area efficace/area totale\r\nPari a n*a/l\r\na=larghezza fessure n=numero di fessure\r\nInfluenza la lunghezza necessaria"), Category(catGeometria)]
        public double p
        {
            get { return getVarD("p"); }
            set { setVar("p", value); }
        }
        [DisplayName("Posizione"), Category(catGeometria)]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // The first list entry is passed to getCheckString as the default value for Posizione.
            get { return getCheckString("Posizione", _ListofTipoPosizione[0]); }
            set { setVar("Posizione", value); }
        }

        [Description("Presenza del marciapiede\r\nSe non esiste il deflusso avviene sui quattro lati della griglia"), Category(catGeometria)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Marciapiede
        {
            get { return getVarB("Marciapiede"); }
            set { setVarB("Marciapiede", value); }
        }
        [DisplayName("Pendenza griglia"), Description("Pendenza della griglia"), Category(catGeometria)]
        public double J
        {
            get { return getVarD("J"); }
            set { setVar("J", value); }
        }
        /// <summary>
        /// Q is the incoming gutter flow in litres per second. recalc never overwrites it and
        /// scales it by E to get Qc.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata della corrente nella cunetta"), Category(catCorrente)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità corrente"), Description("Velocità di arrivo della corrente nella cunetta\r\nInfluenza la lunghezza necessaria"), Category(catCorrente)]
        public double v
        {
            get { return getVarD("v"); }
            set { setVar("v", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico"), Description("Tirante idrico\r\nInfluenza la lunghezza necessaria"), Category(catCorrente)]
        public double y
        {
            get { return getVarD("y"); }
            set { setVar("y", value); }
        }
        /// <summary>
        /// E0 and E are read-only percentages written by recalc. They stay at their last values
        /// until action 99 runs again.
        /// </summary>
        [DisplayName("Efficienza parziale"), Description("Efficienza parziale [%]\r\nDipende dal rapporto b/l"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E0 { get { return getVarD("E0"); } }
        [DisplayName("Efficienza totale"), Description("Efficienza totale [%]\r\nDipende dalla lunghezza della griglia e dalla velocità di arrivo"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E { get { return getVarD("E"); } }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata della caditoia"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc { get { return getVarD("Qc"); } }
        #endregion proprietà pubbliche

        /// <summary>
        /// Position, length, widths, slope and velocity all enter E, while E0 depends only on l and
        /// b.
        /// </summary>
        public override bool recalc(string name)
        {
            double E0 = libf_Qstrade.calc_Eo_Caditoia(l, b);
            libf_Qstrade.grata_posizione pos = libf_Qstrade.grata_posizione.direzione_corrente;
            if (Posizione.Contains("trasversale")) pos = libf_Qstrade.grata_posizione.trasversale_corrente;
            double E = libf_Qstrade.calc_E_Caditoia(pos, L, l, b, J, v);

            setVar("E0", E0 * 100.0);
            setVar("E", E * 100.0);
            // This line reads this.E, the percentage just stored, not the local fraction, hence
            // the division by 100. For example, Q = 20 l/s and E = 0.75 give a stored E of 75, so
            // Qc = 20 * 75 / 100 = 15 l/s. The setVar for "E" must come first.
            setVar("Qc", Q * this.E / 100.0);

            return true;
        }
        /// <summary>
        /// Only "L" is computed, from the area ratio p, the depth y and the velocity v. Other names
        /// return value as passed.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
                return libf_Qstrade.calc_L_Griglia(p, y, v);
            return value;
        }

    }
}
