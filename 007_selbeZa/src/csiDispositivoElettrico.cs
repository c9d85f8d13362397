/*
 * Defines an electrical device element of type 534 that sits in a housing named by its
 * Alloggiamento link and is created either through the property grid or through quick-add
 * commands. getCommands builds the quick-add titles, ExecuteAction matches the chosen title by
 * substring and calls the static add once per requested quantity, and add fills a fresh data row,
 * applies defaults, then sets housing, tipologia, category and a slot number before registering
 * the object with the component. Pmax and Imax come from the linked tipologia through
 * getTipologia, and getTipoDefault builds on Imax. find supplies the pickers behind the grid
 * editors for Tipologia and Alloggiamento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Linq;

namespace selbeZa
{
	// elemento predefinito
	public class csiDispositivoElettrico : csiFlowController
	{
		/// <summary>
		/// Shared category list; the converter below offers it as a drop-down, and every quick-add
		/// branch in ExecuteAction passes its entry at index 1, "Frutto-presa elettrica", to add.
		/// </summary>
		public static string[] _ListofCategoria = new string[] { "Frutto-interruttore", "Frutto-presa elettrica", "Frutto-presa TV", "Frutto-presa telefono","Frutto-segnalazione","Lampada","Quadro-interruttore","Relè","Morsetto"};

		/// <summary>
		/// Turns the string property named Categoria into a closed drop-down: Supported and
		/// Exclusive both return true, so the grid accepts only values from the list.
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

			/// <summary>
			/// Returns null for any other property name, so only Categoria gets standard values.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Provide tipologie in a drop-down list for the object.
				if (context.PropertyDescriptor.Name.Equals("Categoria"))
					return new TypeConverter.StandardValuesCollection(_ListofCategoria);
				// else case.
				return null;
			}

		}
		/// <summary>
		/// This overload never calls init, so _ListofTipo stays as the base leaves it; the index
		/// overloads call init unless bInit is false.
		/// </summary>
		public csiDispositivoElettrico(csiComponent component) : base(component)
		{
		}

		public csiDispositivoElettrico(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiDispositivoElettrico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
		{
			base.init();
			// Replaces the Tipo choices after base.init with the same nine strings held in
			// _ListofCategoria.
			_ListofTipo = new string[] { "Frutto-interruttore", "Frutto-presa elettrica", "Frutto-presa TV", "Frutto-presa telefono", "Frutto-segnalazione", "Lampada", "Quadro-interruttore", "Relè", "Morsetto" };
		}

		public override void setDefault()
		{
			base.setDefault();
			// Template values for type 534 are copied first and the next free name is assigned
			// after, so the copied Nome is overwritten.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType());
		}
		public override string objectName()
		{
			return "DispositivoElettrico";
		}

		public override string objectListName()
		{
			return "Dispositivi";
		}

		public override int csiType()
		{
			// Type code 534 is also the literal used by add, by the housing lookups in
			// csiFascioCaviElettrico and csiPuntoLuce, and by the Lampade command of csiPuntoLuce.
			return 534;
		}
		public override int getIcon(int mode)
		{
			return 1124;
		}

		public override string getLinkName()
		{
			// Link name is "Dispositivo." plus Nome, so Nome "D3" gives "Dispositivo.D3"; cables
			// store this string in Origine and Recapito, and getTooltip returns the same text.
			return "Dispositivo." + Nome;
		}
		public override string getTooltip(csiDrawMode drawmode)
		{
			return "Dispositivo." + Nome;
		}

		/// <summary>
		/// Usato per rendere nascoste alcune variabili nella grigliuola proprietà, nelle liste variabili ecc.
		/// </summary>
		/// <returns>Lista delle proprietà da nascondere</returns>
		public override string[] getHideProperties()
		{
			// Keeps everything the base hides and also hides style, floor, the three coordinates
			// and Z rotation.
			List<string> hide = new List<string>(base.getHideProperties());
			hide.AddRange(new string[] { "Stile", "Piano", "X", "Y", "Z", "rotZ" });
			return hide.ToArray();
		}
		/// <summary>
		/// Maps Tipo and Imax to a default type name: "Frutto-interruttore" gives "interruttore
		/// unipolare"; "Frutto-presa elettrica" gives "presa10" at Imax 10 and "presa16" at Imax
		/// 16; any other case, such as a socket whose Imax is 0 because no tipologia is found,
		/// gives the empty string.
		/// </summary>
		public string getTipoDefault()
		{
			string tipo = "";
			if (Tipo.Equals("Frutto-interruttore"))
				tipo = "interruttore unipolare";
			else if (Tipo.Equals("Frutto-presa elettrica"))
			{
				if (Imax == 10)
					tipo = "presa10";
				else if (Imax == 16)
					tipo = "presa16";
			}
			return tipo;
		}
		/// <summary>
		/// Restituisce la tipologia del dispositivo
		/// </summary>
		/// <returns></returns>
		public override csiTipologia getTipologia()
		{
			// Resolves the Tipologia name through the component; Pmax and Imax fall back to 0 when
			// this yields null.
			return component.getTipologia(Tipologia, true);
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException when csiObj is not a csiDispositivoElettrico;
			// nothing is copied beyond what base.copyFrom copies.
			csiDispositivoElettrico obj = (csiDispositivoElettrico)csiObj;
		}

		/// <summary>
		/// Search-button handler for the grid: each known property opens a list editor and returns
		/// the chosen name, or "" when nothing is chosen; any other varname returns value
		/// unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Tipologia"))
			{
				// dispositivi
				string categoria = "Materiali.impiantoBT.dispositivi";
				// Lamps are picked from the lampade category, every other Tipo from dispositivi.
				if (Tipo.Equals("Lampada")) categoria = "Materiali.impiantoBT.lampade";
				// tengo conto della categoria 
				csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component,this, "Seleziona tipologia", 208, "Categoria='"+categoria+ "'", true);
				if (!Object.Equals(tipologia, null))
				{
					return tipologia.Nome;
				}
				return "";
			}

			if (varname.Equals("Alloggiamento"))
			{
				// makeElements runs for types 502, 505 and 504 before the type-210 list editor
				// opens, and the selected product's Nome becomes the housing.
				component.makeElements(component, new int[] { 502, 505, 504 }, "", true);
				csiProduct product = (csiProduct)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 210, "", true);
				if (!Object.Equals(product, null))
				{
					return product.Nome;
				}
				return "";
			}
			return value;
		}

		/// <summary>
		/// Creates and registers one device. The order matters: a fresh data row is created,
		/// setDefault copies template values and the next name, the arguments then overwrite
		/// housing, tipologia and Tipo, and addNewObject runs only after the slot is chosen.
		/// </summary>
		public static csiDispositivoElettrico add(csiComponent component, string Alloggiamento, string Tipologia, string Categoria)
		{
			csiDispositivoElettrico obj = (csiDispositivoElettrico)component.getObject(534, 0);
			obj.createDataRow();
			obj.setDefault();
			// An empty housing is stored as "(non assegnato)", while the lookup below still uses
			// the empty argument.
			if (!Alloggiamento.Equals(""))
				obj.Alloggiamento=Alloggiamento;
			else
				obj.Alloggiamento="(non assegnato)";
			obj.Tipologia = Tipologia;
			obj.Tipo=Categoria;
			// attribuisco la posizione
			csiObject cp = csiObjectLink.getCsiObjectByKeyName(component, Alloggiamento);
			if (cp != null)
			{
				// Takes the first number from 1 to 10 that differs from the housing's own
				// Posizione: a housing at "1" gives the device "2", any other gives "1". When the
				// housing is not found Posizione keeps its default.
				for (int i = 1; i <= 10; i++)
				{
					if (!cp.getVarS("Posizione").Equals(i.ToString()))
					{
						obj.Posizione = i.ToString();
						// esco dal ciclo
						break;
					}
				}
			}
			component.addNewObject(obj);
			return obj;
		}
		/// <summary>
		/// Restituisce la CsiActionCommand modificata in base ai parametri
		/// </summary>
		/// <param name="ac">CsiActionCommand da modificare</param>
		/// <returns></returns>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0 the add grid shows these six columns in this order.
			if (ac.cmd == 1 && ac.mode==0)
			{
				/// addObject
				ac.columns = "Nome;Tipo;Tipologia;Alloggiamento;Posizione;Circuito";
			}
			return ac;
		}
		/// <summary>
		/// Restituisce il dizionario con le coppie titolo-commandcmd di tutti i comandi dell'elemento
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Each entry gets cmd = current count + 1, so the eleven titles are numbered 1 to 11
			// in insertion order; ExecuteAction maps an action number back to its title through
			// getCommandKey. Titles are dictionary keys, so Add throws on a repeated title.
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Presa 10A";
			ac.icon = 1269;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Presa 16A";
			ac.icon = 1270;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Schuko";
			ac.icon = 1268;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.title = "Tel. RJ11";
            ac.icon = 1279;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Int.unipolare";
			ac.icon = 1271;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Int.bipolare";
			ac.icon = 1272;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Deviatore";
			ac.icon = 1271;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Invertitore";
			ac.icon = 1271;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Antenna TV";
			ac.icon = 1273;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Lampada";
			ac.icon = 1214;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Magnetotermico";
			ac.icon = 1213;
			ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Dispatches on case-sensitive substrings of the command title; a title matching none
			// of them goes to the base implementation.
			string key = component.getCommandKey(getCommands(), action);
			if (key.Contains("10A") || key.Contains("16A") || key.Contains("shuko")|| key.Contains("RJ11") || key.Contains("interruttore")|| key.Contains("deviatore")|| key.Contains("invertitore")|| key.Contains("TV") || key.Contains("lampada")|| key.Contains("Pulsante")|| key.Contains("Relè")|| key.Contains("magnetotermico"))
			{
				// prendo l'elemento selezionato nel selettore corrente
				string parent = "";
				// The parent is the link name of the current type-502 object, or "" when none is
				// selected, which add stores as "(non assegnato)".
				csiObject ob = component.getCurrentObject2(502);
				if (ob != null) parent = ob.getLinkName();
				// Asks for a quantity with default "1"; an empty answer adds nothing yet still
				// returns true. Convert.ToInt16 runs on every loop test and throws FormatException
				// on non-numeric text; "3" adds three devices.
				string input = csiActionCommand.getInputNumber(component, this, "Quantità?", "", "1", 0);
				if (!input.Equals(""))
				{
					for (int i = 1; i <= Convert.ToInt16(input); i++)
					{
						// The first matching substring wins, so branch order decides when a title
						// contains more than one; every branch passes the same category entry and
						// differs only in the tipologia name.
						if (key.Contains("10A"))
						{
							add(component, parent, "PRE-10A", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("16A"))
						{
							add(component, parent, "PRE-16A", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("shuko"))
						{
							add(component, parent, "PRE-Shuko", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("RJ11"))
						{
							add(component, parent, "PRE-RJ11", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("interruttore"))
						{
							add(component, parent, "INT-10A", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("deviatore"))
						{
							add(component, parent, "DEV-10A", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("invertitore"))
						{
							add(component, parent, "INV-10A", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("TV"))
						{
							add(component, parent, "PRE-TV", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("lampada"))
						{
							add(component, parent, "Alo60W", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("Pulsante"))
						{
							add(component, parent, "PULS-10A", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("Relè"))
						{
							add(component, parent, "Relè", _ListofCategoria[(int)1]);
						}
						else if (key.Contains("magnetotermico"))
						{
							add(component, parent, "MGM-10A", _ListofCategoria[(int)1]);
						}
					}
				}
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#region attributi

		/// <summary>
		/// Holds the housing's link name, picked through find; csiPuntoLuce.getDispositivi and the
		/// cable code filter devices by this value.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Alloggiamento")]
		[CategoryAttribute("A) Generale")]
		public string Alloggiamento
		{
			get
			{
				return getVarS("Alloggiamento");
			}
			set
			{
				setVar("Alloggiamento", value);
			}

		}

		/// <summary>
		/// Free text; add fills it with a number from 1 to 10.
		/// </summary>
		[Description("Posizione: 1 o 2+3")]
		[CategoryAttribute("A) Generale")]
		public string Posizione
		{
			get
			{
				return getVarS("Posizione");
			}
			set
			{
				setVar("Posizione", value);
			}

		}
		[DisplayName("Potenza massima")]
		[Description("Potenza massima richiesta o erogata")]
		[CategoryAttribute("A) Generale")]
		public double Pmax
		{
			get
			{
				csiTipologia tipologia = getTipologia();
				if (tipologia != null)
				{
					// Passes the tipologia's Pmax through setVarD and returns that call's result;
					// without a tipologia it returns 0 and setVarD is not called.
					return setVarD("Pmax", tipologia.getParameter("Pmax"));
				}
				return 0;
			}
		}
		[DisplayName("Corrente massima")]
		[Description("Corrente massima richiesta o erogata")]
		[CategoryAttribute("A) Generale")]
		public double Imax
		{
			get
			{
				csiTipologia tipologia=getTipologia();
				if(tipologia != null)
				{
					// Same pattern as Pmax; getTipoDefault compares this value with 10 and 16.
					return setVarD("Imax", tipologia.getParameter("Imax"));
				}
				return 0;
			}
		}
		/// <summary>
		/// Read-only here: there is no setter, and the getter returns whatever is stored under
		/// Circuito.
		/// </summary>
		[Description("Circuito di appartenenza impostato in automatico dopo il calcolo")]
		[CategoryAttribute("A) Generale")]
		public string Circuito
		{
			get
			{
				return getVarS("Circuito");
			}
		}
		#endregion

	}

}
