using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// Uniform flow in a circular pipe: the calculator of the resources document (standard.mapps), opened by
    /// executeTool "0|VerIdrUniformePeloLiberoCirc" as the ribbon's tool button does.
    /// </summary>
    [Collection("csiTaskManager")]
    public class UniformFlowTests
    {
        static csiComponent OpenResources()
        {
            TestInstall.Create();
            // frmMain_Load starts the task manager, which loads the menu and opens the resources document
            csiTaskManager.initialize(false, null);
            return csiTaskManager.cmpResources;
        }

        [Fact]
        public void HalfFullCircularPipeGaucklerStrickler()
        {
            csiComponent res = OpenResources();
            csiTaskManager.executeTool(null, "0|VerIdrUniformePeloLiberoCirc");
            csiVerIdrUniformePeloLiberoCirc calc = (csiVerIdrUniformePeloLiberoCirc)res.getObject(3259, 1);
            calc.Formula = "Gauckler-Strickler";
            calc.D = 0.6; calc.recalc("D");
            calc.K = 70;
            calc.Pendenza = 1;           // %
            calc.h = 0.3; calc.recalc("h");
            // half full: A = pi D^2/8 = 0.141372 m2, R = D/4 = 0.15 m, V = K R^(2/3) i^(1/2) = 70 * 0.282311 * 0.1 = 1.976178 m/s
            // Q = A V = 0.279375 m3/s
            Assert.Equal(0.15, calc.Ri, 3);
            Assert.Equal(1.976, calc.V, 2);
            Assert.Equal(0.2794, calc.Q, 3);
        }
    }

    /// <summary>
    /// Sewage plant (csiDepMod): a .dep document opened from the module's template, then the plant's calculate.
    /// </summary>
    [Collection("csiTaskManager")]
    public class SewagePlantTests
    {
        [Fact]
        public void MixedSewerPlantFlows()
        {
            string dir = TestInstall.Create();
            csiTaskManager.initialize(false, null);
            // the plant document is locked until a licence enables it (DEPURA.1): begin behind the check, with the steps
            // OpenCsiComponent takes once the domain is enabled, on a copy of the module's template
            string file = Path.Combine(dir, "impianto.dep");
            File.Copy(Path.Combine(dir, "modules", "EvnoVoIdraulica", "models", "default.dep"), file);
            csiDepMod dep = (csiDepMod)csiTaskManager.createDomainByFile(csiComponent.getTypeCsiFile(file), true, "");
            dep.registerObjects();
            dep.app = csiTaskManager.app;
            dep.Load(file, true);
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)dep.getMainObject();
            imp.ab = 1000;
            imp.Cidr = 200;              // l/(ab d)
            imp.Phi = 0.8;
            imp.TipoFognatura = "mista";
            imp.recalc("TipoFognatura");
            dep.calculate(0);
            // Qn = Phi Cidr ab / 24 = 0.8 * 0.2 m3 * 1000 / 24 h = 6.667 m3/h; a mixed sewer takes k = 3: Qdep = 3 Qn = 20 m3/h
            Assert.True(dep.bCalculate);
            Assert.Equal(6.667, imp.Qn, 3);
            Assert.Equal(20.0, imp.Qdep, 3);
            // BOD5 load = Co ab / 1000, concentration = Co / (Phi Cidr) * 1000 mg/l
            Assert.Equal(imp.Co * 1000 / 0.8 / 200, imp.CcBOD5, 6);
            // 20 m3/h are 20 * 1000 dm3 / 3600 s = 5.556 l/s; a dm3 is 1000 cm3
            Assert.Equal(1000.0, SdM.Convert(uSdM_V.dmc, uSdM_V.cmc, 1.0), 9);
            Assert.Equal(5.556, SdM.Convert(uSdM_V.mc, uSdM_V.dmc, imp.Qdep) / 3600, 3);
        }
    }

    /// <summary>
    /// Roads: the triangular road-gutter calculator of the resources document (executeTool "0|CalcCunettaStradaleTriangolare").
    /// </summary>
    [Collection("csiTaskManager")]
    public class RoadTests
    {
        [Fact]
        public void SingleSlopeGutterFlow()
        {
            TestInstall.Create();
            csiTaskManager.initialize(false, null);
            csiTaskManager.executeTool(null, "0|CalcCunettaStradaleTriangolare");
            csiCalcCunettaStradaleTriangolare calc = (csiCalcCunettaStradaleTriangolare)csiTaskManager.cmpResources.getObject(3258, 1);
            calc.Tipo = "semplice";
            calc.B = 0.6; calc.H = 0.15;  // curb gutter: vertical face, water surface 0.6 m wide at 0.15 m depth
            calc.Ks = 70;
            calc.Pendenza = 1;            // %
            calc.h = 0.1;
            calc.recalc("h");
            // at h = 0.1: width b = 0.1 * 0.6 / 0.15 = 0.4, A = 0.1 * 0.4 / 2 = 0.02 m2, P = 0.1 + sqrt(0.01 + 0.16) = 0.51231 m
            // R = 0.039039 m, V = 70 R^(2/3) 0.01^(1/2) = 70 * 0.115079 * 0.1 = 0.80556 m/s, Q = A V = 16.111 l/s
            Assert.Equal(0.8056, calc.V, 3);
            Assert.Equal(16.111, calc.Q, 2);
        }
    }

    /// <summary>
    /// The water network's own EPANET .inp writer and reader (export and ImportFromEpanetInp use them).
    /// </summary>
    public class EpanetInpTests
    {
        [Fact]
        public void InpWrittenAndReadBackKeepsTheNetwork()
        {
            EPANET ep = new EPANET();
            ep.setTitle("rete");
            ep.addReservoir("R1", 50, "", "Serbatoio.1");
            ep.addJunction("N1", 10.5, 2.5, "", "Pozzetto.1");
            ep.addPipe("T1", "R1", "N1", 250, 150, 0.1, 0, "Open", "Condotta.1");
            ep.addCoord("R1", 0, 0);
            ep.addCoord("N1", 250, 0);

            EPANET back = new EPANET();
            back.import(ep.getAsInpFile());
            Assert.Equal(50, back.findReservoir("R1").Head, 6);
            Assert.Equal(10.5, back.findJunction("N1").Elevation, 6);
            Assert.Equal(2.5, back.findJunction("N1").BaseDemand, 6);
            EPANET.Pipe t1 = back.findPipe("T1");
            Assert.Equal("R1", t1.Node1);
            Assert.Equal("N1", t1.Node2);
            Assert.Equal(250, t1.Length, 6);
            Assert.Equal(150, t1.Diameter, 6);
            Assert.Equal(0.1, t1.Roughness, 6);
        }
    }

    /// <summary>
    /// The network models' external solvers, run as processes from the installation (EdsDIR\SWMM\swmm5.exe,
    /// EdsDIR\EPANET\epanet2d.exe) as the build lays them out, with their results read back onto the model.
    /// </summary>
    public class SolverProcessTests
    {
        // a test installation with the solver's folder copied from the built layout; the model is made behind the
        // licence check, as OpenCsiComponent makes it once the domain is enabled
        static csiComponent NewModel(string ext, string solver)
        {
            string dir = TestInstall.Create();
            try { csiTaskManager.initialize(false, null); } catch (ArgumentException) { }
            Directory.CreateDirectory(Path.Combine(dir, solver));
            foreach (string f in Directory.GetFiles(Path.Combine(TestInstall.Root, "006_EvnoVo", "bin", "Debug", solver)))
                File.Copy(f, Path.Combine(dir, solver, Path.GetFileName(f)));
            string file = Path.Combine(dir, "rete." + ext);
            File.Copy(Path.Combine(dir, "modules", "EvnoVoIdraulica", "models", "default." + ext), file);
            int code = csiComponent.getTypeCsiFile(file);
            csiComponent c = csiTaskManager.createDomainByFile(code, false, "");
            c.FileName = file;
            c.subComponents.Add(new edsApp(c));
            foreach (csiConfigObject o in csiTaskManager.getDomainApplicationConfigObjs(code, ext, 1))
                if (c.getCsiTypeByName(o.typename) == 0) c.registerObject(o.typename, false);
            c.registerObjects();
            c.app = csiTaskManager.app;
            c.Load(file, true);
            return c;
        }

        [Fact]
        public void SewerSimulationRunsSwmmAndLoadsFlowsOntoThePipe()
        {
            csiFgnNet c = (csiFgnNet)NewModel("fgn", "SWMM");
            c.addNewObject(c.getObject(csiComponent.csiType.TERRITORIO, 0));
            csiPuntoTopografico.add(c, "", new point3D(0, 0, 100));      // ground levels
            csiPuntoTopografico.add(c, "", new point3D(100, 0, 99));
            // the model's rain law (one per model): i = a t^(n-1) = 40 mm/h over the hour of rain
            csiLeggePioggia lp = (csiLeggePioggia)c.getObject(csiComponent.csiType.LEGGEPIOGGIA, 1);
            lp.a = 40; lp.n = 0.5; lp.tp = "1:00";
            csiPozzettoFogna p1 = csiPozzettoFogna.add(c, new point3D(0, 0, 0), "", "");
            p1.Nome = "P1";
            csiPozzettoFogna p2 = csiPozzettoFogna.add(c, new point3D(100, 0, 0), "", "");
            p2.Nome = "P2";
            p2.Funzione = "Recapito";
            p2.TipoRecapito = "Libero";
            csiTipologia t = (csiTipologia)c.getObject(208, 0);
            t.Nome = "CLS400";
            t.Elemento = "CollettoreScarico";
            t.setVar("Forma2D", "Circolare cava;0.4;0.02");
            t.Parametri = "Kms=0.013";
            c.addNewObject(t);
            csiCollettoreScarico k = csiCollettoreScarico.add(c, "K1", new[] { new point3D(0, 0, 1.5), new point3D(100, 0, 2.0) });
            k.Tipologia = "CLS400";
            k.Ac = 10000;
            k.Phi = 0.2;
            string log = string.Join("\n", c.simulate(0).Select(m => m.msg));
            Assert.Contains("Calcolo con SWMM avvenuto con successo", log);
            // the pipe's records, as its simulation balance reads them: runoff of 1 ha at 40 mm/h, 20 % impervious
            // (Phi as percent), the rest less the least Horton infiltration 0.5 mm/h: 8 + 0.8 * 39.5 = 39.6 mm/h, 0.11 m3/s
            csiCollettoreScarico.getSimulData(c);
            Assert.Equal(0.11, k.flow_max, 4);
            Assert.True(k.velocity_max > 0);
            // a rain area of 1 ha, Phi 0.2, draining into the pipe becomes its subcatchment in place of the pipe's own Ac
            csiAreaColante a = csiAreaColante.add(c, "A1", new[] { new point3D(0, 0), new point3D(100, 0), new point3D(100, 100), new point3D(0, 100) });
            a.Phi = 0.2;
            a.Recapito = k.getLinkName();
            Assert.Contains("Calcolo con SWMM avvenuto con successo", string.Join("\n", c.simulate(0).Select(m => m.msg)));
            csiCollettoreScarico.getSimulData(c);
            Assert.Equal(0.11, k.flow_max, 4);
            Assert.NotEmpty(c.getSimulRec(a.getLinkName(), "runoff"));
        }

        [Fact]
        public void PressureNetworkCalculationRunsEpanetAndLoadsResults()
        {
            csiRetiPressione c = (csiRetiPressione)NewModel("pressnet", "EPANET");
            csiRPRete rete = c.getRete();
            csiRPNodo s = csiRPNodo.add(c, "S", 0, 0, "", "", 0, 0, "", 0);
            s.Tipo = "sorgente";
            s.Ht = 50;
            csiRPNodo.add(c, "N1", 1000, 0, "", "", 10, 5, "", 0);      // junction at 10 m drawing 5 l/s
            csiRPTratto t = csiRPTratto.add(c, "T1", "S", "N1");
            t.Lunghezza = 1000;
            t.Diametro = 150;                                            // mm
            t.Ks = 130;                                                  // Hazen-Williams C
            t.StatoIni = "Aperto";
            // what the network's Calcola command runs; it reports what each source delivers
            Assert.Equal("sorgente(S) Q: -5 l/s", Assert.Single(rete.run(0)).msg);
            // the first period played back onto the objects: 5 l/s in the pipe; Hazen-Williams loss
            // 10.67 L Q^1.852 / (C^1.852 D^4.87) = 0.73 m, so the junction's head is 49.27 m and its pressure 39.27 m
            Assert.Equal(5, t.Q, 2);
            csiRPNodo n1 = (csiRPNodo)c.getObject((int)enumCSIType.RPNodo, "Nome", "N1");
            Assert.Equal(49.27, n1.H, 2);
            Assert.Equal(39.27, n1.Pr, 2);
            // the network's resistance formula goes to [OPTIONS] Headloss: Manning n 0.013, 10.29 n^2 L Q^2 / D^5.33 = 1.07 m
            rete.FormulaResistenza = "C-M";
            t.Ks = 0.013;
            rete.run(0);
            Assert.Equal(48.93, n1.H, 2);
        }

        [Fact]
        public void SimulationRecordsReadTheirDateDayFirstAsWritten()
        {
            // every writer of .simul rows writes dd/MM/yyyy; a day under 13 must not be read as the month
            csiComponent c = NewModel("fgn", "SWMM");
            string file = Path.ChangeExtension(c.getActiveFileName(0), "simul");
            File.WriteAllLines(file, new[] { "05/12/2026-10:00:00;CollettoreScarico.K1;flow=0.25" });
            Assert.True(c.getObject(csiComponent.csiType.SIMULAZIONE).loadExternalData(file));
            csiSimulRec r = (csiSimulRec)Assert.Single(c.getSimulRec("CollettoreScarico.K1", "flow"));
            Assert.Equal(new DateTime(2026, 12, 5), r.data);
            Assert.Equal("10:00:00", r.ora);
        }
    }
}

