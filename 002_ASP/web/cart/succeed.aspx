<%@ Page Language="C#" AutoEventWireup="true" Inherits="cart_succeed" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单已提交</title></head>
<body>
<uc:header ID="header1" runat="server" />
<h2><%= public_msg1 %></h2>
<p>订单号：<%= public_no %> 金额：￥<%= public_je %> 支付方式：<%= public_zffs %></p>
<p>在线支付：<a href="/OnlinePayment/Alipay/pay.aspx<%= public_No %>" target="_blank">支付宝</a> | <a href="/OnlinePayment/chinabank/pay.aspx<%= public_No %>" target="_blank">网银在线</a> | <a href="/OnlinePayment/tenpay/pay.aspx<%= public_No %>" target="_blank">财付通</a></p>
<p><a href="/passport/order.aspx">查看我的订单</a></p>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
