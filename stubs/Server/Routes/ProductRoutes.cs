// Part of the backend stand-in for the retailer's HTTP API: product search, categories, product details,
// coupons by product, complementary products and recommendations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static SELLEZO.Server.Route;

namespace SELLEZO.Server
{
    static class ProductRoutes
    {
        public static void Map(WebApplication app)
        {
            On(app, "GET", Search, "/productsearch/GetProductSearch");
            On(app, "GET", (ctx, s) => Task.FromResult(J.Ok(s.Categories.DeepClone())), "/productsearch/GetCategories");
            On(app, "POST", Details, "/productsearch/GetProductDetails");
            On(app, "POST", CouponsByList, "/productsearch/GetCouponsByList");
            On(app, "GET", Complements, "/productsearch/GetComplementaryProducts");
            On(app, "GET", MyUsuals, "/Recommendations/GetMyUsuals");
            On(app, "GET", MyDeals, "/Recommendations/GetMyDeals");
        }

        public static string Upc(JsonObject p) => J.S(p, "PrimaryUPC");
        public static long Code(JsonObject p) => (long)J.D(p, "ProductWDCode");

        public static JsonObject ByCode(BackendState s, long code) => J.Objects(s.Products).FirstOrDefault(p => Code(p) == code);

        /// <summary>Live offers that name the product's UPC (offers list UPCs without the check digit, as the app reads them).</summary>
        public static IEnumerable<JsonObject> OffersFor(BackendState s, JsonObject p)
        {
            var now = DateTime.Now;
            var upc = Upc(p) ?? "";
            var bare = upc.Length > 1 ? upc.Substring(0, upc.Length - 1).TrimStart('0') : "";
            return J.Objects(s.Offers).Where(o => J.Strings(o, "ItemUPCInc").Any(u => u.TrimStart('0') == bare) && J.Date(o, "CouponEndDate") >= now.Date);
        }

        /// <summary>A catalogue product as a search result (ProductResult), with HasCoupons worked out.</summary>
        public static JsonObject Result(BackendState s, JsonObject p)
        {
            var r = (JsonObject)p.DeepClone();
            r["PrimaryUPC"] = J.D(p, "PrimaryUPC");
            r["HasCoupons"] = OffersFor(s, p).Any();
            return r;
        }

        static JsonObject Paged(IEnumerable<JsonObject> items, int page, int size, List<string> unfound = null)
        {
            var list = items.ToList();
            if (size <= 0) size = 20;
            if (page <= 0) page = 1;
            return new JsonObject
            {
                ["Result"] = J.Array(list.Skip((page - 1) * size).Take(size)),
                ["Unfound"] = new JsonObject { ["UPCs"] = J.Array((unfound ?? new List<string>()).Select(u => (JsonNode)u)) },
                ["TotalPageCount"] = Math.Max(1, (list.Count + size - 1) / size)
            };
        }

        /// <summary>Every word of the search text must appear in the product's names, descriptions, categories or UPC; optional filters narrow it.</summary>
        static Task<IResult> Search(HttpContext ctx, BackendState s)
        {
            var text = Q(ctx, "search").Trim();
            if (text.Length == 0) return Task.FromResult(J.Status(400, "search is required."));
            var words = text.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var category = Q(ctx, "category");
            var subcategory = Q(ctx, "subcategory");
            var onSale = string.Equals(Q(ctx, "onsale"), "true", StringComparison.OrdinalIgnoreCase);
            int.TryParse(Q(ctx, "page"), out var page);
            int.TryParse(Q(ctx, "pagesize"), out var size);
            lock (s.Gate)
            {
                var hits = J.Objects(s.Products).Where(p =>
                {
                    var hay = string.Join(" ", new[] { "TagLine1", "TagLine2", "POSDesc", "ProductDesc", "EnrichedDescription", "CatDesc", "SubcatDesc", "SyndProductName" }
                        .Select(n => J.S(p, n))).ToLowerInvariant() + " " + Upc(p);
                    return words.All(hay.Contains)
                        && (category.Length == 0 || string.Equals(J.S(p, "CatDesc"), category, StringComparison.OrdinalIgnoreCase))
                        && (subcategory.Length == 0 || string.Equals(J.S(p, "SubcatDesc"), subcategory, StringComparison.OrdinalIgnoreCase))
                        && (!onSale || J.D(p, "Promo_Price") > 0);
                }).Select(p => Result(s, p));
                return Task.FromResult(J.Ok(Paged(hits, page, size)));
            }
        }

