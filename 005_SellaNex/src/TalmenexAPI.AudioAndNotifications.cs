using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SellaNex.Data;
using Newtonsoft.Json.Linq;

namespace SellaNex {
	public partial class TalmenexAPI : ITalmenexAPI, IDisposable {
		#region APP INFO

		/// <summary>
		///     Set application info for device (language or name)
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader SetDeviceInfo(ulong systemId, string name = null, string language = null, string address = null,
			string locality = null, float? latitude = null, float? longitude = null)
			=> Task.Run(() => SetDeviceInfoAsync(systemId, name, language, address, locality, latitude, longitude))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Set application info for device (language or name)
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> SetDeviceInfoAsync(ulong systemId, string name = null, string language = null,
			string address = null,
			string locality = null, float? latitude = null, float? longitude = null) =>
			(await FetchData<object>(
				"SetDeviceInfo",
				new JObject {
					["DeviceId"] = systemId,
					["Name"] = name,
					["Language"] = language,
					["Address"] = address,
					["Locality"] = locality,
					["Lat"] = latitude,
					["Lng"] = longitude
				}
			)).header;

		/// <summary>
		///     Resolve address into GPS coordinates
		/// </summary>
		/// <returns>Reply information</returns>
		public (ReplyHeader retVal, GeoInfo geoInfo) ResolveAddress(string address) =>
			Task.Run(() => ResolveAddressAsync(address)).GetAwaiter().GetResult();

		/// <summary>
		///     Resolve address into GPS coordinates
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<(ReplyHeader retVal, GeoInfo geoInfo)> ResolveAddressAsync(string address) =>
			await FetchData<GeoInfo>("ResolveAddress",
				new JObject { ["Address"] = address });

		#endregion

		#region FIRE

		/// <summary>
		///     Set source to play (DVC Hot Start command)
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader FireSetCoil(ulong systemId, int coil) =>
			Task.Run(() => FireSetCoilAsync(systemId, coil)).GetAwaiter().GetResult();

		/// <summary>
		///     Set source to play (DVC Hot Start command)
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> FireSetCoilAsync(ulong systemId, int coil) =>
			(await FetchData<object>("FireSetCoil",
				new JObject {["DeviceId"] = systemId, ["Coil"] = coil})).header;

		/// <summary>
		///     Request report for device (generate report by physical device)
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader RequestReport(ulong systemId) =>
			Task.Run(() => RequestReportAsync(systemId)).GetAwaiter().GetResult();

		/// <summary>
		///     Request report for device (generate report by physical device)
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> RequestReportAsync(ulong systemId) =>
			(await FetchData<object>("RequestReport",
				new JObject {["DeviceId"] = systemId})).header;

		/// <summary>
		///     Get PDF or XLS format maintenance report
		/// </summary>
		/// <returns>Reply information and binary stream</returns>
		public (ReplyHeader retVal, Stream report) GetMaintenanceReport(ulong systemId, FileType type) =>
			Task.Run(() => GetMaintenanceReportAsync(systemId, type)).GetAwaiter().GetResult();

		/// <summary>
		///     Get PDF or XLS format maintenance report
		/// </summary>
		/// <returns>Reply information and binary stream</returns>
		public async Task<(ReplyHeader retVal, Stream report)> GetMaintenanceReportAsync(ulong systemId, FileType type) =>
			await FetchBinary<object>("GetMaintenanceReport",
				new JObject {["DeviceId"] = systemId, ["Type"] = type == FileType.XLS ? "xls" : "pdf", ["Mode"] = 1});

		#endregion

		#region PUSH

		/// <summary>
		///     Make a new test push notification for user
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader TestPush(string title, string body) =>
			Task.Run(() => TestPushAsync(title, body)).GetAwaiter().GetResult();

		/// <summary>
		///     Make a new test push notification for user
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> TestPushAsync(string title, string body) =>
			(await FetchData<object>("TestPush",
				new JObject {["Title"] = title, ["Body"] = body})).header;

		/// <summary>
		///     Get user notification counters
		/// </summary>
		/// <returns>Reply information and counter object</returns>
		public (ReplyHeader retVal, UserNotificationCounter counters) GetUserNotificationCounters() =>
			Task.Run(GetUserNotificationCountersAsync).GetAwaiter().GetResult();

