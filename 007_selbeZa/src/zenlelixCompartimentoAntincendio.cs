/*
 * Models a fire compartment and computes its design fire load and a fire-resistance class from the
 * materials assigned to it. recalc runs calculateAnalitico2007, which sums mass times calorific
 * value over the compartment's material objects and divides by Superficie. It then multiplies by
 * the factors from getdq1DM2007, getdq2DM2007 and getdnDM2007 and stores Qf, Qfd and mREI. Those
 * factors read Superficie, ClasseRischio, the two S6 option strings and the S7 to S9 flags, so
 * these need values before recalculation. Properties are kept in the object's variable store by
 * name, and the nested converter shows the static option lists as fixed drop-down choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static selbeZa.csiCodiciOggetto;

namespace selbeZa
{
	public class csiCompartimentoAntincendio : csiObject
	{
		/// <summary>
		/// These category names group the properties in a property grid, and the letter prefixes
		/// keep the groups in order from A to E.
		/// </summary>
		private const String catGenerale = "A) Generale";
		private const String catRischio = "B) Classe di rischio";
		private const String catMisure = "C) Misure di protezione";
		private const String catMateriali = "D) Materiali";
		private const String catElementi = "E) Elementi";

		public csiCompartimentoAntincendio(csiComponent component) : base(component, 0) { }

		public csiCompartimentoAntincendio(csiComponent component, int index) : base(component, index) { init(); }
		public csiCompartimentoAntincendio(csiComponent component, int index, bool bInit) : base(component, index) { init(); }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
		}

		public override String objectName()
		{
			return "CompartimentoAntincendio";
		}

		public override int csiType()
		{
			return TYPE_COMPARTIMENTOANTINCENDIO;
		}

		/// <summary>
		/// Nome is both the primary key and the property key name, so compartments are identified
		/// by name; calculateAnalitico2007 also finds materials by matching this name.
		/// </summary>
		public override string primaryKey()
		{
			return "Nome";
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		/// <summary>
		/// In insert mode the duplicate-name test runs first, so an empty name that matches
		/// existing empty-named records is reported as already used. In other modes only the
		/// empty-name test applies.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert)
			{
				if (component.getDataCount(csiType(), "Nome", Nome) > 0)
					return csiCheck.getFalse("Nome già utilizzato");
			}

			if (this.Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");

			return csiCheck.getTrue();
		}

		/// <summary>
		/// Returns the given value unchanged for any variable name.
		/// </summary>
		public override String find(object sender, String varname, String value)
		{
			return value;
		}

		public override int getIcon(int mode)
		{
			return 270;
		}

		public override Dictionary<String, csiActionCommand> getCommands()
		{
			// Starts from the base class's command list and adds Proprietà to it. Dictionary.Add
			// throws if the base list already holds a command with that title.
			Dictionary<String, csiActionCommand> objList = base.getCommands();

			csiActionCommand objCmd = null;

			objCmd = new csiActionCommand(component, this);
			// The properties command opens this object's own dialog, found by its type and ID, and
			// is offered in the CAD, data list and GIS views.
			objCmd.cmd = ACTION_CALL_DIALOG;
			objCmd.ot_type = this.csiType();
			objCmd.objID = this.ID;
			objCmd.title = "Proprietà";
			objCmd.icon = 14;
			objCmd.bCADView = true;
			objCmd.bDataListView = true;
			objCmd.bGISView = true;
			objList.Add(objCmd.title, objCmd);

			return objList;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			// The base class handles the action first, and if it succeeds this method returns true
			// at once. Otherwise the command key lookup's result is not used, and only
			// ACTION_CALL_NODIALOG counts as handled.
			if (base.ExecuteAction(sender, action, param1, param2, param3))
				return true;

			component.getCommandKey(getCommands(), action);

			if (action == ACTION_CALL_NODIALOG)
				return true;

			return false;
		}

		/// <summary>
		/// Area factor from the floor area in square metres. Each step has a strict upper bound:
		/// 499 gives 1.0, exactly 500 gives 1.2, and 10000 or more gives 2.0.
		/// </summary>
		public double getdq1DM2007()
		{
			double dq1 = 1.0;

			if (this.Superficie < 500.0)
				dq1 = 1.0;
			else if (this.Superficie < 1000.0)
				dq1 = 1.2;
			else if (this.Superficie < 2500.0)
				dq1 = 1.4;
			else if (this.Superficie < 5000.0)
				dq1 = 1.6;
			else if (this.Superficie < 10000.0)
				dq1 = 1.8;
			else
				dq1 = 2.0;

			return dq1;
		}

		public double getdq2DM2007()
		{
			double dq2 = 1.0;

			if (this.ClasseRischio.Equals("I"))
				dq2 = 0.8;
			else if (this.ClasseRischio.Equals("II"))
				dq2 = 1.0;
			else if (this.ClasseRischio.Equals("III"))
				dq2 = 1.2;
			else
				dq2 = 1.0;

			return dq2;
		}

		/// <summary>
		/// Protection factor, built as a product that starts at 1.0. The S6 Level III option at
		/// index 1 or 2 multiplies it by 0.9 or 0.85. The Level IV option at index 1 or 2
		/// multiplies it by 0.6, and at index 3 or 4 by 0.8. S7, S8 and S9, when true, multiply it
		/// by 0.85, 0.9 and 0.9. Index 0 leaves it unchanged. Example: internal hydrants plus S7
		/// give 0.9 x 0.85 = 0.765.
		/// </summary>
		public double getdnDM2007()
		{
			double dn = 1.0;

			// Options are matched as exact strings against the static lists, so editing a list
			// entry changes which factor is chosen.
			if (this.S6LivelloIII.Equals(_ListofS6LivelloIII[1]))
				dn = dn * 0.9;
			else if (this.S6LivelloIII.Equals(_ListofS6LivelloIII[2]))
				dn = dn * 0.85;

			if (this.S6LivelloIV.Equals(_ListofS6LivelloIV[1]))
				dn = dn * 0.6;
			else if (this.S6LivelloIV.Equals(_ListofS6LivelloIV[2]))
				dn = dn * 0.6;
			else if (this.S6LivelloIV.Equals(_ListofS6LivelloIV[3]))
				dn = dn * 0.8;
			else if (this.S6LivelloIV.Equals(_ListofS6LivelloIV[4]))
				dn = dn * 0.8;

			if (this.S7)
				dn = dn * 0.85;

			if (this.S8)
				dn = dn * 0.9;

			if (this.S9)
				dn = dn * 0.9;

			return dn;
		}

		/// <summary>
		/// Maps the stored Qfd to a resistance class in minutes, using inclusive upper bounds: 100
		/// or less gives 0, 350 gives 30, exactly 600 gives 45, 601 gives 60, and anything above
		/// 2400 gives 240.
		/// </summary>
		public int getClasseResistenza()
		{
			int nREI = 0;

			if (this.Qfd <= 100)
				nREI = 0;
			else if (this.Qfd <= 200)
				nREI = 15;
			else if (this.Qfd <= 300)
				nREI = 20;
			else if (this.Qfd <= 450)
				nREI = 30;
			else if (this.Qfd <= 600)
				nREI = 45;
			else if (this.Qfd <= 900)
				nREI = 60;
			else if (this.Qfd <= 1200)
				nREI = 120;
			else if (this.Qfd <= 2400)
				nREI = 180;
			else
				nREI = 240;

			return nREI;
		}

		/// <summary>
		/// Ricalcolo del compartimento
		/// </summary>
		public override bool recalc(String name)
		{
			// The name argument is not used; every call reruns the full analytic calculation and
			// reports success.
			calculateAnalitico2007();
			return true;
		}

		/// <summary>
		/// Worked example: materials whose mass x PCI terms sum to 300000 over a Superficie of 600
		/// give Qf = 500. With dq1 = 1.2 for 600 square metres, class III giving 1.2 and only S7
		/// set giving 0.85, Qfd = 500 x 1.2 x 1.2 x 0.85 = 612, which getClasseResistenza maps to
		/// 60.
		/// </summary>
		public void calculateAnalitico2007()
		{
			double dq1 = getdq1DM2007();
			double dq2 = getdq2DM2007();
			double dn = getdnDM2007();

			double q_f_d = 0.0;
			double q_f_k = 0.0;

			// Materials are selected by matching their Compartimento field to this compartment's
			// Nome, so a material whose field holds another name is not counted.
			csiObject[] objMateriali = component.getObjects(TYPE_MATERIALEANTINCENDIO, "Compartimento", this.Nome);

			if ((objMateriali != null) && (objMateriali.Length > 0))
			{
				for (int ii = 0; ii < objMateriali.Length; ii++)
				{
					// Each result is cast to csiMaterialeAntincendio, so an object of this type
					// that is not of that class makes the cast throw InvalidCastException.
					csiMaterialeAntincendio obj = (csiMaterialeAntincendio)(objMateriali[ii]);

					double dMassa = obj.getMassa();
					double dPCI = obj.getPCI();
					// dm is 1.0, or 0.8 when isLegno reports wood; dpsi_ai is fixed at 1.0, so
					// each term is mass x PCI x dm.
					double dm = 1.0;
					if (obj.isLegno())
						dm = 0.8;

					double dpsi_ai = 1.0;

					q_f_k = q_f_k + dMassa * dPCI * dm * dpsi_ai;
				}
			}

			// With no materials the sum stays 0 and Qf becomes 0. A Superficie of 0 makes this
			// double division give infinity or NaN instead of throwing.
			q_f_k = q_f_k / this.Superficie;

			q_f_d = q_f_k * dq1 * dq2 * dn;

			// Qfd has to be stored before mREI is set, because getClasseResistenza reads the
			// stored Qfd and not the local value.
			this.Qf = q_f_k;
			this.Qfd = q_f_d;
			this.mREI = getClasseResistenza();

			objMateriali = component.getObjects(TYPE_STRUTTURAANTINCENDIO, "Compartimento", this.Nome);

			if ((objMateriali != null) && (objMateriali.Length > 0))
			{
				for (int ii = 0; ii < objMateriali.Length; ii++)
				{
					csiStrutturaAntincendio obj = (csiStrutturaAntincendio)(objMateriali[ii]);
				}
			}
		}

		// Generali
		/// <summary>
		/// Nome
		/// </summary>
		[Description("Nome")]
		[Category(catGenerale)]
		public String Nome
		{
			get { return (getVarS("Nome")); }
			set { setVar("Nome", value); }
		}

		/// <summary>
		/// Descrizione
		/// </summary>
		[Description("Descrizione")]
		[Category(catGenerale)]
		public String Descrizione
		{
			get { return (getVarS("Descrizione")); }
			set { setVar("Descrizione", value); }
		}

		/// <summary>
		/// Tipo di incendio
		/// </summary>
		public static String[] _ListofTipoIncendio = { "Generalizzato", "Localizzato" };

		/// <summary>
		/// Tipo incendio
		/// </summary>
		[DisplayName("Tipo incendio")]
		[Description("Tipo di incendio")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public String TipoIncendio
		{
			get { return (getCheckString("TipoIncendio", _ListofTipoIncendio[0])); }
			set { setVar("TipoIncendio", value); }
		}

		/// <summary>
		/// Superficie in pianta del compartimento
		/// </summary>
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Description("Superficie")]
		[Category(catGenerale)]
		public double Superficie
		{
			// Square metres per the SdM attribute; this is the divisor in calculateAnalitico2007
			// and selects dq1.
			get { return (getVarD("Superficie")); }
			set { setVar("Superficie", value); }
		}


		// Classi di rischio
		/// <summary>
		/// Classi di rischio
		/// </summary>
		public static String[] _ListofClasseRischio = { "I", "II", "III" };

		/// <summary>
		/// Descrizione delle classi di rischio
		/// </summary>
		public static String[] _ListofDescrizioneClasseRischio =
		{
			"Aree che presentano un basso rischio di incendio",
			"Aree che presentano un moderato rischio di incendio",
			"Aree che presentano un alto rischio di incendio"
		};

		/// <summary>
		/// Classe di rischio
		/// </summary>
		[DisplayName("Classe di rischio")]
		[Description("Classe di rischio")]
		[Category(catRischio)]
		[TypeConverter(typeof(objStringConverter))]
		public String ClasseRischio
		{
			// getdq2DM2007 compares this string with I, II and III, so the values the converter
			// offers decide the risk factor.
			get { return (getCheckString("ClasseRischio", _ListofClasseRischio[0])); }
			set { setVar("ClasseRischio", value); }
		}

		// Misure di protezione
		/// <summary>
		/// Misure di protezione (S6 Livello III)
		/// </summary>
		public static String[] _ListofS6LivelloIII =
		{
			"Nessun controllo",
			"Rete di idranti con protezione interna",
			"Rete di idranti con protezione interna ed esterna"
		};

		/// <summary>
		/// Misure di protezione S6 Livello III
		/// </summary>
		[DisplayName("S6.Livello III")]
		[Description("S6.Livello III")]
		[Category(catMisure)]
		[TypeConverter(typeof(objStringConverter))]
		public String S6LivelloIII
		{
			// getdnDM2007 compares this value with entries 1 and 2 of _ListofS6LivelloIII.
			get { return (getCheckString("S6LivelloIII", _ListofS6LivelloIII[0])); }
			set { setVar("S6LivelloIII", value); }
		}

		/// <summary>
		/// Misure di protezione (S6 Livello IV)
		/// </summary>
		public static String[] _ListofS6LivelloIV =
		{
			"Nessun controllo",
			"Sistema automatico con acqua e schiuma e rete di idranti con protezione interna",
			"Altro sistema automatico e rete di idranti con protezione interna",
			"Sistema automatico con acqua e schiuma e rete di idranti con protezione interna ed esterna",
			"Altro sistema automatico e rete di idranti con protezione interna e esterna"
		};
		/// <summary>
		/// Misure di protezione S6 Livello IV
		/// </summary>
		[DisplayName("S6.Livello IV")]
		[Description("S6.Livello IV")]
		[Category(catMisure)]
		[TypeConverter(typeof(objStringConverter))]
		public String S6LivelloIV
		{
			// getdnDM2007 compares this value with entries 1 to 4 of _ListofS6LivelloIV.
			get { return (getCheckString("S6LivelloIV", _ListofS6LivelloIV[0])); }
			set { setVar("S6LivelloIV", value); }
		}

		/// <summary>
		/// S5
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("S5 Gestione della sicurezza antincendio")]
		[Description("S5 Gestione della sicurezza antincendio con livello minimo di prestazione II")]
		[Category(catMisure)]
		public Boolean S5
		{
			get { return (getVarB("S5")); }
			set { setVar("S5", value); }
		}

		/// <summary>
		/// S7
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("S7 Rilevazione ed allarme")]
		[Description("S7 Rilevazione ed allarme con livello minimo di prestazione III")]
		[Category(catMisure)]
		public Boolean S7
		{
			// When true, getdnDM2007 multiplies the protection factor by 0.85.
			get { return (getVarB("S7")); }
			set { setVar("S7", value); }
		}

		/// <summary>
		/// S8
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("S8 Controlli di fumo e calore")]
		[Description("S8 Controlli di fumo e calore con livello minimo di prestazione III")]
		[Category(catMisure)]
		public Boolean S8
		{
			// When true, getdnDM2007 multiplies the protection factor by 0.9.
			get { return (getVarB("S8")); }
			set { setVar("S8", value); }
		}

		/// <summary>
		/// S9
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("S9 Operatività antincendio")]
		[Description("S9 Operatività antincendio con soluzione conforme al livello di prestazione IV")]
		[Category(catMisure)]
		public Boolean S9
		{
			// When true, getdnDM2007 multiplies the protection factor by 0.9.
			get { return (getVarB("S9")); }
			set { setVar("S9", value); }
		}

		// Materiali

		/// <summary>
		/// Tipo di calcolo materiali
		/// </summary>
		public static String[] _ListofTipoCalcoloMateriali = { "Analitico", "Statistico" };

		/// <summary>
		/// Tipo calcolo
		/// </summary>
		[DisplayName("Tipo calcolo")]
		[Description("Tipo di calcolo")]
		[Category(catMateriali)]
		[TypeConverter(typeof(objStringConverter))]
		public String TipoCalcolo
		{
			get { return (getCheckString("TipoCalcolo", _ListofTipoCalcoloMateriali[0])); }
			set { setVar("TipoCalcolo", value); }
		}

		/// <summary>
		/// Carico di incendio
		/// </summary>
		[DisplayName("Carico di incendio")]
		[Description("Carico di incendio specifico MJ/mq")]
		[Category(catMateriali)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qf
		{
			// Written by calculateAnalitico2007 as the summed material load divided by Superficie.
			get { return (getVarD("Qf")); }
			set { setVar("Qf", value); }
		}

		/// <summary>
		/// Carico di incendio di progetto
		/// </summary>
		[DisplayName("Carico di incendio di progetto")]
		[Description("Carico di incendio specifico di progetto MJ/mq")]
		[Category(catMateriali)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qfd
		{
			// Qf multiplied by dq1, dq2 and dn. It is written by calculateAnalitico2007 and read
			// back by getClasseResistenza.
			get { return (getVarD("Qfd")); }
			set { setVar("Qfd", value); }
		}

		/// <summary>
		/// Classe di resistenza
		/// </summary>
		[DisplayName("Classe di resistenza")]
		[Description("Classe di resistenza al fuoco")]
		[Category(catMateriali)]
		public int mREI
		{
			// Set from getClasseResistenza on each recalculation; 0 means Qfd was 100 or less.
			get { return (getVarI("mREI")); }
			set { setVar("mREI", value); }
		}

		// Elementi
		/// <summary>
		/// Classe di resistenza
		/// </summary>
		[DisplayName("Classe di resistenza")]
		[Description("Classe di resistenza al fuoco")]
		[Category(catElementi)]
		public int eREI
		{
			get { return (getVarI("eREI")); }
			set { setVar("eREI", value); }
		}

		/// <summary>
		/// Inclusione delle murature non portanti in blocchi
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Murature non portanti")]
		[Description("Murature non portanti in blocchi")]
		[Category(catElementi)]
		public Boolean Murature
		{
			get { return (getVarB("Murature")); }
			set { setVar("Murature", value); }
		}

		/// <summary>
		/// Inclusione delle murature portanti in blocchi
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Murature portanti")]
		[Description("Murature portanti in blocchi")]
		[Category(catElementi)]
		public Boolean MuraturePortanti
		{
			get { return (getVarB("MuraturePortanti")); }
			set { setVar("MuraturePortanti", value); }
		}

		/// <summary>
		/// Inclusione delle solette e solai
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Solette e solai")]
		[Description("Solette piene e solai alleggeriti")]
		[Category(catElementi)]
		public Boolean Solette
		{
			get { return (getVarB("Solette")); }
			set { setVar("Solette", value); }
		}

		/// <summary>
		/// Inclusione di travi, pilatri e pareti
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Travi, pilastri e pareti")]
		[Description("Travi, pilastri e pareti in cls")]
		[Category(catElementi)]
		public Boolean TraviPilastri
		{
			get { return (getVarB("TraviPilastri")); }
			set { setVar("TraviPilastri", value); }
		}

		//-----------------------------------------------------------------------------------------------------------------------------------
		class objStringConverter : StringConverter
		{
			/// <summary>
			/// Standard values that are both supported and exclusive make the property grid show a
			/// drop-down that accepts only the listed values.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return (true);
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return (true);
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The list is chosen by the property's name, so only these five property names get
				// choices. Any other property using this converter gets null and no standard
				// values.
				if (context.PropertyDescriptor.Name.Equals("TipoIncendio"))
				{
					return (new StandardValuesCollection(_ListofTipoIncendio));
				}
				else if (context.PropertyDescriptor.Name.Equals("ClasseRischio"))
				{
					return (new StandardValuesCollection(_ListofClasseRischio));
				}
				else if (context.PropertyDescriptor.Name.Equals("S6LivelloIII"))
				{
					return (new StandardValuesCollection(_ListofS6LivelloIII));
				}
				else if (context.PropertyDescriptor.Name.Equals("S6LivelloIV"))
				{
					return (new StandardValuesCollection(_ListofS6LivelloIV));
				}
				else if (context.PropertyDescriptor.Name.Equals("TipoCalcolo"))
				{
					return (new StandardValuesCollection(_ListofTipoCalcoloMateriali));
				}

				return null;
			}
		}
	}
}
