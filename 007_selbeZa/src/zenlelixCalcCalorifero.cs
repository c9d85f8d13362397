/*
 * Sizes a sectional radiator for one room. The inputs are the room's heat demand and temperature,
 * the radiator type's per-element data, and the inlet and outlet water temperatures. The outputs
 * are the heat output per element, the element count, the total output and length, and a pass/fail
 * text. Every value lives in the base object's named variable store, so each property is a view
 * over one key read with getVarD/getVarS and written with setVar. Choosing a type in find copies
 * its data in through loadParametriTipologia, calc can pull demand and room temperature from a
 * CalcCarichiTermici object, and recalc derives all outputs from the stored inputs.
 */
using System;

namespace selbeZa
{
    public class csiCalcCalorifero : csiCalcObject
    {
        /// <summary>
        /// The letter prefixes make an alphabetical category sort show Ambiente, Calorifero,
        /// Progetto and Calcolo in that order.
        /// </summary>
        public const string catAmbiente = "B) Ambiente";
        public const string catRadiatore = "C) Calorifero";
        public const string catProgetto = "D) Progetto";
        public const string catCalcolo = "E) Calcolo";

        /// <summary>
        /// Unlike the index constructor, this one never runs init, so Ta, Te and Tr keep whatever
        /// the store holds, zero included; the base always gets index 0.
        /// </summary>
        public csiCalcCalorifero(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcCalorifero(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false the defaults are skipped, leaving the stored values untouched.
        /// </summary>
        public csiCalcCalorifero(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Defaults apply only to values still at zero, so a stored room temperature of 0 °C cannot
        /// be told apart from unset and becomes 20. Te and Tr go through their setters, whose
        /// [50;80] range accepts 70 and 60.
        /// </summary>
        public override void init()
        {
            if (Ta == 0) Ta = 20;
            if (Te == 0) Te = 70;
            if (Tr == 0) Tr = 60;
        }
        public override string objectName()
        {
            return "CalcCalorifero";
        }
        public override int csiType()
        {
            return 3287;
        }
        public override int getIcon(int mode)
        {
            return 1130;
        }
        /// <summary>
        /// Q, Qe and Elementi are cleared first so that a failed run leaves zeros rather than stale
        /// results. Example: Te 70, Tr 60 and Ta 20 give Tm 65 and DT 45; with Q50 100 W and n 1.3,
        /// Qe = 100·0.9^1.3 ≈ 87.2 W.
        /// </summary>
        public override bool recalc(string name)
        {
            setVar("Q", 0);
            setVar("Qe", 0);
            setVar("Elementi", 0);
            double Qe = Q50 * Math.Pow(DT / 50, n);
            // A zero Qe, for instance when no type has been loaded and Q50 is still 0, ends the
            // run here with the outputs at zero and false returned.
            if (Qe == 0) return false;
            // Truncating and adding one always yields one element more than the whole quotient,
            // even for exact multiples: 1000/87.2 = 11.47 gives 12, and 1000/100 = 10 gives 11.
            double Elementi = Math.Truncate(Qamb / Qe) + 1;
            setVar("Qe", Math.Round(Qe, 0));
            setVar("Elementi", Elementi);
            // This uses the unrounded local Qe: 87.2·12 = 1046.4 stores Q as 1046, while the
            // stored Qe is 87. Lt then becomes width times count, e.g. 80 mm × 12 = 960 mm.
            setVar("Q", Math.Round(Qe * Elementi, 0));
            setVarD("Lt", B * Elementi);

            string sVerifica = "Soddisfatta";
            // Q is read back from the store here, so the comparison uses the rounded total.
            if (Q < Qamb) sVerifica = "Potenza insufficiente "+Q.ToString("0")+"<"+ Qamb.ToString("0");
            setVarS("Verifica", sVerifica);
            return true;
        }

        /// <summary>
        /// Supplies linked values. For Qamb and Ta it ignores the incoming value and returns the
        /// CalcCarichiTermici object's Qti and Ti, resolved through the component. Every other name
        /// passes its value through unchanged. The name match is exact and case-sensitive.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qamb")) return csiParser.resolveD(component, "CalcCarichiTermici.Qti");
            if (varname.Equals("Ta")) return csiParser.resolveD(component, "CalcCarichiTermici.Ti");
            return value;
        }
        public override string find(object sender, string varname, string value)
        {
            // Opens the type list filtered to the radiator category. A pick loads the parameters
            // and returns the chosen name; a cancel returns an empty string.
            if (varname.Equals("Tipologia"))
            {
                csiTipologia tpr = (csiTipologia)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista Tipologie",
                    208, "Categoria Like 'Materiali.caloriferi'", true, this.component, false);
                if (tpr != null)
                {
                    loadParametriTipologia();
                    return tpr.Nome;
                }
                return "";
            }
            return value;
        }
        /// <summary>
        /// The list stays empty, so no property is hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> hideProperty = new System.Collections.Generic.List<string>();

            return hideProperty.ToArray();
        }
        /// <summary>
        /// Copies n, Q50, element height and width in millimetres, and water content from the type
        /// named by the current Tipologia value. An empty name or a type that is not found changes
        /// nothing. n and Q50 pass through their range-checked setters, so a type with n outside
        /// [1.2;1.4] or Q50 above 1000 keeps the old value and triggers showRange.
        /// </summary>
        public void loadParametriTipologia()
        {
            if (!Tipologia.Equals(""))
            {
                csiTipologia tpr = component.getTipologia(Tipologia, false);
                if (tpr != null)
                {
                    n = tpr.getParameter("n");
                    Q50 = tpr.getParameter("Q50");
                    H = tpr.Forma3D.getAltezza(uSdM_L.mm);
                    B = tpr.Forma3D.getLarghezza(uSdM_L.mm);
                    H2O = tpr.getParameter("H2O");
                }
            }

        }

