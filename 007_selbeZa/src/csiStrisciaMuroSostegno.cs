/*
 * Defines three record types built on csiObject. None keeps fields of its own: each reads and
 * writes named values through base calls such as getVarD, getVarS and setVar.
 * csiStrisciaMuroSostegno holds four editable x/y coordinate pairs.
 * csiStrutturaAMensolaMuroSostegno exposes read-only section data and check results at a height z,
 * grouped by category attributes. csiCombinazionePalificata is editable, checks its Nome as a key,
 * picks its Combinazione from objects of type 140, and can clear its computed values with reset.
 * Static string lists, its own and those of Muro, supply fallback values and choices, so they must
 * be filled before those properties are read or edited.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>Striscia di muro di sostegno.</summary>
    public class csiStrisciaMuroSostegno : csiObject
    {
        /// <summary>Costruttore.</summary>
        public csiStrisciaMuroSostegno(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>Costruttore.</summary>
        public csiStrisciaMuroSostegno(csiComponent component, int index)
            : base(component, index)
        {
            // Only the constructor that takes an index runs init. The one-argument form passes
            // index 0 and leaves initialization to the caller.
            init();
        }

        /// <summary>Ritorna il nome dell'oggetto.</summary>
        public override string objectName()
        {
            return "StrisciaMuroSostegno";
        }

        /// <summary>Ritorna il tipo del oggetto.</summary>
        public override int csiType()
        {
            return 478;
        }

        /// <summary>Ritorna l'icona relativa all'oggetto.</summary>
        public override int getIcon(int mode)
        {
            return 378;
        }

        /// <summary>
        /// The pairs x1,y1 to x4,y4 each read with getVarD and write with setVar under a key
        /// spelled like the property name. The key lives in the string, so renaming the property
        /// alone keeps the same stored value, while changing the string does not.
        /// </summary>
        public double x1
        {
            get { return getVarD("x1"); }
            set { setVar("x1", value); }
        }

        public double y1
        {
            get { return getVarD("y1"); }
            set { setVar("y1", value); }
        }

        public double x2
        {
            get { return getVarD("x2"); }
            set { setVar("x2", value); }
        }

        public double y2
        {
            get { return getVarD("y2"); }
            set { setVar("y2", value); }
        }

        public double x3
        {
            get { return getVarD("x3"); }
            set { setVar("x3", value); }
        }

        public double y3
        {
            get { return getVarD("y3"); }
            set { setVar("y3", value); }
        }

        public double x4
        {
            get { return getVarD("x4"); }
            set { setVar("x4", value); }
        }

        public double y4
        {
            get { return getVarD("y4"); }
            set { setVar("y4", value); }
        }
    }

    /// <summary>Risultati struttura ad indice.</summary>
    public class csiStrutturaAMensolaMuroSostegno : csiObject
    {
        /// <summary>Caratteristiche della sezione a quota z.</summary>
        protected const string catSezione = "C) Caratteristiche sezione a quota z";

        /// <summary>Sollecitazioni massime agenti sulla sezione a quota z.</summary>
        protected const string catSollecitazioni = "S) Sollecitazioni massime";

        /// <summary>Verifica a pressoflessione più gravosa alla quota z.</summary>
        protected const string catVerificaFls = "V1) Verifica a flessione più gravosa";

        /// <summary>Verifica a taglio più gravosa alla quota z.</summary>
        protected const string catVerificaTaglio = "V2) Verifica a taglio più gravosa";

        /// <summary>Verifica agli stati tensionali della combinazione di carico più gravosa alla quota z.</summary>
        protected const string catVerificaTensioni = "V3) Verifica tensionale più gravosa";

        /// <summary>Verifica a fessurazione più gravosa alla quota z.</summary>
        protected const string catVerificaFessurazione = "V4) Verifica a fessurazione più gravosa";

        /// <summary>Costruttore.</summary>
        public csiStrutturaAMensolaMuroSostegno(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>Costruttore.</summary>
        public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index)
            : base(component, index)
        {
            // As in the other classes here, this two-argument constructor always calls init, while
            // the one-argument constructor never does.
            init();
        }

        /// <summary>Inizializzazione dei valori.</summary>
        public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing false builds the object on the given index without running init. Passing
            // true behaves like the two-argument constructor.
            if (bInit)
                init();
        }

        /// <summary>Quota della sezione di analisi.</summary>
        [Description("z")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Position(1, 1)]
        public double z
        {
            // Every property of this class has only a getter, so none of these values is set
            // through this class. z is the height that all the section values and check results
            // below refer to.
            get { return getVarD("z"); }
        }

        /// <summary>Base della sezione a quota z.</summary>
        [Description("Base")]
        [Category(catSezione)]
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        public double B
        {
            // B and H, like Afinf and Afsup below, fall under catSezione. SdMAttribute declares
            // them in centimetres, and the two steel areas in square centimetres.
            get { return getVarD("B"); }
        }

        /// <summary>Altezza della sezione a quota z.</summary>
        [Description("Altezza")]
        [Category(catSezione)]
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        public double H
        {
            get { return getVarD("H"); }
        }

        /// <summary>Area del ferro inferiore della sezione a quota z.</summary>
        [Description("Afinf")]
        [Category(catSezione)]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public double Afinf
        {
            get { return getVarD("Afinf"); }
        }

        /// <summary>Area del ferro superiore della sezione a quota z.</summary>
        [Description("Afsup")]
        [Category(catSezione)]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public double Afsup
        {
            get { return getVarD("Afsup"); }
        }
        
        /// <summary>Momento della sezione a quota z per la combinazione di carico più rappresentativa.</summary>
        [Description("Momento")]
        [Category(catVerificaFls)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double M
        {
            // M, Mu, Kfls and VerificaFls make up the bending group. VerificaFls is read with
            // getVarS, so the outcome is stored as text and not as a boolean; the same holds for
            // VerificaT, VerificaSigma and VerificaFess.
            get { return getVarD("M"); }
        }

        /// <summary>Momento agente sulla sezione a quota z.</summary>
        [Description("Mu")]
        [Category(catVerificaFls)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu
        {
            get { return getVarD("Mu"); }
        }

        /// <summary>K a pressoflessione per la sezione a quota z.</summary>
        [DisplayName("K")]
        [Description("K a pressoflessione")]
        [Category(catVerificaFls)]
        public double Kfls
        {
            // Kfls is labelled "K" through DisplayName, as are Kt, Ktens and Kfess. Only their
            // Description and Category tell them apart, so search by property name rather than by
            // label.
            get { return getVarD("Kfls"); }
        }

        /// <summary>Esito verifica a flessione della sezione.</summary>
        [DisplayName("Verifica")]
        [Description("Verifica")]
        [Category(catVerificaFls)]
        public string VerificaFls
        {
            get { return getVarS("VerificaFls"); }
        }
        
        /// <summary>Taglio agente sulla sezione a quota z.</summary>
        [Description("T")]
        [Category(catVerificaTaglio)]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        public double T
        {
            // T, Tu, Kt and VerificaT make up the shear group, with both forces declared in kN.
            get { return getVarD("T"); }
        }

        /// <summary>Taglio ultimo della sezione a quota z.</summary>
        [Description("Tu")]
        [Category(catVerificaTaglio)]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Tu
        {
            get { return getVarD("Tu"); }
        }

        /// <summary>K a taglio per la sezione a quota z.</summary>
        [DisplayName("K")]
        [Description("K a taglio")]
        [Category(catVerificaTaglio)]
        public double Kt
        {
            get { return getVarD("Kt"); }
        }

        /// <summary>Esito verifica a taglio della sezione.</summary>
        [DisplayName("Verifica")]
        [Description("Verifica")]
        [Category(catVerificaTaglio)]
        public string VerificaT
        {
            get { return getVarS("VerificaT"); }
        }

        /// <summary>Momento agente sulla sezione a quota z per la combinazione di carico che massimizza le tensioni.</summary>
        [Description("Momento")]
        [Category(catVerificaTensioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mtens
        {
            // From here on the stress and cracking values also use edsLibraryDoubleConverter.
            // SdMAttribute declares the stresses SigmaC and SigmaF in N/mm², and the moments in
            // kNm.
            get { return getVarD("Mtens"); }
        }

        /// <summary>Tensione di compressione massima nel calcestruzzo nella sezione a quota z.</summary>
        [Description("Tensione nel calcestruzzo")]
        [Category(catVerificaTensioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        public double SigmaC
        {
            get { return getVarD("SigmaC"); }
        }

        /// <summary>Tensione massima nell'acciaio nella sezione a quota z.</summary>
        [Description("Tensione nell'acciaio")]
        [Category(catVerificaTensioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        public double SigmaF
        {
            get { return getVarD("SigmaF"); }
        }

        /// <summary>K minimo di sicurezza per le verifiche tensionali della sezione a quota z.</summary>
        [DisplayName("K")]
        [Description("K min tensionale")]
        [Category(catVerificaTensioni)]
        public double Ktens
        {
            get { return getVarD("Ktens"); }
        }

        /// <summary>Esito verifica tensionale della sezione a quota z.</summary>
        [DisplayName("Verifica")]
        [Description("Verifica")]
        [Category(catVerificaTensioni)]
        public string VerificaSigma
        {
            get { return getVarS("VerificaSigma"); }
        }

        /// <summary>Momento di prima fessurazione della sezione a quota z.</summary>
        [Description("Momento di prima fessurazione")]
        [Category(catVerificaFessurazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double M1fess
        {
            get { return getVarD("M1fess"); }
        }

        /// <summary>Apertura fessura per la sezione a quota z.</summary>
        [Description("Apertura fessura")]
        [Category(catVerificaFessurazione)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        public double Wk
        {
            // Wk carries Decimal(4) and is declared in centimetres, while Wlim is declared in
            // millimetres. Any comparison of the two must apply a factor of ten: for example, Wk =
            // 0.02 cm equals 0.2 mm.
            get { return getVarD("Wk"); }
        }

        /// <summary>K di verifica alla fessurazione per la sezione a quota z.</summary>
        [DisplayName("K")]
        [Description("Coeff. di sicurezza alla fessurazione")]
        [Category(catVerificaFessurazione)]
        public double Kfess
        {
            get { return getVarD("Kfess"); }
        }

        /// <summary>Verica alla fessurazione per la sezione a quota z.</summary>
        [DisplayName("Verifica")]
        [Description("Verifica")]
        [Category(catVerificaFessurazione)]
        public string VerificaFess
        {
            get { return getVarS("VerificaFess"); }
        }

        /// <summary>Valore di apertura limite della sezione a quota z.</summary>
        [Category(catVerificaFessurazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Browsable(false)]
        public double Wlim
        {
            // Browsable(false) keeps Wlim out of property browsing, so code can still read it but
            // it is not listed with the other cracking values.
            get { return getVarD("Wlim"); }
        }

    }

    /// <summary>Combinazione palificata.</summary>
    public class csiCombinazionePalificata : csiObject
    {
        /// <summary>Elenco delle analisi.</summary>
        public static string[] _ListofAnalisi = null;

        /// <summary>Elenco delle combinazioni.</summary>
        public static string[] _ListofCombinazioni = null;

        /// <summary>Categoria generale.</summary>
        const string catGenerale = "A) Generale";

        /// <summary>Categoria geometria delle masse.</summary>
        const string catGeometriaMasse = "B) Geometria delle masse";

        /// <summary>Categoria carichi sui pali.</summary>
        const string catCarichiPali = "C) Carichi sui pali";
        
        /// <summary>Categoria risultanti.</summary>
        const string catRisultanti = "R) Risultanti";

        /// <summary>Categoria pressioni sul terreno di fondazione.</summary>
        const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";

        /// <summary>Categoria verifiche.</summary>
        const string catVerifiche = "V) Verifiche";
        
        /// <summary>Costruttore.</summary>
        public csiCombinazionePalificata(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>Costruttore.</summary>
        public csiCombinazionePalificata(csiComponent component, int index)
            : base(component, index)
        {
            // This calls the init override below, which rebuilds the shared _ListofCombinazioni.
            init();
        }

        /// <summary>Inizializzazione dei valori</summary>
        public csiCombinazionePalificata(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing false skips init, and with it the refresh of _ListofCombinazioni. Passing
            // true behaves like the two-argument constructor.
            if (bInit)
                init();
        }

        /// <summary>Set dei valori di default.</summary>
        public override void setDefault()
        {
            // Base defaults are applied first, then Disabilitato is set to false so that a new
            // combination starts enabled with an explicit stored value.
            base.setDefault();
            Disabilitato = false;
        }

        /// <summary>Inizializzazioni.</summary>
        public override void init()
        {
            // _ListofCombinazioni is static, so each init on any instance rebuilds the one shared
            // list from the component's type-140 objects by their Descrizione. The current array
            // is passed in and replaced by the returned one, and every instance sees the result.
            base.init();
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
        }

        /// <summary>Ritorna il nome dell'oggetto.</summary>
        public override string objectName()
        {
            return "CombinazionePalificata";
        }

        /// <summary>Ritorna il tipo del oggetto.</summary>
        public override int csiType()
        {
            return 656;
        }

        /// <summary>
        /// Verifica esistenza chiavi.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only in insert mode, while the empty-name test runs in
            // every mode. Because of this order, an insert whose name is already in use gets "Nome
            // già utilizzato" before the empty-name test is reached.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Quando clicco su ... apro una finestra per cercare il valore
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            // Only the Combinazione field gets a chooser. For any other field the current value
            // comes back unchanged.
            if (varname.Equals("Combinazione"))
            {
                // Opens a list selector on objects of type 140 and casts the result to
                // csiCombinazioneCaricoGEO. When the selector returns null, the method returns an
                // empty string instead of a name.
                csiCombinazioneCaricoGEO i = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (!ReferenceEquals(i, null))
                    return i.Nome;
                return "";
            }
            return value;
        }

        /// <summary>
        /// comando di aggiunta di una combinazione palificata.
        /// </summary>
        static public csiCombinazioneParatia add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            // The object built here is a csiCombinazioneParatia, created through its one-argument
            // constructor, so init is not run on it.
            csiCombinazioneParatia newobj = new csiCombinazioneParatia(component);
            // The data row is created first, then defaults are applied, and only then are the
            // passed values assigned. This order means Nome, Verifica, Analisi and Combinazione
            // end as given rather than as defaults, and the object reaches the component only
            // after it is filled.
            newobj.createDataRow();
            newobj.setDefault();
            newobj.Nome = Nome;
            newobj.Verifica = Verifica;
            newobj.Analisi = Analisi;
            newobj.Combinazione = comb;
            component.addNewObject(newobj);
            return newobj;
        }

        /// <summary>Controllo dei parametri delle colonne da visualizzare e ritorno di un ActionCommand.</summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the visible columns are set, in this order, as a
            // semicolon-separated list. Any other command is returned exactly as received.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
            return ac;
        }
        
        /// <summary>Preleva i parametri.</summary>
        public override csiParameter.ParametersList getParameters()
        {
            // The empty list named after Nome is returned only when no type-140 object has a Nome
            // equal to Combinazione. Otherwise the parameters come entirely from that load
            // combination, and this list is dropped.
            csiParameter.ParametersList list = new csiParameter.ParametersList(Nome);
            csiCombinazioneCaricoGEO c = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Combinazione);
            if (!ReferenceEquals(c, null))
                return c.getParameters();
            return list;
        }

        /// <summary>Azzera i valori calcolati.</summary>
        public void reset()
        {
            // Zeroes only the pile geometry and the two resultants. The per-pile arrays PaloN,
            // PaloTx and PaloTy, and the values Ed and k, keep whatever they held.
            setVar("AreaPalo", 0);
            setVar("IPalo", 0);
            setVar("Ixx", 0);
            setVar("Iyy", 0);
            setVar("Xg", 0);
            setVar("Yg", 0);
            setVar("Rv", 0);
            setVar("Rh", 0);
        }
        
        /// <summary>Nome combinazione.</summary>
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // checkPrimaryKey decides whether the new name may be used. When it refuses,
                // showPrimaryKey is called and the previous name stays stored.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }
        
        /// <summary>Abilità o Disabilita la combinazione.</summary>
        [Description("Abilita/Disabilita la combinazione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool Disabilitato
        {
            get
            {
                // An empty or "0" stored value returns false before getVarB is called, so a record
                // whose flag was never written reads as enabled. Any other text is left for
                // getVarB to interpret.
                string n = getVarS("Disabilitato");
                if (n.Equals("0") || n.Equals(""))
                    return false;
                return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }
        
        /// <summary>Tipo di analisi.</summary>
        [Description("Tipo di analisi")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            // Muro._ListofAnalisi must hold at least one entry whenever Analisi is read, because
            // its first entry is indexed directly as the second argument of getCheckString.
            get { return getCheckString("Analisi", Muro._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }
        
        /// <summary>Tipo di verifica.</summary>
        [Description("Tipo di verifica")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            // The same precondition applies here with Muro._ListofVerifica: its first entry is
            // indexed on every read of Verifica.
            get { return getCheckString("Verifica", Muro._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }
        
        /// <summary>Combinazione.</summary>
        [Description("Combinazione")]
        [Category(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Combinazione
        {
            get
            {
                // When the shared list has entries, the stored value goes through getCheckString
                // with the first combination name as the second argument. When the list is null or
                // empty, for example before any init has run, the raw stored string is returned
                // instead.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0)
                    return getCheckString("Combinazione", _ListofCombinazioni[0]);
                return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }
        
        /// <summary>Area del singolo palo.</summary>
        [DisplayName("Area palo")]
        [Description("Area del singolo palo")]
        [Category(catGeometriaMasse)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public double AreaPalo
        {
            // The geometry properties from here on and the resultants Rv and Rh are read-only in
            // this class. Their keys are the same ones that reset writes to zero.
            get { return getVarD("AreaPalo"); }
        }

        /// <summary>Momento d'inerzia del singolo palo.</summary>
        [DisplayName("Momento d'inerzia palo")]
        [Description("Momento d'inerzia del singolo palo")]
        [Category(catGeometriaMasse)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        public double IPalo
        {
            get { return getVarD("IPalo"); }
        }
        
        /// <summary>Momento d'inerzia Ixx palificata.</summary>
        [DisplayName("Momento d'inerzia Ixx palificata")]
        [Description("Momento d'inerzia Ixx palificata")]
        [Category(catGeometriaMasse)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        public double Ixx
        {
            get { return getVarD("Ixx"); }
        }

        /// <summary>Momento d'inerzia Iyy palificata.</summary>
        [DisplayName("Momento d'inerzia Iyy palificata")]
        [Description("Momento d'inerzia Iyy palificata")]
        [Category(catGeometriaMasse)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        public double Iyy
        {
            get { return getVarD("Iyy"); }
        }
        
        /// <summary>Ascissa baricentro palificata.</summary>
        [DisplayName("Ascissa baricentro")]
        [Description("Ascissa baricentro palificata")]
        [Category(catGeometriaMasse)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Xg
        {
            get { return getVarD("Xg"); }
        }

        /// <summary>Ordinata baricentro palificata.</summary>
        [DisplayName("Ordinata baricentro")]
        [Description("Ordinata baricentro palificata")]
        [Category(catGeometriaMasse)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Yg
        {
            get { return getVarD("Yg"); }
        }
        
        /// <summary>Risultante carichi verticali.</summary>
        [DisplayName("Carichi verticali")]
        [Description("Risultante carichi verticali")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Rv
        {
            get { return getVarD("Rv"); }
        }

        /// <summary>Risultante carichi orizzontali.</summary>
        [DisplayName("Carichi orizzontali")]
        [Description("Risultante carichi orizzontali")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Rh
        {
            get { return getVarD("Rh"); }
        }

        /// <summary>N</summary>
        [DisplayName("N")]
        [Description("Sforzo normale")]
        [Category(catCarichiPali)]
        public double[] PaloN
        {
            // Each array is kept as a single string: the setter merges it with
            // ExtStrings.mergeFromDoubles and the getter splits it again on every read. Each read
            // therefore builds a new array, and changing its elements does not update the record;
            // the whole array must be assigned to store a change.
            get { return ExtStrings.splitToDoubles(getVarS("PaloN")); }
            set { setVar("PaloN", ExtStrings.mergeFromDoubles(value)); }
        }

        /// <summary>Tx</summary>
        [DisplayName("Tx")]
        [Description("Taglio lungo X")]
        [Category(catCarichiPali)]
        public double[] PaloTx
        {
            get { return ExtStrings.splitToDoubles(getVarS("PaloTx")); }
            set { setVar("PaloTx", ExtStrings.mergeFromDoubles(value)); }
        }

        /// <summary>Ty</summary>
        [DisplayName("Ty")]
        [Description("Taglio lungo Y")]
        [Category(catCarichiPali)]
        public double[] PaloTy
        {
            get { return ExtStrings.splitToDoubles(getVarS("PaloTy")); }
            set { setVar("PaloTy", ExtStrings.mergeFromDoubles(value)); }
        }

        /// <summary>Azione di progetto.</summary>
        [Description("Azione di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed
        {
            // Ed and k, unlike the quantities above them, carry no SdMAttribute.
            get { return getVarD("Ed"); }
        }

        /// <summary>Coeffciente di sicurezza.</summary>
        [DisplayName("Coefficiente di Sicurezza")]
        [Description("Coefficiente di sicurezza per la verifica")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k
        {
            get { return getVarD("k"); }
        }

        /// <summary>
        /// This converter is attached to Analisi and Verifica. Returning true from both
        /// GetStandardValuesSupported and GetStandardValuesExclusive limits those properties to the
        /// listed values, which is the standard TypeConverter meaning of these overrides.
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
                // The list is chosen by property name, so only properties named Analisi or
                // Verifica get values, taken from Muro's static lists at the moment of the call.
                // Any other name gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new StandardValuesCollection(Muro._ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new StandardValuesCollection(Muro._ListofVerifica);
                else
                    return null;
            }
        }

    }
}
