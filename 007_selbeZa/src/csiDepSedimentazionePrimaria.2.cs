/*
 * Models a primary sedimentation tank whose design values are kept as named variables through
 * getVar/setVar and shown as property-grid properties. recalc is the central path. It takes Qmedia
 * and Qmax from the plant returned by getImpianto and clears the six verification texts. It then
 * either proposes default dimensions ("@default") or derives surface, volume, loads, velocities,
 * detention time and weir values from the current dimensions ("@calc"). Each derived value is
 * stored before checkVerifica compares it with the limits from getLimiti, so getTooltip and the
 * Verifica properties show the outcome of the last recalc. getHideProperties and
 * objStringConverter decide what the editor offers, based on the plant mode, the Imhoff flag and
 * the shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    public class csiDepSedimentazionePrimaria : csiElementoDep
    {
        /// <summary>
        /// Allowed weir types; entry 0 is the fallback passed to getCheckString by TipoStramazzo,
        /// and objStringConverter offers this list as the only choices.
        /// </summary>
        public static string[] _ListofTipoStramazzo = new string[] { "singolo", "doppio" };
        /// <summary>
        /// Allowed tank shapes; entry 0, "rettangolare", is the fallback for Forma and the shape
        /// recalc forces in several cases.
        /// </summary>
        public static string[] _ListofTipoForma = new string[] { "rettangolare", "circolare" };
        /// <summary>
        /// Unlike the two overloads below, this one never calls init.
        /// </summary>
        public csiDepSedimentazionePrimaria(csiComponent component) : base(component)
        {
        }
        public csiDepSedimentazionePrimaria(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the element without running init.
        /// </summary>
        public csiDepSedimentazionePrimaria(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Overwrites the base defaults with the values of the object the component returns for
            // this element's type code.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepSedimentazionePrimaria";
        }

        public override int csiType()
        {
            // Type code used by setDefault to fetch this element's default object from the
            // component.
            return 274;
        }
        public override int getIcon(int mode)
        {
            // Same icon for every mode.
            return 1314;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Each line shows a stored verification text, so the tooltip is only as current as the
            // last recalc; before any "@calc" the texts are "-".
            string _susp = "Sedimentazione primaria";
            _susp += "\nSuperficie minima: " + Verifica1;
            _susp += "\nCarico idraulico: " + Verifica2;
            _susp += "\nVelocità ascensionale: " + Verifica3;
            _susp += "\nTempo min.detenzione: " + Verifica4;
            _susp += "\nVelocità orizzontale: " + Verifica5;
            _susp += "\nQmax stramazzo: " + Verifica6;
            return _susp;
        }
        public override string[] getHideProperties()
        {
            // Starts from the base list so hidden fields of the parent stay hidden.
            List<string> list=new List<string>(base.getHideProperties());
            impianto = getImpianto();
            // In filter mode the weir and velocity inputs and checks 3 to 6 are hidden; otherwise
            // Forma is hidden, because recalc forces a rectangular tank in that mode.
            if (impianto.isFiltri())
            {
                list.AddRange( new string[] {"Cismax","TipoStramazzo","nCanalette","va","vo","tdet","Qmaxs","hs","Verifica3","Verifica4","Verifica5","Verifica6"});
            }
            else
                list.Add("Forma");
            // Imhoff is shown only in filter mode when the plant is not mixed.
            if (!impianto.isFiltri()|| impianto.isMista()) list.Add("Imhoff");
            // Hides the dimensions that do not apply: a rectangular tank hides Diam, any other
            // shape hides Lung and Larg.
            if (Forma == "rettangolare") list.AddRange( new string[] { "Diam" });
            else list.AddRange( new string[] { "Lung", "Larg" });
            return list.ToArray();
        }
        public override string getDataEditTemplate(int mode)
        {
            string result = component.getDataEditTemplateFilename(this, mode);
            // The edit template name gets "_1" for a standard tank and "_2" for an Imhoff tank.
            if (!Imhoff)result = ExtPath.AppendTo(result, "_1");
            else result = ExtPath.AppendTo(result, "_2");
            return result;
        }
        public override bool recalc(string name)
        {
            limiti = getLimiti();
            impianto = getImpianto();
            // Outside filter mode the shape is always reset to rectangular, whatever the user
            // chose.
            if (!impianto.isFiltri()) Forma = "rettangolare";
            // The flows are refreshed from the plant on every call, even for "Nome", so later
            // steps always use the current plant flows.
            setVar("Qmedia", impianto.Qn);
            setVar("Qmax", impianto.Qsed);



            // A name change needs no recalculation, so it returns before the verification texts
            // are cleared and keeps the earlier results.
            if (name.Equals("Nome")) return true; // operazione minima


           // All six results are reset first, so a branch that sets none of them leaves "-" rather
           // than stale text.
           setVar("Verifica1", "-");
           setVar("Verifica2", "-");
           setVar("Verifica3", "-");
           setVar("Verifica4", "-");
           setVar("Verifica5", "-");
           setVar("Verifica6", "-");
            // Proposes a full default design, then falls through to "@calc" to derive and verify
            // it.
            if (name.Equals("@default")) // ricalcolo dovuto
            {
                double _tdet =2;
                nVasche = 2; // numero di vasche
                // Outside filter mode: surface load 3.3 and detention 1 h; in filter mode: 1.0 and
                // 2 h. The two tanks are fixed at two.
                if (!impianto.isFiltri())
                {
                    Cismax = 3.3;
                    _tdet = 1.0;
                }
                else
                {
                    Cismax = 1.0;
                    _tdet =2;
                }
                // The design detention time is stored first because the volume line below reads it
                // back through the tdet property.
                setVar("tdet", _tdet);

                // Example outside filter mode with Qmax 600 m3/h: _smin = 600 / (2 * 3.3) = 90.9
                // m2 and _Vol = 1 * 600 / 2 = 300 m3.
                double _smin = Qmax  / (nVasche * Cismax);// superficie minima in mq
                double _Vol = tdet * Qmax / nVasche;// volume 

                Forma = "rettangolare";
                // Width and length keep a 3:1 ratio for area _smin: sqrt(90.9 / 3) = 5.5, rounded
                // to 6 (Math.Round uses banker's rounding on exact halves), so Lung = 18. Diam =
                // round(sqrt(90.9)) = 10.
                Larg = Math.Round(Math.Sqrt(_smin / 3),0);
                Lung = Math.Round(3 * Larg,0);
                Diam = Math.Round(Math.Sqrt(_smin),0);
                    // Height comes from the rounded plan, 300 / (18 * 6) = 2.78 m, so the volume
                    // matches _Vol even after rounding.
                    Alt = _Vol / (Lung * Larg);
                nCanalette = 2;
                TipoStramazzo = "singolo";
                return recalc("@calc");
            }
            else if (name.Equals("@calc")) // ricalcolo dovuto
            {
                double _smin = Qmax  / (nVasche * Cismax);// superficie minima in mq
                double _Vol = tdet * Qmax / nVasche;// volume evasca

                double _sup=0;
                double _vol=0;
                double _altasm=0;
                // Plan area depends on the shape: Lung*Larg for a rectangle, pi*Diam^2/4 for a
                // circle.
                if (Forma == "rettangolare") _sup = Lung * Larg;
                else _sup = Math.PI * Diam * Diam / 4;

                // Cross-section crossed by the horizontal flow: width times height, or diameter
                // times height for a circle.
                if (Forma == "rettangolare") _altasm = Larg*Alt;
                else _altasm=Diam*Alt;

                _vol=_sup*Alt;
                // Continuing the example (Lung 18, Larg 6, Alt 2.78, Qmedia 300): _sup = 108, _Cis
                // = 600 / 216 = 2.78 m3/m2 h and _va = 300 / 216 = 1.39.
                double _Cis = Qmax / (nVasche*_sup);// carico idrico superficiale effettivo mc/mq x h
                double _va = Qmedia / (nVasche*_sup);// velocità ascensionale in tempo secco
                // Detention time of all tanks at mean flow: 2 * 300 / 300 = 2 h. Stored later as
                // tdet, this replaces the design value set in "@default".
                double _td = nVasche*_vol/Qmedia;
                // m3/h over m2 gives m/h; dividing by 3600 gives m/s and multiplying by 1000 gives
                // mm/s. In the example 600 / (2 * 16.67 * 3600) * 1000 = 5.0 mm/s.
                double _vo = Qmax/(nVasche*_altasm*3600)*1000;// ipotesi canalizzazione flusso a centro vasca
                int n=1;
                // A double weir doubles the crest length of each channel.
                if (TipoStramazzo == "doppio") n = 2;
                // Crest length per tank is width times weir sides times channels, e.g. 6 * 1 * 2 =
                // 12 m. The next line turns it into flow per metre of crest: 600 / 2 / 12 = 25.
                double _Qmaxs = Larg*n*nCanalette; 
                _Qmaxs = Qmax / nVasche / _Qmaxs; // mc/mx h
                // The cast truncates: Larg 0.5 gives 2.5 and so nf = 2.
                int nf = (int)(Larg / 0.2); // 2 bocchette ogni 20 cm 
                // Dividing by 3.6 turns m3/h into l/s, since 1 m3/h is 1000/3600 l/s.
                double Qfrec = Qmax / nVasche/ nf/3.6; // portata di centro vasca in l/s
                // The ratio of per-opening flow to the constant is raised to 0.4, then divided by
                // 1000 to give the head stored in metres.
                double _hs = Math.Pow(Qfrec / 4.48e-05, 0.4)/1000;

                // The derived values are stored before the checks because checks 3 to 6 read them
                // back through the va, tdet, vo and Qmaxs properties.
                setVar("hs", _hs);
                setVar("va", _va);
                setVar("vo", _vo);
                setVar("tdet", _td);
                setVar("Smin", _smin);
                setVar("Sup", _sup);
                setVar("Vol", _vol);
                setVar("Cis_eff", _Cis);
                setVar("Qmaxs", _Qmaxs);
                // Sludge output is 0.6 times the plant's Qsst.
                setVar("Qfs", impianto.Qsst*(0.6));
                // This check reads the Sup and Smin properties. Sup is recomputed from Lung*Larg
                // when read, while Verifica2 uses the local _Cis directly.
                checkVerifica("Verifica1", Sup >= Smin, String.Format("Verificato Sup({0})>=Smin({1})", ExtConvert.ToString(Sup), ExtConvert.ToString(Smin)), String.Format("Non verificato Sup({0})<Smin max({1})", ExtConvert.ToString(Sup), ExtConvert.ToString(Smin)));
                checkVerifica("Verifica2", _Cis <=Cismax, String.Format("Verificato Cis({0})<=Csi max({1})", ExtConvert.ToString(_Cis), Cismax), String.Format("Non verificato Cis({0})>Cis max({1})", ExtConvert.ToString(_Cis), Cismax));
                checkVerifica("Verifica3", va <= limiti.Va_max1, String.Format("Verificato Va({0})<={1}", ExtConvert.ToString(va), ExtConvert.ToString(limiti.Va_max1)), String.Format("Non verificato Va({0})>{1}", ExtConvert.ToString(va), ExtConvert.ToString(limiti.Va_max1)));
                checkVerifica("Verifica4", tdet >= limiti.Tdet_min, String.Format("Verificato tdet({0})>={1}", ExtConvert.ToString(tdet), limiti.Tdet_min), String.Format("Non verificato tmax({0})<{1}", ExtConvert.ToString(tdet), limiti.Tdet_min));
                checkVerifica("Verifica5", vo <= limiti.vo_max, String.Format("Verificato vo({0})<={1}", ExtConvert.ToString(vo), ExtConvert.ToString(limiti.vo_max)), String.Format("Non verificato vo({0})>{1}", ExtConvert.ToString(vo), ExtConvert.ToString(limiti.vo_max)));
                checkVerifica("Verifica6", Qmaxs <= limiti.Qmax_stramazzo1, String.Format("Verificato Qmax({0})<={1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo1)), String.Format("Non verificato Qmax({0})>{1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo1)));


            }
            else
            {
                // Any other property name, such as an edited dimension, reruns only the derivation
                // and checks and keeps the current dimensions.
                return recalc("@calc");
            }
            return true;
        }
        /// <summary>
        /// Gives the editor a closed drop-down for TipoStramazzo and Forma; the exclusive flag
        /// stops free text. Other properties get null, meaning no list.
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
                if (context.PropertyDescriptor.Name.Equals("TipoStramazzo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoStramazzo);
                else if (context.PropertyDescriptor.Name.Equals("Forma"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoForma);
                else return null;
            }
        }
        /// <summary>
        /// Read-only here; it picks the edit template and, in filter mode, is hidden unless the
        /// plant is mixed.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Imhoff")]
        [Category("A) Generale")]
        public bool Imhoff
        {
            get
            {
                return getVarB("Imhoff");
            }   
        }
        [DisplayName("Carico superficiale massimo")]
        [Description("Carico superficiale mssimo m/h")]
        [Category("F) Vasca")]
        public double Cismax
        {
            get
            {
                return getVarD("Cismax");
            }
            set
            {
                setVar("Cismax", value);
            }
        }
        /// <summary>
        /// Set by recalc from the plant's Qn on every call; it has no setter.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media")]
        [Description("Portata media pari a Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia
        {
            get
            {
                return getVarD("Qmedia");
            }            
        }
        /// <summary>
        /// Set by recalc from the plant's Qsed on every call; it drives sizing, loads, velocity and
        /// weir flow.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima")]
        [Description("Portata massima pari a k*Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
         public double Qmax
        {
            get
            {
                return getVarD("Qmax");
            }            
        }
        /// <summary>
        /// Only "doppio" changes the calculation, by doubling the weir sides.
        /// </summary>
        [DisplayName("Stramazzo")]
        [Description("Tipo di stramazzo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoStramazzo
        {
            get
            {
                return getCheckString("TipoStramazzo", _ListofTipoStramazzo[0]);
            }
            set
            {
                setVar("TipoStramazzo", value);
            }
        }
        /// <summary>
        /// Multiplies the crest length in the weir flow calculation.
        /// </summary>
        [DisplayName("Numero canalette")]
        [Description("Numero canalette stramazzo")]
        [Category("F) Vasca")]
        public int nCanalette
        {
            get
            {
                return getVarI("nCanalette");
            }
            set
            {
                setVar("nCanalette", value);
            }
        }
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima")]
        [Description("Superficie minima di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Smin
        {
            get
            {
                return getVarD("Smin");
            }            
        }
        [DisplayName("Numero di vasche")]
        [Description("Numero di vasche")]
        [Category("F) Vasca")]
        public int nVasche
        {
            get
            {
                return getVarI("nVasche");
            }
            set
            {
                setVar("nVasche", value);
            }
        }
        /// <summary>
        /// Any value other than "rettangolare" is treated as circular by getHideProperties and
        /// recalc.
        /// </summary>
        [DisplayName("Forma")]
        [Description("Forma della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            get
            {
                return getCheckString("Forma", _ListofTipoForma[0]);
            }
            set
            {
                setVar("Forma", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lung
        {
            get
            {
                return getVarD("Lung");
            }
            set
            {
                setVar("Lung", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larg
        {
            get
            {
                return getVarD("Larg");
            }
            set
            {
                setVar("Larg", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Diametro")]
        [Description("Diametro della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Diam
        {
            get
            {
                return getVarD("Diam");
            }
            set
            {
                setVar("Diam", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Alt
        {
            get
            {
                return getVarD("Alt");
            }
            set
            {
                setVar("Alt", value);
            }
        }
        /// <summary>
        /// Hands Lung*Larg to setVarD under "Sup" and returns its result, rather than returning the
        /// plan area stored by recalc.
        /// </summary>
        [SdM(uSdM.mq,uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie effettiva di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sup { get { return setVarD("Sup",Lung*Larg); } }
        /// <summary>
        /// Hands Lung*Larg*Alt to setVarD under "Vol" and returns its result, like Sup.
        /// </summary>
        [SdM(uSdM.mc,uSdM.mc)]
        [DisplayName("Volume")]
        [Description("Volume effettivo di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vol { get { return setVarD("Vol",Lung*Larg*Alt); } }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità ascensionale")]
        [Description("Velocità ascensionale")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double va { get { return getVarD("va"); } }
        [SdM(uSdM.mm_sec, uSdM.mm_sec)]
        [DisplayName("Velocità orizzontale")]
        [Description("Velocità orizzontale longitudinale")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double vo { get { return getVarD("vo"); } }
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione")]
        [Description("Tempo di detenzione")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tdet { get { return getVarD("tdet"); } }
        [DisplayName("Carico idrico superficiale effettivo")]
        [Description("Carico idrico superficiale effettivo mc/mq x h")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cis_eff { get { return getVarD("Cis_eff"); } }
        [DisplayName("Portata massima stramazzo")]
        [Description("Portata massima stramazzo in mc/m/d")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmaxs { get { return getVarD("Qmaxs"); } }
        [SdM(uSdM.m,uSdM.m)]
        [DisplayName("Battente idrico stramazzo")]
        [Description("battente idrico dello stramazzo Thompson")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hs { get { return getVarD("hs"); } }
        [DisplayName("Fango di supero primario")]
        [Description("Fango di supero della sedimentazione primaria in Kg SST/d")]
        [Category("U) Uscite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs { get { return getVarD("Qfs"); } }
        [DisplayName("Superficie minima")]
        [Description("Verifica superficie minima")]
        [Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }
        [DisplayName("Carico idraulico superficiale")]
        [Description("Verifica valore carico idraulico superficiale effettivo")]
        [Category("V) Verifiche")]
        public string Verifica2 { get { return getVarS("Verifica2"); } }
        [DisplayName("Velocità ascensionale")]
        [Description("Verifica velocità ascensionale in tempo secco in m/h")]
        [Category("V) Verifiche")]
        public string Verifica3 { get { return getVarS("Verifica3"); } }
        [DisplayName("Tempo minimo di detenzione")]
        [Description("Verifica tempo minimo di detenzione idraulica nella vasca in ore")]
        [Category("V) Verifiche")]
        public string Verifica4 { get { return getVarS("Verifica4"); } }
        [DisplayName("Velocità orizzontale")]
        [Description("Verifica velocità orizzontale longitudinale in m/h (sulla portata massima)")]
        [Category("V) Verifiche")]
        public string Verifica5 { get { return getVarS("Verifica5"); } }
        /// <summary>
        /// Compares Qmaxs with the limit Qmax_stramazzo1 from getLimiti.
        /// </summary>
        [DisplayName("Qmax stramazzo")]
        [Description("Verifica massima portata allo stramazzo in mc/m x d")]
        [Category("V) Verifiche")]
        public string Verifica6 { get { return getVarS("Verifica6"); } }
    }
}
