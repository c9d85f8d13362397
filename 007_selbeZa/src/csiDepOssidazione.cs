/*
 * Models an oxidation tank stage as a property sheet whose values live in named variables, read
 * through getVarD, getVarI and getVarS and written through setVar. recalc is the calculation entry
 * point: it copies flows and loads from the owning plant object and the limits, and on "@default"
 * it also fills design defaults before recursing into "@calc". The "@calc" pass sizes the tank,
 * computes oxygen demand, power and yearly energy for surface turbines or blown air, and writes
 * two pass/fail checks. getHideProperties and getDataEditTemplate choose visible fields and the
 * edit template from the aeration type and the nitrification flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
	public class csiDepOssidazione : csiElementoDep
	{
		/// <summary>
		/// Order matters: index 0, the surface aerator, is the default and is what
		/// getHideProperties and recalc compare against, while getDataEditTemplate tests for the
		/// substring "superficiale" instead.
		/// </summary>
		public static string[] _ListofTipoAerazione = new string[2]
		{
			"areatore superficiale",
			"aria insufflata"
		};

		public csiDepOssidazione(csiComponent component)
			: base(component)
		{
		}
		/// <summary>
		/// Only the index overloads run init; the single-argument constructor leaves that to the
		/// caller.
		/// </summary>
		public csiDepOssidazione(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiDepOssidazione(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
			// The base reset runs first, then the values of the component's template object for
			// type code 276 overwrite it.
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

		public override int csiType()
		{
			return 276;
		}

		#region PROPRIETA
		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Nitrificazione")]
		[Category("A) Generale")]
		public bool Nitrificazione
		{
			get
			{
				// Besides showing on the sheet, this flag decides in recalc whether the
				// nitrification oxygen demand is added to Fomedio_tot, and it hides the
				// nitrification group when false.
				return getVarB("Nitrificazione");
			}
			set
			{
				setVar("Nitrificazione", value);
			}
		}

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

		[DisplayName("Concentrazione BOD5")]
		[Description("Concentrazione BDO5 da trattare mg BOD5/l")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double CcBOD5
		{
			get
			{
				return getVarD("CcBOD5");
			}
		}

		[DisplayName("Carico inquinante BOD5")]
		[Description("Portata BDO5 da trattare Kg BOD5/h")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double QBOD5
		{
			get
			{
				return getVarD("QBOD5");
			}
		}

		[DisplayName("Fattore di carico organico")]
		[Description("Fattore di carico organico kg BOD5 / kg SST x d")]
		[Category("A) Generale")]
		public double Fc
		{
			get
			{
				return getVarD("Fc");
			}
			set
			{
				setVar("Fc", value);
			}
		}

		[DisplayName("Concentrazione media del fango")]
		[Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
		[Category("A) Generale")]
		public double Ca
		{
			get
			{
				return getVarD("Ca");
			}
			set
			{
				setVar("Ca", value);
			}
		}


		[DisplayName("Tipo di carico")]
		[Description("Tipo di carico")]
		[Category("A) Generale")]
		public string TipoCarico
		{
			get
			{
				return getVarS("TipoCarico");
			}
		}

		[DisplayName("Concentrazione azotati")]
		[Description("Concentrazione composti azotati mg N(TKN)/l")]
		[Category("G) Nitrificazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Cctkn
		{
			get
			{
				return getVarD("Cctkn");
			}
		}

		[DisplayName("Azoto ammoniacale limite")]
		[Description("Azoto ammoniacale limite a [mg/l]")]
		[Category("G) Nitrificazione")]
		public double ccNa
		{
			get
			{
				return getVarD("ccNa");
			}
		}

		[DisplayName("Quantità da trasformare")]
		[Description("Quantità da trasformare in nitrati [mg/l]")]
		[Category("G) Nitrificazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Cctkn_delta
		{
			get
			{
				return getVarD("Cctkn_delta");
			}
		}

		[DisplayName("Incremento richiesta O2")]
		[Description("Fattore richiesta aggiuntivo O2 medio kgO2/kgBOD5")]
		[Category("G) Nitrificazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Fomedio_N
		{
			get
			{
				return getVarD("Fomedio_N");
			}
		}

		[SdM(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di detenzione minimo")]
		[Description("Tempo di detenzione minimo")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double tmin
		{
			get
			{
				return getVarD("tmin");
			}
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo")]
		[Description("Volume minimo")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin
		{
			get
			{
				return getVarD("Vmin");
			}
		}

		[DisplayName("Numero di vasche")]
		[Description("Numero vasche in parallelo")]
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

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo vasca")]
		[Description("Volume minimo della singola vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin1
		{
			get
			{
				return getVarD("Vmin1");
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza vasca")]
		[Description("Lunghezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Lunghezza
		{
			get
			{
				return getVarD("Lunghezza");
			}
			set
			{
				setVar("Lunghezza", value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Larghezza vasca")]
		[Description("Larghezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Larghezza
		{
			get
			{
				return getVarD("Larghezza");
			}
			set
			{
				setVar("Larghezza", value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Altezza vasca")]
		[Description("Altezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Altezza
		{
			get
			{
				return getVarD("Altezza");
			}
			set
			{
				setVar("Altezza", value);
			}
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume vasca")]
		[Description("Volume della vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Volume
		{
			get
			{
				return getVarD("Volume");
			}
		}

		[DisplayName("Numero di turbine")]
		[Description("Numero di aeratori a turbina per vasca")]
		[Category("S) Sistema di aerazione")]
		public int NumTurbine
		{
			get
			{
				return getVarI("NumTurbine");
			}
			set
			{
				setVar("NumTurbine", value);
			}
		}

		[DisplayName("Numero di compressori")]
		[Description("Numero di compressori per vasca")]
		[Category("S) Sistema di aerazione")]
		public int NumCompressori
		{
			get
			{
				return getVarI("NumCompressori");
			}
			set
			{
				setVar("NumCompressori", value);
			}
		}

		[DisplayName("Tipo")]
		[Description("Tipo di aerazione")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoAerazione
		{
			get
			{
				// The first list entry, the surface aerator, is passed to getCheckString as its
				// default, so callers compare against _ListofTipoAerazione[0].
				return getCheckString("TipoAerazione", _ListofTipoAerazione[0]);
			}
			set
			{
				setVar("TipoAerazione", value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Profondità diffusori")]
		[Description("Profondità diffusori")]
		[Category("S) Sistema di aerazione")]
		public double Hdiff
		{
			get
			{
				return getVarD("Hdiff");
			}
			set
			{
				setVar("Hdiff", value);
			}
		}

		[DisplayName("Trasferimento O2%")]
		[Description("Trasferimento di ossigeno in %")]
		[Category("S) Sistema di aerazione")]
		public double trasferimentoO2
		{
			get
			{
				return getVarD("trasferimentoO2");
			}
		}

		[DisplayName("Trasferimento O2% effettivo")]
		[Description("Trasferimento di ossigeno effettivo in %")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double trasferimentoO2es
		{
			get
			{
				return getVarD("trasferimentoO2es");
			}
		}

		[DisplayName("O2 trasferito")]
		[Description("O2 trasferito g/mc aria")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double O2trasferito
		{
			get
			{
				return getVarD("O2trasferito");
			}
		}

		[DisplayName("Richiesta O2 alla punta")]
		[Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
		[Category("S) Sistema di aerazione")]
		public double Fomax
		{
			get
			{
				return getVarD("Fomax");
			}
			set
			{
				setVar("Fomax", value);
			}
		}

		[DisplayName("Richiesta O2 medio")]
		[Description("Fattore richiesta O2 medio kgO2/kgBOD5")]
		[Category("S) Sistema di aerazione")]
		public double Fomedio
		{
			get
			{
				return getVarD("Fomedio");
			}
			set
			{
				setVar("Fomedio", value);
			}
		}

		[DisplayName("Richiesta O2 medio totale")]
		[Description("Fattore richiesta O2 medio con eventuale nitrificazione kgO2/kgBOD5")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Fomedio_tot
		{
			get
			{
				return getVarD("Fomedio_tot");
			}
		}

		[DisplayName("Capacità specifica di O2")]
		[Description("Capacità specifica di ossigenazione kgO2/kWh")]
		[Category("S) Sistema di aerazione")]
		public double CsO2
		{
			get
			{
				return getVarD("CsO2");
			}
			set
			{
				setVar("CsO2", value);
			}
		}

		[DisplayName("Capacità specifica O2 esercizio")]
		[Description("Capacità specifica di ossigenazione in esercizio kgO2/kWh")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double CsO2es
		{
			get
			{
				return getVarD("CsO2es");
			}
		}

		[DisplayName("Capacità di ossigenazione alla punta")]
		[Description("Capacità di ossigenazione alla punta kgO2/h")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double OCmax
		{
			get
			{
				return getVarD("OCmax");
			}
		}

		[DisplayName("Capacità di ossigenazione medio")]
		[Description("Capacità di ossigenazione medio kgO2/h")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double OCmedio
		{
			get
			{
				return getVarD("OCmedio");
			}
		}

		[SdM(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza minima")]
		[Description("Potenza minima per turbina")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PminT
		{
			get
			{
				return getVarD("PminT");
			}
		}

		[SdM(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza massima")]
		[Description("Potenza massima per turbina")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PmaxT
		{
			get
			{
				return getVarD("PmaxT");
			}
		}

		[SdM(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza totale")]
		[Description("Potenza massima totale")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pmax
		{
			get
			{
				return getVarD("Pmax");
			}
		}

		[SdM(uSdM.kWh, uSdM.kWh)]
		[DisplayName("Energia totale")]
		[Description("Energia totale media annuale")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Etot
		{
			get
			{
				return getVarD("Etot");
			}
		}

		[DisplayName("Consumo specifico")]
		[Description("Consumo specifico kWh/ab/anno")]
		[Category("S) Sistema di aerazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Espec
		{
			get
			{
				return getVarD("Espec");
			}
		}

		[DisplayName("Volume vasca")]
		[Description("Volume vasca")]
		[Category("V) Verifiche")]
		public string Verifica1
		{
			get
			{
				return getVarS("Verifica1");
			}
		}

		[DisplayName("Fattore di carico volumetrico")]
		[Description("Fattore di carico volumetrico Fc x Ca")]
		[Category("V) Verifiche")]
		public string Verifica2
		{
			get
			{
				return getVarS("Verifica2");
			}
		}
		#endregion

		public override string[] getHideProperties()
		{
			List<string> list = new List<string>(base.getHideProperties());
			// A surface aerator hides the compressor fields; blown air hides the turbine count,
			// specific capacities and per-turbine powers.
			if (TipoAerazione.Equals(_ListofTipoAerazione[0]) == true)
			{
				//superAerazione
				list.AddRange(new string[2] { "NumCompressori", "Hdiff" });
			}
			else
			{
				//aria
				list.AddRange(new string[5] { "NumTurbine", "CsO2", "CsO2es", "PminT", "PmaxT" });
			}
			// These three transfer fields are added in both branches, so they are hidden for
			// either aeration type even though the blown-air calculation fills them.
			list.AddRange(new string[3] { "trasferimentoO2", "trasferimentoO2es", "O2trasferito" });
			if (Nitrificazione == false)
			{
				list.AddRange(new string[4] { "Cctkn", "ccNa", "Cctkn_delta", "Fomedio_N" });
			}
			return list.ToArray();
		}
		public override string getDataEditTemplate(int mode)
		{
			string name = component.getDataEditTemplateFilename(this, mode);
			// Only the first aeration entry contains "superficiale", so surface aerators get the
			// "_1" template and blown air gets "_2".
			if (TipoAerazione.Contains("superficiale") == true)
			{
				name = ExtPath.AppendTo(name, "_1");
			}
			else
			{
				name = ExtPath.AppendTo(name, "_2");
			}
			return name;
		}
		#region TOOLTIP Proprietà


		public override int getIcon(int mode)
		{
			return 1316;
		}
		public override string getTooltip(csiDrawMode mode)
		{
			// Verifica1 and Verifica2 are the message strings that checkVerifica writes at the end
			// of the "@calc" pass.
			return "Ossidazione" + "\nVolume vasca: " + Verifica1 + "\nFattore di carico volumetrico: " + Verifica2;
		}
		public string getTipoCarico()
		{
			// The ranges are tested in order low, medium, high, extended aeration, and the first
			// one containing Fc wins; with no limits or no match the result is "-".
			if (limiti != null)
			{
				if (csiRange.inRange(limiti.rangeFcoIbc, Fc) == true) return "basso carico";
				if (csiRange.inRange(limiti.rangeFcoImc, Fc) == true) return "medio carico";
				if (csiRange.inRange(limiti.rangeFcoIac, Fc) == true) return "alto carico";
				if (csiRange.inRange(limiti.rangeFcoIap, Fc) == true) return "aerazione prolungata";
			}
			return "-";
		}
		#endregion TOOLTIP Proprietà
		public override bool recalc(string name)
		{
			// limiti is refreshed on every call, before any branch reads it.
			limiti = getLimiti();

			// These input copies run for every name, including "Nome", so the inputs always match
			// the plant.
			setVar("Qmedia", impianto.Qn);
			setVar("Qmax", impianto.Qdep);

			setVar("Cctkn", impianto.Cctkn);
			setVar("CcNa", limiti.ccNa);
			// Ammonia still to convert, e.g. plant TKN 40 mg/l with a 10 mg/l limit gives 30.
			setVar("Cctkn_delta", impianto.Cctkn - limiti.ccNa);

			if (impianto.SedimentazionePrimaria == true)
			{
				// With primary sedimentation only 70% of the plant's BOD5 reaches this stage, e.g.
				// 200 mg/l becomes 140.
				setVar("CcBOD5", impianto.CcBOD5 * 0.7);
			}
			else
			{
				setVar("CcBOD5", impianto.CcBOD5);
			}

			// Reads back the two values just written, so it must follow them: mg/l equals g/m3, so
			// 200 mg/l times 100 m3/h is 20000 g/h, divided by 1000 gives 20 kg BOD5/h.
			setVar("QBOD5", CcBOD5 * (Qmedia / 1000.0));

			// A rename needs no recalculation beyond the input copy above.
			if (name.Equals("Nome") == true) return true;
			if (name.Equals("@default") == true)
			{
				// Fc and Ca are only overwritten for these two plant types; any other type keeps
				// the current values.
				if (impianto.Tipo.Equals("fanghi attivi classico") == true)
				{
					Fc = 0.41;
					Ca = 4.0;
				}
				else if (impianto.Tipo.Equals("fanghi attivi semplificato") == true)
				{
					Fc = 0.20;
					Ca = 4.0;
				}

				// Detention time in hours from the load per unit sludge, e.g. 200 mg/l with Fc
				// 0.41 and Ca 4 gives 200*0.001*24/1.64 = 2.93 h, and at 100 m3/h Vmin is 293 m3.
				double tmin = CcBOD5 * 0.001 * 24.0 / (Fc * Ca);
				double Vmin = Qmedia * tmin;

				nVasche = 2;
				Altezza = 4.0;
				Hdiff = 3.50;

				setVar("tmin", tmin);
				setVar("Vmin", Vmin);

				// With zero tanks Vmin1 is not written and keeps whatever value it had.
				if (nVasche > 0)
				{
					setVar("Vmin1", Vmin / nVasche);
				}

				// Square plan for one tank at the fixed height: 293/2/4 = 36.6 m2, root 6.05
				// rounded to 6.0, plus 0.1 gives 6.1 m per side, so the volume 6.1*6.1*4 = 148.8
				// m3 exceeds the 146.3 m3 minimum.
				double VV4 = (Vmin / nVasche) / Altezza;
				Larghezza = Math.Round(Math.Sqrt(VV4), 1) + 0.1;
				Lunghezza = Math.Round(Math.Sqrt(VV4), 1) + 0.1;

				TipoAerazione = _ListofTipoAerazione[0];
				NumTurbine = 2;
				// getFcFo returns the average factor at index 0 and the peak factor at index 1 for
				// the chosen Fc.
				Fomedio = limiti.getFcFo(Fc)[0];
				Fomax = limiti.getFcFo(Fc)[1];
				CsO2 = limiti.CsO2;

				// Defaults only set inputs; the "@calc" pass derives every result from them.
				return recalc("@calc");
			}
			else if (name.Equals("@calc") == true)
			{
				double tmin = CcBOD5 * 0.001 * 24.0 / (Fc * Ca);
				double Vmin = Qmedia * tmin;

				setVar("tmin", tmin);
				setVar("Vmin", Vmin);

				if (nVasche > 0)
				{
					setVar("Vmin1", Vmin / nVasche);
				}

				// Volume is for one tank, which is why Verifica1 compares it with Vmin1, not Vmin.
				setVar("Volume", Lunghezza * Larghezza * Altezza);

				//nitrificazione
				double eta_TKN = 0.89;
				// Fomedio cancels out, so Fomedio_N equals 4.6*Cctkn_delta/(0.89*CcBOD5), e.g.
				// 4.6*30/(0.89*200) = 0.78 kgO2/kgBOD5.
				double fattoreN = 4.6 * Cctkn_delta / (Fomedio * eta_TKN * CcBOD5);

				setVar("Fomedio_N", Fomedio * fattoreN);
				// The nitrification demand is always stored but only added to the total when the
				// flag is on.
				if (Nitrificazione == true)
				{
					setVar("Fomedio_tot", Fomedio + Fomedio_N);
				}
				else
				{
					setVar("Fomedio_tot", Fomedio);
				}

				double OCMax;
				double OCMedio;
				double OC20s;
				double PminT;
				double PmaxT;
				double Pmax;
				double Etot;
				double Espec;

				if (TipoAerazione.Equals(_ListofTipoAerazione[0]) == true)
				{
					double etaT = limiti.eta_turbina;

					// Demand is split across every turbine of every tank, e.g. Fomax 2 with 20 kg
					// BOD5/h over 2 turbines in 2 tanks gives 10 kgO2/h per turbine.
					OCMax = Fomax * QBOD5 / (NumTurbine * nVasche);
					OCMedio = Fomedio_tot * QBOD5 / (NumTurbine * nVasche);

					OC20s = limiti.calcOC20Star(0.7, limiti.Ce, limiti.Te_ma);

					// Specific capacity is divided by the factor from calcOC20Star to give the
					// operating value used for power and energy below.
					setVar("CsO2es", CsO2 / OC20s);
					setVar("OCMax", OCMax);
					setVar("OCMedio", OCMedio);

					// Volume*nVasche over NumTurbine*nVasche reduces to one tank's volume per
					// turbine, scaled by the minimum specific power and the turbine efficiency,
					// then divided by 1000.
					PminT = ((Volume * nVasche) * limiti.Pmins_turbina / (NumTurbine * nVasche * etaT)) / 1000.0;

					setVar("PminT", PminT);

					// Reads back the stored OCmax and CsO2es properties rather than the locals, so
					// the setVar calls above must come first.
					PmaxT = (OCmax / CsO2es);
					setVar("PmaxT", PmaxT);

					Pmax = PmaxT * NumTurbine * nVasche;

					setVar("Pmax", Pmax);

					// Average power per turbine times 8760 hours a year times the total turbine
					// count.
					Etot = (OCmedio / CsO2es) * 24.0 * 365.0 * (NumTurbine * nVasche);
					setVar("Etot", Etot);

					Espec = Etot / impianto.ab;
					setVar("Espec", Espec);
				}
				else
				{
					// A zero compressor count is replaced with 2 and saved, which also keeps the
					// division further down nonzero.
					if (NumCompressori == 0) NumCompressori = 2;

					// For blown air, demand is per tank, not per machine.
					OCMax = Fomax * QBOD5 / nVasche;
					OCMedio = Fomedio_tot * QBOD5 / nVasche;

					OC20s = limiti.calcOC20Star(0.7, limiti.Ce, limiti.Te_ma);
					setVar("OCMax", OCMax);
					setVar("OCMedio", OCMedio);

					setVar("trasferimentoO2", limiti.getAssorbimentoO2(Hdiff));
					setVar("trasferimentoO2es", trasferimentoO2 / OC20s);

					setVar("O2trasferito", trasferimentoO2es * 280.0 / 100.0);

					// kg O2/h times 1000 gives g/h, and dividing by the grams of O2 per m3 of air
					// gives the air flow per tank, peak and average.
					double Smax = OCMax * 1000.0 / O2trasferito;
					double Smed = OCMedio * 1000.0 / O2trasferito;
					// The compression energy depends on diffuser depth plus the circuit losses.
					double espec = limiti.getReqEforCompression(Hdiff + limiti.perdite_circuito);

					double PmaxVascaW = Smax * espec / 1000.0;
					double PmedVascaW = Smed * espec / 1000.0;

					// This holds the average power of all tanks, built from the average air flow,
					// and feeds the yearly energy.
					double PmaxT_kWh = (PmedVascaW) * nVasche;
					// The peak per-tank power is raised by 30% and shared among the compressors,
					// so in Pmax the compressor count cancels, leaving 1.3*PmaxVascaW*nVasche.
					double PmaxT_kW = 1.3 * PmaxVascaW / NumCompressori;

					Pmax = NumCompressori * nVasche * PmaxT_kW;
					setVar("Pmax", Pmax);

					Etot = PmaxT_kWh * 24.0 * 365.0;
					setVar("Etot", Etot);

					Espec = Etot / impianto.ab;
					setVar("Espec", Espec);
				}

				setVar("TipoCarico", getTipoCarico());
				// The low-load volumetric range is the starting value, so a "-" load type is
				// checked against it.
				string verifica = limiti.rangeFcvIbc;
				if (TipoCarico.StartsWith("medio") == true)
				{
					verifica = limiti.rangeFcvImc;
				}
				else if (TipoCarico.StartsWith("alto") == true)
				{
					verifica = limiti.rangeFcvIac;
				}
				else if (TipoCarico.StartsWith("basso") == true)
				{
					verifica = limiti.rangeFcvIbc;
				}
				else if (TipoCarico.StartsWith("aerazione") == true)
				{
					verifica = limiti.rangeFcvIap;
				}

				// Pass/fail messages report both values, comparing one tank's volume with the
				// minimum per tank.
				checkVerifica("Verifica1", (Volume >= Vmin1) ? true : false,
					string.Format("Verificato Volume({0})>=Vmin({1})", ExtConvert.ToString(Volume), ExtConvert.ToString(Vmin1)),
					string.Format("Non verificato Volume({0})<Vmin({1})", ExtConvert.ToString(Volume), ExtConvert.ToString(Vmin1)));

				checkVerifica("Verifica2", (csiRange.inRange(verifica, Fc * Ca) == true) ? true : false,
					string.Format("Verificato Fc*Ca({0}) in {1}", ExtConvert.ToString(Fc * Ca), verifica),
					string.Format("Non verificato Fc*Ca({0}) non in {1}", ExtConvert.ToString(Fc * Ca), verifica));
				return true;
			}
			// Any other property name triggers a full "@calc" pass.
			return recalc("@calc");
		}

		/// <summary>
		/// Drives the aeration drop-down on the property sheet.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			#region METODI: StringConverter Ereditati
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				// Exclusive values mean only the listed aeration types can be chosen, not free
				// text.
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only TipoAerazione gets a list; any other property gets null.
				if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
				{
					return new StandardValuesCollection(csiDepOssidazione._ListofTipoAerazione);
				}
				return null;
			}
			#endregion
		}
	}
}
