/*
 * Serves the dialog for adding or editing one layer of a tree, switching on whether LayerID is in
 * the request. Edit mode loads the layer's row into the form and shows the delete button, while
 * add mode proposes the next layer index for TreeID. On save, the same form fields become
 * parameters for either an INSERT under TreeID or an UPDATE of LayerID. Success closes the dialog
 * with a true return value.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tree_Add_TreeLayer : System.Web.UI.Page
{
    public string tip = string.Empty;
    SqlDataProvider dataProvider = new SqlDataProvider();

    protected void Page_Load(object sender, EventArgs e)
    {
        btnSave.Attributes.Add("onclick", "return check();");
        if (!this.Page.IsPostBack)
        {
            if (Request["LayerID"] != null)
            {
                GetTreeLayerInfo();
                imgDel.Visible = true;//---显示删除按钮
            }
            else
            {
                dataProvider.AddParam("@STI_ID", Request["TreeID"]);
                // Proposes one past the highest existing index: with layers 1, 2 and 3 it shows 4,
                // and with none, ISNULL turns the missing maximum into 0 so it shows 1.
                txtLayerIndex.Text = dataProvider.ReturnValue("SELECT ISNULL(MAX(STL_LayerIndex),0)+1 FROM SF_TreeLayer WHERE STI_ID=@STI_ID");
            }
        }
    }
    private void GetTreeLayerInfo()
    {
        TreeLayerInfo model = new TreeLayerInfo();
        dataProvider.AddParam("@STL_ID", Request["LayerID"]);
        dataProvider.GetModel(model, "SELECT STL_LayerIndex,STL_LayerName,STL_Select,STL_KeyField,STL_NodeName,STL_Recursive,STL_NodeType,STL_URL FROM SF_TreeLayer WHERE STL_ID=@STL_ID");
        txtLayerIndex.Text = model.STL_LayerIndex.ToString();
        txtLayerName.Text = model.STL_LayerName;
        txtSQL.Text = model.STL_Select;
        txtKeyField.Text = model.STL_KeyField;
        txtNodeName.Text = model.STL_NodeName;
        // SelectedValue must match an item of the list, or ASP.NET throws when it is set.
        chkRecursive.SelectedValue = model.STL_Recursive;
        txtNodeType.Text = model.STL_NodeType;
        txtUrl.Text = model.STL_URL;
    }
    protected void btnSave_Click(object sender, ImageClickEventArgs e)
    {
        StringBuilder strSql = new StringBuilder();
        dataProvider.AddParam("@STL_LayerIndex", txtLayerIndex.Text.Trim());
        dataProvider.AddParam("@STL_LayerName", txtLayerName.Text.Trim());
        // The SQL text and URL are stored exactly as typed, while the other text fields are
        // trimmed.
        dataProvider.AddParam("@STL_Select", txtSQL.Text);
        dataProvider.AddParam("@STL_KeyField", txtKeyField.Text.Trim());
        dataProvider.AddParam("@STL_NodeName", txtNodeName.Text.Trim());
        dataProvider.AddParam("@STL_Recursive", chkRecursive.SelectedValue);
        dataProvider.AddParam("@STL_NodeType", txtNodeType.Text.Trim());
        dataProvider.AddParam("@STL_URL", txtUrl.Text);
        // Mode is chosen again from LayerID in the request on postback, so the same query string
        // decides insert or update.
        if (Request["LayerID"] == null)
        {
            // TreeID is only needed for a new row; an update identifies the row by STL_ID alone.
            dataProvider.AddParam("@STI_ID", Request["TreeID"]);
            strSql.Append(" INSERT INTO SF_TreeLayer(STI_ID,STL_LayerIndex,STL_LayerName,STL_Select,STL_KeyField,STL_NodeName,STL_Recursive,STL_NodeType,STL_URL)");
            strSql.Append(" VALUES(@STI_ID,@STL_LayerIndex,@STL_LayerName,@STL_Select,@STL_KeyField,@STL_NodeName,@STL_Recursive,@STL_NodeType,@STL_URL)");
            try
            {
                dataProvider.ExecSql(strSql.ToString());
                Response.Write("<script type='text/javascript'>window.returnValue='True';window.close();</script>");
            }
            catch
            {
                // A failed insert or update leaves the dialog open and shows this prompt through
                // tip.
                tip = "<script>ymPrompt.alert('保存失败!请检查数据库连接是否正确！',null,null,'消息提醒',null);</script>";
            }
        }
        else
        {
            dataProvider.AddParam("@STL_ID", Request["LayerID"]);
            strSql.Append(" UPDATE SF_TreeLayer SET STL_LayerIndex=@STL_LayerIndex,");
            strSql.Append(" STL_LayerName=@STL_LayerName,");
            strSql.Append(" STL_Select=@STL_Select,");
            strSql.Append(" STL_KeyField=@STL_KeyField,");
            strSql.Append(" STL_NodeName=@STL_NodeName,");
            strSql.Append(" STL_Recursive=@STL_Recursive,");
            strSql.Append(" STL_NodeType=@STL_NodeType,");
            strSql.Append(" STL_URL=@STL_URL");
            strSql.Append(" WHERE STL_ID=@STL_ID");
            try
            {
                dataProvider.ExecSql(strSql.ToString());
                Response.Write("<script type='text/javascript'>window.returnValue='True';window.close();</script>");
            }
            catch
            {
                tip = "<script>ymPrompt.alert('保存失败!请检查数据库连接是否正确！',null,null,'消息提醒',null);</script>";

            }

        }

    }

}
