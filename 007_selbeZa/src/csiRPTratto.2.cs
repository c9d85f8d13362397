/*
 * Models one network link (a pipe, pump or valve) whose shape is a polyline stored as
 * semicolon-separated x;y;z triples in the "Coordinate" field, with a second copy in
 * "CoordinateLatLng" for the GIS view. The link holds the names of its start and end nodes
 * (Origine, Recapito), hydraulic inputs such as length, diameter and roughness, and read-only
 * simulation results (flow, velocity, head loss). Nearly every geometry operation follows the same
 * pattern: call loadCoords, which parses the stored string and refreshes the shared coords cache,
 * then edit the vertices and write them back with saveCoords. The two setLocation overloads keep
 * the end nodes and the stored length in step with the geometry. draw renders the link in plan,
 * profile or GIS mode depending on the draw mode. getCommands builds the context menu, and
 * ExecuteAction dispatches the chosen entry by its title or action number.
 */
using selbeZa;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;

namespace selbeZa
{
    /// <summary>
    /// Combines the data-row object behaviour of csiObject with the polyline contract. Each vertex
    /// index used by the public vertex methods here is 1-based.
    /// </summary>
    public class csiRPTratto : csiObject, ICsiPolyline
    {
        #region Category

        /// <summary>
        /// Category labels for the property grid. The letter prefix sets the order in which the
        /// groups appear.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catRisultati = "B) Risultati";
        public const string catPosizione = "E) Posizione";
        public const string catGeometria = "G) Geometria";
        public const string catPompa = "P) Pompa";
        public const string catValvola = "V) Valvola";

        #endregion

        /// <summary>
        /// Cache of the parsed vertices, shared by most methods. loadCoords overwrites it on every
        /// call. getVertexByProg and getPointByProg read it as it stands, so it must already be
        /// loaded before they run. The point3D elements are reference objects that getShape2D and
        /// the X/Y/Z setters mutate in place.
        /// </summary>
        public point3D[] coords;

        #region constructor

        public csiRPTratto(csiComponent component)
           : base(component)
        {
        }

        public csiRPTratto(csiComponent component, int index)
           : base(component, index)
        {
        }

        /// <summary>
        /// Same as the indexed constructor, but when bInit is true it also runs init, which fills
        /// the style list and repairs an unset style.
        /// </summary>
        public csiRPTratto(csiComponent component, int index, bool bInit)
           : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        /// <summary>
        /// Base defaults are applied first so that the link-specific values below override them.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // While the component is loading, the stored name is kept. Otherwise a fresh name is
            // generated across types 1106, 1108 and 1107 so that names stay unique among them.
            if (!csiComponent.bLoading) Nome = component.getNextName(new int[] { 1106, 1108, 1107 }, "Nome", "");
            Diametro = 0.6;
            Ks = 0.01;
            Lunghezza = 20;
            StatoIni = "Aperto";

            Stile = objectName();
        }

        /// <summary>
        /// Refreshes the style list that the Stile dropdown reads. A blank style, or the "(non
        /// assegnato)" placeholder, is replaced with this object's own style name.
        /// </summary>
        public override void init()
        {
            base.init();

            // The list is static, so reloading it here changes the dropdown for every instance.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            if (Stile.Equals("") || Stile.Equals("(non assegnato)")) setVar("Stile", objectName());
        }


        #region Module 

        /// <summary>
        /// Allowed values for Tipo. Entry 0, "condotta", is the fallback in the Tipo getter and the
        /// value that the static add factory assigns.
        /// </summary>
        public static string[] _ListofTipo = new[] { "condotta", "pompa", "valvola" };
        /// <summary>
        /// Starts as null until init fills it. While it is null, the Stile getter returns "(non
        /// assegnato)".
        /// </summary>
        public static string[] _ListofStili = null;

        #endregion

        #region TypeConverter

