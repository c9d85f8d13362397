/*
 * Models a flow check for a free-surface channel with a rectangular cross-section of base B and
 * height H and roughness K. createSez builds a sezRett from these values. Choosing a typology
 * copies its outline and "Kgs" parameter into B, H and K. Changing B or H stores the value and
 * then calls onChangeGeometria. A recalc for "D" rebuilds the section and reruns the base
 * calculation as a change of h.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Summary description for csiVerIdrUniformePeloLiberoRett.
    /// </summary>
    public class csiVerIdrUniformePeloLiberoRett : csiVerIdrUniformePeloLibero
    {
    
        public csiVerIdrUniformePeloLiberoRett(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index) : base(component, index) { }

        public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index, bool bInit) : base(component, index)
        {}

        public override void setDefault()
        {
            base.setDefault();
        }

        #region csiObject
        public override string objectName() { return "VerIdrUniformePeloLiberoRett"; }

        public override int csiType() { return 3261; }

        public override int getIcon(int mode) { return 1051; }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActionCommand.cmd_SHOW_LISTEDITOR)
            {
                // Modes 0 and 1 list the geometry and flow columns, and mode 2 adds "Q,h".
                if (ac.mode == 0 || ac.mode == 1) ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax";
                else if (ac.mode == 2) ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        #endregion

        #region code gen.
        #endregion

        #region funzionalità tipiche
        public override void createSez()
        {
            // The fourth argument is always 0 for this section.
            sez = new sezRett(Nome, B, H, 0, DefNet.getTipoFormula(Formula), K);
        }

        public override void onChangeTipologia()
        {
            csiTipologia t = component.getTipologia(Tipologia);
            if (!Equals(t, null))
            {
                if (t.Forma2D != null)
                {
                    if (t.Forma2D != null)
                    {
                        // Forma2D.Lunghezza becomes the base and Forma2D.Larghezza the height.
                        setVar("B", t.Forma2D.Lunghezza);
                        setVar("H", t.Forma2D.Larghezza);
                        // These values are written with setVar directly, so the K setter's
                        // checkScabrezza check does not apply to the "Kgs" value.
                        setVar("K", t.getParameter("Kgs"));
                    }
                }
            }
        }
        public override void onChangeScabrezza()
        {
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }

        public override bool recalc(string name)
        {
            // A change of "D" rebuilds the section and sets h to its total height. It then
            // recalculates as if h had changed, so the base class never sees "D" itself.
            if (name.Equals("D"))
            {
                createSez();
                h = sez.getHTot();
                return base.recalc("h");
            }
            return base.recalc(name);
        }
        #endregion

        #region Tabella

        ///B:Base sezione rettangolare:m
        [SdMAttribute(uSdM.m, uSdM.yd)
        , DisplayName("Base"), Description("Base")
        , Category("B) Sezione")
        ]
        public double B
        {
            get { return getVarD("B"); }
            set
            {
                // The value is stored before onChangeGeometria runs, so that code reads the new
                // base.
                setVar("B", value);
                onChangeGeometria();
            }
        }

        ///H:Altezza sezione rettangolare:m
        [SdMAttribute(uSdM.m, uSdM.yd)
        , DisplayName("Altezza"), Description("Altezza")
        , Category("B) Sezione")
        ]
        public double H
        {
            get { return getVarD("H"); }
            set
            {
                setVar("H", value);
                onChangeGeometria();
            }
        }

        ///str:Scabrezza:K
        [DisplayName("Scabrezza"), Description("Coefficiente di scabrezza")
        , Category("C) Tratto")
        ]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                // An empty result from checkScabrezza accepts the value. Any message is shown, and
                // the old K is kept.
                string ret = DefNet.checkScabrezza(Formula, value);
                if (!ret.Equals("")) csiActionCommand.ShowMessage(component, this, ret);
                else setVar("K", value);
            }
        }

        #endregion

        #region Drawing calculations

        ///<summary> draw</summary>
        ///
        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        #endregion
    }

}
