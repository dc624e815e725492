/*
 * Wraps the cost estimate list rows; Items starts as an empty list rather than null.
 */
namespace SapCallService.Services.HangZhou;

public class CostEstimateListOutput
{
    /// <summary>
    /// 成本估算列表输出。
    /// </summary>
    [SapName("COST_ESTIMATE_LIST")]
    [TableColumn("成本估算列表输出")]
    public List<CostEstimateInfo> Items { get; set; } = new();
}
