/*
 * Data shapes a nearby-search reply is deserialized into by GetPointsOfInterest, named after the
 * JSON keys; Geometry is shared with the geocoding types.
 */
using Newtonsoft.Json;

namespace GoogleGeocodingApi
{
    public class GooglePlaceResults
    {
        /// <summary>
        /// Typed object[] so elements of any shape deserialize.
        /// </summary>
        public object[] html_attributions { get; set; }
        public PlaceResult[] results { get; set; }
        public string status { get; set; }
        public string next_page_token { get; set; }
    }

    public class PlaceResult
    {
        public string name { get; set; }
        public string vicinity { get; set; }
        public Geometry geometry { get; set; }
        public Opening_Hours opening_hours { get; set; }
        public Plus_Code plus_code { get; set; }
    }

    public class Plus_Code
    {
        public string compound_code { get; set; }
        public string global_code { get; set; }
    }

    public class Opening_Hours
    {
        public bool open_now { get; set; }
    }

}
