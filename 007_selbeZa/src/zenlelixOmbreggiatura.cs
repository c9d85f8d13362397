/*
 * Holds a shading element with a kind chosen from _ListofTipo, a description and an angle, each
 * stored as a named variable. ZonaTermicaStringConverter finds _ListofTipo through this class's
 * name and the property name Tipo. Renaming either one therefore loses the drop-down.
 */
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiOmbreggiatura : csiObject
    {
        // Tabelle di valori
        public static string[] _ListofTipo = new string[] { "Ostruzione", "Aggetto verticale", "Aggetto orizzontale" };

        // Proprietà
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Tipo
        {
            // The first kind, "Ostruzione", is the value passed to getCheckString.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Angolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Angolo
        {
            get { return getVarD("Angolo"); }
            set { setVar("Angolo", value); }
        }
        
        public csiOmbreggiatura(csiComponent component) : base(component, 0) { }

        public csiOmbreggiatura(csiComponent component, int index) : base(component, index) { }

        public csiOmbreggiatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // init runs only when bInit is true.
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "Ombreggiatura";
        }

        public override int csiType()
        {
            // 527 identifies this object type to the component.
            return 527;
        }

        public override int getIcon(int mode)
        {
            return 1133;
        }

        // ridefinire questa funzione per indicare che l'oggetto utilizza la ridefinizione della funzione getCheck()
        public override csiCheck getCheck(checkMode mode)
        {
            // Accepts the object in every check mode.
            return csiCheck.getTrue();
        }
    }
}
