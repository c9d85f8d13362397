/*
 * Holds an in-memory model of a LandXML file (points, surfaces, pipe networks, plus units,
 * project, application and alignment objects) and moves it to and from XML with System.Xml.
 * Reading starts in read or readInfo, which load the file into doc and bind the prefix s to the
 * LandXML 1.2 namespace in mgr. readPoints, readSurfaces and readNetworks then query that document
 * through mgr and append what they parse to the public lists, which the add methods also fill by
 * hand. write goes the other way: it emits a LandXML skeleton in which the pipe networks carry the
 * content, each network writing its own pipes and structures. getSurfaces and getNetworks return
 * the names collected in those lists.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Root of the model. The public lists are filled by the add methods or the read methods, and
    /// write and the get methods draw on them. Read results are appended and the lists are never
    /// cleared, so reading twice into one instance accumulates entries instead of replacing them.
    /// </summary>
    public class LandXML
    {
        /// <summary>
        /// Document from the last read or readInfo call. The reader methods take a document
        /// parameter instead of using this field.
        /// </summary>
        XmlDocument doc;
        /// <summary>
        /// Binds prefix s to the LandXML 1.2 namespace and is set only inside read and readInfo.
        /// readPoints, readSurfaces and readNetworks resolve s in their XPath queries through it,
        /// so one of those two methods must have run first.
        /// </summary>
        XmlNamespaceManager mgr;
        public Units units;
        public Project project;
        public Application application;
        /// <summary>
        /// Points added with addPoint, or loaded by readPoints when bLoad is true.
        /// </summary>
        public List<CgPoint> points;
        public List<Alignments> alignments;
        public List<PipeNetwork> networks;
        public List<Surface> surfaces;
        /// <summary>
        /// Number of CgPoint elements found by readPoints when bLoad is false. Loading or adding
        /// points does not update it.
        /// </summary>
        public int numPoints;
        /// <summary>
        /// Creates empty lists so the add and read methods can append at once; numPoints starts at
        /// zero.
        /// </summary>
        public LandXML()
        {
            units = new Units();
            project = new Project();
            application = new Application();
            points = new List<CgPoint>();
            alignments = new List<Alignments>();
            networks = new List<PipeNetwork>();
            surfaces = new List<Surface>();
        }
        public void setProject()
        { }
        public void setUnits() { }
        public void setApplication() { }
        /// <summary>
        /// Wraps the coordinates in a CgPoint, appends it to points and returns that same instance,
        /// so later changes made through the returned reference show in the list.
        /// </summary>
        public CgPoint addPoint(string name, double x, double y, double z)
        {
            CgPoint obj = new CgPoint(name, x, y, z);
            points.Add(obj);
            return obj;
        }
        /// <summary>
        /// Appends a new Alignments and returns it. write emits its Alignments element without any
        /// content from this list.
        /// </summary>
        public Alignments addAlignments()
        {
            Alignments obj = new Alignments();
            alignments.Add(obj);
            return obj;
        }
        /// <summary>
        /// Builds a network with empty pipe and structure lists, appends it to networks and returns
        /// it so the caller can fill pipes and structs. write later serializes every entry in
        /// networks.
        /// </summary>
        public PipeNetwork addPipeNetwork(string name, string pipeNetType, string desc)
        {
            PipeNetwork obj = new PipeNetwork(name, pipeNetType, desc);
            networks.Add(obj);
            return obj;
        }
        /// <summary>
        /// Appends a surface with empty point and face lists and returns it for the caller to fill.
        /// </summary>
        public Surface addSurface(string name, string desc, string surfType)
        {
            Surface obj = new Surface(name, desc, surfType);
            surfaces.Add(obj);
            return obj;
        }
        /// <summary>
        /// Loads the file and runs all three readers. Points are only counted into numPoints (bLoad
        /// false), while surfaces and networks are parsed into their lists.
        /// </summary>
        public void readInfo(string filename)
        {
            doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            doc.XmlResolver = null;
            // Any exception from Load or the namespace setup is discarded, so the readers below
            // still run against whatever doc and mgr then hold.
            try
            {
                doc.Load(filename);
                mgr = new XmlNamespaceManager(doc.NameTable);
                // XPath with the s prefix matches elements only in this exact namespace URI. A
                // file declaring a different LandXML namespace therefore yields no points,
                // surfaces or networks.
                mgr.AddNamespace("s", "http://www.landxml.org/schema/LandXML-1.2");
            }
            catch { }
            readPoints(doc, false);
            readSurfaces(doc, false);
            readNetworks(doc);
        }
        /// <summary>
        /// Loads the file like readInfo, but lets the caller choose which sections to parse, and
        /// here points are parsed into CgPoint objects instead of counted. Example: read(f, true,
        /// false, true) fills points and networks and leaves surfaces untouched.
        /// </summary>
        public void read(string filename, bool bPoints, bool bSurfaces, bool bNetworks)
        {
            doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filename);
                mgr = new XmlNamespaceManager(doc.NameTable);
                mgr.AddNamespace("s", "http://www.landxml.org/schema/LandXML-1.2");
            }
            catch { }
            if (bPoints)
            {
                readPoints(doc, true);
            }
            if (bSurfaces)
            {
                readSurfaces(doc, true);
            }
            if (bNetworks)
            {
                readNetworks(doc);
            }
        }
        /// <summary>
        /// Finds CgPoint elements directly under a CgPoints element under the root. With bLoad true
        /// each one becomes a CgPoint in points; with bLoad false only their number is stored in
        /// numPoints. The doc argument is the one queried, but the prefix comes from the mgr field.
        /// </summary>
        public void readPoints(XmlDocument doc, bool bLoad)
        {
            XmlNodeList list = doc.SelectNodes("//s:LandXML/s:CgPoints/s:CgPoint", mgr);
            if(list != null)
            {
                if(bLoad)
                {
                    foreach(XmlNode node in list)
                    {
                        string name = "";
                        // The name comes from the attribute called name. A point without one keeps
                        // the empty string and is skipped below.
                        foreach(XmlAttribute attr in node.Attributes)
                        {
                            if(attr.Name.Equals("name"))
                            {
                                name = attr.Value;
                            }
                        }
                        // A point needs both a name and non-empty text to be added.
                        if(!name.Equals("")&&!node.InnerText.Equals(""))
                        {
                            // Text is split on single spaces, so exactly three parts are needed.
                            // "10.5 20.0 3.2" gives the parts 10.5, 20.0 and 3.2 for x, y and z. A
                            // double space, a leading space or a two-value text gives a different
                            // part count, and the point is skipped.
                            string[] lxyz = node.InnerText.Split(' ');
                            if(lxyz!=null && lxyz.Length==3)
                            {
                                addPoint(name,ExtConvert.ToDouble(lxyz[0]), ExtConvert.ToDouble(lxyz[1]), ExtConvert.ToDouble(lxyz[2]));
                            }
                        }
                    }
                }
                else
                {
                    numPoints = list.Count;
                }
            }
        }
        /// <summary>
        /// Parses each child of the Surfaces element into a Surface. Name and desc come from its
        /// attributes, summary values from its Definition child, and vertices and faces from the
        /// Pnts and Faces elements under Definition.
        /// </summary>
        public void readSurfaces(XmlDocument doc, bool bLoad)
        {
            // Only the first Surfaces element under the root is used.
            XmlNode nodeSurf = doc.SelectSingleNode("//s:LandXML/s:Surfaces", mgr);
            if (nodeSurf != null)
            {
                // Enumerating an XmlNode visits its child nodes, giving one Surface per child.
                foreach (XmlNode node in nodeSurf)
                {
                    Surface surf = new Surface();
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        if (attr.Name.Equals("name"))
                        {
                            surf.name = attr.Value;
                        }else if (attr.Name.Equals("desc"))
                        {
                            surf.desc = attr.Value;
                        }
                    }
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        // Name includes any prefix, so this matches only an unprefixed Definition
                        // element, as found when LandXML is the default namespace.
                        if (cNode.Name.Equals("Definition"))
                        {
                            foreach (XmlAttribute attr in cNode.Attributes)
                            {
                                if (attr.Name.Equals("surfType"))
                                {
                                    surf.surfType = attr.Value;
                                }
                                if(attr.Name.Equals("area2DSurf"))
                                {
                                    surf.area2DSurf = ExtConvert.ToDouble(attr.Value);
                                }
                                if (attr.Name.Equals("area3DSurf"))
                                {
                                    surf.area3DSurf = ExtConvert.ToDouble(attr.Value);
                                }
                                if (attr.Name.Equals("elevMax"))
                                {
                                    surf.elevMax = ExtConvert.ToDouble(attr.Value);
                                }
                                if (attr.Name.Equals("elevMin"))
                                {
                                    surf.elevMin = ExtConvert.ToDouble(attr.Value);
                                }
                            }
                            foreach (XmlNode nc in cNode.ChildNodes)
                            {
                                if (nc.Name.Equals("Pnts"))
                                {
                                    // numPoints is the count of all child nodes of Pnts, taken
                                    // before parsing. It can therefore exceed points.Count when
                                    // some entries are skipped for not having three coordinates.
                                    surf.numPoints = nc.ChildNodes.Count;
                                    foreach (XmlNode nPnt in nc)
                                    {
                                        CgPoint cgPoint = new CgPoint();
                                        // The point name comes from the id attribute whenever the
                                        // element has any attribute at all.
                                        if(nPnt.Attributes.Count>0)
                                        {
                                            cgPoint.name = nPnt.Attributes["id"].Value.ToString();
                                        }
                                        // Same three-part rule as readPoints: "5 6 7" adds a
                                        // point, while anything else is counted in numPoints but
                                        // not added.
                                        string[] lxyz = nPnt.InnerText.Split(' ');
                                        if (lxyz != null && lxyz.Length == 3)
                                        {
                                            cgPoint.x = ExtConvert.ToDouble(lxyz[0]);
                                            cgPoint.y = ExtConvert.ToDouble(lxyz[1]);
                                            cgPoint.z = ExtConvert.ToDouble(lxyz[2]);
                                            surf.points.Add(cgPoint);
                                        }
                                    }
                                }
                                if(nc.Name.Equals("Faces"))
                                {
                                    // numSurfaces counts all Faces children, including faces
                                    // dropped below.
                                    surf.numSurfaces = nc.ChildNodes.Count;
                                    foreach (XmlNode nFace in nc)
                                    {
                                        Face fcFace = new Face();
                                        // A face element with no attributes is skipped entirely.
                                        if (nFace.Attributes.Count > 0)
                                        {
                                            // The n attribute is split into three integers for rgb
                                            // and the element text into three integers for points.
                                            // With n "1 2 3" and text "4 5 6", rgb becomes {1,2,3}
                                            // and points {4,5,6}. The face is added only when both
                                            // split into exactly three parts.
                                            string[] rgb = nFace.Attributes["n"].Value.ToString().Split(' ');
                                            if (rgb != null && rgb.Length == 3)
                                            {
                                                fcFace.rgb[0] = Convert.ToInt32(rgb[0]);
                                                fcFace.rgb[1] = Convert.ToInt32(rgb[1]);
                                                fcFace.rgb[2] = Convert.ToInt32(rgb[2]);

                                                string[] npoints = nFace.InnerText.Split(' ');
                                                if (npoints != null && npoints.Length == 3)
                                                {
                                                    fcFace.points[0] = Convert.ToInt32(npoints[0]);
                                                    fcFace.points[1] = Convert.ToInt32(npoints[1]);
                                                    fcFace.points[2] = Convert.ToInt32(npoints[2]);
                                                    surf.faces.Add(fcFace);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A surface is kept when its name attribute gave a non-empty string. It is
                    // appended only after all its points and faces are parsed.
                    if (surf != null && !surf.name.Equals(""))
                    {
                        surfaces.Add(surf);
                    }
                }
            }
        }
        /// <summary>
        /// Parses each child of the first PipeNetworks element into a PipeNetwork with its
        /// structures (Structs) and pipes (Pipes). Networks with a non-empty name are appended to
        /// networks.
        /// </summary>
        public void readNetworks(XmlDocument doc)
        {
            XmlNode nodeNet = doc.SelectSingleNode("//s:LandXML/s:PipeNetworks", mgr);
            if (nodeNet != null)
            {
                foreach (XmlNode node in nodeNet)
                {
                    PipeNetwork network = new PipeNetwork();
                    // Attributes other than name, pipeNetType, alignmentRef and desc are ignored.
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        if (attr.Name.Equals("name"))
                        {
                            network.name = attr.Value;
                        }
                        else if (attr.Name.Equals("pipeNetType"))
                        {
                            network.pipeNetType = attr.Value;
                        }else if (attr.Name.Equals("alignmentRef"))
                        {
                            network.alignmentRef = attr.Value;
                        }
                        else if (attr.Name.Equals("desc"))
                        {
                            network.desc = attr.Value;
                        }
                    }
                    foreach(XmlNode cNode in node.ChildNodes)
                    {
                        if(cNode.Name.Equals("Structs"))
                        {
                            // Each child of Structs becomes a Struct. Its attributes give name,
                            // desc and the rim and sump elevations; its Center, CircStruct and
                            // Invert children fill location, shape and invert data.
                            foreach(XmlNode sNode in cNode.ChildNodes)
                            {
                                Struct str = new Struct();
                                foreach(XmlAttribute attr in sNode.Attributes)
                                {
                                    if (attr.Name.Equals("name"))
                                    {
                                        str.name = attr.Value;
                                    }
                                    if (attr.Name.Equals("desc"))
                                    {
                                        str.desc = attr.Value;
                                    }
                                    if (attr.Name.Equals("elevRim"))
                                    {
                                        str.elevRim = ExtConvert.ToDouble(attr.Value);
                                    }
                                    if (attr.Name.Equals("elevSump"))
                                    {
                                        str.elevSump = ExtConvert.ToDouble(attr.Value);
                                    }
                                }
                                foreach (XmlNode ss in sNode.ChildNodes)
                                {
                                    if(ss.Name.Equals("Center"))
                                    {
                                        // Center text holds two space-separated values, x then y,
                                        // so "100 200" sets xc to 100 and yc to 200. Any other
                                        // part count leaves both at zero.
                                        string[] lxyc = ss.InnerText.Split(' ');
                                        if (lxyc != null && lxyc.Length == 2)
                                        {
                                            str.xc = ExtConvert.ToDouble(lxyc[0]);
                                            str.yc = ExtConvert.ToDouble(lxyc[1]);
                                        }
                                    }
                                    else if(ss.Name.Equals("CircStruct"))
                                    {
                                        // The circular shape is stored through the ShapeStruct
                                        // base type, so code reading shape must cast it to
                                        // CircStruct to reach diameter, material and thickness.
                                        CircStruct cs = new CircStruct();
                                        foreach(XmlAttribute attr in ss.Attributes)
                                        {
                                            if(attr.Name.Equals("diameter"))
                                            {
                                                cs.diameter = ExtConvert.ToDouble(attr.Value);
                                            }
                                            if (attr.Name.Equals("material"))
                                            {
                                                cs.material = attr.Value;
                                            }
                                            if (attr.Name.Equals("thickness"))
                                            {
                                                cs.thickness = ExtConvert.ToDouble(attr.Value);
                                            }
                                        }
                                        str.shape = cs;
                                    }
                                    else if (ss.Name.Equals("Invert"))
                                    {
                                        // Invert data goes into the single elev, flowDir and
                                        // refPipe fields, so with several Invert children the last
                                        // one's values remain. The inverts list that write uses is
                                        // not filled here.
                                        foreach (XmlAttribute attr in ss.Attributes)
                                        {
                                            if (attr.Name.Equals("elev"))
                                            {
                                                str.elev = ExtConvert.ToDouble(attr.Value);
                                            }
                                            if (attr.Name.Equals("flowDir"))
                                            {
                                                str.flowDir = attr.Value;
                                            }
                                            if (attr.Name.Equals("refPipe"))
                                            {
                                                str.refPipe = attr.Value;
                                            }
                                        }
                                    }
                                }
                                // Every structure is added, whether or not it had a name.
                                network.structs.Add(str);
                            }
                        }
                        if(cNode.Name.Equals("Pipes"))
                        {
                            // Each child of Pipes becomes a Pipe. Its attributes give name, desc,
                            // refStart, refEnd, length and slope, and its PipeFlow and CircPipe
                            // children give flow values and shape.
                            foreach (XmlNode sNode in cNode.ChildNodes)
                            {
                                Pipe pipe = new Pipe();
                                foreach (XmlAttribute attr in sNode.Attributes)
                                {
                                    if (attr.Name.Equals("name"))
                                    {
                                        pipe.name = attr.Value;
                                    }
                                    else if (attr.Name.Equals("desc"))
                                    {
                                        pipe.desc = attr.Value;
                                    }
                                    else if (attr.Name.Equals("refStart"))
                                    {
                                        pipe.refStart = attr.Value;
                                    }
                                    else if (attr.Name.Equals("refEnd"))
                                    {
                                        pipe.refEnd = attr.Value;
                                    }
                                    else if (attr.Name.Equals("length"))
                                    {
                                        pipe.length = ExtConvert.ToDouble(attr.Value);
                                    }
                                    else if (attr.Name.Equals("slope"))
                                    {
                                        pipe.slope = ExtConvert.ToDouble(attr.Value);
                                    }
                                }
                                foreach (XmlNode ss in sNode.ChildNodes)
                                {
                                    // PipeFlow attributes fill the flow fields; unlisted ones are
                                    // ignored and missing ones stay at zero.
                                    if (ss.Name.Equals("PipeFlow"))
                                    {
                                        foreach (XmlAttribute attr in ss.Attributes)
                                        {
                                            if (attr.Name.Equals("flowIn"))
                                            {
                                                pipe.flowIn = ExtConvert.ToDouble(attr.Value);
                                            }
                                            else if (attr.Name.Equals("areaCatchment"))
                                            {
                                                pipe.areaCatchment = ExtConvert.ToDouble(attr.Value);
                                            }
                                            else if (attr.Name.Equals("hglDown"))
                                            {
                                                pipe.hglDown = ExtConvert.ToDouble(attr.Value);
                                            }
                                            else if (attr.Name.Equals("hglUp"))
                                            {
                                                pipe.hglUp = ExtConvert.ToDouble(attr.Value);
                                            }
                                            else if (attr.Name.Equals("runoffCoeff"))
                                            {
                                                pipe.runoffCoeff = ExtConvert.ToDouble(attr.Value);
                                            }
                                            else if (attr.Name.Equals("timeInlet"))
                                            {
                                                pipe.timeInlet = ExtConvert.ToDouble(attr.Value);
                                            }
                                        }
                                    }
                                    else if (ss.Name.Equals("CircPipe"))
                                    {
                                        // The circular section is stored through the ShapePipe
                                        // base type, as CircStruct is for structures.
                                        CircPipe cs = new CircPipe();
                                        foreach (XmlAttribute attr in ss.Attributes)
                                        {
                                            if (attr.Name.Equals("diameter"))
                                            {
                                                cs.diameter = ExtConvert.ToDouble(attr.Value);
                                            }
                                            if (attr.Name.Equals("material"))
                                            {
                                                cs.material = attr.Value;
                                            }
                                            if (attr.Name.Equals("thickness"))
                                            {
                                                cs.thickness = ExtConvert.ToDouble(attr.Value);
                                            }
                                        }
                                        pipe.shape = cs;
                                    }
                                }
                                // Pipes are added unconditionally, unnamed ones included.
                                network.pipes.Add(pipe);
                            }
                        }
                    }
                    // Same rule as for surfaces: only a network whose name attribute gave a
                    // non-empty string is kept.
                    if(network != null && !network.name.Equals(""))
                    {
                        networks.Add(network);
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new document instead of editing the one read, so nothing outside the model is
        /// carried over. The root gets Units, Project, Application, Alignments, PipeNetworks and
        /// Surfaces children in that order, and only PipeNetworks gets content.
        /// </summary>
        public void write(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // Empty encoding and standalone arguments leave those attributes out of the
            // declaration, giving a bare version 1.0 declaration.
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "", "");
            doc.AppendChild(dec);
            XmlAttribute attrib;
            XmlNode nodeLandXML = doc.CreateElement("LandXML");
            attrib = doc.CreateAttribute("xmlns");
            attrib.Value = "http://www.landxml.org/schema/LandXML-1.1";
            nodeLandXML.Attributes.Append(attrib);
            attrib = doc.CreateAttribute("xmlns:xsi");
            attrib.Value = "http://www.w3.org/2001/XMLSchema-instance";
            nodeLandXML.Attributes.Append(attrib);
            attrib = doc.CreateAttribute("xsi:schemaLocation");
            attrib.Value = "http://www.w3.org/2001/XMLSchema-instance";
            nodeLandXML.Attributes.Append(attrib);
            doc.AppendChild(nodeLandXML);
            XmlNode children = doc.CreateElement("Units");
            nodeLandXML.AppendChild(children);
            children = doc.CreateElement("Project");
            nodeLandXML.AppendChild(children);
            children = doc.CreateElement("Application");
            nodeLandXML.AppendChild(children);
            children = doc.CreateElement("Alignments");
            nodeLandXML.AppendChild(children);
            children = doc.CreateElement("PipeNetworks");
            XmlNode children1;
            // PipeNetwork.write fills each network's element before it is attached under
            // PipeNetworks, which joins the root after the loop.
            foreach (PipeNetwork pn in networks)
            {
                children1 = doc.CreateElement("PipeNetwork");
                pn.write(children1);
                children.AppendChild(children1);
            }
            nodeLandXML.AppendChild(children);
            children = doc.CreateElement("Surfaces");
            nodeLandXML.AppendChild(children);
            // Save creates the file or overwrites an existing one at that path.
            doc.Save(filename);
        }
        /// <summary>
        /// Returns surface names in list order, or null rather than an empty array when there are
        /// none. The loop runs i from 1 to Count and writes index i - 1, so with two surfaces it
        /// fills strSurf[0] and strSurf[1].
        /// </summary>
        public string[] getSurfaces()
        {
            if(surfaces.Count > 0)
            {
                string[] strSurf = new string[surfaces.Count];
                for(int i=1;i<=surfaces.Count;i++)
                {
                    strSurf[i - 1] = surfaces[i - 1].name;
                }
                return strSurf;
            }
            return null;
        }
        /// <summary>
        /// Same as getSurfaces for networks: names in list order, or null when the list is empty.
        /// </summary>
        public string[] getNetworks()
        {
            if (networks.Count > 0)
            {
                string[] strNet = new string[networks.Count];
                for (int i = 1; i <= networks.Count; i++)
                {
                    strNet[i - 1] = networks[i - 1].name;
                }
                return strNet;
            }
            return null;
        }
        /// <summary>
        /// write emits the Units, Project and Application elements with no content from these
        /// objects.
        /// </summary>
        public class Units
        {
            string areaUnit, linearUnit, volumeUnit, temperatureUnit, pressureUnit, diameterUnit, angularUnit, directionUnit, unitType;
            public Units()
            {
            }
        }
        public class Project
        {
            public Project()
            {
            }
        }
        public class Author
        {
            string createdBy, createdByEmail, company, companyURL, timeStamp;
            public Author()
            {
            }
        }
        public class Application
        {
            string name, desc, manufacturer, manufacturerURL, timeStamp;
            Author author;
            public Application()
            {
            }
        }
        public class Line
        {
            public Line()
            {
            }
        }
        public class Profile
        {
            public Profile()
            {
            }
        }
        public class Alignment
        {
            string name, desc;
            double length, staStart;
            List<Line> coordgeom;
            Profile profile;
            public Alignment()
            {
            }
        }
        public class Alignments
        {
            string name;
            public Alignments()
            {
            }
        }
        /// <summary>
        /// One invert of a structure: a pipe reference, a flow direction and an elevation.
        /// Struct.associatePipe creates these, and Struct.write turns each one into an Invert
        /// element.
        /// </summary>
        public class Invert
        {
            public string refPipe, flowDir;
            public double elev;
            public Invert(string refPipe, string flowDir, double elev)
            {
                this.refPipe = refPipe;
                this.flowDir = flowDir;
                this.elev = elev;
            }
        }
        /// <summary>
        /// A network structure. Reading fills the scalar elev, flowDir and refPipe from Invert
        /// elements, while writing emits Invert elements from the inverts list, which only
        /// associatePipe fills. Both constructors create that list so associatePipe and write can
        /// use it at once.
        /// </summary>
        public class Struct
        {
            public string name, desc;
            public double elevRim, elevSump;
            public double xc, yc;
            public ShapeStruct shape;
            public double elev;
            public string flowDir;
            public string refPipe;
            public List<Invert> inverts;
            public Struct()
            {
                inverts = new List<Invert>();
            }
            public Struct(string name, string desc, double elevRim, double elevSump)
            {
                this.name = name;
                this.desc = desc;
                this.elevRim = elevRim;
                this.elevSump = elevSump;
                inverts = new List<Invert>();
            }
            /// <summary>
            /// Appends an invert; write emits them in the order they were added.
            /// </summary>
            public void associatePipe(string name, string flowDir, double elev)
            {
                inverts.Add(new Invert(name, flowDir, elev));
            }
            /// <summary>
            /// Writes name, desc, elevRim and elevSump as attributes, then one Invert child per
            /// entry in inverts, then a Center child. The node must already belong to a document,
            /// since every new node comes from its OwnerDocument.
            /// </summary>
            public virtual void write(XmlNode node)
            {
                XmlAttribute attrib = node.OwnerDocument.CreateAttribute("name");
                attrib.Value = name;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("desc");
                attrib.Value = desc;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("elevRim");
                attrib.Value = elevRim.ToString();
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("elevSump");
                attrib.Value = elevSump.ToString();
                node.Attributes.Append(attrib);
                XmlNode nodeInvert;
                foreach(Invert i in inverts)
                {
                    nodeInvert = node.OwnerDocument.CreateElement("Invert");
                    attrib = node.OwnerDocument.CreateAttribute("elev");
                    attrib.Value = i.elev.ToString();
                    nodeInvert.Attributes.Append(attrib);
                    attrib = node.OwnerDocument.CreateAttribute("flowDir");
                    attrib.Value = i.flowDir.ToString();
                    nodeInvert.Attributes.Append(attrib);
                    attrib = node.OwnerDocument.CreateAttribute("refPipe");
                    attrib.Value = i.refPipe;
                    nodeInvert.Attributes.Append(attrib);
                    node.AppendChild(nodeInvert);
                }
                XmlNode children = node.OwnerDocument.CreateElement("Center");
                // Center text is xc and yc joined by one space, the layout the reader splits. xc
                // 100 and yc 200 give "100 200".
                children.InnerText = xc.ToString()+" "+yc.ToString();
                node.AppendChild(children);
            }
        }
        /// <summary>
        /// Base type for structure shapes. Struct.shape is declared as this type and holds a
        /// CircStruct after reading.
        /// </summary>
        public class ShapeStruct
        {
            public ShapeStruct()
            {
            }
        }
        public class CircStruct : ShapeStruct
        {
            public double diameter;
            public double thickness;
            public string material;
            public CircStruct()
            {
            }
            /// <summary>
            /// Adds a CircStruct child to the given node, carrying diameter and thickness
            /// attributes.
            /// </summary>
            public void write(XmlNode node)
            {
                XmlNode nodeST = node.OwnerDocument.CreateElement("CircStruct");
                XmlAttribute attrib;
                attrib = nodeST.OwnerDocument.CreateAttribute("diameter");
                attrib.Value = diameter.ToString();
                nodeST.Attributes.Append(attrib);
                attrib = nodeST.OwnerDocument.CreateAttribute("thickness");
                attrib.Value = thickness.ToString();
                nodeST.Attributes.Append(attrib);
                node.AppendChild(nodeST);
            }
        }
        /// <summary>
        /// A named pipe network holding its pipes and structures. Both constructors create the two
        /// lists so pipes and structs can be added to at once.
        /// </summary>
        public class PipeNetwork
        {
            public string name, desc, pipeNetType, alignmentRef;
            public List<Pipe> pipes;
            public List<Struct> structs;
            public PipeNetwork()
            {
                pipes = new List<Pipe>();
                structs = new List<Struct>();
            }
            public PipeNetwork(string name, string pipeNetType, string desc)
            {
                pipes = new List<Pipe>();
                structs = new List<Struct>();
                this.name = name;
                this.pipeNetType = pipeNetType;
                this.desc = desc;
            }
            /// <summary>
            /// Writes name, pipeNetType and desc as attributes. It then adds a Pipes element with
            /// one Pipe child per pipe and a Structs element with one Struct child per structure,
            /// and both elements are written even when their lists are empty.
            /// </summary>
            public void write(XmlNode node)
            {
                XmlAttribute attrib = node.OwnerDocument.CreateAttribute("name");
                attrib.Value = name;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("pipeNetType");
                attrib.Value = pipeNetType;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("desc");
                attrib.Value = desc;
                node.Attributes.Append(attrib);
                XmlNode children = node.OwnerDocument.CreateElement("Pipes");
                XmlNode children1;
                foreach (Pipe pipe in pipes)
                {
                    children1 = node.OwnerDocument.CreateElement("Pipe");
                    pipe.write(children1);
                    children.AppendChild(children1);
                }
                node.AppendChild(children);
                children = node.OwnerDocument.CreateElement("Structs");
                foreach (Struct str in structs)
                {
                    children1 = node.OwnerDocument.CreateElement("Struct");
                    str.write(children1);
                    children.AppendChild(children1);
                }
                node.AppendChild(children);
            }
        }
        /// <summary>
        /// A pipe between the references refStart and refEnd, with length, slope, shape and flow
        /// values. The flow fields are filled only by reading PipeFlow.
        /// </summary>
        public class Pipe
        {
            public string name, refEnd, refStart, desc;
            public double length, slope;
            public ShapePipe shape;
            public double flowIn, areaCatchment, hglDown, hglUp, runoffCoeff, timeInlet;
            public Pipe()
            {
            }
            public Pipe(string name, string desc, string refStart, string refEnd, double length, double slope)
            {
                this.name = name;
                this.desc = desc;
                this.refStart = refStart;
                this.refEnd = refEnd;
                this.length = length;
                this.slope = slope;
            }
            /// <summary>
            /// Writes name, desc, refStart, refEnd, length and slope as attributes of the given
            /// element and adds no child elements.
            /// </summary>
            public virtual void write(XmlNode node)
            {
                XmlAttribute attrib = node.OwnerDocument.CreateAttribute("name");
                attrib.Value = name;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("desc");
                attrib.Value = desc;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("refStart");
                attrib.Value = refStart;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("refEnd");
                attrib.Value = refEnd;
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("length");
                attrib.Value = length.ToString();
                node.Attributes.Append(attrib);
                attrib = node.OwnerDocument.CreateAttribute("slope");
                attrib.Value = slope.ToString();
                node.Attributes.Append(attrib);
            }
        }
        /// <summary>
        /// Base type for pipe cross-sections; Pipe.shape holds a CircPipe after reading.
        /// </summary>
        public class ShapePipe
        {
            public ShapePipe()
            {
            }
        }
        public class CircPipe : ShapePipe
        {
            public double diameter;
            public double thickness;
            public string material;
            public CircPipe()
            {
            }
            /// <summary>
            /// Sets diameter, thickness and material from the matching arguments.
            /// </summary>
            public CircPipe(string name, string desc, string refStart, string refEnd, double length, double slope,
                            double diameter, double thickness, string material)
            {
                this.diameter = diameter;
                this.thickness = thickness;
                this.material = material;
            }
            /// <summary>
            /// Adds a CircPipe child to the given node, carrying diameter and thickness attributes.
            /// </summary>
            public void write(XmlNode node)
            {
                XmlNode nodeSP = node.OwnerDocument.CreateElement("CircPipe");
                XmlAttribute attrib;
                attrib = nodeSP.OwnerDocument.CreateAttribute("diameter");
                attrib.Value = diameter.ToString();
                nodeSP.Attributes.Append(attrib);
                attrib = nodeSP.OwnerDocument.CreateAttribute("thickness");
                attrib.Value = thickness.ToString();
                nodeSP.Attributes.Append(attrib);
                node.AppendChild(nodeSP);
            }
        }

        /// <summary>
        /// A named point with x, y and z. readPoints takes the name from the name attribute,
        /// readSurfaces from the id attribute, and Surface.addPoint leaves it empty.
        /// </summary>
        public class CgPoint
        {
            public string name;
            public double x, y, z;
            public CgPoint() { }
            public CgPoint(string name, double x, double y, double z)
            {
                this.name = name;
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }
        /// <summary>
        /// A face of three integers in points and three in rgb. The parameterless constructor
        /// allocates both arrays as zeros so readSurfaces can fill them by index, while the other
        /// constructor keeps the caller's arrays as given.
        /// </summary>
        public class Face
        {
            public int[] points;
            public int[] rgb;
            public Face()
            {
                points = new int[3];
                rgb = new int[3];
            }
            public Face(int[] points, int[] rgb)
            {
                this.points = points;
                this.rgb = rgb;
            }
        }
        /// <summary>
        /// A surface with summary values from Definition and the points and faces below it.
        /// numPoints and numSurfaces hold the child counts from the file, and addPoint and addFace
        /// do not change them.
        /// </summary>
        public class Surface
        {
            public string name;
            public string desc;
            public string surfType;
            public string sourcedata;
            public double area2DSurf;
            public double area3DSurf;
            public double elevMax;
            public double elevMin;
            public int numPoints;
            public int numSurfaces;
            public List<CgPoint> points;
            public List<Face> faces;
            public Surface()
            {
                points = new List<CgPoint>();
                faces = new List<Face>();
            }
            public Surface(string name, string desc, string surfType)
            {
                this.name = name;
                this.desc = desc;
                this.surfType = surfType;
                points = new List<CgPoint>();
                faces = new List<Face>();
            }
            /// <summary>
            /// Adds a point with an empty name and returns it.
            /// </summary>
            public CgPoint addPoint(double x, double y, double z)
            {
                CgPoint cpPoint = new CgPoint("",x, y, z);
                points.Add(cpPoint);
                return cpPoint;
            }
            /// <summary>
            /// Wraps the caller's arrays in a Face without copying them, so later changes to those
            /// arrays show in the face.
            /// </summary>
            public Face addFace(int[] points, int[] rgb)
            {
                Face fcFace = new Face(points,rgb);
                faces.Add(fcFace);
                return fcFace;
            }
            public void write(XmlNode node)
            {

            }
        }
    }
}
