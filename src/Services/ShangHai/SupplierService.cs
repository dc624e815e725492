/*
 * Reads vendor rows from the SAP function ZRFC_WM_VENDOR and maps them into SupplierOutput, whose
 * T_VENDOR list holds one ShVendorInfo per returned row. ImportVendorAsync opens a context from
 * the factory, sets a single import value, maps the reply with MapToObject, and converts a failure
 * into RfcResult.Exception, the same pattern as the other ShangHai services. ShVendorInfo
 * properties have no initializers, so any column the mapping does not fill stays null.
 */
using Dbosoft.YaNco;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using System.Threading;

namespace SapCallService.Services.ShangHai
{
    /// <summary>
    /// 供应商入参类
    /// </summary>
    public class SupplierInput
    {
    }

    /// <summary>
    /// T_VENDOR starts as an empty list, so a reply the mapping leaves untouched yields an empty
    /// list rather than null.
    /// </summary>
    public class SupplierOutput
    {
        /// <summary>
        /// Unlike the ShVendorInfo properties, this one has no SapName attribute, so no separate
        /// SAP name is declared for it.
        /// </summary>
        [TableColumn("T_VENDOR", 140)]
        public List<ShVendorInfo> T_VENDOR { get; set; } = new List<ShVendorInfo>();
    }

    /// <summary>
    /// 供应商出参类
    /// </summary>
    public class ShVendorInfo
    {
        /// <summary>
        /// 供应商代码
        /// </summary>
        [SapName("LIFNR")]
        [TableColumn("供应商代码", 140)]
        public string VendorCode { get; set; }

        /// <summary>
        /// 供应商类型
        /// </summary>
        [SapName("KTOKK")]
        [TableColumn("供应商类型", 140)]
        public string VendorType { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        [SapName("NAME1")]
        [TableColumn("供应商名称", 140)]
        public string VendorName { get; set; }

        /// <summary>
        /// 供应商英文名称
        /// </summary>
        [SapName("NAME2")]
        [TableColumn("供应商英文名称", 140)]
        public string VendorEnName { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        [SapName("LAND1")]
        [TableColumn("国家", 140)]
        public string Country { get; set; }

        /// <summary>
        /// 省份
        /// </summary>
        [SapName("REGIO")]
        [TableColumn("省份", 140)]
        public string Province { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        [SapName("ORT01")]
        [TableColumn("城市", 140)]
        public string City { get; set; }

        /// <summary>
        /// 供应商地址
        /// </summary>
        [SapName("STRAS")]
        [TableColumn("供应商地址", 140)]
        public string Address { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        [SapName("VERKF")]
        [TableColumn("联系人", 140)]
        public string ContactPerson { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        [SapName("TELF1")]
        [TableColumn("联系电话", 140)]
        public string Phone { get; set; }
    }

    /// <summary>
    /// 供应商服务
    /// </summary>
    public static class SupplierService
    {
        /// <summary>
        /// 供应商服务
        /// </summary>
        /// <param name="factory">SAP RFC工厂接口</param>
        /// <param name="companyCode">供应商代码</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<RfcResult<SupplierOutput>> ImportVendorAsync(
            this ISapRfcFactory factory,
            String companyCode,
            CancellationToken cancellationToken = default)
        {
            // The context is disposed on exit, and awaiting Match below keeps it open until the
            // call completes.
            using var context = factory.Context;

            // companyCode is sent unchanged as the only import field, S_ERDAT. Unlike
            // QualityService, no blank check is made here.
            var result = context
            .CallFunction<IFunction, RfcResult<SupplierOutput>>(
                "ZRFC_WM_VENDOR",
                f => f.SetField("S_ERDAT", companyCode),
                f => f.MapToObject<SupplierOutput>(),
                cancellationToken);

            // Failure is converted the same way as in the other services: an RfcError becomes
            // RfcResult<SupplierOutput>.Exception.
            return await result.Match(
                right => right,
                left => RfcResult<SupplierOutput>.Exception(left),
                null);
        }
    }
}
