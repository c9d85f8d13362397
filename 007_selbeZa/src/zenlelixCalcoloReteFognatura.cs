/*
 * Holds the settings for a sewer network calculation as named variables read and written through
 * getVar and setVar, and exposes them as editable properties. init fills the static method and
 * configuration lists, which are shared by every instance and read both by the property getters
 * and by objStringConverter. getCommands builds the command set from the current network type.
 * ExecuteAction either runs recalc or matches the action to one of those commands; for "Calcola"
 * it calculates each "Fognatura" sub-model before the current component. recalc clears
 * component.bCalculate when a parameter that affects results changes. loadExternalData sets the
 * same parameters from a text file of name=value lines.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
	public class zenlelixCalcoloReteFognatura : zenlelixObject
	{
		//============================ STATIC ============================
		public static string[] _ListofCalcoloPioggia = new string[] { "Legge di pioggia", "Stazioni di pioggia" };
		/// <summary>
		/// Static and shared by all instances; init replaces it according to the task manager mode,
		/// and until then the Metodo getter falls back to this placeholder entry.
		/// </summary>
		public static string[] __ListofMetodo = new string[] { "(non assegnato)" };
		/// <summary>
		/// Null until init runs; while it is null or empty, the Configurazione getter returns
		/// "modello" without reading the stored value.
		/// </summary>
		public static string[] _ListofConfigurazione = null;

		//============================ CONST ============================
		public const string catVerifiche = "V) Verifiche";
		public const string catStato = "S) Stato";

		//============================ CONSTRUCTORS ============================
		public zenlelixCalcoloReteFognatura(zenlelixComponent component)
			: base(component, 0)
		{
		}

		/// <summary>
		/// Unlike the component-only constructor, this one calls init, so the static lists are
		/// refreshed for every instance.
		/// </summary>
		public zenlelixCalcoloReteFognatura(zenlelixComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public zenlelixCalcoloReteFognatura(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
			init();
		}

		//============================ BASE ============================
		public override void setDefault()
		{
			base.setDefault();
			// Applied after the base defaults, and 0.27 is the lower bound of the Range declared
			// on Cotecchia.
			this.Cotecchia = 0.27;
		}

		public override void init()
		{
			base.init();
			// If neither mode holds, the list keeps its previous content, which is the placeholder
			// or whatever an earlier init assigned.
			if (zenlelixTaskManager.isSS())
				__ListofMetodo = FgnNet._ListofMetodiDiretti;
			else if (zenlelixTaskManager.isEI())
				__ListofMetodo = FgnNet._ListofMetodiEstesi;
			//Configurazione
			_ListofConfigurazione = component.fillStringList(_ListofConfigurazione, (int)enumObjectType.OT_CONFIGURAZIONE_SISTEMA, "Nome", true);
			// Whatever fillStringList placed at index 0 is overwritten with "modello"; a null or
			// empty result is left as it is.
			if (_ListofConfigurazione != null && _ListofConfigurazione.Length > 0) _ListofConfigurazione[0] = "modello";
		}

		public override string objectName()
		{
			return "CalcoloReteFognatura";
		}

		public override int zenlelixType()
		{
			return (int)enumObjectType.OT_CALCOLORETE_FOGNATURA;
		}

		public override bool isSingle()
		{
			return true;
		}


		//==============================================================
		public override string[] getHideProperties()
		{
			List<string> sHide = new List<string>();

			// The type comparison ignores case through ToLower. For "nera", all four method inputs
			// are hidden; otherwise only the input the chosen method does not use is hidden. For
			// example, Metodo "Invaso-K" hides Cotecchia but shows FormulaK.
			if (zenlelixParser.resolve(component, "Fognatura.Tipo").ToLower().Equals("nera"))
				sHide.AddRange(new string[] { "Metodo", "Cotecchia", "FormulaK", "Precisione" });
			else
			{
				if (!Metodo.Equals("Invaso-K")) sHide.Add("FormulaK");
				if (!Metodo.Equals("Invaso-Iannelli")) sHide.Add("Cotecchia");
			}

			return sHide.ToArray();
		}

		public override string[] getConfigurationParametersForModify()
		{
			return new string[] { "Metodo" };
		}

		//==============================================================
		public override bool invalidateCalc(string name)
		{
			// Only the names in this semicolon-separated list invalidate results, so changes to
			// Cotecchia or the Vmax-type limits leave bCalculate untouched.
			if (ExtStrings.existsString(name, "Metodo;Formula;Precisione")) return true;
			return false;
		}

		public override bool recalc(string name)
		{
			int n = this.component.getDataCount((int)enumObjectType.OT_FGN_VERIFICACOLLETTORE);
			// Once bCalculate is false for any reason, every call rewrites verifica to "NON
			// CALCOLATO", and the method reports true in all cases.
			if (component.bCalculate && invalidateCalc(name))
				component.bCalculate = false;
			if (!component.bCalculate)
				verifica = "NON CALCOLATO";

			return true;
		}


		//==============================================================
		public void calculateSubModel()
		{
			// Every OT_MODEL object must be a zenlelixModel, and every "Fognatura" sub-component a
			// zenlelixFgnNet, or the casts below fail.
			zenlelixObject[] o = component.getObjects((int)enumObjectType.OT_MODEL);
			if (o != null)
			{
				foreach (zenlelixObject m in o)
				{
					// Each matching model's sub-component is run with mode 0 before ExecuteAction
					// runs the current component with mode 2; a model without a component is
					// skipped.
					zenlelixModel mm = m as zenlelixModel;
					if (mm.Tipo == "Fognatura")
					{
						//Modello di calcolo
						zenlelixComponent subComponent = mm.getComponent();
						if (subComponent != null)
						{
							zenlelixActionCommand.CalculateProcess(subComponent, this, "Calcola", ((zenlelixFgnNet)subComponent).calculate, 0);
						}
					}
				}
			}
		}


		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand cmd;
			// Resolved once and reused by both rain-related conditions below.
			string sTipo = zenlelixParser.resolve(component, "Fognatura.Tipo");

			//Calcolo
			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = gppCommands.cmdExecuteInterpCommand;
			cmd.ot_type = zenlelixType(); cmd.objID = ID; cmd.icon = 1055;
			cmd.title = "Calcola";
			cmd.bDataEditView = true; cmd.bCADView = true; cmd.bRefreshView = false;
			// Commands are keyed by title, and ExecuteAction finds "Calcola" by this same key. A
			// second command with an equal title would make Dictionary.Add throw.
			commands.Add(cmd.title, cmd);

			//Verifiche
			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = gppCommands.cmdExecuteInterpCommand;
			// The icon comes from the object of this type, so getObject must return one here.
			cmd.ot_type = (int)enumObjectType.OT_FGN_VERIFICACOLLETTORE; cmd.mode = 2; cmd.title = "Verifiche collettori"; cmd.icon = component.getObject(cmd.ot_type).getIcon(4);
			cmd.bCADView = true; cmd.bRO = true;
			commands.Add(cmd.title, cmd);

			if (!sTipo.ToLower().Equals("nera"))
			{
				//Legge di pioggia
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = 6;
				// The rain law command targets the object at index 1 of that type, and the command
				// is only added when the network type is not "nera".
				cmd.ot_type = (int)enumObjectType.OT_FGN_LEGGEPIOGGIA; cmd.objID = component.getObject(cmd.ot_type, 1).ID;
				cmd.title = "Legge pioggia";
				cmd.icon = 1180;
				cmd.bCADView = true; cmd.bDataEditView = true;
				commands.Add(cmd.title, cmd);
			}

			//Stazioni di pioggia
			if (zenlelixTaskManager.isEI() && getExt().Equals("fgn") && !sTipo.ToLower().Equals("nera") && getApp().getFlag("FGN.15"))
			{
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = gppCommands.cmdExecuteInterpCommand;
				cmd.ot_type = (int)enumObjectType.OT_FGN_STAZIONEPIOGGIA;
				cmd.title = "Stazioni pioggia";
				cmd.icon = 86;
				cmd.bCADView = true; cmd.bDataEditView = true;
				commands.Add(cmd.title, cmd);
			}

			
			return commands;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 99 skips the command lookup and passes param3 to recalc as the name of the
			// changed parameter.
			if (action == 99)
				return recalc(param3);

			// The command set is rebuilt on each call, so the lookup reflects the current network
			// type.
			string s = component.getCommandKey(getCommands(), action);
			if (s == "Calcola")
			{
				//Calcolo dei modelli esterni
				calculateSubModel();
				//Modello corrente
				zenlelixActionCommand.CalculateProcess(component, this, "Calcola", ((zenlelixFgnNet)component).calculate, 2);
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}




		public override bool loadExternalData(string filename)
		{
			// A missing file returns false with nothing changed; an existing file returns true
			// even when no line matches.
			if (!File.Exists(filename)) return false;

			FileInfo fi = new FileInfo(filename);
			long nByte = fi.Length;

			StreamReader sr = new StreamReader(filename);

			string s;
			char[] sepLine = { '=' };
			int n = 0;
			s = sr.ReadLine();
			while (!object.Equals(s, null))
			{
				// Blank lines and lines whose first character is '#' are skipped, and the next
				// line is read before continuing.
				if (s.Equals("") || s[0] == '#')
				{
					s = sr.ReadLine();
					continue;
				}

				// Splitting on '=' with empty entries removed keeps only lines with exactly two
				// parts. For example, "Cotecchia=0.30" sets 0.30, while "Metodo=" or "a=b=c" is
				// ignored.
				string[] ss = s.Split(sepLine, System.StringSplitOptions.RemoveEmptyEntries);
				if (ss.Length == 2)
				{
					string variable = ss[0];
					string valore = ss[1];
					if (variable.Equals("Metodo"))
					{
						this.setVar("Metodo", valore);
					}
					else if (variable.Equals("Cotecchia"))
					{
						this.Cotecchia = Convert.ToDouble(valore);
					}
					else if (variable.Equals("FormulaK"))
					{
						this.FormulaK = valore;
					}
					else if (variable.Equals("Formula"))
					{
						this.Formula = valore;
					}
					else if (variable.StartsWith("Precisione"))
					{
						this.Precisione = Convert.ToDouble(valore);
					}
					n++;
				}

				s = sr.ReadLine();
			}
			sr.Close();
			return true;
		}

		//============================ DATA ============================
		//Calcolo
		[Category("D) Calcolo"), Description("Indica con quale configurazione verrà eseguito il calcolo"), TypeConverter(typeof(objStringConverter))]
		public string Configurazione { get { return _ListofConfigurazione == null || _ListofConfigurazione.Length == 0 ? "modello" : getCheckString("Configurazione", _ListofConfigurazione[0]); } set { getVarS("Configurazione"); setVar("Configurazione", value); } }

		/// <summary>
		/// The default is the first entry of whichever static list init last assigned, so it
		/// depends on the mode.
		/// </summary>
		[Category("D) Calcolo"), Description("Metodo di calcolo"), TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Metodo { get { return getCheckString("Metodo", __ListofMetodo[0]); } set { setVar("Metodo", value); } }

		[Category("D) Calcolo"), Description("Coefficiente di Cotecchia per il metodo di Iannelli"), RangeAttribute("[0.27;0.33]")]
		[zenlelixFlags(true, true)]
		public double Cotecchia { get { return this.getVarD("Cotecchia"); } set { setVarRange("Cotecchia", value); } }

		[Category("D) Calcolo"), Description("Formula per la stima del coefficiente K di invaso"), TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Desbordes;Ciaponi e Papiri")]
		[zenlelixFlags(true, true)]
		public string FormulaK { get { return getCheckString("FormulaK", FgnNet._ListofFormulaK[0]); } set { setVar("FormulaK", value); } }

		[Category("D) Calcolo"), Description("Formula di resistenza per la verifica dei collettori"), TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
		[zenlelixFlags(true, true)]
		public string Formula { get { return getCheckString("Formula", FgnNet._ListofFormula[0]); } set { setVar("Formula", value); } }

		[Category("D) Calcolo"), Description("Precisione di calcolo")]
		[Range("[0.0001;1[")]
		public double Precisione { get { double d = this.getVarD("Precisione"); if (d == 0) setVar("Precisione", 0.001); return d; } set { setVarRange("Precisione", value); } }

		[Category("D) Calcolo"), Description("Dotazione l/(ab x g)")]
		public double Dotazione { get { return this.getVarD("Dotazione"); } set { setVarRange("Dotazione", value); } }

		[Category("D) Calcolo"), Description("Coefficiente di punta"), DisplayName("Coefficiente di punta")]
		public double Kp { get { return this.getVarD("Kp"); } set { setVarRange("Kp", value); } }



		[Category(catVerifiche), Description("Imposta la velocità massima ammissimile nel collettore\r\n0=verifica disabilitata"), DisplayName("V<=Vmax"), Range("[0;10]"), SdM(uSdM.m_sec, uSdM.m_sec)]
		public double Vmax { get { return this.getVarD("Vmax"); } set { setVarRange("Vmax", value); } }

		[Category(catVerifiche), Description("Imposta la velocità minima ammissimile nel collettore\r\n0=verifica disabilitata"), DisplayName("V>=Vmin"), Range("[0;10]"), SdM(uSdM.m_sec, uSdM.m_sec)]
		public double Vmin { get { return this.getVarD("Vmin"); } set { setVarRange("Vmin", value); } }

		[Category(catVerifiche), Description("Imposta il grado di riempimento massimo ammissimile nel collettore [%]\r\n0=verifica disabilitata"), DisplayName("Gr<=Grmax"), Range("[0;100]")]
		public double Grmax { get { return this.getVarD("Grmax"); } set { setVarRange("Grmax", value); } }

		[Category(catVerifiche), Description("Imposta il grado di riempimento minimo ammissimile nel collettore [%]\r\n0=verifica disabilitata"), DisplayName("Gr>=Grmin"), Range("[0;100]")]
		public double Grmin { get { return this.getVarD("Grmin"); } set { setVarRange("Grmin", value); } }

		[Category("D) Calcolo"), Description("Stato della verifica\nNON CALCOLATO se qualche parametro è stato aggiornato dall'ultima verifica effettuata"),DisplayName("Stato della verifica")]
		public string verifica
		{
			get 
			{
				// A stored "0" or empty value is shown as "non disponibile", and recalc writes
				// "NON CALCOLATO".
				string s = getVarS("verifica");
				if (s.Equals("0") || s.Equals(""))
					return "non disponibile";
				return s;
			}
			set { setVar("verifica", value); }
		}

		//============================ CONVERTER ============================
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
				// The list is chosen by property name and read at call time, so it reflects the
				// latest init. A name with no match gets null, and the exclusive flag limits
				// editing to the listed values.
				string name = context.PropertyDescriptor.Name;
				if (name.Equals("Formula"))
					return new StandardValuesCollection(FgnNet._ListofFormula);
				if (name.Equals("Metodo"))
					return new StandardValuesCollection(__ListofMetodo);
				if (name.Equals("FormulaK"))
					return new StandardValuesCollection(FgnNet._ListofFormulaK);
				if (name.Equals("SchemaPioggia"))
					return new StandardValuesCollection(_ListofCalcoloPioggia);
				if (name.Equals("Configurazione"))
					return new StandardValuesCollection(_ListofConfigurazione);
				return null;
			}
		}
	}
}
