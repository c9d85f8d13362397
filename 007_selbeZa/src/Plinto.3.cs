/*
 * Performs the section checks and reinforcement layout for a footing block with up to four
 * cantilevers (indices 1–4; 1 and 2 run along the x direction, 3 and 4 along y). CalcolaTaglio
 * decides whether bent bars are needed, using either an allowable-stress or a limit-state
 * criterion, and then stores their area on every result entry. VerificaSezione checks one section
 * using those areas. AssegnaFerri builds the bar objects, and CalcolaFilanti keeps adding bottom
 * bars until the moment is covered. The fields mensRes and mensResXY act as shared cursors: many
 * methods overwrite them, and VerificaSezione reads mensResXY, so the caller must select the entry
 * first. GetH and GetBase also overwrite the fields H and Base.
 */
using System;
using System.Linq;

namespace selbeZa
{
    public partial class Plinto
    {
        /// <summary>
        /// Checks cantilever i at abscissa x and writes the results into the current mensResXY,
        /// which the caller must already have selected. x only sets the number of flexural bars;
        /// the section height comes from mensResXY.x. If VerificheMetodo is neither 0 nor 1, only
        /// B, H and Afc are filled in.
        /// </summary>
        private void VerificaSezione(int i, double x)
        {
            sezStructCA sezione;
            double H, B = 0, Af = 0;
            // For cantilevers 1 and 2 the width is the column side pilLy; for 3 and 4 it is pilLx.
            // Any other i leaves B and Af at 0. Bar area is count × π(Diam/10)²/4.
            if (i == 1 || i == 2)
            {
                B = this.pilLy;
                Af = GetNumFerriFlessione(i, x) * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            }
            else if (i == 3 || i == 4)
            {
                B = this.pilLx;
                Af = GetNumFerriFlessione(i, x) * Math.Pow(Diam / 10, 2) * Math.PI/4;
            }
            // This Af is read back later as the flexural steel by DimensionaArmaturaTaglioSL.
            this.mensResXY.Af = Af;

            // The top bars are the same for every section, so their area depends only on the
            // FerriSup count and Diam.
            double FerriSup = this.FerriSup * Math.Pow(this.Diam / 10, 2) * Math.PI / 4;
            double tau;
            H = this.GetH(i, this.mensResXY.x);
            // With a positive moment the top bars are in compression. With a negative moment the
            // section uses Af on both faces.
            if (this.mensResXY.M >= 0)
            {
                sezione = new sezRettCA("?", B * 100, H * 100);
                sezione.setAfCompressa(FerriSup);
                sezione.setAfTesa(Af);
            }
            else
            {
                sezione = new sezRettCA("?", B * 100, H * 100);
                sezione.setAfCompressa(Af);
                sezione.setAfTesa(Af);
            }


            // Dimensions are stored scaled by 100, the same values given to sezRettCA.
            this.mensResXY.B = B * 100;
            this.mensResXY.H = H * 100;
            if (this.mensResXY.M >= 0)
                this.mensResXY.Afc = FerriSup;
            else
                this.mensResXY.Afc = Af;
            // coeff_n is static on sezStructCA, so setting it affects every section object.
            sezStructCA.coeff_n = coeffN;

            // Allowable-stress method. The moment is scaled by 100000 before the section computes
            // the steel and concrete stresses.
            if (VerificheMetodo == 0)
            {
                tau = sezione.GetFlsRXc();
                this.mensResXY.sigmaf = sezione.GetFlsRSigmaFt(this.mensResXY.M * 100000);
                this.mensResXY.sigmafc = sezione.GetFlsRSigmaFc(this.mensResXY.M * 100000);
                this.mensResXY.sigmac = sezione.GetFlsRSigmaC(this.mensResXY.M * 100000);

                // Shear stress is T×1000 divided by 0.85 × b × (h − Copr). Example: T = 100, b =
                // 40, h = 60, Copr = 4 gives 100000/1904 ≈ 52.5.
                this.mensResXY.tau = this.mensResXY.T * 1000 / (0.85 * B * 100 * (H * 100 - this.Copr));
            }
            else if (VerificheMetodo == 1 && condizioneSL == 0)
            {
                double fctd, altUtile, bw, k, rol;
                double TmaxLim, TRdMax;

                //Verifica allo stato limite ultimo SLU.
                if (Af > 0)
                {
                    // The ultimate check runs only when there is tensile steel. Mu and the
                    // absolute value of the first Ks entry are then taken from the section;
                    // otherwise both are 0.
                    sezione.SLU(0, 0, this.mensResXY.M * 100000);
                    tau = sezione.GetFlsRXc();
                    this.mensResXY.Mu = sezione.Mu[0];
                    this.mensResXY.K = Math.Abs(sezione.Ks[0]);
                }
                else
                {
                    this.mensResXY.Mu = 0;
                    this.mensResXY.K = 0;
                }
                fctd = Convert.ToDouble(this.matCls.get("fctd", 0));
                // The effective depth is the total section height minus the static
                // sezStructCA.copriferro, not this.Copr.
                altUtile = sezione.GetHTot() - sezStructCA.copriferro;
                bw = B * 100;
                // With no bent bars, resistance comes from the concrete-only formula. k = max(1.6
                // − d/100, 1): d = 50 gives 1.1, and d = 70 gives k = 1.
                if (this.mensResXY.Afsag == 0)
                {
                    if (1.6 - altUtile / 100 > 1)
                        k = 1.6 - altUtile / 100;
                    else
                        k = 1;
                    double Af_tesa = sezione.Aft;
                    // The steel ratio is capped at 0.02. Example: Aft = 10, bw = 40, d = 50 gives
                    // 0.005, so the factor (1 + 50ρ) is 1.25.
                    if (Af_tesa / (bw * altUtile) < 0.02)
                        rol = Af_tesa / (bw * altUtile);
                    else
                        rol = 0.02;
                    this.mensResXY.Tu = 0.25 * fctd * k * (1 + 50 * rol) * bw * altUtile;
                }
                else
                {
                    // When bent bars exist, a shear above 0.3·fctd·bw·d only records an error. Tu
                    // is then set to 0.6·fctd·bw·d whatever that check gives.
                    TmaxLim = 0.3 * fctd * bw * altUtile;
                    if (this.mensResXY.T * 1000 > TmaxLim)
                        this.SetError("Tmax>0.30*fctd*b*d");
                    TRdMax = 0.6 * fctd * bw * altUtile;
                    this.mensResXY.Tu = TRdMax;
                    this.matFeB.get("fyd", 0);
                }
                // The section fails if the ductility value K is below Klim or if |T| exceeds Tu.
                // Here T is compared without the ×1000 used for TmaxLim.
                if (this.mensResXY.K < this.Klim || Math.Abs(this.mensResXY.T) > this.mensResXY.Tu)
                    this.mensResXY.Verifica = 0;
                else
                    this.mensResXY.Verifica = 1;
            }

            else if (VerificheMetodo == 1 && condizioneSL > 0)
            {
                // Serviceability branch. Sections with practically no tensile steel (Af ≤ 0.0001)
                // skip the stress and crack calculation.
                if (Af > 0.0001)
                {
                    tau = sezione.GetFlsRXc();
                    // J is the section's second moment of area, obtained from the section for the
                    // neutral-axis value held in tau.
                    double J = sezione.GetJy(tau);

                    this.mensResXY.sigmaf = sezione.GetFlsRSigmaFt(this.mensResXY.M * 100000);
                    this.mensResXY.sigmafc = sezione.GetFlsRSigmaFt(this.mensResXY.M * 100000);
                    this.mensResXY.sigmac = sezione.GetFlsRSigmaFc(this.mensResXY.M * 100000);
                    this.mensResXY.tau = this.mensResXY.T * 1000 / (0.85 * B * 100 * (H * 100 - this.Copr));

                    // The crack width comes from AperturaFessure using the tensile-steel stress
                    // just computed. The crack check passes when wk does not exceed wlim.
                    this.mensResXY.wk = AperturaFessure(B, H, Af, FerriSup, tau, J, this.mensResXY.sigmaf);

                    if (this.mensResXY.wk <= this.wlim)
                        this.mensResXY.VerFess = 1;
                    else
                        this.mensResXY.VerFess = 0;
                }
                else
                {
                    // Without steel there is no crack to check, so every stress is zeroed and the
                    // crack check is marked as passed.
                    tau = 0;
                    this.mensResXY.sigmaf = 0;
                    this.mensResXY.sigmafc = 0;
                    this.mensResXY.sigmac = 0;
                    this.mensResXY.wk = 0;
                    this.mensResXY.VerFess = 1;
                }
            }
        }

