/*
 * Looks up batch information for ASN lines by calling the SAP RFC function ZRFC_WM_ASN, sending
 * the query rows in its T_ITEM table and mapping the reply into ShAsnBatchInfoOutput. Both
 * overloads follow one path: open a context from the factory, build one T_ITEM row per input item
 * with only its non-blank fields set, call the function, then map the result onto the output
 * class. A failed call or mapping comes back as RfcResult.Exception through Match instead of being
 * thrown. The list overload returns an empty Ok result for an empty list without opening a
 * context.
 */
using Dbosoft.YaNco;
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Dbosoft.YaNco.FunctionalFunctionsExtensions;
using static Dbosoft.YaNco.FunctionalDataContainerExtensions;
using static LanguageExt.Prelude;
using System.Linq.Expressions;
using System.Data;
using System.Text.Json;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// Extension methods on ISapRfcFactory, so callers write factory.Sh_ASNBatchInfoAsync(...).
    /// </summary>
    public static class BatchInfoService
    {

      
        /// <summary>
        /// Wraps the single query in a one-element array, so the T_ITEM table sent always holds
        /// exactly one row and takes the same table path as the list overload.
        /// </summary>
        public static async Task<RfcResult<ShAsnBatchInfoOutput>> Sh_ASNBatchInfoAsync(this ISapRfcFactory factory, ShAsnBatchInfoInput query, CancellationToken cancellationToken = default)
        {
            // The await sits inside the using block, so the context is disposed only after the
            // call and the mapping have finished; moving the return outside the block would
            // dispose it while the call is still pending.
            using (var context = factory.Context)
            {
                // Match folds both outcomes into one RfcResult: a successful mapping passes
                // through unchanged and any error becomes RfcResult.Exception, so callers check
                // the result rather than catch.
                return await context.CallFunction("ZRFC_WM_ASN", f =>
                {
                    return f.SetTable("T_ITEM", new[] { query }, (map, item) =>
                    {
                        // Each SetField returns the value the next step builds on, so the result
                        // must be reassigned to s; calling SetField without the assignment would
                        // drop that field from the row.
                        var s = map;
                        // Null, empty and whitespace-only values are skipped rather than sent; for
                        // example No = "  " leaves NO unset in the row while the other fields are
                        // still filled.
                        if (!string.IsNullOrWhiteSpace(item.No))
                        {
                            s = s.SetField("NO", item.No);
                        }
                        if (!string.IsNullOrWhiteSpace(item.OrderNo))
                        {
                            s = s.SetField("EBELN", item.OrderNo);
                        }
                        if (!string.IsNullOrWhiteSpace(item.OrderLine))
                        {
                            s = s.SetField("EBELP", item.OrderLine);
                        }
                        if (!string.IsNullOrWhiteSpace(item.StNo))
                        {
                            s = s.SetField("ASNLN", item.StNo);
                        }
                        if (!string.IsNullOrWhiteSpace(item.StLine))
                        {
                            s = s.SetField("ASNLP", item.StLine);
                        }
                        if (!string.IsNullOrWhiteSpace(item.ItemCode))
                        {
                            s = s.SetField("MATNR", item.ItemCode);
                        }
                        if (!string.IsNullOrWhiteSpace(item.VendorBatchNo))
                        {
                            s = s.SetField("LICHA", item.VendorBatchNo);
                        }
                        // Qty is sent to ERFMG as the caller's string, with no numeric parsing or
                        // validation here.
                        if (!string.IsNullOrWhiteSpace(item.Qty))
                        {
                            s = s.SetField("ERFMG", item.Qty);
                        }
                        if (!string.IsNullOrWhiteSpace(item.ViceUnit))
                        {
                            // ViceUnit travels in ZREMARK, and ShAsnBatchInfo reads ZREMARK back
                            // into ViceUnit, so the two must be changed together.
                            s = s.SetField("ZREMARK", item.ViceUnit);
                        }
                        if (!string.IsNullOrWhiteSpace(item.ParentBatchNo))
                        {
                            s = s.SetField("ZMOCHARG", item.ParentBatchNo);
                        }
                        return s;
                    });
                }, f =>
                 {
                     // The output property names T_ITEM, LC_SUBRC and LC_MSGTX match the
                     // function's parameter names, and the returned rows carry SapName attributes
                     // for their columns.
                     return f.MapToObject<ShAsnBatchInfoOutput>();
                 }, cancellationToken)
                      .Match(right => right,
                      left => RfcResult<ShAsnBatchInfoOutput>.Exception(left));
            }
        }
        /// <summary>
        /// Sends every element as its own T_ITEM row, in list order, in a single call. A null list
        /// throws NullReferenceException at the Count check before any context is opened.
        /// </summary>
        public static async Task<RfcResult<ShAsnBatchInfoOutput>> Sh_ASNBatchInfoAsync(this ISapRfcFactory factory, List<ShAsnBatchInfoInput> query, CancellationToken cancellationToken = default)
        {
            // An empty list returns Ok with a fresh output: an empty T_ITEM list and empty
            // LC_SUBRC and LC_MSGTX strings. SAP is never called in this case.
            if(query.Count <= 0) return RfcResult<ShAsnBatchInfoOutput>.Ok(new ShAsnBatchInfoOutput());
            using (var context = factory.Context)
            {
                return await context.CallFunction("ZRFC_WM_ASN", f =>
                {
                    // This row mapping repeats the one in the single-item overload field for
                    // field, so adding or renaming a field means editing both.
                    return f.SetTable("T_ITEM", query, (map, item) =>
                    {
                        var s = map;
                        if (!string.IsNullOrWhiteSpace(item.No))
                        {
                            s = s.SetField("NO", item.No);
                        }
                        if (!string.IsNullOrWhiteSpace(item.OrderNo))
                        {
                            s = s.SetField("EBELN", item.OrderNo);
                        }
                        if (!string.IsNullOrWhiteSpace(item.OrderLine))
                        {
                            s = s.SetField("EBELP", item.OrderLine);
                        }
                        if (!string.IsNullOrWhiteSpace(item.StNo))
                        {
                            s = s.SetField("ASNLN", item.StNo);
                        }
                        if (!string.IsNullOrWhiteSpace(item.StLine))
                        {
                            s = s.SetField("ASNLP", item.StLine);
                        }
                        if (!string.IsNullOrWhiteSpace(item.ItemCode))
                        {
                            s = s.SetField("MATNR", item.ItemCode);
                        }
                        if (!string.IsNullOrWhiteSpace(item.VendorBatchNo))
                        {
                            s = s.SetField("LICHA", item.VendorBatchNo);
                        }
                        if (!string.IsNullOrWhiteSpace(item.Qty))
                        {
                            s = s.SetField("ERFMG", item.Qty);
                        }
                        if (!string.IsNullOrWhiteSpace(item.ViceUnit))
                        {
                            s = s.SetField("ZREMARK", item.ViceUnit);
                        }
                        if (!string.IsNullOrWhiteSpace(item.ParentBatchNo))
                        {
                            s = s.SetField("ZMOCHARG", item.ParentBatchNo);
                        }
                        return s;
                    });
                }, f =>
                 {
                     return f.MapToObject<ShAsnBatchInfoOutput>();
                 }, cancellationToken)
                      .Match(right => right,
                      left => RfcResult<ShAsnBatchInfoOutput>.Exception(left));
            }
        }
    }

    /// <summary>
    /// 上海 ASM 批次查询
    /// </summary>
    public class ShAsnBatchInfoInput
    {
        /// <summary>
        /// 序号
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 订单单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单行号
        /// </summary>
        public string OrderLine { get; set; }

        /// <summary>
        /// ASN单号
        /// </summary>
        public string StNo { get; set; }

        /// <summary>
        /// ASN行号
        /// </summary>
        public string StLine { get; set; }

        /// <summary>
        /// 物料代码
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// 供应商批号
        /// </summary>
        public string VendorBatchNo { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string Qty { get; set; }

        /// <summary>
        /// 副单位
        /// </summary>
        public string ViceUnit { get; set; }

        /// <summary>
        /// 母材编号
        /// </summary>
        public string ParentBatchNo { get; set; }
    }

    /// <summary>
    /// Holds the function's reply: the returned T_ITEM rows plus LC_SUBRC and LC_MSGTX. Each member
    /// is initialised, so a result built without a call still has no null members.
    /// </summary>
    public class ShAsnBatchInfoOutput
    {
        /// <summary>
        /// ASM批次信息输出
        /// </summary>
        [TableColumn("Asm批次信息输出", 140)]
        public List<ShAsnBatchInfo> T_ITEM { get; set; } = new List<ShAsnBatchInfo>();
        /// <summary>
        /// LC_SUBRC and LC_MSGTX are kept as raw strings. Nothing in this code reads them, so any
        /// failure they report reaches the caller inside an Ok result.
        /// </summary>
        [TableColumn("LC_SUBRC", 140)]
        public string LC_SUBRC { get; set; } = string.Empty;
        [TableColumn("LC_MSGTX", 140)]
        public string LC_MSGTX { get; set; } = string.Empty;
    }

    /// <summary>
    /// One returned T_ITEM row. It mirrors ShAsnBatchInfoInput, using the same SAP names for the
    /// shared fields, and adds BatchNo read from CHARG, which the input never sends.
    /// </summary>
    public class ShAsnBatchInfo
    {
        /// <summary>
        /// 序号
        /// </summary>
        [SapName("NO")]
        [TableColumn("NO", 140)]
        public string No { get; set; }

        /// <summary>
        /// 订单单号
        /// </summary>
        [SapName("EBELN")]
        [TableColumn("订单单号", 140)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单行号
        /// </summary>
        [SapName("EBELP")]
        [TableColumn("订单行号", 140)]
        public string OrderLine { get; set; }

        /// <summary>
        /// ASN单号
        /// </summary>
        [SapName("ASNLN")]
        [TableColumn("ASN单号", 140)]
        public string StNo { get; set; }

        /// <summary>
        /// ASN行号
        /// </summary>
        [SapName("ASNLP")]
        [TableColumn("ASN行号", 140)]
        public string StLine { get; set; }

        /// <summary>
        /// 物料代码
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("物料代码", 140)]
        public string ItemCode { get; set; }

        /// <summary>
        /// 供应商批号
        /// </summary>
        [SapName("LICHA")]
        [TableColumn("供应商批号", 140)]
        public string VendorBatchNo { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [SapName("ERFMG")]
        [TableColumn("数量", 140)]
        public string Qty { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        [SapName("CHARG")]
        [TableColumn("批号", 140)]
        public string BatchNo { get; set; }

        /// <summary>
        /// 副单位
        /// </summary>
        [SapName("ZREMARK")]
        [TableColumn("副单位", 140)]
        public string ViceUnit { get; set; }

        /// <summary>
        /// 母材编号
        /// </summary>
        [SapName("ZMOCHARG")]
        [TableColumn("母材编号", 140)]
        public string ParentBatchNo { get; set; }
    }
}
