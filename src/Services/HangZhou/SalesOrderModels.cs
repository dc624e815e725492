/*
 * Defines the request and reply shapes for the sales order RFC. HzSalesOrderInput carries the
 * plant and optional filters, which Hz_SalesOrderAsync turns into input tables, and
 * HzSalesOrderOutput holds one list per returned table. Each row class pairs its properties with a
 * SapName and a TableColumn caption. Every value, including quantities, prices and dates, is kept
 * as a nullable string, so parsing and conversion fall to the consumer. Rows from different tables
 * share the column captioned as the sales order number and can be joined on it.
 */
using System.Collections.Generic;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// Filter set for one call; Works is always sent, and every other property is sent only when it
/// holds a value.
/// </summary>
public class HzSalesOrderInput
{
    /// <summary>
    /// Sent as the single row of the plant table on every call; this default applies when the
    /// caller does not set it.
    /// </summary>
    public string Works { get; set; } = "3101";

    /// <summary>
    /// Sales document numbers; a null or empty list adds no document table, so the call is not
    /// narrowed by number.
    /// </summary>
    public List<string>? So { get; set; } = null!;
    /// <summary>
    /// Sent as a one-row order type table only when it holds non-whitespace text.
    /// </summary>
    public string? SoType { get; set; } = null!;
    /// <summary>
    /// Range for the change date table; null leaves that table out.
    /// </summary>
    public RfcQueryField<DateTime>? ChangeDate { get; set; } = null!;
    /// <summary>
    /// Range for the creation date table, handled the same way as ChangeDate.
    /// </summary>
    public RfcQueryField<DateTime>? CreatedDate { get; set; } = null!;
}

/// <summary>
/// Each list starts empty, so a new instance never exposes a null collection; each list is tagged
/// with its table name through SapName.
/// </summary>
public class HzSalesOrderOutput
{
    [SapName("ORDER_HEADERS_OUT")]
    [TableColumn("ORDER_HEADERS_OUT")]
    public List<HzSalesOrderHeader> Header { get; set; } = new List<HzSalesOrderHeader>();

    [SapName("ORDER_ITEMS_OUT")]
    [TableColumn("ORDER_ITEMS_OUT")]
    public List<HzSalesOrderItem> Item { get; set; } = new List<HzSalesOrderItem>();

    [SapName("ORDER_SCHEDULES_OUT")]
    [TableColumn("ORDER_SCHEDULES_OUT")]
    public List<HzSalesOrderSchedules> Schedules { get; set; } = new List<HzSalesOrderSchedules>();

    [SapName("ORDER_BUSINESS_OUT")]
    [TableColumn("ORDER_BUSINESS_OUT")]
    public List<HzSalesOrderBusiness> Business { get; set; } = new List<HzSalesOrderBusiness>();

    [SapName("ORDER_FLOWS_OUT")]
    [TableColumn("ORDER_FLOWS_OUT")]
    public List<HzSalesOrderFlows> Flows { get; set; } = new List<HzSalesOrderFlows>();

    [SapName("SALES_DOC_PO")]
    [TableColumn("SALES_DOC_PO")]
    public List<HzSalesOrderPurchaseOrder> PurchaseOrder { get; set; } = new List<HzSalesOrderPurchaseOrder>();

    [SapName("ORDER_CONDITIONS_OUT")]
    [TableColumn("ORDER_CONDITIONS_OUT")]
    public List<HzSalesOrderConditions> Conditions { get; set; } = new List<HzSalesOrderConditions>();
}

/// <summary>
/// One header row per order; REL_CREDIT is captioned as the sales amount but is still stored as
/// text.
/// </summary>
public class HzSalesOrderHeader
{
    [SapName("DOC_NUMBER")]
    [TableColumn("销售订单号")]
    public string? DOC_NUMBER { get; set; }

    [SapName("REC_DATE")]
    [TableColumn("创建日期")]
    public string? REC_DATE { get; set; }

    [SapName("DOC_TYPE")]
    [TableColumn("销售凭证类型")]
    public string? DOC_TYPE { get; set; }

    [SapName("CURRENCY")]
    [TableColumn("SD 凭证货币")]
    public string? CURRENCY { get; set; }

    [SapName("REQ_DATE_H")]
    [TableColumn("请求交货日期")]
    public string? REQ_DATE_H { get; set; }

    [SapName("SOLD_TO")]
    [TableColumn("售达方")]
    public string? SOLD_TO { get; set; }

    [SapName("REL_CREDIT")]
    [TableColumn("销售金额")]
    public string? REL_CREDIT { get; set; }

    [SapName("PURCH_NO")]
    [TableColumn("客户采购订单号")]
    public string? PURCH_NO { get; set; }
}

