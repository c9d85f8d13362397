/*
 * Models a rectangular hole as a csiObject whose properties read and write named variables through
 * the base class's getVarD, getVarS and setVar. It reports type code 161, icon 460 and Italian
 * singular and plural display names, and it exposes position X and Y, base B and height H with
 * unit and property-grid attributes.
 */
namespace selbeZa
{
    public class csiHoleObject : csiObject
    {
        /// <summary>
        /// This constructor does not call init, whereas the indexed one does.
        /// </summary>
        public csiHoleObject(csiComponent component) : base(component) {}

        public csiHoleObject(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() => "Foro";

        public override string objectListName() => "Fori";

        public override int csiType() => 161;

        public override int getIcon(int mode) => 460;

        /// <summary>
        /// Builds base x height / Y, e.g. B 20, H 30, Y 100 gives "20x30/100"; double.ToString uses
        /// the current culture, so the decimal separator can vary.
        /// </summary>
        public string getTooltip() => B.ToString() + "x" + H.ToString() + "/" + Y.ToString();

        [System.ComponentModel.Description("Elemento proprietario")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.Browsable(false)]
        public string Link
        {
            // Hidden from the property grid by Browsable(false) and stored under the variable name
            // Link.
            get { return getVarS("Link"); }
            set { setVar("Link", value); }
        }

        [selbeZa.SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Posizione del foro")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [selbeZa.SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Posizione del foro")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set
            {
                setVar("Y", value);
                // Setting Y also raises UpdateDraw, which the X, B and H setters do not do.
                UpdateDraw = true;
            }
        }

        [selbeZa.SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Base del foro rettangolare")]
        [System.ComponentModel.Category("C) Geometria")]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [selbeZa.SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Altezza del foro rettangolare")]
        [System.ComponentModel.Category("C) Geometria")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
    }
}
