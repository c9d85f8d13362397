/*
 * Holds the single valuation-project record and runs its three estimation methods over the units,
 * buildings and rooms stored in the component. Property getters and setters read and write named
 * variables through the csiObject base, and their attributes drive a property grid whose closed
 * dropdowns come from the static _Listof arrays through the nested converter. init refreshes those
 * shared lists from the coefficient tables. ExecuteAction then dispatches the titles built by
 * getCommands to calculate, calculatePrezzi or the yearly-flow editor. calculate picks the method
 * from Metodo and stores the outcome in Valore and Calcolato, which recalc clears when inputs
 * change and printDocument checks before building reports from templates.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Design;
using System.IO;

using System.ComponentModel;


namespace selbeZa
{
    public class csiProgettoStiImm : csiObject
    {
        /// <summary>
        /// Starts null and is filled by init from the component's data. Because the field is
        /// static, every instance and the converter share whichever copy was filled last.
        /// </summary>
        public static string[] _ListofAnagrafica = null;
        public static string[] _ListofUnita = null;
        /// <summary>
        /// The order is significant: calculate tests Metodo against indexes 0, 1 and 2 to pick the
        /// method, and the Metodo getter falls back to index 0.
        /// </summary>
        public static string[] _ListofMetodo = { "Stima per punti di merito", "Market Comparison Approach (MCA)", "Stima per capitalizzazione del reddito" };
        public static string[] _ListofDestinazione = { "Abitazione", "Ufficio", "Commerciale" };
        public static string[] _ListofTipologiaImm = { "Nuovo", "Usato", "Ristrutturato" };
        public static string[] _ListofTipologiaEdil = { "Condominio", "Villa" };
        public static string[] _ListofDimensione = { "Piccola", "Media", "Grande" };
        public static string[] _ListofFaseMercato = { "Espansione", "Contrazione", "Recessione", "Recupero" };

        /// <summary>
        /// Gives selected string properties of this class a closed dropdown. Both Supported and
        /// Exclusive return true, so the grid offers the returned values and refuses text outside
        /// them.
        /// </summary>
        class objStringConverter : StringConverter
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
                // The match uses the owning type's simple name and the property name exactly as
                // written, so renaming the class or a property drops its list without any error.
                // Names not listed here fall through to null.
                if (context.PropertyDescriptor.ComponentType.Name == "csiProgettoStiImm")
                {
                    if (context.PropertyDescriptor.Name == "UnitàImmobiliare")
                    {
                        // Hands the grid the array that init last filled from the Nome field of
                        // the type 406 records.
                        return new TypeConverter.StandardValuesCollection(csiProgettoStiImm._ListofUnita);
                    }
                    if (context.PropertyDescriptor.Name == "Metodo")
                    {
                        return new TypeConverter.StandardValuesCollection(csiProgettoStiImm._ListofMetodo);
                    }
                    if (context.PropertyDescriptor.Name == "FaseMercato")
                    {
                        return new TypeConverter.StandardValuesCollection(csiProgettoStiImm._ListofFaseMercato);
                    }
                    if (context.PropertyDescriptor.Name == "Destinazione")
                    {
                        return new TypeConverter.StandardValuesCollection(csiProgettoStiImm._ListofDestinazione);
                    }
                    // Committente and Valutatore both draw on the same shared _ListofAnagrafica
                    // array.
                    if (context.PropertyDescriptor.Name == "Committente")
                    {
                        return new TypeConverter.StandardValuesCollection(csiProgettoStiImm._ListofAnagrafica);
                    }
                    if (context.PropertyDescriptor.Name == "Valutatore")
                    {
                        return new TypeConverter.StandardValuesCollection(csiProgettoStiImm._ListofAnagrafica);
                    }
                }
                return null;

            }
        };

        /// <summary>
        /// Both are set in init from record 1 of their types. The constructor that takes only a
        /// component skips init and leaves them null.
        /// </summary>
        private csiTerritorio territorio;
        private csiEdificio edificio;

        /// <summary>
        /// The letter prefixes control the order of the categories, because the property grid sorts
        /// category names alphabetically.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catAnagrafica = "B) Anagrafica";
        const string catMercato = "M) Mercato";
        const string catStatistiche = "S) Statistiche";
        const string catMCA = "T) MCA";

        [Description("Data della stima"), CategoryAttribute(catGenerale)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        /// <summary>
        /// printDocument and the print methods look up the unit whose Nome equals this text. Case 1
        /// of printDocument treats both an empty value and "(non assegnato)" as no unit selected.
        /// </summary>
        [DisplayName("Unità immobiliare da stimare"), Description("Unità immobiliare da sottoporre a stima"), CategoryAttribute(catGenerale), TypeConverter(typeof(objStringConverter)), RefKey(2, "UnitaImmobiliare.Nome")]
        public string UnitàImmobiliare
        {
            get { return getCheckString("UnitàImmobiliare", "(non assegnato)"); }
            set { setVar("UnitàImmobiliare", value); }
        }
        /// <summary>
        /// Changing Metodo changes the output of getHideProperties and getCommands, and it makes
        /// recalc reset Valore and Calcolato.
        /// </summary>
        [Description("Metodo di stima"), CategoryAttribute(catGenerale), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Metodo
        {
            get { return getCheckString("Metodo", _ListofMetodo[0]); }
            set { setVar("Metodo", value); }
        }
        /// <summary>
        /// A value of 0 makes calculateIncomeApproach use Rn / saggio_r. A positive value makes it
        /// discount the yearly rows instead, and preparaFlussi keeps exactly this many of those
        /// rows.
        /// </summary>
        [Description("Durata dell'investimento [anni] (0=infinito)"), CategoryAttribute(catGenerale)]
        public int Durata
        {
            get { return getVarI("Durata"); }
            set { setVar("Durata", value); }
        }
        /// <summary>
        /// Read only on the Durata == 0 path of the income method and of printDocument. recalc
        /// zeroes it whenever Durata is set above zero.
        /// </summary>
        [DisplayName("Reddito netto"), Description("Reddito netto annuo [euro]"), CategoryAttribute(catGenerale), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rn
        {
            get { return getVarD("Rn"); }
            set { setVar("Rn", value); }
        }
        /// <summary>
        /// Written by each calculate method and by nothing else in this class. recalc resets it to
        /// 0 when Durata, Rn or Metodo changes.
        /// </summary>
        [DisplayName("Valore di stima"), Description("Valore più probabile [euro]"), CategoryAttribute(catGenerale), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }
        [Description("Committente"), CategoryAttribute(catAnagrafica), Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), RefKey(2, "Anagrafica.Nominativo")]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }
        [Description("Valutatore"), CategoryAttribute(catAnagrafica), Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), RefKey(2, "Anagrafica.Nominativo")]
        public string Valutatore
        {
            get { return getVarS("Valutatore"); }
            set { setVar("Valutatore", value); }
        }

        /// <summary>
        /// The project-level unit price. calculatePrezzi multiplies it by each unit's CoeffTot to
        /// get that unit's own Pu.
        /// </summary>
        [DisplayName("Prezzo unitario"), Description("Prezzo unitario di vendita [euro/mq]"), CategoryAttribute(catMercato)]
        public double Pu
        {
            get { return getVarD("Pu"); }
            set { setVar("Pu", value); }
        }
        [DisplayName("Fase di mercato"), Description("Fase del mercato"), CategoryAttribute(catMercato), TypeConverter(typeof(objStringConverter)), RefKey(1, "Espansione;Contrazione;Recessione;Recupero")]
        public string FaseMercato
        {
            get { return getCheckString("FaseMercato", _ListofFaseMercato[0]); }
            set { setVar("FaseMercato", value); }
        }
        [Description("Destinazione"), CategoryAttribute(catMercato), TypeConverter(typeof(objStringConverter)), RefKey(1, "Abitazione;Ufficio;Commerciale")]
        public string Destinazione
        {
            get { return getCheckString("Destinazione", _ListofDestinazione[0]); }
            set { setVar("Destinazione", value); }
        }

        /// <summary>
        /// Must be above zero for calculateIncomeApproach. For example, with Durata 0, Rn 12000 and
        /// saggio_r 0.04, Valore becomes 300000.
        /// </summary>
        [DisplayName("Saggio di sconto"), Description("Saggio di sconto. Valore tipico 0.03-0.06"), CategoryAttribute(catMercato)]
        public double saggio_r
        {
            get { return getVarD("saggio_r"); }
            set { setVar("saggio_r", value); }
        }

        /// <summary>
        /// This and the next two counts have no stored variable; each read asks the component again
        /// for the current number of records.
        /// </summary>
        [DisplayName("Numero di piani"), Description("Numero di piani"), CategoryAttribute(catStatistiche)]
        public int NumPiani
        {
            get { return component.getDataCount(400); }
        }
        [DisplayName("Numero di unità immobiliari"), Description("Numero di unità immobiliari"), CategoryAttribute(catStatistiche)]
        public int NumUnita
        {
            get { return component.getDataCount(406); }
        }
        [DisplayName("Numero di vani"), Description("Numero di vani"), CategoryAttribute(catStatistiche)]
        public int NumVani
        {
            get { return component.getDataCount(407); }
        }
        [DisplayName("Prezzo di vendita"), Description("Prezzo totale di vendita [euro]"), CategoryAttribute(catStatistiche), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PV
        {
            // Returns element 1 of the array that getStatisticData gives for field PV over the
            // type 406 records. Which statistic sits at that position is decided inside
            // getStatisticData.
            get { return component.getStatisticData(406, "PV")[1]; }
        }
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie commerciale"), Description("Superficie commerciale totale"), CategoryAttribute(catStatistiche), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupComm
        {
            get { return component.getStatisticData(406, "SupComm")[1]; }
        }

        /// <summary>
        /// Read-only in the grid. calculateMCA stores it through setVar("Em", ...), together with
        /// EmonoP.
        /// </summary>
        [DisplayName("Errore % medio"), Description("Errore % medio deve essere<=3%"), CategoryAttribute(catMCA), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Em
        {
            get { return getVarD("Em"); }
        }
        [DisplayName("Errore % stima"), Description("Errore % stima monoparametrica"), CategoryAttribute(catMCA), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EmonoP
        {
            get { return getVarD("EmonoP"); }
        }
        /// <summary>
        /// Hidden from the grid. calculateMCA sets it to the number of comparables, and
        /// printDocument puts that number into the MCA template file name.
        /// </summary>
        [Browsable(false)]
        public int Nc
        {
            get { return getVarI("Nc"); }
        }
        /// <summary>
        /// calculate sets it to the result of the method it ran. recalc clears it, and
        /// printDocument asks for confirmation while it is false.
        /// </summary>
        [Browsable(false)]
        public bool Calcolato
        {
            get { return getVarB("Calcolato"); }
            set { setVar("Calcolato", value); }
        }

        /// <summary>
        /// Wraps index 0 without calling init, so the shared static lists and the territorio and
        /// edificio fields keep whatever values they already had.
        /// </summary>
        public csiProgettoStiImm(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init at once, which refreshes the shared lists and may create default coefficient
        /// rows.
        /// </summary>
        public csiProgettoStiImm(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller wrap an existing record and decide whether init should run.
        /// </summary>
        public csiProgettoStiImm(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            // Sets no defaults of its own. Metodo, FaseMercato and Destinazione get their
            // fallbacks from their getters instead.
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // The previous array is passed back in and the returned one replaces it. The last
            // argument is false for this list and true for the unit names.
            _ListofAnagrafica = component.fillStringList(_ListofAnagrafica, 100, "Nominativo", false);
            _ListofUnita = component.fillStringList(_ListofUnita, 406, "Nome", true);

            territorio = (csiTerritorio)component.getObject(113, 1);
            edificio = (csiEdificio)component.getObject(408, 1);

            // The coefficient setup runs only when the type 3051 table is empty. Each checkCoeff
            // call runs before setUICoeff, so the dropdowns are built from the rows those calls
            // leave. When the table already has rows, init does not refresh these lists at all.
            if (component.getDataCount(3051) == 0)
            {
                csiCoefficienteUnitaStiImm.checkCoeff(component);
                csiCoefficienteTerritorioStiImm.checkCoeff(component);
                csiCoefficienteEdificioStiImm.checkCoeff(component);
                csiCoefficienteVanoStiImm.checkCoeff(component);
                setUICoeff();
            }
        }

        /// <summary>
        /// Rebuilds every coefficient dropdown of units, buildings and rooms. Each list gets the
        /// Descrizione values of the rows whose Tipo equals the given enum name or literal. It
        /// covers what the static setUICoeff and setEDICoeff cover together.
        /// </summary>
        public void setUICoeff()
        {
            csiUnitaImmobiliare._ListofStato = component.fillStringList(csiUnitaImmobiliare._ListofStato, 3051, "Descrizione", "Tipo", eCsiStima.Stato.ToString(), true);
            csiUnitaImmobiliare._ListofFiniture = component.fillStringList(csiUnitaImmobiliare._ListofFiniture, 3051, "Descrizione", "Tipo", eCsiStima.Finiture.ToString(), true);
            csiUnitaImmobiliare._ListofDestinazione = component.fillStringList(csiUnitaImmobiliare._ListofDestinazione, 3051, "Descrizione", "Tipo", eCsiStima.Destinazione.ToString(), true);
            csiUnitaImmobiliare._ListofPosizionePiano = component.fillStringList(csiUnitaImmobiliare._ListofPosizionePiano, 3051, "Descrizione", "Tipo", eCsiStima.PosizionePiano.ToString(), true);
            csiUnitaImmobiliare._ListofEstensione = component.fillStringList(csiUnitaImmobiliare._ListofEstensione, 3051, "Descrizione", "Tipo", eCsiStima.Estensione.ToString(), true);
            csiUnitaImmobiliare._ListofOrientamento = component.fillStringList(csiUnitaImmobiliare._ListofOrientamento, 3051, "Descrizione", "Tipo", eCsiStima.Orientamento.ToString(), true);
            csiUnitaImmobiliare._ListofProspetto = component.fillStringList(csiUnitaImmobiliare._ListofProspetto, 3051, "Descrizione", "Tipo", eCsiStima.Prospetto.ToString(), true);
            // The Tipo key is eCsiStima.Altezza while the target list is _ListofAltezzaInterna.
            // calcCoeffUnita pairs the same "Altezza" key with the row's AltezzaInterna field, so
            // the two names must stay matched this way.
            csiUnitaImmobiliare._ListofAltezzaInterna = component.fillStringList(csiUnitaImmobiliare._ListofAltezzaInterna, 3051, "Descrizione", "Tipo", eCsiStima.Altezza.ToString(), true);
            // The enum member carries the accented spelling that calcCoeffUnita also uses as a
            // literal. The list field name has no accent.
            csiUnitaImmobiliare._ListofLuminosita = component.fillStringList(csiUnitaImmobiliare._ListofLuminosita, 3051, "Descrizione", "Tipo", eCsiStima.Luminosità.ToString(), true);
            csiUnitaImmobiliare._ListofClasseEnergetica = component.fillStringList(csiUnitaImmobiliare._ListofClasseEnergetica, 3051, "Descrizione", "Tipo", eCsiStima.ClasseEnergetica.ToString(), true);
            csiUnitaImmobiliare._ListofServizi = component.fillStringList(csiUnitaImmobiliare._ListofServizi, 3051, "Descrizione", "Tipo", eCsiStima.Servizi.ToString(), true);
            csiUnitaImmobiliare._ListofManutenzione = component.fillStringList(csiUnitaImmobiliare._ListofManutenzione, 3051, "Descrizione", "Tipo", eCsiStima.Manutenzione.ToString(), true);
            csiUnitaImmobiliare._ListofImpianti = component.fillStringList(csiUnitaImmobiliare._ListofImpianti, 3051, "Descrizione", "Tipo", eCsiStima.Impianti.ToString(), true);

            // These four lists come from table 3054, the same table that getCoeffTerritorio
            // searches by Tipo and Descrizione.
            csiEdificio._ListofLivelloAmbiente = component.fillStringList(csiEdificio._ListofLivelloAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Ambiente.ToString(), true);
            csiEdificio._ListofParcheggiAmbiente = component.fillStringList(csiEdificio._ListofParcheggiAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Parcheggi.ToString(), true);
            csiEdificio._ListofVerdeAmbiente = component.fillStringList(csiEdificio._ListofVerdeAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Verde.ToString(), true);
            csiEdificio._ListofServiziAmbiente = component.fillStringList(csiEdificio._ListofServiziAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Servizi.ToString(), true);

            // The literals "Stato", "Tipologia" and "Dotazioni" must equal the Tipo keys used in
            // calcCoeffEdificio, or a chosen value will find no coefficient.
            csiEdificio._ListofStatoEdificio = component.fillStringList(csiEdificio._ListofStatoEdificio, 3053, "Descrizione", "Tipo", "Stato", true);
            csiEdificio._ListofTipologiaEdificio = component.fillStringList(csiEdificio._ListofTipologiaEdificio, 3053, "Descrizione", "Tipo", "Tipologia", true);
            csiEdificio._ListofDotazioneEdificio = component.fillStringList(csiEdificio._ListofDotazioneEdificio, 3053, "Descrizione", "Tipo", "Dotazioni", true);

            // "Utilizzazione" is the same Tipo key that calcCoeffVano uses against table 3052.
            csiVano._ListofUtilizzazione = component.fillStringList(csiVano._ListofUtilizzazione, 3052, "Descrizione", "Tipo", "Utilizzazione", true);
        }

        /// <summary>
        /// Static form for callers that have no project instance. It refreshes only the unit lists
        /// and the room list; setEDICoeff handles the building lists.
        /// </summary>
        public static void setUICoeff(csiComponent component)
        {
            csiUnitaImmobiliare._ListofStato = component.fillStringList(csiUnitaImmobiliare._ListofStato, 3051, "Descrizione", "Tipo", eCsiStima.Stato.ToString(), true);
            csiUnitaImmobiliare._ListofFiniture = component.fillStringList(csiUnitaImmobiliare._ListofFiniture, 3051, "Descrizione", "Tipo", eCsiStima.Finiture.ToString(), true);
            csiUnitaImmobiliare._ListofDestinazione = component.fillStringList(csiUnitaImmobiliare._ListofDestinazione, 3051, "Descrizione", "Tipo", eCsiStima.Destinazione.ToString(), true);
            csiUnitaImmobiliare._ListofPosizionePiano = component.fillStringList(csiUnitaImmobiliare._ListofPosizionePiano, 3051, "Descrizione", "Tipo", eCsiStima.PosizionePiano.ToString(), true);
            csiUnitaImmobiliare._ListofEstensione = component.fillStringList(csiUnitaImmobiliare._ListofEstensione, 3051, "Descrizione", "Tipo", eCsiStima.Estensione.ToString(), true);
            csiUnitaImmobiliare._ListofOrientamento = component.fillStringList(csiUnitaImmobiliare._ListofOrientamento, 3051, "Descrizione", "Tipo", eCsiStima.Orientamento.ToString(), true);
            csiUnitaImmobiliare._ListofProspetto = component.fillStringList(csiUnitaImmobiliare._ListofProspetto, 3051, "Descrizione", "Tipo", eCsiStima.Prospetto.ToString(), true);
            csiUnitaImmobiliare._ListofAltezzaInterna = component.fillStringList(csiUnitaImmobiliare._ListofAltezzaInterna, 3051, "Descrizione", "Tipo", eCsiStima.Altezza.ToString(), true);
            csiUnitaImmobiliare._ListofLuminosita = component.fillStringList(csiUnitaImmobiliare._ListofLuminosita, 3051, "Descrizione", "Tipo", eCsiStima.Luminosità.ToString(), true);
            csiUnitaImmobiliare._ListofClasseEnergetica = component.fillStringList(csiUnitaImmobiliare._ListofClasseEnergetica, 3051, "Descrizione", "Tipo", eCsiStima.ClasseEnergetica.ToString(), true);
            csiUnitaImmobiliare._ListofServizi = component.fillStringList(csiUnitaImmobiliare._ListofServizi, 3051, "Descrizione", "Tipo", eCsiStima.Servizi.ToString(), true);
            csiUnitaImmobiliare._ListofManutenzione = component.fillStringList(csiUnitaImmobiliare._ListofManutenzione, 3051, "Descrizione", "Tipo", eCsiStima.Manutenzione.ToString(), true);
            csiUnitaImmobiliare._ListofImpianti = component.fillStringList(csiUnitaImmobiliare._ListofImpianti, 3051, "Descrizione", "Tipo", eCsiStima.Impianti.ToString(), true);

            csiVano._ListofUtilizzazione = component.fillStringList(csiVano._ListofUtilizzazione, 3052, "Descrizione", "Tipo", "Utilizzazione", true);
        }

        /// <summary>
        /// Static companion that refreshes only the csiEdificio lists, from tables 3054 and 3053.
        /// </summary>
        public static void setEDICoeff(csiComponent component)
        {
            csiEdificio._ListofLivelloAmbiente = component.fillStringList(csiEdificio._ListofLivelloAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Ambiente.ToString(), true);
            csiEdificio._ListofParcheggiAmbiente = component.fillStringList(csiEdificio._ListofParcheggiAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Parcheggi.ToString(), true);
            csiEdificio._ListofVerdeAmbiente = component.fillStringList(csiEdificio._ListofVerdeAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Verde.ToString(), true);
            csiEdificio._ListofServiziAmbiente = component.fillStringList(csiEdificio._ListofServiziAmbiente, 3054, "Descrizione", "Tipo", eCsiStima.Servizi.ToString(), true);

            csiEdificio._ListofStatoEdificio = component.fillStringList(csiEdificio._ListofStatoEdificio, 3053, "Descrizione", "Tipo", "Stato", true);
            csiEdificio._ListofTipologiaEdificio = component.fillStringList(csiEdificio._ListofTipologiaEdificio, 3053, "Descrizione", "Tipo", "Tipologia", true);
            csiEdificio._ListofDotazioneEdificio = component.fillStringList(csiEdificio._ListofDotazioneEdificio, 3053, "Descrizione", "Tipo", "Dotazioni", true);
        }

        public override string objectName()
        {
            // Also passed as the document name each time a csiPrintDocument is created in this
            // class.
            return "ProgettoStiImm";
        }

        public override int csiType()
        {
            // Used as ot_type of the "Calcola stima" command built in getCommands.
            return 3050;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }


        /// <summary>
        /// Receives the name of a changed property. It returns true for Durata, Rn and Metodo, each
        /// of which resets Valore and Calcolato, and false for every other name. Any other name
        /// that does not start with "@" still clears Calcolato, so editing saggio_r, for instance,
        /// marks the estimate stale but keeps the old Valore.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Durata"))
            {
                Valore = 0;
                // A positive Durata also zeroes Rn, since the finite-duration path of
                // calculateIncomeApproach reads the yearly rows and never Rn.
                if (Durata > 0) Rn = 0;
                Calcolato = false;
                return true;
            }
            if (name.Equals("Rn"))
            {
                Valore = 0;
                Calcolato = false;
                return true;
            }

            if (name.Equals("Metodo"))
            {
                Valore = 0;
                Calcolato = false;
                return true;
            }


            // Names starting with "@" leave Calcolato unchanged.
            if (!name.StartsWith("@")) Calcolato = false;
            return false;
        }


        /// <summary>
        /// For Committente and Valutatore it opens a list selector over the type 100 records and
        /// returns the chosen Nominativo, or "(non assegnato)" when nothing is picked. For any
        /// other variable it returns the incoming value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Valutatore"))
            {
                csiAnagrafica r = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                if (!object.Equals(r, null)) return r.Nominativo;
                else return "(non assegnato)";
            }
            return value;
        }

        public override string[] getHideProperties()
        {
            // Builds the names to hide from the current Metodo. An unrecognised Metodo leaves the
            // list empty, so the grid shows every property.
            List<string> hideProperties = new List<string>();
            if (Metodo.Equals("Stima per punti di merito"))
            {
                // The points-of-merit method uses none of saggio_r, Durata, Rn, the MCA errors,
                // FaseMercato or Destinazione.
                hideProperties.AddRange(new string[] { "saggio_r", "Durata", "Rn", "Em", "EmonoP", "FaseMercato", "Destinazione" });
            }
            else if (Metodo.Equals("Market Comparison Approach (MCA)"))
            {
                hideProperties.AddRange(new string[] { "saggio_r", "Durata", "Rn", "FaseMercato", "Destinazione" });
            }
            else if (Metodo.Equals("Stima per capitalizzazione del reddito"))
            {
                // The income method keeps saggio_r, Durata and Rn visible and hides only the two
                // MCA error fields.
                hideProperties.AddRange(new string[] { "Em", "EmonoP" });
            }
            return hideProperties.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Keys are the command titles. ExecuteAction recovers the title from the action number
            // through getCommandKey, so each title must be unique and must match the labels tested
            // there.
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            // The dictionary is still empty at this point, so cmd is 1.
            cmd.cmd = dic.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola stima";
            cmd.icon = 1055;
            cmd.bDataEditView = true;
            cmd.ot_type = this.csiType();
            cmd.objID = 1;
            dic.Add(cmd.title, cmd);

            // Opens the type 3161 records, the table that calculateMCA clears and refills. Unlike
            // the first command, it does not set bSend2obj.
            if (Metodo.Equals("Market Comparison Approach (MCA)"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 3161;
                cmd.title = "Tabella MCA";
                cmd.icon = 264;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                dic.Add(cmd.title, cmd);
            }

            // Opens the type 3048 records, the table that calculatePuntiDiMerito and
            // calculateIncomeApproach clear when they start.
            if (Metodo.Equals("Stima per punti di merito"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 3048;
                cmd.title = "Tabella PDM";
                cmd.icon = 264;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                dic.Add(cmd.title, cmd);
            }

            if (Metodo.Equals("Stima per capitalizzazione del reddito"))
            {
                cmd = new csiActionCommand(component, this);
                // dic.Count + 1 is 2 here, because only "Calcola stima" comes before it. Like that
                // command it sets bSend2obj, and ExecuteAction handles it by its title.
                cmd.cmd = dic.Count + 1;
                cmd.bSend2obj = true;
                cmd.title = "Flussi finanziari";
                cmd.icon = 1143;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                dic.Add(cmd.title, cmd);
            }

            return dic;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Turns the numeric action back into a title by rebuilding the same dictionary, so the
            // result depends on the current Metodo.
            string label = component.getCommandKey(getCommands(), action);

            if (label.Equals("Calcola stima"))
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                // calculate runs through ExecuteProcess under a progress title, and calculate
                // itself updates component.executeProcessLabel as it goes.
                cmd.ExecuteProcess("Calcolo stima", calculate);
                return true;
            }

            if (label.Equals("Calcola prezzi"))
            {
                calculatePrezzi();
                return true;
            }

            if (label.Equals("Flussi finanziari"))
            {
                // With Durata 0 nothing is opened, yet the command still reports itself handled.
                // Otherwise preparaFlussi sizes the yearly rows before the type 3055 list editor
                // is shown.
                if (Durata > 0)
                {
                    preparaFlussi();
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.ShowListEditor("Flussi annuali", 3055, false);
                }
                return true;
            }


            // Action 173 with param3 "ElencoImmobili" casts the sender to csiPrintDocument. Any
            // other param3 returns false, which the inline comment marks as no printing.
            if (action == 173)
            {
                if (param3.Equals("ElencoImmobili"))
                {
                    makeListaImmobili((csiPrintDocument)sender);
                    return true;
                }
                return false; // Non stampa
            }

            return false;
        }


        /// <summary>
        /// Finds the table 3054 row that matches both Tipo and Descrizione and returns its Valore.
        /// A missing row yields 0, which zeroes any product it enters.
        /// </summary>
        public static double getCoeffTerritorio(csiComponent component, string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3054, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(r, null))
            {
                return r.getD("Valore");
            }
            return 0;
        }

        public static double calcCoeffTerritorio(csiComponent component, csiEdificio edi)
        {
            // Multiplies the four environment factors. For example, 1.1 × 0.9 × 1.0 × 1.05 gives
            // 1.0395; any factor without a matching row makes the result 0.
            return getCoeffTerritorio(component, eCsiStima.Ambiente.ToString(), edi.LivelloAmbiente) *
                    getCoeffTerritorio(component, eCsiStima.Parcheggi.ToString(), edi.ParcheggiAmbiente) *
                    getCoeffTerritorio(component, eCsiStima.Verde.ToString(), edi.VerdeAmbiente) *
                    getCoeffTerritorio(component, eCsiStima.Servizi.ToString(), edi.ServiziAmbiente);
        }
        /// <summary>
        /// Resolves the building by the Edificio name stored on the unit row. A unit with no
        /// matching building gets 0.
        /// </summary>
        public static double calcCoeffTerritorio(csiComponent component, csiDataRow r_ui)
        {
            csiEdificio edi = (csiEdificio)component.getObject(408, "Nome", r_ui.get("Edificio"));
            if (edi != null)
            {
                return calcCoeffTerritorio(component, edi);
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as getCoeffTerritorio but on table 3053; a missing row gives 0.
        /// </summary>
        public static double getCoeffEdificio(csiComponent component, string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3053, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(r, null))
            {
                return r.getD("Valore");
            }
            return 0;
        }

        public static double calcCoeffEdificio(csiComponent component, csiEdificio edi)
        {
            // Multiplies the state, type and equipment factors. For example, 1.0 × 0.95 × 1.1
            // gives 1.045.
            return getCoeffEdificio(component, "Stato", edi.StatoEdificio) *
                    getCoeffEdificio(component, "Tipologia", edi.TipologiaEdificio) *
                    getCoeffEdificio(component, "Dotazioni", edi.DotazioniEdificio);
        }
        public static double calcCoeffEdificio(csiComponent component, csiDataRow r_ui)
        {
            // A unit whose Edificio matches no building gets 0, which then zeroes that unit's
            // CoeffTot.
            csiEdificio edi = (csiEdificio)component.getObject(408, "Nome", r_ui.get("Edificio"));
            if (edi != null)
            {
                return calcCoeffEdificio(component, edi);
            }
            return 0;
        }

        /*--------------------------------------------*/

        public double getCoeffVano(string tipo, string descrizione)
        {
            // Instance method, unlike the other coefficient lookups, because it uses this object's
            // component. It returns 0 when no table 3052 row matches.
            csiDataRow r = component.getCsiDataRow(3052, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(r, null))
            {
                return r.getD("Valore");
            }
            return 0;
        }

        public void calcCoeffVano(csiDataRow r_vano)
        {
            // Stores the room's coefficient on its own row, under CoeffUtilizzazione.
            r_vano.set("CoeffUtilizzazione", getCoeffVano("Utilizzazione", r_vano.get("Utilizzazione")));
        }


        public static double getCoeffUnità(csiComponent component, string tipo, string descrizione)
        {
            // Same lookup on table 3051; a missing Tipo and Descrizione pair yields 0.
            csiDataRow r = component.getCsiDataRow(3051, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(r, null))
            {
                return r.getD("Valore");
            }
            return 0;
        }

        /// <summary>
        /// Writes CoeffGamma and CoeffTot onto the unit row. calculatePuntiDiMerito passes the
        /// territory factor as coeffAlfa and the building factor as coeffBeta. For example, gamma
        /// 0.9, beta 1.045 and alpha 1.0395 give CoeffTot of about 0.978.
        /// </summary>
        public static void calcCoeffUnita(csiComponent component, double coeffAlfa, double coeffBeta, csiDataRow r_unità)
        {
            // Only these ten Tipo keys enter gamma, even though setUICoeff also builds lists for
            // Servizi, Manutenzione and Impianti.
            double gamma = getCoeffUnità(component, "Stato", r_unità.get("Stato")) *
                        getCoeffUnità(component, "Finiture", r_unità.get("Finiture")) *
                        getCoeffUnità(component, "Destinazione", r_unità.get("Destinazione")) *
                        getCoeffUnità(component, "PosizionePiano", r_unità.get("PosizionePiano")) *
                        getCoeffUnità(component, "Estensione", r_unità.get("Estensione")) *
                        getCoeffUnità(component, "Luminosità", r_unità.get("Luminosità")) *
                        getCoeffUnità(component, "Prospetto", r_unità.get("Prospetto")) *
                        getCoeffUnità(component, "Orientamento", r_unità.get("Orientamento")) *
                        getCoeffUnità(component, "Altezza", r_unità.get("AltezzaInterna")) *
                        getCoeffUnità(component, "ClasseEnergetica", r_unità.get("ClasseEnergetica"));

            r_unità.set("CoeffGamma", gamma);
            double coeffTotale = gamma * coeffBeta * coeffAlfa;
            r_unità.set("CoeffTot", coeffTotale);
        }


        public void addFlussoAnnuale(int i)
        {
            // Creates a yearly row with default values and year number i, then registers it with
            // the component.
            csiFlussoAnnuale fa = new csiFlussoAnnuale(component);
            fa.createDataRow();
            fa.setDefault();
            fa.setVar("Anno", i);

            component.addNewObject(fa);
        }

        public void preparaFlussi()
        {
            // Counts the yearly rows that already exist.
            int n = component.getDataCount(3055);

            // Rows are rebuilt only when their count differs from Durata. With 5 rows and Durata 5
            // the entered flows stay. With Durata 7 all rows are cleared and years 1 to 7 are
            // recreated with defaults, losing every Flusso entered. Durata 0 with rows present
            // clears them and adds none.
            if ((Durata - n) != 0)
            {
                component.clearData(3055);
                for (int i = 1; i <= Durata; i++) //aggiunge 1 anno
                {
                    addFlussoAnnuale(i);
                }
            }
        }

        /*--------------------------------------------*/
        public void makeListaImmobili(csiPrintDocument print)
        {
            File.Exists(component.getTempPath() + "ListaImmobili.docx");
        }


        /*--------------------------------------------*/

        public override string printDocument(int index, string title, int mode)
        {
            // Index 1 prints the report for the current Metodo, 2 the price list and 3 the unit
            // sheet. Every path returns the empty string; the output is produced inside
            // cmd.PrintProcess by one of the print methods below.
            csiActionCommand cmd = new csiActionCommand(component, this);
            string outputPath = component.getOutputPath();
            string template = "";
            switch (index)
            {
                case 1:
                    // If the estimate is stale the user is asked whether to go on; answering no
                    // stops without printing.
                    if (!Calcolato && !csiActionCommand.ShowQueryYesNo(component, this, "Stima non calcolata. Proseguire?")) return "";
                    if (UnitàImmobiliare.Equals("") || UnitàImmobiliare.Equals("(non assegnato)"))
                    {
                        cmd.ShowMessage("Nessuna unità immobiliare selezionata! Impostarla nella scheda di Analisi");
                        return "";
                    }
                    csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
                    if (ui == null) return "";
                    // Makes the unit current in the component, and below its building, before any
                    // template is processed.
                    component.setCurrentObject(ui);
                    if (ui.Edificio.Equals("") || ui.Edificio.Equals("(non assegnato)"))
                    {
                        cmd.ShowMessage("L'unità immobiliare non appartiene a nessun edificio!");
                        return "";
                    }
                    csiEdificio edi = (csiEdificio)component.getObject(408, "Nome", ui.Edificio);
                    if (edi == null) return "";
                    component.setCurrentObject(edi);

                    // Matches on fragments of the _ListofMetodo strings. Each template path is the
                    // output path, getModelExt without its first character, and a fixed file name.
                    if (Metodo.Contains("merito"))
                    {
                        template = outputPath + component.getModelExt().Substring(1) + "\\object.Template.1_pdm.docx";
                        cmd.PrintProcess(title, printStimaMetodoConfronto, template, mode);
                    }
                    else if (Metodo.Contains("capitalizzazione"))
                    {
                        // With Durata 0 the perpetual report needs a nonzero Rn and uses the cap0
                        // template. Any positive Durata uses capN.
                        if (Durata == 0)
                        {
                            if (Rn == 0)
                            {
                                cmd.ShowMessage("L'unità immobiliare selezionata non ha rendita! Impossibile applicare il metodo finanziario");
                                return "";
                            }
                            template = outputPath + component.getModelExt().Substring(1) + "\\object.Template.1_cap0.docx";
                        }
                        else
                        {
                            template = outputPath + component.getModelExt().Substring(1) + "\\object.Template.1_capN.docx";
                        }
                        // Only the income report is wrapped, so any exception from its printing
                        // becomes a message here instead of reaching the caller.
                        try
                        {
                            cmd.PrintProcess(title, printStimaFinanziario, template, mode);
                        }
                        catch
                        {
                            cmd.ShowMessage("Impossibile generare il documento");
                        }
                    }
                    else if (Metodo.Contains("MCA"))
                    {
                        // Only 3 to 5 comparables have a template. For example, Nc 4 selects
                        // "object.Template.1_mca4.docx", while any other count returns without a
                        // message.
                        if (Nc < 3 || Nc > 5) return "";
                        template = outputPath + component.getModelExt().Substring(1) + "\\object.Template.1_mca" + Nc.ToString() + ".docx";
                        cmd.PrintProcess(title, printStimaMetodoMCA, template, mode);
                    }
                    break;
                case 2:
                    // Cases 2 and 3 build the name from the index, for example
                    // "object.Template.2.docx".
                    template = outputPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
                    cmd.PrintProcess(title, printListinoPrezzi, template, mode);
                    break;
                case 3:
                    // This case rejects only "(non assegnato)", not the empty value that case 1
                    // also rejects.
                    if (UnitàImmobiliare.Equals("(non assegnato)"))
                    {
                        cmd.ShowMessage("Nessuna unità immobiliare selezionata! Impostarla nella scheda di Analisi");
                        return "";
                    }
                    template = outputPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
                    cmd.PrintProcess(title, printSchedaImmobile, template, mode);
                    break;
            }
            return "";
        }

        /// <summary>
        /// Rebuilds ListaImmobili.docx from template 6. Each type 406 record whose Disabilitato
        /// reads "false" and whose Nome differs from UnitàImmobiliare has its edit template
        /// rendered and appended, followed by a space. It returns false if the template cannot be
        /// opened and true otherwise.
        /// </summary>
        public bool printListaImmobili()
        {
            string outputPath = component.getOutputPath();
            string listaFile = outputPath + component.getModelExt().Substring(1) + "\\ListaImmobili.docx";
            // File.Delete does not throw when only the file is missing, so a first run with no old
            // list also works.
            File.Delete(listaFile);
            string template = outputPath + component.getModelExt().Substring(1) + "\\object.Template.6.docx";

            csiPrintDocument doc = new csiPrintDocument(component, this.objectName(), index);
            // Uses the edit format, docx by default, instead of the view format that the report
            // methods start from.
            doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!doc.open(template)) return false;

            csiObject[] unita = component.getObjects(406, "Disabilitato", "false");
            if (unita != null)
            {
                foreach (csiObject u in unita)
                {
                    if (!u.getVarS("Nome").Equals(UnitàImmobiliare))
                    {
                        string text = u.getDataEditTemplate(0);
                        // Units whose edit template is empty add nothing to the list.
                        if (!text.Equals(""))
                        {
                            string unitaText = u.printTemplate(text, 1);
                            doc.AppendDocument(unitaText);
                            doc.appendText(" ");
                        }
                    }
                }
            }

            doc.close();
            // The third argument allows overwriting, so an existing list file is replaced.
            File.Copy(doc.getOutput(), listaFile, true);
            return true;
        }

        public string printStimaMetodoConfronto(string template, int mode)
        {
            // The list file is regenerated before the report, and a failure there ends printing
            // with an empty result.
            if (!printListaImmobili()) return "";

            csiPrintDocument doc = new csiPrintDocument(component, this.objectName(), index);

            // View format by default, pdf unless configured. mode 1 switches to the edit format;
            // every other mode keeps the view format.
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";

            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            // This message text comes back in place of an output path, so the caller gets a
            // non-empty string even though nothing was printed.
            if (object.Equals(ui, null))
            {
                return "Unità da valutare non assegnata";
            }
            // The position of the unit among the type 406 records is what setCurrent needs to
            // point the template at it.
            int r_indexUI = component.getIndexObject(406, ui.ID);

            //-----
            doc.open(template);

            doc.setCurrent("UnitàImmobiliare", r_indexUI);

            // The fixed order is conditional blocks, data blocks, tables and then text conversion,
            // with progress at 30, 60, 80 and 100.
            doc.testConditionalBlocks();//testa blocchi condizionali
            doc.setProcess(30);

            doc.expandBlocks();//espande blocchi dati
            doc.setProcess(60);

            doc.expandTables(true);
            doc.setProcess(80);

            doc.convertText();
            doc.setProcess(100);
            doc.close();
            return doc.getOutput();
        }

        public string printStimaFinanziario(string template, int mode)
        {
            // Same pipeline as the comparison report but without regenerating the list file first.
            csiPrintDocument doc = new csiPrintDocument(component, this.objectName(), index);

            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";

            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            if (object.Equals(ui, null))
            {
                return "Unità da valutare non assegnata";
            }
            int r_indexUI = component.getIndexObject(406, ui.ID);

            //-----
            doc.open(template);

            doc.setCurrent("UnitàImmobiliare", r_indexUI);

            doc.testConditionalBlocks();//testa blocchi condizionali
            doc.setProcess(30);

            doc.expandBlocks();//espande blocchi dati
            doc.setProcess(60);

            doc.expandTables(true);
            doc.setProcess(80);

            doc.convertText();
            doc.setProcess(100);
            doc.close();
            return doc.getOutput();
        }

        public string printListinoPrezzi(string template, int mode)
        {

            // Unlike the other reports it looks up no unit. setCurrent gets this project's own
            // index, so it never fails with the unassigned-unit message.
            csiPrintDocument doc = new csiPrintDocument(component, this.objectName(), index);

            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";

            //-----
            doc.open(template);

            doc.setCurrent("UnitàImmobiliare", index);

            doc.testConditionalBlocks();//testa blocchi condizionali
            doc.setProcess(30);

            doc.expandBlocks();//espande blocchi dati
            doc.setProcess(60);

            doc.expandTables(true);
            doc.setProcess(80);

            doc.convertText();
            doc.setProcess(100);
            doc.close();
            return doc.getOutput();
        }



        public string printSchedaImmobile(string template, int mode)
        {

            // Same pipeline, aimed at the selected unit. It returns the unassigned-unit text when
            // no unit has that Nome.
            csiPrintDocument doc = new csiPrintDocument(component, this.objectName(), index);

            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";

            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            if (object.Equals(ui, null))
            {
                return "Unità da valutare non assegnata";
            }
            int r_indexUI = component.getIndexObject(406, ui.ID);

            //-----
            doc.open(template);

            doc.setCurrent("UnitàImmobiliare", r_indexUI);

            doc.testConditionalBlocks();//testa blocchi condizionali
            doc.setProcess(30);

            doc.expandBlocks();//espande blocchi dati
            doc.setProcess(60);

            doc.expandTables(true);
            doc.setProcess(80);

            doc.convertText();
            doc.setProcess(100);
            doc.close();
            return doc.getOutput();
        }


        public string printStimaMetodoMCA(string template, int mode)
        {
            // The list file is regenerated first, as for the comparison report.
            if (!printListaImmobili()) return "";

            csiPrintDocument doc = new csiPrintDocument(component, this.objectName(), index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // The unit is looked up before the template is opened, so a missing unit returns its
            // message without touching the template.
            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            if (object.Equals(ui, null))
            {
                return "Unità da valutare non assegnata";
            }
            int r_indexUI = component.getIndexObject(406, ui.ID);


            if (!doc.open(template)) return "";

            doc.setCurrent("UnitàImmobiliare", r_indexUI);
            doc.testConditionalBlocks();//testa blocchi condizionali
            doc.setProcess(30);

            doc.expandBlocks();//espande blocchi dati
            doc.setProcess(60);

            doc.expandTables(true);
            doc.setProcess(80);

            doc.convertText();
            doc.setProcess(100);
            doc.close();
            return doc.getOutput();
        }

        /// <summary>
        /// Works in three stages. It writes CoeffUtilizzazione on every room row and CoeffTot on
        /// every unit row. It then averages Pu / CoeffTot over the enabled comparable units.
        /// Finally it prices the target as that average × its CoeffTot × SupComm. It also adds a
        /// csiUnitaStiImm copy of the target, named with " (stimata)", and one copy per compared
        /// unit.
        /// </summary>
        public bool calculatePuntiDiMerito()
        {
            // variabili di lavoro
            csiDataRow r_vano;
            csiDataRow r_unità = null;
            csiUnitaStiImm r_stimata = null;
            csiUnitaStiImm ui_stimata = null;

            // ricorda l'unità dove inserire il valore di stima trovato
            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            // A missing target returns false without adding any message.
            if (object.Equals(ui, null))
            {
                return false;
            }

            // The target's data row is the source that the " (stimata)" copy imports from.
            csiDataRow r_ui = component.getCsiDataRow(406, "UnitaImmobiliare", "Nome", UnitàImmobiliare);

            //----------------------------------------------------
            // 1 - Calcolo Coefficienti delle unità immobiliari

            component.clearData(3048); // Tabella di confronto

            // Rows are read by 1-based index from 1 to the count.
            int n = component.getDataCount(407);
            for (int i = 1; i <= n; i++)
            {
                r_vano = component.getCsiDataRow(407, i);
                component.executeProcessLabel = "Calcolo coefficienti vano " + i.ToString() + "/" + n.ToString();
                calcCoeffVano(r_vano);
            }

            n = component.getDataCount(406);
            for (int i = 1; i <= n; i++)
            {
                r_unità = component.getCsiDataRow(406, i);
                component.executeProcessLabel = "Calcolo coefficienti unità " + i.ToString() + "/" + n.ToString();
                // The territory factor goes in as coeffAlfa and the building factor as coeffBeta,
                // so every unit's CoeffTot is refreshed before any comparison.
                double coeffTer = calcCoeffTerritorio(component, r_unità);
                double coeffEdi = calcCoeffEdificio(component, r_unità);
                calcCoeffUnita(component, coeffTer, coeffEdi, r_unità);
            }

            //----------------------------------------------------
            // 2 - Calcolo Prezzi
            r_stimata = new csiUnitaStiImm(component);
            r_stimata.createDataRow();
            r_stimata.setDefault();
            r_stimata.importFrom("", r_ui);
            // The suffix is added after the import, so the copy keeps every other field of the
            // target.
            r_stimata.Nome += " (stimata)";
            component.addNewObject(r_stimata);
            // Keeps the target copy, because r_stimata is reused for each compared unit below.
            ui_stimata = r_stimata;

            int nuità = 0;
            double somma = 0;
            n = component.getDataCount(406);
            component.addMessage("Confrontro con le unità:");
            for (int i = 1; i <= n; i++)
            {
                r_unità = component.getCsiDataRow(406, i);
                // The target is excluded by name, and disabled units are skipped.
                if (!r_unità.get("Nome").Equals(UnitàImmobiliare) && !r_unità.getB("Disabilitato"))
                {
                    double pu = r_unità.getD("Pu");
                    double coeff = r_unità.getD("CoeffTot");
                    // Units with Pu 0 are skipped silently; units with CoeffTot 0 are skipped with
                    // a warning tied to their ID.
                    if (pu != 0)
                    {
                        if (coeff == 0)
                        {
                            component.addWarning("Il CoeffTot di " + r_unità.get("Nome") + " è nullo: scartato", 406, r_unità.getI("ID"));
                        }
                        else
                        {
                            component.executeProcessLabel = "Confronto con immobili interni: " +i.ToString() + "/" + n.ToString();
                            // Sums each unit's price brought back to coefficient 1. For example,
                            // Pu 2000 at CoeffTot 1.0 and Pu 2200 at CoeffTot 1.1 both add 2000,
                            // so the sum is 4000 for 2 units.
                            somma += pu / coeff;
                            nuità += 1;

                            // riferimento ai valori di stima confrontati
                            r_stimata = new csiUnitaStiImm(component);
                            r_stimata.createDataRow();
                            r_stimata.setDefault();
                            r_stimata.importFrom("", r_unità);

                            component.addNewObject(r_stimata);
                            component.addMessage("Unità " + r_unità.get("Nome"));
                        }

                    }
                }
            }

            if (nuità == 0) component.addMessage("Nessun confronto");
            // Turns the sum into the mean, 2000 in the example. When nuità is 0 the method returns
            // false below, before somma is used.
            somma /= nuità;
            if (nuità > 0) component.addWarning(nuità.ToString() + " unità totali confrontate");
            else
            {
                component.addWarning("Non ci sono unità da confrontare");
                return false;
            }

            //----------------------------------------------------
            // set Valore/Pu in scheda Stima
            ui.setVar("Pu", somma * ui.CoeffTot);
            ui.Prezzo = somma * ui.CoeffTot * ui.SupComm;

            // The " (stimata)" copy receives the same Prezzo as the target unit.
            ui_stimata.Prezzo = ui.Prezzo;

            Valore = ui.Prezzo;
            return true;
        }

        /// <summary>
        /// Runs the comparison through a StiImm engine. It registers the enabled characteristics
        /// from the type 3160 records and adds every enabled unit as an Immobile. It sets the
        /// subject by UnitàImmobiliare and requires 3 to 5 comparables before calcMCA. It then
        /// writes Valore, the subject's Prezzo, the 3161 table, Em and EmonoP.
        /// </summary>
        public bool calculateMCA()
        {
            csiUnitaImmobiliare ui = null;
            StiImm stima = new StiImm();

            stima.data = this.Data;

            csiObject[] r_CaratteristicheMCA = component.getObjects(3160);
            // With no characteristic records it returns false before clearing messages.
            if (Equals(r_CaratteristicheMCA, null)) return false;

            // Primo passo: prepara le caratteristiche di confronto
            component.clearMessages();
            component.addMessage("S T I M A   C O N   I L   M E T O D O   M C A");
            component.addMessage("ELENCO CARATTERISTICHE:");
            for (int i = 1; i <= r_CaratteristicheMCA.Length; i++)
            {
                csiCaratteristicaMCA r_caratteristica = (csiCaratteristicaMCA)r_CaratteristicheMCA[i - 1];
                if (!r_caratteristica.Disabilitato)
                {
                    // The position of Tipo in StiImm._ListofMCATipoCar decides how the
                    // characteristic is registered. Position 0 is reported as unavailable,
                    // positions 1 to 6 register the date and the five surface kinds, and any other
                    // position registers a user characteristic.
                    switch (ExtStrings.indexOf(r_caratteristica.Tipo, StiImm._ListofMCATipoCar))
                    {
                        case 0:
                            component.addWarning("Warning: caratteristica: " + r_caratteristica.Codice + " " + r_caratteristica.Tipo + " non disponibile");
                            break;
                        case 1:
                            stima.addCaratteristicaData(r_caratteristica.Codice, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: Data");
                            break;
                        case 2:
                            stima.addCaratteristicaSup(r_caratteristica.Codice, StiImm.TipoSuperficie.Commerciale, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: Superficie commerciale");
                            break;
                        case 3:
                            stima.addCaratteristicaSup(r_caratteristica.Codice, StiImm.TipoSuperficie.Principale, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: Superficie principale");
                            break;
                        case 4:
                            stima.addCaratteristicaSup(r_caratteristica.Codice, StiImm.TipoSuperficie.Secondaria, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: Superficie secondaria");
                            break;
                        case 5:
                            stima.addCaratteristicaSup(r_caratteristica.Codice, StiImm.TipoSuperficie.Ornamento, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: Superficie di ornamento");
                            break;
                        case 6:
                            stima.addCaratteristicaSup(r_caratteristica.Codice, StiImm.TipoSuperficie.Servizio, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: Superficie di servizio");
                            break;
                        default:
                            stima.addCaratteristicaUser(r_caratteristica.Codice, r_caratteristica.Tipo, r_caratteristica.Formula);
                            component.addMessage("-Caratteristica: " + r_caratteristica.Codice + " " + r_caratteristica.Tipo);
                            break;
                    }
                }
            }
            // If no enabled characteristic was registered, it shows a message and stops.
            if (stima.getNumCaratteristiche() == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile effettuare il calcolo caratteristiche MCA non inserite");
                return false;
            }

            // Secondo passo: prepara gli immobili
            // Se l'immobile è l'oggetto contrattuale setta i valori
            csiObject[] r_immobiliProgetto = component.getObjects(406);
            if (Equals(r_immobiliProgetto, null)) return false;
            component.addMessage("Confrontro con UNITA' IMMOBILIARI presenti negli edifici di progetto:");

            for (int i = 1; i <= r_immobiliProgetto.Length; i++)
            {
                csiUnitaImmobiliare r_unitaImmobiliare = (csiUnitaImmobiliare)r_immobiliProgetto[i - 1];
                if (r_unitaImmobiliare.Disabilitato)
                {
                    component.addMessage("Edificio: " + r_unitaImmobiliare.Edificio + " Unità: " + r_unitaImmobiliare.getVarS("Nome") + "(disabilitata)");
                }
                else
                {
                    if (r_unitaImmobiliare.getVarS("Nome").Equals(this.UnitàImmobiliare))
                    {
                        // The subject also gets DataR set to the estimate's Data, so its date in
                        // the engine matches the project date.
                        ui = r_unitaImmobiliare;
                        r_unitaImmobiliare.DataR = Data;
                    }
                    // addImmobile can return null; such a unit gets no data and no message.
                    StiImm.Immobile r_stimaImmobile = stima.addImmobile(r_unitaImmobiliare.Nome); // Unità abitativa


                    if (!Equals(r_stimaImmobile, null))
                    {
                        csiCoefficienteUnitaStiImm.fillUnità(component, r_unitaImmobiliare, r_stimaImmobile);

                        if (!r_unitaImmobiliare.getVarS("Nome").Equals(this.UnitàImmobiliare))
                        {
                            component.addMessage("Edificio: " + r_unitaImmobiliare.Edificio + " Unità: " + r_unitaImmobiliare.getVarS("Nome") + " (" + r_unitaImmobiliare.Prezzo.ToString("0.##") + "€)");
                        }
                        else
                        {
                            component.addMessage("Edificio: " + r_unitaImmobiliare.Edificio + " Unità: " + r_unitaImmobiliare.getVarS("Nome") + " (subject)");
                        }
                        // Each Immobile's date comes from the unit's DataR, which for the subject
                        // was just set to Data.
                        r_stimaImmobile.data = r_unitaImmobiliare.DataR;
                    }
                }
            }

            stima.setSubject(this.UnitàImmobiliare);

            // A null subject means no enabled unit registered under that name.
            if (object.Equals(stima.getSubject(), null))
            {
                csiActionCommand.ShowMessage(component, this, "Subject errato: " + this.UnitàImmobiliare);
                return false;
            }
            // Stored through setVar and read back through Nc for the range check and the loops
            // below.
            setVar("Nc", stima.getNumComparables());

            if (Nc < 3 || Nc > 5)
            {
                csiActionCommand.ShowMessage(component, this, "Numero di comparables errato [3-5]: " + Nc.ToString());
                return false;
            }

            component.addMessage("Numero di comparabili totali: " + Nc.ToString());
            stima.calcMCA();
            // The subject's MCA price becomes both Valore and, when the subject unit was found,
            // its Prezzo.
            Valore = stima.subject.prezzoMCA;
            if (!object.Equals(ui, null))
            {
                ui.Prezzo = Valore;
            }

            // terzo passo: carica le tabelle nel data
            component.clearData(3161);
            // The "INIT" row holds the comparables' own prices as Prezzo1 to PrezzoNc, formatted
            // with no decimals.
            csiTabellaMCA tmca = csiTabellaMCA.add(component, "INIT");
            for (int j = 1; j <= Nc; j++)
            {
                StiImm.Immobile r_comparable = stima.getComparable(j);
                tmca.setVar("Prezzo" + j.ToString(), r_comparable.prezzo.ToString("0"));
            }
            int nCar = 0;
            for (int i = 1; i <= r_CaratteristicheMCA.Length; i++)
            {
                csiCaratteristicaMCA r_caratteristica = (csiCaratteristicaMCA)r_CaratteristicheMCA[i - 1];
                if (!r_caratteristica.Disabilitato)
                {
                    StiImm.Caratteristica r_caratteristicaMCA = stima.getCaratteristica(r_caratteristica.Codice);
                    tmca = csiTabellaMCA.add(component, r_caratteristica.Codice);
                    // findImmobile and getAbsIndexComparable give 1-based positions, hence the −1
                    // into dati, calc and pmi. For example, a subject at position 2 reads dati[1].
                    int indexSubject = stima.findImmobile(this.UnitàImmobiliare);
                    tmca.Dati0 = r_caratteristicaMCA.dati[indexSubject - 1];
                    for (int j = 1; j <= Nc; j++)
                    {
                        StiImm.Immobile r_comparable = stima.getComparable(j);
                        int indexComparable = stima.getAbsIndexComparable(j);
                        tmca.setVar("Dati" + j.ToString(), r_caratteristicaMCA.dati[indexComparable - 1]);
                        tmca.setVar("Calcolo" + j.ToString(), r_caratteristicaMCA.calc[indexComparable - 1]);
                        // On each characteristic row the Prezzo columns hold that characteristic's
                        // pmi values for each comparable.
                        tmca.setVar("Prezzo" + j.ToString(), r_caratteristicaMCA.pmi[indexComparable - 1].ToString("0"));
                    }
                    nCar++;
                }
            }
            // Separate messages are shown when some characteristics were disabled, giving the
            // total and the number used.
            if (nCar == r_CaratteristicheMCA.Length)
            {
                component.addMessage("Numero di caratteristiche: " + nCar.ToString());
            }
            else
            {
                component.addMessage("Numero di caratteristiche totali: " + (r_CaratteristicheMCA.Length).ToString());
                component.addMessage("Numero di caratteristiche considerate: " + nCar.ToString());
            }
            setVar("Em", stima.errPercMCA);
            setVar("EmonoP", stima.errPercMonoP);
            component.addMessage("Errore percentuale: " + Em.ToString("0.##") + "%");
            component.addMessage("Errore percentuale stima monoparametrica: " + EmonoP.ToString("0.##") + "%");

            return true;
        }

        public void calculateSistemaDiStima()
        {
            // Throws ApplicationException on every call.
            throw new ApplicationException("Metodo non supportato nella versione attuale");
        }

        public bool calculateIncomeApproach()
        {
            // Clears the type 3048 records before either income path runs.
            component.clearData(3048);

            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            // Unlike the other methods, a missing unit is reported as an error before returning
            // false.
            if (Equals(ui, null))
            {
                component.addError("Unità immobiliare da stimare non definita o inesistente nella scheda stima");
                return false;
            }

            if (Durata == 0)
            {
                if (Rn == 0)
                {
                    component.addError("Reddito netto non impostato nella scheda stima");
                    return false;
                }
                component.addError("Reddito netto annuale " + Rn.ToString("0.##") + " euro");
                if (saggio_r <= 0)
                {
                    component.addError("Saggio di sconto non valido nella scheda stima");
                    return false;
                }
                component.addError("Saggio di sconto " + saggio_r.ToString("0.##"));
                component.addMessage("Durata indefinita");
                // Capitalises a perpetual income. For example, Rn 12000 at saggio_r 0.04 gives
                // 300000, which is also set as the unit's Prezzo.
                Valore = Rn / saggio_r;
                ui.Prezzo = Valore;
            }
            else
            {
                double somma = 0;

                if (saggio_r <= 0)
                {
                    component.addError("Saggio di sconto non valido nella scheda stima");
                    return false;
                }
                component.addError("Saggio di sconto " + saggio_r.ToString("0.##"));

                // The loop follows the yearly rows that actually exist, not Durata, so it uses
                // whatever rows preparaFlussi last left.
                int nAnni = component.getDataCount(3055);
                component.addMessage("Durata " + nAnni.ToString() + " anni");

                double baseSconto = (1 + saggio_r);
                for (int i = 1; i <= nAnni; i++)
                {
                    csiFlussoAnnuale anno = (csiFlussoAnnuale)component.getObject(3055, i);
                    // Discount factor 1 / (1 + r)^i. For example, r 0.05 in year 2 gives about
                    // 0.907029, so a Flusso of 10000 contributes about 9070.29.
                    anno.setVar("Sconto", 1 / Math.Pow(baseSconto, i));
                    // Sconto is read back through the property right after setVar, so the product
                    // uses the value just stored.
                    anno.setVar("FlussoScontato", anno.Flusso * anno.Sconto);
                    somma += anno.FlussoScontato;
                }

                // A zero total, for instance when every Flusso is still at its default, stops with
                // an error and leaves Valore unchanged.
                if (somma == 0)
                {
                    component.addError("Reddito netto totale pari a zero: occorre inserire i flussi annuali nella scheda stima");
                    return false;
                }
                component.addError("Reddito netto totale " + somma.ToString("0.##") + " euro");
                // The sum of the discounted flows becomes both Valore and the unit's Prezzo.
                Valore = somma;
                ui.Prezzo = somma;
            }
            return true;
        }

        public void calculateCostApproach()
        {
            // Throws ApplicationException on every call.
            throw new ApplicationException("Metodo non supportato nella versione attuale");
        }

        /// <summary>
        /// Prices every enabled unit from the project Pu. Units with CoeffTot 0 or SupComm 0 are
        /// skipped with a warning. For example, Pu 2500, CoeffTot 0.96 and SupComm 85 give a unit
        /// Pu of 2400 and a Prezzo of 204000. It returns true in every case.
        /// </summary>
        public bool calculatePrezzi()
        {
            component.clearMessages();
            component.addMessage("#CALCOLO PREZZI");

            int n = component.getDataCount(406);
            for (int i = 1; i <= n; i++)
            {
                csiUnitaImmobiliare r_unità = (csiUnitaImmobiliare)component.getObject(406, i);
                if (!r_unità.Disabilitato)
                {
                    if (r_unità.CoeffTot == 0)
                    {
                        component.addWarning("Il CoeffTot. di: " + r_unità.Nome + " è nullo: scartato", r_unità.csiType(), r_unità.ID);
                    }
                    else if (r_unità.SupComm == 0)
                    {
                        component.addWarning("La sup.commerciale di: " + r_unità.Nome + " è nullo: scartato", r_unità.csiType(), r_unità.ID);
                    }
                    else
                    {
                        component.executeProcessLabel = "Immobili: " + i.ToString() + "/" + n.ToString();
                        component.addMessage("Unità abitativa: " + r_unità.Nome);
                        r_unità.Pu = Pu * r_unità.CoeffTot;
                        // Math.Round with no mode rounds halves to the even value, so 100.5 gives
                        // 100 and 101.5 gives 102.
                        r_unità.Prezzo = Math.Round(r_unità.Pu * r_unità.SupComm, 0);
                        component.addMessage("Valore dell'unità abitativa: " + r_unità.Prezzo.ToString("0") + "€");
                    }
                }
            }
            return true;
        }
        public bool calculate()
        {
            // Reset first, so a Metodo outside the list leaves it false and the method returns
            // false.
            Calcolato = false;


            // Resets the progress value before the run and names the stage.
            component.executeProcess = 0;
            component.executeProcessLabel = "Calcolo Stima";

            component.clearMessages();
            component.addMessage("#CALCOLO STIMA");
            component.addMessage("Data della stima: " + Data.ToShortDateString());
            component.addMessage("Unità abitativa da stimare: " + UnitàImmobiliare);
            component.addMessage("Metodo di calcolo: " + Metodo);
            // The comparison is exact against the three list entries. The chosen method's boolean
            // result becomes Calcolato.
            if (Metodo.Equals(_ListofMetodo[0]))
            {
                Calcolato = calculatePuntiDiMerito();
            }
            else if (Metodo.Equals(_ListofMetodo[1]))
            {
                Calcolato = calculateMCA();
            }
            else if (Metodo.Equals(_ListofMetodo[2]))
            {
                Calcolato = calculateIncomeApproach();
            }
            // Valore is reported only when the chosen method succeeded.
            if (Calcolato)
            {
                component.addMessage("Valore dell'unità abitativa: " + Valore.ToString("0.00") + "€");
            }
            return Calcolato;
        }
    }
}
