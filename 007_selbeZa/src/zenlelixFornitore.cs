/*
 * Represents a supplier linked to a registry record: find stores the chosen csiAnagrafica's Nome
 * in Anagrafica and returns its Nominativo, while Costi and Pagamenti are read-only variables.
 * Categoria uses a closed dropdown over the static _ListofCategoria, which init can replace for
 * every instance depending on the model extension. ExecuteAction rebuilds the three numbered
 * commands to resolve an action. Materiali lists type-537 records whose Origine equals this
 * supplier's link name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiFornitore : csiObject
	{
		public csiFornitore(csiComponent component) :
			base(component, 0)
		{
		}
		public csiFornitore(csiComponent component, int index) :
			base(component, index)
		{
			init();
		}
		public csiFornitore(csiComponent component, int index, bool bInit) :
			base(component, index)
		{
			if (bInit) init();
		}
		#region Interface
		[Description("Anagrafica")]
		[Category("A) Generale")]
		[Browsable(false)]
		public string Anagrafica
		{
			get { return this.getVarS("Anagrafica"); }
		}
		[DisplayName("Codice")]
		[Description("Codice/Matricola")]
		[Category("A) Generale")]
		public string Codice
		{
			get { return this.getVarS("Codice"); }
			set { this.setVar("Codice", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Nominativo")]
		[Category("A) Generale")]
		public string Nominativo
		{
			get { return this.getVarS("Nominativo"); }
			set { this.setVar("Nominativo", value); }
		}
		/// <summary>
		/// Same closed dropdown as the customer converter, but it reads this class's own static
		/// _ListofCategoria.
		/// </summary>
		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if ((context.PropertyDescriptor.Name.StartsWith("Categoria")))
				{
					return new TypeConverter.StandardValuesCollection(_ListofCategoria);
				}
				return null;
			}
		}
		/// <summary>
		/// This is the initial list; it stays in use until init runs under the cantiere or impresa
		/// extension.
		/// </summary>
		public static string[] _ListofCategoria = new string[] { "generico", "utenze", "hardware & software", "elettricista", "idraulico", "carpentiere", "materiale edile" };
		[DisplayName("Categoria")]
		[Description("Categoria")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Categoria
		{
			get { return this.getCheckString("Categoria", _ListofCategoria[0]); }
			set { this.setVar("Categoria", value); }
		}
		[DisplayName("Costi")]
		[Description("Totale dei costi nel periodo")]
		[Category("A) Generale")]
		public double Costi
		{
			get { return this.getVarD("Costi"); }
		}
		[DisplayName("Pagamenti")]
		[Description("Totale dei pagamenti nel periodo")]
		[Category("A) Generale")]
		public double Pagamenti
		{
			get { return this.getVarD("Pagamenti"); }
		}
		#endregion

		public override void setDefault()
		{
			base.setDefault();
			// copyFrom is overridden empty, so no field is copied from the object returned for
			// this type.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
			// Assigning the static field changes the dropdown for all suppliers, not only this
			// one. Both extensions install the same list, and any other extension keeps whatever
			// list is current.
			if (getExt().Equals("cantiere"))
				_ListofCategoria = new string[] { "generico", "utenze", "muratore", "pavimentista", "fabbro", "falegname",
				"elettricista", "idraulico", "carpentiere", "materiale edile" };
			else if (getExt().Equals("impresa"))
				_ListofCategoria = new string[] { "generico", "utenze", "muratore", "pavimentista", "fabbro", "falegname",
				"elettricista", "idraulico", "carpentiere", "materiale edile" };
		}
		public override void copyFrom(csiObject csiObj)
		{
		}
		public override string objectName()
		{
			return "Fornitore";
		}
		public override string objectListName()
		{
			return "Fornitori";
		}
		public override int csiType()
		{
			return 398;
		}
		public override int getIcon(int mode)
		{
			return 1113;
		}
		public override string getName()
		{
			return this.Codice;
		}
		public override string getPropKeyName()
		{
			return "Codice";
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Only insert requires a Nominativo; Codice is not checked in any mode.
			if (mode == checkMode.insert)
				if (this.Nominativo.Equals("")) return csiCheck.getFalse("Nominativo non assegnato");
			return csiCheck.getTrue();
		}
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Nominativo"))
			{
				csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(
					component.getCmpBase("anagrafica"), this, "Seleziona da lista", 100, "", true, component.getCmpArchivio("anagrafica"), false);
				// A cancelled selection or an empty Nominativo keeps the typed value and leaves
				// Anagrafica untouched.
				if ((!object.Equals(obj, null)) && (!obj.Nominativo.Equals("")))
				{
					this.setVar("Anagrafica", obj.Nome);
					return obj.Nominativo;
				}
				return value;
			}
			return value;
		}
		public csiAnagrafica getAnagrafica()
		{
			// The lookup uses Nominativo against type 100, not the Nome stored in Anagrafica.
			return (csiAnagrafica)component.getObject(100, "Nominativo", this.Nominativo);
		}
		public static void update(csiComponent component)
		{
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac;
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			// The cmd values come out as 1, 2 and 3 in insertion order; only Aggiorna carries
			// bListAction and bNoObjAction.
			ac.cmd = commands.Count + 1;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "Aggiorna";
			ac.icon = 1087;
			commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = commands.Count + 1;
			ac.bDataListView = true;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "Visualizza/modifica anagrafica";
			ac.icon = 452;
			commands.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = commands.Count + 1;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			ac.icon = 1181;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "Materiali";
			commands.Add(ac.title, ac);
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string sCommand = component.getCommandKey(this.getCommands(), action);
			if (sCommand.Equals("Aggiorna"))
			{
				csiFornitore.update(component);
				return true;
			}
			if (sCommand.StartsWith("Visualizza"))
			{
				csiActionCommand.ShowDataEdit(component, this, 100, this.Anagrafica);
			}
			if (sCommand.StartsWith("Materiali"))
			{
				// The filter keeps Risorsa values starting with Materiale whose Origine equals the
				// link name. A null link name becomes empty, and quotes are doubled, e.g. a'b
				// becomes 'a''b'.
				string ss = "Risorsa LIKE 'Materiale%' AND Origine='" + (this.getLinkName() ?? "").Replace("'", "''") + "'";
				csiActionCommand.ShowListEditor(component, this, 537,
					"Materiali", true, ss);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public static csiFornitore add(csiComponent component, string Nominativo)
		{
			// Order matters: the data row comes first, then the defaults, then the given
			// Nominativo, and only then is the object added to the component.
			csiFornitore obj = new csiFornitore(component, 0);
			obj.createDataRow();
			obj.setDefault();
			obj.Nominativo = Nominativo;
			component.addNewObject(obj);
			return obj;
		}
	}
}
