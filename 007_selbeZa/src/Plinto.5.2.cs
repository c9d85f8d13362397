/*
 * Builds the reinforcement geometry of a pile cap and checks and lays out the bars of a column
 * socket, as methods of the partial class Plinto. Every method appends bar objects to the shared
 * lists Ferri or FerriBicchiere, reusing the instance field ferro or ferrobic for each new bar.
 * The pile-cap methods work out coordinates from the cap sizes dadoLx, dadoLy and dadoH, the pile
 * layout fields and the covers, creating one FerroBase per bar. VerificaBicchiere turns the socket
 * actions Tx, Ty, Mx and My into linear pressure diagrams on the walls and stores stirrup counts,
 * areas and stresses in bic* fields. AssegnaFerriBicchiere then reads those fields to place the
 * socket bars, so the check has to run first for the counts to be current.
 */
using System;

namespace selbeZa
{
    public partial class Plinto
    {
        /// <summary>
        /// Lays the bottom bars of a pile cap in plan, each with two end points in ferro.x and
        /// ferro.z. With SchemaPali 2 or 3 it builds two crossing diagonal bands, each centred on a
        /// line that joins opposite piles. With SchemaPali 1 it lays one band of straight bars
        /// parallel to x over the pile row. Other SchemaPali values add nothing.
        /// </summary>
        private void AssegnaArmaturaRadialePianta()
        {
            int a, b, c, d, e, f, g;
            // t0 holds DiamPali, the width across which each band of bars is spread.
            double resto, copri, i = 0, j, k, l, t0 = DiamPali;
            double ui, up, ut, ux, uz, uaa;
            double[] m = new double[2];
            double[] n = new double[2], o = new double[2], p = new double[2];
            // The count is set to 6 here, so the spacing and the f/g split below are computed for
            // six bars.
            NFerriBielle = 6;
            if (NFerriBielle == 0) return;
            if (SchemaPali == 2 || SchemaPali == 3)
            {
                // resto is the gap that lets NFerriBielle bars span exactly t0: with DiamPali 0.6
                // and six bars, resto = 0.6 / 5 = 0.12.
                resto = t0 / (NFerriBielle - 1);
                if (NFerriBielle > 1 && NFerriBielle % 2 != 0)
                {
                    f = (int)(NFerriBielle - 1) / 2; g = (int)(NFerriBielle - 1) - f;
                }
                // For an even count the bars split equally into f = g = N/2, which is 3 and 3 for
                // six bars, half on each side of the centre line.
                if (NFerriBielle > 1 && NFerriBielle % 2 == 0)
                {
                    f = (int)NFerriBielle / 2; g = (int)NFerriBielle / 2;
                }
                else
                {
                    f = 0; g = 0;
                }
                // o[0], p[0] lies on the circle of diameter DiamPali whose centre sits RicoprPali
                // + DiamPali/2 in from the edges x = 0 and y = dadoLy. It is offset from that
                // centre by half a diameter at 45 degrees toward that corner. o[1], p[1] is the
                // matching point for the corner x = dadoLx, y = 0.
                b = 1; d = 5; c = 2; e = 2; o[0] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Sin(Math.PI / 4);
                p[0] = dadoLy - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Cos(Math.PI / 4);
                o[1] = dadoLx - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Sin(Math.PI / 4);
                p[1] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Cos(Math.PI / 4);
                // r is the diagonal through the two pile points, and its segment between them sets
                // the length of every bar in this band.
                r.set(o[0], p[0], o[1], p[1], false);
                // With an odd count one bar lies on r itself, running from one pile point to the
                // other.
                if (NFerriBielle % 2 != 0)
                {
                    ferro = new FerroBase(b, d, c, Diam, e);
                    ferro.x[0] = o[0];
                    ferro.z[0] = p[0];
                    ferro.x[1] = o[1];
                    ferro.z[1] = p[1];
                    Ferri.Add(ferro);
                }
                // rperp1 and rperp2 are perpendicular to r at its two end points. Intersecting
                // each parallel line with them trims that bar to the length of the central
                // segment.
                rperp1.rettaPerp(o[0], p[0], r); rperp2.rettaPerp(o[1], p[1], r);
                for (a = 1; a <= f; a++)
                {
                    ferro = new FerroBase(b, d, c, Diam, e);
                    // Offsets are taken along x from o[0] at a fixed p[0]. A horizontal shift of
                    // resto / cos 45 gives a perpendicular gap of resto only when r itself lies at
                    // 45 degrees. For even counts the first bar sits half a gap from r and the
                    // rest a full gap apart. So six bars with resto 0.12 sit at 0.06, 0.18 and
                    // 0.30 on each side, 0.6 across in total.
                    if (NFerriBielle % 2 != 0) i = o[0] - a * resto / Math.Cos(Math.PI / 4.0);
                    else if (NFerriBielle % 2 == 0 && a == 1) i = o[0] - a * resto / Math.Cos(Math.PI / 4) / 2.0;
                    else if (NFerriBielle % 2 == 0 && a > 1) i = o[0] - resto / Math.Cos(Math.PI / 4) / 2.0 - (a - 1) * resto / (Math.Cos(Math.PI / 4));
                    j = p[0];
                    // rpar is reused for every bar: it is reset parallel to r through (i, j), then
                    // its crossings with rperp1 and rperp2 are written into m and n as the bar's
                    // end points.
                    rpar.rettaParall(i, j, r); rpar.interseca(rperp1, ref m[0], ref n[0]); rpar.interseca(rperp2, ref m[1], ref n[1]);
                    ferro.x[0] = m[0];
                    ferro.z[0] = n[0];
                    ferro.x[1] = m[1];
                    ferro.z[1] = n[1];
                    Ferri.Add(ferro);
                }
                // This loop mirrors the first one toward larger x, so the band is symmetric about
                // r.
                for (a = 1; a <= g; a++)
                {
                    ferro = new FerroBase(b, d, c, Diam, e);
                    if (NFerriBielle % 2 != 0) i = o[0] + a * resto / Math.Cos(Math.PI / 4.0);
                    else if (NFerriBielle % 2 == 0 && a == 1) i = o[0] + a * resto / (Math.Cos(Math.PI / 4) * 2.0);
                    else
                        if (NFerriBielle % 2 == 0 && a > 1) i = o[0] + resto / (Math.Cos(Math.PI / 4) * 2.0) + (a - 1) * resto / Math.Cos(Math.PI / 4);
                    j = p[0];
                    rpar.rettaParall(i, j, r); rpar.interseca(rperp1, ref m[0], ref n[0]); rpar.interseca(rperp2, ref m[1], ref n[1]);
                    ferro.x[0] = m[0];
                    ferro.z[0] = n[0];
                    ferro.x[1] = m[1];
                    ferro.z[1] = n[1];
                    Ferri.Add(ferro);
                }
                // The second diagonal runs from the pile near the corner x = dadoLx, y = dadoLy to
                // the pile near x = 0, y = 0. It is built with r1, rperp3, rperp4 and rpar1
                // exactly like the first band, so the two bands cross.
                b = 1; d = 5; c = 2; e = 2; o[0] = dadoLx - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Sin(Math.PI / 4); p[0] = dadoLy - RicoprPali - DiamPali / 2 + DiamPali / 2 * Math.Cos(Math.PI / 4);
                o[1] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Sin(Math.PI / 4); p[1] = RicoprPali + DiamPali / 2 - DiamPali / 2 * Math.Cos(Math.PI / 4);
                r1.set(o[0], p[0], o[1], p[1], false);
                if (NFerriBielle % 2 != 0)
                {
                    ferro = new FerroBase(b, d, c, Diam, e);
                    ferro.x[0] = o[0];
                    ferro.z[0] = p[0];
                    ferro.x[1] = o[1];
                    ferro.z[1] = p[1];
                    Ferri.Add(ferro);
                }
                rperp3.rettaPerp(o[0], p[0], r1); rperp4.rettaPerp(o[1], p[1], r1);
                for (a = 1; a <= f; a++)
                {
                    ferro = new FerroBase(b, d, c, Diam, e);
                    if (NFerriBielle % 2 != 0) i = o[0] - a * resto / Math.Cos(Math.PI / 4.0);
                    else
                        if (NFerriBielle % 2 == 0 && a == 1) i = o[0] - a * resto / Math.Cos(Math.PI / 4) / 2.0;
                    else
                            if (NFerriBielle % 2 == 0 && a > 1) i = o[0] - resto / Math.Cos(Math.PI / 4) / 2.0 - (a - 1) * resto / Math.Cos(Math.PI / 4);
                    j = p[0];
                    rpar1.rettaParall(i, j, r1);
                    rpar1.interseca(rperp3, ref m[0], ref n[0]); rpar1.interseca(rperp4, ref m[1], ref n[1]);
                    ferro.x[0] = m[0];
                    ferro.z[0] = n[0];
                    ferro.x[1] = m[1];
                    ferro.z[1] = n[1];
                    Ferri.Add(ferro);
                }
                for (a = 1; a <= g; a++)
                {
                    ferro = new FerroBase(b, d, c, Diam, e);
                    if (NFerriBielle % 2 != 0) i = o[0] + a * resto / Math.Cos(Math.PI / 4.0);
                    else
                        if (NFerriBielle % 2 == 0 && a == 1) i = o[0] + a * resto / (Math.Cos(Math.PI / 4) * 2.0);
                    else
                            if (NFerriBielle % 2 == 0 && a > 1) i = o[0] + resto / (Math.Cos(Math.PI / 4) * 2.0) + (a - 1) * resto / Math.Cos(Math.PI / 4);
                    j = p[0];
                    rpar1.rettaParall(i, j, r1);
                    rpar1.interseca(rperp3, ref m[0], ref n[0]); rpar1.interseca(rperp4, ref m[1], ref n[1]);
                    ferro.x[0] = m[0];
                    ferro.z[0] = n[0];
                    ferro.x[1] = m[1];
                    ferro.z[1] = n[1];
                    Ferri.Add(ferro);
                }
            }
            else if (SchemaPali == 1)
            {
                // Single row of piles: the bars run parallel to x between the covers copri and
                // dadoLx - copri. They step in z from RicoprPali by resto, so NFerriBielle bars
                // cover the width DiamPali. Copr is scaled by 1/100 here and in the other methods
                // before it is combined with the cap sizes.
                copri = Copr / 100.0;
                resto = t0 / (NFerriBielle - 1);
                b = 1; d = 5; c = 2; e = 2;
                m[0] = copri;
                m[1] = dadoLx - copri;
                for (a = 1; a <= NFerriBielle; a++)
                {
                    // With six bars and DiamPali 0.6, z takes RicoprPali plus 0, 0.12, 0.24, 0.36,
                    // 0.48 and 0.6, the same value at both ends.
                    n[0] = RicoprPali + (resto) * (a - 1);
                    n[1] = n[0];
                    ferro = new FerroBase(b, d, c, Diam, e);
                    ferro.x[0] = m[0];
                    ferro.z[0] = n[0];
                    ferro.x[1] = m[1];
                    ferro.z[1] = n[1];
                    Ferri.Add(ferro);
                }


            }
        }

