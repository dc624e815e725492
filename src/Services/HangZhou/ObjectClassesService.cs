using System;
using System.Threading;
using System.Threading.Tasks;
using Dbosoft.YaNco;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// 物料分类特征信息查询服务（杭州地区）/ Object class information query service (Hangzhou region)
/// </summary>
public static class ObjectClassesService
{
    /// <summary>
    /// 查询物料分类特征信息 / Query object class information
    /// </summary>
    /// <param name="factory">SAP RFC 工厂接口 / SAP RFC factory interface</param>
    /// <param name="query">查询参数 / Query parameters</param>
    /// <param name="cancellationToken">取消令牌 / Cancellation token</param>
    /// <returns>物料分类特征信息结果 / Object class information result</returns>
    public static async Task<RfcResult<HzObjectClassesOutput>> Hz_ObjectClassesAsync(
        this ISapRfcFactory factory, HzObjectClassesInput query,
        CancellationToken cancellationToken = default)
    {
        // A missing or default KeyDate is replaced with the local current time; this mutates the
        // caller's query object, so the caller sees the filled-in date afterwards.
        if (query.KeyDate == null || query.KeyDate == default(DateTime))
        {
            query.KeyDate = DateTime.Now;
        }

        using var context = factory.Context;

        // Class, class type and language are fixed, so only the material and key date vary between
        // calls.
        var result = context.CallFunction("CLAF_CLASSIFICATION_OF_OBJECTS", f => f
            .SetField("CLASS", "Z_MATERIAL_CLASS")
            .SetField("CLASSTEXT", string.Empty)
            .SetField("CLASSTYPE", "001")
            .SetField("CLINT", "0000000000")
            .SetField("FEATURES", "X") // 获取特征
            .SetField("LANGUAGE", "EN")
            .SetField("OBJECT", query.Material)
            .SetField("OBJECTTABLE", string.Empty)
            .SetField("KEY_DATE", query.KeyDate.Value)
            .SetField("INITIAL_CHARACT", "X")
            .SetField("NO_VALUE_DESCRIPT", string.Empty)
            .SetField("CHANGE_SERVICE_CLF", "X")
            .SetField("INHERITED_CHAR", string.Empty)
            .SetField("CHANGE_NUMBER", string.Empty),
            f => RfcFunctionOutputMap.MapToObject<HzObjectClassesOutput>(f), cancellationToken);

        // A successful call passes the mapped result through unchanged; only failures are wrapped
        // as exception results.
        return await result.Match(
            right => right,
            left => RfcResult<HzObjectClassesOutput>.Exception(left));
    }
}
