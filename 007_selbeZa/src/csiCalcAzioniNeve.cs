/*
 * Holds the inputs and results of a snow-load calculation as named variables and shows them as
 * property-grid properties. init copies the municipality and altitude from the component's site,
 * and setDefault sets the thermal coefficient. recalc copies the inputs into a lazily created
 * NTC18.Neve, calls its calc and writes the results back. ExecuteAction runs recalc when it
 * receives action 99. The result properties have only getters, so recalc is the only code shown
 * that changes them. The zone and exposure dropdowns use the same lists that recalc uses to turn
 * the chosen strings into positions.
 */
using System;

namespace selbeZa
{
	public class csiCalcAzioniNeve : csiObject
	{
		NTC18.Neve neve = null;
		public csiCalcAzioniNeve(csiComponent component)
			: base(component, 0)
		{
		}

		public csiCalcAzioniNeve(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiCalcAzioniNeve(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		/// <summary>
		/// The letter prefixes set the order because the property grid sorts categories
		/// alphabetically: the snow value group (A) comes before the one-pitch (E.1) and two-pitch
		/// (E.2) roof groups.
		/// </summary>
		const string catNeve = "A) Valore caratteristico del carico neve";
		const string catEdificio1Falda = "E.1) Edificio ad una falda";
		const string catEdificio2Falde = "E.2) Edificio a due falde";

		/// <summary>
		/// Reads Comune and Altitudine from the component's site and stores them here as Comune and
		/// Hsito. recalc takes the altitude from Hsito, not from the site, which is why the
		/// property descriptions send edits to the site node.
		/// </summary>
		public override void init()
		{
			base.init();
			setVarS("Comune", component.getSito().getVarS("Comune"));
			setVarD("Hsito", component.getSito().getVarD("Altitudine"));
		}

		/// <summary>
		/// Ct is set after base.setDefault, so the base defaults cannot overwrite the value 1.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			Ct = 1;
		}

		public override string objectName()
		{
			return "CalcAzioniNeve";
		}

		public override int csiType()
		{
			return 3 * 1000 + 274;
		}

		public override int getIcon(int mode)
		{
			return 35 * 32 + 25;
		}

		public override bool isSingle() { return true; }

		/// <summary>
		/// Action 99 passes param3 to recalc as the variable name and reports the action as handled
		/// even when recalc returns false. Every other action goes to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override bool recalc(string name)
		{
			if (name.Equals("@create")) return false;

			if (neve == null) neve = new selbeZa.NTC18.Neve();
			// Zone and exposure are stored as strings and turned into positions within the same
			// lists the dropdown converter offers. Reordering either list therefore changes the
			// numbers Neve receives.
			neve.zona = ExtStrings.indexOf(this.Zona, NTC18.Neve._ListofZona);
			neve.a_s = this.Hsito;
			neve.Ct = Ct;
			neve.esp = ExtStrings.indexOf(this.Esposizione, NTC18.Neve._ListofCatEsposizione);
			neve.bParapetto = Parapetto;
			// falda unica
			neve.alfa = alfa;
			//2 falde
			neve.alfa1 = alfa1;
			neve.alfa2 = alfa2;
			// The one-pitch angle and both two-pitch angles are passed on every run, so a single
			// calc produces the results for both roof groups.
			neve.calc();
			// Results go under the names the read-only properties read. fqs1 to fqs4 land in qs1
			// to qs4, the variables behind the four two-pitch load cases.
			setVar("Ce", neve.Ce);
			setVar("qsk", neve.qsk);
			setVar("qs", neve.qs);
			setVar("qs1", neve.fqs1);
			setVar("qs2", neve.fqs2);
			setVar("qs3", neve.fqs3);
			setVar("qs4", neve.fqs4);
			return true;
		}

		// CATEGORY A
		[System.ComponentModel.Description("Comune\nModificare dal nodo sito")]
		[System.ComponentModel.Category(catNeve)]
		public string Comune
		{
			get { return getVarS("Comune"); }
			set { setVar("Comune", value); }
		}

		/// <summary>
		/// Both Supported and Exclusive return true, so the grid shows a closed list instead of a
		/// free-text box. GetStandardValues picks that list from the name of the property being
		/// edited.
		/// </summary>
		private class objStringConverter : System.ComponentModel.StringConverter
		{
			// Method overrides GetStandardValuesSupported of the StringConverter.
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides GetStandardValuesExclusive of the StringConverter.
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			// Override GetStandardValues of the StringConverter. Method uses
			// the list matching the property name to populate the list of standard values.
			public override System.ComponentModel.TypeConverter.StandardValuesCollection
			   GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Any property name other than Copertura, Esposizione or Zona gets null.
				if (context.PropertyDescriptor.Name == "Copertura") return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Neve._ListofTipoCopertura);
				else if (context.PropertyDescriptor.Name == "Esposizione") return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Neve._ListofCatEsposizione);
				else if (context.PropertyDescriptor.Name == "Zona") return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Neve._ListofZona);
				else return null;
			}

		}

		[System.ComponentModel.Description("Zona")]
		[System.ComponentModel.Category(catNeve)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Zona
		{
			// The first entry of _ListofZona is passed to getCheckString as its second argument,
			// so that list must not be empty or the indexing throws. Esposizione follows the same
			// pattern with its own list.
			get { return getCheckString("Zona", NTC18.Neve._ListofZona[0]); }
			set { setVar("Zona", value); }
		}

		[System.ComponentModel.DisplayName("Quota del sito\nmodificare dal nodo sito")]
		[System.ComponentModel.Description("Quota del sito [m.s.l.m.]")]
		[System.ComponentModel.Category(catNeve)]
		public double Hsito
		{
			get { return getVarD("Hsito"); }
			set { setVar("Hsito", value); }
		}

		[System.ComponentModel.DisplayName("Categoria esposizione")]
		[System.ComponentModel.Description("Categoria di esposizione")]
		[System.ComponentModel.Category(catNeve)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Esposizione
		{
			get { return getCheckString("Esposizione", NTC18.Neve._ListofCatEsposizione[0]); }
			set { setVar("Esposizione", value); }
		}

		[System.ComponentModel.DisplayName("Coefficiente termico")]
		[System.ComponentModel.Description("Coefficiente termico (default=1)")]
		[System.ComponentModel.Category(catNeve)]
		public double Ct
		{
			get { return getVarD("Ct"); }
			set { setVar("Ct", value); }
		}

		[System.ComponentModel.DisplayName("Coefficiente esposizione")]
		[System.ComponentModel.Description("Coefficiente di esposizione")]
		[System.ComponentModel.Category(catNeve)]
		public double Ce
		{
			// Ce, qsk, qs and qs1 to qs4 have no setter. They show the values from the last recalc
			// until the next one.
			get { return getVarD("Ce"); }
		}
		[System.ComponentModel.DisplayName("Valore caratteristico")]
		[System.ComponentModel.Description("Valore caratteristico di riferimento del carico neve al suolo")]
		[System.ComponentModel.Category(catNeve)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qsk
		{
			get { return getVarD("qsk"); }
		}

		[System.ComponentModel.DisplayName("Presenza parapetto")]
		[System.ComponentModel.Description("Eventuale presenza di un parapetto nella parte più bassa della falda")]
		[System.ComponentModel.Category(catNeve)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public Boolean Parapetto
		{
			get { return getVarB("Parapetto"); }
			set { setVar("Parapetto", value); }
		}

		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[System.ComponentModel.DisplayName("Inclinazione falda")]
		[System.ComponentModel.Description("Inclinazione falda")]
		[System.ComponentModel.Category(catEdificio1Falda)]
		public double alfa
		{
			get { return getVarD("alfa"); }
			set { setVar("alfa", value); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq)]
		[System.ComponentModel.DisplayName("Carico sulla copertura")]
		[System.ComponentModel.Description("Carico di neve sulla copertura")]
		[System.ComponentModel.Category(catEdificio1Falda)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qs
		{
			get { return getVarD("qs"); }
		}
		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[System.ComponentModel.DisplayName("Inclinazione prima falda")]
		[System.ComponentModel.Description("Inclinazione della prima falda")]
		[System.ComponentModel.Category(catEdificio2Falde)]
		public double alfa1
		{
			get { return getVarD("alfa1"); }
			set { setVar("alfa1", value); }
		}
		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[System.ComponentModel.DisplayName("Inclinazione seconda falda")]
		[System.ComponentModel.Description("Inclinazione seconda falda")]
		[System.ComponentModel.Category(catEdificio2Falde)]
		public double alfa2
		{
			get { return getVarD("alfa2"); }
			set { setVar("alfa2", value); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq)]
		[System.ComponentModel.DisplayName("Carico su 1° falda (cond.1,2)")]
		[System.ComponentModel.Description("Carico di neve sulla 1° falda nelle Condizioni 1,2")]
		[System.ComponentModel.Category(catEdificio2Falde)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qs1
		{
			get { return getVarD("qs1"); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq)]
		[System.ComponentModel.DisplayName("Carico su 2° falda (cond.1,3)")]
		[System.ComponentModel.Description("Carico di neve sulla 2° falda nelle Condizioni 1,3")]
		[System.ComponentModel.Category(catEdificio2Falde)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qs2
		{
			get { return getVarD("qs2"); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq)]
		[System.ComponentModel.DisplayName("Carico su 1° falda (cond.3)")]
		[System.ComponentModel.Description("Carico di neve sulla 1° falda nella Condizione 3")]
		[System.ComponentModel.Category(catEdificio2Falde)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qs3
		{
			get { return getVarD("qs3"); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq)]
		[System.ComponentModel.DisplayName("Carico su 2° falda (cond.2)")]
		[System.ComponentModel.Description("Carico di neve sulla 2° falda nella Condizione 2")]
		[System.ComponentModel.Category(catEdificio2Falde)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qs4
		{
			get { return getVarD("qs4"); }
		}


	}
}
