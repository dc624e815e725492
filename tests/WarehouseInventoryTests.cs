using SapCallService.Services.HangZhou;

namespace SapCallService.Tests;

public class WarehouseInventoryTests
{
    [Fact]
    public async Task W2FD_stock_comes_back_left_joined_with_its_bins()
    {
        var system = Sap.Start("warehouse.json");

        // The material is padded with spaces, so the later Field("MATERIAL") check shows it is
        // trimmed before it is sent.
        var result = await Sap.Factory.Hz_WarehouseInventoryAsync(" M-100 ", "3101");

        Assert.True(result.Success, result.Message);
        // Each item is flattened as LGORT|CHARG|LABST|StorageBin; batch B003 ends with an empty
        // bin, so a stock row with no bin is still kept.
        Assert.Equal(["W2FD|B001|10|01-01", "W2FD|B001|10|01-02", "W2FD|B003|3|"],
            result.Result!.Select(item => $"{item.LGORT}|{item.CHARG}|{item.LABST}|{item.StorageBin}"));
        Assert.Equal("M-100", system.Call("ZWMFM002").Field("MATERIAL"));
        Assert.Equal(["W2FD"], system.Call("ZRFC_CN_CUSTOM_STOCKONHAND").Rows("IM_T_LGORT", "LGORT"));
    }

    [Fact]
    public async Task W2RD_W2HD_W2FD_stock_comes_back_left_joined_with_its_bins()
    {
        var system = Sap.Start("warehouse.json");

        var result = await Sap.Factory.Hz_TbuWarehouseInventoryAsync("M-100", "3101");

        Assert.True(result.Success, result.Message);
        Assert.Equal(["W2FD|B001|10|01-01", "W2FD|B001|10|01-02", "W2FD|B003|3|", "W2RD|B002|5|02-01"],
            result.Result!.Select(item => $"{item.LGORT}|{item.CHARG}|{item.LABST}|{item.StorageBin}"));
        // The Tbu variant sends three storage locations in this order, against one for the plain
        // call.
        Assert.Equal(["W2RD", "W2HD", "W2FD"], system.Call("ZRFC_CN_CUSTOM_STOCKONHAND").Rows("IM_T_LGORT", "LGORT"));
    }

    [Theory]
    [InlineData(" ", "3101", false)]
    [InlineData("M-100", "", false)]
    [InlineData(" ", "3101", true)]
    [InlineData("M-100", "", true)]
    public async Task A_blank_material_or_plant_fails_before_any_call(string material, string plant, bool tbu)
    {
        var system = Sap.Start("warehouse.json");

        var success = tbu
            ? (await Sap.Factory.Hz_TbuWarehouseInventoryAsync(material, plant)).Success
            : (await Sap.Factory.Hz_WarehouseInventoryAsync(material, plant)).Success;

        Assert.False(success);
        // No recorded calls shows that validation rejects the input before anything is sent.
        Assert.Empty(system.Calls);
    }
}
