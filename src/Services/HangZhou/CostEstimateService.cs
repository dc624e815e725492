/*
 * Two SAP cost estimate queries written as ISapRfcFactory extensions. Each takes a context from
 * the factory and fills the BAPI's parameters from an input object. It then maps the output onto a
 * model through RfcFunctionOutputMap.MapToObject and turns the failure side of the call into an
 * RfcResult exception result.
 */
using SapCallService.Services;

namespace SapCallService.Services.HangZhou;

public static class CostEstimateService
{
    /// <summary>
    /// 成本估算查询：
    /// 1. 调用 SAP RFC <c>BAPI_COSTESTIMATE_GETLIST</c>。
    /// 2. 支持成本估算号、工厂、成本核算变式、物料等条件。
    /// 3. 返回结果已按 SapName 映射为 C# Model。
    /// </summary>
    public static async Task<RfcResult<CostEstimateListOutput>> Hz_CostEstimateListAsync(
        this ISapRfcFactory factory,
        CostEstimateListInput query,
        CancellationToken cancellationToken = default)
    {
        // Disposed when the method returns, so the context stays open through the awaited call and
        // the mapping of its output.
        using var context = factory.Context;

        var result = await context.CallFunction("BAPI_COSTESTIMATE_GETLIST", function =>
            {
                var s = function
                    .SetField("COST_ESTIMATE", query.CostEstimate)
                    .SetField("MAXROWS", query.MaxRows)
                    .SetTable("PLANT", new[] { new RfcQueryField<string>(query.Plant, "I", "EQ") }, (map, plant) => map.ApplyRange(plant, "LOW", "HIGH"))
                    .SetTable("COSTING_VARIANT", new[] { new RfcQueryField<string>(query.CostingVariant, "I", "EQ") }, (map, costingVariant) => map.ApplyRange(costingVariant, "LOW", "HIGH"));

                // The pattern is false for both a null and an empty list, so then no MATERIAL
                // table is sent; otherwise each material becomes its own I/EQ row, duplicates
                // included.
                if (query.Materials is { Count: > 0 })
                {
                    s = s.SetTable(
                        "MATERIAL",
                        query.Materials.Select(material => new RfcQueryField<string>(material, "I", "EQ")),
                        (map, material) => map.ApplyRange(material, "LOW", "HIGH")
                    );
                }

                return s;
            },
            RfcFunctionOutputMap.MapToObject<CostEstimateListOutput>,
            cancellationToken);

        return result.Match(
            right => right,
            left => RfcResult<CostEstimateListOutput>.Exception(left)
        );
    }

    /// <summary>
    /// 成本估算明细查询：调用 SAP RFC <c>BAPI_COSTESTIMATE_GETDETAIL</c>。
    /// </summary>
    public static async Task<RfcResult<CostEstimateDetailOutput>> Hz_CostEstimateDetailAsync(
        this ISapRfcFactory factory,
        CostEstimateDetailInput query,
        CancellationToken cancellationToken = default)
    {
        using var context = factory.Context;

        // Every parameter is sent on each call, so unset input properties go with their defaults,
        // such as type Z1, version 01 and a costing date taken when the input object was created.
        var result = await context.CallFunction("BAPI_COSTESTIMATE_GETDETAIL", function =>
                function.SetField("REFERENCEOBJECT", query.ReferenceObject)
                        .SetField("COSTINGNUMBER", query.CostingNumber)
                        .SetField("COSTINGTYPE", query.CostingType)
                        .SetField("COSTINGDATE", query.CostingDate)
                        .SetField("COSTINGVERSION", query.CostingVersion)
                        .SetField("VALUATIONVARIANT", query.ValuationVariant)
                        .SetField("COST_COMPONENT_VIEW", query.CostComponentView)
                        .SetField("CURRENCY_ORG_UNIT", query.CurrencyOrgUnit),
            RfcFunctionOutputMap.MapToObject<CostEstimateDetailOutput>,
            cancellationToken);

        return result.Match(
            right => right,
            left => RfcResult<CostEstimateDetailOutput>.Exception(left)
        );
    }
}
