/*
 * Tests for the Shanghai SAP calls. Each test starts a system from shanghai.json with Sap.Start,
 * calls one async method on Sap.Factory, then checks both the mapped result and the request the
 * system recorded. Result checks join chosen fields with "|" so a whole list compares in one
 * assertion. Request checks read a recorded call either by its position in system.Calls or by
 * function name. They also show that blank strings, like unset ones, leave a field empty, and that
 * DateTime filters go out as yyyyMMdd text.
 */
using SapCallService.Services.ShangHai;

namespace SapCallService.Tests;

public class ShangHaiJobTests
{
    /// <summary>
    /// These are the shared filter dates; the date tests expect them as the yyyyMMdd strings
    /// 20261201 and 20261214.
    /// </summary>
    private static readonly DateTime December1 = new(2026, 12, 1);
    private static readonly DateTime December14 = new(2026, 12, 14);

    [Fact]
    public async Task ASN_batch_info_sends_its_items_and_gets_their_batches()
    {
        // Each test starts its own system, so system.Calls holds only this test's requests, in the
        // order they were made.
        var system = Sap.Start("shanghai.json");

        // Qty is a single space to show that a blank value is not forwarded; the row check below
        // expects "-" for ERFMG.
        var single = await Sap.Factory.Sh_ASNBatchInfoAsync(new ShAsnBatchInfoInput
            { No = "1", OrderNo = "4500000001", OrderLine = "00010", ItemCode = "SH-100", Qty = " " });
        // The list overload sends all inputs in one call, which is recorded as system.Calls[1].
        var list = await Sap.Factory.Sh_ASNBatchInfoAsync([
            new ShAsnBatchInfoInput { No = "1", OrderNo = "4500000001", OrderLine = "00010" },
            new ShAsnBatchInfoInput { No = "2", OrderNo = "4500000001", OrderLine = "00020", VendorBatchNo = "V-77" }
        ]);

        Assert.Equal(["1|SH-100|0000123401"], single.Result!.T_ITEM.Select(item => $"{item.No}|{item.ItemCode}|{item.BatchNo}"));
        Assert.Equal(("0", "OK"), (single.Result.LC_SUBRC, single.Result.LC_MSGTX));
        Assert.Equal(["1|SH-100|0000123401", "2|SH-200|0000123402"],
            list.Result!.T_ITEM.Select(item => $"{item.No}|{item.ItemCode}|{item.BatchNo}"));
        // Rows renders each T_ITEM row as the named fields joined by "|", with "-" where a field
        // has no value.
        Assert.Equal(["1|4500000001|00010|SH-100|-"], system.Calls[0].Rows("T_ITEM", "NO", "EBELN", "EBELP", "MATNR", "ERFMG"));
        // Only the second input sets VendorBatchNo, so only its row carries LICHA.
        Assert.Equal(["1|-", "2|V-77"], system.Calls[1].Rows("T_ITEM", "NO", "LICHA"));
    }

    [Fact]
    public async Task Delivery_orders_send_the_given_filters_and_both_dates()
    {
        var system = Sap.Start("shanghai.json");

        var result = await Sap.Factory.Sh_DeliverOrderAsync(new ShDeliverOrderInput
            { Plant = "1100", SalesOrg = " ", StartDate = December1, EndDate = December14, ConfirmFlag = "C" });

        Assert.Equal(["8000000101|000010|SH-300|25", "8000000101|000020|SH-310|5"],
            result.Result!.Select(delivery => $"{delivery.VBELN}|{delivery.POSNR}|{delivery.MATNR}|{delivery.LFIMG}"));
        // Call finds the recorded request by its function name instead of by its position.
        var call = system.Call("ZWMFM001");
        Assert.Equal(("1100", "20261201", "20261214", "C", null),
            (call.Field("PLANT"), call.Field("STARTDATE"), call.Field("ENDDATE"), call.Field("CONFIRM_FLAG"), call.Field("SALESORG")));
    }

