using Dbosoft.YaNco;

namespace SapCallService;

/// <summary>
/// The services dispose the Context they read after one call, so every read of this property is
/// treated as owning a context.
/// </summary>
public interface ISapRfcFactory
{
    public RfcContext Context { get; }

    public bool IsInitialized { get; }

    // 初始化SAP数据库
    public void Initialize(SapConnectionBuilder builder);
}

/// <summary>
/// Option codes for select-option range rows. Each is paired with a sign from SapSignal.
/// </summary>
public static class SapOption
{
    /*选择项选项（SELOPTION）可设置以下运算符：EQ（等于）、NE（不等于）、BT（介于，用于进行范围检查）、NB（不介于，用于进行范围检查）、CP（包含模式）、NP（不包含模式）、LT（小于）、LE（小于或等于）、GT（大于）以及GE（大于或等于）。*/

    /// <summary>
    /// Equal to
    /// 等于
    /// </summary>
    public const string Equal = "EQ";

    /// <summary>
    /// Not Equal to
    /// 不等于
    /// </summary>
    public const string NotEqual = "NE";

    /// <summary>
    /// Between and
    /// 介于
    /// </summary>
    public const string Between = "BT";

    /// <summary>
    /// Outside the between-and range
    /// 不介于
    /// </summary>
    public const string Outside = "NB";

    /// <summary>
    /// Contains
    /// 包含
    /// </summary>
    public const string Contains = "CP";

    /// <summary>
    /// Does not contain
    /// 不包含
    /// </summary>
    public const string NotContains = "NP";

    /// <summary>
    /// Less than
    /// 小于
    /// </summary>
    public const string LessThan = "LT";

    /// <summary>
    /// Less than or equal to
    /// 小于等于
    /// </summary>
    public const string LessThanOrEqual = "LE";

    /// <summary>
    /// Greater than
    /// 大于
    /// </summary>
    public const string GreaterThan = "GT";

    /// <summary>
    /// Greater than or equal to
    /// 大于等于
    /// </summary>
    public const string GreaterThanOrEqual = "GE";
}

public static class SapSignal
{
    // Include
    public const string Inclusive = "I";

    // Exclude
    public const string Exclusive = "E";
}
