/*
 * Turns fire and audio panel requests into JSON parameter objects and sends them through the
 * shared FetchData, FetchDataArray and FetchJData helpers, passing back the reply header with any
 * decoded payload. Each synchronous method blocks on the matching async method run on the thread
 * pool, so the request logic lives only in the async versions. Null filter arguments are usually
 * sent as JSON null rather than left out. Apart from the `CountActiveEventsAsync` unpacking, the
 * privacy revision and the context switch in the poll request, the methods send fixed keys and
 * hand the helper's reply straight back.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using SellaNex.Data;

namespace SellaNex {
    public partial class TalmenexAPI : ITalmenexAPI, IDisposable {

        public (ReplyHeader, FireSystem[]) Fire_GetDevicesExtended(FireDeviceFilter filter, ulong[] systemIds = null,
            ulong[] panelUIds = null, ulong[] loopUIds = null, ulong[] zoneUIds = null, ulong[] pointUIds = null,
            ulong[] groupUIds = null, ulong[] timerUIds = null, ulong[] extinguisherUIds = null,
            ulong[] audioZoneIds = null, ulong[] audioSectorIds = null, ulong[] audioAmpIds = null,
            ulong[] audioSourceIds = null, ulong[] audioGroupIds = null, ulong[] audioTimerIds = null) {
            // Running the async call through Task.Run and then blocking on
            // GetAwaiter().GetResult() keeps its continuations off any caller synchronization
            // context, which could otherwise deadlock. It also surfaces the first exception
            // directly rather than wrapped in an AggregateException. The same pattern is used by
            // every synchronous wrapper below.
            return Task.Run(async () =>
                await Fire_GetDevicesExtendedAsync(filter, systemIds,
                panelUIds, loopUIds, zoneUIds, pointUIds, groupUIds, timerUIds, extinguisherUIds,
                audioZoneIds, audioSectorIds, audioAmpIds, audioSourceIds, audioGroupIds, audioTimerIds)
            ).GetAwaiter().GetResult();
        }

        public async Task<(ReplyHeader, FireSystem[])> Fire_GetDevicesExtendedAsync(FireDeviceFilter filter,
            ulong[] systemIds = null,
            ulong[] panelUIds = null, ulong[] loopUIds = null, ulong[] zoneUIds = null, ulong[] pointUIds = null,
            ulong[] groupUIds = null, ulong[] timerUIds = null, ulong[] extinguisherUIds = null,
            ulong[] audioZoneIds = null, ulong[] audioSectorIds = null, ulong[] audioAmpIds = null,
            ulong[] audioSourceIds = null, ulong[] audioGroupIds = null, ulong[] audioTimerIds = null)
        {
            // Each id array that is null is sent as a JSON null, and a non-null one (even empty)
            // as a JSON array. The systemIds argument is sent under the "DeviceIds" key, not a
            // "System" key. The reply items are read from the "Data.Devices" token and go through
            // the gdeRekeys remapping before being decoded as FireSystem entries.
            return await FetchDataArray<FireSystem>(
                    "GetDevicesExtended",
                    new JObject {
                    {"Info", (int) filter | 8192},
                    {"DeviceIds", systemIds != null ? new JArray(systemIds) : null},
                    {"PanelIds", panelUIds != null ? new JArray(panelUIds) : null},
                    {"LoopIds", loopUIds != null ? new JArray(loopUIds) : null},
                    {"ZoneIds", zoneUIds != null ? new JArray(zoneUIds) : null},
                    {"PointIds", pointUIds != null ? new JArray(pointUIds) : null},
                    {"GroupIds", groupUIds != null ? new JArray(groupUIds) : null},
                    {"TimerIds", timerUIds != null ? new JArray(timerUIds) : null},
                    {"ExtinguisherIds", extinguisherUIds != null ? new JArray(extinguisherUIds) : null},
                    {"AudioZoneIds", audioZoneIds != null ? new JArray(audioZoneIds) : null},
                    {"AudioSectorIds", audioSectorIds != null ? new JArray(audioSectorIds) : null},
                    {"AudioAmpIds", audioAmpIds != null ? new JArray(audioAmpIds) : null},
                    {"AudioSourceIds", audioSourceIds != null ? new JArray(audioSourceIds) : null},
                    {"AudioGroupIds", audioGroupIds != null ? new JArray(audioGroupIds) : null},
                    {"AudioTimerIds", audioTimerIds != null ? new JArray(audioTimerIds) : null}
                    },
                    false, false, Endpoint.REST, true, null, true,
                    rekeys: gdeRekeys,
                    dataRootToken: "Data.Devices").ConfigureAwait(false);
        }

        /// <summary>
        /// Blocks on Fire_RequestPollAsync, so its context check applies here too.
        /// </summary>
        public ReplyHeader Fire_RequestPoll(ulong systemId, PollType type, uint? panelId = default, FireItem? item = default) {
            return Task.Run(async () =>
                await Fire_RequestPollAsync(systemId, type, panelId, item)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A request is sent only when CurrentContext is FIRE. Audio, evac and any other context
        /// get an error header with no network call.
        /// </summary>
        public async Task<ReplyHeader> Fire_RequestPollAsync(ulong systemId, PollType type, uint? panelId = default, FireItem? item = default) {
            ReplyHeader ret;
            switch (CurrentContext) {
                case CloudContext.FIRE:
                    (ret, _) = await FetchJData("RequestPoll",
                        new JObject {
                        {"DeviceId", systemId},
                        {"Type", (uint)type},
                        {"PanelId",  panelId},
                        {"Item", item == default ? null : (int?)item }
                        }).ConfigureAwait(false);
                    break;
                case CloudContext.AUDIO:
                case CloudContext.EVAC:
                default:
                    // The error header is built as a JObject, turned into text and then parsed
                    // back, so it reaches the caller as a ReplyHeader just as a server reply
                    // would.
                    ret = JsonConvert.DeserializeObject<ReplyHeader>(MakeJObjectHeader(ErrorCode.UNIMPLEMENTED, "Missing Case.").ToString());
                    break;
            }
            return ret;
        }

        public ReplyHeader RequestPollForAudioZonesWithAmps(ulong systemId) {
            return Task.Run(async () =>
                await RequestPollForAudioZonesWithAmpsAsync(systemId)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends the same "RequestPoll" method without the CurrentContext check in
        /// Fire_RequestPollAsync, with fixed type, panel and item values. Only the header from
        /// FetchJData is returned, and any payload is dropped.
        /// </summary>
        public async Task<ReplyHeader> RequestPollForAudioZonesWithAmpsAsync(ulong systemId) {
            return (await FetchJData("RequestPoll", new JObject {
                { "DeviceId", systemId },
                { "Type", 17u },
                { "PanelId", 0 },
                { "Item", 407},

            }).ConfigureAwait(false)).Item1;
        }

        public (ReplyHeader, int) GetPrivacyRevision() {
            return Task.Run(GetPrivacyRevisionAsync).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Reuses the "GetDevicesExtended" method with only the "Info" key and no id lists. The
        /// revision is read from the reply header, not from a payload.
        /// </summary>
        public async Task<(ReplyHeader, int)> GetPrivacyRevisionAsync() {
            var ret = (await FetchJData("GetDevicesExtended",
                    new JObject { { "Info", 4096 } }
                    ).ConfigureAwait(false)).Item1;
            // When the header tests false the revision is reported as -1. Otherwise it is the
            // upper 16 bits of Status taken as unsigned, so a Status of 196608 (3 × 65536) gives
            // revision 3 and the lower 16 bits are dropped.
            return !ret
                ? (ret, revision: -1)
                : (ret, revision: (int)((uint)ret.Status >> 16));
        }

        public (ReplyHeader, bool) FireSaveEvent(ulong systemId, SaveEventType eventType) {
            return Task.Run(async () =>
                await FireSaveEventAsync(systemId, eventType)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The boolean result is decoded from the "Data" token of the reply, and the event type is
        /// sent as its integer value.
        /// </summary>
        public async Task<(ReplyHeader, bool)> FireSaveEventAsync(ulong systemId, SaveEventType eventType) {
            return (await FetchData<bool>(
                    "FireSaveEvent",
                    new JObject {
                    {"DeviceId", systemId },
                    {"EventId", (int)eventType }
                    },
                    false, true,
                    dataRootToken: "Data"
                    ).ConfigureAwait(false));
        }

        public (ReplyHeader, bool) FireSetObjectStatus(ulong systemId, uint panelId, FireItem item, uint address, FireObjectOperation operation,
            FireObjectValue value, short? option = null, FireTarget target = FireTarget.FPMCPU) {
            return Task.Run(async () =>
                await FireSetObjectStatusAsync(systemId, panelId, item, address, operation, value, option, target)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The target goes under the "Dev" key and defaults to FPMCPU. The enums are sent as
        /// integers, and a null option is sent as JSON null.
        /// </summary>
        public async Task<(ReplyHeader, bool)> FireSetObjectStatusAsync(ulong systemId, uint panelId, FireItem item, uint address, FireObjectOperation operation,
            FireObjectValue value, short? option = null, FireTarget target = FireTarget.FPMCPU) {
            var ret = await FetchData<bool>(
                "FireSetObjectStatus",
                new JObject {
                {"DeviceId", systemId },
                {"PanelId", panelId },
                {"Item", (int)item },
                {"Address", address },
                {"Operation", (int)operation },
                {"Value",  (int)value },
                {"Option",  option },
                {"Dev", (int)target }
                },
                false, true,
                dataRootToken: "Data"
            ).ConfigureAwait(false);
            // The tuple from FetchData is returned unchanged.
            return ret;
        }

        public (ReplyHeader, bool) FireSetAudioObjectStatus(ulong systemId, uint panelId, FireItem item, uint address,
            FireObjectOperation operation,
            FireObjectValue value, short? option = null) {
            return Task.Run(async () =>
                await FireSetAudioObjectStatusAsync(systemId, panelId, item, address, operation, value, option)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends the same fields as FireSetObjectStatusAsync under a different method name, but
        /// without the "Dev" target key.
        /// </summary>
        public async Task<(ReplyHeader, bool)> FireSetAudioObjectStatusAsync(ulong systemId, uint panelId, FireItem item, uint address,
            FireObjectOperation operation,
            FireObjectValue value, short? option = null) {
            var ret = await FetchData<bool>(
                "FireSetAudioObjectStatus",
                new JObject {
                {"DeviceId", systemId },
                {"PanelId", panelId },
                {"Item", (int)item },
                {"Address", address },
                {"Operation", (int)operation },
                {"Value",  (int)value },
                {"Option",  option }
                },
                false, true,
                dataRootToken: "Data"
            ).ConfigureAwait(false);
            return ret;
        }

        public (ReplyHeader, bool) FireSetAudioObjectStatus(ulong systemId, FireItem item, uint address, FireObjectOperation operation,
            FireObjectValue value, short? option = null) {
            return Task.Run(async () =>
                await FireSetAudioObjectStatusAsync(systemId, item, address, operation, value, option)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The "PanelId" key is left out of the request entirely, not sent as null. This is the
        /// only difference from the overload above.
        /// </summary>
        public async Task<(ReplyHeader, bool)> FireSetAudioObjectStatusAsync(ulong systemId, FireItem item, uint address, FireObjectOperation operation,
            FireObjectValue value, short? option = null) {
            var ret = await FetchData<bool>(
                "FireSetAudioObjectStatus",
                new JObject {
                {"DeviceId", systemId },
                {"Item", (int)item },
                {"Address", address },
                {"Operation", (int)operation },
                {"Value",  (int)value },
                {"Option",  option }
                },
                false, true,
                dataRootToken: "Data"
            ).ConfigureAwait(false);
            return ret;
        }

        public (ReplyHeader, FireCounters[]) Fire_CountNewDeviceEvents(ulong? systemId = null) {
            return Task.Run(async () =>
                await Fire_CountNewDeviceEventsAsync(systemId)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A null systemId is sent as a JSON null "DeviceId". One FireCounters entry comes back per
        /// element of the reply array.
        /// </summary>
        public async Task<(ReplyHeader, FireCounters[])> Fire_CountNewDeviceEventsAsync(ulong? systemId = null) {
            var ret = await FetchDataArray<FireCounters>(
                method: "CountNewDeviceEvents",
                parameters: new JObject { { "DeviceId", systemId } }).ConfigureAwait(false);
            // The tuple is rebuilt from the helper's result, so the header and array pass through
            // unchanged.
            return (ret.Item1, ret.Item2);
        }

        public (ReplyHeader, FireCounters) Fire_CountNewEvents() {
            return Task.Run(Fire_CountNewEventsAsync).GetAwaiter().GetResult();
        }

        /// <summary>
        /// No parameters are passed, so the call relies on FetchData's default for them.
        /// </summary>
        public async Task<(ReplyHeader, FireCounters)> Fire_CountNewEventsAsync() {
            var ret = await FetchData<FireCounters>(
                method: "CountNewEvents").ConfigureAwait(false);
            return (ret.Item1, ret.Item2);
        }

        public (ReplyHeader, FirePointScale) FireReadPointScale(ulong systemId, uint panelId, uint pointLoopAddress) {
            return Task.Run(async () =>
                await FireReadPointScaleAsync(systemId, panelId, pointLoopAddress)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The pointLoopAddress argument goes under the plain "Address" key, next to the system and
        /// panel ids.
        /// </summary>
        public async Task<(ReplyHeader, FirePointScale)> FireReadPointScaleAsync(ulong systemId, uint panelId,
            uint pointLoopAddress) {
            var ret = await FetchData<FirePointScale>(
                method: "FireReadPointScale",
                parameters: new JObject {
                    { "DeviceId", systemId },
                    { "PanelId", panelId },
                    { "Address", pointLoopAddress }
                }).ConfigureAwait(false);
            return (ret.Item1, ret.Item2);
        }

        public (ReplyHeader, FirePointRealTime) FireReadPointRealTime(ulong systemId, uint panelId, uint pointLoopAddress) {
            return Task.Run(async () =>
                await FireReadPointRealTimeAsync(systemId, panelId, pointLoopAddress)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends the same three keys as FireReadPointScaleAsync. Only the method name and the
        /// decoded type differ.
        /// </summary>
        public async Task<(ReplyHeader, FirePointRealTime)> FireReadPointRealTimeAsync(ulong systemId, uint panelId,
            uint pointLoopAddress) {
            var ret = await FetchData<FirePointRealTime>(
                method: "FireReadPointRealTime",
                parameters: new JObject {
                    { "DeviceId", systemId },
                    { "PanelId", panelId },
                    { "Address", pointLoopAddress }
                }).ConfigureAwait(false);
            return (ret.Item1, ret.Item2);
        }

        public (ReplyHeader, ActiveEvents) CountActiveEvents(ulong[] systemIds,
            DateTime? startDate = null, DateTime? endDate = null,
            ulong? startId = null, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate evac = Tristate.UNDEFINED) {
            return Task.Run(async () =>
                await CountActiveEventsAsync(systemIds, startDate, endDate, startId, eventClass, group, signable, evac)
            ).GetAwaiter().GetResult();
        }

        public async Task<(ReplyHeader, ActiveEvents)> CountActiveEventsAsync(ulong[] systemIds,
            DateTime? startDate = null, DateTime? endDate = null,
            ulong? startId = null, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate evac = Tristate.UNDEFINED) {
            // Starts from a new ActiveEvents, so on a failed header or a short reply every count
            // stays at its default and the caller gets that object, not null.
            ActiveEvents result = new ActiveEvents();
            // Both dates go through ToCloudUTCTimeString. The enum and Tristate filters are sent
            // as integers, and null ids become JSON nulls.
            var retArr = await FetchDataArray<uint>(
                method: "CountActiveEvents",
                parameters: new JObject {
                    {"DeviceIds", systemIds != null ? new JArray(systemIds) : null },
                    {"StartDate", startDate.ToCloudUTCTimeString() },
                    {"EndDate", endDate.ToCloudUTCTimeString() },
                    {"StartId", startId },
                    {"Class", (int)eventClass },
                    {"Group", (int)group },
                    {"Signable", (int)signable },
                    {"Evac", (int)evac }
                }).ConfigureAwait(false);
            var header = retArr.Item1;
            var counts = retArr.Item2;
            // The reply is a positional array. Nine or more entries fill the nine categories in
            // fixed order, for example index 3 is Supervisory and index 8 is Generic. An array of
            // eight entries is ignored completely, not filled in part.
            if (header && counts != null && counts.Length >= 9) {
                result.Alarms = counts[0];
                result.Fault = counts[1];
                result.Info = counts[2];
                result.Supervisory = counts[3];
                result.Test = counts[4];
                result.Disable = counts[5];
                result.Gas = counts[6];
                result.EarlyWarning = counts[7];
                result.Generic = counts[8];
                // Evac is filled only from a tenth entry. A nine-entry reply leaves it at its
                // default while the other nine counts are set.
                if (counts.Length >= 10)
                    result.Evac = counts[9];
            }
            return (header, result);
        }

        public (ReplyHeader, FireDeviceEvent[]) GetFireDeviceEvents(ulong? systemId, bool active,
            DateTime? startDate = null, DateTime? endDate = null,
            ulong? startId = null, bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED, Tristate notes = Tristate.UNDEFINED,
            uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED) {
            return Task.Run(async () =>
                await GetFireDeviceEventsAsync(systemId, active, startDate, endDate, startId, reverse, eventClass, group, signable, signed, notes, limit, evac, cmd)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Filters by a single system under "DeviceId". A null systemId is sent as a JSON null.
        /// </summary>
        public async Task<(ReplyHeader, FireDeviceEvent[])> GetFireDeviceEventsAsync(ulong? systemId, bool active,
            DateTime? startDate = null, DateTime? endDate = null,
            ulong? startId = null, bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED, Tristate notes = Tristate.UNDEFINED,
            uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED) {
            var ret = await FetchDataArray<FireDeviceEvent>(
                method: "GetDeviceEvents",
                parameters: new JObject {
                    {"DeviceId", systemId },
                    {"StartDate", startDate.ToCloudUTCTimeString() },
                    {"EndDate", endDate.ToCloudUTCTimeString() },
                    {"StartId", startId },
                    {"Reverse", reverse ? 1 : 0 },
                    {"Class", (int) eventClass },
                    {"Active", active ? 1 : 0},
                    {"Group", (int) group },
                    {"Signable", (int) signable },
                    {"Signed", (int) signed },
                    {"Notes", (int) notes },
                    {"Limit", limit },
                    {"Evac", (int) evac },
                    {"Cmd", (int) cmd }
                }).ConfigureAwait(false);
            return ret;
        }

        public (ReplyHeader, FireDeviceEvent[]) GetFireDeviceEvents(ulong[] systemIds, bool active,
            DateTime? startDate = null, DateTime? endDate = null,
            ulong? startId = null, bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED, Tristate notes = Tristate.UNDEFINED,
            uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED) {
            return Task.Run(async () =>
                await GetFireDeviceEventsAsync(systemIds, active, startDate, endDate, startId, reverse, eventClass, group, signable, signed, notes, limit, evac, cmd)
            ).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Same request as the single-system overload, except the system list goes under
        /// "DeviceIds" as an array, or as null when systemIds is null.
        /// </summary>
        public async Task<(ReplyHeader, FireDeviceEvent[])> GetFireDeviceEventsAsync(ulong[] systemIds, bool active,
            DateTime? startDate = null, DateTime? endDate = null,
            ulong? startId = null, bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED, Tristate notes = Tristate.UNDEFINED,
            uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED) {
            var ret = await FetchDataArray<FireDeviceEvent>(
                method: "GetDeviceEvents",
                parameters: new JObject {
                    {"DeviceIds", systemIds != null ? new JArray(systemIds) : null },
                    {"StartDate", startDate.ToCloudUTCTimeString() },
                    {"EndDate", endDate.ToCloudUTCTimeString() },
                    {"StartId", startId },
                    {"Reverse", reverse ? 1 : 0 },
                    {"Class", (int) eventClass },
                    {"Active", active ? 1 : 0},
                    {"Group", (int) group },
                    {"Signable", (int) signable },
                    {"Signed", (int) signed },
                    {"Notes", (int) notes },
                    {"Limit", limit },
                    {"Evac", (int) evac },
                    {"Cmd", (int) cmd }
                }).ConfigureAwait(false);
            return ret;
        }

        /// <summary>
        /// Blocks like the other wrappers, but passes startId as a string where the overloads above
        /// take a numeric id. The rest of the filters match theirs.
        /// </summary>
        public (ReplyHeader, FireDeviceEvent[]) GetFireDeviceEvents_WithULIDStartId(ulong? systemId, bool active,
            DateTime? startDate = null, DateTime? endDate = null,
            string startId = null, bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED, Tristate notes = Tristate.UNDEFINED,
            uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED) {
            return Task.Run(async () =>
                await GetFireDeviceEvents_WithULIDStartIdAsync(systemId, active, startDate, endDate, startId, reverse, eventClass, group, signable, signed, notes, limit, evac, cmd)
            ).GetAwaiter().GetResult();
        }
    }
}
