/*
 * Queries a remote photovoltaic calculation web API for a fixed-mount system at a given location
 * and turns its JSON reply into nested classes. Service builds a query string from six numbers,
 * downloads it synchronously and hands the text to Json.NET. Json.NET fills the public fields of
 * Inputs and Outputs by matching JSON keys to field names or JsonProperty names. Any exception
 * during download or parsing makes Service return null, so callers must check for null and cast
 * the object result to PVCalc.
 */
using System;
using Newtonsoft.Json;
using System.Net;
namespace selbeZa
{
    public class PVCalc
    {
        public Inputs inputs;
        public Outputs outputs;

        /// <summary>
        /// slope is sent as angle and azimuth as aspect. Each number is formatted with
        /// ExtConvert.ToString before it is appended, and no value is range-checked here.
        /// </summary>
        public static object Service(double lat, double lon, double slope, double peakpower, double azimuth, double loss)
        {
            WebClient wc = new WebClient();
            string url = "https://re.jrc.ec.europa.eu/api/v5_2/PVcalc";
            // ?lat=45&lon=8&peakpower=10&loss=14&angle=15&aspect=15&outputformat=json
            string reqstring = url + "?lat=" + ExtConvert.ToString(lat) + "&lon=" + ExtConvert.ToString(lon) + "&angle=" + ExtConvert.ToString(slope) + "&peakpower=" + ExtConvert.ToString(peakpower) + "&loss=" + ExtConvert.ToString(loss) + "&aspect=" + ExtConvert.ToString(azimuth)+"&outputformat=json";
            try
            {
                // DownloadString blocks until the whole response arrives. An HTTP error status
                // raises WebException, which the catch below turns into null.
                var returnvalue = wc.DownloadString(reqstring);
                // Fields missing from the JSON keep their defaults: null for nested objects and 0
                // for numbers. A reply without outputs therefore gives a PVCalc whose outputs is
                // null, not an exception.
                PVCalc calc = Newtonsoft.Json.JsonConvert.DeserializeObject<PVCalc>(returnvalue);
                return calc;
            }catch (Exception)
            {
                return null;
            }
        }

        public class Inputs
        {
            public MountingSystem mounting_system;


            public class MountingSystem
            {
                /// <summary>
                /// The @ prefix lets the C# keyword fixed serve as a field name, so it matches the
                /// JSON key "fixed".
                /// </summary>
                public Fixed @fixed;

                public class Fixed
                {
                    public Slope slope;
                    public Azimuth azimuth;
                    public string type;

                    public class Slope
                    {
                        public double value;
                        public bool optimal;
                    }

                    public class Azimuth
                    {
                        public double value;
                        public bool optimal;
                    }
                }
            }

            public PVmodule pv_module;

            public class PVmodule
            {
                public string technology;
                public double peak_power;
                public double system_loss;
            }

            public MeteoData meteo_data;

            public class MeteoData
            {
                public string radiation_db;
                public string meteo_db;
                public int year_min;
                public int year_max;
                public bool use_horizon;
                public string horizon_db;
            }

            public Location location;

            public class Location
            {
                public double latitude;
                public double longitude;
                public double elevation;
            }
        }

        public class Outputs
        {
            public Monthly monthly;

            public class Monthly
            {
                /// <summary>
                /// Deserialized as an array with one element per entry of the monthly list in the
                /// reply.
                /// </summary>
                public Fixed[] @fixed;

                public class Fixed
                {
                    public double month;
                    public double E_d;
                    public double E_m;
                    /// <summary>
                    /// JsonProperty maps keys such as H(i)_d, whose parentheses are not allowed in
                    /// C# identifiers, onto these fields.
                    /// </summary>
                    [JsonProperty("H(i)_d")]
                    public double Hi_i_d;
                    [JsonProperty("H(i)_m")]
                    public double Hi_i_m;
                    public double SD_m;
                }
            }

            public Totals totals;

            public class Totals
            {
                public Fixed @fixed;

                public class Fixed
                {
                    public double E_d;
                    public double E_m;
                    public double E_y;
                    [JsonProperty("H(i)_d")]
                    public double H_i_d;
                    [JsonProperty("H(i)_m")]
                    public double H_i_m;
                    [JsonProperty("H(i)_y")]
                    public double H_i_y;
                    public double SD_m;
                    public double SD_y;
                    public double l_aoi;
                    public double l_spec;
                    public double l_tg;
                    public double l_total;
                }
            }
        }
    }
}