namespace tests
{
    using System.Windows.Forms;

    /// <summary>
    /// The network models' own calculations, started by their "Calcola" command as the data editor's button sends it
    /// (frmDataEditor.execCommand: CheckAction, then ExecuteAction), run by the calculation window of the command manager.
    /// </summary>
    public class NetworkCalculationTests
    {
        // the main window with the command manager's handler, as Program.Main sets it; the domains are licensed
        // (the program's test flags): the test begins behind the check
        static EvnoVo.frmMain StartMain()
        {
            EvnoVo.frmMain f = TestInstall.StartMain();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            return f;
        }

        static void Stop(EvnoVo.frmMain main, csiComponent cmp)
        {
            cmp.setModified(false);
            TestInstall.Stop(main);
        }

        // the calculation object's "Calcola"; the calculation window shows the model's messages
        static string Calcola(csiObject calc)
        {
            csiActionCommand ac = calc.getCommands()["Calcola"];
            Assert.True(calc.CheckAction(ac).bResult);
            calc.ExecuteAction(null, ac.cmd, ac.param1, ac.param2, ac.param3);
            Application.DoEvents();
            melnoMex.frmCalculate f = Application.OpenForms.OfType<melnoMex.frmCalculate>().Single();
            string log = string.Join("\n", f.list.Select(m => m.msg));
            f.Close();
            return log;
        }

