/*
 * Fetches return-order records from the SAP function ZRFC_WM_RTPO for one plant and a date range,
 * and maps them into ReturnsOutput. ReturnsInput carries the plant code and the two dates, which
 * ImportReturnGoodInfoAsync sends as scalar import fields. The reply is read into ReturnsOutput:
 * its detail list holds one ShReturnOrderInfo per row of the T_MSEG table, next to the LC_SUBRC
 * and LC_MSGTX status values. The SapName attributes name the SAP table and columns that the
 * properties correspond to. Every output string starts as string.Empty and the list starts empty,
 * so properties the mapping leaves untouched are empty rather than null.
 */
using Dbosoft.YaNco;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using System.Threading;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// 退货单入参类
    /// </summary>
    public class ReturnsInput
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime beginDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime endDate { get; set; }

        /// <summary>
        /// 工厂代码
        /// </summary>
        public string plantCode { get; set; } = string.Empty;
    }

    /// <summary>
    /// 退货单出参类
    /// </summary>
    public class ReturnsOutput
    {
        /// <summary>
        /// 退货单信息
        /// </summary>
        [SapName("T_MSEG")]
        [TableColumn("detail", 140)]
        public List<ShReturnOrderInfo> detail { get; set; } = new List<ShReturnOrderInfo>();

        /// <summary>
        /// RFC调用状态
        /// </summary>
        [TableColumn("LC_SUBRC", 140)]
        public string LC_SUBRC { get; set; } = string.Empty;

        /// <summary>
        /// RFC调用信息
        /// </summary>
        [TableColumn("LC_MSGTX", 140)]
        public string LC_MSGTX { get; set; } = string.Empty;
    }

    /// <summary>
    /// 退货单出参类
    /// </summary>
    public class ShReturnOrderInfo
    {
        /// <summary>
        /// 退货单号
        /// </summary>
        [SapName("MBLNR")]
        [TableColumn("退货单号", 140)]
        public string ReturnNo { get; set; } = string.Empty;

        /// <summary>
        /// 退货行号
        /// </summary>
        [SapName("ZEILE")]
        [TableColumn("退货行号", 140)]
        public string ReturnLine { get; set; } = string.Empty;

        /// <summary>
        /// 采购订单号
        /// </summary>
        [SapName("EBELN")]
        [TableColumn("采购订单号", 140)]
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 采购订单行项目
        /// </summary>
        [SapName("EBELP")]
        [TableColumn("采购订单行项目", 140)]
        public string OrderLine { get; set; } = string.Empty;

        /// <summary>
        /// 物料代码
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("物料代码", 140)]
        public string ItemCode { get; set; } = string.Empty;

        /// <summary>
        /// 物料名称
        /// </summary>
        [SapName("MAKTX")]
        [TableColumn("物料名称", 140)]
        public string ItemName { get; set; } = string.Empty;

        /// <summary>
        /// 数量
        /// </summary>
        [SapName("MENGE")]
        [TableColumn("数量", 140)]
        public string Qty { get; set; } = string.Empty;

        /// <summary>
        /// 单位
        /// </summary>
        [SapName("MEINS")]
        [TableColumn("单位", 140)]
        public string Unit { get; set; } = string.Empty;

        /// <summary>
        /// 移动类型
        /// </summary>
        [SapName("BWART")]
        [TableColumn("移动类型", 140)]
        public string MoveType { get; set; } = string.Empty;

        /// <summary>
        /// 批号
        /// </summary>
        [SapName("CHARG")]
        [TableColumn("批号", 140)]
        public string BatchNo { get; set; } = string.Empty;

        /// <summary>
        /// 供应商批次号
        /// </summary>
        [SapName("LICHA")]
        [TableColumn("供应商批次号", 140)]
        public string VendorBatchNo { get; set; } = string.Empty;

        /// <summary>
        /// 退货原因
        /// </summary>
        [SapName("GRTXT")]
        [TableColumn("退货原因", 140)]
        public string ReturnReason { get; set; } = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        [SapName("SGTXT")]
        [TableColumn("备注", 140)]
        public string Memo { get; set; } = string.Empty;

        /// <summary>
        /// 创建日期
        /// </summary>
        [SapName("CPUDT")]
        [TableColumn("创建日期", 140)]
        public string CreateDate { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        [SapName("CPUTM")]
        [TableColumn("创建时间", 140)]
        public string CreateTime { get; set; } = string.Empty;

        /// <summary>
        /// 工厂代码
        /// </summary>
        [SapName("WERKS")]
        [TableColumn("工厂代码", 140)]
        public string PlantCode { get; set; } = string.Empty;

        /// <summary>
        /// 仓库
        /// </summary>
        [SapName("LGORT")]
        [TableColumn("仓库", 140)]
        public string Warehouse { get; set; } = string.Empty;

        /// <summary>
        /// 参考单号
        /// </summary>
        [SapName("XBLNR")]
        [TableColumn("参考单号", 140)]
        public string ReferenceCode { get; set; } = string.Empty;

        /// <summary>
        /// 退货日期
        /// </summary>
        [SapName("BUDAT")]
        [TableColumn("退货日期", 140)]
        public string ReturnDate { get; set; } = string.Empty;

    }

    /// <summary>
    /// 退货单服务
    /// </summary>
    public static class ReturnsService
    {
        /// <summary>
        /// 退货单服务
        /// </summary>
        /// <param name="factory">SAP RFC工厂接口</param>
        /// <param name="query">退货单入参</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<RfcResult<ReturnsOutput>> ImportReturnGoodInfoAsync(
        this ISapRfcFactory factory,
        ReturnsInput query,
        CancellationToken cancellationToken = default)
        {
            // The context is disposed when the method exits. The awaited Match below keeps it open
            // until the RFC call and the mapping are done, so removing the await would close the
            // context too early.
            using var context = factory.Context;

            // Unlike QualityService, all three import fields are set unconditionally, with no
            // blank check. plantCode is an empty string unless the caller sets it, and a beginDate
            // or endDate the caller never assigned is DateTime.MinValue, which is sent as it
            // stands. The dates go out as DateTime values; no formatting or range check is applied
            // here, so a caller must make sure beginDate is not after endDate. The second lambda
            // builds the whole ReturnsOutput, including the T_MSEG rows, from the function once it
            // returns.
            var result = context
                .CallFunction<IFunction, RfcResult<ReturnsOutput>>(
                    "ZRFC_WM_RTPO",
                    f => f.SetField("PLANT", query.plantCode)
                          .SetField("S_ERDAT", query.beginDate)
                          .SetField("E_ERDAT", query.endDate),
                    f => f.MapToObject<ReturnsOutput>(),
                    cancellationToken);

            // An RfcError from the call or from the mapping is turned into
            // RfcResult<ReturnsOutput>.Exception, so callers handle a single RfcResult. A success
            // passes through unchanged.
            return await result.Match(
                right => right,
                left => RfcResult<ReturnsOutput>.Exception(left),
                null);
        }
    }
}
