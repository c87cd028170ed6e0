/*
 * Answers tree-expansion requests with an array of node objects built from configured layer
 * queries. GetData reads id and layer from the query string: id -1 runs layer 1's query, and any
 * other id goes through LayerData, which picks the layer to load from the request and the
 * Session["Layer"] marker. Each query has its outside parameters, [TreeID], [ReportYear] and
 * [UserID] swapped in; GetJson then runs it and turns each row into one node, filling the URL
 * template from that row. Session["PageInfo"] and Session["ReportYear"] must be set before any
 * call, since both are dereferenced without checks.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Web;

public class TreeNodeData
{
    private HttpContext context;
    /// <summary>
    /// Ensures Session["USER_ID"] holds a string so the later [UserID] replacement can call
    /// ToString on it; an unset user becomes the empty string.
    /// </summary>
    public TreeNodeData(HttpContext context)
    {
        this.context = context;
        //用户信息操作
        if (this.context.Session["USER_ID"] == null)
        {
            this.context.Session["USER_ID"] = "";
        }
    }

    #region 变量
    private NameValueCollection Param
    {
        get {
            PageInfo info = context.Session["PageInfo"] as PageInfo;
            return info.Param;
        }
    }
    #endregion

    #region 函数
    /// <summary>
    /// 数据输出  JSon格式
    /// </summary>
    public void GetData()
    {
        string sql = null;
        string id = context.Request.QueryString["id"];
        //根节点.
        LayerInfo info = null;
        string json = null;
        // The client sends id -1 for the root, whose query gets no @TreeID parameter.
        if (id == "-1")
        {
            info = GetLayerInfo(1);
            sql = info.Select;

            //取出外部参数,替换为SQL参数
            sql = BindParam(sql);
            sql = sql.Replace("[ReportYear]", context.Session["ReportYear"].ToString());
            //获取根节点数据
            json = GetJson(sql.Replace("[UserID]", context.Session["USER_ID"].ToString()), info);
        }
        else
        {
            int layer = int.Parse(context.Request.QueryString["layer"]);
            json = LayerData(layer, id); 
        }

        // Clears anything already buffered so the response holds only the JSON text, then ends it.
        context.Response.Clear();
        context.Response.Write(json);
        context.Response.End();
    }

    
    /// <summary>
    /// 查询层数据
    /// </summary>
    /// <returns></returns>
    private string LayerData(int layer, string nodeID)
    {
        string sql = string.Empty;
         
        //下一层
        int nlayer = 2;
        //数据循环加载
        LayerInfo info;
        // Session["Layer"] remembers the last layer that was reloaded recursively. If the clicked
        // node's layer differs, its children come from layer+1; if it matches, the same layer is
        // loaded again. Trace: layer 1 with no marker loads layer 2 and nlayer becomes 3; if layer
        // 2 is recursive, the marker becomes 2, so clicking a layer-2 node loads layer 2 again
        // with nlayer 3.
        if (context.Session["Layer"] == null || context.Session["Layer"].ToString() != layer.ToString())
        {
            info = GetLayerInfo(layer + 1);
            nlayer += layer;
        }
        else
        {
            info = GetLayerInfo(layer);
            nlayer = layer + 1;
        }

        // A recursive layer returns its own rows for nodeID followed by the rows of layer nlayer
        // for the same nodeID, both filtered by @TreeID.
        if (info.Recursive == "1")
        {
            sql = BindParam(info.Select);
            sql = BindTreeID(sql);
            sql = sql.Replace("[ReportYear]", context.Session["ReportYear"].ToString());
            string cCurr = GetJson(sql.Replace("[UserID]", context.Session["USER_ID"].ToString()), info, nodeID);

            string cNext = string.Empty;
            LayerInfo nlayerInfo = GetLayerInfo(nlayer);
            if (nlayerInfo != null)
            {
                sql = BindParam(nlayerInfo.Select);
                sql = BindTreeID(sql);
                sql = sql.Replace("[ReportYear]", context.Session["ReportYear"].ToString());
                cNext = GetJson(sql.Replace("[UserID]", context.Session["USER_ID"].ToString()), nlayerInfo, nodeID);
            }
            if (cCurr == string.Empty)
            {
                cCurr = cNext;
            }
            else
            {
                if (cNext != string.Empty)
                {
                    // Joins the two arrays by dropping the first array's closing bracket and the
                    // second's opening one, so [{a}] and [{b}] become [{a},{b}]; an empty side is
                    // never joined, because GetJson returns an empty string when there are no
                    // rows.
                    cCurr = cCurr.TrimEnd(']') + "," + cNext.TrimStart('[');
                }
            }
            // Stores the layer just reloaded so the next click on one of its nodes takes the else
            // branch above.
            context.Session["Layer"] = nlayer - 1;
            return cCurr;
        }
        else
        {
            sql = BindParam(info.Select);
            sql = BindTreeID(sql);
            sql = sql.Replace("[ReportYear]", context.Session["ReportYear"].ToString());
            return GetJson(sql.Replace("[UserID]", context.Session["USER_ID"].ToString()), info, nodeID);
        }
    }

    /// <summary>
    /// 将[TreeID]替换为参数@TreeID
    /// </summary>
    private static string BindTreeID(string sql)
    {
        // The quoted form is replaced first so '[TreeID]' becomes a bare @TreeID parameter rather
        // than a string literal containing it.
        return sql.Replace("'[TreeID]'", "@TreeID").Replace("[TreeID]", "@TreeID");
    }

    /// <summary>
    /// 将外部参数[key]替换为参数@TreeParam序号，值在GetJson中传入
    /// </summary>
    private string BindParam(string sql)
    {
        if (Param != null)
        {
            string[] keys = Param.AllKeys;
            for (int i = 0; i < keys.Length; i++)
            {
                // Key i maps to @TreeParam{i}, and GetJson adds values by the same index, so both
                // loops must walk the collection in the same order. With keys Dept and Area,
                // '[Area]' becomes @TreeParam1.
                sql = sql.Replace("'[" + keys[i] + "]'", "@TreeParam" + i).Replace("[" + keys[i] + "]", "@TreeParam" + i);
            }
        }
        return sql;
    }

    /// <summary>
    /// Returns the first layer with that index, or null when there is none; LayerData treats null
    /// from GetLayerInfo(nlayer) as meaning there is no next layer.
    /// </summary>
    private LayerInfo GetLayerInfo(int layer)
    {
        PageInfo info = context.Session["PageInfo"] as PageInfo;//取得info
        List<LayerInfo> list = info.List;
        foreach (LayerInfo result in list)
        {
            if (result.LayerIndex == layer)
                return result;
        }
        return null;
    }

    /// <summary>
    /// 替换外部参数
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    private string AdjustParam(string param)
    {
        // Unlike BindParam, this writes raw parameter values into the text; it is used for node
        // URLs, not SQL.
        if (Param != null)
        {
            NameValueCollection Params = Param;
            string[] keys = Params.AllKeys;
            foreach (string key in keys)
            {
                param = param.Replace("[" + key + "]", Params[key]);
            }
        }
        return param;
    }

    /// <summary>
    /// 替换SQL变量
    /// </summary>
    /// <param name="param"></param>
    /// <param name="al"></param>
    /// <param name="dr"></param>
    /// <returns></returns>
    private string AdjustParam(string param, ArrayList al, DataRow dr)
    {
        for (int i = 0; i < al.Count; i++)
        {
            string field = al[i].ToString();
            // Every name in al must be a column of dr; each [column] in the text takes that row's
            // value.
            param = param.Replace("[" + field + "]", dr[field].ToString());
        }
        return param;
    }

    private ArrayList GetColumns(DataTable dt)
    {
        ArrayList list = new ArrayList();
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            list.Add(dt.Columns[i].ColumnName);
        }
        return list;
    }

    /// <summary>
    /// 获取json
    /// </summary>
    /// <param name="sql"></param>
    /// <returns></returns>
    private string GetJson(string sql, LayerInfo info)
    {
        return GetJson(sql, info, null);
    }

    private string GetJson(string sql, LayerInfo info, string treeID)
    {
        SqlDataProvider data = new SqlDataProvider();
        // Only child queries pass a treeID; the root query runs without @TreeID.
        if (treeID != null)
        {
            data.AddParam("@TreeID", treeID);
        }
        for (int i = 0; Param != null && i < Param.Count; i++)
        {
            data.AddParam("@TreeParam" + i, Param[i]);
        }
        DataTable dt = data.ExecDataSet(sql).Tables[0];
        // An empty string, not an empty array, signals no rows; LayerData tests for it when
        // merging.
        if (dt.Rows.Count == 0) return string.Empty;
        StringBuilder json = new StringBuilder("[");

        ArrayList al = GetColumns(dt);

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            //替换渲染URL地址外部参数
            string url = AdjustParam(info.URL);
            url = AdjustParam(url, al, dt.Rows[i]);
            url = url.Replace("[TreeID]", dt.Rows[i][info.KeyField].ToString());

            json.Append("{");
            //生成json
            json.Append(string.Format("id:{0},name:\"{1}\",fid:\"{2}\",layer:\"{3}\",url:\"{4}\",state:\"{5}\",type:\"{6}\",nodetype:\"{7}\""
               , i, HttpUtility.JavaScriptStringEncode(dt.Rows[i][info.NodeName].ToString()), HttpUtility.JavaScriptStringEncode(dt.Rows[i][info.KeyField].ToString()), info.LayerIndex.ToString(), HttpUtility.JavaScriptStringEncode(url)
               , HttpUtility.JavaScriptStringEncode(GetState(info, dt.Rows[i])), GetType(dt.Rows[i]), HttpUtility.JavaScriptStringEncode(GetNodeType(info, dt.Rows[i]))));
            json.Append("}");
            if (i < dt.Rows.Count - 1) json.Append(",");
        }

        json.Append("]");
        return json.ToString();
    }

    private string GetNodeType(LayerInfo info, DataRow dr)
    { 
        // A blank NodeType setting means there is no type column; otherwise the named column must
        // exist in the result.
        if (info.NodeType.Trim() == string.Empty) return string.Empty;
        return dr[info.NodeType].ToString();
    }

    private string GetType(DataRow dr)
    { 
        // The query must return a column named type; 0 marks a leaf and any other value marks a
        // node with children.
        if (dr["type"].ToString() == "0")
            return "child";
        else
            return "parent";
    }

    private string GetState(LayerInfo info, DataRow dr)
    {
        if (info.State == null || info.State == string.Empty) return string.Empty;
        try
        {
            // State takes the form column|name=value,... . Each entry is tested for containing the
            // row's value, and the first hit wins: with Status|done=1,open=2 and a Status of 2,
            // the result is open.
            string[] str = info.State.Split('|');
            //如果关联字段为null，则状态失效，一般指最后一层
            if (dr[str[0]].ToString().Trim().Length == 0) return "no";

            string[] states = str[1].Split(',');
            for (int i = 0; i < states.Length; i++)
            {
                if (states[i].IndexOf(dr[str[0]].ToString()) != -1)
                {
                    return states[i].Split('=')[0];
                }
            }
        } catch {
            // A missing column, a setting without '|' or any other failure yields no.
            return "no";
        }
        return "no";
    }
    #endregion
}
