/*
 * Runs the main MDI window: it builds a ribbon from the csiMenu trees in csiTaskManager.menu,
 * keeps that ribbon in step with the active child view, and sends every ribbon action back to
 * csiTaskManager.menu.OnClick. frmMain_Load sets the startup order: it initialises the MRU manager
 * and the task manager, builds the ribbon with makeMenu, runs the register and authentication
 * checks, then calls updateMenu("start"). Views report changes through updateMenu with a topic
 * string. updateMenu hides the context tabs with hideTabs, refreshes the matching panels through
 * updatePanel and addMenuItem, and shows the right tab. The tab fields are shared state that
 * makeMenu fills, and csiTaskManager.bHybernate decides which Home entries stay usable.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace EvnoVo
{
    public partial class frmMain : Form ,ICsiMenu
    {
        /// <summary>
        /// Assigned only at the end of makeMenu. It stays null before that, so updateMenu and
        /// hideTabs must not run until makeMenu has finished.
        /// </summary>
        Ribbon _mainRibbon = null;
        /// <summary>
        /// Each tab field is set in makeMenu. The toolbox tabs and the resource tab stay null when
        /// their condition is false. Tree, List, Edit, the CAD tabs and the Map tabs are always
        /// created, which hideTabs and updateMenu depend on.
        /// </summary>
        RibbonTab _tabHome = null;
        RibbonTab _tabResource = null;
        RibbonTab _tabStudio = null;
        RibbonTab _tabStruCalc = null;
        RibbonTab _tabHydroCalc = null;
        RibbonTab _tabImpCalc = null;
        RibbonTab _tabGeoCalc = null;
        RibbonTab _tabTopoCalc = null;
        RibbonTab _tabTree = null;
        RibbonTab _tabCAD = null;
        RibbonTab _tabCADModel = null;
        RibbonTab _tabCADElement = null;
        RibbonTab _tabCAD3D = null;
        RibbonTab _tabMapModel = null;
        RibbonTab _tabMapElement = null;
        RibbonTab _tabList = null;
        RibbonTab _tabEdit = null;

        /// <summary>
        /// Registers this form as mainForm on the four command managers before Load runs, so they
        /// can reach the form from their own code.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            melnoMex.edsCommandManager.mainForm = this;
            lorveTro.edsCommandManager.mainForm = this;
            braleLix.edsCommandManager.mainForm = this;
            brineLix.edsCommandManager.mainForm = this;
        }

        /// <summary>
        /// The order of the calls here matters. makeMenu must run before updateMenu("start")
        /// because updateMenu dereferences the tab fields. The hibernation flag must be settled
        /// before updateMenu so that the Home gating at its end sees the final value.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Creates the shared MRU manager and initialises it with this form and a key path made
            // from a fixed prefix plus the application title.
            melnoMex.MRUManager.mruManager = new melnoMex.MRUManager();
            melnoMex.MRUManager.mruManager.Initialize(this, null, "Software\\Norvalix\\"+csiTaskManager.app.getAppTitle());

            //Initialize
            bool bShift = ((ModifierKeys & Keys.Shift) == Keys.Shift);
            // Passes true when Shift is held down while the form loads.
            csiTaskManager.initialize(bShift, this);
    
            // Builds every tab and panel. This must come after initialize, because makeMenu reads
            // csiTaskManager.app and csiTaskManager.menu.
            makeMenu();

            //Verifica lookup
            csiTaskManager.checkRegister();
            //Verifca autenticazione
            melnoMex.edsCommandManager.checkAuthenticate();

            //Su richiesta le funzionalità non vengono mai sospese dalla Hybenation
            if (csiTaskManager.isAM())
            {
                // Clearing the flag keeps Nuovo, Apri, Progetti recenti and the Archivi panel
                // enabled when updateMenu applies its gating.
                csiTaskManager.bHybernate = false;
            }

            // "start" matches none of updateMenu's topic branches. This call therefore only hides
            // all context tabs and applies the hibernation gating to the Home tab.
            updateMenu("start", null, null);

            csiTaskManager.calcNumDomini();

            //Se non ha ancora scelto le app da usare chiedo di recuperare un tutor vecchio oppure di scegliere
            melnoMex.edsCommandManager.ShowTutor(this, "tutor", false);

            //Altrimenti mostro il tutor
            melnoMex.edsCommandManager.ShowTutor(this, "start", false);

            //Avvia i timers
            csiTaskManager.SetTimers();
        }
        /// <summary>
        /// Hands the closing event, with its arguments, to the command manager. The manager
        /// receives the FormClosingEventArgs and so can set Cancel to keep the window open.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            melnoMex.edsCommandManager.onClosing(sender, e);
        }
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Once the main window has closed, the whole application ends, including any other
            // message loops.
            Application.Exit();
        }
        /// <summary>
        /// Opens the two archives "comuni" and "tipibase", then builds one Ribbon. Tabs appear in
        /// the order they are added: Home first, then the toolboxes, Resources, Project, Edit,
        /// List, the CAD tabs and the Map tabs. Each tab's first panel comes from makeTab, so
        /// Panels[0] of every tab is that main panel, and updateMenu relies on this.
        /// </summary>
        private void makeMenu()
        {
            this.Text = csiTaskManager.app.getAppTitle();

            //War le parole chiavi
            csiTaskManager.openArchivio("comuni");
            //War il tipibase
            csiTaskManager.openArchivio("tipibase");
           
            Ribbon ribbon = new Ribbon();

            //Home
            RibbonTab tabGeneral = makeTab("Home", "Generale", csiTaskManager.menu.mnuMain);
            addPanel(tabGeneral, "Archivi", csiTaskManager.menu.mnuMainArchivi);
            addPanel(tabGeneral, "Servizio", csiTaskManager.menu.mnuMainService);
            addPanel(tabGeneral, "Guida", csiTaskManager.menu.mnuMainHelp);
            ribbon.Tabs.Add(tabGeneral);
            _tabHome = tabGeneral;

            //Template interni
            if (csiTaskManager.isSS())
            {
                //Studio
                if (csiConfig.getValue("Toolbox.Studio", true) == true)
                {
                    // Toolbox tabs exist only when isSS is true, and each one also needs its
                    // configuration key, which defaults to true. Each follows the same layout: a
                    // main "Schede" panel, then "Info" and "App".
                    tabGeneral = makeTab("Studio", "Schede", csiTaskManager.menu.mnuStudioTools);
                    addPanel(tabGeneral, "Info", csiTaskManager.menu.mnuStudioToolsHelp);
                    addPanel(tabGeneral, "App", csiTaskManager.menu.mnuStudioToolsApp);
                    ribbon.Tabs.Add(tabGeneral);
                    _tabStudio = tabGeneral;
                }

                //Idraulica
                if (csiConfig.getValue("Toolbox.Idraulica", true) == true)
                {
                    tabGeneral = makeTab("Idraulica", "Schede", csiTaskManager.menu.mnuHydroCalc);
                    addPanel(tabGeneral, "Info", csiTaskManager.menu.mnuHydroCalcHelp);
                    addPanel(tabGeneral, "App", csiTaskManager.menu.mnuHydroCalcApp);
                    ribbon.Tabs.Add(tabGeneral);
                    _tabHydroCalc = tabGeneral;
                }
                 
                //Strutture
                if (csiConfig.getValue("Toolbox.Strutture", true) == true)
                {
                    tabGeneral = makeTab("Strutture", "Schede", csiTaskManager.menu.mnuStruCalc);
                    addPanel(tabGeneral, "Info", csiTaskManager.menu.mnuStruCalcHelp);
                    addPanel(tabGeneral, "App", csiTaskManager.menu.mnuStruCalcApp);
                    ribbon.Tabs.Add(tabGeneral);
                    _tabStruCalc = tabGeneral;
                }

                //Geotecnica
                if (csiConfig.getValue("Toolbox.Geotecnica", true) == true)
                {
                    tabGeneral = makeTab("Geotecnica", "Schede", csiTaskManager.menu.mnuGeoCalc);
                    addPanel(tabGeneral, "Info", csiTaskManager.menu.mnuGeoCalcHelp);
                    addPanel(tabGeneral, "App", csiTaskManager.menu.mnuGeoCalcApp);
                    ribbon.Tabs.Add(tabGeneral);
                    _tabGeoCalc = tabGeneral;
                }

                //Impianti
                if (csiConfig.getValue("Toolbox.Impianti", true) == true)
                {
                    tabGeneral = makeTab("Impianti", "Schede", csiTaskManager.menu.mnuImpCalc);
                    addPanel(tabGeneral, "Info", csiTaskManager.menu.mnuImpCalcHelp);
                    addPanel(tabGeneral, "App", csiTaskManager.menu.mnuImpCalcApp);
                    ribbon.Tabs.Add(tabGeneral);
                    _tabImpCalc = tabGeneral;
                }
                
               //Topografia
                if (csiConfig.getValue("Toolbox.Topografia", true) == true)
                {
                    tabGeneral = makeTab("Topografia", "Schede", csiTaskManager.menu.mnuTopoCalc);
                    addPanel(tabGeneral, "Info", csiTaskManager.menu.mnuTopoCalcHelp);
                    addPanel(tabGeneral, "App", csiTaskManager.menu.mnuTopoCalcApp);
                    ribbon.Tabs.Add(tabGeneral);
                    _tabTopoCalc = tabGeneral;
                }
            }

            //Risorse
            if (csiTaskManager.isEI())
            {
                // The resources tab is created only when isEI is true. It has just the single
                // panel from makeTab.
                tabGeneral = makeTab("Risorse", "Risorse", csiTaskManager.menu.resourceBarra);
                ribbon.Tabs.Add(tabGeneral);
                _tabResource = tabGeneral;
            }

            //Albero
            tabGeneral = makeTab("Progetto", "Generale", csiTaskManager.menu.mnuTree);
            // The Project tab's panels are named "Generale" and "Azioni". updateMenu finds them by
            // these exact texts, and a renamed panel would make updatePanel append a new panel
            // instead of refreshing the old one.
            addPanel(tabGeneral, "Azioni", csiTaskManager.menu.mnuTreeCmd);
            ribbon.Tabs.Add(tabGeneral);
            _tabTree = tabGeneral;

            //Edit
            tabGeneral = makeTab("Edit", "Generale", csiTaskManager.menu.mnuEdit);
            // updateMenu searches for "Naviga" by name and for "Proprietà estese" in Panels[0],
            // which is the "Generale" panel that makeTab built from mnuEdit.
            addPanel(tabGeneral, "Naviga", csiTaskManager.menu.mnuEditNavigator);
            addPanel(tabGeneral, "Azioni", csiTaskManager.menu.mnuEditCmd);
            ribbon.Tabs.Add(tabGeneral);
            _tabEdit = tabGeneral;

            //Lista
            tabGeneral = makeTab("Lista", "Generale", csiTaskManager.menu.mnuList);
            // On "list.changefilter", updateMenu rewrites the text of the first item in
            // mnuListFilters and rebuilds "Filtri". The Sposta su/giù and Importa/Esporta dati
            // buttons are looked up in Panels[0], which is "Generale".
            addPanel(tabGeneral, "Filtri", csiTaskManager.menu.mnuListFilters);
            addPanel(tabGeneral, "Azioni", csiTaskManager.menu.mnuListCmd);
            ribbon.Tabs.Add(tabGeneral);
            _tabList = tabGeneral;

            //CAD Cartella
            tabGeneral = makeTab("CAD", "Generale", csiTaskManager.menu.mnuCadGenerale);
            // The CAD tab has six fixed panels. updateMenu only changes its visibility and its
            // text.
            addPanel(tabGeneral, "Modifica", csiTaskManager.menu.mnuCadModifica);
            addPanel(tabGeneral, "Visualizza", csiTaskManager.menu.mnuCadVisualizza);
            addPanel(tabGeneral, "Strumenti", csiTaskManager.menu.mnuCadStrumenti);
            addPanel(tabGeneral, "Formato", csiTaskManager.menu.mnuCadFormato);
            addPanel(tabGeneral, "Disegna", csiTaskManager.menu.mnuCadDisegna);
            addPanel(tabGeneral, "Trasforma", csiTaskManager.menu.mnuCadTrasforma);
            ribbon.Tabs.Add(tabGeneral);
            _tabCAD = tabGeneral;

            //CAD Vista
            tabGeneral = makeTab("CAD.Model", "Vista", csiTaskManager.menu.mnuCadModel);
            // Panels[0] of this tab is "Vista", built from mnuCadModel. updateMenu looks inside
            // the last item of that panel for the "Inserisci vista" drop-down entry. "Azioni",
            // "Crea" and "Naviga" are refreshed by name on the matching cad topics.
            addPanel(tabGeneral, "Azioni", csiTaskManager.menu.mnuCadCmd);
            addPanel(tabGeneral, "Crea", csiTaskManager.menu.mnuCadCreate);
            addPanel(tabGeneral, "Naviga", csiTaskManager.menu.mnuCadNavigator);
            ribbon.Tabs.Add(tabGeneral);
            _tabCADModel = tabGeneral;

            //CAD selection
            tabGeneral = makeTab("CAD.Element", "Selezione", csiTaskManager.menu.mnuCadSelection);
            // The element tab holds only the "Selezione" panel, which is rebuilt on every
            // "cad.selection" topic.
            ribbon.Tabs.Add(tabGeneral);
            _tabCADElement = tabGeneral;

            //CAD 3D
            tabGeneral = makeTab("CAD.3D", "3D", csiTaskManager.menu.mnuCad3D);
            ribbon.Tabs.Add(tabGeneral);
            _tabCAD3D = tabGeneral;

            //GIS Vista
            tabGeneral = makeTab("Map.Model", "Vista", csiTaskManager.menu.mnuMapModel);
            ribbon.Tabs.Add(tabGeneral);
            _tabMapModel = tabGeneral;

            //GIS Selection
            tabGeneral = makeTab("Map.Element", "Selezione", csiTaskManager.menu.mnuMapSelection);
            ribbon.Tabs.Add(tabGeneral);
            _tabMapElement = tabGeneral;
           
            //Settaggi ribbon
            ribbon.Height = 120;
            // Setting Parent places the ribbon on this form. Orb and caption bar are turned off.
            ribbon.Parent = this;
            ribbon.OrbVisible = false;
            ribbon.CaptionBarVisible = false;
            // The theme depends on isSS: black when true, blue otherwise.
            if (csiTaskManager.isSS())
            {
                ribbon.ThemeColor = RibbonTheme.Black;
            }
            else
            {
                ribbon.ThemeColor = RibbonTheme.Blue;
            }
            // Stored only after every tab exists, so later ActiveTab assignments work on a
            // complete ribbon.
            _mainRibbon = ribbon;

            //Nasconde tutte le tabs
            hideTabs(false, false, false, false, false);

            //Disable menu in forms
            melnoMex.frmTreeViewEditor.bMenu = false;
            // Along with the other flags in this group, this clears the static bMenu flag on each
            // of the five editor form types.
            melnoMex.frmDataGridEditor.bMenu = false;
            melnoMex.frmDataEditor.bMenu = false;
            lorveTro.frmCAD.bMenu = false;
            braleLix.frmMAP.bMenu = false;
        }
       
        /// <summary>
        /// Tags the tab with its source menu and adds the first panel from that same menu, so
        /// Panels[0] is always this panel. When a tab's ActiveChanged fires, onClickMenu sends
        /// OnClick the tab's current Text rather than its Tag. updateMenu may have rewritten that
        /// text, for example to "Lista " plus the object's name.
        /// </summary>
        public RibbonTab makeTab(string tabName, string panelName, csiMenu sourceMenu)
        {
            RibbonTab rt = new RibbonTab(tabName);
            rt.ActiveChanged += new EventHandler(this.onClickMenu);
            rt.Tag = sourceMenu;

            addPanel(rt, panelName, sourceMenu);
            return rt;
        }
        /// <summary>
        /// Each enabled entry that is not a separator becomes a button, a drop-down or a combo
        /// through addMenuItem. The bEnabled value written to Visible first is then replaced by the
        /// item count, so the panel ends up visible exactly when at least one item was added. A
        /// menu with no items gives a hidden, empty panel.
        /// </summary>
        public RibbonPanel addPanel(RibbonTab tab, string panelName,csiMenu sourceMenu)
        {
            RibbonPanel rp = new RibbonPanel(panelName);
            rp.Tag = sourceMenu;
            rp.ButtonMoreVisible = false;
            rp.ButtonMoreClick += new EventHandler(this.onClickMenu);
            rp.Visible = sourceMenu.bEnabled;
            rp.Image = sourceMenu.large_image;
            
            //Inserimento dei menu
            foreach (csiMenu submenu in sourceMenu.items)
            {
                // Separators ("-") and disabled entries are left out entirely at this level,
                // instead of being shown as disabled.
                if (submenu.text != "-" && submenu.bEnabled )
                {
                    addMenuItem(rp, submenu);
                }
            }
            rp.Visible = rp.Items.Count > 0;
            tab.Panels.Add(rp);
            return rp;
        }
        /// <summary>
        /// Chooses the control from the entry. An entry with children becomes a drop-down button.
        /// Text without '|' becomes a plain button. Enabled text with '|' becomes a combo. The
        /// drop-down parent gets no Tag and no Click handler, so only its children send commands.
        /// Children that are disabled are still added, but greyed out.
        /// </summary>
        public void addMenuItem(RibbonPanel panel, csiMenu item)
        {
            if (item.items.Count > 0)
            {
                RibbonButton rbn = new RibbonButton();
                rbn.Text = item.text;
                rbn.Style = RibbonButtonStyle.DropDown;  
                rbn.SmallImage = item.image;
                rbn.LargeImage = item.large_image;

                foreach (csiMenu submenu in item.items)
                {
                    RibbonButton rbn2 = new RibbonButton(submenu.text);
                    rbn2.Tag = submenu;
                    rbn2.Click += new EventHandler(this.onClickMenu);
                    rbn2.SmallImage = submenu.image;
                    rbn2.LargeImage = submenu.large_image;
                    rbn2.ToolTip = submenu.tooltip;
                    rbn2.Enabled = submenu.bEnabled;
                    rbn.DropDownItems.Add(rbn2);
                }
                
                panel.Items.Add(rbn);
            }
            else if (item.text.Contains("|") == false)
            {
                RibbonButton rbn = new RibbonButton(item.text);
                rbn.Tag = item;
                rbn.Click += new EventHandler(this.onClickMenu);
                rbn.SmallImage = item.image;
                rbn.LargeImage = item.large_image;
                rbn.ToolTip = item.tooltip;
                rbn.Enabled = item.bEnabled;
                panel.Items.Add(rbn);
            }
            else if (item.bEnabled == true)
            {
                //Combo
                int nIndex = 0;
                // Each segment between '|' becomes one combo entry, and a leading '#' marks the
                // preselected one. For example, "A|#B|C" gives entries A, B, C with nIndex 1, so B
                // is selected. With several '#' marks the last one wins, and with none the first
                // entry is selected.
                string[] pValues = item.text.Split('|');
                if (pValues.Length > 1)
                {
                    RibbonComboBox rcb = new RibbonComboBox();
                    rcb.Tag = item;
                    rcb.AllowTextEdit = false;
                    // Selections reach onClickMenu with RibbonItemEventArgs, which onClickMenu
                    // casts in order to read the chosen item's text.
                    rcb.DropDownItemClicked += new RibbonComboBox.RibbonItemEventHandler(this.onClickMenu);
                    rcb.Enabled = item.bEnabled;
                    //Valori
                    for (int i = 1; i <= pValues.Length; i++)
                    {
                        string value = pValues[i - 1];
                        if (value.StartsWith("#"))
                        {
                            value = value.Substring(1);
                            nIndex = i - 1;
                        }
                        rcb.DropDownItems.Add(new RibbonButton(value));
                    }
                    if (rcb.DropDownItems.Count > 0)
                    {
                        rcb.SelectedIndex = nIndex;
                        panel.Items.Add(rcb);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the panel by exact Text. If it is found, its items are cleared and rebuilt in
        /// place. Its visibility then requires both sourceMenu.bEnabled and at least one item,
        /// which is stricter than addPanel. If it is not found, addPanel appends a new panel at the
        /// end of the tab. Either way the result is never null, which the selection branches in
        /// updateMenu depend on.
        /// </summary>
        public RibbonPanel updatePanel(RibbonTab tab, string panelName, csiMenu sourceMenu)
        {
            RibbonPanel rp = tab.Panels.Find(p => p.Text.Equals(panelName));
            if (rp != null)
            {
                rp.Items.Clear();
                //Inserimento dei menu
                foreach (csiMenu submenu in sourceMenu.items)
                {
                    if (submenu.text != "-" && submenu.bEnabled )
                    {
                        addMenuItem(rp, submenu);
                    }
                }
                rp.Visible = sourceMenu.bEnabled && rp.Items.Count > 0;
                return rp;
            }
            else
            {
                return addPanel(tab, panelName, sourceMenu);
            }
        }
        /// <summary>
        /// o may be a csiObject, whose component is then used as comp, or a csiComponent directly.
        /// The topics "cad.selection.clear" and "list.changefilter" return early, so they leave
        /// every other tab as it was. Every other topic hides all context tabs first, shows only
        /// the ones its branch selects, and then runs the close handling and the Home gating at the
        /// end.
        /// </summary>
        public void updateMenu(string topic, object o, object view)
        {         
            RibbonButton rb;
            csiObject obj = o as csiObject;
            csiComponent comp = o as csiComponent;
            if (obj != null)
                comp = obj.component;

            if (topic.Equals("cad.selection.clear"))
            {
                _tabCADElement.Visible = false;
                return;
            }

            //Menu context modificato
            if (topic.StartsWith("list.changefilter"))
            {
                // Here o must be a string. It replaces the text of the first filter item, so
                // mnuListFilters needs at least one item.
                csiTaskManager.menu.mnuListFilters.items[0].text = (string)o;
                updatePanel(_tabList, "Filtri",csiTaskManager.menu.mnuListFilters);
                return;
            }

            //Nasconde tutte le tabs
            hideTabs(false, false, false, false, false);
       
            //Albero
            if (topic.StartsWith("tree.activate") || topic.StartsWith("tree.commands"))
            {
                if (topic.StartsWith("tree.commands"))
                {
                    updatePanel(_tabTree, "Azioni", csiTaskManager.menu.mnuTreeCmd);
                    updatePanel(_tabTree, "Generale", csiTaskManager.menu.mnuTree);
                }

                // The tab title starts with "Progetto" or "Archivio", depending on whether the
                // component reports itself as an archive, followed by the active file name.
                if (comp != null)
                {
                    if (!comp.isArchivio(""))
                    {
                        _tabTree.Text = "Progetto " + comp.getActiveFileName(1);
                    }
                    else
                    {
                        _tabTree.Text = "Archivio " + comp.getActiveFileName(1);
                    }
                }
                _tabTree.Visible = true;
                _mainRibbon.ActiveTab = _tabTree;
                csiTaskManager.activeView = view as IEdsView;
            }

            //Lista
            else if (topic.StartsWith("list.activate")  || topic.StartsWith("list.commands"))
            {
                if (topic.StartsWith("list.commands"))
                {
                    updatePanel(_tabList, "Azioni", csiTaskManager.menu.mnuListCmd);
                }
                updatePanel(_tabList, "Filtri", csiTaskManager.menu.mnuListFilters);

                //Titolo
                if (obj != null)
                {
                    _tabList.Text = "Lista " + obj.objectGoodName();
                }

                //Se devo mostrare o la navigazione tra le distinte
                if (o != null && o.GetType().IsSubclassOf(typeof(csiObject)) )
                {
                    //Su
                    rb = (RibbonButton)_tabList.Panels[0].Items.Find(b => b.Text.Contains("Sposta su"));
                    // This block runs only when o's runtime type derives from csiObject, because
                    // IsSubclassOf is false for an object whose type is exactly csiObject. The
                    // move buttons show only for objects with a logical position. The import and
                    // export buttons show according to canLoadExternalData and
                    // canSaveExternalData.
                    if (rb != null && comp != null)
                    {
                        rb.Visible = (o as csiObject).isLogicPos();
                    }
                    //Giù
                    rb = (RibbonButton)_tabList.Panels[0].Items.Find(b => b.Text.Contains("Sposta giù"));
                    if (rb != null && comp != null)
                    {
                        rb.Visible = (o as csiObject).isLogicPos();
                    }
                    rb = (RibbonButton)_tabList.Panels[0].Items.Find(b => b.Text.Contains("Importa dati"));
                    if (rb != null && comp != null)
                    {
                        rb.Visible = (o as csiObject).canLoadExternalData(0);
                    }
                    rb = (RibbonButton)_tabList.Panels[0].Items.Find(b => b.Text.Contains("Esporta dati"));
                    if (rb != null && comp != null)
                    {
                        rb.Visible = (o as csiObject).canSaveExternalData(0);
                    }
                }

                _tabList.Visible = true;
                _mainRibbon.ActiveTab = _tabList;
                csiTaskManager.activeView = view as IEdsView;
            }
            //Edit
            else if (topic.StartsWith("edit.activate") || topic.StartsWith("edit.commands"))
            {
                if (topic.StartsWith("edit.commands"))
                {
                    updatePanel(_tabEdit, "Azioni", csiTaskManager.menu.mnuEditCmd);
                }
                if (obj != null)
                {
                    _tabEdit.Text = "Scheda " + obj.objectGoodName();

                    // The "Naviga" panel is hidden for single objects. "Proprietà estese" is
                    // matched by exact text and shown only when the object has extra properties.
                    RibbonPanel rp = _tabEdit.Panels.Find(p => p.Text == "Naviga");
                    if (rp != null)
                    {
                        rp.Visible = !obj.isSingle();
                    }
                    rb = (RibbonButton)_tabEdit.Panels[0].Items.Find(p => p.Text == "Proprietà estese");
                    if (rb != null)
                    {
                        rb.Visible = obj.hasExtrasProps();
                    }

                }

                _tabEdit.Visible = true;
                _mainRibbon.ActiveTab = _tabEdit;
                csiTaskManager.activeView = view as IEdsView;
            }
            //Workspace
            else if (topic.StartsWith("cad.activate") || topic.StartsWith("cad.commands") || topic.StartsWith("cad.create") || topic.StartsWith("cad.changeViewMode"))
            {
                // "cad.commands" and "cad.changeViewMode" rebuild "Azioni", and "cad.create"
                // rebuilds "Crea". Every cad topic except changeViewMode rebuilds "Vista", and
                // "Naviga" is always rebuilt.
                if (topic.StartsWith("cad.commands") || topic.StartsWith("cad.changeViewMode"))
                {
                    updatePanel(_tabCADModel, "Azioni", csiTaskManager.menu.mnuCadCmd);
                }
                else if (topic.StartsWith("cad.create"))
                {
                    updatePanel(_tabCADModel, "Crea", csiTaskManager.menu.mnuCadCreate);
                }
                if (!topic.StartsWith("cad.changeViewMode"))
                {
                    updatePanel(_tabCADModel, "Vista", csiTaskManager.menu.mnuCadModel);
                }
                updatePanel(_tabCADModel, "Naviga", csiTaskManager.menu.mnuCadNavigator);

                if (obj != null)
                {
                    _tabCAD.Text = "CAD";
                    _tabCADModel.Text = "CAD " + obj.objectGoodName();
                }

                if (o != null && o.GetType().IsSubclassOf(typeof(csiObject)) )
                {
                    RibbonPanel rp = _tabCADModel.Panels[0];
                    if (rp != null)
                    {
                        // The last item of the "Vista" panel is treated as the drop-down that
                        // holds "Inserisci vista". That entry is shown only when the object's type
                        // is CSIVIEW2D.
                        RibbonButton rbnParent = rp.Items[rp.Items.Count - 1] as RibbonButton;
                        if (rbnParent != null)
                        {
                            rb = (RibbonButton)(rbnParent.DropDownItems.Find(b => b.Text.Contains("Inserisci vista")));
                            if (rb != null && comp != null)
                            {
                                rb.Visible = (o as csiObject).csiType() == csiComponent.csiType.CSIVIEW2D;
                            }
                        }
                    }
                }
                _tabCAD.Visible = true;
                _tabCADModel.Visible = true;
                // Both tabs are made visible again after hideTabs, and the CAD model tab ends up
                // as the active one.
                _mainRibbon.ActiveTab = _tabCAD;
                _mainRibbon.ActiveTab = _tabCADModel;
                // view must be an IEdsCADView here. The 3D tab was hidden by hideTabs and comes
                // back only when the draw mode is 1.
                if ((view as IEdsCADView).getDrawMode() == 1)
                    _tabCAD3D.Visible = true;

                csiTaskManager.activeView = view as IEdsView;
            }
            else if (topic.Equals("cad.selection"))
            {
                // The CAD tabs are shown again because hideTabs hid them. The element tab is shown
                // and activated only when its rebuilt "Selezione" panel has items. Otherwise the
                // model tab becomes active.
                _tabCAD.Visible = true;
                _tabCADModel.Visible = true;
                if (obj != null)
                {
                    _tabCADElement.Text = "CAD " + obj.objectGoodName();
                }
                RibbonPanel rp = updatePanel(_tabCADElement, "Selezione", csiTaskManager.menu.mnuCadSelection);
                _tabCADElement.Visible = (rp.Items.Count > 0);
                if (rp.Items.Count > 0)
                {
                    _mainRibbon.ActiveTab = _tabCADElement;
                }
                else
                {
                    _mainRibbon.ActiveTab = _tabCADModel;
                }
            }
            //Map View
            else if (topic.StartsWith("map.activate") || topic.StartsWith("map.commands") || topic.StartsWith("map.create") || topic.StartsWith("map.changeViewMode"))
            {
                // This branch follows the same refresh rules as the CAD branch, but has no
                // "Naviga" panel and no 3D tab.
                if (topic.StartsWith("map.commands") || topic.StartsWith("map.changeViewMode"))
                {
                    updatePanel(_tabMapModel, "Azioni", csiTaskManager.menu.mnuMapCmd);
                }
                else if (topic.StartsWith("map.create"))
                {
                    updatePanel(_tabMapModel, "Crea", csiTaskManager.menu.mnuMapCreate);
                }
                if (!topic.StartsWith("map.changeViewMode"))
                {
                    updatePanel(_tabMapModel, "Vista", csiTaskManager.menu.mnuMapModel);
                }
                if (obj != null)
                {
                    _tabMapModel.Text = "Mappa " + obj.objectGoodName();
                    _tabMapElement.Text = "Mappa Selezione";
                }
             
                _tabMapModel.Visible = true;
                _mainRibbon.ActiveTab = _tabMapModel;

                csiTaskManager.activeView = view as IEdsView;
            }
            else if (topic.StartsWith("map.selection"))
            {
                // When the rebuilt selection panel is empty, the element tab stays hidden and the
                // map model tab is activated instead.
                _tabMapModel.Visible = true;
                RibbonPanel rp = updatePanel(_tabMapElement, "Selezione", csiTaskManager.menu.mnuMapSelection);
                _tabMapElement.Visible = (rp.Items.Count > 0);
                if (rp.Items.Count > 0)
                {
                    _mainRibbon.ActiveTab = _tabMapElement;
                }
                else
                {
                    _mainRibbon.ActiveTab = _tabMapModel;
                }
            }

            // A view that is not the active MDI child can report a ".close" topic. In that case
            // the tabs have just been hidden, so the current active child is asked to activate
            // itself again.
            if (topic.Contains(".close") && view != this.ActiveMdiChild)
            {
                IEdsView act = this.ActiveMdiChild as IEdsView;
                if (act != null)
                    act.ActivateView(); 
            }

            //Blocco le voci se ho un dongle del cliente
            rb = (RibbonButton)_tabHome.Panels[0].Items.Find(b => b.Text.StartsWith("Nuovo"));
            if (rb != null)
            {
                rb.Enabled = !csiTaskManager.bHybernate;
            }
            rb = (RibbonButton)_tabHome.Panels[0].Items.Find(b => b.Text.StartsWith("Apri"));
            if (rb != null)
            {
                rb.Enabled = !csiTaskManager.bHybernate;
            }
            rb = (RibbonButton)_tabHome.Panels[0].Items.Find(b => b.Text.StartsWith("Progetti recenti"));
            if (rb != null)
            {
                rb.Enabled = !csiTaskManager.bHybernate;
            }

            RibbonPanel print =_tabHome.Panels.Find(p => p.Text == "Archivi");
            if (print != null)
            {
                print.Visible = !csiTaskManager.bHybernate;
            }

        }
        /// <summary>
        /// One flag per group: the CAD flag drives four tabs and the map flag drives two. Home,
        /// Resources and the toolbox tabs are never touched here, so once created they stay
        /// visible.
        /// </summary>
        public void hideTabs(bool bTree, bool bList, bool bEdit, bool bCAD, bool bMap)
        {
            _tabTree.Visible = bTree;
            _tabList.Visible = bList;
            _tabEdit.Visible = bEdit;
            _tabCAD.Visible = bCAD;
            _tabCADModel.Visible = bCAD;
            _tabCADElement.Visible = bCAD;
            _tabCAD3D.Visible = bCAD;

            _tabMapModel.Visible = bMap;
            _tabMapElement.Visible = bMap;
        }
        //Azioni del menu
        public void onClickMenu(object sender, EventArgs e)
        {
            // Chooses the command argument from the sender's runtime type name. A button passes
            // its Tag, which is null for a drop-down parent, so nothing is sent. A panel passes
            // the Tag of the item at index 0. A tab passes its current Text. If par stays null,
            // OnClick is not called.
            object par = null;
           
            if (sender.GetType().Name.Equals("RibbonButton"))
            {
                par = (csiMenu)(sender as RibbonButton).Tag;
            }
            if (sender.GetType().Name.Equals("RibbonComboBox"))
            {
                // The combo's menu is copied, and the copy's tag gets ".<1-based index>.<text>"
                // appended. For example, choosing the second entry "B" of a menu tagged "x" sends
                // tag "x.2.B". The append changes only the new object's field, so repeated
                // selections don't build up on the combo's own Tag.
                par = new csiMenu((csiMenu)(sender as RibbonComboBox).Tag);
                csiMenu menu = (par as csiMenu);
                menu.tag += "." + ((sender as RibbonComboBox).SelectedIndex+1).ToString() + "." + ((RibbonItemEventArgs)e).Item.Text;                
            }
            else if (sender.GetType().Name.Equals("RibbonPanel") )
            {
                //Prendo il primo pulsante visibile e invoco il suo codice
                RibbonPanel panel = sender as RibbonPanel;
                if (panel.Items.Count > 0)
                {
                    par = ((RibbonButton)panel.Items[0]).Tag;
                }
            }
            else if (sender.GetType().Name.Equals("RibbonTab"))
            {
                par = (sender as RibbonTab).Text;
            }
            if (par != null)
            {
                csiTaskManager.menu.OnClick(par);
            }
        }
    }
   
}
