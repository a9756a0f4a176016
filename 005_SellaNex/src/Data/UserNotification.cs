/*
 * Holds a user notification and, in a separate class, just its image with its expiry. Both classes
 * store ImageExpires as a string under the same JSON name and surface it as DateTime?, so either
 * can be read from JSON that carries those fields. Read and HasImage travel as integers and read
 * true for any nonzero value.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class UserNotification
    {
        public UInt64 Id { get; set; }
        [JsonProperty("CreatedAt")]
        string CreatedAtStr;
        [JsonIgnore]
        public DateTime? CreatedAt
        {
            set
            {
                CreatedAtStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return CreatedAtStr.FromCloudUTCTimeString();
            }
        }
        public String Title { get; set; }
        public String ContentType { get; set; }
        public String Content { get; set; }
        /// <summary>
        /// The setter writes 1 or 0. A missing Read property leaves 0, so the notification reads as
        /// unread.
        /// </summary>
        [JsonProperty("Read")]
        int ReadInt;
        [JsonIgnore]
        public Boolean Read
        {
            set
            {
                ReadInt = value ? 1 : 0;
            }
            get
            {
                return ReadInt != 0;
            }
        }
        /// <summary>
        /// HasImage is a flag of its own, and nothing here ties it to whether Image is set.
        /// </summary>
        [JsonProperty("HasImage")]
        int HasImageInt;
        [JsonIgnore]
        public Boolean HasImage
        {
            set
            {
                HasImageInt = value ? 1 : 0;
            }
            get
            {
                return HasImageInt != 0;
            }
        }
        public string Image { get; set; }
        [JsonProperty("ImageExpires")]
        string ImageExpiresStr;
        [JsonIgnore]
        public DateTime? ImageExpires
        {
            set
            {
                ImageExpiresStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ImageExpiresStr.FromCloudUTCTimeString();
            }
        }
    }
    /// <summary>
    /// Carries only Image and ImageExpires, with the same JSON names as in UserNotification.
    /// </summary>
    public class UserNotificationImage
    {
        public string Image { get; set; }
        [JsonProperty("ImageExpires")]
        string ImageExpiresStr;
        [JsonIgnore]
        public DateTime? ImageExpires
        {
            set
            {
                ImageExpiresStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ImageExpiresStr.FromCloudUTCTimeString();
            }
        }
    }
}
