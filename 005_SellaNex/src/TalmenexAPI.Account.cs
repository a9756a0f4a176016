/*
 * Provides account, client-registration and data-listing calls of the API client, each as an async
 * method plus a blocking twin that runs the async version through Task.Run and waits on it. Every
 * async method packs its arguments into a JObject keyed by request field names and passes it, with
 * a method name string, to FetchData, FetchDataArray or FetchJData, returning the reply header
 * with the typed payload. The shared ClientId and UserToken are set by the InitAPIAsync overloads
 * and replaced by RenewTokenAsync. The initialized flag is set through SetInitialized by init,
 * renew and unregister, while the other calls pass no credentials of their own.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Timers;
using SellaNex.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SellaNex
{
	public partial class TalmenexAPI : ITalmenexAPI, IDisposable
	{
        /// <summary>
        /// Blocking wrapper: Task.Run moves the await onto the thread pool, so resuming does not
        /// need the blocked caller's synchronization context, and GetAwaiter().GetResult() rethrows
        /// the original exception instead of an AggregateException; every synchronous method below
        /// uses this pattern.
        /// </summary>
        public (ReplyHeader, RegistrationData) InitAPI(string clientId, string token)
        {
            return Task.Run(async () => await InitAPIAsync(clientId, token)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Reuses an existing client id and token instead of registering: both fields are stored
        /// before AuthenticateAsync runs, and the reply header (converted to bool, as the !header
        /// checks elsewhere do) decides the initialized flag.
        /// </summary>
        public async Task<(ReplyHeader, RegistrationData)> InitAPIAsync(string clientId, string token)
        {
            this.ClientId = clientId;
            this.UserToken = token;
            var ret = await AuthenticateAsync();
            // The string argument labels the call site, here the fixed prefix followed by the
            // client id.
            SetInitialized(ret.Item1, "InitAPIAsync_1 " + clientId);
            return ret;
        }

		public (ReplyHeader, RegistrationData) InitAPI(string username, string password, string clientId, string clientName, string clientInfo, string clientApp, string clientVersion, string clientPlatform, APIRole? role = null, int? brand = null)
		{
			return Task.Run(async () => await InitAPIAsync(username, password, clientId, clientName, clientInfo, clientApp, clientVersion, clientPlatform, role, brand)).GetAwaiter().GetResult();
		}

        /// <summary>
        /// Registers a new client from credentials and a client description; only a successful
        /// reply replaces UserToken with the token it carries.
        /// </summary>
        public async Task<(ReplyHeader, RegistrationData)> InitAPIAsync(string username, string password, string clientId, string clientName, string clientInfo, string clientApp, string clientVersion, string clientPlatform, APIRole? role = null, int? brand = null)
		{
			// ClientId is stored before the request, so it stays changed even when registration
			// fails.
			ClientId = clientId;

			// Role is cast to int? so an unset role goes out as JSON null and a set one as its
			// numeric enum value; Brand is likewise null when omitted.
			JObject extra_data = new JObject()
			{
				["Username"] = username,
				["Password"] = password,
				["ClientId"] = clientId,
				["ClientName"] = clientName,
				["ClientInfo"] = clientInfo,
				["ClientApp"] = clientApp,
				["ClientVersion"] = clientVersion,
				["ClientPlatform"] = clientPlatform,
				["Role"] = (int?)role,
				["Brand"] = brand,
			};

			var (header, data) = await FetchData<RegistrationData>("RegisterClient", 
											  extra_data, true);

			// On failure the flag is cleared and the payload is replaced by default, while
			// UserToken keeps its previous value.
			if (!header)
			{
                SetInitialized(false, "InitAPIAsync_2 " + clientId);
				return (header, default);
			}

			this.UserToken = data.Token;

            SetInitialized(true, "InitAPIAsync_3 " + clientId);
			return (header, data);
		}

		public (ReplyHeader, RegisteredClientData[]) GetUserRegisteredClients()
		{
			return Task.Run(GetUserRegisteredClientsAsync).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, RegisteredClientData[])> GetUserRegisteredClientsAsync()
		{
			return await FetchDataArray<RegisteredClientData>("GetUserRegisteredClients");
		}

		public (ReplyHeader, APIVersion) GetAPIVersion()
		{
			return Task.Run(GetAPIVersionAsync).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, APIVersion)> GetAPIVersionAsync()
		{
			return await FetchData<APIVersion>("GetAPIVersion");
		}

		public (ReplyHeader, User) GetUserInfo()
		{
			return Task.Run(GetUserInfoAsync).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, User)> GetUserInfoAsync()
		{
			return await FetchData<User>("GetUserInfo");
		}

		public ReplyHeader SetUserInfo(User user)
		{
			return Task.Run(async () => await SetUserInfoAsync(user)).GetAwaiter().GetResult();
		}

        public async Task<ReplyHeader> SetUserInfoAsync(User user)
		{
			// The reply payload is read as object and discarded; only the header reports whether
			// the update was accepted.
			var (header, _) = await FetchData<object>("SetUserInfo", JObject.FromObject(user));
			return header;
		}
			
		public (ReplyHeader, RegistrationData) Authenticate()
		{
			return Task.Run(AuthenticateAsync).GetAwaiter().GetResult();
		}

        /// <summary>
        /// Unlike the other calls here, exceptions are caught and turned into a failure header
        /// built from ErrorCode.UNIMPLEMENTED and the exception message, so callers such as
        /// InitAPIAsync always get a header back rather than an exception.
        /// </summary>
        public async Task<(ReplyHeader, RegistrationData)> AuthenticateAsync()
		{
			try{
                var (header, data) = await FetchData<RegistrationData>("Authenticate", initializingMethod: true);

				// A failed header drops whatever data came back, so callers see default instead of
				// a partial payload.
				if (!header)
					return (header, default);

				return (header, data);
			}catch(Exception ex)
			{
				return (ReplyHeader.ConstructReplyHeader(MakeJObjectHeader(ErrorCode.UNIMPLEMENTED, ex.Message)), default);
			}
		}

		public (ReplyHeader, string) AuthenticateUser(string username, string password, int? brand = null)
		{
			return Task.Run(async () => await AuthenticateUserAsync(username, password, brand)).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, string)> AuthenticateUserAsync(string username, string password, int? brand = null)
		{
			JObject extra_data = new JObject()
			{
				["Username"] = username,
				["Password"] = password,
				["Brand"] = brand
			};

			// immediate makes the reply be read as the declared return type (string),
			// not as a data object.
			return await FetchData<string>("AuthenticateUser", extra_data, false, immediate: true);
		}

		public bool RenewToken()
		{
			return Task.Run(RenewTokenAsync).GetAwaiter().GetResult();
		}

        /// <summary>
        /// Fetches the raw JSON reply, reads its Token property into UserToken, and returns the
        /// value SetInitialized gives back, so a failed header or any exception both end with the
        /// flag cleared.
        /// </summary>
        public async Task<bool> RenewTokenAsync()
		{	
			try{
				var (header, data) = await FetchJData("RenewToken", null, true);
				if (!header)
				{
					return SetInitialized(false, "RenewTokenAsync_4");
				}
				// If the reply has no Token property, SelectToken yields null and the cast stores
				// a null token.
				UserToken = (string)data.SelectToken("Token");

                // Trigger authentication renew callbacks
                OnUserTokenRenewed?.Invoke();

                return SetInitialized(true, "RenewTokenAsync_5");
			}catch(Exception ex)
			{
                // The full exception text is appended to the label passed to SetInitialized.
                return SetInitialized(false, "RenewTokenAsync_6 "+ex);
			}
		}


		public ReplyHeader UnregisterClient()
		{
			return Task.Run(UnregisterClientAsync).GetAwaiter().GetResult();
		}

        public async Task<ReplyHeader> UnregisterClientAsync()
		{
			var (header, _) = await FetchJData("UnregisterClient", null, false);
            // The flag is cleared whatever the header says, so even a rejected unregister leaves
            // this client uninitialized.
            SetInitialized(false, "UnregisterClientAsync_7");
			return header;
		}

		public (ReplyHeader, JWTData) AuthenticateToken(string jwt)
		{
			return Task.Run(async () => await AuthenticateTokenAsync(jwt)).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, JWTData)> AuthenticateTokenAsync(string jwt)
		{
			JObject extra_data = new JObject()
			{
				["JWT"] = jwt
			};

			return await FetchData<JWTData>("AuthenticateToken", extra_data);
		}

		public (ReplyHeader, IntrusionDevice[]) GetDevices()
		{
			return Task.Run(GetDevicesAsync).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, IntrusionDevice[])> GetDevicesAsync()
		{
			return await FetchDataArray<IntrusionDevice>("GetDevices");
		}

		public (ReplyHeader, DeviceUser[]) GetDeviceUsers(UInt64 systemId)
		{
			return Task.Run(async() => await GetDeviceUsersAsync(systemId)).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, DeviceUser[])> GetDeviceUsersAsync(UInt64 systemId)
		{
			// The system id is sent under the DeviceId key.
			JObject extra_data = new JObject()
			{
				["DeviceId"] = systemId
			};

			return await FetchDataArray<DeviceUser>("GetDeviceUsers", extra_data);
		}

		public (ReplyHeader, Customer[]) GetCustomers()
		{
			return Task.Run(GetCustomersAsync).GetAwaiter().GetResult();
		}
		
        public async Task<(ReplyHeader, Customer[])> GetCustomersAsync()
		{
			return await FetchDataArray<Customer>("GetCustomers");
		}

		public (ReplyHeader, Customer[]) GetCustomers(UInt64 customerId)
		{
			return Task.Run(async() => await GetCustomersAsync(customerId)).GetAwaiter().GetResult();
		}
		
        /// <summary>
        /// Same GetCustomers request as the parameterless overload, narrowed by a CustomerId field.
        /// </summary>
        public async Task<(ReplyHeader, Customer[])> GetCustomersAsync(UInt64 customerId)
		{
			JObject extra_data = new JObject()
			{
				["CustomerId"] = customerId
			};

			return await FetchDataArray<Customer>("GetCustomers", extra_data);
		}

        [Obsolete("Use GetDevicesExtended instead")]
		public (ReplyHeader, FireDevice[]) GetFireDevices()
		{
			return Task.Run(GetFireDevicesAsync).GetAwaiter().GetResult();
		}

        [Obsolete("Use GetDevicesExtended instead")]
        public async Task<(ReplyHeader, FireDevice[])> GetFireDevicesAsync()
		{
			return await FetchDataArray<FireDevice>("GetFireDevices");
		}

		public (ReplyHeader, UInt64) SetCustomer(Customer customer)
		{
			return Task.Run(async () => await SetCustomerAsync(customer)).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, UInt64)> SetCustomerAsync(Customer customer)
		{
			// The whole customer is serialized with JObject.FromObject, so its public property
			// names become the request keys.
			return await FetchData<UInt64>("SetCustomer", JObject.FromObject(customer));
		}

		public ReplyHeader DeleteCustomer(Customer customer)
		{
			return Task.Run(async () => await DeleteCustomerAsync(customer)).GetAwaiter().GetResult();
		}

        public async Task<ReplyHeader> DeleteCustomerAsync(Customer customer)
		{
			// Only customer.Id is sent, making this the same request as the id overload; a null
			// customer throws before any request is made.
			var (header, _) = await FetchJData("DeleteCustomer", new JObject()
				{
					["CustomerId"] = customer.Id
				});

			return header;
		}

		public ReplyHeader DeleteCustomer(UInt64 customerId)
		{
			return Task.Run(async () => await DeleteCustomerAsync(customerId)).GetAwaiter().GetResult();
		}

        public async Task<ReplyHeader> DeleteCustomerAsync(UInt64 customerId)
		{
			var (header, _) = await FetchJData("DeleteCustomer", new JObject()
				{
					["CustomerId"] = customerId
				});

			return header;
		}

		public (ReplyHeader, CalendarEvent[]) GetCalendarEvents(DateTime? fromDate = null, DateTime? toDate = null, string searchKey = "")
		{
			return Task.Run(async () => await GetCalendarEventsAsync(fromDate, toDate, searchKey)).GetAwaiter().GetResult();
		}

        /// <summary>
        /// Adds only the filters actually supplied, so all defaults send an empty object; for
        /// example, a fromDate with toDate null and searchKey "" produces an object holding only
        /// StartDate.
        /// </summary>
        public async Task<(ReplyHeader, CalendarEvent[])> GetCalendarEventsAsync(DateTime? fromDate = null, DateTime? toDate = null, string searchKey = "")
		{
			var obj = new JObject();
			if (fromDate != null)
			{
				obj["StartDate"] = ExtensionMethods.ToCloudUTCTimeString(fromDate);
			}
			if(toDate != null)
			{
                obj["EndDate"] = ExtensionMethods.ToCloudUTCTimeString(toDate);
            }
			// The ?? "" makes a null search key behave like an empty one, so neither adds a Search
			// field.
			if ((searchKey ?? "") != "")
			{
				obj["Search"] = searchKey;
			}
			return await FetchDataArray<CalendarEvent>("GetCalendarEvents", obj);
		}

		public ReplyHeader DeleteCalendarEvent(UInt64 calendarEventId)
		{
			return Task.Run(async () => await DeleteCalendarEventAsync(calendarEventId)).GetAwaiter().GetResult();
		}

        public async Task<ReplyHeader> DeleteCalendarEventAsync(UInt64 calendarEventId)
		{
			var (header, _) = await FetchJData("DeleteCalendarEvent", new JObject()
				{
					["CalendarEventId"] = calendarEventId
				});

			return header;
		}

		public (ReplyHeader, UInt64) SetCalendarEvent(CalendarEvent calendarEvent)
		{
			return Task.Run(async () => await SetCalendarEventAsync(calendarEvent)).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, UInt64)> SetCalendarEventAsync(CalendarEvent calendarEvent)
		{
			return await FetchData<UInt64>("SetCalendarEvent", JObject.FromObject(calendarEvent));
		}

		public (ReplyHeader, SoundPref[]) GetSoundPrefs()
		{
			return Task.Run(GetSoundPrefsAsync).GetAwaiter().GetResult();
		}

        public async Task<(ReplyHeader, SoundPref[])> GetSoundPrefsAsync()
		{
			return await FetchDataArray<SoundPref>("GetSoundPrefs");
		}

		public ReplyHeader SetSoundPrefs(SoundPref[] soundPrefs)
		{
			return Task.Run(async () => await SetSoundPrefAsync(soundPrefs)).GetAwaiter().GetResult();
		}

        public async Task<ReplyHeader> SetSoundPrefAsync(SoundPref[] soundPref)
		{
			// The array is wrapped under a Sounds key as a JArray, and the reply payload is
			// ignored.
			var (header, _) = await FetchData<object>("SetSoundPrefs", new JObject()
				{
					["Sounds"] = JArray.FromObject(soundPref)
				});

			return header;
		}

		public (ReplyHeader, Configuration[]) ListConfigurations(string path = "/", string search = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, UInt64? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
		{
			return Task.Run(async () => await ListConfigurationsAsync(path, search, shared, inDrive, deviceId, userVisible)).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Mode 0 asks ListConfigurations for an array of entries; Tristate values go as their
		/// integer codes, inDrive as 1 or 0, and a null search or deviceId is still sent as a key
		/// with a JSON null value.
		/// </summary>
		public async Task<(ReplyHeader, Configuration[])> ListConfigurationsAsync(string path = "/", string search = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, UInt64? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
		{
			return await FetchDataArray<Configuration>("ListConfigurations", new JObject()
				{
					["Mode"] = 0,
					["Path"] = path,
					["Search"] = search,
					["Shared"] = (int)shared,
					["Drive"] = (inDrive ? 1 : 0),
					["DeviceId"] = deviceId,
					["UserVisible"] = (int)userVisible
				}, false, false, Endpoint.DATA);
		}

		public (ReplyHeader, ConfigurationFSInfo) ListConfigurationsFSInfo(string path = "/", string search = null, UInt64[] ids = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, UInt64? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
		{
			return Task.Run(async () => await ListConfigurationsFSInfoAsync(path, search, ids, shared, inDrive, deviceId, userVisible)).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Calls the same ListConfigurations method but with Mode 1, reading one
		/// ConfigurationFSInfo object instead of an array, and adds an optional Ids list that is
		/// sent as JSON null when ids is null.
		/// </summary>
		public async Task<(ReplyHeader, ConfigurationFSInfo)> ListConfigurationsFSInfoAsync(string path = "/", string search = null, UInt64[] ids = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, UInt64? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
		{
            return await FetchData<ConfigurationFSInfo>("ListConfigurations", new JObject()
                {
                    ["Mode"] = 1,
                    ["Path"] = path,
                    ["Search"] = search,
                    ["Ids"] = ids != null ? new JArray(ids) : null,
                    ["Shared"] = (int)shared,
                    ["Drive"] = (inDrive ? 1 : 0),
                    ["DeviceId"] = deviceId,
                    ["UserVisible"] = (int)userVisible
                }, false, false, false, Endpoint.DATA);
        }

		public (ReplyHeader, Configuration[]) ListFiles(string path = "/", string search = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, UInt64? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
		{
			return Task.Run(async () => await ListFilesAsync(path, search, shared, inDrive, deviceId, userVisible)).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Sends the same field set as ListConfigurationsAsync in Mode 0, differing only in the
		/// ListFiles method name.
		/// </summary>
		public async Task<(ReplyHeader, Configuration[])> ListFilesAsync(string path = "/", string search = null, Tristate shared = Tristate.UNDEFINED, bool inDrive = false, UInt64? deviceId = null, Tristate userVisible = Tristate.UNDEFINED)
		{       
			return await FetchDataArray<Configuration>("ListFiles", new JObject()
				{
					["Mode"] = 0,
					["Path"] = path,
					["Search"] = search,
					["Shared"] = (int)shared,
					["Drive"] = (inDrive ? 1 : 0),
					["DeviceId"] = deviceId,
					["UserVisible"] = (int)userVisible
				}, false, false, Endpoint.DATA);
		}
	}
}
