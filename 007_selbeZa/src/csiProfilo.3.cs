/*
 * Builds the stake points of a profile along the elements of its selection and computes each
 * point's distances and elevations. It works in two ways. The dataPic entries in datiPicchetti are
 * built by addNextPicchettoByElemEMT, calcDatiPicchettiWithTracciato and
 * calcDatiPicchettiByPicchettiProfilo. Persisted csiPicchettoProfilo objects are built by
 * generaPicchetti, which calls generaPicchettiBySezioni or generaPicchettiByVertici for each
 * element. Several class fields are shared by these methods: the counter c that numbers stakes,
 * the previous stake (picPrec or pic_prec), the running progressive prog and the terrain
 * territorio. Each step reads the previous stake, so generaPicchetti must reset c, prog and
 * pic_prec and clear the old stakes before it loops over the elements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace selbeZa
{
    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// Tipologia di oggetti csi profilo e tracciato
    /// </summary>
    //--------------------------------------------------------------------------------------------
    public partial class csiProfilo : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside the quoted filter strings built
        /// below, for example a'b becomes a''b. A null value becomes an empty string.
        /// </summary>
        private static string filterValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends the stakes for vertex i of elemEMT to datiPicchetti, in this order: internal
        /// elements lying in [from, to) (skipped for the first vertex), the vertex itself,
        /// intersection stakes from dataPic.ints, then a drop stake. Here i is 1-based into coords,
        /// and prog is the profile progressive at the element start. picPrec moves forward only
        /// when addPic accepts an entry, except for the vertex stake, which always becomes picPrec.
        /// </summary>
        public void addNextPicchettoByElemEMT(csiEMTrasporto elemEMT, double prog, point3D[] coords, bool isFirst, bool isEnd, double from, double to, int i, double spessore, double HSez, double sp_posa)
        {
            csiObject[] ob = null;
            int t = 0;
            double x0 = 0, y0 = 0;
            double salto = 0;
            // prg starts from StartProg and feeds only the Sv progressives. Progressiva and
            // Parziale are based on prog instead.
            double prg = StartProg;
            if (!isFirst)
            {
                //inserisco i pozzetti di ispezioneaggiuntivi
                csiObject[] ei = elemEMT.getElementiInterni(from, to);
                if (ei != null && ei.Length > 0)
                {
                    for (int j = 1; j <= ei.Length; j++)
                    {
                        // The counter advances before the cast, so an internal element that is not
                        // a csiProduct still uses up a number.
                        c++;
                        csiProduct pe = ei[j - 1] as csiProduct;
                        if (pe != null)
                        {
                            dataPic d = new dataPic();
                            // Names are StartNum + c - 1. With StartNum 1 and c 3 the name is "3".
                            d.Nome = (StartNum + c - 1).ToString();
                            d.Pozzetto = pe.Nome;
                            d.profilo = Nome;
                            d.ptXY = new point3D(pe.X, pe.Y);
                            if (elemEMT != null)
                                d.link = new csiObjectLink(elemEMT.getLink());
                            d.Codice = Nome + ".p" + pe.Nome;
                            d.Progressiva = prog + pe.getProg();
                            // Partial distance from the previous stake, using the element
                            // progressive rounded to 2 decimals. With prog 100, getProg 12.345 and
                            // previous Progressiva 105, the result is 7.35.
                            d.Parziale = prog + Math.Round(pe.getProg(), 2) - picPrec.Progressiva;
                            d.SvProgressiva = prg + pe.getProg();
                            d.SvParziale = prg + Math.Round(pe.getProg(), 2) - picPrec.SvProgressiva;
                            d.Qt = Math.Round(territorio.getZ(x0 + pe.X, y0 + pe.Y, uSdM.m), 2);
                            //calcolo delle quote in base alla pendenza dell'ET
                            double dz = elemEMT.pendenza / 100 * d.Parziale;
                            // pendenza is applied as a percentage of the partial distance. With 2
                            // and Parziale 7.35, dz is 0.147 below the previous Qcp.
                            d.Qcp = picPrec.Qcp - dz;
                            // The other elevations hang from Qcp. With Qcp 100, spessore 0.05,
                            // HSez 0.5 and sp_posa 0.1, the results are Qsc 99.45, Qfp 99.40, Qap
                            // 99.75 and Qfs 99.30.
                            d.Qsc = d.Qcp - spessore - HSez;
                            d.Qfp = d.Qsc - spessore;
                            d.Qap = d.Qcp - HSez / 2;
                            d.Qfs = d.Qfp - sp_posa;
                            if (addPic(d))
                                picPrec = d;
                            // A Salto element with a positive salto adds a second, unnamed stake
                            // at the same progressive with zero partials. All its elevations are
                            // lowered by s.
                            if (pe.csiType() == csiComponent.csiType.Salto && pe.getVarD("salto") > 0)
                            {
                                double s = pe.getVarD("salto");
                                dataPic dS = new dataPic();
                                dS.nota = d.nota + " salto=" + s.ToString() + "m";
                                dS.Nome = "";
                                dS.Progressiva = d.Progressiva;
                                dS.Parziale = 0;
                                dS.SvProgressiva = d.SvProgressiva;
                                dS.SvParziale = 0;
                                dS.Qt = d.Qt;
                                dS.Qcp = d.Qcp - s;
                                dS.Qfp = d.Qfp - s;
                                dS.Qsc = d.Qsc - s;
                                dS.Qap = d.Qap - s;
                                dS.Qfs = d.Qfs - s;
                                dS.Qsc = d.Qsc - s;
                                if (addPic(dS))
                                    picPrec = dS;
                            }
                        }
                    }
                }
            }
            c++;
            dataPic p = new dataPic();
            p.Nome = (StartNum + c - 1).ToString();
            p.profilo = Nome;
            p.tipo_profilo = this.Tipo;
            // coords is read at i - 1, so i counts vertices from 1.
            p.ptXY = new point3D(coords[i - 1]);
            if (elemEMT != null)
                p.link = new csiObjectLink(elemEMT.getLink());
            p.Codice = Nome + "." + i.ToString();
            string lnk = elemEMT.getLink();
            if (isFirst && t > 0)
                ob = component.getObjectsFS(t, "Link LIKE '%" + filterValue(lnk) + ".I%'", "");
            else if (isEnd && t > 0)
                ob = component.getObjectsFS(t, "Link LIKE '%" + filterValue(lnk) + ".E%'", "");
            else
                ob = null;
            // When an object was found, its name replaces the default Codice and also fills
            // Pozzetto.
            if (ob != null && ob.Length > 0)
            {
                p.Codice = ob[0].getName();
                p.Pozzetto = ob[0].getName();
            }
            // Only inner vertices look for a matching internal element. LinkPos "v" + i matches
            // the vertex exactly, while "p<number>" matches when the number is within 0.1 of the
            // vertex progressive: "p25.3" matches 25.35. Numbers that fail to parse are silently
            // ignored.
            if (i > 0 && i < coords.Length)
            {
                if (elemEMT.elemInterni != null && elemEMT.elemInterni.Length > 0)
                {
                    //cerco il pozzetto
                    foreach (csiObject pe in elemEMT.elemInterni)
                    {
                        if (pe.csiType() == t)
                        {
                            if ((pe as csiPozzetto).LinkPos.Equals("v" + i.ToString()))
                            {
                                p.Pozzetto = pe.getName();
                                // continue only skips the else branch for this element. The loop
                                // goes on, so a later match overwrites Pozzetto.
                                continue;
                            }
                            else if ((pe as csiPozzetto).LinkPos.StartsWith("p"))
                            {
                                double pk = 0;
                                try
                                {
                                    pk = Convert.ToDouble((pe as csiPozzetto).LinkPos.Substring(1));
                                    if (Math.Abs(elemEMT.getProg(i) - pk) < 0.1)
                                        p.Pozzetto = pe.getName();
                                }
                                catch
                                { }
                            }
                        }
                    }
                }
            }
            // Both progressives add the element-local progressive of vertex i to their base. The
            // Sv one uses the true flag of getProg.
            p.Progressiva = prog + csiRappresentazioneMultiLinea.getProg(elemEMT, i);
            p.SvProgressiva = prg + csiRappresentazioneMultiLinea.getProg(elemEMT, i, true);
            // The first vertex keeps the default partials.
            if (!isFirst)
            {
                p.Parziale = p.Progressiva - picPrec.Progressiva;
                p.SvParziale = p.SvProgressiva - picPrec.SvProgressiva;
            }
            double tx = x0 + coords[i - 1].x;
            double ty = y0 + coords[i - 1].y;
            if (elemEMT != null)
                p.nota = elemEMT.getNota(tx, ty);
            if (territorio != null)
                p.Qt = Math.Round(territorio.getZ(tx, ty, uSdM.m), 2);
            salto = 0;
            // The value from getNumSalti feeds calcQuotePic. salto is reassigned from getSalto(i)
            // further down for the drop stake.
            salto = elemEMT.getNumSalti(i);
            if (elemEMT.csiType() == csiComponent.csiType.EmissarioTratto || elemEMT.csiType() == csiComponent.csiType.CanaleTratto)
            {
                // Hydraulic values for emissary and channel segments only. Ht adds V²/(2·9.81) to
                // h, so h 1.2 and V 2 give 1.2 + 4/19.62 ≈ 1.404. hu is the variable h divided by
                // 100.
                p.h = elemEMT.getParamByProg(p.Progressiva, "h");
                p.hu = elemEMT.getVarD("h") / 100;
                p.hc = elemEMT.getVarD("hc");
                p.Ht = p.h + Math.Pow(elemEMT.getVarD("V"), 2) / (2 * 9.81);
            }
            calcQuotePic(ref p, elemEMT, coords[i - 1].z, salto);
            if (elemEMT.csiType() == csiComponent.csiType.FognaturaTratto)
            {
                // The piezo info is read at the local progressive. A single value fills both Qpz
                // and Qpz2, and "a;b" fills them separately. Any other count of parts leaves them
                // unset.
                string piezo = elemEMT.getProgInfo(p.Progressiva - prog, "piezo");
                //calcolo linea piezometrica
                if (!piezo.Equals("") && !piezo.Contains(";"))
                {
                    p.Qpz = ExtConvert.ToDouble(piezo); p.Qpz2 = p.Qpz;
                }
                else if (!piezo.Equals(""))
                {
                    string[] pps = piezo.Split(';');
                    if (pps != null && pps.Length == 2)
                    {
                        p.Qpz = ExtConvert.ToDouble(pps[0]);
                        p.Qpz2 = ExtConvert.ToDouble(pps[1]);
                    }
                }
            }
            // Confluences are set only on the first and last vertex.
            if (bConfluenze && (isFirst || isEnd))
                setConfluenzeProfili(p, 1);
            // A rejected stake gives its number back. When an accepted stake falls on the element
            // start progressive (rounded to 2 decimals) and c > 1, it takes the previous number
            // plus "a": StartNum 1 and c 5 give "4a", and c drops to 4.
            if (!addPic(p))
                c--;
            else
            {
                if (c > 1 && Math.Round(prog, 2) == Math.Round(p.Progressiva, 2))
                {
                    p.Nome = (StartNum + c - 1 - 1).ToString() + "a";
                    c--;
                }
            }
            // Set whether or not addPic accepted p, so the intersection and drop stakes below copy
            // from this vertex.
            picPrec = p;

            //Verificare se ci sono intersezioni con layer quote

            if (dataPic.ints != null && dataPic.ints.Count > 0)
            {
                // Each key of dataPic.ints maps to a list of progressives. Only those in [from,
                // to) become stakes, and their partial is measured from from. With Tipo > 0 the
                // elevations are copied from picPrec. Otherwise only Qfp is set, from the
                // intersected object's Z.
                foreach (var dk in dataPic.ints)
                {
                    csiProduct prod = (csiProduct)csiObjectLink.getCsiObject(component, dk.Key);
                    foreach (double d in dk.Value)
                    {
                        if (d >= from && d < to)
                        {
                            dataPic ip = new dataPic();
                            ip.nota = picPrec.nota;
                            ip.Nome = "";
                            ip.Progressiva = d;
                            ip.SvProgressiva = d;
                            ip.Parziale = d - from;
                            ip.SvParziale = d - from;
                            ip.ptXY = csiRappresentazioneMultiLinea.getPointByProg(elemEMT, d);
                            ip.Qt = Math.Round(territorio.getZ(ip.ptXY.x, ip.ptXY.y, uSdM.m), 2);
                            if (this.Tipo > 0)
                            {
                                ip.Qcp = picPrec.Qcp; ip.Qfp = picPrec.Qfp; ip.Qfs = picPrec.Qfs; ip.Qsc = picPrec.Qsc; ip.Qsc = picPrec.Qsc; ip.Qap = picPrec.Qap;
                            }
                            else
                            {
                                ip.Qcp = 0; ip.Qfp = prod.getZ(ip.ptXY.x, ip.ptXY.y); ip.Qfs = 0; ip.Qsc = 0; ip.Qsc = 0; ip.Qap = 0;
                            }
                            // qints records the intersected object's key and its elevation at the
                            // point.
                            ip.qints = new Dictionary<string, double>();
                            ip.qints.Add(dk.Key, prod.getZ(ip.ptXY.x, ip.ptXY.y));
                            if (addPic(ip))
                                picPrec = ip;
                        }
                    }
                }
                // The keys are copied to a new list so the loop stays valid if removeInts changes
                // the dictionary. The removal is done with to as the bound.
                foreach (string k in new List<string>(dataPic.ints.Keys))
                {
                    dataPic.removeInts(k, to);
                }
            }

            if (elemEMT != null)
                salto = elemEMT.getSalto(i);
            //salto
            if (salto > 0)
            {
                // The drop stake repeats the vertex progressive with zero partials, and every
                // elevation is lower by salto.
                dataPic pS = new dataPic();
                pS.nota = p.nota + " salto=" + salto.ToString() + "m";
                pS.Nome = "";
                pS.Progressiva = p.Progressiva;
                pS.Parziale = 0;
                pS.SvProgressiva = p.SvProgressiva;
                pS.SvParziale = 0;
                pS.Qt = p.Qt;
                pS.Qcp = p.Qcp - salto;
                pS.Qfp = p.Qfp - salto;
                pS.Qsc = p.Qsc - salto;
                pS.Qap = p.Qap - salto;
                pS.Qfs = p.Qfs - salto;
                pS.Qsc = p.Qsc - salto;
                if (addPic(pS))
                    picPrec = pS;
            }
        }

        /// <summary>
        /// Rebuilds datiPicchetti from the alignments linked to each selected element. It returns
        /// false when there is no terrain or when an element has no alignment. The local c hides
        /// the class counter, so the shared numbering is not touched. Each alignment gives one
        /// stake per section, or evenly spaced stakes when it has no sections.
        /// </summary>
        public bool calcDatiPicchettiWithTracciato()
        {
            int c = 0;
            territorio = (csiTerritorio)component.getTerritorio();
            if (territorio == null)
                return false;
            double prog = StartProg;
            datiPicchetti.Clear();
            foreach (csiObjectInSelection os in Elementi)
            {
                if (os != null)
                {
                    csiEMTrasporto et = null;
                    csiObject o = os.getCsiObject(component);
                    // An object that does not implement ICsiPolyline makes this explicit cast
                    // throw. A null object passes and is skipped by the check below.
                    ICsiPolyline pl = (ICsiPolyline)o;
                    // IsSubclassOf is false for the type itself, so only classes derived from the
                    // type named by this string qualify, not exact csiEMTrasporto instances.
                    if (pl != null && o.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
                    {
                        et = pl as csiEMTrasporto;
                        et.loadCoords(0);
                        //calcola dei dati dei picchetti
                        csiElementoTracciato elT = null;
                        csiObject[] tr = component.getObjects(csiComponent.csiType.Tracciato, "Elemento", et.getLinkName());
                        if (tr != null)
                        {
                            foreach (csiElementoTracciato e in tr)
                            {
                                elT = e as csiElementoTracciato;
                                csiObject[] secs = component.getObjects(csiComponent.csiType.SezioneTracciato, "Link", elT.getLink());
                                if (secs != null && secs.Length > 0)
                                {
                                    for (int i = 1; i <= secs.Length; i++)
                                    {
                                        csiSezioneTracciato sec = secs[i - 1] as csiSezioneTracciato;
                                        dataPic p = new dataPic();
                                        p.Nome = sec.Nome;
                                        p.profilo = Nome;
                                        p.tipo_profilo = Tipo;
                                        p.ptXY = elT.getPointByProg(sec.Progressiva, true);
                                        if (p.ptXY != null)
                                        {
                                            // The point's z is replaced by the design elevation of
                                            // the altimetric alignment at the section progressive,
                                            // and it becomes Qfp.
                                            p.ptXY.z = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, et.getLinkName(), sec.Progressiva);
                                            if (elT != null)
                                                p.link = new csiObjectLink(elT.getLink());

                                            p.Progressiva = sec.Progressiva;
                                            p.Parziale = p.Progressiva - prog;
                                            p.Qt = Math.Round(territorio.getZ(p.ptXY.x, p.ptXY.y, uSdM.m), 2);
                                            p.Qfp = p.ptXY.z;
                                            p.sez = sec;
                                            addPic(p);
                                            prog += p.Progressiva;
                                        }
                                    }
                                }
                                else
                                {
                                    //creare picchetti in base all'ultimo valore
                                    int pNum = 2;
                                    dataPic p = null;
                                    // With pNum 2 the element is split into two intervals. The
                                    // loop adds two stakes and the block after it adds the closing
                                    // third.
                                    double dL = elT.Lunghezza / pNum;
                                    for (int i = 1; i <= pNum; i++)
                                    {
                                        c++;
                                        p = new dataPic();
                                        p.Nome = (StartNum + c - 1).ToString();
                                        p.profilo = Nome;
                                        p.tipo_profilo = Tipo;
                                        p.ptXY = elT.getPointByProg(elT.ProgIni + prog * (i - 1) * dL, true);
                                        if (elT != null)
                                            p.link = new csiObjectLink(elT.getLink());

                                        p.Progressiva = prog;
                                        p.Parziale = dL;
                                        if (p.ptXY != null)
                                        {
                                            p.Qt = Math.Round(territorio.getZ(p.ptXY.x, p.ptXY.y, uSdM.m), 2);
                                            p.Qfp = p.ptXY.z;
                                        }
                                        addPic(p);
                                        prog += dL;
                                    }
                                    // The closing stake is named one past the counter without
                                    // incrementing c.
                                    p = new dataPic();
                                    p.Nome = (StartNum + c - 1 + 1).ToString();
                                    p.profilo = Nome;
                                    p.tipo_profilo = Tipo;
                                    p.ptXY = elT.getPointByProg(prog, true);
                                    if (elT != null)
                                        p.link = new csiObjectLink(elT.getLink());

                                    p.Progressiva = prog;
                                    p.Parziale = dL;
                                    p.Qt = Math.Round(territorio.getZ(p.ptXY.x, p.ptXY.y, uSdM.m), 2);
                                    p.Qfp = p.ptXY.z;
                                    addPic(p);
                                }
                            }
                        }
                        else
                            return false;
                    }
                }
            }
            // Stakes can arrive out of order across alignments, so the list is sorted by
            // Progressiva.
            datiPicchetti = new List<dataPic>(datiPicchetti.OrderBy(p => p.Progressiva));
            csiSezioneTracciato.profilo = this;
            return true;
        }

        //li genero direttamente dai picchetti esistenti
        public void calcDatiPicchettiByPicchettiProfilo()
        {
            // Copies the stored stake objects of this profile, ordered by Progressiva, into
            // datiPicchetti without recalculating, apart from the grade-line case below. Symbols
            // are resolved only when set to something other than "" or "(non assegnato)".
            datiPicchetti.Clear();
            String ext = this.getExt();
            csiObject[] pics = component.getObjectsFS(csiComponent.csiType.PicchettoProfilo, "Profilo='" + filterValue(Nome) + "'", "Progressiva");
            if (pics != null)
            {
                foreach (csiPicchettoProfilo pe in pics)
                {
                    if (pe != null)
                    {
                        dataPic p = new dataPic();
                        p.Nome = pe.Nome;
                        p.Progressiva = pe.Progressiva;
                        p.Parziale = pe.Parziale;
                        p.nota = pe.Nota;
                        p.Qt = pe.Qt;
                        p.Qcp = pe.Qcp;
                        p.Qfp = pe.Qfp;
                        p.Qap = pe.Qap;
                        p.Qfs = pe.Qfs;
                        p.Codice = pe.Codice;
                        p.Pozzetto = pe.Pozzetto;
                        p.Qpz = pe.Qpz;
                        p.Qpz2 = pe.Qpz2;
                        p.h = pe.h;
                        p.hu = pe.hu;
                        p.hc = pe.hc;
                        p.Ht = pe.Ht;
                        if (!pe.Simbolo1.Equals("") && pe.Simbolo1 != "(non assegnato)")
                            p.simbolo1 = component.getStile(pe.Simbolo1);
                        if (!pe.Simbolo2.Equals("") && pe.Simbolo2 != "(non assegnato)")
                            p.simbolo2 = component.getStile(pe.Simbolo2);
                        if (!pe.Simbolo3.Equals("") && pe.Simbolo3 != "(non assegnato)")
                            p.simbolo3 = component.getStile(pe.Simbolo3);
                        p.link = new csiObjectLink(pe);
                        // At most three line values are copied, even when NumLinee is larger.
                        if (NumLinee > 0)
                        {
                            p.Ql = new double[NumLinee];
                            if (NumLinee > 0)
                                p.Ql[0] = pe.Ql1;
                            if (NumLinee > 1)
                                p.Ql[1] = pe.Ql2;
                            if (NumLinee > 2)
                                p.Ql[2] = pe.Ql3;
                        }
                        // For "prf" profiles the elevations come from the grade line covering the
                        // progressive. With Qini 50, start 100, Progressiva 140 and Pendenza -1.5,
                        // Qfp is 50 - 0.6 = 49.4. Qcp adds Hprg, Qap adds half of it, and Qfs
                        // subtracts Hsottofondo.
                        if (ext == "prf")
                        {
                            csiLivellettaProfilo lp = csiLivellettaProfilo.find(component, Nome, p.Progressiva);
                            if (lp != null)
                            {
                                double de = p.Progressiva - lp.getProgIni();
                                p.Qfp = lp.Qini + de * lp.Pendenza / 100;
                                p.Qcp = p.Qfp + lp.Hprg;
                                p.Qap = p.Qfp + lp.Hprg / 2;
                                p.Qfs = p.Qfp - lp.Hsottofondo;
                            }
                        }
                        datiPicchetti.Add(p);
                    }
                }
            }
        }

        //genera picchetti direttamente da sezioni esistenti (solo per tracciati)

        public double generaPicchettiBySezioni(csiProduct elem, int nMax, double prog)
        {

            // Creates one persisted stake per section linked to elem, ordered by Progressiva. Each
            // stake's progressive is prog + LocalProg and its partial is the gap from the previous
            // section. Elements without sections fall back to vertices. It returns the last
            // section's LocalProg, which generaPicchetti adds to its running progressive.
            csiObject[] sezs = component.getObjectsFS(csiComponent.csiType.SezioneTracciato, "LinkET='" + filterValue(elem.getLink()) + "'", "Progressiva");
            if (sezs == null || sezs.Length == 0)
                return generaPicchettiByVertici(elem, nMax, prog);
            else
            {
                double locProgPrec = 0;
                for (int i = 1; i <= sezs.Length; i++)
                {
                    csiSezioneTracciato sec = sezs[i - 1] as csiSezioneTracciato;
                    csiPicchettoProfilo pic = csiPicchettoProfilo.add(component, sec.Nome, sec.getLink(), "", sec.Nome, this.Nome, prog + sec.LocalProg, sec.LocalProg - locProgPrec);

                    point3D pum = sec.getPuntoAsse();
                    pic.setVar("X", pum.x);
                    pic.setVar("Y", pum.y);
                    pic.Qt = Math.Round(territorio.getZ(pum.x, pum.y, uSdM.m), 2);
                    pic.Qfp = pum.z;
                    locProgPrec = sec.LocalProg;
                }
                return locProgPrec;
            }
        }

        /// <summary>
        /// Creates persisted stakes for elem: internal elements between each pair of vertices, one
        /// stake per vertex, and a drop stake where the vertex has a salto. It returns the element
        /// length (3D when bLunghezze3D is set). When there are no coordinates or the stake limit
        /// is reached, it returns the incoming prog instead.
        /// </summary>
        public double generaPicchettiByVertici(csiProduct elem, int nMax, double prog)
        {
            double salto;
            double x0 = 0, y0 = 0;
            double salto_v = 0;
            csiTipologia tipo = elem.getTipologia();
            csiTipo sezTipo = null;
            // The excavation section type gives sp_posa, which is divided by 100. A parameter of
            // 15 gives 0.15.
            sezTipo = (csiTipo)component.getTipo("Sezioni scavo", elem.getVarS("TipologiaScavo"));
            int[] types = null;
            // EmissarioPunto elements are not cast to csiEMTrasporto. Every other element is, and
            // its internal elements are loaded once into elemInterni for the vertex lookups below.
            if (elem.csiType() != csiComponent.csiType.EmissarioPunto)
            {
                types = ((csiEMTrasporto)elem).getTipoElementiInterni().ToArray();
                if (types != null && types.Length > 0) //load internal elements
                {
                    (elem as csiEMTrasporto).elemInterni = ((csiEMTrasporto)elem).getElementiInterni(types);
                }
            }
            double sp_posa = 0;
            if (sezTipo != null)
                sp_posa = sezTipo.getParameter("sp_posa") / 100;
            double HSez = 0;
            double spessore = 0;
            bool aperta = false;
            // Circular and ovoid shapes take the diameter minus both walls: 0.6 with a 0.05 wall
            // gives 0.5. Rectangular, box and trapezoidal shapes take the height directly. Any
            // other shape leaves HSez and spessore at 0.
            if (tipo.Forma2D != null)
            {
                if (tipo.Forma2D.Tipo.StartsWith("Circolare") || tipo.Forma2D.Tipo.StartsWith("Ovoidale"))
                {
                    HSez = tipo.Forma2D.getDiametro(uSdM_L.m);
                    spessore = tipo.Forma2D.getSpessore(uSdM_L.m);
                    HSez -= (2 * spessore);
                }
                else if (tipo.Forma2D.Tipo.Equals("Rettangolare") || tipo.Forma2D.Tipo.Equals("Scatolare"))
                {
                    HSez = tipo.Forma2D.getAltezza(uSdM_L.m);
                    spessore = tipo.Forma2D.getSpessore(uSdM_L.m);
                }
                else if (tipo.Forma2D.Tipo.Equals("Trapezia"))
                {
                    HSez = tipo.Forma2D.getAltezza(uSdM_L.m);
                    spessore = tipo.Forma2D.getSpessore(uSdM_L.m);
                }
                aperta = tipo.Forma2D.isAperta();
            }
            point3D[] coords = elem.loadCoords(0);
            if (coords == null || coords.Length == 0) return prog;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                {
                    // Internal elements are looked up between the progressives of vertices i - 1
                    // and i.
                    double from = csiRappresentazioneMultiLinea.getProg(elem, i - 1, bLunghezze3D);
                    double to = csiRappresentazioneMultiLinea.getProg(elem, i, bLunghezze3D);
                    csiObject[] ei = null;
                    if (elem.csiType() != csiComponent.csiType.EmissarioPunto)
                        ei = ((csiEMTrasporto)elem).getElementiInterni(from, to);
                    if (ei != null && ei.Length > 0)
                    {
                        for (int j = 1; j <= ei.Length; j++)
                        {
                            c++;
                            csiProduct pe = ei[j - 1] as csiProduct;
                            csiPicchettoProfilo pic = new csiPicchettoProfilo(component);
                            pic.createDataRow();
                            pic.setDefault();
                            pic.Link = elem.getLink();
                            pic.LinkPos = pe.LinkPos;
                            pic.Nome = (StartNum + c - 1).ToString();
                            pic.setVar("Pozzetto", pe.Nome);
                            pic.Tratto = elem.Nome;
                            pic.Profilo = Nome;
                            pic.setVar("Codice", elem.Nome + ".p" + pe.Nome);
                            pic.Progressiva = prog + pe.getProg();
                            // pic_prec already holds the stake of the previous vertex, because it
                            // is reassigned at the end of every vertex iteration.
                            pic.Parziale = prog + Math.Round(pe.getProg(), 2) - pic_prec.Progressiva;
                            pic.setVar("X", x0 + pe.X);
                            pic.setVar("Y", y0 + pe.Y);
                            pic.Qt = Math.Round(territorio.getZ(x0 + pe.X, y0 + pe.Y, uSdM.m), 2);
                            //calcolo delle quote in base alla pendenza dell'ET
                            double dz = (elem as csiEMTrasporto).pendenza * pic.Parziale / 100;
                            pic.Qcp = pic_prec.Qcp - dz;
                            double Qsc = pic.Qcp - spessore - HSez;
                            pic.Qfp = Qsc - spessore;
                            pic.Qap = pic.Qcp - HSez / 2;
                            pic.Qfs = pic.Qfp - sp_posa;

                            if (component.addNewObject(pic))
                                pic_prec = pic;

                            // The drop copy keeps the same name and progressive with a zero
                            // partial. It always becomes pic_prec, even if it was not added.
                            if (pe.csiType() == csiComponent.csiType.Salto && pe.getVarD("salto") > 0)
                            {
                                double s = pe.getVarD("salto");
                                csiPicchettoProfilo picS = new csiPicchettoProfilo(component);
                                picS.createDataRow();
                                picS.setDefault();
                                picS.Link = pic.Link;
                                picS.LinkPos = pic.LinkPos;
                                picS.Nome = pic.Nome;
                                picS.Tratto = pic.Tratto;
                                picS.Profilo = pic.Profilo;
                                picS.Progressiva = pic.Progressiva;
                                picS.Parziale = 0;
                                picS.setVar("X", pic.X);
                                picS.setVar("Y", pic.Y);
                                picS.Qt = pic.Qt;
                                picS.Qcp = pic.Qcp - s;
                                picS.Qfp = pic.Qfp - s;
                                picS.Qap = pic.Qap - s;
                                picS.Qfs = pic.Qfs - s;
                                component.addNewObject(picS);
                                pic_prec = picS;
                            }
                        }
                    }
                }
                // Local progressive measured from vertex 1, so the first vertex sits at prog.
                double locProg = 0;
                if (i > 1)
                    locProg = csiRappresentazioneMultiLinea.getProg(elem, i, this.bLunghezze3D) - csiRappresentazioneMultiLinea.getProg(elem, 1, this.bLunghezze3D);
                salto = 0;
                if (elem.csiType() != csiComponent.csiType.EmissarioPunto)
                {
                    // salto_v is the height of the separate drop stake. The getNumSalti value is
                    // subtracted from this vertex's elevations.
                    salto_v = (elem as csiEMTrasporto).getSalto(i);
                    salto = ((csiEMTrasporto)elem).getNumSalti(i);
                }
                //aggiunta picchetto 
                c++;
                // c is incremented before the check, so with nMax 500 the run stops when c reaches
                // 500 and that stake is not created. -1 means no limit.
                if (nMax != -1 && c >= nMax)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile completare il profilo. Numero max picchetti: " + nMax.ToString());
                    return prog;
                }

                csiPicchettoProfilo p = new csiPicchettoProfilo(component);
                p.createDataRow();
                p.setDefault();
                p.Link = elem.getLink();
                p.LinkPos = i.ToString();
                p.Nome = (StartNum + c - 1).ToString();
                p.Tratto = elem.Nome;
                p.Profilo = Nome;
                p.Progressiva = Math.Round(prog + locProg, 2);
                p.setVar("Codice", elem.Nome + "." + i.ToString());
                int ty = 0;
                csiObject[] eig = null;
                csiEMTrasporto et = elem as csiEMTrasporto;
                if (et != null)
                {
                    string lnk = et.getLink();
                    // Only sewer and emissary segments have an end object type. The first vertex
                    // takes the first object whose Link contains the element link plus ".I", and
                    // the last vertex takes the one with ".E".
                    if (et.csiType() == csiComponent.csiType.FognaturaTratto)
                        ty = csiComponent.csiType.PozzettoFognatura;
                    else if (et.csiType() == csiComponent.csiType.EmissarioTratto)
                        ty = csiComponent.csiType.Salto;
                    if (i == 1 && ty > 0)
                        eig = component.getObjectsFS(ty, "Link LIKE '%" + filterValue(lnk) + ".I%'", "");
                    else if (i == coords.Length && ty > 0)
                        eig = component.getObjectsFS(ty, "Link LIKE '%" + filterValue(lnk) + ".E%'", "");
                    else
                        eig = null;
                    if (eig != null && eig.Length > 0)
                    {
                        p.setVar("Codice", eig[0].getName());
                        p.setVar("Pozzetto", eig[0].getName());
                    }
                    // Same vertex matching as in addNextPicchettoByElemEMT: "v" + i exactly, or
                    // "p<number>" within 0.1 of the progressive.
                    if (i > 0 && i < coords.Length)
                    {
                        if (et.elemInterni != null && et.elemInterni.Length > 0)
                        {
                            //cerco il pozzetto
                            foreach (csiObject pe in et.elemInterni)
                            {
                                if (pe.csiType() == ty)
                                {
                                    if ((pe as csiPozzetto).LinkPos.Equals("v" + i.ToString()))
                                        p.setVar("Pozzetto", pe.getName());
                                    else if ((pe as csiPozzetto).LinkPos.StartsWith("p"))
                                    {
                                        double pk = 0;
                                        try
                                        {
                                            pk = Convert.ToDouble((pe as csiPozzetto).LinkPos.Substring(1));
                                            if (Math.Abs(et.getProg(i) - pk) < 0.1)
                                                p.setVar("Pozzetto", pe.getName());
                                        }
                                        catch
                                        { }
                                    }
                                }
                            }
                        }
                    }
                    // Hydraulic values are computed for every csiEMTrasporto here, not only for
                    // emissary and channel segments.
                    p.h = et.getParamByProg(p.Progressiva, "h");
                    p.hu = et.getVarD("h") / 100;
                    p.hc = et.getVarD("hc");
                    p.Ht = p.h + Math.Pow(et.getVarD("V"), 2) / (2 * 9.81);
                }
                if (pic_prec != null)
                    p.Parziale = Math.Round(p.Progressiva - pic_prec.Progressiva, 2);
                double tx = x0 + coords[i - 1].x;
                double ty1 = y0 + coords[i - 1].y;
                p.setVar("X", tx);
                p.setVar("Y", ty1);
                if (elem.csiType() != csiComponent.csiType.EmissarioPunto)
                    p.Nota = (elem as csiEMTrasporto).getNota(tx, ty1);
                p.Qt = Math.Round(territorio.getZ(tx, ty1, uSdM.m), 2);
                // Here the vertex z is subtracted from the terrain. Qt 120.40 with z 1.5 gives Qcp
                // 118.90, and a closed section then gets Qfp = 118.90 - salto - HSez - spessore.
                p.Qcp = p.Qt - coords[i - 1].z;
                // Open sections leave out the wall thickness below the bottom.
                if (aperta)
                {
                    p.Qfp = p.Qcp - salto - HSez;
                    p.Qap = p.Qcp - salto - HSez / 2;
                }
                else
                {
                    p.Qfp = p.Qcp - salto - HSez - spessore;
                    p.Qap = p.Qcp - salto - HSez / 2;
                }
                p.Qfs = p.Qfp - sp_posa;

                // Piezometric values only for Tipo 2, with the same one-or-two-value format as
                // above.
                if (Tipo == 2 && et != null)
                {
                    //calcolo linea piezometrica
                    string piezo = et.getProgInfo(p.Progressiva - prog, "piezo");
                    if (!piezo.Equals("") && !piezo.Contains(";"))
                    {
                        p.Qpz = ExtConvert.ToDouble(piezo); p.Qpz2 = p.Qpz;
                    }
                    else if (!piezo.Equals(""))
                    {
                        string[] pps = piezo.Split(';');
                        if (pps != null && pps.Length == 2)
                        {
                            p.Qpz = ExtConvert.ToDouble(pps[0]);
                            p.Qpz2 = ExtConvert.ToDouble(pps[1]);
                        }
                    }
                }
                //elimino i picchetti 
                if (pic_prec != null && p.Equal(pic_prec, RisDistanze, RisQuote))
                {
                    // A stake equal to the previous one within RisDistanze and RisQuote is not
                    // saved and gives its number back. pic_prec still moves to it at the end of
                    // the iteration.
                    c--;
                }
                else
                {
                    // A saved stake at the same progressive as the previous one takes the previous
                    // number plus "a", and the counter steps back.
                    component.addNewObject(p);
                    if (pic_prec != null && p.EqualProg(pic_prec, RisDistanze))
                    {
                        p.Nome = (StartNum + c - 1 - 1).ToString() + "a";
                        c--;
                    }
                }
                //salto
                if (salto_v > 0)
                {
                    // The drop stake is named after the vertex with an "s" suffix and sits at the
                    // same progressive. pic_prec stays on the vertex stake, not on this one.
                    csiPicchettoProfilo picS = new csiPicchettoProfilo(component);
                    picS.createDataRow();
                    picS.setDefault();
                    picS.Link = elem.getLink();
                    picS.LinkPos = p.LinkPos;
                    picS.Nota = p.Nota + " salto=" + salto_v.ToString() + "m";
                    picS.Nome = p.Nome + "s";
                    picS.Tratto = elem.Nome;
                    picS.Profilo = Nome;
                    picS.Progressiva = p.Progressiva;
                    picS.Parziale = 0;
                    picS.Qt = p.Qt;
                    picS.Qcp = p.Qcp - salto_v;
                    picS.Qfp = p.Qfp - salto_v;
                    picS.Qap = p.Qap - salto_v;
                    picS.Qfs = p.Qfs - salto_v;
                    component.addNewObject(picS);
                }
                pic_prec = p;
            }
            // The caller adds this length to prog, so the next element starts where this one ends.
            return csiRappresentazioneMultiLinea.getLunghezza(elem, bLunghezze3D);
        }

        /// <summary>
        /// Entry point for persisted stakes. It resets the shared counter, progressive and previous
        /// stake, deletes this profile's existing stakes, then generates stakes element by element.
        /// At the end it stores the total length.
        /// </summary>
        public void generaPicchetti()
        {
            c = 0;
            prog = 0;

            component.addMessage("GENERAZIONE PICCHETTI");

            int nMax = component.getNumMaxObjects(csiComponent.csiType.PicchettoProfilo);
            //cancella i vecchi 
            component.clearData(csiComponent.csiType.PicchettoProfilo, "Profilo", Nome);
            pic_prec = null;
            //per ogni Elemento genero i picchetti
            foreach (csiObjectInSelection os in Elementi)
            {
                csiObject o = os.getCsiObject(component);
                // Margine elements are skipped entirely.
                if (o != null && o.csiType() != csiComponent.csiType.Margine)
                {
                    csiProduct k = (csiProduct)o;
                    if (k.csiType() != csiComponent.csiType.Sistemazione)
                    {
                        // Exceptions from reading the variable are swallowed, and only a missing
                        // value is reported. bSezioniScavo is only ever set to true in this
                        // method.
                        try
                        {
                            if (!k.getVarS("TipologiaScavo").Equals(""))
                            {
                                bSezioniScavo = true;
                            }
                            else
                            {
                                component.addMessage("Sezione di scavo non presente in: " + k.Nome);
                            }
                        }
                        catch
                        { }
                    }
                    else
                    {
                        try
                        {
                            if (!k.getVarS("SezioneTipo").Equals(""))
                            {
                                bSezioniScavo = true;
                            }
                            else
                            {
                                component.addMessage("Sezione tipo non presente in: " + k.Nome);
                            }
                        }
                        catch
                        { }
                    }
                    // Section-based generation is used when GenerazionePic is "Sezioni" or Tipo is
                    // 4. Otherwise stakes follow the vertices.
                    if (GenerazionePic.Equals("Sezioni") || this.Tipo == 4)
                    {
                        prog += generaPicchettiBySezioni(k, nMax, prog);//genero i picchetti per sezioni
                    }
                    else
                    {
                        prog += generaPicchettiByVertici(k, nMax, prog); //genero i picchetti per vertici                        
                    }
                    // Rounding after each element keeps the running progressive at 2 decimals.
                    prog = Math.Round(prog, 2);
                }
            }
            this.setVar("Lunghezza", prog);
            component.addMessage("Numero di picchetti: " + component.getDataCount(csiComponent.csiType.PicchettoProfilo, "Profilo", this.Nome).ToString());
            component.addMessage("Ltotale: " + prog.ToString("0.##") + " m");
            // The warning is skipped for Tipo 3.
            if (!this.bSezioniScavo && Tipo != 3)
                component.addMessage("ATTENZIONE NON SONO PRESENTI SEZIONI DI SCAVO ASSEGNATE!");
        }
    }
}
