/*
 * Fills one serviceability check row for a latero-cement floor at span t and abscissa x. fill
 * takes three section results from SolaioLC, stores moments, stresses and crack widths rounded,
 * and compares them with limits from sezStructCA and WlimFessurazione. The result entries are read
 * as quasi-permanent (0), frequent (1) and rare (2), and the same 0 and 1 indices select the
 * crack-width limits. The properties read the stored fields back and are also what the checks at
 * the end of fill compare.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Verifica SLE del solaio in latero-cemento nella luce Tratto all'ascissa x: tensioni nella
    /// combinazione rara (calcestruzzo 0.60·fck, acciaio 0.80·fyk) e quasi permanente
    /// (calcestruzzo 0.45·fck), fessure nelle combinazioni frequente e quasi permanente con i
    /// limiti di WlimFessurazione.
    /// </summary>
    public class csiSezioneVerificaSolaioLCSLE : csiObject
    {
        const string catPosizione = "B) Posizione";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioni = "T) Tensioni e deformazioni";
        const string catVerifica = "V) Verifica";

        public const int ot_type = (int)csiTypes.ot_VerificaSLESolaioLC;
        public csiSezioneVerificaSolaioLCSLE(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLCSLE(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLCSLE(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "SezioneVerificaSolaioLCSLE"; }
        public override string objectListName() { return "SezioniVerificaSolaiLCSLE"; }
        public override int csiType() { return ot_type; }
        public override int getIcon(int mode) { return 1103; }
        public override int csiParent() { return csiSezioneSolaioLC.ot_type; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        /// <summary>
        /// Le tensioni della sezione sono in daN/cm² e si riportano in N/mm² dividendo per 10.
        /// </summary>
        public void fill(SolaioLC solaio, int t, double x)
        {
            // If there are no results, or fewer than three, the row is left untouched.
            verStructCA[] v = solaio.getVerificaSLE(t, x);
            if (v == null || v.Length < 3) return;
            // d comes from getDmFerroSup when isSezSup holds at this position, and from
            // getDmFerroInf otherwise.
            double d = solaio.isSezSup(t, x) ? solaio.getDmFerroSup(t, x) : solaio.getDmFerroInf(t, x);
            setVar("Tratto", t);
            setVar("x", Math.Round(x, 2));
            setVar("M_qp", Math.Round(v[0].getMy(uSdM.kNm), 2));
            setVar("M_freq", Math.Round(v[1].getMy(uSdM.kNm), 2));
            setVar("M_rara", Math.Round(v[2].getMy(uSdM.kNm), 2));
            // Example: 150 from getSigmaC becomes 15 after the division by 10.
            setVar("sigmac_rara", Math.Round(v[2].getSigmaC() / 10.0, 2));
            setVar("sigmaf_rara", Math.Round(v[2].getSigmaF() / 10.0, 2));
            setVar("sigmac_qp", Math.Round(v[0].getSigmaC() / 10.0, 2));
            double wkFreq = 0, wkQp = 0;
            // Crack widths are computed only when d is positive and not NaN. Otherwise both stay
            // 0, and the two crack checks below pass.
            if (!double.IsNaN(d) && d > 0)
            {
                wkFreq = v[1].getWk(d);
                wkQp = v[0].getWk(d);
            }
            // Crack widths keep three decimals, while the other results keep two.
            setVar("wk_freq", Math.Round(wkFreq, 3));
            setVar("wk_qp", Math.Round(wkQp, 3));
            // Argument 1 gives the frequent limit and 0 the quasi-permanent one, matching the
            // order of v.
            setVar("wlim_freq", solaio.WlimFessurazione(1));
            setVar("wlim_qp", solaio.WlimFessurazione(0));
            string s = "";
            // Each check reads a property, which is the rounded value stored above, so every
            // setVar must come first. For example, with fck 25 the rare concrete limit is 15, and
            // a stored 16 adds "sigmac>0.60fck ".
            if (sigmac_rara > 0.60 * sezStructCA.fck) s += "sigmac>0.60fck ";
            if (sigmac_qp > 0.45 * sezStructCA.fck) s += "sigmac_qp>0.45fck ";
            if (sigmaf_rara > 0.80 * sezStructCA.fyk) s += "sigmaf>0.80fyk ";
            if (wk_freq > wlim_freq) s += "wk>wlim ";
            if (wk_qp > wlim_qp) s += "wk_qp>wlim_qp";
            if (s.Equals("")) s = "sezione verificata";
            // Messages accumulate with trailing spaces, and Trim removes the last one before
            // storing.
            setVar("Verifica", s.Trim());
        }

        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }
        [Category(catPosizione), Description("Tratto")]
        public int Tratto { get { return getVarI("Tratto"); } }
        [Category(catPosizione), Description("Ascissa parziale del tratto"), SdM(uSdM.m, uSdM.inch)]
        public double x { get { return getVarD("x"); } }
        [Category(catSollecitazioni), Description("Momento quasi permanente"), SdM(uSdM.kNm, uSdM.kNm)]
        public double M_qp { get { return getVarD("M_qp"); } }
        [Category(catSollecitazioni), Description("Momento frequente"), SdM(uSdM.kNm, uSdM.kNm)]
        public double M_freq { get { return getVarD("M_freq"); } }
        [Category(catSollecitazioni), Description("Momento raro"), SdM(uSdM.kNm, uSdM.kNm)]
        public double M_rara { get { return getVarD("M_rara"); } }
        [Category(catTensioni), Description("Tensione nel calcestruzzo, combinazione rara"), SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmac_rara { get { return getVarD("sigmac_rara"); } }
        [Category(catTensioni), Description("Tensione nell'acciaio, combinazione rara"), SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmaf_rara { get { return getVarD("sigmaf_rara"); } }
        [Category(catTensioni), Description("Tensione nel calcestruzzo, combinazione quasi permanente"), SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmac_qp { get { return getVarD("sigmac_qp"); } }
        [Category(catTensioni), Description("Ampiezza delle fessure, combinazione frequente"), SdM(uSdM.mm, uSdM.mm)]
        public double wk_freq { get { return getVarD("wk_freq"); } }
        [Category(catTensioni), Description("Ampiezza delle fessure, combinazione quasi permanente"), SdM(uSdM.mm, uSdM.mm)]
        public double wk_qp { get { return getVarD("wk_qp"); } }
        [Category(catTensioni), Description("Ampiezza limite, combinazione frequente"), SdM(uSdM.mm, uSdM.mm)]
        public double wlim_freq { get { return getVarD("wlim_freq"); } }
        [Category(catTensioni), Description("Ampiezza limite, combinazione quasi permanente"), SdM(uSdM.mm, uSdM.mm)]
        public double wlim_qp { get { return getVarD("wlim_qp"); } }
        [Category(catVerifica), Description("Esito della verifica")]
        public string Verifica { get { return getVarS("Verifica"); } }
    }
}
