using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The program's start: the main window built and loaded as Program.Main runs it (no licence: hibernated),
    /// its ribbon, and a calculator opened from the ribbon.
    /// </summary>
    public class StartTests
    {
        static RibbonButton Button(RibbonTab tab, string text)
        {
            return tab.Panels.SelectMany(p => p.Items).OfType<RibbonButton>().First(b => b.Text == text);
        }

        [Fact]
        public void MainWindowStartsHibernatedWithHomeAndResourceTabsShown()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                Ribbon ribbon = main.Controls.OfType<Ribbon>().Single();
                string[] tabs = ribbon.Tabs.Select(t => t.Text).ToArray();
                foreach (string t in new[] { "Home", "Risorse", "Progetto", "Edit", "Lista" })
                    Assert.Contains(t, tabs);
                // until a model or an editor opens, only Home and the app's own tab show
                Assert.Equal(new[] { "Home", "Risorse" }, ribbon.Tabs.Where(t => t.Visible).Select(t => t.Text).ToArray());

                // no licence: Nuovo, Apri and the archives are locked, the calculators are not
                Assert.True(csiTaskManager.bHybernate);
                RibbonTab home = ribbon.Tabs.First(t => t.Text == "Home");
                Assert.False(Button(home, "Nuovo").Enabled);
                Assert.False(Button(home, "Apri").Enabled);
                Assert.False(home.Panels.First(p => p.Text == "Archivi").Visible);
                Assert.True(Button(ribbon.Tabs.First(t => t.Text == "Risorse"), "Sollevamento fogna").Enabled);
            }
            finally { main.Close(); }
        }

        [Fact]
        public void CalculatorButtonOpensTheSingleCalcObjectOfTheResources()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                RibbonTab risorse = main.Controls.OfType<Ribbon>().Single().Tabs.First(t => t.Text == "Risorse");
                RibbonButton calc = Button(risorse, "Sollevamento fogna");
                Assert.Equal("0|CalcSollevamentoFogna", ((csiMenu)calc.Tag).tag);

                TestInstall.Click(calc);
                csiComponent res = csiTaskManager.cmpResources;
                int ot_type = res.getCsiTypeByName("CalcSollevamentoFogna");
                Assert.Equal(1, res.getDataCount(ot_type));
                // created by the calc's own init: defaults, with Q from Qp and Vu from Q
                csiCalcSollevamentoFogna obj = (csiCalcSollevamentoFogna)res.getObject(ot_type, 1);
                Assert.Equal(250, obj.Abitanti);
                Assert.Equal(3, obj.Q, 6);
                Assert.Equal(0.68, obj.Vu, 2);

                Form editor = main.MdiChildren.Single(f => f is melnoMex.frmDataEditor);
                Assert.Equal("standard.CalcSollevamentoFogna", editor.Text);
                // the editor's placement is kept in the resources model, so it opens at its own size
                Assert.True(editor.Width > 100 && editor.Height > 100);

                // a second click goes back to the same editor on the same object
                TestInstall.Click(calc);
                Assert.Equal(1, res.getDataCount(ot_type));
                Assert.Single(main.MdiChildren.Where(f => f is melnoMex.frmDataEditor));
            }
            finally { main.Close(); }
        }

        // sends the Home entry's command as its button does (Apri and Progetti recenti are locked while hibernated),
        // handing each modal dialog that shows meanwhile to onDialog
        static void Send(string tag, Action<Form> onDialog)
        {
            TestInstall.Drive(() => csiTaskManager.menu.OnClick(csiTaskManager.menu.mnuMain.items.First(m => m.tag == tag)), onDialog);
        }

        // Progetti recenti: a model opened with Apri comes first in the list, the list outlives Esci and a new start,
        // and its entry opens the model again
        [Fact]
        public void RecentProjectsKeepAnOpenedModelAcrossARestartAndReopenIt()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            string file = Path.Combine(csiTaskManager.EdsDIR, "nostre.tip");
            File.Copy(Path.Combine(csiTaskManager.EdsDIR, "modules", "Library", "models", "default.tip"), file);
            try
            {
                Send("OpenModel", f =>
                {
                    // Mono's open dialog: the file name box, then Open
                    TestInstall.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    TestInstall.All(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                });
                Assert.Equal(file, csiTaskManager.last.getActiveFileName());
                Assert.Equal(file, melnoMex.MRUManager.mruManager.mruList[0]);

                TestInstall.Click(Button(main.Controls.OfType<Ribbon>().Single().Tabs.First(t => t.Text == "Home"), "Esci"));
                Assert.True(main.IsDisposed);
                main = TestInstall.StartMain();
                Assert.Equal(file, melnoMex.MRUManager.mruManager.mruList[0]);
                Assert.NotEqual(file, csiTaskManager.last.getActiveFileName());

                string chosen = null;
                Send("OpenRecently", f =>
                {
                    ListBox list = (ListBox)f.Controls.Find("FilesListBox", true)[0];
                    chosen = (string)list.SelectedItem;
                    ((Button)f.Controls.Find("OpenButton", true)[0]).PerformClick();
                });
                Assert.Equal(file, chosen);
                Assert.Equal(file, csiTaskManager.last.getActiveFileName());
            }
            finally { if (csiTaskManager.last != null) csiTaskManager.last.setModified(false); TestInstall.Stop(main); }
        }

        // Servizio > Attivazione keeps a made-up key typed and closed; it opens again and refuses it (no volume
        // information under Mono), and the program starts again hibernated with it saved
        [Fact]
        public void AMadeUpKeySavedIsRefusedAndTheProgramStartsAgainHibernated()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                RibbonButton attivazione = Button(main.Controls.OfType<Ribbon>().Single().Tabs.First(t => t.Text == "Home"), "Attivazione");
                var status = new List<string>();
                for (int i = 0; i < 2; i++)
                    TestInstall.Drive(() => TestInstall.Click(attivazione), f =>
                    {
                        if (f is melnoMex.frmSelectActivation) { ((Button)f.Controls.Find("btnStandardActivation", true)[0]).PerformClick(); return; }
                        status.Add(f.Controls.Find("statusLabel", true)[0].Text);
                        f.Controls.Find("ProductKeyTextBox", true)[0].Text = "ABCD-EFGH-IJKL-MNOP";
                        ((Button)f.Controls.Find("CloseButton", true)[0]).PerformClick();
                    });
                Assert.Equal(new[] { "Il software non è attivato", "Il software non è attivato" }, status);
                Assert.Equal("ABCDEFGHIJKLMNOP", csiConfig.getValue("Protection.ProductKey", ""));

                main.Close();
                main = new EvnoVo.frmMain();
                main.Show();
                Assert.True(csiTaskManager.bHybernate);
            }
            finally { csiConfig.setValue("Protection.ProductKey", ""); TestInstall.Stop(main); }
        }

        // Opzioni: the paths of the external programs written by OK come back at the next opening
        [Fact]
        public void OptionsShowTheExternalProgramPathsAgainAfterOk()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                RibbonButton opzioni = Button(main.Controls.OfType<Ribbon>().Single().Tabs.First(t => t.Text == "Home"), "Opzioni");
                string[] boxes = { "txtIfc", "txtGIS", "txtCAD" };
                var shown = new List<string>();
                for (int i = 0; i < 2; i++)
                    TestInstall.Drive(() => TestInstall.Click(opzioni), f =>
                    {
                        foreach (string b in boxes) { shown.Add(f.Controls.Find(b, true)[0].Text); f.Controls.Find(b, true)[0].Text = b + ".exe"; }
                        ((Button)f.Controls.Find("OKButton", true)[0]).PerformClick();
                    });
                Assert.Equal(boxes.Select(b => b + ".exe"), shown.Skip(3));
            }
            finally { TestInstall.Stop(main); }
        }

    }
}
