using SapCallService.Services.HangZhou;

namespace SapCallService.Tests;

public class HangZhouJobTests
{
    private static readonly DateTime December1 = new(2026, 12, 1);
    private static readonly DateTime December14 = new(2026, 12, 14);

    [Fact]
    public async Task Cost_estimate_list_sends_its_ranges_and_maps_the_list()
    {
        var system = Sap.Start("hangzhou.json");

        // Only the materials are given. Plant, costing variant, cost estimate 01 and MAXROWS 100
        // come from defaults, and each value goes out as an I|EQ range row.
        var result = await Sap.Factory.Hz_CostEstimateListAsync(new CostEstimateListInput { Materials = ["M-100", "M-200"] });

        Assert.Equal(["000100001|20261201", "000100002|20261202"],
            result.Result!.Items.Select(item => $"{item.CostingNumber}|{item.CostingDate}"));
        var call = system.Call("BAPI_COSTESTIMATE_GETLIST");
        Assert.Equal(("01", "100"), (call.Field("COST_ESTIMATE"), call.Field("MAXROWS")));
        Assert.Equal(["I|EQ|3101"], call.Rows("PLANT", "SIGN", "OPTION", "LOW"));
        Assert.Equal(["I|EQ|ZREF"], call.Rows("COSTING_VARIANT", "SIGN", "OPTION", "LOW"));
        Assert.Equal(["I|EQ|M-100", "I|EQ|M-200"], call.Rows("MATERIAL", "SIGN", "OPTION", "LOW"));
    }

    [Fact]
    public async Task Cost_estimate_detail_sends_every_parameter_and_maps_the_header_structure()
    {
        var system = Sap.Start("hangzhou.json");

        // Only number and date are given. Type Z1, version 01, valuation variant Z02 and the
        // remaining fields are filled without being set.
        var result = await Sap.Factory.Hz_CostEstimateDetailAsync(new CostEstimateDetailInput
            { CostingNumber = "000100001", CostingDate = December1 });

        Assert.Equal(("1000", "2530.50"), (result.Result!.COST_ESTIMATE_HEADER!.LotSize, result.Result.COST_ESTIMATE_HEADER.TotalAmt));
        var call = system.Call("BAPI_COSTESTIMATE_GETDETAIL");
        Assert.Equal(["000100001", "20261201", "Z1", "01", "Z02", "00", "00", "0"],
            new[] { "COSTINGNUMBER", "COSTINGDATE", "COSTINGTYPE", "COSTINGVERSION", "VALUATIONVARIANT", "COST_COMPONENT_VIEW",
                "CURRENCY_ORG_UNIT", "REFERENCEOBJECT" }.Select(name => call.Field(name)));
    }

    [Fact]
    public async Task Customer_sales_orders_send_customer_plant_and_change_date_filters()
    {
        var system = Sap.Start("hangzhou.json");

        var result = await Sap.Factory.Hz_CustomSalesOrderAsync(new HzCustomeSalesOrderInput
        {
            Customers = [new RfcQueryField<string>("0000012345")],
            ChangeDate = new RfcQueryField<DateTime>(December1, SapSignal.Inclusive, SapOption.Between, December14)
        });

        Assert.Equal(["0010000001|000010|M-100|20", "0010000001|000020|M-200|5"], result.Result!.Items.Select(item =>
            $"{item.SalesDocument}|{item.SalesDocumentItem}|{item.MaterialNumber}|{item.OrderQuantity}"));
        var call = system.Call("ZRFC_CN_CUSTOM_SALESORDER");
        Assert.Equal(["I|EQ|0000012345"], call.Rows("IM_T_KUNNR", "SIGN", "OPTION", "LOW"));
        Assert.Equal(["3101"], call.Rows("IM_T_WERKS", "WERKS"));
        Assert.Equal(["I|BT|20261201|20261214"], call.Rows("IM_R_AEDAT", "SIGN", "OPTION", "LOW", "HIGH"));
    }

    [Fact]
    public async Task Customers_are_read_by_sales_organisation_and_codes()
    {
        var system = Sap.Start("hangzhou.json");

        // Codes are padded to ten digits before sending, as the expected KUNNR values show. The
        // call also sends sales organisation 1011 as a plain VKORG row, not a range.
        var result = await Sap.Factory.Hz_CustomerAsync(new List<string> { "12345", "67890" });

        Assert.Equal(["0000012345|杭州东方贸易|杭州", "0000067890|宁波海港物流|宁波"],
            result.Result!.Select(customer => $"{customer.KUNNR}|{customer.NAME1}|{customer.ORT01}"));
        Assert.Equal(["1011"], system.Call("ZRFC_CN_CUSTOM_CUSTOMER").Rows("IM_T_VKORG", "VKORG"));
    }

