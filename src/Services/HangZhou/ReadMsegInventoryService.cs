/*
 * Reads material document lines through one RFC call, optionally narrows them to chosen source
 * storage locations, then looks up inventory for their batches and returns each line with a target
 * storage location attached. The public overloads only hand the real readers to QueryAsync.
 * QueryAsync runs the document query first, then one inventory query per plant and chunk of batch
 * numbers, and finally calls MergeInventory to join the two. Keys on both sides go through
 * NormalizeKey, so matching ignores surrounding whitespace but stays case-sensitive. Any failed
 * call ends the whole operation with that call's error and no partial result.
 */
using System.Globalization;
using System.Linq;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// Flat output row holding copies of the document fields plus TargetStorageLocation; every property
/// starts as an empty string rather than null.
/// </summary>
public class HzReadMsegInventoryItem
{
    [SapName("MBLNR")]
    [TableColumn("物料凭证编号")]
    public string MaterialDocumentNumber { get; set; } = string.Empty;

    [SapName("MJAHR")]
    [TableColumn("物料凭证年度")]
    public string MaterialDocumentYear { get; set; } = string.Empty;

    [SapName("ZEILE")]
    [TableColumn("物料凭证项目")]
    public string MaterialDocumentItem { get; set; } = string.Empty;

    [SapName("BWART")]
    [TableColumn("移动类型")]
    public string MovementType { get; set; } = string.Empty;

    [SapName("MATNR")]
    [TableColumn("物料号")]
    public string MaterialNumber { get; set; } = string.Empty;

    [SapName("MAKTX")]
    [TableColumn("物料描述")]
    public string MaterialDescription { get; set; } = string.Empty;

    [SapName("WERKS")]
    [TableColumn("工厂")]
    public string Plant { get; set; } = string.Empty;

    [SapName("LGORT")]
    [TableColumn("源库位")]
    public string SourceStorageLocation { get; set; } = string.Empty;

    /// <summary>
    /// Has no SapName because it is not read from the document; MergeInventory fills it from the
    /// matched inventory record's LGORT, or leaves it empty when no record matches.
    /// </summary>
    [TableColumn("目标库位")]
    public string TargetStorageLocation { get; set; } = string.Empty;

    [SapName("CHARG")]
    [TableColumn("批次号")]
    public string BatchNumber { get; set; } = string.Empty;

    [SapName("SOBKZ")]
    [TableColumn("特殊库存标识")]
    public string SpecialStockIndicator { get; set; } = string.Empty;

    [SapName("LIFNR")]
    [TableColumn("供应商账号")]
    public string VendorAccountNumber { get; set; } = string.Empty;

    [SapName("KUNNR")]
    [TableColumn("客户账号")]
    public string CustomerAccountNumber { get; set; } = string.Empty;

    [SapName("MENGE")]
    [TableColumn("数量")]
    public string Quantity { get; set; } = string.Empty;

    [SapName("MEINS")]
    [TableColumn("基本计量单位")]
    public string BaseUnitOfMeasure { get; set; } = string.Empty;

    [SapName("EBELN")]
    [TableColumn("采购订单号")]
    public string PurchaseOrderNumber { get; set; } = string.Empty;

    [SapName("BUDAT_MKPF")]
    [TableColumn("过账日期")]
    public string PostingDate { get; set; } = string.Empty;

    [SapName("CPUTM_MK")]
    [TableColumn("操作时间")]
    public string OperationTime { get; set; } = string.Empty;

    [SapName("XBLNR_MKPF")]
    [TableColumn("参考凭证号")]
    public string ReferenceDocumentNumber { get; set; } = string.Empty;

    [SapName("BKTXT_MKPF")]
    [TableColumn("凭证抬头文本")]
    public string DocumentHeaderText { get; set; } = string.Empty;

    [SapName("WEMPF")]
    [TableColumn("收货方或送达方")]
    public string GoodsRecipient { get; set; } = string.Empty;

