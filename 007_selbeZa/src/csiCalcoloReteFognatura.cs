/*
 * Holds the settings for a network calculation run on a component and starts that run. Every
 * property value is stored through getVar/setVar under its own property name, so the property
 * names double as storage keys. getCommands builds the actions shown to the user. ExecuteAction
 * maps an action back to one of those commands; for "Calcola" it first calculates each "Fognatura"
 * sub-model and then the component itself. Editing Metodo, Formula or Precisione clears
 * component.bCalculate, and verifica then reads "NON CALCOLATO". The method and configuration
 * lists are static, and init fills them; property getters and the drop-down converter then read
 * them.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;

namespace selbeZa {
    public class csiCalcoloReteFognatura : csiObject {
        public const string catVerifiche = "V) Verifiche";
        public const string catStato = "S) Stato";

        /// <summary>
        /// This constructor does not call init, so the static method and configuration lists keep
        /// whatever an earlier init left in them.
        /// </summary>
        public csiCalcoloReteFognatura(csiComponent component):base(component, 0) {

        }
        public csiCalcoloReteFognatura(csiComponent component, int index)
            : base(component, index) {
                init();
        }
        public csiCalcoloReteFognatura(csiComponent component, int index, bool bInit)
            : base(component, index) {
                init();
        }
        public override void setDefault() {
            base.setDefault();
            // 0.27 is the lower bound of the Cotecchia Range attribute [0.27;0.33].
            Cotecchia = 0.27;
        }
        public override void init() {
            base.init();
            // Selects the method list by task mode; if neither isSS nor isEI holds, __ListofMetodo
            // keeps its previous content, initially only "(non assegnato)". Being static, the
            // choice affects every instance.
            if(csiTaskManager.isSS())__ListofMetodo = FgnNet._ListofMetodiDiretti;
            else if(csiTaskManager.isEI()) __ListofMetodo = FgnNet._ListofMetodiEstesi;
            _ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome", true);
            // Entry 0 is overwritten with "modello", the same value the Configurazione getter
            // falls back to when the list is empty.
            if(_ListofConfigurazione != null && _ListofConfigurazione.Length > 0)
                _ListofConfigurazione[0] = "modello";
        }
        public override string objectName() {
            return "CalcoloReteFognatura";
        }
        public override int csiType() {
            return 3134;
        }
        public override bool isSingle() {
            return true;
        }
        /// <summary>
        /// Elenco delle proprietà da gestire non applicabili
        /// </summary>
        /// <returns></returns>
        public override String[] getHideProperties() {
            // Hidden names depend on Fognatura.Tipo, compared case-insensitively, and on Metodo.
            // For "nera" four properties are hidden. Otherwise, with Metodo "Invaso-K" only
            // Cotecchia is hidden, with "Invaso-Iannelli" only FormulaK, and with any other method
            // both are hidden.
            List<string> l = new List<string>();
            string sTipoRete = csiParser.resolve(component, "Fognatura.Tipo");
            if(sTipoRete.ToLower().Equals("nera"))
                l.AddRange(new string[]{ "Metodo", "Cotecchia", "FormulaK", "Precisione"});
            else {
                if(!Metodo.Equals("Invaso-K"))
                    l.Add("FormulaK");
                if(!Metodo.Equals("Invaso-Iannelli"))
                    l.Add("Cotecchia");
            }
            return l.ToArray();
        }
        /// <summary>
        /// Attributi da utilizzare per l'esecuzione di un modify
        /// </summary>
        /// <returns></returns>
        public override String[] getConfigurationParametersForModify() {
            return new string[] { "Metodo" };
        }
        /// <summary>
        /// Determina se le variabili dell'oggetto, relativi al parametro name, invalidano il calcolo eseguito
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool invalidateCalc(string name) {
            // Only Metodo, Formula and Precisione are in this list; edits to Cotecchia, FormulaK
            // or the verification limits do not go through this path to clear the calculated
            // state.
            if(ExtStrings.existsString(name, "Metodo;Formula;Precisione")) return true;
            return false;
            
        }
        /// <summary>
        /// Reached through ExecuteAction with action 99 and the property name in param3. Once
        /// bCalculate is false, every later call rewrites verifica as "NON CALCOLATO" until a
        /// calculation sets it again. The result is always true.
        /// </summary>
        public override bool recalc(string name) {
            if(component.bCalculate && invalidateCalc(name))
                component.bCalculate = false;
            if(!component.bCalculate)
                verifica = "NON CALCOLATO";
            return true;
        }
        public void calculateSubModel() {
            // Each object returned for type 149 is cast with "as" to csiModel. Models whose Tipo
            // is exactly "Fognatura" have their component calculated through csiFgnNet.calculate
            // with last argument 0; the main run uses 2.
            csiObject[] objs = component.getObjects(149);
            if(objs != null) {
                foreach(csiObject o in objs) {
                    csiModel m = o as csiModel;
                    if(m.Tipo == "Fognatura") {
                        csiComponent subComponet = m.getComponent();
                        if(subComponet != null) {
                            csiActionCommand.CalculateProcess(subComponet, this, "Calcola", ((csiFgnNet)subComponet).calculate, 0);
                        }
                    }
                }
            }
        }
        public override Dictionary<string, csiActionCommand> getCommands() {
            // The dictionary is rebuilt on every call and keyed by title. ExecuteAction resolves
            // actions against a fresh copy, so the "Calcola" title must match the string tested
            // there, and titles must stay distinct because Dictionary.Add throws on a duplicate
            // key.
            Dictionary<string, csiActionCommand> dd = new Dictionary<string, csiActionCommand>();
            csiActionCommand cac;
            string sTipoRete = csiParser.resolve(component, "Fognatura.Tipo");
            cac = new csiActionCommand(component, this);
            // bSend2obj, this object's csiType and ID route the command back to this object's
            // ExecuteAction.
            cac.bSend2obj = true;
            cac.cmd = 1;
            cac.ot_type = csiType();
            cac.objID = ID;
            cac.icon = 1055;
            cac.title = "Calcola";
            cac.bDataEditView = true;
            cac.bCADView = true;
            cac.bRefreshView = false;
            dd.Add(cac.title, cac);
            cac = new csiActionCommand(component, this);
            // Opens objects of type 115 in mode 2 as read-only; the icon is taken from the
            // component's object of that type, with index 4 passed to getIcon.
            cac.cmd = 1;
            cac.ot_type = 115;
            cac.mode = 2;
            cac.title = "Verifiche collettori";
            cac.icon = component.getObject(cac.ot_type).getIcon(4);
            cac.bCADView = true;
            cac.bRO = true;
            dd.Add(cac.title, cac);
             // The rain-law command is offered only when the network type is not "nera". It
             // targets the component's type-3122 object fetched with index 1.
             if(!sTipoRete.ToLower().Equals("nera")) {
                cac = new csiActionCommand(component, this);
                cac.cmd = 6;
                cac.ot_type = 3122;
                cac.objID = component.getObject(cac.ot_type, 1).ID;
                cac.title = "Legge pioggia";
                cac.icon = 1180;
                cac.bCADView = true;
                cac.bDataEditView = true;
                dd.Add(cac.title, cac);
            }
            // Rain stations need all four conditions: isEI mode, extension "fgn", a type other
            // than "nera", and the application flag "FGN.15".
            if(csiTaskManager.isEI() && getExt().Equals("fgn") && !sTipoRete.ToLower().Equals("nera")) {
                if(getApp().getFlag("FGN.15")) {
                    cac = new csiActionCommand(component, this);
                    cac.cmd = 1;
                    cac.ot_type = 5012;
                    cac.title = "Stazioni pioggia";
                    cac.icon = 86;
                    cac.bCADView = true;
                    cac.bDataEditView = true;
                    dd.Add(cac.title, cac);
                }
            }

            return dd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // Action 99 skips the command lookup entirely, so it also works for names that are not
            // commands.
            if(action == 99) {
                return recalc(param3);
            }
            // The action number is mapped back to a command title; titles other than "Calcola" are
            // left to the base class.
            string key = component.getCommandKey(getCommands(), action);
            if(key == "Calcola") {
                //prima di calcolare si aggiornano i sottomodelli
                calculateSubModel();
                csiActionCommand.CalculateProcess(component, this, "Calcola", ((csiFgnNet)component).calculate, 2);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool loadExternalData(string filename) {
            // Returns false only for a missing file; once the file is opened the result is true,
            // whatever the lines contain.
            if(!File.Exists(filename))
                return false;
            StreamReader sr = new StreamReader(filename);
            string line = sr.ReadLine();
            while(!object.Equals(line, null)) {
                // Blank lines and lines starting with '#' are skipped.
                if(line.Equals("") || line[0] == '#') {
                    line = sr.ReadLine();
                    continue;
                }
                // Empty pieces are dropped, so "Metodo=" yields one piece and "a=b=c" three; both
                // are ignored. Keys are not trimmed: "Metodo =x" leaves the key "Metodo " and no
                // match.
                string[] rif = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if(rif.Length == 2) {
                    string param = rif[0];
                    string value = rif[1];
                    if(param.Equals("Metodo"))
                        setVar("Metodo", value);
                    else if(param.Equals("Cotecchia"))
                        Cotecchia = Convert.ToDouble(value);
                    else if(param.Equals("FormulaK"))
                        FormulaK = value;
                    else if(param.Equals("Formula"))
                        Formula = value;
                    else if(param.StartsWith("Precisione"))
                        Precisione = Convert.ToDouble(value);
                }
                line = sr.ReadLine();
            }

            sr.Close();
            return true;
        }

        /// <summary>
        /// Makes the tagged string properties drop-downs limited to the listed values. The list is
        /// chosen by property name, and null is returned for a name not handled here.
        /// </summary>
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if(context.PropertyDescriptor.Name.Equals("Formula"))
                    return new TypeConverter.StandardValuesCollection(FgnNet._ListofFormula);
                else if(context.PropertyDescriptor.Name.Equals("Metodo"))
                    return new TypeConverter.StandardValuesCollection(__ListofMetodo);
                else if(context.PropertyDescriptor.Name.Equals("FormulaK"))
                    return new TypeConverter.StandardValuesCollection(FgnNet._ListofFormulaK);
                else if(context.PropertyDescriptor.Name.Equals("SchemaPioggia"))
                    return new TypeConverter.StandardValuesCollection(_ListofCalcoloPioggia);
                else if(context.PropertyDescriptor.Name.Equals("Configurazione"))
                    return new TypeConverter.StandardValuesCollection(_ListofConfigurazione);
                return null;
            }
        }

        /// <summary>
        /// Static lists are shared by all instances; __ListofMetodo and _ListofConfigurazione are
        /// replaced by init.
        /// </summary>
        public static string[] _ListofCalcoloPioggia = new string[] { "Legge di pioggia", "Stazioni di pioggia" };
        /// <summary>
        /// Elenco delle formule di calcolo
        /// </summary>
        public static string[] __ListofMetodo = new string[] { "(non assegnato)" };
        /// <summary>
        /// Elenco delle configurazioni da calcolare
        /// </summary>
        public static string[] _ListofConfigurazione = null;
        [Category("D) Calcolo")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [Description("Indica con quale configurazione verrà eseguito il calcolo")]
        public string Configurazione {
            get {
                // A null or empty list gives "modello" directly instead of indexing entry 0.
                if(_ListofConfigurazione == null || _ListofConfigurazione.Length == 0)
                    return "modello";
                // The second argument to getCheckString is the default, here entry 0 of the
                // configuration list, which init set to "modello".
                return getCheckString("Configurazione", _ListofConfigurazione[0]);
            }
            set {
                setVar("Configurazione", value);
            }
        }
        [Category("D) Calcolo")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [Description("Metodo di calcolo")]
        [Refresh(true, false, false)]
        public string Metodo {
            get {
                // The default is entry 0 of whichever method list init chose for the task mode.
                return getCheckString("Metodo", __ListofMetodo[0]);
            }
            set {
                setVar("Metodo", value);
            }
        }
        [Category("D) Calcolo")]
        [Range("[0.27;0.33]")]
        [Description("Coefficiente di Cotecchia per il metodo di Iannelli")]
        [csiFlags(true, true)]
        public double Cotecchia {
            get {
                return getVarD("Cotecchia");
            }
            set {
                setVarRange("Cotecchia", value);
            }
        }
        [Category("D) Calcolo")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [RefKey(1, "Desbordes;Ciaponi e Papiri")]
        [Description("Formula per la stima del coefficiente K di invaso")]
        [csiFlags(true, true)]
        public string FormulaK {
            get {
                // The default is entry 0 of FgnNet._ListofFormulaK; the property is shown only for
                // Metodo "Invaso-K".
                return getCheckString("FormulaK", FgnNet._ListofFormulaK[0]);
            }
            set {
                setVar("FormulaK", value);
            }
        }
        [Category("D) Calcolo")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        [Description("Formula di resistenza per la verifica dei collettori")]
        [csiFlags(true, true)]
        public string Formula {
            get {
                // The default is entry 0 of FgnNet._ListofFormula; unlike FormulaK, this property
                // is hidden only for "nera" networks.
                return getCheckString("Formula", FgnNet._ListofFormula[0]);
            }
            set {
                setVar("Formula", value);
            }
        }
        [Category("D) Calcolo")]
        [Range("[0.0001;1[")]
        [Description("Precisione di calcolo")]
        public double Precisione {
            get {
                // Reading has a side effect: a stored 0 is replaced with 0.001 and saved. The
                // Range "[0.0001;1[" excludes 1.
                double dPrecisione = getVarD("Precisione");
                //setting del default
                if(dPrecisione == 0) setVar("Precisione", dPrecisione = 0.001);
                return dPrecisione;
            }
            set {
                setVarRange("Precisione", value);
            }
        }
        [Category("D) Calcolo")]
        [Description("Dotazione l/(ab x g)")]
        public double Dotazione {
            get {
                return getVarD("Dotazione");
            }
            set {
                setVarRange("Dotazione", value);
            }
        }
        [Category("D) Calcolo")]
        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta")]
        public double Kp {
            get {
                return getVarD("Kp");
            }
            set {
                setVarRange("Kp", value);
            }
        }
        /// <summary>
        /// Values run from 0 to 10 m/s through setVarRange; per the description, 0 switches this
        /// check off.
        /// </summary>
        [Category(catVerifiche)]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Range("[0;10]")]
        [DisplayName("V<=Vmax")]
        [Description("Imposta la velocità massima ammissimile nel collettore\r\n0=verifica disabilitata")]
        public double Vmax {
            get {
                return getVarD("Vmax");
            }

            set {
                setVarRange("Vmax", value);
            }
        }

        [Category(catVerifiche)]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Range("[0;10]")]
        [DisplayName("V>=Vmin")]
        [Description("Imposta la velocità minima ammissimile nel collettore\r\n0=verifica disabilitata")]
        public double Vmin {
            get {
                return getVarD("Vmin");
            }

            set {
                setVarRange("Vmin", value);
            }
        }
        /// <summary>
        /// The filling degree is a percentage from 0 to 100; 0 switches the check off, as with the
        /// velocity limits.
        /// </summary>
        [Category(catVerifiche)]
        [Range("[0;100]")]
        [DisplayName("Gr<=Grmax")]
        [Description("Imposta il grado di riempimento massimo ammissimile nel collettore [%]\r\n0=verifica disabilitata")]
        public double Grmax {
            get {
                return getVarD("Grmax");
            }

            set {
                setVarRange("Grmax", value);
            }
        }
        [Category(catVerifiche)]
        [Range("[0;100]")]
        [DisplayName("Gr>=Grmin")]
        [Description("Imposta il grado di riempimento minimo ammissimile nel collettore [%]\r\n0=verifica disabilitata")]
        public double Grmin {
            get {
                return getVarD("Grmin");
            }

            set {
                setVarRange("Grmin", value);
            }
        }
        [Category("D) Calcolo")]
        [DisplayName("Stato della verifica")]
        [Description("Stato della verifica\nNON CALCOLATO se qualche parametro è stato aggiornato dall'ultima verifica effettuata")]
        public string verifica {
            get {
                // A stored "0" or an empty string reads as "non disponibile"; recalc stores "NON
                // CALCOLATO", which is returned as is.
                string sVerifica = getVarS("verifica");
                if(sVerifica.Equals("0") || sVerifica.Equals(""))
                    return "non disponibile";
                return sVerifica;
            }
            set {
                setVar("verifica", value);
            }
        }
    }
}
