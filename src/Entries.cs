namespace SapCallService;

/// <summary>
/// RFC 输入字段
/// </summary>
[Obsolete("RfcField 属于旧输入封装，保留仅用于过渡，可删除。")]
public record RfcField(string Name, object? Value);

/// <summary>
/// RFC 输入结构体
/// </summary>
[Obsolete("RfcStructure 属于旧输入封装，保留仅用于过渡，可删除。")]
public record RfcStructure(string Name, RfcInput Value);

/// <summary>
/// RFC 输入表
/// </summary>
[Obsolete("RfcTable 属于旧输入封装，保留仅用于过渡，可删除。")]
public class RfcTable(string name)
{
    /// <summary>
    /// Used as the key when later calls for the same table name are merged.
    /// </summary>
    public string Name { get; } = name;

    /// <summary>
    /// Rows keep insertion order; each row is an RfcInput holding that row's columns.
    /// </summary>
    public List<RfcInput> Items { get; } = [];
}
