using System.Text.Json.Serialization;
using System.ComponentModel;

namespace Admin.NET.Plugin.VoiceControlLighting.Dto;

/// <summary>
/// UDP发送请求Dto
/// </summary>
public class UdpSendRequest
{
    [Description("设备MAC地址")]
    [JsonPropertyName("macId")]
    public string? MacId { get; set; }

    [Description("指令内容")]
    [JsonPropertyName("content")]
    public string Content { get; set; } = string.Empty;

    /// <summary>
    /// These defaults apply only when the incoming JSON leaves the field out. They repeat the
    /// values in ApplicationConst.Database and ApplicationConst.Udp and have to be kept in step
    /// with them by hand.
    /// </summary>
    [Description("数据库服务器IP")]
    [JsonPropertyName("sqlServerIP")]
    public string SqlServerIP { get; set; } = "192.168.1.6";

    [Description("数据库服务器端口")]
    [JsonPropertyName("sqlServerPort")]
    public int SqlServerPort { get; set; } = 1433;

    [Description("数据库名称")]
    [JsonPropertyName("sqlDatabase")]
    public string SqlDatabase { get; set; } = "BLE_WMS";

    [Description("数据库用户名")]
    [JsonPropertyName("sqlUsername")]
    public string SqlUsername { get; set; } = "sa";

    [Description("数据库密码")]
    [JsonPropertyName("sqlPassword")]
    public string SqlPassword { get; set; } = "<db-password>";

    [Description("UDP监听IP")]
    [JsonPropertyName("udpListenIP")]
    public string UdpListenIP { get; set; } = "192.168.1.6";

    [Description("UDP监听端口")]
    [JsonPropertyName("udpPort")]
    public int UdpPort { get; set; } = 1053;
}
