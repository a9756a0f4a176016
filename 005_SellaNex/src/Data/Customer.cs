/*
 * Holds one customer record as Json.NET sees it. Most text fields are public properties whose
 * setters turn an empty string into null. As a result, "" and null are stored the same way, and a
 * getter never returns "". The avatar timestamp and the shared flag use string and int backing
 * fields with JsonIgnore wrappers. Id reports a null CustomerId as 0.
 */
using System;
using System.Diagnostics.Contracts;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class Customer
    {
        public ulong? CustomerId;

        private string _firstName;
        private string _lastName;
        private string _email;
        private string _company;
        private string _address;
        private string _city;
        private string _zipCode;
        private string _province;
        private string _country;
        private string _phone;
        private string _mobile;
        private string _vat;

        /// <summary>
        /// The field is private, so this attribute is what puts it in JSON under AvatarTimestamp.
        /// Json.NET ignores the DateTime? wrapper below.
        /// </summary>
        [JsonProperty("AvatarTimestamp")] private string AvatarTimestampStr;

        private string _info;
        private string _services;
        private string _notes;
        [JsonProperty("Shared")] private int SharedInt;

        /// <summary>
        /// This ID is considered as temporarily 0 if not yet saved
        /// </summary>
        public ulong Id
        {
            get => CustomerId ?? 0;
            // Assigning 0 stores 0, not null, so CustomerId stays non-null once Id has been set.
            set => CustomerId = value;
        }

        public string Firstname
        {
            get => _firstName;
            // For example, setting Firstname to "" stores null, so the getter then returns null. A
            // whitespace-only string such as " " is kept as is, because IsNullOrEmpty does not
            // trim.
            set => _firstName = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Lastname
        {
            get => _lastName;
            set => _lastName = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Email
        {
            get => _email;
            set => _email = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Company
        {
            get => _company;
            set => _company = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Address
        {
            get => _address;
            set => _address = string.IsNullOrEmpty(value) ? null : value;
        }

        public string City
        {
            get => _city;
            set => _city = string.IsNullOrEmpty(value) ? null : value;
        }

        public string ZipCode
        {
            get => _zipCode;
            set => _zipCode = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Province
        {
            get => _province;
            set => _province = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Country
        {
            get => _country;
            set => _country = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Phone
        {
            get => _phone;
            set => _phone = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Mobile
        {
            get => _mobile;
            set => _mobile = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Vat
        {
            get => _vat;
            set => _vat = string.IsNullOrEmpty(value) ? null : value;
        }

        [JsonIgnore]
        public DateTime? AvatarTimestamp
        {
            get => AvatarTimestampStr.FromCloudUTCTimeString();
            set => AvatarTimestampStr = value.ToCloudUTCTimeString();
        }

        public string Info
        {
            get => _info;
            set => _info = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Services
        {
            get => _services;
            set => _services = string.IsNullOrEmpty(value) ? null : value;
        }

        public string Notes
        {
            get => _notes;
            set => _notes = string.IsNullOrEmpty(value) ? null : value;
        }

        [JsonIgnore]
        public bool Shared
        {
            get => SharedInt != 0;
            // The setter writes only 1 or 0. Reading treats any non-zero value, such as a 3 from
            // JSON, as true.
            set => SharedInt = value ? 1 : 0;
        }

        /// <summary>
        /// All fields start as null or 0, so Id reads 0 and Shared reads false until they are
        /// assigned or deserialized.
        /// </summary>
        public Customer()
        {
        }
    }
}
