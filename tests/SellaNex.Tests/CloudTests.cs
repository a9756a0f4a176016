/*
 * Signs in to a server started on a free port and registers a push token, then sets the badge
 * count. The class fixture's device process is shared by the class, while each test starts its own
 * server, which Dispose stops.
 */
using System;
using SellaNex;
using Xunit;

public sealed class CloudTests : IClassFixture<CloudFixture>, IDisposable
{
    const string USER = CloudFixture.USER, PASSWORD = CloudFixture.PASSWORD, CLIENT = "FAStudio-test";
    readonly CloudFixture fixture;
    Cloud.Server server;

    public CloudTests(CloudFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// Stops the server only if the test got as far as starting it.
    /// </summary>
    public void Dispose() => server?.Stop();

    [Fact]
    public void PushCallsPostTheirForms()
    {
        server = fixture.StartServer();
        string url = "http://127.0.0.1:" + server.Port;
        var api = new TalmenexAPI(url + "/rest", "ws://127.0.0.1:1/ws", url + "/data", url + "/push", CloudContext.FIRE, name: "FA Studio");
        Assert.True(api.InitAPI(USER, PASSWORD, CLIENT, "test", "info", "FAStudio", "1.0", "mono").Item1);
        Assert.True(api.ActivatePush("push-token-1", DeviceType.ANDROID));
        Assert.True(api.SetPushBadge(3));
    }
}
