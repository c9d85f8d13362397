/*
 * Fills a fire-check row for a timber beam. fill finds the parent section through getSezione and
 * asks SolaioInLegno for the reduced-section result at span t and abscissa x. It then stores
 * geometry, actions and stresses rounded, and compares the stresses with kfi times the section's
 * characteristic strengths. getSezione falls back to the current section when no name matches.
 * Because the checks read stored values back through the properties, the order of the setVar calls
 * matters.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Verifica di resistenza al fuoco della trave in legno nella luce Tratto all'ascissa x, sulla
    /// sezione ridotta della carbonizzazione (dchar sulla base, def sull'altezza, in cm).
    /// Resistenze in caso d'incendio: kfi·fk con kfi = 1.25 (legno massiccio), kmod,fi = 1 e
    /// gammaM,fi = 1.
    /// </summary>
    public class csiSezioneVerificaSolaioLegnoFUOCO : csiObject
    {
        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";
        /// <summary>
        /// Multiplies the section's characteristic strengths fmk_tp and fvk_tp to give fmd and fvd.
        /// </summary>
        const double kfi = 1.25;

        public const int ot_type = 593;
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "SezioneVerificaSolaioLegnoFUOCO"; }
        public override string objectListName() { return "SezioniVerificaSolaiLegnoFUOCO"; }
        public override int csiType() { return ot_type; }
        public override int getIcon(int mode) { return 1103; }
        public override int csiParent() { return 579; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        public csiSezioneSolaioLegno getSezione()
        {
            // Sections are searched among objects of type 579, the same type csiParent returns,
            // for one whose Nome equals this row's Sezione.
            csiSezioneSolaioLegno res = (csiSezioneSolaioLegno)component.getObject(579, "Nome", Sezione);
            if (!Object.Equals(res, null)) return res;
            // When no section has that name, the component's current object of type 579 is
            // returned instead.
            return (csiSezioneSolaioLegno)component.getCurrentObject2(579);
        }

        public void fill(SolaioInLegno solaio, int t, double x, double dchar, double def)
        {
            csiSezioneSolaioLegno sezione = getSezione();
            verStruct r = solaio.getVerificaFUOCO(t, x, dchar, def);
            // Without a result or a section, fill returns early and the row keeps its previous
            // values.
            if (r == null || sezione == null) return;
            // The section is cast to sezStructRett, so any other section type throws
            // InvalidCastException here.
            sezStructRett sez = (sezStructRett)r.sez;
            setVar("Tratto", t);
            setVar("x", Math.Round(x, 2));
            setVar("Base", Math.Round(sez.B, 2));
            setVar("H", Math.Round(sez.H, 2));
            setVar("M", Math.Round(r.My, 2));
            setVar("T", Math.Round(r.T, 2));
            // getSigmaMax and getTauMax receive the properties M and T, which are the values
            // rounded and stored just above, so those setVar calls must come first. tau also uses
            // the Kcr of the parent section.
            setVar("sigma", Math.Round(sez.getSigmaMax(M), 4));
            setVar("tau", Math.Round(sez.getTauMax(T, sezione.Kcr), 4));
            // Example: fmk_tp 24 gives fmd = 1.25 × 24 = 30.
            setVar("fmd", Math.Round(kfi * sezione.fmk_tp, 4));
            setVar("fvd", Math.Round(kfi * sezione.fvk_tp, 4));
            string s = "";
            // Failures are joined without trimming, so a shear-only failure is stored as "
            // tau>fvd" with a leading space.
            if (sigma > fmd) s += "sigma>fmd";
            if (tau > fvd) s += " tau>fvd";
            if (s.Equals("")) s = "sezione verificata";
            setVar("Verifica", s);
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
        [Category(catSezione), Description("Base della sezione ridotta"), SdM(uSdM.cm, uSdM.inch)]
        public double Base { get { return getVarD("Base"); } }
        [Category(catSezione), Description("Altezza della sezione ridotta"), SdM(uSdM.cm, uSdM.inch)]
        public double H { get { return getVarD("H"); } }
        [Category(catSollecitazioni), Description("Momento flettente"), SdM(uSdM.kNm, uSdM.kNm)]
        public double M { get { return getVarD("M"); } }
        [Category(catSollecitazioni), Description("Taglio"), SdM(uSdM.kN, uSdM.kN)]
        public double T { get { return getVarD("T"); } }
        [Category(catResistenza), Description("Tensione normale massima"), SdM(uSdM.N_mmq, uSdM.N_mmq)]
        public double sigma { get { return getVarD("sigma"); } }
        [Category(catResistenza), Description("Tensione tangenziale massima"), SdM(uSdM.N_mmq, uSdM.N_mmq)]
        public double tau { get { return getVarD("tau"); } }
        [Category(catResistenza), Description("Resistenza a flessione in caso d'incendio"), SdM(uSdM.N_mmq, uSdM.N_mmq)]
        public double fmd { get { return getVarD("fmd"); } }
        [Category(catResistenza), Description("Resistenza a taglio in caso d'incendio"), SdM(uSdM.N_mmq, uSdM.N_mmq)]
        public double fvd { get { return getVarD("fvd"); } }
        [Category(catVerifica), Description("Verifica sigma<=fmd tau<=fvd")]
        public string Verifica { get { return getVarS("Verifica"); } }
    }
}
