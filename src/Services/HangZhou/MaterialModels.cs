/*
 * Holds the shape of a material-master result: one object with a list of material rows. Each row
 * maps an SAP field name to a readable property through SapName. TableColumn carries the heading
 * shown for that property.
 */
using Dbosoft.YaNco;
using LanguageExt;
using System.Collections.Generic;

namespace SapCallService.Services.HangZhou
{
    /// <summary>
    /// The property name matches the RFC table EX_T_MATERIALS. The list starts empty on a new
    /// instance.
    /// </summary>
    public class HzMaterial
    {
        /// <summary>
        /// 物料信息表
        /// </summary>
        [TableColumn("物料信息表", width: 140)]
        public List<HzMaterialInfo> EX_T_MATERIALS { get; set; } = new List<HzMaterialInfo>();
    }

    /// <summary>
    /// Every value is kept as the string SAP returns. The change date and change time arrive in two
    /// separate fields, UDATE and UTIME.
    /// </summary>
    public class HzMaterialInfo
    {
        /// <summary>
        /// SAP物料编码
        /// </summary>
        [SapName("MATNR")]
        [TableColumn("Sap物料编码", width: 140)]
        public string SapMaterialCode { get; set; }

        /// <summary>
        /// 物料变更日期
        /// </summary>
        [SapName("UDATE")]
        [TableColumn("Latest Change Date", width: 140)]
        public string LastChangeDate { get; set; }

        /// <summary>
        /// 物料变更时间
        /// </summary>
        [SapName("UTIME")]
        [TableColumn("Last Change time", width: 140)]
        public string LastChangeTime { get; set; }

        /// <summary>
        /// 物料类型
        /// </summary>
        [SapName("MTART")]
        [TableColumn("物料类型", width: 140)]
        public string MaterialType { get; set; }

        /// <summary>
        /// 物料单位
        /// </summary>
        [SapName("MEINS")]
        [TableColumn("基本计量单位", width: 140)]
        public string MaterialUnit { get; set; }

        /// <summary>
        /// 物料重量
        /// </summary>
        [SapName("NTGEW")]
        [TableColumn("净重", width: 140)]
        public string NetWeight { get; set; }

        /// <summary>
        /// 重量单位
        /// </summary>
        [SapName("GEWEI")]
        [TableColumn("重量单位", width: 140)]
        public string WeightUnit { get; set; }

        /// <summary>
        /// 物料描述(英)
        /// </summary>
        [SapName("MAKTX_E")]
        [TableColumn("物料描述(英文)", width: 140)]
        public string MaterialDescEn { get; set; }

        /// <summary>
        /// 物料描述（中文）
        /// </summary>
        [SapName("MAKTX_1")]
        [TableColumn("物料描述(中文)", width: 140)]
        public string MaterialDescCn { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [SapName("LVORM")]
        [TableColumn("是否有效", width: 140)]
        public string IsValid { get; set; }

        /// <summary>
        /// 公司代码
        /// </summary>
        [SapName("BUKRS")]
        [TableColumn("公司代码", width: 140)]
        public string CompanyCode { get; set; }

        /// <summary>
        /// 原物料编号
        /// </summary>
        [SapName("BISMT")]
        [TableColumn("原物料编号", width: 140)]
        public string BasicMaterialCode { get; set; }
    }
}
