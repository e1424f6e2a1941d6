<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_order" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的订单</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<table>
<tr><th>订单号</th><th>下单时间</th><th>金额</th><th>支付方式</th><th>状态</th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><a href="orders.aspx?Id=<%# Eval("id") %>"><%# Eval("ono") %></a></td><td><%# Eval("time1") %></td><td><%# Eval("moneys") %></td><td><%# Eval("payment") %></td><td><%# STATE(Eval("state").ToString()) %></td></tr>
</ItemTemplate></asp:Repeater>
<tr id="nodata1" runat="server"><td colspan="5">暂无订单</td></tr>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
