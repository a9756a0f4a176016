using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Test report whose dates and type list are kept in the cloud's string encodings.
    /// </summary>
    public class TestReport
    {
        /// <summary>
        /// Unique identifier of the report.
        /// </summary>
        public ulong Id;
        /// <summary>
        /// Datetime of report creation.
        /// </summary>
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
        /// <summary>
        /// Start datetime of the test.
        /// </summary>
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
        /// <summary>
        /// End datetime of the test.
        /// </summary>
        [JsonProperty("EndDate")]
        string EndDateStr;
        [JsonIgnore]
        public DateTime? EndDate
        {
            set
            {
                EndDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return EndDateStr.FromCloudUTCTimeString();
            }
        }
        /// <summary>
        /// Textual description of the report
        /// </summary>
        public string Description;
        /// <summary>
        /// Comma separated test types, at least one of STD, SIREN, EXT, AUDIO.
        /// </summary>
        [JsonProperty("Type")]
        string [] TypeStr;
        /// <summary>
        /// The wire form is an array of type strings; the helper converts between it and the
        /// TestReportTypes value on every get and set.
        /// </summary>
        [JsonIgnore]
        public TestReportTypes Types
        {
            set
            {
                TypeStr = SellaNexHelper.TestReportTypesToStrings(value);
            }
            get
            {
                return SellaNexHelper.TestReportTypesFromStrings(TypeStr);
            }
        }
    }
}
