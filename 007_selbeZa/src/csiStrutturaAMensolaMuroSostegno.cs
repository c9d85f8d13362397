/*
 * Exposes the worst-case results of a cantilever retaining-wall section at height z as read-only
 * properties for a property grid. The properties cover section size and top/bottom reinforcement,
 * then the bending, shear, stress and cracking checks. Each check shows an acting value, a
 * capacity or limit, a factor K and a text outcome. Every getter reads the row through getVarD or
 * getVarS and none has a setter, so the values must be written into the row elsewhere.
 */
using System;

namespace selbeZa
{
    public class csiStrutturaAMensolaMuroSostegno : csiObject
    {
        /// <summary>
        /// Uses index 0 and does not call init. The other two constructors call init unless bInit
        /// is false.
        /// </summary>
        public csiStrutturaAMensolaMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index) : base(component, index)
        { init(); }
        public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        //** COSTANTI DI CATEGORIE
        protected const string catSezione = "C) Caratteristiche sezione a quota z";
        protected const string catSollecitazioni = "S) Sollecitazioni massime";
        protected const string catVerificaFls = "V1) Verifica a flessione più gravosa";
        protected const string catVerificaTaglio = "V2) Verifica a taglio più gravosa";
        protected const string catVerificaTensioni = "V3) Verifica tensionale più gravosa";
        protected const string catVerificaFessurazione = "V4) Verifica a fessurazione più gravosa";

        //** PROPRIETA' **//
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("z")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1)]
        public double z { get { return getVarD("z"); } }

        /// <summary>
        /// B and H are in cm, while z carries m and ft as its two SdM units, the only property here
        /// whose two units differ.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("Base")]
        [System.ComponentModel.Category(catSezione)]
        public double B { get { return getVarD("B"); } }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("Altezza")]
        [System.ComponentModel.Category(catSezione)]
        public double H { get { return getVarD("H"); } }

        /// <summary>
        /// Afinf and Afsup are areas in cmq, shown in the same section group as B and H.
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.Description("Afinf")]
        [System.ComponentModel.Category(catSezione)]
        public double Afinf { get { return getVarD("Afinf"); } }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.Description("Afsup")]
        [System.ComponentModel.Category(catSezione)]
        public double Afsup { get { return getVarD("Afsup"); } }

        //** VERIFICA FLESSIONE **//
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento")]
        [System.ComponentModel.Category(catVerificaFls)]
        public double M { get { return getVarD("M"); } }

        /// <summary>
        /// Mu appears next to M so the grid can compare the bending moment with its capacity. Kfls
        /// and VerificaFls hold the factor and the outcome text.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Mu")]
        [System.ComponentModel.Category(catVerificaFls)]
        public double Mu { get { return getVarD("Mu"); } }

        [System.ComponentModel.DisplayName("K")]
        [System.ComponentModel.Description("K a pressoflessione")]
        [System.ComponentModel.Category(catVerificaFls)]
        public double Kfls { get { return getVarD("Kfls"); } }

        /// <summary>
        /// Each check group has a text outcome named "Verifica" and a factor named "K". DisplayName
        /// keeps the grid label short while the property names stay distinct.
        /// </summary>
        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica")]
        [System.ComponentModel.Category(catVerificaFls)]
        public string VerificaFls { get { return getVarS("VerificaFls"); } }

        //** VERIFICA TAGLIO **//
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("T")]
        [System.ComponentModel.Category(catVerificaTaglio)]
        public double T { get { return getVarD("T"); } }

        /// <summary>
        /// Tu is in kN like T. Kt and VerificaT hold the shear factor and its outcome.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Tu")]
        [System.ComponentModel.Category(catVerificaTaglio)]
        public double Tu { get { return getVarD("Tu"); } }

        [System.ComponentModel.DisplayName("K")]
        [System.ComponentModel.Description("K a taglio")]
        [System.ComponentModel.Category(catVerificaTaglio)]
        public double Kt { get { return getVarD("Kt"); } }

        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica")]
        [System.ComponentModel.Category(catVerificaTaglio)]
        public string VerificaT { get { return getVarS("VerificaT"); } }

        //** VERIFICA TENSIONI **//
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mtens { get { return getVarD("Mtens"); } }

        /// <summary>
        /// SigmaC and SigmaF are in N/mm², unlike the kN and kNm values of the other checks.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.Description("Tensione nel calcestruzzo")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SigmaC { get { return getVarD("SigmaC"); } }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.Description("Tensione nell'acciaio")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SigmaF { get { return getVarD("SigmaF"); } }

        [System.ComponentModel.DisplayName("K")]
        [System.ComponentModel.Description("K min tensionale")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Ktens { get { return getVarD("Ktens"); } }

        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public string VerificaSigma { get { return getVarS("VerificaSigma"); } }

        //** VERIFICA FESSURAZIONE **//
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento di prima fessurazione")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double M1fess { get { return getVarD("M1fess"); } }

        /// <summary>
        /// Wk is in cm, but Wlim is in mm, so the two must be converted to the same unit before
        /// comparing. Wk is the only property here with Decimal(4).
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("Apertura fessura")]
        [Decimal(4)]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wk { get { return getVarD("Wk"); } }

        [System.ComponentModel.DisplayName("K")]
        [System.ComponentModel.Description("Coeff. di sicurezza alla fessurazione")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double Kfess { get { return getVarD("Kfess"); } }

        /// <summary>
        /// VerificaFess closes the cracking group shown in the grid. Wlim follows but is hidden.
        /// </summary>
        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public string VerificaFess { get { return getVarS("VerificaFess"); } }

        //** Valore limite
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double Wlim { get { return getVarD("Wlim"); } }
    }
}
