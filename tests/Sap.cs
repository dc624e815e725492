using SapStandIn;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SapCallService.Tests;

/// <summary>
/// The caller-side factory the job tests call through.
/// </summary>
public class TestSapFactory : SapRfcFactory<TestSapFactory>
{
}

internal static class Sap
{
    public static TestSapFactory Factory => TestSapFactory.Instance;

    /// <summary>
    /// Registers a fresh stand-in system for host sap.test with a data file of data/ (or a full path) and initialises
    /// the factory for it.
    /// </summary>
    public static SapSystem Start(string dataFile)
    {
        var system = SapSystem.Register("sap.test", Path.Combine(AppContext.BaseDirectory, "data", dataFile));
        Factory.Initialize(new SapConnectionBuilder().WithClientInfo("test", "sap.test", "100"));
        return system;
    }

    public static SentCall Call(this SapSystem system, string function) => system.Calls.Single(call => call.Function == function);

    /// <summary>
    /// A sent field's text, or null where it was not sent.
    /// </summary>
    public static string? Field(this SentCall call, string name) => Field(call.Input, name);

    /// <summary>
    /// The sent table's rows, each as the named fields' texts joined by '|' ('-' for a field not sent); null where the
    /// table was not sent.
    /// </summary>
    public static List<string>? Rows(this SentCall call, string table, params string[] fields)
        => call.Input.GetTable(table).MatchUnsafe(
            t => t.Rows.Select(row => string.Join("|", fields.Select(field => Field(row, field) ?? "-"))).ToList(),
            _ => null);

    public static IStructure Structure(this SentCall call, string name) => call.Input.GetStructure(name).MatchUnsafe(s => s, _ => null!);

    public static string? Field(IDataContainer container, string name)
        => container.GetField<string>(name).MatchUnsafe(value => value, _ => (string?)null);
}
