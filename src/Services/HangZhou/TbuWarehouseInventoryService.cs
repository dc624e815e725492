/*
 * Merges two SAP queries for one material and plant: bin-level warehouse stock and
 * storage-location inventory. Only the locations W2RD, W2HD and W2FD are kept. QueryAsync checks
 * and trims the inputs and runs the warehouse query, then the inventory query. It stops at the
 * first failure. MergeInventory then left-joins each inventory row to the warehouse rows that have
 * the same material, location and batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// An inventory row plus the bin fields copied from its matched warehouse row. The bin fields stay
/// null when no warehouse row matched.
/// </summary>
public class HzTbuWarehouseInventoryItem : HzInventory
{
    [SapName("LGNUM")]
    [TableColumn("仓库层级", 120)]
    public string StorageLevel { get; set; }

    [SapName("LGPLA")]
    [TableColumn("仓位", 120)]
    public string StorageBin { get; set; }

    [SapName("LGBER")]
    [TableColumn("存储区", 120)]
    public string StorageSection { get; set; }
}

public static class TbuWarehouseInventoryService
{
    /// <summary>
    /// Only these codes pass IsTargetLocation, and the inventory query is filtered by them. The
    /// match is ordinal after trimming, so "w2rd" does not match.
    /// </summary>
    private static readonly string[] Locations = new[] { "W2RD", "W2HD", "W2FD" };

    /// <summary>
    /// 查询物料在工厂 W2RD、W2HD、W2FD 库位的库存，附带仓位信息
    /// </summary>
    public static Task<RfcResult<List<HzTbuWarehouseInventoryItem>>> Hz_TbuWarehouseInventoryAsync(
        this ISapRfcFactory factory,
        string materialNumber,
        string plant,
        CancellationToken cancellationToken = default)
    {
        // The factory's two query methods bind to QueryAsync's delegate parameters. QueryAsync
        // passes its own token to them.
        return QueryAsync(materialNumber, plant, factory.Hz_WarehouseMaterialStockAsync, factory.Hz_InventoryAsync,
            cancellationToken);
    }

    private static async Task<RfcResult<List<HzTbuWarehouseInventoryItem>>> QueryAsync(
        string materialNumber,
        string plant,
        Func<HzWarehouseMaterialStockInput, CancellationToken, Task<RfcResult<List<HzWarehouseMaterialStockItem>>>> queryWarehouse,
        Func<HzInventoryInput, CancellationToken, Task<RfcResult<List<HzInventory>>>> queryInventory,
        CancellationToken cancellationToken)
    {
        // A cancelled token throws OperationCanceledException rather than returning a result. The
        // checks between steps stop the method before the next RFC call.
        cancellationToken.ThrowIfCancellationRequested();

        // Bad input comes back as an exception result and is not thrown.
        if (string.IsNullOrWhiteSpace(materialNumber))
            return RfcResult<List<HzTbuWarehouseInventoryItem>>.Exception(new ArgumentException("物料号不能为空。", nameof(materialNumber)));

        if (string.IsNullOrWhiteSpace(plant))
            return RfcResult<List<HzTbuWarehouseInventoryItem>>.Exception(new ArgumentException("工厂不能为空。", nameof(plant)));

        // The trimmed values go into both queries, so " 3101 " is sent as "3101".
        materialNumber = materialNumber.Trim();
        plant = plant.Trim();

        // The warehouse query is filtered only by material and plant. Rows for other locations
        // come back and are dropped in MergeInventory.
        var warehouseResult = await queryWarehouse(
            new HzWarehouseMaterialStockInput
            {
                MaterialNumber = materialNumber,
                Plant = plant
            },
            cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();

        // The warehouse error is passed on as it is, and the inventory query is never run.
        if (!warehouseResult.Success)
            return RfcResult<List<HzTbuWarehouseInventoryItem>>.Error(warehouseResult.InnerError);

        // ToList gives the query its own copy of the location list, so the static array is not
        // shared with it.
        var inventoryResult = await queryInventory(
            new HzInventoryInput
            {
                Materials = new List<string> { materialNumber },
                Works = plant,
                Locations = Locations.ToList()
            },
            cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();

        if (!inventoryResult.Success)
            return RfcResult<List<HzTbuWarehouseInventoryItem>>.Error(inventoryResult.InnerError);

        var items = MergeInventory(inventoryResult.Result, warehouseResult.Result);
        cancellationToken.ThrowIfCancellationRequested();
        return RfcResult<List<HzTbuWarehouseInventoryItem>>.Ok(items);
    }

    private static List<HzTbuWarehouseInventoryItem> MergeInventory(
        IEnumerable<HzInventory> inventoryItems,
        IEnumerable<HzWarehouseMaterialStockItem> warehouseItems)
    {
        // Keys are trimmed and null becomes empty, so a null batch matches an empty one. Several
        // warehouse rows with the same key are grouped under that one key.
        var warehouseLookup = warehouseItems
            .Where(item => IsTargetLocation(item.Location))
            .ToLookup(item => (
                MaterialNumber: NormalizeKey(item.MaterialNumber),
                Location: NormalizeKey(item.Location),
                BatchNumber: NormalizeKey(item.BatchNumber)));

        // Inventory rows outside the three locations are dropped even if the query returned them.
        return inventoryItems
            .Where(item => IsTargetLocation(item.LGORT))
            .SelectMany(inventory =>
            {
                // DefaultIfEmpty yields one null when nothing matches, so each inventory row is
                // output at least once. If two bins share the material, location and batch, the
                // row is output twice, and LABST is repeated on each copy.
                var warehouses = warehouseLookup[(
                    MaterialNumber: NormalizeKey(inventory.MATNR),
                    Location: NormalizeKey(inventory.LGORT),
                    BatchNumber: NormalizeKey(inventory.CHARG))].DefaultIfEmpty();

                // When the warehouse row is null, the null-conditional reads leave the three bin
                // fields null.
                return warehouses.Select(warehouse => new HzTbuWarehouseInventoryItem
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
                });
            })
            .ToList();
    }

    /// <summary>
    /// A null value normalizes to empty and returns false.
    /// </summary>
    private static bool IsTargetLocation(string value)
        => Locations.Contains(NormalizeKey(value), StringComparer.Ordinal);

    /// <summary>
    /// Used for both the join keys and the location check, so the two always agree on trimming and
    /// null handling.
    /// </summary>
    private static string NormalizeKey(string value)
        => value?.Trim() ?? string.Empty;
}
