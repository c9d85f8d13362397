/*
 * Holds one load combination for a plinth as a record whose fields are read and written by string
 * key through getVar/setVar, and exposes them to a property grid. Input fields (Nome, Analisi,
 * Verifica, Combinazione, Disabilitato) are editable. The computed weights, inertias, resultants,
 * pressions and check values are read-only and cleared by reset. The static _ListofCombinazioni is
 * shared by every instance and is refilled by init from type-140 objects. Combinazione's getter,
 * the find editor and getParameters all resolve the chosen combination through that same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa;

public class zenlelixCombinazionePlinto : zenlelixObject
{
	public static string[] _ListofAnalisi;

	public static string[] _ListofCombinazioni;

	private const string catKSpinte = "K) Coeff. di Spinta";

	private const string catInerzie = "I) Inerzie";

	private const string catPesi = "P) Pesi";

	private const string catSpinteH = "S.1) Componente orizzontale spinte";

	private const string catSpinteV = "S.2) Componente verticale spinte";

	private const string catRisultanti = "T.1) Risultanti";

	private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";

	private const string catVerifiche = "V) Verifiche";

	/// <summary>
	/// Makes Analisi and Verifica drop-down lists that accept only the offered entries. Any other
	/// property gets null from GetStandardValues, so it offers no list.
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
			// The property name picks the source list, so these strings must match the property
			// names exactly.
			if (context.PropertyDescriptor!.Name!.Equals("Analisi"))
			{
				return new StandardValuesCollection(Muro._ListofAnalisi);
			}

			if (context.PropertyDescriptor!.Name!.Equals("Verifica"))
			{
				return new StandardValuesCollection(Plinto._ListofVerifica);
			}

			return null;
		}
	}

	/// <summary>
	/// Unlike the indexed constructors, this one fixes the index at 0 and never calls init, so
	/// _ListofCombinazioni is not refreshed here.
	/// </summary>
	public zenlelixCombinazionePlinto(zenlelixComponent component)
		: base(component, 0)
	{
	}

	public zenlelixCombinazionePlinto(zenlelixComponent component, int index)
		: base(component, index)
	{
		init();
	}

	public zenlelixCombinazionePlinto(zenlelixComponent component, int index, bool bInit)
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
		Disabilitato = false;
	}

	/// <summary>
	/// Each call rebuilds the shared static list from the Descrizione of type-140 data. This
	/// affects every instance, not only this one.
	/// </summary>
	public override void init()
	{
		base.init();
		_ListofCombinazioni = component!.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
	}

	public override string objectName()
	{
		return "CombinazionePlinto";
	}

	public override int zenlelixType()
	{
		return 653;
	}

	/// <summary>
	/// The duplicate-name test runs only in insert mode, because an edited record would otherwise
	/// match its own Nome. The empty-name test applies in every mode.
	/// </summary>
	public override zenlelixCheck getCheck(checkMode mode)
	{
		if (mode == checkMode.insert && component!.getDataCount(zenlelixType(), "Nome", Nome) > 0)
		{
			return zenlelixCheck.getFalse("Nome già utilizzato");
		}

		if (Nome!.Equals(""))
		{
			return zenlelixCheck.getFalse("Nome non assegnato");
		}

		return zenlelixCheck.getTrue();
	}

	public override string find(object sender, string varname, string value)
	{
		// Only Combinazione gets a lookup editor. Cancelling the selection returns an empty string
		// rather than the previous value. Any other variable name returns value unchanged.
		if (varname.Equals("Combinazione"))
		{
			zenlelixCombinazioneCaricoGEO combinazione =
				(zenlelixCombinazioneCaricoGEO)zenlelixActionCommand.SelectByListEditor(component!, this, "Seleziona da lista",
					140, "", true);
			if (combinazione != null)
			{
				return combinazione.Nome;
			}

			return "";
		}

		return value;
	}

	/// <summary>
	/// AltezzaC, QQ1 and QQ2 are hidden in every case. The other groups stack: with Analisi
	/// "statica" and Verifica "ribaltamento", ten names are added to the base list (3 + 5 + 2).
	/// </summary>
	public override string[] getHideProperties()
	{
		List<string> list = new List<string>(base.getHideProperties());
		list.AddRange(new string[3] { "AltezzaC", "QQ1", "QQ2" });

		if (Analisi == "statica")
		{
			list.AddRange(new string[5] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma" });
		}

		if (Verifica == "ribaltamento")
		{
			list.AddRange(new string[2] { "Rd", "Ed" });
		}

		return list.ToArray();
	}

	/// <summary>
	/// setDefault runs after the data row exists and before the given values are assigned, so the
	/// defaults cannot overwrite them. addNewObject comes last, so the object is registered fully
	/// filled.
	/// </summary>
	public static zenlelixCombinazioneParatia add(zenlelixComponent component, string Nome, string Verifica, string Analisi,
		string comb)
	{
		zenlelixCombinazioneParatia nuovaCombinazione = new zenlelixCombinazioneParatia(component);
		nuovaCombinazione.createDataRow();
		nuovaCombinazione.setDefault();
		nuovaCombinazione.Nome = Nome;
		nuovaCombinazione.Verifica = Verifica;
		nuovaCombinazione.Analisi = Analisi;
		nuovaCombinazione.Combinazione = comb;
		component.addNewObject(nuovaCombinazione);
		return nuovaCombinazione;
	}

	public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
	{
		// Only the command with cmd 1 and mode 0 gets this semicolon-separated column list. Every
		// other command passes through untouched.
		if (ac.cmd == 1 && ac.mode == 0)
		{
			ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
		}

		return ac;
	}

	public override zenlelixParameter.ParametersList getParameters()
	{
		zenlelixParameter.ParametersList parametersList = new zenlelixParameter.ParametersList(Nome);
		// The combination is found by matching its Nome against this record's Combinazione text.
		// If nothing matches, an empty parameter list titled with this record's Nome is returned
		// instead.
		zenlelixCombinazioneCaricoGEO combinazione = (zenlelixCombinazioneCaricoGEO)component!.getObject(140, "Nome", Combinazione);
		if (combinazione != null)
		{
			return combinazione.getParameters();
		}

		return parametersList;
	}

	/// <summary>
	/// Zeroes every computed result except AltezzaC, which keeps its stored value.
	/// </summary>
	public void reset()
	{
		setVar("Gm", 0);
		setVar("Ppt", 0);
		setVar("InerziaGmV", 0);
		setVar("InerziaPptV", 0);
		setVar("InerziaGmH", 0);
		setVar("InerziaPptH", 0);
		setVar("Snv", 0);
		setVar("Taglio", 0);
		setVar("QQ1", 0);
		setVar("QQ2", 0);
		setVar("Rd", 0);
		setVar("Ed", 0);
		setVar("k", 0);
	}

	[Description("Nome")]
	[Category("A) Generale")]
	[Position(1, 1, 1)]
	public string Nome
	{
		get
		{
			return getVarS("Nome");
		}
		set
		{
			// When checkPrimaryKey rejects the value, nothing is stored and the key field is
			// reported instead, so Nome keeps its old value.
			if (checkPrimaryKey("Nome", value))
			{
				setVar("Nome", value);
			}
			else
			{
				showPrimaryKey("Nome");
			}
		}
	}

	[Description("Abilita/Disabilita la combinazione")]
	[Category("A) Generale")]
	[Extended(true)]
	[TypeConverter(typeof(edsBooleanConverter))]
	public bool Disabilitato
	{
		get
		{
			// An unset field ("") or a stored "0" counts as enabled without calling getVarB. Only
			// other text is parsed as a boolean.
			string text = getVarS("Disabilitato");
			if (text.Equals("0") || text.Equals(""))
			{
				return false;
			}

			return getVarB("Disabilitato");
		}
		set
		{
			setVar("Disabilitato", value);
		}
	}

	[Description("Tipo di analisi")]
	[Category("A) Generale")]
	[TypeConverter(typeof(objStringConverter))]
	public string Analisi
	{
		get
		{
			// Index 0 is read directly, so Muro._ListofAnalisi must be filled and non-empty before
			// this getter runs.
			return getCheckString("Analisi", Muro._ListofAnalisi[0]);
		}
		set
		{
			setVar("Analisi", value);
		}
	}

	[Description("Tipo di verifica")]
	[Category("A) Generale")]
	[TypeConverter(typeof(objStringConverter))]
	public string Verifica
	{
		get
		{
			// Same requirement as Analisi: Plinto._ListofVerifica must already hold at least one
			// entry.
			return getCheckString("Verifica", Plinto._ListofVerifica[0]);
		}
		set
		{
			setVar("Verifica", value);
		}
	}

	[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Description("Combinazione")]
	[Category("A) Generale")]
	public string Combinazione
	{
		get
		{
			// Until init has filled the shared list, the stored text is returned as is, without
			// getCheckString.
			if (_ListofCombinazioni != null && _ListofCombinazioni.Length != 0)
			{
				return getCheckString("Combinazione", _ListofCombinazioni[0]);
			}

			return getVarS("Combinazione");
		}
		set
		{
			setVar("Combinazione", value);
		}
	}

	/// <summary>
	/// The result properties from here on have no setter. They change only through setVar, for
	/// example to 0 in reset.
	/// </summary>
	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("Peso plinto")]
	[Description("Peso del plinto")]
	[Category("P) Pesi")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Gm => getVarD("Gm");

	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("Peso terreno")]
	[Description("Peso del terreno superiore")]
	[Category("P) Pesi")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Ppt => getVarD("Ppt");

	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("Inerzia plinto verticale")]
	[Description("Componente verticale dell'inerzia del plinto")]
	[Category("I) Inerzie")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double InerziaGmV => getVarD("InerziaGmV");

	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("Inerzia terreno verticale")]
	[Description("Componente verticale dell'inerzia del terreno")]
	[Category("I) Inerzie")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double InerziaPptV => getVarD("InerziaPptV");

	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("Inerzia plinto orizzontale")]
	[Description("Componente orizzontale dell'inerzia del plinto")]
	[Category("I) Inerzie")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double InerziaGmH => getVarD("InerziaGmH");

	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("Inerzia terreno orizzontale")]
	[Description("Componente orizzontale dell'inerzia del terreno")]
	[Category("I) Inerzie")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double InerziaPptH => getVarD("InerziaPptH");

	[SdM(uSdM.kN, uSdM.kN)]
	[DisplayName("N")]
	[Description("Risultante delle forze verticali")]
	[Category("T.1) Risultanti")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Snv => getVarD("Snv");

	[SdM(uSdM.kN, uSdM.kN)]
	[Description("T")]
	[Category("T.1) Risultanti")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Taglio => getVarD("Taglio");

	/// <summary>
	/// QQ1 and QQ2 are always listed by getHideProperties, so they stay hidden whatever Analisi and
	/// Verifica are.
	/// </summary>
	[SdM(uSdM.kNm, uSdM.kNm)]
	[DisplayName("Pressione max")]
	[Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
	[Category("T.2) Pressioni sul terreno di fondazione")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double QQ1 => getVarD("QQ1");

	[SdM(uSdM.kNm, uSdM.kNm)]
	[DisplayName("Pressione min")]
	[Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
	[Category("T.2) Pressioni sul terreno di fondazione")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double QQ2 => getVarD("QQ2");

	[DisplayName("Altezza critica")]
	[Description("Altezza critica in caso di presenza di coesione")]
	[Category("V) Verifiche")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double AltezzaC => getVarD("AltezzaC");

	/// <summary>
	/// Rd and Ed are hidden when Verifica is "ribaltamento" but still appear among the columns set
	/// in checkActionCommand.
	/// </summary>
	[Description("Resistenza di progetto")]
	[Category("V) Verifiche")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Rd => getVarD("Rd");

	[Description("Azione di progetto")]
	[Category("V) Verifiche")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Ed => getVarD("Ed");

	/// <summary>
	/// k, like Rd and Ed, is reset to 0 and shown as a column for command 1, mode 0.
	/// </summary>
	[DisplayName("Coefficiente di Sicurezza")]
	[Description("Coefficiente di sicurezza per la verifica")]
	[Category("V) Verifiche")]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double k => getVarD("k");
}
