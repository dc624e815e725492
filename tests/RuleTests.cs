using System.Text.Json;
using SapCallService.Services.HangZhou;
using SapCallService.Services.ShangHai;

namespace SapCallService.Tests;

public class RuleTests
{
    [Fact]
    public async Task Customer_codes_are_trimmed_padded_to_ten_and_blanks_dropped()
    {
        var system = Sap.Start("hangzhou.json");

        // Codes are trimmed and left-padded with zeros to ten, so ' 12345 ' becomes 0000012345. A
        // blank entry is dropped, an eleven-digit code is sent unchanged, and a list of only
        // blanks sends no IM_T_KUNNR table.
        var single = await Sap.Factory.Hz_CustomerAsync(" 12345 ");
        await Sap.Factory.Hz_CustomerAsync(new List<string> { " 67890", "", "  ", "12345678901" });
        await Sap.Factory.Hz_CustomerAsync(new List<string> { " " });

        Assert.Equal("杭州东方贸易", single.Result!.Single().NAME1);
        Assert.Equal(["0000012345"], system.Calls[0].Rows("IM_T_KUNNR", "KUNNR"));
        Assert.Equal(["0000067890", "12345678901"], system.Calls[1].Rows("IM_T_KUNNR", "KUNNR"));
        Assert.Null(system.Calls[2].Rows("IM_T_KUNNR", "KUNNR"));
        // A single blank code throws ArgumentException instead of giving a failed result.
        await Assert.ThrowsAsync<ArgumentException>(() => Sap.Factory.Hz_CustomerAsync(" "));
    }

    [Fact]
    public async Task Optional_filters_are_sent_only_when_given()
    {
        var system = Sap.Start("hangzhou.json");

        // Calls 0 to 8 follow these nine awaits. Blank text, empty lists and null lists all leave
        // their filter out.
        await Sap.Factory.Hz_CustomSalesOrderAsync(new HzCustomeSalesOrderInput { Plant = " " });
        await Sap.Factory.Hz_MaterialAsync(" ", "");
        await Sap.Factory.Hz_MaterialAsync(new List<string>(), " ");
        await Sap.Factory.Hz_ReadMsegAsync(new HzReadMsegInput { Plant = "", Materials = [], MovementTypes = null });
        await Sap.Factory.Hz_CostEstimateListAsync(new CostEstimateListInput { Materials = [] });
        await Sap.Factory.Hz_SalesOrderAsync(new HzSalesOrderInput { So = [], SoType = " " });
        await Sap.Factory.Hz_DeliverOrderAsync(new HzDeliverOrderInput());
        await Sap.Factory.Hz_SupplierAsync(" ");
        await Sap.Factory.Hz_InventoryAsync(new HzInventoryInput { Locations = [" "], BatchNos = [], Materials = [] });

        Assert.All(new[] { "IM_T_KUNNR", "IM_T_WERKS", "IM_R_AEDAT" }, name => Assert.Null(system.Calls[0].Rows(name)));
        // The ?? gives null only when neither table was sent.
        Assert.All(system.Calls.Skip(1).Take(2), call => Assert.Null(call.Rows("IM_T_MATNR") ?? call.Rows("IM_T_WERKS")));
        Assert.All(new[] { "IM_T_WERKS", "IM_T_MATNR", "IM_T_BWART", "IM_R_CPUDT" }, name => Assert.Null(system.Calls[3].Rows(name)));
        Assert.Null(system.Calls[4].Rows("MATERIAL"));
        Assert.All(new[] { "SALES_DOCUMENTS", "IM_T_AUART", "IM_R_AEDAT", "IM_R_ERDAT" }, name => Assert.Null(system.Calls[5].Rows(name)));
        Assert.All(new[] { "IT_VBELN", "IT_VGBEL", "IT_LFDAT" }, name => Assert.Null(system.Calls[6].Rows(name)));
        Assert.Null(system.Calls[7].Rows("IM_T_LIFNR"));
        Assert.All(new[] { "IM_T_LGORT", "IM_T_CHARG", "IM_T_MATNR" }, name => Assert.Null(system.Calls[8].Rows(name)));
        // The inventory query sets no Plant, so default plant 3101 is still sent while its blank
        // or empty lists are left out.
        Assert.Equal(["3101"], system.Calls[8].Rows("IM_T_WERKS", "WERKS"));
    }

