/*
 * Reads stock-on-hand rows from ZRFC_CN_CUSTOM_STOCKONHAND and returns them as a plain list inside
 * an RfcResult. The plant table is always sent with one row. Location and batch filters are merged
 * from a list property and a single-value property by MergeQueryValues, and each is sent only when
 * the merge yields at least one value. Materials are sent only when the list is non-empty.
 */
using Dbosoft.YaNco;
using LanguageExt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SapCallService.Services.HangZhou
{
    /// <summary>
    /// Location and batch can each be given as a list, a single value or both. The two forms are
    /// combined before the call.
    /// </summary>
    public class HzInventoryInput
    {
        public List<string> Materials { get; set; }
        /// <summary>
        /// Sent as the one row of IM_T_WERKS on every call, since it is not checked for null or
        /// emptiness.
        /// </summary>
        public string Works { get; set; } = "3101";
        /// <summary>
        /// 库存地点
        /// </summary>
        public List<string> Locations { get; set; }
        /// <summary>
        /// Single-value form of Locations. It is appended to the merged list unless it is blank or
        /// already present.
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// 批号
        /// </summary>
        public List<string> BatchNos { get; set; }
        public string BatchNo { get; set; }
    }

    /// <summary>
    /// The property name equals the RFC table name EX_T_STOCKONHAND. The list starts empty on a new
    /// instance.
    /// </summary>
    public class HzInventoryOutput
    {
        /// <summary>
        /// 返回内容
        /// </summary>
        [TableColumn("EX_T_STOCKONHAND", width: 140)]
        public List<HzInventory> EX_T_STOCKONHAND { get; set; } = new List<HzInventory>();
    }


    /// <summary>
    /// All fields are strings as returned, including the quantity LABST and the date HSDAT.
    /// Arithmetic or sorting needs an explicit conversion.
    /// </summary>
    public class HzInventory
    {
        /// <summary>
        /// 物料编码
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("SAP 物料编码", width: 140)]
        public string MATNR { get; set; }
        /// <summary>
        /// 工厂
        /// </summary>
        [SapName("WERKS")]
        [TableColumn("工厂", width: 140)]
        public string WERKS { get; set; }
        /// <summary>
        /// 库存地点
        /// </summary>
        [SapName("LGORT")]
        [TableColumn("库存地点", width: 140)]
        public string LGORT { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        [SapName("LABST")]
        [TableColumn("公共构建器的集合", width: 140)]
        public string LABST { get; set; }
        /// <summary>
        /// 物料单位
        /// </summary>
        [SapName("MEINS")]
        [TableColumn("单位", width: 140)]
        public string MEINS { get; set; }
        /// <summary>
        /// 物料类型
        /// </summary>
        [SapName("MTART")]
        [TableColumn("物料类型", width: 140)]
        public string MTART { get; set; }
        /// <summary>
        /// 旧物料号
        /// </summary>
        [SapName("BISMT")]
        [TableColumn("旧物料号", width: 140)]
        public string BISMT { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        [SapName("CHARG")]
        [TableColumn("批次号", width: 140)]
        public string CHARG { get; set; }
        /// <summary>
        /// 生产日期
        /// </summary>
        [SapName("HSDAT")]
        [TableColumn("生产日期", width: 140)]
        public string HSDAT { get; set; }

    }
    public static class InventoryService
    {
        /// <summary>
        /// Returns only the stock list rather than the whole output object. Errors are returned
        /// inside the RfcResult rather than thrown.
        /// </summary>
        public static async Task<RfcResult<List<HzInventory>>> Hz_InventoryAsync(this ISapRfcFactory factory,
             HzInventoryInput query, System.Threading.CancellationToken cancellationToken = default)
        {
            using var context = factory.Context;
            var result = context.CallFunction("ZRFC_CN_CUSTOM_STOCKONHAND", (f) =>
            {
                var map = f.SetTable("IM_T_WERKS", new[] { query.Works }, (map, works) => map.SetField("WERKS", works));
                var locations = MergeQueryValues(query.Locations, query.Location);
                // An empty merged list leaves IM_T_LGORT unset rather than sending an empty table.
                if (locations.Count > 0)
                {
                    map = map.SetTable("IM_T_LGORT", locations, (map, location) => map.SetField("LGORT", location));
                }

                var batchNos = MergeQueryValues(query.BatchNos, query.BatchNo);
                if (batchNos.Count > 0)
                {
                    map = map.SetTable("IM_T_CHARG", batchNos, (map, batchNo) => map.SetField("CHARG", batchNo));
                }

                // Materials are sent as given, so blank or duplicate entries are not removed the
                // way locations and batch numbers are.
                if (query.Materials != null && query.Materials.Count > 0)
                {
                    map = map.SetTable("IM_T_MATNR", query.Materials, (map, material) => map.SetField("MATNR", material));
                }
                return map;
            }, (f) =>
            {
                return RfcFunctionOutputMap.MapToObject<HzInventoryOutput>(f);
            }, cancellationToken);

            // right.Result is the mapped HzInventoryOutput. Only its EX_T_STOCKONHAND list is
            // re-wrapped with Ok.
            return await result.Match(right => RfcResult<List<HzInventory>>.Ok(right.Result.EX_T_STOCKONHAND),
                left => RfcResult<List<HzInventory>>.Exception(left));
        }

        /// <summary>
        /// Drops blank entries, removes duplicates with ordinal, case-sensitive comparison, then
        /// appends the single value if it is new. For example, ["A"," ","A","B"] with legacyValue
        /// "C" gives ["A","B","C"]. With legacyValue "A" the result is ["A","B"]. A null list with
        /// a blank legacyValue gives an empty list.
        /// </summary>
        private static List<string> MergeQueryValues(IEnumerable<string> values, string legacyValue)
        {
            var normalizedValues = values?
                .Where(value => !string.IsNullOrWhiteSpace(value))
                .Distinct()
                .ToList() ?? new List<string>();

            // The single value is not trimmed, so " A" counts as different from "A" and both are
            // kept.
            if (!string.IsNullOrWhiteSpace(legacyValue) && !normalizedValues.Contains(legacyValue))
            {
                normalizedValues.Add(legacyValue);
            }

            return normalizedValues;
        }
    }
}
