// 对话框：在当前页的 iframe 中打开 url（代替 window.showModalDialog）；
// 页面执行 window.close() 时移除 iframe，并以该页的 window.returnValue 调用 done。
function openDialog(url, done) {
    var frame = document.createElement('iframe');
    var closed = false;
    frame.src = url;
    frame.style.cssText = 'position:fixed;left:10%;top:10%;width:80%;height:80%;background:#fff;border:1px solid #888;z-index:100';
    function close() {
        if (closed) return;
        closed = true;
        var value = frame.contentWindow.returnValue;
        document.body.removeChild(frame);
        done(value);
    }
    frame.onload = function () {
        frame.contentWindow.close = close;
        //--页面加载时已设置 returnValue（保存成功）
        if (frame.contentWindow.returnValue !== undefined) close();
    };
    document.body.appendChild(frame);
}

// 对话框返回 'True' 时刷新当前页
function reloadIfTrue(value) {
    if (value == 'True') location.replace(location.href);
}

// 确认后删除树（'TreeID=…'）或层（'LayerID=…'），成功后调用 done，默认刷新当前页
function deleteRow(query, done) {
    openDialog('Tree_Confirm.aspx', function (value) {
        if (value != 'true') return;
        var request = new XMLHttpRequest();
        request.open('GET', 'Tree_DeleteTree.aspx?' + query, true);
        request.onload = function () {
            if (request.responseText == 'Y') (done || reloadIfTrue)('True');
        };
        request.send();
    });
}
