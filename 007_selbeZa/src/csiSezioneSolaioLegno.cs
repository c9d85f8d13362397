/*
 * Models a timber floor section that ties a left wall, a timber floor field and a right wall into
 * one calculation, then checks beams and boarding at ultimate, serviceability and fire states.
 * Section, field and walls are built either by add() from the static make* strings filled by
 * setImportProperty, or by setWizardData. calculate() drives the work through the floor model held
 * in the static csiSezioneSolaio.solaio, shared by every section. The order is: build the scheme,
 * set parameters, run Verifica, generate spans, then read SLU and SLE rows back. Material and
 * geometry properties read tipologia parameters on demand, and the hand-computed SLE results are
 * stored with setVar.
 */
#pragma warning disable 0108,0162,1591,0219
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.ComponentModel.Design;

namespace selbeZa
{
	/// <summary>
	/// Classe csiSezioneSolaioLegno
	/// </summary>
	public class csiSezioneSolaioLegno : csiSezioneSolaio
	{
		#region campi
		/// <summary>
		/// Category captions used as Category attribute arguments so the secondary-beam and
		/// boarding properties group under their own headings in the property grid.
		/// </summary>
		public const string catCalcoloTraviS = "D.1) Calcolo travi secondarie";
		public const string catCalcoloAssito = "D.2) Calcolo assito";

		/// <summary>
		/// Partial factors for permanent structural (G1), permanent non-structural (G2) and
		/// variable (Q) actions. setParametriDiCalcolo pushes them into the shared floor model and
		/// the project, and calculate() reuses them in its own SLE load sums.
		/// </summary>
		private double gammaG1slu = 1.3;
		private double gammaG2slu = 1.5;
		private double gammaQslu = 1.5;
		#endregion

		#region costruttori
		/// <summary>
		/// costruttore di default
		/// </summary>
		public csiSezioneSolaioLegno(csiComponent component)
			: base(component)
		{
		}

		/// <summary>
		/// costruttore di default
		/// </summary>
		public csiSezioneSolaioLegno(csiComponent component, int index)
			: base(component, index)
		{
			// The static floor list on the base class is reset before init() so that it is rebuilt
			// for the new section instead of reusing entries from a previous one.
			csiSezioneSolaio._ListofPiani = null;
			init();
		}

		/// <summary>
		/// costruttore di default
		/// </summary>
		public csiSezioneSolaioLegno(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			// Same reset as the two-argument constructor; init() only runs when bInit is true, so
			// callers that pass false get an object whose Condizione and Kcr are left untouched.
			csiSezioneSolaio._ListofPiani = null;
			if (bInit)
				init();
		}
		#endregion

		#region metodi
		/// <summary>
		/// The base defaults are applied first and then every timber material is set to the same
		/// grade, so a fresh section has primary beams, secondary beams and boarding all pointing
		/// at one tipologia name.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();

			MatTraviPrincipali = "C27";
			MatTraviSecondarie = "C27";
			MatAssito = "C27";
		}

		/// <summary>
		/// Condizione is forced to 1 because getNumCondizioni reports a single condition. Kcr is
		/// set to 1 only when it reads 0, so a stored reduction factor survives re-initialisation.
		/// </summary>
		public override void init()
		{
			base.init();
			Condizione = 1;
			if (Kcr == 0)
				Kcr = 1;
		}

		public override string objectName()
		{
			return("SezioneSolaioLegno");
		}

		public override string objectListName()
		{
			return("SezioniSolaiLegno");
		}

		public override int csiType()
		{
			return (int)csiTypes.ot_SezioneSolaioLegno;
		}

		/// <summary>
		/// Builds the list of property names hidden in the grid. The positional and combination
		/// fields are always hidden, and the secondary-beam group is added only when Orditura is
		/// not "doppia".
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> ps = new List<string>();
			ps.AddRange(new string[]{ "Piano", "X", "Y", "X2", "Y2", "rotZ", "VisualizzaArea", "Elementi", "SbalzoSx","SbalzoDx", "MaxCombinazioni", "MaxCondizioni", "Combinazione", "NomeCombinazione", "Condizione"});

			// Orditura is derived from B_ts and H_ts, so the secondary-beam block becomes visible
			// as soon as the field tipologia gives both a positive width and height.
			if (!this.Orditura.Equals("doppia"))
				ps.AddRange(new string[] { "MatTraviSecondarie", "fmk_ts", "fvk_ts", "rom_ts", "B_ts", "H_ts", "I_ts", "Q_ts", "M_ts", "T_ts", "sigma_ts", "tau_ts", "Verifica_ts" });

