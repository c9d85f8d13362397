/*
 * Builds the reinforcing bars of a footing as FerroBase polylines and appends them to the shared
 * Ferri list, reading the block and pillar dimensions held in the class's fields. AddSagomatoD,
 * AddFilante and AssegnaTondini create bars directly from those dimensions. AssegnaFerriPianta
 * derives plan bars from bars already in Ferri by keeping their vertices whose z equals Co.
 * CorreggiCoordinateFerriPianta then spaces the plan bars of one direction into evenly spaced
 * slots between the pillar edges. PosizionaFerriPianta looks for bars lying at ypils and ypild,
 * which only those slots produce here, so it has to run after CorreggiCoordinateFerriPianta. Every
 * method overwrites the shared ferro field, and the line objects r, rpar, ro and rv are reset
 * before each use, so none of them carries a value from one call to the next.
 */
namespace selbeZa
{
    public partial class Plinto
    {
        /// <summary>
        /// Builds one running bar of up to six vertices along dir and appends it to Ferri. xs and
        /// xd bound the working stretch, and the bar extends Anc beyond each of them. Where that
        /// extension would pass the cover limit Co or lungh − Co, the bar stops at the limit and
        /// the leftover length becomes a vertical leg. pos 0 turns the legs up from quota and pos 1
        /// turns them down. pos 1 with a nonzero dadoR follows the sloped top instead of quota.
        /// </summary>
        private void AddFilante(int dir, int numf, double xs, double xd, double quota, int pos)
        {
            int i = 0, npunti;

            int d1 = 0, d2 = 0;
            // Six slots are enough because the longest case below has two end legs plus four
            // points on the run.
            double[] xp = new double[6], zp = new double[6];

            // h is read only by the sloped-top branch.
            double Co = Copr / 100, h = dadoH;

            // A top bar on a block with no slope (dadoR == 0) is laid out like a bottom bar, only
            // with its legs reversed.
            if (pos == 0 || (pos == 1 && dadoR == 0))
            {
                double lungh;
                if (dir == 0) lungh = dadoLx; else lungh = dadoLy;

                double s;
                // The sign of s sets the direction of a full-length end leg: up for pos 0, down
                // for pos 1.
                if (pos == 0) s = Anc; else s = Anc * -1;

                i = numf;

                // Case 1: both extensions pass the cover limits, so both ends get legs. For
                // example, with Co 0.05, Anc 0.3, lungh 2.0, xs 0.2, xd 1.9 and quota 0.1, xs −
                // Anc = −0.1 < 0.05 and xd + Anc = 2.2 > 1.95. This gives six points with a left
                // leg up to 0.25 and a right leg up to 0.35.
                if (System.Math.Abs(xs - Co) > 0.001 && xs - Anc < Co && System.Math.Abs(lungh - Co - xd) > 0.001 &&
                    (xd + Anc) > (lungh - Co))
                {
                    npunti = 6;
                    // The left leg takes what is left of Anc after the horizontal run from xs back
                    // to Co, that is Anc − (xs − Co): 0.3 − 0.15 = 0.15 in the example.
                    xp[0] = Co; zp[0] = quota + (s - (xs - Co));
                    xp[1] = Co; zp[1] = quota;
                    xp[2] = xs; zp[2] = quota;
                    // d1 and d2 bracket the segment from xs to xd. They are later stored in nv1
                    // and nv2, and the length sum below uses them.
                    d1 = 3; xp[3] = xd; zp[3] = quota;
                    d2 = 4; xp[4] = lungh - Co; zp[4] = quota;
                    xp[5] = lungh - Co; zp[5] = quota + (xd + Anc - (lungh - Co));
                }
                else if (System.Math.Abs(xs - Co) > 0.001 && xs - Anc < Co && System.Math.Abs(lungh - Co - xd) > 0.001 &&
                    (xd + Anc) < (lungh - Co))
                {
                    // Case 2: only the left extension passes Co, so the right end ends straight at
                    // xd + Anc.
                    npunti = 5;
                    xp[0] = Co; zp[0] = quota + (s - (xs - Co));
                    xp[1] = Co; zp[1] = quota;
                    xp[2] = xs; zp[2] = quota;
                    d1 = 3; xp[3] = xd; zp[3] = quota;
                    d2 = 4; xp[4] = xd + Anc; zp[4] = quota;
                }
                else if (System.Math.Abs(xs - Co) > 0.001 && xs - Anc > Co && System.Math.Abs(lungh - Co - xd) > 0.001 &&
                    (xd + Anc) > (lungh - Co))
                {
                    // Case 3: only the right extension passes lungh − Co, so the left end starts
                    // straight at xs − Anc.
                    npunti = 5;
                    xp[0] = xs - Anc; zp[0] = quota;
                    xp[1] = xs; zp[1] = quota;
                    d1 = 2; xp[2] = xd; zp[2] = quota;
                    d2 = 3; xp[3] = lungh - Co; zp[3] = quota;
                    xp[4] = lungh - Co; zp[4] = quota + (xd + Anc - (lungh - Co));
                }
                else
                {
                    // Fallback for every remaining layout. It covers xs lying on Co within 0.001,
                    // xd lying on lungh − Co, both extensions fitting inside the limits, and exact
                    // ties in the comparisons above.
                    npunti = 4;
                    if (System.Math.Abs(xs - Co) < 0.001)
                    {
                        // With xs already on the cover line, the whole anchorage s is turned into
                        // a vertical leg there.
                        xp[0] = xs; zp[0] = quota + s;
                        xp[1] = xs; zp[1] = quota;
                        d1 = 2;
                    }
                    else
                    {
                        xp[0] = xs - Anc; zp[0] = quota;
                        xp[1] = xs; zp[1] = quota;
                        d1 = 2;
                    }

                    // Here xd at or beyond lungh − Co is clipped to that limit and given a full
                    // leg s. Because of this the clipped run can be shorter than xd − xs.
                    if (xd >= lungh - Co)
                    {
                        xp[2] = lungh - Co; zp[2] = quota;
                        d2 = 3;
                        xp[3] = xp[2]; zp[3] = quota + s;
                    }
                    else
                    {
                        xp[2] = xd; zp[2] = quota;
                        d2 = 3;
                        if (xd + Anc < lungh - Co)
                        {
                            xp[3] = xd + Anc; zp[3] = quota;
                        }
                        else
                        {
                            // The leftover past lungh − Co becomes a leg whose sign follows pos,
                            // up for bottom bars and down for top bars.
                            xp[3] = lungh - Co;
                            if (pos == 0)
                                zp[3] = quota + (xd + Anc - (lungh - Co));
                            else
                                zp[3] = quota - (xd + Anc - (lungh - Co));
                        }
                    }
                }

                // Top bars are always tipo 2. Bottom bars become tipo 7 or tipo 3 depending on
                // their working length.
                int tipo;
                if (pos == 1)
                    tipo = 2;
                else
                {
                    //calcolo sviluppo lineare
                    double lungh1 = 0;
                    // In all four flat cases d2 is d1 + 1, so this loop adds the single segment
                    // from vertex d1 − 1 to vertex d1. That segment is the horizontal run from xs
                    // to xd, or to the clipped end.
                    for (int j = d1; j < d2; j++)
                    {
                        double lungh2 = System.Math.Sqrt(System.Math.Pow(System.Math.Abs(xp[j] - xp[j - 1]), 2) +
                            System.Math.Pow(System.Math.Abs(zp[j] - zp[j - 1]), 2));
                        lungh1 = lungh1 + lungh2;
                    }

                    // A working run shorter than the clear width (side minus two covers) by more
                    // than 0.0001 gives tipo 7; otherwise tipo 3. In the case 1 example, 2.0 − 0.1
                    // − 1.7 = 0.2, so tipo 7.
                    if (dir == 0)
                    {
                        if ((dadoLx - 2 * Co - lungh1) > 0.0001)
                            tipo = 7;
                        else
                            tipo = 3;
                    }
                    else
                    {
                        if ((dadoLy - 2 * Co - lungh1) > 0.0001)
                            tipo = 7;
                        else
                            tipo = 3;
                    }
                }

                // Only the first npunti entries of xp and zp are copied, so unused slots left over
                // from a shorter case never reach the bar.
                ferro = new FerroBase(i, tipo, dir, Diam, npunti);
                for (int j = 1; j <= npunti; j++)
                {
                    ferro.x[j - 1] = xp[j - 1];
                    ferro.z[j - 1] = zp[j - 1];
                }
                Ferri.Add(ferro);
                // nv1 and nv2 are set after the Add call, but they still reach the listed bar
                // because ferro is that same object.
                ferro.nv1 = d1;
                ferro.nv2 = d2;
            }
            else if (pos == 1 && dadoR != 0)
            {
                // Sloped top: the bar follows both sloped faces and the flat part under the
                // pillar, all at distance Co inside. Each end then gets a hook pointing down by
                // Anc.
                double a, b, yi, yf, xi, xf;

                double u = 0, v = 0, x2 = 0, t2 = 0, y2 = 0, z2 = 0, xa = 0, ya = 0;
                npunti = 6;
                if (dir == 0)
                {
                    // xp[0] is overwritten a few lines below, once the left leg's top point is
                    // known.
                    xp[0] = Co; zp[0] = Co;
                    d1 = 1;
                    // r is set from the left edge at height h to the pillar's left edge at the top
                    // level dadoH + dadoR, which traces the left sloped face.
                    r.set(0, h, xpils, dadoH + dadoR, false);
                    b = System.Math.Atan2(dadoR, (xpils));
                    // The point passed to rettaParall is shifted by Co / cos(b), where b is the
                    // angle of the slope, measured with atan2, against the horizontal.
                    yf = h - Co / (System.Math.Cos(b));
                    xf = 0 + Co / (System.Math.Cos(b));
                    rpar.rettaParall(xf, yf, r);
                    // ro is the horizontal line at Co below the flat top between xpils and xpild.
                    // Its crossing with rpar gives the upper left corner of the bar.
                    ro.set(xpils, dadoH + dadoR - Co, xpild, dadoH + dadoR - Co, false);
                    ro.interseca(rpar, ref x2, ref t2);
                    // rv is the vertical line at x = Co. Its crossing with rpar gives the point
                    // where the left slope meets the left leg.
                    rv.set(Co, Co, Co, dadoH, false);
                    rv.interseca(rpar, ref u, ref v);
                    xp[1] = u; zp[1] = v;
                    // The hook goes down from the leg point by Anc, so zp[0] = v − Anc.
                    xp[0] = u; zp[0] = zp[1] - Anc;
                    xp[2] = x2; zp[2] = t2;

                    // Here d1 = 3 and d2 = 4 bracket the flat top run between the two upper
                    // corners.
                    d1 = 3;
                    // The right side mirrors the left: the face from the pillar's right edge down
                    // to dadoLx at height dadoH, the same Co / cos(a) shift, and the vertical at
                    // dadoLx − Co.
                    r.set(xpild, dadoH + dadoR, dadoLx, dadoH, false);
                    a = System.Math.Atan2(dadoR, (dadoLx - xpild));
                    yi = h - Co / (System.Math.Cos(a));
                    xi = dadoLx - Co / (System.Math.Cos(a));
                    rpar.rettaParall(xi, yi, r);
                    ro.interseca(rpar, ref y2, ref z2);
                    rv.set(dadoLx - Co, Co, dadoLx - Co, dadoH, false);
                    rv.interseca(rpar, ref xa, ref ya);
                    xp[3] = y2; zp[3] = z2;
                    d2 = 4; xp[4] = xa; zp[4] = ya;
                    xp[5] = xa; zp[5] = zp[4] - Anc;

                }
                else
                {
                    // The dir 1 branch uses the same construction with ypils, ypild and dadoLy. It
                    // does not assign d1 or d2, so they keep their initial 0.
                    r.set(0, h, ypils, dadoH + dadoR, false);
                    b = System.Math.Atan2(dadoR, (ypils));
                    yf = h - Co / (System.Math.Cos(b));
                    xf = 0 + Co / (System.Math.Cos(b));
                    rpar.rettaParall(xf, yf, r);
                    ro.set(ypils, dadoH + dadoR - Co, ypild, dadoH + dadoR - Co, false);
                    ro.interseca(rpar, ref x2, ref t2);
                    rv.set(Co, Co, Co, dadoH, false);
                    rv.interseca(rpar, ref u, ref v);
                    xp[1] = u; zp[1] = v;
                    xp[0] = u; zp[0] = zp[1] - Anc;
                    xp[2] = x2; zp[2] = t2;

                    r.set(ypild, dadoH + dadoR, dadoLy, dadoH, false);
                    a = System.Math.Atan2(dadoR, (dadoLy - ypild));
                    yi = h - Co / (System.Math.Cos(a));
                    xi = dadoLy - Co / (System.Math.Cos(a));
                    rpar.rettaParall(xi, yi, r);
                    ro.interseca(rpar, ref y2, ref z2);
                    rv.set(dadoLy - Co, Co, dadoLy - Co, dadoH, false);
                    rv.interseca(rpar, ref xa, ref ya);
                    xp[3] = y2; zp[3] = z2;
                    xp[4] = xa; zp[4] = ya;
                    xp[5] = xa; zp[5] = zp[4] - Anc;
                }
                // A sloped top bar is always tipo 2.
                int tipo = 2;
                ferro = new Plinto.FerroBase(i, tipo, dir, Diam, npunti);
                for (int j = 1; j <= npunti; j++)
                {
                    ferro.x[j - 1] = xp[j - 1];
                    ferro.z[j - 1] = zp[j - 1];
                }
                Ferri.Add(ferro);
                ferro.nv1 = d1;
                ferro.nv2 = d2;
            }
        }
        /// <summary>
        /// Adds plan bars according to the reinforcement kind arm. nsx and nsy switch on plan
        /// copies of the shaped tipo 1 bars. arm 3 adds nferrix and nferriy straight tipo 5 bars
        /// across the full width. arm 4 adds tipo 5 plan copies of the tipo 3 and tipo 7 running
        /// bars. All new bars are appended to Ferri; their positions across the block are assigned
        /// later by CorreggiCoordinateFerriPianta.
        /// </summary>
        private void AssegnaFerriPianta(int arm, int nferrix, int nferriy, int nsx, int nsy)
        {
            int i, k, npunti, tipo, dir;
            double Co = Copr / 100;

            double[] xp = new double[6], zp = new double[6];

            //aggiunge al piano i ferri laterali sagomati
            npunti = 2;

            // Each tipo 1 bar along x yields nferri two-point tipo 6 bars. Their two points are
            // the bar's vertices lying exactly at z = Co.
            if (nsx > 0)
            {
                tipo = 6;
                // Ferri.Count is re-read on each pass, so bars appended inside the loop are
                // visited too. Being tipo 6, they never match the test below.
                for (i = 1; i <= Ferri.Count; i++)
                {
                    ferro = (FerroBase)Ferri[i - 1];
                    if (ferro.tipo == 1 && ferro.dir == 0)
                    {
                        int nf = ferro.nferri;
                        // From the second copy on, ferro is the bar just created. Its two points
                        // already have z = Co, so every copy receives the same two points.
                        for (int j = 1; j <= nf; j++)
                        {
                            int n = 0;
                            for (k = 1; k <= ferro.nv; k++)
                            {
                                // The comparison uses exact equality. It works because
                                // AddSagomatoD writes Co itself as the z of its bottom vertices.
                                if (ferro.z[k - 1] == Co)
                                {
                                    n = n + 1;
                                    xp[n - 1] = ferro.x[k - 1];
                                    zp[n - 1] = ferro.z[k - 1];
                                }
                            }

                            dir = 0;
                            tipo = 6;
                            // Only the first two collected points are copied, since npunti is 2
                            // here.
                            ferro = new FerroBase(1, tipo, dir, Diam, npunti);
                            for (n = 1; n <= npunti; n++)
                            {
                                ferro.x[n - 1] = xp[n - 1];
                                ferro.z[n - 1] = zp[n - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
            }

            // Same as the x block, for tipo 1 bars along y.
            if (nsy > 0)
            {
                tipo = 6;
                for (i = 1; i <= Ferri.Count; i++)
                {
                    ferro = (FerroBase)Ferri[i - 1];
                    if (ferro.tipo == 1 && ferro.dir == 1)
                    {
                        int nf = ferro.nferri;
                        for (int j = 1; j <= nf; j++)
                        {
                            int n = 0;
                            for (k = 1; k <= ferro.nv; k++)
                            {
                                if (ferro.z[k - 1] == Co)
                                {
                                    n = n + 1;
                                    xp[n - 1] = ferro.x[k - 1];
                                    zp[n - 1] = ferro.z[k - 1];
                                }
                            }

                            dir = 1;
                            tipo = 6;
                            ferro = new FerroBase(1, tipo, dir, Diam, npunti);
                            for (n = 1; n <= npunti; n++)
                            {
                                ferro.x[n - 1] = xp[n - 1];
                                ferro.z[n - 1] = zp[n - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
            }

            //aggiunge ferri di filo liscio tipo = 5
            if (arm == 3)
            {
                i = 1;
                tipo = 5;
                dir = 0;
                npunti = 2;
                for (k = 1; k <= nferrix; k++)
                {
                    ferro = new FerroBase(i, tipo, dir, Diam, npunti);
                    xp[0] = Co;
                    zp[0] = Co;
                    xp[1] = dadoLx - Co;
                    zp[1] = Co;
                    ferro.x[0] = xp[0];
                    ferro.z[0] = zp[0];
                    ferro.x[1] = xp[1];
                    ferro.z[1] = zp[1];

                    Ferri.Add(ferro);
                }
            }

            // The y bars span dadoLy instead of dadoLx.
            if (arm == 3)
            {
                i = 1;
                tipo = 5;
                dir = 1;
                npunti = 2;

                for (k = 1; k <= nferriy; k++)
                {
                    ferro = new FerroBase(i, tipo, dir, Diam, npunti);
                    xp[0] = Co;
                    zp[0] = Co;
                    xp[1] = dadoLy - Co;
                    zp[1] = Co;
                    ferro.x[0] = xp[0];
                    ferro.z[0] = zp[0];
                    ferro.x[1] = xp[1];
                    ferro.z[1] = zp[1];

                    Ferri.Add(ferro);
                }

            }

            //aggiunge ferri filanti
            if (arm == 4)
            {
                // Count is re-read on each pass. The tipo 5 bars appended inside the loop are
                // visited but never match.
                for (int m = 1; m <= Ferri.Count; m++)
                {
                    ferro = (FerroBase)Ferri[m - 1];
                    if ((ferro.tipo == 3 && ferro.dir == 0) || (ferro.tipo == 7 && ferro.dir == 0))
                    {
                        int nn = 0;
                        npunti = 0;
                        for (k = 1; k <= ferro.nv; k++)
                        {
                            if (ferro.z[k - 1] == Co)
                            {
                                nn = nn + 1;
                                npunti = npunti + 1;
                                xp[nn - 1] = ferro.x[k - 1];
                                zp[nn - 1] = ferro.z[k - 1];
                            }
                        }
                        // jj is read before ferro is reassigned in the loop below, so the number
                        // of copies comes from the source bar.
                        int jj = ferro.nferri;
                        i = 1;
                        tipo = 5;
                        dir = 0;

                        for (int j = 1; j <= jj; j++)
                        {
                            ferro = new FerroBase(i, tipo, dir, Diam, npunti);
                            for (nn = 1; nn <= npunti; nn++)
                            {
                                ferro.x[nn - 1] = xp[nn - 1];
                                ferro.z[nn - 1] = zp[nn - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }

                for (int m = 1; m <= Ferri.Count; m++)
                {
                    ferro = (FerroBase)Ferri[m - 1];
                    if ((ferro.tipo == 3 && ferro.dir == 1) || (ferro.tipo == 7 && ferro.dir == 1))
                    {
                        int nn = 0;
                        npunti = 0;
                        for (k = 1; k <= ferro.nv; k++)
                        {
                            if (ferro.z[k - 1] == Co)
                            {
                                nn = nn + 1;
                                npunti = npunti + 1;
                                xp[nn - 1] = ferro.x[k - 1];
                                zp[nn - 1] = ferro.z[k - 1];
                            }
                        }
                        int jj = ferro.nferri;
                        i = 1;
                        tipo = 5;
                        dir = 1;

                        for (int j = 1; j <= jj; j++)
                        {
                            ferro = new FerroBase(i, tipo, dir, Diam, npunti);
                            for (nn = 1; nn <= npunti; nn++)
                            {
                                ferro.x[nn - 1] = xp[nn - 1];
                                ferro.z[nn - 1] = zp[nn - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spreads the plan bars of one direction evenly between the pillar edges (ypils to ypild
        /// for dir 0, xpils to xpild for dir 1). The shaped tipo 6 bars fill a central block of
        /// slots, and the tipo 5 bars fill the slots on either side of it. The cross position is
        /// stored in z for dir 0 and in x for dir 1.
        /// </summary>
        private void CorreggiCoordinateFerriPianta(int dir)
        {
            int i;
            int j;
            int jump;
            int nn = 0, ns = 0;
            int nv;
            int sp, n1;
            double d;
            double[] xx = new double[6], zz = new double[6];

            // Only tipoArm 3 and 4 set the counts. Straight bars come from nfx/nfy for tipoArm 3
            // and from nfilx/nfily for tipoArm 4; shaped bars come from nsagx/nsagy in both cases.
            if (dir == 0 && tipoArm == 3)
            {
                nn = nfx;
                ns = nsagx;
            }
            else if (dir == 0 && tipoArm == 4)
            {
                nn = nfilx;
                ns = nsagx;
            }
            else if (dir == 1 && tipoArm == 3)
            {
                nn = nfy;
                ns = nsagy;
            }
            else if (dir == 1 && tipoArm == 4)
            {
                nn = nfily;
                ns = nsagy;
            }
            n1 = nn + ns;

            if (dir == 0)
            {
                // The spacing d divides the pillar width into n1 − 1 gaps. For example, with nn 4,
                // ns 2, ypils 0.2 and ypild 0.7: n1 = 6 and d = 0.1.
                d = (ypild - ypils) / (n1 - 1); //interasse fra ferri diritti
            }
            else
            {
                d = (xpild - xpils) / (n1 - 1); //interasse fra ferri diritti
            }

            // intf is compared against d * 100. After SetError the method keeps going and still
            // places the bars.
            if (d * 100 < intf)
            {
                SetError("Sezione insufficiente");
            }

            jump = 0;

            double p1;
            double p2;
            if (dir == 0)
            {
                p2 = ypils;
            }
            else
            {
                p2 = xpils;
            }

            // nn is an int, so nn / 2 already truncates. p1 is where the shaped block starts and
            // p3 is the slot right after it. With the numbers above, sp = 2, p1 = 0.4 and p3 =
            // 0.6.
            sp = (int)(nn / 2);
            p1 = p2 + sp * d;
            double p3 = p2 + (sp + ns) * d;

            //modifica ferri sagomati
            for (i = 1; i <= Ferri.Count; i++)
            {
                // Shaped bars take consecutive slots from p1 in list order. In the example they
                // land at 0.4 and 0.5.
                ferro = (FerroBase)Ferri[i - 1];
                if (ferro.dir == dir)
                {
                    if (ferro.tipo == 6)
                    {
                        jump = jump + 1;
                        xx[0] = ferro.x[0];
                        xx[1] = ferro.x[1];
                        zz[0] = zz[1] = p1 + (jump - 1) * d;

                        // dir 1 swaps the values, putting the along-bar coordinate in z and the
                        // slot in x. The later methods follow the same swap.
                        if (dir == 0)
                        {
                            ferro.x[0] = xx[0];
                            ferro.z[0] = zz[0];
                            ferro.x[1] = xx[1];
                            ferro.z[1] = zz[1];
                        }
                        else
                        {
                            ferro.x[0] = zz[0];
                            ferro.z[0] = xx[0];
                            ferro.x[1] = zz[1];
                            ferro.z[1] = xx[1];
                        }
                    }
                }
            }

            //modifico ferri filo liscio
            for (i = 1; i <= 4; i++)
            {
                // Only the first four entries are cleared. A tipo 5 bar here has at most four
                // points.
                xx[i - 1] = 0;
                zz[i - 1] = 0;
            }
            // n2 counts the slots used below p1 and n3 counts the slots used from p3 on.
            int n2 = 1, n3 = 1;
            for (i = 1; i <= Ferri.Count; i++)
            {
                ferro = (FerroBase)Ferri[i - 1];
                if (ferro.dir == dir)
                {
                    if (ferro.tipo == 5) //ferro filante
                    {
                        nv = ferro.nv;
                        for (j = 1; j <= nv; j++)
                        {
                            xx[j - 1] = ferro.x[j - 1];
                            // A bar takes slot p2 + (n2 − 1)d while the next slot, p2 + n2·d, is
                            // still below p1 or equal to it within 0.001. Otherwise it takes p3 +
                            // (n3 − 1)d. In the example the straight bars land at 0.2, 0.3, 0.6
                            // and 0.7.
                            if (p2 + n2 * d < p1 || System.Math.Abs(p1 - (p2 + n2 * d)) < 0.001)
                                zz[j - 1] = p2 + (n2 - 1) * d;
                            else
                                zz[j - 1] = p3 + (n3 - 1) * d;
                        }

                        // The counter is advanced with the same test that picked the slot, so the
                        // two branches stay in step.
                        if (p2 + n2 * d < p1 || System.Math.Abs(p1 - (p2 + n2 * d)) < 0.001)
                            n2 = n2 + 1;
                        else
                            n3 = n3 + 1;

                        for (j = 1; j <= nv; j++)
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
                    }
                }
            }

        }

        /// <summary>
        /// Moves the shapes of the two longest tipo 5 bars in direction dir to the two outermost
        /// slots at ypils and ypild (or xpils and xpild for dir 1). It does this by swapping
        /// geometry and attributes with the bars already there. It needs at least two tipo 5 bars
        /// in dir, and tipo 5 or 6 bars lying at both edges.
        /// </summary>
        private void PosizionaFerriPianta(int dir)
        {
            int i, j, k, nv;
            double x1, x2, dd, ll;
            int[] Fpt = new int[2], Fscelto = new int[2];
            double[] vvx = new double[6], vvz = new double[6];

            //pusizioni ferri sagomati 
            //trovo i due ferri sagomati laterali e assegno le coordinate ai rispettivi posti

            for (k = 1; k <= 4; k++)
            {
                vvx[k - 1] = 0;
                vvz[k - 1] = 0;
            }
            // Length is measured between the first two points along the bar. The strict > keeps
            // the earlier bar on ties. The second pass skips the bar found in the first pass.
            for (k = 1; k <= 2; k++) //trovo il ferro più lungo (sagomato laterale)
            {
                ll = 0;
                for (j = 1; j <= Ferri.Count; j++)
                {
                    ferro = (Plinto.FerroBase)Ferri[j - 1];
                    if (ferro.dir == dir && ferro.tipo == 5)
                    {
                        if (dir == 0)
                        {
                            x1 = ferro.x[0];
                            x2 = ferro.x[1];
                        }
                        else
                        {
                            x1 = ferro.z[0];
                            x2 = ferro.z[1];
                        }
                        dd = x2 - x1;
                        if (k < 2)
                        {
                            if (dd > ll)
                            {
                                ll = dd;
                                Fpt[k - 1] = j;
                            }
                        }
                        else
                        {
                            if (j != Fpt[k - 2] && dd > ll)
                            {
                                ll = dd;
                                Fpt[k - 1] = j;
                            }
                        }
                    }
                }
            }

            //trovo i ferri che prendono la posizione dei precedenti (sagomati laterali)
            for (k = 1; k <= 2; k++)
            {
                // Picks the bar whose two points both lie on the edge within 0.001. If several
                // bars qualify, the last one in the list is kept.
                for (j = 1; j <= Ferri.Count; j++)
                {
                    ferro = (Plinto.FerroBase)Ferri[j - 1];
                    if (ferro.dir == dir)
                    {
                        if (ferro.tipo == 5 || ferro.tipo == 6)
                        {
                            if (dir == 0)
                            {
                                if (k == 1)
                                {
                                    if (System.Math.Abs(ferro.z[0] - ypils) < 0.001 && System.Math.Abs(ferro.z[1] - ypils) < 0.001)
                                        Fscelto[k - 1] = j;
                                }
                                else
                                {
                                    if (System.Math.Abs(ferro.z[0] - ypild) < 0.001 && System.Math.Abs(ferro.z[1] - ypild) < 0.001)
                                        Fscelto[k - 1] = j;
                                }
                            }
                            else
                            {
                                if (k == 1)
                                {
                                    if (System.Math.Abs(ferro.x[0] - xpils) < 0.001 && System.Math.Abs(ferro.x[1] - xpils) < 0.001)
                                        Fscelto[k - 1] = j;
                                }
                                else
                                {
                                    if (System.Math.Abs(ferro.x[0] - xpild) < 0.001 && System.Math.Abs(ferro.x[1] - xpild) < 0.001)
                                        Fscelto[k - 1] = j;
                                }
                            }
                        }
                    }
                }
            }

            //scambio i ferri filo liscio con quelli sagomati (sagomati laterali)
            for (k = 1; k <= 2; k++)
            {
                // The longest bar's along-bar coordinates, cross position and attributes are saved
                // before its record is overwritten.
                ferro = (Plinto.FerroBase)Ferri[Fpt[k - 1] - 1];  //ferro più lungo  
                double y1;
                if (dir == 0)
                {
                    for (i = 1; i <= ferro.nv; i++)
                        vvx[i - 1] = ferro.x[i - 1];

                    y1 = ferro.z[0];
                }
                else
                {
                    for (i = 1; i <= ferro.nv; i++)
                        vvx[i - 1] = ferro.z[i - 1];

                    y1 = ferro.x[0];
                }

                nv = ferro.nv;   //accantono i valori del ferro
                int tipoL = ferro.tipo;
                int nferriL = ferro.nferri;
                int n_v1 = ferro.nv1;
                int n_v2 = ferro.nv2;


                // The same is saved for the bar at the edge.
                ferro = (FerroBase)Ferri[Fscelto[k - 1] - 1];  //ferro diviso
                double z1;
                if (dir == 0)
                {
                    for (i = 1; i <= ferro.nv; i++)
                        vvz[i - 1] = ferro.x[i - 1];

                    z1 = ferro.z[0];
                }
                else
                {
                    for (i = 1; i <= ferro.nv; i++)
                        vvz[i - 1] = ferro.z[i - 1];

                    z1 = ferro.x[0];
                }

                int nv_i = ferro.nv;  //accantono i valori del ferro
                int tipo_i = ferro.tipo;
                int nferri_i = ferro.nferri;

                int nv1_i = ferro.nv1;
                int nv2_i = ferro.nv2;

                // The longest bar's record keeps its own cross position y1 but takes the edge
                // bar's along-bar points and attributes. Cross entries past nv_i are set to 0.
                ferro = (FerroBase)Ferri[Fpt[k - 1] - 1];
                if (dir == 0)
                {
                    // Four entries are written whatever nv is. vvz beyond the edge bar's own
                    // points can still hold values from the first pass.
                    for (i = 1; i <= 4; i++)
                    {
                        ferro.x[i - 1] = vvz[i - 1];
                        if (i <= nv_i)
                            ferro.z[i - 1] = y1;
                        else
                            ferro.z[i - 1] = 0;
                    }
                }
                else
                {
                    for (i = 1; i <= 4; i++)
                    {
                        ferro.z[i - 1] = vvz[i - 1];
                        if (i <= nv_i)
                            ferro.x[i - 1] = y1;
                        else
                            ferro.x[i - 1] = 0;
                    }
                }
                ferro.nv = nv_i;
                ferro.tipo = tipo_i;
                ferro.nferri = nferri_i;
                ferro.nv1 = nv1_i;
                ferro.nv2 = nv2_i;


                // The edge bar's record takes the longest bar's shape and attributes at the edge
                // position z1. The net effect is that the longest shape now lies at the edge.
                ferro = (FerroBase)Ferri[Fscelto[k - 1] - 1];
                if (dir == 0)
                {
                    for (i = 1; i <= 4; i++)
                    {
                        ferro.x[i - 1] = vvx[i - 1];
                        if (i <= nv)
                            ferro.z[i - 1] = z1;
                        else
                            ferro.z[i - 1] = 0;
                    }
                }
                else
                {
                    for (i = 1; i <= 4; i++)
                    {
                        ferro.z[i - 1] = vvx[i - 1];
                        if (i <= nv)
                            ferro.x[i - 1] = z1;
                        else
                            ferro.x[i - 1] = 0;
                    }
                }
                ferro.nv = nv;
                ferro.tipo = tipoL;
                ferro.nferri = nferriL;
                ferro.nv1 = n_v1;
                ferro.nv2 = n_v2;
            }
        }



        /// <summary>
        /// Adds ntot single-point tipo 4 bars spread evenly along a row, along the bottom for pos 0
        /// or under the top for pos 1. Each point is offset inward by Diam / 2000.
        /// </summary>
        private void AssegnaTondini(int dir, int pos, int ntot)
        {

            double d = 0, x1 = 0, z1 = 0;
            int i, ndiam, nn;
            double Co = Copr / 100;         

            if (pos == 1)
            {
                if (dadoR == 0)
                {
                    if (dir == 0)
                    {
                        // The dots span the pillar width less Diam / 2000 at each end. For
                        // example, pilLx 0.4, Diam 20 and ntot 5 give d = (0.4 − 0.02) / 4 =
                        // 0.095, so the dots lie at xpils + 0.01 up to xpils + 0.39.
                        d = (pilLx - 2 * Diam / 2000) / (ntot - 1);
                        x1 = xpils;
                    }
                    else
                    {
                        d = (pilLy - 2 * Diam / 2000) / (ntot - 1);
                        x1 = ypils;
                    }

                    // Height is the flat top less Co and Diam / 2000. dadoR is 0 in this branch.
                    z1 = dadoH + dadoR - Co - Diam / 2000;
                }
                else
                {
                    double h, yi, yf, xi, xf;
                    double x2 = 0, t2 = 0, y2 = 0, z2 = 0;

                    // The ends of the row come from the same offset slope construction as the
                    // sloped top bar in AddFilante.
                    if (dir == 0)
                    {
                        r.set(0, dadoH, xpils, dadoH + dadoR, false);
                        h = System.Math.Atan2(dadoR, xpils);
                        yf = dadoH - Co / (System.Math.Cos(h));
                        xf = 0 + Co / (System.Math.Cos(h));
                        rpar.rettaParall(xf, yf, r);
                        ro.set(xpils, dadoH + dadoR - Co, xpild, dadoH + dadoR - Co, false);
                        ro.interseca(rpar, ref x2, ref t2);
                        // Taking off Diam / 2000 here cancels the + Diam / 2000 in the placement
                        // loop, so the first dot lies exactly at x2.
                        x1 = x2 - Diam / 2000;

                        r.set(xpild, dadoH + dadoR, dadoLx, dadoH, false);
                        h = System.Math.Atan2(dadoR, (dadoLx - xpild));
                        yi = dadoH - Co / (System.Math.Cos(h));
                        xi = dadoLx - Co / (System.Math.Cos(h));
                        rpar.rettaParall(xi, yi, r);
                        ro.interseca(rpar, ref y2, ref z2);
                        double sp = y2 - Diam / 2000;

                        z1 = dadoH + dadoR - Co - Diam / 2000;

                        // The spacing makes the last dot land exactly on y2, the right upper
                        // corner.
                        d = (sp - x1) / (ntot - 1);
                    }
                    else
                    {
                        r.set(0, dadoH, ypils, dadoH + dadoR, false);
                        h = System.Math.Atan2(dadoR, (ypils));
                        yf = dadoH - Co / (System.Math.Cos(h));
                        xf = 0 + Co / (System.Math.Cos(h));
                        rpar.rettaParall(xf, yf, r);
                        ro.set(ypils, dadoH + dadoR - Co, ypild, dadoH + dadoR - Co, false);
                        ro.interseca(rpar, ref x2, ref t2);
                        x1 = x2 - Diam / 2000;

                        r.set(ypild, dadoH + dadoR, dadoLy, dadoH, false);
                        h = System.Math.Atan2(dadoR, (dadoLy - ypild));
                        yi = dadoH - Co / (System.Math.Cos(h));
                        xi = dadoLy - Co / (System.Math.Cos(h));
                        rpar.rettaParall(xi, yi, r);
                        ro.interseca(rpar, ref y2, ref z2);
                        double sp = y2 - Diam / 2000;

                        z1 = dadoH + dadoR - Co - Diam / 2000;

                        d = (sp - x1) / (ntot - 1);
                    }
                }
            }
            else if (pos == 0)
            {
                if (dir == 0)
                {
                    d = (pilLx - 2 * Diam / 2000) / (ntot - 1);
                    x1 = xpils;
                }
                else
                {
                    d = (pilLy - 2 * Diam / 2000) / (ntot - 1);
                    x1 = ypils;
                }
                // Bottom row: Co plus Diam / 2000 above the base.
                z1 = Co + Diam / 2000;
            }

            // Each dot is a one-point tipo 4 bar holding only its position in x and z.
            for (i = 1; i <= ntot; i++)
            {
                ndiam = 1;
                nn = 1;
                ferro = new FerroBase(ndiam, 4, dir, Diam, nn);
                ferro.x[0] = x1 + Diam / 2000 + d * (i - 1);
                ferro.z[0] = z1;
                Ferri.Add(ferro);
            }
        }
        /// <summary>
        /// Builds one shaped tipo 1 bar with 45° legs that passes through the bottom point (xo, Co)
        /// and through its mirror about h, the pillar axis, and appends it to Ferri. The start x is
        /// stored in the field xs and also returned. The left bottom point is stored in the field
        /// xrib, and the next call reads it back, so the order of calls changes the result.
        /// </summary>
        private double AddSagomatoD(int dir, int nferri, double xo)
        {
            int i, npunti;
            double xsd = 0, ysd = 0, xsd2 = 0, ysd2 = 0;       

            double Co = Copr / 100;
            double intf1 = intf / 100;
            double Lx, pd, pa, xd, h;
            double[] xp = new double[6], yp = new double[6], xtemp = new double[6], ytemp = new double[6];

            // h is the pillar axis: the block's half width plus the pillar offset.
            if (dir == 0)
            {
                Lx = dadoLx;
                pd = pilLx;
                pa = pilPosX;
                h = dadoLx / 2 + pilPosX;
            }
            else
            {
                Lx = dadoLy;
                pd = pilLy;
                pa = pilPosY;
                h = dadoLy / 2 + pilPosY;
            }

            // Flat top: the legs end on the line dadoH − Co, or on a side cover line if they reach
            // it first.
            if (dadoR == 0)
            {
                // The 45° line is given as the segment from (xo, Co) to (xo + 100, Co + 100). If
                // it meets the top line within Lx, the bar starts there.
                if (IntersecaSegmenti(xo, Co, xo + 100, Co + 100, 0, dadoH - Co, Lx, dadoH - Co, ref xsd, ref ysd) && xsd <= Lx)
                {
                    xp[0] = xsd;
                    yp[0] = ysd;
                    xs = xp[0];
                    xp[1] = xo;
                    yp[1] = Co;
                    // xp[2] = xo − 2(xo − h) = 2h − xo, the mirror of xo about h. For example, h
                    // 1.0 and xo 1.6 give 0.4.
                    xd = xo - h;
                    xp[2] = xo - 2 * xd;
                    yp[2] = Co;

                    // A mirror point below 0 is replaced using the previous xrib. If xrib is
                    // already below intf1 the point steps intf1 further left; otherwise it becomes
                    // intf1. For example, xo 2.2 gives −0.2, which becomes 0.1 with intf 10 and
                    // xrib 0.4.
                    if (xp[2] < 0 && xrib < (0 + intf1))
                    {
                        xp[2] = xrib - intf1;
                        xrib = xp[2];
                    }
                    else if (xp[2] < 0 && xrib >= (0 + intf1))
                    {
                        xp[2] = 0 + intf1;
                        xrib = xp[2];
                    }
                    else
                    {
                        xrib = xp[2];
                    }

                    // The left leg runs up-left at 45° from the mirrored point. If it meets the
                    // top line at x ≥ 0, the bar has four points.
                    if (IntersecaSegmenti(xp[2], yp[2], xp[2] - 100, yp[2] + 100, dadoLx, dadoH - Co, 0, dadoH - Co, ref xsd2, ref ysd2) && xsd2 >= 0)
                    {
                        xp[3] = xsd2;
                        yp[3] = ysd2;
                        npunti = 4;
                    }
                    else
                    {
                        // Otherwise the leg is cut at the vertical x = Co, and the bar ends at the
                        // corner (Co, dadoH − Co) with five points. The return value of
                        // IntersecaSegmenti is not checked here.
                        IntersecaSegmenti(xp[2], yp[2], xp[2] - 100, yp[2] + 100, 0 + Co, 0, 0 + Co, dadoH, ref xsd2, ref ysd2);
                        xp[3] = xsd2;
                        yp[3] = ysd2;
                        xp[4] = 0 + Co;
                        yp[4] = dadoH - Co;
                        npunti = 5;
                    }
                }
                else
                {
                    // When the right leg would pass Lx, it is cut at the side cover line x = Lx −
                    // Co instead, and the top right corner is added as the first point.
                    IntersecaSegmenti(xo, Co, xo + 100, Co + 100, Lx - Co, 0, Lx - Co, dadoH, ref xsd, ref ysd);
                    xp[0] = Lx - Co;
                    yp[0] = dadoH - Co;
                    xs = xp[0];
                    xp[1] = xsd;
                    yp[1] = ysd;
                    xp[2] = xo;
                    yp[2] = Co;
                    xd = xo - h;
                    xp[3] = xo - 2 * xd;
                    yp[3] = Co;

                    // Same replacement rule as above, with the case of xrib equal to intf1 within
                    // 0.001 handled separately.
                    if (xp[3] < 0 && System.Math.Abs(xrib - (0 + intf1)) < 0.001)
                    {
                        xp[3] = 0 + intf1;
                        xrib = xp[3];
                    }
                    else if (xp[3] < 0 && xrib > (0 + intf1))
                    {
                        xp[3] = 0 + intf1;
                        xrib = xp[3];
                    }
                    else if (xp[3] < 0 && xrib < (0 + intf1))
                    {
                        xp[3] = xrib - intf1;
                        xrib = xp[3];
                    }
                    else
                    {
                        xrib = xp[3];
                    }

                    if (IntersecaSegmenti(xp[3], yp[3], xp[3] - 100, yp[3] + 100, Lx, dadoH - Co, 0, dadoH - Co, ref xsd2, ref ysd2) && xsd2 >= 0)
                    {
                        xp[4] = xsd2;
                        yp[4] = ysd2;
                        npunti = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(xp[3], yp[3], xp[3] - 100, yp[3] + 100, 0 + Co, 0, 0 + Co, dadoH, ref xsd2, ref ysd2);
                        xp[4] = xsd2;
                        yp[4] = ysd2;
                        xp[5] = 0 + Co;
                        yp[5] = dadoH - Co;
                        npunti = 6;
                    }
                }

                // The points are reversed so that the bar is stored starting from its left end.
                for (i = 1; i <= npunti; i++)
                {
                    xtemp[npunti - i] = xp[i - 1];
                    ytemp[npunti - i] = yp[i - 1];
                }
            }
            else
            {
                // Sloped top: the right leg meets the offset face running from (h + pd / 2, dadoH
                // + dadoR − Co) down to (Lx − Co, dadoH).
                if (IntersecaSegmenti(xo, Co, xo + 100, Co + 100, h + pd / 2, dadoH + dadoR - Co, Lx - Co, dadoH, ref xsd, ref ysd) && xsd <= Lx)
                {
                    xp[0] = xsd;
                    yp[0] = ysd;
                    xs = xp[0];
                    xp[1] = xo;
                    yp[1] = Co;
                    xd = xo - h;
                    xp[2] = xo - 2 * xd;
                    yp[2] = Co;

                    if (xp[2] < 0 && xrib < (0 + intf1))
                    {
                        xp[2] = xrib - intf1;
                        xrib = xp[2];
                    }
                    else if (xp[2] < 0 && xrib >= (0 + intf1))
                    {
                        xp[2] = 0 + intf1;
                        xrib = xp[2];
                    }
                    else
                    {
                        xrib = xp[2];
                    }

                    // Lx / 2 − pd / 2 + pa equals h − pd / 2, so the left leg is tested against
                    // the left sloped face, offset by Co.
                    if (IntersecaSegmenti(xp[2], yp[2], xp[2] - 100, yp[2] + 100, Lx / 2 - pd / 2 + pa, dadoH + dadoR - Co, 0 + Co, dadoH - Co, ref xsd2, ref ysd2) &&
                        xsd2 >= 0)
                    {
                        xp[3] = xsd2;
                        yp[3] = ysd2;
                        npunti = 4;
                    }
                    else
                    {
                        IntersecaSegmenti(xp[2], yp[2], xp[2] - 100, yp[2] + 100, 0 + Co, 0, 0 + Co, dadoH, ref xsd2, ref ysd2);
                        xp[3] = xsd2;
                        yp[3] = ysd2;
                        xp[4] = 0 + Co;
                        yp[4] = dadoH - Co;
                        npunti = 5;
                    }
                }
                else
                {
                    IntersecaSegmenti(xo, Co, xo + 100, Co + 100, Lx - Co, 0, Lx - Co, dadoH, ref xsd, ref ysd);
                    xp[0] = Lx - Co;
                    yp[0] = dadoH - Co;
                    xs = xp[0];
                    xp[1] = xsd;
                    yp[1] = ysd;
                    xp[2] = xo;
                    yp[2] = Co;
                    xd = xo - h;
                    xp[3] = xo - 2 * xd;
                    yp[3] = Co;

                    if (xp[3] < 0 && System.Math.Abs(xrib - (0 + intf1)) < 0.001)
                    {
                        xp[3] = 0 + intf1;
                        xrib = xp[3];
                    }
                    else if (xp[3] < 0 && xrib > (0 + intf1))
                    {
                        xp[3] = 0 + intf1;
                        xrib = xp[3];
                    }
                    else if (xp[3] < 0 && xrib < (0 + intf1))
                    {
                        xp[3] = xrib - intf1;
                        xrib = xp[3];
                    }
                    else
                    {
                        xrib = xp[3];
                    }

                    // Here the left face line ends at x = 0 rather than at Co.
                    if (IntersecaSegmenti(xp[3], yp[3], xp[3] - 100, yp[3] + 100, h - pd / 2, dadoH - Co + dadoR, 0, dadoH - Co, ref xsd2, ref ysd2) && xsd2 >= 0)
                    {
                        xp[4] = xsd2;
                        yp[4] = ysd2;
                        npunti = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(xp[3], yp[3], xp[3] - 100, yp[3] + 100, 0 + Co, 0, 0 + Co, dadoH, ref xsd2, ref ysd2);
                        xp[4] = xsd2;
                        yp[4] = ysd2;
                        xp[5] = 0 + Co;
                        yp[5] = dadoH - Co;
                        npunti = 6;
                    }
                }

                for (i = 1; i <= npunti; i++)
                {
                    xtemp[npunti - i] = xp[i - 1];
                    ytemp[npunti - i] = yp[i - 1];
                }
            }
            // The reversed points are copied in; only npunti of them are used.
            ferro = new FerroBase(nferri, 1, dir, Diam, npunti);
            for (i = 1; i <= npunti; i++)
            {
                ferro.x[i - 1] = xtemp[i - 1];
                ferro.z[i - 1] = ytemp[i - 1];
            }
            Ferri.Add(ferro);

            // xs holds the start x of the bar's first point before the reversal (the right-hand
            // end), not of the stored first point.
            return xs;
        }
    }
}
