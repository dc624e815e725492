namespace SapCallService.Services.HangZhou;

/// <summary>
/// Filter input for BAPI_COSTESTIMATE_GETLIST; each default is sent whenever the caller does not
/// replace it.
/// </summary>
public class CostEstimateListInput
{
    /// <summary>
    /// 物料编号集合：用于过滤 SAP 的 MATERIAL 范围。
    /// </summary>
    public List<string>? Materials { get; set; }

    /// <summary>
    /// 成本估算号：用于过滤 SAP 成本估算单号。
    /// </summary>
    public string CostEstimate { get; set; } = "01";

    /// <summary>
    /// 最大返回行数。
    /// </summary>
    public int MaxRows { get; set; } = 100;

    /// <summary>
    /// 工厂编号。
    /// </summary>
    public string Plant { get; set; } = "3101";

    /// <summary>
    /// 成本核算变式。
    /// </summary>
    public string CostingVariant { get; set; } = "ZREF";
}
