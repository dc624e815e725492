/*
 * One row of the custom sales order output, with every SAP field kept as a string and paired with
 * its SAP field name and a Chinese display label.
 */
namespace SapCallService.Services.HangZhou;

/// <summary>
/// Each property defaults to an empty string, so a field the mapping leaves unset reads as empty
/// rather than null.
/// </summary>
public class HzCustomeSalesOrderItem
{
    [SapName("VBELN")]
    [TableColumn("销售凭证")]
    public string SalesDocument { get; set; } = string.Empty;

    [SapName("POSNR")]
    [TableColumn("销售凭证项目")]
    public string SalesDocumentItem { get; set; } = string.Empty;

    [SapName("KUNAG")]
    [TableColumn("售达方")]
    public string SoldToParty { get; set; } = string.Empty;

    [SapName("KUNWE")]
    [TableColumn("送达方")]
    public string ShipToParty { get; set; } = string.Empty;

    [SapName("VSBED")]
    [TableColumn("装运条件")]
    public string ShippingCondition { get; set; } = string.Empty;

    [SapName("ARKTX")]
    [TableColumn("销售订单项目短文本")]
    public string ShortText { get; set; } = string.Empty;

    [SapName("MATNR")]
    [TableColumn("物料号")]
    public string MaterialNumber { get; set; } = string.Empty;

    [SapName("WERKS")]
    [TableColumn("工厂")]
    public string Plant { get; set; } = string.Empty;

    [SapName("KDMAT")]
    [TableColumn("客户物料号")]
    public string CustomerMaterialNumber { get; set; } = string.Empty;

    /// <summary>
    /// Quantity, unit price, net value and tax amount are strings too, so any arithmetic needs the
    /// caller to parse them, together with the unit or currency field beside them.
    /// </summary>
    [SapName("KWMENG")]
    [TableColumn("销售单位累计订单数量")]
    public string OrderQuantity { get; set; } = string.Empty;

    [SapName("VRKME")]
    [TableColumn("销售单位")]
    public string SalesUnit { get; set; } = string.Empty;

    [SapName("BSTKD")]
    [TableColumn("客户采购订单号")]
    public string CustomerPurchaseOrderNumber { get; set; } = string.Empty;

    /// <summary>
    /// Creation date, change document date and change time are strings, not DateTime values, so
    /// sorting or comparing them works on their text.
    /// </summary>
    [SapName("ERDAT")]
    [TableColumn("记录创建日期")]
    public string CreatedDate { get; set; } = string.Empty;

    [SapName("UNIT_PR")]
    [TableColumn("单价")]
    public string UnitPrice { get; set; } = string.Empty;

    [SapName("WAERK")]
    [TableColumn("SD 凭证货币")]
    public string Currency { get; set; } = string.Empty;

    [SapName("NETWR")]
    [TableColumn("订单项目净值")]
    public string NetValue { get; set; } = string.Empty;

    [SapName("INCO1")]
    [TableColumn("国际贸易条款第一部分")]
    public string Incoterms { get; set; } = string.Empty;

    [SapName("MWSBP")]
    [TableColumn("税额")]
    public string TaxAmount { get; set; } = string.Empty;

    [SapName("ZTERM")]
    [TableColumn("付款条件代码")]
    public string PaymentTerms { get; set; } = string.Empty;

    [SapName("AUART")]
    [TableColumn("销售凭证类型")]
    public string SalesDocumentType { get; set; } = string.Empty;

    [SapName("UDATE")]
    [TableColumn("更改凭证创建日期")]
    public string ChangeDocumentDate { get; set; } = string.Empty;

    [SapName("UTIME")]
    [TableColumn("更改时间")]
    public string ChangeTime { get; set; } = string.Empty;

    /// <summary>
    /// VBELN_VL carries a delivery number, distinct from the sales document number in VBELN at the
    /// top of the row.
    /// </summary>
    [SapName("VBELN_VL")]
    [TableColumn("交货单号")]
    public string Delivery { get; set; } = string.Empty;

    [SapName("ERNAM")]
    [TableColumn("创建对象的人员名称")]
    public string CreatedBy { get; set; } = string.Empty;
}
