<%@ Page Language="C#" AutoEventWireup="true" Inherits="Alipay_Default" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线充值</title></head>
<body>
<uc:header ID="header1" runat="server" />
<form id="form1" runat="server">
<h2>支付宝在线充值</h2>
<p>充值金额：<asp:TextBox ID="PRICE" runat="server" /> 元 <asp:ImageButton ID="btn_ok" runat="server" AlternateText="充值" OnClick="btn_ok_Click" /></p>
<p><a href="/passport/ye.aspx">我的余额</a></p>
</form>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
