/*
 * Draws title-block rows that depend on the profile's elements: pipe descriptions, slope and
 * length runs, and sewer runs. It also groups elements into stretches with the same description.
 * Each draw method resets ProgIni to the first station's progressive, so datiPicchetti must
 * already be built. It then places ticks and centred labels between q and q + AltezzaRiga.
 * eCrt.Prog carries the progressive of the last written label so IsSmallDist can suppress nearby
 * ones. drawLivCartiglioFgn hands its run bounds to drawLivFgn through the shared X and X2 fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
    public partial class zenlelixProfilo
    {
        /// <summary>
        /// Draws one description per element, such as a pipe type when Tipo is "Tubi" or "Sezioni".
        /// Ticks go at the element's start and end.
        /// </summary>
        public void drawElemCartiglioTubi(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            double x, X;
            // buffer is declared outside the loop. An element with no tipologia, or a Tipo other
            // than "Tubi"/"Sezioni", reuses the previous element's text.
            string buffer="";

            IEdsCADView cv = mode.cadView();
            if (eCrt == null || eCrt.Disabilitato)
                return;

            double textHeight = eCrt.AltezzaCar;
            double smallHeight = eCrt.AltezzaCar * 0.8;
            double Hriga = eCrt.AltezzaRiga;
            double Tol = eCrt.Tolleranza;

            int dec = eCrt.Decimali;
            string fmt = "0";
            if (dec > 0)
            {
                fmt += ".";
                for (int i = 1; i <= dec; i++)
                    fmt += "0";
            }
            else
                fmt = "0.##";

            string Tipo=eCrt.Tipo;
            cv.setTextHeight(textHeight);
            if (datiPicchetti == null || datiPicchetti.Count == 0)
                return;
            ProgIni = datiPicchetti[0].Progressiva;
            // Resetting Prog to 0 lets the first label pass the IsSmallDist check unless it lies
            // within Tol of progressive 0.
            eCrt.Prog = 0;

            int index = 0;
            foreach (zenlelixObjectInSelection ois in Elementi)
            {
                zenlelixObject o = ois.getZenlelixObject(component);
                if (o == null || !getElemTypes().Contains(o.zenlelixType()))
                {
                    // index still advances for skipped elements, so the alternating offset below
                    // follows element position.
                    index++;
                    continue;
                }
                IZenlelixPolyline iLinea = (IZenlelixPolyline)o;
                zenlelixTipologia tip = o.getTipologia();
                double wi=0;
                if (tip != null)
                    wi = tip.Forma2D.getDiametro(uSdM_L.m);
                point3D[] coords = iLinea.loadCoords(mode.drawmode);
                if (coords == null || coords.Length == 0)
                    continue;

                // Index 1 of getProgElem is used as the element's starting progressive throughout
                // this file.
                double p = getProgElem(o)[1];
                double l = iLinea.getLunghezza(false);
                {
                    x = PrfX(p - ProgIni);
                    X = PrfX(p + l - ProgIni);
                    cv.addLine(x, q, x, q + Hriga);
                    cv.addLine(X, q, X, q + Hriga);

                    if(tip != null)
                    { 
			            if (Tipo.Equals("Tubi") || Tipo.Equals("Sezioni"))
				            buffer = tip.Descrizione;
                    }

                    if (!IsSmallDist(eCrt.Prog, p, Tol) && buffer.Length * smallHeight <= (X - x) * 1.2)
                    {
                        cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                        cv.addText((x + X) / 2.0, q + Hriga / 2.0 + smallHeight / 2.0, buffer, textHeight);
                        cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                        eCrt.Prog = p;
                    }
                    else if (!IsSmallDist(eCrt.Prog, p, Tol))
                    {
                        // Odd indices lift the smaller text by one text height. Adjacent long
                        // labels are staggered instead of overlapping.
                        double dh = (index % 2) * textHeight;
                        cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                        cv.addText((x + X) / 2.0, q + Hriga / 2.0 + smallHeight / 2.0+ dh, buffer, textHeight * 0.75);
                        cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                        eCrt.Prog = p;
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Groups consecutive elements with the same type description into stretches. Stations must
        /// not be empty, and every element must be a zenlelixEMTrasporto or the cast throws.
        /// </summary>
        public trattoCrt[] getTrattiForTubi()
        {
            // getTrattiForTubi, which builds the stretches described above, writes the shared X
            // and X2 fields as it goes.
            var tratti = new List<trattoCrt>();

            string buffer="";
            ProgIni = datiPicchetti[0].Progressiva;
            foreach (zenlelixObjectInSelection ois in Elementi)
            {

                zenlelixEMTrasporto me = (zenlelixEMTrasporto)ois.getZenlelixObject(component);
                if (me == null) 
                    continue;
                double p = getProgElem(me)[1];
                double l = me.getLunghezza(false);
                X = PrfX(p - ProgIni);
                X2 = PrfX(p + l - ProgIni);
                zenlelixTipologia tip = me.getTipologia();
                if (tip != null) 
                { 
                    string ss=tip.Descrizione;
		            if (ss != buffer)
                    {
                        if (tratti.Count > 0)
                            tratti[tratti.Count - 1].X2 = X2;
                        trattoCrt t = new trattoCrt();
                        t.X = X;
                        t.X2 = X2;
                        t.bufferFormat = ss;
                        tratti.Add(t);
                        buffer = ss;
                    }
                }
                // Every element extends the current last stretch to its own end. Example: two
                // consecutive elements both described "A" give one stretch from the first's start
                // to the second's end.
                if (tratti.Count > 0)
                    tratti[tratti.Count - 1].X2 = X2;

            }
            return tratti.ToArray();
        }

        /// <summary>
        /// Draws the slope row. Output-line elements are drawn from their altimetric bitmap
        /// objects, with a closing tick only after the last one. Other elements are split into runs
        /// of near-equal slope, each getting ticks and the lines from getLivInfo. Elements of type
        /// 1106 or loops are skipped without advancing index.
        /// </summary>
        public void drawLivCartiglio(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            double x, X, p, l;
            string[] bufFormat = null;

            if (Elementi == null)
                return;
            IEdsCADView cv = mode.cadView();
            if (eCrt == null || eCrt.Disabilitato)
                return;
            double textHeight = eCrt.AltezzaCar;
            double smallHeight = eCrt.AltezzaCar * 0.8;
            double Hriga = eCrt.AltezzaRiga;
            double Tol = eCrt.Tolleranza;

            int dec = eCrt.Decimali;
            string fmt = "0";
            if (dec > 0)
            {
                fmt += ".";
                for (int i = 1; i <= dec; i++)
                    fmt += "0";
            }
            else
                fmt = "0.##";

            string Tipo = eCrt.Tipo;
            cv.setTextHeight(textHeight);
            if (datiPicchetti == null || datiPicchetti.Count == 0)
                return;
            ProgIni = datiPicchetti[0].Progressiva;

            int index = 0;
            foreach (zenlelixObjectInSelection ois in Elementi)
            {
                zenlelixObject o = ois.getZenlelixObject(component);
                if (o == null || !getElemTypes().Contains(o.zenlelixType()))
                {
                    index++;
                    continue;
                }
                if (o.zenlelixType() == 1106 || o.zenlelixType() == zenlelixCostants.eM1002LOOP)
                    continue;
                zenlelixEMTrasporto linea = (zenlelixEMTrasporto)o;
                if (linea.zenlelixType() == zenlelixCostants.eM192OUTPUT_LINE)// lineaUscita
                {
                    zenlelixObject[] objs = component.getObjects(zenlelixCostants.eM247BITMAP_ELEM, "Elemento", linea.getLinkName());
                    if (objs != null)
                    {
                        for (int xi = 1; xi <= objs.Length; xi++)
                        {
                            var eAlt = objs[xi - 1] as zenlelixElementoTracciatoAltimetrico;
                            x = PrfX(eAlt.ProgIni);
                            X = PrfX(eAlt.ProgIni + eAlt.Lunghezza);
                            cv.addLine(x, q, x, q + Hriga);
                            if (xi == objs.Length)
                                cv.addLine(X, q, X, q + Hriga);
                            bufFormat = new string[] { eAlt.getInfo(1) };
                            if (bufFormat.Length * smallHeight <= (X - x) * 1.2)
                            {
                                cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                cv.addText((x + X) / 2.0, q + Hriga / 2.0 + smallHeight / 2.0, bufFormat[0], textHeight);
                                cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                            }
                            else
                            {
                                bufFormat = new string[] { eAlt.getInfo(-1) };
                                cv.setRotation(90);
                                cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                cv.addText((x + X) / 2.0, q + Hriga / 2.0 + smallHeight / 2.0, bufFormat[0], textHeight * 0.50);
                                cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                                cv.setRotation(0);
                            }
                        }
                        continue;
                    }
                }
                zenlelixTipologia tip = linea.getTipologia();
                double wi=tip.Forma2D.getDiametro(uSdM_L.m);
                point3D[] coords = linea.loadCoords(mode.drawmode);
                if (coords == null || coords.Length == 0)
                    continue;

                p = getProgElem(linea)[1];
                coords = linea.loadCoords(mode.drawmode);
                l = linea.getLunghezza(false);
                {
                    double pr = 0, pri = 0, penc = 0;
                    var i = 1;
                    var j = 2;
                    // A run starts at vertex i and grows while the slope from i to the next vertex
                    // stays within 0.01 of the slope from i to j. At the last vertex, or on a
                    // larger change, the run i..j is drawn and the next run starts at j.
                    while (j <= linea.coords.Length)
                    {
                        penc = linea.getPend(i, j);
                        if (j == linea.coords.Length || System.Math.Abs(linea.getPend(i, j + 1) - penc) >= 0.01)
                        {

                            // Run ends are converted to distances along the element and offset by
                            // the element's start progressive p before PrfX.
                            pr = zenlelixRappresentazioneMultiLinea.getProg(linea, i, false);
                            pri = zenlelixRappresentazioneMultiLinea.getProg(linea, j, false);
                            x = PrfX(p + pr - ProgIni);
                            X = PrfX(p + pri - ProgIni);
                            cv.addLine(x, q, x, q + Hriga);
                            cv.addLine(X, q, X, q + Hriga);
                            bufFormat = linea.getLivInfo(i, j);

                            if (bufFormat != null && bufFormat.Length == 1)
                            {

                                // The check uses the element start p, not the run start. Once a
                                // run is labelled, eCrt.Prog equals p, and IsSmallDist decides
                                // whether later runs of the same element get a single-line label.
                                if (!IsSmallDist(eCrt.Prog, p, Tol) && bufFormat.Length * smallHeight <= (X - x) * 1.2)
                                {
                                    cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                    cv.addText((x + X) / 2, q + Hriga / 2 + smallHeight / 2, bufFormat[0], textHeight);
                                    cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                                    eCrt.Prog = p;
                                }
                                else if (!IsSmallDist(eCrt.Prog, p, Tol))
                                {
                                    double dh = (index % 2) * textHeight;
                                    cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                    cv.addText((x + X) / 2, q + Hriga / 2 + smallHeight / 2 + dh, bufFormat[0], textHeight * 0.75);
                                    cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                                    eCrt.Prog = p;
                                }
                            }
                            else if (bufFormat != null && bufFormat.Length > 1)
                            {
                                cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                                for (int n = 1; n <= bufFormat.Length; n++)
                                    cv.addText((x + X) / 2, q + Hriga / 2 + smallHeight / 2 - (n - 1) * textHeight * 1.5, bufFormat[n - 1], textHeight);
                                cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                                eCrt.Prog = p;
                            }
                            i = j;
                            j++;
                        }
                        else
                            j++;
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Draws sewer runs across consecutive elements. linea1 holds the element where the current
        /// run began and linea2 the latest element. A run is closed where linea1's slope changes by
        /// 0.01 or more, and then labelled with length, slope and drop. If no break is found, one
        /// run from linea1 vertex i to linea2 vertex j1 is drawn after the loop.
        /// </summary>
        public void drawLivCartiglioFgn(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            IEdsCADView cv = mode.cadView();
            double prog1, prog2, pend;
            var bufFormat = new string[10];


            if (Elementi == null || eCrt == null || eCrt.Disabilitato)
                return;

            if (datiPicchetti == null || datiPicchetti.Count == 0)
                return;
            ProgIni = datiPicchetti[0].Progressiva;

            zenlelixEMTrasporto o;
            zenlelixEMTrasporto linea1 = null, linea2 = null;
            int index = 0;
            int i = 0, j1 = 0;

            var l = 0.0;
            for (int j = 1; j <= Elementi.Length; j++)
            {
                // Every element is cast to zenlelixEMTrasporto, so any other kind throws here.
                o = (zenlelixEMTrasporto)Elementi[j - 1].getZenlelixObject(component);
                if (j == 1)
                    linea1 = o;
                else
                    linea2 = o;
                point3D[] coords = o.loadCoords(mode.drawmode);
                if (coords == null || coords.Length == 0)
                    continue;
                coords = o.loadCoords(mode.drawmode);
                l += o.getLunghezza(false);
                i = 1;
                j1 = 2;
                while (j1 <= o.coords.Length)
                {
                    pend = o.getPend(i, j1);
                    // The last vertex ends the scan of this element without closing a run. The run
                    // can then continue into the next element.
                    if (j1 == o.coords.Length)
                        break;
                    if (System.Math.Abs(linea1.getPend(i, j1 + 1) - pend) >= 0.01)
                    {
                        prog1 = getProgElem(linea1)[1] + zenlelixRappresentazioneMultiLinea.getProg(linea1, i, false);
                        prog2 = getProgElem(linea2)[1] + zenlelixRappresentazioneMultiLinea.getProg(linea2, j1, false);
                        string pr1 = "L=" + ExtConvert.ToString(prog2 - prog1);
                        string pr2 = "I=" + ExtConvert.ToString(linea1.pendenza) + "%";
                        // The drop is length times slope percent. Example: L 40 and slope 0.5 %
                        // give DY 0.2.
                        string pr3 = "DY=" + ExtConvert.ToString((prog2 - prog1) * linea1.pendenza / 100);
                        bufFormat = new string[] { pr1, pr2, pr3 };

                        // X and X2 are fields that drawLivFgn reads, so they must be set before
                        // that call.
                        X = PrfX(prog1 - ProgIni);
                        X2 = PrfX(prog2 - ProgIni);
                        drawLivFgn(mode, options, eCrt, q, prog1, prog2, bufFormat);
                        index++;
                        i = j1;
                        j1++;
                        linea1 = linea2;
                        l = 0;
                    }
                    else
                        j1++;

                }
            }

            if (index == 0)
            {
                prog1 = getProgElem(linea1)[1] + zenlelixRappresentazioneMultiLinea.getProg(linea1, i, false);
                prog2 = getProgElem(linea2)[1] + zenlelixRappresentazioneMultiLinea.getProg(linea2, j1, false);
                string pr1 = "L=" + ExtConvert.ToString(prog2 - prog1);
                string pr2 = "I=" + ExtConvert.ToString(linea1.pendenza) + "%";
                string pr3 = "DY=" + ExtConvert.ToString((prog2 - prog1) * linea1.pendenza / 100);
                bufFormat = new string[] { pr1, pr2, pr3 };

                X = PrfX(prog1 - ProgIni);
                X2 = PrfX(prog2 - ProgIni);
                drawLivFgn(mode, options, eCrt, q, prog1, prog2, bufFormat);
            }
        }

        /// <summary>
        /// Draws the ticks at the shared X and X2 and the run's label lines on the component's
        /// cadView. The three-line buffers from drawLivCartiglioFgn take the stacked branch.
        /// Example: textHeight 2 offsets the lines by 0, −3 and −6 from the row centre.
        /// </summary>
        public void drawLivFgn(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt,double q, double prog1, double prog2, string[] bufFormat)
        {

            double textHeight = eCrt.AltezzaCar;
            double smallHeight = eCrt.AltezzaCar * 0.8;
            double Hriga = eCrt.AltezzaRiga;
            double Tol = eCrt.Tolleranza;

            cadView.setTextHeight(textHeight);

            cadView.addLine(X, q, X, q + Hriga);
            cadView.addLine(X2, q, X2, q + Hriga);

            if (bufFormat != null && bufFormat.Length == 1)
            {
                if (!IsSmallDist(eCrt.Prog, prog, Tol) && bufFormat.Length * smallHeight <= (X2 - X) * 1.2)
                {
                    cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                    cadView.addText((X + X2) / 2.0, q + Hriga / 2.0 + smallHeight / 2.0, bufFormat[0], textHeight);
                    cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                    eCrt.Prog = prog;
                }
                else if (!IsSmallDist(eCrt.Prog, prog, Tol))
                {
                    var e = (c % 2) * textHeight;
                    cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                    cadView.addText((X + X2) / 2, q + Hriga / 2 + smallHeight / 2 + e, bufFormat[0], textHeight * 0.75);
                    cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                    eCrt.Prog = prog;
                }
            }
            else if (bufFormat != null && bufFormat.Length > 1)
            {
                cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
                for (int n = 1; n <= bufFormat.Length; n++)
                    cadView.addText((X + X2) / 2, q + Hriga / 2 + smallHeight / 2 - (n - 1) * textHeight * 1.5, bufFormat[n - 1], textHeight);
                cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
                eCrt.Prog = prog;
            }
        }
    }
}
