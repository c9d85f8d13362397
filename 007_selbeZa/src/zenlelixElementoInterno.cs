/*
 * Models a point element that sits either free in the plan or attached to a linked product, either
 * at one of its vertices or at a progressive distance along it. The position along the product is
 * kept as a string in LinkPos: "v" plus a 1-based vertex index, "p" plus a distance, or a bare
 * vertex number. setLocation writes LinkPos when the element is placed. getShape2D and drawProfilo
 * read LinkPos back to recompute coordinates and rotation from the product. getCommands offers
 * commands for either a distance or a vertex, and ExecuteAction changes LinkPos through them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Element of type 158 whose parent type is 113. Its reference frame comes from the territory
    /// loaded in init.
    /// </summary>
    public class csiElementoInterno : csiBuildingElement
    {
        /// <summary>
        /// Set only by init; getRif and getRif(x, y) dereference it.
        /// </summary>
        protected csiTerritorio territorio;
        public csiElementoInterno(csiComponent component) : base(component)
        {

        }
        /// <summary>
        /// Like the one-argument constructor, this leaves territorio unset until init is called.
        /// </summary>
        public csiElementoInterno(csiComponent component, int index): base(component, index)
        {

        }
        /// <summary>
        /// Only this overload runs init; bInit itself is not read.
        /// </summary>
        public csiElementoInterno(csiComponent component, int index,bool bInit):base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The name is taken from the component's counter for type 158, so each new element
            // gets the next name in that sequence.
            Nome = component.getNextName(csiType());
        }
        public override void init()
        {
            base.init();
            // The territory is the parent type 113 returned by csiParent; getRif delegates to
            // it, so it must be set before any drawing.
            territorio = (csiTerritorio)component.getObject(113, 1);
        }

        public override string objectName()
        {
            return "ElementoInterno";
        }
	    public override string objectListName()
        {
            return "ElementiInterni";
        }
        public override int csiType()
        {
            return 158;
        }
        public override int csiParent()
        {
            return 113;
        }
        public override int getIcon(int mode)
        {
            return 299;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            string tt = objectName() + " " + Nome;

            return tt;
        }
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        /// <summary>
        /// Extends the base list rather than replacing it, so the properties hidden by the base
        /// class stay hidden along with XLog, YLog and ZLog.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] {"XLog","YLog","ZLog"});
            return props.ToArray();
        }
        public override string getGeometryType(string viewtype)
        {
            // Plan, schema, 3D and profile views all treat the element as a single point; any
            // other view type gets an empty geometry type.
            if (viewtype.Equals("pianta") || viewtype.Equals("schema") || viewtype.Equals("3D") || viewtype.Equals("profilo"))
                return "puntuale";
            return "";
        }

        #region get
        public point3D getPoint()
        {
            return new point3D(X, Y, Z);
        }
        public double getX()
        {
            return X;
        }
        public double getY()
        {
            return Y;
        }
        public double getZ()
        {
            return Z;
        }
        #endregion


        #region set        

        public void setPoint(point3D pt)
        {
            X = pt.x;
            Y = pt.y;
            Z = pt.z;
        }
        public void setX(double x)
        {
            X = x;
        }
        public void setY(double y)
        {
            Y = y;
        }
        public void setZ(double z)
        {
            Z = z;
        }
        public override double getRotZ()
        {
            return rotZ;
        }
        public override void setRotZ(double rotZ)
        {
            this.rotZ = rotZ;
        }
        /// <summary>
        /// Starts interactive creation of a new element of the same type rather than acting on this
        /// instance. Returns false when switchCommand hands back a non-null result, and true
        /// otherwise.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 8;
            ac.target = req.view;
            ac.csiObj = component.getObject(csiType());
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = this.csiType();
            // A new element created under a parent inherits the parent's link, so it starts
            // attached to the same object.
            if (req.objParent != null) ac.csiObj.setVar("Link", req.objParent.getLink());

            ac.component = this.component;
            ac.csiObj.onBeforeGraphCreate(req);

            if (component.switchCommand(req.view, ac) != null) return false;

            return true;
        }
        #endregion
        #region graph 


        /// <summary>
        /// Moving is delegated to the shared point representation, so linked and free elements move
        /// the same way.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        /// <summary>
        /// Places the element and resolves its LinkPos. Returns false when the element has no
        /// usable Link, already has a LinkPos, or the user cancels the distance prompt. Returns
        /// true if the linked product is not found, leaving LinkPos empty.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiProduct p = null;
            csiObject main = component.getDrawObject(mode.view);
            // In profile mode the clicked X and Y are not plan coordinates, so they are not
            // stored.
            if (mode.drawmode != 2)
            {
                csiRifInfo rifMain = this.getRif(main);
                this.X = X;
                this.Y = Y;
            }

            if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
            {

                p = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (p != null)
                {
                    // In a profile view (main type 5026) the click is turned back into a distance
                    // with invPrfX and offered to the user as the default. For example, a click
                    // that maps to 37.456 is proposed as "37.46".
                    if (main.csiType() == 5026)
                    {
                        csiProfilo prf = main as csiProfilo;
                        string szProg = csiActionCommand.getInputNumber(component, this, "progressiva", "", prf.invPrfX(X).ToString("0.##"), 0);
                        if (!szProg.Equals(""))
                        {
                            double prog = Convert.ToDouble(szProg);
                            LinkPos = "p" + prog.ToString("0.##");
                            point3D ptg = csiRappresentazioneMultiLinea.getPointByProg(p, prog);
                            this.X = ptg.x;
                            this.Y = ptg.y;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // In plan, a click that hits a vertex within tolerance 1 gives its index.
                        // "0" means no vertex was hit, so the distance of the click along the
                        // product is used instead.
                        LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(p, this.X, this.Y, 1).ToString();
                        if (LinkPos.Equals("0"))
                        {
                            //calcolo progressiva sullantiparallela
                            double prog = csiRappresentazioneMultiLinea.getProgByPoint(p, mode, this.X, this.Y, true);
                            string szProg = csiActionCommand.getInputNumber(component, this, "progressiva", "", prog.ToString("0.##"), 0);
                            if (!szProg.Equals(""))
                            {
                                prog = Convert.ToDouble(szProg);
                                LinkPos = "p" + prog.ToString("0.##");
                                point3D ptg = csiRappresentazioneMultiLinea.getPointByProg(p, prog);
                                this.X = ptg.x;
                                this.Y = ptg.y;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else LinkPos = "v" + LinkPos;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Moves a vertex attachment one step back and stops at vertex 1. The new value is written
        /// without the "v" prefix, so "v3" becomes "2". Only the product is redrawn; the element
        /// picks up its new place when the product draws it.
        /// </summary>
        public void prevPos(csiDrawMode mode)
        {
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiProduct p = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (!Equals(p, null))
                {

                    p.loadCoords(mode.drawmode);
                    string ipos = LinkPos;

                    // A leading 'v' must be stripped because Convert.ToInt16 only accepts the
                    // digits.
                    if (ipos[0] == 'v') ipos = ipos.Substring(1);

                    int pos = Convert.ToInt16(ipos);
                    if (pos > 1)
                    {
                        LinkPos = (pos - 1).ToString();
                        if (!Equals(mode, null))
                            p.redraw(mode);
                    }

                }
            }
        }
        /// <summary>
        /// Moves a vertex attachment one step forward, up to the number of coordinates loaded for
        /// the current draw mode. Four coordinates allow vertex 4 at most.
        /// </summary>
        public void nextPos(csiDrawMode mode)
        {
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiProduct p = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (!Equals(p, null))
                {
                    point3D[] coords = p.loadCoords(mode.drawmode);
                    string ipos = LinkPos;

                    if (ipos[0] == 'v') ipos = ipos.Substring(1);

                    int pos = Convert.ToInt16(ipos);
                    if (pos < coords.Length)
                    {
                        LinkPos = (pos + 1).ToString();
                        if (!Equals(mode, null))
                            p.redraw(mode);
                    }
                }
            }

        }
        /// <summary>
        /// Builds the plan symbol. When the element is attached, it also overwrites X, Y and rotZ
        /// with the position derived from the product, so those fields follow the product each time
        /// it is drawn. Returns null when the vertex index is beyond the product's vertex count.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s = new csiShape2D(this);
            string tt = getTooltip(mode);
            s.setLink(csiType(), ID);

            //blocco di default per posiz su punti
            double scalaDefault = 1;
            string bloccoDefault = "pozzetto.dwg";

            //se ci sono le impostazioni in stile, usiamo le impostazioni

            csiStile st = component.getStile(this.Stile);
            // A style whose plan view is "Blocco" replaces the default block and its scale.
            // Without such a style, pozzetto.dwg is used at scale 1.
            if (!Equals(st, null) && st.VistaPianta.Equals("Blocco"))
            {
                bloccoDefault = st.BloccoPianta;
                scalaDefault = st.ScalaBloccoPianta;
            }


            s.setBlock(component.getBlocksPath() + bloccoDefault, scalaDefault, scalaDefault, 0, "");

            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
            {
                // The product comes from mode.parent, not from Link. draw only reaches this point
                // for an attached element when a parent is supplied.
                csiProduct prodParent = (csiProduct)mode.parent;
                point3D[] coordParent = prodParent.loadCoords(mode.drawmode);
                if (LinkPos[0] != 'p')
                {
                    string iLinkPos = LinkPos;

                    if (iLinkPos[0] == 'v') iLinkPos = iLinkPos.Substring(1);

                    int ilink = Convert.ToInt16(iLinkPos);
                    // LinkPos is 1-based, hence the ilink - 1 index. Vertex 1 reads
                    // coordParent[0].
                    if (ilink <= csiRappresentazioneMultiLinea.getNumVertex(prodParent))
                    {
                        setRotZ(csiRappresentazioneMultiLinea.getRotZVertex(prodParent, ilink, 0));
                        X = coordParent[ilink - 1].x;
                        Y = coordParent[ilink - 1].y;
                        tt += "\r\n su vertice " + prodParent.Nome + "." + LinkPos;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    double prog = Convert.ToDouble(LinkPos.Substring(1));
                    point3D pt = csiRappresentazioneMultiLinea.getPointByProg(prodParent, prog);
                    retta r = csiRappresentazioneMultiLinea.getTangenteByProg(prodParent, prog);
                    // If there is no tangent at that distance, the rotation from the last
                    // placement is kept.
                    if (!Equals(r, null)) setRotZ(r.incl);
                    X = pt.x;
                    Y = pt.y;
                    tt += "\r\n su progressiva " + prog.ToString("0.##") + " di " + prodParent.Nome;
                }
            }
            s.setLink(csiType(), ID);
            s.setTooltip(tt);
            // Translation uses the coordinates just updated above, and the rotation passes rotZ
            // through getAlfaTXT.
            s.translate(this.getX(), this.getY());
            s.rotate(component.getAlfaTXT(this.getRotZ()));
            return s;
        }
        public override void draw(csiDrawMode mode)
        {
            // An attached element is drawn only when a parent is passed in mode.parent, since its
            // position depends on that product. A direct call without a parent draws nothing.
            if ((!Link.Equals("") && !LinkPos.Equals("")) && Equals(mode.parent, null)) return;
            csiObject main = component.getDrawObject(mode.view);

            string l = getLayerName(mode);
            // Switches to the element's own layer, which is created if needed, and restores the
            // previous layer at the end. Each branch must finish before changeLayer(old) runs.
            mode.view.addLayer(l, csiColor.foreground, 0, true);

            string old = mode.view.changeLayer(l);

            // Draw mode 0 is plan, 1 is 3D solid and 2 is profile.
            if (mode.drawmode == 0)
            {
                csiShape2D sp = this.getShape2D(mode, null);
                if (!Equals(sp, null)) sp.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo rif = this.getRif(main);
                csiShape3D sd = this.getShape3D(mode, rif);
                if (!Equals(sd, null))
                    sd.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == 2)
            {
                drawProfilo(mode, main.getChildRif(this));
            }

            mode.view.changeLayer(old);
        }

        /// <summary>
        /// Places the profile block at the element's distance along the product and at the terrain
        /// height. Nothing is drawn without a style, or when the style's profile view is "(non
        /// assegnato)".
        /// </summary>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile st = component.getStile(this.Stile);
            if (Equals(st, null) || st.VistaProfilo.Equals("(non assegnato)")) return;
            double prog = 0;
            point3D pt = null;
            string tt = getTooltip(mode);
            csiProduct p = null;
            // An element without LinkPos keeps prog 0 and no point, so it is drawn at the start of
            // the profile at height ZBloccoProfilo.
            if (!LinkPos.Equals(""))
            {
                if (!Link.Equals(""))
                {
                    p = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                }
                if (Equals(p, null)) return;

                p.coords = p.loadCoords(mode.drawmode);
                int ilink = 0;
                string iLinkPos = LinkPos;

                if (iLinkPos[0] != 'p')
                {
                    if (iLinkPos[0] == 'v') iLinkPos = iLinkPos.Substring(1);
                    ilink = Convert.ToInt16(iLinkPos);

                    // A vertex index below 1 or beyond the loaded coordinates draws nothing.
                    if (ilink < 1 || ilink > p.coords.Length) return;

                    pt = p.coords[ilink - 1];

                    prog = csiRappresentazioneMultiLinea.getProg(p, ilink);
                    tt += "\r\n su vertice " + p.Nome + "." + ilink.ToString();
                }
                else
                {
                    iLinkPos = iLinkPos.Substring(1);
                    prog = Convert.ToDouble(iLinkPos);
                    pt = csiRappresentazioneMultiLinea.getPointByProg(p, prog);
                    tt += "\r\n alla progressiva " + prog.ToString("0.##");
                }
            }

            double Y = 0;

            if (!Equals(pt, null))
            {
                // The height is the z returned by the territory's reference frame at the element's
                // plan point.
                Y = getRif(pt.x, pt.y).z;
            }

            // For example, with rif.x 100, prog 25 and rif.sc 2, X is 150. With terrain z 10,
            // ZBloccoProfilo 1.5, rif.y 0 and rif.sc2 10, Y is 115.
            double X = rif.x + prog * rif.sc;
            Y = rif.y + (Y + st.ZBloccoProfilo) * rif.sc2;

            string bp = st.BloccoProfilo;
            double sc = st.ScalaBloccoProfilo;
            // BloccoProfilo may be a full path. If no file exists there, it is looked up under the
            // component's blocks folder.
            if (!File.Exists(bp))
            {
                bp = component.getBlocksPath() + st.BloccoProfilo;
            }

            mode.view.setTooltip(tt);
            mode.view.setLink(csiType(), ID);
            mode.cadView().addBlock3d(X, Y, 0, bp, sc, sc, 0, "", false);
        }
        /// <summary>
        /// Returns "isolato" unless both Link and LinkPos are set and the linked object is found.
        /// The raw LinkPos, prefix included, is shown after "su vertice".
        /// </summary>
        public string getLabelPosizione()
        {
            string labelPosizione = "isolato";
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiObject t = csiObjectLink.getCsiObject(component, this.Link);
                if (!Equals(t, null))
                {
                    labelPosizione = t.objectName() + " " + t.getVarS("Nome") + " su vertice " + LinkPos;
                }
            }
            return labelPosizione;
        }

        /// <summary>
        /// Returns -1 when the element is unattached or the linked object is missing. A LinkPos
        /// with neither a "v" nor a "p" prefix, such as the bare number written by prevPos or
        /// nextPos, also leaves -1.
        /// </summary>
        public double getProg()
        {
            double prog = -1;
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiObject p = csiObjectLink.getCsiObject(component, Link);
                if (!Equals(p, null))
                {
                    if (LinkPos.StartsWith("v"))
                    {
                        int vrtex = Convert.ToInt16(LinkPos.Substring(1));
                        prog = csiRappresentazioneMultiLinea.getProg((csiProduct)p, vrtex);
                    }
                    else if (LinkPos.StartsWith("p"))
                    {
                        prog = Convert.ToDouble(LinkPos.Substring(1));
                    }
                }
            }
            return prog;
        }
        #endregion


        #region commands
        /// <summary>
        /// For command 1 in mode 0, sets the columns to Nome and Posizione.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Posizione";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            // Flags the inherited "Aggiorna" command, if present, as belonging to an internal
            // element.
            if (ret.TryGetValue("Aggiorna", out ac)) ac.bIsElementoInterno = true;
            // A distance attachment offers only "Modifica progressiva". A vertex attachment offers
            // the previous and next vertex moves. An unattached element gets no extra commands.
            if (!LinkPos.Equals("") && LinkPos.Contains("p"))
            {
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                // Command numbers continue after those already in the dictionary. ExecuteAction
                // finds the title for a number through getCommandKey on a freshly built
                // dictionary, so both calls must build the dictionary the same way.
                ac.cmd = ret.Count + 1;
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.icon = 1288;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Modifica progressiva";
                ac.bRefreshView = false;
                ret.Add(ac.title, ac);
            }
            else if (!LinkPos.Equals("") && !LinkPos.Contains("p"))
            {
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = ret.Count + 1;
                ac.bCADView = true;
                ac.icon = 137;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "sposta al precedente vertice";
                ac.bRefreshView = false;
                ret.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = ret.Count + 1;
                ac.bCADView = true;
                ac.icon = 138;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "sposta al prossimo vertice";
                ac.bRefreshView = false;
                ret.Add(ac.title, ac);
            }
            return ret;
        }
        public override Boolean ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // Commands are matched by their title text, with a substring test for the vertex moves
            // and an exact match for the distance edit.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Contains("precedente vertice"))
            {
                // Only an edsCADView sender supplies its draw mode. Any other sender gets a new
                // default csiDrawMode.
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    prevPos(((IEdsCADView)sender).getCsiDrawMode());
                }
                else
                {
                    prevPos(new csiDrawMode());
                }
                return true;
            }
            else if (cmd.Contains("prossimo vertice"))
            {
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    nextPos(((IEdsCADView)sender).getCsiDrawMode());
                }
                else
                {
                    nextPos(new csiDrawMode());
                }
                return true;
            }
            else if (cmd.Equals("Modifica progressiva"))
            {
                if (!LinkPos.Equals("") && LinkPos.StartsWith("p"))
                {
                    string nuovaProg = LinkPos.Substring(1);
                    ExtConvert.ToDouble(nuovaProg);
                    // Prompts with the current distance as the default, passing "[0,1000]" and 250
                    // to getInputNumber. The text returned is stored as entered after the "p"
                    // prefix, and an empty answer leaves LinkPos unchanged.
                    nuovaProg = csiActionCommand.getInputNumber(component, this, "Nuova progressiva[m]:","[0,1000]", nuovaProg, 250);
                    if (!nuovaProg.Equals(""))
                    {
                        LinkPos = "p" + nuovaProg;
                        // Redraws the linked product in the sender view so the element is placed
                        // again. Any exception, including one from a sender that is not an
                        // IEdsCADView, is swallowed after LinkPos has already changed.
                        try
                        {
                            csiObject main = csiObjectLink.getCsiObject(component, Link);
                            if (!Equals(main, null))
                            {
                                main.redraw((IEdsCADView)sender);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("B) Posizione")]
        public string Posizione
        {
            // Each read recomputes the label from the current link and passes it through setVarS
            // under "Posizione". The getter returns whatever setVarS returns.
            get { return setVarS("Posizione", this.getLabelPosizione()); }
        }
    }
}
