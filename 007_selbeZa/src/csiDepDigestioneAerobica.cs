/*
 * Sizes an aerobic digester for excess sludge and its aeration system, keeping every input and
 * result in the base class's named-variable store through setVar and getVar. recalc drives the
 * work. "@default" fills default inputs, derives sludge ages and the minimum tank volume, then
 * hands off to "@calc". "@calc" recomputes the geometry, calls calcO2 for oxygen demand, works out
 * power and energy for the chosen aeration type, and records two checks. recalc must run before
 * calcO2, because it sets impianto and fills in the oxidation and secondary-sedimentation objects
 * that calcO2 reads. The TipoAerazione choice also decides which properties are hidden and which
 * edit template is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
	public class csiDepDigestioneAerobica : csiElementoDep
	{
		/// <summary>
		/// Unlike the other two constructors, this one never calls init.
		/// </summary>
		public csiDepDigestioneAerobica(csiComponent component) : base(component)
		{
		}

		public csiDepDigestioneAerobica(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiDepDigestioneAerobica(csiComponent component, int index, bool bInit) : base(component, index)
		{
			// init runs only when bInit is true; with false the object holds only what the base
			// constructor set up.
			if (bInit) init();
		}

		public override void setDefault()
		{
			base.setDefault();

			// Runs after base.setDefault so that values copied from the component's object of type
			// 278 replace the base defaults.
			copyFrom(component.getObject(csiType()));
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "DepDigestioneAerobica";
		}

		public override int csiType()
		{
			return 278;
		}

		public override int getIcon(int mode)
		{
			return 1309;
		}

		public override string getTooltip(csiDrawMode mode)
		{
			string t = "Digestione Aerobica";

			return t;
		}

		public override string[] getHideProperties()
		{
			var lstProp = new List<string>(base.getHideProperties());

			// This is an exact match against the first list entry, so any other value hides
			// NumTurbine and shows the compressor fields.
			if (this.TipoAerazione.Equals(_ListofTipoAerazione[0])) // Areatore superficiale
				lstProp.AddRange(new string[] { "NumCompressori", "Hdiff" });
			else // Aria insufflata
				lstProp.AddRange(new string[] { "NumTurbine" });

			return lstProp.ToArray();
		}

		public override string getDataEditTemplate(int mode)
		{
			string path = component.getDataEditTemplateFilename(this, mode);
			// This test is a substring match rather than the equality used elsewhere, so any value
			// containing "superficiale" gets the "_1" template and all others get "_2".
			if (this.TipoAerazione.Contains("superficiale"))
				path = path.AppendTo("_1");
			else
				path = path.AppendTo("_2");

			return path;
		}

		public void calcO2()
		{
			// Raises the base demand by a percentage; for example, 2 with a 20% increase gives
			// Fomax = 2 × 1.2 = 2.4.
			double Fomax = csiDepLimiti.MaxRichiestaO2Fango * (1 + csiDepLimiti.PercIncrementoO2Nitrificazione / 100);
			// Divides the daily load by 24 to get an hourly peak; with QBOD5 × etaAerazione = 1000
			// and Fomax 2.4, OCmax = 2400 / 24 = 100.
			double OCmax = Fomax * (impianto.QBOD5 * csiDepLimiti.etaAerazione) / 24;
			// Adds a 10% margin to the gap between this peak and the oxidation stage's mean; the
			// result is negative when that mean exceeds the peak.
			double O2residuo = 1.10 * (OCmax - impianto.oOssidazione.OCmedio);                                                              // Fabbisogno residuo di ossigeno dalla ossidazione (kg O2/h)

			// Calcolo O2 endogeno
			double Qfs = impianto.oSedimentazione2.Qfs2;
			// Treats 70% of the produced sludge as volatile solids.
			double SSVfanghiProd = 0.7;
			double Qssvd = SSVfanghiProd * Qfs;
			// The percentage comes from residual age × TmaxFango and is divided by 100 to give a
			// fraction.
			double percRiduzioneSSV = csiDepLimiti.getPercRiduzioneSSV(EtaR * csiDepLimiti.TmaxFango) / 100;
			// Worked example: Qfs 1000 gives Qssvd 700; a 0.4 reduction leaves Qssvr 420, Qss =
			// 300 + 420 = 720, and SSVfanghiDiges ≈ 58.3%.
			double Qssvr = (1 - percRiduzioneSSV) * Qssvd;
			double Qssvpd = Qssvd * percRiduzioneSSV;
			double Qss = Qfs * (1 - SSVfanghiProd) + Qssvr;
			double SSVfanghiDiges = Qssvr / Qss * 100;

			// Cd is a percentage, and × 10 turns it into mass per m³; Cd 1.8 and Volume1 1650 give
			// 29700. Volume1 is read from the store, so it must be set before this call, as recalc
			// does.
			double massaFango = Cd * 10 * Volume1;
			double Qfss = SSVfanghiDiges / 100 * massaFango;
			double o2endog = csiDepLimiti.getO2endogByEtà(EtaR);
			double o2residuo = o2endog * Qfss / 1000;

			// Calcolo CsO2 semplificato  
			
			double a = 0.65;
			double alfa = 1.5;
			double saturoO2 = 11.3;
			double o2dig = 2.7;
			// At TminDigestore = 20 the power term is 1, so phi = 1 / (0.65 × 9.8 / 9.2) ≈ 1.444
			// and CsO2 ≈ 1.87. Colder temperatures lower CsO2.
			double phi = 1 / (a * ((saturoO2 - alfa) / 9.2) * Math.Pow(1.024, csiDepLimiti.TminDigestore - 20));
			double CsO2 = o2dig / phi;

			setVar("O2residuo", O2residuo);
			// O2endogeno takes the endogenous local o2residuo, which is distinct from the residual
			// oxidation demand stored just above.
			setVar("O2endogeno", o2residuo);
			setVar("Fomax", Fomax);
			// The smaller of the two demands becomes the mean and the larger becomes the peak, so
			// the stored OCmax is never below OCmedio.
			setVar("OCmedio", Math.Min(O2residuo, o2residuo));
			setVar("OCmax", Math.Max(O2residuo, o2residuo));
			setVar("CsO2", CsO2);
		}

		public override bool recalc(string name)
		{
			impianto = getImpianto();
			// These fall back to index 1 of types 276 and 275 when missing, because calcO2 and the
			// age calculation dereference both objects.
			if (impianto.oOssidazione == null) impianto.oOssidazione = (csiDepOssidazione)component.getObject(276, 1);
			if (impianto.oSedimentazione2 == null) impianto.oSedimentazione2 = (csiDepSedimentazioneSecondaria)component.getObject(275, 1);
			// Qfs2 is refreshed on every call before branching, so even a "Nome" change updates
			// it.
			setVar("Qfs2", impianto.oSedimentazione2.Qfs2);

			limiti = getLimiti();
			if (name.Equals("Nome"))
			{
				// A name change needs no further computation.
				return true;
			}
			else if (name.Equals("@default"))
			{
				// The default concentration is 3% with pre-thickening and 1.8% without.
				if (Preispessimento)
					Cd = 3;
				else
					Cd = 1.8;

				//  Calcolo dell'età del fango
				double tmin = csiDepLimiti.TminDigestore;
				double tx_e = csiDepLimiti.getTxEByPercSSV(csiDepLimiti.PercSSVfangodigerito);
				// Total age is tx_e / tmin. Subtracting the oxidation stage's age gives the
				// residual; it goes negative when oxidation alone exceeds the total, and that
				// makes Vmin1 negative.
				double età_tot = tx_e / tmin;
				double ipf = csiDepLimiti.getIpfByEtà(età_tot);

				double Etaox = csiDepLimiti.getEtàFanghiAttivi(impianto.oOssidazione.Fc);
				double Etaresi = età_tot - Etaox;

				setVar("EtaT", età_tot);
				setVar("EtaO", Etaox);
				setVar("EtaR", Etaresi);

				// Calcolo del volume (solo per dimensionamento di 1 vasca)
				double kp = 1.60;
				// Example: ipf 0.5 and load 1000 give kh = 1.6 × 0.5 × 1000 = 800; with Etaresi 10
				// that is 8000, divided by Cd × 10 = 18 gives ≈ 444.4 m³, and × 1.5 gives Vmin1 ≈
				// 666.7 m³.
				double kh = kp * ipf * impianto.QBOD5 * csiDepLimiti.etaAerazione;
				double volumeL = kh * Etaresi;
				double volumeMc = volumeL / (Cd * 10);
				double volume_min = volumeMc * 1.50;

				//   Parametri di default del dimensionamento del fanghi di supero
				Diametro = 20.5;
				Altezza = 5;
				nVasche = 1;

				setVar("Vmin1", volume_min);


				// Ricalcolo i dati geometrici della vasca in funzione dei dati messi in input
				double superficie1 = (3.141592653589793 * Math.Pow(Diametro, 2) / (4 * nVasche));
				double volume1 = superficie1 * Altezza;

				setVar("Superficie", superficie1);
				setVar("Volume1", volume1);

				//   Tempo di detenzione (giorni)
				double Tdet1 = Qfs2 / Volume1;

				// Calcolo fabbisogno di O2
				calcO2();

				// The default design is one surface aerator, so the power below uses the turbine
				// formula.
				TipoAerazione = _ListofTipoAerazione[0];
				NumTurbine = 1;

				double Pmec = OCmax / (CsO2 * NumTurbine);
				double PminMEsercizio = Volume1 / 0.8 * 30 / 1000; // (kW)
				// Installed power is 1.3 × the larger of the oxygen-driven power and the mixing
				// minimum. Volume 1650 gives a minimum of 1650 / 0.8 × 30 / 1000 ≈ 61.9 kW.
				double Pss = 1.3 * Math.Max(Pmec, PminMEsercizio);

				// 24 × 365 = 8760 hours, giving annual energy.
				double Peast = Pmec * 24 * 365 * NumTurbine;

				// Assegnamento dei risultati
				setVar("Pass1", Pmec);
				setVar("Pinst1", Pss);
				setVar("Pinst", Pss * NumTurbine);
				setVar("Etot", Peast);
				setVar("Espec", Peast / impianto.ab);

				// "@calc" recomputes every result set above, so the defaults only seed the inputs,
				// and this call's return value is what "@default" returns.
				return recalc("@calc");
			}
			else if (name.Equals("@calc"))
			{
				// Ricalcolo i dati geometrici della vasca in funzione dei dati messi in input
				double superficie1 = (3.141592653589793 * Math.Pow(Diametro, 2) / (4 * nVasche));
				double volume1 = superficie1 * Altezza;

				setVar("Superficie", superficie1);
				setVar("Volume1", volume1);

				// Calcolo fabbisogno di O2
				calcO2();

				double O2totkgh = 0, Pcec = 0, Psec = 0, Etot85 = 0, Pbld = 0;

				// String equality here is by value but exact, so the stored text must match the
				// list entry character for character.
				if (TipoAerazione == _ListofTipoAerazione[0])// Areatore superficiale
				{
					Pcec = OCmax / (CsO2 * NumTurbine);
					double Pmin = Volume1 / 0.8 * 30 / 1000; // 30 Watt/m3 per miscelazione vasca
					Psec = 1.3 * Math.Max(Pcec, Pmin);
					Pbld = Psec * NumTurbine; // turbina aereazione
					O2totkgh = Pcec * 24 * 365 * NumTurbine; // kWh/anno

				}
				else // Aria insufflata con compressori
				{
					double o2Gkg = 5.46; // kg O2/h dai dati relativi al motoventilatore
					// 5.46 × 280 / 100 = 15.288 per compressor unit; the mean and peak demands are
					// scaled by 1000 and divided by it.
					double o2MCkgh = (o2Gkg * 280 / 100);
					double OCmedvol = OCmedio * 1000 / o2MCkgh;
					double OCmaxvol = OCmax * 1000 / o2MCkgh;
					double OCmvol = OCmedvol / NumCompressori;
					// Example: OCmax 20 gives 20000 / 15.288 ≈ 1308; with 2 compressors that is ≈
					// 654, so Pcelmax ≈ 8.65 kW and Psec ≈ 11.25 kW. Zero compressors gives
					// infinite values.
					double o2Gvolmax = OCmaxvol / NumCompressori;
					double Fgas = 2.4;
					double QgasMC = Fgas * Volume1 / NumCompressori; // Volume fluido insufflato (m3)
					double Pcelmc = 0.01323;
					Pcec = Pcelmc * OCmvol;
					double Pcelmax = Pcelmc * o2Gvolmax;
					Psec = 1.3 * Pcelmax; // con fattore di sicurezza 1.3
					Pbld = Psec * NumCompressori;
					double ETAthu = 0.6;
					// Annual energy is the mean power per unit times units, times hours per year,
					// reduced by the 0.6 factor.
					O2totkgh = ETAthu * NumCompressori * Pcec * 24 * 365;
				}

				// Assegnamento dei risultati
				setVar("Pass1", Pcec);
				setVar("Pinst1", Psec);
				setVar("Pinst", Pbld);
				setVar("Etot", O2totkgh);
				// A zero impianto.ab makes this infinite or NaN.
				setVar("Espec", O2totkgh / impianto.ab);

				//  Verifiche 
				double Tdet1 = Qfs2 / Volume1;  // tempo di detenzione nella vasca                       
				double fvc = csiDepLimiti.getFcvSST(10, impianto.SedimentazionePrimaria, impianto.SedimentazioneSecondaria); // fattore di carico volumetrico

				// Passes when the actual per-tank volume reaches the minimum derived in
				// "@default"; that minimum is only recomputed when "@default" runs.
				checkVerifica("Verifica1", (Volume1 >= Vmin1), "Verificato Volume(" + ExtConvert.ToString(Volume1) + ") >= " + ExtConvert.ToString(Vmin1), "Non verificato Volume(" + ExtConvert.ToString(Volume1) + ") <= " + ExtConvert.ToString(Vmin1));
				// Passes when the ratio of excess sludge to tank volume is within the factor
				// returned for this plant configuration.
				checkVerifica("Verifica2", (Tdet1 <= fvc), "Verificato Fcv(" + ExtConvert.ToString(Tdet1) + ") <= " + fvc, "Non verificato Fcv(" + ExtConvert.ToString(Tdet1) + ") > " + fvc);
			}
			else
			{
				// Any other property name, such as a geometry or aeration edit, triggers a full
				// "@calc".
				return recalc("@calc");
			}

			return true;
		}

		// ==========================================================================
		public static string[] _ListofTipoAerazione = new string[] { "areatore superficiale", "aria insufflata" };

		/// <summary>
		/// Makes TipoAerazione a drop-down that accepts only the listed strings.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true; // drop down
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true; // no typing allowed
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only TipoAerazione gets values; any other property bound to this converter
				// receives null.
				if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
					return new StandardValuesCollection(_ListofTipoAerazione);

				return null;
			}
		}

		// ==========================================================================
		[DisplayName("Fango di supero secondario")]
		[Description("Fango di supero della sedimentazione secondaria in Kg SST/d")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qfs2
		{
			// Read-only; recalc copies it from the secondary sedimentation stage on every call.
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

		[DisplayName("Concentrazione del fango di supero %")]
		[Description("Concentrazione del fango di supero in % senza ispessimento o dopo un eventuale ispessimento")]
		[Category("C) Ingressi")]
		public double Cd
		{
			// recalc("@default") overwrites this according to Preispessimento.
			get { return getVarD("Cd"); }
			set { setVar("Cd", value); }
		}

		[SdMAttribute(uSdM.gg, uSdM.gg)]
		[DisplayName("Età totale fango")]
		[Description("Età totale del fango da assicurare all'intero processo")]
		[Category("C) Ingressi")]
		public double EtaT
		{
			get { return getVarD("EtaT"); }
		}

		[SdMAttribute(uSdM.gg, uSdM.gg)]
		[DisplayName("Età fango per ossidazione")]
		[Description("Età totale del fango assicurata dalla ossidazione biologica")]
		[Category("C) Ingressi")]
		public double EtaO
		{
			get { return getVarD("EtaO"); }
		}

		[SdMAttribute(uSdM.gg, uSdM.gg)]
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

		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo")]
		[Description("Volume minimo della singola vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin1
		{
			// Written only by recalc("@default").
			get { return getVarD("Vmin1"); }
		}

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Diametro")]
		[Description("Diametro vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Diametro
		{
			get { return getVarD("Diametro"); }
			set { setVar("Diametro", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Altezza")]
		[Description("Altezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Altezza
		{
			get { return getVarD("Altezza"); }
			set { setVar("Altezza", value); }
		}

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie")]
		[Description("Superficie vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Superficie
		{
			get { return getVarD("Superficie"); }
			// The setter exists, but "@default" and "@calc" overwrite the value from Diametro and
			// nVasche.
			set { setVar("Superficie", value); }
		}

		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume effettivo")]
		[Description("Volume della singola vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Volume1
		{
			// Read-only; recalc writes it, and calcO2 reads it for the sludge mass.
			get { return getVarD("Volume1"); }
		}

		[DisplayName("Tipo")]
		[Description("Tipo di aerazione")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoAerazione
		{
			// Falls back to the first list entry through getCheckString.
			get { return getCheckString("TipoAerazione", _ListofTipoAerazione[0]); }
			set { setVar("TipoAerazione", value); }
		}

		[DisplayName("Numero di turbine")]
		[Description("Numero di aeratori a turbina per vasca")]
		[Category("S) Sistema di aerazione")]
		public int NumTurbine
		{
			get { return getVarI("NumTurbine"); }
			set { setVar("NumTurbine", value); }
		}

		[DisplayName("Numero di compressori")]
		[Description("Numero di compressori per vasca")]
		[Category("S) Sistema di aerazione")]
		public int NumCompressori
		{
			get { return getVarI("NumCompressori"); }
			set { setVar("NumCompressori", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Profondità diffusori")]
		[Description("Profondità diffusori")]
		[Category("S) Sistema di aerazione")]
		public double Hdiff
		{
			get { return getVarD("Hdiff"); }
			set { setVar("Hdiff", value); }
		}

		[DisplayName("Fattore richiesta O2 alla punta")]
		[Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Fomax
		{
			get { return getVarD("Fomax"); }
			set { setVar("Fomax", value); }
		}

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

		[DisplayName("Fabbisogno medio O2")]
		[Description("Fabbisogno medio di ossigeno kgO2/h")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double OCmedio
		{
			get { return getVarD("OCmedio"); }
			// calcO2 overwrites any value set here with the smaller of its two demands.
			set { setVar("OCmedio", value); }
		}

		[DisplayName("Fabbisogno di picco O2")]
		[Description("Fabbisogno di picco di ossigeno kg O2/h")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double OCmax
		{
			get { return getVarD("OCmax"); }
			// calcO2 overwrites any value set here with the larger of its two demands.
			set { setVar("OCmax", value); }
		}

		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza di esercizio")]
		[Description("Potenza di esercizio per turbina/compressore")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pass1
		{
			get { return getVarD("Pass1"); }
		}

		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza installata")]
		[Description("Potenza installata per turbina/compressore, maggiorata rispetto a quella di servizio per tenere in considerazione anche di assicurare un mescolamento in presenza di fango ispessito e sedimentato")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pinst1
		{
			get { return getVarD("Pinst1"); }
		}

		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza totale installata")]
		[Description("Potenza totale installata")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pinst
		{
			get { return getVarD("Pinst"); }
		}

		[SdMAttribute(uSdM.kWh, uSdM.kWh)]
		[DisplayName("Energia totale")]
		[Description("Energia totale media annuale")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Etot
		{
			get { return getVarD("Etot"); }
		}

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
			// Holds the message text that checkVerifica stores for the volume check.
			get { return getVarS("Verifica1"); }
		}

		[DisplayName("Fattore di carico volumetrico")]
		[Description("Fattore di carico volumetrico Qfs x Ca")]
		[Category("V) Verifiche")]
		public string Verifica2
		{
			get { return getVarS("Verifica2"); }
		}
	}
}
