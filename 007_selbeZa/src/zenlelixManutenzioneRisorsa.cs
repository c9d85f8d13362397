/*
 * A dated maintenance note about a resource, kept as the Data, Risorsa and Nota variables. The
 * static add builds a record and registers it with the component. When the Risorsa editor runs,
 * find opens a list picker over objects of type 318 and stores the chosen equipment's link name.
 * No properties are hidden, the check always passes, and list command 1 shows the three fields as
 * columns.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
	public class csiManutenzioneRisorsa : csiObject
	{
		public csiManutenzioneRisorsa(csiComponent component)
			: base(component)
		{
		}
		public csiManutenzioneRisorsa(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}
		public csiManutenzioneRisorsa(csiComponent component, int index, Boolean bInit)
			: base(component, index)
		{
			if (bInit) init();
		}
		public override void setDefault()
		{
			base.setDefault();
			// Defaults are copied from the component's object of type 645.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "ManutenzioneRisorsa";
		}
		public override string objectListName()
		{
			return "ManutenzioneRisorse";
		}
		public override int csiType()
		{
			return 645;
		}
		public override int getIcon(int mode)
		{
			return 1148;
		}
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		public override string[] getHideProperties()
		{
			List<string> hide = new List<string>();
			return hide.ToArray();
		}
		public override string find(Object sender, string varname, string value)
		{
			// For Risorsa the picker result replaces the typed value: the link name when an item
			// comes back, otherwise an empty string. Every other variable keeps its value. The
			// cast throws if the selection is not a csiAttrezzatura.
			if (varname.Equals("Risorsa"))
			{
				csiAttrezzatura a = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true, component, true);
				if (a != null) return a.getLinkName();
				return "";
			}
			return value;
		}
		/// <summary>
		/// Creates the data row first and then applies defaults, so the date, resource and note
		/// given here overwrite the defaults before the record is added to the component.
		/// </summary>
		public static csiManutenzioneRisorsa add(csiComponent component, DateTime data, string risorsa,string nota)
		{
			csiManutenzioneRisorsa m = new csiManutenzioneRisorsa(component);
			m.createDataRow();
			m.setDefault();
			m.Data = data;
			m.setVar("Risorsa", risorsa);
			m.setVar("Nota", nota);
			component.addNewObject(m);
			return m;
		}
		[Description("Data")]
		[Category("A) Generale")]
		[Position(1, -1)]
		public DateTime Data
		{
			get { return this.getVarDateTime("Data"); }
			set { this.setVar("Data", value); }
		}
		public static String _Risorsa = "";
		
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Risorsa da movimentare")]
		[Category("A) Generale")]
		public string Risorsa
		{
			get { return this.getVarS("Risorsa"); }
			set { this.setVar("Risorsa", value); }
		}
		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Nota")]
		[Category("A) Generale")]
		public string Nota
		{
			get { return this.getVarS("Nota"); }
			set { this.setVar("Nota", value); }
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			// A null base result becomes an empty dictionary, so no commands are added here but
			// null is never returned.
			if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
			return commands;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				// List command 1 in mode 0 shows Data, Risorsa and Nota; other commands pass
				// through unchanged.
				if (ac.mode == 0)
				{
					ac.columns = "Data;Risorsa;Nota";
				}
			}
			return ac;
		}
	}
}
