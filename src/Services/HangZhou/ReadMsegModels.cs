using System;
using System.Collections.Generic;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// SAP物料凭证查询输入（杭州地区）/ SAP Material Document Query Input (Hangzhou Region)
/// </summary>
public class HzReadMsegInput
{
    /// <summary>工厂代码 / Plant Code</summary>
    public string Plant { get; set; } = "3101";

    /// <summary>物料编号列表 / List of Material Numbers</summary>
    public List<string>? Materials { get; set; }

    /// <summary>移动类型列表 / List of Movement Types</summary>
    public List<string>? MovementTypes { get; set; }

    /// <summary>凭证输入日期范围 / Posting Date Range</summary>
    public RfcQueryField<DateTime>? PostingDate { get; set; }
}

/// <summary>
/// SAP物料凭证查询输出（杭州地区）/ SAP Material Document Query Output (Hangzhou Region)
/// </summary>
public class HzReadMsegOutput
{
    /// <summary>物料凭证明细列表 / List of Material Document Details</summary>
    [SapName("EX_T_MSEG")]
    [TableColumn("物料凭证明细列表", 140)]
    public List<HzReadMsegItem> Items { get; set; } = new();
}

/// <summary>
/// 物料凭证明细信息 / Material Document Detail Information
/// </summary>
public class HzReadMsegItem
{
    /// <summary>物料凭证编号 / Material Document Number</summary>
    [SapName("MBLNR")]
    [TableColumn("物料凭证编号", 140)]
    public string MaterialDocumentNumber { get; set; } = string.Empty;

    /// <summary>物料凭证年度 / Material Document Year</summary>
    [SapName("MJAHR")]
    [TableColumn("物料凭证年度", 140)]
    public string MaterialDocumentYear { get; set; } = string.Empty;

    /// <summary>物料凭证项目 / Material Document Item</summary>
    [SapName("ZEILE")]
    [TableColumn("物料凭证项目", 140)]
    public string MaterialDocumentItem { get; set; } = string.Empty;

    /// <summary>移动类型 / Movement Type</summary>
    [SapName("BWART")]
    [TableColumn("移动类型", 140)]
    public string MovementType { get; set; } = string.Empty;

    /// <summary>物料号 / Material Number</summary>
    [SapName("MATNR")]
    [TableColumn("物料号", 140)]
    public string MaterialNumber { get; set; } = string.Empty;

    /// <summary>物料描述 / Material Description</summary>
    [SapName("MAKTX")]
    [TableColumn("物料描述", 140)]
    public string MaterialDescription { get; set; } = string.Empty;

    /// <summary>工厂 / Plant</summary>
    [SapName("WERKS")]
    [TableColumn("工厂", 140)]
    public string Plant { get; set; } = string.Empty;

    /// <summary>库存地点 / Storage Location</summary>
    [SapName("LGORT")]
    [TableColumn("库存地点", 140)]
    public string StorageLocation { get; set; } = string.Empty;

    /// <summary>批次号 / Batch Number</summary>
    [SapName("CHARG")]
    [TableColumn("批次号", 140)]
    public string BatchNumber { get; set; } = string.Empty;

    /// <summary>特殊库存标识 / Special Stock Indicator</summary>
    [SapName("SOBKZ")]
    [TableColumn("特殊库存标识", 140)]
    public string SpecialStockIndicator { get; set; } = string.Empty;

    /// <summary>供应商账号 / Vendor Account Number</summary>
    [SapName("LIFNR")]
    [TableColumn("供应商账号", 140)]
    public string VendorAccountNumber { get; set; } = string.Empty;

    /// <summary>客户账号 / Customer Account Number</summary>
    [SapName("KUNNR")]
    [TableColumn("客户账号", 140)]
    public string CustomerAccountNumber { get; set; } = string.Empty;

    /// <summary>数量 / Quantity</summary>
    [SapName("MENGE")]
    [TableColumn("数量", 140)]
    public string Quantity { get; set; } = string.Empty;

    /// <summary>基本计量单位 / Base Unit of Measure</summary>
    [SapName("MEINS")]
    [TableColumn("基本计量单位", 140)]
    public string BaseUnitOfMeasure { get; set; } = string.Empty;

    /// <summary>采购订单号 / Purchase Order Number</summary>
    [SapName("EBELN")]
    [TableColumn("采购订单号", 140)]
    public string PurchaseOrderNumber { get; set; } = string.Empty;

    /// <summary>过账日期 / Posting Date</summary>
    [SapName("BUDAT_MKPF")]
    [TableColumn("过账日期", 140)]
    public string PostingDate { get; set; } = string.Empty;

    /// <summary>操作时间 / Operation Time</summary>
    [SapName("CPUTM_MK")]
    [TableColumn("操作时间", 140)]
    public string OperationTime { get; set; } = string.Empty;

    /// <summary>参考凭证号 / Reference Document Number</summary>
    [SapName("XBLNR_MKPF")]
    [TableColumn("参考凭证号", 140)]
    public string ReferenceDocumentNumber { get; set; } = string.Empty;

    /// <summary>凭证抬头文本 / Document Header Text</summary>
    [SapName("BKTXT_MKPF")]
    [TableColumn("凭证抬头文本", 140)]
    public string DocumentHeaderText { get; set; } = string.Empty;

    /// <summary>收货方或送达方 / Goods Recipient</summary>
    [SapName("WEMPF")]
    [TableColumn("收货方或送达方", 140)]
    public string GoodsRecipient { get; set; } = string.Empty;

    /// <summary>订单号 / Order Number</summary>
    [SapName("AUFNR")]
    [TableColumn("订单号", 140)]
    public string OrderNumber { get; set; } = string.Empty;
}

/// <summary>
/// SAP物料凭证库存联查输出（杭州地区）/ SAP Material Document Inventory Query Output (Hangzhou Region)
/// </summary>
public class HzReadMsegInventoryOutput
{
    /// <summary>物料库存明细列表 / List of Material Inventory Details</summary>
    [TableColumn("物料凭证库存联查明细", 140)]
    public List<HzReadMsegInventoryItem> Items { get; set; } = new();
}
