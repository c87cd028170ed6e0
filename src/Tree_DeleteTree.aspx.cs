/*
 * Deletes a tree or a tree layer by the ID taken from the request on first load, and answers with
 * plain text: Y when the delete ran, and Error when it threw or when neither TreeID nor LayerID
 * was given. TreeID is checked first, so a request carrying both deletes only the tree.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tree_DeleteTree : System.Web.UI.Page
{
    private SqlDataProvider dataProvider = new SqlDataProvider();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks do nothing.
        if (!Page.IsPostBack)
        {
            //删除层
            if (Request["TreeID"] != null)
            {
                DeleteTree(Request["TreeID"].Trim());
            }
            else if (Request["LayerID"] != null)
            {
                DeleteTreeLayer(Request["LayerID"].Trim());
            }
            else
            {
                Response.Write("Error"); Response.End();
            }
        }
    }

    private void DeleteTree(string TreeID)
    {
        dataProvider.AddParam("@STI_ID", TreeID);
        try
        {
            dataProvider.ExecSql("DELETE FROM SF_TreeInfo WHERE STI_ID=@STI_ID");
            Response.Write("Y");
        }
        catch { Response.Write("Error"); }
        // Ends the response so only the Y or Error text is sent.
        Response.End();
    }
    //删除树层信息
    private void DeleteTreeLayer(string LayerID)
    {
        dataProvider.AddParam("@STL_ID", LayerID);
        try
        {
            dataProvider.ExecSql("DELETE FROM SF_TreeLayer WHERE STL_ID=@STL_ID");
            Response.Write("Y");
        }
        catch { Response.Write("Error"); }
        Response.End();
    }

}
