using Google.Maps;
using Google.Maps.Elevation;
using Google.Maps.Geocoding;
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace selbeZa
{
    /// <summary>
    /// Classe che contiene tutti i metodi per ricavare informazioni dalle mappe
    /// </summary>
    public class maps
    {


        /// <summary>
        /// Google Maps API KEY
        /// </summary>
        public static string GoogleApiKeyMap = "";
        public static string GoogleApiKeyMapElevation = "";
        public static string GoogleApiKeyMapGeoCoding = "";

        /// <summary>
        /// Percorso eseguibile zenlelixMap.exe
        /// </summary>
        public static string zenlelixMapPath = "";
        /// <summary>
        /// Bounding Box in Lon-Lat
        /// </summary>
        public static double[] bboxLatLon = new double[4];
        /// <summary>
        /// Bounding Box in UTM
        /// </summary>
        public static double[] bboxOSM = new double[4];
        /// <summary>
        /// requested map poin Latitude-Longitude
        /// </summary>
        public static double[] pointLatLon = new double[2];
        /// <summary>
        /// requested map point UTM
        /// </summary>
        public static double[] pointOSM = new double[2];

        /// <summary>
        /// Esegue zenlelixMap con un determinato servizio
        /// </summary>
        /// <param name="service">Servizio ('bbox\'oppure 'point')</param>
        /// <returns></returns>
        public static string[] ExecuteMap(string service)
        {
            // Call zenlelixMap.exe

            ProcessStartInfo sInfo = new ProcessStartInfo(zenlelixMapPath);
            // The tool runs from its own folder so that relative paths inside it resolve there.
            sInfo.WorkingDirectory = Path.GetDirectoryName(zenlelixMapPath);
            sInfo.Arguments = service;
            sInfo.UseShellExecute = false;
            sInfo.RedirectStandardOutput = true;
            sInfo.Verb = "runas";
            Process prc = new Process();
            prc.StartInfo = sInfo;
            bool result = prc.Start();
            if (result)
            {
                // Restituisce l'output stream la quale é un parametro json
                string json = prc.StandardOutput.ReadToEnd();
                prc.WaitForExit();
                // Lines are split on CRLF only, and empty lines are discarded.
                string[] lines = json.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                return lines;

            }
            else return null;
        }

        /// <summary>
        /// Recupera le informazioni su una posizione definita graficamente su mappa Map
        /// </summary>
        /// <returns>restituisce falso se non ci sono informazioni utili per il posizionamento</returns>
        public static bool getPoint()
        {
            string[] lines = ExecuteMap("/point");
            // The first line is expected as "lat;lon" and the second as projected "x;y". It
            // returns true even when a line fails to parse, leaving the previous values in place.
            if (lines != null && !lines.Equals("") && lines.Length > 1)
            {
                //latitude-longitude:
                string[] latlon = lines[0].Split(new char[] { ';' });
                if (latlon != null && latlon.Length == 2)
                {
                    pointLatLon[0] = ExtConvert.ToDouble(latlon[0]); // latMin
                    pointLatLon[1] = ExtConvert.ToDouble(latlon[1]); // lonMin
                }
                latlon = lines[1].Split(new char[] { ';' });
                if (latlon != null && latlon.Length == 2)
                {
                    pointOSM[0] = ExtConvert.ToDouble(latlon[0]); // towXMin
                    pointOSM[1] = ExtConvert.ToDouble(latlon[1]); // towYMin
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Recupera i Bounding Box definito su mappa google
        /// </summary>
        /// <returns>Se ritorna false la richiesta non è andata a buon fine</returns>
        public static bool getBBox()
        {
            // possibili risposta:
            // - 0 nessun file aperto
            // - latitude min:longitued min:latitude max: longitued max -> Lon/Lat
            // - tow x min:tow y min - tow x max : tow y max
            string[] lines = ExecuteMap("/bbox");
            // Each line holds four ";"-separated values. A line with a different count leaves the
            // matching array unchanged.
            if (lines != null && !lines.Equals("") && lines.Length > 1)
            {
                // Lon/Lat
                string[] latlon = lines[0].Split(new char[] { ';' });
                if (latlon != null && latlon.Length == 4)
                {
                    bboxLatLon[0] = ExtConvert.ToDouble(latlon[0]); // latMin
                    bboxLatLon[1] = ExtConvert.ToDouble(latlon[1]); // lonMin
                    bboxLatLon[2] = ExtConvert.ToDouble(latlon[2]); // latMax
                    bboxLatLon[3] = ExtConvert.ToDouble(latlon[3]); // lonMax
                }
                // OSM
                latlon = lines[1].Split(new char[] { ';' });
                if (latlon != null && latlon.Length == 4)
                {
                    bboxOSM[0] = ExtConvert.ToDouble(latlon[0]); // towXMin
                    bboxOSM[1] = ExtConvert.ToDouble(latlon[1]); // towYMin
                    bboxOSM[2] = ExtConvert.ToDouble(latlon[2]); // towXMax
                    bboxOSM[3] = ExtConvert.ToDouble(latlon[3]); // towYMax
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Restituisce la quota
        /// </summary>
        /// <param name="points">Vettore di point3D (x=lat, y=lon)</param>
        /// <returns>L'array di punti in cui la coordinata z contiene la quota</returns>
        public static point3D[] getElevations(point3D[] points)
        {
            if (GoogleApiKeyMapElevation != "")
            {
                try
                {
                    // AssignAllServices sets the key for every service in the library, so a later
                    // call with the geocoding key replaces this one.
                    GoogleSigned.AssignAllServices(new GoogleSigned(GoogleApiKeyMapElevation));
                    ElevationRequest request = new ElevationRequest();
                    // x is taken as latitude and y as longitude.
                    foreach (point3D pt in points) request.Locations.Add(new LatLng(pt.x, pt.y));
                    ElevationService eService = new ElevationService();
                    ElevationResponse response = eService.GetResponse(request);

                    // The elevations are written into z of the same array passed in, but only when
                    // the response has exactly one result per point. Otherwise the result is null.
                    if (response.Status == Google.Maps.ServiceResponseStatus.Ok && response.Results.Count() == points.Length)
                    {
                        for (int i = 1; i <= response.Results.Count(); i++) points[i - 1].z = Convert.ToDouble(response.Results[i - 1].Elevation);
                        return points;
                    }
                }catch 
                {
                    // Any request failure is reported as null, the same as an empty key or a
                    // non-OK status.
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Restituisce la coordinate geografiche a partire da una stringa di richiesta
        /// </summary>
        /// <param name="adress">Richiesta indirizzo (es: "Via del Corso, Rome, Italy"</param>
        /// <returns></returns>
        public static point2D getGeoPosition(string adress)
        {
            if (GoogleApiKeyMapGeoCoding != "")
            {
                GoogleSigned.AssignAllServices(new GoogleSigned(GoogleApiKeyMapGeoCoding));
                GeocodingRequest request = new GeocodingRequest();
                try
                {
                    request.Address = adress;
                    GeocodingService gService = new GeocodingService();
                    GeocodeResponse response = gService.GetResponse(request);
                    // Only the first geocoding match is used. The returned point has x=latitude
                    // and y=longitude.
                    if (response.Status == Google.Maps.ServiceResponseStatus.Ok && response.Results.Count() > 0)
                    {
                        double lat = response.Results[0].Geometry.Location.Latitude;
                        double lon = response.Results[0].Geometry.Location.Longitude;
                        return new point2D(lat, lon);
                    }
                }
                catch (Exception){}
                
            }
            return null;
        }

    }
}
