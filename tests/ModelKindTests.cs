using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The model kinds of EvnoVo Idraulica beside the networks, on the running main window behind the licence check and
    /// started as with Shift held (the test kinds pozz, hecras, irrnet, prfcor): Nuovo lists and creates each, with its
    /// wizard; an object of its main kind is added from its list (Lista > Nuovo), the model saved (Salva) and opened
    /// again; the calculations are run from the object's data editor and checked by hand.
    /// </summary>
    public class ModelKindTests
    {
        static EvnoVo.frmMain Start()
        {
            EvnoVo.frmMain main = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            csiTaskManager.test = csiTaskManager.app.bTest = true;   // Shift held at start
            return main;
        }

        static void Stop(EvnoVo.frmMain main)
        {
            csiTaskManager.test = false;
            TestInstall.Stop(main);
        }

        [Theory]
        [InlineData("ReteCanali", 127, typeof(melnoMex.frmWizardDefNet))]
        [InlineData("DTM", 523, typeof(melnoMex.frmWizardTerrain))]
        [InlineData("Territorio", 523, typeof(melnoMex.frmWizardTerrain))]
        [InlineData("BlocchiAncoraggio", 8211, null)]
        [InlineData("VerificheIdrauliche", 3259, null)]
        [InlineData("Invarianza", 3270, null)]
        [InlineData("CondotteInterrate", 3124, null)]
        [InlineData("Laminazione", 620, null)]
        [InlineData("LeggePioggia", 5012, null)]
        [InlineData("Profilo", 5026, null)]
        [InlineData("DisegnoPozzetti", 269, null)]
        [InlineData("HecRas", 1204, null)]
        [InlineData("ReteIrrigua", 295, null)]
        [InlineData("ProfiloCorrente", 127, null)]
        public void NewModelOfTheKindKeepsAnObjectOfItsMainKindAcrossSaveAndOpen(string kind, int ot_type, Type wizard)
        {
            EvnoVo.frmMain main = Start();
            string file = Path.Combine(csiTaskManager.EdsDIR, "nuovo." + csiTaskManager.findDomain(kind).extension);
            string[] listed = null;
            try
            {
                // the command that Nuovo sends: the list of kinds, the save dialog, then the kind's wizard (closed)
                csiActionCommand ac = new csiActionCommand(csiTaskManager.last, main);
                ac.cmd = csiActionCommand.cmd_MENU_COMMAND;
                ac.menu = csiTaskManager.menu.mnuMain.items.First(m => m.tag == "NewModel");
                var shown = TestInstall.Drive(() => melnoMex.edsCommandManager.handleCommand(ac), f =>
                {
                    if (f is melnoMex.frmNewModel)
                    {
                        ListView list = (ListView)f.Controls.Find("listModels", true)[0];
                        listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        list.Items.Cast<ListViewItem>().First(i => i.Text == kind).Selected = true;
                        ((Button)f.Controls.Find("btnCreate", true)[0]).PerformClick();
                    }
                    else if (f.GetType().Namespace == "System.Windows.Forms")
                    {
                        TestInstall.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        TestInstall.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    }
                    else f.Close();
                });
                Assert.Contains(kind, listed);
                Assert.Equal(wizard == null ? new Type[0] : new[] { wizard }, shown.Where(t => t.Name.StartsWith("frmWizard")));
                csiComponent cmp = csiTaskManager.last;
                Assert.Equal(file, cmp.getActiveFileName());

                Add(main, cmp, ot_type);
                // Salva, in the Progetto tab of the model's tree window
                main.MdiChildren.OfType<melnoMex.frmTreeViewEditor>().Single().Activate();
                ProgettoTests.Click(main, "Salva", f => f.Close());
                cmp.Close();
                csiComponent c2 = csiTaskManager.OpenCsiComponent(main, file, false, true);
                Assert.Equal(1, c2.getDataCount(ot_type));
                if (kind == "Profilo") Assert.Equal(9, c2.getObject(ot_type, 1).getVarI("Tipo"));   // a quick profile
            }
            finally { Stop(main); }
        }

        // an object of the type added as a user does: the type's list, Lista > Nuovo, Accetta in the new object's editor
        // (a river is given the name it needs there; a refused one is left); the list is closed
        static csiObject Add(EvnoVo.frmMain main, csiComponent cmp, int ot_type)
        {
            melnoMex.frmDataGridEditor list = ListTests.OpenList(main, cmp, ot_type);
            Assert.Equal(new[] { typeof(melnoMex.frmDataEditor) }, ListTests.New(main, f =>
            {
                if (!(f is melnoMex.frmDataEditor)) { f.Close(); return; }
                csiObject o = (csiObject)((PropertyGrid)f.Controls.Find("PropertyGrid", true)[0]).SelectedObject;
                if (o is csiHECRASRiver) o.setVar("Name", "R1");
                ListTests.Item(f, "AcceptToolStripButton").PerformClick();
                if (f.Visible) ListTests.Item(f, "CancelToolStripButton").PerformClick();
            }));
            list.Close();
            return cmp.getObject(ot_type, cmp.getDataCount(ot_type));
        }

        static csiComponent New(string kind)
        {
            csiDomainInfo di = csiTaskManager.findDomain(kind);
            return csiTaskManager.CreateNewComponent(di, Path.Combine(csiTaskManager.EdsDIR, "m." + di.extension), false);
        }

        // values entered (name, value, ...) in the object's data editor (its property grid), each followed by the
        // recalculation that the editor runs on an edit
        static void Edit(csiObject o, params object[] values)
        {
            for (int i = 0; i < values.Length; i += 2)
            {
                PropertyDescriptor p = TypeDescriptor.GetProperties(o)[(string)values[i]];
                p.SetValue(o, Convert.ChangeType(values[i + 1], p.PropertyType));
                o.recalc((string)values[i]);
            }
        }

        // the object's command from its data editor, opened on it; the messages it shows are closed
        static void Command(EvnoVo.frmMain main, csiObject o, string title)
        {
            melnoMex.edsCommandManager.handleCommand(new csiActionCommand(o.component, main, (int)melnoMex.csiTypeCommand.cmdOpenSelection, o.csiType(), o.ID));
            melnoMex.frmDataEditor de = main.MdiChildren.OfType<melnoMex.frmDataEditor>().Last();
            Assert.Equal(o.ID, de.csiObj.ID);
            TestInstall.Drive(() => de.execCommand(title), f => f.Close());
        }

        // each kind's main object, calculated from its data editor (a command of the editor, or the recalculation after an edit)
        [Fact]
        public void CalculationsOfTheKindsFromTheDataEditorCheckedByHand()
        {
            EvnoVo.frmMain main = Start();
            try
            {
                // legpio: two years of annual maxima h = 20 t^0.5 and 40 t^0.5 (t = 1, 3, 6, 12, 24 h) at station S1
                csiComponent cmp = New("LeggePioggia");
                csiObject st = Add(main, cmp, 5012);
                Edit(st, "Nome", "S1");
                foreach (int k in new[] { 20, 40 })
                    csiMassimiAnnualiPioggia.add(cmp, "S1", 2000 + k, k, k * Math.Sqrt(3), k * Math.Sqrt(6), k * Math.Sqrt(12), k * Math.Sqrt(24), 0, 0, 0, 0);
                Command(main, st, "Calcola");                   // statistics and probabilities of the station
                Assert.Equal(5, cmp.getDataCount(5018));
                csiObject lp = cmp.getObject(3122, 1);
                Edit(lp, "Stazione", "S1", "T", 20);
                Command(main, lp, "Calcola");
                // mean 30 t^0.5, s = 10 t^0.5 (by n): cv = 1/3 at each duration, Kp = 1.795/3 / (1 - 0.15) = 0.70392;
                // T = 20: Kt = (1 - Kp log10(ln(20/19))) / (1 + 0.251 Kp) = 1.90802 / 1.17668 = 1.62152; a = 30 Kt = 48.65, n = 0.5
                lp = cmp.getObject(3122, 1);
                Assert.Equal(1.62152, lp.getVarD("Kt2"), 5);
                Assert.Equal(48.65, lp.getVarD("a"), 2);
                Assert.Equal(0.5, lp.getVarD("n"), 2);

                // blanc: a 90° bend of a D 500 mm pipe tested at 10 bar, on a block 2 m / 1 m wide, 1 m + 0.5 m deep, 0.3 + 0.4 m thick
                csiObject v = Add(main, New("BlocchiAncoraggio"), 8211);
                Edit(v, "TipoPosizione", "curva", "diametro", 500, "Pc", 10, "alfa", 90, "Lmax", 2, "Lmin", 1, "hi", 1, "hs", 0.5, "Ss", 0.3, "Si", 0.4,
                    "H", 1.5);
                Command(main, v, "Aggiorna");
                v = v.component.getObject(8211, 1);
                // R = 2 p A sin(45°) = 2 * 1000 kPa * 0.19635 m2 * 0.70711 = 277.68 kN
                Assert.Equal(277.68, v.getVarD("R"), 2);
                // Lint = 2 - 1 * 0.5 / 1 = 1.5; V = (2 + 1) / 2 * 1 * 0.4 + (2 + 1.5) / 2 * 0.5 * (0.3 + 0.5) = 1.3 m3, G = 22 V = 28.6 kN
                Assert.Equal(1.3, v.getVarD("Volume"), 6);
                Assert.Equal(28.6, v.getVarD("G"), 6);

                // lamina: a 20 x 10 x 1.5 m basin fed 0.1 m3/s for 60 min, emptied at 20 l/s per hectare of a 1 ha catchment
                // (Phi 1, entered with the rain law before the constant inflow)
                csiObject l = Add(main, New("Laminazione"), 620);
                Edit(l, "TipoQe", "Legge di pioggia", "Stot", 10000, "Phi", 1, "TipoQe", "Portata costante", "Qe", 0.1, "Te", 60, "Ts", 60,
                    "Svuotamento", "portata costante", "Qmax", 20, "FormaInvaso", "rettangolare", "LungInvaso", 20, "LargInvaso", 10, "HmaxInvaso", 1.5);
                Command(main, l, "Calcolo volumi");
                // 60 min of (0.1 - 0.02) m3/s: 60 * 60 * 0.08 = 288 m3, within 20 * 10 * 1.5 = 300 m3
                l = l.component.getObject(620, 1);
                Assert.Equal(288, l.getVarD("Vmax_inv"), 6);
                Assert.Equal("Volume sufficiente", l.getVarS("Verifica"));

                // veridr: a half-full D 0.5 m pipe, K 80, slope 0.4 %: A = 0.098175 m2, R = 0.125 m,
                // V = 80 * 0.125^(2/3) * 0.004^0.5 = 1.26491 m/s, Q = 0.124182 m3/s
                csiObject u = Add(main, New("VerificheIdrauliche"), 3259);
                Edit(u, "Formula", "Gauckler-Strickler", "K", 80, "Pendenza", 0.4, "D", 0.5, "h", 0.25);
                Assert.Equal(1.26491, u.getVarD("V"), 5);
                Assert.Equal(0.124182, u.getVarD("Q"), 6);

                // condint: a rigid D 500 x 20 mm pipe under 1 m of soil (18 kN/m3) in a 2 m wide trench, class 60, K 1.5;
                // Marston, normal trench (A/B = 2): Cd = 0.1 + 0.85 * 2 + 0.33 * 4 = 3.12, Qst = 3.12 * 18 * 0.25 = 14.04 kN/m;
                // water Pa = 5.788 * 0.46^2 = 1.22474; Qver = 1.5 * 60 * 0.46 = 41.4, mu = 41.4 / 15.26474 = 2.71213
                csiComponent ci = New("CondotteInterrate");
                Edit(ci.getObject(5004, 1), "ClasseRes", 60, "CoeffSicR", 1.5);
                csiObject t = Add(main, ci, 3124);
                Edit(t, "diametro", 500, "spessore", 20, "ModuloE", 30000, "Et", 5, "phi", 30, "ps", 18, "Bo", 2, "K", 1.5,
                    "Hr", 1);
                Assert.Equal(14.04, t.getVarD("Qst"), 6);
                Assert.Equal(41.4, t.getVarD("Qver"), 6);
                Assert.Equal(2.71213, t.getVarD("mu"), 5);
                Assert.Equal("soddisfatta", t.getVarS("VerificaSL"));

                // inv: 1 ha all transformed, 2000 m2 impervious of 10000 before, 6000 after:
                // Cs = 0.9 * 2000 + 0.2 * 8000 = 3400, Cp = 0.9 * 6000 + 0.2 * 4000 = 6200,
                // Ws = 50 (6200/3400)^(1/0.52) - 15 = 143.754 m3/ha, W = 143.754 m3
                csiObject inv = Add(main, New("Invarianza"), 3270);
                // (until the areas add up again, each edit is answered by a message, closed)
                TestInstall.Drive(() => Edit(inv, "AreeImp", 2000, "SupAgr", 8000, "St", 10000, "SupImp", 6000, "SupPerm", 4000, "SupT", 10000, "SupNT", 0), f => f.Close());
                Assert.Equal(143.754, inv.getVarD("W"), 3);
            }
            finally { Stop(main); }
        }
    }
}
