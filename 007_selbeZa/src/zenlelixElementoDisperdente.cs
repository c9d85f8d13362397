/*
 * Holds a building element's component kind, boundary, orientation, type name and surface, each
 * stored as a named variable. Componente, Confine and Orientamento are limited to the static
 * arrays below through ZonaTermicaStringConverter, which looks those arrays up by class and
 * property name. Tipologia is picked from a list of type-208 objects through find. The read-only U
 * and SxU getters recompute their value on each read and store it with setVarD, and the thermal
 * zone reads the stored SxU values through statistics on this type number.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiElementoDisperdente : csiObject
    {
        // Tabelle di valori
        public static string[] _ListofComponente = new string[] { "Verticale opaco", "Orizzontale opaco", "Trasparente" };
        /// <summary>
        /// These public arrays are read by ZonaTermicaStringConverter. Each getter below passes its
        /// array's first entry to getCheckString, so reordering an array changes that argument.
        /// </summary>
        public static string[] _ListofConfine = new string[] { "Esterno", "Zona non climatizzata", "Terreno", "Interno" };
        /// <summary>
        /// Index 0 here is "(non assegnato)", and that entry is what Orientamento passes to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofOrientamento = new string[] { "(non assegnato)", "N", "S", "E", "O", "NE", "SO", "NO", "SE" };

        // Proprietà
        [Description("Componente edilizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Componente
        {
            get { return getCheckString("Componente", _ListofComponente[0]); }
            set { setVar("Componente", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tipologia")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }
        [Description("Confine")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Confine
        {
            get { return getCheckString("Confine", _ListofConfine[0]); }
            set { setVar("Confine", value); }
        }
        [Description("Orientamento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", _ListofOrientamento[0]); }
            set { setVar("Orientamento", value); }
        }
        [Description("Conduttività termica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double U
        {
            // Computes getU, stores the result under "U" through setVarD and returns what setVarD
            // returns. There is no setter, so U can only change through getU.
            get { return setVarD("U", getU()); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        [Description("SxU")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SxU
        {
            // Superficie times U, for example 10 m² × 0.3 = 3. Elements of type 509 supply the
            // "SxU" totals read by csiZonaTermica.calcHT.
            get { return setVarD("SxU", (Superficie*U)); }
        }
        
        public csiElementoDisperdente(csiComponent component) : base(component, 0) { }

        public csiElementoDisperdente(csiComponent component, int index) : base(component, index) { }

        public csiElementoDisperdente(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Only this constructor can call init, and only when bInit is true; the other two
            // constructors leave initialisation to the caller.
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
            return "ElementoDisperdente";
        }

        public override int csiType()
        {
            // csiZonaTermica queries statistics by this number, so changing it breaks its
            // calcS and calcHT.
            return 509;
        }

        public override int getIcon(int mode)
        {
            return 1133;
        }

        // ridefinire questa funzione per indicare che l'oggetto utilizza la ridefinizione della funzione getCheck()
        public override csiCheck getCheck(checkMode mode)
        {
            // Accepts the element in every check mode.
            return csiCheck.getTrue();
        }

        public double getSpessore()
        {
            return 0;
        }

        public override string find(object sender, string varname, string value)
        {
            // Only Tipologia has a finder. It opens a list of type-208 objects and returns the
            // chosen object's Nome. It returns "" when nothing is chosen, which clears the field.
            // Any other variable keeps the value it was given.
            if (varname.Equals("Tipologia"))
            {
                // The selection is cast to csiTipologia, so the list must yield objects of that
                // class.
                csiTipologia tipo = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "", true);
                if (!Object.Equals(tipo, null))
                {
                    return tipo.Nome;
                }
                return "";
            }
            return value;
        }

        public double getU()
        {
            return 0;
        }
    }
}
