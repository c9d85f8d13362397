/*
 * Sizes an anaerobic sludge digester and its auxiliaries (secondary digester, mixing, heating,
 * heat exchanger, boiler) as a property-grid element. Every value lives in the base class variable
 * store through getVarD/getVarI/getVarS and setVar, and the public properties are thin views of
 * that store. recalc is the single entry point: "Tipo" resets defaults through "@default", which
 * then runs "@calc", and any other edited name goes straight to "@calc". getHideProperties and
 * getDataEditTemplate read the same Tipo and TipoAgitazione strings to decide which fields and
 * which edit template the user sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
namespace selbeZa
{
    public class zenlelixDepDigestioneAnaerobica : zenlelixElementoDep
    {
        /// <summary>
        /// Category captions for the property sections; they match the Category attributes used on
        /// the properties further down.
        /// </summary>
        public const string catDigestorePrimario = "F) Digestore";
        public const string catDigestoreSecondario = "G) Digestore secondario";
        public const string catSistemaAgitazione = "H) Sistema di agitazione";
        public const string catRiscaldamento = "I) Riscaldamento";
        public const string catScambiatore = "L) Scambiatore di calore";
        public const string catCaldaia = "M) Caldaia";
        public const string catProduzioneGas = "N) Produzione gas";

        /// <summary>
        /// Choice lists for the drop-down properties; the first entry of each list is the default
        /// that getCheckString falls back to in the Tipo, TipoCarico and TipoAgitazione getters.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Singolo stadio", "Doppio stadio"};
        public static string[] _ListofTipoCarico = new string[] { "Basso carico", "Medio carico", "Alto carico" };
        public static string[] _ListofTipoStadio = new string[] { "Singolo stadio", "Doppio stadio" };
        public static string[] _ListofTipoAgitazione = new string[] { "Agitatore con pompa a vite", "Insufflazione gas biologico" };

        /// <summary>
        /// Turns the string properties that name it into closed drop-downs: both Supported and
        /// Exclusive return true, so the grid offers only the listed values and no free text.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the property's code name, not its DisplayName, so renaming
                // Tipo, TipoCarico or TipoAgitazione means updating these comparisons too.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    TypeConverter.StandardValuesCollection svc = new TypeConverter.StandardValuesCollection(_ListofTipo);
                    return svc;
                }

                if (context.PropertyDescriptor.Name.Equals("TipoCarico"))
                {
                    TypeConverter.StandardValuesCollection svc = new TypeConverter.StandardValuesCollection(_ListofTipoCarico);
                    return svc;
                }

                if (context.PropertyDescriptor.Name.Equals("Stadio"))
                {
                    TypeConverter.StandardValuesCollection svc = new TypeConverter.StandardValuesCollection(_ListofTipoStadio);
                    return svc;
                }

                if (context.PropertyDescriptor.Name.Equals("TipoAgitazione"))
                {
                    TypeConverter.StandardValuesCollection svc = new TypeConverter.StandardValuesCollection(_ListofTipoAgitazione);
                    return svc;
                }
                
                // Any other property using this converter gets null instead of a list.
                return null;
            }
        }

        #region standard

        //***************************************************************************************
        // costruttori
        //***************************************************************************************
        public zenlelixDepDigestioneAnaerobica(zenlelixComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor, this one always runs init after the base
        /// constructor.
        /// </summary>
        public zenlelixDepDigestioneAnaerobica(zenlelixComponent component, int index)
            : base(component, index)
        {
            this.init();
        }

        /// <summary>
        /// bInit lets the caller skip init, for example when the values will be filled in some
        /// other way afterwards.
        /// </summary>
        public zenlelixDepDigestioneAnaerobica(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
        }

        //***************************************************************************************
        // setDefault
        //***************************************************************************************
        public override void setDefault()
        {
            // The base defaults go first, then the values of the stored object for this element
            // type (279, from zenlelixType) are copied over them.
            base.setDefault();
            copyFrom(component.getObject(this.zenlelixType()));
        }
       
        public override void init()
        {
            base.init();
          
        }

        public override string objectName()
        {
            return "DepDigestioneAnaerobica";
        }

        public override int zenlelixType()
        {
            // Type code that setDefault uses to look up the template object in the component.
            return 279;
        }

        public override int getIcon(int mode)
        {
            return 1310;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Verifica1 is the text that recalc writes with checkVerifica, so the tooltip shows
            // the latest volume check and stays empty until a recalc has run.
            return "Digestione anaerobica" + 
                    "\nFattore di carico volumetrico: " + this.Verifica1;
        }

        #endregion

        //***************************************************************************************
        // GetHideProperties
        //***************************************************************************************
        public override string[] getHideProperties()
        {
            // Starts from the base list and adds names, so a property can appear more than once;
            // only its absence keeps it visible.
            List<string> hide = new List<string>(base.getHideProperties());

            // Tipo Agitazione
            if (TipoAgitazione.Equals(_ListofTipoAgitazione[0]))
            {
                // With the screw pump (first agitation entry) the gas-injection fields are hidden;
                // with any other choice the pump-only power and efficiency fields are hidden
                // instead.
                hide.AddRange(new string[] { "PotSpecCompr", "QSpecVasca", "Contropressione" });
            }
            else
            {
                hide.AddRange(new string[] { "PotSpecPV", "etaMR"});
            }

            // Riscaldato
            if (!Riscaldato())
                hide.AddRange(new string[] { "PerditeCalore", "Qdispersa", "Qdc", "QdcTotPunta",
                                   "TsIn", "TsOut", "QdcScamb", "SupScamb"});

            // Doppio stadio
            if (!DoppioStadio())
                hide.AddRange(new string[] { "VSec", "PercVol2", "VminSec", "VminRSec", "nVascheSec",                                 "Dsec", "SupSec", "HminSec", "HSec","numCaldaie","PWCaldaia","pciGas","QGas","TipoAgitazione","PotSpecPV","etaMR","Pass","Pinst","tmedioP","Etot","Verifica3" });

            // The single-stage list also hides TipoAgitazione and every agitation, boiler and
            // consumption output, leaving only sizing fields for that type.
            return hide.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            // The template file name gets a suffix: "_1" for double stage with screw pump, "_2"
            // for double stage with gas injection, "_3" for single stage.
            string str = component.getDataEditTemplateFilename(this, mode);
            if (Tipo.Contains("Doppio"))
            {
                if (TipoAgitazione.Contains("pompa a vite"))
                    str = ExtPath.AppendTo(str, "_1");
                else
                    str = ExtPath.AppendTo(str, "_2");
            }
            else
                str = ExtPath.AppendTo(str, "_3");
            return str;
        }

        //***************************************************************************************
        // recalc
        //***************************************************************************************
        public override bool recalc(string name)
        {
            // num holds the daily sludge volume in m3/d; both "@default" and "@calc" compute it
            // from Qfs and Cfs.
            double  num = 0;
            // limiti is refreshed on every call because Verifica2 reads limiti.rangeFcvsst at the
            // end of "@calc".
            limiti = getLimiti();
            // Qfs has no setter: it is always taken again from the plant totals (Qfs + Qfs2)
            // before anything else, so a change upstream shows up on the next recalc of any field.
            setVar("Qfs", impianto.Qfs + impianto.Qfs2);

            // se sto aggiornando il nome non faccio altro
            if (name.Equals("Nome"))
                return true;

            // se sto aggiornando tipo di digestore
            if (name.Equals("Tipo"))
            {
                // A type change first reloads the type-dependent defaults; "@default" ends by
                // calling "@calc", so one call fills every output.
                return recalc("@default");
            }

            // quando cambia tipo di digestore si caricano per prime dei parametri default
            if (name.Equals("@default"))
            {
                // Default settings by type: double stage gets medium load and a sludge age of 35
                // days, single stage gets low load and 160 days.
                if (DoppioStadio())
                {
                    TipoCarico = "Medio carico";
                    tdet = 35;
                }
                else
                {
                    // TipoCarico has to be set before the agitation defaults below, because
                    // PotSpecPV is chosen from it.
                    TipoCarico = "Basso carico";
                    tdet = 160;
                }
                if (Riscaldato())
                    Te = 35;
                else
                    Te = 10;
                // The tank geometry defaults reset any diameters and tank counts the user had
                // entered earlier.
                percSSV = 50;
                nVaschePrim = 1;
                Dprim = 12;
                // SupPrim is written with setVar because the property is read-only; it must exist
                // before HminPrim is derived from it.
                setVar("SupPrim", Math.PI* Dprim* Dprim /4);
                PercVol2 = 50;
                setVar("Qfs", impianto.Qfs + impianto.Qfs2);
                // Qfs is kg SST/d and Cfs a percentage, so Qfs*100/(Cfs*1000) gives m3/d. Example:
                // Qfs=1000, Cfs=5 gives 1000*100/5000 = 20 m3/d. If Cfs is 0, double division
                // gives Infinity (or NaN when Qfs is 0) rather than an exception, and that carries
                // into every volume.
                num = (Qfs * 100 / (Cfs * 1000));
                // Example continued: 20 m3/d * 35 d = 700 m3 minimum, and a 1.4 factor gives 980
                // m3 required.
                double Vmin = num * tdet;
                double VminR = Vmin * 1.4;
                setVar("Vmin", Vmin);
                setVar("VminR", VminR);
                // Example: Dprim=12 gives SupPrim = pi*144/4 ≈ 113.1 m2, so HminPrim ≈ 980/113.1 ≈
                // 8.66 m and the default HPrim ≈ 9.66 m, 1 m above the minimum.
                setVar("HminPrim", VminR / SupPrim);
                setVar("HPrim", HminPrim + 1);
                // The secondary volume is PercVol2 percent of the primary minimum: 700*50/100 =
                // 350 m3, required 490 m3.
                double VminSec = (Vmin * PercVol2) / 100;
                double VminRSec = VminSec * 1.4;
                // Dsec is set before SupSec is computed from it; with 10 m, SupSec ≈ 78.54 m2,
                // HminSec ≈ 6.24 m, and the default HSec adds 1.5 m.
                Dsec = 10;
                nVascheSec = 1;
                setVar("SupSec", Math.PI * Dsec * Dsec / 4);
                setVar("VminSec", VminSec);
                setVar("VminRSec", VminRSec);
                setVar("HminSec", VminRSec / SupSec);
                setVar("HSec", HminSec + 1.5);
                // The agitation defaults depend on the current TipoAgitazione, which "@default"
                // does not change. Screw pump: 15 W/m3 at medium load, otherwise 30, efficiency
                // 0.8, 3 h/d. Gas injection: 20 h/d, 19 Wh/m3 and 0.12 m3/h per m3 of tank.
                if (TipoAgitazione.Equals(_ListofTipoAgitazione[0]))
                {
                    if (TipoCarico.Equals("Medio carico"))
                        PotSpecPV = 15;
                    else
                        PotSpecPV = 30;
                    etaMR = 0.8;
                    tmedioP = 3;
                }
                else
                {
                    tmedioP = 20;
                    PotSpecCompr = 19;
                    QSpecVasca = 0.12;
                }
                // Heating defaults are applied only when Riscaldato is true; otherwise the earlier
                // TsIn, TsOut, pciGas and numCaldaie values are left as they were.
                if (Riscaldato())
                {
                    PerditeCalore = 0.5;
                    setVar("TsIn", 60);
                    setVar("TsOut", 40);
                    pciGas= 5400;
                    numCaldaie = 1;
                }

                // "@default" returns the result of "@calc", so the checks at the end of "@calc"
                // always run after a type change.
                return recalc("@calc");
            }

            if (name.Equals("@calc"))
            {

                // These are the same volume formulas as in "@default", repeated so that edits to
                // Cfs, tdet or PercVol2 take effect. HminPrim and HSec are not recomputed here, so
                // the heights the user entered are kept.
                num = (Qfs * 100 / (Cfs * 1000));
                double Vmin = num * tdet;
                double VminR = Vmin * 1.4;
                setVar("Vmin", Vmin);
                setVar("VminR", VminR);

                double VminSec = (Vmin * PercVol2) / 100;
                double VminRSec = VminSec * 1.4;
                // SupSec is written before HminSec is derived from it. SupSec is written again
                // below with the same value.
                setVar("SupSec", Math.PI * Dsec * Dsec / 4);
                setVar("VminSec", VminSec);
                setVar("VminRSec", VminRSec);
                setVar("HminSec", VminRSec / SupSec);

                setVar("SupPrim", Math.PI * Dprim * Dprim / 4);
                // VPrim is the built volume from the entered geometry: 113.1 m2 * 9.66 m * 1 tank
                // ≈ 1092.5 m3 in the running example. It is this value, not VminR, that Verifica1
                // and the heating losses use.
                setVar("VPrim", SupPrim * HPrim * nVaschePrim);
                setVar("SupSec", Math.PI * Dsec * Dsec / 4);
                setVar("VSec", SupSec * HSec * nVascheSec);
                // Vfs is stored here and read back through the property in the heating block
                // below, so this write must come first.
                setVar("Vfs", num);
                // Volumetric load factor on the required volume: 1000/980 ≈ 1.02 kg SST/m3 per
                // day. Verifica2 tests it against limiti.rangeFcvsst.
                setVar("Fcvss", Qfs / VminR);

                // The branch is chosen with Contains("pompa"), while getHideProperties compares
                // with the first list entry; both pick the screw pump for the standard value.
                if (TipoAgitazione.Contains("pompa"))
                {
                    // Screw pump: required volume times W/m3, divided by 1000 for kW and by the
                    // gear efficiency. Example: 980*15/(1000*0.8) = 18.375 kW absorbed, *1.3 ≈
                    // 23.9 kW installed, *3 h/d *365 ≈ 20,120 kWh per year.
                    double Pass = (VminR * PotSpecPV) / (1000 * etaMR);
                    setVar("Pass", Pass);
                    double Pinst = Pass * 1.3;
                    setVar("Pinst", Pinst);
                    double Etot = Pass * tmedioP * 365;
                    setVar("Etot", Etot);
                }
                else
                {
                    // Gas injection: the back pressure is a third of the primary height plus 1 m
                    // (9.66/3+1 ≈ 4.22 m). The power is 980 m3 * 0.12 * 19 / 1000 ≈ 2.23 kW.
                    Contropressione = (HPrim/3)+1;
                    double Pass = (VminR * QSpecVasca * PotSpecCompr) / 1000;
                    setVar("Pass", Pass);
                    double Pinst = Pass*1.3;
                    setVar("Pinst", Pinst);
                    double Etot = Pass * tmedioP * 365;
                    setVar("Etot", Etot);
                }
                if (Riscaldato())
                {
                    // The local Te (10 °C) is the temperature the sludge is heated from, while
                    // this.Te is the operating temperature, so DifT = 35-10 = 25 with the heated
                    // defaults.
                    double Cp = 1000;
                    double Te = 10;
                    // Wall losses use 300 per m3 of built volume: 300*1092.5 ≈ 327,760 kcal/d.
                    double Qdispersa = 300 * VPrim;
                    setVar("Qdispersa", Qdispersa);
                    double DifT = this.Te - Te;
                    // Heat to warm the daily sludge: Vfs * DifT * Cp = 20*25*1000 = 500,000
                    // kcal/d. The peak total adds a 1.5 factor only to this part: 327,760 +
                    // 750,000 ≈ 1,077,760 kcal/d.
                    double Qdc = Vfs * DifT * Cp ;
                    setVar("Qdc", Qdc);
                    double QdcTot = Qdispersa + 1.5 * Qdc;
                    setVar("QdcTotPunta", QdcTot);
                    // Exchanger transfer per m2 per hour is 450 times the mean hot-side
                    // temperature above the operating temperature: 450*((60+40)/2-35) = 6,750. If
                    // that mean equals Te, the division below is by zero and gives Infinity.
                    double QdcScamb = 450 * ((TsIn + TsOut) / 2 - this.Te);
                    // This reads QdcTotPunta back from the store, so the setVar just above must
                    // run first. Example: 1,077,760/(6,750*24) ≈ 6.65 m2.
                    double SupScamb = QdcTotPunta / (QdcScamb * 24);
                    setVar("QdcScamb", QdcScamb);
                    setVar("SupScamb", SupScamb);
                    // Zero boiler count or heating value is replaced with 1 and 5400 and stored,
                    // so the divisions below never use 0.
                    if(numCaldaie == 0)
                        numCaldaie = 1;
                    if (pciGas == 0)
                        pciGas = 5400;

                    // Daily peak heat over 24 h with 0.8 efficiency, split over the boilers:
                    // 1,077,760/19.2 ≈ 56,133 kcal/h per boiler, then /5400 ≈ 10.4 m3/h of gas.
                    double PwCaldaia = (QdcTot / (0.8 * 24)) / numCaldaie;
                    setVar("PWCaldaia", PwCaldaia);
                    double Qgas = PwCaldaia / pciGas; 
                    setVar("Qgas", Qgas);
                }
 
                // Verifica1 passes when the built primary volume reaches the required one (1092.5
                // >= 980 in the example); checkVerifica receives both the pass and fail messages.
                checkVerifica("Verifica1", VPrim >= VminR, string.Format("Verificato Volume({0}) >= {1}", ExtConvert.ToString(VPrim), ExtConvert.ToString(VminR)), string.Format("Non verificato Volume({0}) <= {1}", ExtConvert.ToString(VPrim), ExtConvert.ToString(VminR)));
                checkVerifica("Verifica2", zenlelixRange.inRange(limiti.rangeFcvsst, Fcvss), string.Format("Verificato Fcvsst({0}) in {1}", ExtConvert.ToString(Fcvss), limiti.rangeFcvsst), string.Format("Non verificato Fcvsst({0}) non in {1}", ExtConvert.ToString(Fcvss), limiti.rangeFcvsst));
                // Verifica3 is only rewritten for double stage, so after a switch to single stage
                // it keeps its last text, and getHideProperties hides it.
                if (DoppioStadio())
                    checkVerifica("Verifica3", VSec >= VminRSec, string.Format("Verificato Volume({0}) >= {1}", ExtConvert.ToString(VSec), ExtConvert.ToString(VminRSec)), string.Format("Non verificato Volume({0}) <= {1}", ExtConvert.ToString(VSec), ExtConvert.ToString(VminRSec)));

            }
            else
            {
                // Any other edited property recalculates everything through "@calc"; "@default" is
                // reached only from a Tipo change.
                return recalc("@calc");
            }

            return true;
        }


        /// <summary>
        /// The stage, heating and pre-thickening tests all search for a substring of Tipo, so they
        /// depend on the wording of _ListofTipo.
        /// </summary>
        private bool DoppioStadio()
        {
            return Tipo.Contains("Doppio");
        }

        private bool Riscaldato()
        {
            // Heating is tied to the double-stage type: it returns true exactly when Tipo contains
            // "Doppio".
            return Tipo.Contains("Doppio");
        }

        private bool Preispessimento()
        {
            return Tipo.Contains("Singolo");
        }


        //***************************************************************************************
        // A) Generale

        #region A) Generale

        [DisplayName("Tipo"), Category("A) Generale"), Description("Tipo di digestore"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }

        /// <summary>
        /// Like Tipo, an empty or unknown stored value is read back through getCheckString with the
        /// first list entry as the fallback.
        /// </summary>
        [DisplayName("Tipo di carico"), Category("A) Generale"), Description("Tipo di carico"), TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoCarico { get { return getCheckString("TipoCarico", _ListofTipoCarico[0]); } set { setVar("TipoCarico", value); } }

        /// <summary>
        /// With the defaults, Te is 35 °C for the double-stage (heated) type and 10 °C for single
        /// stage; the heat and exchanger formulas use it as this.Te.
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura di esercizio"), Category("A) Generale"), Description("Temperatura di esercizio"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Te { get { return getVarD("Te"); } set { setVar("Te", value); } }

        [ DisplayName("Riduzione SSV"), Category("A) Generale"), Description("Riduzione SSV in %")]
        public double percSSV { get { return getVarD("percSSV"); } set { setVar("percSSV", value); } }

        /// <summary>
        /// Stored as an integer number of days; it multiplies the daily sludge volume to give Vmin.
        /// </summary>
        [SdM(uSdM.gg, uSdM.gg), DisplayName("Età del fango"), Category("A) Generale"), Description("Età del fango")]
        public int tdet { get { return getVarI("tdet"); } set { setVar("tdet", value); } }

        #endregion

        //***************************************************************************************
        // C) Ingressi

        #region C) Ingressi

             [DisplayName("Fango di supero"), Category("C) Ingressi"), Description("Fango di supero giornaliero da digerire kg SST/giorno"), TypeConverter(typeof(selneNorDoubleConverter))]
             public double Qfs { get { return getVarD("Qfs"); } }

             /// <summary>
             /// Entered as a percentage, for example 5 for 5 %, which the volume formula converts
             /// to kg/m3 by multiplying by 1000/100.
             /// </summary>
             [DisplayName("Concentrazione fango di supero %"), Category("C) Ingressi"), Description("Concentrazione di fango di supero in %"), TypeConverter(typeof(selneNorDoubleConverter))]
             public double Cfs { get { return getVarD("Cfs"); } set { setVar("Cfs", value); } }

             /// <summary>
             /// Read-only: recalc writes the computed daily volume here under "Vfs".
             /// </summary>
             [DisplayName("Volume fango"), Category("C) Ingressi"), Description("Volume di fango di supero mc/giorno"), TypeConverter(typeof(selneNorDoubleConverter))]
             public double Vfs { get { return getVarD("Vfs"); } }

        #endregion

        //***************************************************************************************
        // Digestore Primario

        #region  Digestore Primario

            [SdM( uSdM.mc, uSdM.mc), DisplayName("Volume utile minimo"), Category("F) Digestore"), Description("Volume utile minimo"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Vmin { get { return getVarD("Vmin"); } }

            /// <summary>
            /// Written by recalc as Vmin * 1.4; a value set through this setter is replaced on the
            /// next recalc.
            /// </summary>
            [SdM( uSdM.mc, uSdM.mc), DisplayName("Volume utile richiesto"), Category("F) Digestore"), Description("Volume utile richiesto circa 40% in più del volume minimo"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double VminR { get { return getVarD("VminR"); } set { setVar("VminR", value); } }

            [DisplayName("Numero di vasche"), Category("F) Digestore"), Description("Numero vasche in parallelo")]
            public int nVaschePrim { get { return getVarI("nVaschePrim"); } set { setVar("nVaschePrim", value); } }

            /// <summary>
            /// Changing the diameter does not change HPrim, so VPrim follows the diameter directly
            /// and Verifica1 can flip.
            /// </summary>
            [SdM( uSdM.m, uSdM.m), DisplayName("Diametro"), Category("F) Digestore"), Description("Diametro del digestore primario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Dprim { get { return getVarD("Dprim"); } set { setVar("Dprim", value); } }

            [SdM( uSdM.mq, uSdM.mq), DisplayName("Superficie"), Category("F) Digestore"), Description("Superficie del digestore primario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double SupPrim { get { return getVarD("SupPrim"); } }

            [SdM( uSdM.m, uSdM.m), DisplayName("Altezza minima"), Category("F) Digestore"), Description("Altezza minima richiesta del digestore primario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double HminPrim { get { return getVarD("HminPrim"); } }

            [SdM( uSdM.m, uSdM.m), DisplayName("Altezza"), Category("F) Digestore"), Description("Altezza del digestore primario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double HPrim { get { return getVarD("HPrim"); } set { setVar("HPrim", value); } }

            [SdM( uSdM.mc, uSdM.mc), DisplayName("Volume totale"), Category("F) Digestore"), Description("Volume totale digestore"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double VPrim { get { return getVarD("VPrim"); } }

            /// <summary>
            /// recalc overwrites it with Qfs / VminR every time, so a value entered here does not
            /// last.
            /// </summary>
            [DisplayName("Fattore di carico volumetrico"), Category("F) Digestore"), Description("Fattore di carico volumetrico kg SST/ mc x d"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Fcvss { get { return getVarD("Fcvss"); } set { setVar("Fcvss", value); } }

        #endregion

        //***************************************************************************************
        // Digestore Secondario

        #region  Digestore Secondario

            [DisplayName("%Volume del primario"), Category("G) Digestore secondario"), Description("%Volume del digestore primario. Generalmente 50% o 67%"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double PercVol2 { get { return getVarD("PercVol2"); } set { setVar("PercVol2", value); } }

            [SdM( uSdM.mc, uSdM.mc), DisplayName("Volume utile minimo"), Category("G) Digestore secondario"), Description("Volume utile minimo"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double VminSec { get { return getVarD("VminSec"); } }

            [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume utile richiesto"), Category("G) Digestore secondario"), Description("Volume utile richiesto circa 40% in più del volume minimo"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double VminRSec { get { return getVarD("VminRSec"); } set { setVar("VminRSec", value); } }

            [DisplayName("Numero di vasche"), Category("G) Digestore secondario"), Description("Numero vasche in parallelo")]
            public int nVascheSec { get { return getVarI("nVascheSec"); } set { setVar("nVascheSec", value); } }

            [SdM( uSdM.m, uSdM.m), DisplayName("Diametro"), Category("G) Digestore secondario"), Description("Diametro del digestore secondario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Dsec { get { return getVarD("Dsec"); } set { setVar("Dsec", value); } }

            [SdM( uSdM.mq, uSdM.mq), DisplayName("Superficie"), Category("G) Digestore secondario"), Description("Superficie del digestore secondario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double SupSec { get { return getVarD("SupSec"); } }

            [SdM( uSdM.m, uSdM.m), DisplayName("Altezza minima"), Category("G) Digestore secondario"), Description("Altezza minima richiesta del digestore secondario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double HminSec { get { return getVarD("HminSec"); } }

            [SdM( uSdM.m, uSdM.m), DisplayName("Altezza"), Category("G) Digestore secondario"), Description("Altezza del digestore secondario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double HSec { get { return getVarD("HSec"); } set { setVar("HSec", value); } }

            [SdM( uSdM.mc, uSdM.mc), DisplayName("Volume totale"), Category("G) Digestore secondario"), Description("Volume totale digestore secondario"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double VSec { get { return getVarD("VSec"); } }

        #endregion

        //***************************************************************************************
        // Sistema di Agitazione

        #region Sistema di Agitazione

            [DisplayName("Tipo"), Category("H) Sistema di agitazione"), Description("Tipo di sistema per l'agitazione del fango"), TypeConverterAttribute(typeof(objStringConverter))]
            public string TipoAgitazione { get { return getCheckString("TipoAgitazione", _ListofTipoAgitazione[0]); } set { setVar("TipoAgitazione", value); } }

            [DisplayName("Potenza specifica"), Category("H) Sistema di agitazione"), Description("Potenza specifica della pompa a vite W/mc"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double PotSpecPV { get { return getVarD("PotSpecPV"); } set { setVar("PotSpecPV", value); } }

            [DisplayName("Rendimento gruppo"), Category("H) Sistema di agitazione"), Description("Rendimento del gruppo moto riduttore"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double etaMR { get { return getVarD("etaMR"); } set { setVar("etaMR", value); } }

            [SdM( uSdM.kW, uSdM.kW), DisplayName("Potenza assorbita"), Category("H) Sistema di agitazione"), Description("Potenza assorbita"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Pass { get { return getVarD("Pass"); }  }

            [SdM( uSdM.kW, uSdM.kW), DisplayName("Potenza installata"), Category("H) Sistema di agitazione"), Description("Potenza installata"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Pinst { get { return getVarD("Pinst"); } }

            /// <summary>
            /// Hours per day of operation; Etot multiplies the absorbed power by it and by 365.
            /// </summary>
            [DisplayName("Tempo medio"), Category("H) Sistema di agitazione"), Description("Tempo medio di funzionamento. Valore tipico per la pompa a vite sono 3h/d, mentre per l'insufflazione è 20h/d"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double tmedioP { get { return getVarD("tmedioP"); } set { setVar("tmedioP", value); } }

            [SdM( uSdM.kWh, uSdM.kWh), DisplayName("Consumo annuale"), Category("H) Sistema di agitazione"), Description("Consumo annuale del sistema"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Etot { get { return getVarD("Etot"); } }

            [SdM( uSdM.m, uSdM.m), DisplayName("Contropressione"), Category("H) Sistema di agitazione"), Description("Contropressione pari a 1/3 dell'altezza della vasca oltre 1 metro di ulteriore perdita di carico"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Contropressione { get { return getVarD("Contropressione"); } set { setVar("Contropressione", value); } }

            /// <summary>
            /// Used only in the gas-injection formula, together with QSpecVasca and the required
            /// volume.
            /// </summary>
            [DisplayName("Potenza specifica"), Category("H) Sistema di agitazione"), Description("Potenza specifica del compressore Wh/mc. Pari a circa 15 per i sistema con pompa a vite, 24 con insufflazione di gas "), TypeConverter(typeof(selneNorDoubleConverter))]
            public double PotSpecCompr { get { return getVarD("PotSpecCompr"); } set { setVar("PotSpecCompr", value); } }
            
            [DisplayName("Portata specifica"), Category("H) Sistema di agitazione"), Description("Portata specifica di gas per la vasca mc/h x mc di vasca"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double QSpecVasca { get { return getVarD("QSpecVasca"); } set { setVar("QSpecVasca", value); } }

        #endregion

        //***************************************************************************************
        // Riscaldamento Digestore Primario

        #region Riscaldamento Digestore Primario
            [DisplayName("Perdite di calore"), Category("I) Riscaldamento"), Description("Perdite di calore attraverso le pareti della vasca [°C/giorno]:\n0.3 per sud ed isole\n0.5 centro-nord\n1.2 per zone montane"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double PerditeCalore{ get { return getVarD("PerditeCalore"); } set { setVar("PerditeCalore", value); } }

            [DisplayName("Quantità di calore dispersa"), Category("I) Riscaldamento"), Description("Quantità di calore dispersa dalle pareti [kCal/d]"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Qdispersa { get { return getVarD("Qdispersa"); } }

            [DisplayName("Quantità di calore per riscaldamento"), Category("I) Riscaldamento"), Description("Quantità di calore per riscaldare il digestore alla temperatura di esercizio [kCal/d]"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double Qdc { get { return getVarD("Qdc"); } }

            /// <summary>
            /// Includes the 1.5 peak factor on the sludge warming share only, not on the wall
            /// losses.
            /// </summary>
            [DisplayName("Quantità di calore totale alla punta"), Category("I) Riscaldamento"), Description("Quantità di calore totale necessario alla punta con Cp=1.5 [kCal/d]"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double QdcTotPunta { get { return getVarD("QdcTotPunta"); } }

        #endregion

        //***************************************************************************************
        // Scambiatore

        #region Scambiatore

            [SdM( uSdM.gradoc, uSdM.gradoc), DisplayName("Temp.ingresso scambiatore"), Category("L) Scambiatore di calore"), Description("Temperatura di ingresso dello scambiatore"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double TsIn { get { return getVarD("TsIn"); } set { setVar("TsIn", value); } }
            
            [SdM( uSdM.gradoc, uSdM.gradoc), DisplayName("Temp.uscita scambiatore"), Category("L) Scambiatore di calore"), Description("Temperatura di uscita dello scambiatore"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double TsOut { get { return getVarD("TsOut"); } set { setVar("TsOut", value); } }

            [DisplayName("Quantità di calore da trasferire"), Category("L) Scambiatore di calore"), Description("Quantità di calore da trasferire [kCal/mq x h]"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double QdcScamb { get { return getVarD("QdcScamb"); } }

            [SdM( uSdM.mq, uSdM.mq), DisplayName("Superficie"), Category("L) Scambiatore di calore"), Description("Superficie dello scambiatore"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double SupScamb { get { return getVarD("SupScamb"); } }
        #endregion

        //***************************************************************************************
        // Caldaia

        #region Caldaia

            [DisplayName("Numero di caldaie"), Category("M) Caldaia"), Description("Numero di caldaie")]
            public int numCaldaie { get { return getVarI("numCaldaie"); } set { setVar("numCaldaie", value); } }

            [SdM( uSdM.kcal_h, uSdM.kcal_h), DisplayName("Potenza"), Category("M) Caldaia"), Description("Potenza della singola caldaia"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double PWCaldaia { get { return getVarD("PWCaldaia"); }  }

            /// <summary>
            /// Stored as 5400 whenever it is 0 and the heating block runs; Qgas is the boiler power
            /// divided by this value.
            /// </summary>
            [DisplayName("Potere calorifero inferiore gas"), Category("M) Caldaia"), Description("Potere calorifero inferiore del gas [kCalc/mc]"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double pciGas { get { return getVarD("pciGas"); } set { setVar("pciGas", value); } }
        
            [SdM( uSdM.mc_h, uSdM.mc_h), DisplayName("Portata del gas"), Category("M) Caldaia"), Description("Portata del gas"), TypeConverter(typeof(selneNorDoubleConverter))]
            public double QGas { get { return getVarD("QGas"); } }

        #endregion

        //***************************************************************************************
        // Verifiche

        #region V) Verifiche

            [DisplayName("Volume digestore"), Category("V) Verifiche"), Description("Volume digestore")]
            public string Verifica1 { get { return getVarS("Verifica1"); } }

            /// <summary>
            /// Reflects the comparison of Fcvss with limiti.rangeFcvsst, both taken at the time of
            /// the last recalc.
            /// </summary>
            [DisplayName("Fattore di carico volumetrico"), Category("V) Verifiche"), Description("Fattore di carico volumetrico del digestore primario")]
            public string Verifica2 { get { return getVarS("Verifica2"); } }

            [DisplayName("Volume digestore secondario"), Category("V) Verifiche"), Description("Volume digestore secondario")]
            public string Verifica3 { get { return getVarS("Verifica3"); } }

        #endregion
    }
}
