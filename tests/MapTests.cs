using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The jobs of the map window (frmMAP and its edsGISView), reached from the main window's commands behind the
    /// licence check.
    /// </summary>
    public class MapTests
    {
        static EvnoVo.frmMain StartMain()
        {
            TestInstall.Create();
            csiTaskManager.handleCommand = new csiComponent.handleCommandFunction(melnoMex.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandGIS = new csiComponent.handleCommandFunction(braleLix.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandBridge = new csiComponent.handleCommandFunction(brineLix.edsCommandManager.handleCommand);
            EvnoVo.frmMain f = new EvnoVo.frmMain();
            f.Show();
            Application.DoEvents();
            return f;
        }

        // runs act while a timer hands each modal form that shows to onDialog, as a user answering it
        static void WithDialogs(Action act, Action<Form> onDialog)
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.Modal && f.Visible) onDialog(f);
            };
            t.Start();
            try { act(); } finally { t.Stop(); }
        }

        // a message box answered Yes
        static void Yes(Form f)
        {
            Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == "Yes" || x.Text == "OK");
            if (b != null) b.PerformClick(); else f.Close();
        }

        static braleLix.frmMAP OpenMap(EvnoVo.frmMain main, csiComponent cmp)
        {
            csiObject net = cmp.getMainObject();
            braleLix.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_GISEDITOR, net.csiType(), net.ID));
            Application.DoEvents();
            return Application.OpenForms.OfType<braleLix.frmMAP>().Single();
        }

        static void Menu(EvnoVo.frmMain main, string tag)
        {
            csiActionCommand ac = new csiActionCommand(csiTaskManager.last, main);
            ac.cmd = csiActionCommand.cmd_MENU_COMMAND;
            ac.menu = csiTaskManager.menu.mnuMapModel.items.Cast<csiMenu>().Single(m => m.tag == tag);
            melnoMex.edsCommandManager.handleCommand(ac);
        }

        // a new sewer model has no territory: its map opens, and "Imposta territorio" makes the territory of the visible area
        [Fact]
        public void SetTerritoryToTheVisibleAreaOfTheMap()
        {
            EvnoVo.frmMain main = StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                Assert.Null(cmp.getTerritorio());
                braleLix.frmMAP map = OpenMap(main, cmp);
                map.Location = new Point(120, 80);
                GMap.NET.WindowsForms.GMapControl ctl = map.edsGIS.mainMap;
                WithDialogs(() => Menu(main, "Map.SetToContainer"), Yes);

                GMap.NET.PointLatLng nw = ctl.FromLocalToLatLng(0, 0), se = ctl.FromLocalToLatLng(ctl.Width, ctl.Height);
                csiGeoControlPoint p1 = (csiGeoControlPoint)cmp.getObject(569, "Nome", "P1"), p3 = (csiGeoControlPoint)cmp.getObject(569, "Nome", "P3");
                Assert.Equal(se.Lat, p1.Latitudine, 9);
                Assert.Equal(nw.Lng, p1.Longitudine, 9);
                Assert.Equal(nw.Lat, p3.Latitudine, 9);
                Assert.Equal(se.Lng, p3.Longitudine, 9);
                GMap.NET.WindowsForms.GMapPolygon terr = ctl.Overlays[0].Polygons.Single();
                Assert.Equal(cmp.getTerritorio().getLink(), terr.Tag);
                Assert.Equal(4, terr.Points.Count);
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }
    }
}
