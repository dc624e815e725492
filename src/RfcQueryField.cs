namespace SapCallService;

/// <summary>
/// 查询条件值对象，支持字段、操作符、低/高值的表达
/// </summary>
/// <typeparam name="T">参数类型</typeparam>
public class RfcQueryField<T>(T? lowValue, string signal = "I", string option = "EQ", T? highValue = default)
{
    /// <summary>
    /// 参数I，E
    /// </summary>
    public string Signal { get; set; } = signal;
    /// <summary>
    /// 参数EQ,GE,LE
    /// </summary>
    public string Option { get; set; } = option;
    
    /// <summary>
    /// Written to the range's low field.
    /// </summary>
    public T? LowValue { get; set; } = lowValue;

    /// <summary>
    /// When null or the type's default (such as an unset date), the high field is left unset.
    /// </summary>
    public T? HighValue { get; set; } = highValue;

}
