using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using brineLix;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// Each export started from its command code through brineLix.edsCommandManager on a model made for it
    /// by csiTaskManager, and its file read back.
    /// </summary>
    public class ExportTests
    {
        // Acquedotto and Fognatura are locked without a licence (getDomainEnabled), so the model is made
        // behind the check, as csiTaskManager.OpenCsiComponent makes it once the domain is enabled.
        static csiComponent NewModel(string ext)
        {
            string dir = TestInstall.Create();
            try { csiTaskManager.initialize(false, null); } catch (ArgumentException) { } // the domains stay loaded from the first test
            string file = Path.Combine(dir, "rete." + ext);
            File.Copy(Path.Combine(dir, "modules", csiTaskManager.DomainsInfo.First(d => d.extension == ext).applications[0].code, "models", "default." + ext), file);
            int code = csiComponent.getTypeCsiFile(file);
            csiComponent c = csiTaskManager.createDomainByFile(code, false, "");
            c.FileName = file;
            c.handleCommand = new csiComponent.handleCommandFunction(csiConsoleCommandManager.handleCommand);
            c.subComponents.Add(new edsApp(c));
            foreach (csiConfigObject o in csiTaskManager.getDomainApplicationConfigObjs(code, ext, 1))
                if (c.getCsiTypeByName(o.typename) == 0) c.registerObject(o.typename, false);
            c.registerObjects();
            c.app = csiTaskManager.app;
            c.Load(file, true);
            return c;
        }

        static csiComponent NewAcq()
        {
            csiComponent c = NewModel("acq");
            csiPozzettoAcquedotto.add(c, "N1", 100, 200, 10, "", 0, 0);
            csiPozzettoAcquedotto.add(c, "N2", 150, 260, 9, "", 0, 0);
            csiCondotta.add(c, "C1", new[] { new point3D(100, 200, 10), new point3D(150, 260, 9) });
            return c;
        }

        static csiComponent NewFgn()
        {
            csiComponent c = NewModel("fgn");
            c.addNewObject(c.getObject(csiComponent.csiType.TERRITORIO, 0));
            csiPozzettoFogna p1 = csiPozzettoFogna.add(c, new point3D(100, 200, 10), "", "");
            p1.Nome = "P1";
            csiPozzettoFogna p2 = csiPozzettoFogna.add(c, new point3D(150, 260, 9), "", "");
            p2.Nome = "P2";
            csiTipologia t = (csiTipologia)c.getObject(208, 0);
            t.Nome = "PVC400";
            t.Elemento = "CollettoreScarico";
            t.setVar("Forma2D", "Circolare cava;0.4;0.02");
            t.Parametri = "Kms=70";
            c.addNewObject(t);
            csiCollettoreScarico k = csiCollettoreScarico.add(c, "K1", new[] { new point3D(100, 200, 8), new point3D(150, 260, 7) });
            k.Tipologia = "PVC400";
            return c;
        }

        // The export window (frmExport) takes the output file from its static filenameOut; a timer on the
        // window's message loop presses Esporta and then Chiudi, as the user would.
        static void RunDialog(csiComponent c, int cmd, string fileOut)
        {
            frmExport.filenameOut = fileOut;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.OfType<frmExport>().FirstOrDefault();
                if (f == null) return;
                t.Stop();
                ((Button)f.Controls.Find("btnExport", true)[0]).PerformClick();
                f.Close();
            };
            t.Start();
            Run(c, cmd, 0);
            t.Dispose();
        }

        static Dictionary<string, string> Run(csiComponent c, int cmd, int mode)
        {
            csiActionCommand ac = new csiActionCommand(c, null);
            ac.cmd = cmd;
            ac.mode = mode;
            return edsCommandManager.handleCommand(ac);
        }

        [Fact]
        public void KmlExportWritesPlacemarksOfNodesAndPipes()
        {
            csiComponent c = NewAcq();
            Run(c, csiActionCommand.cmd_EXPORT_KML, 1);
            string kml = Path.ChangeExtension(c.getActiveFileName(0), "kml");
            Assert.True(File.Exists(kml), kml);
            XDocument d = XDocument.Load(kml);
            var names = d.Descendants().Where(e => e.Name.LocalName == "Placemark")
                .Select(p => p.Elements().First(e => e.Name.LocalName == "name").Value).ToList();
            Assert.Contains("N1", names);
            Assert.Contains("N2", names);
            Assert.Contains("C1", names);
        }
    
        [Fact]
        public void SwmmExportWritesJunctionsAndConduits()
        {
            csiComponent c = NewFgn();
            string inp = Path.ChangeExtension(c.getActiveFileName(0), "inp");
            RunDialog(c, csiActionCommand.cmd_EXPORT_SWMM, inp);
            Assert.True(File.Exists(inp), inp);
            string[] lines = File.ReadAllLines(inp);
            Func<string, string[]> section = n => lines.SkipWhile(l => l.Trim() != n).Skip(1)
                .TakeWhile(l => !l.StartsWith("[")).Where(l => l.Trim() != "" && !l.StartsWith(";")).ToArray();
            Assert.Contains(section("[JUNCTIONS]").Concat(section("[OUTFALLS]")), l => l.StartsWith("P1"));
            Assert.Contains(section("[CONDUITS]"), l => l.StartsWith("K1"));
        }

        [Fact]
        public void IfcExportWritesEntitiesThroughNet2Ifc()
        {
            csiComponent c = NewAcq();
            c.Save();
            // Ifc.export runs EdsDIR\tools\Net2Ifc.exe: the built layout has it there, the test installation has not.
            string tools = Path.Combine(csiTaskManager.EdsDIR, "tools");
            Directory.CreateDirectory(tools);
            foreach (string f in Directory.GetFiles(Path.Combine(TestInstall.Root, "006_EvnoVo", "bin", "Debug", "tools")))
                File.Copy(f, Path.Combine(tools, Path.GetFileName(f)));
            string ifc = Path.ChangeExtension(c.getActiveFileName(0), "ifc");
            RunDialog(c, csiActionCommand.cmd_EXPORT_IFC, ifc);
            Assert.True(File.Exists(ifc), ifc);
            string[] entities = File.ReadAllLines(ifc).Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^#\d+=IFC")).ToArray();
            Assert.Contains(entities, l => l.Contains("'N1'"));
            Assert.Contains(entities, l => l.Contains("'C1'"));
        }
    
        [Fact]
        public void XlsExportWritesSheetsWithManholesAndSewers()
        {
            csiComponent c = NewFgn();
            string xlsx = Path.ChangeExtension(c.getActiveFileName(0), "xlsx");
            RunDialog(c, csiActionCommand.cmd_EXPORT_EXCEL, xlsx);
            Assert.True(File.Exists(xlsx), xlsx);
            using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(xlsx, false))
            {
                var wb = doc.WorkbookPart;
                var sheets = wb.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().ToList();
                Assert.Contains(sheets, sh => sh.Name == "Pozzetti");
                Assert.Contains(sheets, sh => sh.Name == "Collettori");
                Func<string, List<string>> texts = name =>
                {
                    var ws = (DocumentFormat.OpenXml.Packaging.WorksheetPart)wb.GetPartById(sheets.First(sh => sh.Name == name).Id);
                    var sst = wb.SharedStringTablePart == null ? null : wb.SharedStringTablePart.SharedStringTable;
                    return ws.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(cell =>
                        cell.DataType != null && cell.DataType.Value == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString
                            ? sst.ElementAt(int.Parse(cell.CellValue.Text)).InnerText : cell.InnerText).ToList();
                };
                Assert.Contains("P1", texts("Pozzetti"));
                Assert.Contains("P2", texts("Pozzetti"));
                Assert.Contains("K1", texts("Collettori"));
            }
        }

        // The invoice's "Esporta" command (157) opens frmExportFattura through the bridge handler, as in the
        // program; a timer presses Esporta and closes the message box the form shows after the export.
        [Fact]
        public void FatturaElettronicaExportWritesSellerBuyerLinesAndTotals()
        {
            csiComponent c = NewModel("studio");
            c.checkSingleObj(3091); // the studio record, as OpenCsiComponent makes it for checkSingle types
            foreach (string[] v in new[] { new[] { "1", "Studio Rossi", "01234567890" }, new[] { "2", "Bianchi srl", "09876543210" } })
            {
                csiAnagrafica a = csiAnagrafica.add(c, "Generico", v[0]);
                a.RagioneSociale = v[1];
                a.PIVA = v[2];
                Assert.Equal(v[1], a.Nominativo); // read once, as the data editor does, so the column holds it
            }
            ((csiStudioTecnico)c.getObject(3091, 1)).Intestatario = "Studio Rossi";
            csiCliente cli = (csiCliente)c.getObject(641, 0);
            cli.Codice = "C1";
            cli.Nominativo = "Bianchi srl";
            c.addNewObject(cli);
            csiCodiceImposta iva = (csiCodiceImposta)c.getObject(246, 0);
            iva.Nome = "IVA22";
            iva.Descrizione = "IVA 22%";
            iva.Percentuale = 22;
            c.addNewObject(iva);
            csiFatturaVendita f = csiFatturaVendita.add(c, DateTime.Today, "C1", "Progetto", 0, 22);
            c.setCurrentObject(f); // as "Dettagli" does; its list editor then adds each line as a new object
            foreach (Tuple<string, double, double> r in new[] { Tuple.Create("Relazione", 100.0, 2.0), Tuple.Create("Rilievo", 50.0, 1.0) })
            {
                csiVoceFatturaVendita v = (csiVoceFatturaVendita)c.getObject(597, 0);
                v.setDefault();
                v.Descrizione = r.Item1;
                v.PrezzoU = r.Item2;
                v.Qta = r.Item3;
                v.codIVA = "IVA22";
                c.addNewObject(v);
            }
            c.handleCommandBridge = new csiComponent.handleCommandFunction(edsCommandManager.handleCommand);

            bool clicked = false;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(o => o.GetType().Name == "MessageBoxForm").ToList()) box.Close();
                Form ff = Application.OpenForms.OfType<frmExportFattura>().FirstOrDefault();
                if (ff != null && !clicked)
                {
                    clicked = true;
                    ff.BeginInvoke(new Action(((Button)ff.Controls.Find("btnExport", true)[0]).PerformClick));
                }
            };
            t.Start();
            f.ExecuteAction(null, f.getCommands()["Esporta"].cmd, 0, 0, "");
            t.Dispose();

            string xml = Path.Combine(Path.GetDirectoryName(c.FileName), "FATOUT", "export", "fatt_" + f.Numero + ".xml");
            Assert.True(File.Exists(xml), xml);
            XDocument d = XDocument.Load(xml);
            Func<string, List<string>> all = n => d.Descendants().Where(e => e.Name.LocalName == n).Select(e => e.Value).ToList();
            Func<string, string, string> inside = (p, n) => d.Descendants().First(e => e.Name.LocalName == p)
                .Descendants().First(e => e.Name.LocalName == n).Value;
            Assert.Equal("Studio Rossi", inside("CedentePrestatore", "Denominazione"));
            Assert.Equal("01234567890", inside("CedentePrestatore", "IdCodice"));
            Assert.Equal("Bianchi srl", inside("CessionarioCommittente", "Denominazione"));
            Assert.Equal("09876543210", inside("CessionarioCommittente", "IdCodice"));
            Assert.Equal(new[] { "Relazione", "Rilievo" }, all("Descrizione"));
            Assert.Equal(new[] { 200m, 50m }, all("PrezzoTotale").Select(v => decimal.Parse(v, System.Globalization.CultureInfo.InvariantCulture)));
            Assert.Equal(305m, decimal.Parse(all("ImportoTotaleDocumento").Single(), System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(55m, all("Imposta").Sum(v => decimal.Parse(v, System.Globalization.CultureInfo.InvariantCulture)));
        }

        // the value typed into the row of the property in the form's property grid, as a user enters it
        static void Type(Form f, string name, object value)
        {
            GridItem item = TestInstall.Row(f, name);
            object[] args = { value, null };
            Assert.True((bool)item.GetType().GetMethod("SetValue").Invoke(item, args), name + ": " + args[1]);
        }

        // a new network model (Nuovo) behind the licence check, its wizards answered by onWizard (the territory's with OK)
        static csiComponent NewNetwork(string domain, string file, Action<Form> onWizard)
        {
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            csiComponent c = null;
            TestInstall.Drive(() => c = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain(domain), Path.Combine(csiTaskManager.EdsDIR, file), true), f =>
            {
                if (f is melnoMex.frmWizardTerrain) ((Button)f.Controls.Find("OKButton", true)[0]).PerformClick();
                else onWizard(f);
            });
            return c;
        }

        // Nuovo sewer model whose network wizard loads the standard types "pead" on their page and goes on to its end,
        // handing each page reached to onPage
        static csiComponent NewSewer(Action<Form, string> onPage)
        {
            return NewNetwork("Fognatura", "rete.fgn", f =>
            {
                if (!(f is melnoMex.frmWizardFgnNet)) { f.Close(); return; }
                ((ComboBox)f.Controls.Find("cmbStdTipologie", true)[0]).SelectedItem = "pead";
                TabControl pages = (TabControl)f.Controls.Find("WizardTabControl", true)[0];
                Button next = (Button)f.Controls.Find("NextButton", true)[0];
                while (next.Enabled)
                {
                    next.PerformClick();
                    if (pages.SelectedTab.Name == "TipologieTabPage") ((Button)f.Controls.Find("btnLoadStdTipologie", true)[0]).PerformClick();
                    onPage(f, pages.SelectedTab.Name);
                }
                ((Button)f.Controls.Find("EndButton", true)[0]).PerformClick();
            });
        }

        // The sewer wizard's COLLETTORE page lists the loaded standard type's category and type; its Dotazione goes to the
        // calculation options and the type to the default pipe
        [Fact]
        public void SewerWizardsPipePageListsTheLoadedTypeAndKeepsItsValues()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                string[] categories = null, types = null;
                csiComponent c = NewSewer((f, page) =>
                {
                    if (page != "CollettoreTabPage") return;
                    categories = ((ComboBox)f.Controls.Find("CategoriaComboBox", true)[0]).Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    types = ((ComboBox)f.Controls.Find("TipoCollettoreComboBox", true)[0]).Items.Cast<csiTipologia>().Select(t => t.Nome).ToArray();
                    ((NumericUpDown)f.Controls.Find("DotazioneNumericUpDown", true)[0]).Value = 250;
                });
                Assert.Equal(new[] { "Materiali.tubazioni.pead" }, categories);
                Assert.Equal(new[] { "PEAD-DN315" }, types);
                Assert.Equal(250, c.getObject(csiComponent.csiType.CALCOLORETEFOGNATURA, 1).getVarD("Dotazione"));
                Assert.Equal("PEAD-DN315", c.getDefaultObject(csiComponent.csiType.COLLETTORESCARICO).getVarS("Tipologia"));
            }
            finally { TestInstall.Stop(main); }
        }

        // Nuovo sewer model whose network wizard loads the standard types "pead"; a pipe of its type PEAD-DN315
        // between two manholes; Progetto > Azioni > SWMM writes the .inp with the manholes and the pipe
        [Fact]
        public void SewerModelWithTheWizardsStandardTypeExportsSwmm()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent c = null;
            try
            {
                c = NewSewer((f, page) => { });
                csiPozzettoFogna.add(c, new point3D(100, 200, 10), "", "").Nome = "P1";
                csiPozzettoFogna.add(c, new point3D(150, 260, 9), "", "").Nome = "P2";
                csiCollettoreScarico k = csiCollettoreScarico.add(c, "K1", new[] { new point3D(100, 200, 8), new point3D(150, 260, 7) });
                System.ComponentModel.TypeDescriptor.GetProperties(k)["Tipologia"].SetValue(k, "PEAD-DN315");
                string inp = Path.Combine(csiTaskManager.EdsDIR, "rete.inp");
                frmExport.filenameOut = inp;
                ProgettoTests.Click(main, "SWMM", f => { if (f is frmExport) ((Button)f.Controls.Find("btnExport", true)[0]).PerformClick(); f.Close(); });
                string[] lines = File.ReadAllLines(inp);
                Assert.Contains(lines, l => l.StartsWith("P1"));
                Assert.Contains(lines, l => l.StartsWith("K1"));
            }
            finally { TestInstall.Stop(main); }
        }

        // Lista > Nuovo on the open types list: a water pipe type, an extruded solid whose section is entered in the Forma 2D dialog
        static void NewPipeType(EvnoVo.frmMain main, string name, string diameter)
        {
            ListTests.New(main, f =>
            {
                if (f is melnoMex.frmDataEditor)
                {
                    Type(f, "Nome", name);
                    Type(f, "Elemento", "Condotta");
                    Type(f, "TipoGeometria", "Solido estruso");
                    EditForma2D(f);
                    ListTests.Item(f, "AcceptToolStripButton").PerformClick();
                }
                else if (f.Text == "Forma 2D") { Type(f, "Diametro", diameter); Type(f, "Spessore", "5"); f.AcceptButton.PerformClick(); }
                else f.Close();
            });
        }

        // Definisci parametri in the type's editor: the names of the parameters it lists; the value typed for the one at row, and Salva
        internal static List<string> DefineParameter(EvnoVo.frmMain main, csiTipologia t, int row, string value)
        {
            melnoMex.edsCommandManager.handleCommand(new csiActionCommand(t.component, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, t.csiType(), t.ID));
            main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last().execCommand("Definisci parametri");
            melnoMex.frmParametersEditor2 p = Application.OpenForms.OfType<melnoMex.frmParametersEditor2>().Single();
            DataGridView grid = TestInstall.All(p).OfType<DataGridView>().Single();
            List<string> names = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToList();
            grid.Rows[row].Cells[2].Value = value;
            TestInstall.All(p).OfType<Button>().First(b => b.Text == "Salva").PerformClick();
            return names;
        }

        // the ... button of the editor's Forma 2D row
        static void EditForma2D(Form f)
        {
            GridItem forma = TestInstall.Row(f, "Forma2D");
            forma.GetType().GetMethod("EditValue").Invoke(forma, new object[] { TestInstall.All(f).OfType<System.Windows.Forms.Design.IWindowsFormsEditorService>().First() });
        }

        // Archivi > Tipologie: a pipe type made with Lista > Nuovo and reopened with a double click shows its extruded solid
        // and Forma 2D; a section changed there keeps the digits entered; Definisci parametri lists the archive's parameters
        [Fact]
        public void PipeTypeReopenedInTheTypesArchiveKeepsItsSectionAndListsItsParameters()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent arc = null;
            try
            {
                csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
                csiActionCommand ac = new csiActionCommand(csiTaskManager.last, main);
                ac.cmd = csiActionCommand.cmd_MENU_COMMAND;
                ac.menu = csiTaskManager.menu.mnuMainArchivi.items.First(m => m.tag == "ArchivioTipologie");
                melnoMex.edsCommandManager.handleCommand(ac);
                arc = csiTaskManager.openArchivio("tipologie");
                ListTests.OpenList(main, arc, csiComponent.csiType.TIPOLOGIA);
                NewPipeType(main, "PE125", "0.16");
                csiTipologia t = arc.getTipologia("PE125");
                melnoMex.edsCommandManager.handleCommand(new csiActionCommand(arc, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, t.csiType(), t.ID));
                melnoMex.frmDataEditor ed = main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last();
                Assert.Equal("Solido estruso", TestInstall.Row(ed, "TipoGeometria").Value);
                TestInstall.Drive(() => EditForma2D(ed), f => { Type(f, "Diametro", "0.125"); f.AcceptButton.PerformClick(); });
                Assert.Equal("Circolare cava;0.125;5", t.getVarS("Forma2D"));
                ed.execCommand("Definisci parametri");
                DataGridView grid = TestInstall.All(Application.OpenForms.OfType<melnoMex.frmParametersEditor2>().Single()).OfType<DataGridView>().Single();
                Assert.Equal(new[] { "Kcw", "Kgs", "Khw", "Kms" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
            }
            finally { arc?.setModified(false); TestInstall.Stop(main); }
        }

        // Nuovo water model (its wizard's default formula, Gauckler-Strickler, which the exports take as Manning's); a pipe
        // type made in the types' list: its element, an extruded solid and, in the Forma 2D dialog, its section; a pipe of that type between two nodes. Reti pressione shows the missing
        // coefficient in the message list; once Definisci parametri on the type gives its Kms, Epanet writes the nodes
        // and the pipe to the .inp and Reti pressione to the new pressure network
        [Fact]
        public void WaterPipeTypeGivenSectionAndRoughnessInItsEditorExportsEpanetAndPressureNetwork()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent c = null;
            try
            {
                c = NewNetwork("Acquedotto", "acqua.acq", f =>
                {
                    if (f is melnoMex.frmWizardAcqNet) ((Button)f.Controls.Find("OKButton", true)[0]).PerformClick();
                    else f.Close();
                });
                Form list = ListTests.OpenList(main, c, csiComponent.csiType.TIPOLOGIA);
                NewPipeType(main, "PE160", "0.16");
                list.Close(); // back to the model's window, whose Progetto tab holds the exports
                csiTipologia t = c.getTipologia("PE160");
                Assert.Equal("Circolare cava;0.16;5", t.getVarS("Forma2D"));
                csiPozzettoAcquedotto.add(c, "N1", 100, 200, 10, "", 0, 0);
                csiPozzettoAcquedotto.add(c, "N2", 150, 260, 9, "", 0, 0);
                csiCondotta k = csiCondotta.add(c, "C1", new[] { new point3D(100, 200, 10), new point3D(150, 260, 9) });
                System.ComponentModel.TypeDescriptor.GetProperties(k)["Tipologia"].SetValue(k, "PE160");
                var shown = new List<Type>();
                ProgettoTests.Click(main, "Reti pressione", f => { shown.Add(f.GetType()); f.Close(); });
                Assert.Contains(typeof(melnoMex.frmMessageList), shown); // no Kms yet

                Assert.Equal(new[] { "Kcw", "Kgs", "Khw", "Kms" }, DefineParameter(main, t, 3, "0.011"));
                main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last().Close();
                main.MdiChildren.OfType<melnoMex.frmTreeViewEditor>().First(w => w.getComponent() == c).Activate(); // the water model's window again
                Application.DoEvents();

                ProgettoTests.Click(main, "Epanet", f => f.Close());
                string[] inp = File.ReadAllLines(Path.Combine(csiTaskManager.EdsDIR, "acqua.inp"));
                Assert.Contains(inp, l => l.Trim().StartsWith("N1"));
                Assert.Contains(inp, l => l.Trim().StartsWith("C1"));
                ProgettoTests.Click(main, "Reti pressione", f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick()); // overwrite
                csiComponent rp = csiTaskManager.Domains.Last(d => d.FileName.EndsWith(".pressnet"));
                Assert.Equal("N1", rp.getObject(rp.getCsiTypeByName("RPNodo"), 1).getName());
                Assert.Equal("C1", rp.getObject(rp.getCsiTypeByName("RPTratto"), 1).getName());
            }
            finally { TestInstall.Stop(main); }
        }

        // A sewer whose type has no Manning coefficient: SaveAsSWMMInp reports the error and returns false,
        // and the export window must not then report success.
        [Fact]
        public void SwmmExportWithoutManningCoefficientReportsNoSuccess()
        {
            csiComponent c = NewFgn();
            ((csiTipologia)c.getObject(208, "Nome", "PVC400")).Parametri = "Kms=0";
            List<string> messages = new List<string>();
            c.handleCommand = ac => { messages.Add(ac.title); return null; };
            string inp = Path.ChangeExtension(c.getActiveFileName(0), "inp");
            RunDialog(c, csiActionCommand.cmd_EXPORT_SWMM, inp);
            Assert.Contains(messages, m => m.StartsWith("Errore di schematizzazione del modello"));
            Assert.DoesNotContain("Esportazione eseguita con successo", messages);
            Assert.False(File.Exists(inp));
        }
    }
}
