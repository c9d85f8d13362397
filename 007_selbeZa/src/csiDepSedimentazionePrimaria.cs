/*
 * Models a primary sedimentation tank as a plant element whose values live in named variables read
 * and written through getVar/setVar. recalc is the core: it pulls average and maximum flow from
 * the plant, optionally sizes the tank under "@default", then under "@calc" derives surface,
 * volume, velocities, detention time and weir loads and checks them against the plant limits. The
 * plant's filter and mixed modes decide which properties the grid hides and, with Imhoff, which
 * edit template is used. A nested string converter supplies the fixed choices for the weir type
 * and tank shape.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Primary sedimentation element; most properties are read-only views of variables that recalc
    /// fills in.
    /// </summary>
    public class csiDepSedimentazionePrimaria : csiElementoDep
    {
        /// <summary>
        /// Unlike the indexed constructors, this one never calls init.
        /// </summary>
        public csiDepSedimentazionePrimaria(csiComponent component)
            : base(component)
        {
        }

        public csiDepSedimentazionePrimaria(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller choose whether init runs after the base constructor.
        /// </summary>
        public csiDepSedimentazionePrimaria(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Resets through the base first, then copies values from the component's stored object of
        /// the same csiType, so type 274 must map to a compatible object.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
        }

        #region getbasic methods

        public override string objectName()
        {
            return "DepSedimentazionePrimaria";
        }

        public override int csiType()
        {
            return 274;
        }

        public override int getIcon(int mode)
        {
            return 1314;
        }
        #endregion

        /// <summary>
        /// Builds a plain newline-separated summary of the six check results, which read "-" until
        /// a calculation has stored a verdict.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string html = "Sedimentazione primaria";
            html += "\nSuperficie minima: " + Verifica1;
            html += "\nCarico idraulico: " + Verifica2;
            html += "\nVelocità ascensionale: " + Verifica3;
            html += "\nTempo min.detenzione: " + Verifica4;
            html += "\nVelocità orizzontale: " + Verifica5;
            html += "\nQmax stramazzo: " + Verifica6;
            return html;
        }

        /// <summary>
        /// Starts from the base list. In filter mode the weir and velocity fields and checks 3 to 6
        /// are hidden; otherwise Forma is hidden because recalc forces a rectangular shape there.
        /// Imhoff shows only for filter plants that are not mixed. The shape then hides either Diam
        /// or Lung and Larg.
        /// </summary>
        public override string[] getHideProperties()
        {
            var hideProperties = new List<string>(base.getHideProperties());
            // impianto is refreshed here so the visibility follows the plant's current mode.
            impianto = getImpianto();
            if (impianto.isFiltri())
            {
                hideProperties.AddRange(new string[] { "Cismax", "TipoStramazzo", "nCanalette", "va", "vo", "tdet", "Qmaxs", "hs", "Verifica3", "Verifica4", "Verifica5", "Verifica6" });
            }
            else
            {
                hideProperties.Add("Forma");
            }
            if ((!impianto.isFiltri()) || (impianto.isMista()))
            {
                hideProperties.Add("Imhoff");
            }
            if (Forma == "rettangolare")
                hideProperties.AddRange(new string[] { "Diam" });
            else
                hideProperties.AddRange(new string[] { "Lung", "Larg" });
            return hideProperties.ToArray();
        }

        /// <summary>
        /// The first entry of each list is the fallback that the matching getter passes to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofTipoStramazzo = new string[] { "singolo", "doppio" };

        public static string[] _ListofTipoForma = new string[] { "rettangolare", "circolare" };

        /// <summary>
        /// Picks the "_1" variant of the component's edit template when Imhoff is off and "_2" when
        /// it is on.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            var template = component.getDataEditTemplateFilename(this, mode);
            if (!Imhoff)
                template = ExtPath.AppendTo(template, "_1");
            else
                template = ExtPath.AppendTo(template, "_2");
            return template;
        }

        public override bool recalc(string name)
        {
            limiti = getLimiti();
            impianto = getImpianto();
            // Without filters only the rectangular shape is allowed, which matches Forma being
            // hidden in that mode.
            if (!impianto.isFiltri())
                Forma = "rettangolare";

            // Qmedia and Qmax have no setters and are only ever copied from the plant's Qn and
            // Qsed.
            setVar("Qmedia", impianto.Qn);
            setVar("Qmax", impianto.Qsed);

            if (name.Equals("Nome"))
            {
                return true;
            }

            // Clears the verdicts so a stale result never survives a recalculation that changes
            // the inputs.
            setVar("Verifica1", "-"); setVar("Verifica2", "-"); setVar("Verifica3", "-");
            setVar("Verifica4", "-"); setVar("Verifica5", "-"); setVar("Verifica6", "-");

            if (name.Equals("@default"))
            {
                // Default sizing uses two tanks. Cismax is 3.3 with a detention time of 1 h
                // without filters, and 1.0 with 2 h with filters.
                var tdet = 2.0;
                nVasche = 2;
                if (!impianto.isFiltri())
                {
                    Cismax = 3.3;
                    tdet = 1.0;
                }
                else
                {
                    Cismax = 1.0;
                    tdet = 2.0;
                }
                setVar("tdet", tdet);
                // c is the minimum area per tank and d the volume per tank. d reads the stored
                // tdet set just above, not the local variable. Example without filters and Qmax
                // 198: c = 198/(2*3.3) = 30 and d = 1*198/2 = 99.
                var c = Qmax / (nVasche * Cismax);
                var d = this.tdet * Qmax / nVasche;
                Forma = "rettangolare";
                // The rectangle is sized with a 3:1 length-to-width ratio, and Diam gives the same
                // area as a square. Continuing the example: Larg = round(sqrt(10)) = 3, Lung = 9,
                // Diam = round(sqrt(30)) = 5, and Alt = 99/27 ≈ 3.67.
                Larg = Math.Round(Math.Sqrt(c / 3), 0);
                Lung = Math.Round(3 * Larg, 0);
                Diam = Math.Round(Math.Sqrt(c), 0);
                Alt = d / (Lung * Larg);
                nCanalette = 2;
                TipoStramazzo = "singolo";
                return recalc("@calc");
            }

            if (name.Equals("@calc"))
            {
                // Locals here shadow the same-named properties. The values are stored with setVar
                // below, and the checks read the properties back through this.
                double Smin = Qmax / (nVasche * Cismax);
                double Sup = 0;
                double Vol = 0;
                double Lati = 0;
                // The surface is length times width, or π·D²/4 for a circle. Lati is the vertical
                // cross-section that the flow crosses: width or diameter times height.
                if (Forma == "rettangolare")
                    Sup = Lung * Larg;
                else
                    Sup = Math.PI * Diam * Diam / 4.0;
                if (Forma == "rettangolare")
                    Lati = Larg * Alt;
                else
                    Lati = Diam * Alt;

                Vol = Sup * Alt;
                // Cis_eff is the surface load per tank at peak flow, and va the rise rate at
                // average flow. A zero tank count or a zero surface gives infinite or NaN results.
                double Cis_eff = Qmax / (nVasche * Sup);
                double va = Qmedia / (nVasche * Sup);
                // Qmax per tank in m³/h is divided by 3600 to get m³/s, then by the cross-section
                // to get m/s, and multiplied by 1000 for mm/s.
                double vo = Qmax / (nVasche * Lati * 3600) * 1000;
                // The detention time is the total volume of all tanks over the average flow, so
                // with m³/h flows it is in hours. A zero Qmedia makes it infinite.
                double tdet = nVasche * Vol / Qmedia;

                // A double weir counts each channel edge twice.
                int ns = 1;
                if (TipoStramazzo == "doppio")
                    ns = 2;

                // The weir length per tank is the width times the edge factor times the channel
                // count. For example, Larg 3 with a double weir and 2 channels gives 12 m, so Qmax
                // 198 over 2 tanks gives 99/12 = 8.25 per metre.
                double L_stramazzo = Larg * ns * nCanalette;
                double Qmax_stramazzo = Qmax / nVasche / L_stramazzo;
                // The number of weir notches is the width divided by 0.2 m, truncated toward zero.
                // A width under 0.2 gives zero notches and an infinite head.
                int numerostramazzi = (int)(Larg / 0.2);
                // The head over each notch comes from the flow per notch raised to the power 0.4,
                // then divided by 1000.
                double hi = Math.Pow(Qmax / nVasche / numerostramazzi / 3.6 / 0.0000448, 0.4) / 1000;
                setVar("hs", hi);

                setVar("va", va);
                setVar("vo", vo);
                setVar("tdet", tdet);
                setVar("Smin", Smin);
                setVar("Sup", Sup);
                setVar("Vol", Vol);
                setVar("Cis_eff", Cis_eff);
                setVar("Qmaxs", Qmax_stramazzo);
                // The primary sludge output is set to 60% of the plant's Qsst.
                setVar("Qfs", impianto.Qsst * 0.60);

                // Each check is given the condition with a pass text and a fail text. The
                // comparisons use the values just stored, read back through the properties.
                checkVerifica("Verifica1", this.Sup >= this.Smin,
                    string.Format("Verificato Sup({0})>=Smin({1})", ExtConvert.ToString(this.Sup), ExtConvert.ToString(this.Smin)),
                    string.Format("Non verificato Sup({0})<Smin max({1})", ExtConvert.ToString(this.Sup), ExtConvert.ToString(this.Smin)));
                // Cismax is formatted directly, without ExtConvert, unlike most other values.
                checkVerifica("Verifica2", Cis_eff <= Cismax,
                    string.Format("Verificato Cis({0})<=Csi max({1})", ExtConvert.ToString(Cis_eff), Cismax),
                    string.Format("Non verificato Cis({0})>Cis max({1})", ExtConvert.ToString(Cis_eff), Cismax));
                checkVerifica("Verifica3", this.va <= limiti.Va_max1,
                    string.Format("Verificato Va({0})<={1}", ExtConvert.ToString(this.va), ExtConvert.ToString(limiti.Va_max1)),
                    string.Format("Non verificato Va({0})>{1}", ExtConvert.ToString(this.va), ExtConvert.ToString(limiti.Va_max1)));
                checkVerifica("Verifica4", this.tdet >= limiti.Tdet_min,
                    string.Format("Verificato tdet({0})>={1}", ExtConvert.ToString(this.tdet), limiti.Tdet_min),
                    string.Format("Non verificato tmax({0})<{1}", ExtConvert.ToString(this.tdet), limiti.Tdet_min));
                checkVerifica("Verifica5", this.vo <= limiti.vo_max,
                    string.Format("Verificato vo({0})<={1}", ExtConvert.ToString(this.vo), ExtConvert.ToString(limiti.vo_max)),
                    string.Format("Non verificato vo({0})>{1}", ExtConvert.ToString(this.vo), ExtConvert.ToString(limiti.vo_max)));
                checkVerifica("Verifica6", Qmaxs <= limiti.Qmax_stramazzo1,
                    string.Format("Verificato Qmax({0})<={1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo1)),
                    string.Format("Non verificato Qmax({0})>{1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo1)));
            }
            else
            {
                // Any property name other than "Nome", "@default" and "@calc" falls through to a
                // full "@calc".
                return recalc("@calc");
            }
            return true;
        }

        #region Generale
        /// <summary>
        /// Read-only here. It switches the edit template and, in getHideProperties, its own
        /// visibility.
        /// </summary>
        [Category("A) Generale"), Description("Imhoff"), TypeConverter(typeof(edsBooleanConverter))]
        public Boolean Imhoff
        {
            get { return getVarB("Imhoff"); }
        }
        #endregion

        #region Vasca
        /// <summary>
        /// Both the default sizing and the minimum-surface formula divide by this value, so zero
        /// gives an infinite Smin.
        /// </summary>
        [Category("F) Vasca"), DisplayName("Carico superficiale massimo"), Description("Carico superficiale mssimo m/h")]
        public double Cismax
        {
            get { return getVarD("Cismax"); }
            set { setVar("Cismax", value); }
        }

        [Category("C) Ingressi"), DisplayName("Portata media"), Description("Portata media pari a Qn"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        public double Qmedia
        {
            get { return getVarD("Qmedia"); }
        }

        [Category("C) Ingressi"), DisplayName("Portata massima"), Description("Portata massima pari a k*Qn"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        /// <summary>
        /// The choice is limited to _ListofTipoStramazzo by the nested converter, and the getter
        /// falls back to "singolo".
        /// </summary>
        [Category("F) Vasca"), DisplayName("Stramazzo"), Description("Tipo di stramazzo"), TypeConverter(typeof(objStringConverter))]
        public string TipoStramazzo
        {
            get { return getCheckString("TipoStramazzo", _ListofTipoStramazzo[0]); }
            set
            {
                setVar("TipoStramazzo", value);
            }
        }

        [Category("F) Vasca"), DisplayName("Numero canalette"), Description("Numero canalette stramazzo")]
        public int nCanalette
        {
            // getVarI's result is cast to int, and the value feeds the weir length in "@calc".
            get { return (int)getVarI("nCanalette"); }
            set { setVar("nCanalette", value); }
        }

        [Category("F) Vasca"), DisplayName("Superficie minima"), Description("Superficie minima di progetto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        public double Smin
        {
            get { return getVarD("Smin"); }
        }

        [Category("F) Vasca"), DisplayName("Numero di vasche"), Description("Numero di vasche")]
        public int nVasche
        {
            // Tank count used as a divisor throughout recalc, so it must not be zero.
            get { return (int)getVarI("nVasche"); }
            set { setVar("nVasche", value); }
        }

        [Category("F) Vasca"), DisplayName("Forma"), Description("Forma della vasca"), TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            // Falls back to "rettangolare". recalc overwrites it when the plant has no filters.
            get { return getCheckString("Forma", _ListofTipoForma[0]); }
            set
            {
                setVar("Forma", value);
            }
        }

        [Category("F) Vasca"), DisplayName("Lunghezza"), Description("Lunghezza della vasca"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Lung
        {
            get { return getVarD("Lung"); }
            set { setVar("Lung", value); }
        }

        [Category("F) Vasca"), DisplayName("Larghezza"), Description("Larghezza della vasca"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Larg
        {
            get { return getVarD("Larg"); }
            set { setVar("Larg", value); }
        }

        [Category("F) Vasca"), DisplayName("Diametro"), Description("Diametro della vasca"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Diam
        {
            get { return getVarD("Diam"); }
            set { setVar("Diam", value); }
        }

        [Category("F) Vasca"), DisplayName("Altezza"), Description("Altezza della vasca"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Alt
        {
            get { return getVarD("Alt"); }
            set { setVar("Alt", value); }
        }

        [Category("F) Vasca"), DisplayName("Superficie"), Description("Superficie effettiva di progetto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        public double Sup
        {
            // Each read recomputes length times width and stores it under "Sup" before returning
            // it.
            get { return setVarD("Sup", Lung * Larg); }
        }

        [Category("F) Vasca"), DisplayName("Volume"), Description("Volume effettivo di progetto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        public double Vol
        {
            // Each read recomputes length times width times height and stores it under "Vol".
            get { return setVarD("Vol", Lung * Larg * Alt); }
        }

        [Category("F) Vasca"), DisplayName("Velocità ascensionale"), Description("Velocità ascensionale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        public double va
        {
            get { return getVarD("va"); }
        }

        [Category("F) Vasca"), DisplayName("Velocità orizzontale"), Description("Velocità orizzontale longitudinale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mm_sec, uSdM.mm_sec)]
        public double vo
        {
            get { return getVarD("vo"); }
        }

        [Category("F) Vasca"), DisplayName("Tempo di detenzione"), Description("Tempo di detenzione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        public double tdet
        {
            get { return getVarD("tdet"); }
        }

        [Category("F) Vasca"), DisplayName("Carico idrico superficiale effettivo"), Description("Carico idrico superficiale effettivo mc/mq x h"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cis_eff
        {
            get { return getVarD("Cis_eff"); }
        }

        [Category("F) Vasca"), DisplayName("Portata massima stramazzo"), Description("Portata massima stramazzo in mc/m/d"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmaxs
        {
            get { return getVarD("Qmaxs"); }
        }

        [Category("F) Vasca"), DisplayName("Battente idrico stramazzo"), Description("battente idrico dello stramazzo Thompson"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double hs
        {
            get { return getVarD("hs"); }
        }

        #endregion

        #region Uscite
        [Category("U) Uscite"), DisplayName("Fango di supero primario"), Description("Fango di supero della sedimentazione primaria in Kg SST/d"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs
        {
            get { return getVarD("Qfs"); }
        }
        #endregion

        #region Verifiche
        [Category("V) Verifiche"), DisplayName("Superficie minima"), Description("Verifica superficie minima")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }

        [Category("V) Verifiche"), DisplayName("Carico idraulico superficiale"), Description("Verifica valore carico idraulico superficiale effettivo")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }

        [Category("V) Verifiche"), DisplayName("Velocità ascensionale"), Description("Verifica velocità ascensionale in tempo secco in m/h")]
        public string Verifica3
        {
            get { return getVarS("Verifica3"); }
        }

        [Category("V) Verifiche"), DisplayName("Tempo minimo di detenzione"), Description("Verifica tempo minimo di detenzione idraulica nella vasca in ore")]
        public string Verifica4
        {
            get { return getVarS("Verifica4"); }
        }

        [Category("V) Verifiche"), DisplayName("Velocità orizzontale"), Description("Verifica velocità orizzontale longitudinale in m/h (sulla portata massima)")]
        public string Verifica5
        {
            get { return getVarS("Verifica5"); }
        }

        [Category("V) Verifiche"), DisplayName("Qmax stramazzo"), Description("Verifica massima portata allo stramazzo in mc/m x d")]
        public string Verifica6
        {
            get { return getVarS("Verifica6"); }
        }
        #endregion

        /// <summary>
        /// Makes TipoStramazzo and Forma drop-down lists that accept only listed values.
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

            /// <summary>
            /// The list is chosen by the property name. For any other property the result is null,
            /// meaning no standard values.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoStramazzo"))
                    return new StandardValuesCollection(_ListofTipoStramazzo);
                else
                    if (context.PropertyDescriptor.Name.Equals("Forma"))
                        return new StandardValuesCollection(_ListofTipoForma);
                    else
                    return null;
            }
        }
    }
}
