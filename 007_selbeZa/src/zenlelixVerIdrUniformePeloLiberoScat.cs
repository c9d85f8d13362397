/*
 * Models a flow check for a free-surface box channel. It extends the rectangular channel with a
 * bottom type chosen from a fixed list, a bottom radius Rf, a bottom slope If and a separate
 * bottom roughness Kf. createSez passes all of these to sezScat. Changing the roughness formula
 * resets both K and Kf to the formula's default. Changing Rf or If runs onChangeGeometria, like
 * changing B or H.
 */
using System;
using System.ComponentModel;

namespace selbeZa {
    public class zenlelixVerIdrUniformePeloLiberoScat : zenlelixVerIdrUniformePeloLiberoRett {
        public zenlelixVerIdrUniformePeloLiberoScat(zenlelixComponent component) : base(component, 0) { }

        public zenlelixVerIdrUniformePeloLiberoScat(zenlelixComponent component, int index) : base(component, index) { }

        public zenlelixVerIdrUniformePeloLiberoScat(zenlelixComponent component, int index, bool bInit) : base(component, index) {
        }

        public override void setDefault() {
            base.setDefault();
            // The default value of h is 0.5, overriding the inherited defaults.
            h = 0.5;
        }

        #region zenlelixObject
        public override string objectName() { return "VerIdrUniformePeloLiberoScat"; }

        public override int zenlelixType() { return 3263; }

        public override int getIcon(int mode) { return 1294; }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            // When the command equals ac.Add, the columns include Fondello. Mode 2 also adds
            // "Q,h".
            if (ac.cmd == ac.Add) {
                if (ac.mode == 0 || ac.mode == 1) ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax";
                else if (ac.mode == 2) ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        #endregion

        #region code gen.
        #endregion

        #region funzionalità tipiche
        public override void createSez() {
            // ExtStrings.indexOf returns the bottom type's position in the list, and subtracting
            // one gives the index passed to sezScat.
            int index = ExtStrings.indexOf(TipoFondello, _ListofTipoFondello) - 1;
            sez = new sezScat("Sez", index, B, H, If, Rf, DefNet.getTipoFormula(Formula), K, Kf);
        }

        public override void onChangeTipologia() {
            base.onChangeTipologia();
        }
        public override void onChangeScabrezza() {
            // The base call resets K, and the bottom roughness Kf gets the same default.
            base.onChangeScabrezza();
            setVar("Kf", DefNet.getDefaultScabrezza(Formula));
        }

        public override bool recalc(string name) {
            return base.recalc(name);
        }
        #endregion

        #region Tabella

        /// <summary>
        /// The fixed bottom types. The first entry is the default that the TipoFondello getter
        /// uses.
        /// </summary>
        static string[] _ListofTipoFondello = new string[] { "senza fondello", "fondello laterale", "fondello centrale" };
        /// <summary>
        /// Makes the property grid show the bottom types as a closed drop-down list, so only those
        /// strings can be picked there.
        /// </summary>
        public class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                // The list is offered only for the TipoFondello property; any other property gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("TipoFondello")) return new StandardValuesCollection(_ListofTipoFondello);
                return null;
            }
        }

        [DisplayName("Fondello"), Category("B) Sezione")
        , TypeConverterAttribute(typeof(objStringConverter))
        ]
        public string TipoFondello
        {
            // The first list entry is passed as the default value to getCheckString.
            get { return getCheckString("TipoFondello", _ListofTipoFondello[0]); }
            set { setVar("TipoFondello", value); }
        }

        ///Rf:raggio fondello:m
        [SdMAttribute(uSdM.m, uSdM.yd)
        , DisplayName("Raggio fondello"), Description("Raggio del fondello")
        , Category("B) Sezione")
        ]
        public double Rf
        {
            get { return getVarD("Rf"); }
            set {
                // The radius is stored before onChangeGeometria runs, so that code sees the new
                // value.
                setVar("Rf", value);
                onChangeGeometria();
            }
        }

        [DisplayName("Pendenza fondo")
        , Description("Pendenza fondo dello scatolare [m/m]")
        , Category("B) Sezione")
        ]
        public double If
        {
            get { return getVarD("If"); }
            set { 
                setVar("If", value);
                onChangeGeometria();
            }
        }

        ///str:Scabrezza fondello:Kf
        [DisplayName("Scabrezza fondello"), Description("Coefficiente di scabrezza del fondello")
        , Category("B) Sezione")
        ]
        public double Kf
        {
            get { return getVarD("Kf"); }
            set
            {
                // Same rule as K: a non-empty message from checkScabrezza is shown, and Kf keeps
                // its old value.
                string ret = DefNet.checkScabrezza(Formula, value);
                if (!ret.Equals("")) zenlelixActionCommand.ShowMessage(component, this, ret);
                else setVar("Kf", value);
            }
        }

        #endregion

        #region Drawing calculations

        ///<summary> draw</summary>
        ///
        public override void draw(zenlelixDrawMode mode)
        {
            base.draw(mode);
        }
        #endregion
    }

}
