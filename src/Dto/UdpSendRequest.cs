/*
 * Holds one UDP send request read from JSON: an optional device identifier, the instruction text,
 * and the database and UDP listener settings that a request may override. Each property is bound
 * by the key in its JsonPropertyName attribute rather than by its C# name.
 */
using System.Text.Json.Serialization;
using System.ComponentModel;
using Admin.NET.Plugin.VoiceControlLighting.Const;

namespace Admin.NET.Plugin.VoiceControlLighting.Dto;

/// <summary>
/// UDP发送请求Dto
/// </summary>
public class UdpSendRequest
{
    /// <summary>
    /// Nullable with no initializer, so a payload without macId leaves this null rather than empty.
    /// </summary>
    [Description("设备MAC地址")]
    [JsonPropertyName("macId")]
    public string? MacId { get; set; }

    /// <summary>
    /// Starts as an empty string, so a payload without content gives an empty instruction instead
    /// of null.
    /// </summary>
    [Description("指令内容")]
    [JsonPropertyName("content")]
    public string Content { get; set; } = string.Empty;

    /// <summary>
    /// These defaults apply only when the incoming JSON leaves the field out. They are the
    /// values in ApplicationConst.Database and ApplicationConst.Udp.
    /// </summary>
    [Description("数据库服务器IP")]
    [JsonPropertyName("sqlServerIP")]
    public string SqlServerIP { get; set; } = ApplicationConst.Database.DefaultServer;

    /// <summary>
    /// Plain int, so a JSON null for sqlServerPort makes deserialization fail instead of falling
    /// back to the default.
    /// </summary>
    [Description("数据库服务器端口")]
    [JsonPropertyName("sqlServerPort")]
    public int SqlServerPort { get; set; } = ApplicationConst.Database.DefaultPort;

    [Description("数据库名称")]
    [JsonPropertyName("sqlDatabase")]
    public string SqlDatabase { get; set; } = ApplicationConst.Database.DefaultDatabase;

    [Description("数据库用户名")]
    [JsonPropertyName("sqlUsername")]
    public string SqlUsername { get; set; } = ApplicationConst.Database.DefaultUsername;

    [Description("数据库密码")]
    [JsonPropertyName("sqlPassword")]
    public string SqlPassword { get; set; } = ApplicationConst.Database.DefaultPassword;

    [Description("UDP监听IP")]
    [JsonPropertyName("udpListenIP")]
    public string UdpListenIP { get; set; } = ApplicationConst.Udp.DefaultListenIP;

    /// <summary>
    /// Taken as sent: nothing in this type limits it to the MinPort to MaxPort range in
    /// ApplicationConst.Udp.
    /// </summary>
    [Description("UDP监听端口")]
    [JsonPropertyName("udpPort")]
    public int UdpPort { get; set; } = ApplicationConst.Udp.DefaultPort;
}
