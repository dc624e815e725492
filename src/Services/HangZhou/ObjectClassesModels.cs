using System;
using System.Collections.Generic;

namespace SapCallService.Services.HangZhou;

/// <summary>
/// SAP物料分类特征信息（杭州地区）/ SAP Object Class Information (Hangzhou Region)
/// </summary>
public class HzObjectClassesInput
{
    /// <summary>物料编号 / Material Number</summary>
    public string Material { get; set; } = string.Empty;

    /// <summary>查询日期 / Query Date</summary>
    public DateTime? KeyDate { get; set; }
}

/// <summary>
/// 物料对象类 / Object Class
/// </summary>
public class HzObjectClassesOutput
{
    /// <summary>对象特性值列表 / Object Characteristic Values List</summary>
    [SapName("T_OBJECTDATA")]
    [TableColumn("对象特性值列表", 140)]
    public List<HzObjectClassData> ObjectData { get; set; } = new();
}

/// <summary>
/// 物料对象类信息 / Object Class Information
/// </summary>
public class HzObjectClass
{
    /// <summary>内部类号 / Internal Class Number</summary>
    [SapName("CLINT")]
    [TableColumn("内部类号", 140)]
    public string InternalClassNumber { get; set; } = string.Empty;

    /// <summary>类别类型 / Class Type</summary>
    [SapName("KLART")]
    [TableColumn("类别类型", 140)]
    public string ClassType { get; set; } = string.Empty;

    /// <summary>类号 / Class Number</summary>
    [SapName("CLASS")]
    [TableColumn("类号", 140)]
    public string ClassNumber { get; set; } = string.Empty;

    /// <summary>关键字 / Keywords</summary>
    [SapName("KLBEZ")]
    [TableColumn("关键字", 140)]
    public string Keywords { get; set; } = string.Empty;

    /// <summary>特性数量 / Characteristic Count</summary>
    [SapName("ANZSM")]
    [TableColumn("特性数量", 140)]
    public string CharacteristicCount { get; set; } = string.Empty;

    /// <summary>对象类的特性值记录数 / Number of Characteristic Value Records</summary>
    [SapName("ANZAU")]
    [TableColumn("对象类的特性值记录数", 140)]
    public string CharacteristicValueRecordCount { get; set; } = string.Empty;

    /// <summary>类维护授权组 / Class Maintenance Authorization Group</summary>
    [SapName("BGRKP")]
    [TableColumn("类维护授权组", 140)]
    public string ClassMaintenanceAuthGroup { get; set; } = string.Empty;

    /// <summary>分类授权组 / Classification Authorization Group</summary>
    [SapName("BGRKL")]
    [TableColumn("分类授权组", 140)]
    public string ClassificationAuthGroup { get; set; } = string.Empty;

    /// <summary>查找对象授权组 / Object Search Authorization Group</summary>
    [SapName("BGRSE")]
    [TableColumn("查找对象授权组", 140)]
    public string ObjectSearchAuthGroup { get; set; } = string.Empty;

    /// <summary>标准类标识 / Standard Class Indicator</summary>
    [SapName("STDCL")]
    [TableColumn("标准类标识", 140)]
    public string StandardClassIndicator { get; set; } = string.Empty;

    /// <summary>分类状态 / Classification Status</summary>
    [SapName("STATU")]
    [TableColumn("分类状态", 140)]
    public string ClassificationStatus { get; set; } = string.Empty;

    /// <summary>可用于物料清单 / Can Be Used in BOM</summary>
    [SapName("VWSTL")]
    [TableColumn("可用于物料清单", 140)]
    public string CanBeUsedInBom { get; set; } = string.Empty;

    /// <summary>可用于工艺路线 / Can Be Used in Task List</summary>
    [SapName("VWPLA")]
    [TableColumn("可用于工艺路线", 140)]
    public string CanBeUsedInTaskList { get; set; } = string.Empty;

    /// <summary>组织区域 / Organizational Area</summary>
    [SapName("SICHT")]
    [TableColumn("组织区域", 140)]
    public string OrganizationalArea { get; set; } = string.Empty;
}

/// <summary>
/// 物料对象类特性值信息 / Object Class Characteristic Value Information
/// </summary>
public class HzObjectClassData
{
    /// <summary>特性描述 / Characteristic Description</summary>
    [SapName("SMBEZ")]
    [TableColumn("特性描述", 140)]
    public string CharacteristicDescription { get; set; } = string.Empty;

    /// <summary>特性值 / Characteristic Value</summary>
    [SapName("AUSP1")]
    [TableColumn("特性值", 140)]
    public string CharacteristicValue { get; set; } = string.Empty;
}

/// <summary>
/// 物料对象类所选特性值信息 / Object Class Selected Characteristic Information
/// </summary>
public class HzObjectClassSelectedCharacteristic
{
    /// <summary>内部特性号 / Internal Characteristic Number</summary>
    [SapName("ATINN")]
    [TableColumn("内部特性号", 140)]
    public string InternalCharacteristic { get; set; } = string.Empty;
}

/// <summary>
/// 物料对象类未授权分类特性信息 / Object Class No Authorization Characteristic Information
/// </summary>
public class HzObjectClassNoAuthCharacteristic
{
    /// <summary>类别类型 / Class Type</summary>
    [SapName("KLART")]
    [TableColumn("类别类型", 140)]
    public string ClassType { get; set; } = string.Empty;

    /// <summary>类号 / Class Number</summary>
    [SapName("CLASS")]
    [TableColumn("类号", 140)]
    public string ClassNumber { get; set; } = string.Empty;

    /// <summary>内部特性号 / Internal Characteristic Number</summary>
    [SapName("ATINN")]
    [TableColumn("内部特性号", 140)]
    public string InternalCharacteristic { get; set; } = string.Empty;

    /// <summary>特性名称 / Characteristic Name</summary>
    [SapName("ATNAM")]
    [TableColumn("特性名称", 140)]
    public string CharacteristicName { get; set; } = string.Empty;

    /// <summary>特性描述 / Characteristic Description</summary>
    [SapName("ATBEZ")]
    [TableColumn("特性描述", 140)]
    public string CharacteristicDescription { get; set; } = string.Empty;
}
