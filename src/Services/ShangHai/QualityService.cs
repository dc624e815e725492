/*
 * Sends quality-inspection lines to the SAP function ZRFC_WM_QM through a YaNco RFC context and
 * returns the mapped reply as an RfcResult of ShAsnBatchInfoOutput. Both GenerateIQCAsync
 * overloads run the same pipeline: open a context from the factory, fill the T_ITEM table from
 * QualityInput values, map the reply with MapToObject, then turn a failure into
 * RfcResult.Exception. The only difference is whether the caller passes one QualityInput or a
 * list, so any change to the field mapping has to be made in both.
 */
using SapCallService.Services.ShangHai;
using Dbosoft.YaNco;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using System.Threading;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// 质检入参类
    /// </summary>
    public class QualityInput
    {
        /// <summary>
        /// 合同的抬头编号
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 送货凭证的编号
        /// </summary>
        public string AsnNo { get; set; }

        /// <summary>
        /// 送货凭证的项目编号
        /// </summary>
        public string AsnLine { get; set; }

        /// <summary>
        /// 采购订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 采购订单行项目
        /// </summary>
        public string OrderLine { get; set; }

        /// <summary>
        /// 物料代码
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// 厂商批次编码
        /// </summary>
        public string VendorBatchNo { get; set; }

        /// <summary>
        /// 送货数量(BASE UNIT)
        /// </summary>
        public string Qty { get; set; }

        /// <summary>
        /// 进口批次
        /// </summary>
        public string BatchNo { get; set; }

        /// <summary>
        /// 辅助计量单位
        /// </summary>
        public string ViceUnit { get; set; }
    }

    /// <summary>
    /// 质检出参类
    /// </summary>
    public class QualityOutput
    {
    }

    /// <summary>
    /// 质检服务
    /// </summary>
    public static class QualityService
    {
        /// <summary>
        /// 生成检验批
        /// </summary>
        /// <param name="factory">SAP RFC工厂接口</param>
        /// <param name="query">质检入参</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<RfcResult<ShAsnBatchInfoOutput>> GenerateIQCAsync(
            this ISapRfcFactory factory,
            QualityInput query,
            CancellationToken cancellationToken = default)
        {
            // The context is disposed when the method exits. Because the result is awaited below,
            // disposal waits until the RFC call has finished; returning the task without awaiting
            // would dispose the context while the call may still be running.
            using var context = factory.Context;

            // CallFunction takes two lambdas: the first fills the function's import table before
            // the call, and the second builds the output object from the function after it
            // returns.
            var result = context
            .CallFunction<IFunction, RfcResult<ShAsnBatchInfoOutput>>(
                "ZRFC_WM_QM",
                f => f.SetTable("T_ITEM", new[] {query}, (map,item) =>
            {
                // SetField returns a new value rather than changing map, so each result has to be
                // assigned back to s. A call whose result is dropped would lose that column.
                var s = map;

                // Each property is copied only when it holds non-whitespace text. Null, empty or
                // blank values leave that column of the row unset rather than writing an empty
                // string.
                if (!string.IsNullOrWhiteSpace(item.No))
                    s = s.SetField("NO", item.No);

                if (!string.IsNullOrWhiteSpace(item.AsnNo))
                    s = s.SetField("ASNLN", item.AsnNo);

                if (!string.IsNullOrWhiteSpace(item.AsnLine))
                    s = s.SetField("ASNLP", item.AsnLine);

                if (!string.IsNullOrWhiteSpace(item.OrderNo))
                    s = s.SetField("EBELN", item.OrderNo);

                if (!string.IsNullOrWhiteSpace(item.OrderLine))
                    s = s.SetField("EBELP", item.OrderLine);

                if (!string.IsNullOrWhiteSpace(item.ItemCode))
                    s = s.SetField("MATNR", item.ItemCode);

                if (!string.IsNullOrWhiteSpace(item.VendorBatchNo))
                    s = s.SetField("LICHA", item.VendorBatchNo);

                if (!string.IsNullOrWhiteSpace(item.BatchNo))
                    s = s.SetField("CHARG", item.BatchNo);

                // Qty is a string, so the quantity is sent as text exactly as the caller formatted
                // it, for example "12.5". No parsing or range check is made here.
                if (!string.IsNullOrWhiteSpace(item.Qty))
                    s = s.SetField("ERFMG", item.Qty);

                if (!string.IsNullOrWhiteSpace(item.ViceUnit))
                    s = s.SetField("ZREMARK", item.ViceUnit);

                // The row built here, with only the non-blank fields set, is the single T_ITEM row
                // for this call, because the input was wrapped in a one-element array.
                return s;
            }),
                f => f.MapToObject<ShAsnBatchInfoOutput>(),
                cancellationToken);

            // Match unwraps the RFC outcome. A success is returned as the mapped RfcResult, and an
            // RfcError is wrapped with RfcResult.Exception, so callers handle an RfcResult instead
            // of an Either.
            return await result.Match(
                right => right,
                left => RfcResult<ShAsnBatchInfoOutput>.Exception(left),
                null);
        }

        /// <summary>
        /// 生成检验批
        /// </summary>
        /// <param name="factory">SAP RFC工厂接口</param>
        /// <param name="query">质检入参</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<RfcResult<ShAsnBatchInfoOutput>> GenerateIQCAsync(
            this ISapRfcFactory factory,
            List<QualityInput> query,
            CancellationToken cancellationToken = default)
        {
            // Same lifetime rule as the single-item overload: the awaited Match keeps the context
            // alive until the call completes.
            using var context = factory.Context;

            // The list is passed straight to SetTable, so each element becomes its own T_ITEM row
            // and all rows go to SAP in a single call.
            var result = context
            .CallFunction<IFunction, RfcResult<ShAsnBatchInfoOutput>>(
                "ZRFC_WM_QM",
                f => f.SetTable("T_ITEM", query, (map, item) =>
                {
                    // This per-row mapping is a copy of the single-item overload's and has to be
                    // kept in step with it.
                    var s = map;

                    if (!string.IsNullOrWhiteSpace(item.No))
                        s = s.SetField("NO", item.No);

                    if (!string.IsNullOrWhiteSpace(item.AsnNo))
                        s = s.SetField("ASNLN", item.AsnNo);

                    if (!string.IsNullOrWhiteSpace(item.AsnLine))
                        s = s.SetField("ASNLP", item.AsnLine);

                    if (!string.IsNullOrWhiteSpace(item.OrderNo))
                        s = s.SetField("EBELN", item.OrderNo);

                    if (!string.IsNullOrWhiteSpace(item.OrderLine))
                        s = s.SetField("EBELP", item.OrderLine);

                    if (!string.IsNullOrWhiteSpace(item.ItemCode))
                        s = s.SetField("MATNR", item.ItemCode);

                    if (!string.IsNullOrWhiteSpace(item.VendorBatchNo))
                        s = s.SetField("LICHA", item.VendorBatchNo);

                    if (!string.IsNullOrWhiteSpace(item.BatchNo))
                        s = s.SetField("CHARG", item.BatchNo);

                    if (!string.IsNullOrWhiteSpace(item.Qty))
                        s = s.SetField("ERFMG", item.Qty);

                    if (!string.IsNullOrWhiteSpace(item.ViceUnit))
                        s = s.SetField("ZREMARK", item.ViceUnit);

                    return s;
                }),
                    f => f.MapToObject<ShAsnBatchInfoOutput>(),
                    cancellationToken);

            return await result.Match(
                right => right,
                left => RfcResult<ShAsnBatchInfoOutput>.Exception(left),
                null);
        }
    }
}
