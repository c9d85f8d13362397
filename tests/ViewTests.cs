using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The dialogs that a ribbon command opens, and a model's CAD and map views, opened from their commands on the
    /// running main window, behind the licence check (no key: the program is hibernated).
    /// </summary>
    public class ViewTests
    {
        static csiMenu Find(csiMenu m, string tag)
        {
            if (m.tag == tag) return m;
            foreach (csiMenu s in m.items)
            {
                csiMenu r = Find(s, tag);
                if (r != null) return r;
            }
            return null;
        }

        // Sends the command that a ribbon button sends (cmd_MENU_COMMAND with the button's menu); each dialog that
        // shows meanwhile is handed to onDialog (which closes it) and its type is returned.
        static Type[] SendMenu(EvnoVo.frmMain main, csiMenu root, string tag, Action<Form> onDialog)
        {
            csiActionCommand ac = new csiActionCommand(csiTaskManager.last, main);
            ac.cmd = csiActionCommand.cmd_MENU_COMMAND;
            ac.menu = Find(root, tag);
            return TestInstall.Drive(() => melnoMex.edsCommandManager.handleCommand(ac), onDialog).ToArray();
        }

        [Fact]
        public void OptionsOpenFromTheirCommand()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                Type[] shown = SendMenu(main, csiTaskManager.menu.mnuMainService, "Options", f => f.Close());
                Assert.Contains(typeof(melnoMex.frmOptions2), shown);
            }
            finally { TestInstall.Stop(main); }
        }

        [Fact]
        public void ActivationOpensTheLicenceDialogAndACancelLeavesTheProgramHibernated()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                Assert.True(csiTaskManager.bHybernate);
                // Attivazione > "attivazione standard", then the licence dialog is closed without a key
                Type[] shown = SendMenu(main, csiTaskManager.menu.mnuMainService, "SelectActivation", f =>
                {
                    if (f is melnoMex.frmSelectActivation)
                        ((Button)f.Controls.Find("btnStandardActivation", true)[0]).PerformClick();
                    else
                        f.Close();
                });
                Assert.Contains(typeof(melnoMex.frmSelectActivation), shown);
                Assert.Contains(typeof(melnoMex.frmLicense6), shown);
                Assert.True(csiTaskManager.bHybernate);
            }
            finally { TestInstall.Stop(main); }
        }

        [Fact]
        public void NewModelAndOpenAreLockedOnTheRibbonWhileHibernated()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            try
            {
                Ribbon ribbon = main.Controls.OfType<Ribbon>().First();
                RibbonPanel generale = ribbon.Tabs.First(t => t.Text == "Home").Panels[0];
                Assert.False(generale.Items.First(b => b.Text == "Nuovo").Enabled);
                Assert.False(generale.Items.First(b => b.Text == "Apri").Enabled);
                Assert.True(generale.Items.First(b => b.Text == "Esci").Enabled);
            }
            finally { TestInstall.Stop(main); }
        }

        // a sewer model made by csiTaskManager's own path from default.fgn: a territory, two manholes and a pipe in the network
        static csiComponent OpenSewer()
        {
            string file = Path.Combine(csiTaskManager.EdsDIR, "rete.fgn");
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), file, false);
            Assert.NotNull(cmp);
            csiObject terr = cmp.getObject(csiComponent.csiType.TERRITORIO, 0);
            terr.setDefault();
            cmp.addNewObject(terr);
            string net = cmp.getMainObject().getLink();
            csiPozzettoFogna.add(cmp, new point3D(1000, 2000), net, "").Nome = "P1";
            csiPozzettoFogna.add(cmp, new point3D(1050, 2000), net, "").Nome = "P2";
            csiCollettoreScarico.add(cmp, "C1", new point3D[] { new point3D(1000, 2000, 100), new point3D(1050, 2000, 99) }).Link = net;
            return cmp;
        }

        [Fact]
        public void DataEditorAndDataGridEditorOpenFromTheirCommands()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = OpenSewer();
            try
            {
                csiActionCommand ac = new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, 116, 1);
                melnoMex.edsCommandManager.handleCommand(ac);
                Application.DoEvents();
                melnoMex.frmDataEditor de = Application.OpenForms.OfType<melnoMex.frmDataEditor>().FirstOrDefault();
                Assert.NotNull(de);
                de.Close();

                ac = new csiActionCommand(cmp, main, (int)melnoMex.csiTypeCommand.cmdOpenSectionList, 116, 0);
                melnoMex.edsCommandManager.handleCommand(ac);
                Application.DoEvents();
                melnoMex.frmDataGridEditor ge = Application.OpenForms.OfType<melnoMex.frmDataGridEditor>().FirstOrDefault();
                Assert.NotNull(ge);
                ge.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }

        [Fact]
        public void CadAndMapViewsOfTheNetworkHoldItsObjects()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = OpenSewer();
            try
            {
                // georeferenced on Web Mercator: the manholes and the pipe get their map coordinates as setLocation gives them
                csiGeoreferenziazione geo = (csiGeoreferenziazione)cmp.getObject(257, 0);
                geo.SR = "EPSG:3857";
                cmp.addNewObject(geo);
                foreach (csiObject o in cmp.getObjects(csiComponent.csiType.POZZETTOFOGNA))
                    csiGeoreferenziazione.updateObjByCAD(cmp, o, new point3D(o.getX(), o.getY()));
                csiObject pipe = cmp.getObject(csiComponent.csiType.COLLETTORESCARICO, 1);
                csiGeoreferenziazione.updateObjByCAD(cmp, pipe, pipe.loadCoords(0));
                csiObject net = cmp.getMainObject();

                lorveTro.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_CADEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                lorveTro.frmCAD cad = Application.OpenForms.OfType<lorveTro.frmCAD>().Single();
                string[] figures = cad.edsCAD.CsiDraw.ActiveDocument.ActiveLayOut.Entities.Select(f => f.Label).ToArray();
                Assert.Contains(cmp.getObject(csiComponent.csiType.COLLETTORESCARICO, 1).getLink(), figures);
                Assert.Contains(cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).getLink(), figures);
                Assert.Contains(cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 2).getLink(), figures);

                braleLix.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_GISEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                braleLix.frmMAP map = Application.OpenForms.OfType<braleLix.frmMAP>().Single();
                string[] markers = map.edsGIS.mainMap.Overlays.SelectMany(o => o.Markers).Select(m => Convert.ToString(m.Tag)).ToArray();
                Assert.Contains(cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1).getLink(), markers);
                Assert.Contains(cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 2).getLink(), markers);
                Assert.Contains(pipe.getLink(), map.edsGIS.mainMap.Overlays.SelectMany(o => o.Routes).Select(r => Convert.ToString(r.Tag)));
                cad.Close();
                map.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }

        // a water network on a georeferenced territory: the map view draws its pipe as a route at the pipe's map coordinates
        [Fact]
        public void MapDrawsTheWaterPipeAtItsMapCoordinates()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags(); // the water network domain is licensed: the test begins behind the check
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Acquedotto"), Path.Combine(csiTaskManager.EdsDIR, "rete.acq"), false);
            try
            {
                csiObject terr = cmp.getObject(csiComponent.csiType.TERRITORIO, 0);
                terr.setDefault();
                cmp.addNewObject(terr);
                csiGeoreferenziazione geo = (csiGeoreferenziazione)cmp.getObject(257, 0);
                geo.SR = "EPSG:3857";
                cmp.addNewObject(geo);
                csiObject net = cmp.getMainObject();
                csiCondotta pipe = csiCondotta.add(cmp, "C1", new point3D[] { new point3D(300, 500, 0), new point3D(700, 500, 0) });
                pipe.Link = net.getLink();
                csiGeoreferenziazione.updateObjByCAD(cmp, pipe, pipe.loadCoords(0));

                braleLix.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_GISEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                braleLix.frmMAP map = Application.OpenForms.OfType<braleLix.frmMAP>().Single();
                var route = map.edsGIS.mainMap.Overlays.SelectMany(o => o.Routes).Single(r => Convert.ToString(r.Tag) == pipe.getLink());
                Assert.Equal(pipe.loadCoords(10)[1].y, route.Points[1].Lng, 9);
                map.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }

        [Fact]
        public void NewModelListsTheOpenModelTypesAndCreatesTheChosenOneFromItsDefault()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            string file = Path.Combine(csiTaskManager.EdsDIR, "nuove.tip");
            string[] listed = null;
            try
            {
                // the command that Nuovo sends (the button is locked while hibernated): the dialog, then the save dialog
                SendMenu(main, csiTaskManager.menu.mnuMain, "NewModel", f =>
                {
                    if (f is melnoMex.frmNewModel)
                    {
                        ListView list = (ListView)f.Controls.Find("listModels", true)[0];
                        listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        list.Items.Cast<ListViewItem>().First(i => i.Text == "Tipologie").Selected = true;
                        ((Button)f.Controls.Find("btnCreate", true)[0]).PerformClick();
                    }
                    else if (f.GetType().Namespace == "System.Windows.Forms")
                    {
                        // Mono's save dialog: the file name box, then Save
                        TestInstall.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        TestInstall.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    }
                    else f.Close();
                });
                Assert.Contains("Tipologie", listed);
                Assert.DoesNotContain("Risorse", listed);
                // the chosen type's model, opened from a copy of its module's default.tip
                Assert.Equal(file, csiTaskManager.last.getActiveFileName());
                string def = Path.Combine(csiTaskManager.EdsDIR, "modules", "Library", "models", "default.tip");
                Assert.Equal(File.ReadAllBytes(def), File.ReadAllBytes(file));
            }
            finally { if (csiTaskManager.last != null) csiTaskManager.last.setModified(false); TestInstall.Stop(main); }
        }

        // the CAD view's Crea entry for the type, clicked on the ribbon's Crea panel (of the CAD tab) as the ribbon does,
        // while a timer hands the clicks to the drawing control
        static void Create(EvnoVo.frmMain main, Control draw, int ot_type, params MouseEventArgs[] clicks)
        {
            RibbonTab tab = main.Controls.OfType<Ribbon>().Single().Tabs.First(r => r.Tag == csiTaskManager.menu.mnuCadModel);
            RibbonPanel crea = tab.Panels.First(p => p.Text == "Crea");
            Assert.True(tab.Visible && crea.Visible);
            RibbonButton entry = crea.Items.OfType<RibbonButton>().SelectMany(b => b.DropDownItems).OfType<RibbonButton>()
                .First(b => ((csiMenu)b.Tag).tag.StartsWith("CadCreate." + csiActionCommand.cmd_INSERT_NEWOBJECT + ";" + ot_type + ";"));
            Clicks(draw, () => TestInstall.Click(entry), clicks);
        }

        // runs send while a timer hands the clicks, one by one, to the drawing control
        static void Clicks(Control draw, Action send, params MouseEventArgs[] clicks)
        {
            int n = 0;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                if (n == clicks.Length) { t.Stop(); return; }
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(draw, new object[] { clicks[n++] });
            };
            t.Start();
            send();
            t.Stop();
        }

        // the ribbon's Crea panel of the CAD view lists the network's children: the manhole's entry waits for a click on the
        // drawing, and a click at (x, y) adds a manhole to the model, drawn under the clicked point; for a pipe, its
        // clicks give its vertices
        [Fact]
        public void CreateAManholeAndAPipeFromTheCadViewWithClicks()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = OpenSewer();
            try
            {
                csiObject net = cmp.getMainObject();
                lorveTro.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_CADEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                lorveTro.frmCAD cad = Application.OpenForms.OfType<lorveTro.frmCAD>().Single();
                Control draw = cad.edsCAD.CsiDraw;
                System.Drawing.Point at = new System.Drawing.Point(draw.Width / 3, draw.Height / 3);
                Create(main, draw, csiComponent.csiType.POZZETTOFOGNA, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                Assert.Equal(3, cmp.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
                string link = cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 3).getLink();
                Assert.Equal(link, cad.edsCAD.CsiDraw.ActiveDocument.ActionLayout.GetEntityFromPoint(at, 3, true).Label);

                // a pipe: two left clicks for its vertices, a right click to end it
                System.Drawing.Point to = new System.Drawing.Point(draw.Width / 3, draw.Height * 2 / 3);
                Create(main, draw, csiComponent.csiType.COLLETTORESCARICO, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0),
                    new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0), new MouseEventArgs(MouseButtons.Right, 1, to.X, to.Y, 0));
                Assert.Equal(2, cmp.getDataCount(csiComponent.csiType.COLLETTORESCARICO));
                Assert.Equal(cmp.getObject(csiComponent.csiType.COLLETTORESCARICO, 2).getLink(), cad.edsCAD.CsiDraw.ActiveDocument.ActionLayout.GetEntityFromPoint(to, 3, true).Label);
                cad.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }

        // the left button pressed on the drawing control at the pixel where the drawing shows the point (x, y)
        static void Press(Control draw, double x, double y)
        {
            System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            System.Drawing.PointF at = (System.Drawing.PointF)draw.GetType().GetMethod("ToScreen", hidden).Invoke(draw, new object[] { new VectorDraw.Geometry.gPoint(x, y) });
            typeof(Control).GetMethod("OnMouseDown", hidden).Invoke(draw, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)at.X, (int)at.Y, 0) });
        }

        // a click on a manhole of the CAD view (at the pipe's start) selects it, and the ribbon's CAD.Element tab shows its
        // actions: Proprietà opens its editor, Elimina (answered Yes) removes it from the model; Esc clears a selection
        [Fact]
        public void ClickSelectsAManholeInTheCadViewAndItsTabRunsItsActions()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = OpenSewer();
            try
            {
                csiObject net = cmp.getMainObject(), p1 = cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1), p2 = cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 2);
                string link = p1.getLink();
                lorveTro.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_CADEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                lorveTro.frmCAD cad = Application.OpenForms.OfType<lorveTro.frmCAD>().Single();
                Control draw = cad.edsCAD.CsiDraw;
                System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                Action<csiObject> press = o => Press(draw, o.getX(), o.getY());
                press(p1);
                Assert.Equal(new[] { link }, cad.edsCAD.getSelectionList(true));
                RibbonTab tab = main.Controls.OfType<Ribbon>().Single().Tabs.First(t => t.Tag == csiTaskManager.menu.mnuCadSelection);
                Assert.True(tab.Visible);
                Func<string, RibbonButton> button = text => tab.Panels.SelectMany(p => p.Items).OfType<RibbonButton>().First(b => b.Text == text);
                TestInstall.Click(button("Proprietà"));
                melnoMex.frmDataEditor de = Application.OpenForms.OfType<melnoMex.frmDataEditor>().Single();
                Assert.Equal(link, de.csiObj.getLink());
                de.Close();
                TestInstall.Drive(() => TestInstall.Click(button("Elimina")), f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
                Assert.Equal(1, cmp.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
                Assert.DoesNotContain(link, cad.edsCAD.CsiDraw.ActiveDocument.ActiveLayOut.Entities.Select(f => f.Label));
                Assert.False(tab.Visible);

                press(p2);
                Assert.True(tab.Visible);
                typeof(Control).GetMethod("OnKeyPress", hidden).Invoke(draw, new object[] { new KeyPressEventArgs((char)27) });
                Assert.Empty(cad.edsCAD.getSelectionList(true));
                Assert.False(tab.Visible);
                cad.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }

        // in the CAD that Disegna opens, the Selezione tab runs the commands of the clicked object on it: Elementi interni
        // opens the list of what the pipe holds, Aumenta salto raises the manhole's drop by 0.1 m
        [Fact]
        public void TheSelectionTabRunsTheCommandsOfTheClickedManholeAndPipe()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = OpenSewer();
            try
            {
                csiObject net = cmp.getMainObject(), p1 = cmp.getObject(csiComponent.csiType.POZZETTOFOGNA, 1);
                // a pipe long enough to be clicked away from the manholes' figures
                csiCollettoreScarico pipe = csiCollettoreScarico.add(cmp, "C2", new point3D[] { new point3D(1000, 2000, 100), new point3D(1000, 2500, 98) });
                pipe.Link = net.getLink();
                lorveTro.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_CADEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                lorveTro.frmCAD cad = Application.OpenForms.OfType<lorveTro.frmCAD>().Single();
                System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                Press(cad.edsCAD.CsiDraw, 1000, 2300);
                Assert.Equal(new[] { pipe.getLink() }, cad.edsCAD.getSelectionList(true));
                ProgettoTests.Click(main, "Elementi interni", f => f.Close(), "CAD " + pipe.objectGoodName());
                melnoMex.frmDataGridEditor list = Application.OpenForms.OfType<melnoMex.frmDataGridEditor>().Single();
                Assert.EndsWith(pipe.objectGoodName() + "." + pipe.getName() + "(0)", list.Text);
                list.Close();
                // back on the CAD window (under Mono, Activate() does not raise Activated for an MDI child), Esc, the manhole
                typeof(Form).GetMethod("OnActivated", hidden).Invoke(cad, new object[] { EventArgs.Empty });
                typeof(Control).GetMethod("OnKeyPress", hidden).Invoke(cad.edsCAD.CsiDraw, new object[] { new KeyPressEventArgs((char)27) });
                Press(cad.edsCAD.CsiDraw, p1.getX(), p1.getY());
                ProgettoTests.Click(main, "Aumenta salto", f => f.Close(), "CAD " + p1.objectGoodName());
                Assert.Equal(0.1, p1.getVarD("Salto"), 9);
                cad.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }

        // Distanza (the CAD view's Strumenti) answers the distance between the two points clicked on the drawing
        [Fact]
        public void DistanceOfTwoPointsClickedOnTheCadView()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiComponent cmp = OpenSewer();
            try
            {
                csiObject net = cmp.getMainObject();
                lorveTro.edsCommandManager.handleCommand(new csiActionCommand(cmp, main, csiActionCommand.cmd_SHOW_CADEDITOR, net.csiType(), net.ID));
                Application.DoEvents();
                lorveTro.frmCAD cad = Application.OpenForms.OfType<lorveTro.frmCAD>().Single();
                Control draw = cad.edsCAD.CsiDraw;
                // the drawing's points under the clicks, as the CAD engine takes them
                Func<int, int, VectorDraw.Geometry.gPoint> world = (x, y) => (VectorDraw.Geometry.gPoint)draw.GetType().GetMethod("ToWorld", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(draw, new object[] { new System.Drawing.Point(x, y) });
                VectorDraw.Geometry.gPoint a = world(20, 30), b = world(140, 80);
                Clicks(draw, () => SendMenu(main, csiTaskManager.menu.mnuCadStrumenti, "Cad.Dist", f => f.Close()), new MouseEventArgs(MouseButtons.Left, 1, 20, 30, 0), new MouseEventArgs(MouseButtons.Left, 1, 140, 80, 0));
                // the answer, in the prompt the drawing shows
                object prompt = cad.edsCAD.CsiDraw.ActiveDocument.GetType().GetField("PromptText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cad.edsCAD.CsiDraw.ActiveDocument);
                Assert.Equal("Distanza: " + Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y)).ToString("0.##"), prompt);
                cad.Close();
            }
            finally { cmp.setModified(false); TestInstall.Stop(main); }
        }
    }
}
