// Part of the backend stand-in for the retailer's HTTP API: the in-memory state, seeded from seed.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace SELLEZO.Server
{
    /// <summary>One customer account: the app's Customer object plus what only the server knows.</summary>
    public sealed class Account
    {
        public JsonObject Customer;
        public string Password;
        public string SmsCode;
        public string CardNumber;
        public List<JsonObject> Transactions = new List<JsonObject>();
        public List<string> PersonalPromos = new List<string>();
        public JsonObject Preferences = new JsonObject();
        public List<JsonObject> Lists = new List<JsonObject>();
        public List<JsonObject> Favorites = new List<JsonObject>();
        public List<WalletAccount> Wallet = new List<WalletAccount>();
        public HashSet<string> FavoriteRecipes = new HashSet<string>();
        public List<JsonObject> Congrats = new List<JsonObject>();

        public string MemberId => J.S(Customer, "MemberId");
        public string Email => J.S(Customer, "EmailAddress");
        public string Phone => Digits(J.S(Customer, "MobilePhone"));
        public string WalletId => J.Objects(J.Get(Customer, "CustomerWallet")).Select(w => J.S(w, "walletId")).FirstOrDefault();

        public static string Digits(string s)
        {
            if (s == null) return "";
            var d = new string(s.Where(char.IsDigit).ToArray());
            return d.Length == 11 && d[0] == '1' ? d.Substring(1) : d;
        }
    }

    /// <summary>An offer or reward loaded into (or once loaded into) a wallet.</summary>
    public sealed class WalletAccount
    {
        public string AccountId;
        public string CampaignId;
        public string State;   // LOADED or UNLOADED
        public string Status;  // ACTIVE
        public DateTime Created;
    }

    /// <summary>Everything the server holds. Handlers lock <see cref="Gate"/> while they read or change it.</summary>
    public sealed class BackendState
    {
        public readonly object Gate = new object();
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, Account> Tokens = new Dictionary<string, Account>();
        public JsonArray Stores, Offers, Rewards, Products, Categories, Recipes, RecipeCategories, RecipeCategoryTypes,
            ListStarters, Flyers, FlyerItems, SslSettings, PriceTypes, RewardPromos;
        public JsonObject AppVersion, RecipeAppSetting;
        public string EnrollmentOfferId;
        public readonly Dictionary<string, (double Lat, double Lon)> PostalCodes = new Dictionary<string, (double, double)>();
        /// <summary>Recipe id → (liker id → like or dislike).</summary>
        public readonly Dictionary<string, Dictionary<string, bool>> RecipeLikes = new Dictionary<string, Dictionary<string, bool>>();
        /// <summary>Member id → the device id a rating came from while that member was signed in.</summary>
        public readonly Dictionary<string, string> MemberDevices = new Dictionary<string, string>();
        /// <summary>The account last signed in (its token issued last): a rating sends only the device id.</summary>
        public Account SignedIn;
        int _next = 1000;

        public static BackendState Load(string path)
        {
            var root = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            ResolveDates(root);
            var s = new BackendState();
            JsonArray A(string name) => (root[name] as JsonArray) ?? new JsonArray();
            s.Stores = A("stores"); s.Offers = A("offers"); s.Rewards = A("rewards"); s.Products = A("products");
            s.Categories = A("categories"); s.Recipes = A("recipes"); s.RecipeCategories = A("recipeCategories");
            s.RecipeCategoryTypes = A("recipeCategoryTypes"); s.ListStarters = A("listStarters");
            s.Flyers = A("flyers"); s.FlyerItems = A("flyerItems"); s.SslSettings = A("sslSettings");
            s.PriceTypes = A("priceTypes"); s.RewardPromos = A("rewardPromos");
            s.AppVersion = root["appVersion"] as JsonObject ?? new JsonObject();
            s.RecipeAppSetting = root["recipeAppSetting"] as JsonObject ?? new JsonObject();
            s.EnrollmentOfferId = J.S(root, "enrollmentOfferId");
            if (root["postalCodes"] is JsonObject pc)
                foreach (var kv in pc)
                    s.PostalCodes[kv.Key] = (J.D(kv.Value, "lat"), J.D(kv.Value, "lon"));
            foreach (var r in J.Objects(s.Recipes))
                foreach (var l in J.Objects(r["Likers"]))
                    s.Like(J.S(r, "RecipeId"), J.S(l, "By"), J.B(l, "Like"));
            foreach (var a in J.Objects(root["accounts"]))
            {
                var acc = new Account
                {
                    Customer = (JsonObject)a["Customer"].DeepClone(),
                    Password = J.S(a, "Password"),
                    SmsCode = J.S(a, "SmsCode"),
                    CardNumber = J.S(a, "CardNumber"),
                    Transactions = J.Objects(a["Transactions"]).Select(t => (JsonObject)t.DeepClone()).ToList(),
                    PersonalPromos = J.Strings(a, "PersonalPromos"),
                    Preferences = (a["Preferences"] as JsonObject)?.DeepClone() as JsonObject ?? new JsonObject(),
                };
                foreach (var w in J.Objects(a["Wallet"]))
                    acc.Wallet.Add(new WalletAccount { AccountId = J.S(w, "accountId"), CampaignId = J.S(w, "campaignId"), State = J.S(w, "state") ?? "LOADED", Status = "ACTIVE", Created = DateTime.UtcNow });
                foreach (var id in J.Strings(a, "FavoriteRecipes")) acc.FavoriteRecipes.Add(id);
                s.Accounts.Add(acc);
            }
            return s;
        }

        /// <summary>Seed strings "today+N" / "today-N" become dates N days from today, so the seed never goes stale.</summary>
        static void ResolveDates(JsonNode node)
        {
            var rx = new Regex(@"^today([+-]\d+)?$");
            if (node is JsonObject o)
            {
                foreach (var key in o.Select(p => p.Key).ToList())
                {
                    var v = o[key];
                    if (v is JsonValue && J.Text(v) is string str && rx.Match(str) is { Success: true } m)
                        o[key] = J.Iso(DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0));
                    else ResolveDates(v);
                }
            }
            else if (node is JsonArray a)
            {
                for (int i = 0; i < a.Count; i++)
                {
                    var v = a[i];
                    if (v is JsonValue && J.Text(v) is string str && rx.Match(str) is { Success: true } m)
                        a[i] = J.Iso(DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0));
                    else ResolveDates(v);
                }
            }
        }

        public string NextId(string prefix) => prefix + (++_next).ToString(CultureInfo.InvariantCulture);

        public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

        public string IssueToken(Account a)
        {
            var t = NewToken();
            Tokens[t] = a;
            SignedIn = a;
            return t;
        }

        public Account ByEmail(string email) => string.IsNullOrWhiteSpace(email) ? null :
            Accounts.FirstOrDefault(a => string.Equals(a.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

        public Account ByPhone(string phone)
        {
            var d = Account.Digits(phone);
            return d.Length == 0 ? null : Accounts.FirstOrDefault(a => a.Phone == d);
        }

        public Account ByMember(string memberId) => string.IsNullOrWhiteSpace(memberId) ? null :
            Accounts.FirstOrDefault(a => a.MemberId == memberId.Trim());

        public Account ByWallet(string walletId) => string.IsNullOrWhiteSpace(walletId) ? null :
            Accounts.FirstOrDefault(a => a.WalletId == walletId.Trim());

        public JsonObject Store(string code) => J.Objects(Stores).FirstOrDefault(x => J.S(x, "StoreCode") == (code ?? "").Trim().TrimStart('0') || J.S(x, "StoreCode") == (code ?? "").Trim());

        public JsonObject Offer(string campaignId) =>
            J.Objects(Offers).Concat(J.Objects(Rewards)).FirstOrDefault(o => J.S(o, "CouponID") == campaignId);

        public void Like(string recipeId, string by, bool like)
        {
            if (recipeId == null) return;
            if (!RecipeLikes.TryGetValue(recipeId, out var d)) RecipeLikes[recipeId] = d = new Dictionary<string, bool>();
            d[by ?? ""] = like;
        }

        /// <summary>Current points: the sum of the account's transactions.</summary>
        public static int Points(Account a) => a.Transactions.Sum(Signed);

        /// <summary>A transaction's effect on the balance: CREDIT/EARN add, DEBIT/SPEND/EXPIRY take away.</summary>
        public static int Signed(JsonObject t)
        {
            var v = Math.Abs(J.I(t, "Value"));
            var e = (J.S(t, "Event") ?? "").ToUpperInvariant();
            return e == "CREDIT" || e == "EARN" ? v : -v;
        }
    }
}
