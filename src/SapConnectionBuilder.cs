/*
 * Collects SAP connection parameters in a dictionary of text values keyed by the parameter names,
 * changed through chainable With methods that return the same builder. GetInfo reads the
 * dictionary back into a typed SapConnectionInfo, while GetBuilder and Build pass it to the YaNco
 * ConnectionBuilder to open connections.
 */
using Dbosoft.YaNco;

namespace SapCallService;

/// <summary>
///  连接参数构建器
/// </summary>
public class SapConnectionBuilder
{
    private readonly Dictionary<string, string> _settings;
    public SapConnectionBuilder()
    {
        // Default values: connection fields start empty, language ZH, and a pool of 5 to 10
        // connections with a 600-second idle timeout.
        _settings = new()
        {
            ["name"] = "", // 连接别名（可选）
            ["ashost"] = "", // SAP 服务器地址
            ["sysnr"] = "", // 系统编号
            ["client"] = "", // 客户端编号（如100）
            ["user"] = "", // SAP 用户名
            ["passwd"] = "", // 密码
            ["lang"] = "ZH", // 登录语言（如EN、ZH）

            //连接池
            ["pool_size"] = "5", // 连接池最小保留连接数
            ["max_pool_size"] = "10", // 连接池动态扩展时的最大连接数（需大于pool_size）
            ["idle_timeout"] = "600" // 空闲连接超时时间（单位：秒，10分钟）
        };
    }

    public SapConnectionBuilder(Dictionary<string, string> settings)
    {
        // The caller's dictionary is kept as given, so later With calls change it too.
        _settings = settings;
    }

    /// <summary>
    /// systemNumber defaults to "01" when not given.
    /// </summary>
    public SapConnectionBuilder WithClientInfo(string name, string address, string client, string systemNumber = "01")
    {
        _settings["name"] = name;
        _settings["ashost"] = address;
        _settings["sysnr"] = systemNumber;
        _settings["client"] = client;
        return this;
    }

    public SapConnectionBuilder WithCredentials(string username, string password)
    {
        _settings["user"] = username;
        _settings["passwd"] = password;
        return this;
    }

    public SapConnectionBuilder WithLanguage(string language)
    {
        _settings["lang"] = language;
        return this;
    }

    public SapConnectionBuilder WithPoolSize(int size)
    {
        // Numbers are stored as text because every setting is a string.
        _settings["pool_size"] = size.ToString();
        return this;
    }

    public SapConnectionBuilder WithMaxPoolSize(int size)
    {
        _settings["max_pool_size"] = size.ToString();
        return this;
    }

    public SapConnectionBuilder WithIdleTimeout(int timeout)
    {
        _settings["idle_timeout"] = timeout.ToString();
        return this;
    }

    public SapConnectionInfo GetInfo()
    {
        // A missing key gives an empty string or -1; a value that is not valid integer text makes
        // int.Parse throw, which can happen with a dictionary passed to the second constructor.
        return new SapConnectionInfo
        {
            Name = _settings.TryGetValue("name", out var name) ? name : string.Empty,
            Host = _settings.TryGetValue("ashost", out var host) ? host : string.Empty,
            SystemNumber = _settings.TryGetValue("sysnr", out var systemNumber) ? systemNumber : string.Empty,
            Client = _settings.TryGetValue("client", out var client) ? client : string.Empty,
            User = _settings.TryGetValue("user", out var user) ? user : string.Empty,
            Password = _settings.TryGetValue("passwd", out var password) ? password : string.Empty,
            Language = _settings.TryGetValue("lang", out var lang) ? lang : string.Empty,
            PoolSize = _settings.TryGetValue("pool_size", out var poolSize) ? int.Parse(poolSize) : -1,
            MaxPoolSize = _settings.TryGetValue("max_pool_size", out var maxPoolSize) ? int.Parse(maxPoolSize) : -1,
            IdleTimeout = _settings.TryGetValue("idle_timeout", out var timeout) ? int.Parse(timeout) : -1
        };
    }

    public ConnectionBuilder GetBuilder()
    {
        return new ConnectionBuilder(_settings);
    }

    public IRfcContext Build()
    {
        // Each call creates a new connection builder over the current settings and wraps it in a
        // new RfcContext.
        return new RfcContext(new ConnectionBuilder(_settings).Build());
    }
}

/// <summary>
/// Typed copy of the settings returned by GetInfo; changing it does not change the builder.
/// </summary>
public class SapConnectionInfo
{
    public string Name { get; set; }
    public string Host { get; set; }
    public string SystemNumber { get; set; }
    public string Client { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
    public string Language { get; set; }
    public int PoolSize { get; set; }
    public int MaxPoolSize { get; set; }
    public int IdleTimeout { get; set; }
}
