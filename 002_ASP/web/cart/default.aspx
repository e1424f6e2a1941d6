<%@ Page Language="C#" AutoEventWireup="true" Inherits="shop_cart_Default1" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>购物车</title>
<script type="text/javascript">
function AddCommodity(id, input) { location.href = 'Operation.aspx?Type=2&Id=' + id + '&psl=' + document.getElementById(input).value; }
function RemoveCommodity(id) { location.href = 'Operation.aspx?Type=1&Id=' + id; }
</script></head>
<body>
<uc:header ID="header1" runat="server" />
<h2>购物车</h2>
<table>
<tr><th></th><th>商品</th><th>市场价</th><th>单价</th><th>数量</th><th>积分</th><th>小计</th><th></th></tr>
<%= Pays %>
</table>
<p><%= zMoney %></p>
<p><a href="/">继续购物</a> | <a href="Operation.aspx?Type=3&amp;Id=0">清空购物车</a> | <a href="Confirmation.aspx">去结算</a></p>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
