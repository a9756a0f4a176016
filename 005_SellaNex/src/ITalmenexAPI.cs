using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using SellaNex.Data;

namespace SellaNex
{
    /// <summary>
    /// Every operation comes in a blocking form and a Task-returning twin with the same parameters
    /// and defaults, so a change to one signature must be mirrored in the other. The contract
    /// extends IDisposable, so callers own the instance and must dispose it when finished.
    /// </summary>
    public interface ITalmenexAPI: IDisposable
    {
        #region API_Management
        /// <summary>
        /// This is the only settable session property, so a client can install a token obtained
        /// elsewhere. Setting it is separate from the InitAPI overload that takes a client id and a
        /// token.
        /// </summary>
        string UserToken { get; set; }
        /// <summary>
        /// This is read-only here and is supplied through the clientId argument of InitAPI.
        /// </summary>
        string ClientId { get; }
        /// <summary>
        /// Callers can check this before invoking the other operations.
        /// </summary>
        bool Initialized { get; }
        /// <summary>
        /// This is read-only, so the context can only be changed by operations on the implementing
        /// object, not by assignment through this interface.
        /// </summary>
        CloudContext CurrentContext { get; }
        /// <summary>
        /// REST health is reported apart from socket health, because either channel can be
        /// unhealthy while the other still works.
        /// </summary>
        bool IsRESTCommunicationOk { get; }
        /// <summary>
        /// The socket has two flags: this one for communication health and IsWSConnected for the
        /// connection state. The two may disagree, which is the case OnWSAbruptDisconnection
        /// reports.
        /// </summary>
        bool IsWSCommunicationOk { get; }
        /// <summary>
        /// Most operations return a ReplyHeader per call, so this property offers a way to read the
        /// latest status without keeping each returned header.
        /// </summary>
        APIStatus LastStatus { get; }
        /// <summary>
        /// This is the connection state as the object believes it to be. It is the flag that
        /// OnWSAbruptDisconnection contradicts when the socket turns out to be gone.
        /// </summary>
        bool IsWSConnected { get; }

        /// <summary>
        /// Delegate used as callback to be executed during WS responses
        /// </summary>
        /// <param name="wsResponse"></param>
        public delegate void WSResponseDelegate(WSResponse wsResponse);

        /// <summary>
        /// Delegate used as callback to be executed in case of API errors
        /// </summary>
        /// <param name="errMsg">Message describing the error occurred</param>
        public delegate void APIErrorMessageDelegate(string errMsg);

        /// <summary>
        /// Delegate used as callback to be executed in various API related events
        /// </summary>
        public delegate void APIEventDelegate();

        /// <summary>
        /// Delegate used as callback to check if an API call can be done
        /// </summary>
        /// <param name="failMessage">Reason why the API call cannot be done. NULL if the API call can be done.</param>
        /// <returns>True if the API call can be done. False otherwise.</returns>
        public delegate bool APICheckDelegate(out string failMessage);

        /// <summary>
        /// Event used to signal responses received from SellaNex WS API Gateway
        /// </summary>
        event WSResponseDelegate OnWSResponse;

        /// <summary>
        /// Event used to signal errors occurred in API Invocations
        /// </summary>
        event APIErrorMessageDelegate OnAPIError;

        /// <summary>
        /// This event is fired whenever a preliminary check is needed by the APIs (i.e. network checking, etc.)
        /// </summary>
        event APICheckDelegate PreliminaryCheck;

        /// <summary>
        /// This event is fired whenever the API renews the Session Token.
        /// This event will be raised only when a Session Token is close to be expired, hence it will give the client
        /// the opportunity to update the Token with a fresher one.
        /// </summary>
        event APIEventDelegate OnUserTokenRenewed;

        /// <summary>
        /// This event is raised in case the WebSocket is detected to be disconnected when it is believed to be connected
        /// </summary>
        event APIEventDelegate OnWSAbruptDisconnection;

        /// <summary>
        /// Both timeout parameters are optional. The alternativeTimeout default of -1 lies outside
        /// any positive timeout, and downloadTimeout is nullable, so "not given" differs from any
        /// real value. Both overloads declare the same defaults; keep them equal so the sync and
        /// async paths behave alike.
        /// </summary>
        HttpResponseMessage HttpRequest(string url, HttpMethod httpMethod, HttpContent httpContent = null,
            double alternativeTimeout = -1d, double? downloadTimeout = null);

        /// <summary>
        /// This is the Task form of HttpRequest, with identical defaults. The caller receives the
        /// raw HttpResponseMessage, which is IDisposable.
        /// </summary>
        Task<HttpResponseMessage> HttpRequestAsync(string url, HttpMethod httpMethod, HttpContent httpContent = null,
            double alternativeTimeout = -1d, double? downloadTimeout = null);

        #endregion //API_Management

        #region Authorization
        (ReplyHeader retVal, JWTData data) AuthenticateToken(string jwt);

        /// <summary>
        /// The reply carries JWTData rather than a session token. Compare AuthenticateUserAsync,
        /// which returns the token string.
        /// </summary>
        Task<(ReplyHeader retVal, JWTData data)> AuthenticateTokenAsync(string jwt);

        (ReplyHeader retVal, RegistrationData data) Authenticate();

        /// <summary>
        /// This takes no arguments, so it relies on credentials already held by the instance.
        /// </summary>
        Task<(ReplyHeader retVal, RegistrationData data)> AuthenticateAsync();

        (ReplyHeader retVal, string token) AuthenticateUser(string username, string password, int? brand = null);

        /// <summary>
        /// The brand parameter is nullable and defaults to null, so omitting it sends no brand
        /// rather than brand 0.
        /// </summary>
        Task<(ReplyHeader retVal, string token)> AuthenticateUserAsync(string username, string password, int? brand = null);

        (ReplyHeader retVal, RegistrationData data) InitAPI(string username, string password, string clientId,
            string clientName, string clientInfo, string clientApp, string clientVersion, string clientPlatform,
            APIRole? role = null, int? brand = null);

        /// <summary>
        /// The role and brand parameters are nullable with null defaults, so only the client
        /// identity fields are mandatory. Keep the parameter order identical to the blocking
        /// InitAPI overload: many of the parameters are strings and can be transposed silently.
        /// </summary>
        Task<(ReplyHeader retVal, RegistrationData data)> InitAPIAsync(string username, string password, string clientId,
            string clientName, string clientInfo, string clientApp, string clientVersion, string clientPlatform,
            APIRole? role = null, int? brand = null);

        (ReplyHeader retVal, RegistrationData data) InitAPI(string clientId, string token);

        /// <summary>
        /// This overload starts from an existing token instead of a username and password. It lets
        /// a session be resumed with a token obtained earlier.
        /// </summary>
        Task<(ReplyHeader retVal, RegistrationData data)> InitAPIAsync(string clientId, string token);

        #endregion //Authorization

        #region DeviceManagement

        (ReplyHeader retVal, IntrusionDevice[] devices) GetDevices();

        /// <summary>
        /// This returns IntrusionDevice entries. Fire devices come from GetFireDevicesAsync and
        /// Fire_GetDevicesExtendedAsync.
        /// </summary>
        Task<(ReplyHeader retVal, IntrusionDevice[] devices)> GetDevicesAsync();

        /// <summary>
        /// The second attribute argument is true, so any call to this member is a compile-time
        /// error rather than a warning. Implementations must still provide it because it is part of
        /// the interface.
        /// </summary>
        [Obsolete("Use new legal APIs", true)]
        (ReplyHeader retVal, int revision) GetPrivacyRevision();

        /// <summary>
        /// Calling this is a compile error, like the other obsolete privacy members. The
        /// legal-document calls GetDocuments and AcceptDocuments are the ones that still compile.
        /// </summary>
        [Obsolete("Use new legal APIs", true)]
        Task<(ReplyHeader retVal, int revision)> GetPrivacyRevisionAsync();

        /// <summary>
        /// The revision is unsigned here, but GetPrivacyRevision returns an int, so the two do not
        /// share a type. Calling this is a compile error.
        /// </summary>
        [Obsolete("Use new legal APIs", true)]
        ReplyHeader SetUserPrivacy(uint revisionAccepted);

        /// <summary>
        /// Calling this is a compile error, as with its blocking twin.
        /// </summary>
        [Obsolete("Use new legal APIs", true)]
        Task<ReplyHeader> SetUserPrivacyAsync(uint revisionAccepted);

        #endregion //DeviceManagement

        #region RegisteredClients

        (ReplyHeader retVal, RegisteredClientData[] regClients) GetUserRegisteredClients();

        /// <summary>
        /// The result is an array of registered clients for the current user.
        /// </summary>
        Task<(ReplyHeader retVal, RegisteredClientData[] regClients)> GetUserRegisteredClientsAsync();

        /// <summary>
        /// This takes no argument, so it acts on the client held by this instance.
        /// </summary>
        ReplyHeader UnregisterClient();

        /// <summary>
        /// This is the Task form of UnregisterClient.
        /// </summary>
        Task<ReplyHeader> UnregisterClientAsync();

        /// <summary>
        /// The blocking form is named SetSoundPrefs (plural). The Task form is SetSoundPrefAsync
        /// (singular) and its parameter is also singular. Search for both names when renaming.
        /// </summary>
        ReplyHeader SetSoundPrefs(SoundPref[] soundPrefs);

        /// <summary>
        /// The name is singular, unlike the blocking SetSoundPrefs, yet it takes the same array
        /// type.
        /// </summary>
        Task<ReplyHeader> SetSoundPrefAsync(SoundPref[] soundPref);

        (ReplyHeader retVal, SoundPref[] soundPrefs) GetSoundPrefs();

        /// <summary>
        /// This is the Task form of GetSoundPrefs.
        /// </summary>
        Task<(ReplyHeader retVal, SoundPref[] soundPrefs)> GetSoundPrefsAsync();

        /// <summary>
        /// The count is unsigned, so a negative badge cannot be expressed. ResetPushBadge is a
        /// separate call rather than SetPushBadge(0) by contract.
        /// </summary>
        ReplyHeader SetPushBadge(uint count);

        /// <summary>
        /// This is the Task form of SetPushBadge.
        /// </summary>
        Task<ReplyHeader> SetPushBadgeAsync(uint count);

        /// <summary>
        /// This takes no arguments.
        /// </summary>
        ReplyHeader ResetPushBadge();

        /// <summary>
        /// This is the Task form of ResetPushBadge.
        /// </summary>
        Task<ReplyHeader> ResetPushBadgeAsync();

        /// <summary>
        /// The title and body are passed as given.
        /// </summary>
        ReplyHeader TestPush(string title, string body);

        /// <summary>
        /// This is the Task form of TestPush.
        /// </summary>
        Task<ReplyHeader> TestPushAsync(string title, string body);

        /// <summary>
        /// The push token is paired with a DeviceType. DeactivatePush takes the same pair, so the
        /// same values must be passed to undo an activation.
        /// </summary>
        ReplyHeader ActivatePush(string pushToken, DeviceType devType);

        /// <summary>
        /// This is the Task form of ActivatePush.
        /// </summary>
        Task<ReplyHeader> ActivatePushAsync(string pushToken, DeviceType devType);

        /// <summary>
        /// Pass the same token and DeviceType that were given to ActivatePush.
        /// </summary>
        ReplyHeader DeactivatePush(string pushToken, DeviceType devType);

        /// <summary>
        /// This is the Task form of DeactivatePush.
        /// </summary>
        Task<ReplyHeader> DeactivatePushAsync(string pushToken, DeviceType devType);

        /// <summary>
        /// Every field except systemId is optional and nullable, so a caller can update one
        /// attribute by leaving the others null. The coordinates are floats, not doubles.
        /// </summary>
        ReplyHeader SetDeviceInfo(ulong systemId, string name = null, string language = null, string address = null,
            string locality = null, float? latitude = null, float? longitude = null);

        /// <summary>
        /// The defaults match SetDeviceInfo, and only systemId is required.
        /// </summary>
        Task<ReplyHeader> SetDeviceInfoAsync(ulong systemId, string name = null, string language = null,
            string address = null, string locality = null, float? latitude = null, float? longitude = null);
        #endregion //RegisteredClients

        #region Session
        /// <summary>
        /// This returns a bare bool rather than a ReplyHeader, so failure details are not in the
        /// return value. Compare OnUserTokenRenewed, which signals renewals.
        /// </summary>
        bool RenewToken();

