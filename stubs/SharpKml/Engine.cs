// Stand-in for SharpKml (SharpKml.Engine), written from what 005_brineLix calls: KmlFile creates
// a file around a root element and saves it as KML 2.2 XML, or loads one (Document, Folder,
// Placemark with Point or LineString, Style, name, description, styleUrl; other elements are
// skipped); Flatten walks an element tree; CalculateLookAt centres a placemark on its geometry.
// It does not check ids, resolve links or styles, nor read KMZ.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using SharpKml.Base;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public sealed class KmlFile
    {
        private KmlFile(Element root)
        {
            Root = root;
        }

        public Element Root { get; private set; }

        // duplicates: whether the same id may stand on more than one element; ids are written as
        // given either way.
        public static KmlFile Create(Element root, bool duplicates)
        {
            return new KmlFile(root);
        }

        /// <summary>Writes &lt;kml&gt; with the root inside it; the stream is left open.</summary>
        public void Save(Stream stream)
        {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), CloseOutput = false };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("kml", Element.Kml22);
                if (Root != null)
                    Root.Write(w);
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        /// <summary>Reads KML; the root is the first feature inside &lt;kml&gt;.</summary>
        public static KmlFile Load(Stream stream)
        {
            XDocument doc = XDocument.Load(stream);
            XElement top = doc.Root;
            Element root = null;
            if (top.Name.LocalName == "kml")
            {
                foreach (XElement x in top.Elements())
                {
                    root = ReadFeature(x);
                    if (root != null) break;
                }
            }
            else
            {
                root = ReadFeature(top);
            }
            return new KmlFile(root);
        }

        private static Feature ReadFeature(XElement x)
        {
            Feature f;
            switch (x.Name.LocalName)
            {
                case "Document": f = new Document(); break;
                case "Folder": f = new Folder(); break;
                case "Placemark": f = new Placemark(); break;
                default: return null;
            }
            f.Id = (string)x.Attribute("id");
            foreach (XElement c in x.Elements())
            {
                switch (c.Name.LocalName)
                {
                    case "name": f.Name = c.Value; break;
                    case "description": f.Description = new Description { Text = c.Value }; break;
                    case "styleUrl": f.StyleUrl = new Uri(c.Value.Trim(), UriKind.RelativeOrAbsolute); break;
                    case "Style": f.styles.Add(ReadStyle(c)); break;
                    case "Point":
                    case "LineString":
                        if (f is Placemark) ((Placemark)f).Geometry = ReadGeometry(c);
                        break;
                    default:
                        Feature child = ReadFeature(c);
                        if (child != null && f is Container) ((Container)f).AddFeature(child);
                        break;
                }
            }
            return f;
        }

        private static Geometry ReadGeometry(XElement x)
        {
            XElement coords = x.Elements().FirstOrDefault(e => e.Name.LocalName == "coordinates");
            var list = new CoordinateCollection();
            if (coords != null)
            {
                foreach (string t in coords.Value.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    list.Add(Vector.Parse(t));
            }
            if (x.Name.LocalName == "Point")
            {
                var p = new Point { Coordinate = list.FirstOrDefault() };
                p.Id = (string)x.Attribute("id");
                return p;
            }
            var l = new LineString { Coordinates = list };
            l.Id = (string)x.Attribute("id");
            return l;
        }

        private static Style ReadStyle(XElement x)
        {
            var s = new Style();
            s.Id = (string)x.Attribute("id");
            foreach (XElement c in x.Elements())
            {
                if (c.Name.LocalName == "IconStyle")
                {
                    s.Icon = new IconStyle();
                    ReadColor(s.Icon, c);
                    XElement scale = Child(c, "scale");
                    if (scale != null) s.Icon.Scale = double.Parse(scale.Value, System.Globalization.CultureInfo.InvariantCulture);
                    XElement icon = Child(c, "Icon");
                    XElement href = icon != null ? Child(icon, "href") : null;
                    if (href != null) s.Icon.Icon = new IconStyle.IconLink(new Uri(href.Value.Trim(), UriKind.RelativeOrAbsolute));
                }
                else if (c.Name.LocalName == "LineStyle")
                {
                    s.Line = new LineStyle();
                    ReadColor(s.Line, c);
                    XElement width = Child(c, "width");
                    if (width != null) s.Line.Width = double.Parse(width.Value, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return s;
        }

        private static void ReadColor(ColorStyle s, XElement x)
        {
            s.Id = (string)x.Attribute("id");
            XElement color = Child(x, "color");
            if (color != null) s.Color = Color32.Parse(color.Value);
            XElement mode = Child(x, "colorMode");
            if (mode != null) s.ColorMode = mode.Value.Trim() == "random" ? ColorMode.Random : ColorMode.Normal;
        }

        private static XElement Child(XElement x, string name)
        {
            return x.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }
    }

    public static class ElementExtensions
    {
        /// <summary>The element and every element below it, depth first.</summary>
        public static IEnumerable<Element> Flatten(Element element)
        {
            if (element == null) yield break;
            yield return element;
            foreach (Element c in element.Children)
                foreach (Element e in Flatten(c))
                    yield return e;
        }
    }

    public static class FeatureExtensions
    {
        /// <summary>
        /// Centre of the placemark's geometry (a Point's own position, the middle of a
        /// LineString's bounds); a missing altitude counts as 0. Without a geometry or
        /// coordinates the values are null.
        /// </summary>
        public static LookAt CalculateLookAt(this Feature feature)
        {
            var look = new LookAt();
            var placemark = feature as Placemark;
            var pts = new List<Vector>();
            if (placemark != null && placemark.Geometry is Point && ((Point)placemark.Geometry).Coordinate != null)
                pts.Add(((Point)placemark.Geometry).Coordinate);
            else if (placemark != null && placemark.Geometry is LineString && ((LineString)placemark.Geometry).Coordinates != null)
                pts.AddRange(((LineString)placemark.Geometry).Coordinates);
            if (pts.Count == 0)
                return look;
            look.Latitude = (pts.Min(p => p.Latitude) + pts.Max(p => p.Latitude)) / 2;
            look.Longitude = (pts.Min(p => p.Longitude) + pts.Max(p => p.Longitude)) / 2;
            look.Altitude = (pts.Min(p => p.Altitude ?? 0) + pts.Max(p => p.Altitude ?? 0)) / 2;
            return look;
        }
    }
}
