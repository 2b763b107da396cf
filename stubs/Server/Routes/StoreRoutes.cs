// Part of the backend stand-in for the retailer's HTTP API: store locator, store details, "my store",
// and the weekly-ad (flyer) service.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static SELLEZO.Server.Route;

namespace SELLEZO.Server
{
    static class StoreRoutes
    {
        public static void Map(WebApplication app)
        {
            On(app, "POST", Stores, "/storeservice/v1/getStores");
            On(app, "POST", OneStore, "/storeservice/v1/getStore");
            On(app, "POST", SetMyStore, Prefix.AZ + "/Customer/UpdateStoreInAzureEE");
            On(app, "GET", Flyers, "/flippadflyer/publications/{merchant}");
            On(app, "GET", FlyerProducts, "/flippadflyer/publication/{id}/products");
        }

        static (double Lat, double Lon) Position(JsonObject store) =>
            (J.D(J.Get(store, "Location"), "Latitude", J.D(J.Get(store, "Address"), "Latitude")),
             J.D(J.Get(store, "Location"), "Longitude", J.D(J.Get(store, "Address"), "Longitude")));

        /// <summary>Great-circle distance in miles.</summary>
        static double Miles((double Lat, double Lon) a, (double Lat, double Lon) b)
        {
            double R(double d) => d * Math.PI / 180;
            var h = Math.Pow(Math.Sin(R(b.Lat - a.Lat) / 2), 2) + Math.Cos(R(a.Lat)) * Math.Cos(R(b.Lat)) * Math.Pow(Math.Sin(R(b.Lon - a.Lon) / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        /// <summary>Stores within range of the position (coordinates, postal code or city/state), nearest first.</summary>
        static async Task<IResult> Stores(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var coords = J.Get(body, "coordinates");
            var address = J.Get(body, "address");
            var range = J.D(body, "range", 25);
            if (range <= 0) range = 25;
            if (!J.B(body, "rangeUnitIsMile", true)) range *= 0.621371;
            var start = Math.Max(0, J.I(J.Get(body, "paging"), "start"));
            var count = J.I(J.Get(body, "paging"), "count", 25);
            if (count <= 0) count = 25;
            lock (s.Gate)
            {
                var all = J.Objects(s.Stores).ToList();
                (double Lat, double Lon) origin;
                var candidates = all;
                if (coords != null && J.Get(coords, "lat") != null && J.Get(coords, "lon") != null)
                    origin = (J.D(coords, "lat"), J.D(coords, "lon"));
                else if (!string.IsNullOrWhiteSpace(J.S(address, "postalCode")))
                {
                    var zip = J.S(address, "postalCode").Trim();
                    var atZip = all.FirstOrDefault(x => J.S(J.Get(x, "Address"), "Zipcode") == zip);
                    if (atZip != null) origin = Position(atZip);
                    else if (s.PostalCodes.TryGetValue(zip, out var p)) origin = p;
                    else return J.Ok(new JsonArray());
                }
                else if (!string.IsNullOrWhiteSpace(J.S(address, "city")))
                {
                    bool Is(JsonObject x, string field, string v) => string.IsNullOrWhiteSpace(v) || string.Equals(J.S(J.Get(x, "Address"), field)?.Trim(), v.Trim(), StringComparison.OrdinalIgnoreCase);
                    candidates = all.Where(x => Is(x, "City", J.S(address, "city")) && Is(x, "State", J.S(address, "stateCode"))).ToList();
                    if (candidates.Count == 0) return J.Ok(new JsonArray());
                    origin = (candidates.Average(x => Position(x).Lat), candidates.Average(x => Position(x).Lon));
                    range = double.MaxValue;
                }
                else return J.Status(400, "coordinates or an address are required.");

                var near = candidates.Select(x => (x, d: Miles(origin, Position(x)))).Where(x => x.d <= range).OrderBy(x => x.d)
                    .Skip(start).Take(count).Select(x =>
                    {
                        var c = (JsonObject)x.x.DeepClone();
                        c["Distance"] = Math.Round(x.d, 1);
                        return (JsonNode)c;
                    });
                return J.Ok(J.Array(near));
            }
        }

        static async Task<IResult> OneStore(HttpContext ctx, BackendState s)
        {
            var id = J.S(await J.Body(ctx), "storeid");
            if (string.IsNullOrWhiteSpace(id) || id.Trim() == "0") return J.Status(400, "storeid is required.");
            lock (s.Gate)
            {
                var store = s.Store(id);
                return store == null ? J.Status(404, "Unknown store.") : J.Ok(store.DeepClone());
            }
        }

        /// <summary>Records the member's chosen store.</summary>
        static async Task<IResult> SetMyStore(HttpContext ctx, BackendState s)
        {
            var a = Bearer(ctx, s);
            if (a == null) return Unauthorized();
            var id = Q(ctx, "Storeid");
            lock (s.Gate)
            {
                if (string.IsNullOrWhiteSpace(id) || id == "0") return J.Status(400, "Storeid is required.");
                var store = s.Store(id);
                if (store == null) return J.Status(404, "Unknown store.");
                var member = Q(ctx, "Membernumber");
                if (!string.IsNullOrEmpty(member) && member != a.MemberId) return J.Status(403, "The token belongs to another member.");
                a.Customer["SelfSelectedStoreWD"] = J.I(store, "StoreCode");
                a.Customer["LastUpdateDate"] = J.Iso(DateTime.Now);
                return J.Ok(new JsonObject { ["IsSuccess"] = true, ["ErrorMessage"] = null });
            }
        }

        /// <summary>Flyers running at the store (a flyer with no store list runs everywhere).</summary>
        static Task<IResult> Flyers(HttpContext ctx, BackendState s)
        {
            var code = Q(ctx, "store_code").TrimStart('0');
            if (code.Length == 0) return Task.FromResult(J.Status(400, "store_code is required."));
            lock (s.Gate)
            {
                if (s.Store(code) == null) return Task.FromResult(J.Status(404, "Unknown store."));
                var flyers = J.Objects(s.Flyers).Where(f => { var st = J.Strings(f, "StoreCodes"); return st.Count == 0 || st.Contains(code); })
                    .Select(f => { var c = (JsonObject)f.DeepClone(); c.Remove("StoreCodes"); return (JsonNode)c; });
                return Task.FromResult(J.Ok(J.Array(flyers)));
            }
        }

        static Task<IResult> FlyerProducts(HttpContext ctx, BackendState s)
        {
            var id = V(ctx, "id");
            lock (s.Gate)
            {
                if (!J.Objects(s.Flyers).Any(f => J.S(f, "Id") == id)) return Task.FromResult(J.Status(404, "Unknown flyer."));
                var items = J.Objects(s.FlyerItems).Where(i => J.S(i, "FlyerId") == id).Select(i => i.DeepClone());
                return Task.FromResult(J.Ok(J.Array(items)));
            }
        }
    }
}
