<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台登录</title></head>
<body>
<form id="form1" runat="server">
<p>帐号：<asp:TextBox ID="txtUid" runat="server" /></p>
<p>密码：<asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
