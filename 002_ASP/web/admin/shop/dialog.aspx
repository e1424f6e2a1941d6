<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_dialog" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>对话框</title></head>
<body style="margin:0">
<%-- 框内页面设了 window.returnValue 后关闭对话框并刷新打开它的页面 --%>
<iframe src="<%= UPFILE_PATH %>" style="width:100%;height:95vh;border:0"
 onload="if (this.contentWindow.returnValue) { if (opener) opener.location.reload(); close(); }"></iframe>
</body>
</html>
