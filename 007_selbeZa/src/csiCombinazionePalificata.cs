/*
 * Stores one pile-group load combination as a row of object type 656 in the component's data,
 * keyed by a unique Nome. The editable fields are the name, an enabled flag, the analysis and
 * check types, and a reference by name to a GEO load combination (object type 140). The other
 * fields are read-only results: group geometry, vertical and horizontal resultants, per-pile
 * N/Tx/Ty arrays, and the check values Ed and k. init refreshes the static _ListofCombinazioni,
 * which every instance's Combinazione getter reads. find and getParameters resolve the same
 * type-140 reference by its Nome.
 */
using System;

namespace selbeZa
{
    public class csiCombinazionePalificata : csiObject
    {
        //======================================================
        public static string[] _ListofAnalisi = null;
        /// <summary>
        /// Static, so one array is shared by all instances and replaced on every init call. While
        /// it is null or empty, Combinazione returns its stored text with no default.
        /// </summary>
        public static string[] _ListofCombinazioni = null;  // Relative a gruppi di carichi di tipo GEO

        // Categorie
        private const string catGenerale = "A) Generale";
        private const string catGeometriaMasse = "B) Geometria delle masse";
        private const string catCarichiPali = "C) Carichi sui pali";
        private const string catRisultanti = "R) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// Uses index 0 and does not call init, so _ListofCombinazioni is not refreshed through
        /// this constructor.
        /// </summary>
        public csiCombinazionePalificata(csiComponent component) : base(component, 0) { }
        public csiCombinazionePalificata(csiComponent component, int index) : base(component, index)
        { init(); }
        /// <summary>
        /// bInit lets callers create the object without refreshing the shared combination list.
        /// </summary>
        public csiCombinazionePalificata(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        // DEFAULT
        public override void setDefault()
        {
            // Base defaults are applied first, then the combination is marked enabled.
            base.setDefault();
            Disabilitato = false;
        }

        // INIZIALIZZAZIONE
        public override void init()
        {
            base.init();
            // Passes the current array, object type 140 and the "Descrizione" column to
            // component.fillStringList, and stores the result in the static field for all
            // instances.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
        }

        public override string objectName() { return "CombinazionePalificata"; }
        public override int csiType() { return 656; }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only on insert and comes before the empty-name test, so
            // it takes priority. For example, inserting "C1" when one type-656 row already has
            // Nome "C1" gives a count of 1 and the result "Nome già utilizzato". An empty Nome is
            // rejected in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only Combinazione has a lookup. For any other variable the current value is returned
            // unchanged.
            if (varname.Equals("Combinazione"))
            {
                var obj = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                // If nothing is selected in the list editor, an empty string is returned instead
                // of a name.
                if (!object.Equals(obj, null))
                    return obj.Nome;
                return "";
            }
            return value;
        }

        //** Funzione aggiunta di combinazione per paratia e nome
        public static csiCombinazioneParatia add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            // Builds a csiCombinazioneParatia, not a csiCombinazionePalificata. The data row is
            // created before setDefault and the property setters, which store their values through
            // setVar. The object is registered with the component only after all fields are set.
            csiCombinazioneParatia obj = new csiCombinazioneParatia(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = Nome;
            obj.Verifica = Verifica;
            obj.Analisi = Analisi;
            obj.Combinazione = comb;
            component.addNewObject(obj);
            return obj;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Both conditions must hold. When objects are added from the component, only these
            // seven columns are offered, including the Rd, Ed and k result columns.
            if (ac.cmd == csiActionCommand.addObject)
                if (ac.mode == csiActionCommand.addObjectMode.fromComponent)
                    ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
            return ac;
        }

        public override csiParameter.ParametersList getParameters()
        {
            // The fallback is an empty parameter list named after this combination. If a type-140
            // object whose Nome equals Combinazione exists, its parameters are returned instead.
            var pl =  new csiParameter.ParametersList(Nome);
            var comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Combinazione);
            if (comb != null)
                return comb.getParameters();
            return pl;
        }

        //** Funzione di azzeramento tabella
        public void reset()
        {
            // Zeroes only the geometry and resultant fields. PaloN, PaloTx, PaloTy, Ed and k keep
            // their previous values.
            setVar("AreaPalo", 0);
            setVar("IPalo", 0);
            setVar("Ixx", 0);
            setVar("Iyy", 0);
            setVar("Xg", 0);
            setVar("Yg", 0);
            setVar("Rv", 0);
            setVar("Rh", 0);
        }

