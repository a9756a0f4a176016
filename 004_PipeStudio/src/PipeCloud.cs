using SellaNex;
using SellaNex.Data;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PipeStudio
{
    /// <summary>
    /// Cloud agent per:
    ///  - read datalog (FA100/FA500/...), senza DataBase
    ///  - init/login/token
    ///  - get installation (lista FSD)
    ///  - direct FA100 send command
    /// </summary>
    public sealed class PipeCloud : IDisposable
    {
        /// <summary>
        /// Class-wide NLog logger; the catch blocks below log through it and then return a default
        /// value instead of rethrowing.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Lazy with its default thread-safe mode builds the instance once, on first read of
        /// Instance; the private constructor leaves this as the only way to get one.
        /// </summary>
        private static readonly Lazy<PipeCloud> _instance = new Lazy<PipeCloud>(() => new PipeCloud());
        public static PipeCloud Instance => _instance.Value;

        // Api object (se è null => recreate)
        private ITalmenexAPI _api;

        // Serializza chiamate "init/login/logout"
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);

        // Stato
        private bool _tokenValid;
        /// <summary>
        /// Last known user name; SetInvalid_NoLock reloads it from the INI rather than clearing it,
        /// and only LogoutAsync sets it to null.
        /// </summary>
        private string _currentUser;

        // Direct handle must be obtained via Open
        private sealed class DirectHandleInfo
        {
            /// <summary>
            /// Opaque handle string returned by DirectOpenAsync and passed back to send and close
            /// calls.
            /// </summary>
            public string Handle;
            /// <summary>
            /// Open time; once older than DIRECT_HANDLE_MAX_AGE the handle is reopened even if it
            /// was used recently.
            /// </summary>
            public DateTime OpenedUtc;
            /// <summary>
            /// Refreshed on every cache hit in EnsureDirectHandle_NoLockAsync, so it measures idle
            /// time since the last command to that device.
            /// </summary>
            public DateTime LastUsedUtc;
        }

        /// <summary>
        /// Direct handles keyed by device id; read and written only inside the _NoLock helpers
        /// while _gate is held, and emptied by DisposeApi and LogoutAsync.
        /// </summary>
        private readonly Dictionary<ulong, DirectHandleInfo> _directHandles = new Dictionary<ulong, DirectHandleInfo>();
        /// <summary>
        /// Hard cap on a handle's life from the moment it was opened.
        /// </summary>
        private static readonly TimeSpan DIRECT_HANDLE_MAX_AGE = TimeSpan.FromMinutes(30);
        /// <summary>
        /// Idle cap; either limit alone makes IsHandleUsable reject the handle.
        /// </summary>
        private static readonly TimeSpan DIRECT_HANDLE_MAX_IDLE = TimeSpan.FromMinutes(10);


        /// <summary>
        /// Private so that Instance is the only entry point.
        /// </summary>
        private PipeCloud() { }

        /// <summary>
        /// Read without taking _gate, so it reflects the last completed operation, not one still
        /// running.
        /// </summary>
        public bool HasValidToken => _tokenValid;
        /// <summary>
        /// Never null for callers: a null user is shown as an empty string.
        /// </summary>
        public string CurrentUser => _currentUser ?? string.Empty;

        /// <summary>
        /// Dispose completo (uso tipico: shutdown app o cambio token).
        /// </summary>
        public void Dispose()
        {
            // Closes handles and the client first, then the semaphore; after this, each gated
            // method throws ObjectDisposedException from WaitAsync, so call it only at shutdown.
            DisposeApi();
            // Exceptions from disposing the semaphore are swallowed so shutdown always completes.
            try { _gate.Dispose(); } catch { }
        }

        /// <summary>
        /// Dispose SOLO del client API (non tocca _gate), utile se vuoi ricreare contesto/API.
        /// </summary>
        public void DisposeApi()
        {
            // Called from inside the gated methods (login, init, logout, SetInvalid_NoLock), so it
            // must not take _gate itself or those callers would block on their own lock.
            try
            {
                if (_api != null)
                {
                    // Handles are closed on the server before the client is disposed, since
                    // closing needs a live client; a failure here does not stop disposal.
                    try { _api.DirectCloseAllHandles(); } catch { }
                    _api.Dispose();
                }
            }
            catch { }
            // Set to null even if disposal threw, which is what the gated methods test to decide
            // the session is gone.
            _api = null;
            // Cached handles belong to the old client and cannot be reused with a new one, so the
            // whole cache goes with it.
            try { _directHandles.Clear(); } catch { }
        }

        /// <summary>
        /// Legge i bytes del datalog “FSD FA100” dal cloud (NumBlocks * 14).
        /// L'SellaNex SDK li mette in stream e poi li mette in FSDDatalogChunk.Data.
        /// Qui converto in byte[].
        /// Ritorna anche LastId per paging.
        /// </summary>
        public async Task<CloudDatalogResult> GetFA100DatalogBytesAsync(
            ulong deviceId,
            ulong detectorId,
            uint limit = 0,
            string lastId = null,
            DateTime? startDate = null,
            DateTime? endDate = null)
        {
            // Held for the whole cloud round trip so no login, logout or reset can replace _api
            // while this call uses it.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                // Empty result returned when there is no session; Bytes stays null so callers can
                // tell no data arrived.
                var result = new CloudDatalogResult
                {
                    Bytes = null,
                    LastId = null,
                    Header = new ReplyHeader(), 
                    NumBlocks = 0,
                    NumEvents = 0,
                    DataLen = 0
                };

                // No session: return the empty result without contacting the cloud.
                if (!_tokenValid || _api == null)
                    return result;

                // endDate default "now"
                if (!endDate.HasValue)
                    endDate = DateTime.UtcNow;

                // limit, lastId and startDate are passed through as given; for paging, the LastId
                // of one result is passed as lastId in the next call.
                var (hdr, chunk) = await _api.FA100GetDatalogAsync(
                    deviceId: deviceId,
                    detectorId: detectorId,
                    limit: limit,
                    lastId: lastId,
                    startDate: startDate,
                    endDate: endDate
                ).ConfigureAwait(false);

                // Header is stored before the success check so a caller can read StatusCode and
                // ErrMsg of a failed request.
                result.Header = hdr;

                // A failed header, or a reply with no chunk or no data stream, resets the whole
                // session, including every cached direct handle.
                if (!hdr || chunk == null || chunk.Data == null)
                {
                    // su tokenError ecc, il Cloud può dirtelo qui
                    SetInvalid_NoLock();
                    return result;
                }

                // Counters come from the chunk as unsigned values and are cast to int for the
                // result.
                result.NumBlocks = (int)chunk.NumBlocks;
                result.NumEvents = (int)chunk.NumEvents;
                result.DataLen = (int)chunk.DataLen;
                result.LastId = chunk.LastId;

                // Converti Stream -> byte[]
                using (var ms = new MemoryStream())
                {
                    // Copies the stream from its current position to the end; the stream itself is
                    // left to the chunk that owns it.
                    chunk.Data.CopyTo(ms);
                    result.Bytes = ms.ToArray();
                }

                return result;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a default result without resetting the
                // session, unlike a failed reply.
                logger.Error(ex);
                return new CloudDatalogResult
                {
                    Header = new ReplyHeader(),
                    Bytes = null,
                    LastId = null,
                    NumBlocks = 0,
                    NumEvents = 0,
                    DataLen = 0
                };
            }
            finally
            {
                // Released in finally so an exception never leaves the gate taken, which would
                // block every later cloud call.
                _gate.Release();
            }
        }

        /// <summary>
        /// Sync wrapper (UI legacy) per ottenere i bytes del datalog.
        /// </summary>
        public CloudDatalogResult GetFA100DatalogBytes(
            ulong deviceId,
            ulong detectorId,
            uint limit = 0,
            string lastId = null,
            DateTime? startDate = null,
            DateTime? endDate = null)
        {
            // Task.Run keeps the awaits off the caller's synchronization context, so blocking on
            // the result from a UI thread does not wait on a continuation that needs that same
            // thread.
            return Task.Run(() => GetFA100DatalogBytesAsync(deviceId, detectorId, limit, lastId, startDate, endDate)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Converte i bytes del Cloud (stream concatenato) in List<Logs>,
        /// con divisore 14 e filtro timestamp come nel DatabaseManager.
        /// </summary>
        public List<Logs> ParseDatalogBytesToLogs(byte[] bytes)
        {
            // Returns an empty list, never null: for null input, for input shorter than one
            // record, and for a length that is not a whole number of records.
            var list = new List<Logs>();

            // Il cloud restituisce NumBlocks*14, senza firma/spazio iniziale:
            // quindi numRecords = bytes.Length / 14.
            if (bytes == null || bytes.Length < FA100Frame.LOG_SIZE) return list;
            // A partial trailing record rejects the whole buffer, not just the tail; with 14-byte
            // records, 42 bytes give records at offsets 0, 14 and 28, while 43 bytes give an empty
            // list.
            if (bytes.Length % FA100Frame.LOG_SIZE != 0) return list;

            int numRecords = bytes.Length / FA100Frame.LOG_SIZE;

            for (int i = 0; i < numRecords; i++)
            {
                // Each record is read at offsets 0 to 13 from here, so LOG_SIZE must be at least
                // 14 for the reads to stay inside the array.
                int offset = i * FA100Frame.LOG_SIZE;

                // BitConverter reads in the machine's byte order, little-endian on usual x86 and
                // x64 hosts.
                uint timeStamp = BitConverter.ToUInt32(bytes, offset);
                // Empty slots with a zero timestamp are skipped, and so are records whose
                // timestamp is below the threshold on the next line.
                if (timeStamp == 0) continue;
                if (timeStamp < 1577836800) continue; // 01/01/2020

                // Two 16-bit fields at bytes 4 to 7: status, then alarm threshold.
                var status = BitConverter.ToUInt16(bytes, offset + 4);
                var alarmThreshold = BitConverter.ToUInt16(bytes, offset + 6);

                // Three single-byte values at bytes 8, 9 and 10, kept unsigned.
                byte scvPercent = bytes[offset + 8];
                byte blueRatio = bytes[offset + 9];
                // Byte 11 is reinterpreted as signed next, so 0xFF becomes -1 rather than 255.
                byte contamPercent = bytes[offset + 10];

                // temperature: salvata come sbyte
                sbyte temperature = (sbyte)bytes[offset + 11];

                // Last field, bytes 12 and 13.
                var flow = BitConverter.ToUInt16(bytes, offset + 12);

                var item = new Logs
                {
                    timestamp = timeStamp,
                    status = status,
                    alarmThr = alarmThreshold,
                    scvPercent = scvPercent,
                    blueRatio = blueRatio,
                    contamPercent = contamPercent,
                    temperature = temperature,
                    flow = flow
                };

                // Records are kept in stream order here; ordering happens only after the loop.
                list.Add(item);
            }

            // sort asc come nel DatabaseManager
            list.Sort((a, b) => a.timestamp.CompareTo(b.timestamp));

            // The list comes back sorted ascending by timestamp; List.Sort is not stable, so
            // records with equal timestamps may change relative order.
            return list;
        }

        /// <summary>
        /// Inizializza la sessione SOLO con token salvato in INI (niente password).
        /// </summary>
        public async Task<bool> TryInitFromStoredTokenAsync()
        {
            // The INI read and the init both happen under _gate, so a concurrent LoginAsync cannot
            // swap the client halfway through.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                // The second argument to IniParser is passed as true, the same as in LoginAsync
                // where the token is written.
                var ini = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                // The value returned by GetEncryptedSetting is handed on unchanged as the token.
                string encToken = ini.GetEncryptedSetting("SETTINGS", "TOKEN");

                // No stored token: reset the session and report failure without contacting the
                // cloud.
                if (string.IsNullOrWhiteSpace(encToken))
                {
                    SetInvalid_NoLock();
                    return false;
                }

                // Awaited inside the try so the gate stays held until init has finished.
                return await InitWithToken_NoLockAsync(encToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // InitWithToken_NoLockAsync already catches its own exceptions, so this mostly
                // covers failures reading the INI file.
                logger.Error(ex);
                SetInvalid_NoLock();
                return false;
            }
            finally
            {
                // Also released on every early return above, since those returns run through
                // finally.
                _gate.Release();
            }
        }

        /// <summary>
        /// Verifica token "da client Talmenex": in pratica riusa init col token salvato.
        /// Se ok => _tokenValid=true.
        /// </summary>
        public Task<bool> ValidateTokenAsync() => TryInitFromStoredTokenAsync();

        /// <summary>
        /// Login con username/password.
        /// Salva il token ritornato dal cloud (lowercase).
        /// Salva TOKEN + USER in INI con shift-crypt.
        /// </summary>
        public async Task<bool> LoginAsync(string username, string password)
        {
            // Login replaces any current session: the old client and its handles are disposed
            // before the new client is created.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                DisposeApi();
                _api = CreateApi();

                // Same client id format as token init, built from the app name plus machine and
                // user names.
                var clientId = BuildClientId();

                // The arguments are positional; their order must match the API parameters named in
                // the trailing comments.
                var (hdr, data) = await _api.InitAPIAsync( // SellaNex.API
                    username,              // req_username
                    password,              // req_password
                    clientId,              // client_id
                    Environment.MachineName,                       // client_name
                    Environment.OSVersion.VersionString,               // client_version
                    PipeStatic.CLOUD_APP_ID,                // client_app_id
                    PipeStatic.CLOUD_APP_VERSION,              // client_app_version
                    Environment.OSVersion.ToString()).ConfigureAwait(false);     // client_os_version

                // On rejection the session is reset and nothing is written to the INI, so a token
                // stored earlier stays in place.
                if (!hdr)
                {
                    logger.Warn($"Cloud login failed: {hdr.StatusCode} {hdr.ErrMsg}");
                    SetInvalid_NoLock();
                    return false;
                }

                // The token is trimmed and lowercased before storage; a null token is stored as an
                // empty string and the login still reports success.
                var token = (data.Token ?? string.Empty).Trim().ToLowerInvariant();

                var ini = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                // Stored through AddEncryptedSetting and persisted only by SaveSettings on the
                // next line.
                ini.AddEncryptedSetting("SETTINGS", "TOKEN", token);
                ini.SaveSettings();

                // The user goes through SET_STR_INIFILE, not the encrypted setting used for the
                // token; a blank name is not written.
                SaveUserToIni(username);
                _currentUser = username;

                _tokenValid = true;

                // Also published to i_cloud_user of RAM_Globale, outside this class's own state.
                RAM_Globale.Instance.i_cloud_user = username;

                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                SetInvalid_NoLock();
                return false;
            }
            finally
            {
                _gate.Release();
            }
        }

        /// <summary>
        /// Logout: unregister + direct close all + cancella token da INI (svuota SETTINGS/TOKEN)
        /// </summary>
        public async Task LogoutAsync()
        {
            // There is no catch here: each remote step handles its own errors, and a failure in
            // the local steps after them still releases the gate.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                // best effort
                try { if (_api != null) await _api.UnregisterClientAsync().ConfigureAwait(false); } catch (Exception ex) { logger.Warn(ex); }
                // Unregister runs before the handles are closed and both before DisposeApi,
                // because each needs a live client.
                try { if (_api != null) await _api.DirectCloseAllHandlesAsync().ConfigureAwait(false); } catch (Exception ex) { logger.Warn(ex); }
                // The cache is cleared even if the remote close failed.
                _directHandles.Clear();

                DisposeApi();

                // Writes an empty TOKEN so TryInitFromStoredTokenAsync reports no stored token on
                // the next start; the saved USER is left in place.
                ClearTokenInIni();
                _currentUser = null;
                _tokenValid = false;
            }
            finally
            {
                _gate.Release();
            }
        }

        /// <summary>
        /// Invio comando diretto FA100.
        /// 1) Open (handle)
        /// 2) Send
        /// </summary>
        public async Task<(ReplyHeader header, byte[] respData)> FA100SendCommandAsync(
            ulong deviceId,
            int address,
            int command,
            byte[] payload)
        {
            // Open, send and any retry happen under one hold of _gate, so no other call can
            // invalidate the handle between them.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                // default: se non c'è token/api, non facciamo crash 
                if (!_tokenValid || _api == null)
                    return (new ReplyHeader(), null);

                // Open
                var handle = await EnsureDirectHandle_NoLockAsync(deviceId).ConfigureAwait(false);
                // A failed open has already reset the session inside
                // EnsureDirectHandle_NoLockAsync, so there is nothing to retry with.
                if (string.IsNullOrWhiteSpace(handle))
                {
                    // niente open => non possiamo mandare
                    return (new ReplyHeader(), null);
                }

                // Send (usiamo l'handle corretto)
                (ReplyHeader header, byte[] respData) res = await _api.DirectFA100SendCommandAsync(
                    handle: handle,
                    address: (FSD_Address)address,
                    command: (FSD_CommandType)command,
                    payload: payload ?? Array.Empty<byte>()).ConfigureAwait(false);

                // Se l'handle è scaduto/invalidato, riapri e ritenta UNA volta
                if (!res.header)
                {
                    // Any failed send is retried once on a freshly opened handle, whatever the
                    // cause.
                    logger.Warn($"DirectFA100SendCommand failed (will retry once): {res.header.StatusCode} {res.header.ErrMsg}");
                    // Drops and closes the cached handle so the next Ensure call cannot return it
                    // again.
                    await InvalidateDirectHandle_NoLockAsync(deviceId).ConfigureAwait(false);

                    // If the reopen fails, the first failed response is returned and the session
                    // has already been reset by the open failure.
                    handle = await EnsureDirectHandle_NoLockAsync(deviceId).ConfigureAwait(false);
                    if (string.IsNullOrWhiteSpace(handle))
                        return res;

                    // Same address, command and payload as the first attempt; a null payload is
                    // sent as an empty array both times.
                    res = await _api.DirectFA100SendCommandAsync(
                        handle: handle,
                        address: (FSD_Address)address,
                        command: (FSD_CommandType)command,
                        payload: payload ?? Array.Empty<byte>()).ConfigureAwait(false);
                }

                // Still failing after the retry: reset the session, which also drops every cached
                // handle for all devices.
                if (!res.header)
                {
                    SetInvalid_NoLock();
                }

                // On success the handle stays cached and its LastUsedUtc was refreshed by the
                // Ensure call.
                return res;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a default header with no data, without
                // resetting the session.
                logger.Error(ex);
                // default: non crashare mai
                return (new ReplyHeader(), null);
            }
            finally
            {
                // Released in finally so a failed command never leaves later cloud calls blocked.
                _gate.Release();
            }
        }

        /// <summary>
        /// Sync wrapper (compat)
        /// </summary>
        public (ReplyHeader header, byte[] respData) FA100SendCommand(
            ulong deviceId,
            int address,
            int command,
            byte[] payload)
        {
            // Runs the async version on the thread pool and blocks on it, for callers that cannot
            // await.
            return Task.Run(() => FA100SendCommandAsync(deviceId, address, command, payload)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Ritorna la lista FSD presenti nell'installazione come "CloudDeviceItem" pronta per UI.
        /// (prende installation via SellaNex API Client)
        /// </summary>
        public async Task<List<CloudDeviceItem>> GetFsdDevicesAsync()
        {
            // Held for the installation request so the client cannot be disposed underneath it.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                // No session: an empty list, not null.
                if (!_tokenValid || _api == null)
                    return new List<CloudDeviceItem>();

                // 0 = ENTITY_ID_SELF (installazione corrente)
                var (hdr, installation) = await _api.GetInstallationAsync(installationId: 0).ConfigureAwait(false);

                // A failed reply resets the session; on success the detectors are sorted by Name
                // and grouped by Id, so each Id yields one item taken from its first entry in name
                // order, and groups keep that order; e.g. (3,"A"), (5,"B"), (5,"A2") becomes
                // 3→"A", 5→"A2".
                if (!hdr)
                {
                    logger.Warn($"GetInstallation failed: {hdr.StatusCode} {hdr.ErrMsg}");
                    SetInvalid_NoLock(); // se token scaduto ecc
                    return new List<CloudDeviceItem>();
                }

                // installation.FSD contiene i fireSmokeDetector, uno per id
                return (installation.FSD ?? new List<FireSmokeDetectorBase>())
                    .OrderBy(x => x.Name)
                    .GroupBy(x => x.Id)
                    .Select(g => new CloudDeviceItem(
                        id: g.First().Id,
                        name: g.First().Name,
                        serialNumber: g.First().SerialNumber,
                        isOnline: g.First().IsOnline
                    ))
                    .ToList();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and give an empty list without resetting the session.
                logger.Error(ex);
                return new List<CloudDeviceItem>();
            }
            finally
            {
                _gate.Release();
            }
        }

        /* ----------------- PRIVATI ----------------- */

        private bool IsHandleUsable(DirectHandleInfo h)
        {
            // A missing entry or blank handle string counts as unusable, which makes the caller
            // open a new handle.
            if (h == null) return false;
            if (string.IsNullOrWhiteSpace(h.Handle)) return false;

            // Both limits are measured against one snapshot of the clock.
            var now = DateTime.UtcNow;
            // Opened 31 minutes ago gives false however recently it was used; opened 25 minutes
            // ago and last used 4 minutes ago gives true.
            if (now - h.OpenedUtc > DIRECT_HANDLE_MAX_AGE) return false;
            // Last used 11 minutes ago gives false even for a handle opened only 15 minutes ago.
            if (now - h.LastUsedUtc > DIRECT_HANDLE_MAX_IDLE) return false;

            // Reaching here means the handle passed both the age and idle checks.
            return true;
        }

        /// <summary>
        /// Requires _gate held and _api non-null; returns a handle string, or null after a failed
        /// open, in which case the session has already been reset.
        /// </summary>
        private async Task<string> EnsureDirectHandle_NoLockAsync(ulong deviceId)
        {
            // A cache hit is tested for age and idle time before reuse.
            if (_directHandles.TryGetValue(deviceId, out var cached))
            {
                if (IsHandleUsable(cached))
                {
                    // Reuse slides the idle window forward; the age limit still counts from
                    // OpenedUtc.
                    cached.LastUsedUtc = DateTime.UtcNow;
                    return cached.Handle;
                }

                // Best-effort close old handle, then drop it
                if (cached != null && !string.IsNullOrWhiteSpace(cached.Handle))
                {
                    // The expired handle is closed on a best-effort basis; its dictionary entry is
                    // replaced or removed below.
                    try { await _api.DirectCloseAsync(cached.Handle).ConfigureAwait(false); } catch { }
                }
            }

            (ReplyHeader header, string handle) open = await _api.DirectOpenAsync(deviceId).ConfigureAwait(false);
            // A failed open resets the whole session, not only this device's handle.
            if (!open.header)
            {
                // The cloud status and message are logged before the reset disposes the client.
                logger.Warn($"DirectOpen failed: {open.header.StatusCode} {open.header.ErrMsg}");
                SetInvalid_NoLock();
                // Leaves no stale entry for this device.
                _directHandles.Remove(deviceId);
                return null;
            }

            // A new handle starts with both timestamps at now, so both limits count from this
            // moment.
            var info = new DirectHandleInfo
            {
                Handle = open.handle,
                OpenedUtc = DateTime.UtcNow,
                LastUsedUtc = DateTime.UtcNow
            };
            // Indexer assignment overwrites any expired entry still stored under this device id.
            _directHandles[deviceId] = info;
            return info.Handle;
        }

        /// <summary>
        /// Requires _gate held; used only between a failed send and its single retry.
        /// </summary>
        private async Task InvalidateDirectHandle_NoLockAsync(ulong deviceId)
        {
            // Nothing cached for this device: nothing to remove or close.
            if (!_directHandles.TryGetValue(deviceId, out var cached)) return;
            // Removed before the close attempt, so the entry is gone even if closing throws.
            _directHandles.Remove(deviceId);

            if (cached != null && !string.IsNullOrWhiteSpace(cached.Handle))
            {
                // Close errors are swallowed; the retry opens a fresh handle regardless.
                try { await _api.DirectCloseAsync(cached.Handle).ConfigureAwait(false); } catch { }
            }
        }

        /// <summary>
        /// Requires _gate held; callers pass the stored token and get true only when the cloud
        /// accepts it.
        /// </summary>
        private async Task<bool> InitWithToken_NoLockAsync(string tokenLower)
        {
            try
            {
                // Any previous client and its handles are dropped so init always starts from a new
                // client.
                DisposeApi();
                _api = CreateApi();

                // Same client id as password login, so both paths identify this machine the same
                // way.
                var clientId = BuildClientId();

                // InitAPI con token (no username/password)
                var (hdr, _) = await _api.InitAPIAsync(
                    clientId: clientId,
                    token: tokenLower).ConfigureAwait(false);

                // The reply body is discarded; only the header decides success.
                if (!hdr)
                {
                    logger.Warn($"Token auth failed: {hdr.StatusCode} {hdr.ErrMsg}");
                    // A rejected token resets the session but leaves the stored token in the INI.
                    SetInvalid_NoLock();
                    return false;
                }

                // The token is only marked valid after the cloud has accepted it.
                _tokenValid = true;

                // USER: prendiamolo dall'INI (NON ha influenza su GetInstallation)
                _currentUser = LoadUserFromIni();

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and handled like a rejected token.
                logger.Error(ex);
                SetInvalid_NoLock();
                return false;
            }
        }

        /// <summary>
        /// Requires _gate held, or no other cloud call running; every cached handle is lost along
        /// with the client.
        /// </summary>
        private void SetInvalid_NoLock()
        {
            // Cleared first, so HasValidToken reports false right away.
            _tokenValid = false;
            // Se il token non è valido, NON cancelliamo l'email salvata in INI (serve per precompilare il login)
            _currentUser = LoadUserFromIni();
            // Nulls _api, which makes every gated method return its empty result until a new init
            // or login.
            DisposeApi();
        }

        /// <summary>
        /// Builds a new client; each endpoint is read from the SETTINGS section of the local INI
        /// and falls back to a built-in default when that value is empty.
        /// </summary>
        private static ITalmenexAPI CreateApi()
        {
            // Cloud end-points (se li hai in INI, li leggiamo; se no default)
            var REST = PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "REST");
            // Same key lookup for the websocket, data and push endpoints.
            var WS = PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "WS");
            var DATA = PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "DATA");
            var PUSH = PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "PUSH");

            // The context and app name and id are fixed in code; only the endpoints come from the
            // INI.
            return new TalmenexAPI(
                rest_url: string.IsNullOrEmpty(REST) ? "https://api.sellanex.com" : REST,
                ws_url: string.IsNullOrEmpty(WS) ? "wss://ws.sellanex.com/events" : WS,
                data_url: string.IsNullOrEmpty(DATA) ? "https://data.sellanex.com" : DATA,
                push_url: string.IsNullOrEmpty(PUSH) ? "https://push.sellanex.com/api" : PUSH,
                apiContext: CloudContext.FIRE,
                name: PipeStatic.CLOUD_APP_NAME,
                pushAppId: PipeStatic.CLOUD_APP_ID
            );
        }

        /// <summary>
        /// Keeps only ASCII letters and digits from the machine name and user name joined together;
        /// e.g. "PC-01" and "user_1" become "PC01user1", prefixed by the app name and a dash.
        /// </summary>
        private static string BuildClientId()
        {
            // client_id = NAME + "-" + MachineName + UserName (solo caratteri alfanumerici);
            // in caso di errore si usa il solo MachineName.
            string id;
            // The fallback below uses the machine name alone if reading the user name throws.
            try
            {
                // Characters outside a–z, A–Z and 0–9, including accented letters, are dropped,
                // not replaced.
                id = new String((System.Environment.MachineName + System.Environment.UserName).Where(c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')).ToArray());
            }
            catch
            {
                id = new String(System.Environment.MachineName.Where(c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')).ToArray());
            }
            // The id part can be empty if neither name has any ASCII letter or digit, leaving just
            // the app name and a dash.
            return $"{PipeStatic.CLOUD_APP_NAME}-{id}";
        }

        /// <summary>
        /// Writes an empty TOKEN value instead of deleting the key.
        /// </summary>
        private static void ClearTokenInIni()
        {
            // Uses the same SETTINGS section and file that CreateApi reads its endpoints from.
            PipeFunction.SET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "TOKEN", string.Empty);
        }

        private static void SaveUserToIni(string user)
        {
            // A blank name leaves the previously saved user unchanged.
            if (string.IsNullOrWhiteSpace(user)) return;
            // Stored plain through SET_STR_INIFILE; LoadUserFromIni reads it back with the
            // matching getter.
            PipeFunction.SET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "USER", user);
        }

        /// <summary>
        /// Returns an empty string when the read throws, so callers always get a value from this
        /// path.
        /// </summary>
        private static string LoadUserFromIni()
        {
            try
            {
                return PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "USER");
            }
            catch { return string.Empty; }
        }

    }

    /// <summary>
    /// Read-only row built by GetFsdDevicesAsync, one per detector id, for display in the UI.
    /// </summary>
    public sealed class CloudDeviceItem
    {
        // Dati che arrivano dal Cloud
        public ulong Id { get; private set; }
        /// <summary>
        /// Never null after construction: null text is turned into an empty string.
        /// </summary>
        public string Name { get; private set; }
        public string SerialNumber { get; private set; }
        /// <summary>
        /// Online flag as reported by the cloud at the time of the installation request.
        /// </summary>
        public bool IsOnline { get; private set; }

        /// <summary>
        /// Setters are private, so these values are fixed for the object's lifetime.
        /// </summary>
        public CloudDeviceItem(ulong id, string name, string serialNumber, bool isOnline)
        {
            Id = id;
            // Null name and serial are normalized here, so DisplayText and ToString never print
            // "null".
            Name = name ?? string.Empty;
            SerialNumber = serialNumber ?? string.Empty;
            IsOnline = isOnline;
        }

        /// <summary>
        /// Testo per la UI: Name - ultimi 8 caratteri del seriale - Online/Offline
        /// </summary>
        public string DisplayText
        {
            // Recomputed on each read, so the Online/Offline text follows whatever GET_String
            // returns at that moment.
            get
            {
                // Shows at most the last 8 serial characters; "ABCDEFGHIJ" gives "CDEFGHIJ",
                // "12345" stays whole, and a blank serial shows "S/N n.d.".
                var last6 = string.IsNullOrWhiteSpace(SerialNumber) ? "S/N n.d."   : (SerialNumber.Length > 8 ? SerialNumber.Substring(SerialNumber.Length - 8) : SerialNumber);
                // Both status words come from the localized strings behind GET_String.
                var stato = IsOnline ? PipeFunction.GET_String("_Online") : PipeFunction.GET_String("_Offline");
                // e.g. Name "Hall", serial "ABCDEFGHIJ", online gives "Hall - CDEFGHIJ - "
                // followed by the online string.
                return $"{Name} - {last6} - {stato}";
            }
        }

        /// <summary>
        /// L avevi nella classe originale: mantengo anche qui per comodità.
        /// </summary>
        public override string ToString()
        {
            // Name plus id in brackets, e.g. "Hall - [42]"; used wherever the item is turned into
            // text without DisplayText.
            return $"{Name} - [{Id}]";
        }
    }
}
