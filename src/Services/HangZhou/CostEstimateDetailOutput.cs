/*
 * Holds the result of the cost estimate detail call: a header object whose lot size and total
 * amount arrive as strings, each labelled for table display.
 */
namespace SapCallService.Services.HangZhou;

public class CostEstimateDetailOutput
{
    /// <summary>
    /// 成本估算抬头。
    /// </summary>
    [TableColumn("成本估算抬头")]
    public CostEstimateHeader? COST_ESTIMATE_HEADER { get; set; }
}

public class CostEstimateHeader
{
    /// <summary>
    /// 批量大小。
    /// </summary>
    [SapName("LOTSIZE")]
    [TableColumn("批量大小")]
    public string? LotSize { get; set; }

    /// <summary>
    /// 总金额。
    /// </summary>
    [SapName("TOTAL_AMT")]
    [TableColumn("总金额")]
    public string? TotalAmt { get; set; }
}