    [Fact]
    public async Task Stock_location_and_batch_lists_are_merged_with_their_single_value_without_duplicates()
    {
        var system = Sap.Start("hangzhou.json");

        await Sap.Factory.Hz_InventoryAsync(new HzInventoryInput
            { Locations = ["W2FD", "W2FD", " ", "W2RD"], Location = "W2HD", BatchNos = ["B001"], BatchNo = "B001" });
        await Sap.Factory.Hz_InventoryAsync(new HzInventoryInput { Location = "W2FD", BatchNo = " " });

        Assert.Equal(["W2FD", "W2RD", "W2HD"], system.Calls[0].Rows("IM_T_LGORT", "LGORT"));
        Assert.Equal(["B001"], system.Calls[0].Rows("IM_T_CHARG", "CHARG"));
        Assert.Equal(["W2FD"], system.Calls[1].Rows("IM_T_LGORT", "LGORT"));
        // A blank single batch with no list sends no batch table.
        Assert.Null(system.Calls[1].Rows("IM_T_CHARG"));
    }

    [Theory]
    [InlineData(false, "I|BT|3101|-", "I|BT|20261201|-")]
    [InlineData(true, "I|BT|3101|3199", "I|BT|20261201|20261214")]
    public async Task Ranges_send_sign_option_and_low_and_high_only_when_given(bool withHigh, string plantRow, string dateRow)
    {
        var system = Sap.Start("hangzhou.json");

        // The plant range goes out in IT_VKORG. Without a high value, including a default DateTime
        // as high, the expected rows show '-' where HIGH is not sent.
        await Sap.Factory.Hz_DeliverOrderAsync(new HzDeliverOrderInput
        {
            Work = new RfcQueryField<string>("3101", SapSignal.Inclusive, SapOption.Between, withHigh ? "3199" : null),
            DeliveryDate = new RfcQueryField<DateTime>(new DateTime(2026, 12, 1), SapSignal.Inclusive, SapOption.Between,
                withHigh ? new DateTime(2026, 12, 14) : default)
        });

        var call = system.Call("BAPI_DELIVERY_GETLIST");
        Assert.Equal([plantRow], call.Rows("IT_VKORG", "SIGN", "OPTION", "SALESORG_LOW", "SALESORG_HIGH"));
        Assert.Equal([dateRow], call.Rows("IT_LFDAT", "SIGN", "OPTION", "LOAD_DATE_LOW", "LOAD_DATE_HIGH"));
    }

    [Fact]
    public async Task Mapping_prefers_SapName_keeps_what_is_missing_and_maps_structures_to_null_when_absent()
    {
        Sap.Start("mapping.json");

        // mapping.json lacks fields and tables the results expect. A missing field keeps the
        // property's empty text, missing item tables give empty lists, and a missing structure
        // gives null while the call still succeeds.
        var orders = await Sap.Factory.Hz_CustomSalesOrderAsync(new HzCustomeSalesOrderInput { Plant = "" });
        var deliveries = await Sap.Factory.Hz_DeliverOrderAsync(new HzDeliverOrderInput());
        var detail = await Sap.Factory.Hz_CostEstimateDetailAsync(new CostEstimateDetailInput());

        var order = orders.Result!.Items.Single();
        Assert.Equal(("0010000001", "000010", string.Empty), (order.SalesDocument, order.SalesDocumentItem, order.ShortText));
        Assert.Equal("0080000001", deliveries.Result!.Header.Single().VBELN);
        Assert.Empty(deliveries.Result.Item);
        Assert.Empty(deliveries.Result.ItemStatus);
        Assert.True(detail.Success);
        Assert.Null(detail.Result!.COST_ESTIMATE_HEADER);
    }

    [Theory]
    [InlineData(new[] { " W2HD ", " " }, "4900000002")]
    [InlineData(new[] { "", " " }, "4900000001,4900000002,4900000003,4900000004")]
    [InlineData(null, "4900000001,4900000002,4900000003,4900000004")]
    public async Task Material_documents_keep_the_trimmed_source_locations_and_all_without_one(string[]? locations, string documents)
    {
        Sap.Start("mseg.json");

        // Locations are trimmed and blank ones ignored. When none is left, or the list is null,
        // every document is kept.
        var result = await Sap.Factory.Hz_ReadMsegInventoryAsync(new HzReadMsegInput { Plant = "" }, locations);

        Assert.Equal(documents, string.Join(",", result.Result!.Items.Select(item => item.MaterialDocumentNumber)));
    }

