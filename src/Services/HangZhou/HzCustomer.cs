/*
 * Customer record returned by the customer RFC, with one nullable string per SAP field, each
 * tagged with its SAP field name and a display label. Nothing here is parsed, so change date and
 * time, postal code and phone numbers all come back as text.
 */
namespace SapCallService.Services.HangZhou;

/// <summary>
/// Property names repeat the SAP field names instead of renaming them, so code reading these
/// objects uses KUNNR, NAME1 and the like directly. Every property is nullable and has no default,
/// so one the mapping leaves unset stays null rather than empty, unlike the sales order item.
/// </summary>
public class HzCustomer
{
    /// <summary>地址</summary>
    [SapName("ADRNR")]
    [TableColumn("Address")]
    public string? ADRNR { get; set; }

    /// <summary>公司代码</summary>
    [SapName("BUKRS")]
    [TableColumn("例子：3100")]
    public string? BUKRS { get; set; }

    /// <summary>客户编码</summary>
    [SapName("KUNNR")]
    [TableColumn("Customer Code")]
    public string? KUNNR { get; set; }

    /// <summary>国家</summary>
    [SapName("LAND1")]
    [TableColumn("Country")]
    public string? LAND1 { get; set; }

    /// <summary>名称</summary>
    [SapName("NAME1")]
    [TableColumn("Name")]
    public string? NAME1 { get; set; }

    /// <summary>名称 1</summary>
    [SapName("NAME1_CONTACT")]
    [TableColumn("Name")]
    public string? NAME1_CONTACT { get; set; }

    /// <summary>名称 2</summary>
    [SapName("NAME2")]
    [TableColumn("Name 2")]
    public string? NAME2 { get; set; }

    /// <summary>城市</summary>
    [SapName("ORT01")]
    [TableColumn("City")]
    public string? ORT01 { get; set; }

    /// <summary>区县</summary>
    [SapName("ORT02")]
    [TableColumn("District")]
    public string? ORT02 { get; set; }

    /// <summary>邮编</summary>
    [SapName("PSTLZ")]
    [TableColumn("Postal Code")]
    public string? PSTLZ { get; set; }

    /// <summary>SMTP 地址</summary>
    [SapName("SMTP_ADDR")]
    [TableColumn("E-Mail Address")]
    public string? SMTP_ADDR { get; set; }

    /// <summary>电话 1</summary>
    [SapName("TELF1")]
    [TableColumn("Telephone")]
    public string? TELF1 { get; set; }

    /// <summary>传真</summary>
    [SapName("TELFX")]
    [TableColumn("Fax Number")]
    public string? TELFX { get; set; }

    /// <summary>更改日期</summary>
    [SapName("UDATE")]
    [TableColumn("Latest Change Date")]
    public string? UDATE { get; set; }

    /// <summary>更改时间</summary>
    [SapName("UTIME")]
    [TableColumn("Latest Change Time")]
    public string? UTIME { get; set; }

    /// <summary>条款</summary>
    [SapName("ZTERM")]
    [TableColumn("Terms of Payment")]
    public string? ZTERM { get; set; }
}
