/*
 * Models an aerobic sludge-digestion tank as a property-grid object whose values live in a
 * named-variable store, read through getVarD/getVarI/getVarB/getVarS and written through setVar.
 * recalc is the entry point. It links to the plant's oxidation and secondary-sedimentation objects
 * and copies their sludge flow in. On "@default" it seeds inputs, ages and geometry, then runs
 * "@calc", which recomputes area and volume, calls calcO2 for oxygen demands and turns them into
 * power and yearly energy for the chosen aeration type. Results go back into the store with
 * setVar, and two checks, on tank volume and on volumetric load, are written as text.
 */
using EpaNet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TypeConverter = System.ComponentModel.TypeConverter;

namespace selbeZa
{
    public class zenlelixDepDigestioneAerobica: zenlelixElementoDep
    {
        
        /// <summary>
        /// Builds without an index and without calling init; the other two constructors pass an
        /// index to the base.
        /// </summary>
        public zenlelixDepDigestioneAerobica(zenlelixComponent component): base(component)
        {
        }
        /// <summary>
        /// Runs init only when bInit is true, so a caller can defer initialisation.
        /// </summary>
        public zenlelixDepDigestioneAerobica(zenlelixComponent component, int index, bool bInit): base(component, index)
        {
            if(bInit)
                init();
        }
        /// <summary>
        /// Always initialises, by chaining with bInit set to true.
        /// </summary>
        public zenlelixDepDigestioneAerobica(zenlelixComponent component, int index): this(component, index, true)
        {
        }
        
