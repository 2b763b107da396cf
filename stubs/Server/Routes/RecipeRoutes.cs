// Part of the backend stand-in for the retailer's HTTP API: the recipe service — recipe lists, similar
// and recommended recipes, categories, steps, ingredients, recipe of the month, likes and favourites.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static SELLEZO.Server.Route;

namespace SELLEZO.Server
{
    static class RecipeRoutes
    {
        public static void Map(WebApplication app)
        {
            // Served at the APIM root and under the RECIPES.APIM_BASE_URL prefix.
            foreach (var root in new[] { "/RecipeServiceAPI", Prefix.REC + "/RecipeServiceAPI" })
            {
                On(app, "POST", List, root + "/Recipe/GetRecipes");
                On(app, "POST", Similar, root + "/Recipe/GetRecipeSimilar");
                On(app, "GET", (ctx, s) => Task.FromResult(J.Ok(new JsonObject { ["Items"] = s.RecipeCategories.DeepClone() })),
                    root + "/RecipeCategory/GetRecipeCategories", root + "/Recipe/GetCategory");
                On(app, "GET", (ctx, s) => Task.FromResult(J.Ok(new JsonObject { ["Items"] = s.RecipeCategoryTypes.DeepClone() })),
                    root + "/RecipeCategoryType/GetRecipeCategoryTypes", root + "/Recipe/GetCategoryType");
                On(app, "POST", Steps, root + "/RecipeStepDetail/GetRecipeSteps");
                On(app, "GET", Steps, root + "/Recipe/GetRecipeSteps");
                On(app, "POST", Ingredients, root + "/RecipeIngredient/GetRecipeIngredients");
                On(app, "GET", Ingredients, root + "/Recipe/GetIngredients", root + "/Recipe/GetRecipeIngredients");
                On(app, "POST", OfTheMonth, root + "/Recipe/GetOfTheMonth", root + "/Recipe/GetRecipeOfTheMonth");
                On(app, "POST", FavoritesList, root + "/Recipe/GetFavoriteRecipes", root + "/Recipe/GetRecipeFavorites");
                On(app, "POST", Like, root + "/Recipe/SaveLikedRecipe", root + "/Recipe/SaveRecipeLikes");
                On(app, "POST", Favorite, root + "/Recipe/AddRecipeToFavorites", root + "/Recipe/SaveRecipeFavorites");
                On(app, "POST", (ctx, s) => Task.FromResult(J.Ok(s.RecipeAppSetting.DeepClone())), root + "/RecipeAppSetting/GetRecipeAppSetting");
                On(app, "POST", Recommendations, root + "/Recipe/GetRecommendations");
            }
        }

        /// <summary>The recipe with this id, in any case (deep links arrive lower-cased).</summary>
        static JsonObject Find(BackendState s, string id) => J.Objects(s.Recipes).FirstOrDefault(r => string.Equals(J.S(r, "RecipeId"), id, StringComparison.OrdinalIgnoreCase));
        static List<string> Cats(JsonObject r) => J.Strings(r, "CategoryIDs");

        /// <summary>A seed recipe as the app's Recipe: categories expanded, like counts and the member's favourite flag worked out.</summary>
        static JsonObject Out(BackendState s, JsonObject r, Account member)
        {
            var id = J.S(r, "RecipeId");
            var o = (JsonObject)r.DeepClone();
            foreach (var k in new[] { "CategoryIDs", "Steps", "Ingredients", "Likers" }) o.Remove(k);
            o["RecipeCategories"] = J.Array(Cats(r).Select(c => J.Objects(s.RecipeCategories).FirstOrDefault(x => J.S(x, "CategoryID") == c))
                .Where(c => c != null).Select(c => { var x = (JsonObject)c.DeepClone(); x["RecipeID"] = id; return (JsonNode)x; }));
            o["RecipeBanners"] = new JsonArray(new JsonObject { ["RecipeID"] = id, ["BannerID"] = 1 });
            s.RecipeLikes.TryGetValue(id, out var likes);
            int up = likes?.Count(x => x.Value) ?? 0, down = likes?.Count(x => !x.Value) ?? 0;
            o["Likes"] = up; o["Dislikes"] = down;
            o["PercentageLike"] = Rating(s, id);
            o["RecipeFavorite"] = member != null && member.FavoriteRecipes.Contains(id);
            o["RecipeLike"] = member != null && likes != null && s.MemberDevices.TryGetValue(member.MemberId, out var device) && likes.TryGetValue(device, out var l) ? l : (bool?)null;
            return o;
        }

