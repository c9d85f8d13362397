/*
 * Sizes a lifting station's suction tank and pumps and estimates their power and yearly energy
 * use. recalc copies Qmedia and Qmax from the plant on every call. "@default" sets pump count,
 * hourly starts, tank plan, levels and switch gap, then runs "@calc". "@calc" derives minimum and
 * total tank height, required geodetic level, head, maximum detention time, absorbed and installed
 * power and energy, and writes one verification. Names other than "Nome" and "@default" go to
 * "@calc", and the properties read the shared store by key.
 */
using System;
using System.ComponentModel;


namespace selbeZa
{
	// sollevamento iniziale
	public class zenlelixDepSollevamento : zenlelixElementoDep
	{
        public zenlelixDepSollevamento(zenlelixComponent component) : base(component) { }

        /// <summary>
        /// This constructor does not call init; only the three-argument one does, when bInit is
        /// true.
        /// </summary>
        public zenlelixDepSollevamento(zenlelixComponent component, int index) : base(component, index)
        {

        }
        public zenlelixDepSollevamento(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // Base defaults come first, then values copied from the stored object of the same
            // zenlelixType overwrite them.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "DepSollevamento";
		}
		public override int zenlelixType()
		{
			return 272;
		}
		public override int getIcon(int mode)
		{
			return 300;
		}
		public override string getTooltip(zenlelixDrawMode mode)
		{
			return "Sollevamento";
		}
		public override bool recalc(string name)
		{
			// Refreshed on each call; Qmax here is impianto.k times Qn.
			impianto = getImpianto();

			setVar("Qmedia", impianto.Qn);
			setVar("Qmax", impianto.k * impianto.Qn);

            // A rename needs only the refreshed flows.
            if (name.Equals("Nome")) return true;

            // predefiniti
			if (name.Equals("@default"))
			{
				nPompe = 2;
				nAvviamenti = 10;
				// -2 places the arrival 2 m below ground; "@calc" uses Math.Abs of it as a depth.
				Qal = -2;
				Qul = 0;
				Lung = 2;
				Larg = 2;
				DL = 0.5;
				// Runs "@calc" once on these defaults.
				return recalc("@calc");
			}

            // calcoli
			else if (name.Equals("@calc"))
			{
                // percH is a percentage over H, e.g. H 10 and percH 20 give DH 12.
                setVar("DH", H * (1 + percH / 100.0));

				double Sup_pompa = Lung * Larg;

                // calcolo dell'altezza minima

                double Qmin = Qmax / (4 * nAvviamenti);
                // Qmax spread over four times the hourly starts; the whole Qmin counts unless the
                // mode name contains "rotazione", in which case it is split among nPompe.
                double _q = Qmin / 1;

                if(TipoFunzionamentoPompe.Contains("rotazione")) _q = Qmin / (double)nPompe;

                // Each pump after the first adds one switch gap DL over the tank plan. Example:
                // Qmax 300, 10 starts, two pumps in sequence, a 2 x 2 m tank and DL 0.5 give Qmin
                // 7.5, _q 9.5 and _hmin 2.375.
                _q = _q + ((double)nPompe - 1.0) * Sup_pompa * DL;

                double _hmin = _q/Sup_pompa;

                setVar("Altmin",_hmin);

                double _dSa = 0.6;
                // Adds a 0.6 margin and the arrival depth, so the example with Qal -2 gives 4.975.
                double _alt = _hmin + _dSa + Math.Abs(Qal);

                setVar("Alt", _alt);
                // Required level is tank height plus the pipe losses DHs and the exit level Qul.
                setVar("H", _alt + DHs + Qul);

				// tempo massimo
				double _tmax = Qmin / Qmedia * 60.0;

				// Example: Qmax 300 and DH 12 give Pass = 1.3*300*12/219.6 ≈ 21.3 and Pinst 1.4
				// times that, about 29.8.
				double _pass = 1.3 * Qmax * DH / 219.6;
				double _pins = 1.4 * _pass;

				// tmax is in minutes, e.g. 7.5/100*60 = 4.5 with Qn 100, which passes the 10
				// minute check below; the check reads tmax back after this store.
				setVar("tmax", _tmax);
				setVar("Pass", _pass);
				setVar("Pinst", _pins);

				// energie
				double _ore = 18.43;
				// 18.43 hours a day for 365 days: 21.3 kW gives about 143,300; impianto.ab of 0
				// makes Espec Infinity.
				double _Etot =  _pass * _ore * 365.0;
				double _Espec = _Etot / impianto.ab;

				setVar("Etot", _Etot);
				setVar("Espec", _Espec);

				// verifiche
				checkVerifica("Verifica1", (tmax <= 10.0), string.Format("Verificato tmax({0})<={1}", ExtConvert.ToString(tmax), ExtConvert.ToString(10.0)), string.Format("Non verificato tmax({0})>{1}", ExtConvert.ToString(tmax), ExtConvert.ToString(10.0)));

                // Returning here leaves the fall-through below for names other than "Nome",
                // "@default" and "@calc".
                return true;
			}

			// Any other name, such as an edited property, reruns "@calc".
			return recalc("@calc");
		}
		// generali
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Perdita di carico")]
		[Description("Perdita di carico a partire dal sollevamento fino all'uscita\nPerdite di tutte le tubazioni in pressione: distribuite,di imbocco e di sbocco")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DHs
		{
			get { return getVarD("DHs"); }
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
		[SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata massima")]
		[Description("Portata massima")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmax
		{
			get { return getVarD("Qmax"); }
		}

		// generali
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Quota arrivo liquami")]
		[Description("Quota di arrivo dei liquami nella vasca\nConsiderata negativa perchè al di sotto del piano campagna")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qal
		{
			get { return getVarD("Qal"); }
			set { setVar("Qal", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Quota uscita liquami")]
		[Description("Quota di uscita dei liquami nella vasca\nConsiderata negativa perchè al di sotto del piano campagna")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qul
		{
			get { return getVarD("Qul"); }
			set { setVar("Qul", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Quota geodetica necessaria")]
		[Description("Quota geodetica necessaria valutata al livello minimo della vasca di aspirazione")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double H
		{
			get { return getVarD("H"); }
		}
		[DisplayName("Perdita di carico %")]
		[Description("Perdita di carico totale in % sulla quota geodetica disponibile")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double percH
		{
			get { return getVarD("percH"); }
			set { setVar("percH", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Prevalenza impianto")]
		[Description("Prevalenza impianto")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DH
		{
			get { return getVarD("DH"); }
		}

		// pompe
		[DisplayName("Funzionamento")]
		[Description("Tipo funzionamento")]
		[Category("P) Pompe")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoFunzionamentoPompe
        {
            // The first entry, "avvio in sequenza", is the fallback passed to getCheckString;
            // recalc tests only for the substring "rotazione".
            get { return getCheckString("TipoFunzionamentoPompe", _ListofTipoFunzionamentoPompe[0]); }
            set { setVar("TipoFunzionamentoPompe", value); }
        }

		public static string[] _ListofTipoFunzionamentoPompe = new string[]
        {
             "avvio in sequenza",
             "rotazione ciclica"
        };
        /// <summary>
        /// Turns TipoFunzionamentoPompe into a fixed drop-down limited to
        /// _ListofTipoFunzionamentoPompe.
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
                if (context.PropertyDescriptor.Name.Equals("TipoFunzionamentoPompe"))
                    return new StandardValuesCollection(_ListofTipoFunzionamentoPompe);
                // Other properties using this converter get no standard values.
                return null;
            }

        }

        [DisplayName("Numero di pompe")]
		[Description("Numero di pompe sommerse funzionanti in in parallelo")]
		[Category("P) Pompe")]
		public int nPompe
		{
			// A divisor only in rotation mode; each pump beyond the first raises the minimum
			// height by DL.
			get { return getVarI("nPompe"); }
			set { setVar("nPompe", value); }
		}
		[DisplayName("Numero di avviamenti orari")]
		[Description("Numero massimo di avviamenti orari per ciascuna pompa")]
		[Category("P) Pompe")]
		public int nAvviamenti
		{
			// Enters Qmin as 4*nAvviamenti in the divisor, so 0 makes Qmin Infinity.
			get { return getVarI("nAvviamenti"); }
			set { setVar("nAvviamenti", value); }
		}

		// vasca di aspirazione
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza della vasca")]
		[Category("F) Vasca di aspirazione")]
		public double Lung
		{
			get { return getVarD("Lung"); }
			set { setVar("Lung", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Larghezza")]
		[Description("Larghezza della vasca")]
		[Category("F) Vasca di aspirazione")]
		public double Larg
		{
			get { return getVarD("Larg"); }
			set { setVar("Larg", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Altezza minima")]
		[Description("Altezza minima della vasca")]
		[Category("F) Vasca di aspirazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Altmin
		{
			get { return getVarD("Altmin"); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Altezza")]
		[Description("Altezza della vasca")]
		[Category("F) Vasca di aspirazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Alt
		{
			get { return getVarD("Alt"); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Differenza di livello")]
		[Description("Differenza livello attacco/stacco pompa")]
		[Category("F) Vasca di aspirazione")]
		public double DL
		{
			get { return getVarD("DL"); }
			set { setVar("DL", value); }
		}
		[SdMAttribute(uSdM.min, uSdM.min)]
		[DisplayName("Tempo massimo di detenzione")]
		[Description("tempo massimo di detenzione")]
		[Category("F) Vasca di aspirazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double tmax
		{
			get { return getVarD("tmax"); }
		}

		// potenze e consumi
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza assorbita")]
		[Description("Potenza assorbita dalle pompe")]
		[Category("T) Potenze e consumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pass
		{
			get { return getVarD("Pass"); }
		}

		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza installata")]
		[Description("Potenza installata delle pompe")]
		[Category("T) Potenze e consumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pinst
		{
			get { return getVarD("Pinst"); }
		}
		[SdMAttribute(uSdM.kWh, uSdM.kWh)]
		[DisplayName("Energia totale")]
		[Description("Energia totale media annuale")]
		[Category("T) Potenze e consumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Etot
		{
			get { return getVarD("Etot"); }
		}
		[DisplayName("Consumo specifico")]
		[Description("Consumo specifico kWh/ab/anno")]
		[Category("T) Potenze e consumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Espec
		{
			get { return getVarD("Espec"); }
		}

		// verifiche
		[DisplayName("Tempo di detenzione")]
		[Description("Tempo di detenzione da non superare per evitare fenomeni di setticizzazione")]
		[Category("V) Verifiche")]
		public string Verifica1
		{
			// Written by checkVerifica in "@calc" from the 10 minute limit on tmax.
			get { return getVarS("Verifica1"); }
		}
	}
}