        static async Task<IResult> Details(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var codes = J.Strings(body, "ProductWDCodes").Select(c => long.TryParse(c, out var l) ? l : -1).ToList();
            var upcs = J.Strings(body, "UPCs").Select(u => u.Trim()).ToList();
            if (codes.Count == 0 && upcs.Count == 0) return J.Status(400, "ProductWDCodes or UPCs are required.");
            lock (s.Gate)
            {
                static string Bare(string u) => u.TrimStart('0');
                var found = J.Objects(s.Products).Where(p => codes.Contains(Code(p)) || upcs.Any(u => Bare(u) == Bare(Upc(p)))).ToList();
                var unfound = upcs.Where(u => !found.Any(p => Bare(Upc(p)) == Bare(u))).ToList();
                return J.Ok(Paged(found.Select(p => Result(s, p)), J.I(body, "Page"), J.I(body, "PageSize", 50), unfound));
            }
        }

        static JsonObject ProductCoupon(JsonObject o)
        {
            var c = new JsonObject { ["ObjectType"] = "Coupon", ["Status"] = "ACTIVE", ["PromoID"] = J.S(o, "CouponID") };
            foreach (var name in new[] { "CouponID", "CouponName", "CouponBeginDate", "CouponEndDate", "CouponType", "BannerPartnerInfo", "CouponDescription",
                "DigitalSavingsValue", "CouponImageApp", "CouponImageWeb", "CouponDisclaimer", "CouponOfferType", "DiscountProductAmount",
                "CouponMinimumQuantity", "Brand", "CouponMinimumProductSpend", "ItemUPCInc" })
                if (J.Get(o, name) is JsonNode v) c[name] = v.DeepClone();
            c["HiddenOffer"] = J.I(o, "HiddenOffer");
            c["CouponRedemptionQuantity"] = J.I(o, "CouponRedemptionQuantity", 1);
            return c;
        }

        static async Task<IResult> CouponsByList(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            // A free-text item sends code 0, and a list of only such items sends none: no coupons then.
            var codes = J.Strings(body, "WDCodes").Select(c => long.TryParse(c, out var l) ? l : -1).Where(c => c > 0).ToList();
            lock (s.Gate)
            {
                var map = new JsonObject();
                foreach (var code in codes.Distinct())
                {
                    var p = ByCode(s, code);
                    if (p == null) continue;
                    var list = OffersFor(s, p).Select(ProductCoupon).ToList();
                    if (list.Count > 0) map[code.ToString(CultureInfo.InvariantCulture)] = J.Array(list);
                }
                return J.Ok(new JsonObject { ["ProductWDCodes"] = map });
            }
        }

        /// <summary>Products bought alongside: others of the same category, the same subcategory first.</summary>
        static Task<IResult> Complements(HttpContext ctx, BackendState s)
        {
            if (!long.TryParse(Q(ctx, "WDCode"), out var code)) return Task.FromResult(J.Status(400, "WDCode is required."));
            lock (s.Gate)
            {
                var p = ByCode(s, code);
                if (p == null) return Task.FromResult(J.Status(404, "Unknown product."));
                var others = J.Objects(s.Products).Where(x => Code(x) != code && J.S(x, "CatDesc") == J.S(p, "CatDesc"))
                    .OrderBy(x => J.S(x, "SubcatDesc") == J.S(p, "SubcatDesc") ? 0 : 1).Take(5).Select(x => Result(s, x));
                return Task.FromResult(J.Ok(new JsonObject { ["ComplementaryProducts"] = J.Array(others) }));
            }
        }

        static (Account, IResult) Member(HttpContext ctx, BackendState s)
        {
            var id = Q(ctx, "MemberID");
            if (string.IsNullOrWhiteSpace(id)) return (null, J.Status(400, "MemberID is required."));
            var a = s.ByMember(id);
            return a == null ? (null, J.Status(404, "Unknown member.")) : (a, null);
        }

        /// <summary>The member's usual products: those on their lists and favourites, most frequent first.</summary>
        static Task<IResult> MyUsuals(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return Task.FromResult(err);
                var codes = a.Lists.SelectMany(l => J.Objects(J.Get(l, "Products"))).Concat(a.Favorites)
                    .Select(p => (long)J.D(p, "ProductWDCode")).Where(c => c > 0)
                    .GroupBy(c => c).OrderByDescending(g => g.Count()).Select(g => g.Key);
                var items = codes.Select(c => ByCode(s, c)).Where(p => p != null).Select(p => Result(s, p));
                return Task.FromResult(J.Ok(Paged(items, 1, 50)));
            }
        }

        /// <summary>Products on promotion, those in the member's usual categories first.</summary>
        static Task<IResult> MyDeals(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return Task.FromResult(err);
                var cats = a.Lists.SelectMany(l => J.Objects(J.Get(l, "Products"))).Select(p => J.S(p, "CatDesc")).ToHashSet();
                var items = J.Objects(s.Products).Where(p => J.D(p, "Promo_Price") > 0)
                    .OrderBy(p => cats.Contains(J.S(p, "CatDesc")) ? 0 : 1).Select(p => Result(s, p));
                return Task.FromResult(J.Ok(Paged(items, 1, 50)));
            }
        }
    }
}
