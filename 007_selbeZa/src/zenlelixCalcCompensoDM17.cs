/*
 * Computes a professional fee by adding up the regulatory percentages of the services the user
 * ticks, then scaling that sum by a works amount, a base percentage and a complexity grade. All
 * values live in the base class's named-variable store: each property reads or writes a variable
 * of its own name through getVarB, getVarD, setVar or setVarD. recalc reads the flags, asks
 * CompensiDM17 for each ticked service's partial percentage under the current Categoria, and
 * writes section percentages, section fees and the total back into that store. Categoria,
 * Destinazione and Opera form a cascade: the category picks the destination list, the destination
 * picks the works list, and the work picks the complexity grade. Those two lists sit in static
 * fields that a nested converter offers as drop-down choices, so every instance shares them.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Alcune prestazioni non sono considerate perché non presenti nel database attuale.
    /// Questo comporta che calcolando il compenso con la percentuale massima che la normativa prevede (il limite inferiore di ogni prestazione)
    /// si ottiene un compenso complessivo, composto per il 73,5% dalle prestazioni presenti e dettagliate in questa classe,
    /// per il restante 26,5% da prestazioni mancanti.
    /// Le prestazioni mancanti sono:
    /// 
    /// "Pianificazione Urbanistica generale" (che ha il 50% del compenso complessivo),
    /// tra cui i seguenti dati mancanti a basso numero di abitanti, "Abitanti previsti nel territorio di competenza" (QaI04),
    /// "Abitanti variazione demografica" (QaI06),
    /// "Tipologia di prestazioni" (QaI07); 
    /// 
    /// "Studi IBA, Rete Natura 2000 e previsioni della direttiva 92/43/CEE per insediamenti agricoli, industriali e civili" (20%),
    /// tra cui i seguenti dati mancanti sulla distanza dal singolo insediamento, "Distanza" (QaI11),
    /// "Superfici aree naturali o seminaturali" (QaI12),
    /// "Superfice aree SIC/ZSC/ZPS" (QaI13),
    /// "Numero di siti Natura 2000" (QaI15),
    /// "Numero di recedenti/fruitori presso il sito" (QaI16),
    /// "Tipologie delle prestazioni" (QaI17);
    /// 
    /// "Accertamenti e indagini di modeste entità" (0.15%),
    /// tra cui i seguenti dati "Totale interventi" (QaI19),
    /// "Voci computo metrico della specificità del progetto" (QaI20);
    /// 
    /// etc...
    /// 
    /// Questo oltre che rendere le prestazioni meno versatili (un Piano Forestale di poche centinaia di ettari non richiede uno studio di fattibilità simile a uno di diversi milioni)
    /// rende confuso determinare quale percentuale ogni opera dovrebbe assumere per calcolare il totale.
    /// 
    /// </summary>
    public class csiCalcCompensoDM17 : csiCalcObject
    {
        /// <summary>
        /// Passes index 0 to the base and does not call init, so the destination and works lists
        /// and GradoComplessità stay as they are until init or recalc runs on this object.
        /// </summary>
        public csiCalcCompensoDM17(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init after the base constructor has run, so the Categoria, Destinazione and Opera
        /// cascade and GradoComplessità are refreshed from whatever values the store holds at that
        /// moment.
        /// </summary>
        public csiCalcCompensoDM17(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller decide whether init runs; with false the object behaves like the
        /// single-argument constructor except that the given index reaches the base.
        /// </summary>
        public csiCalcCompensoDM17(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit == true)
            { init(); }
        }

        /// <summary>
        /// Restores the base defaults, then sets a works amount of 100000 and seeds the shared
        /// destination list from CompensiDM17._Destinazioni through ExtStrings.sublist with the
        /// arguments 1 and 8. It leaves _ListofOpere and GradoComplessità alone; those change on
        /// the next UpdateDestinazione or UpdateOpera.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Goes through the Importo setter, so it lands in the store under "Importo";
            // Percentuale and every fee computed later scale with it.
            Importo = 100000;
            // The field is static, so this replaces the destination choices for every instance,
            // not only for this one.
            _ListofDestinazioni = ExtStrings.sublist(CompensiDM17._Destinazioni, 1, 8);
        }

        /// <summary>
        /// Refreshes the base state first, so the cascade below reads the values the base has just
        /// set up.
        /// </summary>
        public override void init()
        {
            base.init();

            // The order carries the cascade. UpdateCategoria may replace Destinazione.
            // UpdateDestinazione then builds the works list from that Destinazione and may replace
            // Opera. UpdateOpera turns the resulting Opera into GradoComplessità. Running them in
            // another order would leave a later list built from a value an earlier step had not
            // yet replaced.
            UpdateCategoria();
            UpdateDestinazione();
            UpdateOpera();
        }

        /// <summary>
        /// Identifiers the framework reads to name, type and draw this object; the numbers are
        /// returned as they stand, and isSingle answers true whatever the state.
        /// </summary>
        public override string objectName()
        {
            return ("CalcCompensoDM17");
        }
        public override int csiType()
        {
            return (3254);
        }

        public override int getIcon(int mode)
        {
            return (259);
        }

        public override bool isSingle()
        {
            return (true);
        }

        /// <summary>
        /// Rebuilds the shared destination list from the current Categoria and keeps Destinazione
        /// inside it. Example: for a list {X, Y}, a Destinazione of Z becomes X while Y is kept.
        /// When CompensiDM17 returns null or an empty array, the field takes that value and
        /// Destinazione is left unchanged.
        /// </summary>
        public void UpdateCategoria()
        {
            _ListofDestinazioni = CompensiDM17.getDestinazione(Categoria);
            // Equals with two arguments resolves to object.Equals, here a null test; the Length
            // check guards the [0] index; existsString decides whether the current value may stay.
            if (!Equals(_ListofDestinazioni, null) && _ListofDestinazioni.Length > 0 && !ExtStrings.existsString(Destinazione, _ListofDestinazioni))
            { Destinazione = _ListofDestinazioni[0]; }
        }

        /// <summary>
        /// Rebuilds the shared works list from Destinazione and moves Opera to the first entry when
        /// the current one is not listed. GradoComplessità is refreshed only in that branch; when
        /// Opera survives, the grade keeps its old value, which is why init and recalc also call
        /// UpdateOpera.
        /// </summary>
        public void UpdateDestinazione()
        {
            _ListofOpere = CompensiDM17.getOpera(Destinazione);
            if (!Equals(_ListofOpere, null) && _ListofOpere.Length > 0 && !ExtStrings.existsString(Opera, _ListofOpere))
            {
                Opera = _ListofOpere[0];
                GradoComplessità = CompensiDM17.getGradoComplessità(Opera);
            }
        }

        /// <summary>
        /// Overwrites GradoComplessità from Opera every time, so a grade typed into the
        /// GradoComplessità property lasts only until the next init or recalc.
        /// </summary>
        public void UpdateOpera()
        {
            GradoComplessità = CompensiDM17.getGradoComplessità(Opera);
        }

        public override bool recalc(string name)
        {
            // "@create" returns before the cascade and the sums, so at that point the object keeps
            // whatever results the store already holds.
            if (name.Equals("@create"))
            { return (true); }

            // Unlike init, the destination step runs before the category step. The works list
            // built here therefore comes from the Destinazione held on entry; if UpdateCategoria
            // then replaces Destinazione, the works list follows it at the next recalc or init.
            // UpdateOpera runs last, so GradoComplessità always matches the Opera that is current
            // when the sums start.
            UpdateDestinazione();
            UpdateCategoria();
            UpdateOpera();

            // SommaPercentuale collects the grand total in percent. SinglePerc holds one section's
            // fraction and is reset to 0 after each section is stored. psum is scratch space for
            // adding up stored section percentages.
            double SommaPercentuale = 0;
            double SinglePerc;
            double psum = 0;
            SinglePerc = 0;

            // Each ticked service adds its partial percentage for the current Categoria, and an
            // unticked one adds nothing, so a section with no ticks stores 0.
            if (QaI01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaI01", Categoria); }
            if (QaI02)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaI02", Categoria); }
            if (QaI03)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaI03", Categoria); }

            // Stored in percent: a fraction of 0.04 is stored as 4. Only the stored value matters
            // after this, since SinglePerc is reset on the next line.
            setVar("Perc_aI", SinglePerc * 100);
            SinglePerc = 0;
            if (QaII01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaII01", Categoria); }
            if (QaII02)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaII02", Categoria); }
            if (QaII03)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaII03", Categoria); }

            setVar("Perc_aII", SinglePerc * 100);
            SinglePerc = 0;
            if (QaIII01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaIII01", Categoria); }
            if (QaIII02)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaIII02", Categoria); }
            if (QaIII03)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaIII03", Categoria); }

            setVar("Perc_aIII", SinglePerc * 100);
            SinglePerc = 0;
            if (QaIV01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QaIV01", Categoria); }

            setVar("Perc_aIV", SinglePerc * 100);
            // psum reads the four sections back through the Perc_a* getters, that is from the
            // store, so the setVar calls above must come first. The values are already in percent,
            // so they are added to the total without further scaling.
            psum = Perc_aI + Perc_aII + Perc_aIII + Perc_aIV;
            SommaPercentuale += psum;
            SinglePerc = 0;
            // Builds the keys QbI01 to QbI20: ToString("0#") pads to two digits, so 1 gives "01"
            // and 10 gives "10". Each key must match the variable name the matching property uses,
            // or getVarB reads some other variable. A QbI21 property would not be counted unless
            // this bound changes.
            for (int i = 1; i <= 20; i++)
            {
                string str = "QbI" + i.ToString("0#");

                if (getVarB(str))
                { SinglePerc += CompensiDM17.getPercentualeParziale(str, Categoria); }
            }

            setVar("Perc_bI", SinglePerc * 100);
            // Percentuale is stored in percent, so dividing by 100 makes it a fraction again,
            // while SinglePerc is still the raw fraction. Example: Importo 100000, Percentuale 10,
            // SinglePerc 0.2 and GradoComplessità 1.0 give 100000 × 0.10 × 0.2 × 1.0 = 2000.
            // Reading Percentuale also stores it. The fee must be written before SinglePerc is
            // reset.
            setVar("Compenso_bI", Importo * Percentuale / 100 * SinglePerc * GradoComplessità);
            SinglePerc = 0;
            // Same scheme for the keys QbII01 to QbII27; the bound must follow the number of QbII
            // properties.
            for (int i = 1; i <= 27; i++)
            {
                string str = "QbII" + i.ToString("0#");

                if (getVarB(str))
                { SinglePerc += CompensiDM17.getPercentualeParziale(str, Categoria); }
            }

            setVar("Perc_bII", SinglePerc * 100);
            setVar("Compenso_bII", Importo * Percentuale / 100 * SinglePerc * GradoComplessità);
            SinglePerc = 0;
            // Same scheme for the keys QbIII01 to QbIII11.
            for (int i = 1; i <= 11; i++)
            {
                string str = "QbIII" + i.ToString("0#");

                if (getVarB(str))
                { SinglePerc += CompensiDM17.getPercentualeParziale(str, Categoria); }
            }

            setVar("Perc_bIII", SinglePerc * 100);
            setVar("Compenso_bIII", Importo * Percentuale / 100 * SinglePerc * GradoComplessità);
            // Adds the three design sections to the total, again read back in percent from the
            // store.
            psum = Perc_bI + Perc_bII + Perc_bIII;
            SommaPercentuale += psum;
            SinglePerc = 0;

            // Section d has no stored percentage or fee of its own; its fraction goes straight
            // into the total after being scaled by 100.
            if (QdI01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QdI01", Categoria); }
            if (QdI02)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QdI02", Categoria); }
            if (QdI03)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QdI03", Categoria); }
            if (QdI04)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QdI04", Categoria); }
            if (QdI05)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QdI05", Categoria); }

            SommaPercentuale += SinglePerc * 100;
            SinglePerc = 0;

            // Section c likewise feeds only the total, with no stored section value.
            if (QcI01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI01", Categoria); }
            if (QcI02)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI02", Categoria); }
            if (QcI03)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI03", Categoria); }
            if (QcI04)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI04", Categoria); }
            if (QcI05)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI05", Categoria); }
            if (QcI06)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI06", Categoria); }
            if (QcI07)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI07", Categoria); }
            if (QcI08)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI08", Categoria); }
            // QcI09 and QcI10 are looked up through the overload that also receives Importo, while
            // the other QcI flags pass only the category.
            if (QcI09)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI09", Categoria, Importo); }
            if (QcI10)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI10", Categoria, Importo); }
            if (QcI11)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI11", Categoria); }
            if (QcI12)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI12", Categoria); }
            if (QcI13)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QcI13", Categoria); }
            // Moves section c into the total before SinglePerc is reset for section e.
            SommaPercentuale += SinglePerc * 100;
            SinglePerc = 0;

            // Section e is the last addition to the total.
            if (QeI01)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QeI01", Categoria); }
            if (QeI02)
            { SinglePerc += CompensiDM17.getPercentualeParziale("QeI02", Categoria); }

            SommaPercentuale += SinglePerc * 100;
            // PercentualeCompenso has to be stored before the next line, because the Compenso
            // formula reads it back through its getter.
            setVar("PercentualeCompenso", SommaPercentuale);
            // Both percentages are divided by 100 to turn them into fractions again. Example:
            // Importo 100000, Percentuale 10, PercentualeCompenso 50 and GradoComplessità 1.15
            // give 100000 × 0.10 × 0.50 × 1.15 = 5750.
            setVar("Compenso", Importo * Percentuale / 100 * PercentualeCompenso / 100 * GradoComplessità);
            // Reports success on every path, whatever the flags were.
            return (true);
        }
        /// <summary>
        /// Gives a property grid its drop-down choices for the properties tagged with this
        /// converter, picking the list from the property name in the descriptor context.
        /// Destinazione and Opera read the outer class's static arrays, so the choices reflect
        /// whichever instance last ran setDefault, UpdateCategoria or UpdateDestinazione.
        /// </summary>
        private class objectStringConverter : StringConverter
        {
            /// <summary>
            /// Tells the grid that a list of standard values exists for these properties.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive means the user picks from the list instead of typing free text, so values
            /// outside it can only come from code or from the store.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Categoria uses the fixed CompensiDM17._Categorie, the other two use the current
            /// shared lists. Every other name, IDOpera among them even though it carries this
            /// converter, gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                { return (new TypeConverter.StandardValuesCollection(CompensiDM17._Categorie)); }
                else if (context.PropertyDescriptor.Name.Equals("Destinazione"))
                { return (new TypeConverter.StandardValuesCollection(_ListofDestinazioni)); }
                else if (context.PropertyDescriptor.Name.Equals("Opera"))
                { return (new TypeConverter.StandardValuesCollection(_ListofOpere)); }
                else
                { return (null); }
            }
        }

        /// <summary>
        /// Shared by all instances. setDefault and UpdateCategoria write it and the converter reads
        /// it; it can be null or empty when CompensiDM17 returns that for a category.
        /// </summary>
        public static string[] _ListofDestinazioni;
        /// <summary>
        /// Shared by all instances. UpdateDestinazione writes it and the converter reads it; it can
        /// be null or empty when CompensiDM17 returns that for a destination.
        /// </summary>
        public static string[] _ListofOpere;
        /// <summary>
        /// Group labels passed to CategoryAttribute; changing one moves every property tagged with
        /// it into a group with the new name.
        /// </summary>
        private const string catGenerale = "A.1) Dati";
        private const string catCompensi = "A.2) Compensi";
        private const string strFattibilità = "a.I) Studi di fattibilità";
        private const string strStime = "a.II) Stime e valutazioni";
        private const string strRilievi = "a.III) Rilievi studi e analisi";
        private const string strPiani = "a.IV) Piani Economici";
        private const string strPianificazione = "b.I) Pianificazione e programmazione";
        private const string strPrgPreliminare = "b.II) Progettazione preliminare";
        private const string strPrgDefinitivo = "b.III) Progettazione definitiva";
        private const string strPrgEsecutivo = "b.IV) Progettazione esecutiva";
        private const string strEsecuzione = "c) Esecuzione dei lavori";
        private const string strVerifiche = "d) Verifiche e collaudi";
        private const string strMonitoraggi = "e) Monitoraggi";

        /// <summary>
        /// Reading goes through getCheckString with the first CompensiDM17._Categorie entry as the
        /// fallback argument. Setting it does not refresh the destination or works lists; that
        /// waits for init or recalc, and until then every partial percentage is looked up under the
        /// new category.
        /// </summary>
        [DescriptionAttribute("Categoria dell'opera")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(objectStringConverter))]
        [Position(-1, 1)]
        public string Categoria
        {
            get
            {
                return (getCheckString("Categoria", CompensiDM17._Categorie[0]));
            }
            set
            {
                setVar("Categoria", value);
            }
        }

        /// <summary>
        /// In this class only PercSpese reads it, to pick the expense percentage; the fee itself is
        /// computed from Importo, so the two amounts can differ.
        /// </summary>
        [RangeAttribute("[1000;100000000]")]
        [DisplayName("Importo totale")]
        [DescriptionAttribute("Importo complessivo delle opere")]
        [CategoryAttribute(catGenerale)]
        [Position(-1, 2)]
        public double ImportoTotale
        {
            get
            {
                return (getVarD("ImportoTotale"));
            }
            set
            {
                setVar("ImportoTotale", value);
            }
        }

        /// <summary>
        /// Base amount for Percentuale, for every section fee and for Compenso. The setter passes
        /// the value straight to setVar.
        /// </summary>
        [RangeAttribute("[1000;100000000]")]
        [DescriptionAttribute("Importo della prestazione")]
        [CategoryAttribute(catGenerale)]
        [Position(-1, 2)]
        public double Importo
        {
            get
            {
                return (getVarD("Importo"));
            }
            set
            {
                setVar("Importo", value);
            }
        }

        /// <summary>
        /// Read-only and recomputed on every read: CompensiDM17.calcP(Importo) is multiplied by 100
        /// and written through setVarD, and that call's result is returned, so each read also
        /// refreshes the stored value.
        /// </summary>
        [DecimalAttribute(4)]
        [DescriptionAttribute("Percentuale [%]")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Percentuale
        {
            get
            {
                return (setVarD("Percentuale", CompensiDM17.calcP(Importo) * 100));
            }
        }

        /// <summary>
        /// Reading falls back to the first CompensiDM17._Destinazioni entry through getCheckString.
        /// The setter does not check the value against _ListofDestinazioni; UpdateCategoria
        /// replaces it with the list's first entry when it is missing from that list.
        /// </summary>
        [DescriptionAttribute("Destinazione funzionale")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(objectStringConverter))]
        public string Destinazione
        {
            get
            {
                return (getCheckString("Destinazione", CompensiDM17._Destinazioni[0]));
            }
            set
            {
                setVar("Destinazione", value);
            }
        }

        /// <summary>
        /// The fallback is column 1 of row 0 of the two-dimensional CompensiDM17._Opere table.
        /// IDOpera returns column 0 of the same table, so column 1 holds what Opera stores and
        /// column 0 holds the matching code.
        /// </summary>
        [DescriptionAttribute("Identificazione dell'opera")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(objectStringConverter))]
        public string Opera
        {
            get
            {
                return (getCheckString("Opera", CompensiDM17._Opere[0, 1]));
            }
            set
            {
                setVar("Opera", value);
            }
        }

        /// <summary>
        /// Looks Opera up in CompensiDM17._Opere through ExtStrings.indexOf and treats a positive
        /// result as one-based: a result of 1 returns the column-0 value of row 0. A result of 0 or
        /// less stores and returns an empty string. Every read writes IDOpera into the store
        /// through setVarS.
        /// </summary>
        [DescriptionAttribute("Identificazione dell'opera")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(objectStringConverter))]
        public string IDOpera
        {
            get
            {
                int k = ExtStrings.indexOf(Opera, CompensiDM17._Opere, 2);
                if (k > 0)
                { return (setVarS("IDOpera", CompensiDM17._Opere[k - 1, 0])); }

                return (setVarS("IDOpera", ""));
            }
        }

        /// <summary>
        /// Multiplier on every section fee and on Compenso, so a grade of 0 brings them all to 0.
        /// The setter uses setVarD while most setters here use setVar. UpdateOpera replaces the
        /// value from Opera on init and on every recalc.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Grado di complessità assegnato")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double GradoComplessità
        {
            get
            {
                return (getVarD("GradoComplessità"));
            }
            set
            {
                setVarD("GradoComplessità", value);
            }
        }

        [DescriptionAttribute("Numero di abitanti oggetto dello studio. Necessario unicamente per le prestazioni Qa001 e Qa002")]
        [CategoryAttribute(catGenerale)]
        public double Abitanti
        {
            get
            {
                return (getVarD("Abitanti"));
            }
            set
            {
                setVar("Abitanti", value);
            }
        }

        /// <summary>
        /// The total in percent written by the last recalc. It has no setter, and reading it
        /// computes nothing, so it is out of date after any flag change until recalc runs again.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale complessiva del compenso")]
        [DescriptionAttribute("Percentuale calcolata per il compenso [%]")]
        [CategoryAttribute(catCompensi)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double PercentualeCompenso
        {
            get
            {
                return (getVarD("PercentualeCompenso"));
            }
        }

        /// <summary>
        /// Fee written by the last recalc and simply read back here. Spese reads it too, so Spese
        /// also follows the last recalc.
        /// </summary>
        [DisplayName("Compenso totale")]
        [DescriptionAttribute("Compenso totale")]
        [CategoryAttribute(catCompensi)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Compenso
        {
            get
            {
                return (getVarD("Compenso"));
            }
        }

        /// <summary>
        /// Recomputed from ImportoTotale on each read: the fraction from calcMaxPercSpese is
        /// multiplied by 100 and stored through setVarD, and that call's result is returned.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale complessiva delle spese")]
        [DescriptionAttribute("Percentuale massima ammissibile per le spese e gli oneri accessori\r\n25% per importi non superiori a 1M€\r\n10% per importi superiori a 25M€\r\nper importi intermedi la percentuale è interpolata")]
        [CategoryAttribute(catCompensi)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double PercSpese
        {
            get
            {
                return (setVarD("PercSpese", CompensiDM17.calcMaxPercSpese(ImportoTotale) * 100));
            }
        }

        /// <summary>
        /// Example: PercSpese 25 and Compenso 5750 give 25 / 100 × 5750 = 1437.5. The percentage
        /// follows ImportoTotale while the fee follows Importo and the last recalc. Each read also
        /// stores the value through setVarD.
        /// </summary>
        [DescriptionAttribute("Valore massimo ammissibile per le spese e gli oneri accessori")]
        [CategoryAttribute(catCompensi)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Spese
        {
            get
            {
                return (setVarD("Spese", PercSpese / 100 * Compenso));
            }
        }

        [RangeAttribute("[0;100000000]")]
        [DisplayName("Pianificazione urbanistica generale")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa001
        {
            get
            {
                return (getVarB("Qa001"));
            }
            set
            {
                setVar("Qa001", value);
            }
        }

        [DisplayName("Rilievi e controlli del terreno")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa002
        {
            get
            {
                return (getVarB("Qa002"));
            }
            set
            {
                setVar("Qa002", value);
            }
        }

        [DisplayName("Pianificazione forestale,paesaggistica,naturalistica e ambientale")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa003
        {
            get
            {
                return (getVarB("Qa003"));
            }
            set
            {
                setVar("Qa003", value);
            }
        }

        [DisplayName("Piani aziendali agronomici,di concimazione,fertilizzazione,reflui e fitoiatrici")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa004
        {
            get
            {
                return (getVarB("Qa004"));
            }
            set
            {
                setVar("Qa004", value);
            }
        }

        [DisplayName("Programmazione economica,territoriale,locale e rurale")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa005
        {
            get
            {
                return (getVarB("Qa005"));
            }
            set
            {
                setVar("Qa005", value);
            }
        }

        [DisplayName("Piani urbanistici esecutivi,di sviluppo aziendale,di utilizzazione forestale")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa006
        {
            get
            {
                return (getVarB("Qa006"));
            }
            set
            {
                setVar("Qa006", value);
            }
        }

        [DisplayName("Rilievi e controlli del terreno")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Qa007
        {
            get
            {
                return (getVarB("Qa007"));
            }
            set
            {
                setVar("Qa007", value);
            }
        }

        [DecimalAttribute(4)]
        [DisplayName("Percentuale pianificazione e programmazione")]
        [CategoryAttribute(strPianificazione)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_a0
        {
            get
            {
                return (getVarD("Perc_a0"));
            }
        }

        /// <summary>
        /// QaI01 to QaI03 are the flags recalc adds into Perc_aI; each ticked one adds
        /// getPercentualeParziale for its own name and the current Categoria. recalc reads them
        /// through these properties, so the variable name and the string passed to the lookup must
        /// stay the same.
        /// </summary>
        [DisplayName("Relazione illustrativa")]
        [CategoryAttribute(strFattibilità)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaI01
        {
            get
            {
                return (getVarB("QaI01"));
            }
            set
            {
                setVar("QaI01", value);
            }
        }

        [DisplayName("Relazione illustrativa, elaborati progettuali e tecnico economici")]
        [CategoryAttribute(strFattibilità)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaI02
        {
            get
            {
                return (getVarB("QaI02"));
            }
            set
            {
                setVar("QaI02", value);
            }
        }

        [DisplayName("Supporto al RUP")]
        [CategoryAttribute(strFattibilità)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaI03
        {
            get
            {
                return (getVarB("QaI03"));
            }
            set
            {
                setVar("QaI03", value);
            }
        }

        /// <summary>
        /// Written by recalc in percent; reading it only returns the stored value and recomputes
        /// nothing.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale studi di fattibilità")]
        [CategoryAttribute(strFattibilità)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_aI
        {
            get
            {
                return (getVarD("Perc_aI"));
            }
        }

        /// <summary>
        /// QaII01 to QaII03 feed Perc_aII in the same way, each looked up under its own name and
        /// the current Categoria.
        /// </summary>
        [DisplayName("Stime sintetiche")]
        [CategoryAttribute(strStime)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaII01
        {
            get
            {
                return (getVarB("QaII01"));
            }
            set
            {
                setVar("QaII01", value);
            }
        }

        [DisplayName("Stime particolareggiate")]
        [CategoryAttribute(strStime)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaII02
        {
            get
            {
                return (getVarB("QaII02"));
            }
            set
            {
                setVar("QaII02", value);
            }
        }

        [DisplayName("Stime analitiche")]
        [CategoryAttribute(strStime)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaII03
        {
            get
            {
                return (getVarB("QaII03"));
            }
            set
            {
                setVar("QaII03", value);
            }
        }

        /// <summary>
        /// Written by recalc in percent and added to the total together with the other a-section
        /// percentages.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale Stime e valutazioni")]
        [CategoryAttribute(strStime)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_aII
        {
            get
            {
                return (getVarD("Perc_aII"));
            }
        }

        /// <summary>
        /// QaIII01 to QaIII03 feed Perc_aIII.
        /// </summary>
        [DisplayName("Rilievi,studi e classificazioni economiche...")]
        [CategoryAttribute(strRilievi)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaIII01
        {
            get
            {
                return (getVarB("QaIII01"));
            }
            set
            {
                setVar("QaIII01", value);
            }
        }

        [DisplayName("Rilievo botanico...")]
        [CategoryAttribute(strRilievi)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaIII02
        {
            get
            {
                return (getVarB("QaIII02"));
            }
            set
            {
                setVar("QaIII02", value);
            }
        }

        [DescriptionAttribute("Elaborazioni,analisi e valutazioni con modelli numerici,software dedicati,(incendi boschivi,diffusione inquinanti,idrologia e idrogeologia,regimazione delle acque,idraulica,colate di fango e di detriti,esondazioni,aree di pericolo,stabilità dei pendii,filtrazioni,reti ecologiche e dinamiche ecologiche")]
        [DisplayName("Elaborazioni,analisi e valutazioni con modelli numerici...")]
        [CategoryAttribute(strRilievi)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaIII03
        {
            get
            {
                return (getVarB("QaIII03"));
            }
            set
            {
                setVar("QaIII03", value);
            }
        }

        [DecimalAttribute(4)]
        [DisplayName("Percentuale Rilievi studi e analisi")]
        [CategoryAttribute(strRilievi)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_aIII
        {
            get
            {
                return (getVarD("Perc_aIII"));
            }
        }

        /// <summary>
        /// The only flag of section a.IV, so Perc_aIV is either 0 or this service's percentage for
        /// the current Categoria.
        /// </summary>
        [DisplayName("Piani economici, aziendali, business plan e di investimento")]
        [CategoryAttribute(strPiani)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QaIV01
        {
            get
            {
                return (getVarB("QaIV01"));
            }
            set
            {
                setVar("QaIV01", value);
            }
        }

        [DecimalAttribute(4)]
        [DisplayName("Percentuale Piani economici")]
        [CategoryAttribute(strPiani)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_aIV
        {
            get
            {
                return (getVarD("Perc_aIV"));
            }
        }

        /// <summary>
        /// recalc does not read QbI01 to QbI20 through these properties but through getVarB with
        /// keys it builds itself, so renaming a variable here without changing that key scheme
        /// would drop the service from the sum.
        /// </summary>
        [DisplayName("Relazione,planimetrie,elaborati grafici")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI01
        {
            get
            {
                return (getVarB("QbI01"));
            }
            set
            {
                setVar("QbI01", value);
            }
        }

        [DisplayName("Calcolo sommario spesa,quadro economico di progetto")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI02
        {
            get
            {
                return (getVarB("QbI02"));
            }
            set
            {
                setVar("QbI02", value);
            }
        }

        [DisplayName("Piano particellare preliminare delle aree o rilievo di massima degli immobili")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI03
        {
            get
            {
                return (getVarB("QbI03"));
            }
            set
            {
                setVar("QbI03", value);
            }
        }

        [DisplayName("Piano economico e finanziario di massima")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI04
        {
            get
            {
                return (getVarB("QbI04"));
            }
            set
            {
                setVar("QbI04", value);
            }
        }

        [DisplayName("Capitolato speciale descrittivo e prestazionale,schema di contratto")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI05
        {
            get
            {
                return (getVarB("QbI05"));
            }
            set
            {
                setVar("QbI05", value);
            }
        }

        [DisplayName("Relazione geotecnica")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI06
        {
            get
            {
                return (getVarB("QbI06"));
            }
            set
            {
                setVar("QbI06", value);
            }
        }

        [DisplayName("Relazione idrologica")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI07
        {
            get
            {
                return (getVarB("QbI07"));
            }
            set
            {
                setVar("QbI07", value);
            }
        }

        [DisplayName("Relazione idraulica")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI08
        {
            get
            {
                return (getVarB("QbI08"));
            }
            set
            {
                setVar("QbI08", value);
            }
        }

        [DisplayName("Relazione sismica e sulle strutture")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI09
        {
            get
            {
                return (getVarB("QbI09"));
            }
            set
            {
                setVar("QbI09", value);
            }
        }

        [DisplayName("Relazione archeologica")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI10
        {
            get
            {
                return (getVarB("QbI10"));
            }
            set
            {
                setVar("QbI10", value);
            }
        }

        [DisplayName("Realizzazione geologica")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI11
        {
            get
            {
                return (getVarB("QbI11"));
            }
            set
            {
                setVar("QbI11", value);
            }
        }

        [DisplayName("Progettazione integrale e coordinata - Integrazione delle prestazioni specialistiche")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI12
        {
            get
            {
                return (getVarB("QbI12"));
            }
            set
            {
                setVar("QbI12", value);
            }
        }

        [DisplayName("Studio di inserimento urbanistico")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI13
        {
            get
            {
                return (getVarB("QbI13"));
            }
            set
            {
                setVar("QbI13", value);
            }
        }

        [DisplayName("Relazione tecnica sullo stato di consistenza degli immobili da ristrutturare")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI14
        {
            get
            {
                return (getVarB("QbI14"));
            }
            set
            {
                setVar("QbI14", value);
            }
        }

        [DisplayName("Prime indicazioni di progettazione antincendio")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI15
        {
            get
            {
                return (getVarB("QbI15"));
            }
            set
            {
                setVar("QbI15", value);
            }
        }

        [DisplayName("Prime indicazioni e prestazioni per la stesura dei piani di sicurezza")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI16
        {
            get
            {
                return (getVarB("QbI16"));
            }
            set
            {
                setVar("QbI16", value);
            }
        }

        [DisplayName("Studi di prefattibilità ambientale")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI17
        {
            get
            {
                return (getVarB("QbI17"));
            }
            set
            {
                setVar("QbI17", value);
            }
        }

        [DisplayName("Piano di monitoraggio ambientale")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI18
        {
            get
            {
                return (getVarB("QbI18"));
            }
            set
            {
                setVar("QbI18", value);
            }
        }

        [DisplayName("Supporto al RUP;supervisione e coordinamento della progettazione preliminare")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI19
        {
            get
            {
                return (getVarB("QbI19"));
            }
            set
            {
                setVar("QbI19", value);
            }
        }

        [DisplayName("Supporto al RUP;verifica della progettazione preliminare")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbI20
        {
            get
            {
                return (getVarB("QbI20"));
            }
            set
            {
                setVar("QbI20", value);
            }
        }

        /// <summary>
        /// Section percentage stored by recalc; it is read back for the total while Compenso_bI is
        /// computed from the unscaled fraction.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale Progettazione Preliminare")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_bI
        {
            get
            {
                return (getVarD("Perc_bI"));
            }
        }

        /// <summary>
        /// Section fee stored by recalc, equal to Importo × Percentuale / 100 × section fraction ×
        /// GradoComplessità.
        /// </summary>
        [DisplayName("Compenso Progettazione Preliminare")]
        [CategoryAttribute(strPrgPreliminare)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Compenso_bI
        {
            get
            {
                return (getVarD("Compenso_bI"));
            }
        }

        /// <summary>
        /// QbII01 to QbII27 are read by recalc through built keys in the same way, and the loop
        /// bound must cover the last of them.
        /// </summary>
        [DisplayName("Relazioni generali e tecniche,elaborati grafici")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII01
        {
            get
            {
                return (getVarB("QbII01"));
            }
            set
            {
                setVar("QbII01", value);
            }
        }

        [DisplayName("Rilievo dei manufatti")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII02
        {
            get
            {
                return (getVarB("QbII02"));
            }
            set
            {
                setVar("QbII02", value);
            }
        }

        [DisplayName("Disciplinare descrittivo e prestazionale")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII03
        {
            get
            {
                return (getVarB("QbII03"));
            }
            set
            {
                setVar("QbII03", value);
            }
        }

        [DisplayName("Piano particellare d'esproprio")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII04
        {
            get
            {
                return (getVarB("QbII04"));
            }
            set
            {
                setVar("QbII04", value);
            }
        }

        [DisplayName("Elenco prezzi unitari ed eventuali analisi,Computo metrico estimativo,Quadro economico")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII05
        {
            get
            {
                return (getVarB("QbII05"));
            }
            set
            {
                setVar("QbII05", value);
            }
        }

        [DisplayName("Studio di inserimento urbanistico")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII06
        {
            get
            {
                return (getVarB("QbII06"));
            }
            set
            {
                setVar("QbII06", value);
            }
        }

        [DisplayName("Rilievi planoaltimetrici")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII07
        {
            get
            {
                return (getVarB("QbII07"));
            }
            set
            {
                setVar("QbII07", value);
            }
        }

        [DisplayName("Schema di contratto,Capitolato speciale d'appalto")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII08
        {
            get
            {
                return (getVarB("QbII08"));
            }
            set
            {
                setVar("QbII08", value);
            }
        }

        [DisplayName("Relazione geotecnica")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII09
        {
            get
            {
                return (getVarB("QbII09"));
            }
            set
            {
                setVar("QbII09", value);
            }
        }

        [DisplayName("Relazione idrologica")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII10
        {
            get
            {
                return (getVarB("QbII10"));
            }
            set
            {
                setVar("QbII10", value);
            }
        }

        [DisplayName("Relazione idraulica")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII11
        {
            get
            {
                return (getVarB("QbII11"));
            }
            set
            {
                setVar("QbII11", value);
            }
        }

        [DisplayName("Relazione sismica e sulle strutture")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII12
        {
            get
            {
                return (getVarB("QbII12"));
            }
            set
            {
                setVar("QbII12", value);
            }
        }

        [DisplayName("Relazione geologica")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII13
        {
            get
            {
                return (getVarB("QbII13"));
            }
            set
            {
                setVar("QbII13", value);
            }
        }

        [DisplayName("Analisi storico critica e relazione sulle strutture esistenti")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII14
        {
            get
            {
                return (getVarB("QbII14"));
            }
            set
            {
                setVar("QbII14", value);
            }
        }

        [DisplayName("Relazioni sulle indagini dei materiali e delle strutture per edifici esistenti")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII15
        {
            get
            {
                return (getVarB("QbII15"));
            }
            set
            {
                setVar("QbII15", value);
            }
        }

        [DisplayName("Verifica sismica delle strutture esistenti ed individuazione delle carenze strutturali")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII16
        {
            get
            {
                return (getVarB("QbII16"));
            }
            set
            {
                setVar("QbII16", value);
            }
        }

        [DisplayName("Progettazione integrale e coordinata - Integrazione delle prestazioni specialistiche")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII17
        {
            get
            {
                return (getVarB("QbII17"));
            }
            set
            {
                setVar("QbII17", value);
            }
        }

        [DisplayName("Elaborati di progettazione antincendio")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII18
        {
            get
            {
                return (getVarB("QbII18"));
            }
            set
            {
                setVar("QbII18", value);
            }
        }

        [DisplayName("Relazione paesaggistica")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII19
        {
            get
            {
                return (getVarB("QbII19"));
            }
            set
            {
                setVar("QbII19", value);
            }
        }

        [DisplayName("Elaborati e relazioni per requisiti acustici")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII20
        {
            get
            {
                return (getVarB("QbII20"));
            }
            set
            {
                setVar("QbII20", value);
            }
        }

        [DisplayName("Relazione energetica")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII21
        {
            get
            {
                return (getVarB("QbII21"));
            }
            set
            {
                setVar("QbII21", value);
            }
        }

        [DisplayName("Diagnosi energetica degli edifici esistenti,esclusi i rilievi e le indagini")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII22
        {
            get
            {
                return (getVarB("QbII22"));
            }
            set
            {
                setVar("QbII22", value);
            }
        }

        [DisplayName("Aggiornamento delle prime indicazioni e prescrizioni per la redazione del PSC")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII23
        {
            get
            {
                return (getVarB("QbII23"));
            }
            set
            {
                setVar("QbII23", value);
            }
        }

        [DisplayName("Studio di impatto ambientale o di fattibilità ambientale (VIA-VAS-AIA)")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII24
        {
            get
            {
                return (getVarB("QbII24"));
            }
            set
            {
                setVar("QbII24", value);
            }
        }

        [DisplayName("Piano di monitoraggio ambientale")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII25
        {
            get
            {
                return (getVarB("QbII25"));
            }
            set
            {
                setVar("QbII25", value);
            }
        }

        [DisplayName("Supporto al RUP: supervisione e coordinamento della progettazione definitiva")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII26
        {
            get
            {
                return (getVarB("QbII26"));
            }
            set
            {
                setVar("QbII26", value);
            }
        }

        [DisplayName("Supporto al RUP: verifica della progettazione definitiva")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbII27
        {
            get
            {
                return (getVarB("QbII27"));
            }
            set
            {
                setVar("QbII27", value);
            }
        }

        /// <summary>
        /// Section percentage stored by recalc and added to the total.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale Progettazione Definitiva")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_bII
        {
            get
            {
                return (getVarD("Perc_bII"));
            }
        }

        /// <summary>
        /// Section fee stored by recalc with the same formula as Compenso_bI.
        /// </summary>
        [DisplayName("Compenso Progettazione Definitiva")]
        [CategoryAttribute(strPrgDefinitivo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Compenso_bII
        {
            get
            {
                return (getVarD("Compenso_bII"));
            }
        }

        /// <summary>
        /// QbIII01 to QbIII11 are read by recalc through built keys, and the loop bound must cover
        /// the last of them.
        /// </summary>
        [DisplayName("Relazioni generali e specialistiche,Elaborati grafici,Calcoli esecutivi")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII01
        {
            get
            {
                return (getVarB("QbIII01"));
            }
            set
            {
                setVar("QbIII01", value);
            }
        }

        [DisplayName("Particolari costruttivi e decorativi")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII02
        {
            get
            {
                return (getVarB("QbIII02"));
            }
            set
            {
                setVar("QbIII02", value);
            }
        }

        [DisplayName("Computo metrico estimativo,Quadro economico,Elenco prezzi e eventuale analisi,Quadro dell'incidenza percentuale della quantità di manodopera")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII03
        {
            get
            {
                return (getVarB("QbIII03"));
            }
            set
            {
                setVar("QbIII03", value);
            }
        }

        [DisplayName("Schema di contratto,capitolato speciale d'appalto,cronoprogramma")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII04
        {
            get
            {
                return (getVarB("QbIII04"));
            }
            set
            {
                setVar("QbIII04", value);
            }
        }

        [DisplayName("Piano di manutenzione dell'opera")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII05
        {
            get
            {
                return (getVarB("QbIII05"));
            }
            set
            {
                setVar("QbIII05", value);
            }
        }

        [DisplayName("Progettazione integrale e coordinata - Integrazione delle prestazioni specialistiche")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII06
        {
            get
            {
                return (getVarB("QbIII06"));
            }
            set
            {
                setVar("QbIII06", value);
            }
        }

        [DisplayName("Piano di sicurezza e coordinamento - Piano di sicurezza elementare")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII07
        {
            get
            {
                return (getVarB("QbIII07"));
            }
            set
            {
                setVar("QbIII07", value);
            }
        }

        [DisplayName("Supporto al RUP: per la supervisione e coordinamento della progettazione esecutiva")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII08
        {
            get
            {
                return (getVarB("QbIII08"));
            }
            set
            {
                setVar("QbIII08", value);
            }
        }

        [DisplayName("Supporto al RUP: per la verifica della progettazione esecutiva")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII09
        {
            get
            {
                return (getVarB("QbIII09"));
            }
            set
            {
                setVar("QbIII09", value);
            }
        }

        [DisplayName("Supporto al RUP: per la programmazione e progettazione appalto")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII10
        {
            get
            {
                return (getVarB("QbIII10"));
            }
            set
            {
                setVar("QbIII10", value);
            }
        }

        [DisplayName("Supporto al RUP: per la validazione del progetto")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QbIII11
        {
            get
            {
                return (getVarB("QbIII11"));
            }
            set
            {
                setVar("QbIII11", value);
            }
        }

        /// <summary>
        /// Section percentage stored by recalc and added to the total.
        /// </summary>
        [DecimalAttribute(4)]
        [DisplayName("Percentuale Progettazione Esecutiva")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perc_bIII
        {
            get
            {
                return (getVarD("Perc_bIII"));
            }
        }

        /// <summary>
        /// Section fee stored by recalc with the same formula as the other design sections.
        /// </summary>
        [DisplayName("Compenso Progettazione Esecutiva")]
        [CategoryAttribute(strPrgEsecutivo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Compenso_bIII
        {
            get
            {
                return (getVarD("Compenso_bIII"));
            }
        }

        /// <summary>
        /// QcI01 to QcI13 add only to the grand total; no section percentage or fee is stored for
        /// them.
        /// </summary>
        [DisplayName("Direzione lavori, assistenza al collaudo,prove d'officina")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI01
        {
            get
            {
                return (getVarB("QcI01"));
            }
            set
            {
                setVar("QcI01", value);
            }
        }

        [DisplayName("Liquidazione")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI02
        {
            get
            {
                return (getVarB("QcI02"));
            }
            set
            {
                setVar("QcI02", value);
            }
        }

        [DisplayName("Controllo aggiornamento elaborati di progetto,aggiornamento dei manuali d'uso e manutenzione")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI03
        {
            get
            {
                return (getVarB("QcI03"));
            }
            set
            {
                setVar("QcI03", value);
            }
        }

        [DisplayName("Coordinamento e supervisione dell'ufficio di direzione lavori")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI04
        {
            get
            {
                return (getVarB("QcI04"));
            }
            set
            {
                setVar("QcI04", value);
            }
        }

        [DisplayName("Ufficio della direzione lavori,per ogni addetto con qualifica di direttore operativo")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI05
        {
            get
            {
                return (getVarB("QcI05"));
            }
            set
            {
                setVar("QcI05", value);
            }
        }

        [DisplayName("Ufficio della direzione lavori,per ogni addetto con qualifica di ispettore di cantiere")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI06
        {
            get
            {
                return (getVarB("QcI06"));
            }
            set
            {
                setVar("QcI06", value);
            }
        }

        [DisplayName("Variante delle quantità di progetto in corso d'opera")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI07
        {
            get
            {
                return (getVarB("QcI07"));
            }
            set
            {
                setVar("QcI07", value);
            }
        }

        [DisplayName("Variante del progetto in corso d'opera")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI08
        {
            get
            {
                return (getVarB("QcI08"));
            }
            set
            {
                setVar("QcI08", value);
            }
        }

        /// <summary>
        /// This flag and QcI10 are looked up with Importo as an extra argument.
        /// </summary>
        [DisplayName("Contabilità dei lavori a misura")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI09
        {
            get
            {
                return (getVarB("QcI09"));
            }
            set
            {
                setVar("QcI09", value);
            }
        }

        [DisplayName("Contabilità dei lavori a corpo")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI10
        {
            get
            {
                return (getVarB("QcI10"));
            }
            set
            {
                setVar("QcI10", value);
            }
        }

        [DisplayName("Certificato di regolare esecuzione")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI11
        {
            get
            {
                return (getVarB("QcI11"));
            }
            set
            {
                setVar("QcI11", value);
            }
        }

        [DisplayName("Coordinamento della sicurezza in esecuzione")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI12
        {
            get
            {
                return (getVarB("QcI12"));
            }
            set
            {
                setVar("QcI12", value);
            }
        }

        [DisplayName("Supporto al RUP: per la supervisione e coordinamento della D.L. e della C.S.E.")]
        [CategoryAttribute(strEsecuzione)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QcI13
        {
            get
            {
                return (getVarB("QcI13"));
            }
            set
            {
                setVar("QcI13", value);
            }
        }

        /// <summary>
        /// QdI01 to QdI05 add only to the grand total, scaled by 100 when the section closes.
        /// </summary>
        [DisplayName("Collaudo tecnico amministrativo")]
        [CategoryAttribute(strVerifiche)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QdI01
        {
            get
            {
                return (getVarB("QdI01"));
            }
            set
            {
                setVar("QdI01", value);
            }
        }

        [DisplayName("Revisione tecnico contabile")]
        [CategoryAttribute(strVerifiche)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QdI02
        {
            get
            {
                return (getVarB("QdI02"));
            }
            set
            {
                setVar("QdI02", value);
            }
        }

        [DisplayName("Collaudo statico")]
        [CategoryAttribute(strVerifiche)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QdI03
        {
            get
            {
                return (getVarB("QdI03"));
            }
            set
            {
                setVar("QdI03", value);
            }
        }

        [DisplayName("Collaudo tecnico funzionale degli impianti")]
        [CategoryAttribute(strVerifiche)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QdI04
        {
            get
            {
                return (getVarB("QdI04"));
            }
            set
            {
                setVar("QdI04", value);
            }
        }

        [DisplayName("Attestazione di certificazione energetica esclusa diagnosi energetica")]
        [CategoryAttribute(strVerifiche)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QdI05
        {
            get
            {
                return (getVarB("QdI05"));
            }
            set
            {
                setVar("QdI05", value);
            }
        }

        /// <summary>
        /// QeI01 and QeI02 are the last services added before PercentualeCompenso is stored.
        /// </summary>
        [DisplayName("Monitoraggi ambientali,naturalistici,fitoiatrici,faunistici,agronomici,zootecnici")]
        [CategoryAttribute(strMonitoraggi)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QeI01
        {
            get
            {
                return (getVarB("QeI01"));
            }
            set
            {
                setVar("QeI01", value);
            }
        }

        /// <summary>
        /// The last flag recalc reads; with QeI01 it makes up the final addition before the total
        /// and Compenso are written.
        /// </summary>
        [DisplayName("Ricerche agricole e/o agro-industriali")]
        [CategoryAttribute(strMonitoraggi)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool QeI02
        {
            get
            {
                return (getVarB("QeI02"));
            }
            set
            {
                setVar("QeI02", value);
            }
        }
    }
}
