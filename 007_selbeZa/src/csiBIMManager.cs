/*
 * Defines a single-instance object (type 299) that offers a menu of IFC and LandXML commands and
 * handles some of them. getCommands builds a dictionary keyed by command title. ExecuteAction uses
 * component.getCommandKey to turn the incoming action number back into one of those titles, then
 * matches on the title text. The AmbienteBIM flag is kept in the shared variable store through
 * getVarB and setVar, like every other property here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    public class csiBIMManager : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init.
        /// </summary>
        public csiBIMManager(csiComponent component)
            : base(component, 0)
        {
        }
        public csiBIMManager(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "BIMManager";
        }
        public override int csiType()
        {
            return 299;
        }
        public override int getIcon(int mode)
        {
            return 1290;
        }
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Each of the four IFC commands gets its number from list.Count + 1 before it is added, so
        /// they are numbered 1 to 4 in insertion order. Titles are the dictionary keys, so two
        /// commands with the same title would make Add throw ArgumentException.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;
            cmd = new csiActionCommand(component, this);
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Importa modello Ifc";
            cmd.icon = 1291;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Crea tipologie da formato Ifc";
            cmd.icon = 1291;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Esplora modello Ifc";
            cmd.icon = 1291;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);


            cmd = new csiActionCommand(component, this);
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Esporta modello Ifc";
            cmd.icon = 1291;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);

            // LandXML
            cmd = new csiActionCommand(component, this);
            // The LandXML entries have no bSend2obj flag and use the CREAOGGETTO command instead
            // of a local number. Their ot_type values point at other object types, and 297 is the
            // type csiExportLandXML returns.
            cmd.cmd = (int)csiAppCommand.CREAOGGETTO;
            cmd.ot_type = 298;
            cmd.objID = 1;
            cmd.title = "Importa modello LandXML";
            cmd.icon = 1292;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiAppCommand.CREAOGGETTO;
            cmd.ot_type = 297;
            cmd.objID = 1;
            cmd.title = "Esporta modello LandXML";
            cmd.icon = 1292;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);

            return list;
        }
        /// <summary>
        /// The title is looked up before COMMAND_SELECT is tested, so any action is resolved
        /// against a fresh getCommands list. "Esplora" matches command 3 and "tipologie" matches
        /// command 2, and both go to LaunchIfcService. "Importa modello Ifc", "Esporta modello Ifc"
        /// and any other action fall through to the base class.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            String cmdtitle = component.getCommandKey(getCommands(), action);
            if (action == (int)CSIAPP.csiAppCommand.COMMAND_SELECT)
            {
                return true;
            }
            else if( cmdtitle.StartsWith( "Esplora"))
            {
                csiActionCommand.LaunchIfcService(component, this, "explore");
                return true;
            }
            else if (cmdtitle.Contains( "tipologie"))
            {
                csiActionCommand.LaunchIfcService(component, this, "maketype");
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // PUBLIC PROPERTIES
        [DisplayName("Ambiente BIM"), Description("Attiva/Disattiva le funzioni BIM in tutti gli elementi"), Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool AmbienteBIM { get { return (this.getVarB("AmbienteBIM")); } set { setVar("AmbienteBIM", value); } }
    }
}
