/*
 * Draws a longitudinal-profile object in each view mode and computes the bounds of its pickets.
 * draw dispatches on mode.drawmode. Plan and preview modes draw the plan trace, and solid mode
 * draws a 3D shape. Pick mode outlines the member elements, and drawing mode builds the profile
 * sheet through drawProfilo. drawProfilo fills datiPicchetti with one of the calcDatiPicchetti
 * methods, then drawTrattoProfilo stores Cartiglio, i_daPic, i_aPic, ProgIni, ProgEnd, FLPrf,
 * FHPrf and ScostaPrf. The drawing helpers read that state, so they must run after it. The shared
 * cadView and eCrt fields are overwritten by whichever helper runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public partial class csiProfilo : csiAnnotation, ICsiPolyline, ICsiObject, IGroup
    {
        #region Funzioni per disegno
        /// <summary>
        /// Returns {xmin, ymin, xmax, ymax} over the picket points, or null when there are none. If
        /// the list is missing or empty it is filled first: by vertices when GenerazionePic is
        /// "Vertici", otherwise by sections. Example: points (0,0), (10,-2) and (5,4) give {0, -2,
        /// 10, 4}.
        /// </summary>
        public double[] getBoundsPicchetti()
        {

            if (datiPicchetti == null || datiPicchetti.Count == 0)
            {
                if (GenerazionePic.Equals("Vertici"))
                    calcDatiPicchettiByVertici();
                else
                    calcDatiPicchettiBySezioni();
            }
            // Reaching this Count assumes the calc methods above left datiPicchetti non-null.
            if (datiPicchetti.Count > 0)
            {
                // The first picket seeds all four limits. Its ptXY is read without the null test
                // that later entries get.
                double xmin = datiPicchetti[0].ptXY.x;
                double ymin = datiPicchetti[0].ptXY.y;
                double xmax = datiPicchetti[0].ptXY.x;
                double ymax = datiPicchetti[0].ptXY.y;
                // The loop runs i from 2 to Count and reads index i-1, so it covers every picket
                // after the seed. Pickets with a null ptXY are skipped.
                for (int i = 2; i <= datiPicchetti.Count; i++)
                {
                    if (datiPicchetti[i - 1].ptXY != null)
                    {
                        if (datiPicchetti[i - 1].ptXY.x < xmin)
                            xmin = datiPicchetti[i - 1].ptXY.x;
                        if (datiPicchetti[i - 1].ptXY.x > xmax)
                            xmax = datiPicchetti[i - 1].ptXY.x;
                        if (datiPicchetti[i - 1].ptXY.y < ymin)
                            ymin = datiPicchetti[i - 1].ptXY.y;
                        if (datiPicchetti[i - 1].ptXY.y > ymax)
                            ymax = datiPicchetti[i - 1].ptXY.y;
                    }
                }
                return new double[] { xmin, ymin, xmax, ymax };
            }
            else
                return null;

        }
        /// <summary>
        /// Trace and profile bounds are the same picket bounds.
        /// </summary>
        public double[] getBoundsTracciato() { return getBoundsPicchetti(); }

        public double[] getBoundsProfilo() { return getBoundsPicchetti(); }


        /// <summary>
        /// Maps Tipo to a numeric element code. Only Tipo 1, 2, 3, 4, 5, 7 and 10 have their own
        /// code. Any other value, including 0, 6, 8 and 9, falls through to 5026, the same code
        /// drawTracciatoPlanimetrico treats as a nested csiProfilo.
        /// </summary>
        public int getElementType()
        {
            if (Tipo == 1)
                return 115;
            else if (Tipo == 2)
                return 124;
            else if (Tipo == 3)
                return 127;
            else if (Tipo == 4)
                return 192;
            else if (Tipo == 5)
                return 171;
            else if (Tipo == 7)
                return 1106;
            else if (Tipo == 10)
                return 1002;
            else
                return 5026;
        }
        /// <summary>
        /// Builds the list of element codes this profile accepts, keyed on Tipo like
        /// getElementType. Tipo 6 and 8 get entries here although getElementType gives them the
        /// fallback code. Tipo 6 yields three codes, and the fallback yields 171, 903 and 5026.
        /// </summary>
        public List<int> getFilter()
        {
            List<int> filter = new List<int>();
            if (Tipo == 1) filter.Add(115);
            else if (Tipo == 2) filter.Add(124);
            else if (Tipo == 3) filter.Add(127);
            else if (Tipo == 4) filter.Add(192);
            else if (Tipo == 5) filter.Add(171);
            else if (Tipo == 6)
            {
                filter.Add(115);
                filter.Add(127);
                filter.Add(254);
            }
            else if (Tipo == 7) filter.Add(1106);
            else if (Tipo == 8) filter.Add(254);
            else if (Tipo == 10) filter.Add(1002);
            else 
            {
                filter.Add(171);
                filter.Add(903);
                filter.Add(5026);
            }
            return filter;
        }

        /// <summary>
        /// Only Tipo 0 has a secondary filter, the single code 172. Every other Tipo gets an empty
        /// list.
        /// </summary>
        public List<int> getFilterT()
        {
            List<int> filter = new List<int>();
            if (Tipo == 0) filter.Add(172);
            return filter;

        }

        /// <summary>
        /// Draws the profile for the requested mode inside its own layer. A profile whose element
        /// list is null, or whose first element is null, is removed from the component instead,
        /// unless Tipo is 9.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if ((Elementi == null || Elementi[0] == null) && Tipo != 9)
            {
                //element deleted, remove from list
                component.removeObject(csiType(), ID);

            }
            else
            {

                // An empty list is created so code reading datiPicchetti.Count does not meet a
                // null.
                if (datiPicchetti == null)
                    datiPicchetti = new List<dataPic>();

                // The component's draw object for this view. Its csiType being 113 or not decides
                // below whether Tipo 0 or Tipo > 0 profiles show their trace.
                csiObject o = component.getDrawObject(mode.view);

                // The layer is created if needed and made current. Every mode draws into it.
                mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
                string oldLayer = mode.view.changeLayer(getLayerName(mode));
                if (mode.drawmode == csiDrawMode.DRAW_PIANTA)
                {
                    if (Elementi != null)
                    {
                        ViewOption options = null;
                        // If viewObjectOptions is not a ViewOption, the cast exception is
                        // swallowed and options stays null. drawTracciatoPlanimetrico accepts a
                        // null here.
                        try
                        {
                            options = (ViewOption)mode.viewObjectOptions;
                        }
                        catch { }
                        // Names beginning with "_" are never drawn in plan. Tipo 0 draws only on a
                        // type-113 draw object, Tipo > 0 only on any other type, and a negative
                        // Tipo is never drawn.
                        if (!Nome.StartsWith("_"))
                            if ((Tipo == 0 && o.csiType() == 113) || (Tipo > 0 && o.csiType() != 113))
                                drawTracciatoPlanimetrico(mode, options);

                    }
                }
                else if (mode.drawmode == csiDrawMode.solid)
                {
                    // The solid is built against the reference from getRif(o). Nothing is drawn
                    // when getShape3D returns null.
                    csiShape3D Solid = getShape3D(mode, getRif(o));
                    if (Solid != null)
                        Solid.drawSolid(mode.cadView());

                }
                else if (mode.drawmode == csiDrawMode.drawing)
                {
                    //disegno dei profili
                    if (component.getDataCount(466) == 0)
                    {
                        // With no rows of type 466 a message is shown and the method returns here,
                        // so the layer is not reset to "0".
                        csiActionCommand.ShowMessage(component, this, "Non esiste il cartiglio");
                        return;
                    }
                    if (Elementi != null)
                    {
                        // This cast is not guarded, so viewObjectOptions must be a ViewOption or
                        // null in drawing mode.
                        ViewOption options = (ViewOption)mode.viewObjectOptions;
                        // drawProfilo copies the same value again whenever options is non-null.
                        if(options!=null)
                            options.FondPressioni = FondamentalePressioni;
                        drawProfilo(mode, options);

                    }
                    else
                    {
                        // Without elements, drawProfilo computes pickets from the profile's own
                        // pickets. Symbols and extra lines follow, and both use the
                        // i_daPic..i_aPic range that drawTrattoProfilo sets.
                        ViewOption options = (ViewOption)mode.viewObjectOptions;
                        drawProfilo(mode, options);
                        drawSimboliProfilo(mode);                        
                        drawProfiloLinee();
                    }
                }
                else if (mode.drawmode == csiDrawMode.pickpoint3D)
                {
                    if (Elementi != null)
                    {
                        // Pick mode outlines the member elements and passes no options.
                        drawEvidenziaProfiloInRete(mode,null);
                        
                    }
                }
                else if (mode.drawmode == csiDrawMode.preview)
                {
                    // Preview repeats the plan-mode rules exactly.
                    if (Elementi != null)
                    {
                        ViewOption options = null;
                        try
                        {
                            options = (ViewOption)mode.viewObjectOptions;
                        }
                        catch { }
                        if (!Nome.StartsWith("_"))
                            if ((Tipo == 0 && o.csiType() == 113) || (Tipo > 0 && o.csiType() != 113))
                                drawTracciatoPlanimetrico(mode, options);

                    }
                }

                // Runs after every branch except the early return in drawing mode, leaving "0" as
                // the current layer whatever layer was current before.
                mode.view.changeLayer("0");

            }
        
        }
        
        /// <summary>
        /// Draws the plan trace in one of two ways. If the component holds type-467 objects whose
        /// Profilo equals Nome, it draws them as a picket chain. Otherwise it draws each member
        /// element and the type-484 symbols linked to it. The result is written to the view stored
        /// in the cadView field.
        /// </summary>
        public void drawTracciatoPlanimetrico(csiDrawMode mode, ViewOption options)
        {
            cadView = mode.cadView();
            string blkPath = "";
            double scala = 200;
            int v = 0;
            int e = 0;
            // A vertex block is used only when BloccoVertice holds a real name. Its path is the
            // component's block folder plus that name, and an empty blkPath disables blocks below.
            if (!BloccoVertice.Equals("(non assegnato)"))
                blkPath = component.getBlocksPath() + BloccoVertice;

            // This static flag on csiEMTrasporto is set here and stays set after the call.
            csiEMTrasporto.bVisualizzaVertici = true;
            csiObject[] pics= component.getObjects(467, "Profilo", Nome);
            double x_loc = 0;
            double y_loc = 0;
            // Without pickets of this profile, each element in Elementi is drawn. Selections that
            // no longer resolve to an object are skipped.
            if (pics == null || pics.Length==0)
            {
                foreach (csiObjectInSelection sel in Elementi)
                {
                    csiObject o = sel.getCsiObject(component);
                    if (o == null)
                    {
                        continue;
                    }
                    // Ordinary elements draw themselves in the current mode. A nested profile
                    // (code 5026) is drawn here as a 3D polyline of its loaded coordinates
                    // instead.
                    if (o.csiType() != 5026)
                        o.draw(mode);
                    else
                    {
                        csiProfilo prf = o as csiProfilo;
                        point3D[] pdata = prf.loadCoords(mode.drawmode);
                        prf.coords = prf.loadCoords(mode.drawmode);
                        // When the element's angle is exactly 180, the coordinates are reversed in
                        // place so the polyline runs the other way.
                        if (getAlphaElem(o) == 180.0)
                            Array.Copy(prf.coords.Reverse().ToArray(), prf.coords, prf.coords.Length);
                        cadView.setLink(prf.getLink());
                        cadView.setTooltip(prf.getTooltip(mode));
                        cadView.polyline3DStart(csiColor.foreground, "VUOTO", prf.coords.Length);
                        foreach (point3D p in prf.coords)
                            cadView.polyline3DAdd(x_loc + p.x, y_loc + p.y, p.z);
                        cadView.polyline3DEnd(false);
                    }

                   //Disegno dei simboli
                   csiObject[] simboli=component.getObjects(484, "Link", o.getLink());
                   // Symbols are type-484 objects whose Link field equals the element's link. Each
                   // draws itself in the same mode.
                   if(simboli!=null)
                   {
                        foreach (csiObject s in simboli)
                            s.draw(mode);
                   }
                }
            }
            else
            {
                // Pickets are taken in the order getObjects returns them. pTmp always holds the
                // previous picket of the current pair.
                csiPicchettoProfilo pTmp = (csiPicchettoProfilo)pics[0];
                if (!blkPath.Equals(""))
                {
                    mode.view.setLink(pTmp.getLink());
                    mode.view.setTooltip(pTmp.getTooltip(mode));
                    // Blocks are scaled by the Scala property, not by the local scala.
                    mode.cadView().addBlock3d(pTmp.X, pTmp.Y, 0, blkPath, this.Scala, this.Scala, 0, pTmp.getLink(), false);
                }

                // i runs from 2 to the picket count, so each pass pairs pics[i-2], held in pTmp,
                // with pics[i-1]. With a single picket only its block is drawn.
                for (int i = 2; i <= pics.Length; i++)
                {
                    csiPicchettoProfilo pTmp2 = (csiPicchettoProfilo)pics[i - 1];
                    if (!blkPath.Equals(""))
                    {
                        mode.view.setLink(pTmp2.getLink());
                        mode.view.setTooltip(pTmp2.getTooltip(mode));
                        mode.cadView().addBlock3d(pTmp2.X, pTmp2.Y, 0, blkPath, this.Scala, this.Scala, 0, pTmp2.getLink(), false);
                    }


                    // A segment is drawn only when a type-483 object joins exactly this PicIni and
                    // PicEnd pair by name. Otherwise the pair is left unconnected.
                    csiTrattoProfilo trattoTemp = (csiTrattoProfilo)component.getObject(483, "PicIni", pTmp.Nome, "PicEnd", pTmp2.Nome);
                    if (trattoTemp != null)
                    {

                        mode.view.setLink(trattoTemp.getLink());
                        mode.view.setTooltip(trattoTemp.getTooltip(mode));
                        mode.cadView().addLine(pTmp.X, pTmp.Y, pTmp2.X, pTmp2.Y);
                    }
                    pTmp = pTmp2;

                }

            }
        }

        /// <summary>
        /// Outlines each member element as a 2D polyline carrying this profile's link and tooltip,
        /// drawn in the view's current colour. Profiles with Tipo 0 draw nothing. Elements that are
        /// null, unresolved or have fewer than two coordinates are skipped.
        /// </summary>
        public void drawEvidenziaProfiloInRete(csiDrawMode mode, ViewOption options)
        {
            if (this.Tipo == 0)
                return;
            double x_loc = 0;
            double y_loc = 0;
            cadView = mode.cadView();
            double scala = 200;
            int v = 0;
            point3D lastptn = null;
            point2D basept = new point2D(x_loc, y_loc);
            for (int currentIndex = 1; currentIndex <= Elementi.Length; currentIndex++)
            {
                csiObjectInSelection sel = Elementi[currentIndex - 1];
                if (sel == null)
                    continue;
                currentElement = sel.getCsiObject(component);
                if (currentElement == null)
                    continue;
                // This static field points csiEMTrasporto at the profile being drawn. It keeps
                // that value after the call.
                csiEMTrasporto.currentProfilo = this;
                point3D[] coords_loc = currentElement.loadCoords(mode.drawmode);
                if (coords_loc == null || coords_loc.Length < 2)
                    continue;
                // Elements whose angle is exactly 180 have their coordinates reversed in place
                // before drawing.
                if (getAlphaElem(currentElement) == 180.0)
                    Array.Copy(coords_loc.Reverse().ToArray(), coords_loc, coords_loc.Length);
                cadView.setLink(this.getLink());
                cadView.setTooltip(this.getTooltip(mode));
                cadView.polylineStart(cadView.getColor(), "VUOTO", coords_loc.Length);
                foreach (point3D p in coords_loc)
                    cadView.polylineAdd(basept.x + p.x, basept.y + p.y);
                cadView.polylineEnd(false);

                // For the first and last vertex this loop computes an offset of scala/2 = 100
                // along the getRotZVertex angle, pointing the opposite way at the end. Example:
                // theta 90° gives (0, 100) at the start and (0, -100) at the end. Each vertex also
                // gets a running number.
                for (int i = 1; i <= coords_loc.Length; i++)
                {
                    point3D pt = coords_loc[i - 1];
                    double dirx_loc = 0;
                    double diry_loc = 0;
                    pt.x += basept.x;
                    pt.y += basept.y;
                    if (i == 1)
                    {
                        double theta = csiRappresentazioneMultiLinea.getRotZVertex(currentElement, i, 1) * Math.PI / 180.0;
                        dirx_loc = (scala / 2.0) * Math.Cos(theta);
                        diry_loc = (scala / 2.0) * Math.Sin(theta);
                    }
                    else if (i == coords_loc.Length)
                    {
                        double theta = csiRappresentazioneMultiLinea.getRotZVertex(currentElement, i, 2) * Math.PI / 180.0;
                        dirx_loc = -(scala / 2.0) * Math.Cos(theta);
                        diry_loc = -(scala / 2.0) * Math.Sin(theta);
                    }
                    string vertexName ="";
                    // v and lastptn persist across elements. A vertex that Equal2D finds equal to
                    // the previous one, including one that repeats the prior element's end point,
                    // reuses its number with "a". Example: points A, B, B give "1", "2", "2a".
                    if (lastptn == null || !pt.Equal2D(lastptn, 10))
                    {
                        v++;
                        vertexName = v.ToString();
                    }
                    else
                        vertexName = v.ToString()+"a";
                    lastptn = new point3D(pt);
                    
                }
            }
        }
        /// <summary>
        /// Fills datiPicchetti from the source that fits this profile and then draws the sheet.
        /// When options is given, its visibility flags are first set from the matching cartiglio
        /// elements.
        /// </summary>
        public void drawProfilo(csiDrawMode mode, ViewOption options)
        {
            cadView = mode.cadView();
            if (options != null)
            {
                options.bFondoProgetto = checkElemCartiglio("QuoteFP");
                options.bCieloProgetto = checkElemCartiglio("QuoteCP");
                options.bAsseProgetto = checkElemCartiglio("QuoteAP");
                csiElementoCartiglio eCrt = getElemCartiglio("QuoteAP");
                // For the design-axis quotes an existing element overrides the flag with its own
                // enabled state and supplies its colour.
                if(eCrt!=null)
                {
                    options.bAsseProgetto = !eCrt.Disabilitato;
                    options.colAP = eCrt.Colore;
                }              
                
                options.bFondoScavo = checkElemCartiglio("QuoteFS");
                options.bh = checkElemCartiglio("h");
                options.bhu = checkElemCartiglio("hu");
                options.bhc = checkElemCartiglio("hc");
                options.bHt = checkElemCartiglio("Ht");
                options.bPiezometriche = checkElemCartiglio("QuotePZ");
                options.FondPressioni = FondamentalePressioni;


            }

            //Controllo se ci sono picchetti
            if (Elementi != null)
            {
                // With elements, Tipo 0 always uses GenerazionePic. Any Tipo except 4 prefers the
                // profile's stored pickets (type 467 named after Nome) and otherwise uses
                // GenerazionePic. Tipo 4 uses the trace and falls back to vertices when that
                // returns false.
                if (Tipo == 0)
                {
                    if (GenerazionePic.Equals("Vertici"))
                        calcDatiPicchettiByVertici();
                    else
                        calcDatiPicchettiBySezioni();
                }
                else if (Tipo != 4)
                {
                    if (component.getDataCount(467, "Profilo", Nome) > 0)
                        calcDatiPicchettiByPicchettiProfilo();
                    else
                    {
                        if (GenerazionePic.Equals("Vertici"))
                            calcDatiPicchettiByVertici();
                        else
                            calcDatiPicchettiBySezioni();
                    }
                }
                else
                {
                    if (!calcDatiPicchettiWithTracciato())
                        calcDatiPicchettiByVertici();
                }
            }
            else
                calcDatiPicchettiByPicchettiProfilo();
            drawTrattoProfilo(mode, options);


        }

        /// <summary>
        /// Sets the sheet geometry shared by all later drawing helpers, then draws the layers of
        /// the sheet in order. It draws nothing when there are no pickets or no cartiglio rows.
        /// </summary>
        public void drawTrattoProfilo(csiDrawMode mode, ViewOption options)
        {
           

            Cartiglio = component.getCsiDataRowsFS(466, "", "Pos");
            if (datiPicchetti == null || datiPicchetti.Count == 0)
                return;
            if (Cartiglio == null || Cartiglio.Length == 0)
                return;
            // The drawn range is always the whole picket list, 1-based: i_daPic = 1 and i_aPic =
            // Count.
            i_daPic = 1;
            i_aPic = datiPicchetti.Count;
            int n = i_aPic - i_daPic;


            // With at least two pickets the sheet length is the progressive span at scale.
            // Example: 0 to 250 m at ScalaDistanze 1000 gives FLPrf = 250/1000*100 = 25.
            if (n > 0)
            {
                ProgIni = datiPicchetti[i_daPic - 1].Progressiva;
                ProgEnd = datiPicchetti[i_aPic - 1].Progressiva;//Lunghezza specifica ultimo tratto
                FLPrf = (datiPicchetti[i_aPic - 1].Progressiva - ProgIni) / ScalaDistanze * 100.0;
            }
            else
            {
                // A single picket gets a default span of 0 to 100. Example: FLPrf is 10 at
                // ScalaDistanze 1000.
                ProgIni = 0;
                ProgEnd = 100;//Lunghezza specifica ultimo tratto
                FLPrf = (ProgEnd / ScalaDistanze * 100.0);
            }
            FHPrf = GetHCm();

            zeppaX = LCrt / 20.0;
            // Offset of the first progressive at scale. Example: ProgIni 500 at 1:1000 gives 50.
            // drawLineaBase starts the base line there.
            ScostaPrf = ProgIni / ScalaDistanze * 100.0;


            // Drawing order is: base line, then the cartiglio if VisualizzaCartiglio is set, then
            // the terrain. The design follows only when options asks for it, then confluences when
            // bConfluenze is set, then reference lines.
            drawLineaBase();


            if (VisualizzaCartiglio)
                drawCartiglioProfilo(mode, options);
            drawProfiloTerreno();
            if (options != null && options.bProgetto)
                drawProgetto(mode);
            if (bConfluenze)
                drawConfluenze(mode);
            drawRiferimenti(mode);




        }
        /// <summary>
        /// Draws the horizontal base line at getHCrt() height, spanning LIni + LCrt + FLPrf + LEnd
        /// from ScostaPrf. Only when curTrattoProfilo is 1 does it add header texts of height 0.3
        /// stacked above the line.
        /// </summary>
        public void drawLineaBase()
        {
            double height = 0.3;
            double qf = getHCrt();
            
            cadView.setTooltip("Fondamentale " + Fondamentale.ToString("0.00"));
            cadView.addLine(ScostaPrf, qf, ScostaPrf + LIni + LCrt + FLPrf + LEnd, qf);
            if (curTrattoProfilo == 1)
            {
                cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                string s = "Fondamentale " + Fondamentale.ToString("0.00");
                cadView.addText(ScostaPrf + 1, qf + 0.6, s, height);
                // Only Tipo 2 adds the pressure-datum text, just above the base line.
                if(Tipo==2)
                {
                    s = "Fondamentale Pressioni " + FondamentalePressioni.ToString("0.00");
                    cadView.addText(ScostaPrf + 1, qf + 0.1, s, height);
                }
                // The "#.##" format drops trailing zeros. Example: 1000 prints as "1000" and 500.5
                // as "500.5".
                s = "SCALA DISTANZE 1/" + ScalaDistanze.ToString("#.##");
                cadView.addText(ScostaPrf + 1, qf + 2.5, s, height);
                s = "SCALA ALTEZZE 1/" + ScalaQuote.ToString("#.##");
                cadView.addText(ScostaPrf + 1, qf + 1.5, s, height);
                s = "PROFILO " + Nome;
                // A non-empty Descrizione replaces the whole title, including the "PROFILO "
                // prefix.
                if (!Descrizione.Equals(""))
                    s = Descrizione;
                cadView.addText(ScostaPrf + 1, qf + 3.5, s, height);
            }
        }
        /// <summary>
        /// Places one symbol block at picket i, counted from 1. x is the picket's progressive from
        /// ProgIni at scale, and y is its ground elevation Qt plus the style's ZBloccoProfilo. A
        /// null style draws nothing.
        /// </summary>
        public void drawSimboloPicchetto(int i,csiDrawMode mode, csiStile stile)
        {
            if (stile!=null)
            {
                double filex = PrfX(datiPicchetti[i - 1].Progressiva - ProgIni);
                string blkpath = stile.BloccoProfilo;
                double blkscala = stile.ScalaBloccoProfilo;
                // BloccoProfilo is used as given when that file exists. Otherwise it is taken as a
                // name inside the component's block folder.
                if(!System.IO.File.Exists(blkpath))
                    blkpath = component.getBlocksPath() + stile.BloccoProfilo;
                double filey= PrfY(datiPicchetti[i - 1].Qt + stile.ZBloccoProfilo);
                // The block carries the linked object's tooltip and link only when the picket's
                // link resolves to an object.
                if(datiPicchetti[i - 1].link!=null)
                {
                    csiObject o = datiPicchetti[i - 1].link.getCsiObject(component);
                    if(o!=null)
                    {
                        cadView.setTooltip(o.getTooltip(mode));
                        cadView.setLink(o.csiType(), o.ID);
                    }
                }
                cadView.addBlock3d(filex, filey, 0, blkpath, blkscala, blkscala, 0, "", false);
            }
        }
        /// <summary>
        /// Each picket in i_daPic..i_aPic has three symbol slots. Each slot is drawn through
        /// drawSimboloPicchetto, which skips null styles.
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
        /// Draws each extra line l from 1 to NumLinee, using the elevations Ql[l-1] of every
        /// picket. A line is drawn only when a cartiglio element "Linea"+l exists and is enabled.
        /// Colour and pen style are reset after each line.
        /// </summary>
        public void drawProfiloLinee()
        {
            for (int l = 1; l <= NumLinee; l++)
            {
                eCrt = getElemCartiglio("Linea" + l.ToString());
                if (eCrt == null || eCrt.Disabilitato)
                    continue;
                cadView.setColor(eCrt.Colore);
                cadView.setPenStyle(eCrt.getPenStyle());
                // Totals over the whole range appear in every segment tooltip beside the segment's
                // own values.
                double Ltotal = datiPicchetti[i_aPic - 1].Progressiva - datiPicchetti[i_daPic - 1].Progressiva;
                double Dltotal = datiPicchetti[i_aPic - 1].Ql[l - 1] - datiPicchetti[i_daPic - 1].Ql[l - 1];
                double Itotal = Dltotal / Ltotal * 100.0;
                for (int i = i_daPic; i < i_aPic; i++)
                {
                    double L = datiPicchetti[i].Progressiva - datiPicchetti[i - 1].Progressiva;
                    // Segments shorter than 0.01 in progressive are skipped, which keeps near-zero
                    // lengths out of the slope division.
                    if (Math.Abs(L) < 0.01)
                        continue;
                    double dL = datiPicchetti[i].Ql[l - 1] - datiPicchetti[i - 1].Ql[l - 1];
                    // Slope in percent. Example: L = 50 and dL = -0.5 give I = -1.
                    double I = dL / L * 100.0;
                    string s = eCrt.Descrizione +
                        " L:" + L.ToString("0.##") + "/" + Ltotal.ToString("0.##") +
                        " Disl:" + dL.ToString("0.##") + "/" + Dltotal.ToString("0.##") +
                        " %:" + I.ToString("0.##") + "/" + Itotal.ToString("0.##");
                    cadView.setTooltip(s);
                    cadView.addLine(PrfX(datiPicchetti[i - 1].Progressiva - ProgIni), PrfY(datiPicchetti[i - 1].Ql[l - 1]),
                        PrfX(datiPicchetti[i].Progressiva - ProgIni), PrfY(datiPicchetti[i].Ql[l - 1]));
                }
                cadView.setColor(csiColor.foreground);
                cadView.setPenStyle(PenStyle.solid);
            }
        }
        /// <summary>
        /// Draws the ground profile on a layer named with the component prefix, objectName() and
        /// ".terreno", but only if the "QuoteT" element exists and is enabled. The layer stays
        /// current afterwards. The fundamental elevation is labelled at the first picket, then come
        /// the segments and one vertical line per picket.
        /// </summary>
        public void drawProfiloTerreno()
        {
            eCrt = getElemCartiglio("QuoteT");
            if (eCrt == null || eCrt.Disabilitato)
                return;

            cadView.addLayer(component.getPrefixLayer() + objectName() + ".terreno", csiColor.foreground, 0, true);
            cadView.changeLayer(component.getPrefixLayer() + objectName() + ".terreno");
            cadView.setColor(eCrt.getColor());
            cadView.setPenStyle(eCrt.getPenStyle());
            double xpic1 = PrfX(datiPicchetti[i_daPic - 1].Progressiva - ProgIni);
            double ypic1 = PrfY(datiPicchetti[i_daPic - 1].Qt);

            cadView.setColor(csiColor.foreground);
            // The fundamental text and a small downward triangle are sized by the element's text
            // height h. Example: h = 2 spans x+1 to x+3 at Fondamentale+4, with the apex at x+2,
            // Fondamentale+2.
            cadView.addText(xpic1 + 1.5 * eCrt.AltezzaCar, PrfY(Fondamentale + eCrt.AltezzaCar), Fondamentale.ToString(), eCrt.AltezzaCar);
            cadView.addLine(xpic1 + 0.5 * eCrt.AltezzaCar, PrfY(Fondamentale + 2 * eCrt.AltezzaCar), xpic1 + 1.5 * eCrt.AltezzaCar, PrfY(Fondamentale + 2 * eCrt.AltezzaCar));
            cadView.addLine(xpic1 + 0.5 * eCrt.AltezzaCar, PrfY(Fondamentale + 2 * eCrt.AltezzaCar), xpic1 + 1.0 * eCrt.AltezzaCar, PrfY(Fondamentale + 1 * eCrt.AltezzaCar));
            cadView.addLine(xpic1 + 1.0 * eCrt.AltezzaCar, PrfY(Fondamentale + 1 * eCrt.AltezzaCar), xpic1 + 1.5 * eCrt.AltezzaCar, PrfY(Fondamentale + 2 * eCrt.AltezzaCar));
            cadView.setColor(eCrt.getColor());
            
            //Disegno passi o pendenze
            double ypic2 = 0; 
            double Ltotal = datiPicchetti[i_aPic - 1].Progressiva - datiPicchetti[i_daPic - 1].Progressiva;
            double Dltotal = datiPicchetti[i_aPic - 1].Qt - datiPicchetti[i_daPic - 1].Qt;
            double Itotal = Dltotal / Ltotal * 100.0;
            for (int j = i_daPic; j < i_aPic; j++)
            {
                double L = datiPicchetti[j].Progressiva - datiPicchetti[j - 1].Progressiva;
                // Ground segments under 0.01 long are skipped, as in drawProfiloLinee.
                if (Math.Abs(L) < 0.01)
                    continue;
                double dL = datiPicchetti[j].Qt - datiPicchetti[j - 1].Qt;
                double I = dL / L * 100.0;
                
                string s = "terreno" +
                    " L:" + L.ToString("0.##") + "/" + Ltotal.ToString("0.##") +
                    " Disl:" + dL.ToString("0.##")+"/"+Dltotal.ToString("0.##")+
                    " %:" + I.ToString("0.##") + "/" + Itotal.ToString("0.##");
                cadView.setTooltip(s);
                cadView.addLine(PrfX(datiPicchetti[j - 1].Progressiva - ProgIni), PrfY(datiPicchetti[j - 1].Qt), PrfX(datiPicchetti[j].Progressiva - ProgIni), PrfY(datiPicchetti[j].Qt));
            }
            cadView.setColor(csiColor.foreground);
            cadView.setPenStyle(PenStyle.solid);
            // Each picket gets a vertical line from its ground point down to the fundamental
            // elevation.
            for (int j = i_daPic; j <= i_aPic; j++)
            {
                 ypic1 = PrfY(datiPicchetti[j - 1].Qt);
                string s = datiPicchetti[j - 1].getTooltip(component);
                if (j> i_daPic)
                {
                    // When a picket's Parziale is 0, the previous picket's tooltip is prepended. A
                    // "Salto cielo" note is added if the Qcp values differ after rounding to two
                    // decimals. Example: 10.25 then 10.10 gives "Salto cielo=0.15 m".
                    if (datiPicchetti[j - 1].Parziale == 0)
                    {
                        s = datiPicchetti[j - 2].getTooltip(component)+"\r\n"+s;
                        if (Math.Round(datiPicchetti[j - 2].Qcp - datiPicchetti[j - 1].Qcp, 2) != 0)
                            s = s + "\r\nSalto cielo=" + (datiPicchetti[j - 2].Qcp - datiPicchetti[j - 1].Qcp).ToString("0.##") + " m";
                            
                    }
                }
                   
               
                cadView.setTooltip(s);
                // The link comes from the picket's section when it has one, otherwise from its
                // link.
                if(datiPicchetti[j-1].sez!=null)
                    cadView.setLink(datiPicchetti[j - 1].sez.getLink());
                else if (datiPicchetti[j - 1].link != null)
                    cadView.setLink(datiPicchetti[j - 1].link.getLink());
                cadView.addLine(PrfX(datiPicchetti[j - 1].Progressiva - ProgIni), ypic1, PrfX(datiPicchetti[j - 1].Progressiva - ProgIni), PrfY(Fondamentale));
            }
        }
        /// <summary>
        /// Draws the section of each incoming and outgoing confluence at its picket. x is the
        /// picket's progressive, shifted back by the shape length when Forma2D equals "Scatolare".
        /// y is the confluence's Qap.
        /// </summary>
        public void drawConfluenze(csiDrawMode mode)
        {
            for (int j = i_daPic; j <= i_aPic; j++)
            {
                dataPic pTmp = datiPicchetti[j - 1];
                if(pTmp.confluenzeIn.Count>0)
                {
                    //confluenze in
                    foreach (dataPic pTmp2 in pTmp.confluenzeIn)
                    {
                        // The resolved object must be a csiEMTrasporto for this cast. Confluences
                        // whose link resolves to null are skipped.
                        csiEMTrasporto em = (csiEMTrasporto)pTmp2.link.getCsiObject(component);
                        if (em != null)
                        {
                            double dl = 0;
                            if (em.getTipologia().Forma2D.Equals("Scatolare"))
                            {
                                dl = -em.getTipologia().Forma2D.getLunghezza(uSdM_L.m);
                            }
                            // The vertical-to-horizontal ratio is ScalaQuote/ScalaDistanze.
                            // Example: 100/1000 gives 0.1. Incoming sections are labelled with
                            // their length rounded to two decimals, outgoing ones with 0.
                            csiRifInfo rif = new csiRifInfo(PrfX(pTmp.Progressiva - ProgIni + dl), PrfY(pTmp2.Qap), 0, 1, ScalaQuote / ScalaDistanze, 0);
                            em.drawSezione(mode, rif, Math.Round(em.Lunghezza,2), 0, null, "");
                        }
                    }
                }
                if (pTmp.confluenzeOut.Count > 0)
                {
                    //confluenze out
                    foreach (dataPic pTmp2 in pTmp.confluenzeOut)
                    {
                        csiEMTrasporto em = (csiEMTrasporto)pTmp2.link.getCsiObject(component);
                        if (em != null)
                        {
                            double dl = 0;
                            if (em.getTipologia().Forma2D.Equals("Scatolare"))
                            {
                                dl = -em.getTipologia().Forma2D.getLunghezza(uSdM_L.m);
                            }
                            csiRifInfo rif = new csiRifInfo(PrfX(pTmp.Progressiva - ProgIni + dl), PrfY(pTmp2.Qap), 0, 1, ScalaQuote / ScalaDistanze, 0);
                            em.drawSezione(mode, rif, 0, 0, null, "");
                            
                        }
                        
                    }
                }

            }
        }
        /// <summary>
        /// For each selection in ElementiT, gathers (progressive, elevation) pairs from the pickets
        /// whose qints dictionary holds that selection's link. A polyline is drawn only when there
        /// are at least two pairs and the selection still resolves to an object.
        /// </summary>
        public void drawIntersezioni(csiDrawMode mode)
        {
            if(ElementiT!=null)
            {
                foreach(csiObjectInSelection s in ElementiT)
                {
                    List<point2D> points=new List<point2D>();
                    for (int j = i_daPic; j <= i_aPic; j++)
                    {
                        dataPic pTmp = datiPicchetti[j - 1];
                        if (pTmp.qints != null&& pTmp.qints.Count>0)
                        {
                            
                            double qint = 0;
                            if (pTmp.qints.TryGetValue(s.getLink(),out qint))
                                points.Add(new point2D(pTmp.Progressiva, qint));
                        }
                    }
                    if(points.Count>1)
                    {
                        csiObject o = s.getCsiObject(component);
                        if (o != null)
                        {
                            cadView.setTooltip(o.getTooltip(mode));
                            cadView.setLink(o.getLink());
                            cadView.polyline3DStart(csiColor.foreground, "", points.Count);
                            foreach (point2D p in points)
                                cadView.polyline3DAdd(PrfX(p.x), PrfY(p.y), 0);
                            cadView.polyline3DEnd(false);
                        }                        
                    }
                }
            }
        }
        /// <summary>
        /// Draws reference lines Rif1 to Rif3 from the enabled cartiglio rows, using RifQuota index
        /// 0 to 2 of each picket. The pen style is the element's TipoLinea position in
        /// _ListofTipoLinea minus one.
        /// </summary>
        public void drawRiferimenti(csiDrawMode mode)
        {
            double qt, qp, qe = -1000;
            string ttp = "";
            for (int r = 1; r <= Cartiglio.Length; r++)
            {
                int indexQuota = 0;
                csiDataRow ds = Cartiglio[r - 1];
                if (ds.getB("Disabilitato"))
                    continue;
                if (ds.getS("Tipo") == "Rif1")
                    indexQuota = 1;
                else if (ds.getS("Tipo") == "Rif2")
                    indexQuota = 2;
                else if (ds.getS("Tipo") == "Rif3")
                    indexQuota = 3;
                else
                    continue;

                eCrt = (csiElementoCartiglio)component.getObject(466, "ID", ds.getI("ID").ToString());
                if (eCrt == null)
                    continue;
                cadView.setColor(eCrt.Colore);
                cadView.setPenStyle((PenStyle)(ExtStrings.indexOf(eCrt.TipoLinea, csiComponent._ListofTipoLinea) - 1));
                // The running start point (qp, qt) begins at the first picket.
                qt = datiPicchetti[0].RifQuota[indexQuota - 1];
                qp = datiPicchetti[0].Progressiva;
                for (int i = i_daPic + 1; i <= i_aPic; i++)
                {
                    // A value of -1000 moves the start progressive to this picket without changing
                    // qt. A value of -999 skips the picket entirely.
                    if (datiPicchetti[i - 1].RifQuota[indexQuota - 1] == -1000.0)
                    {
                        qp = datiPicchetti[i - 1].Progressiva;
                        continue;
                    }
                    if (datiPicchetti[i - 1].RifQuota[indexQuota - 1] == -999.0)
                        continue;
                    // While qt is still -1000, the first usable value becomes the start and
                    // nothing is drawn.
                    if (qt == -1000.0)
                    {
                        qp = datiPicchetti[i - 1].Progressiva;
                        qt = datiPicchetti[i - 1].RifQuota[indexQuota - 1];
                        continue;

                    }
                    qe = datiPicchetti[i - 1].Progressiva;
                    double q1 = datiPicchetti[i - 1].RifQuota[indexQuota - 1];
                    double dq = Math.Round(q1 - qt, 2);
                    double dl = qe - qp;
                    double i1 = -999;
                    // The slope stays -999 when the progressive does not increase. Example: qt
                    // 100.00 at 0 and q1 99.50 at 50 give DY = -0.5 and I = -1.
                    if (dl > 0) i1 = Math.Round(dq / dl * 100.0, 2);
                    ttp = eCrt.Descrizione.ToLower() + " (" + qt.ToString() + "->" + q1.ToString() + " DY=" + dq.ToString() + " I=" + i1.ToString() + "%)";
                    cadView.setTooltip(ttp);
                    cadView.addLine(PrfX(qp - ProgIni), PrfY(qt), PrfX(qe - ProgIni), PrfY(q1));
                    // The end point becomes the start of the next segment.
                    qp = qe;
                    qt = q1;
                }
                cadView.setColor(csiColor.foreground);
                cadView.setPenStyle(PenStyle.solid);
            }
        }
 
        #endregion
    }
}
