<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_ye" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>帐户余额</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<p>帐户余额：<asp:Label ID="lab_m1" runat="server" /> 元　累计消费：<asp:Label ID="lab_m2" runat="server" /> 元　积分：<asp:Label ID="lab_score" runat="server" />　<a href="/OnlinePayment/Alipay/Default.aspx">在线充值</a></p>
<table>
<tr><th>充值金额</th><th>时间</th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><%# Eval("moneys") %></td><td><%# Eval("addtime") %></td></tr>
</ItemTemplate></asp:Repeater>
<tr id="nodata1" runat="server"><td colspan="2">暂无充值记录</td></tr>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
