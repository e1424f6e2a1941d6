<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_reg" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员注册</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="uid" runat="server" MaxLength="50" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="uid" ErrorMessage="请填写用户名" /></p>
<p>密码：<asp:TextBox ID="pwd1" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="pwd1" ErrorMessage="请填写密码" /></p>
<p>确认密码：<asp:TextBox ID="pwd2" runat="server" TextMode="Password" /><asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="pwd2" ControlToCompare="pwd1" ErrorMessage="两次密码不一致" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="注册" OnClick="btn_ok_Click" /> <a href="login.aspx">已有帐号，登录</a></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
