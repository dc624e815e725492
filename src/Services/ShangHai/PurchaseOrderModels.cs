using Dbosoft.YaNco;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.Json;
using static Dbosoft.YaNco.FunctionalFunctionsExtensions;
using static Dbosoft.YaNco.FunctionalDataContainerExtensions;
using static LanguageExt.Prelude;
using LanguageExt.Common;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// 上海 采购订单查询条件
    /// </summary>
    public class PurchaseOrderInput
    {
        /// <summary>
        /// 工厂编码
        /// </summary>
        public string PlantCode { get; set; } = string.Empty;
        /// <summary>
        /// 制单开始日期
        /// </summary>
        public DateTime BeginDate { get; set; }
        /// <summary>
        /// 制单结束日期
        /// </summary>
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// 上海 采购订单
    /// </summary>
    public class PurchaseOrderOutput
    {
        /// <summary>
        /// 采购订单表头信息
        /// </summary>
        [TableColumn("Header", 140)]
        [SapName("T_EKKO")]
        public List<ShPurchaseOrderHeader> Header { get; set; } = new List<ShPurchaseOrderHeader> { };
        /// <summary>
        /// 采购订单行项目信息
        /// </summary>
        [TableColumn("Items", 140)]
        [SapName("T_EKPO")]
        public List<ShPurchaseOrderItems> Items { get; set; } = new List<ShPurchaseOrderItems> { };
    }

    /// <summary>
    /// 采购订单表头信息
    /// </summary>
    public class ShPurchaseOrderHeader
    {
        /// <summary>
        /// 采购凭证号
        /// </summary>
        [SapName("EBELN")]
        [TableColumn("采购凭证号", 140)]
        public string OrderNo { get; set; }
        /// <summary>
        /// 公司代码
        /// </summary>
        [SapName("BUKRS")]
        [TableColumn("公司代码", 140)]
        public string CompanyCode { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        [SapName("BUTXT")]
        [TableColumn("公司名称", 140)]
        public string CompanyName { get; set; }
        /// <summary>
        /// 采购凭证类型
        /// </summary>
        [SapName("BSART")]
        [TableColumn("采购凭证类型", 140)]
        public string Type { get; set; }
        /// <summary>
        /// 供应商帐户号
        /// </summary>
        [SapName("LIFNR")]
        [TableColumn("供应商帐户号", 140)]
        public string VendorCode { get; set; }
        /// <summary>
        /// 付款条件代码
        /// </summary>
        [SapName("ZTERM")]
        [TableColumn("付款条件代码", 140)]
        public string PayCode { get; set; }
        /// <summary>
        /// 货币码
        /// </summary>
        [SapName("WAERS")]
        [TableColumn("货币码", 140)]
        public string Currency { get; set; }
        /// <summary>
        /// 国际贸易条款
        /// </summary>
        [SapName("INCO")]
        [TableColumn("国际贸易条款", 140)]
        public string TradeTerm { get; set; }
        /// <summary>
        /// 采购组织
        /// </summary>
        [SapName("EKORG")]
        [TableColumn("采购组织", 140)]
        public string PurchOrg { get; set; }
        /// <summary>
        /// 采购组
        /// </summary>
        [SapName("EKGRP")]
        [TableColumn("采购组", 140)]
        public string PurchUg { get; set; }
        /// <summary>
        /// 审批组
        /// </summary>
        [SapName("FRGGR")]
        [TableColumn("审批组", 140)]
        public string CheckUg { get; set; }
        /// <summary>
        /// 采购订单状态
        /// </summary>
        [SapName("FRGKT")]
        [TableColumn("采购订单状态", 140)]
        public string Status { get; set; }
        /// <summary>
        /// 记录的创建日期
        /// </summary>
        [SapName("AEDAT")]
        [TableColumn("记录的创建日期", 140)]
        public string CDate { get; set; }
        /// <summary>
        /// 创建对象的人员名称
        /// </summary>
        [SapName("ERNAM")]
        [TableColumn("创建对象的人员名称", 140)]
        public string CUser { get; set; }
    }
}
