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
    /// The list window (Lista) of a sewer model's manholes, driven on the running main window behind the licence check:
    /// what its commands send to the model reaches it.
    /// </summary>
    public class ListTests
    {
        // a new sewer model with the manholes given, and its list of manholes open
        static melnoMex.frmDataGridEditor OpenList(EvnoVo.frmMain main, out csiComponent cmp, params string[] names)
        {
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // behind the licence check
            cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            foreach (string n in names)
                csiPozzettoFogna.add(cmp, new point3D(1000, 2000), cmp.getMainObject().getLink(), "").Nome = n;
            return OpenList(main, cmp, csiComponent.csiType.POZZETTOFOGNA);
        }

        // the list window of the model's objects of the type, opened by its command
        internal static melnoMex.frmDataGridEditor OpenList(EvnoVo.frmMain main, csiComponent cmp, int ot_type)
        {
            melnoMex.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSectionList, ot_type, 0));
            Application.DoEvents();
            return Application.OpenForms.OfType<melnoMex.frmDataGridEditor>().Last();
        }

        // Lista > Nuovo in the ribbon, clicked as the mouse does; the dialogs it shows go to onDialog
        internal static List<Type> New(EvnoVo.frmMain main, Action<Form> onDialog)
        {
            RibbonButton nuovo = main.Controls.OfType<Ribbon>().Single().Tabs.Single(t => t.Tag == csiTaskManager.menu.mnuList)
                .Panels.SelectMany(p => p.Items).OfType<RibbonButton>().First(b => b.Text == "Nuovo");
            return TestInstall.Drive(() => TestInstall.Click(nuovo), onDialog);
        }

        static void Stop(EvnoVo.frmMain main, csiComponent cmp)
        {
            cmp?.setModified(false);
            TestInstall.Stop(main);
        }

        // the tool strip button or menu entry (context menus and submenus too) of the window, by name
        internal static ToolStripItem Item(Control f, string name)
        {
            return TestInstall.All(f).SelectMany(c => new[] { c as ToolStrip, c.ContextMenuStrip }).OfType<ToolStrip>().SelectMany(s => Items(s.Items)).First(i => i.Name == name);
        }

        internal static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items)
            {
                yield return i;
                if (i is ToolStripDropDownItem) foreach (ToolStripItem j in Items(((ToolStripDropDownItem)i).DropDownItems)) yield return j;
            }
        }

        // Lista > Nuovo opens the new manhole's editor: Annulla (and Yes to leaving it) adds none, Accetta adds it
        [Fact]
        public void NewFromTheListAddsTheRowOnOkOnly()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = null;
            try
            {
                OpenList(main, out cmp);
                var shown = New(main, f =>
                {
                    if (f is melnoMex.frmDataEditor) Item(f, "CancelToolStripButton").PerformClick();
                    else f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick();
                });
                Assert.Equal(typeof(melnoMex.frmDataEditor), shown[0]);
                Assert.Equal(0, cmp.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
                New(main, f =>
                {
                    ((csiObject)((PropertyGrid)f.Controls.Find("PropertyGrid", true)[0]).SelectedObject).setVar("Nome", "PN");
                    Item(f, "AcceptToolStripButton").PerformClick();
                });
                Assert.Equal("PN", cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).getName());
                Assert.Equal(1, cmp.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
            }
            finally { Stop(main, cmp); }
        }

        // a list opened, a row added (Lista > Nuovo, Accetta) and the list closed, three times; then Salva in the tree's Progetto
        // tab, which stays shown: the closed lists no longer follow the model's data, and Apri gives every row back
        [Fact]
        public void SaveAfterListsWereOpenedAndClosedKeepsEveryRow()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = null;
            try
            {
                OpenList(main, out cmp).Close();
                for (int i = 0; i < 3; i++)
                {
                    melnoMex.frmDataGridEditor list = OpenList(main, cmp, csiComponent.csiType.POZZETTOFOGNA);
                    New(main, f => Item(f, "AcceptToolStripButton").PerformClick());
                    list.Close();
                }
                main.MdiChildren.OfType<melnoMex.frmTreeViewEditor>().Single().Activate();
                ProgettoTests.Click(main, "Salva", f => f.Close());
                Assert.StartsWith("Progetto", main.Controls.OfType<Ribbon>().Single().ActiveTab.Text);
                csiComponent c2 = null;
                TestInstall.Drive(() => c2 = csiTaskManager.OpenCsiComponent(null, cmp.getActiveFileName(), false, true), f => f.Close());
                Assert.Equal(3, c2.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
            }
            finally { Stop(main, cmp); }
        }

        // Copia elemento/i, then Incolla elemento, on a manhole's row: a second manhole with its values and a name of its own
        [Fact]
        public void CopyAndPasteInTheListMakesASecondManholeWithItsValues()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = null;
            try
            {
                melnoMex.frmDataGridEditor list = OpenList(main, out cmp, "P1");
                cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).setVar("Tags", "nord");
                ((DataGridView)list.Controls.Find("dataGridView", true)[0]).Rows[0].Selected = true;
                Item(list, "CopyToolStripMenuItem").PerformClick();
                Item(list, "PasteElementToolStripMenuItem").PerformClick();
                Assert.Equal(2, cmp.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
                csiObject copy = cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 2);
                Assert.NotEqual("P1", copy.getName());
                Assert.Equal("nord", copy.getVarS("Tags"));
                Assert.Equal(2000, copy.getVarD("Y"));
            }
            finally { Stop(main, cmp); }
        }
    }
}
