<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_Add_TreeLayer" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>树层</title>
    <script type="text/javascript" src="/stubs/ymPrompt.js"></script>
    <script type="text/javascript" src="Tree.js"></script>
    <script type="text/javascript">
        function check() {
            if (!/^\d+$/.test(document.getElementById('txtLayerIndex').value.trim())) {
                alert('树层级必须是数字！');
                return false;
            }
            var fields = { txtSQL: '查询语句', txtKeyField: '系统字段', txtNodeName: '标题字段' };
            for (var id in fields) {
                if (document.getElementById(id).value.trim() == '') {
                    alert(fields[id] + '不能为空！');
                    return false;
                }
            }
            return true;
        }
        function deleteLayer() {
            deleteRow('LayerID=' + new URLSearchParams(location.search).get('LayerID'), function () {
                window.returnValue = 'True';
                window.close();
            });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>树层级</td><td><asp:TextBox ID="txtLayerIndex" runat="server" /></td></tr>
            <tr><td>层名称</td><td><asp:TextBox ID="txtLayerName" runat="server" /></td></tr>
            <tr><td>查询语句</td><td><asp:TextBox ID="txtSQL" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
            <tr><td>系统字段</td><td><asp:TextBox ID="txtKeyField" runat="server" /></td></tr>
            <tr><td>标题字段</td><td><asp:TextBox ID="txtNodeName" runat="server" /></td></tr>
            <tr>
                <td>是否递归加载</td>
                <td>
                    <asp:RadioButtonList ID="chkRecursive" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="1">是</asp:ListItem>
                        <asp:ListItem Value="0" Selected="True">否</asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
            <tr><td>节点类型字段名</td><td><asp:TextBox ID="txtNodeType" runat="server" /></td></tr>
            <tr><td>每层URL</td><td><asp:TextBox ID="txtUrl" runat="server" /></td></tr>
        </table>
        <asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClick="btnSave_Click" />
        <img id="imgDel" runat="server" visible="false" alt="删除" style="cursor:pointer" onclick="deleteLayer()" />
    </form>
    <%= tip %>
</body>
</html>
