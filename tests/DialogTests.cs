using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The wizards and dialogs that a command opens, driven on the running main window behind the licence check: each
    /// is completed as a user would and what it leaves in the model is checked.
    /// </summary>
    public class DialogTests
    {
        static void Stop(EvnoVo.frmMain main)
        {
            if (csiTaskManager.last != null) csiTaskManager.last.setModified(false);
            TestInstall.Stop(main);
        }

        static T Get<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        // New sewer model: its workflow opens the territory wizard, then the network wizard; what is chosen in them goes to the model
        [Fact]
        public void NewSewerModelRunsTheTerritoryAndNetworkWizards()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                csiComponent cmp = null;
                var shown = TestInstall.Drive(() => cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), true), f =>
                {
                    if (f is melnoMex.frmWizardTerrain)
                    {
                        // the groundwater level, as the property grid writes it
                        object d = Get<PropertyGrid>(f, "DataPropertyGrid").SelectedObject;
                        TypeDescriptor.GetProperties(d)["bFalda"].SetValue(d, true);
                        TypeDescriptor.GetProperties(d)["Zw"].SetValue(d, 2.5);
                        TypeDescriptor.GetProperties(d)["Comune"].SetValue(d, "PISA");
                        Get<Button>(f, "OKButton").PerformClick();
                    }
                    else if (f is melnoMex.frmWizardFgnNet)
                    {
                        Get<TextBox>(f, "NomeTextBox").Text = "ReteNord";
                        Get<NumericUpDown>(f, "LegPio1a_NumericUpDown").Value = 48;
                        Get<NumericUpDown>(f, "WpNumericUpDown").Value = 25;
                        Get<ComboBox>(f, "MetodoComboBox").SelectedItem = "Corrivazione";
                        // the standard types shipped in shared\tipologie\standard: the first (pvc) loaded on its page
                        Assert.Equal(new[] { "pvc", "pead", "ghisa", "acciaio" }, Get<ComboBox>(f, "cmbStdTipologie").Items.Cast<string>());
                        TabControl pages = Get<TabControl>(f, "WizardTabControl");
                        Button next = Get<Button>(f, "NextButton");
                        while (next.Enabled)
                        {
                            next.PerformClick();
                            if (pages.SelectedTab.Name == "TipologieTabPage") Get<Button>(f, "btnLoadStdTipologie").PerformClick();
                        }
                        Get<Button>(f, "EndButton").PerformClick();
                    }
                    else f.Close();
                });
                Assert.Equal(new[] { typeof(melnoMex.frmWizardTerrain), typeof(melnoMex.frmWizardFgnNet) }, shown);
                // the territory: its groundwater and the wizard's 1000 x 1000 m corners as control points
                Assert.True(cmp.getTerritorio().getVarB("Falda"));
                Assert.Equal(2.5, cmp.getTerritorio().getVarD("Zw"));
                point3D far = cmp.getTerritorio().loadCoords(0)[2];
                Assert.Equal(1000, far.x);
                Assert.Equal(1000, far.y);
                // the network: its name, the territory's comune, the method its calculation reads and the default pipe that new pipes copy
                Assert.Equal("ReteNord", cmp.getObject(csiComponent.csiType.FOGNATURA, 1).getName());
                Assert.Equal("PISA", cmp.getObject(csiComponent.csiType.FOGNATURA, 1).getVarS("Comune"));
                Assert.Equal("Corrivazione", ((csiCalcoloReteFognatura)cmp.getObject(csiComponent.csiType.CALCOLORETEFOGNATURA, 1)).Metodo);
                Assert.Equal(25, cmp.getDefaultObject(csiComponent.csiType.COLLETTORESCARICO).getVarD("Wp"));
                csiTipologia pvc = cmp.getTipologia("PVC-DN315");
                Assert.Equal(0.315, pvc.Forma2D.getDiametro(uSdM_L.m), 6);
                Assert.Equal(120, pvc.getParameter("Kgs"));
                // the model's rain law
                Assert.Equal(48, cmp.getObject(csiComponent.csiType.LEGGEPIOGGIA, 1).getVarD("a"));
            }
            finally { Stop(main); }
        }

        // The runoff network wizard (the wizard command on the network): name, rain law and default channel go to the model
        [Fact]
        public void RunoffNetworkWizardSetsNameRainLawAndDefaultChannel()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // a licensed domain: behind the check
            try
            {
                csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("ReteCanali"), Path.Combine(csiTaskManager.EdsDIR, "rete.can"), false);
                csiObject rete = cmp.getObject(csiComponent.csiType.CSIRETEDEFLUSSO, 1);
                var shown = TestInstall.Drive(() => csiActionCommand.ShowWizard(cmp, main, rete.csiType(), rete.ID), f =>
                {
                    if (!(f is melnoMex.frmWizardDefNet)) { f.Close(); return; }
                    Get<TextBox>(f, "NomeTextBox").Text = "Canali";
                    Get<NumericUpDown>(f, "LegPio1a_NumericUpDown").Value = 48;
                    Get<NumericUpDown>(f, "WpNumericUpDown").Value = 25;
                    Button next = Get<Button>(f, "NextButton");
                    while (next.Enabled) next.PerformClick();
                    Get<Button>(f, "EndButton").PerformClick();
                });
                Assert.Equal(new[] { typeof(melnoMex.frmWizardDefNet) }, shown);
                Assert.Equal("Canali", cmp.getObject(csiComponent.csiType.CSIRETEDEFLUSSO, 1).getName());
                Assert.Equal(48, cmp.getObject(csiComponent.csiType.LEGGEPIOGGIA, 1).getVarD("a"));
                // the channel that new channels copy (csiCanale registered by the domain)
                Assert.Equal(25, cmp.getDefaultObject(csiComponent.csiType.CSICANALE).getVarD("Wp"));
            }
            finally { Stop(main); }
        }

        // Apri Archivio > Tipologie (locked while hibernated: the command behind the button): the archive's tree
        // lists its typologies; a typology added to the archive shows in the count
        [Fact]
        public void ArchiveTreeListsTheArchiveClasses()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                csiActionCommand ac = new csiActionCommand(csiTaskManager.last, main);
                ac.cmd = csiActionCommand.cmd_MENU_COMMAND;
                ac.menu = csiTaskManager.menu.mnuMainArchivi.items.First(m => m.tag == "ArchivioTipologie");
                melnoMex.edsCommandManager.handleCommand(ac);
                Application.DoEvents();
                melnoMex.frmTreeViewEditor tree = Application.OpenForms.OfType<melnoMex.frmTreeViewEditor>().Single();
                csiComponent arc = (csiComponent)tree.getComponent();
                Assert.Same(csiTaskManager.openArchivio("tipologie"), arc);
                csiObject t = arc.getObject(csiComponent.csiType.TIPOLOGIA, 0);
                t.setDefault();
                arc.addNewObject(t);
                tree.RefreshView();
                string[] branches = tree.csiTreeView.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                Assert.Contains(t.objectName() + " (1)", branches);
                arc.setModified(false);
                tree.Close();
            }
            finally { Stop(main); }
        }

        // A list selection offered from the model or the shared archive: choosing the archive lists the archive's objects
        [Fact]
        public void SelectionFromTheSharedArchiveListsTheArchive()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
                csiComponent arc = csiTaskManager.openArchivio("tipologie");
                csiComponent listed = null;
                var shown = TestInstall.Drive(() => csiActionCommand.SelectByListEditor(cmp, main, "Tipologie", csiComponent.csiType.TIPOLOGIA, "", false, arc, false), f =>
                {
                    if (f is melnoMex.frmSelectArchivio)
                    {
                        Get<RadioButton>(f, "CondivisoRadioButton").Checked = true;
                        Get<Button>(f, "OKButton").PerformClick();
                    }
                    else
                    {
                        if (f is melnoMex.frmDataGridEditor) listed = ((melnoMex.frmDataGridEditor)f).component;
                        f.Close();
                    }
                });
                cmp.setModified(false);
                arc.setModified(false);
                Assert.Equal(new[] { typeof(melnoMex.frmSelectArchivio), typeof(melnoMex.frmDataGridEditor) }, shown);
                Assert.Same(arc, listed);
            }
            finally { Stop(main); }
        }

        // The sewage plant wizard (the wizard command on the plant): inhabitants and plant type go to the plant, which is
        // rebuilt with its flows; its Calcolo then sizes the stages on the template's pipe types and sludge concentration
        [Fact]
        public void SewagePlantWizardAndCalcolo()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // a licensed domain: behind the check
            try
            {
                csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Depuratore"), Path.Combine(csiTaskManager.EdsDIR, "impianto.dep"), false);
                csiObject imp = cmp.getObject(5037, 1);
                var shown = TestInstall.Drive(() => csiActionCommand.ShowWizard(cmp, main, imp.csiType(), imp.ID), f =>
                {
                    if (!(f is melnoMex.frmWizardImp)) { f.Close(); return; }
                    Get<NumericUpDown>(f, "numAbEq").Value = 12000;
                    Get<RadioButton>(f, "radioFgnMista").Checked = true;
                    Get<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal(new[] { typeof(melnoMex.frmWizardImp) }, shown);
                imp = cmp.getObject(5037, 1);
                Assert.Equal(12000, imp.getVarD("ab"));
                // a combined sewer: the plant is rebuilt with dilution 6
                Assert.Equal("mista", imp.getVarS("TipoFognatura"));
                Assert.Equal(6, imp.getVarD("Diluizione"));
                // Qn = Phi Cidr ab / 24 = 0.8 * 0.16 m3 * 12000 / 24 h = 64 m3/h
                Assert.Equal(64, imp.getVarD("Qn"), 6);
                csiActionCommand ac = imp.getCommands()["Calcolo"];
                Assert.Empty(TestInstall.Drive(() => { imp.ExecuteAction(null, ac.cmd, ac.param1, ac.param2, ac.param3); Application.DoEvents(); }, f => f.Close()));
                Application.OpenForms.OfType<melnoMex.frmCalculate>().Single().Close();
                // the digester: daily sludge volume Qfs * 100 / (Cfs * 1000) m3 at 4 %, required volume 35 days of it plus 40 %
                csiObject dig = cmp.getObject(279, 1);
                Assert.True(dig.getVarD("Qfs") > 0);
                Assert.Equal(dig.getVarD("Qfs") / 40, dig.getVarD("Vfs"), 6);
                Assert.Equal(dig.getVarD("Vfs") * 35 * 1.4, dig.getVarD("VminR"), 6);
                Assert.False(double.IsInfinity(imp.getVarD("Ptot")) || double.IsNaN(imp.getVarD("Ptot")));
            }
            finally { Stop(main); }
        }

        // New plant model: Nuovo's workflow opens the plant wizard; with trickling filters the plant is rebuilt as that
        // type, with its links, and its Calcolo sizes the filter and totals the power
        [Fact]
        public void NewTricklingFilterPlantFromTheWizardCalculates()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // a licensed domain: behind the check
            try
            {
                csiComponent cmp = null;
                var shown = TestInstall.Drive(() => cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Depuratore"), Path.Combine(csiTaskManager.EdsDIR, "impianto.dep"), true), f =>
                {
                    if (!(f is melnoMex.frmWizardImp)) { f.Close(); return; }
                    Assert.True(Get<RadioButton>(f, "radioFiltriPerc").Visible); // the plant's page is shown
                    Get<NumericUpDown>(f, "numAbEq").Value = 12000;
                    Get<RadioButton>(f, "radioFiltriPerc").Checked = true;
                    Get<Button>(f, "btnOK").PerformClick();
                });
                Assert.Contains(typeof(melnoMex.frmWizardImp), shown);
                csiObject imp = cmp.getObject(5037, 1);
                Assert.Equal("filtri percolatori", imp.getVarS("Tipo"));
                Assert.Equal(12000, imp.getVarD("ab"));
                Assert.NotNull(cmp.getObject(124, "Nome", "Filtro-Sed2"));
                csiActionCommand ac = imp.getCommands()["Calcolo"];
                Assert.Empty(TestInstall.Drive(() => { imp.ExecuteAction(null, ac.cmd, ac.param1, ac.param2, ac.param3); Application.DoEvents(); }, f => f.Close()));
                Application.OpenForms.OfType<melnoMex.frmCalculate>().Single().Close();
                // the filter takes 70 % of the BOD5 load at Fcv 0.4: Vmin = 0.7 * 60 g * 12000 / 1000 / 0.4 = 1260 m3
                csiObject filtro = cmp.getObject(289, 1);
                Assert.Equal(1260, filtro.getVarD("Vmin"), 6);
                Assert.True(filtro.getVarD("Volume") > 0);
                Assert.False(double.IsNaN(imp.getVarD("Ptot")));
            }
            finally { Stop(main); }
        }

        // New plant model; in the plant's data editor the inhabitants doubled and "Riconfigurare l'intero impianto?"
        // answered Yes: the stages are resized, the loads follow
        [Fact]
        public void ChangeOfInhabitantsAnsweredYesResizesThePlant()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // a licensed domain: behind the check
            try
            {
                csiComponent cmp = NewPlant(main);
                csiObject imp = cmp.getObject(5037, 1);
                double vmin = cmp.getObject(276, 1).getVarD("Vmin");
                GridItem ab = TestInstall.Row(main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last(), "ab");
                object[] args = { 10000, null };
                var shown = TestInstall.Drive(() => ab.GetType().GetMethod("SetValue").Invoke(ab, args), f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
                Assert.Single(shown);
                Assert.Equal(10000, imp.getVarD("ab"));
                // the oxidation tank's minimum volume follows the flow, twice as much
                Assert.Equal(2 * vmin, cmp.getObject(276, 1).getVarD("Vmin"), 6);
                // phosphorus Cph * ab / 1000 = 2 g * 10000 / 1000 = 20 kg/d
                Assert.Equal(20, imp.getVarD("Qph"), 6);
            }
            finally { Stop(main); }
        }

        // New plant model: its data editor's Disegna schema draws the plant's stages in the CAD view
        [Fact]
        public void PlantSchemeDrawsInTheCadView()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // a licensed domain: behind the check
            try
            {
                csiComponent cmp = NewPlant(main);
                TestInstall.Drive(() => { main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last().execCommand("Disegna schema"); Application.DoEvents(); }, f => Assert.Fail(f.Text));
                var figures = Application.OpenForms.OfType<lorveTro.frmCAD>().Single().edsCAD.CsiDraw.ActiveDocument.ActiveLayOut.Entities.Select(f => f.Label);
                Assert.Contains(cmp.getObject(276, 1).getLink(), figures); // the oxidation tank
            }
            finally { Stop(main); }
        }

        // a new plant model (Nuovo), its wizard taken as it is (5000 inhabitants, activated sludge), and the plant's data editor
        static csiComponent NewPlant(EvnoVo.frmMain main)
        {
            csiComponent cmp = null;
            TestInstall.Drive(() => cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Depuratore"), Path.Combine(csiTaskManager.EdsDIR, "impianto.dep"), true),
                f => { if (f is melnoMex.frmWizardImp) Get<Button>(f, "btnOK").PerformClick(); else f.Close(); });
            csiObject imp = cmp.getObject(5037, 1);
            melnoMex.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, imp.csiType(), imp.ID));
            return cmp;
        }

        // The water network wizard (the wizard command on the network): its name and pipe roughness formula go to the model
        [Fact]
        public void WaterNetworkWizardSetsNameAndFormula()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // a licensed domain: behind the check
            try
            {
                csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Acquedotto"), Path.Combine(csiTaskManager.EdsDIR, "rete.acq"), false);
                csiObject rete = cmp.getMainObject();
                var shown = TestInstall.Drive(() => csiActionCommand.ShowWizard(cmp, main, rete.csiType(), rete.ID), f =>
                {
                    if (!(f is melnoMex.frmWizardAcqNet)) { f.Close(); return; }
                    object d = Get<PropertyGrid>(f, "DataPropertyGrid").SelectedObject;
                    TypeDescriptor.GetProperties(d)["Nome"].SetValue(d, "Alto");
                    TypeDescriptor.GetProperties(d)["FormulaScabrezza"].SetValue(d, "Hazen-Williams");
                    Get<Button>(f, "OKButton").PerformClick();
                });
                Assert.Equal(new[] { typeof(melnoMex.frmWizardAcqNet) }, shown);
                Assert.Equal("Alto", cmp.getMainObject().getName());
                Assert.Equal("Hazen-Williams", cmp.getObject((int)csiInterfaceLib.DataType.dAcqCalcolo, 1).getVarS("Formula"));
            }
            finally { Stop(main); }
        }

        // Cerca in the list of a model's manholes: the search window finds the row holding the text
        [Fact]
        public void ListSearchFindsTheRowWithTheText()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
                string net = cmp.getMainObject().getLink();
                foreach (string n in new[] { "P1", "P2", "P3" })
                    csiPozzettoFogna.add(cmp, new point3D(1000, 2000), net, "").Nome = n;
                melnoMex.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSectionList, csiComponent.csiType.POZZETTOFOGNA, 0));
                Application.DoEvents();
                melnoMex.frmDataGridEditor list = Application.OpenForms.OfType<melnoMex.frmDataGridEditor>().Single();
                AllItems(list).First(i => i.Name == "FindToolStripButton").PerformClick();
                Application.DoEvents();
                melnoMex.frmListSearch search = Application.OpenForms.OfType<melnoMex.frmListSearch>().Single();
                Get<TextBox>(search, "SearchTextBox").Text = "p2";
                Get<Button>(search, "SearchButton").PerformClick();
                DataGridView grid = Get<DataGridView>(list, "dataGridView");
                Assert.Equal("P2", grid.CurrentRow.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).First(v => v.StartsWith("P")));
                search.Hide();
                list.Close();
                cmp.setModified(false);
            }
            finally { Stop(main); }
        }

        static IEnumerable<ToolStripItem> AllItems(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is ToolStrip) foreach (ToolStripItem i in ((ToolStrip)x).Items) yield return i;
                foreach (ToolStripItem i in AllItems(x)) yield return i;
            }
        }
    }
}
