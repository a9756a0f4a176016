/*
 * Holds a platform user account as exchanged in JSON. Most fields are plain, but Phone and Mobile
 * turn empty text into null, and AvatarTimestamp and PrivacyDate wrap strings through the cloud
 * UTC helpers. The role travels as an integer named Role_Id, and the IsInstaller, IsSupervisor and
 * IsDesigner checks read it through the APIRole cast.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class User
    {
        public UInt64 Id;
        public string InstallerId;
        public string Distributor;
        public string Department;
        public string JobTitle;
        public String Username;
        public String Firstname;
        public String Lastname;
        public String Email;
        public String Language;
        public String Timezone;
        public String Address;
        public String City;
        public String ZipCode;
        public String Province;
        public String Country;
        /// <summary>
        /// Backing field for Phone. It never holds an empty string once set through the property,
        /// because the setter turns empty into null.
        /// </summary>
        string _phone;
        /// <summary>
        /// Null em string are equvalent, until database changes.
        /// </summary>
        public String Phone
        {
            // Json.NET deserializes through this setter, so "" in JSON and a null both store null
            // and read back as null.
            set
            {
                _phone = String.IsNullOrEmpty(value) ? null : value;
            }
            get
            {
                return _phone;
            }
        }
        string _mobile;
        /// <summary>
        /// Null em string are equvalent, until database changes.
        /// </summary>
        public String Mobile
        {
            // Same rule as Phone: an empty string or null becomes null.
            set
            {
                _mobile = String.IsNullOrEmpty(value) ? null : value;
            }
            get
            {
                return _mobile;
            }
        }
        public String Company;
        public String Vat;
        public Boolean Verified;
        public Boolean Enabled;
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
        [JsonProperty("Role_Id")]
        int Role_IdInt;
        [JsonIgnore]
        public APIRole Role_Id
        {
            get
            {
                return (APIRole)Role_IdInt;
            }
            set
            {
                Role_IdInt = (int)value;
            }
        }
        public int BackupQuota;
        public int Brand;
        public Int32 VoiceFlag;
        public Int32 Privacy;
        [JsonProperty("PrivacyDate")]
        string PrivacyDateStr;
        [JsonIgnore]
        public DateTime? PrivacyDate
        {
            set
            {
                PrivacyDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return PrivacyDateStr.FromCloudUTCTimeString();
            }
        }
        /// <summary>
        /// Get-only and not JsonIgnore, so Json.NET writes it on serialization but cannot read it
        /// back.
        /// </summary>
        public bool IsInstaller
        {
            get
            {
                return Role_Id == APIRole.INSTALLER;
            }
        }
        /// <summary>
        /// True only for APIRole.USER; no other role counts here.
        /// </summary>
        public bool IsSupervisor
        {
            get
            {
                return Role_Id == APIRole.USER;
            }
        }
        public bool IsDesigner
        {
            get
            {
                return Role_Id == APIRole.DESIGNER;
            }
        }
    }
}
