<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_Mod_TreeInfo" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改树</title>
    <script type="text/javascript" src="/stubs/ymPrompt.js"></script>
    <script type="text/javascript" src="Tree.js"></script>
    <script type="text/javascript">
        function addLayer() {
            openDialog('Tree_Add_TreeLayer.aspx?TreeID=' + new URLSearchParams(location.search).get('ID'), reloadIfTrue);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>树编号</td><td><asp:TextBox ID="txtCode" runat="server" /></td></tr>
            <tr><td>树标题</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
            <tr><td>连接URL</td><td><asp:TextBox ID="txtUrl" runat="server" /></td></tr>
            <tr>
                <td>根节点是否显示复选框</td>
                <td>
                    <asp:RadioButtonList ID="chkShowBox" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="1">是</asp:ListItem>
                        <asp:ListItem Value="0">否</asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
        </table>
        <asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClick="btnSave_Click" />
        <a href="Tree_TreeInfoList.aspx">返回</a>
        <input type="button" value="添加层" onclick="addLayer()" />
        <div id="treeLayer" runat="server">
            <asp:GridView ID="grdTreeLayer" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="STL_LayerIndex" HeaderText="树层级" />
                    <asp:BoundField DataField="STL_LayerName" HeaderText="层名称" />
                    <asp:BoundField DataField="STL_KeyField" HeaderText="系统字段" />
                    <asp:BoundField DataField="STL_NodeName" HeaderText="标题字段" />
                    <asp:BoundField DataField="STL_Recursive" HeaderText="是否递归加载" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <a href="javascript:void(0)" onclick="openDialog('Tree_Add_TreeLayer.aspx?LayerID=<%# Eval("STL_ID") %>', reloadIfTrue)">编辑</a>
                            <a href="javascript:void(0)" onclick="deleteRow('LayerID=<%# Eval("STL_ID") %>')">删除</a>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
    <%= tip %>
</body>
</html>
