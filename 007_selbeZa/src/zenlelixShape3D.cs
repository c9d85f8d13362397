/*
 * Builds 3D solid geometry as a list of points plus four-index faces, together with pipe, wall and
 * extruded-solid records and nested child shapes, and hands it all to an IEdsCADView. The make*
 * methods fill points and faces with fixed 1-based index patterns (prism sides from a polyline, a
 * 20-segment cylinder wall, a box). The rotate, translate and scale calls only queue transform
 * operations. drawSolid draws a shape: it may recolour it through the view's colour filter, turns
 * faces and queued transforms into arrays and strings, emits the polyface and the other records,
 * restores the view's colour and then draws each child shape. Nested classes hold the per-record
 * data, and face3D can also carry its own points and draw itself as a block or a hatched polyline.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Accumulates geometry until drawSolid is called. Face vertex numbers are 1-based positions in
    /// points, so removing or reordering points changes what existing faces refer to.
    /// </summary>
    public class csiShape3D
    {
        
        /// <summary>
        /// Colour for faces added without an explicit colour, and the colour set on the view for
        /// the polyface. checkFilterColor can overwrite it during drawSolid, and the new value
        /// remains afterwards.
        /// </summary>
        public csiColor color = csiColor.foreground;
        public string link;
        public string tooltip;
        /// <summary>
        /// ot_type and objID are sent to the view through setLink during drawSolid. setLink(int,
        /// int) writes both.
        /// </summary>
        public int ot_type;
        public int objID;
        public double trasparency = 1.0;
        /// <summary>
        /// Default edge visibility for faces added through the overloads without an explicit flag,
        /// and by most make* methods.
        /// </summary>
        public bool bShowEdge = true;
        public string layer = "";

        /// <summary>
        /// Vertex list that faces refer to by 1-based position. drawSolid emits the polyface only
        /// when this list is non-empty.
        /// </summary>
        private List<point3D> points;
        private List<face3D> faces;
        private List<pipe3D> pipes;
        private List<wall3D> walls;
        private List<solidoEstruso> solidiEstrusi;
        /// <summary>
        /// Transform operations in call order. They are only turned into strings in drawSolid and
        /// passed to the view; they are never applied to points here.
        /// </summary>
        private List<trasformShape> trasforms;
        /// <summary>
        /// Child shapes, drawn recursively after this shape's own geometry.
        /// </summary>
        private List<csiShape3D> shapes;

        /// <summary>
        /// Source object for colour filtering. It is null after the parameterless constructor, and
        /// filtering then gives the not-filter colour.
        /// </summary>
        private csiObject csiObj;

        public csiShape3D()
        {
            setDefault();
        }


        public csiShape3D(csiObject csiObj)
        {
            setDefault();
            this.csiObj = csiObj;
        }


        /// <summary>
        /// Replaces every list with a new empty one and resets trasparency. Colour, link, tooltip
        /// and csiObj are left as they are.
        /// </summary>
        public void setDefault()
        {
            points = new List<point3D>();
            faces = new List<face3D>();
            pipes = new List<pipe3D>();
            walls = new List<wall3D>();
            solidiEstrusi = new List<solidoEstruso>();
            trasforms = new List<trasformShape>();
            shapes = new List<csiShape3D>();
           
            trasparency = 1.0;
        }

        public void addPoint(point3D pt)
        {
            points.Add(pt);

        }

        public void addPoint(double x1, double y1, double z1)
        {
            points.Add(new point3D(x1, y1, z1));
        }

        public void addFace(int p1, int p2, int p3, int p4, csiColor color, bool bShowEdge)
        {
            faces.Add(new face3D(p1, p2, p3, p4, color, bShowEdge));
        }

        public void addFace(int p1, int p2, int p3, int p4, csiColor color)
        {
            faces.Add(new face3D(p1, p2, p3, p4, color, this.bShowEdge));
        }

        public void addFace(int p1, int p2, int p3, int p4)
        {
            // Passes the shape's color and bShowEdge as they stand at the time of the call.
            addFace(p1, p2, p3, p4, color, this.bShowEdge);
        }


        public void addShape(csiShape3D shape)
        {
            shapes.Add(shape);
        }

        public void rotateX(double angle)
        {
            trasforms.Add(new trasformShape(trasformOp.rotateX, angle));
        }

        public void rotateY(double angle)
        {
            trasforms.Add(new trasformShape(trasformOp.rotateY, angle));
        }

        public void rotateZ(double angle)
        {
            trasforms.Add(new trasformShape(trasformOp.rotateZ, angle));
        }

        public void translate(double x, double y, double z)
        {
            trasforms.Add(new trasformShape(trasformOp.translate, x, y, z));
        }

        public void scale(double x, double y, double z)
        {
            trasforms.Add(new trasformShape(trasformOp.scale, x, y, z));
        }


        /// <summary>
        /// Drops the queued transforms only; points and faces are untouched.
        /// </summary>
        public void clearOp()
        {
            trasforms.Clear();
        }
        public void clearFaces()
        {
            faces.Clear();
        }
        /// <summary>
        /// Takes a 1-based face number, matching the numbering used elsewhere, so i = 1 removes the
        /// first face.
        /// </summary>
        public void removeFace(int i)
        {
            faces.RemoveAt(i - 1);
        }
        public void clearPoints()
        {
            points.Clear();
        }
        /// <summary>
        /// 1-based. Faces that refer to later points are not renumbered, so after a removal they
        /// refer to the next point along.
        /// </summary>
        public void removePoint(int i)
        {
            points.RemoveAt(i - 1);
        }

        public void setLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        public void setTooltip(string tooltip)
        {
            this.tooltip = tooltip;
        }

        public void setTrasparency(double trasparency)
        {
            this.trasparency = trasparency;
        }

        /// <summary>
        /// Writes the channels into the existing color object rather than assigning a new one.
        /// </summary>
        public void setColor(byte red, byte green, byte blue)
        {
            this.color.Red = red;
            this.color.Green = green;
            this.color.Blue = blue;
        }

        /// <summary>
        /// Returns the 1-based number of the stored point nearest to (point.x, point.y, z), by
        /// straight-line distance. The z argument replaces point.z, so a triangulated vertex is
        /// matched against a ring at that height. Strict &lt; keeps the first of equally near
        /// points. With no points, or all of them farther than 1E+09, it returns 1.
        /// </summary>
        public int getPointIndex(point3D point, double z)
        {
            int idx = 1;
            double minDist = 1E+09;
            for (int i = 1; i <= points.Count; i++)
            {
                double dist = Math.Sqrt(Math.Pow((point.x - points[i - 1].x), 2) + Math.Pow((point.y - points[i - 1].y), 2) + Math.Pow(z - points[i - 1].z, 2));
                if (dist < minDist)
                {
                    minDist = dist;
                    idx = i;
                }
            }
            return idx;
        }

        /// <summary>
        /// Rebuilds the shape as an axis-aligned box from the origin to (Lx, Ly, Lz). Points 1–4
        /// are the z = 0 corners, going (0,0), (Lx,0), (Lx,Ly), (0,Ly). Points 5–8 are the same
        /// corners at z = Lz, and six quads join them.
        /// </summary>
        public void makeBoxXY(double Lx, double Ly, double Lz)
        {
            points.Clear(); faces.Clear();
            addPoint(0.0, 0.0, 0.0);
            addPoint(Lx, 0, 0);
            addPoint(Lx, Ly, 0);
            addPoint(0, Ly, 0);
            addPoint(0, 0, Lz);
            addPoint(Lx, 0, Lz);
            addPoint(Lx, Ly, Lz);
            addPoint(0, Ly, Lz);
            //top
            addFace(1, 2, 3, 4);
            //button
            addFace(5, 6, 7, 8);

            //side1
            addFace(1, 5, 6, 2);

            //side2
            addFace(2, 6, 7, 3);

            //side3
            addFace(3, 7, 8, 4);

            //side4
            addFace(4, 8, 5, 1);

        }

        /// <summary>
        /// Rebuilds the shape as an open cylinder wall of radius R around the z axis, from z = 0 to
        /// z = Lz, with 20 segments and no end caps. Each ring stores n + 1 = 21 points, so the
        /// last point repeats the first at angle 2π. Points 1–21 form the bottom ring and 22–42 the
        /// top ring.
        /// </summary>
        public void makeCircleXY(double R, double Lz)
        {
            points.Clear(); faces.Clear();
            double x, y;
            double z;
            z = Lz;
            int n = 20;
            double delta = 2 * Math.PI / n;
            for (int i = 1; i <= n + 1; i++)
            {
                x = R * Math.Cos((i - 1) * delta);
                y = R * Math.Sin((i - 1) * delta);

                addPoint(x, y, 0);

            }
            for (int i = 1; i <= n + 1; i++)
            {

                x = R * Math.Cos((i - 1) * delta);
                y = R * Math.Sin((i - 1) * delta);

                addPoint(x, y, z);


            }

            // Quad i joins bottom points i and i+1 with top points n+1+i+1 and n+1+i. For i = 1
            // that is (1, 2, 23, 22), and i = 20 ends on the duplicated seam points 21 and 42.
            for (int i = 1; i <= n; i++)
            {
                faces.Add(new face3D(i, i + 1, n + 1 + i + 1, n + 1 + i, color, this.bShowEdge));
            }
        }

        /// <summary>
        /// For each consecutive pair of polyline points, adds a ring of 21 points around the first
        /// point and another around the second, then 20 quads using the same index formula as
        /// makeCircleXY. Unlike the other make* methods, it does not clear points or faces first.
        /// </summary>
        public void makeCylind(point3D[] polyline, double R)
        {
            double x, y, z;
            // sweepline
            double dx, dy, dz;
            int i;
            int np, n = 20;
            double delta = 2 * Math.PI / n;
            for (i = 2; i <= polyline.Length; i++)
            {
                x = polyline[i - 2].x;
                y = polyline[i - 2].y;
                z = polyline[i - 2].z;
                dx = polyline[i - 1].x;
                dy = polyline[i - 1].y;
                dz = polyline[i - 1].z;
                for (np = 1; np <= n + 1; np++)
                {
                    addPoint(x + R * Math.Cos((np - 1) * delta),
                        y + R * Math.Sin((np - 1) * delta),
                        z + R * Math.Sin((np - 1) * delta));
                }

                for (np = 1; np <= n + 1; np++)
                {
                    addPoint(dx + R * Math.Cos((np - 1) * delta),
                        dy + R * Math.Sin((np - 1) * delta),
                        dz + R * Math.Sin((np - 1) * delta));
                }

                for (np = 1; np <= n; np++)
                {
                    faces.Add(new face3D(np, np + 1, n + 1 + np + 1, n + 1 + np, color, this.bShowEdge));
                }

            }
        }

        /// <summary>
        /// Rebuilds the shape as a prism. The polyline as given forms points 1..n, and the same
        /// points raised by Lz form n+1..2n. Side quad i joins (i, i+1, n+i+1, n+i), so for n = 4
        /// the first is (1, 2, 6, 5).
        /// </summary>
        public void makePolylineXY(point3D[] polyline, double Lz, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            List<Polygon> poly = null;
            points.Clear(); faces.Clear();
            int nPoints;
            nPoints = polyline.Length;
            for (int i = 1; i <= nPoints; i++)
            {

                addPoint(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z));

            }
            for (int i = 1; i <= nPoints; i++)
            {

                addPoint(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z + Lz));



            }
            for (int i = 1; i < nPoints; i++)
            {

                addFace(i, i + 1, nPoints + i + 1, nPoints + i, color);


            }
            // The closing side joins the last vertex back to the first; for n = 4 it is (4, 8, 5,
            // 1).
            if (bClose)
            {
                addFace(nPoints, 2 * nPoints, nPoints + 1, 1, color);

            }
            // The triangulation is computed only for more than four vertices, and only when a cap
            // is wanted. Smaller counts use the fixed faces below.
            if (bFaceTop | bFaceBottom)
            {
                if (nPoints > 4)
                {
                    poly = Polygon.makeTriangoli(new Polygon(polyline));
                }
            }
            if (bFaceTop)
            {

                if (nPoints == 3)
                {
                    // Triangles are stored as quads whose fourth index repeats the first.
                    addFace(1, 2, 3, 1, color);

                }

                else if (nPoints == 4)
                {
                    addFace(1, 2, 3, 4, color);

                }
                else if (poly != null)
                {

                    // troppe possibilita'
                    foreach (Polygon p in poly)
                    {
                        // makeTriangoli returns coordinates rather than indices, so each triangle
                        // vertex is mapped back to a stored point by nearest match at height Lz.
                        // Pieces that are not triangles are skipped.
                        if (p.isTriangle())
                        {
                            int p1 = getPointIndex(p.vertici[0], Lz);
                            int p2 = getPointIndex(p.vertici[1], Lz);
                            int p3 = getPointIndex(p.vertici[2], Lz);
                            addFace(p1, p2, p3, p1, color);
                        }
                    }
                }
            }

            if (bFaceBottom)
            {

                if (nPoints == 3)
                {
                    // With three vertices, points 4–6 are the raised copies.
                    addFace(4, 5, 6, 4, color);
                }
                else if (nPoints == 4)
                {
                    // With four vertices, points 5–8 are the raised ring.
                    addFace(5, 6, 7, 8, color);
                }
                else if (poly != null)
                {
                    // troppe possibilita'
                    foreach (Polygon p in poly)
                    {
                        if (p.isTriangle())
                        {
                            // Same nearest-point matching as above, at height 0.
                            int p1 = getPointIndex(p.vertici[0], 0);
                            int p2 = getPointIndex(p.vertici[1], 0);
                            int p3 = getPointIndex(p.vertici[2], 0);
                            addFace(p1, p2, p3, p1, color);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Like makePolylineXY, but without triangulation. Caps exist only for 3 to 6 vertices, and
        /// other counts get sides only. The 5- and 6-vertex caps are split into two faces with edge
        /// visibility false. For n = 5 the top cap is quad (1, 2, 3, 4) plus triangle (1, 4, 5, 1).
        /// </summary>
        public void makePolyline3DXY(point3D[] polyline, double Lz, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            points.Clear(); faces.Clear();
            int nPoints;
            nPoints = polyline.Length;
            for (int i = 1; i <= nPoints; i++)
            {
                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z));
            }
            for (int i = 1; i <= nPoints; i++)
            {
                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z + Lz));
            }

            for (int i = 1; i < nPoints; i++)
            {

                faces.Add(new face3D(i, i + 1, nPoints + i + 1, nPoints + i, color, this.bShowEdge));

            }

            if (bClose)
            {
                faces.Add(new face3D(nPoints, 2 * nPoints, nPoints + 1, 1, color, this.bShowEdge));
            }


            if (bFaceTop)
            {

                if (nPoints == 3)
                {
                    faces.Add(new face3D(1, 2, 3, 1, color, this.bShowEdge));

                }

                else if (nPoints == 4)
                {
                    faces.Add(new face3D(1, 2, 3, 4, color, this.bShowEdge));

                }
                else if (nPoints == 5)
                {
                    faces.Add(new face3D(1, 2, 3, 4, color, false));
                    faces.Add(new face3D(1, 4, 5, 1, color, false));

                }
                else if (nPoints == 6)
                {
                    faces.Add(new face3D(1, 2, 3, 4, color, false));
                    faces.Add(new face3D(1, 4, 5, 6, color, false));
                }

            }

            if (bFaceBottom)
            {

                if (nPoints == 3)
                {
                    faces.Add(new face3D(4, 5, 6, 5, color, this.bShowEdge));
                }
                else if (nPoints == 4)
                {
                    faces.Add(new face3D(5, 6, 7, 8, color, this.bShowEdge));
                }
                else if (nPoints == 5)
                {
                    // For n = 5 the raised points are 6–10, and the cap is quad (6, 7, 8, 9) plus
                    // triangle (6, 9, 10, 6).
                    faces.Add(new face3D(6, 7, 8, 9, color, false));
                    faces.Add(new face3D(6, 9, 10, 6, color, false));
                }
                else if (nPoints == 6)
                {
                    // For n = 6 the raised points are 7–12, split into quads (7, 8, 9, 10) and (7,
                    // 10, 11, 12).
                    faces.Add(new face3D(7, 8, 9, 10, color, false));
                    faces.Add(new face3D(7, 10, 11, 12, color, false));
                }
            }

        }

        /// <summary>
        /// Per-vertex height variant: raised point i sits at polyline[i-1].z + Lzi[i-1], so Lzi
        /// needs at least n entries. Side and closing faces use the same numbering as the
        /// single-height overload.
        /// </summary>
        public void makePolylineXY(point3D[] polyline, double[] Lzi, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            List<Polygon> poly = null;
            points.Clear(); faces.Clear();
            int nPoints;
            nPoints = polyline.Length;
            for (int i = 1; i <= nPoints; i++)
            {

                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z));

            }
            for (int i = 1; i <= nPoints; i++)
            {

                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z + Lzi[i - 1]));



            }
            for (int i = 1; i < nPoints; i++)
            {

                faces.Add(new face3D(i, i + 1, nPoints + i + 1, nPoints + i, color, this.bShowEdge));

            }


            if (bClose)
            {
                faces.Add(new face3D(nPoints, 2 * nPoints, nPoints + 1, 1, color, this.bShowEdge));

            }

            if (bFaceTop | bFaceBottom)
            {
                if (nPoints > 4)
                {
                    poly = Polygon.makeTriangoli(new Polygon(polyline));
                }
            }
            if (bFaceTop)
            {

                if (nPoints == 3)
                {
                    faces.Add(new face3D(1, 2, 3, 1, color, this.bShowEdge));

                }

                else if (nPoints == 4)
                {
                    faces.Add(new face3D(1, 2, 3, 4, color, this.bShowEdge));

                }
                else
                {
                    foreach (Polygon p in poly)
                    {
                        if (p.isTriangle())
                        {
                            int p1 = getPointIndex(p.vertici[0], Lzi[0]);
                            int p2 = getPointIndex(p.vertici[1], Lzi[1]);
                            int p3 = getPointIndex(p.vertici[2], Lzi[1]);
                            faces.Add(new face3D(p1, p2, p3, p1, color, this.bShowEdge));
                        }
                    }
                }
            }

            if (bFaceBottom)
            {

                if (nPoints == 3)
                {
                    faces.Add(new face3D(4, 5, 6, 4, color, this.bShowEdge));
                }
                else if (nPoints == 4)
                {
                    faces.Add(new face3D(5, 6, 7, 8, color, this.bShowEdge));
                }
                else
                {
                    foreach (Polygon p in poly)
                    {
                        if (p.isTriangle())
                        {
                            int p1 = getPointIndex(p.vertici[0], 0);
                            int p2 = getPointIndex(p.vertici[1], 0);
                            int p3 = getPointIndex(p.vertici[2], 0);
                            faces.Add(new face3D(p1, p2, p3, p1, color, this.bShowEdge));
                        }
                    }

                }

            }

        }

        /// <summary>
        /// Records a pipe for drawSolid instead of adding faces. The polyline's point references
        /// are copied into the pipe's own list.
        /// </summary>
        public void makePipeXY(point3D[] polyline, double radius, string layer)
        {
            pipe3D p = new pipe3D(polyline, radius);
            p.layer = layer;
            pipes.Add(p);
        }

        /// <summary>
        /// Records a wall for drawSolid. Points and faces are not touched.
        /// </summary>
        public void makeWallXY(point3D[] polyline, double width, double height, string layer)
        {
            wall3D w = new wall3D(polyline, width, height);
            w.layer = layer;
            walls.Add(w);
           

        }

        /// <summary>
        /// Records an extruded solid for drawSolid. Points and faces are not touched.
        /// </summary>
        public void makeSolidoEstruso(point3D[] path, double tickness, string layer)
        {
            solidoEstruso S = new solidoEstruso(path, tickness);
            S.layer = layer;
            solidiEstrusi.Add(S);

        }

        /// <summary>
        /// Runs only when the view's colour filter is enabled. With no source object, or a source
        /// of another type, the shape gets the not-filter colour. Otherwise the property named by
        /// the filter is read from the source. If it parses as a double (current culture), the
        /// filter maps the number to a colour and appends the raw text to the tooltip, e.g. "
        /// [12.5]". A value that does not parse leaves color as it was.
        /// </summary>
        private void checkFilterColor(IEdsCADView cadView)
        {

            if (!cadView.checkFilterColor()) return;

            if (csiObj == null)
            {
                this.color = cadView.getNotFilterColor();
                return;
            }

            // verifica se oggetto compatibile
            if (cadView.getFilterColorObject() != csiObj.csiType())
            {
                this.color = cadView.getNotFilterColor();
                return;
            }

            // elabora il colore
            string paramName = cadView.getFilterColorParameter();
            string value = csiObj.getPropertyValue(paramName);
            double tmp = 0;

            if (double.TryParse(value,out tmp))
            {

               this.color =  cadView.getFilterColor(tmp);

                this.tooltip = this.tooltip + " [" + value + "]";

            }

        }


        /// <summary>
        /// Filtering runs first, so the polyface and the view colour use the final color. Tooltip
        /// and link are set before any geometry calls. The view's previous colour is restored
        /// before recursing into the children.
        /// </summary>
        public void drawSolid(IEdsCADView cadView)
        {

            this.checkFilterColor(cadView);


            csiColor col = cadView.getColor();
            cadView.setColor(this.color);
            csiColor c1 = cadView.getColor();

            // set faces
            int[,] faces3D = new int[this.faces.Count, 5];
            // Each row holds the four 1-based vertex numbers plus the face colour's ColorIndex.
            // Triangles keep their repeated fourth index.
            for (int i = 1; i <= this.faces.Count; i++)
            {
                faces3D[i - 1, 0] = this.faces[i - 1].p1;
                faces3D[i - 1, 1] = this.faces[i - 1].p2;
                faces3D[i - 1, 2] = this.faces[i - 1].p3;
                faces3D[i - 1, 3] = this.faces[i - 1].p4;
                faces3D[i - 1, 4] = this.faces[i - 1].color.ColorIndex;

            }

            cadView.setTooltip(this.tooltip);
            cadView.setLink(this.ot_type, this.objID);


            // tform stays null when no transforms are queued. Otherwise each queued operation
            // becomes one string, in call order.
            string[] tform = null;
            if (this.trasforms.Count > 0)
            {
                tform = new string[this.trasforms.Count];
                for (int i = 1; i <= this.trasforms.Count; i++)
                    tform[i - 1] = this.trasforms[i - 1].ToString();
            }


            if (this.points.Count > 0)
                cadView.add3DPolyface(this.points.ToArray(), faces3D, tform, this.color);

            
            // Layer switches remain on the view after these loops. A record with an empty layer is
            // drawn on whatever layer the previous record, or the caller, left active.
            foreach (pipe3D pipe in pipes)
            {
                if (!pipe.layer.Equals("")) cadView.changeLayer(pipe.layer);

                cadView.add3DPipe(pipe.getPoints(), pipe.radius);
            }

            foreach (wall3D wall in walls)
            {
                if (!wall.layer.Equals("")) cadView.changeLayer(wall.layer);

                cadView.add3DWall(wall.getPoints(), wall.width,wall.height);
            }

            foreach (solidoEstruso SE in solidiEstrusi)
            {
                
                if (!SE.layer.Equals("")) cadView.changeLayer(SE.layer);

                // The path is converted through point3D.toMatrix3D, with factor 1.0 on all three
                // axes.
                cadView.addSolidoEstruso(point3D.toMatrix3D(SE.path.ToArray(), 1.0, 1.0, 1.0), SE.tickness);
            }
            

            // Restored before the children are drawn, so each child saves and later restores the
            // caller's colour rather than this shape's.
            cadView.setColor(col);


            foreach (csiShape3D shape in this.shapes)
            {
                shape.drawSolid(cadView);
            }
        }


        /// <summary>
        /// Polyline-plus-radius record that drawSolid sends through add3DPipe.
        /// </summary>
        public class pipe3D
        {

            public List<point3D> points;
            public csiColor color = csiColor.foreground;
            public double radius;
            public string layer = "";

            public pipe3D()
            {
                points = new List<point3D>();
            }

            public pipe3D(point3D[] points, double radius)
            {
                this.radius =  radius;
                this.points = new List<point3D>();

                this.set(points);
            }

            public void set(point3D[] points)
            {
                this.points.AddRange(points);
            }

            /// <summary>
            /// Rows are (x, y, z) for each point in list order; an empty list gives a 0×3 array.
            /// </summary>
            public double[,] getPoints()
            {
                double[,] pt = new double[this.points.Count, 3];

                for (int i = 1; i <= this.points.Count; i++)
                {
                    pt[i - 1, 0] = this.points[i - 1].x;
                    pt[i - 1, 1] = this.points[i - 1].y;
                    pt[i - 1, 2] = this.points[i - 1].z;
                }

                return pt;
            }
        }


        /// <summary>
        /// Polyline with width and height that drawSolid sends through add3DWall.
        /// </summary>
        public class wall3D
        {

            public List<point3D> points;
            public csiColor color = csiColor.foreground;
            public double width;
            public double height;
            public string layer = "";

            public wall3D()
            {
                points = new List<point3D>();
            }

            public wall3D(point3D[] points, double width, double height)
            {
                this.width = width;
                this.height = height;
                this.points = new List<point3D>();

                this.set(points);
            }

            public void set(point3D[] points)
            {
                this.points.AddRange(points);
            }

            public double[,] getPoints()
            {
                double[,] pt = new double[this.points.Count, 3];

                for (int i = 1; i <= this.points.Count; i++)
                {
                    pt[i - 1, 0] = this.points[i - 1].x;
                    pt[i - 1, 1] = this.points[i - 1].y;
                    pt[i - 1, 2] = this.points[i - 1].z;
                }

                return pt;
            }
        }

        /// <summary>
        /// Path and thickness for an extruded solid; drawSolid reads path, tickness and layer.
        /// </summary>
        public class solidoEstruso
        {
            public List<point3D> path;
            public double tickness;
            public csiColor color;
            public string layer = "";

            public solidoEstruso(point3D[] path, double tickness)
            {
                this.path = new List<point3D>();
                this.path.AddRange(path);
                this.tickness = tickness;
            }
        }


        /// <summary>
        /// Used in two ways. As a shape face, p1–p4 are 1-based numbers into the owning shape's
        /// points, set by the index constructor. As a standalone face, it keeps its own points
        /// list, filled by the set* builders and drawn with drawAsBlock or drawAsPolyline. The
        /// index constructor does not create points, so the points-based members need one of the
        /// other constructors.
        /// </summary>
        public class face3D
        {
            
            public int p1;
            public int p2;
            public int p3;
            public int p4;
            public List<point3D> points;
            public string fill;
            public double hatchAngle;
            public string hatchBlock = "";
            public double hatchScale = 1;
            public csiColor color;
            public csiColor fillcolor = csiColor.foreground;
            public bool bEdgeVisible = true;
            /// <summary>
            /// The set* builders switch this to planeXY or planeYZ.
            /// </summary>
            public ViewMode position = ViewMode.view3D;
            public string layer = "";

            public face3D()
            {
                fill = "";
                points = new List<point3D>();
            }

            public face3D(point3D[] points)
            {

                fill = "";
                this.points = new List<point3D>();

                this.set(points);
            }

            public face3D(double x1, double y1, double z1,
                double x2, double y2, double z2,
                double x3, double y3, double z3,
                double x4, double y4, double z4)
            {

                fill = "";
                points = new List<point3D>();
                points.Add(new point3D(x1, y1, z1));
                points.Add(new point3D(x2, y2, z2));
                points.Add(new point3D(x3, y3, z3));
                points.Add(new point3D(x4, y4, z4));
            }


            public face3D(int p1, int p2, int p3, int p4, csiColor color, bool bEdgeVisible)
            {
                this.p1 = p1;
                this.p2 = p2;
                this.p3 = p3;
                this.p4 = p4;
                this.color = color;
                this.bEdgeVisible = bEdgeVisible;
            }

            public void set(point3D[] points)
            {
                this.points.AddRange(points);
            }

            public int getCount()
            {
                return points.Count;
            }

            public point3D getPoint(int i)
            {
                return this.points[i];
            }

            /// <summary>
            /// Rotates (x, y) by alfa radians about the origin, then shifts the result by (Ox, Oy);
            /// convY below is the matching y formula. With alfa = 90° and offset (0, 0), (B, 0)
            /// becomes (0, B).
            /// </summary>
            private double convX(double x, double y, double Ox, double Oy, double alfa)
            {
                return Ox + x * Math.Cos(alfa) - y * Math.Sin(alfa);
            }


            private double convY(double x, double y, double Ox, double Oy, double alfa)
            {
                return Oy + x * Math.Sin(alfa) + y * Math.Cos(alfa);
            }


            /// <summary>
            /// Direction, in radians via Atan2, of the XY edge from point i to point j, using
            /// 1-based numbers; z is ignored.
            /// </summary>
            private double getAngle(int i, int j)
            {
                return Math.Atan2(this.points[j - 1].y - this.points[i - 1].y, this.points[j - 1].x - this.points[i - 1].x);
            }

            /// <summary>
            /// XY length of the edge from point i to point j, with 1-based numbers; z is ignored.
            /// </summary>
            private double getDist(int i, int j)
            {
                return Math.Sqrt(Math.Pow(this.points[j - 1].x - this.points[i - 1].x, 2) + Math.Pow(this.points[j - 1].y - this.points[i - 1].y, 2));
            }

            /// <summary>
            /// Extent of the points along x. It needs at least one point, since it starts from
            /// points[0].
            /// </summary>
            private double getXDim()
            {
                double min = this.points[0].x; double max = this.points[0].x;
                foreach (point3D point in points)
                {
                    if (point.x < min) min = point.x;
                    if (point.x > max) max = point.x;
                }
                return max - min;
            }

            private double getYDim()
            {
                double min = this.points[0].y; double max = this.points[0].y;
                foreach (point3D point in points)
                {
                    if (point.y < min) min = point.y;
                    if (point.y > max) max = point.y;
                }

                return max - min;
            }

            public double getArea()
            {


                return 0;
            }

            /// <summary>
            /// Appends the four corners of a B × H rectangle at height z. The local corners (0,0),
            /// (B,0), (B,H), (0,H) are rotated by angle degrees and placed at (x, y). For x = 10, y
            /// = 5, B = 4, H = 2 and angle 0, the corners are (10,5), (14,5), (14,7), (10,7).
            /// Points already present are kept.
            /// </summary>
            public void setRectangleXY(double x, double y, double z, double B, double H, double angle)
            {
                double px, py, pz, alfa;
                alfa = angle / 180.0 * Math.PI;
                px = convX(0, 0, x, y, alfa);
                py = convY(0, 0, x, y, alfa);
                pz = z;
                points.Add(new point3D(px, py, pz));
                px = convX(B, 0, x, y, alfa);
                py = convY(B, 0, x, y, alfa);
                pz = z;
                points.Add(new point3D(px, py, pz));
                px = convX(B, H, x, y, alfa);
                py = convY(B, H, x, y, alfa);
                pz = z;
                points.Add(new point3D(px, py, pz));
                px = convX(0, H, x, y, alfa);
                py = convY(0, H, x, y, alfa);
                pz = z;
                points.Add(new point3D(px, py, pz));

                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Same footprint as setRectangleXY, but corners 1 and 4 sit at z1 and corners 2 and 3
            /// at z2, so the face slopes along the B side.
            /// </summary>
            public void setRectangleXYincl(double x, double y, double z1, double z2,
                double B, double H, double angle)
            {
                double px, py, pz, alfa;
                alfa = angle / 180.0 * Math.PI;
                px = convX(0, 0, x, y, alfa);
                py = convY(0, 0, x, y, alfa);
                pz = z1;
                points.Add(new point3D(px, py, pz));
                px = convX(B, 0, x, y, alfa);
                py = convY(B, 0, x, y, alfa);
                pz = z2;
                points.Add(new point3D(px, py, pz));
                px = convX(B, H, x, y, alfa);
                py = convY(B, H, x, y, alfa);
                pz = z2;
                points.Add(new point3D(px, py, pz));
                px = convX(0, H, x, y, alfa);
                py = convY(0, H, x, y, alfa);
                pz = z1;
                points.Add(new point3D(px, py, pz));

                position = ViewMode.planeXY;
            }


            /// <summary>
            /// Same 2D arithmetic placed in the YZ plane: rotated local x becomes y, rotated local
            /// y becomes z, and the z argument is the fixed x coordinate.
            /// </summary>
            public void setRectangleYZ(double x, double y, double z, double B, double H, double angle)
            {
                double px, py, pz, alfa;
                alfa = angle / 180.0 * Math.PI;
                py = convX(0, 0, x, y, alfa);
                pz = convY(0, 0, x, y, alfa);
                px = z;
                points.Add(new point3D(px, py, pz));
                py = convX(B, 0, x, y, alfa);
                pz = convY(B, 0, x, y, alfa);
                px = z;
                points.Add(new point3D(px, py, pz));
                py = convX(B, H, x, y, alfa);
                pz = convY(B, H, x, y, alfa);
                px = z;
                points.Add(new point3D(px, py, pz));
                py = convX(0, H, x, y, alfa);
                pz = convY(0, H, x, y, alfa);
                px = z;
                points.Add(new point3D(px, py, pz));

                position = ViewMode.planeYZ;
            }

            /// <summary>
            /// Appends 20 points at radius R, 18° apart starting at angle 0, all at height z.
            /// Unlike makeCircleXY, the first point is not repeated at the end.
            /// </summary>
            public void setCircleXY(double x, double y, double z, double R)
            {

                double px, py;
                double pz;

                pz = z;
                int n = 20;
                double delta = 2 * Math.PI / n;
                for (int i = 1; i <= n; i++)
                {
                    px = R * Math.Cos((i - 1) * delta);
                    py = R * Math.Sin((i - 1) * delta);

                    points.Add(new point3D(px, py, pz));
                }

                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Changes the point3D objects in place, so arrays whose points were passed to set or a
            /// constructor see the move too.
            /// </summary>
            public void translate(double dx, double dy, double dz)
            {
                foreach (point3D point in points)
                {
                    point.x = point.x + dx;
                    point.y = point.y + dy;
                    point.z = point.z + dz;
                }
            }

            /// <summary>
            /// Inserts the block named by fill at the first point. Width is the length of edge 1→2,
            /// height is the length of edge 2→3, and rotation is the direction of edge 1→2 in
            /// radians. Needs at least three points.
            /// </summary>
            public void drawAsBlock(IEdsCADView objdraw)
            {

                objdraw.addBlock3d(points[0].x, points[0].y, points[0].z, fill, getDist(1, 2), getDist(2, 3),
                    getAngle(1, 2), "", false);
            }

            /// <summary>
            /// Hatch settings are sent before the polyline starts. Points are then sent in list
            /// order, and bClose is passed to the view when the polyline ends.
            /// </summary>
            public void drawAsPolyline(IEdsCADView objdraw, bool bClose)
            {

                objdraw.setHatch(hatchBlock,hatchScale,hatchAngle);
                objdraw.polyline3DStart(fillcolor, fill, points.Count);
                
                foreach (point3D point in points)
                {
                    objdraw.polyline3DAdd(point.x, point.y, point.z);
                }
                                
                objdraw.polyline3DEnd(bClose);
            }



        }

        /// <summary>
        /// Holds one x, y, z triple.
        /// </summary>
        public class line3D
        {

            public double x;
            public double y;
            public double z;

            public line3D()
            {

            }

            public line3D(double x, double y, double z)
            {
                set(x, y, z);
            }

            /// <summary>
            /// Returns a new array on each call, so changing it does not affect the fields.
            /// </summary>
            public double[] get()
            {
                return new double[] { x, y, z };
            }

            public void set(double x, double y, double z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }

        }
    }
}