        /// <summary>
        /// Resets through the base first, then copies values from the object the component returns
        /// for this element's type number, so the copied values are applied last.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Read-only here; recalc refreshes it from the secondary-sedimentation object on every
        /// call, before any branch runs.
        /// </summary>
        [DisplayName("Fango di supero secondario")]
        [Description("Fango di supero della sedimentazione secondaria in Kg SST/d")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs2
        {
            get { return getVarD("Qfs2"); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("E' presente una fase di preispessimento")]
        [Category("C) Ingressi")]
        public bool Preispessimento
        {
            get { return getVarB("Preispessimento"); }
            set { setVar("Preispessimento", value); }
        }


        /// <summary>
        /// A percent value; the calculations multiply it by 10, so 1.8 becomes 18 in the Vmin1
        /// divisor and in the sludge mass used by calcO2.
        /// </summary>
        [DisplayName("Concentrazione del fango di supero %")]
        [Description("Concentrazione del fango di supero in % senza ispessimento o dopo un eventuale ispessimento")]
        [Category("C) Ingressi")]
        public double Cd
        {
            get { return getVarD("Cd"); }
            set { setVar("Cd", value); }
        }

        
        [SdM(uSdM.gg, uSdM.gg)]
        [DisplayName("Età totale fango")]
        [Description("Età totale del fango da assicurare all'intero processo")]
        [Category("C) Ingressi")]
        public double EtaT
        {
            get { return getVarD("EtaT"); }
        }

        [SdM(uSdM.gg, uSdM.gg)]
        [DisplayName("Età fango per ossidazione")]
        [Description("Età totale del fango assicurata dalla ossidazione biologica")]
        [Category("C) Ingressi")]
        public double EtaO
        {
            get { return getVarD("EtaO"); }
        }

        [SdM(uSdM.gg, uSdM.gg)]
        [DisplayName("Età residua fango")]
        [Description("Età residua del fango da assicurare detratta quella relativa alla ossidazione biologica")]
        [Category("C) Ingressi")]
        public double EtaR
        {
            get { return getVarD("EtaR"); }
        }

        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("F) Vasca")]
        public int nVasche
        {
            get { return getVarI("nVasche"); }
            set { setVar("nVasche", value); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo della singola vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin1
        {
            get { return getVarD("Vmin1"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Diametro")]
        [Description("Diametro vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        /// <summary>
        /// Has a setter, but every recalc except "Nome" overwrites it from Diametro and nVasche.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }

        /// <summary>
        /// calcO2 reads this stored value, so recalc stores the new volume before calling it.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume effettivo")]
        [Description("Volume della singola vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume1
        {
            get { return getVarD("Volume1"); }
        }

        public static string[] _ListofTipoAerazione = new string[] { "areatore superficiale", "aria insufflata" };
        /// <summary>
        /// Gives a closed drop-down: exclusive standard values allow only entries of
        /// _ListofTipoAerazione, and the list is supplied only for a property named TipoAerazione,
        /// with null for any other.
        /// </summary>
        private class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoAerazione);
                return null;
            }
        }

        [DisplayName("Tipo")]
        [Description("Tipo di aerazione")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAerazione
        {
            // Passes the surface-aerator entry to getCheckString as the fallback value.
            get { return getCheckString("TipoAerazione", _ListofTipoAerazione[0]); }
            set { setVar("TipoAerazione", value); }
        }

        /// <summary>
        /// Divides OCmax in the surface branch and is hidden when blown air is chosen; a zero count
        /// makes the double division give infinity rather than throw.
        /// </summary>
        [DisplayName("Numero di turbine")]
        [Description("Numero di aeratori a turbina per vasca")]
        [Category("S) Sistema di aerazione")]
        public int NumTurbine
        {
            get { return getVarI("NumTurbine"); }
            set { setVar("NumTurbine", value); }
        }

        /// <summary>
        /// Divides the blown-air demands per unit and is hidden for surface aerators; zero gives
        /// infinity in the same way.
        /// </summary>
        [DisplayName("Numero di compressori")]
        [Description("Numero di compressori per vasca")]
        [Category("S) Sistema di aerazione")]
        public int NumCompressori
        {
            get { return getVarI("NumCompressori"); }
            set { setVar("NumCompressori", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Profondità diffusori")]
        [Description("Profondità diffusori")]
        [Category("S) Sistema di aerazione")]
        public double Hdiff
        {
            get { return getVarD("Hdiff"); }
            set { setVar("Hdiff", value); }
        }

        /// <summary>
        /// Has a setter, but calcO2 overwrites it on each recalculation with the limit raised by
        /// the nitrification percentage.
        /// </summary>
        [DisplayName("Fattore richiesta O2 alla punta")]
        [Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fomax
        {
            get { return getVarD("Fomax"); }
            set { setVar("Fomax", value); }
        }
        
        /// <summary>
        /// Overwritten by calcO2 with a temperature-corrected value.
        /// </summary>
        [DisplayName("Capacità specifica di ossigenazione")]
        [Description("Capacità specifica di ossigenazione kgO2/kWh")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CsO2 
        {
            get { return getVarD("CsO2"); }
            set { setVar("CsO2", value); }
        }
        
        [DisplayName("Fabbisogno residuo O2")]
        [Description("Fabbisogno residuo di ossigeno dalla ossidazione kg O2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double O2residuo
        {
            get { return getVarD("O2residuo"); }
        }
        
        [DisplayName("Fabbisogno endogeno O2")]
        [Description("Fabbisogno di ossigeno per respirazione endogena kg O2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double O2endogeno
        {
            get { return getVarD("O2endogeno"); }
        }

        /// <summary>
        /// calcO2 stores the smaller of O2residuo and O2endogeno here and the larger in OCmax.
        /// </summary>
        [DisplayName("Fabbisogno medio O2")]
        [Description("Fabbisogno medio di ossigeno kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmedio
        {
            get { return getVarD("OCmedio"); }
            set { setVar("OCmedio", value); }
        }

        [DisplayName("Fabbisogno di picco O2")]
        [Description("Fabbisogno di picco di ossigeno kg O2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax
        {
            get { return getVarD("OCmax"); }
            set { setVar("OCmax", value); }
        }


        /// <summary>
        /// Receives the unmargined per-unit value O2a; the 1.3-margined figure goes into Pinst1,
        /// and that figure times the unit count goes into Pinst.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza di esercizio")]
        [Description("Potenza di esercizio per turbina/compressore")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pass1
        {
            get { return getVarD("Pass1"); }
        }

        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza installata")]
        [Description("Potenza installata per turbina/compressore, maggiorata rispetto a quella di servizio per tenere in considerazione anche di assicurare un mescolamento in presenza di fango ispessito e sedimentato")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pinst1
        {
            get { return getVarD("Pinst1"); }
        }

        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza totale installata")]
        [Description("Potenza totale installata")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pinst
        {
            get { return getVarD("Pinst"); }
        }

        /// <summary>
        /// Per-unit O2a times the unit count and 24 × 365 hours, with an extra 0.6 factor for blown
        /// air.
        /// </summary>
        [SdM(uSdM.kWh, uSdM.kWh)]
        [DisplayName("Energia totale")]
        [Description("Energia totale media annuale")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etot
        {
            get { return getVarD("Etot"); }
        }

        /// <summary>
        /// Etot divided by impianto.ab; with ab at zero the double division yields infinity or NaN.
        /// </summary>
        [DisplayName("Consumo specifico")]
        [Description("Consumo specifico kWh/ab/anno")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Espec
        {
            get { return getVarD("Espec"); }
        }

        [DisplayName("Volume vasca")]
        [Description("Volume vasca")]
        [Category("V) Verifiche")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }

        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico Qfs x Ca")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }

        public override string objectName()
        {
            return "DepDigestioneAerobica";
        }

        /// <summary>
        /// setDefault also uses this number as the lookup key for the object it copies from.
        /// </summary>
        public override int zenlelixType()
        {
            return 278;
        }

        public override int getIcon(int mode)
        {
            return 1309;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            return "Digestione Aerobica";
        }

        /// <summary>
        /// Starts from the base list and adds the fields that do not apply: compressor count and
        /// diffuser depth for surface aerators, turbine count otherwise.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            if (TipoAerazione.Equals(_ListofTipoAerazione[0]))
                lst.AddRange(new string[] { "NumCompressori", "Hdiff" });
            else
                lst.AddRange(new string[] { "NumTurbine" });
            return lst.ToArray();
        }

        /// <summary>
        /// Appends "_1" to the component's template name when the type contains "superficiale" and
        /// "_2" otherwise.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            string sTemplate = component.getDataEditTemplateFilename(this, mode);
            if (TipoAerazione.Contains("superficiale"))
                sTemplate = ExtPath.AppendTo(sTemplate, "_1");
            else
                sTemplate = ExtPath.AppendTo(sTemplate, "_2");
            return sTemplate;
        }

        /// <summary>
        /// Derives oxygen demands and the specific oxygenation capacity from the stored EtaR, Cd
        /// and Volume1 plus plant-wide values, and stores them without touching power or energy.
        /// Locals named like properties shadow them, so reads below use the fresh local values.
        /// </summary>
        public void calcO2()
        {
            // Example: a limit of 2.0 with a 10 percent increment gives 2.2.
            double Fomax = zenlelixDepLimiti.MaxRichiestaO2Fango * (1 + zenlelixDepLimiti.PercIncrementoO2Nitrificazione / 100.0);
            // BOD5 load scaled by etaAerazione and Fomax, spread over 24 hours, minus the
            // oxidation stage's OCmedio, then raised by 10 percent.
            double O2residuo = 1.1 * (Fomax * (impianto.QBOD5 * zenlelixDepLimiti.etaAerazione) / 24.0 - impianto.oOssidazione.OCmedio);
            double Qfs2 = impianto.oSedimentazione2.Qfs2;
            // PCV splits Qfs2: 70 percent (MLi) is reduced by the getPercRiduzioneSSV percentage,
            // and the other 30 percent (Qf) is carried unchanged.
            double PCV = 0.7;
            double MLi = PCV * Qfs2;
            // Looks up the reduction percentage for EtaR times TmaxFango and turns it into a
            // fraction.
            double Red = zenlelixDepLimiti.getPercRiduzioneSSV(EtaR * zenlelixDepLimiti.TmaxFango) / 100.0;

            // Example: Qfs2 = 1000 and Red = 0.4 give MLi = 700, MLf = 420, Qf = 300, Qtot = 720
            // and A ≈ 58.3 percent.
            double MLf = (1 - Red) * MLi;
            double Qf = Qfs2 * (1 - PCV);
            double Qtot = Qf + MLf;
            double A = MLf / Qtot * 100;
            // Scales the percent concentration by 10 and by the tank volume; Tkc then keeps only
            // the A share of it.
            double kc = Cd * 10.0 * Volume1;
            double Tkc = A / 100.0 * kc;
            // Endogenous rate looked up for EtaR, applied to Tkc and divided by 1000.
            double O2Endogeno = zenlelixDepLimiti.getO2endogByEtà(EtaR) * Tkc / 1000.0;

            double t1 = 0.65;
            double t2 = 1.5;
            double t3 = 11.3;
            double t4 = 2.7;
            // CsO2 reduces to 2.7 × 0.65 × (9.8/9.2) × 1.024^(TminDigestore − 20), about 1.87 at
            // 20; each unit lower divides it by 1.024.
            double TkgO2 = 1.0 / (t1 * ((t3-t2)/9.2) * Math.Pow(1.024, zenlelixDepLimiti.TminDigestore - 20));
            double CsO2 = t4 / TkgO2;
            setVar("O2residuo", O2residuo);
            setVar("O2endogeno", O2Endogeno);
            setVar("Fomax", Fomax);
            // The larger demand is taken as peak and the smaller as mean, whichever source gives
            // it.
            setVar("OCmedio", Math.Min(O2residuo, O2Endogeno));
            setVar("OCmax", Math.Max(O2residuo, O2Endogeno));
            setVar("CsO2", CsO2);
        }
        
        public override bool recalc(string name)
        {
            // Fetches index 1 of types 276 and 275 from the component when the links are unset;
            // calcO2 and the Qfs2 refresh both dereference them.
            impianto = getImpianto();
            if (impianto.oOssidazione == null)
                impianto.oOssidazione = (zenlelixDepOssidazione)component.getObject(276, 1);
            if (impianto.oSedimentazione2 == null)
                impianto.oSedimentazione2 = (zenlelixDepSedimentazioneSecondaria)component.getObject(275, 1);
            // Refreshing Qfs2 before branching keeps CaSed in "@calc" in step with the
            // sedimentation stage.
            setVar("Qfs2", impianto.oSedimentazione2.Qfs2);
            limiti = getLimiti();
            if (name.Equals("Nome"))
            {
                return true;
            }
            else if (name.Equals("@default"))
            {
                if (Preispessimento)
                    Cd = 3.0;
                else
                    Cd = 1.8;

                // EtaT is the looked-up value for PercSSVfangodigerito divided by TminDigestore;
                // EtaO comes from the oxidation stage's Fc, and their difference is EtaR.
                double EtaT = zenlelixDepLimiti.getTxEByPercSSV(zenlelixDepLimiti.PercSSVfangodigerito) / zenlelixDepLimiti.TminDigestore;
                double ipf = zenlelixDepLimiti.getIpfByEtà(EtaT);
                double EtaO = zenlelixDepLimiti.getEtàFanghiAttivi(impianto.oOssidazione.Fc);
                double EtaR = EtaT - EtaO;
                // Stored before calcO2 because calcO2 reads EtaR from the store.
                setVar("EtaT", EtaT);
                setVar("EtaO", EtaO);
                setVar("EtaR", EtaR);

                // Minimum single-tank volume, with Cd × 10 as divisor and factors 1.6 and 1.5.
                double Vmin1 = 1.6 * ipf * impianto.QBOD5 * zenlelixDepLimiti.etaAerazione * EtaR / (Cd * 10.0) * 1.5;

                // Default geometry: D = 20.5, H = 5 and one tank give Superficie ≈ 330.1 m² and
                // Volume1 ≈ 1650.3 m³.
                Diametro = 20.5;
                Altezza = 5.0;
                nVasche = 1;

                setVar("Vmin1", Vmin1);

                double Superficie = Math.PI * Math.Pow(Diametro, 2) / (4 * nVasche);
                double Volume1 = Superficie * Altezza;
                setVar("Superficie", Superficie);
                // Stored before calcO2, which reads Volume1 from the store.
                setVar("Volume1", Volume1);

                calcO2();

                // The power results below are overwritten by the "@calc" call, which repeats the
                // surface-aerator branch with the same inputs.
                TipoAerazione = "areatore superficiale";
                NumTurbine = 1;

                double Pass1, Pinst1;
                double O2a = OCmax / (CsO2 * NumTurbine);
                double Pi = Volume1 / 0.8 * 30.0 / 1000.0;
                Pass1 = 1.3 * Math.Max(O2a, Pi);
                Pinst1 = Pass1 * NumTurbine;
                double Etot = O2a * 24.0 * 365.0 * NumTurbine;

                setVar("Pass1", O2a);
                setVar("Pinst1", Pass1);
                setVar("Pinst", Pinst1);
                setVar("Etot", Etot);
                setVar("Espec", Etot / impianto.ab);

                // Runs the full calculation, including both checks, and returns its result.
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // Circle area divided by nVasche; a zero tank count yields infinity.
                double Superficie = Math.PI * Math.Pow(Diametro, 2) / (4 * nVasche);
                double Volume1 = Superficie * Altezza;
                setVar("Superficie", Superficie);
                setVar("Volume1", Volume1);

                calcO2();

                double Etot = 0, Pass1 = 0, Pi = 0, Pinst1 = 0;
                double O2a;
                // Load per unit volume, compared below with CaSedMax.
                double CaSed = Qfs2 / Volume1;
                // Surface aerators: OCmax = 50, CsO2 = 1.87 and one turbine give O2a ≈ 26.7; with
                // Volume1 ≈ 1650.3, Pi ≈ 61.9, so the volume term dominates and Pass1 ≈ 80.5.
                if (TipoAerazione == _ListofTipoAerazione[0])
                {
                    O2a = OCmax / (CsO2 * NumTurbine);

                    Pi = Volume1 / 0.8 * 30.0 / 1000.0; 
                    Pass1 = 1.3 * Math.Max(O2a, Pi);

                    Pinst1 = Pass1 * NumTurbine;
                    Etot = O2a * 24.0 * 365.0 * NumTurbine;   
                }
                else
                {
                    // O2nmc is 15.288, and OCmedio and OCmax × 1000 divided by it give PAbs and
                    // Na. Example: OCmax = 50 with two compressors gives Na ≈ 3270.5, Nc ≈ 1635.3,
                    // Pi ≈ 21.6 and Pass1 ≈ 28.1.
                    double O2nmc = 5.46 * 280.0/100;
                    double PAbs = OCmedio * 1000.0 / O2nmc;
                    double Na = OCmax * 1000.0 / O2nmc;
                    
                    double PAss = PAbs / NumCompressori;
                    double Nc = Na / NumCompressori;

                    double K = 13.23e-3;
                    O2a = K * PAss;

                    Pi = K * Nc;
                    Pass1 = 1.3 * Pi;
                    Pinst1 = Pass1 * NumCompressori;
                    // Energy uses the mean-based O2a with a 0.6 factor, while installed power uses
                    // the peak-based Pi.
                    Etot = 0.6 * NumCompressori * O2a * 24.0 * 365.0;
                }

                setVar("Pass1", O2a);
                setVar("Pinst1", Pass1);
                setVar("Pinst", Pinst1);
                setVar("Etot", Etot);
                setVar("Espec", Etot / impianto.ab);
                
                // Limit looked up at 10.0 with the plant's primary and secondary sedimentation
                // settings.
                double CaSedMax = zenlelixDepLimiti.getFcvSST(10.0, impianto.SedimentazionePrimaria, impianto.SedimentazioneSecondaria);

                // Each check writes a pass or fail message, with the compared numbers, into
                // Verifica1 or Verifica2.
                checkVerifica("Verifica1", Volume1 >= Vmin1, string.Format("Verificato Volume({0}) >= {1}", ExtConvert.ToString(Volume1), ExtConvert.ToString(Vmin1)), string.Format("Non verificato Volume({0}) <= {1}", ExtConvert.ToString(Volume1), ExtConvert.ToString(Vmin1)));
                checkVerifica("Verifica2", CaSed <= CaSedMax, string.Format("Verificato Fcv({0}) <= {1}", ExtConvert.ToString(CaSed), CaSedMax), string.Format("Non verificato Fcv({0}) > {1}", ExtConvert.ToString(CaSed), CaSedMax));
            }
            else
                return recalc("@calc");
            return true;
        }
    }

}
