// Part of the backend stand-in for the retailer's HTTP API: JSON helpers (System.Text.Json nodes,
// property names written exactly as the app's Newtonsoft models declare them, read case-insensitively).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace SELLEZO.Server
{
    /// <summary>Reading request bodies and writing JSON answers.</summary>
    public static class J
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNamingPolicy = null, WriteIndented = false, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>Property of an object, found the way Newtonsoft reads: exact name first, then ignoring case.</summary>
        public static JsonNode Get(JsonNode node, string name)
        {
            if (node is not JsonObject o) return null;
            if (o.TryGetPropertyValue(name, out var v)) return v;
            foreach (var p in o)
                if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
            return null;
        }

        public static string S(JsonNode node, string name) => Text(Get(node, name));

        public static string Text(JsonNode v)
        {
            if (v == null) return null;
            if (v is JsonValue jv)
            {
                if (jv.TryGetValue(out string s)) return s;
                var raw = jv.ToJsonString();
                return raw.Length > 1 && raw[0] == '"' ? JsonNode.Parse(raw).GetValue<string>() : raw;
            }
            return v.ToJsonString();
        }

        public static int I(JsonNode node, string name, int fallback = 0)
        {
            var s = S(node, name);
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : fallback;
        }

        public static double D(JsonNode node, string name, double fallback = 0)
        {
            var s = S(node, name);
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : fallback;
        }

        public static bool B(JsonNode node, string name, bool fallback = false)
        {
            var s = S(node, name);
            return bool.TryParse(s, out var b) ? b : fallback;
        }

        public static DateTime Date(JsonNode node, string name)
        {
            var s = S(node, name);
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : DateTime.MinValue;
        }

        public static List<string> Strings(JsonNode node, string name)
        {
            var v = Get(node, name);
            if (v is JsonArray a) return a.Select(Text).Where(x => x != null).ToList();
            return new List<string>();
        }

        public static IEnumerable<JsonObject> Objects(JsonNode v) => v is JsonArray a ? a.OfType<JsonObject>() : Enumerable.Empty<JsonObject>();

        /// <summary>Sets a property, replacing one whose name differs only in case.</summary>
        public static void Set(JsonObject o, string name, JsonNode value)
        {
            var existing = o.Select(p => p.Key).FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (existing != null && existing != name) o.Remove(existing);
            o[name] = value;
        }

        public static JsonNode Copy(JsonNode n) => n?.DeepClone();

        public static string Iso(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>Body as JSON (object, array or bare string); a form post becomes an object of its fields. Null when empty; throws BadRequest when unreadable.</summary>
        public static async Task<JsonNode> Body(HttpContext ctx)
        {
            if (ctx.Request.HasFormContentType)
            {
                var form = await ctx.Request.ReadFormAsync();
                var o = new JsonObject();
                foreach (var kv in form) o[kv.Key] = kv.Value.ToString();
                return o;
            }
            using var reader = new StreamReader(ctx.Request.Body);
            var text = await reader.ReadToEndAsync();
            if (string.IsNullOrWhiteSpace(text)) return null;
            try { return JsonNode.Parse(text); }
            catch (JsonException) { throw new BadRequest("body is not JSON"); }
        }

        public static IResult Ok(JsonNode node) => Send(200, node);

        public static IResult Send(int status, JsonNode node) =>
            Results.Text(node == null ? "null" : node.ToJsonString(Options), "application/json", null, status);

        public static IResult Status(int status, string message = null) =>
            Send(status, new JsonObject { ["IsSuccess"] = false, ["ErrorMessage"] = message ?? "" });

        public static JsonArray Array(IEnumerable<JsonNode> items)
        {
            var a = new JsonArray();
            foreach (var i in items) a.Add(i);
            return a;
        }
    }

    /// <summary>Thrown by a handler for unusable input; answered with 400.</summary>
    public sealed class BadRequest : Exception
    {
        public BadRequest(string message) : base(message) { }
    }
}
