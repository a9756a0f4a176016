/*
 * Carries one SIM record as exchanged in JSON, mixing identifiers, state text, contract dates,
 * links to related records by id and an inline copy of the owner's details. Every date is stored
 * as a private string under its JSON name and surfaced through a JsonIgnore DateTime? property
 * that converts on each get and set. Flags arrive as integers and are surfaced as bools, and the
 * owner's role arrives as a nullable integer surfaced as a nullable APIRole. Because SIM is a
 * class, copies of a reference share one instance.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Mobile phone numbers of the devices in cloud. It creates the contact channel to alert a device about events, and give (according to option) the access to the auxiliary services.
    /// </summary>
    public class SIM
    {
        /// <summary>
        /// Unique identifier of the SIM.
        /// </summary>
        public ulong Id;
        /// <summary>
        /// Raw CreatedAt text. Nothing else in this class writes it, so it changes only through
        /// JSON or through the CreatedAt setter.
        /// </summary>
        [JsonProperty("CreatedAt")]
        string CreatedAtStr;
        /// <summary>
        /// Converts on each read, so repeated gets parse the string again instead of caching a
        /// DateTime.
        /// </summary>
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
        [JsonProperty("ModifiedAt")]
        string ModifiedAtStr;
        [JsonIgnore]
        public DateTime? ModifiedAt
        {
            set
            {
                ModifiedAtStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ModifiedAtStr.FromCloudUTCTimeString();
            }
        }
        /// <summary>
        /// A number that uniquely identifies an SIM card.
        /// </summary>
        public string Iccid;
        /// <summary>
        /// Subscriber number of the SIM.
        /// </summary>
        public string MSISDN;
        /// <summary>
        /// The code that uniquely identifies a mobile subscriber.
        /// </summary>
        public string IMSI;
        /// <summary>
        /// A unique name assigned to the SIM, maximum size of 128 characters (case sensitive).
        /// </summary>
        public string Name;
        /// <summary>
        /// Indicates whether to bypass check
        /// </summary>
        [JsonProperty("BypassCheck")]
        int BypassCheckInt;
        /// <summary>
        /// Reads true for any nonzero stored integer. The setter normalizes to 1 or 0, so a value
        /// such as 2 from JSON is rewritten as 1 only after a set.
        /// </summary>
        [JsonIgnore]
        public bool BypassCheck
        {
            set
            {
                BypassCheckInt = value ? 1 : 0;
            }
            get
            {
                return BypassCheckInt != 0;
            }
        }
        /// <summary>
        /// State, Reason and PreviousState are free strings, and no enum or check constrains them
        /// here.
        /// </summary>
        public string State;
        public string Reason;
        public string PreviousState;
        /// <summary>
        /// Whether the device can request (when manually activated) to re-activate the SIM
        /// </summary>
        [JsonProperty("Reactivable")]
        int ReactivableInt;
        /// <summary>
        /// Uses the same integer-to-bool mapping as BypassCheck: nonzero reads true, and writes
        /// store 1 or 0.
        /// </summary>
        [JsonIgnore]
        public bool Reactivable
        {
            set
            {
                ReactivableInt = value ? 1 : 0;
            }
            get
            {
                return ReactivableInt != 0;
            }
        }
        /// <summary>
        /// CreationDate is a separate JSON field from CreatedAt with its own backing string, so
        /// setting one does not touch the other.
        /// </summary>
        [JsonProperty("CreationDate")]
        string CreationDateStr;
        [JsonIgnore]
        public DateTime? CreationDate
        {
            set
            {
                CreationDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return CreationDateStr.FromCloudUTCTimeString();
            }
        }
        [JsonProperty("ShippedDate")]
        string ShippedDateStr;
        [JsonIgnore]
        public DateTime? ShippedDate
        {
            set
            {
                ShippedDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ShippedDateStr.FromCloudUTCTimeString();
            }
        }
        [JsonProperty("ActivationDate")]
        string ActivationDateStr;
        [JsonIgnore]
        public DateTime? ActivationDate
        {
            set
            {
                ActivationDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ActivationDateStr.FromCloudUTCTimeString();
            }
        }
        /// <summary>
        /// ChangeTS keeps the JSON name ChangeTS, and its backing string converts like every other
        /// date here.
        /// </summary>
        [JsonProperty("ChangeTS")]
        string ChangeTSStr;
        [JsonIgnore]
        public DateTime? ChangeTS
        {
            set
            {
                ChangeTSStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ChangeTSStr.FromCloudUTCTimeString();
            }
        }
        /// <summary>
        /// Imei and PreviousImei are plain strings. ImeiOk further down is a separate integer flag,
        /// and no code here compares the two IMEIs or sets ImeiOk from them.
        /// </summary>
        public string Imei;
        public string PreviousImei;
        /// <summary>
        /// Links to related records are nullable ulongs, so a JSON null or an absent property
        /// leaves them null instead of 0.
        /// </summary>
        public ulong? Device_Id;
        public string Context;
        public ulong? Owner_Id;
        public ulong? Signatory_Id;
        public string SignatoryName;
        public string Distributor;
        public ulong? Installer_Id;
        public ulong? Operator_Id;
        public string OperatorName;
        public string ContractState;
        public string ContractInfo;
        public string PendingReason;
        public string PendingState;
        /// <summary>
        /// LastRenewalDate, StartDate, ExpirationDate and CancellationDate each convert on their
        /// own, and nothing here checks their order, such as StartDate falling before
        /// ExpirationDate.
        /// </summary>
        [JsonProperty("LastRenewalDate")]
        string LastRenewalDateStr;
        [JsonIgnore]
        public DateTime? LastRenewalDate
        {
            set
            {
                LastRenewalDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return LastRenewalDateStr.FromCloudUTCTimeString();
            }
        }
        [JsonProperty("StartDate")]
        string StartDateStr;
        [JsonIgnore]
        public DateTime? StartDate
        {
            set
            {
                StartDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return StartDateStr.FromCloudUTCTimeString();
            }
        }
        [JsonProperty("ExpirationDate")]
        string ExpirationDateStr;
        [JsonIgnore]
        public DateTime? ExpirationDate
        {
            set
            {
                ExpirationDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return ExpirationDateStr.FromCloudUTCTimeString();
            }
        }
        [JsonProperty("CancellationDate")]
        string CancellationDateStr;
        [JsonIgnore]
        public DateTime? CancellationDate
        {
            set
            {
                CancellationDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return CancellationDateStr.FromCloudUTCTimeString();
            }
        }
        public ulong? LastOrder_Id;
        /// <summary>
        /// PendingRenewal uses the same 1/0 integer encoding as the other flags.
        /// </summary>
        [JsonProperty("PendingRenewal")]
        int PendingRenewalInt;
        [JsonIgnore]
        public bool PendingRenewal
        {
            set
            {
                PendingRenewalInt = value ? 1 : 0;
            }
            get
            {
                return PendingRenewalInt != 0;
            }
        }
        public string Note;
        /// <summary>
        /// Iccid without
        /// </summary>
        public string Iccid_sort;
        /// <summary>
        /// NullImeiNotified and TerminationNotified are kept as strings and are not converted to
        /// bool or DateTime.
        /// </summary>
        public string NullImeiNotified;
        [JsonProperty("InviteDate")]
        string InviteDateStr;
        [JsonIgnore]
        public DateTime? InviteDate
        {
            set
            {
                InviteDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return InviteDateStr.FromCloudUTCTimeString();
            }
        }
        public string TerminationNotified;
        /// <summary>
        /// The Owner_ fields repeat the owner's details inline beside Owner_Id, and nothing here
        /// keeps them in step with that id.
        /// </summary>
        public string Owner_Username;
        public string Owner_Firstname;
        public string Owner_Email;
        public string Owner_Lastname;
        public string Owner_Company;
        /// <summary>
        /// Nullable on both sides so that a missing owner role stays null: a null int casts to a
        /// null APIRole and back, while any integer, defined in the enum or not, passes through
        /// unchanged.
        /// </summary>
        [JsonProperty("Owner_Role")]
        int? Owner_RoleInt;
        [JsonIgnore]
        public APIRole? Owner_Role
        {
            set
            {
                Owner_RoleInt = (int?)value;
            }
            get
            {
                return (APIRole?)Owner_RoleInt;
            }
        }
        /// <summary>
        /// ImeiOk follows the same nonzero-is-true rule, so a SIM deserialized without this
        /// property reads false.
        /// </summary>
        [JsonProperty("ImeiOk")]
        int ImeiOkInt;
        [JsonIgnore]
        public bool ImeiOk
        {
            set
            {
                ImeiOkInt = value ? 1 : 0;
            }
            get
            {
                return ImeiOkInt != 0;
            }
        }
    }
}
