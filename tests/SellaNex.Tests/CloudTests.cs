using System;
using System.IO;
using System.Linq;
using System.Threading;
using SellaNex;
using Xunit;

public sealed class CloudTests : IClassFixture<CloudFixture>, IDisposable
{
    const string USER = CloudFixture.USER, PASSWORD = CloudFixture.PASSWORD, CLIENT = "FAStudio-test";
    const ulong DEVICE = CloudFixture.DEVICE;
    readonly CloudFixture fixture;
    Cloud.Server server;

    public CloudTests(CloudFixture fixture)
    {
        this.fixture = fixture;
    }

    public void Dispose() => server?.Stop();

    TalmenexAPI Api(double ttlSeconds = 3600)
    {
        server ??= fixture.StartServer(ttlSeconds);
        string url = "http://127.0.0.1:" + server.Port;
        return new TalmenexAPI(url + "/rest", "ws://127.0.0.1:1/ws", url + "/data", url + "/push", CloudContext.FIRE, name: "FA Studio");
    }

    static (ReplyHeader, SellaNex.Data.RegistrationData) SignIn(TalmenexAPI api, string password = PASSWORD)
    {
        return api.InitAPI(USER, password, CLIENT, "test", "info", "FAStudio", "1.0", "mono");
    }

    [Fact]
    public void SignInThenRestoreTheStoredSession()
    {
        var (header, data) = SignIn(Api());
        Assert.True(header, header.ErrMsg);

        // a new client with the stored token (a program restart) authenticates without a password
        var restored = Api();
        Assert.True(restored.InitAPI(CLIENT, data.Token).Item1);
        var (ih, installation) = restored.GetInstallation();
        Assert.True(ih, ih.ErrMsg);
        Assert.True(installation.FSD.Single(d => d.Id == DEVICE).IsOnline);
        Assert.True(installation.FSD.Single(d => d.Id == 8).IsDead);

        Assert.Equal(ErrorCode.INVALIDTOKEN, Api().InitAPI(CLIENT, data.Token.ToLowerInvariant()).Item1.StatusCode);
    }

    [Fact]
    public void WrongPasswordIsRefusedWithTheApiMessage()
    {
        var api = Api();
        var (header, _) = SignIn(api, "wrong");
        Assert.Equal(ErrorCode.AUTHFAILED, header.StatusCode);
        Assert.False(string.IsNullOrEmpty(header.ErrMsg));
        Assert.False(api.Initialized);
    }

    [Fact]
    public void ExpiredTokenIsRenewed()
    {
        var (_, data) = SignIn(Api(1));
        Thread.Sleep(1500);
        var restored = Api();
        bool renewed = false;
        restored.OnUserTokenRenewed += () => renewed = true;
        Assert.True(restored.InitAPI(CLIENT, data.Token).Item1);
        Assert.True(renewed);
        Assert.NotEqual(data.Token, restored.UserToken);
        Thread.Sleep(1500);
        Assert.True(restored.GetInstallation().Item1);
    }

    [Fact]
    public void DirectCommandsAreRelayedToTheDevice()
    {
        var api = Api();
        Assert.True(SignIn(api).Item1);
        var (oh, handle) = api.DirectOpen(DEVICE);
        Assert.True(oh, oh.ErrMsg);

        // GET_VERSION of the controller: status OK, then its module id
        var (sh, reply) = api.DirectFA100SendCommand(handle, FSD_Address.CPU, FSD_CommandType.GET_VERSION, null);
        Assert.True(sh, sh.ErrMsg);
        Assert.Equal(new byte[] { 0, 9 }, reply.Take(2));

        Assert.True(api.DirectClose(handle));
        Assert.Equal(ErrorCode.DEVBADHANDLE, api.DirectFA100SendCommand(handle, FSD_Address.CPU, FSD_CommandType.GET_VERSION, null).Item1.StatusCode);
    }

    [Fact]
    public void DatalogRecordsComeFromTheDevice()
    {
        var api = Api();
        Assert.True(SignIn(api).Item1);
        var (header, chunk) = api.FA100GetDatalog(DEVICE, 0, endDate: DateTime.UtcNow);
        Assert.True(header, header.ErrMsg);
        var bytes = new MemoryStream();
        chunk.Data.CopyTo(bytes);
        Assert.True(chunk.NumBlocks > 0);
        Assert.Equal(chunk.NumBlocks * 14, bytes.Length);
        Assert.InRange(BitConverter.ToUInt32(bytes.ToArray(), (int)bytes.Length - 14), 1577836800u, (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    [Fact]
    public void PushCallsPostTheirForms()
    {
        var api = Api();
        Assert.True(SignIn(api).Item1);
        Assert.True(api.ActivatePush("push-token-1", DeviceType.ANDROID));
        Assert.True(api.SetPushBadge(3));
    }
}
