/*
 * Builds sewer networks in code through the task manager, with no main window, and checks what
 * survives a save, a close and a reopen from the file. Each network test starts from
 * NuovaFognatura, then edits the network, calls Save and Close, and reopens the file with
 * OpenCsiComponent to check by name or index. The last test instead runs the same Risorse tool
 * twice and checks that its one stored calculator row is reused.
 */
using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class ModelTests
    {
        /// <summary>
        /// Every call makes its own test installation, so tests never share a network file; the
        /// path is handed back through out so the test can reopen it after Close.
        /// </summary>
        static csiFgnNet NuovaFognatura(out string file)
        {
            string dir = TestInstall.Create();
            csiTaskManager.initialize(false, null);
            file = Path.Combine(dir, "rete.fgn");
            return (csiFgnNet)csiTaskManager.CreateNewComponent(csiTaskManager.findDomain("Fognatura"), file, false);
        }

        [Fact]
        public void SewerNetworkKeepsItsManholesAndPipesAfterSaveAndOpen()
        {
            string file;
            csiFgnNet rete = NuovaFognatura(out file);
            // A new network already holds one FOGNATURA object; it is counted again after
            // reopening to show the open adds no second one.
            Assert.Equal(1, rete.getDataCount(csiComponent.csiType.FOGNATURA));
            rete.addPozzetto("P1", 10.5, 20.25);
            rete.addPozzetto("P2", 40, 20.25);
            // Index 0 gives an unsaved type object; it joins the model only through addNewObject,
            // before the pipe at the next steps names it.
            csiTipologia pvc = (csiTipologia)rete.getObject(csiComponent.csiType.TIPOLOGIA, 0);
            pvc.Nome = "PVC-315";
            pvc.Categoria = "Materiali.tubazioni";
            pvc.setVar("Forma2D", "Circolare cava;0.315;7.7");
            Assert.True(rete.addNewObject(pvc));
            rete.addCollettore("C1", "PVC-315", new[] { new point3D(10.5, 20.25, 0), new point3D(40, 20.25, 0) });
            rete.Save();
            rete.Close();

            csiComponent c = csiTaskManager.OpenCsiComponent(null, file, false, true);
            Assert.Equal(2, c.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
            // Looked up by name rather than position, so the check does not depend on the stored
            // order.
            csiPozzettoFogna p2 = (csiPozzettoFogna)c.getObject(csiComponent.csiType.POZZETTOFOGNA, "Nome", "P2");
            Assert.Equal(40, p2.X);
            Assert.Equal(20.25, p2.Y);
            csiCollettoreScarico c1 = (csiCollettoreScarico)c.getObject(csiComponent.csiType.COLLETTORESCARICO, 1);
            Assert.Equal("C1", c1.Nome);
            Assert.Equal("PVC-315", c1.Tipologia);
            Assert.Equal(0.315, c.getTipologia("PVC-315").Forma2D.Diametro, 3);
            Assert.Equal(1, c.getDataCount(csiComponent.csiType.FOGNATURA));
        }
            [Fact]
        public void RemovedManholeIsGoneAfterSaveAndOpen()
        {
            string file;
            csiFgnNet rete = NuovaFognatura(out file);
            rete.addPozzetto("P1", 1, 1);
            csiPozzettoFogna p2 = rete.addPozzetto("P2", 2, 2);
            rete.addPozzetto("P3", 3, 3);
            // removeObject answers with how many objects went, here the single P2.
            Assert.Equal(1, rete.removeObject(csiComponent.csiType.POZZETTOFOGNA, p2.ID));
            rete.Save();
            rete.Close();

            csiComponent c = csiTaskManager.OpenCsiComponent(null, file, false, true);
            Assert.Equal(2, c.getDataCount(csiComponent.csiType.POZZETTOFOGNA));
            Assert.Null(c.getObject(csiComponent.csiType.POZZETTOFOGNA, "Nome", "P2"));
            Assert.Equal(3, ((csiPozzettoFogna)c.getObject(csiComponent.csiType.POZZETTOFOGNA, "Nome", "P3")).X);
        }

        [Fact]
        public void NextNameSkipsANameInUse()
        {
            string file;
            csiFgnNet rete = NuovaFognatura(out file);
            rete.addPozzetto("P2", 0, 0);
            // Only inequality with names in use is checked, not a particular next name.
            string nome = rete.getNextName(csiComponent.csiType.POZZETTOFOGNA, "P");
            Assert.NotEqual("P2", nome);
            rete.addPozzetto(nome, 1, 1);
            Assert.NotEqual(nome, rete.getNextName(csiComponent.csiType.POZZETTOFOGNA, "P"));
        }

        // A Risorse calculator is stored once; the ribbon button (executeTool "0|name") takes that stored
        // object again at each open, with its init: its name stays as stored.
        [Fact]
        public void StoredCalculatorKeepsItsNameWhenReopenedFromTheRibbon()
        {
            csiComponent r = Risorse.Apri();
            int ot_type = r.getCsiTypeByName("CalcSollevamentoFogna");
            csiTaskManager.executeTool(null, "0|CalcSollevamentoFogna");
            string nome = r.getDataRow(ot_type, 1)["Nome"].ToString();
            Assert.NotEqual("", nome);
            csiTaskManager.executeTool(null, "0|CalcSollevamentoFogna");
            Assert.Equal(nome, r.getDataRow(ot_type, 1)["Nome"].ToString());
            // One row after two runs shows the second run took the stored object instead of adding
            // one.
            Assert.Equal(1, r.getDataCount(ot_type));
        }
    }
}
