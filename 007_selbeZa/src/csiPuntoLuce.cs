/*
 * Defines a light point element of type 504 that acts as a housing: type-534 devices whose
 * Alloggiamento equals this point's link name are listed in its tooltip and reached through its
 * Lampade command. Names must be unique on insert, and Tipo picks among three mounting kinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Xml.Linq;

namespace selbeZa
{
	// elemento predefinito
	public class csiPuntoLuce : csiFlowTerminal
	{
		public csiPuntoLuce(csiComponent component) : base(component)
		{
		}
		public csiPuntoLuce(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiPuntoLuce(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
		{
			base.init();
			// Replaces the base Tipo choices after base.init.
			_ListofTipo = new string[] { "soffitto", "parete", "faretti"};
		}
		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(csiType());

        }
        public override string objectName()
		{
			return "PuntoLuce";
		}

		public override string objectListName()
		{
			return "Punti luce";
		}

		public override int csiType()
		{
			return 504;
		}
		public override int getIcon(int mode)
		{
			return 1214;
		}

        public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiPuntoLuce obj = (csiPuntoLuce)csiObj;
		}
		public override csiCheck getCheck(checkMode mode)
		{
			// In verify mode the base check decides alone; otherwise a duplicate name on insert
			// fails, then an empty name fails.
			if (mode == checkMode.verify)
			{
				return base.getCheck(mode);
			}
            else if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
		}
		/// <summary>
		/// Usato per rendere nascoste alcune variabili nella grigliuola proprietà, nelle liste variabili ecc.
		/// </summary>
		/// <returns>Lista delle proprietà da nascondere</returns>
		public override string[] getHideProperties()
		{
			List<string> hide = new List<string>(base.getHideProperties());
			// Tipologia is hidden and Tipo taken off the hidden list, so Tipo shows even if the
			// base hides it; List.Remove drops only the first match and does nothing when absent.
			hide.AddRange(new string[] { "Tipologia" });
			hide.Remove("Tipo");
			return hide.ToArray();
		}
		public override string getTooltip(csiDrawMode mode)
		{
			// For example Nome "L1" at Z 2.5 with one housed device gives "PuntoLuce.L1 Z=2.5"
			// followed by a line holding that device's description and slot in brackets.
			string ret = objectName() + "." + Nome + " Z=" + getZ(mode.drawmode).ToString("0.##");
			// recupero la descrizione dei dispositivi collegati
			string[] disp = getDispositivi();
			if (disp.Length != 0)
			{
				foreach (string s in disp)
				{
					ret += "\r\n[" + s + "]";
				}
			}
			return ret;
		}
		/// <summary>
		/// Restituisce la CsiActionCommand modificata in base ai parametri
		/// </summary>
		/// <param name="ac">CsiActionCommand da modificare</param>
		/// <returns></returns>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0)
			{
				/// addObject
				ac.columns = "Nome;Piano;Tipo;Stile";
			}
			return ac;
		}
		/// <summary>
		/// Restituisce il dizionario con le coppie titolo-commandcmd di tutti i comandi dell'elemento
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac;
				// disponibile sempre con punto luce 
				ac = new csiActionCommand(component, this);
				// Command 110 targets type 534 with text "Alloggiamento" and is added to the base
				// commands under the title "Lampade".
				ac.cmd = 110;
				ac.ot_type = 534;
				ac.text = "Alloggiamento";
				ac.title = "Lampade";
				ac.icon = 1214;
				ac.bCADView = true;
				ac.bDataListView = true;
				ac.bDataEditView = true;
				commands.Add(ac.title,ac);
			return commands;
		}
		public override bool isEnabledCommand(string title, csiDrawMode mode)
		{
			// Every command is enabled, whatever the title and mode.
			bool ret = true;
			return ret;
		}

		public string[] getDispositivi()
		{
			List<string> ret = new List<string>();
			// Devices whose tipologia cannot be resolved are left out; each entry is the tipologia
			// description, "->" and the device's Posizione.
			csiObject[] obji = component.getObjects(534, "Alloggiamento", getLinkName());
			if (obji != null && obji.Length != 0)
			{
				foreach (csiObject o in obji)
				{
					// prendo la tipologia per indicare il tipo di dispositivo
					csiTipologia tip = component.getTipologia(o.getVarS("Tipologia"),true);
					if(tip!=null)
					{
						ret.Add(tip.Descrizione + "->" + o.getVarS("Posizione"));
					}
				}
			}
			return ret.ToArray();
		}
	}

}
