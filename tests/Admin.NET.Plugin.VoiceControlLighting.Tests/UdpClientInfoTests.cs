/*
 * Checks that UdpClientInfo.Dispose stops a UDP listener bound to a free loopback port. After
 * Dispose the instance must report not running, the token must be cancelled, and the receive loop
 * must end within five seconds. A second Dispose must not throw.
 */
using System.Net;
using System.Net.Sockets;

namespace Admin.NET.Plugin.VoiceControlLighting.Tests;

public class UdpClientInfoTests
{
    [Fact]
    public async Task Dispose_StopsTheListenerAndCanBeRepeated()
    {
        // Port 0 lets the operating system pick a free port, which is read back from the socket
        // further down.
        var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        var cts = new CancellationTokenSource();
        var token = cts.Token;
        var listenTask = Task.Run(async () =>
        {
            while (!token.IsCancellationRequested)
            {
                // The loop has no other exit, so its task completes only after Dispose cancels the
                // token or the socket stops; WhenAny counts a faulted or cancelled task as
                // finished.
                await client.ReceiveAsync(token);
            }
        });
        var port = ((IPEndPoint)client.Client.LocalEndPoint!).Port;
        var info = new UdpClientInfo(client, cts, listenTask, "127.0.0.1", port);

        info.Dispose();

        Assert.False(info.IsRunning);
        Assert.True(token.IsCancellationRequested);
        var finished = await Task.WhenAny(listenTask, Task.Delay(TimeSpan.FromSeconds(5)));
        Assert.Same(listenTask, finished);
        info.Dispose();
    }
}
