/*
 * Runs checks on a rectangular footing modelled as four cantilevers, numbered 1 and 2 along x and
 * 3 and 4 along y, and builds the polylines of its bars. VerificaSezione checks one cantilever
 * section for bending and shear. CalcolaTaglio and the DimensionaArmaturaTaglio methods add bent
 * bars where shear exceeds the resistance and keep running totals in nsagx and nsagy. AssegnaFerri
 * then lays out the bars, reading those totals and the nfilx/nfily counts that CalcolaFilanti
 * writes, so the shear sizing has to run first. The methods pass data through shared fields
 * (mensRes, mensResXY, Dz, xs, H, Base, ferro and the helper lines r, rpar, ro, rv), so calling
 * them in a different order changes the results.
 */
using System;

namespace selbeZa
{
    public partial class Plinto
    {
        /// <summary>
        /// Checks cantilever i and writes into mensResXY, which the caller must point at the right
        /// result beforehand. The bar count comes from the argument x, but the section height comes
        /// from mensResXY.x. VerificheMetodo 0 computes stresses only. VerificheMetodo 1 with
        /// condizioneSL 0 computes Mu, K and the shear resistance Tu and sets Verifica.
        /// VerificheMetodo 1 with condizioneSL above 0 computes stresses and the crack width wk and
        /// sets VerFess.
        /// </summary>
        private void VerificaSezione(int i, double x)
        {
            sezStructCA rett;
            double B = 0;
            double H;
            double Af = 0;
            //Se i<=2 mensola in y geometria rettangolare B=larghezza pilastro
            //se i>=3 mensola in x geometria rettangolare B=profondità
            if (i == 1 || i == 2)
            {
                // Cantilevers 1 and 2 take the column side pilLy as width and 3 and 4 take pilLx;
                // for any other i, B and Af stay 0.
                B = pilLy;
                int numFerri = GetNumFerriFlessione(i, x);
                // Area of numFerri bars with the diameter scaled by 1/10, e.g. 5 bars with Diam 16
                // give 5·1.6²·π/4 ≈ 10.05.
                Af = numFerri * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            }
            else if (i == 3 || i == 4)
            {
                B = pilLx;
                int numFerri = GetNumFerriFlessione(i, x);
                Af = numFerri * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            }
            mensResXY.Af = Af;
            // The top bars use the same diameter and the count FerriSup, independent of x.
            double AfSup = FerriSup * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            H = GetH(i, mensResXY.x);
            // With M ≥ 0 the top bars are compressed and the Af bars are in tension; with negative
            // M the Af area is set on both faces.
            if (mensResXY.M >= 0)
            {
                // B and H are scaled by 100, the same scale later stored in mensResXY.B and H.
                rett = new sezRettCA("?", B * 100, H * 100);
                rett.setAfCompressa(AfSup);
                rett.setAfTesa(Af);
            }
            else
            {
                rett = new sezRettCA("?", B * 100, H * 100);
                rett.setAfCompressa(Af);
                rett.setAfTesa(Af);
            }
            mensResXY.B = B * 100;
            mensResXY.H = H * 100;

            // Afc records whichever area was set as compressed above.
            if (mensResXY.M >= 0) mensResXY.Afc = AfSup;
            else mensResXY.Afc = Af;
            // coeff_n is set through the type name, so it is shared by every sezStructCA section
            // and must be set before the section methods below run.
            sezStructCA.coeff_n = coeffN;
            double xc;
            if (VerificheMetodo == 0)
            {
                xc = rett.GetFlsRXc();
                mensResXY.sigmaf = rett.GetFlsRSigmaFt(mensResXY.M * 100000);
                mensResXY.sigmafc = rett.GetFlsRSigmaFc(mensResXY.M * 100000);
                mensResXY.sigmac = rett.GetFlsRSigmaC(mensResXY.M * 100000);
                // Shear stress on 0.85 of the effective section, e.g. T=100, B=0.4, H=0.6, Copr=4
                // gives 100000/(0.85·40·56) ≈ 52.5.
                mensResXY.tau = (mensResXY.T * 1000) / (0.85 * B * 100 * (H * 100 - Copr));
            }
            else if (VerificheMetodo == 1 && condizioneSL == 0)
            {
                // Without tensile bars the section solve is skipped and Mu and K are set to 0, so
                // the later K < Klim test decides Verifica on its own.
                if (Af > 0)
                {
                    // SLU is given the moment with the same 100000 scaling used for the stresses,
                    // and the results are read from the first entry of Mu and Ks.
                    rett.SLU(0, 0, mensResXY.M * 100000);
                    xc = rett.GetFlsRXc();
                    mensResXY.Mu = rett.Mu[0];
                    mensResXY.K = Math.Abs(rett.Ks[0]);
                }
                else
                {
                    mensResXY.Mu = 0;
                    mensResXY.K = 0;
                }
                //--->Calcolo Tu mensola
                double fctd = Convert.ToDouble(matCls.get("fctd", 0));
                double l = 1;
                // The effective depth here comes from the section's own height and the shared
                // copriferro, not from H and Copr.
                double d = rett.GetHTot() - sezStructCA.copriferro;
                double bw = B * 100;
                double nu = 1;
                // With no bent-bar area the concrete-only formula is used; otherwise the
                // compressed-strut check and the 0.6·fctd·bw·d resistance apply.
                if (mensResXY.Afsag == 0)
                {
                    // Size factor l = max(1, 1.6 − d/100), e.g. d=56 gives 1.04, while d ≥ 60
                    // gives 1.
                    if (1.6 - d / 100 > 1) l = 1.6 - d / 100;
                    else l = 1;
                    double Aft = rett.Aft;
                    double ro1;
                    // Tensile reinforcement ratio capped at 0.02, e.g. Aft=10.05, bw=40, d=56
                    // gives 10.05/2240 ≈ 0.0045 and a factor 1+50·0.0045 ≈ 1.22.
                    if (Aft / (bw * d) < 0.02) ro1 = Aft / (bw * d);
                    else ro1 = 0.02;
                    mensResXY.Tu = 0.25 * fctd * l * (1 + 50 * ro1) * bw * d * nu;
                }
                else
                {
                    //Verifica compressione obliqua
                    double Tcmax = 0.3 * fctd * bw * d;
                    // SetError only records the message; Tu is still computed and the check goes
                    // on.
                    if ((mensResXY.T * 1000) > Tcmax) SetError("Tmax>0.30*fctd*b*d");
                    mensResXY.Tu = 0.6 * fctd * bw * d * nu;
                    double fyd = matFeB.get("fyd", 0);
                }

                // The section fails if K is below Klim or the absolute shear exceeds Tu; otherwise
                // Verifica is 1.
                if (mensResXY.K < Klim || Math.Abs(mensResXY.T) > mensResXY.Tu) mensResXY.Verifica = 0;
                else mensResXY.Verifica = 1;

            }
            else if (VerificheMetodo == 1 && condizioneSL > 0)
            {
                // Bar areas of 0.0001 or less count as no reinforcement: every stress and wk is
                // set to 0 and the crack check passes.
                if (Af > 0.0001)
                {
                    xc = rett.GetFlsRXc();
                    // The section inertia at the neutral axis xc is passed with the tensile-steel
                    // stress to AperturaFessure.
                    double Jy = rett.GetJy(xc);
                    mensResXY.sigmaf = rett.GetFlsRSigmaFt(mensResXY.M * 100000);
                    mensResXY.sigmafc = rett.GetFlsRSigmaFc(mensResXY.M * 100000);
                    mensResXY.sigmac = rett.GetFlsRSigmaC(mensResXY.M * 100000);
                    mensResXY.tau = (mensResXY.T * 1000) / (0.85 * B * 100 * (H * 100 - Copr));
                    mensResXY.wk = AperturaFessure(B, H, Af, AfSup, xc, Jy, mensResXY.sigmaf);
                    // The crack check passes when wk does not exceed wlim.
                    if (mensResXY.wk <= wlim) mensResXY.VerFess = 1; else mensResXY.VerFess = 0;
                }
                else
                {
                    xc = 0;
                    mensResXY.sigmaf = 0;
                    mensResXY.sigmafc = 0;
                    mensResXY.sigmac = 0;
                    mensResXY.wk = 0;
                    mensResXY.VerFess = 1;
                }
            }
        }

