using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// Reti di deflusso (.defnet, the SWMM network component csiRetiDeflusso), on the running main window behind the licence
    /// check: filled by the sewer network's export, then the network's own commands from its data editor's tab.
    /// </summary>
    public class DefNetTests
    {
        // behind the licence check, with SWMM at EdsDIR\SWMM\swmm5.exe (the built layout has it there, the test installation
        // has not): a sewer network on ground at 100 and 99 m, a 100 m pipe D 0.4 m of the type given (CLS400: Kgs 70) from P1
        // to P2, 1.5 and 2 m deep, draining 1 ha at Phi 0.2, whose Reti di deflusso (Azioni) writes and opens fogna.defnet
        static csiComponent SewerExport(EvnoVo.frmMain main, string tipologia, System.Action<Form> onDialog)
        {
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            string dir = csiTaskManager.EdsDIR;
            Directory.CreateDirectory(Path.Combine(dir, "SWMM"));
            foreach (string f in Directory.GetFiles(Path.Combine(TestInstall.Root, "006_EvnoVo", "bin", "Debug", "SWMM")))
                File.Copy(f, Path.Combine(dir, "SWMM", Path.GetFileName(f)));
            csiFgnNet fgn = (csiFgnNet)csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(dir, "fogna.fgn"), false);
            csiPuntoTopografico.add(fgn, "", new point3D(0, 0, 100));
            csiPuntoTopografico.add(fgn, "", new point3D(100, 0, 99));
            csiPozzettoFogna.add(fgn, new point3D(0, 0, 0), "", "").Nome = "P1";
            csiPozzettoFogna.add(fgn, new point3D(100, 0, 0), "", "").Nome = "P2";
            ProgettoTests.Tipo(fgn, "CLS400", "CollettoreScarico", "Circolare cava;0.4;0.02", "Kgs=70");
            csiCollettoreScarico k = csiCollettoreScarico.add(fgn, "K1", new[] { new point3D(0, 0, 1.5), new point3D(100, 0, 2.0) });
            k.Tipologia = tipologia;
            k.Ac = 10000;
            k.Phi = 0.2;
            Application.DoEvents();
            ProgettoTests.Click(main, "Reti di deflusso", onDialog);
            csiComponent rd = csiTaskManager.last;
            Assert.Equal(Path.Combine(dir, "fogna.defnet"), rd.getActiveFileName());
            return rd;
        }

        // the object's data editor, the values typed as a user enters them
        static melnoMex.frmDataEditor Edit(EvnoVo.frmMain main, csiObject o, params object[] values)
        {
            melnoMex.edsCommandManager.handleCommand(new csiActionCommand(o.component, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, o.csiType(), o.ID));
            melnoMex.frmDataEditor de = main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last();
            for (int i = 0; i < values.Length; i += 2) SoftcatStudioTests.Type(de, (string)values[i], values[i + 1]);
            return de;
        }

        // the network's data editor: simulation on, its times entered
        static melnoMex.frmDataEditor Simulation(EvnoVo.frmMain main, csiComponent rd)
        {
            return Edit(main, rd.getMainObject(), "Simulazione", true, "OraInizioSimulazione", "00:00:00", "OraFineSimulazione", "02:00:00", "Passo", "00:05:00");
        }

        // Lista > Nuovo on the network's list of the type: the new element's name, its Parameters typed in their editor
        // (fill answers it), Accetta
        static void Nuovo(EvnoVo.frmMain main, csiComponent rd, int type, string nome, System.Action<Form> fill)
        {
            Form list = ListTests.OpenList(main, rd, type);
            ListTests.New(main, f =>
            {
                if (f is melnoMex.frmDataEditor d)
                {
                    SoftcatStudioTests.Type(d, "Nome", nome);
                    GridItem p = TestInstall.Row(d, "Parameters"); // its ... button
                    p.GetType().GetMethod("EditValue").Invoke(p, new object[] { TestInstall.All(d).OfType<System.Windows.Forms.Design.IWindowsFormsEditorService>().First() });
                    ListTests.Item(d, "AcceptToolStripButton").PerformClick();
                }
                else fill(f);
            });
            list.Close();
        }

        [Fact]
        public void SewerExportFillsTheNetworkWhoseCommandsWriteTheInpAndRunSwmm()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            string dir = csiTaskManager.EdsDIR;
            try
            {
                csiComponent rd = SewerExport(main, "CLS400", f => Assert.Fail(f.Text)); // no message: the sewer's precision is its default
                Simulation(main, rd);

                // SWMM > Esporta file INP: the manholes, the pipe, its subcatchment on the sewer's rain law
                ProgettoTests.Click(main, "Esporta file INP", f => f.Close(), "Scheda"); // the data editor's tab
                SWMM inp = new SWMM();
                inp.import(File.ReadAllLines(Path.Combine(dir, "fogna.inp")));
                Assert.Equal(new[] { "P1", "P2" }, inp.junctions.Select(j => j.Name));
                SWMM.Conduit c = Assert.Single(inp.conduits);
                Assert.Equal(new[] { "K1", "P1", "P2" }, new[] { c.Name, c.Node1, c.Node2 });
                SWMM.Subcatchment s = Assert.Single(inp.subcatchments);
                Assert.Equal(new[] { "K1_Bac", "LeggePioggia", "P1" }, new[] { s.Name, s.Rgage, s.OutID });
                Assert.Equal("LeggePioggia", Assert.Single(inp.raingages).name);

                // Calcola runs SWMM: the sewer's rain law a = 62 mm/h, n = 0.5 on 1 ha, 20 % impervious (Phi as percent), the
                // rest less the least Horton infiltration 0.5 mm/h: 12.4 + 0.8 * 61.5 = 61.6 mm/h, 171.11 l/s in the pipe
                ProgettoTests.Click(main, "Calcola", f => f.Close(), "Scheda");
                foreach (Form f in Application.OpenForms.OfType<melnoMex.frmCalculate>().ToList()) f.Close();
                Assert.Equal(171.11, rd.getObject(csiComponent.csiType.RD_Tratto, 1).getVarD("ResQ"), 2);
            }
            finally { TestInstall.Stop(main); }
        }

        // with simulation on, a time pattern (24 hourly coefficients) and a time series (30 mm/h from 0:00, 60 from 1:00) typed
        // in their editors, the gauge on that series and 5 l/s of dry-weather flow at P1: Esporta file INP writes them in
        // [PATTERNS], [TIMESERIES], [RAINGAGES] (the series' hourly step) and [DWF]; Calcola carries, at the first step, the
        // series' 30 mm/h on 1 ha, 20 % impervious, the rest less the least Horton infiltration 0.5 mm/h: 6 + 0.8 * 29.5 =
        // 29.6 mm/h, 82.22 l/s, and the 5 l/s into the pipe
        [Fact]
        public void TimeSeriesPatternAndDryWeatherFlowReachTheInpAndTheSimulation()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                csiComponent rd = SewerExport(main, "CLS400", f => Assert.Fail(f.Text));
                melnoMex.frmDataEditor rete = Simulation(main, rd);
                Nuovo(main, rd, 1014, "PD", f =>
                {
                    DataGridView g = TestInstall.All(f).OfType<DataGridView>().Single();
                    for (int h = 0; h < 24; h++) g.Rows[h].Cells[1].Value = (h < 12 ? 0.5 : 1.5).ToString();
                    ((Button)f.Controls.Find("OKButton", true)[0]).PerformClick();
                });
                Nuovo(main, rd, 1015, "TS1", f =>
                {
                    DataGridView g = TestInstall.All(f).OfType<DataGridView>().Single();
                    g.Rows.Add("0:00", "30");
                    g.Rows.Add("1:00", "60");
                    ((Button)f.Controls.Find("OKButton", true)[0]).PerformClick();
                });
                Assert.Equal("[0:00;30;1:00;60]", rd.getObject(1015, "Nome", "TS1").getVarS("Parameters"));
                Edit(main, rd.getObject(csiComponent.csiType.RDPIOGGIA, 1), "Formato", "Intensità", "SerieTemporale", "TS1").Close();
                Edit(main, rd.getObject(csiComponent.csiType.RD_Nodo, "Nome", "P1"), "Qe", "5").Close();
                rete.Activate();
                Application.DoEvents();

                ProgettoTests.Click(main, "Esporta file INP", f => f.Close(), "Scheda");
                string[] lines = File.ReadAllLines(Path.Combine(csiTaskManager.EdsDIR, "fogna.inp"));
                Assert.Equal(new[] { "HOURLY" }.Concat(Enumerable.Repeat("0.5", 12)).Concat(Enumerable.Repeat("1.5", 12)),
                    lines.Where(l => l.StartsWith("PD\t")).SelectMany(l => l.Split(new[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries).Skip(1)));
                SWMM inp = new SWMM();
                inp.import(lines);
                Assert.Equal(new[] { "0:00=30", "1:00=60" }, inp.timeseries.Where(t => t.Name == "TS1").Select(t => t.Time + "=" + t.Value));
                SWMM.RainGage g1 = Assert.Single(inp.raingages);
                Assert.Equal(new[] { "LeggePioggia", "INTENSITY", "01:00", "TS1" }, new[] { g1.name, g1.form, g1.Intvl, g1.Tseries });
                SWMM.DWF dwf = Assert.Single(inp.dwfs);
                Assert.Equal("P1 FLOW 5", dwf.Node + " " + dwf.Constituen + " " + dwf.Baseline);

                ProgettoTests.Click(main, "Calcola", f => f.Close(), "Scheda");
                foreach (Form f in Application.OpenForms.OfType<melnoMex.frmCalculate>().ToList()) f.Close();
                Assert.Equal(87.22, rd.getObject(csiComponent.csiType.RD_Tratto, 1).getVarD("ResQ"), 2);
            }
            finally { TestInstall.Stop(main); }
        }

        // a pipe with no type: Reti di deflusso shows the message of the error that stops it
        [Fact]
        public void SewerExportShowsTheMessageOfAPipeWithoutType()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                var shown = new System.Collections.Generic.List<string>();
                SewerExport(main, "", f => { shown.AddRange(TestInstall.All(f).OfType<ListBox>().SelectMany(l => l.Items.OfType<csiObjectMsgLink>()).Select(m => m.msg)); f.Close(); });
                Assert.Contains("coefficiente di scabrezza non corretto nel collettore: K1", shown);
            }
            finally { TestInstall.Stop(main); }
        }
    }
}
