/*
 * Calls the sales order RFC with the filters from HzSalesOrderInput and maps the reply into
 * HzSalesOrderOutput. On every call the view flags request header, item, schedule, condition,
 * business and flow data, and the plant table is always set. The other input tables are added only
 * for filters the caller supplied. An error value from the call is turned into an RfcResult
 * exception.
 */
using Dbosoft.YaNco;
using LanguageExt.Common;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SapCallService.Services.HangZhou;

public static class SalesOrderService
{
        public static async Task<RfcResult<HzSalesOrderOutput>> Hz_SalesOrderAsync(
            this ISapRfcFactory factory,
            HzSalesOrderInput query,
            CancellationToken cancellationToken = default)
        {
            // Disposed when the method returns, after the awaited match.
            using var context = factory.Context;
            var result = context
                .CallFunction<IFunction, RfcResult<HzSalesOrderOutput>>("ZRFC_CN_SALESORDER",
                f =>
                {
                    var function = f
                        .SetStructure("I_BAPI_VIEW", s => s.SetField("HEADER", "X").SetField("ITEM", "X").SetField("SDSCHEDULE", "X").SetField("SDCOND", "X").SetField("BUSINESS", "X").SetField("FLOW", "X"))
                        .SetTable("IM_T_WERKS", new[] { query.Works }, (map, works) => map.SetField("WERKS", works));

                    // Without document numbers no SALES_DOCUMENTS table is set, so only the other
                    // inputs limit the query.
                    if (query.So is not null && query.So?.Count > 0)
                        function = function.SetTable("SALES_DOCUMENTS", query.So, (map, so) => map.SetField("VBELN", so));

                    if (!string.IsNullOrWhiteSpace(query.SoType))
                        function = function.SetTable("IM_T_AUART", new[] { query.SoType }, (map, soType) => map.SetField("AUART", soType));

                    if (query.ChangeDate is not null)
                        function = function.SetTable("IM_R_AEDAT", new[] { query.ChangeDate }, (map, changeDate) => map.ApplyRange(changeDate, "DELIV_NUMB_LOW", "DELIV_NUMB_HIGH"));

                    if (query.CreatedDate is not null)
                        function = function.SetTable("IM_R_ERDAT", new[] { query.CreatedDate }, (map, createdDate) => map.ApplyRange(createdDate, "DELIV_NUMB_LOW", "DELIV_NUMB_HIGH"));

                    return function;
                },
                f => f.MapToObject<HzSalesOrderOutput>(),
                cancellationToken);
            // Success passes the mapped result through; an error value becomes an RfcResult
            // exception.
            return await result.Match(
                right => right,
                left => RfcResult<HzSalesOrderOutput>.Exception(left)
                );
        }
}
