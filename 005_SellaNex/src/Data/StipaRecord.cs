using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SellaNex.Data
{
    /// <summary>
    /// Stipa measurement record for an audio zone, with the cloud's date and flag encodings wrapped
    /// in typed properties.
    /// </summary>
    public class StipaRecord
    {
        /// <summary>
        /// Database unique identifier of the record
        /// </summary>
        public UInt64 Id { get; set; }
        [JsonProperty("CreatedAt")]
        string CreatedAtStr;
        /// <summary>
        /// Unlike the other dates, CreatedAt is non-nullable: the getter calls .Value, so reading
        /// it when the string is absent or unparsable throws.
        /// </summary>
        [JsonIgnore]
        public DateTime CreatedAt
        {
            set
            {
                CreatedAtStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return CreatedAtStr.FromCloudUTCTimeString().Value;
            }
        }
        /// <summary>
        /// Unique identifier of the audio zone
        /// </summary>
        public uint AudioZoneId { get; set; }
        /// <summary>
        /// Indicates whether this is a custom Stipa (otherwise is a standard one, and thus read-only)
        /// </summary>
        [JsonProperty("Readonly")]
        int ReadonlyInt;
        /// <summary>
        /// Readonly is stored as an integer flag; any nonzero value reads as true.
        /// </summary>
        [JsonIgnore]
        public Boolean Readonly
        {
            set
            {
                ReadonlyInt = value ? 1 : 0;
            }
            get
            {
                return ReadonlyInt != 0;
            }
        }
        /// <summary>
        /// Name of the Stipa
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Free description of the Stipa
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Acoustic environment noise level [dB]
        /// </summary>
        public float NoiseLevel { get; set; }
        /// <summary>
        /// Stipa sound-pressure level [dB]
        /// </summary>
        public float StipaSoundPressure { get; set; }
        /// <summary>
        /// Evacuation audio sound-pressure level [dB]
        /// </summary>
        public float EvacAudioSoundPressure { get; set; }
        /// <summary>
        /// Stipa index
        /// </summary>
        public float StipaIndex { get; set; }
        /// <summary>
        /// Date of model creation
        /// </summary>
        [JsonProperty("CreationDate")]
        string CreationDateStr;
        /// <summary>
        /// CreationDate stays nullable, so a missing value reads as null rather than throwing.
        /// </summary>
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
        /// <summary>
        /// List of voulme sets
        /// </summary>
        public List<StipaVolumeRecord> Volumes { get; set; } = new List<StipaVolumeRecord>();
    }
    /// <summary>
    /// As a struct, a StipaVolumeRecord is copied on assignment, so changing a copy taken from
    /// Volumes does not update the list entry.
    /// </summary>
    public struct StipaVolumeRecord
    {
        /// <summary>
        /// Id of the volume set
        /// </summary>
        [JsonProperty("Id")]
        public UInt64 UId { get; set; }
        /// <summary>
        /// Name of the volume set
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Audio settings
        /// </summary>
        public AudioSetting AudioSettings { get; set; }
        /// <summary>
        /// Volume of the emergency message
        /// </summary>
        public int EmergencyVolume
        {
            // These shortcuts read from AudioSettings.Emergency, so they depend on that value
            // being filled in.
            get
            {
                return AudioSettings.Emergency.Volume;
            }
        }
        /// <summary>
        /// Bass for the emergency tone
        /// </summary>
        public int EmergencyBass
        {
            get
            {
                return AudioSettings.Emergency.Bass;
            }
        }
        /// <summary>
        /// Mid for the emergency tone
        /// </summary>
        public int EmergencyMid
        {
            get
            {
                return AudioSettings.Emergency.Mid;
            }
        }
        /// <summary>
        /// Treble for the emergency tone
        /// </summary>
        public int EmergencyTreble
        {
            get
            {
                return AudioSettings.Emergency.Treble;
            }
        }
    }
    /// <summary>
    /// Result of a delete request: the ids that could not be deleted, split by reason.
    /// </summary>
    public struct DeleteStipaResult
    {
        /// <summary>
        /// Array of ids of records not in the database or not accessible by the user
        /// </summary>
        public Int32[] Invalid { get; set; }
        /// <summary>
        /// Array of ids of read-only records
        /// </summary>
        public Int32[] Readonly { get; set; }
    }
}
