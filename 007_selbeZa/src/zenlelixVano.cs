using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Classe per descrivere il vano come spazio ambiente individuabile all'interno dell'edificio mediante coordinate spaziali (edificio, piano, linea poligonale chiusa) e che è una categoria di classificazione del vano
    /// </summary>
    public class csiVano : csiSpatialStructureElement, ICsiPolyline, ICsiObject
    {
        #region Variabili di classe
        /// <summary>
        /// Elenco degli edifici
        /// </summary>
        private static string[] _ListofEdifici = null;

        /// <summary>
        /// Default di unità immobiliare nuova
        /// </summary>
        private static string defaultUnita = "(non assegnato)";

        /// <summary>
        /// Default di tipo del vano nuovo
        /// </summary>
        private static string defaultTipo = "Camera";

        /// <summary>
        /// Default di piano
        /// </summary>
        private static string defaultPiano = "";

        /// <summary>
        /// The letter prefixes are part of the category names so that a property grid, which sorts
        /// categories alphabetically, shows them in this order. The monitoring category "N)
        /// Monitoraggio" is written inline on its properties.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catGeometria = "C) Geometria";
        private const string catCaratteristiche = "K) Caratteristiche";
        private const string catMillesimi = "M) Millesimi";
        private const string catImpiantoElettrico = "I1) Impianto elettrico";
        private const string catImpiantoTermico = "I2) Impianto termico";
        private const string catImpiantoScarico = "I3) Impianto di scarico";
        private const string catSuperfici = "S) Superfici";
        #endregion

        #region Variabili pubbliche
        // Varibili comuni agli elementi spazziali
        /// <summary>
        /// Elenco delle unità immobiliari possibili per editazione attributo
        /// </summary>
        public static string[] _ListofUnita = null;

        /// <summary>
        /// Elenco dei criteri possibili per l'utilizzazione del vano
        /// </summary>
        public static string[] _ListofCriterio = new[] { "Calcolata", "Stimata", "Entrambe", "Maggiorata" };

        /// <summary>
        /// Lista di orientamenti possibili
        /// </summary>
        public static string[] _ListofOrientamento = null;

        /// <summary>
        /// Lista di caratteristiche di luminosità possibili
        /// </summary>
        public static string[] _ListofLuminosita = null;

        /// <summary>
        /// Lista di caratteristiche di prospetto possibili
        /// </summary>
        public static string[] _ListofProspetto = null;

        /// <summary>
        /// Lista di caratteristiche di altezza interna possibili
        /// </summary>
        public static string[] _ListofAltezzaInterna = null;

        /// <summary>
        /// Lista di vani con caratteristica di utilizzazione ordinaria
        /// </summary>
        public static string[] _ListofUtilizzazione = null;

        /// <summary>
        /// Condizionamento possibili per il vano
        /// </summary>
        public static string[] _ListofCondizionamento = new[] { "(non assegnato)", "Solo riscaldamento", "Solo raffrescamento", "Condizionamento" };

        /// <summary>
        /// Lista dei recapiti per la telefonia
        /// </summary>
        public static string[] _ListofRecapiti = null;
        #endregion

        #region Variabili protette
        /// <summary>
        /// Elenco delle altezze nei vertici del vano
        /// </summary>
        protected double[] heights;

        /// <summary>
        /// Riferimento al piano proprietario del vano
        /// </summary>
        private csiPiano piano;
        #endregion

        #region Costruttori
        /// <summary>
        /// Contruttore di default
        /// </summary>
        /// <param name="component">Oggetto Component proprietario</param>
        public csiVano(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Oggetto Component proprietario</param>
        public csiVano(csiComponent component, int index) : base(component, index)
        {
            // This constructor always runs init. The three-argument constructor runs it only when
            // bInit is true, and the one-argument constructor never does.
            init();
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Oggetto Component proprietario</param>
        /// <param name="index">Posizione nell'elenco dell'oggetto</param>
        public csiVano(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit)
            {
                init();
            }
        }

        #endregion

        #region Property pubbliche della classe

        /// <summary>
        /// Edificio di proprietà
        /// </summary>
        [Description("Edificio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {
            get
            {
                return getCheckString("Edificio", _ListofEdifici);
            }
            set
            {
                setVar("Edificio", value);
            }
        }

        /// <summary>
        /// Piano a quota definita per l'edificio di proprietà
        /// </summary>
        [Json(true)]
        [Description("Piano")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKeyAttribute(2, "Piano.Nome")]
        public string Piano
        {
            get
            {
                // The getter returns an empty string while the shared floor list is null or has no
                // entries. checkInit reads that empty value as the sign that init has not run yet.
                if (csiEdificio._ListofPiani != null)
                {
                    if (csiEdificio._ListofPiani.Length > 0)
                    {
                        return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                    }
                }
                return "";
            }
            set
            {
                setVar("Piano", value);
            }
        }

        /// <summary>
        /// Unità immobiliare di proprietà
        /// </summary>
        [DisplayName("Unità Immobiliare")]
        [Description("Unità Immobiliare")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKeyAttribute(2, "UnitàImmobiliare.Nome")]
        public string Unita
        {
            get
            {
                if (_ListofUnita != null)
                {
                    // Only a null list is guarded, and in that case the value reads as "(non
                    // assegnato)". getTooltip tests for that same text.
                    return getCheckString("Unita", _ListofUnita[0]);
                }
                else
                {
                    return "(non assegnato)";
                }
            }
            set
            {
                setVar("Unita", value);
            }
        }

        /// <summary>
        /// Tipo di vano. Ogni tipo definisce uno stile associato
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipo di vano: indica la categoria di vano")]
        [Category(catGenerale)]
        public string Tipo
        {
            get
            {
                return getVarS("Tipo");
            }
            set
            {
                setVar("Tipo", value);
                // Every assignment through this setter also runs OnChangeTipo, which can change
                // Stile and Utilizzazione. Code that must keep those two values writes "Tipo" with
                // setVar instead.
                OnChangeTipo();
            }
        }

        /// <summary>
        /// Tipo di condizionamento del vano
        /// </summary>
        [Description("Tipo di condizionamento")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Condizionamento
        {
            get
            {
                return getCheckString("Condizionamento", _ListofCondizionamento[0]);
            }
            set
            {
                setVar("Condizionamento", value);
            }
        }

        /// <summary>
        /// Carico termico invernale del vano
        /// </summary>
        [SdM(uSdM.W, uSdM.W)]
        [Description("Carico termico invernale")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtermico
        {
            get
            {
                return getVarD("Qtermico");
            }
            set
            {
                setVar("Qtermico", value);
            }
        }
        /// <summary>
        /// Carico termico dei radiatori
        /// </summary>
        [SdM(uSdM.W, uSdM.W)]
        [Description("Potenza termica emessa dai radiatori")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qradiatori
        {
            get
            {
                return getVarD("Qradiatori");
            }
            set
            {
                setVar("Qradiatori", value);
            }
        }
        /// <summary>
        /// Carico termico dei pannelli
        /// </summary>
        [SdM(uSdM.W, uSdM.W)]
        [Description("Potenza termica dai pannelli radianti")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpannelli
        {
            get
            {
                return getVarD("Qpannelli");
            }
            set
            {
                setVar("Qpannelli", value);
            }
        }


        /// <summary>
        /// Temperatura minima di set point del vano
        /// </summary>
        [Description("Temperatura ambiente")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ta
        {
            get
            {
                return getVarD("Ta");
            }
            set
            {
                setVar("Ta", value);
            }
        }

        /// <summary>
        /// Temperatura media
        /// </summary>
        [DisplayName("Temperatura media")]
        [Description("Temperatura media")]
        [Category("N) Monitoraggio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tm
        {
            get
            {
                return getVarD("Tm");
            }
            set
            {
                setVar("Tm", value);
            }
        }

        /// <summary>
        /// Umidita relativa
        /// </summary>
        [DisplayName("Umidità relativa")]
        [Description("Umidità relativa")]
        [Category("N) Monitoraggio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ur
        {
            get
            {
                return getVarD("Ur");
            }
            set
            {
                setVar("Ur", value);
            }
        }

        /// <summary>
        /// Stato della luce
        /// </summary>
        [Description("Indica lo stato della luce")]
        [Category("N) Monitoraggio")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Luce
        {
            get
            {
                return getVarB("Luce");
            }
            set
            {
                setVar("Luce", value);
            }
        }

        /// <summary>
        /// Intensità luminosa
        /// </summary>
        [Description("Valore dei lumens per unità di superficie")]
        [Category(catImpiantoElettrico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lux
        {
            get
            {
                return getVarD("Lux");
            }
            set
            {
                setVar("Lux", value);
            }
        }

        /// <summary>
        /// Fabbisogno di intensità luminosa del vano
        /// </summary>
        [Description("Fabbisogno di intensità luminosa per il vano")]
        [Category(catImpiantoElettrico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lumens
        {
            get
            {
                // The product is stored through setVarD and returned. Example: Lux 300 on a 20 mq
                // room gives 6000. The surface comes from getSuperficie, so a manual SupVano takes
                // precedence over the outline.
                return setVarD("Lumens", Lux * getSuperficie());
            }
        }

        /// <summary>
        /// Indica la superficie minima di pannelli radianti
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Sup.radiante")]
        [Description("Superficie radiante")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            get
            {
                return getVarD("SupRadiante");
            }
            set
            {
                setVar("SupRadiante", value);
            }
        }

        /// <summary>
        /// Indica la superficie minima illuminante del vano
        /// </summary>
        [DisplayName("Sup.illuminante")]
        [Description("Superficie illuminante")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupIlluminante
        {
            get
            {
                return getVarD("SupIlluminante");
            }
            set
            {
                setVar("SupIlluminante", value);
            }
        }

        /// <summary>
        /// Coefficiente K utilizzato per il computo volumetrico
        /// </summary>
        [Description("Coefficiente di calcolo")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            get
            {
                // A zero surface gives 0 instead of dividing by zero. Example: SupIlluminante 2.5
                // on 20 mq gives K = 0.125.
                if (getSuperficie() != 0)
                {
                    return SupIlluminante / getSuperficie();
                }
                return 0;
            }
        }

        /// <summary>
        /// Volume del vano
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume")]
        [Description("Volume del vano")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolumeVano
        {
            get
            {
                double v = 0;
                // Balconies and loggias always get volume 0. The getter also writes the result
                // back to the row, which is why callers read this property only to refresh the
                // stored value. Example: SupVano 20 times Hmedia 2.7 gives 54. recalc repeats this
                // same rule, so the two must stay in sync.
                if (!Tipo.Equals("Balcone") && !Tipo.Equals("Loggia"))
                {
                    // This uses the stored SupVano and Hmedia values. getVolume, by contrast, uses
                    // getSuperficie and the mean of the vertex heights.
                    v = SupVano * Hmedia;
                }
                setVar("VolumeVano", v);
                return v;
            }
        }
        /// <summary>
        /// Altezza media
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Altezza media")]
        [Description("Altezza media")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hmedia
        {
            get
            {
                return getVarD("Hmedia");
            }
            set
            {
                setVar("Hmedia", value);
            }
        }

        /// <summary>
        /// Indica la categoria di utilizzo del vano nel calcolo millesimale
        /// </summary>
        [Description("Caratteristica di utilizzazione: indica l'effettivo utilizzo del vano")]
        [Category(catCaratteristiche)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Utilizzazione
        {
            get
            {
                return getCheckString("Utilizzazione", "(non assegnato)");
            }
            set
            {
                setVar("Utilizzazione", value);
            }
        }

        /// <summary>
        /// Indica la caratteristica di luminosità del vano nel calcolo millesimale
        /// </summary>
        [Description("Caratteristica di luminosità")]
        [Category(catCaratteristiche)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Luminosità
        {
            get
            {
                return getCheckString("Luminosità", "(non assegnato)");
            }
            set
            {
                setVar("Luminosità", value);
            }
        }

        /// <summary>
        /// Indica la categoria di prospetto nel calcolo millesimale
        /// </summary>
        [Description("Caratteristica di prospetto")]
        [Category(catCaratteristiche)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Prospetto
        {
            get
            {
                return getCheckString("Prospetto", "(non assegnato)");
            }
            set
            {
                setVar("Prospetto", value);
            }
        }

        /// <summary>
        /// Indica la categoria di utilizzo del vano nella definizione dell'orientamento
        /// </summary>
        [Description("Caratteristica di orientamento")]
        [Category(catCaratteristiche)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Orientamento
        {
            get
            {
                return getCheckString("Orientamento", "(non assegnato)");
            }
            set
            {
                setVar("Orientamento", value);
            }
        }

        /// <summary>
        /// Indica la categoria di altezza interna del vano nel calcolo millesimale
        /// </summary>
        [DisplayName("Altezza interna")]
        [Description("Caratteristica di altezza interna")]
        [Category(catCaratteristiche)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string AltezzaInterna
        {
            get
            {
                return getCheckString("AltezzaInterna", "(non assegnato)");
            }
            set
            {
                setVar("AltezzaInterna", value);
            }
        }

        /// <summary>
        /// Indica il coeff. di luminosità del vano
        /// </summary>
        [DisplayName("Coeff. luminosità")]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [Description("Coefficiente di luminosità")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffLuminosità
        {
            get
            {
                return getVarD("CoeffLuminosità");
            }
            set
            {
                setVar("CoeffLuminosità", value);
            }
        }

        /// <summary>
        /// Indica il coeff. di prospetto del vano
        /// </summary>
        [DisplayName("Coeff. prospetto")]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [Description("Coefficiente di prospetto")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffProspetto
        {
            get
            {
                return getVarD("CoeffProspetto");
            }
            set
            {
                setVar("CoeffProspetto", value);
            }
        }

        /// <summary>
        /// Indica il coeff. di orientamento del vano
        /// </summary>
        [DisplayName("Coeff. orientamento")]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [Description("Coefficiente di orientamento")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffOrientamento
        {
            get
            {
                return getVarD("CoeffOrientamento");
            }
            set
            {
                setVar("CoeffOrientamento", value);
            }
        }

        /// <summary>
        /// Indica il coeff. di altezza interna del vano
        /// </summary>
        [DisplayName("Coeff. altezza interna")]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [Description("Coefficiente di altezza interna")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffAltezzaInterna
        {
            get
            {
                return getVarD("CoeffAltezzaInterna");
            }
            set
            {
                setVar("CoeffAltezzaInterna", value);
            }
        }

        /// <summary>
        /// Indica il coeff. di utilizzazione del vano
        /// </summary>
        [DisplayName("Coeff. utilizzazione")]
        [Description("Coefficiente di utilizzazione")]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffUtilizzazione
        {
            get
            {
                return getVarD("CoeffUtilizzazione");
            }
            set
            {
                setVar("CoeffUtilizzazione", value);
            }
        }

        /// <summary>
        /// Indica la superficie commerciale del vano
        /// </summary>
        [DisplayName("Superficie commerciale")]
        [Description("Superficie commerciale del vano [mq]")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupComm
        {
            get
            {
                // This is a derived value that is stored on every read. Example: SupVano 20 times
                // CoeffUtilizzazione 0.8 gives 16.
                double v = SupVano * CoeffUtilizzazione;
                setVar("SupComm", v);
                return v;
            }
        }

        /// <summary>
        /// Indica la superficie nominale del vano
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Superficie nominale")]
        [Description("Superficie  del vano. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVano
        {
            get
            {
                return getVarD("SupVano");
            }
            set
            {
                setVar("SupVano", value);
            }
        }

        /// <summary>
        /// Indica l'elenco delle altezze nei vertici del vano
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [WriteMode(writeMode.automatico)]
        [Description("Altezze")]
        [Category(catGeometria)]
        [Position(0, 1)]
        [Extended(true)]
        public double[] Altezze
        {
            get
            {
                // The default height is used only when the heights array is first built. After
                // that the cached array is returned as is.
                return loadHeights(getHDefault());
            }
            set
            {
                saveHeights(value);
            }
        }

        /// <summary>
        /// Indica il coefficiente globale per il corrispettivo
        /// </summary>
        [DisplayName("Coefficiente globale")]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [Description("Coeff.globale")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffGlobale
        {
            get
            {
                return getVarD("CoeffGlobale");
            }
            set
            {
                setVar("CoeffGlobale", value);
            }
        }

        /// <summary>
        /// Indica la superficie virtuale del vano
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie virtuale")]
        [Description("Superficie virtuale del vano")]
        [Category(catMillesimi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get
            {
                // This is a derived value that is stored on every read. Example: SupVano 20 times
                // CoeffGlobale 1.1 gives 22. updateSuperficiVirtuali and recalc store the same
                // product.
                double v = SupVano * CoeffGlobale;
                setVar("SupVirtuale", v);
                return v;
            }
        }

        /// <summary>
        /// Indica l'elenco delle tabelle millesimali a cui appartiene il vano diverse da quella di proprietà
        /// </summary>
        [Description("Indicare le tabelle millesimali separate da spazio diverse dall'unità immobiliare di appartenenza\r\nEs: +B -P")]
        [Category(catMillesimi)]
        public string Tabelle
        {
            get
            {
                return getVarS("Tabelle");
            }
            set
            {
                setVar("Tabelle", value);
            }
        }
        #endregion

        #region Variabili di classe

        /// <summary>
        /// Indica se abilitare la visualizzazione del riempimento vani
        /// </summary>
        public static bool bVisualizzaRiempimentoVani = true;

        /// <summary>
        /// Indica se visualizzare dispositivi nella cassette
        /// </summary>
        public static bool bVisualizzaDispositiviCassetta = true;

        /// <summary>
        /// Indica se visualizzare un'unità immobiliare specifica
        /// </summary>
        public static string VisualizzaUnità = "";

        #endregion
        #region Variabili classe ViewOption

        /// <summary>
        /// Oggetto con le opzioni di visualizzazione
        /// </summary>
        public class ViewOption
        {
            /// <summary>
            /// Indica se visualizzare dispositivi nella cassette
            /// </summary>
            public bool _VisualizzaDispositiviCassetta = true;

            /// <summary>
            /// Costruttore
            /// </summary>
            public ViewOption()
            {
            }

            /// <summary>
            /// Indica  se visualizzare dispositivi nella cassette
            /// </summary>
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza dispositivi")]
            [Description("Visualizza dispositivi delle cassette elettriche")]
            [Category("B) Planimetria")]
            public bool VisualizzaDispositiviCassetta
            {
                get
                {
                    return (_VisualizzaDispositiviCassetta);
                }
                set
                {
                    _VisualizzaDispositiviCassetta = value;
                }
            }
        }

        #endregion

        #region Variabili classe stringConverter

        /// <summary>
        /// Classe per la gestione della lista di valori in situazione di editazione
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
                // The property name alone selects the list. Because the values are exclusive, the
                // grid accepts only entries from that list. Any property not named here gets null.
                if (context.PropertyDescriptor.Name.Equals("Criterio"))
                {
                    return new StandardValuesCollection(_ListofCriterio);
                }
                else if (context.PropertyDescriptor.Name.Equals("Luminosità"))
                {
                    return new StandardValuesCollection(csiVano._ListofLuminosita);
                }
                else if (context.PropertyDescriptor.Name.Equals("Orientamento"))
                {
                    return new StandardValuesCollection(csiVano._ListofOrientamento);
                }
                else if (context.PropertyDescriptor.Name.Equals("Prospetto"))
                {
                    return new StandardValuesCollection(csiVano._ListofProspetto);
                }
                else if (context.PropertyDescriptor.Name.Equals("AltezzaInterna"))
                {
                    return new StandardValuesCollection(csiVano._ListofAltezzaInterna);
                }
                else if (context.PropertyDescriptor.Name.Equals("Utilizzazione"))
                {
                    return new StandardValuesCollection(csiVano._ListofUtilizzazione);
                }
                else if (context.PropertyDescriptor.Name.Equals("Unita") || context.PropertyDescriptor.Name.Equals("UnitaDefault"))
                {
                    return new StandardValuesCollection(csiVano._ListofUnita);
                }
                else if (context.PropertyDescriptor.Name.Equals("Piano"))
                {
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                }
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                {
                    return new StandardValuesCollection(_ListofRecapiti);
                }
                else if (context.PropertyDescriptor.Name.Equals("Condizionamento"))
                {
                    return new StandardValuesCollection(_ListofCondizionamento);
                }
                else if (context.PropertyDescriptor.Name.Equals("Edificio"))
                {
                    return new StandardValuesCollection(_ListofEdifici);
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Indica se i due oggetti vengono visualizzati come gli stessi (con gli stessi oggetti filtrati)
        /// </summary>
        private bool bDrawAsSame;

        /// <summary>
        /// Metodo per inizializzare l'oggetto
        /// <para>kind:generic,lang:cs,decl:public,weight:20;</para>        
        /// </summary> 
        override public void setDefault()
        {
            base.setDefault();
            // The room copies the prototype object of its own type first. The name is assigned
            // afterwards, so every new room gets a fresh name whatever the copy carried over.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Metodo per inizializzare i parametri String di valori per l'Editor
        /// </summary>
        public override void init()
        {
            base.init();

            // The outline is loaded before anything else, because the heights and the surface are
            // derived from it.
            coords = loadCoords(0);
            // This must run before the floor lookup. The Piano getter returns empty until the
            // shared floor list has entries, and the lookup would then find no floor.
            csiEdificio.checkPiani(component);
            piano = (csiPiano)component.getObject((int)ObjectTypes.Piano, "Nome", Piano);
            _ListofUnita = component.fillStringList(_ListofUnita, (int)ObjectTypes.UnitaImmobiliare, "Nome", true);
            component.setDefault(this);
            // The coefficient is recalculated only when it is still 0, so a coefficient that is
            // already stored is kept.
            if (getExt().Equals("stima") && CoeffUtilizzazione == 0)
            {
                recalc("Utilizzazione");
            }
            _ListofEdifici = component.fillStringList(_ListofEdifici, (int)ObjectTypes.Edificio, "Nome", true);
        }

        /// <summary>
        /// Eseguo un controllo prima di effettuare operazioni e se ci sono variabili non inizializate eseguo esplicitamente init()
        /// </summary> 
        public void checkInit()
        {
            // An empty floor name means the floor list was not available. In that case init runs
            // again before drawing.
            if (Piano.Equals(""))
            {
                init();
            }
        }

        /// <summary>
        /// Metodo per ottenere il nome dell'istanza del componente
        /// <para>kind:generic,lang:cs,decl:public,weight:50;</para>        
        /// </summary>
        /// <returns>Il nome del componente</returns>
        public override string instanceName()
        {
            // This is the same text that getName returns, for example "A1.Camera". Keep the two in
            // step.
            return Unita + "." + Tipo;
        }

        /// <summary>
        /// Metodo per ottenere il nome estremo dell'oggetto
        /// <para>kind:generic,lang:cs,decl:public,weight:60;</para>        
        /// </summary>
        /// <returns>Il nome destro dell'oggetto</returns>
        public override string objectName()
        {
            return "Vano";
        }

        /// <summary>
        /// Metodo per ottenere il nome ddell'elenco oggetto
        /// <para>kind:generic,lang:cs,decl:public,weight:60;</para>        
        /// </summary>
        /// <returns>Il nome destro dell'elenco oggetto</returns>
        public override string objectListName()
        {
            return "Vani";
        }

        /// <summary>
        /// <para>kind:generic,lang:cs,decl:public,weight:100;</para>
        /// Restituisce il nome del tipo dell'oggetto
        /// </summary>
        /// <returns>tipo</returns>
        public override int csiType()
        {
            return (int)ObjectTypes.Vano;
        }

        /// <summary>
        /// Metodo per ottenere la lista delle proprietà che debbono nascondersi dall'editor delle proprietà
        /// </summary>

        public override string[] getHideProperties()
        {
            List<String> list = new List<string>(base.getHideProperties());

            list.AddRange(new String[]{
                    "Tipologia",
                    "Costo",
                    "Tags",
                    "TipoElemento",
                    "Disabilitato",
                    "X",
                    "Y",
                    "Z",
                    "rotZ",
                    "InizioPareti",
                    "FinePareti",
                    "CoordinateLatLng",
                    "CoordinateLog",
            });
            // Which properties are visible depends on the model extension. Utilizzazione and its
            // coefficient appear for condo and stima, and SupRadiante for condo and thermo. Every
            // other group appears for a single extension only.
            if (!(getExt().Equals("condo") || getExt().Equals("stima")))
            {
                list.AddRange(new String[]{
                    "Utilizzazione",
                    "CoeffUtilizzazione",
                });
            }
            if (!(getExt().Equals("condo")))
            {
                list.AddRange(new String[]{
                    "SupVirtuale",
                    "Tabelle",
                    "CoeffGlobale",
                    "Luminosità",
                    "Prospetto",
                    "Orientamento",
                    "AltezzaInterna",
                    "CoeffLuminosità",
                    "CoeffProspetto",
                    "CoeffOrientamento",
                    "CoeffAltezzaInterna",
                });
            }
            if (!(getExt().Equals("stima")))
            {
                list.AddRange(new String[]{
                    "SupComm",
                });
            }
            if (!(getExt().Equals("meteor")))
            {
                list.AddRange(new String[]{
                    "Recapito",
                    "Phi",
                });
            }
            if (!(getExt().Equals("scada")))
            {
                list.AddRange(new String[]{
                    "Tm",
                    "Ur",
                    "Luce",
                });
            }
            if (!(getExt().Equals("elektrico")))
            {
                list.AddRange(new String[]{
                    "Lux",
                    "Lumens",
                    "CassettePresa",
                    "CassetteComando",
                    "PuntiLuce",
                    "PreseCassette",
                    "InterruttoriCassette",
                });
            }
            if (!(getExt().Equals("thermo")))
            {
                list.AddRange(new String[]{
                    "Condizionamento",
                    "Qtermico",
                    "Qradiatori",
                    "Qpannelli",
                    "Ta",
                    "SupIlluminante",
                    "K",
                });
            }
            if (!(getExt().Equals("condo") || (getExt().Equals("thermo"))))
            {
                list.AddRange(new String[]{
                    "SupRadiante",
                });
            }

            return (list.ToArray());
        }

        /// <summary>
        /// Metodo per ottenre il genere dell'oggetto rispetto al tipo grafico voluto
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        /// <param name="viewtype">Tipo di vista 2D o 3D</param>
        /// <returns>'areale' oppure 'lineare' oppure 'puntuale' a seconda dl genere grafico</returns>
        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }

        /// <summary>
        /// <para>kind:generic,lang:cs,decl:public,weight:100;</para>
        /// Restituisce il figlio dell'oggetto nella gerarchia genetica
        /// </summary>
        /// <returns>tipo</returns>
        public override int csiParent()
        {
            return (int)ObjectTypes.Piano;
        }

        /// <summary>
        /// Metodo per ottenere le proprietà che hanno un riferimento esterno di parent
        /// </summary>
        public override string[] csiParentRelation()
        {
            return (new string[] { "Piano", "Nome", "Edificio", "Edificio" });
        }

        /// <summary>
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>
        /// Restituisce true se il comando di inserimento deve anche proporre anche l'inserimento dei figli
        /// </summary>
        public override bool isInsertChildren(int drawmode)
        {
            // Children are offered on insert only for draw modes 0 and 2.
            return drawmode == 0 || drawmode == 2;
        }

        /// <summary>
        /// Metodo per ottenere il nome del comando di inserimento
        /// <para>kind:generic,lang:cs,decl:public,weight:20;</para>        
        /// </summary> 
        public override string getNewObjectName()
        {
            return "Crea Vano";
        }

        /// <summary>
        /// Ottiene la lista di possibili azioni disponibili sull'ordinamento delle viste alla creazione del vano
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea da polilinee", 
                                  "Crea Camera", 
                                  "Crea Bagno", 
                                  "Crea Cucina", 
                                  "Crea Balcone", 
                                  "Crea Disimpegno" };
        }

        /// <summary>
        /// Restituisce il punto di lavoro in coordinate assolute
        /// </summary>
        /// <returns>Punto spaziale in coordinate assolute</returns>
        public override point3D getAbsPoint()
        {
            csiRifInfo rif = getRif(getObjPiano());
            point3D p = getBasePoint();
            p.x = p.x + rif.x;
            p.y = p.y + rif.y;
            // The height adds the floor reference z to the z of the first vertex. Example: a floor
            // at 300 and a first vertex at 10 gives z = 310 plus the base point z.
            p.z = p.z + (rif.z + getZ(0));
            return (p);
        }

        /// <summary>
        /// Calcola la superficie, se nello specifico esiste un area manuale immessa la ritorno
        /// </summary>
        /// <returns>superficie</returns>
        public override double getSuperficie()
        {
            // A nonzero manual SupVano always wins. Only 0 falls back to the area computed from
            // the geometry.
            if (SupVano != 0)
            {
                return SupVano;
            }
            return base.getSuperficie();
        }

        /// <summary>
        /// Impostazioni da sovrascrivere in csiObject
        /// </summary>
        /// <returns></returns>
        public override string getBlockRef(int mode)
        {
            string blockRef = "";
            if (mode == -1)
            {
                blockRef = "VUOTO";
            }
            else if (mode == 0)
            {
                blockRef = component.getBlocksPath() + "vano.dwg";
            }
            return (blockRef);
        }

        /// <summary>
        /// Indico l'icona sulla lista del vano
        /// </summary>
        public override int getIcon(int mode)
        {
            return (1012);
        }

        public override bool includiInTavola()
        {
            return true;
        }

        /// <summary>
        /// Restituisce true se gli oggetti lo abilitano
        /// </summary>
        /// <returns></returns>
        public override bool canLoadExternalData(int mode)
        {
            return (true);
        }

        /// <summary>
        /// Se gli oggetti lo abilitano restituisce il filtro dei file da importare: Descrizione|*.estensione
        /// </summary>
        /// <param name="mode">Modo</param>
        /// <returns></returns>
        public override string getFilterImportData(int mode)
        {
            return ("Vani(file in formato vani)|*.txt");
        }

        /// <summary>
        /// Ottiene l'oggetto contenente le informazioni per l'apertura e la visualizzazione dell'oggetto nella View
        /// </summary>
        /// <returns>Oggetto CadView opportunamente modificato e specialistico per la vista</returns>
        public override object getViewOptionObject(IEdsView view)
        {
            return (new ViewOption());
        }
        /// <summary>
        /// Restituisce il riferimento di entrata dell'oggetto: implementato da spaziali per definizione del piede di entrata per la forza centrifuga della progressiva
        /// </summary>
        /// <returns>Riferimento di base dell'elemnto</returns>
        public override csiRifInfo getRif()
        {
            // The floor is looked up once and then cached. After that, only init reloads it, so a
            // later change of Piano is not seen here until init runs. When no floor has that name,
            // a default reference is returned.
            if (piano == null)
            {
                piano = (csiPiano)component.getObject((int)ObjectTypes.Piano, "Nome", Piano);
            }
            if (piano != null)
            {
                return piano.getChildRif();
            }
            else
            {
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Restituisce il riferimento di entrata dell'oggetto con view nota: per piano, edifico, 3D e 2D si calcolano sempre sulla base degli oggetti nelle 3D
        /// </summary>
        /// <param name="view">View per calcolare il riferimento dell'oggetto</param>
        /// <returns>Riferimento di base dell'elemnto</returns>
        public override csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            // A floor view supplies the reference itself. Model and building views go through the
            // room's own floor. Every other view uses the base behaviour.
            if (objView.csiType() == (int)ObjectTypes.Piano)
            {
                return objView.getChildRif(mode);
            }
            else if (objView.csiType() == (int)ObjectTypes.Modello3D || objView.csiType() == (int)ObjectTypes.Edificio)
            {
                if (piano == null)
                {
                    piano = (csiPiano)component.getObject((int)ObjectTypes.Piano, "Nome", Piano);
                }
                if (piano != null)
                {
                    return piano.getChildRif(mode);
                }
            }
            return base.getRif(objView, mode);
        }

        /// <summary>
        /// Restituisce il riferimento di base da applicare sui figli dell'oggetto (ribassamento, ad esempio)
        /// </summary>
        /// <returns>Riferimento dei figli dell'elemnto</returns>
        public override csiRifInfo getChildRif()
        {
            if (piano == null)
            {
                piano = (csiPiano)component.getObject((int)ObjectTypes.Piano, "Nome", Piano);
            }
            if (piano != null)
            {
                return piano.getChildRif();
            }
            else
            {
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Restituisce il riferimento di base da applicare sui figli dell'oggetto (ribassamento, ad esempio)
        /// </summary>
        /// <returns>Riferimento dei figli dell'elemnto</returns>
        public override csiRifInfo getChildRif(csiObject elem)
        {
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);
            // The child's x offset is the progressive distance of its base point along the room
            // outline. This lets children be placed along the walls.
            double progr = geometry.calcProgressivaPoly(loadCoords(0), elem.getBasePoint());
            rif.x = rif.x + progr;
            return rif;
        }

        /// <summary>
        /// Ottiene il nome leggibile
        /// </summary>
        /// <returns></returns>
        public override string getName()
        {
            return (Unita + "." + Tipo);
        }

        /// <summary>
        /// Ottiene il tooltip dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode mode)
        {
            // The thermo and condo extensions each add their own lines to the tooltip. Example for
            // thermo: "Q=1500 W Ta=20 °C". Qtermico is printed rounded to a whole number.
            getSuperficie();
            string s = getExt();
            string tool = "Vano." + Nome;
            if (!Unita.Equals("(non assegnato)"))
            {
                tool += "\r\n" + Unita + "." + Tipo;
            }
            else
            {
                tool += "\r\n" + Tipo;
            }
            if (s.Equals("thermo"))
            {
                tool += "\r\nQ=" + Qtermico.ToString("0") + " W Ta=" + Ta.ToString() + " °C";
            }
            else if (s.Equals("condo"))
            {
                tool += "\r\nSup=" + ExtStrings.ToString(SupVano, 2) + " mq Coeff=" + ExtStrings.ToString(CoeffGlobale, 2);
                tool += "\r\nOrientamento: " + Orientamento;
                tool += "\r\nLuminosità: " + Luminosità;
                tool += "\r\nProspetto: " + Prospetto;
            }
            return (tool);
        }

        /// <summary>
        /// <para>kind:column,lang:cs,decl:public,weight:200;</para>
        /// </summary> 
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source object must be a csiVano, otherwise the cast throws.
            csiVano vano = (csiVano)csiObj;
            Edificio = vano.Edificio;
            Piano = vano.Piano;
            Unita = vano.Unita;
            // Tipo is written with setVar rather than the property. This avoids OnChangeTipo
            // overwriting the style and utilization that are copied from the source.
            setVar("Tipo", vano.Tipo);
            SupVano = vano.SupVano;
            SupRadiante = vano.SupRadiante;
            Orientamento = vano.Orientamento;
            Utilizzazione = vano.Utilizzazione;
            Luminosità = vano.Luminosità;
            AltezzaInterna = vano.AltezzaInterna;
            Prospetto = vano.Prospetto;
        }

        /// <summary>
        /// Restituisce la lista dei modi visuale per la porta
        /// </summary>
        /// <param name="drawmode">Modo visuale: se 0 2D</param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode == 0)
            {
                return new List<string>() { "Pianta", "Schema" };
            }
            return null;
        }

        /// <summary>
        /// Restituisce il valore rimappato per la proprietà della classe
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        /// <param name="sender">Primo parametro</param>
        /// <param name="varname">Nome della proprietà o campo</param>
        /// <param name="value">Valore</param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Tipo"))
            {
                // The type is chosen from a list editor filtered on Categoria='Vani'. Cancelling
                // the choice returns an empty string, not the old value.
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", (int)ObjectTypes.Tipo, "Categoria='Vani'", true);
                if (tipo != null)
                {
                    return tipo.getVarS("Nome");
                }
                return "";
            }
            return value;
        }

        /// <summary>
        /// Restituisce oggetto controparte di gestione 3D di csiObjectVector
        /// </summary>
        /// <returns></returns>
        public override double[] getBounds(csiDrawMode mode)
        {
            return (csiRappresentazioneArea.getBounds(loadCoords(mode.drawmode)));
        }

        /// <summary>
        /// Restituisce il piano allocato del foro
        /// </summary>
        /// <param name="component">Componente proprietario</param>
        /// <returns>Stringa</returns>
        public override string getPiano()
        {
            return (Piano);
        }

        /// <summary>
        /// Metodo per ottenere se l'oggetto è in un piano
        /// </summary>        
        /// <returns>Vero se è nel piano altrimenti falso</returns>
        public override bool isInPiano(csiObject piano)
        {
            csiObject ui = getUnitaImmobiliare();
            if (ui != null)
            {
                // When the room has a unit, the unit's building must also match. A floor with the
                // same name in another building is then not treated as this room's floor.
                return piano.getVarS("Nome").Equals(Piano) && piano.getVarS("Edificio").Equals(ui.getVarS("Edificio"));
            }
            else
            {
                return piano.getVarS("Nome").Equals(Piano);
            }
        }

        /// <summary>
        /// Restituaisce l'elenco delle proprietà su cui è possibile effettuare temi
        /// </summary>
        /// <returns></returns>
        public override string[] getTemaProperties()
        {
            if (getExt().Equals("condo"))
            {
                return (new string[] { "(non assegnato)", "ID", "CoeffLuminosità", "CoeffProspetto", "CoeffOrientamento", "CoeffAltezzaInterna", "CoeffUtilizzazione", "CoeffGlobale", "SupVano" });
            }
            else
            {
                return (new string[] { "(non assegnato)", "ID", "SupVano" });
            }
        }

        /// <summary>
        /// Indica se ci sono etichette su view
        /// </summary>
        /// <returns></returns>
        public override bool HasEtichette()
        {
            return (true);
        }

        /// <summary>
        /// <para>kind:column,lang:cs,decl:public,weight:200;</para>
        /// Restituisce l'altezza per l'estrusione in 3D
        /// </summary> 
        public override double getAltezzaEstrusione()
        {
            return getHmedia();
        }

        /// <summary>
        /// Restituisce la potenza dei radiatori
        /// </summary>
        /// <returns></returns>
        public double calcQRadiatori()
        {
            double sum = 0d;
            // The second element of the statistics result is taken as the total. A null result
            // gives 0.
            double[] res = component.getStatisticData2((int)ObjectTypes.Radiatore, "Qeff", "Vano", Nome);
            if (!Equals(res, null))
            {
                sum = res[1];
            }
            return sum;
        }

        /// <summary>
        /// Restituisce la potenza dei pannelli radianti
        /// </summary>
        /// <returns></returns>
        public double calcQPannelli()
        {
            double sum = 0d;
            double[] res = component.getStatisticData2((int)ObjectTypes.PannelloRadiante, "Qeff", "Vano", Nome);
            if (!Equals(res, null))
            {
                sum = res[1];
            }
            return sum;
        }

        /// <summary>
        /// Restituisce l'elenco dei listeners dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> els = base.getListener();
            // This registration is what lets onEvent follow renames of real estate units.
            els.Add(new csiObjectEvent(event_type.changeProperty, csiType(), (int)ObjectTypes.UnitaImmobiliare, "Nome"));
            return els;
        }

        /// <summary>
        /// Metodo per recepire un cambiamento relativo ad un oggetto al quale si è registrato
        /// </summary>
        /// <param name="objEvent">Evento sull'oggetto</param>
        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                if (objEvent.ot_type_event == (int)ObjectTypes.UnitaImmobiliare)
                {
                    // Only rooms still pointing at the old unit name follow a rename. Property
                    // changes from other object types go to the base class. Events of any other
                    // kind are ignored.
                    if (objEvent.name.Equals("Nome") && objEvent.oldValue.Equals(Unita))
                    {
                        Unita = objEvent.newValue;
                    }
                }
                else
                {
                    base.onEvent(objEvent);
                }
            }
        }

        /// <summary>
        /// Azioni necessarie se si procede alla cancellazione dell'oggetto: ad esempio per eliminare immagini correlate od altro
        /// </summary>
        /// <returns></returns>
        public override int onRemoving()
        {
            // Child objects are matched in three ways: by this room's link name, by a "Vano"
            // column equal to Nome, or by the TipoPos="Vano" and NomePos=Nome pair. The total
            // count removed is returned.
            int c = 0;
            c += component.removeObjects((int)ObjectTypes.Posizione, "Posizione", getLinkName());
            c += component.removeObjects((int)ObjectTypes.Fornitura, "Vano", Nome);
            c += component.removeObjects((int)ObjectTypes.Basetta, "Vano", Nome);
            c += component.removeObjects((int)ObjectTypes.Camino, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Condutture, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.ImpiantoML, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Scarico, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Dispositivo, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Quadro, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Elemento, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Cassetta, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Canalizzazione, "TipoPos", "Vano", "NomePos", Nome);
            c += component.removeObjects((int)ObjectTypes.Area, "TipoPos", "Vano", "NomePos", Nome);
            return (c);
        }

        /// <summary>
        /// Serve per far cambiare attributi (stile ecc) dopo la selezione di Tipo
        /// </summary>
        public void OnChangeTipo()
        {
            if (component.getStile(Tipo) != null)
            {
                Stile = Tipo;
            }
            else if (component.getStile("Vano") != null)
            {
                Stile = Tipo;
            }
            if (_ListofUtilizzazione != null)
            {
                // Utilizzazione follows Tipo only when Tipo appears in the utilization list.
                // Otherwise it keeps its current value.
                for (int i = 1; i <= _ListofUtilizzazione.Length; i++)
                {
                    if (_ListofUtilizzazione[i - 1] == Tipo)
                    {
                        Utilizzazione = Tipo;
                    }
                }
            }
        }

        /// <summary>
        /// Memorizza i valori correnti come default per i nuovi inserimenti
        /// </summary>
        /// <param name="mode"></param>
        public override void onBeforeInsert(string mode)
        {
            // These defaults are static, so they are shared by every room in the process. The last
            // insert sets them.
            defaultUnita = Unita;
            defaultTipo = Tipo;
            defaultPiano = Piano;
        }

        /// <summary>
        /// Metodo per effettuare una rotazione degli oggetti rispetto al centro del vano
        /// </summary>
        /// <param name="mode">Modo grafico di gestione</param>
        /// <param name="angle">Angolo di rotazione</param>
        public override void rotate(csiDrawMode mode, double angle)
        {
            double cost = Math.Cos(angle * Math.PI / 180);
            double sint = Math.Sin(angle * Math.PI / 180);
            // Angles are in degrees. The base rotation runs first. After that, children linked
            // through "Vano" = Nome are turned with it, so renaming a room detaches them.
            base.rotate(mode, angle);
            csiObject[] cams = component.getObjects((int)ObjectTypes.Fornitura, "Vano", Nome);
            if (cams != null)
            {
                foreach (csiObject cam in cams)
                {
                    double ra = cam.getVarD("rotZ");
                    // For supplies, the absolute orientation is set to the old rotZ plus the
                    // angle, and the position is left unchanged.
                    cam.rotate(mode, ra + angle);
                }
            }
            cams = component.getObjects((int)ObjectTypes.ImpiantoML, "Vano", Nome);
            if (cams != null)
            {
                foreach (csiObject cam in cams)
                {
                    double px = cam.getVarD("X");
                    double py = cam.getVarD("Y");
                    double ra = cam.getVarD("rotZ");
                    // The stored X and Y are rotated about their origin, then moved by the
                    // difference. Example: 90° turns (2,0) into (0,2), a move of (-2,+2).
                    double x = px * cost - py * sint;
                    double y = px * sint + py * cost;
                    cam.moveLocation(mode, x - px, y - py);
                    cam.rotate(mode, ra + angle);
                }
            }
            cams = component.getObjects((int)ObjectTypes.Scarico, "Vano", Nome);
            if (cams != null)
            {
                foreach (csiObject cam in cams)
                {
                    // Drains are passed only the rotation angle, and their position and rotZ are
                    // not read here.
                    cam.rotate(mode, angle);
                }
            }
        }

        /// <summary>
        /// Restituisce il rotZ del vano in base alla progressiva delle coordinate del vano
        /// </summary>
        /// <returns></returns>
        public double getRotZByProg(double prog)
        {
            // This walks the closed outline, adding edge lengths until the sum exceeds prog, and
            // returns the direction of that edge in degrees. At least two vertices are required.
            point3D[] c = loadCoords(0);
            double sum = 0d;
            int ind = 1;
            int ind2 = 2;
            if (prog > 0)
            {
                for (int i = 1; i <= c.Length + 1; i++)
                {
                    if (i > 1 && i <= c.Length)
                    {
                        sum += geometry.getDist(c[i - 1], c[i - 2], false);
                    }
                    else if (i > 1)
                    {
                        // The extra step i = Length + 1 adds the closing edge from the last vertex
                        // back to the first.
                        sum += geometry.getDist(c[0], c[i - 2], false);
                    }
                    // Both values are compared at 2 decimals with a strict inequality. A prog that
                    // falls exactly on a vertex therefore belongs to the following edge. Example:
                    // for the square (0,0),(4,0),(4,3),(0,3), prog 4 gives 90°.
                    if (Math.Round(sum, 2) > Math.Round(prog, 2))
                    {
                        ind = i - 1;
                        break;
                    }
                }
                // When prog is 0 or less, or beyond the perimeter, ind stays 1 and the first edge
                // is used. The index wraps so that the closing edge runs from the last vertex back
                // to the first.
                ind2 = ind + 1;
                if (ind2 > c.Length)
                {
                    ind2 = 1;
                }
            }
            return (Math.Atan2(c[ind2 - 1].y - c[ind - 1].y, c[ind2 - 1].x - c[ind - 1].x) * 180 / Math.PI);
        }

        /// <summary>
        /// Metodo che restituisce l'altezza media
        /// </summary>
        /// <returns></returns>
        public virtual double getHmedia()
        {
            if (Equals(Altezze, null))
            {
                return 0d;
            }
            double sum = 0d;
            foreach (double h in Altezze)
            {
                sum += h;
            }
            // Example: the heights 270, 270, 250 and 250 give 260. A null list gives 0. A
            // zero-length list gives NaN, since 0/0 is NaN for double.
            return sum / Altezze.Length;
        }

        /// <summary>
        /// Restituisce il volume dell'oggetto in metri cubi
        /// </summary>
        public override double getVolume()
        {
            double S = getSuperficie();
            double h = getHmedia();
            double V = S * h;
            return (V);
        }

        /// <summary>
        /// Ottiene le altezze dai valori sul DataRow dell'oggetto
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public double[] loadHeights(double defaultValue)
        {
            if (heights != null)
            {
                // Once built, the cached array is returned even if the outline later gains or
                // loses vertices.
                return heights;
            }
            if (coords == null)
            {
                coords = loadCoords(0);
            }
            if (coords == null)
            {
                // When there is still no outline, the result is null, and getHmedia then returns
                // 0.
                return heights;
            }
            int len = coords.Length;
            heights = new double[len];
            for (int i = 1; i <= len; i++)
            {
                heights[i - 1] = defaultValue;
            }
            string ls = getVarS("Altezze");
            if (ls == null)
            {
                return (heights);
            }
            // An empty string or "0" means no heights are stored, and every vertex keeps the
            // default.
            if (ls.Equals("") || ls.Equals("0"))
            {
                return (heights);
            }
            string[] ls2 = ls.Split(new[] { ';' });
            // A count that differs from the number of vertices discards the whole stored list and
            // keeps the defaults. Example: "270;250" on a four-vertex room gives four default
            // heights.
            if (ls2.Length != len)
            {
                return heights;
            }
            for (int i = 1; i <= len; i++)
            {
                // Values are parsed with the current culture, and saveHeights writes them with the
                // current culture as well. Both must run under the same culture settings, or the
                // values will not round-trip.
                heights[i - 1] = Convert.ToDouble(ls2[i - 1]);
            }
            return heights;
        }

        /// <summary>
        /// Salva le altezze nell'oggetto
        /// </summary>
        /// <param name="heights"></param>
        public void saveHeights(double[] heights)
        {
            if (heights == null)
            {
                return;
            }
            // Without a data row, nothing is stored and the cached heights stay unchanged.
            if (row == null)
            {
                return;
            }
            string s = "";
            for (int i = 1; i <= heights.Length; i++)
            {
                if (i > 1)
                {
                    s += ";";
                }
                // Example: [270, 250.5] is stored as "270;250.5", with the culture's decimal
                // separator.
                s += heights[i - 1].ToString();
            }
            setVar("Altezze", s);
            this.heights = heights;
        }
        /// <summary>
        /// Crea localmente un oggetto di dato tipo dotato di punto
        /// </summary>
        /// <param name="ot_type">Tipo oggetto</param>
        /// <param name="pt">Point3D</param>
        /// <param name="rotZ">Rotazione Z</param>
        /// <returns>L'oggetto creato</returns>
        public csiElement addElemento(int ot_type, point3D pt, double rotZ)
        {
            csiElement obj = (csiElement)component.getObject(ot_type, 0);
            // The data row must exist before setDefault and setVar, because both write into it.
            // The object is added to the component only after it is fully set up.
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("Vano", Nome);
            obj.X = pt.x;
            obj.Y = pt.y;
            obj.setRotZ(rotZ);
            component.addNewObject(obj);
            return (obj);
        }

        /// <summary>
        /// Crea un nuovo vano da una struttura di punti
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="Piano">Piano di proprietà</param>
        /// <param name="coords">Struttura di punti</param>
        /// <returns></returns>
        public static csiVano add(csiComponent component, string Piano, point3D[] coords)
        {
            csiVano vano = (csiVano)component.getObject((int)ObjectTypes.Vano, 0);
            vano.createDataRow();
            vano.setDefault();
            // This overrides the name that setDefault has just assigned, with a freshly generated
            // one.
            vano.Nome = component.getNextName((int)ObjectTypes.Vano, "");
            vano.Piano = Piano;
            vano.saveCoords(0, coords);
            component.addNewObject(vano);
            return (vano);
        }

        /// <summary>
        /// Crea un nuovo vano da una struttura di punti con parametri aggiuntivi definibili
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="Piano">Piano di proprietà</param>
        /// <param name="coords">Struttura di punti</param>
        /// <returns></returns>
        public static csiVano add(csiComponent component, string Nome, string Piano, point3D[] coords, string Tipo, string Tipologia, string UI)
        {
            csiVano vano = (csiVano)component.getObject((int)ObjectTypes.Vano, 0);
            vano.createDataRow();
            vano.setDefault();
            // An empty Nome or Piano keeps the value that setDefault produced.
            if (!Nome.Equals(""))
            {
                vano.Nome = Nome;
            }
            if (!Piano.Equals(""))
            {
                vano.Piano = Piano;
            }
            // This assignment goes through the setter, so OnChangeTipo may also set Stile and
            // Utilizzazione.
            vano.Tipo = Tipo;
            vano.setVar("Tipologia", Tipologia);
            vano.Unita = UI;
            vano.saveCoords(0, coords);
            csiObject ui = component.getObject((int)ObjectTypes.UnitaImmobiliare, "Nome", UI);
            // The building is taken from the unit only when that unit exists. Otherwise the
            // building value from setDefault is kept.
            if (ui != null)
            {
                vano.Edificio = ui.getVarS("Edificio");
            }
            component.addNewObject(vano);
            return (vano);
        }

        #region Variabili della classe

        /// <summary>
        /// Metodo standard per creare l'oggetto complesso geometrico e proporlo alla rappresentazione 2D/3D
        /// </summary> 
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }

        /// <summary>
        /// <para>kind:column,lang:cs,decl:public,weight:200;</para>
        /// Evento definibile da oggetto generico, prima di creazione con possibilità di modifica
        /// </summary> 
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req != null && req.ac != null && req.ac.csiObj != null && !req.query.Equals(""))
            {
                if (req.query.Equals("Crea Camera") ||
                req.query.Equals("Crea Cucina") ||
                req.query.Equals("Crea Soggiorno") ||
                req.query.Equals("Crea Bagno") ||
                req.query.Equals("Crea Balcone") ||
                req.query.Equals("Crea Disimpegno") ||
                req.query.Equals("Crea Corridoio"))
                {
                    // Skips the five-character "Crea " prefix. Example: "Crea Bagno" gives
                    // "Bagno", which is written to Tipo, Tipologia, Stile and Utilizzazione
                    // without running OnChangeTipo.
                    string tipo = req.query.Substring(5);
                    req.ac.csiObj.setVar("Tipo", tipo);
                    req.ac.csiObj.setVar("Tipologia", tipo);
                    req.ac.csiObj.setVar("Stile", tipo);
                    req.ac.csiObj.setVar("Utilizzazione", tipo);
                }
            }
        }

        /// <summary>
        /// <para>kind:column,lang:cs,decl:public,weight:200;</para>
        /// Evento definibile da oggetto generico, dopo creazione
        /// </summary> 
        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // The surface and mean height are recomputed from the new geometry, overwriting any
            // manual values. calc ignores the value passed in for these two names.
            SupVano = calc(this, "SupVano", SupVano);
            Hmedia = calc(this, "Hmedia", Hmedia);
        }

        /// <summary>
        /// <para>kind:column,lang:cs,decl:public,weight:200;</para>
        /// Evento per area virtuale
        /// </summary> 
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject obge = (csiObject)mode.view.getObjectDraw();
            if (obge != null && obge.csiType() == (int)ObjectTypes.Piano)
            {
                // When the room is drawn on a floor view, it takes that floor's name and building.
                setVar("Piano", obge.getVarS("Nome"));
                setVar("Edificio", obge.getVarS("Edificio"));
            }
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        /// <summary>
        /// Metodo per rimuovere eventuali link in view
        /// </summary> 
        /// <returns></returns>
        public override void removeFromDraw(IEdsDrawView cadview)
        {
            base.removeFromDraw(cadview);
        }

        /// <summary>
        /// Restituisce true se gli oggetti lo abilitano
        /// </summary>
        /// <returns></returns>
        public override bool canSaveExternalData(int mode)
        {
            return (true);
        }

        /// <summary>
        /// Se gli oggetti lo abilitano restituisce il filtro dei file da esportare: Descrizione|*.estensione
        /// </summary>
        /// <param name="mode">Modo</param>
        /// <returns></returns>
        public override string getFilterExportData(int mode)
        {
            return ("Vani|*.csv;*.dat;*.txt");
        }

        /// <summary>
        /// Metodo per salvare dati selezionati all'esterno del componente
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override bool saveExternalData(string filename, string filter)
        {
            string sep = ";";
            // The file is written with the StreamWriter defaults, which means UTF-8 and
            // overwriting any existing file. Every room of the component is exported, not only
            // this one, in the same format whatever the filter.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
            sw.WriteLine("#Nome;Tipo;UI;Piano");
            csiObject[] objs = component.getObjects((int)ObjectTypes.Vano);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiVano vano = (csiVano)objs[i - 1];
                    sw.WriteLine(vano.Nome + sep + vano.Tipo + sep + vano.Unita + sep + vano.Piano);
                }
            }
            sw.Close();
            return (true);
        }

        /// <summary>
        /// Aggiorna superfici virtuali
        /// </summary>
        public void updateSuperficiVirtuali()
        {
            csiCalcoloTabMil calcolo = (csiCalcoloTabMil)component.getObject((int)ObjectTypes.CalcoloTabMil, 1);
            // Nothing happens when the component has no apportionment calculation object at index
            // 1.
            if (!Equals(calcolo, null))
            {
                csiObject[] vs = component.getObjects(csiType());
                if (!Equals(vs, null))
                {
                    foreach (csiVano v in vs)
                    {
                        calcolo.calcCoeffVano(v);
                        // This runs after calcCoeffVano, so the product uses whatever coefficients
                        // that call has just set.
                        v.setVar("SupVirtuale", v.SupVano * v.CoeffGlobale);
                    }
                }
            }
        }

        /// <summary>
        /// Ottiene la tipologia prototipo in base al tipo
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        private csiTipologia getTipologia(string tipo)
        {
            return component.getTipologia(tipo, true);
        }

        /// <summary>
        /// Ottiene l'altezza default rispetto al tipo
        /// </summary>
        /// <returns></returns>
        public double getHDefault()
        {
            // This value is used only when the room's floor is not found. Loggia, Balcone and
            // Portico override even the floor height.
            double H = 270;
            if (!Equals(getObjPiano(), null))
            {
                H = getObjPiano().h;
            }
            if (Tipo.Equals("Loggia") || Tipo.Equals("Balcone"))
            {
                H = 1;
            }
            else if (Tipo.Equals("Portico"))
            {
                H = 0.3;
            }
            return H;
        }

        /// <summary>
        /// Restituisce un oggetto di classe piano di proprietà
        /// </summary>
        /// <returns></returns>
        public csiPiano getObjPiano()
        {
            return ((csiPiano)component.getObject((int)ObjectTypes.Piano, "Nome", Piano));
        }

        /// <summary>
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>
        /// Ricopio figli da altro oggetto uguale
        /// </summary> 
        public override void copyChildrenFrom(csiObject csiObj)
        {
            csiVano vs = (csiVano)csiObj;
            // The link and key shapes here match the ones that onRemoving uses for the same child
            // types.
            component.copyParentObjects(this, (int)ObjectTypes.Posizione, vs.getLink());
            //Figli ove compare la chiave Parent.Nome come chiave esterna
            component.copyChildrenObjects(this, (int)ObjectTypes.Fornitura, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Basetta, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Camino, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Condutture, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.ImpiantoML, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Scarico, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Radiatore, "Vano", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Sanitario, "TipoPos", "Vano", "NomePos", vs.Nome);
            component.copyChildrenObjects(this, (int)ObjectTypes.Dispositivo, "TipoPos", "Vano", "NomePos", vs.Nome);
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setBagno()
        {
            Tipo = "Bagno";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setCucina()
        {
            Tipo = "Cucina";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setCamera()
        {
            Tipo = "Camera";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setSoggiorno()
        {
            Tipo = "Soggiorno";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setBalcone()
        {
            Tipo = "Balcone";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setDisimpegno()
        {
            Tipo = "Disimpegno";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setRipostiglio()
        {
            Tipo = "Ripostiglio";
        }

        /// <summary>
        /// Metodo per effettuare operazioni specifiche sull'oggetto per settare tipologie statiche
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>        
        /// </summary>
        public void setIngresso()
        {
            Tipo = "Ingresso";
        }

        /// <summary>
        /// Restituisce l'unità immobiliare
        /// </summary>
        /// <returns></returns>
        public csiUnitaImmobiliare getUnitaImmobiliare()
        {
            return ((csiUnitaImmobiliare)component.getObject((int)ObjectTypes.UnitaImmobiliare, "Nome", Unita));
        }

        /// <summary>
        /// Calcola la posizione dello un vano adiacente
        /// </summary>
        /// <param name="v_adiac"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public double calcXApe(csiVano v_adiac, double X, double dmax)
        {
            double curr_prog = -1000;
            coords = null;
            point3D[] ct_points = null;
            point3D ctp = null;
            if (!Equals(ctp, null))
            {
                ctp.x = ctp.x + v_adiac.getX(0);
                ctp.y = ctp.y + v_adiac.getY(0);
                retta ctd = geometry.getLatoPoly(ct_points, ctp, 1d);
                if (!Equals(ctd, null))
                {
                    retta perp = retta.createPerp(ctp, ctd);
                    point3D[] list = geometry.intersecaPoly(coords, perp);
                    if (!Equals(list, null) && list.Length != 0)
                    {
                        point3D pf = list[0];
                        double d = geometry.calcDist(list[0], ctp);
                        for (int i = 2; i <= list.Length; i++)
                        {
                            double d2 = geometry.calcDist(list[i - 1], ctp);
                            if (d2 < d)
                            {
                                d = d2;
                                pf = list[i - 1];
                            }
                        }
                        if (d <= dmax)
                        {
                            curr_prog = csiRappresentazioneMultiLinea.getProgByPoint(this, null, pf.x, pf.y, true);
                        }
                    }
                }
            }
            return (curr_prog);
        }

        /// <summary>
        /// Restituisce il point convertito sul valore delle coordinate per il vano
        /// </summary>
        /// <param name="mode">Misure attive</param>
        /// <param name="x">Progressiva in X</param>
        /// <param name="y">Progressiva in Y</param>
        /// <returns></returns>
        public point3D getCoordVano(csiDrawMode mode, double x, double y)
        {
            // Outside draw modes 0 and 2, and when no intersection is found, the input point is
            // returned unchanged.
            point3D sp = new point3D(x, y);
            if (mode.drawmode == 0)
            {
                coords = loadCoords(mode.drawmode);
                if (geometry.isAntiorario(coords))
                {
                    coords = loadCoords(mode.drawmode);
                }

                List<point3D> ips = new List<point3D>();
                point3D[] ips1 = null;
                point3D[] ips2 = null;
                point3D p = new point3D(x, y);
                point3D p2 = new point3D(x, y);
                // A horizontal line and a vertical line are cast through the point. The nearest
                // crossing with the outline is the wall that the point is measured from.
                retta rt = new retta(x - 1, y, x + 1, y, false);
                retta rt2 = new retta(x, y - 1, x, y + 1, false);
                ips1 = geometry.intersecaPoly(coords, rt);
                if (!Equals(ips1, null))
                {
                    foreach (point3D ip in ips1) ips.Add(ip);
                }
                ips2 = geometry.intersecaPoly(coords, rt2);
                if (!Equals(ips2, null))
                {
                    foreach (point3D ip in ips2) ips.Add(ip);
                }
                if (ips.Count > 0)
                {
                    int nearest = 1;
                    double d = geometry.calcDist(ips[0], p);
                    for (int j = 2; j <= ips.Count; j++)
                    {
                        double d2 = geometry.calcDist(ips[j - 1], p);
                        if (d2 < d)
                        {
                            d = d2;
                            nearest = j;
                        }
                    }
                    p2 = ips[nearest - 1];
                    double curr_prog = csiRappresentazioneMultiLinea.getProgByPoint(this, mode, p2.x, p2.y, false);
                    // The result is the progressive of the nearest crossing along the outline, and
                    // its distance from the point. Example: in the rectangle
                    // (0,0),(400,0),(400,300),(0,300), the point (100,50) is nearest to (100,0),
                    // at a distance of 50.
                    sp.x = curr_prog;
                    sp.y = d;
                }
            }
            else if (mode.drawmode == 2)
            {
                // In draw mode 2 the input y becomes the height z, and y is set to 0.
                sp.x = x;
                sp.y = 0;
                sp.z = y;
            }
            return sp;
        }

        /// <summary>
        /// Restituisce l'elenco delle coordinate per comporre le pareti
        /// </summary>
        /// <returns></returns>
        public point2D[] getCoordPareti()
        {
            double progr = 0d;
            coords = loadCoords(0);

            List<point2D> coord2ds = new List<point2D>();
            // The outline is unfolded into a strip. Each point holds the cumulative length at the
            // end of an edge and the value of Hmedia. Example: edges of 400, 300 and 400 give x =
            // 400, 700 and 1100. Only consecutive vertices are used, so no segment runs from the
            // last vertex back to the first.
            for (int i = 2; i <= coords.Length; i++)
            {
                double leng = geometry.calcDist(coords[i - 2], coords[i - 1]);
                coord2ds.Add(new point2D(progr + leng, Hmedia));
                progr += leng;
            }
            return (coord2ds.ToArray());
        }

        /// <summary>
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>
        /// Metodo per reperire l'oggetto rappresentazione 2d derivante da tipologia
        /// </summary> 
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return (csiRappresentazioneArea.getShape2D(this, mode, rif));
        }

        /// <summary>
        /// <para>kind:generic,lang:cs,decl:public,weight:200;</para>
        /// Metodo per reperire l'oggetto rappresentazione 3d derivante da tipologia
        /// </summary> 
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return (csiRappresentazioneVolume.getShape3D(this, mode, rif));
        }
        /// <summary>
        /// Metodo standard per disegnare l'oggetto complesso geometrico dentro AutoCAD
        /// </summary> 
        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato) return;
            // In wall mode, a room is not drawn when the object being drawn is a floor.
            if (component.getDrawObject(mode.view).csiType() == (int)ObjectTypes.Piano && mode.drawmode == 2)
            {
                return;
            }
            // This is a substring test. A filter that lists several unit names shows each of them,
            // and also any unit whose name occurs inside the filter text.
            if (!VisualizzaUnità.Equals("") && !VisualizzaUnità.Contains(Unita)) return;

            checkInit();
            
            // Measures, openings and references are added only when the view is showing a room.
            bDrawAsSame = component.getDrawObject(mode.view).csiType() == csiType();
            if (mode.viewObjectOptions != null && mode.viewObjectOptions.GetType() == typeof(ViewOption))
            {
                ViewOption opt = (ViewOption)mode.viewObjectOptions;
                if (opt != null)
                {
                    // The view option is copied into a static flag, so it applies to every room
                    // drawn afterwards.
                    bVisualizzaDispositiviCassetta = opt.VisualizzaDispositiviCassetta;
                }
            }
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string bak = mode.view.changeLayer(getLayerName(mode));
            if (mode.bShowContainer)
            {
                if (mode.bOnlyModified)
                {
                    if (UpdateDraw)
                    {
                        // In a modified-only redraw, the old graphic link is removed first, so
                        // that the room is not drawn twice.
                        mode.view.removeLink(csiType(), ID);
                        drawContainer(mode);
                    }
                }
                else
                {
                    drawContainer(mode);
                }
            }
            if (mode.bShowChildreen)
            {
                drawChildreen(mode);
            }
            // This restores the layer that was active before the room was drawn.
            mode.view.changeLayer(bak);
        }

        /// <summary>
        /// Disegna il container
        /// </summary>
        /// <param name="mode">Misure attive</param>
        public void drawContainer(csiDrawMode mode)
        {
            csiObject obge = component.getDrawObject(mode.view);
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(obge, mode);
                csiShape2D sv2d = getShape2D(mode, rif);
                if (!Equals(sv2d, null))
                {
                    sv2d.draw(mode.cadView());
                }
                if (bDrawAsSame)
                {
                    drawMisurePianta(mode);
                    drawAperturePianta(mode);
                    component.drawReferences(mode, getLink());
                }
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo rif = getRif(obge, mode);
                csiShape3D sv3d = getShape3D(mode, rif);
                if (sv3d != null)
                {
                    sv3d.drawSolid(mode.cadView());
                }
            }
            else if (mode.drawmode == 3)
            {
                drawPareti(mode);
            }
        }

        /// <summary>
        /// Disegna i figli
        /// </summary>
        /// <param name="mode">Misure attive</param>
        public void drawChildreen(csiDrawMode mode)
        {
            string link = getLink();
            List<csiObjectAccess> vs = component.getAccessObject(csiType());
            if (vs != null)
            {
                for (int i = 1; i <= vs.Count; i++)
                {
                    csiObjectAccess ac = vs[i - 1];
                    // In plan (mode 0) a child type needs bDrawShow, and in 3D (mode 1) it needs
                    // bDraw3DShow. Other modes draw every type.
                    if (ac.bDrawShow || mode.drawmode != 0)
                    {
                        if (ac.bDraw3DShow || mode.drawmode != 1)
                        {
                            if (component.getObject(ac.ot_type) != null)
                            {
                                // These flags are written into the shared mode object for each
                                // child type. They keep the last values after the method returns.
                                mode.bShowChildreen = ac.bShowChildreen;
                                mode.bShowContainer = ac.bShowContainer;
                                csiDataRow[] files = component.getCsiDataRows(ac.ot_type, "Link", link);
                                if (files != null && files.Length > 0)
                                {
                                    foreach (csiDataRow f in files)
                                    {
                                        csiObject file = component.getObject(ac.ot_type, "ID", f.getI("ID").ToString(), false);
                                        if (file != null)
                                        {
                                            file.draw(mode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disegna le aperture del vano
        /// </summary>
        /// <param name="mode">Misure attive</param>
        public void drawAperturePianta(csiDrawMode mode)
        {
            csiObject[] aps = component.getObjects((int)ObjectTypes.AperturaVano, "Piano", Piano);
            if (aps != null && aps.Length > 0)
            {
                point2D[] points = point2D.getList2D(loadCoords(0), 1d, 1d);
                foreach (csiAperturaVano ap in aps)
                {
                    // An opening of the same floor is drawn with this room only when its insertion
                    // point lies inside the room outline.
                    if (geometry.isPointInArea(points, ap.X, ap.Y))
                    {
                        ap.draw(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Disegna le misure
        /// </summary>
        /// <param name="mode">Misure attive</param>
        public void drawMisurePianta(csiDrawMode mode)
        {
        }

        /// <summary>
        /// Disegna le pareti del vano
        /// </summary>
        /// <param name="mode">Misure attive</param>
        public void drawPareti(csiDrawMode mode)
        {
            csiColor col = csiColor.foreground;
            getHDefault();

            csiObject[] objs = null;
            mode.cadView().setColor(col);
            mode.cadView().setMisure(1, 0);
            mode.cadView().setTextHeight(10);
            point2D[] points = getCoordPareti();
            if (points != null)
            {
                for (int i = 2; i <= points.Length; i++)
                {
                    point2D p = points[i - 2];
                    double dist = Math.Abs(points[i - 1].x - p.x);
                    // Each rectangle starts at the previous cumulative length, and its width is
                    // the difference. Example: 400 to 700 gives a wall 300 wide and Hmedia high.
                    mode.cadView().setTooltip("Parete " + (i - 1) + " L=" + dist.ToString("0.##"));
                    mode.cadView().addRectangle(csiColor.blue, "VUOTO", p.x, 0d, dist, Hmedia, 0d);
                }
            }

            //Disegno le cassette
            objs = component.getObjects((int)ObjectTypes.Cassetta, "Piano", Piano);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    // Boxes are looked up by floor, and this room is passed to them as the parent
                    // through the mode.
                    mode.parent = this;
                    o.draw(mode);
                }
            }
        }

        /// <summary>
        /// Restitusice true se il commanda in input è abilitato
        /// </summary>
        /// <param name="title">Titolo del comando</param>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            csiObject obge = component.getDrawObject(mode.view);
            // In a model view, the only command enabled is "Definisci perimetro".
            if (obge != null && obge.csiType() == (int)ObjectTypes.Modello && !title.Equals("Definisci perimetro"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Completo le istruzioni per le azioni comandi da contestuale, ogni oggetto deve ereditare per definire azioni su liste
        /// </summary>
        /// <param name="ac"></param>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (getExt().Equals("condo"))
                    {
                        // The column lists are separated by semicolons. Mode 0 is the default
                        // list, and mode 1 is the "Coefficienti" command added in getCommands.
                        ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano;CoeffGlobale;SupVirtuale";
                    }
                    else
                    {
                        ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano";
                    }
                }
                else if (ac.mode == 1)
                {
                    if (getExt().Equals("condo"))
                    {
                        ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano;Orientamento;Prospetto;Luminosità;CoeffGlobale";
                    }
                    else
                    {
                        ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano";
                    }
                }
            }
            return (ac);
        }

        /// <summary>
        /// Ottiene l'elenco dei comandi possibili per la classe
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            csiActionCommand ac = null;
            String cmp = component.getModelExt();
            if (list.TryGetValue("Disegna", out ac))
            {
                ac.bDataListView = true;
            }
            // The 3D drawing command is added when the extension contains "edi".
            if (ExtStrings.existsString(getExt(), "edi"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.drawmode = 1;
                ac.title = "Disegna 3D";
                ac.bDataListView = true;
                ac.icon = 413;
                ac.bCADView = true;
                list.Add(ac.title, ac);
            }
            if (cmp.Contains("condo"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.mode = 1;
                ac.title = "Coefficienti";
                ac.icon = 264;
                ac.bDataListView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                list.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            // Command numbers depend on how many commands are already in the list. ExecuteAction
            // maps action numbers back through a rebuilt list, so the order of additions here must
            // stay the same.
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1055;
            ac.title = "Aggiorna superfici da grafica";
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            list.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1055;
            ac.title = "Aggiorna superfici virtuali";
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            list.Add(ac.title, ac);
            csiRappresentazioneArea.getCommands(this, list);
            ac = new csiActionCommand(component, this);
            // This command has a fixed number 17. Its action number is taken from the list count
            // at this point.
            ac.cmd = 17;
            ac.cmd_cad = 8;
            ac.icon = 1012;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Modifica geometria";
            ac.action = list.Count + 1;
            ac.bCADView = true;
            ac.bDataTreeView = false;
            list.Add(ac.title, ac);
            return list;
        }
        /// <summary>
        /// Esegue l'azione del contestuale
        /// </summary>
        /// <param name="sender">Icomponent richiedente o che ha attivato il comando del contestuale: se è un IEdsDrawView o IEdsDataView provvede ad aggiornarsi nel caso di azioni specifiche</param>
        /// <param name="action">Azione indicata dall'action command</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 recalculates the item named by param3 before the base action runs.
            if (action == 99)
            {
                recalc(param3);
                base.ExecuteAction(sender, action, param1, param2, param3);
                return (true);
            }
            string key = component.getCommandKey(getCommands(), action);
            // Keys handled by the area representation take precedence over the ones below.
            if (csiRappresentazioneArea.ExecuteAction(this, key, sender, param1, param2, param3))
            {
                return (true);
            }
            else if (key.Contains("Unità"))
            {
                csiUnitaImmobiliare ui = getUnitaImmobiliare();
                if (!Equals(ui, null))
                {
                    csiActionCommand.ShowDataEdit(component, this, ui.csiType(), ui.ID);
                }
                return (true);
            }
            else if (key.Equals("Esporta vano"))
            {
                csiActionCommand.SaveFileDialog(component, this, "Nome del file da salvare", "File vano|*.vano");
                return (true);
            }
            else if (key.StartsWith("Aggiorna superfici da grafica"))
            {
                csiObject[] arr = component.getObjects(csiType());
                if (arr != null)
                {
                    foreach (csiObject ar in arr)
                    {
                        csiVano v = ar as csiVano;
                        // The surface of every room is recomputed from its outline. The volume is
                        // then read only so that its getter stores the new value.
                        v.SupVano = csiRappresentazioneArea.getSuperficie(v.loadCoords(0), 0.01);
                        double d = v.VolumeVano;
                    }
                }
                return (true);
            }
            else if (key.StartsWith("Aggiorna superfici virtuali"))
            {
                if (getExt().Equals("condo"))
                {
                    updateSuperficiVirtuali();
                }
                return (true);
            }
            else if (key.StartsWith("Azzera quote vani"))
            {
                csiObject[] arr = component.getObjects(csiType());
                if (arr != null)
                {
                    foreach (csiObject ar in arr)
                    {
                        csiVano v = ar as csiVano;
                        point3D[] points = v.loadCoords(0);
                        foreach (point3D p in points)
                        {
                            // The loaded points are changed in place, so they must be saved back
                            // for the change to last.
                            p.z = 0;
                        }
                        v.saveCoords(0, points);
                    }
                }
                return (true);
            }
            else if (key.Contains("porta"))
            {
                csiAperturaVano.add(component, this, "porta", 0, 0, "Porta80");
                return true;
            }
            else if (key.Contains("finestra"))
            {
                csiAperturaVano.add(component, this, "finestra", 0, 0, "Finestra140x80");
                return (true);
            }
            else if (key.Equals("Modifica geometria"))
            {
                point3D[] pts = point3D.makeArray(param3);
                // At least three points are needed to form an area. The geometry is replaced only
                // after the user confirms.
                if (pts != null && pts.Length >= 3)
                {
                    if (csiActionCommand.ShowQueryYesNo(component, this, "Sostituisco la geometria?"))
                    {
                        saveCoords(0, pts);
                    }
                }
                return (true);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Metodo per aggiornare valori grafici e non di un oggetto
        /// <para>kind:generic,lang:cs,decl:public,weight:100;</para>        
        /// </summary>
        /// <param name="name">Nome trigger</param>
        /// <returns>true se effettua un aggiornamento dello stesso tipo di oggetto</returns>
        public override bool recalc(string name)
        {
            // Under condo, the stored virtual surface and volume are refreshed with the same rules
            // as the SupVirtuale and VolumeVano getters. Under stima, the coefficient comes from
            // Utilizzazione. The method always returns false.
            if (getExt().Equals("condo"))
            {
                csiCalcoloTabMil calcolo = (csiCalcoloTabMil)component.getObject((int)ObjectTypes.CalcoloTabMil, 1);
                if (!Equals(calcolo, null))
                {
                    calcolo.calcCoeffVano(this);
                    setVar("SupVirtuale", SupVano * CoeffGlobale);
                    double v = 0;
                    if (!Tipo.Equals("Balcone") && !Tipo.Equals("Loggia"))
                    {
                        v = SupVano * Hmedia;
                    }
                    setVar("VolumeVano", v);
                }
            }
            if (getExt().Equals("stima"))
            {
                CoeffUtilizzazione = csiCoefficienteVanoStiImm.getCoeff(component, Utilizzazione);
            }
            return false;
        }

        /// <summary>
        /// Re-implementata per calcolare valori sui vani
        /// </summary>
        /// <param name="sender">Oggetto chiamante</param>
        /// <param name="varname">Nome proprietà</param>
        /// <param name="value">Valore proprietà</param>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("SupVano"))
            {
                // Only SupVano and Hmedia are computed here. Every other name returns the value
                // passed in.
                return (csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
            }
            else if (varname.Equals("Hmedia"))
            {
                return (getHmedia());
            }
            return (value);
        }
        #endregion

        #region ICsiPolyline Membri di

        /// <summary>
        /// Esegue l'attivazione del punto per l'editazione sulla grafica
        /// </summary>
        /// <param name="index"></param>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        public point3D getVertex(int index) { return csiRappresentazioneArea.getVertex(this, index); }
        public void removeVertex(int index) { csiRappresentazioneArea.removeVertex(this, index); }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return ""; }
        public double getLunghezza(bool b3D) { return csiRappresentazioneMultiLinea.getLunghezza(this, b3D); }
        #endregion
    }
}
