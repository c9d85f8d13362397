using System;
using System.Collections.Generic;

using DocumentFormat.OpenXml;
using System.ComponentModel;
using sdm;
using sdm.csi;
using google.maps;
using edsLibrary;


namespace selbeZa
{
    /// <summary>
    /// csiGeneratoreCalore e' un generatore di calore (caldaia).
    /// </summary>
    public class csiGeneratoreCalore : csiEnergyConversionDevice
    {

        // *INIZIO MODULO csiGeneratoreCalore

        private const string catGenerale = "A) Generale";
        private const string catACS = "C) ACS";
        private const string catElettrico = "E) Alimentazione";
        private const string catScaricoFumi = "F) Scarico fumi";
        private const string catGAS = "G) Gas";
        private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

        public csiGeneratoreCalore(csiComponent component) :
            base(component)
        {
        }
        /// <summary>
        /// This constructor does not call init(), unlike the component constructors of the fire
        /// components.
        /// </summary>
        public csiGeneratoreCalore(csiComponent component, int index) :
            base(component, index)
        {
        }
        public csiGeneratoreCalore(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Inizializza l'oggetto.
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// carica i valori di default per il prompt dell'oggetto.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // The defaults are copied from the object registered for this type before the name is
            // set, so the copied name is replaced by the next free one.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override String objectName() { return "GeneratoreCalore"; }
        public override String objectListName() { return "GeneratoriCalore"; }
        /// <summary>
        /// getLinkName, getNextName and getObject(csiType()) all depend on this type code.
        /// </summary>
        public override int csiType() { return 0x21E; }

        /// <summary>
        /// Restituisce il nome univoco dell'oggetto nel modello
        /// </summary>
        /// <returns></returns>
        public override String getLinkName() { return "Generatore." + Nome; }
        public override int getIcon(int mode) { return 1089; }

        public override String getTooltip(csiDrawMode mode)
        {
            // The extension chooses the tooltip lines: "camini" shows flue power and temperatures,
            // "gasflux" shows rated power, and any other value shows heating flow, pressure drop
            // and temperatures.
            string ext = this.getExt();
            String txt = objectName() + "." + Nome;
            // Z here is labelled in cm, while the fireplace tooltip labels it in m.
            if (mode.drawmode == 2) txt += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " cm)";
            txt = txt + "\r\n" + this.getTipologia().Nome + " (" + this.getTipologia().Descrizione + ")";
            if (ext.Equals("camini"))
            {
                txt = txt + "\r\nQmax/Qmin=" + Qfmax.ToString("0.##") + "/" + Qfmin.ToString("0.##") + " kW";
                txt = txt + "\r\nTmax/Tmin=" + Twmax.ToString("0.##") + "/" + Twmin.ToString("0.##") + " °C";
            }
            else if (ext.Equals("gasflux"))
            {
                txt = txt + "\r\nQn=" + Qn.ToString("0.##") + " kW";
            }
            else
            {
                txt = txt + "\r\nG=" + G.ToString("0.##") + "l/h H=" + H.ToString("0.##") + " kPa";
                txt = txt + "\r\nTm/Tr=" + Tm.ToString("0.##") + "/" + Tr.ToString("0.##") + " °C";
            }
            return txt;
        }

        /// <summary>
        /// Restituisce l'elenco delle proprietà da nascondere in funzione del tipo e del sottotipo.
        /// </summary>
        /// <returns>Restituisce l'elenco delle proprietà da nascondere.</returns>
        public override String[] getHideProperties()
        {
            // At most one flag can be true, since the extension matches at most one value. Each
            // group below is hidden unless its plant type is the active one.
            bool bThermo = false;
            bool bIdrosan = false;
            bool bCamini = false;
            bool bGasflux = false;
            if (this.getExt().Equals("thermo")) bThermo = true;
            if (this.getExt().Equals("idrosan")) bIdrosan = true;
            if (this.getExt().Equals("camini")) bCamini = true;
            if (this.getExt().Equals("gasflux")) bGasflux = true;

            List<String> res = new List<String>(base.getHideProperties());
            String[] str = {
                        "Tipo",
						};
            res.AddRange(str);
            // XLog and YLog are removed so they stay visible even if the base hid them; Q is
            // always hidden.
            res.Remove("XLog");
            res.Remove("YLog");
            res.Add("Q");

            // Flow, pressure drop and supply/return temperatures belong only to heating
            // ("thermo").
            if (!bThermo) {
                String[] NO_thermo = {
						"G", "H", "Tm", "Tr"
						};
                res.AddRange(NO_thermo);
            }
            if (!bIdrosan) {
                String[] NO_idrosan = {
						"Pacs", "UC", "Qo"
						};
                res.AddRange(NO_idrosan);
            }
            if (!bCamini) {
                String[] NO_camini = {
						"Qfmax", "Qfmin", "Twmax", "Twmin"
						};
                res.AddRange(NO_camini);
            }
            if (!bGasflux)
            {
                String[] NO_gasflux = {
						"Qn", "Pr"
						};
                res.AddRange(NO_gasflux);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Copia l'oggetto csiObj all'interno di questo oggetto.
        /// </summary>
        /// <param name="csiObj">Oggetto da cui copiare i dati.</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws when the source is not a heat generator. Only Pacs, Qo and Qn are
            // copied; the UC setter is not used here.
            csiGeneratoreCalore cad = (csiGeneratoreCalore)csiObj;
            Pacs = cad.Pacs;
            Qo = cad.Qo;
            Qn = cad.Qn;
        }

        /// <summary>
        /// Controlla i dati dell'oggetto in verifica e l'univocità del nome negli altri casi.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns>Restituisce la classe descrittiva del risultato della verifica.</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Verify mode checks the data required by the plant type before the base check. Zero
            // counts as not assigned, so for "camini" all four flue values must be non-zero.
            if (mode == csiObject.checkMode.verify)
            {
                string ext = this.getExt();
                if (ext.Equals("camini"))
                {
                    if (Qfmax == 0 || Qfmin == 0) return csiCheck.getFalse("Potenza al focolare minima o massima nulla");
                    if (Twmax == 0 || Twmin == 0) return csiCheck.getFalse("Temperatura uscita fumi minima o massima nulla");
                }
                else if (ext.Equals("thermo") || ext.Equals("gasflux"))
                {
                    // Heating and gas generators both need a non-zero rated power Qn.
                    if (Qn == 0) return csiCheck.getFalse("Potenza nominale nulla");
                }
                return base.getCheck(mode);
            }
            // controllo di univocità del nome.
            if (mode == csiObject.checkMode.insert && (component.getDataCount(csiType(), "Nome", Nome) > 0)) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Restituisce la forma geometrica associata all'oggetto. 
        /// </summary>
        /// <param name="viewtype">Tipo di vista per cui viene restituito il tipo di geometria. </param>
        /// <returns>Restituisce il tipo di geometria puntuale per le viste previste, altrimenti la stringa vuota. </returns>
        public override string getGeometryType(string viewtype)
        {
            // Only these three views get a point geometry; any other view gets "", meaning no
            // geometry.
            if (viewtype == "pianta") return "puntuale";
            if (viewtype == "schema") return "puntuale";
            if (viewtype == "3D") return "puntuale";
            return "";
        }

        /// <summary>
        /// Indica se gli oggetti possono essere ruotati in una specifica vista. 
        /// </summary>
        /// <param name="viewtype">Tipo di vista in cui controllare se la rotazione è valida. </param>
        /// <returns>Restituisce true se esiste una rotazione della geometria. </returns>
        public override bool isRotation(String viewtype)
        {
            if (viewtype.Equals("pianta")) return true;
            else return false;
        }

        /// <summary>
        /// Adatta all'oggetto i comandi predefiniti: per la descrizione imposta le colonne da mostrare.
        /// </summary>
        /// <param name="ac">Comando da controllare.</param>
        /// <returns>Restituisce csiActionCommand dopo aver effettuato le eventuali modifiche. </returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Pacs;UC;Piano;Stile";
            }
            return ac;
        }

