using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GoogleGeocodingApi;

namespace Examples
{
    public static class GeocodingExample
    {
        public static void Run(string baseAddress)
        {
            var client = new GoogleGeocodingClient { BaseAddress = baseAddress, Street = "Avenida Paulista", Number = "1578", City = "São Paulo", State = "SP" };
            Console.WriteLine("address: " + client.SearchArguments);
            var found = Lookup(client, "");
            var location = found.First().Location;
            Console.WriteLine("coordinates: " + location);
            Lookup(client, location.ToString());
            Console.WriteLine("football places within 5 km:");
            foreach (var place in client.GetPointsOfInterest(location, 5).Result.results)
            {
                Console.WriteLine($"  {place.name}, {place.vicinity} ({place.geometry.location})");
            }
        }

        private static IEnumerable<GoogleResultAddress> Lookup(GoogleGeocodingClient client, string coordinates)
        {
            var done = new TaskCompletionSource<IEnumerable<GoogleResultAddress>>();
            client.GetResults(done.SetResult, coordinates);
            foreach (var a in done.Task.Result)
            {
                Console.WriteLine($"  {a.Street}, {a.Number} - {a.District}, {a.City}/{a.State.Code} {a.ZipCode} {a.Country.Code} ({a.Location}) valid: {a.IsValid}");
            }
            return done.Task.Result;
        }
    }
}
