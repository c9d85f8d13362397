using System;
using System.Collections.Generic;
using System.ComponentModel;
using edslibrary.IO;
using edslibrary.Geometry;
using edslibrary.Math;
using edslibrary.Controls;
using selbeZa.Resources;
using ModelIO = edslibrary.IO.ModelIO;
using DrawingUtils = edslibrary.Graphics.DrawingUtils;

namespace selbeZa
{
    #region CLASSE CSICOMBINAZIONEPLINTO

    public class csiCombinazionePlinto : csiObject {

        /// <summary>
        /// The letter prefixes in these category names control the order in which a property grid
        /// shows the categories, because the grid sorts categories by name.
        /// </summary>
        const string catKSpinte = "K) Coeff. di Spinta",
                     catGenerale = "A) Generale",
                     catInerzie = "I) Inerzie",
                     catPesi = "P) Pesi",
                     catSpinteH = "S.1) Componente orizzontale spinte",
                     catSpinteV = "S.2) Componente verticale spinte",
                     catRisultanti = "T.1) Risultanti",
                     catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione",
                     catVerifiche = "V) Verifiche";

        public static string[] _ListofAnalisi;
        /// <summary>
        /// Static, so every instance shares one list; each call to init on any instance refills it,
        /// and the Combinazione getter reads it.
        /// </summary>
        public static string[] _ListofCombinazioni;

        #region CSTOR

