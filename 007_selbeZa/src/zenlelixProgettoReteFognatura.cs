/*
 * Defines the single project object of a sewer network, whose properties read and write named
 * variables grouped by the category constants. init and the Gerarchia getter refresh static option
 * lists from the component's objects. A nested string converter serves those lists as drop-downs,
 * so every instance shares them. ExecuteAction resolves an action to a command title from
 * getCommands, then updates statistics, runs recalc for action 99, or hands a job to
 * CalculateProcess with a delegate on the owning csiFgnNet. recalc derives the peak and sewer
 * flows from QmediaAcq, Kp and Cp, while update copies the network statistics array into read-only
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Single project object of a sewer network component. It holds the design flow parameters,
    /// launches the manhole, slope, cover and static-load processes, and caches the network
    /// statistics computed by the owning csiFgnNet.
    /// </summary>
    public class csiProgettoReteFognatura : csiObject
    {
        #region statici
        #region categorie
        /// <summary>
        /// The letter prefixes make the groups come out as A, D, E, F, K, M, S whenever categories
        /// are ordered alphabetically.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catDimensionamento = "D) Dimensionamento";
        public const string catPozzetti = "E) Pozzetti";
        public const string catAltimetria = "F) Altimetria";
        public const string catElementi = "K) Elementi";
        public const string catRicoprimenti = "M) Ricoprimenti";
        public const string catStatistiche = "S) Statistiche";
        #endregion
        #region attributi
        /// <summary>
        /// Static and shared by all instances. Entry 1 must stay "Esplora dati", because update
        /// compares Selezione with this index to choose between explored data and the whole
        /// network.
        /// </summary>
        public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };
        /// <summary>
        /// Holds one entry until fillStringList replaces it with the Nome values of type-925
        /// objects. Gerarchia falls back to entry 0.
        /// </summary>
        public static string[] _ListofGerarchia = new string[] { "(non assegnato)" };
        /// <summary>
        /// Entry 0, Progressiva, is the default criterion and the only one for which PassoPozzetti
        /// stays visible.
        /// </summary>
        public static string[] _ListofCriterioPozzetti = new string[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };
        #endregion
        #endregion

        /// <summary>
        /// Typed copy of the owning component. Every constructor casts, so the component must be a
        /// csiFgnNet or construction throws InvalidCastException.
        /// </summary>
        csiFgnNet _component=null;
        /// <summary>
        /// Unlike the other two constructors, this one uses index 0 and does not call init, so the
        /// static lists are left as they are.
        /// </summary>
        public csiProgettoReteFognatura(csiComponent component) : base(component, 0) { _component = (csiFgnNet)component; }
        public csiProgettoReteFognatura(csiComponent component, int index) : base(component, index) { _component = (csiFgnNet)component; init(); }
        public csiProgettoReteFognatura(csiComponent component, int index, bool bInit) : base(component, index) { _component = (csiFgnNet)component; init(); }

        public override void init()
        {
            base.init();
            //gerarchia
            _ListofGerarchia = component.fillStringList(_ListofGerarchia, 925, "Nome", true);
            //elenco profili
            List<string> Plist = new List<string>();
            // Profiles are type-5026 objects. If getObjects returns null, no profile is added and
            // the selection list is left unchanged.
            csiObject[] profs = component.getObjects(5026);
            if (!Object.Equals(profs, null))
            {
                foreach (csiObject prof in profs)
                {
                    // Profiles whose name starts with an underscore are left out of the list; an
                    // empty name would make the [0] index throw.
                    if (prof.getVarS("Nome")[0] != '_')
                        Plist.Add("profilo " + prof.getVarS("Nome"));
                }
            }
            // With no qualifying profile, _ListofSelezione keeps whatever an earlier init stored,
            // not necessarily the two default entries.
            if (Plist.Count > 0)
            {
                // Inserting both at position 0, in this order, gives Tutta la rete, Esplora dati
                // and then the profiles, so index 1 is still Esplora dati.
                Plist.Insert(0, "Esplora dati");
                Plist.Insert(0, "Tutta la rete");
                _ListofSelezione = Plist.ToArray();
            }
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "ProgettoReteFognatura"; }
        public override int csiType() { return 3169; }
        public override bool isSingle() { return true; }
        public override String[] getHideProperties()
        {
            List<string> hide = new List<string>();
            // Gerarchia is shown only when flag FGN.7 is set, and PassoPozzetti is hidden for any
            // criterion other than Progressiva.
            if (!csiActionCommand.CheckFlag(component, this, "FGN.7", false))
                hide.Add("Gerarchia");
            if (!PosizionePozzetti.Equals("Progressiva"))
                hide.Add("PassoPozzetti");

            return hide.ToArray();
        }
        #region handle eventi
        #region commands
        /// <summary>
        /// Builds a new dictionary on every call, keyed by title. Commands using c.Count + 1 get
        /// their id from how many entries precede them. Without isEI: Aggiorna 1, pozzetti 3,
        /// pendenze 4, ricoprimenti 5, statiche 6. Configurazioni shifts the last four by one.
        /// Gestione Gerarchie shifts the last two once more, giving 7 and 8. Esplora dati always
        /// uses 62.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> c = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = c.Count + 1; ac.bSend2obj = true;
            ac.ot_type = csiType(); ac.title = "Aggiorna"; ac.icon = 1087;
            ac.bDataEditView = true; c.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = 62; ac.ot_type = csiType(); ac.title = "Esplora dati"; ac.icon = 320;
            ac.bDataEditView = true; c.Add(ac.title, ac);
            // Configurazioni is added only in isEI mode. Gestione Gerarchie also needs the
            // application flag FGN.7.
            if (csiTaskManager.isEI())
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1; ac.ot_type = 156;
                ac.icon = 1325;
                ac.title = "Configurazioni"; ac.bDataEditView = true; c.Add(ac.title, ac);
            }

            // From here on, ids depend on which of the optional commands above were added.
            // ExecuteAction sees the same numbering only while isEI and FGN.7 are unchanged
            // between the two getCommands calls.
            ac = new csiActionCommand(component, this);
            ac.cmd = c.Count + 1; ac.bSend2obj = true; ac.bCADView = true; ac.bDataEditView = true;
            ac.icon = 465; ac.title = "Posizionamento pozzetti"; c.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = c.Count + 1; ac.bSend2obj = true; ac.bCADView = true; ac.bDataEditView = true;
            ac.icon = 1324; ac.title = "Calcolo pendenze"; c.Add(ac.title, ac);

            if (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.7")) {
                ac = new csiActionCommand(component, this);
                ac.cmd = 91; ac.filter = "Categoria like 'Materiali.Tubazioni.%'"; ac.bDataEditView = true;
                ac.icon = 1197; ac.ot_type = 208; ac.ot_type2 = 925;
                ac.title = "Gestione Gerarchie"; c.Add(ac.title, ac);
            }

            ac = new csiActionCommand(component, this);
            ac.cmd = c.Count + 1; ac.bSend2obj = true; ac.bCADView = true; ac.bDataEditView = true;
            ac.icon = 1335; ac.title = "Verifica ricoprimenti"; c.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = c.Count + 1; ac.bSend2obj = true; ac.bCADView = true; ac.bDataEditView = true;
            ac.icon = 1119; ac.title = "Verifiche statiche"; c.Add(ac.title, ac);

            return c;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action id is turned back into a title by rebuilding the command dictionary, so
            // the dispatch below works on titles, not ids.
            string k = component.getCommandKey(getCommands(), action);
            // Action 99 is answered by recalc and returns its result before any title comparison.
            if (action == 99) return recalc(param3);

            // Statistics are recomputed before the display is refreshed. Returning true keeps the
            // action from reaching the base class.
            if (k.Equals("Aggiorna"))
            {
                update();
                refresh();
                return true;

            }
            else if (k.Contains("pozzetti"))
            {
                // Matched with Contains, as are the pendenze and Allineamento branches. These jobs
                // ask for confirmation naming the current Selezione, and return true even when the
                // user declines.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Inserire automaticamente i pozzetti in: " + Selezione + "?"))
                {
                    csiActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti", new executeProcess2DelegateI(_component.posizionamento_pozzetti), 0);
                }
                return true;
            }
            else if (k.Contains("pendenze"))
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Calcolare le pendenze in: " + Selezione + "?"))
                {
                    csiActionCommand.CalculateProcess(component, this, "Calcolo pendenze", new executeProcess2DelegateI(((csiFgnNet)component).calcolo_pendenze), 0);
                }
                return true;
            }
            else if (k.Contains("Allineamento"))
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Allineare i collettori in: " + Selezione + "?"))
                    csiActionCommand.CalculateProcess(component, this, "Allineamento collettori", new executeProcess2DelegateI(_component.allineamento_collettori), 0);
                return true;
            }
            else if (k.Equals("Verifica ricoprimenti"))
            {
                // The cover check starts without asking. The static checks ask first, since their
                // prompt says previous checks are removed.
                csiActionCommand.CalculateProcess(component, this, "Verifica ricoprimenti", new executeProcess2DelegateI(_component.verificaRicoprimenti), 0);
                return true;
            }
            else if (k.Equals("Verifiche statiche"))
            {
                if(csiActionCommand.ShowQueryYesNo(component, this, "Eliminare le verifiche statiche precedenti e predisporre nuove verifiche?"))
                    csiActionCommand.CalculateProcess(component, this, "Verifiche statiche", new executeProcess2DelegateI(((csiFgnNet)component).verificheStatiche), 0);
                return true;
            }
            // Titles not handled above, such as Esplora dati and Configurazioni, go to the base
            // class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        /// <summary>
        /// aggiornamento parametri 
        /// </summary>
        /// <param name="sender">progetto CE</param>
        public override double calc(object sender, string varname, double value)
        {
            // Any variable whose name contains Abitanti takes the territory's inhabitant count
            // over the coordinates loaded with argument 0. The territory must be a csiTerritorio
            // or the cast throws. Every other variable keeps the value passed in.
            if (varname.Contains("Abitanti"))
                return ((csiTerritorio)component.getTerritorio()).getNumAbitanti(component.getTerritorio().loadCoords(0));
            else
                return value;
        }

        /// <summary>
        /// calcolo parametri
        /// </summary>
        /// <param name="name">parametro modificato</param>
        public override bool recalc(string name)
        {
            //punta 
		    setVarD("QpuntaAcq", QmediaAcq*Kp);
		    ////media
		    setVarD("QmediaFgn", QmediaAcq*Cp);
		    ////punta
		    setVarD("QpuntaFgn", QpuntaAcq*Cp);
            // Whatever name is passed, the three flows are stored in order: QpuntaAcq = QmediaAcq
            // × Kp, QmediaFgn = QmediaAcq × Cp, QpuntaFgn = QpuntaAcq × Cp. The last one reads the
            // just-stored peak. Example: QmediaAcq 10 l/s, Kp 2.5 and Cp 0.8 give 25, 8 and 20
            // l/s.
            return true;
        }

        public void progettoSalti()
        {
        }

        /// <summary>
        /// Passes true to calcStatisticheRete only when Selezione equals entry 1, Esplora dati; the
        /// whole network and any profile selection both pass false. The returned array is read by
        /// position up to 17, so it needs at least 18 values.
        /// </summary>
        public void update() 
            { 
            ////calcolo statistiche rete
            double[] p = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
            // p[1] is divided by 10000 to store hectares, e.g. 25000 becomes 2.5. Lengths, slopes'
            // derived values and volumes are rounded to two decimals, utenze to whole numbers.
            setVar("Lunghezza", Math.Round(p[0],2));
            setVar("SuperficieBacino", Math.Round(p[1] / 10000,2));
            setVar("Pmin", p[2]); setVar("Pmax", p[3]);
            // Counts from p[4] to p[8] are cast to int, which truncates any fractional part.
            setVarI("NumPozzetti", (int)p[4]);
            setVarI("NumPozzettiSalto", (int)p[5]);
            setVarI("NumCollettori", (int)p[6]);
            setVarI("NumSollevamenti", (int)p[7]);
            setVarI("NumScaricatori", (int)p[8]);
            setVar("Phi", Math.Round(p[9],2));
            setVar("Salto", Math.Round(p[10],2));
            setVar("UtenzeServite", Math.Round(p[11]));
            setVar("Volume", Math.Round(p[12],2));
            setVar("Qmax", Math.Round(p[13],2));
            setVar("NumPunti", p[14]);
            setVar("NumAreeColanti", p[15]);
            setVar("NumAreeConsumo", p[16]);
            setVar("NumProfili", p[17]);

            }

        #endregion

        #region protopriprietà
        /// <summary>
        /// Supplies the drop-down values for the three properties that declare it, choosing the
        /// list by property name. Being exclusive, the grid accepts only listed values. Because the
        /// lists are static, it offers whatever init or the Gerarchia getter stored last, and
        /// returns null for any other property.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Selezione"))
                    return new StandardValuesCollection(_ListofSelezione);
                else if (context.PropertyDescriptor.Name.Equals("Gerarchia"))
                {
                    return new StandardValuesCollection(_ListofGerarchia);
                }
                else if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
                    return new StandardValuesCollection(_ListofCriterioPozzetti);
                else return null;
            }
        }

        /// <summary>
        /// Abitanti, Dotazione, Kp and Cp are written through setVarRange, whereas the remaining
        /// editable properties use setVar.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]

        [Description("Numero di abitanti equivalenti della rete esistente\nValore utilizzato nel progetto della rete")]
        [Category(catGenerale), DisplayName("Abitanti")]
        public int Abitanti { get { return getVarI("Abitanti"); } set { setVarRange("Abitanti", value); } }

        [Description("Dotazione l/(ab x g)\nValore utilizzato nel progetto della rete")]
        [Category(catGenerale), DisplayName("Dotazione")]
        public double Dotazione { get { return getVarD("Dotazione"); } set { setVarRange("Dotazione", value); } }

        /// <summary>
        /// Recomputed and stored through setVarD on every read, with no setter. Dotazione in l per
        /// inhabitant per day times Abitanti, over the 86400 seconds in a day, gives l/s. For
        /// example, 250 × 3456 / 86400 = 10 l/s.
        /// </summary>
        [Description("Portata media in acquedotto\nValore utilizzato nel progetto della rete")]
        [Category(catGenerale), DisplayName("Qmedia in acquedotto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double QmediaAcq { get { return setVarD("QmediaAcq", Dotazione * Abitanti / 86400.0); } }

        [Description("Coefficiente di punta relativo alla Qnera\nValore tipico 2/2.5 che aumenta anche a 5 per numero di utenze molto basso")]
        [Category(catGenerale), DisplayName("Coefficiente di punta")]
        public double Kp { get { return getVarD("Kp"); } set { setVarRange("Kp", value); } }

        /// <summary>
        /// QpuntaAcq, QmediaFgn and QpuntaFgn only read stored values. They change when recalc
        /// runs, not when Kp, Cp or the inputs of QmediaAcq are edited.
        /// </summary>
        [Description("Portata di punta in acquedotto\nValore utilizzato nel progetto della rete")]
        [Category(catGenerale), DisplayName("Qpunta in acquedotto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double QpuntaAcq { get { return getVarD("QpuntaAcq"); } }

        [Description("Coefficiente di parzializzazione\nValore utilizzato nel progetto della rete\nValore tipico 0.8 =>80% dell'acqua proveniente dall'acquedotto ritorna in fognatura")]
        [Category(catGenerale), DisplayName("Coefficiente di parzializzazione")]
        public double Cp { get { return getVarD("Cp"); } set { setVarRange("Cp", value); } }

        [Description("Portata media\nValore utilizzato nel progetto della rete")]
        [Category(catGenerale), DisplayName("Qmedia in fognatura")]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double QmediaFgn { get { return getVarD("QmediaFgn"); } }

        [Description("Portata di punta\nValore utilizzato nel progetto della rete")]
        [Category(catGenerale), DisplayName("Qpunta in fognatura")]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double QpuntaFgn { get { return getVarD("QpuntaFgn"); } }

        /// <summary>
        /// getCheckString receives entry 0, Tutta la rete, as its default for this variable.
        /// </summary>
        [Description("Seleziona tutta la rete o una parte di essa")]
        [Category(catGenerale), TypeConverter(typeof(objStringConverter))]
        public String Selezione { get { return getCheckString("Selezione", _ListofSelezione[0]); } set { setVar("Selezione", value); } }

        #endregion

        #region proprietà

        [Description("Gerarchia usata per il dimensionamento")]
        [Category(catDimensionamento), TypeConverter(typeof(objStringConverter))]
        public String Gerarchia 
        { 
            // Each read refreshes the shared hierarchy list, so the converter offers the current
            // type-925 names and entry 0 is the default passed to getCheckString.
            get 
            {
                //asegnno variabile storage
                _ListofGerarchia = component.fillStringList(_ListofGerarchia, 925, "Nome", true);
                //verifico la presenza della proprietà
                return getCheckString("Gerarchia", _ListofGerarchia[0]); 
            } 
            set 
            { 
                setVar("Gerarchia", value); 
            } }

        [Description("Definisce il criterio di posizionamento dei pozzetti")]
        [Category(catPozzetti), DisplayName("Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public String PosizionePozzetti
        { 
            get 
            {
                // getHideProperties compares this value with Progressiva to decide whether
                // PassoPozzetti is shown.
                return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]); 
            } 
            set 
            { 
                setVar("PosizionePozzetti", value); 
            } }

        [Description("Passo dei pozzetti")]
        [Category(catPozzetti), DisplayName("Passo")]
        [SdM(uSdM.m, uSdM.ft)]
        public double PassoPozzetti { get { return getVarD("PassoPozzetti"); } set { setVar("PassoPozzetti", value); } }

        [Description("Affondamento dei collettori capifogna")]
        [Category(catAltimetria), DisplayName("Affondamento capifogna")]
        [SdM(uSdM.m, uSdM.ft)]
        public double Zini { get { return getVarD("Zini"); } set { setVar("Zini", value); } }

        /// <summary>
        /// Imin and Imax are percentages, as are the Pmin and Pmax statistics filled by update.
        /// </summary>
        [Description("Pendenza minima del collettore [%]")]
        [Category(catAltimetria), DisplayName("Pendenza minima")]
        public double Imin { get { return getVarD("Imin"); } set { setVar("Imin", value); } }

        [Description("Pendenza massima del collettore [%]")]
        [Category(catAltimetria), DisplayName("Pendenza massima")]
        public double Imax { get { return getVarD("Imax"); } set { setVar("Imax", value); } }

        [Description("Ricoprimento minimo sulla generatrice superiore del collettore")]
        [Category(catRicoprimenti), DisplayName("Ricoprimento minimo")]
        [SdM(uSdM.m, uSdM.ft)]
        public double RicMin { get { return getVarD("RicMin"); } set { setVar("RicMin", value); } }

        /// <summary>
        /// Static checks are carried out only for covers up to this value, which sits between
        /// RicMin and RicMax in the grid.
        /// </summary>
        [Description("Vengono eseguite le verifica statica per un valore del ricoprimento non superiore a questo valore")]
        [Category(catRicoprimenti), DisplayName("Ricoprimento verifica statica")]
        [SdM(uSdM.m, uSdM.ft)]
        public double RicVS { get { return getVarD("RicVS"); } set { setVar("RicVS", value); } }

        [Description("Ricoprimento massimo sulla generatrice superiore del collettore")]
        [Category(catRicoprimenti), DisplayName("Ricoprimento massimo")]
        [SdM(uSdM.m, uSdM.ft)]
        public double RicMax { get { return getVarD("RicMax"); } set { setVar("RicMax", value); } }

        /// <summary>
        /// The element counts have no setters. Within this class, only update writes them: NumPunti
        /// from p[14], NumAreeColanti p[15], NumAreeConsumo p[16], NumProfili p[17], and the others
        /// from p[4] to p[8].
        /// </summary>
        [Description("Numero di pozzetti totali")]
        [Category(catElementi), DisplayName("Punti")]
        public int NumPunti { get { return getVarI("NumPunti"); } }

        [Description("Numero di aree colanti")]
        [Category(catElementi), DisplayName("Aree colanti")]
        public int NumAreeColanti { get { return getVarI("NumAreeColanti"); } }

        [Description("Numero di aree di consumo")]
        [Category(catElementi), DisplayName("Aree di consumo")]
        public int NumAreeConsumo { get { return getVarI("NumAreeConsumo"); } }

        [Description("Numero di pozzetti totali")]
        [Category(catElementi), DisplayName("Pozzetti")]
        public int NumPozzetti { get { return getVarI("NumPozzetti"); } }

        [Description("Numero di pozzetti di salto")]
        [Category(catElementi), DisplayName("Pozzetti di salto")]
        public int NumPozzettiSalto { get { return getVarI("NumPozzettiSalto"); } }

        [Description("Numero di collettori")]
        [Category(catElementi), DisplayName("Collettori")]
        public int NumCollettori { get { return getVarI("NumCollettori"); } }

        [Description("Numero di scaricatori")]
        [Category(catElementi), DisplayName("Scaricatori")]
        public int NumScaricatori { get { return getVarI("NumScaricatori"); } }

        [Description("Numero di sollevamenti")]
        [Category(catElementi), DisplayName("Sollevamenti")]
        public int NumSollevamenti { get { return getVarI("NumSollevamenti"); } }

        [Description("Numero di profili")]
        [Category(catElementi), DisplayName("Profili")]
        public int NumProfili { get { return getVarI("NumProfili"); } }

        /// <summary>
        /// Stored by update as p[1] / 10000, rounded to two decimals.
        /// </summary>
        [Description("Estensione del bacino")]
        [Category(catStatistiche), DisplayName("Superficie bacino")]
        [SdM(uSdM.ha, uSdM.ha)]
        public double SuperficieBacino { get { return getVarD("SuperficieBacino"); } }

        /// <summary>
        /// Written by update from p[9], rounded to two decimals.
        /// </summary>
        [Description("Phi medio del bacino")]
        [Category(catStatistiche), DisplayName("Coefficiente di deflusso medio")]
        public double Phi { get { return getVarD("Phi"); } }

        [Description("Numero di utenze servite")]
        [Category(catStatistiche), DisplayName("Utenze")]
        public int UtenzeServite { get { return getVarI("UtenzeServite"); } }

        [Description("Lunghezza della rete")]
        [Category(catStatistiche), DisplayName("Lunghezza")]
        [SdM(uSdM.m, uSdM.ft)]
        [Json(true)]
        public double Lunghezza { get { return getVarD("Lunghezza"); } }

        [Description("Volume invasato della rete")]
        [Category(catStatistiche), DisplayName("Volume")]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Volume { get { return getVarD("Volume"); } }

        [Description("Salto totale")]
        [Category(catStatistiche), DisplayName("Salto totale")]
        [SdM(uSdM.m, uSdM.ft)]
        public double Salto { get { return getVarD("Salto"); } }

        [Description("Tempo di corrivazione")]
        [Category(catStatistiche), DisplayName("Tempo di corrivazione")]
        [SdM(uSdM.min, uSdM.min)]
        [TypeConverter(typeof(edsLibraryDoubleConverter)),Decimal(0)]
        public double Tc { get { return getVarD("Tc"); } }

        /// <summary>
        /// Pmin and Pmax come from p[2] and p[3] and are stored without rounding.
        /// </summary>
        [Description("Pendenza minima dei collettori [%]")]
        [Category(catStatistiche), DisplayName("Pendenza minima")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmin { get { return getVarD("Pmin"); } }

        [Description("Pendenza massima dei collettori [%]")]
        [Category(catStatistiche), DisplayName("Pendenza massima")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax { get { return getVarD("Pmax"); } }

        /// <summary>
        /// Written by update from p[13], rounded to two decimals, and shown in cubic metres per
        /// second.
        /// </summary>
        [Description("Portata massima nella rete")]
        [Category(catStatistiche), DisplayName("Portata massima")]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }

        #endregion
    }
}
