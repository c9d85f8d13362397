using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The Progetto tab that a model's tree window shows: Salva, Extra > Salva come, and the model's exports in Azioni.
    /// </summary>
    public class ProgettoTests
    {
        // clicks the button (or the drop-down entry) named text of the Progetto tab, or of the shown tab whose title starts
        // with tabTitle, as the mouse does; each modal dialog that shows meanwhile goes to onDialog
        internal static void Click(EvnoVo.frmMain main, string text, System.Action<Form> onDialog, string tabTitle = "Progetto")
        {
            RibbonTab tab = main.Controls.OfType<Ribbon>().Single().Tabs.Single(t => t.Visible && t.Text.StartsWith(tabTitle));
            RibbonButton b = tab.Panels.Where(p => p.Visible).SelectMany(p => p.Items).OfType<RibbonButton>()
                .SelectMany(i => new[] { i }.Concat(i.DropDownItems.OfType<RibbonButton>())).First(i => i.Text == text);
            TestInstall.Drive(() => TestInstall.Click(b), onDialog);
        }

        // the export window, given the output file: Esporta, then Chiudi; a message box is closed
        static System.Action<Form> Export(string file)
        {
            brineLix.frmExport.filenameOut = file;
            return f => { if (f is brineLix.frmExport) ((Button)f.Controls.Find("btnExport", true)[0]).PerformClick(); f.Close(); };
        }

        // a pipe type with its section and its resistance coefficient, which the .inp writers read
        internal static void Tipo(csiComponent c, string nome, string elemento, string forma, string parametri)
        {
            csiTipologia t = (csiTipologia)c.getObject(csiComponent.csiType.TIPOLOGIA, 0);
            t.Nome = nome;
            t.Elemento = elemento;
            t.setVar("Forma2D", forma);
            t.Parametri = parametri;
            c.addNewObject(t);
        }

        [Fact]
        public void ProgettoTabSavesTheModelAndRunsItsExports()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // the networks are licensed: behind the check
            string dir = csiTaskManager.EdsDIR, copy = Path.Combine(dir, "copia.fgn");
            csiFgnNet fgn = (csiFgnNet)csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(dir, "fogna.fgn"), false);
            csiComponent acq = null;
            try
            {
                Application.DoEvents();
                RibbonTab tab = main.Controls.OfType<Ribbon>().Single().Tabs.Single(t => t.Visible && t.Text.StartsWith("Progetto"));
                Assert.Equal(new[] { "SWMM", "IFC", "Reti di deflusso" }, tab.Panels.Single(p => p.Text == "Azioni").Items.Select(i => i.Text).ToArray());

                fgn.addPozzetto("P1", 100, 200);
                fgn.addPozzetto("P2", 150, 260);
                Tipo(fgn, "PVC400", "CollettoreScarico", "Circolare cava;0.4;0.02", "Kms=70");
                fgn.addCollettore("K1", "PVC400", new[] { new point3D(100, 200, 8), new point3D(150, 260, 7) });
                Click(main, "Salva", f => f.Close());
                Click(main, "Salva come", f =>
                {
                    // Mono's save dialog: the file name box, then Save
                    TestInstall.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = copy;
                    TestInstall.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                foreach (string file in new[] { Path.Combine(dir, "fogna.fgn"), copy })
                    Assert.Equal(2, csiTaskManager.OpenCsiComponent(null, file, false, true).getDataCount(csiComponent.csiType.POZZETTOFOGNA));

                Click(main, "SWMM", Export(Path.Combine(dir, "fogna.inp")));
                Assert.Contains(File.ReadAllLines(Path.Combine(dir, "fogna.inp")), l => l.StartsWith("K1"));
                // IFC runs EdsDIR\tools\Net2Ifc.exe: the built layout has it there, the test installation has not
                Directory.CreateDirectory(Path.Combine(dir, "tools"));
                foreach (string f in Directory.GetFiles(Path.Combine(TestInstall.Root, "006_EvnoVo", "bin", "Debug", "tools")))
                    File.Copy(f, Path.Combine(dir, "tools", Path.GetFileName(f)));
                Click(main, "IFC", Export(Path.Combine(dir, "fogna.ifc")));
                Assert.Contains(File.ReadAllLines(Path.Combine(dir, "fogna.ifc")), l => l.Contains("IFC") && l.Contains("'P1'"));

                acq = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Acquedotto"), Path.Combine(dir, "acqua.acq"), false);
                Application.DoEvents();
                csiPozzettoAcquedotto.add(acq, "N1", 100, 200, 10, "", 0, 0);
                csiPozzettoAcquedotto.add(acq, "N2", 150, 260, 9, "", 0, 0);
                Tipo(acq, "PE160", "Condotta", "Circolare cava;0.16;5", "Kcw=0.1");
                csiCondotta.add(acq, "C1", new[] { new point3D(100, 200, 10), new point3D(150, 260, 9) }).Tipologia = "PE160";
                Click(main, "Epanet", f => f.Close());
                Assert.Contains(File.ReadAllLines(Path.Combine(dir, "acqua.inp")), l => l.Trim().StartsWith("N1"));
            }
            finally { fgn.setModified(false); if (acq != null) acq.setModified(false); TestInstall.Stop(main); }
        }
    }
}
