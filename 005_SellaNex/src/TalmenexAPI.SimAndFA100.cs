/*
 * Exposes remote operations as pairs of methods: a blocking method that runs the matching async
 * method on the thread pool and waits for it, and an async method that builds a JObject of named
 * parameters and passes it, with an operation name, to FetchJData, FetchData<T>, FetchDataArray<T>
 * or FetchBinary<T>. Each bool argument goes out as the integer 1 or 0. Each optional reference or
 * nullable argument left null is still added as a key, with a JSON null value. Methods that return
 * only a ReplyHeader take Item1 of FetchJData's tuple and drop any data in the reply. The
 * operations cover user and device binding, directories, legal documents, SIM cards,
 * installations, fire and smoke devices and test reports.
 */
using SellaNex.Data;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Threading.Tasks;

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI, IDisposable
    {
        /// <summary>
        /// GetAwaiter().GetResult() rethrows the task's own exception rather than an
        /// AggregateException, so callers of the blocking wrappers catch the same exception types
        /// as callers of the async methods.
        /// </summary>
        public ReplyHeader                                        BindUserBegin                       (ulong deviceId, string username)                           => Task.Run( async () => await BindUserBeginAsync                       (deviceId, username)                          ).GetAwaiter().GetResult();
        public ReplyHeader                                        Fire_BindUserComplete               (ulong deviceId, bool cancel = false)                       => Task.Run( async () => await Fire_BindUserCompleteAsync               (deviceId, cancel)                            ).GetAwaiter().GetResult();

        /// <summary>
        /// Only the reply header is returned. Any payload FetchJData parses in Item2 is discarded,
        /// so a caller that needs data from this reply has to go through FetchJData directly.
        /// </summary>
        public async Task<ReplyHeader>                             BindUserBeginAsync                 (ulong deviceId, string username)                          => (await FetchJData("BindUserBegin", new JObject() { ["DeviceId"] = deviceId, ["Username"] = username })).Item1;
        /// <summary>
        /// The cancel flag becomes the integer Cancel field: true sends 1 and the default false
        /// sends 0.
        /// </summary>
        public async Task<ReplyHeader>                             Fire_BindUserCompleteAsync         (ulong deviceId, bool cancel = false)                       => (await FetchJData("BindUserComplete", new JObject() { ["DeviceId"] = deviceId, ["Cancel"] = (cancel == true)?1:0 })).Item1;


        /// <summary>
        /// These three blocking wrappers forward every argument unchanged, including the inDrive
        /// and deviceId defaults, so the async methods below alone decide what goes into the
        /// request.
        /// </summary>
        public ReplyHeader                                        NewDirectory                        (string path, bool inDrive = false, ulong? deviceId = null) => Task.Run( async () => await NewDirectoryAsync                      (path, inDrive, deviceId)                     ).GetAwaiter().GetResult();
        public ReplyHeader                                        RenameDirectory                     (string path, string newName, bool inDrive = false, ulong? deviceId = null) => Task.Run(async () => await RenameDirectoryAsync    (path, newName, inDrive, deviceId)            ).GetAwaiter().GetResult();
        public ReplyHeader                                        DeleteDirectory                     (string path, bool inDrive = false, ulong? deviceId = null) => Task.Run(async () => await DeleteDirectoryAsync                   (path, inDrive, deviceId)                     ).GetAwaiter().GetResult();
    
        // CloudAPI
        public async Task<ReplyHeader>                            NewDirectoryAsync                   (string path, bool inDrive=false, ulong? deviceId=null)=> (await FetchJData("NewDirectory", new JObject() { ["Path"] = path, ["Drive"] = (inDrive == true)?1:0, ["DeviceId"] = deviceId })).Item1;
        /// <summary>
        /// Same shape as NewDirectory plus NewName. A null deviceId still adds a DeviceId key, with
        /// a JSON null value, because the nullable ulong converts to a null JValue.
        /// </summary>
        public async Task<ReplyHeader>                            RenameDirectoryAsync                (string path, string newName, bool inDrive=false, ulong? deviceId=null)=> (await FetchJData("RenameDirectory", new JObject() { ["Path"] = path, ["NewName"] = newName, ["Drive"] = (inDrive == true)?1:0, ["DeviceId"] = deviceId })).Item1;
        /// <summary>
        /// Sends exactly the same three fields as NewDirectory and differs only in the operation
        /// name.
        /// </summary>
        public async Task<ReplyHeader>                            DeleteDirectoryAsync                (string path, bool inDrive=false, ulong? deviceId=null) => (await FetchJData("DeleteDirectory", new JObject() { ["Path"] = path, ["Drive"] = (inDrive == true)?1:0, ["DeviceId"] = deviceId })).Item1;


        /// <summary>
        /// The second tuple item is the Legal array built by FetchDataArray; the header carries the
        /// outcome of the call.
        /// </summary>
        public (ReplyHeader, Legal[])                             GetDocuments                        (string context = null, bool includeAccepted = false, string language = null)                         => Task.Run(async () => await GetDocumentsAsync                         (context, includeAccepted, language)                                   ).GetAwaiter().GetResult();
        /// <summary>
        /// These wrappers, and the SIM ones below, also run the async task through Task.Run before
        /// blocking on it, like the other wrappers: under a synchronization context that allows
        /// only one thread, blocking directly can deadlock if the awaited code resumes on the
        /// captured context.
        /// </summary>
        public ReplyHeader                                        AcceptDocuments                     (ulong[] documentIds)                       => Task.Run(async () => await AcceptDocumentsAsync                     (documentIds)).GetAwaiter().GetResult();
        /// <summary>
        /// Because of GetResult, the InvalidOperationException thrown by the async method when the
        /// flag is false reaches the caller unwrapped.
        /// </summary>
        public ReplyHeader                                        Debug_ResetDocuments                (bool iAcknowledgeThisIsADebugAPICall)      => Task.Run(async () => await Debug_ResetDocumentsAsync                (iAcknowledgeThisIsADebugAPICall)).GetAwaiter().GetResult();
        
        /// <summary>
        /// Context and Language go out as JSON nulls when omitted. IncludeAccepted is 1 or 0.
        /// Nothing is filtered or sorted on this side; the array is whatever FetchDataArray
        /// returns.
        /// </summary>
        public async Task<(ReplyHeader, Legal[])>                 GetDocumentsAsync                      (string context=null, bool includeAccepted=false, string language=null)                        => await FetchDataArray<Legal>                              ("GetDocuments", new JObject() { ["Context"] = context, ["IncludeAccepted"] = (includeAccepted == true)?1:0, ["Language"] = language });
        /// <summary>
        /// The cast to object selects JArray's single-content constructor. Json.NET expands
        /// enumerable content into one element per item, so ids {5, 9} become the JSON array [5,
        /// 9]. A null array sends DocumentIds as a JSON null.
        /// </summary>
        public async Task<ReplyHeader>                            AcceptDocumentsAsync                 (ulong[] documentIds)                       => (await FetchJData                                   ("AcceptDocuments", new JObject() { ["DocumentIds"] = (documentIds != null)?new JArray((object)documentIds):null })).Item1;
        /// <summary>
        /// With the flag false the method throws before any request is made. With it true,
        /// ResetDocuments is sent with a null parameter object.
        /// </summary>
        public async Task<ReplyHeader>                            Debug_ResetDocumentsAsync               (bool iAcknowledgeThisIsADebugAPICall)      => (iAcknowledgeThisIsADebugAPICall)?((await FetchJData   ("ResetDocuments", null                     )).Item1):throw new InvalidOperationException("Debug API call not allowed");
        
        /// <summary>
        /// The SIM and IMEI blocking wrappers all follow the same pattern: forward the arguments to
        /// the async counterpart on the thread pool and block for its result.
        /// </summary>
        public (ReplyHeader, SIM[])                               SimList                             ()=> Task.Run(async () => await SimListAsync                                             ()).GetAwaiter().GetResult();
        public ReplyHeader                                        SimSetInfo                          (string iccid, string newName)              => Task.Run(async () => await SimSetInfoAsync                          (iccid, newName)).GetAwaiter().GetResult();
        public ReplyHeader                                        SimAcceptContract                   (string iccid)                              => Task.Run(async () => await SimAcceptContractAsync                   (iccid)).GetAwaiter().GetResult();
        public ReplyHeader                                        SimCancelContract                   (string iccid)                              => Task.Run(async () => await SimCancelContractAsync                   (iccid)).GetAwaiter().GetResult();
        public ReplyHeader                                        SimBindInstaller                    (string iccid)                              => Task.Run(async () => await SimBindInstallerAsync                    (iccid)).GetAwaiter().GetResult();
        public ReplyHeader                                        SimBindOwner                        (string iccid, string username, bool bindToSelf)    => Task.Run(async () => await SimBindOwnerAsync                        (iccid, username, bindToSelf))   .GetAwaiter().GetResult();
        public ReplyHeader                                        SimCancelBindOwner                  (string iccid)                              => Task.Run(async () => await SimCancelBindOwnerAsync                  (iccid)).GetAwaiter().GetResult();
        public ReplyHeader                                        RegisterImei                        (string imei, string info=null)            => Task.Run(async () => await RegisterImeiAsync                        (imei, info))    .GetAwaiter().GetResult();

        /// <summary>
        /// SimList sends no parameter object at all (null) and returns the SIM array that
        /// FetchDataArray builds from the reply.
        /// </summary>
        public async Task<(ReplyHeader, SIM[])>                   SimListAsync                        ()=> await FetchDataArray<SIM> ("SimList"             , null);
        /// <summary>
        /// The SIM is picked by its ICCID string. The new name goes under Name; a null name is sent
        /// as a JSON null rather than being rejected here.
        /// </summary>
        public async Task<ReplyHeader>                            SimSetInfoAsync                     (string iccid, string newName)              => (await FetchJData ("SimSetInfo"          , new JObject() { ["Iccid"] = iccid, ["Name"] = newName })).Item1;
        /// <summary>
        /// SimAcceptContract, SimCancelContract, SimBindInstaller and SimCancelBindOwner send the
        /// same single Iccid field and differ only in the operation name.
        /// </summary>
        public async Task<ReplyHeader>                            SimAcceptContractAsync              (string iccid)                              => (await FetchJData ("SimAcceptContract"   , new JObject() { ["Iccid"] = iccid }                    )).Item1;
        public async Task<ReplyHeader>                            SimCancelContractAsync              (string iccid)                              => (await FetchJData ("SimCancelContract"   , new JObject() { ["Iccid"] = iccid }                    )).Item1;
        public async Task<ReplyHeader>                            SimBindInstallerAsync               (string iccid)                              => (await FetchJData ("SimBindInstaller"    , new JObject() { ["Iccid"] = iccid }                    )).Item1;
        /// <summary>
        /// Username is sent even when bindToSelf is true. BindToSelf goes out as 1 or 0, and any
        /// reconciliation of the two is left to the remote side.
        /// </summary>
        public async Task<ReplyHeader>                            SimBindOwnerAsync                   (string iccid, string username, bool bindToSelf)    => (await FetchJData ("SimBindOwner"        , new JObject() { ["Iccid"] = iccid, ["Username"] = username, ["BindToSelf"] = (bindToSelf == true)?1:0 })).Item1;
        public async Task<ReplyHeader>                            SimCancelBindOwnerAsync             (string iccid)                              => (await FetchJData ("SimCancelBindOwner"  , new JObject() { ["Iccid"] = iccid }                    )).Item1;
        /// <summary>
        /// Info defaults to null and is then sent as a JSON null key, not omitted.
        /// </summary>
        public async Task<ReplyHeader>                            RegisterImeiAsync                   (string imei, string info=null)             => (await FetchJData ("RegisterImei"        , new JObject() { ["Imei"] = imei, ["Info"] = info })).Item1;

        /// <summary>
        /// Returns the header together with the bool read from the reply. When the call fails, the
        /// bool carries whatever FetchData yields.
        /// </summary>
        public (ReplyHeader, bool)                                BindOTPImmediate                    (string serial, string otp) => Task.Run(async () => await BindOTPImmediateAsync (serial, otp)).GetAwaiter().GetResult();
        /// <summary>
        /// immediate is set and dataRootToken points at Data.HasUsers, so the bool result is read
        /// from that nested token of the reply rather than from Data itself.
        /// </summary>
        public async Task<(ReplyHeader, bool)>                    BindOTPImmediateAsync               (string serial, string otp) => await FetchData<bool> ("BindOTPImmediate", new JObject() { ["Serial"] = serial, ["OTP"] = otp }, immediate: true, dataRootToken: "Data.HasUsers");








        /// <summary>
        /// Both defaults pass through unchanged: installationId 0 and a null deviceIds array reach
        /// GetInstallationAsync as is.
        /// </summary>
        public (ReplyHeader, Installation)                        GetInstallation                     (ulong installationId = 0, ulong[] deviceIds = null) =>      Task.Run(async () => await GetInstallationAsync                (installationId, deviceIds)).GetAwaiter().GetResult();

        /// <summary>
        /// An installationId of 0 is the default, sent as is. With no deviceIds, the field goes out
        /// as a JSON null. The bare false here is the initializingMethod argument.
        /// </summary>
        public async Task<(ReplyHeader, Installation)>            GetInstallationAsync                (ulong installationId = 0, ulong[] deviceIds = null) => await FetchData<Installation>("GetInstallation"         , new JObject() { ["InstallationId"] = installationId, ["DeviceIds"] = (deviceIds != null)? new JArray((object)deviceIds):null }, false);





        /// <summary>
        /// GetFSD sends only DeviceId and returns the FireSmokeSystem deserialized by FetchData.
        /// </summary>
        public (ReplyHeader, FireSmokeSystem)                        GetFSD               (ulong deviceId) => Task.Run(async () => await GetFSDAsync                 (deviceId)       ).GetAwaiter().GetResult();
        public async Task<(ReplyHeader, FireSmokeSystem)>            GetFSDAsync          (ulong deviceId)                                    => await FetchData<FireSmokeSystem> ("GetFSD"          , new JObject() { ["DeviceId"] = deviceId });

        /// <summary>
        /// The FA100 blocking wrappers below mirror their async counterparts argument for argument.
        /// The second FA100SendCommand overload unpacks an IFSD_Command into address, command and
        /// serialized payload.
        /// </summary>
        public (ReplyHeader, FSDStatus)                              FA100ReadStatus                   (ulong deviceId)=> Task.Run(async () => await FA100ReadStatusAsync               (deviceId)).GetAwaiter().GetResult();
        public ReplyHeader                                           FA100BindPoints                   (ulong[][] addBindings = null, ulong[][] deleteBindings = null) => Task.Run(async () => await FA100BindPointsAsync       (addBindings, deleteBindings)).GetAwaiter().GetResult();
        /// <summary>
        /// The id parameter is sent under the DeviceId key, as in the async method.
        /// </summary>
        public (ReplyHeader, Stream)                                 FA100GetLayout                    (ulong id)=> Task.Run(async () => await FA100GetLayoutAsync                (id)).GetAwaiter().GetResult();
        public ReplyHeader                                           FA100WriteConfiguration           (ulong deviceId, string config, string PIN, bool dryRun) => Task.Run(async () => await FA100WriteConfigurationAsync          (deviceId,config,PIN, dryRun)).GetAwaiter().GetResult();
        public (ReplyHeader, string)                                 FA100ReadConfiguration            (ulong deviceId)=> Task.Run(async () => await FA100ReadConfigurationAsync          (deviceId)).GetAwaiter().GetResult();
        /// <summary>
        /// The operation enum and the installer PIN are passed through unchanged; conversion to the
        /// wire value happens in FA100PerformOperationAsync.
        /// </summary>
        public (ReplyHeader, FSD_OperationResponseStatus)            FA100PerformOperation             (ulong deviceId, FSD_Operation operation, string installerPIN)=> Task.Run(async () => await FA100PerformOperationAsync(deviceId, operation, installerPIN)).GetAwaiter().GetResult();
        public ReplyHeader                                           FA100SetFanSpeed                  (ulong deviceId, int rpm    ) => Task.Run(async () => await FA100SetFanSpeedAsync             (deviceId, rpm))    .GetAwaiter().GetResult();
        public (ReplyHeader, FSDDatalogChunk)                        FA100GetDatalog                   (ulong deviceId, ulong detectorId, uint limit=0, string lastId=null, DateTime? startDate=null, DateTime? endDate=null) => Task.Run(async () => await FA100GetDatalogAsync         (deviceId, detectorId, limit,lastId, startDate, endDate)).GetAwaiter().GetResult();
        public (ReplyHeader, byte[])                                 FA100SendCommand                  (ulong deviceId, FSD_Address address, FSD_CommandType command, byte[] payload) => Task.Run(async () => await FA100SendCommandAsync     (deviceId, address, command,payload)).GetAwaiter().GetResult();
        /// <summary>
        /// command.Serialize() runs inside the thread-pool lambda, so any exception it throws
        /// surfaces through GetResult like a request failure.
        /// </summary>
        public (ReplyHeader, byte[])                                 FA100SendCommand                  (ulong deviceId, IFSD_Command command) => Task.Run(async () => await FA100SendCommandAsync     (deviceId, command.Address, command.Command, command.Serialize())).GetAwaiter().GetResult();

        /// <summary>
        /// Reads the status with default FetchData options, unlike the configuration read, which
        /// sets immediate, the Data root token and a 60 second limit.
        /// </summary>
        public async Task<(ReplyHeader, FSDStatus)>                  FA100ReadStatusAsync              (ulong deviceId)                            => await FetchData<FSDStatus>   ("FA100ReadStatus"          , new JObject() { ["DeviceId"] = deviceId });
        /// <summary>
        /// ToNestedJArray is
        /// called on either array even when it is null, so its handling of null decides what Add
        /// and Del carry.
        /// </summary>
        public async Task<ReplyHeader>                               FA100BindPointsAsync              (ulong[][] addBindings = null, ulong[][] deleteBindings = null) => (await FetchJData("FA100BindPoints"            , new JObject() { ["Add"] = addBindings.ToNestedJArray(), ["Del"] = deleteBindings.ToNestedJArray() })).Item1;
        /// <summary>
        /// The layout comes back as a Stream through FetchBinary instead of a JSON parse. The id
        /// argument goes out under the DeviceId key.
        /// </summary>
        public async Task<(ReplyHeader, Stream)>                     FA100GetLayoutAsync               (ulong id)                                  => await FetchBinary<Stream> ("FA100GetLayout"           , new JObject() { ["DeviceId"] = id });
        /// <summary>
        /// Writing a configuration gets a 60 second request limit and passes null for the download
        /// limit. With dryRun set, Dryrun goes out as 1 instead of 0.
        /// </summary>
        public async Task<ReplyHeader>                               FA100WriteConfigurationAsync      (ulong deviceId, string config, string PIN, bool dryRun) => (await FetchJData("FA100WriteConfiguration"  , new JObject() { ["DeviceId"] = deviceId, ["PIN"] = PIN, ["Dryrun"] = (dryRun == true) ? 1 : 0, ["Config"] = config }, alternativeTimeout: 60, downloadTimeout: null)).Item1;
        /// <summary>
        /// The configuration is read as the string found at Data. It shares the 60
        /// second request limit used by the write.
        /// </summary>
        public async Task<(ReplyHeader, string)>                     FA100ReadConfigurationAsync       (ulong deviceId)                            => await FetchData<string>   ("FA100ReadConfiguration"  , new JObject() { ["DeviceId"] = deviceId }, immediate: true, dataRootToken: "Data", alternativeTimeout: 60);
        /// <summary>
        /// The operation enum is sent as its integer value and the installer PIN under PIN. The
        /// reply is read into FSD_OperationResponseStatus.
        /// </summary>
        public async Task<(ReplyHeader, FSD_OperationResponseStatus)>FA100PerformOperationAsync        (ulong deviceId, FSD_Operation operation, string installerPIN) => await FetchData<FSD_OperationResponseStatus>("FA100PerformOperation"     , new JObject() { ["DeviceId"] = deviceId, ["Operation"] = (int)operation, ["PIN"] = installerPIN });
        /// <summary>
        /// The rpm value is sent as is under RPM; no range check or clamping happens here.
        /// </summary>
        public async Task<ReplyHeader>                               FA100SetFanSpeedAsync             (ulong deviceId, int rpm)                   => (await FetchJData("FA100SetFanSpeed"          , new JObject() { ["DeviceId"] = deviceId, ["RPM"] = rpm })).Item1;
        /// <summary>
        /// All six fields are always present. Limit 0 is sent as 0, and a null lastId, startDate or
        /// endDate becomes a JSON null.
        /// </summary>
        public async Task<(ReplyHeader, FSDDatalogChunk)>            FA100GetDatalogAsync              (ulong deviceId, ulong detectorId, uint limit = 0, string lastId=null, DateTime? startDate = null, DateTime? endDate = null) => await FetchData<FSDDatalogChunk>("FA100GetDatalog", new JObject() { ["DeviceId"] = deviceId, ["DetectorId"] = detectorId, ["Limit"] = limit, ["LastId"] = lastId, ["StartDate"] = startDate, ["EndDate"] = endDate });
        /// <summary>
        /// Address and command are cast to byte before int, so only their low eight bits are sent;
        /// a value of 0x1A5 would go out as 165. A null payload becomes an empty array and so an
        /// empty Base64 string; payload {0x01, 0x02} becomes "AQI=". The string read from the Data
        /// token goes to ConvertB64ToByteReply, which produces the byte array of the result.
        /// </summary>
        public async Task<(ReplyHeader, byte[])>                     FA100SendCommandAsync             (ulong deviceId, FSD_Address address, FSD_CommandType command, byte[] payload) => ConvertB64ToByteReply(await FetchData<string>("FA100SendCommand", new JObject() { ["DeviceId"] = deviceId, ["Address"] = (int)(byte)address, ["Command"] = (int)(byte)command, ["Data"] = Convert.ToBase64String((payload != null)?payload:new byte[0]) }, false, true, false, Endpoint.REST, true, null, "Data", -1d, null, true));
        /// <summary>
        /// Delegates to the explicit overload, so both paths build the same request.
        /// command.Serialize() runs before that call.
        /// </summary>
        public async Task<(ReplyHeader, byte[])>                     FA100SendCommandAsync             (ulong deviceId, IFSD_Command command) => await FA100SendCommandAsync(deviceId, command.Address, command.Command, command.Serialize());





        /// <summary>
        /// Forwards every argument, including a null creationDate and the optional linkedItemUId,
        /// to CreateTestReportAsync.
        /// </summary>
        public (ReplyHeader, ulong)                                  CreateTestReport                (ulong deviceId, string report, string name, string description, ReportType type, DateTime? creationDate, ulong? linkedItemUId = null) => Task.Run(async () => await CreateTestReportAsync(deviceId, report, name, description, type, creationDate, linkedItemUId)).GetAwaiter().GetResult();
        /// <summary>
        /// The report string is parsed with JObject.Parse before anything is sent, so text that is
        /// not a JSON object throws there. ToStringTuple is evaluated twice: Item1 fills Type and
        /// Item2 fills SubType. The creation date goes through ToCloudUTCTimeString. The returned
        /// ulong is read from the Data token.
        /// </summary>
        public async Task<(ReplyHeader, ulong)>                      CreateTestReportAsync           (ulong deviceId, string report, string name, string description, ReportType type, DateTime? creationDate, ulong? linkedItemUId = null) => await FetchData<ulong>("CreateTestReport", new JObject() { ["DeviceId"] = deviceId, ["Report"] = JObject.Parse(report), ["Name"] = name, ["Description"] = description, ["Type"] = type.ToStringTuple().Item1, ["SubType"] = type.ToStringTuple().Item2, ["CreationDate"] = creationDate.ToCloudUTCTimeString(), ["LinkedItemUId"] = linkedItemUId }, false, true, false, Endpoint.REST, true, null, "Data", 60d, null, true);
        /// <summary>
        /// Deleting needs only the report id; the result is just the header of the DeleteTestReport
        /// call.
        /// </summary>
        public ReplyHeader                                           DeleteTestReport                (ulong reportId) => Task.Run(async () => await DeleteTestReportAsync(reportId)).GetAwaiter().GetResult();
        public async Task<ReplyHeader>                               DeleteTestReportAsync           (ulong reportId) => (await FetchJData("DeleteTestReport", new JObject() { ["ReportId"] = reportId })).Item1;
        public (ReplyHeader, GenericReport[])                        GetTestReports                  (ulong deviceId, ReportType? type = null, DateTime? startDate = null, DateTime? endDate = null, Tristate @readonly = Tristate.UNDEFINED, bool reverse = false) => Task.Run(async () => await GetTestReportsAsync(deviceId, type, startDate, endDate, @readonly, reverse)).GetAwaiter().GetResult();
    }
}
