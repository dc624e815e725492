namespace SapCallService.Services.HangZhou;

/// <summary>
/// The property name must stay EX_T_CUSTOMERS, because it has no SapName attribute and the name is
/// what links it to the SAP table.
/// </summary>
public class HzCustomerOutput
{
    /// <summary>
    /// 客户信息输出，字段名与 SAP 表字段一致。
    /// </summary>
    [TableColumn("客户信息输出")]
    public List<HzCustomer> EX_T_CUSTOMERS { get; set; } = new();
}
