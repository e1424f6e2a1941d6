<%@ Page Language="C#" AutoEventWireup="true" Inherits="cart_ssucceed" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>兑换成功</title></head>
<body>
<uc:header ID="header1" runat="server" />
<h2>兑换成功</h2>
<p>订单号：<%= public_no %> 使用积分：<%= public_je %></p>
<p><a href="/passport/order.aspx">查看我的订单</a> | <a href="/passport/score.aspx">积分记录</a></p>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
