/*
 * Queries SAP deliveries through the BAPI_DELIVERY_GETLIST function and returns header, item and
 * item-status rows in one typed result. The extension method turns an HzDeliverOrderInput into RFC
 * input. The sales-organisation table is always filled, and the delivery-number, sales-order and
 * date range tables are added only when their inputs are non-null. The output tables are then
 * mapped onto HzDeliverOrderOutput through the SapName attributes. A failed call comes back as an
 * exception result rather than being thrown.
 */
using Dbosoft.YaNco;
using LanguageExt;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SapCallService.Services.HangZhou
{
    public static class DeliverOrderService
    {
        /// <summary>
        /// Builds the RFC input, runs the call with the caller's cancellation token and awaits the
        /// Either outcome before returning, so both success and failure end up as an RfcResult.
        /// </summary>
        public static async Task<RfcResult<HzDeliverOrderOutput>> Hz_DeliverOrderAsync(this ISapRfcFactory factory,
             HzDeliverOrderInput query, System.Threading.CancellationToken cancellationToken = default)
        {
            // The context is disposed when the method exits, which is after the awaited Match.
            // Returning the task without awaiting it here would let disposal run before the call
            // completes.
            using var context = factory.Context;

            // CallFunction takes two lambdas: the first fills the function's input and returns the
            // finished map, and the second reads the outputs into an object.
            var result = context.CallFunction("BAPI_DELIVERY_GETLIST", (f) =>
            {
                // Both control flags are set to "X" to ask for item and item-status data, which
                // feed the Item and ItemStatus lists of the output. The IT_VKORG table is always
                // sent with exactly one row taken from Work.
                var map = f.SetStructure("IS_DLV_DATA_CONTROL", (s) => s.SetField("ITEM", "X").SetField("ITEM_STATUS", "X"))
                .SetTable("IT_VKORG", new[] { query.Work}, (map, work) => map.ApplyRange(work, "SALESORG_LOW", "SALESORG_HIGH"));

                // A null list adds no delivery-number filter. Each entry in a non-null list
                // becomes its own row in IT_VBELN, so three entries send three ranges.
                if (query.DeliverOrder != null)
                {
                    map = map.SetTable("IT_VBELN", query.DeliverOrder, (map, val) => map.ApplyRange(val, "DELIV_NUMB_LOW", "DELIV_NUMB_HIGH"));
                }

                // The single sales-order field is wrapped in a one-element array because SetTable
                // expects a sequence of rows.
                if (query.SalesOrder != null)
                {
                    map = map.SetTable("IT_VGBEL", new[] { query.SalesOrder }, (map, salesOrder) => map.ApplyRange(salesOrder, "REF_DOC_LOW", "REF_DOC_HIGH"));
                }

                // The date range is written to the LOAD_DATE fields. Each DateTime bound is
                // formatted as a four-digit year, two-digit month and two-digit day with no
                // separators before it is sent.
                if (query.DeliveryDate != null)
                {
                    map = map.SetTable("IT_LFDAT", new[] { query.DeliveryDate }, (map, deliveryDate) =>
                        map.ApplyRange(deliveryDate, "LOAD_DATE_LOW", "LOAD_DATE_HIGH", (DateTime value) => value.ToString("yyyyMMdd")));
                }

                // Each optional step reassigns map, so the value returned here carries every
                // filter that was added above.
                return map;
            }, (f) =>
            {
                // Output tables are matched to properties by their SapName attribute, for example
                // ET_DELIVERY_ITEM to Item.
                return RfcFunctionOutputMap.MapToObject<HzDeliverOrderOutput>(f);
            }, cancellationToken);

            // On success the mapped result is passed through unchanged. On failure the error value
            // is wrapped by RfcResult.Exception, so callers inspect the result instead of
            // catching.
            return await result.Match(
                right => right,
                left => RfcResult<HzDeliverOrderOutput>.Exception(left));
        }


    }

    /// <summary>
    /// Work has a non-null default so the sales-organisation table always has a row. Every other
    /// property left null means no filter of that kind.
    /// </summary>
    public class HzDeliverOrderInput
    {
        /// <summary>
        /// 工厂
        /// </summary>
        public RfcQueryField<string> Work { get; set; } = new RfcQueryField<string>("3101", "I", "EQ", null);
        /// <summary>
        /// 送货日期
        /// </summary>
        public RfcQueryField<DateTime> DeliveryDate { get; set; }
        /// <summary>
        /// 送货单号
        /// </summary>
        public List<RfcQueryField<string>> DeliverOrder { get; set; }
        /// <summary>
        /// 销售单
        /// </summary>
        public RfcQueryField<string> SalesOrder { get; set; }
    }

    /// <summary>
    /// The initialisers make each list non-null on a newly constructed instance. Rows from the
    /// three tables are related only through their shared VBELN values.
    /// </summary>
    public class HzDeliverOrderOutput
    {
        /// <summary>
        /// DO表头
        /// </summary>
        [SapName("ET_DELIVERY_HEADER")]
        [TableColumn("ET_DELIVERY_HEADER", width: 140)]
        public List<HzDeliverOrderHeader> Header { get; set; } = new List<HzDeliverOrderHeader>();
        /// <summary>
        /// DO行项目
        /// </summary>
        [SapName("ET_DELIVERY_ITEM")]
        [TableColumn("ET_DELIVERY_ITEM", width: 140)]
        public List<HzDeliverOrderItem> Item { get; set; } = new List<HzDeliverOrderItem>();
        /// <summary>
        /// Holds one status row per entry returned in ET_DELIVERY_ITEM_STS. WBSTA carries the
        /// status value.
        /// </summary>
        [SapName("ET_DELIVERY_ITEM_STS")]
        [TableColumn("ET_DELIVERY_ITEM_STS", width: 140)]
        public List<HzDeliverOrderItemStatus> ItemStatus { get; set; } = new List<HzDeliverOrderItemStatus>();
    }

    /// <summary>
    /// Every field is kept as a string exactly as the RFC returns it, including the LFDAT and WADAT
    /// dates, so callers must parse them if they need typed values.
    /// </summary>
    public class HzDeliverOrderHeader
    {
        /// <summary>
        /// 送货单号
        /// </summary>
        [SapName("VBELN")]
        [TableColumn("送货单号", width: 140)]
        public string VBELN { get; set; }

        /// <summary>
        /// 创建人员
        /// </summary>
        [SapName("ERNAM")]
        [TableColumn("创建人员", width: 140)]
        public string ERNAM { get; set; }
        /// <summary>
        /// 发货方
        /// </summary>
        [SapName("VSTEL")]
        [TableColumn("发货方", width: 140)]
        public string VSTEL { get; set; }
        /// <summary>
        /// 销售机构
        /// </summary>
        [SapName("VKORG")]
        [TableColumn("销售机构", width: 140)]
        public string VKORG { get; set; }
        /// <summary>
        /// 送货单类型
        /// </summary>
        [SapName("LFART")]
        [TableColumn("送货单类型", width: 140)]
        public string LFART { get; set; }
        /// <summary>
        /// 送达方
        /// </summary>
        [SapName("KUNNR")]
        [TableColumn("送达方", width: 140)]
        public string KUNNR { get; set; }
        /// <summary>
        /// 售达方
        /// </summary>
        [SapName("KUNAG")]
        [TableColumn("售达方", width: 140)]
        public string KUNAG { get; set; }
        /// <summary>
        /// 送货日期
        /// </summary>
        [SapName("LFDAT")]
        [TableColumn("送货日期", width: 140)]
        public string LFDAT { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        [SapName("WADAT")]
        [TableColumn("发货日期", width: 140)]
        public string WADAT { get; set; }
    }
    /// <summary>
    /// VBELN links each item row to its header. VGBEL and VGPOS hold the order number and line the
    /// item refers to, the same number the IT_VGBEL filter selects on.
    /// </summary>
    public class HzDeliverOrderItem
    {
        /// <summary>
        /// 送货单号
        /// </summary>
        [SapName("VBELN")]
        [TableColumn("送货单号", width: 140)]
        public string VBELN { get; set; }
        /// <summary>
        /// DO行项目       
        /// </summary>
        [SapName("POSNR")]
        [TableColumn("DO行项目", width: 140)]
        public string POSNR { get; set; }
        /// <summary>
        /// 物料号
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("物料号", width: 140)]
        public string MATNR { get; set; }
        /// <summary>
        /// 物料描述
        /// </summary>
        [SapName("ARKTX")]
        [TableColumn("物料描述", width: 140)]
        public string ARKTX { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        [SapName("CHARG")]
        [TableColumn("批次号", width: 140)]
        public string CHARG { get; set; }
        /// <summary>
        /// 客户物料号
        /// </summary>
        [SapName("KDMAT")]
        [TableColumn("客户物料号", width: 140)]
        public string KDMAT { get; set; }
        /// <summary>
        /// 物料数量
        /// </summary>
        [SapName("LFIMG")]
        [TableColumn("物料数量", width: 140)]
        public string LFIMG { get; set; }
        /// <summary>
        /// 物料单位
        /// </summary>
        [SapName("VRKME")]
        [TableColumn("物料单位", width: 140)]
        public string VRKME { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        [SapName("VGBEL")]
        [TableColumn("订单号", width: 140)]
        public string VGBEL { get; set; }
        /// <summary>
        /// SO行项目
        /// </summary>
        [SapName("VGPOS")]
        [TableColumn("SO行项目", width: 140)]
        public string VGPOS { get; set; }

    }
    /// <summary>
    /// Rows are keyed by VBELN alone and carry no item number, so they relate to a delivery as a
    /// whole through its header.
    /// </summary>
    public class HzDeliverOrderItemStatus
    {
        /// <summary>
        /// 送货单号
        /// </summary>
        [SapName("VBELN")]
        [TableColumn("送货单号", width: 140)]
        public string VBELN { get; set; }
        /// <summary>
        /// PGI状态
        /// </summary>
        [SapName("WBSTA")]
        [TableColumn("PGI状态", width: 140)]
        public string WBSTA { get; set; }
    }
}
