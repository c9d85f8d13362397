/*
 * Draws a longitudinal profile in two parts: the design layer and the title-block strip under it.
 * For the design layer, it collects line settings from the title-block elements into a ViewOption
 * and passes them to each selected element as it draws it. It then draws the grade lines and,
 * depending on the profile type, the manholes, lifting stations or outfalls linked to the profile.
 * The strip is drawn one row at a time, and each row goes to a specialised routine. The methods
 * share instance state: datiPicchetti, ProgIni, StartProg, the zeppaX/zeppaY margins and the
 * current eCrt. eCrt.Prog holds the last labelled progressive and is used to skip labels that fall
 * within the row tolerance.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using Google.Maps;

namespace selbeZa
{
    public partial class csiProfilo : csiAnnotation, ICsiPolyline
    {
        #region progetto

        /// <summary>
        /// Builds the design layer. It first fills a ViewOption from the title-block elements, then
        /// draws the selected elements with it, then the grade lines, then the network objects for
        /// the profile type. The options object is built once and shared by every element drawn
        /// here, so a setting changed by one element's draw is seen by the later ones.
        /// </summary>
        public void drawProgetto(csiDrawMode mode)
        {
            // The layer is named from the component prefix and this object's name, so each profile
            // gets its own ".progetto" layer; changeLayer then makes it current for the drawing
            // that follows.
            cadView.addLayer(component.getPrefixLayer() + objectName() + ".progetto", csiColor.foreground, 0, true);
            cadView.changeLayer(component.getPrefixLayer() + objectName() + ".progetto");
            ViewOption options = new ViewOption(this.component, this);
            // Each key below follows the same pattern. When the title-block element exists, it
            // sets an enable flag (the inverse of Disabilitato), a colour and a pen style. When
            // the element is missing, the option keeps whatever default ViewOption gave it.
            csiElementoCartiglio elemCarDatiProfilo = getElemCartiglio("QuoteFP");
            if (elemCarDatiProfilo != null)
            {
                options.bFondoProgetto = !elemCarDatiProfilo.Disabilitato;
                options.colFP = elemCarDatiProfilo.Colore;
                // The pen style is the position of the element's TipoLinea in
                // csiComponent._ListofTipoLinea, less one, cast to PenStyle.
                options.psFP = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("QuoteAP");
            if (elemCarDatiProfilo != null)
            {
                options.bAsseProgetto = !elemCarDatiProfilo.Disabilitato;
                options.colAP = elemCarDatiProfilo.Colore;
                options.psAP = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("QuoteCP");
            if (elemCarDatiProfilo != null)
            {
                options.bCieloProgetto = !elemCarDatiProfilo.Disabilitato;
                options.colCP = elemCarDatiProfilo.Colore;
                options.psCP = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("QuoteFS");
            if (elemCarDatiProfilo != null)
            {
                options.bFondoScavo = !elemCarDatiProfilo.Disabilitato;
                options.colFS = elemCarDatiProfilo.Colore;
                options.psFS = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("h");
            if (elemCarDatiProfilo != null)
            {
                options.bh = !elemCarDatiProfilo.Disabilitato;
                options.colh = elemCarDatiProfilo.Colore;
                options.psh = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("hu");
            if (elemCarDatiProfilo != null)
            {
                options.bhu = !elemCarDatiProfilo.Disabilitato;
                options.colhu = elemCarDatiProfilo.Colore;
                options.pshu = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("hc");
            if (elemCarDatiProfilo != null)
            {
                options.bhc = !elemCarDatiProfilo.Disabilitato;
                options.colhc = elemCarDatiProfilo.Colore;
                options.pshc = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            elemCarDatiProfilo = getElemCartiglio("Ht");
            if (elemCarDatiProfilo != null)
            {
                options.bHt = !elemCarDatiProfilo.Disabilitato;
                options.colHt = elemCarDatiProfilo.Colore;
                options.psHt = (PenStyle)(ExtStrings.indexOf(elemCarDatiProfilo.TipoLinea, csiComponent._ListofTipoLinea) - 1);
            }
            // FondPressioni is copied in both branches. Only the piezometric flag depends on
            // whether the QuotePZ element exists, and it is forced to false when the element is
            // missing.
            elemCarDatiProfilo = getElemCartiglio("QuotePZ");
            if (elemCarDatiProfilo != null)
            {
                options.FondPressioni = this.FondamentalePressioni;
                options.bPiezometriche = !elemCarDatiProfilo.Disabilitato;
            }
            else
            {
                options.FondPressioni = this.FondamentalePressioni;
                options.bPiezometriche = false;
            }

            // Each entry of the selection is resolved against the component. Entries that resolve
            // to null, or to a type matched by none of the branches, are passed over without
            // drawing.
            if (Elementi != null)
            {
                foreach (csiObjectInSelection os in Elementi)
                {
                    csiObject obj = os.getCsiObject(component);
                    if (obj != null)
                    {
                        // IsSubclassOf is false for csiEMTrasporto itself, so only derived
                        // types take this branch. The other branches compare exact types, so their
                        // subclasses do not match.
                        if (obj.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
                        {
                            csiEMTrasporto emTrasporto = (csiEMTrasporto)obj;
                            emTrasporto.profiloViewOptions = options;
                            // viewObjectOptions is written onto the shared draw mode just before
                            // each draw, and it stays set on mode after this loop ends.
                            mode.viewObjectOptions = options;
                            emTrasporto.draw(mode);

                        }
                        else if (obj.GetType().Name.Equals("csiProfilo"))
                        {
                            // Every csiProfilo in the selection triggers drawIntersezioni
                            // again.
                            drawIntersezioni(mode);
                        }
                        else if (obj.GetType().Equals(Type.GetType("selbeZa.csiTrinceaScavo")))
                        {
                            csiTrinceaScavo trincea = (csiTrinceaScavo)obj;
                            trincea.profiloViewOptions = options;
                            mode.viewObjectOptions = options;
                            trincea.draw(mode);
                        }
                        else if (obj.GetType().Equals(Type.GetType("selbeZa.csiRPCondotta")))
                        {
                            // Only an object whose exact type is csiRPCondotta enters here; it is
                            // then drawn through a csiRPTratto reference.
                            csiRPTratto rp = (csiRPTratto)obj;
                            mode.viewObjectOptions = options;
                            rp.draw(mode);
                        }
                        else if (obj.GetType().Equals(Type.GetType("selbeZa.csiRDTratto")))
                        {
                            csiRDTratto rd = (csiRDTratto)obj;
                            mode.viewObjectOptions = options;
                            rd.draw(mode);
                        }
                    }
                }
            }
            // Grade lines are drawn only for profiles of type Livellette, after all the selected
            // elements.
            if (Tipo == (int)csiProfili.TipiProfilo.Livellette)
            {
                drawLivellette(mode);
            }
            // parent is set only here, so the manholes, lifting stations and outfalls drawn below
            // see this profile as their parent, while the selected elements drawn above did not
            // get it from this method.
            mode.parent = this;

            csiObject[] objects = null;
            // For sewer profiles, three object kinds are scanned in turn: sewer manholes, lifting
            // stations and outfalls. An object is drawn only if one of its links points to an
            // element of this profile and its progressive on the profile, rounded to two decimals,
            // is not negative.
            if (Tipo == (int)csiProfili.TipiProfilo.Fognatura)
            {
                objects = component.getObjects((int)csiEM.TipiEM.PozzettoFognario);
                if (objects != null)
                {
                    foreach (csiObject o in objects)
                    {
                        bool flagIsElemProfilo = false;
                        // "Link" holds semicolon-separated link names. Each name has every ".I"
                        // and ".E" removed before lookup, so for example "C12.I" is looked up as
                        // "C12". An empty string skips the object entirely.
                        string sLinks = o.getVarS("Link");
                        if (!sLinks.Equals(""))
                        {
                            string[] aLink = sLinks.Split(';');
                            if (aLink != null && aLink.Length > 0)
                            {
                                for (int k = 1; k <= aLink.Length; k++)
                                {
                                    sLinks = aLink[k - 1];
                                    sLinks = sLinks.Replace(".I", "");
                                    sLinks = sLinks.Replace(".E", "");
                                    csiObject obj = csiObjectLink.getCsiObject(component, sLinks);
                                    // The search stops at the first link that resolves to an
                                    // object which isElemProfilo accepts; the other links are not
                                    // examined.
                                    if (obj != null && isElemProfilo(obj))
                                    {
                                        flagIsElemProfilo = true;
                                        break;
                                    }
                                }
                                if (flagIsElemProfilo == true)
                                {
                                    double[] aStart = getProgElem(o);
                                    // getProgElem's second entry is used as the progressive along
                                    // the profile. Rounding to two decimals lets tiny negatives
                                    // through: -0.004 rounds to 0 and is drawn, while -0.006
                                    // rounds to -0.01 and is skipped.
                                    if (aStart != null && Math.Round(aStart[1], 2) >= 0)
                                    {
                                        // When stakes are generated from sections, the manhole is
                                        // drawn against the section found near its rounded
                                        // progressive, using the value 3 as passed to findPNear.
                                        // If no section is found, the manhole is not drawn at all.
                                        if (this.GenerazionePic.Equals("Sezioni"))
                                        {
                                            // The section is searched along the link returned by
                                            // getLink() and cast to csiSezioneTracciato. The
                                            // result decides which upper level the manhole is
                                            // drawn to.
                                            csiSezioneTracciato ts = (csiSezioneTracciato)csiSezioneTracciato.findPNear(component, getLink( ), Math.Round(aStart[1], 2), 3);

                                            if (ts != null)
                                            {
                                                if (ts.PosLivelloSuperiore.Equals("Terreno"))
                                                {
                                                    ((csiPozzettoFogna)o).draw(mode);
                                                }
                                                else
                                                {
                                                    // bNotUseQt and quotaRif are static, so they apply
                                                    // to every csiPozzetto drawn while they are set.
                                                    // The flag is cleared right after the draw, but
                                                    // quotaRif keeps its value. A PosLivelloSuperiore
                                                    // other than the three references leaves the
                                                    // previous quotaRif in use.
                                                    csiPozzetto.bNotUseQt = true;
                                                    if (ts.PosLivelloSuperiore.Equals("Riferimento 1"))
                                                    {
                                                        csiPozzetto.quotaRif = ts.Rif1_quota;
                                                    }
                                                    else if (ts.PosLivelloSuperiore.Equals("Riferimento 2"))
                                                    {
                                                        csiPozzetto.quotaRif = ts.Rif2_quota;
                                                    }
                                                    else if (ts.PosLivelloSuperiore.Equals("Riferimento 3"))
                                                    {
                                                        csiPozzetto.quotaRif = ts.Rif3_quota;
                                                    }
                                                    ((csiPozzettoFogna)o).draw(mode);

                                                    // Only the flag is reset after the draw, so later
                                                    // csiPozzetto draws go back to their own levels.
                                                    csiPozzetto.bNotUseQt = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ((csiPozzettoFogna)o).draw(mode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Lifting stations use the same link test as manholes. Here getProgElem's result
                // is indexed directly, without the null check used for manholes, and the drawing
                // is done through csiSollevamento.
                objects = component.getObjects((int)csiEM.TipiEM.Sollevamento);
                if (objects != null)
                {
                    foreach (csiObject o in objects)
                    {
                        bool flagIsElemProfilo = false;
                        string sLinks = o.getVarS("Link");
                        if (!sLinks.Equals(""))
                        {
                            string[] aLink = sLinks.Split(';');
                            if (aLink != null && aLink.Length > 0)
                            {
                                for (int k = 1; k <= aLink.Length; k++)
                                {
                                    sLinks = aLink[k - 1];
                                    sLinks = sLinks.Replace(".I", "");
                                    sLinks = sLinks.Replace(".E", "");
                                    csiObject obj = csiObjectLink.getCsiObject(component, sLinks);
                                    if (isElemProfilo(obj))
                                    {
                                        flagIsElemProfilo = true;
                                        break;
                                    }
                                }
                                if (flagIsElemProfilo && Math.Round(getProgElem(o)[1], 2) >= 0)
                                {
                                    ((csiSollevamento)o).draw(mode);
                                }
                            }
                        }
                    }
                }

                // Outfalls repeat the lifting-station logic, and the matching objects are drawn as
                // csiScaricatore.
                objects = component.getObjects((int)csiEM.TipiEM.Scaricatore);
                if (objects != null)
                {
                    foreach (csiObject o in objects)
                    {
                        bool flagIsElemProfilo = false;
                        string sLinks = o.getVarS("Link");
                        if (!sLinks.Equals(""))
                        {
                            string[] aLink = sLinks.Split(';');
                            if (aLink != null && aLink.Length > 0)
                            {
                                for (int k = 1; k <= aLink.Length; k++)
                                {
                                    sLinks = aLink[k - 1];
                                    sLinks = sLinks.Replace(".I", "");
                                    sLinks = sLinks.Replace(".E", "");
                                    csiObject obj = csiObjectLink.getCsiObject(component, sLinks);
                                    if (isElemProfilo(obj))
                                    {
                                        flagIsElemProfilo = true;
                                        break;
                                    }
                                }
                                if (flagIsElemProfilo && Math.Round(getProgElem(o)[1], 2) >= 0)
                                {
                                    ((csiScaricatore)o).draw(mode);
                                }
                            }
                        }
                    }
                }
            }

            // Water-supply profiles draw only water manholes, with the same link and non-negative
            // progressive test as the sewer manholes. There is no section-based variant here.
            if (Tipo == (int)csiProfili.TipiProfilo.Acquedotto)
            {
                objects = component.getObjects((int)csiEM.TipiEM.PozzettoAcquedotto);
                if (objects != null)
                {
                    foreach (csiObject o in objects)
                    {
                        bool flagIsElemProfilo = false;
                        string sLinks = o.getVarS("Link");
                        if (!sLinks.Equals(""))
                        {
                            string[] aLink = sLinks.Split(';');
                            if (aLink != null && aLink.Length > 0)
                            {
                                for (int k = 1; k <= aLink.Length; k++)
                                {
                                    sLinks = aLink[k - 1];
                                    sLinks = sLinks.Replace(".I", "");
                                    sLinks = sLinks.Replace(".E", "");
                                    csiObject obj = csiObjectLink.getCsiObject(component, sLinks);
                                    if (obj != null && isElemProfilo(obj))
                                    {
                                        flagIsElemProfilo = true;
                                        break;
                                    }
                                }
                                if (flagIsElemProfilo == true && Math.Round(getProgElem(o)[1], 2) >= 0)
                                {
                                    ((csiPozzettoAcquedotto)o).draw(mode);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the Livelletta objects selected with the field "Profilo" and this profile's
        /// Nome, then draws each one with the same mode. Nothing is drawn when the result is null
        /// or empty.
        /// </summary>
        public void drawLivellette(csiDrawMode mode)
        {
            csiObject[] objects = component.getObjects((int)csiEM.TipiEM.Livelletta, "Profilo", Nome, true);
            if (objects != null && objects.Length > 0)
            {
                foreach (csiObject livellettaO in objects)
                {
                    livellettaO.draw(mode);
                }
            }
        }
        #endregion //progetto

        #region cartiglio

        /// <summary>
        /// Draws the title-block strip one row at a time, from top to bottom as given by
        /// getQuotaCartiglio. Each enabled row gets its horizontal borders and, on the first
        /// profile segment only, its legend cell. It then gets content from the routine that
        /// matches its element Tipo, and finally a closing vertical line at the far right.
        /// </summary>
        public void drawCartiglioProfilo(csiDrawMode mode, ViewOption options)
        {
            double yPos;
            double txHei = 0.3;
            // The return value is not used here; getHCrt is called before any row is laid out.
            getHCrt();

            cadView.addLayer(component.getPrefixLayer() + objectName() + ".cartiglio", csiColor.foreground, 0, true);
            cadView.changeLayer(component.getPrefixLayer() + objectName() + ".cartiglio");
            cadView.setColor(csiColor.byLayer);
            cadView.setTextHeight(txHei);
            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
            // Cartiglio rows are 1-based in the loop and map to index i-1. A disabled row gets no
            // lines at all, but later rows still take their position from getQuotaCartiglio(i).
            for (int i = 1; i <= Cartiglio.Length; i = (i + 1))
            {
                yPos = getQuotaCartiglio(i);
                csiDataRow cart = Cartiglio[i - 1];
                if (!cart.getB("Disabilitato"))
                {
                    double rowHeight = cart.getD("AltezzaRiga");
                    // zeppaX and zeppaY are fields, set to a tenth of the current row height. They
                    // are used by the legend text and by the hectometre bar below. A row 1.0 high
                    // gives 0.1 margins.
                    zeppaX = rowHeight / 10;
                    zeppaY = rowHeight / 10;

                    // legend on row
                    if (curTrattoProfilo == 1) // first 'tratto del profilo'
                    {
                        cadView.addLine(ScostaPrf, yPos, ScostaPrf, yPos + rowHeight);
                        cadView.addLine(ScostaPrf + LCrt, yPos, ScostaPrf + LCrt, yPos + rowHeight);
                        cadView.addText(ScostaPrf + zeppaX, yPos + zeppaY, cart.getS("Descrizione"), txHei);
                    }
                    // draw row
                    cadView.addLine(ScostaPrf, yPos, ScostaPrf + LIni + LCrt + FLPrf + LEnd, yPos);
                    cadView.addLine(ScostaPrf, yPos + rowHeight, ScostaPrf + LIni + LCrt + FLPrf + LEnd, yPos + rowHeight);

                    // The row's ID is used to fetch its title-block element. The result is stored
                    // in the eCrt field and passed to the content routine, which updates
                    // eCrt.Prog.
                    eCrt = (csiElementoCartiglio)component.getObject((int)csiProfili.TipiOggettiProfilo.ElementoCartiglio, "ID", cart.getI("ID").ToString());
                    // This test is separate from the chain below. An Idro or Sezioni row also
                    // reaches the final else, where drawPicCartiglio matches none of its types and
                    // adds no lines or text.
                    if (eCrt.Tipo.Equals("Idro") || eCrt.Tipo.Equals("Sezioni"))
                    {
                        drawElemCartiglio(mode, options, eCrt, yPos);
                    }
                    if (eCrt.Tipo.Equals("Tubi"))
                    {
                        // The pipe segments are gathered here so that drawElemCartiglioTubi has
                        // them before it draws.
                        getTrattiForTubi();
                        drawElemCartiglioTubi(mode, options, eCrt, yPos);
                    }
                    else if (eCrt.Tipo.Equals("Liv"))
                    {
                        drawLivCartiglio(mode, options, eCrt, yPos);
                    }
                    else if (eCrt.Tipo.Equals("TracPlan"))
                    {
                        drawTracciatoPlanimetricoCartiglio(mode, options, eCrt, yPos);
                    }
                    else if (eCrt.Tipo.Equals("TracAlt"))
                    {
                        drawTracciatoAltimetricoCartiglio(mode, options, eCrt, yPos);
                    }
                    else if (eCrt.Tipo.Equals("Etto") && datiPicchetti.Count > 0)
                    {
                        double yend = 0.1; // YLength of the cross of the pic
                        double htot = ScostaPrf + LIni + LCrt + FLPrf; // Col where to stop the drawing
                        // nHundred is the number of whole hundreds between StartProg and the last
                        // stake. For example, StartProg 250 with a last stake at 730 gives
                        // Truncate(480/100) = 4. Convert.ToInt16 limits the count to the Int16
                        // range.
                        int nHundred = Convert.ToInt16(Math.Truncate((datiPicchetti[datiPicchetti.Count - 1].Progressiva - StartProg) / 100));

                        // Draw first and last lines
                        cadView.addLine(ScostaPrf + LIni + LCrt, yPos + zeppaY, ScostaPrf + LIni + LCrt + FLPrf, yPos + zeppaY);
                        cadView.addLine(ScostaPrf + LIni + LCrt, yPos + zeppaY + yend, ScostaPrf + LIni + LCrt + FLPrf, yPos + zeppaY + yend);

                        // Only odd k are used, so the middle line is filled on every other
                        // hundred, like a chequered bar. With StartProg 250 (remainder 50) and
                        // nHundred 4, the ranges are: k=1 draws 0..50 (up to 300), k=3 draws
                        // 150..250, and k=5 exceeds nHundred and runs from 350 to htot.
                        for (int k = 1; k <= ((nHundred + 1)); k = k + 2)
                        {
                            // When the start is not on a round hundred, the first stretch is
                            // shortened to reach only the next multiple of 100. When it is on a
                            // round hundred, k=1 falls to the next branches and covers a full
                            // 0..100.
                            if (k == 1 && (StartProg % 100) > 0)
                            {
                                //Draw (first line) part if ONLY start < 100* n
                                cadView.addLine(PrfX(0), yPos + zeppaY + yend / 2, PrfX(100 - (StartProg % 100)), yPos + zeppaY + yend / 2);
                            }
                            else if (k <= nHundred)
                            {
                                cadView.addLine(PrfX((k - 1) * 100 - (StartProg % 100)), yPos + zeppaY + yend / 2, PrfX(k * 100 - (StartProg % 100)), yPos + zeppaY + yend / 2);
                            }
                            else
                            {
                                cadView.addLine(PrfX((k - 1) * 100 - (StartProg % 100)), yPos + zeppaY + yend / 2, htot, yPos + zeppaY + yend / 2);
                            }
                        }

                        // Draw the short lines
                        for (int k = 1; k <= ((nHundred + 2)); k++)
                        {
                            if (k < (nHundred + 2))
                            {
                                double xHund = PrfX((k - 1) * 100);
                                // After the first tick, ticks are shifted back by the remainder so
                                // they land on round hundreds. With StartProg 250, k=2 puts a tick
                                // at PrfX(50), which is progressive 300.
                                if (k > 1 && (StartProg % 100) > 0) xHund = PrfX((k - 1) * 100 - (StartProg % 100));

                                cadView.addLine(xHund, yPos + zeppaY, xHund, yPos + zeppaY + yend);
                                cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.def);
                                // The label is the hundred count. With StartProg 250, the ticks
                                // read 2 at the start, then 3, 4, 5, 6. A StartProg of zero or
                                // less simply counts 0, 1, 2 and so on.
                                if (StartProg > 0) cadView.addText(xHund, yPos + zeppaY + yend + zeppaY, ((int)(StartProg / 100) + k - 1).ToString("0"), txHei * 1.2);
                                else cadView.addText(xHund, yPos + zeppaY + yend + zeppaY, (k - 1).ToString(), txHei * 1.2);
                                cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            }
                            else
                            {
                                // The last iteration only closes the bar with a tick at the right
                                // edge of the profile area, and it has no label.
                                cadView.addLine(htot, yPos + zeppaY, htot, yPos + zeppaY + yend);
                            }
                        }
                    }
                    else
                    {
                        // Every type not handled above, and an Etto row with no stakes, is drawn
                        // stake by stake.
                        drawPicCartiglio(mode, options, eCrt, yPos);
                    }
                    // end of the 'tratto di profilo', a line
                    cadView.addLine(ScostaPrf + LIni + LCrt + FLPrf + LEnd, yPos, ScostaPrf + LIni + LCrt + FLPrf + LEnd, yPos + rowHeight);
                }
            }
        }

        /// <summary>
        /// A label is judged too close only when a tolerance is set, a previous label exists (a
        /// nonzero progressive) and the gap is below the tolerance. With tolerance 5, 103 after 100
        /// is skipped. A previous progressive of exactly 0 never suppresses, and a current value
        /// below the previous one counts as close.
        /// </summary>
        private bool IsSmallDist(double prog_prec, double prog_cur, double tolleranza)
        {
            // return true if current distance less onf tolerance distance.
            return tolleranza!=0 && prog_prec!=0 && (prog_cur-prog_prec) < tolleranza;
        }

        /// <summary>
        /// Writes one title-block row of per-stake values. It walks datiPicchetti in order and
        /// picks the value from the row Tipo. It places each label at the stake's x, given by PrfX
        /// of its distance from the first stake. The last drawn progressive is kept in eCrt.Prog so
        /// that labels closer than the row tolerance are skipped.
        /// </summary>
        public void drawPicCartiglio(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double yPos)
        {
            double x, xnext;

            string pezzi;

            // This local view, taken from the draw mode, hides the cadView field for the rest of
            // the method.
            IEdsCADView cadView = mode.cadView();

            if (object.Equals(eCrt,null) || eCrt.Disabilitato) return;

            // txWid estimates the width of one character as 0.8 of the text height, and the fit
            // tests below use it.
            double txHei = eCrt.AltezzaCar; double txWid = eCrt.AltezzaCar * 0.8; double yHei = eCrt.AltezzaRiga; double tl = eCrt.Tolleranza;
            string ss = "0";
            
            // The number format has Decimali zeros after the point, so Decimali 3 gives "0.000".
            // Zero or negative Decimali gives two decimals.
            if (eCrt.Decimali > 0)
            {
                ss = ss + ".";
                for (int i = 1; i <= eCrt.Decimali; i = (i + 1))
                {
                    ss = (ss + "0");
                }
            }
            else
            {
                ss = "0.00";
            }
            string s = eCrt.Tipo;
            cadView.setTextHeight(txHei);
            // Only a row whose Tipo is exactly "Parz" starts horizontal. Every other type starts
            // rotated 90, and several branches below set their own rotation.
            if (s.Equals("Parz")) cadView.setRotation(0);
            else cadView.setRotation(90);

            if (object.Equals(datiPicchetti,null) || datiPicchetti.Count.Equals(0))
            {
                return;
            }

            // ProgIni is the first stake's progressive, so x positions are measured from it.
            // eCrt.Prog is reset to 0 so that the first label of the row is never suppressed.
            ProgIni = datiPicchetti[0].Progressiva;
            eCrt.Prog = 0;
            for (int i = 1; i <= datiPicchetti.Count; i = (i + 1))
            {
                dataPic pic = datiPicchetti[i - 1];
                dataPic pic_prec = null;
                dataPic pic_succ = null;
                if (i > 1)
                {
                    pic_prec = datiPicchetti[i - 2];
                }
                if (i < datiPicchetti.Count)
                {
                    pic_succ = datiPicchetti[i];
                }

                // The last stake has no successor, so xnext is 0. Only the Parz branch reads
                // xnext, and it skips the last stake.
                if (pic_succ != null)
                {
                    xnext = PrfX(pic_succ.Progressiva - ProgIni);
                }
                else
                {
                    xnext = 0;
                }
                double shiftX = 0;
                
                // Interior stakes that coincide with a neighbour (within 0.01) are nudged by one
                // character width, right when matching the previous stake and left when matching
                // the next, so the two labels do not overlap. The first and last stakes are never
                // shifted.
                if (i > 1 && i < datiPicchetti.Count)
                {
                    if (Math.Abs(pic_prec.Progressiva - pic.Progressiva) < 0.01)
                    {
                        shiftX = txWid;
                    }
                    else if (Math.Abs(pic.Progressiva - pic_succ.Progressiva) < 0.01)
                    {
                        shiftX = -txWid;
                    }
                }
                x = PrfX((pic.Progressiva - ProgIni));
                
                if (s.Equals("Pic"))
                {
                    cadView.setTooltip(pic.Nome);
                    // The name is written unless it is too close to the last label or repeats the
                    // previous stake's name. A one-character name is centred horizontally, and a
                    // longer one is written vertically, offset by half the text height.
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        if (pic_prec == null || !(pic.Nome.Equals(pic_prec.Nome)))
                        {
                            if (pic.Nome.Length == 1)
                            {
                                cadView.setRotation(0);
                                cadView.addText(x - txWid / 2 + shiftX, yPos + txHei / 4, pic.Nome, txHei);
                                eCrt.Prog = pic.Progressiva;
                            }
                            else
                            {
                                cadView.setRotation(90);
                                cadView.addText(x + txHei / 2 + shiftX, yPos + txHei / 4, pic.Nome, txHei);
                                eCrt.Prog = pic.Progressiva;
                            }
                        }
                    }
                    // A note is written vertically above the strip at getHCrt() plus one text
                    // height, with left/baseline justification. It ignores the tolerance and the
                    // name-repeat test.
                    if (!pic.nota.Equals(""))
                    {
                        cadView.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
                        cadView.setRotation(90);
                        cadView.setTooltip(pic.nota);
                        cadView.addText(x, getHCrt() + txHei, pic.nota, txHei);
                    }
                }
                else if (s.Equals("Codice") && pic.Codice != null)
                {
                    cadView.setTooltip(pic.Codice);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        if (pic_prec == null || !(pic.Codice.Equals(pic_prec.Codice)))
                        {
                            // A code containing a dot is written vertically at 0.8 size. Other
                            // codes are centred horizontally at full size. A code equal to the
                            // previous stake's code is not repeated.
                            if (pic.Codice.Contains('.'))
                            {
                                cadView.setRotation(90);
                                cadView.addText(x + txHei / 2 + shiftX, yPos + 0.2, pic.Codice, txHei * 0.8);
                                eCrt.Prog = pic.Progressiva;
                            }
                            else
                            {
                                double k = 1;
                                cadView.setRotation(0);
                                cadView.addText(x - txWid * k / 2 + shiftX, yPos + txHei / 4, pic.Codice, txHei);
                                eCrt.Prog = pic.Progressiva;
                            }
                        }
                    }
                }
                else if (s.Equals("Pozzetto") && !pic.Pozzetto.Equals(""))
                {
                    // A manhole name is written horizontally whenever the tolerance allows, with
                    // no check against the previous stake.
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.setTooltip(pic.Pozzetto);
                        double k = 1;
                        cadView.setRotation(0);
                        cadView.addText(x - txWid * k / 2 + shiftX, yPos + txHei / 4, pic.Pozzetto, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.EndsWith("Prog"))
                {
                    double p = pic.Progressiva;
                    if (s.StartsWith("Sv")) p = pic.SvProgressiva;
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + yHei, x, yPos + yHei - 0.2);
                    // The value is relative to StartProg. With ProgIni 1000, p 1050 and StartProg
                    // 1000, the label reads 50.00. For "Sv" types, p is the SvProgressiva and is
                    // also the value tested against the tolerance.
                    pezzi = (ProgIni + p - StartProg).ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, p, tl))
                    {
                        cadView.addText((x + txHei / 2), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = p;
                    }
                }
                else if (s.EndsWith("Parz"))
                {
                    // Each stake except the last labels the partial distance to the next stake.
                    // Separators are drawn at both ends, and the "Sv" variants use SvProgressiva
                    // values.
                    if (i < datiPicchetti.Count)
                    {
                        double p1 = pic.Progressiva;
                        double p2 = pic_succ.Progressiva;
                        if (s.StartsWith("Sv"))
                        {
                            p1 = pic.SvProgressiva;
                            p2 = pic_succ.SvProgressiva;
                        }
                        cadView.setRotation(0);
                        cadView.addLine(x, yPos, x, yPos + yHei);
                        cadView.addLine(xnext, yPos, xnext, yPos + yHei);
                        pezzi = (p2 - p1).ToString(ss); // Parz length between 2 points
                        // The text is centred horizontally when its estimated width fits the gap.
                        // For example, "12.50" at txHei 0.2 needs 5 × 0.16 = 0.8.
                        if ((pezzi.Length * txWid <= (xnext - x)) && !IsSmallDist(eCrt.Prog, p1, tl))
                        {
                            cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                            cadView.addText(((x + xnext) / 2), yPos + yHei / 2 + txWid / 2, pezzi, txHei);
                            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            eCrt.Prog = p1;
                        }
                        else if (txHei <= (xnext - x) && !IsSmallDist(eCrt.Prog, p1, tl))
                        {
                            // Otherwise, the text is written vertically at the left separator if
                            // the gap is at least one text height. Narrower gaps get no label, and
                            // eCrt.Prog is left unchanged.
                            cadView.setRotation(90);
                            cadView.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.top);
                            cadView.addText(x, yPos, pezzi, txHei);
                            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            cadView.setRotation(0);
                            eCrt.Prog = p1;
                        }
                    }
                }
                else if (s.Equals("QuoteT"))
                {
                    // Ground levels are labelled once per stake name, so a repeated name gets
                    // neither ticks nor text.
                    if (pic_prec == null || !(pic.Nome.Equals(pic_prec.Nome)))
                    {
                        cadView.addLine(x, yPos, x, yPos + 0.2);
                        cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                        pezzi = getQuota(pic, s).ToString(ss);
                        if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                        {
                            cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                            eCrt.Prog = pic.Progressiva;
                        }
                    }
                }
                else if (s.StartsWith("QuotePZ"))
                {
                    // These branches depend on their order: exact "QuoteT", then prefix "QuotePZ",
                    // then the generic "Quote" prefix. A "QuotePZ" row placed after the generic
                    // test would never reach getQuota2.
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    pezzi = getQuota(pic, s).ToString(ss);
                    string pezzi2 = getQuota2(pic, s).ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        // When both levels format to the same text, one value is written. When
                        // they differ, the two values are written side by side, 0.6 text heights
                        // to each side of the usual position.
                        if (pezzi2.Equals(pezzi))
                        {
                            cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        }
                        else
                        {
                            cadView.addText((x + txHei / 2 + shiftX) - 0.6 * txHei, yPos + 0.2, pezzi, txHei);
                            cadView.addText((x + txHei / 2 + shiftX) + 0.6 * txHei, yPos + 0.2, pezzi2, txHei);
                        }
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.StartsWith("Quote"))
                {
                    // Any other "Quote…" type reads its level through getQuota with the row type,
                    // and draws short ticks at the bottom and top of the row.
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    pezzi = getQuota(pic, s).ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("HScavo"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    // Excavation depth is ground level minus excavation bottom.
                    pezzi = (pic.Qt - pic.Qfs).ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("HRinterro"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    // Backfill height is ground level minus the value in Qcp.
                    pezzi = (pic.Qt - pic.Qcp).ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("DiffQuote"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    // The difference is the value in Qfp minus ground level, so it is positive
                    // where Qfp lies above the ground.
                    pezzi = (pic.Qfp - pic.Qt).ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("h"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    // The h, hu, hc and Ht rows each print the matching field of the stake
                    // directly, with the same ticks and tolerance test.
                    pezzi = pic.h.ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("hu"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    pezzi = pic.hu.ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("hc"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    pezzi = pic.hc.ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.Equals("Ht"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    pezzi = pic.Ht.ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.StartsWith("Rif"))
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    // Rif1 to Rif3 read RifQuota indexes 0 to 2. Any other "Rif…" type still draws
                    // ticks and advances eCrt.Prog, but with empty text.
                    pezzi = "";
                    if (s == "Rif1") pezzi = pic.RifQuota[0].ToString(ss);
                    if (s == "Rif2") pezzi = pic.RifQuota[1].ToString(ss);
                    if (s == "Rif3") pezzi = pic.RifQuota[2].ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
                else if (s.StartsWith("Linea") && NumLinee > 0)
                {
                    cadView.addLine(x, yPos, x, yPos + 0.2);
                    cadView.addLine(x, yPos + eCrt.AltezzaRiga, x, yPos + eCrt.AltezzaRiga - 0.2);
                    // A line value is read only when NumLinee covers it. For example, with
                    // NumLinee 1, a Linea2 row draws ticks and empty text.
                    pezzi = "";
                    if (s == "Linea1") pezzi = pic.Ql[0].ToString(ss);
                    if (s == "Linea2" && NumLinee > 1) pezzi = pic.Ql[1].ToString(ss);
                    if (s == "Linea3" && NumLinee > 2) pezzi = pic.Ql[2].ToString(ss);
                    if (!IsSmallDist(eCrt.Prog, pic.Progressiva, tl))
                    {
                        cadView.addText((x + txHei / 2 + shiftX), yPos + 0.2, pezzi, txHei);
                        eCrt.Prog = pic.Progressiva;
                    }
                }
            }
            // Rotation is reset so that later drawing on the view starts horizontal.
            cadView.setRotation(0);
        }

        /// <param name="mode">the draw mode.</param>
        /// <param name="options">the profile options.</param>
        /// <param name="eCrt">the current cover.</param>
        /// <param name="yPos">the y position of the cover.</param>
        public void drawElemCartiglio(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double yPos)
        {
            // Labels selected elements along a title-block row. Each element in Elementi whose
            // type is in getElemTypes() and that has coordinates in the profile gets separators at
            // its start and end. The text comes from its tipologia description or its hydraulic
            // info and is placed at the centre of its span.
            double x, xnext;

            string[] pezzi = null;

            IEdsCADView cadView = mode.cadView();

            if (eCrt == null || eCrt.Disabilitato) return;

            double txHei = eCrt.AltezzaCar; double txWid = eCrt.AltezzaCar * 0.8; double yHei = eCrt.AltezzaRiga; double tl = eCrt.Tolleranza;
            string ss = "0";

            if (eCrt.Decimali > 0)
            {
                ss = ss + ".";
                for (int i = 1; i <= eCrt.Decimali; i = (i + 1))
                {
                    ss = (ss + "0");
                }
            }
            else
            {
                // With no decimals set, the format is "0.##", which keeps up to two optional
                // decimals.
                ss = "0.##";
            }
            string s = eCrt.Tipo;
            cadView.setTextHeight(txHei);

            if (object.Equals(datiPicchetti,null) || datiPicchetti.Count.Equals(0))
            {
                return;
            }

            // A null selection leaves the row empty; ProgIni and eCrt.Prog are then not reset by
            // this method.
            if (Elementi != null)
            {
                ProgIni = datiPicchetti[0].Progressiva;
                eCrt.Prog = 0;
                // nCheck counts the selection entries that reach the end of the loop body. An
                // entry with no coordinates skips the increment, but one that fails the type
                // filter does not. Its parity staggers crowded labels.
                int nCheck = 0;
                foreach (csiObjectInSelection os in Elementi)
                {
                    csiObject obji = os.getCsiObject(component);

                    // This local Tipo is the element's tipologia and hides the profile's Tipo
                    // property inside the loop.
                    if (obji != null && getElemTypes( ).Contains(obji.csiType( )))
                    {
                        ICsiPolyline pobji = (ICsiPolyline)obji;
                        csiTipologia Tipo = obji.getTipologia();
                        
                        if (Tipo != null) {
                            // The diameter returned here, in metres, is not stored.
                            Tipo.Forma2D.getDiametro(uSdM_L.m);
                        }

                        // Empty or missing coordinates mean the element is not on this profile, so
                        // it gets no separators and no label.
                        point3D[] acoords = pobji.loadCoords(mode.drawmode);
                        if (acoords == null || acoords.Length.Equals(0))
                        {
                            //Obj not in profile
                            continue;
                        }
                        // An element spans from its profile progressive to that progressive plus
                        // its length. Both ends are measured from the first stake, like the stake
                        // labels.
                        double progStart = getProgElem(obji)[1];
                        double length = pobji.getLunghezza(false);
                        x = PrfX((progStart - ProgIni));
                        xnext = PrfX((progStart + length - ProgIni));

                        cadView.addLine(x, yPos, x, yPos + yHei);
                        cadView.addLine(xnext, yPos, xnext, yPos + yHei);

                        if (Tipo != null)
                        {
                            // For Tubi and Sezioni, the text is the tipologia description. For
                            // Idro, it is the lines from getIdroInfo, and only elements derived
                            // from csiEMTrasporto give it.
                            if (s.Equals("Tubi") || s.Equals("Sezioni"))
                            {
                                pezzi = new string[] { Tipo.Descrizione };
                            }
                        }
                        if (s.Equals("Idro") && obji.GetType().IsSubclassOf(typeof(csiEMTrasporto)))
                        {
                            pezzi = ((csiEMTrasporto)obji).getIdroInfo();
                        }

                        if (pezzi != null && pezzi.Length == 1)
                        {
                            // A single line is drawn full size when its estimated width fits in
                            // 1.2 times the span, allowing 20% overhang. A null text counts as
                            // zero width.
                            if (!IsSmallDist(eCrt.Prog, progStart, tl) && (pezzi[0] ?? "").Length * txWid <= (xnext - x) * 1.2)
                            {
                                cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                cadView.addText(((x + xnext) / 2), yPos + yHei / 2 + txWid / 2, pezzi[0], txHei);
                                cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                                eCrt.Prog = progStart;
                            }
                            else if (!IsSmallDist(eCrt.Prog, progStart, tl))
                            {
                                // A line that does not fit is drawn at 0.75 size, and on odd
                                // nCheck it is raised by one text height. Neighbouring crowded
                                // labels therefore alternate heights.
                                double k = (nCheck % 2) * txHei;
                                cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                cadView.addText(((x + xnext) / 2), yPos + yHei / 2 + txWid / 2 + k, pezzi[0], txHei * 0.75);
                                cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                                eCrt.Prog = progStart;
                            }
                        }
                        else if (pezzi != null && pezzi.Length > 1)
                        {
                            cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                            // Multi-line text is stacked downward from the row centre, 1.5 text
                            // heights apart. It is written without the tolerance test, and
                            // eCrt.Prog still advances.
                            for (int i = 1; i <= pezzi.Length; i = (i + 1))
                            {
                                cadView.addText(((x + xnext) / 2), yPos + yHei / 2 + txWid / 2 - (i - 1) * txHei * 1.5, pezzi[i - 1], txHei);
                            }
                            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            eCrt.Prog = progStart;
                        }
                    }
                    // Elements that fail the type filter also advance the count, so they change
                    // the stagger parity of the elements after them.
                    nCheck++;
                }
            }
        }
        #endregion
    }

}
