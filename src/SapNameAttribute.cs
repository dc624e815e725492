/*
 * Names the SAP field, structure or table a mapped property reads.
 */
namespace SapCallService;

/// <summary>
/// 支持属性的名称指定
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class SapNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}
