/*
 * Fetches binary media for a system, namely its maps and a camera snapshot. Each goes through
 * FetchBinary and comes back as a ReplyHeader paired with a Stream, and the sync forms block on
 * the async ones. Both calls pass their own alternative timeout, and the map call also sets a
 * download timeout.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Threading.Tasks;

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI
    {
        #region GetDeviceMaps

        public (ReplyHeader retVal, Stream map) GetDeviceMaps(ulong systemId)
            => Task.Run(async () =>
                {
                    return await GetDeviceMapsAsync(systemId);
                }).GetAwaiter().GetResult();

        /// <summary>
        /// alternativeTimeout 30 and downloadTimeout 120 are handed to FetchBinary, giving the map
        /// transfer a longer download limit than the request limit.
        /// </summary>
        public async Task<(ReplyHeader retVal, Stream map)> GetDeviceMapsAsync(ulong systemId)
            => await FetchBinary<object>("GetDeviceMaps", new JObject
            {
                ["DeviceId"] = systemId
            }, alternativeTimeout: 30,
            downloadTimeout: 120);
        #endregion

        #region RequestSnapshot

        public (ReplyHeader retVal, Stream snapshot) RequestSnapshot(ulong systemId,
            ulong? zoneUId = null,
            ulong? pointUId = null,
            string? ipAddress = null,
            int? port = null,
            int? cameraId = null,
            int? preset = null)
            => Task.Run(async () =>
                {
                    return await RequestSnapshotAsync(systemId, zoneUId: zoneUId, pointUId: pointUId, ipAddress: ipAddress, port: port, cameraId: cameraId, preset: preset);
                }).GetAwaiter().GetResult();
        /// <summary>
        /// Only systemId is required. The zone, point, IP address, port, camera and preset
        /// selectors default to null and are sent as null when unset. alternativeTimeout is set to
        /// 60 for this request.
        /// </summary>
        public async Task<(ReplyHeader retVal, Stream snapshot)> RequestSnapshotAsync(ulong systemId,
            ulong? zoneUId = null,
            ulong? pointUId = null,
            string? ipAddress = null,
            int? port = null,
            int? cameraId = null,
            int? preset = null)
            => await FetchBinary<object>("RequestSnapshot", new JObject
            {
                ["DeviceId"] = systemId,
                ["ZoneId"] = zoneUId,
                ["PointId"] = pointUId,
                ["IpAddress"] = ipAddress,
                ["Port"] = port,
                ["Camera"] = cameraId,
                ["Preset"] = preset
            }, alternativeTimeout: 60);
        #endregion

    }
}
