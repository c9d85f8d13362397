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
        [Fact]
        public void SewerExportFillsTheNetworkWhoseCommandsWriteTheInpAndRunSwmm()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // the networks are licensed: behind the check
            string dir = csiTaskManager.EdsDIR;
            // SWMM runs EdsDIR\SWMM\swmm5.exe: the built layout has it there, the test installation has not
            Directory.CreateDirectory(Path.Combine(dir, "SWMM"));
            foreach (string f in Directory.GetFiles(Path.Combine(TestInstall.Root, "006_EvnoVo", "bin", "Debug", "SWMM")))
                File.Copy(f, Path.Combine(dir, "SWMM", Path.GetFileName(f)));
            csiFgnNet fgn = (csiFgnNet)csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(dir, "fogna.fgn"), false);
            try
            {
                // ground at 100 and 99 m; a 100 m pipe D 0.4 m (Kgs 70) from P1 to P2, 1.5 and 2 m deep, draining 1 ha at Phi 0.2
                csiPuntoTopografico.add(fgn, "", new point3D(0, 0, 100));
                csiPuntoTopografico.add(fgn, "", new point3D(100, 0, 99));
                csiPozzettoFogna.add(fgn, new point3D(0, 0, 0), "", "").Nome = "P1";
                csiPozzettoFogna.add(fgn, new point3D(100, 0, 0), "", "").Nome = "P2";
                ProgettoTests.Tipo(fgn, "CLS400", "CollettoreScarico", "Circolare cava;0.4;0.02", "Kgs=70");
                csiCollettoreScarico k = csiCollettoreScarico.add(fgn, "K1", new[] { new point3D(0, 0, 1.5), new point3D(100, 0, 2.0) });
                k.Tipologia = "CLS400";
                k.Ac = 10000;
                k.Phi = 0.2;
                Application.DoEvents();
                ProgettoTests.Click(main, "Reti di deflusso", f => Assert.Fail(f.Text)); // no message: the sewer's precision is its default
                csiComponent rd = csiTaskManager.last;
                Assert.Equal(Path.Combine(dir, "fogna.defnet"), rd.getActiveFileName());

                // the network's data editor: simulation on, its times entered
                csiObject rete = rd.getMainObject();
                melnoMex.edsCommandManager.handleCommand(new csiActionCommand(rd, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, rete.csiType(), rete.ID));
                melnoMex.frmDataEditor de = main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last();
                foreach (var v in new[] { new object[] { "Simulazione", true }, new object[] { "OraInizioSimulazione", "00:00:00" },
                    new object[] { "OraFineSimulazione", "02:00:00" }, new object[] { "Passo", "00:05:00" } })
                    SoftcatStudioTests.Type(de, (string)v[0], v[1]);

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
    }
}
