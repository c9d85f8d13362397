/*
 * Defines four csiObject classes that persist window and view settings as named variables: a
 * record of an opened view (object type, ID, editor, bounds and file name), and the settings of a
 * data list, a data edit and a chart view. Each property reads and writes a variable of the same
 * name through getVar and setVar, and each class reports its own type code and object name. The
 * list, edit and chart settings expose a read-only Vista name resolved from objType. The list and
 * edit settings also offer setBound to store all four window bounds in one call.
 */
using System;

namespace selbeZa
{
    /// OPEN VIEW INFO

    public class csiOpenViewInfo : csiObject
    {
        public override string objectName() { return "OpenViewInfo"; }
        public override int csiType() { return (224 + 4); }

        public csiOpenViewInfo(csiComponent component) : base(component) { }
        public csiOpenViewInfo(csiComponent component, int index) : base(component, index) { }

        /// PUBLIC VARIABLES
        public int objType
        {
            // These properties carry no grid attributes, so a property grid shows them under its
            // default category with no description.
            get { return getVarI("objType"); }
            set { setVar("objType", value); }
        }
        public int objID
        {
            get { return getVarI("objID"); }
            set { setVar("objID", value); }
        }
        public string editor
        {
            get { return getVarS("editor"); }
            set { setVar("editor", value); }
        }
        public int X
        {
            get { return getVarI("X"); }
            set { setVar("X", value); }
        }
        public int Y
        {
            get { return getVarI("Y"); }
            set { setVar("Y", value); }
        }
        public int Height
        {
            get { return getVarI("Height"); }
            set { setVar("Height", value); }
        }
        public int Width
        {
            get { return getVarI("Width"); }
            set { setVar("Width", value); }
        }
        public string filename
        {
            get { return getVarS("filename"); }
            set { setVar("filename", value); }
        }
    }

    /// DATA LIST INFO

    public class csiDataListInfo : csiObject
    {
        public override string objectName() { return "DataListInfo"; }
        public override string objectListName() { return "DataListInfo"; }
        public override int csiType() { return 256 + 46; }

        public csiDataListInfo(csiComponent component) : base(component) { }
        public csiDataListInfo(csiComponent component, int index) : base(component, index) { }

        /// PUBLIC INTERFACE
        public void setBound(int X, int Y, int Width, int Height)
        {
            // Each assignment goes through the property setter, so the bounds are stored as the X,
            // Y, Width and Height variables.
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        /// PUBLIC VARIABLES
        [System.ComponentModel.Description("Oggetto a cui la vista DATALIST è associata"), System.ComponentModel.Category("A) Generale"), System.ComponentModel.Browsable(false)]
        public int objType
        {
            get { return getVarI("objType"); }
            set { setVar("objType", value); }
        }
        [System.ComponentModel.Description("Vista dell'oggetto"), System.ComponentModel.Category("A) Generale")]
        public string Vista
        {
            // Resolves objType to its registered object and returns that object's name; there is
            // no setter and no stored variable behind it.
            get { return component.getObject(objType).objectName(); }
        }
        [System.ComponentModel.Description("Filtro della lista"), System.ComponentModel.Category("A) Generale")]
        public string filtro
        {
            // Kept as a raw string; nothing in this class parses the filter, the sort order or the
            // column list.
            get { return getVarS("filtro"); }
            set { setVar("filtro", value); }
        }
        [System.ComponentModel.Description("Ordinamento della lista"), System.ComponentModel.Category("A) Generale")]
        public string ordinamento
        {
            get { return getVarS("ordinamento"); }
            set { setVar("ordinamento", value); }
        }
        [System.ComponentModel.Description("Campi colonna da visualizzare"), System.ComponentModel.Category("W) Visualizzazione")]
        public string campi
        {
            get { return getVarS("campi"); }
            set { setVar("campi", value); }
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
    }


    /// DATA EDIT INFO

    public class csiDataEditInfo : csiObject
    {
        public override string objectName() { return "DataEditInfo"; }
        public override string objectListName() { return "DataEditInfo"; }
        public override int csiType() { return 256 + 47; }

        public csiDataEditInfo(csiComponent component) : base(component) { }
        public csiDataEditInfo(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Writes false explicitly, because an empty stored value would make the getter report
        /// true.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            ProprietàEstese = false;
        }
        /// PUBLIC INTERFACE
        public void setBound(int X, int Y, int Width, int Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        /// PUBLIC VARIABLES
        [System.ComponentModel.Description("Oggetto a cui la vista DATAEDIT è associata"), System.ComponentModel.Category("A) Generale"), System.ComponentModel.Browsable(false)]
        public int objType
        {
            get { return getVarI("objType"); }
            set { setVar("objType", value); }
        }
        [System.ComponentModel.Description("Vista dell'oggetto"), System.ComponentModel.Category("A) Generale")]
        public string Vista
        {
            get { return component.getObject(objType).objectName(); }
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
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)), System.ComponentModel.Description("Visualizza prorpietà estese"), System.ComponentModel.Category("W) Visualizzazione")]
        public bool ProprietàEstese
        {
            get
            {
                // An empty or "0" stored value reads as true; any other stored value is
                // interpreted by getVarB.
                string res = getVarS("ProprietàEstese");
                if (res.Equals("") || res.Equals("0"))
                    return true;
                return getVarB("ProprietàEstese");
            }
            set { setVar("ProprietàEstese", value); }
        }
    }

    /// CHART INFO

    public class csiChartInfo : csiObject
    {
        /// <summary>
        /// Chart kinds offered in the grid for Tipo; the first entry is also what the Tipo getter
        /// passes to getCheckString.
        /// </summary>
        public static string[] _ListofChart = new string[] { "Punti", "XY", "Barre", "Torta" };

        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Only Tipo gets a list of choices; any other property receives null, so the grid
            /// offers nothing for it.
            /// </summary>
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofChart);
                return null;
            }
        }

        public override string objectName() { return "ChartInfo"; }
        public override string objectListName() { return "ChartInfo"; }
        public override int csiType() { return 256 + 51; }

        public csiChartInfo(csiComponent component) : base(component) { }
        /// <summary>
        /// Only the indexed constructor calls init, and init is empty.
        /// </summary>
        public csiChartInfo(csiComponent component, int index) : base(component, index) { init(); }

        public override void init() { }

        /// PUBLIC VARIABLES
        [System.ComponentModel.Description("Oggetto a cui la vista Chart è associata"), System.ComponentModel.Category("A) Generale"), System.ComponentModel.Browsable(false)]
        public int objType
        {
            get { return getVarI("objType"); }
            set { setVar("objType", value); }
        }
        [System.ComponentModel.Description("Vista dell'oggetto"), System.ComponentModel.Category("A) Generale")]
        public string Vista
        {
            get { return component.getObject(objType).objectName(); }
        }
        [System.ComponentModel.Description("Tipo di grafico"), System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Passes the stored name "Tipo" and the first chart kind, "Punti", to getCheckString,
            // which produces the returned value.
            get { return getCheckString("Tipo", _ListofChart[0]); }
            set { setVar("Tipo", value); }
        }
        [System.ComponentModel.Description("Titolo"), System.ComponentModel.Category("A) Generale")]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }
        [System.ComponentModel.Description("AsseX"), System.ComponentModel.Category("A) Generale")]
        public string AsseX
        {
            get { return getVarS("AsseX"); }
            set { setVar("AsseX", value); }
        }
        [System.ComponentModel.Description("AsseY"), System.ComponentModel.Category("A) Generale")]
        public string AsseY
        {
            get { return getVarS("AsseY"); }
            set { setVar("AsseY", value); }
        }
    }
}