        /// <summary>
        /// This is the Task form of RenewToken and likewise returns only a bool.
        /// </summary>
        Task<bool> RenewTokenAsync();

        (ReplyHeader retVal, APIVersion verData) GetAPIVersion();

        /// <summary>
        /// This is the Task form of GetAPIVersion.
        /// </summary>
        Task<(ReplyHeader retVal, APIVersion verData)> GetAPIVersionAsync();
        #endregion //Session

        #region FireDevice
        /// <summary>
        /// Both panelId and item are nullable, so a poll can target a whole system, a single panel,
        /// or a single item.
        /// </summary>
        ReplyHeader Fire_RequestPoll(ulong systemId, PollType type, uint? panelId = null, FireItem? item = null);

        /// <summary>
        /// This is the Task form of Fire_RequestPoll, with the same nullable defaults.
        /// </summary>
        Task<ReplyHeader> Fire_RequestPollAsync(ulong systemId, PollType type, uint? panelId = null, FireItem? item = null);

        (ReplyHeader retVal, string handle) DirectOpen(ulong systemId);

        /// <summary>
        /// The returned handle string is the input to DirectClose and DirectFA100SendCommand. Each
        /// handle opened should be closed with DirectClose, or all handles at once with
        /// DirectCloseAllHandles.
        /// </summary>
        Task<(ReplyHeader retVal, string handle)> DirectOpenAsync(ulong systemId);

        /// <summary>
        /// The handle must come from DirectOpen.
        /// </summary>
        ReplyHeader DirectClose(string handle);

        /// <summary>
        /// This is the Task form of DirectClose.
        /// </summary>
        Task<ReplyHeader> DirectCloseAsync(string handle);

        /// <summary>
        /// This closes every direct handle without naming them, and takes no arguments.
        /// </summary>
        ReplyHeader DirectCloseAllHandles();

        /// <summary>
        /// This is the Task form of DirectCloseAllHandles.
        /// </summary>
        Task<ReplyHeader> DirectCloseAllHandlesAsync();

        (ReplyHeader retVal, byte[] serialOutput) DirectFA100SendCommand(string handle, FSD_Address address, FSD_CommandType command, byte[] payload);

        /// <summary>
        /// This overload takes the raw address, command type and payload. The other overload takes
        /// a prebuilt IFSD_Command. Both need a handle from DirectOpen, whereas FA100SendCommand
        /// takes a deviceId instead of a handle.
        /// </summary>
        Task<(ReplyHeader retVal, byte[] serialOutput)> DirectFA100SendCommandAsync(string handle, FSD_Address address, FSD_CommandType command, byte[] payload);

        /// <summary>
        /// Sends a command through the direct channel, thus not passing through the Talmenex Smart Cloud Servers
        /// </summary>
        /// <param name="handle">Handle of a direct session opened by <see cref="DirectOpen(ulong)"/></param>
        /// <param name="command">The command to send</param>
        /// <returns></returns>
        (ReplyHeader retVal, byte[] serialOutput) DirectFA100SendCommand(string handle, IFSD_Command command);

        /// <summary>
        /// Sends a command through the direct channel, thus not passing through the Talmenex Smart Cloud Servers
        /// </summary>
        /// <param name="handle">Handle of a direct session opened by <see cref="DirectOpen(ulong)"/></param>
        /// <param name="command">The command to send</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, byte[] serialOutput)> DirectFA100SendCommandAsync(string handle, IFSD_Command command);

        (ReplyHeader retVal, bool done) FireSaveEvent(ulong systemId, SaveEventType eventType);

        /// <summary>
        /// Alongside the ReplyHeader, the reply carries a done flag.
        /// </summary>
        Task<(ReplyHeader retVal, bool done)> FireSaveEventAsync(ulong systemId, SaveEventType eventType);

        /// <summary>
        /// The coil is a plain int, and the signature sets no range on it.
        /// </summary>
        ReplyHeader FireSetCoil(ulong systemId, int coil);

        /// <summary>
        /// This is the Task form of FireSetCoil.
        /// </summary>
        Task<ReplyHeader> FireSetCoilAsync(ulong systemId, int coil);

        (ReplyHeader retVal, bool statusUpdated) FireSetObjectStatus(ulong systemId, uint panelId, FireItem item, uint address, FireObjectOperation operation, FireObjectValue value, short? option = null, FireTarget target = FireTarget.FPMCPU);

        /// <summary>
        /// The option is nullable with a null default. The target defaults to FireTarget.FPMCPU, so
        /// omitting it addresses that target. FireSetAudioObjectStatus has a similar shape but no
        /// target parameter.
        /// </summary>
        Task<(ReplyHeader retVal, bool statusUpdated)> FireSetObjectStatusAsync(ulong systemId, uint panelId, FireItem item, uint address, FireObjectOperation operation, FireObjectValue value, short? option = null, FireTarget target = FireTarget.FPMCPU);

        (ReplyHeader retVal, Stream snapshot) RequestSnapshot(ulong systemId, ulong? zoneUId = null, ulong? pointUId = null,
            string ipAddress = null, int? port = null, int? cameraId = null, int? preset = null);

        /// <summary>
        /// Every locator except systemId is optional. The snapshot comes back as a Stream, which
        /// the caller must dispose.
        /// </summary>
        Task<(ReplyHeader retVal, Stream snapshot)> RequestSnapshotAsync(ulong systemId, ulong? zoneUId = null, ulong? pointUId = null,
            string ipAddress = null, int? port = null, int? cameraId = null, int? preset = null);

        (ReplyHeader retVal, FireCounters counters) Fire_CountNewEvents();

        /// <summary>
        /// This returns one aggregate FireCounters. Fire_CountNewDeviceEvents returns an array
        /// instead.
        /// </summary>
        Task<(ReplyHeader retVal, FireCounters counters)> Fire_CountNewEventsAsync();

        (ReplyHeader retVal, FireCounters[] counters) Fire_CountNewDeviceEvents(ulong? systemId = null);

        /// <summary>
        /// The systemId is nullable; null is passed when no single system is targeted. The result
        /// is an array of counters.
        /// </summary>
        Task<(ReplyHeader retVal, FireCounters[] counters)> Fire_CountNewDeviceEventsAsync(ulong? systemId = null);

