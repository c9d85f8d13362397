/*
 * Builds the profile's list of dataPic stakes from the polylines in Elementi, one element after
 * another, giving each vertex a running progressive, a terrain elevation Qt and the derived
 * elevations Qcp, Qsc, Qfp, Qap and Qfs. calcDatiPicchettiByVertici does all the work inline: it
 * adds stakes for internal products between vertices, for drops (salto) and for crossings with the
 * polygons in ElementiT, and hands the per-vertex elevation arithmetic to calcQuotePic.
 * calcDatiPicchettiByVerticiNew only chooses a walking direction and passes each vertex to
 * addNextPicchettoByElemEMT. Both methods reset datiPicchetti first, advance the running
 * progressive prog by each element's length, and share state through the static dataPic.ints and
 * dataPic.pic_prec, which all instances see.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiProfilo : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside the quoted LIKE literal of a
        /// getObjectsFS filter, e.g. a'b becomes a''b; null is returned as null and nothing else is
        /// changed.
        /// </summary>
        private static string escapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills the elevation fields of pic from its Qt, the vertex offset z and the drop height
        /// hSalti. It first reads the section sizes from elem and then picks a formula by elem's
        /// type code, so Qt must already be set when it is called. The fields are written on the
        /// object the caller passed in.
        /// </summary>
        private void calcQuotePic(ref dataPic pic, csiObject elem, double z, double hSalti)
        {
            // These defaults stay in force when elem supplies no shape, so the circular formulas
            // below then use h 1, hu 0.8 and s 0.1.
            double spPosa = 0;
            double h = 1;
            double hu = 0.8;
            double s = 0.1;
            string tipo = "Circolare";
            // IsSubclassOf is true only for strictly derived types, so an object whose exact type
            // is csiEMTrasporto takes neither of these branches.
            if (elem.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
            {
                csiEMTrasporto emt = elem as csiEMTrasporto;
                if (emt.getTipologiaScavo() != null)
                {
                    // The sp_posa parameter is divided by 100 before use. Without an excavation
                    // type, spPosa stays 0 and Qfs equals Qfp.
                    spPosa = emt.getTipologiaScavo().getParameter("sp_posa") / 100;
                }
                // When the typology has no Forma2D, the defaults above are kept.
                csiForma2D f2d = emt.getTipologia().Forma2D;
                if (f2d != null)
                {
                    h = f2d.getAltezza(uSdM_L.m);
                    hu = f2d.getAltezzaNetta(uSdM_L.m);
                    s = f2d.getSpessore(uSdM_L.m);
                    tipo = f2d.Tipo;
                }
            }
            else if (elem.csiType() == 1106)
            {
                // Example: a diameter of 500 gives h = 0.5 and hu = 0.5 - 2 × 0.1 = 0.3.
                h = elem.getVarD("diameter") / 1000;
                s = 0.1;
                hu = h - 2 * s;
            }
            else if (elem.csiType() == 1002)
            {
                h = elem.getVarD("Diametro") / 1000;
                s = 0.1;
                hu = h - 2 * s;
            }

            // A second chain now chooses the formulas by type code. Type 192, and any code not
            // listed here, leaves pic unchanged, and codes 1106 and 1002 reach their own branches
            // below.
            if (elem.csiType() == 115)
            {
                // Worked case for a circular section: Qt 100, z 2 and hSalti 0 give Qcp 98; with s
                // 0.1 and hu 0.8 that yields Qsc 97.1, Qfp 97.0 and Qap 97.5, and Qfs is 96.85
                // when spPosa is 0.15.
                pic.Qcp = pic.Qt - z - hSalti;
                // Only Qcp is set when tipo starts with none of these prefixes or with the
                // rectangular ones below.
                if (tipo.StartsWith("Circolare") || tipo.StartsWith("Ovoidale") || tipo.StartsWith("Scatolare"))
                {
                    pic.Qsc = pic.Qcp - s - hu;
                    pic.Qfp = pic.Qsc - s;
                    pic.Qap = pic.Qcp - s - hu / 2;
                    pic.Qfs = pic.Qfp - spPosa;
                }
                else if (tipo.StartsWith("Rettangolare") || tipo.StartsWith("Trapezia"))
                {
                    // Rectangular and trapezoidal shapes subtract the full height h instead of s +
                    // hu. With Qcp 98 and h 1, Qsc is 97 and Qap is 97.5.
                    pic.Qsc = pic.Qcp - h;
                    pic.Qfp = pic.Qsc - s;
                    pic.Qap = pic.Qcp - h / 2;
                    pic.Qfs = pic.Qfp - spPosa;
                }
            }
            else if (elem.csiType() == 124)
            {
                // Type 124 always uses s + h, whatever tipo is, and like type 115 it subtracts
                // hSalti.
                pic.Qcp = pic.Qt - z - hSalti;
                pic.Qsc = pic.Qcp - s - h;
                pic.Qfp = pic.Qsc - s;
                pic.Qap = pic.Qcp - h / 2;
                pic.Qfs = pic.Qfp - spPosa;
            }
            else if (elem.csiType() == 127)
            {
                // Type 127 is anchored on Qsc instead of Qcp. With Qt 100, z 2 and h 1 it gives
                // Qsc 98 and Qcp 99, and hSalti is ignored.
                pic.Qsc = pic.Qt - z;
                pic.Qfp = pic.Qsc - s;
                pic.Qcp = pic.Qsc + h;
                pic.Qap = pic.Qcp - h / 2;
                pic.Qfs = pic.Qfp - spPosa;
            }
            else if (elem.csiType() == 192)
            {
            }
            else if (elem.csiType() == 1106)
            {
                // Types 1106 and 1002 use the h and s derived from the diameter, but here they
                // ignore hSalti and do not use hu.
                pic.Qcp = pic.Qt - z;
                pic.Qsc = pic.Qcp - s - h;
                pic.Qfp = pic.Qsc - s;
                pic.Qap = pic.Qcp - h / 2;
                pic.Qfs = pic.Qfp - spPosa;
            }
            else if (elem.csiType() == 1002)
            {
                pic.Qcp = pic.Qt - z;
                pic.Qsc = pic.Qcp - s - h;
                pic.Qfp = pic.Qsc - s;
                pic.Qap = pic.Qcp - h / 2;
                pic.Qfs = pic.Qfp - spPosa;
            }
        }

        /// <summary>
        /// Rebuilds datiPicchetti by walking the vertices of each element in Elementi. For every
        /// vertex it emits a numbered stake, preceded by stakes for internal products on the
        /// incoming segment and followed by stakes for T-object crossings and drops. A stake counts
        /// as accepted only when addPic returns true. It throws once the stake count reaches the
        /// component's limit.
        /// </summary>
        public void calcDatiPicchettiByVertici()
        {
            // prog carries the progressive across elements and grows by each element's length at
            // the end of the loop, so progressives are continuous over the whole profile.
            double prog = StartProg;
            double svProg = StartProg;
            // n numbers the stakes across all elements. A stake is named StartNum - 1 + n, so with
            // StartNum 1 the first stake is "1".
            int n = 0;
            point3D[] pts = null;
            double dx = 0;
            double dy = 0;

            // The terrain is fetched once and cached in the field for later calls.
            if (territorio == null)
            {
                territorio = (csiTerritorio)component.getTerritorio();
            }

            // A value of -1 means no limit. The check runs after each element, so the element that
            // crosses the limit is still processed in full.
            int maxPics = component.getNumMaxObjects(467);

            // The list is reused when it exists, so earlier results are discarded on every run.
            if (datiPicchetti == null)
                datiPicchetti = new List<dataPic>();
            else
                datiPicchetti.Clear();


            // With no elements no stakes are produced. The message is skipped for profiles of Tipo
            // 9.
            if (Elementi == null)
            {
                if (Tipo != 9)
                    csiActionCommand.ShowMessage(component, this, "Il profilo è errato");
                return;
            }
            foreach (csiObjectInSelection ois in Elementi)
            {
                // These per-element values are reset for every entry, so nothing from a previous
                // element leaks into the next one.
                csiObject[] elems = null;
                int tipoPozzetti = 0;
                double spPosa = 0;
                double H = 0;
                double spess = 0;
                double rifer = 0;
                string nome = "?";
                string lnk = "";
                csiEMTrasporto emt = null;
                csiForma2D f2d = null;
                // Null selection entries are skipped and do not advance prog.
                if (ois != null)
                {
                    csiObject obj = ois.getCsiObject(component);
                    // The explicit cast throws InvalidCastException for a non-null object that
                    // does not implement ICsiPolyline. A null object stays null and is skipped by
                    // the check below.
                    ICsiPolyline spc = (ICsiPolyline)obj;
                    if (spc != null)
                    {
                        nome = obj.getVarS("Nome");
                        // The transport elements take their section, bedding thickness and
                        // internal elements from their typology.
                        if (obj.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
                        {
                            emt = (csiEMTrasporto)spc;
                            // tipoPozzetti selects the object type searched for at the ends and
                            // among the internal elements. It stays 0 for other codes, which
                            // disables both searches.
                            if (emt.csiType() == 124)
                            {
                                tipoPozzetti = 143;
                            }
                            else if (emt.csiType() == 115)
                            {
                                tipoPozzetti = 116;
                            }
                            f2d = emt.getTipologia().Forma2D;
                            // An element without a 2D shape yields no stakes and does not advance
                            // prog.
                            if (f2d == null)
                                continue;
                            // H holds the net height only for shapes starting with Circolare or
                            // Ovoidale. For every other shape the internal-product stakes subtract
                            // only the thickness.
                            H = 0;
                            spess = f2d.getSpessore(uSdM_L.m);
                            if (f2d.Tipo.StartsWith("Circolare") || f2d.Tipo.StartsWith("Ovoidale"))
                                H = f2d.getAltezzaNetta(uSdM_L.m);
                            if (!object.Equals(emt.getTipologiaScavo(), null))
                                spPosa = emt.getTipologiaScavo().getParameter("sp_posa") / 100;
                            rifer = 0;
                            lnk = emt.getLink();
                            // The internal elements are cached on emt so that the
                            // intermediate-vertex search below can match them by LinkPos.
                            int[] tipiElemInt = emt.getTipoElementiInterni().ToArray();
                            if (tipiElemInt != null && tipiElemInt.Length > 0)
                                emt.elemInterni = emt.getElementiInterni(tipiElemInt);
                        }
                        else if (obj.csiType() == 1106)
                        {
                            // Types 1106 and 1002 get fixed values of H 1 and thickness 0.2. These
                            // values only feed the internal-product formulas, which these types
                            // never reach.
                            H = 1;
                            spess = 0.2;
                            rifer = 0;
                            lnk = obj.getLink();
                        }
                        else if (obj.csiType() == 1002)
                        {
                            H = 1;
                            spess = 0.2;
                            rifer = 0;
                            lnk = obj.getLink();
                        }
                        // The stakes come from the element's vertices. An element with no vertices
                        // adds nothing, and prog is not advanced for it either.
                        pts = spc.loadCoords(tipoCoords.Vert);
                        if (pts != null && pts.Length > 0)
                        {
                            point3D pt0 = pts[0];
                            double x, y;

                            // x and y serve only the reverse walk, where x accumulates segment
                            // lengths from the last vertex.
                            x = 0;
                            y = 0;
                            double lung = spc.getLunghezza(false);

                            dataPic pic_prec = null;

                            // compilazione intersezioni con oggetti T
                            dataPic.ints = null;
                            double progIni = 0;
                            double progFin = 0;
                            // dataPic.ints is static and is rebuilt for each element, keyed by
                            // each T object's link. Dictionary.Add throws ArgumentException if two
                            // T objects return the same link.
                            if (ElementiT != null)
                            {
                                dataPic.ints = new Dictionary<string, double[]>();
                                foreach (csiObjectInSelection oisT in ElementiT)
                                {
                                    csiObject objT = oisT.getCsiObject(component);
                                    if (objT != null)
                                    {
                                        point3D[] ptsT = objT.loadCoords(tipoCoords.Vert);
                                        // prgs holds the progressives along this element's
                                        // vertices at which the T polygon is crossed. Objects with
                                        // no crossing get no entry.
                                        double[] prgs = geometry.intersezioniPolilineaConPoligono(pts, ptsT);
                                        if (prgs != null && prgs.Length > 0)
                                            dataPic.ints.Add(objT.getLink(), prgs);
                                    }
                                }
                            }

                            // rifer is set to 0 in every branch above, and only the value 180
                            // selects the reverse walk further down.
                            if (rifer != 180)
                            {
                                // The vertex index i is 1-based, so pts[i - 1] is the current
                                // vertex.
                                for (int i = 1; i <= pts.Length; i++)
                                {
                                    // By default the range spans the segment that leaves vertex i.
                                    // At the last vertex the range collapses to a single
                                    // progressive.
                                    if (i < pts.Length)
                                    {
                                        progIni = spc.getProg(i, false);
                                        progFin = spc.getProg(i + 1, false);
                                    }
                                    else
                                    {
                                        progIni = progFin = spc.getProg(i, false);
                                    }
                                    // For transport elements after the first vertex, the range is
                                    // replaced by the segment that arrives at vertex i. The
                                    // internal products on it are emitted before the vertex stake,
                                    // and this same range later filters the T crossings.
                                    if (emt != null && i > 1)
                                    {
                                        progIni = csiRappresentazioneMultiLinea.getProg(emt, i - 1, false);
                                        progFin = csiRappresentazioneMultiLinea.getProg(emt, i, false);
                                        csiObject[] elemsIni = emt.getElementiInterni(progIni, progFin);
                                        if (elemsIni != null && elemsIni.Length > 0)
                                        {
                                            // Internal products get their own numbered stakes,
                                            // ordered as getElementiInterni returns them.
                                            for (int i4 = 1; i4 <= elemsIni.Length; i4++)
                                            {
                                                // n is incremented before the cast, so an internal
                                                // element that is not a csiProduct still uses up a
                                                // stake number.
                                                n++;
                                                csiProduct op = elemsIni[i4 - 1] as csiProduct;
                                                if (op != null)
                                                {
                                                    dataPic datoPic = new dataPic();
                                                    datoPic.Nome = (StartNum - 1 + n).ToString(); // anche se è nel mezzo del profilo, per allinearlo con i grafici lo consideriamo come inizio tratto
                                                    datoPic.Pozzetto = op.Nome;
                                                    datoPic.profilo = Nome;
                                                    datoPic.ptXY = new point3D(op.X, op.Y);
                                                    if (emt != null)
                                                        datoPic.link = new csiObjectLink(emt.getLink());
                                                    datoPic.Codice = nome + ".p" + op.Nome;
                                                    // The element's own progressive for the product is
                                                    // added to the running prog. The partial distance
                                                    // subtracts the previous stake's progressive, and
                                                    // pic_prec is set here because the vertex stake is
                                                    // always assigned to it.
                                                    datoPic.Progressiva = prog + op.getProg();
                                                    datoPic.Parziale = prog + Math.Round(op.getProg(), 2) - pic_prec.Progressiva;
                                                    datoPic.SvProgressiva = svProg + op.getProg();
                                                    datoPic.SvParziale = svProg + Math.Round(op.getProg(), 2) - pic_prec.SvProgressiva;
                                                    datoPic.Qt = Math.Round(territorio.getZ(dx + op.X, dy + op.Y, uSdM.m), 2);
                                                    // The crown elevation follows the slope from the
                                                    // previous stake. Example: pendenza 0.5 and Parziale
                                                    // 40 give a drop of 0.2, so a previous Qcp of 98.0
                                                    // becomes 97.8.
                                                    double pendenza = emt.pendenza / 100 * datoPic.Parziale;
                                                    datoPic.Qcp = pic_prec.Qcp - pendenza;
                                                    // These use the element's spess and H, not
                                                    // calcQuotePic. With spess 0.1 and H 0.8, Qsc is
                                                    // 97.8 - 0.9 = 96.9.
                                                    datoPic.Qsc = datoPic.Qcp - spess - H;
                                                    datoPic.Qfp = datoPic.Qsc - spess;
                                                    datoPic.Qap = datoPic.Qcp - H / 2;
                                                    datoPic.Qfs = datoPic.Qfp - spPosa;

                                                    // A rejected stake does not become the reference for
                                                    // the next partial distance and slope, although its
                                                    // number stays used.
                                                    if (addPic(datoPic))
                                                        pic_prec = datoPic;

                                                    // A type-116 product with a positive salto gets a
                                                    // second, unnamed stake at the same progressive that
                                                    // carries the lowered elevations.
                                                    if (op.csiType() == 116 && op.getVarD("salto") > 0)
                                                    {
                                                        double delta = op.getVarD("salto");
                                                        dataPic datoPic2 = new dataPic();
                                                        // The nota records the drop, for example "
                                                        // salto=0.5m" appended to the first stake's nota.
                                                        datoPic2.nota = datoPic.nota + " salto=" + delta.ToString() + "m";
                                                        datoPic2.Nome = "";
                                                        datoPic2.Progressiva = datoPic.Progressiva;
                                                        datoPic2.Parziale = 0;
                                                        datoPic2.SvProgressiva = datoPic.SvProgressiva;
                                                        datoPic2.SvParziale = 0;
                                                        datoPic2.Qt = datoPic.Qt;
                                                        // Each elevation is lowered by the drop: a Qcp of
                                                        // 97.8 with salto 0.5 gives 97.3. The partial
                                                        // distances are zero because the point is the same.
                                                        datoPic2.Qcp = datoPic.Qcp - delta;
                                                        datoPic2.Qfp = datoPic.Qfp - delta;
                                                        datoPic2.Qsc = datoPic.Qsc - delta;
                                                        datoPic2.Qap = datoPic.Qap - delta;
                                                        datoPic2.Qfs = datoPic.Qfs - delta;
                                                        datoPic2.Qsc = datoPic.Qsc - delta;

                                                        addPic(datoPic2);
                                                        // The lowered stake becomes the reference even if
                                                        // addPic rejects it, so later slopes start from the
                                                        // bottom of the drop.
                                                        pic_prec = datoPic2;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // newProg2 receives the drop height at this vertex, read
                                    // further down.
                                    double newProg2 = 0;
                                    n++;
                                    dataPic dp = new dataPic();
                                    // If addPic rejects this stake, n is decremented again below
                                    // so the next stake reuses the number.
                                    dp.Nome = (StartNum - 1 + n).ToString();
                                    dp.profilo = Nome;
                                    dp.tipo_profilo = Tipo;
                                    dp.ptXY = new point3D(pts[i - 1]);
                                    if (emt != null)
                                        dp.link = new csiObjectLink(emt.getLink());
                                    // The default code is the element name plus the vertex index,
                                    // e.g. "C1.3". A matching end object replaces it below.
                                    dp.Codice = nome + "." + i.ToString();
                                    // The first vertex looks for objects whose Link contains lnk
                                    // followed by ".I", and the last vertex looks for ".E". With a
                                    // single vertex only the ".I" search runs.
                                    if (i == 1 && tipoPozzetti > 0)
                                        elems = component.getObjectsFS(tipoPozzetti, "Link LIKE '%" + escapeFilterValue(lnk) + ".I%'");
                                    else if (i == pts.Length && tipoPozzetti > 0)
                                        elems = component.getObjectsFS(tipoPozzetti, "Link LIKE '%" + escapeFilterValue(lnk) + ".E%'");
                                    else
                                        elems = null;

                                    // Only the first match is used, and its name becomes both the
                                    // code and the Pozzetto name.
                                    if (elems != null && elems.Length > 0)
                                    {
                                        dp.Codice = elems[0].getName();
                                        dp.Pozzetto = elems[0].getName();
                                    }

                                    // x oggetti intermedi
                                    if (emt != null)
                                    {
                                        // The check i > 0 always holds, so every vertex except the
                                        // last one is compared with the cached internal elements.
                                        if (i > 0 && i < pts.Length && emt.elemInterni != null && emt.elemInterni.Length > 0)
                                        {
                                            foreach (csiObject obj1 in emt.elemInterni)
                                            {
                                                if (obj1.csiType() == tipoPozzetti)
                                                {
                                                    // LinkPos "v" plus the index ties an object to a
                                                    // vertex directly, e.g. "v3" for i = 3. When several
                                                    // objects match, the last one wins.
                                                    if ((obj1 as csiPozzetto).LinkPos.Equals("v" + i.ToString()))
                                                    {
                                                        dp.Pozzetto = obj1.getName();
                                                    }
                                                    else if ((obj1 as csiPozzetto).LinkPos.StartsWith("p"))
                                                    {
                                                        double p = 0;
                                                        try
                                                        {
                                                            // LinkPos "p" followed by a number gives a
                                                            // progressive, e.g. "p120.5". It matches when it
                                                            // lies within 0.1 of the vertex progressive, and any
                                                            // text that fails to parse is ignored by the empty
                                                            // catch.
                                                            p = Convert.ToDouble((obj1 as csiPozzetto).LinkPos.Substring(1));
                                                            if (Math.Abs(emt.getProg(i, false) - p) < 0.1)
                                                            {
                                                                dp.Pozzetto = obj1.getName();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The same vertex progressive is read twice, once with false
                                    // and once with true. The results are offset by prog and
                                    // svProg respectively.
                                    dp.Progressiva = prog + csiRappresentazioneMultiLinea.getProg(obj, i, false);
                                    dp.SvProgressiva = svProg + csiRappresentazioneMultiLinea.getProg(obj, i, true);
                                    // The first vertex of an element keeps the default partial
                                    // distances of a new dataPic.
                                    if (i > 1)
                                    {
                                        dp.Parziale = dp.Progressiva - pic_prec.Progressiva;
                                        dp.SvParziale = dp.SvProgressiva - pic_prec.SvProgressiva;
                                    }
                                    // dx and dy stay 0 in this method, so the vertex coordinates
                                    // are used unchanged.
                                    double xPic = dx + pts[i - 1].x;
                                    double yPic = dy + pts[i - 1].y;

                                    if (emt != null)
                                    {
                                        // The note is looked up by position on the transport
                                        // element.
                                        dp.nota = emt.getNota(xPic, yPic);
                                    }
                                    // The terrain elevation is rounded to two decimals, so every
                                    // elevation derived from it inherits that rounding.
                                    if (territorio != null)
                                    {
                                        dp.Qt = Math.Round(territorio.getZ(xPic, yPic, uSdM.m), 2);
                                    }
                                    else
                                    {
                                        // Without a terrain, type 1106 gets Qt 0 and type 1002
                                        // reads Qt from its own data at the profile progressive.
                                        // Any other type keeps the default Qt.
                                        if (obj.csiType() == 1106)
                                        {
                                            dp.Qt = 0;
                                        }
                                        else if (obj.csiType() == 1002)
                                        {
                                            dp.Qt = (obj as csiRDTratto).getQt(dp.Progressiva);
                                        }
                                    }

                                    // gestione salti
                                    double hSalti = 0;
                                    // hSalti is passed to calcQuotePic, which subtracts it only
                                    // for types 115 and 124.
                                    if (emt != null)
                                        hSalti = emt.getNumSalti(i);
                                    if (emt != null)
                                    {
                                        // For types 115 and 127, h is read at the stake's
                                        // progressive, while hu is the element-wide "h" value
                                        // divided by 100.
                                        if (emt.csiType() == 115 || emt.csiType() == 127)
                                        {
                                            dp.h = emt.getParamByProg(dp.Progressiva, "h");
                                            dp.hu = emt.getVarD("h") / 100;
                                            dp.hc = emt.getVarD("hc");
                                            // Ht adds V² / (2 × 9.81) to h. Example: h 0.4 and V 2
                                            // give 0.4 + 4 / 19.62 ≈ 0.604.
                                            dp.Ht = dp.h + Math.Pow(emt.getVarD("V"), 2) / (2 * 9.81);
                                        }
                                    }
                                    // The vertex z is passed as the offset below Qt, so the
                                    // formulas there produce Qcp = Qt - z, less hSalti where
                                    // applicable.
                                    calcQuotePic(ref dp, obj, pts[i - 1].z, hSalti);

                                    if (emt != null && emt.csiType() == 124)
                                    {
                                        // The lookup uses the progressive local to this element,
                                        // obtained by removing prog.
                                        string piez = emt.getProgInfo(dp.Progressiva - prog, "piezo");
                                        if (!piez.Equals("") && !piez.Contains(";"))
                                        {
                                            dp.Qpz = ExtConvert.ToDouble(piez);
                                            dp.Qpz2 = dp.Qpz;
                                        }
                                        else if (!piez.Equals(""))
                                        {
                                            // A value such as "12.3;12.1" sets Qpz and Qpz2
                                            // separately. A value with more than two parts leaves
                                            // both unset.
                                            string[] parts = piez.Split(new char[] { ';' });
                                            if (parts != null && parts.Length == 2)
                                            {
                                                dp.Qpz = ExtConvert.ToDouble(parts[0]);
                                                dp.Qpz2 = ExtConvert.ToDouble(parts[1]);
                                            }
                                        }
                                    }

                                    // Confluences are applied only at the element's first and last
                                    // vertex.
                                    if (bConfluenze)
                                    {
                                        if (i == 1 || i == pts.Length)
                                        {
                                            setConfluenzeProfili(dp, 1);
                                        }
                                    }
                                    // A rejected stake gives its number back. An accepted stake at
                                    // the element's starting progressive, after the first, is
                                    // treated as the continuation of the previous element's end.
                                    if (addPic(dp) == false)
                                        n--;
                                    else if (n > 1 && System.Math.Round(prog, 2) == System.Math.Round(dp.Progressiva, 2)) // se prog è uguale a quella del precedente perchè sto cambiando profilo allora non la incremento e aggiungo una a
                                    {
                                        // Example: with StartNum 1 and n 5 the stake is named "4a"
                                        // and n falls back to 4, so the next stake is "5".
                                        dp.Nome = (StartNum - 1 + n - 1).ToString() + "a";
                                        n--;
                                    }
                                    // The vertex stake becomes the reference even when addPic
                                    // rejects it.
                                    pic_prec = dp;

                                    #region intersezioni oggetti T
                                    // Crossing stakes are added after the vertex stake, for the
                                    // progressive range chosen at the top of the loop.
                                    if (dataPic.ints != null && dataPic.ints.Count > 0)
                                    {
                                        foreach (KeyValuePair<string, double[]> kvp in dataPic.ints)
                                        {
                                            // Each key is resolved back to its object. The cast
                                            // throws InvalidCastException if that object is not a
                                            // csiProduct.
                                            csiProduct objT = (csiProduct)csiObjectLink.getCsiObject(component, kvp.Key);
                                            // cerco le intersezioni se siamo su un tratto della polilinea
                                            foreach (double prgT in kvp.Value)
                                            {
                                                // The range is half-open, so a crossing exactly at
                                                // progFin is not emitted for this range.
                                                if (prgT >= progIni && prgT < progFin)
                                                {
                                                    dataPic datoPic = new dataPic();
                                                    datoPic.nota = pic_prec.nota;
                                                    datoPic.Nome = "";
                                                    // The crossing progressive is stored without adding
                                                    // prog, and its partial distance is measured from
                                                    // progIni.
                                                    datoPic.Progressiva = prgT;
                                                    datoPic.SvProgressiva = prgT;
                                                    datoPic.Parziale = prgT - progIni;
                                                    datoPic.SvParziale = prgT - progIni;
                                                    datoPic.ptXY = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)spc, prgT, false);
                                                    datoPic.Qt = Math.Round(territorio.getZ(datoPic.ptXY.x, datoPic.ptXY.y, uSdM.m), 2);
                                                    // Profiles with Tipo above 0 copy the previous
                                                    // stake's elevations. Otherwise only Qfp is set, to
                                                    // the T object's Z at the crossing point, and the
                                                    // other elevations are 0.
                                                    if (Tipo > 0)
                                                    {
                                                        datoPic.Qcp = pic_prec.Qcp;
                                                        datoPic.Qfp = pic_prec.Qfp;
                                                        datoPic.Qsc = pic_prec.Qsc;
                                                        datoPic.Qap = pic_prec.Qap;
                                                        datoPic.Qfs = pic_prec.Qfs;
                                                        datoPic.Qsc = pic_prec.Qsc;
                                                    }
                                                    else
                                                    {
                                                        datoPic.Qcp = 0;
                                                        datoPic.Qfp = objT.getZ(datoPic.ptXY.x, datoPic.ptXY.y);
                                                        datoPic.Qsc = 0;
                                                        datoPic.Qap = 0;
                                                        datoPic.Qfs = 0;
                                                        datoPic.Qsc = 0;
                                                    }
                                                    // qints records the T object's Z at the crossing,
                                                    // keyed by its link.
                                                    datoPic.qints = new Dictionary<string, double>();
                                                    datoPic.qints.Add(kvp.Key, objT.getZ(datoPic.ptXY.x, datoPic.ptXY.y));
                                                    if (addPic(datoPic))
                                                        pic_prec = datoPic;
                                                }
                                            }
                                        }
                                        //rimuovo i valori calcolati x i quali non ci sono sezioni
                                        foreach (string key in new List<string>(dataPic.ints.Keys))
                                        {
                                            // Iterating over a copied list of keys keeps the loop
                                            // valid if removeInts changes dataPic.ints.
                                            dataPic.removeInts(key, progFin);
                                        }
                                    }
                                    #endregion
                                    if (emt != null)
                                    {
                                        // getSalto gives the drop height at vertex i. A value of 0
                                        // or less adds nothing.
                                        newProg2 = emt.getSalto(i);
                                    }
                                    // Example: a vertex with Qcp 97.8 and a drop of 0.5 gets an
                                    // unnamed twin stake with Qcp 97.3 at the same progressive.
                                    if (newProg2 > 0)
                                    {
                                        dataPic datoPic2 = new dataPic();
                                        datoPic2.nota = dp.nota + " salto=" + newProg2.ToString() + "m";
                                        datoPic2.Nome = "";
                                        datoPic2.Progressiva = dp.Progressiva;
                                        datoPic2.Parziale = 0;
                                        datoPic2.SvProgressiva = dp.SvProgressiva;
                                        datoPic2.SvParziale = 0;
                                        datoPic2.Qt = dp.Qt;
                                        datoPic2.Qcp = dp.Qcp - newProg2;
                                        datoPic2.Qfp = dp.Qfp - newProg2;
                                        datoPic2.Qsc = dp.Qsc - newProg2;
                                        datoPic2.Qap = dp.Qap - newProg2;
                                        datoPic2.Qfs = dp.Qfs - newProg2;
                                        datoPic2.Qsc = dp.Qsc - newProg2;

                                        // Here the lowered stake becomes the reference only when
                                        // it is accepted.
                                        if (addPic(datoPic2))
                                            pic_prec = datoPic2;
                                    }
                                }
                            }
                            else
                            {
                                // The reverse walk runs from the last vertex to the first,
                                // measuring progressives from the last vertex.
                                for (int i = pts.Length; i >= 1; i--)
                                {
                                    double newProg2 = 0;
                                    if (i < pts.Length)
                                    {
                                        // y is the length of the segment just walked. At the last
                                        // vertex it is still 0, so the first stake has x 0.
                                        y = geometry.getDist(pts[i - 1], pts[i], !bLunghezze3D);
                                    }
                                    // x is cumulative, so Parziale holds the distance from the
                                    // element's last vertex and not the length of one segment.
                                    x += y;
                                    n++;
                                    dataPic dp = new dataPic();
                                    dp.Nome = (StartNum - 1 + n).ToString();
                                    dp.profilo = Nome;
                                    dp.tipo_profilo = Tipo;
                                    dp.ptXY = new point3D(pts[i - 1]);
                                    // This branch dereferences emt and f2d directly, so it
                                    // requires a transport element with a 2D shape.
                                    dp.link = new csiObjectLink(emt.getLink());
                                    dp.Codice = nome + "." + i.ToString();
                                    if (i == 1 && tipoPozzetti > 0)
                                        elems = component.getObjectsFS(tipoPozzetti, "Link LIKE '%" + escapeFilterValue(lnk) + ".I%'");
                                    else if (i == pts.Length && tipoPozzetti > 0)
                                        elems = component.getObjectsFS(tipoPozzetti, "Link LIKE '%" + escapeFilterValue(lnk) + ".E%'");
                                    else
                                        elems = null;

                                    // As in the forward walk, only the first end object found
                                    // renames the stake, but Pozzetto is not set here.
                                    if (object.Equals(elems, null) == false)
                                    {
                                        if (elems.Length > 0)
                                            dp.Codice = elems[0].getName();
                                    }
                                    // Example: with prog 200 and segments of 30 and 20, the stakes
                                    // get 200, 230 and 250.
                                    dp.Progressiva = prog + x;
                                    dp.Parziale = x;
                                    double xPic = dx + pts[i - 1].x;
                                    double yPic = dy + pts[i - 1].y;
                                    if (emt != null)
                                    {
                                        dp.nota = emt.getNota(xPic, yPic);
                                    }
                                    // Unlike the forward walk, Qt is taken from the terrain
                                    // without a null check.
                                    dp.Qt = Math.Round(territorio.getZ(xPic, yPic, uSdM.m), 2);
                                    // These formulas mirror calcQuotePic but use the full height
                                    // of the shape, and they ignore drops before the vertex.
                                    if (obj.csiType() == 127)
                                    {
                                        dp.Qsc = dp.Qt - pts[i - 1].z;
                                        dp.Qfp = dp.Qsc - f2d.getSpessore(uSdM_L.m);
                                        dp.Qcp = dp.Qsc + f2d.getAltezza(uSdM_L.m);
                                        dp.Qap = dp.Qcp - f2d.getAltezza(uSdM_L.m) / 2;
                                        dp.Qfs = dp.Qfp - spPosa;
                                    }
                                    else
                                    {
                                        // Example: Qt 100, z 2, thickness 0.1 and height 1 give
                                        // Qcp 98, Qsc 96.9, Qfp 96.8 and Qap 97.5.
                                        dp.Qcp = dp.Qt - pts[i - 1].z;
                                        dp.Qsc = dp.Qcp - f2d.getSpessore(uSdM_L.m) - f2d.getAltezza(uSdM_L.m);
                                        dp.Qfp = dp.Qsc - f2d.getSpessore(uSdM_L.m);
                                        dp.Qap = dp.Qcp - f2d.getAltezza(uSdM_L.m) / 2;
                                        dp.Qfs = dp.Qfp - spPosa;
                                    }

                                    // Here the piezometric lookup uses the stake's full
                                    // progressive, including prog.
                                    if (emt.csiType() == 124)
                                    {
                                        string piez = emt.getProgInfo(dp.Progressiva, "piezo");
                                        if (!piez.Equals("") && !piez.Contains(";"))
                                        {
                                            dp.Qpz = ExtConvert.ToDouble(piez);
                                            dp.Qpz2 = dp.Qpz;
                                        }
                                        else if (!piez.Equals(""))
                                        {
                                            string[] parts = piez.Split(new char[] { ';' });
                                            if (parts != null && parts.Length == 2)
                                            {
                                                dp.Qpz = ExtConvert.ToDouble(parts[0]);
                                                dp.Qpz2 = ExtConvert.ToDouble(parts[1]);
                                            }
                                        }
                                    }

                                    // A rejected stake gives its number back.
                                    if (addPic(dp) == false)
                                        n--;
                                    // The comparison uses the static dataPic.pic_prec, not a local
                                    // previous stake. A stake at the same progressive is renamed
                                    // with an "a" suffix, and its number is given back.
                                    if (dataPic.pic_prec != null && dp.EqualProg(dataPic.pic_prec))
                                    {
                                        dp.Nome = (StartNum - 1 + n - 1).ToString() + "a";
                                        n--;
                                    }

                                    if (emt != null)
                                    {
                                        newProg2 = emt.getSalto(i);
                                    }
                                    // The drop stake is built the same way as in the forward walk,
                                    // but the Sv fields stay at their defaults.
                                    if (newProg2 > 0)
                                    {
                                        dataPic datoPic2 = new dataPic();
                                        datoPic2.nota = dp.nota + " salto=" + newProg2.ToString() + "m";
                                        datoPic2.Nome = "";
                                        datoPic2.Progressiva = dp.Progressiva;
                                        datoPic2.Parziale = 0;
                                        datoPic2.Qt = dp.Qt;
                                        datoPic2.Qcp = dp.Qcp - newProg2;
                                        datoPic2.Qsc = dp.Qsc - newProg2;
                                        datoPic2.Qfp = dp.Qfp - newProg2;
                                        datoPic2.Qap = dp.Qap - newProg2;
                                        datoPic2.Qfs = dp.Qfs - newProg2;
                                        datoPic2.Qsc = dp.Qsc - newProg2;

                                        // The drop stake is submitted without becoming a reference
                                        // for later stakes.
                                        addPic(datoPic2);
                                    }
                                }
                            }
                            // Advancing prog by the full length keeps the next element's
                            // progressives continuous with this one.
                            prog += spc.getLunghezza(false);

                            // The stakes counted so far across all elements are compared with the
                            // component limit. The exception stops the whole computation, and the
                            // stakes already added stay in datiPicchetti.
                            if (maxPics != -1 && n >= maxPics)
                            {
                                throw new Exception("Impossibile completare il profilo. Raggiunto il numero massimo di picchetti");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Metodo da usare con emt
        /// </summary>
        public void calcDatiPicchettiByVerticiNew()
        {
            // The running progressives and the list reset work as in calcDatiPicchettiByVertici,
            // but each vertex is handed to addNextPicchettoByElemEMT.
            double prog = StartProg;
            double svProg = StartProg;
            int n = 0;
            point3D ptPrec = null;
            point3D[] pts = null;
            double progIni = 0;
            double progFin = 0;

            // The terrain is fetched lazily and cached in the field, as in the method above.
            if (territorio == null)
            {
                territorio = (csiTerritorio)component.getTerritorio();
            }

            int maxPics = component.getNumMaxObjects(467);

            if (datiPicchetti == null)
                datiPicchetti = new List<dataPic>();
            else
                datiPicchetti.Clear();

            // A profile with no elements returns early, showing the message unless Tipo is 9.
            if (Elementi == null)
            {
                if (Tipo != 9)
                    csiActionCommand.ShowMessage(component, this, "Il profilo è errato");
                return;
            }
            foreach (csiObjectInSelection ois in Elementi)
            {
                int tipoPozzetti = 0;
                double spPosa = 0;
                double H = 0;
                double spess = 0;
                double rifer = 0;
                csiEMTrasporto emt = null;
                csiForma2D f2d = null;
                if (ois != null)
                {
                    csiObject obj = ois.getCsiObject(component);
                    ICsiPolyline spc = (ICsiPolyline)obj;
                    if (spc != null)
                    {
                        string nome = obj.getVarS("Nome");
                        // The same type test as above sets the drop-object type, the thickness,
                        // the net height of circular and oval shapes, and the bedding thickness.
                        if (obj.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
                        {
                            emt = (csiEMTrasporto)spc;
                            if (emt.csiType() == 124)
                            {
                                tipoPozzetti = 143;
                            }
                            else if (emt.csiType() == 115)
                            {
                                tipoPozzetti = 116;
                            }
                            f2d = emt.getTipologia().Forma2D;
                            // An element without a 2D shape is skipped and does not advance prog.
                            if (f2d == null)
                                continue;
                            H = 0;
                            spess = f2d.getSpessore(uSdM_L.m);
                            if (f2d.Tipo.StartsWith("Circolare") || f2d.Tipo.StartsWith("Ovoidale"))
                                H = f2d.getAltezzaNetta(uSdM_L.m);
                            if (emt.getTipologiaScavo() != null)
                                spPosa = emt.getTipologiaScavo().getParameter("sp_posa") / 100;
                            rifer = 0;
                            string lnk = emt.getLink();
                            int[] tipiElemInt = emt.getTipoElementiInterni().ToArray();
                            if (tipiElemInt != null && tipiElemInt.Length > 0)
                                emt.elemInterni = emt.getElementiInterni(tipiElemInt);
                        }
                        else if (obj.csiType() == 1106)
                        {
                            H = 1;
                            spess = 0.2;
                            rifer = 0;
                            obj.getLink();
                        }
                        else if (obj.csiType() == 1002)
                        {
                            H = 1;
                            spess = 0.2;
                            rifer = 0;
                            obj.getLink();
                        }
                        // The vertices are loaded once per element and passed whole to each
                        // per-vertex call.
                        pts = spc.loadCoords(tipoCoords.Vert);
                        if (pts != null && pts.Length > 0)
                        {
                            ptPrec = pts[0];
                            // When stakes already exist and this element's first vertex lies more
                            // than 1 from the static last stake, the element is walked backwards.
                            // Its start does not meet the previous end, so the vertex order is
                            // reversed.
                            if (datiPicchetti.Count > 0 && geometry.getDist(ptPrec, dataPic.pic_prec.ptXY, true) > 1)
                                rifer = 180;

                            double lung = spc.getLunghezza(false);

                            // compilazione intersezioni con oggetti T
                            dataPic.ints = null;                            
                            // The crossings with T objects are rebuilt into the static
                            // dataPic.ints before the vertices are processed, so the per-vertex
                            // calls see this element's crossings.
                            if (ElementiT != null)
                            {
                                dataPic.ints = new Dictionary<string, double[]>();
                                foreach (csiObjectInSelection oisT in ElementiT)
                                {
                                    csiObject objT = oisT.getCsiObject(component);
                                    if (objT != null)
                                    {
                                        point3D[] ptsT = objT.loadCoords(tipoCoords.Vert);
                                        double[] prgs = geometry.intersezioniPolilineaConPoligono(pts, ptsT);
                                        if (prgs != null && prgs.Length > 0)
                                            dataPic.ints.Add(objT.getLink(), prgs);
                                    }
                                }
                            }
                            // progFin is reset so that no range is carried over from the previous
                            // element.
                            progFin = 0;
                            if (rifer == 0)
                            {
                                // The forward walk passes the segment that arrives at vertex i. At
                                // i = 1 the range runs from the progressive of index 0 to that of
                                // vertex 1.
                                for (int i = 1; i <= pts.Length; i++)
                                {
                                    progIni = csiRappresentazioneMultiLinea.getProg(emt, i - 1, false);
                                    progFin = csiRappresentazioneMultiLinea.getProg(emt, i, false);
                                    // isFirst and isEnd flag the element's first and last vertex,
                                    // and spess, H and spPosa pass on the section values read
                                    // above.
                                    addNextPicchettoByElemEMT(emt, prog, pts, i == 1, i == pts.Length, progIni, progFin, i, spess, H, spPosa);
                                }
                            }
                            else
                            {
                                // The backward walk swaps the range ends, so progIni is the
                                // progressive of vertex i and progFin that of vertex i - 1.
                                for (int i = pts.Length; i >= 1; i--)
                                {
                                    progIni = csiRappresentazioneMultiLinea.getProg(emt, i, false);
                                    progFin = csiRappresentazioneMultiLinea.getProg(emt, i-1, false);
                                    // The flags follow the walking order, so isFirst is the last
                                    // vertex and isEnd is vertex 1.
                                    addNextPicchettoByElemEMT(emt, prog, pts, i == pts.Length, i == 1, progIni, progFin, i, spess, H, spPosa);
                                }
                            }
                            // prog grows by the full element length whichever direction was used.
                            prog += spc.getLunghezza(false);

                            if (maxPics != -1 && n >= maxPics)
                            {
                                throw new Exception("Impossibile completare il profilo. Raggiunto il numero massimo di picchetti");
                            }
                        }
                    }
                }
            }
        }

        public void addNextPicchettoByElem(csiObject elem, double prog, point3D[] coords, 
            bool isFirst, bool isEnd, double from, double to, int i, double spessore, double HSez, double sp_posa)
        {
        }
    }
}
