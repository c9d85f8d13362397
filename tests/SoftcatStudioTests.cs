using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// SofTCatStudio started as "EvnoVo.exe SS" starts it (no licence: hibernated): each toolbox tab's calculator opened
    /// from its button and calculated from its data editor as a user types the values, the App entries, and a studio
    /// model made with Nuovo behind the licence check.
    /// </summary>
    public class SoftcatStudioTests
    {
        // the toolbox button of the tab, clicked; the data editor it opens (a note on input still missing is closed)
        static frmDataEditor Open(EvnoVo.frmMain main, string tab, string text)
        {
            TestInstall.Drive(() => TestInstall.Click(TestInstall.Button(main, tab, text)), d => d.Close());
            return (frmDataEditor)main.ActiveMdiChild;
        }

        // a message the calculator shows meanwhile fails the test with its text
        static void Answer(Form d)
        {
            throw new Exception("" + d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d));
        }

        // the value typed into the editor's row of the property, as a user enters it (the editor then recalculates)
        internal static void Type(frmDataEditor editor, string name, object value)
        {
            GridItem item = TestInstall.Row(editor, name);
            object[] args = { value, null };
            TestInstall.Drive(() => item.GetType().GetMethod("SetValue").Invoke(item, args), Answer);
            Assert.True(args[1] == null, name + ": " + args[1]);
        }

        // Lista > Nuovo on the active list: the new element's editor, the values typed, Accetta
        static void Nuovo(EvnoVo.frmMain main, params string[] values)
        {
            ListTests.New(main, d =>
            {
                for (int i = 0; i < values.Length; i += 2) Type((frmDataEditor)d, values[i], values[i + 1]);
                ListTests.Item(d, "AcceptToolStripButton").PerformClick();
            });
        }

        // the toolbox started, its tab's button opens the calculator, the values typed are calculated
        static void Calcola(string tab, string text, Action<frmDataEditor> check)
        {
            EvnoVo.frmMain main = TestInstall.StartMain(new appSoftcatStudio());
            try { check(Open(main, tab, text)); }
            finally { TestInstall.Stop(main); }
        }

        [Fact]
        public void StartsHibernatedWithTheToolboxAndTheStudioTabCalculatesTheFee()
        {
            EvnoVo.frmMain main = TestInstall.StartMain(new appSoftcatStudio());
            try
            {
                Assert.Equal("SofTCatStudio 2024", main.Text);
                Assert.Equal(new[] { "Home", "Studio", "Idraulica", "Strutture", "Geotecnica", "Impianti", "Topografia" },
                    main.Controls.OfType<Ribbon>().Single().Tabs.Where(t => t.Visible).Select(t => t.Text).ToArray());
                Assert.True(csiTaskManager.bHybernate);
                Assert.False(TestInstall.Button(main, "Home", "Nuovo").Enabled);

                // DM 17/06/2016: V = 1,000,000 EUR, P = 0.03 + 10/V^0.4 = 0.0698107; E.01 (G = 0.65);
                // QbII.01 0.23 + QcI.01 0.32: CP = V*P*G*(0.23 + 0.32) = 24957.33 EUR
                frmDataEditor f = Open(main, "Studio", "Compenso");
                Type(f, "Importo", "1000000");
                Type(f, "QbII01", true);
                Type(f, "QcI01", true);
                csiCalcCompensoDM17 c = (csiCalcCompensoDM17)f.csiObj;
                Assert.Equal(6.98107, c.Percentuale, 5);
                Assert.Equal(0.65, c.GradoComplessità, 6);
                Assert.Equal(55, c.PercentualeCompenso, 6);
                Assert.Equal(24957.33, c.Compenso, 2);
            }
            finally { TestInstall.Stop(main); }
        }

        // Gauckler-Strickler, rectangular channel B 2 m, depth 1 m, Ks 70, slope 0.1 %: A = 2, R = 2/4 = 0.5 m,
        // Q = 70 * 2 * 0.5^(2/3) * 0.001^0.5 = 2.789 m3/s, V = Q/A = 1.394 m/s
        [Fact]
        public void IdraulicaRectangularChannelUniformFlow()
        {
            Calcola("Idraulica", "Rettangolare", f =>
            {
                Type(f, "B", "2"); Type(f, "H", "1.5"); Type(f, "K", "70"); Type(f, "Pendenza", "0.1"); Type(f, "h", "1");
                csiVerIdrUniformePeloLiberoRett c = (csiVerIdrUniformePeloLiberoRett)f.csiObj;
                Assert.Equal(2.789, c.Q, 3);
                Assert.Equal(1.394, c.V, 3);
            });
        }

        // NTC 2018 3.4: zone II at 500 m, qsk = 0.85 * (1 + (500/481)^2) = 1.7685 kN/m2; normal exposure Ce = 1, Ct = 1;
        // a 40 deg pitch: mu1 = 0.8 * (60 - 40)/30 = 0.5333, qs = 0.9432 kN/m2
        [Fact]
        public void StruttureSnowLoadOnARoof()
        {
            Calcola("Strutture", "Neve", f =>
            {
                Type(f, "Zona", "Zona II"); Type(f, "Hsito", "500"); Type(f, "Esposizione", "Topografia normale"); Type(f, "alfa", "40");
                csiCalcAzioniNeve c = (csiCalcAzioniNeve)f.csiObj;
                Assert.Equal(1.7685, c.qsk, 4);
                Assert.Equal(1.0, c.Ce, 6);
                Assert.Equal(0.9432, c.qs, 4);
            });
        }

        // UNI EN 12056-3: 150 m2 of roof at 180 mm/h (0.05 l/s m2) give Q = 7.5 l/s; one 80 mm pipe filled to 0.33
        // carries 5.9 l/s (prospetto 7), too little; a 90 mm one 8.1 l/s
        [Fact]
        public void ImpiantiRainPipeSize()
        {
            Calcola("Impianti", "Pluviali", f =>
            {
                Type(f, "ip", "180"); Type(f, "Superficie", "150"); Type(f, "Numero", "1"); Type(f, "Riempimento", "0.33"); Type(f, "Diametro", "80");
                csiCalcPluviali c = (csiCalcPluviali)f.csiObj;
                Assert.Equal(7.5, c.Qtot, 6);
                Assert.Equal(5.9, c.Qmax, 6);
                Assert.Equal("pluviali insufficienti", c.Verifica);
                Type(f, "Diametro", "90");
                Assert.Equal(8.1, c.Qmax, 6);
                Assert.Equal("verifica soddisfatta", c.Verifica);
            });
        }

        // A = 100 m, R = 200 m: L = A^2/R = 50 m, tau = L/(2R) = 0.125 rad,
        // X = L (1 - tau^2/10 + tau^4/216) = 49.9219 m, Y = L (tau/3 - tau^3/42 + tau^5/1320) = 2.0810 m
        [Fact]
        public void TopografiaClothoid()
        {
            Calcola("Topografia", "Clotoide", f =>
            {
                Type(f, "A", "100"); Type(f, "R", "200");
                csiCalcClotoide c = (csiCalcClotoide)f.csiObj;
                Assert.Equal(50.0, c.L, 6);
                Assert.Equal(0.125, c.tau, 6);
                Assert.Equal(49.9219, c.Xf, 4);
                Assert.Equal(2.0810, c.Yf, 4);
            });
        }

        // Terzaghi under a 2 x 2 m footing 50 cm thick at 1 m depth, on the borehole S1 of Sondaggi (one layer, gamma 18,
        // phi 30 deg, no water table), G 500 and Q 200 kN in A1+M1+R3: Nq = 22.46, Ngamma = (Nq - 1) tan(1.4 phi) = 19.32,
        // qlim = 0.5*2*18*19.32 + 1*18*22.46 = 751.94 kPa; Ed = (500 + 2*2*0.5*25)*1.3 + 200*1.5 = 1015 kN,
        // Rd = 4 * 751.94 / 2.3 = 1307.73 kN
        [Fact]
        public void GeotecnicaBearingCapacityOnABoreholeOfSondaggi()
        {
            EvnoVo.frmMain main = TestInstall.StartMain(new appSoftcatStudio());
            try
            {
                // the borehole S1 under Sondaggi with Lista > Nuovo; its layer from the row's Azioni > Strati terreno, the same way
                TestInstall.Click(TestInstall.Button(main, "Geotecnica", "Sondaggi"));
                Nuovo(main, "Nome", "S1");
                DataGridView grid = (DataGridView)main.ActiveMdiChild.Controls.Find("dataGridView", true)[0];
                grid.Rows[0].Selected = true;
                grid.ContextMenuStrip.Show(grid, System.Drawing.Point.Empty);
                grid.ContextMenuStrip.Close();
                ListTests.Items(grid.ContextMenuStrip.Items).First(i => i.Text == "Strati terreno").PerformClick();
                Nuovo(main, "s", "10", "gamma", "18", "fi", "30", "delta", "20", "c", "0", "ca", "0");
                Assert.Equal("S1", csiTaskManager.cmpResources.getObject(134, 1).getVarS("Sondaggio"));
                // the combination in code: its editor hides gamma_R (QlimSup) outside .muro
                csiCombinazioneCaricoGEO.add(csiTaskManager.cmpResources, "SLU_A1_M1_R3", "A1+M1+R3", 1.0, 1.3, 0.8, 1.5, 0.0, 1.5).QlimSup = 2.3;

                frmDataEditor f = Open(main, "Geotecnica", "Carico limite");
                Type(f, "Combinazione", "A1+M1+R3"); Type(f, "Formula", "Terzaghi"); Type(f, "Terreno", "S1"); Type(f, "gamma_cls", "25");
                Type(f, "L", "200"); Type(f, "H", "50"); Type(f, "D", "100"); Type(f, "Ng", "500"); Type(f, "Nq", "200"); Type(f, "B", "200");
                csiCalcQlim q = (csiCalcQlim)f.csiObj;
                Assert.Equal(751.94, q.qlim, 2);
                Assert.Equal(1015.0, q.Ed, 2);
                Assert.Equal(1307.73, q.Rd_fond, 2);
                Assert.Equal("soddisfatta", q.Verifica);
            }
            finally { TestInstall.Stop(main); }
        }

        // each App entry opens its example document with its tab's calculators
        [Fact]
        public void AppEntriesOpenTheirExamples()
        {
            EvnoVo.frmMain main = TestInstall.StartMain(new appSoftcatStudio());
            try
            {
                foreach (string[] t in new[] { new[] { "Studio", "Studiotools", "CalcCompensoDM17" }, new[] { "Idraulica", "HydroCalc", "CalcPortataBacino" },
                    new[] { "Strutture", "StruCalc", "CalcAzioniNeve" }, new[] { "Geotecnica", "GeoCalc", "CalcQlim" },
                    new[] { "Impianti", "ImpCalc", "CalcPluviali" }, new[] { "Topografia", "TopoCalc", "CalcClotoide" } })
                {
                    TestInstall.Click(TestInstall.Button(main, t[0], t[1]));
                    csiComponent c = csiTaskManager.last;
                    Assert.Equal("esempio." + t[1].ToLower(), Path.GetFileName(c.getActiveFileName()));
                    Assert.Equal(1, c.getDataCount(c.getCsiTypeByName(t[2])));
                    Assert.Contains(main.MdiChildren, m => m is frmTreeViewEditor && ((frmTreeViewEditor)m).getComponent() == c);
                    c.setModified(false);
                }
            }
            finally { TestInstall.Stop(main); }
        }

        // Behind the licence check, with the Gestione Studio module: Nuovo makes a studio model, whose invoice's Esporta
        // writes the e-invoice
        [Fact]
        public void NuovoMakesAStudioModelThatExportsTheEInvoice()
        {
            EvnoVo.frmMain main = TestInstall.StartMain(new appSoftcatStudio());
            csiApp app = csiTaskManager.app;
            app.config = app.getTestFlags();
            app.setFlag(ExtStrings.indexOfContain("Gestione Studio", app.funzioni), true);
            string file = Path.Combine(csiTaskManager.EdsDIR, "studio.studio");
            csiComponent c = null;
            try
            {
                TestInstall.Drive(() => csiTaskManager.menu.OnClick(csiTaskManager.menu.mnuMain.items.First(m => m.tag == "NewModel")), d =>
                {
                    if (d is frmNewModel)
                    {
                        ListView list = TestInstall.All(d).OfType<ListView>().Single();
                        list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "Studio").Selected = true;
                        ((Button)d.Controls.Find("btnCreate", true)[0]).PerformClick();
                    }
                    else
                    {
                        TestInstall.All(d).OfType<ComboBox>().First(b => b.GetType() == typeof(ComboBox) && b.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        TestInstall.All(d).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    }
                });
                c = csiTaskManager.last;
                Assert.Equal(file, c.getActiveFileName());

                ((csiStudioTecnico)c.getObject(3091, 1)).Intestatario = "Studio Rossi";
                foreach (string[] v in new[] { new[] { "1", "Studio Rossi" }, new[] { "2", "Bianchi srl" } })
                {
                    csiAnagrafica a = csiAnagrafica.add(c, "Generico", v[0]);
                    a.RagioneSociale = v[1]; a.PIVA = "0123456789" + v[0];
                    Assert.Equal(v[1], a.Nominativo); // read once, as the data editor does, so the column holds it
                }
                csiCliente cli = (csiCliente)c.getObject(641, 0);
                cli.Codice = "C1"; cli.Nominativo = "Bianchi srl";
                c.addNewObject(cli);
                csiCodiceImposta iva = (csiCodiceImposta)c.getObject(246, 0);
                iva.Nome = "IVA22"; iva.Percentuale = 22;
                c.addNewObject(iva);
                csiFatturaVendita fatt = csiFatturaVendita.add(c, DateTime.Today, "C1", "Progetto", 0, 22);
                // its line as a user adds it: Dettagli, then Lista > Nuovo in the list of lines
                fatt.ExecuteAction(null, fatt.getCommands()["Dettagli"].cmd, 0, 0, "");
                Nuovo(main, "Descrizione", "Relazione", "PrezzoU", "100", "Qta", "2", "codIVA", "IVA22");
                TestInstall.Drive(() => fatt.ExecuteAction(null, fatt.getCommands()["Esporta"].cmd, 0, 0, ""), d =>
                {
                    if (d is brineLix.frmExportFattura) { ((Button)d.Controls.Find("btnExport", true)[0]).PerformClick(); d.Close(); }
                    else d.Close();
                });
                string xml = File.ReadAllText(Path.Combine(csiTaskManager.EdsDIR, "FATOUT", "export", "fatt_" + fatt.Numero + ".xml"));
                Assert.Contains("Bianchi srl", xml);
                Assert.Contains("<Imposta>44.00</Imposta>", xml);
                Assert.Contains("<ImportoTotaleDocumento>244.00</ImportoTotaleDocumento>", xml);
            }
            finally { if (c != null) c.setModified(false); TestInstall.Stop(main); }
        }

        // Behind the licence check, with their modules: each model kind opens from its template as a new model with its
        // main object (edi: the building of csiEdiMod; def, prffgn and prfacq: the network of their component)
        [Fact]
        public void ModelKindsOpenFromTheirTemplatesWithTheirMainObject()
        {
            EvnoVo.frmMain main = TestInstall.StartMain(new appSoftcatStudio());
            csiApp app = csiTaskManager.app;
            app.config = app.getTestFlags();
            foreach (string m in new[] { "Reflux", "IdroSan", "Thermo", "Camini", "Gestione Impresa", "Millesimi 3D", "Stime 3D", "Canali", "Profili fognatura",
                "Profili acquedotto", "Solai in legno", "Solai in acciaio", "Solai in c.a.", "Muri di sostegno", "Apertura vani", "Gestione Cantiere", "Elektrico" })
                app.setFlag(ExtStrings.indexOfContain(m, app.funzioni), true);
            try
            {
                foreach (string[] k in new[] { new[] { "Edificio", "408" }, new[] { "Reflux", "805" }, new[] { "IdroSan", "806" }, new[] { "Thermo", "801" },
                    new[] { "Camini", "822" }, new[] { "Impresa", "382" }, new[] { "Condominio", "3006" }, new[] { "Stima", "3050" }, new[] { "Canali", "5017" },
                    new[] { "ProfiliFognatura", "5000" }, new[] { "ProfiliAcquedotto", "5020" }, new[] { "SolaiLegno", "7036" }, new[] { "SolaiAcciaio", "3250" },
                    new[] { "SolaiCA", "3103" }, new[] { "MuroSostegno", "7013" }, new[] { "AperturaVani", "3219" }, new[] { "Cantiere", "3108" }, new[] { "Elektrico", "814" } })
                {
                    csiDomainInfo d = csiTaskManager.findDomain(k[0]);
                    csiComponent c = csiTaskManager.CreateNewComponent(d, Path.Combine(csiTaskManager.EdsDIR, "m." + d.extension), false);
                    Assert.Equal(1, c.getDataCount(int.Parse(k[1])));
                    c.setModified(false);
                }
            }
            finally { TestInstall.Stop(main); }
        }
    }
}