        static JsonObject Result(BackendState s, IEnumerable<JsonObject> recipes, JsonNode post, Account member)
        {
            var all = recipes.ToList();
            var offset = Math.Max(0, J.I(post, "PaginationOffset", J.I(post, "offset")));
            var limit = J.I(post, "PaginationLimit", J.I(post, "limit"));
            var page = all.Skip(offset).Take(limit > 0 ? limit : int.MaxValue).Select(r => Out(s, r, member)).ToList();
            return new JsonObject { ["TotalCount"] = all.Count, ["ResultCount"] = page.Count, ["Recipes"] = J.Array(page) };
        }

        static IEnumerable<JsonObject> Sorted(BackendState s, IEnumerable<JsonObject> list, string order) =>
            (order ?? "newest").ToLowerInvariant() switch
            {
                "name" or "az" or "alphabetical" => list.OrderBy(r => J.S(r, "RecipeName")),
                "popular" or "likes" or "mostliked" => list.OrderByDescending(r => s.RecipeLikes.TryGetValue(J.S(r, "RecipeId"), out var d) ? d.Count(x => x.Value) : 0),
                "rating" => list.OrderByDescending(r => Rating(s, J.S(r, "RecipeId"))),
                "quickest" or "time" or "totaltime" => list.OrderBy(r => J.I(r, "TotalTimeMins")),
                _ => list.OrderByDescending(r => J.Date(r, "DateAdded"))
            };

        /// <summary>The share of likes among likes and dislikes, in percent (0 with none).</summary>
        static int Rating(BackendState s, string id)
        {
            s.RecipeLikes.TryGetValue(id, out var likes);
            int up = likes?.Count(x => x.Value) ?? 0, down = likes?.Count(x => !x.Value) ?? 0;
            return up + down == 0 ? 0 : 100 * up / (up + down);
        }

        /// <summary>The list filters of a post: all of CategoryFilter, any of CategoryOrFilter, at most TotalTimeMins.</summary>
        static IEnumerable<JsonObject> Filtered(IEnumerable<JsonObject> list, JsonNode post)
        {
            var all = J.Strings(post, "CategoryFilter");
            var any = J.Strings(post, "CategoryOrFilter");
            var maxTime = J.I(post, "TotalTimeMins");
            return list.Where(r => J.B(r, "IsActive", true)
                && all.All(c => Cats(r).Contains(c))
                && (any.Count == 0 || any.Any(c => Cats(r).Contains(c)))
                && (maxTime <= 0 || J.I(r, "TotalTimeMins") <= maxTime));
        }

        /// <summary>Recipes sharing a category with the given one, most shared categories first.</summary>
        static IEnumerable<JsonObject> SimilarTo(BackendState s, JsonObject r) =>
            J.Objects(s.Recipes).Where(x => x != r && J.B(x, "IsActive", true))
                .Select(x => (x, n: Cats(x).Intersect(Cats(r)).Count())).Where(x => x.n > 0).OrderByDescending(x => x.n).Select(x => x.x);

        /// <summary>Recipe list: filters, sort, page; with RecipeID, that one recipe as it is now (the detail page reloads it after a like).</summary>
        static async Task<IResult> List(HttpContext ctx, BackendState s)
        {
            var post = await J.Body(ctx);
            lock (s.Gate)
            {
                var member = s.ByMember(J.S(post, "MemberID"));
                var id = J.S(post, "RecipeID");
                if (!string.IsNullOrEmpty(id))
                {
                    var r = Find(s, id);
                    return r == null ? J.Status(404, "Unknown recipe.") : J.Ok(Result(s, new[] { r }, post, member));
                }
                return J.Ok(Result(s, Sorted(s, Filtered(J.Objects(s.Recipes), post), J.S(post, "SortOrder")), post, member));
            }
        }

        /// <summary>The recipes similar to RecipeID, with the list filters; sorted when a SortOrder is given, else most shared categories first.</summary>
        static async Task<IResult> Similar(HttpContext ctx, BackendState s)
        {
            var post = await J.Body(ctx);
            lock (s.Gate)
            {
                var r = Find(s, J.S(post, "RecipeID"));
                if (r == null) return J.Status(404, "Unknown recipe.");
                var list = Filtered(SimilarTo(s, r), post);
                var order = J.S(post, "SortOrder");
                return J.Ok(Result(s, string.IsNullOrEmpty(order) ? list : Sorted(s, list, order), post, s.ByMember(J.S(post, "MemberID"))));
            }
        }

        /// <summary>The recipe id: a JSON string body, or the recipeID query value.</summary>
        static async Task<string> RecipeId(HttpContext ctx) =>
            HttpMethods.IsGet(ctx.Request.Method) ? Q(ctx, "recipeID") : J.Text(await J.Body(ctx));

