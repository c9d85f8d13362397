/*
 * Draws a profile object in several ways: as a route in plan view, as a 3D solid, as a
 * longitudinal profile with a title block, and as a highlighted path through the network. draw
 * picks one path from mode.drawmode. In profile mode, drawProfilo fills the view options, builds
 * datiPicchetti through one of the calcDatiPicchetti methods, and then calls drawTrattoProfilo.
 * drawTrattoProfilo sets the shared layout fields (Cartiglio, i_daPic, i_aPic, ProgIni, FLPrf,
 * ScostaPrf and others), which drawLineaBase, drawProfiloTerreno, drawProfiloLinee,
 * drawSimboliProfilo and drawRiferimenti then read through PrfX and PrfY. So drawTrattoProfilo
 * must run before those methods. The cadView and eCrt fields are shared state that each drawing
 * method overwrites as it goes.
 */
using Google;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using static selbeZa.csiProfilo;

namespace selbeZa
{
    public partial class csiProfilo : csiAnnotation, ICsiPolyline, ICsiObject, IGroup
    {
        /// <summary>
        /// Returns true only when the first entry of Elementi resolves to an object of csiType 903.
        /// A null or empty Elementi, or a first entry that doesn't resolve, gives false, and later
        /// entries are never checked.
        /// </summary>
        public bool isPrimaPianta()
        {
            if (Elementi != null && Elementi.Length > 0)
            {
                var firstElem = Elementi[0].getCsiObject(component);
                if (firstElem != null)
                {
                    if (firstElem.csiType() == 903) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds datiPicchetti on first use if it is null or empty. Generation is vertex-based
        /// when GenerazionePic is exactly "Vertici" and section-based for any other value. Returns
        /// {minX, minY, maxX, maxY} over the ptXY points, or null when no stakes exist; for
        /// example, points (2,5) and (7,1) give {2,1,7,5}.
        /// </summary>
        public double[] getBoundsPicchetti()
        {
            if (datiPicchetti == null || datiPicchetti.Count == 0)
            {
                if (GenerazionePic.Equals("Vertici")) { calcDatiPicchettiByVertici(); }
                else { calcDatiPicchettiBySezioni(); }
            }
            if (datiPicchetti.Count > 0)
            {
                // The extremes start from the first stake; the loop below visits that stake again,
                // which leaves the result unchanged.
                double minx = datiPicchetti[0].ptXY.x;
                double miny = datiPicchetti[0].ptXY.y;
                double maxx = datiPicchetti[0].ptXY.x;
                double maxy = datiPicchetti[0].ptXY.y;
                // Index i is 1-based and reads entry i-1; stakes without a plan point are skipped
                // and do not widen the box.
                for (int i = 1; i <= datiPicchetti.Count; i++)
                {
                    if (datiPicchetti[i - 1].ptXY == null) { continue; }
                    if (datiPicchetti[i - 1].ptXY.x < minx) { minx = datiPicchetti[i - 1].ptXY.x; }
                    if (datiPicchetti[i - 1].ptXY.x > maxx) { maxx = datiPicchetti[i - 1].ptXY.x; }
                    if (datiPicchetti[i - 1].ptXY.y < miny) { miny = datiPicchetti[i - 1].ptXY.y; }
                    if (datiPicchetti[i - 1].ptXY.y > maxy) { maxy = datiPicchetti[i - 1].ptXY.y; }
                }
                return new double[] { minx, miny, maxx, maxy };
            }
            return null;
        }

        /// <summary>
        /// Route bounds and profile bounds both come from the same stake points, so the two results
        /// are always equal.
        /// </summary>
        public double[] getBoundsTracciato()
        {
            return getBoundsPicchetti();
        }

        public double[] getBoundsProfilo()
        {
            return getBoundsPicchetti();
        }

        /// <summary>
        /// Maps Tipo to the csiType code of the element kind the profile is made of. Tipo 0, 6, 8,
        /// 9 and any unlisted value fall back to 5026, the code drawTracciatoPlanimetrico treats as
        /// a nested csiProfilo.
        /// </summary>
        public int getElementType()
        {
            if (Tipo == 1) { return 115; }
            if (Tipo == 2) { return 124; }
            if (Tipo == 3) { return 127; }
            if (Tipo == 4) { return 192; }
            if (Tipo == 5) { return 171; }
            if (Tipo == 7) { return 1106; }
            if (Tipo == 10) { return 1002; }
            return 5026;
        }

        /// <summary>
        /// Lists the csiType codes accepted for this profile's Tipo. Most values give the same
        /// single code as getElementType, but Tipo 6 accepts three codes, Tipo 8 accepts 254, and
        /// the fallback accepts 171, 903 and 5026.
        /// </summary>
        public List<int> getFilter()
        {
            var ret = new List<int>();
            if (Tipo == 1) { ret.Add(115); }
            else if (Tipo == 2) { ret.Add(124); }
            else if (Tipo == 3) { ret.Add(127); }
            else if (Tipo == 4) { ret.Add(192); }
            else if (Tipo == 5) { ret.Add(171); }
            else if (Tipo == 6) { ret.Add(115); ret.Add(127); ret.Add(254); }
            else if (Tipo == 7) { ret.Add(1106); }
            else if (Tipo == 8) { ret.Add(254); }
            else if (Tipo == 10) { ret.Add(1002); }
            else { ret.Add(171); ret.Add(903); ret.Add(5026); }
            return ret;
        }
        /// <summary>
        /// Only Tipo 0 gets a code (172); every other Tipo returns an empty list.
        /// </summary>
        public List<int> getFilterT()
        {
            var ret = new List<int>();
            if (Tipo == 0) { ret.Add(172); }
            return ret;
        }
        /// <summary>
        /// Entry point for every draw mode: it selects the layer, dispatches on mode.drawmode, and
        /// resets the current layer to "0" at the end of the normal path.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // A profile with no first element removes itself from the component and draws nothing;
            // Tipo 9 is exempt, because its data come from stake records rather than elements.
            if ((Elementi == null || Elementi[0] == null) && Tipo != 9) { component.removeObject(csiType(), ID); return; }
            // Guarantees a non-null list so that the Count checks in the bounds and profile
            // methods can run.
            if (datiPicchetti == null) { datiPicchetti = new List<dataPic>(); }
            var o = component.getDrawObject(mode.view);
            // The layer is created if needed and made current, so everything drawn below lands on
            // this profile's layer.
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            mode.view.changeLayer(this.getLayerName(mode));
            if (mode.drawmode == csiDrawMode.Commit)
            {
                if (Elementi != null)
                {
                    csiProfilo.ViewOption options = null;
                    // The cast sits inside a try block, so options of another type leave options
                    // null and drawing still goes ahead.
                    try { options = (csiProfilo.ViewOption)mode.viewObjectOptions; } catch { }
                    // Names starting with "_" are never drawn in plan. Tipo 0 draws only on a view
                    // whose draw object has type 113, and every other Tipo draws only on views
                    // whose draw object is not type 113.
                    if (!Nome.StartsWith("_") && ((Tipo == 0 && o.csiType() == 113) || (Tipo > 0 && o.csiType() != 113)))
                    {
                        drawTracciatoPlanimetrico(mode, options);
                    }
                }
            }
            else if (mode.drawmode == csiDrawMode.ModeView3D)
            {
                // The solid is built from the reference that getRif returns for the view's draw
                // object; a null shape draws nothing.
                var shape3d = this.getShape3D(mode, this.getRif(o));
                if (shape3d != null)
                {
                    shape3d.drawSolid(mode.cadView());
                }
            }
            else if (mode.drawmode == csiDrawMode.CaricaDatiBase)
            {
                // Profile drawing needs at least one type 466 record, the source of the Cartiglio
                // rows read later. Without one, a message is shown and the method returns before
                // the layer is reset.
                if (this.component.getDataCount(466) == 0) { csiActionCommand.ShowMessage(component, this, "Non esiste il cartiglio"); return; }
                if (Elementi != null)
                {
                    var options = (csiProfilo.ViewOption)mode.viewObjectOptions;
                    if (options != null) { options.FondPressioni = this.FondamentalePressioni; }
                    drawProfilo(mode, options);
                }
                else
                {
                    // Without elements, drawProfilo takes its data from the stake records. Symbols
                    // and line series are drawn only on this branch, after drawTrattoProfilo has
                    // set i_daPic and i_aPic.
                    var options = (csiProfilo.ViewOption)mode.viewObjectOptions;
                    drawProfilo(mode, options);
                    drawSimboliProfilo(mode);
                    drawProfiloLinee();
                }
            }
            else if (mode.drawmode == csiDrawMode.Evidenzia)
            {
                if (Elementi != null)
                {
                    // Highlighting is drawn only when there are elements to trace.
                    drawEvidenziaProfiloInRete(mode, null);
                }
            }
            else if (mode.drawmode == csiDrawMode.Contab)
            {
                if (Elementi != null)
                {
                    csiProfilo.ViewOption options = null;
                    try { options = (csiProfilo.ViewOption)mode.viewObjectOptions; } catch { }
                    // Same visibility rule as the Commit branch: hidden names are skipped, and the
                    // type 113 test separates Tipo 0 from the other types.
                    if (!Nome.StartsWith("_"))
                    {
                        if ((Tipo == 0 && o.csiType() == 113) || (Tipo > 0 && o.csiType() != 113))
                        {
                            drawTracciatoPlanimetrico(mode, options);
                        }
                    }
                }
            }
            mode.view.changeLayer("0");
        }

        /// <summary>
        /// Draws the route in plan view, in one of two ways. When type 467 stake records name this
        /// profile, it draws a block at each stake and a line for each recorded segment. Otherwise
        /// it draws each element, plus any type 484 objects linked to it.
        /// </summary>
        public void drawTracciatoPlanimetrico(csiDrawMode mode, csiProfilo.ViewOption options)
        {
            cadView = mode.cadView();
            string blockPath = "";
            // "(non assegnato)" marks an unassigned vertex block. blockPath then stays empty and
            // no stake blocks are placed, though segment lines are still drawn.
            if (!this.BloccoVertice.Equals("(non assegnato)"))
            {
                blockPath = this.component.getBlocksPath() + this.BloccoVertice;
            }
            csiEMTrasporto.bVisualizzaVertici = true;
            var picchettiProfilo = component.getObjects(467, "Profilo", this.Nome);
            double pdx = 0;
            double pdy = 0;
            // Without stake records, each element is drawn; pdx and pdy are a zero offset added to
            // every coordinate.
            if (picchettiProfilo == null || picchettiProfilo.Length == 0)
            {
                foreach (var e in this.Elementi)
                {
                    var elem = e.getCsiObject(component);
                    if (elem == null) continue;
                    // Elements that are not nested profiles draw themselves in the same mode. A
                    // nested csiProfilo (type 5026) is instead drawn here as a 3D polyline of its
                    // coordinates, with its own link and tooltip.
                    if (elem.csiType() != 5026) { elem.draw(mode); }
                    else
                    {
                        var csiProfiloElem = elem as csiProfilo;
                        csiProfiloElem.loadCoords(mode.drawmode);
                        csiProfiloElem.coords = csiProfiloElem.loadCoords(mode.drawmode);
                        // When getAlphaElem returns 180, the coordinates are reversed in place
                        // before drawing. Reverse().ToArray() makes a separate copy, so copying
                        // back over the source is sound: [A,B,C] becomes [C,B,A].
                        if (getAlphaElem(elem) == 180)
                        {
                            Array.Copy(csiProfiloElem.coords.Reverse().ToArray(), csiProfiloElem.coords, csiProfiloElem.coords.Length);
                        }
                        cadView.setLink(csiProfiloElem.getLink());
                        cadView.setTooltip(csiProfiloElem.getTooltip(mode));
                        cadView.polyline3DStart(csiColor.foreground, "VUOTO", csiProfiloElem.coords.Length);
                        foreach (var c in csiProfiloElem.coords)
                        {
                            cadView.polyline3DAdd(pdx + c.x, pdy + c.y, c.z);
                        }
                        cadView.polyline3DEnd(false);
                    }
                    // Type 484 objects whose Link field equals the element's link are drawn along
                    // with the element.
                    var linkedItems = component.getObjects(484, "Link", elem.getLink());
                    if (linkedItems != null)
                    {
                        foreach (var li in linkedItems) { li.draw(mode); }
                    }
                }
            }
            else
            {
                // Stakes are chained in the order getObjects returns them. A block is placed at
                // the first stake, and each later stake p is paired with the one before it. For
                // example, P1, P2, P3 lead to segment lookups for (P1,P2) and (P2,P3).
                csiPicchettoProfilo prvP = (csiPicchettoProfilo)picchettiProfilo[0];
                if (!blockPath.Equals("")) 
                {
                    mode.view.setLink(prvP.getLink());
                    mode.view.setTooltip(prvP.getTooltip(mode));
                    mode.cadView().addBlock3d(prvP.X, prvP.Y, 0, blockPath, Scala, Scala, 0, prvP.getLink(), false); 
                }
                for (int i = 2; i <= picchettiProfilo.Length; i++)
                {
                    var p = (csiPicchettoProfilo)picchettiProfilo[i - 1];
                    if (!blockPath.Equals(""))
                    {
                        mode.view.setLink(p.getLink());
                        mode.view.setTooltip(p.getTooltip(mode));
                        mode.cadView().addBlock3d(p.X, p.Y, 0, blockPath, Scala, Scala, 0, p.getLink(), false);
                    }
                    // A line is drawn only when a type 483 segment exists whose PicIni and PicEnd
                    // match the two stake names. The pair must be in that order; reversed names
                    // are not matched.
                    var trattoProfilo = (csiTrattoProfilo)component.getObject(483, "PicIni", prvP.Nome, "PicEnd", p.Nome);
                    if (trattoProfilo != null)
                    {
                        mode.view.setLink(trattoProfilo.getLink());
                        mode.view.setTooltip(trattoProfilo.getTooltip(mode));
                        mode.cadView().addLine(prvP.X, prvP.Y, p.X, p.Y);
                    }
                    // prvP advances even when no segment was found, so a missing segment leaves a
                    // gap without breaking the rest of the chain.
                    prvP = p;
                }
            }
        }

        /// <summary>
        /// Traces every element of the profile as a 2D polyline in the view's current colour. All
        /// pieces carry this profile's link and tooltip, so the whole path highlights as one
        /// object. Tipo 0 profiles are not highlighted.
        /// </summary>
        public void drawEvidenziaProfiloInRete(csiDrawMode mode, csiProfilo.ViewOption options)
        {
            if (Tipo == 0) { return; }
            double pdx = 0;
            double pdy = 0;

            cadView = mode.cadView();

            point2D dxy = new point2D(pdx, pdy);

            for (int i = 1; i <= Elementi.Length; i++)
            {
                var e = Elementi[i - 1];
                if (e == null) { continue; }
                // currentElement and csiEMTrasporto.currentProfilo are set before loadCoords, so
                // the element can read which profile it is loading for.
                currentElement = e.getCsiObject(component);
                if (currentElement == null) { continue; }
                csiEMTrasporto.currentProfilo = this;
                var coords = currentElement.loadCoords(mode.drawmode);

                // Elements with fewer than two coordinates cannot form a segment and are skipped.
                if (coords != null && coords.Length >= 2)
                {
                    // Elements whose getAlphaElem is 180 have their coordinates reversed in place,
                    // as in plan drawing.
                    if (getAlphaElem(currentElement) == 180)
                    {
                        Array.Copy(coords.Reverse().ToArray(), coords, coords.Length);
                    }
                    cadView.setLink(this.getLink());
                    cadView.setTooltip(this.getTooltip(mode));
                    cadView.polylineStart(cadView.getColor(), "VUOTO", coords.Length);
                    foreach (var c in coords)
                    {
                        cadView.polylineAdd(dxy.x + c.x, dxy.y + c.y);
                    }
                    cadView.polylineEnd(false);
                }
            }
        }

        /// <summary>
        /// Prepares the view options from the title block elements and computes the stake data with
        /// the method that suits Tipo. It then hands over to drawTrattoProfilo, which does the
        /// actual layout.
        /// </summary>
        public void drawProfilo(csiDrawMode mode, csiProfilo.ViewOption options)
        {
            cadView = mode.cadView();
            if (options != null)
            {
                // Each flag reflects checkElemCartiglio for the named title block element.
                options.bFondoProgetto = checkElemCartiglio("QuoteFP");
                options.bCieloProgetto = checkElemCartiglio("QuoteCP");
                options.bAsseProgetto = checkElemCartiglio("QuoteAP");
                // For "QuoteAP", an existing element overrides the flag with its own enabled state
                // and also supplies the colour.
                var e = getElemCartiglio("QuoteAP");
                if (e != null)
                {
                    options.bAsseProgetto = !e.Disabilitato;
                    options.colAP = e.Colore;
                }
                options.bFondoScavo = checkElemCartiglio("QuoteFS");
                options.bh = checkElemCartiglio("h");
                options.bhu = checkElemCartiglio("hu");
                options.bhc = checkElemCartiglio("hc");
                options.bHt = checkElemCartiglio("Ht");
                options.bPiezometriche = checkElemCartiglio("QuotePZ");
                options.FondPressioni = this.FondamentalePressioni;
            }
            if (Elementi != null)
            {
                // Tipo 0 uses vertices or sections, chosen by GenerazionePic.
                if (Tipo == 0)
                {
                    if (GenerazionePic.Equals("Vertici")) { calcDatiPicchettiByVertici(); }
                    else { calcDatiPicchettiBySezioni(); }
                }
                else if (Tipo != 4)
                {
                    // For Tipo values other than 0 and 4, type 467 stake records naming this
                    // profile take priority over generated data.
                    if (this.component.getDataCount(467, "Profilo", this.Nome) > 0)
                    {
                        calcDatiPicchettiByPicchettiProfilo();
                    }
                    else if (GenerazionePic.Equals("Vertici")) { calcDatiPicchettiByVertici(); }
                    else { calcDatiPicchettiBySezioni(); }
                }
                else
                {
                    // Tipo 4 derives stakes from the route first, and falls back to vertices when
                    // calcDatiPicchettiWithTracciato returns false.
                    if (!calcDatiPicchettiWithTracciato()) { calcDatiPicchettiByVertici(); }
                }
            }
            else { calcDatiPicchettiByPicchettiProfilo(); }
            drawTrattoProfilo(mode, options);
        }

        /// <summary>
        /// Sets the layout fields shared by all profile drawing methods, then draws the parts in a
        /// fixed order: base line, optional title block, terrain, project if options.bProgetto,
        /// confluences if bConfluenze, and reference lines. Nothing is drawn without stakes or
        /// without title block rows.
        /// </summary>
        public void drawTrattoProfilo(csiDrawMode mode, csiProfilo.ViewOption options)
        {
            Cartiglio = component.getCsiDataRowsFS(466, "", "Pos");
            if (datiPicchetti == null || datiPicchetti.Count == 0) { return; }
            if (Cartiglio == null || Cartiglio.Length == 0) { return; }
            // The drawn range covers every stake and uses 1-based indices: i_daPic = 1 and i_aPic
            // = Count.
            i_daPic = 1;
            i_aPic = (datiPicchetti.Count);

            // With two or more stakes, the profile length in drawing units is (last - first
            // progressive) / ScalaDistanze * 100. For example, 0 to 250 m at ScalaDistanze 500
            // gives 50. A single stake falls back to a nominal span of 0 to 100.
            if (i_aPic - i_daPic > 0)
            {
                ProgIni = this.datiPicchetti[i_daPic - 1].Progressiva;
                ProgEnd = this.datiPicchetti[i_aPic - 1].Progressiva;
                FLPrf = (this.datiPicchetti[i_aPic - 1].Progressiva - ProgIni) / ScalaDistanze * 100;
            }
            else
            {
                ProgIni = 0;
                ProgEnd = 100;
                FLPrf = (100) / ScalaDistanze * 100;
            }
            FHPrf = this.GetHCm();
            // zeppaX is a twentieth of the title block width LCrt. ScostaPrf shifts the drawing so
            // that ProgIni sits at its scaled position: ProgIni 1000 at ScalaDistanze 500 gives
            // 200.
            zeppaX = LCrt / 20;
            ScostaPrf = ProgIni / ScalaDistanze * 100;

            drawLineaBase();

            if (VisualizzaCartiglio)
            {
                drawCartiglioProfilo(mode, options);
            }

            //'DISEGNO DEL PROFILO
            drawProfiloTerreno();
            if (options != null && options.bProgetto)
            {
                drawProgetto(mode);
            }

            if (bConfluenze) { drawConfluenze(mode); }

            drawRiferimenti(mode);
        }

        /// <summary>
        /// Draws the horizontal datum line at title block height, spanning from ScostaPrf across
        /// LIni, LCrt, FLPrf and LEnd. Labels appear only on the first profile stretch
        /// (curTrattoProfilo == 1), stacked at offsets 0.1 to 3.5 above the line.
        /// </summary>
        public void drawLineaBase()
        {
            var txt = "";

            var h = getHCrt();
            cadView.setTooltip("Fondamentale " + Fondamentale.ToString("0.00"));
            cadView.addLine(ScostaPrf, h, ScostaPrf + LIni + LCrt + FLPrf + LEnd, h);
            if (curTrattoProfilo == 1)
            {
                cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                var tSize = 0.3;
                txt = "Fondamentale " + Fondamentale.ToString("0.00");
                cadView.addText(ScostaPrf + 1, h + 0.6, txt, tSize);
                // Only Tipo 2 shows the extra pressure datum label.
                if (Tipo == 2)
                {
                    txt = "Fondamentale Pressioni " + FondamentalePressioni.ToString("0.00");
                    cadView.addText(ScostaPrf + 1, h + 0.1, txt, tSize);
                }

                // "#.##" drops trailing zeros, so 500 prints as "500" and 2.5 as "2.5"; the datum
                // labels use "0.00" for a fixed two decimals.
                txt = "SCALA DISTANZE 1/" + ScalaDistanze.ToString("#.##");
                cadView.addText(ScostaPrf + 1, h + 2.5, txt, tSize);
                txt = "SCALA ALTEZZE 1/" + ScalaQuote.ToString("#.##");
                cadView.addText(ScostaPrf + 1, h + 1.5, txt, tSize);
                txt = "PROFILO " + Nome;
                // A non-empty Descrizione replaces the default "PROFILO " + Nome title.
                if (!Descrizione.Equals("")) { txt = this.Descrizione; }
                cadView.addText(ScostaPrf + 1, h + 3.5, txt, tSize);
            }
        }

        /// <summary>
        /// Places one stake's symbol block. i is the 1-based stake index, and a null style draws
        /// nothing. x is the scaled progressive relative to ProgIni, and y is the terrain quota
        /// raised by the style's ZBloccoProfilo. The block is drawn with the same scale on both
        /// axes.
        /// </summary>
        public void drawSimboloPicchetto(int i, csiDrawMode mode, csiStile stile)
        {
            if (stile != null)
            {
                var x = PrfX((double)datiPicchetti[i - 1].Progressiva - ProgIni);
                var blkFile = stile.BloccoProfilo;
                var blkScala = stile.ScalaBloccoProfilo;
                // A block path that is not an existing file is treated as relative to the
                // component's block folder.
                if (!File.Exists(blkFile))
                {
                    blkFile = component.getBlocksPath() + stile.BloccoProfilo;
                }

                var y = PrfY(datiPicchetti[i - 1].Qt + stile.ZBloccoProfilo);
                // The link and tooltip come from the stake's linked object only when that object
                // resolves.
                if (datiPicchetti[i - 1].link != null)
                {
                    var obj = datiPicchetti[i - 1].link.getCsiObject(component);
                    if (obj != null)
                    {
                        cadView.setTooltip(obj.getTooltip(mode));
                        cadView.setLink(obj.csiType(), obj.ID);
                    }
                }
                cadView.addBlock3d(x, y, 0, blkFile, blkScala, blkScala, 0, "", false);
            }
        }

        /// <summary>
        /// Each stake in the drawn range has up to three symbol slots, drawn in order; empty slots
        /// are skipped by the null check in drawSimboloPicchetto.
        /// </summary>
        public void drawSimboliProfilo(csiDrawMode mode)
        {
            for (int i = i_daPic; i <= i_aPic; i++)
            {
                drawSimboloPicchetto(i, mode, datiPicchetti[i - 1].simbolo1);
                drawSimboloPicchetto(i, mode, datiPicchetti[i - 1].simbolo2);
                drawSimboloPicchetto(i, mode, datiPicchetti[i - 1].simbolo3);
            }
        }

        /// <summary>
        /// Draws the profile's extra line series "Linea1" to "Linea" + NumLinee, each from its own
        /// Ql column (index v-1) and in its title block element's colour and pen. Missing or
        /// disabled elements are skipped.
        /// </summary>
        public void drawProfiloLinee()
        {
            for (int v = 1; v <= NumLinee; v++)
            {
                eCrt = getElemCartiglio("Linea" + v.ToString());
                if (eCrt == null) { continue; }
                if (eCrt.Disabilitato) { continue; }
                cadView.setColor(eCrt.Colore);
                cadView.setPenStyle(eCrt.getPenStyle());
                var progTot = datiPicchetti[i_aPic - 1].Progressiva - datiPicchetti[i_daPic - 1].Progressiva;
                var dislTot = datiPicchetti[i_aPic - 1].Ql[v - 1] - datiPicchetti[i_daPic - 1].Ql[v - 1];
                // The tooltip compares each segment with the whole series. A segment 20 m long
                // dropping 0.3 m has a slope of -0.3 / 20 * 100 = -1.5%, shown next to the overall
                // slope ptot.
                var ptot = dislTot / progTot * 100;
                for (int i = i_daPic; i < i_aPic; i++)
                {
                    var prog = datiPicchetti[i].Progressiva - datiPicchetti[i - 1].Progressiva;
                    // Stakes less than 0.01 m apart are skipped, so near-coincident stakes don't
                    // yield a huge slope.
                    if (Math.Abs(prog) < 0.01) { continue; }
                    var disl = datiPicchetti[i].Ql[v - 1] - datiPicchetti[i - 1].Ql[v - 1];
                    var p = disl / prog * 100;
                    var txt = eCrt.Descrizione + " L:" + prog.ToString("0.##") + "/" + progTot.ToString("0.##") + " Disl:" + disl.ToString("0.##") + "/" + dislTot.ToString("0.##") + " %:" + p.ToString("0.##") + "/" + ptot.ToString("0.##");
                    cadView.setTooltip(txt);
                    cadView.addLine(PrfX((double)datiPicchetti[i - 1].Progressiva - ProgIni), PrfY(this.datiPicchetti[i - 1].Ql[v - 1]), PrfX((double)datiPicchetti[i].Progressiva - ProgIni), PrfY(this.datiPicchetti[i].Ql[v - 1]));
                }
                // Colour and pen go back to defaults after each series, so the next series or
                // element starts clean.
                cadView.setColor(csiColor.foreground);
                cadView.setPenStyle(PenStyle.solid);
            }
        }

        /// <summary>
        /// Draws the terrain profile on its own ".terreno" layer, and only when the "QuoteT" title
        /// block element exists and is enabled. That layer is still current when the method
        /// returns.
        /// </summary>
        public void drawProfiloTerreno()
        {
            eCrt = getElemCartiglio("QuoteT");
            if (eCrt == null || eCrt.Disabilitato) { return; }
            cadView.addLayer(component.getPrefixLayer() + this.objectName() + ".terreno", csiColor.foreground, 0, true);
            cadView.changeLayer(component.getPrefixLayer() + this.objectName() + ".terreno");
            cadView.setColor(eCrt.getColor());
            cadView.setPenStyle(eCrt.getPenStyle());
            var x = PrfX(datiPicchetti[i_daPic - 1].Progressiva - ProgIni);
            var y = PrfY(datiPicchetti[i_daPic - 1].Qt);
            cadView.setColor(csiColor.foreground);
            // The datum value is written next to the first stake, with a small triangle marker
            // whose size follows AltezzaCar (h). Its top edge runs at datum + 2h from x+0.5h to
            // x+1.5h, and its apex points down to datum + h at x+h.
            cadView.addText(x + 1.5 * eCrt.AltezzaCar, PrfY(this.Fondamentale + eCrt.AltezzaCar), this.Fondamentale.ToString(), eCrt.AltezzaCar);
            cadView.addLine(x + 0.5 * eCrt.AltezzaCar, PrfY(this.Fondamentale + 2 * eCrt.AltezzaCar), x + 1.5 * eCrt.AltezzaCar, PrfY(this.Fondamentale + 2 * eCrt.AltezzaCar));
            cadView.addLine(x + 0.5 * eCrt.AltezzaCar, PrfY(this.Fondamentale + 2 * eCrt.AltezzaCar), x + eCrt.AltezzaCar, PrfY(this.Fondamentale + eCrt.AltezzaCar));
            cadView.addLine(x + eCrt.AltezzaCar, PrfY(this.Fondamentale + eCrt.AltezzaCar), x + 1.5 * eCrt.AltezzaCar, PrfY(this.Fondamentale + 2 * eCrt.AltezzaCar));
            cadView.setColor(eCrt.getColor());
            var progTot = datiPicchetti[i_aPic - 1].Progressiva - datiPicchetti[i_daPic - 1].Progressiva;
            var dislTot = datiPicchetti[i_aPic - 1].Qt - datiPicchetti[i_daPic - 1].Qt;
            var ptot = dislTot / progTot * 100;
            // Terrain segments join consecutive stakes on Qt, with tooltips built the same way as
            // in drawProfiloLinee.
            for (int i = i_daPic; i < i_aPic; i++)
            {
                var prog = datiPicchetti[i].Progressiva - datiPicchetti[i - 1].Progressiva;
                if (Math.Abs(prog) < 0.01) { continue; }
                var disl = datiPicchetti[i].Qt - datiPicchetti[i - 1].Qt;
                var p = disl / prog * 100;
                var txt = "terreno L:" + prog.ToString("0.##") + "/" + progTot.ToString("0.##") + " Disl:" + disl.ToString("0.##") + "/" + dislTot.ToString("0.##") + " %:" + p.ToString("0.##") + "/" + ptot.ToString("0.##");
                cadView.setTooltip(txt);
                cadView.addLine(PrfX((double)datiPicchetti[i - 1].Progressiva - ProgIni), PrfY(this.datiPicchetti[i - 1].Qt), PrfX((double)datiPicchetti[i].Progressiva - ProgIni), PrfY(this.datiPicchetti[i].Qt));
            }
            cadView.setColor(csiColor.foreground);
            cadView.setPenStyle(PenStyle.solid);
            // At each stake, a vertical line runs from the terrain down to the datum, carrying the
            // stake's tooltip and link.
            for (int i = i_daPic; i <= i_aPic; i++)
            {
                y = PrfY((double)datiPicchetti[i - 1].Qt);
                var txt = datiPicchetti[i - 1].getTooltip(component);
                // For a stake after the first whose Parziale is 0, the previous stake's tooltip is
                // added in front. A sky level difference that rounds to non-zero is also reported,
                // e.g. Qcp 101.50 then 101.20 gives "Salto cielo=0.3 m".
                if (i > i_daPic && datiPicchetti[i - 1].Parziale == 0)
                {
                    txt = datiPicchetti[i - 2].getTooltip(component) + "\r\n" + txt;
                    if (Math.Round(datiPicchetti[i - 2].Qcp - datiPicchetti[i - 1].Qcp, 2) != 0)
                    {
                        txt += "\r\nSalto cielo=" + (datiPicchetti[i - 2].Qcp - datiPicchetti[i - 1].Qcp).ToString("0.##") + " m";
                    }
                }
                cadView.setTooltip(txt);
                // A section link is preferred over the stake's generic link.
                if (datiPicchetti[i - 1].sez != null) { cadView.setLink(datiPicchetti[i - 1].sez.getLink()); }
                else if (datiPicchetti[i - 1].link != null) { cadView.setLink(datiPicchetti[i - 1].link.getLink()); }
                cadView.addLine(PrfX((double)datiPicchetti[i - 1].Progressiva - ProgIni), y, PrfX((double)datiPicchetti[i - 1].Progressiva - ProgIni), PrfY(this.Fondamentale));
            }
        }

        /// <summary>
        /// Draws a cross-section at every incoming and outgoing connection of each stake in range,
        /// placed at the stake's scaled progressive and at the connection's Qap quota. The ratio
        /// ScalaQuote / ScalaDistanze is passed to csiRifInfo.
        /// </summary>
        public void drawConfluenze(csiDrawMode mode)
        {
            for (int i = i_daPic; i <= i_aPic; i++)
            {
                var dp = datiPicchetti[i - 1];
                if (dp.confluenzeIn.Count > 0)
                {
                    foreach (var cnfl in dp.confluenzeIn)
                    {
                        var typeDis = (csiEMTrasporto)cnfl.link.getCsiObject(component);
                        if (typeDis != null)
                        {
                            double dx = 0;
                            // For shapes whose Forma2D equals "Scatolare", the section is moved
                            // back along the profile by the shape's length in metres.
                            if (typeDis.getTipologia().Forma2D.Equals("Scatolare"))
                            {
                                dx = -typeDis.getTipologia().Forma2D.getLunghezza(uSdM_L.m);
                            }
                            csiRifInfo rfnew = new csiRifInfo(PrfX(dp.Progressiva - ProgIni + dx), PrfY(cnfl.Qap), 0, 1, ScalaQuote / ScalaDistanze, 0);
                            // Incoming sections get the connection's length rounded to two
                            // decimals; outgoing ones pass 0.
                            typeDis.drawSezione(mode, rfnew, Math.Round(typeDis.Lunghezza, 2), 0, null, "");
                        }
                    }
                }
                if (dp.confluenzeOut.Count > 0)
                {
                    foreach (var cnfl in dp.confluenzeOut)
                    {
                        var typeDis = (csiEMTrasporto)cnfl.link.getCsiObject(component);
                        if (typeDis != null)
                        {
                            double dx = 0;
                            if (typeDis.getTipologia().Forma2D.Equals("Scatolare"))
                            {
                                dx = -typeDis.getTipologia().Forma2D.getLunghezza(uSdM_L.m);
                            }
                            csiRifInfo rfnew = new csiRifInfo(PrfX(dp.Progressiva - ProgIni + dx), PrfY(cnfl.Qap), 0, 1, ScalaQuote / ScalaDistanze, 0);
                            typeDis.drawSezione(mode, rfnew, 0, 0, null, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each ElementiT entry, collects (progressive, quota) points from the stakes whose
        /// qints map holds that entry's link. A polyline is drawn only when at least two points are
        /// found and the entry resolves to an object.
        /// </summary>
        public void drawIntersezioni(csiDrawMode mode)
        {
            if (ElementiT != null)
            {
                foreach (var e in ElementiT)
                {
                    List<point2D> pts = new List<point2D>();
                    for (int i = i_daPic; i <= i_aPic; i++)
                    {
                        var dp = datiPicchetti[i - 1];
                        if (dp.qints != null && dp.qints.Count > 0)
                        {
                            double Qint = 0;
                            if (dp.qints.TryGetValue(e.getLink(), out Qint))
                            {
                                pts.Add(new point2D(dp.Progressiva, Qint));
                            }
                        }
                    }
                    if (pts.Count > 1)
                    {
                        var d = e.getCsiObject(component);
                        if (d != null)
                        {
                            cadView.setTooltip(d.getTooltip(mode));
                            cadView.setLink(d.getLink());
                            cadView.polyline3DStart(csiColor.foreground, "", pts.Count);
                            foreach (var p in pts)
                            {
                                cadView.polyline3DAdd(PrfX(p.x), PrfY(p.y), 0);
                            }
                            cadView.polyline3DEnd(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws up to three reference lines from the title block rows of Tipo "Rif1", "Rif2" and
        /// "Rif3", which read RifQuota[0], [1] and [2]. Disabled rows and other types are skipped,
        /// and each row's element is looked up again by ID to get its colour, description and line
        /// type.
        /// </summary>
        public void drawRiferimenti(csiDrawMode mode)
        {
            double Dfondo;
            double Sysf;
            string desc = "";
            for (int i = 1; i <= Cartiglio.Length; i++)
            {
                var tp = 0;
                var dr = Cartiglio[i - 1];
                if (dr.getB("Disabilitato")) { continue; }
                if (dr.getS("Tipo") == "Rif1")
                {
                    tp = 1;
                }
                else if (dr.getS("Tipo") == "Rif2")
                {
                    tp = 2;
                }
                else if (dr.getS("Tipo") == "Rif3")
                {
                    tp = 3;
                }
                else { continue; }
                eCrt = (csiElementoCartiglio)component.getObject(466, "ID", dr.getI("ID").ToString());
                if (eCrt == null) { continue; }

                cadView.setColor(eCrt.Colore);
                // The pen style is the position of TipoLinea in csiComponent._ListofTipoLinea,
                // minus one, cast to PenStyle.
                cadView.setPenStyle((PenStyle)(ExtStrings.indexOf(eCrt.TipoLinea, csiComponent._ListofTipoLinea) - 1));
                Dfondo = datiPicchetti[0].RifQuota[tp - 1];
                var ifl = datiPicchetti[0].Progressiva;
                for (int v = i_daPic + 1; v <= i_aPic; v++)
                {
                    // A -1000 value moves the start progressive to this stake but keeps the
                    // previous start quota. A -999 value skips the stake, so the line bridges over
                    // it. When the start quota is -1000 itself, the first valid stake becomes the
                    // new start.
                    if (datiPicchetti[v - 1].RifQuota[tp - 1] == -1000D)
                    {
                        ifl = datiPicchetti[v - 1].Progressiva;
                        continue;
                    }
                    if (datiPicchetti[v - 1].RifQuota[tp - 1] == -999D)
                    {
                        continue;
                    }
                    if (Dfondo == -1000D)
                    {
                        ifl = datiPicchetti[v - 1].Progressiva;
                        Dfondo = datiPicchetti[v - 1].RifQuota[tp - 1];
                        continue;
                    }
                    var fs = datiPicchetti[v - 1].Progressiva;
                    Sysf = datiPicchetti[v - 1].RifQuota[tp - 1];
                    var kt = Math.Round(Sysf - Dfondo, 2);
                    var jp = fs - ifl;
                    var itieme = -999D;
                    if (jp > 0)
                    {
                        itieme = Math.Round(kt * 100 / jp, 2);
                    }
                    desc = eCrt.Descrizione.ToLower() + " (" + Dfondo.ToString() + "->" + Sysf.ToString() + " DY=" + kt.ToString() + " I=" + itieme.ToString() + "%)";
                    cadView.setTooltip(desc);
                    cadView.addLine(PrfX(ifl - this.ProgIni), PrfY(Dfondo), PrfX(fs - this.ProgIni), PrfY(Sysf));
                    // The end of each segment becomes the start of the next, so consecutive valid
                    // stakes form a connected line.
                    ifl = datiPicchetti[v - 1].Progressiva;
                    Dfondo = datiPicchetti[v - 1].RifQuota[tp - 1];
                }
                cadView.setColor(csiColor.foreground);
                cadView.setPenStyle(PenStyle.solid);
            }
        }
    }
}
