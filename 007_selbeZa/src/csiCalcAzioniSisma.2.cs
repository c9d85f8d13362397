/*
 * Computes an equivalent static seismic force for a building from site, soil and building inputs
 * that are kept as named variables in the object's store. The properties read and write those
 * variables, and a few getters also store what they derive: Fo is clamped, VR and TR are computed.
 * recalc first copies the soil, topography, ag, Fo and Tc* inputs into NTC18.Sisma and runs its
 * calc. It then stores the three spectrum periods and derives T1, q, Sd(T1) and Fh, in that order.
 * ExecuteAction sends action 99 to recalc, and the nested converter supplies the fixed choice
 * lists for the string properties.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCalcAzioniSisma : csiObject
	{
		/// <summary>
		/// The letter prefixes set the order of the categories, because the property grid sorts
		/// categories by name.
		/// </summary>
		private const string catSismici = "A) Parametri sismici";
		private const string catCostruzione = "B) Costruzione";
		private const string catSuolo = "C) Caratteristiche suolo";
		private const string catSpettro = "D) Spettro di risposta elastico";
		private const string catEdificio = "E) Edificio";

		public csiCalcAzioniSisma(csiComponent component)
			: base(component, 0)
		{
		}

		public csiCalcAzioniSisma(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiCalcAzioniSisma(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override void init()
		{
			base.init();

			// The municipality is copied from the site node once, at init, which is why its
			// description says to change it on the site node.
			setVarS("Comune", component.getSito().getVarS("Comune"));
		}

		public override void setDefault()
		{
			base.setDefault();

			// This runs after the base defaults, so 0.15 replaces any value the base may have set
			// for ag.
			ag = 0.15;
		}

		public override string objectName()
		{
			return "CalcAzioniSisma";
		}

		public override int csiType()
		{
			return 3275;
		}

		public override int getIcon(int mode)
		{
			return 1146;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string s = component.getCommandKey(getCommands(), action);

			// Action 99 runs recalc, with param3 as the variable name, and returns true without
			// calling the base. Every other action goes to the base class.
			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override bool recalc(string name)
		{
			// During creation nothing is computed, and false is returned.
			if (name.Equals("@create")) return false;

			// The inputs are assigned to NTC18.Sisma, not to a field of this object, so they must
			// all be set again right before calc() on every recalculation.
			NTC18.Sisma.suolo = Suolo;
			NTC18.Sisma.topografia = Topografia;

			NTC18.Sisma.ag = ag;
			NTC18.Sisma.Fo = Fo;
			NTC18.Sisma.Tc_star = Tc_star;
			NTC18.Sisma.calc();

			// These are stored so that the read-only Tb, Tc and Td properties show the result of
			// the last calc().
			setVar("Tb", NTC18.Sisma.Tb);
			setVar("Tc", NTC18.Sisma.Tc);
			setVar("Td", NTC18.Sisma.Td);

			// For example, Altezza = 10 gives 10^0.75 ≈ 5.623, so T1 = 0.075 × 5.623 ≈ 0.422.
			double C1 = 0.075;
			T1 = C1 * Math.Pow(Altezza, 0.75);

			double gamma = 0.8;
			double alfaU_alfa1 = 1.05;
			// Here q always works out to 3.0 × 1.05 × 0.8 = 2.52, and the Struttura property does
			// not affect it. Any value the user enters for q is overwritten.
			double kappa_r = 3.0 * alfaU_alfa1;
			q = kappa_r * gamma;

			// eta has to be set before Se is called. With q = 2.52, eta ≈ 0.397.
			NTC18.Sisma.eta = 1.0 / q;
			SdT1 = NTC18.Sisma.Se(T1, q);

			double psi_E = 0.75;
			// For example, SdT1 = 2.0 and W = 1000 give Fh = 2.0 × 1000 × 0.75 / 9.81 ≈ 152.9.
			Fh = SdT1 * W * psi_E / 9.81;

			return true;
		}

		/// <summary>
		/// Makes the property grid show a drop-down with a fixed list of values, chosen by the name
		/// of the property being edited. Values that are not in the list cannot be typed.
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
				// The match is on the exact property name, so renaming a property means changing
				// it here too. Any other name gets null, which means no list.
				if (context.PropertyDescriptor.Name == "Suolo")
					return new TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofCatSuolo);
				else
					if (context.PropertyDescriptor.Name == "Topografia")
					return new TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofTopografia);
				else
					if (context.PropertyDescriptor.Name == "Costruzione")
					return new TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofTipoCostruzione);
				else
					if (context.PropertyDescriptor.Name == "ClasseUso")
					return new TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofClasseUso);
				else
					if (context.PropertyDescriptor.Name == "StatoLimite")
					return new TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofStatiLimite);
				else
					if (context.PropertyDescriptor.Name == "Struttura")
					return new TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofTipoStruttura);
				else
					return null;
			}
		};

		[Category(catSismici), Description("Comune\nmodificare dal nodo sito")]
		public string Comune
		{
			get
			{
				return getVarS("Comune");
			}
			set
			{
				setVar("Comune", value);
			}
		}

		[Category(catSismici), Description("Valore dell'accellerazione sismica al suolo"), SdM(uSdM.m_s2, uSdM.m_s2)]
		public double ag
		{
			get
			{
				return getVarD("ag");
			}
			set
			{
				setVar("ag", value);
			}
		}

		[Category(catSismici), Description("Valore di Tc*"), DisplayName("Tc*"), SdM(uSdM.sec, uSdM.sec)]
		public double Tc_star
		{
			get
			{
				return getVarD("Tc_star");
			}
			set
			{
				setVar("Tc_star", value);
			}
		}

		[Category(catSismici), Description("Coefficiente di amplificazione Fo")]
		public double Fo
		{
			get
			{
				// Reading Fo raises any stored value below 2.2 to 2.2 and writes that back, so
				// even a plain read can change the stored variable.
				double val = getVarD("Fo");
				if (val < 2.2)
				{
					val = 2.2;
					setVar("Fo", val);
				}

				return val;
			}
			set
			{
				setVar("Fo", value);
			}
		}

		[Category(catCostruzione), Description("Tipo di costruzione"), TypeConverter(typeof(objStringConverter))]
		public string Costruzione
		{
			get
			{
				// The first entry of the construction-type list is passed as the default.
				return getCheckString("Costruzione", NTC18.Sisma._ListofTipoCostruzione[0]);
			}
			set
			{
				setVar("Costruzione", value);
			}
		}

		[Category(catCostruzione), Description("Classe d'uso"), TypeConverter(typeof(objStringConverter)), DisplayName("Classe d'uso")]
		public string ClasseUso
		{
			get
			{
				return getCheckString("ClasseUso", NTC18.Sisma._ListofClasseUso[0]);
			}
			set
			{
				setVar("ClasseUso", value);
			}
		}

		[Category(catCostruzione), Description("Stato limiti"), TypeConverter(typeof(objStringConverter)), DisplayName("Stato limite")]
		public string StatoLimite
		{
			get
			{
				return getCheckString("StatoLimite", NTC18.Sisma._ListofStatiLimite[0]);
			}
			set
			{
				setVar("StatoLimite", value);
			}
		}

		[Category(catCostruzione), Description("Vita nominale"), DisplayName("Vita nominale")]
		public int VN
		{
			get
			{
				return getVarI("VN");
			}
			set
			{
				setVar("VN", value);
			}
		}

		[Category(catCostruzione), Description("Vita di riferimento VR"), DisplayName("Vita di riferimento")]
		public double VR
		{
			get
			{
				// VR is cu × VN. For example, cu = 1.0 and VN = 50 give VR = 50. The value is
				// rounded to 2 decimals and written to the store on every read.
				double cu = NTC18.Sisma.getCu(ClasseUso);
				double vr = cu * VN;

				return setVarD("VR", Math.Round(vr, 2));
			}
		}

		[Category(catCostruzione), Description("Tempo di ritorno TR"), DisplayName("Tempo di ritorno")]
		public double TR
		{
			get
			{
				// TR comes from VR and the chosen limit state, so it changes whenever ClasseUso,
				// VN or StatoLimite changes. Like VR, it is stored on each read.
				double vpr = NTC18.Sisma.getVPr(StatoLimite);
				double a = NTC18.Sisma.getTr(VR, vpr);

				return setVarD("TR", Math.Round(a, 2));
			}
		}

		[Category(catSuolo), Description("Categoria suolo"), TypeConverter(typeof(objStringConverter)), DisplayName("Categoria del suolo")]
		public string Suolo
		{
			get
			{
				return getCheckString("Suolo", NTC18.Sisma._ListofCatSuolo[0]);
			}
			set
			{
				setVar("Suolo", value);
			}
		}

		[Category(catSuolo), Description("Topografia"), TypeConverter(typeof(objStringConverter))]
		public string Topografia
		{
			get
			{
				return getCheckString("Topografia", NTC18.Sisma._ListofTopografia[0]);
			}
			set
			{
				setVar("Topografia", value);
			}
		}

		/// <summary>
		/// Read-only here: only recalc writes Tb, Tc and Td, so they stay at their last values
		/// until recalc runs again.
		/// </summary>
		[Category(catSpettro), Description("Valore di Tb"), Decimal(3), TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.sec, uSdM.sec)]
		public double Tb
		{
			get
			{
				return getVarD("Tb");
			}
		}

		[Category(catSpettro), Description("Valore di Tc"), Decimal(3), TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.sec, uSdM.sec)]
		public double Tc
		{
			get
			{
				return getVarD("Tc");
			}
		}

		[Category(catSpettro), Description("Valore di Td"), Decimal(3), TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.sec, uSdM.sec)]
		public double Td
		{
			get
			{
				return getVarD("Td");
			}
		}

		[Category(catEdificio), Description("Altezza del fabbricato dal piano di fondazione"), SdM(uSdM.m, uSdM.m)]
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

		[Category(catEdificio), Description("Tipo di struttura"), TypeConverter(typeof(objStringConverter)),DisplayName("Tipo di struttura")]
		public string Struttura
		{
			get
			{
				return getCheckString("Struttura", NTC18.Sisma._ListofTipoStruttura[0]);
			}
			set
			{
				setVar("Struttura", value);
			}
		}

		/// <summary>
		/// recalc overwrites T1 from Altezza, so a value entered here lasts only until the next
		/// recalculation. The same holds for SdT1 and Fh.
		/// </summary>
		[Category(catEdificio), Description("Primo periodo di vibrazione"), DisplayName("1° Periodo di vibrazione"), TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.sec, uSdM.sec)]
		public double T1
		{
			get
			{
				return getVarD("T1");
			}
			set
			{
				setVar("T1", value);
			}
		}

		[Category(catEdificio), Description("Fattore di struttura"), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Fattore di struttura")]
		public double q
		{
			get
			{
				return getVarD("q");
			}
			set
			{
				setVar("q", value);
			}
		}

		[Category(catEdificio), Description("Spettro elastico del primo periodo di vibrazione"), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Sd(T1)"), SdM(uSdM.m_s2, uSdM.m_s2)]
		public double SdT1
		{
			get
			{
				return getVarD("SdT1");
			}
			set
			{
				setVar("SdT1", value);
			}
		}

		[Category(catEdificio), Description("Peso della costruzione"), SdM(uSdM.kN, uSdM.kN)]
		public double W
		{
			get
			{
				return getVarD("W");
			}
			set
			{
				setVar("W", value);
			}
		}

		[Category(catEdificio), Description("Forza statica equivalente da ripartire ad ogni impalcato con la formula:\r\nFi=Fh ziWi/Sum(zjWj)"), TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.kN, uSdM.kN)]
		public double Fh
		{
			get
			{
				return getVarD("Fh");
			}
			set
			{
				setVar("Fh", value);
			}
		}

	};

}
