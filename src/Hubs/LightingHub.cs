/*
 * Tracks SignalR client connections and manages group membership for real-time lighting data. A
 * static concurrent map from connection ID to user name is shared by every hub instance:
 * OnConnectedAsync adds an entry and joins the engine-monitor group, OnDisconnectedAsync removes
 * the entry, and the static query methods read the map from outside the hub. Clients join the
 * real-time data group with SubscribeToRealTimeData and leave it with UnsubscribeFromRealTimeData.
 */
using Admin.NET.Plugin.VoiceControlLighting.Const;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace Admin.NET.Plugin.VoiceControlLighting.Hubs;

/// <summary>
/// SignalR Hub 用于实时数据推送
/// </summary>
public class LightingHub : Hub
{
    private readonly ILogger<LightingHub> _logger;
    /// <summary>
    /// Static because SignalR creates a hub instance for each call, so an instance field would not
    /// outlive one call; the concurrent dictionary lets connects and disconnects on different
    /// threads update it safely together.
    /// </summary>
    private static readonly ConcurrentDictionary<string, string> _connections = new();

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="logger">SignalR 日志记录器</param>
    public LightingHub(ILogger<LightingHub> logger)
    {
        _logger = logger;
        // Runs on every hub construction, that is once per hub call rather than once per client.
        _logger.LogInformation("LightingHub 构造函数被调用");
    }

    /// <summary>
    /// 客户端连接时执行，用于注册新的连接信息
    /// </summary>
    /// <returns></returns>
    public override async Task OnConnectedAsync()
    {
        // Connection IDs are unique per connection, so TryAdd normally succeeds; if the key
        // already exists, the first entry is kept and no error is raised.
        var connectionId = Context.ConnectionId;
        // Unauthenticated connections and those without a name are stored as "Anonymous", so many
        // entries can share this value.
        var userName = Context.User?.Identity?.Name ?? "Anonymous";

        // 注册连接信息
        _connections.TryAdd(connectionId, userName);

        _logger.LogInformation("SignalR 客户端连接: {ConnectionId}, 用户: {UserName}, 来源: {Origin}",
            connectionId, userName, Context.GetHttpContext()?.Request.Headers["Origin"].ToString());

        // Every connection joins this group on connect, without asking. RealTimeData is joined
        // only through SubscribeToRealTimeData.
        await Groups.AddToGroupAsync(connectionId, ApplicationConst.SignalR.EngineMonitorsGroup);

        await base.OnConnectedAsync();
    }

    /// <summary>
    /// 客户端断开连接时执行
    /// </summary>
    /// <param name="exception"></param>
    /// <returns></returns>
    public override async Task OnDisconnectedAsync(Exception? exception)
    {
        var connectionId = Context.ConnectionId;
        // If the ID was never registered, userName stays null and the log lines below show no
        // user.
        _connections.TryRemove(connectionId, out var userName);

        // A non-null exception means the connection closed with an error; only its message is
        // logged, not the stack trace.
        if (exception != null)
        {
            _logger.LogWarning("SignalR 客户端异常断开: {ConnectionId}, 用户: {UserName}, 异常: {Exception}",
                connectionId, userName, exception.Message);
        }
        else
        {
            _logger.LogInformation("SignalR 客户端正常断开: {ConnectionId}, 用户: {UserName}", connectionId, userName);
        }

        await base.OnDisconnectedAsync(exception);
    }

    /// <summary>
    /// 客户端请求订阅实时数据
    /// </summary>
    /// <returns></returns>
    public async Task SubscribeToRealTimeData()
    {
        // The group is joined before the confirmation is sent, so the caller is already in
        // RealTimeData when it receives ConnectionEstablished, whose Timestamp is server local
        // time.
        await Groups.AddToGroupAsync(Context.ConnectionId, ApplicationConst.SignalR.RealTimeDataGroup);
        _logger.LogInformation("客户端 {ConnectionId} 订阅实时数据", Context.ConnectionId);

        // 立即发送连接确认消息
        await Clients.Caller.SendAsync("ConnectionEstablished", new
        {
            Message = "成功订阅实时数据",
            Timestamp = DateTime.Now,
            ConnectionId = Context.ConnectionId
        });
    }

    /// <summary>
    /// 客户端请求取消订阅实时数据
    /// </summary>
    /// <returns></returns>
    public async Task UnsubscribeFromRealTimeData()
    {
        // Leaves RealTimeData only; the EngineMonitors membership from connect stays, and no reply
        // is sent.
        await Groups.RemoveFromGroupAsync(Context.ConnectionId, ApplicationConst.SignalR.RealTimeDataGroup);
        _logger.LogInformation("客户端 {ConnectionId} 取消订阅实时数据", Context.ConnectionId);
    }

    /// <summary>
    /// 客户端请求当前状态
    /// </summary>
    /// <returns></returns>
    public async Task RequestCurrentStatus()
    {
        _logger.LogInformation("客户端 {ConnectionId} 请求当前状态", Context.ConnectionId);
        // ActiveConnections counts every entry in the shared map, including clients that never
        // subscribed.
        await Clients.Caller.SendAsync("CurrentStatusResponse", new
        {
            Message = "状态请求已处理",
            Timestamp = DateTime.Now,
            ActiveConnections = GetConnectionCount()
        });
    }

    /// <summary>
    /// 获取当前连接数
    /// </summary>
    /// <returns>返回当前连接数</returns>
    public static int GetConnectionCount()
    {
        return _connections.Count;
    }

    /// <summary>
    /// 获取所有连接信息
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, string> GetAllConnections()
    {
        // Returns a snapshot copy, so callers can iterate or change it without touching the live
        // map.
        return new Dictionary<string, string>(_connections);
    }

    /// <summary>
    /// 获取当前在线用户列表
    /// </summary>
    /// <returns></returns>
    public static List<string> GetOnlineUsers()
    {
        // Distinct drops repeated names, so a user with two connections, or several anonymous
        // clients, appears once.
        return _connections.Values.Distinct().ToList();
    }
}
