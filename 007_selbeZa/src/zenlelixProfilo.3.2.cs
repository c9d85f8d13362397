/*
 * Builds the list of stakes (dataPic) for a longitudinal profile from the vertices of the line
 * elements in Elementi. Each stake gets a progressive, a partial, a ground level and the pipe
 * levels derived from it. calcDatiPicchettiByVertici walks each element's vertices in order and
 * hands every stake to addPic. Along the way it inserts extra stakes for internal pozzetti, for
 * crossings with the polylines in ElementiT and for drops, and calls calcQuotePic to turn ground
 * level and vertex depth into stacked levels by element type. calcDatiPicchettiByVerticiNew does
 * the same reset and per-element setup, but it picks the walking direction from the distance to
 * dataPic.pic_prec and delegates each vertex to addNextPicchettoByElemEMT. Both methods clear
 * datiPicchetti first, share the static dataPic.ints and carry the running progressive prg from
 * one element to the next.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Fornisce le proprietà e metodi di base per la grafica AutoCAD di test e/o scavi.
    /// </summary>
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline
    {
        /// <summary>
        /// aggiunge i dati di un picchetto al profilo (calcola le quota s.picchetto e fondo piano, la profondità, ...)
        /// a partire dall'elemento multilinea indicato.
        /// </summary>
        /// <param name="pic">dati del picchetto</param>
        /// <param name="elem">elemento al quale faccia riferimento il picchetto</param>
        /// <param name="z">dislivello rispetto al primo vertice dell'elemento</param>
        void calcQuotePic(ref dataPic pic, zenlelixObject elem, double z, double hSalti)
        {
            // Defaults apply when the element matches none of the branches below: a 1 m section
            // with 0.8 m net height and a 0.1 m wall, consistent since 1 = 0.8 + 2·0.1.
            double sp_posa = 0, altezza = 1, altezzaNetta=0.8, spessore=0.1;
            // Only a transport element with a Forma2D replaces this value, and the type-115 level
            // formulas choose their branch from it.
            string tipo="Circolare";
            //recupera spessore di posa, altezza e spessore del tubo
            if (elem.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixEMTrasporto")))
            {
                // Reached only when IsSubclassOf matched, which is true for derived types only, so
                // an instance of exactly zenlelixEMTrasporto goes on to the zenlelixType tests
                // instead.
                zenlelixEMTrasporto emt = elem as zenlelixEMTrasporto;
                // The scavo parameter sp_posa is divided by 100, so 15 becomes 0.15; without a
                // scavo type sp_posa stays 0 and Qfs ends up equal to Qfp.
                if (emt.getTipologiaScavo() != null)
                    sp_posa = emt.getTipologiaScavo().getParameter("sp_posa") / 100;
                // When the Forma2D is null the defaults above stay in force, including tipo
                // "Circolare".
                zenlelixForma2D f2d=emt.getTipologia().Forma2D;
                if (f2d != null)
                {
                    // All sizes are requested in metres (uSdM_L.m) because they are subtracted
                    // directly from the levels.
                    altezza = f2d.getAltezza(uSdM_L.m);
                    altezzaNetta = f2d.getAltezzaNetta(uSdM_L.m);
                    spessore=f2d.getSpessore(uSdM_L.m);
                    tipo = f2d.Tipo;
                }
            }
            else if (elem.zenlelixType()== 1106)
            {
                // The diameter is divided by 1000, so 600 gives altezza 0.6 and altezzaNetta 0.6 -
                // 2·0.1 = 0.4.
                altezza = elem.getVarD("diameter") / 1000;
                spessore = 0.1;
                altezzaNetta = altezza - 2 * spessore;
            }
            else if (elem.zenlelixType() == 1002)
            {
                // Same rule, reading the variable Diametro: 800 gives altezza 0.8 and altezzaNetta
                // 0.6.
                altezza = elem.getVarD("Diametro") / 1000;
                spessore = 0.1;
                altezzaNetta = altezza - 2 * spessore;
            }
            // The branches below test zenlelixType again, independently of the branches above. For
            // example, a type-115 element that is not a transport subclass keeps tipo "Circolare"
            // and the default sizes.
            if (elem.zenlelixType() == 115)          //fognatura
            {
                // Qcp lies z below the ground level Qt and is lowered further by hSalti; e.g. Qt
                // 100, z 1.5 and hSalti 0.2 give Qcp 98.3.
                pic.Qcp = pic.Qt - z - hSalti;
                // Closed shapes stack wall, net height and wall below Qcp: with spessore 0.1,
                // altezzaNetta 0.8 and sp_posa 0.15, Qsc = 97.4, Qfp = 97.3, Qap = 98.3 - 0.1 -
                // 0.4 = 97.8 and Qfs = 97.15.
                if (tipo.StartsWith("Circolare") || tipo.StartsWith("Ovoidale") || tipo.StartsWith("Scatolare"))
                {
                    pic.Qsc = pic.Qcp - spessore - altezzaNetta;
                    pic.Qfp = pic.Qsc - spessore;
                    pic.Qap = pic.Qcp - spessore - altezzaNetta/2;
                    pic.Qfs = pic.Qfp - sp_posa;
                }
                else if (tipo.StartsWith("Rettangolare") || tipo.StartsWith("Trapezia"))
                {
                    // Open shapes use the full altezza with no top wall, placing Qsc altezza below
                    // Qcp and Qap halfway. A tipo matching neither list leaves only Qcp set.
                    pic.Qsc = pic.Qcp - altezza;
                    pic.Qfp = pic.Qsc - spessore;
                    pic.Qap = pic.Qcp - altezza/2;
                    pic.Qfs = pic.Qfp - sp_posa;
                }
            }
            else if (elem.zenlelixType() == 124)     //fognatura in pressione
            {
                // Pressure sewers use the outer altezza and ignore tipo: Qt 100, z 1.2, hSalti 0,
                // spessore 0.1 and altezza 1 give Qcp 98.8, Qsc 97.7, Qfp 97.6 and Qap 98.3.
                pic.Qcp = pic.Qt - z - hSalti;
                pic.Qsc = pic.Qcp - spessore - altezza;
                pic.Qfp = pic.Qsc - spessore;
                pic.Qap = pic.Qcp - altezza/2;
                pic.Qfs = pic.Qfp - sp_posa;
            }
            else if (elem.zenlelixType() == 127)     //canale
            {
                // For channels z is measured down to Qsc and the levels build upward, without
                // hSalti: Qt 100, z 2, altezza 1.5 and spessore 0.1 give Qsc 98, Qfp 97.9, Qcp
                // 99.5 and Qap 98.75.
                pic.Qsc = pic.Qt - z;
                pic.Qfp = pic.Qsc - spessore;
                pic.Qcp = pic.Qsc + altezza;
                pic.Qap = pic.Qcp - altezza / 2;
                pic.Qfs = pic.Qfp - sp_posa;
            }
            else if (elem.zenlelixType() == 192)     //sfioratori
            {
                // Leaves pic untouched, so its levels keep whatever the caller had set.
                return;
            }
            else if (elem.zenlelixType() == 1106)    //rdP
            {
                // Same stacking as type 124 but without hSalti, using the diameter-derived sizes:
                // diameter 600, Qt 50 and z 1 give Qcp 49, Qsc 48.3, Qfp 48.2 and Qap 48.7.
                pic.Qcp = pic.Qt - z;
                pic.Qsc = pic.Qcp - spessore - altezza;
                pic.Qfp = pic.Qsc - spessore;
                pic.Qap = pic.Qcp - altezza / 2;
                pic.Qfs = pic.Qfp - sp_posa;
            }
            else if (elem.zenlelixType() == 1002)    //Riv.Dac
            {
                // Same formulas as the type-1106 branch, fed by the Diametro-based sizes.
                pic.Qcp = pic.Qt - z;
                pic.Qsc = pic.Qcp - spessore - altezza;
                pic.Qfp = pic.Qsc - spessore;
                pic.Qap = pic.Qcp - altezza / 2;
                pic.Qfs = pic.Qfp - sp_posa;
            }
        }


        /// <summary>
        /// Calcola le quote dei picchetti da posizionare nel profilo a partire dalle progressive dei vertici
        /// del tratto EMT indicato.
        /// </summary>
        public void calcDatiPicchettiByVertici()
        {
            dataPic pic;
            // prg is the progressive at the start of the current element; it begins at StartProg
            // and advances by each element's length after its vertices. sv_prg is never advanced.
            double prg = StartProg, sv_prg = StartProg;
            // num counts stakes across all elements, and names are StartNum - 1 + num, so with
            // StartNum 1 the fifth counted stake is named "5".
            int num = 0;
            point3D pt0;
            point3D[] pts = null;
            // dX and dY stay 0, so terrain lookups use the vertex coordinates unchanged.
            double dX = 0, dY = 0;
            // The terrain is fetched once from the component and kept in the field for later
            // calls.
            if (territorio == null)
                territorio = (zenlelixTerritorio)component.getTerritorio();
            // A value of -1 turns off the stake limit that is checked after each element.
            int num_max = component.getNumMaxObjects(467);
            //resetta l'insieme dei dati del profilo
            if (datiPicchetti == null)
                datiPicchetti = new List<dataPic>();
            else
                datiPicchetti.Clear();
            // Without Elementi there is nothing to walk: the message is shown for every profile
            // type except 9, and datiPicchetti is left empty.
            if (Elementi == null)
            {
                if (!(Tipo == 9))
                    zenlelixActionCommand.ShowMessage(component, this, "Il profilo è errato");
                return;
            }
            foreach (zenlelixObjectInSelection cis in Elementi)
            {
                // Per-element settings are reset here so that sizes and fittings from one element
                // never carry into the next.
                zenlelixObject[] fittings = null;
                int tipoFitt = 0;
                double dH = 0, spessore = 0, altezza = 0;
                double sp_posa = 0;
                string code = "?";
                string link = "";
                zenlelixEMTrasporto emt = null;
                zenlelixTipologia tipo = null;
                zenlelixForma2D f2D = null;

                if (cis == null)    //non dovrebbe mai esistere !!!
                {
                    continue;
                }
                zenlelixObject elem = cis.getZenlelixObject(component);
                // This is a direct cast, so an element that does not implement IZenlelixPolyline
                // throws here instead of being skipped. The null check only catches a null
                // element.
                IZenlelixPolyline cp = (IZenlelixPolyline)elem;
                if (cp == null)
                {
                    continue;
                }
                // code prefixes each vertex stake's Codice; e.g. Nome "T1" gives "T1.3" for the
                // third vertex.
                code = elem.getVarS("Nome");
                if (elem.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixEMTrasporto")))
                {
                    // tipoFitt is the zenlelixType of the end fittings searched later: 143 for
                    // type 124, 116 for type 115, and 0 (no search) otherwise.
                    emt = (zenlelixEMTrasporto)cp;
                    if (emt.zenlelixType() == 124) tipoFitt = 143;       //fognatura in pressione
                    else if (emt.zenlelixType() == 115) tipoFitt = 116;  //fognatura
                    tipo = emt.getTipologia();
                    f2D = tipo.Forma2D;
                    // An element without Forma2D is skipped entirely: it gets no stakes, and prg
                    // is not advanced by its length.
                    if (f2D == null)
                    {
                        continue;
                    }
                    // Only circular and oval shapes get a height here; other shapes keep altezza
                    // 0, which then feeds the internal-pozzetto stake levels.
                    altezza = 0;
                    spessore = f2D.getSpessore(uSdM_L.m);
                    if (f2D.Tipo.StartsWith("Circolare") || f2D.Tipo.StartsWith("Ovoidale"))
                        altezza = f2D.getAltezzaNetta(uSdM_L.m);
                    if (emt.getTipologiaScavo() != null)
                        sp_posa = emt.getTipologiaScavo().getParameter("sp_posa") / 100;
                    dH = 0;
                    link = emt.getLink();
                    // Internal elements of the listed types are cached on emt.elemInterni for the
                    // vertex naming loop further down.
                    int[] tipi = emt.getTipoElementiInterni().ToArray();
                    if (tipi != null && tipi.Length > 0)
                        emt.elemInterni = emt.getElementiInterni(tipi);
                }
                else if (elem.zenlelixType() == 1106)
                {
                    // Types 1106 and 1002 use fixed sizes in this method and get no fittings
                    // search, since tipoFitt stays 0.
                    altezza = 1;
                    spessore = 0.2;
                    dH = 0;
                    link = elem.getLink();
                }
                else if (elem.zenlelixType() == 1002)
                {
                    altezza = 1;
                    spessore = 0.2;
                    dH = 0;
                    link = elem.getLink();
                }
                //richiama estrazione coordinate vertici
                pts = cp.loadCoords(0);
                if (pts == null || pts.Length == 0)
                {
                    continue;
                }
                pt0 = pts[0];
                double dist, sviluppo = 0, tratto = 0;
                double lunghezza = cp.getLunghezza(false);
                // prevPic tracks the last stake accepted for this element, and partials and slope
                // drops are measured from it.
                dataPic prevPic = null;
                // The shared dataPic.ints is cleared for each element and rebuilt only when
                // ElementiT exists.
                dataPic.ints = null;
                // Single quotes are doubled so the link can sit inside the quoted LIKE pattern;
                // e.g. a'b becomes a''b.
                string linkFiltro = (link ?? "").Replace("'", "''");

                //cerca eventuali punti di intersezione con le polilinee, 
                if (ElementiT != null)
                {
                    dataPic.ints = new Dictionary<string, double[]>();

                    foreach (zenlelixObjectInSelection zenlelixT in ElementiT)
                    {
                        zenlelixObject objT = zenlelixT.getZenlelixObject(component);
                        if (objT != null)
                        {
                            point3D[] ptsT = objT.loadCoords(0);
                            // Each crossing polyline contributes the progressives at which it
                            // meets this element. Dictionary.Add throws if two crossing objects
                            // have the same link.
                            double[] ints = geometry.intersezioniPolilineaConPoligono(pts, ptsT);
                            if (ints != null && ints.Length != 0)
                                dataPic.ints.Add(objT.getLink(), ints);
                        }
                    }
                }
                if (!(dH == 180))
                {
                    // Vertices are 1-based here: i runs from 1 to pts.Length, and pts[i - 1] is
                    // the current vertex.
                    for (int i = 1; i <= pts.Length; i++)
                    {
                        double prog0=0, prog1 = 0;
                        // prog0 and prog1 bound the segment leaving vertex i. At the last vertex
                        // both equal its progressive, so the half-open crossing test below matches
                        // nothing there.
                        if (i < pts.Length)
                        {
                            prog0 = cp.getProg(i, false);
                            prog1 = cp.getProg(i + 1, false);
                        }
                        else
                        {
                            prog0 = prog1 = cp.getProg(i, false);
                        }
                        //per le sole EMT occorre considerare eventuali punti interni sui quali occorre creare picchetti
                        if (emt != null && i>1)
                        {
                            // For transport elements after the first vertex, the range becomes the
                            // segment arriving at vertex i, so internal pozzetti between vertices
                            // i-1 and i are staked before vertex i's own stake.
                            prog0 = zenlelixRappresentazioneMultiLinea.getProg(emt, i - 1, false);
                            prog1 = zenlelixRappresentazioneMultiLinea.getProg(emt, i, false);
                            //crea un picchetto per ogni pozzetto interno     
                            zenlelixObject[] objs = emt.getElementiInterni(prog0, prog1);
                            if (objs != null && objs.Length > 0)
                            {
                                for (int k = 1; k <= objs.Length; k++)
                                {
                                    // num is incremented before the type check, so an internal
                                    // object that is not a zenlelixProduct still uses up a name
                                    // number.
                                    num++;
                                    zenlelixProduct pozz = objs[k - 1] as zenlelixProduct;
                                    if (pozz == null)
                                    {
                                        continue;
                                    }
                                    pic = new dataPic();
                                    pic.Nome = (StartNum - 1 + num).ToString();
                                    pic.Pozzetto = pozz.Nome;
                                    pic.profilo = Nome;
                                    pic.ptXY = new point3D(pozz.X, pozz.Y);
                                    if (emt != null)
                                        pic.link = new zenlelixObjectLink(emt.getLink());
                                    pic.Codice = code + ".p" + pozz.Nome;
                                    pic.Progressiva = prg + pozz.getProg();
                                    // Partials are measured from the last accepted stake, with the
                                    // pozzetto progressive rounded to 2 decimals.
                                    pic.Parziale = prg + Math.Round(pozz.getProg(), 2) - prevPic.Progressiva;
                                    pic.SvProgressiva = sv_prg + pozz.getProg();
                                    pic.SvParziale = sv_prg + Math.Round(pozz.getProg(), 2) - prevPic.SvProgressiva;

                                    pic.Qt = Math.Round(territorio.getZ(dX + pozz.X, dY + pozz.Y, uSdM.m, false), 2);
                                    // Qcp follows the slope from the previous stake: pendenza 0.5
                                    // and Parziale 20 give dh = 0.005·20 = 0.1, so Qcp 98.3
                                    // becomes 98.2. The other levels then stack below it as in the
                                    // pressure branch of calcQuotePic.
                                    double dh = (emt.pendenza / 100) * pic.Parziale;
                                    pic.Qcp = prevPic.Qcp - dh;
                                    pic.Qsc = pic.Qcp - spessore - altezza;
                                    pic.Qfp = pic.Qsc - spessore;
                                    pic.Qap = pic.Qcp - altezza /2 ;
                                    pic.Qfs = pic.Qfp - sp_posa;

                                    // prevPic moves only when addPic accepts the stake.
                                    if (addPic(pic))
                                    {
                                        prevPic = pic;
                                    }

                                    //se il pozzetto contiene un salto si inserisce un picchetto con la quota pre-salto e
                                    //un picchetto con la quota post-salto (stessa progressiva e nessun progressivo parziale -- valori a 0 !!!)
                                    if (pozz.zenlelixType() == 116 && pozz.getVarD("salto") > 0)
                                    {
                                        // A type-116 pozzetto with salto 0.5 adds an unnamed
                                        // second stake at the same progressive, with every level
                                        // 0.5 lower and partials 0. That stake becomes prevPic
                                        // whether or not addPic accepts it.
                                        double dS = pozz.getVarD("salto");
                                        dataPic newpic2 = new dataPic();
                                        newpic2.nota = pic.nota + " salto=" + dS.ToString() + "m";
                                        newpic2.Nome = "";
                                        newpic2.Progressiva = pic.Progressiva;
                                        newpic2.Parziale = 0;
                                        newpic2.SvProgressiva = pic.SvProgressiva;
                                        newpic2.SvParziale = 0;
                                        newpic2.Qt = pic.Qt;
                                        newpic2.Qcp = pic.Qcp - dS;
                                        newpic2.Qfp = pic.Qfp - dS;
                                        newpic2.Qsc = pic.Qsc - dS;
                                        newpic2.Qap = pic.Qap - dS;
                                        newpic2.Qfs = pic.Qfs - dS;
                                        newpic2.Qsc = pic.Qsc - dS;
                                        addPic(newpic2);
                                        prevPic = newpic2;
                                    }
                                }
                            }
                        }

                        dist = 0;
                        num++;
                        pic = new dataPic();
                        pic.Nome = (StartNum - 1 + num).ToString();
                        pic.profilo = Nome;
                        pic.tipo_profilo = Tipo;
                        pic.ptXY = new point3D(pts[i - 1]);
                        if (emt != null)
                            pic.link = new zenlelixObjectLink(emt.getLink());
                        // Vertex stakes are coded code.i, and the first and last vertex may take
                        // the name of a matching fitting instead.
                        pic.Codice = code + "." + i.ToString();
                        //nel caso dei fittings provvede a completare la stringa del codice e del pozzetto
                        if (i == 1 && tipoFitt > 0)
                            fittings = component.getObjectsFS(tipoFitt, "Link LIKE '%" + linkFiltro + ".I%'", "");
                        else if (i == pts.Length && tipoFitt > 0)
                            fittings = component.getObjectsFS(tipoFitt, "Link LIKE '%" + linkFiltro + ".E%'", "");
                        else
                            fittings = null;
                        if (fittings != null && fittings.Length > 0)
                        {
                            pic.Codice = fittings[0].getName();
                            pic.Pozzetto = fittings[0].getName();
                        }
                        if (emt != null)
                            if (i > 0 && i < pts.Length && emt.elemInterni != null && emt.elemInterni.Length > 0)
                            {
                                // An interior vertex takes the name of an internal element of type
                                // tipoFitt whose LinkPos is "v" plus the vertex index, or "p" plus
                                // a progressive within 0.1 of the vertex progressive. Later
                                // matches overwrite earlier ones.
                                foreach (zenlelixObject o in emt.elemInterni)
                                    if (o.zenlelixType() == tipoFitt)
                                        if ((o as zenlelixPozzetto).LinkPos.Equals("v" + i.ToString()))
                                            pic.Pozzetto = o.getName();
                                        else if ((o as zenlelixPozzetto).LinkPos.StartsWith("p"))
                                        {
                                            double dProg = 0;
                                            try
                                            {
                                                // The text after "p" is read as a progressive, so
                                                // "p125" matches a vertex at 125.05. A tail that
                                                // fails to parse leaves Pozzetto unchanged.
                                                dProg = Convert.ToDouble((o as zenlelixPozzetto).LinkPos.Substring(1));
                                                if (Math.Abs(emt.getProg(i, false) - dProg) < 0.1)
                                                    pic.Pozzetto = o.getName();
                                            }
                                            catch { }
                                        }
                            }
                        // The progressive adds the element's start prg to the vertex progressive.
                        // SvProgressiva instead uses the true flag of getProg and starts from
                        // sv_prg.
                        pic.Progressiva = prg + zenlelixRappresentazioneMultiLinea.getProg(elem, i, false);
                        pic.SvProgressiva = sv_prg + zenlelixRappresentazioneMultiLinea.getProg(elem, i, true);
                        // The first vertex gets no partial. Later vertices measure from prevPic,
                        // which may be a pozzetto, crossing or drop stake.
                        if (i > 1)
                        {
                            pic.Parziale = pic.Progressiva - prevPic.Progressiva;
                            pic.SvParziale = pic.SvProgressiva - prevPic.SvProgressiva;
                        }
                        double xPic = dX + pts[i - 1].x;
                        double yPic = dY + pts[i - 1].y;
                        if (emt != null)
                            pic.nota = emt.getNota(xPic, yPic);
                        // When no terrain exists, the ground level falls back to 0 for type 1106
                        // and to the element's own getQt for type 1002.
                        if (territorio != null)
                            pic.Qt = Math.Round(territorio.getZ(xPic, yPic, uSdM.m, false), 2);
                        else if (elem.zenlelixType() == 1106)
                            pic.Qt = 0;
                        else if (elem.zenlelixType() == 1002)
                            pic.Qt = (elem as zenlelixRDTratto).getQt(pic.Progressiva);

                        //posiziona i parziali
                        double dzSalto = 0;
                        // getNumSalti(i) is passed to calcQuotePic as hSalti, which lowers Qcp for
                        // elements of type 115 and 124.
                        if (emt != null) dzSalto = emt.getNumSalti(i, false);
                        if (emt != null && 
                            (emt.zenlelixType() == 115 ||        //fognatura
                            emt.zenlelixType() == 127))          //canale
                        {
                            // Hydraulic values are filled for gravity sewers and channels. hu
                            // divides the h variable by 100, and Ht adds the velocity head
                            // V²/(2·9.81) to h; e.g. V 2 adds 4/19.62 ≈ 0.204.
                            pic.h = emt.getParamByProg(pic.Progressiva, "h");
                            pic.hu = emt.getVarD("h")/100;
                            pic.hc = emt.getVarD("hc");
                            pic.Ht = pic.h + Math.Pow(emt.getVarD("V"), 2) / (2 * 9.81);
                        }
                        // The vertex z is passed as the depth below ground, and calcQuotePic fills
                        // the levels according to the element type.
                        calcQuotePic(ref pic, elem, pts[i - 1].z, dzSalto);
                        if (emt != null && emt.zenlelixType() == 124)    //fognatura in pressione
                        {
                            // The piezometric info is looked up with the progressive local to the
                            // element. One value sets both Qpz and Qpz2, a pair like "95;94" sets
                            // them separately, and any other count of parts leaves them unset.
                            string strQpz = emt.getProgInfo(pic.Progressiva - prg, "piezo");
                            if (!strQpz.Equals("") && !strQpz.Contains(";"))
                            {
                                pic.Qpz = ExtConvert.ToDouble(strQpz);
                                pic.Qpz2 = pic.Qpz;
                            }
                            else if (!strQpz.Equals(""))
                            {
                                string[] picZ = strQpz.Split(';');
                                if (picZ != null && picZ.Length == 2)
                                {
                                    pic.Qpz = ExtConvert.ToDouble(picZ[0]);
                                    pic.Qpz2 = ExtConvert.ToDouble(picZ[1]);
                                }
                            }
                        }

                        // Confluences are set only at the element's first and last vertex.
                        if (bConfluenze)
                            if (i == 1 || i == pts.Length)
                                setConfluenzeProfili(pic, 1.0);
                        // A rejected stake gives its number back. An accepted stake at the
                        // element's start progressive (rounded to 2 decimals) is renamed as the
                        // previous number plus "a", e.g. "7a", and num steps back so the next
                        // stake is "8".
                        if (!addPic(pic))
                            num--;
                        else if (num>1 && Math.Round(prg,2) == Math.Round(pic.Progressiva, 2))
                        {
                            pic.Nome = ((StartNum - 1 + num - 1).ToString()) + "a";
                            num--;
                        }
                        // prevPic moves to the vertex stake even when addPic rejected it.
                        prevPic = pic;
                        //completa con altri picchetti se esistono salti rilevati sulle intersezioni tra elemento
                        //di scavo e tratto corrente di elemento EMT

                        if (dataPic.ints != null && dataPic.ints.Count > 0)
                        {
                            List<string> keys;
                            foreach (KeyValuePair<string, double[]> kv in dataPic.ints)
                            {
                                // The crossing object is cast to zenlelixProduct so its Z can be
                                // read at the crossing point.
                                zenlelixProduct intElem = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, kv.Key);
                                foreach (double p in kv.Value)
                                {
                                    // Crossings in [prog0, prog1) get a stake whose Progressiva is
                                    // p itself and whose Parziale is measured from prog0; e.g.
                                    // prog0 40 and p 46.5 give 6.5.
                                    if (p >= prog0 && p < prog1)
                                    {
                                        dataPic picInt = new dataPic();
                                        picInt.nota = prevPic.nota;
                                        picInt.Nome = "";
                                        picInt.Progressiva = p;
                                        picInt.SvProgressiva = p;
                                        picInt.Parziale = p - prog0;
                                        picInt.SvParziale = p - prog0;
                                        picInt.ptXY = zenlelixRappresentazioneMultiLinea.getPointByProg((zenlelixProduct)cp, p, false);
                                        picInt.Qt = Math.Round(territorio.getZ(picInt.ptXY.x, picInt.ptXY.y, uSdM.m, false), 2);
                                        // With Tipo > 0 the crossing stake copies prevPic's
                                        // levels. Otherwise only Qfp is set, to the crossing
                                        // object's Z, and the other levels stay 0.
                                        if (Tipo > 0)     //un profilo non ortogonale all'elemento di scavo (da elementi)
                                        {
                                            picInt.Qcp = prevPic.Qcp;
                                            picInt.Qfp = prevPic.Qfp;
                                            picInt.Qsc = prevPic.Qsc;
                                            picInt.Qap = prevPic.Qap;
                                            picInt.Qfs = prevPic.Qfs;
                                            picInt.Qsc = prevPic.Qsc;
                                        }
                                        else    //è un profilo ortogonale e tale resterà (tanto porzioni uguali di elemento di scavo si intersecheranno 
                                        {   //su due punti vicinissimi)
                                            picInt.Qcp = 0;
                                            picInt.Qfp = intElem.getZ(picInt.ptXY.x, picInt.ptXY.y);
                                            picInt.Qsc = 0;
                                            picInt.Qap = 0;
                                            picInt.Qfs = 0;
                                            picInt.Qsc = 0;
                                        }

                                        // qints records the crossing object's Z under its link.
                                        picInt.qints = new Dictionary<string, double>();
                                        picInt.qints.Add(kv.Key, intElem.getZ(picInt.ptXY.x, picInt.ptXY.y));
                                        if (addPic(picInt))
                                        {
                                            prevPic = picInt;
                                        }
                                    }
                                }
                            }
                            //elimina le intersezioni comprese tra progressiva considerata e progressiva del vertice
                            keys = new List<string>(dataPic.ints.Keys);
                            // The keys are copied first so that removeInts, called with prog1 for
                            // every key, can change dataPic.ints while they are walked.
                            foreach (string key in keys)
                                dataPic.removeInts(key, prog1);
                        }

                        //se nella tratta corrente c'è un salto verso valle o verso monte, si inserisce nel profilo un picchetto
                        //che rappresenta la quota a monte del salto, quindi viene incrementato la posizione del picchetto di una
                        //misura pari al salto
                        if (emt != null) 
                            dist = emt.getSalto(i);
                        // A drop at vertex i (getSalto) adds an unnamed stake at the same
                        // progressive with every level lowered by it; e.g. dist 0.3 turns Qcp 98.2
                        // into 97.9. It becomes prevPic only if accepted.
                        if (dist > 0)
                        {
                            dataPic newpic = new dataPic();
                            newpic.nota = pic.nota + " salto=" + dist.ToString() + "m";
                            newpic.Nome = "";
                            newpic.Progressiva = pic.Progressiva;
                            newpic.Parziale = 0;
                            newpic.SvProgressiva = pic.SvProgressiva;
                            newpic.SvParziale = 0;
                            newpic.Qt = pic.Qt;
                            newpic.Qcp = pic.Qcp - dist;
                            newpic.Qfp = pic.Qfp - dist;
                            newpic.Qsc = pic.Qsc - dist;
                            newpic.Qap = pic.Qap - dist;
                            newpic.Qfs = pic.Qfs - dist;
                            newpic.Qsc = pic.Qsc - dist;
                            if (addPic(newpic))
                                prevPic = newpic;
                        }
                    }
                }
                else
                {
                    //percorso a ritroso dei vertici: la progressiva è lo sviluppo cumulato dei tratti
                    for (int i = pts.Length; i >= 1; i--)
                    {
                        dist = 0;
                        if (i < pts.Length)
                            tratto = geometry.getDist(pts[i - 1], pts[i], !bLunghezze3D);
                        sviluppo += tratto;
                        num++;
                        pic = new dataPic();
                        pic.Nome = (StartNum - 1 + num).ToString();
                        pic.profilo = Nome;
                        pic.tipo_profilo = Tipo;
                        pic.ptXY = new point3D(pts[i - 1]);
                        pic.link = new zenlelixObjectLink(emt.getLink());
                        pic.Codice = code + "." + i.ToString();
                        if (i == 1 && tipoFitt > 0)
                            fittings = component.getObjectsFS(tipoFitt, "Link LIKE '%" + linkFiltro + ".I%'", "");
                        else if (i == pts.Length && tipoFitt > 0)
                            fittings = component.getObjectsFS(tipoFitt, "Link LIKE '%" + linkFiltro + ".E%'", "");
                        else
                            fittings = null;
                        if (fittings != null && fittings.Length > 0)
                            pic.Codice = fittings[0].getName();
                        pic.Progressiva = prg + sviluppo;
                        pic.Parziale = sviluppo;
                        double xPic = dX + pts[i - 1].x;
                        double yPic = dY + pts[i - 1].y;
                        if (emt != null)
                            pic.nota = emt.getNota(xPic, yPic);
                        pic.Qt = Math.Round(territorio.getZ(xPic, yPic, uSdM.m, false), 2);
                        if (elem.zenlelixType() == 127)     //canale
                        {
                            pic.Qsc = pic.Qt - pts[i - 1].z;
                            pic.Qfp = pic.Qsc - f2D.getSpessore(uSdM_L.m);
                            pic.Qcp = pic.Qsc + f2D.getAltezza(uSdM_L.m);
                            pic.Qap = pic.Qcp - f2D.getAltezza(uSdM_L.m) / 2;
                            pic.Qfs = pic.Qfp - sp_posa;
                        }
                        else
                        {
                            pic.Qcp = pic.Qt - pts[i - 1].z;
                            pic.Qsc = pic.Qcp - f2D.getSpessore(uSdM_L.m) - f2D.getAltezza(uSdM_L.m);
                            pic.Qfp = pic.Qsc - f2D.getSpessore(uSdM_L.m);
                            pic.Qap = pic.Qcp - f2D.getAltezza(uSdM_L.m) / 2;
                            pic.Qfs = pic.Qfp - sp_posa;
                        }
                        if (emt.zenlelixType() == 124)      //fognatura in pressione
                        {
                            string strQpz = emt.getProgInfo(pic.Progressiva, "piezo");
                            if (!strQpz.Equals("") && !strQpz.Contains(";"))
                            {
                                pic.Qpz = ExtConvert.ToDouble(strQpz);
                                pic.Qpz2 = pic.Qpz;
                            }
                            else if (!strQpz.Equals(""))
                            {
                                string[] picZ = strQpz.Split(';');
                                if (picZ != null && picZ.Length == 2)
                                {
                                    pic.Qpz = ExtConvert.ToDouble(picZ[0]);
                                    pic.Qpz2 = ExtConvert.ToDouble(picZ[1]);
                                }
                            }
                        }
                        if (!addPic(pic))
                            num--;
                        if (dataPic.pic_prec != null && pic.EqualProg(dataPic.pic_prec))
                        {
                            pic.Nome = ((StartNum - 1 + num - 1).ToString()) + "a";
                            num--;
                        }
                        if (emt != null)
                            dist = emt.getSalto(i);
                        if (dist > 0)
                        {
                            dataPic newpic = new dataPic();
                            newpic.nota = pic.nota + " salto=" + dist.ToString() + "m";
                            newpic.Nome = "";
                            newpic.Progressiva = pic.Progressiva;
                            newpic.Parziale = 0;
                            newpic.Qt = pic.Qt;
                            newpic.Qcp = pic.Qcp - dist;
                            newpic.Qsc = pic.Qsc - dist;
                            newpic.Qfp = pic.Qfp - dist;
                            newpic.Qap = pic.Qap - dist;
                            newpic.Qfs = pic.Qfs - dist;
                            newpic.Qsc = pic.Qsc - dist;
                            addPic(newpic);
                        }
                    }
                }
                // The next element starts where this one ends, measured by length: StartProg 0 and
                // lengths 120 and 80 put the second element at 120 and the third at 200.
                prg = prg + cp.getLunghezza(false);
                //se applicabile controllo del numero massimo di picchetti generabili (solo nel caso di profili)
                if (num_max != -1 && num >= num_max)
                {
                    // The limit is checked only after a whole element, so num can already have
                    // passed num_max when the exception is thrown.
                    throw new Exception("Impossibile completare il profilo. Raggiunto il numero massimo di picchetti");
                }
            }
        }

        /// <summary>
        /// Calcola le quote dei picchetti da posizionare nel profilo a partire dalle progressive dei vertici
        /// del tratto EMT indicato. Metodo che utilizza le progressive degli elementi multilinea interni per
        /// focalizzare i parziali dei picchetti da prendere in considerazione
        /// </summary>
        public void calcDatiPicchettiByVerticiNew()
        {
            // Same setup as calcDatiPicchettiByVertici but without sv_prg; stake creation is left
            // to addNextPicchettoByElemEMT, which receives prg and each vertex range.
            double prg = StartProg;
            int num = 0;
            point3D pt0;
            point3D[] pts = null;
            if (territorio == null)
                territorio = (zenlelixTerritorio)component.getTerritorio();
            int num_max = component.getNumMaxObjects(467);
            //resetta l'insieme dei dati del profilo
            if (datiPicchetti == null)
                datiPicchetti = new List<dataPic>();
            else
                datiPicchetti.Clear();
            // Exits early under the same message rule, computing nothing unless Elementi exists.
            if (Elementi == null)
            {
                if (!(Tipo == 9))
                    zenlelixActionCommand.ShowMessage(component, this, "Il profilo è errato");
                return;
            }
            foreach (zenlelixObjectInSelection cis in Elementi)
            {
                int tipoFitt = 0;
                double dH = 0, spessore = 0, altezza = 0;
                double sp_posa = 0;
                string code = "?";
                string link = "";
                zenlelixEMTrasporto emt = null;
                zenlelixTipologia tipo = null;
                zenlelixForma2D f2D = null;

                if (cis == null)    //non dovrebbe mai esistere !!!
                {
                    continue;
                }
                zenlelixObject elem = cis.getZenlelixObject(component);
                IZenlelixPolyline cp = (IZenlelixPolyline)elem;
                if (cp == null)
                {
                    continue;
                }
                code = elem.getVarS("Nome");
                if (elem.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixEMTrasporto")))
                {
                    // Transport setup matches the other method: fitting type, sizes from Forma2D,
                    // sp_posa and cached internal elements.
                    emt = (zenlelixEMTrasporto)cp;
                    if (emt.zenlelixType() == 124) tipoFitt = 143;       //fognatura in pressione
                    else if (emt.zenlelixType() == 115) tipoFitt = 116;  //fognatura
                    tipo = emt.getTipologia();
                    f2D = tipo.Forma2D;
                    // A missing Forma2D skips the element without advancing prg.
                    if (f2D == null)
                    {
                        continue;
                    }
                    altezza = 0;
                    spessore = f2D.getSpessore(uSdM_L.m);
                    if (f2D.Tipo.StartsWith("Circolare") || f2D.Tipo.StartsWith("Ovoidale"))
                        altezza = f2D.getAltezzaNetta(uSdM_L.m);
                    if (emt.getTipologiaScavo() != null)
                        sp_posa = emt.getTipologiaScavo().getParameter("sp_posa") / 100;
                    dH = 0;
                    link = emt.getLink();
                    int[] tipi = emt.getTipoElementiInterni().ToArray();
                    if (tipi != null && tipi.Length > 0)
                        emt.elemInterni = emt.getElementiInterni(tipi);
                }
                else if (elem.zenlelixType() == 1106)
                {
                    // Fixed sizes for types 1106 and 1002; emt stays null for these elements and
                    // is still passed on below.
                    altezza = 1;
                    spessore = 0.2;
                    dH = 0;
                    link = elem.getLink();
                }
                else if (elem.zenlelixType() == 1002)
                {
                    altezza = 1;
                    spessore = 0.2;
                    dH = 0;
                    link = elem.getLink();
                }
                //richiama estrazione coordinate vertici
                pts = cp.loadCoords(0);
                if (pts == null || pts.Length == 0)
                {
                    continue;
                }
                pt0 = pts[0];
                //se il primo vertice non è agganciato all'ultimo picchetto inserito i vertici si percorrono a ritroso
                if (datiPicchetti.Count > 0)
                {
                    // When stakes already exist, a first vertex more than 1.0 away from
                    // dataPic.pic_prec selects the reverse walk. E.g. 1.4 away walks from the last
                    // vertex back, while 0.6 keeps the forward walk.
                    double dDist = geometry.getDist(pt0, dataPic.pic_prec.ptXY, true);
                    if (dDist > 1.0)
                    {
                        dH = 180;
                    }
                }
                double lunghezza = cp.getLunghezza(false);
                dataPic.ints = null;

                // prog0 and prog1 bound the segment that is handed over with each vertex.
                double prog0 = 0, prog1 = 0;

                //cerca eventuali punti di intersezione con le polilinee, 
                if (ElementiT != null)
                {
                    // Crossings with ElementiT are collected into the shared dataPic.ints, keyed
                    // by link, as in the other method.
                    dataPic.ints = new Dictionary<string, double[]>();

                    foreach (zenlelixObjectInSelection zenlelixT in ElementiT)
                    {
                        zenlelixObject objT = zenlelixT.getZenlelixObject(component);
                        if (objT != null)
                        {
                            point3D[] ptsT = objT.loadCoords(0);
                            double[] ints = geometry.intersezioniPolilineaConPoligono(pts, ptsT);
                            if (ints != null && ints.Length != 0)
                                dataPic.ints.Add(objT.getLink(), ints);
                        }
                    }
                }

                //inserisce i casi specifici di dTeta = 0 (da monte a valle) e dTeta = 180 (da valle a monte)
                if (dH == 0)
                {
                    // Forward walk: vertex i gets the segment from progressive i-1 to i, with
                    // isFirst at i = 1 and isEnd at the last vertex.
                    for (int i = 1; i <= pts.Length; i++)
                    {
                        prog0 = zenlelixRappresentazioneMultiLinea.getProg(emt, i - 1, false);
                        prog1 = zenlelixRappresentazioneMultiLinea.getProg(emt, i, false);
                        addNextPicchettoByElemEMT(emt, prg, pts, (i == 1), (i == pts.Length), prog0, prog1,
                                i, spessore, altezza, sp_posa);
                    }
                }
                else
                {
                    // Reverse walk: i counts down, prog0 is the progressive of vertex i and prog1
                    // that of i-1, so the range runs backward. isFirst marks the last vertex and
                    // isEnd marks vertex 1.
                    for (int i = pts.Length; i >= 1; i--)
                    {
                        //la progressiva deve arrivare all'indietro rispetto
                        //a quella degli elementi multilinea
                        prog0 = zenlelixRappresentazioneMultiLinea.getProg(emt, i, false);
                        prog1 = zenlelixRappresentazioneMultiLinea.getProg(emt, i - 1, false);
                        addNextPicchettoByElemEMT(emt, prg, pts, (i == pts.Length), (i == 1), prog0, prog1,
                                i, spessore, altezza, sp_posa);
                    }
                }
                // prg advances by the element length in either direction, so the next element
                // continues from this one's end.
                prg = prg + cp.getLunghezza(false);
                //se applicabile controllo del numero massimo di picchetti generabili (solo nel caso di profili)
                if (num_max != -1 && num >= num_max)
                {
                    throw new Exception("Impossibile completare il profilo. Raggiunto il numero massimo di picchetti");
                }
            }
        }

        public void addNextPicchettoByElem(zenlelixObject elem, double prog, point3D[] coords, bool isFirst, bool isEnd,
            double from, double to, int i, double spessore, double HSez, double sp_posa)
        {

        }
    }
}
