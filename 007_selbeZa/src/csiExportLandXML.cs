/*
 * Defines a single-instance object (type 297, the type csiBIMManager's LandXML export entry
 * targets) that holds an output file name and a punti flag. Its one command, "Esporta", hands
 * component.export2LandXML and the file name to csiActionCommand.ExecuteProcess. Nothing is
 * launched while Filename is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiExportLandXML : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catElementi = "E) Elementi da esportare"; 

        public csiExportLandXML(csiComponent component)
            : base(component, 0)
        {
        }
        public csiExportLandXML(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        /// <summary>
        /// Unlike the fire classes, this constructor honours bInit and skips init when it is false.
        /// </summary>
        public csiExportLandXML(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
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
            return "ExportLandXML";
        }
        public override int csiType()
        {
            return 297;
        }
        public override int getIcon(int mode)
        {
            return 1291;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// The command list holds one entry, numbered 1 from list.Count + 1, and flagged bSend2obj
        /// so the action comes back to this object.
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
            cmd.title = "Esporta";
            cmd.icon = 1292;
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);
            return list;
        }
        /// <summary>
        /// COMMAND_SELECT is accepted first. Any title containing "Esporta" is then handled here,
        /// and other actions go to the base class.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            String cmdtitle = component.getCommandKey(getCommands(), action);

            if (action == (int)CSIAPP.csiAppCommand.COMMAND_SELECT)
            {
                return true;
            }
            else if (cmdtitle.Contains("Esporta"))
            {
                // Lancia il processo in modo separato
                if (this.Filename != "")
                {
                        // export2LandXML is wrapped in an executeProcessDelegateS and receives
                        // Filename as its string argument. The caption is the label passed to
                        // ExecuteProcess.
                        csiActionCommand.ExecuteProcess(component, this, "Esportazione modello in LandXML",
                            new executeProcessDelegateS(component.export2LandXML), this.Filename);
                }
                // The action counts as handled even when Filename is empty and nothing was
                // launched.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // PUBLIC PROPERTIES
        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        [DisplayName("Seleziona file"), Description("File da esportare"), Category(catGenerale)]
        public string Filename { get { return this.getVarS("Filename"); } set { setVar("Filename", value); } }
        [DisplayName("Punti"), Description("Include i punti topografici"), Category(catElementi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool punti { get { return (this.getVarB("punti")); } set { setVar("punti", value); } }
        
    }
}
