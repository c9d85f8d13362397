/*
 * Writes network nodes and pipes to a KML file with SharpKml, and reads topographic points back
 * from one. export picks the node and pipe object types from the exact model extension (".acq" or
 * ".fgn") and passes them to exportRete. exportRete builds one "Rete" folder holding a point
 * placemark per node and a line placemark per pipe. importPuntiTopografici turns each placemark's
 * computed look-at position into UTM coordinates, adds a topographic point for it, and saves the
 * component. import dispatches on the same extensions as export.
 */
using selbeZa;
using SharpKml.Base;
using SharpKml.Dom;
using SharpKml.Engine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace brineLix
{
    public class Kml
    {
        public static string[] getExportMode(csiComponent component)
        {
            return new string[] { "Rete" };
        }

        //extensions
        //---------------------------------------------------
        public static bool export(csiComponent component, String filenameOut, string[] options)
        {
            //pozzetti e condotte
            //----------------------
            if ((component.getModelExt().Equals(".acq")))
            {
                // Any exception during writing is swallowed and reported only as a false result.
                try
                {
                    exportAcq(component, filenameOut, options);
                }
                catch
                {
                    return false;
                }                
            }
            //----------------------
            if ((component.getModelExt().Equals(".fgn")))
            {
                try
                {
                    // The options are not forwarded for ".fgn"; exportFgn ignores them in any
                    // case.
                    exportFgn(component, filenameOut, null);
                }
                catch
                {
                    return false;
                }
            }
            // An extension matching neither case also returns true, even though no file has been
            // written.
            return true;
        }

        public static void exportPuntiTopografici(csiComponent component, String filenameOut, Dictionary<String, String> sheets)
        {
        }

        public static void exportAcq(csiComponent component, String filenameOut, string[] options)
        {
            // The acq network uses message-type codes for its node and pipe object types, while
            // exportFgn passes csiType constants.
            exportRete(component, filenameOut, (int)typeMessage.mNodi, (int)typeMessage.mTerrainTubi);
        }

        // i nodi (pozzetti) e le condotte dei tipi dati, in latitudine e longitudine
        static void exportRete(csiComponent component, String filenameOut, int tipoNodi, int tipoCondotte)
        {
            //creazione file KML
            //---------------------------------------------------
            if (File.Exists(filenameOut)) File.Delete(filenameOut);
            // The existing file is deleted first because FileMode.CreateNew throws if the file is
            // already there.
            var fileStream = new System.IO.FileStream(filenameOut, System.IO.FileMode.CreateNew);

            //creazione stream
            //---------------------------------------------------
            var document = new Document();
            KmlFile kml = KmlFile.Create(document, false);
            
            //---------------------------------------------------
            //style pozzetto
            var pozzetto_s = new Style();
            pozzetto_s.Id = "pozzetto";
            pozzetto_s.Icon = new IconStyle();
            // SharpKml's Color32 takes alpha, blue, green and red in that order, so this is opaque
            // green. With ColorMode.Random, viewers vary the shade of this colour for each
            // feature.
            pozzetto_s.Icon.Color = new Color32(255, 0, 255, 0);
            pozzetto_s.Icon.ColorMode = ColorMode.Random;
            pozzetto_s.Icon.Icon = new IconStyle.IconLink(new Uri("http://maps.example/models/mapimages/pozzetto.png"));
            pozzetto_s.Icon.Scale = 1.1;
            document.AddStyle(pozzetto_s);

            //style condotta
            var condotta_s = new Style();
            condotta_s.Id = "condotta";
            condotta_s.Line = new LineStyle();
            condotta_s.Line.Color = new Color32(255, 0, 255, 0);
            condotta_s.Line.ColorMode = ColorMode.Random;
            condotta_s.Line.Width = 5;
            document.AddStyle(condotta_s);

            //creazione cartella Rete
            //---------------------------------------------------
            var Rete = new SharpKml.Dom.Folder();
            // All output sits under this single top-level folder, with "Pozzetti" and "Condotte"
            // as its subfolders.
            Rete.Id = "Rete";
            Rete.Name = "Rete";
            document.AddFeature(Rete);

            //creazione cartella pozzetti
            //---------------------------------------------------
            var objects = component.getObjects(tipoNodi);
            // A null result skips the whole subfolder, while an empty collection still adds an
            // empty one.
            if (objects != null)
            {
                var pozzetti = new SharpKml.Dom.Folder();
                pozzetti.Name = "Pozzetti";
                Rete.AddFeature(pozzetti);

                foreach (csiObject o in objects)
                {
                    // An object that is not a csiProduct becomes null here, and the next line then
                    // throws; export turns that into false.
                    var pozzetto = o as csiProduct;

                    // The geographic coordinates (X latitude, Y longitude, as the map reads them) go into
                    // the Vector, which KML writes as longitude,latitude.
                    var pt = new point3D(pozzetto.getX(csiObject.coordMode.coordFile), pozzetto.getY(csiObject.coordMode.coordFile), pozzetto.getZ(csiObject.coordMode.coordFile));

                    //point geometry
                    var pozzetto_p = new SharpKml.Dom.Point();
                    pozzetto_p.Coordinate = new SharpKml.Base.Vector(pt.x, pt.y, pt.z);

                    //placemark
                    var p = new SharpKml.Dom.Placemark();
                    // The node's ID becomes the placemark Id and its "Nome" variable becomes the
                    // visible name.
                    p.Id = pozzetto.ID.ToString();
                    p.Geometry = pozzetto_p;
                    p.Name = pozzetto.getVarS("Nome");
                    // The "#pozzetto" fragment must match the Id given to the node style above, or
                    // the style will not apply.
                    p.StyleUrl = new Uri("#pozzetto", UriKind.Relative);
                    pozzetti.AddFeature(p);
                }
            }

            //creazione cartella condotte
            //---------------------------------------------------
            objects = component.getObjects(tipoCondotte);
            if (objects != null)
            {
                var condotte = new SharpKml.Dom.Folder();
                condotte.Name = "Condotte";
                Rete.AddFeature(condotte);

                foreach (csiObject o in objects)
                {
                    var condotta = o;
                    // The pipe geometry comes back as an array of points in file coordinates, and
                    // each point becomes one vertex of the line in the same order.
                    var condotta_a = o.loadCoords(csiObject.coordMode.coordFile);

                    //geometria condotta
                    var condotta_l = new SharpKml.Dom.LineString();
                    condotta_l.Id = condotta.ID.ToString();
                    condotta_l.Coordinates = new CoordinateCollection();

                    // The loop runs from 1 to Length and reads element i-1, so every point is
                    // used. An empty array yields a LineString with no coordinates.
                    for (var i = 1; i <= condotta_a.Length; i++)
                    {
                        condotta_l.Coordinates.Add(new SharpKml.Base.Vector(condotta_a[i - 1].x, condotta_a[i - 1].y, condotta_a[i - 1].z));
                    }


                    //placemark condotta
                    var p = new SharpKml.Dom.Placemark();
                    p.Id = condotta.ID.ToString();
                    p.Geometry = condotta_l;
                    p.Name = condotta.getVarS("Nome");
                    p.Description = new Description();
                    // The pipe's tooltip text is reused as the placemark's description balloon.
                    p.Description.Text = condotta.getTooltip(new csiDrawMode(null, 0, false, false));

                    p.StyleUrl = new Uri("#condotta", UriKind.Relative);
                    condotte.AddFeature(p);
                }
            }

            // The whole document is written in one step only after both folders are filled, so an
            // exception earlier leaves the freshly created file empty.
            kml.Save(fileStream);
            fileStream.Close();
        }

        public static void exportFgn(csiComponent component, String filenameOut, string[] options)
        {
            exportRete(component, filenameOut, csiComponent.csiType.POZZETTOFOGNA, csiComponent.csiType.COLLETTORESCARICO);
        }
        //---------------------------------------------------

        //------------------------------------------------------------------------
        // Import
        //------------------------------------------------------------------------
        public static string[] getImportMode(csiComponent component)
        {
            return new string[] { "Rete" };
        }

        //extensions
        //---------------------------------------------------
        public static void import(csiComponent component, string filenameIn, string[] options)
        {
            //---------------------------------------------------
            if (component.getModelExt().Equals(".acq"))
            {
                // Matching is exact. Any other extension imports nothing and raises no error.
                importAcq(component, filenameIn, options);
                return;
            }
            //---------------------------------------------------
            if (component.getModelExt().Equals(".fgn"))
            {
                importFgn(component, filenameIn, null);
                return;
            }
        }

        public static void importPuntiTopografici(csiComponent component, String filenameIn, Dictionary<string, string> sheets)
        {
            try
            {
                // FileMode.Open throws when the file is missing. The outer catch hides that and
                // every other failure, and the component is then not saved.
                using (var stream = System.IO.File.Open(filenameIn, System.IO.FileMode.Open))
                {
                    var kml = SharpKml.Engine.KmlFile.Load(stream);
                    // Flatten walks the entire element tree, so placemarks nested inside folders
                    // are imported as well.
                    var features = SharpKml.Engine.ElementExtensions.Flatten(kml.Root);
                    foreach (var placemark in features.OfType<SharpKml.Dom.Placemark>())
                    {
                        var utmZone = "";
                        double utmX = 0;
                        double utmY = 0;
                        // Latitude and longitude come from a view computed for the placemark's
                        // geometry. If either is null, .Value throws, which stops the loop; points
                        // already added stay but are not saved.
                        var lat = placemark.CalculateLookAt().Latitude;
                        var lon = placemark.CalculateLookAt().Longitude;
                        // The northing is returned into utmY and the easting into utmX. The zone
                        // is discarded, so points from different zones share one plane.
                        selbeZa.GIS.LLtoUTM(lat.Value, lon.Value, out utmY, out utmX, out utmZone);
                        // The look-at altitude is used as Z.
                        var p = new point3D(utmX, utmY, placemark.CalculateLookAt().Altitude.Value);
                        var name = placemark.Name;
                        // Only an empty name is replaced with the next generated name. A null name
                        // is passed on unchanged.
                        if (name == "")
                            name = component.getNextName((int)typeMessage.mPuntiTopografici, "");
                        csiPuntoTopografico.add(component, name, p);
                    }
                }

                // Save runs once, after every placemark has been added.
                component.Save();
            }
            catch (Exception)
            {
            }
        }

        public static void importAcq(csiComponent component, String filenameIn, string[] options)
        {
        }

        public static void importFgn(csiComponent component, String filenameIn, string[] options)
        {
        }
        //---------------------------------------------------
    }
}
