/*
 * Calls the SAP function ZRFC_CN_CUSTOM_VENDOR through the factory's context and returns the
 * vendor rows it sends back. MapToObject fills HzSupplierOutput from the function's data, and each
 * HzSupplier property is tied to its SAP field by its SapName attribute. The extension method then
 * unwraps the output object into a plain list, or wraps a failed call as an exception result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dbosoft.YaNco;
using LanguageExt.Common;

namespace SapCallService.Services.HangZhou;

public class HzSupplierOutput
{
    [TableColumn("供应商信息输出", 140)]
    public List<HzSupplier> EX_T_VENDORS { get; set; } = new List<HzSupplier>();
}

public class HzSupplier
{
    [SapName("LIFNR")]
    [TableColumn("供应商代码", 140)]
    public string LIFNR { get; set; }

    [SapName("NAME2")]
    [TableColumn("供应商名称（英文）", 140)]
    public string NAME2 { get; set; }

    [SapName("NAME1")]
    [TableColumn("供应商名称（中文）", 140)]
    public string NAME1 { get; set; }

    [SapName("UDATE")]
    [TableColumn("Latest Change Date", 140)]
    public string UDATE { get; set; }

    [SapName("UTIME")]
    [TableColumn("Latest Change Time", 140)]
    public string UTIME { get; set; }

    [SapName("ZTERM")]
    [TableColumn("付款条件", 140)]
    public string ZTERM { get; set; }

    [SapName("ADRNR")]
    [TableColumn("联系地址", 140)]
    public string ADRNR { get; set; }

    [SapName("PSTLZ")]
    [TableColumn("邮编", 140)]
    public string PSTLZ { get; set; }

    [SapName("LAND1")]
    [TableColumn("国家代码", 140)]
    public string LAND1 { get; set; }

    [SapName("ORT01")]
    [TableColumn("城市", 140)]
    public string ORT01 { get; set; }

    [SapName("ORT02")]
    [TableColumn("地区", 140)]
    public string ORT02 { get; set; }

    [SapName("NAME1_CONTACT")]
    [TableColumn("联系人", 140)]
    public string NAME1_CONTACT { get; set; }

    [SapName("TELF1")]
    [TableColumn("联系电话", 140)]
    public string TELF1 { get; set; }

    [SapName("TELFX")]
    [TableColumn("传真", 140)]
    public string TELFX { get; set; }

    [SapName("BUKRS")]
    [TableColumn("公司代码", 140)]
    public string BUKRS { get; set; }
}

public static class SupplierService
{
    /// <summary>
    /// 查询供应商信息
    /// </summary>
    /// <param name="supplier">供应商编号</param>
    public static async Task<RfcResult<List<HzSupplier>>> Hz_SupplierAsync(
        this ISapRfcFactory factory,
        string supplier = null,
        CancellationToken cancellationToken = default)
    {
        // The context is disposed when the method returns, so the RFC call is awaited in full
        // before that happens.
        using var context = factory.Context;
        var result = await context.CallFunction<IFunction, RfcResult<HzSupplierOutput>>("ZRFC_CN_CUSTOM_VENDOR",
            f =>
            {
                var function = f;
                // A null, empty or whitespace-only supplier leaves the import table IM_T_LIFNR
                // unset. Otherwise a one-row table is sent with LIFNR set to the value as given,
                // untrimmed; for example "100234" becomes one row with LIFNR = "100234".
                if (!string.IsNullOrWhiteSpace(supplier))
                    function = function.SetTable("IM_T_LIFNR", new[] { supplier }, (map, lifnr) => map.SetField("LIFNR", lifnr));
                return function;
            },
            f => f.MapToObject<HzSupplierOutput>(),
            cancellationToken);
        // The right branch pulls the vendor list out of the mapped output. The left branch, the
        // error from the call, becomes an exception result.
        return result.Match(
            right => RfcResult<List<HzSupplier>>.Ok(right.Result.EX_T_VENDORS),
            left => RfcResult<List<HzSupplier>>.Exception(left)
        );

    }
}
