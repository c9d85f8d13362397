/*
 * Static helpers that get map data in two ways: by running the program at csiMapPath and parsing
 * its output into the static point and box arrays, and by querying the Google Maps elevation and
 * geocoding services with the keys held in the static fields. Each call overwrites the shared
 * arrays, so getPoint and getBBox results are read from those fields afterwards.
 */
namespace selbeZa
{
    using System;
    using System.Diagnostics;
    using System.Linq;

    public class maps
    {
        public static string GoogleApiKeyMap = "";
        public static string GoogleApiKeyMapElevation = "";
        public static string GoogleApiKeyMapGeoCoding = "";
        public static string csiMapPath = "";
        /// <summary>
        /// Four values per box and two per point, filled by getBBox and getPoint from the first and
        /// second output line respectively.
        /// </summary>
        public static double[] bboxLatLon = new double[4];
        public static double[] bboxOSM = new double[4];
        public static double[] pointLatLon = new double[2];
        public static double[] pointOSM = new double[2];

        /// <summary>
        /// Runs the program at csiMapPath with service as its argument. Returns its standard
        /// output split into non-empty CRLF lines, or null if it does not start.
        /// </summary>
        public static string[] ExecuteMap(string service)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo(csiMapPath)
            {
                WorkingDirectory = System.IO.Path.GetDirectoryName(csiMapPath),
                Arguments = service,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                Verb = "runas"
            };
            Process process = new Process();
            process.StartInfo = processInfo;
            // If Start returns false, null is returned; if the program cannot be found,
            // Process.Start throws instead.
            if (process.Start())
            {
                string result = process.StandardOutput.ReadToEnd();
                // The output is read to its end before waiting, so a large output cannot block the
                // child while this side waits on it.
                process.WaitForExit();
                return result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
            return null;
        }

        public static bool getPoint()
        {
            string[] res = ExecuteMap("/point");
            // Needs at least two output lines, each "a;b"; a line that does not split into exactly
            // two parts leaves its array unchanged, yet true is still returned.
            if ((res != null) && (!res.Equals("") && (res.Length > 1)))
            {
                string[] pto = res[0].Split(new char[] { ';' });
                if (pto != null && pto.Length == 2)
                {
                    pointLatLon[0] = ExtConvert.ToDouble(pto[0]);
                    pointLatLon[1] = ExtConvert.ToDouble(pto[1]);
                }
                pto = res[1].Split(new char[] { ';' });
                if (pto != null && pto.Length == 2)
                {
                    pointOSM[0] = ExtConvert.ToDouble(pto[0]);
                    pointOSM[1] = ExtConvert.ToDouble(pto[1]);
                }
                return true;
            }
            return false;
        }

        public static bool getBBox()
        {
            string[] res = ExecuteMap("/bbox");
            if ((res != null) && (!res.Equals("") && (res.Length > 1)))
            {
                // Same as getPoint but with four ';'-separated values per line.
                string[] bbox = res[0].Split(new char[] { ';' });
                if (bbox != null && bbox.Length == 4)
                {
                    bboxLatLon[0] = ExtConvert.ToDouble(bbox[0]);
                    bboxLatLon[1] = ExtConvert.ToDouble(bbox[1]);
                    bboxLatLon[2] = ExtConvert.ToDouble(bbox[2]);
                    bboxLatLon[3] = ExtConvert.ToDouble(bbox[3]);
                }
                bbox = res[1].Split(new char[] { ';' });
                if (bbox != null && bbox.Length == 4)
                {
                    bboxOSM[0] = ExtConvert.ToDouble(bbox[0]);
                    bboxOSM[1] = ExtConvert.ToDouble(bbox[1]);
                    bboxOSM[2] = ExtConvert.ToDouble(bbox[2]);
                    bboxOSM[3] = ExtConvert.ToDouble(bbox[3]);
                }
                return true;
            }
            return false;
        }

        public static point3D[] getElevations(point3D[] points)
        {
            // Returns null when the elevation key is empty, the status is not Ok, the result count
            // differs from the point count, or anything throws. x is sent as latitude and y as
            // longitude; on success each z is set in place and the same array is returned.
            if (GoogleApiKeyMapElevation != "")
            {
                try
                {
                    Google.Maps.GoogleSigned.AssignAllServices(new Google.Maps.GoogleSigned(GoogleApiKeyMapElevation));
                    Google.Maps.Elevation.ElevationRequest eReq = new Google.Maps.Elevation.ElevationRequest();
                    foreach (point3D pto in points)
                    {
                        eReq.Locations.Add(new Google.Maps.LatLng(pto.x, pto.y));
                    }
                    Google.Maps.Elevation.ElevationService eServ = new Google.Maps.Elevation.ElevationService();
                    Google.Maps.Elevation.ElevationResponse eResp = eServ.GetResponse(eReq);
                    if (eResp.Status == Google.Maps.ServiceResponseStatus.Ok && eResp.Results.Count() == points.Length)
                    {
                        for (int i = 1; i <= eResp.Results.Count(); i++)
                        {
                            points[i - 1].z = Convert.ToDouble(eResp.Results[i - 1].Elevation);
                        }
                        return points;
                    }
                }
                catch { }
            }
            return null;
        }

        public static point2D getGeoPosition(string adress)
        {
            if (GoogleApiKeyMapGeoCoding != "")
            {
                // Only the request and response are inside the try; the returned point holds
                // latitude in x and longitude in y from the first result, and null is returned
                // when the key is empty, the status is not Ok, there are no results or an
                // exception occurs.
                Google.Maps.GoogleSigned.AssignAllServices(new Google.Maps.GoogleSigned(GoogleApiKeyMapGeoCoding));
                Google.Maps.Geocoding.GeocodingRequest gReq = new Google.Maps.Geocoding.GeocodingRequest();
                try
                {
                    gReq.Address = (Google.Maps.Location)adress;
                    Google.Maps.Geocoding.GeocodingService gServ = new Google.Maps.Geocoding.GeocodingService();
                    Google.Maps.Geocoding.GeocodeResponse gResp = gServ.GetResponse(gReq);
                    if (gResp.Status == Google.Maps.ServiceResponseStatus.Ok && gResp.Results.Count() > 0)
                    {
                        double Latitude = gResp.Results[0].Geometry.Location.Latitude;
                        double Longitude = gResp.Results[0].Geometry.Location.Longitude;
                        return new point2D(Latitude, Longitude);
                    }
                }
                catch { }
            }
            return null;
        }
    }
}