        // a source well at 50 m, a 1000 m pipe (PE D 0.16 m, wall 5 mm) and a well drawing 5 l/s on ground at 10 m
        static csiAcqNet WaterModel()
        {
            csiAcqNet cmp = (csiAcqNet)csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Acquedotto"), Path.Combine(csiTaskManager.EdsDIR, "rete.acq"), false);
            cmp.addNewObject(cmp.getObject(csiComponent.csiType.TERRITORIO, 0));
            csiPuntoTopografico.add(cmp, "", new point3D(0, 0, 0));           // ground levels
            csiPuntoTopografico.add(cmp, "", new point3D(1000, 0, 10));
            csiAcquedotto acq = (csiAcquedotto)cmp.getMainObject();
            acq.usaNodi = true;                   // pipes join the wells named as their origin and end
            acq.LungCalcAutom = true;             // calculation lengths from the plan
            csiPozzettoAcquedotto s = csiPozzettoAcquedotto.add(cmp, "S", 0, 0, 0, "presa", 50, 0);
            csiPozzettoAcquedotto n1 = csiPozzettoAcquedotto.add(cmp, "N1", 1000, 0, 0, "erogazione", 0, 5);
            csiTipologia t = (csiTipologia)cmp.getObject(208, 0);
            t.Nome = "PE160";
            t.Elemento = "Condotta";
            t.setVar("Forma2D", "Circolare cava;0.16;5");
            t.Parametri = "Kcw=0.1;Kgs=90;Khw=130";
            cmp.addNewObject(t);
            csiCondotta c1 = csiCondotta.add(cmp, "C1", new[] { new point3D(0, 0, 0), new point3D(1000, 0, 0) });
            c1.Link = acq.getLink();
            c1.Tipologia = "PE160";
            c1.Origine = s.getLinkName();
            c1.Recapito = n1.getLinkName();
            return cmp;
        }

