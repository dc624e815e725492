/*
 * Reads customer master data through ZRFC_CN_CUSTOM_CUSTOMER. The list overload normalises the
 * codes and calls SAP, while the single-code overload checks its input and delegates to the list
 * overload.
 */
using SapCallService.Services;

namespace SapCallService.Services.HangZhou;

public static class CustomerService
{
    /// <summary>
    /// 查询客户信息：
    /// 1. 调用 SAP 自定义 RFC <c>ZRFC_CN_CUSTOM_CUSTOMER</c>。
    /// 2. 默认使用销售组织 <c>1011</c>，同时支持在入参中补充客户编码集合。
    /// 3. 返回结果已按 SapName 映射到 C# Model，可直接给外部调用方使用。
    /// </summary>
    public static async Task<RfcResult<List<HzCustomer>>> Hz_CustomerAsync(
        this ISapRfcFactory rfcFactory,
        List<string> customers,
        string salesOrganization = "1011",
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(customers);

        // Blank entries are dropped and the rest are trimmed and zero-padded to ten characters, so
        // " 12345 " becomes "0000012345"; longer codes stay as they are, and duplicates are kept.
        var customerCodes = customers
            .Where(customer => !string.IsNullOrWhiteSpace(customer))
            .Select(customer => customer.Trim().PadLeft(10, '0'))
            .ToList();

        using var context = rfcFactory.Context;

        var result = await context.CallFunction("ZRFC_CN_CUSTOM_CUSTOMER", function =>
            {
                // salesOrganization is sent as the VKORG filter, so it is a sales organisation
                // value and not a plant.
                var s = function.SetTable("IM_T_VKORG", new[] { salesOrganization }, (map, vkorg) => map.SetField("VKORG", vkorg));

                // If every code was blank, the list is empty here and only the sales organisation
                // filter goes out.
                if (customerCodes.Count > 0)
                {
                    s = s.SetTable("IM_T_KUNNR", customerCodes, (map, kunnr) => map.SetField("KUNNR", kunnr));
                }

                return s;
            },
            RfcFunctionOutputMap.MapToObject<HzCustomerOutput>,
            cancellationToken);

        // Only the EX_T_CUSTOMERS table of the mapped output is passed on, wrapped in a new Ok
        // result.
        return result.Match(
            right => RfcResult<List<HzCustomer>>.Ok(right.Result.EX_T_CUSTOMERS),
            left => RfcResult<List<HzCustomer>>.Exception(left)
        );
    }

    /// <summary>
    /// 查询客户信息：单客户重载，方便前端直接传字符串。
    /// </summary>
    public static Task<RfcResult<List<HzCustomer>>> Hz_CustomerAsync(
        this ISapRfcFactory rfcFactory,
        string customer,
        string salesOrganization = "1011",
        CancellationToken cancellationToken = default)
    {
        // Rejecting a blank code here matters because the list overload would drop it and query
        // the whole sales organisation.
        if (string.IsNullOrWhiteSpace(customer))
        {
            throw new ArgumentException("客户编码不能为空。", nameof(customer));
        }

        return rfcFactory.Hz_CustomerAsync(new List<string> { customer }, salesOrganization, cancellationToken);
    }
}
