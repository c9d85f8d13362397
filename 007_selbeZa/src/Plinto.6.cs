/*
 * Builds the reinforcement bar lists for pile caps and for socket (bicchiere) footings, and runs
 * the socket wall check. Every placing method appends FerroBase objects to the shared Ferri list
 * through the shared ferro field, which serves only as a scratch reference. AssegnaFerriPiantaPali
 * lays straight plan bars that all share the same end points, and
 * CorreggiCoordinateFerriPiantaPali then spreads them across the width. VerificaBicchiere derives
 * stirrup counts, steel areas and stresses into the bic* fields. AssegnaFerriBicchiere then reads
 * bicFerriFlesX and bicFerriFlesY as VerificaBicchiere last set them.
 */
using System;


namespace selbeZa
{
    /// <summary>
    /// Classe per la creazione di armatura plinto su pali o su bicchiere e di fondazione su pali
    /// </summary>
    public partial class Plinto
    {
        /// <summary>
        /// Appends the two-point plan bars for a pile cap. With nsx or nsy above zero, each
        /// existing bar matching tipo 1 and dir 0 (or 1) is copied as a new two-point bar. The copy
        /// keeps the vertices whose z equals copr exactly. Then, depending on tipoArm, it adds
        /// nferrix bars in x and nferriy bars in y. These bars all share the same end points, so
        /// their spacing across the width is not set here.
        /// </summary>
        private void AssegnaFerriPiantaPali(int nferrix, int nferriy, int nsx, int nsy)
        {
            int i, j, k1, jj;
            int dir, tipo, inc;
            double[] xtemp = new double[5];
            double[] ztemp = new double[5];
            // Cover is divided by 100 so it can be subtracted directly from plan sizes such as
            // dadoLx and dadoLy.
            double copr = Copr / 100;
            tipo = 1;
            jj = 2;
            if (nsx > 0)
            {
                // Ferri.Count is read again on each pass, and the loop works on the list while
                // bars are being appended to it.
                for (i = 1; i <= Ferri.Count; i++)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.tipo == 1 && ferro.dir == 0)
                    {
                        // k1 counts the vertices lying at the cover level. Only the first two of
                        // them become the new bar's end points.
                        k1 = 0;
                        for (j = 1; j <= ferro.nv; j++)
                        {
                            if (ferro.z[j - 1] == copr)
                            {
                                k1++;
                                xtemp[k1 - 1] = ferro.x[j - 1];
                                ztemp[k1 - 1] = ferro.z[j - 1]; ;
                            }
                        }
                        dir = 0;
                        inc = 6;
                        jj = 2;
                        ferro = new FerroBase(tipo, inc, dir, Diam, jj);
                        for (j = 1; j <= jj; j++)
                        {
                            ferro.x[j - 1] = xtemp[j - 1];
                            ferro.z[j - 1] = ztemp[j - 1];
                        }
                        Ferri.Add(ferro);
                    }
                }
            }
            if (nsy > 0)
            {
                for (i = 1; i <= Ferri.Count; i++)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.tipo == 1 && ferro.dir == 1)
                    {
                        k1 = 0;
                        for (j = 1; j <= ferro.nv; j++)
                        {
                            if (ferro.z[j - 1] == copr)
                            {
                                k1++;
                                xtemp[k1 - 1] = ferro.x[j - 1];
                                ztemp[k1 - 1] = ferro.z[j - 1]; ;
                            }
                        }
                        dir = 1;
                        inc = 6;
                        jj = 2;
                        ferro = new FerroBase(tipo, inc, dir, Diam, jj);
                        for (j = 1; j <= jj; j++)
                        {
                            ferro.x[j - 1] = xtemp[j - 1];
                            ferro.z[j - 1] = ztemp[j - 1];
                        }
                        Ferri.Add(ferro);
                    }
                }
            }
            // tipoArm 2 lays one set of bars per direction, running from copr to the plan length
            // minus copr at height copr. The method returns here so the tipoArm 1 block is not
            // reached.
            if (tipoArm == 2)
            {
                tipo = 1;
                inc = 5;
                dir = 0;
                jj = 2;
                xtemp[0] = copr;
                ztemp[0] = copr;
                xtemp[1] = dadoLx - copr;
                ztemp[1] = copr;
                // For example, dadoLx 2.0 and copr 0.05 give each of the nferrix bars the end
                // points (0.05, 0.05) and (1.95, 0.05).
                for (j = 1; j <= nferrix; j++)
                {
                    ferro = new FerroBase(tipo, inc, dir, Diam, jj);
                    ferro.x[0] = xtemp[0];
                    ferro.z[0] = ztemp[0];
                    ferro.x[1] = xtemp[1];
                    ferro.z[1] = ztemp[1];
                    Ferri.Add(ferro);
                }
                tipo = 1;
                inc = 5;
                dir = 1;
                jj = 2;
                xtemp[0] = copr;
                ztemp[0] = copr;
                xtemp[1] = dadoLy - copr;
                ztemp[1] = copr;
                for (j = 1; j <= nferriy; j++)
                {
                    ferro = new FerroBase(tipo, inc, dir, Diam, jj);
                    ferro.x[0] = xtemp[0];
                    ferro.z[0] = ztemp[0];
                    ferro.x[1] = xtemp[1];
                    ferro.z[1] = ztemp[1];
                    Ferri.Add(ferro);
                }
                return;
            }
            // tipoArm 1 creates twice as many bars per direction, 2*nferrix and 2*nferriy.
            // CorreggiCoordinateFerriPiantaPali later moves them in two groups of NFerriBielle,
            // one group per pile row.
            if (tipoArm == 1)
            {
                tipo = 1;
                inc = 5;
                dir = 0;
                jj = 2;
                xtemp[0] = copr;
                ztemp[0] = copr;
                xtemp[1] = dadoLx - copr;
                ztemp[1] = copr;
                for (j = 1; j <= 2 * nferrix; j++)
                {
                    ferro = new FerroBase(tipo, inc, dir, Diam, jj);
                    ferro.x[0] = xtemp[0];
                    ferro.z[0] = ztemp[0];
                    ferro.x[1] = xtemp[1];
                    ferro.z[1] = ztemp[1];
                    Ferri.Add(ferro);
                }
                tipo = 1;
                inc = 5;
                dir = 1;
                jj = 2;
                xtemp[0] = copr;
                ztemp[0] = copr;
                xtemp[1] = dadoLy - copr;
                ztemp[1] = copr;
                for (j = 1; j <= 2 * nferriy; j++)
                {
                    ferro = new FerroBase(tipo, inc, dir, Diam, jj);
                    ferro.x[0] = xtemp[0];
                    ferro.z[0] = ztemp[0];
                    ferro.x[1] = xtemp[1];
                    ferro.z[1] = ztemp[1];
                    Ferri.Add(ferro);
                }
                return;

            }

        }

        /// <summary>
        /// Moves the tipo 5 bars of direction dir to their offsets across the cap. Each bar keeps
        /// its along-bar coordinate, taken from x, and gets an offset that grows with a running
        /// counter num. For dir 1 the two values are swapped, so x holds the offset and z holds the
        /// along-bar coordinate.
        /// </summary>
        private void CorreggiCoordinateFerriPiantaPali(int dir)
        {
            int j, num, i, k, jj, scostamento = 0;
            double stacco, d, R;
            double[] xx = new double[5];
            double[] zz = new double[5];
            double copr = Copr / 100;
            if (tipoArm == 2)
            {
                // The spacing spreads NFerriBielle bars evenly between the two cover lines. It
                // assumes at least two bars. Example: dadoLy 2.0, copr 0.05 and NFerriBielle 6
                // give (2.0 - 0.1) / 5 = 0.38, so the offsets are 0.05, 0.43, 0.81, 1.19, 1.57 and
                // 1.95.
                if (dir == 0)
                    stacco = (dadoLy - 2 * copr) / (NFerriBielle - 1);
                else
                    stacco = (dadoLx - 2 * copr) / (NFerriBielle - 1);
                // num is not capped in this branch, so every matching bar takes the next offset in
                // sequence.
                num = 1;
                for (i = 1; i <= Ferri.Count; i++)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.dir == dir && ferro.tipo == 5)
                    {
                        k = ferro.nv;
                        for (j = 1; j <= k; j++)
                        {
                            xx[j - 1] = ferro.x[j - 1];
                            zz[j - 1] = copr + (num - 1) * stacco;
                        }
                        num++;
                        for (j = 1; j <= k; j++)
                        {
                            // Both arrays have five slots, so this copy-back relies on bars having
                            // at most five vertices.
                            if (dir == 0)
                            {
                                ferro.x[j - 1] = xx[j - 1];
                                ferro.z[j - 1] = zz[j - 1];
                            }
                            else
                            {
                                ferro.x[j - 1] = zz[j - 1];
                                ferro.z[j - 1] = xx[j - 1];
                            }
                        }
                    }
                }
            }
            else if (tipoArm == 1)
            {
                // With pile layouts 2 or 3, the bars are gathered over the pile diameter in two
                // passes: the first starts at RicoprPali and the second at RicoprPali + IntPali,
                // since the two d / 2.0 terms cancel.
                if (SchemaPali == 2 || SchemaPali == 3)
                {
                    d = DiamPali;
                    // Example: DiamPali 0.6 and NFerriBielle 6 give a spacing of 0.12. With
                    // RicoprPali 0.3 and IntPali 1.5, pass one places bars at 0.30 to 0.90 and
                    // pass two at 1.80 to 2.40.
                    stacco = d / (NFerriBielle - 1);
                    for (k = 1; k <= 2; k++)
                    {
                        num = 1;
                        if (k == 1)
                            R = RicoprPali;
                        else
                            R = RicoprPali + d / 2.0 + IntPali - d / 2.0;
                        scostamento = 0;
                        for (i = 1; i <= Ferri.Count; i++)
                        {
                            ferro = Ferri[i - 1];
                            // The test requires both end heights to equal copr. Bars moved in the
                            // first pass fail it as long as their new offset differs from copr, so
                            // the second pass takes the next unmoved group.
                            if (ferro.dir == dir && ferro.tipo == 5)
                                if (ferro.z[0] == copr && ferro.z[1] == copr)
                                {
                                    jj = ferro.nv;
                                    for (j = 1; j <= jj; j++)
                                    {
                                        xx[j - 1] = ferro.x[j - 1];
                                        zz[j - 1] = R + (num - 1) * stacco;
                                    }

                                    num++;
                                    for (j = 1; j <= jj; j++)
                                    {
                                        if (dir == 0)
                                        {
                                            ferro.x[j - 1] = xx[j - 1];
                                            ferro.z[j - 1] = zz[j - 1];
                                        }
                                        else
                                        {
                                            ferro.x[j - 1] = zz[j - 1];
                                            ferro.z[j - 1] = xx[j - 1];
                                        }
                                    }
                                    scostamento++;
                                }
                            // Each pass stops as soon as NFerriBielle bars have been moved, which
                            // leaves the remaining bars for the next pass.
                            if (scostamento == NFerriBielle)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds diagonal (dir 2) plan bars in pile cap layouts. Layouts 2 and 3 get two bands, one
        /// per diagonal. Each band's bars run between the two intersection points found with the
        /// lines built at its ends. Layout 1 gets one band of straight bars across x.
        /// </summary>
        private void AssegnaArmaturaRadialePianta()
        {
            // The band count is fixed at six here, whatever value NFerriBielle held on entry.
            NFerriBielle = 6;
            if (NFerriBielle == 0) return;
            int i, k;
            double R = 0.0, passo, stacco = 0.0;
            double[] xx = new double[5];
            double[] zz = new double[5];
            double[] xtemp = new double[5];
            double[] ztemp = new double[5];
            double[] xi, zi;
            int scostamento180 = 0, scostamento0 = 0;
            xi = new double[2];
            zi = new double[2];
            if (SchemaPali == 2 || SchemaPali == 3)
            {
                // passo spreads the bars of a band over one pile diameter. Example: DiamPali 0.5
                // gives 0.5 / 5 = 0.1.
                passo = DiamPali / (NFerriBielle - 1);
                if (NFerriBielle > 1 && NFerriBielle % 2 != 0)
                {
                    scostamento180 = (NFerriBielle - 1) / 2;
                    scostamento0 = NFerriBielle - 1 - scostamento180;
                }
                // With an even count the band is split equally, three bars on each side of the
                // diagonal, and no bar is placed on the diagonal itself.
                if (NFerriBielle > 1 && NFerriBielle % 2 == 0)
                {
                    scostamento180 = NFerriBielle / 2;
                    scostamento0 = NFerriBielle / 2;
                }
                else
                    scostamento0 = scostamento180 = 0;
                k = 1;
                int inc = 5;
                int dir;
                int tipo;
                tipo = 2;
                dir = 2;
                // The first diagonal starts at the point on the upper-left pile circle 45 degrees
                // up and left of its centre (RicoprPali + DiamPali/2, dadoLy - RicoprPali -
                // DiamPali/2). It ends at the matching point down and right on the lower-right
                // pile.
                xtemp[0] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Sin(Math.PI / 4);
                ztemp[0] = dadoLy - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Cos(Math.PI / 4);
                xtemp[1] = dadoLx - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Sin(Math.PI / 4);
                ztemp[1] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Cos(Math.PI / 4);
                r.set(xtemp[0], ztemp[0], xtemp[1], ztemp[1], false);
                if (NFerriBielle % 2 != 0)
                {
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    ferro.x[0] = xtemp[0];
                    ferro.z[0] = ztemp[0];
                    ferro.x[1] = xtemp[1];
                    ferro.z[1] = ztemp[1];
                    Ferri.Add(ferro);
                }
                // The lines built through the two end points bound every bar of this band. Each
                // bar's ends are where its parallel line meets rperp1 and rperp2.
                rperp1.rettaPerp(xtemp[0], ztemp[0], r);
                rperp2.rettaPerp(xtemp[1], ztemp[1], r);

                for (i = 1; i <= scostamento180; i++)
                {
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    // For an even count the first offset is half a step and the later ones are
                    // whole steps, with each step taken as passo / cos 45°. Example: passo 0.1
                    // gives 0.1414 per step, so the offsets to this side are 0.0707, 0.2121 and
                    // 0.3536.
                    if (NFerriBielle % 2 != 0)
                        R = xtemp[0] - i * passo / Math.Cos(Math.PI / 4);
                    else if (NFerriBielle % 2 == 0 && i == 1)
                        R = xtemp[0] - i * passo / Math.Cos(Math.PI / 4) / 2;
                    else if (NFerriBielle % 2 == 0 && i > 1)
                        R = xtemp[0] - (passo / Math.Cos(Math.PI / 4)) / 2 - ((i - 1) * passo / Math.Cos(Math.PI / 4));
                    stacco = ztemp[0];
                    // The parallel line goes through the point (R, ztemp[0]), which shifts the
                    // diagonal sideways by the offset in x only.
                    rpar.rettaParall(R, stacco, r);
                    rpar.interseca(rperp1, ref xx[0], ref zz[0]);
                    rpar.interseca(rperp2, ref xx[1], ref zz[1]);
                    ferro.x[0] = xx[0];
                    ferro.z[0] = zz[0];
                    ferro.x[1] = xx[1];
                    ferro.z[1] = zz[1];
                    Ferri.Add(ferro);
                }
                // This loop mirrors the one above with the offsets added, which places the other
                // half of the band.
                for (i = 1; i <= scostamento0; i++)
                {
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    if (NFerriBielle % 2 != 0)
                        R = xtemp[0] + i * passo / Math.Cos(Math.PI / 4);
                    else if (NFerriBielle % 2 == 0 && i == 1)
                        R = xtemp[0] + i * passo / Math.Cos(Math.PI / 4) / 2;
                    else if (NFerriBielle % 2 == 0 && i > 1)
                        R = xtemp[0] + (passo / Math.Cos(Math.PI / 4)) / 2 + ((i - 1) * passo / Math.Cos(Math.PI / 4));
                    stacco = ztemp[0];
                    rpar.rettaParall(R, stacco, r);
                    rpar.interseca(rperp1, ref xx[0], ref zz[0]);
                    rpar.interseca(rperp2, ref xx[1], ref zz[1]);
                    ferro.x[0] = xx[0];
                    ferro.z[0] = zz[0];
                    ferro.x[1] = xx[1];
                    ferro.z[1] = zz[1];
                    Ferri.Add(ferro);
                }
                k = 1;
                inc = 5;
                dir = 2;
                // The second diagonal runs from the upper-right pile down to the lower-left pile
                // and repeats the same band pattern, using r1, rperp3, rperp4 and rpar1.
                xtemp[0] = dadoLx - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Sin(Math.PI / 4);
                ztemp[0] = dadoLy - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Cos(Math.PI / 4);
                xtemp[1] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Sin(Math.PI / 4);
                ztemp[1] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Cos(Math.PI / 4);
                r1.set(xtemp[0], ztemp[0], xtemp[1], ztemp[1], false);
                if (NFerriBielle % 2 != 0)
                {
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    ferro.x[0] = xtemp[0];
                    ferro.z[0] = ztemp[0];
                    ferro.x[1] = xtemp[1];
                    ferro.z[1] = ztemp[1];
                    Ferri.Add(ferro);
                }
                rperp3.rettaPerp(xtemp[0], ztemp[0], r1);
                rperp4.rettaPerp(xtemp[1], ztemp[1], r1);

                //ferri su retta r1
                for (i = 1; i <= scostamento180; i++)
                {
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    if (NFerriBielle % 2 != 0)
                        R = xtemp[0] - i * passo / Math.Cos(Math.PI / 4);
                    else if (NFerriBielle % 2 == 0 && i == 1)
                        R = xtemp[0] - i * passo / Math.Cos(Math.PI / 4) / 2;
                    else if (NFerriBielle % 2 == 0 && i > 1)
                        R = xtemp[0] - (passo / Math.Cos(Math.PI / 4)) / 2 - ((i - 1) * passo / Math.Cos(Math.PI / 4));
                    stacco = ztemp[0];
                    rpar1.rettaParall(R, stacco, r1);
                    rpar1.interseca(rperp3, ref xx[0], ref zz[0]);
                    rpar1.interseca(rperp4, ref xx[1], ref zz[1]);
                    ferro.x[0] = xx[0];
                    ferro.z[0] = zz[0];
                    ferro.x[1] = xx[1];
                    ferro.z[1] = zz[1];
                    Ferri.Add(ferro);
                }
                for (i = 1; i <= scostamento0; i++)
                {
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    if (NFerriBielle % 2 != 0)
                        R = xtemp[0] + i * passo / Math.Cos(Math.PI / 4);
                    else if (NFerriBielle % 2 == 0 && i == 1)
                        R = xtemp[0] + i * passo / Math.Cos(Math.PI / 4) / 2;
                    else if (NFerriBielle % 2 == 0 && i > 1)
                        R = xtemp[0] + (passo / Math.Cos(Math.PI / 4)) / 2 + ((i - 1) * passo / Math.Cos(Math.PI / 4));
                    stacco = ztemp[0];
                    rpar1.rettaParall(R, stacco, r1);
                    rpar1.interseca(rperp3, ref xx[0], ref zz[0]);
                    rpar1.interseca(rperp4, ref xx[1], ref zz[1]);
                    ferro.x[0] = xx[0];
                    ferro.z[0] = zz[0];
                    ferro.x[1] = xx[1];
                    ferro.z[1] = zz[1];
                    Ferri.Add(ferro);
                }
            }
            else if (SchemaPali == 1)
            {
                // With layout 1, NFerriBielle straight bars cross the whole x length between the
                // cover lines. They sit at heights from RicoprPali up to RicoprPali + DiamPali.
                double copr = Copr / 100;
                passo = DiamPali / (NFerriBielle - 1);
                k = 1;
                int inc = 5;
                int dir = 2;
                int tipo = 2;
                xi[0] = copr;
                xi[1] = dadoLx - copr;
                for (i = 1; i <= NFerriBielle; i++)
                {
                    // Example: RicoprPali 0.3, DiamPali 0.6 and six bars give z values of 0.30,
                    // 0.42, 0.54, 0.66, 0.78 and 0.90.
                    zi[0] = RicoprPali + passo * (i - 1);
                    zi[1] = zi[0];
                    ferro = new FerroBase(k, inc, dir, Diam, tipo);
                    ferro.x[0] = xi[0];
                    ferro.z[0] = zi[0];
                    ferro.x[1] = xi[1];
                    ferro.z[1] = zi[1];
                    Ferri.Add(ferro);
                }
            }

        }


        /// <summary>
        /// Adds one-point bars, each the cross-section dot of a bar seen in section, along
        /// direction dir. pos 1 selects the top layer and any other value the bottom layer. The
        /// spacing keeps the outer bars one radius inside their limits and assumes ntot of at least
        /// 2.
        /// </summary>
        private void AssegnaTondiniPlintoPali(int dir, int pos, int ntot)
        {
            int j, i, k;
            double copr = Copr / 100;
            double stacco, z, H1;
            if (tipoArm == 2)
            {
                H1 = copr;
                // Diam / 2 / 1000 is half the bar diameter scaled to plan units. Example: dadoLx
                // 2.0, copr 0.05, Diam 16 and ntot 5 give a spacing of (2.0 - 0.1 - 0.016) / 4 =
                // 0.471, so x runs from 0.058 to 1.942.
                if (dir == 0)
                    stacco = (dadoLx - 2 * copr - 2 * Diam / 2 / 1000) / (ntot - 1);
                else
                    stacco = (dadoLy - 2 * copr - 2 * Diam / 2 / 1000) / (ntot - 1);

                // The top layer sits one cover plus one radius below dadoH + dadoR and is spread
                // over the pier width pilLx, starting at xpils.
                if (pos == 1)//assegnazione ferri piano superiore
                {
                    z = dadoH + dadoR - copr - Diam / 2 / 1000;
                    H1 = xpils;
                    stacco = (pilLx - 2 * Diam / 2 / 1000) / (ntot - 1);
                }
                else
                    z = copr + Diam / 2 / 1000;
                for (i = 1; i <= ntot; i++)
                {
                    j = 1;
                    k = 1;
                    ferro = new FerroBase(j, 4, dir, Diam, k);
                    // Only the first vertex is set. Each bar is a single point at (x, z) in the
                    // section.
                    ferro.x[0] = H1 + Diam / 2 / 1000 + stacco * (i - 1);
                    ferro.z[0] = z;
                    Ferri.Add(ferro);
                }
                return;
            }
            else if (tipoArm == 1)
            {
                // With tipoArm 1 the bottom dots are packed within each pile diameter. The first
                // group starts at RicoprPali and the second starts IntPali further on.
                H1 = RicoprPali;
                stacco = (DiamPali - 2 * Diam / 2 / 1000) / (ntot - 1);
                if (pos == 1)//assegnazione ferri piano superiore
                {
                    z = dadoH - copr - Diam / 2 / 1000;
                    H1 = xpils;
                    stacco = (pilLx - 2 * Diam / 2 / 1000) / (ntot - 1);
                }
                else
                    z = copr + Diam / 2 / 1000;
                for (i = 1; i <= ntot; i++)
                {
                    j = 1;
                    k = 1;
                    ferro = new FerroBase(j, 4, dir, Diam, k);
                    ferro.x[0] = H1 + Diam / 2 / 1000 + stacco * (i - 1);
                    ferro.z[0] = z;
                    Ferri.Add(ferro);
                }
                // RicoprPali + DiamPali/2 + IntPali - DiamPali/2 reduces to RicoprPali + IntPali,
                // which is the start of the second pile.
                H1 = RicoprPali + DiamPali / 2 + IntPali - DiamPali / 2;
                stacco = (DiamPali - 2 * Diam / 2 / 1000) / (ntot - 1);
                if (pos == 1)//assegnazione ferri piano superiore
                {
                    z = dadoH - copr - Diam / 2 / 1000;
                    H1 = xpils;
                    stacco = (pilLx - 2 * Diam / 2 / 1000) / (ntot - 1);
                }
                else
                    z = copr + Diam / 2 / 1000;
                for (i = 1; i <= ntot; i++)
                {
                    j = 1;
                    k = 1;
                    ferro = new FerroBase(j, 4, dir, Diam, k);
                    ferro.x[0] = H1 + Diam / 2 / 1000 + stacco * (i - 1);
                    ferro.z[0] = z;
                    Ferri.Add(ferro);
                }
                return;

            }

        }

        /// <summary>
        /// Adds the bars that run the full cap length in direction dir. FerriSup of them sit at
        /// height dadoH - copr with flag 1, and NFerriBielle sit at height copr with flag 0, each
        /// placed through AddFilante.
        /// </summary>
        private void AssegnaFilantiPlintoPali(int dir)
        {
            int k;
            double L;
            double copr = Copr / 100;
            if (dir == 0)
                L = dadoLx;
            else
                L = dadoLy;
            double h;
            h = dadoH - copr;
            k = 1;
            AddFilante(dir, FerriSup, copr, L, h, k);
            h = copr;
            k = 0;
            AddFilante(dir, NFerriBielle, copr, L, h, k);
            return;
        }

        /// <summary>
        /// Checks the socket walls under the shear forces Tx and Ty and the moments My and Mx. Each
        /// wall pressure is taken as linear, N/A ± M·(H/2)/I, over a wall of height bicH. The
        /// tension and compression resultants are turned into stirrup counts, and the direction
        /// needing more stirrups sets the bic* results.
        /// </summary>
        private void VerificaBicchiere()
        {
            double copr, Hsez, lim = 0.03;
            double pi, ps, sigmaamm;
            double Nx, Ny, Ax, Ay, Hy, Ax1, Ay1, Ny1;
            int size;
            int ninf = 0, nsup = 0, ninf1 = 0, nsup1 = 0;
            // flagbicxo[0] and flagbicxo[1] become 1 when the pressure in that direction does not
            // change sign across the height, so the zero line sits at bicH.
            flagbicxo[0] = flagbicxo[1] = 0;
            copr = Copr / 100;
            // The allowable steel stress is bicSigmafAmm multiplied by 10.
            sigmaamm = bicSigmafAmm * 10;
            // Example: Tx 10, My 5, bicLy 1 and bicH 0.5 give an area of 0.5 and I = 0.5³/12 =
            // 0.0104. The stresses are then 20 + 120 = 140 at the top and 20 - 120 = -100 at the
            // bottom.
            ps = (Tx / (bicLy * bicH) + (My * (bicH / 2) / (bicLy * (Math.Pow(bicH, 3)) / 12)));
            pi = (Tx / (bicLy * bicH) - (My * (bicH / 2) / (bicLy * (Math.Pow(bicH, 3)) / 12)));
            if (ps == 0 && pi == 0)
            {
                Hsez = bicH;
                flagbicxo[0] = 1;
                Ax = 0;
                Ay = 0;
                Ny = 0;
                nsup = ninf = 0;
            }
            else if (ps - pi == 0)
            {
                // Equal top and bottom pressures mean a uniform load, so the whole force Tx goes
                // to the upper resultant.
                Hsez = bicH;
                flagbicxo[0] = 1;
                Ax = Tx;
                Ay = 0;
            }
            else
            {
                // The zero line comes from similar triangles. In the example, 140 × 0.5 / 240 =
                // 0.2917, so Ax = 140 × 0.2917 / 2 = 20.42 and Ay = -100 × 0.2083 / 2 = -10.42.
                // These sum back to Tx = 10.
                Hsez = (ps * bicH) / (ps - pi);
                Ax = (ps * Hsez * bicLy) / 2;
                Ay = (pi * (bicH - Hsez) * bicLy) / 2;
            }
            // The required steel is the resultant divided by √2 and the allowable stress. It is
            // scaled by 10^4 before GetNumFerri, which writes the stirrup count into nsup.
            Nx = Ax / (Math.Sqrt(2) * sigmaamm);
            // size is how many bars of diameter bicDiamS/1000 plus a 0.03 gap fit in the zone,
            // less two covers. Example: 0.2917 with copr 0.03 and bicDiamS 10 gives 0.2317 / 0.04
            // = 5.79, which truncates to 5.
            if (Hsez != 0)
                size = (int)((Hsez - 2 * copr) / ((bicDiamS / 1000) + lim));
            else
                size = 0;
            GetNumFerri(bicDiamS, size, Nx * (Math.Pow(10, 4)), ref nsup);
            Ny = Ay / (Math.Sqrt(2) * sigmaamm);
            // The lower zone gets no bars when the zero line lies within 0.001 of the full height.
            if (Math.Abs(bicH - Hsez) > 0.001)
                size = (int)(((bicH - Hsez) - 2 * copr) / ((bicDiamS / 1000) + lim));
            else
                size = 0;
            GetNumFerri(bicDiamS, size, Ny * (Math.Pow(10, 4)), ref ninf);
            // Index 0 of bicps, bicpi and bicxzero holds the x-direction results and index 1 holds
            // the y-direction results.
            bicps[0] = ps;
            bicpi[0] = pi;
            bicxzero[0] = Hsez;

            // The y direction repeats the same steps with Ty, Mx and width bicLx. Here Ay1 is the
            // upper resultant and Ax1 the lower one, and Nx is reused for the upper area.
            double Sx = (Ty / (bicLx * bicH) + (Mx * (bicH / 2) / (bicLx * (Math.Pow(bicH, 3)) / 12)));
            double Si = (Ty / (bicLx * bicH) - (Mx * (bicH / 2) / (bicLx * (Math.Pow(bicH, 3)) / 12)));
            if (Sx == 0 && Si == 0)
            {
                Hy = bicH;
                flagbicxo[1] = 1;
                Ay1 = 0;
                Ax1 = 0;
                Nx = 0;
                nsup1 = ninf1 = 0;
            }
            else if (Sx - Si == 0)
            {
                Hy = bicH;
                flagbicxo[1] = 1;
                Ay1 = Ty;
                Ax1 = 0;
            }
            else
            {
                Hy = (Sx * bicH) / (Sx - Si);
                Ay1 = (Sx * Hy * bicLx) / 2;
                Ax1 = (Si * (bicH - Hy) * bicLx) / 2;
            }
            Nx = Ay1 / (Math.Sqrt(2) * sigmaamm);
            if (Hy != 0)
                size = (int)((Hy - 2 * copr) / ((bicDiamS / 1000) + lim));
            else
                size = 0;
            GetNumFerri(bicDiamS, size, Nx * (Math.Pow(10, 4)), ref nsup1);
            Ny1 = Ax1 / (Math.Sqrt(2) * sigmaamm);
            if (Math.Abs(bicH - Hy) > 0.001)
                size = (int)(((bicH - Hy) - 2 * copr) / ((bicDiamS / 1000) + lim));
            else
                size = 0;
            GetNumFerri(bicDiamS, size, Ny1 * (Math.Pow(10, 4)), ref ninf1);
            bicps[1] = Sx;
            bicpi[1] = Si;
            bicxzero[1] = Hy;
            // Each zone keeps the direction with more stirrups, and ties go to x. The upper choice
            // also fixes bicxo, the zero-line height reported.
            if (nsup >= nsup1)
            {
                bicStaffeSup = nsup;
                bicSsup = Ax;
                bicxo = Hsez;
            }
            else
            {
                bicStaffeSup = nsup1;
                bicSsup = Ay1;
                bicxo = Hy;
            }
            if (ninf >= ninf1)
            {
                bicStaffeInf = ninf;
                bicSinf = Ay;
            }
            else
            {
                bicStaffeInf = ninf1;
                bicSinf = Ax1;
            }
            // Steel area is the count times π·(bicDiamS/10)²/4. Example: 4 stirrups with bicDiamS
            // 12 give 4 × π × 1.44 / 4 = 4.52.
            bicAfsSup = bicStaffeSup * Math.PI * (Math.Pow(bicDiamS / 10, 2)) / 4;
            bicAfsInf = bicStaffeInf * Math.PI * (Math.Pow((bicDiamS / 10), 2)) / 4;
            // The stress is the zone resultant times 1000 over √2 times the area. It stays 0 when
            // the zone has no stirrups, so there is no division by zero.
            if (bicAfsSup != 0)
                bicSigmaStSup = Math.Abs((bicSsup * 1000) / (Math.Sqrt(2) * bicAfsSup));
            else
                bicSigmaStSup = 0;
            if (bicAfsInf != 0)
                bicSigmaStInf = Math.Abs((bicSinf * 1000) / (Math.Sqrt(2) * bicAfsInf));
            else
                bicSigmaStInf = 0;
            bicFerriFlesX = GetBicchereNumFerri(); //calcola num ferri per bicchiere
            bicFerriFlesY = bicFerriFlesX - 4; // deroga su Tf Y

        }

        /// <summary>
        /// Places the socket reinforcement in a fixed sequence: outer wall bars in plan, then the
        /// top and bottom bending bars in x and in y, then the section views in x and y. The
        /// bending bar counts come from bicFerriFlesX and bicFerriFlesY.
        /// </summary>
        private void AssegnaFerriBicchiere()
        {
            AssegnaFerriPiantaBicchiere(); //assegna ferri di parete esterna di bicchiere
            AssegnaTondiniPiantaBicchiere(0, 1, bicFerriFlesX); //assegna tondini per flessione in pianta superiori X
            AssegnaTondiniPiantaBicchiere(0, 0, bicFerriFlesX); //assegna tondini per flessione in pianta inferiori X
            AssegnaTondiniPiantaBicchiere(1, 1, bicFerriFlesY); //assegna tondini per flessione in pianta superiori Y
            AssegnaTondiniPiantaBicchiere(1, 0, bicFerriFlesY); //assegna tondini per flessione in pianta inferiori Y
            AssegnaFerriSezioneBicchiere(0); //assegna ferri di parete esterna di bicchiere su sezione X
            AssegnaFerriSezioneBicchiere(1); //assegna ferri di parete esterna di bicchiere su sezione Y
            AssegnaTondiniSezioneBicchiere(0); //assegna tondini su flssione su gambo
            AssegnaTondiniSezioneBicchiere(1); //assegna tondini su flssione su parete
        }
    }
}