        [Fact]
        public void WaterNetworkSourcePipeAndDemandHazenWilliams()
        {
            EvnoVo.frmMain main = StartMain();
            csiAcqNet cmp = WaterModel();
            try
            {
                csiCalcoloReteAcquedotto calc = (csiCalcoloReteAcquedotto)cmp.getObject(3132, 1);
                calc.Formula = "Hazen-Williams";
                string log = Calcola(calc);
                Assert.Contains("Portata erogata totale: 5", log);
                Assert.DoesNotContain("Impossibile", log);
                // 5 l/s in Di = 0.15 m: V = 0.283 m/s; Hazen-Williams loss 10.675 L Q^1.852 / (C^1.852 Di^4.871) = 0.733 m,
                // so the demand well's head is 49.27 m and its pressure over the ground at 10 m 39.27 m
                csiCondotta c1 = (csiCondotta)cmp.getObject(124, "Nome", "C1");
                csiPozzettoAcquedotto n1 = (csiPozzettoAcquedotto)cmp.getObject(143, "Nome", "N1");
                Assert.Equal(5, c1.Qo, 3);
                Assert.Equal(0.283, c1.V, 3);
                Assert.Equal(0.733, c1.DH, 3);
                Assert.Equal(49.27, n1.H, 2);
                Assert.Equal(39.27, n1.Pt, 2);
            }
            finally { Stop(main, cmp); }
        }

