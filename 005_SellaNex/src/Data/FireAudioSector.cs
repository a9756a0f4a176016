/*
 * Names a fire audio sector, lists its zones and derives its sector number from the packed UId
 * through SellaNexHelper.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireAudioSector
    {
        [JsonProperty(nameof(Id))]
        public ulong UId;

        public string Name;

        public int[] Zones;

        [JsonIgnore]
        public uint Id => SellaNexHelper.DecomposeAudioSectorUId(UId).sectorOrGroup;

        public (ulong device, uint channel) HierarchyIds => SellaNexHelper.DecomposeAudioSectorUId(UId);
    }
}
