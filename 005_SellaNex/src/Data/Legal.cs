/*
 * Describes one legal document entry as a mutable struct. Its date and two flags live in private
 * wire-form fields behind [JsonIgnore] wrappers.
 */
using Newtonsoft.Json;
using System;

namespace SellaNex.Data
{
    /// <summary>
    /// Because this is a struct, changing a property on an element taken from a List&lt;Legal&gt;
    /// changes only that copy, not the list entry.
    /// </summary>
    public struct Legal
    {
        public ulong Id { readonly get; set; }
        public ulong CategoryId { readonly get; set; }
        public string Category { readonly get; set; }
        [JsonProperty("DocDate")]
        private string DocDateStr;
        public int Version { readonly get; set; }
        public string Title { readonly get; set; }
        public string Description { readonly get; set; }
        public string URL { readonly get; set; }
        [JsonProperty("Acceptable")]
        private int AcceptableInt;
        [JsonProperty("Accepted")]
        private int AcceptedInt;

        [JsonIgnore]
        public DateTime? DocDate
        {
            get
            {
                return DocDateStr.FromCloudUTCTimeString();
            }
            set
            {
                DocDateStr = value.ToCloudUTCTimeString();
            }
        }

        /// <summary>
        /// The mapping is inverted: Acceptable 0 reads as archive-only, any nonzero reads false,
        /// and setting true stores 0. For example, Acceptable 1 gives IsForArchiveOnly false.
        /// </summary>
        [JsonIgnore]
        public bool IsForArchiveOnly
        {
            get
            {
                return AcceptableInt == 0;
            }
            set
            {
                AcceptableInt = value ? 0 : 1;
            }
        }

        [JsonIgnore]
        public bool Accepted
        {
            get
            {
                return AcceptedInt != 0;
            }
            set
            {
                AcceptedInt = value ? 1 : 0;
            }
        }
    }
}
