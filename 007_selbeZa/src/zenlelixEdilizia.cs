/*
 * Defines the data objects of a building and consultancy module on top of the csiObject framework:
 * cost lines, two kinds of billable jobs (consultancy and construction), and the work items that
 * belong to a construction. Every property reads and writes a named variable through
 * getVarS/getVarD/setVar. Derived values such as Importo, Pagato and Saldo are computed and stored
 * again through setVarD or setVarI, either in recalc or each time the getter runs. Records point
 * at each other by numeric type codes and by matching Link or Link2 strings. Removing a work item
 * removes its cost lines, and removing a cost line removes the type-162 records tied to it. Static
 * fields (csiActivityCost._linkActivity, csiActivity._linkProcess, csiCronoprogramma.ot_type) pass
 * context to the next object or view, so they must be set before that object is created or
 * component.switchCommand runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    #region csiActivityCost

    /// <summary>
    /// Cost line of type 396. It holds a fixed cost, a labour part (hours × resources × rate) and a
    /// materials part (quantity × price), and recalc adds them into Importo. Link ties the line to
    /// its parent, and onRemoving deletes type-162 records whose Link2 equals this line's link
    /// name.
    /// </summary>
    public class csiActivityCost : csiObject
    {
        /// <summary>
        /// The letter prefixes A) to E) keep the property grid categories in this order when the
        /// grid sorts categories by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catCostoFisso = "B) Costo fisso";
        public const string catManodopera = "C) Manodopera";
        public const string catMateriali = "D) Materiali, noli o servizi";
        public const string catRiepilogo = "E) Riepilogo";

        /// <summary>
        /// Static, so one value is shared by all instances. When it is not empty, setDefault uses
        /// it as the Link of every newly defaulted cost line. When it is empty, the Link copied
        /// from the template stays.
        /// </summary>
        public static string _linkActivity = "";

        /// <summary>
        /// This overload does not call init(), unlike the index overload below. The three-argument
        /// overload lets the caller choose.
        /// </summary>
        public csiActivityCost(csiComponent component) : base(component, 0)
        { }

        public csiActivityCost(csiComponent component, int index) : base(component, index)
        { init(); }

        public csiActivityCost(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Default values come from the object the component returns for this type code.
            // copyFrom runs before the _linkActivity check because copyFrom also sets Link, and
            // the shared link has to overwrite it.
            copyFrom(component.getObject(csiType()));
            if (!_linkActivity.Equals("")) Link = _linkActivity;            
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Builds a cost line in a fixed order: new data row, then defaults, then the given values
        /// (which replace the template values from setDefault), then recalc so Importo is stored,
        /// and only then addNewObject. Example: costo 100, ore 8, risorse 2, tariffa 25, qta 10,
        /// prezzo 3 gives Importo 100 + 400 + 30 = 530.
        /// </summary>
        public static csiActivityCost add(csiComponent component, string link, string descrizione, double costo,
            double ore, int risorse, double tariffa, double qta, double prezzo)
        {
            // Direct cast, so an object of any other class for type 396 throws
            // InvalidCastException here.
            csiActivityCost item = (csiActivityCost)component.getObject(396, 0);
            item.createDataRow();
            item.setDefault();
            item.Link = link;
            item.Descrizione = descrizione;
            item.Costo = costo;
            item.Ore = ore;
            // The int argument widens implicitly to the double property.
            item.Risorse = risorse;
            item.Tariffa = tariffa;
            item.Qta = qta;
            item.Prezzo = prezzo;
            // Without this call, Importo would keep whatever value the defaults left, because the
            // setters above do not recompute it.
            item.recalc("@add");
            component.addNewObject(item);
            return item;
        }

        public override String objectName()
        {
            return "ActivityCost";
        }

        public override String objectListName()
        {
            return "Costi";
        }

        public override int getIcon(int mode)
        {
            return 118;
        }      

        public override int csiType()
        {
            return 396;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Direct cast: csiObj must be a csiActivityCost, or an InvalidCastException is thrown
            // after base.copyFrom has already run.
            csiActivityCost a = (csiActivityCost)csiObj;
            Descrizione = a.Descrizione;
            Costo = a.Costo;
            Ore = a.Ore;
            Tariffa = a.Tariffa;
            Qta = a.Qta;
            Prezzo = a.Prezzo;
            Link = a.Link;
        }

        /// <summary>
        /// Returns success for every mode, so cost lines never fail validation.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {            
            return csiCheck.getTrue();
        }

        /// <summary>
        /// The name argument is ignored, and every call applies the same formula. Example: Costo 0,
        /// Ore 4, Risorse 3, Tariffa 20, Qta 0 gives Importo 240.
        /// </summary>
        public override bool recalc(String name)
        {
            // This is the only writer of Importo in this class, because the Importo property below
            // has a getter only.
            setVarD("Importo", Costo + Ore * Risorse * Tariffa + Qta * Prezzo);
            return true;
        }

        public override int onRemoving()
        {
            int res = 0;
            // The component is notified about the dependent type-162 records before they are
            // removed, and both calls use the same Link2 filter.
            component.onRemoving(162, "Link2", getLinkName());
            // The method's result is whatever removeObjects returns for the dependent records.
            res += component.removeObjects(162, "Link2", getLinkName());
            return res;
        }


        public override Dictionary<String, csiActionCommand> getCommands()
        {
            // Commands are added after the base ones. Each number is Count + 1 at the moment it is
            // added, so with 4 base commands these become 5, 6 and 7. Keys are titles, so a base
            // command with the same title would make Add throw ArgumentException.
            Dictionary<String, csiActionCommand> dictActionCommand = base.getCommands();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = dictActionCommand.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 162;
            cmd.objID = 1;
            cmd.icon = 452;
            // ExecuteAction matches on these titles, so a title changed here must also be changed
            // there.
            cmd.title = "Addetti";
            cmd.bDataListView = true;
            dictActionCommand.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = dictActionCommand.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 162;
            cmd.objID = 1;
            cmd.icon = 1181;
            cmd.title = "Materiali";
            cmd.bDataListView = true;
            dictActionCommand.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = dictActionCommand.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 162;
            cmd.objID = 1;
            cmd.icon = 1148;
            cmd.title = "Attrezzature";
            cmd.bDataListView = true;
            dictActionCommand.Add(cmd.title, cmd);
                        

            return dictActionCommand;
        }

        /// <summary>
        /// Rebuilds the command list to map the numeric action back to a title. Each branch opens a
        /// type-162 list filtered by a Tipo value and by Link2 equal to this line's link name.
        /// Actions that match none of the titles go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Addetti"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 162;
                // Apostrophes in the link name are doubled so they stay inside the quoted literal.
                // Example: O'Brien becomes Link2='O''Brien'.
                ac.filter = "Tipo='AddettoInLavorazione' AND Link2='" + getLinkName().Replace("'", "''") + "'";
                ac.title = cmd;
                // The static association context (Tipo, link name and a type code: 363 here, 227
                // and 318 below) is set before switchCommand, so it is already in place when the
                // filtered view opens.
                csiAssociazione.set("",
                    "AddettoInLavorazione",
                    getLinkName(),
                    363);
                component.switchCommand(ac);
                return true;
            }
            else if (cmd.Equals("Materiali"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 162;                
                ac.filter = "Tipo='MaterialeInLavorazione' AND Link2='" + getLinkName().Replace("'", "''") + "'";
                ac.title = cmd;
                csiAssociazione.set("",
                    "MaterialeInLavorazione",
                    getLinkName(),
                    227);
                component.switchCommand(ac);
                return true;
            }
            else if (cmd.Equals("Attrezzature"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 162;
                ac.filter = "Tipo='AttrezzaturaInLavorazione' AND Link2='" + getLinkName().Replace("'", "''") + "'";
                ac.title = cmd;
                csiAssociazione.set("",
                    "AttrezzaturaInLavorazione",
                    getLinkName(),
                    318);
                component.switchCommand(ac);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        
        #region Proprietà per Editview


        /// <summary>
        /// Multiline text editor. Position(1, 1) is the only position given among this class's
        /// properties.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        [Position(1, 1)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Costo fisso")]
        [Category(catCostoFisso)]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [Description("Numero di ore per ogni risorsa")]
        [Category(catManodopera)]
        public double Ore
        {
            get { return getVarD("Ore"); }
            set { setVar("Ore", value); }
        }

        [Description("Numero di risorse")]
        [Category(catManodopera)]
        public double Risorse
        {
            get { return getVarD("Risorse"); }
            set { setVar("Risorse", value); }
        }

        [Description("Tariffa media per le risorse")]
        [Category(catManodopera)]
        public double Tariffa
        {
            get { return getVarD("Tariffa"); }
            set { setVar("Tariffa", value); }
        }

        [DisplayName("Quantità"), Description("Quantità di materiali/noli/servizi")]
        [Category(catMateriali)]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }

        [Description("Prezzo relativo alla quantità di materiali/noli/servizi")]
        [Category(catMateriali)]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        /// <summary>
        /// Read-only in the grid. Its stored value changes only when recalc runs.
        /// </summary>
        [Description("Importo pari a: costo+Ore*Risorse*Tariffa+Quantità*Prezzo")]
        [Category(catRiepilogo)]
        public double Importo
        {
            get { return getVarD("Importo"); }
        }
        #endregion
    }

    #endregion

    #region csiConsulenza

    /// <summary>
    /// Consultancy job of type 343, billable through IBill. The edit view hides Tipologia. Pagato,
    /// Saldo, Attività and Addetti are recomputed and stored each time they are read.
    /// </summary>
    public class csiConsulenza : csiProcess, IBill
    {
        public csiConsulenza(csiComponent component) : base(component, 0)
        { }

        public csiConsulenza(csiComponent component, int index) : base(component, index)
        { init(); }

        public csiConsulenza(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Codice gets the next name the component generates for this type with prefix "C".
            Codice = component.getNextName(csiType(), "Codice", "C");            
        }

        public override void init()
        {
            base.init();
            // Set after base.init() so this list of states replaces any list the base class set.
            _ListofStato = new String[] { "iniziato", "concluso", "sospeso", "annullato" };
        }

        public override String objectName()
        {
            return "Consulenza";
        }

        public override String objectListName()
        {
            return "Consulenze";
        }

        public override int csiType()
        {
            return 343;
        }

        /// <summary>
        /// Opens a selection list for Comune (type 108), Responsabile (type 363) or Cliente (type
        /// 641) and returns the chosen record's Nome, Nominativo or Codice. Any other variable name
        /// goes to base.find.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Comune"))
            {
                csiComune comune = (csiComune)csiActionCommand.SelectByListEditor(
                    component,
                    this,
                    "Seleziona da lista",
                    108,
                    "",
                    true);
                // Only null is checked here. Responsabile and Cliente below also require index >
                // 0. Cancelling returns "", so the field is cleared.
                if (!Object.Equals(comune, null)) return comune.Nome;
                else return "";
            }
            else
                if (varname.Equals("Responsabile"))
                {
                    csiAddetto responsabile = (csiAddetto)csiActionCommand.SelectByListEditor(
                        component,
                        this,
                        "Seleziona da lista",
                        363,
                        "",
                        true);
                    if (!Object.Equals(responsabile, null) &&
                        responsabile.index > 0) return responsabile.Nominativo;
                    else return "";
                }
                else if (varname.Equals("Cliente"))
                {
                    csiCliente cliente = (csiCliente)csiActionCommand.SelectByListEditor(
                        component,
                        this,
                        "Seleziona da lista",
                        641,
                        "",
                        true,
                        null,
                        false);
                    if (!Object.Equals(cliente, null) &&
                        cliente.index > 0) return cliente.Codice;
                    else return "";
                }
            return base.find(sender, varname, value);
        }

        public override string[] getHideProperties()
        {
            // Copies the base list before adding to it, so the base array itself is not changed.
            List<string> hp = new List<string>(base.getHideProperties());
            hp.AddRange(new String[] { "Tipologia"});
            return hp.ToArray();
        }

        #region IBill

        /// <summary>
        /// Example: Codice "C12" gives "Consulenza.C12".
        /// </summary>
        public string getBillName()
        {
            return objectName() + "." + Codice;
        }

        public string getVarDARE()
        {
            return "";
        }

        public string getVarAVERE()
        {
            return "";
        }

        public double calcPagamento()
        {
            // Statistic over type 128 on field AVERE, for records whose Link equals this job's
            // link name. The second element of the returned array is used, and a null result
            // counts as 0.
            double[] importi = component.getStatisticData2(
                128,
                "AVERE",
                "Link",
                getLinkName());
            if (importi != null) return importi[1];
            return 0.0;
        }


        public int getNumAttività()
        {
            // Counts type-310 records whose Link equals getLink(). Note that getLink() is used
            // here, while calcPagamento matches on getLinkName().
            int n = component.getDataCount(310, "Link", getLink());
            return n;
        }

        public int getNumAddetti()
        {
            int n = 0;
            // The foreach casts each element to csiLavorazione, so any other object in the array
            // throws InvalidCastException. A null array gives 0.
            csiObject[] tasks = component.getObjects(310, "Link", getLink());
            if (!Object.Equals(tasks, null))
            {
                foreach (csiLavorazione task in tasks)
                    n += task.getNumAddetti();
            }
            return n;
        }

        #endregion

        #region Proprietà per Editview

        /// <summary>
        /// Private constants used only by the attributes in this region.
        /// </summary>
        const String catGenerale = "A) Generale";
        const String catAnagrafica = "B) Anagrafica";
        const String catPagamento = "P) Pagamenti";
        const String catRiepilogo = "R) Riepilogo";

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Comune")]
        [Category(catGenerale)]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        [Description("Indirizzo")]
        [Category(catGenerale)]
        public string Indirizzo
        {
            get { return getVarS("Indirizzo"); }
            set { setVar("Indirizzo", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Cliente")]
        [Category(catAnagrafica)]
        public string Cliente
        {
            get { return getVarS("Cliente"); }
            set { setVar("Cliente", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Responsabile")]
        [Category(catAnagrafica)]
        public string Responsabile
        {
            get { return getVarS("Responsabile"); }
            set { setVar("Responsabile", value); }
        }               
        
        [Description("Ubicazione: Armadio/Scaffale")]
        [Category(catGenerale)]
        public String Ubicazione
        {
            get { return getVarS("Ubicazione"); }
            set { setVar("Ubicazione", value); }
        }

        [Description("Importo")]
        [Category(catGenerale)]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }        

        [Description("Pagato [euro]")]
        [Category(catPagamento)]
        public double Pagato
        {
            // Each read runs the payment query, stores the result as Pagato and returns the value
            // setVarD passes back.
            get { return setVarD("Pagato", calcPagamento()); }
        }

        [Description("Saldo [euro]")]
        [Category(catPagamento)]
        public double Saldo
        {
            // Absolute difference, so the sign is lost. With Importo 1000, a payment of 800 and a
            // payment of 1200 both give Saldo 200.
            get { return setVarD("Saldo", Math.Abs(calcPagamento() - Importo)); }
        }

        [Description("Numero di attività nella consulenza")]
        [Category(catRiepilogo)]
        public int Attività
        {
            // Each read recounts the linked activities and stores the count.
            get { return setVarI("Attività", getNumAttività()); }
        }

        [Description("Numero di risorse umane coinvolte nella consulenza")]
        [Category(catRiepilogo)]
        public int Addetti
        {
            get { return setVarI("Addetti", getNumAddetti()); }
        }

        #endregion

        #region List view

        /// <summary>
        /// Sets the visible columns only for command 1 in mode 0. Every other command is returned
        /// unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Codice;Data;Descrizione;Cliente;Stato;Avanzamento;Importo;Pagato;Saldo";
                }
            }
            return ac;
        }

        #endregion

        #region ExecuteAction

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String cmd = component.getCommandKey(getCommands(), action);

            if (cmd.Equals("Attività"))
            {
                // The parent link is put into the static field before the activity view opens, so
                // activities created there can pick it up.
                csiActivity._linkProcess = getLink();

                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 54;
                ac.ot_type = 310;
                ac.title = "Attività";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 85;
                component.switchCommand(ac);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }

    #endregion

    #region csiCostruzione

    /// <summary>
    /// Construction job of type 389. Costo is taken from the total Costo of its type-310 work
    /// items. Importo adds overhead and profit percentages to Costo, and payments are read from
    /// type-314 records.
    /// </summary>
    public class csiCostruzione : csiProcess, IBill
    {
        public csiCostruzione(csiComponent component) : base(component, 0)
        { }

        public csiCostruzione(csiComponent component, int index) : base(component, index)
        { init(); }

        public csiCostruzione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Uses the same "C" prefix as the consultancy class, with this class's own type code.
            Codice = component.getNextName(csiType(), "Codice", "C");            
        }

        public override void init()
        {
            base.init();
            _ListofStato = new String[] { "preventivo", "in corso", "completato", "sospeso", "annullato" };
        }

        public override String objectName()
        {
            return "Costruzione";
        }

        public override String objectListName()
        {
            return "Costruzioni";
        }

        public override int csiType()
        {
            return 389;
        }

        /// <summary>
        /// Type code of the work items (csiLavorazione) under a construction.
        /// </summary>
        public override int getActivityType() { return 310; }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Comune"))
            {
                csiComune comune = (csiComune)csiActionCommand.SelectByListEditor(
                    component,
                    this,
                    "Seleziona da lista",
                    108,
                    "",
                    true);
                // Unlike the consultancy version, a cancelled or index-0 selection returns the
                // current value, so the field keeps what it had.
                if (comune != null && comune.index > 0) return comune.Nome;
                else return value;
            }
            else
                if (varname.Equals("Responsabile"))
                {
                    csiAddetto responsabile = (csiAddetto)csiActionCommand.SelectByListEditor(
                        component,
                        this,
                        "Seleziona da lista",
                        363,
                        "",
                        true);
                    if (!Object.Equals(responsabile, null) &&
                        responsabile.index > 0) return responsabile.Nominativo;
                    else return "";
                }
                else if (varname.Equals("Cliente"))
                {
                    csiCliente cliente = (csiCliente)csiActionCommand.SelectByListEditor(
                        component,
                        this,
                        "Seleziona da lista",
                        641,
                        "",
                        true,
                        null,
                        false);
                    if (!Object.Equals(cliente, null) &&
                        cliente.index > 0) return cliente.Codice;
                    else return "";
                }
            return base.find(sender, varname, value);
        }

        /// <summary>
        /// Copre la variabile: costo
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            // Costo is always taken from the linked work items. Other variable names return the
            // value passed in, unchanged.
            if (varname == "Costo")
            {
                return calcCosti();
            }
            return value;
        }

        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>(base.getHideProperties());
            hp.Add("Tipologia");
            return hp.ToArray();
        }

        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            // When printing, type-310 records are limited to those linked to this construction,
            // with apostrophes doubled as in the other filters.
            print.addFilter(310, "Link='" + getLink().Replace("'", "''") + "'");
        }

        public override void copyFrom(csiObject csiObj)
        {
            // Copies the plain fields, then offers to duplicate the source's work items. The user
            // is asked with the count shown, for example "(3)" for three items. Nothing is asked
            // when the source has none.
            base.copyFrom(csiObj);
            csiCostruzione costru = (csiCostruzione)csiObj;
            Comune = costru.Comune;
            Indirizzo = costru.Indirizzo;
            Cliente = costru.Cliente;
            Responsabile = costru.Responsabile;
            Importo = costru.Importo;
            Note = costru.Note;            
            csiObject[] attivita = component.getObjects(310,
                "Link",
                costru.getLink());
            if (attivita != null && attivita.Length != 0)
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Copiare anche le lavorazioni(" + attivita.Length.ToString() + ")?"))
                {
                    foreach (csiObject o in attivita)
                    {
                        // This cast gives null when an item is not a csiLavorazione, and
                        // reading a.Titolo would then throw.
                        csiLavorazione a = o as csiLavorazione;
                        // Each duplicate gets the next generated name for type 310 as its code and
                        // keeps title, description, dates and cost. The static add returns csiWp,
                        // so the result is cast back.
                        csiLavorazione att = (csiLavorazione)csiLavorazione.add(
                            component,
                            component.getNextName(310, ""),
                            a.Titolo,
                            a.Descrizione,
                            a.DataInizio,
                            a.DataFine,
                            a.Costo);
                        if (att != null)
                        {
                            // Link is set after add has already registered the item, and it points
                            // at this object's link, not the source's.
                            att.Link = getLink();
                        }
                    }
                }
            }
        }

        public override bool recalc(String name)
        {
            // Example: Costo 1000, SpeseGenerali 15, Utile 10 gives 1000 × 1.15 × 1.10 = 1265.
            // With both percentages at 0, Importo equals Costo.
            setVarD("Importo", Costo * (1 + SpeseGenerali / 100) * (1 + Utile / 100));
            return true;
        }


        public double calcCosti()
        {
            // Statistic over type 310 on field Costo, for records whose Link equals getLink(). The
            // second element of the array is used, and a null result counts as 0.
            double[] importo = component.getStatisticData2(
                310,
                "Costo",
                "Link",
                getLink());
            if (importo != null) return importo[1];
            return 0.0;
        }

        #region IBill

        public String getBillName()
        {
            return objectName() + "." + Codice;
        }

        public string getVarDARE()
        {
            return "";
        }

        public string getVarAVERE()
        {
            return "";
        }

        public double calcPagamento()
        {
            // Payment statistic over type 314. The arguments are "Importo", "AVERE" and the link
            // name, in that order, and the second element of the array is taken.
            double[] importo = component.getStatisticData2(
                314,
                "Importo",
                "AVERE",
                getLinkName());
            if (!Object.Equals(importo, null)) return importo[1];
            return 0.0;
        }


        public int getNumAttività()
        {
            int n = component.getDataCount(310, "Link", getLink());
            return n;
        }

        public int getNumAddetti()
        {
            int n = 0;
            // The same cast rule as in the consultancy version: every element must be a
            // csiLavorazione, or the foreach throws.
            csiObject[] tasks = component.getObjects(310, "Link", getLink());
            if (!Object.Equals(tasks, null))
            {
                foreach (csiLavorazione task in tasks)
                    n += task.getNumAddetti();
            }
            return n;
        }

        #endregion

        #region Proprietà per Editview

        const String catGenerale = "A) Generale";
        const String catAnagrafica = "B) Anagrafica";
        const String catPagamento = "P) Pagamenti";
        const String catRiepilogo = "R) Riepilogo";

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Comune")]
        [Category(catGenerale)]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        [Description("Indirizzo")]
        [Category(catGenerale)]
        public string Indirizzo
        {
            get { return getVarS("Indirizzo"); }
            set { setVar("Indirizzo", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Cliente")]
        [Category(catAnagrafica)]
        public string Cliente
        {
            get { return getVarS("Cliente"); }
            set { setVar("Cliente", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Responsabile")]
        [Category(catAnagrafica)]
        public string Responsabile
        {
            get { return getVarS("Responsabile"); }
            set { setVar("Responsabile", value); }
        }

        [Description("Ubicazione: Armadio/Scaffale")]
        [Category(catGenerale)]
        public String Ubicazione
        {
            get { return getVarS("Ubicazione"); }
            set { setVar("Ubicazione", value); }
        }

        /// <summary>
        /// Its value is also supplied by the calc override, which answers "Costo" with calcCosti.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Costo")]
        [Category(catGenerale)]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [Description("Spese generali in %")]
        [Category(catGenerale)]
        public double SpeseGenerali
        {
            get { return getVarD("SpeseGenerali"); }
            set { setVar("SpeseGenerali", value); }
        }

        [Description("Utile in %")]
        [Category(catGenerale)]
        public double Utile
        {
            get { return getVarD("Utile"); }
            set { setVar("Utile", value); }
        }

        /// <summary>
        /// Although it can be set, recalc replaces it with the value derived from Costo,
        /// SpeseGenerali and Utile.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Importo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Position(4, 4)]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }

        [Description("Pagato [euro]")]
        [Category(catPagamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pagato
        {
            // Recomputed and stored on each read, like Saldo below.
            get { return setVarD("Pagato", calcPagamento()); }
        }

        [Description("Saldo [euro]")]
        [Category(catPagamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Saldo
        {
            // Same absolute difference as the consultancy version. A shortfall of 200 and an
            // overpayment of 200 look the same.
            get { return setVarD("Saldo", Math.Abs(calcPagamento() - Importo)); }
        }

        [Description("Numero di attività nella consulenza")]
        [Category(catRiepilogo)]
        public int Attività
        {
            get { return setVarI("Attività", getNumAttività()); }
        }

        [Description("Numero di risorse umane coinvolte nella consulenza")]
        [Category(catRiepilogo)]
        public int Addetti
        {
            get { return setVarI("Addetti", getNumAddetti()); }
        }

        #endregion

        #region Action Command

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The schedule command is numbered after the base commands and is keyed by its title,
            // which ExecuteAction matches below.
            Dictionary<string, csiActionCommand> dictActionCommand = base.getCommands();
            csiActionCommand cmd = null;
            
            cmd = new csiActionCommand(component, this);
            cmd.cmd = dictActionCommand.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 359;
            cmd.objID = 1;
            cmd.icon = 1318;
            cmd.title = "Cronoprogramma";
            cmd.bDataListView = true;
            // Flagged as a list action that needs no selected object.
            cmd.bNoObjAction = true;
            cmd.bListAction = true;
            dictActionCommand.Add(cmd.title, cmd);
            
            return dictActionCommand;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Resolves the action number to a title through a freshly built command list. Titles
            // other than Attività and Cronoprogramma go to the base class.
            String cmd = component.getCommandKey(getCommands(), action);

            if (cmd.Equals("Attività"))
            {
                // The static parent link has to be set before switchCommand, so the activity view
                // opens for this construction.
                csiActivity._linkProcess = getLink();

                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 54;
                ac.ot_type = 310;
                ac.title = "Attività";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 85;
                component.switchCommand(ac);
                return true;
            }

            else if (cmd.Equals("Cronoprogramma"))
            {
                // The static schedule setting is set to the work-item type before object 1 of type
                // 359 is fetched and given this construction's link.
                csiCronoprogramma.ot_type = 310;
                csiCronoprogramma cronoprogramma = (csiCronoprogramma)component.getObject(
                    359,
                    1);
                if (cronoprogramma != null)
                {
                    cronoprogramma.Link = getLink();
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = 359;
                    ac.objID = 1;
                    ac.title = "Cronoprogramma";
                    component.switchCommand(ac);
                }
                // Returns true even when no schedule object was found, so the action counts as
                // handled and does not reach the base class.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region list view

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    // Column list for command 1 in mode 0. Other modes keep their columns.
                    ac.columns = "Data;Codice;Descrizione;Stato;Avanzamento;Importo";
                }
            }
            return ac;
        }

        #endregion
    }

    #endregion

    #region csiLavorazione

    /// <summary>
    /// Work item of type 310 under a construction. Its cost lines are type-396 records whose Link
    /// equals this item's getLink(), and they are removed together with it. Its worker count comes
    /// from "Addetto" associations.
    /// </summary>
    public class csiLavorazione : csiActivity
    {
        public csiLavorazione(csiComponent component) : base(component, 0)
        { }

        public csiLavorazione(csiComponent component, int index) : base(component, index)
        { init(); }

        public csiLavorazione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override String objectName()
        {
            return "Lavorazione";
        }

        public override String objectListName()
        {
            return "Lavorazioni";
        }

        public override int csiType()
        {
            return 310;
        }

        public override int getIcon(int mode)
        {
            return 1197;
        }

        /// <summary>
        /// Builds a work item: new data row, defaults, then the given values. Pos takes the item's
        /// ID. Durata counts both end days. Example: start on the 1st and end on the 3rd gives
        /// ts.Days 2 and Durata 3, and the same day gives 1.
        /// </summary>
        public static csiWp add(csiComponent component, String codice, String titolo, String descrizione,
            DateTime DataIni, DateTime DataEnd, double costo)
        {
            csiLavorazione item = (csiLavorazione)component.getObject(310, 0);
            item.createDataRow();
            item.setDefault();
            item.Codice = codice;
            item.Titolo = titolo;
            item.Descrizione = descrizione;
            item.DataInizio = DataIni;
            item.DataFine = DataEnd;
            item.Pos = item.ID;
            item.Costo = costo;
            TimeSpan ts = DataEnd - DataIni;
            // TimeSpan.Days drops partial days, so a span of 1 day 23 hours gives 1 and Durata 2.
            // An end date before the start gives 0 or less.
            item.Durata = (int)ts.Days + 1;
            component.addNewObject(item);
            return item;
        }

        /// <summary>
        /// Level variables used for grouping. They pair by position with the icons returned by
        /// getIconsLevel.
        /// </summary>
        public override String[] getVarsLevel()
        {
            return new String[] { "Opera", "Unità", "Titolo" };
        }

        public override string getVarPos() { return "Pos"; }

        public override int[] getIconsLevel()
        {
            // Three icons, one for each entry of getVarsLevel. The last is this object's own icon.
            return new int[] { 251 /* opera */,
                                1182,
                                getIcon(0) };
        }

        public override int onRemoving()
        {
            int res = 0;
            // The component is notified before the cost lines of this item (type 396, Link =
            // getLink()) are removed. The result is the value removeObjects returns.
            component.onRemoving(396,
                "Link",
                getLink());
            res += component.removeObjects(396,
                "Link",
                getLink());
            return res;
        }

        public override void onAfterInsert(string mode)
        {
            base.onAfterInsert(mode);
            // When the insert is not a load and the extension is "cantiere", Link is forced to
            // "PROGETTO", replacing any link set before.
            if (!mode.Equals("loading") && getExt().Equals("cantiere"))
            {
                Link = "PROGETTO";
            }
            // An empty description, or one equal to "0", is replaced by the title after each
            // insert, including loads.
            if (Descrizione.Equals("") || Descrizione.Equals("0")) Descrizione = Titolo;
        }

        #region list view

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Codice;Titolo;Descrizione;DataInizio;DataFine;Durata;Costo;Classificazione";
            }
            return ac;
        }

        #endregion

        #region ExecuteAction

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 always returns true, so the base class never receives it. Only the param3
            // value "Titolo" has any effect.
            if (action == 99)
            {
                if (param3.Equals("Titolo"))
                {
                    // Fills the description from the title only when it is empty, so a description
                    // the user typed is kept.
                    if (Descrizione.Equals("")) Descrizione = Titolo;
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        public int getNumAddetti()
        {
            // The count is the length of the array queryAssociazioni returns for "Addetto" with
            // "Includi in" and this item's association name.
            return component.queryAssociazioni("Addetto", "Includi in", getAssociationName()).Length;
        }

        /// <summary>
        /// Stores whatever calc returns for "Costo". The current Costo is passed as the value
        /// argument.
        /// </summary>
        public void updateCosto() { setVar("Costo", calc(this, "Costo", Costo)); }
    }

    #endregion
}
