using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Unread counters per mobile platform, mapped to snake_case JSON keys.
    /// </summary>
    public struct UserNotificationCounter
    {
        /// <summary>
        /// Unread messages counter for an Android device.
        /// </summary>
        [JsonProperty("counter_android")]
        public int AndroidCounter { get; set; }
        /// <summary>
        /// Unread messages counter for an iPhone.
        /// </summary>
        [JsonProperty("counter_ios")]
        public int iOSCounter { get; set; }
    }
}
