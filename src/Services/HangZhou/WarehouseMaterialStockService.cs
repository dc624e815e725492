/*
 * Queries the SAP function ZWMFM002 for warehouse stock rows. HzWarehouseMaterialStockInput holds
 * optional filters, and each one that is not blank is written to a named import field of the
 * function. The SAPSTOCK table comes back mapped into HzWarehouseMaterialStockItem rows through
 * their SapName attributes. The extension method returns those rows, or wraps the call's error as
 * an exception result.
 */
using Dbosoft.YaNco;
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SapCallService.Services.HangZhou;


/// <summary>
/// Every filter is optional. Plant defaults to "3101", so a new input filters by that plant unless
/// Plant is set to null or blank.
/// </summary>
public class HzWarehouseMaterialStockInput
{
    /// <summary>
    /// 仓库编号
    /// </summary>
    public string WarehouseNumber { get; set; }

    /// <summary>
    /// 工厂
    /// </summary>
    public string Plant { get; set; } = "3101";

    /// <summary>
    /// 物料号
    /// </summary>
    public string MaterialNumber { get; set; }

    /// <summary>
    /// 批号
    /// </summary>
    public string BatchNumber { get; set; }

    /// <summary>
    /// 库位
    /// </summary>
    public string Location { get; set; }

    /// <summary>
    /// 仓库层级
    /// </summary>
    public string StorageType { get; set; }

    /// <summary>
    /// 仓位
    /// </summary>
    public string StorageBin { get; set; }

    /// <summary>
    /// 存储区
    /// </summary>
    public string StorageSection { get; set; }

    /// <summary>
    /// 物料类型
    /// </summary>
    public string MaterialType { get; set; }

    /// <summary>
    /// 特殊库存标识
    /// </summary>
    public string SpecialStock { get; set; }

    /// <summary>
    /// 供应商编号
    /// </summary>
    public string Vendor { get; set; }

    /// <summary>
    /// 物料描述
    /// </summary>
    public string MaterialDescription { get; set; }
}

/// <summary>
/// SapName ties the list to the SAPSTOCK table in the function's result.
/// </summary>
public class HzWarehouseMaterialStockOutput
{
    [SapName("SAPSTOCK")]
    [TableColumn("库存结果表", 140)]
    public List<HzWarehouseMaterialStockItem> Stocks { get; set; } = new List<HzWarehouseMaterialStockItem>();
}

/// <summary>
/// Quantities such as LABST, UMLME and VERME are typed as string here. Any sum or comparison needs
/// the caller to parse them first.
/// </summary>
public class HzWarehouseMaterialStockItem
{
    [SapName("WERKS")]
    [TableColumn("工厂", 90)]
    public string Plant { get; set; }

    [SapName("MATNR")]
    [TableColumn("物料号", 130)]
    public string MaterialNumber { get; set; }

    [SapName("MAKTX")]
    [TableColumn("物料描述", 220)]
    public string MaterialDescription { get; set; }

    [SapName("MEINS")]
    [TableColumn("计量单位", 90)]
    public string Unit { get; set; }

    [SapName("SOBKZ")]
    [TableColumn("特殊库存标识", 110)]
    public string SpecialStock { get; set; }

    [SapName("LIFNR")]
    [TableColumn("供应商编号", 120)]
    public string Vendor { get; set; }

    [SapName("LABST")]
    [TableColumn("非限制使用库存", 130)]
    public string Stock { get; set; }

    [SapName("UMLME")]
    [TableColumn("调拨在途库存", 130)]
    public string TransferStock { get; set; }

    [SapName("VERME")]
    [TableColumn("可用库存", 110)]
    public string AvailableStock { get; set; }

    [SapName("EINME")]
    [TableColumn("入库预留库存", 130)]
    public string StockForPutaway { get; set; }

    [SapName("AUSME")]
    [TableColumn("出库预留库存", 130)]
    public string StockForRemoval { get; set; }

    [SapName("MTART")]
    [TableColumn("物料类型", 100)]
    public string MaterialType { get; set; }

    [SapName("CHARG")]
    [TableColumn("批次号", 120)]
    public string BatchNumber { get; set; }

    /// <summary>
    /// This output field reads LGNUM, the same name that the input's WarehouseNumber is written to.
    /// </summary>
    [SapName("LGNUM")]
    [TableColumn("仓库层级", 120)]
    public string StorageLevel { get; set; }

