/*
 * Holds one UDP listener's socket, its cancellation source and its listen task, together with the
 * IP and port it listens on, so the listener can be tracked and stopped as one unit. The
 * constructor marks the instance as running and records when it was created. Dispose clears that
 * flag, signals cancellation, then closes and releases the socket and the token source, swallowing
 * any exception.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Admin.NET.Plugin.VoiceControlLighting;

/// <summary>
/// UDP客户端信息
/// </summary>
public class UdpClientInfo : IDisposable
{
    /// <summary>
    /// UDP客户端
    /// </summary>
    public UdpClient Client { get; set; } = null!;
    
    /// <summary>
    /// 取消令牌源
    /// </summary>
    public CancellationTokenSource CancellationTokenSource { get; set; } = null!;
    
    /// <summary>
    /// 监听任务
    /// </summary>
    public Task ListenTask { get; set; } = null!;
    
    /// <summary>
    /// 监听IP地址
    /// </summary>
    public string ListenIP { get; set; } = null!;
    
    /// <summary>
    /// 端口号
    /// </summary>
    public int Port { get; set; }
    
    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreatedTime { get; set; }
    
    /// <summary>
    /// 是否正在运行
    /// </summary>
    public bool IsRunning { get; set; }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public UdpClientInfo(UdpClient client, CancellationTokenSource cancellationTokenSource, Task listenTask, string listenIP, int port)
    {
        Client = client;
        CancellationTokenSource = cancellationTokenSource;
        ListenTask = listenTask;
        ListenIP = listenIP;
        Port = port;
        // Creation time is recorded as local time, not UTC.
        CreatedTime = DateTime.Now;
        IsRunning = true;
    }
    
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        try
        {
            IsRunning = false;
            // Cancellation is signalled before the socket is closed. The token source is disposed
            // last, because calling Cancel on a disposed source would throw.
            CancellationTokenSource?.Cancel();
            Client?.Close();
            Client?.Dispose();
            CancellationTokenSource?.Dispose();
        }
        catch (Exception)
        {
            // 忽略释放过程中的异常
        }
    }
}
