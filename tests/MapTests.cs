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

        // the command of a map button on the ribbon, by its tag
        static void Menu(EvnoVo.frmMain main, string tag)
        {
            csiActionCommand ac = new csiActionCommand(csiTaskManager.last, main);
            ac.cmd = csiActionCommand.cmd_MENU_COMMAND;
            ac.menu = new csiMenu("", tag);
            melnoMex.edsCommandManager.handleCommand(ac);
        }

        // a new sewer model: its map opens, and "Imposta territorio" sets the territory to the visible area,
        // which the map then draws and zooms to
        [Fact]
        public void SetTerritoryToTheVisibleAreaOfTheMap()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                braleLix.frmMAP map = OpenMap(main, cmp);
                map.Location = new Point(120, 80);
                GMap.NET.WindowsForms.GMapControl ctl = map.edsGIS.mainMap;
                TestInstall.Drive(() => Menu(main, "Map.SetToContainer"), Yes);

                GMap.NET.PointLatLng nw = ctl.FromLocalToLatLng(0, 0), se = ctl.FromLocalToLatLng(ctl.Width, ctl.Height);
                csiGeoControlPoint p1 = (csiGeoControlPoint)cmp.getObject(569, "Nome", "P1"), p3 = (csiGeoControlPoint)cmp.getObject(569, "Nome", "P3");
                Assert.Equal(se.Lat, p1.Latitudine, 9);
                Assert.Equal(nw.Lng, p1.Longitudine, 9);
                Assert.Equal(nw.Lat, p3.Latitudine, 9);
                Assert.Equal(se.Lng, p3.Longitudine, 9);
                GMap.NET.WindowsForms.GMapPolygon terr = ctl.Overlays[0].Polygons.Single();
                Assert.Equal(cmp.getTerritorio().getLink(), terr.Tag);
                Assert.Equal(4, terr.Points.Count);

                // Rigenera keeps it, Zoom territorio brings the map back onto it
                ctl.Position = new GMap.NET.PointLatLng(0, 0);
                Menu(main, "Map.Regen");
                Menu(main, "Map.ZoomC");
                Assert.Equal((p1.Latitudine + p3.Latitudine) / 2, ctl.Position.Lat, 3);
                Assert.Equal((p1.Longitudine + p3.Longitudine) / 2, ctl.Position.Lng, 6);
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }
    
        // the mouse as WinForms hands it to the map control: a double click of the left button at (x, y)
        static void DoubleClick(Control c, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 2, x, y, 0);
            typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        // the map dialog's picking: a double click gives the point under the mouse (the map opens on the given centre, x as
        // latitude); for the georeference's "Seleziona da mappa" it gives the box of the resized window as control points
        [Fact]
        public void PickAPointAndABoxOnTheMap()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // map picking is licensed: the test begins behind the check
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                GMap.NET.PointLatLng expected = new GMap.NET.PointLatLng(), centre = expected;
                double[] pt = null;
                TestInstall.Drive(() => pt = csiActionCommand.getMapPoint(cmp, main, new point2D(45.0, 9.0)), f =>
                {
                    GMap.NET.WindowsForms.GMapControl ctl = ((braleLix.frmMAP)f).edsGIS.mainMap;
                    centre = ctl.FromLocalToLatLng(ctl.Width / 2, ctl.Height / 2);
                    expected = ctl.FromLocalToLatLng(30, 40);
                    DoubleClick(ctl, 30, 40);
                });
                Assert.Equal(45.0, centre.Lat, 2);
                Assert.Equal(expected.Lat, pt[0], 9);
                Assert.Equal(expected.Lng, pt[1], 9);

                csiObject geo = cmp.getObject(257, 0);
                cmp.addNewObject(geo);
                csiActionCommand sel = geo.getCommands()["Seleziona da mappa"];
                GMap.NET.PointLatLng nw = new GMap.NET.PointLatLng(), se = nw;
                TestInstall.Drive(() => Assert.True(geo.ExecuteAction(main, sel.cmd, sel.param1, sel.param2, sel.param3)), f =>
                {
                    f.Location = new Point(200, 100);
                    f.Size = new Size(500, 300);
                    GMap.NET.WindowsForms.GMapControl ctl = ((braleLix.frmMAP)f).edsGIS.mainMap;
                    nw = ctl.FromLocalToLatLng(0, 0);
                    se = ctl.FromLocalToLatLng(ctl.Width, ctl.Height);
                    DoubleClick(ctl, 10, 10);
                });
                csiGeoControlPoint p1 = (csiGeoControlPoint)cmp.getObject(569, "Nome", "P1"), p3 = (csiGeoControlPoint)cmp.getObject(569, "Nome", "P3");
                Assert.Equal(se.Lat, p1.Latitudine, 9);
                Assert.Equal(nw.Lng, p1.Longitudine, 9);
                Assert.Equal(nw.Lat, p3.Latitudine, 9);
                Assert.Equal(se.Lng, p3.Longitudine, 9);
                Assert.Equal("EPSG:3857", ((csiGeoreferenziazione)cmp.getObject(257, 1)).SR);
            }
            finally { cmp.setModified(false); main.Close(); }
        }

        // on a new sewer and a new water model, the georeference row is added in its list (Lista > Nuovo, Accetta) and set by
        // its "Seleziona da mappa" (the box of the map dialog); the network's editor then offers Mappa, which opens its map
        [Fact]
        public void ANewNetworkGeoreferencedFromItsListOpensItsMap()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // the network domains are licensed: the test begins behind the check
            try
            {
                foreach (string[] model in new[] { new[] { "Fognatura", "rete.fgn" }, new[] { "Acquedotto", "rete.acq" } })
                {
                    csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain(model[0]), Path.Combine(csiTaskManager.EdsDIR, model[1]), false);
                    ListTests.OpenList(main, cmp, 257);
                    ListTests.New(main, f => ListTests.Item(f, "AcceptToolStripButton").PerformClick());
                    csiGeoreferenziazione geo = (csiGeoreferenziazione)cmp.getObject(257, 1);
                    melnoMex.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, 257, geo.ID));
                    Application.DoEvents();
                    ProgettoTests.Click(main, "Seleziona da mappa", f => DoubleClick(((braleLix.frmMAP)f).edsGIS.mainMap, 10, 10), "Scheda " + geo.objectGoodName());
                    Assert.Equal("EPSG:3857", geo.SR);

                    csiObject net = cmp.getMainObject();
                    melnoMex.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, net.csiType(), net.ID));
                    Application.DoEvents();
                    ProgettoTests.Click(main, "Mappa", f => f.Close(), "Scheda " + net.objectGoodName());
                    Assert.Equal(net.getLink(), Application.OpenForms.OfType<braleLix.frmMAP>().Single(m => m.edsGIS.component == cmp).edsGIS.csiObjDraw.getLink());
                }
            }
            finally { TestInstall.Stop(main); }
        }

        // "Google Earth" on the map of a georeferenced sewer network writes the network's KML beside the model, its manholes
        // and pipes at longitude,latitude, and asks the shell to open it (the test records that request instead of launching a program)
        [Fact]
        public void GoogleEarthOpensTheKmlOfTheSewerNetwork()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // the sewer network domain is licensed: the test begins behind the check
            string opened = null;
            csiTaskManager.handleCommand = ac =>
            {
                if (ac.cmd != csiActionCommand.cmd_SHOW_DOCUMENTEDITOR) return melnoMex.edsCommandManager.handleCommand(ac);
                opened = ac.filename;
                return null;
            };
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                csiGeoreferenziazione geo = (csiGeoreferenziazione)cmp.getObject(257, 0);
                geo.SR = "EPSG:3857";
                cmp.addNewObject(geo);
                csiPozzettoFogna p1 = csiPozzettoFogna.add(cmp, new point3D(1575000, 4990000), "", "");
                p1.Nome = "P1";
                csiGeoreferenziazione.updateObjByCAD(cmp, p1, new point3D(p1.X, p1.Y));
                csiCollettoreScarico c1 = csiCollettoreScarico.add(cmp, "C1", new[] { new point3D(1575000, 4990000, 0), new point3D(1575100, 4990000, 0) });
                csiGeoreferenziazione.updateObjByCAD(cmp, c1, c1.loadCoords(0));
                braleLix.frmMAP map = OpenMap(main, cmp);
                Menu(main, "Map.ExportToGE");
                Assert.Equal(Path.ChangeExtension(cmp.getActiveFileName(0), "kml"), opened);
                System.Xml.Linq.XElement[] marks = System.Xml.Linq.XDocument.Load(opened).Descendants().Where(e => e.Name.LocalName == "Placemark").ToArray();
                Func<string, double[]> at = name => marks.Single(m => m.Elements().Any(e => e.Name.LocalName == "name" && e.Value == name)).Descendants()
                    .Single(e => e.Name.LocalName == "coordinates").Value.Split()[0].Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(new[] { p1.getY(10), p1.getX(10) }, at("P1").Take(2));
                Assert.Equal(new[] { c1.loadCoords(10)[0].y, c1.loadCoords(10)[0].x }, at("C1").Take(2));
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }

        // File > Importa KMZ... shows on the map the placemarks of the KML inside the chosen KMZ
        [Fact]
        public void ImportAKmzOnTheMap()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            string kmz = Path.Combine(csiTaskManager.EdsDIR, "rilievo.kmz");
            using (var zip = System.IO.Compression.ZipFile.Open(kmz, System.IO.Compression.ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("doc.kml").Open()))
                w.Write("<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document>" +
                    "<Placemark><name>Pozzo</name><Point><coordinates>14.25,40.85,0</coordinates></Point></Placemark>" +
                    "<Placemark><name>Strada</name><LineString><coordinates>14.2,40.8 14.3,40.9</coordinates></LineString></Placemark>" +
                    "</Document></kml>");
            try
            {
                braleLix.frmMAP map = OpenMap(main, cmp);
                ToolStripMenuItem import = map.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(m => m.Text == "Importa KMZ...");
                // the file dialog as a user fills it: the file name typed in, then Open
                TestInstall.Drive(() => import.PerformClick(), f =>
                {
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = kmz;
                    f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });
                GMap.NET.WindowsForms.GMapOverlay kml = map.edsGIS.mainMap.Overlays.Last();
                Assert.Equal("Pozzo", kml.Markers.Single().ToolTipText);
                Assert.Equal(40.85, kml.Markers.Single().Position.Lat, 9);
                Assert.Equal(14.3, kml.Routes.Single().Points[1].Lng, 9);
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }

        static void Click(Control c, MouseButtons b, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, new object[] { new MouseEventArgs(b, 1, x, y, 0) });
        }

        // a manhole on a georeferenced sewer map: the mouse shows where it is, a click selects it, a click on its row of the list
        // localizes it, Elimina (answered Yes) removes it from the model and the map
        [Fact]
        public void SelectLocalizeAndRemoveAManholeOnTheMap()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                csiGeoreferenziazione geo = (csiGeoreferenziazione)cmp.getObject(257, 0);
                geo.SR = "EPSG:3857";
                cmp.addNewObject(geo);
                csiPozzettoFogna p1 = csiPozzettoFogna.add(cmp, new point3D(1575000, 4990000), "", "");
                csiGeoreferenziazione.updateObjByCAD(cmp, p1, new point3D(p1.getX(), p1.getY()));
                braleLix.frmMAP map = OpenMap(main, cmp);
                GMap.NET.WindowsForms.GMapControl ctl = map.edsGIS.mainMap;
                GMap.NET.WindowsForms.GMapMarker mk = ctl.Overlays.SelectMany(o => o.Markers).Single(m => (string)m.Tag == p1.getLink());
                ctl.Position = mk.Position;
                int x = ctl.Width / 2, y = ctl.Height / 2;

                typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(ctl, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
                GMap.NET.PointLatLng at = ctl.FromLocalToLatLng(x, y);
                Assert.StartsWith(string.Format("{0:0.######},{1:0.######},", at.Lat, at.Lng), map.Controls.OfType<StatusStrip>().Single().Items[1].Text);

                Click(ctl, MouseButtons.Left, x, y);
                Assert.Equal(p1.getLink(), map.edsGIS.csiObjSel.getLink());
                Assert.Contains(csiTaskManager.menu.mnuMapSelection.items.Cast<csiMenu>(), m => m.tag == "MapSelectionAction.Edit");

                // a click on its row of the list localizes it on the map: the map selects its marker
                map.edsGIS.UnselectPreviousItems();
                melnoMex.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSectionList, 116, 0));
                Application.DoEvents();
                melnoMex.frmDataGridEditor list = Application.OpenForms.OfType<melnoMex.frmDataGridEditor>().Single();
                DataGridView grid = (DataGridView)list.Controls.Find("dataGridView", true)[0];
                grid.CurrentCell = grid.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty });
                Assert.Same(mk, map.edsGIS.currentMarker);
                list.Close();
                // back on the map window (under Mono, Activate() does not raise Activated for an MDI child)
                typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(map, new object[] { EventArgs.Empty });

                TestInstall.Drive(() => Menu(main, "MapSelectionAction.Remove"), Yes);
                Assert.Equal(0, cmp.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
                Assert.DoesNotContain(mk, ctl.Overlays.SelectMany(o => o.Markers));
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }

        // on the map of a new sewer network, "Imposta territorio" georeferences it; then Crea > the manhole's entry and a
        // click on the map add a manhole at the clicked lat/lon (and its Web Mercator drawing point), with its marker; a
        // pipe is drawn with its clicks the same way
        [Fact]
        public void CreateAManholeAndAPipeFromTheMapWithClicks()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                braleLix.frmMAP map = OpenMap(main, cmp);
                GMap.NET.WindowsForms.GMapControl ctl = map.edsGIS.mainMap;
                TestInstall.Drive(() => Menu(main, "Map.SetToContainer"), Yes);
                csiMenu create = csiTaskManager.menu.mnuMapCreate.items.Cast<csiMenu>().SelectMany(m => m.items.Cast<csiMenu>()).First(m => m.tag.StartsWith("MapCreate." + csiActionCommand.cmd_INSERT_NEWOBJECT + ";" + csiComponent.csiType.POZZETTOFOGNA + ";"));
                Menu(main, create.tag);
                GMap.NET.PointLatLng at = ctl.FromLocalToLatLng(50, 60);
                Click(ctl, MouseButtons.Left, 50, 60);
                csiPozzettoFogna p = (csiPozzettoFogna)cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1);
                Assert.Equal(at.Lat, p.getX(10), 9);
                Assert.Equal(at.Lng, p.getY(10), 9);
                Assert.Equal(GIS.LatLonToMercator(at.Lat, at.Lng).x, p.X, 3);
                Assert.Contains(ctl.Overlays.SelectMany(o => o.Markers), m => (string)m.Tag == p.getLink());

                // and a pipe: its entry, two left clicks for its vertices, a right click to end it
                create = csiTaskManager.menu.mnuMapCreate.items.Cast<csiMenu>().SelectMany(m => m.items.Cast<csiMenu>()).First(m => m.tag.StartsWith("MapCreate." + csiActionCommand.cmd_INSERT_NEWOBJECT + ";" + csiComponent.csiType.COLLETTORESCARICO + ";"));
                Menu(main, create.tag);
                GMap.NET.PointLatLng end = ctl.FromLocalToLatLng(150, 90);
                Click(ctl, MouseButtons.Left, 50, 60);
                Click(ctl, MouseButtons.Left, 150, 90);
                Click(ctl, MouseButtons.Right, 150, 90);
                csiObject pipe = cmp.getObject(csiComponent.csiType.COLLETTORESCARICO, 1);
                Assert.Equal(end.Lng, pipe.loadCoords(10)[1].y, 1e-6); // kept to six decimals
                Assert.Contains(ctl.Overlays.SelectMany(o => o.Routes), r => Convert.ToString(r.Tag) == pipe.getLink());
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }

        // on the map of a sewer network georeferenced by "Imposta territorio", a manhole made with Crea and a click is selected
        // by a click; Modifica and a click inside the territory drawn on the map move it there, and Salva and Apri keep its place
        [Fact]
        public void AManholeMovedOnTheMapKeepsItsPlaceAfterSaveAndOpen()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // Apri is licensed: the test begins behind the check
            string file = Path.Combine(csiTaskManager.EdsDIR, "rete.fgn");
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), file, false);
            try
            {
                braleLix.frmMAP map = OpenMap(main, cmp);
                GMap.NET.WindowsForms.GMapControl ctl = map.edsGIS.mainMap;
                TestInstall.Drive(() => Menu(main, "Map.SetToContainer"), Yes);
                Menu(main, csiTaskManager.menu.mnuMapCreate.items.Cast<csiMenu>().SelectMany(m => m.items.Cast<csiMenu>()).First(m => m.tag.StartsWith("MapCreate." + csiActionCommand.cmd_INSERT_NEWOBJECT + ";" + csiComponent.csiType.POZZETTOFOGNA + ";")).tag);
                Click(ctl, MouseButtons.Left, 50, 60);
                Menu(main, "Map.Regen");
                Click(ctl, MouseButtons.Left, 50, 60);
                Menu(main, "MapSelectionAction.Edit");
                GMap.NET.PointLatLng to = ctl.FromLocalToLatLng(150, 90);
                Click(ctl, MouseButtons.Left, 150, 90);
                Assert.Equal(to, ctl.Overlays.SelectMany(o => o.Markers).Single(m => (string)m.Tag == cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).getLink()).Position);
                Menu(main, "Save");
                map.Close();
                cmp.Close();

                TestInstall.Drive(() => Menu(main, "OpenModel"), f =>
                {
                    TestInstall.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    TestInstall.All(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                });
                cmp = csiTaskManager.last;
                Assert.Equal(file, cmp.getActiveFileName());
                Assert.Equal(to.Lat, cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).getX(10), 9);
                Assert.Equal(to.Lng, cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).getY(10), 9);
            }
            finally { cmp.setModified(false); main.Close(); }
        }

        // a pipe of a georeferenced sewer network, selected on the map by a click: its actions on the ribbon's Map.Element tab
        // run without an error message; a click on the manhole at its end picks the manhole
        [Fact]
        public void PipeActionsOfTheMapSelectionRun()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // the sections' actions are licensed: the test begins behind the check
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                csiGeoreferenziazione geo = (csiGeoreferenziazione)cmp.getObject(257, 0);
                geo.SR = "EPSG:3857";
                cmp.addNewObject(geo);
                csiCollettoreScarico c1 = csiCollettoreScarico.add(cmp, "C1", new[] { new point3D(1575000, 4990000, 1), new point3D(1575100, 4990000, 1) });
                csiGeoreferenziazione.updateObjByCAD(cmp, c1, c1.loadCoords(0));
                csiPozzettoFogna p2 = csiPozzettoFogna.add(cmp, new point3D(1575100, 4990000), "", "");
                csiGeoreferenziazione.updateObjByCAD(cmp, p2, new point3D(p2.getX(), p2.getY()));
                braleLix.frmMAP map = OpenMap(main, cmp);
                GMap.NET.WindowsForms.GMapControl ctl = map.edsGIS.mainMap;
                ctl.Position = new GMap.NET.PointLatLng(c1.loadCoords(10)[0].x, (c1.loadCoords(10)[0].y + c1.loadCoords(10)[1].y) / 2);
                Click(ctl, MouseButtons.Left, ctl.Width / 2, ctl.Height / 2);
                Assert.Equal(c1.getLink(), map.edsGIS.csiObjSel.getLink());
                foreach (string a in new[] { "Sposta su", "Sposta giù", "Rinomina sezioni", "Elimina sezioni" })
                    Assert.Empty(TestInstall.Drive(() => Menu(main, "MapSelectionAction." + a), f => f.Close()));
                ctl.Position = new GMap.NET.PointLatLng(p2.getX(10), p2.getY(10));
                Click(ctl, MouseButtons.Left, ctl.Width / 2, ctl.Height / 2);
                Assert.Equal(p2.getLink(), map.edsGIS.csiObjSel.getLink());
                map.Close();
            }
            finally { cmp.setModified(false); main.Close(); }
        }
    }
}
