/*
 * Converts an angle typed as text into four units: radians, centesimal degrees, decimal degrees,
 * and degrees-minutes-seconds text. Each result is stored in its own property. Tipo says how
 * Valore is to be read, and setting Tipo also resets Valore to a zero written in that unit's
 * format. recalc is reached through ExecuteAction with action 99. It parses Valore and fills
 * Radianti, Centesimali, Sessadecimali and Sessagesimali, deriving every result from decimal
 * degrees. objStringConverter limits Tipo to the four names in _ListofTipoInput.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcConversioniAngoli : csiObject
    {
        /// <summary>
        /// Resets Valore to match the newly chosen unit. The three numeric units get "0", and
        /// degrees-minutes-seconds gets 0°0'0" with its °, ' and " markers in the order recalc
        /// requires. Any other Tipo leaves Valore unchanged.
        /// </summary>
        private void onChangeTipo()
        {
            switch (Tipo)
            {
                case "Radianti":
                case "Centesimali":
                case "Sessadecimali":
                    Valore = "0";
                    break;
                case "Sessagesimali":
                    Valore = "0°0'0\"";
                    break;
            }
        }
        /// <summary>
        /// Splits a decimal-degree angle into degree, minute and second parts, joined with °, ' and
        /// " markers. Degrees and minutes are truncated toward zero, and seconds keep the remaining
        /// fraction. For example, 12.51 gives 12, 30 and about 36, with floating-point rounding.
        /// For a negative angle the nonzero parts all carry the minus sign, because Math.Truncate
        /// rounds toward zero.
        /// </summary>
        public string Sessagesimali2Sessadecimali(double angle)
        {
            double dgr = Math.Truncate(angle);
            double min = Math.Truncate(((angle - dgr) * 60.0));
            double sec = ((angle - dgr) * 60.0 - min) * 60.0;
            return ExtConvert.ToString(dgr) + "°" + ExtConvert.ToString(min) + "'" + ExtConvert.ToString(sec) + "\"";
        }
        public override bool recalc(string name)
        {
            double v;
            // A Valore that parses as a number is read in the unit named by Tipo. If Tipo is
            // "Sessagesimali" at this point, no inner branch matches and all results keep their
            // previous values.
            if (double.TryParse(Valore, out v)) // input v è un double
            {
                if (Tipo.Equals("Radianti"))
                {
                    this.Radianti = v;
                    // Radians to decimal degrees: π/2 gives 90, then 90 × 10 / 9 gives 100
                    // centesimal degrees, and the text form has parts 90, 0 and 0.
                    this.Sessadecimali = v / Math.PI * 180.0;
                    this.Centesimali = this.Sessadecimali * 10.0 / 9.0;
                    this.Sessagesimali = Sessagesimali2Sessadecimali(this.Sessadecimali);
                }
                else if (Tipo.Equals("Centesimali"))
                {
                    this.Centesimali = v;
                    // 200 centesimal units equal 180 degrees, so an input of 100 gives 90 decimal
                    // degrees and then π/2 radians.
                    this.Sessadecimali = v * 180.0 / 200.0;
                    this.Radianti = this.Sessadecimali * Math.PI / 180.0;
                    this.Sessagesimali = Sessagesimali2Sessadecimali(this.Sessadecimali);
                }
                else if (Tipo.Equals("Sessadecimali"))
                {
                    this.Radianti = v * Math.PI / 180.0;
                    this.Sessadecimali = v;
                    this.Centesimali = this.Sessadecimali * 10.0 / 9.0;
                    this.Sessagesimali = Sessagesimali2Sessadecimali(this.Sessadecimali);
                }
            }
            else if (Tipo.Equals("Sessagesimali"))
            {
                int idx1 = Valore.IndexOf('°');
                int idx2 = Valore.IndexOf('\'');
                int idx3 = Valore.IndexOf('"');
                if (idx3 > idx2 && idx2 > idx1) // formato definito
                {
                    double dgr = Convert.ToDouble(Valore.Substring(0, idx1));
                    double min = Convert.ToDouble(Valore.Substring(idx1 + 1, idx2 - idx1 - 1));
                    double sec = Convert.ToDouble(Valore.Substring(idx2 + 1, idx3 - idx2 - 1));
                    // For 12°30'36": 36/60 = 0.6, plus 30 gives 30.6, divided by 60 gives 0.51,
                    // plus 12 gives 12.51 decimal degrees. The input text itself is kept as the
                    // Sessagesimali result.
                    this.Sessadecimali = ((sec / 60 + min) / 60 + dgr);
                    this.Radianti = this.Sessadecimali * Math.PI / 180.0;
                    this.Centesimali = this.Sessadecimali * 10.0 / 9.0;
                    this.Sessagesimali = Valore;
                }
            }
            else
            {
                // Reached when Valore is not a number and Tipo is one of the numeric units; every
                // result is cleared.
                this.Radianti = 0;
                this.Sessadecimali = 0;
                this.Centesimali = 0;
                this.Sessagesimali = "";
            }
            // Returns true in every case, including when nothing was computed.
            return true;
        }

        #region gestione modificatore 'catConversione'.
        [DisplayName("Tipo"), Description("Tipo di conversione")]
        [Category("A) Input"), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Tipo
        {
            // Passes the first list entry, "Radianti", as the default argument of getCheckString.
            get { return getCheckString(csiT.Tipo, _ListofTipoInput[0]); }
            set
            {
                setVar(csiT.Tipo, value);
                // Runs after the new Tipo is stored so that Valore is reset in the new format.
                // Results are not recomputed here.
                onChangeTipo();
            }
        }
        [Description("Valore"), Category("A) Input")]
        public string Valore
        {
            get { return getVarS(csiT.Valore); }
            set { setVar(csiT.Valore, value); }
        }
        [Description("Radianti"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Radianti
        {
            get { return getVarD(csiT.Radianti); }
            set { setVar(csiT.Radianti, value); }
        }
        [Description("Centesimali"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Centesimali
        {
            get { return getVarD(csiT.Centesimali); }
            set { setVar(csiT.Centesimali, value); }
        }
        [Description("Sessadecimali"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Sessadecimali
        {
            get { return getVarD(csiT.Sessadecimali); }
            set { setVar(csiT.Sessadecimali, value); }
        }
        [Description("Sessagesimali"), Category(catRisultati)]
        public string Sessagesimali
        {
            get { return getVarS(csiT.Sessagesimali); }
            set { setVar(csiT.Sessagesimali, value); }
        }
        #endregion

        #region metodi indispensabili
        public override int csiType()
        {
            return 3318;
        }
        public override int getIcon(int mode)
        {
            return 1306;
        }
        #endregion
        public csiCalcConversioniAngoli(csiComponent component) : base(component, 0) { }
        public csiCalcConversioniAngoli(csiComponent component, int index) : base(component, index) { }
        public csiCalcConversioniAngoli(csiComponent component, int index, bool bInit) : base(component, index) { }
        #region Metodi obbligatori

        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "CalcConversioniAngoli";
        }
        public override bool isSingle()
        {
            return true;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd;
            cmd = component.getCommandKey(getCommands(), action);
            // Action 99 recomputes all results, passing param3 as the name, which recalc does not
            // read. All other actions go to the base class.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        private const string catInput = "A) Input";
        private const string catRisultati = "B) Risultati";
        #endregion
        #region liste tipo oggetto
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Offers the four unit names only for the Tipo property. Because
            /// GetStandardValuesExclusive returns true, the editor keeps entry to that list.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == csiT.Tipo)
                    return new StandardValuesCollection(_ListofTipoInput);
                else
                    return null;
            }
        }

        static string[] _ListofTipoInput = new string[]{ "Radianti","Centesimali", "Sessadecimali","Sessagesimali" };
        #endregion
    }

}
