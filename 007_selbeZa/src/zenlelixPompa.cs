/*
 * Models a pump element whose head-flow curve comes from the parameters of its assigned type
 * (tipologia), and exposes that curve to tooltips, commands, charts and head calculations.
 * getCurva is the one place that produces curve points: it parses the type's CurvaPompa string or,
 * when that is missing or too short, builds a three-point curve from a duty point. getHPompa,
 * getQlim, getRange and getChartData all start from getCurva, so a change to its parsing changes
 * every one of them. The Q and H properties read operating-point values stored on the object,
 * which the tooltip shows in the "Verifica idraulica" view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPompa : csiElementoInterno
    {
        public csiPompa(csiComponent component) 
            : base(component)
        {
        }
        public csiPompa(csiComponent component, int index) 
            : base(component, index)
        {
        }
        /// <summary>
        /// Only this overload calls init here, and only when bInit is true.
        /// </summary>
        public csiPompa(csiComponent component, int index, bool bInit) 
            : base(component, index, bInit)
        {
            if (bInit)
            {
                init();
            }
        }

        public override string objectName()
        {
            return "Pompa";
        }
        public override string objectListName()
        {
            return "Pompa";
        }
        public override int csiType()
        {
            return 148;
        }
        public override string[] getHideProperties()
        {
            // Starting from the base list keeps inherited hidden properties hidden; the
            // pump-specific names are then appended.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "rotX", "rotY", "ribalta", "X2", "Y2", "Lat", "Lng", "XLog", "YLog", "ZLog", "Piano" });
            return list.ToArray();
        }


        public override int getIcon(int mode)
        {
            return 300;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tt = objectName() + " " + Nome;
            if (Disabilitato)
            {
                tt += " (Disabilitata)";
            }
            tt += "\r\n" + Tipologia;
            // The extra line appears only for objects with extension "acq" at drawmode 0; in the
            // "Verifica idraulica" view an enabled pump shows its stored Q and H, otherwise the
            // curve range from getRange is shown.
            if (getExt() == "acq" && mode.drawmode == 0)
            {
                if (!Disabilitato && mode.viewmodeName == "Verifica idraulica")
                {
                    tt += "\r\nQ=" + Q.ToString("0.##") + " l/s H=" + H.ToString("0.##") + " mca";
                }
                else
                {
                    tt += "\r\n" + getRange();
                }
            }
            return tt;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null, so a fresh dictionary is created; commands are keyed by
            // title, and Dictionary.Add throws if that title is already a key.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (Object.Equals(list, null))
            {
                list = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand ac;
            csiTipologia tip = getTipologia();
            // The parameters command targets the type object through its csiType and ID, so it is
            // offered only when a type is assigned.
            if (tip != null)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 30;
                ac.ot_type = tip.csiType();
                ac.objID = tip.ID;
                ac.title = "Parametri pompa";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                list.Add(ac.title, ac);
            }
            // The curve command targets the pump itself and is added regardless of the type.
            ac = new csiActionCommand(component, this);
            ac.cmd = 12;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Curva pompa";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);
            return list;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For cmd 1 in mode 0 the listed columns are narrowed to these four; any other command
            // is returned unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia;Posizione;Stile";
            }
            return ac;
        }
        public static csiPompa add(csiComponent component, string Nome, string Link, string LinkPos)
        {
            // The data row is created before setDefault and the assignments below; the name is
            // replaced only when a non-empty one is given, and the pump is registered with the
            // component last.
            csiPompa ot = new csiPompa(component, 0);
            ot.createDataRow();
            ot.setDefault();
            if (!Nome.Equals(""))
            {
                ot.Nome = Nome;
            }
            ot.Link = Link;
            ot.LinkPos = LinkPos;
            component.addNewObject(ot);
            return ot;
        }

        public point2D[] getCurva()
        {
            double x, y;
            List<point2D> punti = new List<point2D>();
            csiTipologia ptip = getTipologia();
            // Returns an empty array when no type is set or the type is the "(non assegnato)"
            // placeholder.
            if (Equals(ptip, null) ||
                ptip.Nome == "(non assegnato)")
            {
                return punti.ToArray();
            }
            // These locals shadow the Q and H properties: here they are the type's nominal duty
            // point, not the stored operating point.
            double Q = ptip.getParameter("Q");
            double H = ptip.getParameter("H");
            string CurvaPompa = ptip.getParameterS("CurvaPompa");
            // An empty or "0" curve string yields shut-off head 1.33·H, the duty point, and zero
            // head at twice the flow; for example Q=10, H=20 gives (0,26.6), (10,20), (20,0).
            if (CurvaPompa.Equals("") ||
                CurvaPompa.Equals("0"))
            {
                // Curva inventata:
                punti.Add(new point2D(0, H * 1.33));
                punti.Add(new point2D(Q, H));
                punti.Add(new point2D(2 * Q, 0));
                return punti.ToArray();
            }
            // Both '#' and ',' act as separators, so "10#20,30#5" yields four values read as x,y
            // pairs.
            string[] values = CurvaPompa.Split('#', ',');
            if (values.Length < 2)
            {
                // Curva inventata:
                punti.Add(new point2D(0, H * 1.33));
                punti.Add(new point2D(Q, H));
                punti.Add(new point2D(2 * Q, 0));
                return punti.ToArray();
            }
            else if (values.Length < 6)  // < 3 punti
            {
                // Two to five values make fewer than three pairs, so only the first pair is kept
                // as the duty point for the synthetic curve and later values are dropped.
                Q = Convert.ToDouble(values[0]);
                H = Convert.ToDouble(values[1]);
                // Curva inventata:
                punti.Add(new point2D(0, H * 1.33));
                punti.Add(new point2D(Q, H));
                punti.Add(new point2D(2 * Q, 0));
                return punti.ToArray();
            }
            for (int i = 1; i <= values.Length; i += 2)
            {
                x = Convert.ToDouble(values[i - 1]);
                y = Convert.ToDouble(values[i]);
                punti.Add(new point2D(x, y));
            }
            return punti.ToArray();
        }

        /// <summary>
        /// Restituisce l'altezza dovuta all'inserimento della pompa.
        /// </summary>
        /// <remarks>
        /// E' una altezza presa con il segno sbagliato perchè 
        /// la sottrazione è già prevista nell'addendo 
        /// della risoluzione dell'equazione stessa.
        /// </remarks>
        public double getHPompa(double Q)
        {
            // H stays 0 when no branch assigns it, so a flow outside every segment returns 0.
            double H = 0;
            point2D[] punti = getCurva();
            if (punti.Length == 0)
            {
                return 0;
            }
            else
            if (punti.Length == 1)
            {
            }
            // Interpolazione con legge di potenza se ci sono tre punti
            else if (punti.Length == 3)
            {
                try
                {
                    // Any exception thrown by the fit or by evaluating its coefficients returns 0
                    // immediately; because of the final negation this branch returns -(a+b·Q^c).
                    double[] coeff = ExtMath.Regression.Power3(punti[0], punti[1], punti[2]);
                    if (coeff != null && Q > coeff[3])
                    {
                        // La legge interpolata perde di significato oltre la portata limite
                        //  riportata nell'ultimo valore.
                        H = 0;
                    }
                    else
                    {
                        // y=a+bx^c
                        H = coeff[0] + coeff[1] * Math.Pow(Q, coeff[2]);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            else
            // Curva punto-punto
            for (int i = 1; i < punti.Length; i++)
            {
                // Each segment containing Q stores the negated interpolated head, so the final
                // negation returns it positive; e.g. points (0,30),(10,25),(20,15),(30,0) and Q=15
                // give 25+5·(−10/10)=20, returned as 20. On a shared endpoint the later segment
                // overwrites with the same value.
                if (Q >= punti[i - 1].x && Q <= punti[i].x)
                {
                    // Y=Y0+(X-X0)*(Y1-Y0)/(X1-X0)
                    H = (-(punti[i - 1].y + ((Q - punti[i - 1].x) * ((punti[i].y - punti[i - 1].y) / (punti[i].x - punti[i - 1].x)))));
                }
            }
            return -H;
        }

        public double getQlim()
        {
            point2D[] punti = getCurva();
            // Empty and two-point curves give 0; curves of three or more points give the flow of
            // their last point.
            if (punti.Length == 0 ||
                punti.Length == 2)
            {
                return 0;
            }
            if (punti.Length == 1)
            {
                // Stimo la curva pompa
                double H0 = punti[0].y * 1.3333333333333335;  // QH
                // A single point is treated as the duty point of H=H0−k·Q² with shut-off head 4/3
                // of its head; e.g. (10,30) gives H0=40, k=0.1 and a limit of √400=20.
                double k = (H0 - punti[0].y) / Math.Pow(punti[0].x, 2);  // H=K*Q^2
                return Math.Sqrt(H0 / k);  // https://www.wolframalpha.com/input/?i=h0-k*q%5E2%3D0+solve+q
            }
            return punti[punti.Length - 1].x;
        }


        public string getCurvaS()
        {
            double x, y;
            List<point2D> punti = new List<point2D>();
            // Reads the raw CurvaPompa string directly, without getCurva's fallbacks, and rewrites
            // its pairs as one ';'-separated list, e.g. "10#20,30#5" becomes "10;20;30;5".
            string[] values = getTipologia().getParameterS("CurvaPompa").Split('#', ',');

            for (int i = 1; i <= values.Length; i += 2)
            {
                x = Convert.ToDouble(values[i - 1]);
                y = Convert.ToDouble(values[i]);
                punti.Add(new point2D(x, y));
            }
            string s = "";
            for (int i = 1; i <= punti.Count; i++)
            {
                if (i > 1)
                {
                    s += ";";
                }
                s += punti[i - 1].x.ToString() + ";";
                s += punti[i - 1].y.ToString();
            }
            return s;
        }

        public string getRange()
        {
            // This text is kept when getCurva returns no points.
            string ret = "(curva non valida)";
            point2D[] punti = getCurva();
            if (punti.Length == 1)
            {
                ret = string.Format("Q={0} l/s H={1} m", punti[0].x, punti[0].y);
            }
            else if (punti.Length > 1)
            {
                // With several points the first and last flow and head are reported; the synthetic
                // curve for Q=10, H=20 gives Q=[0->20] and H=[26.6->0].
                ret = string.Format("Q=[{0:0.##}->{1:0.##}] l/s\r\nH=[{2:0.##}->{3:0.##}] m",
                    punti[0].x, punti[punti.Length - 1].x, punti[0].y, punti[punti.Length - 1].y);
            }
            return ret;
        }

        public override string[] getChartList()
        {
            return new string[] { "Q-H" };
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            point2D[] punti = getCurva();
            // No points means no chart; otherwise every curve point, in order, forms the single
            // Q-H line series.
            if (punti == null ||
                punti.Length == 0)
            {
                return null;
            }
            csiChartData cData = new csiChartData();
            csiSeriesDataChart s = null;
            cData.Title = "Curva della pompa Q-H";

            s = new csiSeriesDataChart("Q-H", "Q[l/s]", "H[m]", csiChartType.Line);
            for (int i = 1; i <= punti.Length; i++)
            {
                s.addPoint(punti[i - 1].x, punti[i - 1].y);
            }
            cData.addSeries(s);
            return cData;

        }

        /// <summary>
        /// Read-only: returns the stored "Q" variable, the operating-point flow, shown in l/s.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [Description("Portata del punto di funzionamento")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
        }
        /// <summary>
        /// Like Q, a read-only view of the stored "H" variable, the operating-point head in metres
        /// with feet as the alternate unit.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Prevalenza del punto di funzionamento")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
        }





    }
}