    /// <summary>
    /// TbuWarehouseInventoryService joins on this value, together with MaterialNumber and
    /// BatchNumber.
    /// </summary>
    [SapName("LGORT")]
    [TableColumn("库位", 120)]
    public string Location { get; set; }

    [SapName("LGPLA")]
    [TableColumn("仓位", 120)]
    public string StorageBin { get; set; }

    [SapName("LGBER")]
    [TableColumn("存储区", 120)]
    public string StorageSection { get; set; }

    [SapName("Z_LASTGRDATE")]
    [TableColumn("最后入库日期", 120)]
    public string LastGoodsReceiptDate { get; set; }
}

public static class WarehouseMaterialStockService
{
    /// <summary>
    /// query must not be null, because the setup lambda reads every one of its properties.
    /// </summary>
    public static async Task<RfcResult<List<HzWarehouseMaterialStockItem>>> Hz_WarehouseMaterialStockAsync(
        this ISapRfcFactory factory,
        HzWarehouseMaterialStockInput query,
        CancellationToken cancellationToken = default)
    {
        // The context is disposed at method exit, after the awaited call has finished.
        using var context = factory.Context;
        var result = await context.CallFunction<IFunction, RfcResult<HzWarehouseMaterialStockOutput>>(
            "ZWMFM002",
            f =>
            {
                // Each SetField result is assigned back, so the next field is set on the value
                // that already holds the earlier ones.
                var mutableFunction = f;

                // Null or whitespace filters are skipped, so SAP gets no value for that import.
                // Values that are set are sent untrimmed.
                if (!string.IsNullOrWhiteSpace(query.WarehouseNumber))
                    mutableFunction = mutableFunction.SetField("LGNUM", query.WarehouseNumber);

                // Because Plant has a default, PLANT is sent unless the caller clears it.
                if (!string.IsNullOrWhiteSpace(query.Plant))
                    mutableFunction = mutableFunction.SetField("PLANT", query.Plant);

                if (!string.IsNullOrWhiteSpace(query.MaterialNumber))
                    mutableFunction = mutableFunction.SetField("MATERIAL", query.MaterialNumber);

                if (!string.IsNullOrWhiteSpace(query.BatchNumber))
                    mutableFunction = mutableFunction.SetField("BATCH", query.BatchNumber);

                if (!string.IsNullOrWhiteSpace(query.Location))
                    mutableFunction = mutableFunction.SetField("LOCATION", query.Location);

                if (!string.IsNullOrWhiteSpace(query.StorageType))
                    mutableFunction = mutableFunction.SetField("STORAGETYPE", query.StorageType);

                if (!string.IsNullOrWhiteSpace(query.StorageBin))
                    mutableFunction = mutableFunction.SetField("BIN", query.StorageBin);

                if (!string.IsNullOrWhiteSpace(query.StorageSection))
                    mutableFunction = mutableFunction.SetField("STORAGESECTION", query.StorageSection);

                if (!string.IsNullOrWhiteSpace(query.MaterialType))
                    mutableFunction = mutableFunction.SetField("MATERIALTYPE", query.MaterialType);

                if (!string.IsNullOrWhiteSpace(query.SpecialStock))
                    mutableFunction = mutableFunction.SetField("SPECIALSTOCK", query.SpecialStock);

                if (!string.IsNullOrWhiteSpace(query.Vendor))
                    mutableFunction = mutableFunction.SetField("VENDOR", query.Vendor);

                // The description filter goes to MAKTX, the SAP field name, while the other
                // filters use descriptive import names.
                if (!string.IsNullOrWhiteSpace(query.MaterialDescription))
                    mutableFunction = mutableFunction.SetField("MAKTX", query.MaterialDescription);

                return mutableFunction;
            },
            f => f.MapToObject<HzWarehouseMaterialStockOutput>(),
            cancellationToken);

        // The right branch returns the stock rows. The left branch, the error from the call,
        // becomes an exception result.
        return result.Match(
            right => RfcResult<List<HzWarehouseMaterialStockItem>>.Ok(right.Result.Stocks),
            left => RfcResult<List<HzWarehouseMaterialStockItem>>.Exception(left));
    }
}
