// Plain stand-in for an SAP ERP system, which these machines lack: systems run in process, registered by host name
// (the ashost setting) with their data read from a JSON file. See README.md.
using System.Collections.Concurrent;
using System.Text.Json;
using Dbosoft.YaNco;
using LanguageExt;

namespace SapStandIn;

/// <summary>
/// A function's call as the caller sent it, before the system answered.
/// </summary>
public record SentCall(string Function, IFunction Input);

/// <summary>
/// An SAP system whose data maps function name -> parameter name -> text (an export field), object (a structure) or
/// array of objects (a table). Every system answers RFC_PING.
/// </summary>
public class SapSystem : IConnection
{
    private static readonly ConcurrentDictionary<string, SapSystem> Systems = new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, Dictionary<string, object>> _functions;

    private readonly ConcurrentQueue<SentCall> _calls = new();

    private SapSystem(Dictionary<string, Dictionary<string, object>> functions) => _functions = functions;

    /// <summary>
    /// What each call sent, oldest first.
    /// </summary>
    public IReadOnlyList<SentCall> Calls => _calls.ToList();

    /// <summary>
    /// Registers (or replaces) the system answering at <paramref name="host"/> with the data in <paramref name="dataFile"/>.
    /// </summary>
    public static SapSystem Register(string host, string dataFile)
    {
        using var document = JsonDocument.Parse(File.ReadAllText(dataFile));
        var functions = document.RootElement.EnumerateObject().ToDictionary(
            function => function.Name,
            function => ((DataContainer)ToValue(function.Value)).Values);
        return Systems[host] = new SapSystem(functions);
    }

    internal static EitherAsync<RfcError, IConnection> Connect(IDictionary<string, string> settings)
        => settings.TryGetValue("ashost", out var host) && Systems.TryGetValue(host, out var system)
            ? Prelude.Right<RfcError, IConnection>(system).ToAsync()
            : Prelude.Left<RfcError, IConnection>(
                RfcError.Error($"partner '{host}' not reached", RfcRc.RFC_COMMUNICATION_FAILURE)).ToAsync();

    public EitherAsync<RfcError, IFunction> CreateFunction(string name)
        => name == "RFC_PING" || _functions.ContainsKey(name)
            ? Prelude.Right<RfcError, IFunction>(new DataContainer(name)).ToAsync()
            : Prelude.Left<RfcError, IFunction>(
                RfcError.Error($"function module {name} not found", RfcRc.RFC_NOT_FOUND)).ToAsync();

    /// <summary>
    /// Sets the data's export fields and structures as they are. Each data table replaces the sent table of that name,
    /// keeping only the rows that every sent non-range table sharing field names with the row agrees with.
    /// </summary>
    public EitherAsync<RfcError, Unit> InvokeFunction(IFunction function, CancellationToken cancellationToken = default)
    {
        if (cancellationToken.IsCancellationRequested)
            return Prelude.Left<RfcError, Unit>(RfcError.Error("call cancelled", RfcRc.RFC_CANCELED)).ToAsync();

        var container = (DataContainer)function;
        _calls.Enqueue(new SentCall(container.Name, new DataContainer(container.Name, new(container.Values))));
        if (!_functions.TryGetValue(container.Name, out var answer))
            return Prelude.Right<RfcError, Unit>(Unit.Default).ToAsync();

        var filters = container.Values.Values.OfType<Table>()
            .Select(table => table.Rows.Cast<DataContainer>().Select(row => row.Values).ToList())
            .Where(rows => !rows.Any(row => row.ContainsKey("SIGN") || row.ContainsKey("OPTION")))
            .ToList();
        foreach (var (name, value) in answer)
        {
            container.Values[name] = value is Table table
                ? new Table(table.Rows.Where(row => filters.All(filter => Agrees(filter, ((DataContainer)row).Values))).ToList())
                : value;
        }

        return Prelude.Right<RfcError, Unit>(Unit.Default).ToAsync();
    }

    /// <summary>
    /// True when the sent rows share no field name with the row, or one sent row that shares some has the row's value
    /// in every field that both hold.
    /// </summary>
    private static bool Agrees(List<Dictionary<string, object>> sentRows, Dictionary<string, object> row)
        => !sentRows.Any(sent => sent.Keys.Any(row.ContainsKey))
           || sentRows.Any(sent => sent.Keys.Any(row.ContainsKey)
                                   && sent.All(field => !row.TryGetValue(field.Key, out var value) || Equals(value, field.Value)));

    private static object ToValue(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.Object => new DataContainer(values: element.EnumerateObject()
            .ToDictionary(property => property.Name, property => ToValue(property.Value))),
        JsonValueKind.Array => new Table(element.EnumerateArray().Select(row => (IStructure)ToValue(row)).ToList()),
        JsonValueKind.String => element.GetString()!,
        _ => element.GetRawText()
    };
}