		/// <summary>
		///     Get user notification counters
		/// </summary>
		/// <returns>Reply information and counter object</returns>
		public async Task<(ReplyHeader retVal, UserNotificationCounter counters)> GetUserNotificationCountersAsync() =>
			await FetchData<UserNotificationCounter>("GetUserNotificationCounters");

		/// <summary>
		///     Set user notifications read state
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader SetUserNotificationRead(DeviceType platform, ulong? startId = null,
			ulong? endId = null, DateTime? startDate = null, DateTime? endDate = null) =>
			Task.Run(() => SetUserNotificationReadAsync(platform, startId, endId, startDate, endDate)).GetAwaiter()
				.GetResult();

		/// <summary>
		///     Set user notifications read state
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> SetUserNotificationReadAsync(DeviceType platform,
			ulong? startId = null,
			ulong? endId = null, DateTime? startDate = null, DateTime? endDate = null) =>
			(await FetchData<object>("SetUserNotificationRead",
				new JObject {
					["Platform"] = platform == DeviceType.ANDROID ? "android" : platform == DeviceType.IOS ? "ios" : "",
					["StartId"] = startId,
					["EndId"] = endId,
					["StartDate"] = startDate?.ToUniversalTime().ToCloudUTCTimeString(),
					["EndDate"] = endDate?.ToUniversalTime().ToCloudUTCTimeString()
				})).header;

		/// <summary>
		///     Get user notifications
		/// </summary>
		/// <returns>Reply information and notifications array</returns>
		public (ReplyHeader retVal, UserNotification[] notes) GetUserNotifications(DeviceType platform,
			ulong? startId = null,
			DateTime? startDate = null, DateTime? endDate = null, bool reverse = false, bool read = false,
			uint limit = 50) =>
			Task.Run(() =>
					GetUserNotificationsAsync(platform, startId, startDate, endDate, reverse, read, limit))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Get user notifications
		/// </summary>
		/// <returns>Reply information and notifications array</returns>
		public async Task<(ReplyHeader retVal, UserNotification[] notes)> GetUserNotificationsAsync(
			DeviceType platform,
			ulong? startId = null,
			DateTime? startDate = null, DateTime? endDate = null, bool reverse = false, bool read = false,
			uint limit = 50) =>
			await FetchDataArray<UserNotification>("GetUserNotifications",
				new JObject {
					["Platform"] = platform == DeviceType.ANDROID ? "android" : platform == DeviceType.IOS ? "ios" : "",
					["StartId"] = startId,
					["StartDate"] = startDate?.ToCloudUTCTimeString(),
					["EndDate"] = endDate?.ToCloudUTCTimeString(),
					["Reverse"] = reverse ? 1 : 0,
					["Read"] = read ? 1 : 0,
					["Limit"] = limit
				});

		/// <summary>
		///     Get user notifications image inside JSON
		/// </summary>
		/// <returns>Reply information and notification image</returns>
		public (ReplyHeader retVal, UserNotificationImage image)
			GetUserNotificationImage(ulong id) => Task.Run(() => GetUserNotificationImageAsync(id)).GetAwaiter()
			.GetResult();

		/// <summary>
		///     Get user notifications image inside JSON
		/// </summary>
		/// <returns>Reply information and notification image</returns>
		public async Task<(ReplyHeader retVal, UserNotificationImage image)>
			GetUserNotificationImageAsync(ulong id) => await FetchData<UserNotificationImage>("GetUserNotificationImage",
			new JObject {["NotificationId"] = id});

		#endregion

		#region AUDIO

