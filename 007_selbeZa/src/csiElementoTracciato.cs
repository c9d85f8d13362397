#region using

using selbeZa.Geom;
using System;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace selbeZa
{
    public class csiElementoTracciato : csiAnnotation
    {
        #region Category

        /// <summary>
        /// The letter prefixes make the property grid's default alphabetical category sort show
        /// General, Geometry and Project in that order.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catGeometria = "G) Geometria";
        const string catProgetto = "P) Progetto";

        #endregion

        #region construction/destruction

        public csiElementoTracciato(csiComponent component) : base(component) { }
        public csiElementoTracciato(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload runs init, and only when bInit is true; the other two constructors
        /// leave initialisation to the caller, as add does through createDataRow and setDefault.
        /// </summary>
        public csiElementoTracciato(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        #endregion

        #region override proprieta'

        public override string objectName()
        {
            return "ElementoTracciato";
        }

        public override string objectListName()
        {
            return "ElementiTracciato";
        }

        public override int csiType()
        {
            // Type code used in getObjectsFS filters and in setLink, so pieces are found and
            // picked by this number.
            return 198;
        }

        public override int getIcon(int mode)
        {
            return 1082;
        }

        public override selbeZa.csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Chooses the parent element type from the exact runtime class name: csiRoadNet gives 192,
        /// csiDefNet gives 127, and anything else, including subclasses with other names, gives 0.
        /// </summary>
        public static int getElementoType(csiComponent component)
        {
            if (component.GetType().Name.Equals("csiRoadNet"))
                return 192;
            else if (component.GetType().Name.Equals("csiDefNet"))
                return 127;
            return 0;
        }

        /// <summary>
        /// Valori di Tipo ammessi per il tracciato
        /// </summary>
        public static string[] _ListofElementiTracciato = new string[] { "rettifilo", "curva circolare", "clotoide" };

        /// <summary>
        /// Converter per elenco di stringhe ammesse
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Together with GetStandardValuesExclusive returning true, the grid offers a closed
            /// drop-down instead of free text.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the property named Tipo gets the list of allowed types; for any other
                // property no standard values are returned.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofElementiTracciato);
                return null;
            }
        }


        public override string getTooltip(csiDrawMode mode)
        {
            string str = "";

            // The match ignores case, so "Clotoide" and "clotoide" give the same text; a Tipo
            // outside the list yields an empty tooltip.
            if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                str += "Rettifilo L=" + ExtConvert.ToString(Lunghezza);
            else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                str += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(Lunghezza);
            else if (Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                str += "Clotoide R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(Lunghezza) + " A=" + ExtConvert.ToString(A);

            return str;
        }

        public override string find(object sender, string varname, string value)
        {
            // For Elemento the user picks from a list filtered by the parent type; if the
            // selection comes back null the field becomes empty, and every other variable keeps
            // its typed value.
            if (varname.Equals("Elemento"))
            {
                csiEMTrasporto el = (csiEMTrasporto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", getElementoType(component), "", true);
                if (!object.Equals(el, null))
                    return el.getLinkName();
                return "";
            }
            else
                return value;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            // These placement fields are always hidden, whatever the Tipo.
            list.AddRange(new string[] { "Nome", "Tipologia", "Piano", "rotZ", "X", "Y", "Z" });
            // Matching here is case-sensitive, unlike getTooltip. A straight hides the radius,
            // clothoid parameter, centre and axis inversion flags. A circular curve hides only A
            // and the centre. A clothoid hides nothing beyond the common list.
            if (Tipo == "rettifilo")
                list.AddRange(new string[] { "Raggio", "A", "xC", "yC", "InvertX", "InvertY" });
            if (Tipo == "curva circolare")
                list.AddRange(new string[] { "A", "xC", "yC" });
            return list.ToArray();
        }

        #endregion

        #region properties


        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Elemento principale a cui si riferisce l'elemento tracciato"),
        Category(catGenerale)]
        public string Elemento
        {
            get { return getVarS("Elemento"); }
            set { setVar("Elemento", value); }
        }

        [DisplayName("Tipo di elemento"), Description("Tipo di elemento del tracciato"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Passes the first list entry, "rettifilo", as the fallback value for getCheckString.
            get { return getCheckString("Tipo", _ListofElementiTracciato[0]); }
            set
            {
                setVar("Tipo", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft), DisplayName("Progressiva iniziale"), Description("Progressiva iniziale dell'elemento rettifilo o curva"),
        Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ProgIni
        {
            // Read-only in the grid; the value is written only through setVar, as in add.
            get { return getVarD("ProgIni"); }
        }

        [SdM(uSdM.m, uSdM.ft), DisplayName("Lunghezza"), Description("Lunghezza dell'elemento rettifilo o curva"),
        Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            // Read-only in the grid; written by add and recomputed by updateLunghezza.
            get { return getVarD("Lunghezza"); }
        }

        [SdM(uSdM.m, uSdM.ft), DisplayName("Raggio di curvatura"), Description("Raggio di curvatura dell'elemento curva"),
       Category(catProgetto)]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }

        [DisplayName("Parametro A"), Description("Parametro A della clotoide"), Category(catProgetto)]
        public double A
        {
            get { return getVarD("A"); }
            set { setVar("A", value); }
        }

        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double xC
        {
            get { return getVarD("xC"); }
        }
        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double yC
        {
            get { return getVarD("yC"); }
        }
        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfaC
        {
            get { return getVarD("alfaC"); }
        }

        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double xT1
        {
            get { return getVarD("xT1"); }
        }
        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double yT1
        {
            get { return getVarD("yT1"); }
        }
        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double xT2
        {
            get { return getVarD("xT2"); }
        }
        [Category(catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double yT2
        {
            get { return getVarD("yT2"); }
        }

        [Category(catProgetto), Browsable(false)]
        public int Rettifilo
        {
            // Browsable(false) keeps this value out of the property grid.
            get { return getVarI("Rettifilo"); }
        }

        [Category(catProgetto), TypeConverter(typeof(edsBooleanConverter))]
        public bool InvertX
        {
            get { return getVarB("InvertX"); }
            set { setVar("InvertX", value); }
        }

        [Category(catProgetto), TypeConverter(typeof(edsBooleanConverter))]
        public bool InvertY
        {
            get { return getVarB("InvertY"); }
            set { setVar("InvertY", value); }
        }


        #endregion
        #region override funzioni

        public override bool HasEtichette() { return true; }

        /// <summary>
        /// In plan (drawmode 0) the anchor of a straight is the midpoint of its two ends, e.g. T1
        /// (0,0) and T2 (10,4) give x 5 and y 2; both curve types anchor at the centre xC, yC.
        /// Other modes and unknown types defer to the base class.
        /// </summary>
        public override double getX(int drawmode)
        {
            if (drawmode == 0)
            {
                if (Tipo.ToLower().Equals("rettifilo"))
                {
                    return (this.xT1 + this.xT2) / 2;
                }
                else if (Tipo.ToLower().Equals("curva circolare"))
                {
                    return this.xC;
                }
                else if (Tipo.ToLower().Equals("clotoide"))
                {
                    return this.xC;
                }
            }
            return base.getX(drawmode);
        }

        /// <summary>
        /// Mirrors getX for the Y coordinate, using the same branches.
        /// </summary>
        public override double getY(int drawmode)
        {
            if (drawmode == 0)
            {
                if (Tipo.ToLower().Equals("rettifilo"))
                {
                    return (this.yT1 + this.yT2) / 2;
                }
                else if (Tipo.ToLower().Equals("curva circolare"))
                {
                    return this.yC;
                }
                else if (Tipo.ToLower().Equals("clotoide"))
                {
                    return this.yC;
                }
            }
            return base.getY(drawmode);
        }


        #endregion
        #region funzioni custom


        /// <summary>
        /// Restituisce la progressiva di un punto sul tracciato dato solo X,Y
        /// </summary>
        public double getProg(point3D pto)
        {
            // Searches the progressive range from 0 to Lunghezza by halving it.
            int num_iter = 0;
            double pl, pr, dist;
            double dist_aus;

            pl = 0.0;
            pr = this.Lunghezza;
            dist_aus = 0.0;
            point3D pto_aus = this.getPointByProg(pl, false);
            dist_aus = geometry.getDist(pto, pto_aus, false);
            while (Math.Abs(pr - pl) / pl > 1.0)
            {
                // Gives up after more than 1000 halvings and returns -100 as a sentinel instead of
                // a progressive.
                if (num_iter > 1000)
                    return -100;
                dist = (pl + pr) / 2;
                pto_aus = this.getPointByProg (dist, false);
                dist_aus = geometry.getDist(pto,pto_aus, false);
                if (dist_aus >= 0)
                    pr = dist;
                else
                    pl = dist;
                num_iter++;
            }
            return (pl + pr) / 2;
        }

        /// <summary>
        /// Row 1 gives the long label and row -1 the short prefixes R, C and CL; any other row
        /// returns an empty string. Values are rounded to two decimals, and the clothoid label
        /// shows R and L but not A.
        /// </summary>
        public string getInfo(int row)
        {
            string str = "";
            if (row == 1)
            {
                if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                    str += "Rettifilo L=" + ExtConvert.ToString(Lunghezza, 2);
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                    str += "Curva R=" + ExtConvert.ToString(Raggio, 2) + " L=" + ExtConvert.ToString(Lunghezza, 2);
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                    str += "Clotoide R=" + ExtConvert.ToString(Raggio, 2) + " L=" + ExtConvert.ToString(Lunghezza, 2);
            }
            else if (row == -1)
            {
                if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                    str += "R L=" + ExtConvert.ToString(Lunghezza, 2);
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                    str += "C R=" + ExtConvert.ToString(Raggio, 2) + " L=" + ExtConvert.ToString(Lunghezza, 2);
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                    str += "CL R=" + ExtConvert.ToString(Raggio, 2) + " L=" + ExtConvert.ToString(Lunghezza, 2);
            }

            return str;
        }

        public csiEMTrasporto getElemento()
        {
            // Resolves Elemento through the component, restricted to the parent type from
            // getElementoType; the result is cast to csiEMTrasporto.
            return (csiEMTrasporto)component.getElementoByLinkName(new int[] { getElementoType(component) }, Elemento);
        }
        /// <summary>
        /// Restituisce un riferimento all'elemento tracciato precedente del tracciato
        /// </summary>
        public csiElementoTracciato getPrevious()
        {
            // Single quotes in Elemento are doubled so the name stays inside the quoted filter
            // literal. Results are ordered by Pos, so the last one is the nearest lower position.
            // Example: siblings at Pos 10, 15 and 20, with this at 20, give the one at 15.
            csiObject[] objs = component.getObjectsFS(csiType(), "Elemento='" + (this.Elemento ?? "").Replace("'", "''") + "' AND Pos<" + this.Pos.ToString(), "Pos");
            if (objs != null && objs.Length > 0)
                return (csiElementoTracciato)objs[objs.Length - 1];
            return null;
        }

        /// <summary>
        /// Restituisce un riferimento all'elemento tracciato successivo del tracciato
        /// </summary>
        public csiElementoTracciato getNext()
        {
            // Same filter with Pos greater than this one; the first result in Pos order is the
            // nearest following piece.
            csiObject[] objs = component.getObjectsFS(csiType(), "Elemento='" + (this.Elemento ?? "").Replace("'", "''") + "' AND Pos>" + this.Pos.ToString(), "Pos");
            if (objs != null && objs.Length > 0)
                return (csiElementoTracciato)objs[0];
            return null;
        }

        /// <summary>
        /// Dato una progressiva restituisce le coordinate 3D
        /// dell'elemento tracciato
        /// </summary>
        /// <param name="prog">la progressiva</param>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double z = 0;
            // The distance along this piece is measured from ProgIni rounded to two decimals. For
            // example, prog 120 with ProgIni 100.004 gives dist 20. A progressive before the start
            // gives null.
            double dist = prog - Math.Round(this.ProgIni, 2);

            if (dist < 0)
                return null;

            csiEMTrasporto em = this.getElemento();

            // Matching is case-sensitive here; a Tipo in other casing falls through to the final
            // null.
            if (Tipo.Equals("rettifilo"))
            {
                // The direction from T1 to T2 is used as radians by Math.Cos and Math.Sin. The
                // point is T1 moved dist along that direction, with z always 0.
                double alfa = geometry.calcAngle(xT1, yT1, xT2, yT2);
                return new point3D(xT1 + dist * Math.Cos(alfa), yT1 + dist * Math.Sin(alfa), 0);
            }
            else if (Tipo.Equals("curva circolare"))
            {
                double tmp_x, tmp_y;
                // Arc length is turned into a swept angle: R 50 and dist 25 give 0.5 rad.
                double ang = dist / Raggio;
                cerchio cerc = new cerchio(xC, yC, Raggio);
                double ang_start = cerc.getAngle(new point2D(xT1, yT1));
                double ang_stop = cerc.getAngle(new point2D(xT2, yT2));
                // Angles above π are shifted down by 2π, so start and stop can be compared on one
                // side of the ±π cut.
                if (ang_start > Math.PI)
                    ang_start -= 2 * Math.PI;
                if (ang_stop > Math.PI)
                    ang_stop -= 2 * Math.PI;
                // If the stop angle is larger, the walk goes counterclockwise from the start;
                // otherwise it goes clockwise.
                if (ang_stop > ang_start)
                {
                    tmp_x = Raggio * Math.Cos(ang_start + ang);
                    tmp_y = Raggio * Math.Sin(ang_start + ang);
                }
                else
                {
                    tmp_x = Raggio * Math.Cos(ang_start - ang);
                    tmp_y = Raggio * Math.Sin(ang_start - ang);
                }
                point2D p2dpt = new point2D(tmp_x, tmp_y);
                // The point so far is relative to the centre; a frame at xC, yC with no rotation
                // or inversion moves it to plan coordinates. The code then reads the converted
                // values back from p2dpt.
                SistemaRiferimento2D tmp_sist = new SistemaRiferimento2D(this.xC, this.yC, 0, false, false);
                tmp_sist.Local2Global(p2dpt);
                return new point3D(p2dpt.x, p2dpt.y, 0);
            }
            else if (Tipo.Equals("clotoide"))
            {

                double tmp_k = dist;
                Clotoide clot = new Clotoide(this.A, this.Raggio);
                int num_appr = 10;
                clot.calc(num_appr);
                double L = clot.getL();
                double tau = clot.getTau() / num_appr;
                // Clothoid parameter from distance as k²/(2A²). With A 100 and k 50 this is
                // 2500/20000 = 0.125.
                double eta = Math.Pow(tmp_k, 2) / (2 * Math.Pow(this.A, 2));
                clot.calc(eta, num_appr, this.InvertY);
                point2D pPrec = new point2D(clot.P.x, clot.P.y);
                double angle = alfaC;
                // A negative alfaC is shifted by 360, so the frame rotation is treated as degrees.
                if (angle < 0)
                    angle += 360;
                // Local clothoid coordinates are placed at T1, rotated by that angle and mirrored
                // as InvertX and InvertY say.
                SistemaRiferimento2D tmp_sistema = new SistemaRiferimento2D(this.xT1, this.yT1, angle, this.InvertX, this.InvertY);
                tmp_sistema.Local2Global(pPrec);
                return new point3D(pPrec.x, pPrec.y, 0);
            }

            return null;
        }

        /// <summary>
        /// Aggiorna la lunghezza dell'elemento corrente
        /// </summary>
        public void updateLunghezza()
        {
            // A straight takes the T1–T2 distance. A circular curve takes R times alfaC converted
            // from degrees, so R 200 and alfaC 30 give about 104.72. A clothoid, or any other
            // Tipo, leaves Lunghezza unchanged.
            if (Tipo.Equals("rettifilo"))
                setVar("Lunghezza", geometry.calcDist(xT1, yT1, xT2, yT2));
            else if (Tipo.Equals("curva circolare"))
            {
                double alfa_rad = this.alfaC * Math.PI / 180;
                setVar("Lunghezza", Raggio * alfa_rad);
            }
        }

        public override int onRemoving()
        {
            // Deletes the type-484 objects whose Link matches this piece, the same ones drawn and
            // sampled in draw_mode.
            component.clearData(484, "Link", getLink());
            return 0;
        }

        public override void draw(csiDrawMode mode)
        {
            draw_mode(mode);
        }

        private void draw_mode(csiDrawMode mode)
        {
            csiObject drawobj = component.getDrawObject(mode.view);
            IEdsCADView view = mode.@cadView();
            csiEMTrasporto elem = this.getElemento();
            point3D[] pt = null;
            if (elem != null)
                pt = elem.loadCoords(mode.drawmode);
            // Drawing goes on this piece's own layer. The previous layer is restored at the end of
            // draw_mode, after every branch.
            string layerName = this.getLayerName(mode);
            mode.view.addLayer(layerName, csiColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(layerName);
            if (mode.drawmode == 0)
            {
                if (Tipo.ToLower().Equals("rettifilo"))
                {
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        // In the plan view a straight is drawn twice over the same ends. The first
                        // pass is a wide blue multiline, the second a thin dash-dot green
                        // polyline. Width and pen style are reset afterwards so later objects are
                        // not affected.
                        view.setPenWidth(20);
                        view.setLink(this.csiType(), this.ID);
                        view.setTooltip(this.getTooltip(mode));
                        view.multiline3DStart(csiColor.blue, "", 2);
                        view.multiline3DAdd(xT1, yT1, 0);
                        view.multiline3DAdd(xT2, yT2, 0);
                        view.multiline3DEnd(false);
                        view.setPenWidth(0);
                        view.setPenStyle(PenStyle.dashdot);
                        view.setLink(this.csiType(), this.ID);
                        view.setTooltip(this.getTooltip(mode));
                        view.polyline3DStart(csiColor.green, "", 2);
                        view.polyline3DAdd(xT1, yT1, 0);
                        view.polyline3DAdd(xT2, yT2, 0);
                        view.polyline3DEnd(false);
                        view.setPenStyle(PenStyle.solid);
                    }
                    else
                    {
                        // Other views get a single green line in the same colour, restored to
                        // foreground afterwards.
                        view.setColor(csiColor.green);
                        view.setLink(this.csiType(), this.ID);
                        view.setTooltip(this.getTooltip(mode));
                        view.addLine(xT1, yT1, xT2, yT2);
                        view.setColor(csiColor.foreground);
                    }
                }
                else if (Tipo.ToLower().Equals("curva circolare"))
                {
                    double r = this.Raggio;
                    cerchio cerco = new cerchio(xC, yC, r);
                    double ang_in = cerco.getAngle(new point2D(xT1, yT1));
                    double ang_fin = cerco.getAngle(new point2D(xT2, yT2));
                    double alfa_min = Math.Min(ang_in, ang_fin);
                    double alfa_max = Math.Max(ang_in, ang_fin);
                    double alfa_rad = this.alfaC * Math.PI / 180;
                    // When the two end angles are more than π apart, the arc is taken through
                    // angle 0 instead. Example: ends at 0.2 and 6.0 rad give a minimum of -(2π -
                    // 6.0), about -0.283, and a maximum of 0.2, a span of about 0.483 rad instead
                    // of 5.8.
                    if ((alfa_max - alfa_min) > Math.PI)
                    {
                        double tmp = alfa_min;
                        alfa_min = -(2 * Math.PI - alfa_max);
                        alfa_max = tmp;
                    }
                    // Ten equal steps give eleven points, from alfa_min to alfa_max inclusive;
                    // loop index i runs from 1 to 11, so point i sits at (i-1) steps.
                    double dx = (alfa_max - alfa_min) / 10;

                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        view.setPenWidth(20);
                        view.setLink(this.csiType(), this.ID);
                        view.setTooltip(this.getTooltip(mode));
                        view.multiline3DStart(csiColor.blue, "", 11);
                        for (int i = 1; i <= 11; ++i)
                        {
                            double tmp_k = alfa_min + (i - 1) * dx;
                            double x = xC + r * Math.Cos(tmp_k);
                            double y = yC + r * Math.Sin(tmp_k);

                            view.multiline3DAdd(x, y, 0);
                        }
                        view.multiline3DEnd(false);
                        view.setPenWidth(0);
                        view.setPenStyle(PenStyle.dashdot);
                        view.setLink(this.csiType(), this.ID);
                        view.setTooltip(this.getTooltip(mode));
                        view.polyline3DStart(csiColor.green, "", 11);
                        for (int i = 1; i <= 11; ++i)
                        {
                            double tmp_k = alfa_min + (i - 1) * dx;
                            double x = xC + r * Math.Cos(tmp_k);
                            double y = yC + r * Math.Sin(tmp_k);

                            view.polyline3DAdd(x, y, 0);
                        }
                        view.polyline3DEnd(false);
                        view.setPenStyle(PenStyle.solid);
                    }
                    else
                    {
                        view.setColor(csiColor.blue);
                        view.setLink(this.csiType(), this.ID);
                        view.setTooltip(this.getTooltip(mode));
                        view.polyline3DStart(csiColor.blue, "", 11);
                        for (int i = 1; i <= 11; ++i)
                        {
                            double tmp_k = alfa_min + (i - 1) * dx;
                            double x = xC + r * Math.Cos(tmp_k);
                            double y = yC + r * Math.Sin(tmp_k);
                            view.polyline3DAdd(x, y, 0);
                        }
                        view.polyline3DEnd(false);
                        view.setColor(csiColor.foreground);
                    }
                }
                else if (Tipo.ToLower().Equals("clotoide"))
                {
                    Clotoide clot = new Clotoide(this.A, Raggio);
                    int num_appr = 10;
                    clot.calc(num_appr);
                    view.setColor(csiColor.red);
                    // The clothoid is drawn in a local frame placed at T1 and rotated by alfaC.
                    SistemaRiferimento2D tmp_sistema = new SistemaRiferimento2D(this.xT1, this.yT1, this.alfaC, false, false);
                    double L = clot.getL();
                    // The clothoid's total tau is split into num_appr steps; the loops sample 11
                    // points from 0 to that total.
                    double tau = clot.getTau() / num_appr;
                    point2D pPrec = new point2D(0, 0);
                    point2D pAct = new point2D(0, 0);
                    tmp_sistema.Local2Global(pPrec);
                    view.setLink(this.csiType(), this.ID);
                    view.setTooltip(this.getTooltip(mode));
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        view.setPenWidth(20);
                        view.multiline3DStart(csiColor.red, "", num_appr + 1);
                        for (int i = 1; i <= num_appr + 1; ++i)
                        {
                            // Each sample runs the clothoid calculation at the current parameter,
                            // copies its point, and converts it to plan coordinates before adding
                            // it.
                            double tmp_k = (i - 1) * tau;
                            clot.calc(tmp_k, num_appr, this.InvertY);
                            pAct.set(clot.P);
                            tmp_sistema.Local2Global(pAct);
                            view.multiline3DAdd(pAct.x, pAct.y, 0);
                            pPrec.set(pAct);
                        }
                        view.multiline3DEnd(false);
                        view.setPenWidth(0);
                    }
                    else
                    {
                        view.polylineStart(csiColor.red, "", num_appr + 1);
                        for (int i = 1; i <= num_appr + 1; ++i)
                        {
                            double tmp_k = (i - 1) * tau;
                            clot.calc(tmp_k, num_appr, this.InvertY);
                            pAct.set(clot.P);
                            tmp_sistema.Local2Global(pAct);
                            view.polylineAdd(pAct.x, pAct.y);
                            pPrec.set(pAct);
                        }
                        view.polylineEnd(false);
                    }
                    view.setColor(csiColor.foreground);
                }

                // The linked type-484 objects are drawn in plan along with this piece.
                csiObject[] objs = component.getObjects(484, "Link", getLink());
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                        obj.draw(mode);
                }
            }
            else if (mode.drawmode == 2)
            {
                // Profile mode places points using the child reference of the parent element
                // within the drawing object. The horizontal position is rif.x plus progressive
                // times rif.sc, and the vertical position is rif.y plus elevation times rif.sc2.
                // For example, rif.x 0, sc 0.5 and progressive 200 give x 100.
                csiRifInfo rif = drawobj.getChildRif(elem);
                csiProfilo.ViewOption ov = (csiProfilo.ViewOption)mode.viewObjectOptions;
                double prog, quotaRif, quota;
                point3D ptProg = null;
                List<point3D> ptsProfilo = new List<point3D>();
                prog = ProgIni;
                csiObject[] sezioni = component.getObjects(484, "Link", getLink());
                if (sezioni != null && sezioni.Length > 0)
                {
                    // If the first linked section starts beyond ProgIni (compared to two
                    // decimals), the section found at ProgIni for the parent's link is put first,
                    // so the profile starts at this piece's start.
                    if (Math.Round((sezioni[0] as csiSezioneTracciato).Progressiva, 2) > Math.Round(ProgIni, 2))
                    {
                        csiSezioneTracciato sezIni = csiSezioneTracciato.find(component, getElemento().getLink(), ProgIni);
                        if (sezIni != null)
                        {
                            ptProg = getPointByProg(sezIni.Progressiva, true);
                            quotaRif = getRif(ptProg.x, ptProg.y).z;
                            quota = ptProg.z;
                            ptsProfilo.Add(new point3D(rif.x + sezIni.Progressiva * rif.sc, rif.y + quota * rif.sc2));
                        }
                    }
                    // One profile point for each linked section, in the order the component
                    // returns them.
                    for (int i = 1; i <= sezioni.Length; ++i)
                    {
                        csiSezioneTracciato sez = (csiSezioneTracciato)sezioni[i - 1];
                        ptProg = getPointByProg(sez.Progressiva, true);
                        quotaRif = getRif(ptProg.x, ptProg.y).z;
                        quota = ptProg.z;
                        ptsProfilo.Add(new point3D(rif.x + sez.Progressiva * rif.sc, rif.y + quota * rif.sc2));
                    }
                }
                else
                {
                    // Without sections the piece is sampled at five equal steps, plus a final
                    // point at the end: six points. Lunghezza 100 gives progressives ProgIni, +20,
                    // up to +100.
                    int num_div = 5;
                    double passo = Lunghezza / num_div;
                    for (int i = 1; i <= num_div; ++i)
                    {
                        ptProg = getPointByProg(prog, true);
                        quotaRif = getRif(ptProg.x, ptProg.y).z;
                        quota = ptProg.z;
                        ptsProfilo.Add(new point3D(rif.x + prog * rif.sc, rif.y + quota * rif.sc2));
                        prog += passo;
                    }
                    ptProg = getPointByProg(prog, true);
                    quotaRif = getRif(ptProg.x, ptProg.y).z;
                    quota = ptProg.z;
                    ptsProfilo.Add(new point3D(rif.x + prog * rif.sc, rif.y + quota * rif.sc2));
                }
                // The profile line is drawn only when the view options ask for it, using the
                // options' colour and pen. The old colour and a solid pen are restored afterwards.
                if (ov != null && ov.bFondoProgetto)
                {
                    csiColor old = view.getColor();
                    view.setTooltip(this.getTooltip(mode));
                    view.setLink(this.csiType(), this.ID);
                    if (!object.Equals(ov, null))
                    {
                        view.setColor(ov.colFP);
                        view.setPenStyle(ov.psFP);
                    }
                    view.polyline3DStart(csiColor.foreground, "VUOTO", ptsProfilo.Count);
                    foreach (point3D p in ptsProfilo)
                        view.polyline3DAdd(p.x, p.y, p.z);
                    view.polyline3DEnd(false);
                    view.setColor(old);
                    view.setPenStyle(PenStyle.solid);
                }
            }
            mode.view.changeLayer(old_layer);
        }

        #endregion
        #region costruttori

        /// <summary>
        /// Creates and stores a new piece. Elemento must be set before getPrevious runs, because
        /// the sibling filter uses it.
        /// </summary>
        public static csiElementoTracciato add(csiComponent component, string Elemento, string Tipo, double ProgIni, double Lunghezza, double Raggio, csiObject beforeOfObj)
        {
            csiElementoTracciato newelm = new csiElementoTracciato(component);
            newelm.createDataRow();
            newelm.setDefault();
            newelm.Elemento = Elemento;
            newelm.Tipo = Tipo;
            newelm.setVar("ProgIni", ProgIni);
            newelm.setVar("Lunghezza", Lunghezza);
            newelm.Raggio = Raggio;
            if (beforeOfObj == null)
            {
                // Pos is first set to 100000 so that getPrevious finds the last existing sibling.
                // The new piece then goes 5 after it (e.g. 16 gives 21), or at 1 if there is none.
                newelm.setVar("Pos", 100000);
                csiElementoTracciato elem = newelm.getPrevious();
                if (elem != null)
                    newelm.setVar("Pos", elem.Pos + 5);
                else
                    newelm.setVar("Pos", 1);
                component.addNewObject(newelm);
            }
            else
                component.insertNewObjectBefore(newelm, beforeOfObj);
            return newelm;
        }

        #endregion
        #region comandi

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (object.Equals(list, null))
                list = new Dictionary<string,csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The command number is one past the base list's size. The entry is keyed by its
            // title, and Dictionary.Add throws if the base list already holds that title.
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.bDataEditView = true;
            ac.icon = csiIcons.I1055;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;

            ac.title = "Calcolo clotoide";
            list.Add(ac.title, ac);


            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title from a freshly built command list, so
            // getCommands must produce the same numbering each time.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Calcolo clotoide"))
            {
                // Copies this clothoid's A and Raggio into the calculator object of type 3296 with
                // id 1, then switches to that object's command 6. The action counts as handled
                // even when no such object exists.
                csiCalcClotoide obj = (csiCalcClotoide)component.getObject(3296, 1);
                if (obj != null)
                {
                    obj.A = A;
                    obj.R = Raggio;
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = obj.csiType();
                    component.switchCommand(ac);
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, sets the semicolon-separated list of columns to show
                // for these pieces.
                if (ac.mode == 0)
                {
                    ac.columns = "Elemento;Tipo;ProgIni;Lunghezza;Raggio;A;xC;yC;alfaC;xT1;yT1;xT2;yT2";
                }
            }
            return ac;
        }
        #endregion
   }
}
