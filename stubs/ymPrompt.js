// Stand-in for the ymPrompt dialog library (third-party; no registry serves it): only the alert that
// the pages' tip scripts call, shown with the browser's window.alert.
var ymPrompt = {
    alert: function (message) {
        window.alert(message);
    }
};