    [Fact]
    public async Task Purchase_orders_map_headers_and_items()
    {
        var system = Sap.Start("shanghai.json");

        var result = await Sap.Factory.Sh_PurchaseOrderAsync(new PurchaseOrderInput
            { PlantCode = "1100", BeginDate = December1, EndDate = December14 });

        // Headers and items come back as separate collections from the same single call.
        Assert.Equal(["4500000001|0000300001", "4500000002|0000300002"],
            result.Result!.Header.Select(header => $"{header.OrderNo}|{header.VendorCode}"));
        Assert.Equal(["SH-100|100|3.20", "SH-200|40|8.00"],
            result.Result.Items.Select(item => $"{item.ItemCode}|{item.PlanQty}|{item.Price}"));
        var call = system.Call("ZRFC_WM_PO");
        Assert.Equal(("1100", "20261201", "20261214"), (call.Field("PLANT"), call.Field("S_AEDAT"), call.Field("E_AEDAT")));
    }

    [Fact]
    public async Task Inspection_lots_are_generated_for_one_item_or_a_list()
    {
        var system = Sap.Start("shanghai.json");

        // ViceUnit is expected in ZREMARK of the sent row, not in a unit field.
        var single = await Sap.Factory.GenerateIQCAsync(new QualityInput { No = "2", OrderNo = "4500000001", ViceUnit = "KG" });
        var list = await Sap.Factory.GenerateIQCAsync([
            new QualityInput { No = "1", ItemCode = "SH-100" },
            new QualityInput { No = "2", AsnNo = " ", ItemCode = "SH-200" }
        ]);

        Assert.Equal(["2|0000123402"], single.Result!.T_ITEM.Select(item => $"{item.No}|{item.BatchNo}"));
        // The message text from the reply is passed through unchanged.
        Assert.Equal("检验批已生成", single.Result.LC_MSGTX);
        Assert.Equal(["1|0000123401", "2|0000123402"], list.Result!.T_ITEM.Select(item => $"{item.No}|{item.BatchNo}"));
        Assert.Equal(["2|4500000001|KG"], system.Calls[0].Rows("T_ITEM", "NO", "EBELN", "ZREMARK"));
        // AsnNo given as a space and AsnNo left unset both end up as "-" in ASNLN.
        Assert.Equal(["1|SH-100|-", "2|SH-200|-"], system.Calls[1].Rows("T_ITEM", "NO", "MATNR", "ASNLN"));
    }

    [Fact]
    public async Task Returns_are_read_for_the_plant_and_dates()
    {
        var system = Sap.Start("shanghai.json");

        var result = await Sap.Factory.ImportReturnGoodInfoAsync(new ReturnsInput
            { plantCode = "1100", beginDate = December1, endDate = December14 });

        Assert.Equal(["5000000001|SH-100|3|122|破损", "5000000002|SH-200|1|161|错发"],
            result.Result!.detail.Select(item => $"{item.ReturnNo}|{item.ItemCode}|{item.Qty}|{item.MoveType}|{item.ReturnReason}"));
        Assert.Equal("0", result.Result.LC_SUBRC);
        var call = system.Call("ZRFC_WM_RTPO");
        Assert.Equal(("1100", "20261201", "20261214"), (call.Field("PLANT"), call.Field("S_ERDAT"), call.Field("E_ERDAT")));
    }

    [Fact]
    public async Task Vendors_are_read_with_the_given_code()
    {
        var system = Sap.Start("shanghai.json");

        var result = await Sap.Factory.ImportVendorAsync("1100");

        Assert.Equal(["0000300001|上海申达", "0000300002|昆山精密"],
            result.Result!.T_VENDOR.Select(vendor => $"{vendor.VendorCode}|{vendor.VendorName}"));
        // The vendor code argument is expected in the S_ERDAT field of ZRFC_WM_VENDOR.
        Assert.Equal("1100", system.Call("ZRFC_WM_VENDOR").Field("S_ERDAT"));
    }
}
