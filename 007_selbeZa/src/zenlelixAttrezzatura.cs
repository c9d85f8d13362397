/*
 * Models a piece of equipment as a csiObject whose properties read and write named variables
 * through getVarS, getVarD and setVar. Its behaviour depends on the model extension from getExt():
 * "pos", "cantiere", "impresa" and "studio" change the lookup filter in find, the hidden
 * properties, the list columns and the available commands. Descrizione falls back to the
 * description of the type named by Classificazione. Inventario sums Quantita over type-537 records
 * keyed by this object's association name. ExecuteAction rebuilds the command set to resolve the
 * chosen action, then opens an editor, a list or a risks document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiAttrezzatura : csiObject
	{
		/// <summary>
		/// Builds the object at index 0 without calling init; the other two constructors call init
		/// always, or only when bInit is true.
		/// </summary>
		public csiAttrezzatura(csiComponent component) :
			base(component, 0)
		{
		}
		public csiAttrezzatura(csiComponent component, int index) :
			base(component, index)
		{
			init();
		}
		public csiAttrezzatura(csiComponent component, int index, bool bInit) :
			base(component, index)
		{
			if (bInit) init();
		}
		#region Interface
		[Description("Codice")]
		[Category("A) Generale")]
		[Position(-1, 0, 0)]
		public string Codice
		{
			get { return this.getVarS("Codice"); }
			set { this.setVar("Codice", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Tipo di attrezzatura")]
		[Category("A) Generale")]
		public string Classificazione
		{
			get { return this.getVarS("Classificazione"); }
			set { this.setVar("Classificazione", value); }
		}
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get {
				string s = getVarS("Descrizione");
				if (!s.Equals("")) return s;
				// An empty stored description is looked up from the Attrezzature type named by
				// Classificazione and written back through setVarS, so later reads return the
				// stored copy; when no type matches, an empty string is stored and returned.
				csiTipo tipo = component.getTipo("Attrezzature", this.Classificazione);
				if (!object.Equals(tipo, null))
					return this.setVarS("Descrizione", tipo.Descrizione);
				return this.setVarS("Descrizione", ""); ;
			}
			set { this.setVar("Descrizione", value); }
		}
		[Description("Numero di matricola o targa")]
		[Category("A) Generale")]
		public string Matricola
		{
			get { return this.getVarS("Matricola"); }
			set { this.setVar("Matricola", value); }
		}
		[Description("Unità di misura")]
		[Category("A) Generale")]
		public string Udm
		{
			get { return this.getVarS("Udm"); }
			set { this.setVar("Udm", value); }
		}
		[DisplayName("Quantità")]
		[Description("Quantità della risorsa in udm")]
		[Category("A) Generale")]
		public double Qta
		{
			get { return this.getVarD("Qta"); }
			set { this.setVar("Qta", value); }
		}
		[Description("Costo")]
		[Category("A) Generale")]
		public double Costo
		{
			get { return this.getVarD("Costo"); }
			set { this.setVar("Costo", value); }
		}
		[Description("Anno di riferimento")]
		[Category("A) Generale")]
		public int Anno
		{
			get {
				string s = getVarS("Anno");
				// An empty or "0" year is overwritten with 2000 before reading, so a stored "" or
				// "0" reads back as 2000.
				if (s.Equals("") || s.Equals("0")) this.setVar("Anno", 2000);
				return this.getVarI("Anno");

			}
			set { this.setVar("Anno", value); }
		}
		[Description("Inventario generale")]
		[Category("A) Generale")]
		[Browsable(false)]
		public double Inventario
		{
			// Read-only: sums Quantita across every location via getInventario("") and stores the
			// total in the Inventario variable as a side effect of each read.
			get { return this.setVarD("Inventario", this.getInventario("")); }
		}
		#endregion

		public override void setDefault()
		{
			base.setDefault();
			// Copies from the object component.getObject returns for this type, and only then
			// assigns Codice, so the generated code is the value that remains.
			copyFrom(component.getObject(csiType()));
			this.Codice = component.getNextName(csiType(), "Codice", "");
		}
		public override string objectName()
		{
			return "Attrezzatura";
		}
		public override string objectListName()
		{
			return "Attrezzature";
		}
		public override int csiType()
		{
			return 318;
		}
		public override int getIcon(int mode)
		{
			return 1148;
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
			// Only insert checks require a non-empty Codice; every other mode passes.
			if (mode == checkMode.insert)
				if (this.Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
			return csiCheck.getTrue();
		}
		public override double calc(object sender, string varname, double value)
		{
			return value;
		}
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Classificazione") || varname.Equals("Tipo"))
			{
				string sExt = getExt();
				// Any other extension, an empty one included, keeps _ALL; cantiere, impresa and
				// pos restrict the list to Attrezzature, and studio restricts it to Hardware or
				// Software.
				string sExp = "_ALL";
				if ((sExt == "cantiere") || (sExt == "impresa") || (sExt == "pos"))
					sExp = "Categoria='Attrezzature'";
				if (sExt == "studio")
					sExp = "Categoria='Hardware' OR Categoria='Software'";
				csiTipo obj = (csiTipo)csiActionCommand.SelectByListEditor(
					component.cmpTipiBase, this, "Seleziona da lista", 262, sExp, true, null, false);
				// A cancelled selection or a type with an empty Nome leaves the value unchanged;
				// otherwise the type's Descrizione is copied in and its Nome becomes the new
				// Classificazione or Tipo.
				if ((obj != null) && (!obj.Nome.Equals("")))
				{
					this.Descrizione = obj.Descrizione;
					return obj.Nome;
				}
				return value;
			}
			return value;
		}
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}
		public override string getTooltip(csiDrawMode drawmode)
		{
			return this.Descrizione;
		}
		public override string[] getHideProperties()
		{
			// Starts from the base list so inherited hidden properties stay hidden; the pos
			// extension hides seven more on top of them.
			List<string> result = new List<string>(base.getHideProperties());
			//proprietà specifiche
			if (getExt() == "pos")
				result.AddRange(new string[] { "Codice", "Udm", "Costo", "Anno", "Qta", "Matricola", "Inventario" });
			return result.ToArray();
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			//specifica colonne lista
			if (ac.cmd == 1)
				if (ac.mode == 0)
				{
					// Columns are set only when cmd is 1 and mode is 0, and are chosen by
					// extension; any other command is returned unchanged.
					string sExt = getExt();
					if (sExt == "studio")
						ac.columns = "Codice;Descrizione;Costo;Anno";
					else if (sExt == "pos")
						ac.columns = "Descrizione;Classificazione";
					else
						ac.columns = "Codice;Descrizione;Matricola;Udm;Qta;Costo;Anno";
				}
			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac;
			// Extensions are matched exactly: impresa yields only Manutenzioni and pos or cantiere
			// only Visualizza Rischi, each with cmd 1 because cmd is commands.Count + 1; any other
			// extension gets an empty set.
			string sExt = this.getExt();
			if (sExt.Equals("impresa"))
			{
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = commands.Count + 1;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 1148;
				ac.bNoObjAction = true;
				ac.ot_type = this.csiType();
				ac.objID = this.ID;
				ac.title = "Manutenzioni";
				commands.Add(ac.title, ac);
			}
			if (sExt.Equals("pos") || sExt.Equals("cantiere"))
			{
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = commands.Count + 1;
				ac.bCADView = true;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 1089;
				ac.ot_type = this.csiType();
				ac.objID = this.ID;
				ac.title = "Visualizza Rischi";
				ac.bRefreshView = true;
				commands.Add(ac.title, ac);
			}
			return commands;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command set is rebuilt here, so the action resolves against the same
			// extension-dependent commands; a key matching no branch below goes to
			// base.ExecuteAction.
			string sCommand = component.getCommandKey(this.getCommands(), action);
			if (sCommand.StartsWith("Inventario"))
			{
				string m = component.getMainObject().objectName();
				string s = this.getAssociationName();
				// Looks for an existing type-537 record whose Risorsa equals this object's
				// association name.
				csiMovimentazioneRisorsa obj = (csiMovimentazioneRisorsa)component.getObject(537,
					"Risorsa", this.getAssociationName());
				if (object.Equals(obj, null))
				{
					// With no record found, the static _Risorsa and _Ubicazione are set before add
					// is called, using the main object's name as the location.
					csiMovimentazioneRisorsa._Risorsa = s;
					csiMovimentazioneRisorsa._Ubicazione = m;
					obj = csiMovimentazioneRisorsa.add(component, DateTime.Today, this.getAssociationName(), 0d, m);
				}
				else
				{
					// An existing record is re-pointed to this resource, with the main object's
					// name as its Ubicazione.
					obj.setVar("Risorsa", s);
					obj.setVar("Ubicazione", m);
				}
				if (!object.Equals(obj, null))
					csiActionCommand.ShowDataEdit(component, this, obj.csiType(), obj.ID);
				return true;
			}
			if (sCommand.StartsWith("Manutenzioni"))
			{
				csiActionCommand.ShowListEditor(component, this, 645,
					"Manutenzioni", true);
				return true;
			}
			if (sCommand.Contains("Rischi"))
			{
				csiTipo tipo = component.getTipo("Attrezzature", this.Classificazione);
				if (tipo != null)
				{
					// The template path is the safety folder plus the type's Nome plus .docx, e.g.
					// Nome "Gru" gives a path ending in Gru.docx. Only an existing template is
					// printed, and the printed file opens only if it exists. A missing template
					// and a missing type each show their own message, and every branch returns
					// true.
					string templatePath = component.getSicurezzaPath("") + tipo.Nome + ".docx";
					if (!templatePath.Equals("") && System.IO.File.Exists(templatePath))
					{
						templatePath = tipo.printTemplate(templatePath, 0);
						if (System.IO.File.Exists(templatePath))
						{
							csiActionCommand ac = new csiActionCommand(component, this);
							ac.ShowDocumentEditor(templatePath, false);
						}
					}
					else
						csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
				}
				else
					csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public static csiAttrezzatura add(csiComponent component, string Nome, string Tipo)
		{
			// Order matters: the data row comes first, then the defaults, which generate a Codice,
			// then the given Nome and Tipo overwrite them before the object is added to the
			// component.
			csiAttrezzatura obj = new csiAttrezzatura(component, 0);
			obj.createDataRow();
			obj.setDefault();
			obj.Codice = Nome;
			obj.Classificazione = Tipo;
			component.addNewObject(obj);
			return obj;
		}
		public double getInventario(string Ubicazione)
		{
			csiObject[] vMov = null;
			// Records are matched by association name and narrowed by Ubicazione unless it is
			// empty. A null array yields 0; otherwise the Quantita values are added, e.g. 5, -2
			// and 3 give 6.
			string sKey = getAssociationName();
			if (!Ubicazione.Equals(""))
				vMov = component.getObjects(537, "Risorsa", sKey, "Ubicazione", Ubicazione, false);
			else
				vMov = component.getObjects(537, "Risorsa", sKey);
			if (object.Equals(vMov, null)) return 0d;
			double r = 0d;
			foreach (csiObject o in vMov)
				r += o.getVarD("Quantita");
			return r;
		}
	}
}
