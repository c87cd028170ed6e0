/*
 * Serves a confirmation dialog: each button writes a script that sets window.returnValue to 'true'
 * or 'false' and closes the window, so the page that opened it as a modal dialog can read the
 * choice.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tree_Confirm : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 确认操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSure_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script type='text/javascript'>window.returnValue='true';window.close();</script>");
    }

    /// <summary>
    /// 确取消操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script type='text/javascript'>window.returnValue='false';window.close();</script>");
    }
}
