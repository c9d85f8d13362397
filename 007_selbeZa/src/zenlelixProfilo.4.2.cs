/*
 * Builds the stakes of a longitudinal profile from the elements listed in Elementi, and rebuilds
 * its in-memory stake list (datiPicchetti) from stored or alignment data. generaPicchetti resets
 * the shared counter c and running progressive prog, deletes this profile's stored stakes, and
 * then handles each element. Each element goes to generaPicchettiBySezioni or, when it has no
 * sections or the mode asks for it, to generaPicchettiByVertici. These store stake objects,
 * chaining partial distances and levels through pic_prec, while addNextPicchettoByElemEMT builds
 * in-memory dataPic records through addPic and chains them through picPrec. generaTratti then
 * reads the stored stakes back and creates a segment between each pair of consecutive stakes, so
 * it depends on the stakes already being stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline
    {
        /// <summary>
        /// Adds the stake for vertex i of elemEMT and, unless isFirst, first adds stakes for the
        /// inner elements lying between from and to. After it, it adds stakes for intersections and
        /// for a drop at the vertex. prog is the profile progressive at the start of elemEMT, and i
        /// is 1-based, since coords is read at i - 1. Every stake accepted by addPic becomes
        /// picPrec, so the partial distance and pipe level of the next stake are measured from it.
        /// </summary>
        public void addNextPicchettoByElemEMT(zenlelixEMTrasporto elemEMT, double prog, point3D[] coords,
                                              bool isFirst, bool isEnd, 
                                              double from, double to, int i,
                                              double spessore, double HSez, double sp_posa)
        {
            zenlelixObject[] q;
            int tipo_pozzetti = 0;
 
            // These offsets are added to every coordinate before terrain sampling. Both are zero
            // here, so points are used as stored.
            double dX = 0.0, dY = 0.0;

            double salto = 0.0;
            // The Sv progressives are measured from StartProg, while the plain progressives are
            // measured from the prog argument.
            double startProg = StartProg;
            if (!isFirst)
            {
                // The inner elements are those between the previous vertex and this one. The first
                // vertex has no previous span, so it skips this step.
                zenlelixObject[] obj = elemEMT.getElementiInterni(from, to);
                if ((obj != null) && (obj.Length != 0))
                {
                    // Each inner element takes the next stake number. c is increased before the
                    // null check, so an element that is not a zenlelixProduct still uses up a
                    // number.
                    for (int j = 1; j <= obj.Length; j++)
                    {
                        c++;
                        zenlelixProduct elem = obj[j - 1] as zenlelixProduct;
                        if (object.ReferenceEquals(elem, null))
                            continue;
                        zenlelixProfilo.dataPic PicP = new zenlelixProfilo.dataPic();
                        // Example: StartNum 1 and c 3 give the name "3".
                        PicP.Nome = Convert.ToString(StartNum - 1 + c);
                        PicP.Pozzetto = elem.Nome;
                        PicP.profilo = Nome;
                        PicP.ptXY = new point3D(elem.X, elem.Y);
                        if (elemEMT != null)
                        {
                            PicP.link = new zenlelixObjectLink(elemEMT.getLink());
                        }
                        PicP.Codice = Nome + ".p" + elem.Nome;
                        // Example: prog 100, element progressive 12.345 and picPrec.Progressiva
                        // 105 give Progressiva 112.345 and Parziale 7.35, because Parziale uses
                        // the element progressive rounded to two decimals.
                        PicP.Progressiva = prog + elem.getProg();
                        PicP.Parziale = prog + Math.Round(elem.getProg(), 2) - picPrec.Progressiva;
                        PicP.SvProgressiva = startProg + elem.getProg();
                        PicP.SvParziale = startProg + Math.Round(elem.getProg(), 2) - picPrec.SvProgressiva;

                        PicP.Qt = Math.Round(territorio.getZ(dX + elem.X, dY + elem.Y, uSdM.m), 2);
                        // The slope is a percentage applied over the partial distance. For
                        // example, pendenza 0.5 over 20 m gives dz 0.1, so Qcp is 0.1 below the
                        // previous stake's Qcp.
                        double dz = (elemEMT.pendenza / 100.0) * PicP.Parziale;
                        PicP.Qcp = picPrec.Qcp - dz;
                        // The levels are stacked from Qcp. Example: Qcp 50, spessore 0.1, HSez 0.8
                        // and sp_posa 0.15 give Qsc 49.1, Qfp 49.0, Qap 49.6 and Qfs 48.85.
                        PicP.Qsc = PicP.Qcp - spessore - HSez;
                        PicP.Qfp = PicP.Qsc - spessore;
                        PicP.Qap = PicP.Qcp - HSez / 2;
                        PicP.Qfs = PicP.Qfp - sp_posa;
                        // picPrec only advances when addPic accepts the stake, so a rejected stake
                        // never becomes the reference for the next partial distance or slope.
                        if (addPic(PicP))
                            picPrec = PicP;
                        // At an element of type zenlelixLib.pozz with a positive "salto", a second
                        // stake is added at the same progressive with zero partials and every
                        // level lowered by the drop. Its Nome is empty, so it takes no stake
                        // number.
                        if (elem.zenlelixType() == zenlelixLib.pozz && elem.getVarD("salto") > 0)
                        {
                            double dSalto = elem.getVarD("salto");
                            zenlelixProfilo.dataPic PicP2 = new zenlelixProfilo.dataPic();
                            PicP2.nota = PicP.nota + " salto=" + dSalto.ToString() + "m";
                            PicP2.Nome = "";
                            PicP2.Progressiva = PicP.Progressiva;
                            PicP2.Parziale = 0.0;
                            PicP2.SvProgressiva = PicP.SvProgressiva;
                            PicP2.SvParziale = 0.0;
                            PicP2.Qt = PicP.Qt;
                            PicP2.Qcp = PicP.Qcp - dSalto;
                            PicP2.Qfp = PicP.Qfp - dSalto;                                
                            PicP2.Qsc = PicP.Qsc - dSalto;
                            PicP2.Qap = PicP.Qap - dSalto;
                            PicP2.Qfs = PicP.Qfs - dSalto;
                            PicP2.Qsc = PicP.Qsc - dSalto;
                            if (addPic(PicP2)) picPrec = PicP2;
                        }

                    }
                }
            }
            salto = 0.0;
            // The vertex stake takes the next number after any inner stakes added above.
            c++;
            ///Creazione Picchetto
            zenlelixProfilo.dataPic Pic = new zenlelixProfilo.dataPic();
            Pic.Nome = Convert.ToString(StartNum - 1 + c);
            Pic.profilo = Nome;
            Pic.tipo_profilo = Tipo;
            Pic.ptXY = new point3D(coords[i - 1]);            
            if (elemEMT != null)
            {
                Pic.link = new zenlelixObjectLink(elemEMT.getLink());
            }
            // The default code is the profile name plus the vertex index. It is replaced by the
            // name of the first manhole found by the link lookup below.
            Pic.Codice = Nome + "." + i.ToString();

            //Verifica se ci sono pozzetti esterni in tabella pozzetti

            string linkAsse = elemEMT.getLink();
            // At the first or last vertex, manholes are searched by a Link containing the axis
            // link followed by ".I" or ".E". Single quotes are doubled so the link can sit inside
            // the filter string.
            if (isFirst && tipo_pozzetti > 0)
                q = component.getObjectsFS(tipo_pozzetti, "Link LIKE '%" + linkAsse.Replace("'", "''") + ".I%'", "");
            else if (isEnd && tipo_pozzetti > 0)
                q = component.getObjectsFS(tipo_pozzetti, "Link LIKE '%" + linkAsse.Replace("'", "''") + ".E%'", "");
            else
                q = null;
            if (!Object.Equals(q, null) && q.Length > 0)
            {
                Pic.Codice = q[0].getName();
                Pic.Pozzetto = q[0].getName();
            }

            //ricerca nella lista degli elementi interni
            if (i > 0 && i < coords.Length)
                if (elemEMT.elemInterni != null && elemEMT.elemInterni.Length > 0)
                    foreach (zenlelixObject oo in elemEMT.elemInterni)
                        if (oo.zenlelixType() == tipo_pozzetti)
                        {
                            // Only vertices before the last one are matched here. A LinkPos of "v"
                            // plus the index names the stake directly. A LinkPos of "p" plus a
                            // number names it when the vertex progressive lies within 0.1 of that
                            // number.
                            if ((oo as zenlelixPozzetto).LinkPos.Equals("v" + i.ToString()))
                                Pic.Pozzetto = oo.getName();
                            else if ((oo as zenlelixPozzetto).LinkPos.StartsWith("p"))
                            {
                                double xpos = 0.0;
                                try
                                {
                                    // Substring(1) drops the leading "p". Example: "p25.3" against
                                    // a vertex progressive of 25.35 differs by 0.05, which is
                                    // under 0.1, so it matches. A value that cannot be parsed is
                                    // swallowed and Pozzetto stays unchanged.
                                    xpos = Convert.ToDouble((oo as zenlelixPozzetto).LinkPos.Substring(1));
                                    if (Math.Abs(elemEMT.getProg(i,false) - xpos) < 0.1) Pic.Pozzetto = oo.getName();
                                }
                                catch { }
                            }
                        }

            // Progressiva is the element-local progressive of vertex i plus prog. SvProgressiva is
            // the same vertex measured from startProg through the getProg overload with true.
            Pic.Progressiva = prog + zenlelixRappresentazioneMultiLinea.getProg(elemEMT, i);
            Pic.SvProgressiva = startProg + zenlelixRappresentazioneMultiLinea.getProg(elemEMT, i, true);
            // The first vertex keeps the default partials, because no earlier stake exists in this
            // span.
            if (!isFirst)
            {
                Pic.Parziale = Pic.Progressiva - picPrec.Progressiva;
                Pic.SvParziale = Pic.SvProgressiva - picPrec.SvProgressiva;
            }
            double pX = dX + coords[i - 1].x;
            double pY = dY + coords[i - 1].y;
            if (elemEMT != null)
            {
                Pic.nota = elemEMT.getNota(pX, pY);
            }
            if (territorio != null)
                Pic.Qt = Math.Round(territorio.getZ(pX, pY, uSdM.m), 2);

            //conteggio salti
            double _nsalti = 0;
            // The value returned by getNumSalti(i) is handed to calcQuotePic together with the
            // vertex z.
            _nsalti = elemEMT.getNumSalti(i);

            // Only element type codes 115 and 127 fill the hydraulic fields. Ht adds the velocity
            // head V²/(2·9.81) to h. For example, h 0.5 and V 2 give Ht ≈ 0.5 + 4/19.62 ≈ 0.704.
            if (elemEMT.zenlelixType() == 115 || elemEMT.zenlelixType() == 127)
            {
                Pic.h = elemEMT.getParamByProg(Pic.Progressiva, "h");
                Pic.hu = elemEMT.getVarD("h") / 100;
                Pic.hc = elemEMT.getVarD("hc");
                Pic.Ht = Pic.h + Math.Pow(elemEMT.getVarD("V"), 2) / (2 * 9.81);
            }
            
            // Pic is passed by ref, together with the vertex z and the drop value, so calcQuotePic
            // works on this stake before it is added.
            calcQuotePic(ref Pic, elemEMT, coords[i - 1].z, _nsalti);

            ///piezometriche
            if (elemEMT.zenlelixType() == 124)
            {
                // The piezometric info is looked up by the element-local progressive. One value
                // fills both Qpz and Qpz2, and "a;b" fills them separately, for example
                // "12.5;12.1". Any other number of parts leaves both unset.
                string ss = elemEMT.getProgInfo(Pic.Progressiva - prog, "piezo");
                if (!ss.Equals("") && !ss.Contains(";"))
                {
                    Pic.Qpz = ExtConvert.ToDouble(ss);
                    Pic.Qpz2 = Pic.Qpz;
                }
                else
                    if (!ss.Equals(""))
                    {
                        string[] s2 = ss.Split(';');
                        if ((s2 != null) && (s2.Length == 2))
                        {
                            Pic.Qpz = ExtConvert.ToDouble(s2[0]);
                            Pic.Qpz2 = ExtConvert.ToDouble(s2[1]);
                        }

                    }

            }
            // Confluences are only set for the first or last vertex of the element, and only when
            // bConfluenze is on.
            if (bConfluenze)
                if (isFirst | isEnd)
                    setConfluenzeProfili(Pic, 1.0);

            // A rejected stake gives its number back. An accepted stake that falls at the
            // element's start progressive (rounded to 2 decimals) takes the previous number plus
            // "a". Example: StartNum 1 and c 5 give "4a", and c drops to 4 so the next stake
            // reuses 5.
            if (addPic(Pic) == false) c--;
            else if ((c > 1) && (Math.Round(prog, 2) == Math.Round(Pic.Progressiva, 2)))
            {
                Pic.Nome = Convert.ToString(StartNum - 1 + c - 1) + "a";
                c--;
            }
            // Unlike the inner stakes, picPrec is set to this vertex stake whether or not addPic
            // accepted it.
            picPrec = Pic;

            // dataPic.ints maps the link of an intersecting object to its progressives. Each
            // progressive in [from, to) becomes a stake on the axis with no number, its partial
            // measured from from. The intersected object's elevation at that point is stored in
            // qints.
            if (dataPic.ints != null && dataPic.ints.Count > 0)
            {
                foreach (var intersezione in dataPic.ints)
                {
                    zenlelixProduct pvtipologie = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, intersezione.Key);
                    foreach (double intProg in intersezione.Value)
                    {
                        if (intProg >= from && intProg < to)
                        {
                            zenlelixProfilo.dataPic PIntse = new zenlelixProfilo.dataPic();
                            PIntse.nota = picPrec.nota;
                            PIntse.Nome = "";
                            PIntse.Progressiva = intProg;
                            PIntse.SvProgressiva = intProg;
                            PIntse.Parziale = intProg - from;
                            PIntse.SvParziale = intProg - from;
                            //punto sull'asse
                            PIntse.ptXY = zenlelixRappresentazioneMultiLinea.getPointByProg(elemEMT, intProg, false);

                            PIntse.Qt = Math.Round(territorio.getZ(PIntse.ptXY.x, PIntse.ptXY.y, uSdM.m), 2);          

                            // When Tipo is positive, the intersection stake copies the levels of
                            // picPrec. Otherwise only Qfp is set, from the intersected object's
                            // surface, and the other levels are zero.
                            if (this.Tipo > 0)
                            {
                                PIntse.Qcp = picPrec.Qcp;
                                PIntse.Qfp = picPrec.Qfp;
                                PIntse.Qsc = picPrec.Qsc;
                                PIntse.Qap = picPrec.Qap;
                                PIntse.Qfs = picPrec.Qfs;
                                PIntse.Qsc = picPrec.Qsc;
                            }
                            else 
                            {
                                PIntse.Qcp = 0;
                                PIntse.Qfp = pvtipologie.getZ(PIntse.ptXY.x, PIntse.ptXY.y);
                                PIntse.Qsc = 0;
                                PIntse.Qap = 0;
                                PIntse.Qfs = 0;
                                PIntse.Qsc = 0;
                            }
                            PIntse.qints = new Dictionary<string, double>();
                            PIntse.qints.Add(intersezione.Key, pvtipologie.getZ(PIntse.ptXY.x, PIntse.ptXY.y));
                            if (addPic(PIntse)) picPrec = PIntse;
                        }
                    }
                }

                // The keys are copied into a list first, so removeInts can change dataPic.ints
                // without breaking the enumeration. Each key is passed with to.
                List<string> keys = new List<string>(dataPic.ints.Keys);
                foreach (string key in keys)
                    dataPic.removeInts(key,to);
            }
            if (elemEMT != null)
            {
                // A positive drop at vertex i adds a stake at the same progressive with zero
                // partials and every level lowered by the drop, as for inner manholes.
                salto = elemEMT.getSalto(i);
            }
            if (salto > 0)
            {
                zenlelixProfilo.dataPic PicS = new zenlelixProfilo.dataPic();
                PicS.nota = Pic.nota + " salto=" + salto.ToString() + "m";
                PicS.Nome = "";
                PicS.Progressiva = Pic.Progressiva;
                PicS.Parziale = 0.0;
                PicS.SvProgressiva = Pic.SvProgressiva;
                PicS.SvParziale = 0.0;
                PicS.Qt = Pic.Qt;
                PicS.Qcp = Pic.Qcp - salto;
                PicS.Qfp = Pic.Qfp - salto;                
                PicS.Qsc = Pic.Qsc - salto;
                PicS.Qap = Pic.Qap - salto;
                PicS.Qfs = Pic.Qfs - salto;
                PicS.Qsc = Pic.Qsc - salto;
                if (addPic(PicS)) picPrec = PicS;
            }
        }

        /// <summary>
        /// Stores one profile stake per alignment section linked to elem through LinkET, in order
        /// of Progressiva. The stake's X and Y come from the section's axis point, Qt from the
        /// terrain and Qfp from the axis point's z. Example: sections at local progressives 0, 25
        /// and 60 give partials 0, 25 and 35, and the method returns 60, which generaPicchetti adds
        /// to its running progressive. When there are no sections, it falls back to
        /// generaPicchettiByVertici.
        /// </summary>
        public double generaPicchettiBySezioni(zenlelixProduct elem, int nMax, double prog)
        {
            zenlelixObject[] s = component.getObjectsFS(zenlelixLib.sztr, "LinkET='" + elem.getLink().Replace("'", "''") + "'", "Progressiva");
            if (Object.ReferenceEquals(s, null) || s.Length == 0)
                return generaPicchettiByVertici(elem, nMax, prog);
            double tprog = 0.0;
            for (int i = 1; i <= s.Length; i++)
            {
                zenlelixSezioneTracciato sez = s[i - 1] as zenlelixSezioneTracciato;
                zenlelixPicchettoProfilo pic = zenlelixPicchettoProfilo.add(component, sez.Nome, sez.getLink(),
                                                                        "", sez.Nome, this.Nome,
                                                                        prog + sez.LocalProg,sez.LocalProg - tprog);
                point3D p = sez.getPuntoAsse();
                pic.setVar("X", p.x);
                pic.setVar("Y", p.y);
                pic.Qt = Math.Round(territorio.getZ(p.x, p.y, uSdM.m), 2);
                pic.Qfp = p.z;
                tprog = sez.LocalProg;
            }
            return tprog;
        }

        /// <summary>
        /// Stores a profile stake for every vertex of elem, plus stakes for inner elements between
        /// vertices and for drops. Levels come from the vertex z, taken below the terrain, and from
        /// the pipe section. Stakes are saved with component.addNewObject and chained through
        /// pic_prec. The method returns the element's full length, so generaPicchetti can advance
        /// prog by it.
        /// </summary>
        public double generaPicchettiByVertici(zenlelixProduct elem, int nMax, double prog)
        {
            double tgp = 0.0;
            double salto = 0, q12 = 0;
            double dX = 0.0, dY = 0.0;
            zenlelixDataRow tip = null;
            double spessore = 0.0;
            double sp_posa=0.0;
            zenlelixTipologia typTubo = elem.getTipologia();
            zenlelixTipo st = null;
            // The excavation section type is looked up by the name stored in the element's
            // TipologiaScavo. It supplies sp_posa.
            st = component.getTipo("Sezioni scavo", elem.getVarS("TipologiaScavo"));
            int[] tipi = null;
            // For elements other than zenlelixLib.ctrg, the inner elements of the types the
            // element declares are loaded into elemInterni. The manhole matching below reads them
            // from there.
            if (elem.zenlelixType() != zenlelixLib.ctrg)
            {
              tipi = ((zenlelixEMTrasporto)elem).getTipoElementiInterni().ToArray();
              if (tipi != null && tipi.Length > 0)
              ((zenlelixEMTrasporto)elem).elemInterni = ((zenlelixEMTrasporto)elem).getElementiInterni(tipi);
            }
            if (st != null)
                sp_posa = st.getParameter("sp_posa") / 100.0;

            double dHSez = 0.0;
            bool bSezATerrazza = false;
            if (typTubo.Forma2D != null)
            {
                // For circular and ovoid shapes, the section height is the outer diameter minus
                // both walls. For example, 1.0 with a thickness of 0.08 gives 0.84. For any shape
                // not listed, dHSez and spessore stay 0.
                if (typTubo.Forma2D.Tipo.StartsWith("Circolare") || typTubo.Forma2D.Tipo.StartsWith("Ovoidale"))
                {
                    dHSez = typTubo.Forma2D.getDiametro(uSdM_L.m); //diametro esterno tubo
                    spessore = typTubo.Forma2D.getSpessore(uSdM_L.m);
                    dHSez = dHSez - 2 * spessore;
                }
                else
                    if (typTubo.Forma2D.Tipo.Equals("Rettangolare") || typTubo.Forma2D.Tipo.Equals("Scatolare"))
                {
                    dHSez = typTubo.Forma2D.getAltezza(uSdM_L.m);
                    spessore = typTubo.Forma2D.getSpessore(uSdM_L.m);
                }
                else
                    if (typTubo.Forma2D.Tipo.Equals("Trapezia"))
                {
                    dHSez = typTubo.Forma2D.getAltezza(uSdM_L.m);
                    spessore = typTubo.Forma2D.getSpessore(uSdM_L.m);
                }
                // For an open section, the wall thickness is left out of Qfp below.
                bSezATerrazza = typTubo.Forma2D.isAperta();
            }

            point3D[] coords=elem.loadCoords(0);
            // Without coordinates, no stake is made and prog is returned.
            if (Object.Equals(coords, null) || coords.Length == 0) return prog;
            point3D ptprec = coords[0];
            for (int i = 1; i <= coords.Length; i++)
            {
                double dl = 0;
                /////////////////////////////////// gestione pozzetti

                if (i > 1)
                {
                    // last and curr are the element-local progressives of vertices i-1 and i.
                    // bLunghezze3D chooses how these lengths are measured, and inner elements are
                    // searched between them.
                    double last = zenlelixRappresentazioneMultiLinea.getProg(elem, i - 1, bLunghezze3D);
                    double curr = zenlelixRappresentazioneMultiLinea.getProg(elem, i, bLunghezze3D);
                    zenlelixObject[] obj =null;
                    if (elem.zenlelixType() != zenlelixLib.ctrg) obj = ((zenlelixEMTrasporto)elem).getElementiInterni(last, curr);

                        if ((obj != null) && (obj.Length != 0))
                        {
                            for (int j = 1; j <= obj.Length; j++)
                            {
                                c++;
                                zenlelixProduct elempiu = obj[j - 1] as zenlelixProduct;
                                zenlelixPicchettoProfilo pic = new zenlelixPicchettoProfilo(component);
                                pic.createDataRow();
                                pic.setDefault();
                                pic.Link = elem.getLink();
                                pic.LinkPos = elempiu.LinkPos;
                                pic.Nome = Convert.ToString(StartNum - 1 + c);
                                pic.setVar("Pozzetto", elempiu.Nome);
                                pic.Tratto = elem.Nome;
                                pic.Profilo = Nome;
                                pic.setVar("Codice", elem.Nome + ".p" + elempiu.Nome);
                                pic.Progressiva = prog + elempiu.getProg();
                                // Parziale uses the rounded local progressive minus the
                                // progressive of the last stored stake, exactly as in
                                // addNextPicchettoByElemEMT.
                                pic.Parziale = prog + Math.Round(elempiu.getProg(), 2) - pic_prec.Progressiva;
                                pic.setVar("X", dX + elempiu.X);
                                pic.setVar("Y", dY + elempiu.Y);
                                pic.Qt = Math.Round(territorio.getZ(dX + elempiu.X, dY + elempiu.Y, uSdM.m), 2);
                                // This uses the same slope and level stacking as the in-memory
                                // version: dz is pendenza percent of Parziale, and each level is
                                // derived from Qcp.
                                double dz = ((zenlelixEMTrasporto)elem).pendenza * pic.Parziale / 100.0;
                                pic.Qcp = pic_prec.Qcp - dz;
                                double temp = pic.Qcp - spessore - dHSez;
                                pic.Qfp = temp - spessore;
                                pic.Qap = pic.Qcp - dHSez / 2;
                                pic.Qfs = pic.Qfp - sp_posa;
                                // pic_prec only advances when the stake is actually stored.
                                if (component.addNewObject(pic)) pic_prec = pic;

                                // The drop stake shares its Nome, link and position with the
                                // manhole stake, and every level is lowered by the manhole's
                                // "salto".
                                if (elempiu.zenlelixType() == zenlelixLib.pozz && elempiu.getVarD("salto") > 0)
                                {
                                    double dSalto = elempiu.getVarD("salto");
                                    zenlelixPicchettoProfilo picS = new zenlelixPicchettoProfilo(component);
                                    picS.createDataRow();
                                    picS.setDefault();
                                    picS.Link = pic.Link;
                                    picS.LinkPos = pic.LinkPos;
                                    picS.Nome = pic.Nome;
                                    picS.Tratto = pic.Tratto;
                                    picS.Profilo = pic.Profilo;
                                    picS.Progressiva = pic.Progressiva;
                                    picS.Parziale = 0.0;
                                    picS.setVar("X", pic.X);
                                    picS.setVar("Y", pic.Y);
                                    picS.Qt = pic.Qt;
                                    picS.Qcp = pic.Qcp - dSalto;
                                    picS.Qfp = pic.Qfp - dSalto;
                                    picS.Qap = pic.Qap - dSalto;
                                    picS.Qfs = pic.Qfs - dSalto;
                                    component.addNewObject(picS);
                                    pic_prec = picS;
                                }
                            }
                        }
                }
                
                dl = 0;
                // dl is the distance along the element from vertex 1 to vertex i, so Progressiva
                // becomes prog + dl.
                if (i > 1)
                    dl = zenlelixRappresentazioneMultiLinea.getProg(elem, i, bLunghezze3D) - zenlelixRappresentazioneMultiLinea.getProg(elem, 1, bLunghezze3D);
                if (elem.zenlelixType() != zenlelixLib.ctrg)
                {
                    // q12 is the drop at vertex i and produces the extra "s" stake below. The
                    // value from getNumSalti is subtracted directly from Qfp and Qap.
                    q12 = ((zenlelixEMTrasporto)elem).getSalto(i);
                    //conteggio salti
                    salto = ((zenlelixEMTrasporto)elem).getNumSalti(i);
                }

                c++;
                // An nMax of -1 means no limit. Once c reaches nMax, a message is shown and the
                // method stops with prog, leaving the stakes stored so far in place.
                if ((nMax != -1) & (c >= nMax))
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Impossibile completare il profilo. Numero max picchetti: " + Convert.ToString(nMax));
                    return prog;
                }
                zenlelixPicchettoProfilo pic1 = new zenlelixPicchettoProfilo(component);
                pic1.createDataRow();
                pic1.setDefault();
                pic1.Link = elem.getLink();
                pic1.LinkPos = Convert.ToString(i);
                pic1.Nome = Convert.ToString(StartNum - 1 + c);
                pic1.Tratto = elem.Nome;
                pic1.Profilo = Nome;
                pic1.Progressiva = Math.Round(prog + dl, 2);
                pic1.setVar("Codice", elem.Nome + "." + Convert.ToString(i));
                int tipo_pozzetti = 0;
                zenlelixObject[] q=null;
                zenlelixEMTrasporto ems = elem as zenlelixEMTrasporto;
                if (ems != null)
                {
                    string linkAsse = ems.getLink();
                    // Element type code 124 searches manholes of type 143, type 115 searches
                    // zenlelixLib.pozz, and any other type keeps 0 and skips both lookups.
                    if (ems.zenlelixType() == 124)
                        tipo_pozzetti = 143;
                    else if (ems.zenlelixType() == 115)
                        tipo_pozzetti = zenlelixLib.pozz;
                    if (i == 1 && tipo_pozzetti > 0) q = component.getObjectsFS(tipo_pozzetti, "Link LIKE '%" + linkAsse.Replace("'", "''") + ".I%'", "");
                    else if (i == coords.Length && tipo_pozzetti > 0) q = component.getObjectsFS(tipo_pozzetti, "Link LIKE '%" + linkAsse.Replace("'", "''") + ".E%'", "");
                    else q = null;

                    if (!Object.Equals(q, null) && q.Length > 0)
                    {
                        pic1.setVar("Codice", q[0].getName());
                        pic1.setVar("Pozzetto", q[0].getName());
                    }
                    if ((i > 0) && (i < coords.Length))
                        if (ems.elemInterni != null && ems.elemInterni.Length > 0)
                            foreach (zenlelixObject oo in ems.elemInterni)
                                if (oo.zenlelixType() == tipo_pozzetti)
                                {
                                    if ((oo as zenlelixPozzetto).LinkPos.Equals("v" + i.ToString()))
                                        pic1.setVar("Pozzetto", oo.getName());
                                    else if ((oo as zenlelixPozzetto).LinkPos.StartsWith("p"))
                                    {
                                        double xpos = 0.0;
                                        try
                                        {
                                            xpos = Convert.ToDouble((oo as zenlelixPozzetto).LinkPos.Substring(1));
                                            if (Math.Abs(ems.getProg(i,false) - xpos) < 0.1) pic1.setVar("Pozzetto", oo.getName());
                                        }
                                        catch { }
                                    }
                                }
                    // The hydraulic fields are set for every transport element, with the same
                    // formulas as addNextPicchettoByElemEMT.
                    pic1.h = ems.getParamByProg(pic1.Progressiva, "h"); 
                    pic1.hu = ems.getVarD("h") / 100;
                    pic1.hc = ems.getVarD("hc");
                    pic1.Ht = pic1.h + Math.Pow(ems.getVarD("V"), 2) / (2 * 9.81);
                }
                // The very first stake of the profile has no predecessor and keeps the default
                // Parziale.
                if (pic_prec != null)
                    pic1.Parziale = Math.Round(pic1.Progressiva - pic_prec.Progressiva, 2);
                double pX = dX + coords[i - 1].x;
                double pY = dY + coords[i - 1].y;
                pic1.setVar("X", pX);
                pic1.setVar("Y", pY);
                if (elem.zenlelixType() != zenlelixLib.ctrg)
                    pic1.Nota = ((zenlelixEMTrasporto)elem).getNota(pX, pY);

                pic1.Qt = Math.Round(territorio.getZ(pX, pY, uSdM.m), 2);

                // The vertex z is taken as a depth below the terrain. Example: Qt 100.00, z 1.5,
                // no drop, dHSez 0.84, spessore 0.08 and sp_posa 0.15 give Qcp 98.5, Qfp 97.58,
                // Qap 98.08 and Qfs 97.43.
                pic1.Qcp = pic1.Qt - coords[i - 1].z;
                if (bSezATerrazza)
                {
                    pic1.Qfp = pic1.Qcp - salto - dHSez;
                    pic1.Qap = pic1.Qcp - salto - dHSez / 2;
                }
                else
                {
                    pic1.Qfp = pic1.Qcp - salto - dHSez - spessore;
                    pic1.Qap = pic1.Qcp - salto - dHSez / 2;
                }
                pic1.Qfs = pic1.Qfp - sp_posa;
                // The piezometric levels are read only when Tipo is 2. One value fills both
                // fields, and "a;b" fills them separately.
                if (Tipo == 2 && ems != null)
                {
                    string ss = ems.getProgInfo(pic1.Progressiva - prog, "piezo");
                    if (!ss.Equals("") && !ss.Contains(";"))
                    {
                        pic1.Qpz = ExtConvert.ToDouble(ss);
                        pic1.Qpz2 = pic1.Qpz;
                    }
                    else
                        if (!ss.Equals(""))
                    {
                        string[] s2 = ss.Split(';');
                        if ((s2 != null) && (s2.Length == 2))
                        {
                            pic1.Qpz = ExtConvert.ToDouble(s2[0]);
                            pic1.Qpz2 = ExtConvert.ToDouble(s2[1]);
                        }

                    }

                }

                // A stake equal to the previous one within RisDistanze and RisQuote is not stored,
                // and its number is given back. A stored stake at the same progressive as the
                // previous one is renamed to the previous number plus "a".
                if ((pic_prec != null) && pic1.Equal(pic_prec,RisDistanze,RisQuote)) c--;
                else
                {
                    component.addNewObject(pic1);
                    if ((pic_prec != null) && pic1.EqualProg(pic_prec,RisDistanze))
                    {
                        pic1.Nome = Convert.ToString(StartNum - 1 + c - 1) + "a";
                        c--;
                    }
                }

                // A positive drop at the vertex adds a stake with the same progressive, the vertex
                // name plus "s" and every level lowered by q12.
                if (q12 > 0)
                {
                    zenlelixPicchettoProfilo pic2 = new zenlelixPicchettoProfilo(component);
                    pic2.createDataRow();
                    pic2.setDefault();
                    pic2.Link = elem.getLink();
                    pic2.LinkPos = Convert.ToString(i);
                    pic2.Nota = pic1.Nota + " salto=" + q12.ToString() + "m";
                    pic2.Nome = pic1.Nome+"s";
                    pic2.Tratto = elem.Nome;
                    pic2.Profilo = Nome;
                    pic2.Progressiva = pic1.Progressiva;
                    pic2.Parziale = 0.0;
                    pic2.Qt = pic1.Qt;
                    pic2.Qcp = pic1.Qcp - q12;
                    pic2.Qfp = pic1.Qfp - q12;                    
                    pic2.Qap = pic1.Qap - q12;
                    pic2.Qfs = pic1.Qfs - q12;
                    component.addNewObject(pic2);
                }
                tgp = pic1.Qt;
                // pic_prec moves to this vertex stake even when it was not stored, so the next
                // partial is measured from it.
                pic_prec = pic1;
            }
            // The returned length, not the last stake's progressive, is what the caller adds to
            // prog.
            return zenlelixRappresentazioneMultiLinea.getLunghezza(elem, bLunghezze3D);
        }

        /// <summary>
        /// Regenerates every stored stake of this profile. It resets c and prog, removes the stakes
        /// whose Profilo is this profile, and then builds stakes per selected element in order.
        /// Unresolved objects and objects of type zenlelixLib.emtg are skipped. After the loop it
        /// stores the total length in Lunghezza and reports the stake count and the total.
        /// </summary>
        public void generaPicchetti()
        {
            c = 0;
            prog = 0.0;
            component.addMessage("GENERAZIONE PICCHETTI");
            ///Imposto la dimensione max della tabella pic
            int nMax = component.getNumMaxObjects(zenlelixLib.pric);
            ///provvedo a eliminare tutti i picchetti relativi a questo profilo
            component.clearData(zenlelixLib.pric, "Profilo", this.Nome);
            pic_prec = null;
            foreach (zenlelixObjectInSelection p in Elementi)
            {
                zenlelixObject o = p.getZenlelixObject(component);
                if (o == null)
                {
                    continue;
                }
                if (o.zenlelixType() == zenlelixLib.emtg)
                {
                    continue;
                }
                zenlelixProduct elem = (zenlelixProduct)o;
                // Type code 192 needs a "SezioneTipo" and other elements need a "TipologiaScavo".
                // A missing value is only reported, and any exception from the lookup is ignored.
                if (elem.zenlelixType() == 192)
                {
                    try
                    {
                        if (!elem.getVarS("SezioneTipo").Equals("")) bSezioniScavo = true;
                        else component.addMessage("Sezione tipo non presente in: " + elem.Nome);
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        if (!elem.getVarS("TipologiaScavo").Equals(""))
                            bSezioniScavo = true;
                        else
                            component.addMessage("Sezione di scavo non presente in: " + elem.Nome);
                    }
                    catch { }
                }
                // Sections are used when GenerazionePic is "Sezioni" or Tipo is 4. Otherwise
                // vertices are used.
                if (this.GenerazionePic.Equals("Sezioni") || Tipo == 4)
                    prog += generaPicchettiBySezioni(elem, nMax, prog);
                else
                    prog += generaPicchettiByVertici(elem, nMax, prog);
                // Rounding after each element keeps the start of the next element at two decimals.
                prog = Math.Round(prog, 2);
            }
            setVar("Lunghezza", prog);
            component.addMessage("Numero di picchetti: " +
                                 Convert.ToString(component.getDataCount(zenlelixLib.pric, "Profilo", this.Nome)));
            component.addMessage("Ltotale: " + (prog).ToString("0.##") + " m");
            // The warning appears when no element had an excavation section, except for Tipo 3.
            if (!bSezioniScavo && Tipo != 3) component.addMessage("ATTENZIONE NON SONO PRESENTI SEZIONI DI SCAVO ASSEGNATE!");
        }

        /// <summary>
        /// Rebuilds the segments of this profile from its stored stakes. Each pair of consecutive
        /// stakes more than 0.01 apart in progressive becomes a segment. Example: progressives 0,
        /// 12.5, 12.5 and 30 give segments of 12.5 and 17.5, and L is 30. Drop stakes share a
        /// progressive with their vertex, so they produce no segment.
        /// </summary>
        public void generaTratti()
        {
            ///provvedo a eliminare tutti i tratti relativi a questo profilo
            double L = 0.0;
            component.addMessage("GENERAZIONE TRATTI");
            component.clearData(zenlelixLib.trcs, "Profilo", Nome);
            // The stakes are read in the order getZenlelixDataRows returns them, and that order
            // decides which stakes count as consecutive.
            this.Picchetti = component.getZenlelixDataRows(zenlelixLib.pric, "Profilo", Nome);
            if (Picchetti == null) return;
            // Only indices below Length form pairs, so n stakes give at most n-1 segments.
            for (int i = 1; i <= this.Picchetti.Length; i++)
            {
                if (i < this.Picchetti.Length)
                {
                    zenlelixDataRow dr1 = this.Picchetti[i - 1];
                    zenlelixDataRow dr2 = this.Picchetti[i];
                    double prog1 = dr1.getD("Progressiva");
                    double prog2 = dr2.getD("Progressiva");
                    if (Math.Abs(prog2 - prog1) < 0.01) continue;
                    zenlelixTrattoProfilo tratto = new zenlelixTrattoProfilo(component);
                    tratto.createDataRow();
                    tratto.setDefault();
                    tratto.setVar("Profilo", Nome);
                    tratto.setVar("PicIni", dr1.getS("Nome"));
                    tratto.setVar("PicEnd", dr2.getS("Nome"));
                    tratto.Link1 = dr1.getS("Link");
                    tratto.Link1Pos = dr1.getS("LinkPos");
                    tratto.Link2 = dr2.getS("Link");
                    tratto.Link2Pos = dr2.getS("LinkPos");
                    tratto.Lunghezza = prog2 - prog1;
                    
                    L += tratto.Lunghezza;
                    // For profiles with the "prf" extension, each end link is replaced by the
                    // grade found at that end's progressive, and the summed length is stored as
                    // Lunghezza.
                    if (getExt() == "prf")
                    {
                        zenlelixLivellettaProfilo liv = zenlelixLivellettaProfilo.find(component, Nome, prog1);
                        zenlelixLivellettaProfilo liv2 = zenlelixLivellettaProfilo.find(component, Nome, prog2);
                        if (liv != null) tratto.Link1 = liv.getLink();
                        if (liv2 != null) tratto.Link2 = liv2.getLink();
                    }

                    component.addNewObject(tratto);
                }
            }
            if (getExt() == "prf") setVar("Lunghezza", L);
        }

        /// <summary>
        /// Refills datiPicchetti from the alignment of each selected transport element. The method
        /// returns false when there is no terrain, or when an element has no generating alignment
        /// element. Each linked alignment section gives one stake at its progressive, with the
        /// project elevation as z. Without sections, the element is split into two parts plus a
        /// closing stake. The list is then sorted by Progressiva.
        /// </summary>
        public bool calcDatiPicchettiWithTracciato()
        {
            int _index = 0;
            territorio = (zenlelixTerritorio)component.getTerritorio();
            if (territorio == null) return false;
            point3D[] cc = null;

            double prog = StartProg;
            datiPicchetti.Clear();
            foreach (zenlelixObjectInSelection col in Elementi)
            {
                if (object.Equals(col, null)) continue;
                ///EMTrasporto
                zenlelixEMTrasporto CEMTrasporto = null;
                zenlelixTipologia elemTipo = null;
                zenlelixObject Cobj = col.getZenlelixObject(component);
                // The cast comes before the null check, so any object that is not IZenlelixPolyline
                // throws instead of being skipped.
                IZenlelixPolyline obj = (IZenlelixPolyline)Cobj;
                if (obj == null) continue;

                // IsSubclassOf is false for zenlelixEMTrasporto itself, so only derived types are
                // handled. Other objects add nothing.
                if (Cobj.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixEMTrasporto")))
                {
                    CEMTrasporto = (zenlelixEMTrasporto)obj;
                    cc = CEMTrasporto.loadCoords(0);
                    zenlelixElementoTracciato sez = null;
                    //Cerco l'elemento generatore
                    zenlelixObject[] oe = component.getObjects(zenlelixLib.elTr, "Elemento", CEMTrasporto.getLinkName());
                    if (oe != null)
                    {
                        foreach (zenlelixObject ob in oe)
                        {
                            sez = (zenlelixElementoTracciato)ob;
                            zenlelixObject[] v =component.getObjects(zenlelixLib.sztr, "Link", sez.getLink());
                            if ((v != null) && (v.Length > 0))
                            {
                                for (int i = 1; i <= v.Length; i++)
                                {
                                    zenlelixSezioneTracciato sezz = (zenlelixSezioneTracciato)v[i-1];
                                    zenlelixProfilo.dataPic pic = new zenlelixProfilo.dataPic();
                                    pic.Nome = sezz.Nome;
                                    pic.profilo = Nome;
                                    pic.tipo_profilo = Tipo;
                                    pic.ptXY = sez.getPointByProg(sezz.Progressiva, true);
                                    // A section whose point cannot be placed on the alignment
                                    // gives no stake.
                                    if (pic.ptXY == null)
                                        continue;
                                    
                                    // The point's z is replaced by the project elevation at the
                                    // section's progressive.
                                    pic.ptXY.z = zenlelixElementoTracciatoAltimetrico.getQuotaProgetto(component,
                                                                         CEMTrasporto.getLinkName(),
                                                                         sezz.Progressiva);
                                    if (sez != null)
                                    {
                                        pic.link = new zenlelixObjectLink(sez.getLink());
                                    }
                                    pic.Progressiva = sezz.Progressiva;
                                    pic.Parziale = pic.Progressiva - prog;
                                    pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m), 2);
                                    pic.Qfp = pic.ptXY.z;
                                    pic.sez = sezz;
                                    addPic(pic);
                                    prog += pic.Progressiva;
                                }
                            }
                            else
                            {
                                // Without sections the length is split into numSez parts. For
                                // example, Lunghezza 40 gives divLen 20. _index keeps counting
                                // across elements, so the names continue from StartNum.
                                int numSez = 2;
                                zenlelixProfilo.dataPic pic = null;
                                double divLen = sez.Lunghezza / numSez;
                                for (int i = 1; i <= numSez; i++)
                                {
                                    _index++;
                                    pic = new zenlelixProfilo.dataPic();
                                    pic.Nome = Convert.ToString(StartNum - 1 + _index);
                                    pic.profilo = Nome;
                                    pic.tipo_profilo = Tipo;
                                    pic.ptXY = sez.getPointByProg(sez.ProgIni + prog * (i - 1) * divLen, true);
                                    if (sez != null)
                                    {
                                        pic.link = new zenlelixObjectLink(sez.getLink());
                                    }
                                    pic.Progressiva = prog;
                                    pic.Parziale = divLen;
                                    if (pic.ptXY != null)
                                    {
                                        pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m), 2);
                                        pic.Qfp = pic.ptXY.z;
                                    }
                                    addPic(pic);
                                    prog += divLen;
                                }
                                pic = new zenlelixProfilo.dataPic();
                                // The closing stake is named one past _index, but _index itself is
                                // not advanced.
                                pic.Nome = Convert.ToString(StartNum - 1 + _index + 1);
                                pic.profilo = Nome;
                                pic.tipo_profilo = Tipo;
                                pic.ptXY = sez.getPointByProg(prog, true);
                                if (sez != null)
                                {
                                    pic.link = new zenlelixObjectLink(sez.getLink());
                                }
                                pic.Progressiva = prog;
                                pic.Parziale = divLen;
                                pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m), 2);
                                pic.Qfp = pic.ptXY.z;
                                addPic(pic);

                            }
                        }
                    }
                    else
                        return false; 
                }
            }
            // OrderBy is stable, so stakes with equal progressives keep their insertion order.
            datiPicchetti = new List<dataPic>(datiPicchetti.OrderBy(p => p.Progressiva));
            // zenlelixSezioneTracciato.profilo is static, so every section afterwards refers to
            // this profile.
            zenlelixSezioneTracciato.profilo = this;
            return true;
        }

        /// <summary>
        /// Refills datiPicchetti from the stored profile stakes of this profile, in order of
        /// Progressiva, copying their levels, names, hydraulic and piezometric values. Symbols are
        /// resolved through getStile unless they are empty or "(non assegnato)". For "prf"
        /// profiles, the levels are recomputed from the grade covering each stake.
        /// </summary>
        public void calcDatiPicchettiByPicchettiProfilo()
        {
            datiPicchetti.Clear();
            string ext = getExt();
            zenlelixObject[] lst = component.getObjectsFS(zenlelixLib.pprf, "Profilo='" + Nome.Replace("'", "''") + "'", "Progressiva");
            if (!object.Equals(lst, null))
                foreach (zenlelixObject o in lst)
                {
                    // The cast is direct, so the null check that follows only filters out null
                    // entries.
                    zenlelixPicchettoProfilo con = (zenlelixPicchettoProfilo)o;
                    if (!object.Equals(con, null))
                    {
                        zenlelixProfilo.dataPic dati = new zenlelixProfilo.dataPic();
                        dati.Nome = con.Nome;
                        dati.Progressiva = con.Progressiva;
                        dati.Parziale = con.Parziale;
                        dati.nota = con.Nota;
                        dati.Qt = con.Qt;
                        dati.Qcp = con.Qcp;
                        dati.Qfp = con.Qfp;
                        dati.Qap = con.Qap;
                        dati.Qfs = con.Qfs;
                        dati.Codice = con.Codice;
                        dati.Pozzetto = con.Pozzetto;
                        //piezometriche
                        dati.Qpz = con.Qpz;
                        dati.Qpz2 = con.Qpz2;
                        dati.h = con.h;
                        dati.hu = con.hu;
                        dati.hc = con.hc;
                        dati.Ht = con.Ht;
                        if (!con.Simbolo1.Equals("") && con.Simbolo1 != "(non assegnato)")
                            dati.simbolo1= component.getStile(con.Simbolo1);
                        if (!con.Simbolo2.Equals("") && con.Simbolo2 != "(non assegnato)")
                            dati.simbolo2 = component.getStile(con.Simbolo2);
                        if (!con.Simbolo3.Equals("") && con.Simbolo3 != "(non assegnato)")
                            dati.simbolo3 = component.getStile(con.Simbolo3);

                        dati.link = new zenlelixObjectLink(con);
                        if (NumLinee > 0)
                        {
                            // At most three line levels exist, so any entries beyond Ql3 stay 0
                            // when NumLinee is above 3.
                            dati.Ql = new double[NumLinee];
                            if (NumLinee > 0) dati.Ql[0] = con.Ql1;
                            if (NumLinee > 1) dati.Ql[1] = con.Ql2;
                            if (NumLinee > 2) dati.Ql[2] = con.Ql3;
                        }
                        if (ext == "prf")
                        {
                            zenlelixLivellettaProfilo liv = zenlelixLivellettaProfilo.find(component, Nome, dati.Progressiva);
                            if (liv != null)
                            {
                                double ddx = dati.Progressiva - liv.getProgIni();
                                // Example: Qini 50, getProgIni 100, Pendenza -0.5 and a stake at
                                // 140 give Qfp 49.8. Hprg 1.0 then gives Qcp 50.8 and Qap 50.3,
                                // and Hsottofondo 0.2 gives Qfs 49.6.
                                dati.Qfp = liv.Qini + ddx * liv.Pendenza / 100.0;
                                dati.Qcp = dati.Qfp + liv.Hprg;
                                dati.Qap = dati.Qfp + liv.Hprg / 2;
                                dati.Qfs = dati.Qfp - liv.Hsottofondo;
                            }
                        }
                        datiPicchetti.Add(dati);
                    }
                }
        }
    }
}
