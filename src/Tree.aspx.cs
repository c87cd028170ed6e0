/*
 * Each request hands the current HTTP context to TreeNodeData and calls its GetData, whether or
 * not it is a postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class TreeView_Tree_Handler_Tree : System.Web.UI.Page
{
    

    protected void Page_Load(object sender, EventArgs e)
    {
        TreeNodeData node = new TreeNodeData(HttpContext.Current);
        node.GetData(); 
    }


}
