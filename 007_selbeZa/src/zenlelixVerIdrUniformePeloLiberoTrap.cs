/*
 * Models a flow check for a free-surface channel with a trapezoidal cross-section. It extends the
 * rectangular channel with the side slope Scarpa. createSez builds a sezTrap from B, H, Scarpa,
 * the formula type and K. Choosing a typology first runs the rectangular copy of B, H and K, then
 * also takes Scarpa from the outline's slope.
 */
using System.ComponentModel;

namespace selbeZa {
    public class zenlelixVerIdrUniformePeloLiberoTrap : zenlelixVerIdrUniformePeloLiberoRett {
        
        public zenlelixVerIdrUniformePeloLiberoTrap(zenlelixComponent component) : base(component, 0) { }

        public zenlelixVerIdrUniformePeloLiberoTrap(zenlelixComponent component, int index) : base(component, index) { }

        public zenlelixVerIdrUniformePeloLiberoTrap(zenlelixComponent component, int index, bool bInit) : base(component, index) {
        }

        public override void setDefault() {
            base.setDefault();
        }

        #region zenlelixObject
        public override string objectName() { return "VerIdrUniformePeloLiberoTrap"; }

        public override int zenlelixType() { return 3262; }

        public override int getIcon(int mode) { return 82; }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            if (ac.cmd == ac.Add) {
                // Adds a Scarpa column to the rectangular columns, and mode 2 also adds "Q,h".
                if (ac.mode == 0 || ac.mode == 1) ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax";
                else if (ac.mode == 2) ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        #endregion

        #region code gen.
        #endregion

        #region funzionalità tipiche
        public override void createSez() {
            sez = new sezTrap("Sez", B, H, Scarpa, DefNet.getTipoFormula(Formula), K);
        }

        public override void onChangeTipologia() {
            // The base call runs first, so B, H and K are filled from the typology before Scarpa
            // is.
            base.onChangeTipologia();
            zenlelixTipologia t = component.getTipologia(Tipologia);
            if (t != null) {
                if (t.Forma2D != null) {
                    // The slope comes from the typology outline's getPendenza and is written with
                    // setVar directly, without going through the Scarpa setter.
                    setVar("Scarpa", t.Forma2D.getPendenza());
                }
            }
        }
        #endregion

        #region Tabella
        [DisplayName("Scarpa"), Description("Tangente dell'angolo della sponda con la verticale [m/m]")
        , Category("B) Sezione")
        ]
        public double Scarpa
        {
            get { return getVarD("Scarpa"); }
            set { setVar("Scarpa", value);}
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
