/*
 * Runs the calculation of one load combination for a retaining wall, copies its results into a
 * CombinazioneMuro, stores geometry, soil and reinforcement input, and lays out reinforcing bars
 * from the wall outline. EseguiCalcolo first resets the shared state through InitCalcolo and
 * computes thrusts. It then runs the foundation or pile checks, the structural cantilevers and,
 * when requested, the global stability search over 36 circle centres. The Salva methods copy that
 * shared state into the combination, and the public getters read only from whichever combination
 * SelectCombinazione last made current. The geometry code reads the outline in Vertici by fixed
 * row numbers 0 to 7, so the vertex order set through setVertici must follow that layout.
 */
using csiIO;
using static selbeZa.csiParameter;
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Searches a 6 by 6 grid of trial circle centres anchored at vertex 4, evaluates each with
        /// CalcolaCerchio, and keeps the one with the lowest eta as the critical circle; its eta
        /// becomes Kstab.
        /// </summary>
        private void StabilitaGlobale()
        {
            double XsisOrig;
            double KsisOrig;
            double KstabMin;

            XsisOrig = Vertici[4, 0];
            KsisOrig = Vertici[4, 1];

            // Grid spacing is one tenth of the distance between vertices 3 and 7. For example, a 6
            // m distance gives 0.6 m steps, so the grid covers 3 m in each direction.
            double hCerchiIniziali = Math.Sqrt(Math.Pow(Math.Abs(Vertici[3, 0] - Vertici[7, 0]), 2) + Math.Pow(Math.Abs(Vertici[3, 1] - Vertici[7, 1]), 2));
            hCerchiIniziali /= 10;

            //Definisce le 36 posizioni di inizio dei cerchi di scivolamento
            for (int i = 1; i <= 6; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    // The outer index moves the centre away from vertex 4 toward smaller x, and
                    // the inner index moves it upward. The slot is 6*(i-1)+j-1, so i=2, j=3 fills
                    // slot 8 at (XsisOrig-h, KsisOrig+2h), and slots run 0 to 35 without gaps.
                    xc[6 * (i - 1) + j - 1] = (XsisOrig) - (i - 1) * hCerchiIniziali;
                    yc[6 * (i - 1) + j - 1] = (KsisOrig) + (j - 1) * hCerchiIniziali;
                }
            }


            //Calcoli
            for (int i = 1; i <= 36; i++)
            {
                // ResetCerchio runs before every CalcolaCerchio so that no circle starts from the
                // state left by the previous one.
                ResetCerchio();
                CalcolaCerchio(i - 1);
            }

            //Ricerco il Kstab che è il minimo dei 36 
            KstabMin = 1000.0;
            // The comparison is strict, so on equal values the lowest slot wins. If no eta is
            // below the 1000 starting value, indexCMin keeps the value it already held and Kstab
            // ends at 1000.
            for (int i = 1; i <= 36; i++)
            {
                if (eta[i - 1] < KstabMin)
                {
                    KstabMin = eta[i - 1];
                    indexCMin = i - 1;
                }
            }
            // The critical circle is computed once more at the end, so whatever CalcolaCerchio
            // leaves in shared state belongs to the minimum circle rather than to slot 35.
            ResetCerchio();

            CalcolaCerchio(indexCMin);
            Kstab = KstabMin;
        }

        private void CalcolaMarciapiede()
        {

            
        }

        /// <summary>
        /// Brings the per-run state back to a starting point before each EseguiCalcolo. It empties
        /// the result lists, zeroes the seismic and pressure values, and resets every Spinta object
        /// in place with set.
        /// </summary>
        private void InitCalcolo()
        {
            Pali.Clear();
            ParamentoResZ.Clear();
            FondazioneMonteResX.Clear();
            FondazioneValleResX.Clear();
            MarciapiedeResX.Clear();
            Strisce.Clear();

            // HPiede starts at the inner downstream foundation height, and Hmuro starts at the
            // full wall height FH that setVertici derives.
            HPiede = Hintv;
            Hmax = 0.0;
            Qsisma = 0.0;
            ksisma = 0.0;
            Hmuro = FH;
            FlagFeps = true;

            // Works on the first soil layer only. Strati must already hold at least one layer, as
            // setTerrenoMonte guarantees.
            strato = Strati[0];
            strato.pt = strato.pc = strato.pq = strato.pw = strato.ptpar = 0;
            // This chained assignment copies the current pqconc into both pqunif and pqlin; it
            // does not zero them.
            strato.pqunif = strato.pqlin = strato.pqconc;
            strato.ks = strato.ksw = 0;
            strato.SpitSisma = strato.SpiqUnifSisma = strato.SpicSisma = 0;
            FPress = 0;
            FlagHwCoes = false;
            FlagCoes = false;
            SpintaC.set(0, 0, 0, 0);
            SpintaA.set(0, 0, 0, 0);
            SpintaT.set(0, 0, 0, 0);
            SpintaG.set(0, 0, 0, 0);
            SpintaN.set(0, 0, 0, 0);
            SpintaP.set(0, 0, 0, 0);
            SpintaQ.set(0, 0, 0, 0);
            SpintaDelta.set(0, 0, 0, 0);
            SpintaS.set(0, 0, 0, 0);
            SpintaDelta.set(0, 0, 0, 0);
            SpintaDeltas.set(0, 0, 0, 0);
            SpintaW.set(0, 0, 0, 0);
        }

        /// <summary>
        /// Runs one full calculation against the current combMuro, so a combination must be
        /// selected before the call. The order is thrust, then foundation or pile checks, then
        /// cracking, then structural checks, then global stability.
        /// </summary>
        private void EseguiCalcolo()
        {
            AddLog("EseguiCalcolo()");
            InitCalcolo();
            // The branch depends on water height against wall height and on whether the layer has
            // cohesion. With water below the crest and cohesion, the negative diagram is built and
            // FlagHwCoes is set. With water at or above the crest, no diagram is built and
            // FlagCoes stays false. With no water, FlagCoes and the diagram follow cohesion alone.
            // Every branch then calls CalcolaMuro at FH.
            if (hw != 0 && hw < FH && strato._cR() != 0)
            {
                CalcolaDiagrammaNeg();
                FlagHwCoes = true;
                CalcolaMuro(FH);
            }
            else if (hw != 0 && hw >= FH && strato._cR() != 0)
            {
                FlagCoes = false;
                CalcolaMuro(FH);
            }
            else
            {
                if (strato._cR() != 0)
                {
                    FlagCoes = true;
                    CalcolaDiagrammaNeg();
                }
                CalcolaMuro(FH);
            }

            // Without piles, the bearing check always runs with the wall weight minus Gmarc, and
            // it is followed by sliding or overturning only when the combination asks for that
            // check. With piles, these checks are replaced by the pile list, pile axial forces and
            // concentrated forces, in that order.
            if (!bPali)
            {
                VerificaPortanza(Gm - Gmarc);
                if (combMuro.verifica == TipoVerifica.scorrimento)
                {
                    VerificaScorrimento(Gm - Gmarc);
                }
                else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
                    VerificaRibaltamento(Gm - Gmarc);
                }
            }
            else 
            {
                CreaListaPali();
                CalcolaSforziNPali();
                AssegnaForzeConcentrate();
            }

            //verifica fessurazione
            if (Tipo == 0 && combMuro.IsVerificaFessurazione()) { calcWlimFessurazione(); }

            //Qua calcolo in questo modo le armature
            if (combMuro.IsVerificaStrutturale())
            {
                AddLog("************* CALCOLA PARAMENTO");
                // The stem is evaluated at 21 sections over HParamInt, and each foundation
                // overhang at 9 sections over Lm or Lv. The third argument picks the part: 1 stem,
                // 2 upstream, 3 downstream. CalcolaMuro runs again at Hmuro between the stem and
                // the foundation.
                CalcolaStrutturaAMensola(21, HParamInt, 1);
                CalcolaMuro(Hmuro);
                AddLog("************* CALCOLA FONDAZIONE DI MONTE");
                CalcolaStrutturaAMensola(9, Lm, 2);
                AddLog("************* CALCOLA FONDAZIONE DI VALLE");
                CalcolaStrutturaAMensola(9, Lv, 3);
                if (bMarc)
                {
                    CalcolaMarciapiede();
                }
            }

            // Global stability runs last, after all other results for this combination are in
            // place.
            if (combMuro.verifica == TipoVerifica.stabilità_globale) StabilitaGlobale();
        }

        /// <summary>
        /// Copies soil parameters, foundation forces, thrusts, loads and scalar results of the last
        /// run into combMuro, so they survive the next InitCalcolo.
        /// </summary>
        private void SalvaDatiCombinazioni(CombinazioneMuro combMuro)
        {
            StratoTerreno sT = Strati[0];
            combMuro.c = sT._c();
            combMuro.fi = sT._fi();
            combMuro.delta = sT._delta();
            //Fondazione
            combMuro.cFond = StratoFond._c();
            combMuro.FadFond = FFad;
            combMuro.fiFond = StratoFond._fi();
            combMuro.deltaFond = StratoFond._delta();
            combMuro.Fo = FForizz;
            combMuro.Fv = FFverticale;
            combMuro.FMo = FMomento;
            combMuro.Ed = Ed;
            combMuro.Rd = Rd;
            // Each thrust is stored as a new Spinta object rather than the live field, because
            // InitCalcolo resets those fields in place with set.
            combMuro.SpintaT = new Spinta(SpintaT);
            combMuro.SpintaQ = new Spinta(SpintaQ);
            combMuro.SpintaC = new Spinta(SpintaC);
            combMuro.SpintaW = new Spinta(SpintaW);
            combMuro.SpintaS = new Spinta(SpintaS);
            combMuro.SpintaA = new Spinta(SpintaA);
            combMuro.SpintaP = new Spinta(SpintaP);
            combMuro.SpintaG = new Spinta(SpintaG);
            combMuro.SpintaN = new Spinta(SpintaN);
            // Each load is duplicated into a fresh Carico and appended to combMuro.Carichi;
            // combMuro.caricoMuro is left pointing at the last copy.
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Carico pr = Carichi[i - 1];
                combMuro.caricoMuro = new Carico();
                combMuro.caricoMuro.azione = pr.azione;
                combMuro.caricoMuro.forma = pr.forma;
                combMuro.caricoMuro.condizione = pr.condizione;
                combMuro.caricoMuro.q = pr.q;
                combMuro.caricoMuro.d = pr.d;
                combMuro.caricoMuro.est = pr.est;
                combMuro.Carichi.Add(combMuro.caricoMuro);
            }
            combMuro.krr = Fkrr;
            combMuro.ktt = Fktt;
            combMuro.kqq = Fkqq;
            combMuro.Gm = Gm;
            combMuro.Xb = Xb;
            combMuro.Yb = Yb;
            combMuro.Ppt = FPpt;
            combMuro.Txb = FTxb;
            combMuro.Tyb = FTyb;
            combMuro.Ppq = FPpq;
            combMuro.ka = ka;
            combMuro.ksisma = ksisma;
            // Seismic coefficient reduced by the vertical one: ksisma 0.10 with Kv 0.05 gives
            // 0.10/1.05, about 0.0952.
            combMuro.CoeffKsisma = ksisma / (1 + Kv);
            combMuro.InerziaVM = InerVPm;
            combMuro.InerziaVTer = InerVPt;
            combMuro.InerziaHM = FSIner;
            combMuro.InerziaHTer = FSInerT;
            combMuro.Snv = FSnv;
            combMuro.Taglio = FTaglio;
            combMuro.Theta = FTheta;
            combMuro.Ecc = FEcc;
            combMuro.QQ1 = FQQ1;
            combMuro.QQ2 = FQQ2;
            combMuro.AltezzaC = AltezzaC;
        }

        /// <summary>
        /// Appends to cres one new MensolaRes per section in res, copying geometry and
        /// reinforcement always. Ultimate-limit, stress and cracking values are copied only when
        /// the combination performs that check.
        /// </summary>
        private void SalvaStrutturaAMensola(CombinazioneMuro combMuro, List<MensolaRes> cres, List<MensolaRes> res)
        {
            for (int i = 1; i <= res.Count; i++)
            {
                MensolaRes pr = new MensolaRes();
                pr.z = res[i - 1].z;
                pr.p = res[i - 1].p;
                pr.T = res[i - 1].T;
                pr.B = res[i - 1].B;
                pr.H = res[i - 1].H;
                pr.Afinf = res[i - 1].Afinf;
                pr.Afsup = res[i - 1].Afsup;
                pr.AfStPar = res[i - 1].AfStPar;
                pr.SigmaStPar = res[i - 1].SigmaStPar;
                if (combMuro.verifica == TipoVerifica.SLU_str)
                {
                    pr.Mslu = res[i - 1].Mslu;
                    pr.Nslu = res[i - 1].Nslu;
                    pr.Mu = res[i - 1].Mu;
                    pr.Nu = res[i - 1].Nu;
                    pr.Tu = res[i - 1].Tu;
                    pr.Kpf = res[i - 1].Kpf;
                    pr.Kt = res[i - 1].Kt;
                }
                else
                {
                    // When a check is not performed, its safety factors are set to 1e9, so they
                    // read as very large rather than as zero.
                    pr.Kpf = 1000000000.0;
                    pr.Kt = 1000000000.0;
                }
                if (combMuro.IsVerificaTensionale())
                {
                    pr.Mtens = res[i - 1].Mtens;
                    pr.Ntens = res[i - 1].Ntens;
                    pr.Ktens = res[i - 1].Ktens;
                    pr.xc = res[i - 1].xc;
                    pr.sigmac = res[i - 1].sigmac;
                    pr.sigmaf = res[i - 1].sigmaf;
                }
                else
                    pr.Ktens = 1000000000.0;

                if ( combMuro.IsVerificaFessurazione())
                {
                    pr.Wk = res[i - 1].Wk;
                    pr.M1fess = res[i - 1].M1fess;
                    pr.Kfess = res[i - 1].Kfess;
                    pr.wlim = res[i - 1].wlim;
                }
                else
                {
                    pr.Kfess = 1000000000.0;
                }
                cres.Add(pr);
            }
        }

        /// <summary>
        /// Copies the strips of the last computed circle, all 36 centres with their eta, the index
        /// of the minimum and the summed numerator and denominator. combMuro's eta, xc and yc
        /// arrays must have room for 36 entries.
        /// </summary>
        private void SalvaStabilitaGlobale(CombinazioneMuro combMuro)
        {
            for (int i = 1; i <= Strisce.Count; i++)
            {
                Striscia pr = Strisce[i - 1];
                combMuro.strisciaMuro = new Striscia();
                combMuro.strisciaMuro.W = pr.W;
                combMuro.strisciaMuro.alpha = pr.alpha;
                combMuro.strisciaMuro.c = pr.c;
                combMuro.strisciaMuro.phi = pr.phi;
                combMuro.strisciaMuro.Num = pr.Num;
                combMuro.strisciaMuro.Den = pr.Den;
                combMuro.strisciaMuro.x1 = pr.x1;
                combMuro.strisciaMuro.y1 = pr.y1;
                combMuro.strisciaMuro.x2 = pr.x2;
                combMuro.strisciaMuro.y2 = pr.y2;
                combMuro.strisciaMuro.x3 = pr.x3;
                combMuro.strisciaMuro.y3 = pr.y3;
                combMuro.strisciaMuro.x4 = pr.x4;
                combMuro.strisciaMuro.y4 = pr.y4;
                combMuro.Strisce.Add(combMuro.strisciaMuro);
            }
            for (int i = 1; i <= 36; i++)
            {
                combMuro.eta[i - 1] = eta[i - 1];
                combMuro.xc[i - 1] = xc[i - 1];
                combMuro.yc[i - 1] = yc[i - 1];
            }
            combMuro.indexCMin = indexCMin;
            combMuro.SumNum = SumNum;
            combMuro.SumDen = SumDen;
            combMuro.Kstab = Kstab;
        }

        private void SalvaMarciapiedeRes(CombinazioneMuro combMuro)
        {
        }
        private void SalvaSforziNPali(CombinazioneMuro combMuro)
        {
        }


        private void CercaMinimiSLU(CombinazioneMuro combMuro)
        {
        }
        //SET
        public void setTerrenoMonte(double gamma, double fi, double c, double delta, double eps)
        {
            // Replaces every existing layer with one layer 100 m deep. The constructor takes c
            // before fi, which is the reverse of this method's parameter order.
            Strati.Clear();
            Strati.Add(new StratoTerreno(100, gamma, c, fi, delta));// lo strato avrà una profondità max del strato 0 di 100m
            eps_terreno = eps;
        }

        public void setTerrenoFondazione(double gamma, double fi, double c)
        {
        }

        public void setTipoMuro(int tipo)
        {
            Tipo = tipo;
        }

        /// <summary>
        /// Loads the free outline and derives area, centroid, weight, wall height and foundation
        /// length from it.
        /// </summary>
        public void setVertici(point2D[] list)
        {
            nVertici = list.Length;
            for (int i = 1; i <= nVertici; i++)
            {
                // The list is copied into rows 0 to Length-1 of Vertici. The fixed rows used
                // elsewhere (0, 2, 3, 4, 5, 6, 7) assume at least eight vertices in that order.
                Vertici[i - 1, 0] = list[i - 1].x;
                Vertici[i - 1, 1] = list[i - 1].y;
            }
            //Calcolo area e baricentro
            double a = 0;
            Xb = 0;
            Yb = 0;
            for (int i = 0; i < nVertici; i++)
            {
                // These are trapezoid sums over edges from row i to row i+1, so the loop also
                // reads row nVertici. Area and both moment sums carry the same orientation sign,
                // so the division cancels it. For the counter-clockwise unit square, a = -1 and
                // the Xb sum is -0.5, giving Xb = 0.5.
                a += (Vertici[i, 1] + Vertici[i + 1, 1]) * (Vertici[i + 1, 0] - Vertici[i, 0]) / 2;
                Xb += (Math.Pow(Vertici[i, 0], 2) + Vertici[i, 0] * Vertici[i + 1, 0] + Math.Pow(Vertici[i + 1, 0], 2)) * (Vertici[i, 1] - Vertici[i + 1, 1]) / 6;
                Yb += (Math.Pow(Vertici[i, 1], 2) + Vertici[i, 1] * Vertici[i + 1, 1] + Math.Pow(Vertici[i + 1, 1], 2)) * (Vertici[i + 1, 0] - Vertici[i, 0]) / 6;
            }
            // Am, and therefore Gm = Ga*Am, is positive only for a clockwise outline and negative
            // for a counter-clockwise one.
            Am = a;
            Xb = Xb / a;
            Yb = Yb / a;
            Gm = Ga * Am;

            //calcolo altezza muro
            vp1 = 4;
            vp2 = 7;
            // Wall height is the vertical drop from vertex 4 down to vertex 7. Lfond and Base are
            // both the horizontal span from vertex 0 to vertex 7.
            FH = Vertici[vp1, 1] - Vertici[vp2, 1];
            Lfond = Vertici[7, 0] - Vertici[0, 0];
            Base = Vertici[7, 0] - Vertici[0, 0];

            // Marks the geometry as given by vertices; every parametric geometry setter below sets
            // this back to false.
            bFreeGeometry = true;
        }

        public void setGeometriaParamento(double H, double Lsommità, double InclV, double InclM)
        {
            Hpar = H;
            Lsommita = Lsommità;
            Inclv = InclV;
            Inclm = InclM;
            bFreeGeometry = false;
        }

        public void setGeometriaFondazione(double Hev, double Hiv, double Lv, double Hem, double Him, double Lm, double Incl)
        {
            Hestv = Hev;
            Hintv = Hiv;
            this.Lv = Lv;
            Hestm = Hem;
            Hintm = Him;
            this.Lm = Lm;
            Alfa = Incl;
            bFreeGeometry = false;
        }

        /// <summary>
        /// This short form gives a foundation of uniform thickness Hev at both ends and on both
        /// faces, with zero inclination.
        /// </summary>
        public void setGeometriaFondazione(double Hev, double Lv, double Lm)
        {
            Hestv = Hev;
            Hintv = Hev;
            this.Lv = Lv;
            Hestm = Hev;
            Hintm = Hev;
            this.Lm = Lm;
            Alfa = 0;
            bFreeGeometry = false;
        }

        public void setGeometriaSperone(double H, double B)
        {
            PosSper = 1;
            Hsper = H;
            Bsper = B;
            bFreeGeometry = false;
        }

        public void setGeometriaGradone(double H, double B)
        {
            bGradone = true;

            HGradone = H;
            SGradone = B;
            bFreeGeometry = false;
        }

        public void setGeometriaMensolaValle()
        {
        }

        public void setGeometriaPali(double D, double L, int file, double Lx, double Ly, double delta)
        {
        }

        public void setOpzioniArmature(int copr, int Lancor, int Drip, int PassoRip, int Dleg, int Nleg)
        {
            FCopr = copr;
            FLancor = Lancor;
            FDrip = Drip;
            FPassorip = PassoRip;
            FDleg = Dleg;
            FNleg = Nleg;
        }

        public void setOpzioniSLUMateriali(double FRcSLU_c, double FRcSLU_f)
        {
            this.FRcSLU_c = FRcSLU_c;
            this.FRcSLU_f = FRcSLU_f;
        }

        public void setArmatureTaglioParamento(bool bArmTaglioPar, double StaffePar, double passoStaffePar)
        {
            this.bArmTaglioPar = bArmTaglioPar;
            this.StaffePar = StaffePar;
            this.passoStaffePar = passoStaffePar;
        }

        public void setArmatureTaglioFondazione(bool bArmTaglioFond, double StaffeFond, double passoStaffeFond)
        {
            this.bArmTaglioFond = bArmTaglioFond;
            this.StaffeFond = StaffeFond;
            this.passoStaffeFond = passoStaffeFond;
        }

        public void setOpzioniFessurazione(string ambiente, string armatura)
        {
            // Stores list positions found by string lookup rather than the strings themselves, so
            // the values depend on the order of the NTC08 lists.
            AmbFess = ExtStrings.indexOf(ambiente, selbeZa.NTC08._ListofTipoAmbiente);
            ArmFess = ExtStrings.indexOf(armatura, selbeZa.NTC08._ListofTipoArmatura);
        }

        //GET
        public int getResParamentoCount()
        {
            // All these getters read from combMuro, the combination made current by
            // SelectCombinazione, not from the last run. The indexed ones take 1-based positions.
            return combMuro.ParamentoResZ.Count;
        }

        public MensolaRes getDatiParamento(int i)
        {
            return combMuro.ParamentoResZ[i - 1];
        }

        public MensolaRes getDatiFondazioneMonte(int i)
        {
            return combMuro.FondazioneMonteResX[i - 1];
        }

        public MensolaRes getDatiFondazioneValle(int i)
        {
            return combMuro.FondazioneValleResX[i - 1];
        }

        public int getCombinazioneCount()
        {
            return CombinazioniMuro.Count;
        }

        /// <summary>
        /// A positive c selects the combination at 1-based position c; zero or any negative value
        /// selects the envelope.
        /// </summary>
        public void SelectCombinazione(int c)
        {
            if (c > 0)
            {
                combMuro = CombinazioniMuro[c - 1];
            }
            else //->inviluppo
            {
                combMuro = Inviluppo;
            }
        }

        /// <summary>
        /// The name "Inviluppo" selects the envelope; otherwise the first combination with an equal
        /// name is chosen. An unknown name leaves the current selection unchanged.
        /// </summary>
        public void SelectCombinazione(string Nome)
        {
            CombinazioneMuro cc = null;
            if (Nome.Equals("Inviluppo"))
            {
                cc = Inviluppo;
            }
            else
            {
                for (int i = 1; i <= CombinazioniMuro.Count; i++)
                {
                    if (CombinazioniMuro[i - 1].Nome.Equals(Nome))
                    {
                        cc = CombinazioniMuro[i - 1];
                        break;
                    }
                }
            }
            if (Object.Equals(cc, null)) return;
            combMuro = cc;
        }

        public int getResFondazioneMonteCount()
        {
            return combMuro.FondazioneMonteResX.Count;
        }

        public int getResFondazioneValleCount()
        {
            return combMuro.FondazioneValleResX.Count;
        }

        public int getStrisceCount()
        {
            return combMuro.Strisce.Count;
        }

        public double[] getStrisciaCoords(int i)
        {
            // Besides returning the corners, this leaves combMuro.strisciaMuro pointing at strip
            // i. The array holds x1, y1, x2, y2, x3, y3, x4, y4 in that order.
            combMuro.strisciaMuro = combMuro.Strisce[i - 1];
            double[] coords = new double[8];
            coords[0] = combMuro.strisciaMuro.x1;
            coords[1] = combMuro.strisciaMuro.y1;
            coords[2] = combMuro.strisciaMuro.x2;
            coords[3] = combMuro.strisciaMuro.y2;
            coords[4] = combMuro.strisciaMuro.x3;
            coords[5] = combMuro.strisciaMuro.y3;
            coords[6] = combMuro.strisciaMuro.x4;
            coords[7] = combMuro.strisciaMuro.y4;
            return coords;
        }

        public point2D getStabilitàPoint(int i)
        {
            // Takes a 1-based position, while indexCMin below is already 0-based.
            return new point2D(combMuro.xc[i - 1], combMuro.yc[i - 1]);
        }

        public point2D getStabilitàCenterPoint()
        {
            return new point2D(combMuro.xc[combMuro.indexCMin], combMuro.yc[combMuro.indexCMin]);
        }

        public double getStabilitàEtaMin()
        {
            return combMuro.eta[combMuro.indexCMin];
        }

        /// <summary>
        /// Returns the end points of the stability search: c == 1 gives pr1, and any other value
        /// gives pr2. Without piles and without a spur, these are vertices 7 and 0. With a spur,
        /// pr1 drops FHsper below vertex 0 at Lfond along. With piles, both points lie LPali below
        /// vertex 0.
        /// </summary>
        public point2D getStabilitàExtremityPoint(int c)
        {
            point2D pr1 = new point2D();
            point2D pr2 = new point2D();

            if (!bPali)
            {
                if (FPosSper == 0)
                {
                    pr1.x = Vertici[7, 0];
                    pr1.y = Vertici[7, 1];
                    pr2.x = Vertici[0, 0];
                    pr2.y = Vertici[0, 1];
                }
                else
                {
                    pr1.x = Vertici[0, 0] + Lfond;
                    pr1.y = Vertici[0, 1] - FHsper;
                    pr2.x = Vertici[0, 0];
                    pr2.y = Vertici[0, 1];
                }
            }
            else
            {
                // Clear distance beyond the last pile row. For example, Lfond 4, deltaXPali 0.5, 3
                // rows at 1.2, diameter 0.6 gives 4-(0.5+2.4+0.6) = 0.5. The points then sit 3.5
                // and 0.5 from vertex 0. The value is also written to the deltaXmPali field.
                deltaXmPali = Lfond - (deltaXPali + (nFilePali - 1) * iPaliX + DiamPali);
                pr1.x = Vertici[0, 0] + Lfond - deltaXmPali;
                pr1.y = Vertici[0, 1] - LPali;
                pr2.x = Vertici[0, 0] + deltaXPali;
                pr2.y = Vertici[0, 1] - LPali;
            }
            if (c == 1) return pr1;
            return pr2;
        }

        public void clearCombinazioni()
        {
            CombinazioniMuro.Clear();
        }

        /// <summary>
        /// Stores the combination with its enum values taken as the position returned by
        /// ExtStrings.indexOf minus one. Results are filled in later by a calculation run.
        /// </summary>
        public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
        {
            CombinazioneMuro pr = new CombinazioneMuro();
            pr.Nome = Nome;
            pr.condizioni = condizioni;
            pr.opzioniSismiche = opzioniSismiche;
            pr.verifica = (TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
            pr.analisi = (TipoAnalisi)(ExtStrings.indexOf(analisi, _ListofAnalisi) - 1);
            CombinazioniMuro.Add(pr);
        }

        /// <summary>
        /// Uses the same lookup as SelectCombinazione, but returns null instead of keeping a
        /// selection when the name is not found. It does not change combMuro.
        /// </summary>
        public ParametersList getParametersCombinazione(string Nome)
        {
            CombinazioneMuro cc = null;
            if (Nome.Equals("Inviluppo"))
            {
                cc = Inviluppo;
            }
            else
            {
                for (int i = 1; i <= CombinazioniMuro.Count; i++)
                {
                    if (CombinazioniMuro[i - 1].Nome.Equals(Nome))
                    {
                        cc = CombinazioniMuro[i - 1];
                        break;
                    }
                }
            }
            if (Object.Equals(cc, null)) return null;

            ParametersList list = new ParametersList(Nome);
            list.set("Xb", cc.Xb);
            list.set("Yb", cc.Yb);
            list.set("Txb", cc.Txb);
            list.set("Tyb", cc.Tyb);
            list.set("ka", cc.ka);
            list.set("Spa", cc.SpintaA.R);
            list.set("Spaoriz", cc.SpintaA.H);
            list.set("Spve", cc.SpintaA.V);
            list.set("Lstat", cc.SpintaA.y);
            list.set("Spiw", cc.SpintaW.R);
            list.set("Orw", cc.SpintaW.H);
            list.set("Lanw", cc.SpintaW.y);
            list.set("ksisma", cc.ksisma);
            list.set("Delta", cc.Delta);
            list.set("Lan1", cc.Lan1);
            list.set("SpintaSismica", cc.SpintaS.R);
            list.set("Lsism", cc.SpintaS.y);
            list.set("Spip", cc.Spip);
            list.set("Piph", cc.Piph);
            list.set("Pipv", cc.Pipv);
            list.set("Lap", cc.Lap);
            list.set("Snv", cc.Snv);
            list.set("Taglio", cc.Taglio);
            list.set("Theta", cc.Theta);
            list.set("Ecc", cc.Ecc);
            list.set("QQ1", cc.QQ1);
            list.set("QQ2", cc.QQ2);
            list.set("krr", cc.krr);
            list.set("ktt", cc.ktt);
            list.set("kqq", cc.kqq);
            list.set("kStab", cc.Kstab);
            list.set("Gm", cc.Gm);
            list.set("Ppt", cc.Ppt);
            list.set("Ppq", cc.Ppq);
            list.set("InerziaGmV", cc.InerziaVM);
            list.set("InerziaPptV", cc.InerziaVTer);
            list.set("InerziaGmH", cc.InerziaHM);
            list.set("InerziaPptH", cc.InerziaHTer);
            list.set("SpintaT_H", cc.SpintaT._H());
            list.set("SpintaQ_H", cc.SpintaQ._H());
            list.set("SpintaC_H", cc.SpintaC._H());
            list.set("SpintaA_H", cc.SpintaA._H());
            list.set("SpintaW_H", cc.SpintaW._H());
            list.set("SpintaS_H", cc.SpintaS._H());
            list.set("SpintaG_H", cc.SpintaG._H());
            list.set("SpintaT_V", cc.SpintaT._V());
            list.set("SpintaQ_V", cc.SpintaQ._V());
            list.set("SpintaC_V", cc.SpintaC._V());
            list.set("SpintaA_V", cc.SpintaA._V());
            list.set("SpintaS_V", cc.SpintaS._V());
            list.set("SpintaG_V", cc.SpintaG._V());
            list.set("AltezzaC", cc.AltezzaC);
            list.set("SpintaN_V", cc.SpintaN._V());
            list.set("SpintaN_H", cc.SpintaN._H());
            list.set("Rd", cc.Rd);
            list.set("Ed", cc.Ed);
            // For a global stability combination, Rd and Ed are set again to 0, after their stored
            // values were written above.
            if (cc.verifica == TipoVerifica.stabilità_globale)
            {
                list.set("Rd", 0);
                list.set("Ed", 0);
            }
            return list;
        }

        private void CalcolaGeometriaFerri()
        {
            AddLog("->CalcolaGeometriaFerri()");
            foreach (Ferro ferro in Ferri)
            {
                // Anchorage length is FLancor diameters: with FLancor 40 and d 16, La = 0.64.
                // Cover divides FCopr by 100, so 3 gives 0.03.
                double La = FLancor * ferro.d / 1000.0;
                double copriferro = FCopr / 100.0;
                if (ferro.pos == PosFerro.paramentoMonte)
                {
                    CalcolaGeometriaFerriParamentoMonte(ferro, La, copriferro);
                }
                if (ferro.pos == PosFerro.paramentoValle)
                {
                    CalcolaGeometriaFerriParamentoValle(ferro, La, copriferro);
                }
                else if (ferro.pos == PosFerro.FondazioneInf)
                {
                    CalcolaGeometriaFerriFondazioneInferiore(ferro, La, copriferro);
                }
                else if (ferro.pos == PosFerro.FondazioneSup)
                {
                    CalcolaGeometriaFerriFondazioneSuperiore(ferro, La, copriferro);
                }
            }
            AddLog("<-CalcolaGeometriaFerri()");
        }

        /// <summary>
        /// Solves a1x+b1y+c1=0 and a2x+b2y+c2=0 by Cramer's rule. For x+y-2=0 and x-y=0, det is -2
        /// and the result is (1, 1). When det is 0 the lines are parallel, and x and y are left as
        /// passed in.
        /// </summary>
        private void IntersecaRette(double coeff_a1, double coeff_b1, double coeff_c1, double coeff_a2, double coeff_b2, double coeff_c2, ref double x, ref double y)
        {
            double det = coeff_a1 * coeff_b2 - coeff_a2 * coeff_b1;
            if (det == 0) return;
            x = (-coeff_c1 * coeff_b2 - coeff_b1 * -coeff_c2) / det;
            y = (-coeff_c2 * coeff_a1 - -coeff_c1 * coeff_a2) / det;
        }

        /// <summary>
        /// Bar along the upstream stem face, run inside the cover. Each face line is the outline
        /// edge moved inward by c: the upstream face from vertices 4 and 5 shifts by -c in x, the
        /// bottom from vertices 0 and 7 shifts up, and the crown from vertices 3 and 4 shifts down.
        /// Any missing intersection returns without touching ferro.
        /// </summary>
        private void CalcolaGeometriaFerriParamentoMonte(Ferro ferro, double La, double c)
        {
            double alfaRad = FAlfa * Math.PI / 180;
            retta rParamentoValle = new retta(Vertici[2, 0] + c, Vertici[2, 1], Vertici[3, 0] + c, Vertici[3, 1], false);
            retta rFondazione = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c, false);
            retta rSommita = new retta(Vertici[3, 0], Vertici[3, 1] - c, Vertici[4, 0], Vertici[4, 1] - c, false);
            retta rParamentoMonte = new retta(Vertici[4, 0] - c, Vertici[4, 1], Vertici[5, 0] - c, Vertici[5, 1], false);

            point3D pBase = rParamentoMonte.interseca2(rFondazione);
            if (Object.Equals(pBase, null)) return;
            // The anchorage at the base leaves the foot toward smaller x, offset by La*cos(alfa)
            // horizontally and La*tan(alfa) vertically.
            point3D pAncoraggioBase = new point3D(pBase.x - La * Math.Cos(alfaRad), pBase.y + La * Math.Tan(alfaRad));
            point3D pSommita = rParamentoMonte.interseca2(rSommita);
            if (Object.Equals(pSommita, null)) return;

            // If the anchorage is longer than the crown width inside the covers, the bar crosses
            // the crown to the opposite face and runs down by the excess. With Lsommita 0.3, c
            // 0.03 and La 0.64, it drops 0.64-0.24 = 0.40. Otherwise a four-point bar with a
            // slanted top anchorage is used.
            if (La > Lsommita - 2 * c)
            {
                point3D pSommitaOpposta = rParamentoValle.interseca2(rSommita);
                if (Object.Equals(pSommitaOpposta, null)) return;
                double discesa = La - (Lsommita - 2 * c);
                // The descent line is the crown edge lowered by the excess, built from the
                // original vertices 3 and 4.
                retta rDiscesa = new retta(Vertici[3, 0], Vertici[3, 1] - discesa, Vertici[4, 0], Vertici[4, 1] - discesa, false);
                point3D pAncoraggioSommita = rParamentoValle.interseca2(rDiscesa);
                if (Object.Equals(pAncoraggioSommita, null)) return;
                ferro.setGeometria(5, 2, 3, pAncoraggioBase.x, pAncoraggioBase.y, pBase.x, pBase.y, pSommita.x, pSommita.y, pSommitaOpposta.x, pSommitaOpposta.y, pAncoraggioSommita.x, pAncoraggioSommita.y, 0, 0);
            }
            else
            {
                point3D pAncoraggioSommita = new point3D(pSommita.x - La * Math.Cos(alfaRad), pSommita.y + La * Math.Tan(alfaRad));
                ferro.setGeometria(4, 2, 3, pAncoraggioBase.x, pAncoraggioBase.y, pBase.x, pBase.y, pSommita.x, pSommita.y, pAncoraggioSommita.x, pAncoraggioSommita.y);
            }
        }

        /// <summary>
        /// Mirror of the upstream case on the downstream stem face (vertices 2 and 3 shifted by
        /// +c). Here both anchorages point toward larger x and down by La*tan(alfa). A crown too
        /// narrow for La sends the bar across to the upstream face.
        /// </summary>
        private void CalcolaGeometriaFerriParamentoValle(Ferro ferro, double La, double c)
        {
            double alfaRad = FAlfa * Math.PI / 180;
            retta rParamentoValle = new retta(Vertici[2, 0] + c, Vertici[2, 1], Vertici[3, 0] + c, Vertici[3, 1], false);
            retta rFondazione = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c, false);
            retta rSommita = new retta(Vertici[3, 0], Vertici[3, 1] - c, Vertici[4, 0], Vertici[4, 1] - c, false);
            retta rParamentoMonte = new retta(Vertici[4, 0] - c, Vertici[4, 1], Vertici[5, 0] - c, Vertici[5, 1], false);

            point3D pBase = rParamentoValle.interseca2(rFondazione);
            if (Object.Equals(pBase, null)) return;
            point3D pAncoraggioBase = new point3D(pBase.x + La * Math.Cos(alfaRad), pBase.y - La * Math.Tan(alfaRad));
            point3D pSommita = rParamentoValle.interseca2(rSommita);
            if (Object.Equals(pSommita, null)) return;

            if (La > Lsommita - 2 * c)
            {
                point3D pSommitaOpposta = rParamentoMonte.interseca2(rSommita);
                if (Object.Equals(pSommitaOpposta, null)) return;
                double discesa = La - (Lsommita - 2 * c);
                retta rDiscesa = new retta(Vertici[3, 0], Vertici[3, 1] - discesa, Vertici[4, 0], Vertici[4, 1] - discesa, false);
                point3D pAncoraggioSommita = rParamentoMonte.interseca2(rDiscesa);
                if (Object.Equals(pAncoraggioSommita, null)) return;
                ferro.setGeometria(5, 2, 3, pAncoraggioBase.x, pAncoraggioBase.y, pBase.x, pBase.y, pSommita.x, pSommita.y, pSommitaOpposta.x, pSommitaOpposta.y, pAncoraggioSommita.x, pAncoraggioSommita.y, 0, 0);
            }
            else
            {
                point3D pAncoraggioSommita = new point3D(pSommita.x + La * Math.Cos(alfaRad), pSommita.y - La * Math.Tan(alfaRad));
                ferro.setGeometria(4, 2, 3, pAncoraggioBase.x, pAncoraggioBase.y, pBase.x, pBase.y, pSommita.x, pSommita.y, pAncoraggioSommita.x, pAncoraggioSommita.y);
            }
        }

        /// <summary>
        /// Bottom foundation bar between the two foundation ends, inside the cover, with vertical
        /// anchorages of length La at each end. rAncoraggio is the bottom edge raised by La, and it
        /// marks where those anchorages stop.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneInferiore(Ferro ferro, double La, double c)
        {
            retta rFondazione = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c, false);
            retta rEstremoValle = new retta(Vertici[0, 0] + c, Vertici[0, 1], Vertici[1, 0] + c, Vertici[1, 1], false);
            retta rEstremoMonte = new retta(Vertici[6, 0] - c, Vertici[6, 1], Vertici[7, 0] - c, Vertici[7, 1], false);
            retta rAncoraggio = new retta(Vertici[0, 0], Vertici[0, 1] + La, Vertici[7, 0], Vertici[7, 1] + La, false);

            // The bar is skipped when the anchorage does not fit in the downstream end thickness
            // minus two covers. The 0.001 tolerance lets an exact fit pass. For example, with
            // Hestv 0.5 and c 0.03, room is 0.44, so La 0.64 returns here.
            if (La - (Hestv - 2 * c) > 0.001) return;

            point3D pAncoraggioValle = rEstremoValle.interseca2(rAncoraggio);
            if (Object.Equals(pAncoraggioValle, null)) return;
            point3D pValle = rEstremoValle.interseca2(rFondazione);
            if (Object.Equals(pValle, null)) return;
            point3D pMonte = rEstremoMonte.interseca2(rFondazione);
            if (Object.Equals(pMonte, null)) return;

            // The same fit test is applied at the upstream end with Hestm. If it fails there,
            // ferro gets no geometry at all.
            if (!(La - (Hestm - 2 * c) > 0.001))
            {
                point3D pAncoraggioMonte = rEstremoMonte.interseca2(rAncoraggio);
                if (Object.Equals(pAncoraggioMonte, null)) return;
                ferro.setGeometria(4, 2, 3, pAncoraggioValle.x, pAncoraggioValle.y, pValle.x, pValle.y, pMonte.x, pMonte.y, pAncoraggioMonte.x, pAncoraggioMonte.y);
            }
        }
    }
}
