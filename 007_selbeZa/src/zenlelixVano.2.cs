/*
 * Models a vano as a closed polygon whose editable fields are each stored with setVar and read
 * with getVar* under a key equal to the property name. Derived values such as volume, commercial
 * surface and virtual surface are computed when read and then written back under their own keys.
 * Per-vertex heights are kept as a semicolon-joined string that loadHeights parses and caches in
 * the heights field. Placement depends on the floor object of type 400 found by the Piano name,
 * which is cached in the piano field. The string from getExt() decides which properties are
 * hidden, which commands appear and what recalc computes. Drawing runs from draw into
 * drawContainer and drawChildreen, and mode.drawmode picks the 2D shape, the 3D solid or the
 * unrolled walls.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using csicore;
using dwg.data;
using dwg.CmnLib.Utility;

namespace selbeZa
{
    public partial class zenlelixVano : zenlelixSpatialStructureElement, IZenlelixPolyline, IZenlelixObject
    {
        /// <summary>
        /// The letter prefixes sort these category names into a fixed order; the inline literals
        /// "N) Monitoraggio" and "B) Planimetria" follow the same scheme.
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

        /// <summary>
        /// Cache of per-vertex heights, filled by loadHeights and replaced by saveHeights. While it
        /// is non-null, loadHeights returns it without reading the stored "Altezze" string or
        /// checking the current vertex count.
        /// </summary>
        protected double[] heights = null;
        /// <summary>
        /// Floor object looked up by the Piano name in type 400 and filled lazily by init, getRif
        /// and getChildRif. Once set, it stays until init runs again, even if Piano changes in the
        /// meantime.
        /// </summary>
        private zenlelixPiano piano = null;
        /// <summary>
        /// Set by draw to whether the view's draw object has this vano's type code. drawContainer
        /// uses it to decide whether measures, openings and references are drawn as well.
        /// </summary>
        private bool bDrawAsSame = false;

        /// <summary>
        /// Shared by every instance and refilled by each init from the Nome values of type 408.
        /// Edificio's getter and the Edificio choice list in objStringConverter both use it.
        /// </summary>
        static string[] _ListofEdifici = null;
        /// <summary>
        /// These three defaults are overwritten by onBeforeInsert with the values of the vano being
        /// inserted.
        /// </summary>
        static string defaultUnita = "(non assegnato)";
        static string defaultTipo = "Camera";
        static string defaultPiano = "";

        /// <summary>
        /// Refilled by every init from the names of units of type 406. Unita passes its first entry
        /// to getCheckString, and objStringConverter offers the whole list for Unita and
        /// UnitaDefault.
        /// </summary>
        public static string[] _ListofUnita = null;
        /// <summary>
        /// Fixed choices that objStringConverter returns for a property named Criterio.
        /// </summary>
        public static string[] _ListofCriterio = new string[] { "Calcolata", "Stimata", "Entrambe", "Maggiorata" };
        /// <summary>
        /// These lists start as null here. objStringConverter returns each one for the property of
        /// matching name, and OnChangeTipo also reads _ListofUtilizzazione.
        /// </summary>
        public static string[] _ListofOrientamento = null;
        public static string[] _ListofLuminosita = null;
        public static string[] _ListofProspetto = null;
        public static string[] _ListofAltezzaInterna = null;
        public static string[] _ListofUtilizzazione = null;
        /// <summary>
        /// The first entry is the fallback that the Condizionamento getter passes to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofCondizionamento = new string[] { "(non assegnato)", "Solo riscaldamento", "Solo raffrescamento", "Condizionamento" };
        public static string[] _ListofRecapiti = null;

        public static bool bVisualizzaRiempimentoVani = true;
        /// <summary>
        /// draw overwrites this static flag from the view's ViewOption, so every instance sees the
        /// value set by the most recent draw that supplied options.
        /// </summary>
        public static bool bVisualizzaDispositiviCassetta = true;
        /// <summary>
        /// When this is not empty, draw skips every vano whose Unita text is not contained in it.
        /// </summary>
        public static string VisualizzaUnità = "";

        /// <summary>
        /// Per-view options object created by getViewOptionObject. draw copies its flag into the
        /// static bVisualizzaDispositiviCassetta.
        /// </summary>
        public class ViewOption
        {
            public bool _VisualizzaDispositiviCassetta = true;

            public ViewOption() {;}

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza dispositivi")]
            [Description("Visualizza dispositivi delle cassette elettriche")]
            [Category("B) Planimetria")]
            public bool VisualizzaDispositiviCassetta
            {
                get { return _VisualizzaDispositiviCassetta; }
                set { _VisualizzaDispositiviCassetta = value; }
            }
        }

        /// <summary>
        /// The getter passes _ListofEdifici to getCheckString and the setter stores the raw value.
        /// The drop-down choices come from objStringConverter, matched on the property name
        /// "Edificio".
        /// </summary>
        [Description("Edificio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {
            get { return getCheckString("Edificio", _ListofEdifici); }
            set { setVar("Edificio", value); }
        }

        /// <summary>
        /// When zenlelixEdificio._ListofPiani is null or empty, the getter returns "" without
        /// reading the stored value. checkInit treats that empty result as a sign that init must
        /// run.
        /// </summary>
        [Description("Piano")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        [Json(true)]
        public string Piano
        {
            get {
                if ((zenlelixEdificio._ListofPiani != null) && (zenlelixEdificio._ListofPiani.Length > 0)) return getCheckString("Piano", zenlelixEdificio._ListofPiani[0]); else return "";
                }
            set { setVar("Piano", value); }
        }

        /// <summary>
        /// When no unit list is loaded, the getter returns the fixed text "(non assegnato)"
        /// whatever was stored. getTooltip compares Unita against that same text.
        /// </summary>
        [DisplayName("Unità Immobiliare")]
        [Description("Unità Immobiliare")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "UnitàImmobiliare.Nome")]
        public string Unita
        {
            get { if (_ListofUnita != null)
                    return getCheckString("Unita", _ListofUnita[0]);
                else return "(non assegnato)"; }
            set { setVar("Unita", value); }
        }

        /// <summary>
        /// Assigning Tipo also runs OnChangeTipo, which updates Stile and Utilizzazione. copyFrom
        /// and onBeforeGraphCreate write "Tipo" through setVar instead, so that update does not
        /// happen there.
        /// </summary>
        [Description("Tipo di vano: indica la categoria di vano")]
        [Category(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); OnChangeTipo();  }
        }

        /// <summary>
        /// The fallback passed to getCheckString is the first entry of _ListofCondizionamento.
        /// </summary>
        [Description("Tipo di condizionamento")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Condizionamento
        {
            get { return getCheckString("Condizionamento", _ListofCondizionamento[0]); }
            set { setVar("Condizionamento", value); }
        }

        /// <summary>
        /// These three heat values are plain stored numbers. calcQRadiatori and calcQPannelli
        /// compute values from statistics but do not assign them here.
        /// </summary>
        [Description("Carico termico invernale")]
        [Category(catImpiantoTermico)]
        [SdM(uSdM.W, uSdM.W)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtermico
        {
            get { return getVarD("Qtermico"); }
            set { setVar("Qtermico", value); }
        }

        [Description("Potenza termica emessa dai radiatori")]
        [Category(catImpiantoTermico)]
        [SdM(uSdM.W, uSdM.W)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qradiatori
        {
            get { return getVarD("Qradiatori"); }
            set { setVar("Qradiatori", value); }
        }

        [Description("Potenza termica dai pannelli radianti")]
        [Category(catImpiantoTermico)]
        [SdM(uSdM.W, uSdM.W)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpannelli
        {
            get { return getVarD("Qpannelli"); }
            set { setVar("Qpannelli", value); }
        }

        [Description("Temperatura ambiente")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ta
        {
            get { return getVarD("Ta"); }
            set { setVar("Ta", value); }
        }

        /// <summary>
        /// getHideProperties hides Tm, Ur and Luce unless getExt() is "scada".
        /// </summary>
        [DisplayName("Temperatura media")]
        [Description("Temperatura media")]
        [Category("N) Monitoraggio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tm
        {
            get { return getVarD("Tm"); }
            set { setVar("Tm", value); }
        }

        [DisplayName("Umidità relativa")]
        [Description("Umidità relativa")]
        [Category("N) Monitoraggio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ur
        {
            get { return getVarD("Ur"); }
            set { setVar("Ur", value); }
        }

        [Description("Indica lo stato della luce")]
        [Category("N) Monitoraggio")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Luce
        {
            get { return getVarB("Luce"); }
            set { setVar("Luce", value); }
        }

        /// <summary>
        /// getHideProperties hides Lux and Lumens unless getExt() is "elektrico".
        /// </summary>
        [Description("Valore dei lumens per unità di superficie")]
        [Category(catImpiantoElettrico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lux
        {
            get { return getVarD("Lux");  }
            set { setVar("Lux", value); }
        }

        /// <summary>
        /// Read-only value: Lux times getSuperficie(), which is SupVano when non-zero and otherwise
        /// the base area. The product is stored under "Lumens" and the getter returns what setVarD
        /// returns. Example: Lux 150 and SupVano 12 give 1800.
        /// </summary>
        [Description("Fabbisogno di intensità luminosa per il vano")]
        [Category(catImpiantoElettrico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lumens
        {
            get { return setVarD("Lumens", Lux* getSuperficie()); }
        }

        [DisplayName("Sup.radiante")]
        [Description("Superficie radiante")]
        [Category(catImpiantoTermico)]
        [SdM(uSdM.mq, uSdM.ftsq)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            get { return getVarD("SupRadiante"); }
            set { setVar("SupRadiante", value); }
        }

        [DisplayName("Sup.illuminante")]
        [Description("Superficie illuminante")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupIlluminante
        {
            get { return getVarD("SupIlluminante"); }
            set { setVar("SupIlluminante", value); }
        }

        /// <summary>
        /// Read-only ratio of SupIlluminante to getSuperficie(), with 0 when the surface is 0 so
        /// there is no division by zero. Example: 1.5 over 12 gives 0.125.
        /// </summary>
        [Description("Coefficiente di calcolo")]
        [Category(catImpiantoTermico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            get { if (getSuperficie() != 0) return SupIlluminante / getSuperficie(); else return 0; }
        }


        /// <summary>
        /// Computed on every read and written back as "VolumeVano": SupVano times the stored
        /// Hmedia, forced to 0 when Tipo is "Balcone" or "Loggia". Example: 20 and 2.7 give 54. It
        /// uses the stored Hmedia, not getHmedia, so it reflects the heights only after
        /// onAfterGraphCreate or a calc refresh.
        /// </summary>
        [DisplayName("Volume")]
        [Description("Volume del vano")]
        [Category(catGeometria)]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolumeVano
        {
            get {
                double V = 0;
                if ((!Tipo.Equals("Balcone")) && (!Tipo.Equals("Loggia"))) V = SupVano * Hmedia;
                setVar("VolumeVano", V);
                return V;
            }
        }

        /// <summary>
        /// Stored value, separate from getHmedia, which averages Altezze. onAfterGraphCreate copies
        /// getHmedia into it through calc("Hmedia").
        /// </summary>
        [DisplayName("Altezza media")]
        [Description("Altezza media")]
        [Category(catGeometria)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hmedia
        {
            get { return getVarD("Hmedia"); }
            set { setVar("Hmedia", value); }
        }
 
        /// <summary>
        /// These characteristic strings all fall back to "(non assegnato)" through getCheckString.
        /// getHideProperties shows them only under the "condo" or "stima" extensions.
        /// </summary>
        [Description("Caratteristica di utilizzazione: indica l'effettivo utilizzo del vano")]
        [Category(catCaratteristiche)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Utilizzazione
        {
            get { return getCheckString("Utilizzazione", "(non assegnato)"); }
            set { setVar("Utilizzazione", value); }
        }

        [Description("Caratteristica di luminosità")]
        [Category(catCaratteristiche)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Luminosità
        {
            get { return getCheckString("Luminosità", "(non assegnato)"); }
            set { setVar("Luminosità", value); }
        }

        [Description("Caratteristica di prospetto")]
        [Category(catCaratteristiche)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Prospetto
        {
            get { return getCheckString("Prospetto", "(non assegnato)"); }
            set { setVar("Prospetto", value); }
        }

        [Description("Caratteristica di orientamento")]
        [Category(catCaratteristiche)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", "(non assegnato)"); }
            set { setVar("Orientamento", value); }
        }

        [DisplayName("Altezza interna")]
        [Description("Caratteristica di altezza interna")]
        [Category(catCaratteristiche)]
        [Position(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string AltezzaInterna
        {
            get { return getCheckString("AltezzaInterna", "(non assegnato)"); }
            set { setVar("AltezzaInterna", value); }
        }

        /// <summary>
        /// The five characteristic coefficients and CoeffGlobale are plain stored numbers. In
        /// "condo" mode, recalc and updateSuperficiVirtuali call calcCoeffVano on the vano before
        /// reading CoeffGlobale.
        /// </summary>
        [DisplayName("Coeff. luminosità")]
        [Description("Coefficiente di luminosità")]
        [Category(catCaratteristiche)]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffLuminosità
        {
            get { return getVarD("CoeffLuminosità"); }
            set { setVar("CoeffLuminosità", value); }
        }

        [DisplayName("Coeff. prospetto")]
        [Description("Coefficiente di prospetto")]
        [Category(catCaratteristiche)]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffProspetto
        {
            get { return getVarD("CoeffProspetto"); }
            set { setVar("CoeffProspetto", value); }
        }

        [DisplayName("Coeff. orientamento")]
        [Description("Coefficiente di orientamento")]
        [Category(catCaratteristiche)]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffOrientamento
        {
            get { return getVarD("CoeffOrientamento"); }
            set { setVar("CoeffOrientamento", value); }
        }

        [DisplayName("Coeff. altezza interna")]
        [Description("Coefficiente di altezza interna")]
        [Category(catCaratteristiche)]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffAltezzaInterna
        {
            get { return getVarD("CoeffAltezzaInterna"); }
            set { setVar("CoeffAltezzaInterna", value); }
        }

        [DisplayName("Coeff. utilizzazione")]
        [Description("Coefficiente di utilizzazione")]
        [Category(catCaratteristiche)]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffUtilizzazione
        {
            get { return getVarD("CoeffUtilizzazione"); }
            set { setVar("CoeffUtilizzazione", value); }
        }

        /// <summary>
        /// Computed on read as SupVano times CoeffUtilizzazione and written back as "SupComm".
        /// Example: 20 and 0.8 give 16. It is hidden unless getExt() is "stima".
        /// </summary>
        [DisplayName("Superficie commerciale")]
        [Description("Superficie commerciale del vano [mq]")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupComm
        {
            get { double S = SupVano * CoeffUtilizzazione; setVar("SupComm", S); return S; }
        }

        /// <summary>
        /// The user may type any value here. calc("SupVano") and the "Aggiorna superfici da
        /// grafica" command replace it with the area of the stored polygon.
        /// </summary>
        [DisplayName("Superficie nominale")]
        [Description("Superficie  del vano. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [Category(catGeometria)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdM(uSdM.mq, uSdM.ftsq)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVano
        {
            get { return getVarD("SupVano"); }
            set { setVar("SupVano", value); }
        }

        /// <summary>
        /// The getter goes through loadHeights with getHDefault() as the fill value, so it returns
        /// the cached array when one exists, and null when the vano has no coordinates. The setter
        /// goes through saveHeights.
        /// </summary>
        [Description("Altezze")]
        [Category(catGeometria)]
        [WriteMode(writeMode.automatico)]
        [Position(0, 1)]
        [Extended(true)]
        [SdM(uSdM.cm, uSdM.inch)]
        public double[] Altezze
        {
            get { return loadHeights(getHDefault()); }
            set { saveHeights(value); }
        }

        [DisplayName("Coefficiente globale")]
        [Description("Coeff.globale")]
        [Category(catCaratteristiche)]
        [WriteMode(writeMode.automatico)]
        [Range("]0;2]")]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffGlobale
        {
            get { return getVarD("CoeffGlobale"); }
            set { setVar("CoeffGlobale", value); }
        }

        /// <summary>
        /// Computed on read as SupVano times CoeffGlobale and written back as "SupVirtuale".
        /// Example: 20 and 1.1 give 22. recalc and updateSuperficiVirtuali store the same product.
        /// </summary>
        [DisplayName("Superficie virtuale")]
        [Description("Superficie virtuale del vano")]
        [Category(catMillesimi)]
        [SdM(uSdM.mq, uSdM.ftsq)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get { double S = SupVano * CoeffGlobale; setVar("SupVirtuale", S); return S; }
        }

        [Description("Indicare le tabelle millesimali separate da spazio diverse dall'unità immobiliare di appartenenza\r\nEs: +B -P")]
        [Category(catMillesimi)]
        public string Tabelle
        {
            get { return getVarS("Tabelle"); }
            set { setVar("Tabelle", value); }
        }

        /// <summary>
        /// This constructor skips init. The index form below always calls init, and the
        /// three-argument form calls it only when bInit is true.
        /// </summary>
        public zenlelixVano(zenlelixComponent component) : base(component) {}
        public zenlelixVano(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixVano(zenlelixComponent component, int index, bool bInit) : base(component, index, bInit) { if (bInit) init(); }

        /// <summary>
        /// Copies fields from the object that component.getObject returns for type code 407, then
        /// assigns the next free name. copyFrom casts its argument to zenlelixVano, so that
        /// template object must be one.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");            
        }

        /// <summary>
        /// The order matters here. Coordinates are loaded first, checkPiani runs before Piano
        /// (whose getter depends on zenlelixEdificio._ListofPiani) is read to cache the floor, and
        /// _ListofUnita is refilled before component.setDefault. Under "stima", a zero
        /// CoeffUtilizzazione triggers recalc, which fetches it from the Utilizzazione table.
        /// </summary>
        public override void init()
        {
            base.init();
            coords = loadCoords(0);
            zenlelixEdificio.checkPiani(component);
            piano = (zenlelixPiano) component.getObject(400, "Nome", Piano);
            _ListofUnita = component.fillStringList(_ListofUnita, 406, "Nome", true);
            component.setDefault(this);
            if ((getExt().Equals("stima") && (CoeffUtilizzazione == 0))) recalc("Utilizzazione");
            _ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome", true);
        }

        /// <summary>
        /// Uses an empty Piano as the sign that init has not taken effect. draw calls this on every
        /// draw, so while the floor list stays empty, init runs again on each draw.
        /// </summary>
        public void checkInit()
        {
            if (Piano.Equals("")) init();
        }

        /// <summary>
        /// Example: Unita "A1" and Tipo "Bagno" give "A1.Bagno"; getName returns the same text.
        /// </summary>
        public override string instanceName()
        {
            return Unita+"."+Tipo;
        }

        public override string objectName()
        {
            return "Vano";
        }

        public override string objectListName()
        {
            return "Vani";
        }

        public override int zenlelixType()
        {
            return 407;
        }

        /// <summary>
        /// Starts from the base list, then adds groups of properties to hide according to getExt().
        /// Example: under "condo" the millesimi and characteristic fields stay visible while Lux,
        /// Tm and the thermal group are hidden. SupRadiante is shown under both "condo" and
        /// "thermo".
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato","X","Y","Z","rotZ","InizioPareti","FinePareti","CoordinateLatLng","CoordinateLog" });
            // Utilizzazione and its coefficient stay visible under both "condo" and "stima"; every
            // other extension hides them.
            if (!getExt().Equals("condo")&&(!getExt().Equals("stima"))) props.AddRange(new string[] { "Utilizzazione", "CoeffUtilizzazione"});
            if (!getExt().Equals("condo")) props.AddRange(new string[] { "SupVirtuale", "Tabelle", "CoeffGlobale", "Luminosità", "Prospetto", "Orientamento", "AltezzaInterna", "CoeffLuminosità", "CoeffProspetto", "CoeffOrientamento", "CoeffAltezzaInterna" });
            if (!getExt().Equals("stima")) props.AddRange(new string[] { "SupComm" });
            if (!getExt().Equals("meteor")) props.AddRange(new string[] { "Recapito", "Phi"});
            if (!getExt().Equals("scada")) props.AddRange(new string[] { "Tm", "Ur", "Luce"});
            if (!getExt().Equals("elektrico")) props.AddRange(new string[] { "Lux", "Lumens","CassettePresa","CassetteComando","PuntiLuce","PreseCassette","InterruttoriCassette"});
            if (!getExt().Equals("thermo")) props.AddRange(new string[] { "Condizionamento", "Qtermico","Qradiatori","Qpannelli", "Ta", "SupIlluminante", "K" });
            if (!getExt().Equals("condo")&&(!getExt().Equals("thermo"))) props.AddRange(new string[] { "SupRadiante" });

            return props.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }

        public override int zenlelixParent()
        {
            return 400;
        }

        public override string[] zenlelixParentRelation()
        {
            return new string[4] { "Piano", "Nome", "Edificio", "Edificio" };
        }

        /// <summary>
        /// Children are inserted only for draw modes 0 and 2.
        /// </summary>
        public override bool isInsertChildren(int drawmode)
        {
            return ((drawmode == 0)||(drawmode==2));
        }

        public override string getNewObjectName()
        {
            return "Crea Vano";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea da polilinee", "Crea Camera", "Crea Bagno", "Crea Cucina", "Crea Balcone", "Crea Disimpegno" };
        }

        /// <summary>
        /// Adds the reference offset that getRif returns for the floor object to the base point,
        /// and adds getZ(0) to z as well. Example: base (1,2,0), offset (10,0,300) and getZ 0 give
        /// (11,2,300).
        /// </summary>
        public override point3D getAbsPoint()
        {
            zenlelixRifInfo rif = getRif(getObjPiano());
            point3D point = getBasePoint();
            point.x += rif.x;
            point.y += rif.y;
            point.z += rif.z + getZ(0);
            return point;
        }

        /// <summary>
        /// A non-zero SupVano takes priority over the area that the base class computes.
        /// </summary>
        public override double getSuperficie()
        {
            if (SupVano != 0) return SupVano;
            return base.getSuperficie();
        }

        public override string getBlockRef(int mode)
        {
            if (mode == -1) return "VUOTO";
            else if (mode == 0) return component.getBlocksPath() + "vano.dwg";
            return "";
        }

        public override int getIcon(int mode)
        {
            return 1012;
        }

        public override bool includiInTavola()
        {
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Vani(file in formato vani)|*.txt";
        }

        public override object getViewOptionObject(IEdsView view)
        {
            ViewOption objViewOption = new ViewOption();
            return objViewOption;
        }

        /// <summary>
        /// Resolves the floor lazily and returns its child reference. It returns a zero offset when
        /// no floor of that name exists.
        /// </summary>
        public override zenlelixRifInfo getRif()
        {
            if (piano == null) piano = (zenlelixPiano)component.getObject(400, "Nome", Piano); 
            if(piano!=null) return piano.getChildRif();
            return new zenlelixRifInfo(0, 0, 0);
        }

        /// <summary>
        /// A floor view (type 400) supplies its own child reference. Views of type 113 or 408 use
        /// this vano's floor instead. Any other view, or those two when no floor is found, falls
        /// through to the base implementation.
        /// </summary>
        public override zenlelixRifInfo getRif(zenlelixObject objView, zenlelixDrawMode mode)
        {
            if (objView.zenlelixType() == 400) return objView.getChildRif(mode);
            else if(objView.zenlelixType()==113||(objView.zenlelixType()==408))
            {
                if (piano == null) piano = (zenlelixPiano)component.getObject(400, "Nome", Piano);
                if (piano != null) return piano.getChildRif(mode);
            }
            return base.getRif(objView, mode); 
        }

        public override zenlelixRifInfo getChildRif()
        {
            if (piano == null) piano = (zenlelixPiano)component.getObject(400, "Nome", Piano);
            if (piano != null) return piano.getChildRif();
            return new zenlelixRifInfo(0, 0, 0);
        }

        /// <summary>
        /// Expresses a child's position as a distance along this polygon. x is the progressive
        /// length from calcProgressivaPoly at the child's base point, and y and z stay 0.
        /// </summary>
        public override zenlelixRifInfo getChildRif(zenlelixObject elem)
        {
            zenlelixRifInfo rif = new zenlelixRifInfo(0, 0, 0);
            double P = geometry.calcProgressivaPoly(loadCoords(0), elem.getBasePoint());
            rif.x += P;
            return rif;
        }

        public override string getName()
        {
            return Unita + "." + Tipo;
        }

        /// <summary>
        /// Builds a multi-line tooltip, for example "Vano.V1", then "A1.Bagno", then the extension
        /// details. The unit prefix is left out when Unita is "(non assegnato)". Only "thermo" and
        /// "condo" add further lines.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string type = getExt();
            string tip = "Vano."+Nome;
            if(!Unita.Equals("(non assegnato)")) tip += "\r\n" + Unita + "." + Tipo; else tip += "\r\n" + Tipo;
            if (type.Equals("thermo"))
            {
                tip += "\r\nQ=" + Qtermico.ToString("0") + " W Ta=" + Ta.ToString() + " °C";
            }
            else if (type.Equals("condo"))
            {
                tip += "\r\nSup=" + ExtStrings.ToString(SupVano, 2) + " mq Coeff=" + ExtStrings.ToString(CoeffGlobale, 2);
                tip += "\r\nOrientamento: " + Orientamento;
                tip += "\r\nLuminosità: " + Luminosità;
                tip += "\r\nProspetto: " + Prospetto;
            }
            
            return tip;
        }


        /// <summary>
        /// Copies only the listed room fields on top of the base copy; a source that is not a
        /// zenlelixVano throws InvalidCastException.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixVano vano = (zenlelixVano)zenlelixObj;
            Edificio = vano.Edificio;
            Piano = vano.Piano;
            Unita = vano.Unita;
            // Tipo is written through setVar, so OnChangeTipo does not run during the copy.
            // Utilizzazione is copied explicitly a few lines below.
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
        /// Draw mode 0 offers the two view modes "Pianta" and "Schema"; every other mode returns
        /// null.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode == 0)
            {
                List<string> l = new List<string>();
                l.Add("Pianta");
                l.Add("Schema");
                return l;
            }
            return null;
        }

        /// <summary>
        /// For any variable name that starts with "Tipo", opens a list editor over the base types
        /// filtered by Categoria='Vani'. It returns the chosen type's Nome, or "" when nothing is
        /// selected. Other names return value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Tipo"))
            {               
                zenlelixTipo tipo = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Vani'", true);
                if (tipo != null) return tipo.getVarS("Nome");
                return "";
            }
            return value;
        }

        public override double[] getBounds(zenlelixDrawMode mode)
        {
            return zenlelixRappresentazioneArea.getBounds(loadCoords(mode.drawmode));
        }

        public override string getPiano()
        {
            return Piano;
        }

        /// <summary>
        /// When this vano's unit is found, the floor must match both Piano and that unit's
        /// Edificio. Otherwise the name alone decides, so same-named floors in different buildings
        /// all match.
        /// </summary>
        public override bool isInPiano(zenlelixObject piano)
        {
            zenlelixObject unita = getUnitaImmobiliare();
            if (unita != null) return ((piano.getVarS("Nome").Equals(Piano)) && piano.getVarS("Edificio").Equals(unita.getVarS("Edificio")));
            return (piano.getVarS("Nome").Equals(Piano));
        }
    
        /// <summary>
        /// Under "condo" the theme properties include the coefficients; otherwise only ID and
        /// SupVano follow the placeholder entry.
        /// </summary>
        public override string[] getTemaProperties()
        {
            if (getExt().Equals("condo")) return new string[] { "(non assegnato)", "ID", "CoeffLuminosità", "CoeffProspetto", "CoeffOrientamento", "CoeffAltezzaInterna", "CoeffUtilizzazione", "CoeffGlobale", "SupVano" };
            else return new string[] { "(non assegnato)", "ID", "SupVano" };
        }

        public override bool HasEtichette()
        {
            return true;
        }

        /// <summary>
        /// The extrusion height uses getHmedia, the average of Altezze, rather than the stored
        /// Hmedia property.
        /// </summary>
        public override double getAltezzaEstrusione()
        {
            return getHmedia();
        }

        /// <summary>
        /// Reads getStatisticData2 for type 535, field "Qeff", filtered by Vano equal to this Nome,
        /// and returns the element at index 1. It returns 0 when no data comes back. calcQPannelli
        /// does the same for type 552.
        /// </summary>
        public double calcQRadiatori()
        {
            double Q = 0;
            double[] d = component.getStatisticData2(535, "Qeff", "Vano", Nome);
            if (d != null) Q = d[1];
            return Q;
        }

        public double calcQPannelli()
        {
            double Q = 0;
            double[] d = component.getStatisticData2(552, "Qeff", "Vano", Nome);
            if (d != null) Q = d[1];
            return Q;
        }

        /// <summary>
        /// Adds a subscription to changes of the Nome property on type 406, so that onEvent can
        /// follow unit renames.
        /// </summary>
        public override List<zenlelixObjectEvent> getListener()
        {
            List<zenlelixObjectEvent> list = base.getListener();
            list.Add(new zenlelixObjectEvent(event_type.changeProperty, zenlelixType(), 406, "Nome"));
            return list;
        }

        /// <summary>
        /// When a unit (406) changes its Nome and the old value equals this Unita, Unita takes the
        /// new value; for example "A1" becomes "A2". Other event types go to the base. Events that
        /// are not changeProperty are ignored here.
        /// </summary>
        public override void onEvent(zenlelixObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                switch (objEvent.ot_type_event)
                {
                    case 406: //UnitaImmobiliare
                        if (objEvent.name.Equals("Nome")) if (objEvent.oldValue.Equals(this.Unita)) Unita = objEvent.newValue;
                        break;
                    default: base.onEvent(objEvent); break;
                }
            }
        }

        /// <summary>
        /// Removes dependent objects before this vano is deleted. Type 405 is matched on Posizione
        /// equal to the link name, 411 and 542 on Vano equal to Nome, and all the others on TipoPos
        /// "Vano" and NomePos equal to Nome. Returns the total count removed.
        /// </summary>
        public override int onRemoving()
        {
            int removed = 0;
            removed += component.removeObjects(405, "Posizione", getLinkName());
            removed += component.removeObjects(411, "Vano", Nome);
            removed += component.removeObjects(542, "Vano", Nome);
            removed += component.removeObjects(479, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(480, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(456, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(420, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(551, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(549, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(505, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(502, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(504, "TipoPos", "Vano", "NomePos", Nome);
            removed += component.removeObjects(599, "TipoPos", "Vano", "NomePos", Nome);
            return removed;
        }

        /// <summary>
        /// Sets Stile to Tipo when a style named Tipo exists, or otherwise when a style named
        /// "Vano" exists. Utilizzazione becomes Tipo only when Tipo appears in
        /// _ListofUtilizzazione; for example Tipo "Bagno" with that list containing "Bagno".
        /// </summary>
        public void OnChangeTipo()
        {
            zenlelixStile stile = component.getStile(Tipo);
            if (stile != null) Stile = Tipo;
            else
            {
                stile = component.getStile("Vano");
                if (stile != null) Stile = Tipo;
            }
            if (_ListofUtilizzazione != null)
            {
                for (int i = 1; i <= _ListofUtilizzazione.Length; i++) if (_ListofUtilizzazione[i - 1] == Tipo) Utilizzazione = Tipo;
            }
            
        }

        public override void onBeforeInsert(string mode)
        {
            defaultUnita = Unita;
            defaultTipo = Tipo;
            defaultPiano = Piano;
        }

        /// <summary>
        /// Rotates the vano through the base class, then its dependents. The angle is in degrees
        /// and is converted to radians for the sine and cosine used to move type 456 objects.
        /// </summary>
        public override void rotate(zenlelixDrawMode mode, double angle)
        {
            double cosA = Math.Cos(angle * Math.PI / 180);
            double sinA = Math.Sin(angle * Math.PI / 180);
            base.rotate(mode, angle);

            // Type 411 objects are rotated to their own rotZ plus the angle, without being moved.
            zenlelixObject[] objs = component.getObjects(411, "Vano", Nome);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    double Z = obj.getVarD("rotZ");
                    obj.rotate(mode, Z + angle);
                }
            }

            // Type 456 objects are also moved: their X,Y is rotated about the origin and shifted
            // by the difference. Example: angle 90 takes (2,0) to (0,2), which is a move of
            // (-2,+2).
            objs = component.getObjects(456, "Vano", Nome);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    double x0 = obj.getVarD("X");
                    double y0 = obj.getVarD("Y");
                    double Z = obj.getVarD("rotZ");
                    double x1 = x0 * cosA - y0 * sinA;
                    double y1 = x0 * sinA + y0 * cosA;
                    obj.moveLocation(mode, x1 - x0, y1 - y0);
                    obj.rotate(mode, Z + angle);
                }
            }

            // Type 420 objects receive the bare angle, not their rotZ plus the angle.
            objs = component.getObjects(420, "Vano", Nome);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs) obj.rotate(mode, angle);
            }
        }

        /// <summary>
        /// Walks the closed polygon, summing edge lengths, until the running total rounded to two
        /// decimals exceeds prog, and returns that edge's direction in degrees. Example: square
        /// (0,0),(4,0),(4,4),(0,4) with prog 5. At i=2 the total is 4; at i=3 it is 8, which
        /// exceeds 5, so the edge is (4,0)→(4,4) and the result is 90.
        /// </summary>
        public double getRotZByProg(double prog)
        {
            double rotZ = 0;
            point3D[] p = loadCoords(0);
            double P = 0;
            int SegStart = 1;
            int Seg = 2;
            // When prog is 0 or less, or at least the full perimeter, SegStart stays 1 and the
            // first edge's direction is returned.
            if (prog > 0)
            {
                for (int i = 1; i <= p.Length + 1; i++)
                {
                    // For i from 2 to N this adds edge i-1. The extra step i = N+1 adds the
                    // closing edge from the last vertex back to the first.
                    if ((i > 1) && (i <= p.Length)) P += geometry.getDist(p[i - 1], p[i - 2], false);
                    else if (i > 1) P += geometry.getDist(p[0], p[i - 2], false);
                    if (Math.Round(P, 2) > Math.Round(prog, 2)) { SegStart = i - 1; break; }
                }
                Seg = SegStart + 1;
                // When the closing edge is the one selected (SegStart = N), its end wraps to
                // vertex 1.
                if (Seg > p.Length) Seg = 1;
            }
            // Atan2 gives an angle between -180 and 180 degrees, measured from the +x axis toward
            // +y.
            rotZ = Math.Atan2((p[Seg - 1].y - p[SegStart - 1].y), (p[Seg - 1].x - p[SegStart - 1].x)) * 180 / Math.PI;
            return rotZ;
        }

        /// <summary>
        /// Arithmetic mean of the per-vertex heights; for example [270,270,300,300] gives 285. It
        /// returns 0 when Altezze is null because there are no coordinates.
        /// </summary>
        public virtual double getHmedia()
        {
            if (Altezze == null) return 0.0;
            double h = 0;
            foreach (double H in Altezze) h += H;
            return h / Altezze.Length;
        }

        /// <summary>
        /// Unlike VolumeVano, this uses getSuperficie and the averaged heights, and it does not
        /// zero out balconies or loggias.
        /// </summary>
        public override double getVolume()
        {
            double S = getSuperficie();
            double H = getHmedia();
            return S * H;
        }

        /// <summary>
        /// Returns the cache when it is set. Otherwise it creates one entry per polygon vertex,
        /// fills each with defaultValue, and overrides them from the stored "Altezze" string only
        /// when that string splits into exactly N parts. Example: four vertices with
        /// "270;270;300;300" take those values, while "270;300" keeps four defaults. The new array
        /// is cached in every case.
        /// </summary>
        public double[] loadHeights(double defaultValue)
        {
            if (heights != null) return heights;
            if (coords == null) coords = loadCoords(0);
            // With no coordinates, this returns heights, which is still null at this point.
            if (coords == null) return heights;
            int N = coords.Length;
            heights = new double[N];
            for (int i = 1; i <= N; i++) heights[i - 1] = defaultValue;

            string s = getVarS("Altezze");
            if (s == null) return heights;
            // An empty string or "0" keeps every default height.
            if ((s.Equals("")) || (s.Equals("0"))) return heights;
            string[] ss = s.Split(';');
            if (ss.Length != N) return heights;
            for (int i = 1; i <= N; i++) heights[i - 1] = Convert.ToDouble(ss[i - 1]);
            return heights;
        }

        /// <summary>
        /// Does nothing when heights is null or when row is null. Otherwise it joins the values
        /// with ';' using current-culture ToString; for example [270, 280.5] gives "270;280.5". The
        /// array itself becomes the cache, so later changes to its elements show through Altezze.
        /// </summary>
        public void saveHeights(double[] heights)
        {
            if (heights == null) return;
            if (row == null) return;
            string s = "";
            for (int i = 1; i <= heights.Length; i++)
            {
                if (i > 1) s += ";";
                s += heights[i - 1].ToString();
            }
            setVar("Altezze", s);
            this.heights = heights;
        }

        /// <summary>
        /// Creates an object of ot_type through component.getObject(ot_type, 0), gives it a data
        /// row and defaults, links it with Vano equal to this Nome, sets X, Y and rotation, and
        /// registers it. The z of pt is not used.
        /// </summary>
        public zenlelixElement addElemento(int ot_type, point3D pt, double rotZ)
        {
            zenlelixElement obj = (zenlelixElement)component.getObject(ot_type, 0);
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("Vano", Nome);
            obj.X = pt.x;
            obj.Y = pt.y;
            obj.setRotZ(rotZ);
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// createDataRow runs before setDefault and the field setters, and Nome is assigned again
        /// after setDefault.
        /// </summary>
        public static zenlelixVano add(zenlelixComponent component, string Piano, point3D[] coords)
        {
            zenlelixVano obj = (zenlelixVano)component.getObject(407, 0);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = component.getNextName(407, "");
            obj.Piano = Piano;
            obj.saveCoords(0, coords);
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// An empty Nome or Piano keeps the value from setDefault. Tipo goes through the property,
        /// so OnChangeTipo runs. Edificio is copied from the unit named UI when that unit exists.
        /// </summary>
        public static zenlelixVano add(zenlelixComponent component, string Nome, string Piano, point3D[] coords, string Tipo, string Tipologia, string UI)
        {
            zenlelixVano obj = (zenlelixVano)component.getObject(407, 0);
            obj.createDataRow();
            obj.setDefault();
            if (Nome != "") obj.Nome = Nome;
            if (Piano != "") obj.Piano = Piano;
            obj.Tipo = Tipo;
            obj.setVar("Tipologia", Tipologia);
            obj.Unita = UI;
            obj.saveCoords(0, coords);
            zenlelixObject unita = component.getObject(406, "Nome", UI);
            if (unita != null) obj.Edificio = unita.getVarS("Edificio");
            component.addNewObject(obj);
            return obj;
        }

        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            return zenlelixRappresentazioneArea.newGraphObject(this, req);
        }

        /// <summary>
        /// For the listed "Crea …" queries, sets Tipo, Tipologia, Stile and Utilizzazione of the
        /// request's object to the type word. Other queries, such as "Crea da polilinee", leave the
        /// object as it is.
        /// </summary>
        public override void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
            if ((req != null) && (req.ac != null) && (req.ac.zenlelixObj != null))
                if ((!req.query.Equals("")) &&
                        (req.query.Equals("Crea Camera") ||
                        req.query.Equals("Crea Cucina") ||
                        req.query.Equals("Crea Soggiorno") ||
                        req.query.Equals("Crea Bagno") ||
                        req.query.Equals("Crea Balcone")||
                        req.query.Equals("Crea Disimpegno") ||
                        req.query.Equals("Crea Corridoio")
                        ))
                {
                    // Substring(5) drops the five characters "Crea ", so "Crea Bagno" gives
                    // "Bagno".
                    string Tipo = req.query.Substring(5);
                    req.ac.zenlelixObj.setVar("Tipo", Tipo);
                    req.ac.zenlelixObj.setVar("Tipologia", Tipo);
                req.ac.zenlelixObj.setVar("Stile", Tipo);
                    req.ac.zenlelixObj.setVar("Utilizzazione", Tipo);
                }
        }

        /// <summary>
        /// After the graphic is created, replaces SupVano with the polygon area and Hmedia with the
        /// averaged heights, both through calc.
        /// </summary>
        public override void onAfterGraphCreate(zenlelixNewObjectRequest req)
        {
            SupVano = calc(this, "SupVano", SupVano);
            Hmedia = calc(this, "Hmedia",Hmedia);
        }

        /// <summary>
        /// When the view being drawn into is a floor (type 400), Piano and Edificio are taken from
        /// it before the geometry is stored.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index)
        {
            zenlelixObject c = (zenlelixObject)mode.view.getObjectDraw();
            if ((c != null) && (c.zenlelixType() == 400))
            {
                setVar("Piano", c.getVarS("Nome"));
                setVar("Edificio", c.getVarS("Edificio"));
            }
            return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        public override void removeFromDraw(IEdsDrawView cadview)
        {
            base.removeFromDraw(cadview);
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            return "Vani|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// Writes the header "#Nome;Tipo;UI;Piano" followed by one line per vano of type 407, for
        /// example "V1;Bagno;A1;P1". StreamWriter(filename) overwrites an existing file. The filter
        /// argument does not affect the output.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            string div=";";
            System.IO.StreamWriter sw=new System.IO.StreamWriter(filename);
            sw.WriteLine("#Nome" + div + "Tipo" + div + "UI" + div + "Piano");
            zenlelixObject[] vani = component.getObjects(407);
            if (vani != null)
            {
                for (int i=1;i<=vani.Length;i++)
                {
                    zenlelixVano vano = (zenlelixVano)vani[i-1];
                    sw.WriteLine(vano.Nome + div + vano.Tipo + div + vano.Unita + div + vano.Piano);
                }
            }

            sw.Close();
            return true;
        }

        /// <summary>
        /// Does nothing when no calculator object of type 3006 is found. Otherwise, for every vano,
        /// it recomputes the coefficients and then stores SupVano times CoeffGlobale as
        /// "SupVirtuale".
        /// </summary>
        public void updateSuperficiVirtuali()
        {
            zenlelixCalcoloTabMil calculator=(zenlelixCalcoloTabMil)component.getObject(3006,1);
            if (calculator != null)
            {
                zenlelixObject[] vani=component.getObjects(zenlelixType());
                if(vani!=null)
                {
                    foreach(zenlelixObject obj in vani)
                    {
                        zenlelixVano v=(zenlelixVano)obj;
                        calculator.calcCoeffVano(v);
                        v.setVar("SupVirtuale", v.SupVano * v.CoeffGlobale);
                    }
                }
            }            
        }

        private zenlelixTipologia getTipologia(string tipo)
        {
            return component.getTipologia(tipo, true);
        }

        /// <summary>
        /// Starts from 270 and takes the floor's h when a floor is found. Tipo then overrides it: 1
        /// for "Loggia" or "Balcone", 0.30 for "Portico".
        /// </summary>
        public double getHDefault()
        {
            double h = 270;
            zenlelixPiano piano = getObjPiano();
            if (piano != null) h = getObjPiano().h;
            if (Tipo.Equals("Loggia") || Tipo.Equals("Balcone")) h = 1;
            else if (Tipo.Equals("Portico")) h = 0.30;
            return h;
        }

        public zenlelixPiano getObjPiano()
        {
            return (zenlelixPiano)component.getObject(400, "Nome", Piano);
        }

        /// <summary>
        /// Duplicates the source vano's dependents onto this one. Type 405 follows the source link,
        /// most types are keyed on Vano equal to the source Nome, and 481 and 551 on
        /// TipoPos/NomePos. The cast throws if the source is not a zenlelixVano.
        /// </summary>
        public override void copyChildrenFrom(zenlelixObject zenlelixObj)
        {
            zenlelixVano vano = (zenlelixVano)zenlelixObj;
            component.copyParentObjects(this, 405, vano.getLink());
            component.copyChildrenObjects(this, 411, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 542, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 479, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 480, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 456, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 420, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 535, "Vano", vano.Nome);
            component.copyChildrenObjects(this, 481, "TipoPos", "Vano", "NomePos", vano.Nome);
            component.copyChildrenObjects(this, 551, "TipoPos", "Vano", "NomePos", vano.Nome);
        }

        /// <summary>
        /// Each of these setters assigns through the Tipo property, so each one also runs
        /// OnChangeTipo.
        /// </summary>
        public void setBagno()
        {
           Tipo = "Bagno";
        }

        public void setCucina()
        {
            Tipo = "Cucina";
        }

        public void setCamera()
        {
            Tipo = "Camera";
        }

        public void setSoggiorno()
        {
            Tipo = "Soggiorno";
        }

        public void setBalcone()
        {
            Tipo = "Balcone";
        }

        public void setDisimpegno()
        {
            Tipo = "Disimpegno";
        }

        public void setRipostiglio()
        {
            Tipo = "Ripostiglio";
        }

        public void setIngresso()
        {
            Tipo = "Ingresso";
        }

        public zenlelixUnitaImmobiliare getUnitaImmobiliare()
        {
            return (zenlelixUnitaImmobiliare)component.getObject(406, "Nome", Unita);
        }

        public double calcXApe(zenlelixVano v_adiac, double X, double dmax)
        {
            double XApe = -1000;
            coords = null;
            point3D[] points = null;
            point3D p1 = null;

            if (p1 == null) return XApe;

            p1.x += v_adiac.getX(0);
            p1.y += v_adiac.getY(0);
            retta lato = geometry.getLatoPoly(points, p1, 1);
            if (lato != null)
            {
                retta perp = retta.createPerp(p1, lato);
                point3D[] pt = geometry.intersecaPoly(coords, perp);
                if ((pt != null) && (pt.Length != 0))
                {
                    point3D p0 = pt[0];
                    double dmin = geometry.calcDist(pt[0], p1);
                    for (int i = 2; i <= pt.Length; i++)
                    {
                        double d = geometry.calcDist(pt[i - 1], p1);
                        if (d < dmin)
                        {
                            dmin = d;
                            p0 = pt[i - 1];
                        }
                    }
                    if (dmin <= dmax) XApe = zenlelixRappresentazioneMultiLinea.getProgByPoint(this, null, p0.x, p0.y, true);
                }
            }
            return XApe;
        }

        /// <summary>
        /// In mode 0, maps a point to (progressive along the polygon, distance to the nearest wall
        /// hit). It intersects the polygon with a horizontal and a vertical line through (x, y) and
        /// keeps the nearest intersection. Example: in a 4×4 square at (1,3), the hits at distance
        /// 1 are (0,3) and (1,4), and the first one in list order wins the tie. In mode 2 it
        /// returns (x, 0, y); other modes return (x, y) unchanged.
        /// </summary>
        public point3D getCoordVano(zenlelixDrawMode mode, double x, double y)
        {
            point3D p = new point3D(x, y);
            if (mode.drawmode == 0)
            {
                coords = loadCoords(mode.drawmode);
                if (geometry.isAntiorario(coords))
                {
                    coords = loadCoords(mode.drawmode);
                }
                List<point3D> lp = new List<point3D>();

                point3D[] pts1 = null;
                point3D[] pts2 = null;
                point3D P = new point3D(x, y);
                point3D Q = new point3D(x, y);

                // These two lines pass through (x, y), one horizontal and one vertical. Their hits
                // are pooled in lp, horizontal hits first.
                retta r1 = new retta(x - 1, y, x + 1, y, false);
                retta r2 = new retta(x, y - 1, x, y + 1, false);

                pts1 = geometry.intersecaPoly(coords, r1);
                if (pts1 != null) { foreach (point3D p2 in pts1) lp.Add(p2); }

                pts2 = geometry.intersecaPoly(coords, r2);
                if (pts2 != null) { foreach (point3D p2 in pts2) lp.Add(p2); }

                if (lp.Count > 0)
                {
                    int seg = 1;
                    double DistMin = geometry.calcDist(lp[0], P);
                    for (int i = 2; i <= lp.Count; i++)
                    {
                        double d = geometry.calcDist(lp[i - 1], P);
                        if (d < DistMin)
                        {
                            DistMin = d;
                            seg = i;
                        }
                    }
                    Q = lp[seg - 1];
                    // The progressive of the nearest hit becomes x, and the distance to it becomes
                    // y.
                    double P1 = zenlelixRappresentazioneMultiLinea.getProgByPoint(this, mode, Q.x, Q.y, false);
                    p.x = P1;
                    p.y = DistMin;
                }
            }
            else if(mode.drawmode==2)
            {
                p.x = x;
                p.y = 0;
                p.z = y;
            }
            return p;
        }

        /// <summary>
        /// Unrolls the polygon's edges along x. Each point is the cumulative length at the end of
        /// an edge, paired with the stored Hmedia. The closing edge back to vertex 1 is not
        /// included. Example: a square of side 4 gives (4,h), (8,h), (12,h).
        /// </summary>
        public point2D[] getCoordPareti()
        {
            double Xi = 0;
            coords = loadCoords(0);
            List<point2D> p = new List<point2D>();
            for (int i = 1; i < coords.Length; i++)
            {
                double S = geometry.calcDist(coords[i - 1], coords[i]);
                p.Add(new point2D(Xi + S, Hmedia));
                Xi = Xi + S;
            }
            return p.ToArray();
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape2D s = zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
            return s;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape3D s = zenlelixRappresentazioneVolume.getShape3D(this, mode, rif);
            return s;
        }

        /// <summary>
        /// Skips vani that are disabled, vani in mode 2 while the view draws a floor, and vani
        /// filtered out by VisualizzaUnità. It then makes sure init has run, notes whether the view
        /// draws this same type, and draws on this vano's own layer, restoring the previous layer
        /// at the end.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            if (Disabilitato) return;
            zenlelixObject drawObj = component.getDrawObject(mode.view);
            if ((drawObj.zenlelixType()==400)&&(mode.drawmode==2))
            {
                return;
            }

            if (!VisualizzaUnità.Equals(""))
            {
                // This is a substring test: the text "A1;A2" shows the units "A1" and "A2", but
                // also units named "A" or "1".
                if (!VisualizzaUnità.Contains(Unita)) return;
            }

            checkInit();
            bDrawAsSame = (component.getDrawObject(mode.view).zenlelixType() == zenlelixType());
            if ((mode.viewObjectOptions != null) && (mode.viewObjectOptions.GetType() == typeof(ViewOption)))
            {
                ViewOption opt = (ViewOption)mode.viewObjectOptions;
                if (opt != null) {
                    // Copies the per-view flag into the static shared by all instances.
                    bVisualizzaDispositiviCassetta = opt.VisualizzaDispositiviCassetta;
                }
            }

            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(getLayerName(mode));
            if (mode.bShowContainer)
            {
                // With bOnlyModified set, only vani marked UpdateDraw are redrawn, and their old
                // graphics are removed by link first so they are not drawn twice.
                if (!mode.bOnlyModified)
                    drawContainer(mode);
                else if (mode.bOnlyModified && UpdateDraw)
                {
                    mode.view.removeLink(zenlelixType(), ID);
                    drawContainer(mode);
                }
            }
            if (mode.bShowChildreen) drawChildreen(mode);
            mode.view.changeLayer(old_layer);
        }

        /// <summary>
        /// Mode 0 draws the 2D shape, plus measures, openings and references when bDrawAsSame is
        /// set. Mode 1 draws the 3D solid and mode 3 the unrolled walls. Mode 2 draws nothing here.
        /// </summary>
        public void drawContainer(zenlelixDrawMode mode)
        {
            zenlelixObject drawObj = component.getDrawObject(mode.view);

            if (mode.drawmode == 0)
            {
                zenlelixRifInfo rif = getRif(drawObj, mode);
                zenlelixShape2D shape = getShape2D(mode, rif);
                if (shape != null) shape.draw(mode.cadView());
                if (bDrawAsSame)
                {
                    drawMisurePianta(mode);
                    drawAperturePianta(mode);
                    component.drawReferences(mode, getLink());
                }
            }
            else if (mode.drawmode == 1)
            {
                zenlelixRifInfo rif = getRif(drawObj, mode);
                zenlelixShape3D shape = getShape3D(mode, rif);
                if (shape != null) shape.drawSolid(mode.cadView());
            }
            else if(mode.drawmode==3)
            {
                drawPareti(mode);
            }
        }

        /// <summary>
        /// For each access entry of this type, skips types hidden in mode 0 or mode 1. It then
        /// draws every object of that type whose Link equals this vano's link. The entry's show
        /// flags are written into the shared mode and stay there after return.
        /// </summary>
        public void drawChildreen(zenlelixDrawMode mode)
        {
            string link = getLink();
            List<zenlelixObjectAccess> access = component.getAccessObject(zenlelixType());
            if (access != null)
            {
                for (int i = 1; i <= access.Count; i++)
                {
                    zenlelixObjectAccess objAccess = access[i - 1];
                    if ((!objAccess.bDrawShow) && (mode.drawmode == 0)) continue;
                    if ((!objAccess.bDraw3DShow) && (mode.drawmode == 1)) continue;
                    zenlelixObject objType = component.getObject(objAccess.ot_type);
                    if (objType == null) continue;
                    mode.bShowChildreen = objAccess.bShowChildreen;
                    mode.bShowContainer = objAccess.bShowContainer;                    
                    zenlelixDataRow[] rows=component.getZenlelixDataRows(objAccess.ot_type, "Link", link);
                    if ((rows != null) && (rows.Length != 0))
                    {
                        foreach (zenlelixDataRow row in rows)
                        {
                            // Each child is fetched by the ID in its row and skipped when it
                            // cannot be found.
                            zenlelixObject child = component.getObject(objAccess.ot_type, "ID", row.getI("ID").ToString(), false);
                            if(child!=null) child.draw(mode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws openings (type 638) on the same Piano, but only those whose X,Y lies inside this
        /// vano's polygon.
        /// </summary>
        public void drawAperturePianta(zenlelixDrawMode mode)
        {
            zenlelixObject[] aperture = component.getObjects(638, "Piano", Piano);
            if ((aperture != null) && (aperture.Length != 0))
            {
                point2D[] polyPt = point2D.getList2D(loadCoords(0), 1, 1);
                foreach (zenlelixObject obj in aperture)
                {
                    zenlelixAperturaVano ape = (zenlelixAperturaVano)obj;
                    if (geometry.isPointInArea(polyPt, ape.X, ape.Y)) ape.draw(mode);
                }
            }
        }

        /// <summary>
        /// Draws, in the foreground colour with text height 10, one rectangle per consecutive pair
        /// of unrolled wall points, with width equal to their x difference and height equal to
        /// Hmedia. It then draws every type 502 object on the same Piano.
        /// </summary>
        public void drawPareti(zenlelixDrawMode mode)
        {
            zenlelixColor cl=zenlelixColor.foreground;

            mode.cadView().setColor(cl);
            mode.cadView().setMisure(1, 0);
            mode.cadView().setTextHeight(10);
            point2D[] pts = getCoordPareti();
            if (pts!=null)
            {
                for(int i=1;i<pts.Length;i++)
                {
                    point2D p1=pts[i - 1];
                    point2D p2 = pts[i];

                    double L = Math.Abs(p2.x-p1.x);

                    // The length is formatted with up to two decimals; for example 3.456 shows as
                    // "L=3.46".
                    mode.cadView().setTooltip("Parete " + i.ToString() + " L="+L.ToString("0.##"));
                    mode.cadView().addRectangle(zenlelixColor.blue, "VUOTO", p1.x, 0, L, Hmedia, 0);
                }
            }

            zenlelixObject[] objs = component.getObjects(502, "Piano", Piano);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    // Each object drawn here receives this vano as mode.parent.
                    mode.parent = this;
                    obj.draw(mode);
                }
            }
        }

        /// <summary>
        /// In a view whose draw object has type 112, only the "Definisci perimetro" command is
        /// enabled; every command is enabled elsewhere.
        /// </summary>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            zenlelixObject vista = component.getDrawObject(mode.view);
            if (vista != null) if (vista.zenlelixType() == 112) return title.Equals("Definisci perimetro");
            return true;
        }

        /// <summary>
        /// For command 1, sets the list columns for modes 0 and 1. Under "condo" the columns also
        /// include the coefficients and the virtual surface.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if(ac.cmd==1)
            {
                if (ac.mode == 0)
                {
                    if (getExt().Equals("condo")) ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano;CoeffGlobale;SupVirtuale"; else ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano";
                }
                else if (ac.mode == 1)
                {
                    if (getExt().Equals("condo")) ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano;Orientamento;Prospetto;Luminosità;CoeffGlobale"; else ac.columns = "Nome;Edificio;Piano;Unita;Tipo;SupVano";
                }               
            }
            return ac;
        }

        /// <summary>
        /// Starts from the base table, marks "Disegna" for list view, and adds "Disegna 3D" when
        /// ExtStrings.existsString(getExt(), "edi") is true and "Coefficienti" when the model
        /// extension contains "condo". It then adds the two surface commands, the area commands and
        /// "Modifica geometria". Numbers taken from dic.Count shift when earlier entries change, so
        /// ExecuteAction dispatches on the title returned by getCommandKey.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dic = base.getCommands();
            zenlelixActionCommand ac = null;
            string model_ext = component.getModelExt();
            if (dic.TryGetValue("Disegna", out ac)) ac.bDataListView = true;
            if (ExtStrings.existsString(getExt(),"edi"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = (int)zenlelixActions.ShowOnCadViewNameByDefault;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.drawmode = (int)zenlelixDrawMode.Modes.term3D;
                ac.title = "Disegna 3D";
                ac.bDataListView = true;
                ac.icon = 413;
                ac.bCADView = true;
                dic.Add(ac.title, ac);
            }
            if (model_ext.Contains("condo"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = (int)zenlelixActions.editForm;
                ac.bRO = true;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.mode = 1;
                ac.title = "Coefficienti";
                ac.icon = 264;
                ac.bDataListView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                dic.Add(ac.title, ac);
            }

            ac = new zenlelixActionCommand(component, this);
            // The number is the table size plus one at the moment of insertion; for example, with
            // 5 entries this command gets 6 and the next one 7.
            ac.cmd = dic.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1055;
            ac.title = "Aggiorna superfici da grafica";
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            dic.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = dic.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1055;
            ac.title = "Aggiorna superfici virtuali";
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            dic.Add(ac.title, ac);


            zenlelixRappresentazioneArea.getCommands(this, dic);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActions.gridEdit;
            ac.cmd_cad = 8;
            ac.icon = 1012;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Modifica geometria";
            ac.action = dic.Count + 1;
            ac.bCADView = true;
            ac.bDataTreeView = false;
            dic.Add(ac.title, ac);


            return dic;
        }

        /// <summary>
        /// Action 99 runs recalc with param3 and then the base. Every other action is resolved to
        /// its title and tried first by the area helper, then by the matches below in order.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string k = component.getCommandKey(getCommands(), action);
            switch (action)
            {
                case 99:
                    // recalc runs before the base handles the same action.
                    recalc(param3);
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    return true;
            }

            if (zenlelixRappresentazioneArea.ExecuteAction(this, k, sender, param1, param2, param3)) return true;
            else if (k.Contains("Unità"))
            {
                zenlelixUnitaImmobiliare ui = getUnitaImmobiliare();
                if (ui != null) zenlelixActionCommand.ShowDataEdit(component, this, ui.zenlelixType(), ui.ID);
                return true;
            }
            else if (k.Equals("Esporta vano"))
            {
                string file=zenlelixActionCommand.SaveFileDialog(component, this, "Nome del file da salvare", "File vano|*.vano");
                return true;
            }
            else if (k.StartsWith("Aggiorna superfici da grafica"))
            {
                zenlelixObject[] vani = component.getObjects(zenlelixType());
                if (vani!=null) 
                {
                    foreach(zenlelixObject obj in vani)
                    {
                        zenlelixVano v = (zenlelixVano)obj;
                        // Recomputes every vano's surface from its own polygon. Reading VolumeVano
                        // afterwards stores the new volume through that getter.
                        v.SupVano = zenlelixRappresentazioneArea.getSuperficie(v.loadCoords(0), 0.01);
                        double V = v.VolumeVano;
                    }
                }

                return true;
            }
            else if (k.StartsWith("Aggiorna superfici virtuali"))
            {
                // Outside "condo" this command does nothing but still reports that it was handled.
                if(getExt().Equals("condo")) updateSuperficiVirtuali();
                return true;
            }
            else if(k.StartsWith("Azzera quote vani"))
            {
                zenlelixObject[] vani = component.getObjects(zenlelixType());
                if (vani != null) 
                {
                    foreach(zenlelixObject obj in vani)
                    {
                        zenlelixVano v= (zenlelixVano)obj;
                        point3D[] pts = v.loadCoords(0);
                        // Assigning p.z inside foreach compiles only because point3D is a
                        // reference type, so the array's elements themselves are zeroed before
                        // saveCoords.
                        foreach (point3D p in pts) p.z = 0;
                        v.saveCoords(0, pts);
                    }
                }
                    
                return true;
            }
            else if (k.Contains("porta"))
            {
                zenlelixAperturaVano.add(component, this, "porta", 0, 0, "Porta80");
                return true;
            }
            else if (k.Contains("finestra"))
            {
                zenlelixAperturaVano.add(component, this, "finestra", 0, 0, "Finestra140x80");
                return true;
            }
            else if(k.Equals("Modifica geometria"))
            {
                // param3 is parsed by point3D.makeArray. The geometry is replaced only when at
                // least three points result and the user confirms.
                point3D[] pts=point3D.makeArray(param3);
                if ((pts != null) && (pts.Length >= 3))
                {
                    if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Sostituisco la geometria?"))
                        saveCoords(0, pts);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);            
        }

        /// <summary>
        /// Under "condo", when the calculator exists, refreshes the coefficients, SupVirtuale and
        /// VolumeVano, using the same Balcone/Loggia rule as the VolumeVano getter. Under "stima",
        /// CoeffUtilizzazione is looked up from Utilizzazione. It always returns false.
        /// </summary>
        public override bool recalc(string name)
        {
            if (getExt().Equals("condo"))
            {
                zenlelixCalcoloTabMil calculator = (zenlelixCalcoloTabMil)component.getObject(3006, 1);
                if (calculator != null)
                {
                    calculator.calcCoeffVano(this);
                    setVar("SupVirtuale", SupVano * CoeffGlobale);
                    double V = 0;
                    if ((!Tipo.Equals("Balcone")) && (!Tipo.Equals("Loggia"))) V = SupVano * Hmedia;
                    setVar("VolumeVano", V);
                }
            }
            if (getExt().Equals("stima"))
            {
                CoeffUtilizzazione = zenlelixCoefficienteVanoStiImm.getCoeff(component, Utilizzazione);
            }
            return false;
        }

        public override double calc(object sender, string varname, double value)
        {
            // The area is computed from the stored polygon with the argument 0.01. Names other
            // than SupVano and Hmedia return value unchanged.
            if (varname.Equals("SupVano")) return zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
            else if (varname.Equals("Hmedia")) return getHmedia();
            return value;
        }

        /// <summary>
        /// Offers an exclusive drop-down list chosen by the name of the edited property. Only
        /// exactly matching names get a list, and any other name gets null. Choices come from the
        /// static lists, so every instance shares them.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Criterio")) return new TypeConverter.StandardValuesCollection(_ListofCriterio);
                else if (context.PropertyDescriptor.Name.Equals("Luminosità")) return new TypeConverter.StandardValuesCollection(_ListofLuminosita); 
                else if (context.PropertyDescriptor.Name.Equals("Orientamento")) return new TypeConverter.StandardValuesCollection(_ListofOrientamento); 
                else if (context.PropertyDescriptor.Name.Equals("Prospetto")) return new TypeConverter.StandardValuesCollection(_ListofProspetto); 
                else if (context.PropertyDescriptor.Name.Equals("AltezzaInterna")) return new TypeConverter.StandardValuesCollection(_ListofAltezzaInterna); 
                else if (context.PropertyDescriptor.Name.Equals("Utilizzazione")) return new TypeConverter.StandardValuesCollection(_ListofUtilizzazione); 
                else if (context.PropertyDescriptor.Name.Equals("Unita") || context.PropertyDescriptor.Name.Equals("UnitaDefault"))
                    return new TypeConverter.StandardValuesCollection(_ListofUnita);
                else if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(zenlelixEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito")) return new TypeConverter.StandardValuesCollection(_ListofRecapiti); 
                else if (context.PropertyDescriptor.Name.Equals("Condizionamento")) return new TypeConverter.StandardValuesCollection(_ListofCondizionamento);
                else if(context.PropertyDescriptor.Name.Equals("Edificio")) return new TypeConverter.StandardValuesCollection(_ListofEdifici);
                else return null;
            }
        }
        #region Implementazione di IZenlelixPolyline
        /// <summary>
        /// Delegates to the area helper, which receives this vano, the draw mode and the vertex
        /// index.
        /// </summary>
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {
            zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        #endregion // IZenlelixPolyline
	}
}
