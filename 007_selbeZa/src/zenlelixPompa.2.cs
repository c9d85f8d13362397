/*
 * Models a pump element whose head-versus-flow curve comes from its assigned typology. getCurva
 * parses the typology's CurvaPompa parameter into points, or builds a three-point default curve
 * from the typology's Q and H, and getHPompa, getQlim, getRange and getChartData all read that
 * curve. The element also supplies its name, type code, icon, hidden property names, list columns,
 * two action commands and a factory that creates, links and registers a new pump. Q and H expose
 * the computed operating point.
 */
using System;
using System.Collections.Generic;
using DataSetSmart2Tableadapters;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixPompa : zenlelixElementoInterno
    {
        public zenlelixPompa(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixPompa(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Runs init() only when bInit is true, after the base constructor has received the same
        /// flag.
        /// </summary>
        public zenlelixPompa(zenlelixComponent component, int index, bool bInit) : base(component, index, bInit) { if (bInit) init(); }

        public override string objectName()
        {
            return "Pompa";
        }

        public override string objectListName()
        {
            return "Pompa";
        }

        public override int zenlelixType()
        {
            return 148;
        }

        public override string[] getHideProperties()
        {
            List<string> baslist = new List<string>(base.getHideProperties());
            // Appends these names to the ones the base already hides, so the base entries are
            // kept.
            baslist.AddRange(new string[] { "rotX", "rotY", "ribalta", "X2", "Y2", "Lat", "Lng", "XLog", "YLog", "ZLog", "Piano" });
            return baslist.ToArray();
        }

        public override int getIcon(int mode)
        {
            return 300;
        }

        /// <summary>
        /// Lists name, a disabled marker and typology on separate lines. For elements with
        /// extension "acq" in 2D mode it adds the operating point when the pump is enabled and the
        /// view mode is "Verifica idraulica", and the curve range from getRange otherwise.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string str = objectName() + " " + Nome;
            if (Disabilitato) str += " (Disabilitata)";
            str += "\r\n" + Tipologia;
            string ext = getExt();
            if (ext == "acq")
            {
                if (mode.drawmode == 0)
                {
                    if (!Disabilitato && mode.viewmodeName == "Verifica idraulica") str += "\r\nQ=" + Q.ToString("0.##") + " l/s H=" + H.ToString("0.##") + " mca";
                    else str += "\r\n" + getRange();
                }
            }
            return str;
        }

        /// <summary>
        /// Adds "Parametri pompa", which targets the typology and is added only when one is
        /// assigned, and "Curva pompa", which targets the pump itself. Entries are keyed by title,
        /// so Dictionary.Add throws if the base already returned either title.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> baslist = base.getCommands();
            if (object.Equals(baslist, null)) baslist = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;

            zenlelixTipologia tipo = getTipologia();
            if (tipo != null)
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 30;
                ac.ot_type = tipo.zenlelixType();
                ac.objID = tipo.ID;
                ac.title = "Parametri pompa";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                baslist.Add(ac.title, ac);
            }
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 12;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Curva pompa";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            baslist.Add(ac.title, ac);

            return baslist;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Posizione;Stile";
            }
            return ac;
        }

        /// <summary>
        /// Creates the pump with index 0, builds its data row, then applies defaults. The default
        /// name is kept when Nome is empty; the link fields are then set and the object is
        /// registered with the component last.
        /// </summary>
        public static zenlelixPompa add(zenlelixComponent component, string Nome, string Link, string LinkPos)
        {
            zenlelixPompa o = new zenlelixPompa(component, 0);
            o.createDataRow();
            o.setDefault();
            if (!Nome.Equals("")) o.Nome = Nome;
            o.Link = Link;
            o.LinkPos = LinkPos;
            component.addNewObject(o);
            return o;
        }

        /// <summary>
        /// Returns no points when no typology is assigned or it is "(non assegnato)". The
        /// CurvaPompa string is split on '#' and ','. An empty or "0" string, or fewer than two
        /// fields, gives the default curve. Two to five fields take Q and H from the first two
        /// fields, and six or more are read as x,y pairs. For Q=10, H=20 the default curve is (0,
        /// 26.6), (10, 20), (20, 0).
        /// </summary>
        public point2D[] getCurva()
        {
            List<point2D> baslist = new List<point2D>();
            zenlelixTipologia tip = getTipologia();
            if (object.Equals(tip, null) || tip.Nome == "(non assegnato)") return baslist.ToArray();

            double Q = tip.getParameter("Q");
            double H = tip.getParameter("H");
            string s = tip.getParameterS("CurvaPompa");
            if (s.Equals("") || s.Equals("0"))
            {
                baslist.Add(new point2D(0, 1.33 * H));
                baslist.Add(new point2D(Q, H));
                baslist.Add(new point2D(2 * Q, 0));
                return baslist.ToArray();
            }

            string[] sl = s.Split(new char[] { '#', ',' });
            if (sl.Length < 2)
            {
                baslist.Add(new point2D(0, 1.33 * H));
                baslist.Add(new point2D(Q, H));
                baslist.Add(new point2D(2 * Q, 0));
                return baslist.ToArray();
            }

            if (sl.Length < 6)
            {
                Q = Convert.ToDouble(sl[0]);
                H = Convert.ToDouble(sl[1]);
                baslist.Add(new point2D(0, 1.33 * H));
                baslist.Add(new point2D(Q, H));
                baslist.Add(new point2D(2 * Q, 0));
                return baslist.ToArray();
            }

            // Each step reads one x,y pair, so six fields give three points and eight give four.
            for (int i = 1; i <= sl.Length; i += 2)
            {
                double xp = Convert.ToDouble(sl[i - 1]);
                double yp = Convert.ToDouble(sl[i]);
                baslist.Add(new point2D(xp, yp));
            }
            return baslist.ToArray();
        }

        /// <summary>
        /// Returns the head at flow Q. With exactly three points it uses ExtMath.Regression.Power3.
        /// It gives 0 when Q exceeds the fit's fourth value or the fit throws, and otherwise
        /// returns the negation of fact[0] + fact[1]·Q^fact[2]. With other point counts it
        /// interpolates linearly and gives 0 outside the curve's x range.
        /// </summary>
        public double getHPompa(double Q)
        {
            double z = 0;
            double a = 0;
            double b = 0;
            double c = 0;
            double q = 0;
            point2D[] p = getCurva();
            if (p.Length == 0) return 0;
            else if (p.Length == 1) { }
            else if (p.Length == 3)
            {
                try
                {
                    double[] fact = ExtMath.Regression.Power3(p[0], p[1], p[2]);
                    if (fact != null && Q > fact[3]) z = 0;
                    else z = fact[0] + fact[1] * Math.Pow(Q, fact[2]);
                }
                catch
                {
                    return 0;
                }
            }
            else for (int i = 1; i < p.Length; i++)
                {
                    // z holds the negated interpolated head so the final -z returns it. For
                    // example, (10, 25) and (20, 15) at Q=15 give 25 + 5·(-10)/10 = 20.
                    if (Q >= p[i - 1].x && Q <= p[i].x) z = -(p[i - 1].y + (Q - p[i - 1].x) * (p[i].y - p[i - 1].y) / (p[i].x - p[i - 1].x));
                }
            return -z;
        }

        /// <summary>
        /// Returns the curve's last x for three or more points, and 0 for none or two. For a single
        /// point the head is extended to 4/3 of y on a parabola through it: x=10, y=30 gives
        /// Hlim=40, K=0.1 and a limit of 20.
        /// </summary>
        public double getQlim()
        {
            point2D[] p = getCurva();
            if (p.Length == 0 || p.Length == 2) return 0;
            else if (p.Length == 1)
            {
                double Hlim = p[0].y * 4 / 3;
                double K = (Hlim - p[0].y) / Math.Pow(p[0].x, 2);
                return Math.Sqrt(Hlim / K);
            }
            return p[p.Length - 1].x;
        }

        /// <summary>
        /// Rewrites the raw CurvaPompa pairs as one semicolon-separated list, without getCurva's
        /// default curve, so "0,30#10,25" becomes "0;30;10;25".
        /// </summary>
        public string getCurvaS()
        {
            List<point2D> baslist = new List<point2D>();
            string s = getTipologia().getParameterS("CurvaPompa");
            string[] sl = s.Split(new char[] { '#', ',' });
            for (int i = 1; i <= sl.Length; i += 2)
            {
                double xp = Convert.ToDouble(sl[i - 1]);
                double yp = Convert.ToDouble(sl[i]);
                baslist.Add(new point2D(xp, yp));
            }
            s = "";
            for (int i = 1; i <= baslist.Count; i++)
            {
                if (i > 1) s += ";";
                s += baslist[i - 1].x + ";" + baslist[i - 1].y;
            }
            return s;
        }

        /// <summary>
        /// One point is shown as a single Q and H, several as ranges from the first to the last
        /// point, and none as "(curva non valida)".
        /// </summary>
        public string getRange()
        {
            string s = "(curva non valida)";
            point2D[] p = getCurva();
            if (p.Length == 1) s = string.Format("Q={0} l/s H={1} m", p[0].x, p[0].y);
            else if (p.Length > 1) s = string.Format("Q=[{0:0.##}->{1:0.##}] l/s\r\nH=[{2:0.##}->{3:0.##}] m", p[0].x, p[p.Length - 1].x, p[0].y, p[p.Length - 1].y);
            return s;
        }

        public override string[] getChartList()
        {
            return new string[] { "Q-H" };
        }

        /// <summary>
        /// Returns null for an empty curve; otherwise returns one line series with every curve
        /// point in order.
        /// </summary>
        public override zenlelixChartData getChartData(zenlelixChartMode mode)
        {
            point2D[] p = getCurva();
            if (p == null || p.Length == 0) return null;
            zenlelixChartData chartdata = new zenlelixChartData();
            zenlelixSeriesDataChart series = null;
            chartdata.Title = "Curva della pompa Q-H";
            series = new zenlelixSeriesDataChart("Q-H", "Q[l/s]", "H[m]", zenlelixChartType.Line);
            for (int i = 1; i <= p.Length; i++)
            {
                series.addPoint(p[i - 1].x, p[i - 1].y);
            }
            chartdata.addSeries(series);
            return chartdata;
        }

        /// <summary>
        /// Read-only flow of the operating point, read from the computed variable "Q".
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [DescriptionAttribute("Portata del punto di funzionamento")]
        [CategoryAttribute("D) Calcolo"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return getVarD("Q"); }
        }

        /// <summary>
        /// Read-only head of the operating point, read from the computed variable "H".
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [DescriptionAttribute("Prevalenza del punto di funzionamento")]
        [CategoryAttribute("D) Calcolo"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double H { get { return getVarD("H"); }
        }
    }
}