        /// <summary>
        /// This overload never calls init, so _ListofCombinazioni is not refreshed when an object
        /// is built this way.
        /// </summary>
        public csiCombinazionePlinto(csiComponent component) : base(component, 0) {}
        public csiCombinazionePlinto(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// With bInit false, the object is bound to the row at index but init is skipped.
        /// </summary>
        public csiCombinazionePlinto(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion

        #region DEFAULT

        public override void setDefault() {
            base.setDefault();

            // Runs after the base defaults, so a new combination always starts enabled.
            Disabilitato = false;
        }

        public override void init() {
            base.init();

            // Refills the shared list from the Descrizione field of objects of type 140, passing
            // the current array back in.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
        }

        public override string objectName() {
            return "CombinazionePlinto";
        }

        public override int csiType() {
            return 653;
        }

        public override csiCheck getCheck(checkMode mode) {

            // The duplicate name check runs only on insert and counts existing rows of this
            // object's own csiType with the same Nome.
            if (mode == checkMode.insert && component.getDataCount(this.csiType(), "Nome", this.Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");

            // Runs in every mode after the duplicate check, so on insert an empty name that
            // already exists is reported as a duplicate first.
            if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        //----------------------------------------------------------------\\

        public override string find(object sender, string varname, string value) {

            // For Combinazione, a list of type 140 objects is opened; the chosen object's Nome is
            // returned, and an empty string is returned when nothing is selected. Any other
            // variable keeps its current value.
            if (varname.Equals("Combinazione")) {
                var f = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (f != null) return f.Nome;
                return "";
            }

            return value;
        }

        #region ---------- Mostra / Nascondi proprietà in base alla scelta delle variabili ----------

        public override string[] getHideProperties() {

            var list = new List<string>(base.getHideProperties());

            // These three are hidden in every case, even though reset still writes QQ1 and QQ2.
            list.AddRange(new[] { "AltezzaC", "QQ1", "QQ2" });

            csiPlinto plinto = (csiPlinto)component.getObject(652, 1);
            if (plinto != null) {
                var link = component.getDataCount(136, "Link", plinto.getLink());
            }

            // Exact, case-sensitive comparison: only the stored text "statica" hides the inertia
            // fields and ksisma.
            if (Analisi == "statica")
                list.AddRange(new[] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma" });

            // Rd and Ed are hidden only for the "ribaltamento" check; k stays visible.
            if (Verifica == "ribaltamento")
                list.AddRange(new[] { "Rd", "Ed" });

            return list.ToArray();
            
        }
        #endregion

        public static csiCombinazioneParatia add(csiComponent component, string Nome, string Verifica, string Analisi, string comb) {

            // Order matters: the data row must exist before setDefault and the setters write
            // variables into it, and the object is registered with the component only after every
            // field is set.
            var obj = new csiCombinazioneParatia(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Nome = Nome;
            // Setto le variabili
            obj.Verifica = Verifica;
            obj.Analisi = Analisi;
            obj.Combinazione = comb;

            component.addNewObject(obj);

            return obj;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac) {

            // Customizzo la richiesta di  stampa tabellare degli oggetti
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = String.Concat("Nome", ";",       // Identificativo
                                                "Analisi", ";",
                                                    "Verifica", ";",
                                                        "Combinazione", ";",
                                                            "Rd", ";",
                                                                "Ed", ";",
                                                                    "k");

            return ac;
        }

        public override csiParameter.ParametersList getParameters() {

            csiParameter.ParametersList parlist = new csiParameter.ParametersList(Nome);

            // Looks up the linked load combination by Nome among objects of type 140. If it is
            // found, its parameters are returned as they are; if not, an empty list named after
            // this combination is returned.
            var comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Combinazione);
            if (comb != null) return comb.getParameters();

            return parlist;

        }

        public void reset() {

            // Zeroes the stored computed results before a new calculation. AltezzaC is not among
            // them, so it keeps its last value.
            setVar("Gm", 0);
            setVar("Ppt", 0);
            setVar("InerziaGmV", 0);
            setVar("InerziaPptV", 0);
            setVar("InerziaGmH", 0);
            setVar("InerziaPptH", 0);
            setVar("Snv", 0);
            setVar("Taglio", 0);
            setVar("QQ1", 0);
            setVar("QQ2", 0);
            setVar("Rd", 0);
            setVar("Ed", 0);
            setVar("k", 0);
        }

        #endregion

        #region PROPRIETA'

        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome {
            get { return getVarS("Nome"); }
            // When checkPrimaryKey rejects the name, the stored value stays as it was and
            // showPrimaryKey is called.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
        [Description("Abilita/Disabilita la combinazione")]
        [Category(catGenerale)]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato {
            get {
                var val = getVarS("Disabilitato");
                // A stored "0" or an empty value counts as enabled without calling getVarB, so a
                // row that never had this variable set reads as false.
                if (val.Equals("0") || val.Equals("")) return false;
                return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }

        [Description("Tipo di analisi")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi {
            // The first entry of Muro._ListofAnalisi is passed to getCheckString together with the
            // variable name; that array must be non-null and non-empty whenever this getter runs,
            // or the [0] index throws.
            get { return getCheckString("Analisi", Muro._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }
        [Description("Tipo di verifica")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica {
            // Same pattern as Analisi, using the first entry of Plinto._ListofVerifica, which must
            // likewise hold at least one entry.
            get { return getCheckString("Verifica", Plinto._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }

        /// <summary> select link from list 'ListofCombinazioni' </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Combinazione")]
        [Category(catGenerale)]
        public string Combinazione {
            get {
                // Until init has filled the shared list with at least one entry, the raw stored
                // text is returned; after that, the value goes through getCheckString with the
                // list's first entry.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0) return getCheckString("Combinazione", _ListofCombinazioni[0]);
                return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }

        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso plinto")]
        [Description("Peso del plinto")]
        [Category(catPesi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gm {
            // Read-only here: in this class, only reset writes this variable, setting it to 0. The
            // nonzero values come from elsewhere.
            get { return getVarD("Gm"); }
        }
        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso terreno")]
        [Description("Peso del terreno superiore")]
        [Category(catPesi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ppt {
            get { return getVarD("Ppt"); }
        }

        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia plinto verticale")]
        [Description("Componente verticale dell'inerzia del plinto")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmV {
            get { return getVarD("InerziaGmV"); }
        }
        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia terreno verticale")]
        [Description("Componente verticale dell'inerzia del terreno")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptV {
            get { return getVarD("InerziaPptV"); }
        }

        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia plinto orizzontale")]
        [Description("Componente orizzontale dell'inerzia del plinto")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmH {
            get { return getVarD("InerziaGmH"); }
        }
        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia terreno orizzontale")]
        [Description("Componente orizzontale dell'inerzia del terreno")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptH {
            get { return getVarD("InerziaPptH"); }
        }

        /// <summary> Calcolata sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("N")]
        [Description("Risultante delle forze verticali")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Snv {
            get { return getVarD("Snv"); }
        }
        /// <summary> Calcolate sulla VEXE </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("T")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Taglio {
            get { return getVarD("Taglio"); }
        }

        /// <summary> Calcolate sulla VEXE </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Pressione max")]
        [Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ1 {
            // Computed like the other results, but getHideProperties always hides it, together
            // with QQ2 and AltezzaC.
            get { return getVarD("QQ1"); }
        }
        /// <summary> Calcolate sulla VEXE </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Pressione min")]
        [Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ2 {
            get { return getVarD("QQ2"); }
        }

        /// <summary> Calcolata sulla VEXE </summary>
        [DisplayName("Altezza critica")]
        [Description("Altezza critica in caso di presenza di coesione")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AltezzaC {
            get { return getVarD("AltezzaC"); }
        }
        [Description("Resistenza di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rd {
            get { return getVarD("Rd"); }
        }
        [Description("Azione di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed {
            get { return getVarD("Ed"); }
        }
        /// <summary> Coefficiente di sicurezza per la verifica considerata (portanza, scorrimento, ribaltamento) </summary>
        [DisplayName("Coefficiente di Sicurezza")]
        [Description("Coefficiente di sicurezza per la verifica")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k {
            // Shown as the safety coefficient column in the tabular print and reset to 0 with the
            // other results.
            get { return getVarD("k"); }
        }

        #endregion

        #region CLASSE INTERNA

        /// <summary>
        /// Turns the Analisi and Verifica properties into closed drop-down lists. Because both
        /// overrides return true, the grid offers only the listed values and does not accept typed
        /// text.
        /// </summary>
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {

                // Values are chosen by the property name in the grid context, so context and its
                // PropertyDescriptor must be non-null. Analisi and Verifica each draw on a static
                // list of another class.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new StandardValuesCollection(Muro._ListofAnalisi);

                if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new StandardValuesCollection(Plinto._ListofVerifica);

                // Any other property that uses this converter gets no standard values.
                return null;
            }
        }

        #endregion // Private Class

    }

    #endregion

}
