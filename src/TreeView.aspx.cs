/*
 * Renders the tree page for the tree named by STI_Code and keeps that tree's state in session.
 * Page_Load records the tree code and URL, and resets the stored layer when another tree is
 * opened. It then calls InitTreeLayer, which stores the ordered layers and the Param values in a
 * PageInfo in session. Those values fill the title and URL placeholders, and the root name, URL
 * and checkbox flag are emitted as script variables. Changing the year redirects to the stored URL
 * with [Year] filled in.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class TreeView_TreeView : System.Web.UI.Page
{
    SqlDataProvider dataProvider = new SqlDataProvider();
    PageInfo info;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request is handled here; year changes arrive through
        // DropYear_SelectedIndexChanged.
        if (!this.Page.IsPostBack)
        {
            //--判断页面请求有没有错误。判断是不是树结构请求有错误。
            if (Request["STI_Code"] == null)
            {
                //--参数错误，弹出提示
                Response.Write("<script defer> alert('参数错误，要求树编号作为参数');</script>");
                //--结束页面执行
                Response.End();
            }

            //--存储请求 URL:
            if (Session["LinkUrl"] == null)
            {
                // The URL is kept from the first request for a tree only, and later requests for
                // the same tree leave it unchanged.
                Session["LinkUrl"] = Request.Url.ToString();
            }


            //判断是不是新的树。因为一个页面可以有多棵树，点击树是刷新回调的。
            //--存储当前处于哪一个树结构。
            if (Session["STI_Code"] == null)
            {
                Session["STI_Code"] = Request.QueryString["STI_Code"];
            }
            else
            {
                // Opening a different tree drops the stored Layer and replaces the stored code and
                // URL.
                if (Session["STI_Code"].ToString() != Request.QueryString["STI_Code"])
                {
                    Session["Layer"] = null;
                    Session["STI_Code"] = Request.QueryString["STI_Code"];
                    Session["LinkUrl"] = Request.Url.ToString();
                }


            }
            //--检查年份
            DropYear.SelectedValue = ((Request["ReportYear"] == null || Request["ReportYear"] == "[Year]") ? DateTime.Now.Year.ToString() : Request["ReportYear"]);
            // A missing ReportYear or the literal [Year] selects the current year, and the chosen
            // value is shared through session.
            Session["ReportYear"] = DropYear.SelectedValue;
            if (Request["ReportYear"] == null)
            {
                this.RptYear.Visible = false;
            }
            string strSql;
            //--得到树的标题，默认 url,是否出现checkbook
            strSql = "select STI_Title,STI_Url,STI_IsCheckbox from SF_TreeInfo where STI_Code=@STI_Code";
            dataProvider.AddParam("@STI_Code", Session["STI_Code"]);

            DataSet names = dataProvider.ExecDataSet(strSql);


            //--更新树结构
            InitTreeLayer();

            string strText, strUrl, strIsCheckbox;
            //--如果参数Param 不空，需要将参数的值替换到 Text 和 Url 中
            strText = names.Tables[0].Rows[0]["STI_Title"].ToString();
            strUrl = names.Tables[0].Rows[0]["STI_Url"].ToString();
            strIsCheckbox = names.Tables[0].Rows[0]["STI_IsCheckbox"].ToString();
            //--作为查询执行时，参数值以 SQL 参数传入
            string strQuery = strText;

            #region 右侧主区域
            if (info.Param != null)
            {

                //--有参数
                string[] keys = info.Param.AllKeys;//--得到参数的 Key
                int paramIndex = 0;
                foreach (string key in keys)
                {
                    string paramName = "@TreeParam" + paramIndex++;
                    strText = strText.Replace("[" + key + "]", info.Param[key]);
                    // The quoted form is replaced first, so '[No]' becomes @TreeParam0 without
                    // quotes around the parameter name; e.g. title "select Name from T where
                    // No='[No]'" with Param No|7 gives a strQuery ending in No=@TreeParam0 and a
                    // strText ending in No='7'.
                    strQuery = strQuery.Replace("'[" + key + "]'", paramName).Replace("[" + key + "]", paramName);
                    dataProvider.AddParam(paramName, info.Param[key]);
                    strUrl = strUrl.Replace("[" + key + "]", info.Param[key]);

                }
            }
            //--如果路径为空，则以空白页面显示
            if (strUrl.Trim() == "")
            {
                strUrl = "RightBlank.aspx";
            }
            #endregion

            #region 处理根节点名称 以便符合字符串格式
            //--处理根节点名称 以便符合字符串格式
            string rootName = string.Empty;
            try
            {
                // The title may be a query whose first cell is the root name; if the query fails
                // or returns no rows, the substituted title text is shown instead.
                rootName = dataProvider.ExecDataSet(strQuery).Tables[0].Rows[0][0].ToString();
            }
            catch
            {
                rootName = strText;
            }
            #endregion
            StringBuilder strScript = new StringBuilder();

            strScript.AppendLine(" <script type=\"text/javascript\">");
            // The name is HTML-encoded for the table markup and then escaped for the single-quoted
            // JavaScript string it sits in.
            strScript.AppendLine(" var name='<table border=0 cellpadding=0 cellspacing=0><tr><td style=\"vertical-align:top\"><img src=../Images/treehead.gif></td><td style=\"vertical-align:bottom;line-heignt=24px\">" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(rootName)) + "</td></tr></table>';");
            strScript.AppendLine(" var rootUrl = '" + HttpUtility.JavaScriptStringEncode(strUrl) + "';");
            strScript.AppendLine(" var showbox = " + strIsCheckbox + ";");
            strScript.AppendLine(" </script>");
            Response.Write(strScript.ToString());

        }
    }
    /// <summary>
    /// 树结构的层次信息将会保存在session中
    /// </summary>
    private void InitTreeLayer()
    {
        // A fresh PageInfo is built on each call, and the layers come back in STL_LayerIndex
        // order, so the list order follows the layer order.
        info = new PageInfo();
        List<LayerInfo> layers = new List<LayerInfo>();
        //--从数据库提取出树结构
        string strSql = "SELECT SF_TreeLayer.* " +
                           "FROM SF_TreeLayer INNER JOIN SF_TreeInfo ON SF_TreeLayer.STI_ID = SF_TreeInfo.STI_ID " +
                           "WHERE (SF_TreeInfo.STI_Code = @STI_Code) " +
                           "ORDER BY SF_TreeLayer.STL_LayerIndex";
        dataProvider.AddParam("@STI_Code", Session["STI_Code"]);

        DataTable dt = dataProvider.ExecDataSet(strSql).Tables[0];
        foreach (DataRow row in dt.Rows)
        {
            LayerInfo layerInfo = new LayerInfo(row);
            layers.Add(layerInfo);
        }
        info.List = layers;//--树结构信息
        #region 参数
        //--把参数 param=出库单号|1005459690,按 | 转成Key - value 数组。存放到Session 中
        NameValueCollection param = new NameValueCollection();
        string strParam = Request.QueryString["Param"];
        if (strParam != null)
        {
            // Items are comma-separated key|value pairs, e.g. No|5,Type|A gives No=5 and Type=A.
            // Each item needs a '|' or temp[1] throws, and a repeated key has its values joined
            // with a comma.
            string[] strParams = strParam.Split(',');
            for (int i = 0; i < strParams.Length; i++)
            {
                string[] temp = strParams[i].Split('|');
                string key = temp[0];
                string value = temp[1];
                param.Add(key, value);
            }
            info.Param = param;//--参数 key=出库单号,value=1005459690

        }
        #endregion
        Session["PageInfo"] = info;

    }
    protected void DropYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The URL changes only if the stored URL still contains the literal [Year]; otherwise the
        // redirect reloads the same URL.
        string s = Session["LinkUrl"].ToString();
        s = s.Replace("[Year]", DropYear.SelectedValue);
        Response.Redirect(s);
    }
}