    [SapName("AUFNR")]
    [TableColumn("订单号")]
    public string OrderNumber { get; set; } = string.Empty;
}

public static partial class ReadMsegInventoryService
{
    /// <summary>
    /// Largest number of batch numbers sent in one inventory call; for example, 7,000 distinct
    /// batches in one plant give three calls of 3,000, 3,000 and 1,000.
    /// </summary>
    private const int BatchSize = 3000;

    public static Task<RfcResult<HzReadMsegInventoryOutput>> Hz_ReadMsegInventoryAsync(
        this ISapRfcFactory factory,
        HzReadMsegInput query,
        string sourceStorageLocation,
        CancellationToken cancellationToken = default)
    {
        // A null location becomes a null sequence, which means no filter. An empty or blank string
        // becomes a one-element array whose entry is dropped later, which also ends in no filter.
        return Hz_ReadMsegInventoryAsync(factory, query,
            sourceStorageLocation == null
                ? null
                : new[] { sourceStorageLocation },
            cancellationToken);
    }

    /// <summary>
    /// Reads the material documents, keeps those from the given source locations (all when none is usable) and adds
    /// the target stock location of each document's batch.
    /// </summary>
    public static Task<RfcResult<HzReadMsegInventoryOutput>> Hz_ReadMsegInventoryAsync(
        this ISapRfcFactory factory,
        HzReadMsegInput query,
        IEnumerable<string>? sourceStorageLocations,
        CancellationToken cancellationToken = default)
    {
        return QueryAsync(query, factory.Hz_ReadMsegAsync, factory.Hz_InventoryAsync, cancellationToken,
            sourceStorageLocations!);
    }

    private static async Task<RfcResult<HzReadMsegInventoryOutput>> QueryAsync(
        HzReadMsegInput query,
        Func<HzReadMsegInput, CancellationToken, Task<RfcResult<HzReadMsegOutput>>> queryDocuments,
        Func<HzInventoryInput, CancellationToken, Task<RfcResult<List<HzInventory>>>> queryInventory,
        CancellationToken cancellationToken,
        IEnumerable<string> sourceStorageLocations)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Trimmed, blank-free set of wanted locations; null when the caller gave none, and empty
        // when every entry was blank.
        var sourceLocations = sourceStorageLocations?
            .Select(NormalizeKey)
            .Where(location => location.Length > 0)
            .ToHashSet(StringComparer.Ordinal);

