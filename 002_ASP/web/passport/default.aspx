<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_Default" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户中心</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<p>用户名：<%= p1 %>　会员等级：<%= p2 %></p>
<p>累计消费：<%= p3 %> 元，再消费 <%= p4 %> 元升级</p>
<p>折扣：<%= p5 %>　积分倍数：<%= p6 %></p>
<p>帐户余额：<%= p7 %> 元　积分：<%= p8 %></p>
<table>
<tr><th>订单号</th><th>下单时间</th><th>金额</th><th>状态</th></tr>
<asp:Repeater ID="Data1" runat="server"><ItemTemplate>
<tr><td><a href="orders.aspx?Id=<%# Eval("id") %>"><%# Eval("ono") %></a></td><td><%# Eval("time1") %></td><td><%# Eval("moneys") %></td><td><%# STATE(Eval("state").ToString()) %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
