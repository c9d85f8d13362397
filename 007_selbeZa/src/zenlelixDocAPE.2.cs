/*
 * Holds the data of an energy certification document as named variables, grouped into numbered
 * property-grid categories. Each property reads and writes the variable of its own name through
 * getVar and setVar. Constructing with an index runs init, which copies volume, dispersing
 * surface, degree days and useful area from the thermal zone object when one exists.
 * getDataEdificio copies the address and construction year from the building object, but only when
 * it is called. getCheck requires a non-empty Codice and, on insert, one no other stored document
 * uses. find fills the six person fields from a zenlelixAnagrafica selection list, returning the
 * chosen entry's Nominativo.
 */
using System;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Documento: APE
    /// Categoria: Da documento
    /// </summary>
    public class zenlelixDocAPE : zenlelixObject
    {
        //Le categorie
        private const string catInformazioniGenerali = "01.Informazioni Generali";
        /// <summary>
        /// The two-digit prefixes make a property grid that sorts categories alphabetically show
        /// them in this numeric order, from 01 to 17.
        /// </summary>
        private const string catClasseEnergeticaGlobale = "02.Classe Energetica Globale dell'edificio";
        private const string catGrafico = "03.Grafico delle prestazioni energetiche globali e parziali";
        private const string catQualità = "04.Qualità dell'involucro";
        private const string catMetodologie = "05.Metodologie di calcolo adottate";
        private const string catRaccomandazioni = "06.Raccomandazioni";
        private const string catCEG = "07.Classificazione Energetica Globale dell'edificio";
        private const string catDatiPrestazioniParziali = "08.Dati prestazioni energetiche parziali";
        private const string catNote = "09.Note";
        private const string catEdificio = "10.Edificio";
        private const string catImpianti = "11.Impianti";
        private const string catProgettazione = "12.Progettazione";
        private const string catCostruzione = "13.Costruzione";
        private const string catCertificatore = "14.Soggetto Certificatore";
        private const string catSopralluoghi = "15.Sopralluoghi";
        private const string catDatiIngresso = "16.Dati di ingresso";
        private const string catSoftware = "17.Software";

        /// <summary>
        /// This constructor passes index 0 to the base and does not call init, unlike the indexed
        /// one, so V, Sd, GG and Su are not pulled from the thermal zone here.
        /// </summary>
        public zenlelixDocAPE(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixDocAPE(zenlelixComponent component, int index) : base(component, index)
        {
            // Runs after the base constructor; whenever a thermal zone is found, the values held
            // in V, Sd, GG and Su are replaced by the zone's current ones.
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            // base.init runs first, then the zone values are copied. getDataEdificio is not part
            // of this sequence, so the address and year change only through an explicit call or
            // the grid.
            base.init();
            getDataZonaTermica();
        }

        public override string objectName()
        {
            return "docAPE";
        }

        public override string objectListName()
        {
            return "docAPE";
        }

        public override int zenlelixType()
        {
            // This type key is what getCheck passes to getDataCount when counting documents with
            // the same Codice.
            return 164;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // Only insert mode looks for duplicates: getDataCount counts stored records of
                // this type whose Codice equals the current one, and any count above zero fails.
                // Other modes only require a non-empty Codice.
                if (component.getDataCount(zenlelixType(), "Codice", Codice) > 0)
                    return zenlelixCheck.getFalse("Codice già utilizzato");
            }

            // The empty test runs after the duplicate test. So on insert, an empty Codice that
            // another record already holds is reported as already used rather than as unassigned.
            if (Codice.Equals(""))
                return zenlelixCheck.getFalse("Codice non assegnato");

            return zenlelixCheck.getTrue();
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws InvalidCastException if the source is not a zenlelixDocAPE. Only
            // Codice is copied, and every other field keeps its current value.
            zenlelixDocAPE doc = (zenlelixDocAPE)zenlelixObj;
            Codice = doc.Codice;
        }

        public override double calc(object sender, string varname, double value)
        {
            // No variable of this document is derived through calc: every incoming value is
            // returned as given, for any varname.
            return value;
        }

        /// <summary>
        /// Ottiene l'edificio a cui appartiene il documento
        /// </summary>
        /// <returns></returns>
        public zenlelixEdificio getEdificio()
        {
            // Fetches the object of type 408 at index 1 and casts it. A null result stays null
            // after the cast and is handled by getDataEdificio; an object of another class makes
            // the cast throw InvalidCastException.
            return (zenlelixEdificio)component.getObject(408, 1);
        }

        /// <summary>
        /// Ottiene la zona termica a cui appartiene il documento
        /// </summary>
        /// <returns></returns>
        public zenlelixZonaTermica getZonaTermica()
        {
            // Same lookup for type 508 at index 1, used by getDataZonaTermica; a null result
            // passes through the cast as null.
            return (zenlelixZonaTermica)component.getObject(508, 1);
        }

        /// <summary>
        /// Ottiene i dati dell'edificio a cui appartiene il documento
        /// </summary>
        public void getDataEdificio()
        {
            zenlelixEdificio eds = getEdificio();

            // Equals(eds, null) is the static object.Equals, which is true only for a null
            // reference; with no building, both fields keep their current values.
            if (!Equals(eds, null))
            {
                IndirizzoEdificio = eds.Indirizzo;
                AnnoCostruzione = eds.Anno;
            }
        }

        /// <summary>
        /// Ottiene i dati della zona termica a cui appartiene il documento
        /// </summary>
        public void getDataZonaTermica()
        {
            zenlelixZonaTermica zt = getZonaTermica();

            //Se il doc non appartiene ad alcuna ZT non sbianco V, Sd, Su
            if (!Equals(zt, null))
            {
                // Each zone value overwrites the document's own: V takes the zone's Vlordo, Sd the
                // result of calcS and Su the zone's Apav.
                V = zt.Vlordo;
                Sd = zt.calcS();
                // If the zone's GG has a fractional part, the int cast drops it toward zero:
                // 2404.7 is stored as 2404.
                GG = (int)zt.GG;
                Su = zt.Apav;
            }
        }

        #region Informazioni Generali

        [System.ComponentModel.Description("Codice")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        [Position(0, 0, 0)]
        public string Codice
        {
            // Codice is the document key: getCheck tests it for emptiness and, on insert, for
            // duplicates, and it is the only value copyFrom carries over.
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [System.ComponentModel.Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        public DateTime Data
        {
            // Stored and read back as a DateTime variable, with zenlelixDateTimeEditor named as
            // its grid editor.
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [System.ComponentModel.DisplayName("Riferimenti catastali")]
        [System.ComponentModel.Description("Riferimenti catastali")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        public string RifCatastali
        {
            get { return getVarS("RifCatastali"); }
            set { setVar("RifCatastali", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Description("Proprietario")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        public string Proprietario
        {
            // Proprietario carries edsFindObjectEditor. find answers for it with the Nominativo of
            // the entry picked from the list, or with an empty string when none is picked.
            get { return getVarS("Proprietario"); }
            set { setVar("Proprietario", value); }
        }

        [System.ComponentModel.DisplayName("Indirizzo Edificio")]
        [System.ComponentModel.Description("Indirizzo Edificio")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        [Position(1, 1, 1)]
        public string IndirizzoEdificio
        {
            // getDataEdificio overwrites this with the building's Indirizzo whenever a building is
            // found.
            get { return getVarS("IndirizzoEdificio"); }
            set { setVar("IndirizzoEdificio", value); }
        }

        [System.ComponentModel.DisplayName("Nuova costruzione")]
        [System.ComponentModel.Description("Nuova costruzione")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        [System.ComponentModel.TypeConverter(typeof(CheckConverter))]
        public bool bNC
        {
            get { return getVarB("bNC"); }
            set { setVar("bNC", value); }
        }
        #endregion

        #region Classe Energetica
        [System.ComponentModel.Description("Classe Energetica")]
        [System.ComponentModel.Category(catClasseEnergeticaGlobale)]
        public string Classe
        {
            get { return getVarS("Classe"); }
            set { setVar("Classe", value); }
        }
        #endregion

        #region Prestazioni Grafico
        [System.ComponentModel.DisplayName("Emissioni di CO2")]
        [System.ComponentModel.Description("Emissioni di CO2 [kgCO2/mq anno]")]
        [System.ComponentModel.Category(catGrafico)]
        public double CO2
        {
            // A plain stored double; nothing in this class computes or converts it.
            get { return getVarD("CO2"); }
            set { setVar("CO2", value); }
        }
        #endregion

        #region Dati prestazioni energetiche parziali
        [System.ComponentModel.DisplayName("Indice di energia primaria")]
        [System.ComponentModel.Description("Riscaldamento: Indice di energia primaria [kWh/mq anno]")]
        [System.ComponentModel.Category(catDatiPrestazioniParziali)]
        public double EPi
        {
            get { return getVarD("EPi"); }
            set { setVar("EPi", value); }
        }

        [System.ComponentModel.DisplayName("Indice involucro")]
        [System.ComponentModel.Description("Riscaldamento: Indice involucro [kWh/mq anno]")]
        [System.ComponentModel.Category(catDatiPrestazioniParziali)]
        public double EPi_invol
        {
            get { return getVarD("EPi_invol"); }
            set { setVar("EPi_invol", value); }
        }

        #endregion

        #region Note
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Note")]
        [System.ComponentModel.Category(catNote)]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }
        #endregion

        #region Edificio
        [System.ComponentModel.DisplayName("Tipologia Edilizia")]
        [System.ComponentModel.Description("Tipologia edilizia")]
        [System.ComponentModel.Category(catEdificio)]
        public string TipologiaEdilizia
        {
            get { return getVarS("TipologiaEdilizia"); }
            set { setVar("TipologiaEdilizia", value); }
        }

        [System.ComponentModel.DisplayName("Tipologia Costruttiva")]
        [System.ComponentModel.Description("Tipologia costruttiva")]
        [System.ComponentModel.Category(catEdificio)]
        public string TipologiaCostruttiva
        {
            get { return getVarS("TipologiaCostruttiva"); }
            set { setVar("TipologiaCostruttiva", value); }
        }

        [System.ComponentModel.DisplayName("Anno di costruzione")]
        [System.ComponentModel.Description("Anno di costruzione")]
        [System.ComponentModel.Category(catEdificio)]
        public int AnnoCostruzione
        {
            // getDataEdificio overwrites this with the building's Anno whenever a building is
            // found.
            get { return getVarI("AnnoCostruzione"); }
            set { setVar("AnnoCostruzione", value); }
        }

        [System.ComponentModel.DisplayName("Numero di unità")]
        [System.ComponentModel.Description("Numero di unità immobiliari")]
        [System.ComponentModel.Category(catEdificio)]
        public int NumUnità
        {
            get { return getVarI("NumUnità"); }
            set { setVar("NumUnità", value); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume lordo riscaldato")]
        [System.ComponentModel.Description("Volume lordo riscaldato")]
        [System.ComponentModel.Category(catEdificio)]
        public double V
        {
            // Filled from the zone's Vlordo by init and used as the divisor of Sd_V.
            get { return getVarD("V"); }
            set { setVar("V", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Superficie utile")]
        [System.ComponentModel.Description("Superficie utile")]
        [System.ComponentModel.Category(catEdificio)]
        public double Su
        {
            // Filled from the zone's Apav by init.
            get { return getVarD("Su"); }
            set { setVar("Su", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Superficie disperdente")]
        [System.ComponentModel.Description("Superficie disperdente")]
        [System.ComponentModel.Category(catEdificio)]
        public double Sd
        {
            // Filled from the zone's calcS result by init and used as the numerator of Sd_V.
            get { return getVarD("Sd"); }
            set { setVar("Sd", value); }
        }

        [System.ComponentModel.DisplayName("S/V")]
        [System.ComponentModel.Description("rapporto S/V")]
        [System.ComponentModel.Category(catEdificio)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sd_V
        {
            // Read-only: each read recomputes the ratio, stores it under Sd_V through setVarD and
            // returns what setVarD returns. Example: Sd 450 and V 1500 give 0.3. With V equal to 0
            // the stored value is 0, which keeps Sd / V from producing infinity or NaN.
            get
            {
                if (V != 0)
                    return setVarD("Sd_V", Sd / V);
                else
                    return setVarD("Sd_V", 0);
            }
        }

        [System.ComponentModel.DisplayName("Zona climatica")]
        [System.ComponentModel.Description("Zona climatica")]
        [System.ComponentModel.Category(catEdificio)]
        public string Zona
        {
            get { return getVarS("Zona"); }
            set { setVar("Zona", value); }
        }

        [System.ComponentModel.DisplayName("Gradi Giorno")]
        [System.ComponentModel.Description("Numero di gradi giorno")]
        [System.ComponentModel.Category(catEdificio)]
        public int GG
        {
            // Held as an int; init fills it from the zone's GG with the fraction dropped.
            get { return getVarI("GG"); }
            set { setVar("GG", value); }
        }

        [System.ComponentModel.DisplayName("Destinazione d'uso")]
        [System.ComponentModel.Description("Destinazione d'uso")]
        [System.ComponentModel.Category(catEdificio)]
        public string Uso
        {
            get { return getVarS("Uso"); }
            set { setVar("Uso", value); }
        }
        #endregion

        #region Progettazione
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Progettista Architettonico")]
        [System.ComponentModel.Description("Progettista architettonico")]
        [System.ComponentModel.Category(catProgettazione)]
        public string ProgettistaArchitettonico
        {
            get { return getVarS("ProgettistaArchitettonico"); }
            set { setVar("ProgettistaArchitettonico", value); }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Progettista Impianti")]
        [System.ComponentModel.Description("Progettista impianti")]
        [System.ComponentModel.Category(catProgettazione)]
        public string ProgettistaImpianti
        {
            get { return getVarS("ProgettistaImpianti"); }
            set { setVar("ProgettistaImpianti", value); }
        }
        #endregion

        #region Costruzione
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Description("Costruttore")]
        [System.ComponentModel.Category(catCostruzione)]
        public string Costruttore
        {
            get { return getVarS("Costruttore"); }
            set { setVar("Costruttore", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Direzione Lavori")]
        [System.ComponentModel.Description("Direzione lavori")]
        [System.ComponentModel.Category(catCostruzione)]
        public string DL
        {
            get { return getVarS("DL"); }
            set { setVar("DL", value); }
        }
        #endregion

        #region Certificatore
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Description("Certificatore")]
        [System.ComponentModel.Category(catCertificatore)]
        public string Certificatore
        {
            get { return getVarS("Certificatore"); }
            set { setVar("Certificatore", value); }
        }
        #endregion

        #region Software
        [System.ComponentModel.Description("Software")]
        [System.ComponentModel.Category(catSoftware)]
        public string Software
        {
            get { return getVarS("Software"); }
            set { setVar("Software", value); }
        }

        [System.ComponentModel.DisplayName("Produttore Software")]
        [System.ComponentModel.Description("Produttore del software")]
        [System.ComponentModel.Category(catSoftware)]
        public string ProduttoreSoftware
        {
            get { return getVarS("ProduttoreSoftware"); }
            set { setVar("ProduttoreSoftware", value); }
        }
        #endregion

        public override string find(object sender, string varname, string value)
        {
            // These six names are exactly the properties that carry edsFindObjectEditor. For any
            // other varname, the incoming value is returned unchanged without opening a list.
            if (varname.Equals("ProgettistaArchitettonico") || varname.Equals("ProgettistaImpianti")
                || varname.Equals("Proprietario") || varname.Equals("Costruttore") || varname.Equals("DL")
                || varname.Equals("Certificatore"))
            {
                // Opens the selection list titled 'Seleziona da lista anagrafica' and casts the
                // selected object to zenlelixAnagrafica; a non-null object of another class makes
                // the cast throw.
                zenlelixAnagrafica anag = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);

                // When nothing comes back, the result is an empty string rather than the incoming
                // value, so the field is returned blank.
                if (!Equals(anag, null))
                    return anag.Nominativo;
                else
                    return "";
            }
            else
                return value;
        }
    }
}
