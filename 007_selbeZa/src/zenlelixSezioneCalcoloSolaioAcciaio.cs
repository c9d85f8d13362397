/*
 * Represents one calculation point along a slab section, reading and writing each property through
 * the base getVar/setVar store under its own name. It links to a parent zenlelixSezioneSolaio
 * through the Sezione field, which holds the parent's Nome. getSezione resolves that parent, and
 * both checkActionCommand and ExecuteAction use it. checkActionCommand fits a run-and-show command
 * to the parent's Combinazione. ExecuteAction asks the parent to recalculate. draw places a marker
 * for the point at Progressiva.
 */
using System;
using System.ComponentModel;
namespace selbeZa
{
    public class zenlelixSezioneCalcoloSolaioAcciaio : zenlelixObject
    {
        #region Categories
        /// <summary>
        /// catGenerale and catCalcolo share the same text after the letter prefix, so only the
        /// prefix tells the two categories apart.
        /// </summary>
        public const string catGenerale = "A) Calcolo";
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";
        #endregion
        #region Constructor

        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public zenlelixSezioneCalcoloSolaioAcciaio(zenlelixComponent component) : base(component) { }
        public zenlelixSezioneCalcoloSolaioAcciaio(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();

        }

        /// <summary>
        /// With bInit false the object is built exactly as by the first constructor, without init.
        /// </summary>
        public zenlelixSezioneCalcoloSolaioAcciaio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Both overrides only forward to the base, so this type adds no defaults or initialisation
        /// of its own.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SezioneCalcoloSolaioAcciaio";
        }

        public override string objectListName()
        {
            return "SezioniCalcoloSolaiAcciaio";
        }

        public override int zenlelixType()
        {
            return 627;
        }
        public override int getIcon(int mode)
        {
            return 181;
        }

        public override int zenlelixParent()
        {
            return 439;
        }

