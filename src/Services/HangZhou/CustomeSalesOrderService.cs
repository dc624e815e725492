/*
 * Queries custom sales orders through ZRFC_CN_CUSTOM_SALESORDER, adding customer, plant and change
 * date filters only when the input supplies them.
 */
using SapCallService.Services;

namespace SapCallService.Services.HangZhou;

public static class CustomeSalesOrderService
{
    public static async Task<RfcResult<HzCustomeSalesOrderOutput>> Hz_CustomSalesOrderAsync(
        this ISapRfcFactory factory,
        HzCustomeSalesOrderInput query,
        CancellationToken cancellationToken = default)
    {
        using var context = factory.Context;

        var result = await context.CallFunction("ZRFC_CN_CUSTOM_SALESORDER", function =>
            {
                // Starting from the bare function lets every filter be optional; with none set,
                // the call goes out with no filter tables.
                var s = function;
                if (query.Customers is { Count: > 0 })
                {
                   // Customer rows are ranges built by the caller, so their sign and option come
                   // from the input.
                   s = s.SetTable("IM_T_KUNNR", query.Customers, (map, customer) => map.ApplyRange(customer, "LOW", "HIGH"));
                }

                if (!string.IsNullOrWhiteSpace(query.Plant))
                {
                   s = s.SetTable("IM_T_WERKS", new[] { query.Plant }, (map, plant) => map.SetField("WERKS", plant));
                }

                if (query.ChangeDate is not null)
                {
                    // The single change date range is written through ToSapDateString rather than
                    // passed as a DateTime.
                    s = s.SetTable("IM_R_AEDAT", new[] { query.ChangeDate }, (map, changeDate) => map.ApplyRange(changeDate, "LOW", "HIGH", date => date.ToSapDateString()));
                }
                
                return s;
            },
            RfcFunctionOutputMap.MapToObject<HzCustomeSalesOrderOutput>,
            cancellationToken);

        return result.Match(
            right => right,
            left => RfcResult<HzCustomeSalesOrderOutput>.Exception(left)
        );
    }
}
