/*
 * Holds a project model of geometries, steady flows and plans, and turns each of them into text
 * lines of Key=value records. Callers add entities through the HECRAS add methods, then collect
 * lines from savePrj or getAsPrjFile, Geom.getAsStrings, SteadyFlow.getAsStrings and
 * Plan.getAsStrings. Reading goes through IniFile.loadKeySection. Geom.import calls it section by
 * section to rebuild junctions, reaches and stations, and importProjectFile calls it once to fill
 * the project and the first geometry, flow and plan. The first entry of each list serves as the
 * current one.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static selbeZa.HECRAS;

namespace selbeZa
{
    public class HECRAS
    {  
        // project
        public Project project;

        // rosari
        public List<Geom> geoms;
        public List<SteadyFlow> steadyflows;
        public List<Plan> plans;
        public List<Junction> junctions;

        // current entity
        public Geom getCurGeom()
        {
            // The current geometry is always the first one added. An empty list throws
            // ArgumentOutOfRangeException, and the flow and plan getters below behave the same
            // way.
            return geoms[0];
        }
        public SteadyFlow getCurFlow()
        {
            return steadyflows[0];
        }
        public Plan getCurPlan()
        {
            return plans[0];
        }

        // utils
        public static string[] _ListofTypeFlow = { "Subcritical Flow", "Supercritical Flow" };

        // costructor
        public HECRAS()
        {
            project = new Project();
            geoms = new List<Geom>();
            steadyflows = new List<SteadyFlow>();
            plans = new List<Plan>();
            junctions = new List<Junction>();
        }
        public void setTitle(string title)
        {
            project.title = title;
        }
        public Geom addGeometry(string file)
        {
            Geom gm = new Geom(file);
            geoms.Add(gm);
            return gm;
        }
        public SteadyFlow addSteadyFlow(string file, string title)
        {
            SteadyFlow sf = new SteadyFlow(file, title);
            steadyflows.Add(sf);
            return sf;
        }
        /// <summary>
        /// geometry and flow are stored as given and come back as the Geom File and Flow File lines
        /// of Plan.getAsStrings. typeFlow is written verbatim as a line of its own.
        /// </summary>
        public Plan addPlan(string file, string title, string shortIdentifier, string typeFlow, string geometry, string flow)
        {
            var plan = new Plan(file, title, shortIdentifier, typeFlow, geometry, flow);
            plans.Add(plan);
            return plan;
        }
        /// <summary>
        /// Stores a HECRAS.Junction in a list that savePrj and the geometry writers do not read;
        /// Geom.getAsStrings writes Geom.junctions instead.
        /// </summary>
        public void addJunction(string title, string description)
        {
            var junctint = new Junction(title, description);
            junctions.Add(junctint);
        }

        // project file
        public void savePrj(List<string> lines)
        {
            // Appends to the caller's list rather than replacing it. The order is: title, current
            // plan, fixed defaults, the units string as a bare line, one Geom/Flow/Plan File line
            // per list entry in insertion order, the description block, then fixed empty DSS and
            // DXF settings.
            lines.Add("Proj Title=" + project.title);
            lines.Add("Current Plan=" + project.current_plan);
            lines.Add("Default Exp/Contr=0.3,0.1");
            lines.Add(project.units);
            foreach(Geom gm in geoms)
            {
                lines.Add("Geom File=" + gm.file);
            }
            foreach (SteadyFlow sf in steadyflows)
            {
                lines.Add("Flow File=" + sf.file);
            }
            foreach(Plan p in plans)
            {
                lines.Add("Plan File=" + p.file);
            }
            lines.Add("Y Axis Title=Elevation");
            lines.Add("X Axis Title(PF)=Main Channel Distance");
            lines.Add("X Axis Title(XS)=Station");
            lines.Add("BEGIN DESCRIPTION:");
            lines.Add(project.description);
            lines.Add("END DESCRIPTION:");
            lines.Add("DSS Start Date=");
            lines.Add("DSS Start Time=");
            lines.Add("DSS End Date=");
            lines.Add("DSS End Time=");
            lines.Add("DSS Export Filename=");
            lines.Add("DSS Export Rating Curves= 0");
            lines.Add("DSS Export Rating Curve Sorted= 0");
            lines.Add("DSS Export Volume Flow Curves= 0");
            lines.Add("DXF Filename=");
            lines.Add("DXF OffsetX= 0");
            lines.Add("DXF OffsetY= 0");
            lines.Add("DXF ScaleX= 1");
            lines.Add("DXF ScaleY= 10");
        }
        /// <summary>
        /// Runs savePrj on a fresh list, so each call returns a complete, independent array of
        /// project lines.
        /// </summary>
        public String[] getAsPrjFile()
        {
            List<string> lines = new List<string>();
            savePrj(lines);
            return lines.ToArray();
        }
        /// <summary>
        /// Reads a single section and takes the first value stored under each key. The file keys
        /// overwrite the file name of entry 0 in each list, so a geometry, a flow and a plan must
        /// already exist whenever those keys are present; otherwise the getCur* call throws.
        /// </summary>
        public void importProjectFile(System.IO.StreamReader sr)
        {
            ExtDictionary<string, string> dati = null;
            dati = IniFile.loadKeySection(sr);

            if (dati.ContainsKey("Proj Title")) project.title = dati["Proj Title"][0];
            if (dati.ContainsKey("Current Plan")) project.current_plan = dati["Current Plan"][0];
            if (dati.ContainsKey("English Units")) project.units = dati["English Units"][0];
            if (dati.ContainsKey("Description")) project.description = dati["Description"][0];

            if (dati.ContainsKey("Geom File")) getCurGeom().file = dati["Geom File"][0];
            if (dati.ContainsKey("Flow File")) getCurFlow().file = dati["Flow File"][0];
            if (dati.ContainsKey("Plan File")) getCurPlan().file = dati["Plan File"][0];
        }

        // ---------------------------------------------------------------
        public class Project
        {
            public string title = "";
            public string current_plan = "p01";
            public string units = "SI Units"; // SI Units, English Units

            public string description = "";
        }

        public class Geom
        {
            /// <summary>
            /// Cached extent used by getScale; 0 means it has not been computed yet.
            /// </summary>
            public double scale;

            public const string version = "5.03";

            public string file = "";

            public List<River> rivers;
            public List<Reach> reachs;
            public List<Station> stations;
            public List<Junction> junctions;

            /// <summary>
            /// Ordered x1, x2, y1, y2, as setBounds writes them.
            /// </summary>
            public double[] bounds = new double[4];

            // costrucotr
            public Geom(string file)
            {
                this.file = file;
                rivers = new List<River>();
                reachs = new List<Reach>();
                stations = new List<Station>();
                junctions = new List<Junction>();
            }

            // rivers
            public River findRiver(string Name)
            {
                // Linear, case-sensitive search by Name; returns null when no river matches.
                foreach (River r in rivers)
                {
                    if (r.Name.Equals(Name)) return r;
                }
                return null;
            }
            public River addRiver(string Name)
            {
                // Returns the existing river for a repeated name instead of adding a second one,
                // so rivers stays unique by Name.
                River river = findRiver(Name);
                if (Object.Equals(river, null))
                {
                    river = new River(Name);
                    rivers.Add(river);
                }
                return river;
            }

            // reach
            public Reach addReach(string Name, string River, point2D[] points, string Tag)
            {
                // Registers the river first, so every reach's river appears in rivers. Reaches
                // themselves are not deduplicated, and points may be null; import passes null when
                // Reach XY is absent.
                var river = addRiver(River);
                Reach reach = new Reach(Name, River, points);
                reach.Tag = Tag;
                reachs.Add(reach);
                return reach;
            }
            public Reach addReachWithRectangularShape(string Name, string River, point2D[] gispoints, string Tag, double B, double H, double Pend, double L, double Kmann, double Lt)
            {
                // add river if no already defined
                var riv = addRiver(River);

                // add reach
                var reach = addReach(Name, River, gispoints, Tag);
                // Station/elevation pairs for a rectangular section: down the left wall from H to
                // 0, across the bed to width B, and up to H. All three stations share this same
                // array instance.
                var coords = new point2D[4];
                coords[0] = new point2D(0, H);
                coords[1] = new point2D(0, 0);
                coords[2] = new point2D(B, 0);
                coords[3] = new point2D(B, H);

                // add stations
                double zpend = 0;
                // L is split into nsez=2 lengths, so L=100 gives 50 between stations. Three
                // stations are created and named 3, 2, 1 in that order.
                int nsez = 2;
                double  passo = L / (nsez);
                double  passoZ = zpend / (nsez);
                var num = 3; // 3,2,1
                // gispoints needs at least one point. Every cut line is centred on that first
                // point and reaches Lt to either side along y.
                double x = gispoints[0].x;
                double y = gispoints[0].y;
                for (int i = 1; i <= num; i++)
                {
                    var Name_sect = (num-i+1).ToString();
                    var sta = addStation(Name_sect, Name);
                    sta.setRLen(passo, passo, passo);

                    // cut_line
                    point3D[] cutline = new point3D[3];
                    cutline[0] = new point3D(x, y - Lt, 0);
                    cutline[1] = new point3D(x, y, 0);
                    cutline[2] = new point3D(x, y + Lt, 0);

                    sta.setCutLine(cutline);
                    sta.setCrossSection(coords);
                    sta.setManning(Kmann, Kmann, Kmann);
                    // Banks at 0 and B make the whole rectangular bed the main channel.
                    sta.setMainChannel(0, B);
                    x += 0;
                    y += 0;
                }
                return reach;
            }

            // stations
            public Station addStation(string Name, string Reach)
            {
                // Stations live in one flat list for the whole geometry and are linked to a reach
                // only by its name string.
                Station sta = new Station(Name, Reach);
                stations.Add(sta);
                return sta;
            }
            // junctions
            public Junction addJunction(string Name, string Description)
            {
                Junction sta = new Junction(Name, Description);
                junctions.Add(sta);
                return sta;
            }
            

            public List<Station> getReachStations(Reach reach)
            {
                return stations;
            }

            public double[] getBounds()
            {
                return bounds;
            }
            /// <summary>
            /// Stores bounds in x1, x2, y1, y2 order, unlike Reach.getBounds, which returns minX,
            /// minY, maxX, maxY.
            /// </summary>
            public void setBounds(double x1, double x2, double y1, double y2)
            {
                bounds[0] = x1;
                bounds[1] = x2;
                bounds[2] = y1;
                bounds[3] = y2;
            }
            

            /// <summary>
            /// Computed once and cached while nonzero, so a later setBounds does not change it. The
            /// result is the larger of |bounds[2]−bounds[0]| and |bounds[3]−bounds[1]|; for
            /// example, {0, 10, 2, 20} gives max(2, 10) = 10. A result of 0 is recomputed on every
            /// call.
            /// </summary>
            public double getScale()
            {
                if (scale != 0) return scale;
                var mybounds = getBounds();
                scale = System.Math.Max(System.Math.Abs(mybounds[2] - mybounds[0]), System.Math.Abs(mybounds[3] - mybounds[1]));
                return scale;
            }
            /// <summary>
            /// Divides through getScale, so bounds should be set before the first call; with unset
            /// bounds the scale stays 0.
            /// </summary>
            public point3D NormalizeCoords(point3D pt)
            {
                return pt.toScale(getScale());
            }

            // import/export (form - from)
            public String[] getAsStrings()
            {
                // Writes the header lines, then every junction, then each reach followed by the
                // stations that getReachStations returns for it.
                List<string> lines = new List<string>();

                lines.Add("Geom Title=Base Geometry Data");
                lines.Add("Program Version=5.03");
                double[] mybounds = this.getBounds();
                // The rectangle is written as bounds[0], bounds[1], bounds[3], bounds[2].
                // double.ToString follows the current culture here and in the other numeric
                // fields.
                lines.Add("Viewing Rectangle= " + mybounds[0] + "," + mybounds[1] + "," + mybounds[3] + "," + mybounds[2]);
                lines.Add("");

                // Junctions
                foreach (Junction junc in junctions)
                {
                    junc.save(lines);
                }
                // reach
                foreach (Reach reach in reachs)
                {
                    reach.save(lines);
                    foreach (Station sta in getReachStations(reach))
                    {
                        sta.save(lines);
                    }
                }

                return lines.ToArray();
            }
            /// <summary>
            /// Each loadKeySection call returns the next section; the first two sections are read
            /// and dropped, and the loop ends on an empty section. A section is classified by the
            /// first key that matches, in this order: Junct Name, River Reach, Type RM Length L Ch
            /// R; any other section is skipped. reachName carries the last reach read, so stations
            /// must follow their reach in the file.
            /// </summary>
            public void import(System.IO.StreamReader sr)
            {
                string reachName = "";
                ExtDictionary<string, string> dati = null;
                dati = IniFile.loadKeySection(sr); // legge geom title
                dati = IniFile.loadKeySection(sr); // prog version
                for (; dati.Count() > 0; dati = IniFile.loadKeySection(sr))
                {
                    if (dati.ContainsKey("Junct Name"))
                    {
                        var Name = dati["Junct Name"][0];
                        var Description = "";
                        if (dati.ContainsKey("Junct Desc"))
                        {
                            Description = dati["Junct Desc"][0];
                            // A Junct Desc with exactly four comma-separated parts keeps only its
                            // first part; any other text is kept whole.
                            string[] arr = Description.Split(',');
                            if (arr != null && arr.Length == 4) Description = arr[0];
                        }
                        addJunction(Name, Description);
                    }
                    else if (dati.ContainsKey("River Reach"))
                    {
                        point2D[] coords = null;
                        string[] arr = null;
                        if (dati.ContainsKey("Reach XY")) // nuovo schema dati
                        {
                            // Tokens are read as x y pairs. At least four tokens are required and
                            // an odd last token is dropped, so "1 2 3 4 5" gives two points.
                            arr = dati["Reach XY"][0].Split(' ');
                            if (arr != null && arr.Length >= 2 * 2)
                            {
                                int nsec = arr.Length / 2;
                                coords = new point2D[nsec];
                                for (int i = 1; i <= nsec; i++)
                                {
                                    double x = ExtConvert.ToDouble(arr[(i - 1) * 2]);
                                    double y = ExtConvert.ToDouble(arr[(i - 1) * 2 + 1]);
                                    coords[(i - 1)] = new point2D(x, y);
                                }
                            }
                        }
                        // Requires exactly "river,reach", and both names are trimmed. In any other
                        // shape no reach is added and reachName keeps its previous value.
                        arr = dati["River Reach"][0].Split(',');
                        if (arr != null && arr.Length == 2)
                        {
                            var River = arr[0].Trim();
                            var Name = arr[1].Trim();
                            var reach = addReach(Name, River, coords, "");
                            reachName = Name;
                        }
                    }
                    else if (dati.ContainsKey("Type RM Length L Ch R"))
                    {
                        string[] arr = null;
                        point2D[] coords_cut_line = null;
                        point2D[] coords = null;

                        // cut line
                        if (dati.ContainsKey("XS GIS Cut Line"))
                        {
                            // Uses the same x y pairing as Reach XY; getList3D later turns this 2D
                            // line into point3D values for the station.
                            arr = dati["XS GIS Cut Line"][0].Split(' ');
                            if (arr != null && arr.Length >= 2 * 2)
                            {
                                int nsec = arr.Length / 2;
                                coords_cut_line = new point2D[nsec];
                                for (int i = 1; i <= nsec; i++)
                                {
                                    double x = ExtConvert.ToDouble(arr[(i - 1) * 2]);
                                    double y = ExtConvert.ToDouble(arr[(i - 1) * 2 + 1]);
                                    coords_cut_line[(i - 1)] = new point2D(x, y);
                                }
                            }
                        }
                        // coords
                        if (dati.ContainsKey("#Sta/Elev"))
                        {
                            arr = dati["#Sta/Elev"][0].Split(' ');
                            if (arr != null && arr.Length >= 2 * 2)
                            {
                                int nsec = arr.Length / 2;
                                coords = new point2D[nsec];
                                for (int i = 1; i <= nsec; i++)
                                {
                                    double x = ExtConvert.ToDouble(arr[(i - 1) * 2]);
                                    double y = ExtConvert.ToDouble(arr[(i - 1) * 2 + 1]);
                                    coords[(i - 1)] = new point2D(x, y);
                                }
                            }
                        }

                        // header
                        arr = dati["Type RM Length L Ch R"][0].Split(',');
                        // Field 1 of the five becomes the station name, untrimmed. coords and the
                        // cut line stay null when their keys are absent.
                        if (arr.Length == 5)
                        {
                            string Name = arr[1];

                            var sta = addStation(Name, reachName);
                            sta.setCrossSection(coords);
                            sta.setCutLine(point3D.getList3D(coords_cut_line));
                        }
                    }
                }
            }

            // ---------------------------------------------------------------
            public class River
            {
                public string Name;
                public string Description;
                public string Tag;

                public River(string Name)
                {
                    this.Name = Name;
                }
            }
            public class Reach
            {
                public string Name;
                public string River;
                public point2D[] points;
                public string Description;
                public string Tag;

                public Reach(string Name, string River, point2D[] points)
                {
                    this.Name = Name;
                    this.River = River;
                    this.points = points;
                }
                /// <summary>
                /// Returns minX, minY, maxX, maxY. With no points, the ±1e9 starting values come
                /// back unchanged.
                /// </summary>
                public double[] getBounds()
                {
                    double x1 = 1e9;
                    double y1 = 1e9;
                    double x2 = -1e9;
                    double y2 = -1e9;
                    foreach (point2D pt in points)
                    {
                        if (pt.x < x1) x1 = pt.x;
                        if (pt.y < y1) y1 = pt.y;
                        if (pt.x > x2) x2 = pt.x;
                        if (pt.y > y2) y2 = pt.y;
                    }
                    return (new double[] { x1, y1, x2, y2 });
                }
                public void save(List<string> lines)
                {
                    // Points are written two per line as four fields, each padded to 15 characters
                    // with up to four decimals, and an odd last point sits alone. Three points
                    // give one line holding p0 and p1, then one line holding p2.
                    int len = 15;
                    string sep = "";
                    string format = "0.####";

                    lines.Add("River Reach=" + this.River + "," + this.Name);
                    // A reach with null points writes only its River Reach line, without the blank
                    // separator line.
                    if (points != null)
                    {
                        lines.Add("Reach XY=" + points.Length.ToString());
                        for (int i = 1; i <= points.Length; i += 2)
                        {
                            if (i <= points.Length - 1)
                            {
                                lines.Add((points[i - 1].x).ToString(format).PadLeft(len) + sep + (points[i - 1].y).ToString(format).PadLeft(len) + sep + (points[i + 0].x).ToString(format).PadLeft(len) + sep + (points[i + 0].y).ToString(format).PadLeft(len));
                            }
                            else
                            {
                                lines.Add((points[i - 1].x).ToString(format).PadLeft(len) + sep + (points[i - 1].y).ToString(format).PadLeft(len));
                            }
                        }
                        // The label uses point k−1: up to three points use the first, and five
                        // points use index 1, since 5/2 = 2. A non-null but empty points array
                        // throws here.
                        int k = 1;
                        if (points.Length > 2) k = points.Length / 2;
                        lines.Add("Rch Text X Y=" + points[k - 1].x.ToString() + "," + points[k - 1].y.ToString());
                        lines.Add("Reverse River Text=-1");
                        lines.Add("");
                    }
                }

                // ---------------------------------------------------------------
            }
            public class Station
            {
                public string Name;
                public string Reach;
                public point3D[] cut_line;
                public point2D[] cross_section_coords;
                public string Description;
                public string Tag;

                public double dsRLenLOB = 500; // distanza cross sect
                public double dsRLenCHN = 500;
                public double dsRLenROB = 500;

                public double CHN_LB = 260; // banche spalla
                public double CHN_RB = 260;

                public double mannLOB = 0.070; // coefficienti di strincolo
                public double mannCHN = 0.040;
                public double mannROB = 0.070;

                public double contraction = 0.100;
                public double expansion = 0.300;

                public Station(string Name, string Reach)
                {
                    this.Name = Name;
                    this.Reach = Reach;
                }
                public void setCutLine(point3D[] cut_line)
                {
                    this.cut_line = cut_line;
                }
                public void setCrossSection(point2D[] cross_section_coords)
                {
                    this.cross_section_coords = cross_section_coords;
                }
                public void setMainChannel(double CHN_LB, double CHN_RB)
                {
                    this.CHN_LB = CHN_LB;
                    this.CHN_RB = CHN_RB;
                }

                public void setManning(double mannLOB, double mannCHN, double mannROB)
                {
                    this.mannLOB = mannLOB;
                    this.mannCHN = mannCHN;
                    this.mannROB = mannROB;
                }
                public void setRLen(double lenLOB, double lenCHN, double lenROB)
                {
                    dsRLenLOB = lenLOB;
                    dsRLenCHN = lenCHN;
                    dsRLenROB = lenROB;
                }
                public void save(List<string> lines)
                {
                    // Padding is 16 characters here, against 15 in Reach.save. The header's first
                    // field is fixed at 1, and Geom.import reads field 1 back as the name.
                    int len = 16;
                    string sep = "";
                    string format = "0.####";

                    // header 
                    lines.Add("Type RM Length L Ch R = 1," + Name + "," + dsRLenLOB.ToString() + "," + dsRLenCHN.ToString() + "," + dsRLenROB.ToString());
                    lines.Add("BEGIN DESCRIPTION:");
                    lines.Add(Description);
                    lines.Add("END DESCRIPTION:");
                    // cut_line
                    if (cut_line != null)
                    {
                        // Only x and y of each cut-line point are written; z is dropped.
                        lines.Add("XS GIS Cut Line = " + cut_line.Length.ToString());
                        for (int i = 1; i <= cut_line.Length; i += 2)
                        {
                            if (i <= cut_line.Length - 1)
                            {
                                lines.Add((cut_line[i - 1].x).ToString(format).PadLeft(len) + sep + (cut_line[i - 1].y).ToString(format).PadLeft(len) + sep + (cut_line[i + 0].x).ToString(format).PadLeft(len) + sep + (cut_line[i + 0].y).ToString(format).PadLeft(len));
                            }
                            else
                            {
                                lines.Add((cut_line[i - 1].x).ToString(format).PadLeft(len) + sep + (cut_line[i - 1].y).ToString(format).PadLeft(len));
                            }
                        }
                    }
                    lines.Add("Node Last Edited Time = ");
                    // cross_section_coords
                    lines.Add("#Sta/Elev= " + cross_section_coords.Length.ToString());
                    format = "0.####";
                    // cross_section_coords must hold at least one point, because its Length and
                    // its first x are read unconditionally.
                    for (int i = 1; i <= cross_section_coords.Length; i += 2)
                    {
                        if (i <= cross_section_coords.Length - 1)
                        {
                            lines.Add((cross_section_coords[i - 1].x).ToString(format).PadLeft(len) + sep + (cross_section_coords[i - 1].y).ToString(format).PadLeft(len) + sep + (cross_section_coords[i + 0].x).ToString(format).PadLeft(len) + sep + (cross_section_coords[i + 0].y).ToString(format).PadLeft(len));
                        }
                        else
                        {
                            lines.Add((cross_section_coords[i - 1].x).ToString(format).PadLeft(len) + sep + (cross_section_coords[i - 1].y).ToString(format).PadLeft(len));
                        }
                    }
                    // manning
                    lines.Add("#Mann= 3 , 0 , 0");
                    // One row with three segments: the left overbank starts at the first station
                    // with mannLOB, the channel at CHN_LB with mannCHN, and the right overbank at
                    // CHN_RB with mannROB. Each zero fills the third field of its segment.
                    lines.Add("\t" + cross_section_coords[0].x.ToString() + "\t" + mannLOB.ToString() + "\t0\t" + CHN_LB.ToString() + "\t" + mannCHN.ToString() + "\t0\t" + CHN_RB.ToString() + "\t" + mannROB.ToString() + "\t0");

                    lines.Add("Bank Sta = " + CHN_LB.ToString() + "," + CHN_RB.ToString());
                    lines.Add("XS Rating Curve = 0 ,0");
                    // Expansion is written first, then contraction, giving 0.3,0.1 with the
                    // defaults.
                    lines.Add("Exp / Cntr = " + expansion.ToString() + "," + contraction.ToString());
                    lines.Add("");
                }
                // ---------------------------------------------------------------
            }
            public class Junction
            {
              
                public string Name;
                public string Description;
                public string Tag;

                public Junction(string Name, string Description)
                {
                    this.Name = Name;
                    this.Description = Description;
                }
                /// <summary>
                /// Only Name and Description vary. The position, the connected reaches and the
                /// junction lengths below are fixed text, written the same for every junction.
                /// </summary>
                public void save(List<string> lines)
                {
                    // A Junct title
                    lines.Add("Junct Name= " + Name);
                    lines.Add("Junct Desc= " + Description);
                    // Junct X Y & Text X Y=0.4452555,0.4921348,0.3589316,0.4741573
                    lines.Add("Junct X Y & Text X Y= 0.4452555,0.4921348,0.3589316,0.4741573");
                    // Up River,Reach=Butte Cr.       ,Tributary
                    lines.Add("Up River,Reach= Butte Cr.       ,Tributary");
                    // Up River,Reach=Fall River      ,Upper Reach
                    lines.Add("Up River,Reach= Fall River      ,Upper Reach");
                    // Dn River,Reach=Fall River      ,Lower Reach
                    lines.Add("Dn River,Reach= Fall River      ,Lower Reach");
                    // Junc L&A=60,0
                    lines.Add("Junc L&A= 60,0");
                    // Junc L&A=50,0
                    lines.Add("Junc L&A= 50,0");
                    lines.Add("");
                }
            }
            // ---------------------------------------------------------------
        }
        public class SteadyFlow
        {
            public string file;

            public string title = "Steady flow";

            // [Custom output profile : Test 10 : Test 11 : Test 12]
            private List<string> profiles;

            // costructor
            public SteadyFlow(string file, string title)
            {
                this.file = file;
                this.title = title;
                this.profiles = new List<string>();
            }
            public void addProfile(string title)
            {
                profiles.Add(title);
            }
            /// <summary>
            /// Joins the profile titles with commas, so "A" and "B" give "A,B"; with no profiles
            /// the result is an empty string.
            /// </summary>
            public string getProfiles()
            {
                string sep = "";
                for (int i = 1; i <= profiles.Count; i++)
                {
                    if (i > 1) sep += ",";
                    sep += profiles[i - 1];
                }
                return sep;
            }
            // export
            public String[] getAsStrings()
            {
                System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
                lines.Add("Flow Title=" + title);
                // Number of Profiles comes from the same list as Profile Names, so the two always
                // agree.
                lines.Add("Number of Profiles=" + profiles.Count.ToString());
                lines.Add("Profile Names=" + getProfiles());
                return lines.ToArray();
            }
        }
        public class Plan
        {
            // attributes
            public string file;
            public string title;
            public string shortIdentifier;
            public string geom;
            public string flow;
            /// <summary>
            /// The constructor does not set this field, so it is 0 unless assigned.
            /// </summary>
            public int logLevel;
            public double maxErrTol = 0.3;
            public int trials = 20;
            public string typeFlow = "Subcritical Flow";

            public Plan(string file, string title, string shortIdentifier, string typeFlow, string geom, string flow)
            {
                this.file = file;
                this.title = title;
                this.shortIdentifier = shortIdentifier;
                this.typeFlow = typeFlow;
                this.geom = geom;
                this.flow = flow;
            }

            /// <summary>
            /// Only the title, identifier, file references, typeFlow, trials, maxErrTol and
            /// logLevel vary; the other tolerances and methods are fixed text.
            /// </summary>
            public String[] getAsStrings()
            {
                List<string> lines = new System.Collections.Generic.List<string>();
                lines.Add("Plan Title= " + title);
                lines.Add("Short Identifier= " + shortIdentifier);
                lines.Add("Geom File= " + geom);
                lines.Add("Flow File= " + flow);
                lines.Add("Interactive Comp Mode");
                lines.Add(typeFlow);
                lines.Add("K Sum by GR= 0");
                lines.Add("Std Step Tol= 0.01");
                lines.Add("Critical Tol= 0.01");
                lines.Add("Num of Std Step Trials= " + trials.ToString());
                lines.Add("Max Error Tol= " + maxErrTol.ToString());
                lines.Add("Flow Tol Ratio= 0.001");
                lines.Add("Log Output Level= " + logLevel.ToString());
                lines.Add("Friction Slope Method= 1");
                lines.Add("Parabolic Critical Depth");
                lines.Add("Global Vel Dist= 0, 0 , 0");
                lines.Add("Global Log Level= 0");
                lines.Add("Encroach Param= -1,0,0, 0");
                lines.Add("");

                return lines.ToArray();
            }
        }
        /// <summary>
        /// Distinct from Geom.Junction. Inside Geom the short name Junction resolves to the nested
        /// class, so HECRAS.junctions and Geom.junctions hold different types.
        /// </summary>
        public class Junction
        {          
            public string title;
            public string description;

            public Junction(string title, string description)
            {
                this.title = title;
                this.description = description;
            }
        }
    }
}