        /// <summary>
        /// Builds the bar layout. For TipoPlinto 0 it uses straight bars sized by CalcolaFilanti
        /// (tipoArm 4) or closed bars (tipoArm 3), and then the round-bar counts per direction.
        /// Other TipoPlinto values use the Pali routines with NFerriBielle bars, or the radial
        /// layout. nsagx and nsagy must already be set by CalcolaTaglio.
        /// </summary>
        private void AssegnaFerri()
        {
            addLog(" AssegnaFerri()");
            //Assegna i ferri sul plinto
            if (TipoPlinto == 0)
            {
                if (tipoArm == 4)
                {
                    // CalcolaFilanti sets nfilx and nfily, which the plan layout call below reads,
                    // so both directions must run first.
                    CalcolaFilanti(0);
                    CalcolaFilanti(1);
                    AssegnaFerriPianta(tipoArm, nfilx, nfily, nsagx, nsagy);
                    CorreggiCoordinateFerriPianta(0);
                    CorreggiCoordinateFerriPianta(1);
                    PosizionaFerriPianta(0);
                    PosizionaFerriPianta(1);
                }
                else if (tipoArm == 3)
                {
                    AddStaffone(0, nfx);
                    AddStaffone(1, nfy);
                    AssegnaFerriPianta(tipoArm, nfx, nfy, nsagx, nsagy);
                    CorreggiCoordinateFerriPianta(0);
                    CorreggiCoordinateFerriPianta(1);
                }
                // For TipoPlinto 0 the round bars are assigned even when tipoArm is neither 3 nor
                // 4. Direction 0 takes the y counts and direction 1 the x counts.
                AssegnaTondini(0, 1, FerriSup);
                AssegnaTondini(0, 0, nfy + nsagy);
                AssegnaTondini(1, 1, FerriSup);
                AssegnaTondini(1, 0, nfx + nsagx);
            }
            else
            {
                if (tipoArm == 2 || tipoArm == 1)
                {
                    AssegnaFerriPiantaPali(NFerriBielle, NFerriBielle, nsagx, nsagy);
                    CorreggiCoordinateFerriPiantaPali(0);
                    CorreggiCoordinateFerriPiantaPali(1);
                    AssegnaTondiniPlintoPali(0, 1, FerriSup);
                    AssegnaTondiniPlintoPali(0, 0, NFerriBielle);
                    AssegnaTondiniPlintoPali(1, 1, FerriSup);
                    AssegnaTondiniPlintoPali(1, 0, NFerriBielle);
                    AssegnaFilantiPlintoPali(0);
                    AssegnaFilantiPlintoPali(1);
                }
                else
                {
                    AssegnaArmaturaRadialePianta();
                }
            }
        }
        /// <summary>
        /// Sizes the bent bars for shear, one direction at a time. Each direction resets its
        /// counter, compares |T| at the last stored result of its two opposite cantilevers, and
        /// sizes the larger one first. Each sizing call subtracts the bent bars GetNumSagomati
        /// already reports at a position, so this order changes what the second cantilever adds.
        /// </summary>
        private void CalcolaTaglio()
        {
            addLog(" CalcolaTaglio()");
            //Calcolo Ferri per Taglio
            nsagx = 0;
            mensRes = MensoleRes[0];
            mensResXY = mensRes.res[mensRes.res.Count - 1];
            double T1 = Math.Abs(mensResXY.T);
            mensRes = MensoleRes[1];
            mensResXY = mensRes.res[mensRes.res.Count - 1];
            double T2 = Math.Abs(mensResXY.T);
            if (T1 >= T2)
            {
                if (VerificheMetodo == 0)
                {
                    // VerificheMetodo 0 uses the allowable-stress resistance, 1 uses the concrete
                    // formula; with any other value no bent bars are added.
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
            nsagy = 0;
            mensRes = MensoleRes[2];
            mensResXY = mensRes.res[mensRes.res.Count - 1];
            T1 = Math.Abs(mensResXY.T);
            mensRes = MensoleRes[3];
            mensResXY = mensRes.res[mensRes.res.Count - 1];
            T2 = Math.Abs(mensResXY.T);
            if (T1 >= T2)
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
            // Afsag is recomputed here at every result point, replacing the values
            // DimensionaArmaturaTaglioSL writes.
            AssegnaAreaSagomatiMensole();
        }
        /// <summary>
        /// Adds bent bars to cantilever i, interval by interval, starting at the column face, until
        /// an interval needs no more than are already there. It writes the shared fields To, Tmax,
        /// Dz, xs, mensRes and mensResXY.
        /// </summary>
        private void DimensionaArmaturaTaglio(int i)
        {
            double d;
            double Ld = 0;
            double L;
            double dx = 0.001;
            if (i == 1 || i == 2)
            {
                d = pilLy;
                L = dadoLx;
            }
            else
            {
                d = pilLx;
                L = dadoLy;
            }
            // Allowable shear of the concrete, e.g. d=0.4, dadoH=0.6, Copr=4, pliTauc0=60 gives
            // 0.9·40·56·60/1000 ≈ 121.
            To = 0.9 * d * 100 * (dadoH * 100 - Copr) * (pliTauc0) / 1000;//Resistenza tagliante KN
            mensRes = MensoleRes[i - 1];
            mensResXY = mensRes.res[mensRes.res.Count - 1];
            Tmax = Math.Abs(mensResXY.T);
            // No bent bars are added when the largest shear magnitude stays below To.
            if (Tmax < To) return;
            // The step is the footing depth, or the whole cantilever if that is shorter.
            if (mensRes.LunghM < dadoH) Dz = mensRes.LunghM;
            else Dz = dadoH;
            // Interval count is 1 + floor(LunghM/Dz), e.g. LunghM=1.5, Dz=0.6 gives 3 intervals
            // with a last step of 1.5 − 1.2 = 0.3. If LunghM is an exact multiple of Dz, the last
            // step is 0.
            int nintervalli = (int)(1 + (mensRes.LunghM / Dz));
            for (int k = 1; k <= nintervalli; k++)
            {
                if (k == nintervalli) Dz = mensRes.LunghM - (nintervalli - 1) * Dz;
                // On the first pass Ld is the column face seen from the footing edge. Later passes
                // read Ld back from the field xs, which this method sets only here.
                if (k == 1)
                {
                    switch (i)
                    {
                        case 1:
                            // E.g. dadoLx=2, pilPosX=0, pilLx=0.4 gives 1.2 for cantilever 1 and
                            // 0.8 for cantilever 2. The (k−1)·Dz term is 0 because this runs only
                            // when k is 1.
                            Ld = dadoLx / 2 + pilPosX + pilLx / 2 + (k - 1) * Dz;
                            break;
                        case 2:
                            Ld = dadoLx / 2 + pilPosX - pilLx / 2 - (k - 1) * Dz;
                            break;
                        case 3:
                            Ld = dadoLy / 2 + pilPosY + pilLy / 2 + (k - 1) * Dz;
                            break;
                        case 4:
                            Ld = dadoLy / 2 + pilPosY - pilLy / 2 - (k - 1) * Dz;
                            break;
                    }
                    xs = Ld;
                }
                else Ld = xs;
                // Interval k is paired with the k-th stored result of the cantilever.
                mensResXY = mensRes.res[k - 1];
                int nsagmax;
                // Cantilevers 1 and 3 run toward the far edge, so their positions are turned into
                // distances L − Ld. Cantilevers 2 and 4 use Ld directly, and the interval ends Dz
                // further out.
                if (i == 1 || i == 3) nsagmax = GetNumSagomatiPerTaglio(i, L - Ld, L - Ld - Dz);
                else nsagmax = GetNumSagomatiPerTaglio(i, Ld, Ld - Dz);
                int numsag;
                // The 0.001 offset probes just on the cantilever side of Ld, so bars at Ld itself
                // are counted consistently.
                if (i == 1 || i == 3) numsag = GetNumSagomati(i, Ld + dx);
                else numsag = GetNumSagomati(i, Ld - dx);
                // Only the shortfall is added: D bars for cantilevers 1 and 3, S bars for 2 and 4,
                // in direction 0 for 1 and 2 and in direction 1 for 3 and 4. The first interval
                // without a shortfall ends the loop.
                if (nsagmax > numsag)
                    switch (i)
                    {
                        case 1:
                            AddSagomatoD(0, nsagmax - numsag, Ld);
                            nsagx += nsagmax - numsag;
                            break;
                        case 2:
                            AddSagomatoS(0, nsagmax - numsag, Ld);
                            nsagx += nsagmax - numsag;
                            break;
                        case 3:
                            AddSagomatoD(1, nsagmax - numsag, Ld);
                            nsagy += nsagmax - numsag;
                            break;
                        case 4:
                            AddSagomatoS(1, nsagmax - numsag, Ld);
                            nsagy += nsagmax - numsag;
                            break;
                    }
                else
                    break;
            }
        }
        /// <summary>
        /// Same interval walk as DimensionaArmaturaTaglio, but the threshold is the concrete
        /// formula built from the stored flexural area Af. It also writes the bent-bar area of each
        /// interval into mensResXY.Afsag.
        /// </summary>
        private void DimensionaArmaturaTaglioSL(int i)
        {
            double d;
            double Ld = 0;
            double L;
            double dx = 0.001;
            if (i == 1 || i == 2)
            {
                d = pilLy;
                L = dadoLx;
            }
            else
            {
                d = pilLx;
                L = dadoLy;
            }
            // From here d holds the column width in centimetres and bw the effective depth; their
            // product enters Tu1, and the size factor k uses bw.
            d *= 100;
            double fctd = matCls.get("fctd", 0);
            double k = 1;
            double bw = dadoH * 100 - Copr;
            double xi = 1;
            // k = max(1, 1.6 − bw/100), e.g. bw=56 gives 1.04.
            if (1.6 - bw / 100 > 1) k = 1.6 - bw / 100;
            else k = 1;
            mensRes = MensoleRes[i - 1];
            mensResXY = mensRes.res[mensRes.res.Count - 1];
            Tmax = Math.Abs(mensResXY.T);
            // The reinforcement ratio uses Af from the last stored result, capped at 0.02.
            double Af = mensResXY.Af;
            double ro1;
            if (Af / (d * bw) < 0.02) ro1 = Af / (d * bw);
            else ro1 = 0.02;
            double Tu1 = 0.25 * fctd * k * (1 + 50 * ro1) * d * bw * xi;//KN
            // The shear magnitude is scaled by 1000 before it is compared with Tu1.
            if (Tmax * 1000 < Tu1) return;
            if (mensRes.LunghM < dadoH) Dz = mensRes.LunghM;
            else Dz = dadoH;
            int nintervalli = (int)(1 + (mensRes.LunghM / Dz));
            for (int j = 1; j <= nintervalli; j++)
            {
                if (j == nintervalli) Dz = mensRes.LunghM - (nintervalli - 1) * Dz;
                if (j == 1)
                {
                    switch (i)
                    {
                        case 1:
                            Ld = dadoLx / 2 + pilPosX + pilLx / 2 + (j - 1) * Dz;
                            break;
                        case 2:
                            Ld = dadoLx / 2 + pilPosX - pilLx / 2 - (j - 1) * Dz;
                            break;
                        case 3:
                            Ld = dadoLy / 2 + pilPosY + pilLy / 2 + (j - 1) * Dz;
                            break;
                        case 4:
                            Ld = dadoLy / 2 + pilPosY - pilLy / 2 - (j - 1) * Dz;
                            break;
                    }
                    xs = Ld;
                }
                else Ld = xs;
                mensResXY = mensRes.res[j - 1];
                int nsagmax;
                if (i == 1 || i == 3) nsagmax = GetNumSagomatiPerTaglioSL(i, L - Ld, L - Ld - Dz);
                else nsagmax = GetNumSagomatiPerTaglioSL(i, Ld, Ld - Dz);
                int numsag;
                if (i == 1 || i == 3) numsag = GetNumSagomati(i, Ld + dx);
                else numsag = GetNumSagomati(i, Ld - dx);
                if (nsagmax > numsag)
                    switch (i)
                    {
                        case 1:
                            AddSagomatoD(0, nsagmax - numsag, Ld);
                            nsagx += nsagmax - numsag;
                            break;
                        case 2:
                            AddSagomatoS(0, nsagmax - numsag, Ld);
                            nsagx += nsagmax - numsag;
                            break;
                        case 3:
                            AddSagomatoD(1, nsagmax - numsag, Ld);
                            nsagy += nsagmax - numsag;
                            break;
                        case 4:
                            AddSagomatoS(1, nsagmax - numsag, Ld);
                            nsagy += nsagmax - numsag;
                            break;
                    }
                else
                    break;
                // Reached only after a shortfall, because otherwise the loop has already broken;
                // Afsag here is the area of nsagmax bars.
                if (nsagmax > numsag) mensResXY.Afsag = nsagmax * Math.Pow(Diam / 10, 2) * Math.PI / 4;
                else mensResXY.Afsag = numsag * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            }
        }
        /// <summary>
        /// Sets the bent-bar area at every result point of the four cantilevers from the count at
        /// its x, e.g. 3 bars with Diam 20 give 3·π·2²/4 ≈ 9.42.
        /// </summary>
        private void AssegnaAreaSagomatiMensole()
        {
            for (int m = 1; m <= 4; m++)
            {
                mensRes = MensoleRes[m - 1];
                for (int k = 1; k <= mensRes.res.Count; k++)
                {
                    mensResXY = mensRes.res[k - 1];
                    int nsag = GetNumSagomati(m, mensResXY.x);
                    mensResXY.Afsag = nsag * Math.PI * Math.Pow(Diam / 10, 2) / 4;
                }
            }
        }
        /// <summary>
        /// Adds one closed bar of nferri pieces in plane dir, inset by the cover Don. A flat top
        /// gives a 5-vertex rectangle back to its start. A raised top (dadoR ≠ 0) gives 7 vertices
        /// along the bottom, the right side, the right slope, the flat crown, the left slope, the
        /// left side and the start point.
        /// </summary>
        private void AddStaffone(int dir, int nferri)
        {
            int nVert;
            double[] x = new double[7], z = new double[7];
            double Don = (Copr) / 100;
            double prof;
            if (dadoR == 0) prof = dadoH - Don;
            else
            {
                // On a raised top the cover is divided by cos 45°.
                prof = dadoH - (Don) / Math.Cos(45 * Math.PI / 180);
            }
            if (dadoR == 0)
            {
                nVert = 5;
                if (dir == 0)
                {
                    x[0] = (Don);
                    z[0] = (Don);
                    x[1] = (dadoLx - Don);
                    z[1] = (Don);
                    x[2] = x[1];
                    z[2] = prof;
                    x[3] = x[0];
                    z[3] = prof;
                    x[4] = Don;
                    z[4] = Don; 
                }
                else
                {
                    x[0] = (Don);
                    z[0] = (Don);
                    x[1] = (dadoLy - Don);
                    z[1] = (Don);
                    x[2] = x[1];
                    z[2] = prof;
                    x[3] = x[0];
                    z[3] = prof;
                    x[4] = Don;
                    z[4] = Don;
                }
            }
            else
            {
                double x1 = 0, z1 = 0, x2 = 0, z2 = 0, x3 = 0, z3 = 0, x4 = 0, z4 = 0;
                nVert = 7;
                if (dir == 0)
                {
                    x[0] = (Don);
                    z[0] = (Don);
                    x[1] = (dadoLx - Don);
                    z[1] = (Don);
                    // r is the right sloped face, running from the right column edge at the crown
                    // height down to the footing edge at dadoH.
                    r.set(xpild, dadoH + dadoR, dadoLx, dadoH, false);
                    double alphar = Math.Atan2(dadoR, dadoLx - xpild);
                    // Shifting by Don/cos(alphar) moves a line inclined at alphar so that it lies
                    // a perpendicular distance Don from it, e.g. Don=0.04 at 45° gives ≈ 0.057.
                    double n = dadoH - (Don) / Math.Cos(alphar);
                    double m = dadoLx - (Don) / Math.Cos(alphar);
                    rpar.rettaParall(m, n, r);
                    ro.set(xpils, dadoH + dadoR - Don, xpild, dadoH + dadoR - (Don), false);
                    // The crown line ro, lowered by the cover, meets the offset slope at the upper
                    // right corner.
                    ro.interseca(rpar, ref x3, ref z3);
                    rv.set(dadoLx - (Don), Don, dadoLx - (Don), dadoH, false);
                    // The right vertical at the cover meets the offset slope at the lower right
                    // corner.
                    rv.interseca(rpar, ref x1, ref z1);
                    x[2] = x1;
                    z[2] = z1;
                    x[3] = x3;
                    z[3] = z3;
                    // The left slope is handled the same way, rising from the left edge at dadoH
                    // to the left column edge.
                    r.set(0, dadoH, xpils, dadoH + dadoR, false);
                    alphar = Math.Atan2(dadoR, xpils);
                    double l = dadoH - (Don) / Math.Cos(alphar);
                    double k = 0 + (Don) / Math.Cos(alphar);
                    rpar.rettaParall(k, l, r);
                    ro.interseca(rpar, ref x4, ref z4);
                    rv.set(Don, (Don), (Don), dadoH, false);
                    rv.interseca(rpar, ref x2, ref z2);
                    x[4] = x4;
                    z[4] = z4;
                    x[5] = x2;
                    z[5] = z2;
                    x[6] = (Don);
                    z[6] = (Don);
                }
                else
                {
                    x[0] = (Don);
                    z[0] = (Don);
                    x[1] = (dadoLy - Don);
                    z[1] = (Don);
                    r.set(ypild, dadoH + dadoR, dadoLy, dadoH, false);
                    double alphar = Math.Atan2(dadoR, dadoLy - ypild);
                    double n = dadoH - (Don) / Math.Cos(alphar);
                    double m = dadoLy - (Don) / Math.Cos(alphar);
                    rpar.rettaParall(m, n, r);
                    ro.set(ypils, dadoH + dadoR - Don, ypild, dadoH + dadoR - (Don), false);
                    ro.interseca(rpar, ref x3, ref z3);
                    rv.set(dadoLy - (Don), Don, dadoLy - (Don), dadoH, false);
                    rv.interseca(rpar, ref x1, ref z1);
                    x[2] = x1;
                    z[2] = z1;
                    x[3] = x3;
                    z[3] = z3;
                    r.set(0, dadoH, ypils, dadoH + dadoR, false);
                    alphar = Math.Atan2(dadoR, ypils);
                    double l = dadoH - (Don) / Math.Cos(alphar);
                    double k = 0 + (Don) / Math.Cos(alphar);
                    rpar.rettaParall(k, l, r);
                    ro.interseca(rpar, ref x4, ref z4);
                    rv.set(Don, (Don), (Don), dadoH, true);
                    rv.interseca(rpar, ref x2, ref z2);
                    x[4] = x4;
                    z[4] = z4;
                    x[5] = x2;
                    z[5] = z2;
                    x[6] = (Don);
                    z[6] = (Don);
                }
            }
            // The polygon is copied vertex by vertex; nv1 and nv2 are set to vertices 1 and 2, the
            // bottom run, after the bar is added to Ferri.
            ferro = new FerroBase(nferri, 0, dir, Diam, nVert);
            for (int k = 1; k <= nVert; k++)
            {
                ferro.x[k - 1] = x[k - 1];
                ferro.z[k - 1] = z[k - 1];
            }
            Ferri.Add(ferro);
            ferro.nv1 = 1;
            ferro.nv2 = 2;
        }
        /// <summary>
        /// Width of cantilever m at x: a base width plus two terms that grow linearly with x, taken
        /// from the corner tables pilx and pily. E.g. for m=1, pily[0]=0.5, pilx[0]=1 and x=0.4,
        /// the first term is 0.2. The result is also stored in the field Base.
        /// </summary>
        private double GetBase(int m, double x)
        {
            double c1, c2, c3, posx2 = 0;
            mensRes = MensoleRes[m - 1];
            switch (m)
            {
                case 1:
                    c1 = pily[0];
                    c2 = c1 / pilx[0] * x;
                    c3 = dadoLy - pily[3];
                    posx2 = c3 / pilx[3] * x;
                    Base = c2 + pilLy + posx2;
                    break;
                case 2:
                    c1 = dadoLy - pily[2];
                    c2 = c1 / (dadoLx - pilx[2]) * (dadoLx - pilx[2] - x);
                    c3 = pily[1];
                    posx2 = c3 / (dadoLx - pilx[1]) * (dadoLx - pilx[1] - x);
                    Base = c2 + pilLy + posx2;
                    break;
                case 3:
                    c1 = pilx[0];
                    c2 = c1 / pily[0] * x;
                    c3 = dadoLx - pilx[1];
                    posx2 = c3 / pily[1] * x;
                    Base = c2 + pilLy + posx2;
                    break;
                case 4:
                    c1 = dadoLx - pilx[2];
                    c2 = c1 / (dadoLy - pily[2]) * (dadoLy - pily[2] - x);
                    c3 = pilx[3];
                    posx2 = c3 / (dadoLy - pily[3]) * (dadoLy - pily[3] - x);
                    Base = c2 + pilLy + posx2;
                    break;
            }
            return Base;
        }
        /// <summary>
        /// Footing height at x along dir. The rise c goes from 0 at the left edge to dadoR at
        /// xpils, and from dadoR at xpild down to 0 at the right edge. E.g. dadoR=0.3, xpils=0.8,
        /// x=0.4 gives c=0.15. The result is also stored in the field H.
        /// </summary>
        private double GetAltezza(int dir, double x)
        {
            double c;
            if (dir == 0)
            {
                if (x < xpil) c = dadoR / xpils * x;
                else c = dadoR / (dadoLx - xpild) * (dadoLx - x);
            }
            else
            {
                if (x < ypil) c = dadoR / ypils * x;
                else c = dadoR / (dadoLy - ypild) * (dadoLy - x);
            }
            H = dadoH + c;
            return H;

        }
        /// <summary>
        /// Height of cantilever m at distance x from its outer edge: dadoH plus dadoR scaled by x
        /// over the horizontal length of that slope. E.g. dadoR=0.3, slope length 0.8 and x=0.4
        /// give dadoH+0.15. The result is written to the field H.
        /// </summary>
        private double GetH(int m, double x)
        {
            double h1 = 0;
            MensolaRes mensola = MensoleRes[m - 1];
            switch (m)
            {
                case 1:
                    h1 = dadoR / (dadoLx - xpild) * x;
                    break;
                case 2:
                    h1 = dadoR / xpils * x;
                    break;
                case 3:
                    h1 = dadoR / (dadoLy - ypild) * x;
                    break;
                case 4:
                    h1 = dadoR / ypils * x;
                    break;
            }
            H = dadoH + h1;
            return H;
        }
        /// <summary>
        /// Resisting moment of the cracked elastic section with nf bars on each face. The neutral
        /// axis Xc is the positive root of b·x²/2 + n(Af1+Af2)·x − n(Af1·d + Af2·c) = 0. Wteta is
        /// the section inertia about that axis. The result is the smaller of the moments that bring
        /// concrete or steel to its allowable stress.
        /// </summary>
        private double GetMfr(int m, double x, int nf)
        {
            double Mfrb, Wteta, FyWd, FcWd, coper;
            double b = 0;
            FcWd = pliSigmacAmm * 10;//N/mm^2
            FyWd = pliSigmafAmm * 10;//N/mm^2
            coper = Copr / 100;
            if (m == 1 || m == 2) b = pilLy;
            else if (m == 3 || m == 4) b = pilLx;
            //Calcolo altezza utile
            double h = GetH(m, x);
            double d = h - coper;
            // SetError only records the message; the moment is still computed with a negative
            // depth.
            if (d < 0) SetError("Errore Interno");
            double Af1 = nf * Math.PI * Math.Pow(Diam / 1000, 2) / 4;
            double Af2 = Af1;
            //Altezza asse neutro
            double Xc = coeffN * (Af1 + Af2) / b * (-1 + Math.Sqrt(1 + 2 * b * (Af1 * d + Af2 * coper) / (coeffN * Math.Pow(Af2 + Af1, 2))));
            //Momento d'inerzia della sezione reagente
            Wteta = b * Math.Pow(Xc, 3) / 3 + coeffN * (Af2 * Math.Pow(Xc - coper, 2)) + coeffN * (Af1 * Math.Pow(d - Xc, 2));
            //Momento resistente lato calcestruzzo
            double Mfrd = FcWd * Wteta / Xc;
            //Momento resistente lato armatura
            Mfrb = FyWd * Wteta / (coeffN * (d - Xc));
            double Mf = Math.Min(Mfrb, Mfrd);
            return Mf;
        }
        /// <summary>
        /// Sizes the straight bars in direction dir. It adds the top bars and NFminInf bottom bars
        /// over the full length. Then, with numFilanti bars, it scans both cantilevers from their
        /// first result until |M| exceeds the resisting moment, adds one extra bottom bar between
        /// the two positions found, and repeats. The loop ends when both scans reach their last
        /// result without exceeding, and the final count goes to nfilx or nfily.
        /// </summary>
        private void CalcolaFilanti(int dir)
        {
            int i, j;
            int m1 = 0, m2 = 0, numFilanti, numf;
            int k1, k2, n1 = 0, n2;
            double Mfi, Mfd, posf, posx1 = 0, posxs, posxd, posf2, dcopr;
            double quota;
            int pos;
            bool imp = false;
            dcopr = Copr / 100;
            if (dir == 0)
            {
                m1 = 1;
                m2 = 2;
                posx1 = dadoLx;
            }
            else if (dir == 1)
            {
                m1 = 3;
                m2 = 4;
                posx1 = dadoLy;
            }
            pos = 1;
            // On a raised top the quota passed here is ignored, since AddFilante builds the sloped
            // top bar from its own geometry.
            if (dadoR == 0) quota = dadoH - dcopr;
            else quota = dadoH;
            AddFilante(dir, FerriSup, dcopr, posx1, quota, pos);
            quota = dcopr;
            pos = 0;
            AddFilante(dir, NFminInf, dcopr, posx1, quota, pos);
            posxs = posxd = 0;
            k1 = k2 = 0;
            numFilanti = NFminInf;
            numf = 1;
            quota = dcopr;
            pos = 0;
            do
            {
                mensRes = MensoleRes[m1 - 1];
                posf = mensRes.LunghM;
                n1 = mensRes.res.Count;
                for (i = 1; i <= n1; i++)
                {
                    mensResXY = mensRes.res[i - 1];
                    Mfd = GetMfr(m1, mensResXY.x, numFilanti);
                    if (Math.Abs(mensResXY.M) > Mfd)
                    {
                        // Cantilever m1 positions are measured from the far edge, so posx1 − x
                        // turns them into a coordinate along the bar.
                        posxd = posx1 - mensResXY.x;
                        k1 = i;
                        imp = true;
                        break;
                    }
                    // If no point exceeds, the bar end stays at the cantilever end and k1 reaches
                    // n1, which lets the loop stop.
                    posxd = posx1 - posf;
                    k1 = n1;
                }
                mensRes = MensoleRes[m2 - 1];
                posf2 = mensRes.LunghM;
                n2 = mensRes.res.Count;
                for (j = 1; j <= n2; j++)
                {
                    mensResXY = mensRes.res[j - 1];
                    Mfi = GetMfr(m2, mensResXY.x, numFilanti);
                    if (Math.Abs(mensResXY.M) > Mfi)
                    {
                        posxs = mensResXY.x;
                        k2 = j;
                        imp = true;
                        break;
                    }
                    posxs = posf2;
                    k2 = n2;
                }
                // One bar is added per pass; with more bars the resisting moment grows, so a later
                // pass finds the exceeding point further out or none at all.
                if (imp)
                {
                    AddFilante(dir, numf, posxs, posxd, quota, pos);
                    numFilanti++;
                    imp = false;
                }

            }
            while (k1 < n1 || k2 < n2);
            if (dir == 0) nfilx = numFilanti;
            else nfily = numFilanti;

        }
        /// <summary>
        /// Adds a straight bar from xs to xd at height quota, extended by the anchorage Anc at each
        /// end. Where the extension would pass the cover line, it runs to the cover and turns the
        /// remaining length vertically (up for bottom bars, down for top bars). nv1 and nv2 are
        /// 1-based indices of the xs and xd vertices. A raised top bar instead follows the sloped
        /// faces inset by the cover.
        /// </summary>
        private void AddFilante(int dir, int numf, double xs, double xd, double quota, int pos)
        {
            //dir->0 direzione x, 1 direzione y
            //pos->0 intradosso, 1 estradosso
            int nfi = 0, nfmax = 0;
            int nv1 = 0, nv2 = 0;
            double[] x = new double[6], z = new double[6];
            double dcopr = Copr / 100;
            double proy, fe;
            int prox;
            if (pos == 0 || (pos == 1 && dadoR == 0))
            {
                if (dir == 0) proy = dadoLx;
                else proy = dadoLy;
                if (pos == 0) fe = Anc;
                else fe = -Anc;
                nfi = numf;
                // Six vertices when both anchorages pass the cover and neither end already sits on
                // it.
                if (Math.Abs(xs - (dcopr)) > 0.001 && xs - Anc < (dcopr) && (Math.Abs(proy - (dcopr) - xd) > 0.001) && ((xd + Anc) > (proy - (dcopr))))
                {
                    //numvert =6
                    nfmax = 6;
                    x[0] = (dcopr);
                    // The anchorage not used horizontally turns vertically, e.g. Anc=0.5, xs=0.3,
                    // cover 0.04 leaves 0.5 − 0.26 = 0.24 above quota.
                    z[0] = quota + (fe - (xs - (dcopr)));
                    x[1] = (dcopr);
                    z[1] = quota;
                    x[2] = xs;
                    z[2] = quota;
                    nv1 = 3;
                    x[3] = xd;
                    z[3] = quota;
                    nv2 = 4;
                    x[4] = (proy - (dcopr));
                    z[4] = quota;
                    x[5] = (proy - (dcopr));
                    z[5] = quota + (xd + Anc - (proy - (dcopr)));
                }
                else if (Math.Abs(xs - (dcopr)) > 0.001 && xs - Anc < (dcopr) && (Math.Abs(proy - (dcopr) - xd) > 0.001) && ((xd + Anc) < (proy - (dcopr))))
                {
                    //nvert=5
                    nfmax = 5;
                    x[0] = (dcopr);
                    z[0] = quota + (fe - (xs - (dcopr)));
                    x[1] = (dcopr);
                    z[1] = quota;
                    x[2] = xs;
                    z[2] = quota;
                    nv1 = 3;
                    x[3] = xd;
                    z[3] = quota;
                    nv2 = 4;
                    x[4] = xd + Anc;
                    z[4] = quota;
                }
                else if (Math.Abs(xs - (dcopr)) > 0.001 && xs - Anc > (dcopr) && Math.Abs(proy - (dcopr) - xd) > 0.001 && (xd + Anc) > (proy - (dcopr)))
                {
                    //numvert=5
                    nfmax = 5;
                    x[0] = xs - Anc;
                    z[0] = quota;
                    x[1] = xs;
                    z[1] = quota;
                    nv1 = 2;
                    x[2] = xd;
                    z[2] = quota;
                    nv2 = 3;
                    x[3] = proy - (dcopr);
                    z[3] = quota;
                    x[4] = proy - (dcopr);
                    z[4] = quota + (xd + Anc - (proy - (dcopr)));

                }
                else
                {
                    //nvert=4
                    nfmax = 4;
                    // A bar starting at the cover gets a full vertical hook of fe; otherwise a
                    // straight anchorage Anc to the left.
                    if (Math.Abs(xs - (dcopr)) < 0.001)
                    {
                        x[0] = xs;
                        z[0] = quota + fe;
                        x[1] = xs;
                        z[1] = quota;
                        nv1 = 2;
                    }
                    else
                    {
                        x[0] = xs - Anc;
                        z[0] = quota;
                        x[1] = xs;
                        z[1] = quota;
                        nv1 = 2;
                    }
                    // An end at or beyond the cover line is clamped to it and hooked by fe.
                    if (xd >= (proy - (dcopr)))
                    {
                        x[2] = (proy - (dcopr));
                        z[2] = quota;
                        nv2 = 3;
                        x[3] = x[2];
                        z[3] = quota + fe;
                    }
                    else
                    {
                        x[2] = xd;
                        z[2] = quota;
                        nv2 = 3;
                        if (xd + Anc < (proy - (dcopr)))
                        {
                            x[3] = xd + Anc;
                            z[3] = quota;
                        }
                        else
                        {
                            x[3] = (proy - (dcopr));
                            // Any anchorage past the cover turns up for bottom bars and down for
                            // top bars.
                            if (pos == 0) z[3] = quota + (xd + Anc - (proy - (dcopr)));
                            else z[3] = quota - (xd + Anc - (proy - (dcopr)));
                        }
                    }
                }
                //Determino la lunghezza del ferro
                if (pos == 1) prox = 2;
                else
                {
                    double sompro = 0;
                    double succes;
                    for (int k = nv1; k < nv2; k++)
                    {
                        // Sums the segments from vertex nv1 to vertex nv2, which is the xs–xd run.
                        succes = Math.Sqrt(Math.Pow(Math.Abs(x[k] - x[k - 1]), 2) + Math.Pow(Math.Abs(z[k] - z[k - 1]), 2));
                        sompro += succes;
                    }
                    if (dir == 0)
                    {
                        if ((dadoLx - 2 * (dcopr) - sompro) > 0.0001) prox = 7;
                        else prox = 3;
                    }
                    else
                    {
                        if ((dadoLy - 2 * (dcopr) - sompro) > 0.0001) prox = 7;
                        else prox = 3;
                    }
                }
                ferro = new FerroBase(nfi, prox, dir, Diam, nfmax);
                for (int k = 1; k <= nfmax; k++)
                {
                    ferro.x[k - 1] = x[k - 1];
                    ferro.z[k - 1] = z[k - 1];
                }
                Ferri.Add(ferro);
                ferro.nv1 = nv1;
                ferro.nv2 = nv2;
            }
            else if ((pos == 1) && !(dadoR == 0))
            {
                // Raised top bar with 6 vertices: a hook down by Anc at the left cover, the left
                // side meeting the offset slope, the offset slope meeting the lowered crown on
                // both sides, the right side, and a hook down by Anc. xs, xd and quota are not
                // used here.
                double alpharad, m, n, q, l, posfx1 = 0, posfy1 = 0, posfx2 = 0, posfy2 = 0, posfx3 = 0, posfy3 = 0, posfx4 = 0, posfy4 = 0;
                nfi = numf;
                nfmax = 6;
                if (dir == 0)
                {
                    x[0] = (dcopr);
                    z[0] = dcopr;
                    nv1 = 1;
                    r.set(0, dadoH, xpils, dadoH + dadoR, false);
                    alpharad = Math.Atan2(dadoR, xpils);
                    // The same Don/cos(alpha) shift as in AddStaffone puts the offset line one
                    // cover from the sloped face.
                    n = dadoH - (dcopr) / Math.Cos(alpharad);
                    m = 0 + (dcopr) / Math.Cos(alpharad);
                    rpar.rettaParall(m, n, r);
                    ro.set(xpils, dadoH + dadoR - (dcopr), xpild, dadoH + dadoR - (dcopr), false);
                    ro.interseca(rpar, ref posfx3, ref posfy3);
                    rv.set((dcopr), dcopr, (dcopr), dadoH, false);
                    rv.interseca(rpar, ref posfx1, ref posfy1);
                    x[1] = posfx1;
                    z[1] = posfy1;
                    x[0] = posfx1;
                    z[0] = (z[1] - Anc);
                    x[2] = posfx3;
                    z[2] = posfy3;
                    nv1 = 3;
                    r.set(xpild, dadoH + dadoR, dadoLx, dadoH, false);
                    alpharad = Math.Atan2(dadoR, dadoLx - xpild);
                    q = dadoH - (dcopr) / Math.Cos(alpharad);
                    l = dadoLx - (dcopr) / Math.Cos(alpharad);
                    rpar.rettaParall(l, q, r);
                    ro.interseca(rpar, ref posfx4, ref posfy4);
                    rv.set(dadoLx - (dcopr), dcopr, dadoLx - (dcopr), dadoH, false);
                    rv.interseca(rpar, ref posfx2, ref posfy2);
                    x[3] = posfx4;
                    z[3] = posfy4;
                    nv2 = 4;
                    x[4] = posfx2;
                    z[4] = posfy2;
                    x[5] = posfx2;
                    z[5] = z[4] - Anc;
                }
                else
                {
                    r.set(0, dadoH, ypils, dadoH + dadoR, false);
                    alpharad = Math.Atan2(dadoR, ypils);
                    n = dadoH - (dcopr) / Math.Cos(alpharad);
                    m = 0 + (dcopr) / Math.Cos(alpharad);
                    rpar.rettaParall(m, n, r);
                    ro.set(ypils, dadoH + dadoR - (dcopr), ypild, dadoH + dadoR - (dcopr), false);
                    ro.interseca(rpar, ref posfx3, ref posfy3);
                    rv.set((dcopr), dcopr, (dcopr), dadoH, false);
                    rv.interseca(rpar, ref posfx1, ref posfy1);
                    x[1] = posfx1;
                    z[1] = posfy1;
                    x[0] = posfx1;
                    z[0] = (z[1] - Anc);
                    x[2] = posfx3;
                    z[2] = posfy3;
                    nv1 = 3;
                    r.set(ypild, dadoH + dadoR, dadoLy, dadoH, false);
                    alpharad = Math.Atan2(dadoR, dadoLy - ypild);
                    q = dadoH - (dcopr) / Math.Cos(alpharad);
                    l = dadoLy - (dcopr) / Math.Cos(alpharad);
                    rpar.rettaParall(l, q, r);
                    ro.interseca(rpar, ref posfx4, ref posfy4);
                    rv.set(dadoLy - (dcopr), dcopr, dadoLy - (dcopr), dadoH, false);
                    rv.interseca(rpar, ref posfx2, ref posfy2);
                    x[3] = posfx4;
                    z[3] = posfy4;
                    nv2 = 4;
                    x[4] = posfx2;
                    z[4] = posfy2;
                    x[5] = posfx2;
                    z[5] = z[4] - Anc;
                }
                // Raised top bars get prox 2, like flat top bars.
                prox = 2;
                ferro = new FerroBase(nfi, prox, dir, Diam, nfmax);
                for (int k = 1; k <= nfmax; k++)
                {
                    ferro.x[k - 1] = x[k - 1];
                    ferro.z[k - 1] = z[k - 1];
                }
                Ferri.Add(ferro);
                ferro.nv1 = nv1;
                ferro.nv2 = nv2;
            }
        }
    }
}
