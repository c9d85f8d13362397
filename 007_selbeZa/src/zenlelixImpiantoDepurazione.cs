/*
 * Models a wastewater treatment plant as a property-grid object. User inputs (population
 * equivalent, per-capita loads, sewer type and coefficients) are stored with setVar, and
 * calcParametriIngresso turns them into pollutant loads, inlet concentrations and design flows.
 * The plant type text Tipo drives the rest. setVars switches the compartment flags,
 * setModelObjects finds or creates the compartment and manhole objects in the component,
 * setTipoImpianto rebuilds the connecting pipes, and redimImpianto resizes each compartment with
 * its own defaults. recalc chains these steps when Tipo or TipoFognatura changes, and draw lays
 * the same objects out as a left-to-right scheme. The remaining members expose commands, sum head
 * loss along the pumped line and build the calculation report from per-compartment docx templates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Plant object whose state lives in a shared variable table: nearly every property reads and
    /// writes a named entry through getVarD, getVarB, getVarS and setVar. The string key in each
    /// accessor must stay identical to the property name, because getHideProperties and recalc
    /// refer to properties by those same strings.
    /// </summary>
    public class zenlelixImpiantoDepurazione : zenlelixReteTrasporto
    {
        #region Variabili del modello
        //B) Fognatura
        [DisplayName("Tipo di fognatura"), Description("Tipo di fognatura"), Category("B) Fognatura")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoFognatura
        {
            // getCheckString receives the first entry of ImpDep._ListofTipoFognatura as its
            // default. The rest of the class compares this value with the literals "mista" and
            // "separata", so the list entries must use exactly those spellings or no
            // sewer-specific branch will fire.
            get { return getCheckString("TipoFognatura", ImpDep._ListofTipoFognatura[0]); }
            // Stores the text with no validation. The converter below limits the choice only in
            // the grid, and setWizardData writes the same key directly.
            set { setVar("TipoFognatura", value); }
        }
        /// <summary>
        /// Turns the TipoFognatura text field into a closed drop-down. Standard values are both
        /// supported and exclusive, so the grid accepts only entries from the list and rejects free
        /// text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list by property name. For any other property it returns null, so
                // attaching this converter to a different property gives no value list.
                if (context.PropertyDescriptor.Name.Equals("TipoFognatura"))
                    return new StandardValuesCollection(ImpDep._ListofTipoFognatura);
                return null;
            }
        }
        /// <summary>
        /// The numeric inputs share one pattern: the setter calls checkRange against the Range
        /// attribute, and on failure it keeps the old value and calls showRange instead. For
        /// example, Phi = 1.2 lies outside [0.5;1] and is not stored. calcParametriIngresso divides
        /// by Phi, so the lower bound also keeps that division away from zero.
        /// </summary>
        [Range("[0.5;1]"), DisplayName("Coefficiente di afflusso"), Description("Coefficiente di afflusso in fognatura"), Category("B) Fognatura")]
        public double Phi { get { return getVarD("Phi"); } set { if (checkRange("Phi", value)) setVar("Phi", value); else showRange("Phi"); } }
        /// <summary>
        /// Ratio of total wet-weather flow to black flow, used by calcParametriIngresso only for
        /// mixed sewers. redimImpianto overwrites it with 1 or 6 each time the plant is resized, so
        /// a manual value survives only until the next resize.
        /// </summary>
        [Range("[1;10]"), DisplayName("Coefficiente di diluizione"), Description("Coefficiente di diluizione per fognatura mista"), Category("B) Fognatura")]
        public double Diluizione { get { return getVarD("Diluizione"); } set { if (checkRange("Diluizione", value)) setVar("Diluizione", value); else showRange("Diluizione"); } }
        /// <summary>
        /// Multiplier of Qn that gives Qdep and Qvp, and also Qsed for separate sewers. The
        /// attached editor and the calc override compute it from ab and the sewer type, and
        /// setTipoImpianto replaces the stored value with the computed one.
        /// </summary>
        [Range("[1;10]"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Coefficiente depurazione"), Description("Massimo multiplo della portata nera ammessa in depurazione"), Category("B) Fognatura")]
        public double k { get { return getVarD("k"); } set { if (checkRange("k", value)) setVar("k", value); else showRange("k"); } }
        /// <summary>
        /// Per-capita loads in g/(ab x d). calcParametriIngresso multiplies them by ab and divides
        /// by 1000 to get kg/d; for example Co = 60 with ab = 1000 gives 60 kg BOD5/d.
        /// </summary>
        [Range("[50;100]"), DisplayName("Carico organico"), Description("Carico organico specifico g BOD5/(ab x d)"), Category("C) Carichi specifici")]
        public double Co { get { return getVarD("Co"); } set { if (checkRange("Co", value)) setVar("Co", value); else showRange("Co"); } }
        /// <summary>
        /// Litres per inhabitant per day. Together with Phi it sets both the black flow Qn and the
        /// daily volume that divides every inlet concentration.
        /// </summary>
        [Range("[100;500]"), DisplayName("Carico idraulico"), Description("Carico idraulico specifico g l/(ab x d)"), Category("C) Carichi specifici")]
        public double Cidr { get { return getVarD("Cidr"); } set { if (checkRange("Cidr", value)) setVar("Cidr", value); else showRange("Cidr"); } }
        [Range("[1;10]"), DisplayName("Composti azotati"), Description("Carico specifico composti azotati g N(TKN)/(ab x d)"), Category("C) Carichi specifici")]
        public double Ctkn { get { return getVarD("Ctkn"); } set { if (checkRange("Ctkn", value)) setVar("Ctkn", value); else showRange("Ctkn"); } }
        [Range("[1;10]"), DisplayName("Composti fosforo"), Description("Carico specifico composti fosforo g P/(ab x d)"), Category("C) Carichi specifici")]
        public double Cph { get { return getVarD("Cph"); } set { if (checkRange("Cph", value)) setVar("Cph", value); else showRange("Cph"); } }
        [Range("[10;100]"), DisplayName("Composti solidi sospesi totali"), Description("Carico specifico solidi sospesi totali g /(ab x d)"), Category("C) Carichi specifici")]
        public double Csst { get { return getVarD("Csst"); } set { if (checkRange("Csst", value)) setVar("Csst", value); else showRange("Csst"); } }
        /// <summary>
        /// Stored as an integer. calc uses it to pick k for separate sewers, and its thresholds run
        /// past this range's upper bound up to 125000.
        /// </summary>
        [Range("[10;100000]"), DisplayName("Abitanti equivalenti"), Description("Numero di abitanti equivalenti"), Category("B) Fognatura")]
        public int ab { get { return getVarI("ab"); } set { if (checkRange("ab", value)) setVar("ab", value); else showRange("ab"); } }

        //D) Carichi inquinanti
        [DisplayName("Carico organico"), Description("Carico organico Kg BOD5/d"), Category("D) Carichi inquinanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QBOD5 { get { return getVarD("QBOD5"); } }
        [DisplayName("Portata nera"), Description("Carico idraulico mc/h"), Category("D) Carichi inquinanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qn { get { return getVarD("Qn"); } }
        [DisplayName("Composti azotati"), Description("Composti azotati Kg N(TKN)/d"), Category("D) Carichi inquinanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtkn { get { return getVarD("Qtkn"); } }
        [DisplayName("Composti al fosforo"), Description("Composti al fosforo Kg P/d"), Category("D) Carichi inquinanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qph { get { return getVarD("Qph"); } }
        [DisplayName("Solidi sospesi totali"), Description("Solidi sospesi totali Kg SST/d"), Category("D) Carichi inquinanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qsst { get { return getVarD("Qsst"); } }

        //E) Concentrazione inquinanti in ingresso
        [DisplayName("Concentrazione BOD"), Description("Concentrazione BOD5 a 20° mg BOD5/l"), Category("E) Concentrazione inquinanti in ingresso"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcBOD5 { get { return getVarD("CcBOD5"); } }
        [DisplayName("Concentrazione COD"), Description("Concentrazione COD mg COD/l"), Category("E) Concentrazione inquinanti in ingresso"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcCOD { get { return getVarD("CcCOD"); } }
        [DisplayName("Concentrazione azotati"), Description("Concentrazione composti azotati mg N(TKN)/l"), Category("E) Concentrazione inquinanti in ingresso"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cctkn { get { return getVarD("Cctkn"); } }
        [DisplayName("Concentrazione fosforo"), Description("Concentrazione composti al fosforo mg P/l"), Category("E) Concentrazione inquinanti in ingresso"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ccph { get { return getVarD("Ccph"); } }
        [DisplayName("Concentrazione solidi sospesi"), Description("Concentrazione solidi sospesi totali mg SST/l"), Category("E) Concentrazione inquinanti in ingresso"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ccsst { get { return getVarD("Ccsst"); } }

        //F) Portate
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata totale"), Description("Portata massima in tempo di pioggia"), Category("F) Portate"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtot { get { return getVarD("Qtot"); } }
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata acque meteoriche"), Description("Portata acque meteoriche"), Category("F) Portate"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qp { get { return getVarD("Qp"); } }
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata in depurazione"), Description("Portata ammessa alla depurazione"), Category("F) Portate"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qdep { get { return getVarD("Qdep"); } }
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata in sedimentazione"), Description("Portata ammessa alla sedimentazione primaria"), Category("F) Portate"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qsed { get { return getVarD("Qsed"); } }
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata alla vasca di pioggia"), Description("Portata alla vasca di pioggia"), Category("F) Portate"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qvp { get { return getVarD("Qvp"); } }

        //G) Linea acque
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di grigliatura"), Category("G) Linea Acque")]
        public bool Grigliatura { get { return getVarB("Grigliatura"); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di dissabbiatura"), Category("G) Linea Acque")]
        public bool Dissabbiatura { get { return getVarB("Dissabbiatura"); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di disoleazione"), Category("G) Linea Acque")]
        public bool Disoleazione { get { return getVarB("Disoleazione"); } set { setVar("Disoleazione", value); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Sfioratore dopo i trattamenti primari"), Category("G) Linea Acque")]
        public bool Sfioratore { get { return getVarB("Sfioratore"); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Impianto di sollevamento"), Category("G) Linea Acque")]
        public bool Sollevamento { get { return getVarB("Sollevamento"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Sedimentazione primaria"), Description("Comparto di sedimentazione primaria"), Category("G) Linea Acque")]
        public bool SedimentazionePrimaria { get { return getVarB("SedimentazionePrimaria"); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di ossidazione"), Category("G) Linea Acque")]
        public bool Ossidazione { get { return getVarB("Ossidazione"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Filtri percolatori"), Description("Comparto di filtri percolatori"), Category("G) Linea Acque")]
        public bool FiltriPercolatori { get { return getVarB("FiltriPercolatori"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Contatto e stabilizzazione"), Description("Comparto di contatto e stabilizzazione"), Category("G) Linea Acque")]
        public bool ContattoStabilizzazione { get { return getVarB("ContattoStabilizzazione"); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di denitrificazione"), Category("G) Linea Acque")]
        public bool Denitrificazione { get { return getVarB("Denitrificazione"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Strippaggio azoto"), Description("Comparto di strippaggio azoto"), Category("G) Linea Acque")]
        public bool StrippaggioAzoto { get { return getVarB("StrippaggioAzoto"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Sedimentazione secondaria"), Description("Comparto di sedimentazione primaria"), Category("G) Linea Acque")]
        public bool SedimentazioneSecondaria { get { return getVarB("SedimentazioneSecondaria"); } }
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di clorazione"), Category("G) Linea Acque")]
        public bool Clorazione { get { return getVarB("Clorazione"); } }
        /// <summary>
        /// getHideProperties hides this value when SedimentazionePrimaria is false.
        /// </summary>
        [DisplayName("Fango di supero primario"), Description("Fango di supero della sedimentazione primaria in Kg SST/d"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs { get { return getVarD("Qfs"); } }
        [DisplayName("Fango di supero secondario"), Description("Fango di supero della sedimentazione secondaria in Kg SST/d"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs2 { get { return getVarD("Qfs2"); } }

        //H) Linea Fanghi
        [TypeConverter(typeof(edsBooleanConverter)), Description("Comparto di preispessimento"), Category("H) Linea Fanghi")]
        public bool Preispessimento { get { return getVarB("Preispessimento"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Digestione aerobica"), Description("Comparto di digestione aerobica"), Category("H) Linea Fanghi")]
        public bool DigestioneAerobica { get { return getVarB("DigestioneAerobica"); } set { setVar("DigestioneAerobica", value); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Digestione anaerobica"), Description("Comparto di digestione anaerobica"), Category("H) Linea Fanghi")]
        public bool DigestioneAnaerobica { get { return getVarB("DigestioneAnaerobica"); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Disidratazione e smaltimento"), Description("Comparto di smaltimento e disidratazione fanghi"), Category("H) Linea Fanghi")]
        public bool Disidratazione { get { return getVarB("Disidratazione"); } set { setVar("Disidratazione", value); } }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Stabilizzazione chimica"), Description("Comparto di stabilizzazione chimica"), Category("H) Linea Fanghi")]
        public bool StabilizzazioneChimica { get { return getVarB("StabilizzazioneChimica"); } }

        //R) Riepilogo
        [SdM(uSdM.m, uSdM.m), DisplayName("Perdita di carico"), Description("Perdita di carico nella linea acque"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHtot { get { return getVarD("DHtot"); } }
        [SdM(uSdM.mq, uSdM.mq), DisplayName("Superficie totale"), Description("Superficie totale"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Stot { get { return getVarD("Stot"); } }
        [SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza installata"), Description("Potenza installata"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ptot { get { return getVarD("Ptot"); } }
        [SdM(uSdM.kWh, uSdM.kWh), DisplayName("Consumo annuale"), Description("Consumo annuale del sistema"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etot { get { return getVarD("Etot"); } }
        [DisplayName("Consumo specifico"), Description("Consumo annuale specifico del sistema kWh/ab x anno"), Category("R) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etotspec { get { return getVarD("Etotspec"); } }

        //S) Concentrazione inquinanti in uscita
        [DisplayName("Concentrazione BOD"), Description("Concentrazione BOD5 a 20° mg BOD5/l"), Category("S) Concentrazione inquinanti in uscita"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcBOD5_u { get { return getVarD("CcBOD5_u"); } }
        [DisplayName("Concentrazione COD"), Description("Concentrazione COD mg COD/l"), Category("S) Concentrazione inquinanti in uscita"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcCOD_u { get { return getVarD("CcCOD_u"); } }
        [DisplayName("Concentrazione azotati"), Description("Concentrazione composti azotati mg N(TKN)/l"), Category("S) Concentrazione inquinanti in uscita"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cctkn_u { get { return getVarD("Cctkn_u"); } }
        [DisplayName("Concentrazione fosforo"), Description("Concentrazione composti al fosforo mg P/l"), Category("S) Concentrazione inquinanti in uscita"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ccph_u { get { return getVarD("Ccph_u"); } }
        [DisplayName("Concentrazione solidi sospesi"), Description("Concentrazione solidi sospesi totali mg SST/l"), Category("S) Concentrazione inquinanti in uscita"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ccsst_u { get { return getVarD("Ccsst_u"); } }

        // V) Verifiche
        [DisplayName("Limiti BOD5"), Description("Verifica limiti BOD5"), Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }
        [DisplayName("Limiti COD"), Description("Verifica limiti COD"), Category("V) Verifiche")]
        public string Verifica2 { get { return getVarS("Verifica2"); } }
        [DisplayName("Limiti azoto"), Description("Verifica limiti azoto"), Category("V) Verifiche")]
        public string Verifica3 { get { return getVarS("Verifica3"); } }
        [DisplayName("Limiti fosforo"), Description("Verifica limiti fosforo"), Category("V) Verifiche")]
        public string Verifica4 { get { return getVarS("Verifica4"); } }
        [DisplayName("Limiti solidi sospesi totali"), Description("Verifica solidi sospesi totali"), Category("V) Verifiche")]
        public string Verifica5 { get { return getVarS("Verifica5"); } }

        /// <summary>
        /// Category names repeated as constants. They must stay identical to the Category attribute
        /// strings above, whose letter prefixes put the groups in order when the property grid
        /// sorts categories alphabetically.
        /// </summary>
        public const string catFognatura = "B) Fognatura";
        public const string catCarichiSpecifici = "C) Carichi specifici";
        public const string catCarichiInquinanti = "D) Carichi inquinanti";
        public const string catCCInquinantiIngresso = "E) Concentrazione inquinanti in ingresso";
        public const string catPortate = "F) Portate";
        public const string catLineaAcque = "G) Linea Acque";
        public const string catLineaFanghi = "H) Linea Fanghi";
        public const string catRiepilogo = "R) Riepilogo";
        public const string catCCInquinantiUscita = "S) Concentrazione inquinanti in uscita";
        public const string catVerifiche = "V) Verifiche";
        #endregion

        #region Oggetti del modello
        /// <summary>
        /// References to the plant's compartments and manholes, reloaded by setModelObjects from
        /// the component's object store. They are null until that method runs, and they stay null
        /// when the component holds no object of the matching type.
        /// </summary>
        public zenlelixPozzettoFogna oArrivo;
        public zenlelixPozzettoFogna oPozzSfioratore;
        /// <summary>
        /// Water-line manholes placed between compartments. oPozzSed1, oPozzOssid and oPozzFiltro
        /// are looked up only when their flag is true; otherwise they keep whatever reference they
        /// held before.
        /// </summary>
        public zenlelixPozzettoAcquedotto oPozzSed1;
        public zenlelixPozzettoAcquedotto oPozzOssid;
        public zenlelixPozzettoAcquedotto oPozzFiltro;
        public zenlelixPozzettoAcquedotto oPozzSed2;
        public zenlelixPozzettoAcquedotto oUscita;
        public zenlelixDepGrigliatura oGrigliatura;
        public zenlelixDepDissabbiatura oDissabiatura;
        public zenlelixDepDisoleazione oDisoleazione;
        public zenlelixDepSfioratore oSfioratore;
        public zenlelixDepSollevamento oSollevamento;
        public zenlelixDepSedimentazionePrimaria oSedimentazione1;
        public zenlelixDepOssidazione oOssidazione;
        public zenlelixDepFiltroPercolatore oFiltroPercolatore;
        public zenlelixDepDenitrificazione oDenitrificazione;
        public zenlelixDepStrippaggioAzoto oStrippaggioAzoto;
        public zenlelixDepContattoStabilizzazione oContattoStabilizzazione;
        public zenlelixDepSedimentazioneSecondaria oSedimentazione2;
        public zenlelixDepClorazione oClorazione;
        public zenlelixDepDigestioneAnaerobica oDigestioneAnaerobica;
        public zenlelixDepDigestioneAerobica oDigestioneAerobica;
        public zenlelixDepPreispessimento oPreispessimento;
        public zenlelixDepDisidratazione oDisidratazione;
        public zenlelixDepStabilizzazioneChimica oStabilizzazioneChimica;
        #endregion

        #region Variabili di stato
        #endregion

        #region Costruttore
        /// <summary>
        /// Lightweight constructor. Unlike the indexed one it does not call init, so zero inputs
        /// are not replaced by defaults.
        /// </summary>
        public zenlelixImpiantoDepurazione(zenlelixComponent component) : base(component)
        {
        }

        /// <summary>
        /// Indexed constructor. It runs init so a new plant starts with usable inputs and the
        /// depuration-specific type list.
        /// </summary>
        public zenlelixImpiantoDepurazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Treats a zero input as unset and fills in a default after base.init. Each assignment
        /// goes through the range-checked setter, and every default lies inside its range, so all
        /// of them are stored.
        /// </summary>
        public override void init()
        {
            base.init();

            if (Phi == 0) { Phi = 0.8; }
            if (Co == 0) { Co = 60; }
            if (Cidr == 0) { Cidr = 200; }
            if (Ctkn == 0) { Ctkn = 2.2; }
            if (Cph == 0) { Cph = 2; }
            if (Csst == 0) { Csst = 90; }
            if (k == 0) { k = 3; }
            if (ab == 0) { ab = 1000; }
            // Replaces the inherited type list with the depuration one. setWizardData and
            // printRelazioneCalcolo index into _ListofTipo, so it must be set before they run.
            _ListofTipo = ImpDep._ListofTipoImpianto;

            // Same value redimImpianto uses for mixed sewers, so a fresh plant already matches a
            // mixed-sewer resize.
            if (Diluizione == 0) { Diluizione = 6; }
        }
        #endregion

        #region Metodi del modello
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "ImpiantoDepurazione";
        }
        /// <summary>
        /// Type code under which the component stores this object; printDocument uses it to fetch
        /// the plant with index 1.
        /// </summary>
        public override int zenlelixType()
        {
            return (int)ot.OT_IMPIANTO_DEPURAZIONE;
        }
        public override int getIcon(int mode)
        {
            return (int)zenlelixIcons.ICON_IMPIANTO_DEPURAZIONE_TRANSPARENT;
        }
        /// <summary>
        /// Builds the names of properties the grid must hide: the base list, a fixed set that is
        /// always hidden, then extra names by sewer type and plant type. A name can be added twice,
        /// for example Sfioratore for a separate sewer. As a worked case, a separate-sewer plant
        /// whose Tipo contains "semplificato" hides Diluizione, Sfioratore and Qvp, then Qsed,
        /// SedimentazionePrimaria and the other unused compartments, and finally Qfs because
        /// setVars leaves SedimentazionePrimaria false for that type.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "Nome", "Anno", "Nord", "LungCalcAutom", "PendCalcAutom", "StabilizzazioneChimica"
                , "Preispessimento"
                , "Qp", "Disoleazione", "Sfioratore", "Disidratazione"
            });
            // A separate sewer carries no rain share (calcParametriIngresso sets Qp to 0), so
            // dilution, the overflow and the storm-tank flow are hidden.
            if (TipoFognatura.Equals("separata"))
                l.AddRange(new string[] { "Diluizione", "Sfioratore", "Qvp" });
            // Tipo is matched by substring in an else-if chain, so only the first keyword that
            // matches decides which compartments are hidden.
            if (Tipo.Contains("classico"))
                l.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "ContattoStabilizzazione"
                    , "DigestioneAerobica" });
            else if (Tipo.Contains("semplificato"))
                l.AddRange(new string[] { "Qsed", "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "SedimentazionePrimaria", "ContattoStabilizzazione"
                    , "DigestioneAnaerobica" });
            else if (Tipo.Contains("azione prolungata"))
                l.AddRange(new string[] { "Qsed", "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "SedimentazionePrimaria", "ContattoStabilizzazione"
                    , "DigestioneAnaerobica" });
            else if (Tipo.Contains("stabilizzazione"))
                l.AddRange(new string[] { "Qsed", "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "SedimentazionePrimaria", "Ossidazione"
                    , "DigestioneAnaerobica" });
            else if (Tipo.Contains("filtri percolatori"))
            {
                // Percolating-filter plants hide the activated-sludge items. With a separate sewer
                // they also hide the anaerobic digester and primary sedimentation, although
                // setVars still sets SedimentazionePrimaria true for this type.
                l.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "Ossidazione", "ContattoStabilizzazione"
                    , "DigestioneAerobica" });
                if (TipoFognatura.Equals("separata"))
                    l.AddRange(new string[] { "DigestioneAnaerobica", "SedimentazionePrimaria" });
            }
            else if (Tipo.Contains("nitro-denitro"))
                l.AddRange(new string[] { "Qsed", "SedimentazionePrimaria", "FiltriPercolatori", "ContattoStabilizzazione", "DigestioneAnaerobica" });
            else if (Tipo.Contains("denitro-nitro"))
                l.AddRange(new string[] { "Qsed", "StrippaggioAzoto", "SedimentazionePrimaria", "FiltriPercolatori", "ContattoStabilizzazione", "DigestioneAnaerobica" });

            // Primary excess sludge only exists when there is a primary settler.
            if (!SedimentazionePrimaria)
                l.Add("Qfs");
            return l.ToArray();
        }

        /// <summary>
        /// Framework hook that computes a variable by name. Only k is computed here; any other name
        /// returns the incoming value unchanged. A mixed sewer always gives 3, and a separate sewer
        /// gives a value that falls as population grows. For example, ab = 4000 fails the 1000 and
        /// 3000 tests and returns 2, while ab = 200000 returns 1.2.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("k"))
            {
                if (TipoFognatura.Equals("mista")) return 3;
                // The thresholds are inclusive upper bounds checked from the smallest up, so ab =
                // 3000 returns 2.4, not 2.
                if (ab <= 1000) return 3;
                if (ab <= 3000) return 2.4;
                if (ab <= 5000) return 2;
                if (ab <= 7500) return 1.7;
                if (ab <= 30000) return 1.5;
                if (ab <= 125000) return 1.3;
                return 1.2;
            }
            else
                return value;
        }

        /// <summary>
        /// Starting values offered to the wizard: 5000 population equivalent and 60 g BOD5 per
        /// inhabitant per day.
        /// </summary>
        public override object getWizardData()
        {
            zenlelixWizardDataImpianto d = new zenlelixWizardDataImpianto(component);
            d.abEq = 5000;
            d.BOD = 60;
            return d;
        }
        /// <summary>
        /// Copies the wizard answers into the variable table with setVar, which bypasses the range
        /// checks of the public setters. It then rebuilds the objects, links and compartment
        /// sizing.
        /// </summary>
        public override void setWizardData(object data)
        {
            zenlelixWizardDataImpianto d = (zenlelixWizardDataImpianto)data;

            setVar("TipoFognatura", d.TipoFognatura);
            // Only the exact text "fanghi attivi" selects the first plant type. Any other answer
            // maps to index 4 of _ListofTipo, so that list must have at least five entries.
            if (d.TipoImpianto.Equals("fanghi attivi"))
                setVar("Tipo", _ListofTipo[0]);
            else
                setVar("Tipo", _ListofTipo[4]);
            setVar("ab", d.abEq);
            setVar("Co", d.BOD);
            setVar("Cidr", d.Cidr);
            setVar("Ctkn", d.Azoto);
            setVar("Cph", d.Fosforo);
            setVar("Csst", d.SST);

            // The order matters: setTipoImpianto wires the objects setModelObjects has just
            // located, and redimImpianto then recalculates those same objects.
            setModelObjects();
            setTipoImpianto();
            redimImpianto();
        }

        // Calcoli
        public double calcPdcFromSollev()
        {
            // Head loss from the lifting station to the outlet. A and B hold the origin and
            // destination of each consecutive segment of the water line, with or without primary
            // sedimentation, so A[i] feeds B[i] and both arrays must keep the same length and
            // order.
            zenlelixObject[] A = null, B = null;
            if (SedimentazionePrimaria)
            {
                A = new zenlelixObject[] { oSollevamento, oPozzSed1, oSedimentazione1, oPozzOssid, oOssidazione, oSedimentazione2, oPozzSed2, oClorazione };
                B = new zenlelixObject[] { oPozzSed1, oSedimentazione1, oPozzOssid, oOssidazione, oSedimentazione2, oPozzSed2, oClorazione, oUscita };
            }
            else
            {
                A = new zenlelixObject[] { oSollevamento, oPozzOssid, oOssidazione, oSedimentazione2, oPozzSed2, oClorazione };
                B = new zenlelixObject[] { oPozzOssid, oOssidazione, oSedimentazione2, oPozzSed2, oClorazione, oUscita };
            }
            double DHsoll = 0;
            // A segment adds nothing when either end is missing or when no pressure conduit is
            // registered with those Origine and Recapito link names.
            for (int i = 1; i <= A.Length; i++)
            {
                if (A[i - 1] != null && B[i - 1] != null)
                {
                    zenlelixCondotta T = (zenlelixCondotta)component.getObject((int)ot.OT_COND_ACQUE, "Origine", A[i - 1].getLinkName(), "Recapito", B[i - 1].getLinkName());
                    // Each conduit adds its own loss DH plus a local loss Kv·V²/(2g), where 19.62
                    // = 2 × 9.81 m/s². For Kv = 0.5 and V = 1 m/s the local term is 0.5 / 19.62 ≈
                    // 0.025 m.
                    if (T != null) DHsoll += T.DH + T.Kv * Math.Pow(T.V, 2) / 19.62;
                }
            }
            // Adds the primary settler's hs only when that settler is in the line.
            if (SedimentazionePrimaria && oSedimentazione1 != null) DHsoll += oSedimentazione1.hs;
            return DHsoll;
        }
        #endregion

        #region Metodi di calcolo e disegno del modello
        public override bool recalc(string name)
        {
            calcParametriIngresso();
            // A change of plant or sewer type rebuilds the whole plant: flags, object references,
            // links and k, then compartment sizing. calcParametriIngresso runs again at the end
            // because setTipoImpianto may change k and redimImpianto resets Diluizione, and both
            // feed the flows.
            if (ExtStrings.existsString(name, "Tipo;TipoFognatura") || name == "@default") 
            {
                setVars();
                setModelObjects();
                setTipoImpianto();
                redimImpianto();
                calcParametriIngresso();
            }
            else if (ExtStrings.existsString(name, "ab;Phi;k;Diluizione;Co;Cidr;Ctkn;Cph;Csst"))
            {
                // A change to a sizing input only updates loads and flows unless the user
                // confirms. A yes resizes every compartment of the line with its defaults.
                if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Riconfigurare l'intero impianto?"))
                    redimImpianto();
            }
            // Always reports the change as handled, whichever branch ran.
            return true;
        }
        /// <summary>
        /// Keyword tests on the plant type text, matched by substring in the same way as the
        /// branches in setVars and draw.
        /// </summary>
        public bool isFiltri()
        {
            return Tipo.Contains("filtri");
        }
        public bool isAerazioneProlungata()
        {
            return Tipo.Contains("prolungata");
        }
        public bool isMista()
        {
            return TipoFognatura.Equals("mista");
        }
        
        /// <summary>
        /// Fetches the effluent-limits object with index 1 from the component and casts it to its
        /// type.
        /// </summary>
        public zenlelixDepLimiti getLimiti()
        {
            return (zenlelixDepLimiti)component.getObject((int)ot.OT_DEP_LIMITI, 1);
        }

        /// <summary>
        /// Writes verOK or verKO under the key named by verifica, for example Verifica1 for BOD5,
        /// which the read-only Verifica properties then show.
        /// </summary>
        public void checkVerifica(string verifica, bool bVerifica, string verOK, string verKO)
        {
            if (bVerifica) setVar(verifica, verOK); else setVar(verifica, verKO);
        }
        /// <summary>
        /// Creates or updates one connection between two compartments. bPressione picks the kind of
        /// object: false gives a gravity collector (OT_COLLEGAM_CLS) and true a pressure conduit
        /// (OT_COND_ACQUE). A new link gets its pipe type, computed length and slope, flow and
        /// style, and records both ends by link name. An existing link only has its 2D endpoints
        /// moved to the current compartment positions.
        /// </summary>
        public void checkLink(string Nome, zenlelixProduct oComparto1, zenlelixProduct oComparto2, string Tipologia, double L, double pend, double Qo, bool bPressione, string style)
        {
            if (!bPressione)
            {
                zenlelixCollettoreScarico T = (zenlelixCollettoreScarico)component.getObject((int)ot.OT_COLLEGAM_CLS, "Nome", Nome);
                if (T == null && oComparto1 != null && oComparto2 != null)
                {
                    T = zenlelixCollettoreScarico.add(component, Nome, new point3D[] { oComparto1.getPoint(view_level_2d), oComparto2.getPoint(view_level_2d) });
                    // Qo arrives in mc/h and is stored divided by 3600, so 20 mc/h becomes about
                    // 0.0056 per second. The 3D coordinates the new object already carries are
                    // then saved as its 2D ones.
                    T.Tipologia = Tipologia; T.lunghezza_calc = L; T.pendenza_calc = pend; T.Qo = Qo / 3600; T.saveCoords(view_level_2d, T.loadCoords(view_level_3d)); T.Origine = oComparto1.getLinkName(); T.Recapito = oComparto2.getLinkName();
                    T.Stile = style;
                }
                else
                    T.saveCoords(view_level_2d, new point3D[] { oComparto1.getPoint(view_level_2d), oComparto2.getPoint(view_level_2d) });
            }
            else
            {
                // Same steps as above, but for a pressure conduit looked up by Nome.
                zenlelixCondotta T = (zenlelixCondotta)component.getObject((int)ot.OT_COND_ACQUE, "Nome", Nome);
                if (T == null && oComparto1 != null && oComparto2 != null)
                {
                    T = zenlelixCondotta.add(component, Nome, new point3D[] { oComparto1.getPoint(view_level_2d), oComparto2.getPoint(view_level_2d) });
                    T.Tipologia = Tipologia; T.lunghezza_calc = L; T.pendenza_calc = pend; T.Qo = Qo / 3600; T.saveCoords(view_level_2d, T.loadCoords(view_level_3d)); T.Origine = oComparto1.getLinkName(); T.Recapito = oComparto2.getLinkName();
                    T.Stile = style;
                }
                else
                    T.saveCoords(view_level_2d, new point3D[] { oComparto1.getPoint(view_level_2d), oComparto2.getPoint(view_level_2d) });
            }
        }

        /// <summary>
        /// Maps a compartment to the gravity collector that feeds it: the screen is fed by "Arrivo"
        /// and the grit chamber by "Gri-Dissab". Any other compartment gets null. These names match
        /// the ones setTipoImpianto gives its links.
        /// </summary>
        public zenlelixCollettoreScarico getCollettoreArrivo(zenlelixElementoDep elem)
        {
            string Nome = "";
            if (elem.zenlelixType() == (int)ot.OT_DEP_GRIGLIATURA) Nome = "Arrivo";
            else if (elem.zenlelixType() == (int)ot.OT_DEP_DISSABBIATURA) Nome = "Gri-Dissab";
            if (!Nome.Equals(""))
                return (zenlelixCollettoreScarico)component.getObject((int)ot.OT_COLLEGAM_CLS, "Nome", Nome);
            return null;
        }

        public void calcParametriIngresso()
        {
            // Carichi inquinanti
            setVar("QBOD5", Co * ab / 1000);
            // Cidr/1000 turns litres into cubic metres and /24 spreads the daily volume over
            // hours. With the init defaults (Phi 0.8, Cidr 200, ab 1000) this gives 0.8 × 0.2 ×
            // 1000 / 24 ≈ 6.67 mc/h.
            setVar("Qn", Phi * (Cidr / 1000) * ab / 24);
            setVar("Qtkn", Ctkn * ab / 1000);
            setVar("Qph", Cph * ab / 1000);
            setVar("Qsst", Csst * ab / 1000);

            // Concentrazioni
            setVar("CcBOD5", Co * ab / (Phi * Cidr * ab) * 1000);
            // Reads CcBOD5 back from the variable table, so it must come after the line above. COD
            // is taken as 2.5 times BOD5, which gives 937.5 mg/l with the defaults.
            setVar("CcCOD", 2.5 * CcBOD5);
            setVar("Cctkn", Ctkn * ab / (Phi * Cidr * ab) * 1000);
            setVar("Ccph", Cph * ab / (Phi * Cidr * ab) * 1000);
            setVar("Ccsst", Csst * ab / (Phi * Cidr * ab) * 1000);

            // Portate
            if (TipoFognatura == "mista")
            {
                setVar("Qtot", Qn * Diluizione);
                setVar("Qp", Qn * (Diluizione - 1));
                setVar("Qvp", k * Qn);
                setVar("Qsed", 3 * Qn);
                setVar("Qdep", k * Qn);
            }
            else
            {
                // Separate sewer: there is no rain component, so Qtot equals Qn and Qp is zero.
                // Qsed follows k instead of the fixed 3, and Qvp is still computed even though
                // getHideProperties hides it.
                setVar("Qtot", Qn);
                setVar("Qp", 0);
                setVar("Qvp", k * Qn);
                setVar("Qsed", k * Qn);
                setVar("Qdep", k * Qn);
            }
        }

        /// <summary>
        /// Loads the first object of each compartment type from the component and gives it a fixed
        /// short Nome. The renaming runs on every call, so a Nome edited on one of these objects is
        /// overwritten. A type that is absent leaves its field null.
        /// </summary>
        public void setModelObjects()
        {
            oGrigliatura = (zenlelixDepGrigliatura)component.getObject((int)ot.OT_DEP_GRIGLIATURA, 1);
            if (oGrigliatura != null) oGrigliatura.Nome = "Gri";
            oDissabiatura = (zenlelixDepDissabbiatura)component.getObject((int)ot.OT_DEP_DISSABBIATURA, 1);
            if (oDissabiatura != null) oDissabiatura.Nome = "Dissab";
            oDisoleazione = (zenlelixDepDisoleazione)component.getObject((int)ot.OT_DEP_DISOLEATORE, 1);
            if (oDisoleazione != null) oDisoleazione.Nome = "Disol";
            oSfioratore = (zenlelixDepSfioratore)component.getObject((int)ot.OT_DEP_SFIORATORE, 1);
            if (oSfioratore != null) oSfioratore.Nome = "Sfio";
            oSollevamento = (zenlelixDepSollevamento)component.getObject((int)ot.OT_DEP_SOLLEVAMENTO, 1);
            if (oSollevamento != null) oSollevamento.Nome = "Sollev";
            oSedimentazione1 = (zenlelixDepSedimentazionePrimaria)component.getObject((int)ot.OT_DEP_SED_PRIMARIA, 1);
            if (oSedimentazione1 != null) oSedimentazione1.Nome = "Sed1";
            oOssidazione = (zenlelixDepOssidazione)component.getObject((int)ot.OT_DEP_OSSIDAZIONE, 1);
            if (oOssidazione != null) oOssidazione.Nome = "Ossid";
            oDenitrificazione = (zenlelixDepDenitrificazione)component.getObject((int)ot.OT_DEP_DENITRIFICAZIONE, 1);
            if (oDenitrificazione != null) oDenitrificazione.Nome = "Denit";
            oStrippaggioAzoto = (zenlelixDepStrippaggioAzoto)component.getObject((int)ot.OT_DEP_STRIPPAGGIO_AZOTO, 1);
            if (oStrippaggioAzoto != null) oStrippaggioAzoto.Nome = "StrAz";
            oFiltroPercolatore = (zenlelixDepFiltroPercolatore)component.getObject((int)ot.OT_DEP_FILTRO_PERCOLATORE, 1);
            if (oFiltroPercolatore != null) oFiltroPercolatore.Nome = "Filtro";
            oContattoStabilizzazione = (zenlelixDepContattoStabilizzazione)component.getObject((int)ot.OT_DEP_CONTATTO_STABILIZZAZIONE, 1);
            if (oContattoStabilizzazione != null) oContattoStabilizzazione.Nome = "ContStab";
            oSedimentazione2 = (zenlelixDepSedimentazioneSecondaria)component.getObject((int)ot.OT_DEP_SED_SECONDARIA, 1);
            if (oSedimentazione2 != null) oSedimentazione2.Nome = "Sed2";
            oClorazione = (zenlelixDepClorazione)component.getObject((int)ot.OT_DEP_CLORAZIONE, 1);
            if (oClorazione != null) oClorazione.Nome = "Cloro";
            oDigestioneAnaerobica = (zenlelixDepDigestioneAnaerobica)component.getObject((int)ot.OT_DEP_DIGESTIONE_ANAEROBICA, 1);
            if (oDigestioneAnaerobica != null) oDigestioneAnaerobica.Nome = "DigAna";
            oDigestioneAerobica = (zenlelixDepDigestioneAerobica)component.getObject((int)ot.OT_DEP_DIGESTIONE_AEROBICA, 1);
            if (oDigestioneAerobica != null) oDigestioneAerobica.Nome = "DigAer";
            oPreispessimento = (zenlelixDepPreispessimento)component.getObject((int)ot.OT_DEP_PREISPESSIMENTO, 1);
            if (oPreispessimento != null) oPreispessimento.Nome = "Preisp";
            oDisidratazione = (zenlelixDepDisidratazione)component.getObject((int)ot.OT_DEP_DISIDRATAZIONE, 1);
            if (oDisidratazione != null) oDisidratazione.Nome = "Disid";
            oStabilizzazioneChimica = (zenlelixDepStabilizzazioneChimica)component.getObject((int)ot.OT_DEP_STABILIZZAZIONE_CHIMICA, 1);
            if (oStabilizzazioneChimica != null) oStabilizzazioneChimica.Nome = "StabChim";

            // The arrival and overflow manholes are always ensured: each is looked up by Nome,
            // added when missing and given its fixed manhole type.
            oArrivo = (zenlelixPozzettoFogna)component.getObject((int)ot.OT_POZZ_FOGNA, "Nome", "Arrivo");
            if (oArrivo == null) oArrivo = zenlelixPozzettoFogna.add(component, "Arrivo");
            if (oArrivo != null) oArrivo.Tipologia = "POZZC-DN1000g";
            oPozzSfioratore = (zenlelixPozzettoFogna)component.getObject((int)ot.OT_POZZ_FOGNA, "Nome", "Sfioratore");
            if (oPozzSfioratore == null) oPozzSfioratore = zenlelixPozzettoFogna.add(component, "Sfioratore");
            if (oPozzSfioratore != null) oPozzSfioratore.Tipologia = "POZZC-DN1000g";

            // Water manholes next to optional compartments are ensured only when the flag is set.
            // Otherwise the field is not reset and keeps its earlier reference, which draw and
            // calcPdcFromSollev may still use.
            if (SedimentazionePrimaria)
            {
                oPozzSed1 = (zenlelixPozzettoAcquedotto)component.getObject((int)ot.OT_POZZ_ACQUA, "Nome", "Sed1");
                if (oPozzSed1 == null) oPozzSed1 = zenlelixPozzettoAcquedotto.add(component, "Sed1");
                if (oPozzSed1 != null) oPozzSed1.Tipologia = "POZZR-50x50";
            }

            if (Ossidazione)
            {
                oPozzOssid = (zenlelixPozzettoAcquedotto)component.getObject((int)ot.OT_POZZ_ACQUA, "Nome", "Ossid");
                if (oPozzOssid == null) oPozzOssid = zenlelixPozzettoAcquedotto.add(component, "Ossid");
                if (oPozzOssid != null) oPozzOssid.Tipologia = "POZZR-50x50";
            }

            if (FiltriPercolatori)
            {
                oPozzFiltro = (zenlelixPozzettoAcquedotto)component.getObject((int)ot.OT_POZZ_ACQUA, "Nome", "Filtro");
                if (oPozzFiltro == null) oPozzFiltro = zenlelixPozzettoAcquedotto.add(component, "Filtro");
                if (oPozzFiltro != null) oPozzFiltro.Tipologia = "POZZR-50x50";
            }

            // The manhole after secondary settling and the outlet manhole are always ensured,
            // since every layout in draw ends with them.
            oPozzSed2 = (zenlelixPozzettoAcquedotto)component.getObject((int)ot.OT_POZZ_ACQUA, "Nome", "Sed2");
            if (oPozzSed2 == null) oPozzSed2 = zenlelixPozzettoAcquedotto.add(component, "Sed2");
            if (oPozzSed2 != null) oPozzSed2.Tipologia = "POZZR-50x50";
            oUscita = (zenlelixPozzettoAcquedotto)component.getObject((int)ot.OT_POZZ_ACQUA, "Nome", "Uscita");
            if (oUscita == null) oUscita = zenlelixPozzettoAcquedotto.add(component, "Uscita");
            if (oUscita != null) oUscita.Tipologia = "POZZR-50x50";
        }

        public void redimImpianto()
        {
            // Goes through the Diluizione setter and its [1;10] range check; both 1 and 6 pass.
            if (TipoFognatura.Equals("separata"))
                Diluizione = 1;
            else 
                Diluizione = 6;

            if (Tipo.Contains("classico"))
            {
                oGrigliatura.recalc("@default"); oGrigliatura.refresh();
                oDissabiatura.recalc("@default"); oDissabiatura.refresh();
                // Ossidazione con pompaggio sempre presente
                oSollevamento.recalc("@default"); oSollevamento.refresh();
                oSedimentazione1.recalc("@default"); oSedimentazione1.refresh();
                oOssidazione.recalc("@default"); oOssidazione.refresh();
                oSedimentazione2.recalc("@default"); oSedimentazione2.refresh();
                oClorazione.recalc("@default"); oClorazione.refresh();
                oDigestioneAnaerobica.recalc("@default"); oDigestioneAnaerobica.refresh();
            }
            else if (Tipo.Contains("semplificato"))
            {
                oGrigliatura.recalc("@default"); oGrigliatura.refresh();
                oDissabiatura.recalc("@default"); oDissabiatura.refresh();
                // Ossidazione con pompaggio sempre presente
                oSollevamento.recalc("@default"); oSollevamento.refresh();
                oOssidazione.recalc("@default"); oOssidazione.refresh();
                oSedimentazione2.recalc("@default"); oSedimentazione2.refresh();
                oClorazione.recalc("@default"); oClorazione.refresh();
                oDigestioneAerobica.recalc("@default"); oDigestioneAerobica.refresh();
            }
            else if (Tipo.Contains("prolungata"))
            {
                oGrigliatura.recalc("@default"); oGrigliatura.refresh();
                oDissabiatura.recalc("@default"); oDissabiatura.refresh();
                // Ossidazione con pompaggio sempre presente
                oSollevamento.recalc("@default"); oSollevamento.refresh();
                oOssidazione.recalc("@default"); oOssidazione.refresh();
                oSedimentazione2.recalc("@default"); oSedimentazione2.refresh();
                oClorazione.recalc("@default"); oClorazione.refresh();
            }
            else if (Tipo.Contains("filtri"))
            {
                oGrigliatura.recalc("@default"); oGrigliatura.refresh();
                oDissabiatura.recalc("@default"); oDissabiatura.refresh();
                oSollevamento.recalc("@default"); oSollevamento.refresh();
                oSedimentazione1.recalc("@default"); oSedimentazione1.refresh();
                oFiltroPercolatore.recalc("@default"); oFiltroPercolatore.refresh();
                oSedimentazione2.recalc("@default"); oSedimentazione2.refresh();
                oClorazione.recalc("@default"); oClorazione.refresh();
                oDigestioneAerobica.recalc("@default"); oDigestioneAerobica.refresh();
            }

        }

        /// <summary>
        /// Rewires the plant for the current type. It clears all gravity collectors, recomputes k,
        /// resets the primary settler's Imhoff variable, and then calls checkLink for the water
        /// line from arrival to outlet, plus the recirculation and sludge lines. The "contatto",
        /// "nitro" and "denitro" branches create no links. It ends with refresh, redraw and
        /// component.ReloadXMLIni.
        /// </summary>
        public void setTipoImpianto()
        {
            // Only collectors are cleared, so gravity links are always rebuilt with fresh flow and
            // geometry. Pressure conduits found by name keep their stored data and only have their
            // endpoints moved.
            component.clearData((int)ot.OT_COLLEGAM_CLS);
            // Stores the value from calc and discards any manual k; a mixed sewer, for instance,
            // always ends with k = 3.
            k = calc(this, "k", k);
            // Clears the Imhoff variable for every type first, so only the filter branch below can
            // turn it back on.
            if (oSedimentazione1 != null) oSedimentazione1.setVar("Imhoff", false);
            if (Tipo.Contains("classico"))
            {
                if (oDigestioneAnaerobica != null)
                {
                    oDigestioneAnaerobica.Tipo = "Doppio stadio";
                    oDigestioneAnaerobica.TipoCarico = "Medio carico";
                }
                // Links up to the overflow manhole carry Qtot. From the overflow to the lifting
                // station onward, every link carries Qdep, the flow admitted to treatment.
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzSed1", oSollevamento, oPozzSed1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed1-Sed1", oPozzSed1, oSedimentazione1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed1-PozzOssid", oSedimentazione1, oPozzOssid, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzOssid-Oss", oPozzOssid, oOssidazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Oss-Sed2", oOssidazione, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                // Recirculation back to the first manhole and the sludge line to the digester use
                // smaller diameters and their own styles. draw routes these two links at right
                // angles.
                checkLink("PozzSed2-PozzSed1", oPozzSed2, oPozzSed1, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
                checkLink("PozzSed1-DigAna", oSedimentazione1, oDigestioneAnaerobica, "ACC-DN100-N", 10, 1, Qdep, true, "CondottaFanghi");
            }
            else if (Tipo.Contains("semplificato"))
            {
                // Ossidazione con pompaggio sempre presente
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzOssid", oSollevamento, oPozzOssid, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzOssid-Oss", oPozzOssid, oOssidazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Oss-Sed2", oOssidazione, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-PozzOssid", oPozzSed2, oPozzOssid, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
                // In the simplified layout, sludge goes from the manhole after secondary settling
                // to the aerobic digester instead of from a primary settler.
                checkLink("PozzSed2-DigAero", oPozzSed2, oDigestioneAerobica, "ACC-DN100-N", 10, 1, Qdep, true, "CondottaFanghi");
            }
            else if (Tipo.Contains("prolungata"))
            {
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzOssid", oSollevamento, oPozzOssid, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzOssid-Oss", oPozzOssid, oOssidazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Oss-Sed2", oOssidazione, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-PozzOssid", oPozzSed2, oPozzOssid, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
            }
            else if (Tipo.Contains("contatto"))
            {

            }
            else if (Tipo.Contains("filtri"))
            {
                // With filters, a separate sewer sets the primary settler's Imhoff variable. The
                // digester is then configured as single stage with low load, in contrast to the
                // two-stage, medium-load setting of the classic type.
                if (oSedimentazione1 != null) oSedimentazione1.setVar("Imhoff", TipoFognatura.Equals("separata"));
                if (oDigestioneAnaerobica != null)
                {
                    oDigestioneAnaerobica.Tipo = "Singolo stadio";
                    oDigestioneAnaerobica.TipoCarico = "Basso carico";
                }
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzSed1", oSollevamento, oPozzSed1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed1-Sed1", oPozzSed1, oSedimentazione1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed1-PozzFiltro", oSedimentazione1, oPozzFiltro, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzFiltro-Filtro", oPozzFiltro, oFiltroPercolatore, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Filtro-Sed2", oFiltroPercolatore, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-PozzSed1", oPozzSed2, oPozzSed1, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
                checkLink("PozzSed1-DigAna", oSedimentazione1, oDigestioneAnaerobica, "ACC-DN100-N", 10, 1, Qdep, true, "CondottaFanghi");
            }
            else if (Tipo.StartsWith("nitro"))
            {

            }
            else if (Tipo.StartsWith("denitro"))
            {

            }
            // The redraw follows link creation, so the scheme shows the new connections.
            refresh();
            redraw();
            component.ReloadXMLIni();
        }
        /// <summary>
        /// Sets every compartment flag for the plant type, and the branches mirror setTipoImpianto.
        /// In each branch, Sfioratore is on only for a mixed sewer. The nitrogen types are tested
        /// with StartsWith after the substring tests, so "denitro…" reaches its own branch because
        /// it does not start with "nitro".
        /// </summary>
        public void setVars()
        {
            if (Tipo.Contains("classico"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                // Ties the overflow to the sewer type; getHideProperties hides it for separate
                // sewers anyway.
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                // Sets the flag that setModelObjects later checks to decide whether the Sed1
                // manhole exists, so setVars must run first, as recalc does.
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("semplificato"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                // Without primary settling, setModelObjects no longer ensures oPozzSed1, and
                // calcPdcFromSollev uses the shorter segment list.
                setVar("SedimentazionePrimaria", false);
                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", true);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("prolungata"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);
                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("contatto"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);
                // The contact-stabilisation type replaces oxidation with the contact compartment,
                // so Ossidazione is off and ContattoStabilizzazione is on.
                setVar("Ossidazione", false);
                setVar("ContattoStabilizzazione", true);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("filtri"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                // Only the filter type turns on de-oiling, and getHideProperties still hides that
                // flag in every case.
                setVar("Disoleazione", true);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", false);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", true);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", TipoFognatura.Equals("mista"));
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.StartsWith("nitro"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                // Both nitrogen types turn on denitrification. Only the type starting with "nitro"
                // also turns on nitrogen stripping.
                setVar("Denitrificazione", true);
                setVar("StrippaggioAzoto", true);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.StartsWith("denitro"))
            {
                // Acque
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                // Ossidazione con pompaggio sempre presente
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", true);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Fanghi
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
        }

        /// <summary>
        /// Places a compartment at (x, y) on the 2D view and draws it; a null compartment is
        /// skipped. The caller's x += dx is evaluated as an argument, so the slot is used up even
        /// when nothing is drawn.
        /// </summary>
        public void drawComparto(zenlelixDrawMode mode, zenlelixElementoDep oComparto, double x, double y)
        {
            if (oComparto != null)
            {
                oComparto.setX(view_level_2d, x);
                oComparto.setY(view_level_2d, y);
                oComparto.draw(mode);
            }
        }
        /// <summary>
        /// Draws the link as a straight segment between its two ends.
        /// </summary>
        public void drawLink(zenlelixDrawMode mode, string Nome)
        {
            drawLink(mode, Nome, false);
        }
        /// <summary>
        /// Finds the link by name, first among collectors and then among conduits, and re-routes it
        /// between the current positions of its Origine and Recapito objects before drawing. A name
        /// that matches neither kind is ignored. bRetto selects an orthogonal route.
        /// </summary>
        public void drawLink(zenlelixDrawMode mode, string Nome, bool bRetto)
        {
            double offset = 5;
            zenlelixEMTrasporto T = (zenlelixCollettoreScarico)component.getObject((int)ot.OT_COLLEGAM_CLS, "Nome", Nome);
            if (T == null)
                T = (zenlelixCondotta)component.getObject((int)ot.OT_COND_ACQUE, "Nome", Nome);
            if (T != null)
            {
                zenlelixProduct origine = (zenlelixProduct)zenlelixObjectLink.getZenlelixObjectByName(component, T.Origine);
                zenlelixProduct recapito = (zenlelixProduct)zenlelixObjectLink.getZenlelixObjectByName(component, T.Recapito);
                if (origine != null && recapito != null)
                {
                    point3D[] coords = null;
                    point3D origine_coords = origine.getPoint(view_level_2d);
                    point3D recapito_coords = recapito.getPoint(view_level_2d);
                    if (!bRetto)
                        coords = new point3D[] { origine_coords, recapito_coords };
                    else
                    {
                        // When both ends are on one row, the path steps up by the offset, runs
                        // across and steps back down. For example, (33,10) to (18,10) goes via
                        // (33,15) and (18,15).
                        if (origine_coords.y == recapito_coords.y)
                        {
                            coords = new point3D[4];
                            coords[0] = origine_coords;
                            coords[1] = new point3D(origine_coords.x, origine_coords.y + offset, 0);
                            coords[2] = new point3D(recapito_coords.x, recapito_coords.y + offset, 0);
                            coords[3] = recapito_coords;
                        }
                        else
                        {
                            // When the ends are on different rows, the path makes one vertical leg
                            // and then one horizontal leg. For example, (27,10) to (30,5) bends at
                            // (27,5).
                            coords = new point3D[3];
                            coords[0] = origine_coords;
                            coords[1] = new point3D(origine_coords.x, recapito_coords.y, 0);
                            coords[2] = recapito_coords;
                        }
                    }
                    T.saveCoords(view_level_2d, coords);
                }
                // The link is still drawn when an end object cannot be found; it then keeps the
                // coordinates it already had.
                T.draw(mode);
            }
        }
        /// <summary>
        /// Removes the object from the given view only; it stays in the component.
        /// </summary>
        public void hideComparto(zenlelixDrawMode mode, zenlelixProduct oComparto)
        {
            if (oComparto != null) oComparto.removeFromDraw(mode.view);
        }
        /// <summary>
        /// Removes from the view the compartments and manholes that draw positions, so a scheme
        /// left from an earlier plant type does not stay behind.
        /// </summary>
        public void hideAllComparti(zenlelixDrawMode mode)
        {
            hideComparto(mode, oArrivo);hideComparto(mode, oGrigliatura);hideComparto(mode, oDissabiatura);
            hideComparto(mode, oPozzSfioratore);hideComparto(mode, oPozzSed1);hideComparto(mode, oPozzFiltro);
            hideComparto(mode, oPozzOssid);hideComparto(mode, oPozzSed2);hideComparto(mode, oSollevamento);
            hideComparto(mode, oSedimentazione1);hideComparto(mode, oOssidazione);hideComparto(mode, oFiltroPercolatore);
            hideComparto(mode, oContattoStabilizzazione);hideComparto(mode, oSedimentazione2);hideComparto(mode, oClorazione);
            hideComparto(mode, oDigestioneAnaerobica);hideComparto(mode, oDigestioneAerobica);hideComparto(mode, oUscita);
        }
        /// <summary>
        /// Removes every collector and every conduit of the component from the view.
        /// </summary>
        public void hideAllLink(zenlelixDrawMode mode)
        {
            zenlelixObject[] links = component.getObjects((int)ot.OT_COLLEGAM_CLS);
            if (links != null)
            {
                foreach (zenlelixObject sta in links)
                    sta.removeFromDraw(mode.view);
            }
            links = component.getObjects((int)ot.OT_COND_ACQUE);
            if (links != null)
            {
                foreach (zenlelixObject sta in links)
                    sta.removeFromDraw(mode.view);
            }
        }

        /// <summary>
        /// Lays the plant out as a left-to-right chain on the 2D view. Each element that is present
        /// takes the next slot, x += dx with dx = 3, on the row y = delta (10). A digester sits on
        /// row delta2 (5) at the x of the compartment just placed and does not advance x. Links are
        /// drawn after all positions are set, because drawLink reads them.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            // Refreshes the object references first, since the positions and links below depend on
            // them.
            setModelObjects();
            double delta = 10, delta2 = 5;
            double x = 0, dx = 3; // x1, ... (impostazione struttura a "maglie" equispaziate [fasi])
            // Erases the layers of the first sewer manhole and the first collector before hiding
            // the compartments, so no earlier scheme remains on those layers.
            zenlelixObject oPozzettoArrivo = component.getObject((int)ot.OT_POZZ_FOGNA, 1);
            zenlelixObject oCollettoreArrivo = component.getObject((int)ot.OT_COLLEGAM_CLS, 1);
            mode.view.eraseLayers(new string[] { oPozzettoArrivo.getLayerName(mode), oCollettoreArrivo.getLayerName(mode) });
            hideAllComparti(mode);
            // Arrivo
            if (oArrivo != null)
            {
                oArrivo.setX(view_level_2d, x += dx);
                oArrivo.setY(view_level_2d, delta);
                oArrivo.draw(mode);
            }
            // Each layout is a separate if, not else-if, so a type text with several keywords
            // draws each matching layout in turn, continuing from the same x. For the classic type
            // the slots are Arrivo 3, screen 6, grit 9, overflow 12, lifting 15, PozzSed1 18, Sed1
            // 21, PozzOssid 24, oxidation 27 (with the digester also at 27 on row 5), Sed2 30,
            // PozzSed2 33, chlorination 36 and outlet 39.
            if (Tipo.Contains("classico"))
            {
                // Comparto di grigliatura
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, delta);
                // Comparto di dissabbiatura
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, delta);
                // Pozzetto sfioratore
                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(view_level_2d, x += dx);
                    oPozzSfioratore.setY(view_level_2d, delta);
                    oPozzSfioratore.draw(mode);
                }
                // Stazione di sollevamento
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, delta);
                // Pozzetto 1
                if (oPozzSed1 != null)
                {
                    oPozzSed1.setX(view_level_2d, x += dx);
                    oPozzSed1.setY(view_level_2d, delta);
                    oPozzSed1.draw(mode);
                }
                // SedimentazionePrimaria
                if (SedimentazionePrimaria) drawComparto(mode, oSedimentazione1, x += dx, delta);
                // Pozzetto Ossidazione
                if (oPozzOssid != null)
                {
                    oPozzOssid.setX(view_level_2d, x += dx);
                    oPozzOssid.setY(view_level_2d, delta);
                    oPozzOssid.draw(mode);
                }
                // Ossidazione
                if (Ossidazione) drawComparto(mode, oOssidazione, x += dx, delta);
                // DigestioneAnaerobica
                if (DigestioneAnaerobica) drawComparto(mode, oDigestioneAnaerobica, x, delta2);
                // Sedimentazione secondaria
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, delta);
                // Pozzetto 2
                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(view_level_2d, x += dx);
                    oPozzSed2.setY(view_level_2d, delta);
                    oPozzSed2.draw(mode);
                }
                // Clorazione
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, delta);
                // Pozzetto uscita
                if (oUscita != null)
                {
                    oUscita.setX(view_level_2d, x += dx);
                    oUscita.setY(view_level_2d, delta);
                    oUscita.draw(mode);
                }
                // Link principali in corrispondenza
                drawLink(mode, "Arrivo");
                drawLink(mode, "Gri-Dissab");
                drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzSed1");
                drawLink(mode, "PozzSed1-Sed1");
                drawLink(mode, "Sed1-PozzOssid");
                drawLink(mode, "PozzOssid-Oss");
                drawLink(mode, "Oss-Sed2");
                drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                // Link di ricircolo
                drawLink(mode, "PozzSed1-DigAna", true);
                drawLink(mode, "PozzSed2-PozzSed1", true);
                // Uscita
                drawLink(mode, "Exit");
            }
            if (Tipo.Contains("semplificato"))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, delta);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, delta);
                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(view_level_2d, x += dx);
                    oPozzSfioratore.setY(view_level_2d, delta);
                    oPozzSfioratore.draw(mode);
                }
                // Ossidazione con pompaggio sempre presente
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, delta);
                if (oPozzOssid != null)
                {
                    oPozzOssid.setX(view_level_2d, x += dx);
                    oPozzOssid.setY(view_level_2d, delta);
                    oPozzOssid.draw(mode);
                }
                if (Ossidazione) drawComparto(mode, oOssidazione, x += dx, delta);
                // The aerobic digester takes the x of the oxidation tank on the lower row, as the
                // anaerobic one does in the classic layout.
                if (DigestioneAerobica) drawComparto(mode, oDigestioneAerobica, x, delta2);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, delta);
                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(view_level_2d, x += dx);
                    oPozzSed2.setY(view_level_2d, delta);
                    oPozzSed2.draw(mode);
                }
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, delta);
                if (oUscita != null)
                {
                    oUscita.setX(view_level_2d, x += dx);
                    oUscita.setY(view_level_2d, delta);
                    oUscita.draw(mode);
                }
                // Link principali in corrispondenza
                drawLink(mode, "Arrivo"); drawLink(mode, "Gri-Dissab"); drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzOssid"); drawLink(mode, "PozzOssid-Oss");
                drawLink(mode, "Oss-Sed2"); drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                // Link di ricircolo
                drawLink(mode, "PozzSed2-DigAero", true);
                drawLink(mode, "PozzSed2-PozzOssid", true);
                // Uscita
                drawLink(mode, "Exit");
            }
            if (Tipo.Contains("prolungata"))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, delta);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, delta);
                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(view_level_2d, x += dx);
                    oPozzSfioratore.setY(view_level_2d, delta);
                    oPozzSfioratore.draw(mode);
                }
                // Ossidazione con pompaggio sempre presente
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, delta);
                if (oPozzOssid != null)
                {
                    oPozzOssid.setX(view_level_2d, x += dx);
                    oPozzOssid.setY(view_level_2d, delta);
                    oPozzOssid.draw(mode);
                }
                if (Ossidazione) drawComparto(mode, oOssidazione, x += dx, delta);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, delta);
                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(view_level_2d, x += dx);
                    oPozzSed2.setY(view_level_2d, delta);
                    oPozzSed2.draw(mode);
                }
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, delta);
                if (oUscita != null)
                {
                    oUscita.setX(view_level_2d, x += dx);
                    oUscita.setY(view_level_2d, delta);
                    oUscita.draw(mode);
                }
                // Link principali in corrispondenza
                drawLink(mode, "Arrivo"); drawLink(mode, "Gri-Dissab"); drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzOssid"); drawLink(mode, "PozzOssid-Oss");
                drawLink(mode, "Oss-Sed2"); drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                // Link di ricircolo
                drawLink(mode, "PozzSed2-PozzOssid", true);
                // Uscita
                drawLink(mode, "Exit");
            }
            // The contact-stabilisation layout has no manholes between compartments. drawLink does
            // nothing for a name that matches no collector or conduit.
            if (Tipo.Contains("contatto"))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, delta);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, delta);
                // Ossidazione con pompaggio sempre presente
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, delta);
                if (ContattoStabilizzazione) drawComparto(mode, oContattoStabilizzazione, x += dx, delta);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, delta);
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, delta);
                if (oUscita != null)
                {
                    oUscita.setX(view_level_2d, x += dx);
                    oUscita.setY(view_level_2d, delta);
                    oUscita.draw(mode);
                }
                // Link principali in corrispondenza
                drawLink(mode, "Arrivo");
                drawLink(mode, "GriDissab");
                drawLink(mode, "DissabSollev");
                drawLink(mode, "SollevCont");
                drawLink(mode, "ContSed2");
                drawLink(mode, "Sed2Clo");
                // Uscita
                drawLink(mode, "Exit");
            }
            // Matches any type containing "percolatori". With a separate sewer the digester is not
            // drawn, because setVars clears its flag for that case.
            if (Tipo.Contains("percolatori"))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, delta);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, delta);
                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(view_level_2d, x += dx);
                    oPozzSfioratore.setY(view_level_2d, delta);
                    oPozzSfioratore.draw(mode);
                }
                // Ossidazione con pompaggio sempre presente
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, delta);
                if (oPozzSed1 != null)
                {
                    oPozzSed1.setX(view_level_2d, x += dx);
                    oPozzSed1.setY(view_level_2d, delta);
                    oPozzSed1.draw(mode);
                }
                if (SedimentazionePrimaria) drawComparto(mode, oSedimentazione1, x += dx, delta);
                if (oPozzFiltro != null)
                {
                    oPozzFiltro.setX(view_level_2d, x += dx);
                    oPozzFiltro.setY(view_level_2d, delta);
                    oPozzFiltro.draw(mode);
                }
                if (FiltriPercolatori) drawComparto(mode, oFiltroPercolatore, x += dx, delta);
                // The digester shares the filter's x on the lower row, so the sludge link from the
                // primary settler bends down to it.
                if (DigestioneAnaerobica) drawComparto(mode, oDigestioneAnaerobica, x, delta2);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, delta);
                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(view_level_2d, x += dx);
                    oPozzSed2.setY(view_level_2d, delta);
                    oPozzSed2.draw(mode);
                }
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, delta);
                if (oUscita != null)
                {
                    oUscita.setX(view_level_2d, x += dx);
                    oUscita.setY(view_level_2d, delta);
                    oUscita.draw(mode);
                }
                // Link principali in corrispondenza
                drawLink(mode, "Arrivo"); drawLink(mode, "Gri-Dissab"); drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzSed1"); drawLink(mode, "PozzSed1-Sed1"); drawLink(mode, "Sed1-PozzFiltro");
                drawLink(mode, "PozzFiltro-Filtro"); drawLink(mode, "Filtro-Sed2"); drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                // Link di ricircolo
                drawLink(mode, "PozzSed1-DigAna", true);
                drawLink(mode, "PozzSed2-PozzSed1", true);
                // Uscita
                drawLink(mode, "Exit");
            }
        }
        #endregion

        #region Metodi di gestione dei comandi del modello
        /// <summary>
        /// Starts from the base commands, or from an empty dictionary if base returns null. It
        /// hides "Disegna" and "Check modello" from the tree and edit views, then adds four
        /// commands keyed by their title. "Imposta default" and "Calcolo" take cmd = v.Count + 1 at
        /// the moment they are added, so their codes depend on how many commands come before them.
        /// ExecuteAction therefore compares titles rather than codes.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> v = base.getCommands();
            if (object.Equals(v, null)) v = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand c;
            if (v.TryGetValue("Disegna", out c))
            {
                c.bDataTreeView = false;
                c.bDataEditView = false;
            }
            if (v.TryGetValue("Check modello", out c))
            {
                c.bDataTreeView = false;
                c.bDataEditView = false;
            }

            c = new zenlelixActionCommand(component, this);
            // Command that opens the effluent limits: it targets OT_DEP_LIMITI with objID 0
            // instead of this plant.
            c.cmd = (int)zenlelixActionCommand.classActionCommand.acmLimitiDep; c.ot_type = (int)ot.OT_DEP_LIMITI; c.objID = 0; c.title = "Limiti";
            c.icon = (int)zenlelixIcons.ICON_DEP_LIMITI;
            c.bDataEditView = true;
            v.Add(c.title, c);

            c = new zenlelixActionCommand(component, this);
            c.cmd = v.Count + 1; c.bSend2obj = true; c.ot_type = zenlelixType(); c.objID = ID; c.icon = (int)zenlelixIcons.ICON_DEFAULT; c.title = "Imposta default"; c.bDataEditView = true; c.bCADView = true;
            v.Add(c.title, c);

            c = new zenlelixActionCommand(component, this);
            c.cmd = (int)zenlelixActionCommand.classActionCommand.acmSchemaImpiantoDepurazione; c.ot_type = zenlelixType(); c.objID = ID; c.title = "Disegna schema"; c.drawmode = (int)dm.dmPIANTA;
            c.icon = (int)zenlelixIcons.ICON_SCHEMA;
            c.bDataEditView = true;
            v.Add(c.title, c);

            c = new zenlelixActionCommand(component, this);
            c.cmd = v.Count + 1; c.bSend2obj = true; c.ot_type = zenlelixType(); c.objID = ID; c.icon = (int)zenlelixIcons.ICON_PROCESSO; c.title = "Calcolo"; c.bDataEditView = true; c.bCADView = true;
            v.Add(c.title, c);

            return v;
        }

        /// <summary>
        /// Rebuilds the command dictionary to map the action code back to its title. Refresh is
        /// handled before any title is compared. "Calcolo" starts the component's calculate routine
        /// through CalculateProcess and, since it does not return, falls through to
        /// base.ExecuteAction. The cast with as requires the component to be a zenlelixDepMod.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string code = component.getCommandKey(getCommands(), action);

            // Azioni standard
            if (action == (int)zenlelixActionCommand.classActionCommand.acmRefresh) { refresh(); return true; }
            // Azioni specifiche
            else if (code.Equals("Calcolo"))
            {
                zenlelixActionCommand com = new zenlelixActionCommand(component, sender);
                com.CalculateProcess("Calcola", new executeProcess2DelegateI((component as zenlelixDepMod).calculate), 0);
            }
            // Azioni del modello
            else if (code.Equals("Imposta default"))
            {
                // recalc with "@default" rebuilds flags, objects, links and sizing for the current
                // type before the confirmation message is shown.
                recalc("@default"); refresh();
                zenlelixActionCommand.ShowMessage(component, this, "Valori di default impostati per il tipo di impianto");
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Builds the template path from the output path, the model extension without its first
        /// character, and object.Template.&lt;index&gt;.docx. Index 1 therefore looks for
        /// object.Template.1.docx in that folder. Only index 1 starts a print, with
        /// printRelazioneCalcolo as the generator, and this method itself always returns an empty
        /// string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string base_path = component.getOutputPath();
            string template_object = base_path + component.getModelExt().Substring(1) + @"\object.Template." + index + ".docx";

            zenlelixObject oModello = component.getObject((int)ot.OT_IMPIANTO_DEPURAZIONE, 1);

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            switch (index)
            {
                case 1: cmd.PrintProcess(title, printRelazioneCalcolo, template_object, mode); break;
            }
            return "";
        }
        /// <summary>
        /// Renders one compartment's own edit template into a separate docx and returns the output
        /// path, which checkPrint appends to the main report. Tables, blocks and images are
        /// expanded and text converted before the file is closed, and the output path is overridden
        /// when getDataEditOutput is not empty.
        /// </summary>
        public string generaSezione(zenlelixElementoDep oComparto, int mode)
        {
            String template = oComparto.getDataEditTemplate(mode);
            zenlelixPrintDocument modello = new zenlelixPrintDocument(component, oComparto.objectName(), oComparto.index);
            modello.setFormatExt("docx");
            modello.open(template);
            if (!getDataEditOutput().Equals("")) modello.setOutput(getDataEditOutput());

            modello.expandTables(true);
            modello.expandBlocks();
            modello.expandImages();
            modello.convertText();
            modello.close();

            return modello.getOutput();
        }
        /// <summary>
        /// Appends a compartment section only when its flag is true and the object exists. An empty
        /// path from generaSezione adds nothing.
        /// </summary>
        public void checkPrint(zenlelixPrintDocument print, int mode, bool bComparto, zenlelixElementoDep oComparto)
        {
            if (bComparto && oComparto != null)
            {
                string template = generaSezione(oComparto, mode);
                if (!template.Equals("")) print.appendDocument(template);
            }
        }
        /// <summary>
        /// Generates the calculation report for the current plant type. The type's position in
        /// _ListofTipo picks a template variant named with that index. The default treatment type,
        /// or a variant file that does not exist, returns an empty string before any work is done.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            int index = ExtStrings.indexOf(Tipo, _ListofTipo);
            if (index == (int)ImpDep.tipoImpianto.TRATT_DEFAULT) return "";
            template = ExtPath.AppendTo(template, "_" + index);
            if (!File.Exists(template)) return "";

            // Reloads the compartment references so each section describes the objects currently
            // in the component.
            setModelObjects();
            String path = "";
            // printProcess and printProcessLabel report progress from 0 to 100 while the document
            // is built.
            component.printProcess = 0;
            String temporary_path = component.getOutputPath() + component.getModelExt().Substring(1) + @"\";
            component.printProcess = 25;
            zenlelixPrintDocument print = new zenlelixPrintDocument(component, objectName(), this.index);
            // The view format is used unless the mode is data edit, which switches to the edit
            // format; both are read from configuration with pdf and docx as defaults.
            print.setFormatExt((zenlelixConfig.getValue("Document.ViewFormat", "pdf")));
            if (mode == (int)(pm.pmDATAEDIT)) print.setFormatExt((zenlelixConfig.getValue("Document.EditFormat", "docx")));
            // The final file name joins two parts of the active file name with ".Relazione di
            // calcolo." and the chosen format extension.
            string output = component.getActiveFileName((int)extType.NAME_STRIP_PATH) + component.getActiveFileName((int)extType.NAME_STRIP_EXT_CS) + ".Relazione di calcolo." + print.formatExt;

            // Compartment sections are appended in water-line order, and the digester comes last.
            // Only compartments whose flag is true appear.
            if (print.open(template, component.getOutputPath() + @"dep\"))
            {
                // Sezioni di stampa
                checkPrint(print, mode, Grigliatura, oGrigliatura);
                checkPrint(print, mode, Dissabbiatura, oDissabiatura);
                checkPrint(print, mode, Sollevamento, oSollevamento);
                checkPrint(print, mode, SedimentazionePrimaria, oSedimentazione1);
                checkPrint(print, mode, Ossidazione, oOssidazione);
                checkPrint(print, mode, SedimentazioneSecondaria, oSedimentazione2);
                checkPrint(print, mode, Clorazione, oClorazione);
                checkPrint(print, mode, DigestioneAnaerobica, oDigestioneAnaerobica);

                // After the sections are appended, includes, conditional blocks, blocks, tables
                // and text are processed in that order over the whole document, so the appended
                // sections are expanded too.
                component.printProcessLabel = "Inclusione file..."; print.checkInclude();
                component.printProcess = 30;
                print.testConditionalBlocks();
                component.printProcessLabel = "Espansione blocchi..."; print.expandBlocks();
                component.printProcess = 35;
                component.printProcessLabel = "Espansione tabelle...";
                print.expandTables(true);
                component.printProcess = 85;
                component.printProcessLabel = "Conversione testo...";
                print.convertText();
                component.printProcess = 95;
                component.printProcessLabel = "Aggiunta sezioni...";
                print.close();
                component.printProcess = 100;
                // Copies the result to the final name, overwriting any existing file, then deletes
                // the temporary file. If either step throws, the caller still receives the
                // temporary document's path.
                try
                {
                    File.Copy(print.getOutput(), output, true);
                    File.Delete(print.getOutput());
                    return output;
                }
                catch
                {
                    component.printProcessLabel = "Impossibile creare il documento"; component.printProcess = 100;
                    return print.getOutput();
                }
            }
            // Reached only when the template cannot be opened; the progress bar is closed with a
            // failure label and an empty string is returned.
            component.printProcessLabel = "Impossibile creare il documento"; component.printProcess = 100;
            return "";
        }
        #endregion

        #region Metodi di stampa
        /// <summary>
        /// Appends the printObject output of the first object of ot_type when bPresent is true.
        /// Unlike checkPrint, it looks the object up by type instead of taking a reference, and it
        /// skips an empty result.
        /// </summary>
        private void checkSection(zenlelixPrintDocument print, int mode, bool bPresent, int ot_type)
        {
            if (bPresent)
            {
                zenlelixProduct obj = (zenlelixProduct)component.getObject(ot_type, 1);
                if (obj != null)
                {
                    String template = obj.printObject(mode);
                    if (!template.Equals("")) print.appendDocument(template);
                }
            }
        }
        #endregion
    }
}
