// Part of the backend stand-in for the retailer's HTTP API: the shopping-list service — lists, their
// products, favourites, list settings and price types, list starters.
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
    static class ShoppingListRoutes
    {
        // JALVIRIO_ROUTE_ENV ("prod", "qa", "dev") is part of the route; any value is served.
        const string SSL = "/ShoppingListService{env}/v1";

        public static void Map(WebApplication app)
        {
            On(app, "GET", Lists, SSL + "/shoppingList/list/{storeId}/{memberId}");
            On(app, "PUT", CreateList, SSL + "/shoppingList/create/{storeId}/{memberId}");
            On(app, "POST", UpdateList, SSL + "/shoppingList/update/{storeId}/{memberId}");
            On(app, "DELETE", DeleteList, SSL + "/shoppingList/delete/{storeId}/{memberId}/{listId}");
            On(app, "PUT", AddProduct, SSL + "/product/add/{listId}/{memberId}");
            On(app, "DELETE", DeleteProduct, SSL + "/product/delete/{productId}/{listId}/{memberId}");
            On(app, "POST", DeleteProducts, SSL + "/product/delete/{listId}/{memberId}");
            On(app, "POST", UpdateProduct, SSL + "/product/update/{listId}/{memberId}");
            On(app, "POST", AddProducts, SSL + "/product/addMultiple/{listId}/{memberId}");
            On(app, "POST", UpdateProducts, SSL + "/product/updateMultiple/{listId}/{memberId}");
            On(app, "GET", Products, SSL + "/product/list/{listId}/{memberId}");
            On(app, "GET", Sync, SSL + "/sync/{memberId}");
            On(app, "PUT", AddFavorites, SSL + "/favorite/add/{memberId}");
            On(app, "GET", Favorites, SSL + "/favorite/list/{memberId}");
            On(app, "DELETE", DeleteFavorite, SSL + "/favorite/delete/{favoriteId}/{memberId}");
            On(app, "POST", DeleteFavorites, SSL + "/favorite/update/{memberId}");
            On(app, "GET", (ctx, s) => Task.FromResult(J.Ok(s.SslSettings.DeepClone())), SSL + "/appsettings/list");
            On(app, "GET", (ctx, s) => Task.FromResult(J.Ok(s.PriceTypes.DeepClone())), SSL + "/pricingType/list");
            On(app, "GET", StarterDetails, SSL + "/listStarter/details/{listStarterId}");
            On(app, "POST", Starters, "/Func-ListStarter-apis/Starters/GetListStarters");
        }

        static (Account, IResult) Member(HttpContext ctx, BackendState s)
        {
            var id = V(ctx, "memberId");
            if (string.IsNullOrWhiteSpace(id)) return (null, J.Status(400, "memberId is required."));
            var a = s.ByMember(id);
            return a == null ? (null, J.Status(404, "Unknown member.")) : (a, null);
        }

        static bool EmptyId(string id) => string.IsNullOrWhiteSpace(id) || (Guid.TryParse(id, out var g) && g == Guid.Empty);

        static JsonObject List(Account a, string id) =>
            a.Lists.FirstOrDefault(l => string.Equals(J.S(l, "Id"), id, StringComparison.OrdinalIgnoreCase));

        static JsonArray Arr(JsonObject o, string name)
        {
            if (J.Get(o, name) is JsonArray a) return a;
            var n = new JsonArray();
            J.Set(o, name, n);
            return n;
        }

        static IEnumerable<(JsonArray Owner, JsonObject Item)> Items(JsonObject list) =>
            Arr(list, "Products").OfType<JsonObject>().Select(p => (Arr(list, "Products"), p))
                .Concat(Arr(list, "AdhocProducts").OfType<JsonObject>().Select(p => (Arr(list, "AdhocProducts"), p)));

        static void Touch(JsonObject list) => list["UpdatedDate"] = DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture);

        /// <summary>Runs a change on one of the member's lists, answering 400/404 for a missing member or list.</summary>
        static async Task<IResult> OnList(HttpContext ctx, BackendState s, Func<Account, JsonObject, JsonNode, IResult> change)
        {
            var body = HttpMethods.IsGet(ctx.Request.Method) || HttpMethods.IsDelete(ctx.Request.Method) ? null : await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return err;
                var listId = V(ctx, "listId");
                if (string.IsNullOrWhiteSpace(listId)) return J.Status(400, "listId is required.");
                var list = List(a, listId);
                return list == null ? J.Status(404, "Unknown list.") : change(a, list, body);
            }
        }

        static Task<IResult> Lists(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return Task.FromResult(err);
                var lists = a.Lists.Where(l => !J.B(l, "IsDelete")).OrderBy(l => J.S(l, "CreatedDate")).Select(l => InStore(s, (JsonObject)l.DeepClone()));
                return Task.FromResult(J.Ok(J.Array(lists)));
            }
        }

        static async Task<IResult> CreateList(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx) as JsonObject ?? throw new BadRequest("a shopping list is expected");
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return err;
                var name = J.S(body, "Name")?.Trim();
                if (string.IsNullOrEmpty(name)) return J.Status(400, "A list needs a name.");
                var list = (JsonObject)body.DeepClone();
                var id = J.S(list, "Id");
                if (EmptyId(id)) J.Set(list, "Id", id = Guid.NewGuid().ToString());
                if (List(a, id) != null) return J.Status(409, "A list with this id exists.");
                J.Set(list, "Name", name);
                J.Set(list, "CustomerId", a.MemberId);
                J.Set(list, "CreatedBy", a.MemberId);
                J.Set(list, "IsDelete", false);
                J.Set(list, "CreatedDate", DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture));
                foreach (var (_, p) in Items(list)) if (EmptyId(J.S(p, "id"))) J.Set(p, "id", Guid.NewGuid().ToString());
                a.Lists.Add(list);
                return J.Ok(list.DeepClone());
            }
        }

        /// <summary>
        /// Renames a list and adds or updates the items sent (same id: updated in place; new: added).
        /// Items not sent stay: a rename sends none, a move or "add all favourites" sends only the new ones.
        /// </summary>
        static async Task<IResult> UpdateList(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx) as JsonObject ?? throw new BadRequest("a shopping list is expected");
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return err;
                var list = List(a, J.S(body, "Id"));
                if (list == null) return J.Status(404, "Unknown list.");
                var name = J.S(body, "Name");
                if (name != null && name.Trim().Length == 0) return J.Status(400, "A list needs a name.");
                if (name != null) J.Set(list, "Name", name.Trim());
                foreach (var key in new[] { "Products", "AdhocProducts" })
                    if (J.Get(body, key) is JsonArray items)
                        foreach (var p in items.OfType<JsonObject>())
                        {
                            var bad = Replace(list, p, true);
                            if (bad != null) return bad;
                        }
                if (J.Get(body, "IsDelete") != null) J.Set(list, "IsDelete", J.B(body, "IsDelete"));
                Touch(list);
                return J.Ok(list.DeepClone());
            }
        }

        static Task<IResult> DeleteList(HttpContext ctx, BackendState s) =>
            OnList(ctx, s, (a, list, _) => { a.Lists.Remove(list); return J.Ok(JsonValue.Create(true)); });

        static IResult Add(JsonObject list, JsonObject product)
        {
            var p = (JsonObject)product.DeepClone();
            var id = J.S(p, "id");
            if (EmptyId(id)) J.Set(p, "id", id = Guid.NewGuid().ToString());
            if (Items(list).Any(x => J.S(x.Item, "id") == id)) return J.Status(409, "The item is already on the list.");
            var name = J.S(p, "TagLine1") ?? J.S(p, "ProductDesc") ?? J.S(p, "Notes");
            if (!J.B(p, "IsAdhoc") && (long)J.D(p, "ProductWDCode") <= 0 && string.IsNullOrWhiteSpace(name)) return J.Status(400, "The item needs a product code or a name.");
            if (J.I(p, "Quantity") <= 0) J.Set(p, "Quantity", 1);
            J.Set(p, "CreatedDate", DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture));
            Arr(list, J.B(p, "IsAdhoc") ? "AdhocProducts" : "Products").Add(p);
            Touch(list);
            return null;
        }

        static Task<IResult> AddProduct(HttpContext ctx, BackendState s) => OnList(ctx, s, (a, list, body) =>
            body is JsonObject p ? Add(list, p) ?? J.Ok(JsonValue.Create(true)) : J.Status(400, "A product is expected."));

        static Task<IResult> AddProducts(HttpContext ctx, BackendState s) => OnList(ctx, s, (a, list, body) =>
        {
            if (body is not JsonArray items || items.Count == 0) return J.Status(400, "Products are expected.");
            foreach (var p in items.OfType<JsonObject>())
            {
                // A product already on the list (same code) has its quantity raised instead.
                var code = (long)J.D(p, "ProductWDCode");
                var same = code > 0 ? Items(list).Select(x => x.Item).FirstOrDefault(x => (long)J.D(x, "ProductWDCode") == code) : null;
                if (same != null) { J.Set(same, "Quantity", J.I(same, "Quantity") + Math.Max(1, J.I(p, "Quantity"))); continue; }
                var err = Add(list, p);
                if (err != null) return err;
            }
            Touch(list);
            return J.Ok(JsonValue.Create(true));
        });

        static IResult Replace(JsonObject list, JsonObject p, bool addIfMissing)
        {
            var id = J.S(p, "id");
            var hit = Items(list).FirstOrDefault(x => !EmptyId(id) && J.S(x.Item, "id") == id);
            if (hit.Item == null) return addIfMissing ? Add(list, p) : J.Status(404, "Unknown item.");
            var copy = (JsonObject)p.DeepClone();
            var target = Arr(list, J.B(copy, "IsAdhoc") ? "AdhocProducts" : "Products");
            var at = hit.Owner.IndexOf(hit.Item);
            hit.Owner.Remove(hit.Item);
            // Stays in place unless it moved between the product and ad-hoc lists.
            if (ReferenceEquals(target, hit.Owner)) target.Insert(at, copy); else target.Add(copy);
            J.Set(copy, "UpdatedDate", DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture));
            Touch(list);
            return null;
        }

        static Task<IResult> UpdateProduct(HttpContext ctx, BackendState s) => OnList(ctx, s, (a, list, body) =>
            body is JsonObject p ? Replace(list, p, false) ?? J.Ok(JsonValue.Create(true)) : J.Status(400, "A product is expected."));

        static Task<IResult> UpdateProducts(HttpContext ctx, BackendState s) => OnList(ctx, s, (a, list, body) =>
        {
            if (body is not JsonArray items) return J.Status(400, "Products are expected.");
            foreach (var p in items.OfType<JsonObject>())
            {
                var err = Replace(list, p, true);
                if (err != null) return err;
            }
            return J.Ok(JsonValue.Create(true));
        });

        static Task<IResult> DeleteProduct(HttpContext ctx, BackendState s) => OnList(ctx, s, (a, list, _) =>
        {
            var id = V(ctx, "productId");
            var hit = Items(list).FirstOrDefault(x => J.S(x.Item, "id") == id);
            if (hit.Item == null) return J.Status(404, "Unknown item.");
            hit.Owner.Remove(hit.Item);
            Touch(list);
            return J.Ok(JsonValue.Create(true));
        });

        static Task<IResult> DeleteProducts(HttpContext ctx, BackendState s) => OnList(ctx, s, (a, list, body) =>
        {
            var ids = body is JsonArray arr ? arr.Select(J.Text).ToHashSet() : null;
            if (ids == null) return J.Status(400, "Item ids are expected.");
            // A move always sends the destination's merged items, often none: nothing to delete.
            if (ids.Count == 0) return J.Ok(JsonValue.Create(true));
            var hits = Items(list).Where(x => ids.Contains(J.S(x.Item, "id"))).ToList();
            if (hits.Count == 0) return J.Status(404, "None of the items is on the list.");
            foreach (var (owner, item) in hits) owner.Remove(item);
            Touch(list);
            return J.Ok(JsonValue.Create(true));
        });

        static Task<IResult> Products(HttpContext ctx, BackendState s) =>
            OnList(ctx, s, (a, list, _) => J.Ok(J.Array(Items(InStore(s, (JsonObject)list.DeepClone())).Select(x => x.Item.DeepClone()))));

        /// <summary>
        /// A list as the store sees it: a product is available there when the catalogue carries its
        /// code, and has coupons when a live offer names it.
        /// </summary>
        static JsonObject InStore(BackendState s, JsonObject list)
        {
            foreach (var p in Arr(list, "Products").OfType<JsonObject>())
            {
                var catalogue = ProductRoutes.ByCode(s, (long)J.D(p, "ProductWDCode"));
                p["IsAvailableInStore"] = catalogue != null;
                p["HasCoupons"] = catalogue != null && ProductRoutes.OffersFor(s, catalogue).Any();
            }
            return list;
        }

        static Task<IResult> Sync(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                return Task.FromResult(err ?? J.Ok(JsonValue.Create(true)));
            }
        }

        /// <summary>A list product as a favourite, under the id it was sent with (the favourite model spells its price names in lower camel case).</summary>
        static JsonObject Favorite(Account a, JsonObject p)
        {
            var f = new JsonObject();
            foreach (var kv in p)
            {
                if (kv.Key == "id" || kv.Key == "Images" || kv.Key == "Price") continue;
                var key = kv.Key.Contains('_') ? char.ToLowerInvariant(kv.Key[0]) + kv.Key.Substring(1) : kv.Key;
                if (key == "promo_Enddate") key = "PromoEnddate";
                f[key] = kv.Value?.DeepClone();
            }
            // The app keeps the id it sent as the favourite's id, to remove it by later.
            var id = J.S(p, "id");
            f["Id"] = EmptyId(id) ? Guid.NewGuid().ToString() : id;
            f["CustomerId"] = a.MemberId;
            f["CreatedBy"] = a.MemberId;
            f["IsFavorite"] = true;
            f["CreatedDate"] = DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture);
            return f;
        }

        static async Task<IResult> AddFavorites(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx) as JsonArray;
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return err;
                if (body == null || body.Count == 0) return J.Status(400, "Products are expected.");
                foreach (var p in body.OfType<JsonObject>())
                {
                    var code = (long)J.D(p, "ProductWDCode");
                    var name = J.S(p, "TagLine1") ?? J.S(p, "ProductDesc");
                    bool Same(JsonObject f) => code > 0 ? (long)J.D(f, "ProductWDCode") == code
                        : string.Equals(J.S(f, "TagLine1") ?? J.S(f, "ProductDesc"), name, StringComparison.OrdinalIgnoreCase);
                    if (!a.Favorites.Any(Same)) a.Favorites.Add(Favorite(a, p));
                }
                return J.Ok(JsonValue.Create(true));
            }
        }

        static Task<IResult> Favorites(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                return Task.FromResult(err ?? J.Ok(J.Array(a.Favorites.Select(f => f.DeepClone()))));
            }
        }

        static Task<IResult> DeleteFavorite(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return Task.FromResult(err);
                var n = a.Favorites.RemoveAll(f => J.S(f, "Id") == V(ctx, "favoriteId"));
                return Task.FromResult(n == 0 ? J.Status(404, "Unknown favourite.") : J.Ok(JsonValue.Create(true)));
            }
        }

        /// <summary>Removes the favourites whose ids are sent.</summary>
        static async Task<IResult> DeleteFavorites(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx) as JsonArray;
            lock (s.Gate)
            {
                var (a, err) = Member(ctx, s);
                if (err != null) return err;
                if (body == null || body.Count == 0) return J.Status(400, "Favourite ids are expected.");
                var ids = body.Select(J.Text).ToHashSet();
                var n = a.Favorites.RemoveAll(f => ids.Contains(J.S(f, "Id")));
                return n == 0 ? J.Status(404, "None of the favourites exists.") : J.Ok(JsonValue.Create(true));
            }
        }

        /// <summary>A catalogue product as a list item (the list model's Product, UPC as text).</summary>
        public static JsonObject ListItem(JsonObject catalogue, int quantity)
        {
            var p = (JsonObject)catalogue.DeepClone();
            p["id"] = Guid.NewGuid().ToString();
            p["PrimaryUPC"] = J.S(catalogue, "PrimaryUPC");
            p["Quantity"] = quantity;
            p["IsAdhoc"] = false;
            p["IsAvailableInStore"] = true;
            p["IsChecked"] = false;
            p["CreatedDate"] = DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture);
            return p;
        }

        static JsonObject Starter(BackendState s, string id) => J.Objects(s.ListStarters).FirstOrDefault(x => J.S(x, "listStarterID") == id);

        static Task<IResult> StarterDetails(HttpContext ctx, BackendState s)
        {
            var id = V(ctx, "listStarterId");
            lock (s.Gate)
            {
                var st = Starter(s, id);
                if (st == null) return Task.FromResult(J.Status(404, "Unknown list starter."));
                var items = J.Objects(J.Get(st, "items"))
                    .Select(i => (p: ProductRoutes.ByCode(s, (long)J.D(i, "ProductWDCode")), q: Math.Max(1, J.I(i, "Quantity"))))
                    .Where(x => x.p != null).Select(x => ListItem(x.p, x.q));
                return Task.FromResult(J.Ok(new JsonObject { ["ListStarterID"] = id, ["Products"] = J.Array(items) }));
            }
        }

        static async Task<IResult> Starters(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var id = J.S(body, "ListStarterID");
            var offset = Math.Max(0, J.I(body, "PaginationOffset"));
            var limit = J.I(body, "PaginationLimit");
            lock (s.Gate)
            {
                var all = J.Objects(s.ListStarters).Where(x => J.B(x, "isActive", true) && (string.IsNullOrEmpty(id) || J.S(x, "listStarterID") == id)).ToList();
                if (!string.IsNullOrEmpty(id) && all.Count == 0) return J.Status(404, "Unknown list starter.");
                var page = all.Skip(offset).Take(limit > 0 ? limit : int.MaxValue).Select(x =>
                {
                    var c = (JsonObject)x.DeepClone();
                    c.Remove("items");
                    c["totalCount"] = all.Count;
                    return c;
                }).ToList();
                return J.Ok(new JsonObject { ["TotalCount"] = all.Count, ["ResultCount"] = page.Count, ["ListStarters"] = J.Array(page) });
            }
        }
    }
}
