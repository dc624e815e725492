using SapCallService.Services.HangZhou;
using LanguageExt;

namespace SapCallService.Tests;

public class CoreTests
{
    private class SetUpFactory : SapRfcFactory<SetUpFactory>
    {
    }

    [Fact]
    public void Connection_settings_start_from_defaults_and_take_each_With_value()
    {
        // Only name, host and client are given here, so every other value in the first assertion
        // is a default: system number 01, language ZH, pool 5, maximum 10 and idle timeout 600.
        // The fourth WithClientInfo argument is the system number.
        var defaults = new SapConnectionBuilder().WithClientInfo("dev", "sap.dev", "100").GetInfo();
        var info = new SapConnectionBuilder().WithClientInfo("prod", "sap.prod", "200", "10").WithCredentials("RFC_USER", "pw")
            .WithLanguage("EN").WithPoolSize(2).WithMaxPoolSize(8).WithIdleTimeout(60).GetInfo();

        Assert.Equal(("dev", "sap.dev", "01", "100", "ZH", 5, 10, 600), (defaults.Name, defaults.Host, defaults.SystemNumber,
            defaults.Client, defaults.Language, defaults.PoolSize, defaults.MaxPoolSize, defaults.IdleTimeout));
        Assert.Equal(("prod", "sap.prod", "10", "200", "RFC_USER", "pw", "EN", 2, 8, 60), (info.Name, info.Host, info.SystemNumber,
            info.Client, info.User, info.Password, info.Language, info.PoolSize, info.MaxPoolSize, info.IdleTimeout));
    }

    [Fact]
    public async Task A_standalone_context_calls_a_function_without_the_factory()
    {
        Sap.Start("hangzhou.json");
        using var context = new SapConnectionBuilder().WithClientInfo("test", "sap.test", "100").Build();

        var names = await context.CallFunction("ZRFC_CN_CUSTOM_VENDOR",
            f => f.SetTable("IM_T_LIFNR", ["0000200001"], (row, vendor) => row.SetField("LIFNR", vendor)),
            f => f.Bind(function => function.GetTable("EX_T_VENDORS"))
                .Bind(table => table.Rows.Select(row => row.GetField<string>("NAME1")).Sequence()));

        Assert.Equal(["苏州精工"], names.Map(list => list.ToList()).IfLeft([]));
    }

    [Fact]
    public void The_factory_hands_out_contexts_only_after_Initialize()
    {
        var factory = SetUpFactory.Instance;

        Assert.Same(factory, SetUpFactory.Instance);
        // The assertion needs SetUpFactory to be uninitialized until here, so it serves only this
        // test.
        Assert.False(factory.IsInitialized);
        Assert.Throws<InvalidOperationException>(() => factory.Context);
        factory.Initialize(new SapConnectionBuilder().WithClientInfo("test", "sap.test", "100"));
        Assert.True(factory.IsInitialized);
        Assert.NotNull(factory.Context);
    }

    [Fact]
    public async Task Results_run_the_handler_of_their_outcome()
    {
        Sap.Start("hangzhou.json");
        var ok = await Sap.Factory.Hz_SupplierAsync("0000200001");
        Sap.Start("ping.json");
        var failed = await Sap.Factory.Hz_SupplierAsync("0000200001");
        var seen = new List<string>();

        ok.OnSuccess(list => seen.Add($"ok {list.Count}")).OnFail((message, _) => seen.Add("ok failed"));
        // The failed result hands OnFail both a message and the error, and the test checks that
        // they carry the same text. OnSuccess is skipped on failure and OnFail on success.
        failed.OnSuccess(_ => seen.Add("failed succeeded")).OnFail((message, error) => seen.Add($"failed {message == error!.Message}"));

        Assert.Equal(["ok 1", "failed True"], seen);
        // OnResult gives the result list on success, ignoring the handler's empty list, and gives
        // the handler's list on failure.
        Assert.Single(ok.OnResult((_, _) => []));
        Assert.Equal("fallback", Assert.Single(failed.OnResult((message, _) => [new HzSupplier { NAME1 = "fallback" }])).NAME1);
    }

    [Fact]
    public void SAP_date_and_time_text_converts_both_ways()
    {
        var moment = new DateTime(2024, 3, 5, 14, 7, 9);

        Assert.Equal(("20240305", "140709"), (moment.ToSapDateString(), moment.ToSapTimeString()));
        Assert.Equal(("20240305", "140709"), moment.ToSapDateTime());
        // A span of one day, two hours, three minutes and four seconds keeps only its time of day:
        // 020304.
        Assert.Equal("020304", new TimeSpan(1, 2, 3, 4).ToSapTimeString());
        Assert.Equal(moment.Date, "20240305".SapToDate());
        Assert.Equal(moment, "20240305".SapToDateTime("140709"));
        // A null time gives the date at midnight. An all-zero or empty date gives default even
        // with a time. A date in another format yields DateTime.MinValue plus the time.
        Assert.Equal(moment.Date, "20240305".SapToDateTime(null));
        Assert.Equal(default, "00000000".SapToDate());
        Assert.Equal(default, "".SapToDateTime("140709"));
        Assert.Equal(DateTime.MinValue.Add(moment.TimeOfDay), "2024-03-05".SapToDateTime("140709"));
    }

#pragma warning disable CS0618 // RfcInput is kept for transition, and so is its test
    [Fact]
    public void The_legacy_input_builder_collects_fields_structures_and_rows_per_table()
    {
        // Entries keep the order in which each name is first used. Later Table and TableRow calls
        // on IM_T_WERKS add rows to the first entry, and the object array gives IM_T_MATNR one row
        // per value.
        var input = RfcInput.Create()
            .Table("IM_T_WERKS", "WERKS", "3101")
            .Field("MAXROWS", 100)
            .Structure("I_VIEW", view => view.Field("HEADER", "X"))
            .Table("IM_T_MATNR", "MATNR", new object[] { "M-100", "M-200" })
            .Table("IM_T_WERKS", row => row.Field("WERKS", "3102"))
            .Table("IM_T_WERKS", table => table.Item(row => row.Field("WERKS", "3103")))
            .TableRow("IM_T_WERKS", row => row.Field("WERKS", "3104"));

        Assert.Equal(["IM_T_WERKS", "MAXROWS", "I_VIEW", "IM_T_MATNR"], input.Entries.Select(entry => entry switch
        {
            RfcTable table => table.Name, RfcField field => field.Name, RfcStructure structure => structure.Name, _ => "?"
        }));
        var plants = (RfcTable)input.Entries[0];
        Assert.Equal(["3101", "3102", "3103", "3104"], plants.Items.Select(row => ((RfcField)row.Entries.Single()).Value));
        Assert.Equal(2, ((RfcTable)input.Entries[3]).Items.Count);
        Assert.Equal(new RfcField("HEADER", "X"), ((RfcStructure)input.Entries[2]).Value.Entries.Single());
    }
#pragma warning restore CS0618
}
