/*
 * Draws the profile view of the selected network: drawProgetto draws the profile's own elements
 * and the objects linked to them, and drawCartiglioProfilo draws the table rows beneath it.
 * drawProgetto fills one ViewOption from title-block elements and hands it to each element it
 * draws, through both the element and the shared draw mode. drawCartiglioProfilo walks the
 * Cartiglio rows and sends each row, by its element's Tipo, to a row drawer: drawPicCartiglio
 * writes one value per stake of datiPicchetti, and drawElemCartiglio writes one label per element
 * span. Row drawers share state through fields: ProgIni (first stake progressive, the origin for
 * PrfX), zeppaX/zeppaY, and eCrt.Prog, the progressive of the last label written, which
 * IsSmallDist compares against the row tolerance.
 */
using System;
using System.Linq;


namespace selbeZa
{
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline, IZenlelixObject, IGroup
    {
        #region methods
        /// <summary>
        /// Adds a layer named prefix + objectName() + ".progetto" and makes it current, so
        /// everything below is drawn on it. It then draws the selected elements, the Livelletta
        /// objects when Tipo is 9, and, when Tipo is 1 or 2, the linked objects that resolve to
        /// this profile.
        /// </summary>
        public void drawProgetto(zenlelixDrawMode mode)
        {
            cadView.addLayer(component.getPrefixLayer() + objectName() + ".progetto", zenlelixColor.foreground, 0, true);
            cadView.changeLayer(component.getPrefixLayer() + objectName() + ".progetto");

            ViewOption options = new ViewOption(component, this);

            zenlelixElementoCartiglio eQuota = getElemCartiglio("QuoteFP");
            // Each title-block element, looked up by name, sets its flag from the inverse of
            // Disabilitato, copies its colour, and sets its pen style to the ExtStrings.indexOf
            // result minus one; a result of 3 gives (PenStyle)2. A missing element leaves whatever
            // the ViewOption constructor set.
            if (eQuota != null) { options.bFondoProgetto = !eQuota.Disabilitato; options.colFP = eQuota.Colore; options.psFP = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("QuoteAP");
            if (eQuota != null) { options.bAsseProgetto = !eQuota.Disabilitato; options.colAP = eQuota.Colore; options.psAP = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("QuoteCP");
            if (eQuota != null) { options.bCieloProgetto = !eQuota.Disabilitato; options.colCP = eQuota.Colore; options.psCP = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("QuoteFS");
            if (eQuota != null) { options.bFondoScavo = !eQuota.Disabilitato; options.colFS = eQuota.Colore; options.psFS = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("h");
            if (eQuota != null) { options.bh = !eQuota.Disabilitato; options.colh = eQuota.Colore; options.psh = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("hu");
            if (eQuota != null) { options.bhu = !eQuota.Disabilitato; options.colhu = eQuota.Colore; options.pshu = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("hc");
            if (eQuota != null) { options.bhc = !eQuota.Disabilitato; options.colhc = eQuota.Colore; options.pshc = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("Ht");
            if (eQuota != null) { options.bHt = !eQuota.Disabilitato; options.colHt = eQuota.Colore; options.psHt = (PenStyle)(ExtStrings.indexOf(eQuota.TipoLinea, zenlelixComponent._ListofTipoLinea) - 1); }

            eQuota = getElemCartiglio("QuotePZ");
            if (eQuota != null)
            {
                // FondPressioni is copied in both branches; the piezometric flag is true only when
                // the QuotePZ element exists and is not disabled.
                options.FondPressioni = FondamentalePressioni;
                options.bPiezometriche = !eQuota.Disabilitato;
            }
            else
            {
                options.FondPressioni = FondamentalePressioni;
                options.bPiezometriche = false;
            }

            // Entries that do not resolve to an object are skipped. The order of the checks
            // decides which draw path an object takes; an object matching none of them is not
            // drawn here.
            if (Elementi != null)
                foreach (zenlelixObjectInSelection obs in Elementi)
                {
                    zenlelixObject obj = obs.getZenlelixObject(component);

                    if (obj != null)
                    {
                        // IsSubclassOf is false for zenlelixEMTrasporto itself, so only derived
                        // types take this branch. The later checks compare exact types, so
                        // subclasses of those types are not matched.
                        if (obj.GetType().IsSubclassOf(typeof(zenlelixEMTrasporto)))
                        {
                            zenlelixEMTrasporto e = (zenlelixEMTrasporto)(object)obj;

                            // The options are given both to the element and to the shared draw
                            // mode before draw is called, so the element can read them from either
                            // place.
                            e.profiloViewOptions = options;

                            mode.viewObjectOptions = options;
                            e.draw(mode);
                        }

                        else if (obj.GetType().Name.Equals("zenlelixProfilo"))
                            this.drawIntersezioni(mode);

                        else  if (obj.GetType().Equals(typeof(zenlelixTrinceaScavo)))
                        {
                            zenlelixTrinceaScavo e = (zenlelixTrinceaScavo)(object)obj;

                            e.profiloViewOptions = options;
                            mode.viewObjectOptions = options;
                            e.draw(mode);
                        }
                        else if (obj.GetType().Equals(Type.GetType("selbeZa.zenlelixRPCondotta")))
                        {
                            // Matched by the type name resolved through Type.GetType, and drawn
                            // through a zenlelixRPTratto reference with only the mode options set.
                            zenlelixRPTratto e = (zenlelixRPTratto)(object)obj;
                            mode.viewObjectOptions = options;
                            e.draw(mode);
                        }
                        else if (obj.GetType().Equals(typeof(zenlelixRDTratto)))
                        {
                            zenlelixRDTratto e = (zenlelixRDTratto)(object)obj;
                            mode.viewObjectOptions = options;
                            e.draw(mode);
                        }
                    }
                }
            
            
            //oggetti quotati
            if (this.Tipo.Equals(9))
                drawLivellette(mode);

            // O is reused for each object kind queried below.
            zenlelixObject[] O;

            // Set before any linked object is drawn, so each draw call below sees this profile as
            // mode.parent. It is not cleared afterwards.
            mode.parent = (IZenlelixObject)this;
            // For Tipo 1, three object kinds go through the same test. An object is drawn only
            // when one of its links resolves to an element of this profile, and only when its
            // progressive, rounded to two decimals, is not negative.
            if (this.Tipo.Equals(1))
            {
                O = this.component.getObjects((int)TipoOggBase.PozzettoTubazionig);
                if (Array_.NotNull(O))
                    foreach (zenlelixObject PT in O)
                    {
                        bool b = false;
                        string link = PT.getVarS("Link");
                        // Link holds a ';'-separated list. Every ".I" and ".E" is removed from
                        // each entry before it is resolved, so "T12.I;T13.E" is looked up as "T12"
                        // and then "T13". An empty Link skips the object.
                        if (link.Equals("")) continue;
                        string[] links = link.Split(';');
                        if (links == null || links.Length == 0) continue;
                        // Stops at the first link that resolves to an element of this profile. One
                        // match is enough.
                        for (int k = 1; k <= links.Length; k++)
                        {
                            link = links[k - 1];

                            link = link.Replace(".I", "");
                            link = link.Replace(".E", "");

                            zenlelixObject obj_link = zenlelixObjectLink.getZenlelixObject(this.component, link);

                            if (obj_link != null && this.isElemProfilo(obj_link))
                            {
                                b = true;
                                break;
                            }
                        }
                        if (b)
                        {
                            // getProgElem returns an array whose element 1 is the progressive used
                            // here. Because of the rounding, -0.004 becomes 0 and the object is
                            // still drawn, while -0.006 becomes -0.01 and the object is skipped.
                            var p = getProgElem(PT);
                            if (p != null && Math.Round(p[1], 2) >= 0)
                            {
                                // In "Sezioni" mode the object is drawn only when findPNear finds
                                // a zenlelixSezioneTracciato near that progressive, passing 3 as
                                // its last argument. When nothing is found, the object is not
                                // drawn at all.
                                if (GenerazionePic.Equals("Sezioni"))
                                {
                                    zenlelixSezioneTracciato OST = (zenlelixSezioneTracciato)zenlelixSezioneTracciato.findPNear(component, getLink(), Math.Round(p[1], 2), 3);
                                    if (OST != null)
                                    {
                                        if (OST.PosLivelloSuperiore.Equals("Terreno"))
                                            ((zenlelixPozzettoFogna)PT).draw(mode);
                                        else
                                        {
                                            // bNotUseQt and quotaRif are static on
                                            // zenlelixPozzetto, so they are set just for this one
                                            // draw call and bNotUseQt is reset afterwards. If
                                            // PosLivelloSuperiore matches none of the three
                                            // references, quotaRif keeps whatever value it last
                                            // held.
                                            zenlelixPozzetto.bNotUseQt = true;
                                            if (OST.PosLivelloSuperiore.Equals("Riferimento 1"))
                                                zenlelixPozzetto.quotaRif = OST.Rif1_quota;
                                            else if (OST.PosLivelloSuperiore.Equals("Riferimento 2"))
                                                zenlelixPozzetto.quotaRif = OST.Rif2_quota;
                                            else if (OST.PosLivelloSuperiore.Equals("Riferimento 3"))
                                                zenlelixPozzetto.quotaRif = OST.Rif3_quota;
                                            ((zenlelixPozzettoFogna)PT).draw(mode);
                                            zenlelixPozzetto.bNotUseQt = false;
                                        }
                                    }
                                }
                                else
                                    ((zenlelixPozzettoFogna)PT).draw(mode);
                            }
                        }
                    }

                // Sollevamento objects use the same link test and the same non-negative
                // progressive rule, and are drawn as zenlelixSollevamento.
                O = this.component.getObjects((int)TipoOggBase.Sollevamento);
                if (Array_.NotNull(O))
                    foreach (zenlelixObject S in O)
                    {
                        bool b = false;
                        string link = S.getVarS("Link");
                        if (link.Equals("")) continue;
                        string[] links = link.Split(';');
                        if (object.Equals(links, null) || links.Length == 0) continue;
                        for (int k = 1; k <= links.Length; k++)
                        {
                            link = links[k - 1];

                            link = link.Replace(".I", "");
                            link = link.Replace(".E", "");

                            if (isElemProfilo(zenlelixObjectLink.getZenlelixObject(this.component, link)))
                            {
                                b = true;
                                break;
                            }
                        }
                        if (b)
                        {
                            var p = getProgElem(S);
                            if (Math.Round(p[1], 2) >= 0)
                                ((zenlelixSollevamento)S).draw(mode);
                        }
                    }

                // Scaricatore objects go through the same link and progressive test and are drawn
                // as zenlelixScaricatore.
                O = this.component.getObjects((int)TipoOggBase.Scaricatore);
                if (Array_.NotNull(O))
                    foreach (zenlelixObject S in O)
                    {
                        bool b = false;
                        string link = S.getVarS("Link");
                        if (link.Equals("")) continue;
                        string[] links = link.Split(';');
                        if (links == null || links.Length == 0) continue;
                        for (int k = 1; k <= links.Length; k++)
                        {
                            link = links[k - 1];

                            link = link.Replace(".I", "");
                            link = link.Replace(".E", "");

                            if (this.isElemProfilo(zenlelixObjectLink.getZenlelixObject(this.component, link)))
                            {
                                b = true;
                                break;
                            }
                        }
                        if (b)
                        {
                            var p = getProgElem(S);
                            if (Math.Round(p[1], 2) >= 0)
                                ((zenlelixScaricatore)S).draw(mode);
                        }
                    }
            }
            // For Tipo 2, only PozzettoAcquedotto objects are checked, using the same link and
            // progressive rules as above. At most one of the two Tipo blocks can run.
            if (this.Tipo.Equals(2))
            {
                O = this.component.getObjects((int)TipoOggBase.PozzettoAcquedotto);
                if (Array_.NotNull(O))
                    foreach (zenlelixObject PA in O)
                    {
                        bool b = false;
                        string link = PA.getVarS("Link");
                        if (link.Equals("")) continue;
                        string[] links = link.Split(';');
                        if (links == null || links.Length == 0) continue;
                        for (int k = 1; k <= links.Length; k++)
                        {
                            link = links[k - 1];

                            link = link.Replace(".I", "");
                            link = link.Replace(".E", "");

                            zenlelixObject obj_link = zenlelixObjectLink.getZenlelixObject(this.component, link);

                            if (obj_link != null && this.isElemProfilo(obj_link))
                            {
                                b = true;
                                break;
                            }
                        }
                        if (b)
                        {
                            var p = getProgElem(PA);
                            if (Math.Round(p[1], 2) >= 0)
                                ((zenlelixPozzettoAcquedotto)PA).draw(mode);
                        }
                    }
            }
        }

        /// <summary>
        /// Draws every Livelletta whose "Profilo" value equals this profile's Nome. When the query
        /// returns null or an empty array, nothing is drawn.
        /// </summary>
        public void drawLivellette(zenlelixDrawMode mode)
        {
            zenlelixObject[] livellette = component.getObjects((int)TipoOggBase.Livelletta, "Profilo", Nome, true);
            if (livellette != null && livellette.Length > 0)
                foreach (zenlelixObject liv in livellette)
                    liv.draw(mode);
        }

        /// <summary>
        /// Draws each enabled Cartiglio row as a band from ScostaPrf to ScostaPrf + LIni + LCrt +
        /// FLPrf + LEnd, closed by a right border. The row content is chosen by the Tipo of the
        /// zenlelixElementoCartiglio whose ID matches the row.
        /// </summary>
        public void drawCartiglioProfilo(zenlelixDrawMode mode, ViewOption options)
        {
            double quotaRiga;
            // Fixed text height for row descriptions; the hundred-mark labels use 1.2 times this,
            // which is 0.36.
            double hTesto = 0.3;

            cadView.addLayer(component.getPrefixLayer() + objectName() + ".cartiglio", zenlelixColor.foreground, 0, true);
            cadView.changeLayer(component.getPrefixLayer() + objectName() + ".cartiglio");
            cadView.setColor(zenlelixColor.byLayer);
            cadView.setTextHeight(hTesto);
            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);

            // Rows are 1-based when passed to getQuotaCartiglio. A disabled row draws nothing, not
            // even its border lines.
            for (int r = 1; r <= Cartiglio.Length; r++)
            {
                quotaRiga = getQuotaCartiglio(r);
                zenlelixDataRow riga = Cartiglio[r - 1];
                if (riga.getB("Disabilitato")) continue;

                double altezzaRiga = riga.getD("AltezzaRiga");
                // The padding fields are one tenth of the row height, so a 1.5 row gets 0.15 of
                // inset for its description and its hundred-mark bar.
                zeppaX = altezzaRiga / 10;
                zeppaY = altezzaRiga / 10;

                // The left description column, with its two vertical lines and the row text, is
                // drawn only when curTrattoProfilo is 1.
                if (curTrattoProfilo == 1)
                {
                    cadView.addLine(ScostaPrf, quotaRiga, ScostaPrf, quotaRiga + altezzaRiga);
                    cadView.addLine(ScostaPrf + LCrt, quotaRiga, ScostaPrf + LCrt, quotaRiga + altezzaRiga);
                    cadView.addText(ScostaPrf + zeppaX, quotaRiga + zeppaY, riga.getS("Descrizione"), hTesto);
                }

                cadView.addLine(ScostaPrf, quotaRiga, ScostaPrf + LIni + LCrt + FLPrf + LEnd, quotaRiga);
                cadView.addLine(ScostaPrf, quotaRiga + altezzaRiga, ScostaPrf + LIni + LCrt + FLPrf + LEnd, quotaRiga + altezzaRiga);

                // The element is stored in the eCrt field before the row drawers are called.
                eCrt = (zenlelixElementoCartiglio)component.getObject((int)TipoOggBase.ElementoCartiglio, "ID", riga.getI("ID").ToString());

                // "Idro" and "Sezioni" rows are drawn by drawElemCartiglio. They then also reach
                // drawPicCartiglio through the final else, where no branch matches their Tipo.
                if (eCrt.Tipo.Equals("Idro") || eCrt.Tipo.Equals("Sezioni"))
                    drawElemCartiglio(mode, options, eCrt, quotaRiga);

                if (eCrt.Tipo.Equals("Tubi"))
                    drawElemCartiglioTubi(mode, options, eCrt, quotaRiga);
                else if (eCrt.Tipo.Equals("Liv"))
                    drawLivCartiglio(mode, options, eCrt, quotaRiga);
                else if (eCrt.Tipo.Equals("TracPlan"))
                    drawTracciatoPlanimetricoCartiglio(mode, options, eCrt, quotaRiga);
                else if (eCrt.Tipo.Equals("TracAlt"))
                    drawTracciatoAltimetricoCartiglio(mode, options, eCrt, quotaRiga);
                else if (eCrt.Tipo.Equals("Etto") && datiPicchetti.Count > 0)
                {
                    // The "Etto" row is a bar hBarra tall, drawn between two horizontal lines from
                    // the profile start to xFine. Every other 100-unit segment is filled with a
                    // centre line, and a tick with a label marks each hundred.
                    double hBarra = 0.1;
                    double xFine = ScostaPrf + LIni + LCrt + FLPrf;
                    // resto is the offset of StartProg past its last hundred. For StartProg 1250,
                    // resto is 50, so the first hundred (1300) falls 50 units along the profile.
                    double resto = StartProg % 100;
                    double yBarra = quotaRiga + zeppaY + hBarra / 2;
                    // Counts the whole hundreds from StartProg to the last stake. With a last
                    // stake at 1580 and StartProg 1250, 330/100 truncates to 3. Convert.ToInt16
                    // throws OverflowException when the count is beyond the Int16 range.
                    int nEtto = Convert.ToInt16(Math.Truncate((datiPicchetti[datiPicchetti.Count - 1].Progressiva - StartProg) / 100));

                    cadView.addLine(ScostaPrf + LIni + LCrt, quotaRiga + zeppaY, xFine, quotaRiga + zeppaY);
                    cadView.addLine(ScostaPrf + LIni + LCrt, quotaRiga + zeppaY + hBarra, xFine, quotaRiga + zeppaY + hBarra);

                    // Fills segments for n = 1, 3, 5 and so on. With resto 50 and nEtto 3, it
                    // fills PrfX(0)–PrfX(50) and then PrfX(150)–PrfX(250). When n reaches nEtto +
                    // 1, the last filled segment runs out to xFine.
                    for (int n = 1; n <= nEtto + 1; n += 2)
                    {
                        if (n == 1 && resto > 0)
                            cadView.addLine(PrfX(0), yBarra, PrfX(100 - resto), yBarra);
                        else if (n <= nEtto)
                            cadView.addLine(PrfX((n - 1) * 100 - resto), yBarra, PrfX(n * 100 - resto), yBarra);
                        else
                            cadView.addLine(PrfX((n - 1) * 100 - resto), yBarra, xFine, yBarra);
                    }

                    // Draws ticks for n up to nEtto + 1, each shifted back by resto after the
                    // first one; the step n = nEtto + 2 draws only the closing tick at xFine. With
                    // StartProg 1250, the ticks at PrfX(0) and PrfX(50) are labelled 12 and 13.
                    for (int n = 1; n <= nEtto + 2; n++)
                    {
                        if (n < nEtto + 2)
                        {
                            double xEtto = PrfX((n - 1) * 100);
                            if (n > 1 && resto > 0)
                                xEtto = PrfX((n - 1) * 100 - resto);

                            cadView.addLine(xEtto, quotaRiga + zeppaY, xEtto, quotaRiga + zeppaY + hBarra);
                            // The justification is centred only for the label and then restored to
                            // the default, so text drawn later in the row is not centred.
                            cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.def);
                            if (StartProg > 0)
                                cadView.addText(xEtto, quotaRiga + zeppaY + hBarra + zeppaY, ((int)(StartProg / 100) + n - 1).ToString("0"), hTesto * 1.2);
                            else
                                cadView.addText(xEtto, quotaRiga + zeppaY + hBarra + zeppaY, (n - 1).ToString(), hTesto * 1.2);
                            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                        }
                        else
                            cadView.addLine(xFine, quotaRiga + zeppaY, xFine, quotaRiga + zeppaY + hBarra);
                    }
                }
                else
                    drawPicCartiglio(mode, options, eCrt, quotaRiga);

                // Closes the row with a vertical line at the far right end of the band.
                cadView.addLine(ScostaPrf + LIni + LCrt + FLPrf + LEnd, quotaRiga, ScostaPrf + LIni + LCrt + FLPrf + LEnd, quotaRiga + altezzaRiga);
            }
        }

        /// <summary>
        /// Returns true only when the tolerance is nonzero, the previous progressive is nonzero,
        /// and the step is smaller than the tolerance. A step of 100 to 103 with tolerance 5 is
        /// true, so that label is suppressed. Because callers start eCrt.Prog at 0, the first label
        /// of a row is never suppressed.
        /// </summary>
        private bool IsSmallDist(double prog_prec, double prog_cur, double tolleranza)
        {
            return tolleranza != 0 && prog_prec != 0 && prog_cur - prog_prec < tolleranza;
        }

        /// <summary>
        /// Writes one value per stake along a table row. The Tipo is tested in order, so exact
        /// "QuoteT" is caught before "QuotePZ…" and "QuotePZ…" before any other "Quote…". Ticks are
        /// drawn for each stake, but text is skipped when IsSmallDist reports it too close to the
        /// last label; a label that is written updates eCrt.Prog.
        /// </summary>
        public void drawPicCartiglio(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            double xCur = 0;
            double xNext = 0;
            string testo;
            IEdsCADView view = mode.cadView();

            if (eCrt == null || eCrt.Disabilitato) return;

            double hCar = eCrt.AltezzaCar;
            double lCar = eCrt.AltezzaCar * 0.8;
            double hRiga = eCrt.AltezzaRiga;
            double toll = eCrt.Tolleranza;
            // With Decimali 3 the format is "0.000". With Decimali 0 or less it is "0.00".
            string formato = "0";
            if (eCrt.Decimali > 0)
            {
                formato += ".";
                for (int n = 1; n <= eCrt.Decimali; n++) formato += "0";
            }
            else formato = "0.00";

            string tipo = eCrt.Tipo;
            view.setTextHeight(hCar);
            // The rotation is set before the empty-list check below, so an early return leaves it
            // in place.
            if (tipo.Equals("Parz")) view.setRotation(0);
            else view.setRotation(90);

            if (datiPicchetti == null || datiPicchetti.Count == 0) return;

            // ProgIni is the origin for every x position in the row. eCrt.Prog is reset so that
            // the first label is not suppressed.
            ProgIni = datiPicchetti[0].Progressiva;
            eCrt.Prog = 0;

            for (int s = 1; s <= datiPicchetti.Count; s++)
            {
                dataPic pic = datiPicchetti[s - 1];
                dataPic picPrec = null;
                dataPic picSucc = null;
                if (s > 1) picPrec = datiPicchetti[s - 2];
                if (s < datiPicchetti.Count) picSucc = datiPicchetti[s];

                // xNext is only read by the "Parz" branch, which skips the last stake, so the 0
                // set for the last stake is never used there.
                if (picSucc != null) xNext = PrfX(picSucc.Progressiva - ProgIni);
                else xNext = 0;

                //spostamento del testo per picchetti coincidenti
                double scost = 0;
                // Only interior stakes are shifted. A stake within 0.01 of the previous one is
                // moved one character width right, and otherwise one within 0.01 of the next is
                // moved left, so the two labels do not overlap.
                if (s > 1 && s < datiPicchetti.Count)
                {
                    if (Math.Abs(picPrec.Progressiva - pic.Progressiva) < 0.01) scost = lCar;
                    else if (Math.Abs(pic.Progressiva - picSucc.Progressiva) < 0.01) scost = -lCar;
                }

                xCur = PrfX(pic.Progressiva - ProgIni);

                if (tipo.Equals("Pic"))
                {
                    view.setTooltip(pic.Nome);
                    // A name is written only when it differs from the previous stake's name.
                    // One-character names are horizontal and centred on the stake; longer names
                    // are vertical.
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll) && (picPrec == null || !pic.Nome.Equals(picPrec.Nome)))
                    {
                        if (pic.Nome.Length == 1)
                        {
                            view.setRotation(0);
                            view.addText(xCur - lCar / 2 + scost, q + hCar / 4, pic.Nome, hCar);
                            eCrt.Prog = pic.Progressiva;
                        }
                        else
                        {
                            view.setRotation(90);
                            view.addText(xCur + hCar / 2 + scost, q + hCar / 4, pic.Nome, hCar);
                            eCrt.Prog = pic.Progressiva;
                        }
                    }
                    if (!pic.nota.Equals(""))
                    {
                        // The note is written vertically above the table at getHCrt() + hCar. This
                        // left/baseline justification is not reset afterwards, so it stays in
                        // effect for later text in this call.
                        view.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
                        view.setRotation(90);
                        view.setTooltip(pic.nota);
                        view.addText(xCur, getHCrt() + hCar, pic.nota, hCar);
                    }
                }
                else if (tipo.Equals("Codice") && pic.Codice != null)
                {
                    view.setTooltip(pic.Codice);
                    // Null codes are skipped, and a code equal to the previous stake's code is not
                    // repeated. Codes containing '.' are vertical at 0.8 of the text height; other
                    // codes are horizontal.
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll) && (picPrec == null || !pic.Codice.Equals(picPrec.Codice)))
                    {
                        if (pic.Codice.Contains('.'))
                        {
                            view.setRotation(90);
                            view.addText(xCur + hCar / 2 + scost, q + 0.2, pic.Codice, hCar * 0.8);
                            eCrt.Prog = pic.Progressiva;
                        }
                        else
                        {
                            view.setRotation(0);
                            view.addText(xCur - lCar / 2 + scost, q + hCar / 4, pic.Codice, hCar);
                            eCrt.Prog = pic.Progressiva;
                        }
                    }
                }
                else if (tipo.Equals("Pozzetto") && !pic.Pozzetto.Equals(""))
                {
                    // Written only for stakes with a non-empty Pozzetto, and with no check against
                    // the previous stake's value.
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.setTooltip(pic.Pozzetto);
                        view.setRotation(0);
                        view.addText(xCur - lCar / 2 + scost, q + hCar / 4, pic.Pozzetto, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.EndsWith("Prog"))
                {
                    // Matches any Tipo ending in "Prog"; a leading "Sv" uses SvProgressiva. The
                    // text is ProgIni + prog - StartProg, so ProgIni 1000, prog 1250 and StartProg
                    // 1000 give "1250.00".
                    double prog = pic.Progressiva;
                    if (tipo.StartsWith("Sv")) prog = pic.SvProgressiva;

                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + hRiga, xCur, q + hRiga - 0.2);
                    testo = (ProgIni + prog - StartProg).ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, prog, toll))
                    {
                        view.addText(xCur + hCar / 2, q + 0.2, testo, hCar);
                        eCrt.Prog = prog;
                    }
                }
                else if (tipo.EndsWith("Parz"))
                {
                    // Writes the distance from each stake to the next. It is horizontal when its
                    // length times lCar fits the gap, vertical when at least one character height
                    // fits, and omitted otherwise. For example, "12.50" with lCar 0.2 needs 1.0;
                    // in a 0.8 gap it is written vertically if hCar is at most 0.8.
                    if (s < datiPicchetti.Count)
                    {
                        double progDa = pic.Progressiva;
                        double progA = picSucc.Progressiva;
                        if (tipo.StartsWith("Sv"))
                        {
                            progDa = pic.SvProgressiva;
                            progA = picSucc.SvProgressiva;
                        }

                        view.setRotation(0);
                        view.addLine(xCur, q, xCur, q + hRiga);
                        view.addLine(xNext, q, xNext, q + hRiga);
                        testo = (progA - progDa).ToString(formato);

                        if (testo.Length * lCar <= xNext - xCur && !IsSmallDist(eCrt.Prog, progDa, toll))
                        {
                            view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                            view.addText((xCur + xNext) / 2, q + hRiga / 2 + lCar / 2, testo, hCar);
                            view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            eCrt.Prog = progDa;
                        }
                        else if (hCar <= xNext - xCur && !IsSmallDist(eCrt.Prog, progDa, toll))
                        {
                            view.setRotation(90);
                            view.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.top);
                            view.addText(xCur, q, testo, hCar);
                            view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            view.setRotation(0);
                            eCrt.Prog = progDa;
                        }
                    }
                }
                else if (tipo.Equals("QuoteT"))
                {
                    // The ticks and the value are drawn only when the stake name differs from the
                    // previous one, so repeated stakes get nothing.
                    if (picPrec == null || !pic.Nome.Equals(picPrec.Nome))
                    {
                        view.addLine(xCur, q, xCur, q + 0.2);
                        view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                        testo = getQuota(pic, tipo).ToString(formato);
                        if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                        {
                            view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                            eCrt.Prog = pic.Progressiva;
                        }
                    }
                }
                else if (tipo.StartsWith("QuotePZ"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    testo = getQuota(pic, tipo).ToString(formato);
                    // The two values are compared after formatting. With "0.00", 12.341 and 12.344
                    // both print "12.34", so one label is drawn; otherwise the two labels are
                    // placed 0.6 text heights either side.
                    string testo2 = getQuota2(pic, tipo).ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        if (testo2.Equals(testo))
                            view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        else
                        {
                            view.addText(xCur + hCar / 2 + scost - hCar * 0.6, q + 0.2, testo, hCar);
                            view.addText(xCur + hCar / 2 + scost + hCar * 0.6, q + 0.2, testo2, hCar);
                        }
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.StartsWith("Quote"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    testo = getQuota(pic, tipo).ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("HScavo"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    // Qt - Qfs, so Qt 105.40 and Qfs 102.90 print "2.50".
                    testo = (pic.Qt - pic.Qfs).ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("HRinterro"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    // Qt - Qcp, formatted like the other per-stake values.
                    testo = (pic.Qt - pic.Qcp).ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("DiffQuote"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    // Qfp - Qt, the reverse order of the two differences above.
                    testo = (pic.Qfp - pic.Qt).ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("h"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    // Direct per-stake values: the "h", "hu", "hc" and "Ht" branches print the
                    // field of the same name.
                    testo = pic.h.ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("hu"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    testo = pic.hu.ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("hc"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    testo = pic.hc.ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.Equals("Ht"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    testo = pic.Ht.ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.StartsWith("Rif"))
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    // Only "Rif1" to "Rif3" read RifQuota[0..2]. Any other "Rif…" Tipo still draws
                    // its ticks and adds empty text.
                    testo = "";
                    if (tipo == "Rif1") testo = pic.RifQuota[0].ToString(formato);
                    if (tipo == "Rif2") testo = pic.RifQuota[1].ToString(formato);
                    if (tipo == "Rif3") testo = pic.RifQuota[2].ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (tipo.StartsWith("Linea") && NumLinee > 0)
                {
                    view.addLine(xCur, q, xCur, q + 0.2);
                    view.addLine(xCur, q + eCrt.AltezzaRiga, xCur, q + eCrt.AltezzaRiga - 0.2);
                    // Linea2 and Linea3 need NumLinee above 1 and 2; below that they get empty
                    // text, while the ticks are still drawn.
                    testo = "";
                    if (tipo == "Linea1") testo = pic.Ql[0].ToString(formato);
                    if (tipo == "Linea2" && NumLinee > 1) testo = pic.Ql[1].ToString(formato);
                    if (tipo == "Linea3" && NumLinee > 2) testo = pic.Ql[2].ToString(formato);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, toll))
                    {
                        view.addText(xCur + hCar / 2 + scost, q + 0.2, testo, hCar);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
            }
            // Restores horizontal text for later drawing, since the branches leave the rotation at
            // 0 or 90.
            view.setRotation(0);
        }

        /// <summary>
        /// Labels each selected element whose zenlelixType is in getElemTypes() over its span, from
        /// its start progressive to start + length. "Tubi" and "Sezioni" use the typology
        /// description, and "Idro" uses getIdroInfo for zenlelixEMTrasporto subclasses.
        /// </summary>
        public void drawElemCartiglio(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            double xIni = 0;
            double xFin = 0;
            string[] testi = null;
            IEdsCADView view = mode.cadView();

            if (eCrt == null || eCrt.Disabilitato) return;

            double hCar = eCrt.AltezzaCar;
            double lCar = eCrt.AltezzaCar * 0.8;
            double hRiga = eCrt.AltezzaRiga;
            double toll = eCrt.Tolleranza;
            string formato = "0";
            if (eCrt.Decimali > 0)
            {
                formato += ".";
                for (int n = 1; n <= eCrt.Decimali; n++) formato += "0";
            }
            else formato = "0.##";

            string tipo = eCrt.Tipo;
            view.setTextHeight(hCar);

            if (datiPicchetti == null || datiPicchetti.Count == 0) return;

            ProgIni = datiPicchetti[0].Progressiva;
            eCrt.Prog = 0;

            // indice decides the alternating stagger of shrunken labels. It advances for every
            // entry that reaches the end of the loop, matched or not, but not for entries skipped
            // by the empty-coordinates continue.
            int indice = 0;
            foreach (zenlelixObjectInSelection obs in Elementi)
            {
                zenlelixObject obj = obs.getZenlelixObject(component);
                if (obj != null && getElemTypes().Contains(obj.zenlelixType()))
                {
                    IZenlelixPolyline linea = (IZenlelixPolyline)obj;
                    zenlelixTipologia tip = obj.getTipologia();

                    point3D[] coords = linea.loadCoords(mode.drawmode);
                    if (coords == null || coords.Length == 0) continue;

                    // The span starts at element 1 of getProgElem and covers getLunghezza(false).
                    // Both ends are shifted by ProgIni before PrfX.
                    double prog = getProgElem(obj)[1];
                    double lunghezza = linea.getLunghezza(false);
                    xIni = PrfX(prog - ProgIni);
                    xFin = PrfX(prog + lunghezza - ProgIni);

                    view.addLine(xIni, q, xIni, q + hRiga);
                    view.addLine(xFin, q, xFin, q + hRiga);

                    if (tip != null && (tipo.Equals("Tubi") || tipo.Equals("Sezioni")))
                        testi = new string[] { tip.Descrizione };
                    else if (tipo.Equals("Idro") && obj.GetType().IsSubclassOf(typeof(zenlelixEMTrasporto)))
                        testi = (obj as zenlelixEMTrasporto).getIdroInfo();

                    if (testi != null && testi.Length == 1)
                    {
                        int lenTesto = testi[0] == null ? 0 : testi[0].Length;
                        // The text may exceed the span by 20%. Ten characters at lCar 0.2 need
                        // 2.0, which fits a 1.8 span because 1.8 × 1.2 = 2.16.
                        if (!IsSmallDist(eCrt.Prog, prog, toll) && lenTesto * lCar <= (xFin - xIni) * 1.2)
                        {
                            view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                            view.addText((xIni + xFin) / 2, q + hRiga / 2 + lCar / 2, testi[0], hCar);
                            view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            eCrt.Prog = prog;
                        }
                        else if (!IsSmallDist(eCrt.Prog, prog, toll))
                        {
                            //testo ridotto, sfalsato a righe alterne
                            double sfalsa = indice % 2 * hCar;
                            // Text that does not fit is drawn at 0.75 height and raised by one
                            // text height on odd indice, so neighbouring short spans do not
                            // collide.
                            view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                            view.addText((xIni + xFin) / 2, q + hRiga / 2 + lCar / 2 + sfalsa, testi[0], hCar * 0.75);
                            view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            eCrt.Prog = prog;
                        }
                    }
                    else if (testi != null && testi.Length > 1)
                    {
                        // With several texts, each line is 1.5 text heights below the previous
                        // one. This path does not consult IsSmallDist, so these labels are always
                        // drawn.
                        view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                        for (int r = 1; r <= testi.Length; r++)
                            view.addText((xIni + xFin) / 2, q + hRiga / 2 + lCar / 2 - (r - 1) * hCar * 1.5, testi[r - 1], hCar);
                        view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                        eCrt.Prog = prog;
                    }
                }
                indice++;
            }
        }
        #endregion
    }
}
