/*
 * Holds one tree's header fields as strings; the edit page fills it from an SF_TreeInfo query and
 * copies the fields into its form controls.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;

/// <summary>
/// 存储树相关信息
/// </summary>
public class TreeInfo
{
    private string _STI_ID;
    /// <summary>
    /// 自增ID
    /// </summary>
    public string STI_ID
    {
        get { return _STI_ID; }
        set { _STI_ID = value; }
    }

    private string _STI_Code;
    /// <summary>
    /// 树编号
    /// </summary>
    public string STI_Code
    {
        get { return _STI_Code; }
        set { _STI_Code = value; }
    }

    private string _STI_Title;
    /// <summary>
    /// 树标题
    /// </summary>
    public string STI_Title
    {
        get { return _STI_Title; }
        set { _STI_Title = value; }
    }

    private string _STI_Url;
    /// <summary>
    /// 连接URL
    /// </summary>
    public string STI_Url
    {
        get { return _STI_Url; }
        set { _STI_Url = value; }
    }

    /// <summary>
    /// Holds the value bound to the checkbox list; on save an empty selection is stored as "0".
    /// </summary>
    private string _STI_IsCheckbox;
    /// <summary>
    /// 根节点是否显示复选框
    /// </summary>
    public string STI_IsCheckbox
    {
        get { return _STI_IsCheckbox; }
        set { _STI_IsCheckbox = value; }
    }
}
