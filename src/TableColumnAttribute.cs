namespace SapCallService;

/// <summary>
/// 表格列
/// </summary>
/// <param name="title"></param>
/// <param name="width"></param>
[AttributeUsage(AttributeTargets.Property)]
public sealed class TableColumnAttribute(string title, double width = 0) : Attribute
{
    /// <summary>
    /// Column heading text; nothing in these files reads it during RFC mapping.
    /// </summary>
    public string Title { get; } = title;

    /// <summary>
    /// Zero, the default, leaves the width unset.
    /// </summary>
    public double Width { get; } = width;
}
