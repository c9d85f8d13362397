/*
 * Models a point-like building element that either stands alone at its own X, Y, Z or is attached
 * to a linked product through the Link and LinkPos values. LinkPos holds the attachment: empty
 * when detached, a vertex number (with or without a leading 'v'), or 'p' followed by a progressive
 * distance along the product. setLocation fills in LinkPos when the element is placed, and
 * prevPos, nextPos and the "Modifica progressiva" action change it later. getShape2D and
 * drawProfilo read LinkPos back to recompute the plan position and rotation, or the profile
 * position, from the product's coordinates. The reference frame comes from the territorio object
 * that init loads, so init must run before getRif is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class zenlelixElementoInterno : zenlelixBuildingElement
    {
        /// <summary>
        /// Loaded by init from the component; getRif and getRif(x, y) call it without a null check.
        /// </summary>
        protected zenlelixTerritorio territorio = null;

        public zenlelixElementoInterno(zenlelixComponent component) : base(component) { }

        public zenlelixElementoInterno(zenlelixComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Calls init straight after the base constructor, so territorio is ready as soon as the
        /// object exists.
        /// </summary>
        public zenlelixElementoInterno(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Takes the next free name that the component gives for this element type.
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();
            // Reads the object at (113, 1) from the component. 113 is also what zenlelixParent
            // returns.
            territorio = (zenlelixTerritorio)component.getObject(113, 1);
        }

        public override string objectName()
        {
            return "ElementoInterno";
        }

        public override string objectListName()
        {
            return "ElementiInterni";
        }

        public override int zenlelixType()
        {
            return 158;
        }

        public override int zenlelixParent()
        {
            return 113;
        }


        public override int getIcon(int mode)
        {
            return 299;
        }

        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            return objectName() + " " + Nome;
        }

        public override zenlelixRifInfo getRif()
        {
            // Uses the territorio's reference for children. Both getRif overloads fail if init has
            // not run.
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override string[] getHideProperties()
        {
            // Copies the base list, then also hides XLog, YLog and ZLog.
            List<string> hprop = new List<string>(base.getHideProperties());
            hprop.AddRange(new string[] { "XLog", "YLog", "ZLog" });
            return hprop.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            // Any of these four view types gets a point geometry; every other view type gets an
            // empty string.
            if (viewtype.Equals("pianta") || viewtype.Equals("schema") || viewtype.Equals("3D") ||
                viewtype.Equals("profilo"))
                return "puntuale";
            return "";
        }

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

        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            // Builds a command of kind 8 for a new object of this type. The new object gets a data
            // row and its defaults before the creation hook runs.
            zenlelixActionCommand ac = new zenlelixActionCommand();
            ac.cmd = 8;
            ac.target = req.view;
            ac.zenlelixObj = component.getObject(zenlelixType(), 0);
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();
            ac.ot_type = zenlelixType();
            // When the request has a parent, the new object's Link is set to the parent's link, so
            // the placement step can attach it to that product.
            if (req.objParent != null)
                ac.zenlelixObj.setVar("Link", req.objParent.getLink());
            ac.component = component;
            ac.zenlelixObj.onBeforeGraphCreate(req);
            // A non-null result from switchCommand counts as failure, so the method returns false.
            if (component.switchCommand(req.view, ac) != null)
                return false;
            return true;
        }

        // posizione

        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            zenlelixRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixNewObjectRequest req, int index)
        {
            zenlelixProduct prod = null;
            zenlelixObject o = component.getDrawObject(mode.view);
            zenlelixRifInfo rif = null;
            // In profile drawing (drawmode 2) the coordinates passed in are not plan coordinates,
            // so X and Y stay as they are.
            if (mode.drawmode != 2) // si assegna l'oggetto solo se non è in disegno profilo
            {
                rif = getRif(o);
                this.X = X;
                this.Y = Y;
            }
            // Attachment is only worked out once, when Link names an object and LinkPos is still
            // empty. If Link is empty or "0", or LinkPos is already set, the method returns false.
            // If the linked object does not resolve, it returns true with LinkPos still empty.
            if (Link.Equals("") == false && Link.Equals("0") == false && LinkPos.Equals(""))
            {
                zenlelixObject o_linked = zenlelixObjectLink.getZenlelixObject(component, Link);
                prod = (zenlelixProduct)o_linked;
                if (prod != null)
                {
                    // When the drawing object has type 5026, it is treated as a profile. The
                    // clicked X is turned back into a progressive with invPrfX and offered to the
                    // user as the default value.
                    if (o.zenlelixType() == 5026)
                    {
                        zenlelixProfilo profilo = o as zenlelixProfilo;
                        string scelta = zenlelixActionCommand.getInputNumber(component, this, "progressiva", "", profilo.invPrfX(X).ToString("0.##"), 0);
                        if (scelta.Equals("") == false)
                        {
                            // An answer of 12.3456 gives LinkPos "p12.35". The plan point is then
                            // taken at that progressive. An empty answer cancels the placement.
                            double prog = Convert.ToDouble(scelta);
                            LinkPos = "p" + prog.ToString("0.##");
                            point3D p2 = zenlelixRappresentazioneMultiLinea.getPointByProg(prod, prog, false);
                            this.X = p2.x;
                            this.Y = p2.y;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        // Looks for a product vertex at the clicked point. A result of 3 becomes
                        // LinkPos "v3". A result of 0 means no vertex was hit, so the user is
                        // asked for a progressive instead.
                        LinkPos = zenlelixRappresentazioneMultiLinea.getIndexVertex(prod, this.X, this.Y, 1).ToString();
                        if (LinkPos.Equals("0"))
                        {
                            // The default offered is the progressive of the clicked point's
                            // projection onto the product.
                            double progress = zenlelixRappresentazioneMultiLinea.getProgByPoint(prod, mode, this.X, this.Y, true);
                            string scelta = zenlelixActionCommand.getInputNumber(component, this, "progressiva", "", progress.ToString("0.##"), 0);
                            if (scelta.Equals("") == false)
                            {
                                progress = Convert.ToDouble(scelta);
                                LinkPos = "p" + progress.ToString("0.##");
                                point3D p = zenlelixRappresentazioneMultiLinea.getPointByProg(prod, progress, false);
                                this.X = p.x;
                                this.Y = p.y;
                            }
                            else
                                return false;
                        }
                        else
                            LinkPos = "v" + LinkPos;
                    }
                }
            }
            else
                return false;
            return true;
        }

        public void prevPos(zenlelixDrawMode mode)
        {
            if (Link.Equals("") == false && LinkPos.Equals("") == false)
            {
                zenlelixProduct prod = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (prod != null)
                {
                    point3D[] coords = prod.loadCoords(mode.drawmode);
                    string ipos = LinkPos;
                    // Removes an optional 'v' prefix before parsing. The new value is written back
                    // without the prefix, so "v3" becomes "2".
                    if (ipos[0] == 'v')
                        ipos = ipos.Substring(1);
                    int pos = Convert.ToInt16(ipos);
                    // The first vertex is 1, so the element never moves below vertex 1. The
                    // product is redrawn so the element shows at its new vertex.
                    if (pos > 1)
                    {
                        LinkPos = (pos - 1).ToString();
                        if (mode != null)
                        {
                            prod.redraw(mode);
                        }
                    }
                }
            }
        }

        public void nextPos(zenlelixDrawMode mode)
        {
            if (Link.Equals("") == false && LinkPos.Equals("") == false)
            {
                zenlelixProduct prod = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (prod != null)
                {
                    point3D[] coords = prod.loadCoords(mode.drawmode);
                    string ipos = LinkPos;
                    if (ipos[0] == 'v')
                        ipos = ipos.Substring(1);
                    int pos = Convert.ToInt16(ipos);
                    // The upper bound is the number of product coordinates, so the last vertex is
                    // the limit.
                    if (pos < coords.Length)
                    {
                        LinkPos = (pos + 1).ToString();
                        if (mode != null)
                        {
                            prod.redraw(mode);
                        }
                    }
                }
            }
        }
        // disegno

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape2D shape = new zenlelixShape2D(this);
            string tt = getTooltip(mode);
            shape.setLink(zenlelixType(), ID);
            // By default the plan block is pozzetto.dwg at scale 1. A style whose plan view is
            // "Blocco" supplies its own block and scale.
            double scaleBlock = 1;
            string block = "pozzetto.dwg";
            zenlelixStile stileElHO = (zenlelixStile)component.getStile(this.Stile);
            if (stileElHO != null)
            {
                if (stileElHO.VistaPianta.Equals("Blocco"))
                {
                    block = stileElHO.BloccoPianta;
                    scaleBlock = stileElHO.ScalaBloccoPianta;
                }
            }

            shape.setBlock(component.getBlocksPath() + block, scaleBlock, scaleBlock, 0, "");

            // Skips the linked branch when Link or LinkPos is empty or "0". Such elements keep
            // their own stored X, Y and rotation.
            if (Link.Equals("") == false && Link.Equals("0") == false && LinkPos.Equals("") == false && LinkPos.Equals("0") == false)
            {
                // Assumes the drawing parent is the linked product. draw only gets this far for
                // linked elements when mode.parent is set.
                zenlelixProduct prod = (zenlelixProduct)mode.parent;
                point3D[] coords = prod.loadCoords(mode.drawmode);
                if (LinkPos[0] != 'p')
                {
                    string ipos = LinkPos;
                    if (ipos[0] == 'v')
                        ipos = ipos.Substring(1);
                    int pos = Convert.ToInt16(ipos);
                    // Vertex numbers start at 1, so vertex 2 reads coords[1]. A number above the
                    // product's vertex count returns null, and draw then skips the element.
                    if (pos <= zenlelixRappresentazioneMultiLinea.getNumVertex(prod))
                    {
                        setRotZ(zenlelixRappresentazioneMultiLinea.getRotZVertex(prod, pos, 0));

                        // Overwrites the stored X and Y, along with the rotation set just above,
                        // so the element follows the product's current geometry.
                        X = coords[pos - 1].x;
                        Y = coords[pos - 1].y;
                        tt += "\r\n su vertice " + prod.Nome + "." + LinkPos;
                    }
                    else
                        return null;
                }
                else
                {
                    // Progressive placement: the point comes from the distance along the product.
                    // The rotation comes from the tangent's inclination when a tangent is found;
                    // otherwise the previous rotation is kept.
                    double position = Convert.ToDouble(LinkPos.Substring(1));
                    point3D p = zenlelixRappresentazioneMultiLinea.getPointByProg(prod, position, false);
                    retta t = zenlelixRappresentazioneMultiLinea.getTangenteByProg(prod, position, false);
                    if (t != null)
                        setRotZ(t.incl);
                    X = p.x;
                    Y = p.y;
                    tt += "\r\n su progressiva " + position.ToString("0.##") + " di " + prod.Nome;
                }
            }
            shape.setLink(zenlelixType(), ID);
            shape.setTooltip(tt);

            // Translates first and then rotates by the rotation angle as converted by the
            // component.
            shape.translate(getX(), getY());
            shape.rotate(component.getAlfaTXT(getRotZ()));
            return shape;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            // A linked element is drawn only as part of its product's drawing (mode.parent set),
            // not again on its own.
            if (Link.Equals("") == false && LinkPos.Equals("") == false && mode.parent == null)
                return;

            zenlelixObject pv = component.getDrawObject(mode.view);
            string addLayer = getLayerName(mode);
            // Makes sure the element's layer exists and is active, then puts the previous layer
            // back at the end.
            mode.view.addLayer(addLayer, zenlelixColor.foreground, 0, true);
            string last = mode.view.changeLayer(addLayer);

            // drawmode 0 draws the 2D plan shape, 1 draws a 3D solid, and 2 draws the profile.
            if (mode.drawmode == 0)
            {
                zenlelixShape2D shape = getShape2D(mode, null);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                zenlelixRifInfo rif = getRif(pv);
                zenlelixShape3D shape3d = getShape3D(mode, rif);
                if (shape3d != null)
                    shape3d.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == 2)
                drawProfilo(mode, pv.getChildRif(this));

            mode.view.changeLayer(last);
        }

        public virtual void drawProfilo(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixStile stile = (zenlelixStile)component.getStile(Stile);
            // Nothing is drawn in profile when there is no style or its profile view is "(non
            // assegnato)".
            if (stile == null || stile.VistaProfilo.Equals("(non assegnato)"))
                return;
            double prog = 0;
            point3D pt = null;
            string tt = getTooltip(mode);
            zenlelixProduct prod = null;
            if (!LinkPos.Equals(""))
            {
                if (!Link.Equals(""))
                    prod = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (prod == null)
                    return;

                // Caches the product coordinates for this draw mode in prod.coords, which the
                // bounds check and the vertex lookup below use.
                prod.coords = prod.loadCoords(mode.drawmode);
                int pos = 0;

                string ipos = LinkPos;
                if (ipos[0] != 'p')
                {
                    if (ipos[0] == 'v')
                        ipos = ipos.Substring(1);
                    pos = Convert.ToInt16(ipos);
                    // Vertex numbers outside 1 to coords.Length draw nothing.
                    if (pos < 1 || pos > prod.coords.Length)
                        return;
                    pt = prod.coords[pos - 1];
                    prog = zenlelixRappresentazioneMultiLinea.getProg(prod, pos, false);
                    tt += "\r\n su vertice " + prod.Nome + "." + pos.ToString();
                }
                else
                {
                    ipos = ipos.Substring(1);
                    prog = Convert.ToDouble(ipos);
                    pt = zenlelixRappresentazioneMultiLinea.getPointByProg(prod, prog, false);
                    tt += "\r\n alla progressiva " + prog.ToString("0.##");
                }
            }
            // An element with empty LinkPos has no point, so it is drawn at progressive 0 with
            // ground level 0.
            double cutY = 0;
            if (pt != null)
                cutY = getRif(pt.x, pt.y).z;

            // Horizontal position: profile origin plus the scaled progressive. For example, rif.x
            // 100, prog 25 and rif.sc 2 give X 150. Vertical position: the ground level plus the
            // style's block offset, scaled by rif.sc2.
            double X = rif.x + prog * rif.sc;
            double Y = rif.y + (cutY + stile.ZBloccoProfilo) * rif.sc2;
            string block = stile.BloccoProfilo;
            double k = stile.ScalaBloccoProfilo;
            // A block path that exists as a file is used as given; otherwise it is looked up under
            // the component's blocks folder.
            if (File.Exists(block) == false)
                block = component.getBlocksPath() + stile.BloccoProfilo;
            mode.view.setTooltip(tt);
            mode.view.setLink(zenlelixType(), ID);
            mode.cadView().addBlock3d(X, Y, 0, block, k, k, 0, "", false);
        }

        public string getLabelPosizione()
        {
            // "isolato" is kept when the element has no attachment or the linked object does not
            // resolve. Otherwise the raw LinkPos, prefix included, is shown after "su vertice".
            string posizione = "isolato";
            if (Link.Equals("") == false && LinkPos.Equals("") == false)
            {
                zenlelixObject o = zenlelixObjectLink.getZenlelixObject(component, Link);
                if (o != null)
                    posizione = o.objectName() + " " + o.getVarS("Nome") + " su vertice " + LinkPos;
            }
            return posizione;
        }

        public double getProg()
        {
            // Returns -1 when the element is not attached, the link does not resolve, or LinkPos
            // has neither a 'v' nor a 'p' prefix. A plain number written by prevPos or nextPos
            // falls into this last case.
            double prog = -1;
            if (Link.Equals("") == false && LinkPos.Equals("") == false)
            {
                zenlelixObject o = zenlelixObjectLink.getZenlelixObject(component, Link);
                if (o != null)
                {
                    if (LinkPos.StartsWith("v"))
                    {
                        // 'v' positions are turned into a distance along the product. 'p'
                        // positions already hold that distance.
                        int v = Convert.ToInt16(LinkPos.Substring(1));
                        prog = zenlelixRappresentazioneMultiLinea.getProg((zenlelixProduct)o, v, false);
                    }
                    else if (LinkPos.StartsWith("p"))
                        prog = Convert.ToDouble(LinkPos.Substring(1));
                }
            }
            return prog;
        }

        // metodi per la gestione della grafica

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, the listed columns are limited to Nome and Posizione.
                if (ac.mode == 0)
                    ac.columns = "Nome;Posizione";
            }
            return ac;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (commands == null)
                commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand c;
            // Marks an existing "Aggiorna" command as belonging to an internal element.
            if (commands.TryGetValue("Aggiorna", out c))
                c.bIsElementoInterno = true;

            // The extra commands depend on the current LinkPos. A 'p' placement gets an
            // edit-progressive command; any other non-empty placement gets previous and next
            // vertex commands. A detached element gets neither.
            if (!LinkPos.Equals("") && LinkPos.Contains("p"))
            { // posizione progressiva
                c = new zenlelixActionCommand(component, this);
                c.bSend2obj = true;
                // Each added command takes the next number after those already in the dictionary.
                // ExecuteAction rebuilds this list to match an action number back to its title.
                c.cmd = commands.Count + 1;
                c.bCADView = true;
                c.bDataEditView = true;
                c.icon = 1288;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "Modifica progressiva";
                c.bRefreshView = false;
                commands.Add(c.title, c);
            }
            else if (!LinkPos.Equals("") && LinkPos.Contains("p") == false)
            { // posizione vertice
                c = new zenlelixActionCommand(component, this);
                c.bSend2obj = true;
                c.cmd = commands.Count + 1;
                c.bCADView = true;
                c.icon = 137;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "sposta al precedente vertice";
                c.bRefreshView = false;
                commands.Add(c.title, c);

                c = new zenlelixActionCommand(component, this);
                c.bSend2obj = true;
                c.cmd = commands.Count + 1;
                c.bCADView = true;
                c.icon = 138;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "sposta al prossimo vertice";
                c.bRefreshView = false;
                commands.Add(c.title, c);
            }
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title through a fresh getCommands call, so the
            // match depends on LinkPos at the time of the call.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Contains("precedente vertice"))
            {
                // A sender whose type is named edsCADView supplies its own draw mode. Any other
                // sender gets a new default mode.
                if (sender.GetType().Name.Equals("edsCADView"))
                    prevPos(((IEdsCADView)sender).getZenlelixDrawMode());
                else
                    prevPos(new zenlelixDrawMode());
                return true;
            }
            else if (cmd.Contains("prossimo vertice"))
            {
                if (sender.GetType().Name.Equals("edsCADView"))
                    nextPos(((IEdsCADView)sender).getZenlelixDrawMode());
                else
                    nextPos(new zenlelixDrawMode());
                return true;
            }
            else if (cmd.Equals("Modifica progressiva"))
            {
                if (!LinkPos.Equals("") && LinkPos.StartsWith("p"))
                {
                    string posizione = LinkPos.Substring(1);
                    double posDouble = ExtConvert.ToDouble(posizione);
                    // The current progressive is offered as the default value. An empty answer
                    // leaves LinkPos unchanged.
                    posizione = zenlelixActionCommand.getInputNumber(component, this, "Nuova progressiva[m]:", "[0,1000]", posizione, 250);
                    if (posizione.Equals("") == false)
                    {
                        LinkPos = "p" + posizione; // la progressiva è memorizzata IN METRI
                        // The linked product is redrawn so the element shows at the new
                        // progressive. Any exception during the redraw is caught and ignored, and
                        // the new LinkPos stays set.
                        try
                        {
                            zenlelixObject objlink = zenlelixObjectLink.getZenlelixObject(component, Link);
                            if (objlink != null)
                                objlink.redraw((IEdsCADView)sender);
                        }
                        catch { }
                    }
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // properties

        [DescriptionAttribute("Posizione"), CategoryAttribute("B) Posizione")]
        public string Posizione { get { return setVarS("Posizione", getLabelPosizione()); } }

    }
}
