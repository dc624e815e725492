/*
 * Holds rows read from the EX_T_SALESORDER table; Items starts as an empty list, not null.
 */
namespace SapCallService.Services.HangZhou;

public class HzCustomeSalesOrderOutput
{
    /// <summary>
    /// EX_T_SALESORDER：SAP 表输出。
    /// </summary>
    [SapName("EX_T_SALESORDER")]
    [TableColumn("客户销售订单列表")]
    public List<HzCustomeSalesOrderItem> Items { get; set; } = new();
}