        /// <summary>
        /// Pairs this object's Sezione field with the parent's Nome, matching the RefKey attribute
        /// on Sezione.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        /// <summary>
        /// Looks up the object of type 595 whose Nome equals Sezione. If none is found it falls
        /// back to the current object of that type, which may also be null, so callers check the
        /// result.
        /// </summary>
        public zenlelixSezioneSolaio getSezione()
        {
            zenlelixSezioneSolaio ret = (zenlelixSezioneSolaio)(this.component.getObject(595, "Nome", this.Sezione));
            if (!object.Equals(ret, null))
                return ret;
            else
                return (zenlelixSezioneSolaio)(this.component.getCurrentObject2(595));
        }
        /// <summary>
        /// Only cmdRunAndShow is adjusted. Any other command, or a missing parent section, returns
        /// ac unchanged.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)zenlelixActionCommandMode.cmdRunAndShow)
            {
                zenlelixSezioneSolaio ret = getSezione();
                if (!object.Equals(ret, null))
                {
                    // The two SLU combinations get ultimate-moment columns and object mode. Every
                    // other value takes the else branch, which always sets columns and mode but
                    // changes the title only for the three SLE values.
                    if (ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.slu_u || ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.slu_us)
                    {
                        if (ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.slu_u)
                            ac.title = "Inviluppo SLU-U";
                        else if (ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.slu_us)
                            ac.title = "Inviluppo SLU-Us";

                        // Column names are separated by semicolons; Tratto, Ascissa, InvInf,
                        // MuInf, InvSup and MuSup match properties of this class.
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = (int)zenlelixActionCommandMode.zenlelixCmdObject;

                    }
                    else
                    {
                        if (ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.sle_qp)
                            ac.title = "Inviluppo SLE-Qp";
                        else if (ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.sle_f)
                            ac.title = "Inviluppo SLE-F";
                        else if (ret.Combinazione == (int)zenlelixSezioneSolaio.combinazione.sle_r)
                            ac.title = "Inviluppo SLE-R";
                        // The SLE table swaps the MomTrasl and Mu columns for TMax and uses the
                        // object-and-combination mode.
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = (int)zenlelixActionCommandMode.zenlelixCmdObjectAndCombination;

                    }

                }
            }
            return ac;
        }

        /// <summary>
        /// The argument is ignored, and true is returned even when no parent section is found and
        /// nothing is calculated.
        /// </summary>
        public override bool ExecuteAction(object zenlelixViewOptionObject)
        {
            zenlelixSezioneSolaio ret = getSezione();
            if (!object.Equals(ret, null))
            {
                ret.calculate();
            }
            return true;
        }
        #endregion
        #region Attributes
        /// <summary>
        /// Hidden from the property browser; holds the parent's Nome, which getSezione uses for the
        /// lookup.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Category(catGenerale)]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get
            {
                return (getVarS("Sezione"));
            }
            set
            {
                setVar("Sezione", value);
            }
        }
        /// <summary>
        /// Progressiva is the x coordinate draw uses for the marker and shows in its tooltips.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category(catCalcolo)]
        [Position(2, -1)]
        public double Progressiva
        {
            get
            {
                return (getVarD("Progressiva"));
            }
            set
            {
                setVar("Progressiva", value);
            }
        }
        /// <summary>
        /// Tratto and Ascissa fill the first two columns of both run-and-show tables.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catCalcolo)]
        public int Tratto
        {
            get
            {
                return (getVarI("Tratto"));
            }
            set
            {
                setVar("Tratto", value);
            }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa")]
        [Category(catCalcolo)]
        public double Ascissa
        {
            get
            {
                return (getVarD("Ascissa"));
            }
            set
            {
                setVar("Ascissa", value);
            }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Posizione")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public int Posizione
        {
            get
            {
                return (getVarI("Posizione"));
            }
            set
            {
                setVar("Posizione", value);
            }
        }
        /// <summary>
        /// Momento and Taglio are shown as M and T in the parameter-view tooltip.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Momento
        {
            get
            {
                return (getVarD("Momento"));
            }
            set
            {
                setVar("Momento", value);
            }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Taglio
        {
            get
            {
                return (getVarD("Taglio"));
            }
            set
            {
                setVar("Taglio", value);
            }
        }
        /// <summary>
        /// The SLE table shows only InvInf and InvSup; the SLU table also shows MuInf and MuSup.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo inferiore")]
        [Category(catInviluppo)]
        public double InvInf
        {
            get
            {
                return (getVarD("InvInf"));
            }
            set
            {
                setVar("InvInf", value);
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo inferiore")]
        [Category(catInviluppo)]
        public double MuInf
        {
            get
            {
                return (getVarD("MuInf"));
            }
            set
            {
                setVar("MuInf", value);
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo superiore")]
        [Category(catInviluppo)]
        public double InvSup
        {
            get
            {
                return (getVarD("InvSup"));
            }
            set
            {
                setVar("InvSup", value);
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo superiore")]
        [Category(catInviluppo)]
        public double MuSup
        {
            get
            {
                return (getVarD("MuSup"));
            }
            set
            {
                setVar("MuSup", value);
            }
        }




        #endregion

        /// <summary>
        /// Draws on a layer named after objectName and switches back to the previously active layer
        /// at the end, so later drawing does not land on this layer. The BOM mode draws nothing.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            this.component.getDrawObject(mode.view);
            mode.view.addLayer(this.objectName(), zenlelixColor.foreground, 0, true);
            string lay = mode.view.changeLayer(this.objectName());
            if (mode.drawmode == (int)zenlelixDrawMode.zenlelixDrawMode2D)
            {
                mode.view.setLink(this.zenlelixType(), this.ID);
                // The "0.##" format drops trailing zeros, so 2.5 shows as "2.5" and 3 shows as
                // "3".
                mode.view.setTooltip("X=" + Progressiva.ToString("0.##"));
                // The 2D view draws a circle of radius 1 at (Progressiva, 0).
                mode.cadView().addCircle(Progressiva, 0.0, 1);
            }
            else if (mode.drawmode == (int)zenlelixDrawMode.zenlelixDrawModeBOM)
            {
            }
            else if (mode.drawmode == (int)zenlelixDrawMode.zenlelixDrawModeParams)
            {
                // In parameter mode the point is drawn only when child objects are shown.
                if (mode.bShowChildreen)
                {
                    mode.view.setLink(this.zenlelixType(), this.ID);
                    mode.view.setTooltip("X=" + ExtStrings.ToString(this.Progressiva, 2) + "/" + ExtStrings.ToString(this.Ascissa, 2) + " M=" + ExtStrings.ToString(this.Momento, 2) + " T=" + ExtStrings.ToString(this.Taglio, 2));
                    // Here x is scaled by 100, so a Progressiva of 2.5 places the circle at 250.
                    mode.cadView().addCircle(Progressiva * 100, 0.0, 1);
                }
            }
            mode.view.changeLayer(lay);
        }
    }

}
