/*
 * Represents a river reach as an editable polyline. Its vertices are stored in the row's
 * Coordinate field as semicolon-separated x;y;z triples and cached in coords. loadCoords parses
 * that field once and then returns the cached array, and saveCoords writes an array back and makes
 * it the cache, so every edit (move, insert, remove, reverse, rotate, expand, split) follows a
 * load, change, save pattern. The base point X, Y, Z is the first vertex, and setting it
 * translates every vertex. Absolute positions add the reference offset of the territory object
 * fetched in init, and chainage along the line is built from cumulative segment lengths.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using Newtonsoft.Json;
using selbeZa.Properties;

namespace selbeZa
{
    public class csiHECRASReach : csiObject, ICsiPolyline
    {
        /// <summary>
        /// Cached vertex array, null until loaded or saved. While it is non-null, loadCoords
        /// returns it as is, so text written straight into Coordinate with setVar is not re-read
        /// until the cache is replaced.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Property-grid category shared by Name, River and Length.
        /// </summary>
        public const string catGeneral = "A) General";

        /// <summary>
        /// Territory object fetched in init. Both getRif overloads delegate to it, so init must
        /// have run before any absolute position is computed.
        /// </summary>
        public csiTerritorio map; 
        public csiHECRASReach(csiComponent component)
            : base(component)
        {

        }

        public csiHECRASReach(csiComponent component, int index)
            : base(component, index)
        {

        }
        public csiHECRASReach(csiComponent component, int index, bool bInit)
            : base(component, index)
        {

        }

        public override void setDefault()
        {
            base.setDefault();
            // Name is written through setVar, which is why add calls createDataRow before this.
            this.Name = component.getNextName(csiType(),"Name","");
        }
        public override void init()
        {
            base.init();
            // Type 113 is the same value csiParent returns; index 1 selects the object that
            // supplies reference offsets.
            this.map = (csiTerritorio)component.getObject(113,1);
        }
        public override string language()
        {
            return "US-en";
        }

        public override string objectName()
        {
            return "HECRASReach";
        }

        public override int csiType()
        {
            return 1205;
        }

        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 1020;
        }

        public override string getName()
        {
            return this.Name;
        }
        
        public override string getPropKeyName()
        {
            return "Name";
        }


        /// <summary>
        /// Creates and registers a reach from 2D points. createDataRow comes first because
        /// saveCoords writes nothing without a row. setDefault then assigns a generated name that
        /// Name immediately replaces. The points are lifted to 3D with point3D.getList3D before
        /// they are stored.
        /// </summary>
        public static csiHECRASReach add(csiComponent component, string Name, string River, point2D[] points)
        {
            csiHECRASReach reach = new csiHECRASReach(component);

            reach.createDataRow();
            reach.setDefault();

            reach.Name = Name;
            reach.River = River;
            reach.saveCoords(0, point3D.getList3D(points));

            component.addNewObject(reach);
            return reach;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // For Name R1 and River Main this gives "R1 of Main".
            return this.Name + " of " + this.River;
        }
        /// <summary>
        /// Replaces all vertices with a two-point line built from copies of pt1 and pt2, so later
        /// changes to the arguments do not move the reach.
        /// </summary>
        public void setLine(point3D pt1, point3D pt2)
        {
            this.coords = new point3D[2];
            this.coords[0] = new point3D(pt1);
            this.coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }
        /// <summary>
        /// Translates the whole reach by pto, because each of the X, Y and Z setters shifts every
        /// vertex by its change in the first vertex.
        /// </summary>
        public virtual void changePuntoBase(point3D pto)
        {
            this.X = this.X + pto.x;
            this.Y = this.Y + pto.y;
            this.Z = this.Z + pto.z;
        }
        /// <summary>
        /// Shifts every vertex by dx, dy through the X and Y setters. Each setter saves the
        /// coordinates, and the syncronize(false)/syncronize(true) pair brackets both saves.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            this.X += dx;
            this.Y += dy;
            syncronize(true);
        }

        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);

            if (coords == null)
            {
                return;
            }

            // index is 1-based and is not range-checked, so it must lie between 1 and the vertex
            // count.
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Drops the 1-based vertex index with Polygon.removeVertex and passes the result through
        /// Polygon.trasform2Standard before saving. It works on drawmode 0 coordinates whatever
        /// view is active.
        /// </summary>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (coords == null)
            {
                return;
            }

            coords = Polygon.removeVertex(this.coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, this.coords);
        }
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                return;
            }

            // x and y arrive as absolute positions. Subtracting the territory's child offset turns
            // them into stored local values: with rif.x 500, an x of 520 is inserted at 20.
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Unlike insertVertex, the new point is an offset from the existing 1-based vertex index,
        /// and the result is saved without trasform2Standard. For example, vertex 2 at (10,4) with
        /// dx 1 and dy -2 inserts (11,2) at index 2. An out-of-range index leaves the reach
        /// unchanged.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                return;
            }

            if (index < 1 || index > coords.Length)
            {
                return;
            }
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, coords);
        }

        public virtual void invertVertex()
        {
            coords = loadCoords(0);
            // Reversing in place makes the old last vertex the first, and so also the base point
            // X, Y, Z.
            System.Array.Reverse(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Rotates the vertex list so the 1-based index becomes the first vertex, keeping cyclic
        /// order. With four vertices and index 3 the result is 3, 4, 1, 2. Every point is copied,
        /// and index 1 leaves the order unchanged.
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                return;
            }
            var listcoords = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
            {
                listcoords.Add(new point3D(coords[i - 1]));
            }
            for (int i = 1; i < index; i++)
            {
                listcoords.Add(new point3D(coords[i - 1]));
            }
            saveCoords(mode.drawmode, listcoords.ToArray());
        }

        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // Returns an empty string for every operation.
            return "";
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The shape is linked to this type and ID and drawn as an open polyline (the false
            // argument) in the foreground colour, using the local coordinates of the current
            // drawmode.
            csiShape2D shape = new csiShape2D(this);
            shape.setLink(this.csiType(), this.ID);

            shape.setTooltip(getTooltip(mode));
            shape.color = csiColor.acqua;
            shape.setPolyline("", csiColor.foreground, loadCoords(mode.drawmode), false, 0.0, "");


            return shape;
        }
        /// <summary>
        /// Starts an interactive Add command on the view with a fresh object of this type, prepared
        /// by createDataRow and setDefault. It returns false when switchCommand gives back a
        /// non-null result and true when it gives back null.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmdroad = new csiActionCommand();

            cmdroad.cmd = (int)edsCADCommand.Add;
            cmdroad.target = req.view;
            cmdroad.csiObj = component.getObject(this.csiType(), 0);
            cmdroad.csiObj.createDataRow();
            cmdroad.csiObj.setDefault();
            cmdroad.ot_type = csiType();
            cmdroad.component = this.component;
            if (component.switchCommand(req.view, cmdroad) != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one vertex per X entry from the parallel X and Y arrays after subtracting
        /// ref_base, then saves them. Y must have at least as many entries as X. It always returns
        /// true.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiRifInfo ref_base = new csiRifInfo(0, 0, 0, 1.0, 0);

            this.coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                coords[i - 1] = new point3D(X[i - 1] - ref_base.x, Y[i - 1] - ref_base.y);
            }
            saveCoords(mode.drawmode, this.coords);
            return true;
        }

        /// <summary>
        /// Returns the cache when present; otherwise it parses Coordinate. A missing or empty field
        /// returns the still-null cache, and fewer than six tokens (less than two full points)
        /// returns null. Each x;y;z triple becomes one vertex, parsed with the component culture
        /// and rounded to 6 decimals, so "0;0;0;10.5;2;0" yields (0,0,0) and (10.5,2,0).
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            if (this.coords != null)
            {
                return this.coords;
            }

            string val = getVarS("Coordinate");
            if (val == null)
            {
                return this.coords;
            }
            if (val.Equals(""))
            {
                return this.coords;
            }

            string[] points = val.Split(new char[] { ';' });
            if (points.Length < 6)
            {
                return null;
            }

            this.coords = new point3D[points.Length / 3];
            // p steps through the tokens three at a time while i counts vertices, both 1-based.
            for (int p = 1, i = 1; p <= points.Length; p += 3, i++)
            {
                double xv = Convert.ToDouble(points[p - 1], component.csiCulture);
                double yv = Convert.ToDouble(points[p], component.csiCulture);
                double zv = Convert.ToDouble(points[p + 1], component.csiCulture);
                coords[i - 1] = new point3D(Math.Round(xv, 6), Math.Round(yv, 6), Math.Round(zv, 6));
            }
            return this.coords;
        }

        /// <summary>
        /// Joins each vertex as x;y;z with semicolons, stores the result in Coordinate and then
        /// makes the passed array the cache. Without a data row nothing is written and the cache
        /// stays as it was.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (row == null)
            {
                return;
            }

            string val = "";
            for (int p = 1; p <= coords.Length; p++)
            {
                if (p > 1)
                {
                    val += ";";
                }
                val += coords[p - 1].x.ToString() + ";" + coords[p - 1].y.ToString() + ";" + coords[p - 1].z.ToString();
            }
            setVar("Coordinate", val);
            this.coords = coords;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // Copies base fields, then the source's X, Y and Z values into row variables.
            base.copyFrom(csiObj);
            csiHECRASReach reach = (csiHECRASReach)csiObj;

            setVar("X", reach.X);
            setVar("Y", reach.Y);
            setVar("Z", reach.Z);

            // The array from the source's loadCoords is saved here and becomes this object's
            // cache.
            coords = reach.loadCoords(0);
            if (coords != null)
            {
                this.saveCoords(0, coords);
                return;
            }

            // When the source has no geometry, a default line from (0,0,0) to (1000,1000,0) is
            // written between the syncronize calls and parsed back into coords.
            syncronize(false);
            setVar("Coordinate", "0;0;0;1000;1000;0");
            coords = loadCoords(0);
            syncronize(true);
        }

        /// <summary>
        /// Returns the 1-based number of a vertex within 5 units in both x and y of the cursor, or
        /// an empty string when none matches. The cursor is converted to local coordinates with the
        /// view's reference offset before the search.
        /// </summary>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            int i;
            csiObject drawObj = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawObj);

            i = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
            if (i > 0)
            {
                return i.ToString();
            }
            return "";
        }

        /// <summary>
        /// Adding this offset to local vertex coordinates gives absolute positions; both overloads
        /// need map to be set by init.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return this.map.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return this.map.getChildRif(x, y);
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Extends the base command map, keyed by title, with the reach's context commands.
        /// Dictionary.Add throws if the base map already holds one of these titles. The values -1,
        /// -2 and -3 set below are the action numbers ExecuteAction handles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> map = base.getCommands();
            if (map == null)
            {
                map = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)edsCADCommand.Properties;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Properties";
            cmd.icon = (int)csiIconGraph.Settings;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            map.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)edsCADCommand.Edit;
            cmd.cmd_cad = (int)edsCADObjCommand.Properties;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Update";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            map.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)edsCADCommand.Edit;
            cmd.cmd_cad = (int)edsCADObjCommand.Map;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Localize";
            cmd.icon = (int)csiIconGraph.Locate;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            map.Add(cmd.title, cmd);

            // The 2D editing commands are added only when View2D.Disable is false, which is also
            // the default when the value is absent.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)edsCADCommand.Edit;
                cmd.cmd_cad = (int)edsCADObjCommand.ChangeLayer;
                cmd.action = -1;
                cmd.bMultipleAction = false;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Modify shape from polyline";
                map.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj =true;
                cmd.cmd = -2;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Grow verticies";
                cmd.bRefreshView = false;
                map.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = -3;
                cmd.bRefreshView = false;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Invert Direction";
                cmd.bRefreshView = false;
                map.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)edsCADCommand.Edit;
                cmd.cmd_cad = (int)edsCADObjCommand.Divide;
                // The action number is one more than the number of commands already in the map.
                // ExecuteAction recognises Divide by its title through getCommandKey, not by this
                // number.
                cmd.action = map.Count + 1;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Divide";
                map.Add(cmd.title, cmd);
            }

            // This command is added whatever the View2D setting is.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 26;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = (int)csiIconGraph.Modify;
            cmd.title = "Modify shape from table";
            cmd.scala = 100d;
            cmd.scala2 = 1d;
            cmd.text = "metri";
            cmd.bMultipleAction = false;
            map.Add(cmd.title, cmd);

            return map;
        }

        [DescriptionAttribute("Name"),
        CategoryAttribute(csiHECRASReach.catGeneral),
        PositionAttribute(1,1,1)]
        [Json(true)]
        public string Name
        {
            get
            {
                return this.getVarS("Name");
            }

            set
            {
                this.setVar("Name", value);
            }
        }
        [DescriptionAttribute("River"),
        CategoryAttribute(csiHECRASReach.catGeneral)]
        public string River
        {
            get
            {
                return this.getVarS("River");
            }

            set
            {
                this.setVar("River", value);
            }
        }



        /// <summary>
        /// Stored row value that is read and written as given; it is not recomputed from coords,
        /// while getLunghezza measures the geometry.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Length")]
        [DescriptionAttribute("Length of the pipe"),
        CategoryAttribute(csiHECRASReach.catGeneral)]
        public double Length
        {
            get
            {
                return this.getVarD("Length");
            }

            set
            {
                this.setVar("Length", value);
            }
        }


        public virtual double getLunghezza()
        {
            return this.getLunghezza(true);
        }
        /// <summary>
        /// Sums the straight segment lengths between consecutive vertices, adding the z difference
        /// when b3D is true. For (0,0,0), (3,4,0), (3,4,12) it gives 17 in 3D and 5 in 2D. It
        /// returns 0 with no coordinates or a single vertex.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            double length = 0;

            if (this.coords == null) this.coords = loadCoords(0);

            if (this.coords == null)
            {
                return length;
            }
            for (int i = 1; i < this.coords.Length; i++)
            {
                if (b3D)
                {
                    length = length + Math.Sqrt(Math.Pow(this.coords[i].y - this.coords[i - 1].y, 2) + Math.Pow(this.coords[i].x - this.coords[i - 1].x, 2) + Math.Pow(this.coords[i].z - this.coords[i - 1].z, 2));
                }
                else
                {
                    length = length + Math.Sqrt(Math.Pow(this.coords[i].y - this.coords[i - 1].y, 2) + Math.Pow(this.coords[i].x - this.coords[i - 1].x, 2));
                }
            }
            return length;
        }

        /// <summary>
        /// Copies each point's x and y into parallel arrays for geometry.calcGeometriaPolilinea,
        /// leaving z out. Null input returns null.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (points == null)
            {
                return null;
            }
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
        /// The coords argument is overwritten by loadCoords(0), so the cached geometry is what gets
        /// searched. Returns the 1-based index of the first vertex within eps of (x, y) in x and in
        /// y separately, which is a square window rather than a circle. Returns 0 when no vertex
        /// matches.
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            coords = loadCoords(0);
            if (coords == null || coords.Length == 0)
            {
                return 0;
            }

            for (int i = 1; i <= coords.Length; i++)
            {
                double dx = Math.Abs(coords[i - 1].x - x);
                double dy = Math.Abs(coords[i - 1].y - y);
                if (dx <= eps && dy <= eps)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Also searches loadCoords(0) instead of the argument. Returns the 1-based index of the
        /// closest vertex by geometry.getDist, keeping the earlier vertex on ties, or 0 when there
        /// are no vertices.
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            coords = loadCoords(0);
            if (coords == null || coords.Length == 0)
            {
                return 0;
            }

            point3D caso = new point3D(x, y, 0);

            int pos = 1;
            double ro = geometry.getDist(caso, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double ro1 = geometry.getDist(caso, coords[i - 1], true);
                if (ro1 < ro)
                {
                    ro = ro1;
                    pos = i;
                }
            }
            return pos;
        }
        /// <summary>
        /// With bLocal the point is already local. Otherwise the view's reference offset is
        /// subtracted first, so rif.x 1000 and x 1012 search at local 12.
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)
            {
                return getNearestVertex(coords, x, y);
            }

            csiObject drawObj = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawObj);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }
        /// <summary>
        /// Estimates a point's chainage from its nearest vertex: that vertex's 2D chainage from
        /// getProg, plus the point's distance to it times the cosine of the angle
        /// geometry.calcAngle gives for a neighbouring segment. Returns 0 when there are no
        /// vertices.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double prog = 0;
            int p = this.getNearestVertex(mode, this.loadCoords(mode.drawmode), x, y, bLocal);

            if (p == 0)
            {
                return prog;
            }

            double dist = geometry.getDist(x, y, this.coords[p - 1].x, this.coords[p - 1].y);
            double teta = 0;
            // The first vertex uses the segment to the next vertex, the last uses the segment back
            // to the previous one, and an inner vertex uses whichever neighbour lies closer to the
            // point.
            if (p == 1)
            {
                teta = geometry.calcAngle(this.coords[p - 1].x, this.coords[p - 1].y, this.coords[p].x, this.coords[p].y);
                prog = this.getProg(p, false) + dist * Math.Cos(teta);
            }
            else
                if (p == this.getNumVertex())
                {
                    teta = geometry.calcAngle(this.coords[p - 1].x, this.coords[p - 1].y, this.coords[p - 2].x, this.coords[p - 2].y);
                    prog = this.getProg(p, false) + dist * Math.Cos(teta);
                }
                else
                {
                    double dist1 = geometry.getDist(x, y, this.coords[p - 2].x, this.coords[p - 2].y);
                    double dist2 = geometry.getDist(x, y, this.coords[p].x, this.coords[p].y);
                    if (dist2 < dist1)
                    {
                        teta = geometry.calcAngle(this.coords[p - 1].x, this.coords[p - 1].y, this.coords[p].x, this.coords[p].y);
                    }
                    else
                    {
                        teta = geometry.calcAngle(this.coords[p - 1].x, this.coords[p - 1].y, this.coords[p - 2].x, this.coords[p - 2].y);
                    }
                    prog = this.getProg(p, false) + dist * Math.Cos(teta);
                }

            return prog;
        }

        /// <summary>
        /// Splits at 1-based vertex i. A clone gets vertices i to the end and is registered as a
        /// new object, while this reach keeps 1 to i, so vertex i belongs to both. With five
        /// vertices and i = 3, the clone gets 3, 4, 5 and this keeps 1, 2, 3. The clone must be a
        /// csiElement for the cast to succeed.
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiElement e = (csiElement)clone();
            if (e != null)
            {
                e.setDefault();
                e.copyFrom(this);
                // The clone's coords are set directly from this reach's geometry before they are
                // trimmed and saved.
                e.coords = this.loadCoords(mode.drawmode);

                List<point3D> newlist = new List<point3D>();


                for (int o = i; o <= e.coords.Length; o++)
                {
                    newlist.Add(new point3D(e.coords[o - 1]));
                }

                e.saveCoords(mode.drawmode, newlist.ToArray());
                component.addNewObject(e);


                newlist.Clear();
                for (int o = 1; o <= i; o++)
                {
                    newlist.Add(new point3D(coords[o - 1]));
                }
                this.saveCoords(mode.drawmode, newlist.ToArray());
            }

        }

        /// <summary>
        /// Compares only x and y with the first vertex, with a tolerance of 0.01 on each axis. An
        /// empty reach never matches.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double eps = 0.01;
            coords = loadCoords(0);
            if (coords == null || coords.Length == 0)
            {
                return false;
            }
            if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same test as isStartVertex, made against the last vertex.
        /// </summary>
        public bool isEndVertex(double x, double y)
        {
            double eps = 0.01;
            coords = loadCoords(0);
            if (coords == null || coords.Length == 0)
            {
                return false;
            }
            if (Math.Abs(coords[coords.Length - 1].x - x) > eps || Math.Abs(coords[coords.Length - 1].y - y) > eps)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns a direction in degrees at 1-based vertex i. thetaPrec is the incoming segment
        /// from vertex i-1, computed only when i is neither first nor last. thetaFinal is the
        /// outgoing segment to i+1 when one exists. For (0,0), (1,0), (1,1) and i = 2, thetaPrec is
        /// 0 and thetaFinal 90, so pos 0 and pos 3 both give 90.
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            double thetaPrec = 0;
            double thetaFinal = 0;

            if (this.coords == null) this.coords = loadCoords(0);

            if (i > 1 && this.coords.Length >= i + 1)
            {
                thetaPrec = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x) * 180 / Math.PI;
            }
            if (i < this.coords.Length)
            {
                thetaFinal = Math.Atan2(this.coords[i].y - this.coords[i - 1].y, this.coords[i].x - this.coords[i - 1].x) * 180 / Math.PI;
            }

            // pos 0 returns the first nonzero of the two angles, pos 1 and 2 return each one, pos
            // 3 returns their difference, and any other pos returns 0.
            if (pos == 0)
            {
                // An angle of exactly 0 counts as absent here, so a horizontal incoming segment
                // falls through to thetaFinal.
                if (thetaPrec != 0)
                {
                    return thetaPrec;
                }
                if (thetaFinal != 0)
                {
                    return thetaFinal;
                }

                return 0;
            }

            if (pos == 1)
            {
                return thetaPrec;
            }

            if (pos == 2)
            {
                return thetaFinal;
            }

            if (pos == 3)
            {
                return (thetaFinal - thetaPrec);
            }

            return 0;
        }

        /// <summary>
        /// These accessors load coords on demand and return null, or 0 for getNumVertex, when
        /// nothing is stored.
        /// </summary>
        public point3D getFirstVertex()
        {
            if (this.coords == null) this.coords = loadCoords(0);

            if (this.coords == null)
            {
                return null;
            }
            return this.coords[0];
        }
        public point3D getLastVertex()
        {
            if (this.coords == null) this.coords = loadCoords(0);

            if (this.coords == null)
            {
                return null;
            }
            return this.coords[this.coords.Length - 1];
        }
        /// <summary>
        /// i is 1-based and is not range-checked.
        /// </summary>
        public point3D getVertex(int i)
        {
            if (this.coords == null) this.coords = loadCoords(0);

            if (this.coords == null)
            {
                return null;
            }
            return this.coords[i - 1];
        }
        public int getNumVertex()
        {
            if (this.coords == null) this.coords = loadCoords(0);

            if (this.coords == null)
            {
                return 0;
            }
            return this.coords.Length;
        }

        /// <summary>
        /// Empty here. expandVertex calls it after saving and passes the vertex count from before
        /// expansion.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }
        /// <summary>
        /// Inserts the 3D midpoint of every segment, so n vertices become 2n-1: (0,0,0), (4,2,0)
        /// becomes (0,0,0), (2,1,0), (4,2,0). The original point objects are reused and only the
        /// midpoints are new.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> newlist = new List<point3D>();
            coords = loadCoords(0);
            int numVertexBefore = coords.Length;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D pt1 = coords[i - 1];
                    point3D pt2 = coords[i];
                    point3D middle = new point3D((pt1.x + pt2.x) / 2.0, (pt1.y + pt2.y) / 2.0, (pt1.z + pt2.z) / 2.0);
                    newlist.Add(pt1);
                    newlist.Add(middle);
                }
                else
                {
                    newlist.Add(coords[i - 1]);
                }
            }
            saveCoords(0, newlist.ToArray());
            onExpandVertex(numVertexBefore);
        }

        /// <summary>
        /// Returns the chainage of 1-based vertex v, the sum of segment lengths from the first
        /// vertex up to it. For (0,0), (3,4), (6,8), v = 1 gives 0 and v = 3 gives 10. A v outside
        /// the range sums the whole line.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double prog = 0;
            if (this.coords == null) this.coords = loadCoords(0);

            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                {
                    prog += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
                }
                if (i == v)
                {
                    break;
                }
            }
            return prog;
        }
        /// <summary>
        /// Returns the first 1-based vertex whose chainage is within geometry.PREC of prog, or 0.
        /// It reads the coords field without loading it, so coords must already be set.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            double progVertex = 0;
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                {
                    progVertex += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
                }
                if (Math.Abs(prog - progVertex) < geometry.PREC)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Finds the first vertex whose chainage exceeds prog, then moves from that segment's start
        /// vertex along its direction by the remaining distance, in the plane. For (0,0), (10,0),
        /// (10,10) and prog 15, vertex 3 is reached at chainage 20, and dist = 15 - 10 = 5 along a
        /// 90 degree segment gives (10,5). Like getVertexByProg, it uses coords without loading
        /// them.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double progVertex = 0;
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                {
                    progVertex += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
                }
                if (progVertex - prog > 0)
                {
                    double dist = prog - getProg(i - 1, b3D);
                    point3D pt = new point3D(0, 0);
                    double teta = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x);
                    pt.x = this.coords[i - 2].x + dist * Math.Cos(teta);
                    pt.y = this.coords[i - 2].y + dist * Math.Sin(teta);
                    return pt;
                }
            }
            // A prog equal to or beyond the total length returns the first vertex, with z set to
            // 0.
            return new point3D(this.coords[0].x, this.coords[0].y, 0);
        }

        /// <summary>
        /// Lists the elements whose start (prefix I.) or end (prefix E.) lies within prec of pt in
        /// the plane, skipping the element whose Nome equals excludeName. An element touching at
        /// both ends is reported once, as I. Every entry must be a csiElement with at least one
        /// vertex, and a null array yields an empty result.
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> converg = new List<string>();

            if (elements != null)
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement elem = (csiElement)elements[i - 1];
                    if (!elem.Nome.Equals(excludeName))
                    {
                        elem.coords = elem.loadCoords(0);
                        if (elem.coords[0].Equal2D(pt, prec))
                        {
                            converg.Add("I." + elem.getName());
                        }
                        else
                            if (elem.coords[elem.coords.Length - 1].Equal2D(pt, prec))
                            {
                                converg.Add("E." + elem.getName());
                            }
                    }
                }
            }
            return converg.ToArray();
        }

        /// <summary>
        /// Object type of the vertex records that makeVertex creates and that showVertex and
        /// drawVertex list and draw.
        /// </summary>
        public virtual int getTypeVertex()
        {
            return 154;
        }
        /// <summary>
        /// Creates one vertex record per polyline vertex, linked to this reach, with LinkPos set to
        /// its 1-based position and the name Name.i. Its X and Y are the absolute position (offset
        /// plus local coordinate) divided by 100, so rif.x 1000 and local x 250 give 12.5.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = this.getRif();
            coords = this.loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(component);
                v.createDataRow();
                v.setDefault();
                v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;
                v.Link = this.getLink();
                v.LinkPos = i.ToString();
                v.Nome = this.Name + "." + i.ToString();
                v.X = (rif.x + coords[i - 1].x) / 100.0;
                v.Y = (rif.y + coords[i - 1].y) / 100.0;
                component.addNewObject(v);
            }
        }
        /// <summary>
        /// Opens the list of records of the vertex type through a Show command whose title joins
        /// the object name and the reach name.
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)edsCADCommand.Show;
            cmd.ot_type = getTypeVertex();
            cmd.title = "Vertici di " + objectName() + "." + this.Name;
            component.switchCommand(cmd);
        }

        /// <summary>
        /// Draws stored objects of the vertex type by index; with one or none it draws nothing.
        /// bOnlyInternal skips the first and last, so five records draw 2 to 4. Every object of
        /// that type in the component is drawn, without filtering by Link.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int count = component.getDataCount(getTypeVertex());
            if (count <= 1)
            {
                return;
            }

            int a = 1;
            int b = count;
            if (bOnlyInternal)
            {
                a = 2;
                b = count - 1;
            }

            for (int i = a; i <= b; i++)
            {
                ((csiVertice)component.getObject(getTypeVertex(), i)).draw(mode);
            }

        }


        public override point3D getBasePoint()
        {

            // The base point is the first vertex, read through X, Y and Z.
            return new point3D(X, Y, Z);
        }

        /// <summary>
        /// Viene richiamata ogni volta che cambia il punti base
        /// Utilizzata dagli elementi che ascoltano il cambiamento del punto base
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            this.UpdateDraw = true;
        }
        /// <summary>
        /// Returns [minX, minY, maxX, maxY] of the local vertices. It starts from 1e10 and -1e10 so
        /// any real coordinate replaces them, and an empty array returns those starting values
        /// unchanged.
        /// </summary>
        public double[] getBounds()
        {
            double[] bound = new double[] { 1e10, 1e10, -1e10, -1e10 };
            coords = this.loadCoords(0);
            foreach (point3D p in coords)
            {
                if (p.x < bound[0]) bound[0] = p.x;
                if (p.x > bound[2]) bound[2] = p.x;
                if (p.y < bound[1]) bound[1] = p.y;
                if (p.y > bound[3]) bound[3] = p.y;
            }
            return bound;
        }
        /// <summary>
        /// Viene richiamata ogni volta che cambia il punti base
        /// Utilizzata dagli elementi che ascoltano il cambiamento del punto base
        /// </summary>
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            this.UpdateDraw = true;
        }


        #region PROPERTIES
        /// <summary>
        /// Reading returns the first vertex's x, or 0 when there are no vertices. Setting moves the
        /// whole reach by the difference from that x, so with (10,5) and (20,5), X = 30 shifts both
        /// by 20 to (30,5) and (40,5). The setter then saves and calls OnChangeBasePoint.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DecimalAttribute(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DescriptionAttribute("Coordinata relativa X del punto base"),
        CategoryAttribute("B) Posizione"),
        PositionAttribute(0, -1, 0),
        ExtendedAttribute(true)]
        public double X
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0)
                {
                    return 0;
                }
                return coords[0].x;
            }

            set
            {
                if (coords == null)
                {
                    coords = loadCoords(0);
                }
                if (coords == null)
                {
                    return;
                }
                if (coords.Length == 0)
                {
                    return;
                }
                double xv = ((double)value) - coords[0].x;

                foreach (point3D p in coords)
                {
                    p.x += xv;
                }
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }


        /// <summary>
        /// Same as X, on the y axis.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DecimalAttribute(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DescriptionAttribute("Coordinata relativa Y del punto base"),
        CategoryAttribute("B) Posizione"),
        PositionAttribute(0, -1, 0),
        ExtendedAttribute(true)]
        public double Y
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0)
                {
                    return 0;
                }
                return coords[0].y;
            }

            set
            {
                if (coords == null)
                {
                    coords = loadCoords(0);
                }
                if (coords == null)
                {
                    return;
                }
                if (coords.Length == 0)
                {
                    return;
                }
                double yv = ((double)value) - coords[0].y;


                foreach (point3D p in coords)
                {
                    p.y += yv;
                }
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Same as X, on the z axis.
        /// </summary>
        [DescriptionAttribute("Coordinata relativa Z del punto base"),
        CategoryAttribute("B) Posizione"),
        PositionAttribute(0, -1, 0),
        ExtendedAttribute(true)]
        public double Z
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0)
                {
                    return 0;
                }
                return coords[0].z;
            }

            set
            {
                if (coords == null)
                {
                    coords = loadCoords(0);
                }
                if (coords == null)
                {
                    return;
                }
                if (coords.Length == 0)
                {
                    return;
                }
                double zv = ((double)value) - coords[0].z;

                foreach (point3D p in coords)
                {
                    p.z += zv;
                }
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Absolute base point as text. The child offset from getRif() only locates the absolute
        /// position passed to getRif(x, y), and that second offset is what is added to X, Y and Z.
        /// Each value is printed with two decimals in the current culture.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DescriptionAttribute("Coordinate assolute del punto base"),
        CategoryAttribute("B) Posizione"),
        PositionAttribute(0, -1, 0),
        ExtendedAttribute(true),
        Browsable(false)]
        public string PuntoBase
        {
            get
            {
                csiRifInfo rif = getRif();
                csiRifInfo rif3D = getRif(X + rif.x, Y + rif.y);

                double x = rif3D.x + X;
                double y = rif3D.y + Y;
                double z = rif3D.z + Z;

                return "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
            }
        }

        /// <summary>
        /// Read-only, JSON-marked view of the drawmode 0 vertices; when the cache is set it returns
        /// the cached array itself.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DescriptionAttribute("Coordinate"),
        CategoryAttribute("C) Geometria"),
        PositionAttribute(0, 1, 0),
        ExtendedAttribute(true)]
        [Json(true)]
        public point3D[] Coordinate
        {
            get
            {
                return loadCoords(0);
            }
        }
        #endregion

        #region ACTIONS
        /// <summary>
        /// Dispatches context commands. Divide is recognised by the title getCommandKey returns for
        /// the action, and the others by action number. Anything unhandled, including Divide with
        /// an empty param3, goes to base.ExecuteAction.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (this.component.getCommandKey(getCommands(), action).Equals("Divide"))
            {
                // A split needs an inner vertex, so a reach with fewer than three vertices only
                // shows a message.
                if (this.getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }
                // param3 carries the picked local point as "x;y", parsed with the current culture,
                // and the reach is split at the vertex nearest to it.
                if (!param3.Equals(""))
                {
                    string[] xy = param3.Split(new char[] { ';' });
                    if (xy.Length == 2)
                    {
                        int p = this.getNearestVertex(coords, Convert.ToDouble(xy[0]), Convert.ToDouble(xy[1]));
                        if (p >= 1)
                        {
                            this.splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), p);
                            return true;
                        }
                    }
                    return true;
                }
            }
            else
            {
                // Action 99 returns false without calling the base handler.
                if (action == 99)
                {
                    return false;
                }
                // Action -1 stores param3 unparsed as the new Coordinate text.
                if (action == -1)
                {
                    setVar("Coordinate", param3);
                    return true;
                }
                // Actions -2 and -3 edit the geometry and then request a redraw of this object
                // only.
                if (action == -2)
                {
                    expandVertex();
                    csiActionCommand.Redraw(component, sender, csiType(), ID,false);

                    return true;
                }
                if (action == -3)
                {
                    this.invertVertex();
                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                    return true;
                }
                // Action -4 clears every vertex record, rebuilds them from this reach and shows
                // their list.
                if (action == -4)
                {
                    component.clearData(getTypeVertex());
                    makeVertex();
                    showVertex();

                    return true;
                }

            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        /// <summary>
        /// Draws on this object's own layer: the layer is created and made current, linked
        /// references are drawn, and the shape is drawn only in drawmode 0 with the view's draw
        /// object as reference. The previous layer is restored last so that later drawing does not
        /// land on this layer.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject map = this.component.getDrawObject(mode.view);

            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(this.getLayerName(mode));

            //Collegamenti
            component.drawReferences(mode, this.getLink());

            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(map);
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null)
                {
                    shape.draw(mode.cadView());
                }
            }

            mode.view.changeLayer(oldlayer);
        }

    }
}
