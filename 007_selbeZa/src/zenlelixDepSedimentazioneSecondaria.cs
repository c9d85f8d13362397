/*
 * Sizes secondary settling tanks and checks them against plant limits. recalc is the entry point,
 * and every call first reloads limiti, impianto and the Qmedia and Qmax inputs. "@default" fills
 * design defaults, sizes the tank and then runs "@calc". "@calc" derives surface, volume,
 * detention time, weir load, weir head and excess sludge, then writes four pass or fail texts. Any
 * name other than "Nome" and "@default" also leads to "@calc". Properties read and write the
 * shared store by string key, so each key must match between property and recalc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace selbeZa
{
	// sedimentazione secondaria
	public class zenlelixDepSedimentazioneSecondaria : zenlelixElementoDep
	{
		/// <summary>
		/// Does not call init, unlike the constructors that take an index.
		/// </summary>
		public zenlelixDepSedimentazioneSecondaria(zenlelixComponent component):base(component){}

		public zenlelixDepSedimentazioneSecondaria(zenlelixComponent component, int index):base(component,index)
		{
			init();
		}
		/// <summary>
		/// init runs only when bInit is true, so a caller can build the object without it.
		/// </summary>
		public zenlelixDepSedimentazioneSecondaria(zenlelixComponent component, int index, bool bInit): base(component, index)
		{
			if (bInit)
            {
				init();
			}
		}
        /// <summary>
        /// Base defaults are applied first. Values copied from the stored object of the same
        /// zenlelixType then overwrite them.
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
		public override string objectName()
		{
			return "DepSedimentazioneSecondaria";
		}
		public override int zenlelixType()
		{
			return 275;
		}
		public override int getIcon(int mode)
		{
			return 1315;
		}
		public override string getTooltip(zenlelixDrawMode mode)
		{
            return "Sedimentazione secondaria" 
                + "\nCarico superficiale SST: " + Verifica1 
                + "\nVelocità ascensionale: " + Verifica2 
                + "\nTempo min.detenzione: "+ Verifica3 
                + "\nQmax stramazzo: " + Verifica4;
		}

 
        /// <summary>
        /// tmin and va_max are always hidden; r and Ca are hidden as well when the plant has
        /// filters, where the defaults set r to 0.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> _hideProperties = new List<string>(base.getHideProperties());
            _hideProperties.AddRange(new string[]
            {
                "tmin",
                "va_max",
            });

            if(getImpianto().isFiltri())
            {
                _hideProperties.AddRange(new string[]
                {
                    "r",
                    "Ca",
                });
            }
            return _hideProperties.ToArray();
        }
 

        public override bool recalc(string name)
		{
			// Reloaded on every call so the steps below see current limits and plant data.
			limiti = getLimiti();
			impianto = getImpianto();

			// Qmedia and Qmax have getters only, so these calls are how they change; Qmax takes
			// impianto.Qdep, not a multiple of Qn.
			setVar("Qmedia", impianto.Qn);
			setVar("Qmax", impianto.Qdep);

            // A rename needs only the refreshed flows and skips sizing and verifications.
            if (name.Equals("Nome")) return true;

            // imposta verifiche
            setVar("Verifica1", "-");
            setVar("Verifica2", "-");
            setVar("Verifica3", "-");
            setVar("Verifica4", "-");

            // se predefiniti
            if (name.Equals("@default"))
            {
                nVasche = 2;

                // va_max by plant type: filters with mista 0.8, filters alone 1, prolonged
                // aeration 0.6, otherwise 2.
                if (impianto.isFiltri())
                {
                    if (impianto.isMista()) va_max = 0.8; else va_max = 1;
                }
                else if (impianto.isAerazioneProlungata()) va_max = 0.6; else va_max = 2;

                // With filters r is 0, so the recirculated flow Qf and its share of the SST load
                // drop out in "@calc"; Ca is 4.0 either way.
                if(!impianto.isFiltri())
                {
                    r = 1.25;
                    Ca = 4.0;
                }
                else
                {
                    r = 0.0;
                    Ca = 4.0;
                }                

                // tmin is in hours: 50/60 h, or 15/5 = 3 h when the plant has filters without
                // mista.
                double _tmin = 50.0/60.0;
                if (impianto.isFiltri() && !impianto.isMista()) _tmin = 15.0 / 5.0;

                // Must be stored before Vol below, which reads tmin back through its property.
                setVar("tmin", _tmin);

                // With oxidation, Ca comes from the object fetched with type 276 and index 1 if
                // one exists; a non-null object of another type makes the cast throw.
                if (impianto.Ossidazione)
                {
                    zenlelixDepOssidazione ossidazione = (zenlelixDepOssidazione)(object)component.getObject(276, 1);
                    if (ossidazione != null) Ca = ossidazione.Ca;
                }

                // Example: Qmedia 300, two tanks and va_max 1 give Smin 150; with tmin 50/60, Vol
                // is 125. Larg is then round(sqrt(50)) = 7, Lung is 21, and Alt is 125/147 ≈ 0.85,
                // which is raised to the 2.0 floor.
                double Smin = Qmedia / (nVasche * va_max);
                double Vol = tmin * Qmedia / nVasche;
                Larg = Math.Round(Math.Sqrt(Smin / 3),0);
                Lung = Math.Round(3 * Larg,0);
                Alt = Vol / (Lung * Larg);
                if (Alt < 2.0) Alt = 2.0;

                // Two weir channels with a single weir; "@calc" uses both for the weir length.
                nCanalette = 2;
                TipoStramazzo = "singolo";

                // Runs "@calc" once, so checks and derived values come from the defaults just set.
                return recalc("@calc");
            }

            // se calcolo
            else if (name.Equals("@calc"))
            {
                // Stores 1 in place of 0 so the divisions by nVasche below never divide by zero.
                if (nVasche == 0) nVasche = 1;

                // _Smin uses Qmax and the limit Va_max2, whereas the default sizing used Qmedia
                // and va_max.
                double _Smin = Qmax / (nVasche * limiti.Va_max2);
                double _Sup = Lung * Larg;
                double _Vol = Lung * Larg * Alt;

                // Cis_sieff adds the recirculated flow r*Qmedia and multiplies by Ca. Example:
                // Qmedia 300, r 1.25, Ca 4 and two tanks of 147 m² give (300+375)*4/294 ≈ 9.18.
                double Cis_med = Qmedia / (nVasche * _Sup);
                double Qf = r * Qmedia;
                double Cis_sieff = (Qmedia + Qf) * Ca / (nVasche * _Sup);
                double Cis_eff = Qmedia / (nVasche * _Sup);
                // Hours that Qmedia takes to fill all tanks, e.g. two tanks of 7 x 21 x 2 m at 300
                // give 588/300 = 1.96. With Qmedia 0 the double division yields Infinity or NaN
                // rather than an exception.
                double _tdet = nVasche * _Vol / Qmedia;
                
                // Lower bound is 50 min. The range is built as text because zenlelixRange.inRange
                // reads it.
                string range_tdet = string.Format("[{0};{1}]",ExtConvert.ToString(50.0/60.0), limiti.Tdet_max);

                // k doubles the weir length only for the exact string "doppio", so renaming that
                // entry in _ListofTipoStramazzo leaves k at 1.
                int k = 1;
                if (TipoStramazzo == "doppio") k = 2;

                // Example: Larg 7, "doppio" and two channels give Ls 28 m, so Qmax 600 over two
                // tanks gives 300/28 ≈ 10.7 per metre.
                double Ls = Larg * k * nCanalette;
                double _Qmaxs = Qmax / nVasche / Ls;

                // Width over 0.2 truncated to int, e.g. Larg 7 gives 35; a width under 0.2 gives
                // 0, and hs becomes Infinity.
                int _nSins = (int)(Larg / 0.2);
                // Flow per notch is raised to 0.4, which inverts a law where flow grows with head
                // to the power 2.5; the result is divided by 1000.
                double hs = Math.Pow(Qmax / nVasche / _nSins / 3.6 / 0.0000448, 0.4)/1000.0;

                setVar("hs", hs);

                setVar("tdet", _tdet);
                setVar("Smin", _Smin);
                setVar("Sup", _Sup);
                setVar("Vol", _Vol);
                setVar("Qmaxs", _Qmaxs);
                setVar("Cis_eff", Cis_med);

                // Example: QBOD5 100 gives Qfs2 = 100*0.7*0.89*0.9 ≈ 56.1 with primary
                // sedimentation and 100*0.89*0.9 ≈ 80.1 without.
                double eta1 = 0.0;
                if(impianto.SedimentazionePrimaria)
                {
                    eta1 = 0.3;
                }
                else
                {
                    eta1 = 0.0;
                }
                double eta2 = 0.9;
                double k1 = 0.89;
                setVar("Qfs2", getImpianto().QBOD5 * (1.0 - eta1) * k1 * eta2);

                // verifiche
                checkVerifica("Verifica1", Cis_sieff <= limiti.Psst_lim, string.Format("Verificato Psst({0})<=Psst limite({1})", ExtConvert.ToString(Cis_sieff), ExtConvert.ToString(limiti.Psst_lim)), string.Format("Non verificato Psst({0})>Psst limite({1})",ExtConvert.ToString(Cis_sieff), ExtConvert.ToString(limiti.Psst_lim)));
                // Verifica2 tests the plain surface load against the same Va_max2 that sets _Smin.
                checkVerifica("Verifica2", Cis_eff <= limiti.Va_max2, string.Format("Verificato Va({0})<=Va max({1})", ExtConvert.ToString(Cis_eff), ExtConvert.ToString(limiti.Va_max2)),string.Format("Non verificato Va({0})>Va max({1})",ExtConvert.ToString(Cis_eff), ExtConvert.ToString(limiti.Va_max2)));
                // Verifica3 passes when _tdet lies in range_tdet as zenlelixRange.inRange parses
                // it; these messages print _tdet without ExtConvert.ToString.
                checkVerifica("Verifica3", zenlelixRange.inRange(range_tdet, _tdet), string.Format("Verificato Tdet({0}) in {1}", _tdet, range_tdet), string.Format("Non verificato Tdet({0}) in {1}", _tdet, range_tdet));
                // Qmaxs is read back through its property and holds _Qmaxs, stored a few lines
                // above.
                checkVerifica("Verifica4", Qmaxs <= limiti.Qmax_stramazzo1, string.Format("Verificato Qmax({0})<={1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo2)), string.Format("Non verificato Qmax({0})>{1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo2)));

            }
            else return recalc("@calc");
			// Reached only from the "@calc" branch; every other path returns earlier.
			return true;
		}

		// generale
		[DisplayName("Velocità ascensionale massima")]
		[Description("Velocità ascensionale massima m/h")]
		[Category("A) Generale")]
		public double va_max
		{
			// Hidden in the grid; in this class only "@default" assigns it, and "@calc" checks
			// against limiti.Va_max2 instead.
			get { return getVarD("va_max"); }
			set { setVar("va_max", value); }
		}
		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di detenzione minimo")]
		[Description("Tempo di detenzione minimo generalmente 50 min")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double tmin
		{
			get { return getVarD("tmin"); }
			set { setVar("tmin", value); }
		}
		[zenlelixRange.Range("[0;3]"), DisplayName("Fattore di ricircolo")]
		[Description("Fattore di ricircolo\nValore tipico 1.25")]
		[Category("A) Generale")]
		public double r
		{
			get { return getVarD("r"); }
			// When checkRange rejects the value, nothing is stored and showRange is called
			// instead.
			set { if (checkRange("r", value)) setVar("r", value); else showRange("r"); }
		}
		[DisplayName("Concentrazione media del fango")]
		[Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
		[Category("A) Generale")]
		public double Ca
        {
            get { return getVarD("Ca"); }
            set { setVar("Ca", value); }
        }

		// ingressi
		[SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata media")]
		[Description("Portata media pari a Qn")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmedia
		{
			get { return getVarD("Qmedia"); }
		}
		[zenlelixRange.Range("[1;10]")]
		[DisplayName("Portata massima")]
		[Description("Portata massima pari a k*Qn")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmax
		{
			get { return getVarD("Qmax"); }
		}

		// vasca
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie minima")]
		[Description("Superficie minima di progetto")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Smin
		{
			get { return getVarD("Smin"); }
        }
		[DisplayName("Numero di vasche")]
		[Description("Numero di vasche")]
		[Category("F) Vasca")]
		public int nVasche
		{
			get { return getVarI("nVasche"); }
			set { setVar("nVasche", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza della vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Lung
		{
			get { return getVarD("Lung"); }
			set { setVar("Lung", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Larghezza")]
		[Description("Larghezza della vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Larg
		{
			get { return getVarD("Larg"); }
			set { setVar("Larg", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Altezza")]
		[Description("Altezza della vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Alt
		{
			get { return getVarD("Alt"); }
			set { setVar("Alt", value); }
		}
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie")]
		[Description("Superficie effettiva di progetto")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Sup
        {
            // Recomputed from Lung and Larg on each read through setVarD, rather than taken from
            // the value recalc stored.
            get { return setVarD("Sup", Lung * Larg); }
		}
		[SdMAttribute(uSdM.mc,uSdM.mc)]
		[DisplayName("Volume")]
		[Description("Volume effettivo di progetto")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vol
        {
            // Recomputed from the three dimensions on each read, like Sup.
            get {return setVarD("Vol", Lung * Larg * Alt); }
        }
		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di detenzione")]
		[Description("Tempo di detenzione calcolato")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double tdet
		{
			get { return getVarD("tdet"); }
		}
		[DisplayName("Carico idrico superficiale effettivo")]
		[Description("Carico idrico superficiale effettivo mc/mq x h")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Cis_eff
		{
			get { return getVarD("Cis_eff"); }
		}
		[DisplayName("Stramazzo")]
		[Description("Tipo di stramazzo")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoStramazzo
        {
            get
            {
                // The first list entry, "singolo", is the fallback passed to getCheckString.
                return getCheckString("TipoStramazzo", _ListofTipoStramazzo[0]);
            }
            set
            {
                setVar("TipoStramazzo", value);
            }

        }
        public static string[] _ListofTipoStramazzo = new string[]
        {
            "singolo",
            "doppio"
        };
        /// <summary>
        /// Turns TipoStramazzo into a fixed drop-down: exclusive standard values allow only list
        /// entries to be picked.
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
                if (context.PropertyDescriptor.Name.Equals("TipoStramazzo"))
                    return new StandardValuesCollection(_ListofTipoStramazzo);

                // Any other property using this converter gets null, meaning no standard values.
                return null;
            }

        }
        [DisplayName("Numero canalette")]
        [Description("Numero canalette stramazzo")]
        [Category("F) Vasca")]
        public int nCanalette
        {
            get { return getVarI("nCanalette"); }
            set { setVar("nCanalette", value); }
        }
        [DisplayName("Portata massima stramazzo")]
        [Description("Portata massima stramazzo in mc/m/d")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmaxs
        {
            get { return getVarD("Qmaxs");}
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("battente idrico stramazzo")]
        [Description("battente idrico dello stramazzo Thompson")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hs
        {
            get { return getVarD("hs"); }
        }

        // ====================================================================
        // fanghi di supero
        // ====================================================================
        [DisplayName("Fango di supero secondario")]
        [Description("Fango di supero della sedimentazione secondaria in Kg SST/d")]
        [Category("U) Uscite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs2
        {
            get { return getVarD("Qfs2"); }
        }


        // verifiche
		[DisplayName("Carico superficiale SST")]
		[Description("Verifica valore carico superficiale dei SST")]
		[Category("V) Verifiche")]
		public string Verifica1
		{
			// Holds "-" or the text checkVerifica wrote on the last "@calc"; getTooltip shows all
			// four.
			get { return getVarS("Verifica1"); }
		}
		[DisplayName("Velocità ascensionale")]
		[Description("Verifica velocità ascensionale in tempo secco")]
		[Category("V) Verifiche")]
		public string Verifica2
		{
			get { return getVarS("Verifica2"); }
		}
		[DisplayName("Tempo minimo di detenzione")]
		[Description("Verifica tempo minimo di detenzione idraulica nella vasca")]
		[Category("V) Verifiche")]
		public string Verifica3
		{
			get { return getVarS("Verifica3"); }
		}
		[DisplayName("Qmax stramazzo")]
		[Description("Verifica massima portata allo stramazzo")]
		[Category("V) Verifiche")]
		public string Verifica4
		{
			get { return getVarS("Verifica4"); }
		}
		
	}
}
