/*
 * Geocodes a fixed address through the client, repeats the lookup with the coordinates it found,
 * then lists points of interest within 5 km of them. Lookup turns the client's callback into a
 * blocking call by completing a TaskCompletionSource from that callback.
 */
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
            var client = new GoogleGeocodingClient { BaseAddress = baseAddress, Street = "Rua Augusta", Number = "2690", City = "São Paulo" };
            // First throws if the address lookup returns no results.
            var location = Lookup(client, "").First().Location;
            Lookup(client, location.ToString());
            Console.WriteLine("football places within 5 km of " + location);
            foreach (var place in client.GetPointsOfInterest(location, 5).Result.results)
            {
                Console.WriteLine($"  {place.name}, {place.vicinity} ({place.geometry.location})");
            }
        }

        private static IEnumerable<GoogleResultAddress> Lookup(GoogleGeocodingClient client, string coordinates)
        {
            var done = new TaskCompletionSource<IEnumerable<GoogleResultAddress>>();
            client.GetResults(done.SetResult, coordinates);
            Console.WriteLine("lookup " + (coordinates == "" ? client.SearchArguments : coordinates));
            // Result blocks until GetResults has invoked the callback, which may happen before or
            // after the label is printed.
            foreach (var a in done.Task.Result)
            {
                Console.WriteLine($"  {a.Street}, {a.Number} - {a.District}, {a.City}/{a.State.Code} {a.ZipCode} {a.Country.Code} ({a.Location}) valid: {a.IsValid}");
            }
            return done.Task.Result;
        }
    }
}
