/*
 * Handles the add-tree dialog. On save it rejects a duplicate tree code; otherwise it inserts the
 * new SF_TreeInfo row and closes the dialog with a true return value, or shows an error prompt
 * through tip.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tree_Add_Tree : System.Web.UI.Page
{
    public string tip = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // The client-side check() runs first, and returning false cancels the postback.
        btnSave.Attributes.Add("onclick", "return check();");
        if (!this.Page.IsPostBack)
        {

        }
    }

    protected void btnSave_Click(object sender, ImageClickEventArgs e)
    {
        SqlDataProvider dataProvider = new SqlDataProvider();
        dataProvider.AddParam("@STI_Code", txtCode.Text.Trim());
        bool exists = dataProvider.Exist("SELECT STI_ID FROM SF_TreeInfo WHERE STI_Code=@STI_Code");
        if (exists)
        {
            tip = "<script>ymPrompt.alert('树编号有重复，必须唯一 ！',null,null,'消息提醒',null);</script>";
            return;
        }


        dataProvider.AddParam("@STI_Code", txtCode.Text.Trim());
        dataProvider.AddParam("@STI_Title", txtTitle.Text.Trim());
        dataProvider.AddParam("@STI_Url", txtUrl.Text.Trim());
        // An unselected checkbox list stores 0.
        dataProvider.AddParam("@STI_IsCheckbox", chkShowBox.SelectedValue == "" ? "0" : chkShowBox.SelectedValue);
        try
        {
            dataProvider.ExecSql("INSERT INTO SF_TreeInfo(STI_Code,STI_Title,STI_Url,STI_IsCheckbox) VALUES(@STI_Code,@STI_Title,@STI_Url,@STI_IsCheckbox)");
            // window.returnValue hands True back to the page that opened this modal dialog.
            Response.Write("<script type='text/javascript'>window.returnValue='True';window.close();</script>");
        }
        catch
        {
            // Any insert failure shows this same message.
            tip = "<script>ymPrompt.alert('添加树失败!请检查数据库连接是否正确！',null,null,'消息提醒',null);</script>";
        }


    }

}
