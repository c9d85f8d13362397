/*
 * Represents a customer linked to a registry record: find picks a csiAnagrafica, stores its Nome
 * in Anagrafica and returns its Nominativo. Costi, Pagamenti and Commesse are read-only variables
 * filled in bulk by the static update, which walks every customer. The three list commands are
 * numbered 1 to 3 in insertion order, and ExecuteAction rebuilds them to map an action number back
 * to its title. Categoria is edited through a dropdown restricted to _ListofCategoria.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiCliente : csiObject
	{
		public csiCliente(csiComponent component) :
			base(component, 0)
		{
		}
		public csiCliente(csiComponent component, int index) :
			base(component, index)
		{
			init();
		}
		public csiCliente(csiComponent component, int index, bool bInit) :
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
		/// Makes the property grid offer a closed dropdown: standard values are supported and
		/// exclusive, drawn from _ListofCategoria for any property whose name starts with
		/// Categoria, and null for any other property.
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
		/// Static, so it is shared by every instance; its first entry is the value the Categoria
		/// getter passes to getCheckString.
		/// </summary>
		public static string[] _ListofCategoria = new string[] { "generico", "pubblico", "privato" };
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
		[Description("Totale dei costi")]
		[Category("A) Generale")]
		public double Costi
		{
			get { return this.getVarD("Costi"); }
		}
		[DisplayName("Pagamenti")]
		[Description("Totale dei pagamenti")]
		[Category("A) Generale")]
		public double Pagamenti
		{
			get { return this.getVarD("Pagamenti"); }
		}
		[DisplayName("Commesse")]
		[Description("Totale delle commesse")]
		[Category("A) Generale")]
		public int Commesse
		{
			get { return this.getVarI("Commesse"); }
		}
		#endregion

		public override void setDefault()
		{
			base.setDefault();
			// Because copyFrom is overridden empty, this call copies no field from the object
			// returned for this type.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}
		public override void copyFrom(csiObject csiObj)
		{
		}
		public override string objectName()
		{
			return "Cliente";
		}
		public override string objectListName()
		{
			return "Cliente";
		}
		public override int csiType()
		{
			return 641;
		}
		public override int getIcon(int mode)
		{
			return 560 + 553;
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
			//aggiorna i clienti
			bool isImpresa = component.getModelExt().Contains("impresa");
			csiObject[] vc = component.getObjects(641);
			if ((vc != null) && (vc.Length > 0))
			{
				foreach (csiObject o in vc)
				{
					csiCliente cl = o as csiCliente;
					// When the model extension contains impresa, Commesse is the sum of matches in
					// types 389 and 3117; otherwise only type 343 is counted.
					int ncm = 0;
					if (!isImpresa)
						ncm = component.getDataCount(343, "Cliente", cl.Codice);
					else
						ncm = component.getDataCount(389, "Cliente", cl.Codice) + component.getDataCount(3117, "Cliente", cl.Codice);
					cl.setVar("Commesse", ncm);
					// Quotes are doubled so that a code such as a'b becomes 'a''b' inside the
					// filter literal.
					string sCodice = cl.Codice.Replace("'", "''");
					double[] rc;
					// Only element 1 of the statistics array is used, cast to int, so 1250.75 is
					// stored as 1250; a null result stores 0.
					rc = component.getStatisticData2(306, "Netto", "Cliente='" + sCodice + "'");
					if (rc != null) cl.setVar("Costi", (int)rc[1]);
					else cl.setVar("Costi", 0);
					rc = component.getStatisticData2(306, "Pagato", "Cliente='" + sCodice + "'");
					if (rc != null) cl.setVar("Pagamenti", (int)rc[1]);
					else cl.setVar("Pagamenti", 0);
				}
			}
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
			ac.icon = 43+221;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "Commesse";
			commands.Add(ac.title, ac);
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string sCommand = component.getCommandKey(this.getCommands(), action);
			if (sCommand.Equals("Aggiorna"))
			{
				csiCliente.update(component);
				return true;
			}
			if (sCommand.StartsWith("Visualizza"))
			{
				csiActionCommand.ShowDataEdit(component, this, 100, this.Anagrafica);
			}
			if (sCommand.StartsWith("Commesse"))
			{
				// Lists type 389 filtered to this customer's Codice, with quotes doubled as in
				// update.
				string ss = "Cliente='" + this.Codice.Replace("'", "''") + "'";
				csiActionCommand.ShowListEditor(component, this, 389,
					"Commesse", true, ss);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public static csiFornitore add(csiComponent component, string Nominativo)
		{
			csiFornitore obj = new csiFornitore(component, 0);
			obj.createDataRow();
			obj.setDefault();
			obj.Nominativo = Nominativo;
			component.addNewObject(obj);
			return obj;
		}
	}
}
