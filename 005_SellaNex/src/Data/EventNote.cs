/*
 * Holds one note on an event with its author's user id and names; the date and signed flag are
 * stored as a JSON string and integer and read through typed wrapper properties.
 */
using Newtonsoft.Json;
using System;

namespace SellaNex.Data
{
    public class EventNote
    {
        [JsonProperty(nameof(NoteDate))]
        private string NoteDateStr;

        public string Note;

        [JsonProperty(nameof(Signed))]
        private int SignedInt;

        public ulong UserId;
        public string Firstname;
        public string Lastname;

        [JsonIgnore]
        public DateTime? NoteDate
        {
            get => ExtensionMethods.FromCloudUTCTimeString(NoteDateStr);
            set => NoteDateStr = ExtensionMethods.ToCloudUTCTimeString(value);
        }

        [JsonIgnore]
        public bool Signed
        {
            // Any nonzero stored value counts as signed, e.g. 2 reads as true.
            get => SignedInt != 0;
            set => SignedInt = value ? 1 : 0;
        }
    }
}
