/*
 * Holds one property unit whose values live in a data row, read and written through getVar/setVar
 * keys and edited in a property grid, where objStringConverter offers drop-down values from static
 * string arrays that init and checkList fill and all instances share. Surfaces, volume, layout and
 * counts are derived from type 407 objects, cast to zenlelixVano and matched by their Unita field
 * against this unit's Nome. recalc is the hub: ExecuteAction and onEvent call it with a property
 * name or an @-command, and it rewrites stored surfaces, Pu and, through updateCoeff, the
 * coefficients for the "condo" or "stima" extension that getExt returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.IO;
using System.ComponentModel;
using System.Text;

namespace selbeZa
{
    public class zenlelixUnitaImmobiliare : zenlelixObject, IZenlelixViewObject
    {
        #region define objects
        /// <summary>
        /// Category labels for the grid; their leading letters order these groups after "A)
        /// Generale" when the grid sorts categories alphabetically.
        /// </summary>
        private const string catCaratteristiche1 = "K1) Caratteristiche dirette";
        private const string catCaratteristiche2 = "K2) Caratteristiche indirette";
        private const string catMillesimi = "M) Tabelle millesimali";
        private const string catPrezzi = "P) Prezzi";
        private const string catSuperfici = "S) Superfici";
        private const string catDatiCatastali = "T) Dati Catastali";
        private const string catPertinenze = "U) Pertinenze e accessori";
        /// <summary>
        /// These three hide same-named base members with new. Being static, one array serves every
        /// instance, so a list that checkList filters for one unit's Edificio is what every unit's
        /// drop-down offers until the next refill.
        /// </summary>
        new internal static string[] _ListofScale=null;
        new internal static string[] _ListofPiani = null;
        new internal static string[] _ListofAnagrafica = null;
        internal static string[] _ListofImmobili = null;
        /// <summary>
        /// Drop-down sources for the characteristic properties, looked up by property name in
        /// objStringConverter; this class only reads them.
        /// </summary>
        public static string[] _ListofEstensione = null;
        public static string[] _ListofOrientamento = null;
        public static string[] _ListofLuminosita = null;
        public static string[] _ListofProspetto = null;
        public static string[] _ListofAltezzaInterna = null;
        public static string[] _ListofStato = null;
        public static string[] _ListofClasseEnergetica = null;
        public static string[] _ListofFiniture = null;
        public static string[] _ListofServizi = null;
        public static string[] _ListofImpianti = null;
        public static string[] _ListofManutenzione = null;
        public static string[] _ListofRiscAutonomo = null;
        public static string[] _ListofDestinazione = null;
        public static string[] _ListofPosizionePiano = null;
        public static string[] _ListofFunzionalita = null;
        /// <summary>
        /// Private and static; init fills it, and it feeds both the Edificio drop-down and the list
        /// handed to getCheckString by the Edificio getter.
        /// </summary>
        static private string[] _ListofEdifici = null;

        /// <summary>
        /// Turns a string property into a closed drop-down: Supported and Exclusive both return
        /// true, so the grid offers only the returned list, which GetStandardValues picks by the
        /// property's Name.
        /// </summary>
        public class objStringConverter : StringConverter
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
                // Matching uses the property Name, not its DisplayName, so "PosizionePiano" and
                // "AltezzaInterna" match although the grid shows other captions. An array that has
                // not been filled yet is passed to StandardValuesCollection as null.
                if (context.PropertyDescriptor.Name.Equals("Scala"))
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofScale);
                else if (context.PropertyDescriptor.Name.Equals("Edificio"))
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofEdifici);
                else if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Funzionalità"))
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofFunzionalita);
                else if (context.PropertyDescriptor.Name == "Immobile")
                    return new StandardValuesCollection(_ListofImmobili);
                else if (context.PropertyDescriptor.Name == "Proprietario")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == "Conduttore")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Destinazione"))
                    return new StandardValuesCollection(_ListofDestinazione);
                else if (context.PropertyDescriptor.Name.Equals("PosizionePiano"))
                    return new StandardValuesCollection(_ListofPosizionePiano);
                else if (context.PropertyDescriptor.Name == "Stato")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofStato);
                else if (context.PropertyDescriptor.Name == "Finiture")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofFiniture);
                else if (context.PropertyDescriptor.Name == "Estensione")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofEstensione);
                else if (context.PropertyDescriptor.Name == "Luminosità")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofLuminosita);
                else if (context.PropertyDescriptor.Name == "Orientamento")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofOrientamento);
                else if (context.PropertyDescriptor.Name == "Prospetto")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofProspetto);
                else if (context.PropertyDescriptor.Name == "AltezzaInterna")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofAltezzaInterna);
                else if (context.PropertyDescriptor.Name == "ClasseEnergetica")
                    return new StandardValuesCollection(_ListofClasseEnergetica);
                else if (context.PropertyDescriptor.Name == "Servizi")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofServizi);
                else if (context.PropertyDescriptor.Name == "Manutenzione")
                    return new StandardValuesCollection(_ListofManutenzione);
                else if (context.PropertyDescriptor.Name == "Impianti")
                    return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofImpianti);
                // A property that uses this converter but has no branch above gets null, and so no
                // list of values.
                return null;
            }

        }
        /// <summary>
        /// Each value picks a branch of getSuperficie; radiante_vani and esterna have no branch
        /// there, so asking for them returns 0.
        /// </summary>
        public enum TipoSuperficie {commerciale,principale,secondaria,ornamento,servizio,utile_lorda,utile_netta,virtuale,virtuale_vani,radiante_vani,muri,esterna};
        #endregion

        # region constructor
        /// <summary>
        /// Binds to index 0 and neither resets the shared floor and stair lists nor calls init.
        /// </summary>
        public zenlelixUnitaImmobiliare(zenlelixComponent component)
            : base(component, 0) 
        {
        }

        public zenlelixUnitaImmobiliare(zenlelixComponent component, int index)
            : base(component, index) 
        { 
            // Clearing the shared floor and stair arrays first means init's fillStringList calls
            // start from null rather than from a list that checkList narrowed for another unit's
            // building.
            zenlelixUnitaImmobiliare._ListofPiani = null;
            zenlelixUnitaImmobiliare._ListofScale = null;
            init();
        }

        /// <summary>
        /// Same as the two-argument constructor except that init runs only when bInit is true; the
        /// shared floor and stair lists are cleared in both cases.
        /// </summary>
        public zenlelixUnitaImmobiliare(zenlelixComponent component, int index, bool bInit)
            : base(component, index) 
        { 
            zenlelixUnitaImmobiliare._ListofPiani = null;
            zenlelixUnitaImmobiliare._ListofScale = null;
            if (bInit)
                init();
        }

        /// <summary>
        /// Defaults are taken by copying the object the component returns for this type, after
        /// which Nome is replaced by the component's next generated name, so the copied name does
        /// not survive.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // copyFrom's interactive part returns early while this object's Nome is empty, so
            // whether it prompts here depends on the Nome already in the row.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        /// <summary>
        /// Fills the floor, stair, _ListofAnagrafica and building lists, applies component
        /// defaults, and in "stima" mode replaces each characteristic still at "(non assegnato)"
        /// with getCoeffLabel's label for that table; Funzionalità is not among those replaced.
        /// </summary>
        public override void init()
        {
            base.init();
            // These lists are filled without a building filter; checkList later narrows floors and
            // stairs to the unit's Edificio. _ListofAnagrafica is built from the Codice field, the
            // others from Nome.
            _ListofPiani = component.fillStringList(zenlelixUnitaImmobiliare._ListofPiani, 400, "Nome", true);
            _ListofScale = component.fillStringList(zenlelixUnitaImmobiliare._ListofScale, 544, "Nome", true);
            _ListofAnagrafica = component.fillStringList(_ListofAnagrafica, 100, "Codice", true);
            _ListofEdifici = component.fillStringList(zenlelixUnitaImmobiliare._ListofEdifici, 408, "Nome", true);

            // component.setDefault runs after the lists exist and before the stima block, so the
            // "(non assegnato)" checks below see whatever defaults it applies.
            component.setDefault(this);

            if (getExt().Equals("stima"))
            {
                // setUICoeff runs once before any label lookup in this block.
                zenlelixProgettoStiImm.setUICoeff(component);

                // Only values still at "(non assegnato)" are replaced, so choices already stored
                // are kept; AltezzaInterna is looked up under the table key "Altezza", not its
                // property name.
                if (this.AltezzaInterna.Equals("(non assegnato)"))
                    AltezzaInterna = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Altezza",1);
                if (this.PosizionePiano.Equals("(non assegnato)"))
                    PosizionePiano = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "PosizionePiano",1);
                if (this.Prospetto.Equals("(non assegnato)"))
                    Prospetto = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Prospetto",1);
                if (this.ClasseEnergetica.Equals("(non assegnato)"))
                    ClasseEnergetica = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "ClasseEnergetica", 1);
                if (this.Orientamento.Equals("(non assegnato)"))
                    Orientamento = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Orientamento",1);
                if (this.Finiture.Equals("(non assegnato)"))
                    Finiture = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Finiture",1);
                if (this.Stato.Equals("(non assegnato)"))
                    Stato = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Stato",1);
                if (this.Estensione.Equals("(non assegnato)"))
                    Estensione = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Estensione",1);
                if (this.Luminosità.Equals("(non assegnato)"))
                    Luminosità = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Luminosità",1);
                if (this.Servizi.Equals("(non assegnato)"))
                    Servizi = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Servizi",1);
                if (this.Manutenzione.Equals("(non assegnato)"))
                    Manutenzione = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Manutenzione",1);
                if (this.Impianti.Equals("(non assegnato)"))
                    Impianti = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Impianti",1);
                if (this.Destinazione.Equals("(non assegnato)"))
                    Destinazione = zenlelixCoefficienteUnitaStiImm.getCoeffLabel(component, "Destinazione",1);
            }
        }
        #endregion

        #region info
        [Description("Edificio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {
            // Hands getCheckString the whole building list, while Piano and Scala hand over only
            // the first entry of theirs.
            get { return getCheckString("Edificio",zenlelixUnitaImmobiliare._ListofEdifici); }
            set { setVar("Edificio",value); }
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // Nome is the value that rooms, print filters, command filters, JSON children and
            // onRemoving use to find this unit's rows.
            set { setVar("Nome",value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione dell'unità immobiliare")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione",value); }
        }

        [Description("Piano")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Piano
        {
            get
            { 
                // Refreshes the shared floor list for this unit's Edificio on every read, then
                // passes its first entry to getCheckString; a null list gives "(non assegnato)"
                // without touching the row, and a non-null list must hold at least one entry for
                // the [0] index.
                checkList(); 
                if (!object.Equals(_ListofPiani, null))
                    return getCheckString("Piano",_ListofPiani[0]);
                else
                    return "(non assegnato)";     
            }
            
            // The value is stored as given, without checking it against the floor list.
            set { setVar("Piano",value); }
        }

        [Description("Num. di interno")]
        [Category("A) Generale")]
        public string Interno
        {
            get { return getVarS("Interno"); }
            set { setVar("Interno",value); }
        }

        [Description("Scala")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Scala
        {
            get
            { 
                // Same pattern as Piano, using the stair list refilled by the same checkList call.
                checkList(); 
                if (!object.Equals(_ListofScale, null))
                    return getCheckString("Scala",_ListofScale[0]);
                else
                    return "(non assegnato)";     
            }
            set { setVar("Scala", value); }
        }

        [DisplayName("Riscaldamento autonomo")]
        [Description("Riscaldamento autonomo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RiscAuto
        {
            get { return getVarB("RiscAuto"); }
            set { setVar("RiscAuto", value); }
        }

        [Description("Parametro di funzionalità")]
        [Category(catCaratteristiche1)]
        [Position(0,1,0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Funzionalità
        {
            // All characteristic getters pass "(non assegnato)" to getCheckString; init's stima
            // block compares against that exact text, and the building events below write it, so
            // the spelling must stay identical everywhere.
            get { return getCheckString("Funzionalità", "(non assegnato)"); }
            set { setVar("Funzionalità",value); }
        }

        [Description("Dotazione dei servizi")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Servizi
        {
            get { return getCheckString("Servizi", "(non assegnato)"); }
            set { setVar("Servizi", value); }
        }

        [Description("Stato degli impianti")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Impianti
        {
            get { return getCheckString("Impianti", "(non assegnato)"); }
            set { setVar("Impianti", value); }
        }

        [Description("Livello di manutenzione")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Manutenzione
        {
            get { return getCheckString("Manutenzione", "(non assegnato)"); }
            set { setVar("Manutenzione", value); }
        }

        [DisplayName("Classe energetica")]
        [Description("Classe energetica")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseEnergetica
        {
            get { return getCheckString("ClasseEnergetica", "(non assegnato)"); }
            set { setVar("ClasseEnergetica", value); }
        }

        [Description("Stato di conservazione")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            get { return getCheckString("Stato", "(non assegnato)"); }
            set { setVar("Stato", value); }
        }

        [Description("Qualità delle finiture")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Finiture
        {
            get { return getCheckString("Finiture", "(non assegnato)"); }
            set { setVar("Finiture", value); }
        }

        [DisplayName("Posizione del piano")]
        [Description("Parametro di piano")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string PosizionePiano
        {
            get { return getCheckString("PosizionePiano", "(non assegnato)"); }
            set { setVar("PosizionePiano", value); }
        }

        [DisplayName("Destinazione d'uso")]
        [Description("Destinazione d'uso")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Destinazione
        {
            get { return getCheckString("Destinazione", "(non assegnato)"); }
            set { setVar("Destinazione", value); }
        }

        [Description("Parametro di estensione")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Estensione
        {
            get { return getCheckString("Estensione", "(non assegnato)"); }
            set { setVar("Estensione", value); }
        }

        [Description("Caratteristica di luminosità")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Luminosità
        {
            get { return getCheckString("Luminosità", "(non assegnato)"); }
            set { setVar("Luminosità", value); }
        }

        [Description("Caratteristica di prospetto")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Prospetto
        {
            get { return getCheckString("Prospetto", "(non assegnato)"); }
            set { setVar("Prospetto",value); }
        }

        [Description("Caratteristica di orientamento")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", "(non assegnato)"); }
            set { setVar("Orientamento", value); }
        }

        [DisplayName("Altezza interna")]
        [Description("Caratteristica di altezza interna")]
        [Category(catCaratteristiche1)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string AltezzaInterna
        {
            get { return getCheckString("AltezzaInterna", "(non assegnato)"); }
            set { setVar("AltezzaInterna", value); }
        }

        [DisplayName("Coeff.funzionalità")]
        [Description("Coefficiente di funzionalità")]
        [Category(catCaratteristiche1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffFunzionalità
        {
            get { return getVarD("CoeffFunzionalità"); }
            set { setVar("CoeffFunzionalità", value); }
        }

        [DisplayName("Coeff.gamma")]
        [Description("Coefficiente gamma")]
        [Category(catCaratteristiche1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffGamma
        {
            // Read-only here and never assigned directly by this class; it shows whatever the data
            // row holds under CoeffGamma.
            get { return getVarD("CoeffGamma"); }
        }

        [DisplayName("Coeff.totale")]
        [Description("Coefficiente totale")]
        [Category(catCaratteristiche1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffTot
        {
            // Read-only like CoeffGamma; its value comes from the data row under CoeffTot.
            get { return getVarD("CoeffTot"); }
        }

        [DisplayName("Coeff.piano")]
        [Description("Coefficiente di piano")]
        [Category(catCaratteristiche1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffPiano
        {
            get { return getVarD("CoeffPiano"); }
            set { setVar("CoeffPiano", value); }
        }

        [DisplayName("Coeff.destinazione")]
        [Description("Coefficiente di destinazione")]
        [Category(catCaratteristiche1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffDestinazione
        {
            get { return getVarD("CoeffDestinazione"); }
            set { setVar("CoeffDestinazione", value); }
        }

        [Editor(typeof(zenlelixDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Data riscontro")]
        [Description("Data di riscontro dei prezzi")]
        [Category(catPrezzi)]
        public DateTime DataR
        {
            get { return getVarDateTime("DataR"); }
            set { setVar("DataR", value); }
        }
        
        [Description("Numero di mesi intercorrenti dalla data di stima e quella della rilevazione")]
        [Category(catPrezzi)]
        [Browsable(false)]
        public int nMesi
        {
            get
            {
                // Counts months from DataR to the current clock as days divided by 30, rounded by
                // Convert.ToInt16, which rounds halves to even: 75 days gives 2.5 and so 2, 105
                // days gives 3.5 and so 4. A DataR in the future gives a negative count, and every
                // read stores the result through setVarI.
                TimeSpan ts = DateTime.Now.Subtract(this.DataR);
                int nMesi = Convert.ToInt16(ts.TotalDays / 30.00);
                return setVarI("nMesi",nMesi);
            }
        }

        [DisplayName("Prezzo unitario")]
        [Description("Prezzo unitario di vendita [euro/mq]")]
        [Category(catPrezzi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pu
        {
            get { return getVarD("Pu"); }
            set { setVar("Pu",value); }
        }

        [Description("Prezzo di vendita dell'immobile [euro]")]
        [Category(catPrezzi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        [DisplayName("Reddito netto")]
        [Description("Reddito netto annuo [euro]")]
        [Category(catPrezzi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rn
        {
            get { return getVarD("Rn"); }
            set { setVar("Rn", value); }
        }

        [DisplayName("Coeff. globale")]
        [Description("Coeff.globale")]
        [Category(catMillesimi)]
        public double CoeffGlobale
        {
            get { return getVarD("CoeffGlobale"); }
            set { setVar("CoeffGlobale", value); }
        }

        [SdMAttribute(uSdM.m,uSdM.ft)]
        [DisplayName("Distanza dall'impianto")]
        [Description("Distanza dall'impianto di condizionamento")]
        [Category(catMillesimi)]
        public double DistanzaImpianto
        {
            get { return getVarD("DistanzaImpianto"); }
            set { setVar("DistanzaImpianto",value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Sup.virtuale vani")]
        [Description("Superficie virtuale vani")]
        [Category(catMillesimi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtualeVani
        {
            // Reading these derived surfaces recomputes them from the rooms and stores the result
            // with setVarD, so a grid refresh writes to the data row.
            get { return setVarD("SupVirtualeVani", getSuperficie(TipoSuperficie.virtuale_vani)); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Sup.virtuale")]
        [Description("Superficie virtuale")]
        [Category(catMillesimi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get { return setVarD("SupVirtuale", getSuperficie(TipoSuperficie.virtuale)); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Sup.radiante")]
        [Description("Superficie radiante")]
        [Category(catMillesimi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            // getSuperficie has no radiante_vani branch, so this reads and stores 0.
            get { return setVarD("SupRadiante", getSuperficie(TipoSuperficie.radiante_vani)); }
        }

        [SdMAttribute(uSdM.m,uSdM.ft)]
        [DisplayName("Quota")]
        [Description("Quota media dell'unità dal piano campagna")]
        [Category(catMillesimi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double quota_pc
        {
            get
            {
                // Taken from the floor whose Nome matches Piano, 0 when no floor matches, and
                // stored under quota_pc on every read.
                double q = getQuotaPc();
                setVar("quota_pc", q);
                return q;
            }
        }

        [Description("Tabelle millesimi separate da spazio:\r\nEs: A B P")]
        [Category(catMillesimi)]
        public string Tabelle
        {
            get { return getVarS("Tabelle"); }
            set { setVar("Tabelle", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Proprietario")]
        [Category("A) Generale")]
        [RefKey(2,"Anagrafica.Nominativo")]
        [Json(true)]
        public string Proprietario
        {
            get { return getVarS("Proprietario"); }
            set { setVar("Proprietario",value); }
        }

        [Description("Unità disabilitato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool Disabilitato
        {
            get
            {
                // An empty or "0" stored value is treated as false before getVarB is asked, so an
                // unset flag never reaches its parsing.
                string val = getVarS("Disabilitato");
                if (val.Equals("0") || val.Equals(""))
                    return false;
                return getVarB("Disabilitato"); 
            }
            set { setVar("Disabilitato", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Conduttore")]
        [Category("A) Generale")]
        [RefKey(2,"Anagrafica.Nominativo")]
        public string Conduttore
        {
            get { return getVarS("Conduttore"); }
            set { setVar("Conduttore",value); }
        }

        [Description("Layout")]
        [Category("A) Generale")]
        public string Layout
        {
            // Recomputed by getLayout from the rooms and stored on every read; with no setter,
            // copyFrom writes this key through setVar.
            get { return setVarS("Layout",getLayout()); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume")]
        [Category(catMillesimi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get 
            {
                // Sum of the rooms' VolumeVano, stored under Volume on every read; the Zona
                // termica action copies this value.
                double V = getVolumeVani();
                setVar("Volume",V);
                return V;
            }
        }
        #endregion

        #region superfici
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Utile lorda")]
        [Description("Superficie utile lorda")]
        [Category(catSuperfici)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupUtileLorda
        {
            get { return getVarD("SupUtileLorda"); }
            set { setVar("SupUtileLorda",value); }
        }

        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Principale")]
        [Description("Superficie principale")]
        [Category(catSuperfici)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupPrincipale
        {
            get { return getVarD("SupPrincipale"); }
            set { setVar("SupPrincipale",value); }
        }

        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Secondaria")]
        [Description("Superficie secondaria")]
        [Category(catSuperfici)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupSecondaria
        {
            get { return getVarD("SupSecondaria"); }
            set { setVar("SupSecondaria",value); }
        }

        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Ornamento")]
        [Description("Superficie pertinenze esclusive di ornamento: balconi,terrazzi,ecc")]
        [Category(catSuperfici)]
        [Position(99,1,0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupOrnamento
        {
            get { return getVarD("SupOrnamento"); }
            set { setVar("SupOrnamento",value); }
        }

        [DisplayName("Coeff.Omog.Ornamento")]
        [Description("Coeff. di omogeneizzazione di pertinenze esclusive di ornamento: balconi,terrazze,ecc")]
        [Category(catSuperfici)]
        [Position(99,1,0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Extended(true)]
        public double CoeffOrnamento
        {
            get { return getVarD("CoeffOrnamento"); }
            set { setVar("CoeffOrnamento", value); }
        }

        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Servizio")]
        [Description("Superficie pertinenze esclusive di servizio: soffitte,cantine,ecc")]
        [Category(catSuperfici)]
        [Position(99,1,0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupServizio
        {
            get { return getVarD("SupServizio"); }
            set { setVar("SupServizio",value); }
        }

        [DisplayName("Coeff.Omog.Servizio")]
        [Description("Coeff. di omogeneizzazione di pertinenze esclusive di servizio: soffitte,cantine,ecc")]
        [Category(catSuperfici)]
        [Position(99,1,0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Extended(true)]
        public double CoeffServizio
        {
            get { return getVarD("CoeffServizio"); }
            set { setVar("CoeffServizio", value); }
        }

        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Muri")]
        [Description("Superficie complessiva delle murature")]
        [Category(catSuperfici)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupMuri
        {
            get { return getVarD("SupMuri"); }
            set { setVar("SupMuri",value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Commerciale")]
        [Description("Superficie commerciale")]
        [Category(catSuperfici)]
        [Position(4,1,0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupComm
        {
            get { return getVarD("SupComm"); }
            set { setVar("SupComm",value); }
        }
        #endregion

        #region altre propietà
        [DisplayName("Balconi e terrazzi")]
        [Description("Presenza di balconi e/o terrazzi")]
        [Category(catPertinenze)]
        public string Balconi
        {
            // Read-only here; recalc("@activate") is what writes "si" or "no" to this key.
            get { return getVarS("Balconi"); }
        }

        [DisplayName("Posto auto")]
        [Description("Presenza di posti auto/moto")]
        [Category(catPertinenze)]
        public string PostoAuto
        {
            get { return getVarS("PostoAuto"); }
            set { setVar("PostoAuto", value); }
        }

        [DisplayName("Giardino")]
        [Description("Presenza di giardino/orto")]
        [Category(catPertinenze)]
        public string Giardino
        {
            get { return getVarS("Giardino"); }
            set { setVar("Giardino", value); }
        }

        [Editor(typeof(edsIncludeObjectsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Aree esterne")]
        [Description("Aree esterne")]
        [Category(catPertinenze)]
        public string[] AreeEsterne
        {
            get
            {
                // The getter also prepares the editor's choices in swap: one "AreaEsterna.<Nome>"
                // entry for each type 114 row, read 1-based.
                swap.title = "Aree esterne";
                int n = component.getDataCount(114);
                swap.selections = new string[n];
                for (int i = 1; i <= n; i++)
                {
                    zenlelixDataRow row = component.getZenlelixDataRow(114, i);
                    swap.selections[i - 1] = "AreaEsterna." + row.getS("Nome");
                }
                // An empty or "0" value means no areas and yields null rather than an empty array.
                string value = getVarS("AreeEsterne");
                if (value.Equals("") || value.Equals("0"))
                    return null;
                else
                {
                    // The stored form is ';'-joined "AreaEsterna.<Nome>" links. The result keeps
                    // the stored length, and an entry with another prefix, more than one dot or a
                    // name no longer found stays null: "AreaEsterna.Cortile;AreaEsterna.Orto" with
                    // Orto deleted gives ["AreaEsterna.Cortile", null].
                    string[] vars = value.Split(';');
                    string[] res = new string[vars.Length];
                    for (int i = 1; i <= vars.Length; i++)
                    {
                        string[] var = vars[i - 1].Split('.');
                        if (var.Length == 2 && var[0].Equals("AreaEsterna"))
                        {
                            // The link is rebuilt from the found object's own Nome.
                            zenlelixAreaEsterna areaEsterna = (zenlelixAreaEsterna)component.getObject(114, "Nome", var[1]);
                            if (areaEsterna != null)
                            {
                                res[i - 1] = "AreaEsterna." + areaEsterna.Nome;
                            }
                        }
                    }
                    return res;
                }
            }
            set
            {
                // Joins entries with ';' and no trailing separator; a null entry adds nothing, so
                // ["a", null, "b"] becomes "a;;b". The array itself must not be null, because its
                // Length is read first.
                string val = "";
                int n = value.Length;
                for (int i = 1; i <= n; i++)
                {
                    val += value[i - 1];
                    if (i < n)
                        val += ";";
                }
                setVar("AreeEsterne", val);
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Dati catastali")]
        [Description("Dati catastali")]
        [Category(catDatiCatastali)]
        public string DatiCatastali
        {
            get { return getVarS("DatiCatastali"); }
            set { setVar("DatiCatastali", value); }
        }
        #endregion

        #region Overrided function
        public override void draw(zenlelixDrawMode mode)
        {
            double OffsetX = 0;
            // viewmode 2 only adds an "OK" text at the origin; the floor loop below runs in every
            // mode.
            if (mode.viewmode == 2)
            {
                mode.cadView().addText(0, 0, "OK", 100);
            }
            // Floors are walked 1-based, and floors holding none of this unit's rooms are skipped
            // without moving the offset. After each drawn floor setGlobal raises the X offset by
            // 1000: with floors A and C holding rooms and B empty, A is drawn first, C after
            // setGlobal(1000), and the view ends at setGlobal(2000).
            int np = component.getDataCount(400);
            for (int i = 1; i <= np; i++)
            {
                zenlelixPiano piano = (zenlelixPiano)component.getObject(400, i);
                if (getNVani(piano.Nome) != 0)
                {
                    // The room count is read again on each pass, and a room is drawn only when
                    // both its Piano and its Unita match; each gets a fresh zenlelixDrawMode built
                    // from the caller's view, draw mode and show flags.
                    for (int j = 1; j <= component.getDataCount(407); j++)
                    {
                        zenlelixVano vano = (zenlelixVano)component.getObject(407, j);
                        if (vano.Piano.Equals(piano.Nome) && vano.Unita.Equals(this.Nome))
                        {
                            vano.draw(new zenlelixDrawMode(mode.view, mode.drawmode, mode.bShowChildreen, mode.bShowContainer));
                        }
                    }
                    OffsetX += 1000;
                    mode.cadView().setGlobal(OffsetX, 0, 1, 0);
                }
            }
        }

        #endregion

        #region Get Objects & helper
        public override int zenlelixType()
        {
            // The same number is written literally in add, getNextName and getObject calls below,
            // so it must stay in step with those.
            return 406;
        }

        public override int getIcon(int mode)
        {
            return 140;
        }

        public override int zenlelixParent()
        {
            // Parent type plus the Edificio/Nome field pair; onEvent reacts to removals and
            // renames of type 408 objects to keep Edificio consistent with it.
            return 408;
        }

        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Edificio","Nome"};
        }

        public override string objectName()
        {
            return "UnitaImmobiliare";
        }

        public override string objectListName()
        {
            return "Unità Immobiliari";
        }

        public override string getName()
        {
            return this.Nome;
        }

        public int getNumVani()
        {
            // Counts through the component's field-equality overloads: every room of this unit, or
            // only those of one Tipo.
            return component.getDataCount(407, "Unita", this.Nome);
        }

        public int getNumVani(string Tipo)
        {
            return component.getDataCount(407, "Unita", this.Nome, "Tipo", Tipo);
        }

        public int getNumLocali()
        {
            // Each count builds a filter string with any apostrophe in Nome doubled, so
            // "Dell'Orto" becomes 'Dell''Orto' inside the quotes. getNumServizi counts Bagno and
            // WC as getNumBagni does, plus Lavanderia.
            string filter = "Unita='" + this.Nome.Replace("'", "''") + "' AND (Tipo='Camera' OR Tipo='Soggiorno' OR Tipo='Pranzo')";
            return component.getDataCount(407, filter);
        }

        public int getNumBagni()
        {
            string filter = "Unita='" + this.Nome.Replace("'", "''") + "' AND (Tipo='Bagno' OR Tipo='WC')";
            return component.getDataCount(407, filter);
        }

        public int getNumServizi()
        {
            string filter = "Unita='" + this.Nome.Replace("'", "''") + "' AND (Tipo='Bagno' OR Tipo='WC' OR Tipo='Lavanderia')";
            return component.getDataCount(407, filter);
        }

        public int getNumBalconi()
        {
            string filter = "Unita='" + this.Nome.Replace("'", "''") + "' AND (Tipo='Balcone' OR Tipo='Loggia')";
            return component.getDataCount(407, filter);
        }

        public int getNumRipostigli()
        {
            string filter = "Unita='" + this.Nome.Replace("'", "''") + "' AND (Tipo='Cantina' OR Tipo='Ripostiglio')";
            return component.getDataCount(407, filter);
        }

        public bool includiInTavola()
        {
            return false;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Casts the source to this class, so it must be a unit, and copies through the setters.
        /// This method does not assign RiscAuto, DataR, CoeffFunzionalità, CoeffGlobale,
        /// DistanzaImpianto, PostoAuto, Giardino, AreeEsterne or DatiCatastali.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixUnitaImmobiliare iu = (zenlelixUnitaImmobiliare)zenlelixObj;
            this.Descrizione = iu.Descrizione;
            // Piano and Scala are read through the source's getters, which run checkList and
            // return getCheckString's choice rather than the raw row value.
            this.Piano = iu.Piano;
            this.Interno = iu.Interno;
            this.Scala = iu.Scala;
            this.ClasseEnergetica = iu.ClasseEnergetica;
            this.Stato               = iu.Stato;
            this.Finiture            = iu.Finiture;
            this.Estensione          = iu.Estensione;
            this.Luminosità          = iu.Luminosità;
            this.Prospetto           = iu.Prospetto;
            this.Orientamento        = iu.Orientamento;
            this.AltezzaInterna      = iu.AltezzaInterna;
            this.SupPrincipale       = iu.SupPrincipale;
            this.SupSecondaria       = iu.SupSecondaria;
            this.SupOrnamento        = iu.SupOrnamento;
            this.SupServizio         = iu.SupServizio;
            this.CoeffOrnamento      = iu.CoeffOrnamento;
            this.CoeffServizio       = iu.CoeffServizio;
            this.SupComm             = iu.SupComm;
            this.SupMuri             = iu.SupMuri;
            this.SupUtileLorda       = iu.SupUtileLorda;
            this.Pu                  = iu.Pu;
            this.Prezzo              = iu.Prezzo;
            this.Rn                  = iu.Rn;
            this.Conduttore          = iu.Conduttore;
            this.Funzionalità        = iu.Funzionalità;
            this.CoeffPiano          = iu.CoeffPiano;
            this.CoeffDestinazione   = iu.CoeffDestinazione;
            this.PosizionePiano      = iu.PosizionePiano;
            this.Destinazione        = iu.Destinazione;
            this.Proprietario        = iu.Proprietario;
            this.Disabilitato        = iu.Disabilitato;
            this.Manutenzione        = iu.Manutenzione;
            this.Servizi             = iu.Servizi;
            this.Impianti            = iu.Impianti;
            this.Edificio            = iu.Edificio;
            this.Tabelle             = iu.Tabelle;
            // Reading iu.Layout recomputes it from the source's rooms and stores it on the source
            // before it is written here.
            this.setVar("Layout", iu.Layout);
            // The interactive part is skipped for non-extended copies, for units without a Nome
            // and while the component is loading.
            if (bNotExtendedCopy)
                return;

            if (this.Nome.Equals(""))
                return;
            if (zenlelixComponent.bLoading)
                return;
            // Only a saved source (ID not 0) with a name triggers the prompts: first a new Nome
            // defaulting to the source's, then a floor defaulting to the source's Piano. An empty
            // answer keeps the current value.
            if (iu.ID != 0 && !iu.Nome.Equals(""))
            {
                string res1 = ""; ;
                res1 = zenlelixActionCommand.getInputString(component, this, "Nome", iu.Nome);
                if (!res1.Equals(""))
                    this.Nome = res1;

                string res2 = "";
                string[] list = null;
                // A local list filled from a null start without a building filter, kept apart from
                // the shared _ListofPiani.
                list = component.fillStringList(list, 400, "Nome", false);
                res2 = zenlelixActionCommand.getInputList(component, this, "Piano", list, iu.Piano, 250);
                if (!res2.Equals(""))
                    this.Piano = res2;

                // Rooms are found by the source's name, and the question shows how many there are.
                zenlelixObject[] olist = component.getObjects(407, "Unita", iu.Nome);
                if (!object.Equals(olist, null) && olist.Length > 0 && !iu.Nome.Equals(""))
                {
                    if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Copiare anche i vani(" + olist.Length + ")?"))
                    {
                        foreach (zenlelixObject o in olist)
                        {
                            zenlelixVano vano1 = (zenlelixVano)o;
                            // Each room is recreated with the next generated name, the floor
                            // answer res2, the source's coordinates from loadCoords(0), its Tipo
                            // and Tipologia, and this unit's Nome; res2 is passed even when empty,
                            // while this.Piano stays as copied in that case.
                            zenlelixVano vano = zenlelixVano.add(component, component.getNextName(407, ""), res2, vano1.loadCoords(0), vano1.Tipo,vano1.Tipologia, this.Nome);
                            if (vano != null)
                            {
                                // A subset of the source room's fields follows; fields not listed
                                // keep what zenlelixVano.add gave them.
                                vano.Unita                   = this.Nome;
                                vano.Orientamento       = vano1.Orientamento;
                                vano.Luminosità        = vano1.Luminosità;
                                vano.AltezzaInterna     = vano1.AltezzaInterna;
                                vano.Prospetto                = vano1.Prospetto;
                                vano.Utilizzazione         = vano1.Utilizzazione;
                                vano.SupVano            = vano1.SupVano;
                                vano.Hmedia            = vano1.Hmedia;
                                vano.SupRadiante       = vano1.SupRadiante;
                            }
                        }
                    }
                }
            }
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // Builds the property names hidden from the grid for the current extension; any other
            // extension gets an empty array.
            if (getExt().Equals("stima"))
            {
                list.AddRange(new string[] { "Funzionalità", "CoeffGlobale",  "SupVirtualeVani", "SupVirtuale", "Superficie", "SupRadiante", "quota_pc", "Tabelle","Volume", "CoeffFunzionalità", "DistanzaImpianto","CoeffPiano","CoeffDestinazione" });
                // In stima, Rn stays visible only when the resolved ProgettoStiImm.Metodo contains
                // "reddito" (case-sensitive), and DataR is hidden for the unit named by
                // ProgettoStiImm.UnitàImmobiliare.
                if (!zenlelixParser.resolve(component, "ProgettoStiImm.Metodo").Contains("reddito"))
                    list.AddRange(new string[] { "Rn" });
                string uid = zenlelixParser.resolve(component, "ProgettoStiImm.UnitàImmobiliare");
                if(Nome==uid)
                    list.AddRange(new string[] { "DataR"});

            }
            else if (getExt().Equals("condo"))
            {
                // condo hides the price, valuation and characteristic fields, leaving the
                // millesimal-table ones such as CoeffGlobale, SupVirtuale and Tabelle visible.
                list.AddRange(new string[] {"LivelloAmbiente","ParcheggiAmbiente","VerdeAmbiente","ServiziAmbiente", "CoeffAlfa", "AltezzaInterna", "CoeffGamma", "CoeffTot", "DataR", "nMesi", "Pu", "Prezzo", "Rn", "CoeffGlobale", "Orientamento", "Prospetto", "Luminosità", "Estensione", "Finiture", "Stato", "ClasseEnergetica", "Manutenzione", "Impianti", "Servizi", "DotazioniEdificio", "TipologiaEdificio", "StatoEdificio","CoeffBeta","Bagni","Camere","Cucina","Balconi","Ripostigli","Locali"});
            }
            return list.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            // Plain concatenation: for extension "condo" the path is getOutputPath() followed by
            // condo\object.UnitaImmobiliare.docx; the list template differs only in the file name.
            return component.getOutputPath() + getExt() + "\\object.UnitaImmobiliare.docx";
        }

        public override string getDataListTemplate(int mode)
        {
            return component.getOutputPath() + getExt() + "\\list.UnitaImmobiliare.docx";
        }

        public override void setPrintObjectOption(int mode, zenlelixPrintDocument print)
        {
            // Printing this unit restricts type 407 rows to those whose Unita equals Nome, with
            // apostrophes doubled.
            print.addFilter(407, "Unita='" + this.Nome.Replace("'", "''") + "'");
        }

        public override bool isAlternativeNew()
        {
            // True only for condo and stima; onAlternativeNewObject then shows the wizard for this
            // type.
            return getExt().Equals("condo") || getExt().Equals("stima");
        }

        public override void onAlternativeNewObject()
        {
            zenlelixActionCommand.ShowWizard(component, this, zenlelixType(), 0);
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            // File-dialog filter in description|pattern form, the same for export and import.
            return "Unità(file in formato unità)|*.txt";
        }

        public override bool saveExternalData(string filename,string filter)
        {
            string sep = ";";
            // Writes a '#' header, then one Nome;Descrizione;Piano;Interno line per object of this
            // type. Piano is the raw row value, not the getter's choice. Fields are written as
            // they are, so a Descrizione containing ';' yields five fields, and loadExternalData
            // skips such a line.
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("#Nome" + sep + "Descrizione" + sep + "Piano" + sep + "Interno");
            zenlelixObject[] us = component.getObjects(zenlelixType());
            if (!object.Equals(us, null))
            {
                for (int i = 1; i <= us.Length; i++)
                {
                    zenlelixUnitaImmobiliare u = (zenlelixUnitaImmobiliare)us[i - 1];
                    sw.WriteLine(u.Nome + sep + u.Descrizione + sep + u.getVarS("Piano") + sep + u.Interno);
                }
            }
            // The writer is closed only on this path; it returns true whenever no exception
            // occurs.
            sw.Close();
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Unità(file in formato unità)|*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            // Only names ending in lowercase ".txt" are accepted; any other returns false before
            // the file is opened.
            if (!filename.EndsWith(".txt"))
                return false;
            zenlelixTerritorio t = (zenlelixTerritorio)component.getTerritorio();
            int line = 0;
            // Progress state on the component is updated with the number of each line read.
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string sLine;
            StreamReader sr = new StreamReader(filename);
            while ((sLine = sr.ReadLine()) != null)
            {
                line++;
                component.executeProcessLabel = "Caricamento dati " + line;
                // Blank lines and lines starting with '#', including the header written by
                // saveExternalData, are skipped; only lines with exactly four ';' fields create a
                // unit.
                if (!sLine.Equals("") && !sLine.StartsWith("#"))
                {
                    string[] vals = sLine.Split(';');
                    if (vals.Length == 4)
                    {
                        string Nome = vals[0];
                        string Descrizione = vals[1];
                        string Scala = vals[2];
                        string Interno = vals[3];
                        // Arguments reach add by position: the third field becomes piano, this
                        // object's Nome becomes edificio and scala is the fixed "1", so an empty
                        // first field makes add generate a name with prefix "1".
                        add(component, Nome, Descrizione, this.Nome, "1", Scala, Interno);
                    }
                }
            }
            sr.Close();
            // Returns true even when no line produced a unit.
            return true;
        }

        public override void exportModel(XmlWriter writer,string format)
        {
            // Emits an element named by objectName with Nome, Descrizione and Piano; Piano goes
            // through its getter, so checkList runs during export.
            writer.WriteStartElement(objectName());
            writer.WriteElementString("Nome", this.Nome);
            writer.WriteElementString("Descrizione", this.Descrizione);
            writer.WriteElementString("Piano", this.Piano);
            writer.WriteEndElement();
        }

        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            // Serializes this unit's type 407 rows, matched by Unita, under the "Vani" key.
            strJson = component.childrenToJson(strJson, "Vani", 407,"Unita",this.Nome);
            return strJson;
        }
        #endregion

        #region static methods
        public static zenlelixUnitaImmobiliare add(zenlelixComponent component, string Nome, string descrizione, string edificio, string scala, string piano, string interno)
        {
            // Takes the object at index 0 of this type, gives it a new data row and defaults, then
            // fills it; it is registered with addNewObject only after every field is set.
            zenlelixUnitaImmobiliare ui = (zenlelixUnitaImmobiliare)component.getObject(406,0);
            ui.createDataRow();
            ui.setDefault();
            // With an empty Nome the name is generated with scala as prefix: scala "B" calls
            // getNextName(406, "B"), and an empty scala gives an empty prefix.
            if (!Nome.Equals(""))
                ui.Nome = Nome;
            else
            {
                string prefix = "";
                if (!scala.Equals(""))
                    prefix = scala;
                ui.Nome = component.getNextName(406,prefix);
            }
            ui.Descrizione = descrizione;
            ui.Edificio = edificio;
            ui.Scala = scala;
            ui.Piano = piano;
            ui.Interno = interno;
            component.addNewObject(ui);
            return ui;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // For list command 1 in mode 0, sets the visible columns per extension as
            // ';'-separated names; other commands and modes pass through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                if (getExt().Equals("stima"))
                    ac.columns = "Nome;Edificio;Descrizione;Layout;Piano;SupLorda;SupComm;Prezzo;Pu";
                else if (getExt().Equals("condo"))
                    ac.columns = "Nome;Edificio;Descrizione;Layout;Piano;SupComm;SupLorda;Tabelle;SupVirtualeVani;CoeffGlobale;SupVirtuale;Tabelle";
            }
            return ac;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // The menu is keyed by title, so titles must stay unique for Dictionary.Add.
            // ExecuteAction finds the chosen entry again with getCommandKey and compares titles,
            // so renaming a title here also changes which branch runs there.
            Dictionary<string, zenlelixActionCommand> map = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand action = new zenlelixActionCommand(this.component, this);
            action.cmd = 6;
            action.ot_type = this.zenlelixType();
            action.objID = this.ID;
            action.title = "Proprietà";
            action.icon = 14;
            action.bDataListView = true;
            map.Add(action.title, action);

            action = new zenlelixActionCommand(this.component, this);
            action.cmd = 1;
            action.ot_type = 407;
            // Opens this unit's rooms read-only, filtered by Nome with apostrophes doubled.
            action.filter = "Unita='" + this.Nome.Replace("'", "''") + "'";
            action.bRO = true;
            action.title = "Vani";
            action.icon = 1012;
            action.bDataEditView = true;
            action.bDataListView = true;
            action.bDataTreeView = false;
            map.Add(action.title, action);

            action = new zenlelixActionCommand(this.component, this);
            // cmd becomes map.Count + 1, which is 3 here because two entries precede it.
            action.cmd = map.Count + 1;
            action.bSend2obj = true;
            action.ot_type = this.zenlelixType();
            action.objID = this.ID;
            action.title = "Aggiorna vani e superfici";
            action.icon = 1087;
            action.bDataEditView = true;
            action.bDataTreeView = false;
            map.Add(action.title, action);

            action = new zenlelixActionCommand(this.component, this);
            action.cmd = 5;
            action.ot_type = this.zenlelixType();
            action.objID = this.ID;
            action.drawmode = 0;
            action.title = "Disegna";
            action.icon = 1058;
            action.bDataEditView = true;
            action.bDataListView = true;
            map.Add(action.title, action);

            action = new zenlelixActionCommand(this.component, this);
            // Both drawing entries use cmd 5 and differ only by drawmode 0 or 1.
            action.cmd = 5;
            action.ot_type = this.zenlelixType();
            action.objID = this.ID;
            action.drawmode = 1;
            action.title = "Disegna 3D";
            action.icon = 413;
            action.bDataEditView = true;
            action.bDataListView = true;
            map.Add(action.title, action);
            return map;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 recalculates the name in param3, runs the base handler and returns true
            // whatever the base returns.
            if (action == 99)
            {
                recalc(param3);
                base.ExecuteAction(sender, action, param1, param2, param3);
                return true;
            }


            // Maps the numeric action back to a menu title built by getCommands.
            string command = component.getCommandKey(getCommands(), action);
            if (command.Equals("Aggiorna vani e superfici"))
            {
                // updateVars has an empty body, so this runs recalc("@update") and refresh and
                // returns true without reaching the base handler.
                this.updateVars();
                recalc("@update");
                refresh();
                return true;
            }
            else if (command.Equals("Zona termica"))
            {
                // Copies the unit's utile lorda surface, volume and description into the first
                // zenlelixZonaTermica object, with fixed GG and eta. The edit view is then opened,
                // and the call continues into the base handler.
                zenlelixZonaTermica zt = (zenlelixZonaTermica)component.getObject(508,1);
                if (!object.Equals(zt, null))
                {
                    zt.Descrizione = this.Descrizione;
                    zt.Apav = this.SupUtileLorda;
                    zt.Vlordo = this.Volume;
                    zt.GG = 2190;
                    zt.eta = 1.0;
                    zenlelixActionCommand.ShowDataEdit(component, this, zt.zenlelixType(), zt.ID);
                }
            }
            // The Zona termica branch and any unmatched action end in the base handler.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override List<zenlelixObjectEvent> getListener()
        {
            // Subscribes to removal of type 407 and 408 objects and to a change of a type 408
            // object's Nome; onEvent handles these three cases.
            return new List<zenlelixObjectEvent>()
            { 
                new zenlelixObjectEvent(event_type.removeObject,this.zenlelixType(),407),
                new zenlelixObjectEvent(event_type.removeObject,this.zenlelixType(),408),
                new zenlelixObjectEvent(event_type.changeProperty,this.zenlelixType(),408,"Nome")
            };
        }

        public override void onEvent(zenlelixObjectEvent objEvent)
        {
            // A removed room belongs to this unit when its Unita equals Nome; the unit then
            // refreshes its stored surfaces through recalc("@remove_vano").
            if(objEvent.type == event_type.removeObject && objEvent.ot_type_event == 407 && objEvent.toRemove.getVarS("Unita").Equals(this.Nome))
            {
                recalc("@remove_vano");
            }else if (objEvent.type == event_type.removeObject && objEvent.ot_type_event == 408 && objEvent.toRemove.getVarS("Nome").Equals(this.Edificio))
            {
                // When the unit's building is removed, Edificio falls back to "(non assegnato)".
                Edificio = "(non assegnato)";
            }
            else if (objEvent.type == event_type.changeProperty && objEvent.ot_type_event == 408 && objEvent.name.Equals("Nome") && 
                !object.Equals(component.getObject(objEvent.ot_type_event,objEvent.IDChange), null) && objEvent.oldValue.Equals(Edificio))
            {
                // On a building rename whose old value equals Edificio, and whose object can still
                // be fetched, Edificio is reset to "(non assegnato)" rather than taking the new
                // name.
                Edificio = "(non assegnato)";
            }
        }

        public override int onRemoving()
        {
            int n = 0;
            // The component is told about the rooms first, then every room whose Unita equals Nome
            // is removed; the return is that removal count, since n stays 0.
            component.onRemoving(407, "Unita",this.Nome);
            return n + component.removeObjects(407, "Unita", Nome);
        }

        public void removeAreaEsterna(string linkName)
        {
            // Rewrites the list only when exactly one entry matched: with ["AreaEsterna.A",
            // "AreaEsterna.A"], removing AreaEsterna.A leaves 0 entries against an expected 1, so
            // nothing is saved.
            string[] ares = AreeEsterne;
            if (!object.Equals(ares, null) && ares.Length >0 && ExtStrings.existsString(linkName, ares))
            {
                List<string> list = new List<string>();
                foreach(string ae in ares)
                    if(!ae.Equals(linkName))
                        list.Add(ae);
                if(list.Count == ares.Length-1)
                    AreeEsterne = list.ToArray();
            }
        }

        public void setDefaultPosizionePiano()
        {
            // Thresholds on the floor's quota_pc: up to 6 gives "piano basso", above 6 up to 9
            // "piano intermedio", above 9 "piano alto". So 7.5 gives "piano intermedio", and a
            // unit with no matching floor reads 0 and gets "piano basso".
            double q = getQuotaPc();
            if (q <= 6)
                PosizionePiano = "piano basso";
            else if (q <= 9)
                PosizionePiano = "piano intermedio";
            else
                PosizionePiano = "piano alto";
        }

        public void setDefaultTabelle()
        {
            // Joins the Nome of each type 3009 object not flagged Disabilitato with single spaces,
            // the "A B P" form Tabelle describes: A, a disabled B and P give "A P". When none
            // qualify, Tabelle keeps its old value.
            string val = "";
            zenlelixObject[] list = component.getObjects(3009);
            if (!object.Equals(list,null))
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    if (!list[i - 1].getVarB("Disabilitato"))
                    {
                        if (!val.Equals(""))
                            val += " ";
                        val += list[i - 1].getVarS("Nome");
                    }
                }
            }
            if (!val.Equals(""))
                Tabelle = val;
        }

        public string getLayout()
        {
            string l="";
            bool bSoggiorno =false;
            bool bSoggiornoCucina =false;
            bool bCucina=false;
            int iLetto =0;
            int iBagno =0;
            bool bRipostiglio =false;
            // Only destinations starting with "abitazioni" are built from the rooms; exactly
            // "negozi", "uffici", "autorimessa" and "magazzini" map to NEG, UFF, BOX and DEP, and
            // any other destination gives "".
            if (this.Destinazione.StartsWith("abitazioni"))
            {
                zenlelixObject[] list = component.getObjects(407, "Unita", this.Nome);
                if (!object.Equals(list, null))
                {
                    foreach (zenlelixObject o in list)
                    {
                        // Camera and Letto both count as bedrooms and WC and Bagno as baths; room
                        // types not named here, such as Pranzo, leave no token.
                        string tipo = o.getVarS("Tipo");
                        if (tipo.Equals("Soggiorno"))
                            bSoggiorno = true;
                        else if (tipo.Equals("Soggiorno-Cucina"))
                            bSoggiornoCucina = true;
                        else if (tipo.Equals("Cucina"))
                            bCucina = true;
                        else if (tipo.Equals("WC") || tipo.Equals("Bagno"))
                            iBagno++;
                        else if (tipo.Equals("Camera") || tipo.Equals("Letto"))
                            iLetto++;
                        else if (tipo.Equals("Ripostiglio"))
                            bRipostiglio = true;
                    }
                }
                // Tokens are joined with '+' in the fixed order S, SK, K, L, WC, R, with a count
                // only above 1: Soggiorno, Cucina, two Camera, a Bagno and a WC give "S+K+2L+2WC".
                if (bSoggiorno)
                {
                    if (!l.Equals("")) l += "+";
                    l += "S";
                }
                if (bSoggiornoCucina)
                {
                    if (!l.Equals("")) l += "+";
                    l += "SK";
                }
                if (bCucina)
                {
                    if (!l.Equals("")) l += "+";
                    l += "K";
                }
                if (iLetto > 0)
                {
                    if (!l.Equals("")) l += "+";
                    if (iLetto > 1)
                        l += iLetto + "L";
                    else
                        l += "L";
                }
                if (iBagno > 0)
                {
                    if (!l.Equals("")) l += "+";
                    if (iBagno > 1)
                        l += iBagno + "WC";
                    else
                        l += "WC";
                }
                if (bRipostiglio)
                {
                    if (!l.Equals("")) l += "+";
                    l += "R";
                }
            }
            else if (this.Destinazione.Equals("negozi"))
                l = "NEG";
            else if (this.Destinazione.Equals("uffici"))
                l = "UFF";
            else if (this.Destinazione.Equals("autorimessa"))
                l = "BOX";
            else if (this.Destinazione.Equals("magazzini"))
                l = "DEP";
            return l;
        }

        public void checkList()
        {
            // Narrows the shared floor and stair lists to rows whose Edificio equals this unit's,
            // with apostrophes doubled. An empty Edificio leaves the lists as they are, while
            // "(non assegnato)" is used as a literal filter value.
            if (!this.Edificio.Equals(""))
            {
                _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", "Edificio='" + Edificio.Replace("'", "''") + "'", true);
                _ListofScale = component.fillStringList(_ListofScale, 544, "Nome", "Edificio='" + Edificio.Replace("'", "''") + "'", true);
            }
        }

        public override int copyElements(zenlelixObject dest, int ot_type)
        {
            int n = 0;
            // Copies rooms only between two units and only when asked for type 407; anything else
            // returns 0.
            if (dest.zenlelixType() != this.zenlelixType() || ot_type != 407)
                return n;
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
            if (object.Equals(vani, null))
                return n;
            string Unita = dest.getVarS("Nome");
            for (int i = 1; i <= vani.Length; i++)
            {
                // Each new room gets a data row and defaults before its fields are set, then Tipo
                // and SupVano from the source row, the destination's Nome and raw Piano, and
                // Utilizzazione equal to its Tipo; the count created is returned.
                zenlelixVano vano = new zenlelixVano(this.component);
                vano.createDataRow();
                vano.setDefault();
                vano.Tipo = vani[i-1].get("Tipo");
                vano.SupVano = vani[i-1].getD("SupVano");
                vano.Unita = Unita;
                vano.Piano = dest.getVarS("Piano");
                vano.Utilizzazione = vano.Tipo;
                component.addNewObject(vano);
                n++;
            }
            return n;
        }

        public double getSuperficie(TipoSuperficie ts)
        {
            double res = 0.0;
            string tipo = "";
            // A null room array returns 0 before any branch, even for commerciale and utile_lorda,
            // which would otherwise add SupMuri.
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407,"Unita",Nome);

            if(object.Equals(vani,null))
                return 0;

            // commerciale takes element [1] of getStatisticData over the rooms' SupComm values and
            // adds the stored SupMuri.
            if (ts == TipoSuperficie.commerciale)
                return component.getStatisticData(407, "SupComm", "Unita", Nome)[1] + SupMuri;
            else if (ts == TipoSuperficie.principale)
            {
                // principale sums SupVano over Camera, Cucina, Soggiorno, Pranzo and WC rooms.
                foreach (zenlelixDataRow vano in vani)
                {
                    tipo = vano.getS("Tipo");
                    if (tipo.Equals("Camera") || tipo.Equals("Cucina") || tipo.Equals("Soggiorno") || tipo.Equals("Pranzo") || tipo.Equals("WC"))
                        res += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.secondaria)
            {
                // secondaria also lists WC, so a WC room's area is counted in both principale and
                // secondaria.
                foreach (zenlelixDataRow vano in vani)
                {
                    tipo = vano.getS("Tipo");
                    if (tipo.Equals("Bagno") || tipo.Equals("Corridoio") || tipo.Equals("WC") || 
                        tipo.Equals("Ripostiglio") || tipo.Equals("Disimpegno") || 
                        tipo.Equals("Scala") || tipo.Equals("Ingresso"))
                        res += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.ornamento)
            {
                foreach (zenlelixDataRow vano in vani)
                {
                    // ornamento takes Balcone, Loggia and Portico, the same three types that
                    // utile_lorda and muri leave out.
                    if (vano.getS("Tipo").Equals("Balcone") || vano.getS("Tipo").Equals("Loggia") || vano.getS("Tipo").Equals("Portico"))
                        res += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.servizio)
            {
                foreach (zenlelixDataRow vano in vani)
                {
                    // servizio counts only Cantina rooms.
                    if (vano.getS("Tipo").Equals("Cantina"))
                        res += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.utile_lorda)
            {
                // utile_lorda sums every room except Balcone, Loggia and Portico, then adds the
                // stored SupMuri.
                foreach (zenlelixDataRow vano in vani)
                {
                    tipo = vano.getS("Tipo");
                    if(vano.getS("Tipo").Equals("Balcone") || vano.getS("Tipo").Equals("Loggia") || vano.getS("Tipo").Equals("Portico"))
                        continue;
                    res += vano.getD("SupVano");
                }
                return res + SupMuri;
            }
            else if (ts == TipoSuperficie.virtuale_vani)
            {
                // virtuale_vani is the plain sum of the rooms' SupVirtuale.
                foreach (zenlelixDataRow vano in vani)
                    res += vano.getD("SupVirtuale");
                return res;
            }
            else if (ts == TipoSuperficie.virtuale)
            {
                // virtuale scales the same sum by CoeffGlobale: 80 with a coefficient of 1.1 gives
                // 88.
                foreach (zenlelixDataRow vano in vani)
                    res += vano.getD("SupVirtuale");
                return res*CoeffGlobale;
            }
            else if (ts == TipoSuperficie.muri && SupUtileLorda > 0)
            {
                // muri works backwards from the stored SupUtileLorda, minus the non-ornament
                // rooms, and only when SupUtileLorda is above 0. With rooms of 88 and SupMuri 12,
                // utile_lorda gives 100 and muri then gives 100 - 88 = 12 again, so
                // recalc("@update") keeps SupMuri steady while computing both in turn.
                foreach (zenlelixDataRow vano in vani)
                {
                    tipo = vano.getS("Tipo");
                    if (tipo.Equals("Balcone") || tipo.Equals("Loggia") || tipo.Equals("Portico"))
                        continue;
                    res += vano.getD("SupVano");
                }
                return this.SupUtileLorda - res;
            }
            // principale, secondaria, ornamento and servizio return their sums here; muri with
            // SupUtileLorda not above 0 returns 0 here.
            return res;

        }

        public void updateVars()
        {

        }

        public int getNPiani()
        {
            // Sums, over every floor, this unit's rooms on that floor, so rooms whose Piano names
            // no listed floor are not counted.
            int n = 0;
            int np = component.getDataCount(400);
            for (int i = 1; i <= np; i++)
            {
                zenlelixPiano piano = (zenlelixPiano)component.getObject(400,i);
                n += getNVani(piano.Nome);
            }
            return n;
        }

        public int getNVani(string Piano)
        {
            return component.getDataCount(407,"Unita",Nome,"Piano",Piano);
        }

        public bool isAscensore()
        {
            // Reads the Ascensore flag of the type 408 object at index 1, not the building named
            // by Edificio; false when there is none.
            zenlelixEdificio ed = (zenlelixEdificio)component.getObject(408, 1);
            if (!object.Equals(ed, null) && ed.Ascensore)
                return true;
            return false;
        }

        public double getVolumeVani()
        {
            double V = 0;
            // Sum of VolumeVano over this unit's rooms, 0 when there are none.
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
            if (!object.Equals(vani, null))
            {
                foreach(zenlelixDataRow vano in vani)
                    V += vano.getD("VolumeVano");
            }
            return V;
        }

        public double getQuotaPc()
        {
            // The floor is found by the Piano getter's value, so the lists are refreshed through
            // checkList first; 0 when no floor has that Nome.
            zenlelixPiano piano = (zenlelixPiano)component.getObject(400,"Nome",Piano);
            if (!object.Equals(piano, null))
            {
                return piano.quota_pc;
            }
            return 0;
        }

        /// <summary>
        /// In "condo" mode the first zenlelixCalcoloTabMil object computes the unit's coefficients.
        /// In "stima" mode the building named by Edificio feeds the building and area coefficients
        /// into the unit's data row. If that object is missing, nothing changes.
        /// </summary>
        public void updateCoeff()
        {
            if (getExt().Equals("condo"))
            {
                zenlelixCalcoloTabMil ctm = (zenlelixCalcoloTabMil)component.getObject(3006, 1);
                if (!object.Equals(ctm, null))
                {
                    // After calcCoeffUnita runs on this unit, SupVirtuale is rewritten as the
                    // rooms' summed SupVirtuale times CoeffGlobale.
                    ctm.calcCoeffUnita(this);
                    this.setVar("SupVirtuale", this.getSuperficie(TipoSuperficie.virtuale));
                }
            }
            else if (getExt().Equals("stima"))
            {
                zenlelixEdificio ed = (zenlelixEdificio)component.getObject(408, "Nome", Edificio);
                if (!object.Equals(ed, null))
                {
                    // Building and territory coefficients are computed first and passed, together
                    // with this unit's data row fetched by index, to calcCoeffUnita.
                    double ce = zenlelixProgettoStiImm.calcCoeffEdificio(component, ed);
                    double ct = zenlelixProgettoStiImm.calcCoeffTerritorio(component, ed);
                    zenlelixProgettoStiImm.calcCoeffUnita(component,ce,ct,component.getZenlelixDataRow(this.zenlelixType(), index));
                }
            }
        }

        public bool HasTipoVani(string[] tipi)
        {
            // True as soon as any room of this unit has a Tipo in tipi; comparison is exact and
            // case-sensitive.
            zenlelixObject[] vani = component.getObjects(407, "Unita", Nome);
            if (!object.Equals(vani, null))
            {
                foreach (zenlelixObject o in vani)
                {
                    foreach (string tipo in tipi)
                        if (o.getVarS("Tipo").Equals(tipo))
                            return true;
                }
            }
            return false;
        }
        
        public override double calc(object sender, string varname, double value)
        {
            // Maps a property name to its surface calculation; "SupServizi" selects servizio, and
            // unknown names return value unchanged.
            if (varname.Equals("Commerciale") || varname.Equals("SupComm"))
                return getSuperficie(TipoSuperficie.commerciale);
            else if (varname.Equals("SupPrincipale"))
                return getSuperficie(TipoSuperficie.principale);
            else if (varname.Equals("SupSecondaria"))
                return getSuperficie(TipoSuperficie.secondaria);
            else if (varname.Equals("SupServizi"))
                return getSuperficie(TipoSuperficie.servizio);
            else if (varname.Equals("SupOrnamento"))
                return getSuperficie(TipoSuperficie.ornamento);
            else if (varname.Equals("SupUtileLorda"))
                return getSuperficie(TipoSuperficie.utile_lorda);
            else if (varname.Equals("SupMuri"))
                return getSuperficie(TipoSuperficie.muri);
            return value;
        }

        public override bool recalc(string name)
            {
                // An empty name refreshes price and coefficients: Prezzo 150000 and SupComm 75
                // give Pu 2000, while SupComm 0 leaves Pu as it was rather than dividing by zero.
                if (name.Equals(""))
                {
                    // Pu e Prezzo
                    if(this.SupComm>0)
                        Pu=this.Prezzo / this.SupComm;

                    updateCoeff();

                    return true;
                } else if (name.Equals("@update"))
                {
                    // @update writes each stored surface with setVar, bypassing the setters;
                    // SupComm is computed before SupUtileLorda and SupMuri, so it adds the SupMuri
                    // stored before this call.
                    this.setVar("SupPrincipale",this.getSuperficie(TipoSuperficie.principale));
                    this.setVar("SupSecondaria", this.getSuperficie(TipoSuperficie.secondaria));
                    this.setVar("SupOrnamento", this.getSuperficie(TipoSuperficie.ornamento));
                    this.setVar("SupServizio", this.getSuperficie(TipoSuperficie.servizio));
                    this.setVar("SupComm", this.getSuperficie(TipoSuperficie.commerciale));
                    this.setVar("SupUtileLorda", this.getSuperficie(TipoSuperficie.utile_lorda));
                    this.setVar("SupMuri", this.getSuperficie(TipoSuperficie.muri));
                    // Pu uses the SupComm just written above.
                    if (this.SupComm > 0)
                        Pu = this.Prezzo / this.SupComm;
                    // After updateCoeff this branch falls through to the checks at the end and
                    // returns false, since "@update" is in neither list.
                    updateCoeff();

                }
                else if (name.Equals("@activate"))
                {
                    // @activate sets Balconi to "si" when any room is a Balcone or Terrazzo;
                    // Loggia does not count here.
                    if (HasTipoVani(new string[] { "Balcone","Terrazzo"}))
                        setVarS("Balconi", "si");
                    else
                        setVarS("Balconi", "no");
                    
                    updateCoeff();
                    return true;
                }else if (name.Equals("@print"))
                {
                    return true;
                }
                else if (name.Equals("@remove_vano"))
                {
                    // Room removal updates five surfaces through the property setters;
                    // SupUtileLorda, SupMuri, Pu and the coefficients are not recomputed in this
                    // branch.
                    this.SupPrincipale = this.getSuperficie(TipoSuperficie.principale);
                    this.SupSecondaria = this.getSuperficie(TipoSuperficie.secondaria   );
                    this.SupOrnamento  = this.getSuperficie(TipoSuperficie.ornamento    );
                    this.SupServizio   = this.getSuperficie(TipoSuperficie.servizio     );
                    this.SupComm       = this.getSuperficie(TipoSuperficie.commerciale  );
                    return true;
                }
                else if (ExtStrings.existsString(name, "SupComm;Prezzo"))
                {
                    // Pu
                    if (this.SupComm > 0)
                        Pu = Prezzo / SupComm;
                    return true;
                }
                else if (ExtStrings.existsString(name, "ClasseEnergetica;Stato;Finiture;PosizionePiano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;AltezzaInterna"))
                {
                    // A change to any of these characteristics reruns updateCoeff.
                    updateCoeff();
                    return true;
                }
                // An empty name never gets here because the first branch returned; PosizionePiano
                // and Destinazione were caught just above, so Funzionalità is the name still
                // answered true here, with no recalculation. Every other name returns false.
                if (name.Equals("") || ExtStrings.existsString(name, "Funzionalità;PosizionePiano;Destinazione") )
                {

                    return true;
                }

                return false;
            }
        
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Proprietario") || varname.Equals("Conduttore"))
            {
                // Proprietario and Conduttore open a selection of type 100 objects and return the
                // chosen Nominativo, or "(non assegnato)" when nothing is chosen.
                zenlelixAnagrafica ana = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component, this,"Seleziona da lista anagrafica",100,"",true);
                if (!object.Equals(ana, null))
                    return ana.Nominativo;
                else
                    return "(non assegnato)";
            }
            else if (varname.Equals("Piano"))
            {
                // Piano is chosen from the full floor list, not the one checkList filters by
                // building.
                zenlelixPiano piano = (zenlelixPiano)zenlelixActionCommand.SelectByListEditor(component,this, "Seleziona da lista",400, "",true);
                if (!object.Equals(piano, null))
                    return piano.Nome;
                else
                    return "(non assegnato)";
            }
            else if (varname.Equals("DatiCatastali"))
            {
                // The choice is returned as Comune.Foglio.Particella, so comune X, foglio 12 and
                // particella 345 give "X.12.345"; cancelling gives an empty string, unlike the
                // other branches.
                zenlelixDatiCatastali dc = (zenlelixDatiCatastali)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 222, "",true);
                if (!object.Equals(dc, null))
                    return dc.Comune+"."+dc.Foglio+"."+dc.Particella;
                else
                    return "";
            }
            // Names without a lookup keep the value passed in.
            return value;
        }
        #endregion
    }
}
