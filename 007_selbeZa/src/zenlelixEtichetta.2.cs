/*
 * Represents an object tied to another product by Link and to one view by LinkView; it displays
 * that product's description as a leader or as text. Instances are built by the static add method,
 * which the "Genera" command calls through generate once for each object that has none yet for the
 * current view. The static _DefaultLink picks the object whose type drives generation, and the
 * static cadView must be set before generate does anything. At draw time, draw checks the view and
 * switches layer, then getShape2D builds the shape from the style and the linked element's
 * geometry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using selbeZa;
namespace selbeZa
{
    public class zenlelixEtichetta : zenlelixProduct, IZenlelixPolyline, IZenlelixObject
    {
		/// <summary>
		/// Copied into Link by setDefault, and resolved by the Genera action to choose the object
		/// type whose style list is offered and whose objects are processed.
		/// </summary>
		public static string _DefaultLink = "";
		public static string _DefaultLinkView = "";
        /// <summary>
        /// While null, generate returns at once; its draw mode's link view becomes the LinkView of
        /// each new instance.
        /// </summary>
        public static IEdsCADView cadView = null;

		/// <summary>
		/// Does not call init; add uses this overload and then calls createDataRow and setDefault
		/// itself.
		/// </summary>
		public zenlelixEtichetta(zenlelixComponent component) : base(component) { }
        public zenlelixEtichetta(zenlelixComponent component, int index) : base(component,index) { init(); }
        public override void setDefault()
        {
            base.setDefault();
            Link = _DefaultLink;
            // Default arrow size; add overwrites it with its dimFreccia argument.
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
        public override int zenlelixType()
        {
            return (int)zenlelixCodici.OT.ETICHETTA;
        }
        public override int getIcon(int mode)
        {
            return (int)zenlelixCodici.ICON.ETICHETTE;
        }
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            // Copies the base list and appends five more names, so base entries stay hidden as
            // well.
            List<string> items = new List<string>(base.getHideProperties());
            items.AddRange(new string[] { "Nome", "Tipologia", "XLog", "YLog", "ZLog" });
            return items.ToArray();
        }
        public override bool canNew()
        {
            // Returning false keeps this type out of direct creation; in this class instances come
            // from add.
            return false;
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            return Descrizione;
        }
        public override string getLayerName(zenlelixDrawMode mode)
        {
            // With a linked element whose objectName is X, the result is the prefix plus
            // "X.Etichetta." plus the view mode name; without an element the middle part is
            // dropped.
            zenlelixProduct elem = getElemento();
            if (elem != null)
                return component.getPrefixLayer() + elem.objectName() + "." + objectName() + "." + mode.viewmodeName;
            else
                return component.getPrefixLayer() + objectName() + "." + mode.viewmodeName;
        }

        public zenlelixProduct getElemento()
        {
            zenlelixProduct elem = null;
            // A null or empty Link gives null without a lookup; any exception from the lookup or
            // the cast is swallowed, so callers also see null on failure.
            if (Link != null && !Link.Equals(""))
            {
                try
                {
                    elem = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                }
                catch { }
            }
            return elem;
        }

        [Browsable(false)]
        public string LinkView
        {
            get
            {
                // Read-only here; the value is written only through setVar in add.
                return getVarS("LinkView");
            }
        }
        [DisplayName("Scala testo"), Description("Scala testo 0=default"), Category("A) Generale")]
        public double ScalaTesto
        {
            get
            {
                return getVarD("ScalaTesto");
            }
            set
            {
                // The setter stores the value and then redraws; the Descrizione setter below does
                // not redraw.
                setVar("ScalaTesto", value);
                redraw();
            }
        }
        [DisplayName("Dimensioni freccia"), Description("Dimensioni freccia 0=nessuna freccia"), Category("A) Generale")]
        public double DimFreccia
        {
            get
            {
                return getVarD("DimFreccia");
            }
            set
            {
                setVar("DimFreccia", value);
                redraw();
            }
         }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        [Description("Posizione"), Category("A) Generale")]
        public string Posizione
        {
            get
            {
                // Reading this property also writes the stored "Posizione" variable, with the
                // element's link name or "-" when no element resolves.
                zenlelixProduct elem = getElemento();
                if (elem != null)
                    return setVarS("Posizione", elem.getLinkName());
                else
                    return setVarS("Posizione", "-");
            }
        }

        public override string[] getStili()
        {
            // Lists only styles whose "Elemento" column matches this object's TipoElemento.
            return component.fillStringList(zenlelixProduct._ListofStili, (int)zenlelixCodici.OT.STILEETICHETTA, "Nome", "Elemento", TipoElemento, true);
        }
        public override bool isInPiano(zenlelixObject piano)
        {
            // Returns true for every piano, so the object is never filtered out by floor.
            return true;
        }

		/// <summary>
		/// Parses the integer before the first dot of LinkView: "3.1" and "3" both give 3.
		/// Non-numeric or empty text makes Convert.ToInt16 throw a FormatException, and values
		/// outside the Int16 range throw an OverflowException.
		/// </summary>
		public int getDrawMode()
		{
			int i = LinkView.IndexOf('.');
            if (i == -1)
                return System.Convert.ToInt16(LinkView);
            else
                return System.Convert.ToInt16(LinkView.Substring(0, i));
		}

        public static zenlelixEtichetta add(zenlelixComponent component, zenlelixProduct elem, zenlelixStileEtichetta stile, string LinkView, double dimFreccia, double dimText)
        {
            // The order matters: the data row must exist before variables are set, and LinkView
            // must be stored before getDrawMode reads it.
            zenlelixEtichetta e = new zenlelixEtichetta(component);
            e.createDataRow();
            e.setDefault();
            e.setVar("Stile", stile.Nome);
            e.Descrizione = stile.Descrizione;
            e.Link = elem.getLink();
            e.setVar("LinkView", LinkView);
            int drawmode = e.getDrawMode();
            e.setVar("TipoElemento", elem.objectName());
            e.setVar("Posizione", elem.getLinkName());
            // Starts at the element's own position in the chosen draw mode.
            e.setX(drawmode, elem.getX(drawmode));
            e.setY(drawmode, elem.getY(drawmode));
            e.setZ(drawmode, elem.getZ(drawmode));
            e.setVar("DimFreccia", dimFreccia);
            e.setVar("ScalaTesto", dimText);

            // The anchor depends on the element's geometry type; if none of the three strings
            // matches, p_ref keeps its default value.
            point3D p_ref=new point3D();
            string graphType = zenlelixObject.getGraphType(Convert.ToInt16(drawmode));
            if (elem.getGeometryType(graphType).Equals("puntuale")) {
                p_ref.x = elem.getX(drawmode);
                p_ref.y = elem.getY(drawmode);
            }
            else if (elem.getGeometryType(graphType).Equals("lineare")) {
                // Elements 1 and 2 of the calcGeometry result are used as the anchor point.
                double[] g = zenlelixRappresentazioneMultiLinea.calcGeometry(elem.loadCoords(drawmode));
                p_ref.x = g[1];
                p_ref.y = g[2];
            }
            else if (elem.getGeometryType(graphType).Equals("areale"))
                p_ref = zenlelixRappresentazioneArea.getBaricentro(elem.loadCoords(drawmode));

            // Two points, anchor then offset: an anchor of (10,20) with DistanzaX 2 and DistanzaY
            // 3 gives (10,20) and (12,23); getShape2D draws a Puntuale style as a leader through
            // these coords.
            point3D[] pts = new point3D[2] { new point3D(p_ref.x, p_ref.y), new point3D(p_ref.x + stile.DistanzaX, p_ref.y + stile.DistanzaY) };
            e.saveCoords(drawmode, pts);
            // Registered only after its coordinates are saved.
            component.addNewObject(e);
            return e;
        }
        /// <summary>
        /// Empty body, so move requests leave the coordinates unchanged.
        /// </summary>
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
        }
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index)
        {
            // Stores the points relative to the reference: X 5 with rif.x 2 is saved as 3; when Z
            // is null every z becomes 0.
            zenlelixRifInfo rif = getRif();
            coords = new point3D[X.Length];
            if (Z != null)
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // The base may return null, in which case an empty dictionary is used so the command
            // can still be added.
            Dictionary<string, zenlelixActionCommand> items = base.getCommands(); if (object.Equals(items, null)) items = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            // Numbered after the existing commands; it gets 1, the value checkActionCommand tests,
            // when the base supplies none.
            ac.cmd = items.Count + 1;
            ac.bSend2obj = true;
            ac.icon = (int)zenlelixCodici.ICON.MODIFY;
            ac.title = "Genera";
            ac.bDataListView = true;
            ac.bDataTreeView = false;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            items.Add(ac.title, ac);
            return items;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action index is mapped back to a command title, matched here by prefix.
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Genera"))
            {
                // Resolves the static _DefaultLink, not this instance's Link.
                zenlelixObject obj = zenlelixObjectLink.getZenlelixObject(component, _DefaultLink);
                if (obj != null)
                {
                    string[] stili = null;
                    stili = component.fillStringList(stili, (int)zenlelixCodici.OT.STILEETICHETTA, "Nome", "Elemento", obj.objectName(), false);
                    if (stili.Length > 0)
                    {
                        // The first style is preselected; an empty result skips generation.
                        string s = zenlelixActionCommand.getInputList(component, this, "Seleziona Stile", stili, stili[0], 300);
                        if (!s.Equals(""))
                            generate(obj.zenlelixType(), component.getStileEtichetta(s));
                    }
                    else
                        zenlelixActionCommand.ShowMessage(component, this, "Non esistono stili etichetta per i " + obj.objectListName());
                }
                // Returns true once the Genera key matches, even when no object resolved or
                // nothing was generated.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);

        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, the list shows the Descrizione and Posizione columns.
                if (ac.mode == 0)
                    ac.columns = "Descrizione;Posizione";
            }
            return ac;
        }
		void generate(int ot_type, zenlelixStileEtichetta stile)
		{
            if (cadView != null)
            {
                zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
                zenlelixObject[] Items = null;
                // A Filtro of "" or "0" means every object of the type.
                if (stile.Filtro.Equals("") || stile.Filtro.Equals("0"))
                    Items = component.getObjects(ot_type);
                else
                {
                    try {
                        Items = component.getObjects(ot_type, stile.Filtro);
                    }
                    catch
                    {
                        // Any exception from the filtered query is shown as this message and ends
                        // generation.
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile generare le etichette. Filtro non valido");
                        return;
                    }
                }
                if (Items != null)
                {
                    foreach (zenlelixObject obj in Items)
                    {
                        // Single quotes are doubled so the values can be embedded in the quoted
                        // filter expression: a'b becomes a''b.
                        string link = (obj.getLink() ?? "").Replace("'", "''");
                        string linkView = (mode.getLinkView() ?? "").Replace("'", "''");
                        zenlelixObject obj2 = component.getObjectF((int)zenlelixCodici.OT.ETICHETTA, "Link='" + link + "' AND LinkView='" + linkView + "'");
                        // An existing instance with the same Link and LinkView is left as it is,
                        // so running Genera again in one view adds none for those objects.
                        if (obj2 == null)
                        {
                            // The arrow size is fixed at 0.1; the text scale comes from the style.
                            zenlelixEtichetta e = zenlelixEtichetta.add(component, (zenlelixProduct)obj, stile, mode.getLinkView(), 0.1, stile.ScalaTesto);
							// When the style gives no text, the object's own tooltip is used
							// instead.
							if (e.Descrizione == "")
								e.Descrizione = obj.getTooltip(mode);
                            e.redraw();
                        }
                    }
                }
            }
		}
		public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
			// Descrizione is rebuilt on each call: cleared, then filled from the style template
			// parsed against the element, or else from the element's tooltip.
			Descrizione = "";
            zenlelixShape2D p = new zenlelixShape2D();
            zenlelixStileEtichetta stile = component.getStileEtichetta(Stile);
            zenlelixColor c = zenlelixColor.foreground;
            // Without saved coordinates for this draw mode nothing is drawn.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return null;
            if (stile != null)
            {
                c = stile.Colore;
            }
            string layer = getLayerName(mode);
            // An unresolved Link also yields no shape.
            zenlelixProduct elem = getElemento();
            if (elem==null)
                return null;
			zenlelixParser p2 = new zenlelixParser(elem);
            if (stile != null)
                Descrizione=p2.parse_text(stile.Descrizione);
			if (Descrizione == "")
				Descrizione = elem.getTooltip(mode);

            p.setTooltip(getTooltip(mode));

		    p.setLink(zenlelixType(), ID);

			// For any Tipo other than the three below, the shape carries only its tooltip and
			// link.
			if (stile.Tipo.Equals("Puntuale"))
			{
				zenlelixShape2D.leader2D l = p.addLeader(point2D.getList2D(coords, 1, 1), Descrizione, DimFreccia, ScalaTesto);
				l.color = c;
			}
			else if (stile.Tipo.Equals("Lineare"))
			{
                elem.coords = elem.loadCoords(mode.drawmode);
                double[] r = zenlelixRappresentazioneMultiLinea.calcGeometry(elem.coords);

				if (r != null)
				{
					// Folds the angle into the range -90 to 90 by adding or subtracting 180: 120
					// becomes -60, and -135 becomes 45.
					if (Math.Abs(r[3]) > 90)
					{
						if (r[3] > 0)
							r[3] -= 180;
						else
							r[3] += 180;
					}

					double x = getX(mode.drawmode);
					double y = getY(mode.drawmode);

					// A position of (0,0) counts as unset: the text is placed at the point from
					// r[1] and r[2], offset by DistanzaX along the angle. The result is stored by
					// setX and setY, so later draws reuse it.
					if (x==0 && y==0)
					{
						x = r[1] + stile.DistanzaX * Math.Cos(r[3]);
						y = r[2] + stile.DistanzaX * Math.Sin(r[3]);
					}

					zenlelixShape2D.text2D t = p.addText(x, y, Descrizione, ScalaTesto, r[3], "");
					setX(mode.drawmode, x);
					setY(mode.drawmode, y);
				}
			}
			else if (stile.Tipo.Equals("Areale"))
			{
                point3D[] pts = elem.loadCoords(mode.drawmode);
                if (pts != null)
				{
					double[] r = zenlelixRappresentazioneArea.calcGeometry(pts);

					if (r != null)
					{
						// Areale styles put unrotated text, centred horizontally, at the point
						// given by elements 1 and 2 of the area geometry.
						zenlelixShape2D.text2D t = p.addText(r[1], r[2], Descrizione, ScalaTesto, 0, "");
						t.hj = HTextJustifyStyle.center;
					}
				}
			}
            return p;
        }
        public override void draw(zenlelixDrawMode mode)
        {
            // Draws only when the current view's link view begins with this LinkView: "3" matches
            // "3.1".
            if (!mode.getLinkView().StartsWith(LinkView))
                return;
            zenlelixObject panel = component.getDrawObject(mode.view);
            string layer = getLayerName(mode);
            // The layer is created and made current, and the previous layer is restored once
            // drawing is done.
            mode.view.addLayer(layer, zenlelixColor.foreground,0, true);
            string oldlayer = mode.view.changeLayer(layer);

	        // Only the model view mode and layout draw a shape; in other modes only the layer
	        // switch takes place.
	        if (mode.drawmode == (int)zenlelixDrawMode.DRAWMODE.VIEWMODEMODEL || mode.drawmode == (int)zenlelixDrawMode.DRAWMODE.LAYOUT)
	        {
                zenlelixRifInfo rif = getRif(panel);
                zenlelixShape2D sh = getShape2D(mode, rif);
                if (sh != null)
                    sh.draw(mode.cadView());
	        }

            mode.view.changeLayer(oldlayer);
        }

 #region implements IZenlelixPolyline
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {
            throw new NotImplementedException();
        }
        public void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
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
        public void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
        {
            throw new NotImplementedException();
        }
        public void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }
        public void invertVertex()
        {
            throw new NotImplementedException();
        }
        public int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotImplementedException();
        }
        public string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
        {
            throw new NotImplementedException();
        }
        public double getLunghezza(bool b3D)
        {
            throw new NotImplementedException();
        }
#endregion implements IZenlelixPolyline

    }
}
