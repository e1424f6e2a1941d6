<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_password" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<p>旧密码：<asp:TextBox ID="PWD1" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="PWD1" ErrorMessage="请填写旧密码" /></p>
<p>新密码：<asp:TextBox ID="PWD2" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="PWD2" ErrorMessage="请填写新密码" /></p>
<p>确认新密码：<asp:TextBox ID="PWD3" runat="server" TextMode="Password" /><asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="PWD3" ControlToCompare="PWD2" ErrorMessage="两次密码不一致" /></p>
<p><asp:Button ID="btn_state1" runat="server" Text="修改" OnClick="btn_state1_Click" /></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
