/*
 * Single-instance object (isSingle returns true) that offers publish, update, web-map link and
 * vector commands, and stores a server, account and password through getVarS and setVar.
 * ExecuteAction looks up the command title for the action. It sends Pubblica to pubblica and
 * Aggiorna to update, and hands every other title to the base class.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiGisManager : csiObject
	{
        public const string catPubblicazione = "P) Pubblicazione";

        /// <summary>
        /// Public fields with default connection values, kept apart from the Server, Account and
        /// Password properties stored through setVar.
        /// </summary>
        public string hostName = "www.gisportal.example";
        public string userName = "user@mail.example";
        public string password = "<password>";
        public string folderName = "www.gisportal.example/maps";

		public csiGisManager(csiComponent component) : base(component, 0)
		{
		}

		public csiGisManager(csiComponent component, int index) : base(component, index)
		{
		}

		public override string objectName()
		{
			return "GisManager";
		}

		public override string objectListName()
		{
			return "GisManager";
		}

		public override int csiType()
		{
			return (int)edsLibrary.Costanti.CSIOBJ_GISMANAGER;
		}

		public override int getIcon(int mode)
		{
			return (int)csiActionCommand.cmdIcon.iShell;
		}

		public override bool isSingle()
		{
			return true;
		}

		/// <summary>
		/// Command numbers follow the dictionary count when each entry is added. With an empty base
		/// set, Pubblica gets 1, Vectors is fixed at 1 and Aggiorna gets 4. Vectors targets the GIS
		/// vector object type instead of this object. Add throws ArgumentException if the base set
		/// already holds one of these titles.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands=base.getCommands();

            if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

			csiActionCommand cmd=new csiActionCommand(component,this);
			cmd.cmd=commands.Count+1;
			cmd.bSend2obj=true;
			cmd.ot_type=csiType();
			cmd.icon=(int)csiActionCommand.cmdIcon.iSave;
			cmd.title="Pubblica";
			cmd.bDataEditView=true;
            cmd.bCADView = true;
			commands.Add(cmd.title,cmd);

            cmd = new csiActionCommand(component, this);
            // A link command whose target address is carried in filename.
            cmd.cmd = (int)csiActionCommand.cmdType.cmdLink;
            cmd.ot_type = csiType();
            cmd.icon = (int)csiActionCommand.cmdIcon.iSave;
            cmd.title = "WebGIS";
            cmd.filename = "http://www.gisviewer.example/getMap.html";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = (int)edsLibrary.Costanti.CSIOBJ_GISVECTOR;
            cmd.icon = (int)csiActionCommand.cmdIcon.iSave;
            cmd.title = "Vectors";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
			cmd.cmd=commands.Count+1;
			cmd.bSend2obj=true;
			cmd.ot_type=csiType();
			cmd.icon=(int)csiActionCommand.cmdIcon.iUpdate;
			cmd.title="Aggiorna";
			cmd.bDataEditView=true;
			commands.Add(cmd.title,cmd);

			return commands;
		}

		/// <summary>
		/// Virtual, so a derived class can produce the file; this version writes nothing and
		/// returns false.
		/// </summary>
		public virtual bool makeKML(string filename)
		{
			return false;
		}

		public void update()
		{
		}

		/// <summary>
		/// Delegates to makeKML with a fixed file path.
		/// </summary>
		public void pubblica(string urlBase, string[] layers)
		{
			makeKML("W:\\pippo.kml");
		}

		[Description("Server ftp di pubblicazione")]
		[Category("A) Generale")]
		public string Server
		{
			get { return getVarS("Server"); }
			set { setVar("Server", value); }
		}

		[Description("Account del server ftp")]
		[Category("A) Generale")]
		public string Account
		{
			get { return getVarS("Account"); }
			set { setVar("Account", value); }
		}

		[Description("Password del server ftp")]
		[Category("A) Generale")]
		public string Password
		{
			get { return getVarS("Password"); }
			set { setVar("Password", value); }
		}

		/// <summary>
		/// The command table is rebuilt here so the action number maps to the titles getCommands
		/// assigns.
		/// </summary>
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{
			string cmd=component.getCommandKey(getCommands(), action);
			if(cmd.Equals("Pubblica"))
			{
				pubblica("", null);
				return true;
			}
			else if(cmd.Equals("Aggiorna"))
			{
				update();
				return true;
			}
			else return base.ExecuteAction(sender, action, param1, param2, param3);
		}
	}
}
