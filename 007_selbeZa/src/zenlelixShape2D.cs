/*
 * Models a 2D drawing entity and renders it through an IEdsCADView. Its primary form is a block
 * insert (single, clipped, repeated along a path, in a row or on a grid), a polyline or a
 * multiline, and it also holds lists of detail primitives. Callers configure it with the set*
 * methods, attach details with the add* methods, which pass coordinates through the auxiliary
 * frame auxRif, and may move it with translate or rotate. draw emits the primary geometry, then
 * builds a reference frame from the block insertion point or the first vertex. It draws each
 * detail group with localRif temporarily set to that frame, so convX/convY map detail coordinates
 * into it. Around many emitted entities the view's color, pen, fill or layer is changed and then
 * put back.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Every field is public, and the add* and translate methods change objects in place, so a
    /// shape and its detail objects are state shared between the code that builds it and draw.
    /// </summary>
    public class csiShape2D
    {
        /// <summary>
        /// Selects the block path in draw when qualitymode is 0. In translate and rotate it makes
        /// X, Y and angle the placement instead of the points list.
        /// </summary>
        public bool bBlock = false;
        /// <summary>
        /// drawAsBlock only places it when it names an existing file or equals VDDIM_DEFAULT; for
        /// any other value that call returns without drawing.
        /// </summary>
        public string blockName = "";
        /// <summary>
        /// Stored in degrees; drawAsPolyline converts it to radians for setHatch.
        /// </summary>
        public double hatchAngle = 0;
        /// <summary>
        /// Together with bBlock, routes draw to drawAsMultiBlock, which repeats blockName along
        /// points, in a row set by ne/de, or on the nx by ny grid.
        /// </summary>
        public bool bMultiBlock = false;


        public string link;
        /// <summary>
        /// Set by the set methods; draw passes it to drawAsPolyline or drawAsMultiline as the
        /// closing flag.
        /// </summary>
        public bool bClose = true;

        /// <summary>
        /// Fill pattern name given to the polyline and multiline starts. addCircle and addArc copy
        /// it, with fillcolor and fillTrasparency, into each new circle or arc at the moment it is
        /// added.
        /// </summary>
        public string fillmode = "";
        public csiColor fillcolor = csiColor.foreground;
        public int fillTrasparency = 255;
        /// <summary>
        /// Defaults to true, so a shape whose points were set without setPolyline, setRectangle or
        /// setRectangleByCenter is drawn through drawAsMultiline.
        /// </summary>
        public bool bMultiline = true;
        public string MLStyle = "";

        /// <summary>
        /// Empty means the current layer is used; otherwise the draw methods switch to this layer
        /// and switch back afterwards.
        /// </summary>
        public string layer = "";
        
        /// <summary>
        /// checkFilterColor may append the filtered property value to it.
        /// </summary>
        public string tooltip; //tooltip per oggetto al mouse-over;


        /// <summary>
        /// Passed to cadView.setLink for the primary geometry and for details without their own
        /// link; addAuxiliaryBlock copies both values into each child block.
        /// </summary>
        public int ot_type;
        public int objID;

        /// <summary>
        /// Vertices of the polyline or multiline, or the path of a multi-block. setPolyline,
        /// setMultiline and setPolyBlock fill it with new point3D objects, while translate and
        /// rotate edit those point objects in place.
        /// </summary>
        public List<point3D> points = new List<point3D>();
        /// <summary>
        /// Passed with the closing flag to polyline3DEnd and multiline3DEnd.
        /// </summary>
        public int SplineFlag = 0;
        public string hatchBlock = "";
        public double hatchScale = 1;

        /// <summary>
        /// Block insertion point. drawAsBlock maps X and Y through localRif, and draw uses X, Y, Z
        /// as the detail frame origin when the shape is a block.
        /// </summary>
        public double X = 0, Y = 0, Z = 0; 
        /// <summary>
        /// Block x and y scales. Ly is also the pen width in drawAsPolyline and drawAsMultiline,
        /// and drawAsMultiBlock overwrites Lx with each segment length.
        /// </summary>
        public double Lx = 1, Ly = 1;
        /// <summary>
        /// Grid used by drawAsMultiBlock when points is empty and ne is 0: nx columns spaced dx
        /// apart and ny rows spaced dy apart.
        /// </summary>
        public int nx = 0, ny = 0;
        public double dx = 0, dy = 0;
        /// <summary>
        /// Row of ne copies, each de further along angle; when ne is positive it is drawn instead
        /// of the grid.
        /// </summary>
        public int ne = 0;
        public double de = 0;

        /// <summary>
        /// checkFilterColor may replace it just before drawing when the view's color filter is on.
        /// </summary>
        public csiColor color = csiColor.foreground;
        /// <summary>
        /// Held in degrees by rotate, setBlock and the block draw path, which convert it with
        /// PI/180.
        /// </summary>
        public double angle = 0;

        public PenStyle ps;

        /// <summary>
        /// Emitted with addAttrib right after the insert in drawAsBlock; addAttribute throws on a
        /// name that is already present.
        /// </summary>
        public Dictionary<string, string> Attributes;
        /// <summary>
        /// Child shapes drawn by draw in this shape's frame. addAuxiliaryAttribute,
        /// translateAuxiliaryBlock and rotateAuxiliaryBlock act only on the last one added.
        /// </summary>
        public List<csiShape2D> AuxiliaryBlocks;
        public List<line2D> Lines;
        public List<circle2D> Circles;
        public List<arc2D> Arcs;
        public List<text2D> Texts;
        public List<mtext2D> MTexts;
        public List<leader2D> Leaders;
        public List<rect2D> Rectangles;
        public List<misure2D> Misures;
        public List<pline2D> Plines;

        /// <summary>
        /// Frame that convX/convY apply at draw time, with alfa in radians. draw sets it for each
        /// detail group and sets x, y and alfa back to zero afterwards, and a parent sets it on
        /// each auxiliary block before drawing that block.
        /// </summary>
        csiRifInfo localRif;
        /// <summary>
        /// Frame applied by the add* methods when a detail is recorded, so details can be described
        /// in a sub-frame. It is set through setAuxiliaryRif, with alfa in radians.
        /// </summary>
        csiRifInfo auxRif;
        /// <summary>
        /// When present, checkFilterColor reads its type and a property value to choose the draw
        /// color.
        /// </summary>
        public csiObject csiObj;//oggetto associato

        /// <summary>
        /// Clip outline for drawAsBlock; null means an unclipped insert. setBlockClipped stores the
        /// caller's array itself, not a copy.
        /// </summary>
        private point3D[] boundary;


        

        /// <summary>
        /// Without csiObj, an active color filter gives this shape the not-filter color.
        /// </summary>
        public csiShape2D()
        {
            setDefault();
        }

        public csiShape2D(csiObject csiObj)
        {
            setDefault();
            this.csiObj = csiObj;
        }

        /// <summary>
        /// Also resets an existing shape. It replaces every detail list and both frames and clears
        /// the clip boundary, but leaves points, the block fields and the colors as they are.
        /// </summary>
        public void setDefault()
        {
            Attributes  = new Dictionary<string,string>();
            AuxiliaryBlocks = new List<csiShape2D>();
            Lines = new List<line2D>();
            Circles = new List<circle2D>();
            Arcs = new List<arc2D>();
            Rectangles = new List<rect2D>();
            Misures = new List<misure2D>();
            Texts = new List<text2D>();
            MTexts = new List<mtext2D>();
            Leaders = new List<leader2D>();
            Plines = new List<pline2D>();

            localRif = new csiRifInfo(0, 0, 0, 1, 0);
            auxRif = new csiRifInfo(0,0,0,1, 0);

            boundary = null;
        }

        #region datafun

        /// <summary>
        /// Detail segment in shape-local coordinates. draw maps both ends through convX/convY and,
        /// when link is non-empty, uses it instead of the shape's ot_type/objID.
        /// </summary>
        public class line2D
        {
            /// <summary>
            /// When true, draw calls sendToBack right after adding this line.
            /// </summary>
            public bool bSfondo;
            public string label;
            public double x1, y1;
            public double x2, y2;
            public PenStyle ps;
            public csiColor color = csiColor.foreground;
            public string link = "";
            public string layer = "";


            public line2D()
            {
               
            }

            public line2D(double x1, double y1, double x2, double y2, PenStyle ps, string label, csiColor color, string link, string layer)
            {
                this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
                this.ps = ps;
                this.label = label;
                this.color = color;
                this.link = link;
                this.layer = layer;
            }

            public retta getRetta()
            {
                return new retta(x1, y1, x2, y2,true);
            }

            public point3D getP1()
            {
                return new point3D(x1, y1);
            }

            public point3D getP2()
            {
                return new point3D(x2, y2);
            }
        }

        /// <summary>
        /// Detail circle. addCircle overwrites Hatch, fillColor and fillTrasparency from the owning
        /// shape, draw sets the fill only when Hatch is non-empty, and the radius is drawn
        /// unscaled.
        /// </summary>
        public class circle2D
        {
            public string label;
            public double x, y, r;
            public PenStyle ps;
            public double aHatch; //angolo di rotazione del riempimento, in deg
            public csiColor color = csiColor.foreground;
            public string Hatch = "VUOTO";
            public csiColor fillColor = csiColor.foreground;
            public int fillTrasparency = 255;
            public double sHatch = 1; //scala del riempimento


            public circle2D()
            {
                
            }

            public circle2D(double x, double y, double r, PenStyle ps, string label, csiColor color)
            {
                this.x = x; this.y = y;
                this.r = r;
                this.ps = ps;
                this.label = label;
                this.color = color;
            }
        }

        /// <summary>
        /// The center goes through the frame, while ai and af go to addArc as stored and do not
        /// include the frame rotation.
        /// </summary>
        public class arc2D
        {
            public string label;
            public double x, y, r;
            public double ai, af; //angoli da 0 a 360 gradi
            public PenStyle ps;
            public double aHatch; //angolo di rotazione del riempimento, in deg
            public csiColor color = csiColor.foreground;
            public string Hatch = "VUOTO";
            public csiColor fillColor = csiColor.foreground;
            public int fillTrasparency = 255;
            public double sHatch = 1; //scala del riempimento


            public arc2D()
            {
                
            }

            public arc2D(double x, double y, double r, double ai, double af, PenStyle ps, string label, csiColor color)
            {
                this.x = x; this.y = y; this.r = r;
                this.ai = ai; this.af = af;
                this.ps = ps;
                this.label = label;
                this.color = color;
            }
        }

        /// <summary>
        /// Single-line text. draw sets rotation, color and justification on the view for each one
        /// and maps only x and y through the frame.
        /// </summary>
        public class text2D
        {
            public string label; //testo
            public double x, y, h, alfa; //posizione, altezza, rotazione(0=left, 90 = up, 180 = right, 270 = down)
            public csiColor color = csiColor.foreground;
            public HTextJustifyStyle hj = HTextJustifyStyle.left;
            public VTextJustifyStyle vj = VTextJustifyStyle.baseline;
            public string layer = "";



            public text2D()
            {
                
            }

            public text2D(double x, double y, string label, double h, double alfa, string layer)
            {
                this.x = x; this.y = y;
                this.label = label;
                this.h = h; this.alfa = alfa;
                this.layer = layer;
            }
        }

        /// <summary>
        /// Multiline counterpart of text2D, drawn with addMText and without any justification
        /// settings.
        /// </summary>
        public class mtext2D
        {
            public string label; //testo
            public double x, y, h, alfa; //posizione, altezza, rotazione(0=left, 90 = up, 180 = right, 270 = down)
            public csiColor color = csiColor.foreground;
            public string layer = "";


            public mtext2D()
            {
                
            }


            public mtext2D(double x, double y, string label, double h, double alfa, string layer)
            {
                this.x = x; this.y = y;
                this.label = label;
                this.h = h; this.alfa = alfa;
                this.layer = layer;
            }

        }

        /// <summary>
        /// Rectangle anchored at x, y. Only the anchor is mapped through the frame; w, h and alfa
        /// reach addRectangle unchanged.
        /// </summary>
        public class rect2D
        {
            public string label;
            public double x, y, w, h, alfa;
            public string hatchBlock;
            public csiColor color = csiColor.foreground;

            public string layer = "";


            public rect2D()
            {
               
            }

            public rect2D(double x, double y, string label, double w, double h, double alfa, string layer)
            {
                this.x = x; this.y = y; this.w = w; this.h = h; this.alfa = alfa;
                this.label = label;
                this.layer = layer;
            }
        }

        /// <summary>
        /// Dimension row: tipo 0 is drawn with misureH and any other value with misureV. d is kept
        /// by reference, and a positive hCar sets the view's text height before drawing.
        /// </summary>
        public class misure2D
        {
            public string label;
            public int tipo; //0=h, 1=v
            public double x, y, h;
            public double[] d;
            public double hCar;
            public string layer = "";


            public misure2D()
            {
               
            }

            public misure2D(int tipo, double x, double y, double h, double[] d, string layer, string label)
            {
                this.tipo = tipo;
                this.x = x;this.y = y;this.h = h;this.d = d;
                this.layer = layer;
                this.label = label;
            }
        }

        /// <summary>
        /// Detail polygon. draw sends its points as stored with z 0, and a null color makes draw
        /// leave the current color alone.
        /// </summary>
        public class pline2D
        {
            public string label;
            public point2D[] points;
            public string hatchBlock;
            public csiColor color = csiColor.foreground;
            public bool bClose = true;
            public string layer = "";


            public pline2D()
            {
               
            }

            public pline2D(point2D[] points, string hatchBlock, bool bClose, string label, csiColor color, string layer)
            {
                // Copies each vertex into a new point2D, so later edits to the caller's array do
                // not reach this polyline.
                this.points = new point2D[points.Length];
                for(int i = 1; i <= points.Length; i++)
                {
                    this.points[i - 1] = new point2D(points[i - 1].x,points[i - 1].y);
                }
               
                this.hatchBlock = hatchBlock;
                this.bClose = bClose;
                this.label = label;
                this.color = color;
                this.layer = layer;
            }

            public pline2D(point3D[] points, string hatchBlock, bool bClose, string label, csiColor color, string layer)
            {
                // Same copy as above, dropping each z.
                this.points = new point2D[points.Length];
                for (int i = 1; i <= points.Length; i++)
                {
                    this.points[i - 1] = new point2D(points[i - 1].x, points[i - 1].y);
                }

                this.hatchBlock = hatchBlock;
                this.bClose = bClose;
                this.label = label;
                this.color = color;
                this.layer = layer;
            }
        }

        /// <summary>
        /// Its color comes from the csiColoredObject base, and draw passes its points unmapped
        /// through point2D.toDArray.
        /// </summary>
        public class leader2D : csiColoredObject
        {
            public string text;
            public point2D[] points; 
            public string hatchBlock;
            public bool bClose = true;
            public string layer = "";
            public double dimFreccia = 5; //altezza relativa frecce
            public double dimText; //altezza relativa testo

            public leader2D()
            {
               
            }

            public leader2D(point2D[] points, string text, double dimFreccia, double dimText)
            {
                // Copies the vertices; addLeader has already mapped them through auxRif.
                this.points = new point2D[points.Length];
                for (int i = 1; i <= points.Length; i++)
                {
                    this.points[i - 1] = new point2D(points[i - 1].x, points[i - 1].y);
                }

                this.text = text;
                this.dimFreccia = dimFreccia;
                this.dimText = dimText;
            }
        }
        #endregion

        #region metodi

        //impiego: banner, tavole
        public void drawAsBlock(IEdsCADView cadView)
        {
            // Returns without drawing unless blockName is an existing file path or the special
            // VDDIM_DEFAULT name.
            if (!System.IO.File.Exists(blockName) && !blockName.Equals("VDDIM_DEFAULT")) return;

            // Maps the insertion point through localRif, so an auxiliary block drawn by its parent
            // lands in the parent's frame. For example, with scale 1, localRif at (10, 5) and alfa
            // PI/2 maps X 2, Y 0 to about (10, 7).
            double xb = convX(X, Y);
            double yb = convY(X, Y);

            // Unclipped insert: angle goes from degrees to radians, and the attributes are sent
            // right after the insert with no other view call in between. VDDIM_DEFAULT inserts get
            // no attributes.
            if(object.Equals(boundary, null))
            {
                cadView.addBlock3d(xb, yb, Z, blockName, Lx, Ly, angle * Math.PI / 180, "", false);
                if (!blockName.Equals("VDDIM_DEFAULT"))
                {
                    foreach (KeyValuePair<string, string> entry in Attributes)
                    {
                        cadView.addAttrib(entry.Key, entry.Value);
                    }
                }
            }
            else
            {
                // Clipped insert: no Z and no attributes are passed, and the boundary points go as
                // stored, not through localRif.
                cadView.addBlockClipped(xb, yb,blockName,Lx,Ly,angle * Math.PI / 180, boundary);
            }
        }

        //impiego: banner, tavole
        public void drawAsMultiBlock(IEdsCADView cadView)
        {
            // Path mode comes first. It places one block per segment, at the segment start, turned
            // to the segment direction and scaled in x to its length. A single point draws nothing
            // and does not fall through to ne or the grid.
            if(points.Count > 0)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    point3D p1 = points[i - 1];
                    point3D p2 = points[i];

                    // Writes each segment's values into X, Y, angle and Lx, so after the loop
                    // these fields hold the last segment's values. For example, p1 (0,0) and p2
                    // (3,4) give angle atan2(4,3) ≈ 0.927 and Lx 5.
                    X = p1.x; 
                    Y = p1.y;
                    angle = Math.Atan2(p2.y - p1.y, p2.x - p1.x); // angolo in rad
                    this.Lx = Math.Sqrt(Math.Pow(p2.y - p1.y, 2) + Math.Pow(p2.x - p1.x, 2));

                    // Path vertices are inserted as stored; localRif is not applied here.
                    cadView.addBlock3d(X, Y, Z, blockName, Lx, Ly, angle, "", false);
                }
            }
            else
            {
                // Row of ne inserts, each de further along angle. For example, ne 3, de 2 and
                // angle 90 give inserts at (X,Y), (X,Y+2) and (X,Y+4), up to rounding of cos 90°.
                if(ne > 0)
                {
                    double xLib = X, yLib = Y;
                    double ang = angle * Math.PI / 180; 
                    for(int i = 1; i <= ne; i++)
                    {
                        cadView.addBlock3d(xLib, yLib, Z, blockName, Lx, Ly, ang, "", false);
                        xLib = xLib + de * Math.Cos(ang);
                        yLib = yLib + de * Math.Sin(ang);
                    }
                    // Returning here keeps the grid from being drawn as well.
                    return;
                }
                //else
                if(nx > 0 || ny > 0)
                {
                    double xLib = X, yLib = Y;
                    double ang = angle * Math.PI / 180; //rad

                    for(int j = 1; j <= ny; j++)
                    {
                        // Each row starts again at the first column.
                        xLib = X;
                        for(int i = 1; i <= nx; i++)
                        {
                            cadView.addBlock3d(xLib, yLib, Z, blockName, Lx, Ly, ang, "", false);
                            xLib = xLib + dx;
                        }
                        yLib = yLib + dy;
                    }
                }
            }
        }

        //impiego: tavola (pavimenti)
        public void drawAsPolyline(IEdsCADView cadView, bool bClose)
        {
            // With fewer than two vertices nothing is drawn and the view is left untouched.
            if (points.Count < 2) return;

            string activeLayer = layer;

            // Pen width and style are saved here and restored at the end, with Ly used as the
            // width in between; the value setPenStyle returns is what is put back.
            double penWidth = cadView.getPenWidth(); 
            cadView.setPenWidth(Ly);
            PenStyle penStyle = cadView.setPenStyle(ps);

            // hatchAngle is stored in degrees and converted to radians for the view.
            cadView.setHatch(hatchBlock, hatchScale, hatchAngle*Math.PI/180);
            cadView.setTooltip(tooltip);
            cadView.setLink(ot_type, objID);
            // The value changeLayer returns is the layer restored after the polyline; an empty
            // layer means no switch happens.
            if (!layer.Equals("")) activeLayer = cadView.changeLayer(layer);

            // The vertex count is given at the start, then each vertex is added once before the
            // end call. Vertices go as stored, without convX/convY.
            cadView.polyline3DStart(fillcolor, fillmode, points.Count);
            foreach (point3D p in points)
            {
                cadView.polyline3DAdd(p.x, p.y, p.z);
            }
            cadView.polyline3DEnd(bClose,SplineFlag);

            if (!layer.Equals("")) cadView.changeLayer(activeLayer);

            cadView.setPenWidth(penWidth);
            cadView.setPenStyle(penStyle);
            // After the polyline the fill is reset to foreground with no pattern and 255.
            cadView.setFill(csiColor.foreground, "", 255);
        }

        //impiego: Banner
        public void drawAsMultiline(IEdsCADView cadView, bool bClose)
        {
            // Uses the same guard and the same save and restore pattern as drawAsPolyline, with
            // MLStyle in place of the pen style and hatch.
            if (points.Count < 2) return;

            string activeLayer = layer;

            double penWidth = cadView.getPenWidth(); 
            cadView.setPenWidth(Ly);
            cadView.setActiveMLStyle(MLStyle);
            cadView.setTooltip(tooltip);
            cadView.setLink(ot_type, objID);
            if (!layer.Equals("")) activeLayer = cadView.changeLayer(layer);

            cadView.multiline3DStart(fillcolor, fillmode, points.Count);
            foreach (point3D p in points)
            {
                cadView.multiline3DAdd(p.x, p.y, p.z);
            }
            cadView.multiline3DEnd(bClose, SplineFlag);

            if (!layer.Equals("")) cadView.changeLayer(activeLayer);

            cadView.setPenWidth(penWidth);
            // The multiline style is set back to Standard, not to whatever style was active
            // before.
            cadView.setActiveMLStyle("Standard");
        }

        /// <summary>
        /// Moves the shape by (x, y), except that a single block is placed at (x, y): X and Y are
        /// assigned, not incremented, while its clip boundary is shifted by the offset. Lines,
        /// texts, rectangles, circles, arcs and dimensions are shifted; MTexts, Leaders, Plines and
        /// AuxiliaryBlocks are not touched here.
        /// </summary>
        public void translate(double x, double y)
        {
            if (bBlock)
            {
                if (!bMultiBlock)
                {
                    // addAuxiliaryBlock uses this to put a new child block at (x, y).
                    X = x;
                    Y = y;
                    if(!object.Equals(boundary, null))
                    {
                        // Shifts the point objects in the array given to setBlockClipped, so the
                        // caller's points move too.
                        foreach(point3D p in boundary)
                        {
                            p.x = p.x +x;
                            p.y = p.y + y;
                        }
                    }
                }
                else
                {
                    // Multi-block paths move vertex by vertex, in place.
                    foreach (point3D p in points)
                    {
                        p.x = p.x + x;
                        p.y = p.y + y;
                    }
                }
            }
            else
            {
                foreach (point3D p in points)
                {
                    p.x = p.x + x;
                    p.y = p.y + y;
                }
            }

            if(Lines.Count > 0)
            {
                foreach (line2D l in Lines)
                {
                    l.x1 = l.x1 + x; l.y1 = l.y1 + y;
                    l.x2 = l.x2 + x; l.y2 = l.y2 + y;
                }
            }

            if(Texts.Count > 0)
            {
                foreach (text2D t in Texts)
                {
                    t.x = t.x + x; t.y = t.y + y;
                }
            }

            if(Rectangles.Count > 0)
            {
                foreach (rect2D r in Rectangles)
                {
                    r.x = r.x + x; r.y = r.y + y;
                }
            }

            if (Circles.Count > 0)
            {
                foreach (circle2D c in Circles)
                {
                    c.x = c.x + x; c.y = c.y + y;
                }
            }

            if (Arcs.Count > 0)
            {
                foreach (arc2D a in Arcs)
                {
                    a.x = a.x + x; a.y = a.y + y;
                }
            }

            if(Misures.Count > 0)
            {
                foreach(misure2D m in Misures)
                {
                    m.x = m.x + x; m.y = m.y + y;
                }
            }
        }

        /// <summary>
        /// Block shapes only record rotZ. Other shapes record it and also rotate every vertex about
        /// the local origin (0,0), starting from where each vertex is now, so two calls with 90
        /// turn the points 180 while angle reads 90. For example, (1,0) with rotZ 90 becomes about
        /// (0,1).
        /// </summary>
        public void rotate(double rotZ) //deg
        {
            if (bBlock)
            {
                angle = rotZ;
                return;
            }

            angle = rotZ; //angolo dello shape

            double ang = rotZ * Math.PI / 180; //rad

            foreach (point3D p in points)
            {
                // The old x is kept because p.x is overwritten before p.y is computed.
                double x = p.x;
                p.x = x * Math.Cos(ang) - p.y * Math.Sin(ang);
                p.y = x * Math.Sin(ang) + p.y * Math.Cos(ang);
            }
        }

        /// <summary>
        /// Switches the shape to a single block insert; bMultiBlock, boundary and points keep their
        /// earlier values.
        /// </summary>
        public void setBlock(string blockName, double Lx, double Ly, double angle,string layer)
        {
            this.blockName = blockName;
            this.Lx = Lx;
            this.Ly = Ly;
            this.angle = angle;
            this.bBlock = true;
            this.layer = layer;
        }

        /// <summary>
        /// Like setBlock, but also stores the clip outline by reference, which makes drawAsBlock
        /// use addBlockClipped.
        /// </summary>
        public void setBlockClipped(string blockName, double Lx, double Ly, double angle, string layer, point3D[] boundary)
        {
            this.blockName = blockName;
            this.Lx = Lx;
            this.Ly = Ly;
            this.angle = angle;
            this.bBlock = true;
            this.layer = layer;
            this.boundary = boundary;
        }

        /// <summary>
        /// Dictionary.Add throws when the name is already present or null.
        /// </summary>
        public void addAttribute(string attributeName, string attributeValue)
        {
            Attributes.Add(attributeName,attributeValue);
        }

        public void setHatch(string hatchBlock, double hatchScale, double hatchAngle)
        {
            this.hatchBlock = hatchBlock;
            this.hatchScale = hatchScale;
            this.hatchAngle = hatchAngle;
        }

        /// <summary>
        /// Replaces the vertex list with a single new point3D built from pt.
        /// </summary>
        public void setPoint(point3D pt)
        {
            this.points = new List<point3D>();
            this.points.Add(new point3D(pt));
        }

        //points: punti locali
        public void setPolyline(string fillmode, csiColor fillcolor, point3D[] points, bool bClose, double width, string layer)
        {
            // A null array leaves the shape unchanged. Otherwise the vertices are copied into new
            // point3D objects, Ly becomes the pen width, and bMultiline is cleared so draw takes
            // drawAsPolyline.
            if (points == null) return;

            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            this.points = new List<point3D>();

            for (int i = 1; i <= points.Length; i++)
            {
                this.points.Add(new point3D(points[i - 1].x,points[i - 1].y,points[i - 1].z));
            }
            this.Ly = width;
            this.bClose = bClose;
            this.bBlock = false;
            this.bMultiline = false;
            this.layer = layer;
        }

        //multiline
        public void setMultiline(string style, point3D[] points, bool bClose, double width, string layer)
        {
            // A null array leaves the shape unchanged. Otherwise the vertices are copied and
            // bMultiline is set, so draw uses drawAsMultiline with MLStyle; fillmode and fillcolor
            // keep their earlier values.
            if (points == null) return;

            this.MLStyle = style;
            this.points = new List<point3D>();

            for (int i = 1; i <= points.Length; i++)
            {
                this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));
            }
            this.Ly = width;
            this.bClose = bClose;
            this.bBlock = false;
            this.bMultiline = true;
            this.layer = layer;
        }

        // x,y del vertice inferiore sinistro ==> per settare questo shape come Arredo
        public void setRectangle(string fillmode, csiColor fillcolor, double B, double H, string layer)
        {
            // Builds a closed four-vertex outline with its lower-left corner at the local origin;
            // for example, B 4 and H 2 give (0,0), (4,0), (4,2), (0,2). Ly is set to 0, the width
            // drawAsPolyline passes to setPenWidth.
            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            this.Ly = 0;
            this.points = new List<point3D>();
            this.points.Add(new point3D(0,0,0));
            this.points.Add(new point3D(B, 0, 0));
            this.points.Add(new point3D(B, H, 0));
            this.points.Add(new point3D(0, H, 0));
            this.bClose = true;
            this.bBlock = false;
            this.bMultiline = false;
            this.layer = layer;
        }

        // x,y del centro ==> per settare questo shape come Circonferenza Virtuale
        public void setRectangleByCenter(string fillmode, csiColor fillcolor, double B, double H, string layer)
        {
            // Same outline centred on the origin; for example, B 4 and H 2 give (-2,-1), (2,-1),
            // (2,1), (-2,1).
            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            this.Ly = 0;
            this.points = new List<point3D>();
            this.points.Add(new point3D(-B / 2, -H / 2, 0));
            this.points.Add(new point3D(B /2, -H / 2, 0));
            this.points.Add(new point3D(B / 2, H / 2, 0));
            this.points.Add(new point3D(-B / 2, H / 2, 0));
            this.bClose = true;
            this.bBlock = false;
            this.bMultiline = false;
            this.layer = layer;
        }

        public void setCircle(string fillmode, csiColor fillcolor, double R)
        {
            // Approximates a circle of radius R about the origin with 20 vertices 18 degrees
            // apart, starting at (R, 0). bMultiline is not changed here, so the draw path depends
            // on its earlier value.
            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            this.points = new List<point3D>();
            
            double x, y, z = 0;
            int numSegm = 20;
            double step = 2 * Math.PI / numSegm;
            for(int i = 1; i <= numSegm; i++)
            {
                x = R * Math.Cos((i - 1) * step);
                y = R * Math.Sin((i - 1) * step);
                this.points.Add(new point3D(x,y,z));
            }
            this.bClose = true;
            this.bBlock = false;
        }

        //blocco offset
        //points: punti globali
        public void setPolyBlock(string blockName, point3D[] points, double Ly, bool bClose)
        {
            // Makes a multi-block whose path is a copy of points, which drawAsMultiBlock inserts
            // as given without localRif. Ly is the block's y scale.
            this.blockName = blockName;
            this.points = new List<point3D>();

            for (int i = 1; i <= points.Length; i++)
            {
                this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));
            }

            this.bClose = bClose;

            this.bBlock = true;
            this.Ly = Ly;

            this.bMultiBlock = true;
        }



        public void setLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        /// <summary>
        /// Only x, y and alfa change; the frame's scale stays as it was constructed in setDefault.
        /// </summary>
        public void setLocalRif(double xo, double yo, double alfa)
        {
            this.localRif.x = xo;
            this.localRif.y = yo;
            this.localRif.alfa = alfa;
        }

        public csiShape2D addAuxiliaryBlock(double x, double y, string blockName, double Lx, double Ly, double angle, string layer)
        {
            // Uses this shape's own tooltip for the child.
            return addAuxiliaryBlock(x,y,blockName,Lx,Ly,angle,layer,this.tooltip);
        }

        // attrib block: settare attributi immediatamente dopo l'imposzione del blocco medesimo
        public csiShape2D addAuxiliaryBlock(double x, double y, string blockName, double Lx, double Ly, double angle, string layer, string tooltip)
        {
            // The child is a plain block placed through translate, which assigns X and Y for
            // blocks, and it carries this shape's link pair. Its coordinates are in the parent's
            // detail frame, which is applied through localRif at draw time.
            csiShape2D aux = new csiShape2D();
            aux.setBlock(blockName, Lx, Ly, angle, layer);
            aux.layer = layer;
            aux.translate(x, y);
            aux.setTooltip(tooltip);
            aux.setLink(this.ot_type, this.objID);
            
            this.AuxiliaryBlocks.Add(aux);

            return aux;
        }

        public void addAuxiliaryAttribute(string attributeName, string attributeValue)
        {
            // Targets the most recently added auxiliary block; with none, the attribute is dropped
            // without notice.
            if (AuxiliaryBlocks.Count == 0) return;

            AuxiliaryBlocks[AuxiliaryBlocks.Count - 1].Attributes.Add(attributeName, attributeValue);
        }

        public void translateAuxiliaryBlock(double x, double y)
        {
            // Places, rather than shifts, the last auxiliary block; an entry that is not a block
            // is left alone.
            if (AuxiliaryBlocks.Count == 0) return;

            csiShape2D curr = AuxiliaryBlocks[AuxiliaryBlocks.Count - 1];

            if (curr.bBlock)
            {
             
                curr.X = x;
                curr.Y = y;
            }
        }

        public void rotateAuxiliaryBlock(double rotZ) //deg
        {
            
            // Sets the last auxiliary block's angle in degrees; nothing happens if the list is
            // empty or that entry is not a block.
            if (AuxiliaryBlocks.Count == 0) return;

            csiShape2D curr = AuxiliaryBlocks[AuxiliaryBlocks.Count - 1];

            if (curr.bBlock)
            {
                curr.angle = rotZ;
            }
        }


        /// <summary>
        /// Affects only later add* calls; details added earlier keep their converted coordinates.
        /// alfa is in radians because convAuxX/convAuxY pass it straight to Math.Cos.
        /// </summary>
        public void setAuxiliaryRif(double xo, double yo, double alfa)
        {
            this.auxRif.x = xo;
            this.auxRif.y = yo; 
            this.auxRif.alfa = alfa; 
        }

        /// <summary>
        /// Rotates by alfa, adds the frame origin, then scales the sum. For example, origin (1,1),
        /// alfa 0 and scale 2 map (3,0) to (8, 2) together with convAuxY.
        /// </summary>
        public double convAuxX(double x, double y)
        {
            return (auxRif.x + x * Math.Cos(auxRif.alfa) - y * Math.Sin(auxRif.alfa)) * auxRif.sc;
        }

        public double convAuxY(double x, double y)
        {
            return (auxRif.y + x * Math.Sin(auxRif.alfa) + y * Math.Cos(auxRif.alfa)) * auxRif.sc;
        }


        //aggiunta di oggetti secondari
        public void setPenStyle(PenStyle ps)
        {
            this.ps = ps;
        }

        public line2D addLine(double x1, double y1, double x2, double y2, PenStyle ps, string label, string layer)
        {
            // Defaults the color to this shape's color as it is at call time.
            return addLine(x1,y1,x2,y2,ps,label,layer,this.color);
        }

        /// <summary>
        /// The auxiliary frame is applied only when it differs from origin 0,0, alfa 0 and scale 1.
        /// The new line has an empty link, so draw uses the shape's ot_type/objID for it.
        /// </summary>
        public line2D addLine(double x1, double y1, double x2, double y2, PenStyle ps, string label, string layer, csiColor color)
        {
            line2D lin = null;
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                lin = new line2D(convAuxX(x1, y1), convAuxY(x1, y1),
                                convAuxX(x2, y2), convAuxY(x2, y2),
                                ps, label,color,"",layer);
            }
            else
            {
                lin = new line2D(x1, y1, x2, y2, ps, label,color,"",layer);
            }

            Lines.Add(lin);

            return lin;
        }

        public circle2D addCircle(double x, double y, double r, PenStyle ps, string label, csiColor color)
        {
            // Only the center goes through the auxiliary frame; r is not scaled by it. The fill
            // settings are copied from the shape now, so fillmode and fillcolor must be set before
            // circles are added.
            circle2D circ = null;
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                circ = new circle2D(convAuxX(x, y), convAuxY(x, y),r,ps,label,color);
            }
            else
            {
                circ = new circle2D(x, y, r, ps, label, color);
            }

            if (circ != null)
            {
                circ.Hatch = this.fillmode;
                circ.fillColor = this.fillcolor;
                circ.fillTrasparency = this.fillTrasparency;
                Circles.Add(circ);
            }

            return circ;
        }

        public arc2D addArc(double x, double y, double r, double ai, double af, PenStyle ps, string label, csiColor color)
        {
            // Works as addCircle: the center is mapped, while the radius and the angles ai and af
            // are stored as given.
            arc2D arc = null;
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                arc = new arc2D(convAuxX(x, y), convAuxY(x, y), r, ai, af, ps, label, color);
            }
            else
            {
                arc = new arc2D(x, y, r, ai, af, ps, label, color);
            }

            if(arc != null)
            {
                arc.Hatch = this.fillmode;
                arc.fillColor = this.fillcolor;
                arc.fillTrasparency = this.fillTrasparency;
                Arcs.Add(arc);
            }

            return arc;
        }

        public text2D addText(double x, double y, string label, double h,double alfa,string layer)
        {
            // Converts unconditionally; with an identity frame the same x, y come back. alfa is
            // not combined with the frame rotation.
            text2D txt = new text2D(convAuxX(x, y), convAuxY(x, y), label, h, alfa, layer);

            Texts.Add(txt);

            return txt;
        }

        public mtext2D addMText(double x, double y, string label, double h, double alfa, string layer)
        {
            // Uses the same mapping as addText.
            mtext2D txt = new mtext2D(convAuxX(x, y), convAuxY(x, y), label, h, alfa, layer);

            MTexts.Add(txt);

            return txt;
        }

        //labels/meters utilizzano le misure x e y come compensazioni per il disegno degli elementi
        public leader2D addLeader(point2D[] points, string text,double dimFreccia, double dimText)
        {
            // Maps the caller's point2D objects in place, so the array passed in holds the
            // converted coordinates afterwards; leader2D then copies them.
            foreach (point2D p in points)
            {
                double x = convAuxX(p.x, p.y);
                double y = convAuxY(p.x, p.y);
                p.x = x; p.y = y;
            }
            leader2D led = new leader2D(points, text, dimFreccia, dimText);

            Leaders.Add(led);

            return led;
        }

        public leader2D addLeader(double x1, double y1, double x2, double y2, string text, double dimFreccia,double dimText)
        {
            // Two-point form; its temporary points take the in-place mapping instead of the
            // caller's values.
            List<point2D> pts = new List<point2D>();
            pts.Add(new point2D(x1, y1));
            pts.Add(new point2D(x2, y2));
            return addLeader(pts.ToArray(), text, dimFreccia, dimText);
        }

        public rect2D addRect(double x, double y, string label, double w, double h, double alfa, string layer)
        {
            // Only the anchor is mapped; w, h and alfa are kept, and hatchBlock starts empty.
            rect2D rect = new rect2D(convAuxX(x, y), convAuxY(x, y), label, w, h, alfa, layer);

            rect.hatchBlock = "";

            Rectangles.Add(rect);

            return rect;
        }

        public misure2D addMisureH(double x, double y, double h, double[] d, string layer)
        {
            return addMisureH(x,y,h,d,"",layer);
        }

        public misure2D addMisureH(double x, double y, double h, double[] d, string label, string layer)
        {
            // tipo 0 marks a horizontal row. The overload without a label passes an empty string,
            // which draw treats as no tooltip.
            misure2D m = new misure2D(0, convAuxX(x, y), convAuxY(x, y), h, d, layer, label);

            Misures.Add(m);

            return m;
        }

        public misure2D addMisureV(double x, double y, double h, double[] d, string label, string layer)
        {
            // tipo 1 routes this row to misureV in draw.
            misure2D m = new misure2D(1, convAuxX(x, y), convAuxY(x, y), h, d, layer, label);

            Misures.Add(m);

            return m;
        }

        public misure2D addMisureV(double x, double y, double h, double[] d, string layer)
        {
            return addMisureV(x, y, h, d, "", layer);
        }

        public pline2D addPolyline(point2D[] points, string hatchBlock, bool bClose, string label, string layer)
        {
            // Defaults the color to a csiColor built from the name nero.
            return addPolyline(points, hatchBlock, bClose, label, layer, new csiColor("nero"));
        }

        public pline2D addPolyline(point2D[] points, string hatchBlock, bool bClose, string label, string layer, csiColor color)
        {
            // As in addLeader, the mapping changes the caller's points in place, and only when the
            // auxiliary frame differs from identity; pline2D then copies them.
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                foreach (point2D p in points)
                {
                    double x = convAuxX(p.x, p.y);
                    double y = convAuxY(p.x, p.y);
                    p.x = x; p.y = y;
                }
            }

            pline2D pline = new pline2D(points, hatchBlock, bClose, label, color, layer);

            Plines.Add(pline);

            return pline;
        }

        public void addPolyline(point3D[] points, string hatchBlock, bool bClose, string label, string layer)
        {
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                foreach (point3D p in points)
                {
                    double x = convAuxX(p.x, p.y);
                    double y = convAuxY(p.x, p.y);
                    p.x = x; p.y = y;
                }
            }

            // This 3D overload stores a null color, so draw keeps the current color for it, and it
            // returns nothing.
            Plines.Add(new pline2D(points, hatchBlock, bClose, label,null, layer));
        }

        //disegno
        public double convX(double x, double y)
        {
            // Same formula as convAuxX, but using localRif, the frame that draw sets for each
            // detail group.
            return (localRif.x + x * Math.Cos(localRif.alfa) - y * Math.Sin(localRif.alfa)) * localRif.sc;
        }

        public double convY(double x, double y)
        {
            return (localRif.y + x * Math.Sin(localRif.alfa) + y * Math.Cos(localRif.alfa)) * localRif.sc;
        }


        public void setTooltip(string tooltip)
        {
            this.tooltip = tooltip;
        }

        /// <summary>
        /// Does nothing unless the view's color filter is on. A shape without csiObj, or whose
        /// object type differs from the filtered type, gets the not-filter color. Otherwise the
        /// filtered property is parsed as a double; on success the view picks the color and the
        /// value is appended in brackets to the tooltip.
        /// </summary>
        private void checkFilterColor(IEdsCADView cadView)
        {
            if (!cadView.checkFilterColor()) return;

            if(Object.Equals(csiObj,null))
            {
                color = cadView.getNotFilterColor();
                return;
            }

            //else
            if (cadView.getFilterColorObject() != csiObj.csiType())
            {
                color = cadView.getNotFilterColor();
                return;
            }

            //else
            string param = cadView.getFilterColorParameter();
            string sValue = csiObj.getPropertyValue(param);
            double value = -1;
            // TryParse uses the current culture. A value that fails to parse leaves color and
            // tooltip unchanged, and on success the changes stay in the fields after draw returns.
            if (Double.TryParse(sValue, out value)) 
            {
                this.color = cadView.getFilterColor(value);
                this.tooltip = tooltip + " [" + sValue + "]";
            }
        }

        public void draw(IEdsCADView cadView)
        {
            draw(cadView, 0);
        }

        /// <summary>
        /// qualitymode 0 draws blocks as inserts; any other value sends block shapes through the
        /// polyline or multiline path using points. Details follow in a fixed order: auxiliary
        /// blocks, polylines, lines, circles, arcs, texts, mtexts, leaders, rectangles and
        /// dimensions.
        /// </summary>
        public void draw(IEdsCADView cadView, int qualitymode)//0: hi quality, 1: hi speed
        {
            string activeLayer = layer;

            // Must run before the color is set, because it may replace this.color and
            // this.tooltip.
            checkFilterColor(cadView);

            // prevColor brackets the primary geometry and is reused below as the color to return
            // to after each colored detail.
            csiColor prevColor = cadView.getColor();
            cadView.setColor(this.color);
            cadView.setTooltip(tooltip);
            cadView.setLink(ot_type, objID);

            if (this.bBlock && qualitymode == 0)
            {
                if(!this.bMultiBlock) drawAsBlock(cadView);
                else drawAsMultiBlock(cadView);
            }
            else
            {
                if (!bMultiline) drawAsPolyline(cadView,bClose);
                else drawAsMultiline(cadView, bClose);
            }
            // Restored before the details, so each detail starts from the view's earlier color.
            cadView.setColor(prevColor);

            //dettagli
            csiRifInfo rifShape = new csiRifInfo(0, 0, 0, 1, 0);
            // Detail frame: the block insertion point, or else the first vertex, turned by angle
            // in radians; an empty non-block shape uses the origin. For example, first vertex
            // (5,0) and angle 90 put a detail end at (1,0) at about (5,1) with frame scale 1.
            if (bBlock)
            {
                rifShape = new csiRifInfo(X, Y, Z, 1, angle * Math.PI / 180);
            }
            else
            {
                if (points.Count > 0)
                {
                    rifShape = new csiRifInfo(points[0].x, points[0].y, points[0].z, 1, angle * Math.PI / 180);
                }
            }
            
            //calcolo trasformazioni Dettagli

            if (this.AuxiliaryBlocks.Count > 0)
            {
                // Each child is drawn through draw, so with qualitymode 0, with its localRif set
                // to this frame, so drawAsBlock places it relative to the parent. Resetting the
                // frame afterwards leaves the child's stored X and Y unchanged.
                foreach (csiShape2D blk in this.AuxiliaryBlocks)
                {
                    blk.setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                    if (!blk.layer.Equals("")) activeLayer = cadView.changeLayer(blk.layer);
                    
                    blk.draw(cadView);

                    if (!blk.layer.Equals("")) cadView.changeLayer(activeLayer);

                    blk.setLocalRif(0, 0, 0);
                }
            }


            //polygon
            if (this.Plines.Count > 0)
            {
                // polyline3DStart receives prevColorP. For a pline with a color, that is the value
                // setColor returned; for one without, it stays black or whatever an earlier pline
                // left.
                csiColor prevColorP = csiColor.black;

                // The frame is set here, but pline vertices go to the view as stored with z 0, not
                // through convX/convY.
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (pline2D l in this.Plines)
                {
                    cadView.setTooltip(l.label);

                    if (!object.Equals(l.color, null))
                    {
                        prevColorP = cadView.setColor(l.color);
                    }
                    
                    cadView.setLink(ot_type, objID);

                    if (!l.layer.Equals(""))
                    {
                        // addLayer is called before changeLayer for pline and line layers, but not
                        // for texts, leaders, rectangles or dimensions.
                        cadView.addLayer(l.layer, csiColor.foreground, 0, true);
                        activeLayer = cadView.changeLayer(l.layer);
                    } 
    

                    cadView.polyline3DStart(prevColorP, l.hatchBlock, l.points.Length);
                    foreach (point2D p in l.points)
                    {
                        cadView.polyline3DAdd(p.x, p.y, 0);
                    }
                    cadView.polyline3DEnd(l.bClose);

                    if (!l.layer.Equals("")) cadView.changeLayer(activeLayer);


                    if (!object.Equals(l.color, null))
                    {
                        cadView.setColor(prevColor);
                    }

                    // The fill is reset to black with no pattern after each pline.
                    cadView.setFill(csiColor.black, "", 255);
                }
                setLocalRif(0, 0, 0);
            }



            //linee
            if (this.Lines.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (line2D l in this.Lines)
                {
                    // The value setPenStyle returns is kept and put back after each line.
                    PenStyle prevPenStyle = cadView.setPenStyle(l.ps);

                    cadView.setTooltip(l.label);

                    if (!object.Equals(l.color, null))
                    {
                        cadView.setColor(l.color);
                    }

                    // A line's own link string is used instead of the shape's link pair.
                    if (l.link.Equals(""))
                    {
                        cadView.setLink(ot_type, objID);
                    }
                    else  cadView.setLink(l.link);
                    
                    if (!l.layer.Equals(""))
                    {
                        cadView.addLayer(l.layer, csiColor.foreground, 0, true);
                        activeLayer = cadView.changeLayer(l.layer);
                    }
                    
                    // Both ends are mapped through the frame set at the top of this group.
                    cadView.addLine(convX(l.x1, l.y1), convY(l.x1, l.y1), convX(l.x2, l.y2), convY(l.x2, l.y2));
                    
                    // sendToBack is called right after the line is added.
                    if(l.bSfondo) cadView.sendToBack();

                    if (!l.layer.Equals("")) cadView.changeLayer(activeLayer);


                    if (!object.Equals(l.color, null))
                    {
                        cadView.setColor(prevColor);
                    }

                    cadView.setPenStyle(prevPenStyle);
                }
                setLocalRif(0, 0, 0);
            }
            
            //circonferenze
            if (this.Circles.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (circle2D c in this.Circles)
                {
                    PenStyle prevPenStyle = cadView.setPenStyle(c.ps);

                    cadView.setTooltip(c.label);

                    if (!object.Equals(c.color, null))
                    {
                        cadView.setColor(c.color);
                    }
                    
                    cadView.setLink(ot_type, objID);

                    // The fill is set only for a non-empty Hatch and reset only after the loop, so
                    // a circle with an empty Hatch is drawn with whatever fill an earlier circle
                    // set.
                    if (!c.Hatch.Equals(""))
                    {
                        cadView.setFill(c.fillColor, c.Hatch, c.fillTrasparency);
                    }

                    // The center is mapped; the radius goes unscaled.
                    cadView.addCircle(convX(c.x, c.y), convY(c.x, c.y), c.r);

                    if (!object.Equals(c.color, null))
                    {
                        cadView.setColor(prevColor);
                    }

                    cadView.setPenStyle(prevPenStyle);
                }
                // After the circles the fill goes back to foreground with no pattern and 0 as the
                // last argument, unlike the 255 used after polylines.
                cadView.setFill(csiColor.foreground, "", 0);
                setLocalRif(0, 0, 0);
            }

            //archi
            if (this.Arcs.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (arc2D a in this.Arcs)
                {
                    PenStyle prevPenStyle = cadView.setPenStyle(a.ps);

                    cadView.setTooltip(a.label);

                    if (a.color != null)
                    {
                        cadView.setColor(a.color);
                    }
                    
                    cadView.setLink(ot_type, objID);

                    // Same fill handling as the circles, reset only after the loop.
                    if (!a.Hatch.Equals(""))
                    {
                        cadView.setFill(a.fillColor, a.Hatch, a.fillTrasparency);
                    }

                    // ai and af are passed as stored and do not include the frame rotation.
                    cadView.addArc(convX(a.x, a.y), convY(a.x, a.y), a.r, a.ai, a.af);

                    if (a.color != null)
                    {
                        cadView.setColor(prevColor);
                    }

                    cadView.setPenStyle(prevPenStyle);
                }
                cadView.setFill(csiColor.foreground, "", 0);
                setLocalRif(0, 0, 0);
            }
           
             //attributi
            if (this.Texts.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);
                
                foreach (text2D t in this.Texts)
                {
                    // Rotation, color and justification are set for each text and not restored, so
                    // they stay on the view after the loop.
                    cadView.setRotation(t.alfa);

                    cadView.setLink(ot_type, objID);

                    if (!t.layer.Equals(""))
                    {
                        activeLayer = cadView.changeLayer(t.layer);
                    }

                    cadView.setColor(t.color);
                    cadView.setTextJustify(t.hj, t.vj);
                    cadView.addText(convX(t.x, t.y), convY(t.x, t.y), t.label, t.h);

                    if (!t.layer.Equals("")) cadView.changeLayer(activeLayer);
                }
                setLocalRif(0, 0, 0);
            }
            
            //attributi (mtext)
            if (MTexts.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (mtext2D mt in this.MTexts)
                {
                    // Same handling as the texts, without justification.
                    cadView.setRotation(mt.alfa);

                    cadView.setLink(ot_type, objID);

                    if (!mt.layer.Equals(""))
                    {
                        activeLayer = cadView.changeLayer(mt.layer);
                    }

                    cadView.setColor(mt.color);
                    cadView.addMText(convX(mt.x, mt.y), convY(mt.x, mt.y), mt.label, mt.h);

                    if (!mt.layer.Equals("")) cadView.changeLayer(activeLayer);
                }
                setLocalRif(0, 0, 0);
            }

            //leaders
            if (this.Leaders.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (leader2D ld in this.Leaders)
                {
                    cadView.setLink(ot_type, objID);

                    if (!ld.layer.Equals(""))
                    {
                        activeLayer = cadView.changeLayer(ld.layer);
                    }

                    cadView.setColor(ld.color);
                    // Leader points are sent unmapped; the frame set for this group does not
                    // affect them.
                    cadView.addLeader(point2D.toDArray(ld.points), ld.text, ld.dimFreccia, ld.dimText);

                    if (!ld.layer.Equals("")) cadView.changeLayer(activeLayer);
                }
                setLocalRif(0, 0, 0);
            }

            //rettangoli (ex: banner)
            if (this.Rectangles.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (rect2D r in this.Rectangles)
                {
                    // alfa is set as the view rotation and is also passed to addRectangle.
                    cadView.setRotation(r.alfa);
                 
                    cadView.setLink(ot_type, objID);

                    if (!r.layer.Equals(""))
                    {
                        activeLayer = cadView.changeLayer(r.layer);
                    }

                    cadView.setTooltip(r.label);

                    cadView.addRectangle(r.color,r.hatchBlock,convX(r.x, r.y), convY(r.x, r.y), r.w, r.h, r.alfa);

                    if (!r.layer.Equals("")) cadView.changeLayer(activeLayer);
                }
                setLocalRif(0, 0, 0);
            }

            //misure
            if (this.Misures.Count > 0)
            {
                setLocalRif(rifShape.x, rifShape.y, rifShape.alfa);

                foreach (misure2D ms in Misures)
                {
                    cadView.setLink(ot_type, objID);

                    if(!ms.layer.Equals(""))
                    {
                        activeLayer = cadView.changeLayer(ms.layer);
                    }

                    // A text height is set only when hCar is positive, and it is not restored.
                    if (ms.hCar > 0) cadView.setTextHeight(ms.hCar);
                    if (!ms.label.Equals("")) cadView.setTooltip(ms.label);

                    // tipo 0 is horizontal; any other value, not only 1, goes to misureV.
                    if (ms.tipo == 0) 
                    { 
                        cadView.misureH(convX(ms.x, ms.y), convY(ms.x, ms.y), ms.h, ms.d); 
                    }
                    else 
                    {
                        cadView.misureV(convX(ms.x, ms.y), convY(ms.x, ms.y), ms.h, ms.d); 
                    }


                    if (!ms.layer.Equals("")) cadView.changeLayer(activeLayer);
                }
                
                setLocalRif(0, 0, 0);
            }
        }
        #endregion
    }
}
