<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_score" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= p_mc %> - <%= Application["title"] %></title><style>.property input{display:inline!important}</style></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; <a href="/aspx/Integration.aspx">积分商城</a> &gt; <%= p_mc %></div>
<div class="pics"><img src="<%= pic1 %>" /><ul><%= alpic %></ul></div>
<h1><%= p_mc %></h1>
<%= mslist %>
<div>商城价:￥<%= a2 %> 已兑换:<%= a5 %></div>
<form method="get" action="/cart/sbuy.aspx">
<input type="hidden" name="productId" value="<%= pid %>" />
<%= akzvalue %>
数量: <input type="text" name="qty" value="1" size="3" />
<input type="submit" value="立即兑换" />
</form>
<div class="details"><%= a6 %></div>
<div class="about"><%= about1 %></div><div class="about"><%= about2 %></div><div class="about"><%= about3 %></div>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
