// Replacement for Dbosoft.YaNco's data containers (functions, structures, tables), written from what
// SapCallService calls; see README.md.
namespace Dbosoft.YaNco;

public interface IDataContainer
{
}

public interface IFunction : IDataContainer
{
}

public interface IStructure : IDataContainer
{
}

public interface ITable
{
    IEnumerable<IStructure> Rows { get; }
}

/// <summary>
/// Holds a function's or structure's values by name: text for a field, a container for a structure, a table for a table.
/// </summary>
internal sealed class DataContainer(string name = "", Dictionary<string, object>? values = null) : IFunction, IStructure
{
    public string Name { get; } = name;

    public Dictionary<string, object> Values { get; } = values ?? new Dictionary<string, object>();
}

internal sealed class Table(List<IStructure> rows) : ITable
{
    public IEnumerable<IStructure> Rows => rows;
}