        /// <summary>
        /// Property-grid converter that turns Tipo and Stile into dropdowns restricted to their
        /// lists. Because it is exclusive, free text is not accepted.
        /// </summary>
        class objStringConverter : StringConverter // questa classe serve per editor delle collezioni 
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the name of the property being edited. Any other property
                // gets null, which means no standard values.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) // nome campo per cui appare la lista
                    return new StandardValuesCollection(csiRPTratto._ListofTipo); // lista 
                else if (context.PropertyDescriptor.Name.Equals("Stile")) // nome campo per cui appare la lista
                {
                    return new StandardValuesCollection(csiRPTratto._ListofStili); // lista 
                }
                return null;
            }
        }

        #endregion

        public override string objectName()
        {
            return "RPTratto";
        }

        public override string objectListName()
        {
            return "Tratti";
        }

        public override int csiType()
        {
            return 1106;
        }

        public override int getIcon(int mode)
        {
            return 1020;
        }

        /// <summary>
        /// Only "condotta" links show length, diameter, flow and velocity, each formatted to at
        /// most two decimals. Pumps and valves show only their name and end nodes. An unrecognised
        /// Tipo yields an empty tooltip.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string Nodo = "";
            if (Tipo == "condotta")
            {
                Nodo = "Condotta." + Nome + " (" + Origine + "-" + Recapito + ")";
                Nodo += "\nL:" + Lunghezza.ToString("0.##") + " m";
                Nodo += "\nD:" + Diametro.ToString("0.##") + " mm";
                Nodo += "\nQ:" + Q.ToString("0.##") + " l/s V:" + V.ToString("0.##") + " m/s";
            }
            else if (Tipo == "pompa")
                Nodo = "Pompa." + Nome + " (" + Origine + "-" + Recapito + ")";
            else if (Tipo == "valvola")
                Nodo = "Valvola." + Nome + " (" + Origine + "-" + Recapito + ")";

            return Nodo;
        }

        /// <summary>
        /// The source object must be a csiRPTratto, or the cast throws.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiRPTratto Qsc = (csiRPTratto)csiObj;

            // X, Y and Z are copied first. Their setters translate the whole polyline so that its
            // first vertex lands on the source's base point.
            setVar("X", Qsc.X);
            setVar("Y", Qsc.Y);
            setVar("Z", Qsc.Z);

            // The source's vertex list is then copied over the translated one. If the source has
            // none, a default two-vertex line from (0,0,0) to (1000,1000,0) is written, bracketed
            // by syncronize(false)/syncronize(true), and then read back into the cache.
            coords = Qsc.loadCoords(0);
            if (!Equals(coords, null))
                saveCoords(0, coords);
            else
            {
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
                syncronize(true);
            }
        }

        /// <summary>
        /// Adds the initial state, quality and reaction coefficients, and the state result to
        /// whatever the base class already hides.
        /// </summary>
        public override string[] getHideProperties()
        {
            var list = new List<string>(base.getHideProperties());
            list.AddRange(new[] { "StatoIni", "Kb", "Kw", "Kr", "Qh2o", "Stato" });
            return list.ToArray();
        }

        public override string[] getTemaProperties()
        {
            return new[] { "(non assegnato)", "ID", "Diametro", "Lunghezza", "Ks", "DH", "V", "Q" };
        }

        public override string getName()
        {
            return Nome;
        }

        public override string getPropKeyName()   // imposta il nome del campo chiave della tabella
        {
            return "Nome";
        }

        /// <summary>
        /// Draw modes 0 and 3 read the plan string and mode 10 reads the lat/lng string. Any other
        /// mode, or an empty string, returns the cached coords unchanged.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            var cs = "";
            if (drawmode == 0 || drawmode == 3)
                cs = getVarS("Coordinate");
            else if (drawmode == 10)
                cs = getVarS("CoordinateLatLng");
            if (cs == null || cs.Equals(""))
                return this.coords;

            var s = cs.Split(';');
            // Fewer than six tokens means fewer than two full vertices, so null is returned. For
            // example, "0;0;0;1000;1000;0" splits into 6 tokens and gives 2 vertices.
            if (s.Length < 6) return null;

            coords = new point3D[s.Length / 3];
            // i points at the y token of each triple and j counts vertices. Values are parsed with
            // the component's culture and rounded to 6 decimals.
            for (int i = 1, j = 1; i <= s.Length; i += 3, j++)
            {
                var x = Convert.ToDouble(s[i - 1], component.csiCulture);
                var y = Convert.ToDouble(s[i], component.csiCulture);
                var z = Convert.ToDouble(s[i + 1], component.csiCulture);
                coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
            }

            return this.coords;
        }

        /// <summary>
        /// Does nothing when there is no data row. Mode 0 writes "Coordinate" and mode 10 writes
        /// "CoordinateLatLng". For other modes the string is built but not stored, so mode 3,
        /// although loadCoords reads it, is never written here.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (row == null) return;
            var cs = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) cs += ";";
                // Doubles are joined through plain string concatenation, which produces the x;y;z
                // triple format that loadCoords parses back.
                cs += coords[i - 1].x + ";" + coords[i - 1].y + ";" + coords[i - 1].z;
            }
            if (drawmode == 0)
                setVar("Coordinate", cs);
            else if (drawmode == 10)
                setVar("CoordinateLatLng", cs);
        }

        /// <summary>
        /// Used for the hover label. The cursor is shifted into the link's local frame, and the
        /// number of the vertex within 5 units is returned. Off-vertex positions return an empty
        /// label.
        /// </summary>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            var objDraw = component.getDrawObject(mode.view);
            csiRifInfo rif = this.getRif(objDraw);
            int n = getIndexVertex(coords, x - rif.x, y - rif.y, 5.0);
            if (n > 0) return n.ToString();
            else return "";
        }

        /// <summary>
        /// On insert, a name already present among type 1106 records fails first. An empty name
        /// fails in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(this.csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");

            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome mancante");

            else return csiCheck.getTrue();
        }

        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        /// <summary>
        /// For Origine and Recapito, opens a selector over node objects of type 1101 and returns
        /// the chosen node's name. Cancelling keeps the current value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Origine") || varname.Equals("Recapito"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", 1101, "", true);
                if (obj != null) return obj.getVarS("Nome");
                else return value;
            }
            else
                return base.find(sender, varname, value);
        }

        /// <summary>
        /// Any variable name containing "Length" is answered with the plan polyline length. All
        /// other values pass through unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Length"))
            {
                return geometry.calcLenPolilinea(loadCoords(0));
            }
            else
                return value;
        }

        public override string getNewObjectName()
        {
            return "Crea tratto condotta";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea tratto pompa", "Crea tratto valvola" };
        }

        /// <summary>
        /// Builds vertices from the clicked points with z left at its default, offset by a locally
        /// built reference, and saves them in the current draw mode.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            var prec = 1.0;
            csiRifInfo r = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - r.x, Y[i - 1] - r.y);
            saveCoords(mode.drawmode, coords);

            // In CAD mode the GIS copy is updated only when georeferencing is enabled. In GIS mode
            // the CAD copy is always updated from the new coordinates.
            if (mode.drawmode == 0)
            {
                // tra CAD e GIS
                if (isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, coords);
            }
            else if (mode.drawmode == 10)
            {
                csiGeoreferenziazione.updateObjByGIS(component, this, coords);
            }

            // With at least two vertices, the plan coordinates are reloaded and the node found
            // near the first vertex (scaled by 0.01, within tolerance 1.0) becomes the start node.
            if (coords != null && coords.Length >= 2)
            {
                coords = loadCoords(0);
                csiObject obj = null;
                if (obj == null)
                {
                    obj = csiRPNodo.find(component, 1101, coords[0].toScale(0.01), prec);
                    if (obj != null) Origine = obj.getVarS("Nome");
                }
            }

            // When the network object (type 5075, index 1) has automatic length enabled, Lunghezza
            // is recomputed from the plan polyline.
            csiRPRete rete = (csiRPRete)component.getObject(5075, 1);
            if (rete!=null && rete.LungCalcAutom) Lunghezza = geometry.calcLenPolilinea(loadCoords(0));

            return true;
        }

        /// <summary>
        /// Interactive edit of the polyline. The new vertices replace the stored ones, and the end
        /// nodes and the length are then kept consistent with them.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRifInfo r = getRif();

            if (mode.drawmode == 0 || mode.drawmode == 10)
            {
                // The previous vertices are read before saving, so the code can tell which end
                // moved and whether the link is new.
                var coords0 = loadCoords(mode.drawmode);

                coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
                saveCoords(mode.drawmode, coords);

                // Only when the vertex count is unchanged and the first vertex moved is the start
                // node dragged to the new position and its links refreshed. For example, moving
                // vertex 1 from (0,0) to (5,0) moves the Origine node to (5,0).
                if (coords0 != null)
                    if (X.Length == coords0.Length)
                        if (X[0] != coords0[0].x || Y[0] != coords0[0].y)
                        {
                            csiRPNodo nodo = (csiRPNodo)csiRPNodo.find(component, Origine);
                            if (nodo != null)
                            {
                                nodo.X = X[0];
                                nodo.Y = Y[0];
                                nodo.redraw();
                                nodo.updateLink(mode);
                            }
                        }

                // Same rule for the last vertex and the end node (Recapito).
                if (coords0 != null)
                    if (X.Length == coords0.Length)
                        if (X[X.Length - 1] != coords0[X.Length - 1].x || Y[X.Length - 1] != coords0[X.Length - 1].y)
                        {
                            csiRPNodo nodo = (csiRPNodo)csiRPNodo.find(component, Recapito);
                            if (nodo != null)
                            {
                                nodo.X = X[X.Length - 1];
                                nodo.Y = Y[X.Length - 1];
                                nodo.redraw();
                                nodo.updateLink(mode);
                            }
                        }

                csiRPRete rete = (csiRPRete)component.getObject(5075, 1);
                if (rete!=null &&rete.LungCalcAutom)  Lunghezza = geometry.calcLenPolilinea(loadCoords(mode.drawmode));

                if (mode.drawmode == 0)
                {
                    // tra CAD e GIS
                    if (isGis())
                        csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
                else if (mode.drawmode == 10)
                {
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);
                }

                // No previous coordinates means the link has just been placed. Both ends are then
                // snapped to any node within tolerance 1.0 of the first and last plan vertices.
                if (coords0 == null)
                {
                    var prec = 1.0;
                    coords = loadCoords(0);
                    if (coords != null && coords.Length >= 2)
                    {

                        var n = coords.Length;

                        csiRPNodo obj = csiRPNodo.find(component, 1101, new point3D(coords[0].x, coords[0].y), prec);
                        if (obj != null) Origine = obj.Nome;

                        obj = csiRPNodo.find(component, 1101, new point3D(coords[n-1].x, coords[n-1].y), prec);
                        if (obj != null) Recapito = obj.Nome;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Starts insert mode for a new link. It uses the component's type-1106 object at index 0
        /// as the template, giving it a fresh data row and defaults first.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = (int)csiCommand.INS_MODE; // click destro
            ac.target = req.view;
            ac.csiObj = component.getObject(this.csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = this.csiType();
            ac.component = component;

            // A non-null result from switchCommand is treated as failure, and false is returned.
            if (component.switchCommand(req.view, ac) != null) return false; // i messaggi di avviso sono già all'interno
            return true;
        }

        /// <summary>
        /// Replaces the geometry with a straight two-vertex line, stored in plan mode. The points
        /// are copied, so later changes to pt1 and pt2 do not affect it.
        /// </summary>
        public void setLine(point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Shifts the whole polyline by pto through the X, Y and Z setters. Each setter saves the
        /// coordinates and flags a redraw.
        /// </summary>
        public virtual void changePuntoBase(point3D pto)
        {
            X += pto.x;
            Y += pto.y;
            Z += pto.z;
        }

        /// <summary>
        /// Translates all vertices by dx, dy via the X/Y setters, between syncronize(false) and
        /// syncronize(true).
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            X += dx;
            Y += dy;
            syncronize(true);
        }

        /// <summary>
        /// index is 1-based. The move is saved in the given draw mode only.
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Always edits plan coordinates. After removal, the list is passed through
        /// Polygon.trasform2Standard before saving.
        /// </summary>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (Equals(coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// x and y arrive in drawing coordinates and are turned into local ones by subtracting the
        /// reference offset before insertion.
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (Equals(coords, null)) return;

            csiRifInfo r = getRif();
            coords = Polygon.insertVertex(coords, index, x - r.x, y - r.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// The new vertex is placed at an offset from the existing vertex index. An index outside
        /// 1..count is ignored.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (Equals(coords, null)) return;
            if (index < 1 || index > coords.Length) return;

            var x = coords[index - 1].x + dx;
            var y = coords[index - 1].y + dy;

            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Reverses the vertex order in plan coordinates, so the first vertex becomes the last.
        /// Origine and Recapito are not swapped here.
        /// </summary>
        public virtual void invertVertex()
        {
            coords = loadCoords(0);
            Array.Reverse(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Rotates the list so that vertex index comes first. For example, with 5 vertices and
        /// index 3 the order becomes 3,4,5,1,2.
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (Equals(coords, null)) return;
            List<point3D> newCoords = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                newCoords.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                newCoords.Add(new point3D(coords[i - 1]));

            saveCoords(mode.drawmode, newCoords.ToArray());
        }


        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        /// <summary>
        /// Builds the plan shape. The colour is by-layer unless the assigned style belongs to
        /// "RPTratto", in which case the style's plan line colour is used.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiColor color = csiColor.byLayer;
            csiShape2D s = new csiShape2D(this);
            s.setTooltip(this.getTooltip(mode));
            s.setLink(csiType(), ID);

            csiStile st = (csiStile)component.getStile(Stile);
            if (st != null)
                if (st.Elemento != null)
                    if (st.Elemento.Equals(objectName()))
                        color = st.ColoreLineaPianta;

            s.color = color;

            point3D[] pts = loadCoords(mode.drawmode);
            if (pts == null) return null;

            // The points are copied, so the offsets applied below do not change the cached or
            // stored vertices.
            point3D[] lc = new point3D[pts.Length];
            for (int i = 1; i <= lc.Length; i++)
                lc[i - 1] = new point3D(pts[i - 1].x, pts[i - 1].y, pts[i - 1].z);

            // coordinate relative al primo vertice
            foreach (point3D p in lc.Reverse())
            {
                p.x -= lc[0].x;
                p.y -= lc[0].y;
            }

            s.setPolyline("VUOTO", csiColor.black, lc, false, 0, "");

            // The shape is then moved back by the first vertex, so it draws in place with its
            // origin at that vertex.
            s.translate(pts[0].x, pts[0].y);

            // crea oggetto
            return s;
        }

        /// <summary>
        /// Draws on the link's own layer and restores the previous layer at the end. References are
        /// drawn in every mode except GIS.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject objDraw = component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode != 10)
                component.drawReferences(mode, getLink());

            // Mode 0 is the plan view, mode 2 the longitudinal profile, and mode 10 the GIS map.
            // Other modes draw nothing besides the references.
            if (mode.drawmode == 0)
            {
                csiRifInfo r = getRif(objDraw);
                var s = getShape2D(mode, r);
                if (s != null)
                    s.draw(mode.cadView());
            }
            else if (mode.drawmode == 2)
            {
                drawProfilo(mode, objDraw.getChildRif(this));
            }
            else if (mode.drawmode == 10)
            {
                // disegna la polilinea -gis
                csiColor color = csiColor.acqua;
                // GIS defaults to an "acqua" line of width 1 unless a style supplies its map
                // colour and width. The width is truncated to an integer.
                double dim = 1;
                csiStile st = (csiStile)component.getStile(Stile);
                if (st != null)
                {
                    color = st.ColoreMappa;
                    dim = st.DimMappa;
                }
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                coords = loadCoords(mode.drawmode);
                mode.gisView().addPolyline(color, (int)dim, point2D.getList2D(coords, 1, 1));
            }

            mode.view.changeLayer(oldLayer);
        }

        /// <summary>
        /// Draws the profile as straight grades between the Z of the start node and the Z of the
        /// end node. Elevation at chainage prog is E0 + prog·m with m = (E1 − E0)/Lunghezza. For
        /// example, E0 = 100, E1 = 98 and Lunghezza = 20 give m = −0.1, so at prog 10 the elevation
        /// is 99.
        /// </summary>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            IEdsCADView view = mode.cadView();
            csiObject objDraw = (csiObject)view.getObjectDraw();

            var option = (csiProfilo.ViewOption)mode.viewObjectOptions;

            csiStile st = (csiStile)component.getStile(Stile);

            var E0 = getElevation(Origine);
            var E1 = getElevation(Recapito);
            var m = ((E1 - E0) / Lunghezza);
            // Diametro is in millimetres, so dividing by 1000 gives metres. A 600 mm pipe gives d
            // = 0.6.
            var d = Diametro / 1000;

            var lc = new List<point3D>();

            coords = loadCoords(0);

            double prog, y, z;

            double range = Lunghezza;

            // A reference angle of 180 means the profile runs in reverse. Vertices are then walked
            // from last to first and chainage is measured from the far end.
            if (rif.alfa != 180)
            {
                for (int i = 1; i <= coords.Length; i++)
                {
                    prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
                    y = E0 + prog * m;

                    // Chainage is scaled by sc horizontally and elevation by sc2 vertically, both
                    // offset by the reference origin.
                    lc.Add(new point3D(rif.x + prog * rif.sc, rif.y + y * rif.sc2));
                }
            }
            else
            {
                for (int i = coords.Length; i >= 1; i--)
                {
                    prog = range - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    y = E0 - prog * m;

                    lc.Add(new point3D(rif.x + prog * rif.sc, rif.y + y * rif.sc2));
                }
            }

            var pts = lc.ToArray();

            // Forcing this flag means the axis line is always drawn, whatever the view option
            // says.
            option.bAsseProgetto = true;

            // salva il colore
            csiColor color = view.getColor();

            // disegna polilinea asse
            if (option.bAsseProgetto)
            {
                csiColor sc = csiColor.red;
                mode.tags = "asse";
                view.setTooltip(getTooltip(mode));
                ((IEdsDrawView)view).setLink(csiType(), ID);
                view.polyline3DStart(csiColor.foreground, "VUOTO", pts.Length);
                foreach (var pt in pts)
                {
                    var vy = pt.y;
                    view.polyline3DAdd(pt.x, vy, pt.z);
                }
                view.polyline3DEnd(false);

            }

            // The crown line sits half a diameter above the axis, scaled by sc2. With d = 0.6 that
            // is +0.3 m.
            if (option.bCieloProgetto)
            {
                csiColor sc = csiColor.red;
                mode.tags = "asse";
                view.setTooltip(getTooltip(mode));
                ((IEdsDrawView)view).setLink(csiType(), ID);
                view.polyline3DStart(csiColor.foreground, "VUOTO", pts.Length);
                foreach (var pt in pts)
                {
                    var vy = pt.y + d / 2 * rif.sc2;
                    view.polyline3DAdd(pt.x, vy, pt.z);
                }
                view.polyline3DEnd(false);
            }

            // The invert line sits half a diameter below the axis.
            if (option.bFondoProgetto)
            {
                csiColor sc = csiColor.red;
                mode.tags = "asse";
                view.setTooltip(getTooltip(mode));
                ((IEdsDrawView)view).setLink(csiType(), ID);
                view.polyline3DStart(csiColor.foreground, "VUOTO", pts.Length);
                foreach (var pt in pts)
                {
                    var vy = pt.y - d / 2 * rif.sc2;
                    view.polyline3DAdd(pt.x, vy, pt.z);
                }
                view.polyline3DEnd(false);

            }

            view.setColor(color);
            view.setPenStyle(PenStyle.solid);
        }



        /// <summary>
        /// Creates and registers a pipe-type link between two named nodes. Defaults are applied
        /// before the given values, so they override the defaults.
        /// </summary>
        static public csiRPTratto add(csiComponent component, string Nome, string Origine, string Recapito)
        {
            csiRPTratto o = new csiRPTratto(component);
            o.createDataRow();
            o.setDefault();
            o.Nome = Nome;
            o.Tipo = _ListofTipo[0];
            o.Origine = Origine;
            o.Recapito = Recapito;

            component.addNewObject(o, true);
            return o;
        }

        // polilinea con offset fisso
        public void initQuoteIF(double Qini, double Qend)
        {
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            if (ter != null)
            {
                point3D[] coords = loadCoords(0);
                if (coords != null && coords.Length >= 2)
                {
                    var Z0 = ter.getZ(this.coords[0].x, coords[0].y, uSdM.m, false);
                    var Z1 = ter.getZ(this.coords[coords.Length - 1].x, coords[this.coords.Length - 1].y, uSdM.m, false);

                    var Z = Qini;
                    var i = (Qini - Qend) / getLunghezza();
                    var d = Z0 - Qini;

                    for (int n = 1; n <= this.coords.Length; n++)
                    {
                        var z = ter.getZ(this.coords[n - 1].x, this.coords[n - 1].y, uSdM.m, false);

                        var y = csiRappresentazioneMultiLinea.getProg(this, n, false) * i / 100;
                        var Z2 = Z - y;

                        coords[n - 1].z = z - Z2;
                    }

                    saveCoords(0, coords);
                }
            }
        }

        #region Chart

        /// <summary>
        /// The titles line up with chart modes 1, 2 and 3 in getChartData.
        /// </summary>
        public override string[] getChartList()
        {
            return new[] { "Flow", "Velocity", "Headloss" };
        }

        /// <summary>
        /// Maps chart mode 1, 2 or 3 to the Flow, Velocity or Headloss simulation series. Any other
        /// mode returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chartData = null;
            if (mode.mode == 1) chartData = component.getSimulChartData(mode, this, "Flow");
            else if (mode.mode == 2) chartData = component.getSimulChartData(mode, this, "Velocity");
            else if (mode.mode == 3) chartData = component.getSimulChartData(mode, this, "Headloss");
            return chartData;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Entries are keyed by title. Adding a title already present in the base dictionary would
        /// throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            var dict = base.getCommands();
            if (Equals(dict, null)) dict = new Dictionary<string, csiActionCommand>();

            // Aggiorna - comando principali
            var c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.PROP;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Proprietà";
            c.icon = 14;
            c.bCADView = true;
            c.bDataListView = true;
            c.bGISView = true;
            dict.Add(c.title, c);


            // "Aggiorna" switches the CAD view into INS_INTGEO mode with draw mode 1.
            c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.SWITCH_MODE;
            c.cmd_cad = (int)csiCommand2.INS_INTGEO;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Aggiorna";
            c.icon = 1087;
            c.bCADView = true;
            c.bDataEditView = true;
            c.bGISView = true;
            c.drawmode = 1;
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.SWITCH_MODE;
            c.cmd_cad = (int)csiCommand2.LOC;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Localizza";
            c.icon = 320;
            c.bDataEditView = true;
            c.bDataListView = true;
            dict.Add(c.title, c);

            // The chart entry is offered only when the component reports it is a simulation. This
            // changes dict.Count, and with it the number assigned to later entries.
            if ((component as csiRetiPressione).IsSimulation())
            {
                c = new csiActionCommand(component, this);
                c.cmd = (int)csiCommand.CHART;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Grafico";
                c.icon = 250;
                c.bDataEditView = true;
                c.bCADView = true;
                c.bDataListView = true;
                c.bGISView = true;
                dict.Add(c.title, c);
            }

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            // This command number is the dictionary size at this point, so it depends on the base
            // commands and on whether the chart entry was added. ExecuteAction therefore finds it
            // by title, not by number.
            c.cmd = dict.Count + 1;
            c.bRefreshView = false;
            c.bCADView = true;
            c.icon = 328;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Disegna profilo";
            c.bMultipleAction = false;
            c.bGISView = true;
            dict.Add(c.title, c);


            // Edit pianta
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                c = new csiActionCommand(component, this);
                c.cmd = (int)csiCommand.SWITCH_MODE;
                c.cmd_cad = (int)csiCommand2.EDIT_PLANIMETRY;
                // Action −1 comes back to ExecuteAction with the edited coordinate string in
                // param3.
                c.action = -1;
                c.bMultipleAction = false;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Modifica forma da polilinea";
                dict.Add(c.title, c);


                c = new csiActionCommand(component, this);
                c.bSend2obj = true;
                c.cmd = (int)csiCommand.ADDVERTEX;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Aumenta vertici";
                c.bRefreshView = false;
                dict.Add(c.title, c);

                c = new csiActionCommand(component, this);
                c.bSend2obj = true;
                c.cmd = (int)csiCommand.INVERTDIRECTION;
                c.bRefreshView = false;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Inverti direzione";
                c.bRefreshView = false;
                dict.Add(c.title, c);

                c = new csiActionCommand(component, this);
                c.cmd = (int)csiCommand.SWITCH_MODE;
                c.cmd_cad = (int)csiCommand2.PL_DIVIDE;
                // Like "Disegna profilo", the action number of "Dividi" depends on how many
                // entries precede it.
                c.action = dict.Count + 1;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Dividi";
                dict.Add(c.title, c);

            }

            // Edit profilo
            c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.PL;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 264;
            c.title = "Modifica forma da tabella";
            // Table editor for the shape, with scale settings 100 and 1 and "metri" as the label
            // text.
            c.scala = 100;
            c.scala2 = 1;
            c.text = "metri";
            c.bMultipleAction = false;
            dict.Add(c.title, c);

            // Tabelle
            c = new csiActionCommand(component, this);
            // Read-only table views. Mode selects the column set in checkActionCommand, and filter
            // restricts rows by Tipo.
            c.cmd = (int)csiCommand.TABLE;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 0;
            c.title = "Tutti i tratti";
            c.menu_group = "Tabelle";
            c.icon = 264;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            c.filter = "";
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.TABLE;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 1;
            c.title = "Tratti condotta";
            c.menu_group = "Tabelle";
            c.icon = 264;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            c.filter = "Tipo='condotta'";
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.TABLE;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 2;
            c.title = "Tratti pompa";
            c.menu_group = "Tabelle";
            c.icon = 264;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            c.filter = "Tipo='pompa'";
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = (int)csiCommand.TABLE;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            // Pump and valve tables share mode 2, so both show name, end nodes and length.
            c.mode = 2;
            c.title = "Tratti valvola";
            c.menu_group = "Tabelle";
            c.icon = 264;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            c.filter = "Tipo='valvola'";
            dict.Add(c.title, c);

            return dict;
        }

        /// <summary>
        /// Fills in the column list of table commands by mode. Other commands are returned
        /// unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiCommand.TABLE)
            {
                if (ac.cmd == (int)csiCommand.TABLE)
                {
                    if (ac.mode == 0)
                        ac.columns = "Nome;Tipo;Origine;Recapito";
                    else if (ac.mode == 1)
                        ac.columns = "Nome;Origine;Recapito;Lunghezza;Diametro;Ks;Q;V;DH";
                    else if (ac.mode == 2)
                        ac.columns = "Nome;Origine;Recapito;Lunghezza";
                    else if (ac.mode == 3)
                        ac.columns = "Nome;Origine;Recapito;Lunghezza;Diametro";
                }
            }

            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command title is recovered from the action number so that title-based branches
            // can match. The commands are rebuilt on each call.
            string name = component.getCommandKey(getCommands(), action); // ritorna la stringa chiave del comando

            // Divide
            if (name.Equals("Divide"))
            {
                // Splitting requires at least three vertices, so each part keeps at least one
                // segment.
                if (getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }
                if (!param3.Equals(""))
                {
                    // param3 is expected as "x;y", parsed with the current culture. The nearest
                    // vertex to that point becomes the split vertex.
                    var c = param3.Split(';');
                    if (c.Length == 2)
                    {
                        var index = this.getNearestVertex(this.coords, Convert.ToDouble(c[0]), Convert.ToDouble(c[1]));
                        if (index >= 1)
                        {
                            this.splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), index);
                            return true;
                        }
                    }

                    return true;
                }
            }
            else if (name.StartsWith("Crea punti"))
            {
                makePoints();
                return true;
            }
            else if (action == 99) // disegna profilo tronco ed evidenzia
            {
                // Action 99 is left unhandled here, and false is returned.
                return false;
            }
            else if (action == -1) // modifica forma da polilinea
            {
                // The text from the polyline editor is stored verbatim as the plan coordinate
                // string. It must follow the x;y;z triple format that loadCoords parses.
                setVar("Coordinate", param3);
                return true;
            }
            else if (action == (int)csiCommand.ADDVERTEX)
            {
                // Doubles the vertex density, then redraws only this object without a full view
                // refresh.
                expandVertex();
                csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                return true;
            }
            else if (action == (int)csiCommand.INVERTDIRECTION)
            {
                invertVertex();
                csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                return true;
            }
            else if (action == -4)
            {
                // Rebuilds the vertex table from scratch: existing vertex records are cleared, one
                // record per vertex is recreated, and the table is opened.
                component.clearData(getTypeVertex());
                makeVertex();
                showVertex();
                return true;
            }


            // Disegna profilo

            if (name.Equals("Disegna profilo"))
            {
                // Each link owns one profile, named "_RPTratto" followed by its name.
                string nome = "_" + this.objectName() + Nome;
                csiProfilo prof = (csiProfilo)component.getObject(5026, "Nome", nome);
                // An existing profile with no elements, or whose first element is another object,
                // is removed and created again for this link.
                if (prof != null)
                    if (prof.Elementi == null || prof.Elementi[0] == null || prof.Elementi[0].objID != ID)
                    {
                        // se il profilo esiste ma è vuoto o per altro oggetto elimina il profilo
                        component.removeObject(5026, prof.ID);
                        prof = null;
                    }

                if (prof == null)
                {
                    prof = new csiProfilo(component);
                    prof.createDataRow();
                    prof.setDefault();
                    prof.Nome = nome;
                    prof.Tipo = 7;
                    prof.setElements(getLink());
                    prof.Descrizione = "Profilo " + prof.Nome;
                    component.addNewObject(prof);
                }

                csiActionCommand ac = new csiActionCommand(component, this);
                // Opens the profile with draw mode 2. That mode routes draw into drawProfilo.
                ac.cmd = 5;
                ac.ot_type = prof.csiType();
                ac.objID = prof.ID;
                ac.drawmode = 2;
                component.switchCommand(ac);

                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Adds a topographic point at each plan vertex that has none within 1.0, taking its
        /// elevation from the terrain. New points are georeferenced when that is enabled for them.
        /// </summary>
        public void makePoints()
        {
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            if (ter == null) return;
            var coords = loadCoords(0);
            if (coords != null && coords.Length >= 2)
            {
                foreach (var crd in coords)
                {
                    var pt = csiPuntoTopografico.find(component, crd, 1.0);
                    if (pt == null)
                    {
                        var z = 0.0;
                        z = ter.getZ(crd.x, crd.y, uSdM.m, false);
                        point3D crd3 = new point3D(crd.x, crd.y, z);
                        pt = csiPuntoTopografico.add(component, "", crd3);
                        // affinchè sia georiferito
                        if (pt != null)
                            if (pt.isGis())
                                csiGeoreferenziazione.updateObjByCAD(component, pt, crd3);
                    }
                }
            }
        }

        #endregion

        #region Utils

        /// <summary>
        /// Both the global GIS flag for this extension and the project-level georeference check
        /// must hold.
        /// </summary>
        public virtual bool isGis()
        {
            return 
                csiTaskManager.app.getFlagGIS(getExt()) && // flag globale di attivazione GIS per progetto
                csiGeoreferenziazione.canGeoreference(this.component); // flag locale specifico georiferibilta progetto
        }

        /// <summary>
        /// Returns the Z of the named node when it is a type-1101 node. Returns 0 when it is
        /// missing or of another type, which puts that end of the profile at elevation 0.
        /// </summary>
        public double getElevation(string nodename)
        {
            csiObject obj = csiRPNodo.find(component, nodename);
            if (obj != null)
            {
                if (obj.csiType() == 1101)
                    return ((csiRPNodo)obj).Z;
            }
            return 0;
        }

        public virtual double getLunghezza()
        {
            return getLunghezza(true);
        }

        /// <summary>
        /// Sums the segment lengths of the cached vertices, loading them only when the cache is
        /// empty. For example, (0,0,0)→(3,4,12) is 13 in 3D and 5 in 2D. With no coordinates the
        /// result is 0.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            var l = 0.0;

            if (this.coords == null) this.coords = this.loadCoords(0);

            if (coords == null) return l;

            for (var i = 1; i < coords.Length; i++)
            {
                if (b3D) l += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else l += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }

            return l;
        }

        /// <summary>
        /// Drops z and passes the x and y arrays to the polyline geometry routine. null input
        /// yields null.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (points == null) return null;

            double[] x = new double[points.Length];
            double[] y = new double[points.Length];

            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }

            return geometry.calcGeometriaPolilinea(x, y);
        }

        /// <summary>
        /// Returns the 1-based index of the first vertex whose x and y are each within eps of the
        /// point. This is a square window, not a circle. Returns 0 if none matches.
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            if (coords == null || coords.Length == 0) return 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                double dx = Math.Abs(coords[i - 1].x - x);
                double dy = Math.Abs(coords[i - 1].y - y);
                if (dx <= eps && dy <= eps) return i;
            }
            return 0;
        }

        // trova il vertice più vicino in generale
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            if (coords == null || coords.Length == 0) return 0;
            point3D p = new point3D(x, y, 0);
            int n = 1;
            double min = geometry.getDist(p, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double d = geometry.getDist(p, coords[i - 1], true);
                if (d < min)
                {
                    min = d;
                    n = i;
                }
            }
            return n;
        }

        /// <summary>
        /// When bLocal is false, the point is first converted from drawing to local coordinates
        /// using the reference of the object being drawn.
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal) return getNearestVertex(coords, x, y);
            else
            {
                csiObject objDraw = component.getDrawObject(mode.view);
                csiRifInfo rif = this.getRif(objDraw);
                return getNearestVertex(coords, x - rif.x, y - rif.y);
            }
        }

        /// <summary>
        /// Chainage of a point, starting from the nearest vertex's chainage and adding e·cos(ang).
        /// Here e is the distance to that vertex and ang is the direction from it toward a
        /// neighbouring vertex. It reads the coords field that loadCoords has just refreshed.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            var p = 0.0;

            var n = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
            if (n == 0) return p;

            var e = geometry.getDist(x, y, coords[n - 1].x, coords[n - 1].y);
            var ang = 0.0;
            // The first vertex looks toward vertex 2 and the last looks back toward its
            // predecessor. An interior vertex looks toward whichever neighbour is closer to the
            // point.
            if (n == 1)
            {
                ang = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n - 0].x, coords[n - 0].y);
                p = getProg(n, false) + e * Math.Cos(ang);
            }
            else if (n == getNumVertex())
            {
                ang = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n - 2].x, coords[n - 2].y);
                p = getProg(n, false) + e * Math.Cos(ang);
            }
            else
            {
                var a = geometry.getDist(x, y, coords[n - 2].x, coords[n - 2].y);
                var b = geometry.getDist(x, y, coords[n - 0].x, coords[n - 0].y);
                if (b < a)
                    ang = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n - 0].x, coords[n - 0].y);
                else
                    ang = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n - 2].x, coords[n - 2].y);

                p = getProg(n, false) + e * Math.Cos(ang);
            }

            return p;
        }

        /// <summary>
        /// Splits at vertex i. A clone takes vertices i..end and is registered as a new object,
        /// while this link keeps vertices 1..i, so both share vertex i. For example, with 5
        /// vertices and i = 3, the clone gets 3,4,5 and this keeps 1,2,3.
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiElement el = (csiElement)clone();
            if (!Equals(el, null))
            {
                el.setDefault();
                el.copyFrom(this);

                el.coords = loadCoords(mode.drawmode);
                List<point3D> pts = new List<point3D>();
                for (var j = i; j <= el.coords.Length; j++)
                    pts.Add(new point3D(el.coords[j - 1]));
                el.saveCoords(mode.drawmode, pts.ToArray());
                component.addNewObject(el);

                pts.Clear();
                // The kept part is copied from this object's cached coords field.
                for (var j = 1; j <= i; j++)
                    pts.Add(new point3D(coords[j - 1]));
                saveCoords(mode.drawmode, pts.ToArray());
            }
        }

        /// <summary>
        /// Matches the first plan vertex within 0.01 on each axis.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double prec = 0.01;
            coords = loadCoords(0);
            if (Equals(coords, null) || coords.Length == 0) return false;
            if ((Math.Abs(coords[0].x - x) > prec) || (Math.Abs(coords[0].y - y) > prec)) return false;
            return true;
        }

        public bool isEndVertex(double x, double y)
        {
            double prec = 0.01;
            coords = loadCoords(0);
            if (Equals(coords, null) || coords.Length == 0) return false;
            if ((Math.Abs(coords[coords.Length - 1].x - x) > prec) || (Math.Abs(coords[coords.Length - 1].y - y) > prec)) return false;
            return true;
        }

        /// <summary>
        /// Returns angles in degrees. a is the direction of the segment arriving at vertex i,
        /// computed only when a vertex exists both before and after it, and p is the direction
        /// leaving it. For (0,0),(10,0),(10,10) at i = 2, a = 0 and p = 90. Mode 0 therefore
        /// returns 90, because a is zero.
        /// </summary>
        public double getRotZVertex(int i, int pos) // pos: 0: auto, 1: arrivo, 2: partenza, 3: arrivo-partenza
        {
            double a = 0, p = 0;
            if (Equals(coords, null)) coords = loadCoords(0);
            if (i > 1 && coords.Length >= i + 1) a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            if (i < coords.Length) p = Math.Atan2(coords[i - 0].y - coords[i - 1].y, coords[i - 0].x - coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                if (a != 0) return a;
                else if (p != 0) return p;
                else return 0;
            }
            else if (pos == 1) return a;
            else if (pos == 2) return p;
            else if (pos == 3) return p - a;
            else return 0;
        }

        /// <summary>
        /// Returns the cached point itself, not a copy, so changing it changes the cache.
        /// </summary>
        public point3D getFirstVertex()
        {
            if (Equals(coords, null)) coords = loadCoords(0);
            if (Equals(coords, null)) return null;
            return coords[0];
        }

        public point3D getLastVertex()
        {
            if (Equals(coords, null)) coords = loadCoords(0);
            if (Equals(coords, null)) return null;
            return coords[coords.Length - 1];
        }

        public point3D getVertex(int i)
        {
            if (Equals(coords, null)) coords = loadCoords(0);
            if (Equals(coords, null)) return null;
            return coords[i - 1];
        }

        public int getNumVertex()
        {
            if (Equals(coords, null)) coords = loadCoords(0);
            if (Equals(coords, null)) return 0;
            return coords.Length;
        }

        public virtual void onExpandVertex(int numVertexBefore)
        {
        }

        /// <summary>
        /// Inserts the midpoint of every segment, turning n vertices into 2n − 1. For example, 3
        /// vertices become 5. The hook then receives the old count.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> coords = new List<point3D>();
            this.coords = loadCoords(0);

            var numVertexBefore = this.coords.Length;

            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i < this.coords.Length)
                {
                    point3D p0 = this.coords[i - 1];
                    point3D p1 = this.coords[i];
                    point3D p2 = new point3D((p0.x + p1.x) / 2, (p0.y + p1.y) / 2, (p0.z + p1.z) / 2);
                    coords.Add(p0);
                    coords.Add(p2);
                }
                else
                    coords.Add(this.coords[i - 1]);
            }
            saveCoords(0, coords.ToArray());

            onExpandVertex(numVertexBefore);
        }

        /// <summary>
        /// Cumulative length from vertex 1 up to vertex v. For (0,0),(3,4),(3,10): v = 2 gives 5
        /// and v = 3 gives 11. A v beyond the count gives the total length.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            var p = 0.0;
            if (Equals(coords, null)) coords = loadCoords(0);
            for (var i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    p += geometry.getDist(coords[i - 1], coords[i - 2], b3D);

                if (i == v)
                {
                    break;
                }
            }
            return p;
        }

        /// <summary>
        /// Returns the 1-based vertex whose chainage equals prog within geometry.PREC, or 0 when
        /// none does.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            double d = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    d += geometry.getDist(coords[i - 1], coords[i - 2], b3D);

                if (Math.Abs(prog - d) < geometry.PREC)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Finds the first segment whose end chainage exceeds prog and steps along it from its
        /// start. With (0,0),(3,4), prog 2 gives (1.2,1.6). A prog at or past the total length
        /// returns the first vertex with z = 0.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double d = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    d += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (d - prog > 0)
                {
                    double d2 = prog - getProg(i - 1, b3D);
                    point3D p = new point3D(0, 0);
                    double a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    p.x = coords[i - 2].x + d2 * Math.Cos(a);
                    p.y = coords[i - 2].y + d2 * Math.Sin(a);

                    return p;
                }
            }
            return new point3D(coords[0].x, coords[0].y, 0);
        }

        /// <summary>
        /// Lists elements that start ("I." prefix) or end ("E." prefix) within prec of pt in 2D,
        /// skipping the element named excludeName. A start match is checked first, so a closed
        /// element reports only "I.".
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> result = new List<string>();

            if (!Equals(elements, null))
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement el = (csiElement)elements[i - 1];
                    if (el.Nome.Equals(excludeName)) continue;
                    el.coords = el.loadCoords(0);

                    if (el.coords[0].Equal2D(pt, prec))
                        result.Add("I." + el.getName());
                    else if (el.coords[el.coords.Length - 1].Equal2D(pt, prec))
                        result.Add("E." + el.getName());
                }

            return result.ToArray();
        }

        #endregion

        #region Vertex

        /// <summary>
        /// Object type of the vertex records created by makeVertex and listed by showVertex and
        /// drawVertex.
        /// </summary>
        public virtual int getTypeVertex()
        {
            return 154;
        }

        /// <summary>
        /// Creates one vertex record per plan vertex, named Nome.i and linked by position i.
        /// Coordinates are shifted by the reference and divided by 100, so a local x of 250 with
        /// r.x = 0 becomes 2.5.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo r = getRif();
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(component);
                v.createDataRow();
                v.setDefault();
                v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;
                v.Link = getLink();
                v.LinkPos = i.ToString();
                v.Nome = Nome + "." + i.ToString();
                v.X = (r.x + coords[i - 1].x) / 100;
                v.Y = (r.y + coords[i - 1].y) / 100;
                component.addNewObject(v);
            }
        }

        public virtual void showVertex()
        {
            // fai in modo che la finestra sia visibile senza che ci sia bisogno di tirare fuori la finestra
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCommand.TABLE;
            ac.ot_type = getTypeVertex();
            ac.title = "Vertici di " + objectGoodName() + "." + Nome;
            component.switchCommand(ac);
        }

        /// <summary>
        /// Draws the vertex records by 1-based index. Nothing is drawn with one record or none.
        /// With bOnlyInternal set, the first and last records are skipped.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int n = this.component.getDataCount(this.getTypeVertex());
            if (n <= 1) return;
            int start = 1;
            int end = n;
            if (bOnlyInternal)
            {
                start = 2;
                end = n - 1;
            }

            for (int i = start; i <= end; i++)
            {
                csiVertice v = (csiVertice)component.getObject(getTypeVertex(), i);
                v.draw(mode);
            }
        }

        #endregion

        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }

        public virtual void OnChangeBasePoint() {
            UpdateDraw = true;
        }

        /// <summary>
        /// Returns {minX, minY, maxX, maxY} of the plan vertices. With no vertices, the ±1e10 seeds
        /// remain and form an inverted box.
        /// </summary>
        public double[] getBounds() {
            double[] b = { 1e10, 1e10, -1e10, -1e10 };
            coords = loadCoords(0);
            foreach (var pt in coords) {
                if (pt.x < b[0]) b[0] = pt.x;
                if (pt.x > b[2]) b[2] = pt.x;
                if (pt.y < b[1]) b[1] = pt.y;
                if (pt.y > b[3]) b[3] = pt.y;
            }
            return b;
        }

        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }


        #region Properties
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // The write happens only if the primary-key check accepts the value. Otherwise the key
            // conflict is shown and the old name stays.
            set
            {
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))] // per abilitare il menu delle stringhe
        public string Stile
        {
            get
            {
                // Once the style list is loaded, an unknown stored style falls back to the first
                // list entry.
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                return "(non assegnato)";
            }
            set
            {
                // Changing the style redraws at once, since colour and width depend on it.
                setVar("Stile", value);
                redraw();
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Origine")]
        [Description("Origine")]
        [Category(catGenerale)]
        public string Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Recapito")]
        [Description("Recapito")]
        [Category(catGenerale)]
        public string Recapito
        {
            get { return getVarS("Recapito"); }
            set { setVar("Recapito", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]  // abilita form filterby
        [FilterColor(true)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro")]
        [Description("Diametro")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]  // abilita form expression
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]  // abilita form expression
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double X
        {
            // X, Y and Z are the first vertex of the plan polyline. With no coordinates they read
            // 0.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            // Setting X moves every vertex by the same amount, so the shape is kept. For example,
            // first x 10 set to 15 adds 5 to all x values. Nothing happens without coordinates.
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;
                // translate
                var incremento = (double)value - coords[0].x;
                foreach (point3D coord in coords)
                    coord.x += incremento;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]  // abilita form expression
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;
                // translate
                var incremento = (double)value - coords[0].y;
                foreach (point3D coord in coords)
                    coord.y += incremento;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }
        
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Z
        {
            get
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].z;
            }
            set
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return;
                if (coords.Length == 0) return;
                // translate
                var incremento = (double)value - coords[0].z;
                foreach (point3D coord in coords)
                    coord.z += incremento;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string PuntoBase
        {
            // Absolute base point: the local X/Y/Z plus the offset of the reference found at the
            // object's position, formatted with two decimals.
            get
            {
                csiRifInfo r = getRif();
                csiRifInfo r1 = getRif(r.x + X, r.y + Y);

                double xx = r1.x + X;
                double yy = r1.y + Y;
                double zz = r1.z + Z;
                string c = "(" + xx.ToString("0.00") + "," + yy.ToString("0.00") + "," + zz.ToString("0.00") + ")";
                return c;
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate
        {
            // Plan coordinates go through loadCoords and saveCoords with draw mode 0, so reads
            // also refresh the cache.
            get { return loadCoords(0); }
            set { saveCoords(0, value); }
        }

        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("CoordinateLatLng")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] CoordinateLatLng
        {
            // GIS coordinates use draw mode 10.
            get { return loadCoords(10); }
            set { saveCoords(10, value); }
        }

        /// <summary>
        /// Result fields are read-only here. They expose values already stored in the data row.
        /// </summary>
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            get { return getVarD("DH"); }
        }

        [DisplayName("Qualità")]
        [Description("Qualità")]
        [Category(catRisultati)]
        public double Qh2o
        {
            get { return getVarD("Qh2o"); }
        }

        [DisplayName("Stato")]
        [Description("Stato")]
        [Category(catRisultati)]
        public string Stato
        {
            get { return getVarS("Stato"); }
        }

        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))] // per abilitare il menu delle stringhe
        [Refresh(true, false, false)]
        public string Tipo
        {
            // A stored value that is not in the list falls back to "condotta".
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [DisplayName("Scabrezza")]
        [Description("Scabrezza della tubazione\nDipende dalla formula adottata nelle opzioni")]
        [Category(catGenerale)]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set { setVar("Ks", value); }
        }

        [DisplayName("Coeff. di perdita")]
        [Description("Coeff. di perdita")]
        [Category(catGenerale)]
        public double Kc
        {
            get { return getVarD("Kc"); }
            set { setVar("Kc", value); }
        }

        [DisplayName("Stato iniziale")]
        [Description("Stato iniziale della condotta")]
        [Category(catGenerale)]
        public string StatoIni
        {
            get { return getVarS("StatoIni"); }
            set { setVar("StatoIni", value); }
        }

        [DisplayName("Coeff.Bulk")]
        [Description("Coeff.Bulk")]
        [Category(catGenerale)]
        public double Kb { get { return getVarD("Kb"); } set { setVar("Kb", value); } }

        [DisplayName("Coeff.Wall")]
        [Description("Coeff.Wall")]
        [Category(catGenerale)]
        public double Kw { get { return getVarD("Kw"); } set { setVar("Kw", value); } }
        
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V { get { return getVarD("V"); } }

        [DisplayName("Fattore di attrito")]
        [Description("Fattore di attrito")]
        [Category(catRisultati)]
        public double Ka { get { return getVarD("Ka"); } }

        [DisplayName("Rapporto di reazione")]
        [Description("Rapporto di reazione")]
        [Category(catRisultati)]
        public double Kr { get { return getVarD("Kr"); } }
        #endregion
    }
}