        static async Task<IResult> Steps(HttpContext ctx, BackendState s)
        {
            var id = await RecipeId(ctx);
            if (string.IsNullOrWhiteSpace(id)) return J.Status(400, "A recipe id is required.");
            lock (s.Gate)
            {
                var r = Find(s, id);
                if (r == null) return J.Status(404, "Unknown recipe.");
                var steps = J.Strings(r, "Steps").Select((text, i) => (JsonNode)new JsonObject { ["RecipeID"] = id, ["StepID"] = i + 1, ["StepDescription"] = text });
                return J.Ok(new JsonObject { ["Items"] = J.Array(steps) });
            }
        }

        static async Task<IResult> Ingredients(HttpContext ctx, BackendState s)
        {
            var id = await RecipeId(ctx);
            if (string.IsNullOrWhiteSpace(id)) return J.Status(400, "A recipe id is required.");
            lock (s.Gate)
            {
                var r = Find(s, id);
                if (r == null) return J.Status(404, "Unknown recipe.");
                var items = J.Objects(J.Get(r, "Ingredients")).Select((x, i) =>
                {
                    var o = (JsonObject)x.DeepClone();
                    o["RecipeID"] = id; o["ItemSeqNum"] = i + 1; o["IsSelected"] = false;
                    if (J.Get(o, "RecipeIngredientsCategoryID") == null) o["RecipeIngredientsCategoryID"] = J.S(o, "RecipeIngredientsCategoryName");
                    return (JsonNode)o;
                });
                return J.Ok(new JsonObject { ["Items"] = J.Array(items) });
            }
        }

        /// <summary>The featured recipe most recently set.</summary>
        static async Task<IResult> OfTheMonth(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var memberId = body is JsonObject ? J.S(body, "MemberID") : J.Text(body);
            lock (s.Gate)
            {
                var r = J.Objects(s.Recipes).Where(x => J.B(x, "IsFeaturedRecipe") && J.B(x, "IsActive", true))
                    .OrderByDescending(x => J.Date(x, "SetDateFeaturedRecipe")).FirstOrDefault();
                return r == null ? J.Status(404, "No featured recipe.") : J.Ok(Out(s, r, s.ByMember(memberId)));
            }
        }

        static async Task<IResult> FavoritesList(HttpContext ctx, BackendState s)
        {
            var post = await J.Body(ctx);
            var id = J.S(post, "MemberID");
            if (string.IsNullOrWhiteSpace(id)) return J.Status(400, "MemberID is required.");
            lock (s.Gate)
            {
                var a = s.ByMember(id);
                if (a == null) return J.Status(404, "Unknown member.");
                var list = J.Objects(s.Recipes).Where(r => a.FavoriteRecipes.Contains(J.S(r, "RecipeId")));
                return J.Ok(Result(s, Sorted(s, list, J.S(post, "SortOrder")), post, a));
            }
        }

        static async Task<IResult> Like(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var id = J.S(body, "RecipeId");
            var by = J.S(body, "LastUpdatedBy") ?? J.S(body, "MemberID");
            var like = J.Get(body, "IsLikeRecipe") != null ? J.B(body, "IsLikeRecipe") : J.B(body, "IsLike");
            if (string.IsNullOrWhiteSpace(id)) return J.Status(400, "RecipeId is required.");
            lock (s.Gate)
            {
                if (Find(s, id) == null) return J.Status(404, "Unknown recipe.");
                s.Like(id, by, like);
                if (s.SignedIn != null) s.MemberDevices[s.SignedIn.MemberId] = by;
                return J.Ok(JsonValue.Create(true));
            }
        }

        static async Task<IResult> Favorite(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var id = J.S(body, "RecipeID");
            var memberId = J.S(body, "MemberID");
            if (string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(memberId)) return J.Status(400, "RecipeID and MemberID are required.");
            lock (s.Gate)
            {
                var a = s.ByMember(memberId);
                if (a == null || Find(s, id) == null) return J.Status(404, "Unknown member or recipe.");
                if (J.B(body, "RecipeFavorite", true)) a.FavoriteRecipes.Add(id); else a.FavoriteRecipes.Remove(id);
                return J.Ok(JsonValue.Create("Success"));
            }
        }

        /// <summary>Recipes for the member: not yet favourites, sharing categories with their favourites first, then the most liked.</summary>
        static async Task<IResult> Recommendations(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var id = J.S(body, "memberId");
            lock (s.Gate)
            {
                var a = s.ByMember(id);
                if (a == null) return J.Status(string.IsNullOrEmpty(id) ? 400 : 404, "Unknown member.");
                var liked = J.Objects(s.Recipes).Where(r => a.FavoriteRecipes.Contains(J.S(r, "RecipeId"))).SelectMany(Cats).ToHashSet();
                var list = Sorted(s, J.Objects(s.Recipes).Where(r => J.B(r, "IsActive", true) && !a.FavoriteRecipes.Contains(J.S(r, "RecipeId"))), "likes")
                    .OrderByDescending(r => Cats(r).Count(liked.Contains));
                return J.Ok(Result(s, list, body, a));
            }
        }
    }
}
