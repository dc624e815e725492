namespace SapCallService.Services.HangZhou;

/// <summary>
/// Input for BAPI_COSTESTIMATE_GETDETAIL; CostingDate defaults to local time when the object is
/// created, not when the call runs.
/// </summary>
public class CostEstimateDetailInput
{
    /// <summary>
    /// 参考对象编号。
    /// </summary>
    public string ReferenceObject { get; set; } = "0";

    /// <summary>
    /// 成本估算编号。
    /// </summary>
    public string CostingNumber { get; set; } = "";

    /// <summary>
    /// 成本核算类型。
    /// </summary>
    public string CostingType { get; set; } = "Z1";

    /// <summary>
    /// 成本核算日期。
    /// </summary>
    public DateTime CostingDate { get; set; } = DateTime.Now;

    /// <summary>
    /// 成本估算版本。
    /// </summary>
    public string CostingVersion { get; set; } = "01";

    /// <summary>
    /// 评估变式。
    /// </summary>
    public string ValuationVariant { get; set; } = "Z02";

    /// <summary>
    /// 成本组件视图标识。
    /// </summary>
    public string CostComponentView { get; set; } = "00";

    /// <summary>
    /// 成本核算范围参考的货币单位标识。
    /// </summary>
    public string CurrencyOrgUnit { get; set; } = "00";
}
