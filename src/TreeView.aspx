<%@ Page Language="C#" AutoEventWireup="true" Inherits="TreeView_TreeView" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>树</title>
    <style type="text/css">
        #tree { position: absolute; left: 0; top: 30px; bottom: 0; width: 240px; overflow: auto; }
        #tree ul { list-style: none; margin: 0; padding-left: 16px; }
        #tree span { cursor: pointer; }
        #main { position: absolute; left: 245px; top: 0; width: calc(100% - 250px); height: 100%; border: 0; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <span id="RptYear" runat="server">年份
            <asp:DropDownList ID="DropYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear_SelectedIndexChanged">
                <asp:ListItem>2010</asp:ListItem><asp:ListItem>2011</asp:ListItem><asp:ListItem>2012</asp:ListItem><asp:ListItem>2013</asp:ListItem><asp:ListItem>2014</asp:ListItem><asp:ListItem>2015</asp:ListItem><asp:ListItem>2016</asp:ListItem>
                <asp:ListItem>2017</asp:ListItem><asp:ListItem>2018</asp:ListItem><asp:ListItem>2019</asp:ListItem><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem>
                <asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem>
            </asp:DropDownList>
        </span>
    </form>
    <div id="tree"></div>
    <iframe id="main" name="main"></iframe>
    <script type="text/javascript">
        //--name、rootUrl、showbox 由 Page_Load 写在页面之前
        var main = document.getElementById('main');
        main.src = rootUrl;

        //--取得一层节点（Tree.aspx 返回 JavaScript 数组，无节点时为空）
        function loadNodes(url, list) {
            var request = new XMLHttpRequest();
            request.open('GET', url, true);
            request.onload = function () {
                var text = request.responseText.trim();
                var nodes = text == '' ? [] : Function('return ' + text)();
                for (var i = 0; i < nodes.length; i++) list.appendChild(nodeItem(nodes[i]));
            };
            request.send();
        }

        function nodeItem(node) {
            var item = document.createElement('li');
            var label = document.createElement('span');
            var children = null;
            if (showbox) {
                var box = document.createElement('input');
                box.type = 'checkbox';
                box.value = node.fid;
                item.appendChild(box);
            }
            label.textContent = (node.type == 'parent' ? '+ ' : '') + node.name;
            label.onclick = function () {
                if (node.url != '') main.src = node.url;
                if (node.type != 'parent') return;
                if (children == null) {
                    children = document.createElement('ul');
                    item.appendChild(children);
                    loadNodes('Tree.aspx?id=' + encodeURIComponent(node.fid) + '&layer=' + node.layer, children);
                } else {
                    children.style.display = children.style.display == 'none' ? '' : 'none';
                }
            };
            item.appendChild(label);
            return item;
        }

        var tree = document.getElementById('tree');
        var root = document.createElement('div');
        var rootList = document.createElement('ul');
        root.innerHTML = name;
        root.style.cursor = 'pointer';
        root.onclick = function () { main.src = rootUrl; };
        tree.appendChild(root);
        tree.appendChild(rootList);
        loadNodes('Tree.aspx?id=-1', rootList);
    </script>
</body>
</html>
