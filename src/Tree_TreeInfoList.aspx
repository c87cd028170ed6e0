<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_TreeInfoList" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>树列表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="grdTreeList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="STI_Code" HeaderText="树编号" />
                <asp:BoundField DataField="STI_Title" HeaderText="树标题" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
