/*
 * Records references to external model files. Each entry holds a name, description, type and a
 * Riferimento path, and offers "Apri" and "Aggiorna" commands. addModello fills a new entry from a
 * loaded component, mapping its extension to a type and storing a project-relative path. getPath
 * rebuilds the full path used for opening and by getComponent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace selbeZa
{
	public class zenlelixModel : zenlelixFacility
	{
        public zenlelixModel(zenlelixComponent component) : base(component, 0) { }
		public zenlelixModel(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}
		public zenlelixModel(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		#region case list
		/// <summary>
		/// Parallel arrays: position k of one matches position k of the other, and
		/// getFilterImportData and addModello index both by the same counter.
		/// </summary>
		public static string[] _ListofTipoModel = new string[] {"Acquedotto", "Fognatura", "Reti di deflusso", "Legge di pioggia", "Blocchi di ancoraggio", "Verifiche idrauliche", "Invarianza", "Condotte interrate", "DTM", "Laminazione", "Disegno pozzetti" };
		public static string[] _ListofExtModel = new string[] { "acq", "fgn", "def", "legpio", "blanc", "veridr", "inv", "condint", "dtm", "lamina", "pozz" };
#endregion

#region Accesso agli attributi di classe
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get
			{
				return getVarS("Descrizione");
			}
		}

		[Description("Tipologia del riferimento")]
		public string Tipo
		{
			get
			{
				return getVarS("Tipo");
			}
		}

		[Description("Riferimento")]
		[Category("A) Generale")]
		public string Riferimento
		{
			get
			{
				return getVarS("Riferimento");
			}
			set
			{
				setVar("Riferimento", value);
			}
		}
#endregion

		public override string objectName()
		{
			return "Model";
		}
		public override string objectListName()
		{
			return "Models";
		}
		public override int zenlelixType()
		{
			return 149;
		}
		public override int getIcon(int mode)
		{
			return 1141;
		}

		public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
		{
				return zenlelixCheck.getTrue();
		}

		public override string[] getHideProperties()
		{
			return new string[] { "Tipologia", "Costo", "TipoElemento", "Stile", "X", "Y", "Z", "XLog", "YLog", "ZLog", "Lat", "Lng", "X2", "Y2", "rotZ" };
		}

		public override bool isAlternativeNew()
		{
			return true;
		}

		public override void onAlternativeNewObject()
		{
			zenlelixComponent mapfile =zenlelixActionCommand.createNewModel(component, this, true);
			if( mapfile!=null)
			{
				addModello(mapfile);
			}
		}
		
		/// <summary>
		/// Rebuilt on every call and keyed by title. cmd numbers follow insertion order ("Apri" 1,
		/// "Aggiorna" 2), and ExecuteAction maps an action back to its title through getCommandKey.
		/// </summary>
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> _ListofCommands = new Dictionary<string, zenlelixActionCommand>();

			zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = _ListofCommands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = 321;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.title = "Apri";
			cmd.bDataListView = true;
			cmd.bDataEditView = true;
			_ListofCommands.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = _ListofCommands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = 1087;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.title = "Aggiorna";
			cmd.bDataListView = true;
			cmd.bDataEditView = true;
			_ListofCommands.Add(cmd.title, cmd);

			return _ListofCommands;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string ss=component.getCommandKey(getCommands(), action);
			if (ss.Equals("Apri"))
			{
				if (File.Exists(getPath()))
				{
					zenlelixActionCommand.openComponent(component, this, getPath());
				}
				return true;
			}
			else if (ss.Equals("Aggiorna"))
			{
				update();
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0)			// Nuovo
				ac.columns = "Nome;Descrizione;Tipo;Riferimento";
			return ac;
		}

		public override bool canLoadExternalData(int mode)
		{
			return (_ListofTipoModel.Length>0);
		}
				
		/// <summary>
		/// Produces one "File &lt;type&gt;|*.&lt;ext&gt;" pair per entry, joined by "|", e.g. "File
		/// Acquedotto|*.acq|File Fognatura|*.fgn|...".
		/// </summary>
		public override string getFilterImportData(int mode)
		{
			string ss="";
			for(int i=1;i<=_ListofTipoModel.Length;i++)
			{
				if( i> 1)
					ss+="|";
				ss+="File "+_ListofTipoModel[i-1]+"|*."+_ListofExtModel[i-1];
			}

			return ss;
		}
		public override bool loadExternalData(string filename)
		{
			if (zenlelixComponent.getTypeZenlelixFile(filename) < 0)
				return false;

			zenlelixComponent mapfile=zenlelixActionCommand.createComponent(component, this, filename);
			if( mapfile!=null)
			{
				addModello(mapfile);
				mapfile = null;
			return true;
			}
			return false;
		}

		/// <summary>
		/// The entry is written to the object returned by getObject(149, 0), 149 being this class's
		/// own type, rather than to this instance. createDataRow gives it a new row before defaults
		/// and the model info are applied.
		/// </summary>
		public zenlelixModel addModello(zenlelixComponent cmp)
		{
			string fn = cmp.getActiveFileName(0);
			zenlelixModel model = (zenlelixModel)component.getObject(149, 0);
			model.createDataRow();					// crea la nuova riga nel DataTable relativo ad oggMap e l'indice della riga corrispondente diviene quello del nuovo oggetto
			model.setDefault();
			model.setVar("Nome", cmp.getModelInfo("Nome"));
			model.setVar("Descrizione", cmp.getModelInfo("Descrizione"));
			model.setVar("Tipo", cmp.getModelInfo("Tipo"));

			// n is used as a 1-based position, read as _ListofTipoModel[n-1]; an n of 0 or less
			// keeps the Tipo from the model info.
			int n = ExtStrings.indexOf(Path.GetExtension(fn).Substring(1), _ListofExtModel);
			if( n>0)
				model.setVar("Tipo", _ListofTipoModel[n-1]);

			string rif=fn;

			// A file in the project's folder is stored by file name only. Otherwise the path
			// relative to the project folder is stored, e.g. sub\a.fgn, or ..\x\a.fgn for a file
			// outside that folder.
			if (fn.Equals(Path.GetDirectoryName(component.FileName) + "\\" + Path.GetFileName(fn)))
				rif = Path.GetFileName(fn) ;
			else
			{
				string rp = ExtPath.RelativePath(Path.GetDirectoryName(component.FileName),fn);
				if (!rp.StartsWith(".."))
					rif = Path.GetDirectoryName(rp) + "\\" + Path.GetFileName(fn);
				else
					rif = Path.GetDirectoryName(rp) + "\\" + Path.GetFileName(rp);

			}

			model.Riferimento = rif;

			component.addNewObject(model);

			return model;
		}

		/// <summary>
		/// %INSTALLDIR% is replaced with edsPath. A rooted result is returned as is; otherwise it
		/// is appended by plain string concatenation to getActiveFileName(3).
		/// </summary>
		public string getPath()
		{
			string path="";
			string fn = Riferimento.Replace("%INSTALLDIR%", component.edsPath);
			if (System.IO.Path.IsPathRooted(fn))
				return fn;
			path = component.getActiveFileName(3) + fn;
			return path;
		}

		/// <summary>
		/// Returns an already loaded component whose FileName equals getPath, ignoring case;
		/// otherwise creates a new one on every call that finds no match.
		/// </summary>
		public zenlelixComponent getComponent()
		{
			foreach (zenlelixComponent cmp in component.components)
			{
				if (cmp.FileName.Equals(getPath(), StringComparison.CurrentCultureIgnoreCase))
					return cmp;
			}

			return zenlelixActionCommand.createComponent(component, this, getPath());
		}

		public void update()
		{
		}
	}
}
