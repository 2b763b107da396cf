using System.Threading.Tasks;
using Plugin.Settings;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Keeps the bearer token the sign-in services hand out, in the app's settings store, so the
    /// services that need it can send it until the customer signs out.
    /// </summary>
    public static class SaveAuthAPIToken
    {
        private const string API_TOKEN_KEY = "AuthAPIToken";

        /// <summary>
        /// Stores the token; null is stored as an empty token.
        /// </summary>
        public static Task SaveAPIToken(string token)
        {
            CrossSettings.Current.AddOrUpdateValue(API_TOKEN_KEY, token ?? string.Empty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The stored token, or an empty string when none is stored.
        /// </summary>
        public static Task<string> FetchAPIToken()
        {
            return Task.FromResult(CrossSettings.Current.GetValueOrDefault(API_TOKEN_KEY, string.Empty));
        }

        /// <summary>
        /// Forgets the token.
        /// </summary>
        public static void DeleteAPIToken()
        {
            CrossSettings.Current.AddOrUpdateValue(API_TOKEN_KEY, string.Empty);
        }
    }
}
