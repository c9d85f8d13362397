using System;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDocAPE : csiObject
    {
        /// <summary>
        /// The two-digit prefixes give the category names a sort order, so a property grid that
        /// sorts categories alphabetically shows them 01 to 17 in sequence; renaming one without
        /// keeping its prefix moves its group.
        /// </summary>
        private const string catInformazioniGenerali = "01.Informazioni Generali";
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
        /// Unlike the indexed constructor, this one does not call init, so no thermal-zone values
        /// are copied in when the object is created.
        /// </summary>
        public csiDocAPE(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// init runs here, so an object built with an index reads the current thermal-zone data as
        /// soon as it exists.
        /// </summary>
        public csiDocAPE(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// After the base initialisation only the thermal-zone values are refreshed; address and
        /// construction year stay as stored until getDataEdificio is called.
        /// </summary>
        public override void init()
        {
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

        /// <summary>
        /// This type number is also the key getCheck uses to count records with the same Codice, so
        /// changing it changes which records count as duplicates.
        /// </summary>
        public override int csiType()
        {
            return 164;
        }

        public override int getIcon(int mode)
        {
            return (int)ecsiIcon.document;
        }

        /// <summary>
        /// Checks run in order: on insert a Codice already held by a record of this type fails
        /// first, then an empty Codice fails in every mode. Example: inserting a document with
        /// Codice "A1" while one with "A1" exists returns the "already used" failure before the
        /// empty test is reached.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
                return csiCheck.getFalse("Codice già utilizzato");

            if (Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");

            return csiCheck.getTrue();

        }

        /// <summary>
        /// Only Codice is copied; every other field keeps the target's value. The cast throws
        /// InvalidCastException if the source is not a csiDocAPE.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiDocAPE obj = (csiDocAPE)csiObj;

            this.Codice = obj.Codice;
        }

        /// <summary>
        /// No variable is derived from another when one changes: every value passed in is returned
        /// unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }

        /// <summary>
        /// Always asks for index 1, so with several type-408 objects only the first is used; the
        /// cast throws if that object exists but is not a csiEdificio.
        /// </summary>
        public csiEdificio getEdificio()
        {
            return (csiEdificio)this.component.getObject(408, 1);
        }

        /// <summary>
        /// Always asks for index 1, so with several type-508 objects only the first is used; the
        /// cast throws if that object exists but is not a csiZonaTermica.
        /// </summary>
        public csiZonaTermica getZonaTermica()
        {
            return (csiZonaTermica)this.component.getObject(508, 1);
        }

        /// <summary>
        /// Copies the address and construction year from the first building object; when there is
        /// none, both fields keep their stored values.
        /// </summary>
        public void getDataEdificio()
        {
            csiEdificio edificio = getEdificio();

            // The static object.Equals with a null second argument is a pure null test and never
            // calls an Equals override on the building class.
            if (!object.Equals(edificio, null))
            {
                this.IndirizzoEdificio = edificio.Indirizzo;
                this.AnnoCostruzione = edificio.Anno;
            }
        }

        /// <summary>
        /// When a first thermal zone exists, overwrites V, Sd, GG and Su with its values; otherwise
        /// nothing changes. Sd_V follows automatically because it is recomputed from V and Sd on
        /// every read.
        /// </summary>
        public void getDataZonaTermica()
        {
            csiZonaTermica zonaTermica = getZonaTermica();

            if (!object.Equals(zonaTermica, null))
            {
                this.V = zonaTermica.Vlordo;
                // Sd comes from calling calcS on the zone at this moment and is stored as a copy,
                // so later changes to the zone need another call to show up here.
                this.Sd = zonaTermica.calcS();
                // The cast to int drops the fraction rather than rounding: a zone value of 2404.9
                // is stored as 2404.
                this.GG = (int)zonaTermica.GG;
                this.Su = zonaTermica.Apav;
            }
        }

        /// <summary>
        /// Codice is the document's key: getCheck rejects it when empty or, on insert, already
        /// used, and copyFrom copies only this field.
        /// </summary>
        [System.ComponentModel.Description("Codice")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        [Position(0, 0, 0)]
        public string Codice
        {
            get
            {
                return this.getVarS("Codice");
            }
            set
            {
                this.setVar("Codice", value);
            }
        }

        /// <summary>
        /// Edited through csiDateTimeEditor and kept as a DateTime variable under the key Data.
        /// </summary>
        [System.ComponentModel.Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        public DateTime Data
        {
            get
            {
                return this.getVarDateTime("Data");
            }
            set
            {
                this.setVar("Data", value);
            }
        }

        [System.ComponentModel.DisplayName("Riferimenti catastali")]
        [System.ComponentModel.Description("Riferimenti catastali")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        public string RifCatastali
        {
            get
            {
                return this.getVarS("RifCatastali");
            }
            set
            {
                this.setVar("RifCatastali", value);
            }
        }

        /// <summary>
        /// find recognises this property name and answers with the Nominativo of an entry chosen
        /// from a list of type-100 objects, so the stored value is a name string.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Proprietario")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        public string Proprietario
        {
            get
            {
                return this.getVarS("Proprietario");
            }
            set
            {
                this.setVar("Proprietario", value);
            }
        }

        [System.ComponentModel.DisplayName("Indirizzo Edificio")]
        [System.ComponentModel.Description("Indirizzo Edificio")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        [Position(1, 1, 1)]
        public string IndirizzoEdificio
        {
            get
            {
                return this.getVarS("IndirizzoEdificio");
            }
            set
            {
                this.setVar("IndirizzoEdificio", value);
            }
        }

        /// <summary>
        /// Displayed through CheckConverter and stored as a boolean under the key bNC.
        /// </summary>
        [System.ComponentModel.DisplayName("Nuova costruzione")]
        [System.ComponentModel.Description("Nuova costruzione")]
        [System.ComponentModel.Category(catInformazioniGenerali)]
        [System.ComponentModel.TypeConverterAttribute(typeof(CheckConverter))]
        public bool bNC
        {
            get
            {
                return this.getVarB("bNC");
            }
            set
            {
                this.setVar("bNC", value);
            }
        }

        [System.ComponentModel.Description("Classe Energetica")]
        [System.ComponentModel.Category(catClasseEnergeticaGlobale)]
        public string Classe
        {
            get
            {
                return this.getVarS("Classe");
            }
            set
            {
                this.setVar("Classe", value);
            }
        }

        [System.ComponentModel.DisplayName("Emissioni di CO2")]
        [System.ComponentModel.Description("Emissioni di CO2 [kgCO2/mq anno]")]
        [System.ComponentModel.Category(catGrafico)]
        public  double CO2
        {
            get
            {
                return this.getVarD("CO2");
            }
            set
            {
                this.setVar("CO2", value);
            }
        }

        [System.ComponentModel.DisplayName("Indice di energia primaria")]
        [System.ComponentModel.Description("Riscaldamento: Indice di energia primaria [kWh/mq anno]")]
        [System.ComponentModel.Category(catDatiPrestazioniParziali)]
        public  double EPi
        {
            get
            {
                return this.getVarD("EPi");
            }
            set
            {
                this.setVar("EPi", value);
            }
        }

        [System.ComponentModel.DisplayName("Indice involucro")]
        [System.ComponentModel.Description("Riscaldamento: Indice involucro [kWh/mq anno]")]
        [System.ComponentModel.Category(catDatiPrestazioniParziali)]
        public double EPi_invol
        {
            get
            {
                return this.getVarD("EPi_invol");
            }
            set
            {
                this.setVar("EPi_invol", value);
            }
        }

        /// <summary>
        /// Multi-line text: edited with edsTextEditor and displayed with
        /// edsMultilineStringConverter.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverterAttribute(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Note")]
        [System.ComponentModel.Category(catNote)]
        public string Note
        {
            get
            {
                return this.getVarS("Note");
            }
            set
            {
                this.setVar("Note", value);
            }
        }

        [System.ComponentModel.DisplayName("Tipologia Edilizia")]
        [System.ComponentModel.Description("Tipologia edilizia")]
        [System.ComponentModel.Category(catEdificio)]
        public string TipologiaEdilizia
        {
            get
            {
                return this.getVarS("TipologiaEdilizia");
            }
            set
            {
                this.setVar("TipologiaEdilizia", value);
            }
        }

        [System.ComponentModel.DisplayName("Tipologia Costruttiva")]
        [System.ComponentModel.Description("Tipologia costruttiva")]
        [System.ComponentModel.Category(catEdificio)]
        public string TipologiaCostruttiva
        {
            get
            {
                return this.getVarS("TipologiaCostruttiva");
            }
            set
            {
                this.setVar("TipologiaCostruttiva", value);
            }
        }

        [System.ComponentModel.DisplayName("Anno di costruzione")]
        [System.ComponentModel.Description("Anno di costruzione")]
        [System.ComponentModel.Category(catEdificio)]
        public int AnnoCostruzione
        {
            get
            {
                return this.getVarI("AnnoCostruzione");
            }
            set
            {
                this.setVar("AnnoCostruzione", value);
            }
        }

        [System.ComponentModel.DisplayName("Numero di unità")]
        [System.ComponentModel.Description("Numero di unità immobiliari")]
        [System.ComponentModel.Category(catEdificio)]
        public int NumUnità
        {
            get
            {
                return this.getVarI("NumUnità");
            }
            set
            {
                this.setVar("NumUnità", value);
            }
        }

        /// <summary>
        /// V is written by getDataZonaTermica from the zone's Vlordo and is the divisor in Sd_V.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume lordo riscaldato")]
        [System.ComponentModel.Description("Volume lordo riscaldato")]
        [System.ComponentModel.Category(catEdificio)]
        public double V
        {
            get
            {
                return this.getVarD("V");
            }
            set
            {
                this.setVar("V", value);
            }
        }

        /// <summary>
        /// Su is filled from the zone's Apav by getDataZonaTermica.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Superficie utile")]
        [System.ComponentModel.Description("Superficie utile")]
        [System.ComponentModel.Category(catEdificio)]
        public double Su
        {
            get
            {
                return this.getVarD("Su");
            }
            set
            {
                this.setVar("Su", value);
            }
        }

        /// <summary>
        /// Sd is filled from the zone's calcS() by getDataZonaTermica and is the numerator in Sd_V.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Superficie disperdente")]
        [System.ComponentModel.Description("Superficie disperdente")]
        [System.ComponentModel.Category(catEdificio)]
        public double Sd
        {
            get
            {
                return this.getVarD("Sd");
            }
            set
            {
                this.setVar("Sd", value);
            }
        }

        /// <summary>
        /// Read-only: each read divides Sd by V and writes the result back under Sd_V through
        /// setVarD, whose return value is what the getter yields, so the stored variable matches
        /// the latest read. Example: Sd 600 and V 1500 give 0.4. A V of zero yields 0 instead of
        /// the infinity or NaN the division would give.
        /// </summary>
        [System.ComponentModel.DisplayName("S/V")]
        [System.ComponentModel.Description("rapporto S/V")]
        [System.ComponentModel.Category(catEdificio)]
        [System.ComponentModel.TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Sd_V
        {
            get
            {
                if (this.V != 0)
                return this.setVarD("Sd_V", (this.Sd / this.V));

                return this.setVarD("Sd_V", 0);
            }
        }

        [System.ComponentModel.DisplayName("Zona climatica")]
        [System.ComponentModel.Description("Zona climatica")]
        [System.ComponentModel.Category(catEdificio)]
        public string Zona
        {
            get
            {
                return this.getVarS("Zona");
            }
            set
            {
                this.setVar("Zona", value);
            }
        }

        /// <summary>
        /// Whole degree days; getDataZonaTermica truncates the zone's value to fit this integer.
        /// </summary>
        [System.ComponentModel.DisplayName("Gradi Giorno")]
        [System.ComponentModel.Description("Numero di gradi giorno")]
        [System.ComponentModel.Category(catEdificio)]
        public int GG
        {
            get
            {
                return this.getVarI("GG");
            }
            set
            {
                this.setVar("GG", value);
            }
        }

        [System.ComponentModel.DisplayName("Destinazione d'uso")]
        [System.ComponentModel.Description("Destinazione d'uso")]
        [System.ComponentModel.Category(catEdificio)]
        public string Uso
        {
            get
            {
                return this.getVarS("Uso");
            }
            set
            {
                this.setVar("Uso", value);
            }
        }

        /// <summary>
        /// One of six people fields (with ProgettistaImpianti, Proprietario, Costruttore, DL and
        /// Certificatore) whose names find recognises; what is stored is the chosen Nominativo
        /// text, not a link to the registry object.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Progettista Architettonico")]
        [System.ComponentModel.Description("Progettista architettonico")]
        [System.ComponentModel.Category(catProgettazione)]
        public string ProgettistaArchitettonico
        {
            get
            {
                return this.getVarS("ProgettistaArchitettonico");
            }
            set
            {
                this.setVar("ProgettistaArchitettonico", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Progettista Impianti")]
        [System.ComponentModel.Description("Progettista impianti")]
        [System.ComponentModel.Category(catProgettazione)]
        public string ProgettistaImpianti
        {
            get
            {
                return this.getVarS("ProgettistaImpianti");
            }
            set
            {
                this.setVar("ProgettistaImpianti", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Costruttore")]
        [System.ComponentModel.Category(catCostruzione)]
        public string Costruttore
        {
            get
            {
                return this.getVarS("Costruttore");
            }
            set
            {
                this.setVar("Costruttore", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Direzione Lavori")]
        [System.ComponentModel.Description("Direzione lavori")]
        [System.ComponentModel.Category(catCostruzione)]
        public string DL
        {
            get
            {
                return this.getVarS("DL");
            }
            set
            {
                this.setVar("DL", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Certificatore")]
        [System.ComponentModel.Category(catCertificatore)]
        public string Certificatore
        {
            get
            {
                return this.getVarS("Certificatore");
            }
            set
            {
                this.setVar("Certificatore", value);
            }
        }

        [System.ComponentModel.Description("Software")]
        [System.ComponentModel.Category(catSoftware)]
        public string Software
        {
            get
            {
                return this.getVarS("Software");
            }
            set
            {
                this.setVar("Software", value);
            }
        }

        [System.ComponentModel.DisplayName("Produttore Software")]
        [System.ComponentModel.Description("Produttore del software")]
        [System.ComponentModel.Category(catSoftware)]
        public string ProduttoreSoftware
        {
            get
            {
                return this.getVarS("ProduttoreSoftware");
            }
            set
            {
                this.setVar("ProduttoreSoftware", value);
            }
        }

        /// <summary>
        /// For the six people properties, opens a list selector over type-100 registry objects and
        /// returns the chosen entry's Nominativo, or an empty string when nothing is chosen; in
        /// that branch the incoming value is discarded. Any other property name gets its incoming
        /// value back unchanged. The comparisons are exact, so the names must match the property
        /// names letter for letter.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("ProgettistaArchitettonico") || varname.Equals("ProgettistaImpianti") || varname.Equals("Proprietario") || varname.Equals("Costruttore") || varname.Equals("DL") || varname.Equals("Certificatore"))
            {
                // The cast expects the selector to return a csiAnagrafica or null; a null result
                // is handled just below.
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(this.component, (object)this, "Seleziona da lista anagrafica", 100, "",true);

                if (!object.Equals(anagrafica, null))
                    return anagrafica.Nominativo;

                return "";
            }

            return value;
        }
    }
}
