// Stand-in for SharpKml (SharpKml.Dom), written from what 005_brineLix calls: the KML 2.2
// elements Document, Folder, Placemark, Point, LineString, Style (IconStyle, LineStyle) and
// description, each writing itself as KML. Other KML elements (Polygon, MultiGeometry, Region,
// ExtendedData, views, time ...) are not modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    public abstract class Element
    {
        internal const string Kml22 = "http://www.opengis.net/kml/2.2";

        internal abstract string TagName { get; }

        internal virtual void WriteAttributes(XmlWriter w)
        {
        }

        internal abstract void WriteContent(XmlWriter w);

        internal virtual IEnumerable<Element> Children
        {
            get { yield break; }
        }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement(TagName, Kml22);
            WriteAttributes(w);
            WriteContent(w);
            w.WriteEndElement();
        }

        internal static void WriteValue(XmlWriter w, string name, string value)
        {
            if (value != null)
                w.WriteElementString(name, Kml22, value);
        }

        internal static string Number(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }
    }

    public abstract class KmlObject : Element
    {
        public string Id { get; set; }

        internal override void WriteAttributes(XmlWriter w)
        {
            if (Id != null)
                w.WriteAttributeString("id", Id);
        }
    }

    public abstract class Feature : KmlObject
    {
        internal readonly List<StyleSelector> styles = new List<StyleSelector>();

        public string Name { get; set; }
        public Description Description { get; set; }
        public Uri StyleUrl { get; set; }

        // KML 2.2 order: name, description, styleUrl, then the feature's own styles.
        internal override void WriteContent(XmlWriter w)
        {
            WriteValue(w, "name", Name);
            if (Description != null)
                Description.Write(w);
            if (StyleUrl != null)
                WriteValue(w, "styleUrl", StyleUrl.OriginalString);
            foreach (StyleSelector s in styles)
                s.Write(w);
        }

        internal override IEnumerable<Element> Children
        {
            get { return styles; }
        }
    }

    public abstract class Container : Feature
    {
        internal readonly List<Feature> features = new List<Feature>();

        /// <summary>
        /// No parent is tracked here, so a null or an already added feature is simply stored, where
        /// SharpKml throws: ArgumentNullException for null, InvalidOperationException for a feature
        /// that already belongs to another element.
        /// </summary>
        public void AddFeature(Feature feature)
        {
            features.Add(feature);
        }

        internal override void WriteContent(XmlWriter w)
        {
            base.WriteContent(w);
            foreach (Feature f in features)
                f.Write(w);
        }

        internal override IEnumerable<Element> Children
        {
            get
            {
                foreach (Element e in base.Children)
                    yield return e;
                foreach (Feature f in features)
                    yield return f;
            }
        }
    }

    public sealed class Document : Container
    {
        internal override string TagName { get { return "Document"; } }

        public void AddStyle(StyleSelector style)
        {
            styles.Add(style);
        }
    }

    public sealed class Folder : Container
    {
        internal override string TagName { get { return "Folder"; } }
    }

    public sealed class Placemark : Feature
    {
        internal override string TagName { get { return "Placemark"; } }

        public Geometry Geometry { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            base.WriteContent(w);
            if (Geometry != null)
                Geometry.Write(w);
        }

        internal override IEnumerable<Element> Children
        {
            get
            {
                foreach (Element e in base.Children)
                    yield return e;
                if (Geometry != null)
                    yield return Geometry;
            }
        }
    }

    public sealed class Description : Element
    {
        internal override string TagName { get { return "description"; } }

        public string Text { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            if (Text != null)
                w.WriteString(Text);
        }
    }

    public abstract class Geometry : KmlObject
    {
    }

    public sealed class Point : Geometry
    {
        internal override string TagName { get { return "Point"; } }

        public Vector Coordinate { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            if (Coordinate != null)
                WriteValue(w, "coordinates", Coordinate.ToKml());
        }
    }

    public sealed class LineString : Geometry
    {
        internal override string TagName { get { return "LineString"; } }

        public CoordinateCollection Coordinates { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            if (Coordinates != null)
                Coordinates.Write(w);
        }
    }

    public sealed class CoordinateCollection : Element, IEnumerable<Vector>
    {
        private readonly List<Vector> _points = new List<Vector>();

        internal override string TagName { get { return "coordinates"; } }

        /// <summary>
        /// This collection offers only Add and enumeration; SharpKml's CoordinateCollection
        /// implements ICollection&lt;Vector&gt;, with Count, Contains, Remove and Clear as well.
        /// </summary>
        public void Add(Vector item)
        {
            _points.Add(item);
        }

        // Tuples are separated by white space: one per line.
        internal override void WriteContent(XmlWriter w)
        {
            var tuples = new List<string>();
            foreach (Vector v in _points)
                tuples.Add(v.ToKml());
            w.WriteString(string.Join("\n", tuples));
        }

        public IEnumerator<Vector> GetEnumerator()
        {
            return _points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _points.GetEnumerator();
        }
    }

    public abstract class StyleSelector : KmlObject
    {
    }

    public sealed class Style : StyleSelector
    {
        internal override string TagName { get { return "Style"; } }

        public IconStyle Icon { get; set; }
        public LineStyle Line { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            if (Icon != null)
                Icon.Write(w);
            if (Line != null)
                Line.Write(w);
        }
    }

    public enum ColorMode
    {
        Normal,
        Random
    }

    public abstract class ColorStyle : KmlObject
    {
        public Color32? Color { get; set; }
        public ColorMode? ColorMode { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            if (Color.HasValue)
                WriteValue(w, "color", Color.Value.ToKml());
            if (ColorMode.HasValue)
                WriteValue(w, "colorMode", ColorMode.Value == Dom.ColorMode.Random ? "random" : "normal");
        }
    }

    public sealed class IconStyle : ColorStyle
    {
        internal override string TagName { get { return "IconStyle"; } }

        public double? Scale { get; set; }
        public IconLink Icon { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            base.WriteContent(w);
            if (Scale.HasValue)
                WriteValue(w, "scale", Number(Scale.Value));
            if (Icon != null)
                Icon.Write(w);
        }

        public sealed class IconLink : Element
        {
            public IconLink(Uri href)
            {
                Href = href;
            }

            internal override string TagName { get { return "Icon"; } }

            public Uri Href { get; set; }

            internal override void WriteContent(XmlWriter w)
            {
                if (Href != null)
                    WriteValue(w, "href", Href.OriginalString);
            }
        }
    }

    public sealed class LineStyle : ColorStyle
    {
        internal override string TagName { get { return "LineStyle"; } }

        public double? Width { get; set; }

        internal override void WriteContent(XmlWriter w)
        {
            base.WriteContent(w);
            if (Width.HasValue)
                WriteValue(w, "width", Number(Width.Value));
        }
    }

    /// <summary>Where a feature is seen from: its latitude, longitude and altitude, null where unknown.</summary>
    public sealed class LookAt
    {
        /// <summary>
        /// SharpKml's LookAt is a KML view element that also has Range, Tilt, Heading and
        /// AltitudeMode; this one keeps only the three position values and is not an Element, so it
        /// cannot be written.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Altitude { get; set; }
    }
}