        #region properties cCalc

        // B) Ambiente
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        SdMAttribute(uSdM.W, uSdM.W),
        RangeAttribute("[0;100000]"),
        System.ComponentModel.DisplayName("Fabbisogno termico"), System.ComponentModel.Description("Potenza richiesta dall'ambiente"),
        System.ComponentModel.Category(catAmbiente)]
        public double Qamb { get { return getVarD("Qamb"); } set { if (checkRange("Qamb", value)) setVar("Qamb", value); else showRange("Qamb"); } }
        /// <summary>
        /// calc may replace whatever is typed here with the linked Ti.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        SdMAttribute(uSdM.grado_c, uSdM.grado_c),
        System.ComponentModel.DisplayName("Temperatura ambiente"), System.ComponentModel.Description("Temperatura ambiente"),
        System.ComponentModel.Category(catAmbiente)]
        public double Ta { get { return getVarD("Ta"); } set { if (checkRange("Ta", value)) setVar("Ta", value); else showRange("Ta"); } }

        // C) Radiatore
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        System.ComponentModel.DisplayName("Tipologia"), System.ComponentModel.Description("Tipologia del pannello"),
        System.ComponentModel.Category(catRadiatore)]
        public string Tipologia { get { return getVarS("Tipologia"); } set { setVar("Tipologia", value); } }
        [SdMAttribute(uSdM.mm, uSdM.mm),
        System.ComponentModel.DisplayName("Altezza elemento"), System.ComponentModel.Description("Altezza dell'elemento"),
        System.ComponentModel.Category(catRadiatore)]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }
        [SdMAttribute(uSdM.mm, uSdM.mm),
        System.ComponentModel.DisplayName("Larghezza elemento"), System.ComponentModel.Description("Larghezza dell'elemento"),
        System.ComponentModel.Category(catRadiatore)]
        public double B { get { return getVarD("B"); } set { setVar("B", value); } }
        [SdMAttribute(uSdM.litri, uSdM.litri),
        System.ComponentModel.DisplayName("Contenuto di acqua"), System.ComponentModel.Description("Contenuto d'acqua dell'elemento"),
        System.ComponentModel.Category(catRadiatore)]
        public double H2O { get { return getVarD("H2O"); } set { setVar("H2O", value); } }
        [SdMAttribute(uSdM.W, uSdM.W),
        RangeAttribute("[0;1000]"),
        System.ComponentModel.DisplayName("Potenza nominale"), System.ComponentModel.Description("Potenza nominale per singolo elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)"),
        System.ComponentModel.Category(catRadiatore)]
        public double Q50 { get { return getVarD("Q50"); } set { if (checkRange("Q50", value)) setVar("Q50", value); else showRange("Q50"); } }
        /// <summary>
        /// This is the exponent of the power law in recalc. While it stays 0, the power term is 1
        /// and Qe equals Q50 whatever DT is.
        /// </summary>
        [ RangeAttribute("[1.2;1.4]"),
        System.ComponentModel.DisplayName("Coeff.n"), System.ComponentModel.Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)"),
        System.ComponentModel.Category(catRadiatore)]
        public double n { get { return getVarD("n"); } set { if (checkRange("n", value)) setVar("n", value); else showRange("n"); } }

        // D) progetto
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c),
        RangeAttribute("[50;80]"),
        System.ComponentModel.DisplayName("Temperatura entrata"), System.ComponentModel.Description("Temperatura di entrata nel radiatore"),
        System.ComponentModel.Category(catProgetto)]
        public double Te { get { return getVarD("Te"); } set { if (checkRange("Te", value)) setVar("Te", value); else showRange("Te"); } }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c),
        RangeAttribute("[50;80]"),
        System.ComponentModel.DisplayName("Temperatura uscita"), System.ComponentModel.Description("Temperatura di uscita dal radiatore"),
        System.ComponentModel.Category(catProgetto)]
        public double Tr { get { return getVarD("Tr"); } set { if (checkRange("Tr", value)) setVar("Tr", value); else showRange("Tr"); } }
        /// <summary>
        /// Each read recomputes Tm from Te and Tr and writes it into the store through setVarD, so
        /// reading the property also refreshes the stored value.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c),
        System.ComponentModel.DisplayName("Temperatura media"), System.ComponentModel.Description("Temperatura media"),
        System.ComponentModel.Category(catProgetto)]
        public double Tm { get { return setVarD("Tm", (Te + Tr) / 2); } }
        /// <summary>
        /// DT is derived the same way as Tm minus Ta: 65 − 20 = 45. recalc divides it by 50 because
        /// Q50 is the rating at a 50 °C difference.
        /// </summary>
        [System.ComponentModel.DisplayName("Salto termico"), System.ComponentModel.Description("Salto termico"),
        System.ComponentModel.Category(catProgetto)]
        public double DT { get { return setVarD("DT", (Tm - Ta)); } }
      
        // E) Calcolo
        [SdMAttribute(uSdM.W, uSdM.W),
        System.ComponentModel.DisplayName("Potenza effettiva"), System.ComponentModel.Description("Potenza effettiva per singolo elemento\r\nQ=Qn*(DT/50)^n"),
        System.ComponentModel.Category(catCalcolo)]
        public double Qe { get { return getVarD("Qe"); } }
        /// <summary>
        /// Read as an integer, although recalc stores the truncated double.
        /// </summary>
        [System.ComponentModel.DisplayName("Numero di elementi"), System.ComponentModel.Description("Numero di elementi richiesti"),
        System.ComponentModel.Category(catCalcolo)]
        public int Elementi { get { return getVarI("Elementi"); } }
        [SdMAttribute(uSdM.W, uSdM.W),
        System.ComponentModel.DisplayName("Potenza totale"), System.ComponentModel.Description("Potenza totale emessa dal radiatore"),
        System.ComponentModel.Category(catCalcolo)]
        public double Q { get { return getVarD("Q"); } }
        [SdMAttribute(uSdM.mm, uSdM.mm),
        System.ComponentModel.DisplayName("Lunghezza totale"), System.ComponentModel.Description("Lunghezza totale del calorifero"),
        System.ComponentModel.Category(catCalcolo)]
        public double Lt { get { return getVarD("Lt"); } }
        [System.ComponentModel.Description("Verifica"),
        System.ComponentModel.Category(catCalcolo)]
        public string Verifica { get { return getVarS("Verifica"); } }
 
        #endregion
 
    }
}
