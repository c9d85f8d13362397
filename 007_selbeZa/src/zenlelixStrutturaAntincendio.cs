/*
 * Models a fire-resistant structural element and derives its required minimum dimensions from
 * fixed tables keyed by structure type, block or material kind, plaster kind and fire class. Every
 * property reads and writes through the base class's named-variable store (getVarS, getVarI,
 * getVarD, getCheckString, setVar), so the stored variable names are the real keys. Dropdown
 * choices come from the static string arrays through the nested converter. Changing the
 * non-load-bearing block family swaps the shared static _ListofTipoBlocco and resets tBlocco, and
 * getHideProperties swaps that list too for load-bearing walls. recalc runs checkRequisiti, which
 * reads the stored selections and writes SpessoreMin or the four slab values plus Limitazioni, so
 * the selections must be stored before recalc runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace selbeZa
{
    //ELEMENTI STRUTTURA
    public class csiStrutturaAntincendio : csiObject
    {
        /// <summary>
        /// Category labels; they match the literal strings used in the Category attributes on the
        /// properties below.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catStruttura = "B) Struttura";
        private const string catRequisiti = "C) Requisiti";

        /// <summary>
        /// Passes index 0 to the base class and, unlike the other two constructors, does not call
        /// init(); init is empty, so both paths currently leave the object in the same state.
        /// </summary>
        public csiStrutturaAntincendio(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init() after the base constructor has run, so any setup added to init later can
        /// rely on the base state.
        /// </summary>
        public csiStrutturaAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();                       
        }

        /// <summary>
        /// The bInit argument is not read here; init() runs unconditionally, exactly as in the
        /// two-argument constructor.
        /// </summary>
        public csiStrutturaAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();              
        }

        /// <summary>
        /// Adds no defaults of its own; property defaults come from the first array entry passed to
        /// getCheckString in each getter.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();                     
        }

        /// <summary>
        /// Intentionally empty; both indexed constructors call it.
        /// </summary>
        public override void init()
        {                                                                      
        }

        /// <summary>
        /// Name under which this object type is stored, as the inline comment says.
        /// </summary>
        public override string objectName()
        {
            return "StrutturaAntincendio";  //per DB
        }

        /// <summary>
        /// Type code reported to the framework; returned as a fixed constant.
        /// </summary>
        public override int csiType()
        {
            return 3325;
        }

        /// <summary>
        /// Both the primary key and the property key name point at the variable named "Nome", so
        /// code using either sees the same key.
        /// </summary>
        public override string primaryKey()
        {
            return "Nome";
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Never reports a failed check: any mode returns the base class's true result.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Performs no lookup and hands back the incoming value unchanged, whatever the sender or
        /// variable name.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {                     
            return value;
        }
        
        /// <summary>
        /// Icon index returned as a fixed constant for every mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 270;
        }

        /// <summary>
        /// Builds the returned array from the base class's names plus extra property names chosen
        /// by Tipo; each Tipo compares against a fixed slot of _ListofTipo, so reordering that
        /// array changes which names are added.
        /// </summary>
        public override string[] getHideProperties()
        {
            // Copies the base array into a list so names can be appended without touching the base
            // result.
            List<string> nohide = new List<string>(base.getHideProperties());
            // The slab-related, height and material names are added for non-load-bearing masonry;
            // plaster is added only for the squared-stone family (index 3).
            if (Tipo.Equals(_ListofTipo[0])) //murature non portanti
            {
                 nohide.AddRange((new string[]
                    { "AltezzaMax", "rHS", "tMateriale", "tSolaio", "HminSol", "HminIso", "dminArm", "dminCA" }));
                // Compares against slot 3 of _ListofTipoBloccoNonPortante; any other block family
                // leaves tIntonaco out of the list.
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[3]) //se blocchi pietra
                {
                    nohide.Add("tIntonaco");
                }
            }
            else if (Tipo.Equals(_ListofTipo[1])) //murature portanti
            {
                // For load-bearing masonry the block-family, thickness, plaster and slab-type
                // names are added, leaving tMateriale and tBlocco out.
                nohide.AddRange((new string[]
                        { "tBlocchiNonPortanti", "SpessoreMin", "tIntonaco", "tSolaio" }));
                // Side effect: points the shared static _ListofTipoBlocco at the load-bearing
                // choices, so the tBlocco dropdown offers the two load-bearing entries. Because
                // the field is static, this affects every instance, not just this one.
                _ListofTipoBlocco = _ListofTipoBloccoPort;
            }
            else if (Tipo.Equals(_ListofTipo[2]))  //solette e solai
            {
                // For slabs every masonry-related name is added, but HminSol, HminIso, dminArm,
                // dminCA and tSolaio are not, since checkRequisiti fills those for this Tipo.
                nohide.AddRange((new string[]
                       { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", 
                           "SpessoreMin", "tIntonaco",
                           "AltezzaMax", "rHS", "tMateriale" }));
            }
            else if (Tipo.Equals(_ListofTipo[3]))  //travi in ca
            {
                // Beams, columns, walls in reinforced concrete and steel (indexes 3 to 7) all add
                // the same full list of fourteen names.
                nohide.AddRange((new string[]
                       { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", 
                           "SpessoreMin", "tIntonaco",
                           "AltezzaMax", "rHS","tMateriale","tSolaio","HminSol","HminIso","dminArm","dminCA" }));
            }
            else if (Tipo.Equals(_ListofTipo[4]))  //pilastri
            {
                nohide.AddRange((new string[]
                       { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", 
                           "SpessoreMin", "tIntonaco",
                           "AltezzaMax", "rHS","tMateriale","tSolaio","HminSol","HminIso","dminArm","dminCA" }));
            }
            else if (Tipo.Equals(_ListofTipo[5]))  //pareti portanti in ca
            {
                nohide.AddRange((new string[]
                       { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", 
                           "SpessoreMin", "tIntonaco",
                           "AltezzaMax", "rHS","tMateriale","tSolaio","HminSol","HminIso","dminArm","dminCA" }));
            }
            else if (Tipo.Equals(_ListofTipo[6]))  //pareti non portanti in ca
            {
                nohide.AddRange((new string[]
                       { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", 
                           "SpessoreMin", "tIntonaco",
                           "AltezzaMax", "rHS","tMateriale","tSolaio","HminSol","HminIso","dminArm","dminCA" }));
            }
            else if (Tipo.Equals(_ListofTipo[7]))  //elem acciaio
            {
                nohide.AddRange((new string[]
                       { "tBlocchiNonPortanti", "tBlocco", "Limiti", "ClasseRF", 
                           "SpessoreMin", "tIntonaco",
                           "AltezzaMax", "rHS","tMateriale","tSolaio","HminSol","HminIso","dminArm","dminCA" }));
            }
            // If Tipo matches none of the eight entries, only the base names are returned.
            return nohide.ToArray();
        }

        /// <summary>
        /// Recomputes all requirements on every call, whatever property name is passed, and always
        /// reports success.
        /// </summary>
        public override bool recalc(string name)
        {
            checkRequisiti();            
            return true;
        }

        /// <summary>
        /// Called by the Tipo setter after the new value is stored; currently performs no work.
        /// </summary>
        public void onChangeTipo()
        {                        
        }

        /// <summary>
        /// Chooses the tBlocco option list from the selected non-load-bearing family, then resets
        /// tBlocco. Example: choosing "blocchi in cls normale" (index 1) sets the list to the two
        /// concrete entries and tBlocco to "blocchi con fori monocamera".
        /// </summary>
        public void onChangeBlocchiNonPortanti()
        {
            // Each branch compares with ==, which for strings compares contents; if the family
            // matches none of the four entries, the list keeps its previous contents.
            if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[0])
            {
                //laterizio
                _ListofTipoBlocco = _ListofTipoBloccoLat;
            }
            else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[1])
            {
                //cls norm
                _ListofTipoBlocco = _ListofTipoBloccoClsNorm;
            }
            else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[2])
            {
                //cls leg 
                _ListofTipoBlocco = _ListofTipoBloccoClsLeg;
            }
            else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[3])
            {
                //pietra squadr
                _ListofTipoBlocco = _ListofTipoBloccoPietra;
            }
            // Resets the selection to the first entry of the new list so tBlocco never holds a
            // value from the previous family's list.
            tBlocco = _ListofTipoBlocco[0];
        }

        /// <summary>
        /// Looks up the minimum requirements for the current selections. Masonry types write
        /// SpessoreMin; slabs write HminSol, dminArm, HminIso and dminCA. ClasseRF values outside
        /// "30", "60", "90", "120", "180", "240" (for example "0", "15" or "45") match no branch
        /// and leave the previous values untouched.
        /// </summary>
        public void checkRequisiti()
        {
            // Non-load-bearing masonry: the thickness depends on family, block kind, fire class
            // and, for brick and normal concrete, on plaster kind.
            if (Tipo == _ListofTipo[0])  //nonportanti
            {
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[0])//laterizio
                {
                    // The first brick entry selects the left table; any other tBlocco value,
                    // including the "(non assegnato)" placeholder, falls into the else table.
                    if (tBlocco == _ListofTipoBloccoLat[0])//laev 
                    {
                        // The first plaster entry ("normale") gives the larger value. Example:
                        // ClasseRF "90" gives 180 with "normale" and 120 with "antincendio".
                        if (ClasseRF == "30")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 120 : 80; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 150 : 100; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 180 : 120; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 200 : 150; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 250 : 180; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 300 : 200; }
                    }
                    else //foratura<55%
                    {
                        // Same layout as above with smaller values: ClasseRF "60" gives 120 with
                        // "normale" and 80 with "antincendio".
                        if (ClasseRF == "30")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 100 : 80; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 120 : 80; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 150 : 100; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 180 : 120; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 200 : 150; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 250 : 180; }
                    }
                }
                else if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[1])//cls normale
                {
                    // Both normal-concrete tables hold identical values, so the block kind does
                    // not change the result here. Example: ClasseRF "120" gives 200 or 150.
                    if (tBlocco == _ListofTipoBloccoClsNorm[0])//monocamera
                    {
                        if (ClasseRF == "30")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 100 : 80; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 120 : 100; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 150 : 120; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 200 : 150; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 250 : 180; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 300 : 200; }
                    }
                    else //multicamera o pieno
                    {
                        if (ClasseRF == "30")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 100 : 80; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 120 : 100; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 150 : 120; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 200 : 150; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 250 : 180; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = (tIntonaco == _ListofTipoIntonaco[0]) ? 300 : 200; }
                    }
                }
                // This is a separate if rather than an else-if; since the family can equal only
                // one entry, at most one of these family blocks writes SpessoreMin.
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[2])//cls leggero
                {
                    // Compares with the normal-concrete list's first entry; both concrete lists
                    // hold the same strings, so this matches the lightweight monocamera choice as
                    // well.
                    if (tBlocco == _ListofTipoBloccoClsNorm[0])//monocamera
                    {
                        // Lightweight concrete ignores plaster kind. Example: monocamera with
                        // ClasseRF "180" gives 240.
                        if (ClasseRF == "30")
                        { SpessoreMin = 100; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = 120; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = 150; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = 200; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = 240; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = 300; }
                    }
                    else //multicamera o pieno
                    {
                        if (ClasseRF == "30")
                        { SpessoreMin = 80; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = 80; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = 100; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = 150; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = 200; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = 240; }
                    }
                }
                // Squared stone has a single block kind, so only the fire class is read: classes
                // pair up as 150, 250 and 360.
                if (tBlocchiNonPortanti == _ListofTipoBloccoNonPortante[3]) //pietra squadrata
                {
                    if (ClasseRF == "30")
                    { SpessoreMin = 150; }
                    else if (ClasseRF == "60")
                    { SpessoreMin = 150; }
                    else if (ClasseRF == "90")
                    { SpessoreMin = 250; }
                    else if (ClasseRF == "120")
                    { SpessoreMin = 250; }
                    else if (ClasseRF == "180")
                    { SpessoreMin = 360; }
                    else if (ClasseRF == "240")
                    { SpessoreMin = 360; }
                }
                // The same limitation text is stored for four Tipo values; it is written with
                // setVar because the Limitazioni property has no setter.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di " +
                    "\r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
            else if (Tipo == _ListofTipo[1])  //portanti
            {
                // Load-bearing masonry keys on tMateriale rather than tBlocchiNonPortanti; only
                // brick also looks at tBlocco.
                if (tMateriale == _ListofTipoMateriale[0])//laterizio
                {
                    if (tBlocco == _ListofTipoBloccoPort[0])//pieno
                    {
                        if (ClasseRF == "30")
                        { SpessoreMin = 120; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = 150; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = 170; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = 200; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = 240; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = 300; }
                    }
                    // Separate if: when tBlocco matches neither load-bearing entry, for example a
                    // value left from a non-load-bearing list, SpessoreMin is not changed for
                    // brick.
                    if (tBlocco == _ListofTipoBloccoPort[1])//semipieno
                    {
                        if (ClasseRF == "30")
                        { SpessoreMin = 170; }
                        else if (ClasseRF == "60")
                        { SpessoreMin = 170; }
                        else if (ClasseRF == "90")
                        { SpessoreMin = 200; }
                        else if (ClasseRF == "120")
                        { SpessoreMin = 240; }
                        else if (ClasseRF == "180")
                        { SpessoreMin = 280; }
                        else if (ClasseRF == "240")
                        { SpessoreMin = 330; }
                    }
                }
                // Normal and lightweight concrete share one table. Example: ClasseRF "60" gives
                // 170.
                if (tMateriale == _ListofTipoMateriale[1] || tMateriale == _ListofTipoMateriale[2])//cls normale o leggero
                {
                    if (ClasseRF == "30")
                    { SpessoreMin = 170; }
                    else if (ClasseRF == "60")
                    { SpessoreMin = 170; }
                    else if (ClasseRF == "90")
                    { SpessoreMin = 170; }
                    else if (ClasseRF == "120")
                    { SpessoreMin = 200; }
                    else if (ClasseRF == "180")
                    { SpessoreMin = 240; }
                    else if (ClasseRF == "240")
                    { SpessoreMin = 300; }
                }
                // Squared stone as a load-bearing material; ClasseRF "240" gives 400.
                if (tMateriale == _ListofTipoMateriale[3]) //pietra squadrata
                {
                    if (ClasseRF == "30")
                    { SpessoreMin = 170; }
                    else if (ClasseRF == "60")
                    { SpessoreMin = 170; }
                    else if (ClasseRF == "90")
                    { SpessoreMin = 250; }
                    else if (ClasseRF == "120")
                    { SpessoreMin = 280; }
                    else if (ClasseRF == "180")
                    { SpessoreMin = 360; }
                    else if (ClasseRF == "240")
                    { SpessoreMin = 400; }
                }
                // Same limitation text as for non-load-bearing masonry.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di " +
                    "\r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
            else if (Tipo == _ListofTipo[2])  //solette o solai
            {
                // Slabs write four values by variable name through setVar, since HminSol, dminArm,
                // HminIso and dminCA expose getters only. If tSolaio matches no entry, none of
                // them changes.
                if (tSolaio == _ListofTipoSolaio[0])  //piano con armat mono o direz
                {
                    // Each fire class sets all four values together, so a partial update cannot
                    // occur. Example: ClasseRF "90" gives HminSol 120, dminArm 30, HminIso 100,
                    // dminCA 50.
                    if (ClasseRF == "30")
                    {
                        setVar("HminSol", 80);
                        setVar("dminArm", 10);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "60")
                    {
                        setVar("HminSol", 120);
                        setVar("dminArm", 20);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "90")
                    {
                        setVar("HminSol", 120);
                        setVar("dminArm", 30);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "120")
                    {
                        setVar("HminSol", 160);
                        setVar("dminArm", 40);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "180")
                    {
                        setVar("HminSol", 200);
                        setVar("dminArm", 55);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                    else if (ClasseRF == "240")
                    {
                        setVar("HminSol", 240);
                        setVar("dminArm", 65);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                }
                else if (tSolaio == _ListofTipoSolaio[1])  //misto
                {
                    // The mixed slab uses the same figures as the plain slab above.
                    if (ClasseRF == "30")
                    {
                        setVar("HminSol", 80);
                        setVar("dminArm", 10);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "60")
                    {
                        setVar("HminSol", 120);
                        setVar("dminArm", 20);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "90")
                    {
                        setVar("HminSol", 120);
                        setVar("dminArm", 30);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "120")
                    {
                        setVar("HminSol", 160);
                        setVar("dminArm", 40);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "180")
                    {
                        setVar("HminSol", 200);
                        setVar("dminArm", 55);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                    else if (ClasseRF == "240")
                    {
                        setVar("HminSol", 240);
                        setVar("dminArm", 65);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                }
                else if (tSolaio == _ListofTipoSolaio[2])  //a travetti
                {
                    // Joist slabs need greater depth and cover. Example: ClasseRF "120" gives
                    // HminSol 240, dminArm 45, HminIso 100, dminCA 50.
                    if (ClasseRF == "30")
                    {
                        setVar("HminSol", 160);
                        setVar("dminArm", 15);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "60")
                    {
                        setVar("HminSol", 200);
                        setVar("dminArm", 30);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "90")
                    {
                        setVar("HminSol", 240);
                        setVar("dminArm", 35);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "120")
                    {
                        setVar("HminSol", 240);
                        setVar("dminArm", 45);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "180")
                    {
                        setVar("HminSol", 300);
                        setVar("dminArm", 60);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                    else if (ClasseRF == "240")
                    {
                        setVar("HminSol", 300);
                        setVar("dminArm", 75);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                }
                else if (tSolaio == _ListofTipoSolaio[3])  //a lastra
                {
                    // Slab-plate type repeats the joist-slab figures exactly.
                    if (ClasseRF == "30")
                    {
                        setVar("HminSol", 160);
                        setVar("dminArm", 15);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "60")
                    {
                        setVar("HminSol", 200);
                        setVar("dminArm", 30);
                        setVar("HminIso", 60);
                        setVar("dminCA", 40);
                    }
                    else if (ClasseRF == "90")
                    {
                        setVar("HminSol", 240);
                        setVar("dminArm", 35);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "120")
                    {
                        setVar("HminSol", 240);
                        setVar("dminArm", 45);
                        setVar("HminIso", 100);
                        setVar("dminCA", 50);
                    }
                    else if (ClasseRF == "180")
                    {
                        setVar("HminSol", 300);
                        setVar("dminArm", 60);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                    else if (ClasseRF == "240")
                    {
                        setVar("HminSol", 300);
                        setVar("dminArm", 75);
                        setVar("HminIso", 150);
                        setVar("dminCA", 60);
                    }
                }
                // Stored for slabs whatever the tSolaio value, even when no table matched.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di " +
                    "\r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
            else if (Tipo == _ListofTipo[3])  //travi in ca
            {
                // Beams get only the limitation text and no dimensional values. Tipo indexes 4 to
                // 7 get neither, so Limitazioni keeps whatever was stored before.
                setVar("Limitazioni", "- altezza della parete fra i due solai o distanza fra due elementi di irrigidimento con equivalente funzione di " +
                    "\r\nvincolo dei solai non superiore a 4 m - presenza di 10 mm di intonaco su ambedue le facce ovvero 20 mm sulla sola faccia esposta al fuoco");
            }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            return base.getCommands();
        }

        /// <summary>
        /// Gives the base class the first chance to handle the action; if it reports success,
        /// nothing else runs.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up from getCommands, which here just returns the base
            // commands.
            if (base.ExecuteAction(sender, action, param1, param2, param3) == true)
                return true;
            // select command
            var commandinfo = component.getCommandKey(getCommands(), action);
            // Action 99 is reported as handled; every other action not handled by the base returns
            // false.
            if (action == 99)
                return true;
            return false;
        }

        //proprietà
        [Description("Compartimento")]
        [Category("A) Generale")]
        public string Compartimento
        {
            // Free text stored under "Compartimento"; no choice list applies because no converter
            // is attached.
            get { return getVarS("Compartimento"); }
            set { setVar("Compartimento", value); }
        }


        [DisplayName("Classe di resistenza al fuoco")]
        [Description("Classe di resistenza al fuoco")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseRF
        {
            // Passes the first list entry ("0") as the default argument; that value matches no
            // table in checkRequisiti, so the defaults leave the requirements unset.
            get { return getCheckString("ClasseRF", _ListofClasseRF[0]); }
            set { setVar("ClasseRF", value); }
        }
        
        [DisplayName("Tipo")]
        [Description("Tipo di struttura")]
        [Category("B) Struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            // Stores first and then calls onChangeTipo, so the handler reads the new value through
            // the getter.
            set { setVar("Tipo", value); onChangeTipo(); }
        }

        [DisplayName("Limitazioni")]
        [Description("Limitazioni")]
        [Category("C) Requisiti")]
        public string Limitazioni
        {
            // Read-only; its value is produced only by checkRequisiti.
            get { return getVarS("Limitazioni"); }
        }

        [DisplayName("Tipologia blocco")]
        [Description("Tipologia blocco non portante")]
        [Category("B) Struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string tBlocchiNonPortanti
        {
            get { return getCheckString("tBlocchiNonPortanti", _ListofTipoBloccoNonPortante[0]); }
            // The value must be stored before onChangeBlocchiNonPortanti runs, because that method
            // reads it back through the getter to pick the block list.
            set { setVar("tBlocchiNonPortanti", value); onChangeBlocchiNonPortanti(); }
        }

        [DisplayName("Tipo blocco")]
        [Description("Tipo blocco non portante")]
        [Category("B) Struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string tBlocco
        {
            // The default is the first entry of whichever list _ListofTipoBlocco currently points
            // to, so it changes after the list is swapped.
            get { return getCheckString("tBlocco", _ListofTipoBlocco[0]); }
            set { setVar("tBlocco", value); }
        }

        [DisplayName("Tipo solaio")]
        [Description("Tipo di solaio")]
        [Category("B) Struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string tSolaio
        {
            get { return getCheckString("tSolaio", _ListofTipoSolaio[0]); }
            set { setVar("tSolaio", value); }
        }

        [DisplayName("Tipo intonaco")]
        [Description("Tipo intonaco")]
        [Category("B) Struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string tIntonaco
        {
            get { return getCheckString("tIntonaco", _ListofTipoIntonaco[0]); }
            set { setVar("tIntonaco", value); }
        }

        [DisplayName("Tipo materiale")]
        [Description("Tipo materiale")]
        [Category("B) Struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string tMateriale
        {
            get { return getCheckString("tMateriale", _ListofTipoMateriale[0]); }
            set { setVar("tMateriale", value); }
        }

        /// <summary>
        /// Integer thickness, shown in millimetres per the attribute arguments; written by
        /// checkRequisiti for masonry types.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore minimo")]
        [Description("Spessore minimo")]
        [Category("C) Requisiti")]
        public int SpessoreMin
        {
            get { return getVarI("SpessoreMin"); }
            set { setVar("SpessoreMin", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza massima")]
        [Description("Altezza massima")]
        [Category("C) Requisiti")]
        public double AltezzaMax
        {
            get { return getVarD("AltezzaMax"); }
            set { setVar("AltezzaMax", value); }
        }

        [DisplayName("Rapporto H/S")]
        [Description("Rapporto H/S")]
        [Category("C) Requisiti")]
        public double rHS
        {
            get { return getVarD("rHS"); }
            set { setVar("rHS", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza minima solaio")] 
        [Description("Altezza minima del solaio")]
        [Category("C) Requisiti")]
        public double HminSol
        {
            // HminSol, dminArm, HminIso and dminCA have getters only; checkRequisiti writes them
            // by variable name.
            get { return getVarD("HminSol"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Distanza minima armature")]
        [Description("Distanza minima dalle armature")]
        [Category("C) Requisiti")]
        public double dminArm
        {
            get { return getVarD("dminArm"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza minima isolante")]
        [Description("Altezza minima isolante")]
        [Category("C) Requisiti")]
        public double HminIso
        {
            get { return getVarD("HminIso"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza minima c.a.")]
        [Description("Altezza minima dello strato in c.a.")]
        [Category("C) Requisiti")]
        public double dminCA
        {
            get { return getVarD("dminCA"); }
        }

        /// <summary>
        /// Order matters: getHideProperties and checkRequisiti refer to entries by index (0 to 7),
        /// not by text.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "murature non portanti", "murature portanti", "solette e solai", 
            "travi in ca", "pilastri", "pareti portanti in ca", "pareti non portanti in ca", "elementi in acciaio" }; //PROPERTIES 1
        /// <summary>
        /// Fire classes offered in the dropdown; only six of these ten strings have table entries
        /// in checkRequisiti.
        /// </summary>
        public static string[] _ListofClasseRF = new string[] { "0", "15", "20", "30", "45", "60", "90", "120", "180", "240" };
        //(PROPERTIES 2) ad esempio per murature
        public static string[] _ListofTipoBloccoNonPortante = new string[] { "blocchi in laterizio", "blocchi in cls normale",
            "blocchi in cls leggero","blocchi in pietra squadrata" };
        /// <summary>
        /// Mutable static list shared by all instances. It starts with the single placeholder and
        /// is reassigned by onChangeBlocchiNonPortanti and getHideProperties, and the converter
        /// reads it when the dropdown opens.
        /// </summary>
        public static string[] _ListofTipoBlocco = new string[] { "(non assegnato)" };
        //(PROPERTIES 3) ad esempio per <<blocchi in laterizio per murature non portanti
        public static string[] _ListofTipoBloccoLat = new string[] { "blocchi con foratura>55%", "blocchi con foratura<55%" };
        /// <summary>
        /// Index 0 is the monocamera case tested in checkRequisiti; the lightweight list on the
        /// next line holds the same two strings.
        /// </summary>
        public static string[] _ListofTipoBloccoClsNorm = new string[] { "blocchi con fori monocamera", "blocchi con fori pluricamera o pieno" };
        /// <summary>
        /// Identical text to the normal-concrete list, which lets checkRequisiti compare against
        /// either list.
        /// </summary>
        public static string[] _ListofTipoBloccoClsLeg = new string[] { "blocchi con fori monocamera", "blocchi con fori pluricamera o pieno" };
        public static string[] _ListofTipoBloccoPietra = new string[] { "blocchi pieni" };
        //(PROPERTIES 4) per murature portanti
        public static string[] _ListofTipoBloccoPort = new string[] { "Pieno (foratura<=15%)", "Semipieno e forato (foratura<=55%)" };
        //(PROPERTIES 5) per murature portanti
        public static string[] _ListofTipoMateriale = new string[] { "Laterizio", "Calcestruzzo", "Calcestruzzo leggero",
            "Pietra squadrata" };
        //(PROPERTIES 6)
        public static string[] _ListofTipoIntonaco = new string[] { "normale", "antincendio" };
        //(PROPERTIES 7)
        public static string[] _ListofTipoSolaio = new string[] { "piano con armatura mono o direzionale", "misto (lamiera e calcestruzzo)", "a travetti con alleggerimento", "a lastra con alleggerimento" };

        /// <summary>
        /// Supplies the dropdown values for the string properties that carry this converter,
        /// choosing the list by the property's name.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive values restrict entry to the listed strings, so the string comparisons in
            /// checkRequisiti see only known entries when edited through the grid.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches on the property descriptor's name; renaming a property without updating
                // this string breaks its dropdown.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) //Tipo di struttura
                {
                    return new StandardValuesCollection(_ListofTipo);
                }
                else if (context.PropertyDescriptor.Name.Equals("ClasseRF")) 
                {
                    return new StandardValuesCollection(_ListofClasseRF);
                }
                else if (context.PropertyDescriptor.Name.Equals("tBlocchiNonPortanti")) 
                {
                    return new StandardValuesCollection(_ListofTipoBloccoNonPortante);
                }
                else if (context.PropertyDescriptor.Name.Equals("tBlocco")) 
                {
                    // Returns the list _ListofTipoBlocco points to at this moment, so the options
                    // follow the last swap.
                    return new StandardValuesCollection(_ListofTipoBlocco);
                }
                else if (context.PropertyDescriptor.Name.Equals("tSolaio"))
                {
                    return new StandardValuesCollection(_ListofTipoSolaio);
                }
                else if (context.PropertyDescriptor.Name.Equals("tIntonaco"))
                {
                    return new StandardValuesCollection(_ListofTipoIntonaco);
                }
                else if (context.PropertyDescriptor.Name.Equals("tMateriale"))
                {
                    return new StandardValuesCollection(_ListofTipoMateriale);
                }
                else //vuol dire che non c'è ancora l'elenco e per usarlo devo farlo
                {
                    // Any other property using this converter gets null, meaning no standard
                    // values.
                    return null;
                }
            }

        }

    }

}
