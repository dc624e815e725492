using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dbosoft.YaNco;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// 物料信息查询服务 / Material information query service
/// 用于查询杭州地区工厂的物料信息 / For querying material information of plants in Hangzhou
/// </summary>
public static class MaterialService
{
    /// <summary>
    /// 查询物料信息（单个物料）/ Query material information (single material)
    /// </summary>
    /// <param name="factory">SAP RFC 工厂接口 / SAP RFC factory interface</param>
    /// <param name="material">物料编号（可选）/ Material number (optional)</param>
    /// <param name="works">工厂代码，默认为"3101"（杭州）/ Plant code, default "3101" (Hangzhou)</param>
    /// <param name="cancellationToken">取消令牌 / Cancellation token</param>
    /// <returns>物料信息列表 / Material information list</returns>
    public static async Task<RfcResult<List<HzMaterialInfo>>> Hz_MaterialAsync(
        this ISapRfcFactory factory, string material,
        string works = "3101", CancellationToken cancellationToken = default)
    {
        // The context is disposed when the method returns, so the RFC connection lives only for
        // this single call.
        using var context = factory.Context;
        var result = await context.CallFunction("ZRFC_CN_CUSTOM_MATERIAL", f =>
        {
            if (!string.IsNullOrWhiteSpace(material))
            {
                // A null, empty or blank material sends no IM_T_MATNR table, so the function is
                // called without a material filter rather than with a blank one.
                f = f.SetTable("IM_T_MATNR", new[] {material}, (map, matnr) => map.SetField("MATNR", matnr));
            }

            // Passing an empty or blank plant drops the plant filter entirely; the default "3101"
            // is used only when the argument is omitted.
            if (!string.IsNullOrWhiteSpace(works))
            {
                f = f.SetTable("IM_T_WERKS", new[] {works}, (map, werks) => map.SetField("WERKS", werks));
            }

            return f;
        }, f => RfcFunctionOutputMap.MapToObject<HzMaterial>(f), cancellationToken);

        // Only the EX_T_MATERIALS table is returned; any other output mapped into HzMaterial is
        // discarded. RFC errors become an exception result instead of being thrown.
        return result.Match(
            right => RfcResult<List<HzMaterialInfo>>.Ok(right.Result.EX_T_MATERIALS),
            left => RfcResult<List<HzMaterialInfo>>.Exception(left));
    }

    /// <summary>
    /// 查询物料信息（多个物料）/ Query material information (multiple materials)
    /// </summary>
    /// <param name="factory">SAP RFC 工厂接口 / SAP RFC factory interface</param>
    /// <param name="materials">物料编号列表 / List of material numbers</param>
    /// <param name="works">工厂代码，默认为"3101"（杭州）/ Plant code, default "3101" (Hangzhou)</param>
    /// <param name="cancellationToken">取消令牌 / Cancellation token</param>
    /// <returns>物料信息列表 / Material information list</returns>
    public static async Task<RfcResult<List<HzMaterialInfo>>> Hz_MaterialAsync(
        this ISapRfcFactory factory, List<string> materials,
        string works = "3101", CancellationToken cancellationToken = default)
    {
        using var context = factory.Context;
        var result = await context.CallFunction("ZRFC_CN_CUSTOM_MATERIAL", f =>
        {
            // A null list throws here, while an empty list sends no IM_T_MATNR table and leaves
            // materials unfiltered.
            if (materials.Count > 0)
            {
                // Each list entry becomes one row of IM_T_MATNR, so duplicates are sent as
                // separate rows.
                f = f.SetTable("IM_T_MATNR", materials, (map, matnr) => map.SetField("MATNR", matnr));
            }

            if (!string.IsNullOrWhiteSpace(works))
            {
                f = f.SetTable("IM_T_WERKS", new[] {works}, (map, werks) => map.SetField("WERKS", werks));
            }

            return f;
        }, f => RfcFunctionOutputMap.MapToObject<HzMaterial>(f), cancellationToken);

        return result.Match(
            right => RfcResult<List<HzMaterialInfo>>.Ok(right.Result.EX_T_MATERIALS),
            left => RfcResult<List<HzMaterialInfo>>.Exception(left));
    }
}
