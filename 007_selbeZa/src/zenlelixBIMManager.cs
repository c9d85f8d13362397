/*
 * Defines the single BIM management object, which offers a menu of IFC and LandXML commands and
 * stores an on/off switch as AmbienteBIM. getCommands builds the menu keyed by title.
 * ExecuteAction turns an action number back into a title through the component and sends the IFC
 * explore and type-creation commands to the IFC service, leaving the rest to the base class. The
 * two LandXML entries do not come back here; they open the dialogs of the import and export
 * objects whose type codes they carry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixBIMManager : zenlelixObject
	{
		/// <summary>
		/// Unlike the indexed constructor, this one does not call init, so the object stays as the
		/// base constructor left it.
		/// </summary>
		public zenlelixBIMManager(zenlelixComponent component):base(component,0){ }

		public zenlelixBIMManager(zenlelixComponent component, int index):base(component, index){ init(); }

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
			return "BIMManager";
		}

		public override int zenlelixType()
		{
			return TYPE_BIMMANAGER;
		}

		public override int getIcon(int mode)
		{
			return 1290;
		}

		public override bool isSingle()
		{
			return (true);
		}

		/// <summary>
		/// The list is rebuilt on every call and keyed by title, and ExecuteAction depends on these
		/// exact titles, so renaming one changes how it is dispatched. The first four commands get
		/// cmd values 1 to 4 from the running count, and bSend2obj sends them back to this object.
		/// </summary>
		public override Dictionary<String, zenlelixActionCommand> getCommands()
		{
			Dictionary<String, zenlelixActionCommand> objList = new Dictionary<string, zenlelixActionCommand>();

			zenlelixActionCommand objCmd = null;

			// Importa modello
			objCmd = new zenlelixActionCommand(component, this);
			objCmd.cmd = objList.Count + 1;
			objCmd.bSend2obj = true;
			objCmd.ot_type = this.zenlelixType();
			objCmd.objID = this.ID;
			objCmd.title = "Importa modello Ifc";
			objCmd.icon = 1291;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			// Crea tipologie
			objCmd = new zenlelixActionCommand(component, this);
			objCmd.cmd = objList.Count + 1;
			objCmd.bSend2obj = true;
			objCmd.ot_type = this.zenlelixType();
			objCmd.objID = this.ID;
			objCmd.title = "Crea tipologie da formato Ifc";
			objCmd.icon = 1291;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			// Esplora modello
			objCmd = new zenlelixActionCommand(component, this);
			objCmd.cmd = objList.Count + 1;
			objCmd.bSend2obj = true;
			objCmd.ot_type = this.zenlelixType();
			objCmd.objID = this.ID;
			objCmd.title = "Esplora modello Ifc";
			objCmd.icon = 1291;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			// Esporta modello
			objCmd = new zenlelixActionCommand(component, this);
			objCmd.cmd = objList.Count + 1;
			objCmd.bSend2obj = true;
			objCmd.ot_type = this.zenlelixType();
			objCmd.objID = this.ID;
			objCmd.title = "Esporta modello Ifc";
			objCmd.icon = 1291;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			// Importa LandXML
			objCmd = new zenlelixActionCommand(component, this);
			// The LandXML entries use ACTION_CALL_DIALOG with the import or export object's type
			// code and objID 1 instead of routing to this object.
			objCmd.cmd = ACTION_CALL_DIALOG;
			objCmd.ot_type = TYPE_IMPORTLANDXML;
			objCmd.objID = 1;
			objCmd.title = "Importa modello LandXML";
			objCmd.icon = 1292;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			// Esporta LandXML
			objCmd = new zenlelixActionCommand(component, this);
			objCmd.cmd = ACTION_CALL_DIALOG;
			objCmd.ot_type = TYPE_EXPORTLANDXML;
			objCmd.objID = 1;
			objCmd.title = "Esporta modello LandXML";
			objCmd.icon = 1292;
			objCmd.bDataEditView = true;
			objList.Add(objCmd.title, objCmd);

			return objList;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			// getCommands is rebuilt here so the action number can be mapped back to its title;
			// this lookup runs before the no-dialog check.
			String title = component.getCommandKey(getCommands(), action);

			if (action == ACTION_CALL_NODIALOG)
				return true;

			// Dispatch is by title text: "Esplora modello Ifc" starts with Esplora and "Crea
			// tipologie da formato Ifc" contains tipologie. The IFC import and export titles match
			// neither and fall through to the base class.
			if (title.StartsWith("Esplora"))
			{
				zenlelixActionCommand.LaunchIfcService(component, this, "explore");
				
				return true;
			}
			else if (title.Contains("tipologie"))
			{
				zenlelixActionCommand.LaunchIfcService(component, this, "maketype");

				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Attiva/Disattiva le funzioni BIM in tutti gli elementi
		/// </summary>
		[DisplayName("Ambiente BIM")]
		[Description("Attiva/Disattiva le funzioni BIM in tutti gli elementi")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public Boolean AmbienteBIM
		{
			// The value is kept in the object's variable store under the key AmbienteBIM, the same
			// name as the property.
			get { return (getVarB("AmbienteBIM")); }
			set { setVar("AmbienteBIM", value); }
		}
	}
}
