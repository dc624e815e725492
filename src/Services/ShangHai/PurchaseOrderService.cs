using Dbosoft.YaNco;
using System;
using System.Threading.Tasks;
using LanguageExt.Common;
using System.Threading;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// 采购订单出参类
    /// </summary>
    public class ShPurchaseOrderItems
    {
        /// <summary>
        /// 采购订单号
        /// </summary>
        [SapName("EBELN")]
        [TableColumn("采购凭证号", 140)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 采购凭证的项目编号
        /// </summary>
        [SapName("EBELP")]
        [TableColumn("采购凭证的项目编号", 140)]
        public string OrderLine { get; set; }

        /// <summary>
        /// 采购凭证中的项目类别
        /// </summary>
        [SapName("PSTYP")]
        [TableColumn("采购凭证中的项目类别", 140)]
        public string ItemType { get; set; }

        /// <summary>
        /// 物料代码
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("物料号", 140)]
        public string ItemCode { get; set; }

        /// <summary>
        /// 物料类型
        /// </summary>
        [SapName("MTART")]
        [TableColumn("物料类型", 140)]
        public string Category { get; set; }

        /// <summary>
        /// 物料名称
        /// </summary>
        [SapName("MAKTX")]
        [TableColumn("物料描述", 140)]
        public string ItemName { get; set; }

        /// <summary>
        /// 物料组
        /// </summary>
        [SapName("MATKL")]
        [TableColumn("物料组", 140)]
        public string ItemGroup { get; set; }

        /// <summary>
        /// 工厂代码
        /// </summary>
        [SapName("WERKS")]
        [TableColumn("工厂", 140)]
        public string PlantCode { get; set; }

        /// <summary>
        /// 仓库号
        /// </summary>
        [SapName("LGORT")]
        [TableColumn("仓库", 140)]
        public string ShipInv { get; set; }

        /// <summary>
        /// 采购订单数量
        /// </summary>
        [SapName("MENGE")]
        [TableColumn("采购订单数量", 140)]
        public string PlanQty { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [SapName("MEINS")]
        [TableColumn("单位", 140)]
        public string Unit { get; set; }

        /// <summary>
        /// 交货日期
        /// </summary>
        [SapName("EINDT")]
        [TableColumn("交货日期", 140)]
        public string PlanDate { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        [SapName("NETPR")]
        [TableColumn("单价", 140)]
        public string Price { get; set; }

        /// <summary>
        /// 货币码
        /// </summary>
        [SapName("WAERS")]
        [TableColumn("货币码", 140)]
        public string Currency { get; set; }

        /// <summary>
        /// 价格基数
        /// </summary>
        [SapName("PEINH")]
        [TableColumn("价格基数", 140)]
        public string Addition1 { get; set; }

        /// <summary>
        /// 税码
        /// </summary>
        [SapName("MWSKZ")]
        [TableColumn("销售/购买税代码", 140)]
        public string TaxCode { get; set; }

        /// <summary>
        /// 交货数量
        /// </summary>
        [SapName("JHQTY")]
        [TableColumn("交货数量", 140)]
        public string ErpReceived { get; set; }

        /// <summary>
        /// 完成标识
        /// </summary>
        [SapName("ELIKZ")]
        [TableColumn("交货已完成标识", 140)]
        public string FinishedFlag { get; set; }

        /// <summary>
        /// 删除标识
        /// </summary>
        [SapName("LOEKZ")]
        [TableColumn("采购凭证中的删除标识", 140)]
        public string DeleteFlag { get; set; }

        /// <summary>
        /// 退货标识
        /// </summary>
        [SapName("RETPO")]
        [TableColumn("退货标识", 140)]
        public string ReturnFlag { get; set; }

        /// <summary>
        /// 日志日期（修改日期）
        /// </summary>
        [SapName("AEDAT")]
        [TableColumn("修改日期", 140)]
        public string LogDate { get; set; }

        /// <summary>
        /// 上限
        /// </summary>
        [SapName("UEBTO")]
        [TableColumn("上限", 140)]
        public string MaxNo { get; set; }

        /// <summary>
        /// 下限
        /// </summary>
        [SapName("UNTTO")]
        [TableColumn("下限", 140)]
        public string MinNo { get; set; }
    }

    /// <summary>
    /// 采购订单服务
    /// </summary>
    public static class PurchaseOrderService
    {
        /// <summary>
        /// 获取从ERP创建的采购订单
        /// </summary>
        /// <param name="factory">SAP RFC工厂接口</param>
        /// <param name="query"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<RfcResult<PurchaseOrderOutput>> Sh_PurchaseOrderAsync(
            this ISapRfcFactory factory,
            PurchaseOrderInput query,
            CancellationToken cancellationToken = default)
        {
            // The context is disposed when this method returns, so each call opens and releases
            // its own connection; results must be fully mapped before returning, which MapToObject
            // does inside CallFunction.
            using var context = factory.Context;

            // ZRFC_WM_PO filters by plant and change date (S_AEDAT to E_AEDAT); the import names
            // must match the ERP function exactly or the call fails with a field error rather than
            // returning fewer rows.
            var result = context
            .CallFunction<IFunction, RfcResult<PurchaseOrderOutput>>(
                "ZRFC_WM_PO",
                f => f.SetField("PLANT", query.PlantCode)
                      .SetField("S_AEDAT", query.BeginDate)
                      .SetField("E_AEDAT", query.EndDate),
                f => f.MapToObject<PurchaseOrderOutput>(),
                cancellationToken);

            // Match turns a failed call into RfcResult.Exception instead of throwing, so callers
            // check the result rather than catch; PurchaseOrderOutput is mapped from the export
            // parameters as they stand, with no filtering on delete or finished flags here.
            return await result.Match(
                right => right,
                left => RfcResult<PurchaseOrderOutput>.Exception(left),
                null);
        }
    }
}
