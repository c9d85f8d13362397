/*
 * Models part of a water-supply design tool on a shared object framework, in four types. The
 * network project object gathers design inputs, derives mean and peak flow, shows network
 * statistics from its component, and runs placement and refresh commands. A consumption-profile
 * object gives an hourly demand coefficient with weekend multipliers. A component subclass builds
 * a standard price list and bill of quantities from the typologies in use, and a plan element
 * starts as a copy of an existing object of its type. Every property value is stored in the
 * framework's variable store through getVar and setVar calls.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Project object for the whole network. The getCommands list is matched by title in
    /// ExecuteAction, init fills the shared selection list and then calls update, and update copies
    /// statistics from the component into the variable store, where the read-only properties below
    /// read them.
    /// </summary>
    public class zenlelixProgettoReteAcquedotto : zenlelixObject
    {
        /// <summary>
        /// These constants match the category strings used in the property attributes below, so
        /// properties group under the same headings.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catBlocchi = "B) Blocchi";
        public const string catPozzetti = "P) Pozzetti";
        /// <summary>
        /// Typed view of the base component. The explicit cast in each constructor throws
        /// InvalidCastException if the component is not a zenlelixAcqNet.
        /// </summary>
        private zenlelixAcqNet _component;

        /// <summary>
        /// This overload fixes the index at 0 and never calls init, so PassoPozzetti, the selection
        /// list and the statistics are not set up until init is called.
        /// </summary>
        public zenlelixProgettoReteAcquedotto(zenlelixComponent component) : base(component, 0)
        {
            _component = (zenlelixAcqNet) component;
        }

        public zenlelixProgettoReteAcquedotto(zenlelixComponent component, int index) : base(component, index)
        {
            _component = (zenlelixAcqNet) component;
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without running init, for example before loading
        /// stored values.
        /// </summary>
        public zenlelixProgettoReteAcquedotto(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            _component = (zenlelixAcqNet) component;
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Any variable whose name contains "Abitanti" gets the inhabitant count the territory
        /// reports at its first stored coordinate. Any other name returns the passed value
        /// unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Abitanti"))
            {
                return ((zenlelixTerritorio) component.getTerritorio()).getNumAbitanti(component.getTerritorio().loadCoords(0));
            }
            return value;
        }

        /// <summary>
        /// The action number is turned back into a command title through the same dictionary
        /// getCommands builds, so the strings compared here must match those titles. Any title not
        /// handled here, such as "Esplora dati" or "Configurazioni", goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string commandKey = component.getCommandKey(getCommands(), action);
            if (commandKey.Equals("Posizionamento blocchi"))
            {
                // The flag is true only when Selezione is "Esplora dati", which is index 1 in both
                // the default list and the list init builds. "Tutta la rete" and every "profilo
                // ..." entry give false.
                _component.posizionamentoBlocchiAncoraggio(Selezione.Equals(_ListofSelezione[1]));
                return true;
            }
            if (commandKey.Equals("Calcola erogazioni automatiche"))
            {
                _component.calcolaErogazionePozzetti(Selezione.Equals(_ListofSelezione[1]));
                return true;
            }
            if (commandKey.Equals("Posizionamento pozzetti"))
            {
                // If the user answers no, nothing runs, but true is still returned so the base
                // class does not also handle the command.
                if (zenlelixActionCommand.ShowQueryYesNo(component, this,
                    "Inserire automaticamente i pozzetti in: " + Selezione + "?"))
                {
                    // The placement routine runs through the framework's process runner as a
                    // delegate on the typed component, with 0 as its extra argument.
                    zenlelixActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti",
                        new executeProcess2DelegateI(_component.posizionamento_pozzetti), 0);
                }
                return true;
            }
            if (commandKey.Equals("Aggiorna"))
            {
                // Statistics are recomputed before refresh so the refreshed view shows the new
                // values.
                update();
                refresh();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Only TipologiaPozzetto is handled. A list editor opens on typology objects (type 0xd0)
        /// filtered to Elemento 'PozzettoAcquedotto'. The file's tipotipologie setting picks the
        /// source: "misto" uses the base typologies together with the archive, "condiviso" uses the
        /// shared typology component when there is one, and any other value lists the component's
        /// own typologies.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("TipologiaPozzetto"))
            {
                if (getDefaultClass("Tipologia") != null)
                {
                    getDefaultClass("Tipologia").ToString();
                }
                string filter = "Elemento='PozzettoAcquedotto'";
                zenlelixTipologia tipologia = null;
                if (component.getFileInfo().tipotipologie.Equals("misto"))
                {
                    tipologia = (zenlelixTipologia) zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"),this, "Seleziona", 0xd0, filter, true, component.getCmpArchivio("tipologie"), false);
                }
                else if (component.getFileInfo().tipotipologie.Equals("condiviso") && (component.cmpTipologie != null))
                {
                    tipologia = (zenlelixTipologia) zenlelixActionCommand.SelectByListEditor(component.cmpTipologie,this, "Seleziona", 0xd0, filter, true);
                }
                else
                {
                    tipologia = (zenlelixTipologia) zenlelixActionCommand.SelectByListEditor(component,this, "Seleziona", 0xd0, filter, true);
                }
                // A null selection or a typology with an empty Nome leaves the current value in
                // place.
                if ((tipologia != null) && !tipologia.Nome.Equals(""))
                {
                    return tipologia.getVarS("Nome");
                }
                return value;
            }
            return value;
        }

        /// <summary>
        /// Builds a new dictionary keyed by title on every call. Adding a duplicate title would
        /// throw ArgumentException. Several command numbers are computed as Count+1, so the order
        /// of insertion sets them.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dictionary = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand command = new zenlelixActionCommand(component, this);
            // The dictionary is empty here, so "Aggiorna" gets command number 1.
            command.cmd = dictionary.Count + 1;
            command.bSend2obj = true;
            command.ot_type = zenlelixType();
            command.title = "Aggiorna";
            command.icon = 1087;
            command.bDataEditView = true;
            dictionary.Add(command.title, command);

            command = new zenlelixActionCommand(component, this);
            // Fixed command number, with no bSend2obj flag, unlike the commands that this object
            // handles itself.
            command.cmd = 0x3e;
            command.ot_type = zenlelixType();
            command.title = "Esplora dati";
            command.icon = 320;
            command.bDataEditView = true;
            dictionary.Add(command.title, command);

            if (zenlelixTaskManager.isEI())
            {
                // Added only when isEI() is true, with its own object type 0x9c instead of this
                // object's type.
                command = new zenlelixActionCommand(component, this);
                command.cmd = 1;
                command.ot_type = 0x9c;
                command.icon = 0x108;
                command.title = "Configurazioni";
                command.bDataEditView = true;
                dictionary.Add(command.title, command);
            }

            // The number depends on what came before. With isEI() there are three entries, so this
            // gets 4 and "Posizionamento blocchi" gets 5. Without it, they get 3 and 4.
            command = new zenlelixActionCommand(component, this);
            command.cmd = dictionary.Count + 1;
            command.bSend2obj = true;
            command.bCADView = true;
            command.bDataEditView = true;
            command.icon = 0x1d1;
            command.title = "Posizionamento pozzetti";
            dictionary.Add(command.title, command);

            command = new zenlelixActionCommand(component, this);
            command.cmd = dictionary.Count + 1;
            command.bSend2obj = true;
            command.bCADView = true;
            command.bDataEditView = true;
            command.icon = 0x468;
            command.title = "Posizionamento blocchi";
            dictionary.Add(command.title, command);

            if (zenlelixTaskManager.isEI())
            {
                zenlelixTaskManager.app.getFlag("ACQ.7");
            }
            return dictionary;
        }

        public override int zenlelixType()
        {
            return 3171;
        }

        public override int getIcon(int mode)
        {
            return 1192;
        }

        /// <summary>
        /// Runs base.init, then sets defaults, rebuilds the selection choices and computes
        /// statistics. update comes last because it reads Selezione against the list just built.
        /// </summary>
        public override void init()
        {
            base.init();
            // A step of 0 counts as unset and becomes 25.
            if (PassoPozzetti == 0.0)
            {
                PassoPozzetti = 25.0;
            }
            List<string> list = new List<string>();
            // Each object of type 5026 whose name does not start with '_' becomes a selectable
            // "profilo <Nome>" entry.
            zenlelixObject[] oArray = component.getObjects(5026);
            if (oArray != null)
            {
                foreach (zenlelixObject o in oArray)
                {
                    // Every such object must have a non-empty Nome, because indexing [0] on an
                    // empty string throws IndexOutOfRangeException.
                    if (o.getVarS("Nome")[0] != '_')
                    {
                        list.Add("profilo " + o.getVarS("Nome"));
                    }
                }
            }
            // With profiles "Estate" and "_tmp", the list becomes ["Tutta la rete", "Esplora
            // dati", "profilo Estate"]. The two inserts at index 0 keep "Esplora dati" at index 1.
            // With no profiles, the static list keeps whatever it held before, and it is shared by
            // every instance.
            if (list.Count > 0)
            {
                list.Insert(0, "Esplora dati");
                list.Insert(0, "Tutta la rete");
                _ListofSelezione = list.ToArray();
            }
            // Overwrites a static list on another class with the configuration elements of the
            // first object of type 0x139c, cast to zenlelixAcquedotto. The cast throws if that
            // object has another type.
            zenlelixParametroConfigurazione._ListofTipoElemento = ((zenlelixAcquedotto) component.getObject(0x139c, 0)).getConfigurationElementsForModify();
            update();
        }

        /// <summary>
        /// Defaults for thrust-block design after the base defaults: friction coefficient 0.3,
        /// test-pressure coefficient 1.5 and sliding safety factor 3.0.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            f = 0.3;
            kPc = 1.5;
            etaSc = 3.0;
        }

        /// <summary>
        /// Copies the network statistics array into stored variables by position, so the array must
        /// have at least 19 entries in this order. Length is rounded to 2 decimals. Counts are
        /// truncated by the int cast, so 12.9 becomes 12.
        /// </summary>
        public void update()
        {
            double[] statistiche = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
            setVar("Lunghezza", Math.Round(statistiche[0], 2));
            setVar("Qe", statistiche[1]);
            setVar("Pmin", statistiche[2]);
            setVar("Pmax", statistiche[3]);
            setVarI("NumPozzetti", (int) statistiche[4]);
            setVarI("NumPozzettiPresa", (int) statistiche[5]);
            setVarI("NumPozzettiAlimentazione", (int) statistiche[6]);
            setVarI("NumPozzettiErogazione", (int) statistiche[7]);
            setVarI("NumCondotte", (int) statistiche[8]);
            setVarI("NumApparecchiature", (int) statistiche[9]);
            setVarI("NumPompe", (int) statistiche[10]);
            setVarI("NumBlocchiAncoraggio", (int) statistiche[11]);
            setVarI("NumPezziSpeciali", (int) statistiche[12]);
            setVarI("NumCondotteEroganti", (int) statistiche[13]);
            setVar("VolCond", statistiche[14]);
            setVar("DHmin", statistiche[15]);
            setVar("DHmax", statistiche[16]);
            setVar("Vmin", statistiche[17]);
            setVar("Vmax", statistiche[18]);
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string objectName()
        {
            return "ProgettoReteAcquedotto";
        }

        /// <summary>
        /// The first criterion, "Progressiva", is the default for PosizionePozzetti and the only
        /// one that shows PassoPozzetti. _ListofSelezione is static and is replaced by init when
        /// profiles exist.
        /// </summary>
        public static string[] _ListofCriterioPozzetti = new string[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };
        public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };

        /// <summary>
        /// The statistics properties are read-only and return what the last update() stored.
        /// </summary>
        [Json(true)]
        [Description("Lunghezza della rete")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Category("S) Statistiche")]
        public double Lunghezza
        {
            get
            {
                return getVarD("Lunghezza");
            }
        }


        [Category("S) Statistiche")]
        [Description("Portata erogata")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Q erogata")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        public double Qe
        {
            get
            {
                return getVarD("Qe");
            }
        }

        [Category("S) Statistiche")]
        [DisplayName("Pendenza minima")]
        [Description("Pendenza minima delle condotte [%]")]
        public double Pmin
        {
            get
            {
                return getVarD("Pmin");
            }
        }

        [Description("Pendenza massima delle condotte [%]")]
        [DisplayName("Pendenza massima")]
        [Category("S) Statistiche")]
        public double Pmax
        {
            get
            {
                return getVarD("Pmax");
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume condotte")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Volume delle condotte")]
        [Category("S) Statistiche")]
        public double VolCond
        {
            get
            {
                return getVarD("VolCond");
            }
        }

        [Category("S) Statistiche")]
        [Description("Perdita minima nelle condotte")]
        [DisplayName("Perdita minima")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        public double DHmin
        {
            get
            {
                return getVarD("DHmin");
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Perdita massima")]
        [Description("Perdita massima nelle condotte [%]")]
        [Category("S) Statistiche")]
        public double DHmax
        {
            get
            {
                return getVarD("DHmax");
            }
        }

        [Category("S) Statistiche")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Velocità minima nelle condotte")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Velocità minima")]
        public double Vmin
        {
            get
            {
                return getVarD("Vmin");
            }
        }

        [Description("Velocità massima nelle condotte [%]")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Velocità massima")]
        [Category("S) Statistiche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmax
        {
            get
            {
                return getVarD("Vmax");
            }
        }

        /// <summary>
        /// Unlike the counts filled by update, these getters read the live count from the component
        /// (type 151 here) on every read, store it with setVarI and return that call's result. The
        /// value update stored is replaced on the next read.
        /// </summary>
        [Json(true)]
        [DisplayName("Apparecchiature")]
        [Category("E) Elementi")]
        [Description("Numero di apparecchiature")]
        public int NumApparecchiature
        {
            get
            {
                return setVarI("NumApparecchiature", component.getDataCount(151));
            }
        }

        /// <summary>
        /// Live count of type 148 objects, stored on each read.
        /// </summary>
        [Json(true)]
        [DisplayName("Pozzetti di pompe")]
        [Description("Numero di pompe")]
        [Category("E) Elementi")]
        public int NumPompe
        {
            get
            {
                return setVarI("NumPompe", component.getDataCount(148));
            }
        }

        /// <summary>
        /// Live count of type 152 objects, stored on each read.
        /// </summary>
        [DisplayName("Blocchi di ancoraggio")]
        [Description("Numero di blocchi di ancoraggio")]
        [Json(true)]
        [Category("E) Elementi")]
        public int NumBlocchiAncoraggio
        {
            get
            {
                return setVarI("NumBlocchiAncoraggio", component.getDataCount(152));
            }
        }

        /// <summary>
        /// Live count of type 153 objects, stored on each read.
        /// </summary>
        [Category("E) Elementi")]
        [Json(true)]
        [DisplayName("Pezzi speciali")]
        [Description("Numero di pezzi speciali")]
        public int NumPezziSpeciali
        {
            get
            {
                return setVarI("NumPezziSpeciali", component.getDataCount(153));
            }
        }

        /// <summary>
        /// Returns the stored value from update(), not a live count.
        /// </summary>
        [Category("E) Elementi")]
        [Json(true)]
        [DisplayName("Condotte")]
        [Description("Numero di condotte")]
        public int NumCondotte
        {
            get
            {
                return getVarI("NumCondotte");
            }
        }

        [Json(true)]
        [Description("Numero di condotte con erogazione lungo il percorso")]
        [DisplayName("Condotte con erogazione")]
        [Category("E) Elementi")]
        public int NumCondotteEroganti
        {
            get
            {
                return getVarI("NumCondotteEroganti");
            }
        }

        [Description("Numero di pozzetti")]
        [Category("E) Elementi")]
        [DisplayName("Pozzetti totali")]
        [Json(true)]
        public int NumPozzetti
        {
            get
            {
                return getVarI("NumPozzetti");
            }
        }

        [Description("Numero di pozzetti di presa")]
        [DisplayName("Pozzetti di presa")]
        [Json(true)]
        [Category("E) Elementi")]
        public int NumPozzettiPresa
        {
            get
            {
                return getVarI("NumPozzettiPresa");
            }
        }

        [Description("Numero di pozzetti di erogazione")]
        [Json(true)]
        [DisplayName("Pozzetti di erogazione")]
        [Category("E) Elementi")]
        public int NumPozzettiErogazione
        {
            get
            {
                return getVarI("NumPozzettiErogazione");
            }
        }

        [Category("E) Elementi")]
        [DisplayName("Pozzetti di alimentazione")]
        [Description("Numero di pozzetti di alimentazione")]
        [Json(true)]
        public int NumPozzettiAlimentazione
        {
            get
            {
                return getVarI("NumPozzettiAlimentazione");
            }
        }

        /// <summary>
        /// The calc editor can fill this from calc(), which returns the territory's inhabitant
        /// count for this name.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Numero di abitanti equivalenti in fase di progetto")]
        [Category("A) Generale")]
        public int Abitanti
        {
            get
            {
                return getVarI("Abitanti");
            }
            set
            {
                setVarRange("Abitanti", value);
            }
        }

        [Category("A) Generale")]
        [Description("Dotazione di progetto l/(ab x g)")]
        public double Dotazione
        {
            get
            {
                return getVarD("Dotazione");
            }
            set
            {
                setVarRange("Dotazione", value);
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("A) Generale")]
        [DisplayName("Portata media")]
        [Description("Portata media di progetto")]
        public double Qmedia
        {
            // Dotazione in litres per inhabitant per day, times inhabitants, divided by 86400
            // seconds per day, gives litres per second. For example, 250 × 4000 / 86400 ≈ 11.57
            // l/s. The result is also stored each time it is read.
            get
            {
                return setVarD("Qmedia", (Dotazione * ((double) Abitanti)) / 86400.0);
            }
        }

        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta")]
        [Category("A) Generale")]
        public double Kp
        {
            get
            {
                return getVarD("Kp");
            }
            set
            {
                setVarRange("Kp", value);
            }
        }

        [Description("Portata di punta")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Portata di punta")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        public double Qpunta
        {
            get
            {
                // Peak flow is mean flow times the peak coefficient. For example, 11.57 × 2.5 ≈
                // 28.94 l/s, stored on each read.
                return setVarD("Qpunta", this.Qmedia * this.Kp);
            }
        }

        /// <summary>
        /// Thrusts below this value are not considered for anchor blocks.
        /// </summary>
        [DisplayName("Spinta minima")]
        [Category("B) Blocchi")]
        [Description("Spinta minima al di sotto della quale non si considerano i blocchi")]
        public double Rmin
        {
            get
            {
                return getVarD("Rmin");
            }
            set
            {
                setVarRange("Rmin", value);
            }
        }

        [DisplayName("Coefficiente di collaudo")]
        [Category("B) Blocchi")]
        [Description("Coefficiente moltiplicativo per il calcolo della pressione di collaudo")]
        public double kPc
        {
            get
            {
                return getVarD("kPc");
            }
            set
            {
                setVarRange("kPc", value);
            }
        }

        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category("B) Blocchi")]
        [DisplayName("Coefficiente di sicurezza")]
        public double etaSc
        {
            get
            {
                return getVarD("etaSc");
            }
            set
            {
                setVarRange("etaSc", value);
            }
        }

        [Description("coefficiente di attrito cls/terreno")]
        [DisplayName("Coefficiente di attrito")]
        [Category("B) Blocchi")]
        public double f
        {
            get
            {
                return getVarD("f");
            }
            set
            {
                setVarRange("f", value);
            }
        }

        [DisplayName("Deviazione angolare")]
        [Category("B) Blocchi")]
        [Description("Deviazione angolare minima [°]")]
        public double DevAngolareMin
        {
            get
            {
                return getVarD("DevAngolareMin");
            }
            set
            {
                setVarRange("DevAngolareMin", value);
            }
        }

        /// <summary>
        /// Saved with setVar, not setVarRange like the other inputs. init replaces a value of 0
        /// with 25.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Passo")]
        [Category("P) Pozzetti")]
        [Description("Passo dei pozzetti")]
        public double PassoPozzetti
        {
            get
            {
                return getVarD("PassoPozzetti");
            }
            set
            {
                setVar("PassoPozzetti", value);
            }
        }

        /// <summary>
        /// The step is hidden for every placement criterion except "Progressiva", because the other
        /// criteria place manholes at vertices.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            if (!PosizionePozzetti.Equals("Progressiva"))
            {
                list.Add("PassoPozzetti");
            }
            return list.ToArray();
        }

        [Refresh(true, false, false)]
        [Category("P) Pozzetti")]
        [DisplayName("Posizione")]
        [Description("Definisce il criterio di posizionamento dei pozzetti")]
        [TypeConverter(typeof(objStringConverter))]
        public string PosizionePozzetti
        {
            get
            {
                // getCheckString receives "Progressiva" as the fallback value.
                return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]);
            }
            set
            {
                setVar("PosizionePozzetti", value);
            }
        }

        /// <summary>
        /// The find editor calls find() above, which returns the Nome of the chosen typology.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Category("P) Pozzetti")]
        [Description("Tipologia di pozzetto")]
        public string TipologiaPozzetto
        {
            get
            {
                return getVarS("TipologiaPozzetto");
            }
            set
            {
                setVar("TipologiaPozzetto", value);
            }
        }

        [Category("A) Generale")]
        [Description("Seleziona tutta la rete o una parte di essa")]
        [TypeConverter(typeof(objStringConverter))]
        public string Selezione
        {
            get
            {
                // getCheckString receives "Tutta la rete" as the fallback value. update and the
                // placement commands only check whether this equals entry 1.
                return getCheckString("Selezione", _ListofSelezione[0]);
            }
            set
            {
                setVar("Selezione", value);
            }
        }

        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("B) Blocchi")]
        [Description("Altezza piezometrica massima (idrostatica)")]
        [DisplayName("Hmax")]
        public double Hmax
        {
            get
            {
                return getVarD("Hmax");
            }
            set
            {
                setVarRange("Hmax", value);
            }
        }

        /// <summary>
        /// Exclusive standard values limit the property grid to a drop-down of the listed strings.
        /// The list is chosen by property name, and any other property gets null. The static arrays
        /// are read on each call, so the drop-down shows the list from the latest init.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Selezione"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofSelezione);
                }
                if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofCriterioPozzetti);
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Water-consumption profile, identified by a unique Nome, with a daily allowance and weekend
    /// multipliers applied to an hourly coefficient.
    /// </summary>
    public class zenlelixProfiloConsumoIdrico : zenlelixObject
    {
        protected PatternCollection _pattern;

        public zenlelixProfiloConsumoIdrico(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixProfiloConsumoIdrico(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixProfiloConsumoIdrico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override int zenlelixType()
        {
            return 5074;
        }

        /// <summary>
        /// Validation fails only when the name is empty.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (Nome.Equals(""))
            {
                return zenlelixCheck.getFalse("Il nome non può essere vuoto");
            }
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// The hour (0–23) indexes a fixed 24-value coefficient table, so the index is always in
        /// range. The value is then multiplied by ProfiloSabato on Saturday or ProfiloDomenica on
        /// Sunday. Weekdays are not scaled. For example, Saturday at 08:30 gives 1.2 ×
        /// ProfiloSabato, which is 1.2 with the default multiplier of 1.
        /// </summary>
        public double getKp(DateTime dt)
        {
            double num = 1.0;
            num = new double[] { 0.1, 0.1, 0.1, 0.2, 0.3, 0.3, 0.4, 0.9, 1.2, 1.3, 1.1, 1.0, 0.8, 1.2, 1.2, 0.6, 0.3, 0.3, 0.4, 0.9, 1.2, 0.8, 0.3, 0.2 }[dt.Hour];
            if (dt.DayOfWeek == DayOfWeek.Saturday)
            {
                num *= ProfiloSabato;
            }
            else if (dt.DayOfWeek == DayOfWeek.Sunday)
            {
                num *= ProfiloDomenica;
            }
            return num;
        }

        /// <summary>
        /// The source must be a zenlelixProfiloConsumoIdrico. The as-cast gives null for any other
        /// type, and reading Nome then throws. The copy gets a new unique name from getNextName,
        /// using the source name plus "_" as the prefix, or an empty prefix when the source has no
        /// name.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixProfiloConsumoIdrico idrico = zenlelixObj as zenlelixProfiloConsumoIdrico;
            if (idrico.Nome.Equals(""))
            {
                Nome = component.getNextName(zenlelixType(), "");
            }
            else
            {
                Nome = component.getNextName(zenlelixType(), idrico.Nome + "_");
            }
            Descrizione = idrico.Descrizione;
            Dotazione = idrico.Dotazione;
            ProfiloOrario = idrico.ProfiloOrario;
            ProfiloSabato = idrico.ProfiloSabato;
            ProfiloDomenica = idrico.ProfiloDomenica;
        }

        public override int getIcon(int mode)
        {
            return 1142;
        }

        /// <summary>
        /// An empty hourly profile becomes 24 ones, separated by semicolons inside brackets. A
        /// Dotazione of 0 counts as unset and becomes 300.
        /// </summary>
        public override void init()
        {
            base.init();
            if (ProfiloOrario.Equals(""))
            {
                ProfiloOrario = "[1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1]";
            }
            if (Dotazione == 0)
            {
                Dotazione = 300;
            }
        }

        public override string objectName()
        {
            return "ProfiloConsumoIdrico";
        }

        /// <summary>
        /// Weekend multipliers of 1 leave Saturday and Sunday coefficients equal to weekdays.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            ProfiloSabato = 1;
            ProfiloDomenica = 1;
            Dotazione = 300;
        }
        [Position(1, 1, 1)]
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            // The value is stored only if checkPrimaryKey accepts it. Otherwise showPrimaryKey is
            // called and the old name stays.
            set
            {
                if (checkPrimaryKey("Nome", value))
                {
                    setVar("Nome", value);
                }
                else
                {
                    showPrimaryKey("Nome");
                }
            }
        }

        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [Category("A) Generale")]
        [Description("Descrizione")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Stored as an int here, unlike the project's double Dotazione.
        /// </summary>
        [Category("A) Generale")]
        [Description("Dotazione in l/ab/persona del profilo di consumo")]
        public int Dotazione
        {
            get
            {
                return getVarI("Dotazione");
            }
            set
            {
                setVarRange("Dotazione", value);
            }
        }

        [DisplayName("Profilo orario")]
        [Category("A) Generale")]
        [Description("Moltiplicatori orari tra 0 e 1")]
        [Editor(typeof(edsPatternEditor), typeof(UITypeEditor))]
        public string ProfiloOrario
        {
            get
            {
                return getVarS("ProfiloOrario");
            }
            set
            {
                setVar("ProfiloOrario", value);
            }
        }

        /// <summary>
        /// The int type means weekend multipliers can only be whole numbers.
        /// </summary>
        [DisplayName("Profilo del sabato")]
        [Description("Coeff.moltiplicatore del sabato")]
        [Category("A) Generale")]
        public int ProfiloSabato
        {
            get
            {
                return getVarI("ProfiloSabato");
            }
            set
            {
                setVarRange("ProfiloSabato", value);
            }
        }

        [DisplayName("Profilo della domenica")]
        [Description("Coeff.moltiplicatore della domenica")]
        [Category("A) Generale")]
        public int ProfiloDomenica
        {
            get
            {
                return getVarI("ProfiloDomenica");
            }
            set
            {
                setVarRange("ProfiloDomenica", value);
            }
        }
    }

    /// <summary>
    /// Component whose standard bill of quantities is built from typologies used in its own data
    /// and in linked "Fognatura" models.
    /// </summary>
    public class zenlelixBuildMod : zenlelixComponent
    {
        public zenlelixBuildMod(string path) : base(path, "")
        {
        }

        /// <summary>
        /// Creates the price-list chapters and bill categories, then adds one price item per used
        /// pipe or manhole typology, first from each linked "Fognatura" model and then from this
        /// component. After that it adds an excavation item and three quantity criteria.
        /// </summary>
        public void makeStandardComputoElektrico()
        {
            zenlelixCategoriaElencoPrezzi.add(this, "Tubazioni");
            zenlelixCategoriaElencoPrezzi.add(this, "Pozzetti");
            zenlelixCategoriaElencoPrezzi.add(this, "Scavi");
            zenlelixCategoriaComputo.add(this, "Condotte");
            zenlelixCategoriaComputo.add(this, "Pozzetti");
            zenlelixCategoriaComputo.add(this, "Scavi");

            zenlelixObject[] oArray = getObjects(0x95);
            if (oArray != null)
            {
                // The foreach casts every type-0x95 object to zenlelixModel and throws
                // InvalidCastException for any other type.
                foreach (zenlelixModel model in oArray)
                {
                    if (model.Tipo == "Fognatura")
                    {
                        zenlelixComponent component = model.getComponent();
                        if (component != null)
                        {
                            // Usage flags are refreshed first so Utilizzata reflects the model's
                            // current data.
                            component.UpdateUtilizzoTipologie();
                            zenlelixObject[] objArray2 = component.getObjects(0xd0);
                            if (objArray2 != null)
                            {
                                foreach (zenlelixObject obj2 in objArray2)
                                {
                                    zenlelixTipologia tipologia = obj2 as zenlelixTipologia;
                                    // An item is added only if no type-0x65 object already has
                                    // this Nome. So a typology used in both a model and this
                                    // component is priced once, with the values from its first
                                    // occurrence.
                                    if (tipologia.Utilizzata && (getObject(0x65, "Nome", tipologia.Nome) == null))
                                    {
                                        // CollettoreScarico goes under "Tubazioni" and
                                        // PozzettoFogna under "Pozzetti". Any other Elemento
                                        // leaves the chapter empty and is skipped.
                                        string capitolo = "";
                                        if (tipologia.Elemento.Equals("CollettoreScarico"))
                                        {
                                            capitolo = "Tubazioni";
                                        }
                                        else if (tipologia.Elemento.Equals("PozzettoFogna"))
                                        {
                                            capitolo = "Pozzetti";
                                        }
                                        if (!capitolo.Equals(""))
                                        {
                                            zenlelixVoceElencoPrezzi.add(this, tipologia.Nome, capitolo, tipologia.Descrizione, tipologia.Udm, tipologia.Costo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            UpdateUtilizzoTipologie();
            zenlelixObject[] oArray2 = getObjects(0xd0);
            if (oArray2 != null)
            {
                foreach (zenlelixObject obj3 in oArray2)
                {
                    zenlelixTipologia tipologia2 = obj3 as zenlelixTipologia;
                    if (tipologia2.Utilizzata && (getObject(0x65, "Nome", tipologia2.Nome) == null))
                    {
                        string str2 = "";
                        if (tipologia2.Elemento.Equals("CollettoreScarico"))
                        {
                            str2 = "Tubazioni";
                        }
                        else if (tipologia2.Elemento.Equals("PozzettoFogna"))
                        {
                            str2 = "Pozzetti";
                        }
                        if (!str2.Equals(""))
                        {
                            zenlelixVoceElencoPrezzi.add(this, tipologia2.Nome, str2, tipologia2.Descrizione, tipologia2.Udm, tipologia2.Costo);
                        }
                    }
                }
                // The excavation item "S1" at 20.0 per cubic metre is added only when this
                // component has typologies and any type-0x1e3 objects exist.
                if (getDataCount(0x1e3) > 0)
                {
                    zenlelixVoceElencoPrezzi.add(this, "S1", "Scavi", "Scavo a sezione obbligata", "mc", 20.0);
                }
            }
            // The criteria are created only when at least one price item exists. They link pipes
            // to length, manholes to a count of 1, and profile segments to excavation volume
            // priced with "S1". Otherwise the user is told that no typologies are in use yet.
            if (getDataCount(0x65) > 0)
            {
                zenlelixCriterioComputo.add(this, "CollettoreScarico", "", "", "Lunghezza", "Condotte");
                zenlelixCriterioComputo.add(this, "PozzettoFogna", "", "", "1", "Pozzetti");
                zenlelixCriterioComputo.add(this, "TrattoProfilo", "S1", "", "Vscavo", "Scavi");
            }
            else
            {
                zenlelixActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
            }
        }

        /// <summary>
        /// Builds the standard bill of quantities only when the model extension contains
        /// "elektrico". Otherwise it does nothing.
        /// </summary>
        public override void makeStandardComputo()
        {
            if (getModelExt().Contains("elektrico"))
            {
                makeStandardComputoElektrico();
            }
        }

        public override bool IsComputoStandard()
        {
            return true;
        }

        public override zenlelixObject getObject(int ot_type, int index)
        {
            return getObject(ot_type, index, true);
        }

        /// <summary>
        /// Every non-null object returned here gets its data row created. The two-argument overload
        /// passes bInit true.
        /// </summary>
        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj2 = null;
            obj2 = base.getObject(ot_type, index, bInit);
            if (!object.Equals(obj2, null))
            {
                obj2.createDataRow();
            }
            return obj2;
        }

        public override string getDriverName()
        {
            return "BuildMod";
        }

        public override int getCodeApp()
        {
            return 0x5c;
        }

        public override int getRootImage()
        {
            return 0xc2;
        }

        public override string getInfo()
        {
            return "Costruzione";
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        /// <summary>
        /// Each non-null subcomponent is attached to this component and registers its own types.
        /// createDataSet runs last, after all of them have registered.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            foreach (ISubComponent component in subComponents)
            {
                if (!object.Equals(component, null))
                {
                    component.setComponent(this);
                    component.registerObjects();
                }
            }
            createDataSet();
        }
    }

    /// <summary>
    /// Plan element whose defaults are copied from an existing object of the same type.
    /// </summary>
    public class zenlelixPianta : zenlelixElement
    {
        public zenlelixPianta(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixPianta(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixPianta(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override int zenlelixType()
        {
            return 3178;
        }

        public override int getIcon(int mode)
        {
            return 1184;
        }

        public override string objectName()
        {
            return "Pianta";
        }

        /// <summary>
        /// Copies values from the component's object of this type, then replaces the copied name
        /// with a new one from getNextName.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }
    }
}