        /// <summary>
        /// Adds bars seen in cross-section along direction dir, each a FerroBase with only its
        /// first point set: x[0] across the band and z[0] as the height. With pos 1 they go at the
        /// top, across the pier width pilLx starting at xpils. Any other pos puts them at the
        /// bottom, where a bar centre sits at the cover plus half the bar diameter. The spacing
        /// divides by ntot - 1, so it is finite only for ntot above 1.
        /// </summary>
        private void AssegnaTondiniPlintoPali(int dir, int pos, int ntot)
        {
            int a, b, c;
            double h;
            double copri = Copr / 100.0;
            double j, q;
            if (tipoArm == 2)
            {
                q = copri;
                if (dir == 0)
                    h = (dadoLx - copri * 2 - Diam / 2.0 / 1000 * 2) / (ntot - 1);
                else
                    h = (dadoLy - copri * 2 - Diam / 2.0 / 1000 * 2) / (ntot - 1);

                if (pos == 1)
                {
                    // The top height here includes dadoR in addition to dadoH, whereas the tipoArm
                    // 1 branch uses dadoH alone.
                    j = dadoH + dadoR - copri - Diam / 2.0 / 1000;
                    q = xpils;
                    h = (pilLx - Diam / 2.0 / 1000 * 2) / (ntot - 1);
                }
                else
                    j = copri + Diam / 2.0 / 1000;

                // tondino superiore dadoLx o dadoLy
                for (a = 1; a <= ntot; a++)
                {
                    b = 1;
                    c = 1;
                    ferro = new FerroBase(b, 4, dir, Diam, c);
                    ferro.x[0] = q + Diam / 2.0 / 1000 + h * (a - 1);
                    ferro.z[0] = j;
                    Ferri.Add(ferro);
                }
            }
            else if (tipoArm == 1)
            {
                // tipoArm 1 lays two groups of ntot bars, each spanning DiamPali. The first group
                // starts at RicoprPali.
                q = RicoprPali;
                h = (DiamPali - Diam / 2.0 / 1000 * 2) / (ntot - 1);

                if (pos == 1)
                {
                    j = dadoH - copri - Diam / 2.0 / 1000;
                    q = xpils;
                    h = (pilLx - Diam / 2.0 / 1000 * 2) / (ntot - 1);
                }
                else
                    j = copri + Diam / 2.0 / 1000;

                // tondino superiore dadoLx o dadoLy
                for (a = 1; a <= ntot; a++)
                {
                    b = 1;
                    c = 1;
                    ferro = new FerroBase(b, 4, dir, Diam, c);
                    ferro.x[0] = q + Diam / 2.0 / 1000 + h * (a - 1);
                    ferro.z[0] = j;
                    Ferri.Add(ferro);
                }
                // The two half-diameter terms cancel, so the second group starts at RicoprPali +
                // IntPali. With pos 1 it takes the same xpils and pilLx as the first group.
                q = RicoprPali + DiamPali / 2.0 + IntPali - DiamPali / 2.0;
                h = (DiamPali - Diam / 2.0 / 1000 * 2) / (ntot - 1);

                if (pos == 1)
                {
                    j = dadoH - copri - Diam / 2.0 / 1000;
                    q = xpils;
                    h = (pilLx - Diam / 2.0 / 1000 * 2) / (ntot - 1);
                }
                else
                    j = copri + Diam / 2.0 / 1000;

                // tondino superiore dadoLx o dadoLy
                for (a = 1; a <= ntot; a++)
                {
                    b = 1;
                    c = 1;
                    ferro = new FerroBase(b, 4, dir, Diam, c);
                    ferro.x[0] = q + Diam / 2.0 / 1000 + h * (a - 1);
                    ferro.z[0] = j;
                    Ferri.Add(ferro);
                }

            }
        }

