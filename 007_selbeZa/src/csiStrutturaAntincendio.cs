/*
 * Models one fire-resistance record for a structural element within the csiObject framework. Its
 * properties are shown in a property grid, grouped by three category constants, and the dropdown
 * choices come from static arrays that the nested objStringConverter reads. The chosen Tipo drives
 * both getHideProperties, which decides which fields are visible, and checkRequisiti, which looks
 * up minimum sizes from fixed tables keyed by ClasseRF and writes them back through setVar; recalc
 * is the entry point for those lookups. The static _ListofTipoBlocco is shared by every instance
 * and reassigned by two methods, so the tBlocco dropdown shows whichever list was assigned last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Values are kept by the base class under string keys. Each property here reads or writes its
    /// key, equal to the property name, through getVarS, getVarD, getVarI, getCheckString or
    /// setVar.
    /// </summary>
    public class csiStrutturaAntincendio : csiObject
    {
        /// <summary>
        /// The "A)", "B)", "C)" prefixes make the property grid's alphabetical category sort show
        /// Generale, Struttura and Requisiti in that order.
        /// </summary>
        const String catGenerale = "A) Generale";
        const String catStruttura = "B) Struttura";
        const String catRequisiti = "C) Requisiti";

        /// <summary>
        /// Passes index 0 to the base constructor and, unlike the other two overloads, does not
        /// call init.
        /// </summary>
        public csiStrutturaAntincendio(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Both indexed overloads forward the index to the base constructor and then call init.
        /// </summary>
        public csiStrutturaAntincendio(csiComponent component, int index) : base(component, index) { init();  }
        public csiStrutturaAntincendio(csiComponent component, int index, bool bInit) : base(component, index) { init(); }

        /// <summary>
        /// Adds nothing beyond the base defaults.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
        }

        /// <summary>
        /// objectName, csiType, primaryKey and getPropKeyName return fixed identifiers that the
        /// framework uses for this object kind. "Nome" is the key field in both key methods.
        /// </summary>
        public override String objectName()
        {
            return "StrutturaAntincendio";
        }
        public override int csiType()
        {
            return 3325;
        }
        public override String primaryKey()
        {
            return "Nome";
        }
        public override String getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Indexes into this list are significant. getHideProperties and checkRequisiti branch on
        /// _ListofTipo[0] to [7] by position, so reordering or inserting entries changes which
        /// branch a stored Tipo reaches.
        /// </summary>
        public static String[] _ListofTipo = new String[] { "murature non portanti", "murature portanti", "solette e solai", "travi in ca", "pilastri", "pareti portanti in ca", "pareti non portanti in ca", "elementi in acciaio" };
        /// <summary>
        /// Classes are stored as text and compared as strings in checkRequisiti. Only "30", "60",
        /// "90", "120", "180" and "240" have table rows there; "0", "15", "20" and "45" match none,
        /// so the computed fields keep their previous values.
        /// </summary>
        public static String[] _ListofClasseRF = new String[] { "0", "15", "20", "30", "45", "60", "90", "120", "180", "240"};
        public static String[] _ListofTipoBloccoNonPortante = new String[] { "blocchi in laterizio", "blocchi in cls normale", "blocchi in cls leggero", "blocchi in pietra squadrata"};
        /// <summary>
        /// Mutable and static: this array is replaced by one of the sub-lists below whenever a
        /// non-load-bearing block family is chosen or load-bearing masonry is shown. Its single
        /// placeholder entry is therefore what tBlocco falls back to before either happens.
        /// </summary>
        public static String[] _ListofTipoBlocco = new String[] { "(non assegnato)" };
        public static String[] _ListofTipoBloccoLat = new String[] { "blocchi con foratura>55%", "blocchi con foratura<55%" };
        public static String[] _ListofTipoBloccoClsNorm = new String[] { "blocchi con fori monocamera", "blocchi con fori pluricamera o pieno" };
        /// <summary>
        /// Holds the same text as _ListofTipoBloccoClsNorm; checkRequisiti compares the
        /// light-concrete case against _ListofTipoBloccoClsNorm[0], which matches because string ==
        /// compares content.
        /// </summary>
        public static String[] _ListofTipoBloccoClsLeg = new String[] { "blocchi con fori monocamera", "blocchi con fori pluricamera o pieno" };
        public static String[] _ListofTipoBloccoPietra = new String[] { "blocchi pieni" };
        public static String[] _ListofTipoBloccoPort = new String[] { "Pieno (foratura<=15%)", "Semipieno e forato (foratura<=55%)" };
        public static String[] _ListofTipoMateriale = new String[] { "Laterizio", "Calcestruzzo", "Calcestruzzo leggero", "Pietra squadrata" };
        /// <summary>
        /// checkRequisiti tests only for "normale"; any other value, including "antincendio", takes
        /// the thinner table value.
        /// </summary>
        public static String[] _ListofTipoIntonaco = new String[] { "normale", "antincendio" };
        public static String[] _ListofTipoSolaio = new String[] { "piano con armatura mono o direzionale", "misto (lamiera e calcestruzzo)", "a travetti con alleggerimento", "a lastra con alleggerimento" };

        /// <summary>
        /// Free text with no dropdown and no effect on the lookups.
        /// </summary>
        [Category(catGenerale), Description("Compartimento")]
        public String Compartimento { get { return getVarS(nameof(Compartimento)); } set { setVar(nameof(Compartimento), value); } }
        /// <summary>
        /// The getter passes "0", the first class, to getCheckString as its fallback argument. A
        /// grid dropdown limited to _ListofClasseRF is supplied by objStringConverter.
        /// </summary>
        [Category(catGenerale)]
        [DisplayName("Classe di resistenza al fuoco"), Description("Classe di resistenza al fuoco")]
        [TypeConverter(typeof(objStringConverter))]
        public String ClasseRF { get { return getCheckString(nameof(ClasseRF), _ListofClasseRF[0]); } set { setVar(nameof(ClasseRF), value); } }

        /// <summary>
        /// The setter stores the new value before calling onChangeTipo, so the hook sees the
        /// updated Tipo.
        /// </summary>
        [Category(catStruttura)]
        [DisplayName("Tipo"), Description("Tipo di struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo { get { return getCheckString(nameof(Tipo), _ListofTipo[0]); } set { setVar(nameof(Tipo), value); onChangeTipo(); } }

        /// <summary>
        /// Read-only here; its text is written only by checkRequisiti under the key "Limitazioni",
        /// which must stay equal to this property name.
        /// </summary>
        [Category(catRequisiti)]
        [DisplayName("Limitazioni"), Description("Limitazioni")]
        public String Limitazioni { get { return getVarS(nameof(Limitazioni)); } }

        /// <summary>
        /// Storing a new family triggers onChangeBlocchiNonPortanti, which swaps the tBlocco choice
        /// list and resets tBlocco to that list's first entry.
        /// </summary>
        [Category(catStruttura)]
        [DisplayName("Tipologia blocco"), Description("Tipologia blocco non portante")]
        [TypeConverter(typeof(objStringConverter))]
        public String tBlocchiNonPortanti { get { return getCheckString(nameof(tBlocchiNonPortanti), _ListofTipoBloccoNonPortante[0]); } set { setVar(nameof(tBlocchiNonPortanti), value); onChangeBlocchiNonPortanti(); } }

        /// <summary>
        /// The getter passes the current first entry of the shared _ListofTipoBlocco to
        /// getCheckString as its fallback argument, so that argument changes whenever the list is
        /// swapped.
        /// </summary>
        [Category(catStruttura)]
        [DisplayName("Tipo blocco"), Description("Tipo blocco non portante")]
        [TypeConverter(typeof(objStringConverter))]
        public String tBlocco { get { return getCheckString(nameof(tBlocco), _ListofTipoBlocco[0]); } set { setVar(nameof(tBlocco), value); } }

        /// <summary>
        /// Selects which of the four slab tables checkRequisiti uses when Tipo is "solette e
        /// solai".
        /// </summary>
        [Category(catStruttura)]
        [DisplayName("Tipo solaio"), Description("Tipo di solaio")]
        [TypeConverter(typeof(objStringConverter))]
        public String tSolaio { get { return getCheckString(nameof(tSolaio), _ListofTipoSolaio[0]); } set { setVar(nameof(tSolaio), value); } }

        /// <summary>
        /// Read only for non-load-bearing brick and normal-concrete blocks, where it picks between
        /// the two columns of each thickness table.
        /// </summary>
        [Category(catStruttura)]
        [DisplayName("Tipo intonaco"), Description("Tipo intonaco")]
        [TypeConverter(typeof(objStringConverter))]
        public String tIntonaco { get { return getCheckString(nameof(tIntonaco), _ListofTipoIntonaco[0]); } set { setVar(nameof(tIntonaco), value); } }

        /// <summary>
        /// Used only in the load-bearing masonry branch; "Calcestruzzo" and "Calcestruzzo leggero"
        /// share one table.
        /// </summary>
        [Category(catStruttura)]
        [DisplayName("Tipo materiale"), Description("Tipo materiale")]
        [TypeConverter(typeof(objStringConverter))]
        public String tMateriale { get { return getCheckString(nameof(tMateriale), _ListofTipoMateriale[0]); } set { setVar(nameof(tMateriale), value); } }

        /// <summary>
        /// Integer, unlike the other dimensions. checkRequisiti assigns it through this setter for
        /// both masonry kinds.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Category(catRequisiti)]
        [DisplayName("Spessore minimo"), Description("Spessore minimo")]
        public int SpessoreMin { get { return getVarI(nameof(SpessoreMin)); } set { setVar(nameof(SpessoreMin), value); } }
        /// <summary>
        /// Stored and shown, but no lookup in checkRequisiti writes or reads it.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Category(catRequisiti)]
        [DisplayName("Altezza massima"), Description("Altezza massima")]
        public double AltezzaMax { get { return getVarD(nameof(AltezzaMax)); } set { setVar(nameof(AltezzaMax), value); } }
        /// <summary>
        /// Stored and shown like AltezzaMax, and likewise never written by checkRequisiti.
        /// </summary>
        [Category(catRequisiti)]
        [DisplayName("Rapporto H/S"), Description("Rapporto H/S")]
        public double rHS { get { return getVarD(nameof(rHS)); } set { setVar(nameof(rHS), value); } }

        /// <summary>
        /// This and the three properties below have no setter; checkRequisiti fills them through
        /// setVar with literal key strings, so renaming a property breaks the link to its stored
        /// value.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Category(catRequisiti)]
        [DisplayName("Altezza minima solaio"), Description("Altezza minima del solaio")]
        public double HminSol { get { return getVarD(nameof(HminSol)); } }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Category(catRequisiti)]
        [DisplayName("Distanza minima armature"), Description("Distanza minima dalle armature")]
        public double dminArm { get { return getVarD(nameof(dminArm)); } }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Category(catRequisiti)]
        [DisplayName("Altezza minima isolante"), Description("Altezza minima isolante")]
        public double HminIso { get { return getVarD(nameof(HminIso)); } }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Category(catRequisiti)]
        [DisplayName("Altezza minima c.a."), Description("Altezza minima dello strato in c.a.")]
        public double dminCA { get { return getVarD(nameof(dminCA)); } }

        /// <summary>
        /// Always reports a passing check regardless of mode or field values.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Returns the incoming value unchanged for any variable name.
        /// </summary>
        public override String find(object sender, string varname, string value)
        {
            return value;
        }
        /// <summary>
        /// Fixed icon index, independent of mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 270;
        }

        /// <summary>
        /// Starts from the base class's hidden names and appends property names by Tipo, so the
        /// grid shows only the inputs and results that apply to the chosen structure kind.
        /// </summary>
        public override String[] getHideProperties()
        {
            List<String> hp = new List<string>(base.getHideProperties());
            // Equals on Tipo compares content. Tipo values outside _ListofTipo match no branch and
            // hide nothing extra.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                // Non-load-bearing masonry needs only block family, block type, plaster, class and
                // minimum thickness, so the slab and height fields are hidden.
                hp.AddRange(new String[] { "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" });
                // The squared-stone table in checkRequisiti ignores plaster, so tIntonaco is
                // hidden for that family.
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[3]) hp.Add("tIntonaco");
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                // Load-bearing masonry picks its table by tMateriale and tBlocco, so the
                // non-load-bearing family selector is hidden.
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "SpessoreMin", "tIntonaco", "tSolaio" });
                // Showing this record swaps the shared tBlocco choices to the load-bearing list.
                // For example, after this runs, the tBlocco dropdown offers "Pieno
                // (foratura<=15%)" and "Semipieno e forato (foratura<=55%)".
                _ListofTipoBlocco = _ListofTipoBloccoPort;
            }
            else if (Tipo.Equals(_ListofTipo[2]))
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", "SpessoreMin", "tIntonaco", "AltezzaMax", "rHS", "tMateriale" });
            else if (Tipo.Equals(_ListofTipo[3]))
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", "SpessoreMin", "tIntonaco", "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" });
            else if (Tipo.Equals(_ListofTipo[4]))
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", "SpessoreMin", "tIntonaco", "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" });
            else if (Tipo.Equals(_ListofTipo[5]))
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", "SpessoreMin", "tIntonaco", "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" });
            else if (Tipo.Equals(_ListofTipo[6]))
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", "SpessoreMin", "tIntonaco", "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" });
            else if (Tipo.Equals(_ListofTipo[7]))
                hp.AddRange(new String[] { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", "SpessoreMin", "tIntonaco", "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" });

            // Names are not de-duplicated; an entry appended here may already be in the base list.
            return hp.ToArray();
        }
        /// <summary>
        /// Ignores which property changed and recomputes all requirements from the current state,
        /// returning true.
        /// </summary>
        public override Boolean recalc(String name)
        {
            checkRequisiti();
            
            return true;
        }
        public void onChangeTipo()
        {

        }
        /// <summary>
        /// Maps each of the four non-load-bearing families, by position in
        /// _ListofTipoBloccoNonPortante, to its block-type sub-list.
        /// </summary>
        public void onChangeBlocchiNonPortanti()
        {
            // Each comparison is against one family name, so at most one assignment runs. An
            // unmatched value leaves the current list in place.
            if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[0]) _ListofTipoBlocco = _ListofTipoBloccoLat;
            else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[1]) _ListofTipoBlocco = _ListofTipoBloccoClsNorm;
            else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[2]) _ListofTipoBlocco = _ListofTipoBloccoClsLeg;
            else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[3]) _ListofTipoBlocco = _ListofTipoBloccoPietra;
            // Assigning through the tBlocco setter stores the first choice of the new list. For
            // example, picking "blocchi in cls leggero" sets tBlocco to "blocchi con fori
            // monocamera", so a block type from a previous family cannot persist.
            tBlocco = _ListofTipoBlocco[0];
        }
        /// <summary>
        /// Table lookup keyed by Tipo, then by block, material or slab type, then by ClasseRF.
        /// Results go to SpessoreMin or to the four slab keys, and Limitazioni receives a fixed
        /// text. For Tipo values past "travi in ca" nothing is written, so earlier results stay.
        /// </summary>
        public void checkRequisiti()
        {
            if (Tipo == _ListofTipo[0])//Murature non portanti
            {
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[0])
                {
                    // Any brick block type other than the >55% one, including a value left from
                    // another list, uses the second table.
                    if (tBlocco == _ListofTipoBloccoLat[0])//blocchi con foratura>55%
                    {
                        // Worked case: ClasseRF "90" with tIntonaco "normale" gives SpessoreMin
                        // 180; with "antincendio" it gives 120.
                        if (ClasseRF == "30") SpessoreMin = tIntonaco == "normale" ? 120 : 80;
                        else if (ClasseRF == "60") SpessoreMin = tIntonaco == "normale" ? 150 : 100;
                        else if (ClasseRF == "90") SpessoreMin = tIntonaco == "normale" ? 180 : 120;
                        else if (ClasseRF == "120") SpessoreMin = tIntonaco == "normale" ? 200 : 150;
                        else if (ClasseRF == "180") SpessoreMin = tIntonaco == "normale" ? 250 : 180;
                        else if (ClasseRF == "240") SpessoreMin = tIntonaco == "normale" ? 300 : 200;
                    }
                    else//blocchi con foratura<55%
                    {
                        // Same class steps as above but thinner. For example, "60" gives 120 with
                        // normal plaster and 80 otherwise.
                        if (ClasseRF == "30") SpessoreMin = tIntonaco == "normale" ? 100 : 80;
                        else if (ClasseRF == "60") SpessoreMin = tIntonaco == "normale" ? 120 : 80;
                        else if (ClasseRF == "90") SpessoreMin = tIntonaco == "normale" ? 150 : 100;
                        else if (ClasseRF == "120") SpessoreMin = tIntonaco == "normale" ? 180 : 120;
                        else if (ClasseRF == "180") SpessoreMin = tIntonaco == "normale" ? 200 : 150;
                        else if (ClasseRF == "240") SpessoreMin = tIntonaco == "normale" ? 250 : 180;
                    }
                }
                else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[1])//blocchi in cls normale
                {
                    // The monocamera and pluricamera-or-solid tables for normal concrete hold
                    // identical values.
                    if (tBlocco == _ListofTipoBloccoClsNorm[0])//blocchi con fori monocamera
                    {
                        if (ClasseRF == "30") SpessoreMin = tIntonaco == "normale" ? 100 : 80;
                        else if (ClasseRF == "60") SpessoreMin = tIntonaco == "normale" ? 120 : 100;
                        else if (ClasseRF == "90") SpessoreMin = tIntonaco == "normale" ? 150 : 120;
                        else if (ClasseRF == "120") SpessoreMin = tIntonaco == "normale" ? 200 : 150;
                        else if (ClasseRF == "180") SpessoreMin = tIntonaco == "normale" ? 250 : 180;
                        else if (ClasseRF == "240") SpessoreMin = tIntonaco == "normale" ? 300 : 200;
                    }
                    else//blocchi con fori pluricamera o pieni
                    {
                        if (ClasseRF == "30") SpessoreMin = tIntonaco == "normale" ? 100 : 80;
                        else if (ClasseRF == "60") SpessoreMin = tIntonaco == "normale" ? 120 : 100;
                        else if (ClasseRF == "90") SpessoreMin = tIntonaco == "normale" ? 150 : 120;
                        else if (ClasseRF == "120") SpessoreMin = tIntonaco == "normale" ? 200 : 150;
                        else if (ClasseRF == "180") SpessoreMin = tIntonaco == "normale" ? 250 : 180;
                        else if (ClasseRF == "240") SpessoreMin = tIntonaco == "normale" ? 300 : 200;
                    }
                }
                // A plain if rather than else if, but still exclusive, since tBlocchiNonPortanti
                // holds one value and each test compares it to a different name.
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[2])//blocchi in cls leggero
                {
                    // Compares against the normal-concrete list's first entry, which has the same
                    // text as the light-concrete list's first entry.
                    if (tBlocco == _ListofTipoBloccoClsNorm[0])//blocchi con fori monocamera
                    {
                        // Light concrete ignores tIntonaco and has one value per class.
                        if (ClasseRF == "30") SpessoreMin = 100;
                        else if (ClasseRF == "60") SpessoreMin = 120;
                        else if (ClasseRF == "90") SpessoreMin = 150;
                        else if (ClasseRF == "120") SpessoreMin = 200;
                        else if (ClasseRF == "180") SpessoreMin = 240;
                        else if (ClasseRF == "240") SpessoreMin = 300;
                    }
                    else//blocchi con fori pluricamera o pieni
                    {
                        // Here "30" and "60" both give 80, so moving between those two classes
                        // leaves SpessoreMin unchanged.
                        if (ClasseRF == "30") SpessoreMin = 80;
                        else if (ClasseRF == "60") SpessoreMin = 80;
                        else if (ClasseRF == "90") SpessoreMin = 100;
                        else if (ClasseRF == "120") SpessoreMin = 150;
                        else if (ClasseRF == "180") SpessoreMin = 200;
                        else if (ClasseRF == "240") SpessoreMin = 240;
                    }
                }
                // Squared stone has no block subtype and no plaster column. Classes pair up:
                // "30"/"60" give 150, "90"/"120" give 250 and "180"/"240" give 360.
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[3]) //blocchi in pietra squadrata
                {
                    if (ClasseRF == "30") SpessoreMin = 150;
                    else if (ClasseRF == "60") SpessoreMin = 150;
                    else if (ClasseRF == "90") SpessoreMin = 250;
                    else if (ClasseRF == "120") SpessoreMin = 250;
                    else if (ClasseRF == "180") SpessoreMin = 360;
                    else if (ClasseRF == "240") SpessoreMin = 360;
                }

                // The limitation text is overwritten on every recalc of this Tipo, replacing any
                // earlier value.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di \r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
            else if (Tipo == _ListofTipo[1])//Murature portanti
            {
                // The brick branch reads tBlocco against the two load-bearing choices. If neither
                // matches, SpessoreMin is left as it was.
                if (tMateriale == _ListofTipoMateriale[0])//Laterizio
                {
                    // Solid brick: for example, ClasseRF "120" gives 200.
                    if (tBlocco == _ListofTipoBloccoPort[0])//Pieno (foratura<=15%)
                    {
                        if (ClasseRF == "30") SpessoreMin = 120;
                        else if (ClasseRF == "60") SpessoreMin = 150;
                        else if (ClasseRF == "90") SpessoreMin = 170;
                        else if (ClasseRF == "120") SpessoreMin = 200;
                        else if (ClasseRF == "180") SpessoreMin = 240;
                        else if (ClasseRF == "240") SpessoreMin = 300;
                    }
                    // Two separate ifs; only one can match, because tBlocco holds a single value.
                    if (tBlocco == _ListofTipoBloccoPort[1])//Semipieno e forato (foratura<=55%)
                    {
                        if (ClasseRF == "30") SpessoreMin = 170;
                        else if (ClasseRF == "60") SpessoreMin = 170;
                        else if (ClasseRF == "90") SpessoreMin = 200;
                        else if (ClasseRF == "120") SpessoreMin = 240;
                        else if (ClasseRF == "180") SpessoreMin = 280;
                        else if (ClasseRF == "240") SpessoreMin = 330;
                    }
                }
                // Concrete and light concrete share one table: "30" to "90" all give 170.
                if (tMateriale == _ListofTipoMateriale[1] || tMateriale == _ListofTipoMateriale[2])//Calcestruzzo e Calcestruzzo leggero
                {
                    if (ClasseRF == "30") SpessoreMin = 170;
                    else if (ClasseRF == "60") SpessoreMin = 170;
                    else if (ClasseRF == "90") SpessoreMin = 170;
                    else if (ClasseRF == "120") SpessoreMin = 200;
                    else if (ClasseRF == "180") SpessoreMin = 240;
                    else if (ClasseRF == "240") SpessoreMin = 300;

                }
                // Squared stone needs the thickest load-bearing walls, up to 400 at "240".
                if (tMateriale == _ListofTipoMateriale[3])//Pietra squadrata
                {
                    if (ClasseRF == "30") SpessoreMin = 170;
                    else if (ClasseRF == "60") SpessoreMin = 170;
                    else if (ClasseRF == "90") SpessoreMin = 250;
                    else if (ClasseRF == "120") SpessoreMin = 280;
                    else if (ClasseRF == "180") SpessoreMin = 360;
                    else if (ClasseRF == "240") SpessoreMin = 400;
                }

                // Load-bearing masonry receives the same limitation text as non-load-bearing
                // masonry.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di \r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
            else if (Tipo == _ListofTipo[2])//Solette e solai
            {
                // Each row writes all four slab values together, so the four read-only results
                // always come from the same class row. The first two slab kinds share one table,
                // and so do the last two.
                if (tSolaio == _ListofTipoSolaio[0])//piano con armatura mono o direzionale
                {
                    // Worked case: ClasseRF "30" gives HminSol 80, dminArm 10, HminIso 60 and
                    // dminCA 40.
                    if (ClasseRF == "30") { setVar("HminSol", 80); setVar("dminArm", 10); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "60") { setVar("HminSol", 120); setVar("dminArm", 20); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "90") { setVar("HminSol", 120); setVar("dminArm", 30); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "120") { setVar("HminSol", 160); setVar("dminArm", 40); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "180") { setVar("HminSol", 200); setVar("dminArm", 55); setVar("HminIso", 150); setVar("dminCA", 60); }
                    else if (ClasseRF == "240") { setVar("HminSol", 240); setVar("dminArm", 65); setVar("HminIso", 150); setVar("dminCA", 60); }
                }
                else if (tSolaio == _ListofTipoSolaio[1])//misto (lamiera e calcestruzzo)
                {
                    if (ClasseRF == "30") { setVar("HminSol", 80); setVar("dminArm", 10); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "60") { setVar("HminSol", 120); setVar("dminArm", 20); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "90") { setVar("HminSol", 120); setVar("dminArm", 30); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "120") { setVar("HminSol", 160); setVar("dminArm", 40); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "180") { setVar("HminSol", 200); setVar("dminArm", 55); setVar("HminIso", 150); setVar("dminCA", 60); }
                    else if (ClasseRF == "240") { setVar("HminSol", 240); setVar("dminArm", 65); setVar("HminIso", 150); setVar("dminCA", 60); }
                }
                else if (tSolaio == _ListofTipoSolaio[2])//a travetti con alleggerimento
                {
                    // The lightened slab kinds need greater depth and cover. For example, "120"
                    // gives HminSol 240, dminArm 45, HminIso 100 and dminCA 50.
                    if (ClasseRF == "30") { setVar("HminSol", 160); setVar("dminArm", 15); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "60") { setVar("HminSol", 200); setVar("dminArm", 30); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "90") { setVar("HminSol", 240); setVar("dminArm", 35); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "120") { setVar("HminSol", 240); setVar("dminArm", 45); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "180") { setVar("HminSol", 300); setVar("dminArm", 60); setVar("HminIso", 150); setVar("dminCA", 60); }
                    else if (ClasseRF == "240") { setVar("HminSol", 300); setVar("dminArm", 75); setVar("HminIso", 150); setVar("dminCA", 60); }
                }
                else if (tSolaio == _ListofTipoSolaio[3])//a lastra con alleggerimento
                {
                    if (ClasseRF == "30") { setVar("HminSol", 160); setVar("dminArm", 15); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "60") { setVar("HminSol", 200); setVar("dminArm", 30); setVar("HminIso", 60); setVar("dminCA", 40); }
                    else if (ClasseRF == "90") { setVar("HminSol", 240); setVar("dminArm", 35); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "120") { setVar("HminSol", 240); setVar("dminArm", 45); setVar("HminIso", 100); setVar("dminCA", 50); }
                    else if (ClasseRF == "180") { setVar("HminSol", 300); setVar("dminArm", 60); setVar("HminIso", 150); setVar("dminCA", 60); }
                    else if (ClasseRF == "240") { setVar("HminSol", 300); setVar("dminArm", 75); setVar("HminIso", 150); setVar("dminCA", 60); }
                }
                // Slabs receive the same limitation text as the masonry cases.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di \r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
            else if (Tipo == _ListofTipo[3])//travi in cemento armato
            {
                // For concrete beams, only the limitation text is set; no dimension table is
                // applied.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di \r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
        }

        /// <summary>
        /// Adds no commands of its own and returns the base dictionary as is.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = base.getCommands();
            return cmds;
        }

        /// <summary>
        /// Gives the base class the first chance to handle the action; its true result is passed on
        /// unchanged.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            component.getCommandKey(getCommands(), action);
            // Action code 99 is reported as handled; any other code not taken by the base returns
            // false.
            if (action == 99) return true;
            return false;
        }

        /// <summary>
        /// Supplies the grid dropdowns for the string properties that carry this converter, picking
        /// the list by property name.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true tells the property grid that a list of standard values exists, so it
            /// draws a dropdown.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive means the grid accepts only values from the list, not free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Reads the static arrays on every call. For tBlocco, that means the grid shows
            /// whatever _ListofTipoBlocco holds at that moment. Property names without a list here
            /// get null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("ClasseRF")) return new TypeConverter.StandardValuesCollection(_ListofClasseRF);
                else if (context.PropertyDescriptor.Name.Equals("tBlocchiNonPortanti")) return new TypeConverter.StandardValuesCollection(_ListofTipoBloccoNonPortante);
                else if (context.PropertyDescriptor.Name.Equals("tBlocco")) return new TypeConverter.StandardValuesCollection(_ListofTipoBlocco);
                else if (context.PropertyDescriptor.Name.Equals("tSolaio")) return new TypeConverter.StandardValuesCollection(_ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.Equals("tIntonaco")) return new TypeConverter.StandardValuesCollection(_ListofTipoIntonaco);
                else if (context.PropertyDescriptor.Name.Equals("tMateriale")) return new TypeConverter.StandardValuesCollection(_ListofTipoMateriale);
                else return null;
            }
        }
    }
}
