/*
 * Plain data shapes that Newtonsoft.Json fills from a geocoding reply: a status plus results, each
 * with address components and geometry; property names match the JSON keys exactly, which is why
 * they are lower-case with underscores.
 */
using System;

namespace GoogleGeocodingApi
{
    public class GoogleGeocodingResults
    {
        public Result[] results { get; set; }
        public string status { get; set; }
        /// <summary>
        /// True only for the exact status string "OK"; any other status, or null, gives false.
        /// </summary>
        public bool Success => status == "OK";
    }

    public class Result
    {
        public Address_Component[] address_components { get; set; }
        public Geometry geometry { get; set; }
    }

    public class Address_Component
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public string[] types { get; set; }
    }

    public class Geometry
    {
        public Location location { get; set; }
        public Bounds bounds { get; set; }
        public Viewport viewport { get; set; }
    }

    public class Bounds
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Northeast
    {
        public float lat { get; set; }
        public float lng { get; set; }
    }

    public class Southwest
    {
        public float lat { get; set; }
        public float lng { get; set; }
    }

    public class Location
    {
        public float lat { get; set; }
        public float lng { get; set; }

        public override string ToString()
        {
            // Gives "lat,lng" with dot decimals: under a comma-decimal culture "1,5@2,5" becomes
            // "1.5,2.5"; the '@' keeps the pair separator apart from decimal commas during the
            // first replace.
            return $"{lat}@{lng}".Replace(',', '.').Replace('@',',');
        }
    }

    public class Viewport
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }
}