        // a pipe with no pump: the pump lookup finds none (an empty list) and the pipe is written as a pipe
        [Fact]
        public void WaterNetworkEpanetInpKeepsAPipeWithoutPump()
        {
            EvnoVo.frmMain main = StartMain();
            csiAcqNet cmp = WaterModel();
            try
            {
                string inp = Path.Combine(csiTaskManager.EdsDIR, "rete.inp");
                Assert.True(cmp.SaveAsEpanetInp(inp));
                EPANET ep = new EPANET();
                ep.import(File.ReadAllLines(inp));
                EPANET.Pipe c1 = ep.findPipe("C1");
                Assert.Equal("S", c1.Node1);
                Assert.Equal(0.1, c1.Roughness, 6);   // Darcy-Weisbach, the default formula: the type's Kcw in mm
            }
            finally { Stop(main, cmp); }
        }

        // a second pipe with no type: it takes no diameter from the type read before it (C1's), so it is left out of the
        // network with its own message, rather than solved as C1's section with no roughness
        [Fact]
        public void WaterNetworkPipeWithoutTypeIsLeftOut()
        {
            EvnoVo.frmMain main = StartMain();
            csiAcqNet cmp = WaterModel();
            try
            {
                csiPozzettoAcquedotto n2 = csiPozzettoAcquedotto.add(cmp, "N2", 2000, 0, 0, "erogazione", 0, 5);
                csiCondotta c2 = csiCondotta.add(cmp, "C2", new[] { new point3D(1000, 0, 0), new point3D(2000, 0, 0) });
                c2.Link = cmp.getMainObject().getLink();
                c2.Origine = cmp.getObject(143, "Nome", "N1").getLinkName();
                c2.Recapito = n2.getLinkName();
                string log = null;
                TestInstall.Drive(() => log = Calcola((csiObject)cmp.getObject(3132, 1)), f => f.Close());
                Assert.Equal(0, c2.diametro);
                Assert.Contains("Il diametro della tubazione è nullo", log);
                Assert.DoesNotContain("NaN", log);
            }
            finally { Stop(main, cmp); }
        }

