/*
 * Holds one retaining-wall combination as named variables read and written through the inherited
 * getVar and setVar helpers, with attributes that group and format them in a property grid. The
 * add method builds a new record: it creates the data row, applies the defaults, sets the name,
 * analysis, check and load-combination name, and then registers the object with the component. The
 * computed results (coefficients, weights, inertias, thrusts, resultants, foundation pressures and
 * check values) have only getters, and reset zeroes most of them. A static list of combination
 * descriptions, refilled by init, is shared by every instance. Muro's static lists supply the
 * Analisi and Verifica defaults and drop-down choices.
 */
using System;
using System.Xml.Serialization;
using selbeZa;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Keeps no fields of its own, so each property below is a view onto the variables the base
    /// class stores by name for this object's index.
    /// </summary>
    public class csiCombinazioneMuroSostegno : csiObject
    {
        /// <summary>
        /// Category labels begin with a letter or number prefix so that the grid's alphabetical
        /// category order comes out as A, I, K, P, S.1, S.2, T.1, T.2, V, which is the order the
        /// results are worked out.
        /// </summary>
        private const string catGenerali = "A) Generale";
        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        public static string[] _ListofAnalisi;
        /// <summary>
        /// This list is static, so every instance shares it and each init call replaces it.
        /// Combinazione passes its first entry as the default to getCheckString, and only does so
        /// when the list is non-null and non-empty.
        /// </summary>
        public static string[] _ListofCombinazioni;

        /// <summary>
        /// This constructor does not call init, so the shared combination list is not refilled
        /// here. The add method uses it and sets the object up itself with createDataRow and
        /// setDefault.
        /// </summary>
        public csiCombinazioneMuroSostegno(csiComponent component) : base(component, 0)
        {
        }

        public csiCombinazioneMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// When bInit is false the base object is built without init, which also skips the refill
        /// of the shared combination list.
        /// </summary>
        public csiCombinazioneMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // New combinations start enabled.
            Disabilitato = false;
        }

        public override void init()
        {
            base.init();
            // The current array is passed in and the returned array is stored back. Type code 140
            // is the same one that find and getParameters use, and both cast what they get to
            // csiCombinazioneCaricoGEO. "Descrizione" is the field name given for the listed text.
            _ListofCombinazioni = (String[])this.component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);        }

        public override string objectName()
        {
            return "CombinazioneMuroSostegno";
        }

        public override int csiType()
        {
            // This is the type code of this class. getCheck counts existing objects under this
            // code to find duplicate names.
            return 501;
        }

        /// <summary>
        /// On insert, a name already held by an object of type 501 is rejected. In every mode an
        /// empty name is rejected. The duplicate test runs first, so on insert an empty name that
        /// matches an existing empty name gets the "already used" message.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", this.Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            if(this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Only the "Combinazione" variable opens a selection list of type-140 objects. It returns
        /// the chosen object's Nome, or an empty string when no object comes back. Every other
        /// variable name returns its incoming value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO c = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (c != null)
                    return c.Nome;
                return "";
            }
            return value;

        }

        /// <summary>
        /// The steps run in a fixed order: row, then defaults, then the four inputs. Because of
        /// that order, setDefault can never overwrite the caller's values. Nome goes through its
        /// primary-key setter, so a name that fails checkPrimaryKey is not stored and
        /// showPrimaryKey is called instead.
        /// </summary>
        public static csiCombinazioneMuroSostegno add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazioneMuroSostegno csiCombinazioneMuroSostegno = new csiCombinazioneMuroSostegno(component);
            csiCombinazioneMuroSostegno.createDataRow();
            csiCombinazioneMuroSostegno.setDefault();
            csiCombinazioneMuroSostegno.Nome = Nome;
            csiCombinazioneMuroSostegno.Verifica = Verifica;
            csiCombinazioneMuroSostegno.Analisi = Analisi;
            csiCombinazioneMuroSostegno.Combinazione = comb;
            // The object is registered only after all four inputs are set.
            component.addNewObject(csiCombinazioneMuroSostegno);
            return csiCombinazioneMuroSostegno;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the column list becomes the four inputs plus the three
            // check results. Any other command is returned unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
            return ac;
        }

        /// <summary>
        /// Looks up the type-140 object whose Nome equals Combinazione and returns that object's
        /// parameters. If there is no match, it returns a new list built from this object's own
        /// Nome.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList p = new csiParameter.ParametersList(this.Nome);
            csiCombinazioneCaricoGEO csiComb = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", this.Combinazione);
            if (csiComb != null)
                return csiComb.getParameters();
            return p;
        }

        /// <summary>
        /// Zeroes the computed values by name. Ppq, SpintaN_H, SpintaN_V and AltezzaC are not on
        /// the list, so they keep whatever value they held before.
        /// </summary>
        public void reset()
        {
            setVar("ka", 0);
            setVar("ksisma", 0);
            setVar("Gm", 0); // Peso del muro
            setVar("Ppt", 0);
            setVar("InerziaGmV", 0);
            setVar("InerziaPptV", 0);
            setVar("InerziaGmH", 0);
            setVar("InerziaPptH", 0);
            setVar("SpintaT_H", 0); // Spinta terreno
            setVar("SpintaQ_H", 0);
            setVar("SpintaC_H", 0);
            setVar("SpintaA_H", 0);
            setVar("SpintaW_H", 0);
            setVar("SpintaS_H", 0);
            setVar("SpintaG_H", 0); // Spinta globale
            setVar("SpintaT_V", 0); // Spinta terreno
            setVar("SpintaQ_V", 0);
            setVar("SpintaC_V", 0);
            setVar("SpintaA_V", 0);
            setVar("SpintaS_V", 0);
            setVar("SpintaG_V", 0); // Spinta globale
            setVar("Snv", 0);
            setVar("Taglio", 0);
            setVar("QQ1", 0);
            setVar("QQ2", 0);
            setVar("Rd", 0);
            setVar("Ed", 0);
            setVar("k", 0);
        }

        // properties
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category(catGenerali)]
        [Position(1, 1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }

        [System.ComponentModel.Description("Abilita/Disabilita la combinazione")]
        [System.ComponentModel.Category(catGenerali)]
        [Extended(true)]
        [System.ComponentModel.TypeConverter((typeof(edsBooleanConverter)))]
        public bool Disabilitato
        {
            get {
String temp = getVarS("Disabilitato");
// A stored "0" or an empty value is read as false without calling getVarB, so a combination with
// no stored flag reads as enabled.
if (temp.Equals("0") == true || temp.Equals("") == true)
{
    return false;
}
else {
    return getVarB("Disabilitato");
}
 }
            set { setVar("Disabilitato", value); }
        }

        /// <summary>
        /// Muro._ListofAnalisi[0] is evaluated on every get, so that array must be filled and
        /// non-empty before the getter runs, or the index throws. objStringConverter offers the
        /// same array as the drop-down choices.
        /// </summary>
        [System.ComponentModel.Description("Tipo di analisi")]
        [System.ComponentModel.Category(catGenerali)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Analisi { get { return getCheckString("Analisi", Muro._ListofAnalisi[0]); } set { setVar("Analisi", value); } }

        /// <summary>
        /// Follows the same rule as Analisi, but with Muro._ListofVerifica. The array must be
        /// non-empty before any read, and it also provides the choices.
        /// </summary>
        [System.ComponentModel.Description("Tipo di verifica")]
        [System.ComponentModel.Category(catGenerali)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Verifica { get { return getCheckString("Verifica", Muro._ListofVerifica[0]); } set { setVar("Verifica", value); } }

        /// <summary>
        /// Unlike Analisi and Verifica, this getter checks the shared list first. When the list is
        /// null or empty it returns the raw stored string, so reads never fail before init has run.
        /// The editor's selection is handled by find above.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Combinazione")]
        [System.ComponentModel.Category(catGenerali)]
        public string Combinazione { get { return _ListofCombinazioni != null && _ListofCombinazioni.Length > 0 ? getCheckString("Combinazione", _ListofCombinazioni[0]) : getVarS("Combinazione"); } set { setVar("Combinazione", value); } }


        /// <summary>
        /// From here on the properties have getters only, so the grid shows them as read-only.
        /// Within this class, reset is the only code that writes them, and it sets them to zero.
        /// </summary>
        [System.ComponentModel.Description("Coeff. spinta attiva statiche")]
        [System.ComponentModel.Category(catKSpinte)]
        [Decimal(3)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ka { get { return getVarD("ka"); } }

        [System.ComponentModel.Description("Coeff. spinta attiva in condizioni sismiche")]
        [Decimal(3)]
        [System.ComponentModel.Category(catKSpinte)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ksisma { get { return getVarD("ksisma"); } }

        /// <summary>
        /// Weights, inertias and thrusts all give kN for both SdM arguments.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Peso muro")]
        [System.ComponentModel.Description("Peso del muro")]
        [System.ComponentModel.Category(catPesi)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gm { get { return getVarD("Gm"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Peso terreno")]
        [System.ComponentModel.Description("Peso del terreno stabilizzante")]
        [System.ComponentModel.Category(catPesi)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ppt { get { return getVarD("Ppt"); } }

        /// <summary>
        /// Unlike Gm and Ppt, this value is not cleared by reset.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Peso sovraccarico")]
        [System.ComponentModel.Description("Peso del sovraccarico stabilizzante")]
        [System.ComponentModel.Category(catPesi)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ppq { get { return getVarD("Ppq"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Inerzia muro verticale")]
        [System.ComponentModel.Description("Componente verticale dell'inerzia del muro")]
        [System.ComponentModel.Category(catInerzie)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmV { get { return getVarD("InerziaGmV"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Inerzia terrapieno verticale")]
        [System.ComponentModel.Description("Componente verticale dell'inerzia del terrapieno")]
        [System.ComponentModel.Category(catInerzie)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptV { get { return getVarD("InerziaPptV"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Inerzia muro orizzontale")]
        [System.ComponentModel.Description("Componente orizzontale dell'inerzia del muro")]
        [System.ComponentModel.Category(catInerzie)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmH { get { return getVarD("InerziaGmH"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Inerzia terrapieno orizzontale")]
        [System.ComponentModel.Description("Componente orizzontale dell'inerzia del terrapieno")]
        [System.ComponentModel.Category(catInerzie)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptH { get { return getVarD("InerziaPptH"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta terreno")]
        [System.ComponentModel.Description("Componente orizzontale spinta del terreno")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaT_H { get { return getVarD("SpintaT_H"); } } // Componente orizzontale spinta del terreno
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta sovraccarico")]
        [System.ComponentModel.Description("Componente orizzontale spinta del sovraccarico")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaQ_H { get { return getVarD("SpintaQ_H"); } } // Componente orizzontale spinta del sovraccarico
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta coesione")]
        [System.ComponentModel.Description("Componente orizzontale spinta coesione")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaC_H { get { return getVarD("SpintaC_H"); } } // Componente orizzontale spinta coesione
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta negativa")]
        [System.ComponentModel.Description("Componente orizzontale spinta negativa")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaN_H { get { return getVarD("SpintaN_H"); } } // Componente orizzontale spinta negativa
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta attiva")]
        [System.ComponentModel.Description("Componente orizzontale spinta attiva")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaA_H { get { return getVarD("SpintaA_H"); } } // Componente orizzontale spinta attiva
        
        /// <summary>
        /// This thrust has no vertical counterpart among the S.2 properties, and reset clears only
        /// its horizontal value.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta idrostatica")]
        [System.ComponentModel.Description("Spinta idrostatica")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaW_H { get { return getVarD("SpintaW_H"); } } // Spinta idrostatica

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta sismica")]
        [System.ComponentModel.Description("Componente orizzontale spinta sismica")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaS_H { get { return getVarD("SpintaS_H"); } } // Componente orizzontale spinta sismica

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta globale")]
        [System.ComponentModel.Description("Componente orizzontale spinta globale")]
        [System.ComponentModel.Category(catSpinteH)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaG_H { get { return getVarD("SpintaG_H"); } } // Componente orizzontale spinta globale

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta terreno")]
        [System.ComponentModel.Description("Componente verticale spinta del terreno")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaT_V { get { return getVarD("SpintaT_V"); } } // Componente verticale spinta del terreno
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta sovraccarico")]
        [System.ComponentModel.Description("Componente verticale spinta del sovraccarico")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaQ_V { get { return getVarD("SpintaQ_V"); } } // Componente verticale spinta del sovraccarico
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta coesione")]
        [System.ComponentModel.Description("Componente verticale spinta coesione")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaC_V { get { return getVarD("SpintaC_V"); } } // Componente verticale spinta coesione
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta negativa")]
        [System.ComponentModel.Description("Componente verticale spinta negativa")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaN_V { get { return getVarD("SpintaN_V"); } } // Componente verticale spinta negativa
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta attiva")]
        [System.ComponentModel.Description("Componente verticale spinta attiva")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaA_V { get { return getVarD("SpintaA_V"); } } // Componente verticale spinta attiva
        
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta sismica")]
        [System.ComponentModel.Description("Componente verticale spinta sismica")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaS_V { get { return getVarD("SpintaS_V"); } } // Componente verticale spinta sismica

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Spinta globale")]
        [System.ComponentModel.Description("Componente verticale spinta globale")]
        [System.ComponentModel.Category(catSpinteV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaG_V { get { return getVarD("SpintaG_V"); } } // Componente verticale spinta globale

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("N")]
        [System.ComponentModel.Description("Risultante delle forze verticali")]
        [System.ComponentModel.Category(catRisultanti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Snv { get { return getVarD("Snv"); } } // Risultante delle forze verticali

        /// <summary>
        /// There is no DisplayName here, so the grid shows the property name Taglio, and "T"
        /// appears only as its description.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("T")]
        [System.ComponentModel.Category(catRisultanti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Taglio { get { return getVarD("Taglio"); } }

        /// <summary>
        /// The two foundation pressures use uSdM.kNm rather than the kN used by the force results.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Pressione max")]
        [System.ComponentModel.Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
        [System.ComponentModel.Category(catPressioniFondazione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ1 { get { return getVarD("QQ1"); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Pressione min")]
        [System.ComponentModel.Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
        [System.ComponentModel.Category(catPressioniFondazione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ2 { get { return getVarD("QQ2"); } }

        /// <summary>
        /// This value has no SdM attribute and is not cleared by reset.
        /// </summary>
        [System.ComponentModel.DisplayName("Altezza critica")]
        [System.ComponentModel.Description("Altezza critica in caso di presenza di coesione")]
        [System.ComponentModel.Category(catVerifiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AltezzaC { get { return getVarD("AltezzaC"); } }

        /// <summary>
        /// Rd, Ed and k are the three results that checkActionCommand adds to the column list, and
        /// reset zeroes all three.
        /// </summary>
        [System.ComponentModel.Description("Resistenza di progetto")]
        [System.ComponentModel.Category(catVerifiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rd { get { return getVarD("Rd"); } }

        [System.ComponentModel.Description("Azione di progetto")]
        [System.ComponentModel.Category(catVerifiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed { get { return getVarD("Ed"); } }

        [System.ComponentModel.DisplayName("Coefficiente di Sicurezza")]
        [System.ComponentModel.Description("Coefficiente di sicurezza per la verifica")]
        [System.ComponentModel.Category(catVerifiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k { get { return getVarD("k"); } }

        /// <summary>
        /// Turns Analisi and Verifica into fixed drop-down lists. Because the values are exclusive,
        /// the grid accepts only entries from Muro's arrays and not free text.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list from the name of the grid property being edited. Any property
                // other than Analisi or Verifica gets null.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                {
                    
                    return new TypeConverter.StandardValuesCollection(Muro._ListofAnalisi);
                }
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                {
                    return new TypeConverter.StandardValuesCollection(Muro._ListofVerifica);
                }
                return null;
            }
        }
    }
}
