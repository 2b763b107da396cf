// Part of the backend stand-in for the retailer's HTTP API: the offer (EagleEye) service — coupons,
// wallet clip/unclip, rewards, points and their history, congratulations data, legacy coupon links.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static SELLEZO.Server.Route;

namespace SELLEZO.Server
{
    static class OfferRoutes
    {
        const string EE = "/EagleEyeServiceWebAPI/EE";

        public static void Map(WebApplication app)
        {
            On(app, "POST", AllOffers, EE + "/GetAllOffersCache");
            On(app, "POST", WalletAccounts, EE + "/GetWalletAccountsCache");
            On(app, "POST", Load, EE + "/LoadWalletAccount");
            On(app, "POST", Reload, EE + "/SetWalletAccountStateToLoaded");
            On(app, "POST", Recommendation, EE + "/AcceptRecommendation");
            On(app, "POST", Unload, EE + "/UnLoadWalletAccount");
            On(app, "GET", ById, EE + "/GetCampaignIdCache");
            On(app, "GET", EnrollmentOffer, Prefix.AZ + "/Utility/GetEnrollmentOfferEE");
            On(app, "POST", AllRewards, EE + "/GetAllMBOCache");
            On(app, "POST", Points, EE + "/GetWalletAccountPoints");
            On(app, "POST", Transactions, EE + "/GetWalletTransactions");
            On(app, "POST", InsertCongrats, Prefix.MF + "/Customer/InsertMBOCongratsData");
            On(app, "GET", GetCongrats, Prefix.MF + "/Customer/GetMBOCongratsData");
            On(app, "POST", Redirect, Prefix.MF + "/Customer/NeptuneRedirect");
        }

        static bool Live(JsonObject o)
        {
            var now = DateTime.Now;
            var end = J.Date(o, "CouponEndDate");
            return J.Date(o, "CouponBeginDate") <= now && (end == DateTime.MinValue || end >= now.Date);
        }

        static bool AtStore(JsonObject o, string storeId)
        {
            var stores = J.Strings(o, "WDIncludedStores");
            return stores.Count == 0 || string.IsNullOrEmpty(storeId) || stores.Contains(storeId);
        }

        static JsonObject Coupon(JsonObject offer, WalletAccount acc)
        {
            var c = (JsonObject)offer.DeepClone();
            c["id"] = J.S(offer, "CouponID");
            c["AccountID"] = acc?.AccountId;
            c["State"] = acc?.State;
            c["Status"] = acc?.Status ?? "ACTIVE";
            return c;
        }

        static JsonObject Page(IEnumerable<JsonObject> items, JsonNode body)
        {
            var list = items.ToList();
            var offset = Math.Max(0, J.I(body, "offset"));
            var limit = J.I(body, "limit", 100);
            if (limit <= 0) limit = 100;
            return new JsonObject
            {
                ["offset"] = offset, ["limit"] = limit, ["total"] = list.Count,
                ["coupons"] = J.Array(list.Skip(offset).Take(limit)), ["statusCode"] = "200",
                ["errorMessage"] = null, ["errorCode"] = null, ["errorDescription"] = null
            };
        }

        static JsonObject WalletCoupon(Account a, WalletAccount w) => new JsonObject
        {
            ["accountId"] = w.AccountId, ["walletId"] = a.WalletId, ["campaignId"] = w.CampaignId,
            ["type"] = "ECOUPON", ["status"] = w.Status, ["state"] = w.State
        };

        /// <summary>The wallet the body names: (account, null) or (null, error answer).</summary>
        static (Account, IResult) Wallet(BackendState s, JsonNode body)
        {
            var id = J.S(body, "walletID");
            if (string.IsNullOrWhiteSpace(id)) return (null, J.Status(400, "walletID is required."));
            var a = s.ByWallet(id);
            return a == null ? (null, J.Status(404, "Unknown wallet.")) : (a, null);
        }

