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
        private static readonly string BaseAddress = StartStandIn();

        private static string StartStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            GoogleMaps.Program.Start(port);
            return "http://127.0.0.1:" + port;
        }

        private static List<GoogleResultAddress> Lookup(GoogleGeocodingClient client, string coordinates = "")
        {
            var done = new TaskCompletionSource<IEnumerable<GoogleResultAddress>>();
            client.GetResults(done.SetResult, coordinates);
            Assert.True(done.Task.Wait(10000));
            return done.Task.Result.ToList();
        }

        [Fact]
        public void AddressLookupFillsFieldsAndLeavesOutOtherCountries()
        {
            var client = new GoogleGeocodingClient { BaseAddress = BaseAddress, Street = "Rua Augusta" };
            var a = Assert.Single(Lookup(client));
            Assert.Equal(new[] { "Rua Augusta", "2690", "Jardins", "São Paulo", "01412-100" }, new[] { a.Street, a.Number, a.District, a.City, a.ZipCode });
            Assert.Equal(("SP", "São Paulo", "BR", "Brasil"), (a.State.Code, a.State.Name, a.Country.Code, a.Country.Name));
            Assert.Equal((-23.5653f, -46.6665f), (a.Location.lat, a.Location.lng));

            client.Street = "Vila Ema";
            Assert.Equal("Vila Ema", Lookup(client).Single().Street);
            client.Street = "Rua do Meio";
            Assert.Equal("Ilhabela", Lookup(client).Single().City);
        }

        [Fact]
        public void CoordinateLookupGivesOnlyTheFirstBrazilianResult()
        {
            var client = new GoogleGeocodingClient { BaseAddress = BaseAddress, Street = "Rua Augusta" };
            var a = Assert.Single(Lookup(client, "38.7,-9.1"));
            Assert.Equal("Rio de Janeiro", a.City);
        }

        [Fact]
        public async Task BlankQuerySendsNothingAfterClear()
        {
            var client = new GoogleGeocodingClient { BaseAddress = BaseAddress, Street = "Rua Augusta", City = "São Paulo" };
            client.Clear();
            var called = false;
            client.GetResults(r => called = true);
            await Task.Delay(1000);
            Assert.False(called);
            Assert.Equal("", client.Street + client.Number + client.District + client.City + client.State + client.ZipCode);
        }

        [Fact]
        public async Task PointsOfInterestStayWithinTheRadiusUnderAnyCulture()
        {
            var before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var client = new GoogleGeocodingClient { BaseAddress = BaseAddress };
                var location = new Location { lat = -23.5614f, lng = -46.6559f };
                var near = await client.GetPointsOfInterest(location, 5);
                Assert.Equal("OK", near.status);
                Assert.Equal(new[] { "Quadra de Futebol Bela Vista", "Campo de Futebol do Ibirapuera" }, near.results.Select(p => p.name));
                Assert.Equal(-23.556f, near.results[0].geometry.location.lat);
                Assert.Single((await client.GetPointsOfInterest(location, 2)).results);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void IsValidNeedsEveryFieldALongPostalCodeAndALocation()
        {
            var a = new GoogleResultAddress
            {
                Street = "Avenida Paulista", Number = "1578", District = "Bela Vista", City = "São Paulo", ZipCode = "01310-200",
                State = new GoogleResultState { Code = "SP" }, Location = new Location { lat = -23.5f, lng = -46.6f }
            };
            Assert.True(a.IsValid);
            a.ZipCode = "0131020";
            Assert.False(a.IsValid);
            a.ZipCode = "01310-200";
            a.Location.lng = 0;
            Assert.False(a.IsValid);
        }

        [Fact]
        public void LocationToStringUsesAPointInAnyCulture()
        {
            var before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                Assert.Equal("-23.5,-46.6", new Location { lat = -23.5f, lng = -46.6f }.ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }
    }
}
