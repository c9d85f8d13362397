// Stand-in for the gmaps-api-net client (Google.Maps) of the Google Maps web services.
// It holds only the members the program calls: the key (GoogleSigned), locations, and the
// geocoding and elevation requests. The web service can't be reached from here, so every
// GetResponse fails the way the client does offline: it throws a WebException (name resolution
// failure) and returns no data. Nothing is fetched and no result is made up.
using System.Collections.Generic;
using System.Net;

namespace Google.Maps
{
    /// <summary>Stato di una risposta del servizio.</summary>
    public enum ServiceResponseStatus
    {
        Unknown,
        Ok,
        ZeroResults,
        OverQueryLimit,
        RequestDenied,
        InvalidRequest
    }

    /// <summary>Chiave di accesso ai servizi.</summary>
    public class GoogleSigned
    {
        private static GoogleSigned universal;

        public GoogleSigned(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; private set; }

        public static GoogleSigned SigningInstance { get { return universal; } }

        public static void AssignAllServices(GoogleSigned signingInstance)
        {
            universal = signingInstance;
        }
    }

    /// <summary>Località: un indirizzo o una coppia di coordinate.</summary>
    public class Location
    {
        private readonly string value;

        protected Location() { }

        public Location(string address)
        {
            value = address;
        }

        public static explicit operator Location(string address)
        {
            return new Location(address);
        }

        public override string ToString()
        {
            return value;
        }
    }

    /// <summary>Coordinate geografiche in gradi decimali.</summary>
    public class LatLng : Location
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }

        public override string ToString()
        {
            return Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    internal static class Unreachable
    {
        /// <summary>
        /// What a request does without network: the host name of the service is not resolved.
        /// </summary>
        internal static WebException Fail(string service)
        {
            return new WebException("The remote name could not be resolved: '" + service + "'", WebExceptionStatus.NameResolutionFailure);
        }
    }
}

namespace Google.Maps.Geocoding
{
    public class GeocodingRequest
    {
        public Location Address { get; set; }
    }

    public class Geometry
    {
        public LatLng Location { get; set; }
    }

    public class Result
    {
        public Geometry Geometry { get; set; }
    }

    public class GeocodeResponse
    {
        public ServiceResponseStatus Status { get; set; }
        public Result[] Results { get; set; }
    }

    public class GeocodingService
    {
        public GeocodeResponse GetResponse(GeocodingRequest request)
        {
            throw Unreachable.Fail("maps.googleapis.com");
        }
    }
}

namespace Google.Maps.Elevation
{
    public class ElevationRequest
    {
        public ElevationRequest()
        {
            Locations = new List<Location>();
        }

        public List<Location> Locations { get; set; }
    }

    public class ElevationResult
    {
        public decimal Elevation { get; set; }
        public LatLng Location { get; set; }
    }

    public class ElevationResponse
    {
        public ServiceResponseStatus Status { get; set; }
        public ElevationResult[] Results { get; set; }
    }

    public class ElevationService
    {
        public ElevationResponse GetResponse(ElevationRequest request)
        {
            throw Unreachable.Fail("maps.googleapis.com");
        }
    }
}

// Namespaces that the program names in its usings only.
namespace Google.Maps.Direction { internal static class Placeholder { } }
namespace Google.Maps.StaticMaps { internal static class Placeholder { } }
namespace Google.Maps.Geometry { internal static class Placeholder { } }
namespace Google.Maps.Routing.Element { internal static class Placeholder { } }
