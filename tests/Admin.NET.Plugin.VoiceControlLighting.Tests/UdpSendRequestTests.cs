/*
 * Deserializes UdpSendRequest with System.Text.Json, first from an object using camel-case keys
 * and then from an empty object. The first case checks that the keys bind to the properties. The
 * second checks that every unset property keeps its default, each matching its value in
 * ApplicationConst.
 */
using System.Text.Json;
using Admin.NET.Plugin.VoiceControlLighting.Const;
using Admin.NET.Plugin.VoiceControlLighting.Dto;

namespace Admin.NET.Plugin.VoiceControlLighting.Tests;

public class UdpSendRequestTests
{
    [Fact]
    public void Deserialize_BindsJsonNamesAndKeepsDefaultsInStepWithConstants()
    {
        // Default serializer options match names case-sensitively, so these keys, including the
        // upper-case IP in sqlServerIP, bind only through the JSON names the DTO declares.
        var request = JsonSerializer.Deserialize<UdpSendRequest>(
            """{"macId":"AA:BB:CC:DD:EE:FF","content":"on","sqlServerIP":"10.0.0.9","udpPort":2000}""")!;

        Assert.Equal("AA:BB:CC:DD:EE:FF", request.MacId);
        Assert.Equal("on", request.Content);
        Assert.Equal("10.0.0.9", request.SqlServerIP);
        Assert.Equal(2000, request.UdpPort);

        // With no keys, every property keeps its initializer: MacId is null and Content is empty.
        // The database and UDP settings must equal the constants, so changing either side alone
        // fails here.
        var defaults = JsonSerializer.Deserialize<UdpSendRequest>("{}")!;

        Assert.Null(defaults.MacId);
        Assert.Equal(string.Empty, defaults.Content);
        Assert.Equal(ApplicationConst.Database.DefaultServer, defaults.SqlServerIP);
        Assert.Equal(ApplicationConst.Database.DefaultPort, defaults.SqlServerPort);
        Assert.Equal(ApplicationConst.Database.DefaultDatabase, defaults.SqlDatabase);
        Assert.Equal(ApplicationConst.Database.DefaultUsername, defaults.SqlUsername);
        Assert.Equal(ApplicationConst.Database.DefaultPassword, defaults.SqlPassword);
        Assert.Equal(ApplicationConst.Udp.DefaultListenIP, defaults.UdpListenIP);
        Assert.Equal(ApplicationConst.Udp.DefaultPort, defaults.UdpPort);
    }
}
