// Runs the backend stand-in for the retailer's HTTP API as a program:
//   dotnet run --project stubs/Server -- --urls http://127.0.0.1:5077 [--seed path/to/seed.json]
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;

namespace SELLEZO.Server
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string url = "http://127.0.0.1:5077", seed = null;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--urls") url = args[++i].Split(';')[0];
                else if (args[i] == "--seed") seed = args[++i];
            }
            var app = BackendServer.Build(url, seed);
            await app.StartAsync();
            Console.Error.WriteLine($"[server] listening on {BackendServer.BaseAddress(app)}");
            await app.WaitForShutdownAsync();
            return 0;
        }
    }
}
