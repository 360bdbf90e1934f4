/*
 * Runs the example named by the first argument; geocoding takes an optional base address as the
 * second, defaulting to a local one. A run returns 0, while a missing or unknown name prints usage
 * and returns 1.
 */
using System;

namespace Examples
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "prisavia":
                    PrisaviaExample.Run();
                    return 0;
                case "geocoding":
                    GeocodingExample.Run(args.Length > 1 ? args[1] : "http://127.0.0.1:5080");
                    return 0;
                case "tordevo":
                    TordeVoExample.Run();
                    return 0;
                default:
                    Console.WriteLine("usage: dotnet run --project examples -- prisavia|geocoding|tordevo");
                    return 1;
            }
        }
    }
}