        /// <summary>
        /// Adds the bars that run the full cap length along dir through AddFilante, with lungh set
        /// to dadoLx for dir 0 and dadoLy otherwise. There are FerriSup bars at height dadoH -
        /// copri and NFerriBielle bars, cast to int, at height copri. The last argument is 1 for
        /// the top call and 0 for the bottom call.
        /// </summary>
        private void AssegnaFilantiPlintoPali(int dir)
        {
            int a;
            double copri = Copr / 100.0;
            double lungh, htextra;
            if (dir == 0)
                lungh = dadoLx;
            else
                lungh = dadoLy;

            // ferri filanti superiori
            htextra = dadoH - copri;
            a = 1;
            AddFilante(dir, FerriSup, copri, lungh, htextra, a);


            // ferri filanti inferiori
            htextra = copri;
            a = 0;
            AddFilante(dir, (int)NFerriBielle, copri, lungh, htextra, a);

        }

        /// <summary>
        /// Checks the socket walls in both plan directions. Tx with My over the width bicLy, or Ty
        /// with Mx over bicLx, gives a linear pressure along the socket height bicH. The parts of
        /// that diagram above and below its zero give the resultants Ssup and Sinf, and stirrup
        /// counts are requested for the upper and lower bands. For each band the larger count of
        /// the two directions is kept, with its resultant, and the areas and stresses follow from
        /// it.
        /// </summary>
        private void VerificaBicchiere()
        {
            double coploc, forzaescorr, sigaf, copri;
            int ns = 0, ni = 0, ns1 = 0, ni1 = 0, nf;
            flagbicxo[0] = flagbicxo[1] = 0;
            // coploc is the clear gap added to each stirrup diameter when counting how many
            // stirrups fit in a band.
            coploc = 0.03;
            copri = Copr / 100.0;
            sigaf = bicSigmafAmm * 10.0;
            // ps and pi are the pressures at the top and bottom of the wall. Each is the mean Tx /
            // (bicLy·bicH) plus or minus the bending term M·(h/2)/I, with I = bicLy·bicH³/12.
            // Example: Tx 60, My 12, bicLy 1 and bicH 0.6 give a mean of 100 and I = 0.018. The
            // bending term is 12·0.3/0.018 = 200, so ps = 300 and pi = -100.
            double ps = Tx / (bicLy * bicH) + My * bicH / 2.0 / (bicLy * Math.Pow(bicH, 3.0) / 12.0);
            double pi = Tx / (bicLy * bicH) - My * bicH / 2.0 / (bicLy * Math.Pow(bicH, 3.0) / 12.0);
            double xzero, Sinf, Ssup;
            // With no pressure, the whole height counts as the upper band, flagbicxo[0] is set and
            // every resultant and count stays zero.
            if (ps == 0.0 && pi == 0.0)
            {
                xzero = bicH; flagbicxo[0] = 1; Ssup = 0; Sinf = 0; forzaescorr = 0; ns = ni = 0;
            }
            else if (ps - pi == 0.0)
            {
                xzero = bicH;
                flagbicxo[0] = 1;
                Ssup = Tx;
                Sinf = 0;
            }
            else
            {
                // xzero is where the linear diagram crosses zero, measured from the top: with ps
                // 300, pi -100 and bicH 0.6 it is 300·0.6/400 = 0.45. When ps and pi share a sign
                // it falls outside 0..bicH; for example, ps 100 and pi 50 give 1.2.
                xzero = ps * bicH / (ps - pi);
                // Ssup and Sinf are triangle areas times the width. With the numbers above, Ssup =
                // 300·0.45·1/2 = 67.5 and Sinf = -100·0.15·1/2 = -7.5. Sinf keeps its sign; the
                // stresses below take the absolute value.
                Ssup = ps * xzero * bicLy / 2.0;
                Sinf = pi * (bicH - xzero) * bicLy / 2.0;
            }
            // forzaescorr is Ssup divided by √2·sigaf, sigaf being bicSigmafAmm scaled by 10. It
            // reaches GetNumFerri multiplied by 10^4, together with the number of stirrups that
            // fit.
            forzaescorr = Ssup / (Math.Sqrt(2) * sigaf);
            if (xzero != 0.0)
                nf = (int)((xzero - copri * 2) / (bicDiamS / 1000.0 + coploc));
            else
                nf = 0;
            double diam = bicDiamS;
            GetNumFerri(diam, nf, forzaescorr * Math.Pow(10, 4), ref ns);
            double forzascorrInf = Sinf / (Math.Sqrt(2) * sigaf);
            // The lower band height is bicH - xzero, and a band within 1e-3 of zero is counted as
            // holding no stirrups.
            if (Math.Abs(bicH - xzero) > 1e-3)
                nf = (int)((bicH - xzero - copri * 2) / (bicDiamS / 1000.0 + coploc));
            else
                nf = 0;
            diam = bicDiamS;
            GetNumFerri(diam, nf, forzaescorr * Math.Pow(10, 4), ref ni);
            bicps[0] = ps;
            bicpi[0] = pi;
            bicxzero[0] = xzero;


            // The same steps for the other direction use Ty with Mx on the width bicLx, and their
            // results go to index 1 of bicps, bicpi, bicxzero and flagbicxo.
            double ps1 = Ty / (bicLx * bicH) + Mx * bicH / 2.0 / (bicLx * Math.Pow(bicH, 3.0) / 12.0);
            double pi1 = Ty / (bicLx * bicH) - Mx * bicH / 2.0 / (bicLx * Math.Pow(bicH, 3.0) / 12.0);
            double xzero1, Sinf1, Ssup1;
            if (ps1 == 0.0 && pi1 == 0.0)
            {
                xzero1 = bicH; flagbicxo[1] = 1; Ssup1 = Sinf1 = 0; forzaescorr = 0; ns1 = ni1 = 0;
            }
            else if (ps1 - pi1 == 0.0)
            {
                xzero1 = bicH;
                flagbicxo[1] = 1;
                Ssup1 = Ty;
                Sinf1 = 0;
            }
            else
            {
                xzero1 = ps1 * bicH / (ps1 - pi1);
                Ssup1 = ps1 * xzero1 * bicLx / 2.0;
                Sinf1 = pi1 * (bicH - xzero1) * bicLx / 2.0;
            }
            forzaescorr = Ssup1 / (Math.Sqrt(2) * sigaf);
            if (xzero1 != 0.0)
                nf = (int)((xzero1 - copri * 2) / (bicDiamS / 1000.0 + coploc));
            else
                nf = 0;
            diam = bicDiamS;
            GetNumFerri(diam, nf, forzaescorr * Math.Pow(10, 4), ref ns1);
            forzascorrInf = Sinf1 / (Math.Sqrt(2) * sigaf);
            if (Math.Abs(bicH - xzero1) > 1e-3)
                nf = (int)((bicH - xzero1 - copri * 2) / (bicDiamS / 1000.0 + coploc));
            else
                nf = 0;
            diam = bicDiamS;
            GetNumFerri(diam, nf, forzaescorr * Math.Pow(10, 4), ref ni1);
            bicps[1] = ps1;
            bicpi[1] = pi1;
            bicxzero[1] = xzero1;

            // Each band keeps the larger count of the two directions, and a tie keeps the first
            // direction. bicxo follows the choice made for the upper band only.
            if (ns >= ns1)
            {
                bicStaffeSup = ns;
                bicSsup = Ssup;
                bicxo = xzero;
            }
            else
            {
                bicStaffeSup = ns1;
                bicSsup = Ssup1;
                bicxo = xzero1;
            }
            if (ni >= ni1)
            {
                bicStaffeInf = ni;
                bicSinf = Sinf;
            }
            else
            {
                bicStaffeInf = ni1;
                bicSinf = Sinf1;
            }
            // Each area is the count × π d²/4, with bicDiamS scaled by 1/10: nine stirrups with
            // bicDiamS 10 give 9·π·1²/4 ≈ 7.07.
            bicAfsSup = bicStaffeSup * Math.PI * Math.Pow(bicDiamS / 10, 2) / 4;
            bicAfsInf = bicStaffeInf * Math.PI * Math.Pow(bicDiamS / 10, 2) / 4;

            // Stress is |S·1000/√2| divided by the area, and a zero area gives zero stress instead
            // of a division by zero.
            if (bicAfsSup != 0) bicSigmaStSup = Math.Abs(bicSsup * 1000 / Math.Sqrt(2) / bicAfsSup); else bicSigmaStSup = 0.0;
            if (bicAfsInf != 0) bicSigmaStInf = Math.Abs(bicSinf * 1000 / Math.Sqrt(2) / bicAfsInf); else bicSigmaStInf = 0.0;

            bicFerriFlesX = GetBicchereNumFerri();
            // The y-direction bar count is always four less than the x count returned by
            // GetBicchereNumFerri.
            bicFerriFlesY = bicFerriFlesX - 4;
        }

