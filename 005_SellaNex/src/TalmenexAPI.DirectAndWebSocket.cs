using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using SellaNex.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SellaNex
{
    public partial class TalmenexAPI : ITalmenexAPI, IDisposable
    {
        /// <summary>
        /// Get a list of test reports.
        /// </summary>
        /// <param name="deviceId">The device the reports are from.</param>
        /// <param name="type">Test report type, null for all.</param>
        /// <param name="startDate">Retrieve reports from the specified timestamp. The default is 24 hours before the current time.</param>
        /// <param name="endDate">Retrieve reports until the specified timestamp. The default is the current time.</param>
        /// <param name="readonly">If false, only shows reports that can be deleted.</param>
        /// <param name="reverse">If false, sorting is from the oldest to the latest item.</param>
        public async Task<(ReplyHeader retVal, GenericReport[] reports)> GetTestReportsAsync(ulong deviceId, ReportType? type = null, DateTime? startDate = null, DateTime? endDate = null, Tristate @readonly = Tristate.UNDEFINED, bool reverse = false)
        {
            // Test reports are read from the REST endpoint without encryption. Only the device
            // calls below switch to the DATA endpoint.
            const string method = "GetTestReports";
            // A null type sends null for both Type and SubType, which requests every report type.
            // Null dates are passed through ToCloudUTCTimeString just as set dates are.
            var backingJObject = new JObject
            {
                ["DeviceId"] = deviceId,
                ["Type"] = type?.ToStringTuple().Item1,
                ["SubType"] = type?.ToStringTuple().Item2,
                ["StartDate"] = startDate.ToCloudUTCTimeString(),
                ["EndDate"] = endDate.ToCloudUTCTimeString(),
                ["Readonly"] = (int) @readonly,
                ["Reverse"] = reverse.ToCloudBool()
            };
            return await this.FetchDataArray<GenericReport>(method, backingJObject);
        }

        /// <summary>
        /// Get an individual test report.
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        public (ReplyHeader retVal, GenericReport report) GetTestReport(ulong reportId)
        {
            // The sync wrappers run the async call on the thread pool and block on it.
            // GetAwaiter().GetResult() rethrows the original exception instead of an
            // AggregateException.
            return Task.Run(async () => await GetTestReportAsync(reportId)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Get an individual test report.
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        public async Task<(ReplyHeader retVal, GenericReport report)> GetTestReportAsync(ulong reportId)
        {
            return await this.FetchData<GenericReport>("GetTestReport", new JObject
            {
                ["ReportId"] = reportId
            });
        }

        /// <summary>
        /// Prints a test report.
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        public (ReplyHeader retVal, Stream report) PrintTestReport(ulong reportId)
        {
            return Task.Run(async () => await PrintTestReportAsync(reportId)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Prints a test report.
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        public async Task<(ReplyHeader retVal, Stream report)> PrintTestReportAsync(ulong reportId)
        {
            // A PDF render can take longer than a normal call, so this call passes its own
            // request timeout of 30 and download timeout of 120 instead of the defaults.
            return await FetchBinary<Stream>("PrintTestReport", new JObject
            {
                ["ReportId"] = reportId
            },alternativeTimeout: 30, downloadTimeout: 120);
        }

        /// <summary>
        /// Opens a communication handle for local communication with the device
        /// </summary>
        /// <param name="systemId"></param>
        /// <returns></returns>
        public (ReplyHeader retVal, string handle) DirectOpen(ulong systemId)
        {
            return Task.Run(async () => await DirectOpenAsync(systemId)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Opens a communication handle for local communication with the device
        /// </summary>
        /// <param name="systemId"></param>
        /// <returns></returns>
        public async Task<(ReplyHeader retVal, string handle)> DirectOpenAsync(ulong systemId)
        {
            // Opening a handle goes to the DATA endpoint. The returned handle is
            // what DirectClose and DirectFA100SendCommand expect.
            return await this.FetchData<string>("DirectOpen", new JObject
            {
                ["DeviceId"] = systemId
            }, immediate: true, endPoint:Endpoint.DATA);
        }

        /// <summary>
        /// Closes a communication handle for local communication with the device
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public ReplyHeader DirectClose(string handle)
        {
            return Task.Run(async () => await DirectCloseAsync(handle)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Closes a communication handle for local communication with the device
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public async Task<ReplyHeader> DirectCloseAsync(string handle)
        {
            return (await FetchJData("DirectClose", new JObject
            {
                ["Handle"] = handle
            }, endPoint:Endpoint.DATA)).header;
        }

        /// <summary>
        /// Closes all communication handles for local communication with the devices.
        /// </summary>
        /// <returns></returns>
        public ReplyHeader DirectCloseAllHandles()
        {
            return Task.Run(async () => await DirectCloseAllHandlesAsync()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Closes all communication handles for local communication with the devices.
        /// </summary>
        /// <returns></returns>
        public async Task<ReplyHeader> DirectCloseAllHandlesAsync()
        {
            // Passing null sends no parameters. Only the reply header is kept, because the call
            // returns no payload.
            return (await FetchJData("DirectCloseAllHandles", null, endPoint:Endpoint.DATA)).header;
        }

        /// <summary>
        /// Sends a FA100 command to a device, using a local real-time channel.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="address"></param>
        /// <param name="command"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        public (ReplyHeader retVal, byte[] serialOutput) DirectFA100SendCommand(string handle, FSD_Address address, FSD_CommandType command, byte[] payload)
        {
            return Task.Run(async () => await DirectFA100SendCommandAsync(handle, address, command, payload)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends a FA100 command to a device, using a local real-time channel.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="address"></param>
        /// <param name="command"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        public async Task<(ReplyHeader retVal, byte[] serialOutput)> DirectFA100SendCommandAsync(string handle, FSD_Address address, FSD_CommandType command, byte[] payload)
        {
            // A null payload is sent as an empty Base64 string rather than null.
            var to = await this.FetchData<string>("DirectFA100SendCommand", new JObject
            {
                ["Handle"] = handle,
                ["Address"] = (int) address,
                ["Command"] = (int) command,
                ["Data"] = Convert.ToBase64String(payload ?? Array.Empty<byte>())
            }, immediate: true, endPoint:Endpoint.DATA);
            // The reply data is a Base64 string, and ConvertB64ToByteReply turns it into raw
            // response bytes next to the header.
            return ConvertB64ToByteReply(to);
        }

        /// <summary>
        /// Sends a FA100 command to a device, using a local real-time channel.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public (ReplyHeader retVal, byte[] serialOutput) DirectFA100SendCommand(string handle, IFSD_Command command)
        {
            return Task.Run(async () => await DirectFA100SendCommandAsync(handle, command.Address, command.Command, command.Serialize())).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends a FA100 command to a device, using a local real-time channel.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public async Task<(ReplyHeader retVal, byte[] serialOutput)> DirectFA100SendCommandAsync(string handle, IFSD_Command command)
        {
            // The Address and Command to use come from the command object, and Serialize()
            // supplies its payload.
            return await DirectFA100SendCommandAsync(handle, command.Address, command.Command, command.Serialize());
        }

        /// <summary>
        /// Retrieves updated information on the extended device list, such as status.
        /// </summary>
        /// <param name="filter">Extended info to retrieve</param>
        /// <param name="systemIds"></param>
        /// <returns>List of devices</returns>
        public (ReplyHeader retVal, IntrusionDevice[] devices) Intrusion_GetDevicesExtended(IntrusionDeviceFilter filter, ulong[] systemIds = null)
        {
            return Task.Run(async () => await Intrusion_GetDevicesExtendedAsync(filter, systemIds)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Retrieves updated information on the extended device list, such as status.
        /// </summary>
        /// <param name="filter">Extended info to retrieve</param>
        /// <param name="systemIds"></param>
        /// <returns>List of devices</returns>
        public async Task<(ReplyHeader retVal, IntrusionDevice[] devices)> Intrusion_GetDevicesExtendedAsync(IntrusionDeviceFilter filter, ulong[] systemIds = null)
        {
            // POLLED_ATS is always OR-ed into the filter, so it is requested even when the caller
            // leaves it out. A null systemIds sends null DeviceIds, which does not restrict the
            // request to given systems. The reply array is read from the "Data.Devices" path.
            var ret = await FetchDataArray<IntrusionDevice>("GetDevicesExtended", new JObject
                {
                    ["Info"] = (int) (filter | IntrusionDeviceFilter.POLLED_ATS),
                    ["DeviceIds"] = systemIds != null ? new JArray(systemIds) : null
                }, false, false, Endpoint.REST, true, null, true, gdeRekeys, "Data.Devices")
                .ConfigureAwait(false);
            return ret;
        }

        /// <summary>
        /// Posts a message to other users through the Websockets link.
        /// </summary>
        /// <param name="category">One of 'intrusion-to-all', 'notification-to-all'</param>
        /// <param name="data">Server message receivers data</param>
        /// <returns></returns>
        public ReplyHeader PostWSMessage(string category, object data)
        {
            return Task.Run(async () => await PostWSMessageAsync(category, data)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Posts a message to other users through the Websockets link.
        /// </summary>
        /// <param name="category">One of 'intrusion-to-all', 'notification-to-all'</param>
        /// <param name="data">Server message receivers data</param>
        /// <returns></returns>
        public async Task<ReplyHeader> PostWSMessageAsync(string category, object data)
        {
            // The data is serialized to a JSON string and sent as a string value inside Data, not
            // as a nested object.
            var reply = await FetchJData("PostWSMessage",
                new JObject {["Category"] = category, ["Data"] = JsonConvert.SerializeObject(data)});
            return reply.header;
        }
        
        /// <summary>
        /// Indicates whether we're actually connected to the server using the WS link, to receive broadcast information
        /// </summary>
        public bool IsWSConnected => wsClient != null && wsClient.State == WebSocketState.Open;

        /// <summary>
        /// Opens a communication channel with the server so the server can communicate back to us.
        /// </summary>
        /// <exception cref="TalmenexAPIEXception">Thrown when the API object hasn't been properly initialized.</exception>
        public async Task<bool> WSOpenConnection()
        {
            // A missing Initialize is raised as an exception rather than a false return. The
            // message includes _initHistory to show the order of setup.
            if (!Initialized)
            {
                // this is a direct way for the user to realize that 'Initialize' wasn't called early enough
                throw new TalmenexAPIEXception($"API Not Initialized on {DateTime.Now:yyyy/MM/dd/hh/mm/ss/fff} WSOpen - {_initHistory}");
            }

            if (PreliminaryCheck != null)
            {
                // A failed preliminary check throws only when MustRaiseExceptions is set, and
                // otherwise returns false. exceptionError is not used.
                if (!PreliminaryCheck(out var exceptionError))
                {
                    if (MustRaiseExceptions)
                    {
                        throw new WSTalmenexAPIException();
                    }

                    return false;
                }
            }

            // Any earlier socket is closed first, so a second call does not leave two listeners on
            // one client.
            await WSCloseConnection().ConfigureAwait(false); // would be useless if already closed.
            if (!CanRunThreads)
            {
                return false;
            }

            // A fresh token source and client are made for each attempt. A cancelled source or
            // closed ClientWebSocket cannot be reused.
            WSCancellationTokenSrc = new CancellationTokenSource();
            wsClient = new ClientWebSocket();
            // The start request copies jParams, adds Method=WebSocketStart, and is sent
            // URL-encoded in the req query parameter of the connect URI.
            var jo = new JObject(jParams)
            {
                ["Method"] = "WebSocketStart"
            };
            try
            {
                // This flag is set before connecting, so it is already true if ConnectAsync
                // throws.
                _wsCommunicationRequested = true;
                await wsClient.ConnectAsync(new Uri(WS_URL + "?req=" + HttpUtility.UrlEncode(jo.ToString(Formatting.None))), WSCancellationTokenSrc.Token).ConfigureAwait(false);
                if (IsWSConnected)
                {
                    isWSAborted = false;

                    // launch listener thread
                    await (Task.Factory.StartNew(async () =>
                    {
                        isListenerExecuting = true;
                        // One buffer of WSResponseBufferSize bytes is reused, and each frame is
                        // decoded and appended to result until EndOfMessage.
                        var message = new ArraySegment<byte>(new byte[WSResponseBufferSize]);
                        try
                        {
                            while (!WSCancellationTokenSrc.IsCancellationRequested)
                            {
                                var result = string.Empty;
                                WebSocketReceiveResult ret;
                                do
                                {
                                    IsWSCommunicationOk = true;
                                    ret = await wsClient.ReceiveAsync(message, WSCancellationTokenSrc.Token); //OperationCanceledException
                                    // Each fragment is decoded on its own, so a multi-byte UTF-8
                                    // character split across two frames would decode wrongly.
                                    result += Encoding.UTF8.GetString(message.Array, message.Offset, ret.Count);
                                } while (!ret.EndOfMessage);

                                if (string.IsNullOrWhiteSpace(result))
                                {
                                    continue;
                                }
                                // Only an exact, ordinal, full-length match with WSKeepAliveMsg is
                                // skipped. Longer text that starts with it is still dispatched.
                                if (result.Length == WSKeepAliveMsg.Length && string.Compare(result, 0, WSKeepAliveMsg, 0, WSKeepAliveMsg.Length, StringComparison.Ordinal) == 0)
                                {
                                    // keep-alive message, don't count it as a signal
                                    continue;
                                }

                                try
                                {
                                    // A message that fails to deserialize, or a handler that
                                    // throws, is dropped so that the receive loop keeps running.
                                    OnWSResponse?.Invoke(JsonConvert.DeserializeObject<WSResponse>(result));
                                }
                                catch (Exception e)
                                {
                                    /* Don't care */
                                }
                            }
                        }
                        catch (OperationCanceledException e)
                        {
                            // Cancellation is the normal way to stop, through WSCloseConnection or
                            // WSAbort, so it does not call WSAbort.
                            IsWSCommunicationOk = false;
                            // this is expected while we're waiting
                        }
                        catch (Exception e)
                        {
                            // this must be an unexpected fail!
                            WSAbort();
                        }
                        finally
                        {
                            isListenerExecuting = false;
                        }
                    }, WSCancellationTokenSrc.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default)).ConfigureAwait(false);

                    // launch keep-alive thread
                    await (Task.Factory.StartNew(async () =>
                    {
                        isKAExecuting = true;
                        try
                        {
                            while (!WSCancellationTokenSrc.IsCancellationRequested)
                            {
                                // The delay uses the token so that a close wakes this loop at
                                // once. The cancellation check after it covers a cancel that
                                // arrives just as the delay ends.
                                await Task.Delay(WSWaitForKeepAlive, WSCancellationTokenSrc.Token); // OperationCanceledException
                                if (WSCancellationTokenSrc.IsCancellationRequested)
                                {
                                    break; // may happen - Don't send anything, since the token has been canceled
                                }

                                // The keep-alive is sent through WSSendMessageAsync, so it has the
                                // same Initialized and preliminary checks as other messages.
                                await WSSendKeepAliveAsync();
                            }
                        }
                        catch (OperationCanceledException e)
                        {
                            // this is expected while we wait, just don't care
                        }
                        catch (Exception e)
                        {
                            // this must be an unexpected fail, don't care though
                        }
                        finally
                        {
                            isKAExecuting = false;
                        }
                    }, WSCancellationTokenSrc.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default)).ConfigureAwait(false);

                    // True means the socket opened and both loops started. A state other than Open
                    // after connecting falls through to false without calling WSAbort.
                    return true;
                }
            }
            catch (Exception e)
            {
                // unknown error, I guess close connection
                WSAbort();
            }

            return false;
        }

        /// <summary>
        /// Tears the link down once and raises OnWSAbruptDisconnection. It does nothing when it has
        /// already run or when a close handshake is in progress or done.
        /// </summary>
        private void WSAbort()
        {
            if (isWSAborted)
            {
                return;
            }
            // The range from CloseSent to Closed also covers CloseReceived in the WebSocketState
            // order. A socket that is already closing was closed on purpose and is not reported as
            // abrupt.
            if (wsClient.State >= WebSocketState.CloseSent && wsClient.State <= WebSocketState.Closed)
            {
                return;
            }
            IsWSCommunicationOk = false;
            isWSAborted = true;
            // Cancelling before Abort ends both loops through OperationCanceledException instead
            // of letting them fail again.
            WSCancellationTokenSrc.Cancel();
            wsClient.Abort();
            OnWSAbruptDisconnection?.Invoke();
        }

        /// <summary>
        /// Sends an empty messages
        /// </summary>
        public bool WSSendKeepAlive()
        {
            return Task.Run(WSSendKeepAliveAsync).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends an empty messages
        /// </summary>
        public async Task<bool> WSSendKeepAliveAsync()
        {
            return await WSSendMessageAsync(WSKeepAliveMsg);
        }

        /// <summary>
        /// Sends a message to the server to be redirected to all other receivers
        /// </summary>
        /// <param name="message">message</param>
        public bool WSSendMessage(string message)
        {
            return Task.Run(async () => await WSSendMessageAsync(message)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends a message to the server to be redirected to all other receivers
        /// </summary>
        /// <param name="message">message</param>
        public async Task<bool> WSSendMessageAsync(string message)
        {
            if (!Initialized)
            {
                // A call made after the API stops being initialized also shuts the socket down,
                // not only refuses to send.
                await WSCloseConnection();
                return false;
            }

            if (IsWSConnected)
            {
                if (PreliminaryCheck != null)
                {
                    if (!PreliminaryCheck(out var exceptionError))
                    {
                        IsWSCommunicationOk = false;
                        if (MustRaiseExceptions)
                        {
                            throw new WSTalmenexAPIException();
                        }

                        return false;
                    }
                }

                try
                {
                    IsWSCommunicationOk = true;
                    // Each message goes out as one complete text frame, with endOfMessage set to
                    // true.
                    await wsClient.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, WSCancellationTokenSrc.Token).ConfigureAwait(false);
                }
                catch (WebSocketException e)
                {
                    // this must be an unexpected fail!
                    WSAbort();
                    // Only WebSocketException is handled here. Cancellation and other errors pass
                    // to the caller.
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes the WebSocket channel with the server, ensuring that no new data will arrive correctly
        /// </summary>
        /// <returns></returns>
        public async Task WSCloseConnection()
        {
            // Closing is also tried while still connecting, so an open that is still in progress
            // can be stopped.
            if (IsWSConnected || wsClient.State == WebSocketState.Connecting)
            {
                // Clearing this flag marks the close as requested rather than abrupt.
                _wsCommunicationRequested = false;
                IsWSCommunicationOk = false;

                try
                {
                    // CloseAsync is called only when the server has already given a close
                    // description. That description is echoed back as the reply.
                    if (!string.IsNullOrEmpty(wsClient.CloseStatusDescription))
                    {
                        await wsClient.CloseAsync(WebSocketCloseStatus.NormalClosure, wsClient.CloseStatusDescription, new CancellationTokenSource().Token).ConfigureAwait(false);
                    }

                    // Cancel is called even when CloseAsync is skipped, so the listener and
                    // keep-alive loops always stop.
                    WSCancellationTokenSrc.Cancel();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
    }
}
