/*
 * Represents a label tied to another product through Link, shown in the view named by LinkView as
 * a leader or as free text near that product. The static add creates a label, stores the product's
 * name and type, and sets its two-point leader from the product's point, line or area geometry.
 * The "Genera" command runs ExecuteAction and then generate to create labels in bulk, and it needs
 * the static _DefaultLink and cadView to be set first. getShape2D works out the text and the shape
 * again on every draw, and draw decides which view and layer get them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using csiText = selbeZa.csiShape2D.text2D;

namespace selbeZa
{
    public class csiEtichetta : csiProduct, ICsiPolyline, ICsiObject
    {
        /// <summary>
        /// Shared default: setDefault copies it into each new label's Link, and the "Genera"
        /// command resolves it to find the object whose type decides which objects get labels.
        /// </summary>
        public static string _DefaultLink = "";
        public static string _DefaultLinkView = "";

        /// <summary>
        /// This constructor skips init; add uses it and then calls createDataRow and setDefault
        /// itself.
        /// </summary>
        public csiEtichetta(csiComponent component) : base(component)
        {
        }

        public csiEtichetta(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs after the base defaults. add calls this before writing its own values, so the
        /// dimFreccia it is given replaces the arrow size of 5 set here.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Link     = _DefaultLink;
            setVar("DimFreccia", 5);
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "Etichetta";
        }

        public override string objectListName()
        {
            return "Etichette";
        }

        public override int csiType()
        {
            return (int)CsiObjects.Etichetta;
        }

        public override int getIcon(int mode)
        {
            return 1062;  //etichetta
        }

        [Browsable(false)]
        public string LinkView
        {
            // Read-only here; add writes it with setVar. Its text before the first dot is the
            // draw-mode number that getDrawMode reads.
            get { return getVarS("LinkView"); }
        }

        [Description("Scala testo 0=default")]
        [Category("A) Generale"), DisplayName("Scala testo")]
        public double ScalaTesto
        {
            get { return getVarD("ScalaTesto"); }
            set { setVar("ScalaTesto", value); redraw(); }
        }

        [Description("Dimensioni freccia 0=nessuna freccia")]
        [Category("A) Generale"), DisplayName("Dimensioni freccia")]
        public double DimFreccia
        {
            get { return getVarD("DimFreccia"); }
            set { setVar("DimFreccia", value); redraw(); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [Description("Posizione")]
        [Category("A) Generale")]
        public string Posizione
        {
            // Each read works the value out again and stores it: the linked product's link name,
            // or "-" when getElemento finds no product. The getter returns whatever setVarS gives
            // back after it stores the value.
            get
            {
                csiProduct prod = getElemento();
                if (prod != null)
                    return setVarS("Posizione", prod.getLinkName());
                return setVarS("Posizione", "-");
            }
        }

        /// <summary>
        /// Labels always pass the check, whatever the mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Adds five properties to the base list of hidden ones; the base entries come first.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>();
            hide.AddRange(base.getHideProperties());
            hide.AddRange(new string[] { "Nome", "Tipologia", "XLog", "YLog", "ZLog" });
            return hide.ToArray();
        }

        /// <summary>
        /// Returning false keeps labels out of the generic "new" flow; in this code they are made
        /// by add.
        /// </summary>
        public override bool canNew()
        {
            return false;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return Descrizione;
        }

        /// <summary>
        /// Example: with a linked product whose objectName is "X", the name is prefix +
        /// "X.Etichetta." + viewmodeName; without one, the product part is dropped.
        /// </summary>
        public override string getLayerName(csiDrawMode mode)
        {
            csiProduct prod = getElemento();
            if (prod != null)
                return component.getPrefixLayer() + prod.objectName() + "." + objectName() + "." + mode.viewmodeName; 
            return component.getPrefixLayer() + objectName() + "." + mode.viewmodeName;
        }

        /// <summary>
        /// getLayerName, Posizione, getShape2D and ExecuteAction's callers depend on the null
        /// result meaning there is no usable linked product.
        /// </summary>
        public csiProduct getElemento()
        {
            csiProduct prod = null;
            // Returns null when Link is empty, when the lookup throws, or when the object is not a
            // csiProduct. All of these exceptions are swallowed.
            if ((Link != null) && (!Link.Equals("")))
            {
                try
                {
                    prod = (csiProduct)csiObjectLink.getCsiObject(component, Link); 
                }
                catch {}
            }
            return prod;
        }

        public override string[] getStili()
        {
            // Lists only the label styles whose "Elemento" column equals TipoElemento, which add
            // fills with the linked product's objectName.
            return component.fillStringList(
                _ListofStili, (int)CsiObjects.csiStileEtichetta, "Nome", "Elemento", TipoElemento, true);
        }

        /// <summary>
        /// A label counts as inside every plane.
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            return true;
        }

        public int getDrawMode()
        {
            // Example: LinkView "3.12" gives p1 = 1, Substring "3", and returns 3. "7" has no dot
            // and returns 7. An empty or non-numeric start makes Convert.ToInt16 throw a
            // FormatException.
            int p1 = LinkView.IndexOf('.');
            if (p1 == -1)
            {
                return Convert.ToInt16(LinkView);
            }
            return Convert.ToInt16(LinkView.Substring(0, p1));
        }

        public static csiEtichetta add(csiComponent component, csiProduct elem, csiStileEtichetta stile,
            string LinkView, double dimFreccia, double dimText)
        {
            // The order matters. createDataRow must run before any setVar. setDefault must run
            // before the overrides so they win. LinkView must be stored before getDrawMode reads
            // it.
            csiEtichetta etch = new csiEtichetta(component);
            etch.createDataRow();
            etch.setDefault();
            etch.setVar("Stile", stile.Nome);
            etch.Descrizione = stile.Descrizione;
            etch.Link = elem.getLink();
            etch.setVar("LinkView", LinkView);
            int drawmode = etch.getDrawMode();
            etch.setVar("TipoElemento", elem.objectName());
            etch.setVar("Posizione", elem.getLinkName());
            // The label's reference point starts at the product's own coordinates in the chosen
            // draw mode.
            etch.setX(drawmode, elem.getX(drawmode));
            etch.setY(drawmode, elem.getY(drawmode));
            etch.setZ(drawmode, elem.getZ(drawmode));
            etch.setVar("DimFreccia", dimFreccia);
            etch.setVar("ScalaTesto", dimText);
            // The anchor for the leader depends on the product's geometry type. If the type
            // matches none of the three strings, p stays a default-constructed point3D.
            point3D p = new point3D();
            string ogt = csiObject.getGraphType(Convert.ToInt16(drawmode));
            if (elem.getGeometryType(ogt).Equals("puntuale"))
            {
                p.x = elem.getX(drawmode);
                p.y = elem.getY(drawmode);
            }
            else if (elem.getGeometryType(ogt).Equals("lineare"))
            {
                point3D[] coords = elem.loadCoords(drawmode);
                double[] geom = csiRappresentazioneMultiLinea.calcGeometry(coords);
                // For lines, indexes 1 and 2 of calcGeometry's result are the point used;
                // getShape2D reads the same indexes.
                p.x = geom[1];
                p.y = geom[2];
            }
            else if (elem.getGeometryType(ogt).Equals("areale"))
            {
                point3D[] coords = elem.loadCoords(drawmode);
                p = csiRappresentazioneArea.getBaricentro(coords);
            }
            // Example: anchor (10,20) with style DistanzaX 2 and DistanzaY 3 gives the leader
            // (10,20)→(12,23).
            point3D[] coordsEtch = new point3D[2] {
                new point3D(p.x, p.y),
                new point3D(p.x + stile.DistanzaX, p.y + stile.DistanzaY)
            };
            etch.saveCoords(drawmode, coordsEtch);
            // The label is registered with the component only after its data and coordinates are
            // complete.
            component.addNewObject(etch);
            return etch;
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            //Un'etichetta non puo' essere spostata
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Stores the points relative to getRif's offset. Example: X[0] = 5 with rif.x = 2 is
            // saved as 3. Y, and Z when given, are indexed in step with X, so they need at least
            // as many items. With Z null every z is 0. Always returns true.
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            if (Z != null)
            {
                for (int i = 1; i <= X.Length; i++)
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                }
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; i++)
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0d);
                }
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Builds on the base commands. "Genera" gets number Count + 1, so it is 1 when the
            // base gives none. It is keyed by its title.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand row1 = new csiActionCommand(component, this);
            row1.cmd = cmds.Count + 1;
            row1.bSend2obj = true;
            row1.icon = 1056;
            row1.title = "Genera";
            row1.bDataListView = true;
            row1.bDataTreeView = false;
            row1.bListAction = true;
            row1.bNoObjAction = true;
            cmds.Add(row1.title, row1);
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command key. Any key other than "Genera" goes
            // to the base.
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Genera"))
            {
                // When _DefaultLink resolves to nothing, nothing happens, yet the method still
                // returns true.
                csiObject tl = csiObjectLink.getCsiObject(component, _DefaultLink);
                if (tl != null)
                {
                    string[] stili = null;
                    stili = component.fillStringList(stili, (int)CsiObjects.csiStileEtichetta,
                        "Nome", "Elemento", tl.objectName(), false);
                    if (stili.Length > 0)
                    {
                        // The first style is offered as the default. An empty answer cancels
                        // without creating anything.
                        string val = csiActionCommand.getInputList(component, this, "Seleziona Stile", stili, stili[0], 300);
                        if (!val.Equals(""))
                            generate(tl.csiType(), component.getStileEtichetta(val));
                    }
                    else
                        csiActionCommand.ShowMessage(component, this, "Non esistono stili etichetta per i " + tl.objectListName());
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the list view shows the Descrizione and Posizione columns.
            if ((ac.cmd == 1) && (ac.mode == 0))
            {
                ac.columns = "Descrizione;Posizione";
            }
            return ac;
        }

        /// <summary>
        /// generate does nothing while this is null. When set, it supplies the draw mode whose link
        /// view each generated label is tied to.
        /// </summary>
        public static IEdsCADView cadView = null;

        private void generate(int ot_type, csiStileEtichetta stile)
        {
            if (cadView != null)
            {
                csiDrawMode mode = cadView.getCsiDrawMode();
                csiObject row;
                csiObject[] tl = null;
                // Filtro "" or "0" means every object of the type; any other value is passed to
                // getObjects as a filter. Any exception from that call shows a message and stops
                // before a label is created.
                if (stile.Filtro.Equals("") || stile.Filtro.Equals("0"))
                {
                    tl = component.getObjects(ot_type);
                }
                else
                {
                    try
                    {
                        tl = component.getObjects(ot_type, stile.Filtro);
                    }
                    catch
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile generare le etichette. Filtro non valido");
                        return;
                    }
                }
                if (tl != null)
                {
                    for (int i = 0; i <= tl.Length - 1; i++)
                    {
                        row = tl[i];
                        // A label is created only if none already has this object's Link and the
                        // current LinkView, so running "Genera" again adds only the missing
                        // labels.
                        if (component.getObjectF((int)CsiObjects.Etichetta, "Link='" + row.getLink() + "' AND LinkView='" + mode.getLinkView() + "'") == null)
                        {
                            // Generated labels get an arrow size of 0.1 and the style's text
                            // scale. When the style gives no description, the object's tooltip is
                            // used.
                            csiEtichetta etch = csiEtichetta.add(component, (csiProduct)row, stile, mode.getLinkView(), 0.1, stile.ScalaTesto);
                            if (etch.Descrizione == "")
                                etch.Descrizione = row.getTooltip(mode);
                            etch.redraw();
                        }
                    }
                }
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Descrizione is cleared first so every call rebuilds it: parsed from the style's
            // template against the product, then the product tooltip if that gives "".
            this.Descrizione = "";
            csiShape2D shapes = new csiShape2D();
            csiStileEtichetta stile = component.getStileEtichetta(Stile);
            csiColor color = csiColor.foreground;
            coords = loadCoords(mode.drawmode);
            // Returns null when the label has no coordinates in this mode or no linked product can
            // be found, so draw skips it.
            if (coords == null)
                return null;
            if (stile != null)
                color = stile.Colore;
            string layer = getLayerName(mode);
            csiProduct prod = getElemento();
            if (prod == null)
                return null;
            csiParser pp = new csiParser(prod);
            if (stile != null)
                this.Descrizione = pp.parse_text(stile.Descrizione);
            if (this.Descrizione == "")
                this.Descrizione = prod.getTooltip(mode);
            shapes.setTooltip(getTooltip(mode));
            shapes.setLink(csiType(), this.ID);
            // With no style, the result carries only the tooltip and the link to this label.
            if (stile == null)
                return shapes;
            if (stile.Tipo.Equals("Puntuale"))
            {
                // Puntuale styles draw a leader through the label's stored coordinates, with the
                // arrow size and text scale.
                csiColoredObject col = shapes.addLeader(point2D.getList2D(coords, 1, 1), Descrizione, DimFreccia, ScalaTesto); 
                col.color = color;
            }
            else if (stile.Tipo.Equals("Lineare"))
            {
                prod.coords = prod.loadCoords(mode.drawmode);
                double[] geom = csiRappresentazioneMultiLinea.calcGeometry(prod.coords);
                if (geom != null)
                {
                    // An angle beyond ±90 is shifted by 180 so it ends up within ±90. Example: 120
                    // becomes -60, and -135 becomes 45.
                    if (Math.Abs(geom[3]) > 90)
                    {
                        if (geom[3] > 0)
                            geom[3] -= 180;
                        else
                            geom[3] += 180;
                    }
                    double x = this.getX(mode.drawmode);
                    double y = this.getY(mode.drawmode);
                    // Position (0,0) counts as not yet placed. The text is then put DistanzaX
                    // along the angle from the line point, and the result is stored back with setX
                    // and setY so later draws reuse it.
                    if ((x == 0) && (y == 0))
                    {
                        x = geom[1] + stile.DistanzaX * Math.Cos(geom[3]);
                        y = geom[2] + stile.DistanzaX * Math.Sin(geom[3]);
                    }
                    double sz = this.ScalaTesto;
                    csiText txt = shapes.addText(x, y, Descrizione, sz, geom[3], "");
                    this.setX(mode.drawmode, x);
                    this.setY(mode.drawmode, y);
                }
            }
            else if (stile.Tipo.Equals("Areale"))
            {
                point3D[] ps = prod.loadCoords(mode.drawmode);
                if (ps != null)
                {
                    double[] geom = csiRappresentazioneArea.calcGeometry(ps);
                    if (geom != null)
                    {
                        // Areale text is centred on the point at indexes 1 and 2 of the area
                        // geometry, with angle 0.
                        csiText txt = shapes.addText(geom[1], geom[2], Descrizione, ScalaTesto, 0d, "");
                        txt.hj = HTextJustifyStyle.center;
                    }
                }
            }
            return shapes;
        }

        public override void draw(csiDrawMode mode)
        {
            // A prefix match: a label with LinkView "3" is drawn in a view whose link view is
            // "3.12", but not the other way round.
            if (!mode.getLinkView().StartsWith(LinkView))
                return;
            csiObject model = component.getDrawObject(mode.view);
            string layer = getLayerName(mode);
            // The label's layer is created, made current for the drawing, and the previous layer
            // is restored afterwards.
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(layer);
            // Shapes are built and drawn only in LocalView and AbstractView; in other modes only
            // the layer switch takes place.
            if ((mode.drawmode == (int)DrawModeType.LocalView) || (mode.drawmode == (int)DrawModeType.AbstractView))
            {
                csiRifInfo rif = getRif(model);
                csiShape2D shapes = getShape2D(mode, rif);
                if(shapes != null)
                    shapes.draw(mode.cadView());
            }
            mode.view.changeLayer(old_layer); 
        }

        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            throw new NotImplementedException();
        }

        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }

        public void removeVertex(int index)
        {
            throw new NotImplementedException();
        }

        public point3D getVertex(int index)
        {
            throw new NotImplementedException();
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotImplementedException();
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }

        public void invertVertex()
        {
            throw new NotImplementedException();
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotImplementedException();
        }

        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotImplementedException();
        }

        public double getLunghezza(bool b3D)
        {
            throw new NotImplementedException();
        }
    }
}
