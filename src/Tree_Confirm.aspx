<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_Confirm" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>确认</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>确定要删除吗？</p>
        <asp:ImageButton ID="btnSure" runat="server" AlternateText="确定" OnClick="btnSure_Click" />
        <asp:ImageButton ID="btnCancel" runat="server" AlternateText="取消" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
