/*
 * Sizes an activated-sludge oxidation tank and its aeration system. recalc copies flow and load
 * inputs from impianto and limits from getLimiti(), derives minimum detention time and volume,
 * then oxygen demand, power and yearly energy for either surface turbines or blown air, and
 * finally records two pass/fail checks. Writable properties are inputs; every read-only property
 * returns a value recalc stored with setVar. TipoAerazione drives three things together: the
 * recalc branch, the properties getHideProperties hides and the template suffix
 * getDataEditTemplate appends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDepOssidazione : csiElementoDep
    {
        public static string[] _ListofTipoAerazione = { "areatore superficiale", "aria insufflata" };
        /// <summary>
        /// Turns TipoAerazione into a closed drop-down in the property grid: standard values are
        /// supported and exclusive, so only listed entries can be chosen.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            //Route the GetStandardValuesSupported method to true
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //Route the GetStandardValuesExclusive method to true.
            //This creates a standard set of pre-formatted values
            //that the user can select from.
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the property named TipoAerazione receives the list; any other property
                // using this converter gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoAerazione);
                else
                    return null;
            }
        }

        /// <summary>
        /// This form does not call init(); the index constructor always does, and the bInit
        /// constructor only when bInit is true.
        /// </summary>
        public  csiDepOssidazione(csiComponent component) : base(component) 
        {

        }
        public  csiDepOssidazione(csiComponent component,int index) : base(component,index) 
        {
            init();
        }
        public csiDepOssidazione(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            // Base defaults are applied first and then overwritten by copyFrom, using the object
            // the component returns for this element's type code.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepOssidazione";
        }
        public override int csiType() { return 276; }

        public override int getIcon(int mode) { return 1316; }
        public override string getTooltip(csiDrawMode mode)
        {
            string ss = "Ossidazione";
            ss += "\n" + "Volume vasca: " + Verifica1;
            ss += "\n" + "Fattore di carico volumetrico: " + Verifica2;
            return ss;
        }
        public override string[] getHideProperties()
        {
            List<string> hideproperties = new List<string>(base.getHideProperties());
            // Surface aeration hides the blown-air inputs (compressors, diffuser depth); blown air
            // hides the turbine count, specific capacities and turbine powers.
            if (TipoAerazione.Equals(_ListofTipoAerazione[0]))
                hideproperties.AddRange(new string[] { "NumCompressori", "Hdiff" });
            else
                hideproperties.AddRange(new string[] { "NumTurbine", "CsO2", "CsO2es", "PminT", "PmaxT" });
            // These three transfer values are hidden in both modes, although the blown-air branch
            // of recalc computes them and derives air flow from them.
            hideproperties.AddRange(new string[] { "trasferimentoO2", "trasferimentoO2es", "O2trasferito" });
            // Without nitrification the nitrogen values are hidden; recalc still computes
            // Fomedio_N but leaves it out of Fomedio_tot.
            if (!Nitrificazione)
                hideproperties.AddRange(new string[] { "Cctkn", "ccNa", "Cctkn_delta", "Fomedio_N" });
            return hideproperties.ToArray();
        }
        public override string getDataEditTemplate(int mode)
        {
            string file = component.getDataEditTemplateFilename(this, mode);
            // Suffix _1 for surface aeration, _2 otherwise; the test is a substring match on
            // "superficiale", unlike the exact comparisons in getHideProperties and recalc.
            if (TipoAerazione.Contains("superficiale"))
                file = ExtPath.AppendTo(file, "_1");
            else
                file = ExtPath.AppendTo(file, "_2");
            return file;
        }
        /// <summary>
        /// Tests Fc against the four ranges from limiti in the order low, medium, high, extended
        /// aeration; the first containing range decides. Returns "-" when limiti is null or no
        /// range matches.
        /// </summary>
        public string getTipoCarico()
        {
            if (limiti != null)
            {
                if (csiRange.inRange(limiti.rangeFcoIbc, Fc)) return "basso carico";
                if (csiRange.inRange(limiti.rangeFcoImc, Fc)) return "medio carico";
                if (csiRange.inRange(limiti.rangeFcoIac, Fc)) return "alto carico";
                if (csiRange.inRange(limiti.rangeFcoIap, Fc)) return "aerazione prolungata";
            }
            return "-";
        }
        public override bool recalc(string name)
        {
            limiti = getLimiti();
            setVar("Qmedia", impianto.Qn);
            setVar("Qmax", impianto.Qdep);
            setVar("Cctkn", impianto.Cctkn);
            setVar("CcNa", limiti.ccNa);
            // Nitrogen to nitrify: plant TKN minus the allowed ammonia, e.g. 40 - 10 = 30 mg/l; a
            // negative result is not clamped.
            setVar("Cctkn_delta", impianto.Cctkn - limiti.ccNa);
            // With primary sedimentation only 70% of the plant BOD5 is used, e.g. 300 mg/l becomes
            // 210 mg/l.
            if (impianto.SedimentazionePrimaria)
                setVar("CcBOD5", impianto.CcBOD5 * 0.7);
            else
                setVar("CcBOD5", impianto.CcBOD5);
            // mg/l times m³/h over 1000 gives kg/h: 210 mg/l at 100 m³/h yields 21 kg BOD5/h. It
            // reads CcBOD5 back, so it must follow the setVar above.
            setVar("QBOD5", CcBOD5 * (Qmedia / 1000.0));
            if (name.Equals("Nome")) return true;
            else if (name.Equals("@default"))
            {
                // Fc and Ca follow the plant type: 0.41 and 4.0 for the classic scheme, 0.2 and
                // 4.0 for the simplified one; any other type keeps the current values.
                if (impianto.Tipo.Equals("fanghi attivi classico"))
                {
                    Fc = 0.41;
                    Ca = 4.0;
                }
                else if (impianto.Tipo.Equals("fanghi attivi semplificato"))
                {
                    Fc = 0.2;
                    Ca = 4.0;
                }
                // Detention time in hours: BOD5 in kg/m³ times 24 over the daily volumetric load
                // Fc*Ca. Example: 210 mg/l, Fc 0.41, Ca 4 gives 0.21*24/1.64 = 3.07 h, and at
                // Qmedia 100 m³/h Vmin = 307 m³. Fc or Ca of zero makes tmin non-finite.
                double tmin = CcBOD5 * 0.001 * 24.0 / (Fc * Ca);
                double Vmin = Qmedia * tmin;
                nVasche = 2;
                Altezza = 4.0;
                Hdiff = 3.5;
                setVar("tmin", tmin);
                setVar("Vmin", Vmin);
                if (nVasche > 0)
                    setVar("Vmin1", Vmin / nVasche);
                // Square plan per tank: e.g. 307/2/4 = 38.4 m², whose root 6.198 rounds to 6.2 and
                // becomes 6.3 m. Rounding to one decimal lowers a side by at most 0.05, so adding
                // 0.1 keeps each side above sqrt(vs) and the default volume above Vmin1, letting
                // Verifica1 pass.
                double vs = Vmin / nVasche / Altezza;
                Larghezza = Math.Round(Math.Sqrt(vs), 1) + 0.1;
                Lunghezza = Math.Round(Math.Sqrt(vs), 1) + 0.1;
                TipoAerazione = _ListofTipoAerazione[0];
                NumTurbine = 2;
                // Mean and peak oxygen factors come from getFcFo(Fc) at index 0 and 1.
                Fomedio = limiti.getFcFo(Fc)[0];
                Fomax = limiti.getFcFo(Fc)[1];
                CsO2 = limiti.CsO2;
                // The defaults only seed inputs; the full calculation, limits refresh included,
                // runs again through the @calc path.
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                double tmin = CcBOD5 * 0.001 * 24.0 / (Fc * Ca);
                double Vmin = Qmedia * tmin;
                setVar("tmin", tmin);
                setVar("Vmin", Vmin);
                // With nVasche at zero Vmin1 is not rewritten and keeps its previous stored value
                // for Verifica1.
                if (nVasche > 0)
                    setVar("Vmin1", Vmin / nVasche);
                // Volume is for one tank, matching the per-tank Vmin1 in Verifica1.
                setVar("Volume", Lunghezza * Larghezza * Altezza);
                double nk = 0.89; // Fattore riduz.richiesta O2
                // Fomedio cancels, so Fomedio_N = 4.6*Cctkn_delta/(0.89*CcBOD5); e.g. 30 and 210
                // mg/l give 138/186.9 = 0.74 kgO2/kgBOD5. Fomedio of zero makes Fomedio_N NaN.
                double fN = (4.6 * Cctkn_delta) / (Fomedio * nk * CcBOD5);
                setVar("Fomedio_N", Fomedio * fN);
                if (Nitrificazione)
                    setVar("Fomedio_tot", Fomedio + Fomedio_N);
                else
                    setVar("Fomedio_tot", Fomedio);
                if (TipoAerazione.Equals("areatore superficiale"))
                {
                    double eta_red_velocity = limiti.eta_turbina;
                    // Per-turbine oxygen capacity in kg O2/h: load times factor, shared over all
                    // turbines in all tanks; e.g. Fomax 2.5, QBOD5 21, 2 turbines, 2 tanks gives
                    // 13.1 kg/h.
                    double ocmax = (Fomax * QBOD5) / (NumTurbine * nVasche);
                    double ocmedio = (Fomedio_tot * QBOD5) / (NumTurbine * nVasche);
                    // The CsO2 rating divided by calcOC20Star(0.7, Ce, Te_ma) gives the operating
                    // value, which must be stored before PmaxT reads CsO2es.
                    double OC20star = limiti.calcOC20Star(0.7, limiti.Ce, limiti.Te_ma);
                    setVar("CsO2es", CsO2 / OC20star);
                    setVar("OCMax", ocmax);
                    setVar("OCMedio", ocmedio);
                    // nVasche cancels, leaving one tank's
                    // Volume*Pmins_turbina/(NumTurbine*eta_turbina)/1000 per turbine.
                    double ptmin = (Volume * nVasche * limiti.Pmins_turbina / (NumTurbine * nVasche * eta_red_velocity)) / 1000.0;
                    setVar("PminT", ptmin);
                    // Peak oxygen capacity in kg O2/h over kg O2/kWh gives kW per turbine; Pmax
                    // scales it to all turbines in all tanks.
                    double ptmax = OCmax / CsO2es;
                    setVar("PmaxT", ptmax);
                    double pmax = ptmax * NumTurbine * nVasche;
                    setVar("Pmax", pmax);
                    // Yearly energy runs every turbine at mean demand for 8760 hours; Espec
                    // divides it by impianto.ab.
                    double Etot = (OCmedio / CsO2es) * 24 * 365 * (NumTurbine * nVasche);
                    setVar("Etot", Etot);
                    double Espec = Etot / impianto.ab;
                    setVar("Espec", Espec);
                }
                else
                {
                    // A count of zero becomes 2 and is saved through the setter, keeping pcmax
                    // below from dividing by zero.
                    if (NumCompressori == 0)
                        NumCompressori = 2;
                    // In this branch capacities are per tank rather than per turbine.
                    double ocmax = (Fomax * QBOD5) / (nVasche);
                    double ocmedio = (Fomedio_tot * QBOD5) / (nVasche);
                    double OC20star = limiti.calcOC20Star(0.7, limiti.Ce, limiti.Te_ma);
                    setVar("OCMax", ocmax);
                    setVar("OCMedio", ocmedio);
                    // Transfer percentage for depth Hdiff, divided by the OC20star factor, then
                    // times 280/100 for grams of O2 per m³ of air; each step reads back the
                    // previous setVar.
                    setVar("trasferimentoO2", limiti.getAssorbimentoO2(Hdiff));
                    setVar("trasferimentoO2es", trasferimentoO2/OC20star);
                    setVar("O2trasferito",trasferimentoO2es*280.0/100.0);
                    // kg O2/h times 1000 over g O2 per m³ gives air flow in m³/h; e.g. 13 kg/h at
                    // 20 g/m³ needs 650 m³/h.
                    double asmax = ocmax * 1000.0 / O2trasferito;
                    double asmedio = ocmedio * 1000.0 / O2trasferito;
                    // Compression energy is looked up for diffuser depth plus circuit losses, then
                    // scaled by air flow into per-tank eMax and eMedio.
                    double ereqcomp = limiti.getReqEforCompression(Hdiff + limiti.perdite_circuito);
                    double eMax = asmax * ereqcomp / 1000.0;
                    double eMedio = asmedio * ereqcomp / 1000.0;
                    double ptmedio = nVasche * eMedio;
                    // Each compressor gets 1.3 times its share of peak power, so Pmax equals
                    // 1.3*eMax*nVasche whatever NumCompressori is; e.g. eMax 10, 2 compressors, 2
                    // tanks gives pcmax 6.5 and Pmax 26.
                    double pcmax = 1.3*eMax / NumCompressori;
                    double pmax = NumCompressori*nVasche * pcmax;
                    setVar("Pmax", pmax);
                    double Etot = ptmedio * 24 * 365;
                    setVar("Etot", Etot);
                    double Espec = Etot / impianto.ab;
                    setVar("Espec", Espec);
                }
                // The load class picks the volumetric-load range for Verifica2 by prefix; the
                // low-load range is the starting value, so "-" is checked against it too.
                setVar("TipoCarico", getTipoCarico());
                string range=limiti.rangeFcvIbc;
                if (TipoCarico.StartsWith("medio")) range = limiti.rangeFcvImc;
                else if (TipoCarico.StartsWith("alto")) range = limiti.rangeFcvIac;
                else if (TipoCarico.StartsWith("basso")) range = limiti.rangeFcvIbc;
                else if (TipoCarico.StartsWith("aerazione")) range = limiti.rangeFcvIap;
                // Passes when one tank's volume reaches the per-tank minimum; both texts carry the
                // two formatted numbers.
                checkVerifica("Verifica1",(Volume>=Vmin1),
                    string.Format("Verificato Volume({0})>=Vmin({1})",
                    ExtConvert.ToString(Volume),ExtConvert.ToString(Vmin1)),
                    string.Format("Non verificato Volume({0})<Vmin({1})",
                    ExtConvert.ToString(Volume),ExtConvert.ToString(Vmin1))
                );
                checkVerifica("Verifica2",csiRange.inRange(range,Fc*Ca),
                    string.Format("Verificato Fc*Ca({0}) in {1}",
                    ExtConvert.ToString(Fc*Ca),range),
                    string.Format("Non verificato Fc*Ca({0}) non in {1}",
                    ExtConvert.ToString(Fc*Ca),range)
                );
                return true;
            }
            else return recalc("@calc");
        }
        /// <summary>
        /// Decides whether Fomedio_N enters Fomedio_tot and whether the nitrogen properties are
        /// shown.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Nitrificazione")]
        [Category("A) Generale")]
        public bool Nitrificazione
        {
            get { return getVarB("Nitrificazione"); }
            set { setVar("Nitrificazione", value); }
        }
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media")]
        [Description("Portata media pari a Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia { get { return getVarD("Qmedia"); } }
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima")]
        [Description("Portata massima pari a k*Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }
        [DisplayName("Concentrazione BOD5")]
        [Description("Concentrazione BDO5 da trattare mg BOD5/l")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcBOD5 { get { return getVarD("CcBOD5"); } }
        [DisplayName("Carico inquinante BOD5")]
        [Description("Portata BDO5 da trattare Kg BOD5/h")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QBOD5 { get { return getVarD("QBOD5"); } }
        [DisplayName("Fattore di carico organico")]
        [Description("Fattore di carico organico kg BOD5 / kg SST x d")]
        [Category("A) Generale")]
        public double Fc { get { return getVarD("Fc"); } set { setVar("Fc", value); } }
        [DisplayName("Concentrazione media del fango")]
        [Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
        [Category("A) Generale")]
        public double Ca { get { return getVarD("Ca"); } set { setVar("Ca", value); } }
        [DisplayName("Tipo di carico")]
        [Description("Tipo di carico")]
        [Category("A) Generale")]
        public string TipoCarico { get { return getVarS("TipoCarico"); } }
        [DisplayName("Concentrazione azotati")]
        [Description("Concentrazione composti azotati mg N(TKN)/l")]
        [Category("G) Nitrificazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cctkn { get { return getVarD("Cctkn"); } }
        [DisplayName("Azoto ammoniacale limite")]
        [Description("Azoto ammoniacale limite a [mg/l]")]
        [Category("G) Nitrificazione")]
        public double ccNa { get { return getVarD("ccNa"); } }
        [DisplayName("Quantità da trasformare")]
        [Description("Quantità da trasformare in nitrati [mg/l]")]
        [Category("G) Nitrificazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cctkn_delta { get { return getVarD("Cctkn_delta"); } }
        [DisplayName("Incremento richiesta O2")]
        [Description("Fattore richiesta aggiuntivo O2 medio kgO2/kgBOD5")]
        [Category("G) Nitrificazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fomedio_N { get { return getVarD("Fomedio_N"); } }
        [SdM(uSdM.ore,uSdM.ore)]
        [DisplayName("Tempo di detenzione minimo")]
        [Description("Tempo di detenzione minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmin { get { return getVarD("tmin"); } }
        [SdM(uSdM.mc,uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin { get { return getVarD("Vmin"); } }
        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("F) Vasca")]
        public int nVasche { get { return getVarI("nVasche"); } set { setVar("nVasche", value); } }
        [SdM(uSdM.mc,uSdM.mc)]
        [DisplayName("Volume minimo vasca")]
        [Description("Volume minimo della singola vasca" )]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin1 { get { return getVarD("Vmin1"); } }
        [SdM(uSdM.m,uSdM.m)]
        [DisplayName("Lunghezza vasca")]
        [Description("Lunghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }
        [SdM(uSdM.m,uSdM.m)]
        [DisplayName("Larghezza vasca")]
        [Description("Larghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza { get { return getVarD("Larghezza"); } set { setVar("Larghezza", value); } }
        [SdM(uSdM.m,uSdM.m)]
        [DisplayName("Altezza vasca")]
        [Description("Altezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza { get { return getVarD("Altezza"); } set { setVar("Altezza", value); } }
        [SdM(uSdM.mc,uSdM.mc)]
        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume { get { return getVarD("Volume"); } }
        [DisplayName("Numero di turbine")]
        [Description("Numero di aeratori a turbina per vasca")]
        [Category("S) Sistema di aerazione")]
        public int NumTurbine { get { return getVarI("NumTurbine"); } set { setVar("NumTurbine", value); } }
        [DisplayName("Numero di compressori")]
        [Description("Numero di compressori per vasca")]
        [Category("S) Sistema di aerazione")]
        public int NumCompressori { get { return getVarI("NumCompressori"); } set { setVar("NumCompressori", value); } }
        [DisplayName("Tipo")]
        [Description("Tipo di aerazione")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAerazione { get { return getCheckString("TipoAerazione",_ListofTipoAerazione[0]); } set { setVar("TipoAerazione", value); } }
        [SdM(uSdM.m,uSdM.m)]
        [DisplayName("Profondità diffusori")]
        [Description("Profondità diffusori")]
        [Category("S) Sistema di aerazione")]
        public double Hdiff { get { return getVarD("Hdiff"); } set { setVar("Hdiff", value); } }
        [DisplayName("Trasferimento O2%")]
        [Description("Trasferimento di ossigeno in %")]
        [Category("S) Sistema di aerazione")]
        public double trasferimentoO2 { get { return getVarD("trasferimentoO2"); } }
        [DisplayName("Trasferimento O2% effettivo")]
        [Description("Trasferimento di ossigeno effettivo in %")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double trasferimentoO2es { get { return getVarD("trasferimentoO2es"); } }
        [DisplayName("O2 trasferito")]
        [Description("O2 trasferito g/mc aria")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double O2trasferito { get { return getVarD("O2trasferito"); } }
        [DisplayName("Richiesta O2 alla punta")]
        [Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
        [Category("S) Sistema di aerazione")]
        public double Fomax { get { return getVarD("Fomax"); } set { setVar("Fomax", value); } }
        [DisplayName("Richiesta O2 medio")]
        [Description("Fattore richiesta O2 medio kgO2/kgBOD5")]
        [Category("S) Sistema di aerazione")]
        public double Fomedio { get { return getVarD("Fomedio"); } set { setVar("Fomedio", value); } }
        [DisplayName("Richiesta O2 medio totale")]
        [Description("Fattore richiesta O2 medio con eventuale nitrificazione kgO2/kgBOD5")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fomedio_tot { get { return getVarD("Fomedio_tot"); } }
        [DisplayName("Capacità specifica di O2")]
        [Description("Capacità specifica di ossigenazione kgO2/kWh")]
        [Category("S) Sistema di aerazione")]
        public double CsO2 { get { return getVarD("CsO2"); } set { setVar("CsO2", value); } }
        [DisplayName("Capacità specifica O2 esercizio")]
        [Description("Capacità specifica di ossigenazione in esercizio kgO2/kWh")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CsO2es { get { return getVarD("CsO2es"); } }
        [DisplayName("Capacità di ossigenazione alla punta")]
        [Description("Capacità di ossigenazione alla punta kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax { get { return getVarD("OCmax"); } }
        [DisplayName("Capacità di ossigenazione medio")]
        [Description("Capacità di ossigenazione medio kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmedio { get { return getVarD("OCmedio"); } }
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza minima")]
        [Description("Potenza minima per turbina")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PminT { get { return getVarD("PminT"); } }
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza massima")]
        [Description("Potenza massima per turbina")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PmaxT { get { return getVarD("PmaxT"); } }
        /// <summary>
        /// Surface mode: peak turbine power times all turbines; blown air: 1.3 times peak
        /// compression power over all tanks.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza totale")]
        [Description("Potenza massima totale")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax { get { return getVarD("Pmax"); } }
        [SdM(uSdM.kWh, uSdM.kWh)]
        [DisplayName("Energia totale")]
        [Description("Energia totale media annuale")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etot { get { return getVarD("Etot"); } }
        [DisplayName("Consumo specifico")]
        [Description("Consumo specifico kWh/ab/anno")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Espec { get { return getVarD("Espec"); } }
        [DisplayName("Volume vasca")]
        [Description("Volume vasca")]
        [Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }
        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico Fc x Ca")]
        [Category("V) Verifiche")]
        public string Verifica2 { get { return getVarS("Verifica2"); } }
    }
}
