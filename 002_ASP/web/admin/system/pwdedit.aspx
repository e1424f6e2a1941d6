<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_pwdedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<p>帐号：<asp:Label ID="Uid" runat="server" /></p>
<p>旧密码：<asp:TextBox ID="pwd1" runat="server" TextMode="Password" /></p>
<p>新密码：<asp:TextBox ID="pwd2" runat="server" TextMode="Password" /></p>
<p>确认新密码：<asp:TextBox ID="pwd3" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="修改" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
