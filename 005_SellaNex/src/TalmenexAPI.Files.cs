using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SellaNex.Data;
/// The documentation do not suggest url-encoding any parameter.

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI
    {
        /// <summary>
        /// Synchronously equivalent to <see cref="ListFilesFSInfoAsync"> ListFilesFSInfoAsync </see>
        /// </summary>
        public (ReplyHeader, ConfigurationFSInfo) ListFilesFSInfo(string path = "/", string search = null, ulong[] ids = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
        { return Task.Run(async () => { return await ListFilesFSInfoAsync(path, search, ids, shared, inDrive, deviceId, userVisible); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Get a list of all files and folder in the specified path.<p/>
        /// The list is returned as an object line
        /// <code>                      
        /// ConfigurationHead.Name =  ".."  if it is a folder
        /// ConfigurationHead.Name =  "."   if it is the current folder
        /// ConfigurationHead.Name =  "name"     if it is a file
        /// ConfigurationHead.Size =  -1    if it is a folder
        /// ConfigurationHead.Size =  -2    if it is a service node (e.g. USR001)
        /// </code>
        /// </summary><param name="path">Folders are delimited by /. Symbols <c>.</c> and <c>..</c> are supported.</param>
        /// <param name="search">string containing substring to include in the final file list (not case sensitive; optional).</param>
        /// <param name="ids">Fetch results for speciffic files in the array </param>
        /// <param name="shared">Set to <see cref="Tristate.TRUE">Tristate.TRUE</see> to only ListFilesFSInfo files that have beeen shared by another user with your account, set to <see cref="Tristate.FALSE">Tristate.FALSE</see> to only ListFilesFSInfo files you shared with other users, all files otherwise. Only valid while in the root path (<c>/</c>).</param>
        /// <param name="inDrive">Set to true to only ListFilesFSInfo files contained in the given device's storage area.</param>
        /// <param name="deviceId">Specifies the device on which to ListFilesFSInfo files; <c>0</c> for your account's storage.</param>
        /// <param name="userVisible">
        /// If the value is true only get the files that are visible by supervisor user of the customer.
        /// defalt value is 'undefined', whitch mean no matter for supervisorsall files will be returned
        /// alias for <see cref="ConfigurationHead.UserVisible"> </see>
        /// </param>
        /// <returns>(ReplyHeader, <see cref="ConfigurationFSInfo"> ConfigurationFSInfo </see>)</returns>
        public async Task<(ReplyHeader, ConfigurationFSInfo)> ListFilesFSInfoAsync(string path = "/", string search = null, ulong[] ids = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, ulong? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
        {
            // The (object) cast makes the JArray constructor take the whole array as one content
            // argument, which it then expands into one element per id, e.g. {3, 7} becomes [3,7].
            // A null ids array sends a null "Ids" token, and a null deviceId sends a null
            // "DeviceId".
            return await FetchData<ConfigurationFSInfo>("ListFiles", new JObject() {
                {"Mode",       1 },
                {"Path",       path},    // Folders are delimited by /. Symbols "." and ".." are supported.*/
                {"Search",     search}, // string containing substring to include in the final file list (not case sensitive).*/
                {"Ids",        ids!=null ? new JArray((object)ids) : null},
                {"Shared",     (int)shared}, // Set to 1 to only ListFilesFSInfo files that have beeen shared by another user with your account (Set to 0 to only ListFilesFSInfo files you shared with other users, all files otherwise. Only valid while in the root path (/)).*/
                {"Drive",      inDrive ?1:0}, // 0 - Set to 1 to only ListFilesFSInfo files contained in the given device's storage area.*/
                {"DeviceId",   deviceId}, // 0 - Specifies the device on which to ListFilesFSInfo files; 0 for your account's storage.*/
                {"UserVisible", (int)userVisible}}).ConfigureAwait(false);
        }

        /// <summary> 
        /// Synchronous equivalent to <see cref="SaveConfigurationAsync">SaveConfigurationAsync</see>
        /// </summary>
        public (ReplyHeader, ulong) SaveConfiguration (System.IO.Stream file, string name, string info, string path = "/", bool shared = false, bool useDrive = false)
        { return Task.Run(async () => { return await SaveConfigurationAsync(file, name, info, path, shared, useDrive); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Save a file to the server's hard drive. The file name must be provided seaparately. A filesystem
        /// quota exists for <see cref="ConfigurationFSInfo">ConfigurationFSInfo.MaxBytes</see> in which files 
        /// can be saved. To check the filesystem quota call <see cref="GetConfigurationQuotaUsage">GetConfigurationQuotaUsage()</see>. 
        /// A <see cref="ReplyHeader">ReplyHeader.ErrorCode</see> of 2 or 6 is expected if the action
        /// is denied due to quota being reached. As the final step to the copying process <see cref="MoveConfiguration">MoveConfiguration(id, path)</see> must be called.
        /// </summary>
        /// <param name="file">file redable stream to the file that needs to be uploaded</param>
        /// <param name="name">file name identified in the <paramref name="file">file</paramref> stream. The name must be provided seaparately.</param>
        /// <param name="info">Additional information that you want to add</param>
        /// <param name="shared">
        /// if true it will be visible by all the employees and supervisor of the customer even if it will not appear in was root <c>/</c>. 
        /// To retrive <c>SaveConfigurationAsync</c>/span> files call <see cref="ListFilesFSInfo(string, string, ulong[], Tristate, bool, ulong?, Tristate)">ListFilesFSInfo(. . ., userVisible:Tristate.TRUE))</see>.
        /// </param>
        /// <param name="useDrive">Set to 1 to save the configuration in the given device's storage area.</param>
        /// <returns> (ReplyHeader, <see cref="uint">ulong </see> systemId)</returns>
        public async Task<(ReplyHeader, ulong)> SaveConfigurationAsync (System.IO.Stream file, string name, string info, string path="/", bool shared=false, bool useDrive=false)
        {
            // The file bytes travel as multipart form data under the given name, and the JObject
            // carries only the metadata. Shared and Drive are sent as 1 or 0, not as JSON
            // booleans.
            return await FetchData<ulong>("SaveConfiguration",
                new JObject() {
                    { "Name",    name    }, // max 64 chars 
                    { "Info",    info    }, // max 255 check
                    { "Path",    path    }, // "/" folders are delimited by /.
                    { "Shared",  shared ?1:0  },// if true it will be visible by all the employees and supervisor of the customer even if it will not appear in was root /. To retrive SaveConfigurationAsync/span> files call ListFilesFSInfo(path, search, ids, shared = Tristate.TRUE) 
                    { "Drive",   useDrive ?1:0}
                }, false, true, false, Endpoint.DATA, false, GetMultipartFormDataContent(file, name)).ConfigureAwait(false);
         }
        /// Synchronous equivalent to; <see cref="SaveConfigurationInDeviceAsync">SaveConfigurationInDeviceAsync</see>
        public (ReplyHeader, ulong) SaveConfigurationInDevice (ulong deviceId, System.IO.Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false) {
            // Task.Run runs the async body on a pool thread, so blocking here does not wait on a
            // captured synchronization context. GetAwaiter().GetResult() rethrows the original
            // exception rather than an AggregateException. Every synchronous wrapper in this file
            // uses the same pattern.
            return Task.Run(async () => { return await SaveConfigurationInDeviceAsync(deviceId, file, name, info, path, useDrive, isVisibleBySupervisors); }).GetAwaiter().GetResult(); 
        }
        /// <summary>
        /// To save a file in the storage area of a specific device you must set
        /// <paramref name="deviceId"/> to the id of the device. This file will
        /// appear in "/USRxxx/ * " folders in the web API.
        /// </summary>
        /// <param name="isVisibleBySupervisors">
        /// if true it will be visible by the supervisor of the customer even if it will not appear in the root <c>/</c>.
        /// To retrive espacially these kind of files call <see cref="ListFilesFSInfo(string, string, ulong[], Tristate, bool, ulong?, Tristate)">ListFilesFSInfo(. . ., userVisible:Tristate.TRUE))</see>.
        /// </param>
        public async Task<(ReplyHeader, ulong)> SaveConfigurationInDeviceAsync (ulong deviceId, System.IO.Stream file, string name, string info, string path="/", bool useDrive=false, bool isVisibleBySupervisors = false) 
        {
            // Uses the same "SaveConfiguration" command as SaveConfigurationAsync. This variant
            // sends DeviceId and UserVisible and no Shared field.
            return await FetchData<ulong>("SaveConfiguration", new JObject() {
                {"Name",         name},
                {"Info",         info},
                {"Path",         path},
                {"DeviceId",     deviceId},
                {"Drive",        useDrive ?1:0},
                {"UserVisible",  isVisibleBySupervisors?1:0}}, false, true, false, Endpoint.DATA, false, GetMultipartFormDataContent(file, name)).ConfigureAwait(false); 
        }
        /// Synchronous equivalent to; <see cref="SaveFileAsync">SaveFileAsync</see>
        public(ReplyHeader, ulong) SaveFile(System.IO.Stream file, string name, string info, string path="/", bool shared=false, bool useDrive=false) {
            return Task.Run(async () => { return await SaveFileAsync(file, name, info, path, shared, useDrive); }).GetAwaiter().GetResult(); 
        }
        /// <summary>
        /// Save a configuration file to the server's filesystem. The file name must be provided seaparately. A filesystem
        /// quota exists for 20 MBs in which configuration files can be saved. To check the filesystem quota call <c>GetConfigurationQuotaUsage</c>, 
        /// a return code of 6 is expected if the action is denied due to quota being reached.
        /// </summary>
        /// <param name="file">file redable stream to the file that needs to be uploaded</param>
        /// <param name="name">file name identified in the <paramref name="file">file</paramref> stream. The name must be provided seaparately.</param>
        /// <param name="info">Additional information that you want to add</param>
        /// <param name="shared">
        /// if true it will be visible by all the employees and supervisor of the customer even if it will not appear in was root <c>/</c>. 
        /// To retrive <c>SaveFileAsync</c> files call <see cref="ListFilesFSInfo(string, string, ulong[], Tristate, bool, ulong?, Tristate)">ListFilesFSInfo(. . ., userVisible:Tristate.TRUE))</see>.
        /// </param>
        /// <param name="useDrive">Set to 1 to save the configuration in the given device's storage area.</param>
        /// <returns> (ReplyHeader, <see cref="uint">ulong </see> fileId)</returns>
        public async Task<(ReplyHeader, ulong)> SaveFileAsync(System.IO.Stream file, string name, string info, string path = "/", bool shared = false, bool useDrive = false)
        {
            return await FetchData<ulong>("SaveFile", new JObject() {
                {"Name",   name},
                {"Info",   info},
                {"Path",   path},
                {"Shared", shared ? 1:0},                
                {"Drive", useDrive?1:0}}, false, true, false, Endpoint.DATA, false, GetMultipartFormDataContent(file, name)).ConfigureAwait(false);
        }
        /// Synchronous equivalent to; <see cref="SaveFileInDeviceAsync">SaveFileInDeviceAsync</see>
        public (ReplyHeader, ulong) SaveFileInDevice (ulong deviceId, System.IO.Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false) {
            return Task.Run(async () => { return await SaveFileInDeviceAsync(deviceId, file, name, info, path, useDrive, isVisibleBySupervisors); }).GetAwaiter().GetResult(); 
        }
        /// To save a file in the storage area of a specific device you must set
        /// <paramref name="deviceId"/> to the id of the device. This file will
        /// appear in "/USRxxx/ * " folders in the web API.
        /// <param name="isVisibleBySupervisors">
        /// if true it will be visible by the supervisor of the customer even if it will not appear in the root <c>/</c>.
        /// To retrive espacially these kind of files call <see cref="ListFilesFSInfo(string, string, ulong[], Tristate, bool, ulong?, Tristate)">ListFilesFSInfo(. . ., userVisible:Tristate.TRUE))</see>.
        /// </param>
        public async Task<(ReplyHeader, ulong)> SaveFileInDeviceAsync(ulong deviceId, System.IO.Stream file, string name, string info, string path = "/", bool useDrive = false, bool isVisibleBySupervisors = false) 
        {
            // Uses the same "SaveFile" command as SaveFileAsync. This variant adds DeviceId and
            // UserVisible and drops Shared.
            return await FetchData<ulong>("SaveFile", new JObject() { 
                { "Name",       name},
                { "Info",       info},
                { "Path",       path},
                { "DeviceId",   deviceId},
                { "Drive",      useDrive?1:0},
                { "UserVisible", isVisibleBySupervisors?1:0}}, false, true, false, Endpoint.DATA, false, GetMultipartFormDataContent(file, name)).ConfigureAwait(false); 
        }
        /// <summary> Synchronous equivalent to <see cref="DeleteConfigurationAsync">DeleteConfigurationAsync</see></summary>
        public ReplyHeader DeleteConfiguration (ulong id) 
        { return Task.Run(async () => { return await DeleteConfigurationAsync(id); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Delete a configuration file from the server's hard drive
        /// </summary><param name="id">File identifier</param>
        /// <returns>reply header</returns>
        public async Task<ReplyHeader> DeleteConfigurationAsync (ulong id)  {
            // Only the reply header is kept. Any payload in the reply is discarded.
            return (await FetchJData("DeleteConfiguration", new JObject() {
                { "Id",       id}})).Item1;
        }
        /// <summary> Synchronous equivalent to <see cref="DeleteFileAsync">DeleteFileAsync</see></summary>
        public ReplyHeader DeleteFile(ulong id)
        { return Task.Run(async () => { return await DeleteFileAsync(id); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Delete a file from the server's hard drive or in the storage area of a specific device
        /// </summary><param name="id">File identifier</param>
        /// <returns>reply header</returns>
        public async Task<ReplyHeader> DeleteFileAsync(ulong id)
        {
            return (await FetchJData("DeleteFile", new JObject() {
                { "Id",       id}})).Item1;
        }
        /// <summary>synchronous equivalent of <see cref="GetConfigurationAsync">GetConfigurationAsync</see></summary>
        public (ReplyHeader, System.IO.Stream) GetConfiguration (ulong id)
        { return Task.Run(async () => { return await GetConfigurationAsync(id); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Get a configuration file from the server's filesystem.
        /// </summary><param name="id">id of the file</param>
        /// <returns> (ReplyHeader, <see cref="System.IO.Stream"> Stream</see>)</returns>
        public async Task<(ReplyHeader, System.IO.Stream)> GetConfigurationAsync (ulong id) {
            // Mode 1 on "GetConfiguration" returns the file content as a stream. Mode 2 in
            // GetConfigurationInfoAsync returns the metadata instead.
            return await FetchBinary<object>("GetConfiguration", new JObject() {
                {"Id",   id},
                {"Mode", 1 }}).ConfigureAwait(false); }
        /// <summary>
        /// synchronous equivalent of <see cref="GetConfigurationInfoAsync">GetConfigurationInfoAsync</see>
        /// </summary>
        public (ReplyHeader, ConfigurationHead) GetConfigurationInfo (ulong id) 
        { return Task.Run(async () => { return await GetConfigurationInfoAsync(id); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Gets a configuration file object from the server's filesystem.
        /// </summary><param name="id">id of the file</param>
        /// <returns> (ReplyHeader, <see cref="ConfigurationHead"> ConfigurationHead</see>)</returns>
        public async Task<(ReplyHeader, ConfigurationHead)> GetConfigurationInfoAsync (ulong id) {
            // Same command as GetConfigurationAsync, but Mode 2 returns the file's
            // ConfigurationHead, read from the reply's "Data" key.
            return await FetchData<ConfigurationHead>("GetConfiguration", new JObject() {
            { "Id",       id},
            { "Mode",     2 }}, false, dataRootToken:"Data").ConfigureAwait(false);
         }
        /// <summary>
        /// synchronous equivalent of <see cref="GetFileAsync">GetFileAsync</see> 
        /// </summary>
        public (ReplyHeader, System.IO.Stream) GetFile (ulong id)
        { return Task.Run(async () => { return await GetFileAsync(id); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Get a file from the server's hard drive or in the storage area of a specific device.
        /// </summary><param name="id">id of the file</param>
        /// <returns> (ReplyHeader, <see cref="System.IO.Stream"> Stream</see>)</returns>
        public async Task<(ReplyHeader, System.IO.Stream)> GetFileAsync (ulong id) {
            // Mode 1 returns the raw file bytes. GetFileInfoAsync uses Mode 2 on the same command
            // to get the metadata.
            return await FetchBinary<object>("GetFile", new JObject() {
            { "Id",       id},
            { "Mode",     1 }}).ConfigureAwait(false); }
        /// <summary>synchronous equivalent of <see cref="GetFileInfoAsync">GetFileInfoAsync</see> </summary>
        public (ReplyHeader, ConfigurationHead) GetFileInfo(ulong id)
        { return Task.Run(async () => { return await GetFileInfoAsync(id); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Gets a file object from the server's hard drive or in the storage area of a specific device.
        /// </summary><param name="id">id of the file</param>
        /// <returns> (ReplyHeader, <see cref="ConfigurationHead"> ConfigurationHead</see>)</returns>
        public async Task<(ReplyHeader, ConfigurationHead)> GetFileInfoAsync(ulong id)
        {
            // Mode 2 returns the ConfigurationHead from the reply's "Data" key, not the content.
            return await FetchData<ConfigurationHead>("GetFile", new JObject() {
            { "Id",       id},
            {"Mode",      2 }}, false, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary> Synchronous equivalent of <see cref="RenameConfigurationAsync"> RenameConfigurationAsync</see></summary>
        public ReplyHeader RenameConfiguration (ulong id, string newName, string newInfo)
        { return Task.Run(async () => { return await RenameConfigurationAsync(id, newName, newInfo); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Rename a configuration file on the server's hard drive.
        /// Ignores paths and extensions in supplied filenames.
        /// </summary><param name="id">File identifier</param>
        /// <param name="newName">File identifier. If null the name will not be changed</param>
        /// <param name="newInfo">A new info that can be included with the file. If null the info will not be changed</param>
        /// <returns>reply header</returns>
        public async Task<ReplyHeader> RenameConfigurationAsync (ulong id, string newName, string newInfo) {
            // A null newName or newInfo is sent as a JSON null, which leaves that field unchanged.
            return (await FetchJData("RenameConfiguration", new JObject() {
                    { "Id", id},
                    { "NewName", newName},
                    { "NewInfo", newInfo}})).Item1; 
        }
        /// <summary>Synchrnous equivalent of <see cref="RenameFileAsync"> RenameFileAsync</see> </summary>
        public ReplyHeader RenameFile(ulong id, string newName, string newInfo)
        { return Task.Run(async () => { return await RenameFileAsync(id, newName, newInfo); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Rename a file on the server's hard drive or in the storage area of a specific device.
        /// Ignores paths and extensions in supplied filenames.
        /// </summary><param name="id">File identifier</param>
        /// <param name="newName">File identifier. If null the name will not be changed</param>
        /// <param name="newInfo">A new info that can be included with the file. If null the info will not be changed</param>
        /// <returns>reply header</returns>
        public async Task<ReplyHeader> RenameFileAsync(ulong id, string newName, string newInfo)
        {
            return (await FetchJData("RenameFile", new JObject() {
                    { "Id", id},
                    { "NewName", newName},
                    { "NewInfo", newInfo}})).Item1;
        }
        /// <summary>
        /// Synchronous equivalent of <see cref="MoveConfigurationAsync">MoveConfigurationAsync</see>
        /// </summary>
        public ReplyHeader MoveConfiguration (ulong id, string newPath)
        { return Task.Run(async () => { return await MoveConfigurationAsync(id, newPath); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Move a configuration file on the server's hard drive into a different path.
        /// Ignores paths and extensions in supplied filenames.
        /// </summary><param name="id">File identifier</param>
        /// <param name="newPath">New path of the file. If null the path will not be changed</param>
        /// <returns>reply header</returns>
        public async Task<ReplyHeader> MoveConfigurationAsync (ulong id, string newPath) {
            // A null newPath is sent as a JSON null and leaves the path unchanged.
            return (await FetchJData("MoveConfiguration", new JObject() {
                {"Id", id},
                {"NewPath", newPath}})).Item1;
        }
        /// <summary>sync <see cref="MoveFileAsync">MoveFileAsync</see></summary>
        public ReplyHeader MoveFile (ulong id, string newPath)
        { return Task.Run(async () => { return await MoveFileAsync(id, newPath); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Move a file on the server's hard drive or in the storage area of a specific device into a different path.
        /// Ignores paths and extensions in supplied filenames.
        /// </summary><param name="id">File identifier</param>
        /// <param name="newPath">New path of the file. If null the path will not be changed</param>
        /// <returns>reply header</returns>
        public async Task<ReplyHeader> MoveFileAsync(ulong id, string newPath)
        {
            return (await FetchJData("MoveFile", new JObject() {
                {"Id", id},
                {"NewPath", newPath}})).Item1;
        }
        /// <summary>Syncronous equivalent of <see cref="GetConfigurationQuotaUsageAsync">GetConfigurationQuotaUsageAsync</see></summary>
        public (ReplyHeader, ConfigurationQuota) GetConfigurationQuotaUsage() 
        { return Task.Run(GetConfigurationQuotaUsageAsync).GetAwaiter().GetResult(); }
        /// <summary>
        /// Gets information on the usage of the user's file storage. Size are in bytes.
        /// </summary><returns>ConfigurationQuota</returns>
        public async Task<(ReplyHeader, ConfigurationQuota)> GetConfigurationQuotaUsageAsync() {
            // The command takes no parameters, so null is passed and the quota is read from the
            // reply's "Data" key.
            return await FetchData<ConfigurationQuota>("GetConfigurationQuotaUsage", null, false, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary>Synchronous equivalent of <see cref="GetFileQuotaUsageAsync">GetFileQuotaUsageAsync</see></summary>
        public (ReplyHeader, ConfigurationQuota) GetFileQuotaUsage() 
        { return Task.Run(GetFileQuotaUsageAsync).GetAwaiter().GetResult(); }
        /// <summary>
        /// Gets information on the usage of the user's file storage on the SIA server. Size are in bytes.
        /// </summary><returns>ConfigurationQuota</returns>
        public async Task<(ReplyHeader, ConfigurationQuota)> GetFileQuotaUsageAsync() {
            // Same shape as the configuration quota call, but it reads the file-storage quota.
            return await FetchData<ConfigurationQuota>("GetFileQuotaUsage", null, false, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of GetAvatarAsync.
        /// </summary>
        public (ReplyHeader, System.IO.Stream) GetAvatar (ImageType imageType = ImageType.THUMBNAIL, ulong? customerId = null) 
        { return Task.Run(async () => { return await GetAvatarAsync(imageType, customerId); }).GetAwaiter().GetResult(); }
        /// <param name="customerId"> if Utility.NotNull() it uses the server admin token and build a custom client id
        /// otherwide use the standard client id and the configured token.</param>
        /// <returns>(ReplyHeader, Stream image) </returns>
        public async Task<(ReplyHeader, System.IO.Stream)> GetAvatarAsync(ImageType imageType = ImageType.THUMBNAIL, ulong? customerId = null) {
            // A null customerId is sent as a JSON null, which asks for the caller's own avatar.
            // The image type goes as the string from UserUtility.ImageTypeToStr, not as a number.
            return await FetchBinary<object>("GetAvatar", new JObject() {
            { "Type",         UserUtility.ImageTypeToStr(imageType) },
            { "CustomerId",   customerId},
            {"Mode",      1 }}, false, false, Endpoint.REST, true).ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of SetAvatarAsync.
        /// </summary>
        public (ReplyHeader, System.DateTime) SetAvatar (System.IO.Stream imageStream, ulong? customerId = null) 
        { return Task.Run(async () => { return await SetAvatarAsync(imageStream, customerId); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Upload a new avatar image to the cloud.
        /// <param name="imageStream">A JPEG image Stream that will be posted as the new avatar image.</param>
        /// <param name="customerId"> if Utility.NotNull() it uses the server admin token and build a custom client id
        /// otherwide use the standard client id and the configured token.</param>
        /// <returns>(ReplyHeader, System.DateTime)</returns>
        /// </summary>
        public async Task<(ReplyHeader, System.DateTime)> SetAvatarAsync(System.IO.Stream imageStream, ulong? customerId = null) {
            // "avatar" is used as the file name of the multipart part. The reply's "Data" key is
            // read as the DateTime returned.
            return await FetchData<System.DateTime>("SetAvatar", new JObject() {
                {"CustomerId", customerId}}, false, true, false, Endpoint.REST, false, GetMultipartFormDataContent(imageStream, "avatar"), "Data").ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of DeleteAvatarAsync.
        /// </summary>
        public ReplyHeader DeleteAvatar(ulong? customerId = null)
        { return Task.Run(async () => { return await DeleteAvatarAsync(customerId); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Delete the avatar image of a given customer (or your own if the argument is null).
        /// <param name="customerId"> if Utility.NotNull() it uses the server admin token and build a custom client id
        /// otherwide use the standard client id and the configured token.</param>
        /// </summary><returns> reply header</returns>
        public async Task<ReplyHeader> DeleteAvatarAsync(ulong? customerId = null) {
            // A null customerId deletes the caller's own avatar, and only the reply header is
            // returned.
            return (await FetchJData("DeleteAvatar", new JObject(){
                { "CustomerId",   customerId}}, false, false, Endpoint.REST, true)).Item1;
        }
        /// <returns>list of files with all the details</returns>
        /// <summary> Syncronous equivalent of <see cref="FtpListDirAsync">FtpListDirAsync</see> </summary>
        public (ReplyHeader, FTPData[]) FtpListDir (ulong systemId, string path) 
        { return Task.Run(async () => { return await FtpListDirAsync(systemId, path); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Lists the entries under path on the device identified by systemId.
        /// </summary>
        public async Task<(ReplyHeader, FTPData[])> FtpListDirAsync (ulong systemId, string path) {
            // The reply is read as an array of FTPData entries for the listed directory.
            return await FetchDataArray<FTPData>("FtpListDir", new JObject() {
                { "DeviceId", systemId },
                { "Path",     path   }}).ConfigureAwait(false);
        }
        /// <returns>true if the creation is successfull</returns>
        public (ReplyHeader, bool) FtpMakeDir (ulong systemId, string path) 
        { return Task.Run(async () => { return await FtpMakeDirAsync(systemId, path); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Creates a directory at path on the device identified by systemId.
        /// </summary>
        public async Task<(ReplyHeader, bool)> FtpMakeDirAsync (ulong systemId, string path) {
            // The reply's "Data" value is read as a bool telling whether the directory was
            // created.
            return await FetchData<bool>("FtpMakeDir", new JObject() {
                { "DeviceId", systemId },
                { "Path",     path   }}, false, true, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of FtpDeleteDirAsync.
        /// </summary>
        public (ReplyHeader, bool) FtpDeleteDir (ulong systemId, string path)
        { return Task.Run(async () => { return await FtpDeleteDirAsync(systemId, path); }).GetAwaiter().GetResult(); }
        /// <returns>true if the delete is successfull</returns>
        public async Task<(ReplyHeader, bool)> FtpDeleteDirAsync (ulong systemId, string path) {
            // The reply's "Data" value is read as a bool telling whether the directory was
            // removed.
            return await FetchData<bool>("FtpDeleteDir", new JObject() {
                { "DeviceId", systemId },
                { "Path", path},
                }, false, true, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of FtpRenameAsync.
        /// </summary>
        public (ReplyHeader, bool) FtpRename (ulong systemId, string path, string newPath)
        { return Task.Run(async () => { return await FtpRenameAsync(systemId, path, newPath); }).GetAwaiter().GetResult(); }

        /// <returns>true if the rename is successfull</returns>
        public async Task<(ReplyHeader, bool)> FtpRenameAsync (ulong systemId, string path, string newPath) {
            // Path is the current location and NewPath the target, both on the device given by
            // systemId.
            return await FetchData<bool>("FtpRename", new JObject() {
                { "DeviceId", systemId },
                { "Path",     path   },
                { "NewPath",  newPath}}, false, true, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of FtpShellCmdAsync.
        /// </summary>
        public (ReplyHeader, string) FtpShellCmd (ulong systemId, string command) 
        { return Task.Run(async () => { return await FtpShellCmdAsync(systemId, command); }).GetAwaiter().GetResult(); }
        /// <returns>A string with the entire output of the cmd (with \r\n)</returns>
        public async Task<(ReplyHeader, string)> FtpShellCmdAsync (ulong systemId, string command) {
            // The command string is sent as is in "Cmd". The whole output comes back as one string
            // from the reply's "Data" key.
            return await FetchData<string>("FtpShellCmd", new JObject() {
                { "DeviceId", systemId },
                { "Cmd",      command }}, false, true, dataRootToken:"Data").ConfigureAwait(false);
        }
        /// <summary>
        /// Synchronous equivalent of CreateOTPAsync.
        /// </summary>
        public (ReplyHeader, OTPData) CreateOTP() { return Task.Run(CreateOTPAsync).GetAwaiter().GetResult(); }
        /// <summary>
        /// Request a one-time password
        /// <returns>(ReplyHeader, One-time password)</returns>
        /// </summary>
        public async Task<(ReplyHeader, OTPData)> CreateOTPAsync() {
            // The request sends no parameters, and the OTPData is read from the reply's "Data"
            // key.
            return await FetchData<OTPData>("CreateOTP", null, false, false, false, Endpoint.REST, true, null, "Data").ConfigureAwait(false);
        }
        /// <summary>
        /// in APN system the token is an hexadecimal binary data representation  (MAX LEN :32 BYTES)
        /// in GCM system the token is alphanumeric (MAX LEN : 100 BYTES) 
        /// </summary>
        public ReplyHeader ActivatePush (string pushToken, DeviceType devType)
        { return Task.Run(async () => { return await ActivatePushAsync(pushToken, devType); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Registers pushToken for this client, sending ClientId and UserToken as the form
        /// credentials.
        /// </summary>
        public async Task<ReplyHeader> ActivatePushAsync (string pushToken, DeviceType devType) {
            // FormUrlEncodedContent form-encodes each value, so the token and credentials go out
            // escaped even though the JSON parameters elsewhere are not. Any DeviceType other than
            // ANDROID or IOS sends an empty "class" value.
            var content = new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>
            {
                { "appid",      PUSHAPPID},
                { "token",      pushToken},
                { "class",      devType==DeviceType.ANDROID?"android":
                                devType==DeviceType.IOS?"ios":""},
                { "data",       "" },
                { "userdata",   "" },
                { "username",   ClientId },
                { "password",   UserToken }
            });
            // The form is posted to the PUSH endpoint as the content, with no JSON parameters, and
            // only the reply header is returned.
            return (await FetchJData("activate", null, 
                            endPoint: Endpoint.PUSH,
                            httpContent: content, isGet: false)).Item1;
        }
        /// <summary>
        /// Synchronous equivalent of DeactivatePushAsync.
        /// </summary>
        public ReplyHeader DeactivatePush (string pushToken, DeviceType devType) 
        { return Task.Run(async () => { return await DeactivatePushAsync(pushToken, devType); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Unregisters pushToken by sending the activate form with empty credentials.
        /// </summary>
        public async Task<ReplyHeader> DeactivatePushAsync (string pushToken, DeviceType devType) {
            // Built like the activate form, but the username and password fields are left empty,
            // so the token is no longer tied to this client's credentials.
            var content = new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>
            {
                { "appid",    PUSHAPPID },
                { "token",    pushToken },
                { "class",      devType==DeviceType.ANDROID?"android":
                                devType==DeviceType.IOS?"ios":""},
                { "data",     "" },
                { "userdata", "" },
                // once you deactivate a push from user you can't used it anymore
                { "username", "" },
                { "password", "" }
            });
            // Sent to the same "activate" command as ActivatePushAsync. Only the empty username
            // and password in the form tell the two requests apart.
            return (await FetchJData("activate", null,
                       endPoint: Endpoint.PUSH,
                       httpContent: content, isGet: false)).Item1;
        }
        /// <summary>
        /// Synchronous equivalent of ResetPushBadgeAsync.
        /// </summary>
        public ReplyHeader ResetPushBadge() { return Task.Run(ResetPushBadgeAsync).GetAwaiter().GetResult(); }
        /// <summary>
        /// Resets the push badge count.
        /// </summary>
        public async Task<ReplyHeader> ResetPushBadgeAsync() {
            // Sends no form and does not require the user token, so it resets the badge without
            // sending credentials.
            return (await FetchJData("resetbadge", null,
                      initializingMethod: true,
                      endPoint: Endpoint.PUSH)).Item1;
        }
        /// <summary>
        /// Synchronous equivalent of SetPushBadgeAsync.
        /// </summary>
        public ReplyHeader SetPushBadge (uint count) 
        { return Task.Run(async () => { return await SetPushBadgeAsync(count); }).GetAwaiter().GetResult(); }
        /// <summary>
        /// Sets the push badge to count.
        /// </summary>
        public async Task<ReplyHeader> SetPushBadgeAsync (uint count) {
            // count is unsigned, so a negative badge cannot be sent; 0 is passed as "0". A uint
            // prints as plain digits with no sign or group separators.
            var content = new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>
                 {{ "badge", count.ToString() }});
            // The badge count goes as a form field to the PUSH endpoint without requiring the user
            // token.
            return (await FetchJData("setbadge", null,
                              initializingMethod: true,
                              endPoint: Endpoint.PUSH,
                              httpContent: content, isGet: false)).Item1;
        }
    }
}
