/*
 * Sends account-level commands. SetUserPrivacy records an accepted revision number, and
 * ResetCounters may carry a system id, an event class, both or neither. Every ResetCounters
 * overload ends up in the two-parameter ResetCountersAsync, and sync versions block on their async
 * twins through Task.Run.
 */
using System.Threading.Tasks;

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI
    {
        #region SetUserPrivacy

        public ReplyHeader SetUserPrivacy(uint revisionAccepted)
            => Task.Run(async () =>
            {
                return await SetUserPrivacyAsync(revisionAccepted);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// The revision number goes out under the Privacy key. FetchData&lt;object&gt; is used only
        /// for its header, and the decoded data is discarded.
        /// </summary>
        public async Task<ReplyHeader> SetUserPrivacyAsync(uint revisionAccepted)
            => (await FetchData<object>("SetUserPrivacy", new Newtonsoft.Json.Linq.JObject
            {
                ["Privacy"] = revisionAccepted,
            })).Item1;
        #endregion

        #region ResetCounters

        public ReplyHeader ResetCounters(ulong? systemId = null, EventClass? eventClass = null)
            => Task.Run(async () =>
            {
                return await ResetCountersAsync(systemId, eventClass);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// A null eventClass casts to a null int?, and a null systemId stays null, so unset filters
        /// go out as JSON nulls.
        /// </summary>
        public async Task<ReplyHeader> ResetCountersAsync(ulong? systemId = null, EventClass? eventClass = null)
            => (await FetchData<object>("ResetCounters", new Newtonsoft.Json.Linq.JObject
            {
                ["Class"] = (int?)eventClass,
                ["DeviceId"] = systemId
            })).Item1;

        public ReplyHeader ResetCounters(ulong systemId)
            => Task.Run(async () =>
            {
                return await ResetCountersAsync(systemId);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// The named arguments are needed here. A positional call with a ulong would bind back to
        /// this overload and recurse without end.
        /// </summary>
        public async Task<ReplyHeader> ResetCountersAsync(ulong systemId)
            => await ResetCountersAsync(systemId: systemId, eventClass: null);

        public ReplyHeader ResetCounters(EventClass? eventClass = null)
            => Task.Run(async () =>
            {
                return await ResetCountersAsync(eventClass);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// The named arguments pick the two-parameter overload with systemId set to null, for the
        /// same reason as above.
        /// </summary>
        public async Task<ReplyHeader> ResetCountersAsync(EventClass? eventClass = null)
            => await ResetCountersAsync(systemId: null, eventClass: eventClass);
        #endregion
    }
}
