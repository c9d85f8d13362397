/*
 * Keeps a water network design object, a water consumption profile, a component subclass and a
 * plain element type. The design object holds design inputs and network statistics. Its properties
 * read and write named variables through the base getVar/setVar family, so each property must use
 * the same string key as the code that fills it. init builds the shared selection list and then
 * calls update, which copies a 19-value statistics array from the network component into those
 * variables. Commands are built by getCommands and dispatched in ExecuteAction by matching their
 * titles, so the two must use the same strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
	// Progetto di una rete acquedotto
	public class csiProgettoReteAcquedotto: csiObject 
	{
		/// <summary>
		/// The letter prefixes set the order of the groups when the property grid sorts categories
		/// alphabetically. Several properties below use the literal "A) Generale" rather than this
		/// constant, so the two texts must stay identical.
		/// </summary>
		public const string	catGenerale = "A) Generale";
        public const string catBlocchi = "B) Blocchi";
        public const string catPozzetti = "P) Pozzetti";

        /// <summary>
        /// Static, so every instance shares it, and init replaces it. Entries 0 and 1 are compared
        /// against Selezione in update and ExecuteAction, so they must remain the first two
        /// entries.
        /// </summary>
        public static string[]	_ListofSelezione = new string[] {"Tutta la rete", "Esplora dati" };
        /// <summary>
        /// Entry 0 is the default position criterion, and getHideProperties compares against its
        /// literal text "Progressiva".
        /// </summary>
        public static string[] _ListofCriterioPozzetti = new string[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };

        /// <summary>
        /// Typed reference used by update. The first two constructors hard-cast, which throws
        /// InvalidCastException for another component type. The third uses "as", which leaves this
        /// null instead, and update would then fail when it dereferences it.
        /// </summary>
        csiAcqNet _component;

		/// <summary>
		/// Uses index 0 and does not call init, so neither the selection list nor the statistics
		/// are loaded by this constructor.
		/// </summary>
		public csiProgettoReteAcquedotto(csiComponent component):base(component, 0)
		{
            _component = (csiAcqNet)component;
		}
		public csiProgettoReteAcquedotto(csiComponent component, int index):base(component, index)
		{
            _component = (csiAcqNet)component;
            // init runs after _component is assigned because init ends in update, which reads it.
            init();
		}
		public csiProgettoReteAcquedotto(csiComponent component, int index, bool bInit):base(component, index)
		{
            _component = component as csiAcqNet;
			if (bInit) init();
		}
		public override void init()
		{
            base.init();
            // Any stored step of 0 is replaced by 25 every time init runs, so the step can never
            // stay at zero after initialisation.
            if (PassoPozzetti == 0) PassoPozzetti = 25;
            List<string> list = new List<string>();
            // Adds one entry per profile object whose name does not start with '_', prefixed with
            // "profilo ". With profiles "Nord" and "_tmp" the list becomes ["profilo Nord"].
            csiObject[] oo = component.getObjects((int)enObject.otProfiloReteIdrica);
            if(oo != null)
            {
                foreach(csiObject o in oo)
                {
                    if (!o.getVarS("Nome")[0].Equals('_')) list.Add("profilo " + o.getVarS("Nome"));
                }
            }
            // Replaces the shared list only when at least one profile qualifies. Inserting entry 1
            // before entry 0 keeps their order, giving ["Tutta la rete", "Esplora dati", "profilo
            // Nord"]. The list is rebuilt from the objects each time, so repeated init calls do
            // not duplicate entries.
            if(list.Count > 0)
            {
                list.Insert(0, _ListofSelezione[1]);
                list.Insert(0, _ListofSelezione[0]);
                _ListofSelezione = list.ToArray();
            }
            // This refreshes the static list of configurable element types from the object of type
            // 5020 at index 0. The cast means that object must be a csiAcquedotto.
            csiParametroConfigurazione._ListofTipoElemento = ((csiAcquedotto)component.getObject(5020,0)).getConfigurationElementsForModify();
            // Called last, because update reads Selezione, and Selezione depends on the list built
            // above.
            update();
		}
		public override void setDefault()
		{
			base.setDefault();
			f		= 0.3;
			kPc		= 1.5;
			etaSc	= 3;
        }
        public override string objectName()
        {
            return "ProgettoReteAcquedotto";
        }
		public override int csiType() { return 3171; }
		public override bool isSingle() { return true; }
		public override int getIcon(int mode)
		{
			return 1192;
		}
		public override double calc(object sender, string varname, double value)
		{
			// Any variable name containing "Abitanti" gets the inhabitant count from the territory
			// object, computed for the coordinates it loads at index 0. Every other name returns
			// the incoming value unchanged.
			if (varname.Contains("Abitanti"))
			{
				return ((csiTerritorio)component.getTerritorio()).getNumAbitanti(component.getTerritorio().loadCoords(0));
			}
			return value;
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category(catGenerale)]
		[Description("Numero di abitanti equivalenti in fase di progetto")]
		public int Abitanti
		{
			get { return (getVarI("Abitanti")); }
			set { setVarRange("Abitanti",value); }
		}
		[Category(catGenerale)]
		[Description("Dotazione di progetto l/(ab x g)")]
		public double Dotazione
		{
			get { return (getVarD("Dotazione")); }
			set { setVarRange("Dotazione", value); }
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Category(catGenerale)]
		[DisplayName("Portata media")]
		[Description("Portata media di progetto")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmedia
		{
			// Computed on every read as daily volume divided by 86400 seconds, and written to
			// "Qmedia" at the same time. Example: 2000 inhabitants × 300 l/(ab·g) = 600000 l/day,
			// and 600000 / 86400 ≈ 6.94 l/s. There is no setter, so the value can only change
			// through Abitanti and Dotazione.
			get { return (setVarD("Qmedia", Abitanti*Dotazione/86400)); }
		}
        [Category(catGenerale)]
        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta")]
		public double Kp
		{
			get { return (getVarD("Kp")); }
			set { setVarRange("Kp", value); }
		}
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Category(catGenerale)]
        [DisplayName("Portata di punta")]
        [Description("Portata di punta")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpunta
        {
            // Reads Qmedia, so it also rewrites "Qmedia" before storing the peak. Example: 6.94
            // l/s × Kp 1.5 ≈ 10.42 l/s.
            get { return (setVarD("Qpunta", Qmedia * Kp)); }
        }
        [Category("A) Generale")]
        [Description("Seleziona tutta la rete o una parte di essa")]
        [TypeConverter(typeof(objStringConverter))]
        public string Selezione
        {
            // Passes the first selection entry as the fallback argument. Any value other than
            // entry 1 makes update and the placement commands pass false to the network methods.
            get { return (getCheckString("Selezione", _ListofSelezione[0])); }
            set { setVar("Selezione", value); }
        }
        [Category(catBlocchi)]
        [DisplayName("Hmax")]
        [Description("Altezza piezometrica massima (idrostatica)")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hmax
        {
            get { return (getVarD("Hmax")); }
            set { setVarRange("Hmax", value); }
        }
        [Category(catBlocchi)]
        [DisplayName("Spinta minima")]
        [Description("Spinta minima al di sotto della quale non si considerano i blocchi")]
        public double Rmin
        {
            get { return (getVarD("Rmin")); }
            set { setVarRange("Rmin", value); }
        }
        [Category(catBlocchi)]
        [DisplayName("Deviazione angolare")]
        [Description("Deviazione angolare minima [°]")]
        public double DevAngolareMin
        {
            get { return (getVarD("DevAngolareMin")); }
            set { setVarRange("DevAngolareMin", value); }
        }
        [Category(catBlocchi)]
        [DisplayName("Coefficiente di collaudo")]
        [Description("Coefficiente moltiplicativo per il calcolo della pressione di collaudo")]
        public double kPc
        {
            get { return (getVarD("kPc")); }
            set { setVarRange("kPc", value); }
        }
        [Category(catBlocchi)]
        [DisplayName("Coefficiente di sicurezza")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        public double etaSc
        {
            get { return (getVarD("etaSc")); }
            set { setVarRange("etaSc", value); }
        }
        [Category(catBlocchi)]
        [DisplayName("Coefficiente di attrito")]
        [Description("coefficiente di attrito cls/terreno")]
        public double f
        {
            get { return (getVarD("f")); }
            set { setVarRange("f", value); }
        }
        [Category(catPozzetti)]
        [DisplayName("Posizione")]
        [Description("Definisce il criterio di posizionamento dei pozzetti")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(objStringConverter))]
        public string PosizionePozzetti
        {
            // Uses entry 0, "Progressiva", as the fallback argument. Only that value keeps
            // PassoPozzetti visible in getHideProperties.
            get { return (getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0])); }
            set { setVar("PosizionePozzetti", value); }
        }
        [Category(catPozzetti)]
        [DisplayName("Passo")]
        [Description("Passo dei pozzetti")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double PassoPozzetti
        {
            get { return (getVarD("PassoPozzetti")); }
            // Written with setVar rather than setVarRange, unlike most inputs here.
            set { setVar("PassoPozzetti", value); }
        }
        [Category(catPozzetti)]
        [DisplayName("Tipologia")]
        [Description("Tipologia di pozzetto")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TipologiaPozzetto
        {
            get { return (getVarS("TipologiaPozzetto")); }
            set { setVar("TipologiaPozzetto", value); }
        }
        [Category("E) Elementi")]
        [DisplayName("Condotte")]
        [Description("Numero di condotte")]
        [Json(true)]
        public int NumCondotte
        {
            // Read-only; update writes this from element 8 of the statistics array.
            get { return (getVarI("NumCondotte")); }
        }
        [Category("E) Elementi")]
        [DisplayName("Condotte con erogazione")]
        [Description("Numero di condotte con erogazione lungo il percorso")]
        [Json(true)]
        public int NumCondotteEroganti
        {
            get { return (getVarI("NumCondotteEroganti")); }
        }
        [Category("E) Elementi")]
        [DisplayName("Pozzetti totali")]
        [Description("Numero di pozzetti")]
        [Json(true)]
        public int NumPozzetti
        {
            get { return (getVarI("NumPozzetti")); }
        }
        [Category("E) Elementi")]
        [DisplayName("Pozzetti di presa")]
        [Description("Numero di pozzetti di presa")]
        [Json(true)]
        public int NumPozzettiPresa
        {
            get { return (getVarI("NumPozzettiPresa")); }
        }
        [Category("E) Elementi")]
        [DisplayName("Pozzetti di erogazione")]
        [Description("Numero di pozzetti di erogazione")]
        [Json(true)]
        public int NumPozzettiErogazione
        {
            get { return (getVarI("NumPozzettiErogazione")); }
        }
        [Category("E) Elementi")]
        [DisplayName("Pozzetti di alimentazione")]
        [Description("Numero di pozzetti di alimentazione")]
        [Json(true)]
        public int NumPozzettiAlimentazione
        {
            get { return (getVarI("NumPozzettiAlimentazione")); }
        }
        [Category("E) Elementi")]
        [DisplayName("Apparecchiature")]
        [Description("Numero di apparecchiature")]
        [Json(true)]
        public int NumApparecchiature
        {
            // Unlike the counters filled only by update, this getter recounts the objects in the
            // component on each read. It stores the count, replacing what update wrote from the
            // statistics array. The same pattern is used for pumps, anchor blocks and special
            // pieces below.
            get { return (setVarI("NumApparecchiature", component.getDataCount((int)enObject.otApparecchiaturaIdraulica))); }
        }
        [Category("E) Elementi")]
        [DisplayName("Pozzetti di pompe")]
        [Description("Numero di pompe")]
        [Json(true)]
        public int NumPompe
        {
            get { return (setVarI("NumPompe", component.getDataCount((int)enObject.otPompa))); }
        }
        [Category("E) Elementi")]
        [DisplayName("Blocchi di ancoraggio")]
        [Description("Numero di blocchi di ancoraggio")]
        [Json(true)]
        public int NumBlocchiAncoraggio
        {
            get { return (setVarI("NumBlocchiAncoraggio", component.getDataCount((int)enObject.otBloccoAncoraggio))); }
        }
        [Category("E) Elementi")]
        [DisplayName("Pezzi speciali")]
        [Description("Numero di pezzi speciali")]
        [Json(true)]
        public int NumPezziSpeciali
        {
            get { return (setVarI("NumPezziSpeciali", component.getDataCount((int)enObject.otPezzoSpecialeIdraulico))); }
        }
        [Category("S) Statistiche")]
        [Description("Lunghezza della rete")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Json(true)]
        public double Lunghezza
        {
            // Stored by update rounded to two decimals. The other statistics below are stored
            // unrounded.
            get { return (getVarD("Lunghezza")); }
        }

        [Category("S) Statistiche")]
        [DisplayName("Q erogata")]
        [Description("Portata erogata")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qe
        {
            get { return (getVarD("Qe")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Pendenza minima")]
        [Description("Pendenza minima delle condotte [%]")]
        public double Pmin
        {
            get { return (getVarD("Pmin")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Pendenza massima")]
        [Description("Pendenza massima delle condotte [%]")]
        public double Pmax
        {
            get { return (getVarD("Pmax")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Volume condotte")]
        [Description("Volume delle condotte")]
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolCond
        {
            get { return (getVarD("VolCond")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Perdita minima")]
        [Description("Perdita minima nelle condotte")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHmin
        {
            get { return (getVarD("DHmin")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Perdita massima")]
        [Description("Perdita massima nelle condotte [%]")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHmax
        {
            get { return (getVarD("DHmax")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Velocità minima")]
        [Description("Velocità minima nelle condotte")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin
        {
            get { return (getVarD("Vmin")); }
        }
        [Category("S) Statistiche")]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima nelle condotte [%]")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmax
        {
            get { return (getVarD("Vmax")); }
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list and also hides the step whenever the placement criterion
            // is anything other than "Progressiva". For example, choosing "Tutti i vertici"
            // removes PassoPozzetti from the grid.
            List<string> list = new List<string>(base.getHideProperties());
            if (!PosizionePozzetti.Equals("Progressiva"))
                list.Add("PassoPozzetti");
            return list.ToArray();
        }
        /// <summary>
        /// Supplies drop-down values for the two string properties that name it in their
        /// TypeConverter attribute.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public objStringConverter():base()
            {
            }
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Returning true makes the standard values exclusive, so the user can only pick from
            /// the list and cannot type free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Reads the static lists at call time, so profile names added by init show up. For any
            /// property other than the two handled, it returns null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Selezione"))
                    return new StandardValuesCollection(_ListofSelezione);
                if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
                    return new StandardValuesCollection(_ListofCriterioPozzetti);
                return null;
            }
        }
        public override string find(object sender, string varname, string value)
        {
            // Only TipologiaPozzetto opens a picker. It is limited by the filter
            // Elemento='PozzettoAcquedotto'.
            if(varname.Equals("TipologiaPozzetto"))
            {
                object dc = getDefaultClass("Tipologia");
                string cls = "";
                if (dc != null) cls = getDefaultClass("Tipologia").ToString();
                string sql = "Elemento='PozzettoAcquedotto'";
                csiTipologia tip = null;
                // Where the picker looks depends on the file's typology mode. "misto" uses the
                // base typology component together with its archive. "condiviso" uses the shared
                // typology component, but only when that component exists. Anything else,
                // including "condiviso" without a shared component, searches this component.
                if (component.getFileInfo().tipotipologie.Equals("misto"))
                    tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", (int)enObject.otTipologia, sql, true, component.getCmpArchivio("tipologie"),false);
                else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null)
                    tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", (int)enObject.otTipologia, sql, true);
                else
                    tip = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", (int)enObject.otTipologia, sql, true);
                // Returns the chosen typology's name. If nothing was chosen or the name is empty,
                // the previous value is kept.
                if (tip != null && !tip.Nome.Equals("")) return (tip.getVarS("Nome"));
            }
            return value;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Keys are the titles, so two commands with the same title would make Dictionary.Add
            // throw, and ExecuteAction finds commands by those titles.
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
            csiActionCommand act = new csiActionCommand(component, this);
            // Command numbers come from list.Count + 1 at the moment each command is added, so
            // "Aggiorna" is always 1.
            act.cmd = (int)(list.Count + 1);
            act.bSend2obj = true;
            act.ot_type = (int)csiType();
            act.title = "Aggiorna";
            act.icon = (int)enIcon.iconUpdate;
            act.bDataEditView = true;
            list.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.cmd = (int)enExCmd.exUpdateView;
            act.ot_type = (int)csiType();
            act.title = "Esplora dati";
            act.icon = (int)enIcon.iconDataexplorer;
            act.bDataEditView = true;
            list.Add(act.title, act);
            // The configuration command exists only when isEI is true. It shifts the numbers of
            // the two placement commands that follow.
            if(csiTaskManager.isEI())
            {
                act = new csiActionCommand(component, this);
                act.cmd = (int)enCmd.cmdEdit;
                act.ot_type = (int)enObject.otParametroConfigurazione;
                act.icon = (int)enIcon.iconConfigurabile;
                act.title = "Configurazioni";
                act.bDataEditView = true;
                list.Add(act.title, act);
            }
            act = new csiActionCommand(component, this);
            // Without the configuration entry this gets 3 and blocks get 4; with it, this gets 4
            // and blocks get 5. The numbers therefore change with the environment, and
            // ExecuteAction maps them back to titles rather than relying on fixed values.
            act.cmd = (int)(list.Count + 1);
            act.bSend2obj = true;
            act.bCADView = true;
            act.bDataEditView = true;
            act.icon = (int)enIcon.iconPlacePozzetti;
            act.title = "Posizionamento pozzetti";
            list.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.cmd = (int)(list.Count + 1);
            act.bSend2obj = true;
            act.bCADView = true;
            act.bDataEditView = true;
            act.icon = (int)enIcon.iconBlocchi;
            act.title = "Posizionamento blocchi";
            list.Add(act.title, act);
            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command list so the action number maps to the same title it had when
            // the menu was created. This holds only while isEI gives the same answer.
            string title = component.getCommandKey(getCommands(), action);

            if (title.Equals("Posizionamento blocchi"))
            {
                ((csiAcqNet)component).posizionamentoBlocchiAncoraggio(Selezione.Equals(_ListofSelezione[1]));
                return true;
            }
            if (title.Equals("Calcola erogazioni automatiche")) 
            {
                ((csiAcqNet)component).calcolaErogazionePozzetti(Selezione.Equals(_ListofSelezione[1]));
                return true;
            }

            if (title.Equals("Posizionamento pozzetti")) 
            {
                // Asks for confirmation, naming the current selection. The placement runs through
                // CalculateProcess with the network's posizionamento_pozzetti method and parameter
                // 0.
                if (csiActionCommand.ShowQueryYesNo(component, this, string.Format("Inserire automaticamente i pozzetti in: {0}?", Selezione)))
                {
                    csiActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti", ((csiAcqNet)component).posizionamento_pozzetti, 0);
                }
                // Returns true even when the user declines, so the base class does not handle the
                // command.
                return true;
            }
            if (title.Equals("Aggiorna"))
            {
                // update first stores fresh statistics, then refresh shows them. Reversing the two
                // would display the old values.
                update();
                refresh();
                return true;
            }
            // Titles not matched above, such as "Esplora dati" and "Configurazioni", are passed to
            // the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
		public void update()
		{
            // The statistics array is read by fixed positions 0 to 18, so its order must match
            // calcStatisticheRete exactly. A shorter array throws IndexOutOfRangeException.
            double[] list = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
            setVar("Lunghezza", Math.Round(list[0],2));
            setVar("Qe", list[1]);
            setVar("Pmin", list[2]);
            setVar("Pmax", list[3]);
            // Counts arrive as doubles and are truncated by the int cast. For example, 12.0
            // becomes 12 and 12.9 would become 12.
            setVarI("NumPozzetti", (int)list[4]);
            setVarI("NumPozzettiPresa", (int)list[5]);
            setVarI("NumPozzettiAlimentazione", (int)list[6]);
            setVarI("NumPozzettiErogazione", (int)list[7]);
            setVarI("NumCondotte", (int)list[8]);
            setVarI("NumApparecchiature", (int)list[9]);
            setVarI("NumPompe", (int)list[10]);
            setVarI("NumBlocchiAncoraggio", (int)list[11]);
            setVarI("NumPezziSpeciali", (int)list[12]);
            setVarI("NumCondotteEroganti", (int)list[13]);
            setVar("VolCond", list[14]);
            setVar("DHmin", list[15]);
            setVar("DHmax", list[16]);
            setVar("Vmin", list[17]);
            setVar("Vmax", list[18]);
        }
    }
    // Class che rappresenta il profilo di consumo
    public class csiProfiloConsumoIdrico : csiObject
    {
        protected PatternCollection _pattern = null;
        public csiProfiloConsumoIdrico(csiComponent component): base(component, 0)
        {
        }
        public csiProfiloConsumoIdrico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiProfiloConsumoIdrico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            // The default profile has 24 multipliers of 1, one per hour, written as a bracketed,
            // semicolon-separated string.
            if (ProfiloOrario.Equals("")) ProfiloOrario = "[1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1]";
            // A stored allowance of 0 becomes 300 on every init, matching setDefault.
            if (Dotazione == 0) Dotazione = 300;
        }
        public override void setDefault()
        {
            base.setDefault();
            // Both weekend multipliers default to 1, so getKp then gives the same value on
            // weekends as on weekdays.
            ProfiloSabato = 1;
            ProfiloDomenica = 1;
            Dotazione = 300;
        }
        public override string objectName()
        {
            return "ProfiloConsumoIdrico";
        }
        public override int csiType() { return (int)enObject.otProfiloConsumoIdrico; }

        public override csiCheck getCheck(checkMode mode)
        {
            // An empty name makes the check fail with its message. Any non-empty name passes.
            if (Nome.Equals(""))
                return csiCheck.getFalse("Il nome non può essere vuoto");
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return (int)enIcon.iconProfiloConsumi;
        }

        [Category("A) Generale")]
        [Description("Nome")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return (getVarS("Nome")); }
            // The value is stored only if checkPrimaryKey accepts it. Otherwise showPrimaryKey is
            // called and the old name stays.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [Category("A) Generale")]
        [Description("Descrizione")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return (getVarS("Descrizione")); }
            set { setVar("Descrizione", value); }
        }
        [Category("A) Generale")]
        [Description("Dotazione in l/ab/persona del profilo di consumo")]
        public int Dotazione
        {
            get { return (getVarI("Dotazione")); }
            set { setVarRange("Dotazione", value); }
        }
        [Category("A) Generale")]
        [DisplayName("Profilo orario")]
        [Description("Moltiplicatori orari tra 0 e 1")]
        [Editor(typeof(edsPatternEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ProfiloOrario
        {
            get { return (getVarS("ProfiloOrario")); }
            set { setVar("ProfiloOrario", value); }
        }
        [Category("A) Generale")]
        [DisplayName("Profilo del sabato")]
        [Description("Coeff.moltiplicatore del sabato")]
        public int ProfiloSabato
        {
            // Declared as int, so the Saturday multiplier can only be a whole number.
            // ProfiloDomenica below is declared the same way.
            get { return (getVarI("ProfiloSabato")); }
            set { setVarRange("ProfiloSabato", value); }
        }
        [Category("A) Generale")]
        [DisplayName("Profilo della domenica")]
        [Description("Coeff.moltiplicatore della domenica")]
        public int ProfiloDomenica
        {
            get { return (getVarI("ProfiloDomenica")); }
            set { setVarRange("ProfiloDomenica", value); }
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The source must be a csiProfiloConsumoIdrico. The "as" cast gives null for any other
            // type, and the next line would then throw.
            base.copyFrom(csiObj);
            csiProfiloConsumoIdrico profilo = csiObj as csiProfiloConsumoIdrico;
            // The copy gets a fresh name from getNextName rather than the source name. With a
            // named source, "<name>_" is passed as the base; an empty source name passes an empty
            // base.
            if (profilo.Nome.Equals(""))
                Nome = component.getNextName((int)enObject.otProfiloConsumoIdrico, "");
            else
                Nome = component.getNextName((int)enObject.otProfiloConsumoIdrico, profilo.Nome + "_");
            Descrizione = profilo.Descrizione;
            Dotazione = profilo.Dotazione;
            ProfiloOrario = profilo.ProfiloOrario;
            ProfiloSabato = profilo.ProfiloSabato;
            ProfiloDomenica = profilo.ProfiloDomenica;
        }
        /// <summary>
        /// Looks up a fixed 24-entry table by the hour of dt, which is always 0 to 23, so the index
        /// is always in range. The result is then multiplied by the weekend coefficient on Saturday
        /// or Sunday. Example: Saturday at 08:30 gives ori[8] = 1.2, times ProfiloSabato 2 = 2.4. A
        /// weekday at 08:30 gives 1.2.
        /// </summary>
        public double getKp(DateTime dt)
        {
            double kp = 1;
            double[] ori = new double[] { .1,.1, .1, .2, .3, .3, .4, .9, 1.2, 1.3, 1.1, 1, .8, 1.2, 1.2, .6, .3, .3, .4, .9, 1.2, .8, .3, .2 };
            kp = ori[dt.Hour];
            if (dt.DayOfWeek == DayOfWeek.Saturday) kp *= ProfiloSabato;
            else if (dt.DayOfWeek == DayOfWeek.Sunday) kp *= ProfiloDomenica;
            return (kp);
        }
    }
    public class csiBuildMod : csiComponent
    {
        /// <summary>
        /// Passes an empty string as the base constructor's second argument.
        /// </summary>
        public csiBuildMod(string path):base(path, "")
        {
        }
        public override void registerObjects()
        {
            // The base objects are registered first. Each non-null sub-component is then bound to
            // this component before it registers its own objects. createDataSet runs last, so the
            // data set covers every registered type.
            base.registerObjects();
            foreach (ISubComponent cmp in subComponents)
            {
                if (!object.Equals(cmp, null))
                {
                    cmp.setComponent(this);
                    cmp.registerObjects();
                }
            }
            createDataSet();
        }
        public override csiObject getObject(int ot_type, int index)
        {
            // Forwards with bInit set to true, so objects obtained this way are initialised.
            return (getObject(ot_type, index, true));
        }


        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            // The switch has only the default branch. Every object obtained gets createDataRow,
            // but only when the base returns one.
            switch ((enObject)ot_type)
            {
                default:
                    obj = base.getObject(ot_type, index,bInit);
                    if (!object.Equals(obj, null)) obj.createDataRow();
                    break;
            }
            return (obj);
        }
        public override string getVersion()
        {
            return ("1.0.1");
        }
        public override string getInfo()
        {
            return ("Costruzione");
        }
        public override int getCodeApp()
        {
            return (int)enApplications.appBuildings;
        }
        public override string getDriverName()
        {
            return ("BuildMod");
        }
        public override int getRootImage()
        {
            return ((int)enIcon.iconBuildMod);
        }
        public override bool IsComputoStandard()
        {
            return (true);
        }
        public override void makeStandardComputo()
        {
            // The standard estimate is built only when the model extension contains "elektrico".
            // Otherwise this does nothing.
            if (getModelExt().Contains("elektrico"))
                makeStandardComputoElektrico();
        }
        /// <summary>
        /// Creates price-list and estimate categories. It then adds a price item for each used
        /// typology from every "Fognatura" model and from this component itself, and finally adds
        /// estimate criteria only if any price items exist.
        /// </summary>
        public void makeStandardComputoElektrico()
        {
            csiCategoriaElencoPrezzi.add(this, "Tubazioni");
            csiCategoriaElencoPrezzi.add(this, "Pozzetti");
            csiCategoriaElencoPrezzi.add(this, "Scavi");
            csiCategoriaComputo.add(this, "Condotte");
            csiCategoriaComputo.add(this, "Pozzetti");
            csiCategoriaComputo.add(this, "Scavi");
            csiObject[] oo = getObjects((int)enObject.otModel);
            if (oo != null)
            {
                foreach (csiObject obj in oo)
                {
                    csiModel model = obj as csiModel;
                    // Only models of type "Fognatura" that have a component are scanned. Typology
                    // usage is refreshed first, so Utilizzata reflects the current data.
                    if (model.Tipo == "Fognatura")
                    {
                        csiComponent cmp = (csiComponent)model.getComponent();
                        if (cmp != null)
                        {
                            cmp.UpdateUtilizzoTipologie();
                            csiObject[] oo1 = cmp.getObjects((int)enObject.otTipologia);
                            if (oo1 != null)
                            {
                                foreach (csiObject obj1 in oo1)
                                {
                                    csiTipologia tip = obj1 as csiTipologia;
                                    if (tip.Utilizzata)
                                    {
                                        csiVoceElencoPrezzi price = (csiVoceElencoPrezzi)getObject((int)enObject.otVoceElencoPrezzi, "Nome", tip.Nome);
                                        // A price item is created only when none with the
                                        // typology's name exists yet. This prevents duplicates
                                        // across models and across repeated runs.
                                        if (price == null)
                                        {
                                            string cat = "";
                                            // "CollettoreScarico" maps to "Tubazioni" and
                                            // "PozzettoFogna" maps to "Pozzetti". Typologies of
                                            // any other element get no category and are skipped.
                                            if (tip.Elemento.Equals("CollettoreScarico"))
                                                cat = "Tubazioni";
                                            else if (tip.Elemento.Equals("PozzettoFogna"))
                                                cat = "Pozzetti";
                                            if (!cat.Equals(""))
                                                csiVoceElencoPrezzi.add(this, tip.Nome, cat, tip.Descrizione, tip.Udm, tip.Costo);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // Repeats the same scan for this component's own typologies, after refreshing their
            // usage.
            UpdateUtilizzoTipologie();
            oo = getObjects((int)enObject.otTipologia);
            if (oo != null)
            {
                foreach (csiObject obj1 in oo)
                {
                    csiTipologia tip = obj1 as csiTipologia;
                    if (tip.Utilizzata)
                    {
                        csiVoceElencoPrezzi price = (csiVoceElencoPrezzi)getObject((int)enObject.otVoceElencoPrezzi, "Nome", tip.Nome);
                        if (price == null)
                        {
                            string cat = "";
                            if (tip.Elemento.Equals("CollettoreScarico"))
                                cat = "Tubazioni";
                            else if (tip.Elemento.Equals("PozzettoFogna"))
                                cat = "Pozzetti";
                            if (!cat.Equals(""))
                                csiVoceElencoPrezzi.add(this, tip.Nome, cat, tip.Descrizione, tip.Udm, tip.Costo);
                        }

                    }
                }
                // The excavation item "S1" is added at price 20 per mc only when there are tratto
                // objects. It sits inside the typology block, so it is skipped when there are no
                // typology objects at all.
                if (getDataCount((int)enObject.otTratto) > 0) csiVoceElencoPrezzi.add(this, "S1", "Scavi", "Scavo a sezione obbligata", "mc", 20);
            }
            // Criteria link each element to its price: pipes by length, chambers by count "1", and
            // profile segments to item S1 by excavated volume. Without any price items the user
            // gets a message instead.
            if (getDataCount((int)enObject.otVoceElencoPrezzi) > 0)
            {
                csiCriterioComputo.add(this, "CollettoreScarico", "", "", "Lunghezza", "Condotte");
                csiCriterioComputo.add(this, "PozzettoFogna", "", "", "1", "Pozzetti");
                csiCriterioComputo.add(this, "TrattoProfilo", "S1", "", "Vscavo", "Scavi");
            }
            else
            {
                csiActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
            }
        }
    }
    public class csiPianta : csiElement
    {
        public csiPianta(csiComponent component) : base(component)
        {
        }
        public csiPianta(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiPianta(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies its values from the object that component.getObject returns for this type. It
            // then takes the next free name, so the new plan does not keep the copied name.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return ("Pianta");
        }
        public override int csiType() { return (int)enObject.otPianta; }

        public override int getIcon(int mode)
        {
            return ((int)enIcon.iconPianta);
        }

    }
}
