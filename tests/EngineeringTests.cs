using System;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>
    /// The calculators of the resources document (standard.mapps), opened as the program opens them:
    /// the types are registered by the shipped etc\application.xml, initialize loads the document as cmpResources,
    /// and each tool is taken as executeTool "0|name" takes it (getCsiTypeByName, checkSingleObj,
    /// getObject(type, 1)); the values are then entered and recalculated as the data editor does.
    /// </summary>
    static class Risorse
    {
        public static csiComponent Apri()
        {
            TestInstall.Create();
            csiTaskManager.initialize(false, null);
            Assert.NotNull(csiTaskManager.cmpResources);
            return csiTaskManager.cmpResources;
        }

        // the combination A1+M1+R3 (gamma_R 2.3) and the borehole S1 with one layer (gamma 18 kN/m3, no water table)
        public static void Sondaggio(csiComponent r, double fi, double c)
        {
            csiCombinazioneCaricoGEO.add(r, "SLU_A1_M1_R3", "A1+M1+R3", 1.0, 1.3, 0.8, 1.5, 0.0, 1.5).QlimSup = 2.3;
            csiSondaggio s = (csiSondaggio)r.getObject(175, 0);
            s.setDefault();
            s.Nome = "S1";
            s.Falda = false;
            r.addNewObject(s);
            csiStratoTerreno st = (csiStratoTerreno)r.getObject(134, 0);
            st.setDefault();
            st.Sondaggio = "S1";
            st.s = 10; st.hf = 0; st.gamma = 18; st.fi = fi; st.delta = 20; st.c = c; st.ca = c;
            r.addNewObject(st);
        }

        public static csiObject Strumento(csiComponent r, string nome)
        {
            int ot_type = r.getCsiTypeByName(nome);
            Assert.True(ot_type > 0, nome);
            r.checkSingleObj(ot_type);
            csiObject obj = r.getObject(ot_type, 1);
            Assert.NotNull(obj);
            return obj;
        }
    }

    public class PlantsTests
    {
        // EN 12056-2 system I: 2 washbasins 0.5, 1 bidet 0.5, 2 WC 9 l 2.5, 1 shower 0.6, 1 sink 0.8
        // give DU = 7.9 and Qww = 0.5 * sqrt(7.9) = 1.4053 l/s; a DN 75 branch carries 1.75 l/s
        // (between 1.5 at DN 70 and 2.0 at DN 80), a DN 60 one only 1.0.
        static csiCalcScarSan Bagno(double D)
        {
            csiComponent r = Risorse.Apri();
            csiCalcScarSan s = (csiCalcScarSan)Risorse.Strumento(r, "CalcScarSan");
            s.Sistema = "1";
            s.lavabi = 2; s.bidet = 1; s.vasi = 2; s.vasche = 0; s.docce = 1; s.lavelli = 1;
            s.D = D;
            Assert.True(s.recalc("D"));
            return s;
        }

        [Fact]
        public void ScarichiSanitariBranchDischarge()
        {
            csiCalcScarSan s = Bagno(75);
            Assert.Equal(7.9, s.Qt, 6);
            Assert.Equal(1.4053, s.Qww, 4);
            Assert.Equal(1.75, s.Qmax, 6);
            Assert.Equal("verifica soddisfatta", s.Verifica);
        }

        [Fact]
        public void ScarichiSanitariTooSmallBranch()
        {
            csiCalcScarSan s = Bagno(60);
            Assert.Equal(1.0, s.Qmax, 6);
            Assert.Equal("diametro insufficiente", s.Verifica);
        }
    }

    public class TopographyTests
    {
        // 45°N 9°E lies on the central meridian of zone 32: E = 500000 m, N = k0 * M(45°)
        // = 0.9996 * 4984944.38 = 4982950.4 m (WGS84 meridian arc).
        [Fact]
        public void ConversioniGeoLatLonToUtm()
        {
            csiComponent r = Risorse.Apri();
            csiCalcConversioniGeo c = (csiCalcConversioniGeo)Risorse.Strumento(r, "CalcConversioniGeo");
            c.Trasformazione = "WGS84.LatLon->UTM";
            c.WGS84_Lat = 45.0;
            c.WGS84_Lon = 9.0;
            Assert.True(c.recalc("@calc"));
            Assert.Equal(500000.0, c.WGS84_E, 0);
            Assert.Equal(4982950.4, c.WGS84_N, 0);
            Assert.StartsWith("32", c.WGS84_Zone);
        }
    }

    public class StudioTests
    {
        // Fees 2000, expenses 150, fund 4 %, VAT 22 %, withholding 20 %: fund 80, taxable 2230,
        // VAT 490.60, total 2720.60, withholding 400, net 2320.60.
        [Fact]
        public void FatturaProfessionistaTotals()
        {
            csiComponent r = Risorse.Apri();
            csiCalcFatturaProfessionista f = (csiCalcFatturaProfessionista)Risorse.Strumento(r, "CalcFatturaProfessionista");
            f.Competenze = 2000; f.Spese = 150; f.PercCassa = 4; f.PercIVA = 22; f.PercRitenuta = 20;
            Assert.True(f.recalc(""));
            Assert.Equal(80.0, f.ImpCassa, 6);
            Assert.Equal(2230.0, f.Imponibile, 6);
            Assert.Equal(490.6, f.ImpIVA, 6);
            Assert.Equal(2720.6, f.Totale, 6);
            Assert.Equal(400.0, f.ImpRitenuta, 6);
            Assert.Equal(2320.6, f.Netto, 6);
        }
    }

    public class GeotechnicsTests
    {
        // Permanent anchor, A1 factors G 1.3 and Q 1.5, gamma_R 1.2: Nt = 1.3*200 + 1.5*100 = 410 kN.
        // Bond: sd = min(0.30/(1.8*1.2), 0.25/(1.7*1.2)) = 0.12255 MPa; Ds = 150*1.2 = 180 mm;
        // L1 = 0.410 / (pi*0.18*0.12255) = 5.92 m. Grout-sheath L2 = 410/(pi*0.06*600) = 3.63 m;
        // grout-steel L3 = 410/(pi*4.56*6*2*0.81) = 2.94 m; Lmin is the largest, L1.
        [Fact]
        public void TirantiBondLength()
        {
            csiComponent r = Risorse.Apri();
            csiCombinazioneCaricoGEO comb = csiCombinazioneCaricoGEO.add(r, "SLU_A1_M1_R3", "A1+M1+R3", 1.0, 1.3, 0.8, 1.5, 0.0, 1.5);
            comb.AncorPerm = 1.2;
            comb.AncorTmp = 1.1;
            csiCalcTiranti t = (csiCalcTiranti)Risorse.Strumento(r, "CalcTiranti");
            t.Combinazione = "A1+M1+R3";
            t.TipoTirante = "permanenti";
            t.Ng = 200; t.Nq = 100;
            t.D = 150; t.alfa = 1.2;
            t.sk_med = 0.30; t.sk_min = 0.25; t.Csi3 = 1.8; t.Csi4 = 1.7;
            t.Dcorr = 60; t.taucls = 0.6;
            t.d_tref = 15.2; t.n_tref = 3; t.gamma_tipotir = 2; t.delta_tipotir = 0.81;
            Assert.True(t.recalc("Ng"));
            Assert.Equal(410.0, t.Nt, 6);
            Assert.Equal(0.12, t.sd, 2);
            Assert.Equal(5.92, t.L1, 2);
            Assert.Equal(3.63, t.L2, 2);
            Assert.Equal(2.94, t.L3, 2);
            Assert.Equal(5.92, t.Lmin, 2);
        }
    }

    public class BearingCapacityTests
    {
        // The borehole S1 under a 2 x 2 m footing, 50 cm thick, at 1 m depth, loads G 500 kN and Q 200 kN in
        // combination A1+M1+R3.
        static csiCalcQlim Plinto(string formula, double fi, double c)
        {
            csiComponent r = Risorse.Apri();
            Risorse.Sondaggio(r, fi, c);
            csiCalcQlim q = (csiCalcQlim)Risorse.Strumento(r, "CalcQlim");
            q.Combinazione = "A1+M1+R3";
            q.Formula = formula;
            q.Terreno = "S1";
            q.gamma_cls = 25;
            q.B = 200; q.L = 200; q.H = 50; q.D = 100;
            q.Ng = 500; q.Nq = 200;
            Assert.True(q.recalc("B"));
            return q;
        }

        // Terzaghi, phi 30 deg, c 0:
        // Nq = exp(2(3pi/4 - phi/2)tan phi)/(2cos^2(45 + phi/2)) = 22.46, Ngamma = (Nq - 1)tan(1.4 phi) = 19.32,
        // qlim = 0.5*2*18*19.32 + 1*18*22.46 = 751.94 kPa, Carlim = 4 m2 * qlim = 3007.77 kN.
        // Ed = (500 + 2*2*0.5*25)*1.3 + 200*1.5 = 1015 kN; Rd = 3007.77/2.3 = 1307.73 kN.
        [Fact]
        public void QlimTerzaghi()
        {
            csiCalcQlim q = Plinto("Terzaghi", 30, 0);
            Assert.Equal(22.46, q.Fatt_Nq, 2);
            Assert.Equal(19.32, q.Fatt_Ng, 2);
            Assert.Equal(751.94, q.qlim, 2);
            Assert.Equal(3007.77, q.Carlim, 2);
            Assert.Equal(1015.0, q.Ed, 2);
            Assert.Equal(1307.73, q.Rd_fond, 2);
            Assert.Equal("soddisfatta", q.Verifica);
        }

        // Brinch Hansen, phi 30 deg, c 10 kPa: Nq = 18.40, Nc = 30.14, Ngamma = 1.5(Nq - 1)tan phi = 15.07;
        // shape (B/L = 1) sc = 1 + Nq/Nc = 1.611, sq = 1 + tan phi = 1.577, sgamma = 0.6; depth (D/B = 0.5)
        // dc = 1 + 0.4*0.5 = 1.2, dq = 1 + 2 tan phi (1 - sin phi)^2 0.5 = 1.144:
        // Nc' = 58.25, Nq' = 33.21, Ngamma' = 9.04, qlim = 0.5*2*18*9.04 + 10*58.25 + 18*33.21 = 1343.10 kPa.
        [Fact]
        public void QlimBrinchHansenShapeAndDepthFactors()
        {
            csiCalcQlim q = Plinto("Brinch Hansen", 30, 10);
            Assert.Equal(58.25, q.Fatt_Nc, 2);
            Assert.Equal(33.21, q.Fatt_Nq, 2);
            Assert.Equal(9.04, q.Fatt_Ng, 2);
            Assert.Equal(1343.10, q.qlim, 1);
        }

        // Brinch Hansen on clay (phi 0, c = ca = 50 kPa), vertical load, flat base and ground:
        // Nc' = 5.14 (1 + 0.2 B/L)(1 + 0.4 D/B) = 5.14*1.2*1.2 = 7.40, qlim = 50*7.40 + 18*1 = 388.08 kPa.
        [Fact]
        public void QlimBrinchHansenUndrainedClay()
        {
            csiCalcQlim q = Plinto("Brinch Hansen", 0, 50);
            Assert.Equal(7.40, q.Fatt_Nc, 2);
            Assert.Equal(388.08, q.qlim, 1);
        }
    }

    public class StructuresTests
    {
        // 30 x 50 cm beam, cover 4 cm (d = 46), 3 bars of 20 mm (As = 9.42 cm2), n = 15, M = 100 kNm.
        // Cracked section: n*As/b = 4.71, x = 4.71*(sqrt(1 + 2*46/4.71) - 1) = 16.63 cm;
        // sigma_s = M/(As*(d - x/3)) = 1e8/(942*404.6) = 262.4 MPa, sigma_c = 2M/(b*x*(d - x/3)) = 9.91 MPa.
        [Fact]
        public void SLERettangolareFlessioneSemplice()
        {
            csiComponent r = Risorse.Apri();
            csiCalcSLERettCAFS s = (csiCalcSLERettCAFS)Risorse.Strumento(r, "CalcSLERettCAFS");
            s.Base = 30; s.Altezza = 50; s.c = 4; s.c2 = 4;
            s.Aft.ferri = "3f20";
            Assert.Equal(9.42, s.Aft.area, 2);
            s.M = 100;
            Assert.True(s.recalc("M"));
            Assert.Equal(16.63, s.xc, 2);
            Assert.Equal(9.91, s.sigmac, 2);
            Assert.Equal(262.4, s.sigmaft, 1);
        }

        // Joist floor (Solaio LT, a continuous beam), two spans of 4 m; per m2 own weight 3, permanent 1, live 2 kN,
        // ULS factors 1.3, 1.5, 1.5 (q = 8.4 kN/m per metre of floor); C20_25 and B450A from the base archive.
        // Middle support, both spans loaded: -qL^2/8 = -16.8 kNm. Span 1 with the live load on it alone:
        // M_B = -5.4*16/8 - 3*16/16 = -13.8, R_A = 8.4*2 - 13.8/4 = 13.35 kN, Mmax = R_A^2/(2q) = 10.61 kNm.
        [Fact]
        public void SolaioLTContinuousBeamMoments()
        {
            csiComponent r = Risorse.Apri();
            csiCalcSolaioLT s = (csiCalcSolaioLT)Risorse.Strumento(r, "CalcSolaioLT");
            s.Campate = "2";
            s.Luce1 = 4; s.PP1 = 3; s.G_1 = 1; s.Q_1 = 2;
            s.setVar("Luce2", 4.0); s.setVar("PP2", 3.0); s.setVar("G_2", 1.0); s.setVar("Q_2", 2.0);
            Assert.True(s.recalc("Luce1"));
            Assert.Equal(-16.8, s.getVarD("Mmin_a2"), 2);
            Assert.Equal(10.61, s.Mmax_c1, 2);
            Assert.Equal(10.61, s.getVarD("Mmax_c2"), 2);
            Assert.Equal(0.0, s.Mmin_a1, 6);
        }

        // Masonry building (EdiMur, as csiEdiMod.calculateEdimur runs it): one storey 5 x 4 m, 30 cm walls 3 m high,
        // a 1.2 x 1.2 m window in the middle of the 5 m wall, so piers of 1.9 m beside it. Every ground-floor pier
        // stands on a footing 20 cm wider and longer than itself, B = 0.5 and Lf = 2.1 m beside the window too:
        // the soil pressure is Nb/(0.5*2.1) and the foundation utilisation stays finite.
        [Fact]
        public void EdiMurFootingOfPiersBesideAnOpening()
        {
            EdiMur m = new EdiMur(false);
            int p = m.addPiano(3, 3);
            m.addNodo(1, 0, 0); m.addNodo(2, 5, 0); m.addNodo(3, 5, 4); m.addNodo(4, 0, 4);
            int mat = m.checkTipoMuratura("M", (int)EdiMur.tm.mattoni, 18, 2.4, 0.06, 500, 1500);
            m.TipiFondazioni.Add(new EdiMur.TipoFondazione("M", 1, 0, 0, 0, 0, 1));
            EdiMur.Pannello sud = m.addPannello(p, 1, 2, mat, 0.3, 0, 3);
            m.addPannello(p, 2, 3, mat, 0.3, 0, 3);
            m.addPannello(p, 3, 4, mat, 0.3, 0, 3);
            m.addPannello(p, 4, 1, mat, 0.3, 0, 3);
            m.addApertura(sud, 2.5, 0.9, "F", 1.2);
            m.TipiAperture[0].H = 1.2;
            EdiMur.Solaio sol = m.addSolaio(p, new[] { 1, 2, 3, 4 });
            m.TipiImpalcati.Add(new EdiMur.TipoImpalcato("S", (int)EdiMur.tt.ca, 0, 0, 0, 0, 3));
            sol.tipo = 0; sol.sp = 1; sol.sa = 2; sol.rs = 0.3;
            m.H = 3; m.T1 = 0.1; m.lambda = 1; m.q = 2; m.Topografia = "T1"; m.Suolo = "B";
            m.ag_g_SLV = 0.2; m.Fo_SLV = 2.4; m.Tc_SLV = 0.3; m.ag_g_SLD = 0.08; m.Fo_SLD = 2.4; m.Tc_SLD = 0.25;
            m.calculate();
            EdiMur.SettoMurario pier = m.Piani[0].Setti[0];
            Assert.Equal(1.9, pier.b, 6);
            Assert.Equal(pier.Nb[0] / (0.5 * 2.1), pier.SoT[0], 6);
            Assert.True(m.TSF[4] > 0 && m.TSF[4] < 1);
        }
    }
}
