namespace SapCallService.Services.HangZhou;

/// <summary>
/// 杭州项目 W2FD 仓库库存明细
/// </summary>
public class HzWarehouseInventoryItem : HzInventory
{
    /// <summary>
    /// 仓库层级
    /// </summary>
    [SapName("LGNUM")]
    [TableColumn("仓库层级", 120)]
    public string? StorageLevel { get; set; }

    /// <summary>
    /// 仓位
    /// </summary>
    [SapName("LGPLA")]
    [TableColumn("仓位", 120)]
    public string? StorageBin { get; set; }

    /// <summary>
    /// 存储区
    /// </summary>
    [SapName("LGBER")]
    [TableColumn("存储区", 120)]
    public string? StorageSection { get; set; }
}
