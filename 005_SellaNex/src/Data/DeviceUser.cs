/*
 * Holds one user record for Json.NET, with the wire forms kept in private fields under their JSON
 * names and typed views over them. Role, AvatarTimestamp and Master are JsonIgnore properties that
 * convert on every get and set, so only the int and string fields are serialized.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct DeviceUser
    {
        public UInt64 Id;
        public String Firstname;
        public String Lastname;
        public String Email;
        public String Language;
        public String Address;
        public String City;
        public String ZipCode;
        public String Province;
        public String Country;
        public String Phone;
        public String Mobile;
        public String Company;
        /// <summary>
        /// The enum cast checks nothing, so any integer from JSON reads back as that raw APIRole
        /// value.
        /// </summary>
        [JsonProperty("Role")]
        int RoleInt;
        [JsonIgnore]
        public APIRole Role
        {
            get
            {
                return (APIRole)RoleInt;
            }
            set
            {
                RoleInt = (int)value;
            }
        }
        public int BackupQuota;
        [JsonProperty("AvatarTimestamp")]
        string AvatarTimestampStr;
        [JsonIgnore]
        public DateTime? AvatarTimestamp
        {
            set
            {
                AvatarTimestampStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return AvatarTimestampStr.FromCloudUTCTimeString();
            }
        }
        /// <summary>
        /// Any nonzero integer reads as true, and writing stores 1 or 0.
        /// </summary>
        [JsonProperty("Master")]
        int MasterInt;
        [JsonIgnore]
        public bool Master
        {
            set
            {
                MasterInt = value ? 1 : 0;
            }
            get
            {
                return MasterInt != 0;
            }
        }
    }
}
