/*
 * Represents the single LandXML export object: it holds the target file name and a points option,
 * and offers one Esporta command. When that command runs with a file name set, ExecuteAction
 * passes component.export2LandXML and the file name to ExecuteProcess under a progress title. With
 * no file name it does nothing but still reports the action as handled. Its type code is the one
 * the BIM manager's LandXML export entry opens as a dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixExportLandXML : zenlelixObject
	{
		public const String catGenerale = "A) Generale";
		public const String catElementi = "E) Elementi da esportare";

		public zenlelixExportLandXML(zenlelixComponent component):base(component,0){ }

		public zenlelixExportLandXML(zenlelixComponent component, int index):base(component, index){ init(); }
		/// <summary>
		/// Only this constructor lets the caller skip init by passing false.
		/// </summary>
		public zenlelixExportLandXML(zenlelixComponent component, int index, bool bInit):base(component, index)
		{
			if(bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		public override String objectName()
		{
			return "ExportLandXML";
		}

		public override int zenlelixType()
		{
			return TYPE_EXPORTLANDXML;
		}

		public override int getIcon(int mode)
		{
			return 1291;
		}

		public override bool isSingle()
		{
			return (true);
		}

		public override Dictionary<String, zenlelixActionCommand> getCommands()
		{
			Dictionary<String, zenlelixActionCommand> objList = new Dictionary<string, zenlelixActionCommand>();

			zenlelixActionCommand objCmd = null;

			// Funzione del menu
			objCmd = new zenlelixActionCommand(component, this);
			// As the first entry, the command gets cmd 1, and bSend2obj sends it back to this
			// object.
			objCmd.cmd = objList.Count + 1;
			objCmd.bSend2obj = true;
			objCmd.ot_type = this.zenlelixType();
			objCmd.objID = this.ID;
			objCmd.title = "Esporta";
			objCmd.icon = 1292;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			return objList;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			String title = component.getCommandKey(getCommands(), action);

			if (action == ACTION_CALL_NODIALOG)
				return true;

			// The branch is chosen from the title found for the action, so Esporta has to stay in
			// the command's title.
			if (title.Contains("Esporta"))
			{
				// An empty Filename skips the export but still returns true.
				if (this.Filename != "")
				{
					zenlelixActionCommand.ExecuteProcess(component, this, "Esportazione modello in LandXML", new executeProcessDelegateS(component.export2LandXML), this.Filename);
				}

				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Nome del file in esportazione
		/// </summary>
		[Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Seleziona file")]
		[Description("File da esportare")]
		[Category(catGenerale)]
		public String Filename
		{
			get { return (getVarS("Filename")); }
			set { setVar("Filename", value); }
		}


		/// <summary>
		/// Include i punti topografici
		/// </summary>
		[DisplayName("Punti")]
		[Description("Include i punti topografici")]
		[Category(catElementi)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public Boolean punti
		{
			// Stored in the variable store under the key punti.
			get { return (getVarB("punti")); }
			set { setVar("punti", value); }
		}

		
	}
}
