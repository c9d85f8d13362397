/*
 * Models one piece of a vertical profile along a main element: a stretch from chainage ProgIni to
 * ProgEnd that starts at height QuotaIni with a percent slope. A 'Livelletta' rises linearly, and
 * a 'Raccordo' follows a parabola set by Raggio. Values live in the base object's variable store
 * through getVar/setVar. Lunghezza, Dislivello and QuotaEnd are derived and rewritten only by
 * recalc and add, in that order. getCommands builds titled commands that ExecuteAction finds again
 * by title. Those actions shift, re-slope, split or join elements, and then redraw the profile.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Drawing.Design;

namespace selbeZa
{
	public class zenlelixElementoTracciatoAltimetrico : zenlelixObject
	{
		/// <summary>
		/// The letter prefixes make the property grid, which sorts categories alphabetically, list
		/// them in A, G, P order.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catGeometria = "G) Geometria";
		private const string catProgetto = "P) Progetto";

		/// <summary>
		/// Holds the link name of the main element this profile piece belongs to; find supplies the
		/// value for this property name, and getElemento resolves it back through
		/// component.getElementoByLinkName.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Elemento principale a cui si riferisce l'elemento tracciato")]
		[Category(catGenerale)]
		public string Elemento
		{
			get { return getVarS("Elemento"); }
			set { setVar("Elemento", value); }
		}
		/// <summary>
		/// Edited through a drop-down fed by objStringConverter; the getter passes
		/// _ListofElementiTracciato[0] ('Livelletta') to getCheckString as the fallback value.
		/// </summary>
		[DisplayName("Tipo di elemento")]
		[Description("Tipo di elemento del tracciato")]
		[Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
		{
			get { return getCheckString("Tipo", _ListofElementiTracciato[0]); }
			set { setVar("Tipo", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Progressiva iniziale")]
		[Description("Progressiva iniziale dell'elemento altimetrico")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ProgIni
		{
			get { return getVarD("ProgIni"); }
			set { setVar("ProgIni", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Progressiva finale")]
		[Description("Progressiva finale dell'elemento altimetrico")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ProgEnd
		{
			get { return getVarD("ProgEnd"); }
			set { setVar("ProgEnd", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Quota iniziale")]
		[Description("Quota iniziale dell'elemento altimetrico")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double QuotaIni
		{
			get { return getVarD("QuotaIni"); }
			set { setVar("QuotaIni", value); }
		}
		/// <summary>
		/// Stored as a percentage, so every formula divides it by 100; 'Aumenta pendenza' and
		/// 'Diminuisci pendenza' change it by 0.1 percentage points.
		/// </summary>
		[DisplayName("Pendenza")]
		[Description("Pendenza %")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pendenza
		{
			get { return getVarD("Pendenza"); }
			set { setVar("Pendenza", value); }
		}
		[DisplayName("Pendenza trasversale")]
		[Description("Pendenza trasversale [%] dell'elemento rettifilo o curva")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PendenzaT
		{
			get { return getVarD("PendenzaT"); }
		}
		/// <summary>
		/// Lunghezza, Dislivello and QuotaEnd have no setters; recalc and add write them with
		/// setVar, so they stay consistent only if the inputs go through those methods.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza dell'elemento altimetrico")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Lunghezza
		{
			get { return getVarD("Lunghezza"); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Dislivello")]
		[Description("Dislivello dell'elemento altimetrico")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Dislivello
		{
			get { return getVarD("Dislivello"); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Quota finale")]
		[Description("Quota finale dell'elemento altimetrico")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double QuotaEnd
		{
			get { return getVarD("QuotaEnd"); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Raggio di curvatura")]
		[Description("Raggio di curvatura dell'elemento altimetrico")]
		[Category(catProgetto)]
		public double Raggio
		{
			get { return getVarD("Raggio"); }
			set { setVar("Raggio", value); }
		}
		/// <summary>
		/// These geometry values and Rettifilo are hidden from the property grid by
		/// Browsable(false) and are read-only; nothing in this class writes them.
		/// </summary>
		[Browsable(false)]
		[Category(catProgetto)]
		public double xC
		{
			get { return getVarD("xC"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public double yC
		{
			get { return getVarD("yC"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public double alfaC
		{
			get { return getVarD("alfaC"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public double xT1
		{
			get { return getVarD("xT1"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public double yT1
		{
			get { return getVarD("yT1"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public double xT2
		{
			get { return getVarD("xT2"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public double yT2
		{
			get { return getVarD("yT2"); }
		}
		[Browsable(false)]
		[Category(catProgetto)]
		public int Rettifilo
		{
			get { return getVarI("Rettifilo"); }
		}
		//
		//	Construttori
		//
		public zenlelixElementoTracciatoAltimetrico(zenlelixComponent component) : base(component) 
		{
		}
		public zenlelixElementoTracciatoAltimetrico(zenlelixComponent component, int index) : base(component, index) 
		{
		}
		/// <summary>
		/// Only this overload can run init at construction, and only when bInit is true; the other
		/// two leave initialisation to the caller.
		/// </summary>
		public zenlelixElementoTracciatoAltimetrico(zenlelixComponent component, int index, bool bInit) : base(component, index) 
		{
			if (bInit) init();
		}
		//
		// init
		//
		public override void init()
		{
			base.init();
		}
		//
		// setDefault
		//
		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "ElementoTracciatoAltimetrico";
		}
		public override string objectListName()
		{
			return "ElementiTracciatoAltimetrico";
		}
		/// <summary>
		/// The same number is passed to component.getObjects in getQuotaProgetto and the static
		/// getElemento, so those lookups find objects of this class.
		/// </summary>
		public override int zenlelixType()
		{
			return (247);
		}
		public override int getIcon(int mode)
		{
			return 1082;
		}
		/// <summary>
		/// Every check mode reports success for this object.
		/// </summary>
		public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}
		//
		// getElementoType
		//
		public static int getElementoType(zenlelixComponent component)
		{
			// Chooses the object type of the main element from the runtime class name of the
			// component: 192 or 127 for the two named classes, 0 for any other. find, getElemento
			// and draw use the result.
			if (component.GetType().Name.Equals("zenlelixRoadNet")) return 192;
			if (component.GetType().Name.Equals("zenlelixDefNet")) return 127;
			return 0;
		}
		#region public static string[] _ListofElementiTracciato = new string[] { "Livelletta", "Raccordo" };
		/// <summary>
		/// Order matters: entry 0 is the default Tipo, and getTooltip and getInfo compare Tipo with
		/// entries 0 and 1 by index.
		/// </summary>
		public static string[] _ListofElementiTracciato = new string[] {
			"Livelletta", 
			"Raccordo"
		};
		#endregion
		//
		// getTooltip
		//
		public override string getTooltip(zenlelixDrawMode mode)
		{
			string lpc = "";
			// Tipo is compared case-insensitively, so 'RACCORDO' still gets the 'Curva' label; any
			// other Tipo leaves the first line empty. L is taken from the chainages and not from
			// the stored Lunghezza.
			if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()) == true) lpc += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni);
			else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()) == true) lpc += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni);

			// Only drawing mode 2 appends a second line with start height and slope.
			if (mode.drawmode == 2) lpc += "\nQuota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza) + "%";
			return lpc;
		}
		//
		// find
		//
		public override string find(object sender, string varname, string value)
		{
			// For the Elemento property this opens a list selector limited to
			// getElementoType(component) and returns the chosen element's link name, or an empty
			// string when nothing is chosen. Other properties keep the value they already had.
			if (varname.Equals("Elemento"))
			{
				zenlelixEMTrasporto lpRoadTrasporto = (zenlelixEMTrasporto)zenlelixActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", getElementoType(component), "", true);
				if (object.Equals(lpRoadTrasporto, null) == false) return lpRoadTrasporto.getLinkName();
				return "";
			}
			return value;
		}
		//
		// recalc
		//
		public override bool recalc(string name)
		{
			// Rebuilds the derived values when an input changes. Example: ProgIni 100, ProgEnd
			// 300, QuotaIni 50 and Pendenza 2 give Lunghezza 200, Dislivello 200·2/100 = 4 and
			// QuotaEnd 54. A change of chainage must also refresh Lunghezza first, because
			// calcDislivello reads it.
			if (ExtStrings.existsString(name, "QuotaIni;Pendenza;Lunghezza") == true)
			{
				setVar("Dislivello", calcDislivello());
				// QuotaEnd reads Dislivello back through its getter, so it must follow the setVar
				// just above.
				setVar("QuotaEnd", QuotaIni + Dislivello);
				refresh();
			}
			else if (ExtStrings.existsString(name, "ProgIni;ProgEnd") == true)
			{
				setVar("Lunghezza", ProgEnd - ProgIni);
				setVar("Dislivello", calcDislivello());
				setVar("QuotaEnd", QuotaIni + Dislivello);
				refresh();
			}

			// The base class gets the name in every case, whether or not a branch above ran.
			return base.recalc(name);
		}
		//
		// getHideProperties
		//
		public override string[] getHideProperties()
		{
			List<string> lpc = new List<string>(base.getHideProperties());
			// Raggio has no meaning for a straight slope, so it is hidden when Tipo is
			// 'livelletta' in any letter case.
			if (Tipo.ToLower() == "livelletta") lpc.Add("Raggio");

			return lpc.ToArray();
		}
		public double calcDislivello()
		{
			// Here Tipo must match exactly, with case, and any other text yields 0. Example
			// Livelletta: Lunghezza 200, Pendenza 2 gives 4. Example Raccordo: Pendenza 2, Raggio
			// 5000, Lunghezza 100 give p1 = 0.02 and p2 = 0.0001, so the result is 0.02·100 −
			// 0.0001·100² = 2 − 1 = 1.
			if (Tipo == "Livelletta") return Lunghezza * Pendenza / 100;
			else if (Tipo == "Raccordo")
			{
				double p1 = Pendenza / 100;
				// The parabola term is 1/(2R); with Raggio 0 the division gives infinity in double
				// arithmetic, so the result is not a finite number.
				double p2 = 1 / (2 * Raggio);

				double Q = QuotaIni + p1 * Lunghezza - p2 * Lunghezza * Lunghezza;
				return Q - QuotaIni;
			}
			return 0;
		}
		////////////////////////////////////////////////////////////////////////////////
		// Funzioni comuni
		////////////////////////////////////////////////////////////////////////////////
		public string getInfo(int row)
		{
			string s = "";
			// Row 1 gives the long label, row −1 the same with 'Liv', and row 2 the start height
			// and slope; any other row, or a Tipo not in the list, returns an empty string.
			// Lengths and slopes are printed with 2 decimals.
			if (row == 1)
			{
				if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()) == true) s += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2) + " P=" + ExtConvert.ToString(Pendenza, 2) + "% D=" + ExtConvert.ToString(Dislivello, 2);
				else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()) == true) s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2);
			}
			else if (row == -1)
			{
				if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()) == true) s += "Liv L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2) + " P=" + ExtConvert.ToString(Pendenza, 2) + "% D=" + ExtConvert.ToString(Dislivello, 2);
				else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()) == true) s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2);
			}
			else if (row == 2)
			{
				s += "Quota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza, 2) + "%";
			}
			return s;
		}
		//////////////////////////////////////////////////////////////////////////////////////
		//
		// getQuotaProgetto
		//
		public static double getQuotaProgetto(zenlelixComponent component, string Elemento, double prog)
		{
			double Q = 0;
			// Walks the pieces of type 247 linked to the given element in the order getObjects
			// returns them. It returns the height of the first piece that contains prog, worked
			// out along that piece's straight slope. Example: ProgIni 100, QuotaIni 50, Pendenza 2
			// at prog 150 gives 51. When no piece contains prog, the result is 0.
			zenlelixObject[] lpObjects = component.getObjects(247, "Elemento", Elemento);
			if (lpObjects != null && lpObjects.Length > 0)
			{
				foreach (zenlelixObject lpObject in lpObjects)
				{
					zenlelixElementoTracciatoAltimetrico lpElementoTracciatoAltimetrico = (zenlelixElementoTracciatoAltimetrico)lpObject;
					// Both ends are inclusive, so at a chainage shared by two pieces the one
					// listed first wins.
					if (prog >= lpElementoTracciatoAltimetrico.ProgIni && prog <= lpElementoTracciatoAltimetrico.ProgEnd) return lpElementoTracciatoAltimetrico.QuotaIni + (prog - lpElementoTracciatoAltimetrico.ProgIni) * lpElementoTracciatoAltimetrico.Pendenza / 100;
				}
			}

			return Q;
		}
		//
		// getElemento
		//
		public static zenlelixElementoTracciatoAltimetrico getElemento(zenlelixComponent component, string Elemento, double prog)
		{
			// Same search as getQuotaProgetto, with the same inclusive bounds and first-match
			// rule, but it returns the piece itself or null.
			zenlelixObject[] lpObjects = component.getObjects(247, "Elemento", Elemento);
			if (lpObjects != null && lpObjects.Length > 0)
			{
				foreach (zenlelixObject lpObject in lpObjects)
				{
					zenlelixElementoTracciatoAltimetrico lpElementoTracciatoAltimetrico = (zenlelixElementoTracciatoAltimetrico)lpObject;
					if (prog >= lpElementoTracciatoAltimetrico.ProgIni && prog <= lpElementoTracciatoAltimetrico.ProgEnd) return lpElementoTracciatoAltimetrico;
				}
			}

			return null;
		}
		//
		// getRmin
		//
		public double getRmin(int liv)
		{
			// Returns 40 whatever liv is.
			return 40;
		}
		//
		// getVp
		//
		public double getVp()
		{
			// Fixed value; inserisci_raccordo passes it to the Strade formulas for sight distance
			// and curve length.
			return 80;
		}

		//
		// getRete
		//
		public zenlelixReteStradale getRete()
		{
			// Takes object 1 of type 3183 from the component and casts it; inserisci_sezione reads
			// section width and point count from it.
			return (zenlelixReteStradale)component.getObject(3183, 1);
		}
		//
		// getElemento
		//
		public zenlelixEMTrasporto getElemento()
		{
			// Resolves the Elemento link name to the main element, searching only
			// getElementoType(component).
			return (zenlelixEMTrasporto)component.getElementoByLinkName(new int[] { getElementoType(component) }, Elemento);
		}

		//
		// getCommands
		//
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			// Starts from the base commands so inherited entries stay; a null from the base
			// becomes an empty dictionary.
			Dictionary<string, zenlelixActionCommand> lpCommands = base.getCommands();
			if (object.Equals(lpCommands, null) == true) lpCommands = new Dictionary<string, zenlelixActionCommand>();
			//
			// Proprietà
			//
			zenlelixActionCommand lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.cmd = 6;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Proprietà";
			lpZenlelixCommand.icon = 14;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.bDataListView = true;
			// Commands are keyed by title, and Dictionary.Add throws if the key already exists, so
			// no base command may share one of these titles.
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Aggiorna
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.cmd = 17;
			lpZenlelixCommand.cmd_cad = (int)ZenlelixSpeckleCmdType.UpdateObject;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Aggiorna";
			lpZenlelixCommand.icon = 1087;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.bDataEditView = true;
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Sposta su
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			// Custom command numbers come from the dictionary size at the moment each command is
			// built, so they depend on how many commands the base adds and on this order. With an
			// empty base, 'Sposta su' gets 3, 'Sposta giù' 4 and so on.
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.icon = 169;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Sposta su";
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Sposta giù
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.icon = 170;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Sposta giù";
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Allinea al precedente
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.icon = 1208;
			lpZenlelixCommand.title = "Allinea al precedente";
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Aumenta pendenza
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.icon = 1079;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Aumenta pendenza";
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Diminuisci pendenza
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.icon = 1215;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Diminuisci pendenza";
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Divide from graphic
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.cmd = 17;
			lpZenlelixCommand.cmd_cad = (int)ZenlelixSpeckleCmdType.DivideItem;
			// This command keeps cmd 17 with a CAD sub-command and carries its sequence number in
			// action instead of cmd.
			lpZenlelixCommand.action = lpCommands.Count + 1;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Dividi da grafico";
			lpZenlelixCommand.icon = 443;
			lpZenlelixCommand.bCADView = true;
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Divide
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bDataListView = true;
			lpZenlelixCommand.icon = 443;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Dividi";
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Inserisce raccordo
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.bSend2obj = true;
			lpZenlelixCommand.cmd = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.icon = 1307;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Inserisci raccordo";
			lpZenlelixCommand.bDataListView = true;
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);
			//
			// Inserisci nuova sezione
			//
			lpZenlelixCommand = new zenlelixActionCommand(this.component, this);
			lpZenlelixCommand.cmd = 17;
			lpZenlelixCommand.cmd_cad = (int)ZenlelixSpeckleCmdType.InsertSection;
			lpZenlelixCommand.action = lpCommands.Count + 1;
			lpZenlelixCommand.bRefreshView = false;
			lpZenlelixCommand.bCADView = true;
			lpZenlelixCommand.icon = 287;
			lpZenlelixCommand.ot_type = zenlelixType();
			lpZenlelixCommand.objID = ID;
			lpZenlelixCommand.title = "Inserisci nuova sezione";
			lpZenlelixCommand.bDataListView = true;
			lpCommands.Add(lpZenlelixCommand.title, lpZenlelixCommand);

			return lpCommands;
		}
		//
		// ExecuteAction
		//
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The dictionary is rebuilt on each call and the action number is mapped back to a
			// title; each branch below tests one title, and any other title falls through to the
			// base class.
			string key = component.getCommandKey(getCommands(), action);
			#region "Sposta su"
			if (key.Equals("Sposta su") == true)
			{
				// The shift step comes from the main object's deltaZ variable. Only QuotaIni moves
				// and recalc shifts QuotaEnd with it, so the piece keeps its slope. sender must be
				// an IEdsCADView, because the cast throws otherwise.
				double DeltaZ = component.getMainObject().getVarD("deltaZ");
				IEdsCADView cadView = (IEdsCADView)sender;
				zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
				QuotaIni += DeltaZ;
				recalc("QuotaIni");
				// In mode 2 only this piece is redrawn; in mode 3 the object the view is drawing
				// is redrawn when there is one.
				if (mode.drawmode == 2) redraw(mode);
				else if (mode.drawmode == 3)
				{
					zenlelixObject lpObjectDraw = (zenlelixObject)cadView.getObjectDraw();
					if (lpObjectDraw != null)
					{
						lpObjectDraw.redraw(mode);
					}
				}
				return true;
			}
			#endregion
			#region "Sposta giù"
			else if (key.Equals("Sposta giù") == true)
			{
				double DeltaZ = component.getMainObject().getVarD("deltaZ");
				IEdsCADView cadView = (IEdsCADView)sender;
				zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
				QuotaIni += -DeltaZ;
				recalc("QuotaIni");
				if (mode.drawmode == 2) redraw(mode);
				else if (mode.drawmode == 3)
				{
					zenlelixObject lpObjectDraw = (zenlelixObject)cadView.getObjectDraw();
					if (lpObjectDraw != null)
					{
						lpObjectDraw.redraw(mode);
					}
				}
				return true;
			}
			#endregion
			#region "Allinea al precedente"
			else if (key.Equals("Allinea al precedente") == true)
			{
				zenlelixEMTrasporto lpEMTrasporto = getElemento();
				if (lpEMTrasporto != null)
				{
					// Copies the previous piece's QuotaEnd into QuotaIni so the two join without a
					// step; if there is no previous piece, nothing changes except the redraw.
					zenlelixElementoTracciatoAltimetrico lpElementoTracciatoAltimetrico = lpEMTrasporto.getPreviousElementoTracciatoAltimetrico(this);
					if (lpElementoTracciatoAltimetrico != null)
					{
						QuotaIni = lpElementoTracciatoAltimetrico.QuotaEnd;
						recalc("QuotaIni");
					}
					// Any exception from the cast or the redraw is swallowed, so the command still
					// returns true.
					try { redraw(((IEdsCADView)sender).getZenlelixDrawMode()); }
					catch { }
				}
				return true;
			}
			#endregion
			#region "Aumenta pendenza"
			else if (key.Equals("Aumenta pendenza") == true)
			{
				// Example: 2.0 % becomes 2.1 %; recalc then updates Dislivello and QuotaEnd before
				// the redraw.
				Pendenza += 0.1;
				recalc("Pendenza");
				redraw(((IEdsCADView)sender).getZenlelixDrawMode());
				return true;
			}
			#endregion
			#region "Diminuisci pendenza"
			else if (key.Equals("Diminuisci pendenza") == true)
			{
				Pendenza -= 0.1;
				recalc("Pendenza");
				redraw(((IEdsCADView)sender).getZenlelixDrawMode());
				return true;
			}
			#endregion
			#region "Dividi da grafico"
			else if (key.Equals("Dividi da grafico") == true)
			{
				// param3 carries the clicked point as text. The split runs only when the drawn
				// object reports type 5026. There, the profile's invPrfX turns the x coordinate
				// into a chainage.
				point3D pt = new point3D(param3);
				IEdsCADView cadView = (IEdsCADView)sender;
				zenlelixObject lpObjectDraw = (zenlelixObject)cadView.getObjectDraw();
				if (lpObjectDraw.zenlelixType() == 5026)
				{
					zenlelixProfilo lpProfilo = lpObjectDraw as zenlelixProfilo;
					double prog = lpProfilo.invPrfX(pt.x);
					zenlelixElementoTracciatoAltimetrico lpEla = dividi(prog);
					if (lpEla != null)
					{
						redraw(cadView.getZenlelixDrawMode());
						lpEla.draw(cadView.getZenlelixDrawMode());
					}
				}
				return true;
			}
			#endregion
			#region "Dividi"
			else if (key.Equals("Dividi") == true)
			{
				// The proposed value is half the length, and the prompt shows the range
				// [ProgIni;ProgEnd]. An empty answer cancels; otherwise dividi receives the
				// entered chainage and does nothing unless it is strictly inside the range.
				string value = ExtConvert.ToString((ProgEnd - ProgIni) / 2);
				value = zenlelixActionCommand.getInputNumber(component, this, "Progressiva", "[" + ExtConvert.ToString(ProgIni) + ";" + ExtConvert.ToString(ProgEnd) + "]", value, 300);
				if (value.Equals("") == false) dividi(ExtConvert.ToDouble(value));
				return true;
			}
			#endregion
			#region "Inserisce raccordo"
			else if (key.Equals("Inserisci raccordo") == true)
			{
				IEdsCADView cadView = (IEdsCADView)sender;
				inserisci_raccordo(cadView);
				return true;
			}
			#endregion
			#region "Inserisci nuova sezione"
			else if (key.Equals("Inserisci nuova sezione") == true)
			{
				IEdsCADView cadView = (IEdsCADView)sender;
				point3D pt = new point3D(param3);

				inserisci_sezione(cadView, pt);
				return true;
			}
			#endregion

			// Titles not handled here, including those of inherited commands, go to the base
			// class.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
		{
			// In drawing mode 3 these four commands are greyed out; everything else, and every
			// command in other modes, stays enabled.
			if (mode.drawmode == 3)
			{
				if (title.Equals("Allinea al precedente") == true) return false;
				if (title.Equals("Dividi da grafico") == true) return false;
				if (title.Equals("Inserisci raccordo") == true) return false;
				if (title.Equals("Inserisci nuova sezione") == true) return false;
			}

			return true;
		}

		//
		// add
		//
		static public zenlelixElementoTracciatoAltimetrico add(zenlelixComponent component, string Elemento, string Tipo, double ProgIni, double ProgEnd, double QuotaIni, double Pendenza, double Raggio)
		{
			zenlelixElementoTracciatoAltimetrico lpElementoTracciatoAltimetrico = new zenlelixElementoTracciatoAltimetrico(component);
			// The data row must exist before setDefault and the setters write into it. Inputs are
			// set first, then the derived values in the same order recalc uses, and only then is
			// the object registered with the component.
			lpElementoTracciatoAltimetrico.createDataRow();
			lpElementoTracciatoAltimetrico.setDefault();
			lpElementoTracciatoAltimetrico.Elemento = Elemento;
			lpElementoTracciatoAltimetrico.Tipo = Tipo;
			lpElementoTracciatoAltimetrico.ProgIni = ProgIni;
			lpElementoTracciatoAltimetrico.ProgEnd = ProgEnd;
			lpElementoTracciatoAltimetrico.QuotaIni = QuotaIni;
			lpElementoTracciatoAltimetrico.Pendenza = Pendenza;
			lpElementoTracciatoAltimetrico.Raggio = Raggio;
			lpElementoTracciatoAltimetrico.setVar("Lunghezza", ProgEnd - ProgIni);
			lpElementoTracciatoAltimetrico.setVar("Dislivello", lpElementoTracciatoAltimetrico.calcDislivello());
			lpElementoTracciatoAltimetrico.setVar("QuotaEnd", QuotaIni + lpElementoTracciatoAltimetrico.Dislivello);
			component.addNewObject(lpElementoTracciatoAltimetrico);
			return lpElementoTracciatoAltimetrico;
		}
		//
		// dividi
		//
		public zenlelixElementoTracciatoAltimetrico dividi(double prog)
		{
			// Strict bounds: a chainage equal to either end, or outside the piece, returns null
			// and leaves everything unchanged.
			if(prog > ProgIni && prog < ProgEnd)
			{
				// The new piece covers prog to the old end and starts at the height of the
				// straight slope at prog. Example: ProgIni 100, ProgEnd 300, QuotaIni 50, Pendenza
				// 2 and prog 180 create 180–300 starting at 51.6, and this piece becomes 100–180
				// with Lunghezza 80.
				zenlelixElementoTracciatoAltimetrico lpElementoAltimetrico = add(component, Elemento, Tipo, prog, ProgEnd, QuotaIni + (prog - ProgIni) * Pendenza / 100, Pendenza, Raggio);
				if (lpElementoAltimetrico != null)
				{
					ProgEnd = prog;
					setVar("Lunghezza", ProgEnd - ProgIni);
					return lpElementoAltimetrico;
				}
			}
			return null;
		}

		//////////////////////////////////////////////////////////////////////////////////////
		// 
		// ACTION METHODS
		//
		//////////////////////////////////////////////////////////////////////////////////////
		//
		// inserisci_raccordo
		//
		public void inserisci_raccordo(IEdsCADView cadView)
		{
			// The sight distance comes from the fixed speed of getVp and this piece's slope; it is
			// used only to size the radius further down.
			double DA = Strade.getDa(getVp(), Pendenza);
			//
			// Recupera l'elemento principale
			//
			zenlelixEMTrasporto lpEMTrasporto = getElemento();
			if (lpEMTrasporto == null)
			{
				zenlelixActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
				return;
			}
			// 
			// Recupera la livelletta successiva
			//
			zenlelixElementoTracciatoAltimetrico lpElementoTracciatoAltimetrico = lpEMTrasporto.getNextElementoTracciatoAltimetrico(this);
			// A curve can only go between this piece and a following piece of Tipo exactly
			// 'Livelletta'; otherwise the user gets a message and nothing changes.
			if (lpElementoTracciatoAltimetrico == null || lpElementoTracciatoAltimetrico.Tipo.Equals("Livelletta") == false)
			{
				zenlelixActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
				return;
			}
			// The suggested curve length uses both slopes as fractions and the speed, rounded to 2
			// decimals. It must be non-zero and shorter than both pieces, because half of it is
			// cut from each one.
			double L = System.Math.Round(Strade.getLraccordo(Pendenza / 100, lpElementoTracciatoAltimetrico.Pendenza / 100, getVp()), 2);
			if (L == 0 || L >= Lunghezza || L >= lpElementoTracciatoAltimetrico.Lunghezza)
			{
				// When the formula fails that test, the user is asked for a length, with half the
				// shorter piece as the default; an empty answer keeps the formula value, which the
				// check below then rejects.
				string value = ExtConvert.ToString(System.Math.Min(Lunghezza, lpElementoTracciatoAltimetrico.Lunghezza) / 2);
				value = zenlelixActionCommand.getInputNumber(component, this, "Lunghezza", "", value, 300);
				if (value.Equals("") == false) L = ExtConvert.ToDouble(value);
			}
			if (L == 0 || L >= Lunghezza || L >= lpElementoTracciatoAltimetrico.Lunghezza)
			{
				zenlelixActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
				return;
			}
			double R = 0;
			// Strade.isDosso picks the crest or sag formula from the two slopes; the slope
			// difference is passed in percent and the radius is rounded to a whole number.
			if (Strade.isDosso(Pendenza, lpElementoTracciatoAltimetrico.Pendenza) == true) R = System.Math.Round(Strade.calcRvDosso(Pendenza - lpElementoTracciatoAltimetrico.Pendenza, L, DA));
			else R = System.Math.Round(Strade.calcRvSacca(Pendenza - lpElementoTracciatoAltimetrico.Pendenza, L, DA));
			
			string value1 = zenlelixActionCommand.getInputNumber(component, this, "Raggio del raccordo" , "", R.ToString(), 250);
			// The user can change the radius; an empty answer or a value of zero or less cancels
			// before any piece is modified.
			if (value1 == "") return;
			R = ExtConvert.ToDouble(value1);
            if (R <= 0) return;
            //
			// Inserisce il raccordo
			//
            ProgEnd -= System.Math.Round(L / 2, 2);
			// recalc must run before QuotaEnd is read below, so the curve starts at the height of
			// the shortened end.
			recalc("ProgEnd");
			lpElementoTracciatoAltimetrico.ProgIni += System.Math.Round(L / 2, 2);
			lpElementoTracciatoAltimetrico.recalc("ProgIni");
			// The curve starts at this piece's new end and height with this piece's slope, ends at
			// the next piece's new start, and uses the confirmed radius.
			zenlelixElementoTracciatoAltimetrico lpElementoTracciatoAltimetricoNew = add(component, Elemento, "Raccordo", System.Math.Round(ProgEnd, 2), System.Math.Round(lpElementoTracciatoAltimetrico.ProgIni, 2), System.Math.Round(QuotaEnd, 2), Pendenza, R);
			// The next piece's start height is set to the curve's end height so the profile stays
			// continuous, and recalc then moves its QuotaEnd to match.
			lpElementoTracciatoAltimetrico.setVar("QuotaIni", lpElementoTracciatoAltimetricoNew.QuotaEnd);
			lpElementoTracciatoAltimetrico.recalc("QuotaIni");
			if (cadView != null) lpEMTrasporto.redraw(cadView.getZenlelixDrawMode());
			return;
		}
		//
		// inserisci_sezione
		//
		public void inserisci_sezione(IEdsCADView cadView, point3D pt)
		{
			//
			// Recupera il profilo
			//
			zenlelixProfilo lpProfilo = cadView.getObjectDraw() as zenlelixProfilo;
			//
			// Recupera la rete stradale
			//
			zenlelixReteStradale lpRete = getRete();
			//
			// Recupera l'elemento principale
			//
			zenlelixEMTrasporto lpEMTrasporto = getElemento();
			// The clicked x becomes a chainage on the drawn profile. A section is added only when
			// the main element resolves and has a plan element at that chainage. It takes its
			// width and point count from the road network and its type and link from the main
			// element.
			if (lpEMTrasporto != null)
			{
				double prog = lpProfilo.invPrfX(pt.x);
				zenlelixElementoTracciato lpElementoTracciato = lpEMTrasporto.getElementoTracciatoByProg(prog);
				if (lpElementoTracciato != null)
				{
					zenlelixSezioneTracciato lpSezioneTracciato = zenlelixSezioneTracciato.add(component, lpEMTrasporto.Nome, lpElementoTracciato.getLink(), prog, lpRete.LargSezione, lpRete.NPuntiSezione, lpEMTrasporto.getSezioneTipo(), lpEMTrasporto.getLink());
					if (lpSezioneTracciato != null)
					{
						lpSezioneTracciato.updateAltimetria();
						lpProfilo.redraw(cadView.getZenlelixDrawMode());
					}
				}
			}
        }

		public override void draw(zenlelixDrawMode mode)
		{
			// Draws into its own layer. changeLayer returns the previous layer, which is restored
			// at the end, so later drawing keeps its layer.
			zenlelixObject drawObject = component.getDrawObject(mode.view);
			IEdsCADView cadview = mode.cadView();
			string layerName = getLayerName(mode);
			mode.view.addLayer(layerName, zenlelixColor.foreground, 0, true);
			string oldLayerName = mode.view.changeLayer(layerName);
			zenlelixEMTrasporto lpEMTrasporto = (zenlelixEMTrasporto)component.getElementoByLinkName(new int[] { getElementoType(component) }, Elemento);

			//
			// Disegna
			//
			if (mode.drawmode == 0)
			{
				// not needed
			}
			else if (mode.drawmode == 2)
			{
				zenlelixRifInfo lpRifInfo = drawObject.getChildRif(lpEMTrasporto);
				// set options
				zenlelixProfilo.ViewOption options = (zenlelixProfilo.ViewOption)mode.viewObjectOptions;

				// points
				List<point3D> lpP = new List<point3D>();
				// Samples ten points at dx = 0 to 0.9·Lunghezza. Example: Lunghezza 200 gives dp
				// 20 and points at 0, 20 … 180; a Raccordo uses the parabola, and any other Tipo
				// uses the straight slope.
				double t = 10;
				double dp = Lunghezza / t;
				double p1 = Pendenza / 100;
				double p2 = 1 / (2 * Raggio);
				for(int j = 1; j <= t; j++)
				{
					double dx = (j - 1) * dp;
					double x = ProgIni + dx;
					double y = QuotaIni + Pendenza / 100 * dx;
					if(Tipo.Equals("Raccordo")) y = QuotaIni + p1 * dx - p2 * dx * dx;

					// Chainage is scaled by sc and height by sc2, then offset by the reference
					// point of the main element inside the drawing.
					lpP.Add(new point3D(lpRifInfo.x + x * lpRifInfo.sc, lpRifInfo.y + y * lpRifInfo.sc2));
				}
				// For any positive length 9·dp is below Lunghezza, so the true end point is added,
				// giving 11 points. With Lunghezza 0 no point is added and the ten sampled points
				// coincide.
				if((t - 1) * dp < Lunghezza)
				{
					if(Tipo.Equals("Raccordo") == false) lpP.Add(new point3D(lpRifInfo.x + (ProgIni + Lunghezza) * lpRifInfo.sc, lpRifInfo.y + (QuotaIni + Pendenza / 100 * Lunghezza) * lpRifInfo.sc2));
					else lpP.Add(new point3D(lpRifInfo.x + (ProgIni + Lunghezza) * lpRifInfo.sc, lpRifInfo.y + (QuotaIni + p1 * Lunghezza - p2 * Lunghezza * Lunghezza) * lpRifInfo.sc2));
				}
				// draw profilo
				if(options.bAsseProgetto == true)
				{
					zenlelixColor bak_color = cadview.getColor();
					string tooltip = getTooltip(mode);
					cadview.setTooltip(tooltip);
					cadview.setLink(zenlelixType(), ID);
					if (options != null)
					{
						cadview.setColor(options.colAP);
						cadview.setPenStyle(options.psAP);
					}

					// The polyline carries this piece's tooltip and a link to its type and ID, so
					// picks in the view lead back to this object.
					cadview.polyline3DStart(zenlelixColor.foreground, "VUOTO", lpP.Count);
					foreach (point3D lpPoint in lpP) cadview.polyline3DAdd(lpPoint.x, lpPoint.y, lpPoint.z);
					cadview.polyline3DEnd(false);

					// The earlier colour comes back, but the pen is reset to solid rather than to
					// its earlier style.
					cadview.setColor(bak_color);
					cadview.setPenStyle(PenStyle.solid);
				}
			}
			//
			// ripristina layer
			//
			mode.view.changeLayer(oldLayerName);
		}

        /// <summary>
        /// Turns Tipo into a closed drop-down. The values are exclusive, so only the listed types
        /// can be chosen in the grid.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only the Tipo property gets the list; any other property receives null.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new TypeConverter.StandardValuesCollection(_ListofElementiTracciato);
                return null;
            }
        }
	}
}
