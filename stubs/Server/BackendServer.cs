// Stands in for the retailer's HTTP API (APIM, mobile-first, loyalty, shopping-list, product-search and
// flyer services) that the app calls: an ASP.NET Core minimal API on 127.0.0.1 with in-memory state.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace SELLEZO.Server
{
    /// <summary>Starts the backend stand-in, in-process or as a program.</summary>
    public static class BackendServer
    {
        /// <summary>Builds and starts the server; "http://127.0.0.1:0" picks a free port (see <see cref="BaseAddress"/>).</summary>
        public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0", string seedPath = null)
        {
            var app = Build(url, seedPath);
            await app.StartAsync();
            return app;
        }

        /// <summary>The address the started server listens on, e.g. "http://127.0.0.1:41234" (no trailing slash).</summary>
        public static string BaseAddress(WebApplication app)
        {
            var feature = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>();
            var address = feature?.Addresses.FirstOrDefault() ?? app.Urls.FirstOrDefault();
            return address?.TrimEnd('/');
        }

        /// <summary>The state of a built server (for tests that look inside).</summary>
        public static BackendState State(WebApplication app) => app.Services.GetRequiredService<BackendState>();

        public static WebApplication Build(string url = "http://127.0.0.1:0", string seedPath = null)
        {
            var seed = seedPath ?? FindSeed();
            var state = BackendState.Load(seed);

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            var uri = new UriBuilder(string.IsNullOrEmpty(url) ? "http://127.0.0.1:0" : url) { Host = "127.0.0.1" };
            builder.WebHost.UseUrls(uri.Uri.GetLeftPart(UriPartial.Authority));
            builder.Services.AddSingleton(state);

            var app = builder.Build();
            app.Use(async (ctx, next) =>
            {
                var shown = ctx.Request.Path.Value;
                // Empty path segments (an id the app did not have, e.g. "list//123") become "~" so routes still match.
                var path = shown ?? "/";
                while (path.Contains("//")) path = path.Replace("//", "/~/");
                ctx.Request.Path = path;
                try
                {
                    await next();
                }
                catch (BadRequest e)
                {
                    if (!ctx.Response.HasStarted) await J.Status(400, e.Message).ExecuteAsync(ctx);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"[server] error {e.GetType().Name}: {e.Message}");
                    if (!ctx.Response.HasStarted) await J.Status(500, e.Message).ExecuteAsync(ctx);
                }
                Console.Error.WriteLine($"[server] {ctx.Request.Method} {shown} -> {ctx.Response.StatusCode}");
            });
            app.UseRouting();

            AccountRoutes.Map(app);
            OfferRoutes.Map(app);
            ShoppingListRoutes.Map(app);
            ProductRoutes.Map(app);
            StoreRoutes.Map(app);
            RecipeRoutes.Map(app);
            app.MapFallback((HttpContext ctx) => J.Status(404, "no such route"));
            return app;
        }

        static string FindSeed()
        {
            foreach (var dir in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(BackendServer).Assembly.Location) })
            {
                if (string.IsNullOrEmpty(dir)) continue;
                var p = Path.Combine(dir, "seed.json");
                if (File.Exists(p)) return p;
            }
            throw new FileNotFoundException("seed.json not found beside SELLEZO.Server");
        }
    }

    /// <summary>Route-mapping helpers shared by the feature files.</summary>
    static class Route
    {
        public delegate Task<IResult> Handler(HttpContext ctx, BackendState s);

        /// <summary>Maps one handler under one or more full paths for the given verb.</summary>
        public static void On(IEndpointRouteBuilder app, string verb, Handler h, params string[] paths)
        {
            foreach (var p in paths)
                app.MapMethods(p, new[] { verb }, (Delegate)(Func<HttpContext, Task<IResult>>)(ctx => h(ctx, ctx.RequestServices.GetRequiredService<BackendState>())));
        }

        /// <summary>A route value, "" for an empty segment.</summary>
        public static string V(HttpContext ctx, string name)
        {
            var v = ctx.Request.RouteValues.TryGetValue(name, out var o) ? o?.ToString() : null;
            return v == "~" ? "" : Uri.UnescapeDataString(v ?? "");
        }

        /// <summary>A query value looked up ignoring case ("" when absent).</summary>
        public static string Q(HttpContext ctx, string name)
        {
            foreach (var kv in ctx.Request.Query)
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value.ToString();
            return "";
        }

        /// <summary>The account whose bearer token the request carries, or null.</summary>
        public static Account Bearer(HttpContext ctx, BackendState s)
        {
            var h = ctx.Request.Headers.Authorization.ToString();
            if (!h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
            var token = h.Substring(7).Trim();
            lock (s.Gate) return s.Tokens.TryGetValue(token, out var a) ? a : null;
        }

        public static IResult Unauthorized() => J.Status(401, "missing or invalid bearer token");
    }
}
