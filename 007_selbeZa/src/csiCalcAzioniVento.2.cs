/*
 * Computes reference wind values and the wall and roof pressures at a chosen height z for a
 * building, keeping inputs and results as named variables in the object's store. recalc passes
 * zone, return period, site altitude, exposure category, roof type, openings, eave and ridge
 * heights and roof pitch to an NTC18.Vento instance, which is created on first use and then
 * reused. It runs that instance's calc and stores ce, qb and eight pressures, all evaluated at z.
 * The string choices are turned into list positions for the calculator and are offered as fixed
 * lists by the nested converter. The calc override suggests a wind zone from the municipality's
 * region and province.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCalcAzioniVento : csiObject
	{
		private const string catVento = "A) Vento di riferimento";
		private const string catEdificio = "E) Vento su edificio";

		/// <summary>
		/// Stays null until the first recalc and is reused afterwards. The vref getter checks it to
		/// decide whether to read a live value or the stored one.
		/// </summary>
		private NTC18.Vento vento = null;

		public csiCalcAzioniVento(csiComponent component)
			: base(component, 0)
		{
		}

		public csiCalcAzioniVento(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiCalcAzioniVento(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override void init()
		{
			base.init();

			setVarS("Comune", component.getSito().getVarS("Comune"));
			// The site's Altitudine becomes Hsito here, which is why Hsito's description points to
			// the site node for changes.
			setVarD("Hsito", component.getSito().getVarD("Altitudine"));
		}

		public override void setDefault()
		{
			base.setDefault();

			// Defaults are zone 1 and a 50-year return period.
			Zona = 1;
			Tr = 50;
		}

		public override string objectName()
		{
			return "CalcAzioniVento";
		}

		public override int csiType()
		{
			return 3273;
		}

		public override int getIcon(int mode)
		{
			return 1144;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string s = component.getCommandKey(getCommands(), action);

			// Action 99 runs recalc, with param3 as the variable name, and returns true. Every
			// other action goes to the base class.
			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override bool recalc(string name)
		{
			// During creation nothing is computed and false is returned, so vento can still be
			// null.
			if (name.Equals("@create")) return false;

			// The calculator is built only once. Every input below is assigned on each call, so
			// values left over from an earlier run are replaced.
			if (vento == null) vento = new NTC18.Vento();

			vento.zona = Zona;
			vento.Tr = Tr;
			vento.a_s = Hsito;
			// The chosen string is turned into its position in the list, so the order of each list
			// must match what NTC18.Vento expects.
			vento.cat_Esp = ExtStrings.indexOf(Esposizione, NTC18.Vento._ListofCatEsposizione);
			// ct and cd are fixed at 1 and have no property for editing them.
			vento.ct = 1;
			vento.cd = 1;

			vento.copertura = ExtStrings.indexOf(Copertura, NTC18.Vento._ListofTipoCopertura);
			vento.aperture = ExtStrings.indexOf(Aperture, NTC18.Vento._ListofTipoAperture);
			vento.Hcolmo = HColmo;
			vento.Hgronda = HGronda;
			vento.alfa = ifalda;

			// calc runs after all the inputs are set. The values below are read only after it.
			vento.calc();

			// All the results are evaluated at the current z, so changing z shows new values only
			// after another recalc.
			setVar("ce", vento.cev_z(z));
			setVar("qb", vento.qb);

			setVar("pe_psopra", vento.peParetiSopraventoEdi_z(z));
			setVar("pe_psotto", vento.peParetiSottoventoEdi_z(z));
			setVar("pi_psopra", vento.piParetiSopraventoEdi_z(z));
			setVar("pi_psotto", vento.piParetiSottoventoEdi_z(z));

			setVar("pe_csopra", vento.peCoperturaSopraventoEdi_z(z));
			setVar("pe_csotto", vento.peCoperturaSottoventoEdi_z(z));
			setVar("pi_csopra", vento.piCoperturaSopraventoEdi_z(z));
			setVar("pi_csotto", vento.piCoperturaSottoventoEdi_z(z));

			return true;
		}

		/// <summary>
		/// Only "Zona" gets a computed value: a zone looked up from the municipality's region and
		/// province. For any other name, or when no municipality is found, the value passed in
		/// comes back unchanged.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("Zona"))
			{
				csiComune comune = component.getComune();
				if (comune != null)
					return NTC18.Vento.getZona(csiComune.getRegione(comune.Regione), comune.Provincia);
			}
			return value;
		}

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
				// The match is on the exact property name. Any other property gets null, meaning
				// no list of choices.
				if (context.PropertyDescriptor.Name.Equals("Copertura"))
					return new TypeConverter.StandardValuesCollection(NTC18.Vento._ListofTipoCopertura);
				else
					if(context.PropertyDescriptor.Name.Equals("Aperture"))
					return new TypeConverter.StandardValuesCollection(NTC18.Vento._ListofTipoAperture);
				else
					if(context.PropertyDescriptor.Name.Equals("Esposizione"))
					return new TypeConverter.StandardValuesCollection(NTC18.Vento._ListofCatEsposizione);
				return null;
			}
		};

		[Category(catVento), Description("Comune\nModificare dal nodo sito")]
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

		[Category(catVento), Description("Quota del sito [m.s.l.m.]\nmodificare dal nodo sito"), DisplayName("Quota del sito")]
		public double Hsito
		{
			get
			{
				return getVarD("Hsito");
			}
			set
			{
				setVar("Hsito", value);
			}
		}

		[Category(catVento), Description("Zona da 1 a 9\nVedere help per identificare la zona\nPremere sul pulsantino per suggerimento"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		public int Zona
		{
			get
			{
				return getVarI("Zona");
			}
			set
			{
				setVar("Zona", value);
			}
		}

		[Category(catVento), Description("Periodo di ritorno [anni]"), DisplayName("Periodo di ritorno")]
		public double Tr
		{
			get
			{
				return getVarD("Tr");
			}
			set
			{
				setVar("Tr", value);
			}
		}

		[Category(catVento), Description("Categoria di esposizione\nVedere help per la scelta"), TypeConverter(typeof(objStringConverter))]
		public string Esposizione
		{
			get
			{
				return getCheckString("Esposizione", NTC18.Vento._ListofCatEsposizione[0]);
			}
			set
			{
				setVar("Esposizione", value);
			}
		}

		[Category(catVento), Description("Velocità di riferimento"), DisplayName("Velocità di riferimento"), SdM(uSdM.m_sec, uSdM.m_sec)]
		public double vref
		{
			get
			{
				// Once the calculator exists, each read copies its vref into the store. Before the
				// first recalc, the stored value is returned.
				if (vento != null)
					return setVarD("vref", vento.vref);
				else
					return getVarD("vref");
			}
			
		}

		[Category(catVento), Description("Pressione cinetica di riferimento"), DisplayName("Pressione cinetica"), TypeConverter(typeof(objStringConverter)), SdM(uSdM.N_mq, uSdM.N_mq)]
		public double qb
		{
			get
			{
				return getVarD("qb");
			}
		}

		[Category(catEdificio), Description("Tipo di copertura"), TypeConverter(typeof(objStringConverter))]
		public string Copertura
		{
			get
			{
				return getCheckString("Copertura", NTC18.Vento._ListofTipoCopertura[0]);
			}
			set
			{
				setVar("Copertura", value);
			}
		}

		[Category(catEdificio), Description("Aperture nelle pareti"), TypeConverter(typeof(objStringConverter))]
		public string Aperture
		{
			get
			{
				return getCheckString("Aperture", NTC18.Vento._ListofTipoAperture[0]);
			}
			set
			{
				setVar("Aperture", value);
			}
		}

		[Category(catEdificio), Description("Inclinazione della falda"),  DisplayName("Inclinazione falda"), SdM(uSdM.grado_c, uSdM.grado_c)]
		public double ifalda
		{
			get
			{
				return getVarD("ifalda");
			}
			set
			{
				setVar("ifalda", value);
			}
		}

		[Category(catEdificio), Description("Altezza di gronda"), DisplayName("Altezza gronda"), SdM(uSdM.m, uSdM.m)]
		public double HGronda
		{
			get
			{
				return getVarD("HGronda");
			}
			set
			{
				setVar("HGronda", value);
			}
		}

		[Category(catEdificio), Description("Altezza del colmo"), DisplayName("Altezza colmo"), SdM(uSdM.m, uSdM.m)]
		public double HColmo
		{
			get
			{
				return getVarD("HColmo");
			}
			set
			{
				setVar("HColmo", value);
			}
		}

		/// <summary>
		/// Each pressure below is evaluated at this height. Changing it takes effect only at the
		/// next recalc.
		/// </summary>
		[Category(catEdificio), Description("z di calcolo. Inserire da quota 0.00 (terreno) fino alla quota di colmo dell'edificio per calcolare i coefficienti e la pressione"), DisplayName("z"), SdM(uSdM.m, uSdM.m)]
		public double z
		{
			get
			{
				return getVarD("z");
			}
			set
			{
				setVar("z", value);
			}
		}

		[Category(catEdificio), Description("Coefficiente di esposizione variabile con la quota z"), DisplayName("ce(z)"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ce
		{
			get
			{
				return getVarD("ce");
			}
		}

		[Category(catEdificio), Description("Pressione esterna pareti sopravento alla quota z"), DisplayName("Pe pareti sopravento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pe_psopra
		{
			get
			{
				return getVarD("pe_psopra");
			}
		}

		[Category(catEdificio), Description("Pressione esterna pareti sottovento alla quota z"), DisplayName("Pe pareti sottovento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pe_psotto
		{
			get
			{
				return getVarD("pe_psotto");
			}
		}

		[Category(catEdificio), Description("Pressione interna pareti sopravento alla quota z"), DisplayName("Pi pareti sopravento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pi_psopra
		{
			get
			{
				return getVarD("pi_psopra");
			}
		}

		[Category(catEdificio), Description("Pressione interna pareti sottovento alla quota z"), DisplayName("Pi pareti sottovento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pi_psotto
		{
			get
			{
				return getVarD("pi_psotto");
			}
		}


		[Category(catEdificio), Description("Pressione esterna copertura sopravento alla quota z"), DisplayName("Pe copertura sopravento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pe_csopra
		{
			get
			{
				return getVarD("pe_csopra");
			}
		}

		[Category(catEdificio), Description("Pressione esterna copertura sottovento alla quota z"), DisplayName("Pe copertura sottovento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pe_csotto
		{
			get
			{
				return getVarD("pe_csotto");
			}
		}

		[Category(catEdificio), Description("Pressione interna copertura sopravento alla quota z"), DisplayName("Pi copertura sopravento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pi_csopra
		{
			get
			{
				return getVarD("pi_csopra");
			}
		}

		[Category(catEdificio), Description("Pressione interna copertura sottovento alla quota z"), DisplayName("Pi copertura sottovento"), SdM(uSdM.N_mq, uSdM.N_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double pi_csotto
		{
			get
			{
				return getVarD("pi_csotto");
			}
		}
	};

}
