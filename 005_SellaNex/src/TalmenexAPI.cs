/*
 * Wraps a cloud service's REST, data and push endpoints in one client that builds a JSON request
 * envelope from shared parameters and returns parsed replies. Every request goes through
 * RequestAPI. It re-initializes once if needed, copies the jParams template with the method name
 * and parameters, and sends it through HttpRequestAsync. It then turns the HTTP result, or any
 * exception, into a JObject header with Status and ErrMsg. The Fetch helpers sit on top: they
 * deserialize that header, renew the token and repeat the call on TOKENEXPIRED, raise OnAPIError
 * on error codes, and extract Data as an array, a single value, a stream or a raw token. Shared
 * state includes the envelope template, the REST cancellation source, the communication flags read
 * by LastStatus, and an initialization trail quoted in exception messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using SellaNex;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static System.Web.HttpUtility;
// ReSharper disable FunctionNeverReturns

#pragma warning disable 1591

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI
    {
        /// <summary>
        /// When true, RequestAPI ORs it into each call's raiseException, so failures inside that
        /// method throw RESTTalmenexAPIException instead of returning an error header; the Fetch
        /// helpers' own error checks still use only their raiseException parameter.
        /// </summary>
        public bool MustRaiseExceptions;

        /// <summary>
        /// Request envelope template: RequestAPI copies it for each call and fills Method and
        /// Params on the copy, so the template itself only changes through the UserToken and
        /// ClientId setters.
        /// </summary>
        private readonly JObject jParams;
        private readonly HttpClient httpClient;
        private ClientWebSocket wsClient;

        private bool isWSAborted;
        private bool isListenerExecuting;
        private bool isKAExecuting;

        /// <summary>
        /// Reads and writes the template directly, so a token set here is carried by every later
        /// request.
        /// </summary>
        public string UserToken
        {
            get => jParams["Token"].ToString();
            set => jParams["Token"] = value;
        }

        public string ClientId
        {
            get => jParams["ClientId"].ToString();
            private set => jParams["ClientId"] = value;
        }

        /// <summary>
        /// Shared parent of every REST request's linked token source; HttpRequestAsync replaces it
        /// once it has been cancelled, and Dispose cancels it to stop requests in flight.
        /// </summary>
        public CancellationTokenSource RESTCancellationTokenSrc { get; private set; }
        public CancellationTokenSource WSCancellationTokenSrc { get; private set; }

        /// <summary>
        /// Default per-request limit in seconds, used by HttpRequestAsync whenever
        /// alternativeTimeout is negative.
        /// </summary>
        public double Timeout = 20;
        /// <summary>
        /// Counts the first attempt too: with the default 2, a 429 reply is retried once after a
        /// 2-second pause, and a second 429 is returned as an unsuccessful header.
        /// </summary>
        public int MaxTooManyRequestAttempts = 2;

        public string WSKeepAliveMsg = "@";
        public int WSResponseBufferSize = 4096;
        public int WSWaitForKeepAlive = 30000;

        /// <summary>
        /// Set before the single automatic InitAPIAsync call in RequestAPI, so an uninitialized
        /// instance re-initializes at most once; any later uninitialized call throws.
        /// </summary>
        bool situationSavedOnce = false;

        /// <summary>
        /// A WebSocket fault only counts in LastStatus while this flag is set.
        /// </summary>
        bool _wsCommunicationRequested = false;

        /// <summary>
        /// Timestamped trail of SetInitialized and RequestAPI calls, appended to the
        /// TalmenexAPIEXception message when RequestAPI finds the API uninitialized.
        /// </summary>
        private readonly System.Text.StringBuilder _initHistory = new System.Text.StringBuilder();

        public bool Initialized { get; private set; }

        /// <summary>
        /// Every change of Initialized goes through here, so the caller tag, the new value and the
        /// situationSavedOnce flag are recorded in _initHistory.
        /// </summary>
        private bool SetInitialized(bool value, string from)
        {
            _initHistory.Append($"{DateTime.Now:yyyy/MM/dd/hh/mm/ss/fff} {from}: {value} ({situationSavedOnce}); ");
            return Initialized = value;
        }

        private readonly string REST_URL;
        private readonly string WS_URL;
        private readonly string DATA_URL;
        private readonly string PUSH_URL;

        private readonly string PUSHAPPID;

        /// <summary>
        /// Set on each request message that HttpRequestAsync builds.
        /// </summary>
        private readonly Version HTTP_VERSION = new Version(1, 1);
        private readonly int MAX_JSON_OUTPUT_LENGTH = 5000;
        /// <summary>
        /// Rekeying used by FetchDataArray when it normalizes data and no table is passed: no
        /// path-specific entries, with Id as the default id rekey.
        /// </summary>
        private readonly FlattenArraysRekeying defaultRekeys = new FlattenArraysRekeying()
        {
            DefaultIdRekey = "Id",
            Rekeys = new Dictionary<string, string>(),
        };

        /// <summary>
        /// Alternative rekeying table for FlattenArrays; it differs from defaultRekeys only by
        /// mapping the "/" path to DeviceId.
        /// </summary>
        private readonly FlattenArraysRekeying gdeRekeys = new FlattenArraysRekeying()
        {
            DefaultIdRekey = "Id",
            Rekeys = new Dictionary<string, string>
            {
                ["/"] = "DeviceId",
            },
        };

        /// <summary>
        /// Set once in the constructor from the same value that selects the envelope's Context
        /// string.
        /// </summary>
        public CloudContext CurrentContext { get; private set; }

        public bool IsRESTCommunicationOk { get; private set; }

        public bool IsWSCommunicationOk { get; private set; }

        /// <summary>
        /// Checked in order, so the combined fault wins. With REST failing and a requested
        /// WebSocket down, the result is REST_AND_WS_FAULT; with the same REST failure and no
        /// WebSocket requested, it is ONLY_REST_FAULT. Initialization is checked first, so an
        /// uninitialized instance reports UNINITIALIZED whatever the flags say.
        /// </summary>
        public APIStatus LastStatus
        {
            get
            {
                if (!Initialized)
                    return APIStatus.UNINITIALIZED;

                if (!IsRESTCommunicationOk && _wsCommunicationRequested && !IsWSCommunicationOk)
                    return APIStatus.REST_AND_WS_FAULT;

                if (_wsCommunicationRequested && !IsWSCommunicationOk)
                    return APIStatus.ONLY_WS_FAULT;

                if (!IsRESTCommunicationOk)
                    return APIStatus.ONLY_REST_FAULT;

                return APIStatus.OK;
            }
        }

        /// <summary>
        /// True only while neither the listener flag nor the keep-alive flag is set.
        /// </summary>
        private bool CanRunThreads => !isListenerExecuting && !isKAExecuting;

        /// <summary>
        /// Called by RequestAPI before each request; a false return stops the request with an
        /// SDK_PRELIMINARYFAILED header, or an exception, carrying the handler's message. With
        /// several handlers, only the last one's return value and out message count.
        /// </summary>
        public event ITalmenexAPI.APICheckDelegate PreliminaryCheck;

        public event ITalmenexAPI.WSResponseDelegate OnWSResponse;

        /// <summary>
        /// Raised by the Fetch helpers with a timestamped "[method/status] message" line whenever a
        /// reply carries an error code.
        /// </summary>
        public event ITalmenexAPI.APIErrorMessageDelegate OnAPIError;

        public event ITalmenexAPI.APIEventDelegate OnUserTokenRenewed;
        public event ITalmenexAPI.APIEventDelegate OnWSAbruptDisconnection;

        /// <summary>
        /// Stores the endpoint URLs and builds the envelope template with empty Method, ClientId
        /// and Token. The Context string is "fire" only for FIRE and "intrusion" for INTRUSION and
        /// any other value. The REST cancellation source is created here so the first request has a
        /// parent to link to.
        /// </summary>
        public TalmenexAPI(string rest_url, string ws_url, string data_url, string push_url, CloudContext apiContext, string node = "", string name = "", string clientIP = "", string pushAppId = "")
        {
            REST_URL = rest_url;
            WS_URL = ws_url;
            DATA_URL = data_url;
            PUSH_URL = push_url;
            jParams = new JObject
            {
                ["Node"] = node,
                ["Name"] = name,
                ["Method"] = "",
                ["ClientIP"] = clientIP,
                ["Params"] = new JObject(),
                ["ClientId"] = "",
                ["Token"] = "",
                ["Context"] = apiContext switch
                {
                    CloudContext.INTRUSION => "intrusion",
                    CloudContext.FIRE => "fire",
                    _ => "intrusion",
                }
            };
            CurrentContext = apiContext;
            httpClient = new HttpClient(new HttpClientHandler());
            wsClient = new ClientWebSocket();
            PUSHAPPID = pushAppId;

            RESTCancellationTokenSrc = new CancellationTokenSource();
        }

        /// <summary>
        /// Cancels the shared REST source first so linked in-flight requests stop, then disposes
        /// the HttpClient, and starts WSCloseConnection on the thread pool without waiting for it.
        /// </summary>
        public void Dispose()
        {
            RESTCancellationTokenSrc.Cancel();

            httpClient.Dispose();

            Task.Run(WSCloseConnection);
        }

        /// <summary>
        /// Blocking wrapper: runs HttpRequestAsync on the thread pool and waits, so the caller's
        /// synchronization context is not captured; GetResult rethrows the original exception
        /// rather than an AggregateException.
        /// </summary>
        public HttpResponseMessage HttpRequest(string url, HttpMethod httpMethod,
            HttpContent httpContent = null, double alternativeTimeout = -1, double? downloadTimeout = null)
        {
            return Task.Run(async () =>
                await HttpRequestAsync(url, httpMethod, httpContent, alternativeTimeout, downloadTimeout)
                    .ConfigureAwait(false)).GetAwaiter().GetResult();
        }
        public async Task<HttpResponseMessage> HttpRequestAsync(string url, HttpMethod httpMethod,
            HttpContent httpContent = null, double alternativeTimeout = -1, double? downloadTimeout = null)
        {
            // The shared source is replaced only once cancelled; each call links its own source to
            // it, so a timeout applies only to that request.
            if (RESTCancellationTokenSrc == null || RESTCancellationTokenSrc.IsCancellationRequested)
            {
                RESTCancellationTokenSrc = new CancellationTokenSource();
            }
            // Linked to the shared source, so either the per-request timeout or a cancel from
            // Dispose stops the request. For example, alternativeTimeout -1 uses Timeout (20
            // seconds by default), while alternativeTimeout 5 gives 5 seconds.
            using var requestTokenSrc = CancellationTokenSource.CreateLinkedTokenSource(RESTCancellationTokenSrc.Token);
            requestTokenSrc.CancelAfter(
                    TimeSpan.FromSeconds(alternativeTimeout < 0 ? Timeout : alternativeTimeout)
                );
            // With no download timeout the response is returned unbuffered and stays bound to this
            // request's token.
            if (downloadTimeout == null)
            {
                var response = await httpClient.SendAsync(new HttpRequestMessage(httpMethod, url)
                {
                    Version = HTTP_VERSION,
                    Content = httpContent,
                },
                    requestTokenSrc.Token)
                    .ConfigureAwait(false);
                return response;
            }

            // In this branch only dtcts limits the request, so neither the per-request timeout nor
            // the shared REST source cancels it; a downloadTimeout of 0 or less sets no limit at
            // all.
            using (var dtcts = new CancellationTokenSource())
            {
                if (downloadTimeout > 0)
                    dtcts.CancelAfter(TimeSpan.FromSeconds((double)downloadTimeout));
                var response = await httpClient.SendAsync(new HttpRequestMessage(httpMethod, url)
                {
                    Version = HTTP_VERSION,
                    Content = httpContent,
                },
                    HttpCompletionOption.ResponseHeadersRead,
                    dtcts.Token)
                    .ConfigureAwait(false);
                
                // The whole body is read into memory, and a new message is built from those bytes
                // plus the copied status, reason, request, version and headers, so the returned
                // content is already fully downloaded.
                var content = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                var rm = new HttpResponseMessage(response.StatusCode)
                {
                    Content = new ByteArrayContent(content),
                    ReasonPhrase = response.ReasonPhrase,
                    RequestMessage = response.RequestMessage,
                    Version = response.Version
                };
                foreach (var h in response.Headers)
                {
                    // TryAddWithoutValidation copies header values as received, without rejecting
                    // values the typed header parsers would refuse.
                    rm.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                foreach (var h in response.Content.Headers)
                {
                    rm.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }

                return rm;
            }
        }

        /// <summary>
        /// Wraps one stream as a single file part whose own content type is multipart/form-data and
        /// whose disposition carries only the file name; no part name is set.
        /// </summary>
        private MultipartFormDataContent GetMultipartFormDataContent(Stream stream, string fileName)
        {
            var content = new StreamContent(stream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                FileName = fileName,
            };

            return new MultipartFormDataContent
            {
                content
            };
        }

        /// <summary>
        /// Uses the same part layout as the single-file overload, with one part per tuple in array
        /// order; an empty array yields a multipart body with no parts.
        /// </summary>
        private MultipartFormDataContent GetMultipartFormDataContent((Stream, string)[] files)
        {
            var tmp = new MultipartFormDataContent();
            foreach (var (stream, fileName) in files)
            {
                var content = new StreamContent(stream);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
                content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                {
                    FileName = fileName,
                };
                tmp.Add(content);
            }

            return tmp;
        }

        /// <summary>
        /// Returns an empty byte array when the header evaluates false or the data is blank, and
        /// the decoded bytes otherwise. Invalid base64 does not throw; instead it is replaced by an
        /// SDK_JSONPARSINGFAILED header and an empty array, and the original header is lost.
        /// </summary>
        private static (ReplyHeader header, byte[] data) ConvertB64ToByteReply((ReplyHeader header, string data) par)
        {
            if (!par.header || string.IsNullOrWhiteSpace(par.data))
                return (par.header, Array.Empty<byte>());
            try
            {
                var data = Convert.FromBase64String(par.data);
                return (par.header, data);
            }
            catch (FormatException) 
            {
                return (JsonConvert.DeserializeObject<ReplyHeader>(
                        MakeJObjectHeader(ErrorCode.SDK_JSONPARSINGFAILED, "Invalid base64 in FA100SendCommand response.")
                            .ToString()),
                    Array.Empty<byte>());
            }
        }

        /// <summary>
        /// Make basic JObject header containing Status, error Message and date/time 'ts'.
        /// </summary>
        /// <param name="code">Error code.</param>
        /// <param name="message">Error message.</param>
        /// <returns>JObject</returns>
        public static JObject MakeJObjectHeader(ErrorCode code, string message)
        {
            // Status holds the numeric error code and ts the current local time, so headers built
            // here can be deserialized into ReplyHeader by the Fetch helpers.
            return new JObject
            {
                ["Status"] = (int)code,
                ["ErrMsg"] = message,
                ["ts"] = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Local)
            };
        }

        /// <summary>
        /// The header for an HTTP reply with an unsuccessful status.
        /// </summary>
        private static JObject MakeUnsuccessfulHeader(HttpResponseMessage response) =>
            MakeJObjectHeader(ErrorCode.SDK_HTTPUNSUCCESSFUL,
                "API REST EXCEPTION: Response unsuccessful. Status (" +
                ((int)response.StatusCode) + "): " + response.ReasonPhrase);

        /// <summary>
        /// Verify if reply Status has an error code.
        /// </summary>
        private bool HasError(JObject result) => (((uint)result.SelectToken("Status")) & 0xFFFF) != 0;

        /// <summary>
        /// Maps the endpoint choice to its base URL; any value not listed falls back to REST_URL.
        /// </summary>
        private string GetEndpointUrl(Endpoint endpoint)
        {
            return endpoint switch
            {
                Endpoint.REST => REST_URL,
                Endpoint.WEBSOCKET => WS_URL,
                Endpoint.DATA => DATA_URL,
                Endpoint.PUSH => PUSH_URL,
                Endpoint.MY_TEST => "http://203.0.113.59:5000",
                _ => REST_URL,
            };
        }

        /// <summary>
        /// Central request path used by every Fetch helper. It returns a JObject header, either the
        /// server's JSON or a locally built error header, plus a stream for non-text responses.
        /// Exceptions raised while sending or reading are caught and turned into an error header,
        /// or rethrown as RESTTalmenexAPIException when raiseException is set.
        /// </summary>
        private async Task<(JObject resultJson, Stream resultStream)> RequestAPI(string method, JObject parameters = null,
            bool initializingMethod = false, bool raiseException = false, Endpoint endPoint = Endpoint.REST,
            bool isGet = true, HttpContent httpContent = null, double alternativeTimeout = -1,
            double? downloadTimeout = null, int currentAttempt = 1, bool getToPostReqAsMultipart = false)
        {
            _initHistory.Append($"{DateTime.Now:yyyy/MM/dd/hh/mm/ss/fff} RequestAPI: {method} ({situationSavedOnce}); ");
            // Calls marked initializingMethod skip this guard. Otherwise the first uninitialized
            // call tries InitAPIAsync with the stored ClientId and token; a failed init, or any
            // later uninitialized call, throws with the _initHistory trail.
            if (!Initialized && !initializingMethod)
            {
                if (!situationSavedOnce)
                {
                    situationSavedOnce = true;
                    var initResult = await InitAPIAsync(ClientId, UserToken);
                    _initHistory.Append($"{DateTime.Now:yyyy/MM/dd/hh/mm/ss/fff} API ReInited on {method}; ");
                    if (!initResult.Item1)
                        throw new TalmenexAPIEXception($"API Not Initialized on ReqAPI {DateTime.Now:yyyy/MM/dd/hh/mm/ss/fff} for {method} - {_initHistory} ");
                }
                else
                    throw new TalmenexAPIEXception($"API Not Initialized on ReqAPI {DateTime.Now:yyyy/MM/dd/hh/mm/ss/fff} for {method} - {_initHistory} ");
            }

            Stream streamResult = null;

            raiseException |= MustRaiseExceptions;
            // Checking Parameters and jsonObj request
            parameters ??= new JObject();

            // Copying the template keeps the per-call Method and Params off the shared jParams,
            // while the copy still carries the current Token, ClientId and Context.
            JObject req = new JObject(jParams)
            {
                ["Method"] = method,
                ["Params"] = parameters
            };

            
            // Preliminary check
            if (PreliminaryCheck!=null && !PreliminaryCheck(out var errMsg))
            {
                // A preliminary failure never reaches the network and leaves IsRESTCommunicationOk
                // unchanged.
                JObject eh = MakeJObjectHeader(ErrorCode.SDK_PRELIMINARYFAILED,
                    "API REST EXCEPTION: Preliminary Failed. " + errMsg);
                if (raiseException)
                    throw new RESTTalmenexAPIException(eh);
                return (eh, null);
            }


            // Http connection
            JObject resultJson;
            HttpResponseMessage resultRest = null;
            try
            {
                // There are three send modes. Non-push endpoints put the compact, URL-encoded
                // envelope in the req query parameter. Multipart mode always POSTs it as a UTF-8
                // form field named req and ignores isGet and httpContent. The PUSH endpoint
                // appends the method name to the URL path and sends no envelope.
                if (endPoint != Endpoint.PUSH)
                {
                    if (!getToPostReqAsMultipart)
                    {
                        resultRest = await HttpRequestAsync(GetEndpointUrl(endPoint) + "?req=" + UrlEncode(req.ToString(Formatting.None)),
                            isGet ? HttpMethod.Get : HttpMethod.Post, httpContent, alternativeTimeout, downloadTimeout)
                            .ConfigureAwait(false);
                    }
                    else
                    {
                        resultRest = await HttpRequestAsync(GetEndpointUrl(endPoint),
                            HttpMethod.Post, 
                            new MultipartFormDataContent
                            {
                                {new StringContent(req.ToString(Formatting.None), System.Text.Encoding.UTF8), "req"}
                            },
                            alternativeTimeout, downloadTimeout)
                            .ConfigureAwait(false);
                    }
                }
                else
                {
                    resultRest = await HttpRequestAsync(GetEndpointUrl(endPoint) + "/" + method, isGet ? HttpMethod.Get : HttpMethod.Post, httpContent, alternativeTimeout, downloadTimeout)
                        .ConfigureAwait(false);
                }

                if (resultRest.IsSuccessStatusCode)
                {
                    IsRESTCommunicationOk = true;
                    // A response with no Content-Type header throws here and ends in the generic
                    // catch as SDK_HTTPREQUESTFAILED.
                    var contentType = resultRest.Content.Headers.ContentType.MediaType;
                    // Any media type containing json, or any text type except text/xml, is parsed
                    // as JSON; everything else, text/xml included, is returned as a stream.
                    if (contentType.Contains("json") || (contentType.Contains("text") && contentType != "text/xml"))
                    {
                        var contentJson = await resultRest.Content.ReadAsStringAsync().ConfigureAwait(false);
                        
                        // A body that is not a JSON object makes Parse throw, which the generic
                        // catch reports as SDK_HTTPREQUESTFAILED.
                        resultJson = JObject.Parse(contentJson);
                        // Push replies use lowercase status and errmsg; copying them to Status and
                        // ErrMsg lets ReplyHeader and HasError read them like other replies.
                        if (endPoint == Endpoint.PUSH)
                        {
                            resultJson["Status"] = resultJson["status"];
                            resultJson["ErrMsg"] = resultJson["errmsg"];
                        }
                    }
                    else
                    {
                        // Non-text bodies are opened as a stream and paired with a locally built
                        // NOERROR header, since there is no JSON to read.
                        resultJson = MakeJObjectHeader(ErrorCode.NOERROR, "Data Response");
                        streamResult = await resultRest.Content.ReadAsStreamAsync().ConfigureAwait(false);
                    }
                }
                else
                {
                    // Only 429 is retried. With currentAttempt 1 and the default limit of 2, the
                    // call waits 2 seconds and recurses as attempt 2; at attempt 2 the condition
                    // fails and the reply falls through to the unsuccessful header below.
                    if (resultRest.StatusCode == (System.Net.HttpStatusCode)429) // 429 - Too many Requests
                    {
                        if (currentAttempt < MaxTooManyRequestAttempts)
                        {
                            await Task.Delay(2000); // Server-based throttling -> we wait 2 seconds
                            return await RequestAPI(method, parameters, initializingMethod, raiseException, endPoint,
                                isGet, httpContent, alternativeTimeout, downloadTimeout, currentAttempt: currentAttempt + 1, getToPostReqAsMultipart);
                        }
                    }
                    // IsRESTCommunicationOk is set true on any success status and false on every
                    // failure path, so LastStatus reflects the latest REST call.
                    IsRESTCommunicationOk = false;
                    resultJson = MakeUnsuccessfulHeader(resultRest);
                    if (raiseException)
                        throw new RESTTalmenexAPIException(resultJson);
                }
            }
            catch (OperationCanceledException)
            {
                // Timeouts from the linked token source also land here, since a cancelled
                // SendAsync surfaces as an OperationCanceledException.
                IsRESTCommunicationOk = false;
                resultJson = MakeJObjectHeader(ErrorCode.SDK_OPERATIONCANCELED,
                    "API REST EXCEPTION: Operation Canceled.");
                if (raiseException)
                    throw new RESTTalmenexAPIException(resultJson);
            }
            catch (HttpRequestException httrqEx)
            {
                IsRESTCommunicationOk = false;
                resultJson = MakeJObjectHeader(ErrorCode.SDK_HTTPREQUESTFAILED,
                    "API EXCEPTION: Http Request. " + httrqEx.Message);
                if (raiseException)
                    throw new RESTTalmenexAPIException(resultJson);
            }
            catch (AggregateException aggEx)
            {
                IsRESTCommunicationOk = false;
                resultJson = MakeJObjectHeader(ErrorCode.SDK_HTTPREQUESTFAILED,
                    "API REST EXCEPTION: Aggregate with message: " + aggEx.Message);
                if (raiseException)
                    throw new RESTTalmenexAPIException(resultJson);
            }
            catch (Exception ex) // Any other exception
            {
                IsRESTCommunicationOk = false;
                resultJson = MakeJObjectHeader(ErrorCode.SDK_HTTPREQUESTFAILED,
                    "API REST EXCEPTION: Generic exception with message: " + ex.Message);
                if (raiseException)
                    throw new RESTTalmenexAPIException(resultJson);
            }
            // Reached with either the parsed reply or an error header; streamResult is non-null
            // only for a successful non-text response.
            return (resultJson, streamResult);
        }


         ////////////////////////
        // REST METHODS BUILT ON REQUESTAPI METHODS //
        //////////////////////
        private async Task<(ReplyHeader header, T[] data)> FetchDataArray<T>(string method, JObject parameters = null, bool initializingMethod = false,
            bool raiseException = false, Endpoint endPoint = Endpoint.REST, bool isGet = true, HttpContent httpContent = null, bool toNormalize = false,
            FlattenArraysRekeying? rekeys = null, string dataRootToken = "Data", double alternativeTimeout = -1,
            double? downloadTimeout = null, bool getToPostReqAsMultipart = false)
        {
            // The header is deserialized first so that an expired token can be renewed and the
            // whole call repeated with the same arguments; if renewal fails, the expired header is
            // returned with a null array.
            var temp = await RequestAPI(method, parameters, initializingMethod, raiseException, endPoint, isGet : isGet, httpContent, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart : getToPostReqAsMultipart).ConfigureAwait(false);
            JObject result = temp.resultJson;
            ReplyHeader header = JsonConvert.DeserializeObject<ReplyHeader>(result.ToString(Formatting.None));
            if (header.StatusCode == ErrorCode.TOKENEXPIRED)
            {
                if (await RenewTokenAsync().ConfigureAwait(false))
                    return await this.FetchDataArray<T>(method, parameters, initializingMethod, raiseException, endPoint, isGet, httpContent, toNormalize, rekeys, dataRootToken, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart).ConfigureAwait(false);
                else
                    return (header, default(T[]));
            }

            // HasError looks only at the low 16 bits of Status: 0x00010000 counts as success and
            // 0x00010001 as an error. Errors are reported through OnAPIError before any throw, so
            // listeners see them either way.
            if (HasError(result))
            {
                OnAPIError?.Invoke($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{method}/{header.StatusCode}] {header.ErrMsg}");
                if (raiseException)
                    throw new RESTTalmenexAPIException(result);

                return (header, default(T[]));
            }

            // With toNormalize, the token is flattened with a "/" separator using the given
            // rekeying or defaultRekeys; otherwise it is used as is. A missing or non-array token
            // yields a null array alongside the success header.
            var jData = toNormalize ? result.SelectToken(dataRootToken).FlattenArrays("/", rekeys ?? defaultRekeys) : result.SelectToken(dataRootToken);
            if (jData != null)
            {
                if (jData is JArray ja)
                {
                    T[] outputArray = new T[ja.Count];
                    try
                    {
                        if (typeof(T) != typeof(string))
                        {
                            // Each element is deserialized separately from its own JSON text; for
                            // string targets the token is converted directly, so a JSON string
                            // comes back without quotes.
                            for (var i = 0; i < ja.Count; i++)
                            {
                                outputArray[i] = JsonConvert.DeserializeObject<T>(ja[i].ToString());
                            }
                        }
                        else
                        {
                            for (var i = 0; i < ja.Count; i++)
                            {
                                outputArray[i] = (T)Convert.ChangeType(ja[i], typeof(string));
                            }
                        }
                        return (header, outputArray);
                    }
                    catch (JsonException ex)
                    {
                        // A deserialization failure replaces the server header with an
                        // SDK_JSONPARSINGFAILED one and returns a null array, discarding any
                        // elements already converted.
                        return (JsonConvert.DeserializeObject<ReplyHeader>(MakeJObjectHeader(
                            ErrorCode.SDK_JSONPARSINGFAILED, ex.Message).ToString()), null);
                    }
                }
                else
                    return (header, default(T[]));
            }
            else
                return (header, default(T[]));
        }

        private async Task<(ReplyHeader header, T data)> FetchData<T>(string method, JObject parameters = null, 
            bool initializingMethod = false, bool immediate = false, bool raiseException = false, Endpoint endPoint = Endpoint.REST, bool isGet = true,
            HttpContent httpContent = null, string dataRootToken = "Data", double alternativeTimeout = -1, double? downloadTimeout = null, bool getToPostReqAsMultipart = false)
        {
            // Uses the same header, renewal and error handling as FetchDataArray, but reads a
            // single value at dataRootToken.
            var temp = await RequestAPI(method, parameters, initializingMethod, raiseException, endPoint, isGet: isGet, httpContent, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart : getToPostReqAsMultipart).ConfigureAwait(false);
            var (resultJson, _) = temp;
            ReplyHeader header = JsonConvert.DeserializeObject<ReplyHeader>(resultJson.ToString(Formatting.None));
            if (header.StatusCode == ErrorCode.TOKENEXPIRED)
            {
                if (await RenewTokenAsync().ConfigureAwait(false))
                    return await this.FetchData<T>(method, parameters, initializingMethod, immediate, raiseException,
                        endPoint, isGet, httpContent, dataRootToken, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart).ConfigureAwait(false);
                else
                    return (header, default(T));
            }

            if (HasError(resultJson))
            {
                OnAPIError?.Invoke($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{method}/{header.StatusCode}] {header.ErrMsg}");
                if (raiseException)
                    throw new RESTTalmenexAPIException(resultJson);

                return (header, default(T));
            }

            // With errorWhenNoMatch false, a missing path returns null instead of throwing, which
            // yields default(T) alongside the success header.
            var jData = resultJson.SelectToken(dataRootToken, false);
           
            if (jData != null)
            {
                // Non-immediate results go through JSON deserialization; immediate ones use
                // Convert.ChangeType, which suits plain values such as numbers, strings and
                // booleans.
                if (!immediate)
                    try
                    {
                        return (header, JsonConvert.DeserializeObject<T>(jData.ToString()));
                    }
                    catch (JsonException ex)
                    {
                        return (JsonConvert.DeserializeObject<ReplyHeader>(MakeJObjectHeader(
                            ErrorCode.SDK_JSONPARSINGFAILED, ex.Message).ToString()), default(T));
                    }
                else
                {
                    return (header, (T)Convert.ChangeType(jData, typeof(T)));
                }
            }
            else
                return (header, default(T));
        }

        /// <summary>
        /// Returns the body stream of a non-text reply; when there is none, a Data string that is a
        /// well-formed URI is downloaded and its stream returned instead.
        /// </summary>
        private async Task<(ReplyHeader header, Stream data)> FetchBinary<T>(string method,
            JObject parameters = null, bool initializingMethod = false,
            bool raiseException = false, Endpoint endPoint = Endpoint.REST, bool isGet = true,
            HttpContent httpContent = null, double alternativeTimeout = -1,
            double? downloadTimeout = null, bool getToPostReqAsMultipart = false)
        {
            var temp = await RequestAPI(method, parameters, initializingMethod, raiseException, endPoint, isGet : isGet, httpContent, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart : getToPostReqAsMultipart).ConfigureAwait(false);
            JObject resultJson = temp.resultJson;
            Stream resultStream = temp.resultStream;
            ReplyHeader header = JsonConvert.DeserializeObject<ReplyHeader>(resultJson.ToString(Formatting.None));
            if (header.StatusCode == ErrorCode.TOKENEXPIRED)
            {
                if (await RenewTokenAsync().ConfigureAwait(false))
                    return await this.FetchBinary<T>(method, parameters, initializingMethod, raiseException, endPoint, isGet, httpContent, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart).ConfigureAwait(false);
                else
                    return (header, null);
            }

            if (HasError(resultJson))
            {
                OnAPIError?.Invoke($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{method}/{header.StatusCode}] {header.ErrMsg}");
                if (raiseException)
                    throw new RESTTalmenexAPIException(resultJson);

                return (header, null);
            }

            // A missing or empty stream triggers the fallback, so a JSON reply carrying a link in
            // Data still yields binary content; if Data is absent or not a URI, the null or empty
            // stream is returned as is.
            if (resultStream == null || resultStream.Length < 1)
            {
                var url = resultJson.SelectToken("Data", false)?.ToString();
                if (!string.IsNullOrEmpty(url) && Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
                {
                    // The follow-up download uses the client's own settings, not the REST
                    // cancellation token or the custom timeouts; an unsuccessful status is
                    // reported as an error header.
                    var response = await httpClient.GetAsync(url).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        JObject eh = MakeUnsuccessfulHeader(response);
                        if (raiseException)
                            throw new RESTTalmenexAPIException(eh);
                        return (JsonConvert.DeserializeObject<ReplyHeader>(eh.ToString()), null);
                    }
                    resultStream = await response.Content.ReadAsStreamAsync();
                }
            }

            return (header, resultStream);
        }

        /// <summary>
        /// Returns the raw Data token without conversion, leaving interpretation to the caller; a
        /// missing Data yields null alongside the success header.
        /// </summary>
        private async Task<(ReplyHeader header, JToken data)> FetchJData(string method, JObject parameters = null,
            bool initializingMethod = false, bool raiseException = false, Endpoint endPoint = Endpoint.REST, bool isGet = true,
            HttpContent httpContent = null, double alternativeTimeout = -1, double? downloadTimeout = null, bool getToPostReqAsMultipart = false)
        {
            var temp = await RequestAPI(method, parameters, initializingMethod, raiseException, endPoint, isGet : isGet, httpContent, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart : getToPostReqAsMultipart).ConfigureAwait(false);
            JObject result = temp.resultJson;
            ReplyHeader header = JsonConvert.DeserializeObject<ReplyHeader>(result.ToString(Formatting.None));
            if (header.StatusCode == ErrorCode.TOKENEXPIRED)
            {
                if (await RenewTokenAsync().ConfigureAwait(false))
                    return await FetchJData(method, parameters, initializingMethod, raiseException, endPoint, isGet, httpContent, alternativeTimeout, downloadTimeout, getToPostReqAsMultipart).ConfigureAwait(false);
                else
                    return (header, null);
            }

            if (HasError(result))
            {
                OnAPIError?.Invoke($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{method}/{header.StatusCode}] {header.ErrMsg}");
                if (raiseException)
                    throw new RESTTalmenexAPIException(result);

                return (header, null);
            }

            var jData = result.SelectToken("Data", false);
           
            if (jData != null)
            {
                return (header, jData);
            }

            return (header, null);
        }
    }
}
