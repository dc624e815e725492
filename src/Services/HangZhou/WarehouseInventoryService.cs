/*
 * Joins two SAP queries into one inventory list for storage location W2FD with bin details. The
 * public extension passes the factory's two query methods to QueryAsync. QueryAsync validates and
 * trims the inputs, runs the warehouse stock query and then the inventory query in sequence, and
 * stops on the first failed result. MergeInventory then left-joins the rows. Invalid input comes
 * back as an exception result, while cancellation throws.
 */
using System.Threading;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// 杭州项目仓库库存查询服务
/// </summary>
public static class WarehouseInventoryService
{
    /// <summary>
    /// Compared against trimmed location values, so " W2FD " in a warehouse row still matches.
    /// </summary>
    private const string Location = "W2FD";

    /// <summary>
    /// 查询物料在工厂 W2FD 库位的库存，附带仓位信息
    /// </summary>
    public static Task<RfcResult<List<HzWarehouseInventoryItem>>> Hz_WarehouseInventoryAsync(
        this ISapRfcFactory factory,
        string materialNumber,
        string plant,
        CancellationToken cancellationToken = default)
    {
        return QueryAsync(materialNumber, plant, factory.Hz_WarehouseMaterialStockAsync, factory.Hz_InventoryAsync,
            cancellationToken);
    }

    /// <summary>
    /// Receives both queries as delegates, and the inventory query runs only after the warehouse
    /// query succeeds.
    /// </summary>
    private static async Task<RfcResult<List<HzWarehouseInventoryItem>>> QueryAsync(
        string materialNumber,
        string plant,
        Func<HzWarehouseMaterialStockInput, CancellationToken, Task<RfcResult<List<HzWarehouseMaterialStockItem>>>> queryWarehouse,
        Func<HzInventoryInput, CancellationToken, Task<RfcResult<List<HzInventory>>>> queryInventory,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Blank input returns a failed result instead of throwing, and no query runs.
        if (string.IsNullOrWhiteSpace(materialNumber))
            return RfcResult<List<HzWarehouseInventoryItem>>.Exception(new ArgumentException("物料号不能为空。", nameof(materialNumber)));

        if (string.IsNullOrWhiteSpace(plant))
            return RfcResult<List<HzWarehouseInventoryItem>>.Exception(new ArgumentException("工厂不能为空。", nameof(plant)));

        // Both queries receive these trimmed values.
        materialNumber = materialNumber.Trim();
        plant = plant.Trim();

        var warehouseResult = await queryWarehouse(
            new HzWarehouseMaterialStockInput
            {
                MaterialNumber = materialNumber,
                Plant = plant
            },  cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
        // The warehouse error is passed on and the inventory query is never made.
        if (!warehouseResult.Success)
            return RfcResult<List<HzWarehouseInventoryItem>>.Error(warehouseResult.InnerError);

        // Rows from other storage locations returned by the warehouse query are dropped here.
        var warehouseItems = warehouseResult.Result
            .Where(item => NormalizeKey(item.Location) == Location)
            .ToList();
        cancellationToken.ThrowIfCancellationRequested();
        var inventoryResult = await queryInventory(
            new HzInventoryInput
            {
                Materials = [materialNumber],
                Works = plant,
                Locations = [Location]
            },  cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
        if (!inventoryResult.Success)
            return RfcResult<List<HzWarehouseInventoryItem>>.Error(inventoryResult.InnerError);

        var mergedItems = MergeInventory(inventoryResult.Result, warehouseItems);
        cancellationToken.ThrowIfCancellationRequested();
        return RfcResult<List<HzWarehouseInventoryItem>>.Ok(mergedItems);
    }

    private static List<HzWarehouseInventoryItem> MergeInventory(
        IEnumerable<HzInventory> inventoryItems,
        IEnumerable<HzWarehouseMaterialStockItem> warehouseItems)
    {
        // Keys are trimmed with null mapped to empty, so a null batch and a blank batch match.
        var warehouseLookup = warehouseItems
            .Where(item => NormalizeKey(item.Location) == Location)
            .ToLookup(item => (
                MaterialNumber: NormalizeKey(item.MaterialNumber),
                StorageLocation: NormalizeKey(item.Location),
                Batch: NormalizeKey(item.BatchNumber)));

        // Left join: each inventory row yields one output per matching warehouse row, or one with
        // null storage fields when none match. For example, one inventory row for material A,
        // W2FD, batch B1 with two warehouse rows under the same key gives two output rows that
        // share the same LABST.
        return inventoryItems.SelectMany(inventory => warehouseLookup[(
                MaterialNumber: NormalizeKey(inventory.MATNR),
                StorageLocation: NormalizeKey(inventory.LGORT),
                Batch: NormalizeKey(inventory.CHARG))]
            .DefaultIfEmpty()
            .Select(warehouse => new HzWarehouseInventoryItem
            {
                MATNR = inventory.MATNR,
                WERKS = inventory.WERKS,
                LGORT = inventory.LGORT,
                LABST = inventory.LABST,
                MEINS = inventory.MEINS,
                MTART = inventory.MTART,
                BISMT = inventory.BISMT,
                CHARG = inventory.CHARG,
                HSDAT = inventory.HSDAT,
                StorageLevel = warehouse?.StorageLevel,
                StorageBin = warehouse?.StorageBin,
                StorageSection = warehouse?.StorageSection
            }))
            .ToList();
    }

    private static string NormalizeKey(string? value) => value?.Trim() ?? string.Empty;
}
