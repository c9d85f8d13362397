/*
 * Sizes an anaerobic sludge digester: a primary tank, an optional secondary tank, the mixing
 * system and, for heated types, the heat balance, heat exchanger and boiler. Every input and
 * result is stored as a named variable through the base class's getVarD/setVar calls. recalc is
 * the entry point: it refreshes the limits and the inflow Qfs from impianto, then routes the
 * edited property name to "@default" (reset design values) or "@calc" (derive volumes, power, heat
 * and checks), and "@default" always ends by running "@calc". The Tipo and TipoAgitazione strings
 * drive the branching in recalc, the hidden-property list and the edit-template suffix. A nested
 * converter supplies the fixed choice lists for the string properties.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Classe di calcolo per oggetto Digestione Anaerobica
    /// </summary>
    public class csiDepDigestioneAnaerobica : csiElementoDep
    {
        /// <summary>
        /// Unlike the other two constructors, this one calls only the base constructor and never
        /// runs init.
        /// </summary>
        public csiDepDigestioneAnaerobica(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Always runs init after the base constructor, so the object starts initialised.
        /// </summary>
        public csiDepDigestioneAnaerobica(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller skip init, for example when values will be loaded or copied in
        /// afterwards.
        /// </summary>
        public csiDepDigestioneAnaerobica(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Resets to the base defaults, then overwrites them with the values held by the
        /// component's template object for this type code.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // csiType() (279) is the key used to look up the template object; the copy runs after
            // base.setDefault, so the template values win.
            this.copyFrom(component.getObject(csiType()));
        }

        /// <summary>
        /// Adds nothing to the base initialisation; it is the override hook for this element.
        /// </summary>
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            // Fixed identifier for this element kind, distinct from the Italian label used in the
            // tooltip.
            return "DepDigestioneAnaerobica";
        }

        public override int csiType()
        {
            // Numeric type code; setDefault uses it to fetch the default template from the
            // component.
            return 279;
        }

        public override int getIcon(int mode)
        {
            // The same icon index is returned for every draw mode; mode is ignored.
            return 1310;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip is built on each call from the current values, not cached.
            string tooltip = "Digestione anaerobica";
            // Appends the stored Verifica1 string as last written by the "@calc" pass of recalc,
            // so it is empty or stale until recalc has run.
            tooltip += "\nFattore di carico volumetrico: " + Verifica1;
            return tooltip;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list, so base-hidden properties stay hidden, then adds names
            // according to the current Tipo and TipoAgitazione.
            System.Collections.Generic.List<string> listProperties = new System.Collections.Generic.List<string>(
                base.getHideProperties()
            );
            // With the screw pump (first list entry) the compressor fields are hidden; any other
            // value hides the pump fields instead. This test is an exact match, unlike the
            // Contains checks in recalc and getDataEditTemplate.
            if (TipoAgitazione.Equals(_ListofTipoAgitazione[0])) listProperties.AddRange(new string[] { "PotSpecCompr", "QSpecVasca", "Contropressione" });
            else listProperties.AddRange(new string[] { "PotSpecPV", "etaMR" });
            // Heating, exchanger temperatures and heat quantities are hidden unless Riscaldato()
            // holds, which depends on Tipo containing "Doppio".
            if (!Riscaldato()) listProperties.AddRange(new string[] { "PerditeCalore", "Qdispersa", "Qdc", "QdcTotPunta", "TsIn", "TsOut", "QdcScamb", "SupScamb" });
            // For single stage this hides the secondary tank fields, the boiler fields, the mixing
            // selector with its outputs, and Verifica3. A name can appear in the list more than
            // once when several conditions match.
            if (!DoppioStadio()) listProperties.AddRange(new string[] { "VSec", "PercVol2", "VminSec", "VminRSec", "nVascheSec", "Dsec", "SupSec", "HminSec", "HSec"
                , "numCaldaie", "PWCaldaia", "pciGas", "QGas", "TipoAgitazione", "PotSpecPV", "etaMR", "Pass", "Pinst", "tmedioP", "Etot", "Verifica3" });
            // A new array is returned on each call.
            return listProperties.ToArray();
        }
        public override string getDataEditTemplate(int mode)
        {
            // The component's base filename is extended with a suffix chosen from Tipo and
            // TipoAgitazione.
            string filename = component.getDataEditTemplateFilename(this, mode);
            // "_1" means double stage with the screw pump, "_2" double stage with any other
            // mixing, and "_3" any Tipo without "Doppio", giving three template variants.
            if (this.Tipo.Contains("Doppio"))
            {
                if (this.TipoAgitazione.Contains("pompa a vite"))
                    filename = ExtPath.AppendTo(filename, "_1");
                else
                    filename = ExtPath.AppendTo(filename, "_2");
            }
            else
                filename = ExtPath.AppendTo(filename, "_3");
            return filename;
        }
        public override bool recalc(string name)
        {
            double tmp = 0.0;
            // Limits are re-read on every call, before any branch, so Verifica2 in "@calc" tests
            // against the current ranges.
            this.limiti = getLimiti();
            // Qfs has no setter: it is always the sum of the plant's two sludge flows, refreshed
            // here even for a "Nome" edit.
            setVar("Qfs", impianto.Qfs+ impianto.Qfs2);
            // Si verifica solo se non viene modificato il nome perchè la verifica produrrebbe messaggi fuorvianti
            if (name.Equals("Nome")) return true;

            // Changing the digester type resets all design defaults, because stage count and
            // heating both follow from Tipo.
            if (name.Equals("Tipo")) return recalc("@default");
            if (name.Equals("@default"))
            {
                // Double stage gets medium load with a 35-day sludge age; single stage gets low
                // load with 160 days. These tdet values set the required volume below.
                if (DoppioStadio())
                {
                    TipoCarico = "Medio carico";
                    tdet = 35;
                }
                else
                {
                    TipoCarico = "Basso carico";
                    tdet = 160;
                }
                // 35 °C operating temperature when heated, 10 °C otherwise; the heat balance that
                // uses Te runs only in the heated case.
                if (Riscaldato())
                {
                    Te = 35.0;
                }
                else
                {
                    Te = 10.0;
                }
                // Default geometry: one primary tank of 12 m diameter, and a secondary sized at
                // 50% of the primary.
                percSSV = 50;
                nVaschePrim = 1;
                Dprim = 12;
                // Area of a circular tank: with Dprim = 12, SupPrim = π·144/4 ≈ 113.1 m².
                setVar("SupPrim", Math.PI * Dprim * Dprim / 4.0);
                PercVol2 = 50;

                setVar("Qfs", impianto.Qfs+ impianto.Qfs2);
                // Daily sludge volume. Qfs kg/d is divided by the solids fraction Cfs/100 and then
                // by 1000 to give m³/d; for example Qfs = 1000 and Cfs = 3 give 33.3. Cfs = 0
                // gives an infinite double, not an exception.
                tmp = Qfs * 100.0 / (Cfs * 1000);

                // Minimum volume is daily volume times sludge age, and the required volume adds
                // 40%: 33.3 × 35 ≈ 1166.7 m³, and × 1.4 ≈ 1633.3 m³.
                double tmp2 = tmp * tdet;
                double tmp3 = tmp2 * 1.4;
                setVar("Vmin", tmp2);
                setVar("VminR", tmp3);
                // Minimum height spreads the required volume over one tank's area: 1633.3 / 113.1
                // ≈ 14.4 m, and HPrim adds 1 m to give ≈ 15.4 m. HminPrim is set only here, not in
                // "@calc".
                setVar("HminPrim", tmp3 / SupPrim);
                // Because nVaschePrim is 1 here, the default VPrim equals VminR + SupPrim, so
                // Verifica1 passes right after a reset.
                setVar("HPrim", HminPrim + 1);

                // Secondary sizing is a percentage of the primary minimum volume: 1166.7 × 50% ≈
                // 583.3 m³, required ≈ 816.7 m³. It is computed even for single stage, where these
                // fields are hidden.
                double tmp2Sec = tmp2 * PercVol2 / 100.0;
                double tmp3Sec = tmp2Sec * 1.4;
                Dsec = 10;
                nVascheSec = 1;
                setVar("SupSec", Math.PI * Dsec * Dsec / 4.0);
                setVar("VminSec", tmp2Sec);
                setVar("VminRSec", tmp3Sec);
                // With Dsec = 10, SupSec ≈ 78.5 m² and HminSec ≈ 10.4 m; HSec then adds a 1.5 m
                // margin (≈ 11.9 m), so VSec exceeds VminRSec by 1.5·SupSec.
                setVar("HminSec", tmp3Sec / SupSec);
                setVar("HSec", HminSec + 1.5);
                // Mixing defaults depend on an exact match with the first entry of the mixing
                // list, the same test as in getHideProperties.
                if (TipoAgitazione.Equals(_ListofTipoAgitazione[0]))
                {
                    // Uses the TipoCarico assigned just above, so double stage gets 15 W/m³ and
                    // single stage 30 W/m³.
                    if (TipoCarico.Equals("Medio carico"))
                        PotSpecPV = 15;
                    else
                        PotSpecPV = 30;
                    etaMR = 0.8;
                    tmedioP = 3;
                }
                else
                {
                    // Gas injection defaults to 20 h/d, against 3 h/d for the pump; the other
                    // branch's fields keep their stored values.
                    tmedioP = 20;
                    PotSpecCompr = 19;
                    QSpecVasca = 0.12;
                }
                // Heating defaults are set only for heated types; otherwise the earlier values
                // stay stored but hidden.
                if (Riscaldato())
                {
                    PerditeCalore = 0.5;
                    setVar("TsIn", 60);
                    setVar("TsOut", 40);
                    pciGas = 5400;
                    numCaldaie = 1;
                }

                // A reset always ends with a full calculation, so the derived fields and checks
                // reflect the new defaults.
                return recalc("@calc");
            }
            // Recomputes derived values from the current inputs. Unlike "@default", it keeps
            // user-edited heights, diameters and tank counts.
            if (name.Equals("@calc"))
            {
                // Repeats the volume formula from "@default", so edits to Cfs, tdet or PercVol2
                // update Vmin, VminR and the secondary minima.
                tmp = Qfs * 100.0 / (Cfs * 1000);
                double tmp2 = tmp * tdet;
                double tmp3 = tmp2 * 1.4;
                setVar("Vmin", tmp2);
                setVar("VminR", tmp3);
                double tmp2Sec = tmp2 * PercVol2 / 100.0;
                double tmp3Sec = tmp2Sec * 1.4;
                setVar("SupSec", Math.PI * Dsec * Dsec / 4.0);
                setVar("VminSec", tmp2Sec);
                setVar("VminRSec", tmp3Sec);
                setVar("HminSec", tmp3Sec / SupSec);
                setVar("SupPrim", Math.PI * Dprim * Dprim / 4.0);
                // Total volumes use the actual heights and tank counts: VPrim = SupPrim × HPrim ×
                // nVaschePrim, so two tanks double VPrim against the same VminR.
                setVar("VPrim", SupPrim * HPrim * nVaschePrim);
                setVar("SupSec", Math.PI * Dsec * Dsec / 4.0);
                setVar("VSec", SupSec * HSec * nVascheSec);
                setVar("Vfs", tmp);
                // Volumetric load factor in kg/m³·d, based on the required volume rather than the
                // built one: 1000 / 1633.3 ≈ 0.61. VminR = 0 gives infinity or NaN.
                setVar("Fcvss", Qfs / VminR);

                // The test is Contains("pompa"), so any mixing string containing that word takes
                // the pump path.
                if (TipoAgitazione.Contains("pompa"))
                {
                    // Pompa a vite
                    double pass = VminR * PotSpecPV / 1000.0 / etaMR;
                    // Absorbed power in kW from W/m³: 1633.3 × 15 / 1000 / 0.8 ≈ 30.6 kW.
                    // Installed power adds 30% (≈ 39.8 kW), and yearly energy is ≈ 30.6 × 3 × 365
                    // ≈ 33,500 kWh. etaMR = 0 gives infinity.
                    setVar("Pass", pass);
                    double pintw = pass * 1.3;
                    setVar("Pinst", pintw);
                    double eannuale = pass * tmedioP * 365;
                    setVar("Etot", eannuale);
                }
                else
                {
                    // Insufflazione con compressore
                    Contropressione = HPrim / 3d + 1.0;
                    // Back-pressure, set just above, is a third of the primary height plus 1 m
                    // (15.4 m → ≈ 6.1 m). Power is VminR × QSpecVasca × PotSpecCompr / 1000, ≈ 3.7
                    // kW with the defaults.
                    double Q = VminR * QSpecVasca * PotSpecCompr / 1000.0;
                    setVar("Pass", Q);
                    // Applies the same 30% installed margin and 365-day energy as the pump path,
                    // with tmedioP hours per day.
                    double pintw = Q * 1.3;
                    setVar("Pinst", pintw);
                    double eannuale = Q * tmedioP * 365;
                    setVar("Etot", eannuale);
                }
                // The heat balance runs only for heated types; for other types the heat outputs
                // keep whatever was last stored.
                if (Riscaldato())
                {
                    // ro and c are fixed constants, not editable properties; t0 = 10 °C is the
                    // inlet sludge temperature used in the balance.
                    double ro = 1000;
                    double t0 = 10.0;
                    double c = 300;
                    // Wall losses are 300 per cubic metre of total primary volume, so they scale
                    // with tank count and height.
                    double Qdisper = c * VPrim;
                    setVar("Qdispersa", Qdisper);
                    double deltat = Te - t0;
                    // Heat to warm the daily sludge: 33.3 m³/d × (35 − 10) × 1000 ≈ 833,000
                    // kCal/d.
                    double Qdc = Vfs * deltat * ro;
                    setVar("Qdc", Qdc);
                    // The peak demand applies the 1.5 factor only to sludge heating, not to wall
                    // losses.
                    double QdcTotPunta = Qdisper + 1.5 * Qdc;
                    setVar("QdcTotPunta", QdcTotPunta);
                    double U = 450;
                    // Exchanger flux uses the mean of inlet and outlet temperatures minus Te: 450
                    // × (50 − 35) = 6750 with the defaults. If the mean equals Te, the area below
                    // is infinite; if it is below Te, the flux is negative.
                    double QdcScamb = U * ((TsIn + TsOut) / 2.0 - Te);
                    // The area divides daily peak heat by the hourly flux times 24 hours.
                    double supscamb = QdcTotPunta / (QdcScamb * 24.0);
                    setVar("QdcScamb", QdcScamb);
                    setVar("SupScamb", supscamb);

                    // A zero boiler count or zero gas heat value is replaced with a default and
                    // written back before the divisions below.
                    if (numCaldaie == 0) numCaldaie = 1;
                    if (pciGas == 0) pciGas = 5400;
                    // Peak daily heat is divided by 19.2 and then shared equally among the
                    // boilers.
                    double PWCaldaia = QdcTotPunta / 19.2 / (double)numCaldaie;
                    setVar("PWCaldaia", PWCaldaia);
                    // Gas flow is the single boiler's power divided by the lower heating value of
                    // the gas.
                    double Qgas = PWCaldaia / pciGas;
                    setVar("Qgas", Qgas);
                }
                // VERIFICHE
                // Verifica digestore primario 
                this.checkVerifica("Verifica1", (VPrim >= VminR),
                        string.Format("Verificato Volume({0}) >= {1}", ExtConvert.ToString(VPrim), ExtConvert.ToString(VminR)),
                        string.Format("Non verificato Volume({0}) <= {1}", ExtConvert.ToString(VPrim), ExtConvert.ToString(VminR)));
                // Verifica2 passes when Fcvss lies within limiti.rangeFcvsst; both messages quote
                // that range text.
                this.checkVerifica("Verifica2", csiRange.inRange(limiti.rangeFcvsst, Fcvss),
                        string.Format("Verificato Fcvsst({0}) in {1}", ExtConvert.ToString(Fcvss), limiti.rangeFcvsst),
                        string.Format("Non verificato Fcvsst({0}) non in {1}", ExtConvert.ToString(Fcvss), limiti.rangeFcvsst));
                // Verifica3 is evaluated only for double stage; for single stage it keeps its
                // previous text and is hidden.
                if (DoppioStadio())
                    this.checkVerifica("Verifica3", (VSec >= VminRSec),
                          string.Format("Verificato Volume({0}) >= {1}", ExtConvert.ToString(VSec), ExtConvert.ToString(VminRSec)),
                          string.Format("Non verificato Volume({0}) <= {1}", ExtConvert.ToString(VSec), ExtConvert.ToString(VminRSec)));
            }
            else
            {
                // Any other edited property name falls through to a full recalculation.
                return recalc("@calc");
            }

            // Reached after "@calc". The return value never reports a failed check; check results
            // live only in the Verifica strings.
            return true;
        }
        /// <summary>
        /// Supplies fixed drop-down choices to a property grid for the string properties tagged
        /// with this converter.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive means the grid offers only the listed values and accepts no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The choice list is picked by property name; any other name yields null, meaning
                // no standard values.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("TipoCarico"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoCarico);
                else if (context.PropertyDescriptor.Name.Equals("Stadio"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoStadio);
                else if (context.PropertyDescriptor.Name.Equals("TipoAgitazione"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoAgitazione);
                else return null;
            }
        }
        /// <summary>
        /// Digester types. Tipo falls back to the first entry, and the helper predicates below test
        /// these strings with Contains.
        /// </summary>
        public static string[] _ListofTipo = new string[]
        {
            "Singolo stadio",
            "Doppio stadio"
        };
        public static string[] _ListofTipoCarico = new string[]
        {
            "Basso carico",
            "Medio carico",
            "Alto carico"
        };
        /// <summary>
        /// Same entries as _ListofTipo, served for a property named "Stadio".
        /// </summary>
        public static string[] _ListofTipoStadio = new string[]
        {
            "Singolo stadio",
            "Doppio stadio"
        };
        /// <summary>
        /// Index 0 (screw pump) is compared by exact match in getHideProperties and recalc, so
        /// reordering this list changes which fields show and which defaults apply.
        /// </summary>
        public static string[] _ListofTipoAgitazione = new string[]
        {
            "Agitatore con pompa a vite",
            "Insufflazione gas biologico"
        };
        /// <summary>
        /// Substring test on Tipo: true for "Doppio stadio".
        /// </summary>
        private bool DoppioStadio()
        {
            return Tipo.Contains("Doppio");
        }
        /// <summary>
        /// Same test as DoppioStadio, so heated and double-stage coincide in the shown code.
        /// </summary>
        private bool Riscaldato()
        {
            return Tipo.Contains("Doppio");
        }
        /// <summary>
        /// True when Tipo contains "Singolo".
        /// </summary>
        private bool Preispessimento()
        {
            return Tipo.Contains("Singolo");
        }

        /// <summary>
        /// Category labels. Their letter prefixes control the order in which a property grid sorts
        /// categories; the attributes below repeat the same texts as literals.
        /// </summary>
        public const string catDigestorePrimario = "F) Digestore";
        public const string catDigestoreSecondario = "G) Digestore secondario";
        public const string catSistemaAgitazione = "H) Sistema di agitazione";
        public const string catRiscaldamento = "I) Riscaldamento";
        public const string catScambiatore = "L) Scambiatore di calore";
        public const string catCaldaia = "M) Caldaia";
        public const string catProduzioneGas = "N) Produzione gas";
        [DisplayName("Tipo")]
        [Description("Tipo di digestore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Reads the stored type string, passing the first list entry as the fallback.
            get => getCheckString("Tipo", _ListofTipo[0]);
            set => setVar("Tipo", value);
        }
        [DisplayName("Tipo di carico")]
        [Description("Tipo di carico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoCarico
        {
            get => getCheckString("TipoCarico", _ListofTipoCarico[0]);
            set => setVar("TipoCarico", value);
        }
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura di esercizio")]
        [Description("Temperatura di esercizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Te
        {
            get => getVarD("Te");
            set => setVar("Te", value);
        }
        [DisplayName("Riduzione SSV")]
        [Description("Riduzione SSV in %")]
        [Category("A) Generale")]
        public double percSSV
        {
            get => getVarD("percSSV");
            set => setVar("percSSV", value);
        }
        /// <summary>
        /// Sludge age in days; multiplied by the daily volume to give Vmin. Being an int, it cannot
        /// hold fractional days.
        /// </summary>
        [SdM(uSdM.gg, uSdM.gg)]
        [DisplayName("Età del fango")]
        [Description("Età del fango")]
        [Category("A) Generale")]
        public int tdet
        {
            get => getVarI("tdet");
            set => setVar("tdet", value);
        }
        /// <summary>
        /// Read-only here; recalc writes it from the plant flows at the start of every call.
        /// </summary>
        [DisplayName("Fango di supero")]
        [Description("Fango di supero giornaliero da digerire kg SST/giorno")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs
        {
            get => getVarD("Qfs");
        }
        /// <summary>
        /// Percent solids; it is a denominator, so zero makes the volumes infinite.
        /// </summary>
        [DisplayName("Concentrazione fango di supero %")]
        [Description("Concentrazione di fango di supero in %")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cfs
        {
            get => getVarD("Cfs");
            set => setVar("Cfs", value);
        }
        /// <summary>
        /// Written by recalc as the daily sludge volume.
        /// </summary>
        [DisplayName("Volume fango")]
        [Description("Volume di fango di supero mc/giorno")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vfs
        {
            get => getVarD("Vfs");
        }
        #region CATEGORY F) Digestore primario
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile minimo")]
        [Description("Volume utile minimo")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin
        {
            get => getVarD("Vmin");
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile richiesto")]
        [Description("Volume utile richiesto circa 40% in più del volume minimo")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VminR
        {
            get => getVarD("VminR");
            set => setVar("VminR", value);
        }
        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("F) Digestore")]
        public int nVaschePrim
        {
            get => getVarI("nVaschePrim");
            set => setVar("nVaschePrim", value);
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Diametro")]
        [Description("Diametro del digestore primario")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dprim
        {
            get => getVarD("Dprim");
            set => setVar("Dprim", value);
        }
        /// <summary>
        /// π·Dprim²/4, recomputed on every calc.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie del digestore primario")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupPrim
        {
            get => getVarD("SupPrim");
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza minima")]
        [Description("Altezza minima richiesta del digestore primario")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HminPrim
        {
            get => getVarD("HminPrim");
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza del digestore primario")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HPrim
        {
            get => getVarD("HPrim");
            set => setVar("HPrim", value);
        }
        /// <summary>
        /// SupPrim × HPrim × nVaschePrim; compared with VminR in Verifica1 and used in the wall
        /// heat loss.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume totale")]
        [Description("Volume totale digestore")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VPrim
        {
            get => getVarD("VPrim");
        }
        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico kg SST/ mc x d")]
        [Category("F) Digestore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fcvss
        {
            get => getVarD("Fcvss");
            set => setVar("Fcvss", value);
        }
        #endregion
        #region CATEGORY G) Digestore secondario
        /// <summary>
        /// Percent of the primary minimum volume; 50 gives half of Vmin.
        /// </summary>
        [DisplayName("%Volume del primario")]
        [Description("%Volume del digestore primario. Generalmente 50% o 67%")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PercVol2
        {
            get => getVarD("PercVol2");
            set => setVar("PercVol2", value);
        }
        /// <summary>
        /// Vmin × PercVol2 / 100.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile minimo")]
        [Description("Volume utile minimo")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VminSec
        {
            get => getVarD("VminSec");
        }
        /// <summary>
        /// 1.4 × VminSec; the setter value is overwritten on each calc.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile richiesto")]
        [Description("Volume utile richiesto circa 40% in più del volume minimo")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VminRSec
        {
            get => getVarD("VminRSec");
            set => setVar("VminRSec", value);
        }
        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("G) Digestore secondario")]
        public int nVascheSec
        {
            get => getVarI("nVascheSec");
            set => setVar("nVascheSec", value);
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Diametro")]
        [Description("Diametro del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dsec
        {
            get => getVarD("Dsec");
            set => setVar("Dsec", value);
        }
        /// <summary>
        /// π·Dsec²/4, recomputed on each calc.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupSec
        {
            get => getVarD("SupSec");
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza minima")]
        [Description("Altezza minima richiesta del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HminSec
        {
            get => getVarD("HminSec");
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HSec
        {
            get => getVarD("HSec");
            set => setVar("HSec", value);
        }
        /// <summary>
        /// SupSec × HSec × nVascheSec; compared with VminRSec in Verifica3.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume totale")]
        [Description("Volume totale digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VSec
        {
            get => getVarD("VSec");
        }
        #endregion
        #region CATEGORY H) Sistema di agitazione
        /// <summary>
        /// Its value selects the power formula, the defaults and which fields are visible.
        /// </summary>
        [DisplayName("Tipo")]
        [Description("Tipo di sistema per l'agitazione del fango")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAgitazione
        {
            get => getCheckString("TipoAgitazione", _ListofTipoAgitazione[0]);
            set => setVar("TipoAgitazione", value);
        }
        /// <summary>
        /// Pump power per m³ of required volume; defaults are 15 or 30 by load type.
        /// </summary>
        [DisplayName("Potenza specifica")]
        [Description("Potenza specifica della pompa a vite W/mc")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PotSpecPV
        {
            get => getVarD("PotSpecPV");
            set => setVar("PotSpecPV", value);
        }
        /// <summary>
        /// Divides the absorbed power, so a zero value gives infinity.
        /// </summary>
        [DisplayName("Rendimento gruppo")]
        [Description("Rendimento del gruppo moto riduttore")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double etaMR
        {
            get => getVarD("etaMR");
            set => setVar("etaMR", value);
        }
        /// <summary>
        /// kW derived from VminR by either mixing branch.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza assorbita")]
        [Description("Potenza assorbita")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pass
        {
            get => getVarD("Pass");
        }
        /// <summary>
        /// Pass × 1.3.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza installata")]
        [Description("Potenza installata")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pinst
        {
            get => getVarD("Pinst");
        }
        /// <summary>
        /// Hours per day used in the yearly energy Pass × tmedioP × 365.
        /// </summary>
        [DisplayName("Tempo medio")]
        [Description("Tempo medio di funzionamento. Valore tipico per la pompa a vite sono 3h/d, mentre per l'insufflazione è 20h/d")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmedioP
        {
            get => getVarD("tmedioP");
            set => setVar("tmedioP", value);
        }
        /// <summary>
        /// Pass × tmedioP × 365.
        /// </summary>
        [SdM(uSdM.kWh, uSdM.kWh)]
        [DisplayName("Consumo annuale")]
        [Description("Consumo annuale del sistema")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etot
        {
            get => getVarD("Etot");
        }
        /// <summary>
        /// HPrim / 3 + 1, written only in the gas-injection branch.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Contropressione")]
        [Description("Contropressione pari a 1/3 dell'altezza della vasca oltre 1 metro di ulteriore perdita di carico")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Contropressione
        {
            get => getVarD("Contropressione");
            set => setVar("Contropressione", value);
        }
        /// <summary>
        /// Read only by the gas-injection formula; default 19.
        /// </summary>
        [DisplayName("Potenza specifica")]
        [Description("Potenza specifica del compressore Wh/mc. Pari a circa 15 per i sistema con pompa a vite, 24 con insufflazione di gas ")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PotSpecCompr
        {
            get => getVarD("PotSpecCompr");
            set => setVar("PotSpecCompr", value);
        }
        /// <summary>
        /// Gas flow per m³ of tank; default 0.12.
        /// </summary>
        [DisplayName("Portata specifica")]
        [Description("Portata specifica di gas per la vasca mc/h x mc di vasca")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QSpecVasca
        {
            get => getVarD("QSpecVasca");
            set => setVar("QSpecVasca", value);
        }
        #endregion
        #region CATEGORY I) Riscaldamento
        [DisplayName("Perdite di calore")]
        [Description("Perdite di calore attraverso le pareti della vasca [°C/giorno]:" +
            "\n0.3 per sud ed isole" +
            "\n0.5 centro-nord" +
            "\n1.2 per zone montane")]
        [Category("I) Riscaldamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PerditeCalore
        {
            get => getVarD("PerditeCalore");
            set => setVar("PerditeCalore", value);
        }
        /// <summary>
        /// 300 × VPrim.
        /// </summary>
        [DisplayName("Quantità di calore dispersa")]
        [Description("Quantità di calore dispersa dalle pareti [kCal/d]")]
        [Category("I) Riscaldamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qdispersa
        {
            get => getVarD("Qdispersa");
        }
        /// <summary>
        /// Vfs × (Te − 10) × 1000.
        /// </summary>
        [DisplayName("Quantità di calore per riscaldamento")]
        [Description("Quantità di calore per riscaldare il digestore alla temperatura di esercizio [kCal/d]")]
        [Category("I) Riscaldamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qdc
        {
            get => getVarD("Qdc");
        }
        /// <summary>
        /// Qdispersa + 1.5 × Qdc.
        /// </summary>
        [DisplayName("Quantità di calore totale alla punta")]
        [Description("Quantità di calore totale necessario alla punta con Cp=1.5 [kCal/d]")]
        [Category("I) Riscaldamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QdcTotPunta
        {
            get => getVarD("QdcTotPunta");
        }
        #endregion
        #region CATEGORY L) Scambiatore di calore
        /// <summary>
        /// Averaged with TsOut to give the exchanger mean temperature; default 60.
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temp.ingresso scambiatore")]
        [Description("Temperatura di ingresso dello scambiatore")]
        [Category("L) Scambiatore di calore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double TsIn
        {
            get => getVarD("TsIn");
            set => setVar("TsIn", value);
        }
        /// <summary>
        /// Averaged with TsIn; default 40.
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temp.uscita scambiatore")]
        [Description("Temperatura di uscita dello scambiatore")]
        [Category("L) Scambiatore di calore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double TsOut
        {
            get => getVarD("TsOut");
            set => setVar("TsOut", value);
        }
        /// <summary>
        /// 450 × (mean exchanger temperature − Te).
        /// </summary>
        [DisplayName("Quantità di calore da trasferire")]
        [Description("Quantità di calore da trasferire [kCal/mq x h]")]
        [Category("L) Scambiatore di calore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QdcScamb
        {
            get => getVarD("QdcScamb");
        }
        /// <summary>
        /// QdcTotPunta / (QdcScamb × 24).
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie dello scambiatore")]
        [Category("L) Scambiatore di calore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupScamb
        {
            get => getVarD("SupScamb");
        }
        #endregion
        #region CATEGORY M) Caldaia
        /// <summary>
        /// A zero is replaced by 1 during calc before the power is split.
        /// </summary>
        [DisplayName("Numero di caldaie")]
        [Description("Numero di caldaie")]
        [Category("M) Caldaia")]
        public int numCaldaie
        {
            get => getVarI("numCaldaie");
            set => setVar("numCaldaie", value);
        }
        /// <summary>
        /// QdcTotPunta / 19.2, shared per boiler.
        /// </summary>
        [SdM(uSdM.kcal_h, uSdM.kcal_h)]
        [DisplayName("Potenza")]
        [Description("Potenza della singola caldaia")]
        [Category("M) Caldaia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PWCaldaia
        {
            get => getVarD("PWCaldaia");
        }
        /// <summary>
        /// A zero is replaced by 5400 during calc before the gas flow division.
        /// </summary>
        [DisplayName("Potere calorifero inferiore gas")]
        [Description("Potere calorifero inferiore del gas [kCalc/mc]")]
        [Category("M) Caldaia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pciGas
        {
            get => getVarD("pciGas");
            set => setVar("pciGas", value);
        }
        /// <summary>
        /// Read-only gas flow for the boiler, in the units declared by its SdM attribute.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata del gas")]
        [Description("Portata del gas")]
        [Category("M) Caldaia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QGas
        {
            get => getVarD("QGas");
        }
        #endregion
        #region Verifiche
        /// <summary>
        /// Text written by checkVerifica comparing VPrim with VminR; also shown in the tooltip.
        /// </summary>
        [DisplayName("Volume digestore")]
        [Description("Volume digestore")]
        [Category("V) Verifiche")]
        public string Verifica1
        { get => getVarS("Verifica1"); }
        /// <summary>
        /// Result text of the Fcvss range check against limiti.
        /// </summary>
        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico del digestore primario")]
        [Category("V) Verifiche")]
        public string Verifica2
        { get => getVarS("Verifica2"); }
        /// <summary>
        /// Secondary volume check, written only for double stage and hidden otherwise.
        /// </summary>
        [DisplayName("Volume digestore secondario")]
        [Description("Volume digestore secondario")]
        [Category("V) Verifiche")]
        public string Verifica3
        { get => getVarS("Verifica3"); }
        #endregion
    }
}
