using System;
using System.Threading;
using System.Threading.Tasks;
using Dbosoft.YaNco;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// 物料凭证查询服务（杭州地区）/ Material document read service (Hangzhou region)
/// </summary>
public static class ReadMsegService
{
    /// <summary>
    /// 查询物料凭证信息 / Query material document information
    /// </summary>
    /// <param name="factory">SAP RFC 工厂接口 / SAP RFC factory interface</param>
    /// <param name="query">查询参数 / Query parameters</param>
    /// <param name="cancellationToken">取消令牌 / Cancellation token</param>
    /// <returns>物料凭证查询结果 / Material document query result</returns>
    public static async Task<RfcResult<HzReadMsegOutput>> Hz_ReadMsegAsync(
        this ISapRfcFactory factory, HzReadMsegInput query,
        CancellationToken cancellationToken = default)
    {
        using var context = factory.Context;
        // Each filter is sent only when it has a value, so an input with every filter empty
        // queries without any restriction.
        var result = context.CallFunction("ZBAPI_READ_MSEG", f =>
        {
            // 工厂
            if (!string.IsNullOrWhiteSpace(query.Plant))
            {
                f = f.SetTable("IM_T_WERKS", new[] {query.Plant}, (map, plant) => map.SetField("WERKS", plant));
            }

            // 物料
            if (query.Materials?.Count > 0)
            {
                // Materials and MovementTypes may be null; the null-conditional Count skips the
                // table for both null and empty lists.
                f = f.SetTable("IM_T_MATNR", query.Materials, (map, material) => map.SetField("MATNR", material));
            }

            // 移动类型
            if (query.MovementTypes?.Count > 0)
            {
                f = f.SetTable("IM_T_BWART", query.MovementTypes,
                    (map, movementType) => map.SetField("BWART", movementType));
            }

            // 凭证输入日期
            if (query.PostingDate != null)
            {
                // The date range is sent as a single row of the IM_R_CPUDT range table, with its
                // bounds written to the LOW and HIGH fields.
                f = f.SetTable("IM_R_CPUDT", new[] {query.PostingDate},
                    (map, postingDate) => map.ApplyRange(postingDate, "LOW", "HIGH"));
            }

            return f;
        }, f => RfcFunctionOutputMap.MapToObject<HzReadMsegOutput>(f), cancellationToken);

        return await result.Match(
            right => right,
            left => RfcResult<HzReadMsegOutput>.Exception(left));
    }
}