		/// <summary>
		///     Writes FDCIO audio settings
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader FireWriteAudioSettings(ulong systemId, uint panelId, FireItem item, uint address,
			AudioSettingsType type,
			int masterVol, int treble, int mid, int bass,
			bool localAudio = false, bool bypass = false) =>
			Task.Run(() => FireWriteAudioSettingsAsync(systemId, panelId, item, address, type,
					masterVol, treble, mid, bass,
					localAudio, bypass))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Writes FDCIO audio settings
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> FireWriteAudioSettingsAsync(ulong systemId, uint panelId, FireItem item,
			uint address,
			AudioSettingsType type,
			int masterVol, int treble, int mid, int bass,
			bool localAudio = false, bool bypass = false) =>
			(await FetchData<object>("FireWriteAudioSettings",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["Item"] = (int) item,
					["Address"] = address,
					["SettingsType"] = (int) type,
					["Volume"] = masterVol,
					["Treble"] = treble,
					["Mid"] = mid,
					["Bass"] = bass,
					["Local"] = localAudio ? 1 : 0,
					["Bypass"] = bypass ? 1 : 0
				})).header;

		/// <summary>
		///     Read FDCIO audio settings
		/// </summary>
		/// <returns>Reply information and audio settings</returns>
		public (ReplyHeader retVal, FireAudioSettings settings) FireReadAudioSettings(ulong systemId, uint panelId,
			FireItem item,
			uint address, AudioSettingsType type) =>
			Task.Run(() => FireReadAudioSettingsAsync(systemId, panelId, item, address,
					type))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Read FDCIO audio settings
		/// </summary>
		/// <returns>Reply information and audio settings</returns>
		public async Task<(ReplyHeader retVal, FireAudioSettings settings)> FireReadAudioSettingsAsync(ulong systemId,
			uint panelId, FireItem item,
			uint address,
			AudioSettingsType type) =>
			await FetchData<FireAudioSettings>("FireReadAudioSettings",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["Item"] = (int) item,
					["Address"] = address,
					["SettingsType"] = (int) type
				});

		/// <summary>
		///     Read FDCIO audio amp diagnostics
		/// </summary>
		/// <returns>Reply information and amp diagnostics</returns>
		public (ReplyHeader retVal, FireAmpDiagnostics ampDiagnostics) FireReadAmpDiagnostics(ulong systemId,
			uint panelId,
			uint address) => Task.Run(() => FireReadAmpDiagnosticsAsync(systemId, panelId, address))
			.GetAwaiter().GetResult();

		/// <summary>
		///     Read FDCIO audio amp diagnostics
		/// </summary>
		/// <returns>Reply information and amp diagnostics</returns>
		public async Task<(ReplyHeader retVal, FireAmpDiagnostics ampDiagnostics)> FireReadAmpDiagnosticsAsync(
			ulong systemId,
			uint panelId, uint address) =>
			await FetchData<FireAmpDiagnostics>("FireReadAmpDiagnostics",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["Address"] = address
				});

		/// <summary>
		///     Sets FDCIO audio STIPA FAIL message
		/// </summary>
		/// <returns>Reply information and state</returns>
		public (ReplyHeader retVal, bool done) FireAudioEvacStipa(ulong systemId,
			uint panelId,
			uint address,
			uint[] zones) => Task.Run(() => FireAudioEvacStipaAsync(systemId, panelId, address, zones))
			.GetAwaiter().GetResult();

		/// <summary>
		///     Sets FDCIO audio STIPA FAIL message
		/// </summary>
		/// <returns>Reply information and state</returns>
		public async Task<(ReplyHeader retVal, bool done)> FireAudioEvacStipaAsync(ulong systemId,
			uint panelId,
			uint address, uint[] zones) =>
			await FetchData<bool>("FireAudioEvacStipa",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["Address"] = address,
					["Zones"] = JArray.FromObject(zones),
				}, immediate: true);

		/// <summary>
		///     Sets EVAC/STIPA testing or Alarm/EVAC emergency for audio zones
		/// </summary>
		/// <returns>Reply information and status</returns>
		public (ReplyHeader retVal, Dictionary<uint, EmergencyResult> assignationResult) FireAudioZonesToEmergency(ulong systemId,
			uint? panelId, EmergencyLevel level, uint[] zones) =>
			Task.Run(() => FireAudioZonesToEmergencyAsync(systemId, panelId, level, zones))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Sets EVAC/STIPA testing or Alarm/EVAC emergency for audio zones
		/// </summary>
		/// <returns>Reply information and status</returns>
		public async Task<(ReplyHeader retVal, Dictionary<uint, EmergencyResult> assignationResult)>
			FireAudioZonesToEmergencyAsync(ulong systemId,
				uint? panelId, EmergencyLevel level,
				uint[] zones) =>
			await FetchData<Dictionary<uint, EmergencyResult>>(
				"FireAudioZonesToEmergency",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId.HasValue ? (JToken) panelId.Value : -1,
					["Level"] = (int) level,
					["Zones"] = JArray.FromObject(zones),
				});

		/// <summary>
		///     Sends ACR request to FDCIO for assigned audio zones
		/// </summary>
		/// <returns>Reply information and result</returns>
		public (ReplyHeader retVal, bool done) FireAudioChannelRequest(ulong systemId,
			uint panelId, uint sourceId,
			uint[] zones, ACROperation operation) =>
			Task.Run(() => FireAudioChannelRequestAsync(systemId, panelId, sourceId, zones,
					operation))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Sends ACR request to FDCIO for assigned audio zones
		/// </summary>
		/// <returns>Reply information and result</returns>
		public async Task<(ReplyHeader retVal, bool done)> FireAudioChannelRequestAsync(ulong systemId,
			uint panelId, uint sourceId,
			uint[] zones, ACROperation operation) =>
			await FetchData<bool>("FireAudioChannelRequest",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["SourceId"] = sourceId,
					["Zones"] = JArray.FromObject(zones),
					["Operation"] = (int) operation
				}, immediate: true);

		/// <summary>
		///     Creates new STIPA test record
		/// </summary>
		/// <returns>List of created test IDs values</returns>
		public (ReplyHeader retVal, ulong[] recordIds) CreateStipaTest(ulong systemId, StipaRecord[] record) =>
			Task.Run(() => CreateStipaTestAsync(systemId, record))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Creates new STIPA test record
		/// </summary>
		/// <returns>List of created test IDs values</returns>
		public async Task<(ReplyHeader retVal, ulong[] recordIds)>
			CreateStipaTestAsync(ulong systemId, StipaRecord[] record) =>
			await FetchDataArray<ulong>(
				"CreateStipaTest",
				new JObject {
					["DeviceId"] = systemId,
					["Tests"] = JArray.FromObject(record)
				});

		/// <summary>
		///     Deletes STIPA test records
		/// </summary>
		/// <returns>List of deleted test IDs</returns>
		public (ReplyHeader retVal, DeleteStipaResult result) DeleteStipaTests(ulong[] testIds) =>
			Task.Run(() => DeleteStipaTestsAsync(testIds)).GetAwaiter().GetResult();

		/// <summary>
		///     Deletes STIPA test records
		/// </summary>
		/// <returns>List of deleted test IDs</returns>
		public async Task<(ReplyHeader retVal, DeleteStipaResult result)>
			DeleteStipaTestsAsync(ulong[] testIds) =>
			await FetchData<DeleteStipaResult>(
				"DeleteStipaTests",
				new JObject {
					["TestIds"] = JArray.FromObject(testIds)
				});

		/// <summary>
		///     Get all system STIPA test records, sorted by date
		/// </summary>
		/// <returns>List of STIPA test records</returns>
		public (ReplyHeader retVal, StipaRecord[] records) GetStipaTests(ulong systemId, bool reverse,
			Tristate @readonly = Tristate.UNDEFINED) =>
			Task.Run(() => GetStipaTestsAsync(systemId, reverse, @readonly))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Get all system STIPA test records, sorted by date
		/// </summary>
		/// <returns>List of STIPA test records</returns>
		public async Task<(ReplyHeader retVal, StipaRecord[] records)>
			GetStipaTestsAsync(ulong systemId, bool reverse, Tristate @readonly = Tristate.UNDEFINED) =>
			await FetchDataArray<StipaRecord>(
				"GetStipaTests",
				new JObject {
					["DeviceId"] = systemId,
					["Reverse"] = reverse ? 1 : 0,
					["Readonly"] = (int) @readonly
				});

		#endregion

		#region MICROPOINT

		/// <summary>
		///     Get microPoint fire point or zone configuration
		/// </summary>
		/// <returns>Reply information and configuration</returns>
		public (ReplyHeader retVal, FirePointConfig pointConfig) FireReadMicroPointConfig(ulong systemId, uint panelId,
			uint address, bool isZone) =>
			Task.Run(() => FireReadMicroPointConfigAsync(systemId, panelId, address, isZone))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Get microPoint fire point or zone configuration
		/// </summary>
		/// <returns>Reply information and configuration</returns>
		public async Task<(ReplyHeader retVal, FirePointConfig pointConfig)> FireReadMicroPointConfigAsync(ulong systemId,
			uint panelId, uint address, bool isZone) =>
			await FetchData<FirePointConfig>("FireReadMicroPointConfig",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["Address"] = address,
					["Zone"] = isZone ? 1 : 0
				});

		/// <summary>
		///     Get microPoint fire point or zone real time data
		/// </summary>
		/// <returns>Reply information and real time data</returns>
		public (ReplyHeader retVal, FireMicroPointRealTime mPointData) FireReadMicroPointRealTime(ulong systemId, uint panelId,
			uint address, bool isZone) =>
			Task.Run(() => FireReadMicroPointRealTimeAsync(systemId, panelId, address, isZone))
				.GetAwaiter().GetResult();

		/// <summary>
		///     Get microPoint fire point or zone real time data
		/// </summary>
		/// <returns>Reply information and real time data</returns>
		public async Task<(ReplyHeader retVal, FireMicroPointRealTime mPointData)> FireReadMicroPointRealTimeAsync(
			ulong systemId,
			uint panelId, uint address, bool isZone) =>
			await FetchData<FireMicroPointRealTime>("FireReadMicroPointRealTime",
				new JObject {
					["DeviceId"] = systemId,
					["PanelId"] = panelId,
					["Address"] = address,
					["Zone"] = isZone ? 1 : 0
				});

		#endregion

		#region SETTINGS

		/// <summary>
		///     Get user all notification settings from cloud
		/// </summary>
		/// <returns>Reply information and settings</returns>
		public (ReplyHeader retVal, NotificationSettings settings) GetNotificationSettings() =>
			Task.Run(GetNotificationSettingsAsync).GetAwaiter().GetResult();

		/// <summary>
		///     Get user all notification settings from cloud
		/// </summary>
		/// <returns>Reply information and settings</returns>
		public async Task<(ReplyHeader retVal, NotificationSettings settings)> GetNotificationSettingsAsync() =>
			await FetchData<NotificationSettings>("GetNotificationSettings", null, false, false, false,
				Endpoint.REST, true, null, "Data.Settings");

		/// <summary>
		///     Set user all notification settings from cloud
		/// </summary>
		/// <returns>Reply information</returns>
		public ReplyHeader SetNotificationSettings(NotificationSettings notificationSettings) =>
			Task.Run(() => SetNotificationSettingsAsync(notificationSettings)).GetAwaiter().GetResult();

		/// <summary>
		///     Set user all notification settings from cloud
		/// </summary>
		/// <returns>Reply information</returns>
		public async Task<ReplyHeader> SetNotificationSettingsAsync(NotificationSettings notificationSettings) =>
			(await FetchJData("SetNotificationSettings",
				new JObject {
					["Settings"] = JObject.FromObject(notificationSettings)
				})).header;

		#endregion

		#region MEDIA
		/// <summary>
		///  Gets device media /stream/onvif output and returns it as a stream.
		///  Call with device Id that utilizes /stream/onvif (for example RTSP) video source media.
		/// </summary>
		/// <returns>Reply information and media stream</returns>
		public (ReplyHeader retVal, Stream data) GetDeviceOnvif(ulong deviceId) =>
			Task.Run(() => GetDeviceOnvifAsync(deviceId)).GetAwaiter().GetResult();

		/// <summary>
		///  Gets device media /stream/onvif output and returns it as a stream.
		///  Call with device Id that utilizes /stream/onvif (for example RTSP) video source media.
		/// </summary>
		/// <returns>Reply information and media stream</returns>
		public async Task<(ReplyHeader retVal, Stream data)> GetDeviceOnvifAsync(ulong deviceId) =>
			await FetchBinary<object>(
				"GetDeviceOnvif",
				new JObject {
					["DeviceId"] = deviceId
				});
		#endregion
		}
}
