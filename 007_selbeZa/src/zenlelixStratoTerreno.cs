/*
 * Models one soil layer belonging to a borehole record of type 175, linked through its Sondaggio
 * field to the parent's Nome. It holds depth, thickness and geotechnical parameters (unit weight,
 * friction angle, cohesion, modulus, adhesion). A static list of borehole names, refreshed on
 * every init, backs a drop-down for the Sondaggio property. Choosing a Terreno type pulls its
 * parameters into the layer, and updateQuote restacks the depths of all layers in one borehole
 * from their thicknesses.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiStratoTerreno : csiObject
    {
        // Variabili
        public static String[] _ListofSondaggi; // static per evitare di rileggere il database ad ogni chiamata del converter
        
        /// <summary>
        /// Makes the Sondaggio property show a closed drop-down in the property grid, so only names
        /// from the cached list can be chosen.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Sondaggio property receives values; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Sondaggio")) return new TypeConverter.StandardValuesCollection(_ListofSondaggi);
                return null;
            }
        }

        // Costruttore
        public csiStratoTerreno(csiComponent component) : base(component, 0) { }
        public csiStratoTerreno(csiComponent component, Int32 index) : base(component, index) { init(); }
        public csiStratoTerreno(csiComponent component, Int32 index, Boolean bInit) : base(component, index) { if (bInit) init(); }

        // Evento richiesto alla creazione dell'oggetto
        public override void setDefault()
        {
            base.setDefault();
            hf = 0;             // Per definizione, il primo strato ha quota iniziale = 0
            s = 50;             // Spessore per funzione di accatastamento
            fi = 30;            // Angolo di attrito
            gamma = 1.8;        // Peso per unita di volume
            // The values copied here replace hf, s, gamma, fi, c and Sondaggio, so the literals
            // above stay only where the copied object carries them.
            copyFrom(component.getObject(csiType()));
            // A copied thickness of 0 is set back to 50 so a new layer always has a thickness.
            if (s == 0) s = 50;
        }

        #region "Specifiche per oggetto"
        // Attivazione oggetto disponibile per determinati comandi
        public override void init()
        {
            base.init();
            // Type 175 is the parent type declared below, so the list holds the Nome of every
            // borehole.
            _ListofSondaggi = component.fillStringList(_ListofSondaggi, 175, "Nome", false);
        }
        // Gestione Naming
        public override string objectName()
        {
            return "StratoTerreno";
        }
        public override string objectListName()
        {
            return "StratiTerreno";
        }
        public override Int32 csiType() { return 134; }
        /// <summary>
        /// Together with csiParentRelation, a layer is tied to the type-175 record whose Nome
        /// equals its Sondaggio.
        /// </summary>
        public override Int32 csiParent() { return 175; }
        // Relazione
        public override String[] csiParentRelation() { return new String[2] { "Sondaggio", "Nome" }; }
        // check for null Database
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override Int32 getIcon(Int32 mode)
        {
            return 1074;
        }
        // UI Commands
        public override Object getDefaultClass(String tipo)
        {
            if (tipo.Equals("Terreno")) return "Territorio.terreni";
            return base.getDefaultClass(tipo);
        }
        public override int getArchivioMode(string key)
        {
            if (key.StartsWith("Terreno")) return component.dbmTipologie;
            return 0;
        }
        #endregion

        // Operatori
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Copies Sondaggio, hf, s, gamma, fi and c only; Terreno, Et, delta and ca are not
            // transferred.
            csiStratoTerreno anObj = (csiStratoTerreno)csiObj;
            Sondaggio = anObj.Sondaggio;
            hf = anObj.hf;
            s = anObj.s;
            gamma = anObj.gamma;
            fi = anObj.fi;
            c = anObj.c;
        }

        // Comandi
        public override String find(Object sender, String varname, String value)
        {
            if (varname.Equals("Terreno"))
            {
                // The picker lists only base types with category 'Terreni'; cancelling returns an
                // empty string rather than the previous value.
                csiTipo anObj = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", csiCommandManager.ACTION.CMD_FIND, "Categoria='Terreni'", true);
                if (anObj != null)
                {
                    return anObj.getVarS("Nome");
                }
                else
                    return "";
            }
            // Fields other than Terreno keep the value passed in.
            return value;
        }

        /// <summary>
        /// Recomputes the top depth of every layer sharing this borehole as the running sum of the
        /// thicknesses before it, in the order getObjects returns them. Thicknesses 2, 3 and 5 give
        /// depths 0, 2 and 5.
        /// </summary>
        public void updateQuote()
        {
            Double aQuota = 0;
            csiObject[] aList = component.getObjects(134, "Sondaggio", Sondaggio);
            if (!Object.Equals(aList, null))
                foreach (csiStratoTerreno anObj in aList)
                {
                    anObj.hf = aQuota;
                    aQuota += anObj.s;
                }
        }

        /// <summary>
        /// Copies ps, Et and phi from the chosen soil type into gamma, Et and fi; an unknown name
        /// leaves all three unchanged.
        /// </summary>
        public void onChangeTerreno()
        {
            csiTipo anObj = component.getTipo("Terreni", Terreno);
            if (anObj != null)
            {
                gamma = anObj.getParameter("ps");
                Et    = anObj.getParameter("Et");
                fi    = anObj.getParameter("phi");
            }
        }

        #region "Variabili Pubbliche"
        [DescriptionAttribute("Sondaggio")]
        [CategoryAttribute("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [RefKeyAttribute(2, "Sondaggio.Nome")]
        public String Sondaggio
        {
            get
            {
                // The stored value is checked against the cached list with its first entry as
                // fallback; with no boreholes loaded the property reads as empty.
                if ((_ListofSondaggi != null) && (_ListofSondaggi.Length > 0)) return getCheckString("Sondaggio", _ListofSondaggi[0]);
                return "";
            }
            set { setVar("Sondaggio", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DescriptionAttribute("Tipologia di terreno attraversata")]
        [CategoryAttribute("A) Generale")]
        [PositionAttribute(-1, 1, 0)]
        public String Terreno
        {
            get { return getVarS("Terreno"); }
            // Setting the soil type immediately overwrites gamma, Et and fi with that type's
            // parameters.
            set { setVar("Terreno", value); onChangeTerreno(); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità")]
        [DescriptionAttribute("Profondità dal piano di campagna del limite superiore dello strato")]
        [CategoryAttribute("A) Generale")]
        public Double hf
        {
            get { return getVarD("hf"); }
            set { setVar("hf", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore")]
        [DescriptionAttribute("Spessore")]
        [CategoryAttribute("A) Generale")]
        public Double s
        {
            get { return getVarD("s"); }
            set { setVar("s", value); }
        }

        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [DescriptionAttribute("Peso specifico")]
        [CategoryAttribute("A) Generale")]
        public Double gamma
        {
            get { return getVarD("gamma"); }
            set { setVar("gamma", value); }
        }

        [DisplayName("Angolo di attrito")]
        [DescriptionAttribute("Angolo di attrito interno [°]")]
        [CategoryAttribute("A) Generale")]
        public Double fi
        {
            get { return getVarD("fi"); }
            set { setVar("fi", value); }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Coesione")]
        [DescriptionAttribute("Coesione")]
        [CategoryAttribute("A) Generale")]
        public Double c
        {
            get { return getVarD("c"); }
            set { setVar("c", value); }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo E")]
        [DescriptionAttribute("Modulo E")]
        [CategoryAttribute("A) Generale")]
        public Double Et
        {
            get { return getVarD("Et"); }
            set { setVar("Et", value); }
        }

        [DisplayName("Aderenza")]
        [DescriptionAttribute("Aderenza terreno-fondazione [°]")]
        [CategoryAttribute("A) Generale")]
        public Double delta
        {
            get { return getVarD("delta"); }
            set { setVar("delta", value); }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Adesione")]
        [DescriptionAttribute("Adesione terreno-fondazione")]
        [CategoryAttribute("A) Generale")]
        public Double ca
        {
            get { return getVarD("ca"); }
            set { setVar("ca", value); }
        }
        #endregion
    }
}
