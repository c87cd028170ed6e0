/*
 * Edits one tree's header and lists its layers. On first load the ID from the request is kept in
 * ViewState, so later postbacks still know which tree they edit; GetTreeInfo fills the form and
 * BindGrid shows the layers ordered by index. Saving first checks that no other tree uses the same
 * code, then updates the row. Outcomes go into tip, a script string the page emits to show an
 * alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tree_Mod_TreeInfo : System.Web.UI.Page
{
    //保存提示语句
    public string tip = string.Empty;
    private SqlDataProvider dataProvider = new SqlDataProvider();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //设置类视图属性
            ViewState["ID"] = Request["ID"] == null ? "" : Request["ID"].Trim();
            GetTreeInfo();
            BindGrid();
        }
    }
    //获取树信息
    private void GetTreeInfo()
    {
        TreeInfo info = new TreeInfo();
        dataProvider.AddParam("@STI_ID", ViewState["ID"]);
        dataProvider.GetModel(info, "SELECT STI_Code,STI_Title,STI_Url,STI_IsCheckbox FROM SF_TreeInfo WHERE STI_ID=@STI_ID");
        txtCode.Text = info.STI_Code;
        txtTitle.Text = info.STI_Title;
        txtUrl.Text = info.STI_Url;
        // SelectedValue must match one of the list's items, otherwise the assignment throws.
        chkShowBox.SelectedValue = info.STI_IsCheckbox;
    }

    //查询组合树层信息
    private void BindGrid()
    {
        //添加参数
        dataProvider.AddParam("@STI_ID", ViewState["ID"]);
        //查询菜单层级信息
        try
        {
            grdTreeLayer.DataSource = dataProvider.ExecDataSet("SELECT STL_ID,STL_LayerIndex,STL_LayerName,STL_KeyField,STL_NodeName,STL_Recursive FROM SF_TreeLayer WHERE STI_ID=@STI_ID ORDER BY STL_LayerIndex");
            grdTreeLayer.DataBind();
            // With no layers, the layer section is hidden instead of showing an empty grid.
            if (grdTreeLayer.Rows.Count == 0)
            {
                treeLayer.Visible = false;
            }
        }
        catch
        {
            tip = "<script>ymPrompt.alert('保存树失败!请检查数据库连接是否正确！',null,null,'消息提醒',null);</script>";
        }
    }


    /// <summary>
    /// 保存信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, ImageClickEventArgs e)
    {
        dataProvider.AddParam("@STI_ID", ViewState["ID"]);
        dataProvider.AddParam("@STI_Code", txtCode.Text.Trim());
        // STI_ID<>@STI_ID excludes the tree itself, so keeping its own code does not count as a
        // duplicate.
        bool haveData = dataProvider.Exist("SELECT STI_ID FROM SF_TreeInfo WHERE STI_Code=@STI_Code AND STI_ID<>@STI_ID");
        if (haveData)
        {
            tip = "<script>ymPrompt.alert('树编号有重复，必须唯一 ！',null,null,'消息提醒',null);</script>";
        }
        else
        {
            try
            {
                //添加参数
                dataProvider.AddParam("@STI_ID", ViewState["ID"]);
                // The update adds its own parameters instead of reusing those given to the Exist
                // check.
                dataProvider.AddParam("@STI_Code", txtCode.Text.Trim());
                dataProvider.AddParam("@STI_Title", txtTitle.Text.Trim());
                dataProvider.AddParam("@STI_Url", txtUrl.Text.Trim());
                // An empty checkbox selection is saved as "0".
                dataProvider.AddParam("@STI_IsCheckbox", chkShowBox.SelectedValue == "" ? "0" : chkShowBox.SelectedValue);
                dataProvider.ExecSql("UPDATE SF_TreeInfo SET STI_Code=@STI_Code,STI_Title=@STI_Title,STI_Url=@STI_Url,STI_IsCheckbox=@STI_IsCheckbox WHERE STI_ID=@STI_ID");
                tip = "<script>ymPrompt.alert('保存成功！',null,null,'消息提醒',null);</script>";
            }
            catch
            {
                tip = "<script>ymPrompt.alert('保存树失败!请检查数据库连接是否正确！',null,null,'消息提醒',null);</script>";
            }
        }
    }
}
