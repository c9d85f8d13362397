using System;
using System.IO;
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
}
