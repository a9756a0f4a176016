/*
 * Volume settings, zones and a bit flag word: bit 0 drives ShowZones and LocalEnabled alike and
 * bit 1 drives LocalConfigured, so Flags 2 sets only LocalConfigured.
 */
namespace SellaNex.Data
{
    public class FireAudioSettings
    {
        public VolEq Settings;
        public int[] Zones;
        [Newtonsoft.Json.JsonProperty]
        private int Flags;
        public bool ShowZones => (Flags & 1) == 1;
        public bool LocalEnabled => (Flags & 1) == 1;
        public bool LocalConfigured => ((Flags >> 1) & 1) == 1;
    }
}
