/*
 * One cost estimate list row; the costing date and number stay raw strings tagged with SAP field
 * names.
 */
namespace SapCallService.Services.HangZhou;

public class CostEstimateInfo
{
    /// <summary>
    /// 成本估算日期。
    /// </summary>
    [SapName("CSTG_DATE")]
    [TableColumn("成本估算日期")]
    public string? CostingDate { get; set; }

    /// <summary>
    /// 成本估算号。
    /// </summary>
    [SapName("CSTG_NUM")]
    [TableColumn("成本估算号")]
    public string? CostingNumber { get; set; }
}
