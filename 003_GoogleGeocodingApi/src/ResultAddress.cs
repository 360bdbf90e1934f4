/*
 * Holds the flattened address GetResults builds from one geocoding result, with state and country
 * as code and name pairs.
 */
namespace GoogleGeocodingApi
{
    public class GoogleResultAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public GoogleResultState State { get; set; }
        public string Number { get; set; }
        public string District { get; set; }
        public string ZipCode { get; set; }
        public Location Location { get; set; }
        public GoogleResultCountry Country { get; set; }
        /// <summary>
        /// Requires every text part, a ZipCode of at least eight characters, a State.Code and
        /// non-zero coordinates; the comparisons reject exactly 0 and NaN. State and Location are
        /// dereferenced directly, so null ones throw once earlier checks pass.
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(Street)
                               && !string.IsNullOrWhiteSpace(Number)
                               && !string.IsNullOrWhiteSpace(ZipCode) && ZipCode.Length >= 8
                               && !string.IsNullOrWhiteSpace(District)
                               && !string.IsNullOrWhiteSpace(City)
                               && !string.IsNullOrWhiteSpace(State.Code)
                               && (Location.lat > 0 || Location.lat < 0)
                               && (Location.lng > 0 || Location.lng < 0);
    }

    public class GoogleResultState
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }

    public class GoogleResultCountry
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
