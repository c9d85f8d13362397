/*
 * Stores the ultimate-limit-state check of one timber floor section at a given stretch and
 * abscissa, and draws it as a marker. fill is the only method here that writes values. It asks the
 * floor model for the check at (t, x) and reads material data from the parent section. It stores
 * rounded geometry, actions, stresses, design strengths and a verdict string through setVar, and
 * writes the material factor to the project object. The read-only properties read those stored
 * variables back, so they show nothing computed until fill has run.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using d2ActionLibrary;
using edsLibraryYaLi;
using csiUtils;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLegnoSLU : csiObject
    {
        /// <summary>
        /// The letter prefixes keep these property-grid categories in this order when the grid
        /// sorts them by name.
        /// </summary>
        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";

        /// <summary>
        /// Unlike the other two overloads, this one never calls init.
        /// </summary>
        public csiSezioneVerificaSolaioLegnoSLU(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLegnoSLU(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets the caller skip init while still registering the object at the given index.
        /// </summary>
        public csiSezioneVerificaSolaioLegnoSLU(csiComponent component, int index, bool bInit) : base(component, index)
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
            return "SezioneVerificaSolaioLegnoSLU";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLegnoSLU";
        }
        public override int csiType()
        {
            return 636;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }
        public override int csiParent()
        {
            return 579;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        #region SMETHODS
        /// <summary>
        /// Looks up the parent section whose Nome equals this object's Sezione key. If nothing
        /// matches, it falls back to the current object of the same parent type, so it can return a
        /// section other than the named one.
        /// </summary>
        public csiSezioneSolaioLegno getSezione()
        {
            csiSezioneSolaioLegno res = (csiSezioneSolaioLegno)component.getObject(579, "Nome", Sezione);
            if (!Object.Equals(res, null)) return res;
            return (csiSezioneSolaioLegno)component.getCurrentObject2(579);
        }
        public csiProgettoSolaioLegno getProgetto()
        {
            return (csiProgettoSolaioLegno)component.getObject(3207, 1);
        }
        /// <summary>
        /// Computes and stores the check for stretch t at abscissa x. Nothing is written unless the
        /// floor model, the section and the project all return non-null.
        /// </summary>
        public void fill(SolaioInLegno solaio, int t, double x)
        {
            csiSezioneSolaioLegno sezione = getSezione();

            verStruct r = solaio.getVerificaSLU(t, x);

            csiProgettoSolaioLegno progetto = getProgetto();

            if (r != null && sezione != null && progetto != null)
            {
                // Each value below is rounded before storing, so later steps that read the
                // properties work on the rounded numbers.
                setVar("Tratto", t);
                // Worked example: x = 1.2345 is stored as 1.23.
                setVar("x", Math.Round(x, 2));
                setVar("Base", Math.Round(((sezStructRett)r.sez).B, 2));
                setVar("H", Math.Round(((sezStructRett)r.sez).H, 2));
                setVar("Q", Math.Round(solaio.getQ(t), 2));
                setVar("M", Math.Round(r.My, 2));
                setVar("T", Math.Round(r.T, 2));
                // M and T are read back from the variables stored just above, so these two lines
                // must stay after the M and T setVar calls. The cast throws if r.sez is not a
                // sezStructRett.
                setVar("sigma", Math.Round(((sezStructRett)r.sez).getSigmaMax(M), 4));
                setVar("tau", Math.Round(((sezStructRett)r.sez).getTauMax(T, sezione.Kcr), 4));

                // Kmod must be stored first, because the fmd and fvd lines read it back through
                // the Kmod property.
                setVar("Kmod", sezione.getKmod());
                // Only the first entry of the material factor array is used for both strengths.
                double gammaMatSLU = sezione.getGammaMatSLU()[0];
                double fmk = getSezione().fmk_tp;
                // Worked example: Kmod = 0.8, fmk = 24 and gammaMatSLU = 1.5 give fmd = 0.8*24/1.5
                // = 12.8.
                setVar("fmd", Math.Round(Kmod * fmk / gammaMatSLU, 4));
                double fvk = getSezione().fvk_tp;
                setVar("fvd", Math.Round(Kmod * fvk / gammaMatSLU, 4));

                // The failures are concatenated. Both failing gives "sigma>fmd tau>fvd", and only
                // shear failing gives " tau>fvd" with a leading space. When neither fails, the
                // text is replaced by "sezione verificata".
                string sVerifica = "";
                if (sigma > fmd) sVerifica += "sigma>fmd";
                if (tau > fvd) sVerifica += " tau>fvd";
                if (sVerifica.Equals("")) sVerifica = "sezione verificata";
                setVar("Verifica", sVerifica);

                // The factor used here is also stored on the shared project object, overwriting
                // whatever the previous fill call put there.
                progetto.setVar("gammaMat", gammaMatSLU);
            }
        }
        #endregion

        #region INPUT OUTPUT
        /// <summary>
        /// Hidden key to the parent section. It matches the "Sezione"/"Nome" pair returned by
        /// csiParentRelation.
        /// </summary>
        [Browsable(false), Description("Sezione"), PositionAttribute(1, -1), TypeConverter(typeof(objStringConverter)), RefKeyAttribute(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
        }
        [SdM(uSdM.m, uSdM.inch), Description("Tratto"), Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
        }
        [SdM(uSdM.m, uSdM.inch), Description("Ascissa parziale del tratto"), Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
        }
        [SdM(uSdM.cm, uSdM.inch), Description("Base della sezione di verifica"), Category(catSezione)]
        public double Base
        {
            get { return getVarD("Base"); }
        }
        [SdM(uSdM.cm, uSdM.inch), Description("Altezza totale della sezione di verifica"), Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
        }
        [SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Carico distribuito"), Category(catCarichi)]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [SdM(uSdM.kNm, uSdM.kNm), Description("Momento flettente del calcolo elastico"), Category(catSollecitazioni)]
        public double M
        {
            get { return getVarD("M"); }
        }
        [SdM(uSdM.kN, uSdM.kN), Description("Taglio di calcolo elastico"), Category(catSollecitazioni)]
        public double T
        {
            get { return getVarD("T"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("Sigma"), Description("Sigma in condizione ultima"), Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigma
        {
            get { return getVarD("sigma"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("Tau"), Description("Tau in condizione ultima"), Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tau
        {
            get { return getVarD("tau"); }
        }
        [DisplayName("Kmod"), Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico"), Category(catResistenza)]
        public double Kmod
        {
            get { return getVarD("Kmod"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("fmd"), Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM"), Category(catResistenza)]
        public double fmd
        {
            get { return getVarD("fmd"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("fvd"), Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM"), Category(catResistenza)]
        public double fvd
        {
            get { return getVarD("fvd"); }
        }
        [Description("Verifica sigma<=fmt tau<=fvd"), Category(catVerifica)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion

        #region DISEGNO
        /// <summary>
        /// Draws into this object's own layer, then restores the caller's layer at the end, so
        /// later drawing is not redirected.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject v = component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(getLayerName(mode));
            // Mode 0 marks the point at x with a radius-1 circle. Mode 1 draws nothing. Mode 2
            // draws only when children are shown.
            if (mode.drawmode == 0)
            {
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip("X=" + this.x.ToString("0.##"));
                mode.cadView().addCircle(this.x, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2)
            {
                if (mode.bShowChildreen)
                {
                    mode.view.setLink(csiType(), ID);
                    // The tooltip shows x, M and T to two decimals.
                    mode.view.setTooltip("X=" + ExtStrings.ToString(this.x, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                    // In this mode the abscissa is multiplied by 100 before placing the circle,
                    // whereas mode 0 uses x as stored.
                    mode.cadView().addCircle(this.x * 100, 0, 1);
                }
            }
            mode.view.changeLayer(old_layer);
        }
        #endregion

        /// <summary>
        /// The editor is marked as offering an exclusive list, but GetStandardValues returns null,
        /// so no list entries are provided.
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
                return null;
            }
        }

    }
}