    [Fact]
    public async Task Delivery_orders_map_headers_items_and_statuses()
    {
        var system = Sap.Start("hangzhou.json");

        // Delivery numbers go to IT_VBELN, and the default plant goes to IT_VKORG as a
        // sales-organisation range. The control structure gets X in ITEM and ITEM_STATUS, and the
        // output maps the header, item and item status tables.
        var result = await Sap.Factory.Hz_DeliverOrderAsync(new HzDeliverOrderInput
        {
            DeliverOrder = [new RfcQueryField<string>("0080000001"), new RfcQueryField<string>("0080000002")]
        });

        var output = result.Result!;
        Assert.Equal(["0080000001|0000012345|20261205", "0080000002|0000067890|20261206"],
            output.Header.Select(header => $"{header.VBELN}|{header.KUNNR}|{header.LFDAT}"));
        Assert.Equal(["M-100|20", "M-200|5"], output.Item.Select(item => $"{item.MATNR}|{item.LFIMG}"));
        Assert.Equal(["0080000001|C", "0080000002|A"], output.ItemStatus.Select(status => $"{status.VBELN}|{status.WBSTA}"));
        var call = system.Call("BAPI_DELIVERY_GETLIST");
        var control = call.Structure("IS_DLV_DATA_CONTROL");
        Assert.Equal(("X", "X"), (Sap.Field(control, "ITEM"), Sap.Field(control, "ITEM_STATUS")));
        Assert.Equal(["I|EQ|3101"], call.Rows("IT_VKORG", "SIGN", "OPTION", "SALESORG_LOW"));
        Assert.Equal(["0080000001", "0080000002"], call.Rows("IT_VBELN", "DELIV_NUMB_LOW"));
    }

    [Fact]
    public async Task Stock_on_hand_is_read_for_the_plant_and_materials()
    {
        var system = Sap.Start("hangzhou.json");

        // Only a material is given, so plant 3101 is the only other filter sent, and three stock
        // rows of M-100 are expected.
        var result = await Sap.Factory.Hz_InventoryAsync(new HzInventoryInput { Materials = ["M-100"] });

        Assert.Equal(["W2FD|B001|10|20261201", "W2RD|B002|4|20261203", "W2HD|B001|2|20261201"],
            result.Result!.Select(item => $"{item.LGORT}|{item.CHARG}|{item.LABST}|{item.HSDAT}"));
        var call = system.Call("ZRFC_CN_CUSTOM_STOCKONHAND");
        Assert.Equal(["3101"], call.Rows("IM_T_WERKS", "WERKS"));
        Assert.Equal(["M-100"], call.Rows("IM_T_MATNR", "MATNR"));
    }

    [Fact]
    public async Task Materials_are_read_for_the_plant()
    {
        var system = Sap.Start("hangzhou.json");

        // The material codes are not checked in the sent call; only the default plant row is.
        var result = await Sap.Factory.Hz_MaterialAsync(new List<string> { "M-100", "M-200" });

        Assert.Equal(["M-100|FERT|阀门", "M-200|ROH|钢材"],
            result.Result!.Select(material => $"{material.SapMaterialCode}|{material.MaterialType}|{material.MaterialDescCn}"));
        Assert.Equal(["3101"], system.Call("ZRFC_CN_CUSTOM_MATERIAL").Rows("IM_T_WERKS", "WERKS"));
    }

    [Fact]
    public async Task Material_classification_sends_the_object_and_key_date()
    {
        var system = Sap.Start("hangzhou.json");

        // Object and key date come from the query, while class Z_MATERIAL_CLASS and class type 001
        // are sent without being given.
        var result = await Sap.Factory.Hz_ObjectClassesAsync(new HzObjectClassesInput { Material = "M-100", KeyDate = December1 });

        Assert.Equal(["Colour|Red", "Diameter|DN50"],
            result.Result!.ObjectData.Select(data => $"{data.CharacteristicDescription}|{data.CharacteristicValue}"));
        var call = system.Call("CLAF_CLASSIFICATION_OF_OBJECTS");
        Assert.Equal(("M-100", "20261201", "Z_MATERIAL_CLASS", "001"),
            (call.Field("OBJECT"), call.Field("KEY_DATE"), call.Field("CLASS"), call.Field("CLASSTYPE")));
    }

    [Fact]
    public async Task Material_documents_are_read_by_plant_material_movement_type_and_date()
    {
        var system = Sap.Start("hangzhou.json");

        // Movement types go out as a plain BWART table and the posting date as a BT range in
        // IM_R_CPUDT.
        var result = await Sap.Factory.Hz_ReadMsegAsync(new HzReadMsegInput
        {
            Materials = ["M-100"], MovementTypes = ["101", "261"],
            PostingDate = new RfcQueryField<DateTime>(December1, SapSignal.Inclusive, SapOption.Between, December14)
        });

        Assert.Equal(["4900000001|101|W2RD|B002", "4900000002|261|W2FD|B001"], result.Result!.Items.Select(item =>
            $"{item.MaterialDocumentNumber}|{item.MovementType}|{item.StorageLocation}|{item.BatchNumber}"));
        var call = system.Call("ZBAPI_READ_MSEG");
        Assert.Equal(["3101"], call.Rows("IM_T_WERKS", "WERKS"));
        Assert.Equal(["101", "261"], call.Rows("IM_T_BWART", "BWART"));
        Assert.Equal(["I|BT|20261201|20261214"], call.Rows("IM_R_CPUDT", "SIGN", "OPTION", "LOW", "HIGH"));
    }

