/*
 * Carries a registered user's profile, session token and accepted legal documents as a struct.
 * Most values are plain auto-properties, while two dates and the role travel as private wire-form
 * fields behind [JsonIgnore] wrappers.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SellaNex.Data
{
    public struct RegistrationData
    {
        /// <summary>
        /// Starts Legal as an empty list. default(RegistrationData) and zeroed array elements skip
        /// this constructor, which leaves Legal null.
        /// </summary>
        public RegistrationData()
        {
            Legal = new List<Legal>();
        }

        public ulong Id { readonly get; set; }
        public string Username { readonly get; set; }
        /// <summary>
        /// Enabled is a real bool here, not the int-backed flag used by the other data types.
        /// </summary>
        public bool Enabled { readonly get; set; }
        public string Firstname { readonly get; set; }
        public string Lastname { readonly get; set; }
        public string Email { readonly get; set; }
        public string Language { readonly get; set; }
        public string Timezone { readonly get; set; }
        public string Address { readonly get; set; }
        public string City { readonly get; set; }
        public string ZipCode { readonly get; set; }
        public string Province { readonly get; set; }
        public string Country { readonly get; set; }
        public string Phone { readonly get; set; }
        public string Mobile { readonly get; set; }
        public string Company { readonly get; set; }
        public string Vat { readonly get; set; }
        /// <summary>
        /// Role_Id is its own int property under the key "Role_Id", separate from the "Role" value
        /// kept in RoleInt.
        /// </summary>
        public int Role_Id { readonly get; set; }
        public uint BackupQuota { readonly get; set; }
        [JsonProperty("AvatarTimestamp")]
        private string AvatarTimestampStr;
        public int Brand { readonly get; set; }
        public int Flags { readonly get; set; }
        public ulong Privacy { readonly get; set; }
        [JsonProperty("PrivacyDate")]
        private string PrivacyDateStr;
        /// <summary>
        /// The list holds Legal structs by value. To edit an element, read it, change the copy and
        /// assign it back to the list index.
        /// </summary>
        public List<Legal> Legal { readonly get; set; }
        public string Token { readonly get; set; }
        public uint TTL { readonly get; set; }
        [JsonProperty("Role")]
        private int RoleInt;

        [JsonIgnore]
        public DateTime? AvatarTimestamp
        {
            get
            {
                return AvatarTimestampStr.FromCloudUTCTimeString();
            }
            set
            {
                AvatarTimestampStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? PrivacyDate
        {
            get
            {
                return PrivacyDateStr.FromCloudUTCTimeString();
            }
            set
            {
                PrivacyDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public APIRole Role
        {
            get
            {
                // The cast accepts any int, so a value with no named APIRole member still comes
                // through as that number.
                return (APIRole)RoleInt;
            }
            set
            {
                RoleInt = (int)value;
            }
        }

        public ulong TokenId { readonly get; set; }
    }
}
