/*
 * Carries a page's tree configuration in session: PageInfo pairs a list of layers with a
 * NameValueCollection of outside parameters. Each LayerInfo copies one data row whose STL_ columns
 * give one tree level's query, key column, title column, URL template, state rule and node-type
 * column. TreeNodeData reads the object back from Session["PageInfo"], looks layers up by
 * LayerIndex and uses Param to fill placeholders in queries and URLs. Both classes are marked
 * Serializable, which session state stored out of process requires.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Data;

[Serializable]
public class PageInfo
{
    /// <summary>
    /// Layers may be in any order; lookups scan the list and take the first entry whose LayerIndex
    /// matches.
    /// </summary>
    private List<LayerInfo> _List;
    private NameValueCollection _Param;

    public List<LayerInfo> List
    {
        get { return _List; }
        set { _List = value; }
    }

    public NameValueCollection Param
    {
        get { return _Param; }
        set { _Param = value; }
    }
}

[Serializable]
public class LayerInfo
{
    private int _LayerIndex;
    private string _LayerName;
    private string _STL_KeyField;
    private string _STL_NodeName;
    private string _Recursive;
    private string _URL;
    private string _Select;
    private string _State;
    private string _NodeType;

    /// <summary>
    /// Every listed column must exist in the row. STL_LayerIndex is unboxed straight to int, so a
    /// DBNull or non-int value throws, while the string columns go through ToString, so a DBNull
    /// there becomes an empty string.
    /// </summary>
    public LayerInfo(DataRow dr)
    {
        LayerIndex = (int)dr["STL_LayerIndex"];
        LayerName = dr["STL_LayerName"].ToString();
        KeyField =dr["STL_KeyField"].ToString();
        NodeName = dr["STL_NodeName"].ToString();
        Recursive = dr["STL_Recursive"].ToString();
        URL = dr["STL_URL"].ToString();
        Select = dr["STL_Select"].ToString();
        State = dr["STL_State"].ToString();
        NodeType = dr["STL_NodeType"].ToString();
    }

    public int LayerIndex
    {
        get { return _LayerIndex; }
        set { _LayerIndex = value; }
    }
    public string LayerName
    {
        get { return _LayerName; }
        set { _LayerName = value; }
    }
    public string KeyField
    {
        get { return _STL_KeyField; }
        set { _STL_KeyField = value; }
    }
    public string NodeName
    {
        get { return _STL_NodeName; }
        set { _STL_NodeName = value; }
    }
    public string Recursive
    {
        get { return _Recursive; }
        set { _Recursive = value; }
    }
    public string URL
    {
        get { return _URL; }
        set { _URL = value; }
    }
    public string Select
    {
        get { return _Select; }
        set { _Select = value; }
    }
    public string State
    {
        get { return _State; }
        set { _State = value; }
    }
    public string NodeType
    {
        get { return _NodeType; }
        set { _NodeType = value; }
    }
}
