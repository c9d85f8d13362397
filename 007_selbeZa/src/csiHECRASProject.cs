/*
 * Represents the single HEC-RAS project object of type 1203 and exposes three commands: import,
 * export and run. Importing reads the project file into a HECRAS model, then reads its current
 * geometry file from the same folder, and fill rebuilds rivers, reaches and junctions from that
 * model after clearing the existing ones. Exporting asks makeModelHECRAS for a model and writes
 * its PRJ lines beside the active file. ExecuteAction ties the commands to these methods by
 * matching the titles built in getCommands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using csiDataLibrary;

namespace selbeZa
{
    public class csiHECRASProject : csiObject
    {
        private const string catGeneral = "A) General";

        private string filenameRpt;
        public csiHECRASProject(csiComponent component) : base(component)
        {

        }
        public csiHECRASProject(csiComponent component, int index) : base(component, index) { init(); }
        public csiHECRASProject(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();

        }
        public override void init()
        {
            base.init();


        }
        /// <summary>
        /// Builds the command table afresh on each call; command numbers come from dict.Count + 1,
        /// so Import, Export and Run get 1, 2 and 3 in insertion order, and the titles are the keys
        /// that ExecuteAction compares against.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand action;

            action = new csiActionCommand(component, this);

            action.cmd = dict.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            // Import is bound to object ID 1, while Export and Run use this object's own ID.
            action.objID = 1;
            action.icon = 1193;  //SmbProjectNew;
            action.title = "Import PRJ file";
            action.bDataEditView = true;
            dict.Add(action.title, action);

            action = new csiActionCommand(component, this);

            action.cmd = dict.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = this.ID;
            action.title = "Export PRJ file";
            action.icon = 2;  //SmbDataBaseExplorer;
            action.bDataEditView = true;
            action.bDataTreeView = false;
            dict.Add(action.title, action);

            action = new csiActionCommand(component, this);

            action.cmd = dict.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = this.ID;
            action.icon = 1055;
            action.title = "Run";
            action.bDataEditView = true;
            action.bCADView = true;
            dict.Add(action.title, action);

            return dict;
        }
        public override string objectName()
        {
            return "HECRASProject";
        }
        public override int csiType()
        {
            return 1203;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }
        public override Boolean isSingle()
        {
            return true;
        }

        /// <summary>
        /// Clearing the four object types first means a repeated import replaces the earlier data
        /// instead of adding duplicates. Rivers are added before reaches, which carry their river
        /// name and point list, and junctions come last.
        /// </summary>
        public void fill(HECRAS hecras)
        {
            component.clearData(1204); // tutti reaches
            component.clearData(1205); // tutti i rivers
            component.clearData(1206); //tutti i points
            component.clearData(1201); // tutti junction
            Title = hecras.project.title;

            foreach (HECRAS.Geom.River river in hecras.getCurGeom().rivers)
            {
                csiHECRASRiver.add(component, river.Name);
            }
            foreach (HECRAS.Geom.Reach reach in hecras.getCurGeom().reachs)
            {
                csiHECRASReach.add(component, reach.Name, reach.River, reach.points);
            }
            foreach (HECRAS.Junction junction in hecras.junctions)
            {
                csiHecRasJunction.add(component, junction.title, junction.description);
            }
        }


        /// <summary>
        /// Reads the project file, then, when the current geometry names a file, opens it at the
        /// project path with the extension replaced by that name; for example river.prj with g01
        /// becomes river.g01. fill runs even when no geometry file is named.
        /// </summary>
        public void importPRJ(string filename)
        {
            StreamReader sr = new StreamReader(filename);
            if (!Equals(sr, null))
            {
                HECRAS hecras = new HECRAS();
                hecras.importProjectFile(sr);
                sr.Close();

                if (!hecras.getCurGeom().file.Equals(""))
                {
                    sr = new StreamReader(Path.ChangeExtension(filename, hecras.getCurGeom().file));
                    if (!Equals(sr, null))
                    {
                        hecras.getCurGeom().import(sr);
                        sr.Close();
                    }
                }
                fill(hecras);


            }
        }
        /// <summary>
        /// getAsPrjFile runs inside a catch-all, so a failure leaves lines null and no file is
        /// written; WriteAllLines replaces any existing file at that path.
        /// </summary>
        public bool exportPRJ(string filename)
        {
            HECRAS hecras = makeModelHECRAS();
            string[] lines = null;
            try
            {

                lines = hecras.getAsPrjFile();
            }
            catch (Exception)
            {
            }

            if (!Equals(lines, null))
                System.IO.File.WriteAllLines(filename, lines);

            return true;
        }


        public HECRAS makeModelHECRAS()
        {

            HECRAS hecras = new HECRAS();
            return hecras;

        }
        public void retrieveResultsHECRAS(HECRAS hecras)
        {

        }

        /// <summary>
        /// Passed as the callback to CalculateProcess; it resets the progress counter and label,
        /// empties the message list and returns that list as its result.
        /// </summary>
        public List<csiObjectMsgLink> run(int mode)
        {

            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();

            return component.messages;
        }


        /// <summary>
        /// Declares an exclusive value list but returns no entries.
        /// </summary>
        private class objStringConverter : StringConverter

        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
        #region "CSI (In-Series)"



        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]

        [Description("Title")]
        [Category(catGeneral)]
        public string Title { get { return getVarS("Title"); } set { setVar("Title", value); } }



        /// <summary>
        /// The getter stores the current number of type 1101 objects through setVarI and returns
        /// that, so the displayed count follows the component's data rather than what the setter
        /// wrote; Reservoirs and Pipes do the same with types 1104 and 1106.
        /// </summary>
        [DisplayName("Junctions")]
        [Description("Junctions")]
        [Category(catGeneral)]
        public int Junctions { get { return setVarI("Junctions", component.getDataCount(1101)); } set { setVar("Junctions", value); } }

        [DisplayName("Reservoirs")]
        [Description("Reservoirs")]
        [Category(catGeneral)]
        public int Reservoirs { get { return setVarI("Reservoirs", component.getDataCount(1104)); } set { setVar("Reservoirs", value); } }

        [DisplayName("Pipes")]
        [Description("Conduits")]
        [Category(catGeneral)]
        public int Tratti { get { return setVarI("Tratti", component.getDataCount(1106)); } set { setVar("Tratti", value); } }

        #endregion
        /// <summary>
        /// Dispatches on the title that getCommandKey finds for the action number; keys that match
        /// no branch fall through to the base class.
        /// </summary>
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string readkey = component.getCommandKey(getCommands(), action);


            if (readkey.Equals("Import PRJ file"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Select a PRJ file", "PRJ files|*.PRJ", "");
                // An empty name from the dialog means nothing was chosen, and the action still
                // counts as handled.
                if (!filename.Equals(""))
                {
                    importPRJ(filename);

                }

                return true;

            }
            else if (readkey.Equals("Run"))
            {

                csiActionCommand action1 = new csiActionCommand(component, sender);
                action1.CalculateProcess("Run", run, 0);

                // After the run, the report is opened from the active file's path with an rpt
                // extension, so model.prj becomes model.rpt.
                csiActionCommand.ShowInternalTextEditor(component, this, Path.ChangeExtension(component.getActiveFileName(0), "rpt"));

                return true;
            }
            else if (readkey.Contains("Export"))
            {

                // Export is matched with Contains and writes next to the active file, with its
                // extension replaced by .PRJ.
                string filename = component.getActiveFileName(0);
                filename = Path.ChangeExtension(filename, ".PRJ");

                if (!exportPRJ(filename))
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                }
                else
                {
                    csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                }
                return true;
            }





            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
