using SellaNex;

namespace SellaNex.Data
{
    /// <summary>
    /// Used to called api_version and retrieve information on the API
    /// </summary>
    public struct APIVersion
    {
        /// <summary>
        /// API version date
        /// </summary>
        public string date { get; set; }
        /// <summary>
        /// API version acronym
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// The privacy policy enforced by the cloud
        /// </summary>
        public int privacy { get; set; }
        /// <summary>
        /// A link to the privacy policy address
        /// </summary>
        public string privacyUrl { get; set; }
        /// <summary>
        /// A link to the terms policy address
        /// </summary>
        public string termsUrl { get; set; }
    }
}