        // the runoff network's Calcola, with one channel of a rectangular type 1 x 1 m, Ks 70, at 1 %
        [Fact]
        public void RunoffNetworkChannelGaucklerStrickler()
        {
            EvnoVo.frmMain main = StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("ReteCanali"), Path.Combine(csiTaskManager.EdsDIR, "rete.can"), false);
            try
            {
                csiReteDeflusso rete = (csiReteDeflusso)cmp.getMainObject();
                rete.LungCalcAutom = true;
                rete.PendCalcAutom = true;
                csiCanale k = csiCanale.add(cmp, "K1", new[] { new point3D(0, 0), new point3D(100, 0) });
                csiTipologia t = k.getTipologia();
                t.setVar("Forma2D", "Rettangolare;1;1;0");
                t.Parametri = "Kgs=70";
                k.Ac = 1;
                k.Phi = 0.5;
                k.pendenza = 1;
                csiObject calc = cmp.getObject(3133, 1);
                calc.setVar("Metodo", "Corrivazione");
                Assert.Contains("Calcolo effettuato con successo", Calcola(calc));
                // full section: A = 1 m2, R = 1/3 m, Q = A Ks R^(2/3) i^(1/2) = 70 * 0.48075 * 0.1 = 3.365 m3/s; the flow
                // runs at the depth h where V = Ks R^(2/3) i^(1/2), R = h / (1 + 2 h), and Q = V h
                Assert.Equal(3.365, k.Qmax, 3);
                double h = k.getVarD("h"), v = k.getVarD("V");
                Assert.Equal(70 * Math.Pow(h / (1 + 2 * h), 2.0 / 3) * 0.1, v, 2);
                Assert.Equal(k.Qo, v * h, 3);
            }
            finally { Stop(main, cmp); }
        }