        /// <summary>
        /// Restituisce i comandi relativi all'oggetto.
        /// </summary>
        /// <returns>Restituisce i comandi specifici per l'oggetto, compreso quello per aprire i parametri della tipologia. </returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> res = base.getCommands();
            if (Object.Equals(res, null)) res = new Dictionary<string, csiActionCommand>();

            //************* sottocomandi
            csiActionCommand subac;

            csiTipologia tip = getTipologia();
            if (!Object.Equals(tip, null))
            {
                subac = new csiActionCommand(tip.component, (object)this);
                subac.cmd = 30;
                subac.ot_type = 208;
                subac.objID = tip.ID;
                subac.icon = 1057;
                subac.bDataEditView = true; 
                subac.bCADView = true; // default false
                subac.title = "Parametri tipologia";
                subac.bMultipleAction = false;
                res.Add(subac.title, subac);
            }
            
            return res;
            
        }

        /// <summary>
        /// Override per specificare le regole di collegamento fra oggetti. Il metodo è invocato prima che l'oggetto sia assegnato
        /// alla vista.
        /// </summary>
        /// <param name="req"> Il request associato al comando di inserimento del nuovo oggetto. </param>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "CaldaiaMurale");
                req.ac.csiObj.setVar("Tipologia", "CaldaiaMurale");
            }
        }
        /// <summary>
        /// The values are summed over branches linked by Origine. A null result from getObjects
        /// leaves the sum at 0, and a property with an unknown name gives 0.
        /// </summary>
        public override double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            double res = 0;
            csiObject[] objs = null;
            if (Name.Equals("UCf"))
            {
                // For "UCf" the children of type 479 are asked for "UCc", not "UCf", so the name
                // changes one level down.
                objs = component.getObjects(479, "Origine", getLinkName(), true);
                if (!Object.Equals(objs, null))
                {
                    // The foreach casts every returned object to csiDiramazioneIdrico and throws
                    // if one is of another type.
                    foreach (csiDiramazioneIdrico dirObj in objs) res += dirObj.getImpiantoProperty("UCc", dir, end);
                }
            }
            else if (Name.Equals("Hct") && dir > 0)
            {
                objs = component.getObjects(549, "Origine", getLinkName(), true);
                if (!Object.Equals(objs, null))
                {
                    foreach (csiDiramazioneIdrico dirObj in objs) res += dirObj.getImpiantoProperty(Name, dir, end);
                }
            }
            else if (Name.Equals("Qn"))
            {
                res = this.Qn;
            }
            else if (Name.Equals("Qv"))
            {
                // Gas volume flow in m3/h: Qn in kW (kJ/s) times 3600 divided by the heating
                // value. For example, 24 kW gives 24*3600/38162 ≈ 2.26 m3/h.
                double pci = 38162; // pci gas in kJ/m3
                res = this.Qn * 3600 / pci;
            }
            return res;
        }
        public point3D getImpiantoPoint() { return getBasePoint(); }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the type-549 object whose Origine is this generator's link name;
            // a generator has no previous element.
            return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// Combustibile della tipologia assegnata.
        /// </summary>
        [Description("Combustibile")]
        [Category(csiGeneratoreCalore.catGenerale)]
        public string Combustibile
        {
            get
            {
                csiTipologia tip = getTipologia();
                // Each read copies the tipologia's fuel into the stored variable. Without a
                // tipologia the text "(non assegnato)" is returned and nothing is stored.
                if (tip != null) return this.setVarS("Combustibile", tip.getParameterS("Combustibile"));
                else return "(non assegnato)";
            }
        }
        
        /// <summary>
        /// Proprietà usata per la distribuzione idrica: pressione dell'acqua calda sanitaria
        /// </summary>
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Pressione in uscita dell'acqua calda sanitaria")]
        [Category(csiGeneratoreCalore.catACS)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pacs
        {
            get 
            {
                return getVarD("Pacs"); 
            }
            set
            {
                this.setVar("Pacs", value); 
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: unità di carico totali
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Unità di carico totali")]
        [Category(csiGeneratoreCalore.catACS)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double UC
        {
            get 
            {
                return getVarD("UC"); 
            }
            set 
            { 
                this.setVar("UC", value); 
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: richiesta di acqua calda
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("ACS richiesta")]
        [Category(csiGeneratoreCalore.catACS)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get 
            {
                return getVarD("Qo"); 
            }
            set 
            { 
                this.setVar("Qo", value); 
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza massima")]
        [Description("Potenza massima al focolare")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfmax
        {
            get
            {
                // Index 1 of the tipologia parameter Qf is read as the maximum and index 2 as the
                // minimum; Tw uses the same indexes. With no tipologia assigned these reads fail.
                return this.setVarD("Qfmax", getTipologia().getParameterD("Qf", 1));
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza minima")]
        [Description("Potenza minima al focolare")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfmin
        {
            get
            {
                return this.setVarD("Qfmin", getTipologia().getParameterD("Qf", 2));
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Temperatura massima")]
        [Description("Temperatura massima di uscita dei fumi")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Twmax
        {
            get
            {
                return this.setVarD("Twmax", getTipologia().getParameterD("Tw", 1));
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Temperatura minima")]
        [Description("Temperatura minima di uscita dei fumi")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Twmin
        {
            get
            {
                return this.setVarD("Twmin", getTipologia().getParameterD("Tw", 2));
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza termica")]
        [Description("Potenza termica nominale")]
        [Category(csiGeneratoreCalore.catGAS)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qn
        {
            get
            {
                return this.getVarD("Qn");
            }
            set
            {
                this.setVar("Qn", value);
            }
        }
        
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua")]
        [Category(csiGeneratoreCalore.catGAS)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pr
        {
            get
            {
                return this.getVarD("Pr");
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: portata nel ramo.
        /// </summary>
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [Description("Portata totale")]
        [Category(csiGeneratoreCalore.catCalcoloRiscaldamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get 
            { 
                return getVarD("G");
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: potenza del ramo.
        /// </summary>
        [SdMAttribute(uSdM.kcal_h, uSdM.kcal_h)]
        [Description("Potenza termica servita")]
        [Category(csiGeneratoreCalore.catCalcoloRiscaldamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get 
            { 
                return getVarD("Q");
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: perdita di carico del ramo.
        /// </summary>
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [Description("Perdita di carico totale")]
        [Category(csiGeneratoreCalore.catCalcoloRiscaldamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get 
            { 
                return getVarD("H");
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: temperatura d'acqua nella mandata.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di mandata")]
        [Description("Temperatura di mandata al circuito di riscaldamento")]
        [Category(csiGeneratoreCalore.catCalcoloRiscaldamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tm
        {
            get 
            { 
                return getVarD("Tm");
            }
        }

        /// <summary>
        /// Proprietà usata per la distribuzione idrica: temperatura d'acqua nel ritorno.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di ritorno")]
        [Description("Temperatura di ritorno dal circuito di riscaldamento")]
        [Category(csiGeneratoreCalore.catCalcoloRiscaldamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tr
        {
            get {
                return getVarD("Tr"); }
        }

        /// <summary>
        /// Chiamato dal framework allo spostamento dell'origine: aggiorna gli estremi delle diramazioni collegate.
        /// </summary>
        /// <param name="mode"> modalità di disegno.</param>
        /// <param name="fromPt"> valore precedente dell'origine.</param>
        /// <param name="toPt"> nuovo valore dell'origine dell'oggetto.</param>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Branch end points of type 479 are moved with the origin, and the views are refreshed
            // only when updateEstremi reports a change.
            if (csiFlowSegment.updateEstremi(component, mode, 479, this, fromPt, toPt))
                component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }

        public static string _current = "";

        // FINE MODULO csiGeneratoreCalore
    }

}
