/*
 * Builds and reshapes polyline entries in the shared Ferri list (each a FerroBase with a tipo
 * code, a dir of 0 or 1, a multiplicity nferri and x/z vertex arrays) and answers two station
 * queries over them. AddSagomatoD and AddSagomatoS add tipo 1 polylines. AssegnaFerriPianta
 * derives tipo 6 and tipo 5 entries from existing ones, and CorreggiCoordinateFerriPianta and
 * PosizionaFerriPianta then respace and swap those tipo 5 and 6 entries. AssegnaTondini adds
 * single-vertex tipo 4 entries in a row, GetNumSagomati counts tipo 1 multiplicity crossing a
 * station, and GetTaglio interpolates T from MensoleRes. Every method uses the ferro field as a
 * cursor into Ferri, and the AddSagomato methods also carry state between calls through the xs and
 * xrib fields.
 */
using DocumentFormat.OpenXml.Drawing;
using System;

namespace selbeZa
{
    public partial class Plinto
    {
        //METODI

        //Assegna i ferri per la distorta in base al numero di ferri dritti e sagomati
        private void AssegnaFerriPianta(int arm, int nferrix, int nferriy, int nsx, int nsy)
        {
            int i, s;
            int n, k, j, tipo, dir, q2, d, a;
            double Cop, Hmin, zz;
            double[] xrid, zrid;
            // Copr is scaled by 1/100 here and in the other builders, so Cop is in the unit of
            // dadoLx and dadoH; a Copr of 5 gives 0.05.
            Cop = Copr / 100;
            Hmin = dadoH - Cop;
            // Scratch buffers of 100 slots; they are not cleared between source entries, so each
            // pass overwrites only the slots it fills.
            xrid = new double[100];
            zrid = new double[100];
            // q2 is the multiplicity of every new entry (1) and a its vertex count (2), so each
            // copy of a source is added as its own two-vertex entry.
            q2 = 1; a = 2;//per ferri sagomati/distorti
            //distorta in direzione x
            if (nsx > 0)
            {
                // Ferri.Count is re-read on each pass, so entries appended below are visited too;
                // they carry tipo 6 and fail the test, so only tipo 1 entries already in the list
                // are copied.
                for (i = 1; i <= Ferri.Count; ++i)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.tipo == 1 && ferro.dir == 0)
                    {
                        // d is read before ferro is replaced below, so a source with nferri 3
                        // yields three separate tipo 6 entries of multiplicity 1; from the second
                        // pass on, the vertex scan reads the entry just created.
                        d = ferro.nferri;
                        for (j = 1; j <= d; ++j)
                        {
                            k = 0;
                            for (s = 1; s <= ferro.nv; ++s)
                            {
                                // Only vertices lying exactly on the z = Cop level (exact double
                                // equality) are kept; the first two found become the new entry's
                                // ends.
                                if (ferro.z[s - 1] == Cop)
                                {
                                    k = k + 1;
                                    xrid[k - 1] = ferro.x[s - 1];
                                    zrid[k - 1] = ferro.z[s - 1];
                                }
                            }
                            dir = 0; tipo = 6;
                            ferro = new FerroBase(q2, tipo, dir, Diam, a);
                            for (k = 1; k <= a; ++k)
                            {
                                ferro.x[k - 1] = xrid[k - 1];
                                ferro.z[k - 1] = zrid[k - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
            }
            //distorta in direzione y
            if (nsy > 0)
            {
                // Same copying for dir 1 sources; the points stay in x and z as for dir 0, and
                // CorreggiCoordinateFerriPianta later moves them to the swapped layout used for
                // dir 1.
                for (i = 1; i <= Ferri.Count; ++i)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.tipo == 1 && ferro.dir == 1)
                    {
                        d = ferro.nferri;
                        for (j = 1; j <= d; ++j)
                        {
                            k = 0;
                            for (s = 1; s <= ferro.nv; ++s)
                            {
                                if (ferro.z[s - 1] == Cop)
                                {
                                    k = k + 1;
                                    xrid[k - 1] = ferro.x[s - 1];
                                    zrid[k - 1] = ferro.z[s - 1];
                                }
                            }
                            dir = 1; tipo = 6;
                            ferro = new FerroBase(q2, tipo, dir, Diam, a);
                            for (k = 1; k <= a; ++k)
                            {
                                ferro.x[k - 1] = xrid[k - 1];
                                ferro.z[k - 1] = zrid[k - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
            }
            // arm 3 adds nferrix flat entries from (Cop, Cop) to (dadoLx - Cop, Cop); with dadoLx
            // 2 and Cop 0.05 each runs from 0.05 to 1.95. An arm other than 3 or 4 adds no tipo 5
            // entries at all.
            if (arm == 3)
            {
                q2 = 1; tipo = 5; dir = 0; a = 2;
                for (i = 1; i <= nferrix; ++i)
                {
                    ferro = new FerroBase(q2, tipo, dir, Diam, a);
                    xrid[0] = Cop; zrid[0] = Cop;
                    xrid[1] = dadoLx - Cop; zrid[1] = Cop;
                    ferro.x[0] = xrid[0]; ferro.z[0] = zrid[0];
                    ferro.x[1] = xrid[1]; ferro.z[1] = zrid[1];
                    Ferri.Add(ferro);
                }
                // The nferriy dir 1 entries span dadoLy but are still written into x and z in the
                // dir 0 layout.
                q2 = 1; tipo = 5; dir = 1; a = 2;
                for (i = 1; i <= nferriy; ++i)
                {
                    ferro = new FerroBase(q2, tipo, dir, Diam, a);
                    xrid[0] = Cop; zrid[0] = Cop;
                    xrid[1] = dadoLy - Cop; zrid[1] = Cop;
                    ferro.x[0] = xrid[0]; ferro.z[0] = zrid[0];
                    ferro.x[1] = xrid[1]; ferro.z[1] = zrid[1];
                    Ferri.Add(ferro);
                }
            }
            else if (arm == 4)
            {
                // arm 4 derives tipo 5 entries from tipo 3 and tipo 7 sources instead: every
                // vertex at z == Cop is kept in order, and the count of those vertices becomes the
                // vertex count of each copy.
                for (i = 1; i <= Ferri.Count; ++i)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.tipo == 3 && ferro.dir == 0 || ferro.tipo == 7 && ferro.dir == 0)
                    {
                        k = 0; a = 0;
                        for (j = 1; j <= ferro.nv; ++j)
                        {
                            zz = ferro.z[j - 1];
                            if (zz == Cop)
                            {
                                k = k + 1; a = a + 1;
                                xrid[k - 1] = ferro.x[j - 1]; zrid[k - 1] = ferro.z[j - 1];
                            }
                        }
                        // n is taken before ferro is overwritten by the copies, so nferri copies
                        // of multiplicity 1 are added; a source with no vertex at z == Cop gives
                        // copies with no vertices written.
                        n = ferro.nferri; q2 = 1; tipo = 5; dir = 0; d = a;
                        for (j = 1; j <= n; ++j)
                        {
                            ferro = new FerroBase(q2, tipo, dir, Diam, d);
                            for (k = 1; k <= a; ++k)
                            {
                                ferro.x[k - 1] = xrid[k - 1]; ferro.z[k - 1] = zrid[k - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
                // Second scan for dir 1 sources, run after the dir 0 copies are appended; those
                // copies are tipo 5 and are skipped.
                for (i = 1; i <= Ferri.Count; ++i)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.tipo == 3 && ferro.dir == 1 || ferro.tipo == 7 && ferro.dir == 1)
                    {
                        k = 0; a = 0;
                        for (j = 1; j <= ferro.nv; ++j)
                        {
                            zz = ferro.z[j - 1];
                            if (zz == Cop)
                            {
                                k = k + 1; a = a + 1;
                                xrid[k - 1] = ferro.x[j - 1]; zrid[k - 1] = ferro.z[j - 1];
                            }
                        }
                        n = ferro.nferri; q2 = 1; tipo = 5; dir = 1; d = a;
                        for (j = 1; j <= n; ++j)
                        {
                            ferro = new FerroBase(q2, tipo, dir, Diam, d);
                            for (k = 1; k <= a; ++k)
                            {
                                ferro.x[k - 1] = xrid[k - 1]; ferro.z[k - 1] = zrid[k - 1];
                            }
                            Ferri.Add(ferro);
                        }
                    }
                }
            }
        }

        //METODO CORREGI FERRI SAGOMATI PER DISTORTA IN PIANTA
        private void CorreggiCoordinateFerriPianta(int dir)
        {
            int nmed, i, h, j;
            int nfdri = 0;
            int nsag = 0;
            int ntot, conta;
            double lungfinale, zz;
            double[] xriddx, zriddx;
            xriddx = new double[100];
            zriddx = new double[100];
            // nfdri is the count of outer slots and nsag the count of central slots for tipo 6;
            // tipoArm 3 takes nfx or nfy, tipoArm 4 takes nfilx or nfily, and any other tipoArm
            // leaves both at 0.
            if (dir == 0 && tipoArm == 3)
            {
                nfdri = nfx;
                nsag = nsagx;
            }
            else if (dir == 0 && tipoArm == 4)
            {
                nfdri = nfilx;
                nsag = nsagx;
            }
            else if (dir == 1 && tipoArm == 3)
            {
                nfdri = nfy;
                nsag = nsagy;
            }
            else if (dir == 1 && tipoArm == 4)
            {
                nfdri = nfily;
                nsag = nsagy;
            }
            // The ntot slots are spread evenly across the transverse span, ypils to ypild for dir
            // 0 and xpils to xpild for dir 1. Example: ypils 0.2, ypild 0.8, nfdri 4, nsag 3 gives
            // ntot 7 and spacing 0.6 / 6 = 0.1. An ntot of 1 divides a double by zero, so the
            // spacing becomes infinite or NaN rather than raising an exception.
            ntot = nfdri + nsag;
            if (dir == 0)
                lungfinale = (ypild - ypils) / (ntot - 1);
            else
                lungfinale = (xpild - xpils) / (ntot - 1);
            // The spacing is scaled by 100 to compare with intf, which is on the same scale as
            // Copr; 0.1 becomes 10, and an intf above 10 calls SetError while the method still
            // goes on placing entries.
            if (lungfinale * 100 < intf)
                SetError("Sezione insufficiente");
            conta = 0;
            double x, dl1, dl2;
            if (dir == 0) x = ypils; else x = xpils;
            // nmed is half of nfdri rounded down; dl1 is the first slot for tipo 6 and dl2 the
            // first slot after them. In the example nmed is 2, dl1 is 0.2 + 2*0.1 = 0.4 and dl2 is
            // 0.2 + 5*0.1 = 0.7.
            nmed = (int)(nfdri / 2);
            dl1 = x + nmed * lungfinale;
            dl2 = x + (nmed + nsag) * lungfinale;
            // Each tipo 6 entry of this dir takes the next central slot in list order, both ends
            // at the same transverse value: 0.4, 0.5 and 0.6 in the example.
            for (i = 1; i <= Ferri.Count; ++i)
            {
                ferro = Ferri[i - 1];
                if (ferro.dir == dir && ferro.tipo == 6)
                {
                    conta = conta + 1;
                    xriddx[0] = ferro.x[0]; xriddx[1] = ferro.x[1];
                    zriddx[1] = zz = dl1 + (conta - 1) * lungfinale; zriddx[0] = zz;
                    // For dir 0 the longitudinal values stay in x and the slot goes into z; for
                    // dir 1 the slot goes into x and the longitudinal values, read from x, go into
                    // z, so dir 1 entries are expected still in the dir 0 layout that
                    // AssegnaFerriPianta leaves.
                    if (dir == 0)
                    {
                        ferro.x[0] = xriddx[0]; ferro.z[0] = zriddx[0];
                        ferro.x[1] = xriddx[1]; ferro.z[1] = zriddx[1];
                    }
                    else
                    {
                        ferro.x[0] = zriddx[0]; ferro.z[0] = xriddx[0];
                        ferro.x[1] = zriddx[1]; ferro.z[1] = xriddx[1];
                    }
                }
            }
            // Only the first four buffer slots are cleared; nmed and conta are reused as counters
            // of slots filled from the start and from dl2.
            xriddx[3] = xriddx[2] = xriddx[1] = xriddx[0] = zriddx[3] = zriddx[2] = zriddx[1] = zriddx[0] = 0;
            nmed = conta = 1;
            for (i = 1; i <= Ferri.Count; ++i)
            {
                ferro = Ferri[i - 1];
                // Tipo 5 entries fill the outer slots in list order: while the next slot x +
                // conta*spacing is below dl1 or within 0.001 of it, the entry takes slot conta - 1
                // from the start, otherwise the next slot from dl2. In the example the first two
                // land at 0.2 and 0.3, the rest at 0.7, 0.8 and on.
                if (ferro.dir == dir && ferro.tipo == 5)
                {
                    h = ferro.nv;
                    for (j = 1; j <= h; ++j)
                    {

                        xriddx[j - 1] = ferro.x[j - 1];
                        // The test depends only on conta, which does not change inside this loop,
                        // so every vertex of one entry gets the same transverse value.
                        if (x + conta * lungfinale < dl1 || Math.Abs(((x + conta * lungfinale) - dl1)) < 0.001)
                        {
                            zriddx[j - 1] = x + (conta - 1) * lungfinale;
                        }
                        else
                        {
                            zriddx[j - 1] = dl2 + (nmed - 1) * lungfinale;
                        }
                    }
                    // The same test decides which counter advances, so the next entry continues on
                    // the correct side of the central block.
                    if (x + conta * lungfinale < dl1 || Math.Abs(((x + conta * lungfinale) - dl1)) < 0.001)
                        conta = conta + 1;
                    else
                        nmed = nmed + 1;
                    for (j = 1; j <= h; ++j)
                    {
                        // Same layout rule as for tipo 6: dir 1 entries are written in the swapped
                        // layout.
                        if (dir == 0)
                        {
                            ferro.x[j - 1] = xriddx[j - 1];
                            ferro.z[j - 1] = zriddx[j - 1];
                        }
                        else
                        {
                            ferro.x[j - 1] = zriddx[j - 1];
                            ferro.z[j - 1] = xriddx[j - 1];
                        }
                    }
                }
            }
        }

        //METODO POSIZIONA FERRI "sagomati" PER DISTORTA IN PIANTA
        private void PosizionaFerriPianta(int dir)
        {
            int i, j, l;
            int max, q2, p, n, o, kkk;
            double x, y, len, maxlen, yy, zz;
            double[] xrid, xriddx;
            int[] indmax, inddrit;
            xrid = new double[100];
            xriddx = new double[100];
            indmax = new int[100];
            inddrit = new int[100];
            // Only the first four slots are cleared; these are the slots copied in the exchange
            // below.
            xriddx[0] = xriddx[1] = xriddx[2] = xriddx[3] = 0;
            //*******************max
            for (j = 1; j <= 2; ++j)
            {
                // Two passes pick the longest tipo 5 entry of this dir and then the longest one
                // apart from it, measured from the first to the second longitudinal value (x for
                // dir 0, z for dir 1). indmax holds 1-based Ferri positions, and with the strict >
                // the earlier entry wins a tie.
                maxlen = 0;
                for (i = 1; i <= Ferri.Count; ++i)
                {
                    ferro = Ferri[i - 1];

                    if (ferro.dir == dir && ferro.tipo == 5)
                    {
                        if (dir == 0)
                        {
                            x = ferro.x[0];
                            y = ferro.x[1];
                        }
                        else
                        {
                            x = ferro.z[0];
                            y = ferro.z[1];
                        }
                        len = y - x;
                        // Pass 2 skips only the pass-1 winner. If fewer than two tipo 5 entries of
                        // this dir have positive length, an indmax slot stays 0 and the lookup at
                        // position -1 below fails.
                        if (j < 2 && len > maxlen)
                        {
                            maxlen = len;
                            indmax[j - 1] = i;
                        }
                        else if (j >= 2 && i != (indmax[j - 2]) && len > maxlen)
                        {
                            maxlen = len;
                            indmax[j - 1] = i;
                        }
                    }
                }
            }
            //*******************ferri
            for (j = 1; j <= 2; ++j)
            {
                // inddrit[0] is the tipo 5 or 6 entry whose first two vertices lie within 0.001 of
                // the start edge (ypils or xpils) and inddrit[1] the one at the end edge (ypild or
                // xpild); the last match in list order wins, and an edge with no match leaves 0.
                for (i = 1; i <= Ferri.Count; ++i)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.dir == dir && (ferro.tipo == 5 || ferro.tipo == 6))
                    {
                        if (dir == 0)
                        {
                            if (j == 1)
                            {
                                if (Math.Abs(ferro.z[0] - ypils) < 0.001 && Math.Abs(ferro.z[1] - ypils) < 0.001)
                                    inddrit[j - 1] = i;
                            }
                            else
                            {
                                if (Math.Abs(ferro.z[0] - ypild) < 0.001 && Math.Abs(ferro.z[1] - ypild) < 0.001)
                                    inddrit[j - 1] = i;
                            }
                        }
                        else
                        {
                            if (j == 1)
                            {
                                if (Math.Abs(ferro.x[0] - xpils) < 0.001 && Math.Abs(ferro.x[1] - xpils) < 0.001)
                                    inddrit[j - 1] = i;
                            }
                            else
                            {
                                if (Math.Abs(ferro.x[0] - xpild) < 0.001 && Math.Abs(ferro.x[1] - xpild) < 0.001)
                                    inddrit[j - 1] = i;
                            }
                        }
                    }
                }
            }
            //swap
            for (l = 1; l <= 2; ++l)
            {
                // Each pass exchanges the shape of a longest entry with that of an edge entry:
                // longitudinal values, nv, tipo, nferri, nv1 and nv2 move across, while each keeps
                // its own transverse position (zz or yy). Pass 1 puts the longest shape on the
                // start edge, pass 2 the second longest on the end edge.
                ferro = Ferri[indmax[l - 1] - 1];
                if (dir == 0)
                {
                    for (i = 1; i <= ferro.nv; ++i)
                    {
                        xriddx[i - 1] = ferro.x[i - 1];
                    }
                    zz = ferro.z[0];
                }
                else
                {
                    for (i = 1; i <= ferro.nv; ++i)
                    {
                        xriddx[i - 1] = ferro.z[i - 1];
                    }
                    zz = ferro.x[0];
                }
                max = ferro.nv;
                p = ferro.tipo;
                n = ferro.nferri;
                int nv1 = ferro.nv1;
                int nv2 = ferro.nv2;
                // The edge entry is read into a second set of locals before either entry is
                // written, so no value is lost; if both indexes name the same entry it is
                // rewritten with its own data.
                ferro = Ferri[inddrit[l - 1] - 1];
                if (dir == 0)
                {
                    for (i = 1; i <= ferro.nv; ++i)
                    {
                        xrid[i - 1] = ferro.x[i - 1];
                    }
                    yy = ferro.z[0];
                }
                else
                {
                    for (i = 1; i <= ferro.nv; ++i)
                    {
                        xrid[i - 1] = ferro.z[i - 1];
                    }
                    yy = ferro.x[0];
                }
                kkk = ferro.nv;
                q2 = ferro.tipo;
                o = ferro.nferri;
                int nv3 = ferro.nv1;
                int nv4 = ferro.nv2;
                ferro = Ferri[indmax[l - 1] - 1];
                if (dir == 0)
                {
                    // Exactly four slots are written; transverse values past the new vertex count
                    // are set to 0.
                    for (i = 1; i <= 4; ++i)
                    {
                        ferro.x[i - 1] = xrid[i - 1];
                        if (i <= kkk) ferro.z[i - 1] = zz; else ferro.z[i - 1] = 0;
                    }
                }
                else
                {
                    for (i = 1; i <= 4; ++i)
                    {
                        ferro.z[i - 1] = xrid[i - 1];
                        if (i <= kkk) ferro.x[i - 1] = zz; else ferro.x[i - 1] = 0;
                    }
                }
                ferro.nv = kkk; ferro.tipo = q2; ferro.nferri = o;
                ferro.nv1 = nv3; ferro.nv2 = nv4;
                ferro = Ferri[inddrit[l - 1] - 1];
                if (dir == 0)
                {
                    for (i = 1; i <= 4; ++i)
                    {
                        ferro.x[i - 1] = xriddx[i - 1];
                        if (i <= max) ferro.z[i - 1] = yy; else ferro.z[i - 1] = 0;
                    }
                }
                else
                {
                    for (i = 1; i <= 4; ++i)
                    {
                        ferro.z[i - 1] = xriddx[i - 1];
                        if (i <= max) ferro.x[i - 1] = yy; else ferro.x[i - 1] = 0;
                    }
                }
                ferro.nv = max; ferro.tipo = p; ferro.nferri = n;
                ferro.nv1 = nv1; ferro.nv2 = nv2;
            }
        }

        //METODO ASSEGNA TONDINI PER SOPRA O SOTTO AI FERRI
        private void AssegnaTondini(int dir, int pos, int ntot)
        {
            int i, dv, tipo;
            double x, xx, Cop, dd;
            Cop = Copr / 100;
            x = 0;
            xx = 0;
            // x is the spacing, xx the start and dd the height; for a pos other than 0 or 1 they
            // stay 0, so every entry lands at (Diam/2000, 0).
            dd = 0;
            if (pos == 1)
            {
                if (dadoR == 0)
                {
                    if (dir == 0)
                    {
                        // Diam is scaled by 1/1000, so Diam/2/1000 is the radius; the first centre
                        // sits one radius past xpils and the last one radius before xpils + pilLx.
                        // Example: pilLx 0.4, Diam 20, ntot 5 gives (0.4 - 0.02) / 4 = 0.095
                        // between centres.
                        x = (pilLx - 2 * (Diam / 2) / 1000) / (ntot - 1);
                        xx = xpils;
                    }
                    else
                    {
                        x = (pilLy - 2 * (Diam / 2) / 1000) / (ntot - 1);
                        xx = ypils;
                    }
                    dd = dadoH + dadoR - Cop - Diam / 2 / 1000;
                }
                else
                {
                    // With dadoR non-zero the row runs between the two points where the level
                    // dadoH + dadoR - Cop meets lines built from the two sloped lines, so the
                    // first centre is at xpilsx and the last at xpildx.
                    double x1, y1, x3, ang, xpilsx, xpilsz, xpildx, xpildz;
                    xpilsz = xpilsx = xpildx = xpildz = 0;
                    if (dir == 0)
                    {
                        // r runs from (0, dadoH) to (xpils, dadoH + dadoR) and ang is its slope
                        // angle; (x1, y1) is its start moved by Cop / cos(ang) right and down, and
                        // rpar is built from that point and r.
                        r.set(0, dadoH, xpils, dadoH + dadoR, false);
                        ang = Math.Atan2(dadoR, xpils);
                        y1 = dadoH - Cop / Math.Cos(ang);
                        x1 = 0 + Cop / Math.Cos(ang);
                        rpar.rettaParall(x1, y1, r);
                        // ro is the level dadoH + dadoR - Cop from xpils to xpild; interseca
                        // writes its crossing with rpar into xpilsx and xpilsz. One radius is
                        // taken off because the loop below adds it back.
                        ro.set(xpils, dadoH + dadoR - Cop, xpild, dadoH + dadoR - Cop, false);
                        ro.interseca(rpar, ref xpilsx, ref xpilsz);
                        xx = xpilsx - Diam / 2 / 1000;
                        // Same construction for the right line, from (xpild, dadoH + dadoR) down
                        // to (dadoLx, dadoH), with the start moved left by Cop / cos(ang); ro is
                        // not reset and keeps the level set above.
                        r.set(xpild, dadoH + dadoR, dadoLx, dadoH, false);
                        ang = Math.Atan2(dadoR, dadoLx - xpild);
                        y1 = dadoH - Cop / Math.Cos(ang);
                        x1 = dadoLx - Cop / Math.Cos(ang);
                        rpar.rettaParall(x1, y1, r);
                        ro.interseca(rpar, ref xpildx, ref xpildz);
                        x3 = xpildx - Diam / 2 / 1000;
                        dd = dadoH + dadoR - Cop - Diam / 2 / 1000;
                        // The spacing is chosen so that the centre of entry ntot lands exactly on
                        // xpildx.
                        x = (x3 - xx) / (ntot - 1);
                    }
                    else
                    {
                        // Same construction along y, using ypils, ypild and dadoLy.
                        r.set(0, dadoH, ypils, dadoH + dadoR, false);
                        ang = Math.Atan2(dadoR, ypils);
                        y1 = dadoH - Cop / Math.Cos(ang);
                        x1 = 0 + Cop / Math.Cos(ang);
                        rpar.rettaParall(x1, y1, r);
                        ro.set(ypils, dadoH + dadoR - Cop, ypild, dadoH + dadoR - Cop, false);
                        ro.interseca(rpar, ref xpilsx, ref xpilsz);
                        xx = xpilsx - Diam / 2 / 1000;
                        r.set(ypild, dadoH + dadoR, dadoLy, dadoH, false);
                        ang = Math.Atan2(dadoR, dadoLy - ypild);
                        y1 = dadoH - Cop / Math.Cos(ang);
                        x1 = dadoLy - Cop / Math.Cos(ang);
                        rpar.rettaParall(x1, y1, r);
                        ro.interseca(rpar, ref xpildx, ref xpildz);
                        x3 = xpildx - Diam / 2 / 1000;
                        dd = dadoH + dadoR - Cop - Diam / 2 / 1000;
                        x = (x3 - xx) / (ntot - 1);
                    }
                }
            }
            else if (pos == 0)
            {
                if (dir == 0)
                {
                    x = (pilLx - 2 * (Diam / 2) / 1000) / (ntot - 1);
                    xx = xpils;
                }
                else
                {
                    x = (pilLy - 2 * (Diam / 2) / 1000) / (ntot - 1);
                    xx = ypils;
                }
                // Row at the low level: centres one radius above Cop.
                dd = Cop + Diam / 2 / 1000;
            }
            // Centre i is xx + radius + (i - 1) * spacing. If ntot is 1 the spacing is a division
            // by zero, and 0 times an infinite or NaN spacing gives NaN for x[0].
            for (i = 1; i <= ntot; ++i)
            {
                dv = 1;
                tipo = 1;
                // The constant 4 takes the tipo position used by the other constructor calls, dv
                // the multiplicity position and the local named tipo (1) the vertex-count
                // position, matching the single vertex written.
                ferro = new FerroBase(dv, 4, dir, Diam, tipo);
                ferro.x[0] = xx + Diam / 2 / 1000 + (x * (i - 1));
                ferro.z[0] = dd;
                Ferri.Add(ferro);
            }
        }

        //METODO SER(SD) GENERA LE COORDINATE E I FERRI SAGOMATI
        private double AddSagomatoD(int dir, int nferri, double xo)
        {
            int i, j, k;
            double x = 0, y = 0, d;
            double Cop = Copr / 100;
            // Cop2 is intf on the same 1/100 scale and is the step used when a mirrored point
            // would leave the length.
            double Cop2 = intf / 100;
            double L, Px, cx, curv;
            double[] xrig, yrig, xrid, yrid;
            xrig = new double[100];
            yrig = new double[100];
            xrid = new double[100];
            yrid = new double[100];
            // L is the length along dir and curv the station L/2 + pilPos about which the low run
            // is mirrored; with L 2 and pilPosX 0, curv is 1.
            if (dir == 0) { L = dadoLx; Px = pilLx; cx = pilPosX; curv = dadoLx / 2 + pilPosX; }
            else { L = dadoLy; Px = pilLy; cx = pilPosY; curv = dadoLy / 2 + pilPosY; }
            // With dadoR 0 the upper limit is the flat level dadoH - Cop; otherwise it is the two
            // sloped lines used in the branch below.
            if (dadoR == 0)
            {
                // The line through (xo, Cop) and (xo + 100, Cop + 100) rises at 45 degrees to the
                // right; if it meets the upper level inside L the polyline starts at that hit,
                // otherwise it starts on the vertical x = L - Cop in the else branch.
                if (IntersecaSegmenti(xo, Cop, xo + 100, Cop + 100, 0, dadoH - Cop, L, dadoH - Cop, ref x, ref y) && x <= L)
                {
                    xrig[0] = x; yrig[0] = y; xs = xrig[0];
                    xrig[1] = xo; yrig[1] = Cop;
                    // The low run ends at xo mirrored about curv: xo 1.3 with curv 1 gives d 0.3
                    // and an end at 0.7.
                    d = xo - curv;
                    // A mirrored end below 0 is moved to Cop2 when the previous end xrib is at or
                    // above Cop2, else to xrib - Cop2; xrib takes the final value in every case,
                    // so each call's clamp depends on the call before.
                    xrig[2] = xo - (2 * d); yrig[2] = Cop;
                    //cambio
                    if (xrig[2] < 0 && xrib < 0 + Cop2)
                    {
                        xrig[2] = xrib - Cop2;
                        xrib = xrig[2];
                    }
                    else if (xrig[2] < 0 && xrib >= 0 + Cop2)
                    {
                        xrig[2] = 0 + Cop2;
                        xrib = xrig[2];
                    }
                    else
                        xrib = xrig[2];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[2], yrig[2], xrig[2] - 100, yrig[2] + 100, dadoLx, dadoH - Cop, 0, dadoH - Cop, ref x, ref y) && x >= 0)
                    {
                        // The line rising 45 degrees to the left from the low end met the upper
                        // level at x >= 0, giving four vertices.
                        xrig[3] = x; yrig[3] = y; i = 4;
                    }
                    else
                    {
                        // Otherwise that line is cut with the vertical x = Cop, and the corner
                        // (Cop, dadoH - Cop) closes the shape with five vertices.
                        IntersecaSegmenti(xrig[2], yrig[2], xrig[2] - 100, yrig[2] + 100, 0 + Cop, 0, 0 + Cop, dadoH, ref x, ref y);
                        xrig[3] = x; yrig[3] = y;
                        xrig[4] = 0 + Cop; yrig[4] = dadoH - Cop; i = 5;
                    }
                }
                else
                {
                    // No hit inside L: the shape starts at the corner (L - Cop, dadoH - Cop) and
                    // drops to where the rising line meets x = L - Cop, so it has one vertex more
                    // than the branch above.
                    IntersecaSegmenti(xo, Cop, xo + 100, Cop + 100, L - Cop, 0, L - Cop, dadoH, ref x, ref y);
                    xrig[0] = L - Cop; yrig[0] = dadoH - Cop; xs = xrig[0];
                    xrig[1] = x; yrig[1] = y;
                    xrig[2] = xo; yrig[2] = Cop;
                    d = xo - curv;
                    // Clamp cases here: an xrib within 0.001 of Cop2 or above it gives Cop2, one
                    // below gives xrib - Cop2; a mirrored end at or above 0 is kept.
                    xrig[3] = xo - (2 * d); yrig[3] = Cop;
                    //cambio
                    if (xrig[3] < 0 && Math.Abs(xrib - (0 + Cop2)) < 0.001)
                    {
                        xrig[3] = 0 + Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] < 0 && xrib > 0 + Cop2)
                    {
                        xrig[3] = 0 + Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] < 0 && xrib < 0 + Cop2)
                    {
                        xrig[3] = xrib - Cop2;
                        xrib = xrig[3];
                    }
                    else
                        xrib = xrig[3];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[3], yrig[3], xrig[3] - 100, yrig[3] + 100, L, dadoH - Cop, 0, dadoH - Cop, ref x, ref y) && x >= 0)
                    {
                        xrig[4] = x; yrig[4] = y; i = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(xrig[3], yrig[3], xrig[3] - 100, yrig[3] + 100, 0 + Cop, 0, 0 + Cop, dadoH, ref x, ref y);
                        xrig[4] = x; yrig[4] = y;
                        xrig[5] = 0 + Cop; yrig[5] = dadoH - Cop; i = 6;
                    }
                }
                // The points were built from the right end; reversing them makes the stored
                // polyline run from its left end, e.g. with i 4, xrig[0..3] becomes xrid[3..0].
                for (k = 1; k <= i; ++k)
                {
                    xrid[i - k] = xrig[k - 1]; yrid[i - k] = yrig[k - 1];
                }
            }
            else
            {
                // With dadoR non-zero the right limit is the line from (curv + Px/2, dadoH + dadoR
                // - Cop) to (L - Cop, dadoH) and the left one starts at L/2 - Px/2 + cx, which
                // equals curv - Px/2; both start half of Px from curv.
                if (IntersecaSegmenti(xo, Cop, xo + 100, Cop + 100, curv + Px / 2, dadoH + dadoR - Cop, L - Cop, dadoH, ref x, ref y) && x <= L)
                {
                    xrig[0] = x; yrig[0] = y; xs = xrig[0];
                    xrig[1] = xo; yrig[1] = Cop;
                    d = xo - curv;
                    xrig[2] = xo - (2 * d); yrig[2] = Cop;
                    //cambio
                    if (xrig[2] < 0 && xrib < 0 + Cop2)
                    {
                        xrig[2] = xrib - Cop2;
                        xrib = xrig[2];
                    }
                    else if (xrig[2] < 0 && xrib >= 0 + Cop2)
                    {
                        xrig[2] = 0 + Cop2;
                        xrib = xrig[2];
                    }
                    else
                        xrib = xrig[2];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[2], yrig[2], xrig[2] - 100, yrig[2] + 100, L / 2 - Px / 2 + cx, dadoH + dadoR - Cop, 0 + Cop, dadoH - Cop, ref x, ref y) && x >= 0)
                    {
                        xrig[3] = x; yrig[3] = y; i = 4;
                    }
                    else
                    {
                        IntersecaSegmenti(xrig[2], yrig[2], xrig[2] - 100, yrig[2] + 100, 0 + Cop, 0, 0 + Cop, dadoH, ref x, ref y);
                        xrig[3] = x; yrig[3] = y;
                        xrig[4] = Cop; yrig[4] = dadoH - Cop; i = 5;
                    }
                }
                else
                {
                    IntersecaSegmenti(xo, Cop, xo + 100, Cop + 100, L - Cop, 0, L - Cop, dadoH, ref x, ref y);
                    xrig[0] = L - Cop; yrig[0] = dadoH - Cop; xs = xrig[0];
                    xrig[1] = x; yrig[1] = y;
                    xrig[2] = xo; yrig[2] = Cop;
                    d = xo - curv;
                    xrig[3] = xo - (2 * d); yrig[3] = Cop;
                    //cambio
                    if (xrig[3] < 0 && Math.Abs(xrib - (0 + Cop2)) < 0.001)
                    {
                        xrig[3] = 0 + Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] < 0 && xrib > 0 + Cop2)
                    {
                        xrig[3] = 0 + Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] < 0 && xrib < 0 + Cop2)
                    {
                        xrig[3] = xrib - Cop2;
                        xrib = xrig[3];
                    }
                    else
                        xrib = xrig[3];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[3], yrig[3], xrig[3] - 100, yrig[3] + 100, curv - Px / 2, dadoH - Cop + dadoR, 0, dadoH - Cop, ref x, ref y) && x >= 0)
                    {
                        xrig[4] = x; yrig[4] = y; i = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(xrig[3], yrig[3], xrig[3] - 100, yrig[3] + 100, 0 + Cop, 0, 0 + Cop, dadoH, ref x, ref y);
                        xrig[4] = x; yrig[4] = y;
                        xrig[5] = Cop; yrig[5] = dadoH - Cop; i = 6;
                    }
                }
                for (k = 1; k <= i; ++k)
                {
                    xrid[i - k] = xrig[k - 1]; yrid[i - k] = yrig[k - 1];
                }
            }
            // Added with tipo 1, multiplicity nferri and the i vertices built above; the return
            // value is xs, the x of the right end, which also stays in the field.
            int tipo = 1;
            ferro = new FerroBase(nferri, tipo, dir, Diam, i);
            for (j = 1; j <= i; ++j)
            {
                ferro.x[j - 1] = xrid[j - 1];
                ferro.z[j - 1] = yrid[j - 1];
            }
            Ferri.Add(ferro);
            return xs;
        }

        //METODO SER(SS) GENERA LE COORDINATE E I FERRI SAGOMATI
        private double AddSagomatoS(int dir, int nferri, double xo)
        {
            int i;
            double x = 0, y = 0, d;
            double Cop = Copr / 100;
            double Cop2 = intf / 100;
            double L, Px, cx, curv;
            double[] xrig, yrig, xrid, yrid;
            xrig = new double[100];
            yrig = new double[100];
            xrid = new double[100];
            yrid = new double[100];
            if (dir == 0) { L = dadoLx; Px = pilLx; cx = pilPosX; curv = dadoLx / 2 + pilPosX; }
            else { L = dadoLy; Px = pilLy; cx = pilPosY; curv = dadoLy / 2 + pilPosY; }
            // Mirror image of AddSagomatoD: the first 45-degree line rises to the left from (xo,
            // Cop), the low run is mirrored to the right of curv, and the shape is built from its
            // left end, so no reversal is needed.
            if (dadoR == 0)//se spigolo diretto
            {
                if (IntersecaSegmenti(xo, Cop, xo - 100, Cop + 100, 0, dadoH - Cop, L, dadoH - Cop, ref x, ref y) && x <= L)
                {
                    xrig[0] = x; yrig[0] = y; xs = xrig[0];
                    xrig[1] = xo; yrig[1] = Cop;
                    // curv 1 and xo 0.6 give d 0.4 and a right end at 1.4.
                    d = curv - xo;
                    // A mirrored end beyond L is pulled to L - Cop2 when xrib is at or above L -
                    // Cop2, else to xrib + Cop2; xrib takes the final value for the next call.
                    xrig[2] = xo + (2 * d); yrig[2] = Cop;
                    //cambio
                    if (xrig[2] > L && xrib < L - Cop2)
                    {
                        xrig[2] = xrib + Cop2;
                        xrib = xrig[2];
                    }
                    else if (xrig[2] > L && xrib >= L - Cop2)
                    {
                        xrig[2] = 0 + L - Cop2;
                        xrib = xrig[2];
                    }
                    else
                        xrib = xrig[2];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[2], yrig[2], xrig[2] + 100, yrig[2] + 100, L, dadoH - Cop, 0, dadoH - Cop, ref x, ref y) && x >= 0)
                    {
                        xrig[3] = x; yrig[3] = y; i = 4;
                    }
                    else
                    {
                        // The line rising right from the low end missed the upper level, so it is
                        // cut with x = L - Cop and the corner (L - Cop, dadoH - Cop) is added as a
                        // fifth vertex.
                        IntersecaSegmenti(xrig[2], yrig[2], xrig[2] + 100, yrig[2] + 100, L - Cop, 0, L - Cop, dadoH, ref x, ref y);
                        xrig[3] = x; yrig[3] = y;
                        xrig[4] = L - Cop; yrig[4] = dadoH - Cop; i = 5;
                    }
                }
                else
                {
                    // No hit: the shape starts at the corner (Cop, dadoH - Cop) and drops along x
                    // = Cop before the low run, one vertex more than the branch above.
                    IntersecaSegmenti(xo, Cop, xo - 100, Cop + 100, 0 + Cop, 0, 0 + Cop, dadoH, ref x, ref y);
                    xrig[0] = 0 + Cop; yrig[0] = dadoH - Cop;
                    xs = xrig[0];
                    xrig[1] = x; yrig[1] = y;
                    xrig[2] = xo; yrig[2] = Cop;
                    d = curv - xo;
                    xrig[3] = xo + (2 * d); yrig[3] = Cop;
                    //cambio
                    if (xrig[3] > L && Math.Abs(xrib - (L - Cop2)) < 0.001)
                    {
                        xrig[3] = L - Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] > L && xrib > L - Cop2)
                    {
                        xrig[3] = L - Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] > L && xrib < L - Cop2)
                    {
                        xrig[3] = xrib + Cop2;
                        xrib = xrig[3];
                    }
                    else
                        xrib = xrig[3];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[3], yrig[3], xrig[3] + 100, yrig[3] + 100, L - Cop, dadoH - Cop, 0, dadoH - Cop, ref x, ref y) && x >= 0)
                    {
                        xrig[4] = x; yrig[4] = y; i = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(xrig[3], yrig[3], xrig[3] + 100, yrig[3] + 100, L - Cop, 0, L - Cop, dadoH, ref x, ref y);
                        xrig[4] = x; yrig[4] = y;
                        xrig[5] = L - Cop; yrig[5] = dadoH - Cop; i = 6;
                    }
                }
            }
            else
            {
                // With dadoR non-zero the upper limits are the lines starting half of Px either
                // side of curv, as in AddSagomatoD.
                if (IntersecaSegmenti(xo, Cop, xo - 100, Cop + 100, curv - Px / 2, dadoH - Cop + dadoR, 0, dadoH - Cop, ref x, ref y) && x <= L)
                {
                    xrig[0] = x; yrig[0] = y;
                    xs = xrig[0];
                    xrig[1] = xo; yrig[1] = Cop;
                    d = curv - xo;
                    xrig[2] = xo + (2 * d); yrig[2] = Cop;
                    //cambio
                    if (xrig[2] > L && xrib < L - Cop2)
                    {
                        xrig[2] = xrib + Cop2;
                        xrib = xrig[2];
                    }
                    else if (xrig[2] > L && xrib >= L - Cop2)
                    {
                        xrig[2] = 0 + L - Cop2;
                        xrib = xrig[2];
                    }
                    else
                        xrib = xrig[2];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[2], yrig[2], xrig[2] + 100, yrig[2] + 100, curv + Px / 2, dadoH - Cop + dadoR, L - Cop, dadoH, ref x, ref y) && x <= L)
                    {
                        xrig[3] = x; yrig[3] = y; i = 4;
                    }
                    else
                    {
                        IntersecaSegmenti(xrig[2], yrig[2], xrig[2] + 100, yrig[2] + 100, L - Cop, 0, L - Cop, dadoH, ref x, ref y);
                        xrig[3] = x; yrig[3] = y;
                        xrig[4] = L - Cop; yrig[4] = dadoH - Cop; i = 5;
                    }
                }
                else
                {
                    IntersecaSegmenti(xo, Cop, xo - 100, Cop + 100, 0 + Cop, 0, 0 + Cop, dadoH, ref x, ref y);
                    xrig[0] = 0 + Cop; yrig[0] = dadoH - Cop;
                    xs = xrig[0];
                    xrig[1] = x; yrig[1] = y;
                    xrig[2] = xo; yrig[2] = Cop;
                    d = curv - xo;
                    xrig[3] = xo + (2 * d); yrig[3] = Cop;
                    //cambio
                    if (xrig[3] > L && Math.Abs(xrib - (L - Cop2)) < 0.001)
                    {
                        xrig[3] = L - Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] > L && xrib > L - Cop2)
                    {
                        xrig[3] = L - Cop2;
                        xrib = xrig[3];
                    }
                    else if (xrig[3] > L && xrib < L - Cop2)
                    {
                        xrig[3] = xrib + Cop2;
                        xrib = xrig[3];
                    }
                    else
                        xrib = xrig[3];
                    //fine cambio
                    if (IntersecaSegmenti(xrig[3], yrig[3], xrig[3] + 100, yrig[3] + 100, curv + Px / 2, dadoH - Cop + dadoR, L - Cop, dadoH - Cop, ref x, ref y) && x <= L)
                    {
                        xrig[4] = x; yrig[4] = y; i = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(xrig[3], yrig[3], xrig[3] + 100, yrig[3] + 100, L - Cop, 0, L - Cop, dadoH, ref x, ref y);
                        xrig[4] = x; yrig[4] = y;
                        xrig[5] = L - Cop; yrig[5] = dadoH - Cop; i = 6;
                    }
                }
            }
            // Added with tipo 1 and multiplicity nferri; xs is the x of the left end.
            int tipo = 1;
            ferro = new FerroBase(nferri, tipo, dir, Diam, i);
            for (int j = 1; j <= i; ++j)
            {
                ferro.x[j - 1] = xrig[j - 1];
                ferro.z[j - 1] = yrig[j - 1];
            }
            Ferri.Add(ferro);
            return xs;
        }

        /*******************************************/
        /*********************MENSOLE VERIFICHE APERTURA FESSURE*********************/
        //METODO PER TOTALE AGGIUNTIVO FERRI SAGOMATI
        private int GetNumSagomati(int numMensola, double x)
        {
            // Sums the multiplicity of every tipo 1 segment that contains station xm in x and is
            // not level, its two z values differing.
            int cont = 0;
            for (int i = 1; i <= Ferri.Count; ++i)
            {
                ferro = Ferri[i - 1];
                if (ferro.tipo == 1)//se sono sagomati
                {
                    // numMensola below 3 looks at dir 0 entries and above 2 at dir 1; 1 and 3
                    // measure x from the far end, so x 0.3 with dadoLx 2 becomes xm 1.7.
                    if (numMensola < 3 && ferro.dir == 0)
                    {
                        double xm = x;
                        if (numMensola == 1) xm = dadoLx - x;
                        // A segment counts when x[j-1] <= xm <= x[j], so vertices must run in
                        // ascending x, as the AddSagomato methods store them; a station exactly on
                        // a vertex joining two sloped segments counts for both. Example: xm 0.5 on
                        // a segment from (0.3, 0.05) to (0.7, 0.45) adds nferri.
                        for (int j = 1; j < ferro.nv; ++j)
                        {
                            if (xm >= ferro.x[j - 1] && xm <= ferro.x[j] && ferro.z[j - 1] != ferro.z[j])
                            {
                                cont = cont + ferro.nferri;
                            }
                        }
                    }
                    if (numMensola > 2 && ferro.dir == 1)
                    {
                        double xm = x;
                        if (numMensola == 3) xm = dadoLy - x;
                        for (int j = 1; j < ferro.nv; ++j)
                        {
                            if (xm >= ferro.x[j - 1] && xm <= ferro.x[j] && ferro.z[j - 1] != ferro.z[j])
                            {
                                cont = cont + ferro.nferri;
                            }
                        }
                    }
                }
            }
            return cont;
        }

        //METODO PER INTERPOLAZIONE LINEARE PER TAGLIO
        private double GetTaglio(int numMensola, double x)
        {
            int f;
            double T1, T2;
            double M = 0;
            // numMensola is 1-based into MensoleRes; the shared fields mensRes, mensResXY and
            // mensResXY2 are overwritten on every call.
            mensRes = MensoleRes[numMensola - 1];
            // res is scanned for the first pair of neighbouring points with x1 < x <= x2, and T is
            // interpolated on the straight line between them; the points are expected in ascending
            // x.
            for (f = 1; f < mensRes.res.Count; ++f)
            {
                mensResXY = mensRes.res[f - 1];
                mensResXY2 = mensRes.res[f];
                if (x > mensResXY.x && x <=
                   mensResXY2.x)
                {
                    double x1 = mensResXY.x; T1 = mensResXY.T;
                    double x2 = mensResXY2.x; T2 = mensResXY2.T;
                    // Both branches give the same straight-line value. Example: x1 0, T1 10, x2
                    // 0.5, T2 0, x 0.2 gives 10 - 10/0.5 * 0.2 = 6.
                    if (T1 > T2)
                    {
                        M = T1 - ((T1 - T2) / (x2 - x1) * (x - x1));
                        break;
                    }
                    else
                    {
                        M = T1 + ((T2 - T1) / (x2 - x1) * (x - x1));
                        break;
                    }
                }
            }
            // 0 is returned when x is at or before the first point, beyond the last, or res has
            // fewer than two points; inside the branch x2 > x1 holds, so there is no division by
            // zero.
            return M;
        }
    }
    //FINE
}