        /// <summary>
        /// Lays out the socket bars in a fixed order: plan stirrups, then plan bars for directions
        /// 0 and 1 at pos 1 and pos 0, then section stirrups and section bars for both directions.
        /// It reads bicFerriFlesX and bicFerriFlesY. Through AssegnaFerriPiantaBicchiere it also
        /// reads bicStaffeInf and bicStaffeSup. VerificaBicchiere assigns all four.
        /// </summary>
        private void AssegnaFerriBicchiere()
        {
            AssegnaFerriPiantaBicchiere();
            AssegnaTondiniPiantaBicchiere(0, 1, (int)bicFerriFlesX);
            AssegnaTondiniPiantaBicchiere(0, 0, (int)bicFerriFlesX);
            AssegnaTondiniPiantaBicchiere(1, 1, (int)bicFerriFlesY);
            AssegnaTondiniPiantaBicchiere(1, 0, (int)bicFerriFlesY);
            AssegnaFerriSezioneBicchiere(0);
            AssegnaFerriSezioneBicchiere(1);
            AssegnaTondiniSezioneBicchiere(0);
            AssegnaTondiniSezioneBicchiere(1);
        }

        /// <summary>
        /// Adds the socket stirrups in plan to FerriBicchiere as polylines, with plan y stored in
        /// z. The lower set uses the wall thickness bicSpessInf and the count bicStaffeInf; the
        /// upper set repeats the same shapes with bicSpessSup and bicStaffeSup. Each shape is added
        /// twice, with the second constructor argument 0 and 6 for the lower set, or 1 and 7 for
        /// the upper. The copies of the open shapes are shifted outward from the socket by twice
        /// the wall thickness, while the closed rings repeat the same points.
        /// </summary>
        private void AssegnaFerriPiantaBicchiere()
        {
            int a, b, c;
            double inc, copri, x1, y1, aggiuntapos;
            double[] x = new double[5], y = new double[5];
            copri = Copr / 100.0;
            // definisce X1 e Y1 rispetto al centro grafico
            x1 = xpil - bicLx / 2 - bicSpessInf;
            y1 = ypil + bicLy / 2 + bicSpessInf;
            // staffe inferiori
            c = bicStaffeInf;
            b = 2;
            inc = bicDiamS;
            // spirale esterna
            a = 5;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[1] = y1 - copri;
            x[2] = x[1];
            y[2] = y1 - bicLy - 2 * bicSpessInf + copri;
            x[3] = x[0];
            y[3] = y[2];
            x[4] = x[0];
            y[4] = y1 - copri;
            // The loop copies only the first a points, so for four-point shapes the leftover fifth
            // entry of x and y is never used.
            ferrobic = new FerroBicchiere(c, 0, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // staffe inferiori
            // spirale intermedia
            a = 5;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[1] = y1 - copri;
            x[2] = x[1];
            y[2] = y1 - bicLy - 2 * bicSpessInf + copri;
            x[3] = x[0];
            y[3] = y[2];
            x[4] = x[0];
            y[4] = y1 - copri;
            ferrobic = new FerroBicchiere(c, 6, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // presenti staffe esterne interne sotto
            a = (int)4;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x[0];
            y[1] = y1 - bicSpessInf + copri;
            x[2] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 0, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // staffe inferiori inferiori presenti staffe interne esternee interne sotto
            a = (int)4;
            // This copy is moved by +2·bicSpessInf in y, outside the socket outline.
            aggiuntapos = 2 * bicSpessInf;
            x[0] = x1 + copri;
            y[0] = y1 - copri + aggiuntapos;
            x[1] = x[0];
            y[1] = y1 - bicSpessInf + copri + aggiuntapos;
            x[2] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 6, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // barrette dx
            a = (int)4;
            // Right wall: from the outer face less copri to copri inside the inner face at x1 +
            // bicLx + bicSpessInf, over the full outline height. Its copy moves by +2·bicSpessInf
            // in x.
            x[0] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + bicSpessInf + copri;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessInf - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 0, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // barrette dx inferiori ac
            a = (int)4;
            aggiuntapos = 2 * bicSpessInf;
            x[0] = x1 + bicLx + 2 * bicSpessInf - copri + aggiuntapos;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + bicSpessInf + copri + aggiuntapos;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessInf - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 6, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // barrette in basso
            a = (int)4;
            // Bottom wall: from the lower outer face plus copri to copri inside the inner face at
            // y1 - bicLy - bicSpessInf. Its copy moves by -2·bicSpessInf in y.
            x[0] = x1 + copri;
            y[0] = y1 - bicLy - 2 * bicSpessInf + copri;
            x[1] = x[0];
            y[1] = y1 - bicLy - bicSpessInf - copri;
            x[2] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 0, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // barrette in basso inferiori
            a = (int)4;
            aggiuntapos = 2 * bicSpessInf;
            x[0] = x1 + copri;
            y[0] = y1 - bicLy - 2 * bicSpessInf + copri - aggiuntapos;
            x[1] = x[0];
            y[1] = y1 - bicLy - bicSpessInf - copri - aggiuntapos;
            x[2] = x1 + bicLx + 2 * bicSpessInf - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 6, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // staffe barrette sx
            a = (int)4;
            // Left wall: from x1 + copri to the inner face at x1 + bicSpessInf less copri. Its
            // copy moves by -2·bicSpessInf in x.
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicSpessInf - copri;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessInf - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 0, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // staffe barrette sx inferiori
            a = (int)4;
            aggiuntapos = 2 * bicSpessInf;
            x[0] = x1 + copri - aggiuntapos;
            y[0] = y1 - copri;
            x[1] = x1 + bicSpessInf - copri - aggiuntapos;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessInf - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 6, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // definisce X1 e Y1 rispetto al centro grafico
            x1 = xpil - bicLx / 2 - bicSpessSup;
            y1 = ypil + bicLy / 2 + bicSpessSup;
            // staffe superiori
            c = c = bicStaffeSup;
            b = 2;
            inc = bicDiamS;
            // spirale esterna
            a = 5;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[1] = y1 - copri;
            x[2] = x[1];
            y[2] = y1 - bicLy - 2 * bicSpessSup + copri;
            x[3] = x[0];
            y[3] = y[2];
            x[4] = x[0];
            y[4] = y1 - copri;
            ferrobic = new FerroBicchiere(c, 1, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // spirale intermedia
            a = 5;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[1] = y1 - copri;
            x[2] = x[1];
            y[2] = y1 - bicLy - 2 * bicSpessSup + copri;
            x[3] = x[0];
            y[3] = y[2];
            x[4] = x[0];
            y[4] = y1 - copri;
            ferrobic = new FerroBicchiere(c, 7, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // presenti staffe esterne interne sopra
            a = (int)4;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x[0];
            y[1] = y1 - bicSpessSup + copri;
            x[2] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 1, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // staffe superiori inferiori presenti staffe interne esternee interne sotto
            a = (int)4;
            aggiuntapos = 2 * bicSpessSup;
            x[0] = x1 + copri;
            y[0] = y1 - copri + aggiuntapos;
            x[1] = x[0];
            y[1] = y1 - bicSpessSup + copri + aggiuntapos;
            x[2] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 7, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // barrette dx
            a = (int)4;
            x[0] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + bicSpessSup + copri;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessSup - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 1, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // barrette dx inferiori ac
            a = (int)4;
            aggiuntapos = 2 * bicSpessSup;
            x[0] = x1 + bicLx + 2 * bicSpessSup - copri + aggiuntapos;
            y[0] = y1 - copri;
            x[1] = x1 + bicLx + bicSpessSup + copri + aggiuntapos;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessSup - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 7, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // barrette in basso
            a = (int)4;
            x[0] = x1 + copri;
            y[0] = y1 - bicLy - 2 * bicSpessSup + copri;
            x[1] = x[0];
            y[1] = y1 - bicLy - bicSpessSup - copri;
            x[2] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 1, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // barrette in basso inferiori
            a = (int)4;
            aggiuntapos = 2 * bicSpessSup;
            x[0] = x1 + copri;
            y[0] = y1 - bicLy - 2 * bicSpessSup + copri - aggiuntapos;
            x[1] = x[0];
            y[1] = y1 - bicLy - bicSpessSup - copri - aggiuntapos;
            x[2] = x1 + bicLx + 2 * bicSpessSup - copri;
            y[2] = y[1];
            x[3] = x[2];
            y[3] = y[0];
            ferrobic = new FerroBicchiere(c, 7, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // staffe barrette sx
            a = (int)4;
            x[0] = x1 + copri;
            y[0] = y1 - copri;
            x[1] = x1 + bicSpessSup - copri;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessSup - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 1, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            // staffe barrette sx inferiori
            a = (int)4;
            aggiuntapos = 2 * bicSpessSup;
            x[0] = x1 + copri - aggiuntapos;
            y[0] = y1 - copri;
            x[1] = x1 + bicSpessSup - copri - aggiuntapos;
            y[1] = y[0];
            x[2] = x[1];
            y[2] = y1 - 2 * bicSpessSup - bicLy + copri;
            x[3] = x[0];
            y[3] = y[2];
            ferrobic = new FerroBicchiere(c, 7, b, inc, a);
            for (int i = 1; i <= a; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = y[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

        }

    }

}
