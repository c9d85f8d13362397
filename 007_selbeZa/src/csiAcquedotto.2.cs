/*
 * Adapts a transport-network base class to a water-supply network. It supplies the network's type
 * code and icon, and it decides which view modes and commands to offer from the task manager mode:
 * a file extension in SS mode, feature flags in EI mode. ExecuteAction dispatches a chosen command
 * by matching its title. Display choices go through the nested ViewOption object, which is copied
 * from and written back to static flags on csiEMTrasporto and csiCondottaPressione, so every
 * instance shares them. Some properties also push values into static csiPozzetto settings. Drawing
 * can switch to a named configuration model and overlay verification results. Report printing runs
 * through PrintProcess callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiAcquedotto : csiReteTrasporto
	{
		/// <summary>
		/// Property-grid object for display choices. Its fields are not stored anywhere by this
		/// class; getViewOptionObject fills them from static flags and ExecuteAction(object) copies
		/// them back. The defaults show every pipe element but hide internal vertices.
		/// </summary>
		public class ViewOption
		{
			public bool _VisualizzaVerticiInterni = false;
			public string _BloccoVertice = "";
			public double _ScalaBloccoVertice = 10.0;
			public bool _VisualizzaBocchiAncoraggio = true;
			public bool _VisualizzaPezziSpeciali = true;
			public bool _VisualizzaSfiati = true;
			public bool _VisualizzaScarichi = true;
			public bool _VisualizzaValvole = true;
			public bool _VisualizzaIdranti = true;
			public bool _VisualizzaVenturimetri = true;
			public ViewOption()
			{

			}

			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza vertici interni")]
			[Description("Visualizza i vertici interni con il blocco di riferimento")]
			[Category("B) Planimetria")]
			public bool VisualizzaVerticiInterni
			{
				get { return _VisualizzaVerticiInterni; }
				set { _VisualizzaVerticiInterni = value; }
			}
			/// <summary>
			/// Limits BloccoVertice to the names in csiComponent._ListofBlocks. Because the values
			/// are exclusive, the grid offers only that list and no free text. Any other property
			/// name returns null, so those properties get no list.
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
				public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
				{
					switch (context.PropertyDescriptor.Name)
					{
						case "BloccoVertice":
							return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
					}
					return null;
				}
			}

			[DisplayName("Nome del blocco vertice")]
			[Description("Nome del blocco per la visualizzazione del vertice interno")]
			[Category("B) Planimetria")]
			[TypeConverter(typeof(objStringConverter))]
			public string BloccoVertice
			{
				get { return _BloccoVertice; }
				set { _BloccoVertice = value; }
			}
			[DisplayName("Scala del blocco vertice")]
			[Description("Scala del blocco per la visualizzazione del vertice interno")]
			[Category("B) Planimetria")]
			public double ScalaBloccoVertice
			{
				get { return _ScalaBloccoVertice; }
				set { _ScalaBloccoVertice = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza blocchi")]
			[Description("Visualizza i blocchi di ancoraggio")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaBlocchiAncoraggio
			{
				get { return _VisualizzaBocchiAncoraggio; }
				set { _VisualizzaBocchiAncoraggio = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza pezzi speciali")]
			[Description("Visualizza i pezzi speciali")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaPezziSpeciali
			{
				get { return _VisualizzaPezziSpeciali; }
				set { _VisualizzaPezziSpeciali = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza sfiati")]
			[Description("Visualizza gli sfiati")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaSfiati
			{
				get { return _VisualizzaSfiati; }
				set { _VisualizzaSfiati = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza scarichi")]
			[Description("Visualizza gli scarichi")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaScarichi
			{
				get { return _VisualizzaScarichi; }
				set { _VisualizzaScarichi = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza valvole")]
			[Description("Visualizza le valvole")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaValvole
			{
				get { return _VisualizzaValvole; }
				set { _VisualizzaValvole = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza idranti")]
			[Description("Visualizza gli idranti")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaIdranti
			{
				get { return _VisualizzaIdranti; }
				set { _VisualizzaIdranti = value; }
			}
			[TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza venturimetri")]
			[Description("Visualizza i venturimetri")]
			[Category("C) Elementi interni condotta")]
			public bool VisualizzaVenturimetri
			{
				get { return _VisualizzaVenturimetri; }
				set { _VisualizzaVenturimetri = value; }
			}
		}

		/// <summary>
		/// Unlike the indexed constructor, this one does not call init, so the shared type list and
		/// the pozzetto settings are not refreshed.
		/// </summary>
		public csiAcquedotto(csiComponent component) : base(component)
		{

		}
		public csiAcquedotto(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		/// <summary>
		/// After base initialisation, replaces the shared csiReteTrasporto._ListofTipo with the
		/// water-network list and copies this network's pozzHautom and pozzDH into static
		/// csiPozzetto fields. Because these targets are static, the most recently initialised
		/// network sets them for all.
		/// </summary>
		public override void init()
		{
			base.init();
			csiReteTrasporto._ListofTipo = AcqNet._ListofTipo;
			csiPozzetto.bHautom = this.pozzHautom;
			csiPozzetto.DHAutom = this.pozzDH;
		}
		public override void setDefault()
        {
			// Base defaults run first so that Ambito = "urbano" overrides whatever the base
			// assigns.
			base.setDefault();
			Ambito = "urbano";
		}
		
		
		public override string objectName()
		{
			return "Acquedotto";
		}
		public override int csiType()
		{
			return 5020;
		}
		public override int getIcon(int mode)
		{
			return 176;
		}
		/// <summary>
		/// Returns a new snapshot of the current static flags. BloccoVertice and ScalaBloccoVertice
		/// are not read from anywhere, so they keep their constructor defaults ("" and 10.0).
		/// </summary>
		public override object getViewOptionObject(IEdsView view)
		{
			ViewOption result = new ViewOption();
			result.VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici;
			result.VisualizzaBlocchiAncoraggio = csiCondottaPressione.bVisualizzaBlocchiAncoraggio;
			result.VisualizzaPezziSpeciali = csiCondottaPressione.bVisualizzaPezziSpeciali;
			result.VisualizzaSfiati = csiCondottaPressione.bVisualizzaSfiati;
			result.VisualizzaScarichi = csiCondottaPressione.bVisualizzaScarichi;
			result.VisualizzaValvole = csiCondottaPressione.bVisualizzaValvole;
			result.VisualizzaIdranti = csiCondottaPressione.bVisualizzaIdranti;
			result.VisualizzaVenturimetri = csiCondottaPressione.bVisualizzaVenturimetri;
			return result;
		}
		public override string[] getHideProperties()
		{
			// Adds to the base list according to the component's runtime type name. A plain
			// component hides Aggregazione, PendCalcAutom and Elementi. A csiMultiComponent hides
			// Zini, deltaZ and PendCalcAutom instead.
			List<string> lh = new List<string>(base.getHideProperties());
            if (!component.GetType().Name.Equals("csiMultiComponent")) lh.AddRange(new string[] { "Aggregazione", "PendCalcAutom", "Elementi" });
            else  lh.AddRange(new string[] { "Zini", "deltaZ", "PendCalcAutom" });
			return lh.ToArray();
		}
		public override StringBuilder childrenToJson(StringBuilder strJson)
		{
			// Writes the Pozzetti children first and the Condotte children second, each with its
			// own type code; the JSON order follows these two calls.
			strJson = component.childrenToJson(strJson, "Pozzetti", 143, "", "");
			strJson = component.childrenToJson(strJson, "Condotte", 124, "", "");
			return strJson;
		}
		public override int getBIMManagerType()
		{
			return 296;
		}
		/// <summary>
		/// Only drawmode 0 gets view modes; any other drawmode gets an empty list. "Modello" is
		/// always first. In SS mode the extra entry depends on the file extension. In EI mode each
		/// flag adds one mode, followed by one "Nome-Descrizione" entry per object of type 156.
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			List<string> lvm = new List<string>();
			if (drawmode == 0)
			{
				lvm.Add("Modello");
				if (csiTaskManager.isSS())
				{
					if (getExt().Equals("prfacq")) lvm.Add("Definizione profili");
					if (getExt().Equals("acq")) lvm.Add("Verifica idraulica");
				}
				else if (csiTaskManager.isEI())
				{
					if (csiTaskManager.app.getFlag("ACQ.6")) lvm.Add("Definizione profili");
					if (csiTaskManager.app.getFlag("ACQ.2")) lvm.Add("Verifica idraulica");
					if (csiTaskManager.app.getFlag("ACQ.14")) lvm.Add("Verifica statica");

					// These type-156 entries are the same objects that draw selects through
					// getObject(156, viewmode - 4) when viewmode is greater than 4.
					csiObject[] ovd = component.getObjects(156);
					if (ovd != null && ovd.Length > 0)
					{
						foreach (csiObject o in ovd)
							lvm.Add(o.getVarS("Nome") + "-" + o.getVarS("Descrizione"));
					}
				}
			}
			return lvm;
		}
		public override string[] getConfigurationElementsForModify()
		{
			return new string[] { 
				"Condotta",
				"PozzettoAcquedotto",
				"VerticeCondotta"
			};
		}
		public override Grafo getGrafo()
		{
			// Requires the component to be a csiAcqNet; for any other type the cast yields null
			// and the call fails.
			return ((component as csiAcqNet).getGrafo());
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Commands are keyed by title and start from the base set, or from an empty dictionary
			// if the base returns null. Dictionary.Add throws on a title that is already present.
			Dictionary<string, csiActionCommand> command = base.getCommands();
			if(Equals(command, null)) command = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac = null;
			ac = new csiActionCommand(component, this);
			// The command number depends on how many commands already exist. Example: with 3 base
			// commands, "Traslazione rete" gets cmd 4. ExecuteAction later maps the action number
			// back to a title, so this order matters.
			ac.cmd = command.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title = "Traslazione rete";
			ac.bCADView = true;
			ac.icon = 1323;
			ac.bDataTreeView = false;
			command.Add(ac.title, ac);
            // "Definisci Profilo" is offered for SS profile files or under the EI ACQ.6 flag. It
            // starts CAD creation in line-node mode and numbers its action after the commands
            // already present.
            if ((csiTaskManager.isSS() && getExt().Equals("prfacq")) ||
				(csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6")))
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = (int)csiActionCommand.tipo.CREATE;
				ac.cmd_cad = (int)csiControl_mx.CreateMode.LINENODI;
				ac.ot_type = this.csiType();
				ac.objID = this.ID;
				ac.icon = 328;
				ac.action = command.Count + 1;
				ac.title = "Definisci Profilo";
				ac.bCADView = true;
				ac.bDataTreeView = false;
				command.Add(ac.title, ac);
			}
			// "Calcolo" runs an elaboration on object 3132 with ID 1; setWizardData writes the
			// roughness formula into the same object.
			if ((csiTaskManager.isSS() && getExt().Equals("acq")) ||
				(csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.2")))
            {
				ac = new csiActionCommand(component, this);
				ac.cmd = (int)csiActionCommand.tipo.ELAB;
				ac.ot_type = 3132; //csiScript.csiType()
				ac.objID = 1;
				ac.icon = 1055;
				ac.title = "Calcolo";
				ac.bDataEditView = true;
				ac.bCADView = true;
				command.Add(ac.title, ac);
            }
			// Export to a profile file is offered only for SS ".acq" files whose application also
			// has the "prfacq" domain enabled.
			if(csiTaskManager.isSS() && getExt().Equals("acq") && csiTaskManager.app.getDomainEnabled("prfacq"))
            {
				ac = new csiActionCommand(component, this);
				ac.cmd = command.Count + 1;
				ac.bSend2obj = true;
				ac.ot_type = this.csiType();
				ac.objID = this.ID;
				ac.title = "Esporta per profili";
				ac.bDataEditView = true;
				ac.icon = 248;
				command.Add(ac.title, ac);
			}
			// Each EI-only command has its own flag. The static-check editor filters on "ID>1",
			// which is the same filter draw uses when it collects type-3124 objects.
			if(csiTaskManager.isEI())
            {
				if (csiTaskManager.app.getFlag("ACQ.7"))
				{
					ac = new csiActionCommand(component, this);
					ac.cmd = (int)csiActionCommand.tipo.ELAB;
					ac.ot_type = 3171;
					ac.objID = 1;
					ac.icon = 1192;
					ac.title = "Progetto";
					ac.bDataEditView = true;
					ac.bCADView = true;
					command.Add(ac.title, ac);
				}
				if (csiTaskManager.app.getFlag("ACQ.8"))
				{
					ac = new csiActionCommand(component, this);
					ac.cmd = (int)csiActionCommand.tipo.ELAB;
					ac.ot_type = 248;
					ac.icon = 270;
					ac.title = "Computo";
					ac.bDataEditView = true;
					command.Add(ac.title, ac);
				}
				if(csiTaskManager.app.getFlag("ACQ.14"))
                {
					ac = new csiActionCommand(component, this);
					ac.cmd = (int)csiActionCommand.tipo.EDIT;
					ac.ot_type = 3124; //VerificaStaticaTubo
					ac.icon = 1119;
					ac.title = "Verifiche statiche";
					ac.filter = "ID>1";
					ac.bDataEditView = true;
					ac.bCADView = true;
					command.Add(ac.title, ac);
				}
			}
			return command;
		}
		public override bool ExecuteAction(object csiViewOptionObject)
		{
			// Expects a ViewOption; any other argument leaves vo null and the first assignment
			// fails. Only the vertex and pipe-element flags are written back; the block name and
			// scale are not applied here.
			ViewOption vo = csiViewOptionObject as ViewOption;
			csiEMTrasporto.bVisualizzaVertici = vo.VisualizzaVerticiInterni;
			csiCondottaPressione.bVisualizzaBlocchiAncoraggio = vo.VisualizzaBlocchiAncoraggio;
			csiCondottaPressione.bVisualizzaPezziSpeciali = vo.VisualizzaPezziSpeciali;
			csiCondottaPressione.bVisualizzaSfiati = vo.VisualizzaSfiati;
			csiCondottaPressione.bVisualizzaScarichi = vo.VisualizzaScarichi;
			csiCondottaPressione.bVisualizzaValvole = vo.VisualizzaValvole;
			csiCondottaPressione.bVisualizzaIdranti = vo.VisualizzaIdranti;
			csiCondottaPressione.bVisualizzaVenturimetri = vo.VisualizzaVenturimetri;
			return true;
		}
		public override bool isEnabledCommand(string title, csiDrawMode mode)
		{
			// Each known view mode enables titles from a whitelist, mostly by substring. An empty
			// name and "Default" behave like "Modello". View modes not listed here, including most
			// of the custom "Nome-Descrizione" entries, fall through and enable every command.
			if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))
			{
				if (title.Contains("Proprietà")) return true;
				if (title.Contains("Check")) return true;
				if (title.Contains("schema")) return true;
				// "Profilo semplificato" is disabled in drawmode 10 even when the profile domain
				// is active.
				if (title.Equals("Profilo semplificato")) return ((mode.drawmode != 10) && (getExt().Equals("prfacq") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6"))));
				return false;
			}
			else if (mode.viewmodeName.Equals("Definizione profili"))
			{
				if (title.Contains("Proprietà")) return true;
				if (title.Contains("Check")) return true;
				// Profile definition is also disabled while the component holds no objects of type
				// 124, the type childrenToJson writes as Condotte.
				if (title.Equals("Definisci Profilo") && component.getDataCount(124) > 0) return (getExt().Equals("prfacq") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6")));
				return false;
			}
			else if(mode.viewmodeName.StartsWith("Verifica idraulica"))
			{
				if (title.Contains("Proprietà")) return true;
				if (title.Contains("Check")) return true;
				if (title.Contains("Vertici")) return true;
				if (title.Contains("Calcolo")) return ((csiTaskManager.isSS() && getExt().Equals("acq")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.2")));
				return false;
			}
			else if(mode.viewmodeName.StartsWith("Verifica statica"))
            {
				if (title.Contains("Proprietà")) return true;
				if (title.Contains("Check")) return true;
				return false;
            }
			else if(mode.viewmodeName.Equals("Analisi"))
            {
				if (title.Contains("Proprietà")) return true;
				if (title.Contains("Check")) return true;
				if (title.Contains("Analisi")) return true;
				if (title.Contains("Esplora")) return true;
				return false;
			}
			else if (mode.viewmodeName.Equals("Progetto"))
			{
				if (title.Contains("Proprietà")) return true;
				if (title.Contains("Check")) return true;
				if (title.Contains("Progetto")) return true;
				if (title.Contains("Esplora")) return true;
				return false;
			}
			return true;
		}
		public override bool isEnabledViewMode(string title, csiDrawMode mode)
		{
			return true;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Rebuilds the command dictionary to turn the action number back into its title, so
			// the mapping follows the same conditions as getCommands. The branches are tested in
			// order, and any title that no branch matches goes to the base class.
			string cmd = component.getCommandKey(getCommands(), action);
			if (Log.bActive)
			{
				Log.add("->csiAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|" + param1.ToString() + "|" + param2.ToString() + "|" + param3 + ")");
				Log.add("key="+cmd);
			}
			if (cmd.Contains("Check"))
			{
				component.ExecuteAction(this, (int)csiControl.ToolBarAction.ReteCheck, 0, 0, "Check rete");
				return true;
			}
			else if (cmd.StartsWith("Calcolo"))
			{
				component.ExecuteAction(this, (int)csiControl.ToolBarAction.ReteCalcolo, 0, 0, "Calcolo rete");
				return true;
			}
			else if (cmd.Contains("Traslazione"))
			{
				// Asks for DX and then DY in metres, and stops if either input comes back empty.
				// The move happens only when both values parse; dz stays 0, so the network is
				// moved only in plan. Every path returns true.
				string sSvDX = csiActionCommand.getInputNumber(component, this, "DX[m]", "", "0");
				if (!sSvDX.Equals(""))
				{
					string sSvDY = csiActionCommand.getInputNumber(component, this, "DY[m]", "", "0");
					if (!sSvDY.Equals(""))
					{
						double dx = 0, dy = 0, dz = 0;
						if(Double.TryParse(sSvDX, out dx) && Double.TryParse(sSvDY, out dy))
                        {
							component.traslateElements(dx, dy, dz);
							csiActionCommand.ShowMessage(component, this, "Traslazione eseguita con successo");
						}
					}
				}
				return true;
			}
			else if (cmd.Equals("Definisci Profilo"))
			{
				// The new profile is created from param3; the success message appears only when
				// csiProfilo.add returns an object.
				csiProfilo pr = csiProfilo.add(component, 2, "", param3);
				if (pr != null) csiActionCommand.ShowMessage(component, this, "Profilo <" + pr.Nome + "> creato con successo");
				return true;
			}
			else if (cmd.Equals("Esporta per profili"))
            {
				// Copies the active model, and its ".default" companion file when one exists, over
				// the chosen file and then opens the copy. An empty filename does nothing; errors
				// from File.Copy propagate.
				string filename = csiActionCommand.SaveFileDialog(component, this, "Seleziona nome", "file profili *prfacq|*.prfacq");
                if (!filename.Equals(""))
                {
					string active = component.getActiveFileName();
					System.IO.File.Copy(active, filename, true);
					if (System.IO.File.Exists(active + ".default")) System.IO.File.Copy(active + ".default", filename + ".default",true);
					csiActionCommand.openComponent(component, this, filename);
                }
				return true;
            }
			else if (cmd.StartsWith("Utenze"))
			{
				// param3 must be an object link. The selection of type 496 is reset, filled with
				// the linked object's "Utenza.*" associations, and then shown in the list editor
				// under the command title.
				if (!param3.Equals(""))
				{
					csiObject o = csiObjectLink.getCsiObject(component, param3);
					if (!Equals(o,null))
					{
						component.resetSelectedData(496);
						component.selectedObjectsAssociate(o.getAssociationName(), "Associa a", "Utenza.*");
						csiActionCommand.ShowListEditorSelected(component, this, 496, cmd);
					}
				}
				return true;
			}
			else if(cmd.Equals("Pozzetto di presa"))
            {
				// param2 is the ID of a type-143 object, cast directly to csiPozzettoAcquedotto.
				// The object is renamed with the next "P" name and marked as a "presa". This
				// branch does not return, so execution continues into base.ExecuteAction.
				csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)component.getObject(143, "ID", param2.ToString()); 
				if (!Equals(p,null))
				{
					p.Nome = component.getNextName(p.csiType(), "P");
					p.setVar("Funzione", "presa");
					p.redraw(sender);
				}
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		
		public override bool isEnabledChild(string child, csiDrawMode mode)
		{
			// Child objects can be edited only in the model view modes ("Modello", empty,
			// "Default").
			if (!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default")) return false;
			return true;
		}
		public override object getWizardData()
		{
			csiWizardDataAcqNet result = new csiWizardDataAcqNet(component);
            // A generated name is proposed only when more than one object of this type exists;
            // otherwise the current name is kept.
            if( component.getDataCount(csiType()) > 1)
			    result.Nome = component.getNextName(csiType());
			if (component.subComponents.Count == 1)
				if (!Equals(component.subComponents[0], null))
					component.subComponents[0].initWizardData(result);
			return result;
		}
		public override void setWizardData(object data)
		{
			// The cast requires the csiWizardDataAcqNet produced by getWizardData.
			csiWizardDataAcqNet wd = (csiWizardDataAcqNet)data;
			Comune = wd.Comune;
			Nome = wd.Nome;
			Tipo = wd.Tipo;
			Ambito = wd.Ambito;
			csiObject scr = component.getObject(3132, 1);
			if(scr != null)
            {
				// A failure while setting the formula on the script object is swallowed, so the
				// remaining wizard values are still applied.
				try
				{
					scr.setVar("Formula", wd.FormulaScabrezza);
				}
				catch
                {

                }
            }
			//tabella default
			if (wd.condotta != null) component.setDefaultObject(wd.condotta);
			// As in getWizardData, the wizard data is passed on only when there is exactly one
			// subcomponent.
			if (component.subComponents.Count == 1)
				component.subComponents[0].applyWizardData(wd);
		}
		public override bool loadExternalData(string filename)
		{
			// Reads "key=value" lines and skips blank lines and lines starting with '#'. Returns
			// false only when the file does not exist.
			if (!File.Exists(filename)) return false;
			FileInfo f = new FileInfo(filename);
			Int64 tia = f.Length;
			StreamReader sr = new StreamReader(filename);
			string line = sr.ReadLine();
			int nr = 0;
			while (!Equals(line, null))
			{
				if (line.Equals("") || line[0] == '#') { line = sr.ReadLine(); continue; }
				// Empty parts are dropped, so "Nome=" yields one part and "a=b=c" yields three;
				// lines with anything other than two parts are ignored. Unknown keys are ignored
				// as well.
				string[] data = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
				if (data.Length == 2)
				{
					if(data[0].Equals("Nome"))
						setVar("Nome", data[1]);
					else if(data[0].Equals("Tipo"))
						Tipo = data[1];
					else if(data[0].Equals("Ambito"))
						Ambito = data[1];
					else if(data[0].StartsWith("Affondamento"))
						Zini = Convert.ToDouble(data[1]);
					else if(data[0].StartsWith("Passo"))
						deltaZ = Convert.ToDouble(data[1]);
					nr++;
				}
				line = sr.ReadLine();
			}
			sr.Close();
			return true;
		}
		/// <summary>
		/// Supplies exclusive drop-down values for Tipo and Ambito from the AcqNet lists. For
		/// Comune it uses the Nome column of the component's Comune data, reached by casting the
		/// edited instance to csiObject.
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
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				switch(context.PropertyDescriptor.Name)
				{
					case "Tipo":
						return new TypeConverter.StandardValuesCollection(AcqNet._ListofTipo);
					case "Ambito":
						return new TypeConverter.StandardValuesCollection(AcqNet._ListofAmbito);
					case "Comune":
						return new TypeConverter.StandardValuesCollection(((csiObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
				}
				return null;
			}
		}


		[Description("Ambito della rete")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[Json(true)]
		public string Ambito
		{
			// Passes the first entry of AcqNet._ListofAmbito as the default value to
			// getCheckString.
			get { return getCheckString("Ambito", AcqNet._ListofAmbito[0]); }
			set { setVar("Ambito", value); }
		}

		[Range("[0;2]")]
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Affondamento delle condotte")]
		[Description("Affondamento di default")]
		[Category("M) Modellazione")]
		public double Zini
		{
			get
			{
				return getVarD("Zini");
			}
			set
			{
				// The value must fall inside the Range attribute [0;2]. Otherwise nothing is
				// stored and showRange is called. Example: 1.2 is stored, 2.5 is not.
				if (checkRange("Zini", value)) setVar("Zini", value);
				else showRange("Zini");
			}
		}
		
		[Range("[0;1]")]
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Passo di elevazione della condotta")]
		[Description("Passo di elevazione con i comandi sposta giù/su")]
		[Category("M) Modellazione")]
		public double deltaZ
		{
			get
			{
				return getVarD("deltaZ");
			}
			set
			{
				if (checkRange("deltaZ", value)) setVar("deltaZ", value);
				else showRange("deltaZ");
			}
		}
		[DisplayName("Assegnazione automatica altezza pozzetti")]
		[Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti")]
		[Category("M) Modellazione")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool pozzHautom
		{
			get
			{
				return getVarB("pozzHautom");
			}
			set
			{
				// Besides storing the flag, this setter also re-sends pozzDH so that both static
				// pozzetto settings match this network.
				setVar("pozzHautom", value);
				csiPozzetto.bHautom = value;
				csiPozzetto.DHAutom = pozzDH;
			}
		}
		[Range("[0;2]")]
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Abbassamento pozzetti")]
		[Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica")]
		[Category("M) Modellazione")]
		public double pozzDH
		{
			get
			{
				return getVarD("pozzDH");
			}
			set
			{
				// The static csiPozzetto.DHAutom changes only when the value lies in [0;2]; a
				// rejected value leaves both the stored and the static value as they were.
				if (checkRange("pozzDH", value))
				{
					setVar("pozzDH", value);
					csiPozzetto.DHAutom = value;
				}
				else showRange("pozzDH");
			}
		}
		[DisplayName("Utilizza nodi")]
		[Description("Utilizza i pozzetti come nodi")]
		[Category("M) Modellazione")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool usaNodi
		{
			get
			{
				return getVarB("usaNodi");
			}
			set
			{
				setVar("usaNodi", value);
			}
		}
		public override void draw(csiDrawMode mode)
		{
			if (Log.bActive) Log.add("->Acquedotto.Draw()");
			string sStep = "";
			// View modes above 4 select object 156 number (viewmode - 4) and draw under its
			// configuration model. Example: viewmode 6 uses object 2. The model is restored at the
			// end of draw.
			if(mode.viewmode > 4)
            {
				sStep = component.getObject(156, mode.viewmode - 4).getVarS("Nome");
            }
			if (!sStep.Equals(""))
				component.setConfigurationModel(sStep);
			// Clears the static references and territory on pozzetti and elements before drawing.
			csiPozzetto.rif = null;
			csiPozzetto.territorio = null;
			csiEMTrasporto.territorio = null;
			csiEMTrasporto.rif = null;
			// The options may be null; in that case the vertex visibility flag keeps its previous
			// value.
			ViewOption pvo = (ViewOption)mode.viewObjectOptions;
			if (pvo != null) csiEMTrasporto.bVisualizzaVertici = pvo.VisualizzaVerticiInterni;
			base.draw(mode);
			// Drawmode 0 with viewmode 4 adds the static verification overlay. It draws only when
			// the first type-3124 object gives a non-empty layer name and that layer is visible.
			if(mode.drawmode == 0 && mode.viewmode == 4) //VerificaStatica
            {
				string sLayer = "";
				csiObject so = component.getObject(3124);
				if (so != null) sLayer = so.getLayerName(mode);
                if (sLayer != "") mode.view.addLayer(sLayer, csiColor.foreground, 0, true);
                if (sLayer != "" && mode.view.isOnLayer(sLayer))
				{
					mode.view.changeLayer(sLayer);
					csiObject[] os = component.getObjectsFS(3124, "ID>1", "");
					if (os != null && os.Length > 0)
					{
						// Loops from 1 and indexes i - 1. The link's position is a 1-based vertex
						// of a type-124 pipe. If the pipe has fewer vertices than that position,
						// the entry is skipped. Example: position 3 draws at pp3[2].
						for(int i=1; i<=os.Length; i++)
                        {
							csiVerificaStaticaTubo v = os[i - 1] as csiVerificaStaticaTubo;
							if (!v.Link.Equals(""))
                            {
								csiObject o = csiObjectLink.getCsiObject(component, v.Link);
								if(o != null && o.csiType()==124)
                                {
									int i_pos = Convert.ToInt16(csiObjectLink.getPos(component, v.Link));
									point3D[] pp3 = o.loadCoords(mode.drawmode);
									if (pp3 == null || pp3.Length < i_pos) continue;
									IEdsCADView ceView = mode.view as IEdsCADView;
									ceView.setLink(v.csiType(), v.ID);
									ceView.setTooltip(String.Format("Verifica {0}: {1}", v.Nome, v.Verifica));
									// Only the exact lowercase "soddisfatta" gives green; any
									// other result is drawn red with a circle of radius 5.
									if (v.Verifica == "soddisfatta") ceView.setColor(csiColor.green);
									else ceView.setColor(csiColor.red);
									ceView.addCircle(pp3[i_pos - 1].x, pp3[i_pos - 1].y, 5.0);
								}
							}
						}
					}
					//Blocchi ancoraggio
					os = component.getObjectsFS(3241, "ID>1", "");
					if (os != null && os.Length > 0)
					{
						for (int i = 1; i <= os.Length; i++)
						{
							csiVerificaBloccoAncoraggio v = os[i - 1] as csiVerificaBloccoAncoraggio;
							if (!v.Link.Equals(""))
							{
								csiObject o = csiObjectLink.getCsiObject(component, v.Link);
								if (o != null && o.csiType() == 152)
								{
									csiBloccoAncoraggio b = csiObjectLink.getCsiObject(component, v.Link) as csiBloccoAncoraggio;
									
									if (b != null)
                                    {
										csiCondotta c = b.getCondotta() as csiCondotta;
                                        if (c != null)
                                        {
											int i_vid = b.getVerticeCondotta();
											if (i_vid > 0)
                                            {
												point3D[] pp3 = c.loadCoords(mode.drawmode);
												if (pp3 == null || pp3.Length < i_vid) continue;
												IEdsCADView ceView = mode.view as IEdsCADView;
												ceView.setLink(v.csiType(), v.ID);
												// Green requires all three results to equal the
												// capitalised "Soddisfatta"; a single different
												// value turns the marker red.
												bool b_ok = (v.VerScorrimento == "Soddisfatta" && v.VerRibaltamento == "Soddisfatta" && v.VerPortante == "Soddisfatta");
												if (b_ok)
													ceView.setTooltip(String.Format("Verifiche {0}: soddisfatte", v.Nome));
												else
													ceView.setTooltip(String.Format("Verifiche {0}: non soddisfatte", v.Nome));
												if (b_ok) ceView.setColor(csiColor.green);
												else ceView.setColor(csiColor.red);
												ceView.addCircle(pp3[i_vid - 1].x, pp3[i_vid - 1].y, 5.0);
											}
                                        }
                                    }
								}
							}
						}
					}
				}
			}
			// Restores the model switched on at the start so the step configuration does not stay
			// active after drawing.
			if (!sStep.Equals(""))
				component.restoreModel(sStep);
			if (Log.bActive) Log.add("<-Acquedotto.Draw()");
		}
		public override string getDocumentTemplate(int index)
		{
			// The template path is built from the output path, the model extension without its
			// first character, and the index. Example: output "out\" and extension ".acq" give
			// "out\acq\object.Template.2.docx".
			string sResultPath = component.getOutputPath();
			string sTemplate = sResultPath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index + ".docx";
			return sTemplate;
		}
		/// <summary>
		/// Indexes 1 and 2 print the calculation report and index 3 prints the verification; other
		/// indexes do nothing. For an uncalculated network the user is asked to confirm, and
		/// answering no returns "". The method itself always returns "".
		/// </summary>
		public override string printDocument(int index, string title, int mode)
		{
			string sResultPath = component.getOutputPath();
			string sTemplate = sResultPath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index + ".docx";
			csiObject oCalc = component.getObject(3170, 1);
			csiActionCommand ac = new csiActionCommand(component, this);
			switch (index)
			{
				case 1:
					if (!component.bCalculate)
						if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
						ac.PrintProcess(title, printRelazioneCalcolo, sTemplate, mode);
					break;
				case 2:
					if (!component.bCalculate)
						if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
					ac.PrintProcess(title, printRelazioneCalcolo, sTemplate, mode);
					break;
				case 3:
					if (!component.bCalculate)
						if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
					ac.PrintProcess(title, printVerifica, sTemplate, mode);
					break;
			}
			return "";
		}
		public string printRelazioneCalcolo(string template, int mode)
		{
			//Copia i file di formule utilizzate
			component.printProcess = 0;
			string template_path = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
			string formula = csiParser.resolve(component, "CalcoloReteAcquedotto.Formula");
			component.printProcess = 5;
			component.printProcessLabel = "Tipologie utilizzate...";
			component.printProcess = 10;
			component.printProcessLabel = "Aggiornamento vertici...";
			component.printProcess = 20;
			component.printProcessLabel = "Formule di resistenza...";
				// The formula resolved for the calculation script is looked up in
				// AcqNet._ListofFormulaEx. Only a position above 0 copies its template; example:
				// position 2 copies "formulaResistenza2.docx" to "formulaResistenza.docx".
				int it = ExtStrings.indexOf(formula, AcqNet._ListofFormulaEx);
				if (it > 0)
					System.IO.File.Copy(template_path + "formulaResistenza" + it.ToString() + ".docx", template_path + "formulaResistenza.docx", true);
			string[] so = new string[] { "Circolare cava" };
			foreach (string s in so)
			{
					// For each section shape, first updates which types are used by pipes, then
					// prints the type list filtered to used entries (type 208, "Utilizzata=true").
					// The result is saved as "<shape>.docx" in the template folder.
					string file = template_path + "list.Tipologia.Forma2D." + s + ".docx";
					if (File.Exists(file))
					{
						component.UpdateUtilizzoTipologie(s, "Condotta");
						csiPrintDocument doc = new csiPrintDocument(component, "Tipologia", 1);
						doc.setFormatExt("docx");
						doc.addFilter(208, "Utilizzata=true");
						doc.open(file);
						doc.expandTables(true);
						doc.convertText();
						doc.close();
						File.Copy(doc.getOutput(), template_path + s + ".docx", true);
					}
			}
			component.printProcess = 25;
			// Both current objects are set before the document is opened.
			component.setCurrentObject(3170, 1);
			component.setCurrentObject(3132, 1);
			csiPrintDocument pdoc = new csiPrintDocument(component, "Acquedotto", index);
			// Uses the view format (default pdf); mode 1 uses the edit format (default docx)
			// instead.
			pdoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			if (mode == 1) pdoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			// The final name is built from two parts of the active file name plus ".Relazione di
			// calcolo." and the chosen extension.
			string sCalcoloReteOutput = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + pdoc.formatExt;
			if (pdoc.open(template, component.getOutputPath() + "acq\\"))
			{
				component.printProcessLabel = "Inclusione file...";
				pdoc.checkInclude();
				component.printProcess = 30;
				component.printProcessLabel = "Espansione blocchi...";
				pdoc.expandBlocks();
				component.printProcess = 35;
				component.printProcessLabel = "Espansione tabelle...";
				pdoc.expandTables(true);
				component.printProcess = 85;
				component.printProcessLabel = "Conversione testo...";
				pdoc.convertText();
				component.printProcess = 95;
				component.printProcessLabel = "Chiusura...";
				pdoc.close();
				component.printProcess = 100;
				// Moves the output to its final name. If the copy or delete fails, the generated
				// file's own path is returned instead. When the template cannot be opened, the
				// method returns "".
				try
				{
					File.Copy(pdoc.getOutput(), sCalcoloReteOutput, true);
					File.Delete(pdoc.getOutput());
					return sCalcoloReteOutput;
				}
				catch
				{
					return pdoc.getOutput();
				}
			}
			else
			{
				component.printProcessLabel = "Impossibile creare il documento";
				component.printProcess = 100;
				return "";
			}
		}
		public string printVerifica(string template, int mode)
        {
			// Runs the same expansion steps as the calculation report, but without progress
			// updates or renaming. Returns the generated path, or "" when the template cannot be
			// opened.
			csiPrintDocument pdoc = new csiPrintDocument(component, "Acquedotto", index);
			pdoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			if (mode == 1) pdoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			if (pdoc.open(template))
			{
				pdoc.checkInclude();
				pdoc.expandBlocks();
				pdoc.expandTables(true);
				pdoc.convertText();
				pdoc.close();
				return pdoc.getOutput();
			}
			return "";
		}
	}
}
