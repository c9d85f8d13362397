/*
 * Holds a rainfall probability law as a model object: the selected law form (Descrizione), its
 * parameters, the station and return periods used to fit it, and hyetograph settings for
 * simulation, all kept in the base class's named variable store through getVarD/setVar.
 * getHideProperties shows only the parameter group of the selected form, plus groups that depend
 * on the model extension. The "Calcola" command, added by getCommands and dispatched by
 * ExecuteAction, runs calcola, which fits growth factors from the station's annual maxima and
 * copies a and n back from the probability object for T. loadExternalData fills the same
 * properties from a key=value file, and printRelazioneLeggePioggia turns a docx template into a
 * report.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixLeggePioggia : zenlelixObject
	{
		/// <summary>
		/// The letter-number prefixes set the order in which the property grid lists these
		/// categories, since it sorts category names alphabetically.
		/// </summary>
		private const string catPro = "P) Legge di probabilità pluviometrica";
		private const string catParamIdrologici = "I) Parametri idrologici";
		private const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
		private const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";
		private const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";
		private const string catVAPI = "I.4) Regionalizzazione VAPI";
		private const string catOpzioni = "O) Opzioni";
		private const string catSimul = "S) Simulazione";

		/// <summary>
		/// Static and shared by every instance; it stays null until some instance runs init, and
		/// the Stazione getter reads element 0, so init must have run first.
		/// </summary>
		public static string[]	_ListofStazioni = null;
		/// <summary>
		/// Static, so when init swaps in the extended list, every instance sees it from then on,
		/// including the default that Descrizione returns.
		/// </summary>
		public static string[]	_ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggia;
		public static string[]	_ListofTipoFormaPioggia = new string[] { "uniforme", "triangolare", "chicago" };


		/// <summary>
		/// Skips init, so the static lists are not refreshed by this constructor.
		/// </summary>
		public zenlelixLeggePioggia(zenlelixComponent component) : base(component, 0)
		{
		}
		public zenlelixLeggePioggia(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}
		/// <summary>
		/// bInit lets the caller create the object now and defer init.
		/// </summary>
		public zenlelixLeggePioggia(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
		
			// Rebuilds the station dropdown from the "Nome" variable of every rain station object
			// in the component.
			_ListofStazioni	= component.fillStringList(_ListofStazioni, ObjectTypes.object_stazzione_pioggia, "Nome", true);
			// Nothing here switches back to the short list, so the extended list stays in use for
			// the rest of the run.
			if (zenlelixTaskManager.isEI() || getExt().Equals("legpio")) _ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggiaPlus;
			if (zenlelixTaskManager.isEI() && getApp().getFlag("Simulazione"))
			{
				// tp and dp are read as hh:mm, so blank values or values with a dot are reset; for
				// example "1.5" becomes "2:00".
				if (tp.Equals("") || tp.Contains(".")) tp = "2:00";
				if (dp.Equals("") || dp.Contains(".")) dp = "0:05";
			}
		}
		public override void setDefault()
		{
			base.setDefault();
			// Both defaults fall inside the declared ranges [0;300] and [0;1].
			a = 62;
			n = 0.5;
		}
		public override string objectName() { return "LeggePioggia"; }
		public override int zenlelixType() { return (int)ObjectTypes.object_legge_pioggia; }
		public override bool isSingle() { return true; }
		public override int getIcon(int mode) { return (int)DrawTypes.csiiconLeggePioggia; }
		public override string[] getHideProperties()
		{
			string ext = component.getModelExt();

			List<string> hideList = new List<string>();
			// The simulation fields start hidden; they are put back below only for a defnet model
			// in simulation.
			hideList.AddRange(new string[] { "formap", "tp", "dp" });
			hideList.Add("rotX");
			hideList.Add("rotY");
			hideList.Add("ribalta");
			// Each group is hidden unless Descrizione equals its exact label; with "a tre
			// parametri" selected, only __a, b and m stay visible among the law parameters.
			if (!Descrizione.Equals("monomia ad un tratto"))
			{
				hideList.Add("a");
				hideList.Add("n");
			}
			if (!Descrizione.Equals("monomia a due tratti"))
			{
				hideList.Add("_a");
				hideList.Add("_n");
				hideList.Add("a1");
				hideList.Add("n1");
				hideList.Add("to");
			}
			if (!Descrizione.Equals("a tre parametri"))
			{
				hideList.Add("__a");
				hideList.Add("b");
				hideList.Add("m");
			}
			if (!Descrizione.Equals("vapi"))
			{
				hideList.Add("Compartimento");
				hideList.Add("ParametriVAPI");
				hideList.Add("ValoriVAPI");
			}
			// Station, return periods and growth factors are shown only when the model extension
			// contains "legpio".
			if (!ext.Contains("legpio"))
			{
				hideList.AddRange(new string[] { "Stazione", "T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5" });
			}

			// The cast is only reached when the extension is "defnet", and it assumes the
			// component is then a zenlelixRetiDeflusso.
			if (getExt() == "defnet" && (component as zenlelixRetiDeflusso).IsSimulation())
			{
				hideList.Remove("formap");
				hideList.Remove("tp");
				hideList.Remove("dp");
			}

			// Puppini and Fantoli stay visible only when the extension is one of the ';'-separated
			// names in the list.
			if (!ExtStrings.existsString(getExt(), "fgn;def;legpio")) hideList.AddRange(new string[] { "Puppini", "Fantoli" });

			return hideList.ToArray();
		}
		// comandi
		//
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
			// The base class may return no dictionary, so an empty one is created before adding.
			if (object.Equals(commands, null)) commands = new Dictionary<string, zenlelixActionCommand>();

			// && binds tighter than ||, so the command appears for legpio, or for fgn only when
			// the "legge di pioggia" flag is set.
			if (getExt().Equals("legpio") || getExt().Equals("fgn") && getApp().getFlag("legge di pioggia"))
			{
				zenlelixActionCommand comm = new zenlelixActionCommand(component, this);
				comm.bSend2obj = true;
				// The command number follows the existing entries; ExecuteAction maps an action
				// number back to its key through getCommandKey.
				comm.cmd = commands.Count + 1;
				comm.bDataEditView = true;
				comm.icon = (int)DrawTypes.csiiconCalcolaLeggiPioggia;
				comm.ot_type = zenlelixType();
				comm.objID = ID;
				comm.title = "Calcola";
				comm.bRefreshView = true;
				// The dictionary key is the title, which is the string ExecuteAction compares;
				// Dictionary.Add throws if the base already holds a "Calcola" key.
				commands.Add(comm.title, comm);
			}
			return commands;
		}
		public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }
		public override string[] getConfigurationParametersForModify()
		{
			return (new string[] { "Descrizione", "a", "n" });
		}
		//
		// Client-Server
		//

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// getCommands is rebuilt on each call, so the numbering matches the one used when the
			// commands were offered.
			string commandKey = component.getCommandKey(getCommands(), action);

			if (commandKey.Equals("Calcola"))
			{
				calcola();
				return true;
			}

			return false;
		}

		public override bool loadExternalData(string filename)
		{
			// Returns false only when the file does not exist.
			if (!File.Exists(filename)) return false;

			FileInfo fi = new FileInfo(filename);
			long size = fi.Length;

			StreamReader sr = new StreamReader(filename);
			string line = sr.ReadLine();
			int count = 0;
			while (!object.Equals(line, null))
			{
				// Empty lines and lines starting with '#' are skipped.
				if (!line.Equals("") && line[0] != '#')
				{
					// With RemoveEmptyEntries, only lines with exactly two non-empty parts are
					// used: "a=62" sets a to 62, while "a=" and "x=1=2" are ignored.
					string[] s = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
					if (s.Length == 2)
					{
						string k = s[0];
						string v = s[1];

						if (k.Equals("Descrizione")) Descrizione = v;
						else if (k.Equals("a")) a = Convert.ToDouble(v);
						else if (k.Equals("n")) n = Convert.ToDouble(v);
						else if (k.Equals("_a")) _a = Convert.ToDouble(v);
						else if (k.Equals("_n")) _n = Convert.ToDouble(v);
						else if (k.Equals("to")) to = Convert.ToDouble(v);
						else if (k.Equals("a1")) a1 = Convert.ToDouble(v);
						else if (k.Equals("n1")) n1 = Convert.ToDouble(v);
						else if (k.Equals("Puppini")) Puppini = Convert.ToBoolean(v);
						else if (k.Equals("Fantoli")) Fantoli = Convert.ToBoolean(v);
						else if (k.Equals("__a")) __a = Convert.ToDouble(v);
						else if (k.Equals("b")) b = Convert.ToDouble(v);
						else if (k.Equals("m")) m = Convert.ToDouble(v);
						else if (k.Equals("Compartimento")) Compartimento = v;
						else if (k.Equals("ValoriVAPI")) ValoriVAPI = v;
						count++;
					}
					line = sr.ReadLine();
				}
				else
				{
					line = sr.ReadLine();
				}
			}
			sr.Close();
			return true;
		}

		/// <summary>
		/// Only a and n reach LegPio's static fields; the two-segment, three-parameter and VAPI
		/// values are not passed on.
		/// </summary>
		public void setLegPio()
		{
			LegPio.a = a;
			LegPio.n = n;
		}

		public double getIp(double t)
		{
			// LegPio's a and n are shared, so each call first writes this object's values before
			// evaluating the intensity at t.
			setLegPio();
			return LegPio.getI(t);
		}
		public override bool invalidateCalc(string name)
		{
			// A change to Descrizione always invalidates results; a change to a or n does only
			// when the single-segment law, the list's first entry, is selected.
			if (ExtStrings.existsString(name, "Descrizione")) return true;
			else if (Descrizione.Equals(_ListofTipoLeggePioggia[0]) && ExtStrings.existsString(name, "a;n")) return true;
			else return false;
		}
		public override bool recalc(string name)
		{
			// Clearing bCalculate marks the component's results as stale; the method itself always
			// reports success.
			if (component.bCalculate && invalidateCalc(name)) component.bCalculate = false;

			return true;
		}
		public void calcola()
		{
			// A missing station shows a message, but a station with no annual maxima returns
			// without any message.
			zenlelixObject o = component.getObject(ObjectTypes.object_stazzione_pioggia, "Nome", Stazione);
			if (o != null)
			{
				zenlelixObject[] hh = component.getObjects(ObjectTypes.object_massimi_pioggia, "Stazione", Stazione);
				if (hh != null && hh.Length > 0)
				{
					LegPio.Stazione mStazione = new LegPio.Stazione(Stazione, o.getVarD("quota"));

					// The index runs from 1 and is shifted back by one. Each record adds its year
					// and its maxima for 1, 3, 6, 12 and 24 hours and for 15, 30, 45 and 60
					// minutes.
					for (int i = 1; i <= hh.Length; i++)
					{
						zenlelixObject h = hh[i - 1];
						mStazione.addAnno(h.getVarI("anno"), h.getVarD("h1"), h.getVarD("h3"), h.getVarD("h6"), h.getVarD("h12"), h.getVarD("h24"), h.getVarD("h15m"), h.getVarD("h30m"), h.getVarD("h45m"), h.getVarD("h60m"));
					}
					// Tempi da calcolare
					double[] TT = { T1, T2, T3, T4, T5 };

					// Calcola
					try
					{
						// If the main fit fails, the method stops with a message and writes no
						// growth factors.
						mStazione.Calculate(TT);
					}
					catch
					{
						zenlelixActionCommand.ShowMessage(component, this, "Impossibile elaborare la legge");
						return;
					}
					try
					{
						// A failure of the sub-hourly fit is ignored, so the hourly results are
						// still stored.
						mStazione.Calculate_min(TT);
					}
					catch
					{ }

					// Kt[0]..Kt[4] follow the order of TT, T1 to T5; setVar is used because the Kt
					// properties are read-only.
					setVar("Kt1", mStazione.Kt[0]);
					setVar("Kt2", mStazione.Kt[1]);
					setVar("Kt3", mStazione.Kt[2]);
					setVar("Kt4", mStazione.Kt[3]);
					setVar("Kt5", mStazione.Kt[4]);

					// Porto a'n'
					zenlelixProbabilitaPioggia o2 = (zenlelixProbabilitaPioggia)component.getObject(ObjectTypes.object_probabilita_pioggia, "T", T.ToString());
					// The probability object is found by its "T" text, so T=20 looks for "20". a
					// and n are rounded to two decimals, so 41.2367 becomes 41.24, and they are
					// written with setVar, not setVarRange.
					if (o2 != null)
					{
						setVar("a", Math.Round(o2.a, 2));
						setVar("n", Math.Round(o2.n, 2));
					}

				}
			}
			else
				zenlelixActionCommand.ShowMessage(component, this, "Stazione di pioggia non assegnata");

		}

		public override string[] getChartList()
		{
			return (new string[] { "t", "h" });
		}

		public override zenlelixChartData getChartData(zenlelixChartMode mode)
		{
			zenlelixChartData chart = new zenlelixChartData();
			chart.Title = "Curva di probabilità pluviometrica";

			return chart;
		}


		// Configurazione
		//
		[Description("Legge di pioggia")]
		[Category(catParamIdrologici)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Descrizione
		{
			// The default is the first entry of whichever law list is current.
			get { return getCheckString("Descrizione", _ListofTipoLeggePioggia[0]); }
			set { setVar("Descrizione", value); }
		}
		[Description("Parametro a")]
		[Category(catITratto)]
		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		[RangeAttribute("[0;300]")]
		public double a
		{
			get { return getVarD("a"); }
			set { setVarRange("a", value); }
		}

		[Description("Parametro n")]
		[Category(catITratto)]
		[RangeAttribute("[0;1]")]
		public double n
		{
			get { return getVarD("n"); }
			set { setVarRange("n", value); }
		}
		[DisplayName("a")]
		[Description("Parametro a t>to")]
		[Category(catIITratto)]
		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		[RangeAttribute("[0;300]")]
		public double _a
		{
			get { return getVarD("_a"); }
			set { setVarRange("_a", value); }
		}
		[DisplayName("n")]
		[Description("Parametro n t>to")]
		[Category(catIITratto)]
		[RangeAttribute("[0;1]")]
		public double _n
		{
			get { return getVarD("_n"); }
			set { setVarRange("_n", value); }
		}
		[DisplayName("To")]
		[Description("Parametro to")]
		[Category(catIITratto)]
		[SdMAttribute(uSdM.min, uSdM.min)]
		[RangeAttribute("[0;60]")]
		public double to
		{
			get { return getVarD("to"); }
			set { setVarRange("to", value); }
		}

		[Description("Parametro a' t>to")]
		[Category(catIITratto)]
		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		[RangeAttribute("[0;300]")]
		public double a1
		{
			get { return getVarD("a1"); }
			set { setVarRange("a1", value); }
		}

		[Description("Parametro n' t>to")]
		[Category(catIITratto)]
		[RangeAttribute("[0;1]")]
		public double n1
		{
			get { return getVarD("n1"); }
			set { setVarRange("n1", value); }
		}

		[Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n")]
		[Category(catOpzioni)]
		[TypeConverterAttribute(typeof(edsBooleanConverter))]
		public bool Puppini
		{
			get { return getVarB("Puppini"); }
			set { setVar("Puppini", value); }
		}

		[Description("Considera la variazione di n proposta da Fantoli no=4/3n")]
		[Category(catOpzioni)]
		[TypeConverterAttribute(typeof(edsBooleanConverter))]
		public bool Fantoli
		{
			get { return getVarB("Fantoli"); }
			set { setVar("Fantoli", value); }
		}

		[Description("Stazione di calcolo")]
		[Category(catPro)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		public string Stazione
		{
			// The default is the first station name, which needs a non-empty list.
			get { return getCheckString("Stazione", _ListofStazioni[0]); }
			set { setVar("Stazione", value); }
		}
		[Description("Periodo di ritorno di progetto")]
		[Category(catPro)]
		public int T
		{
			// Defaults: T is 20, and T1 to T5 are 1, 20, 30, 50 and 100.
			get { return getCheckInt("T", 20); }
			set { setVarRange("T", value); }
		}

		[Description("1° Tempo di ritorno da calcolare")]
		[Category(catPro)]
		public int T1
		{
			get { return getCheckInt("T1", 1); }
			set { setVarRange("T1", value); }
		}
		[Description("2° Tempo di ritorno da calcolare")]
		[Category(catPro)]
		public int T2
		{
			get { return getCheckInt("T2", 20); }
			set { setVarRange("T2", value); }
		}
		[Description("3° Tempo di ritorno da calcolare")]
		[Category(catPro)]
		public int T3
		{
			get { return getCheckInt("T3", 30); }
			set { setVarRange("T3", value); }
		}
		[Description("4° Tempo di ritorno da calcolare")]
		[Category(catPro)]
		public int T4
		{
			get { return getCheckInt("T4", 50); }
			set { setVarRange("T4", value); }
		}
		[Description("5° Tempo di ritorno da calcolare")]
		[Category(catPro)]
		public int T5
		{
			get { return getCheckInt("T5", 100); }
			set { setVarRange("T5", value); }
		}

		[Description("Fattore di crescita n°1")]
		[Category(catPro)]
		[TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Kt1
		{
			// Only calcola writes Kt1 to Kt5.
			get { return getVarD("Kt1"); }
		}

		[Description("Fattore di crescita n°2")]
		[Category(catPro)]
		[TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Kt2
		{
			get { return getVarD("Kt2"); }
		}

		[Description("Fattore di crescita n°3")]
		[Category(catPro)]
		[TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Kt3
		{
			get { return getVarD("Kt3"); }
		}

		[Description("Fattore di crescita n°4")]
		[Category(catPro)]
		[TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Kt4
		{
			get { return getVarD("Kt4"); }
		}

		[Description("Fattore di crescita n°5")]
		[Category(catPro)]
		[TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Kt5
		{
			get { return getVarD("Kt5"); }
		}

		[DisplayName("a")]
		[Description("Parametro a")]
		[Category(cat3P)]
		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		[RangeAttribute("[0;300]")]
		public double __a
		{
			get { return getVarD("__a"); }
			// Unlike the properties above, __a, b and m are stored with plain setVar, not
			// setVarRange.
			set { setVar("__a", value); }
		}
		[Description("Parametro b")]
		[Category(cat3P)]
		public double b
		{
			get { return getVarD("b"); }
			set { setVar("b", value); }
		}
		[Description("Parametro m")]
		[Category(cat3P)]
		public double m
		{
			get { return getVarD("m"); }
			set { setVar("m", value); }
		}

		[Description("Compartimento")]
		[Category(catVAPI)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		public string Compartimento
		{
			get { return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]); }
			set
			{
				// Default VAPI values are reloaded only when the compartment changes, so selecting
				// the same one again keeps values the user has edited.
				string OLD = getVarS("Compartimento");
				setVar("Compartimento", value);
				if (!value.Equals(OLD)) setVar("ValoriVAPI",  LegPio.getVAPIDefaultValues(value));
			}
		}
		[DisplayName("Parametri")]
		[Description("Parametri")]
		[Category(catVAPI)]
		public string ParametriVAPI
		{
			// Reading this stores the parameter description for the current Compartimento through
			// setVarS and returns its result.
			get { return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento)); }
		}

		[DisplayName("Valori")]
		[Description("Valori dei parametri separati da ';'. Cfr.help")]
		[Category(catVAPI)]
		public string ValoriVAPI
		{
			get { return getVarS("ValoriVAPI"); }
			set { setVar("ValoriVAPI", value); }
		}

		[DisplayName("Forma della pioggia")]
		[Description("Forma della pioggia")]
		[Category(catSimul)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		public string formap
		{
			// Defaults to "uniforme", the first shape in the list.
			get { return getCheckString("formap", _ListofTipoFormaPioggia[0]); }
			set { setVar("formap", value); }
		}

		[DisplayName("Durata della pioggia")]
		[Description("Durata della pioggia del formato hh:mm")]
		[Category(catSimul)]
		public string tp
		{
			get { return getVarS("tp"); }
			set { setVar("tp", value); }
		}

		[DisplayName("Passo della pioggia")]
		[Description("Passo della pioggia del formato hh:mm")]
		[Category(catSimul)]
		public string dp
		{
			get { return getVarS("dp"); }
			set { setVar("dp", value); }
		}

		#region Print
		//
		// Stampa
		//
		public override string printDocument(int index, string title, int mode)
		{
			string pathOut = component.getOutputPath();
			// The template is taken from a folder named after the model extension without its
			// first character; for ".legpio" and index 1 this is pathOut +
			// "legpio\object.Template.1.docx".
			string template = pathOut + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";

			zenlelixActionCommand command = new zenlelixActionCommand(component, this);
			switch (index)
			{
				case 1:
					command.PrintProcess(title, printRelazioneLeggePioggia, template, mode);
					break;
                // Only index 1 has a report; any other index shows the template path in a message,
                // and the method returns "" either way.
                default: zenlelixActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + template); break;
			}
			return "";
		}

		public string printRelazioneLeggePioggia(string template, int mode)
		{
			// The report uses the component's rainfall law object at index 1, which is not
			// necessarily this instance.
			zenlelixLeggePioggia oLpsu = (zenlelixLeggePioggia)component.getObject(ObjectTypes.object_legge_pioggia, 1);
			if (Object.Equals(oLpsu, null)) return "";
			zenlelixStazionePioggia o = (zenlelixStazionePioggia)component.getObject(ObjectTypes.object_stazzione_pioggia, "Nome", oLpsu.Stazione);
			// That station is made the component's current station object before the template is
			// processed.
			if (!Object.Equals(o, null)) component.setCurrentObject(ObjectTypes.object_stazzione_pioggia, o.index);
			else
            {
				zenlelixActionCommand.ShowMessage(component, this, "La legge di pioggia non ha una stazione di pioggia assegnata");
				return "";
			}

			zenlelixPrintDocument printDoc = new zenlelixPrintDocument(component, "LeggePioggia", 1);
			// Mode 0 produces the view format, by default pdf; any other mode produces the edit
			// format, by default docx.
			if (mode == 0) printDoc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
			else printDoc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
			// The final name is built from two parts of the active file name plus a fixed suffix
			// and the chosen format.
			string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione legge di pioggia." + printDoc.formatExt; 
			printDoc.open(template);
			printDoc.setProcess(30);
			// The steps run in this order: conditional blocks, block expansion, tables, text
			// conversion, trimming. setProcess reports progress from 30 to 100.
			printDoc.testConditionalBlocks();
			printDoc.setProcess(50);
			printDoc.expandBlocks();
			printDoc.setProcess(60);
			printDoc.expandTables(true);
			printDoc.setProcess(80);
			printDoc.convertText();
			printDoc.trim();
			printDoc.setProcess(100);
			printDoc.close();
			try
			{
				// The output is copied over any existing file and the temporary one is deleted; if
				// either step fails, the temporary path is returned, so the caller still receives
				// a file.
				File.Copy(printDoc.getOutput(), output, true);
				File.Delete(printDoc.getOutput());
				return output;
			}
			catch
            {
				return printDoc.getOutput();
            }
		}


		#endregion

		// Converter
		//
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			/// <summary>
			/// Exclusive standard values limit these properties to the dropdown entries.
			/// </summary>
			public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override System.ComponentModel.TypeConverter.StandardValuesCollection
						 GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// The list is chosen by property name; any other property gets null.
				if (context.PropertyDescriptor.Name.Equals("Descrizione")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoLeggePioggia);
				else if (context.PropertyDescriptor.Name.Equals("Stazione")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioni);
				else if (context.PropertyDescriptor.Name.Equals("Compartimento")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(LegPio._ListofCompartimenti);
				else if (context.PropertyDescriptor.Name.Equals("formap")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoFormaPioggia);
				else
					return null;
			}

		}
	}

}
