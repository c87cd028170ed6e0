<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_Add_Tree" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加树</title>
    <script type="text/javascript" src="/stubs/ymPrompt.js"></script>
    <script type="text/javascript">
        function check() {
            if (document.getElementById('txtCode').value.replace(/\s/g, '') == '') {
                alert('树编号不能为空！');
                return false;
            }
            return true;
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
                        <asp:ListItem Value="0" Selected="True">否</asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
        </table>
        <asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClick="btnSave_Click" />
    </form>
    <%= tip %>
</body>
</html>
