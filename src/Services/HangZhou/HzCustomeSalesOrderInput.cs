namespace SapCallService.Services.HangZhou;

/// <summary>
/// Customers and ChangeDate are null by default, so the call is not filtered on them unless a
/// caller sets them.
/// </summary>
public class HzCustomeSalesOrderInput
{
    /// <summary>
    /// IM_T_KUNNR：售达方（客户编码）范围集合。
    /// </summary>
    public List<RfcQueryField<string>>? Customers { get; set; }

    /// <summary>
    /// IM_T_WERKS：工厂编码。
    /// </summary>
    public string Plant { get; set; } = "3101";

    /// <summary>
    /// IM_R_AEDAT：更改日期范围。
    /// </summary>
    public RfcQueryField<DateTime>? ChangeDate { get; set; }
}