/// <summary>
/// Order line row, where DOC_NUMBER plus ITM_NUMBER identifies a line. Confirmed quantity comes
/// twice, in sales unit as CUM_CF_QTY and in base unit as CUM_CON_QU, so callers must pick the
/// matching unit column.
/// </summary>
public class HzSalesOrderItem
{
    [SapName("DOC_NUMBER")]
    [TableColumn("销售订单号")]
    public string? DOC_NUMBER { get; set; }

    [SapName("ITM_NUMBER")]
    [TableColumn("项目行号")]
    public string? ITM_NUMBER { get; set; }

    [SapName("MATERIAL")]
    [TableColumn("SAP物料编号")]
    public string? MATERIAL { get; set; }

    [SapName("SHORT_TEXT")]
    [TableColumn("项目描述")]
    public string? SHORT_TEXT { get; set; }

    [SapName("CUST_MAT22")]
    [TableColumn("客户料号")]
    public string? CUST_MAT22 { get; set; }

    [SapName("CURRENCY")]
    [TableColumn("订单货币")]
    public string? CURRENCY { get; set; }

    [SapName("REQ_QTY")]
    [TableColumn("订单数量")]
    public string? REQ_QTY { get; set; }

    [SapName("SALES_UNIT")]
    [TableColumn("销售单位")]
    public string? SALES_UNIT { get; set; }

    [SapName("CREAT_DATE")]
    [TableColumn("创建日期")]
    public string? CREAT_DATE { get; set; }

    [SapName("NET_PRICE")]
    [TableColumn("净价")]
    public string? NET_PRICE { get; set; }

    [SapName("ORDERID")]
    [TableColumn("外部订单号")]
    public string? ORDERID { get; set; }

    [SapName("CREDPRICIT")]
    [TableColumn("信用价格容差")]
    public string? CREDPRICIT { get; set; }

    [SapName("TAX_AMOUNT")]
    [TableColumn("税额")]
    public string? TAX_AMOUNT { get; set; }

    [SapName("CUST_MAT35")]
    [TableColumn("客户物料描述")]
    public string? CUST_MAT35 { get; set; }

    [SapName("GROSS_VAL")]
    [TableColumn("含税总价")]
    public string? GROSS_VAL { get; set; }

    [SapName("PO_UNIT")]
    [TableColumn("订单单位")]
    public string? PO_UNIT { get; set; }

    [SapName("BATCH")]
    [TableColumn("批次号")]
    public string? BATCH { get; set; }

    [SapName("CUM_CF_QTY")]
    [TableColumn("累计确认数量（销售单位）")]
    public string? CUM_CF_QTY { get; set; }

    [SapName("CUM_CON_QU")]
    [TableColumn("累计确认数量（基本单位）")]
    public string? CUM_CON_QU { get; set; }

    [SapName("EXCH_RATE")]
    [TableColumn("税率")]
    public string? EXCH_RATE { get; set; }
}

/// <summary>
/// Schedule rows carry the order number but no line number, so these columns alone tie a schedule
/// to an order but not to a single item.
/// </summary>
public class HzSalesOrderSchedules
{
    [SapName("DOC_NUMBER")]
    [TableColumn("销售订单号")]
    public string? DOC_NUMBER { get; set; }

    [SapName("REQ_QTY")]
    [TableColumn("订单数量")]
    public string? REQ_QTY { get; set; }

    [SapName("REQ_TIME")]
    [TableColumn("请求交期时间")]
    public string? REQ_TIME { get; set; }

    [SapName("REQ_DATE")]
    [TableColumn("请求交期日期")]
    public string? REQ_DATE { get; set; }

    [SapName("CONFIR_QTY")]
    [TableColumn("确认数量")]
    public string? CONFIR_QTY { get; set; }

    [SapName("SALES_UNIT")]
    [TableColumn("销售单位")]
    public string? SALES_UNIT { get; set; }

    [SapName("ISOCODUNIT")]
    [TableColumn("计量单位")]
    public string? ISOCODUNIT { get; set; }

    [SapName("RELEASTYP")]
    [TableColumn("审批类型")]
    public string? RELEASTYP { get; set; }
}

/// <summary>
/// Business data row keyed by SD_DOC, which carries the same caption as DOC_NUMBER in the other
/// tables.
/// </summary>
public class HzSalesOrderBusiness
{
    [SapName("SD_DOC")]
    [TableColumn("销售订单号")]
    public string? SD_DOC { get; set; }

    [SapName("PMNTTRMS")]
    [TableColumn("付款条件代码")]
    public string? PMNTTRMS { get; set; }

    [SapName("INCOTERMS1")]
    [TableColumn("国际贸易条款(部分1)")]
    public string? INCOTERMS1 { get; set; }

    [SapName("INCOTERMS2")]
    [TableColumn("国际贸易条款(部分2)")]
    public string? INCOTERMS2 { get; set; }
}