        /// <summary>
        /// This attribute has no error flag, so calls compile with a warning only. The startId here
        /// is a ulong; the _WithULIDStartId overloads take it as a string. The limit defaults to
        /// 100. Each Tristate filter defaults to UNDEFINED, and the class and group filters default
        /// to ALL.
        /// </summary>
        [Obsolete("startId soon to become of type string, for the time being the GetFireDeviceEvents_WithULIDStartId can be used for ULID events")]
        (ReplyHeader retVal, FireDeviceEvent[] notifications) GetFireDeviceEvents(
            ulong? systemId, bool active, DateTime? startDate = null, DateTime? endDate = null, ulong? startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        (ReplyHeader retVal, FireDeviceEvent[] notifications) GetFireDeviceEvents_WithULIDStartId(
            ulong? systemId, bool active, DateTime? startDate = null, DateTime? endDate = null, string startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        /// <summary>
        /// This overload takes an array of systemIds instead of one nullable id. It is otherwise
        /// identical, including the obsolete warning and the ulong startId.
        /// </summary>
        [Obsolete("startId soon to become of type string, for the time being the GetFireDeviceEvents_WithULIDStartId can be used for ULID events")]
        (ReplyHeader retVal, FireDeviceEvent[] notifications) GetFireDeviceEvents(
            ulong[] systemIds, bool active, DateTime? startDate = null, DateTime? endDate = null, ulong? startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        (ReplyHeader retVal, FireDeviceEvent[] notifications) GetFireDeviceEvents_WithULIDStartId(
            ulong[] systemIds, bool active, DateTime? startDate = null, DateTime? endDate = null, string startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        /// <summary>
        /// This is the Task form of the single-system obsolete overload. It carries the same
        /// warning, with the async ULID variant as the replacement.
        /// </summary>
        [Obsolete("startId soon to become of type string, for the time being the GetFireDeviceEvents_WithULIDStartIdAsync can be used for ULID events")]
        Task<(ReplyHeader retVal, FireDeviceEvent[] notifications)> GetFireDeviceEventsAsync(
            ulong? systemId, bool active, DateTime? startDate = null, DateTime? endDate = null, ulong? startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        /// <summary>
        /// The startId is a string (a ULID). The defaults must stay equal to the blocking ULID
        /// overload.
        /// </summary>
        Task<(ReplyHeader retVal, FireDeviceEvent[] notifications)> GetFireDeviceEvents_WithULIDStartIdAsync(
            ulong? systemId, bool active, DateTime? startDate = null, DateTime? endDate = null, string startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        /// <summary>
        /// This is the Task form of the multi-system obsolete overload.
        /// </summary>
        [Obsolete("startId soon to become of type string, for the time being the GetFireDeviceEvents_WithULIDStartIdAsync can be used for ULID events")]
        Task<(ReplyHeader retVal, FireDeviceEvent[] notifications)> GetFireDeviceEventsAsync(
            ulong[] systemIds, bool active, DateTime? startDate = null, DateTime? endDate = null, ulong? startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        /// <summary>
        /// This is the Task form of the multi-system ULID overload.
        /// </summary>
        Task<(ReplyHeader retVal, FireDeviceEvent[] notifications)> GetFireDeviceEvents_WithULIDStartIdAsync(
            ulong[] systemIds, bool active, DateTime? startDate = null, DateTime? endDate = null, string startId = null,
            bool reverse = false, EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate signed = Tristate.UNDEFINED,
            Tristate notes = Tristate.UNDEFINED, uint limit = 100, Tristate evac = Tristate.UNDEFINED, Tristate cmd = Tristate.UNDEFINED);

        (ReplyHeader retVal, FireSystem[] systems) Fire_GetDevicesExtended(FireDeviceFilter filter, ulong[] systemIds = null,
            ulong[] panelUIds = null, ulong[] loopUIds = null, ulong[] zoneUIds = null, ulong[] pointUIds = null, ulong[] groupUIds = null,
            ulong[] timerUIds = null, ulong[] extinguisherUIds = null, ulong[] audioZoneIds = null, ulong[] audioSectorIds = null,
            ulong[] audioAmpIds = null, ulong[] audioSourceIds = null, ulong[] audioGroupIds = null, ulong[] audioTimerIds = null);

        /// <summary>
        /// Every id array is optional and defaults to null, and filter is the only required
        /// argument. With 15 arrays of the same type, any reordering compiles silently, so keep
        /// this list in step with the blocking overload.
        /// </summary>
        Task<(ReplyHeader retVal, FireSystem[] systems)> Fire_GetDevicesExtendedAsync(FireDeviceFilter filter, ulong[] systemIds = null,
            ulong[] panelUIds = null, ulong[] loopUIds = null, ulong[] zoneUIds = null, ulong[] pointUIds = null, ulong[] groupUIds = null,
            ulong[] timerUIds = null, ulong[] extinguisherUIds = null, ulong[] audioZoneIds = null, ulong[] audioSectorIds = null,
            ulong[] audioAmpIds = null, ulong[] audioSourceIds = null, ulong[] audioGroupIds = null, ulong[] audioTimerIds = null);

        (ReplyHeader retVal, IntrusionDevice[] devices) Intrusion_GetDevicesExtended(IntrusionDeviceFilter filter,
            ulong[] systemIds = null);

        /// <summary>
        /// The systemIds array is optional. This is the intrusion counterpart to
        /// Fire_GetDevicesExtendedAsync.
        /// </summary>
        Task<(ReplyHeader retVal, IntrusionDevice[] devices)> Intrusion_GetDevicesExtendedAsync(IntrusionDeviceFilter filter,
            ulong[] systemIds = null);

        (ReplyHeader retVal, FireDevice[] devices) GetFireDevices();

        /// <summary>
        /// This is the Task form of GetFireDevices.
        /// </summary>
        Task<(ReplyHeader retVal, FireDevice[] devices)> GetFireDevicesAsync();

        (ReplyHeader retVal, DeviceUser[] users) GetDeviceUsers(ulong systemId);

        /// <summary>
        /// This is the Task form of GetDeviceUsers.
        /// </summary>
        Task<(ReplyHeader retVal, DeviceUser[] users)> GetDeviceUsersAsync(ulong systemId);

        (ReplyHeader retVal, TestReport[] report) ListDeviceCheckLists(ulong systemId, TestReportTypes types = TestReportTypes.UNKNOWN, bool typesInAnd = false);

        /// <summary>
        /// The types parameter defaults to TestReportTypes.UNKNOWN. When typesInAnd is true the
        /// listed types are combined with AND; when false (the default) they are combined with OR,
        /// as the name implies.
        /// </summary>
        Task<(ReplyHeader retVal, TestReport[] report)> ListDeviceCheckListsAsync(ulong systemId, TestReportTypes types = TestReportTypes.UNKNOWN, bool typesInAnd = false);

        (ReplyHeader retVal, Stream content) GetDeviceCheckList(ulong checkListId);

        /// <summary>
        /// The content comes back as a Stream, which the caller disposes.
        /// </summary>
        Task<(ReplyHeader retVal, Stream content)> GetDeviceCheckListAsync(ulong checkListId);

        (ReplyHeader retVal, ulong checkListId) UploadDeviceCheckList(ulong systemId, DateTime fromDate, DateTime toDate,
            string description, (Stream, string)[] files);

        /// <summary>
        /// Each file is a pair of a Stream and a string. The returned checkListId is the key used
        /// by GetDeviceCheckList.
        /// </summary>
        Task<(ReplyHeader retVal, ulong checkListId)> UploadDeviceCheckListAsync(ulong systemId, DateTime fromDate, DateTime toDate,
            string description, (Stream, string)[] files);

        /// <summary>
        /// Assigns a Customer to a device
        /// </summary>
        /// <param name="systemId">The target device</param>
        /// <param name="customerId">The target customer</param>
        /// <returns></returns>
        ReplyHeader SetCustomerDevice(ulong systemId, ulong customerId);

        /// <summary>
        /// Assigns a Customer to a device
        /// </summary>
        /// <param name="systemId">The target device</param>
        /// <param name="customerId">The target customer</param>
        /// <returns></returns>
        Task<ReplyHeader> SetCustomerDeviceAsync(ulong systemId, ulong customerId);

        /// <summary>
        /// Creates a custom device event
        /// </summary>
        /// <param name="systemId">The target device</param>
        /// <param name="eventType">The type of generated event</param>
        /// <param name="text">The text of the event</param>
        /// <param name="note">If not null or empty, it will be associated to the event</param>
        /// <param name="signed"></param>
        /// <returns></returns>
        ReplyHeader CreateCustomDeviceEvent(ulong systemId, EventType eventType, string text, string note = null, bool signed = false);
        
        /// <summary>
        /// Creates a custom device event
        /// </summary>
        /// <param name="systemId">The target device</param>
        /// <param name="eventType">The type of generated event</param>
        /// <param name="text">The text of the event</param>
        /// <param name="note">If not null or empty, it will be associated to the event</param>
        /// <param name="signed"></param>
        /// <returns></returns>
        Task<ReplyHeader> CreateCustomDeviceEventAsync(ulong systemId, EventType eventType, string text, string note = null,
            bool signed = false);

        /// <summary>
        /// Gets device event notes in a given time interval or related to a specific event.
        /// </summary>
        /// <param name="eventId">Required if 'fromDate' and 'toDate' are null.
        /// Id associated to the Fire event.This will be the eventId of the returned EventNote(s).
        /// If this parameter is defined but no note is found an empty array will be returned as result.
        /// </param>
        /// <returns>An array of EventNote</returns>
        [Obsolete("eventId soon to become of type string, for the time being the GetDeviceEventNotes_WithULID can be used for ULID events")]
        (ReplyHeader retVal, EventNote[] eventNotes) GetDeviceEventNotes(ulong eventId);

        (ReplyHeader retVal, EventNote[] eventNotes) GetDeviceEventNotes_WithULID(string eventId);

        /// <summary>
        /// Gets device event notes in a given time interval or related to a specific event.
        /// </summary>
        /// <param name="eventId">Required if 'fromDate' and 'toDate' are null.
        /// Id associated to the Fire event.This will be the eventId of the returned EventNote(s).
        /// If this parameter is defined but no note is found an empty array will be returned as result.
        /// </param>
        /// <returns>An array of EventNote</returns>
        [Obsolete("eventId soon to become of type string, for the time being the GetDeviceEventNotes_WithULIDAsync can be used for ULID events")]
        Task<(ReplyHeader retVal, EventNote[] eventNotes)> GetDeviceEventNotesAsync(ulong eventId);

        /// <summary>
        /// This is the string (ULID) form of the obsolete ulong GetDeviceEventNotesAsync.
        /// </summary>
        Task<(ReplyHeader retVal, EventNote[] eventNotes)> GetDeviceEventNotes_WithULIDAsync(string eventId);


        /// <summary>
        /// Adds a device event note to Talmenex Smart Cloud Server.
        /// Optionally events can be associated to the note\ nor a date time interval.
        /// </summary>
        /// <param name="systemId">The target device</param>
        /// <param name="text">The text of the event note</param>
        /// <param name="sign">When true signed events will be returned to main client, otherwise only occurred events will be returned.
        /// If 'eventIds' is provided and non-zero-sized, this parameter is ignored and existing event notes are replaced with this one.
        /// </param>
        /// <param name="eventIds">Optional parameter containing list of eventIds associated to this note.
        /// For instance, notes about 'Fire' signed or unsigned events. For type of 'unsigned' events,
        /// signed events must previously exist. If this parameter is defined, the 'fromDate' and
        /// 'toDate' arguments are ignored and existing events updated
        /// </param>
        /// <param name="includeSigned">Should event notes related to signed event be reported (Default: false)</param>
        /// <param name="fromDate">Optional parameter related to Fire event date and time.
        /// Used only when 'eventIds' is NULL or zero-sized.
        /// See <see cref="FireDeviceEvent.timestamp"/>
        /// </param>
        /// <param name="toDate">Optional parameter related to Fire event date and time.
        /// Used only when 'eventIds' is NULL or zero-sized.
        /// See <see cref="FireDeviceEvent.timestamp"/>
        /// </param>
        /// <returns></returns>
        [Obsolete("eventIds soon to become of type string[], for the time being the AddDeviceEventNote_WithULID can be used for ULID events")]
        (ReplyHeader retVal, uint rowCount) AddDeviceEventNote(ulong systemId, string text, bool sign,
            ulong[] eventIds = null, bool includeSigned = false,
            DateTime? fromDate = null, DateTime? toDate = null);

        (ReplyHeader retVal, uint rowCount) AddDeviceEventNote_WithULID(ulong systemId, string text, bool sign,
            string[] eventIds = null, bool includeSigned = false,
            DateTime? fromDate = null, DateTime? toDate = null);

        /// <summary>
        /// Adds a device event note to Talmenex Smart Cloud Server.
        /// Optionally events can be associated to the note\ nor a date time interval.
        /// </summary>
        /// <param name="systemId">The target device</param>
        /// <param name="text">The text of the event note</param>
        /// <param name="sign">When true signed events will be returned to main client, otherwise only occurred events will be returned.
        /// If 'eventIds' is provided and non-zero-sized, this parameter is ignored and existing event notes are replaced with this one.
        /// </param>
        /// <param name="eventIds">Optional parameter containing list of eventIds associated to this note.
        /// For instance, notes about 'Fire' signed or unsigned events. For type of 'unsigned' events,
        /// signed events must previously exist. If this parameter is defined, the 'fromDate' and
        /// 'toDate' arguments are ignored and existing events updated
        /// </param>
        /// <param name="includeSigned">Should event notes related to signed event be reported (Default: false)</param>
        /// <param name="fromDate">Optional parameter related to Fire event date and time.
        /// Used only when 'eventIds' is NULL or zero-sized.
        /// See <see cref="FireDeviceEvent.timestamp"/>
        /// </param>
        /// <param name="toDate">Optional parameter related to Fire event date and time.
        /// Used only when 'eventIds' is NULL or zero-sized.
        /// See <see cref="FireDeviceEvent.timestamp"/>
        /// </param>
        /// <returns></returns>
        [Obsolete("eventIds soon to become of type string[], for the time being the AddDeviceEventNote_WithULIDAsync can be used for ULID events")]
        Task<(ReplyHeader retVal, uint rowCount)> AddDeviceEventNoteAsync(ulong systemId, string text, bool sign,
            ulong[] eventIds = null, bool includeSigned = false,
            DateTime? fromDate = null, DateTime? toDate = null);

        /// <summary>
        /// The eventIds here are strings (ULIDs). The XML notes on AddDeviceEventNoteAsync describe
        /// the same sign, fromDate and toDate rules.
        /// </summary>
        Task<(ReplyHeader retVal, uint rowCount)> AddDeviceEventNote_WithULIDAsync(ulong systemId, string text, bool sign,
            string[] eventIds = null, bool includeSigned = false,
            DateTime? fromDate = null, DateTime? toDate = null);

        (ReplyHeader retVal, FirePointConfig pointConfig) FireReadMicroPointConfig(ulong systemId, uint panelId, uint address, bool isZone);

        /// <summary>
        /// Whether the address is read as a zone or as a point depends on isZone.
        /// </summary>
        Task<(ReplyHeader retVal, FirePointConfig pointConfig)> FireReadMicroPointConfigAsync(ulong systemId, uint panelId, uint address, bool isZone);

        (ReplyHeader retVal, FireMicroPointRealTime mPointData) FireReadMicroPointRealTime(ulong systemId, uint panelId, uint address, bool isZone);

        /// <summary>
        /// The isZone flag selects zone versus point addressing, as in FireReadMicroPointConfig.
        /// </summary>
        Task<(ReplyHeader retVal, FireMicroPointRealTime mPointData)> FireReadMicroPointRealTimeAsync(ulong systemId, uint panelId, uint address, bool isZone);

        (ReplyHeader retVal, FirePointRealTime pointData) FireReadPointRealTime(ulong systemId, uint panelId, uint pointLoopAddress);

        /// <summary>
        /// This takes one pointLoopAddress value where the micro-point calls take an address plus
        /// isZone.
        /// </summary>
        Task<(ReplyHeader retVal, FirePointRealTime pointData)> FireReadPointRealTimeAsync(ulong systemId, uint panelId, uint pointLoopAddress);

        (ReplyHeader retVal, FirePointScale pointScale) FireReadPointScale(ulong systemId, uint panelId, uint pointLoopAddress);

        /// <summary>
        /// This uses the same addressing as FireReadPointRealTime.
        /// </summary>
        Task<(ReplyHeader retVal, FirePointScale pointScale)> FireReadPointScaleAsync(ulong systemId, uint panelId, uint pointLoopAddress);
        #endregion //FireDevice

        #region TestReport
        /// <summary>
        /// Creates a new test report
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="report"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="creationDate"></param>
        /// <param name="linkedItemUId"></param>
        /// <returns></returns>
        (ReplyHeader retVal, ulong reportId) CreateTestReport(ulong deviceId, string report,
                string name, string description, ReportType type, DateTime? creationDate, ulong? linkedItemUId = null);

        /// <summary>
        /// Creates a new test report
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="report"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="creationDate"></param>
        /// <param name="linkedItemUId"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ulong reportId)> CreateTestReportAsync(ulong deviceId, string report,
            string name, string description, ReportType type, DateTime? creationDate, ulong? linkedItemUId = null);

        /// <summary>
        /// Deletes the specified test report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        ReplyHeader DeleteTestReport(ulong reportId);

        /// <summary>
        /// Deletes the specified test report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        Task<ReplyHeader> DeleteTestReportAsync(ulong reportId);

        /// <summary>
        /// Gets all the test reports compatible with specified parameters
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="type"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="readonly"></param>
        /// <param name="reverse"></param>
        /// <returns></returns>
        (ReplyHeader retVal, GenericReport[] reports) GetTestReports(ulong deviceId, ReportType? type = null, 
            DateTime? startDate = null, DateTime? endDate = null, Tristate @readonly = Tristate.UNDEFINED, bool reverse = false);

        /// <summary>
        /// Gets all the test reports compatible with specified parameters
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="type"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="readonly"></param>
        /// <param name="reverse"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, GenericReport[] reports)> GetTestReportsAsync(ulong deviceId, ReportType? type = null,
            DateTime? startDate = null, DateTime? endDate = null, Tristate @readonly = Tristate.UNDEFINED, bool reverse = false);

        /// <summary>
        /// Gets the generic table associated with specified test report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        (ReplyHeader retVal, GenericReport report) GetTestReport(ulong reportId);

        /// <summary>
        /// Gets the generic table associated with specified test report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, GenericReport report)> GetTestReportAsync(ulong reportId);

        /// <summary>
        /// Gets the PDF file associated with specified test report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        (ReplyHeader retVal, Stream report) PrintTestReport(ulong reportId);

        /// <summary>
        /// Gets the PDF file associated with specified test report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, Stream report)> PrintTestReportAsync(ulong reportId);
        #endregion //TestReport

        #region FireEvents
        /// <summary>
        /// Counts the number of events matching the specified query
        /// </summary>
        /// <param name="systemIds">Device id</param>
        /// <param name="startDate">The date from where events are taken.</param>
        /// <param name="endDate">The date up to where events are taken (not inclusive).</param>
        /// <param name="startId">The lower bound of the interval of events.</param>
        /// <param name="eventClass">One of the supported classes of events</param>
        /// <param name="group">Class of event requested</param>
        /// <param name="signable">Tells if events are flagged or not as signable</param>
        /// <param name="evac">Tells if events are flagged or not as evac</param>
        /// <returns></returns>
        (ReplyHeader retVal, ActiveEvents events) CountActiveEvents(ulong[] systemIds,
            DateTime? startDate = null, DateTime? endDate = null, ulong? startId = null, 
            EventClass eventClass = EventClass.ALL, FireEventGroup group = FireEventGroup.ALL,
            Tristate signable = Tristate.UNDEFINED, Tristate evac = Tristate.UNDEFINED);

        /// <summary>
        /// Counts the number of events matching the specified query
        /// </summary>
        /// <param name="systemIds">Device id</param>
        /// <param name="startDate">The date from where events are taken.</param>
        /// <param name="endDate">The date up to where events are taken (not inclusive).</param>
        /// <param name="startId">The lower bound of the interval of events.</param>
        /// <param name="eventClass">One of the supported classes of events</param>
        /// <param name="group">Class of event requested</param>
        /// <param name="signable">Tells if events are flagged or not as signable</param>
        /// <param name="evac">Tells if events are flagged or not as evac</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ActiveEvents events)> CountActiveEventsAsync(ulong[] systemIds, DateTime? startDate = null, 
            DateTime? endDate = null, ulong? startId = null, EventClass eventClass = EventClass.ALL,
            FireEventGroup group = FireEventGroup.ALL, Tristate signable = Tristate.UNDEFINED, Tristate evac = Tristate.UNDEFINED);

        /// <summary>
        /// Reset the counters of counted new events
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="eventClass"></param>
        /// <returns></returns>
        ReplyHeader ResetCounters(ulong? systemId = null, EventClass? eventClass = null);

        /// <summary>
        /// Reset the counters of counted new events
        /// </summary>
        /// <returns></returns>
        ReplyHeader ResetCounters(ulong systemId);

        /// <summary>
        /// Reset the counters of counted new events
        /// </summary>
        /// <returns></returns>
        ReplyHeader ResetCounters(EventClass? eventClass = null);

        /// <summary>
        /// Reset the counters of counted new events asynchronously
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="eventClass"></param>
        /// <returns></returns>
        Task<ReplyHeader> ResetCountersAsync(ulong? systemId = null, EventClass? eventClass = null);

        /// <summary>
        /// Reset the counters of counted new events asynchronously
        /// </summary>
        /// <returns></returns>
        Task<ReplyHeader> ResetCountersAsync(ulong systemId);

        /// <summary>
        /// Reset the counters of counted new events asynchronously
        /// </summary>
        /// <returns></returns>
        Task<ReplyHeader> ResetCountersAsync(EventClass? eventClass = null);

        #endregion //FireEvents

        #region StipaTest
        /// <summary>
        /// Sends a Stipa Test Record to the Talmenex Smart Cloud for customer use.
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="record"></param>
        /// <returns>A collection of Ids associated to the test record. If the record has been saved from both, remote and local, a set of two recordId, otherwise a single one.</returns>
        (ReplyHeader retVal, ulong[] recordIds) CreateStipaTest(ulong systemId, StipaRecord[] record);

        /// <summary>
        /// Sends a Stipa Test Record to the Talmenex Smart Cloud for customer use.
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="record"></param>
        /// <returns>A collection of Ids associated to the test record. If the record has been saved from both, remote and local, a set of two recordId, otherwise a single one.</returns>
        Task<(ReplyHeader retVal, ulong[] recordIds)> CreateStipaTestAsync(ulong systemId, StipaRecord[] record);

        /// <summary>
        /// Gets last 100 Stipa Tests
        /// </summary>
        /// <param name="systemId">Device id</param>
        /// <param name="reverse">Reversing sorting to collect older Stipa before others</param>
        /// <param name="readonly"></param>
        /// <returns>Array of Stipa Test associated to this system</returns>
        (ReplyHeader retVal, StipaRecord[] records) GetStipaTests(ulong systemId, bool reverse, Tristate @readonly);

        /// <summary>
        /// Gets last 100 Stipa Tests
        /// </summary>
        /// <param name="systemId">Device id</param>
        /// <param name="reverse">Reversing sorting to collect older Stipa before others</param>
        /// <param name="readonly"></param>
        /// <returns>Array of Stipa Test associated to this system</returns>
        Task<(ReplyHeader retVal, StipaRecord[] records)> GetStipaTestsAsync(ulong systemId, bool reverse, Tristate @readonly);

        /// <summary>
        /// Removes the selected Stipa Tests from the Talmenex Smart Cloud
        /// </summary>
        /// <param name="testIds">Test ids</param>
        /// <returns>A DeleteStipaResult containing details about no longer existing ids and notDeleted test ids </returns>
        (ReplyHeader retVal, DeleteStipaResult result) DeleteStipaTests(ulong[] testIds);

        /// <summary>
        /// Removes the selected Stipa Tests from the Talmenex Smart Cloud
        /// </summary>
        /// <param name="testIds">Test ids</param>
        /// <returns>A DeleteStipaResult containing details about no longer existing ids and notDeleted test ids </returns>
        Task<(ReplyHeader retVal, DeleteStipaResult result)> DeleteStipaTestsAsync(ulong[] testIds);
        #endregion //StipaTest

        #region Notifications
        /// <summary>
        /// changes user notification status in READ
        /// </summary>
        /// <param name="platform">This argument is mandatory because notifications can be personalized for each client. This means that the same event can be flagged 'read' for an Android tablet and unread for iPad. If 'platform' is set to NULL, this applies to all user platforms (all favourite notification will be cancelled. DANGER!).
        /// </param>
        /// <param name="startId">Optional parameter lower bound boundary for interval of read. If 'startId' is NULL, read cancellation applies to all the past notifications.
        /// </param>
        /// <param name="endId">(Optional parameter) Upper bound boundary for the interval of read.
        /// </param>
        /// <param name="startDate">(Optional parameter) same as text.
        /// </param>
        /// <param name="endDate">(Optional parameter) same as text.
        /// </param>
        /// <returns></returns>
        ReplyHeader SetUserNotificationRead(DeviceType platform, ulong? startId = null, ulong? endId = null, DateTime? startDate = null, DateTime? endDate = null);

        /// <summary>
        /// changes user notification status in READ on async way
        /// </summary>
        /// <param name="platform">This argument is mandatory because notifications can be personalized for each client. This means that the same event can be flagged 'read' for an Android tablet and unread for iPad. If 'platform' is set to NULL, this applies to all user platforms (all favourite notification will be cancelled. DANGER!).
        /// </param>
        /// <param name="startId">Optional parameter lower bound boundary for interval of read. If 'startId' is NULL, read cancellation applies to all the past notifications.
        /// </param>
        /// <param name="endId">(Optional parameter) Upper bound boundary for the interval of read.
        /// </param>
        /// <param name="startDate">(Optional parameter) same as text.
        /// </param>
        /// <param name="endDate">(Optional parameter) same as text.
        /// </param>
        /// <returns></returns>
        Task<ReplyHeader> SetUserNotificationReadAsync(DeviceType platform, ulong? startId = null, ulong? endId = null, DateTime? startDate = null, DateTime? endDate = null);

        /// <summary>
        /// Gets user notification counters.
        /// </summary>
        /// <returns>The user notification counter </returns>
        (ReplyHeader retVal, UserNotificationCounter counters) GetUserNotificationCounters();

        /// <summary>
        /// Gets user notification counters on async way.
        /// </summary>
        /// <returns>The user notification counter </returns>
        Task<(ReplyHeader retVal, UserNotificationCounter counters)> GetUserNotificationCountersAsync();

        /// <summary>
        /// Gets user notifications
        /// </summary>
        /// <param name="platform">This argument is mandatory because notifications can be personalized for each client. This means that the same event can be flagged 'read' for an Android tablet and unread for iPad. If 'platform' is set to NULL, this parameter is ignored and user notifications are fetched only relatively to database notification table.</param>
        /// <param name="startId">Optional parameter. User notifications without 'startId' returns last 50 notifications.</param>
        /// <param name="startDate">Optional parameter of user notifications given a date interval.</param>
        /// <param name="endDate">Optional parameter of user notifications given a date interval.</param>
        /// <param name="reverse">If 'startId' is provided this argument specifies which event to reply, from this event to the oldest one (reverse = FALSE) or from 'startId' to newest ones (reverse = TRUE).</param>
        /// <param name="read">Used as filter in the request.</param>
        /// <param name="limit">Tells how many notifications should be fetch</param>
        /// <returns>A list of UserNotification</returns>
        (ReplyHeader retVal, UserNotification[] notes) GetUserNotifications(DeviceType platform, ulong? startId = null, DateTime? startDate = null, 
            DateTime? endDate = null, bool reverse = false, bool read = false, uint limit = 50);

        /// <summary>
        /// Gets user notifications on async way
        /// </summary>
        /// <param name="platform">This argument is mandatory because notifications can be personalized for each client. This means that the same event can be flagged 'read' for an Android tablet and unread for iPad. If 'platform' is set to NULL, this parameter is ignored and user notifications are fetched only relatively to database notification table.</param>
        /// <param name="startId">Optional parameter. User notifications without 'startId' returns last 50 notifications.</param>
        /// <param name="startDate">Optional parameter of user notifications given a date interval.</param>
        /// <param name="endDate">Optional parameter of user notifications given a date interval.</param>
        /// <param name="reverse">If 'startId' is provided this argument specifies which event to reply, from this event to the oldest one (reverse = FALSE) or from 'startId' to newest ones (reverse = TRUE).</param>
        /// <param name="read">Used as filter in the request.</param>
        /// <param name="limit">Tells how many notifications should be fetch</param>
        /// <returns>A list of UserNotification</returns>
        Task<(ReplyHeader retVal, UserNotification[] notes)> GetUserNotificationsAsync(DeviceType platform, ulong? startId = null,
            DateTime? startDate = null, DateTime? endDate = null, bool reverse = false, bool read = false, uint limit = 50);

        /// <summary>
        /// Gets the notification image associated with an user notification if any exists.
        /// </summary>
        /// <param name="id">Id of the user Notification for which ask an image</param>
        /// <returns>A UserNotificationImage object</returns>
        (ReplyHeader retVal, UserNotificationImage image) GetUserNotificationImage(ulong id);

        /// <summary>
        /// Gets the notification image associated with an user notification if any exists.
        /// </summary>
        /// <param name="id">Id of the user Notification for which ask an image</param>
        /// <returns>A UserNotificationImage object</returns>
        Task<(ReplyHeader retVal, UserNotificationImage image)> GetUserNotificationImageAsync(ulong id);
        #endregion //Notifications

        #region FTP
        /// <summary>
        /// Deletes the specified directory
        /// </summary>
        /// <param name="systemId">Device Id</param>
        /// <param name="path">Path to erase</param>
        /// <returns></returns>
        (ReplyHeader retVal, bool erased) FtpDeleteDir(ulong systemId, string path);

        /// <summary>
        /// Deletes the specified directory
        /// </summary>
        /// <param name="systemId">Device Id</param>
        /// <param name="path">Path to erase</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, bool erased)> FtpDeleteDirAsync(ulong systemId, string path);

        /// <summary>
        /// Lists the specified directory
        /// </summary>
        /// <param name="systemId">Device Id</param>
        /// <param name="path">Path to list</param>
        /// <returns></returns>
        (ReplyHeader retVal, FTPData[] listingData) FtpListDir(ulong systemId, string path);

        /// <summary>
        /// Lists the specified directory
        /// </summary>
        /// <param name="systemId">Device Id</param>
        /// <param name="path">Path to list</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, FTPData[] listingData)> FtpListDirAsync(ulong systemId, string path);

        /// <summary>
        /// Creates a new folder on remote device.
        /// </summary>
        /// <param name="systemId">Device Id</param>
        /// <param name="path">Path of the directory to create</param>
        /// <returns></returns>
        (ReplyHeader retVal, bool done) FtpMakeDir(ulong systemId, string path);

        /// <summary>
        /// Creates a new folder on remote device.
        /// </summary>
        /// <param name="systemId">Device Id</param>
        /// <param name="path">Path of the directory to create</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, bool done)> FtpMakeDirAsync(ulong systemId, string path);

        /// <summary>
        /// Renames selected path
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="path"></param>
        /// <param name="newPath"></param>
        /// <returns></returns>
        (ReplyHeader retVal, bool done) FtpRename(ulong systemId, string path, string newPath);

        /// <summary>
        /// Renames selected path
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="path"></param>
        /// <param name="newPath"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, bool done)> FtpRenameAsync(ulong systemId, string path, string newPath);

        /// <summary>
        /// Executes the desired command
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        (ReplyHeader retVal, string reply) FtpShellCmd(ulong systemId, string command);

        /// <summary>
        /// Executes the desired command
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, string reply)> FtpShellCmdAsync(ulong systemId, string command);
        #endregion //FTP

        #region Configurations

        /// <summary>
        /// Saves a file as a configration inside a device
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="file"></param>
        /// <param name="name"></param>
        /// <param name="info"></param>
        /// <param name="path"></param>
        /// <param name="useDrive"></param>
        /// <param name="isVisibleBySupervisors"></param>
        /// <returns></returns>
        (ReplyHeader retVal, ulong id) SaveConfigurationInDevice(ulong deviceId, Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false);

        /// <summary>
        /// Saves a file as a configration inside a device
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="file"></param>
        /// <param name="name"></param>
        /// <param name="info"></param>
        /// <param name="path"></param>
        /// <param name="useDrive"></param>
        /// <param name="isVisibleBySupervisors"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ulong id)> SaveConfigurationInDeviceAsync(ulong deviceId, Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false);

        /// <summary>
        /// Lists the configurations
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>List of Configurations</returns>
        (ReplyHeader retVal, Configuration[] configurations) ListConfigurations(string path = "/", string search = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Lists the configurations
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>List of Configurations</returns>
        Task<(ReplyHeader retVal, Configuration[] configurations)> ListConfigurationsAsync(string path = "/", string search = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Lists the configurations
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="ids">Fetch only config file system info related to specific config ids</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>Configuration file system info</returns>
        (ReplyHeader retVal, ConfigurationFSInfo info) ListConfigurationsFSInfo(string path = "/", string search = null, ulong[] ids = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Lists the configurations
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="ids">Fetch only config file system info related to specific config ids</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>Configuration file system info</returns>
        Task<(ReplyHeader retVal, ConfigurationFSInfo info)> ListConfigurationsFSInfoAsync(string path = "/", string search = null, ulong[] ids = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Saves a new configuration file on SellaNex. Configurations are used from both, Talmenex Smart DEvice/FlexApp and Operative Reporting Tool
        /// </summary>
        /// <param name="file">The configuration file</param>
        /// <param name="name">The configuration file name</param>
        /// <param name="info">Short description of the file to save, not the configuration itself, but the configuration file type. Example: A file used for Zone renaming won't help me so much about the existing configurations</param>
        /// <param name="path">An optional description of the path</param>
        /// <param name="shared">If, after be sent, the file will be available also from other devices from same brand</param>
        /// <param name="useDrive">Force the file to be sent on Talmenex Drive.</param>
        /// <returns>The ID associated to the file stored on SellaNex</returns>
        (ReplyHeader retVal, ulong id) SaveConfiguration(Stream file, string name, string info, string path = "/", bool shared = false, bool useDrive = false);

        /// <summary>
        /// Saves a new configuration file on SellaNex. Configurations are used from both, Talmenex Smart DEvice/FlexApp and Operative Reporting Tool
        /// </summary>
        /// <param name="file">The configuration file</param>
        /// <param name="name">The configuration file name</param>
        /// <param name="info">Short description of the file to save, not the configuration itself, but the configuration file type. Example: A file used for Zone renaming won't help me so much about the existing configurations</param>
        /// <param name="path">An optional description of the path</param>
        /// <param name="shared">If, after be sent, the file will be available also from other devices from same brand</param>
        /// <param name="useDrive">Force the file to be sent on Talmenex Drive.</param>
        /// <returns>The ID associated to the file stored on SellaNex</returns>
        Task<(ReplyHeader retVal, ulong id)> SaveConfigurationAsync(Stream file, string name, string info, string path = "/",
            bool shared = false, bool useDrive = false);

        /// <summary>
        /// Fetches the file contained in the configuration with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired configuration</param>
        /// <returns>File data</returns>
        (ReplyHeader retVal, Stream config) GetConfiguration(ulong id);

        /// <summary>
        /// Fetches the file contained in the configuration with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired configuration</param>
        /// <returns>File data</returns>
        Task<(ReplyHeader retVal, Stream config)> GetConfigurationAsync(ulong id);

        /// <summary>
        /// Fetches the info contained in the configuration with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired configuration</param>
        /// <returns>Configuration detailed info</returns>
        (ReplyHeader retVal, ConfigurationHead info) GetConfigurationInfo(ulong id);

        /// <summary>
        /// Fetches the info contained in the configuration with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired configuration</param>
        /// <returns>Configuration detailed info</returns>
        Task<(ReplyHeader retVal, ConfigurationHead info)> GetConfigurationInfoAsync(ulong id);

        /// <summary>
        /// Gets the quota usage for all the configurations for the owner of the remote device/user
        /// </summary>
        /// <returns></returns>
        (ReplyHeader retVal, ConfigurationQuota quota) GetConfigurationQuotaUsage();

        /// <summary>
        /// Gets the quota usage for all the configurations for the owner of the remote device/user
        /// </summary>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ConfigurationQuota quota)> GetConfigurationQuotaUsageAsync();

        /// <summary>
        /// Moves a specific configuration to a given path/folder
        /// </summary>
        /// <param name="id">Id associated to the configuration to move</param>
        /// <param name="newPath">Path/folder where configuration shall be moved</param>
        /// <returns>Operation result</returns>
        ReplyHeader MoveConfiguration(ulong id, string newPath);

        /// <summary>
        /// Moves a specific configuration to a given path/folder
        /// </summary>
        /// <param name="id">Id associated to the configuration to move</param>
        /// <param name="newPath">Path/folder where configuration shall be moved</param>
        /// <returns>Operation result</returns>
        Task<ReplyHeader> MoveConfigurationAsync(ulong id, string newPath);

        /// <summary>
        /// Renames a specific configuration
        /// </summary>
        /// <param name="id">Id associated to the configuration to rename</param>
        /// <param name="newName">The new file name</param>
        /// <param name="newInfo">The new file info</param>
        /// <returns>Operation result</returns>
        ReplyHeader RenameConfiguration(ulong id, string newName, string newInfo);

        /// <summary>
        /// Renames a specific configuration
        /// </summary>
        /// <param name="id">Id associated to the configuration to rename</param>
        /// <param name="newName">The new file name</param>
        /// <param name="newInfo">The new file info</param>
        /// <returns>Operation result</returns>
        Task<ReplyHeader> RenameConfigurationAsync(ulong id, string newName, string newInfo);

        /// <summary>
        /// Removes a specific configuration from SellaNex, if such a configuration actually exists
        /// </summary>
        /// <param name="id">The configuration file</param>
        /// <returns>Operation result</returns>
        ReplyHeader DeleteConfiguration(ulong id);

        /// <summary>
        /// Removes a specific configuration from SellaNex, if such a configuration actually exists
        /// </summary>
        /// <param name="id">The configuration file</param>
        /// <returns>Operation result</returns>
        Task<ReplyHeader> DeleteConfigurationAsync(ulong id);
        #endregion //Configurations

        #region Files

        /// <summary>
        /// Saves a new file used by app on SellaNex. Configurations are used from both, Talmenex Smart DEvice/FlexApp and Operative Reporting Tool
        /// </summary>
        /// <param name="file">The configuration file</param>
        /// <param name="name">The configuration file name</param>
        /// <param name="info">Short description of the file to save, not the configuration itself, but the configuration file type. Example: A file used for Zone renaming won't help me so much about the existing configurations</param>
        /// <param name="path">An optional description of the path</param>
        /// <param name="shared">If, after be sent, the file will be available also from other devices from same brand</param>
        /// <param name="useDrive">Force the file to be sent on Talmenex Drive.</param>
        /// <returns>The ID associated to the file stored on SellaNex</returns>
        (ReplyHeader retVal, ulong id) SaveFile(Stream file, string name, string info, string path = "/", bool shared = false, bool useDrive = false);

        /// <summary>
        /// Saves a new file used by apps on SellaNex. Configurations are used from both, Talmenex Smart DEvice/FlexApp and Operative Reporting Tool
        /// </summary>
        /// <param name="file">The configuration file</param>
        /// <param name="name">The configuration file name</param>
        /// <param name="info">Short description of the file to save, not the configuration itself, but the configuration file type. Example: A file used for Zone renaming won't help me so much about the existing configurations</param>
        /// <param name="path">An optional description of the path</param>
        /// <param name="shared">If, after be sent, the file will be available also from other devices from same brand</param>
        /// <param name="useDrive">Force the file to be sent on Talmenex Drive.</param>
        /// <returns>The ID associated to the file stored on SellaNex</returns>
        Task<(ReplyHeader retVal, ulong id)> SaveFileAsync(Stream file, string name, string info, string path = "/",
            bool shared = false, bool useDrive = false);

        /// <summary>
        /// Saves a file as a configration inside a device
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="file"></param>
        /// <param name="name"></param>
        /// <param name="info"></param>
        /// <param name="path"></param>
        /// <param name="useDrive"></param>
        /// <param name="isVisibleBySupervisors"></param>
        /// <returns></returns>
        (ReplyHeader retVal, ulong id) SaveFileInDevice(ulong deviceId, Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false);

        /// <summary>
        /// Saves a file as a configration inside a device
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="file"></param>
        /// <param name="name"></param>
        /// <param name="info"></param>
        /// <param name="path"></param>
        /// <param name="useDrive"></param>
        /// <param name="isVisibleBySupervisors"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ulong id)> SaveFileInDeviceAsync(ulong deviceId, Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false);

        /// <summary>
        /// Lists the files used by apps
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>List of Configurations</returns>
        (ReplyHeader retVal, Configuration[] configurations) ListFiles(string path = "/", string search = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Lists the files used by apps
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>List of Configurations</returns>
        Task<(ReplyHeader retVal, Configuration[] configurations)> ListFilesAsync(string path = "/", string search = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Lists the files used by apps
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="ids">Fetch only config file system info related to specific config ids</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>Configuration file system info</returns>
        (ReplyHeader retVal, ConfigurationFSInfo info) ListFilesFSInfo(string path = "/", string search = null, ulong[] ids = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Lists the files used by apps
        /// </summary>
        /// <param name="path">Optional argument used to list configurations contained in a specific path/folder. 
        /// Example:
        ///  /, returns all configuration contained in root folder
        ///  Some/Path/, returns all configurations contained in Some/Path/ and deeper paths</param>
        /// <param name="search">Search string</param>
        /// <param name="ids">Fetch only config file system info related to specific config ids</param>
        /// <param name="shared">Select if to involve shared, unshared or all configurations in the result</param>
        /// <param name="inDrive">Select if to include in search also files contained in Talmenex Drive or use only internal DB</param>
        /// <param name="deviceId">Select configurations visible from a device</param>
        /// <param name="userVisible">Select configurations that are supposed to be visible from operatives</param>
        /// <returns>Configuration file system info</returns>
        Task<(ReplyHeader retVal, ConfigurationFSInfo info)> ListFilesFSInfoAsync(string path = "/", string search = null, ulong[] ids = null,
            Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED);

        /// <summary>
        /// Fetches the file contained in the files with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired file</param>
        /// <returns>File data</returns>
        (ReplyHeader retVal, Stream config) GetFile(ulong id);

        /// <summary>
        /// Fetches the file contained in the files with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired file</param>
        /// <returns>File data</returns>
        Task<(ReplyHeader retVal, Stream config)> GetFileAsync(ulong id);

        /// <summary>
        /// Fetches the info contained in the file with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired file</param>
        /// <returns>File detailed info</returns>
        (ReplyHeader retVal, ConfigurationHead info) GetFileInfo(ulong id);

        /// <summary>
        /// Fetches the info contained in the file with the specified id
        /// </summary>
        /// <param name="id">Id associated to the desired file</param>
        /// <returns>File detailed info</returns>
        Task<(ReplyHeader retVal, ConfigurationHead info)> GetFileInfoAsync(ulong id);

        /// <summary>
        /// Gets the quota usage for all the files for the owner of the remote device/user
        /// </summary>
        /// <returns></returns>
        (ReplyHeader retVal, ConfigurationQuota quota) GetFileQuotaUsage();

        /// <summary>
        /// Gets the quota usage for all the files for the owner of the remote device/user
        /// </summary>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ConfigurationQuota quota)> GetFileQuotaUsageAsync();

        /// <summary>
        /// Moves a specific file to a given path/folder
        /// </summary>
        /// <param name="id">Id associated to the file to move</param>
        /// <param name="newPath">Path/folder where file shall be moved</param>
        /// <returns>Operation result</returns>
        ReplyHeader MoveFile(ulong id, string newPath);

        /// <summary>
        /// Moves a specific file to a given path/folder
        /// </summary>
        /// <param name="id">Id associated to the file to move</param>
        /// <param name="newPath">Path/folder where file shall be moved</param>
        /// <returns>Operation result</returns>
        Task<ReplyHeader> MoveFileAsync(ulong id, string newPath);

        /// <summary>
        /// Renames a specific file
        /// </summary>
        /// <param name="id">Id associated to the file to rename</param>
        /// <param name="newName">The new file name</param>
        /// <param name="newInfo">The new file info</param>
        /// <returns>Operation result</returns>
        ReplyHeader RenameFile(ulong id, string newName, string newInfo);

        /// <summary>
        /// Renames a specific file
        /// </summary>
        /// <param name="id">Id associated to the file to rename</param>
        /// <param name="newName">The new file name</param>
        /// <param name="newInfo">The new file info</param>
        /// <returns>Operation result</returns>
        Task<ReplyHeader> RenameFileAsync(ulong id, string newName, string newInfo);

        /// <summary>
        /// Removes a specific file from SellaNex, if such a file actually exists
        /// </summary>
        /// <param name="id">The configuration file</param>
        /// <returns>Operation result</returns>
        ReplyHeader DeleteFile(ulong id);

        /// <summary>
        /// Removes a specific file from SellaNex, if such a file actually exists
        /// </summary>
        /// <param name="id">The configuration file</param>
        /// <returns>Operation result</returns>
        Task<ReplyHeader> DeleteFileAsync(ulong id);
        #endregion //Files

        #region Customers
        /// <summary>
        /// Gets a preview of the avatar associated to a given customer
        /// </summary>
        /// <param name="imageType">Requests a thumbnail image or an image of size 'medium'</param>
        /// <param name="customerId">Can be omitted by customers, required by both Operatives and Supervisors</param>
        /// <returns>An image associated to the avatar or null if the avatar requested does not exist</returns>
        (ReplyHeader retVal, Stream image) GetAvatar(ImageType imageType = ImageType.THUMBNAIL, ulong? customerId = null);

        /// <summary>
        /// Gets a preview of the avatar associated to a given customer
        /// </summary>
        /// <param name="imageType">Requests a thumbnail image or an image of size 'medium'</param>
        /// <param name="customerId">Can be omitted by customers, required by both Operatives and Supervisors</param>
        /// <returns>An image associated to the avatar or null if the avatar requested does not exist</returns>
        Task<(ReplyHeader retVal, Stream image)> GetAvatarAsync(ImageType imageType = ImageType.THUMBNAIL, ulong? customerId = null);

        /// <summary>
        /// Sets/changes the avatar image for a given customer
        /// </summary>
        /// <param name="imageStream">An image in format 'jpeg' or 'png' that must not exceed the 'width', 'height' and 'filesize' limits</param>
        /// <param name="customerId">Can be omitted by customers, required by both Operatives and Supervisors</param>
        /// <returns>The current server date and time</returns>
        (ReplyHeader retVal, DateTime setDate) SetAvatar(Stream imageStream, ulong? customerId = null);

        /// <summary>
        /// Sets/changes the avatar image for a given customer
        /// </summary>
        /// <param name="imageStream">An image in format 'jpeg' or 'png' that must not exceed the 'width', 'height' and 'filesize' limits</param>
        /// <param name="customerId">Can be omitted by customers, required by both Operatives and Supervisors</param>
        /// <returns>The current server date and time</returns>
        Task<(ReplyHeader retVal, DateTime setDate)> SetAvatarAsync(Stream imageStream, ulong? customerId = null);

        /// <summary>
        /// Deletes the avatar associated to a given customer
        /// </summary>
        /// <param name="customerId">Can be omitted by customers, required by both Operatives and Supervisors</param>
        /// <returns></returns>
        ReplyHeader DeleteAvatar(ulong? customerId = null);

        /// <summary>
        /// Deletes the avatar associated to a given customer
        /// </summary>
        /// <param name="customerId">Can be omitted by customers, required by both Operatives and Supervisors</param>
        /// <returns></returns>
        Task<ReplyHeader> DeleteAvatarAsync(ulong? customerId = null);

        /// <summary>
        /// Creates a customer
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        (ReplyHeader retVal, ulong customerId) SetCustomer(Customer customer);

        /// <summary>
        /// Creates a customer
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ulong customerId)> SetCustomerAsync(Customer customer);

        /// <summary>
        /// Gets all existing customers on remote SellaNex account
        /// </summary>
        /// <returns></returns>
        (ReplyHeader retVal, Customer[] customers) GetCustomers();

        /// <summary>
        /// Gets all existing customers on remote SellaNex account
        /// </summary>
        /// <returns></returns>
        Task<(ReplyHeader retVal, Customer[] customers)> GetCustomersAsync();

        /// <summary>
        /// Gets all information about a given customer on remote SellaNex account 
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        (ReplyHeader retVal, Customer[] customers) GetCustomers(ulong customerId);

        /// <summary>
        /// Gets all information about a given customer on remote SellaNex account
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, Customer[] customers)> GetCustomersAsync(ulong customerId);

        /// <summary>
        /// Deletes a given customer on remote SellaNex account
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        ReplyHeader DeleteCustomer(Customer customer);

        /// <summary>
        /// Deletes a given customer on remote SellaNex account
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        ReplyHeader DeleteCustomer(ulong customerId);

        /// <summary>
        /// Deletes a given customer on remote SellaNex account
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        Task<ReplyHeader> DeleteCustomerAsync(Customer customer);

        /// <summary>
        /// Deletes a given customer on remote SellaNex account
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        Task<ReplyHeader> DeleteCustomerAsync(ulong customerId);
        #endregion //Customers

        #region CalendarEvents
        /// <summary>
        /// Creates a calendar event
        /// </summary>
        /// <param name="calendarEvent"></param>
        /// <returns></returns>
        (ReplyHeader retVal, ulong calendarEventId) SetCalendarEvent(CalendarEvent calendarEvent);

        /// <summary>
        /// Creates a calendar event
        /// </summary>
        /// <param name="calendarEvent"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, ulong calendarEventId)> SetCalendarEventAsync(CalendarEvent calendarEvent);

        /// <summary>
        /// Gets calendar events
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        (ReplyHeader retVal, CalendarEvent[] calendarEvents) GetCalendarEvents(DateTime? fromDate = null,
            DateTime? toDate = null, string searchKey = "");

        /// <summary>
        /// Gets calendar events asynchronously
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, CalendarEvent[] calendarEvents)> GetCalendarEventsAsync(DateTime? fromDate = null,
            DateTime? toDate = null, string searchKey = "");

        /// <summary>
        /// Deletes the specified calendar event
        /// </summary>
        /// <param name="calendarEventId"></param>
        /// <returns></returns>
        ReplyHeader DeleteCalendarEvent(ulong calendarEventId);

        /// <summary>
        /// Deletes the specified calendar event
        /// </summary>
        /// <param name="calendarEventId"></param>
        /// <returns></returns>
        Task<ReplyHeader> DeleteCalendarEventAsync(ulong calendarEventId);
        #endregion //CalendarEvents

        #region SpecialPublicAPI
        /// <summary>
        /// Immediate bind of OTP into a specific serial number.
        /// This procedure does not require that device has 4 remote-capable
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="otp"></param>
        /// <returns></returns>
        (ReplyHeader retVal, bool done) BindOTPImmediate(string serial, string otp);

        /// <summary>
        /// Immediate bind of OTP into a specific serial number.
        /// This procedure does not require that device has 4 remote-capable
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="otp"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, bool done)> BindOTPImmediateAsync(string serial, string otp);

        (ReplyHeader retVal, OTPData otp) CreateOTP();

        /// <summary>
        /// This takes no arguments. The OTPData it returns is distinct from the otp string taken by
        /// BindOTPImmediate.
        /// </summary>
        Task<(ReplyHeader retVal, OTPData otp)> CreateOTPAsync();
        #endregion

        #region SimManagement
        (ReplyHeader retVal, SIM[] sims) SimList();

        /// <summary>
        /// This is the Task form of SimList.
        /// </summary>
        Task<(ReplyHeader retVal, SIM[] sims)> SimListAsync();

        /// <summary>
        /// Every SIM call identifies the card by its ICCID string.
        /// </summary>
        ReplyHeader SimSetInfo(string iccid, string newName);

        /// <summary>
        /// This is the Task form of SimSetInfo.
        /// </summary>
        Task<ReplyHeader> SimSetInfoAsync(string iccid, string newName);

        /// <summary>
        /// This takes only the ICCID. SimCancelContract undoes it.
        /// </summary>
        ReplyHeader SimAcceptContract(string iccid);

        /// <summary>
        /// This is the Task form of SimAcceptContract.
        /// </summary>
        Task<ReplyHeader> SimAcceptContractAsync(string iccid);

        /// <summary>
        /// This is the counterpart of SimAcceptContract.
        /// </summary>
        ReplyHeader SimCancelContract(string iccid);

        /// <summary>
        /// This is the Task form of SimCancelContract.
        /// </summary>
        Task<ReplyHeader> SimCancelContractAsync(string iccid);

        /// <summary>
        /// This takes no user argument, unlike SimBindOwner.
        /// </summary>
        ReplyHeader SimBindInstaller(string iccid);

        /// <summary>
        /// This is the Task form of SimBindInstaller.
        /// </summary>
        Task<ReplyHeader> SimBindInstallerAsync(string iccid);

        /// <summary>
        /// Both a username and the bindToSelf flag are passed. SimCancelBindOwner undoes the
        /// binding.
        /// </summary>
        ReplyHeader SimBindOwner(string iccid, string username, bool bindToSelf);

        /// <summary>
        /// This is the Task form of SimBindOwner.
        /// </summary>
        Task<ReplyHeader> SimBindOwnerAsync(string iccid, string username, bool bindToSelf);

        /// <summary>
        /// This takes only the ICCID and is the counterpart of SimBindOwner.
        /// </summary>
        ReplyHeader SimCancelBindOwner(string iccid);

        /// <summary>
        /// This is the Task form of SimCancelBindOwner.
        /// </summary>
        Task<ReplyHeader> SimCancelBindOwnerAsync(string iccid);
        #endregion //SimManagement

        #region ImeiManagement
        /// <summary>
        /// The info parameter is optional and defaults to null.
        /// </summary>
        ReplyHeader RegisterImei(string imei, string info = null);

        /// <summary>
        /// This is the Task form of RegisterImei.
        /// </summary>
        Task<ReplyHeader> RegisterImeiAsync(string imei, string info = null);

        #endregion //ImeiManagement

        #region Legal
        (ReplyHeader retVal, Legal[] docs) GetDocuments(string context = null, bool includeAccepted = false, string language = null);

        /// <summary>
        /// The context and language filters default to null. By default already-accepted documents
        /// are left out; pass includeAccepted as true to include them.
        /// </summary>
        Task<(ReplyHeader retVal, Legal[] docs)> GetDocumentsAsync(string context = null,
            bool includeAccepted = false, string language = null);

        /// <summary>
        /// The caller must pass an explicit acknowledgement flag, so an accidental call cannot omit
        /// it.
        /// </summary>
        ReplyHeader Debug_ResetDocuments(bool iAcknowledgeThisIsADebugAPICall);

        /// <summary>
        /// This is the Task form, with the same acknowledgement flag.
        /// </summary>
        Task<ReplyHeader> Debug_ResetDocumentsAsync(bool iAcknowledgeThisIsADebugAPICall);

        /// <summary>
        /// The ids are those of Legal entries returned by GetDocuments.
        /// </summary>
        ReplyHeader AcceptDocuments(ulong[] documentIds);

        /// <summary>
        /// This is the Task form of AcceptDocuments.
        /// </summary>
        Task<ReplyHeader> AcceptDocumentsAsync(ulong[] documentIds);

        #endregion //Legal

        #region Installations
        (ReplyHeader retVal, Installation installation) GetInstallation(ulong installationId = 0, ulong[] deviceIds = null);

        /// <summary>
        /// The installationId defaults to 0 and deviceIds to null, so a caller can supply either
        /// one.
        /// </summary>
        Task<(ReplyHeader retVal, Installation installation)> GetInstallationAsync(ulong installationId = 0, ulong[] deviceIds = null);
        #endregion //Installations

        #region FSD
        
        /// <summary>
        /// The device object that blongs to the user whose user token was used for authentication.
        /// </summary>
        /// <param name="deviceId">Id of the System to query</param>
        (ReplyHeader retVal, FireSmokeSystem device) GetFSD(ulong deviceId);

        /// <summary>
        /// The device object that blongs to the user whose user token was used for authentication.
        /// </summary>
        /// <param name="deviceId">Id of the System to query</param>
        Task<(ReplyHeader retVal, FireSmokeSystem device)> GetFSDAsync(ulong deviceId);

        //-------------------- SMART API --------------------

        /// <summary>
        /// Queries the FA100 to get specific status object details. Must be called after latest pooling.
        /// </summary>
        /// <param name="deviceId">Id of the System to query</param>
        (ReplyHeader retVal, FSDStatus status) FA100ReadStatus(ulong deviceId);

        /// <summary>
        /// Queries the FA100 to get specific status object details. Must be called after latest pooling.
        /// </summary>
        /// <param name="deviceId">Id of the System to query</param>
        Task<(ReplyHeader retVal, FSDStatus status)> FA100ReadStatusAsync(ulong deviceId);

        /// <summary>
        /// Add or delete a Detector to Alarm Point binding
        /// </summary>
        /// <param name="addBindings">Array of pair values: detectorId, pointId. E.g.: [[1, 200], [2, 201]]. (1, 200) means bind detector '1' to point '200'</param>
        /// <param name="deleteBindings">Array of pair values: detectorId, pointId. E.g.: [[1, 200], [2, 201]].  (1, 200) means delete detector '1' to point '200'</param>
        ReplyHeader FA100BindPoints(ulong[][] addBindings = null, ulong[][] deleteBindings = null);

        /// <summary>
        /// Add or delete a Detector to Alarm Point binding
        /// </summary>
        /// <param name="addBindings">Array of pair values: detectorId, pointId. E.g.: [[1, 200], [2, 201]]. (1, 200) means bind detector '1' to point '200'</param>
        /// <param name="deleteBindings">Array of pair values: detectorId, pointId. E.g.: [[1, 200], [2, 201]].  (1, 200) means delete detector '1' to point '200'</param>
        Task<ReplyHeader> FA100BindPointsAsync(ulong[][] addBindings = null, ulong[][] deleteBindings = null);

        /// <summary>
        /// Gets the FSD Layout SVG
        /// </summary>
        /// <param name="id">Id of the System to query</param>
        (ReplyHeader retVal, Stream svg) FA100GetLayout(ulong id);

        /// <summary>
        /// Gets the FSD Layout SVG
        /// </summary>
        /// <param name="id">Id of the System to query</param>
        Task<(ReplyHeader retVal, Stream svg)> FA100GetLayoutAsync(ulong id);

        /// <summary>
        /// Write FSD Configuration
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="config">A JSONBase64 encoded configuration file to write into system</param>
        /// <param name="PIN">The installer's PIN</param>
        /// <param name="dryRun">Verifies the status of the system and the sanity of the configuration file</param>
        ReplyHeader FA100WriteConfiguration(ulong deviceId, string config, string PIN, bool dryRun);

        /// <summary>
        /// Write FSD Configuration
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="config">A JSONBase64 encoded configuration file to write into system</param>
        /// <param name="PIN">The installer's PIN</param>
        /// <param name="dryRun">Verifies the status of the system and the sanity of the configuration file</param>
        Task<ReplyHeader> FA100WriteConfigurationAsync(ulong deviceId, string config, string PIN, bool dryRun);

        /// <summary>
        /// Read FSD Configuration
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        (ReplyHeader retVal, string config) FA100ReadConfiguration(ulong deviceId);

        /// <summary>
        /// Read FSD Configuration
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        Task<(ReplyHeader retVal, string config)> FA100ReadConfigurationAsync(ulong deviceId);

        /// <summary>
        /// Perform operation on the System
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="operation">One of operations 'RESET', 'SILENCE', "TEST_DETECTORS_HEAT", "TEST_DETECTORS_SMOKE", "TEST_LINE", "RESTART", 'FAN_ON', "FAN_OFF", 'FAN_AUTO'</param>
        /// <param name="installerPIN">The installer's PIN (mandatory only in case 'operation' == "RESTART")
        /// </param>
        (ReplyHeader retVal, FSD_OperationResponseStatus status) FA100PerformOperation(ulong deviceId, FSD_Operation operation, string installerPIN);

        /// <summary>
        /// Perform operation on the System
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="operation">One of operations 'RESET', 'SILENCE', "TEST_DETECTORS_HEAT", "TEST_DETECTORS_SMOKE", "TEST_LINE", "RESTART", 'FAN_ON', "FAN_OFF", 'FAN_AUTO'</param>
        /// <param name="installerPIN">The installer's PIN (mandatory only in case 'operation' == "RESTART")
        /// </param>
        Task<(ReplyHeader retVal, FSD_OperationResponseStatus status)> FA100PerformOperationAsync(ulong deviceId, FSD_Operation operation, string installerPIN);

        /// <summary>
        /// Gives a speed set point to the cooling fan control
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="rpm">The rotation speed</param>
        ReplyHeader FA100SetFanSpeed(ulong deviceId, int rpm);

        /// <summary>
        /// Gives a speed set point to the cooling fan control
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="rpm">The rotation speed</param>
        Task<ReplyHeader> FA100SetFanSpeedAsync(ulong deviceId, int rpm);

        /// <summary>
        /// Gets the datalog associated to the device
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="detectorId">The detector id to query smoke levels from, otherwise 0 is overall smoke level</param>
        /// <param name="limit">Amount of datalog to query from the device</param>
        /// <param name="lastId">ULID from where to start querying the datalog (excluded)</param>
        /// <param name="startDate">From when to query the datalog</param>
        /// <param name="endDate">Up to when to query the datalog</param>
        (ReplyHeader retVal, FSDDatalogChunk chunk) FA100GetDatalog(ulong deviceId, ulong detectorId, uint limit = 0, string lastId = null, DateTime? startDate = null, DateTime? endDate = null);

        /// <summary>
        /// Gets the datalog associated to the device
        /// </summary>
        /// <param name="deviceId">The FSD system id</param>
        /// <param name="detectorId">The detector id to query smoke levels from, otherwise 0 is overall smoke level</param>
        /// <param name="limit">Amount of datalog to query from the device</param>
        /// <param name="lastId">ULID from where to start querying the datalog (excluded)</param>
        /// <param name="startDate">From when to query the datalog</param>
        /// <param name="endDate">Up to when to query the datalog</param>
        Task<(ReplyHeader retVal, FSDDatalogChunk chunk)> FA100GetDatalogAsync(ulong deviceId,
            ulong detectorId, uint limit = 0, string lastId = null, DateTime? startDate = null, DateTime? endDate = null);

        //-------------------- DIRECT API --------------------

        /// <summary>
        /// Sends a command through the direct channel, thus not passing through the Talmenex Smart Cloud Servers
        /// </summary>
        /// <param name="deviceId">ID of the device the direct command has to be sent over</param>
        /// <param name="address"></param>
        /// <param name="command"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        (ReplyHeader retVal, byte[] serialOutput) FA100SendCommand(ulong deviceId, FSD_Address address, FSD_CommandType command, byte[] payload);

        /// <summary>
        /// Sends a command through the direct channel, thus not passing through the Talmenex Smart Cloud Servers
        /// </summary>
        /// <param name="deviceId">ID of the device the direct command has to be sent over</param>
        /// <param name="address"></param>
        /// <param name="command"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, byte[] serialOutput)> FA100SendCommandAsync(ulong deviceId, FSD_Address address, FSD_CommandType command, byte[] payload);

        /// <summary>
        /// Sends a command through the direct channel, thus not passing through the Talmenex Smart Cloud Servers
        /// </summary>
        /// <param name="deviceId">ID of the device the direct command has to be sent over</param>
        /// <param name="command">The command to send</param>
        /// <returns></returns>
        (ReplyHeader retVal, byte[] serialOutput) FA100SendCommand(ulong deviceId, IFSD_Command command);

        /// <summary>
        /// Sends a command through the direct channel, thus not passing through the Talmenex Smart Cloud Servers
        /// </summary>
        /// <param name="deviceId">ID of the device the direct command has to be sent over</param>
        /// <param name="command">The command to send</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, byte[] serialOutput)> FA100SendCommandAsync(ulong deviceId, IFSD_Command command);

        #endregion

        #region MaintenanceReport
        /// <summary>
        /// Request data for the Maintenance Report in desired format
        /// </summary>
        /// <param name="systemId">The device Id</param>
        /// <param name="type">Generation type</param>
        /// <returns></returns>
        (ReplyHeader retVal, Stream report) GetMaintenanceReport(ulong systemId, FileType type);

        /// <summary>
        /// Request data for the Maintenance Report in desired format
        /// </summary>
        /// <param name="systemId">The device Id</param>
        /// <param name="type">Generation type</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, Stream report)> GetMaintenanceReportAsync(ulong systemId, FileType type);
        #endregion //MaintenanceReport

        #region Logistics
        /// <summary>
        /// Request the available HTML reporting Templates
        /// </summary>
        (ReplyHeader retVal, string[] templates) ListFireDocTemplates();

        /// <summary>
        /// Request the available HTML reporting Templates
        /// </summary>
        Task<(ReplyHeader retVal, string[] templates)> ListFireDocTemplatesAsync();

        /// <summary>
        /// Request the available HTML reporting Templates with all related filenames
        /// </summary>
        (ReplyHeader retVal, Dictionary<string, List<string>> templates) ListFireDocTemplates_WithPath();

        /// <summary>
        /// Request the available HTML reporting Templates with all related filenames
        /// </summary>
        Task<(ReplyHeader retVal, Dictionary<string, List<string>> templates)> ListFireDocTemplates_WithPathAsync();

        /// <summary>
        /// Downloads a template by it's name. Name using format TEMPLATE_NAME/FILE_NAME
        /// </summary>
        /// <param name="template"></param>
        (ReplyHeader retVal, Stream template) GetFireDocTemplate(string template);

        /// <summary>
        /// Downloads a template by it's name. Name using format TEMPLATE_NAME/FILE_NAME
        /// </summary>
        /// <param name="template"></param>
        Task<(ReplyHeader retVal, Stream template)> GetFireDocTemplateAsync(string template);

        /// <summary>
        /// Downloads a template by it's name. Name using format TEMPLATE_NAME/PATH/FILE_NAME
        /// </summary>
        /// <param name="template">TEMPLATE_NAME/PATH/FILE_NAME</param>
        (ReplyHeader retVal, Stream template) GetFireDocTemplate_WithPath(string template);

        /// <summary>
        /// Downloads a template by it's name. Name using format TEMPLATE_NAME/PATH/FILE_NAME
        /// </summary>
        /// <param name="template">TEMPLATE_NAME/PATH/FILE_NAME</param>
        Task<(ReplyHeader retVal, Stream template)> GetFireDocTemplate_WithPathAsync(string template);

        #endregion //Logistics

        #region DiagnosticsData
        /// <summary>
        /// Requests data for a third party Maintenance Report
        /// </summary>
        /// <param name="systemId">The device id</param>
        /// <returns></returns>
        ReplyHeader RequestReport(ulong systemId);

        /// <summary>
        /// Requests data for a third party Maintenance Report
        /// </summary>
        /// <param name="systemId">The device id</param>
        /// <returns></returns>
        Task<ReplyHeader> RequestReportAsync(ulong systemId);
        #endregion //DiagnosticsData

        #region CloudServices

        /// <summary>
        /// Resolve street info from a given address string
        /// </summary>
        /// <param name="address">The address string</param>
        /// <returns></returns>
        (ReplyHeader retVal, GeoInfo geoInfo) ResolveAddress(string address);

        /// <summary>
        /// Resolve street info from a given address string
        /// </summary>
        /// <param name="address">The address string</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, GeoInfo geoInfo)> ResolveAddressAsync(string address);

        #endregion //CloudServices

        #region FireDevice_Maps
        /// <summary>
        /// Gets the remote device plans
        /// </summary>
        /// <param name="systemId">The device system Id</param>
        /// <returns></returns>
        (ReplyHeader retVal, Stream map) GetDeviceMaps(ulong systemId);

        /// <summary>
        /// Gets the remote device plans
        /// </summary>
        /// <param name="systemId">The device system Id</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, Stream map)> GetDeviceMapsAsync(ulong systemId);

        /// <summary>
        /// Gets the remote device ONVIF data
        /// </summary>
        /// <param name="deviceId">The device system Id</param>
        /// <returns></returns>
        (ReplyHeader retVal, Stream data) GetDeviceOnvif(ulong deviceId);

        /// <summary>
        /// Gets the remote device ONVIF data
        /// </summary>
        /// <param name="deviceId">The device system Id</param>
        /// <returns></returns>
        Task<(ReplyHeader retVal, Stream data)> GetDeviceOnvifAsync(ulong deviceId);

        #endregion //FireDevice_Maps

        #region FireUser_Management
        /// <summary>
        /// Asks the device to perform the user binding process
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        ReplyHeader BindUserBegin(ulong deviceId, string username);

        /// <summary>
        /// Asks the device to perform the user binding process
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        Task<ReplyHeader> BindUserBeginAsync(ulong deviceId, string username);

        /// <summary>
        /// Asks the device to perform the user binding process
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        ReplyHeader Fire_BindUserComplete(ulong deviceId, bool cancel = false);

        /// <summary>
        /// Asks the device to perform the user binding process
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        Task<ReplyHeader> Fire_BindUserCompleteAsync(ulong deviceId, bool cancel = false);

        /// <summary>
        /// This is the third step after BindUserBegin and Fire_BindUserComplete, keyed by systemId
        /// rather than deviceId.
        /// </summary>
        ReplyHeader UnbindUser(ulong systemId);

        /// <summary>
        /// This is the Task form of UnbindUser.
        /// </summary>
        Task<ReplyHeader> UnbindUserAsync(ulong systemId);
        #endregion //FireUser_Management

        #region Copybooks
        /// <summary>
        /// Creates a copybook directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="inDrive"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        ReplyHeader NewDirectory(string path, bool inDrive = false, ulong? deviceId = null);

        /// <summary>
        /// Creates a copybook directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="inDrive"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Task<ReplyHeader> NewDirectoryAsync(string path, bool inDrive = false, ulong? deviceId = null);

        /// <summary>
        /// Renames a copybook directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="inDrive"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        ReplyHeader RenameDirectory(string path, string newName, bool inDrive = false, ulong? deviceId = null);

        /// <summary>
        /// Renames a copybook directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="inDrive"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Task<ReplyHeader> RenameDirectoryAsync(string path, string newName, bool inDrive = false, ulong? deviceId = null);

        /// <summary>
        /// Removes a copybook directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="inDrive"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        ReplyHeader DeleteDirectory(string path, bool inDrive = false, ulong? deviceId = null);

        /// <summary>
        /// Removes a copybook directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="inDrive"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Task<ReplyHeader> DeleteDirectoryAsync(string path, bool inDrive = false, ulong? deviceId = null);

        #endregion // Copybooks
        #region WebSocket
        /// <summary>
        /// Posts a generic WS message to client
        /// </summary>
        /// <param name="category"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        ReplyHeader PostWSMessage(string category, object data);

        /// <summary>
        /// Posts a generic WS message to client
        /// </summary>
        /// <param name="category"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        Task<ReplyHeader> PostWSMessageAsync(string category, object data);

        /// <summary>
        /// This returns a plain Task with no result, so a close reports no success value. Compare
        /// WSOpenConnection, which returns a bool.
        /// </summary>
        Task WSCloseConnection();

        /// <summary>
        /// The bool result is the only success signal. IsWSConnected reflects the connection state
        /// afterwards.
        /// </summary>
        Task<bool> WSOpenConnection();

        /// <summary>
        /// This returns a bool rather than a ReplyHeader, as every WS* call here does.
        /// </summary>
        bool WSSendKeepAlive();

        /// <summary>
        /// This is the Task form of WSSendKeepAlive.
        /// </summary>
        Task<bool> WSSendKeepAliveAsync();

        /// <summary>
        /// This sends a raw string. PostWSMessage instead takes a category and an object and
        /// returns a ReplyHeader.
        /// </summary>
        bool WSSendMessage(string message);

        /// <summary>
        /// This is the Task form of WSSendMessage.
        /// </summary>
        Task<bool> WSSendMessageAsync(string message);

        #endregion //WebSocket

        #region AudioManagement
        /// <summary>
        /// Masterl volume, treble, mid and bass are plain ints with no range in the signature. The
        /// localAudio and bypass flags default to false.
        /// </summary>
        ReplyHeader FireWriteAudioSettings(ulong systemId, uint panelId, FireItem item, uint address, AudioSettingsType type,
            int masterVol, int treble, int mid, int bass, bool localAudio = false, bool bypass = false);

        /// <summary>
        /// This is the Task form, with the same defaults as FireWriteAudioSettings.
        /// </summary>
        Task<ReplyHeader> FireWriteAudioSettingsAsync(ulong systemId, uint panelId, FireItem item, uint address, AudioSettingsType type,
            int masterVol, int treble, int mid, int bass, bool localAudio = false, bool bypass = false);

        (ReplyHeader retVal, FireAudioSettings settings) FireReadAudioSettings(ulong systemId, uint panelId, FireItem item, uint address, AudioSettingsType type);

        /// <summary>
        /// This uses the same addressing as FireWriteAudioSettingsAsync, minus the values.
        /// </summary>
        Task<(ReplyHeader retVal, FireAudioSettings settings)> FireReadAudioSettingsAsync(ulong systemId, uint panelId, FireItem item, uint address, AudioSettingsType type);

        (ReplyHeader retVal, bool statusUpdated) FireSetAudioObjectStatus(ulong systemId, uint panelId, FireItem item, uint address, FireObjectOperation operation, FireObjectValue value, short? option = null);

        (ReplyHeader retVal, bool statusUpdated) FireSetAudioObjectStatus(ulong systemId, FireItem item, uint address, FireObjectOperation operation, FireObjectValue value, short? option = null);

        /// <summary>
        /// This takes an explicit panelId, has no FireTarget parameter, and its option defaults to
        /// null.
        /// </summary>
        Task<(ReplyHeader retVal, bool statusUpdated)> FireSetAudioObjectStatusAsync(ulong systemId, uint panelId, FireItem item, uint address, FireObjectOperation operation, FireObjectValue value, short? option = null);

        /// <summary>
        /// This overload omits panelId entirely. Between the two Task overloads only that parameter
        /// differs, so arguments map by position.
        /// </summary>
        Task<(ReplyHeader retVal, bool statusUpdated)> FireSetAudioObjectStatusAsync(ulong systemId, FireItem item, uint address, FireObjectOperation operation, FireObjectValue value, short? option = null);

        (ReplyHeader retVal, Dictionary<uint, EmergencyResult> assignationResult) FireAudioZonesToEmergency(ulong systemId, uint? panelId, EmergencyLevel level, uint[] zones);

        /// <summary>
        /// The panelId is nullable. The result maps each requested zone number to its own
        /// EmergencyResult, so a partial success is visible per zone.
        /// </summary>
        Task<(ReplyHeader retVal, Dictionary<uint, EmergencyResult> assignationResult)> FireAudioZonesToEmergencyAsync(ulong systemId, uint? panelId, EmergencyLevel level,
            uint[] zones);

        (ReplyHeader retVal, bool done) FireAudioEvacStipa(ulong systemId, uint panelId, uint address, uint[] zones);

        /// <summary>
        /// This takes an address and a zone list, and returns a done flag.
        /// </summary>
        Task<(ReplyHeader retVal, bool done)> FireAudioEvacStipaAsync(ulong systemId, uint panelId, uint address, uint[] zones);

        (ReplyHeader retVal, FireAmpDiagnostics ampDiagnostics) FireReadAmpDiagnostics(ulong systemId, uint panelId, uint address);

        /// <summary>
        /// This is the Task form of FireReadAmpDiagnostics.
        /// </summary>
        Task<(ReplyHeader retVal, FireAmpDiagnostics ampDiagnostics)> FireReadAmpDiagnosticsAsync(ulong systemId, uint panelId, uint address);

        (ReplyHeader retVal, bool done) FireAudioChannelRequest(ulong systemId, uint panelId, uint sourceId, uint[] zones, ACROperation operation);

        /// <summary>
        /// The ACROperation parameter selects the action applied to the listed zones for the given
        /// source.
        /// </summary>
        Task<(ReplyHeader retVal, bool done)> FireAudioChannelRequestAsync(ulong systemId, uint panelId, uint sourceId, uint[] zones, ACROperation operation);

        /// <summary>
        /// This takes only systemId. Compare Fire_RequestPoll, which also takes a PollType.
        /// </summary>
        ReplyHeader RequestPollForAudioZonesWithAmps(ulong systemId);

        /// <summary>
        /// This is the Task form of RequestPollForAudioZonesWithAmps.
        /// </summary>
        Task<ReplyHeader> RequestPollForAudioZonesWithAmpsAsync(ulong systemId);
        #endregion //AudioManagement

        #region Settings
        /// <summary>
        /// Gets the user notification settings
        /// </summary>
        /// <returns></returns>
        (ReplyHeader retVal, NotificationSettings settings) GetNotificationSettings();
        /// <summary>
        /// Gets the user notification settings
        /// </summary>
        /// <returns></returns>
        Task<(ReplyHeader retVal, NotificationSettings settings)> GetNotificationSettingsAsync();

        /// <summary>
        /// Sets the user notification settings
        /// </summary>
        ReplyHeader SetNotificationSettings(NotificationSettings notificationSettings);
        /// <summary>
        /// Sets the user notification settings
        /// </summary>
        Task<ReplyHeader> SetNotificationSettingsAsync(NotificationSettings notificationSettings);
        #endregion //Settings

        #region User_Management
        /// <summary>
        /// Fetch user data
        /// </summary>
        /// <returns></returns>
        (ReplyHeader retVal, User user) GetUserInfo();

        /// <summary>
        /// Fetch user data
        /// </summary>
        /// <returns></returns>
        Task<(ReplyHeader retVal, User user)> GetUserInfoAsync();

        /// <summary>
        /// Modify the user properties
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        ReplyHeader SetUserInfo(User user);

        /// <summary>
        /// Modify the user properties
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        Task<ReplyHeader> SetUserInfoAsync(User user);
        #endregion //User_Management
    }
}
