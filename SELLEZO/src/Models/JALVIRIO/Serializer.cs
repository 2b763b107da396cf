using Newtonsoft.Json;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// JSON reading shared by the offer models.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Parses json into T; null or empty text gives default(T).
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
