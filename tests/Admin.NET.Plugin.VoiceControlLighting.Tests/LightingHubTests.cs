/*
 * Runs the example host in memory through WebApplicationFactory and drives LightingHub with real
 * SignalR clients over long polling. One test checks that connections enter and leave the hub's
 * static connection map and are counted in the status reply. The other sends to the real-time and
 * engine-monitor groups and checks which messages one connection gets as it subscribes and
 * unsubscribes. Counts are compared with a baseline read at the start of each test rather than
 * with fixed numbers.
 */
using System.Text.Json;
using System.Threading.Channels;
using Admin.NET.Plugin.VoiceControlLighting.Const;
using Admin.NET.Plugin.VoiceControlLighting.Hubs;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.NET.Plugin.VoiceControlLighting.Tests;

/// <summary>
/// Both hub tests share one class, so they run one after the other: the hub's connection map is static.
/// </summary>
public class LightingHubTests : IClassFixture<WebApplicationFactory<Program>>
{
    /// <summary>
    /// Upper bound for every wait here: status replies, channel reads and WaitUntil polling.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
    private readonly WebApplicationFactory<Program> _factory;

    public LightingHubTests(WebApplicationFactory<Program> factory) => _factory = factory;

    [Fact]
    public async Task Connections_AreTrackedAndReportedInStatus()
    {
        var before = LightingHub.GetConnectionCount();
        var first = await ConnectAsync();
        var second = await ConnectAsync();
        // The count is polled rather than asserted at once, giving the server time to register
        // both connections.
        await WaitUntil(() => LightingHub.GetConnectionCount() == before + 2);

        var connections = LightingHub.GetAllConnections();
        Assert.Equal("Anonymous", connections[first.ConnectionId!]);
        Assert.Equal("Anonymous", connections[second.ConnectionId!]);
        // Two unauthenticated connections share the name Anonymous, yet it must appear exactly
        // once among online users.
        Assert.Single(LightingHub.GetOnlineUsers(), user => user == "Anonymous");

        var status = new TaskCompletionSource<JsonElement>();
        // The handler completes the TaskCompletionSource with the status payload, whose
        // activeConnections must equal the baseline plus these two.
        first.On<JsonElement>("CurrentStatusResponse", status.SetResult);
        await first.InvokeAsync("RequestCurrentStatus");
        var response = await status.Task.WaitAsync(Timeout);
        Assert.Equal(before + 2, response.GetProperty("activeConnections").GetInt32());

        // Stopping one client at a time checks that each disconnect removes only its own entry.
        await second.StopAsync();
        await WaitUntil(() => LightingHub.GetConnectionCount() == before + 1);
        await first.StopAsync();
        await WaitUntil(() => LightingHub.GetConnectionCount() == before);
    }

    [Fact]
    public async Task RealTimeData_ReachesOnlySubscribedConnections()
    {
        var before = LightingHub.GetConnectionCount();
        var hubContext = _factory.Services.GetRequiredService<IHubContext<LightingHub>>();
        var received = Channel.CreateUnbounded<string>();
        var connection = await ConnectAsync();
        // Messages are queued in an unbounded channel and read in arrival order, one per Next
        // call.
        connection.On<string>("Data", data => received.Writer.TryWrite(data));
        var established = new TaskCompletionSource<JsonElement>();
        connection.On<JsonElement>("ConnectionEstablished", established.SetResult);
        // The hub dispatches no call before OnConnectedAsync has finished, so this one returning
        // means the connection has joined EngineMonitors.
        await connection.InvokeAsync("RequestCurrentStatus");

        Task<string> Next() => received.Reader.ReadAsync().AsTask().WaitAsync(Timeout);

        // Sends the real-time message first and the marker second, then returns the first message
        // that arrives. Getting the marker first means the real-time message was not delivered to
        // this connection.
        async Task<string> SendAndReceive()
        {
            await hubContext.Clients.Group(ApplicationConst.SignalR.RealTimeDataGroup).SendAsync("Data", "real-time");
            await hubContext.Clients.Group(ApplicationConst.SignalR.EngineMonitorsGroup).SendAsync("Data", "marker");
            return await Next();
        }

        // Not yet subscribed, so the marker is the first message.
        Assert.Equal("marker", await SendAndReceive());

        await connection.InvokeAsync("SubscribeToRealTimeData");
        // The confirmation is read only after subscribing and must carry this connection's id.
        var confirmation = await established.Task.WaitAsync(Timeout);
        Assert.Equal(connection.ConnectionId, confirmation.GetProperty("connectionId").GetString());
        // Once subscribed, both messages arrive in send order: real-time first, then the marker,
        // which the next line reads from the channel.
        Assert.Equal("real-time", await SendAndReceive());
        Assert.Equal("marker", await Next());

        await connection.InvokeAsync("UnsubscribeFromRealTimeData");
        // After unsubscribing, the marker is again the first message, so real-time data no longer
        // reaches this connection.
        Assert.Equal("marker", await SendAndReceive());

        await connection.StopAsync();
        await WaitUntil(() => LightingHub.GetConnectionCount() == before);
    }

    private async Task<HubConnection> ConnectAsync()
    {
        // Routes the client through the test server's in-memory handler; long polling keeps all
        // traffic on plain HTTP requests that this handler can serve.
        var connection = new HubConnectionBuilder()
            .WithUrl(new Uri(_factory.Server.BaseAddress, "lightingHub"), options =>
            {
                options.HttpMessageHandlerFactory = _ => _factory.Server.CreateHandler();
                options.Transports = HttpTransportType.LongPolling;
            })
            .Build();
        await connection.StartAsync();
        return connection;
    }

    /// <summary>
    /// Checks the condition every 50 ms and fails the test once Timeout passes without it holding.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow + Timeout;
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "Timed out waiting for the hub.");
            await Task.Delay(50);
        }
    }
}