    [Fact]
    public async Task Material_document_batches_are_asked_per_plant_in_chunks_of_3000()
    {
        // There are 3001 distinct batches in plant 3101, plus ' B00000 ', which trims to a
        // duplicate, and one batch in 3102. All 3003 documents come back. The 3001 batches of 3101
        // are asked in two stock calls of 3000 and 1, and 3102 gets one call.
        var documents = Enumerable.Range(0, 3001).Select(i => new { WERKS = "3101", CHARG = $"B{i:D5}", LGORT = "W2RD" })
            .Append(new { WERKS = "3101", CHARG = " B00000 ", LGORT = "W2RD" })
            .Append(new { WERKS = "3102", CHARG = "B00000", LGORT = "W2RD" });
        var system = Sap.Start(WriteData(new
        {
            ZBAPI_READ_MSEG = new { EX_T_MSEG = documents },
            ZRFC_CN_CUSTOM_STOCKONHAND = new { EX_T_STOCKONHAND = Array.Empty<object>() }
        }));

        var result = await Sap.Factory.Hz_ReadMsegInventoryAsync(new HzReadMsegInput { Plant = "" }, "W2RD");

        Assert.Equal(3003, result.Result!.Items.Count);
        Assert.Equal(["3101:3000", "3101:1", "3102:1"], system.Calls.Where(call => call.Function == "ZRFC_CN_CUSTOM_STOCKONHAND")
            .Select(call => $"{call.Rows("IM_T_WERKS", "WERKS")!.Single()}:{call.Rows("IM_T_CHARG", "CHARG")!.Count}"));
    }

    [Fact]
    public async Task Material_documents_with_stock_return_the_first_failed_call_with_no_partial_output()
    {
        var system = Sap.Start(WriteData(new
        {
            ZBAPI_READ_MSEG = new { EX_T_MSEG = new[] { new { WERKS = "3101", CHARG = "B1" }, new { WERKS = "3102", CHARG = "B2" } } }
        }));

        // The data has no stock-on-hand function, so its call fails before being invoked. The
        // result fails with no output and a message naming that function, and Calls holds only the
        // document read.
        var result = await Sap.Factory.Hz_ReadMsegInventoryAsync(new HzReadMsegInput { Plant = "" }, (IEnumerable<string>?)null);

        Assert.False(result.Success);
        Assert.Null(result.Result);
        Assert.Contains("ZRFC_CN_CUSTOM_STOCKONHAND", result.Message);
        Assert.Equal("ZBAPI_READ_MSEG", system.Calls.Single().Function);
    }

    [Fact]
    public async Task An_empty_ASN_list_succeeds_without_a_call()
    {
        var system = Sap.Start("shanghai.json");

        var result = await Sap.Factory.Sh_ASNBatchInfoAsync(new List<ShAsnBatchInfoInput>());

        Assert.True(result.Success);
        Assert.Empty(result.Result!.T_ITEM);
        Assert.Empty(system.Calls);
    }

    [Fact]
    public async Task Material_classification_without_a_key_date_uses_now()
    {
        var system = Sap.Start("hangzhou.json");
        var query = new HzObjectClassesInput { Material = "M-100" };
        var before = DateTime.Now;

        // With no key date, the method writes the current time into query.KeyDate and sends that
        // date.
        await Sap.Factory.Hz_ObjectClassesAsync(query);

        Assert.InRange(query.KeyDate!.Value, before, DateTime.Now);
        Assert.Equal(query.KeyDate.Value.ToSapDateString(), system.Call("CLAF_CLASSIFICATION_OF_OBJECTS").Field("KEY_DATE"));
    }

    [Theory]
    [InlineData("sap.test", "ZRFC_CN_CUSTOM_CUSTOMER")]
    [InlineData("unknown.test", "unknown.test")]
    public async Task RFC_errors_and_unreachable_systems_become_failed_results(string host, string named)
    {
        Sap.Start("ping.json");
        // Re-initializes the factory for the host under test. With ping.json the customer function
        // is missing, so that error names it, while unknown.test cannot connect and the error
        // names the host.
        Sap.Factory.Initialize(new SapConnectionBuilder().WithClientInfo("test", host, "100"));

        var customers = await Sap.Factory.Hz_CustomerAsync("12345");
        var deliveries = await Sap.Factory.Sh_DeliverOrderAsync(new ShDeliverOrderInput());

        Assert.False(customers.Success);
        Assert.Contains(named, customers.Message);
        Assert.Equal(customers.Message, customers.InnerError!.Message);
        Assert.False(deliveries.Success);
        Assert.NotEmpty(deliveries.Message);
    }

    private static string WriteData(object data)
    {
        var path = Path.Combine(Path.GetTempPath(), $"sap-{Guid.NewGuid():N}.json");
        File.WriteAllText(path, JsonSerializer.Serialize(data));
        return path;
    }
}