        //** GENERALE
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // The value is stored only if checkPrimaryKey accepts it. Otherwise the field keeps
            // its old value and showPrimaryKey("Nome") is called.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [System.ComponentModel.Description("Abilita/Disabilita la combinazione")]
        [System.ComponentModel.Category(catGenerale)]
        [Extended(true)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                // A missing ("") or "0" value is read as false before getVarB is consulted, so
                // rows that never set the flag count as enabled.
                string v = getVarS("Disabilitato"); 
                if (v.Equals("0") || v.Equals(""))
                    return false;
                return getVarB("Disabilitato"); 
            }
            set { setVar("Disabilitato", value); }
        }

        /// <summary>
        /// Falls back to the first entry of Muro._ListofAnalisi, so that array must be non-null and
        /// non-empty. objStringConverter limits the choices to the same array.
        /// </summary>
        [System.ComponentModel.Description("Tipo di analisi")]
        [System.ComponentModel.Category(catGenerale)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Analisi { get { return getCheckString("Analisi", Muro._ListofAnalisi[0]); } set { setVar("Analisi", value); } }

        /// <summary>
        /// Same pattern as Analisi, using Muro._ListofVerifica for both the default and the
        /// drop-down values.
        /// </summary>
        [System.ComponentModel.Description("Tipo di verifica")]
        [System.ComponentModel.Category(catGenerale)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Verifica { get { return getCheckString("Verifica", Muro._ListofVerifica[0]); } set { setVar("Verifica", value); } }

        [System.ComponentModel.Description("Combinazione")]
        [System.ComponentModel.Category(catGenerale)]
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Combinazione
        {
            get
            {
                // The first entry of the shared list is used as the fallback default only when the
                // list has entries.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0)
                    return getCheckString("Combinazione",_ListofCombinazioni[0]);
                else
                    return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }



        /// <summary>
        /// This and the following numeric results have getters only, so this class never writes
        /// them except when reset sets them to zero.
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.DisplayName("Area palo")]
        [System.ComponentModel.Description("Area del singolo palo")]
        [System.ComponentModel.Category(catGeometriaMasse)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaPalo
        {
            get { return getVarD("AreaPalo"); }
        }

        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        [System.ComponentModel.DisplayName("Momento d'inerzia palo")]
        [System.ComponentModel.Description("Momento d'inerzia del singolo palo")]
        [System.ComponentModel.Category(catGeometriaMasse)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IPalo
        {
            get { return getVarD("IPalo"); }
        }

        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        [System.ComponentModel.DisplayName("Momento d'inerzia Ixx palificata")]
        [System.ComponentModel.Description("Momento d'inerzia Ixx palificata")]
        [System.ComponentModel.Category(catGeometriaMasse)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ixx
        {
            get { return getVarD("Ixx"); }
        }

        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        [System.ComponentModel.DisplayName("Momento d'inerzia Iyy palificata")]
        [System.ComponentModel.Description("Momento d'inerzia Iyy palificata")]
        [System.ComponentModel.Category(catGeometriaMasse)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Iyy
        {
            get { return getVarD("Iyy"); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Ascissa baricentro")]
        [System.ComponentModel.Description("Ascissa baricentro palificata")]
        [System.ComponentModel.Category(catGeometriaMasse)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xg
        {
            get { return getVarD("Xg"); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Ordinata baricentro")]
        [System.ComponentModel.Description("Ordinata baricentro palificata")]
        [System.ComponentModel.Category(catGeometriaMasse)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yg
        {
            get { return getVarD("Yg"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Carichi verticali")]
        [System.ComponentModel.Description("Risultante carichi verticali")]
        [System.ComponentModel.Category(catRisultanti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rv
        {
            get { return getVarD("Rv"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Carichi orizzontali")]
        [System.ComponentModel.Description("Risultante carichi orizzontali")]
        [System.ComponentModel.Category(catRisultanti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rh
        {
            get { return getVarD("Rh"); }
        }

        /// <summary>
        /// The array is kept in a single text field: the setter merges the values with
        /// ExtStrings.mergeFromDoubles, and each get parses that text again. To store a change,
        /// assign a whole array.
        /// </summary>
        [System.ComponentModel.DisplayName("N")]
        [System.ComponentModel.Description("Sforzo normale")]
        [System.ComponentModel.Category(catCarichiPali)]
        public double[] PaloN
        {
            get { return ExtStrings.splitToDoubles(getVarS("PaloN")); }
            set { setVar("PaloN", ExtStrings.mergeFromDoubles(value)); }
        }

        [System.ComponentModel.DisplayName("Tx")]
        [System.ComponentModel.Description("Taglio lungo X")]
        [System.ComponentModel.Category(catCarichiPali)]
        public double[] PaloTx
        {
            get { return ExtStrings.splitToDoubles(getVarS("PaloTx")); }
            set { setVar("PaloTx", ExtStrings.mergeFromDoubles(value)); }
        }

        [System.ComponentModel.DisplayName("Ty")]
        [System.ComponentModel.Description("Taglio lungo Y")]
        [System.ComponentModel.Category(catCarichiPali)]
        public double[] PaloTy
        {
            get { return ExtStrings.splitToDoubles(getVarS("PaloTy")); }
            set { setVar("PaloTy", ExtStrings.mergeFromDoubles(value)); }
        }

        /// <summary>
        /// Ed has no SdM unit attribute, unlike the geometry and resultant fields above.
        /// </summary>
        [System.ComponentModel.Description("Azione di progetto")]
        [System.ComponentModel.Category(catVerifiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed
        {
            get { return getVarD("Ed"); }
        }

        [System.ComponentModel.DisplayName("Coefficiente di Sicurezza")]
        [System.ComponentModel.Description("Coefficiente di sicurezza per la verifica")]
        [System.ComponentModel.Category(catVerifiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k
        {
            get { return getVarD("k"); }
        }

        /// <summary>
        /// Both flags return true, so the grid offers only the listed values in a drop-down and
        /// rejects free text.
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

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Selects the list by property name. Any property other than Analisi or Verifica
                // gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new StandardValuesCollection(Muro._ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new StandardValuesCollection(Muro._ListofVerifica);
                return null;
            }
        }
    }
}
