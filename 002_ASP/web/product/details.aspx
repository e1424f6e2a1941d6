<%@ Page Language="C#" AutoEventWireup="true" Inherits="product_details" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Src="~/control/hotProduct.ascx" TagName="hotProduct" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= p_mc %> - <%= Application["title"] %></title><style>.property input{display:inline!important}</style></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; <%= bigName %> &gt; <%= smallName %></div>
<div class="pics"><img src="<%= pic1 %>" /><ul><%= alpic %></ul></div>
<h1><%= p_mc %></h1>
<%= mslist %>
<div>会员价:￥<span class="vipjg"><%= STR.JG((double.Parse(scjg) * CART.userZk()[0]).ToString(), 1) %></span> (折扣 <%= CART.userZk()[0] %>)</div>
<div>等级: <%= a3 %> 重量: <%= a4 %>克 已售: <%= a5 %></div>
<form method="get" action="/cart/buy.aspx">
<input type="hidden" name="productId" value="<%= pid %>" /><input type="hidden" name="url" value="0" />
<%= akzvalue %>
数量: <input type="text" name="qty" value="1" size="3" />
<input type="submit" value="加入购物车" />
</form>
<a href="/passport/wishlist.aspx?Id=<%= pid %>&amp;Lx=0">收藏</a>
<div class="taocans"><%= taocanText %></div>
<div class="evaluate"><a href="/tool/evaluate.aspx?Id=<%= pid %>">商品评价</a><br /><iframe src="/tool/evaluate.aspx?Id=<%= pid %>" width="100%" height="400" frameborder="0"></iframe></div>
<div class="details"><%= a6 %></div>
<div class="about"><%= about1 %></div><div class="about"><%= about2 %></div><div class="about"><%= about3 %></div>
<uc:hotProduct ID="hotProduct1" runat="server" />
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