        var documentResult = await queryDocuments(query, cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();

        // A failed document read is returned as it is, before any inventory call.
        if (!documentResult.Success)
            return RfcResult<HzReadMsegInventoryOutput>.Error(documentResult.InnerError);

        var documents = documentResult.Result.Items;
        // Filters only when at least one usable location remains, so a null or all-blank list
        // keeps every document rather than none.
        if (sourceLocations is { Count: > 0 })
        {
            documents = documents
                .Where(item => sourceLocations.Contains(NormalizeKey(item.StorageLocation)))
                .ToList();
        }

        var inventories = new List<HzInventory>();

        // Documents without a batch number cannot match inventory and are left out of the lookup,
        // but they still appear in the output with an empty target location.
        foreach (var plantGroup in documents
                     .Where(item => !string.IsNullOrWhiteSpace(item.BatchNumber))
                     .GroupBy(item => NormalizeKey(item.Plant)))
        {
            // Distinct after trimming, so a batch listed on several documents is requested once
            // per plant.
            var batchNumbers = plantGroup
                .Select(item => NormalizeKey(item.BatchNumber))
                .Distinct(StringComparer.Ordinal);

            foreach (var batchNumberChunk in batchNumbers.Chunk(BatchSize))
            {
                // Checked before each call, so a cancelled request stops between chunks instead of
                // starting another RFC round trip.
                cancellationToken.ThrowIfCancellationRequested();

                var inventoryResult = await queryInventory(new HzInventoryInput
                {
                    Works = plantGroup.Key,
                    BatchNos = batchNumberChunk.ToList()
                }, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Stops at the first failed chunk; inventory already collected is discarded.
                if (!inventoryResult.Success)
                    return RfcResult<HzReadMsegInventoryOutput>.Error(inventoryResult.InnerError);

                inventories.AddRange(inventoryResult.Result);
            }
        }

        var output = new HzReadMsegInventoryOutput
        {
            Items = MergeInventory(documents, inventories)
        };

        cancellationToken.ThrowIfCancellationRequested();

        return RfcResult<HzReadMsegInventoryOutput>.Ok(output);
    }

    private static List<HzReadMsegInventoryItem> MergeInventory(
        IEnumerable<HzReadMsegItem> documents,
        IEnumerable<HzInventory> inventories)
    {
        // Keeps one inventory record per trimmed (plant, material, batch), and material is part of
        // the key, so a record for the same batch but another material never fills the target.
        // When several records share a key, the one with the latest parseable HSDAT wins. A null
        // date sorts below any real date in descending order, so an unparseable date loses to a
        // parsed one, and ties keep the first record in the order received.
        var inventoryLookup = inventories
            .Where(item => !string.IsNullOrWhiteSpace(item.CHARG))
            .GroupBy(item => (plant: NormalizeKey(item.WERKS), material: NormalizeKey(item.MATNR), batch: NormalizeKey(item.CHARG)))
            .ToDictionary(group => group.Key, group => group
                .OrderByDescending(item => ParseProductionDate(item.HSDAT))
                .First());

        // Output order and count follow the filtered documents one to one; the lookup only adds
        // data.
        return documents.Select(document =>
        {
            // A miss leaves inventory null, which the ?? below turns into an empty target
            // location.
            inventoryLookup.TryGetValue(
                (NormalizeKey(document.Plant),
                    NormalizeKey(document.MaterialNumber),
                    NormalizeKey(document.BatchNumber)),
                out var inventory);

            return new HzReadMsegInventoryItem
            {
                MaterialDocumentNumber = document.MaterialDocumentNumber,
                MaterialDocumentYear = document.MaterialDocumentYear,
                MaterialDocumentItem = document.MaterialDocumentItem,
                MovementType = document.MovementType,
                MaterialNumber = document.MaterialNumber,
                MaterialDescription = document.MaterialDescription,
                Plant = document.Plant,
                SourceStorageLocation = document.StorageLocation,
                TargetStorageLocation = inventory?.LGORT ?? string.Empty,
                BatchNumber = document.BatchNumber,
                SpecialStockIndicator = document.SpecialStockIndicator,
                VendorAccountNumber = document.VendorAccountNumber,
                CustomerAccountNumber = document.CustomerAccountNumber,
                Quantity = document.Quantity,
                BaseUnitOfMeasure = document.BaseUnitOfMeasure,
                PurchaseOrderNumber = document.PurchaseOrderNumber,
                PostingDate = document.PostingDate,
                OperationTime = document.OperationTime,
                ReferenceDocumentNumber = document.ReferenceDocumentNumber,
                DocumentHeaderText = document.DocumentHeaderText,
                GoodsRecipient = document.GoodsRecipient,
                OrderNumber = document.OrderNumber
            };
        }).ToList();
    }

    private static DateTime? ParseProductionDate(string? value)
    {
        // Accepts only eight-digit year-month-day text after trimming, independent of culture;
        // null, blank or any other layout gives null.
        return DateTime.TryParseExact(value?.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var result)
            ? result
            : null;
    }

    /// <summary>
    /// Turns null into an empty string and trims whitespace, giving one key form for filtering,
    /// grouping and lookups.
    /// </summary>
    private static string NormalizeKey(string? value) => value?.Trim() ?? string.Empty;
}
