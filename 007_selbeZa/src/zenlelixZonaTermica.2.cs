/*
 * A thermal zone, type 508, whose derived properties form one chain. HT reads element 1 of the
 * "SxU" statistics of type-509 objects. QT is 0.22 × GG × HT, Q is QT/eta, and Epi_mq and Epi_mc
 * divide Q by Apav and Vlordo. Epi_limite comes from Dlg311 using GG and SV, and Classe comes from
 * Epi_limite. Each getter recomputes its whole chain on every read and stores the result with
 * setVarD or setVarS. The single command "Calcola" runs from getCommands through ExecuteAction to
 * calcola.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiZonaTermica : csiObject
	{
		private const string catGenerale    = "1) Generale";
		private const string catInvolucro   = "2) Involucro";
		private const string catImpianto    = "3) Impianto";
		private const string catPrestazioni = "4) Prestazioni";
		private const string catVerifica    = "5) Verifica";

		public csiZonaTermica(csiComponent component) : base(component, 0) { }
		/// <summary>
		/// Unlike the one-argument and three-argument forms, this constructor calls init
		/// unconditionally.
		/// </summary>
		public csiZonaTermica(csiComponent component, int index) : base(component, index) { init(); } //with init()...
		public csiZonaTermica(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
		public override void init() { base.init(); }
		public override string objectName() { return "ZonaTermica"; }
		public override int csiType() { return 508; }
		public override int getIcon(int mode) { return 1065; }
		public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

		/// <summary>
		/// Builds a fresh dictionary on each call. cmd is Count + 1 on an empty dictionary, so it
		/// is 1. The title doubles as the key that ExecuteAction compares with "Calcola", so the
		/// two strings must stay equal.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string, csiActionCommand> dic = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
			csiActionCommand ac;
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = dic.Count + 1;
			ac.icon = 1055;
			ac.bDataEditView = true;
			ac.title = "Calcola";
			dic.Add(ac.title, ac);
			return dic;
		}

		/// <summary>
		/// Takes element 1 of the returned array for the "Superficie" field of type 509, and 0 when
		/// no array comes back.
		/// </summary>
		public double calcS()
		{
			double[] v = component.getStatisticData2(509, "Superficie");
			if (!Object.Equals(v, null)) return v[1];
			return 0;
		}
		public double calcHT()
		{
			// Calcola come somma di SxU dei componenti
			double[] v = component.getStatisticData2(509, "SxU");
			if (!Object.Equals(v, null)) return v[1];
			return 0;
		}
		public double calcQT()
		{
			// Example: GG 1000 and HT 150 give 0.22 × 1000 × 150 = 33000.
			return 0.22 * GG * calcHT();
		}

		public double calcEpiLimite()
		{
			return Dlg311.getEpi_limiteResid(GG, SV);
		}
		/// <summary>
		/// Reading Epi_limite here recomputes calcEpiLimite and stores it before the class is
		/// looked up.
		/// </summary>
		public string getClasse() { return Dlg311.getClasse(Epi_limite); }



		/// <summary>
		/// Apav and Vlordo go both to the constructor and to Superficie and Volume. The log path
		/// joins the component's temp path, its active file name (argument 2) and ".log". save is
		/// called before calculate.
		/// </summary>
		public void calcola()
		{
			ZonaTermica Nap = new ZonaTermica("Napoli", Vlordo, Apav);
			Nap.Superficie = Apav;
			Nap.Volume = Vlordo;
			Nap.save(component.getTempPath() + component.getActiveFileName(2) + ".log");
			Nap.calculate();
		}

		// PROPRIETA'
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category("1) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		// OPZIONI
		[DisplayName("Gradi Giorno")]
		[Description("Gradi giorno")]
		[Category("1) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double GG
		{
			get { return getVarD("GG"); }
			set { setVar("GG", value); }
		}

		[DisplayName("Superficie calpestabile")]
		[Description("Superficie netta calpestabile")]
		[Category("2) Involucro")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Apav
		{
			get { return getVarD("Apav"); }
			set { setVar("Apav", value); }
		}
		[DisplayName("Volume lordo")]
		[Description("Volume lordo")]
		[Category("2) Involucro")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vlordo
		{
			get { return getVarD("Vlordo"); }
			set { setVar("Vlordo", value); }
		}
		[DisplayName("S/V")]
		[Description("Rapporto superficie/volume")]
		[Category("2) Involucro")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SV
		{
			get
			{
				// Example: Apav 200 and Vlordo 600 give 0.333. A Vlordo of zero or less stores 0
				// instead of dividing.
				if (Vlordo > 0) return setVarD("SV", Apav / Vlordo);
				else return setVarD("SV", 0);
			}
		}
		[Description("Coefficiente globale di trasmissione termica [W/K]")]
		[Category("2) Involucro")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double HT
		{
			get { return setVarD("HT", calcHT()); }
		}
		[Description("Fabbisogno di energia termica [kWh]")]
		[Category("2) Involucro")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double QT
		{
			get { return setVarD("QT", calcQT()); }
		}
		[DisplayName("Rendimento globale")]
		[Description("Rendimento globale")]
		[Category("3) Impianto")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double eta
		{
			get { return getVarD("eta"); }
			set { setVar("eta", value); }
		}
		[DisplayName("Fabbisogno primario invernale")]
		[Description("Fabbisogno di energia primaria per la climatizzazione invernale [kWh/anno]")]
		[Category("4) Prestazioni")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Q
		{
			get
			{
				// A zero eta gives 0 instead of dividing. Example: QT 33000 and eta 0.8 give
				// 41250.
				if(eta != 0) return setVarD("Q", QT / eta);
				return setVarD("Q",0);
			}
		}
		[DisplayName("Indice di prestazione energetica invernale")]
		[Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mq/anno]")]
		[Category("4) Prestazioni")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Epi_mq
		{
			get 
			{
				// With Q 41250 and Apav 200 this gives 206.25; an Apav of 0 gives 0.
				if(Apav != 0) return setVarD("Epi_mq", Q / Apav);
				return setVarD("Epi_mq",0);
			}
		}
		[DisplayName("Indice di prestazione energetica invernale")]
		[Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mc/anno]")]
		[Category("4) Prestazioni")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Epi_mc
		{
			get
			{
				// With Q 41250 and Vlordo 600 this gives 68.75; a Vlordo of 0 gives 0.
				if (Vlordo != 0) return setVarD("Epi_mc", Q / Vlordo);
				return setVarD("Epi_mc", 0);
			}
		}
		[DisplayName("Indice di prestazione energetica invernale limite")]
		[Description("Indice di prestazione energetica limite per la climatizzazione invernale [kWh/mc/anno]")]
		[Category("5) Verifica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Epi_limite 
		{ 
			get { return setVarD("Epi_limite",calcEpiLimite()); }
		}
		[Description("Classe energetica")]
		[Category("5) Verifica")]
		public string Classe
		{
			get { return setVarS("Classe", getClasse()); }
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// getCommands is rebuilt here so that getCommandKey can map the action number back to
			// its title; only "Calcola" is handled and reported as true.
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Calcola"))
			{
				calcola();
				return true;
			}
			else return false;
		}
	}
}
