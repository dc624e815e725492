using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Data;
using System.Text.Json;
using Dbosoft.YaNco;
using static Dbosoft.YaNco.FunctionalFunctionsExtensions;
using static Dbosoft.YaNco.FunctionalDataContainerExtensions;
using static LanguageExt.Prelude;
using LanguageExt.Common;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// 上海 送货单查询 服务
    /// </summary>
    public static class DeliverOrderService
    {
        /// <summary>
        /// 根据 送货单查询条件 查询 送货单信息
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="query"></param>
        /// <param name="cancellationToken"></param>
        public static async Task<RfcResult<List<ShDeliverOrder>>> Sh_DeliverOrderAsync(this ISapRfcFactory factory, 
            ShDeliverOrderInput query, CancellationToken cancellationToken = default)
        {
            // Using-declaration: the context is disposed when the method returns, after the
            // awaited call has finished.
            using var context = factory.Context;
            // Calls ZWMFM001 with scalar import fields only, with no input tables, and maps the
            // DELIVERY table into a list.
            return await context.CallFunction("ZWMFM001", f =>
            {
                var map = f;
                // Optional text filters are sent only when they hold non-whitespace text, so blank
                // values leave the remote defaults in effect.
                if (!string.IsNullOrWhiteSpace(query.SalesOrg))
                {
                    map = map.SetField("SALESORG", query.SalesOrg);
                }
                // Both dates are always sent, even when they are unset. A default DateTime goes
                // out as its minimum value, so callers should always set a range.
                map = map.SetField("STARTDATE", query.StartDate);
                map = map.SetField("ENDDATE", query.EndDate);
                if (!string.IsNullOrWhiteSpace(query.DeliverOrder))
                {
                    map = map.SetField("DELIVERYNUMBER", query.DeliverOrder);
                }
                if (!string.IsNullOrWhiteSpace(query.Plant))
                {
                    map = map.SetField("PLANT", query.Plant);
                }
                if (!string.IsNullOrWhiteSpace(query.Material))
                {
                    map = map.SetField("MATERIAL", query.Material);
                }
                if (!string.IsNullOrWhiteSpace(query.Status))
                {
                    map = map.SetField("STATUS", query.Status);
                }
                if (!string.IsNullOrWhiteSpace(query.MaterialDesc))
                {
                    map = map.SetField("MAKTX", query.MaterialDesc);
                }
                // ConfirmFlag is the property that carries CONFIRM_FLAG. Customer and OrderType are
                // never sent, so setting them has no effect on the query.
                if (!string.IsNullOrWhiteSpace(query.ConfirmFlag))
                {
                    map = map.SetField("CONFIRM_FLAG", query.ConfirmFlag);
                }
                return map;
            }, f =>
            {
                // Maps the whole export container onto ShDeliverOrderOutput. Only DELIVERY is kept
                // and passed on to the caller.
                return f.MapToObject<ShDeliverOrderOutput>();
            }, cancellationToken: cancellationToken).Match(right =>
          {
              // On success the caller receives just the delivery list. If the function returns no
              // rows, the list is empty rather than null.
              return RfcResult<List<ShDeliverOrder>>.Ok(right.Result.DELIVERY);
          }, left =>
          {
              // A call or mapping failure is returned as an exception result, and no partial list
              // is returned.
              return RfcResult<List<ShDeliverOrder>>.Exception(left);
          });
        }
    }


    /// <summary>
    /// Query conditions for ZWMFM001. The string filters are optional, while StartDate and EndDate
    /// are always transmitted.
    /// </summary>
    public class ShDeliverOrderInput
    {
        /// <summary>
        /// 销售组织
        /// </summary>
        public string SalesOrg { get; set; }
        /// <summary>
        /// 交货开始日期
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// 交货截止日期
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// 交货号
        /// </summary>
        public string DeliverOrder { get; set; }
        /// <summary>
        /// 客户代码
        /// </summary>
        public string Customer { get; set; }
        /// <summary>
        /// 订单类型
        /// [A,B,C,D]
        /// [A 标准订单,B 口罩发货订单,C CP机构订单,D 消杀机构订单]
        /// </summary>
        public string OrderType { get; set; }
        /// <summary>
        /// 工厂代码
        /// </summary>
        public string Plant { get; set; }
        /// <summary>
        /// 物料代码
        /// </summary>
        public string Material { get; set; }
        /// <summary>
        /// /库位分配标识
        /// 1) ‘1’：已全部分配                     
        /// 2) ‘2’：已分配部分
        /// 3) ‘3’：无分配                         
        /// 4) ‘4’：清除现有分配
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// 物料描述
        /// </summary>
        public string MaterialDesc { get; set; }
        /// <summary>
        /// 配送确认标识
        /// A'： 已配送
        /// 'B'：没有配送
        /// 'C'：全部
        /// </summary>
        public string ConfirmFlag { get; set; }
    }
    /// <summary>
    /// Holds the DELIVERY table returned by ZWMFM001. It starts out as an empty list, so it is
    /// never null after construction.
    /// </summary>
    public class ShDeliverOrderOutput
    {
        /// <summary>
        /// 送货单信息
        /// </summary>
        [TableColumn("送货单", 140)]
        public List<ShDeliverOrder> DELIVERY { get; set; } = new List<ShDeliverOrder> { };
    }



    /// <summary>
    /// 送货单
    /// </summary>
    public class ShDeliverOrder
    {
        /// <summary>
        /// Client
        /// </summary>
        [SapName("MANDT")]
        [TableColumn("Client", 140)]
        public string MANDT { get; set; }

        /// <summary>
        /// Plant
        /// </summary>
        [SapName("WERKS")]
        [TableColumn("Plant", 140)]
        public string WERKS { get; set; }

        /// <summary>
        /// Delivery
        /// </summary>
        [SapName("VBELN")]
        [TableColumn("Delivery", 140)]
        public string VBELN { get; set; }

        /// <summary>
        /// Delivery Type
        /// </summary>
        [SapName("LFART")]
        [TableColumn("Delivery Type", 140)]
        public string LFART { get; set; }

        /// <summary>
        /// Delivery item Category
        /// </summary>
        [SapName("PSTYV")]
        [TableColumn("Delivery item Category", 140)]
        public string PSTYV { get; set; }

        /// <summary>
        /// Delivery Item
        /// </summary>
        [SapName("POSNR")]
        [TableColumn("Delivery Item", 140)]
        public string POSNR { get; set; }

        /// <summary>
        /// Goods Issue Date
        /// </summary>
        [SapName("WADAT")]
        [TableColumn("Goods Issue Date", 140)]
        public string WADAT { get; set; }

        /// <summary>
        /// Material Number
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("Material Number", 140)]
        public string MATNR { get; set; }

        /// <summary>
        /// Short text for sales order item
        /// </summary>
        [SapName("ARKTX")]
        [TableColumn("Short text for sales order item", 140)]
        public string ARKTX { get; set; }

        /// <summary>
        /// Storage Location
        /// </summary>
        [SapName("LGORT")]
        [TableColumn("Storage Location", 140)]
        public string LGORT { get; set; }

        /// <summary>
        /// Actual quantity delivered (in sales units)
        /// </summary>
        [SapName("LFIMG")]
        [TableColumn("Actual quantity delivered (in sales units)", 140)]
        public string LFIMG { get; set; }

        /// <summary>
        /// Sales unit
        /// </summary>
        [SapName("VRKME")]
        [TableColumn("Sales unit", 140)]
        public string VRKME { get; set; }

        /// <summary>
        /// Document number of the reference document
        /// </summary>
        [SapName("VGBEL")]
        [TableColumn("Document number of the reference document", 140)]
        public string VGBEL { get; set; }

        /// <summary>
        /// Item number of the reference item
        /// </summary>
        [SapName("VGPOS")]
        [TableColumn("Item number of the reference item", 140)]
        public string VGPOS { get; set; }

        /// <summary>
        /// Customer purchase order number
        /// </summary>
        [SapName("BSTNK")]
        [TableColumn("Customer purchase order number", 140)]
        public string BSTNK { get; set; }

        /// <summary>
        /// Material belonging to the customer
        /// </summary>
        [SapName("KDMAT")]
        [TableColumn("Material belonging to the customer", 140)]
        public string KDMAT { get; set; }

        /// <summary>
        /// Customer Number
        /// </summary>
        [SapName("KUNNR")]
        [TableColumn("Customer Number", 140)]
        public string KUNNR { get; set; }

        /// <summary>
        /// Transfer Order Number
        /// </summary>
        [SapName("TANUM")]
        [TableColumn("Transfer Order Number", 140)]
        public string TANUM { get; set; }

        /// <summary>
        /// Status of pick confirmation
        /// </summary>
        [SapName("KOQUK")]
        [TableColumn("Status of pick confirmation", 140)]
        public string KOQUK { get; set; }

        /// <summary>
        /// Picking status/Putaway status
        /// </summary>
        [SapName("KOSTA")]
        [TableColumn("Picking status/Putaway status", 140)]
        public string KOSTA { get; set; }

        /// <summary>
        /// Status of warehouse management activities
        /// </summary>
        [SapName("LVSTA")]
        [TableColumn("Status of warehouse management activities", 140)]
        public string LVSTA { get; set; }

        /// <summary>
        /// Date on Which Record Was Created
        /// </summary>
        [SapName("ERDAT")]
        [TableColumn("Date on Which Record Was Created", 140)]
        public string ERDAT { get; set; }

        /// <summary>
        /// Entry time
        /// </summary>
        [SapName("ERZET")]
        [TableColumn("Entry time", 140)]
        public string ERZET { get; set; }

        /// <summary>
        /// Sold-to party
        /// </summary>
        [SapName("KUNAG")]
        [TableColumn("Sold-to party", 140)]
        public string KUNAG { get; set; }

        /// <summary>
        /// Display text for partners (name, city, country, street)
        /// </summary>
        [SapName("NAMAG")]
        [TableColumn("Display text for partners (name, city, country, street)", 140)]
        public string NAMAG { get; set; }

        /// <summary>
        /// Display text for partners (name, city, country, street)
        /// </summary>
        [SapName("ADRAG")]
        [TableColumn("Display text for partners (name, city, country, street)", 140)]
        public string ADRAG { get; set; }

        /// <summary>
        /// Ship-to party
        /// </summary>
        [SapName("KUNWE")]
        [TableColumn("Ship-to party", 140)]
        public string KUNWE { get; set; }

        /// <summary>
        /// Display text for partners (name, city, country, street)
        /// </summary>
        [SapName("NAMWE")]
        [TableColumn("Display text for partners (name, city, country, street)", 140)]
        public string NAMWE { get; set; }

        /// <summary>
        /// Display text for partners (name, city, country, street)
        /// </summary>
        [SapName("ADRWE")]
        [TableColumn("Display text for partners (name, city, country, street)", 140)]
        public string ADRWE { get; set; }

        /// <summary>
        /// Transfer order item
        /// </summary>
        [SapName("TAPOS")]
        [TableColumn("Transfer order item", 140)]
        public string TAPOS { get; set; }

        /// <summary>
        /// Item number of the SD document
        /// </summary>
        [SapName("TO_POSNR")]
        [TableColumn("Item number of the SD document", 140)]
        public string TO_POSNR { get; set; }

        /// <summary>
        /// Creation Date of Transfer Order
        /// </summary>
        [SapName("BDATU")]
        [TableColumn("Creation Date of Transfer Order", 140)]
        public string BDATU { get; set; }

        /// <summary>
        /// Creation time of transfer order
        /// </summary>
        [SapName("BZEIT")]
        [TableColumn("Creation time of transfer order", 140)]
        public string BZEIT { get; set; }

        /// <summary>
        /// riginal Quantity of Delivery Item
        /// </summary>
        [SapName("ORMNG")]
        [TableColumn("riginal Quantity of Delivery Item", 140)]
        public string ORMNG { get; set; }

        /// <summary>
        /// Destination target quantity in alternative unit
        /// </summary>
        [SapName("NSOLA")]
        [TableColumn("Destination target quantity in alternative unit", 140)]
        public string NSOLA { get; set; }

        /// <summary>
        /// Actual destination quantity in alternative unit
        /// </summary>
        [SapName("NISTA")]
        [TableColumn("Actual destination quantity in alternative unit", 140)]
        public string NISTA { get; set; }

        /// <summary>
        /// Batch Number
        /// </summary>
        [SapName("CHARG")]
        [TableColumn("Batch Number", 140)]
        public string CHARG { get; set; }

        /// <summary>
        /// Indicator: confirmation complete
        /// </summary>
        [SapName("PQUIT")]
        [TableColumn("Indicator: confirmation complete", 140)]
        public string PQUIT { get; set; }

        /// <summary>
        /// Requirement Quantity
        /// </summary>
        [SapName("SYQTY")]
        [TableColumn("Requirement Quantity", 140)]
        public string SYQTY { get; set; }

        /// <summary>
        /// General Flag
        /// </summary>
        [SapName("SYFLG")]
        [TableColumn("General Flag", 140)]
        public string SYFLG { get; set; }
    }
}
