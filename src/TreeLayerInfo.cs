/*
 * Holds one tree layer's settings, with properties named after the same STL_ columns that
 * LayerInfo reads when TreeNodeData builds nodes.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;

/// <summary>
///  设计树各层
/// </summary>
public class TreeLayerInfo
{
    private string _STL_ID;
    /// <summary>
    /// 自增ID
    /// </summary>
    public string STL_ID
    {
        get { return _STL_ID; }
        set { _STL_ID = value; }
    }

    private int _STL_LayerIndex;
    /// <summary>
    /// 树层级
    /// </summary>
    public int STL_LayerIndex
    {
        get { return _STL_LayerIndex; }
        set { _STL_LayerIndex = value; }
    }

    private string _STL_LayerName;
    /// <summary>
    /// 层名称
    /// </summary>
    public string STL_LayerName
    {
        get { return _STL_LayerName; }
        set { _STL_LayerName = value; }
    }

    /// <summary>
    /// The query may contain [TreeID], [UserID], [ReportYear] and [key] placeholders, which
    /// TreeNodeData swaps for parameters or session values before running it.
    /// </summary>
    private string _STL_Select;
    /// <summary>
    /// 查询语句
    /// </summary>
    public string STL_Select
    {
        get { return _STL_Select; }
        set { _STL_Select = value; }
    }

    private string _STL_KeyField;
    /// <summary>
    /// 系统字段
    /// </summary>
    public string STL_KeyField
    {
        get { return _STL_KeyField; }
        set { _STL_KeyField = value; }
    }

    private string _STL_NodeName;
    /// <summary>
    /// 标题字段
    /// </summary>
    public string STL_NodeName
    {
        get { return _STL_NodeName; }
        set { _STL_NodeName = value; }
    }


    /// <summary>
    /// When "1", expanding a node also reloads this same layer alongside the next one.
    /// </summary>
    private string _STL_Recursive;
    /// <summary>
    /// 是够递归加载
    /// </summary>
    public string STL_Recursive
    {
        get { return _STL_Recursive; }
        set { _STL_Recursive = value; }
    }

    /// <summary>
    /// Names a column; a blank value leaves each node's nodetype empty.
    /// </summary>
    private string _STL_NodeType;
    /// <summary>
    /// 节点类型字段名
    /// </summary>
    public string STL_NodeType
    {
        get { return _STL_NodeType; }
        set { _STL_NodeType = value; }
    }

    private string _STL_URL;
    /// <summary>
    /// 每层URL
    /// </summary>
    public string STL_URL
    {
        get { return _STL_URL; }
        set { _STL_URL = value; }
    }

}
