/*
 * Holds the claims of a JWT payload as Json.NET maps them. Role travels as the integer field named
 * Role, and the APIRole property casts it both ways without checking that the value is defined.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct JWTData
    {
        public UInt64 Id;
        public String Firstname;
        public String Lastname;
        public String Company;
        public String Email;
        public String Language;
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
        public UInt32 InstallerId;
        public Int32 Brand;
        public String Redirect;
    }
}