        /// <summary>Offers not in the wallet (unclipped ones keep their account id so they can be re-clipped).</summary>
        static async Task<IResult> AllOffers(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var store = J.S(body, "storeId");
                var items = J.Objects(s.Offers).Where(o => Live(o) && AtStore(o, store))
                    .Select(o => (o, w: a.Wallet.FirstOrDefault(w => w.CampaignId == J.S(o, "CouponID"))))
                    .Where(x => x.w == null || x.w.State != "LOADED")
                    .Select(x => Coupon(x.o, x.w));
                return J.Ok(Page(items, body));
            }
        }

        /// <summary>The clipped coupons: offers whose wallet account is loaded, newest clip first.</summary>
        static async Task<IResult> WalletAccounts(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var items = a.Wallet.Where(w => w.State == "LOADED").OrderByDescending(w => w.Created)
                    .Select(w => (w, o: J.Objects(s.Offers).FirstOrDefault(o => J.S(o, "CouponID") == w.CampaignId)))
                    .Where(x => x.o != null && Live(x.o))
                    .Select(x => Coupon(x.o, x.w));
                return J.Ok(Page(items, body));
            }
        }

        static IResult Clip(BackendState s, Account a, JsonObject offer)
        {
            var id = J.S(offer, "CouponID");
            if (!Live(offer)) return J.Status(400, "The offer has expired.");
            var w = a.Wallet.FirstOrDefault(x => x.CampaignId == id);
            if (w != null && w.State == "LOADED") return J.Status(409, "The offer is already in the wallet.");
            if (w == null) a.Wallet.Add(w = new WalletAccount { AccountId = s.NextId("A"), CampaignId = id, Status = "ACTIVE" });
            w.State = "LOADED";
            w.Created = DateTime.UtcNow;
            return J.Ok(WalletCoupon(a, w));
        }

        static async Task<IResult> Load(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var campaign = J.S(body, "campaignID");
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                if (string.IsNullOrWhiteSpace(campaign)) return J.Status(400, "campaignID is required.");
                var offer = s.Offer(campaign);
                return offer == null ? J.Status(404, "Unknown offer.") : Clip(s, a, offer);
            }
        }

        static async Task<IResult> Reload(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var w = a.Wallet.FirstOrDefault(x => x.AccountId == J.S(body, "accountID"));
                if (w == null) return J.Status(404, "Unknown wallet account.");
                var offer = s.Offer(w.CampaignId);
                return offer == null ? J.Status(404, "Unknown offer.") : Clip(s, a, offer);
            }
        }

        static async Task<IResult> Recommendation(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var rec = J.S(body, "recommendationId");
                var offer = J.Objects(s.Offers).FirstOrDefault(o => !string.IsNullOrEmpty(rec) && J.S(o, "RecommendationGuid") == rec);
                return offer == null ? J.Status(404, "Unknown recommendation.") : Clip(s, a, offer);
            }
        }

        static async Task<IResult> Unload(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var w = a.Wallet.FirstOrDefault(x => x.AccountId == J.S(body, "accountID"));
                if (w == null) return J.Status(404, "Unknown wallet account.");
                if (w.State != "LOADED") return J.Status(409, "The offer is not in the wallet.");
                w.State = "UNLOADED";
                return J.Ok(WalletCoupon(a, w));
            }
        }

        static Task<IResult> ById(HttpContext ctx, BackendState s)
        {
            var id = Q(ctx, "campaignId");
            if (string.IsNullOrWhiteSpace(id)) return Task.FromResult(J.Status(400, "campaignId is required."));
            lock (s.Gate)
            {
                var o = s.Offer(id);
                return Task.FromResult(o == null ? J.Status(404, "Unknown offer.") : J.Ok(Coupon(o, null)));
            }
        }

        static Task<IResult> EnrollmentOffer(HttpContext ctx, BackendState s) =>
            Task.FromResult(string.IsNullOrEmpty(s.EnrollmentOfferId) ? J.Status(404, "No enrollment offer.") : J.Ok(JsonValue.Create(s.EnrollmentOfferId)));

        /// <summary>Rewards (MBOs) with the wallet's state for each; progress comes from the member's purchases.</summary>
        static async Task<IResult> AllRewards(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var purchases = a.Transactions.Where(t => J.S(t, "Event") == "CREDIT" && (J.S(t, "ReasonCode") ?? "").StartsWith("PURCHASE")).ToList();
                var items = J.Objects(s.Rewards).Where(Live).Select(o =>
                {
                    var c = Coupon(o, a.Wallet.FirstOrDefault(w => w.CampaignId == J.S(o, "CouponID")));
                    var since = J.Date(o, "CouponBeginDate");
                    var counted = purchases.Where(t => J.Date(t, "DateCreated") >= since).ToList();
                    c["TransactionCount"] = counted.Count.ToString();
                    // Spend in cents, as the app reads TotalSpend and TotalTransactionSpend.
                    var cents = (int)Math.Round(counted.Sum(t => J.D(t, "Spend")) * 100);
                    c["TotalSpend"] = cents.ToString();
                    // A loaded reward whose goal is met has been earned: the app congratulates "USED" ones.
                    int goalCount = J.I(o, "TotalTransactionCount"), goalSpend = J.I(o, "TotalTransactionSpend");
                    if (J.S(c, "State") == "LOADED" && (goalCount > 0 && counted.Count >= goalCount || goalSpend > 0 && cents >= goalSpend))
                        c["Status"] = "USED";
                    return c;
                });
                return J.Ok(Page(items, body));
            }
        }

        /// <summary>The points account: balance from the transactions; points expire a year after they were earned.</summary>
        static async Task<IResult> Points(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                var current = BackendState.Points(a);
                var lifetime = a.Transactions.Where(t => BackendState.Signed(t) > 0).Sum(BackendState.Signed);
                var next = a.Transactions.Where(t => BackendState.Signed(t) > 0)
                    .GroupBy(t => J.Date(t, "DateCreated").Date.AddYears(1))
                    .Where(g => g.Key >= DateTime.Today).OrderBy(g => g.Key).FirstOrDefault();
                var info = new JsonObject
                {
                    ["points"] = next == null ? 0 : Math.Min(current, next.Sum(BackendState.Signed)),
                    ["validTo"] = J.Iso(next?.Key ?? DateTime.Today.AddYears(1))
                };
                var result = new JsonObject
                {
                    ["accountId"] = "P" + a.MemberId, ["walletId"] = a.WalletId, ["campaignId"] = "points", ["type"] = "POINTS",
                    ["clientType"] = "RETAILPOINTS", ["status"] = "ACTIVE", ["state"] = "LOADED",
                    ["dates"] = new JsonObject { ["start"] = J.Get(a.Customer, "CreatedDate")?.DeepClone(), ["end"] = J.Iso(DateTime.Today.AddYears(5)) },
                    ["dateCreated"] = J.Get(a.Customer, "CreatedDate")?.DeepClone(), ["lastUpdated"] = J.Iso(DateTime.Now),
                    ["balances"] = new JsonObject
                    {
                        ["available"] = current, ["refundable"] = 0, ["totalSpend"] = (int)a.Transactions.Sum(t => J.D(t, "Spend")),
                        ["transactionCount"] = a.Transactions.Count, ["totalUnits"] = 0, ["current"] = current,
                        ["usable"] = current, ["locked"] = 0, ["lifetime"] = lifetime
                    },
                    ["points"] = current, ["pointsInfo"] = new JsonArray(info)
                };
                return J.Ok(new JsonObject { ["limit"] = 1, ["total"] = 1, ["offset"] = 0, ["orderBy"] = new JsonArray(), ["results"] = new JsonArray(result) });
            }
        }

        /// <summary>Points history, newest first, with the running balance before and after each entry.</summary>
        static async Task<IResult> Transactions(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var (a, err) = Wallet(s, body);
                if (err != null) return err;
                int current = 0, lifetime = 0;
                var rows = new List<JsonObject>();
                foreach (var t in a.Transactions.OrderBy(t => J.Date(t, "DateCreated")))
                {
                    var delta = BackendState.Signed(t);
                    var before = new JsonObject { ["Current"] = current, ["Lifetime"] = lifetime };
                    current += delta; if (delta > 0) lifetime += delta;
                    rows.Add(new JsonObject
                    {
                        ["Event"] = J.S(t, "Event"), ["Value"] = Math.Abs(delta), ["Source"] = 1,
                        ["BalancesBefore"] = before, ["BalancesAfter"] = new JsonObject { ["Current"] = current, ["Lifetime"] = lifetime },
                        ["DateCreated"] = J.S(t, "DateCreated"), ["LastUpdated"] = J.S(t, "DateCreated"),
                        ["TransactionDetails"] = new JsonObject { ["Merchant_store_id"] = J.S(t, "StoreId"), ["Merchant_store_parent_id"] = "WD", ["ReasonCode"] = J.S(t, "ReasonCode") }
                    });
                }
                rows.Reverse();
                var offset = Math.Max(0, J.I(body, "offset"));
                var limit = J.I(body, "limit", 20);
                if (limit <= 0) limit = 20;
                return J.Ok(new JsonObject
                {
                    ["Limit"] = limit, ["Total"] = rows.Count, ["Offset"] = offset,
                    ["OrderBy"] = new JsonArray(new JsonObject { ["Name"] = "dateCreated", ["Order"] = "DESC" }),
                    ["Results"] = J.Array(rows.Skip(offset).Take(limit))
                });
            }
        }

        static async Task<IResult> InsertCongrats(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            lock (s.Gate)
            {
                var a = s.ByMember(J.S(body, "memberId"));
                if (a == null) return J.Status(string.IsNullOrEmpty(J.S(body, "memberId")) ? 400 : 404, "Unknown member.");
                var campaign = J.S(body, "campaignID");
                if (string.IsNullOrEmpty(campaign) || s.Offer(campaign) == null) return J.Status(404, "Unknown campaign.");
                a.Congrats.RemoveAll(c => J.S(c, "CampaignID") == campaign);
                a.Congrats.Add(new JsonObject
                {
                    ["MemberID"] = a.MemberId, ["MBOLastUpdatedDate"] = J.S(body, "mboLastUpdatedDate"),
                    ["CampaignID"] = campaign, ["CreatedDate"] = J.S(body, "createdDate")
                });
                return J.Ok(new JsonObject { ["IsSuccess"] = true, ["ErrorMessage"] = null });
            }
        }

        static Task<IResult> GetCongrats(HttpContext ctx, BackendState s)
        {
            lock (s.Gate)
            {
                var id = Q(ctx, "memberId");
                var a = s.ByMember(id);
                if (a == null) return Task.FromResult(J.Status(string.IsNullOrEmpty(id) ? 400 : 404, "Unknown member."));
                return Task.FromResult(J.Ok(new JsonObject { ["mboCongratsDatas"] = J.Array(a.Congrats.Select(c => c.DeepClone())), ["IsSuccess"] = true, ["ErrorMessage"] = null }));
            }
        }

        /// <summary>Turns a legacy coupon link (its last number is the coupon id) into the coupon's web link, https://…/coupon?id=ID, which the app reads.</summary>
        static async Task<IResult> Redirect(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var link = J.S(body, "oldLink");
            if (string.IsNullOrWhiteSpace(link)) return J.Send(400, new JsonObject { ["RedirectedUrl"] = null, ["IsSuccess"] = false, ["ErrorMessage"] = "oldLink is required." });
            var id = Regex.Matches(link, @"\d+").Select(m => m.Value).LastOrDefault();
            lock (s.Gate)
            {
                if (id == null || s.Offer(id) == null)
                    return J.Send(404, new JsonObject { ["RedirectedUrl"] = null, ["IsSuccess"] = false, ["ErrorMessage"] = "No offer for this link." });
                return J.Ok(new JsonObject { ["RedirectedUrl"] = "https://www.mellevio.com/coupon?id=" + id, ["IsSuccess"] = true, ["ErrorMessage"] = null });
            }
        }
    }
}
