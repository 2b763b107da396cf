// Part of the backend stand-in for the retailer's HTTP API: sign-in, enrollment, customer look-up,
// profile and preferences, app version and review status, home personalisation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static SELLEZO.Server.Route;

namespace SELLEZO.Server
{
    /// <summary>Base-URL path prefixes, as the app's base URLs carry them (APIM is the host root).</summary>
    static class Prefix
    {
        public const string MF = "/mobilefirst/api";
        public const string AZ = "/loyaltyservices/v1/api";
        public const string LOY = "/loyaltyservices-onprem/v1/api";
        public const string NA = "/newaccount";          // NEW_ACCOUNT_BASE_URL  = https://host/newaccount/
        public const string JB = "/jalvirio";            // JALVIRIO_BASE_URL     = https://host/jalvirio (no trailing slash)
        public const string REC = "/recipes";            // RECIPES.APIM_BASE_URL = https://host/recipes/
        public const string MCI = "/MobileCustomerInfoService/MobileCustomerInfo";
    }

    static class AccountRoutes
    {
        // Customer properties an app save may set (the app's Models/AccountSettings/Customer.cs, less secrets and ids).
        static readonly string[] Editable =
        {
            "FirstName", "LastName", "Salutation", "BirthDate", "GenderCode", "EmailAddress", "MobilePhone", "LanguageCode",
            "EnrollmentStatus", "EmployeeDiscount", "EnrollmentBanner", "EnrollmentDate", "SelfSelectedStoreWD", "SelfSelectedStoreBL",
            "SelfSelectedStoreHvy", "SelfSelectedStoreFYM", "PushNotificationOptOutStatus", "SMSOptOutStatus", "EmailOptOutStatus",
            "TermsAndConditionsAccepted", "BabyClubWD", "BabyClubBL", "BabyClubHvy", "BabyClubFYM", "AlcoholPromoOptInStatus",
            "ShoppingListTutorialEnabled", "SavingsTutorialEnabled", "RewardsTutorialEnabled", "BoostersIntroEnabled",
            "CustomerAddress", "CustomerChild", "LastUpdateSource"
        };
        static readonly HashSet<string> Bools = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "EmployeeDiscount", "PushNotificationOptOutStatus", "SMSOptOutStatus", "EmailOptOutStatus", "TermsAndConditionsAccepted",
            "BabyClubWD", "BabyClubBL", "BabyClubHvy", "BabyClubFYM", "AlcoholPromoOptInStatus", "ShoppingListTutorialEnabled",
            "SavingsTutorialEnabled", "RewardsTutorialEnabled", "BoostersIntroEnabled"
        };

