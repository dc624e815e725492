/*
 * Builds a nested input tree of fields, structures and tables through chained calls that return
 * the same instance. Each structure or table row is a fresh RfcInput filled by a caller delegate,
 * and tables are looked up by name so repeated calls append rows to one table.
 */
namespace SapCallService;

/// <summary>
/// RFC 输入参数构建器
/// </summary>
[Obsolete("RfcInput 已被 YaNco 原生输入写法替代，保留仅用于过渡，可删除。")]
public class RfcInput
{
    private readonly List<object> _entries = [];

    /// <summary>
    /// 条目列表(字段、结构体、表)
    /// </summary>
    public IReadOnlyList<object> Entries => _entries;

    /// <summary>
    /// 创建输入构建器
    /// </summary>
    public static RfcInput Create() => new();

    /// <summary>
    /// 添加标量字段
    /// </summary>
    public RfcInput Field(string name, object value)
    {
        _entries.Add(new RfcField(name, value));
        return this;
    }

    /// <summary>
    /// 添加 RFC 结构体
    /// </summary>
    public RfcInput Structure(string name, Func<RfcInput, RfcInput> builder)
    {
        // The stored value is whatever the delegate returns, not necessarily the instance passed
        // in.
        var structInput = builder(new RfcInput());
        _entries.Add(new RfcStructure(name, structInput));
        return this;
    }

    /// <summary>
    /// 添加表(单行单列的便捷形式)
    /// </summary>
    public RfcInput Table(string name, string fieldName, object value)
    {
        return Table(name, row => row.Field(fieldName, value));
    }

    /// <summary>
    /// 添加表(多行单列的便捷形式)
    /// </summary>
    public RfcInput Table(string name, string fieldName, IEnumerable<object> values)
    {
        // Each value becomes its own one-field row in the same table, and an empty sequence adds
        // no table at all.
        foreach (var value in values)
            Table(name, fieldName, value);
        return this;
    }

    /// <summary>
    /// 添加表(每一行通过构建器函数定义)
    /// </summary>
    public RfcInput Table(string name, Func<RfcInput, RfcInput> builder)
    {
        // Calling this twice with name "X" yields one table holding two rows, not two tables.
        var table = GetOrCreateTable(name);
        table.Items.Add(builder(new RfcInput()));
        return this;
    }


    /// <summary>
    /// 添加表(通过表构建器添加行)
    /// </summary>
    public RfcInput Table(string name, Func<TableBuilder, TableBuilder> builder)
    {
        // The delegate's return value is ignored and rows exist only through Item calls, so a
        // delegate that calls none adds no table.
        builder(new TableBuilder(this, name));
        return this;
    }

    /// <summary>
    /// 添加表(每一行通过配置回调定义)
    /// </summary>
    public RfcInput TableRow(string name, Action<RfcInput> configure)
    {
        // Unlike the delegate overloads, the row stored is the very instance handed to the
        // callback.
        var rowInput = new RfcInput();
        configure(rowInput);
        var table = GetOrCreateTable(name);
        table.Items.Add(rowInput);
        return this;
    }

    private RfcTable GetOrCreateTable(string name)
    {
        // The match is an ordinal, case-sensitive linear scan, so "item" and "ITEM" become
        // separate tables.
        var existing = _entries.OfType<RfcTable>().FirstOrDefault(x => x.Name == name);
        if (existing != null) return existing;

        var created = new RfcTable(name);
        _entries.Add(created);
        return created;
    }

    /// <summary>
    /// 表构建器
    /// </summary>
    [Obsolete("RfcInput.TableBuilder 已被 YaNco 原生 SetTable 替代，保留仅用于过渡，可删除。")]
    public class TableBuilder
    {
        private readonly RfcInput _owner;
        private readonly string _tableName;

        internal TableBuilder(RfcInput owner, string tableName)
        {
            _owner = owner;
            _tableName = tableName;
        }

        /// <summary>
        /// 添加行
        /// </summary>
        public TableBuilder Item(Func<RfcInput, RfcInput> builder)
        {
            _owner.Table(_tableName, builder);
            return this;
        }
    }
}
