using System;

namespace Admin.NET.Plugin.VoiceControlLighting;

/// <summary>
/// 信标数据模型
/// </summary>
public record BeaconData(
    string BeaconId,      // 信标ID
    int Rssi,            // 信号强度
    string RemoteAddress,  // 远程地址
    int RemotePort,      // 远程端口
    int DcdyH,          // 电池电压高位
    int DcdyL,          // 电池电压低位
    DateTime Timestamp);  // 接收时间

/// <summary>
/// 设备信息模型
/// </summary>
public record DeviceInfo(
    string Id,           // ID
    string Name,         // LED设备名称
    string MacAddress,   // Mac地址
    string Ip,           // 设备IP地址
    int Port,            // 设备端口
    bool IsOnline,       // 在线状态
    DateTime LastSeen);  // 最后活跃时间

/// <summary>
/// 通用响应模型
/// </summary>
public record ServiceResponse<T>(
    bool Success,        // 是否成功
    T? Data,            // 返回数据
    string? Message);   // 返回信息

/// <summary>
/// 服务状态模型
/// </summary>
public record EngineStatus(
    bool IsRunning,      // 是否运行
    string Port,         // 监听端口
    int ConnectionCount, // 当前连接数
    string Database,     // 数据库连接
    TimeSpan Uptime);    // 运行时间 

/// <summary>
/// 连接状态模型
/// </summary>
public record ConnectionStatus(
    bool IsConnected,    // 是否连接成功
    string Ip,          // IP地址
    int Latency,        // 连接延迟(ms)
    DateTime LastCheck); // 最后检查时间 