    [Fact]
    public async Task Material_documents_get_the_target_location_of_their_batch()
    {
        var system = Sap.Start("mseg.json");

        // An empty plant sends no plant filter, and W2RD keeps only documents whose source
        // location is W2RD. Their batches are then asked of stock-on-hand in one call per plant,
        // and each document's target location is expected from that answer. Document 4900000003
        // gets an empty target.
        var result = await Sap.Factory.Hz_ReadMsegInventoryAsync(new HzReadMsegInput { Plant = "" }, "W2RD");

        // Passing result.Message as the assertion message shows the failure text if the call
        // fails.
        Assert.True(result.Success, result.Message);
        Assert.Equal(["4900000001|W2RD|W2AA", "4900000003|W2RD|", "4900000004|W2RD|W2XX"], result.Result!.Items.Select(item =>
            $"{item.MaterialDocumentNumber}|{item.SourceStorageLocation}|{item.TargetStorageLocation}"));
        Assert.Equal(["3101:B001", "3102:B001"], system.Calls.Where(call => call.Function == "ZRFC_CN_CUSTOM_STOCKONHAND")
            .Select(call => $"{call.Rows("IM_T_WERKS", "WERKS")!.Single()}:{string.Join(",", call.Rows("IM_T_CHARG", "CHARG")!)}"));
    }

    [Fact]
    public async Task Sales_orders_send_every_view_and_map_all_tables()
    {
        var system = Sap.Start("hangzhou.json");

        var result = await Sap.Factory.Hz_SalesOrderAsync(new HzSalesOrderInput { So = ["0010000001"], SoType = "ZOR" });

        var output = result.Result!;
        Assert.Equal(["0010000001|0000012345", "0010000002|0000067890"], output.Header.Select(h => $"{h.DOC_NUMBER}|{h.SOLD_TO}"));
        Assert.Equal(["M-100|20", "M-200|5"], output.Item.Select(item => $"{item.MATERIAL}|{item.REQ_QTY}"));
        Assert.Equal("20261220", output.Schedules.Single().REQ_DATE);
        Assert.Equal("Z030", output.Business.Single().PMNTTRMS);
        Assert.Equal("0080000001", output.Flows.Single().SUBSSDDOC);
        Assert.Equal("PO-7001", output.PurchaseOrder.Single().BSTKD);
        Assert.Equal("12.50", output.Conditions.Single().COND_VALUE);
        var call = system.Call("ZRFC_CN_SALESORDER");
        var view = call.Structure("I_BAPI_VIEW");
        Assert.All(new[] { "HEADER", "ITEM", "SDSCHEDULE", "SDCOND", "BUSINESS", "FLOW" }, flag => Assert.Equal("X", Sap.Field(view, flag)));
        Assert.Equal(["3101"], call.Rows("IM_T_WERKS", "WERKS"));
        Assert.Equal(["0010000001"], call.Rows("SALES_DOCUMENTS", "VBELN"));
        Assert.Equal(["ZOR"], call.Rows("IM_T_AUART", "AUART"));
    }

    [Fact]
    public async Task Suppliers_are_read_with_and_without_a_supplier_code()
    {
        var system = Sap.Start("hangzhou.json");

        var all = await Sap.Factory.Hz_SupplierAsync();
        var one = await Sap.Factory.Hz_SupplierAsync("0000200002");

        Assert.Equal(["0000200001|苏州精工|Suzhou Precision", "0000200002|无锡钢铁|Wuxi Steel"],
            all.Result!.Select(supplier => $"{supplier.LIFNR}|{supplier.NAME1}|{supplier.NAME2}"));
        Assert.Equal("0000200002", one.Result!.Single().LIFNR);
        Assert.Null(system.Calls[0].Rows("IM_T_LIFNR", "LIFNR"));
    }

    [Fact]
    public async Task Warehouse_bin_stock_sends_only_the_given_fields()
    {
        var system = Sap.Start("hangzhou.json");

        // A blank Location counts as not given, and every unset parameter is left out of the call
        // rather than sent empty.
        var result = await Sap.Factory.Hz_WarehouseMaterialStockAsync(new HzWarehouseMaterialStockInput
            { MaterialNumber = "M-100", BatchNumber = "B001", Location = " " });

        Assert.Equal(["W2FD|B001|10|01-01|20261130", "W2RD|B002|4|02-01|20261202"], result.Result!.Select(item =>
            $"{item.Location}|{item.BatchNumber}|{item.Stock}|{item.StorageBin}|{item.LastGoodsReceiptDate}"));
        var call = system.Call("ZWMFM002");
        Assert.Equal(("3101", "M-100", "B001"), (call.Field("PLANT"), call.Field("MATERIAL"), call.Field("BATCH")));
        Assert.All(new[] { "LGNUM", "LOCATION", "STORAGETYPE", "BIN", "STORAGESECTION", "MATERIALTYPE", "SPECIALSTOCK", "VENDOR", "MAKTX" },
            name => Assert.Null(call.Field(name)));
    }
}