        // a channel type made in the .can network's types list (Canale, Forma 2D Rettangolare 2 x 1.2 m) and given Kgs 50 by
        // its Definisci parametri, which lists the template's definitions; a channel of that type at 0.4 %: Calcola
        // (Corrivazione) gives the full section's Qmax = A Ks R^(2/3) i^(1/2) = 2.4 * 50 * (2.4 / 4.4)^(2/3) * 0.0632 = 5.0666 m3/s
        [Fact]
        public void RunoffNetworkChannelTypeGivenKgsByDefinisciParametri()
        {
            EvnoVo.frmMain main = StartMain();
            csiComponent cmp = csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("ReteCanali"), Path.Combine(csiTaskManager.EdsDIR, "rete.can"), false);
            try
            {
                Form list = ListTests.OpenList(main, cmp, csiComponent.csiType.TIPOLOGIA);
                ListTests.New(main, f =>
                {
                    if (f is melnoMex.frmDataEditor d)
                    {
                        SoftcatStudioTests.Type(d, "Nome", "CAN200");
                        SoftcatStudioTests.Type(d, "Elemento", "Canale");
                        SoftcatStudioTests.Type(d, "TipoGeometria", "Solido estruso");
                        GridItem forma = TestInstall.Row(d, "Forma2D"); // its ... button
                        forma.GetType().GetMethod("EditValue").Invoke(forma, new object[] { TestInstall.All(d).OfType<System.Windows.Forms.Design.IWindowsFormsEditorService>().First() });
                        ListTests.Item(d, "AcceptToolStripButton").PerformClick();
                    }
                    else if (f.Text == "Forma 2D")
                    {
                        csiForma2D s = (csiForma2D)TestInstall.All(f).OfType<PropertyGrid>().Single().SelectedObject;
                        s.Tipo = "Rettangolare";
                        s.Lunghezza = 2;
                        s.Larghezza = 1.2;
                        f.AcceptButton.PerformClick();
                    }
                    else f.Close();
                });
                list.Close();
                csiTipologia t = cmp.getTipologia("CAN200");
                Assert.Equal(new[] { "Kgs", "Kms", "Kcb", "Kck" }, ExportTests.DefineParameter(main, t, 0, "50"));

                csiReteDeflusso rete = (csiReteDeflusso)cmp.getMainObject();
                rete.LungCalcAutom = true;
                rete.PendCalcAutom = true;
                csiCanale k = csiCanale.add(cmp, "K1", new[] { new point3D(0, 0), new point3D(100, 0) });
                System.ComponentModel.TypeDescriptor.GetProperties(k)["Tipologia"].SetValue(k, "CAN200");
                k.Ac = 1;
                k.Phi = 0.5;
                k.pendenza = 0.4;
                csiObject calc = cmp.getObject(3133, 1);
                calc.setVar("Metodo", "Corrivazione");
                Assert.Contains("Calcolo effettuato con successo", Calcola(calc));
                Assert.Equal(5.0666, k.Qmax, 4);
            }
            finally { Stop(main, cmp); }
        }

        [Fact]
        public void SewerNetworkPipeFillingGaucklerStrickler()
        {
            EvnoVo.frmMain main = StartMain();
            csiFgnNet cmp = (csiFgnNet)csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), Path.Combine(csiTaskManager.EdsDIR, "rete.fgn"), false);
            try
            {
                cmp.addNewObject(cmp.getObject(csiComponent.csiType.TERRITORIO, 0));
                csiFognatura fgn = (csiFognatura)cmp.getMainObject();
                fgn.Tipo = "nera";
                fgn.LungCalcAutom = true;
                fgn.PendCalcAutom = true;
                string net = fgn.getLink();
                csiPozzettoFogna.add(cmp, new point3D(0, 0), net, "").Nome = "P1";
                csiPozzettoFogna p2 = csiPozzettoFogna.add(cmp, new point3D(100, 0), net, "");
                p2.Nome = "P2";
                p2.Funzione = "Recapito";
                csiTipologia t = (csiTipologia)cmp.getObject(208, 0);
                t.Nome = "CLS400";
                t.Elemento = "CollettoreScarico";
                t.setVar("Forma2D", "Circolare cava;0.44;20");                   // Di 0.4 m
                t.Parametri = "Kgs=70";
                cmp.addNewObject(t);
                csiCollettoreScarico k = csiCollettoreScarico.add(cmp, "K1", new[] { new point3D(0, 0, 1.5), new point3D(100, 0, 1.5) });
                k.Link = net;
                k.Tipologia = "CLS400";
                k.pendenza = 0.5;                                                 // %
                k.Qn = 20;                                                        // l/s
                csiCalcoloReteFognatura calc = (csiCalcoloReteFognatura)cmp.getObject(3134, 1);
                calc.Formula = "Gauckler-Strickler";
                calc.Kp = 2;
                string log = Calcola(calc);
                Assert.Contains("Qmax: 40 l/sec nel tratto: K1", log);
                // Di = 0.4 m, i = 0.5 %, Ks = 70: the mean sewage flow 20 l/s runs at h = 10.44 cm (26.1 %), V = 0.766 m/s;
                // the peak Kp Qn = 40 l/s at h = 14.98 cm (37.4 %), V = 0.931 m/s, with A V = Q and V = Ks R^(2/3) i^(1/2)
                Assert.Equal(0.04, k.Qo, 6);
                Assert.Equal(10.44, k.getVarD("hmin"), 1);
                Assert.Equal(26.1, k.GrNere, 1);
                Assert.Equal(0.766, k.getVarD("Vmin"), 2);
                Assert.Equal(14.98, k.h, 1);
                Assert.Equal(37.4, k.Gr, 1);
                Assert.Equal(0.931, k.V, 2);
            }
            finally { Stop(main, cmp); }
        }
    }
}
