namespace Admin.NET.Plugin.VoiceControlLighting.Const;

/// <summary>
/// 应用程序常量
/// </summary>
public static class ApplicationConst
{
    /// <summary>
    /// 应用名
    /// </summary>
    public const string GroupName = "Udp声控灯亮起服务";

    /// <summary>
    /// Beacon 相关常量
    /// </summary>
    public static class Beacon
    {
        /// <summary>
        /// 标准 Beacon 包大小
        /// </summary>
        public const int PacketSize = 24;

        /// <summary>
        /// Beacon ID 大小
        /// </summary>
        public const int BeaconIdSize = 12;

        /// <summary>
        /// RSSI 大小
        /// </summary>
        public const int RssiSize = 2;

        /// <summary>
        /// 最大最近 Beacon 数量
        /// </summary>
        public const int MaxRecentBeacons = 50;

        /// <summary>
        /// 在线设备检测超时时间（分钟）
        /// </summary>
        public const int OnlineDeviceTimeoutMinutes = 5;

        /// <summary>
        /// 最近数据检测超时时间（分钟）
        /// </summary>
        public const int RecentDataTimeoutMinutes = 10;
    }

    /// <summary>
    /// 数据库相关常量
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// 默认数据库服务器地址
        /// </summary>
        public const string DefaultServer = "192.168.1.6";

        /// <summary>
        /// 默认数据库端口
        /// </summary>
        public const int DefaultPort = 1433;

        /// <summary>
        /// 默认数据库名称
        /// </summary>
        public const string DefaultDatabase = "BLE_WMS";

        /// <summary>
        /// 默认数据库用户名
        /// </summary>
        public const string DefaultUsername = "sa";

        /// <summary>
        /// 默认数据库密码
        /// </summary>
        public const string DefaultPassword = "<db-password>";
    }

    /// <summary>
    /// SignalR 相关常量
    /// </summary>
    public static class SignalR
    {
        /// <summary>
        /// SignalR Hub 路径
        /// </summary>
        public const string HubPath = "/lightingHub";

        /// <summary>
        /// 实时数据推送组名
        /// </summary>
        public const string RealTimeDataGroup = "RealTimeData";

        /// <summary>
        /// 发动机监控客户端组名
        /// </summary>
        public const string EngineMonitorsGroup = "EngineMonitors";

        /// <summary>
        /// 广播间隔（秒）
        /// </summary>
        public const int BroadcastIntervalSeconds = 3;
    }

    /// <summary>
    /// UDP 相关常量
    /// </summary>
    public static class Udp
    {
        /// <summary>
        /// 默认监听端口
        /// </summary>
        public const int DefaultPort = 1053;

        /// <summary>
        /// 最小端口号
        /// </summary>
        public const int MinPort = 1024;

        /// <summary>
        /// 最大端口号
        /// </summary>
        public const int MaxPort = 65535;

        /// <summary>
        /// 默认监听IP
        /// </summary>
        public const string DefaultListenIP = "192.168.1.6";
    }
}
