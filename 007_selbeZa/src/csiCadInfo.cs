/*
 * Stores the settings of a CAD view window as named variables of a csiObject: the class the view
 * is bound to, the window bounds, and display options. The property grid uses the attributes to
 * group and describe each property, and getCommands adds a command that opens the view's
 * properties. The category constants and the quality and layer mode lists are static, as is the
 * cadView reference shared by every instance.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// CAD INFO

    public class csiCadInfo : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catFiltro = "F) Filtro";
        public const string catGriglia = "G) Griglia";
        public const string catLayer = "L) Layer";
        public const string catSnap = "S) Snap";
        public const string catCarattere = "T) Carattere";
        public const string catVisualizzazione = "W) Visualizzazione";
        public static string[] _ListofQualityMode = new string[] { "Normale", "Bozza" };
        public static string[] _ListofLayerMode = new string[] { "Standard", "Elemento", "Tipologia", "Tags", "Unico" };

        /// <summary>
        /// Reports that standard values exist and are exclusive, yet GetStandardValues returns
        /// null, so this converter offers no list of choices.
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
                return null;
            }
        }
        /// <summary>
        /// Static, so a single view reference is shared by every csiCadInfo.
        /// </summary>
        public static IEdsCADView cadView = null;
        public override string objectName() { return "CadInfo"; }
        public override string objectListName() { return "CadInfo"; }
        public override int csiType() { return 256 + 45; }

        public csiCadInfo(csiComponent component) : base(component) { }
        /// <summary>
        /// Only this overload calls init, which does nothing here.
        /// </summary>
        public csiCadInfo(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
        }
        /// <summary>
        /// Returns the same DWG/DXF file filter whatever variable is asked about.
        /// </summary>
        public override string getOpenDialogFilter(string varname)
        {
            return "Disegni cad|*.dwg;*.dxf";
        }

        /// PUBLIC INTERFACE
        public void setBound(int X, int Y, int Width, int Height)
        {
            // The assignments go through the properties below, so the bounds end up stored as the
            // X, Y, Width and Height variables.
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }
        /// <summary>
        /// Extends the base command list, or a new one when the base returns null, with a
        /// "Proprietà vista" command keyed by its title. Dictionary.Add throws ArgumentException if
        /// the base list already holds that title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> lst = base.getCommands();
            csiActionCommand action;
            if (object.Equals(lst, null))
                lst = new Dictionary<string, csiActionCommand>();
            action = new csiActionCommand(component, this);
            action.cmd = 118;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Proprietà vista";
            action.icon = 35;
            action.bDataEditView = true;
            lst.Add(action.title, action);
            return lst;
        }

        /// PUBLIC VARIABLES
        [System.ComponentModel.Description("Classe a cui la vista CAD è associata"), System.ComponentModel.Category("A) Generale"), System.ComponentModel.Browsable(false)]
        public int objType
        {
            get { return getVarI("objType"); }
            set { setVar("objType", value); }
        }
        [System.ComponentModel.Description("Vista dell'oggetto"), System.ComponentModel.Category("A) Generale")]
        public string Vista
        {
            // Read-only: the name of the object registered for objType, with no stored variable
            // behind it.
            get { return component.getObject(objType).objectName(); }
        }
        [System.ComponentModel.Description("Sottovista dell'oggetto"), System.ComponentModel.Category("A) Generale")]
        public string Sottovista
        {
            get { return getVarS("Sottovista"); }
            set { setVar("Sottovista", value); }
        }
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)), System.ComponentModel.Description("Visualizza i riferimenti"), System.ComponentModel.Category("W) Visualizzazione")]
        public bool Riferimenti
        {
            get
            {
                // An empty or "0" stored value reads as true, so references are shown by default;
                // any other stored value is interpreted by getVarB.
                string res = getVarS("Riferimenti");
                if (res.Equals("") || res.Equals("0"))
                    return true;
                return getVarB("Riferimenti");
            }
            set { setVar("Riferimenti", value); }
        }

        [System.ComponentModel.Description("Posizione X della finestra"), System.ComponentModel.Category("W) Visualizzazione")]
        public int X
        {
            get { return getVarI("X"); }
            set { setVar("X", value); }
        }
        [System.ComponentModel.Description("Posizione Y della finestra"), System.ComponentModel.Category("W) Visualizzazione")]
        public int Y
        {
            get { return getVarI("Y"); }
            set { setVar("Y", value); }
        }
        [System.ComponentModel.Description("Altezza della finestra"), System.ComponentModel.Category("W) Visualizzazione")]
        public int Height
        {
            get { return getVarI("Height"); }
            set { setVar("Height", value); }
        }
        [System.ComponentModel.Description("Larghezza della finestra"), System.ComponentModel.Category("W) Visualizzazione")]
        public int Width
        {
            get { return getVarI("Width"); }
            set { setVar("Width", value); }
        }
        [System.ComponentModel.Description("Vista libera"), System.ComponentModel.Category("W) Visualizzazione")]
        public int VistaLibera
        {
            get { return getVarI("VistaLibera"); }
            set { setVar("VistaLibera", value); }
        }
    }
}
