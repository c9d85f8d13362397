/*
 * Backs a single-instance property-grid object for importing a LandXML file. When the grid reports
 * a change to Filename (action 99), onChangeFilename reads the file's summary into stored
 * variables. It also rebuilds the static option lists that the Superfici and Reti drop-downs show.
 * The "Importa" command passes Filename to component.importFromLandXML through
 * csiActionCommand.ExecuteProcess. The option arrays are static, so every instance shares them,
 * and as built here each starts with the "(non assegnato)" placeholder.
 */
using System;
using System.Collections.Generic;

namespace selbeZa {

    public class csiImportLandXML : csiObject
    {
        #region loc
        public const string catGenerale = "A) Generale";       // Propietà Generali

        // Riepilogo
        public const string catRiepilogo = "B) Riepilogo";
        /// <summary>
        /// Shared by all instances and replaced wholesale by onChangeFilename. The Superfici and
        /// Reti getters read element 0 as their fallback, so each array needs at least one entry.
        /// </summary>
        public static string[] _ListofSuperfici = new string[] { "(non assegnato)" };
        public static string[] _ListofReti = new string[] { "(non assegnato)" };
        public const string catElementi = "E) Elementi da importare";
        #endregion

        public static LandXML landInfo;
        /// <summary>
        /// Unlike the other constructors, this one fixes the index at 0 and never calls init.
        /// </summary>
        public csiImportLandXML(csiComponent component) : base(component, 0)
        {
        }

        public csiImportLandXML(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing false for bInit builds the object without running init.
        /// </summary>
        public csiImportLandXML(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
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

        public override string objectName()
        {
            return "ImportLandXML";
        }

        public override int csiType()
        {
            return 298;
        }

        public override int getIcon(int mode)
        {
            return 1291;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string getOpenDialogFilter(string varname)
        {
            return "LandXML|*.xml;*.landxml";
        }

        /// <summary>
        /// Builds a new dictionary on every call, so the single command always gets number 1 (Count
        /// is 0 before the add). The title "Importa" is both the key and the text that
        /// ExecuteAction looks for in the resolved command key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Importa";
            cmd.icon = 1292;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is resolved before action 99 is tested, so the lookup runs even for grid
            // change notifications.
            string cmd = component.getCommandKey(getCommands(), action);

            // Datagrid OnChange
            if (action == 99)
            {
                // For action 99, param3 carries the name of the property that changed, and only
                // Filename triggers a reread. Any change still returns true, so it never reaches
                // the base handler.
                if (param3.Equals("Filename"))
                    onChangeFilename();
                return true;
            } else if (cmd.Contains("Importa"))
            {
                // With an empty filename nothing runs, but true is still returned, so the base
                // class does not handle the command either.
                if (Filename != "")
                    csiActionCommand.ExecuteProcess(component, this, "Importazione modello in LandXML", new executeProcessDelegateS(component.importFromLandXML), Filename);
                return true;
            } // Altrimenti esegui il comando di default
            // Actions other than 99, and commands whose key lacks "Importa", fall through to the
            // default handling.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public virtual void onChangeFilename()
        {

            // Uses a new local LandXML for each read and leaves the static landInfo untouched.
            LandXML landXML = new LandXML();
            landXML.readInfo(Filename);
            setVar("numPunti", landXML.numPoints);
            setVar("numSuperfici", landXML.surfaces.Count);
            setVar("numReti", landXML.networks.Count);
            List<string> tmp = new List<string>();
            tmp.Add("(non assegnato)");
            tmp.AddRange(landXML.getSurfaces());
            // The placeholder goes first, so a file with two surfaces yields three entries and
            // index 0 stays "(non assegnato)".
            _ListofSuperfici = tmp.ToArray();
            // Reusing the list is fine because ToArray already made a separate array for
            // _ListofSuperfici.
            tmp.Clear();
            tmp.Add("(non assegnato)");
            tmp.AddRange(landXML.getNetworks());
            _ListofReti = tmp.ToArray();
        }

        // Propietà visibili
        #region Propietà visibili
        // 1. Generale

        [System.ComponentModel.Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Seleziona file")]
        [System.ComponentModel.Description("File da importare")]
        [System.ComponentModel.Category(csiImportLandXML.catGenerale)]
        public string Filename
        {
            get { return getVarS("Filename"); }
            set { setVar("Filename", value); }
        }

        // B) Riepilogo

        [System.ComponentModel.DisplayName("Numero di punti")]
        [System.ComponentModel.Description("Numero di punti disponibili nel file")]
        [System.ComponentModel.Category(csiImportLandXML.catRiepilogo)]
        public int numPunti
        {
            // Read-only in the grid; the value only changes when onChangeFilename stores it after
            // a file is chosen.
            get { return getVarI("numPunti"); }
        }

        [System.ComponentModel.DisplayName("Numero di superfici")]
        [System.ComponentModel.Description("Numero di superfici disponibili nel file")]
        [System.ComponentModel.Category(csiImportLandXML.catRiepilogo)]
        public int numSuperfici
        {
            get { return getVarI("numSuperfici"); }
        }

        [System.ComponentModel.DisplayName("Numero di reti")]
        [System.ComponentModel.Description("Numero di reti disponibili nel file")]
        [System.ComponentModel.Category(csiImportLandXML.catRiepilogo)]
        public int numReti
        {
            get { return getVarI("numReti"); }
        }

        [System.ComponentModel.Description("Origine")]
        [System.ComponentModel.Category(csiImportLandXML.catRiepilogo)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Superfici
        {
            // Passes the current placeholder as the fallback value for the stored selection.
            get { return getCheckString("Superfici", _ListofSuperfici[0]); }
            set { setVar("Superfici", value); }
        }

        [System.ComponentModel.Description("Reti")]
        [System.ComponentModel.Category(csiImportLandXML.catRiepilogo)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Reti
        {
            get { return getCheckString("Reti", _ListofReti[0]); }
            set { setVar("Reti", value); }
        }

        // E) Elementi da importare

        [System.ComponentModel.DisplayName("Punti")]
        [System.ComponentModel.Description("Include i punti topografici")]
        [System.ComponentModel.Category(csiImportLandXML.catElementi)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool punti
        {
            get { return getVarB("punti"); }
            set { setVar("punti", value); }
        }
        #endregion

        /// <summary>
        /// Makes the grid show a drop-down for Superfici and Reti. Because the values are
        /// exclusive, the user can only pick from the list rather than type free text.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Picks the list by the name of the property being edited, and any other property
                // gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name == "Superfici")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofSuperfici);
                else if (context.PropertyDescriptor.Name == "Reti")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofReti);
                return null;
            }
        }
    }
}
