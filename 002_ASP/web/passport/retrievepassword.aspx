<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_retrievepassword" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找回密码</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="username" runat="server" /></p>
<p>验证码：<asp:TextBox ID="code" runat="server" MaxLength="4" /> <img src="/Ajax/ValidateCode.aspx" alt="验证码" /></p>
<p><asp:Button ID="btn_state1" runat="server" Text="发送新密码到邮箱" OnClick="btn_state1_Click" /> <a href="login.aspx">登录</a></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
