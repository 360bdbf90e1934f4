/*
 * Sends geocoding and nearby-search requests to BaseAddress and maps the JSON replies into simpler
 * types. Address parts set on the instance are joined by SearchArguments; GetResults sends that
 * text, or given coordinates, and flattens each result's components into a GoogleResultAddress,
 * keeping only Brazilian ones. GetPointsOfInterest returns the deserialized nearby-search reply
 * unchanged. Each call creates and disposes its own HttpClient.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace GoogleGeocodingApi
{
    public class GoogleGeocodingClient
    {
        /// <summary>
        /// Sent as the key parameter of geocoding requests; the nearby-search URL carries its own
        /// literal key.
        /// </summary>
        private string _staticMapsApiKey = "YOUR_GOOGLE_API_KEY";

        /// <summary>
        /// Where the geocoding and nearby-search web services are.
        /// </summary>
        public string BaseAddress { get; set; } = "https://maps.googleapis.com";

        public string Street { get; set; }
        public string Number { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }

        /// <summary>
        /// Null or empty parts become empty text, leaving runs of spaces between the remaining
        /// ones.
        /// </summary>
        public string SearchArguments { get { return Street + " " + Number + " " + District + " " + City + " " + State + " " + ZipCode; } }

        /// <summary>
        /// After this SearchArguments is only spaces, so GetResults sends nothing.
        /// </summary>
        public void Clear()
        {
            Street = "";
            Number = "";
            District = "";
            City = "";
            State = "";
            ZipCode = "";
        }

        /// <summary>
        /// Non-empty coordinates replace the address fields as the query. onComplete runs on the
        /// continuation's thread, with no results when the request fails, and is never called when
        /// the query is blank.
        /// </summary>
        public void GetResults(Action<IEnumerable<GoogleResultAddress>> onComplete, string coordinates = "")
        {
            var results = new List<GoogleResultAddress>();            
            var searchArguments = "";
            // Only the exact empty string selects the address fields; a null argument takes the
            // else branch and is then treated as blank.
            if (coordinates == "")
                searchArguments = SearchArguments;
            else
                searchArguments = coordinates;
            if (!string.IsNullOrWhiteSpace(searchArguments))
            {
                // Collapses space pairs and trims the ends before the text becomes the address
                // parameter.
                searchArguments = searchArguments.Replace("  ", " ").Trim();
                var url = BaseAddress + "/maps/api/geocode/json?address=" + searchArguments + "&key=" + _staticMapsApiKey;
                var http = new HttpClient();

                // Not awaited: GetResults returns at once and the continuation later disposes the
                // client and reports through onComplete.
                http.GetStringAsync(url).ContinueWith(t =>
                {
                    http.Dispose();
                    // A failed request reports the still-empty list instead of throwing.
                    if (t.IsFaulted)
                    {
                        onComplete(results);
                        return;
                    }
                    var result = JsonConvert.DeserializeObject<GoogleGeocodingResults>(t.Result);
                    foreach (var r in result.results)
                    {
                        var a = new GoogleResultAddress();
                        // Each field takes the long_name of the first component whose types
                        // include the tag, or null when none does.
                        a.Street = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "route"))?.long_name;
                        a.District = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "sublocality_level_1"))?.long_name;
                        // Falls back to sublocality_level_3 when no route gives a street.
                        if (string.IsNullOrWhiteSpace(a.Street))
                        {
                            a.Street = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "sublocality_level_3"))?.long_name;
                        }
                        a.ZipCode = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "postal_code"))?.long_name;
                        a.City = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "locality"))?.long_name;
                        if (string.IsNullOrWhiteSpace(a.City))
                        {
                            a.City = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "administrative_area_level_2"))?.long_name;
                        }
                        a.Country = new GoogleResultCountry
                        {
                            Code = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "country"))?.short_name,
                            Name = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "country"))?.long_name
                        };
                        a.Number = r.address_components.FirstOrDefault(x => x.types.Any(xx => xx == "street_number"))?.long_name;
                        a.State = new GoogleResultState
                        {
                            Code =
                                r.address_components.FirstOrDefault(
                                    x => x.types.Any(xx => xx == "administrative_area_level_1"))?.short_name,
                            Name =
                                r.address_components.FirstOrDefault(
                                    x => x.types.Any(xx => xx == "administrative_area_level_1"))?.long_name
                        };
                        // A null geometry yields 0,0, which IsValid rejects.
                        a.Location = new Location
                        {
                            lat = r.geometry?.location.lat ?? 0,
                            lng = r.geometry?.location.lng ?? 0
                        };
                        // Only results with country code BR are kept; for a coordinates lookup the
                        // loop stops at the first match, so two Brazilian results give one.
                        if (a.Country.Code == "BR")
                        {
                            results.Add(a);
                            if (!string.IsNullOrWhiteSpace(coordinates))
                                break;
                        }
                    }
                    onComplete(results);
                });
            }
        }

        /// <summary>
        /// Radius is sent in meters, e.g. 5 km becomes 5000, and type goes out as the keyword;
        /// request failures surface as exceptions.
        /// </summary>
        public async Task<GooglePlaceResults> GetPointsOfInterest(Location location, int radiusInKilometers, string type = "futebol")
        {
            using (var http = new HttpClient())
            {
                // The "en" culture forces dot decimals so the comma between lat and lng stays the
                // only one.
                var lat = location.lat.ToString(CultureInfo.GetCultureInfo("en"));
                var lng = location.lng.ToString(CultureInfo.GetCultureInfo("en"));

                var url =  $"{BaseAddress}/maps/api/place/nearbysearch/json?key=YOUR_GOOGLE_API_KEY&location={lat},{lng}&radius={radiusInKilometers*1000}&keyword={type}";
                var result = await http.GetStringAsync(url);

                var res = JsonConvert.DeserializeObject<GooglePlaceResults>(result);

                return res;
            }
        }
    }
}