        public static void Map(WebApplication app)
        {
            // Sign-in with e-mail and password.
            On(app, "POST", EmailValidateToken, "/Email/ValidateToken");
            On(app, "POST", ValidatePasswordToken, Prefix.MF + "/Customer/ValidatePasswordToken");
            // Sign-in with an SMS code.
            On(app, "POST", VerifyCode, Prefix.JB + "/validateauthcode", Prefix.JB + "/~/validateauthcode", Prefix.MF + "/Auth/VerifyCode");
            // Authorisation e-mails and e-mail checks.
            On(app, "POST", SendAuthEmail, "/Email/Send", Prefix.AZ + "/Customer/SendAuthorizationCodeToCustomer");
            On(app, "POST", CheckEmail, Prefix.MCI + "/LoginCheckEmailV2", Prefix.MF + "/Customer/CheckEmail");
            // Enrollment.
            On(app, "POST", Enroll, Prefix.NA + "/NewAccountServices/NewAccount/CreateAccount", Prefix.MF + "/Customer/SaveCustomerInAzure");
            // Customer look-up.
            On(app, "POST", SearchCustomer, Prefix.MCI + "/GetCustomerByCriteria", Prefix.MCI + "/GetCustomerRecord", Prefix.LOY + "/Customer/GetCustomerRecord");
            On(app, "POST", async (ctx, s) => Bearer(ctx, s) == null ? Unauthorized() : await SearchCustomer(ctx, s), Prefix.LOY + "/Customer/Search");
            On(app, "POST", LookupByPhone, "/Customer/LoadCustomer", Prefix.MF + "/Customer/GetCustomerByPhoneNumberAndChainId");
            On(app, "GET", GetCustomer, Prefix.AZ + "/Customer/GetCustomer");
            // Profile.
            On(app, "POST", SaveMobileCustomer, Prefix.MCI + "/SaveMobileCustomerInfoEncrypted", Prefix.MF + "/Customer/SaveMobileCustomer");
            On(app, "POST", SearchMobileCustomer, Prefix.MCI + "/SearchMobileCustomerInfo");
            On(app, "GET", SearchMobileCustomer, Prefix.MF + "/Customer/SearchMobileCustomer");
            On(app, "POST", ChangePassword, Prefix.NA + "/NewAccountServices/NewAccount/GetCustomerDetails", Prefix.MF + "/Customer/ValidateSavePassword");
            // Preferences.
            On(app, "POST", GetPreference, "/MyPreferencesServices/MyPreferences/GetCustomerPreference");
            On(app, "GET", GetPreference, Prefix.AZ + "/Customer/GetPreference");
            On(app, "POST", SavePreference, "/MyPreferencesServices/MyPreferences/SaveCustomerPreference", Prefix.AZ + "/Customer/SavePreference");
            // App version, review prompt, home personalisation.
            On(app, "POST", AppVersion, Prefix.MCI + "/GetAppVersion");
            // The app asks at launch, before anyone signs in, so no member token is needed.
            On(app, "POST", AppVersion, Prefix.MF + "/Customer/GetAppVersion");
            On(app, "GET", ReviewStatus, Prefix.MF + "/Customer/GetAppReviewStatus");
            On(app, "POST", PersonalizedTiles, Prefix.MF + "/Customer/GetPersonalizedTiles");
            On(app, "GET", PersonalizedTiles, "/ProductCategory/GetShoppingTrip");
            On(app, "POST", RewardPromos, Prefix.MF + "/Customer/GetCustomerRewardPromo");
            On(app, "GET", RewardPromos, "/CustomerRewardPromotion/GetPromotionsForCustomer");
        }

        /// <summary>The customer object as the app reads it (no secrets).</summary>
        public static JsonObject CustomerJson(Account a)
        {
            var c = (JsonObject)a.Customer.DeepClone();
            c.Remove("AccountPassword"); c.Remove("AccountPin"); c.Remove("SMSAuthorizationCode");
            return c;
        }

        static JsonObject Fault(string message) => new JsonObject { ["Object"] = null, ["FaultMessage"] = new JsonObject { ["Message"] = message, ["Code"] = "400" } };