        /// <summary>
        /// Builds the bar objects for the footing. The branch depends on TipoPlinto and tipoArm,
        /// and the order of calls within each branch is fixed.
        /// </summary>
        private void AssegnaFerri()
        {
            this.addLog(" AssegnaFerri()");
            if (this.TipoPlinto == 0)
            {
                // Layout 4 first sizes the continuous bottom bars in both directions, which fills
                // nfilx and nfily. It then lays out the plan bars and corrects their coordinates
                // before placing them.
                if (this.tipoArm == 4)//AssegnaArmaturaPiantaPlintiB
                {
                    CalcolaFilanti(0);
                    CalcolaFilanti(1);
                    AssegnaFerriPianta(this.tipoArm, this.nfilx, this.nfily, this.nsagx, this.nsagy);
                    CorreggiCoordinateFerriPianta(0);
                    CorreggiCoordinateFerriPianta(1);
                    PosizionaFerriPianta(0);
                    PosizionaFerriPianta(1);

                }
                else if (this.tipoArm == 3)//AssegnaArmaturaPiantaPlintiBTipTre
                {
                    // Layout 3 adds one closed stirrup per direction, with nfx and nfy bars,
                    // before laying out and correcting the plan bars.
                    AddStaffone(0, this.nfx);
                    AddStaffone(1, this.nfy);
                    AssegnaFerriPianta(this.tipoArm, this.nfx, this.nfy, this.nsagx, this.nsagy);
                    CorreggiCoordinateFerriPianta(0);
                    CorreggiCoordinateFerriPianta(1);

                }
                // Runs for every layout when TipoPlinto is 0. The second argument chooses between
                // FerriSup and a lower count. For direction 0 that count is nfy + nsagy; for
                // direction 1 it is nfx + nsagx.
                this.AssegnaTondini(0, 1, this.FerriSup);
                this.AssegnaTondini(0, 0, this.nfy + this.nsagy);
                this.AssegnaTondini(1, 1, this.FerriSup);
                this.AssegnaTondini(1, 0, this.nfx + this.nsagx);
            }
            else
            {

                // Layouts 1 and 2 use NFerriBielle in both directions. Any other layout falls
                // through to the radial arrangement.
                if (this.tipoArm == 2 || this.tipoArm == 1)
                {
                    AssegnaFerriPiantaPali(this.NFerriBielle, this.NFerriBielle, this.nsagx, this.nsagy);
                    CorreggiCoordinateFerriPiantaPali(0);
                    CorreggiCoordinateFerriPiantaPali(1);
                    AssegnaTondiniPlintoPali(0, 1, this.FerriSup);
                    AssegnaTondiniPlintoPali(0, 0, this.NFerriBielle);
                    AssegnaTondiniPlintoPali(1, 1, this.FerriSup);
                    AssegnaTondiniPlintoPali(1, 0, this.NFerriBielle);
                    AssegnaFilantiPlintoPali(0);
                    AssegnaFilantiPlintoPali(1);
                }
                else
                {
                    this.AssegnaArmaturaRadialePianta();
                }
            }
        }
        /// <summary>
        /// Sizes bent bars for each pair of opposite cantilevers. Shear is taken from the last
        /// result entry of each cantilever, so every res list must be non-empty.
        /// </summary>
        private void CalcolaTaglio()
        {
            this.addLog(" CalcolaTaglio()");
            this.nsagx = 0;
            this.mensRes = this.MensoleRes[0];
            this.mensResXY = this.mensRes.res[this.mensRes.res.Count - 1];
            double Y = Math.Abs(this.mensResXY.T);
            this.mensRes = this.MensoleRes[1];
            this.mensResXY = this.mensRes.res[this.mensRes.res.Count - 1];
            double X = Math.Abs(this.mensResXY.T);
            // The cantilever with the larger |T| is processed first, and ties go to 1 or 3. Each
            // call subtracts from its need the bent bars that GetNumSagomati reports, so the order
            // can change how many bars each side adds.
            if (Y >= X)
            {
                if (VerificheMetodo == 0)
                {
                    DimensionaArmaturaTaglio(1);
                    DimensionaArmaturaTaglio(2);
                }
                else if (VerificheMetodo == 1)
                {
                    DimensionaArmaturaTaglioSL(1);
                    DimensionaArmaturaTaglioSL(2);
                }
            }
            else
            {
                if (VerificheMetodo == 0)
                {
                    DimensionaArmaturaTaglio(2);
                    DimensionaArmaturaTaglio(1);
                }
                else if (VerificheMetodo == 1)
                {
                    DimensionaArmaturaTaglioSL(2);
                    DimensionaArmaturaTaglioSL(1);
                }

            }
            // nsagy is reset only here, after cantilevers 1 and 2, because those two only add to
            // nsagx.
            this.nsagy = 0;
            this.mensRes = this.MensoleRes[2];
            this.mensResXY = this.mensRes.res[this.mensRes.res.Count - 1];
            double Y1 = Math.Abs(this.mensResXY.T);
            this.mensRes = this.MensoleRes[3];
            this.mensResXY = this.mensRes.res[this.mensRes.res.Count - 1];
            X = Math.Abs(this.mensResXY.T);
            if (Y1 >= X)
            {

                if (VerificheMetodo == 0)
                {
                    DimensionaArmaturaTaglio(3);
                    DimensionaArmaturaTaglio(4);
                }
                else if (VerificheMetodo == 1)
                {
                    DimensionaArmaturaTaglioSL(3);
                    DimensionaArmaturaTaglioSL(4);
                }
            }
            else
            {
                if (VerificheMetodo == 0)
                {
                    DimensionaArmaturaTaglio(4);
                    DimensionaArmaturaTaglio(3);
                }
                else if (VerificheMetodo == 1)
                {
                    DimensionaArmaturaTaglioSL(4);
                    DimensionaArmaturaTaglioSL(3);
                }
            }
            // Runs after all bars are added, so every result entry's Afsag reflects the final set.
            AssegnaAreaSagomatiMensole();
        }
        /// <summary>
        /// Allowable-stress sizing of bent bars for cantilever i. Bars are added only if the shear
        /// at the last result entry reaches the concrete capacity To.
        /// </summary>
        private void DimensionaArmaturaTaglio(int i)
        {
            int j, NN, sag1, sag2;
            double B;
            double x = 0;
            double l;// lunghezza del dado
            double eps = 0.001;
            // B is the column side across the cantilever, and l is the footing length along it.
            if (i == 1 || i == 2)
            {
                B = this.pilLy;
                l = this.dadoLx;
            }
            else
            {
                B = this.pilLx;
                l = this.dadoLy;
            }
            // To = 0.9 × b × (dadoH×100 − Copr) × pliTauc0 / 1000. This uses the base height
            // dadoH, not the height of the sloped top.
            this.To = 0.9 * (B * 100) * (this.dadoH * 100 - this.Copr) * this.pliTauc0 / 1000;
            this.mensRes = this.MensoleRes[i - 1];
            this.mensResXY = this.mensRes.res[this.mensRes.res.Count - 1];
            this.Tmax = Math.Abs(this.mensResXY.T);
            //quantEl i tagli sulle mensole sono maggiori
            if (this.Tmax >= this.To)
            {
                // Step length Dz = min(LunghM, dadoH), and the step count is NN = floor(LunghM/Dz)
                // + 1. Example: LunghM = 1.5, dadoH = 0.6 gives Dz = 0.6 and NN = 3.
                if (this.mensRes.LunghM < this.dadoH)
                    this.Dz = this.mensRes.LunghM;
                else this.Dz = this.dadoH;
                //calcolo il numero di parti sagomati in piante:
                NN = (int)(this.mensRes.LunghM / this.Dz + 1);

                for (j = 1; j <= NN; j++)
                {
                    if (j == NN)
                    {
                        // The last step covers the remainder. In the example it is 1.5 − 2×0.6 =
                        // 0.3. An exact multiple leaves a step of about zero.
                        this.Dz = this.mensRes.LunghM - (NN - 1) * this.Dz;
                    }
                    // x is the column face on the cantilever side: footing centre + pilPosX ± half
                    // the column width. The (j−1)·Dz term is zero here.
                    if (j == 1)
                    {
                        switch (i)
                        {
                            case 1:
                                x = this.dadoLx / 2 + this.pilPosX + this.pilLx / 2 + (j - 1) * this.Dz;
                                break;
                            case 2:
                                x = this.dadoLx / 2 + this.pilPosX - this.pilLx / 2 - (j - 1) * this.Dz;
                                break;
                            case 3:
                                x = this.dadoLy / 2 + this.pilPosY + this.pilLy / 2 + (j - 1) * this.Dz;
                                break;
                            case 4:
                                x = this.dadoLy / 2 + this.pilPosY - this.pilLy / 2 - (j - 1) * this.Dz;
                                break;
                        }
                        // Every later step reuses xs, so all bent bars of this cantilever are
                        // added at the same abscissa.
                        this.xs = x;
                    }
                    else
                        x = this.xs;//xs è il centro della sagomatura
                    //procedura che dice quale oggetto, a quale mensola e quale delle coppie(x,M) prendere in considerazione
                    this.mensResXY = this.mensRes.res[j - 1];
                    //ora mi prendo il numero di sagomati sotto momento positivo (mensole dal centro del pilastro verso i+ e j- ),si parte da x
                    if (i == 1 || i == 3)
                        sag1 = this.GetNumSagomatiPerTaglio(i, l - x, l - x - this.Dz);
                    else sag1 = this.GetNumSagomatiPerTaglio(i, x, x-this.Dz);
                    // sag1 is the count GetNumSagomatiPerTaglio gives for this step's interval,
                    // measured from the far end for cantilevers 1 and 3. sag2 is what
                    // GetNumSagomati reports just past x (x ± eps) on the cantilever side.
                    if (i == 1 || i == 3)
                        sag2 = this.GetNumSagomati(i, x + eps);
                    else sag2 = this.GetNumSagomati(i, x - eps);
                    
                    // Only the shortfall is added: D bars for cantilevers 1 and 3, S bars for 2
                    // and 4, with direction 0 for x and 1 for y. The first step that needs nothing
                    // extra ends the loop.
                    if (sag1 > sag2)
                    {
                        switch (i)
                        {
                            case 1:
                                this.AddSagomatoD(0, sag1 - sag2, x);
                                this.nsagx += sag1 - sag2;
                                break;
                            case 2:
                                this.AddSagomatoS(0, sag1 - sag2, x);
                                this.nsagx += sag1 - sag2;
                                break;
                            case 3:
                                this.AddSagomatoD(1, sag1 - sag2, x);
                                this.nsagy += sag1 - sag2;
                                break;
                            case 4:
                                this.AddSagomatoS(1, sag1 - sag2, x);
                                this.nsagy += sag1 - sag2;
                                break;
                        }
                    }
                    else break;
                }
            }
        }
        /// <summary>
        /// Limit-state version of DimensionaArmaturaTaglio. The threshold is the concrete shear
        /// resistance TRd, built from the flexural steel that VerificaSezione stored on the last
        /// entry. Each added step also records Afsag on that step's entry.
        /// </summary>
        private void DimensionaArmaturaTaglioSL(int i)
        {
            int j, NN, sag1, sag2;
            double B;
            double x = 0;
            double l;// lunghezza del dado
            double eps = 0.001;
            double fctd, k, rol, H;
            double TRd;
            if (i == 1 || i == 2)
            {
                B = this.pilLy;
                l = this.dadoLx;
            }
            else
            {
                B = this.pilLx;
                l = this.dadoLy;
            }
            B = B * 100;
            fctd = matCls.get("fctd", 0);
            // The depth here is dadoH − Copr, and k = max(1.6 − H/100, 1), as in VerificaSezione.
            H = (dadoH - Copr);
            if (1.6 - H/100 > 1)
                k = 1.6 - H /100;
            else
                k = 1;
            this.mensRes = this.MensoleRes[i - 1];
            this.mensResXY = this.mensRes.res[this.mensRes.res.Count - 1];
            this.Tmax = Math.Abs(this.mensResXY.T);
            double Af = this.mensResXY.Af;
            double bw = B;

            if (Af/(B*H) < 0.02)
                rol = Af / (B * H);
            else
                rol = 0.02;
            // TRd = 0.25·fctd·k·(1 + 50ρ)·bw·H, with ρ capped at 0.02. Example: ρ = 0.005, k = 1.1
            // gives 0.34375·fctd·bw·H.
            TRd = 0.25*fctd * k * (1 + 50 * rol) * bw * H;
            
            // T is multiplied by 1000 so that it can be compared with TRd.
            if (this.Tmax * 1000 >= TRd)
            {
                if (this.mensRes.LunghM < this.dadoH)
                    this.Dz = this.mensRes.LunghM;
                else this.Dz = this.dadoH;
                //calcolo il numero di parti sagomati in piante:
                NN = (int)(this.mensRes.LunghM / this.Dz + 1);

                // The stepping, placement at the column face and shortfall logic match
                // DimensionaArmaturaTaglio, except that sag1 comes from GetNumSagomatiPerTaglioSL.
                for (j = 1; j <= NN; j++)
                {
                    if (j == NN)
                    {
                        this.Dz = this.mensRes.LunghM - (NN - 1) * this.Dz;
                    }
                    if (j == 1)
                    {
                        switch (i)
                        {
                            case 1:
                                x = this.dadoLx / 2 + this.pilPosX + this.pilLx / 2 + (j - 1) * this.Dz;
                                break;
                            case 2:
                                x = this.dadoLx / 2 + this.pilPosX - this.pilLx / 2 - (j - 1) * this.Dz;
                                break;
                            case 3:
                                x = this.dadoLy / 2 + this.pilPosY + this.pilLy / 2 + (j - 1) * this.Dz;
                                break;
                            case 4:
                                x = this.dadoLy / 2 + this.pilPosY - this.pilLy / 2 - (j - 1) * this.Dz;
                                break;
                        }
                        this.xs = x;
                    }
                    else
                        x = this.xs;//xs è il centro della sagomatura
                    //procedura che dice quale oggetto, a quale mensola e quale delle coppie(x,M) prendere in considerazione
                    this.mensResXY = this.mensRes.res[j - 1];
                    //ora mi prendo il numero di sagomati sotto momento positivo (mensole dal centro del pilastro verso i+ e j- ),si parte da x
                    if (i == 1 || i == 3)
                        sag1 = this.GetNumSagomatiPerTaglioSL(i, l - x, l - x - this.Dz);
                    else sag1 = this.GetNumSagomatiPerTaglioSL(i, x, x - this.Dz);
                    if (i == 1 || i == 3)
                        sag2 = this.GetNumSagomati(i, x + eps);
                    else sag2 = this.GetNumSagomati(i, x - eps);

                    if (sag1 > sag2)
                    {
                        switch (i)
                        {
                            case 1:
                                this.AddSagomatoD(0, sag1 - sag2, x);
                                this.nsagx += sag1 - sag2;
                                break;
                            case 2:
                                this.AddSagomatoS(0, sag1 - sag2, x);
                                this.nsagx += sag1 - sag2;
                                break;
                            case 3:
                                this.AddSagomatoD(1, sag1 - sag2, x);
                                this.nsagy += sag1 - sag2;
                                break;
                            case 4:
                                this.AddSagomatoS(1, sag1 - sag2, x);
                                this.nsagy += sag1 - sag2;
                                break;
                        }
                        // Afsag uses the total sag1, not just the bars added here.
                        // AssegnaAreaSagomatiMensole later overwrites it for every entry.
                        this.mensResXY.Afsag = sag1 * Math.PI * Math.Pow((Diam / 10.0), 2.0) / 4;
                    }
                    else break;
                }
            }
        }
        /// <summary>
        /// For every result entry of the four cantilevers, sets Afsag to the area of the bent bars
        /// GetNumSagomati finds at that entry's x. VerificaSezione's ultimate check switches its
        /// shear formula on this value.
        /// </summary>
        private void AssegnaAreaSagomatiMensole()
        {
            int dmens, nsag;

            for (dmens = 1; dmens <= 4; dmens++)
            {
                this.mensRes = this.MensoleRes[dmens - 1];
                for (int it = 1; it <= this.mensRes.res.Count; it++)
                {
                    this.mensResXY = this.mensRes.res[it - 1];
                    nsag = this.GetNumSagomati(dmens, this.mensResXY.x);
                    // Example: with 3 bent bars and Diam = 16, the area is 3 × π × 1.6² / 4 ≈
                    // 6.03.
                    this.mensResXY.Afsag = (nsag * Math.PI * Math.Pow((this.Diam / 10), 2)) / 4;
                }
            }
        }
        /// <summary>
        /// Builds a closed stirrup polygon in the plane of direction dir, inset by the cover
        /// Copr/100, and adds it to Ferri as one FerroBase holding nferri bars.
        /// </summary>
        private void AddStaffone(int dir, int nferri)//Aggiunge staffone
        {
            int i, j, h;
            double[] x = new double[7], z = new double[7];
            double p;
            // p is the height of the top leg when the top is flat. With a sloped top, the inclined
            // legs are built from line intersections instead.
            if (this.dadoR == 0)
                p = this.dadoH - this.Copr / 100;
            else p = dadoH - ((this.Copr / 100) / Math.Cos(45 * Math.PI / 180));
            // Flat top: 5 vertices trace a rectangle from the bottom-left corner and back, so
            // vertex 0 and vertex 4 coincide.
            if (this.dadoR == 0)
            {
                i = 5;
                if (dir == 0)
                {
                    x[0] = this.Copr / 100;
                    z[0] = this.Copr / 100;
                    j = 1;
                    x[1] = this.dadoLx - this.Copr / 100;
                    z[1] = this.Copr / 100;
                    h = 2;
                    x[2] = x[1];
                    z[2] = p;
                    x[3] = x[0];
                    z[3] = p;
                    x[4] = this.Copr / 100;
                    z[4] = this.Copr / 100;
                }
                else
                {
                    x[0] = this.Copr / 100;
                    z[0] = this.Copr / 100;
                    j = 1;
                    x[1] = this.dadoLy - this.Copr / 100;
                    z[1] = this.Copr / 100;
                    h = 2;
                    x[2] = x[1];
                    z[2] = p;
                    x[3] = x[0];
                    z[3] = p;
                    x[4] = this.Copr / 100;
                    z[4] = this.Copr / 100;
                }
            }
            else
            {
                // Sloped top: 7 vertices. Bottom-left, bottom-right, the right leg meeting the
                // right slope offset, the flat top under the column, the left slope offset meeting
                // the left leg, then back to the start.
                double lx, lz, xx1 = 0, zx1 = 0, xx2 = 0, zx2 = 0, xx3 = 0, zx3 = 0, xx4 = 0;
                double zx4 = 0;
                i = 7;
                if (dir == 0)
                {
                    x[0] = this.Copr / 100;
                    z[0] = this.Copr / 100;
                    j = 1;
                    x[1] = this.dadoLx - this.Copr / 100;
                    z[1] = this.Copr / 100;
                    h = 2;
                    // r is the right slope, from the column edge xpild at height dadoH + dadoR to
                    // the footing edge. rpar is parallel to it, through a point shifted by
                    // Copr/100 ÷ cos(beta).
                    this.r.set(this.xpild, this.dadoH + this.dadoR, this.dadoLx, this.dadoH, false);
                    double beta = Math.Atan2(this.dadoR, this.dadoLx - this.xpild);
                    lz = this.dadoH - (this.Copr / 100) / Math.Cos(beta);
                    lx = this.dadoLx - (this.Copr / 100) / Math.Cos(beta);
                    this.rpar.rettaParall(lx, lz, this.r);
                    // ro is the horizontal under the top of the column zone, one cover below dadoH
                    // + dadoR. Its intersection with rpar gives vertex 3.
                    this.ro.set(this.xpils, this.dadoH + this.dadoR - this.Copr / 100, this.xpild, this.dadoH + this.dadoR - this.Copr / 100, false);
                    this.ro.interseca(this.rpar, ref xx1, ref zx1);
                    // rv is the right leg at x = dadoLx − cover. Its intersection with the right
                    // slope offset gives vertex 2.
                    this.rv.set(this.dadoLx - this.Copr / 100, this.Copr / 100, this.dadoLx - this.Copr / 100, this.dadoH, false);
                    this.rv.interseca(this.rpar, ref xx2, ref zx2);
                    x[2] = xx2; z[2] = zx2; x[3] = xx1; z[3] = zx1;
                    // The same steps mirrored for the left slope, from the footing edge up to
                    // xpils, give vertices 4 and 5.
                    this.r.set(0, this.dadoH, this.xpils, this.dadoH + this.dadoR, false);
                    beta = Math.Atan2(this.dadoR, this.xpils);
                    lz = this.dadoH - (this.Copr / 100) / Math.Cos(beta);
                    lx = 0 + (this.Copr / 100) / Math.Cos(beta);
                    this.rpar.rettaParall(lx, lz, this.r);
                    this.ro.interseca(this.rpar, ref xx3, ref zx3);
                    this.rv.set(this.Copr / 100, this.Copr / 100, this.Copr / 100, this.dadoH, false);
                    this.rv.interseca(this.rpar, ref xx4, ref zx4);
                    x[4] = xx3; x[5] = xx4; z[4] = zx3; z[5] = zx4;
                    // Repeating the first vertex closes the polygon.
                    x[6] = this.Copr / 100;
                    z[6] = this.Copr / 100;
                }
                else
                {
                    x[0] = this.Copr / 100;
                    z[0] = this.Copr / 100;
                    j = 1;
                    x[1] = this.dadoLy - this.Copr / 100;
                    z[1] = this.Copr / 100;
                    h = 2;
                    this.r.set(this.ypild, this.dadoH + this.dadoR, this.dadoLy, this.dadoH, false);
                    double beta = Math.Atan2(this.dadoR, this.dadoLy - this.ypild);
                    lz = this.dadoH - (this.Copr / 100) / Math.Cos(beta);
                    lx = this.dadoLy - (this.Copr / 100) / Math.Cos(beta);
                    this.rpar.rettaParall(lx, lz, this.r);
                    this.ro.set(this.ypils, this.dadoH + this.dadoR - this.Copr / 100, this.ypild, this.dadoH + this.dadoR - this.Copr / 100, false);
                    this.ro.interseca(this.rpar, ref xx1, ref zx1);
                    this.rv.set(this.dadoLy - this.Copr / 100, this.Copr / 100, this.dadoLy - this.Copr / 100, this.dadoH, false);
                    this.rv.interseca(this.rpar, ref xx2, ref zx2);
                    x[2] = xx2; z[2] = zx2; x[3] = xx1; z[3] = zx1;
                    this.r.set(0, this.dadoH, this.ypils, this.dadoH + this.dadoR, false);
                    beta = Math.Atan2(this.dadoR, this.ypils);
                    lz = this.dadoH - (this.Copr / 100) / Math.Cos(beta);
                    lx = 0 + (this.Copr / 100) / Math.Cos(beta);
                    this.rpar.rettaParall(lx, lz, this.r);
                    this.ro.interseca(this.rpar, ref xx3, ref zx3);
                    this.rv.set(this.Copr / 100, this.Copr / 100, this.Copr / 100, this.dadoH, true);
                    this.rv.interseca(this.rpar, ref xx4, ref zx4);
                    x[4] = xx3; x[5] = xx4; z[4] = zx3; z[5] = zx4;
                    x[6] = this.Copr / 100;
                    z[6] = this.Copr / 100;
                }
            }
            // Only the first i vertices (5 or 7) are copied into the new bar.
            this.ferro = new FerroBase(nferri, 0, dir, this.Diam, i);
            for (int k = 1; k <= i; k++)
            {
                this.ferro.x[k - 1] = x[k - 1];
                this.ferro.z[k - 1] = z[k - 1];
            }
            this.Ferri.Add(this.ferro);
            // In every branch j is 1 and h is 2, so nv1 and nv2 always mark vertices 1 and 2.
            this.ferro.nv1 = j;// stà per vertice
            this.ferro.nv2 = h;
        }
        /// <summary>
        /// Width of cantilever m at x: the column side pilLy plus two linear widenings b1 and b2,
        /// taken from the pilx/pily corner values. Any other m returns the Base value left by a
        /// previous call. The method also moves the mensRes cursor.
        /// </summary>
        private double GetBase(int m, double x)
        {
            double b1, b2;
            this.mensRes = this.MensoleRes[m - 1];
            switch (m)
            {
                case 1:
                    b1 = (this.pily[0] / this.pilx[0]) * x;
                    b2 = ((this.dadoLy - this.pily[3]) / this.pilx[3]) * x;
                    this.Base = b1 + this.pilLy + b2;
                    break;
                case 2:
                    double Ks1 = this.dadoLy - this.pily[2];
                    b1 = Ks1 / (this.dadoLx - this.pilx[2]) * (this.dadoLx - this.pilx[2] - x);
                    double Ks2 = this.pily[1];
                    b2 = Ks2 / (this.dadoLx - this.pilx[1]) * (this.dadoLx - this.pilx[1] - x);
                    this.Base = b1 + this.pilLy + b2;
                    break;
                case 3:
                    b1 = (this.pilx[0] / this.pily[0]) * x;
                    b2 = ((this.dadoLx - this.pilx[1]) / this.pily[1]) * x;
                    this.Base = b1 + this.pilLy + b2;
                    break;
                case 4:
                    double Ks = this.dadoLx - this.pilx[2];
                    b1 = Ks / (this.dadoLy - this.pily[2]) * (this.dadoLy - this.pily[2] - x);
                    Ks2 = this.pilx[3];
                    b2 = Ks2 / (this.dadoLy - this.pily[3]) * (this.dadoLy - this.pily[3] - x);
                    this.Base = b1 + this.pilLy + b2;
                    break;
                default: break;
            }
            return this.Base;
        }
        /// <summary>
        /// Total height at abscissa x along direction dir. The sloped top rises linearly from dadoH
        /// at the footing edge to dadoH + dadoR at the column side. Example: dadoR = 0.3, xpils =
        /// 1.0, x = 0.5 gives dadoH + 0.15.
        /// </summary>
        private double GetAltezza(int dir, double x)
        {
            double a;
            if (dir == 0)
            {
                // For x at or past xpil (ypil), the right slope is used, which falls to zero at
                // dadoLx (dadoLy).
                if (x < this.xpil)
                {
                    a = this.dadoR / this.xpils * x;
                }
                else
                {
                    a = this.dadoR / (this.dadoLx - this.xpild) * (this.dadoLx - x);
                }
            }
            else
            {
                if (x < this.ypil)
                {
                    a = this.dadoR / this.ypils * x;
                }
                else
                {
                    a = this.dadoR / (this.dadoLy - this.ypild) * (this.dadoLy - x);
                }
            }
            this.H = this.dadoH + a;
            return this.H;
        }
        /// <summary>
        /// Height of cantilever m at x: dadoH plus dadoR scaled by x over the slope length (dadoLx
        /// − xpild, xpils, dadoLy − ypild or ypils). Example: dadoR = 0.3, slope length 1.2, x =
        /// 0.6 gives dadoH + 0.15. Any other m gives dadoH.
        /// </summary>
        private double GetH(int m, double x)
        {
            double Dh = 0;
            switch (m)
            {
                case 1:
                    Dh = this.dadoR / (this.dadoLx - this.xpild) * x;
                    break;
                case 2:
                    Dh = this.dadoR / (this.xpils) * x;
                    break;
                case 3:
                    Dh = this.dadoR / (this.dadoLy - this.ypild) * x;
                    break;
                case 4:
                    Dh = this.dadoR / (this.ypils) * x;
                    break;
                default: break;
            }
            this.H = this.dadoH + Dh;
            return this.H;
        }
        /// <summary>
        /// Resisting moment of a width-B section with nf bars on both faces, limited by the
        /// allowable stresses. The result is the smaller of the moments at which concrete or steel
        /// reaches its limit.
        /// </summary>
        private double GetMfr(int m, double x, int nf)
        {
            double H, As1, As2, X, B = 0;
            double Mfrr = 0;
            double sigmaf = this.pliSigmafAmm * 10;
            double sigmac = this.pliSigmacAmm * 10;
            double copr = this.Copr / 100;
            double x1, y1, y2;

            if (m == 1 || m == 2)
                B = this.pilLy;
            else if (m == 3 || m == 4)
                B = this.pilLx;

            // H is the effective depth, and a negative value only records an error. Calculation
            // continues.
            H = this.GetH(m, x) - copr;
            if (H < 0)
                this.SetError("Errore Interno");

            // Both faces get the same area. Diam/1000 makes the area consistent with B and H as
            // used here.
            As1 = nf * Math.PI * Math.Pow((this.Diam / 1000), 2) / 4;
            As2 = As1;
            // X is the neutral-axis depth from the cracked-section quadratic. With nf = 0 both
            // areas are zero, X becomes 0/0 = NaN, and NaN carries through to the result.
            X = this.coeffN * (As1 + As2) / B * (-1 + Math.Sqrt(1 + 2 * B * (As1 * H + As2 * copr) / (this.coeffN * Math.Pow((As2 + As1), 2))));
            // x1 is the cracked-section second moment: B·X³/3 plus n·As·distance² for each face.
            x1 = B * Math.Pow(X, 3) / 3 + this.coeffN * (As2 * Math.Pow((X - copr), 2)) + this.coeffN * (As1 * Math.Pow((H - X), 2));
            // y1 is the moment at which concrete reaches sigmac at distance X. y2 is the moment at
            // which steel, amplified by n, reaches sigmaf at H − X.
            y1 = sigmac * x1 / X;
            y2 = sigmaf * x1 / (this.coeffN * (H - X));
            Mfrr = Math.Min(y2, y1);
            return Mfrr;
        }
        /// <summary>
        /// Lays out the continuous bars along direction dir. It adds the top set, the minimum
        /// bottom set, then one extra bottom bar at a time until the resisting moment covers every
        /// result of both cantilevers. The final bottom count is stored in nfilx or nfily.
        /// </summary>
        private void CalcolaFilanti(int dir)
        {
            int i, j, c, d, h, k;
            double mfr, mfl, l, l1, l2, q;
            double s1;
            double n1;
            int n, nr;
            int ini = 0, fin = 0;
            int f = 0;
            double x1 = 0, x2;

            x2 = this.Copr / 100;
            if (dir == 0)
            {
                ini = 1;
                fin = 2;
                x1 = this.dadoLx;
            }
            else if (dir == 1)
            {
                ini = 3;
                fin = 4;
                x1 = this.dadoLy;
            }
            s1 = 1;
            // The top set sits at dadoH − cover on a flat footing, and at dadoH when the top is
            // sloped. The flag s1 = 1 marks this set; the bottom bars use 0.
            if (this.dadoR == 0)
                l2 = this.dadoH - x2;
            else
                l2 = this.dadoH;
            this.AddFilante(dir, this.FerriSup, x2, x1, l2, (int)s1);
            l2 = x2;
            s1 = 0;
            // The minimum bottom set runs the full length from cover to x1, at height cover.
            this.AddFilante(dir, this.NFminInf, x2, x1, l2, (int)s1);
            l2 = l1 = 0;
            h = k = 0;
            // c is the bottom count tested against the moments. d = 1 means each pass adds a
            // single bar.
            c = this.NFminInf;
            d = 1;
            n1 = x2;
            s1 = 0;
            // One pass scans both cantilevers with the current c. The loop repeats while either
            // scan stopped before its last entry (h < n or k < nr), meaning some |M| still
            // exceeded the resisting moment.
            do
            {
                this.mensRes = this.MensoleRes[ini - 1];
                l = this.mensRes.LunghM;
                n = this.mensRes.res.Count;
                for (i = 1; i <= n; i++)
                {
                    this.mensResXY = this.mensRes.res[i - 1];
                    // In the first cantilever, the first entry whose |M| exceeds GetMfr(1, …) sets
                    // that bar's end l1 = x1 − x.
                    mfl = this.GetMfr(1, this.mensResXY.x, c);
                    if (Math.Abs(this.mensResXY.M) > mfl)
                    {
                        l1 = x1 - this.mensResXY.x;
                        h = i;
                        f = 1;
                        break;
                    }

                    else
                    {
                        // If no entry exceeds, h ends at n and l1 = x1 − LunghM. That end is used
                        // only if the other side adds a bar.
                        l1 = x1 - l;
                        h = n;
                    }
                }
                // In the opposite cantilever, the first exceeding entry sets the start l2 = x,
                // measured from the origin. Otherwise k = nr and l2 = LunghM.
                this.mensRes = this.MensoleRes[fin - 1];                
                q = this.mensRes.LunghM;
                nr = this.mensRes.res.Count;
                for (j = 1; j <= nr; j++)
                {
                    this.mensResXY = this.mensRes.res[j - 1];
                    mfr = this.GetMfr(2, this.mensResXY.x, c);
                    if (Math.Abs(this.mensResXY.M) > mfr)
                    {
                        l2 = this.mensResXY.x;
                        f = 1;
                        k = j;
                        break;
                    }
                    else
                    {
                        l2 = q;
                        k = nr;
                    }
                }
                // One bar is added from l2 to l1 at the bottom level, and c grows by one. Example:
                // with n = 5 and an exceedance first at entry 3, h = 3, so the next pass retries
                // with c + 1.
                if (f == 1)
                {
                    this.AddFilante(dir, d, l2, l1, n1, (int)s1);
                    c += 1;
                    f = 0;
                }
            } while (h < n || k < nr);
            // c now equals NFminInf plus the extra bottom bars added along this direction.
            if (dir == 0)
                this.nfilx = c;
            else
                this.nfily = c;
        }
    }
}
