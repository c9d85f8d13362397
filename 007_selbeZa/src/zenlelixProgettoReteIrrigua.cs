/*
 * Provides the single-instance design object of an irrigation network. Its parameters and
 * statistics are shown as property-grid properties, and it offers commands to refresh the
 * statistics and to place manholes and anchor blocks. init casts the owning component to
 * zenlelixIrrNet, defaults the manhole spacing, rebuilds the Selezione choices from profile
 * objects and calls update, which copies the network statistics into stored variables.
 * ExecuteAction maps an action number back to a command title through getCommands and then calls
 * the network component. The choice arrays are static, so every instance shares them, and an init
 * on any instance changes the choices that all instances see.
 */
namespace selbeZa
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;

	/// <summary>
	/// Values are kept through the base class's getVar/setVar store under the property names, so
	/// each property name doubles as a variable key.
	/// </summary>
	public class zenlelixProgettoReteIrrigua : zenlelixObject
	{
		/// <summary>
		/// Turns the two string properties into drop-down lists: values are supported and
		/// exclusive, so the grid offers only the listed entries.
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
				// Picks the list by the edited property's name and reads the static arrays at call
				// time, so a list replaced later by init is seen at once; any other property gets
				// null.
				if (context.PropertyDescriptor.Name.Equals("Selezione"))
					return new StandardValuesCollection(_ListofSelezione);

				if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
					return new StandardValuesCollection(_ListofCriterioPozzetti);

				return null;
			}
		}

		/// <summary>
		/// The letter prefixes fix the order of the categories when the grid sorts them
		/// alphabetically.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catBlocchi = "B) Blocchi";
		public const string catPozzetti = "P) Pozzetti";
		/// <summary>
		/// Index 0 is the default of Selezione and index 1 is the entry that update and
		/// ExecuteAction compare against; init keeps both at the front when it replaces the array.
		/// </summary>
		public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };
		/// <summary>
		/// Index 0, "Progressiva", is the default of PosizionePozzetti and the only value for which
		/// PassoPozzetti stays visible.
		/// </summary>
		public static string[] _ListofCriterioPozzetti = new string[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };

		/// <summary>
		/// Typed view of the owning component, set by the one-argument constructor and by init;
		/// update does nothing while it is null.
		/// </summary>
		private zenlelixIrrNet _component;

		/// <summary>
		/// Costruttore da componente
		/// </summary>
		/// <param name="component">Componente</param>
		/// <remarks>Usato per definizione lista tipi ma non per l'inserimento nel piano</remarks>
		public zenlelixProgettoReteIrrigua(zenlelixComponent component) : base(component, 0)
		{
			// This constructor skips init, so the Selezione list is not rebuilt and no statistics
			// are computed.
			_component = (zenlelixIrrNet)component;
		}

		/// <summary>
		/// Costruttore con inizializzazione
		/// </summary>
		/// <param name="component">Componente</param>
		/// <param name="index">Indice</param>
		public zenlelixProgettoReteIrrigua(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}

		/// <summary>
		/// Costruttore con inizializzazione
		/// </summary>
		/// <param name="component">Componente</param>
		/// <param name="index">Indice</param>
		/// <param name="bInit">Indica se inizializzare</param>
		public zenlelixProgettoReteIrrigua(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			// With bInit false, _component stays null until init runs, so update returns without
			// changing any value.
			if (bInit)
			{
				init();
			}
		}

		public override void init()
		{
			base.init();

			_component = (zenlelixIrrNet)component;

			// Zero is treated as unset and replaced by a spacing of 25, which keeps a spacing
			// already stored.
			if (PassoPozzetti == 0.0)
				PassoPozzetti = 25;

			// Caricamento dei nomi dei profili
			List<string> dbItems = new List<string> { };
			// Objects returned for code 5026 become entries named "profilo " plus their Nome;
			// names starting with an underscore are skipped.
			zenlelixObject[] oo = component.getObjects(5026);
			if (oo != null)
			{
				foreach (zenlelixObject o in oo)
				{
					if ((o.getVarS("Nome"))[0] != '_')
						dbItems.Add("profilo " + o.getVarS("Nome"));
				}
			}
			// The list is replaced only when at least one profile was found, otherwise the earlier
			// array remains. The two inserts at position 0 run in reverse order, so profiles A and
			// B give "Tutta la rete", "Esplora dati", "profilo A", "profilo B", keeping the fixed
			// entries at indices 0 and 1.
			if (dbItems.Count > 0)
			{
				dbItems.Insert(0, "Esplora dati");
				dbItems.Insert(0, "Tutta la rete");

				_ListofSelezione = dbItems.ToArray();
			}

			// Fills the static element-type list of zenlelixParametroConfigurazione from the
			// network object with code 5033, so that list also changes for all users of that
			// class.
			zenlelixParametroConfigurazione._ListofTipoElemento = ((zenlelixReteIrrigua)component.getObject(5033)).getConfigurationElementsForModify();

			//	Imposta varie variabili
			update();
		}

		/// <summary>
		/// Sets the block-calculation coefficients after the base defaults: friction 0.3,
		/// test-pressure factor 1.5, sliding safety factor 3.0.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();

			f = 0.3;
			kPc = 1.5;
			etaSc = 3.0;
		}

		public override string objectName()
		{
			return "ProgettoReteIrrigua";
		}

		public override int zenlelixType()
		{
			return (int)dxfEnumsProject.progettoreteirrigua;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override int getIcon(int mode)
		{
			return 1192;
		}

		/// <summary>
		/// Any variable whose name contains "Abitanti" is computed as the territory's inhabitant
		/// count for its loaded coordinates; any other variable returns the value it was given.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Contains("Abitanti"))
			{
				zenlelixTerritorio ct = (zenlelixTerritorio)component.getTerritorio();
				return ct.getNumAbitanti(component.getTerritorio().loadCoords());
			}
			return value;
		}

		/// <summary>
		/// PassoPozzetti is hidden whenever the placement criterion is not "Progressiva", because
		/// the spacing is used only by that criterion.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> aProp = new List<string>(base.getHideProperties());

			if (!PosizionePozzetti.Equals("Progressiva"))
				aProp.Add("PassoPozzetti");

			return aProp.ToArray();
		}

		/// <summary>
		/// For TipologiaPozzetto, opens a list editor filtered on Elemento='PozzettoAcquedotto' and
		/// returns the chosen type's Nome; for any other name, or when nothing or an empty name is
		/// chosen, the incoming value is returned unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("TipologiaPozzetto"))
			{
				zenlelixObject o1 = getDefaultClass("Tipologia");
				string o2 = "";
				if (o1 != null)
					o2 = o1.ToString();

				string search = "Elemento='PozzettoAcquedotto'";
				zenlelixTipologia p = null;
				// The source of types depends on the file's tipotipologie: "misto" searches the
				// base "tipologie" component with its archive, "condiviso" uses cmpTipologie when
				// it exists, and any other case searches this component.
				if (component.getFileInfo().tipotipologie.Equals("misto"))
					//	Cerca per nome
					p = zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", (int)dxfEnumsObjectTypesDynamic.tipologiarete, search, true, component.getCmpArchivio("tipologie"), false) as zenlelixTipologia;
				else
					if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null)
					p = zenlelixActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", (int)dxfEnumsObjectTypesDynamic.tipologiarete, search, true) as zenlelixTipologia;
				else
					p = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona", (int)dxfEnumsObjectTypesDynamic.tipologiarete, search, true) as zenlelixTipologia;
				if (p != null)
				{
					if (!p.Nome.Equals(""))
						return p.getVarS("Nome");
				}
			}

			return value;
		}

		/// <summary>
		/// Titles are the dictionary keys, and ExecuteAction matches on them. Several cmd values
		/// are taken from the current count, so they shift when Configurazioni is present. Without
		/// it: Aggiorna 1, Esplora dati 62, Posizionamento pozzetti 3, Posizionamento blocchi 4.
		/// With it: Configurazioni 1, pozzetti 4, blocchi 5.
		/// </summary>
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> actions = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand a;

			a = new zenlelixActionCommand(component, this);
			a.cmd = actions.Count + 1;
			a.bSend2obj = true;
			a.ot_type = zenlelixType();
			a.title = "Aggiorna";
			a.icon = 1087;
			a.bDataEditView = true;
			actions.Add(a.title, a);

			a = new zenlelixActionCommand(component, this);
			a.cmd = 62;
			a.ot_type = zenlelixType();
			a.title = "Esplora dati";
			a.icon = 320;
			a.bDataEditView = true;
			actions.Add(a.title, a);

			if (zenlelixTaskManager.isEI())
			{
				a = new zenlelixActionCommand(component, this);
				a.cmd = 1;
				a.ot_type = (int)dxfEnumsObjectTypes.script;
				a.icon = 264;
				a.title = "Configurazioni";
				a.bDataEditView = true;
				actions.Add(a.title, a);
			}

			a = new zenlelixActionCommand(component, this);
			a.cmd = actions.Count + 1;
			a.bSend2obj = true;
			a.bCADView = true;
			a.bDataEditView = true;
			a.icon = 465;
			a.title = "Posizionamento pozzetti";
			actions.Add(a.title, a);

			a = new zenlelixActionCommand(component, this);
			a.cmd = actions.Count + 1;
			a.bSend2obj = true;
			a.bCADView = true;
			a.bDataEditView = true;
			a.icon = 1128;
			a.title = "Posizionamento blocchi";
			actions.Add(a.title, a);

			if (zenlelixTaskManager.isEI())
			{
				zenlelixTaskManager.app.getFlag("ACQ.7");
			}

			return actions;
		}

		/// <summary>
		/// Rebuilds the commands on every call so that the action number resolves against the same
		/// numbering the menu was built with; titles not handled here go to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);

			if (key.Equals("Posizionamento blocchi"))
			{
				// The flag passed to the network is true only when Selezione equals the second
				// list entry; the first entry and every profile entry pass false.
				_component.posizionamentoBlocchiAncoraggio(Selezione.Equals(_ListofSelezione[1]));
				return true;
			}

			if (key.Equals("Calcola erogazioni automatiche"))
			{
				_component.calcolaErogazionePozzetti(Selezione.Equals(_ListofSelezione[1]));
				return true;
			}

			if (key.Equals("Posizionamento pozzetti"))
			{
				// Placement runs as a calculation process only after the user confirms the
				// question showing the current selection; the action counts as handled whether or
				// not it ran.
				if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Inserire automaticamente i pozzetti in: "+ this.Selezione +"?"))
					zenlelixActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti", _component.posizionamento_pozzetti, 0);
				return true;
			}

			if (key.Equals("Aggiorna"))
			{
				// Statistics are recomputed before refresh so the redisplayed values are current.
				update();
				refresh();
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}


		public void update()
		{
			if (_component == null) return;
			// The returned array must hold at least fourteen entries, read by position. Length is
			// rounded to two decimals and counts are truncated by the int casts, so 12.9 becomes
			// 12.
			double[] stats = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
			//	Lunghezza
			setVar("Lunghezza", Math.Round(stats[0], 2));
			//	Qe
			setVar("Qe", stats[1]);
			//	pendenza minima
			setVar("Pmin", stats[2]);
			//	pendenza massima
			setVar("Pmax", stats[3]);
			//	numero di pozzetti
			setVarI("NumPozzetti", (int)stats[4]);
			//	numero di pozzetti di presa
			setVarI("NumPozzettiPresa", (int)stats[5]);
			//	numero di pozzetti di alimentazione
			setVarI("NumPozzettiAlimentazione", (int)stats[6]);
			//	numero di pozzetti di erogazione
			setVarI("NumPozzettiErogazione", (int)stats[7]);
			//	numero di condotte
			setVarI("NumCondotte", (int)stats[8]);
			//	numero apparecchiature
			setVarI("NumApparecchiature", (int)stats[9]);
			//	numero pompe
			setVarI("NumPompe", (int)stats[10]);
			//	numero blocchi ancoraggio
			setVarI("NumBlocchiAncoraggio", (int)stats[11]);
			//	numero pezzi speciali
			setVarI("NumPezziSpeciali", (int)stats[12]);
			//	numero di condotte con erogazione
			setVarI("NumCondotteEroganti", (int)stats[13]);
		}

		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[Description("Numero di abitanti equivalenti in fase di progetto"), Category(catGenerale)]
		public int Abitanti { get { return getVarI("Abitanti"); } set { setVarRange("Abitanti", value); } }

		[Description("Dotazione di progetto l/(ab x g)"), Category(catGenerale)]
		public double Dotazione { get { return getVarD("Dotazione"); } set { setVarRange("Dotazione", value); } }

		/// <summary>
		/// The getter stores the computed value through setVarD and returns its result. Dotazione
		/// in l/(ab x g) times Abitanti, divided by 86400 seconds per day, gives l/s; for example
		/// 200 × 1000 / 86400 ≈ 2.31.
		/// </summary>
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Portata media"), Description("Portata media di progetto"), Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmedia { get { return setVarD("Qmedia", (Dotazione * Abitanti) / 86400); } }

		[DisplayName("Coefficiente di punta"), Description("Coefficiente di punta"), Category(catGenerale)]
		public double Kp { get { return getVarD("Kp"); } set { setVarRange("Kp", value); } }

		/// <summary>
		/// Reading this also recomputes and stores Qmedia; with Qmedia ≈ 2.31 and Kp = 1.5, Qpunta
		/// ≈ 3.47.
		/// </summary>
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Portata di punta"), Description("Portata di punta"), Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qpunta { get { return setVarD("Qpunta", Qmedia * Kp); } }

		[Description("Seleziona tutta la rete o una parte di essa")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Selezione
		{
			get
			{
				// getCheckString falls back to "Tutta la rete" when no value is stored.
				return getCheckString("Selezione", _ListofSelezione[0]);
			}
			set
			{
				setVar("Selezione", value);
			}
		}

		[DisplayName("Hmax"), Description("Altezza piezometrica massima (idrostatica)"), TypeConverter(typeof(edsLibraryDoubleConverter)), Category(catBlocchi)]
		public double Hmax { get { return getVarD("Hmax"); } set { setVarRange("Hmax", value); } }

		[DisplayName("Spinta minima"), Description("Spinta minima al di sotto della quale non si considerano i blocchi"), Category(catBlocchi)]
		public double Rmin { get { return getVarD("Rmin"); } set { setVarRange("Rmin", value); } }

		[DisplayName("Deviazione angolare"), Description("Deviazione angolare minima [°]"), Category(catBlocchi)]
		public double DevAngolareMin { get { return getVarD("DevAngolareMin"); } set { setVarRange("DevAngolareMin", value); } }

		/// <summary>
		/// Default 1.5 from setDefault, like etaSc (3.0) and f (0.3) below.
		/// </summary>
		[DisplayName("Coefficiente di collaudo"), Description("Coefficiente moltiplicativo per il calcolo della pressione di collaudo"), Category(catBlocchi)]
		public double kPc { get { return getVarD("kPc"); } set { setVarRange("kPc", value); } }

		[DisplayName("Coefficiente di sicurezza"), Description("Coefficiente di sicurezza a scorrimento"), Category(catBlocchi)]
		public double etaSc { get { return getVarD("etaSc"); } set { setVarRange("etaSc", value); } }

		[DisplayName("Coefficiente di attrito"), Description("coefficiente di attrito cls/terreno"), Category(catBlocchi)]
		public double f { get { return getVarD("f"); } set { setVarRange("f", value); } }

		[DisplayName("Posizione"), Description("Definisce il criterio di posizionamento dei pozzetti"), Category(catPozzetti)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string PosizionePozzetti
		{
			get
			{
				// Defaults to "Progressiva" when nothing is stored, which keeps PassoPozzetti
				// visible.
				return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]);
			}
			set
			{
				setVar("PosizionePozzetti", value);
			}
		}

		/// <summary>
		/// Stored with plain setVar, unlike most numeric parameters here, which use setVarRange;
		/// init writes 25 when the value is zero.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Passo"), Description("Passo dei pozzetti"), Category(catPozzetti)]
		public double PassoPozzetti { get { return getVarD("PassoPozzetti"); } set { setVar("PassoPozzetti", value); } }

		/// <summary>
		/// The value is picked through find, which handles this same variable name and returns the
		/// chosen manhole type's Nome.
		/// </summary>
		[DisplayName("Tipologia"), Description("Tipologia di pozzetto"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Category(catPozzetti)]
		public string TipologiaPozzetto { get { return getVarS("TipologiaPozzetto"); } set { setVar("TipologiaPozzetto", value); } }

		//	NumCondotte
		[DisplayName("Condotte"), Description("Numero di condotte"), Category("E) Elementi")]
		[Json(true)]
		public int NumCondotte { get { return getVarI("NumCondotte"); } }
		//	NumCondotteEroganti
		[DisplayName("Condotte con erogazione"), Description("Numero di condotte con erogazione lungo il percorso"), Category("E) Elementi")]
		[Json(true)]
		public int NumCondotteEroganti { get { return getVarI("NumCondotteEroganti"); } }
		//	NumPozzetti
		[DisplayName("Pozzetti totali"), Description("Numero di pozzetti"), Category("E) Elementi")]
		[Json(true)]
		public int NumPozzetti { get { return getVarI("NumPozzetti"); } }
		//	NumPozzettiPresa
		[DisplayName("Pozzetti di presa"), Description("Numero di pozzetti di presa"), Category("E) Elementi")]
		[Json(true)]
		public int NumPozzettiPresa { get { return getVarI("NumPozzettiPresa"); } }
		//	NumPozzettiErogazione
		[DisplayName("Pozzetti di erogazione"), Description("Numero di pozzetti di erogazione"), Category("E) Elementi")]
		[Json(true)]
		public int NumPozzettiErogazione { get { return getVarI("NumPozzettiErogazione"); } }
		//	NumPozzettiAlimentazione
		[DisplayName("Pozzetti di alimentazione"), Description("Numero di pozzetti di alimentazione"), Category("E) Elementi")]
		[Json(true)]
		public int NumPozzettiAlimentazione { get { return getVarI("NumPozzettiAlimentazione"); } }
		//	NumApparecchiature
		[DisplayName("Apparecchiature"), Description("Numero di apparecchiature"), Category("E) Elementi")]
		[Json(true)]
		public int NumApparecchiature { get { return setVarI("NumApparecchiature", component.getDataCount((int)dxfEnumsDynamic2.apparecchiatureofrete)); } }
		//	NumPompe
		[DisplayName("Pozzetti di pompe"), Description("Numero di pompe"), Category("E) Elementi")]
		[Json(true)]
		public int NumPompe { get { return setVarI("NumPompe", component.getDataCount((int)dxfEnumsDynamic2.pompineterete)); } }
		//	NumBlocchiAncoraggio
		[DisplayName("Blocchi di ancoraggio"), Description("Numero di blocchi di ancoraggio"), Category("E) Elementi")]
		[Json(true)]
		public int NumBlocchiAncoraggio { get { return setVarI("NumBlocchiAncoraggio", component.getDataCount((int)dxfEnumsDynamic2.bloccodiancoraggiorete)); } }
		//	NumPezziSpeciali
		[DisplayName("Pezzi speciali"), Description("Numero di pezzi speciali"), Category("E) Elementi")]
		[Json(true)]
		public int NumPezziSpeciali { get { return setVarI("NumPezziSpeciali", component.getDataCount((int)dxfEnumsDynamic2.pezzospecialeditubazione)); } }

		//	Lunghezza
		[SdMAttribute(uSdM.m, uSdM.ft), Description("Lunghezza della rete"), Category("S) Statistiche")]
		[Json(true)]
		public double Lunghezza { get { return getVarD("Lunghezza"); } }
		//	Qe
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Q erogata"), Description("Portata erogata"), Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qe { get { return getVarD("Qe"); } }
		//	Pmin
		[DisplayName("Pendenza minima"), Description("Pendenza minima delle condotte [%]"), Category("S) Statistiche")]
		public double Pmin { get { return getVarD("Pmin"); } }
		//	Pmax
		[DisplayName("Pendenza massima"), Description("Pendenza massima delle condotte [%]"), Category("S) Statistiche")]
		public double Pmax { get { return getVarD("Pmax"); } }
		//	VolCond
		[SdMAttribute(uSdM.mc, uSdM.mc), DisplayName("Volume condotte"), Description("Volume delle condotte"), Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double VolCond { get { return getVarD("VolCond"); } }
		//	DHmin
		[SdMAttribute(uSdM.mca, uSdM.mca), DisplayName("Perdita minima"), Description("Perdita minima nelle condotte"), Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DHmin { get { return getVarD("DHmin"); } }
		//	DHmax
		[SdMAttribute(uSdM.mca, uSdM.mca), DisplayName("Perdita massima"), Description("Perdita massima nelle condotte [%]"), Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DHmax { get { return getVarD("DHmax"); } }
		//	Vmin
		[SdMAttribute(uSdM.mca, uSdM.mca), DisplayName("Velocità minima"), Description("Velocità minima nelle condotte"), Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin { get { return getVarD("Vmin"); } }
		//	Vmax
		[SdMAttribute(uSdM.mca, uSdM.mca), DisplayName("Velocità massima"), Description("Velocità massima nelle condotte [%]"), Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmax { get { return getVarD("Vmax"); } }
	}
}
