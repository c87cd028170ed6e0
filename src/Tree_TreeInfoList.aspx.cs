/*
 * Lists trees in a grid on first load, showing ID, code and title for rows whose STI_Date is after
 * a fixed cutoff, newest first; postbacks skip the query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tree_TreeInfoList : System.Web.UI.Page
{
    private SqlDataProvider dataProvider = new SqlDataProvider();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            BindGrid();
        }
    }
    private void BindGrid()
    {
        grdTreeList.DataSource = dataProvider.ExecDataSet("SELECT STI_ID,STI_Code,STI_Title FROM SF_TreeInfo WHERE STI_Date>'2010-7-10' ORDER BY STI_Date DESC");
        grdTreeList.DataBind();
    }
}