			return ps.ToArray();
		}

		/// <summary>
		/// duplica l'oggetto
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			// The base copy runs first, then the cast requires csiObj to be a
			// csiSezioneSolaioLegno; any other type makes the cast throw.
			base.copyFrom(csiObj);

			csiSezioneSolaioLegno source = (csiSezioneSolaioLegno)csiObj;

			this.TipoLegno = source.TipoLegno;

			// Orditura has no setter, so its stored value is copied through setVar directly.
			this.setVar("Orditura", source.Orditura);

			this.ClasseServizio = source.ClasseServizio;
			this.DurataCarico = source.DurataCarico;
			this.VerResFuoco = source.VerResFuoco;

			this.MatTraviPrincipali = source.MatTraviPrincipali;

			this.MatTraviSecondarie = source.MatTraviSecondarie;

			this.MatAssito = source.MatAssito;
		}

		public override csiTypes getPrintOptions()
		{
			return csiTypes.ot_OpzioniStampaSolaio;
		}

		public override csiTypes getProjectOptions()
		{
			return csiTypes.ot_ProgettoSolaioLegno;
		}

		public override object getViewOptionObject(IEdsView view)
		{
			return null;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override string getTooltip(csiDrawMode drawmode)
		{
			return "Sez." + Nome;
		}

		/// <summary>
		/// save dei nuovi oggetti
		/// </summary>
		public override bool isAlternativeNew()
		{
			return true;
		}

		/// <summary>
		/// richiesta di un valore
		/// </summary>
		/// <param name="sender">chi invoca il metodo</param>
		/// <param name="varname">nome della variabile</param>
		/// <param name="value">valore corrente della variabile</param>
		/// <returns>valore assegnato</returns>
		public override string find(object sender, string varname, string value)
		{
			// Each material field opens the same list editor restricted to tipologie in category
			// 'Legnami'. It returns the chosen name, or "" when nothing is picked, which clears
			// the field.
			if (varname.Equals("MatTraviPrincipali"))
			{
				csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiTypes.ot_Tipologia, "Categoria = 'Legnami'", false);
				if (!object.Equals(tipo, null))
				{
					// The discards evaluate the getters for their side effect: each one calls
					// setVarD and stores the parameter it reads.
					_ = fmk_tp;
					_ = fvk_tp;
					_ = rom_tp;
					return tipo.Nome;
				}
				return "";
			}
			else if (varname.Equals("MatTraviSecondarie"))
			{
				csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiTypes.ot_Tipologia, "Categoria = 'Legnami'", false);
				if (!object.Equals(tipo, null))
				{
					_ = fmk_ts;
					_ = fvk_ts;
					_ = rom_ts;
					return tipo.Nome;
				}
				return "";
			}
			else if (varname.Equals("MatAssito"))
			{
				csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiTypes.ot_Tipologia, "Categoria = 'Legnami'", false);
				if (!object.Equals(tipo, null))
				{
					_ = fmk_ass;
					_ = fvk_ass;
					_ = rom_ass;
					return tipo.Nome;
				}
				return "";
			}
			// Variable names that are not materials come back unchanged, so the caller keeps its
			// current value.
			return value;
		}

		#region metodi per generazione dei dati da fonti esterne
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		/// <summary>
		/// The four recognised keys write static fields, so an import affects the next add() call
		/// on any instance. Every other key goes to setVar, and a failure there is swallowed so
		/// that one bad key does not stop the rest of the import.
		/// </summary>
		public override void setImportProperty(string key, string value)
		{
			if (key.Equals("luce"))
				makeLuce = value;
			else if (key.Equals("travi principali"))
				makeTraviP = value;
			else if(key.Equals("travi secondarie"))
				makeTraviS = value;
			else if(key.Equals("assito"))
				makeAssito= value;
			else
			{
				try
				{
					setVar(key, value);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Index order matters: getGammaMatSLU chooses the material factor by the position in this
		/// array, and index 0 is the default for TipoLegno.
		/// </summary>
		public static string[] _ListofTipoLegno = new string[] { "Massiccio", "Lamellare incollato", "Pannelli di particelle o fibre", "Compensato" };
		/// <summary>
		/// Index 0 ("semplice") is the single framing and index 1 ("doppia") the double framing
		/// with secondary beams; calculate() and Orditura compare against index 1.
		/// </summary>
		public static string[] _ListofTipoOrditura = new string[] { "semplice", "doppia" };
		/// <summary>
		/// Supplies exclusive drop-down lists for the string properties that carry this converter.
		/// ClasseServizio and DurataCarico come from the NTC08 lists and TipoLegno from this class;
		/// any other property name gets null.
		/// </summary>
		class objStringConverter : StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("ClasseServizio"))
					return new StandardValuesCollection(NTC08._ListofClasseServizio);
				else if (context.PropertyDescriptor.Name.Equals("TipoLegno"))
					return new StandardValuesCollection(csiSezioneSolaioLegno._ListofTipoLegno);
				else if (context.PropertyDescriptor.Name.Equals("DurataCarico"))
					return new StandardValuesCollection(NTC08._ListofDurataCarico);
				return null;
			}
		}

		static string makeLuce = "300cm";
		static string makeTraviP = "14cm x 20cm / 60cm";
		static string makeTraviS = "";
		static string makeAssito = "30cm x 3cm";

		/// <summary>
		/// Builds a complete single-span model on floor 1: left wall, field, right wall and a
		/// section line across them. Returns false when parsing the import strings throws or when
		/// there is no floor with index 1.
		/// </summary>
		public override bool @add(csiObject obj)
		{
			double L;
			try
			{
				//analisi di makeLuce
				L = 300;
				// An empty makeLuce keeps the 300 cm default. Otherwise "300cm" converts to L =
				// 300.
				if(!makeLuce.Equals(""))
					L = ExtConvert.ToDoubleUL(makeLuce, uSdM_L.cm);

				if (!makeAssito.Equals(""))
				{
					// The boarding text is split on 'x' into width and height, for example "30cm x
					// 3cm" gives 30 and 3. The values only matter for whether the conversion
					// throws, which aborts add().
					string[] aA = makeAssito.Split('x');
					if (aA != null && aA.Length == 2)
					{
						double base_a = ExtConvert.ToDoubleUL(aA[0], uSdM_L.cm);
						double altezza_a = ExtConvert.ToDoubleUL(aA[1], uSdM_L.cm);
					}
				}
			}
			catch
			{
				return false;
			}

			// dX is the margin in cm by which the section line overruns both walls; dY is the wall
			// length and the field depth in the y direction.
			double dX=50;
			double dY=100;

			csiPiano piano = (csiPiano)component.getObject((int)csiTypes.ot_Piano, 1);
			if (piano != null)
			{
				//creazione del muro sinistra
				csiMuro muro1 = csiMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, dY, 0), false);
				muro1.Tipologia = "STR12-40";
				// The wall width in cm positions both the field and the right wall. With a width
				// of 30 the field starts at x=30 and runs L=300 to x=330.
				double wall1_width=muro1.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);

				//creazione del campo di calcolo
				csiCampoSolaioLegno solaio = csiCampoSolaioLegno.add(component);
				csiRappresentazioneArea.createRectangle(solaio, wall1_width, 0, L, dY);
				csiTipologia t = new csiTipologia(component);
				t.Nome = component.getNextName(t.csiType(), "T");
				t.Elemento = solaio.objectName();
				component.addNewObject(t);
				solaio.Tipologia = t.Nome;

				//creazione del muro destra
				csiMuro muro2 = csiMuro.add(component, piano.Nome, new point3D(wall1_width + wall1_width / 2 + L, 0, 0), new point3D(wall1_width + wall1_width / 2 + L, dY, 0), false);
				muro2.Tipologia = component.getTipologia("STR12-40", true).Nome;

				//creazione del macroelemento
				csiSezioneSolaioLegno ss = csiSezioneSolaioLegno.add(component, new point3D(-dX - wall1_width, dX, 0), new point3D(wall1_width + wall1_width / 2 + L + dX, dX, 0), true);
				ss.Piano = piano.Nome;
				// Elements are encoded as "type.ID" joined by ';' in the order wall, field, wall.
				// getCampo and getNomeTipologiaCampo rely on exactly three entries with the field
				// at index 1.
				string elements = muro1.csiType().ToString() + "." + muro1.ID.ToString() + ";" + solaio.csiType().ToString() + "." + solaio.ID.ToString() + ";" + muro2.csiType().ToString() + "." + muro2.ID.ToString();
				ss.setElements(elements);

				ss.bAuto = true;

				return true;
			}
			return false;
		}

		/// <summary>
		/// Starts from the base commands and appends "Resistenza al fuoco", "SLU", "SLE" and, when
		/// VerResFuoco is set, "FUOCO". Each cmd number is the dictionary count plus one, so
		/// numbers follow insertion order. The titles are the dictionary keys, and Dictionary.Add
		/// throws if the base already used one of them.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = base.getCommands();

			if (object.Equals(cmds, null))
				cmds = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac = null;

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = cmds.Count + 1;
			ac.bDataEditView = true;
			ac.icon = 1125;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "Resistenza al fuoco";
			cmds.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = cmds.Count + 1;
			ac.bCADView = true;
			ac.icon = 1175;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "SLU";
			cmds.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = cmds.Count + 1;
			ac.bCADView = true;
			ac.icon = 1174;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "SLE";
			cmds.Add(ac.title, ac);

			if (VerResFuoco)
			{
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = cmds.Count + 1;
				ac.bCADView = true;
				ac.icon = 1252;
				ac.ot_type = this.csiType();
				ac.objID = this.ID;
				ac.title = "FUOCO";
				cmds.Add(ac.title, ac);
			}
			return cmds;
		}

		/// <summary>
		/// Only draw mode 2 has view sub-modes; every other mode returns null.
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			if (drawmode != 2)
				return null;
			return new List<string>(new string[] { "Schema", "Sezione", "Diagrammi" });
		}

		/// <summary>
		/// The numeric action is mapped back to a command title through getCommands(), so the FUOCO
		/// branch can only be reached when VerResFuoco is currently true.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);  //diversi controlli di input
			
			// "Verifica" runs calculate as a process; any exception is shown as a message, and the
			// action still counts as handled.
			if (key.Equals("Verifica"))
			{
				try
				{
					csiActionCommand.ExecuteProcess(component, this, "Verifica", new executeProcessDelegate(calculate));
				}
				catch (Exception e)
				{
					csiActionCommand.ShowMessage(component, this, e.Message);
				}
				return true;
			}
			else if (key.Equals("SLU"))
			{
				// Each result branch first rebuilds the verification rows for this section, then
				// makes this section current and switches to a list view of the matching row type.
				getRisultatiSLU();
				component.setCurrentObject(this.csiType(), this.index);
				csiActionCommand viewcmd = new csiActionCommand(component, this);
				viewcmd.cmd = 1;
				viewcmd.bHideParentCombo = true;
				viewcmd.ot_type = (int)csiTypes.ot_SezioneSolaioLegnoSLU;
				viewcmd.title = "Verifiche di resistenza SLU";
				component.switchCommand(viewcmd);
				return true;
			}
			else if (key.Equals("SLE"))
			{
				getRisultatiSLE();
				component.setCurrentObject(this.csiType(), this.index);
				csiActionCommand viewcmd = new csiActionCommand(component, this);
				viewcmd.cmd = 1;
				viewcmd.bHideParentCombo = true;
				viewcmd.ot_type = (int)csiTypes.ot_SezioneSolaioLegnoSLE;
				viewcmd.title = "Verifiche di resistenza SLE";
				component.switchCommand(viewcmd);
				return true;
			}
			else if (key.Equals("FUOCO"))
			{
				getRisultatiFUOCO();
				component.setCurrentObject(this.csiType(), this.index);
				csiActionCommand viewcmd = new csiActionCommand(component, this);
				viewcmd.cmd = 1;
				viewcmd.bHideParentCombo = true;
				viewcmd.ot_type = (int)csiTypes.ot_SezioneSolaioFUOCO;
				viewcmd.title = "Verifiche di resistenza FUOCO";
				component.switchCommand(viewcmd);
				return true;
			}
			else if (key.Equals("Resistenza al fuoco"))
			{
				// checkSingleObj is given this section's ID before the data editor opens on the
				// fire-resistance record with the same ID. This branch has no return, so control
				// continues into base.ExecuteAction.
				this.component.checkSingleObj((int)csiTypes.ot_ResistenzaFuocoSolaioLegno, "ID", this.ID.ToString());
				csiActionCommand.ShowDataEdit(component, this, (int)csiTypes.ot_ResistenzaFuocoSolaioLegno, ID);
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For the main list (cmd 1, mode 0) the grid columns are narrowed to name, timber
			// type, framing and total length.
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;TipoLegno;Orditura;Ltot";
			}
			return ac;
		}

		/// <summary>
		/// Restricts selection to walls and timber floor fields, the two element kinds that
		/// saveElements and getCampo expect.
		/// </summary>
		public override List<int> getFilter()
		{
			return new List<int>(new int[] { (int)csiTypes.ot_Muro, (int)csiTypes.ot_CampoSolaioLegno });
		}

		public override Solaio createSolaio()
		{
			return new SolaioInLegno(true);
		}

		/**
		* Ritorna i valori numerici dei parametri gamma di sicurezza agli SLU dei materiali
		* i parametri possono essere concatenati nel caso di combinazione di parametri di diversi materiali
		*/
		public override double[] getGammaMatSLU()
		{
			// A single-element array because there is one material. A TipoLegno that matches no
			// list entry keeps 1.5; "Lamellare incollato" (index 1) gives 1.45 and "Compensato"
			// (index 3) gives 1.4.
			double[] gmat = new double[] { 1.5 };
			if (TipoLegno.Equals(csiSezioneSolaioLegno._ListofTipoLegno[0]))
			{
				//M=1.5 in genere, con eccezioni
				gmat[0] = 1.5;
			}
			else if (TipoLegno.Equals(csiSezioneSolaioLegno._ListofTipoLegno[1]))
			{
				//M=1.45 in genere, con eccezioni
				gmat[0] = 1.45;
			}
			else if (TipoLegno.Equals(csiSezioneSolaioLegno._ListofTipoLegno[2]))
			{
				//M=1.5 in genere, con eccezioni
				gmat[0] = 1.5;
			}
			else if (TipoLegno.Equals(csiSezioneSolaioLegno._ListofTipoLegno[3]))
			{
				//M=1.4 in genere, con eccezioni
				gmat[0] = 1.4;
			}
			return gmat;
		}

		public override double[] getGammaMatSLE()
		{
			return null;
		}

		/// <summary>
		/// Kmod is chosen from the timber type, service class and load duration. The type is
		/// matched by lower-case substring, while the class and duration are compared as exact
		/// strings; the result falls back to 0.6 when no branch returns.
		/// </summary>
		public override double getKmod()
		{
			double Kmod=0.6;
			//massiccio
			if (TipoLegno.ToLower().Contains("massiccio") && ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
			{
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.60;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.70;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.80;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.90;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 1.10;
			}
			//lamellare
			else if (TipoLegno.ToLower().Contains("lamellare") && ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
			{
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.60;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.70;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.80;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 0.90;
				if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
					return 1.10;
			}
			//compensato
			else if (TipoLegno.ToLower().Contains("compensato"))
			{
				if(ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.60;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.70;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.80;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.90;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 1.10;
				}
				else if(ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.60;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.70;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.80;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.90;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 1.10;
				}
				else if(ClasseServizio.Equals(NTC08._ListofClasseServizio[2]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.50;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.55;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.65;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.70;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.90;
				}

			}
			//pannelli di particelle o fibre
			else if (TipoLegno.ToLower().Contains("truciolato"))
			{
				if(ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.30;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.45;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.65;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.85;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 1.10;
				}
				else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.20;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.30;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.45;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.60;
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0]))
						return 0.80;
				}
			}

			return Kmod;
		}

		/// <summary>
		/// Kdef depends on the service class, with massiccio and lamellare sharing one row. For
		/// example "Lamellare incollato" in the second class gives 0.8. Any other timber type, or a
		/// class not in the NTC08 list, returns 2.25.
		/// </summary>
		public double getKdef()
		{
			double Kdef = 2.25;
			//massiccio o lamellare
			if (TipoLegno.ToLower().Contains("massiccio") || TipoLegno.ToLower().Contains("lamellare"))
			{
				if (ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
					return 0.6;
				if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
					return 0.8;
				if (ClasseServizio.Equals(NTC08._ListofClasseServizio[2]))
					return 2.0;
			}
			//compensato
			else if (TipoLegno.ToLower().Contains("compensato"))
			{
				if (ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
					return 0.8;
				if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
					return 1.0;
				if (ClasseServizio.Equals(NTC08._ListofClasseServizio[2]))
					return 2.5;
			}

			return Kdef;
		}

		/// <summary>
		/// salva gli elementi nel macroelemento
		/// </summary>
		/// <param name="list">Lista degli oggetti selezionati</param>
		public override void saveElements(csiObjectInSelection[] list)
		{
			// Filters the user's selection before handing it to the base. An element whose
			// checkSection fails ends the scan, dropping it and everything after it, while an
			// element at distance 0 or less is skipped alone.
			List<csiObjectInSelection> userlist = new List<csiObjectInSelection>();
			for (int n = 0; n < list.Length; n++)
			{
				csiProduct o = (csiProduct)list[n].getCsiObject(component);
				//un controllo dovrebbe garantire che non ci sono due appogi sullo stesso lato
				if (!o.checkSection(this))
					break;
				if (getDist(o) <= 0) //tolleranza
					continue;
				userlist.Add(list[n]);
			}
			base.saveElements(userlist.ToArray());
		}

		public override csiTypes getTipoAppoggio()
		{
			return csiTypes.ot_Muro;
		}

		public override csiTypes getTipoCampo()
		{
			return csiTypes.ot_CampoSolaioLegno;
		}

		/// <summary>
		/// Returns null unless Elementi has exactly three entries with a timber floor field in the
		/// middle, matching the wall–field–wall order written by add() and setWizardData. Otherwise
		/// the field is looked up by its ID.
		/// </summary>
		public csiCampoSolaioLegno getCampo()
		{
			if (object.Equals(Elementi, null) || Elementi.Length != 3 || Elementi[1].ot_type != (int)getTipoCampo())
				return null;
			return (csiCampoSolaioLegno)component.getObject((int)csiTypes.ot_CampoSolaioLegno, "ID", Elementi[1].objID.ToString());
		}

		/// <summary>
		/// restituisce il nome della tipologia di solaio associato
		/// </summary>
		public string getNomeTipologiaCampo()
		{
			// Same three-element guard as getCampo, but yields the field's tipologia name, or ""
			// when the field or its Tipologia is missing. The B_*, H_* and I_* getters pass this
			// name to getTipologiaParameter.
			if (object.Equals(Elementi, null) || Elementi.Length != 3 || Elementi[1].ot_type != (int)getTipoCampo())
				return "";
			csiCampoSolaioLegno campo= (csiCampoSolaioLegno)component.getObject((int)csiTypes.ot_CampoSolaioLegno, "ID", Elementi[1].objID.ToString());
			if (!object.Equals(campo, null) && !object.Equals(campo.Tipologia, null))
				return campo.getTipologia().Nome;
			return "";
		}

		/// <summary>
		/// Restituisce un oggetto geometrico che rappresenta l'oggetto 2D dell'oggetto grafico implementato
		/// </summary>
		/// <param name="drawmode">rappresentazione 3d o 2d</param>
		/// <param name="rif">struttura sul riferimento</param>
		/// <returns></returns>
		public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
		{
			return null;
		}

		/// <summary>
		/// Restituisce un oggetto geometrico che rappresenta l'oggetto in 3 dimensioni
		/// </summary>
		/// <param name="drawmode">rappresentazione 3d o 2d</param>
		/// <param name="rif">struttura sul riferimento</param>
		/// <returns></returns>
		public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
		{
			return null;
		}

		/// <summary>
		/// Creates a section with a data row and defaults and sets its two end points from pt and
		/// pt2, ignoring z. The component registers it only when bReg is true, so
		/// onAlternativeNewObject can build an unregistered one for the wizard.
		/// </summary>
		public static csiSezioneSolaioLegno add(csiComponent component, point3D pt, point3D pt2, bool bReg)
		{
			csiSezioneSolaioLegno obj = new csiSezioneSolaioLegno(component);
			obj.createDataRow();
			obj.setDefault();
			obj.X = pt.x;
			obj.Y = pt.y;
			obj.X2 = pt2.x;
			obj.Y2 = pt2.y;
			if (bReg)
				component.addNewObject(obj);
			return obj;
		}

		/// <summary>
		/// sposta l'oggetto in locale, la semntica varia a seconda dell'oggetto stesso
		/// poiche'svolgono un'azione diversa, ma comunque corretta
		/// </summary>
		/// <param name="mode">modo di rappresentazione a video</param>
		public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
		{
			// The incoming points are absolute. Subtracting the reference origin stores them
			// relative to it, for example X1 = 120 with rif.x = 20 gives X = 100.
			csiRifInfo rif = getRif();
			//importantissimo la segnalazione al database di sincronizzare default 2d e 3d
			syncronize(false);
			this.X = X1 - rif.x;
			this.Y = Y1 - rif.y;
			this.X2 = X2 - rif.x;
			this.Y2 = Y2 - rif.y;
			//importantissimo la segnalazione al database di sincronizzare default 2d e 3d
			syncronize(true);
		}

		/// <summary>
		/// sposta l'oggetto in locale, ovverosia sposto un punto qualunque al mouse tenendomi la distanza
		/// </summary>
		/// <param name="mode">tipo di rappresentazione a video</param>
		/// <param name="dx">spostamento in x</param>
		/// <param name="dy">spostamento in y</param>
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			// Both endpoints move by the same dx and dy, so the section is translated without
			// changing its length or direction.
			syncronize(false);
			this.X += dx;
			this.Y += dy;
			this.X2 += dx;
			this.Y2 += dy;
			syncronize(true);
		}

		/// <summary>
		/// Gestisce il calcolo per il solaio
		/// </summary>
		public override void prepareForDiagrammi()
		{
			// Same sequence as calculate() without the messages and error checks: scheme,
			// parameters, check, solve, span rows, then SLU rows for the diagrams. Each step
			// depends on the floor model state left by the one before.
			creaSchemaDiCalcolo(Inclinazione, false, false);
			setParametriDiCalcolo();
			checkNormativa();
			solaio.Verifica();
			generaSezioniDiCalcolo();
			getRisultatiSLU();
		}

		public override bool isCalcolato()
		{
			return true;
		}

		public override int getNumCondizioni()
		{
			return 1;
		}

		/// <summary>
		/// Logs the project and material options and configures the shared floor model. The
		/// calculation method is NTC08 when the project's Normativa starts with "NTC" and
		/// Eurocodici otherwise.
		/// </summary>
		public void setParametriDiCalcolo()
		{
			//normativa e opzioni progetto
			this.component.addMessage("#PARAMETRI DI CALCOLO: ");
			this.component.addMessage("Opzioni progetto: ");
			this.component.addMessage("Tipo solaio: " + this.progetto.getVarS("TipoSolaio"));
			this.component.addMessage("Normativa: " + this.progetto.getVarS("Normativa"));
			if (this.progetto.getVarS("Normativa").StartsWith("NTC"))
				solaio.Metodo = (int)NormativaCalcoloSolaio.NTC08;
			else
				solaio.Metodo = (int)NormativaCalcoloSolaio.Eurocodici;
			//opzioni materiali
			this.component.addMessage("Opzioni materiali: ");
			this.component.addMessage("Legno: " + this.TipoLegno + " >> gammaSLU =" + this.getGammaMatSLU()[0].ToString("0.##"));
			//opzioni azioni
			this.component.addMessage("Opzioni azioni: ");
			// The three action factors are pushed into the shared floor model before Verifica
			// runs, so they must be set here first for the solve to use them.
			csiSezioneSolaio.solaio.setCoefficientiAzioniSLU(this.gammaG1slu, this.gammaG2slu, this.gammaQslu);
			this.component.addMessage("Coeff.azioni SLU: G1=" + this.gammaG1slu.ToString("0.##"));
			this.component.addMessage("Coeff.azioni SLU: G2=" + this.gammaG2slu.ToString("0.##"));
			this.component.addMessage("Coeff.azioni SLU: Q=" + this.gammaQslu.ToString("0.##"));
			
			//paramento salvati a database direttamente in Progetto
			this.progetto.setVar("gammaG1", this.gammaG1slu);
			this.progetto.setVar("gammaG2", this.gammaG2slu);
			this.progetto.setVar("gammaQ", this.gammaQslu);
		}

		/// <summary>
		/// Prepara tutto il percorso di calcolo producendo i parametri per il diagramma delle sollecitazioni e delle deformate
		/// </summary>
		public override bool calculate()
		{
			// Runs the whole check and writes a readable report through component messages. It
			// returns false when building the scheme or solving fails, when there is no field, or
			// when the SLU or SLE rows are missing.
			component.clearMessages();
			component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");

			try
			{
				creaSchemaDiCalcolo(Inclinazione, false, false);
			}
			catch (Exception e)
			{
				this.component.addMessage(e.ToString());
				return false;
			}

			//creazione dello schema di calcolo delegato alla sezione
			if (!object.Equals(csiSezioneSolaio.solaio, null))
			{
				setParametriDiCalcolo();
				component.ClearViews(0, (int)csiTypes.ot_SezioneCalcoloSolaio);
				component.ClearViews(0, (int)csiTypes.ot_TrattoSezioneSolaio);

				component.ClearViews(2, (int)csiTypes.ot_SezioneCalcoloSolaio);
				component.ClearViews(2, (int)csiTypes.ot_TrattoSezioneSolaio);

				checkNormativa();
				component.ClearViews(0, (int)csiTypes.ot_TrattoSezioneSolaio);
				//cancellazione della navigazione in ascii dei risultati
				component.ClearViews(0, (int)csiTypes.ot_OutputVerifiche);
				//cancellazione della navigazione di SezioneCalcoloSolaio
				component.ClearViews(0, (int)csiTypes.ot_SezioneCalcoloSolaio);

				try
				{
					csiSezioneSolaio.solaio.Verifica();
				}
				catch (Exception e)
				{
					// The solver log is saved in the temp folder under the active file name, both
					// on failure and on success, so it can be inspected either way.
					csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
					this.component.addError("Errore: " + e.Message);
					return false;
				}

				//salvataggio dei risultati di calcolo per successive dell'utente
				csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");

				//generazione delle sezioni di calcolo
				this.generaSezioniDiCalcolo();

				// The combination and condition counts come from the solved model and set the
				// limits of the combination and condition fields hidden in the grid.
				this.MaxCombinazioni = csiSezioneSolaio.solaio.getMaxCombinazione();
				this.MaxCondizioni = csiSezioneSolaio.solaio.getMaxCondizione();

				csiCampoSolaioLegno campo = getCampo();
				if (object.Equals(campo, null))
				{
					this.component.addError("Errore: Nessuna campata");
					return false;
				}
				component.setCurrentObject((int)csiTypes.ot_CampoSolaioLegno, campo.index);
				//scrittura del blocco-messaggio
				this.component.addMessage("#CARATTERISTICHE GEOMETRICHE");
				this.component.addMessage("Luce del solaio [m]: " + csiSezioneSolaio.solaio.getLtot().ToString());
				this.component.addMessage("Inclinazione del solaio [°]: " + Inclinazione.ToString());
				this.component.addMessage("TRAVI PRINCIPALI");
				this.component.addMessage("-B=" + campo.TraveB.ToString() + " cm");
				this.component.addMessage("-H=" + campo.TraveH.ToString() + " cm");
				this.component.addMessage("TAVOLATO");
				this.component.addMessage("-Spessore=" + campo.AssitoH.ToString() + " cm");
				this.component.addMessage("-Larghezza=" + campo.AssitoB.ToString() + " cm");
				this.component.addMessage("#ANALISI DEI CARICHI a metro lineare di solaio");
				// Each load line is reported only when its value is positive, so zero loads are
				// left out of the report.
				if (campo.G1 > 0)
				{
					this.component.addMessage("CARICHI PERMANENTI");
					this.component.addMessage("-G1=" + campo.G1.ToString() + " kN/mq");
				}
				if (campo.G2 > 0)
				{
					this.component.addMessage("CARICHI PERMANENTI NON STRUTTURALI");
					this.component.addMessage("-G2=" + campo.G2.ToString() + " kN/mq");
				}
				if (campo.Qk > 0)
				{
					this.component.addMessage("CARICHI VARIABILI");
					this.component.addMessage("-Qk=" + campo.Qk.ToString() + " kN/mq");
				}
				if (campo.Qneve > 0)
				{
					this.component.addMessage("NEVE");
					this.component.addMessage("-Qneve=" + campo.Qneve.ToString() + " kN/mq");
				}
				if (campo.Qvento > 0)
				{
					this.component.addMessage("VENTO");
					this.component.addMessage("-Qvento=" + campo.Qvento.ToString() + " kN/mq");
				}

				csiObject[] sls;
				// Cosine of the slope in degrees, used to scale the SLE line loads. For a 30°
				// slope it is about 0.866, and 0° leaves the loads unchanged.
				double angolo=Math.Cos(Inclinazione * Math.PI / 180);

				this.component.addMessage("#VERIFICHE S.L.U.");
				getRisultatiSLU();
				sls = this.component.getObjects((int)csiTypes.ot_SezioneSolaioLegnoSLU);
				// The primary-beam block below expects exactly three SLU rows of this type, of
				// which only the first two are read; any other count aborts the check.
				if (Object.Equals(sls, null) || sls.Length != 3)
				{
					this.component.addError("Errore: Nessun risultato o risultati errati SLU");
					return false;
				}

				//----------------------------
				// VERIFICA TRAVI PRINCIPALI - SLU
				//----------------------------

				csiSezioneVerificaSolaioLegnoSLU slu_start;
				csiSezioneVerificaSolaioLegnoSLU slu_end;

				// Row 0 is used for the shear check and row 1 for the bending check, which matches
				// the report's "in mezzeria" heading for bending.
				slu_start = (csiSezioneVerificaSolaioLegnoSLU)sls[0];
				slu_end = (csiSezioneVerificaSolaioLegnoSLU)sls[1];

				this.component.addMessage("VERIFICA TRAVI PRINCIPALI");
				this.component.addMessage("Q=" + slu_end.Q.ToString() + " kN/m (carico a metro x interasse)");

				this.component.addMessage("Verifica alle tensioni normali in mezzeria");
				this.component.addMessage("M=" + slu_end.M.ToString() + " kNm");
				this.component.addMessage("sigma=" + slu_end.sigma.ToString() + " N/mmq");
				this.component.addMessage("fmd=" + slu_end.fmd.ToString() + " N/mmq");
				// A check passes when the demand is less than or equal to the design strength, so
				// equality counts as verified.
				if (slu_end.sigma <= slu_end.fmd)
					this.component.addMessage(">> SEZIONE VERIFICATA");
				else
					this.component.addMessage(">> SEZIONE NON VERIFICATA");

				this.component.addMessage("Verifica a taglio");
				this.component.addMessage("T=" + slu_start.T.ToString() + " kN");
				this.component.addMessage("tau=" + slu_start.tau.ToString() + " N/mmq");
				if (slu_start.tau <= (slu_start.fvd))
					this.component.addMessage(">> SEZIONE VERIFICATA");
				else
					this.component.addMessage(">> SEZIONE NON VERIFICATA");

				//----------------------------
				// VERIFICA TRAVI SECONDARIE - SLU
				//----------------------------
				if (this.Orditura.Equals(csiSezioneSolaioLegno._ListofTipoOrditura[1]))
				{
					this.component.addMessage("VERIFICA TRAVI SECONDARIE");
					this.component.addMessage("Verifica alle tensioni normali in mezzeria");
					this.component.addMessage("Verifica a taglio");
				}

				//----------------------------
				// VERIFICA ASSITO - SLU
				//----------------------------
				this.component.addMessage("VERIFICA TAVOLATO");
				this.component.addMessage("Verifica alle tensioni normali in mezzeria");
				this.component.addMessage("Verifica a taglio");
				this.component.addMessage("VERIFICA SOVRACCARICHI VERTICALI CONCENTRATI");

				//----------------------------
				// VERIFICHE SLE
				//----------------------------
				this.component.addMessage("#VERIFICHE S.L.E.");
				getRisultatiSLE();
				
				if (Object.Equals(component.getObjects((int)csiTypes.ot_SezioneSolaioLegnoSLE), null))
				{
					component.addError("Errore: Nessun risultato SLE");
					return false;
				}

				//----------------------------
				// VERIFICA TRAVI PRINCIPALI - SLE
				//----------------------------
				this.component.addMessage("VERIFICA TRAVI PRINCIPALI");

				// The secondary-beam check runs only with double framing. It spans the
				// primary-beam spacing I_tp, converted from cm to m, and uses its own section B_ts
				// × H_ts in cm.
				if(this.Orditura.Equals(csiSezioneSolaioLegno._ListofTipoOrditura[1]))
				{
					this.component.addMessage("VERIFICA TRAVI SECONDARIE");
					double Ba = B_ts;
					double H = H_ts;
					double I = I_tp / 100;
					
					// Second moment of area in cm^4: for B=10, H=20 it is 10·8000/12 ≈ 6667.
					double Jx = Ba * Math.Pow(H, 3) / 12;
					double E0 = component.getTipologiaParameter(this.MatAssito, "E0mean", 0, true);

					double Ria = Ba / 100 * H / 100 * (rom_ass / 100); //qass
					double Ric = campo.G2 - Ria / I;

					double q = gammaG1slu * Ria + gammaG2slu * Ric + Ba / 100 + gammaQslu * campo.Qk * Ba / 100;
					q *= angolo;

					double M = q * Math.Pow(I, 2) / 8;
					double T = q * I / 2;
					double W = Ba * Math.Pow(H, 2) / 6;
					// M in kNm is scaled by 1e6 to Nmm and W in cm³ by 1000 to mm³, so Ed is in
					// N/mm². With M = 1 kNm and W = 666.7 cm³, Ed ≈ 1.5.
					double Ed = (M * 1000 * 1000) / (W * 1000);
					double Ks = Kcr * Ba * H;
					// Shear stress 3T/(2·A) uses the area reduced by Kcr. T in kN goes to N and Ks
					// in cm² to mm², for example T = 2 kN with Ks = 200 cm² gives 0.15 N/mm².
					double Ed_tp = (3 * (T * 1000)) / (2 * Ks * 100);

					double Q1 = Ria + Ric + Ba / 100 + campo.Qk * Ba / 100;
					Q1 *= angolo;

					double Q2 = Ria + Ric + Ba / 100 + campo.Qk * Ba / 100;
					Q2 *= angolo;

					double Kdef = getKdef();
					// Midspan deflection 5qL^4/(384EJ) with L in mm. The two parts are combined as
					// instant deflection plus Kdef times the creep part.
					double Wdef1 = 5 * Q1 * Math.Pow(I * 1000, 4) / (384 * E0 * Jx * 100000);
					double Wdef2 = 5 * Q2 * Math.Pow(I * 1000, 4) / (384 * E0 * Jx * 100000);
					double Ud = Wdef1 + Kdef * Wdef2;

					// Deflection limit is span/300 in mm, rounded to two decimals. A 0.6 m span
					// gives 600/300 = 2.0.
					double max_u2 = Math.Round(I * 1000 / 300, 2);

					string percorso_a = "";

					// The checks run in order and each failing one overwrites the verdict, so the
					// last failing check (deflection, then shear, then bending) is the one
					// reported. "soddisfatta" appears only when none fails.
					if (Ed > fmk_ass / getGammaMatSLU()[0])
						percorso_a = "sigma>fmd";

					if (Ed_tp > fvk_ass / getGammaMatSLU()[0])
						percorso_a = " tau>fvd";

					if (max_u2 < Ud)
						percorso_a = " U>Umax(" + max_u2.ToString() + ")";

					if( percorso_a.Equals(""))
						percorso_a = "soddisfatta";

					this.component.addMessage("Q=" + Math.Round(q, 2) + " kN/m (carico a metro x interasse)");
					this.component.addMessage("M=" + Math.Round(M, 2) + " kNm");
					this.component.addMessage("T=" + Math.Round(T, 2) + " kN");
					this.component.addMessage("Sigma=" + Math.Round(Ed, 2) + " N/mmq");
					this.component.addMessage("Tau=" + Math.Round(Ed_tp, 2) + " N/mmq");
					this.component.addMessage("Umax=" + Math.Round(Ud, 2) + " mm");
					
					this.component.addMessage("VERIFICA >> " + percorso_a);

					// The computed values are stored with setVar so the read-only result
					// properties in the grid can show them.
					setVar("Q_ts", q);
					setVar("M_ts", M);
					setVar("T_ts", T);
					setVar("Sigma_ts", Ed);
					setVar("Tau_ts", Ed_tp);
					setVar("Verifica_ts", percorso_a);
				}

				//----------------------------
				// VERIFICA ASSITO - SLE
				//----------------------------
				this.component.addMessage("VERIFICA ASSITO");
				//Inizio calcolo SLE
				double Ba_a = B_ass;
				double H_a = H_ass;
				// The boarding spans the primary-beam spacing with single framing and the
				// secondary-beam spacing with double framing. For example I_ts = 50 cm gives a 0.5
				// m span and a 500/300 ≈ 1.67 limit.
				double I_a = I_tp / 100;
				if(this.Orditura.Equals(csiSezioneSolaioLegno._ListofTipoOrditura[1]))
					I_a = I_ts / 100;
				double Jx_a = Ba_a * Math.Pow(H_a, 3) / 12;
				double E0_a =  component.getTipologiaParameter(this.MatAssito, "E0mean", 0, true);

				// Self-weight per metre from width and thickness in m times rom_ass/100. For 30 cm
				// × 3 cm that is 0.3 · 0.03 · rom/100.
				double Ria_a = Ba_a / 100 * H_a / 100 * (rom_ass / 100); //qass
				double Ric_a = campo.G2 - Ria_a / I_a;

				double q_a = gammaG1slu * Ria_a + gammaG2slu * Ric_a + Ba_a / 100 + gammaQslu * campo.Qk * Ba_a / 100;
				q_a *= angolo;

				double M_a = q_a * Math.Pow(I_a, 2) / 8;
				double T_a = q_a * I_a / 2;
				double W_a = Ba_a * Math.Pow(H_a, 2) / 6;
				double Ed_a = (M_a * 1000 * 1000) / (W_a * 1000);
				double Ks_a = Kcr * Ba_a * H_a;
				double Ed_tp_a = (3 * (T_a * 1000)) / (2 * Ks_a * 100);

				double Q1_a = Ria_a + Ric_a + Ba_a / 100 + campo.Qk * Ba_a / 100;
				Q1_a *= angolo;

				double Q2_a = Ria_a + Ric_a + Ba_a / 100 + campo.Qk * Ba_a / 100;
				Q2_a *= angolo;

				double Kdef_a =getKdef();
				double Wdef1_a = 5 * Q1_a * Math.Pow(I_a * 1000, 4) / (384 * E0_a * Jx_a * 100000);
				double Wdef2_a = 5 * Q2_a * Math.Pow(I_a * 1000, 4) / (384 * E0_a * Jx_a * 100000);
				double Ud_a = Wdef1_a + Kdef_a * Wdef2_a;

				double max_u2_a = Math.Round(I_a * 1000 / 300, 2);

				string percorso_a2 = "";

				// The same overwrite order as the secondary-beam verdict decides which failure is
				// reported for the boarding.
				if (Ed_a > fmk_ass / getGammaMatSLU()[0])
					percorso_a2 = "sigma>fmd";

				if (Ed_tp_a > fvk_ass / getGammaMatSLU()[0])
					percorso_a2 = " tau>fvd";

				if (max_u2_a < Ud_a)
					percorso_a2 = " U>Umax(" + max_u2_a.ToString() + ")";

				if (percorso_a2.Equals(""))
					percorso_a2 = "soddisfatta";
				
				this.component.addMessage("Q=" + Math.Round(q_a, 2) + " kN/m (carico a metro x interasse)");
				this.component.addMessage("M=" + Math.Round(M_a, 2) + " kNm");
				this.component.addMessage("T=" + Math.Round(T_a, 2) + " kN");
				this.component.addMessage("Sigma=" + Math.Round(Ed_a, 2) + " N/mmq");
				this.component.addMessage("Tau=" + Math.Round(Ed_tp_a, 2) + " N/mmq");
				this.component.addMessage("Umax=" + Math.Round(Ud_a, 2) + " cm");
				this.component.addMessage("VERIFICA >> " + percorso_a2);

				setVar("Q_ass", q_a);
				setVar("M_ass", M_a);
				setVar("T_ass", T_a);
				setVar("Sigma_ass", Ed_a);
				setVar("Tau_ass", Ed_tp_a);
				setVar("Verifica_ass", percorso_a2);

				//----------------------------
				// VERIFICA INCENDIO
				//----------------------------
				if (VerResFuoco)
				{
					this.component.addMessage("#VERIFICA INCENDIO");
					// The fire record shares this section's ID. When none exists, the fire heading
					// is written with no values under it.
					csiResistenzaFuocoSolaioLegno rf = (csiResistenzaFuocoSolaioLegno)component.getObject((int)csiTypes.ot_ResistenzaFuocoSolaioLegno, "ID", this.ID.ToString());
					if (!object.Equals(rf, null))
					{
						this.component.addMessage("Spessore di carbonizzazione dchar=" + Math.Round(rf.dchar, 2).ToString() + " mm");
						this.component.addMessage("Profondità di carbonizzazione def=" + Math.Round(rf.def, 2).ToString() + " mm");
					}
				}

				this.component.addMessage("Calcolo effettuato con successo");
			}
			else
				this.component.addMessage("Impossibile creare lo schema");

			return true;
		}

		public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
		{
			// Returns a fresh copy of the point with its coordinates unchanged, so this section
			// adds no offset to the coordinates of its elements.
			return new point3D(pt.x, pt.y, pt.z);
		}

		public void generaSezioniDiCalcolo()
		{
			// All SLU rows are cleared, not only this section's, before the span rows are rebuilt
			// from the current solve.
			component.clearData((int)csiTypes.ot_SezioneSolaioLegnoSLU);
			generaTratti();
		}

		/// <summary>
		/// Genera i tratti della sezione a partire dalle caratteristiche del solaio
		/// La sezione resta invariata rispetto a quella attribuita dall'utente
		/// </summary>
		public override void generaTratti()
		{
			// Removes the previous span rows for this section only, then adds one row per span of
			// the solved model, numbered from 1.
			component.clearData((int)csiTypes.ot_TrattoSezioneSolaio, "Sezione", this.Nome);
			//quanti tratti sono definiti nel solaio solito le campate divise per punto intermedio
			for (int n = 1; n <= csiSezioneSolaio.solaio.getNumLuci(); n++)
			{
				csiTrattoSezioneSolaio tratto = new csiTrattoSezioneSolaio(component);
				csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkLuce(n));
				tratto.createDataRow();
				tratto.setDefault();
				tratto.Sezione = this.Nome;

				tratto.setVar("CampoSolaio", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkLuce(n)).getName());

				// The naming shifts when a left cantilever exists. With three spans and bSbalzoSx,
				// span 1 is "Sbalzo a sinistra", span 2 is "Campata 1" on supports 1–2, and span 3
				// is "Campata 2" on supports 2–3.
				if (n == 1)
				{
					if (csiSezioneSolaio.solaio.bSbalzoSx)
					{
						tratto.Nome = "Sbalzo a sinistra";
						// A left cantilever has no support at its free end, so only Appoggio2
						// takes the first support's name.
						tratto.setVar("Appoggio1", "");
						string link1 = csiSezioneSolaio.solaio.getLinkAppoggio(1);
						csiObject o1 = csiObjectLink.getCsiObject(this.component, link1);
						if (!object.Equals(o1, null))
							tratto.setVar("Appoggio2", o1.getVarS("Nome"));
					}
					else // prima campata
					{
						tratto.Nome = "Campata 1";
						string link1 = csiSezioneSolaio.solaio.getLinkAppoggio(1);
						csiObject o1 = csiObjectLink.getCsiObject(this.component, link1);
						if (!object.Equals(o1, null))
							tratto.setVar("Appoggio1", o1.getVarS("Nome"));
						string link2 = csiSezioneSolaio.solaio.getLinkAppoggio(2);
						csiObject o2 = csiObjectLink.getCsiObject(this.component, link2);
						if (!object.Equals(o2, null))
							tratto.setVar("Appoggio2", o2.getVarS("Nome"));
					}
				}
				else if (n == csiSezioneSolaio.solaio.getNumLuci())
				{
					if (csiSezioneSolaio.solaio.bSbalzoDx)
					{
						// Finds the support the right cantilever rests on. Without a left
						// cantilever, span n uses support n; with one, support numbering trails
						// the spans by one, so n − 1 is used.
						int k = n;
						if (csiSezioneSolaio.solaio.bSbalzoSx)
							k = n - 1;
						tratto.Nome = "Sbalzo a destra";
						tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(k)).getVarS("Nome"));
						tratto.setVar("Appoggio2", "");
					}
					else if (csiSezioneSolaio.solaio.bSbalzoSx) // ultima campata se c'e' uno sbalzo a sx
					{
						tratto.Nome = "Campata " + (n - 1).ToString();
						tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n - 1)).getVarS("Nome"));
						tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n)).getVarS("Nome"));
					}
					else // ultima campata senza sbalzi
					{
						// With no cantilevers span n lies between supports n and n+1, for example
						// span 2 between supports 2 and 3.
						tratto.Nome = "Campata " + n.ToString();
						tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n)).getVarS("Nome"));
						tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n + 1)).getVarS("Nome"));
					}
				}
				else if (csiSezioneSolaio.solaio.bSbalzoSx)
				{
					//questa regola derivavqa dal fatto che il primo appoggio e' spesso uno sbaloz della prima trave piu'mezzadri
					tratto.Nome = "Campata " + (n - 1).ToString();
					tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n - 1)).getVarS("Nome"));
					tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n)).getVarS("Nome"));
				}
				else
				{
					tratto.Nome = "Campata " + n.ToString();
					tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n)).getVarS("Nome"));
					tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(this.component, csiSezioneSolaio.solaio.getLinkAppoggio(n + 1)).getVarS("Nome"));
				}

				tratto.Luce = csiSezioneSolaio.solaio.getLuceTratto(n);
				tratto.H = csiSezioneSolaio.solaio.getHTratto(n);
				tratto.Lt = csiSezioneSolaio.solaio.getLtTratto(n);
				tratto.It = csiSezioneSolaio.solaio.getItTratto(n);

				//in  kN/mq
				tratto.setVar("G1", campo.G1);
				tratto.setVar("G2", campo.G2);
				tratto.setVar("Qk", campo.Qk);
				tratto.setVar("TipoQk", campo.TipoQk);
				tratto.setVar("Qneve", campo.Qneve);
				tratto.setVar("Qvento", campo.Qvento);

				//carico q applicato per combinaizoni, tratti sbalzi
				//in kN/m necessario il cambio della stringa da csi a csiTratti
				tratto.Q = csiSezioneSolaio.solaio.getQ(n) / 100;
				tratto.M1 = csiSezioneSolaio.solaio.getM1(n) / 100;
				tratto.M2 = csiSezioneSolaio.solaio.getM1(n) / 100;
				tratto.T1 = csiSezioneSolaio.solaio.getT1(n) / 100;
				tratto.T2 = csiSezioneSolaio.solaio.getT2(n) / 100;
				tratto.M12 = csiSezioneSolaio.solaio.getM12(n) / 100;

				component.addNewObject(tratto);
			}
		}

		public override void checkNormativa()
		{
		}

		/// <summary>
		/// Recupera i dati relativi alle combinazioni SLU per il solaio
		/// </summary>
		public void getRisultatiSLU()
		{
			// Every result method returns without changes when the shared floor model has not been
			// built, so calling it before a calculation leaves the old rows in place.
			if (csiSezioneSolaio.solaio == null)
				return;

			// The output units are set before reading values so that the rows are filled in m,
			// cm², kN/m², kN and kNm.
			csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
			// Combination 4 and condition 1 are selected before the progressives are read, so the
			// rows describe that single case.
			csiSezioneSolaio.solaio.setCombinazione(4); //slu impostato per default
			csiSezioneSolaio.solaio.setCondizione(1);
			component.clearData((int)csiTypes.ot_SezioneSolaioLegnoSLU, "Sezione", this.Nome);
			double s = 0f;
			for (int n = 1; n <= csiSezioneSolaio.solaio.getNumLuci(); n++)
			{
				// One row is added per verification position in each span; a null array for a span
				// adds nothing. For two spans with three positions each, six rows are added.
				double[] progs = csiSezioneSolaio.solaio.getProgVerificheSLU(n);
				if (!object.Equals(progs, null))
				{
					for (int t = 1; t <= progs.Length; t++)
					{
						csiSezioneVerificaSolaioLegnoSLU svslu = new csiSezioneVerificaSolaioLegnoSLU(component);
						svslu.createDataRow();
						svslu.setDefault();
						svslu.setVar("Sezione", this.Nome);
						// The shared model is cast to SolaioInLegno, which createSolaio produces
						// for this section type.
						svslu.fill(((SolaioInLegno)csiSezioneSolaio.solaio), n, progs[t - 1]);
						component.addNewObject(svslu);
					}
				}
				s += csiSezioneSolaio.solaio.getLuceTratto(n);
			}
		}

		/// <summary>
		/// Recupera i dati relativi alle combinazioni SLE per il solaio
		/// </summary>
		public void getRisultatiSLE()
		{
			if (csiSezioneSolaio.solaio == null)
				return;

			csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
			// Unlike the SLU method, no combination is selected here; condition 1 is set and the
			// current combination is used.
			csiSezioneSolaio.solaio.setCondizione(1);
			component.clearData((int)csiTypes.ot_SezioneSolaioLegnoSLE, "Sezione", this.Nome);
			double s = 0f;
			for (int n = 1; n <= csiSezioneSolaio.solaio.getNumLuci(); n++)
			{
				// Each SLE row is filled from the span index and a position of that span's SLE
				// progressive array.
				double[] progs = csiSezioneSolaio.solaio.getProgVerificheSLE(n);
				for (int t = 1; t <= progs.Length; t++)
				{
					csiSezioneVerificaSolaioLegnoSLE sles = new csiSezioneVerificaSolaioLegnoSLE(component);
					sles.createDataRow();
					sles.setDefault();
					sles.Sezione = this.Nome;
					sles.fill(((SolaioInLegno)csiSezioneSolaio.solaio), n, progs[t - 1]);
					component.addNewObject(sles);
				}
				s += csiSezioneSolaio.solaio.getLuceTratto(n);
			}
		}

		/// <summary>
		/// Recupera i dati relativi alle combinazioni di verifiche di resistenza al fuoco per la sezione
		/// </summary>
		public void getRisultatiFUOCO()
		{
			if (object.Equals(csiSezioneSolaio.solaio, null))
				return;

			csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
			csiSezioneSolaio.solaio.setCombinazione(4); //slu impostato per default
			csiSezioneSolaio.solaio.setCondizione(1);
			component.clearData((int)csiTypes.ot_SezioneSolaioFUOCO, "Sezione", this.Nome);
			double s = 0f;
			for (int n = 1; n <= csiSezioneSolaio.solaio.getNumLuci(); n++)
			{
				double[] progs = csiSezioneSolaio.solaio.getProgVerificheFUOCO(n);
				if (!object.Equals(progs, null))
				{
					for (int t = 1; t <= progs.Length; t++)
					{
						csiSezioneVerificaSolaioLegnoFUOCO svslu = new csiSezioneVerificaSolaioLegnoFUOCO(component);
						svslu.createDataRow();
						svslu.setDefault();
						svslu.setVar("Sezione", this.Nome);
						// The char depth and effective depth default to 0, so without a fire
						// record each row is filled as if there were no charring.
						double dchar = 0;
						double def = 0;
						csiResistenzaFuocoSolaioLegno rf = (csiResistenzaFuocoSolaioLegno)component.getObject((int)csiTypes.ot_ResistenzaFuocoSolaioLegno, "ID", this.ID.ToString());
						if (rf != null)
						{
							// rf.def is scaled by 1/10: dchar is twice it and def once it, and
							// exposure on "4 lati" doubles def. For rf.def = 20, dchar = 4 and def
							// = 2, or 4 on four sides.
							dchar = 2 * rf.def / 10;
							def = rf.def / 10;
							if (rf.Pos.Equals("4 lati"))
								def += rf.def / 10;
						}
						svslu.fill(((SolaioInLegno)csiSezioneSolaio.solaio), n, progs[t - 1], dchar, def);
						component.addNewObject(svslu);
					}
				}
				s += csiSezioneSolaio.solaio.getLuceTratto(n);
			}
		}

		/// <summary>
		/// Returns an empty list, so this section offers no positions.
		/// </summary>
		public override string[] getPosizioni()
		{
			List<string> pos = new List<string>();

			return pos.ToArray();
		}

		public void makeResults(csiPrintDocument print)
		{
			//ottengo gli opzioni per l'output
			csiObject opzioni = component.getObject((int)this.getPrintOptions(), 1);
			// Returns without output when there is no print-options object with index 1.
			if (Object.Equals(opzioni, null))
				return;

			// The flags stay true when the project's Normativa does not start with "NTC".
			bool[] vals = new bool[] { true, true, true, true, true };
			if (this.progetto.getVarS("Normativa").StartsWith("NTC"))
			{
				vals[0] = opzioni.getVarB("CondizioniQP");
				vals[1] = opzioni.getVarB("CondizioniF");
				vals[2] = opzioni.getVarB("CondizioniR");
				vals[3] = opzioni.getVarB("CondizioniU");
				vals[4] = opzioni.getVarB("CondizioniUS");
			}
			if (this.progetto.getVarS("Normativa").StartsWith("NTC"))
			{
				vals[0] = opzioni.getVarB("InviluppiQP");
				vals[1] = opzioni.getVarB("InviluppiF");
				vals[2] = opzioni.getVarB("InviluppiR");
				vals[3] = opzioni.getVarB("InviluppiU");
				vals[4] = opzioni.getVarB("InviluppiUS");
			}
			if (this.progetto.getVarS("Normativa").StartsWith("NTC"))
			{
				vals[0] = opzioni.getVarB("VerificheQP");
				vals[1] = opzioni.getVarB("VerificheF");
				vals[2] = opzioni.getVarB("VerificheR");
				vals[3] = opzioni.getVarB("VerificheU");
				vals[4] = opzioni.getVarB("VerificheUS");
			}
		}
		#endregion

		#region casting
		public override void onAlternativeNewObject()
		{
			// The section is created unregistered at the origin and handed to the wizard, which
			// builds the real model through setWizardData.
			csiSezioneSolaioLegno sol = csiSezioneSolaioLegno.add(this.component, new point3D(0, 0), new point3D(0, 0), false);
			if (sol != null)
				csiActionCommand.ShowWizard(this.component, this, sol);
			else
			{
				csiActionCommand.ShowMessage(this.component, this, "Impossibile creare l'elemento");
				return;
			}
		}

		public override void setWizardData(Object data)
		{
			// Only the single-span case builds geometry; for any other NumCampate the method does
			// nothing. The wizard span is in m and is multiplied by 100 to work in cm.
			csiWizardDataSezioneSolaio wizard = data as csiWizardDataSezioneSolaio;
			if (wizard.NumCampate == 1)
			{
				double dX = 50;
				double dY = 100;

				csiPiano piano = (csiPiano)component.getObject((int)csiTypes.ot_Piano, 1);
				if (piano != null)
				{
					//creazione del muro sinistra
					csiMuro muro1 = csiMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, dY, 0), false);
					muro1.Tipologia = wizard.tMuro;
					double wall1_width = muro1.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);

					//creazione del campo di calcolo
					csiCampoSolaioLegno solaio = csiCampoSolaioLegno.add(component);
					// The field rectangle starts at the left wall's width and spans the wizard
					// span in cm. A 4 m span gives a 400 cm wide rectangle that is 100 cm deep.
					csiRappresentazioneArea.createRectangle(solaio, wall1_width, 0, wizard.LuciCampate[0] * 100, dY);
					solaio.Tipologia = wizard.tSolaio;

					//creazione del muro destra
					csiMuro muro2 = csiMuro.add(component, piano.Nome, new point3D(wall1_width + wall1_width / 2 + wizard.LuciCampate[0] * 100, 0, 0), new point3D(wall1_width + wall1_width / 2 + wizard.LuciCampate[0] * 100, dY, 0), false);
					muro2.Tipologia = wizard.tMuro;

					//creazione del macroelemento
					csiSezioneSolaioLegno ss = csiSezioneSolaioLegno.add(component, new point3D(-dX - wall1_width, dX, 0), new point3D(wall1_width + wall1_width / 2 + wizard.LuciCampate[0] * 100 + dX, dX, 0), true);
					ss.Piano = piano.Nome;
					// The wall–field–wall element order is the same as in add(), which getCampo
					// depends on.
					string elements = muro1.csiType().ToString() + "." + muro1.ID.ToString() + ";" + solaio.csiType().ToString() + "." + solaio.ID.ToString() + ";" + muro2.csiType().ToString() + "." + muro2.ID.ToString();
					ss.setElements(elements);

					ss.bAuto = true;
				}
			}
		}
		#endregion
		#endregion

		#region proprieta
		[DisplayName("Tipo di legno")]
		[Description("Tipo di legno")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoLegno
		{
			// Falls back to the first timber type when the stored value is missing; getCheckString
			// does the choosing.
			get { return getCheckString("TipoLegno", _ListofTipoLegno[0]); }
			set { setVar("TipoLegno", value); }
		}

		[DisplayName("Orditura")]
		[Description("Tipo di solaio")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Orditura
		{
			// Read-only and derived: it is "doppia" only when the field tipologia gives a positive
			// secondary-beam width and height, otherwise "semplice". The result is written back
			// and returned through setVarS.
			get
			{
				string orditura = _ListofTipoOrditura[0];
				if (B_ts > 0 && H_ts > 0)
					orditura = _ListofTipoOrditura[1];
				return setVarS("Orditura", orditura);
			}
		}

		[DisplayName("Classe di servizio")]
		[Description("Classe di servizio")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string ClasseServizio
		{
			// Defaults to the first service class in the NTC08 list when no value is stored.
			// getKdef and getKmod compare this value by exact string.
			get { return getCheckString("ClasseServizio", NTC08._ListofClasseServizio[0]); }
			set { setVar("ClasseServizio", value); }
		}

		[DisplayName("Durata del carico")]
		[Description("Durata del carico prevalente")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string DurataCarico
		{
			get { return getCheckString("DurataCarico", NTC08._ListofDurataCarico[0]); }
			set { setVar("DurataCarico", value); }
		}

		[DisplayName("Verifica di resistenza al fuoco")]
		[Description("Verifica di resistenza al fuoco")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool VerResFuoco
		{
			get { return getVarB("VerResFuoco"); }
			set { setVar("VerResFuoco", value); }
		}

		[DisplayName("Coeff.rid a taglio")]
		[Description("Coeff.di riduzione della larghezza della trave nella verifica a taglio per effetto della fessurazione")]
		[Category("A) Generale")]
		public double Kcr
		{
			// Shear-width reduction factor; it multiplies B·H in the shear stress, so a value of 0
			// would make the shear stress divide by zero. init() replaces 0 with 1.
			get { return getVarD("Kcr"); }
			set { setVar("Kcr", value); }
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Legno travi principali")]
		[Description("Legno utilizzato per le travi principali")]
		[Category("D) Calcolo")]
		public string MatTraviPrincipali
		{
			get { return getVarS("MatTraviPrincipali"); }
			set { setVar("MatTraviPrincipali", value); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("fmk")]
		[Description("Resistenza a flessione")]
		[Category("D) Calcolo")]
		public double fmk_tp
		{
			// Primary-beam material values are read from the MatTraviPrincipali tipologia through
			// getTipologiaParameter with 0 as the fallback and stored by setVarD on every read.
			get { return setVarD("fmk_tp", component.getTipologiaParameter(MatTraviPrincipali, "Fmk", 0, true)); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("fvk")]
		[Description("Resistenza a taglio")]
		[Category("D) Calcolo")]
		public double fvk_tp
		{
			get { return setVarD("fvk_tp", component.getTipologiaParameter(MatTraviPrincipali, "Fvk", 0, true)); }
		}

		[SdM(uSdM.kg_mc, uSdM.kg_mc)]
		[DisplayName("rom")]
		[Description("Massa volumica media")]
		[Category("D) Calcolo")]
		public double rom_tp
		{
			get { return setVarD("rom_tp", component.getTipologiaParameter(MatTraviPrincipali, "rom", 0, true)); }
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("B")]
		[Description("Larghezza della sezione")]
		[Category("D) Calcolo")]
		public double B_tp
		{
			// Primary-beam section and spacing come from the field tipologia, not from this
			// section. With no field they are read with an empty tipologia name.
			get { return setVarD("B_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_b", 0, true)); }
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("H")]
		[Description("Altezza della sezione")]
		[Category("D) Calcolo")]
		public double H_tp
		{
			get { return setVarD("H_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_h", 0, true)); }
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("Interasse")]
		[Description("Interasse della sezione")]
		[Category("D) Calcolo")]
		public double I_tp
		{
			// The spacing is in cm. calculate() divides it by 100 to get the span in m for the
			// secondary beams, and for the boarding with single framing.
			get { return setVarD("I_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0, true)); }
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Legno travi secondarie")]
		[Description("Legno utilizzato per le travi secondarie")]
		[Category(catCalcoloTraviS)]
		public string MatTraviSecondarie
		{
			get { return getVarS("MatTraviSecondarie"); }
			set { setVar("MatTraviSecondarie", value); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("fmk")]
		[Description("Resistenza a flessione")]
		[Category(catCalcoloTraviS)]
		public double fmk_ts
		{
			get
			{
				// Looks up the secondary-beam tipologia directly and returns 0 when it does not
				// exist, storing that 0 via setVarD as well.
				double val = 0;
				csiTipologia tipo = component.getTipologia(MatTraviSecondarie, true);
				if (tipo != null)
					val = tipo.getParameter("Fmk");
				return setVarD("fmk_ts", val);
			}
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("fvk")]
		[Description("Resistenza a taglio")]
		[Category(catCalcoloTraviS)]
		public double fvk_ts
		{
			get
			{
				double val = 0;
				csiTipologia tipo = component.getTipologia(MatTraviSecondarie, true);
				if (tipo != null)
					val = tipo.getParameter("Fvk");
				return setVarD("fvk_ts", val);
			}
		}

		[SdM(uSdM.kg_mc, uSdM.kg_mc)]
		[DisplayName("rom")]
		[Description("Massa volumica media")]
		[Category(catCalcoloTraviS)]
		public double rom_ts
		{
			get
			{
				double val = 0;
				csiTipologia tipo = component.getTipologia(MatTraviSecondarie, true);
				if (tipo != null)
					val = tipo.getParameter("rom");
				return setVarD("rom_ts", val);
			}
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("B")]
		[Description("Larghezza della sezione")]
		[Category(catCalcoloTraviS)]
		public double B_ts
		{
			// B_ts and H_ts control Orditura, so a positive width and height on the field
			// tipologia switch the section to double framing.
			get { return setVarD("B_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_b", 0, true)); }
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("H")]
		[Description("Altezza della sezione")]
		[Category(catCalcoloTraviS)]
		public double H_ts
		{
			get { return setVarD("H_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_h", 0, true)); }
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("Interasse")]
		[Description("Interasse della sezione")]
		[Category(catCalcoloTraviS)]
		public double I_ts
		{
			get { return setVarD("I_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_It", 0, true)); }
		}

		[SdM(uSdM.kN_m, uSdM.kN_m)]
		[DisplayName("Carico")]
		[Description("Carico totale sull'assito")]
		[Category(catCalcoloTraviS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Q_ts
		{
			// Read-only results; their values are whatever the last calculate() stored under these
			// names with setVar.
			get { return getVarD("Q_ts"); }
		}

		[SdM(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento")]
		[Description("Momento sull'assito")]
		[Category(catCalcoloTraviS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double M_ts
		{
			get { return getVarD("M_ts"); }
		}

		[SdM(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio")]
		[Description("Carico totale sull'assito")]
		[Category(catCalcoloTraviS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double T_ts
		{
			get { return getVarD("T_ts"); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("Sigma")]
		[Description("Sigma in condizione ultima")]
		[Category(catCalcoloTraviS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double sigma_ts
		{
			get { return getVarD("sigma_ts"); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("Tau")]
		[Description("Tau in condizione ultima")]
		[Category(catCalcoloTraviS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double tau_ts
		{
			get { return getVarD("tau_ts"); }
		}

		[DisplayName("Verifica")]
		[Description("Verifica sigma<=fmt tau<=fvd")]
		[Category(catCalcoloTraviS)]
		public string Verifica_ts
		{
			get { return getVarS("Verifica_ts"); }
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Legno assito")]
		[Description("Legno utilizzato per l'assito")]
		[Category(catCalcoloAssito)]
		public string MatAssito
		{
			get { return getVarS("MatAssito"); }
			set { setVar("MatAssito", value); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("fmk")]
		[Description("Resistenza a flessione")]
		[Category(catCalcoloAssito)]
		public double fmk_ass
		{
			get
			{
				// Boarding strength and density follow the same lookup as the secondary beams,
				// with 0 when the MatAssito tipologia is missing. calculate() divides fmk and fvk
				// by the material factor to get design strengths.
				double val = 0;
				csiTipologia tipo = component.getTipologia(MatAssito, true);
				if (tipo != null)
					val = tipo.getParameter("Fmk");
				return setVarD("fmk_ass", val);
			}
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("fvk")]
		[Description("Resistenza a taglio")]
		[Category(catCalcoloAssito)]
		public double fvk_ass
		{
			get
			{
				double val = 0;
				csiTipologia tipo = component.getTipologia(MatAssito, true);
				if (tipo != null)
					val = tipo.getParameter("Fvk");
				return setVarD("fvk_ass", val);
			}
		}

		[SdM(uSdM.kg_mc, uSdM.kg_mc)]
		[DisplayName("rom")]
		[Description("Massa volumica media")]
		[Category(catCalcoloAssito)]
		public double rom_ass
		{
			get
			{
				double val = 0;
				csiTipologia tipo = component.getTipologia(MatAssito, true);
				if (tipo != null)
					val = tipo.getParameter("rom");
				return setVarD("rom_ass", val);
			}
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("B")]
		[Description("Larghezza della sezione")]
		[Category(catCalcoloAssito)]
		public double B_ass
		{
			// Boarding width and thickness in cm come from the field tipologia and feed the
			// boarding self-weight, section modulus and deflection in calculate().
			get { return setVarD("B_ass", component.getTipologiaParameter(getNomeTipologiaCampo(), "assito_b", 0, true)); }
		}

		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("H")]
		[Description("Altezza della sezione")]
		[Category(catCalcoloAssito)]
		public double H_ass
		{
			get { return setVarD("H_ass", component.getTipologiaParameter(getNomeTipologiaCampo(), "assito_h", 0, true)); }
		}

		[SdM(uSdM.kN_m, uSdM.kN_m)]
		[DisplayName("Carico")]
		[Description("Carico totale sull'assito")]
		[Category(catCalcoloAssito)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Q_ass
		{
			// Boarding results written by calculate() through setVar.
			get { return getVarD("Q_ass"); }
		}

		[SdM(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento")]
		[Description("Momento sull'assito")]
		[Category(catCalcoloAssito)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double M_ass
		{
			get { return getVarD("M_ass"); }
		}

		[SdM(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio")]
		[Description("Carico totale sull'assito")]
		[Category(catCalcoloAssito)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double T_ass
		{
			get { return getVarD("T_ass"); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("Sigma")]
		[Description("Sigma in condizione ultima")]
		[Category(catCalcoloAssito)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double sigma_ass
		{
			get { return getVarD("sigma_ass"); }
		}

		[SdM(uSdM.N_mmq, uSdM.N_mmq)]
		[DisplayName("Tau")]
		[Description("Tau in condizione ultima")]
		[Category(catCalcoloAssito)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double tau_ass
		{
			get { return getVarD("tau_ass"); }
		}

		[DisplayName("Verifica")]
		[Description("Verifica sigma<=fmt tau<=fvd")]
		[Category(catCalcoloAssito)]
		public string Verifica_ass
		{
			get { return getVarS("Verifica_ass"); }
		}
		#endregion
	}
}
