/*
 * Draws the lower and upper title-block rows of a longitudinal profile and builds the profile's
 * station list. It also maps between metres and drawing centimetres and cleans up when a profile
 * is removed. calcDatiPicchettiBySezioni fills datiPicchetti from the section objects linked to
 * each element and sorts it by progressive. The station lookups and the draw methods then read
 * that list. PrfX/PrfY place values in the drawing from ScalaDistanze, ScalaQuote, Fondamentale
 * and the title-block height. getHCrt reloads the shared Cartiglio rows on every call, so any
 * method that calls it refreshes Cartiglio as a side effect.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using selbeZa;


namespace selbeZa
{
    public partial class zenlelixProfilo
    {
        /// <summary>
        /// Draws one row of the plan-route band. For each accepted element it draws vertical ticks
        /// at the start and end of every linked plan-route object, then centres that object's label
        /// between them. If the label is too long for the span, a shorter info string is written
        /// rotated 90 degrees at half the height. Ticks and text sit between q and q + AltezzaRiga.
        /// </summary>
        public void drawTracciatoPlanimetricoCartiglio(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            if (eCrt == null || eCrt.Disabilitato)
                return;

            IEdsCADView cv = mode.cadView();
            double textHeight = eCrt.AltezzaCar;
            double smallHeight = eCrt.AltezzaCar * 0.8;
            double Hriga = eCrt.AltezzaRiga;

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
            foreach (zenlelixObjectInSelection ois in Elementi)
            {
                zenlelixObject o = ois.getZenlelixObject(component);
                if (o == null || !getElemTypes().Contains(o.zenlelixType()))
                    continue;

                zenlelixEMTrasporto me = (zenlelixEMTrasporto)o;
                // Plan-route objects are matched to the element by its link name stored in their
                // "Elemento" field.
                zenlelixObject[] oTPA = component.getObjects(zenlelixCostants.eM198BITMAP_TRACCIATO_PLAN, "Elemento", me.getLinkName());

                if (oTPA != null)
                {
                    for (int i = 0; i < oTPA.Length; i++)
                    {
                        var eTP = oTPA[i] as zenlelixElementoTracciato;
                        double pIni = eTP.ProgIni;
                        // The end is start plus length. The altimetric row instead reads ProgEnd
                        // directly.
                        double pEnd = eTP.ProgIni + eTP.Lunghezza;
                        // Both ends are shifted by ProgIni before PrfX, which adds the scaled
                        // ProgIni back.
                        double x = PrfX(pIni - ProgIni);
                        double X = PrfX(pEnd - ProgIni);

                        cv.addLine(x, q, x, q + Hriga);
                        cv.addLine(X,q,X,q+Hriga);

                        string s = eTP.getInfo(1);
                        // Fit test. Example: AltezzaCar 2.5 gives smallHeight 2, so a 10-character
                        // label needs 20. A span of 20 cm allows 20 × 1.2 = 24, so the label fits
                        // horizontally.
                        if (s.Length * smallHeight <= (X - x) * 1.2)
                        {
                            cv.setTextJustify(HTextJustifyStyle.center,VTextJustifyStyle.top);
                            cv.addText((x + X) / 2.0,q+Hriga/2.0+smallHeight/2.0,s,textHeight);
                            // Justification is restored to default after each label so later
                            // drawing on the shared view is not affected.
                            cv.setTextJustify(HTextJustifyStyle.def,VTextJustifyStyle.def);
                        }
                        else
                        {
                            s = eTP.getInfo(-1);

                            // Rotation is set only around this one label and reset to 0 right
                            // after. Otherwise the following ticks and labels would also be drawn
                            // rotated.
                            cv.setRotation(90);
                            cv.setTextJustify(HTextJustifyStyle.center,VTextJustifyStyle.top);
                            cv.addText((x + X) / 2.0,q+Hriga/2.0+smallHeight/2.0,s,textHeight*0.5);
                            cv.setTextJustify(HTextJustifyStyle.def,VTextJustifyStyle.def);
                            cv.setRotation(0);
                        }

                    }
                }
            }
        }

        
        /// <summary>
        /// Draws the altimetric band the same way as the plan band but from the element's
        /// altimetric bitmap objects, using their ProgIni and ProgEnd. When a label does not fit,
        /// it is not rotated. Instead the same text is drawn at 0.75 height, lifted by one text
        /// height.
        /// </summary>
        public void drawTracciatoAltimetricoCartiglio(zenlelixDrawMode mode, ViewOption options, zenlelixElementoCartiglio eCrt, double q)
        {
            if (Object.Equals(eCrt, null) || eCrt.Disabilitato )
                return;
            IEdsCADView cv = mode.cadView();
            double textHeight = eCrt.AltezzaCar;
            double smallHeight = eCrt.AltezzaCar * 0.8;
            double Hriga = eCrt.AltezzaRiga;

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

            mode.cadView().setTextHeight(textHeight);
            foreach (zenlelixObjectInSelection ois in Elementi)
            {
                zenlelixObject o = ois.getZenlelixObject(component);
                if (Object.Equals(o, null) || !getElemTypes().Contains(o.zenlelixType()))
                    continue;
                zenlelixEMTrasporto me = (zenlelixEMTrasporto)o;
                zenlelixObject[] oTPA = component.getObjects(zenlelixCostants.eM247BITMAP_ELEM, "Elemento", me.getLinkName());
                if (oTPA != null)
                {
                    for (int i = 0; i < oTPA.Length; i++)
                    {
                        var eTPA = oTPA[i] as zenlelixElementoTracciatoAltimetrico;
                        double pIni = eTPA.ProgIni;
                        double pEnd = eTPA.ProgEnd;
                        double x = PrfX(pIni - ProgIni);
                        double X = PrfX(pEnd - ProgIni);

                        mode.cadView().addLine(x, q, x, q+Hriga);
                        mode.cadView().addLine(X, q, X,q+Hriga);
                        string s =  eTPA.getInfo(1);

                        if (s.Length * smallHeight <= (X - x) * 1.2)
                        {
                            mode.cadView().setTextJustify(HTextJustifyStyle.center,VTextJustifyStyle.top);
                            mode.cadView().addText((x+X)/2.0,q+Hriga/2.0+smallHeight/2.0,s,textHeight);
                            mode.cadView().setTextJustify(HTextJustifyStyle.def,VTextJustifyStyle.def);
                        }
                        else
                        {
                            double dY = textHeight;

                            mode.cadView().setTextJustify(HTextJustifyStyle.center,VTextJustifyStyle.top);
                            mode.cadView().addText((x+X)/2.0,q+Hriga/2.0+smallHeight/2.0+dY,s,textHeight*0.75);
                            mode.cadView().setTextJustify(HTextJustifyStyle.def,VTextJustifyStyle.def);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs when the profile is deleted. It clears the profile's rows from three data tables
        /// keyed by "Profilo" = Nome, then removes the profile and route drawing files. Errors in
        /// both stages are swallowed, and it always returns 0.
        /// </summary>
        public override int onRemoving()
        {
            try
            {
                component.clearData(467, "Profilo", Nome);
                component.clearData(483, "Profilo", Nome);
                component.clearData(660, "Profilo", Nome);
            }
            catch { }

	        // File names are built from parts 3 and 2 of the active file name, followed by
	        // ".Profilo.<Nome>.dwg" or ".Tracciato.<Nome>.dwg".
	        string fn_p = component.getActiveFileName(3)+component.getActiveFileName(2)+".Profilo." + Nome + ".dwg";
	        string fn_t = component.getActiveFileName(3)+component.getActiveFileName(2)+".Tracciato." + Nome + ".dwg";
	        // Both deletes are tried if either file exists. An exception on the first delete skips
	        // the second.
	        if (File.Exists(fn_p)||File.Exists(fn_t))
            {
                try
                {
		            File.Delete(fn_p);		
		            File.Delete(fn_t);
                }
                catch { }
	        }
            return 0;

        }


        /// <summary>
        /// Returns the base height of title-block row n, which is 1-based. Lower rows stack
        /// downward from getHCrt(), so enabled lower rows up to and including n are subtracted.
        /// Example: lower rows with heights 1, 2 and 3, total 6, and n = 2 give 6 − 3 = 3. Upper
        /// rows start above the profile and gap (FHPrf + FHGap + CrtSup) and add only the enabled
        /// upper rows before n.
        /// </summary>
        public double getQuotaCartiglio(int n)
        {
            double q=0;
            zenlelixDataRow row;
            // Cartiglio is tested before getHCrt() reloads it, so this check uses whatever rows
            // were loaded last. An n outside 1..Length throws on the next line.
            if (Object.Equals(Cartiglio, null) || Cartiglio.Length == 0)
                return q;
            if (!Cartiglio[n - 1].getB("Superiore"))
            {
                for (var i = 1; i <= Cartiglio.Length; i++)
                {
                    row = Cartiglio[i - 1];
                    if (!row.getB("Superiore") && i <= n && !row.getB("Disabilitato"))
                        q += row.getD("AltezzaRiga");
                }
                q = getHCrt() - q;
            }
            else
            {
                q = getHCrt() + FHPrf + FHGap + CrtSup;
                for (int i = 1; i <= Cartiglio.Length; i++)
                {
                    row = Cartiglio[i - 1];
                    if (row.getB("Superiore") && i < n && !row.getB("Disabilitato"))
                        q += row.getD("AltezzaRiga");
                }
            }
            return q;
        }


        /// <summary>
        /// Looks up the title-block element of table 466 whose Tipo equals nome. The cast throws if
        /// the found object is of another class.
        /// </summary>
        public zenlelixElementoCartiglio getElemCartiglio(string nome)
        {
            zenlelixElementoCartiglio ECrt = (zenlelixElementoCartiglio)component.getObject(466, "Tipo", nome);
            return ECrt;
        }


        /// <summary>
        /// True only when the title-block element exists and is not disabled.
        /// </summary>
        public bool checkElemCartiglio(string nome)
        {
            zenlelixElementoCartiglio ECrt = (zenlelixElementoCartiglio)component.getObject(466, "Tipo", nome);

            if (ECrt == null)
                return false;
            if (ECrt.Disabilitato)
                return false;
            return true;
        }


        /// <summary>
        /// Height in drawing centimetres of the highest ground elevation Qt above the datum
        /// Fondamentale. Example: max Qt 120, Fondamentale 100 and ScalaQuote 100 give 20. Hmax
        /// starts at 0, so all-negative elevations count as 0.
        /// </summary>
        public double GetHCm()
        {
            double Hmax, CoteMin, Hcm;
            Hmax = 0;
            for (var i = 1; i <= datiPicchetti.Count; i++)
            {
                dataPic pic = datiPicchetti[i - 1];
                if (Hmax < pic.Qt)
                    Hmax = pic.Qt;
            }
            CoteMin = 0;
            Hcm = (Hmax - (Fondamentale + CoteMin)) / ScalaQuote * 100;
            return Hcm;
        }

        /// <summary>
        /// Total height of all enabled title-block rows, upper and lower. It reloads Cartiglio from
        /// table 466 ordered by "Pos" on each call, and returns 0 if no rows come back.
        /// </summary>
        public double getHCrt()
        {
            double h=0;
            Cartiglio = component.getZenlelixDataRowsFS(466, "", "Pos");
            if (Object.Equals(Cartiglio, null))
                return h;
            for (int i = 1; i <= Cartiglio.Length; i++)
            {
                zenlelixDataRow r = Cartiglio[i - 1];
                if (!r.getB("Disabilitato"))
                    h += r.getD("AltezzaRiga");
            }
            return h;
        }

        /// <summary>
        /// Metres along the profile to drawing X in centimetres. Example: ScalaDistanze 1000,
        /// ProgIni 100 and xm 50 give 5 + 10 plus LIni + LCrt. Callers pass progressive minus
        /// ProgIni, so the result tracks the absolute progressive.
        /// </summary>
        public double PrfX(double xm)
        {
            double xcm;
            xcm = xm / ScalaDistanze * 100 + (LIni + LCrt) + ProgIni / ScalaDistanze * 100;
            return xcm;
        }

        /// <summary>
        /// Exact inverse of PrfX for the same ScalaDistanze, ProgIni, LIni and LCrt.
        /// </summary>
        public double invPrfX(double xcm)
        {
            double xm;
            xm = (xcm - ProgIni / ScalaDistanze * 100 - (LIni + LCrt)) * ScalaDistanze / 100;
            return xm;
        }

        /// <summary>
        /// Elevation to drawing Y: height above Fondamentale scaled by ScalaQuote, placed on top of
        /// the title block. Each call reloads Cartiglio through getHCrt().
        /// </summary>
        public double PrfY(double ym)
        {
            double ycm;
            ycm = (ym - Fondamentale) / ScalaQuote * 100 + getHCrt();
            return ycm;
        }

        public double invPrfY(double ycm)
        {
            double ym;
            ym = (ycm - getHCrt()) * ScalaQuote / 100 + Fondamentale;
            return ym;
        }

        /// <summary>
        /// Returns the first station of datiPicchetti, or null when the list is empty.
        /// </summary>
        public dataPic getFirstPic(double Progressiva)
        {
            if (datiPicchetti.Count > 0)
                return datiPicchetti[0];
            return null;
        }

        /// <summary>
        /// Returns the last station of datiPicchetti, or null when the list is empty.
        /// </summary>
        public dataPic getLastPic(double Progressiva)
        {
            if (datiPicchetti.Count > 0)
                return datiPicchetti[datiPicchetti.Count - 1];
            return null;
        }

        /// <summary>
        /// First station whose progressive is strictly greater. This is the nearest one only while
        /// datiPicchetti is sorted ascending, as calcDatiPicchettiBySezioni leaves it.
        /// </summary>
        public dataPic getNextPic(double Progressiva)
        {
            foreach (dataPic pic in datiPicchetti)
            {
                if (pic.Progressiva > Progressiva)
                    return pic;
            }
            return null;
        }

        /// <summary>
        /// Scans from the end and returns the last station whose progressive is strictly less. A
        /// station exactly at Progressiva is never returned by either neighbour lookup.
        /// </summary>
        public dataPic getPreviousPic(double Progressiva)
        {
            for (var i = datiPicchetti.Count; i >= 1; i--)
            {
                if (datiPicchetti[i - 1].Progressiva < Progressiva)
                    return datiPicchetti[i - 1];
            }
            return null;
        }


        /// <summary>
        /// Index 0 to 6 selects Qt, Qfp, Qcp, Qap, Qfs, Qpz or Qsc. Any other index yields 0.
        /// </summary>
        public double getQuota(dataPic pic, int index)
        {
            double quota = 0;
            switch (index)
            {
                case 0:
                    quota = pic.Qt;
                    break;
                case 1:
                    quota = pic.Qfp;
                    break;
                case 2:
                    quota = pic.Qcp;
                    break;
                case 3:
                    quota = pic.Qap;
                    break;
                case 4:
                    quota = pic.Qfs;
                    break;
                case 5:
                    quota = pic.Qpz;
                    break;
                case 6:
                    quota = pic.Qsc;
                    break;
            }
            return quota;
        }

        /// <summary>
        /// Maps a column name to a station value. "QuoteFP" and "QuoteP" both give Qfp, and unknown
        /// names give 0. A null varname throws on the first Equals.
        /// </summary>
        public double getQuota(dataPic pic, string varname)
        {
            if (varname.Equals("QuoteT"))
                return pic.Qt;
            if (varname.Equals("QuoteFP") || varname.Equals("QuoteP"))
                return pic.Qfp;
            if (varname.Equals("QuoteCP"))
                return pic.Qcp;
            if (varname.Equals("QuoteAP"))
                return pic.Qap;
            if (varname.Equals("QuoteFS"))
                return pic.Qfs;
            if (varname.Equals("h"))
                return pic.h;
            if (varname.Equals("hu"))
                return pic.hu;
            if (varname.Equals("hc"))
                return pic.hc;
            if (varname.Equals("Ht"))
                return pic.Ht;
            if (varname.Equals("QuotePZ"))
                return pic.Qpz;
            if (varname.Equals("QuoteSC"))
                return pic.Qsc;
            return 0;
        }

        public double getQuota2(dataPic pic, string varname)
        {

            if (varname.Equals("QuotePZ"))
                return pic.Qpz2;
            return 0;

        }


        /// <summary>
        /// Records where other profiles of the same type end or start at this station. For each one
        /// not named with a leading '_', its last element is loaded. If the element's first vertex
        /// matches pic within prec in 2D, the profile is added to confluenzeOut; if its last vertex
        /// matches, to confluenzeIn. An empty Nome throws.
        /// </summary>
        public virtual void setConfluenzeProfili(dataPic pic, double prec)
        {
            zenlelixObject[] objs;

            objs = component.getObjects(this.zenlelixType());
            if (objs != null)
            {
                List<zenlelixObject> confs = new List<zenlelixObject>();
                foreach (zenlelixObject o in objs)
                {
                    if (o.ID == ID)
                        continue;
                    zenlelixProfilo prof = (zenlelixProfilo)o;
                    if (prof.Nome[0] == '_')
                        continue;
                    zenlelixObjectInSelection[] els = prof.Elementi;
                    if (els == null || els.Length == 0 || els[els.Length - 1] == null)
                        continue;
                    zenlelixEMTrasporto ulim = (zenlelixEMTrasporto)els[els.Length - 1].getZenlelixObject(component);
                    if (ulim == null)
                        continue;
                    // ld is the section height of the joining element in metres, used to offset
                    // the other elevations.
                    double ld = ulim.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    ulim.coords = ulim.loadCoords(0);
                    if (ulim.coords == null)
                        continue;
                    if (ulim.coords[0].Equal2D(pic.ptXY, prec))
                    {
                         dataPic cpic_1 = new dataPic();
                         cpic_1.profilo = prof.Nome;
                         cpic_1.tipo_profilo = prof.Tipo;
                         cpic_1.ptXY = pic.ptXY;
                         cpic_1.Qt = pic.Qt;
                         // Example: Qt 105, vertex z 3 and ld 0.5 give Qcp 102, Qfp 101.5 and Qap
                         // 101.75.
                         cpic_1.Qcp = cpic_1.Qt - ulim.coords[0].z;
                         cpic_1.Qfp = cpic_1.Qcp - ld;
                         cpic_1.Qap = cpic_1.Qcp - ld / 2;
                        cpic_1.link = new zenlelixObjectLink(ulim.getLink());
                         pic.confluenzeOut.Add(cpic_1);
                    }
                    else if (ulim.coords[ulim.coords.Length - 1].Equal2D(pic.ptXY, prec))
                    {
                         dataPic cpic_2 = new dataPic();
                         cpic_2.profilo = prof.Nome;
                         cpic_2.tipo_profilo = prof.Tipo;
                         cpic_2.ptXY = pic.ptXY;
                         cpic_2.Qt = pic.Qt;
                         cpic_2.Qcp = cpic_2.Qt - ulim.coords[ulim.coords.Length - 1].z;
                         cpic_2.Qfp = cpic_2.Qcp - ld;
                         cpic_2.Qap = cpic_2.Qcp - ld / 2;
                        cpic_2.link = new zenlelixObjectLink(ulim.getLink());
                        pic.confluenzeIn.Add(cpic_2);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds datiPicchetti from the section objects of table 484 linked to each product
        /// element. Each station is filled by its element's own fillDataPic at the section's local
        /// progressive. Nothing is rebuilt when there is no territory.
        /// </summary>
        public void calcDatiPicchettiBySezioni()
        {
            zenlelixObject o;

            territorio = (zenlelixTerritorio)component.getTerritorio();
            if (territorio == null)
                return;
            double pProg;
            pProg = StartProg;
            double Lcum = 0;
            datiPicchetti = new List<dataPic>();
            datiPicchetti.Clear();

            for (int i = 1; i <= Elementi.Length; i++)
            {
                zenlelixObjectInSelection ois = Elementi[i - 1];
                if (Object.Equals(ois, null))
                    continue;

                zenlelixProduct pr = null;
                o = ois.getZenlelixObject(component);
                IZenlelixPolyline iLinea = (IZenlelixPolyline)o;
                // IsSubclassOf is false for the exact type, so only types derived from
                // zenlelixProduct pass.
                if (iLinea != null && o.GetType().IsSubclassOf(System.Type.GetType("selbeZa.zenlelixProduct")))
                {
                    pr = (zenlelixProduct)iLinea;
                    pr.loadCoords(0);

                    zenlelixObject[] oss = component.getObjects(484, "Link", pr.getLink());
                    if (oss == null || oss.Length == 0)
                        continue;
                    for (int j = 1; j <= oss.Length; j++)
                    {
                        zenlelixSezioneTracciato sez = (zenlelixSezioneTracciato)oss[j - 1];
                        dataPic pic = new dataPic();
                        pic.Nome = sez.Nome;
                        pic.profilo = Nome;
                        pic.tipo_profilo = Tipo;
                        pic.sez = sez;
                        if (o.GetType().IsSubclassOf(System.Type.GetType("selbeZa.zenlelixEMTrasporto")))
                            ((zenlelixEMTrasporto)pr).fillDataPic(ref pic, sez.LocalProg);
                        else if (o.zenlelixType() == zenlelixCostants.eM5026LOADINGPROFILE)
                            ((zenlelixProfilo)pr).fillDataPic(ref pic, sez.LocalProg);
                        else if (o.zenlelixType() == 171)
                            ((zenlelixTrinceaScavo)pr).fillDataPic(ref pic, sez.LocalProg);
                        pic.Progressiva = sez.Progressiva;
                        // Parziale is measured from the previously processed section in build
                        // order, starting at StartProg. It is computed before the final sort.
                        pic.Parziale = pic.Progressiva - pProg;
                        pic.RifQuota[0] = sez.Rif1_quota;
                        pic.RifQuota[1] = sez.Rif2_quota;
                        pic.RifQuota[2] = sez.Rif3_quota;
                        pic.nota = sez.Descrizione;
                        // A section with no plan point after filling is dropped, and pProg is not
                        // advanced for it.
                        if (pic.ptXY == null)
                            continue;
                        pic.link = new zenlelixObjectLink(pr.getLink());
                        addPic(pic);
                        // pProg advances even when addPic rejected the station as a duplicate.
                        pProg = pic.Progressiva;
                    }

                    Lcum += Math.Round(pr.getLunghezza(0), 2);
                }
            }
            // OrderBy is a stable sort, so stations with equal progressive keep their build order.
            datiPicchetti = new List<dataPic>(datiPicchetti.OrderBy(p => p.Progressiva));
            // Publishes this profile through a static field on zenlelixSezioneTracciato, shared by
            // all sections.
            zenlelixSezioneTracciato.profilo = this;
        }

        /// <summary>
        /// Appends a station unless it equals the last one added, so only consecutive duplicates
        /// are removed. It also sets the static dataPic.pic_prec.
        /// </summary>
        bool addPic(dataPic pic)
        {
            if (datiPicchetti.Count > 0)
            {
                dataPic pp = datiPicchetti[datiPicchetti.Count - 1];
                if (pic.Equal(pp))
                    return false;
            }
            datiPicchetti.Add(pic);
            dataPic.pic_prec = pic;
            return true;
        }
    }
}
