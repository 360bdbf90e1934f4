// Stand-in for Google's geocoding and nearby-search web services (maps.googleapis.com): a small web
// service on 127.0.0.1 that answers from places.json, searching it for every request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

namespace GoogleMaps
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            Start(port);
            Console.WriteLine($"Google Maps stand-in on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(int port)
        {
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "places.json")));
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    var query = context.Request.QueryString;
                    var path = context.Request.Url.AbsolutePath;
                    JsonNode[] results;
                    if (path == "/maps/api/geocode/json")
                    {
                        // No key parameter is checked here; Google answers REQUEST_DENIED to a
                        // request without a valid key.
                        results = Geocode(data["addresses"].AsArray(), query["address"] ?? "");
                    }
                    else if (path == "/maps/api/place/nearbysearch/json")
                    {
                        var location = ParseLatLng(query["location"]);
                        var radius = double.Parse(query["radius"]);
                        var keyword = query["keyword"] ?? "";
                        // Only the name is matched against the keyword, whereas Google matches it
                        // against all the content it has indexed for a place, including its type.
                        results = data["places"].AsArray().Where(p => Distance(location, Location(p)) <= radius
                            && ((string)p["name"]).Contains(keyword, StringComparison.OrdinalIgnoreCase)).ToArray();
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                        context.Response.Close();
                        continue;
                    }
                    var body = new JsonObject
                    {
                        ["results"] = new JsonArray(results.Select(r => r.DeepClone()).ToArray()),
                        ["status"] = results.Length > 0 ? "OK" : "ZERO_RESULTS"
                    };
                    context.Response.ContentType = "application/json";
                    context.Response.Close(Encoding.UTF8.GetBytes(body.ToJsonString()), false);
                }
            }) { IsBackground = true }.Start();
        }

        private static JsonNode[] Geocode(JsonArray addresses, string address)
        {
            if (Regex.IsMatch(address, @"^\s*-?[\d.]+\s*,\s*-?[\d.]+\s*$"))
            {
                var point = ParseLatLng(address);
                return addresses.OrderBy(a => Distance(point, Location(a))).ToArray();
            }
            var words = address.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return addresses.Where(a =>
            {
                var text = string.Join(" ", a["address_components"].AsArray().Select(c => c["long_name"] + " " + c["short_name"]));
                return words.All(w => text.Contains(w, StringComparison.OrdinalIgnoreCase));
            }).ToArray();
        }

        private static double[] ParseLatLng(string text)
        {
            return text.Split(',').Select(x => double.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        private static double[] Location(JsonNode place)
        {
            var location = place["geometry"]["location"];
            return new[] { (double)location["lat"], (double)location["lng"] };
        }

        private static double Distance(double[] a, double[] b)
        {
            var rad = Math.PI / 180;
            var h = Math.Pow(Math.Sin((b[0] - a[0]) * rad / 2), 2)
                + Math.Cos(a[0] * rad) * Math.Cos(b[0] * rad) * Math.Pow(Math.Sin((b[1] - a[1]) * rad / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
        }
    }
}
