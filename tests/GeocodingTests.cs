using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GoogleGeocodingApi;
using Xunit;

namespace Tests
{
    public class GeocodingTests
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so Port already holds
        /// the probed port when Start receives it.
        /// </summary>
        private static readonly int Port = FreePort();

        static GeocodingTests()
        {
            GoogleMaps.Program.Start(Port);
        }

        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static GoogleGeocodingClient Client(string street = "")
        {
            return new GoogleGeocodingClient { BaseAddress = "http://127.0.0.1:" + Port, Street = street };
        }

        private static List<GoogleResultAddress> Lookup(GoogleGeocodingClient client, string coordinates = "")
        {
            var done = new TaskCompletionSource<IEnumerable<GoogleResultAddress>>();
            client.GetResults(done.SetResult, coordinates);
            // Wait gives false after ten seconds without a callback, which fails the test here
            // instead of blocking on Result.
            Assert.True(done.Task.Wait(10000));
            return done.Task.Result.ToList();
        }

        [Fact]
        public void AddressLookupFillsFieldsAndLeavesOutOtherCountries()
        {
            var a = Assert.Single(Lookup(Client("Rua Augusta")));
            Assert.Equal(new object[] { "Rua Augusta", "2690", "Jardins", "São Paulo", "01412-100", "SP", "São Paulo", "BR", "Brasil", -23.5653f, -46.6665f },
                new object[] { a.Street, a.Number, a.District, a.City, a.ZipCode, a.State.Code, a.State.Name, a.Country.Code, a.Country.Name, a.Location.lat, a.Location.lng });
            Assert.Equal("Vila Ema", Lookup(Client("Vila Ema")).Single().Street);
            Assert.Equal("Ilhabela", Lookup(Client("Rua do Meio")).Single().City);
            // Nothing listens on loopback port 1, so the client is expected to call back with an
            // empty list rather than throw or never call back.
            Assert.Empty(Lookup(new GoogleGeocodingClient { BaseAddress = "http://127.0.0.1:1", Street = "Rua Augusta" }));
        }

        [Fact]
        public void CoordinateLookupGivesOnlyTheFirstBrazilianResult()
        {
            Assert.Equal("Rio de Janeiro", Assert.Single(Lookup(Client("Rua Augusta"), "38.7,-9.1")).City);
        }

        [Fact]
        public async Task BlankQuerySendsNothingAfterClear()
        {
            var client = Client("Rua Augusta");
            client.City = "São Paulo";
            client.Clear();
            var called = false;
            client.GetResults(r => called = true);
            // A callback that never comes cannot be awaited, so the test waits a fixed second and
            // then checks that none arrived.
            await Task.Delay(1000);
            Assert.False(called);
        }

        [Fact]
        public async Task PointsOfInterestStayWithinTheRadiusUnderAnyCulture()
        {
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            var location = new Location { lat = -23.5614f, lng = -46.6559f };
            var near = await Client().GetPointsOfInterest(location, 5);
            Assert.Equal(new[] { "Quadra de Futebol Bela Vista", "Campo de Futebol do Ibirapuera" }, near.results.Select(p => p.name));
            Assert.Equal(-23.556f, near.results[0].geometry.location.lat);
            // Shrinking the second argument from 5 to 2 is expected to leave one of the two places
            // found above.
            Assert.Single((await Client().GetPointsOfInterest(location, 2)).results);
        }

        [Fact]
        public void IsValidNeedsEveryFieldALongPostalCodeAndALocation()
        {
            var a = Lookup(Client("Rua Augusta")).Single();
            Assert.True(a.IsValid);
            // Without the dash the postal code has 7 characters instead of 9, and the address is
            // then expected to be invalid.
            a.ZipCode = "0141210";
            Assert.False(a.IsValid);
            a.ZipCode = "01412-100";
            // A longitude of 0 is expected to count as a missing location.
            a.Location.lng = 0;
            Assert.False(a.IsValid);
        }

        [Fact]
        public void LocationToStringUsesAPointInAnyCulture()
        {
            var before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            var text = new Location { lat = -23.5f, lng = -46.6f }.ToString();
            CultureInfo.CurrentCulture = before;
            // Under pt-BR, culture-sensitive formatting would give "-23,5,-46,6", so the expected
            // text proves that a point is used whatever the current culture.
            Assert.Equal("-23.5,-46.6", text);
        }
    }
}