        static async Task<IResult> EmailValidateToken(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var email = J.S(body, "Email") ?? J.S(body, "email");
            var password = J.S(body, "Token") ?? J.S(body, "password");
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(password)) return J.Send(400, Fault("Email and password are required."));
            lock (s.Gate)
            {
                var a = s.ByEmail(email);
                if (a == null || a.Password != password) return J.Send(400, Fault("The email or password is incorrect."));
                return J.Ok(new JsonObject { ["Object"] = new JsonObject { ["Token"] = s.IssueToken(a), ["Customer"] = CustomerJson(a) }, ["FaultMessage"] = null });
            }
        }

        static Task<IResult> ValidatePasswordToken(HttpContext ctx, BackendState s) => EmailValidateToken(ctx, s);

        static async Task<IResult> VerifyCode(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var code = (J.S(body, "CustomerCode") ?? J.S(body, "code") ?? "").Trim();
            var phone = J.S(body, "PhoneNumber") ?? J.S(body, "phoneNumber");
            if (code.Length == 0) return J.Send(400, new JsonObject { ["IsSuccess"] = false, ["ErrorMessage"] = "A code is required." });
            lock (s.Gate)
            {
                Account a;
                if (!string.IsNullOrEmpty(Account.Digits(phone))) a = s.ByPhone(phone);
                else
                {
                    // The app may not know the phone number here; the code alone must then name one account.
                    var matches = s.Accounts.Where(x => x.SmsCode == code).ToList();
                    a = matches.Count == 1 ? matches[0] : null;
                }
                if (a == null || a.SmsCode != code)
                    return J.Send(400, new JsonObject { ["IsSuccess"] = false, ["Code"] = code, ["ErrorMessage"] = "The code is not valid." });
                return J.Ok(new JsonObject
                {
                    ["IsSuccess"] = true, ["Code"] = code, ["Token"] = s.IssueToken(a), ["Customer"] = CustomerJson(a), ["ErrorMessage"] = null
                });
            }
        }

        static async Task<IResult> SendAuthEmail(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var email = J.S(body, "EmailAddress");
            if (string.IsNullOrWhiteSpace(email)) return J.Send(400, new JsonObject { ["IsSuccessful"] = false, ["ErrorMessages"] = new JsonArray("EmailAddress is required.") });
            lock (s.Gate)
            {
                var a = s.ByEmail(email);
                if (a == null) return J.Send(400, new JsonObject { ["IsSuccessful"] = false, ["ErrorMessages"] = new JsonArray("No customer has this email address.") });
                var code = Q(ctx, "AuthCode");
                Console.Error.WriteLine($"[server] authorization e-mail to {a.Email}" + (string.IsNullOrEmpty(code) ? "" : $", code {code}"));
                return J.Ok(new JsonObject { ["Customer"] = CustomerJson(a), ["IsSuccessful"] = true, ["ErrorMessages"] = new JsonArray() });
            }
        }

        static async Task<IResult> CheckEmail(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var email = J.S(body, "email_address");
            if (string.IsNullOrEmpty(email)) email = Q(ctx, "emailAddress");
            if (string.IsNullOrWhiteSpace(email)) return J.Status(400, "email is required");
            lock (s.Gate)
            {
                var a = s.ByEmail(email);
                if (a == null) return J.Ok(new JsonObject { ["IsSuccess"] = false, ["EmailAddress"] = email, ["ErrorMessage"] = "Email not found." });
                return J.Ok(new JsonObject
                {
                    ["MobilePhoneNumber"] = J.S(a.Customer, "MobilePhone"), ["EmailAddress"] = a.Email,
                    ["EnrollmentStatus"] = J.S(a.Customer, "EnrollmentStatus"), ["IsSuccess"] = true,
                    ["EmailId"] = s.Accounts.IndexOf(a) + 1, ["ErrorMessage"] = null
                });
            }
        }

        /// <summary>Creates a customer (or completes a pre-enrolled one) from the app's enrollment form or dictionary.</summary>
        static async Task<IResult> Enroll(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx) as JsonObject ?? throw new BadRequest("enrollment data expected");
            string F(params string[] names) => names.Select(n => J.S(body, n)).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v))?.Trim();
            var email = F("EmailAddress", "email_address");
            var password = F("AccountPassword", "password");
            var phone = F("MobilePhone", "telephone_mobile");
            var memberId = F("MemberId", "aMemberNumber");
            JsonObject Fail(string m) => new JsonObject { ["Token"] = null, ["Customer"] = null, ["ValidPhoneNumber"] = false, ["IsSuccess"] = false, ["ErrorMessage"] = m };
            if (string.IsNullOrEmpty(password)) return J.Send(400, Fail("A password is required."));
            if (string.IsNullOrEmpty(email) && string.IsNullOrEmpty(phone)) return J.Send(400, Fail("An email address or a mobile phone number is required."));
            if (!string.IsNullOrEmpty(phone) && Account.Digits(phone).Length != 10) return J.Send(400, Fail("The mobile phone number is not valid."));
            lock (s.Gate)
            {
                Account a = null;
                if (!string.IsNullOrEmpty(memberId))
                {
                    a = s.ByMember(memberId);
                    if (a == null) return J.Send(404, Fail("No customer has this member id."));
                }
                var byEmail = s.ByEmail(email);
                var byPhone = s.ByPhone(phone);
                foreach (var other in new[] { byEmail, byPhone })
                    if (other != null && other != a && J.S(other.Customer, "EnrollmentStatus") == "E")
                        return J.Send(409, Fail("A customer with this email address or phone number is already enrolled."));
                a ??= byPhone ?? byEmail;
                if (a == null)
                {
                    var id = s.NextId("9000");
                    var card = "4200" + id.PadLeft(8, '0');
                    a = new Account
                    {
                        CardNumber = card,
                        Customer = new JsonObject
                        {
                            ["MemberId"] = id, ["CreatedDate"] = J.Iso(DateTime.Now), ["LanguageCode"] = "en",
                            ["EnrollmentBanner"] = "WD", ["CustomerCRC"] = new JsonArray(new JsonObject { ["MemberId"] = id, ["CrcId"] = card, ["ChainId"] = "1", ["LastUpdateSource"] = "Mobile", ["LastUpdateDate"] = J.Iso(DateTime.Now) }),
                            ["CustomerAlias"] = new JsonArray(new JsonObject { ["MemberId"] = id, ["AliasType"] = 1, ["AliasNumber"] = card, ["AliasStatus"] = 1, ["LastUpdateDate"] = J.Iso(DateTime.Now), ["LastUpdateSource"] = "Mobile" }),
                            ["CustomerWallet"] = new JsonArray(new JsonObject { ["memberId"] = id, ["walletId"] = "W" + id, ["consumerId"] = "C" + id }),
                            ["CustomerAddress"] = new JsonArray()
                        }
                    };
                    s.Accounts.Add(a);
                }
                // Form fields of the new-account service map onto the customer's own names.
                var fields = (JsonObject)body.DeepClone();
                void Alias(string from, string to) { var v = J.S(body, from); if (!string.IsNullOrEmpty(v) && J.Get(fields, to) == null) fields[to] = v; }
                Alias("email_address", "EmailAddress"); Alias("first_name", "FirstName"); Alias("last_name", "LastName");
                Alias("telephone_mobile", "MobilePhone"); Alias("date_of_birth", "BirthDate"); Alias("gender_code", "GenderCode");
                if (!string.IsNullOrEmpty(J.S(body, "zip_code")) && J.Get(fields, "CustomerAddress") == null)
                    fields["CustomerAddress"] = new JsonArray(new JsonObject
                    {
                        ["AddressType"] = 1, ["AddressLine1"] = J.S(body, "Address1"), ["AddressLine2"] = J.S(body, "Address2"), ["City"] = J.S(body, "city"),
                        ["State"] = J.S(body, "state"), ["Country"] = J.S(body, "country"), ["PostalCode"] = J.S(body, "zip_code"), ["lastUpdateDate"] = J.Iso(DateTime.Now), ["lastUpdateSource"] = "mobile"
                    });
                // A new member starts with the first-use tutorials on; the app turns each off when it is closed.
                foreach (var flag in new[] { "ShoppingListTutorialEnabled", "SavingsTutorialEnabled", "RewardsTutorialEnabled" }) a.Customer[flag] = true;
                Apply(a.Customer, fields);
                if (!string.IsNullOrEmpty(phone)) a.Customer["MobilePhone"] = Account.Digits(phone);
                a.Customer["EnrollmentStatus"] = "E";
                if (J.Get(a.Customer, "EnrollmentDate") == null) a.Customer["EnrollmentDate"] = J.Iso(DateTime.Now);
                a.Password = password;
                a.SmsCode ??= (100000 + Math.Abs(a.MemberId.GetHashCode()) % 900000).ToString(CultureInfo.InvariantCulture);
                Console.Error.WriteLine($"[server] enrolled member {a.MemberId} ({a.Email}, {a.Phone}), SMS code {a.SmsCode}");
                return J.Ok(new JsonObject { ["Token"] = s.IssueToken(a), ["Customer"] = CustomerJson(a), ["ValidPhoneNumber"] = true, ["IsSuccess"] = true, ["ErrorMessage"] = null });
            }
        }

        /// <summary>Copies the editable customer properties a save sends, in the types the app's model declares.</summary>
        static void Apply(JsonObject customer, JsonObject data)
        {
            foreach (var name in Editable)
            {
                var v = J.Get(data, name);
                if (v == null) continue;
                if (Bools.Contains(name)) customer[name] = bool.TryParse(J.Text(v), out var b) ? b : (bool?)null;
                else if (name == "BirthDate" || name == "EnrollmentDate")
                    customer[name] = DateTime.TryParse(J.Text(v), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? J.Iso(d) : J.Text(v);
                else if (v is JsonArray || v is JsonObject) customer[name] = v.DeepClone();
                else if (name.StartsWith("SelfSelectedStore")) customer[name] = int.TryParse(J.Text(v), out var n) ? n : 0;
                else customer[name] = J.Text(v);
            }
            customer["LastUpdateDate"] = J.Iso(DateTime.Now);
        }

        static async Task<IResult> SearchCustomer(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var crit = new[] { "MemberId", "MobilePhoneNumber", "EmailAddress", "CrcId", "FirstName", "LastName", "Zipcode" }
                .Select(n => (n, v: J.S(body, n))).Where(x => !string.IsNullOrWhiteSpace(x.v)).ToList();
            if (crit.Count == 0) return J.Send(400, new JsonObject { ["Customers"] = new JsonArray(), ["IsSuccessful"] = false, ["ErrorMessage"] = "No search criteria." });
            lock (s.Gate)
            {
                bool Match(Account a, string n, string v) => n switch
                {
                    "MemberId" => a.MemberId == v.Trim(),
                    "MobilePhoneNumber" => a.Phone == Account.Digits(v),
                    "EmailAddress" => string.Equals(a.Email, v.Trim(), StringComparison.OrdinalIgnoreCase),
                    "CrcId" => a.CardNumber == v.Trim() || J.Objects(J.Get(a.Customer, "CustomerCRC")).Any(c => J.S(c, "CrcId") == v.Trim()),
                    "Zipcode" => J.Objects(J.Get(a.Customer, "CustomerAddress")).Any(c => J.S(c, "PostalCode") == v.Trim()),
                    _ => string.Equals(J.S(a.Customer, n), v.Trim(), StringComparison.OrdinalIgnoreCase)
                };
                var found = s.Accounts.Where(a => crit.All(c => Match(a, c.n, c.v))).ToList();
                var max = J.I(body, "MaxNumberOfReturnedResults");
                if (max > 0) found = found.Take(max).ToList();
                if (found.Count == 0) return J.Send(404, new JsonObject { ["Customers"] = new JsonArray(), ["ValidPhoneNumber"] = false, ["IsSuccessful"] = false, ["ErrorMessage"] = "No customer found." });
                return J.Ok(new JsonObject { ["Customers"] = J.Array(found.Select(CustomerJson)), ["ValidPhoneNumber"] = true, ["IsSuccessful"] = true, ["ErrorMessage"] = null });
            }
        }

        /// <summary>The customer, flattened the way GetCustomerResponseV5 reads it (customer fields plus success flags).</summary>
        static JsonObject V5(Account a)
        {
            var c = CustomerJson(a);
            c["IsSuccess"] = true; c["ErrorMessage"] = null;
            return c;
        }

        static async Task<IResult> LookupByPhone(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var phone = J.S(body, "phoneNumber") ?? J.S(body, "AccountNumber");
            var legacy = ctx.Request.Path.Value.Contains("LoadCustomer");
            if (string.IsNullOrWhiteSpace(phone)) return J.Status(400, "A phone number is required.");
            lock (s.Gate)
            {
                var a = s.ByPhone(phone);
                if (a == null) return J.Status(legacy ? 400 : 404, "No customer has this phone number.");
                // Phone sign-in starts with this look-up; the code texted to the customer is the account's SMS code.
                if (!string.IsNullOrEmpty(a.SmsCode)) Console.Error.WriteLine($"[server] SMS code {a.SmsCode} to {a.Phone}");
                return J.Ok(V5(a));
            }
        }

        static Task<IResult> GetCustomer(HttpContext ctx, BackendState s)
        {
            var a = Bearer(ctx, s);
            if (a == null) return Task.FromResult(Unauthorized());
            lock (s.Gate) return Task.FromResult(J.Ok(V5(a)));
        }

        static JsonObject SaveResponse(Account a) => new JsonObject
        {
            ["Customer"] = CustomerJson(a), ["IsSuccess"] = true, ["ErrorMessage"] = null,
            ["EnrollmentStatus"] = J.S(a.Customer, "EnrollmentStatus"), ["AzureCustomerDetail"] = null
        };

        /// <summary>Reads the profile dictionary: plain JSON, JSON inside a string, or base64 of JSON.</summary>
        static JsonObject Decode(JsonNode body)
        {
            var enc = J.Get(body, "encrypted_data");
            if (enc == null) return body as JsonObject;
            if (enc is JsonObject o) return o;
            var text = J.Text(enc) ?? "";
            try { return JsonNode.Parse(text) as JsonObject; } catch { }
            try { return JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(text))) as JsonObject; } catch { }
            return null;
        }

        static async Task<IResult> SaveMobileCustomer(HttpContext ctx, BackendState s)
        {
            var data = Decode(await J.Body(ctx));
            if (data == null) return J.Status(400, "Customer data could not be read.");
            var memberId = J.S(data, "MemberId");
            lock (s.Gate)
            {
                var a = s.ByMember(memberId) ?? Bearer(ctx, s);
                if (a == null) return J.Status(string.IsNullOrEmpty(memberId) ? 400 : 404, "Unknown member.");
                Apply(a.Customer, data);
                var pw = J.S(data, "AccountPassword");
                if (!string.IsNullOrEmpty(pw) && !string.Equals(Q(ctx, "isSavePassword"), "false", StringComparison.OrdinalIgnoreCase)) a.Password = pw;
                return J.Ok(SaveResponse(a));
            }
        }

        static async Task<IResult> SearchMobileCustomer(HttpContext ctx, BackendState s)
        {
            var memberId = HttpMethods.IsGet(ctx.Request.Method) ? Q(ctx, "memberId") : J.S(await J.Body(ctx), "CustomerAMemberID");
            if (string.IsNullOrWhiteSpace(memberId)) return J.Status(400, "A member id is required.");
            lock (s.Gate)
            {
                var a = s.ByMember(memberId);
                return a == null ? J.Status(404, "Unknown member.") : J.Ok(SaveResponse(a));
            }
        }

        /// <summary>Change password: checks the current one when sent, then stores the new one.</summary>
        static async Task<IResult> ChangePassword(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx);
            var bearer = Bearer(ctx, s);
            if (ctx.Request.Path.Value.StartsWith(Prefix.MF) && bearer == null) return Unauthorized();
            lock (s.Gate)
            {
                var a = bearer ?? s.ByMember(J.S(body, "MemberId")) ?? s.ByPhone(J.S(body, "Alias"));
                if (a == null) return J.Send(400, new JsonObject { ["IsSuccess"] = false, ["ErrorMessage"] = "Unknown customer." });
                var current = J.S(body, "BeforePinPassword");
                var next = J.S(body, "AfterPinPassword") ?? J.S(body, "password");
                if (string.IsNullOrEmpty(next)) return J.Send(400, new JsonObject { ["IsSuccess"] = false, ["ErrorMessage"] = "A new password is required." });
                if (current != null && current != a.Password)
                    return J.Ok(new JsonObject { ["Customer"] = null, ["IsSuccess"] = true, ["ValidPhoneNumber"] = true, ["ErrorMessage"] = "The current password is incorrect." });
                a.Password = next;
                return J.Ok(new JsonObject { ["Token"] = null, ["Customer"] = CustomerJson(a), ["ValidPhoneNumber"] = true, ["IsSuccess"] = true, ["ErrorMessage"] = null });
            }
        }

        static string PrefMember(JsonNode body) =>
            J.Objects(J.Get(body, "DataModel")).Where(k => J.S(k, "Key") == "aMemberNumber").Select(k => J.S(k, "Value")).FirstOrDefault();

        static JsonObject Preferences(Account a)
        {
            var p = (JsonObject)a.Preferences.DeepClone();
            p["memberId"] = a.MemberId;
            if (J.Get(p, "banner") == null) p["banner"] = "WD";
            return p;
        }

        static async Task<IResult> GetPreference(HttpContext ctx, BackendState s)
        {
            var id = HttpMethods.IsGet(ctx.Request.Method) ? Q(ctx, "memberid") : PrefMember(await J.Body(ctx));
            if (string.IsNullOrWhiteSpace(id)) return J.Send(400, new JsonObject { ["IsSuccessful"] = false, ["ErrorMessage"] = "A member number is required." });
            lock (s.Gate)
            {
                var a = s.ByMember(id) ?? s.Accounts.FirstOrDefault(x => x.CardNumber == id);
                if (a == null) return J.Send(404, new JsonObject { ["IsSuccessful"] = false, ["ErrorMessage"] = "Unknown member." });
                return J.Ok(new JsonObject { ["CustomerPreference"] = Preferences(a), ["IsSuccessful"] = true, ["ErrorMessage"] = null });
            }
        }

        static async Task<IResult> SavePreference(HttpContext ctx, BackendState s)
        {
            var body = await J.Body(ctx) as JsonObject ?? throw new BadRequest("preferences expected");
            var azure = ctx.Request.Path.Value.StartsWith(Prefix.AZ);
            var bearer = Bearer(ctx, s);
            if (azure && bearer == null) return Unauthorized();
            lock (s.Gate)
            {
                var id = azure ? bearer.MemberId : PrefMember(body);
                var a = azure ? bearer : (s.ByMember(id) ?? s.Accounts.FirstOrDefault(x => x.CardNumber == id));
                if (a == null) return J.Status(string.IsNullOrEmpty(id) ? 400 : 404, "Unknown member.");
                if (J.Get(body, "DataModel") is JsonArray model)
                {
                    foreach (var kv in J.Objects(model))
                        if (J.S(kv, "Key") != "aMemberNumber") a.Preferences[J.S(kv, "Key")] = J.S(kv, "Value");
                }
                else
                    foreach (var kv in body)
                        if (!string.Equals(kv.Key, "memberId", StringComparison.OrdinalIgnoreCase)) a.Preferences[kv.Key] = kv.Value?.DeepClone();
                return J.Ok(new JsonObject { ["status"] = "Success", ["memberId"] = a.MemberId, ["banner"] = "WD", ["transactiontype"] = "Update" });
            }
        }

        static Task<IResult> AppVersion(HttpContext ctx, BackendState s)
        {
            var v = (JsonObject)s.AppVersion.DeepClone();
            v["IsSuccess"] = true;
            return Task.FromResult(J.Ok(v));
        }

        /// <summary>The review prompt is offered to members with at least three purchases.</summary>
        static Task<IResult> ReviewStatus(HttpContext ctx, BackendState s)
        {
            var id = Q(ctx, "memberid");
            if (string.IsNullOrWhiteSpace(id)) return Task.FromResult(J.Status(400, "A member id is required."));
            lock (s.Gate)
            {
                var a = s.ByMember(id);
                if (a == null) return Task.FromResult(J.Status(404, "Unknown member."));
                var purchases = a.Transactions.Count(t => J.S(t, "Event") == "CREDIT");
                return Task.FromResult(J.Ok(new JsonObject { ["Status"] = purchases >= 3, ["IsSuccess"] = true, ["ErrorMessage"] = null }));
            }
        }

        static async Task<IResult> PersonalizedTiles(HttpContext ctx, BackendState s)
        {
            Account a;
            if (HttpMethods.IsPost(ctx.Request.Method))
            {
                a = Bearer(ctx, s);
                if (a == null) return Unauthorized();
            }
            else
                lock (s.Gate) a = s.ByMember(Q(ctx, "memberid"));
            if (a == null) return J.Status(400, "Unknown member.");
            lock (s.Gate) return J.Ok(new JsonObject { ["MemberId"] = a.MemberId, ["PersonalPromos"] = J.Array(a.PersonalPromos.Select(p => (JsonNode)p)) });
        }

        /// <summary>Promotion tiles running today (the app filters them by banner itself).</summary>
        static async Task<IResult> RewardPromos(HttpContext ctx, BackendState s)
        {
            if (HttpMethods.IsPost(ctx.Request.Method) && Bearer(ctx, s) == null) return Unauthorized();
            var now = DateTime.Now;
            lock (s.Gate)
            {
                var live = J.Objects(s.RewardPromos).Where(p => J.Date(p, "StartDateTime") <= now && (J.Date(p, "EndDateTime") == DateTime.MinValue || J.Date(p, "EndDateTime") >= now));
                return J.Ok(new JsonObject
                {
                    ["IsSuccess"] = true, ["ErrorMessage"] = null, ["ListRewardPromo"] = J.Array(live.Select(p => p.DeepClone())),
                    ["AppVersion"] = J.I(s.AppVersion, "AppVersion", 20), ["AppUrl"] = J.S(s.AppVersion, "AndroidStoreUrl")
                });
            }
        }
    }
}
