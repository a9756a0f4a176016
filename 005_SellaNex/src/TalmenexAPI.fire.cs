/*
 * Wraps fire-panel event, note, template and checklist requests as named commands to the service.
 * Each async method packs its arguments into a JObject and hands it to FetchDataArray, FetchData,
 * FetchJData or FetchBinary, which return a ReplyHeader together with any decoded payload. Each
 * sync method runs its async twin on the thread pool and blocks until it finishes. Booleans go out
 * as 1 or 0, event enums as integers, and nullable dates pass through ToCloudUTCTimeString only
 * when they have a value. Several commands come in pairs that use the same command name but differ
 * in the id type (number or string) or in a mode value.
 */
using SellaNex.Data;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI
    {
        #region GetFireDeviceEvents
        /// <summary>
        /// Get fire events.
        /// </summary>
        /// <param name="systemId">If null, get events from all sites.</param>
        public async Task<(ReplyHeader, FireDeviceEvent[])> GetFireDeviceEvents_WithULIDStartIdAsync(
            ulong? systemId,
            bool active,
            DateTime? startDate = null,
            DateTime? endDate = null,
            string? startId = null,
            bool reverse = false,
            EventClass eventClass = EventClass.ALL,
            FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED,
            Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED,
            uint limit = 100,
            Tristate evac = Tristate.UNDEFINED,
            Tristate cmd = Tristate.UNDEFINED
        )
            => await FetchDataArray<FireDeviceEvent>("GetDeviceEvents", new JObject
            {
                ["DeviceId"] = systemId,
                ["StartDate"] = startDate?.ToCloudUTCTimeString(),
                ["EndDate"] = endDate?.ToCloudUTCTimeString(),
                ["StartId"] = startId,
                ["Reverse"] = reverse ? 1 : 0,
                ["Class"] = (int)eventClass,
                ["Active"] = active ? 1 : 0,
                ["Group"] = (int)group,
                ["Signable"] = (int)signable,
                ["Signed"] = (int)signed,
                ["Notes"] = (int)notes,
                ["Limit"] = (uint)limit,
                ["Evac"] = (int)evac,
                ["Cmd"] = (int)cmd
            });

        /// <param name="systemIds">If null, get events from all sites.</param>
        public (ReplyHeader, FireDeviceEvent[]) GetFireDeviceEvents_WithULIDStartId(
            ulong[]? systemIds,
            bool active,
            DateTime? startDate = null,
            DateTime? endDate = null,
            string? startId = null,
            bool reverse = false,
            EventClass eventClass = EventClass.ALL,
            FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED,
            Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED,
            uint limit = 100,
            Tristate evac = Tristate.UNDEFINED,
            Tristate cmd = Tristate.UNDEFINED
        )
            => Task.Run(async () =>
                {
                    // The ulong[]? argument binds to the array overload below, so this wrapper
                    // always sends the DeviceIds key and never the single DeviceId one. Running
                    // the await inside Task.Run keeps it off the caller's synchronization context
                    // while the caller blocks, and GetResult rethrows the first exception as it is
                    // rather than wrapped in an AggregateException.
                    return await GetFireDeviceEvents_WithULIDStartIdAsync(
                        systemIds, active, startDate, endDate, startId, reverse, eventClass, group, signable, signed, notes, limit, evac, cmd);
                }).GetAwaiter().GetResult();


        /// <summary>
        /// Uses the same command and filters as the single-id overload above, but the ids go out as
        /// a JSON array under DeviceIds. Each ulong is cast to JToken so it becomes its own
        /// element. A null array sends null rather than an empty list, which the parameter doc ties
        /// to all sites. StartId is passed as a string, and limit defaults to 100 per call.
        /// </summary>
        public async Task<(ReplyHeader, FireDeviceEvent[])> GetFireDeviceEvents_WithULIDStartIdAsync(ulong[]? systemIds,
            bool active,
            DateTime? startDate = null,
            DateTime? endDate = null,
            string? startId = null,
            bool reverse = false,
            EventClass eventClass = EventClass.ALL,
            FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED,
            Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED,
            uint limit = 100,
            Tristate evac = Tristate.UNDEFINED,
            Tristate cmd = Tristate.UNDEFINED
            )
            => await FetchDataArray<FireDeviceEvent>("GetDeviceEvents", new JObject
            {
                ["DeviceIds"] = systemIds != null ? new JArray(systemIds.Select(dev => (JToken)dev)) : null,
                ["StartDate"] = startDate?.ToCloudUTCTimeString(),
                ["EndDate"] = endDate?.ToCloudUTCTimeString(),
                ["StartId"] = startId,
                ["Reverse"] = reverse ? 1 : 0,
                ["Class"] = (int)eventClass,
                ["Active"] = active ? 1 : 0,
                ["Group"] = (int)group,
                ["Signable"] = (int)signable,
                ["Signed"] = (int)signed,
                ["Notes"] = (int)notes,
                ["Limit"] = (uint)limit,
                ["Evac"] = (int)evac,
                ["Cmd"] = (int)cmd
            });
        #endregion

        #region CreateCustomDeviceEvent

        /// <summary>
        /// Blocking wrapper over CreateCustomDeviceEventAsync. The reply header is all the caller
        /// gets back.
        /// </summary>
        public ReplyHeader CreateCustomDeviceEvent(
            ulong systemId,
            EventType eventType,
            string text,
            string? note = null,
            bool signed = false)
            => Task.Run(async () =>
            {
                return await CreateCustomDeviceEventAsync(systemId, eventType, text, note, signed);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// FetchJData returns a pair whose second item is the reply data. Only Item1, the
        /// ReplyHeader, is kept. A null note is sent as a null value, and signed goes out as 1 or
        /// 0.
        /// </summary>
        public async Task<ReplyHeader> CreateCustomDeviceEventAsync(
            ulong systemId,
            EventType eventType,
            string text,
            string? note = null,
            bool signed = false)
            => (await FetchJData("CreateCustomDeviceEvent", new JObject
            {
                ["DeviceId"] = systemId,
                ["EventType"] = (int)eventType,
                ["Text"] = text,
                ["Note"] = note,
                ["Signed"] = signed ? 1 : 0
            })).Item1;
        #endregion

        #region GetDeviceEventNotes

        /// <summary>
        /// Blocking wrapper for the numeric-id form of the notes lookup.
        /// </summary>
        public (ReplyHeader, EventNote[]) GetDeviceEventNotes(ulong eventId)
            => Task.Run(async () =>
            {
                return await GetDeviceEventNotesAsync(eventId);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// Sends the event id as a JSON number under EventId. The _WithULID pair below sends the
        /// same GetDeviceEventNotes command with the id as a string instead.
        /// </summary>
        public async Task<(ReplyHeader, EventNote[])> GetDeviceEventNotesAsync(ulong eventId)
            => await FetchDataArray<EventNote>("GetDeviceEventNotes", new JObject
            {
                ["EventId"] = eventId
            });

        /// <summary>
        /// Blocking wrapper for the string-id form of the notes lookup.
        /// </summary>
        public (ReplyHeader, EventNote[]) GetDeviceEventNotes_WithULID(string eventId)
            => Task.Run(async () =>
            {
                return await GetDeviceEventNotes_WithULIDAsync(eventId);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// String-id counterpart of GetDeviceEventNotesAsync. It uses the same command and key, and
        /// only the JSON type of EventId differs.
        /// </summary>
        public async Task<(ReplyHeader, EventNote[])> GetDeviceEventNotes_WithULIDAsync(string eventId)
            => await FetchDataArray<EventNote>("GetDeviceEventNotes", new JObject
            {
                ["EventId"] = eventId
            });

        #endregion

        #region AddDeviceEventNote

        /// <summary>
        /// Blocking wrapper that forwards every argument unchanged to AddDeviceEventNoteAsync.
        /// </summary>
        public (ReplyHeader, uint) AddDeviceEventNote(ulong systemId,
            string text,
            bool sign,
            ulong[]? eventIds = null,
            bool includeSigned = false,
            DateTime? fromDate = null,
            DateTime? toDate = null) => Task.Run(async () =>
            {
                return await AddDeviceEventNoteAsync(systemId, text, sign, eventIds, includeSigned, fromDate, toDate);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// Attaches note text to events of one system, with sign and includeSigned sent as 1 or 0
        /// and eventIds as a JSON array or null. fromDate is cut to midnight of its day and toDate
        /// is pushed to 23:59:59 of its day, so both bounds cover whole days. For example, a toDate
        /// at 08:15 becomes 23:59:59 on that same day. DateTime.Date and the Add calls keep the
        /// DateTime Kind, so zone conversion is left to ToCloudUTCTimeString. The uint in the reply
        /// is passed back as decoded.
        /// </summary>
        public async Task<(ReplyHeader, uint)> AddDeviceEventNoteAsync(ulong systemId,
            string text,
            bool sign,
            ulong[]? eventIds = null,
            bool includeSigned = false,
            DateTime? fromDate = null,
            DateTime? toDate = null)
            => await FetchData<uint>("AddDeviceEventNote", new JObject
            {
                ["DeviceId"] = systemId,
                ["Text"] = text,
                ["Sign"] = sign ? 1 : 0,
                ["EventIds"] = eventIds != null ? new JArray(eventIds) : null,
                ["IncludeSigned"] = includeSigned ? 1 : 0,
                ["FromDate"] = fromDate?.Date.ToCloudUTCTimeString(),
                ["ToDate"] = toDate?.Date.AddHours(23).AddMinutes(59).AddSeconds(59).ToCloudUTCTimeString()
            });


        /// <summary>
        /// Blocking wrapper for the string-id note method.
        /// </summary>
        public (ReplyHeader, uint) AddDeviceEventNote_WithULID(ulong systemId,
            string text,
            bool sign,
            string[]? eventIds = null,
            bool includeSigned = false,
            DateTime? fromDate = null,
            DateTime? toDate = null) => Task.Run(async () =>
            {
                return await AddDeviceEventNote_WithULIDAsync(systemId, text, sign, eventIds, includeSigned, fromDate, toDate);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// Same request as AddDeviceEventNoteAsync, but the event ids are strings. The dates get
        /// the same whole-day widening, so a change to one method's payload should be matched in
        /// the other.
        /// </summary>
        public async Task<(ReplyHeader, uint)> AddDeviceEventNote_WithULIDAsync(ulong systemId,
            string text,
            bool sign,
            string[]? eventIds = null,
            bool includeSigned = false,
            DateTime? fromDate = null,
            DateTime? toDate = null)
            => await FetchData<uint>("AddDeviceEventNote", new JObject
            {
                ["DeviceId"] = systemId,
                ["Text"] = text,
                ["Sign"] = sign ? 1 : 0,
                ["EventIds"] = eventIds != null ? new JArray(eventIds) : null,
                ["IncludeSigned"] = includeSigned ? 1 : 0,
                ["FromDate"] = fromDate?.Date.ToCloudUTCTimeString(),
                ["ToDate"] = toDate?.Date.AddHours(23).AddMinutes(59).AddSeconds(59).ToCloudUTCTimeString()
            });
        #endregion

        #region UnbindUser

        /// <summary>
        /// Blocking wrapper over UnbindUserAsync.
        /// </summary>
        public ReplyHeader UnbindUser(ulong systemId)
            => Task.Run(async () =>
            {
                return await UnbindUserAsync(systemId);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// Sends only the system id under DeviceId. The reply data from FetchJData is dropped and
        /// the header is returned.
        /// </summary>
        public async Task<ReplyHeader> UnbindUserAsync(ulong systemId)
            => (await FetchJData("UnbindUser", new JObject
            {
                ["DeviceId"] = systemId
            })).Item1;
        #endregion

        #region SetCustomerDevice

        public ReplyHeader SetCustomerDevice(ulong systemId, ulong customerId)
            => Task.Run(async () =>
            {
                return await SetCustomerDeviceAsync(systemId, customerId);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// Sends both ids as numbers in one SetCustomerDevice call and keeps only the header from
        /// the FetchJData pair.
        /// </summary>
        public async Task<ReplyHeader> SetCustomerDeviceAsync(ulong systemId, ulong customerId)
            => (await FetchJData("SetCustomerDevice", new JObject
            {
                ["DeviceId"] = systemId,
                ["CustomerId"] = customerId
            })).Item1;
        #endregion

        #region ListFireDocTemplates

        /// <remarks>
        /// <para>Consider using <see cref="ListFireDocTemplates_WithPath"/></para>
        /// </remarks>
        [Obsolete("Use ListFireDocTemplates_WithPath instead")]
        public (ReplyHeader, string[]) ListFireDocTemplates()
            => Task.Run(ListFireDocTemplatesAsync).GetAwaiter().GetResult();
        /// <remarks>
        /// <para>Consider using <see cref="ListFireDocTemplates_WithPathAsync"/></para>
        /// </remarks>
        [Obsolete("Use ListFireDocTemplates_WithPathAsync instead")]
        public async Task<(ReplyHeader, string[])> ListFireDocTemplatesAsync()
            => await FetchDataArray<string>("ListFireDocTemplates");

        /// <summary>
        /// Blocking wrapper for the grouped template listing, which replaces the obsolete flat one.
        /// </summary>
        public (ReplyHeader, Dictionary<string, List<string>>) ListFireDocTemplates_WithPath()
            => Task.Run(ListFireDocTemplates_WithPathAsync).GetAwaiter().GetResult();
        /// <summary>
        /// Sends the same ListFireDocTemplates command as the obsolete flat listing, adding
        /// AsObject = 1. The reply is then decoded as a dictionary whose keys each map to a list of
        /// strings, rather than as one string array.
        /// </summary>
        public async Task<(ReplyHeader, Dictionary<string, List<string>>)> ListFireDocTemplates_WithPathAsync()
            => await FetchData<Dictionary<string, List<string>>>("ListFireDocTemplates", new JObject
            {
                ["AsObject"] = 1
            });

        #endregion

        #region GetFireDocTemplate

        /// <remarks>
        /// <para>Consider using <see cref="GetFireDocTemplate_WithPath"/></para>
        /// </remarks>
        [Obsolete("Use GetFireDocTemplate_WithPath instead")]
        public (ReplyHeader retVal, Stream template) GetFireDocTemplate(string template)
            => Task.Run(async () =>
                {
                    return await GetFireDocTemplateAsync(template);
                }).GetAwaiter().GetResult();
        /// <remarks>
        /// <para>Consider using <see cref="GetFireDocTemplate_WithPathAsync"/></para>
        /// </remarks>
        [Obsolete("Use GetFireDocTemplate_WithPathAsync instead")]
        public async Task<(ReplyHeader retVal, Stream template)> GetFireDocTemplateAsync(string template)
            => await FetchBinary<object>("GetFireDocTemplate", new JObject
            {
                ["Template"] = template,
                ["Mode"] = 1
            });

        /// <summary>
        /// Blocking wrapper for the Mode 2 template download.
        /// </summary>
        public (ReplyHeader retVal, Stream template) GetFireDocTemplate_WithPath(string template)
            => Task.Run(async () =>
            {
                return await GetFireDocTemplate_WithPathAsync(template);
            }).GetAwaiter().GetResult();
        /// <summary>
        /// Differs from the obsolete GetFireDocTemplateAsync only in sending Mode 2 instead of Mode
        /// 1. The template string goes out unchanged, and the content comes back as a Stream from
        /// FetchBinary next to the header.
        /// </summary>
        public async Task<(ReplyHeader retVal, Stream template)> GetFireDocTemplate_WithPathAsync(string template)
            => await FetchBinary<object>("GetFireDocTemplate", new JObject
            {
                ["Template"] = template,
                ["Mode"] = 2
            });

        #endregion

        #region ListDeviceCheckLists

        public (ReplyHeader, TestReport[]) ListDeviceCheckLists(ulong systemId, TestReportTypes types = TestReportTypes.UNKNOWN, bool typesInAnd = false)
            => Task.Run(async () =>
                {
                    return await ListDeviceCheckListsAsync(systemId, types, typesInAnd);
                }).GetAwaiter().GetResult();
        /// <summary>
        /// The types flags are turned into strings by SellaNexHelper.TestReportTypesToStrings and
        /// cast to object[], so that each string becomes its own element of the Type array.
        /// typesInAnd is sent as All, 1 or 0.
        /// </summary>
        public async Task<(ReplyHeader, TestReport[])> ListDeviceCheckListsAsync(ulong systemId, TestReportTypes types = TestReportTypes.UNKNOWN, bool typesInAnd = false)
            => await FetchDataArray<TestReport>("ListDeviceCheckLists", new JObject
            {
                ["DeviceId"] = systemId,
                ["Type"] = new JArray((object[])SellaNexHelper.TestReportTypesToStrings(types)),
                ["All"] = typesInAnd ? 1 : 0
            });

        #endregion

        #region GetDeviceCheckList


        public (ReplyHeader retVal, Stream content) GetDeviceCheckList(ulong checkListId)
            => Task.Run(async () =>
                {
                    return await GetDeviceCheckListAsync(checkListId);
                }).GetAwaiter().GetResult();
        /// <summary>
        /// Downloads one checklist by its id as a Stream through FetchBinary, with Mode fixed at 1.
        /// </summary>
        public async Task<(ReplyHeader retVal, Stream content)> GetDeviceCheckListAsync(ulong checkListId)
            => await FetchBinary<object>("GetDeviceCheckList", new JObject
            {
                ["CheckListId"] = checkListId,
                ["Mode"] = 1
            });
        #endregion

        #region UploadDeviceCheckList

        public (ReplyHeader, ulong) UploadDeviceCheckList(ulong systemId, DateTime fromDate, DateTime toDate, string description, (Stream, string)[] files)
            => Task.Run(async () =>
                {
                    return await UploadDeviceCheckListAsync(systemId, fromDate, toDate, description, files);
                }).GetAwaiter().GetResult();

        /// <summary>
        /// Each (Stream, string) pair in files goes to GetMultipartFormDataContent, so the upload
        /// is sent as multipart form data together with the JSON fields to Endpoint.DATA. The
        /// positional flags must stay in FetchData's parameter order. The reply is decoded as a
        /// ulong. fromDate is passed through ToUniversalTime before formatting.
        /// </summary>
        public async Task<(ReplyHeader, ulong)> UploadDeviceCheckListAsync(ulong systemId, DateTime fromDate, DateTime toDate, string description, (Stream, string)[] files)
            => await FetchData<ulong>("UploadDeviceCheckList", new JObject
            {
                ["DeviceId"] = systemId,
                ["FromDate"] = fromDate.ToUniversalTime().ToCloudUTCTimeString(),
                ["ToDate"] = toDate.ToCloudUTCTimeString(),
                ["Description"] = description,
            }, false, false, false, Endpoint.DATA, false, GetMultipartFormDataContent(files));
        #endregion
    }
}
