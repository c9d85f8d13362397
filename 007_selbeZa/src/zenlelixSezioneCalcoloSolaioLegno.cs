/*
 * Represents one calculation point along a timber floor section. It is tied to a parent object of
 * type 579 whose Nome matches this point's Sezione. getSezione resolves that parent, falling back
 * to the component's current type-579 object. checkActionCommand uses the parent's Combinazione to
 * pick the title, column list and mode of the envelope table, and ExecuteAction asks the parent to
 * calculate. The point's position, internal forces and envelope values are kept in the base
 * variable store. draw shows the point as a circle on its own layer, with a different tooltip and
 * x scaling in draw and result modes.
 */
using selbeZa;
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixSezioneCalcoloSolaioLegno : zenlelixObject
    {
        public const string catGenerale = "A) Calcolo";
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// Unlike the other two constructors, this one never calls init. The index constructor
        /// always calls it, and the third calls it only when bInit is true.
        /// </summary>
        public zenlelixSezioneCalcoloSolaioLegno(zenlelixComponent component)
            : base(component)
        {
        }

        public zenlelixSezioneCalcoloSolaioLegno(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public zenlelixSezioneCalcoloSolaioLegno(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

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
            return "SezioneCalcoloSolaioLegno";
        }

        public override string objectListName()
        {
            return "SezioniCalcoloSolaiLegno";
        }

        public override int zenlelixType()
        {
            return 626;
        }

        public override int getIcon(int mode)
        {
            return 181;
        }

        public override int zenlelixParent()
        {
            return 579;
        }

        /// <summary>
        /// Pairs this object's Sezione field with the parent's Nome field. getSezione uses the same
        /// pair for its lookup.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        public zenlelixSezioneSolaio getSezione()
        {
            // Looks up the parent by name first. When no type-579 object has a Nome equal to
            // Sezione, for example because the name is empty or stale, the component's current
            // object of that type is used instead, and callers still test the result for null.
            zenlelixSezioneSolaio objMat = (zenlelixSezioneSolaio)component.getObject(579, "Nome", Sezione);
            if (!object.Equals(objMat, null))
                return objMat;
            else
                return (zenlelixSezioneSolaio)component.getCurrentObject2(579);
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 is adjusted. Any other command, or a command 1 with no section found,
            // returns ac unchanged.
            if (ac.cmd == 1)
            {
                zenlelixSezioneSolaio sez = getSezione();
                if (!object.Equals(sez, null))
                {
                    // Only the two SLU combinations produce mode 1, whose columns include the
                    // translated and ultimate moments. Every other combination falls into the SLE
                    // branch.
                    if (sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLU_STR ||
                        sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLU_STR_A2)
                    {
                        if (sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLU_STR)
                            ac.title = "Inviluppo SLU-U";
                        else if (sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLU_STR_A2)
                            ac.title = "Inviluppo SLU-Us";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else
                    {
                        // A combination outside the three listed here keeps the incoming title,
                        // but it still gets the SLE columns and mode 2.
                        if (sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLE_NV_QP)
                            ac.title = "Inviluppo SLE-Qp";
                        else if (sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLE_NV_F)
                            ac.title = "Inviluppo SLE-F";
                        else if (sez.Combinazione == (int)EN1995_zenlelixTipoCombinazione.SLE_NV_R)
                            ac.title = "Inviluppo SLE-R";

                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;
                    }
                }
            }
            return ac;
        }
        public override bool ExecuteAction(object zenlelixViewOptionObject)
        {
            // The calculation runs on the parent section, not on this point.
            zenlelixSezioneSolaio sez = getSezione();
            if (!object.Equals(sez, null))
                sez.calculate();
            // Returns true even when no section is found and nothing is calculated.
            return true;
        }
        /// <summary>
        /// Hidden from the property grid. RefKey links it to the section's Nome, the same key used
        /// by getSezione.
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
                return getVarS("Sezione");
            }
            set
            {
                setVar("Sezione", value);
            }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category(catCalcolo)]
        [Position(2, -1)]
        public double Progressiva
        {
            get
            {
                return getVarD("Progressiva");
            }
            set
            {
                setVar("Progressiva", value);
            }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catCalcolo)]
        public int Tratto
        {
            get
            {
                return getVarI("Tratto");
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
                return getVarD("Ascissa");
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
                return getVarI("Posizione");
            }
            set
            {
                setVar("Posizione", value);
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Momento
        {
            get
            {
                return getVarD("Momento");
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
                return getVarD("Taglio");
            }
            set
            {
                setVar("Taglio", value);
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo inferiore")]
        [Category(catInviluppo)]
        public double InvInf
        {
            get
            {
                return getVarD("InvInf");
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
                return getVarD("MuInf");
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
                return getVarD("InvSup");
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
                return getVarD("MuSup");
            }
            set
            {
                setVar("MuSup", value);
            }
        }
        public override void draw(zenlelixDrawMode mode)
        {
            component.getDrawObject(mode.view);
            // The layer is created before it is selected, and the previously active layer name is
            // kept so it can be restored at the end.
            mode.view.addLayer(getLayerName(mode), zenlelixColor.byLayer, 0, true);
            String oldLayer = mode.view.changeLayer(getLayerName(mode));
            if (mode.drawmode == (int)zenlelixDrawingMode.DrawMode)
            {
                mode.view.setLink(zenlelixType(), this.ID);
                mode.view.setTooltip("X=" + Progressiva.ToString("0.##"));
                // Draw mode places the circle at Progressiva unchanged. Result mode below
                // multiplies it by 100, so Progressiva 2.5 is drawn at x 250.
                mode.cadView().addCircle(Progressiva, 0, 1);
            }
            else if (mode.drawmode == (int)zenlelixDrawingMode.ResultMode && mode.bShowChildreen)
            {
                // Result mode draws only when bShowChildreen is set. Its tooltip adds Ascissa,
                // Momento and Taglio, each to two decimals.
                mode.view.setLink(zenlelixType(), this.ID);
                mode.view.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + ExtStrings.ToString(Momento, 2) + " T=" + ExtStrings.ToString(Taglio, 2));
                mode.cadView().addCircle(Progressiva * 100, 0, 1);
            }
            // Restores the previous layer so that later drawing does not land on this point's
            // layer.
            mode.view.changeLayer(oldLayer);
        }
    }
}
