<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_TreeInfoList" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>树列表</title>
    <script type="text/javascript" src="Tree.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input type="button" value="添加树" onclick="openDialog('Tree_Add_Tree.aspx', reloadIfTrue)" />
        <asp:GridView ID="grdTreeList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="STI_Code" HeaderText="树编号" />
                <asp:BoundField DataField="STI_Title" HeaderText="树标题" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href="Tree_Mod_TreeInfo.aspx?ID=<%# Eval("STI_ID") %>">编辑</a>
                        <a href="javascript:void(0)" onclick="deleteRow('TreeID=<%# Eval("STI_ID") %>')">删除</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
