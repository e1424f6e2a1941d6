<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_userinfo" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>个人资料</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<p>姓名：<asp:TextBox ID="name" runat="server" MaxLength="8" /></p>
<p>性别：<asp:RadioButtonList ID="sex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList></p>
<p>电话：<asp:TextBox ID="tel" runat="server" MaxLength="13" />　手机：<asp:TextBox ID="phone" runat="server" MaxLength="12" /></p>
<p>地区：<input name="cmbProvince" value="<%: cmbProvince %>" /> <input name="cmbCity" value="<%: cmbCity %>" /> <input name="cmbArea" value="<%: cmbArea %>" /></p>
<p>地址：<asp:TextBox ID="address" runat="server" MaxLength="80" /></p>
<p>邮编：<asp:TextBox ID="code" runat="server" MaxLength="6" /><asp:RegularExpressionValidator ID="req6" runat="server" ControlToValidate="code" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" /></p>
<p><asp:Button ID="btn_state1" runat="server" Text="保存" OnClick="btn_state1_Click" /></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
