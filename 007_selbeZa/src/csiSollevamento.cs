/*
 * Represents a point object with a pump tipologia and a delivery pipe. It is linked to the start
 * or end vertices of pipes found at its position, and it can evaluate and chart a head-versus-flow
 * curve. setLocation calls findElements, which rebuilds Link as ';'-separated entries ending in .I
 * or .E. updateLink drops entries whose objects no longer resolve, and getLabelPosizione, the
 * tooltip and drawProfilo all read that same Link string. getCurva parses the curve from the
 * CurvaPompa parameter of the Pompa tipologia, and getHPompa, getQlim and getChartData build on
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Sollevamento
    /// </summary>
    public class csiSollevamento : csiFacilityPart
    {

        /// <summary>
        /// Category label shared by the pump, delivery pipe and flow properties in the property
        /// grid.
        /// </summary>
        private const string catImpianto = "I) Impianto";

        /// <summary>
        /// Static, so one territorio is shared by all instances. init assigns it only while it is
        /// null, so the component of the first initialized station supplies it for every later one.
        /// </summary>
        public static csiTerritorio territorio;

        #region Costruttori
        /// <summary>
        /// Builds the object without calling init, so territorio and link pruning wait for a later
        /// init call.
        /// </summary>
        public csiSollevamento(csiComponent component) : 
            base(component)
        {
        }
        /// <summary>
        /// The index argument is not passed to the base constructor, and init always runs; add uses
        /// this form.
        /// </summary>
        public csiSollevamento(csiComponent component, int index) : 
            base(component)
        {
            init();
        }
        /// <summary>
        /// Passes the index to the base and runs init only when bInit is true.
        /// </summary>
        public csiSollevamento(csiComponent component, int index, bool bInit) : 
            base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void setDefault()
        {
            base.setDefault();
            // Nome and Stile are set after copyFrom, so they override anything it copied; the
            // generated name uses prefix S.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "S");
            setVar("Stile", "Sollevamento");
        }
        public override void init()
        {
            base.init();
            if (territorio == null)
            {
                territorio = (csiTerritorio)component.getTerritorio();
            }
            // Runs after territorio is set; drops links whose objects can no longer be resolved.
            updateLink();
        }
        #endregion

        #region csiObject Members
        public override string objectName()
        {
            return "Sollevamento";
        }
        public override string objectListName()
        {
            return "Sollevamento";
        }
        public override int csiType()
        {
            return 173;
        }
        public override int csiParent()
        {
            return 113;
        }
        #endregion

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 300;
        }
        /// <summary>
        /// Maps a property name to the class used for its picker: Pompa to Pompe, Mandata to
        /// Tubazioni, anything else to the base result. tipo must not be null, since Equals is
        /// called on it.
        /// </summary>
        public override object getDefaultClass(String tipo)
        {
            if (tipo.Equals("Pompa"))
            {
                return "Pompe";
            }
            else if (tipo.Equals("Mandata"))
            {
                return "Tubazioni";
            }
            return base.getDefaultClass(tipo);
        }
        public static string getLabelPosizione(csiProduct e)
        {
            string s = "isolato";
            if (e.Link.Contains(";"))
            {
                String[] linki = e.Link.Split(';');
                s = "confluenza di: ";
                for (int i = 1; i <= linki.Length; i++)
                {
                    csiObject c = csiObjectLink.getCsiObject(e.component, linki[i - 1]);
                    // Entries that no longer resolve are skipped rather than printed.
                    if (!object.Equals(c, null))
                    {
                        s = s + c.objectName() + " " + c.getVarS("Nome");
                        if (i < linki.Length)
                        {
                            s = s + ",";
                        }
                    }
                }

            }
            else if (!e.Link.Equals(""))
            {
                csiObject c = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!object.Equals(c, null))
                {
                    s = c.objectName() + " " + c.getVarS("Nome");
                    String pos = csiObjectLink.getPos(e.component, e.Link);
                    if (pos.Equals("I"))
                    {
                        s = "Estremo iniziale di " + s;
                    }
                    else if (pos.Equals("E"))
                    {
                        s = "Estremo finale di " + s + "(?)";
                    }
                }
            }

            return s;
        }
        /// <summary>
        /// Adds the fixed hidden names to the base list. Posizionamento is hidden only when the
        /// usaNodi flag for this extension (acq or fgn) resolves true; any other extension leaves
        /// it visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<String> l = new List<String>(base.getHideProperties());
            l.AddRange(new String[]{
                "Tipologia", "Zw", "rotX", "rotY", "ribalta"});
            bool usaNodi = false;
            if (getExt() == "acq")
            {
                usaNodi = csiParser.resolveB(component, "Acquedotto.usaNodi");
            }
            else if (getExt() == "fgn")
            {
                usaNodi = csiParser.resolveB(component, "Fognatura.usaNodi");
            }
            if (usaNodi)
            {
                l.Add("Posizionamento");
            }
            return l.ToArray();
        }
        /// <summary>
        /// Builds the tooltip line by line: name, then pump or DISABILITATO, then (isolato) when
        /// nodes are off and no link is set, then Qsoll when it is positive. Example: Qsoll 12.5
        /// adds 'Qsoll: 12.5 l/s', while 0 adds nothing.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            bool usaNodi = false;
            if (getExt() == "acq")
            {
                usaNodi = csiParser.resolveB(component, "Acquedotto.usaNodi");
            }
            else if (getExt() == "fgn")
            {
                usaNodi = csiParser.resolveB(component, "Fognatura.usaNodi");
            }

            String s = objectName() + " " + Nome;
            if (!Disabilitato)
            {
                s = s + "\r\nPompa: " + Pompa;
            }
            else
            {
                s = s + "\r\nDISABILITATO";
            }
            if (!usaNodi)
            {
                if (Link.Equals(""))
                {
                    s = s + "\r\n(isolato)";
                }
            }
            if (Qsoll > 0)
            {
                s = s + "\r\nQsoll: " + Qsoll.ToString("0.##") + " l/s";
            }
            return s;
        }
        /// <summary>
        /// For Pompa and Mandata, opens a tipologia picker filtered on Elemento (Pompa or Condotta)
        /// and returns the chosen Nome. Cancelling, picking an entry with an empty name, or any
        /// other property returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Pompa") || varname.Equals("Mandata"))
            {
                Object odc = getDefaultClass(varname);
                String odc_s = "";
                if (odc != null)
                {
                    odc_s = odc.ToString();
                }

                String odc_where = "Elemento='Pompa'";
                if (varname == "Mandata")
                {
                    odc_where = "Elemento='Condotta'";
                }
                csiTipologia o = null;
                // The picker's source depends on tipotipologie. misto uses the base tipologie list
                // plus the archive. condiviso uses the shared cmpTipologie when it is present.
                // Anything else uses the component itself.
                if (component.getFileInfo().tipotipologie.Equals("misto"))
                {
                    o = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, odc_where, true, component.getCmpArchivio("tipologie"), false);
                }
                else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null)
                {
                    o = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", 208, odc_where, true);
                }
                else
                {
                    o = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, odc_where, true);
                }
                if (!object.Equals(o, null) && !o.Nome.Equals(""))
                {
                    return o.getVarS("Nome");
                }
                return value;
            }
            return value;
        }
        /// <summary>
        /// Creates, defaults and registers a new station. The data row is created before
        /// setDefault, which writes Nome and Stile. An empty Nome keeps the generated S name.
        /// </summary>
        public static csiSollevamento add(csiComponent component, String Nome, double x, double y, double z)
        {
            csiSollevamento o = new csiSollevamento(component, 0);
            o.createDataRow();
            o.setDefault();
            if (!Nome.Equals(""))
            {
                o.Nome = Nome;
            }
            o.X = x;
            o.Y = y;
            o.Z = z;
            component.addNewObject(o);
            return o;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        /// <summary>
        /// After the point moves, links are rebuilt from the pipe ends at the new position; always
        /// reports success.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
            findElements();
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        /// <summary>
        /// Draws nothing when Link and LinkPos are both set (not empty and not 0) and mode has no
        /// parent. drawmode 0 draws the 2D shape, 1 the 3D point and 2 the profile. The previous
        /// layer is restored at the end.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") 
                && !LinkPos.Equals("0") && object.Equals(mode.parent, null))
            {
                return;
            }
            csiObject docView = component.getDrawObject(mode.view);
            String layer = getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            String pl = mode.view.changeLayer(layer);
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0)
            {
                csiShape2D s = getShape2D(mode, null);
                if (!object.Equals(s, null))
                {
                    s.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == 1)
            {
                csiRappresentazionePunto.draw3D(this, mode);
            }
            else if (mode.drawmode == 2)
            {
                drawProfilo(mode, docView.getChildRif(this));
            }
            mode.view.changeLayer(pl);
        }
        /// <summary>
        /// Draws the station in a profile view as a grey closed rectangle centred on rif.x. Its
        /// width is the length of the tipologia 2D shape in metres times rif.sc. Vertically it
        /// spans from the pipe-end elevation to the reference elevation at the station.
        /// </summary>
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            double la = 0;
            point3D ps = null;
            String nome = getTooltip(mode);
            csiEMTrasporto mandata = null;
            // The elevation is taken from linked pipe ends only when LinkPos is empty; with no
            // Link at all nothing is drawn.
            if (LinkPos.Equals(""))
            {
                if (Link.Equals(""))
                {
                    return;
                }
                String[] links = Link.Split(';');
                double zmin = 1e9;
                double zmax = -1e9;
                foreach (String link in links)
                {
                    csiProduct o = (csiProduct)csiObjectLink.getCsiObject(component, link);
                    if (!object.Equals(o, null))
                    {
                        // When several pipes are linked, the last resolved one becomes mandata.
                        mandata = (csiEMTrasporto)o;
                        o.coords = o.loadCoords(mode.drawmode);
                        String ip = csiObjectLink.getPos(component, link);
                        if (ip.Equals("I"))
                        {
                            if (o.coords[0].z < zmin)
                            {
                                zmin = o.coords[0].z;
                            }
                            if (o.coords[0].z > zmax)
                            {
                                zmax = o.coords[0].z;
                            }
                        }
                        else if (ip.Equals("E"))
                        {
                            if (o.coords[o.coords.Length - 1].z < zmin)
                            {
                                zmin = o.coords[o.coords.Length - 1].z;
                            }
                            if (o.coords[o.coords.Length - 1].z > zmax)
                            {
                                zmax = o.coords[o.coords.Length - 1].z;
                            }
                        }
                    }
                }
                if (zmin == 1e9)
                {
                    zmin = 0;
                }
                if (zmax == -1e9)
                {
                    zmax = 0;
                }
                ps = new point3D(X, Y, zmax);
            }
            point3D[] pts = new point3D[4];
            pts[0] = new point3D(0, 0, 0);
            pts[1] = new point3D(0, 0, 0);
            pts[2] = new point3D(0, 0, 0);
            pts[3] = new point3D(0, 0, 0);

            csiTipologia o_tr = getTipologia();
            double a = o_tr.Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
            double larg = 1;

            if (!object.Equals(mandata, null))
            {
                larg = mandata.getTipologia().Forma2D.getDiametro(uSdM_L.m);
            }

            // hpi is the reference elevation at the station. Example: hpi 100, ps.z 95, rif.y 0
            // and rif.sc2 1 give a bottom edge at y 5 and a top edge at y 100.
            double hpi = getRif(ps.x, ps.y).z;
            double x1 = rif.x + la * rif.sc;
            double y1 = rif.y + (hpi - ps.z) * rif.sc2;
            double zmax1 = rif.y + hpi * rif.sc2;

            pts[0].x = x1 - a / 2;
            pts[0].y = y1;
            pts[1].x = x1 + a / 2;
            pts[1].y = y1;
            pts[2].x = x1 + a / 2;
            pts[2].y = zmax1;
            pts[3].x = x1 - a / 2;
            pts[3].y = zmax1;

            mode.view.setTooltip(nome);
            mode.view.setLink(csiType(), ID);
            // The four corners are emitted as one closed polyline.
            mode.cadView().polyline3DStart(csiColor.grey, "/", pts.Length);
            foreach (point3D p in pts)
            {
                mode.cadView().polyline3DAdd(p.x, p.y, p.z);
            }
            mode.cadView().polyline3DEnd(true);

        }

        /// <summary>
        /// Returns the first object of ot_type within prec of pt in plan, ignoring z, or null when
        /// none is close enough. Every object of that type is cast to csiSollevamento, so ot_type
        /// must refer to this class.
        /// </summary>
        public static csiSollevamento find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] os = component.getObjects(ot_type);
            if (os != null)
            {
                for (int i = 1; i <= os.Length; i++)
                {
                    csiSollevamento o = (csiSollevamento)os[i - 1];
                    if (Math.Sqrt(Math.Pow(o.X - pt.x, 2) + Math.Pow(o.Y - pt.y, 2)) < prec)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For list command 1 with mode at most 1, sets the columns shown.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode <= 1)
                {
                    ac.columns = "Nome;Tipologia;Posizione;Pompab ";
                }
            }
            return ac;
        }
        /// <summary>
        /// Extends the base commands. Entries are keyed by title, so Dictionary.Add throws if the
        /// base already holds one of these titles. The update command is offered only when nodes
        /// are off and is numbered after the existing entries. Pump parameters appear only when
        /// Pompa resolves to a tipologia; the pump curve command is always added.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> ht = base.getCommands();
            if (object.Equals(ht, null))
            {
                ht = new Dictionary<String, csiActionCommand>();
            }
            csiActionCommand o = null;
            bool usaNodi = false;
            if (getExt() == "acq")
            {
                usaNodi = csiParser.resolveB(component, "Acquedotto.usaNodi");
            }
            else if (getExt() == "fgn")
            {
                usaNodi = csiParser.resolveB(component, "Fognatura.usaNodi");
            }
            if (!usaNodi)
            {
                o = new csiActionCommand(component, this);
                o.bSend2obj = true;
                o.cmd = ht.Count + 1;
                o.bCADView = true;
                o.bDataEditView = true;
                o.icon = 461;
                o.ot_type = csiType();
                o.objID = ID;
                o.title = "Aggiorna elementi collegati";
                o.bRefreshView = false;
                ht.Add(o.title, o);

            }

            csiTipologia pompa = component.getTipologia(Pompa, false);
            if (pompa != null)
            {
                o = new csiActionCommand(component, this);
                o.cmd = 30;
                o.ot_type = pompa.csiType();
                o.objID = pompa.ID;
                o.title = "Parametri pompa";
                o.icon = 1057;
                o.bDataEditView = true;
                o.bDataListView = true;
                o.bCADView = true;
                ht.Add(o.title, o);
            }

            o = new csiActionCommand(component, this);
            o.cmd = 12;
            o.ot_type = csiType();
            o.objID = ID;
            o.title = "Curva pompa";
            o.icon = 250;
            o.bDataEditView = true;
            o.bCADView = true;
            o.bDataListView = true;
            ht.Add(o.title, o);

            return ht;
        }

        /// <summary>
        /// The base gets the first chance. Otherwise the key found for action in a freshly built
        /// getCommands result decides, and any key starting with Aggiorna rebuilds links through
        /// findElements.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
            {
                return true;
            }
            if (component.getCommandKey(getCommands(), action).StartsWith("Aggiorna"))
            {
                findElements();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Parses CurvaPompa of the Pompa tipologia into (Q, H) points. Both '#' and ',' split, and
        /// tokens alternate x then y. Example: '0,30#5,25' gives (0,30) and (5,25). An empty or '0'
        /// parameter, fewer than two tokens, or an unresolved tipologia returns an empty array.
        /// </summary>
        public point2D[] getCurva()
        {
            double x;
            double y;
            List<point2D> l = new List<point2D>();

            csiTipologia o = component.getTipologia(Pompa, false);
            if (o != null)
            {
                String s = o.getParameterS("CurvaPompa");
                if (s.Equals("") || s.Equals("0"))
                {
                    return l.ToArray();
                }
                String[] ss = s.Split('#', ',');
                if (ss.Length < 2)
                {
                    return l.ToArray();
                }
                for (int i = 1; i <= ss.Length; i = i + 2)
                {
                    x = Convert.ToDouble(ss[i - 1]);
                    y = Convert.ToDouble(ss[i]);
                    l.Add(new point2D(x, y));
                }
                return l.ToArray();
            }
            return l.ToArray();
        }
        /// <summary>
        /// Returns the pump head at flow Q, choosing a model by point count. No points give 0, one
        /// point a parabola, three a power law, and any other count linear interpolation. Past the
        /// zero-head flow Q0 of the first two models the result is 0.
        /// </summary>
        public double getHPompa(double Q)
        {
            double Hp = 0;
            double Q0 = 0;
            double C = 0;
            double A = 0;
            double B = 0;
            point2D[] o = getCurva();
            if (o.Length == 0)
            {
                return 0;
            }
            else if (o.Length == 1)
            {
                // With one point (x, y), the shutoff head C is 4/3 of y and H = C - A Q², which
                // passes through the point. Example: (10, 30) gives C 40, A 0.1 and Q0 20, and Q
                // 10 gives 30.
                C = o[0].y * 1.3333333333333335;
                A = (C - o[0].y) / Math.Pow(o[0].x, 2);
                Q0 = Math.Sqrt(C / A);
                if (Q > Q0)
                {
                    Hp = 0;
                }
                else
                {
                    Hp = -(C - (A * Math.Pow(Q, 2)));
                }
            }
            else if (o.Length == 3)
            {
                if (Math.Abs(o[0].y - o[2].y) != 0)
                {
                    // Three points fit H = y0 - C Q^B, with y0 as the head at zero flow. Example:
                    // (0,50), (10,40) and (20,10) give B 2, C 0.1, Q0 about 22.36 and H(10) 40. A
                    // bare Exception is thrown when y0 equals y2, x1^B is 0, or B is 0.
                    B = Math.Log((o[0].y - o[1].y) / (o[0].y - o[2].y)) / Math.Log(o[1].x / o[2].x);
                }
                else
                {
                    throw new Exception();
                }
                if (Math.Pow(o[1].x, B) != 0)
                {
                    C = (o[0].y - o[1].y) / Math.Pow(o[1].x, B);
                }
                else
                {
                    throw new Exception();
                }
                if (B != 0)
                {
                    Q0 = Math.Exp((Math.Log(o[0].y) - Math.Log(C)) / B);
                }
                else
                {
                    throw new Exception();
                }
                if (Q > Q0)
                {
                    Hp = 0;
                }
                else
                {
                    Hp = -(o[0].y - C * Math.Pow(Q, B));
                }
            }
            else
            {
                // Piecewise linear: Q is located between consecutive x values. Example: (0,30),
                // (5,25), (10,15), (15,0) with Q 7.5 give 20. A Q outside the first and last x
                // leaves 0. There is no break, so a later matching segment overwrites an earlier
                // one.
                for (int i = 1; i < o.Length; i++)
                {
                    if ((Q >= o[i - 1].x) && (Q <= o[i].x))
                    {
                        Hp = -(o[i - 1].y + (Q - o[i - 1].x) * (o[i].y - o[i - 1].y) / (o[i].x - o[i - 1].x));
                    }
                }
            }
            // Hp is built with its sign flipped, so negating it returns a positive head.
            return -Hp;
        }
        /// <summary>
        /// Largest flow of the curve: Q0 of the parabola for one point, the last x for three or
        /// more, and 0 for none or two. getChartData treats 0 as no chart.
        /// </summary>
        public double getQlim()
        {
            double A;
            double C;

            point2D[] o = getCurva();
            if (o.Length == 0 || o.Length == 2)
            {
                return 0;
            }
            else if (o.Length == 1)
            {
                C = o[0].y * 1.3333333333333335;
                A = (C - o[0].y) / Math.Pow(o[0].x, 2);
                return Math.Sqrt(C / A);
            }
            else
            {
                return o[o.Length - 1].x;
            }
        }
        /// <summary>
        /// Returns the parsed curve as 'x;y;x;y' text, or null when Pompa does not resolve.
        /// Example: '0,30#5,25' gives '0;30;5;25'.
        /// </summary>
        public string getCurvaS()
        {
            double x;
            double y;

            List<point2D> l = new List<point2D>();

            csiTipologia o = component.getTipologia(Pompa, false);
            if (o != null)
            {
                String[] ss = o.getParameterS("CurvaPompa").Split('#', ',');
                for (int i = 1; i <= ss.Length; i = i + 2)
                {
                    x = Convert.ToDouble(ss[i - 1]);
                    y = Convert.ToDouble(ss[i]);
                    l.Add(new point2D(x, y));
                }
                String s = "";
                for (int i = 1; i <= l.Count; i++)
                {
                    if (i > 1)
                        s = s + ";";
                    s = s + l[i - 1].x + ";" + l[i - 1].y;
                }
                return s;
            }
            return null;
        }

        /// <summary>
        /// Drops links whose object no longer resolves. Several entries are filtered in order and
        /// rejoined with ';', leaving LinkPos alone. A single unresolved entry clears both Link and
        /// LinkPos.
        /// </summary>
        public override void updateLink()
        {
            if (Link.Contains(";"))
            {
                String s = "";
                String[] links = Link.Split(';');
                for (int i = 1; i <= links.Length; i++)
                {
                    if (!object.Equals(csiObjectLink.getCsiObject(component, links[i - 1]), null))
                    {
                        if (!s.Equals(""))
                        {
                            s = s + ";";
                        }
                        s = s + links[i - 1];
                    }
                }
                Link = s;
            }
            else
            {
                if (!Link.Equals(""))
                {
                    if (object.Equals(csiObjectLink.getCsiObject(component, Link), null))
                    {
                        Link = LinkPos = "";
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds Link from scratch by scanning delivery pipes, whose object type depends on the
        /// extension (a different type for acq). It records each pipe whose first vertex (.I) or,
        /// failing that, last vertex (.E) matches the station in plan, compared by Equal2D with dec
        /// 1. LinkPos is not touched.
        /// </summary>
        public void findElements()
        {
            Link = "";
            int dec = 1;
            point3D p = new point3D(X, Y, Z);
            int ot_mandata = 115;
            if (getExt() == "acq")
            {
                ot_mandata = 124;
            }
            csiObject[] os = component.getObjects(ot_mandata);
            if (os != null)
            {
                for (int i = 1; i <= os.Length; i++)
                {
                    csiProduct o = (csiProduct)os[i - 1];
                    // Coordinates are loaded in draw mode 0 before the comparison.
                    o.coords = o.loadCoords(0);
                    if (o.coords[0].Equal2D(p, dec))
                    {
                        if (Link.Equals(""))
                        {
                            Link = Link + o.getLink() + ".I";
                        }
                        else
                        {
                            Link = Link + ";" + o.getLink() + ".I";
                        }
                    }
                    else if (o.coords[o.coords.Length - 1].Equal2D(p, dec))
                    {
                        if (Link.Equals(""))
                        {
                            Link = Link + o.getLink() + ".E";
                        }
                        else
                        {
                            Link = Link + ";" + o.getLink() + ".E";
                        }
                    }
                }
            }
        }

        public override String[] getChartList()
        {
            return new String[] { "Q", "H" };
        }
        /// <summary>
        /// Samples getHPompa at ten evenly spaced flows from 0 up to 0.9 Q0, so the last sample
        /// never reaches Q0. Example: Q0 20 gives Q 0, 2, ..., 18. Returns null when getQlim is 0.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            int n = 10;

            csiChartData o = new csiChartData();
            csiSeriesDataChart sdc = null;

            o.Title = "Curva della pompa Q-H";
            sdc = new csiSeriesDataChart("Q-H", "Q[l/s]", "H[m]", csiChartType.Line);
            double Q0 = getQlim();
            if (Q0 == 0)
            {
                return null;
            }
            double dx = Q0 / n;
            for (int i = 1; i <= n; i++)
            {
                double Q = (i - 1) * dx;
                sdc.addPoint(Q, getHPompa(Q));
            }
            o.addSeries(sdc);
            return o;
        }


        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.Description("Posizione")]
        public String Posizione
        {
            // Recomputed on each read and stored through setVarS, so the saved value follows the
            // current links.
            get
            {
                return setVarS("Posizione", getLabelPosizione(this));
            }
        }
        /// <summary>
        /// Name of the pump tipologia; getCurva, getCurvaS, the tooltip and getCommands look it up
        /// by this name.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category(catImpianto)]
        [System.ComponentModel.DisplayName("Gruppo di pompaggio")]
        [System.ComponentModel.Description("Tipologia del gruppo di pompaggio")]
        public String Pompa
        {
            get
            {
                return getVarS("Pompa");
            }
            set
            {
                setVar("Pompa", value);
            }
        }
        /// <summary>
        /// Name of the delivery pipe tipologia, chosen through find with Elemento='Condotta'.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category(catImpianto)]
        [System.ComponentModel.DisplayName("Condotta di mandata")]
        [System.ComponentModel.Description("Tipologia della condotta di mandata")]
        public String Mandata
        {
            get
            {
                return getVarS("Mandata");
            }
            set
            {
                setVar("Mandata", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza mandata")]
        [System.ComponentModel.Description("Lunghezza della condotta di mandata")]
        [System.ComponentModel.Category(catImpianto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LMandata
        {
            get
            {
                return getVarD("LMandata");
            }
            set
            {
                setVar("LMandata", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("DY mandata")]
        [System.ComponentModel.Description("Perdita di carico della condotta di mandata")]
        [System.ComponentModel.Category(catImpianto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DYMandata
        {
            get
            {
                return getVarD("DYMandata");
            }
            set
            {
                setVar("DYMandata", value);
            }
        }
        /// <summary>
        /// Shown in the tooltip only when positive.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata sollevata")]
        [System.ComponentModel.Description("Portata sollevata")]
        [System.ComponentModel.Category(catImpianto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qsoll
        {
            get
            {
                return getVarD("Qsoll");
            }
            set
            {
                setVar("Qsoll", value);
            }
        }
    }
}