/// <summary>
/// Document flow row linking an order to the documents before and after it. Each linked document is
/// given as a document number plus an item number, and DOCCATEGOR is captioned as the category of
/// the following document.
/// </summary>
public class HzSalesOrderFlows
{
    [SapName("SD_DOC")]
    [TableColumn("销售订单号")]
    public string? SD_DOC { get; set; }

    [SapName("PRECSDDOC")]
    [TableColumn("前序销售和分销凭证号")]
    public string? PRECSDDOC { get; set; }

    [SapName("PREDITDOC")]
    [TableColumn("前序销售凭证项目号")]
    public string? PREDITDOC { get; set; }

    [SapName("SUBSSDDOC")]
    [TableColumn("后续销售和分销凭证号")]
    public string? SUBSSDDOC { get; set; }

    [SapName("SUBSITDOC")]
    [TableColumn("后续销售凭证项目号")]
    public string? SUBSITDOC { get; set; }

    [SapName("DOCCATEGOR")]
    [TableColumn("后续凭证的类别")]
    public string? DOCCATEGOR { get; set; }

    [SapName("REF_QTY")]
    [TableColumn("参考数量")]
    public string? REF_QTY { get; set; }

    [SapName("BASE_UOM")]
    [TableColumn("基本计量单位")]
    public string? BASE_UOM { get; set; }

    [SapName("MATERIAL")]
    [TableColumn("SAP物料号")]
    public string? MATERIAL { get; set; }
}

/// <summary>
/// Customer purchase order per order line: VBELN and POSNR locate the line, and BSTKD holds the
/// customer's purchase order number.
/// </summary>
public class HzSalesOrderPurchaseOrder
{
    [SapName("VBELN")]
    [TableColumn("销售和分销凭证号")]
    public string? VBELN { get; set; }

    [SapName("POSNR")]
    [TableColumn("项目号")]
    public string? POSNR { get; set; }

    [SapName("BSTKD")]
    [TableColumn("客户采购订单编号")]
    public string? BSTKD { get; set; }
}

/// <summary>
/// Pricing condition row. ITM_NUMBER ties it to an item, and NUMCONVERT over DENOMINATO, as
/// captioned, give a unit conversion ratio that is kept as two text values.
/// </summary>
public class HzSalesOrderConditions
{
    [SapName("SD_DOC")]
    [TableColumn("销售订单号")]
    public string? SD_DOC { get; set; }

    [SapName("CONDIT_NO")]
    [TableColumn("凭证条件编号")]
    public string? CONDIT_NO { get; set; }

    [SapName("ITM_NUMBER")]
    [TableColumn("项目编号")]
    public string? ITM_NUMBER { get; set; }

    [SapName("COND_TYPE")]
    [TableColumn("销售类型")]
    public string? COND_TYPE { get; set; }

    [SapName("APPLICATION")]
    [TableColumn("应用范围")]
    public string? APPLICATION { get; set; }

    [SapName("CONPRICDAT")]
    [TableColumn("销售定价日期")]
    public string? CONPRICDAT { get; set; }

    [SapName("CALCTYPCON")]
    [TableColumn("计算类型")]
    public string? CALCTYPCON { get; set; }

    [SapName("CONBASEVAL")]
    [TableColumn("销售数量")]
    public string? CONBASEVAL { get; set; }

    [SapName("SDCURRENCY")]
    [TableColumn("销售货币")]
    public string? SDCURRENCY { get; set; }

    [SapName("CURREN_ISO")]
    [TableColumn("销售货币ISO码")]
    public string? CURREN_ISO { get; set; }

    [SapName("COND_VALUE")]
    [TableColumn("销售净价")]
    public string? COND_VALUE { get; set; }

    [SapName("CURRENCY")]
    [TableColumn("价格货币")]
    public string? CURRENCY { get; set; }

    [SapName("CURRENCISO")]
    [TableColumn("价格货币ISO码")]
    public string? CURRENCISO { get; set; }

    [SapName("CONEXCHRAT")]
    [TableColumn("价格汇率")]
    public string? CONEXCHRAT { get; set; }

    [SapName("COND_P_UNT")]
    [TableColumn("价格倍率")]
    public string? COND_P_UNT { get; set; }

    [SapName("COND_D_UNT")]
    [TableColumn("价格单位")]
    public string? COND_D_UNT { get; set; }

    [SapName("T_UNIT_ISO")]
    [TableColumn("价格单位ISO码")]
    public string? T_UNIT_ISO { get; set; }

    [SapName("NUMCONVERT")]
    [TableColumn("转换分子")]
    public string? NUMCONVERT { get; set; }

    [SapName("DENOMINATO")]
    [TableColumn("转换分母")]
    public string? DENOMINATO { get; set; }

}
